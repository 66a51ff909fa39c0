using System;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        public string Get_ClientInfo_list(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientInfo_list_ByArea(string username, string password, string userid, string area)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientInfo_list_ByArea_Paged(string username, string password, string queryJson)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientInfo_Insert(string username, string password, string jsonData, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientInfo_List_To_Display(string username, string password, string user)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientInfo_List_To_Display_fy(string username, string password, string user, string clientName, int SkipSize, int pagessize)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientInfo_List_To_Display_fy_New(string username, string password, string XsUserTrueName, string Area, string ClientNo, string TelNo, string IsVis, int PageRow, int PageSize)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientInfo_Single(string username, string password, string clientno)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientInfo_Update(string username, string password, string jsonData, string userid)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientPicture(string username, string password, string ClientNo, string userid, string Url)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientPicture_ByClient(string username, string password, string ClientNo, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientAccountNo_ByClientNo(string username, string password, string TelNo)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientAccountNo_UpdateIsLock(string username, string password, string ClientNo, string TelNo, string userid, string state)
        {
            throw new NotImplementedException();
        }

        public string Update_Clinent_LongitudeAndLatitude(string username, string password, string userid, string ClientNo, string LongitudeAndLatitude)
        {
            throw new NotImplementedException();
        }

        public string GetAllAccountInClient(string username, string password, string userid, string ClientNo)
        {
            throw new NotImplementedException();
        }

        public string ResetAccountInfo(string username, string password, string userid, string AccountNo, string type)
        {
            throw new NotImplementedException();
        }

        public string PC_AddClient_InitStoreInfo(string username, string password, string ClientNo, string CustomerCode, string UserID)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientApply(string username, string password, string Type, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientApplyV2(string username, string password, string json)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientTable_Update(string username, string password, string ID, string CheckState, string userid, string CheckNote)
        {
            throw new NotImplementedException();
        }

        public string ClientFq_Apply(string username, string password, string jsonData)
        {
            throw new NotImplementedException();
        }

        public string ClientFq_Hand(string username, string password, string jsonData)
        {
            throw new NotImplementedException();
        }

        public string ClientFq_Get(string username, string password, string CustomerCode, string StrWhere)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientStoreList(string username, string password, string UserID, string Type, string ID)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientStoreAudit_Upload(string username, string password, string UserID, string ID, string AuditResult, string AuditNote)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientStoreDetail_Upload(string username, string password, string UserID, string Json)
        {
            throw new NotImplementedException();
        }
    }
}
