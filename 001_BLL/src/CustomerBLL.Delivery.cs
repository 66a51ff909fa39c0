using System;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        public string Get_WarehouseOutTicket_List(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_WarehouseOutTicket_Total(string username, string password, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string Get_WarehouseOutTicket_Detail(string username, string password, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string Get_WarehouseOutTicket_List_Today(string username, string password, string Userid, string beginDate, string endDate)
        {
            throw new NotImplementedException();
        }

        public string Get_WarehouseOutTicketDetail_List_Today(string username, string password, string TicketCode)
        {
            throw new NotImplementedException();
        }
    }
}
