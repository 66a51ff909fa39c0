/*
 * Serves the warehouse delivery workflow over MySQL: turning approved orders into delivery tickets
 * and purchase lines, the warehouse, packing, loading and vehicle quantity checks, delivery
 * confirmation with client charges, print queueing, and filter dates that block order handling.
 * Each public method passes the credentials and a lambda to Answer or AnswerRows, and the lambda
 * writes its outcome into md. Queries are built from the shared fragments PsFrom, PsLines and PsCk
 * followed by a condition. Multi-statement writes are gathered as BathSqlModel lists and handed to
 * Tran, and later steps read md.isok to decide whether to build a result.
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
        /// <summary>
        /// PsFrom ends with " where ", so every user must append a condition that does not begin
        /// with "and". PsCk picks lines of tickets in state '待配送' whose CkQuantity is still empty.
        /// </summary>
        private const string PsFrom = " from WarehouseOutTicketDetail d join WarehouseOutTicket t on t.TicketCode=d.TicketCode where ",
            PsLines = "select d.*, t.ClientNo, t.ClientName, t.Area" + PsFrom, PsCk = "t.State='待配送' and d.CkQuantity is null";

        /// <summary>配送明细按商品规格汇总的查询</summary>
        private static string DeliveryGoodsSum(string where)
        {
            // The where text is placed directly after PsFrom. Lines of the same SignID, GoodsCode,
            // GoodsName and DictContent collapse into one row with their Quantity summed.
            return "select d.SignID, d.GoodsCode, d.GoodsName, d.DictContent, sum(d.Quantity) as Quantity" + PsFrom + where + " group by d.SignID, d.GoodsCode, d.GoodsName, d.DictContent order by d.SignID";
        }

        /// <summary>q中有值的列加为等值条件（列名取点号之后）</summary>
        private static string DeliveryFilters(Hashtable q, Hashtable p, params string[] cols)
        {
            // Returns the concatenation of one AndIf fragment per column, so the result is empty
            // when q has no values for any of them.
            return string.Concat(cols.Select(c =>
            {
                // The parameter and lookup key are the column name after the dot: "t.Area" gives
                // key "Area" and condition "t.Area=@Area". For a name without a dot, IndexOf
                // returns -1, so the whole name is kept.
                string k = c.Substring(c.IndexOf('.') + 1);
                return AndIf(p, c + "=@" + k, k, DataHelper.ToStringNew(q[k]));
            }));
        }

        public string Get_CkConfirmArea(string username, string password, string userid)
        {
            // Counts the pending lines per area rather than tickets.
            return AnswerRows(username, password, "select t.Area, count(*) as Num" + PsFrom + PsCk + " group by t.Area order by t.Area");
        }

        public string Get_CkConfirmGoods(string username, string password, string userid)
        {
            return AnswerRows(username, password, DeliveryGoodsSum(PsCk));
        }

        public string Get_NeedConfirmCkDetail(string username, string password, string userid, string ClientArea)
        {
            return AnswerRows(username, password, PsLines + PsCk + " and t.Area=@Area order by t.ClientNo, d.ID",
                new Hashtable { { "Area", ClientArea } });
        }

        public string Post_NeedConfirmCk_Update(string username, string password, string ID, string TrueQuantity, string ConfirmPerson)
        {
            // A null ConfirmPerson is stored as an empty string. The affected-row count and the
            // not-found message go to Changed.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update WarehouseOutTicketDetail set CkQuantity=@Q, CkPerson=@P where ID=@ID",
                new Hashtable { { "Q", TrueQuantity }, { "P", ConfirmPerson ?? "" }, { "ID", ID } }), "没有找到该明细"));
        }

        public string Get_HkConfirmList(string username, string password, string QueryJson)
        {
            return Answer(username, password, md =>
            {
                // A null parse result becomes an empty table, which applies no filters and returns
                // every HkConfirm row.
                Hashtable q = Tools.JsonToModel2Single<Hashtable>(QueryJson) ?? new Hashtable(), p = new Hashtable();
                // "1=1" gives the appended filter fragments a condition to follow.
                string sql = "select * from HkConfirm where 1=1" + DeliveryFilters(q, p, "Area", "ClientNo", "SignID");
                string done = DataHelper.ToStringNew(q["IsConfirm"]);
                // Only '是' selects confirmed rows, those with TrueQuantity set. Any other
                // non-empty value selects unconfirmed rows, and an empty value leaves confirmation
                // out of the filter.
                if (done != "") sql += " and TrueQuantity is " + (done == "是" ? "not null" : "null");
                md.result = Tools.ModelToJson(_CDAL.Query(sql + " order by ID", p));
            });
        }

        public string Post_NeedHkConfirm_Update(string username, string password, string ID, string TrueQuantity, string ConfirmPerson)
        {
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update HkConfirm set TrueQuantity=@Q, ConfirmPerson=@P where ID=@ID",
                new Hashtable { { "Q", TrueQuantity }, { "P", ConfirmPerson ?? "" }, { "ID", ID } }), "没有找到该核对行"));
        }

        public string Post_HKAddOrUpdate(string username, string password, string HKJson)
        {
            return Answer(username, password, md =>
            {
                // Only the listed columns are copied into ht, so ID and any other keys in the JSON
                // never become column values.
                Hashtable json = Tools.JsonToModel2Single<Hashtable>(HKJson) ?? new Hashtable(), ht = new Hashtable();
                foreach (string c in new[] { "Area", "ClientNo", "ClientName", "SignID", "GoodsCode", "GoodsName", "DictContent", "Quantity" })
                    if (json.ContainsKey(c)) ht[c] = json[c];
                string id = DataHelper.ToStringNew(json["ID"]);
                if (ht.Count == 0) { Fail(md, "没有要保存的内容"); return; }
                // An ID that is empty or "0" means a new row. Any other ID updates that row and
                // echoes the ID back as the result.
                if (id != "" && id != "0")
                {
                    BathSqlModel up = _CDAL.CommonUpdate_ReturnBathSql("HkConfirm", ht, new Hashtable { { "ID", id } }, "");
                    Changed(md, _CDAL.Execute(up.Sql, up.Pars), "没有找到该核对行");
                    md.result = id;
                    return;
                }
                BathSqlModel ins = _CDAL.CommonInsert_ReturnBathSql("HkConfirm", ht, "");
                // The insert and last_insert_id() run in one command on the same connection, so
                // the single returned cell is the new row's ID.
                md.result = DataHelper.ToStringNew(_CDAL.Query(ins.Sql + "; select last_insert_id() as ID", ins.Pars).Rows[0][0]);
            });
        }

        public string Get_CkCarClientList(string username, string password, string userid)
        {
            // MySQL counts each true comparison as 1, so Checked is the number of lines with
            // CarQuantity set. For example, 3 of 8 lines gives round(300/8) = 38 for Percent.
            return AnswerRows(username, password, "select t.ClientNo, t.ClientName, t.Area, count(*) as Total, sum(d.CarQuantity is not null) as Checked, round(sum(d.CarQuantity is not null)*100/count(*)) as Percent" + PsFrom + "t.DeliveryDate=curdate() group by t.ClientNo, t.ClientName, t.Area order by t.ClientNo");
        }

        /// <summary>当天配送明细的车辆核对：type 是=已核对 否=未核对，其余为筛选</summary>
        private string CarVerifyList(Hashtable q)
        {
            // Done becomes 1 only for '是'. A missing or other type gives 0, so the list shows
            // lines whose CarQuantity is still empty.
            Hashtable p = new Hashtable { { "Done", DataHelper.ToStringNew(q["type"]) == "是" ? 1 : 0 } };
            // (CarQuantity is not null) evaluates to 1 or 0 in MySQL, which matches Done. The
            // optional filters read the keys Area, ClientNo and GoodsCode from q.
            return Tools.ModelToJson(_CDAL.Query(PsLines + "t.DeliveryDate=curdate() and (d.CarQuantity is not null)=@Done"
                + DeliveryFilters(q, p, "t.Area", "t.ClientNo", "d.GoodsCode") + " order by t.Area, t.ClientNo, d.ID", p));
        }

        public string Get_CkCarVerify_YesOrNo(string username, string password, string userid, string type)
        {
            // Only the type is supplied here, so no area, client or goods filter applies.
            return Answer(username, password, md => md.result = CarVerifyList(new Hashtable { { "type", type } }));
        }

        public string UNI_Get_CkCarVerify(string username, string password, string json)
        {
            // The JSON may carry type together with Area, ClientNo and GoodsCode filters.
            return Answer(username, password, md => md.result = CarVerifyList(Tools.JsonToModel2Single<Hashtable>(json) ?? new Hashtable()));
        }

        public string Post_CkCarVerify_Update(string username, string password, string type, string Userid, string ID, string number)
        {
            // Type '否' clears CarQuantity and ignores number, which moves the line back into the
            // unchecked list.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update WarehouseOutTicketDetail set CarQuantity=@Q where ID=@ID",
                new Hashtable { { "Q", type == "否" ? null : number }, { "ID", ID } }), "没有找到该明细"));
        }

        private static string CurrentDayClients(string more, string join)
        {
            // more must start with a comma and join with a space, because both are spliced
            // directly into the select.
            return "select distinct t.ClientNo, t.ClientName, t.Area" + more + " from WarehouseOutTicket t" + join + " where t.DeliveryDate=curdate() order by t.ClientNo";
        }

        public string Get_CurrentDayClientName(string username, string password, string userid)
        {
            return AnswerRows(username, password, CurrentDayClients("", ""));
        }

        public string Get_CurrentDayClientNameToMap(string username, string password, string userid)
        {
            // The left join keeps clients that have no ClientInfo row, with empty address, phone
            // and coordinates.
            return AnswerRows(username, password, CurrentDayClients(", c.Address, c.TelNo, c.LongitudeAndLatitude", " left join ClientInfo c on c.ClientNo=t.ClientNo"));
        }

        public string Post_PeiSongQueRen_upload(string username, string password, string ticketcode, string note, string jsondata, string userid, string useridname, string ServerCharge)
        {
            return Answer(username, password, md =>
            {
                var p = new Hashtable { { "T", ticketcode }, { "Note", note ?? "" }, { "UserID", userid ?? "" }, { "UserName", useridname ?? "" },
                    { "SC", ServerCharge }, { "CustomerCode", _CustomerCode } };
                // The left join still returns the ticket when no order matches. PayState is then
                // empty and counts as unpaid below.
                DataTable dt = _CDAL.Query("select t.State, o.PayState from WarehouseOutTicket t left join WareHouseOrderTicket o on o.TicketCode=t.OrderTicketCode where t.TicketCode=@T", p);
                if (dt.Rows.Count == 0) { Fail(md, "没有找到该配送单"); return; }
                // Only a ticket still in '待配送' can be confirmed, so a second upload is refused.
                if (DataHelper.ToStringNew(dt.Rows[0]["State"]) != "待配送") { Fail(md, "该配送单已确认送达"); return; }
                // Each line's Money is recomputed from its Price, for example a price of 3.50 and
                // a quantity of 2.5 gives 8.75. The TicketCode condition leaves out IDs that
                // belong to other tickets.
                var list = Tools.JsonToModel2<Hashtable>(jsondata).Select(l => new BathSqlModel
                {
                    Sql = "update WarehouseOutTicketDetail set TrueQuantity=@Q, Money=round(Price*@Q,2) where ID=@ID and TicketCode=@T",
                    Pars = new Hashtable { { "Q", l["TrueQuantity"] }, { "ID", l["ID"] }, { "T", ticketcode } }
                }).ToList();
                // An empty ServerCharge turns into NULL through nullif, so coalesce keeps the
                // stored ServiceCharge.
                list.Add(new BathSqlModel { Sql = "update WarehouseOutTicket set State='已送达', Note=@Note, ServiceCharge=coalesce(nullif(@SC,''),ServiceCharge), ConfirmUserID=@UserID, ConfirmUserName=@UserName, ConfirmDate=now() where TicketCode=@T", Pars = p });
                // The charge insert comes after the line and ticket updates in the same batch, so
                // it sums the new Money values plus the new ServiceCharge. For example, lines of
                // 8.75 and 10 with a charge of 5 give 23.75.
                if (DataHelper.ToStringNew(dt.Rows[0]["PayState"]) != "已支付")
                    list.Add(new BathSqlModel { Sql = "insert into ClientCharge (TicketCode,ClientNo,ClientName,Area,XsUserID,Money,CustomerCode) select t.TicketCode, t.ClientNo, t.ClientName, t.Area, ifnull(c.XsUserID,''), (select ifnull(sum(Money),0) from WarehouseOutTicketDetail where TicketCode=@T)+t.ServiceCharge, @CustomerCode from WarehouseOutTicket t left join ClientInfo c on c.ClientNo=t.ClientNo where t.TicketCode=@T", Pars = p });
                Tran(md, list, "配送确认失败");
                // Paid tickets get no ClientCharge insert, so their result is normally an empty
                // list.
                if (md.isok == "ok") md.result = Tools.ModelToJson(_CDAL.Query("select * from ClientCharge where TicketCode=@T", p));
            });
        }

        public string GetNeedPrintTicket(string username, string password, string userid)
        {
            // Lists every ticket not yet printed, from any date.
            return AnswerRows(username, password, "select * from WarehouseOutTicket where IsPrint='否' order by Area, ClientNo, TicketCode");
        }

        public string GetNeedPrintGoods(string username, string password, string userid, string ClientNo)
        {
            return AnswerRows(username, password, PsLines + "t.IsPrint='否' and t.ClientNo=@ClientNo order by d.TicketCode, d.ID",
                new Hashtable { { "ClientNo", ClientNo } });
        }

        public string UserConnectPrint_Insert(string username, string password, string userid, string serviceId, string name, string clientNo, string TicketCode)
        {
            return Answer(username, password, md =>
            {
                var ins = _CDAL.CommonInsert_ReturnBathSql("UserConnectPrint", new Hashtable { { "UserID", userid }, { "ServiceId", serviceId ?? "" }, { "Name", name ?? "" }, { "ClientNo", clientNo ?? "" }, { "TicketCode", TicketCode ?? "" } }, "");
                // The appended updates reuse @TicketCode from the insert's parameters. The print
                // record, the IsPrint flag and the queue state change in one Tran call.
                ins.Sql += "; update WarehouseOutTicket set IsPrint='是' where TicketCode=@TicketCode; update PsPrintOrder set State='已打印' where TicketCode=@TicketCode";
                Tran(md, new List<BathSqlModel> { ins }, "打印记录失败");
            });
        }

        public string UserConnectPrint_Return(string username, string password, string userid)
        {
            // Only the newest connection record of the user is returned, because it is ordered by
            // ID descending with limit 1.
            return Answer(username, password, md => One(md, _CDAL.Query("select * from UserConnectPrint where UserID=@UserID order by ID desc limit 1",
                new Hashtable { { "UserID", userid } }), "没有打印机连接记录"));
        }

        public string Print_GetCustomerInfo(string username, string password, string userid, string ClientNo, string TicketCode)
        {
            // The customer columns come from the CustomerInfo row of _CustomerCode, not from the
            // ticket. The inner joins return nothing when the client or customer row is missing.
            return Answer(username, password, md => One(md, _CDAL.Query("select ci.CustomerName, ci.TelNo as CustomerTelNo, ci.Address as CustomerAddress, c.ClientNo, c.ClientName, c.TelNo, t.Address, t.TicketCode, t.DeliveryDate, t.TotalMoney, t.ServiceCharge, t.Note from WarehouseOutTicket t join ClientInfo c on c.ClientNo=t.ClientNo join CustomerInfo ci on ci.CustomerCode=@CustomerCode where t.TicketCode=@TicketCode and t.ClientNo=@ClientNo",
                new Hashtable { { "CustomerCode", _CustomerCode }, { "TicketCode", TicketCode }, { "ClientNo", ClientNo } }), "没有找到该配送单"));
        }

        public string Post_TiketCodeRankInfo_insertOrupdate(string username, string password, string ClientNo, string ClientName, string ClientArea, int Num, string userid, string useridname)
        {
            // When the insert hits an existing key, Num is added to rather than replaced: a stored
            // 5 with Num 3 becomes 8, which the trailing select returns.
            return Answer(username, password, md => md.result = DataHelper.ToStringNew(_CDAL.Query("insert into TiketCodeRankInfo (ClientNo,ClientName,ClientArea,Num,UserID,UserName) values (@ClientNo,@ClientName,@ClientArea,@Num,@UserID,@UserName) on duplicate key update Num=Num+@Num, ClientName=@ClientName, ClientArea=@ClientArea, UserID=@UserID, UserName=@UserName; select Num from TiketCodeRankInfo where ClientNo=@ClientNo",
                new Hashtable { { "ClientNo", ClientNo }, { "ClientName", ClientName ?? "" }, { "ClientArea", ClientArea ?? "" }, { "Num", Num }, { "UserID", userid ?? "" }, { "UserName", useridname ?? "" } }).Rows[0]["Num"]));
        }

        public string Get_PrintOrder_List(string username, string password, string userid, string type)
        {
            // type is compared directly with the queue State.
            return AnswerRows(username, password, "select q.*, t.ClientNo, t.ClientName, t.Area from PsPrintOrder q join WarehouseOutTicket t on t.TicketCode=q.TicketCode where q.State=@State order by q.ID",
                new Hashtable { { "State", type } });
        }

        /// <summary>配送单加入打印队列，已在队列的不再加；返回加入的张数</summary>
        private int QueuePrint(string userid, string codes)
        {
            // insert ignore skips tickets already queued, and codes with no matching
            // WarehouseOutTicket add nothing. The count therefore includes only newly queued
            // tickets. find_in_set matches against the comma-joined codes produced by Split.
            return _CDAL.Execute("insert ignore into PsPrintOrder (TicketCode,UserID) select TicketCode, @UserID from WarehouseOutTicket where find_in_set(TicketCode,@Codes)",
                new Hashtable { { "UserID", userid ?? "" }, { "Codes", string.Join(",", Split(codes)) } });
        }

        public string Post_PsPrintOrder_Insert_Single(string username, string password, string userid, string ticketCode)
        {
            // A count of zero, from a ticket that is already queued or unknown, gives the
            // not-found message.
            return Answer(username, password, md => Changed(md, QueuePrint(userid, ticketCode), "该单已在打印列表或不存在"));
        }

        public string Post_PsPrintOrder_Insert(string username, string password, string userid, string ticketCodeList)
        {
            // The count is returned even when it is zero.
            return Answer(username, password, md => md.result = QueuePrint(userid, ticketCodeList).ToString());
        }

        public string Get_WarehouseDelivery_CurrentDay(string username, string password, string userid)
        {
            return AnswerRows(username, password, "select * from WarehouseOutTicket where DeliveryDate=curdate() order by Area, ClientNo, TicketCode");
        }

        public string Get_EveryDayDeliveryDemand(string username, string password, string userid)
        {
            return AnswerRows(username, password, DeliveryGoodsSum("t.DeliveryDate=curdate()"));
        }

        /// <summary>
        /// 订单处理：codes为null时全部已审核订单，否则只处理列出的；repair时给已处理却没有配送单的订单补配送单。
        /// 答做成的配送单和当天的采购明细
        /// </summary>
        private void HandleOrders(ReturnModel md, string UserID, string TrueName, bool repair, string codes)
        {
            // Repair mode ignores an active filter date for today.
            if (!repair && _CDAL.Query("select ID from FilDateInfo where FilDate=curdate() and State='正常'", null).Rows.Count > 0) { Fail(md, "今天是过滤日期，不处理订单"); return; }
            // Only orders that have no delivery ticket yet are taken. The code list applies only
            // when codes is not null, although @Codes is always bound.
            DataTable orders = _CDAL.Query("select TicketCode from WareHouseOrderTicket o where State=@State and not exists (select 1 from WarehouseOutTicket t where t.OrderTicketCode=o.TicketCode)"
                + (codes == null ? "" : " and find_in_set(TicketCode,@Codes)") + " order by TicketCode",
                new Hashtable { { "State", repair ? "已处理" : "已审核" }, { "Codes", string.Join(",", Split(codes)) } });
            // With codes null, an empty order list is not a failure: nothing is written and the
            // result still lists today's purchase details.
            if (orders.Rows.Count == 0 && codes != null) { Fail(md, "没有可处理的已审核订单"); return; }
            var list = new List<BathSqlModel>();
            // The subquery is wrapped in an outer select, so one row always comes back and
            // ToStringNew gives "" when no purchase ticket fits. In repair mode cg stays "" and no
            // purchase writes are added.
            string cg = "";
            // 并入当天最早的、还没生成入库单的采购单，没有时新建
            if (!repair && orders.Rows.Count > 0 && (cg = DataHelper.ToStringNew(_CDAL.Query("select (select TicketCode from PurchaseTicket p where PurchaseDate=curdate() and not exists (select 1 from WarehouseInTrueTicket i where i.SourceTicketCode=p.TicketCode and i.State<>'作废') order by AddDate, TicketCode limit 1)", null).Rows[0][0])) == "")
                list.Add(new BathSqlModel { Sql = "insert into PurchaseTicket (TicketCode,PurchaseDate,AddUser,CustomerCode) values (@CG,curdate(),@UserID,@CustomerCode)", Pars = new Hashtable { { "CG", cg = NewTicketCode("CG") }, { "UserID", UserID }, { "CustomerCode", _CustomerCode } } });
            // Pairs of order code and new delivery code, returned to the caller as Tickets.
            var done = new List<Dictionary<string, string>>();
            foreach (DataRow r in orders.Rows)
            {
                string dd = DataHelper.ToStringNew(r[0]), ps = NewTicketCode("PS");
                // Copies the order header and lines into a new delivery ticket. Outside repair
                // mode it also marks the order '已处理' and adds the order to purchase ticket cg.
                // Existing SignID rows are increased before missing SignIDs are inserted, so no
                // quantity is counted twice. For example, SignID A with 10 stored and 3 ordered
                // becomes 13, and a new SignID B with 2 ordered is inserted as 2. TotalQuantity
                // grows by the order's total quantity.
                list.Add(new BathSqlModel { Pars = new Hashtable { { "DD", dd }, { "PS", ps }, { "CG", cg }, { "CustomerCode", _CustomerCode } }, Sql =
                    "insert into WarehouseOutTicket (TicketCode,OrderTicketCode,PurchaseTicketCode,ClientNo,ClientName,StoreNo,AccountNo,Area,Address,TotalMoney,ServiceCharge,DeliveryDate,CustomerCode) select @PS,TicketCode,@CG,ClientNo,ClientName,StoreNo,AccountNo,Area,Address,TotalMoney,TotalServiceCharge,curdate(),@CustomerCode from WareHouseOrderTicket where TicketCode=@DD; "
                    + "insert into WarehouseOutTicketDetail (TicketCode,SignID,GoodsCode,GoodsName,DictContent,Price,Quantity,Money) select @PS,SignID,GoodsCode,GoodsName,DictContent,Price,Quantity,Money from WareHouseOrderTicketDetail where TicketCode=@DD order by ID" + (repair ? "" :
                    "; update WareHouseOrderTicket set State='已处理' where TicketCode=@DD; "
                    + "update PurchaseDetail p join (select SignID, sum(Quantity) as Q from WareHouseOrderTicketDetail where TicketCode=@DD group by SignID) d on d.SignID=p.SignID set p.Quantity=p.Quantity+d.Q where p.TicketCode=@CG; "
                    + "insert into PurchaseDetail (TicketCode,SignID,GoodsCode,GoodsName,DictContent,Quantity) select @CG,SignID,max(GoodsCode),max(GoodsName),max(DictContent),sum(Quantity) from WareHouseOrderTicketDetail d where TicketCode=@DD and not exists (select 1 from PurchaseDetail p where p.TicketCode=@CG and p.SignID=d.SignID) group by SignID; "
                    + "update PurchaseTicket set TotalQuantity=TotalQuantity+(select ifnull(sum(Quantity),0) from WareHouseOrderTicketDetail where TicketCode=@DD) where TicketCode=@CG") });
                done.Add(new Dictionary<string, string> { { "OrderTicketCode", dd }, { "TicketCode", ps } });
            }
            // The batch, including any new PurchaseTicket, runs only when at least one order was
            // handled.
            if (done.Count > 0)
            {
                list.Add(_CDAL.CommonInsert_ReturnBathSql("OrderHandRecord", new Hashtable { { "UserID", UserID ?? "" }, { "TrueName", TrueName ?? "" }, { "OrderCount", done.Count } }, ""));
                Tran(md, list, "订单处理失败");
            }
            // PurchaseDetail lists all of today's purchase lines, not only those added in this
            // run.
            if (md.isok == "ok") md.result = Tools.ModelToJson(new Dictionary<string, object> { { "Tickets", done },
                { "PurchaseDetail", _CDAL.Query("select d.TicketCode, d.SignID, d.GoodsCode, d.GoodsName, d.DictContent, d.Quantity from PurchaseDetail d join PurchaseTicket t on t.TicketCode=d.TicketCode where t.PurchaseDate=curdate() order by d.TicketCode, d.SignID", null) } });
        }

        public string Auto_HandleOrder(string username, string password, string UserID, string TrueName)
        {
            return Answer(username, password, md => HandleOrders(md, UserID, TrueName, false, null));
        }

        public string Auto_HandleOrderCheck(string username, string password, string UserID, string TrueName)
        {
            return Answer(username, password, md => HandleOrders(md, UserID, TrueName, true, null));
        }

        public string Auto_HandleOrder_PC(string username, string password, string UserID, string TrueName, string TicketCodeList)
        {
            // A null list becomes "", which keeps the restricted path. An empty list matches no
            // order and fails.
            return Answer(username, password, md => HandleOrders(md, UserID, TrueName, false, TicketCodeList ?? ""));
        }

        public string Get_OrderHandRecordList(string username, string password)
        {
            // Shows the records from today onward, newest first.
            return AnswerRows(username, password, "select * from OrderHandRecord where HandDate>=curdate() order by ID desc");
        }

        public string Post_FilDataInsert(string username, string password, string FilDate, string AddUser)
        {
            return Answer(username, password, md =>
            {
                var p = new Hashtable { { "FilDate", FilDate }, { "AddUser", AddUser ?? "" } };
                // Only an active ('正常') row blocks a date, so a cancelled date can be added again.
                if (_CDAL.Query("select ID from FilDateInfo where FilDate=@FilDate and State='正常'", p).Rows.Count > 0) { Fail(md, "该日期已是过滤日期"); return; }
                md.result = DataHelper.ToStringNew(_CDAL.Query("insert into FilDateInfo (FilDate,AddUser) values (@FilDate,@AddUser); select last_insert_id() as ID", p).Rows[0][0]);
            });
        }

        public string Post_FilData_Cancel(string username, string password, string ID, string AddName)
        {
            // The State condition makes a second cancel affect no row, which reports not-found.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update FilDateInfo set State='作废', CancelName=@AddName where ID=@ID and State='正常'",
                new Hashtable { { "ID", ID }, { "AddName", AddName ?? "" } }), "没有找到该过滤日期"));
        }

        public string Get_FilData_List(string username, string password)
        {
            return AnswerRows(username, password, "select * from FilDateInfo where State='正常' order by FilDate");
        }

        public string GetOutLoadingCarTicketList(string username, string password, string Userid, string type)
        {
            // exists(...) is 1 while any line still lacks ZcQuantity. Type '是' (Done=1) lists
            // tickets whose lines are all loaded, and any other type lists tickets that still have
            // unloaded lines.
            return AnswerRows(username, password, "select t.* from WarehouseOutTicket t where t.State='待配送' and exists (select 1 from WarehouseOutTicketDetail d where d.TicketCode=t.TicketCode and d.ZcQuantity is null)<>@Done order by t.Area, t.ClientNo, t.TicketCode",
                new Hashtable { { "Done", type == "是" ? 1 : 0 } });
        }

        public string GetOutLoadingCarTicketInfo(string username, string password, string TicketCode)
        {
            return Answer(username, password, md =>
            {
                var p = new Hashtable { { "TicketCode", TicketCode } };
                DataTable dt = _CDAL.Query("select * from WarehouseOutTicket where TicketCode=@TicketCode", p);
                if (dt.Rows.Count == 0) { Fail(md, "没有找到该配送单"); return; }
                // The header row gets its detail lines attached under "Detail", so both are
                // returned as one JSON object.
                var row = Row(dt.Rows[0]);
                row["Detail"] = _CDAL.Query("select * from WarehouseOutTicketDetail where TicketCode=@TicketCode order by ID", p);
                md.result = Tools.ModelToJson(row);
            });
        }

        public string Post_OutLoadingCarTicketInfo_upload(string username, string password, string ID, string PlatNumber, string ZcQuntity, string userid)
        {
            // One statement sets the line's ZcQuantity and the plate number on its parent ticket,
            // so the plate applies to the whole ticket.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update WarehouseOutTicketDetail d join WarehouseOutTicket t on t.TicketCode=d.TicketCode set d.ZcQuantity=@Q, t.PlatNumber=@P where d.ID=@ID",
                new Hashtable { { "Q", ZcQuntity }, { "P", PlatNumber ?? "" }, { "ID", ID } }), "没有找到该明细"));
        }

        public string Get_PackOutConfirmList(string username, string password, string UserID)
        {
            return AnswerRows(username, password, PsLines + "t.State='待配送' and d.IsPack='否' order by t.Area, t.ClientNo, d.ID");
        }

        public string Post_PackOutConfirmUpload(string username, string password, string UserID, string UserTrueName, string DetailJson)
        {
            return Answer(username, password, md =>
            {
                // Each entry in the JSON array becomes one update. Only its ID is read and the
                // line is marked '是'.
                var list = Tools.JsonToModel2<Hashtable>(DetailJson).Select(l => new BathSqlModel { Sql = "update WarehouseOutTicketDetail set IsPack='是' where ID=@ID", Pars = new Hashtable { { "ID", l["ID"] } } }).ToList();
                // An empty array is refused before any transaction runs.
                if (list.Count == 0) { Fail(md, "没有要确认的明细"); return; }
                Tran(md, list, "装包确认失败");
            });
        }
    }
}
