using System;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        public string Get_CouponAnnounce_List(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Post_GrantCouponAnnounce(string username, string password, string UserID, string TrueName, string CouponID, string ClientNoList)
        {
            throw new NotImplementedException();
        }

        public string Get_CouponAnnounceGrant_List(string username, string password, string clientNo, string Type, string BeginDate, string EndDate, string area, string leadUserID, int PageRows, int PageSize)
        {
            throw new NotImplementedException();
        }

        public string Post_CouponAnnounceGrantFq(string username, string password, string ID, string UserID, string Note)
        {
            throw new NotImplementedException();
        }

        public string Post_UploadOrder(string username, string password, string ClientNo, string ClientName, string StoreNo, string des, string userid, string json, string TotalServiceCharge)
        {
            throw new NotImplementedException();
        }

        public string Get_WareHouseOrderTicket_List(string username, string password, string userid, string TCid, string TCBegindate, string TCEndDate, string TCpx)
        {
            throw new NotImplementedException();
        }

        public string Get_WareHouseOrderTicket_List_New(string username, string password, string XsUserTrueName, string Area, string ClientNo, string BeginDate, string EndDate, string OrderType, int PageRow, int PageSize, string GoodsName)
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

        public string Get_WareHouseOrderTicket_ByTicketCode_ToGetFee(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Get_WareHouseOrderTicketDetailByTicketCode(string username, string password, string QueryJson)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsDetail_list_OrderUpdate(string username, string password, string ParentCagegoryName, string ticketcode, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_clientInfo_ByTicketCode(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Post_UploadOrder_OrderUpdate(string username, string password, string ticketCode, string des, string userid, string json, string TotalServiceCharge)
        {
            throw new NotImplementedException();
        }

        public string Get_ServiceStandardInf_List(string username, string password, string userid, string ClientNo, string Number)
        {
            throw new NotImplementedException();
        }

        public string Get_ServiceStandardInf_table(string username, string password, string userid, string ClientNo)
        {
            throw new NotImplementedException();
        }
    }
}
