/*
 * Handles the receivables, payment and returned-goods endpoints for the current customer code.
 * Receivable queries share one FROM/WHERE fragment, and the optional filters are added as
 * parameters into the same Hashtable the query then runs with. Payments and return steps are
 * checked in full before anything is written; their SQL statements are gathered into a list and
 * run as one transaction. A return ticket moves through fixed states (待接收, 已接收, 司机已收, 库管已收, 已确认),
 * one role per step, and the last step lowers the linked receivable.
 */
using MySqlDAL;
using MySqlDAL.CommonModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        private const string ChargeColumns = "select c.*,c.Money-c.PaidMoney as OweMoney" + ChargeFrom;
        /// <summary>
        /// The where clause already exists, so every filter appended after this must start with "
        /// and ".
        /// </summary>
        private const string ChargeFrom = " from ClientCharge c join ClientInfo k on k.ClientNo=c.ClientNo where k.CustomerCode=@CustomerCode";

        /// <summary>欠款列表：Type 未还款/已还款；没有商家时为用户片区的；leaduser 负责销售（全部不限）</summary>
        public string Get_charged_byClienNo(string username, string password, string clientNo, string userid, string Type, string CurrentDate, string area, string leaduser)
        {
            Hashtable p = new Hashtable { { "CustomerCode", _CustomerCode }, { "userid", userid } };
            // With no clientNo, rows are limited to the areas listed for the user in UserArea.
            // CurrentDate is passed as the end date with no start date.
            return AnswerRows(username, password, ChargeColumns + ChargeWhere(p, clientNo, Type, "", CurrentDate, area, leaduser, "")
                + (string.IsNullOrEmpty(clientNo) ? " and c.Area in (select Area from UserArea where UserID=@userid)" : "") + " order by c.AddDate,c.TicketCode", p);
        }

        /// <summary>应收款分页：sortType 金额（欠款从多到少）或日期；PageRows 跳过的行数，PageSize 每页行数；答 Total 与 Rows</summary>
        public string Get_ClientChargeList_New(string username, string password, string clientNo, string Type, string BeginDate, string EndDate, string area, string leadUserID, string cwqrState, string sortType, int PageRows, int PageSize)
        {
            return Answer(username, password, md =>
            {
                // skip and size feed the "limit @skip,@size" clause, so PageRows is a row offset,
                // not a page number: PageRows 40 with PageSize 20 returns rows 41 to 60.
                Hashtable p = new Hashtable { { "CustomerCode", _CustomerCode }, { "skip", PageRows }, { "size", PageSize } };
                // ChargeWhere adds its filter values to p, so the count query and the page query
                // must both run with this same p.
                string where = ChargeWhere(p, clientNo, Type, BeginDate, EndDate, area, leadUserID, cwqrState);
                // An aggregate with no group by always gives exactly one row, so Rows[0] exists
                // even when nothing matches; ifnull turns the empty sum into 0.
                var r = Row(_CDAL.Query("select count(*) as Total, ifnull(sum(c.Money-c.PaidMoney),0) as OweMoney" + ChargeFrom + where, p).Rows[0]);
                // TicketCode comes after either sort key so rows with equal keys keep a stable
                // order across pages.
                r["Rows"] = _CDAL.Query(ChargeColumns + where + (sortType == "金额" ? " order by OweMoney desc" : " order by c.AddDate desc") + ",c.TicketCode limit @skip,@size", p);
                md.result = Tools.ModelToJson(r);
            });
        }

        private static string ChargeWhere(Hashtable p, string clientNo, string Type, string BeginDate, string EndDate, string area, string lead, string cwqrState)
        {
            // Any Type other than 已还款 or 未还款 adds no paid-state filter; 已还款 also matches rows that
            // were overpaid.
            return Eq(p, "c.ClientNo", clientNo) + Eq(p, "c.Area", area) + Eq(p, "c.XsUserID", lead) + Eq(p, "c.CwqrState", cwqrState) + AndDates(p, "c.AddDate", BeginDate, EndDate)
                + (Type == "已还款" ? " and c.PaidMoney>=c.Money" : Type == "未还款" ? " and c.PaidMoney<c.Money" : "");
        }

        /// <summary>值非空且不是“全部”时加 and 列=@参数</summary>
        private static string Eq(Hashtable p, string col, object val)
        {
            // val is an object, so a null value becomes an empty string here rather than failing.
            string v = Convert.ToString(val);
            // Dots are turned into underscores for the parameter name, so "c.ClientNo" becomes
            // "@c_ClientNo" and the value is stored in p under "c_ClientNo".
            return v == "全部" ? "" : AndIf(p, col + "=@" + col.Replace(".", "_"), col.Replace(".", "_"), v);
        }

        /// <summary>应收款及其还款记录</summary>
        public string Get_charge_total_detail(string username, string password, string TicketCode)
        {
            return Answer(username, password, md =>
            {
                Hashtable p = new Hashtable { { "TicketCode", TicketCode }, { "CustomerCode", _CustomerCode } };
                // The CustomerCode condition in ChargeColumns means a ticket of another customer
                // is reported as not found.
                DataTable dt = _CDAL.Query(ChargeColumns + " and c.TicketCode=@TicketCode", p);
                if (dt.Rows.Count == 0) { Fail(md, "没有找到该应收款"); return; }
                var row = Row(dt.Rows[0]);
                // The payment records are read only after the charge was found for this customer.
                // Voided records are included, with their State.
                row["Records"] = _CDAL.Query("select * from ChargeRecord where TicketCode=@TicketCode order by ID", p);
                md.result = Tools.ModelToJson(row);
            });
        }

        /// <summary>应收款对应配送单的送达明细</summary>
        public string Get_charge_Detail_detail(string username, string password, string TicketCode)
        {
            return AnswerRows(username, password, "select * from WarehouseOutTicketDetail where TicketCode=@TicketCode order by ID", new Hashtable { { "TicketCode", TicketCode } });
        }

        public string Post_charge_insert(string username, string password, string TicketCode, string TrueMoney, string description, string Accounttype, string ClientNO, string UserID, string yhUserName)
        {
            // A single payment is wrapped as a one-item list so it goes through the same checks
            // and transaction as the multi-line call.
            return Answer(username, password, md => AddCharges(md, new List<Hashtable> { new Hashtable { { "TicketCode", TicketCode }, { "TrueMoney", TrueMoney }, { "Accounttype", Accounttype } } },
                TicketCode, description, UserID, yhUserName));
        }

        /// <summary>DetailJson：[{TrueMoney, Accounttype, TicketCode(空为本单)}]，一个事务</summary>
        public string Post_charge_insertNew(string username, string password, string TicketCode, string description, string ClientNO, string UserID, string yhUserName, string DetailJson)
        {
            return Answer(username, password, md => AddCharges(md, Tools.JsonToModel2<Hashtable>(DetailJson), TicketCode, description, UserID, yhUserName));
        }

        /// <summary>还款：每单合计不超过所欠</summary>
        private void AddCharges(ReturnModel md, List<Hashtable> items, string TicketCode, string description, string UserID, string yhUserName)
        {
            // Statements are only collected here; nothing is written until every group has passed
            // its checks.
            List<BathSqlModel> list = new List<BathSqlModel>();
            // Lines whose TicketCode is missing or empty fall back to the call's TicketCode, so
            // several lines for one ticket are summed together.
            foreach (var g in items.GroupBy(x => Convert.ToString(x["TicketCode"]) is string t && t != "" ? t : TicketCode))
            {
                // Owe is read once per ticket before the transaction and is the limit for the
                // whole group.
                DataTable dt = _CDAL.Query("select ClientNo,Money-PaidMoney as Owe from ClientCharge where TicketCode=@TicketCode", new Hashtable { { "TicketCode", g.Key } });
                if (dt.Rows.Count == 0) { Fail(md, "没有找到应收款" + g.Key); return; }
                decimal sum = 0;
                foreach (Hashtable x in g)
                {
                    decimal money = Num(x["TrueMoney"]);
                    // A zero or negative line fails the whole call, including lines already
                    // checked for other tickets.
                    if (money <= 0) { Fail(md, "还款金额须大于0"); return; }
                    sum += money;
                    // The client number is copied from the charge, not taken from the caller. An
                    // empty account type defaults to 现金.
                    list.Add(_CDAL.CommonInsert_ReturnBathSql("ChargeRecord", new Hashtable { { "TicketCode", g.Key }, { "ClientNo", dt.Rows[0]["ClientNo"] }, { "TrueMoney", money },
                        { "Accounttype", Convert.ToString(x["Accounttype"]) is string a && a != "" ? a : "现金" }, { "description", description ?? "" }, { "UserID", UserID ?? "" }, { "yhUserName", yhUserName ?? "" } }, ""));
                }
                // The group total is compared, not each line: with 100 owed, lines of 60 and 50
                // sum to 110 and the whole request is rejected.
                if (sum > (decimal)dt.Rows[0]["Owe"]) { Fail(md, "还款金额超过欠款" + dt.Rows[0]["Owe"]); return; }
                // One PaidMoney update per ticket adds the group total, so PaidMoney grows by
                // exactly what the inserted records hold.
                list.Add(new BathSqlModel { Sql = "update ClientCharge set PaidMoney=PaidMoney+@sum where TicketCode=@TicketCode", Pars = new Hashtable { { "sum", sum }, { "TicketCode", g.Key } } });
            }
            // An empty items list leaves list empty and is reported as a failed save rather than a
            // success.
            if (list.Count == 0 || !_CDAL.CommonTranBathSqlPar(list)) Fail(md, "还款保存失败");
        }

        /// <summary>作废还款，应收款重新欠这笔钱</summary>
        public string Post_charge_Discard(string username, string password, string ID, string userid)
        {
            return Answer(username, password, md =>
            {
                Hashtable p = new Hashtable { { "ID", ID }, { "userid", userid ?? "" } };
                DataTable dt = _CDAL.Query("select State from ChargeRecord where ID=@ID", p);
                if (dt.Rows.Count == 0) { Fail(md, "没有找到该还款"); return; }
                // Rejecting already-voided payments keeps PaidMoney from being reduced twice for
                // one payment.
                if ((string)dt.Rows[0]["State"] == "作废") { Fail(md, "该还款已作废"); return; }
                // The order matters: the first statement only subtracts while the record is still
                // 正常, so marking it 作废 first would leave PaidMoney unchanged.
                Tran(md, new List<BathSqlModel> {
                    new BathSqlModel { Sql = "update ClientCharge c join ChargeRecord r on r.TicketCode=c.TicketCode set c.PaidMoney=c.PaidMoney-r.TrueMoney where r.ID=@ID and r.State='正常'", Pars = p },
                    new BathSqlModel { Sql = "update ChargeRecord set State='作废',DiscardUserID=@userid,DiscardDate=now() where ID=@ID", Pars = p } }, "作废失败");
            });
        }

        /// <summary>按销售统计应收、已还、未还</summary>
        public string Get_charge_SinglePerson(string username, string password, string userid, string CustomerCode, string BeginDate, string EndDate)
        {
            // A CustomerCode given by the caller replaces the session's customer code for this
            // report.
            Hashtable p = new Hashtable { { "CustomerCode", string.IsNullOrEmpty(CustomerCode) ? _CustomerCode : CustomerCode } };
            // A salesperson with no SysUser row gets an empty TrueName, and a null XsUserID forms
            // its own group.
            return AnswerRows(username, password, "select c.XsUserID,ifnull((select TrueName from SysUser where UserID=c.XsUserID),'') as TrueName,sum(c.Money) as Money,sum(c.PaidMoney) as PaidMoney,sum(c.Money-c.PaidMoney) as OweMoney"
                + ChargeFrom + AndDates(p, "c.AddDate", BeginDate, EndDate) + " group by c.XsUserID order by c.XsUserID", p);
        }

        /// <summary>用户收到的钱，按账户类型（现金等）</summary>
        public string Get_AccountMoney(string username, string password, string userid)
        {
            // Only 正常 payments count. Sorting on Accounttype<>'现金' puts the 现金 row first (false
            // sorts before true), then the others alphabetically.
            return AnswerRows(username, password, "select Accounttype,sum(TrueMoney) as Money from ChargeRecord where UserID=@UserID and State='正常' group by Accounttype order by Accounttype<>'现金',Accounttype",
                new Hashtable { { "UserID", userid } });
        }

        /// <summary>
        /// "where 1=1" lets filters be appended as " and ..." without checking whether they are the
        /// first.
        /// </summary>
        private const string ReturnColumns = "select t.* from ReturnGoodsTicket t where 1=1";
        private const string ReturnLineColumns = "select d.* from ReturnGoodsTicketDetail d join ReturnGoodsTicket t on t.TicketCode=d.TicketCode where d.TicketCode=@TicketCode";

        /// <summary>用户提交的退货单</summary>
        public string Get_ReturnGoods_ByUserid(string username, string password, string userid, string ver)
        {
            return AnswerRows(username, password, ReturnColumns + " and t.XsUserID=@userid order by t.AddDate desc,t.TicketCode desc", new Hashtable { { "userid", userid } });
        }

        public string Get_ReturnGoodsDetail_ByTicketCode(string username, string password, string ticketcode, string userid)
        {
            // Lines are returned only when the ticket belongs to the given salesperson; otherwise
            // the result is empty.
            return AnswerRows(username, password, ReturnLineColumns + " and t.XsUserID=@userid order by d.ID", new Hashtable { { "TicketCode", ticketcode }, { "userid", userid } });
        }

        /// <summary>配送单每行因退货减去的金额（确认数量×单价）</summary>
        public string Get_ReturnGoodsDetail_yh(string username, string password, string ticketcode)
        {
            // The left join keeps every delivery line, with 0 when no 已确认 return touches it. Lines
            // from unconfirmed returns are not counted. For example, a confirmed quantity of 3 at
            // price 2.5 gives yhMoney 7.50.
            return AnswerRows(username, password, "select o.ID as DetailID,o.SignID,o.GoodsName,o.DictContent,o.Price,ifnull(sum(d.ConQuantity),0) as ReturnQuantity,cast(ifnull(sum(d.ConQuantity*d.Price),0) as decimal(18,2)) as yhMoney from WarehouseOutTicketDetail o left join (ReturnGoodsTicketDetail d join ReturnGoodsTicket t on t.TicketCode=d.TicketCode and t.State='已确认') on d.DetailID=o.ID where o.TicketCode=@TicketCode group by o.ID order by o.ID",
                new Hashtable { { "TicketCode", ticketcode } });
        }

        /// <summary>还能退货的已送达配送单；QueryJson：ClientNo、Area、TicketCode、BeginDate、EndDate（送达日期）</summary>
        public string Get_PsReturnList(string username, string password, string QueryJson)
        {
            // A delivery is listed only while at least one of its lines in V_CanReturnGoods has
            // CanReturnQuantity above 0. The date range applies to ConfirmDate.
            return QueryList(username, password, QueryJson, "select t.* from WarehouseOutTicket t where t.State='已送达' and t.TicketCode in (select TicketCode from V_CanReturnGoods where CanReturnQuantity>0)",
                "ConfirmDate", ",t.TicketCode", "ClientNo", "Area", "TicketCode");
        }

        /// <summary>QueryJson 的条件：cols 各列相等，BeginDate、EndDate 限定 t.date 的日期；按 date 倒序</summary>
        private string QueryList(string username, string password, string QueryJson, string sql, string date, string order, params string[] cols)
        {
            return Answer(username, password, md =>
            {
                // A null QueryJson is read as an empty object, and a null parse result becomes an
                // empty table, so every filter is then skipped.
                Hashtable q = Tools.JsonToModel2Single<Hashtable>(QueryJson ?? "{}") ?? new Hashtable(), p = new Hashtable();
                // Column names come from the fixed cols list and the values go in as parameters
                // named like t_ClientNo. The extra order text follows "desc", so it carries its
                // own direction.
                md.result = Tools.ModelToJson(_CDAL.Query(sql + string.Concat(cols.Select(c => Eq(p, "t." + c, q[c])))
                    + AndDates(p, "t." + date, q["BeginDate"], q["EndDate"]) + " order by t." + date + " desc" + order, p));
            });
        }

        public string Get_CanReurntGoodsInfo(string username, string password, string psTicketCode)
        {
            return AnswerRows(username, password, "select * from V_CanReturnGoods where TicketCode=@TicketCode order by DetailID", new Hashtable { { "TicketCode", psTicketCode } });
        }

        /// <summary>销售提交退货：TotalJson {PsTicketCode, XsUserID, des}，DetailJson [{DetailID, Quantity}]，不超过可退数量</summary>
        public string Post_XS_InsertReturnGoods(string username, string password, string TotalJson, string DetailJson)
        {
            return Answer(username, password, md =>
            {
                Hashtable p = Pick(Tools.JsonToModel2Single<Hashtable>(TotalJson), "PsTicketCode", "XsUserID", "des");
                // The allowed quantities are keyed by DetailID as a string so they can be matched
                // against the JSON values.
                var can = _CDAL.Query("select DetailID,CanReturnQuantity from V_CanReturnGoods where TicketCode=@PsTicketCode", p).Rows.Cast<DataRow>()
                    .ToDictionary(r => Convert.ToString(r[0]), r => r[1]);
                var lines = Tools.JsonToModel2<Hashtable>(DetailJson);
                object max;
                // Every line must name a line of this delivery and ask for more than 0 and no more
                // than its CanReturnQuantity. One bad line rejects the whole ticket.
                if (lines.Count == 0 || lines.Any(x => !can.TryGetValue(Convert.ToString(x["DetailID"]), out max) || Num(x["Quantity"]) <= 0 || Num(x["Quantity"]) > (decimal)max))
                { Fail(md, "退货数量超过可退数量"); return; }
                // p picks up the new code so the header insert can use @code next to the picked
                // fields.
                string code = NewTicketCode("TH");
                p["code"] = code;
                // Goods name, spec and price are copied from the delivery line on the server, so
                // the client only supplies DetailID and Quantity.
                var list = lines.Select(x => new BathSqlModel { Sql = "insert into ReturnGoodsTicketDetail (TicketCode,DetailID,SignID,GoodsName,DictContent,Price,Quantity) "
                    + "select @code,ID,SignID,GoodsName,DictContent,Price,@Quantity from WarehouseOutTicketDetail where ID=@ID", Pars = new Hashtable { { "code", code }, { "ID", x["DetailID"] }, { "Quantity", Num(x["Quantity"]) } } }).ToList();
                // The header takes client and area from the delivery ticket and sets no State.
                list.Add(new BathSqlModel { Sql = "insert into ReturnGoodsTicket (TicketCode,PsTicketCode,ClientNo,ClientName,Area,XsUserID,des,CustomerCode) "
                    + "select @code,TicketCode,ClientNo,ClientName,Area,@XsUserID,@des,CustomerCode from WarehouseOutTicket where TicketCode=@PsTicketCode", Pars = p });
                // The code is returned only when the transaction succeeds.
                if (Tran(md, list, "退货单保存失败")) md.result = code;
            });
        }

        /// <summary>作废采购尚未接收的退货单：TotalJson {TicketCode}</summary>
        public string Post_XS_ReturnGoodsTovoid(string username, string password, string TotalJson)
        {
            return Answer(username, password, md =>
            {
                // Tickets that are already past 待接收, or already void, match no row and get the
                // message passed to Changed.
                Changed(md, _CDAL.Execute("update ReturnGoodsTicket set State='作废' where TicketCode=@TicketCode and State='待接收'",
                    Pick(Tools.JsonToModel2Single<Hashtable>(TotalJson), "TicketCode")), "只能作废采购未接收的退货单");
            });
        }

        /// <summary>退货单列表；QueryJson：State、ClientNo、XsUserID、PsTicketCode、Area、BeginDate、EndDate</summary>
        public string Get_ReturnGoodsTicketList(string username, string password, string QueryJson)
        {
            // Results are ordered by AddDate desc and then TicketCode desc; the date range filters
            // t.AddDate.
            return QueryList(username, password, QueryJson, ReturnColumns, "AddDate", ",t.TicketCode desc", "State", "ClientNo", "XsUserID", "PsTicketCode", "Area");
        }

        public string Get_ReturnGoodsTicketDetail(string username, string password, string TicketCode)
        {
            // Unlike the salesperson's detail call, this one is not limited to one XsUserID.
            return AnswerRows(username, password, ReturnLineColumns + " order by d.ID", new Hashtable { { "TicketCode", TicketCode } });
        }

        public string Post_CgJs_InsertReturnGoods(string username, string password, string TotalJson, string DetailJson)
        {
            // Step 0 moves 待接收 to 已接收, writes CgQuantity and stores no picture.
            return Answer(username, password, md => ReturnStep(md, TotalJson, DetailJson, 0, null));
        }

        public string Post_Ps_InsertReturnGoods(string username, string password, string TotalJson, string DetailJson, string DetailPic)
        {
            // A null picture becomes an empty string, so PsPic is still written, unlike the null
            // passed by the steps that store no picture.
            return Answer(username, password, md => ReturnStep(md, TotalJson, DetailJson, 1, DetailPic ?? ""));
        }

        public string Post_Kg_InsertReturnGoods(string username, string password, string TotalJson, string DetailJson, string DetailPic)
        {
            return Answer(username, password, md => ReturnStep(md, TotalJson, DetailJson, 2, DetailPic ?? ""));
        }

        /// <summary>采购确认最终数量，应收款减去确认数量×单价</summary>
        public string Post_CgCon_InsertReturnGoods(string username, string password, string TotalJson, string DetailJson)
        {
            return Answer(username, password, md => ReturnStep(md, TotalJson, DetailJson, 3, null));
        }

        /// <summary>
        /// Step i moves a ticket from ReturnStates[i] to ReturnStates[i + 1], and ReturnRoles[i]
        /// gives the column prefix, for example step 2 writes KgQuantity, KgUserID and KgPic and
        /// ends at 库管已收.
        /// </summary>
        private static readonly string[] ReturnStates = { "待接收", "已接收", "司机已收", "库管已收", "已确认" }, ReturnRoles = { "Cg", "Ps", "Kg", "Con" };

        /// <summary>退货第step步：ReturnStates[step]到下一个；TotalJson {TicketCode, UserID}，DetailJson [{ID, 角色Quantity}]，不超过销售数量</summary>
        private void ReturnStep(ReturnModel md, string TotalJson, string DetailJson, int step, string pic)
        {
            // step must be 0 to 3; ReturnStates has one more entry than ReturnRoles so step + 1 is
            // always in range.
            string from = ReturnStates[step], role = ReturnRoles[step], qtyColumn = role + "Quantity";
            Hashtable p = Pick(Tools.JsonToModel2Single<Hashtable>(TotalJson), "TicketCode", "UserID");
            DataTable t = _CDAL.Query("select State,PsTicketCode from ReturnGoodsTicket where TicketCode=@TicketCode", p);
            if (t.Rows.Count == 0) { Fail(md, "没有找到该退货单"); return; }
            // A call at the wrong stage fails and names both the current state and the one
            // required.
            if ((string)t.Rows[0]["State"] != from) { Fail(md, "退货单当前为" + t.Rows[0]["State"] + "，须先" + from); return; }
            // The cap for every role is the quantity the salesperson first asked for, not what the
            // previous role recorded.
            var lines = _CDAL.Query("select ID,Quantity from ReturnGoodsTicketDetail where TicketCode=@TicketCode", p).Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToString(r["ID"]), r => (decimal)r["Quantity"]);
            List<BathSqlModel> list = new List<BathSqlModel>();
            foreach (Hashtable x in Tools.JsonToModel2<Hashtable>(DetailJson))
            {
                decimal max, qty = Num(x[qtyColumn]);
                // A line not on this ticket, a negative value or a value above the requested
                // quantity rejects the call. Zero is allowed here, so a role can record that
                // nothing arrived.
                if (!lines.TryGetValue(Convert.ToString(x["ID"]), out max) || qty < 0 || qty > max) { Fail(md, "退货数量有误"); return; }
                // The update matches on the ticket as well as the line ID, so IDs from another
                // ticket change nothing.
                list.Add(_CDAL.CommonUpdate_ReturnBathSql("ReturnGoodsTicketDetail", new Hashtable { { qtyColumn, qty } }, new Hashtable { { "ID", x["ID"] }, { "TicketCode", p["TicketCode"] } }, ""));
            }
            // The role's user column, such as PsUserID, records who did this step.
            Hashtable set = new Hashtable { { "State", ReturnStates[step + 1] }, { role + "UserID", p["UserID"] } };
            if (pic != null) set[role + "Pic"] = pic;
            // The State condition in the header update means a ticket already moved on by another
            // call matches no row.
            list.Add(_CDAL.CommonUpdate_ReturnBathSql("ReturnGoodsTicket", set, new Hashtable { { "TicketCode", p["TicketCode"] }, { "State", from } }, ""));
            if (step == 3)
            {
                // The delivery ticket code selects which receivable is reduced.
                p["PsTicketCode"] = t.Rows[0]["PsTicketCode"];
                // The subquery runs after the line updates earlier in the list, so it uses the new
                // ConQuantity values; a null ConQuantity counts as 0.
                const string money = "(select ifnull(sum(ifnull(ConQuantity,0)*Price),0) from ReturnGoodsTicketDetail where TicketCode=@TicketCode)";
                list.Add(new BathSqlModel { Sql = "update ReturnGoodsTicket set TotalMoney=" + money + ",ConfirmDate=now() where TicketCode=@TicketCode", Pars = p });
                // The receivable's Money drops by the same amount stored as TotalMoney. For
                // example, 2 at 5.00 plus 1 at 3.00 lowers it by 13.00.
                list.Add(new BathSqlModel { Sql = "update ClientCharge set Money=Money-" + money + " where TicketCode=@PsTicketCode", Pars = p });
            }
            Tran(md, list, "退货保存失败");
        }

        public string Get_Client_IsCanPutOrder(string username, string password, string ClientNo)
        {
            // Passing "0" as the amount checks the current debt alone against the limit, with the
            // state and lock checks switched on.
            return Answer(username, password, md => OrderLimitAnswer(md, ClientNo, "0", true));
        }

        /// <summary>
        /// 下单限制（CustomerBLL共用）：商家废弃、主账号锁定（checkState时）或欠款+本次金额超过欠款上限（0不限）则不能下单；
        /// 答 {IsCan 是/否, Reason, OweMoney, OrderLimit}
        /// </summary>
        internal void OrderLimitAnswer(ReturnModel md, string ClientNo, object CurrentMoney, bool checkState)
        {
            // OweMoney adds up every receivable of the client, with no date filter. IsLock is an
            // exists test, so it comes back as 1 or 0.
            DataTable dt = _CDAL.Query("select c.State,c.OrderLimit,(select ifnull(sum(Money-PaidMoney),0) from ClientCharge where ClientNo=c.ClientNo) as OweMoney,"
                + "exists(select 1 from ClientAccountNo where ClientNo=c.ClientNo and AccountType='主账号' and IsLock='是') as IsLock from ClientInfo c where c.ClientNo=@ClientNo",
                new Hashtable { { "ClientNo", ClientNo ?? "" } });
            // A missing client sets a failure and no result object.
            if (dt.Rows.Count == 0) { Fail(md, "没有找到该商家"); return; }
            DataRow r = dt.Rows[0];
            decimal owe = (decimal)r["OweMoney"], limit = (decimal)r["OrderLimit"];
            // Checks run in order and the first one that matches gives the reason: voided, then
            // locked (both only when checkState is set), then the limit. For example, 800 owed
            // plus an order of 300 against a limit of 1000 gives 1100, which is over, so IsCan is
            // 否; an exact total of 1000 passes.
            string reason = checkState && (string)r["State"] == "废弃" ? "商家已废弃" : checkState && Convert.ToInt32(r["IsLock"]) == 1 ? "商家账号已锁定"
                : limit > 0 && owe + Num(CurrentMoney) > limit ? "欠款超过下单额度" : "";
            // OweMoney and OrderLimit are returned even when ordering is allowed.
            md.result = Tools.ModelToJson(new Dictionary<string, object> { { "IsCan", reason == "" ? "是" : "否" }, { "Reason", reason }, { "OweMoney", owe }, { "OrderLimit", limit } });
        }

        /// <summary>找出最后下单早于采购周期的商家，每天记一次并答出当天的记录</summary>
        public string HandClientUserLastOrderThanPurchasingCycle(string username, string password)
        {
            return Answer(username, password, md =>
            {
                Hashtable p = new Hashtable { { "CustomerCode", _CustomerCode } };
                // Clients with no order that is not 作废 fall back to their own AddDate. With
                // PurchasingCycle 7, a last order 10 days ago gives 10 > 7 and the client is
                // recorded, while exactly 7 days is not. Grouping by c.AddDate as well as ClientNo
                // lets the having clause use it, and insert ignore drops rows that clash with an
                // existing key.
                _CDAL.Execute("insert ignore into ClientPurchasingCycleRecord (RecordDate,ClientNo,ClientName,Area,XsUserID,PurchasingCycle,LastOrderDate) "
                    + "select curdate(),c.ClientNo,c.ClientName,c.Area,c.XsUserID,c.PurchasingCycle,max(o.AddDate) from ClientInfo c left join WareHouseOrderTicket o on o.ClientNo=c.ClientNo and o.State<>'作废' "
                    + "where c.CustomerCode=@CustomerCode and c.State='正常' and c.PurchasingCycle>0 group by c.ClientNo,c.AddDate "
                    + "having datediff(curdate(),ifnull(max(o.AddDate),c.AddDate))>c.PurchasingCycle", p);
                // Only today's records are returned, joined to ClientInfo to keep them to the
                // current customer code.
                md.result = Tools.ModelToJson(_CDAL.Query("select r.* from ClientPurchasingCycleRecord r join ClientInfo c on c.ClientNo=r.ClientNo where r.RecordDate=curdate() and c.CustomerCode=@CustomerCode order by r.ClientNo", p));
            });
        }
    }
}
