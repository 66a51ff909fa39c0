/*
 * Handles logins and account details for staff (SysUser) and client accounts (ClientAccountNo). It
 * covers password and WeChat openid or unionid logins, binding those ids, company, domain and
 * mini-program settings, system parameters, areas and menus. Login is the central step: it adds
 * the company filter, searches staff first, then client accounts, and settles one message for
 * missing, wrong-password or locked users. StaffSql and AccountSql wrap both tables under the same
 * column names, so one where clause fits either. BothExecute runs a single update against both
 * tables and adds up the affected rows.
 */
using MySqlDAL;
using MySqlDAL.CommonModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        public string Get_CompanyCode(string username, string password, string userid)
        {
            // Left join, so a user with no matching company still returns a row, with an empty
            // CustomerName.
            return Answer(username, password, md => One(md, _CDAL.Query("select u.CustomerCode,c.CustomerName from SysUser u left join CustomerInfo c on c.CustomerCode=u.CustomerCode where u.UserID=@UserID",
                new Hashtable { { "UserID", userid } }), "用户不存在"));
        }

        public string Get_WxSettingInfo(string username, string password, string DomainName, string Type)
        {
            return Answer(username, password, md => One(md, _CDAL.Query("select DomainName,Type,Token,OutTime from WxSetting where DomainName=@DomainName and Type=@Type",
                new Hashtable { { "DomainName", DomainName }, { "Type", Type } }), "没有该微信设置"));
        }

        public string Post_WxSettingInfo(string username, string password, string DomainName, string Type, string Token, string OutTime)
        {
            // Insert or overwrite. When a row with the same unique key exists, only Token and
            // OutTime change.
            return Answer(username, password, md => _CDAL.Execute("insert into WxSetting (DomainName,Type,Token,OutTime) values (@DomainName,@Type,@Token,@OutTime) on duplicate key update Token=@Token,OutTime=@OutTime",
                new Hashtable { { "DomainName", DomainName }, { "Type", Type }, { "Token", Token }, { "OutTime", OutTime } }));
        }

        public string Get_XCX_Info(string username, string password, string ID)
        {
            return Answer(username, password, md => One(md, _CDAL.Query("select ID,CustomerCode,XcxName,AppID,AppSecret from XcxInfo where ID=@ID",
                new Hashtable { { "ID", ID } }), "没有该小程序信息"));
        }

        public string GetCustomerInfoByDomainName(string username, string password, string DomainName)
        {
            return Answer(username, password, md => One(md, _CDAL.Query("select CustomerCode,CustomerName,DomainName,TelNo,Address from CustomerInfo where DomainName=@DomainName",
                new Hashtable { { "DomainName", DomainName } }), "没有该域名的公司"));
        }

        public string GetSystemParameter(string username, string password, string type)
        {
            // Parameters are always scoped to this instance's _CustomerCode, whatever the caller
            // passes.
            return AnswerRows(username, password, "select ParaType,ParaValue from SystemParameter where CustomerCode=@CustomerCode and ParaType=@ParaType order by Sort,ID",
                new Hashtable { { "CustomerCode", _CustomerCode }, { "ParaType", type } });
        }

        public string Get_CustomerArea(string username, string password, string userid)
        {
            // The user's company comes from SysUser, and that company's areas are listed in ID
            // order.
            return AnswerRows(username, password, "select a.Area from CustomerArea a join SysUser u on u.CustomerCode=a.CustomerCode where u.UserID=@UserID order by a.ID",
                new Hashtable { { "UserID", userid } });
        }

        public string Get_AreaInfo(string username, string password, string userid)
        {
            return AnswerRows(username, password, "select Area from UserArea where UserID=@UserID order by Area",
                new Hashtable { { "UserID", userid } });
        }

        /// <summary>
        /// Same result as Get_AreaInfo, kept under a second name.
        /// </summary>
        public string Get_Area_ByUserid(string username, string password, string userid)
        {
            return Get_AreaInfo(username, password, userid);
        }

        public string UserLoginVis(string username, string password, string UserID, string UserPwd)
        {
            // Staff only, with the password compared.
            return Answer(username, password, md => Login(md, "员工", "UserID=@UserID", new Hashtable { { "UserID", UserID } }, UserPwd));
        }

        public string Get_SysUser_byOpenid(string username, string password, string openid)
        {
            // pwd is null, so no password is compared. ByOpenid refuses an empty openid.
            return Answer(username, password, md => Login(md, "员工", ByOpenid, new Hashtable { { "openid", openid } }, null));
        }

        public string Post_SysUser_BindOpenid(string username, string password, string openid, string userid)
        {
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update SysUser set openid=@openid where UserID=@UserID",
                new Hashtable { { "openid", openid }, { "UserID", userid } }), "用户不存在"));
        }

        public string Post_UserBindUnionID(string username, string password, string Unionid, string userid, string openid)
        {
            // {0} becomes UserID for staff and AccountNo for client accounts, with the same userid
            // value. The sum of both counts reaches Changed, so zero only when neither table had
            // the id.
            return Answer(username, password, md => Changed(md, BothExecute("set unionid=@unionid,openid=@openid where {0}=@UserID",
                new Hashtable { { "unionid", Unionid }, { "openid", openid }, { "UserID", userid } }), "账号不存在"));
        }

        public string LoginVisAll(string username, string password, string userid, string userPwd, string DominName)
        {
            // An empty type searches staff, then accounts. DomainName, when not empty and known,
            // picks the company instead of _CustomerCode.
            return Answer(username, password, md => Login(md, "", "UserID=@UserID", new Hashtable { { "UserID", userid }, { "DomainName", DominName } }, userPwd));
        }

        public string LoginVisAll_APP(string username, string password, string userid, string userPwd, string DominName)
        {
            return LoginVisAll(username, password, userid, userPwd, DominName);
        }

        public string LoginVisAll_ByOpenid(string username, string password, string openid)
        {
            return Answer(username, password, md => Login(md, "", ByOpenid, new Hashtable { { "openid", openid } }, null));
        }

        public string UpdateUnionidByOpenid(string username, string password, string openid, string UnionID)
        {
            // The @openid<>'' guard keeps an empty openid from matching every row that has never
            // been bound.
            return Answer(username, password, md => Changed(md, BothExecute("set unionid=@unionid where openid=@openid and @openid<>''",
                new Hashtable { { "unionid", UnionID }, { "openid", openid } }), "该微信未绑定账号"));
        }

        public string UpdateOpenidByUnionid(string username, string password, string openid, string UnionID)
        {
            // Same guard for unionid. Both tables are updated through BothExecute.
            return Answer(username, password, md => Changed(md, BothExecute("set openid=@openid where unionid=@unionid and @unionid<>''",
                new Hashtable { { "unionid", UnionID }, { "openid", openid } }), "该微信未绑定账号"));
        }

        public string LoginVisAll_ByUnionid(string username, string password, string openid, string UnionID, string type)
        {
            // Matches when either a non-empty unionid or a non-empty openid agrees. type limits
            // the search to staff or accounts, or both when it is neither.
            return Answer(username, password, md => Login(md, type, "(unionid=@unionid and @unionid<>'' or openid=@openid and @openid<>'')",
                new Hashtable { { "unionid", UnionID }, { "openid", openid } }, null));
        }

        public string UNI_LoginVisAll_ByUnionid(string username, string password, string openid, string UnionID, string type)
        {
            return LoginVisAll_ByUnionid(username, password, openid, UnionID, type);
        }

        public string UNI_LoginVisAll(string username, string password, string loginJson)
        {
            return Answer(username, password, md =>
            {
                // A null or empty JSON, or one that parses to null, gives an empty Hashtable, so
                // the lookups below find no keys.
                Hashtable ht = (string.IsNullOrEmpty(loginJson) ? null : Tools.JsonToModel2Single<Hashtable>(loginJson)) ?? new Hashtable();
                // The JSON keys are lower-case userid and userPwd and the misspelt DominName. The
                // password is compared, as in LoginVisAll.
                Login(md, "", "UserID=@UserID", new Hashtable { { "UserID", DataHelper.ToStringNew(ht["userid"]) }, { "DomainName", ht["DominName"] } }, DataHelper.ToStringNew(ht["userPwd"]));
            });
        }

        public string Get_menu_byUserID(string username, string password, string userid)
        {
            return AnswerRows(username, password, "select m.MenuID,m.MenuName,m.Url,m.Icon from SysMenu m join SysUser u on u.Role=m.Role where u.UserID=@UserID order by m.Sort,m.ID",
                new Hashtable { { "UserID", userid } });
        }

        public string Get_MobileMenu_ByUserID(string username, string password, string userid)
        {
            // IsCommon tells, per menu, whether this user marked it as common. The left join keeps
            // menus that were not marked.
            return AnswerRows(username, password, "select m.MenuID,m.MenuName,m.Url,m.Icon,if(c.ID is null,'否','是') as IsCommon from MobileMenu m join SysUser u on u.Role=m.Role and u.UserID=@UserID"
                + " left join MobileMenuUserCommon c on c.MenuID=m.MenuID and c.UserID=@UserID order by m.Sort,m.MenuID", new Hashtable { { "UserID", userid } });
        }

        public string Post_MobileMenu_UserCommonUse(string username, string password, string userid, string MenuIDList)
        {
            return Answer(username, password, md =>
            {
                // All of the user's common menus are deleted first, so the list below fully
                // replaces them. An empty MenuIDList only clears them.
                List<BathSqlModel> list = new List<BathSqlModel> { new BathSqlModel { Sql = "delete from MobileMenuUserCommon where UserID=@UserID", Pars = new Hashtable { { "UserID", userid } } } };
                // The IDs are split on commas, trimmed, cleared of blanks and de-duplicated.
                // Example: "3, 5,,3" inserts 3 and 5.
                list.AddRange((MenuIDList ?? "").Split(',').Select(x => x.Trim()).Where(x => x != "").Distinct()
                    .Select(x => _CDAL.CommonInsert_ReturnBathSql("MobileMenuUserCommon", new Hashtable { { "UserID", userid }, { "MenuID", x } }, "")));
                // On failure isok and msg are set directly, without Fail.
                if (!_CDAL.CommonTranBathSqlPar(list)) { md.isok = "fail"; md.msg = "保存常用菜单失败"; }
            });
        }

        public string Get_CompanyWxPushMsgUserView(string username, string password, string Type)
        {
            return AnswerRows(username, password, "select p.Type,p.UserID,u.TrueName,u.openid,u.unionid from CompanyWxPushMsgUser p join SysUser u on u.UserID=p.UserID where p.CustomerCode=@CustomerCode and p.Type=@Type order by p.ID",
                new Hashtable { { "CustomerCode", _CustomerCode }, { "Type", Type } });
        }

        /// <summary>
        /// Requires a non-empty openid, so empty bindings never log anyone in.
        /// </summary>
        private const string ByOpenid = "openid=@openid and @openid<>''";

        /// <summary>员工与商家账号的登录信息（UserID为员工号或账号，UserType 员工/商家），条件接在后面</summary>
        private const string StaffSql = "select * from (select UserID,TrueName,Role,CustomerCode,TelNo,openid,unionid,IsLock,UserPwd as Pwd,'员工' as UserType from SysUser) t where ";
        /// <summary>
        /// Account rows expose AccountNo as UserID and LoginPassword as Pwd, the same names
        /// StaffSql uses, so the same where and password check work for both.
        /// </summary>
        private const string AccountSql = "select * from (select a.AccountNo as UserID,a.ClientNo,c.ClientName," + AccountArea + " as Area,a.StoreNo,s.StoreName,a.AccountType,c.CustomerCode,a.openid,a.unionid,a.IsLock,a.LoginPassword as Pwd,'商家' as UserType"
            + " from ClientAccountNo a join ClientInfo c on c.ClientNo=a.ClientNo left join ClientStore s on s.StoreNo=a.StoreNo) t where ";

        /// <summary>
        /// 登录：先找员工再找商家账号（type为员工或商家时只找那一种），限本公司（pars可带DomainName定公司）；
        /// pwd为null时不比密码（微信登录）；找不到、密码不符、已锁定为fail，否则结果为该行（不含密码）
        /// </summary>
        internal void Login(ReturnModel md, string type, string where, Hashtable pars, string pwd)
        {
            // CustomerCode is always this instance's company. It is the fallback when the domain
            // gives none.
            pars["CustomerCode"] = _CustomerCode;
            // DomainName is set as a string parameter even if the caller did not give one. The
            // added where clause uses the company of a non-empty, known domain, and otherwise
            // @CustomerCode.
            pars["DomainName"] = DataHelper.ToStringNew(pars["DomainName"]);
            where = "CustomerCode=coalesce((select CustomerCode from CustomerInfo where DomainName=@DomainName and @DomainName<>'' limit 1),@CustomerCode) and " + where;
            // type '商家' skips staff and starts from an empty table.
            DataTable dt = type == "商家" ? new DataTable() : _CDAL.Query(StaffSql + where, pars);
            // Client accounts are searched only when no staff row matched and type is not '员工'.
            if (dt.Rows.Count == 0 && type != "员工") dt = _CDAL.Query(AccountSql + where, pars);
            // Checks run in order: no row gives the WeChat or account not-found message depending
            // on pwd; a password mismatch gives the wrong-password message; IsLock '是' gives the
            // locked message. Example: a right password on a locked account fails as locked.
            string msg = dt.Rows.Count == 0 ? (pwd == null ? "该微信未绑定账号" : "账号不存在")
                : pwd != null && DataHelper.ToStringNew(dt.Rows[0]["Pwd"]) != pwd ? "密码错误"
                : DataHelper.ToStringNew(dt.Rows[0]["IsLock"]) == "是" ? "账号已锁定" : "";
            // The password column is removed before any row can be returned.
            dt.Columns.Remove("Pwd");
            // On any message an empty table goes to One, so no user data comes back.
            One(md, msg == "" ? dt : new DataTable(), msg);
        }

        /// <summary>同一更新语句先对员工（UserID）再对商家账号（AccountNo）执行，{0}为账号列，返回共改到的行数</summary>
        private int BothExecute(string setWhere, Hashtable pars)
        {
            // Both updates always run. Example: a userid found only in ClientAccountNo adds 0 + 1
            // = 1.
            return _CDAL.Execute("update SysUser " + string.Format(setWhere, "UserID"), pars) + _CDAL.Execute("update ClientAccountNo " + string.Format(setWhere, "AccountNo"), pars);
        }
    }
}
