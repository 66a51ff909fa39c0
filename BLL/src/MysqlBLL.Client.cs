/*
 * Handles client (merchant) records for this company: lists and paging, creation by sales staff,
 * updates, pictures, login accounts, locking and resets, default stores, sign-up applications and
 * their review, abandonment requests and store review. ClientRows builds every client list from
 * one fixed base plus a where fragment. UpdateByJson writes only the listed columns the JSON
 * gives. AccountInsertSql, StoreInsertSql and LoginEmptyOrTaken are reused wherever a client,
 * store and main account are made together. Steps that create several rows go into one Tran batch,
 * so client, store, account and application status change together or not at all.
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
        private const string SalesClients = " and c.State='正常' and c.Area in (select Area from UserArea where UserID=@UserID)";
        private const string OwnClients = " and c.State='正常' and c.XsUserID=@UserID";
        /// <summary>账号列表的查询，后接条件</summary>
        internal const string ClientAccountSql = "select a.AccountNo,a.ClientNo,c.ClientName,c.TelNo,a.AccountType,a.StoreNo,ifnull(s.StoreName,'') as StoreName,a.IsLock,a.openid,a.AddDate from ClientAccountNo a join ClientInfo c on c.ClientNo=a.ClientNo left join ClientStore s on s.StoreNo=a.StoreNo where ";

        /// <summary>
        /// Builds, but does not run, the account insert, so callers can place it in a batch next to
        /// the client and store inserts.
        /// </summary>
        internal static BathSqlModel AccountInsertSql(object accountNo, object clientNo, object storeNo, string type, object pwd, object openid, object unionid) => new BathSqlModel
        {
            Sql = "insert into ClientAccountNo (AccountNo,ClientNo,StoreNo,AccountType,LoginPassword,openid,unionid) values (@AccountNo,@ClientNo,@StoreNo,@AccountType,@LoginPassword,@openid,@unionid)",
            Pars = new Hashtable { { "AccountNo", accountNo }, { "ClientNo", clientNo }, { "StoreNo", storeNo }, { "AccountType", type }, { "LoginPassword", pwd }, { "openid", openid }, { "unionid", unionid } }
        };

        /// <summary>
        /// True for an empty account number or one already in ClientAccountNo. Only ClientAccountNo
        /// is checked.
        /// </summary>
        internal static bool LoginEmptyOrTaken(CommonDAL dal, object accountNo) =>
            DataHelper.ToStringNew(accountNo) == "" || dal.Query("select AccountNo from ClientAccountNo where AccountNo=@AccountNo", new Hashtable { { "AccountNo", accountNo } }).Rows.Count > 0;

        /// <summary>本公司商家列表：where为附加条件；size>0时分页，total时答{Total,Rows}</summary>
        private void ClientRows(ReturnModel md, string where, Hashtable pars, int skip = 0, int size = 0, bool total = false)
        {
            // The company filter is always this instance's _CustomerCode. It overwrites any
            // CustomerCode the caller put in pars.
            pars["CustomerCode"] = _CustomerCode;
            // skip and size are always set but used only when size > 0, so size 0 returns every
            // row.
            pars["skip"] = skip;
            pars["size"] = size;
            // The same from clause serves the rows query and the count query, so Total matches the
            // filter without the limit.
            string from = " from ClientInfo c where c.CustomerCode=@CustomerCode" + where;
            // Example: skip 20 and size 10 add "limit 20,10" and return rows 21 to 30 by ClientNo.
            DataTable dt = _CDAL.Query("select c.*" + from + " order by c.ClientNo" + (size > 0 ? " limit @skip,@size" : ""), pars);
            // With total the reply is {Total, Rows}; without it, just the rows.
            md.result = !total ? Tools.ModelToJson(dt) : Tools.ModelToJson(new Dictionary<string, object>
            {
                { "Total", _CDAL.Query("select count(*) as n" + from, pars).Rows[0]["n"] }, { "Rows", dt }
            });
        }

        /// <summary>商家表可由JSON给的列</summary>
        private static readonly string[] ClientCols = { "ClientName", "Area", "TelNo", "Address", "LongitudeAndLatitude", "XsUserID", "XsUserTrueName", "State", "IsVis", "PurchasingCycle", "OrderLimit" };

        /// <summary>按json更新一行：key列选出行，cols中json给了的列为新值，其它键不用</summary>
        private void UpdateByJson(ReturnModel md, string table, string key, string json, string msg, params string[] cols)
        {
            // PickGiven keeps only the listed columns found in the JSON. The key column is read
            // separately and never updated.
            Hashtable ht = Tools.JsonToModel2Single<Hashtable>(json), set = PickGiven(ht, cols);
            BathSqlModel b = _CDAL.CommonUpdate_ReturnBathSql(table, set, new Hashtable { { key, ht[key] } }, "");
            // Fails when the JSON gave none of the columns, or when the update changed no row, for
            // example an unknown key.
            if (set.Count == 0 || _CDAL.Execute(b.Sql, b.Pars) == 0) Fail(md, msg);
        }

        /// <summary>
        /// Stores made here start as '已通过', with no separate review step.
        /// </summary>
        private BathSqlModel StoreInsertSql(string storeNo, object clientNo, object name, object address, object area) =>
            _CDAL.CommonInsert_ReturnBathSql("ClientStore", new Hashtable { { "StoreNo", storeNo }, { "ClientNo", clientNo }, { "StoreName", name }, { "Address", address }, { "Area", area }, { "AuditState", "已通过" } }, "");

        /// <summary>
        /// The max() aggregate always returns one row, even for an unknown user, so Rows[0] exists.
        /// An unknown user gives a NULL name that goes through ToStringNew.
        /// </summary>
        private string TrueNameOf(string userid) => DataHelper.ToStringNew(_CDAL.Query("select max(TrueName) from SysUser where UserID=@U", new Hashtable { { "U", userid } }).Rows[0][0]);

        public string Get_ClientInfo_list(string username, string password, string userid) =>
            Answer(username, password, md => ClientRows(md, SalesClients, new Hashtable { { "UserID", userid } }));

        public string Get_ClientInfo_list_ByArea(string username, string password, string userid, string area) =>
            Answer(username, password, md => ClientRows(md, SalesClients + " and c.Area=@Area", new Hashtable { { "UserID", userid }, { "Area", area } }));

        /// <summary>queryJson: UserID, Area, PageRow（跳过行数）, PageSize；答{Total,Rows}</summary>
        public string Get_ClientInfo_list_ByArea_Paged(string username, string password, string queryJson) => Answer(username, password, md =>
        {
            // Only these four keys are kept. UserID and Area feed the SQL, and PageRow (rows to
            // skip) and PageSize feed the paging.
            Hashtable q = Pick(Tools.JsonToModel2Single<Hashtable>(queryJson), "UserID", "Area", "PageRow", "PageSize");
            ClientRows(md, SalesClients + " and c.Area=@Area", q, DataHelper.ToInt(q["PageRow"]), DataHelper.ToInt(q["PageSize"]), true);
        });

        /// <summary>销售新增商家，首个账号为商家电话，密码123456；答ClientNo</summary>
        public string Post_ClientInfo_Insert(string username, string password, string jsonData, string userid) => Answer(username, password, md =>
        {
            // Only ClientCols may come from the JSON. ClientNo, CustomerCode and the sales fields
            // are set below and override anything the JSON gave.
            Hashtable ht = PickGiven(Tools.JsonToModel2Single<Hashtable>(jsonData), ClientCols);
            // The client's TelNo becomes its first login account, so it must be non-empty and not
            // already an account.
            if (LoginEmptyOrTaken(_CDAL, ht["TelNo"])) { Fail(md, "电话为空或已是登录账号"); return; }
            string clientNo = NewTicketCode("KH");
            ht["ClientNo"] = clientNo;
            ht["CustomerCode"] = _CustomerCode;
            // The sales user is always the caller's userid, with the name looked up from SysUser.
            ht["XsUserID"] = userid;
            ht["XsUserTrueName"] = TrueNameOf(userid);
            // Client and main account (TelNo, password 123456, no store) are inserted in one
            // batch. ClientNo is returned only if both succeed.
            if (Tran(md, new List<BathSqlModel> { _CDAL.CommonInsert_ReturnBathSql("ClientInfo", ht, ""), AccountInsertSql(ht["TelNo"], clientNo, "", "主账号", "123456", "", "") }, "商家保存失败"))
                md.result = Tools.ModelToJson(clientNo);
        });

        public string Get_ClientInfo_List_To_Display(string username, string password, string user) =>
            Answer(username, password, md => ClientRows(md, OwnClients, new Hashtable { { "UserID", user } }));

        /// <summary>
        /// clientName is wrapped in % for a contains match. A pagessize of 0 disables paging.
        /// </summary>
        public string Get_ClientInfo_List_To_Display_fy(string username, string password, string user, string clientName, int SkipSize, int pagessize) =>
            Answer(username, password, md => ClientRows(md, OwnClients + " and c.ClientName like @Name", new Hashtable { { "UserID", user }, { "Name", "%" + clientName + "%" } }, SkipSize, pagessize));

        /// <summary>条件为空则不限；PageRow为跳过行数；答{Total,Rows}</summary>
        public string Get_ClientInfo_List_To_Display_fy_New(string username, string password, string XsUserTrueName, string Area, string ClientNo, string TelNo, string IsVis, int PageRow, int PageSize) => Answer(username, password, md =>
        {
            // Each filter is kept as a parameter even when empty. Only non-empty ones become
            // conditions.
            Hashtable pars = new Hashtable { { "XsUserTrueName", XsUserTrueName }, { "Area", Area }, { "ClientNo", ClientNo }, { "TelNo", TelNo }, { "IsVis", IsVis } };
            // Area and IsVis must match exactly, and the other filters are contains matches.
            // Example: only TelNo "138" gives " and c.TelNo like concat('%',@TelNo,'%')".
            string where = string.Concat(pars.Keys.Cast<string>().Where(k => !string.IsNullOrEmpty((string)pars[k]))
                .Select(k => " and c." + k + (k == "Area" || k == "IsVis" ? "=@" + k : " like concat('%',@" + k + ",'%')")));
            // Always limited to normal clients. PageSize 0 returns all matching rows with their
            // total.
            ClientRows(md, " and c.State='正常'" + where, pars, PageRow, PageSize, true);
        });

        public string Get_ClientInfo_Single(string username, string password, string clientno) =>
            Answer(username, password, md => One(md, _CDAL.Query("select * from ClientInfo where ClientNo=@ClientNo", new Hashtable { { "ClientNo", clientno } }), "没有找到该商家"));

        public string Post_ClientInfo_Update(string username, string password, string jsonData, string userid) =>
            Answer(username, password, md => UpdateByJson(md, "ClientInfo", "ClientNo", jsonData, "没有找到该商家", ClientCols));

        /// <summary>
        /// The insert copies ClientNo from ClientInfo, so an unknown client inserts nothing and
        /// Changed gets zero.
        /// </summary>
        public string Post_ClientPicture(string username, string password, string ClientNo, string userid, string Url) =>
            Answer(username, password, md => Changed(md, _CDAL.Execute("insert into ClientPicture (ClientNo,Url,AddUser) select ClientNo,@Url,@UserID from ClientInfo where ClientNo=@ClientNo",
                new Hashtable { { "ClientNo", ClientNo }, { "Url", Url }, { "UserID", userid } }), "没有找到该商家"));

        public string Get_ClientPicture_ByClient(string username, string password, string ClientNo, string userid) =>
            AnswerRows(username, password, "select * from ClientPicture where ClientNo=@ClientNo order by ID", new Hashtable { { "ClientNo", ClientNo } });

        /// <summary>按商家电话、商家编号或登录账号找账号</summary>
        public string Get_ClientAccountNo_ByClientNo(string username, string password, string TelNo) =>
            AnswerRows(username, password, ClientAccountSql + "c.TelNo=@TelNo or c.ClientNo=@TelNo or a.AccountNo=@TelNo order by a.AccountNo", new Hashtable { { "TelNo", TelNo } });

        /// <summary>state：是 锁定，否 解锁；TelNo为登录账号</summary>
        public string Post_ClientAccountNo_UpdateIsLock(string username, string password, string ClientNo, string TelNo, string userid, string state) =>
            Answer(username, password, md => Changed(md, _CDAL.Execute("update ClientAccountNo set IsLock=@IsLock where ClientNo=@ClientNo and AccountNo=@AccountNo and @IsLock in ('是','否')",
                new Hashtable { { "IsLock", state }, { "ClientNo", ClientNo }, { "AccountNo", TelNo } }), "没有找到该账号，或状态不是是/否"));

        public string Update_Clinent_LongitudeAndLatitude(string username, string password, string userid, string ClientNo, string LongitudeAndLatitude) =>
            Answer(username, password, md => Changed(md, _CDAL.Execute("update ClientInfo set LongitudeAndLatitude=@L where ClientNo=@ClientNo", new Hashtable { { "L", LongitudeAndLatitude }, { "ClientNo", ClientNo } }), "没有找到该商家"));

        public string GetAllAccountInClient(string username, string password, string userid, string ClientNo) =>
            AnswerRows(username, password, ClientAccountSql + "a.ClientNo=@ClientNo order by a.AccountNo", new Hashtable { { "ClientNo", ClientNo } });

        /// <summary>type：密码 重置为123456；微信 解除微信绑定</summary>
        public string ResetAccountInfo(string username, string password, string userid, string AccountNo, string type) => Answer(username, password, md =>
        {
            // Only '密码' and '微信' are accepted. Any other type runs no SQL and passes 0 to Changed.
            string set = type == "密码" ? "LoginPassword='123456'" : type == "微信" ? "openid='',unionid=''" : null;
            Changed(md, set == null ? 0 : _CDAL.Execute("update ClientAccountNo set " + set + " where AccountNo=@AccountNo", new Hashtable { { "AccountNo", AccountNo } }), "没有找到该账号，或类型不是密码/微信");
        });

        /// <summary>没有门店的商家建默认门店（已通过），其无门店的账号归入该门店；答StoreNo</summary>
        public string PC_AddClient_InitStoreInfo(string username, string password, string ClientNo, string CustomerCode, string UserID) => Answer(username, password, md =>
        {
            // An empty CustomerCode falls back to this instance's company.
            Hashtable pars = new Hashtable { { "ClientNo", ClientNo }, { "CustomerCode", string.IsNullOrEmpty(CustomerCode) ? _CustomerCode : CustomerCode } };
            // Selects the client only if it has no store at all, so a second call fails instead of
            // adding another default store.
            DataTable dt = _CDAL.Query("select * from ClientInfo c where ClientNo=@ClientNo and CustomerCode=@CustomerCode and not exists (select 1 from ClientStore s where s.ClientNo=c.ClientNo)", pars);
            if (dt.Rows.Count == 0) { Fail(md, "没有找到该商家，或已有门店"); return; }
            DataRow r = dt.Rows[0];
            string storeNo = NewTicketCode("MD");
            pars["StoreNo"] = storeNo;
            // The store insert and the move of store-less accounts (StoreNo '') into it run as one
            // batch.
            if (Tran(md, new List<BathSqlModel> { StoreInsertSql(storeNo, ClientNo, r["ClientName"], r["Address"], r["Area"]),
                new BathSqlModel { Sql = "update ClientAccountNo set StoreNo=@StoreNo where ClientNo=@ClientNo and StoreNo=''", Pars = pars } }, "门店保存失败"))
                md.result = Tools.ModelToJson(storeNo);
        });

        private string ClientApplyRows(string where, Hashtable pars)
        {
            // Always scoped to this company, newest application first.
            pars["CustomerCode"] = _CustomerCode;
            return Tools.ModelToJson(_CDAL.Query("select * from ClientApply where CustomerCode=@CustomerCode" + where + " order by ID desc", pars));
        }

        /// <summary>Type为审核状态（待审核/已通过/未通过），空为全部</summary>
        public string Get_ClientApply(string username, string password, string Type, string userid) =>
            Answer(username, password, md => md.result = ClientApplyRows(" and (CheckState=@Type or @Type='')", new Hashtable { { "Type", Type ?? "" } }));

        /// <summary>json: CheckState, ClientName（模糊）, TelNo，空为不限</summary>
        public string Get_ClientApplyV2(string username, string password, string json) => Answer(username, password, md =>
        {
            // Only these three keys are kept, and every non-empty one becomes a contains match,
            // CheckState included.
            Hashtable q = Pick(Tools.JsonToModel2Single<Hashtable>(json), "CheckState", "ClientName", "TelNo");
            md.result = ClientApplyRows(string.Concat(q.Keys.Cast<string>().Where(k => "" + q[k] != "").Select(k => " and " + k + " like concat('%',@" + k + ",'%')")), q);
        });

        /// <summary>审核入驻申请：已通过则建商家、门店和主账号（电话，密码123456）；答ClientNo</summary>
        public string Post_ClientTable_Update(string username, string password, string ID, string CheckState, string userid, string CheckNote) => Answer(username, password, md =>
        {
            // Only an application still '待审核' can be reviewed, so reviewing twice fails.
            DataTable dt = _CDAL.Query("select * from ClientApply where ID=@ID and CheckState='待审核'", new Hashtable { { "ID", ID } });
            if (dt.Rows.Count == 0 || (CheckState != "已通过" && CheckState != "未通过")) { Fail(md, "没有待审核的该申请，或审核结果不是已通过/未通过"); return; }
            DataRow r = dt.Rows[0];
            var list = new List<BathSqlModel>();
            // Stays empty for a rejection, so the application row records no client.
            string clientNo = "";
            if (CheckState == "已通过")
            {
                // The applicant's phone becomes the main account, so an empty or taken phone stops
                // the approval before any write.
                if (LoginEmptyOrTaken(_CDAL, r["TelNo"])) { Fail(md, "该电话已是登录账号"); return; }
                clientNo = NewTicketCode("KH");
                string storeNo = NewTicketCode("MD");
                // The new client takes its company from the application, not from _CustomerCode,
                // and is assigned to the reviewing user.
                list.Add(_CDAL.CommonInsert_ReturnBathSql("ClientInfo", new Hashtable { { "ClientNo", clientNo }, { "ClientName", r["ClientName"] }, { "Area", r["Area"] }, { "CustomerCode", r["CustomerCode"] },
                    { "TelNo", r["TelNo"] }, { "Address", r["Address"] }, { "XsUserID", userid }, { "XsUserTrueName", TrueNameOf(userid) } }, ""));
                list.Add(StoreInsertSql(storeNo, clientNo, r["ClientName"], r["Address"], r["Area"]));
                // The main account gets the new store and keeps the applicant's openid and
                // unionid, so a WeChat login works at once.
                list.Add(AccountInsertSql(r["TelNo"], clientNo, storeNo, "主账号", "123456", r["openid"], r["unionid"]));
            }
            // The application update is always last in the same batch, so a failed insert leaves
            // it '待审核'.
            list.Add(new BathSqlModel
            {
                Sql = "update ClientApply set CheckState=@CheckState,CheckNote=@CheckNote,CheckUser=@UserID,CheckDate=now(),ClientNo=@ClientNo where ID=@ID",
                Pars = new Hashtable { { "CheckState", CheckState }, { "CheckNote", CheckNote ?? "" }, { "UserID", userid }, { "ClientNo", clientNo }, { "ID", ID } }
            });
            if (Tran(md, list, "审核保存失败")) md.result = Tools.ModelToJson(clientNo);
        });

        /// <summary>jsonData: ClientNo, Reason, UserID；答申请ID</summary>
        public string ClientFq_Apply(string username, string password, string jsonData) => Answer(username, password, md =>
        {
            // The insert runs only for a normal client with no '未处理' request, and one SQL batch
            // returns row_count() and the new ID together.
            DataTable dt = _CDAL.Query("insert into ClientFqApply (ClientNo,ClientName,Reason,UserID,CustomerCode) select ClientNo,ClientName,@Reason,@UserID,CustomerCode from ClientInfo c" +
                " where ClientNo=@ClientNo and State='正常' and not exists (select 1 from ClientFqApply f where f.ClientNo=c.ClientNo and f.State='未处理'); select row_count() as n, last_insert_id() as ID",
                Pick(Tools.JsonToModel2Single<Hashtable>(jsonData), "ClientNo", "Reason", "UserID"));
            // n = 0 means no row was inserted: unknown or non-normal client, or a request already
            // open.
            if (DataHelper.ToInt(dt.Rows[0]["n"]) == 0) Fail(md, "没有找到该正常商家，或已有未处理的废弃申请");
            else md.result = Tools.ModelToJson(dt.Rows[0]["ID"]);
        });

        /// <summary>jsonData: ID, State（同意/不同意）, HandNote, UserID；同意则商家废弃并锁定其账号</summary>
        public string ClientFq_Hand(string username, string password, string jsonData) => Answer(username, password, md =>
        {
            // Only ID, State, HandNote and UserID come from the JSON. ClientNo is set from the
            // stored request.
            Hashtable q = Pick(Tools.JsonToModel2Single<Hashtable>(jsonData), "ID", "State", "HandNote", "UserID");
            string state = "" + q["State"];
            DataTable dt = _CDAL.Query("select ClientNo from ClientFqApply where ID=@ID and State='未处理'", q);
            // The request must still be '未处理', and the result must be '同意' or '不同意'.
            if (dt.Rows.Count == 0 || (state != "同意" && state != "不同意")) { Fail(md, "没有未处理的该申请，或结果不是同意/不同意"); return; }
            q["ClientNo"] = dt.Rows[0]["ClientNo"];
            string sql = "update ClientFqApply set State=@State,HandUserID=@UserID,HandNote=@HandNote,HandDate=now() where ID=@ID;";
            // Agreement also marks the client '废弃' and locks all of its accounts, in the same
            // transaction as the request update.
            if (state == "同意") sql += "update ClientInfo set State='废弃' where ClientNo=@ClientNo; update ClientAccountNo set IsLock='是' where ClientNo=@ClientNo;";
            Tran(md, new List<BathSqlModel> { new BathSqlModel { Sql = sql, Pars = q } }, "处理保存失败");
        });

        /// <summary>
        /// StrWhere is a contains match on ClientName, and an empty one lists all. CustomerCode
        /// falls back to this company.
        /// </summary>
        public string ClientFq_Get(string username, string password, string CustomerCode, string StrWhere) =>
            AnswerRows(username, password, "select * from ClientFqApply where CustomerCode=@CustomerCode and ClientName like @Name order by ID desc",
                new Hashtable { { "CustomerCode", string.IsNullOrEmpty(CustomerCode) ? _CustomerCode : CustomerCode }, { "Name", "%" + StrWhere + "%" } });

        /// <summary>Type 1：ID为门店编号的一个门店；否则ID为审核状态（空为待审核）的门店列表</summary>
        public string Post_ClientStoreList(string username, string password, string UserID, string Type, string ID) => Answer(username, password, md =>
        {
            // Every query is limited to stores of this company's clients.
            string sql = "select s.*,c.ClientName from ClientStore s join ClientInfo c on c.ClientNo=s.ClientNo where c.CustomerCode=@CustomerCode and ";
            Hashtable pars = new Hashtable { { "CustomerCode", _CustomerCode }, { "ID", ID ?? "" } };
            // An empty ID means '待审核' in the list query.
            if (Type == "1") One(md, _CDAL.Query(sql + "s.StoreNo=@ID", pars), "没有找到该门店");
            else md.result = Tools.ModelToJson(_CDAL.Query(sql + "s.AuditState=if(@ID='','待审核',@ID) order by s.StoreNo", pars));
        });

        /// <summary>审核待审核的门店：AuditResult 已通过/未通过</summary>
        public string Post_ClientStoreAudit_Upload(string username, string password, string UserID, string ID, string AuditResult, string AuditNote) =>
            Answer(username, password, md => Changed(md, _CDAL.Execute("update ClientStore set AuditState=@A,AuditNote=@N where StoreNo=@StoreNo and AuditState='待审核' and @A in ('已通过','未通过')",
                new Hashtable { { "A", AuditResult }, { "N", AuditNote ?? "" }, { "StoreNo", ID } }), "没有待审核的该门店，或结果不是已通过/未通过"));

        /// <summary>Json: StoreNo及要改的列（StoreName、Address、Area）</summary>
        public string Post_ClientStoreDetail_Upload(string username, string password, string UserID, string Json) =>
            Answer(username, password, md => UpdateByJson(md, "ClientStore", "StoreNo", Json, "没有找到该门店", "StoreName", "Address", "Area"));
    }
}
