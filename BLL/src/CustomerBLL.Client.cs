/*
 * Client-side interface methods for registration applications, client addresses, stores and store
 * accounts. Reads go through One or AnswerRows. Writes either check an affected-row count or run a
 * select first, so that a main account only acts on stores and accounts of its own client. The
 * ownership test is always a join back to ClientAccountNo with AccountType 主账号. Store numbers come
 * from NewTicketCode with prefix MD, and account inserts are built by MysqlBLL.AccountInsertSql.
 */
using MySqlDAL;
using MySqlDAL.CommonModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        /// <summary>
        /// The left join keeps accounts without a store; StoreName and StoreAddress then come back
        /// as ''.
        /// </summary>
        public string Get_Client_AddressByAccount(string username, string password, string accountNo) =>
            Answer(username, password, md => One(md, _CDAL.Query("select a.AccountNo,c.ClientNo,c.ClientName,c.TelNo,c.Address,a.StoreNo,ifnull(s.StoreName,'') as StoreName,ifnull(s.Address,'') as StoreAddress" +
                " from ClientAccountNo a join ClientInfo c on c.ClientNo=a.ClientNo left join ClientStore s on s.StoreNo=a.StoreNo where a.AccountNo=@AccountNo", new Hashtable { { "AccountNo", accountNo } }), "没有找到该账号"));

        /// <summary>按openid、申请ID或unionid找最近的申请</summary>
        public string Get_ClientApplayInfo(string username, string password, string openidOrID, string UnionID) =>
            Answer(username, password, md => One(md, _CDAL.Query("select * from ClientApply where @Key<>'' and (openid=@Key or ID=@Key) or @UnionID<>'' and unionid=@UnionID order by ID desc limit 1",
                new Hashtable { { "Key", openidOrID ?? "" }, { "UnionID", UnionID ?? "" } }), "没有找到申请信息"));

        /// <summary>json: openid, unionid, ClientName, LinkMan, TelNo, Address, Area；答申请ID</summary>
        public string Post_ClientApplay_Insert(string username, string password, string json) => Answer(username, password, md =>
        {
            // Pick keeps only the seven listed fields. CustomerCode and CheckState are then set
            // here, so the caller's JSON cannot supply them.
            Hashtable ht = Pick(Tools.JsonToModel2Single<Hashtable>(json), "openid", "unionid", "ClientName", "LinkMan", "TelNo", "Address", "Area");
            ht["CustomerCode"] = _CustomerCode;
            ht["CheckState"] = "待审核";
            BathSqlModel b = _CDAL.CommonInsert_ReturnBathSql("ClientApply", ht, "");
            // The ID select runs in the same Query call as the insert, so last_insert_id() reads
            // the ID this insert just made on that connection.
            md.result = Tools.ModelToJson(_CDAL.Query(b.Sql + "; select last_insert_id() as ID", b.Pars).Rows[0]["ID"]);
        });

        /// <summary>申请所属公司的“商家注册”推送接收人</summary>
        public string Get_ClientApplySendMsg_AimUser(string username, string password, string openid) =>
            AnswerRows(username, password, "select p.UserID,u.TrueName,u.openid from CompanyWxPushMsgUser p join SysUser u on u.UserID=p.UserID" +
                " where p.Type='商家注册' and p.CustomerCode=(select CustomerCode from ClientApply where openid=@openid order by ID desc limit 1) order by p.UserID", new Hashtable { { "openid", openid } });

        /// <summary>
        /// This uses an inner join on ClientStore, so an account without a store gets the fail
        /// reply 该账号没有门店.
        /// </summary>
        public string Get_ClientAccountStoreSingleInfo(string username, string password, string AccountNo) =>
            Answer(username, password, md => One(md, _CDAL.Query("select a.AccountNo,a.AccountType,a.ClientNo,c.ClientName,s.StoreNo,s.StoreName,s.Area,s.Address" +
                " from ClientAccountNo a join ClientInfo c on c.ClientNo=a.ClientNo join ClientStore s on s.StoreNo=a.StoreNo where a.AccountNo=@AccountNo", new Hashtable { { "AccountNo", AccountNo } }), "该账号没有门店"));

        /// <summary>主账号见商家的全部门店，门店账号只见自己的门店；IsAll -1 含未审核的，否则只有已通过的</summary>
        public string Get_ClientStoreList(string username, string password, string AccountType, string IsAll, string UserID) =>
            AnswerRows(username, password, "select s.* from ClientAccountNo a join ClientStore s on s.ClientNo=a.ClientNo and (a.AccountType='主账号' or s.StoreNo=a.StoreNo)" +
                " where a.AccountNo=@UserID and (@IsAll='-1' or s.AuditState='已通过') order by s.StoreNo", new Hashtable { { "UserID", UserID }, { "IsAll", IsAll ?? "" } });

        /// <summary>主账号新增门店（待审核）；Json: StoreName, Address, Area（空为商家片区）；答StoreNo</summary>
        public string Post_ClientStoreInsert(string username, string password, string Json, string UserID) => Answer(username, password, md =>
        {
            Hashtable q = Pick(Tools.JsonToModel2Single<Hashtable>(Json), "StoreName", "Address", "Area");
            q["UserID"] = UserID;
            // The store number is drawn before the insert, so an insert that fails still uses up
            // that day's MD sequence number.
            q["StoreNo"] = NewTicketCode("MD");
            // The insert…select yields a row only when UserID is a main account, so zero rows
            // covers both a non-main and an unknown account. An empty StoreName short-circuits
            // before any insert. An Area of '' takes the client's area.
            if ("" + q["StoreName"] == "" || _CDAL.Execute("insert into ClientStore (StoreNo,ClientNo,StoreName,Address,Area,AuditState) select @StoreNo,c.ClientNo,@StoreName,@Address,if(@Area='',c.Area,@Area),'待审核'" +
                " from ClientAccountNo a join ClientInfo c on c.ClientNo=a.ClientNo where a.AccountNo=@UserID and a.AccountType='主账号'", q) == 0) { Fail(md, "门店名称为空，或不是商家主账号"); return; }
            md.result = Tools.ModelToJson(q["StoreNo"]);
        });

        /// <summary>
        /// The join on ClientAccountNo limits the lookup to stores of the account's own client;
        /// another client's StoreNo answers 没有找到该门店.
        /// </summary>
        public string Get_ClientStoreDetail(string username, string password, string Userid, string StoreNo) =>
            Answer(username, password, md => One(md, _CDAL.Query("select s.* from ClientStore s join ClientAccountNo a on a.ClientNo=s.ClientNo where a.AccountNo=@UserID and s.StoreNo=@StoreNo",
                new Hashtable { { "UserID", Userid }, { "StoreNo", StoreNo } }), "没有找到该门店"));

        /// <summary>主账号给本商家的门店新建门店账号，登录账号不能重复</summary>
        public string Post_ClientStoreAccountInsert(string username, string password, string AddUserID, string AddName, string AddPassword, string StoreNo, string UserID) => Answer(username, password, md =>
        {
            if (MysqlBLL.LoginEmptyOrTaken(_CDAL, AddUserID)) { Fail(md, "登录账号为空或已存在"); return; }
            // This checks both that UserID is a main account and that the store belongs to the
            // same client. The ClientNo found here becomes the new account's client.
            DataTable dt = _CDAL.Query("select s.ClientNo from ClientStore s join ClientAccountNo a on a.ClientNo=s.ClientNo where s.StoreNo=@StoreNo and a.AccountNo=@UserID and a.AccountType='主账号'",
                new Hashtable { { "StoreNo", StoreNo }, { "UserID", UserID } });
            if (dt.Rows.Count == 0) { Fail(md, "没有找到该商家的门店"); return; }
            // The new account gets type 门店账号, and a null AddPassword becomes "". The built insert
            // is then run without a row-count check.
            BathSqlModel b = MysqlBLL.AccountInsertSql(AddUserID, dt.Rows[0][0], StoreNo, "门店账号", AddPassword ?? "", "", "");
            _CDAL.Execute(b.Sql, b.Pars);
        });

        /// <summary>
        /// The subquery pins the list to the caller's client, so a StoreNo of another client
        /// returns no rows.
        /// </summary>
        public string Get_ClientStoreAccountNoList(string username, string password, string UserID, string StoreNo) =>
            AnswerRows(username, password, MysqlBLL.ClientAccountSql + "a.StoreNo=@StoreNo and a.ClientNo=(select ClientNo from ClientAccountNo where AccountNo=@UserID) order by a.AccountNo",
                new Hashtable { { "UserID", UserID }, { "StoreNo", StoreNo } });

        /// <summary>主账号改本商家的账号，Type：密码 改为NewPassword；门店 换到本商家已通过的门店aimStoreNo；锁定；解锁</summary>
        public string Post_ClientStoreAccountNoUpdate(string username, string password, string UserID, string AccountNo, string Type, string NewPassword, string aimStoreNo) => Answer(username, password, md =>
        {
            string set;
            // Type picks the SET clause, for example 锁定 gives x.IsLock='是'. An unknown or null
            // Type leaves set null, and the set == null check below then skips the update.
            new Dictionary<string, string> { { "密码", "x.LoginPassword=@NewPassword" }, { "门店", "x.StoreNo=s.StoreNo" }, { "锁定", "x.IsLock='是'" }, { "解锁", "x.IsLock='否'" } }.TryGetValue(Type ?? "", out set);
            // Alias m must be UserID as main account of x's client. For 门店, alias s must be an
            // approved store of that same client, so that s.StoreNo exists to copy. A missing join
            // row means zero updated rows.
            string sql = "update ClientAccountNo x join ClientAccountNo m on m.ClientNo=x.ClientNo and m.AccountNo=@UserID and m.AccountType='主账号'" +
                (Type == "门店" ? " join ClientStore s on s.ClientNo=x.ClientNo and s.StoreNo=@aimStoreNo and s.AuditState='已通过'" : "") + " set " + set + " where x.AccountNo=@AccountNo";
            if (set == null || _CDAL.Execute(sql, new Hashtable { { "UserID", UserID }, { "AccountNo", AccountNo }, { "NewPassword", NewPassword ?? "" }, { "aimStoreNo", aimStoreNo ?? "" } }) == 0)
                Fail(md, "没有找到本商家的该账号或门店，或类型不是密码/门店/锁定/解锁");
        });
    }
}
