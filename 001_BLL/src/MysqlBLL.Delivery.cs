using System;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        public string Get_CkConfirmArea(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_CkConfirmGoods(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_NeedConfirmCkDetail(string username, string password, string userid, string ClientArea)
        {
            throw new NotImplementedException();
        }

        public string Post_NeedConfirmCk_Update(string username, string password, string ID, string TrueQuantity, string ConfirmPerson)
        {
            throw new NotImplementedException();
        }

        public string Get_HkConfirmList(string username, string password, string QueryJson)
        {
            throw new NotImplementedException();
        }

        public string Post_NeedHkConfirm_Update(string username, string password, string ID, string TrueQuantity, string ConfirmPerson)
        {
            throw new NotImplementedException();
        }

        public string Post_HKAddOrUpdate(string username, string password, string HKJson)
        {
            throw new NotImplementedException();
        }

        public string Get_CkCarClientList(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_CkCarVerify_YesOrNo(string username, string password, string userid, string type)
        {
            throw new NotImplementedException();
        }

        public string UNI_Get_CkCarVerify(string username, string password, string json)
        {
            throw new NotImplementedException();
        }

        public string Post_CkCarVerify_Update(string username, string password, string type, string Userid, string ID, string number)
        {
            throw new NotImplementedException();
        }

        public string Get_CurrentDayClientName(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_CurrentDayClientNameToMap(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Post_PeiSongQueRen_upload(string username, string password, string ticketcode, string note, string jsondata, string userid, string useridname, string ServerCharge)
        {
            throw new NotImplementedException();
        }

        public string GetNeedPrintTicket(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string GetNeedPrintGoods(string username, string password, string userid, string ClientNo)
        {
            throw new NotImplementedException();
        }

        public string UserConnectPrint_Insert(string username, string password, string userid, string serviceId, string name, string clientNo, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string UserConnectPrint_Return(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Print_GetCustomerInfo(string username, string password, string userid, string ClientNo, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string Post_TiketCodeRankInfo_insertOrupdate(string username, string password, string ClientNo, string ClientName, string ClientArea, int Num, string userid, string useridname)
        {
            throw new NotImplementedException();
        }

        public string Get_PrintOrder_List(string username, string password, string userid, string type)
        {
            throw new NotImplementedException();
        }

        public string Post_PsPrintOrder_Insert_Single(string username, string password, string userid, string ticketCode)
        {
            throw new NotImplementedException();
        }

        public string Post_PsPrintOrder_Insert(string username, string password, string userid, string ticketCodeList)
        {
            throw new NotImplementedException();
        }

        public string Get_WarehouseDelivery_CurrentDay(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_EveryDayDeliveryDemand(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Auto_HandleOrder(string username, string password, string UserID, string TrueName)
        {
            throw new NotImplementedException();
        }

        public string Auto_HandleOrderCheck(string username, string password, string UserID, string TrueName)
        {
            throw new NotImplementedException();
        }

        public string Auto_HandleOrder_PC(string username, string password, string UserID, string TrueName, string TicketCodeList)
        {
            throw new NotImplementedException();
        }

        public string Get_OrderHandRecordList(string username, string password)
        {
            throw new NotImplementedException();
        }

        public string Post_FilDataInsert(string username, string password, string FilDate, string AddUser)
        {
            throw new NotImplementedException();
        }

        public string Post_FilData_Cancel(string username, string password, string ID, string AddName)
        {
            throw new NotImplementedException();
        }

        public string Get_FilData_List(string username, string password)
        {
            throw new NotImplementedException();
        }

        public string GetOutLoadingCarTicketList(string username, string password, string Userid, string type)
        {
            throw new NotImplementedException();
        }

        public string GetOutLoadingCarTicketInfo(string username, string password, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string Post_OutLoadingCarTicketInfo_upload(string username, string password, string ID, string PlatNumber, string ZcQuntity, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_PackOutConfirmList(string username, string password, string UserID)
        {
            throw new NotImplementedException();
        }

        public string Post_PackOutConfirmUpload(string username, string password, string UserID, string UserTrueName, string DetailJson)
        {
            throw new NotImplementedException();
        }
    }
}
