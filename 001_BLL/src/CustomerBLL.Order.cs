using System;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        public string Post_UploadOrder(string username, string password, string ClientNo, string address, string StoreNo, string des, string userid, string json, string TotalServiceCharge, string yeMoney, string zkjIDList)
        {
            throw new NotImplementedException();
        }

        public string Get_WareHouseOrderTicket_List(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_WareHouseOrderTicket_List_New(string username, string password, string Json)
        {
            throw new NotImplementedException();
        }

        public string Get_WareHouseOrderTicket_ByTicketCode(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Get_WareHouseOrderTicketDetail_ByTicketCode(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Post_WareHouseOrderTicket_UpdateState(string username, string password, string ticketcode, string state)
        {
            throw new NotImplementedException();
        }

        public string Post_BatchUpdateOrderState(string username, string password, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string Get_WareHouseOrderTicket_ByTicketCode_ToGetFee(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Get_WareHouseOrderTicketDetailByTicketCode(string username, string password, string QueryJson)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientNotPay_List(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsDetail_list_OrderUpdate(string username, string password, string ParentCagegoryName, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Get_clientInfo_ByTicketCode(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Post_UploadOrder_OrderUpdate(string username, string password, string ticketCode, string des, string userid, string json, string TotalServiceCharge, string yeMoney, string zkjIDList)
        {
            throw new NotImplementedException();
        }

        public string ClientPurchaseMoneyRecordBySignleDay(string username, string password, string month, string AccountNo)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientMoneyRecord_insert(string username, string password, string TicketCodeDate, string CustomerName, string allMoney, string AccountNo)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientRecordCustomerList(string username, string password, string AccountNo)
        {
            throw new NotImplementedException();
        }

        public string Post_clientRecord_Delete(string username, string password, string AccountNo, string ID)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientPurchaseCarTable_insertOrUpdate(string username, string password, string useid, string jsonData)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientPurchaseCarTable_SingleCustomerInfo(string username, string password, string useid)
        {
            throw new NotImplementedException();
        }

        public string GetClientCapitalDetail(string username, string password, string ClientNo, string EndDate, int skipsize, int pageSize)
        {
            throw new NotImplementedException();
        }

        public string GetClientCapitalTotalMoney(string username, string password, string ClientNo, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string GetCouponReceiveUseList(string username, string password, string ClientNo, decimal orderMoney, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string Post_CouponTikcketUseRevoke(string username, string password, string Type, string UserID, string TicketCode)
        {
            throw new NotImplementedException();
        }
    }
}
