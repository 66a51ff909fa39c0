using System;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        public string GetQuestionInfo(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string GetWxOpneidByClientNoToPushMsg(string username, string password, string ClientNo)
        {
            throw new NotImplementedException();
        }

        public string GetClientResponsiblePersonNameOpenid(string username, string password, string ClientNo)
        {
            throw new NotImplementedException();
        }

        public string UserLoginVis(string username, string password, string UserID, string UserPwd)
        {
            throw new NotImplementedException();
        }

        public string UpdateClientAccountInfo(string username, string password, string UserID, string NewPassword, string OldPassword)
        {
            throw new NotImplementedException();
        }

        public string RelieveWxOpenid(string username, string password, string UserID, string LoginPassword)
        {
            throw new NotImplementedException();
        }

        public string PostOrGet_UserWxInfo(string username, string password, string type, string userid, string data)
        {
            throw new NotImplementedException();
        }

        public string Get_SysUser_byOpenid(string username, string password, string openid)
        {
            throw new NotImplementedException();
        }

        public string Post_SysUser_BindOpenid(string username, string password, string openid, string userid, string DominName)
        {
            throw new NotImplementedException();
        }

        public string Get_menu_byUserID(string username, string password, string userid, string menuname)
        {
            throw new NotImplementedException();
        }

        public string GetHtmlContent(string username, string password, string Userid, string ModuleName, string Sign)
        {
            throw new NotImplementedException();
        }

        public string Post_User_Login(string username, string password, string userid, string Content, string type)
        {
            throw new NotImplementedException();
        }
    }
}
