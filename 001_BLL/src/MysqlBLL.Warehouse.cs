using System;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        public string Get_InTrueTicketDetail(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Post_WarehouseInTrueTicket_Insert(string username, string password, string userid, string totaljson, string detailjson)
        {
            throw new NotImplementedException();
        }

        public string Get_WarehouseInTrueTicket_List(string username, string password, string userid, string beginDate, string endDate, string TCpx)
        {
            throw new NotImplementedException();
        }

        public string Get_WarehouseInTrueTicket_ByTicketCode(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Get_WarehouseInTrueTicketDetail_ByTicketCode(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Post_WarehouseInTrueTicket_UpdateState(string username, string password, string ticketcode, string state)
        {
            throw new NotImplementedException();
        }

        public string Get_OutTrueTicketDetail(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Post_WarehouseOutTrueTicket_Insert(string username, string password, string userid, string totaljson, string detailjson)
        {
            throw new NotImplementedException();
        }

        public string Get_WarehouseOutTrueTicket_List(string username, string password, string userid, string beginDate, string endDate, string TCpx)
        {
            throw new NotImplementedException();
        }

        public string Get_WarehouseOutTrueTicket_ByTicketCode(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Get_WarehouseOutTrueTicketDetail_ByTicketCode(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Post_WareHouseOutTrueTicket_UpdateState(string username, string password, string ticketcode, string userid, string Auditor1Result)
        {
            throw new NotImplementedException();
        }

        public string Get_InventoryView_Query_xcx(string username, string password, string json)
        {
            throw new NotImplementedException();
        }

        public string Get_InTrueTicket_OrderUpdate(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Get_InTrueTicketDetail_OrderUpdate(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Post_WarehouseInTrueTicket_OrderUpdate(string username, string password, string userid, string type, string ticketcode, string totaljson, string detailjson)
        {
            throw new NotImplementedException();
        }

        public string Get_OutTrueTicket_OrderUpdate(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Get_OutTrueTicketDetail_OrderUpdate(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Post_WarehouseOutTrueTicket_OrderUpdate(string username, string password, string userid, string ticketcode, string totaljson, string detailjson)
        {
            throw new NotImplementedException();
        }

        public string PurchaseTicketAutoHandleToInTicket(string username, string password, string UserID, string TrueName, string TikcetList)
        {
            throw new NotImplementedException();
        }

        public string PsTicketAutoHandleToOutTicket(string username, string password, string UserID, string TrueName, string TikcetList)
        {
            throw new NotImplementedException();
        }

        public string Get_StockTaskingList(string username, string password, string Userid)
        {
            throw new NotImplementedException();
        }

        public string Get_StockTasking(string username, string password, string Userid, string Type, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string Post_StockTasking(string username, string password, string ID, string Type, string Num, string Opuser)
        {
            throw new NotImplementedException();
        }

        public string Post_StockTasking_All(string username, string password, string Type, string Opuser, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string GoodsLocationGetList(string username, string password, string json)
        {
            throw new NotImplementedException();
        }

        public string GoodsLocationAdd(string username, string password, string GoodsID, string StoreHouseLocationID, string TrueName)
        {
            throw new NotImplementedException();
        }

        public string GoodsLocationDel(string username, string password, string GoodsID, string StoreHouseLocationID, string TrueName)
        {
            throw new NotImplementedException();
        }

        public string StoreHouseLocationGetList(string username, string password)
        {
            throw new NotImplementedException();
        }

        public string Get_InventoryViewStore(string username, string password, string json)
        {
            throw new NotImplementedException();
        }
    }
}
