using System;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        public string Get_charged_byClienNo(string username, string password, string clientNo, string userid, string Type, string CurrentDate, string area, string leaduser)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientChargeList_New(string username, string password, string clientNo, string Type, string BeginDate, string EndDate, string area, string leadUserID, string cwqrState, string sortType, int PageRows, int PageSize)
        {
            throw new NotImplementedException();
        }

        public string Get_charge_total_detail(string username, string password, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string Get_charge_Detail_detail(string username, string password, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string Post_charge_insert(string username, string password, string TicketCode, string TrueMoney, string description, string Accounttype, string ClientNO, string UserID, string yhUserName)
        {
            throw new NotImplementedException();
        }

        public string Post_charge_insertNew(string username, string password, string TicketCode, string description, string ClientNO, string UserID, string yhUserName, string DetailJson)
        {
            throw new NotImplementedException();
        }

        public string Post_charge_Discard(string username, string password, string ID, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_charge_SinglePerson(string username, string password, string userid, string CustomerCode, string BeginDate, string EndDate)
        {
            throw new NotImplementedException();
        }

        public string Get_ReturnGoods_ByUserid(string username, string password, string userid, string ver)
        {
            throw new NotImplementedException();
        }

        public string Get_ReturnGoodsDetail_ByTicketCode(string username, string password, string ticketcode, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_ReturnGoodsDetail_yh(string username, string password, string ticketcode)
        {
            throw new NotImplementedException();
        }

        public string Get_AccountMoney(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_PsReturnList(string username, string password, string QueryJson)
        {
            throw new NotImplementedException();
        }

        public string Get_CanReurntGoodsInfo(string username, string password, string psTicketCode)
        {
            throw new NotImplementedException();
        }

        public string Post_XS_InsertReturnGoods(string username, string password, string TotalJson, string DetailJson)
        {
            throw new NotImplementedException();
        }

        public string Post_XS_ReturnGoodsTovoid(string username, string password, string TotalJson)
        {
            throw new NotImplementedException();
        }

        public string Get_ReturnGoodsTicketList(string username, string password, string QueryJson)
        {
            throw new NotImplementedException();
        }

        public string Get_ReturnGoodsTicketDetail(string username, string password, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string Post_CgJs_InsertReturnGoods(string username, string password, string TotalJson, string DetailJson)
        {
            throw new NotImplementedException();
        }

        public string Post_Ps_InsertReturnGoods(string username, string password, string TotalJson, string DetailJson, string DetailPic)
        {
            throw new NotImplementedException();
        }

        public string Post_Kg_InsertReturnGoods(string username, string password, string TotalJson, string DetailJson, string DetailPic)
        {
            throw new NotImplementedException();
        }

        public string Post_CgCon_InsertReturnGoods(string username, string password, string TotalJson, string DetailJson)
        {
            throw new NotImplementedException();
        }

        public string Get_Client_IsCanPutOrder(string username, string password, string ClientNo)
        {
            throw new NotImplementedException();
        }

        public string HandClientUserLastOrderThanPurchasingCycle(string username, string password)
        {
            throw new NotImplementedException();
        }
    }
}
