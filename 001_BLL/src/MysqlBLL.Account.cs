using System;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        public string Get_CompanyCode(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_WxSettingInfo(string username, string password, string DomainName, string Type)
        {
            throw new NotImplementedException();
        }

        public string Post_WxSettingInfo(string username, string password, string DomainName, string Type, string Token, string OutTime)
        {
            throw new NotImplementedException();
        }

        public string Get_XCX_Info(string username, string password, string ID)
        {
            throw new NotImplementedException();
        }

        public string GetCustomerInfoByDomainName(string username, string password, string DomainName)
        {
            throw new NotImplementedException();
        }

        public string GetSystemParameter(string username, string password, string type)
        {
            throw new NotImplementedException();
        }

        public string Get_CustomerArea(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_AreaInfo(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_Area_ByUserid(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string UserLoginVis(string username, string password, string UserID, string UserPwd)
        {
            throw new NotImplementedException();
        }

        public string Get_SysUser_byOpenid(string username, string password, string openid)
        {
            throw new NotImplementedException();
        }

        public string Post_SysUser_BindOpenid(string username, string password, string openid, string userid)
        {
            throw new NotImplementedException();
        }

        public string Post_UserBindUnionID(string username, string password, string Unionid, string userid, string openid)
        {
            throw new NotImplementedException();
        }

        public string LoginVisAll(string username, string password, string userid, string userPwd, string DominName)
        {
            throw new NotImplementedException();
        }

        public string LoginVisAll_APP(string username, string password, string userid, string userPwd, string DominName)
        {
            throw new NotImplementedException();
        }

        public string LoginVisAll_ByOpenid(string username, string password, string openid)
        {
            throw new NotImplementedException();
        }

        public string UpdateUnionidByOpenid(string username, string password, string openid, string UnionID)
        {
            throw new NotImplementedException();
        }

        public string UpdateOpenidByUnionid(string username, string password, string openid, string UnionID)
        {
            throw new NotImplementedException();
        }

        public string LoginVisAll_ByUnionid(string username, string password, string openid, string UnionID, string type)
        {
            throw new NotImplementedException();
        }

        public string UNI_LoginVisAll_ByUnionid(string username, string password, string openid, string UnionID, string type)
        {
            throw new NotImplementedException();
        }

        public string UNI_LoginVisAll(string username, string password, string loginJson)
        {
            throw new NotImplementedException();
        }

        public string Get_menu_byUserID(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_MobileMenu_ByUserID(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Post_MobileMenu_UserCommonUse(string username, string password, string userid, string MenuIDList)
        {
            throw new NotImplementedException();
        }

        public string Get_CompanyWxPushMsgUserView(string username, string password, string Type)
        {
            throw new NotImplementedException();
        }
    }
}
