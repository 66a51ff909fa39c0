using System;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        public string Post_WareHouseOrderTicket_PayUpdate(string username, string password, string PayTransaction_id, decimal PayMoney, string PayTime, string PayAttach, string Paytrade_no)
        {
            throw new NotImplementedException();
        }

        public string Post_WareHouseOrderTicket_PayStateUpdate(string username, string password, string state, string orderTicket)
        {
            throw new NotImplementedException();
        }

        public string Get_WareHouseOrderTicket_ByPayTransaction_id(string username, string password, string PayTransaction_id)
        {
            throw new NotImplementedException();
        }

        public string Wx_GetMouldValue(string username, string password, string userid, string CustomerCode, string MouldName)
        {
            throw new NotImplementedException();
        }

        public string Wx_MsgPush_Insert(string username, string password, string JsonData)
        {
            throw new NotImplementedException();
        }
    }
}
