/*
 * Account-side interface methods for client logins: security questions, WeChat openid binding,
 * login, password change, menus, page content and login logging. Each wraps one or two SQL
 * statements in the base class's Answer or AnswerRows. One is used when a single row is expected
 * and Changed when an update must hit a row, so a miss comes back as a fail reply with a message.
 * Logins go to MysqlBLL.Login with the role 商家, a where fragment and its parameters.
 */
using MySqlDAL;
using System.Collections;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        public string GetQuestionInfo(string username, string password, string userid)
        {
            return AnswerRows(username, password, "select ID,Question,Answer from QuestionInfo where CustomerCode=@CustomerCode order by Sort,ID",
                new Hashtable { { "CustomerCode", _CustomerCode } });
        }

        public string GetWxOpneidByClientNoToPushMsg(string username, string password, string ClientNo)
        {
            return AnswerRows(username, password, "select AccountNo,ClientNo,openid,unionid from ClientAccountNo where ClientNo=@ClientNo order by AccountNo",
                new Hashtable { { "ClientNo", ClientNo } });
        }

        public string GetClientResponsiblePersonNameOpenid(string username, string password, string ClientNo)
        {
            return Answer(username, password, md => One(md, _CDAL.Query("select c.ClientNo,u.UserID,u.TrueName,u.openid,u.unionid from ClientInfo c join SysUser u on u.UserID=c.XsUserID where c.ClientNo=@ClientNo",
                new Hashtable { { "ClientNo", ClientNo } }), "该商家没有销售负责人"));
        }

        public string UserLoginVis(string username, string password, string UserID, string UserPwd)
        {
            return Answer(username, password, md => new MysqlBLL().Login(md, "商家", "UserID=@UserID", new Hashtable { { "UserID", UserID } }, UserPwd));
        }

        public string UpdateClientAccountInfo(string username, string password, string UserID, string NewPassword, string OldPassword)
        {
            // The old password is part of the where clause, so a wrong old password or an unknown
            // account updates nothing, and Changed reports 原密码错误.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update ClientAccountNo set LoginPassword=@NewPassword where AccountNo=@AccountNo and LoginPassword=@OldPassword",
                new Hashtable { { "AccountNo", UserID }, { "NewPassword", NewPassword }, { "OldPassword", OldPassword } }), "原密码错误"));
        }

        public string RelieveWxOpenid(string username, string password, string UserID, string LoginPassword)
        {
            // openid and unionid are cleared only when account and password match together;
            // otherwise zero rows give a fail reply.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update ClientAccountNo set openid='',unionid='' where AccountNo=@AccountNo and LoginPassword=@LoginPassword",
                new Hashtable { { "AccountNo", UserID }, { "LoginPassword", LoginPassword } }), "账号或密码错误"));
        }

        /// <summary>type：查询、修改（data为NickName、AvatarUrl）、删除</summary>
        public string PostOrGet_UserWxInfo(string username, string password, string type, string userid, string data)
        {
            return Answer(username, password, md =>
            {
                // Empty data, or JSON that parses to null, becomes an empty table, so the NickName
                // and AvatarUrl lookups below still work and yield DataHelper.ToStringNew of null.
                Hashtable ht = (string.IsNullOrEmpty(data) ? null : Tools.JsonToModel2Single<Hashtable>(data)) ?? new Hashtable();
                Hashtable pars = new Hashtable { { "UserID", userid }, { "NickName", DataHelper.ToStringNew(ht["NickName"]) }, { "AvatarUrl", DataHelper.ToStringNew(ht["AvatarUrl"]) } };
                // 查询 needs an existing row. 修改 is an upsert that inserts the first time and
                // afterwards overwrites both fields and UpdateDate. 删除 answers ok even when no row
                // existed. Any other type is a fail.
                if (type == "查询")
                    One(md, _CDAL.Query("select UserID,NickName,AvatarUrl,UpdateDate from UserWxInfo where UserID=@UserID", pars), "没有微信信息");
                else if (type == "修改")
                    _CDAL.Execute("insert into UserWxInfo (UserID,NickName,AvatarUrl) values (@UserID,@NickName,@AvatarUrl) on duplicate key update NickName=@NickName,AvatarUrl=@AvatarUrl,UpdateDate=now()", pars);
                else if (type == "删除")
                    _CDAL.Execute("delete from UserWxInfo where UserID=@UserID", pars);
                else { md.isok = "fail"; md.msg = "type应为查询、修改或删除"; }
            });
        }

        public string Get_SysUser_byOpenid(string username, string password, string openid)
        {
            // The extra @openid<>'' test stops an empty openid from matching accounts whose openid
            // was cleared to '' by RelieveWxOpenid. No password is passed, so the match on openid
            // alone decides the login.
            return Answer(username, password, md => new MysqlBLL().Login(md, "商家", "openid=@openid and @openid<>''", new Hashtable { { "openid", openid } }, null));
        }

        public string Post_SysUser_BindOpenid(string username, string password, string openid, string userid, string DominName)
        {
            // Binding overwrites any openid already on the account; an unknown account updates
            // zero rows and answers 账号不存在.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update ClientAccountNo set openid=@openid where AccountNo=@AccountNo",
                new Hashtable { { "openid", openid }, { "AccountNo", userid } }), "账号不存在"));
        }

        public string Get_menu_byUserID(string username, string password, string userid, string menuname)
        {
            // Menus are matched by the account's AccountType against SysMenu.Role. A null menuname
            // becomes "", so like '%%' returns every menu of that role.
            return AnswerRows(username, password, "select m.MenuID,m.MenuName,m.Url,m.Icon from SysMenu m join ClientAccountNo a on a.AccountType=m.Role"
                + " where a.AccountNo=@AccountNo and m.MenuName like concat('%',@MenuName,'%') order by m.Sort,m.ID", new Hashtable { { "AccountNo", userid }, { "MenuName", menuname ?? "" } });
        }

        public string GetHtmlContent(string username, string password, string Userid, string ModuleName, string Sign)
        {
            return Answer(username, password, md => One(md, _CDAL.Query("select ModuleName,Sign,Title,Content from HtmlContent where CustomerCode=@CustomerCode and ModuleName=@ModuleName and Sign=@Sign",
                new Hashtable { { "CustomerCode", _CustomerCode }, { "ModuleName", ModuleName }, { "Sign", Sign } }), "没有该页面内容"));
        }

        public string Post_User_Login(string username, string password, string userid, string Content, string type)
        {
            // Only records the entry; result stays unset and the affected-row count is not
            // checked.
            return Answer(username, password, md => _CDAL.Execute("insert into UserLoginRecord (UserID,Content,Type) values (@UserID,@Content,@Type)",
                new Hashtable { { "UserID", userid }, { "Content", Content }, { "Type", type } }));
        }
    }
}
