/*
 * Handles the order side of the business layer: coupon announcements and their grants to clients,
 * order tickets (placing, editing, listing, state changes) and service-fee bands. Each public
 * method passes the caller's credentials to Answer or AnswerRows and returns JSON, while every
 * query goes through _CDAL with a Hashtable of named parameters. AndIf, AndDates and PageLimit
 * append optional conditions and paging and put their values into that same Hashtable, so the SQL
 * text must be built before the query runs with that table. PlaceOrder checks a new or edited
 * order, prices it from the area's GoodsPrice and queues the header, details, balance entry and
 * coupon use for a single Tran call. OrderRevoke supplies the undo statements shared by order
 * edits and cancellation.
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
        /// <summary>
        /// Returns the current customer code's coupon announcements with the latest begin date
        /// first; CouponID breaks ties so the order is stable.
        /// </summary>
        public string Get_CouponAnnounce_List(string username, string password, string userid) => AnswerRows(username, password, 
            "select * from CouponAnnounce where CustomerCode=@CC order by BeginDate desc,CouponID", new Hashtable { { "CC", _CustomerCode } });

        /// <summary>
        /// Grants one coupon to several clients at once, and only when every listed client and the
        /// coupon belong to the current customer code.
        /// </summary>
        public string Post_GrantCouponAnnounce(string username, string password, string UserID, string TrueName, string CouponID, string ClientNoList)
        {
            return Answer(username, password, md =>
            {
                Hashtable p = new Hashtable { { "CouponID", CouponID }, { "UserID", UserID }, { "TrueName", TrueName }, { "List", ClientNoList }, { "CC", _CustomerCode } };
                // Shared from/where clause: find_in_set matches each ClientNo against the
                // comma-separated list, and the join keeps a client only if the coupon has the
                // same CustomerCode.
                const string from = " from ClientInfo c join CouponAnnounce a on a.CouponID=@CouponID and a.CustomerCode=c.CustomerCode where find_in_set(c.ClientNo,@List) and c.CustomerCode=@CC";
                // The matched-row count must equal the number of distinct codes from Split, e.g.
                // "A,B,B" needs two matching clients, so one unknown client fails the whole grant
                // with nothing inserted. The insert reuses the same clause and writes exactly the
                // rows that were checked; the affected-row count becomes the result as text.
                if (DataHelper.ToInt(_CDAL.Query("select count(*)" + from, p).Rows[0][0]) != Split(ClientNoList).Distinct().Count()) Fail(md, "优惠券或商家不存在");
                else md.result = _CDAL.Execute("insert into CouponAnnounceGrant (CouponID,ClientNo,UserID,TrueName) select @CouponID,c.ClientNo,@UserID,@TrueName" + from, p).ToString();
            });
        }

        /// <summary>
        /// Pages the grants of the customer's clients. Each filter (client, use state, grant dates,
        /// area, lead user) is skipped when empty. PageRows is the page number and PageSize the
        /// number of rows per page.
        /// </summary>
        public string Get_CouponAnnounceGrant_List(string username, string password, string clientNo, string Type, string BeginDate, string EndDate, string area, string leadUserID, int PageRows, int PageSize)
        {
            return Answer(username, password, md =>
            {
                Hashtable p = new Hashtable { { "CC", _CustomerCode } };
                // w is the from/where text without the word "from"; every AndIf writes its value
                // into p, so this same p must reach OrderPaged.
                string w = "CouponAnnounceGrant g join CouponAnnounce a on a.CouponID=g.CouponID join ClientInfo c on c.ClientNo=g.ClientNo where c.CustomerCode=@CC"
                    + AndIf(p, "g.ClientNo=@ClientNo", "ClientNo", clientNo) + AndIf(p, "g.UseState=@Type", "Type", Type) + AndDates(p, "g.GrantDate", BeginDate, EndDate)
                    + AndIf(p, "c.Area=@Area", "Area", area) + AndIf(p, "c.XsUserID=@Lead", "Lead", leadUserID);
                md.result = OrderPaged("g.*,a.CouponName,a.CouponMoney,a.MinOrderMoney,a.BeginDate,a.EndDate,c.ClientName,c.Area", w, "g.ID desc", p, PageRows, PageSize);
            });
        }

        /// <summary>
        /// Voids a grant only while its UseState is '未使用'; a used, already voided or unknown ID
        /// updates zero rows, and that count goes to Changed with the message for that case.
        /// </summary>
        public string Post_CouponAnnounceGrantFq(string username, string password, string ID, string UserID, string Note) => Answer(username, password, md => Changed(md, _CDAL.Execute("update CouponAnnounceGrant set UseState='作废',FqUserID=@UserID,Note=@Note where ID=@ID and UseState='未使用'",
            new Hashtable { { "ID", ID }, { "UserID", UserID }, { "Note", Note } }), "优惠券不存在或已使用、已作废"));

        /// <summary>
        /// Places a new order: the empty ticket code tells PlaceOrder to create one. A null StoreNo
        /// becomes empty, so the store lookup falls back to the ClientAccountNo query; account,
        /// address, balance and coupon arguments are passed as empty strings.
        /// </summary>
        public string Post_UploadOrder(string username, string password, string ClientNo, string ClientName, string StoreNo, string des, string userid, string json, string TotalServiceCharge) => Answer(username, password, md => PlaceOrder(md, ClientNo, StoreNo ?? "", "", "", "", des, userid, json, TotalServiceCharge, "", ""));

        /// <summary>
        /// Lists orders in the areas linked to the user through UserArea. TCid is matched as a
        /// substring of ticket code, client number or client name. TCpx equal to "asc" sorts
        /// ascending and any other value sorts descending, so only those two fixed words enter the
        /// SQL text.
        /// </summary>
        public string Get_WareHouseOrderTicket_List(string username, string password, string userid, string TCid, string TCBegindate, string TCEndDate, string TCpx)
        {
            return Answer(username, password, md =>
            {
                Hashtable p = new Hashtable { { "UserID", userid } };
                string w = AndIf(p, "(o.TicketCode like @Word or o.ClientNo like @Word or o.ClientName like @Word)", "Word", TCid) + AndDates(p, "o.AddDate", TCBegindate, TCEndDate);
                md.result = Tools.ModelToJson(_CDAL.Query("select o.* from WareHouseOrderTicket o where o.Area in (select Area from UserArea where UserID=@UserID)"
                    + w + " order by o.AddDate " + (TCpx == "asc" ? "asc" : "desc") + ",o.TicketCode", p));
            });
        }

        /// <summary>
        /// Copies the request arguments into the keys that OrderPaged(Hashtable, ...) reads;
        /// OrderType filters the State column.
        /// </summary>
        public string Get_WareHouseOrderTicket_List_New(string username, string password, string XsUserTrueName, string Area, string ClientNo, string BeginDate, string EndDate, string OrderType, int PageRow, int PageSize, string GoodsName) => Answer(username, password, md => md.result = OrderPaged(new Hashtable { { "ClientNo", ClientNo }, { "Area", Area }, { "State", OrderType }, { "BeginDate", BeginDate },
            { "EndDate", EndDate }, { "GoodsName", GoodsName }, { "XsUserTrueName", XsUserTrueName } }, PageRow, PageSize));

        public string Get_WareHouseOrderTicket_ByTicketCode(string username, string password, string ticketcode) => Answer(username, password, md => OrderRow(md, "select * from WareHouseOrderTicket where TicketCode=@T", ticketcode));

        /// <summary>
        /// Reuses the JSON-based detail query by wrapping the code as {"TicketCode": ...}, with no
        /// goods-name filter.
        /// </summary>
        public string Get_WareHouseOrderTicketDetail_ByTicketCode(string username, string password, string ticketcode) => Get_WareHouseOrderTicketDetailByTicketCode(username, password, Tools.ModelToJson(new Hashtable { { "TicketCode", ticketcode } }));

        /// <summary>
        /// Changes the state of one or more tickets, taken from ticketcode through Split, in a
        /// single transaction.
        /// </summary>
        public string Post_WareHouseOrderTicket_UpdateState(string username, string password, string ticketcode, string state)
        {
            return Answer(username, password, md =>
            {
                List<BathSqlModel> list = new List<BathSqlModel>();
                foreach (string code in Split(ticketcode))
                {
                    // OrderState reports '已处理' once a WarehouseOutTicket exists, and null when the
                    // ticket is missing; both values fail the check below.
                    string now = OrderState(code);
                    // Allowed moves: '作废' only from '未审核' or '已审核'; any other target only from
                    // '未审核' to '已审核'. The first failing code ends the request before anything is
                    // written, so no ticket is changed.
                    if (state == "作废" ? now != "未审核" && now != "已审核" : state != "已审核" || now != "未审核")
                    { Fail(md, "订单" + code + "当前" + (now ?? "不存在") + "，不能改为" + state); return; }
                    // Voiding first queues OrderRevoke so the balance and coupons come back in the
                    // same transaction as the state change.
                    if (state == "作废") list.AddRange(OrderRevoke(code, "订单作废退回"));
                    list.Add(new BathSqlModel { Sql = "update WareHouseOrderTicket set State=@State where TicketCode=@T", Pars = new Hashtable { { "State", state }, { "T", code } } });
                }
                // The list is empty only when ticketcode splits into no codes.
                if (list.Count == 0) Fail(md, "修改订单状态失败"); else Tran(md, list, "修改订单状态失败");
            });
        }

        /// <summary>
        /// Adds ServiceFee: the Fee of the first band of the order's area with BeginMoney &lt;=
        /// TotalMoney &lt; EndMoney, or 0 when none matches. A TotalMoney of 100 falls in
        /// [100,200), not in [50,100).
        /// </summary>
        public string Get_WareHouseOrderTicket_ByTicketCode_ToGetFee(string username, string password, string ticketcode) => Answer(username, password, md => OrderRow(md, "select o.*,ifnull((select Fee from ServiceStandardInf s where s.Area=o.Area and o.TotalMoney>=s.BeginMoney and o.TotalMoney<s.EndMoney limit 1),0) as ServiceFee from WareHouseOrderTicket o where TicketCode=@T", ticketcode));

        /// <summary>
        /// QueryJson carries TicketCode and an optional GoodsName substring. The left join keeps
        /// detail lines that have no Goods row; their ImgUrl is null.
        /// </summary>
        public string Get_WareHouseOrderTicketDetailByTicketCode(string username, string password, string QueryJson)
        {
            return Answer(username, password, md =>
            {
                Hashtable q = Tools.JsonToModel2Single<Hashtable>(QueryJson);
                Hashtable p = new Hashtable { { "T", q["TicketCode"] } };
                md.result = Tools.ModelToJson(_CDAL.Query("select d.*,g.ImgUrl from WareHouseOrderTicketDetail d left join Goods g on g.SignID=d.SignID where d.TicketCode=@T"
                    + AndIf(p, "d.GoodsName like @GoodsName", "GoodsName", q["GoodsName"]) + " order by d.ID", p));
            });
        }

        /// <summary>
        /// Builds the edit grid: every enabled goods item priced in the order's area, with the
        /// quantity already on the order or 0. A null or empty ParentCagegoryName means all
        /// categories.
        /// </summary>
        public string Get_GoodsDetail_list_OrderUpdate(string username, string password, string ParentCagegoryName, string ticketcode, string userid) => AnswerRows(username, password, "select g.SignID,g.GoodsCode,g.GoodsName,g.DictContent,g.ImgUrl,p.Price,ifnull(d.Quantity,0) as Quantity from WareHouseOrderTicket o"
                + " join GoodsPrice p on p.Area=o.Area join Goods g on g.SignID=p.SignID and g.IsEnable='是'"
                + " left join WareHouseOrderTicketDetail d on d.TicketCode=o.TicketCode and d.SignID=g.SignID"
                + " where o.TicketCode=@T and (@P='' or g.ParentCagegoryName=@P) order by g.GoodsCode,g.SignID",
                new Hashtable { { "T", ticketcode }, { "P", ParentCagegoryName ?? "" } });

        /// <summary>
        /// Client row plus the order's store and delivery address; StoreName is '' when the store
        /// row is missing.
        /// </summary>
        public string Get_clientInfo_ByTicketCode(string username, string password, string ticketcode) => Answer(username, password, md => OrderRow(md, "select c.*,o.StoreNo,ifnull(s.StoreName,'') as StoreName,o.Address as OrderAddress from WareHouseOrderTicket o join ClientInfo c on c.ClientNo=o.ClientNo left join ClientStore s on s.StoreNo=o.StoreNo where o.TicketCode=@T", ticketcode));

        /// <summary>
        /// Edits an existing ticket. The null yeMoney and zkjIDList make PlaceOrder reuse the
        /// balance and coupon grants already stored on the order.
        /// </summary>
        public string Post_UploadOrder_OrderUpdate(string username, string password, string ticketCode, string des, string userid, string json, string TotalServiceCharge) => Answer(username, password, md => PlaceOrder(md, null, null, ticketCode, null, null, des, userid, json, TotalServiceCharge, null, null));

        /// <summary>
        /// Finds the client's area fee band that contains Number. Convert.ToDecimal turns null into
        /// 0 and throws on text that is not a number.
        /// </summary>
        public string Get_ServiceStandardInf_List(string username, string password, string userid, string ClientNo, string Number) => Answer(username, password, md => md.result = Tools.ModelToJson(_CDAL.Query(ServiceRulesSql + " and @Money>=s.BeginMoney and @Money<s.EndMoney",
            new Hashtable { { "ClientNo", ClientNo }, { "Money", Convert.ToDecimal(Number) } })));

        /// <summary>
        /// Every fee band of the client's area, in ascending BeginMoney.
        /// </summary>
        public string Get_ServiceStandardInf_table(string username, string password, string userid, string ClientNo) => AnswerRows(username, password, ServiceRulesSql + " order by s.BeginMoney", new Hashtable { { "ClientNo", ClientNo } });

        /// <summary>
        /// Ends inside a where clause, so callers append either " and ..." or " order by ...".
        /// </summary>
        const string ServiceRulesSql = "select s.* from ServiceStandardInf s join ClientInfo c on c.Area=s.Area where c.ClientNo=@ClientNo";

        /// <summary>值不为空时加条件 and sql（like 两边加%）</summary>
        internal static string AndIf(Hashtable p, string sql, string name, object value)
        {
            // A null or empty value adds neither the parameter nor the condition, so a placeholder
            // never appears without its value.
            if (DataHelper.ToStringNew(value) == "") return "";
            // Only a condition containing " like " with spaces gets wildcards, e.g. "abc" becomes
            // "%abc%".
            p[name] = sql.Contains(" like ") ? "%" + value + "%" : value;
            return " and " + sql;
        }

        /// <summary>日期列在[begin, end]之内（空不限）</summary>
        internal static string AndDates(Hashtable p, string col, object begin, object end) => AndIf(p, col + ">=@BeginDate", "BeginDate", begin) + AndIf(p, col + "<@EndDate+interval 1 day", "EndDate", end);

        /// <summary>第page页（从1起），size为0不分页</summary>
        internal static string PageLimit(Hashtable p, int page, int size)
        {
            // A page below 1 counts as 1; page 3 with size 20 gives skip 40.
            p["skip"] = (Math.Max(page, 1) - 1) * size;
            p["size"] = size;
            // A size of 0 or less adds no limit, and the skip and size parameters then go unused.
            return size > 0 ? " limit @skip,@size" : "";
        }

        /// <summary>分页结果及总数：{"total":n,"rows":[...]}</summary>
        internal string OrderPaged(string cols, string fromWhere, string order, Hashtable p, int page, int size)
        {
            // The count runs before PageLimit adds its parameters, so total is the full unpaged
            // match count.
            object total = _CDAL.Query("select count(*) from " + fromWhere, p).Rows[0][0];
            // Returns {"total": n, "rows": [...]}, with the rows query using the same p plus skip
            // and size.
            return Tools.ModelToJson(new { total, rows = _CDAL.Query("select " + cols + " from " + fromWhere + " order by " + order + PageLimit(p, page, size), p) });
        }

        /// <summary>订货单分页列表；q的键为列名及BeginDate EndDate GoodsName</summary>
        internal string OrderPaged(Hashtable q, int page, int size)
        {
            Hashtable p = new Hashtable { { "CC", _CustomerCode } };
            string w = "WareHouseOrderTicket o join ClientInfo c on c.ClientNo=o.ClientNo where o.CustomerCode=@CC";
            // A missing key in q returns null from the Hashtable, so AndIf adds no condition for
            // it.
            foreach (string k in new[] { "ClientNo", "AccountNo", "StoreNo", "Area", "State", "PayState" }) w += AndIf(p, "o." + k + "=@" + k, k, q[k]);
            w += AndIf(p, "c.XsUserTrueName=@XsUserTrueName", "XsUserTrueName", q["XsUserTrueName"])
                + AndDates(p, "o.AddDate", q["BeginDate"], q["EndDate"])
                + AndIf(p, "exists (select 1 from WareHouseOrderTicketDetail d where d.TicketCode=o.TicketCode and d.GoodsName like @GoodsName)", "GoodsName", q["GoodsName"]);
            return OrderPaged("o.*,c.XsUserTrueName", w, "o.AddDate desc,o.TicketCode desc", p, page, size);
        }

        void OrderRow(ReturnModel md, string sql, string code) => One(md, _CDAL.Query(sql, new Hashtable { { "T", code } }), "订单不存在");

        /// <summary>订单状态，有配送单的算已处理，没有订单为null</summary>
        internal string OrderState(string code)
        {
            // A dispatch ticket referencing the order overrides the stored State with '已处理'.
            DataTable dt = _CDAL.Query("select if(exists(select 1 from WarehouseOutTicket w where w.OrderTicketCode=o.TicketCode),'已处理',State) from WareHouseOrderTicket o where TicketCode=@T",
                new Hashtable { { "T", code } });
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0].ToString();
        }

        /// <summary>退回订单所用的余额（记流水）和优惠券</summary>
        internal static List<BathSqlModel> OrderRevoke(string code, string note)
        {
            // All three statements share one parameter table. The order matters: the refund reads
            // YeMoney before the last statement sets it to 0. Only coupons marked '已使用' on this
            // ticket go back to '未使用'. Nothing runs here; the caller adds the list to its own
            // transaction.
            Hashtable p = new Hashtable { { "T", code }, { "Note", note } };
            return new[] {
                "insert into ClientCapital (ClientNo,TicketCode,Money,Note) select ClientNo,TicketCode,YeMoney,@Note from WareHouseOrderTicket where TicketCode=@T and YeMoney>0",
                "update CouponAnnounceGrant set UseState='未使用',TicketCode='',UseDate=null where TicketCode=@T and UseState='已使用'",
                "update WareHouseOrderTicket set YeMoney=0,CouponMoney=0 where TicketCode=@T" }
                .Select(s => new BathSqlModel { Sql = s, Pars = p }).ToList();
        }

        /// <summary>商家余额，加上该订单已用的余额</summary>
        internal decimal OrderBalance(string clientNo, string ticketCode) => Num(_CDAL.Query("select ifnull((select sum(Money) from ClientCapital where ClientNo=@C),0)+ifnull((select YeMoney from WareHouseOrderTicket where TicketCode=@T and ClientNo=@C),0)",
            new Hashtable { { "C", clientNo }, { "T", ticketCode } }).Rows[0][0]);

        /// <summary>商家未作废的优惠券；CanUse：有效期内、达到门槛、未使用或用于该订单</summary>
        internal DataTable OrderCoupons(string clientNo, decimal money, string ticketCode) => _CDAL.Query("select g.ID,g.CouponID,a.CouponName,a.CouponMoney,a.MinOrderMoney,a.BeginDate,a.EndDate,g.UseState,g.TicketCode,"
            + "if(@Money>=a.MinOrderMoney and curdate() between a.BeginDate and a.EndDate and (g.UseState='未使用' or @T<>'' and g.TicketCode=@T),'是','否') as CanUse"
            + " from CouponAnnounceGrant g join CouponAnnounce a on a.CouponID=g.CouponID where g.ClientNo=@C and g.UseState<>'作废' order by CanUse desc,g.ID",
            new Hashtable { { "C", clientNo }, { "Money", money }, { "T", ticketCode } });

        /// <summary>下单（ticketCode空）或改单（未审核时）：价格取片区的GoodsPrice，余额和优惠券与订单同一事务；yeMoney为null沿用原来的</summary>
        internal void PlaceOrder(ReturnModel md, string clientNo, string storeNo, string ticketCode, string accountNo, string address, string des, string userid, string json, string serviceCharge, string yeMoney, string zkjIDList)
        {
            // An empty or null ticket code means a new order; any other value edits that ticket.
            bool isNew = string.IsNullOrEmpty(ticketCode);
            // pars is also used for the detail delete during an edit, where only @T matters.
            Hashtable pars = new Hashtable { { "C", clientNo }, { "S", storeNo }, { "U", accountNo }, { "T", ticketCode } };
            // New: client row with the store address preferred over the client's own, the store
            // taken from @S or from the account's store, the area from AccountArea, no balance and
            // no coupons. Edit: the stored client, area, balance used and a comma list of grant
            // IDs marked '已使用' on this ticket.
            DataTable dt = _CDAL.Query(isNew
                ? "select c.ClientNo,c.ClientName,ifnull(s.Address,c.Address) as Address,ifnull(s.StoreNo,'') as StoreNo," + AccountArea + " as Area,0 as YeMoney,'' as Coupons from ClientInfo c"
                    + " left join ClientStore s on s.ClientNo=c.ClientNo and s.StoreNo=if(@S='',(select StoreNo from ClientAccountNo where AccountNo=@U),@S) where c.ClientNo=@C"
                : "select ClientNo,Area,YeMoney,ifnull((select group_concat(ID) from CouponAnnounceGrant g where g.TicketCode=o.TicketCode and g.UseState='已使用'),'') as Coupons from WareHouseOrderTicket o where TicketCode=@T", pars);
            if (dt.Rows.Count == 0) { Fail(md, isNew ? "商家不存在" : "订单不存在"); return; }
            DataRow o = dt.Rows[0];
            // Edits are allowed only while the order is '未审核' and has no dispatch ticket.
            string state = isNew ? "未审核" : OrderState(ticketCode);
            if (state != "未审核") { Fail(md, "订单" + state + "，不能修改"); return; }
            // From here on the client comes from the looked-up row, so an edit always uses the
            // order's own client.
            clientNo = o["ClientNo"].ToString();
            List<Hashtable> lines = new List<Hashtable>();
            decimal total = 0;
            foreach (var line in Tools.JsonToModel2<Hashtable>(json))
            {
                decimal qty = Num(line["Quantity"]);
                // Lines with zero or negative quantity are dropped rather than rejected.
                if (qty <= 0) continue;
                DataTable g = _CDAL.Query("select g.SignID,g.GoodsCode,g.GoodsName,g.DictContent,p.Price from Goods g join GoodsPrice p on p.SignID=g.SignID and p.Area=@Area where g.SignID=@SignID and g.IsEnable='是'",
                    new Hashtable { { "SignID", line["SignID"] }, { "Area", o["Area"] } });
                // One goods item without an enabled price in the order's area fails the whole
                // order.
                if (g.Rows.Count == 0) { Fail(md, "商品" + line["SignID"] + "在该片区没有价格"); return; }
                Hashtable d = new Hashtable(Row(g.Rows[0])) { { "Quantity", qty } };
                // Line money is rounded to 2 places with .NET's default midpoint-to-even rule:
                // price 3.333 with quantity 3 gives 9.999, stored as 10.00.
                d["Money"] = Math.Round((decimal)d["Price"] * qty, 2);
                total += (decimal)d["Money"];
                lines.Add(d);
            }
            // Fails when every line was dropped or the JSON had no lines.
            if (lines.Count == 0) { Fail(md, "订单没有商品"); return; }
            // A null yeMoney keeps the amount already on the order; a new order's row holds 0.
            decimal ye = Num(yeMoney ?? o["YeMoney"]);
            // The limit is the ledger sum plus what this order already used, because OrderRevoke
            // refunds that amount in the same transaction. If the ledger sums to 50 after this
            // order's earlier -30 entry, up to 80 may be used.
            if (ye < 0 || ye > OrderBalance(clientNo, ticketCode)) { Fail(md, "余额不足"); return; }
            // CanUse is checked against the new total, and grants already tied to this ticket
            // still count as usable.
            DataTable coupons = OrderCoupons(clientNo, total, ticketCode);
            decimal couponMoney = 0;
            // Distinct keeps a grant ID that is listed twice from being counted or marked twice.
            var ids = Split(zkjIDList ?? o["Coupons"].ToString()).Distinct().ToList();
            foreach (string id in ids)
            {
                DataRow c = coupons.AsEnumerable().FirstOrDefault(r => r["ID"].ToString() == id && r["CanUse"].ToString() == "是");
                if (c == null) { Fail(md, "优惠券" + id + "不可用"); return; }
                couponMoney += (decimal)c["CouponMoney"];
            }

            // A new order gets a fresh code with the "DD" prefix; an edit keeps its code.
            string code = isNew ? NewTicketCode("DD") : ticketCode;
            // An edit begins by revoking the old balance and coupon use, so the statements below
            // can apply them again. The list runs in order inside one Tran.
            var list = isNew ? new List<BathSqlModel>() : OrderRevoke(code, "改单退回");
            Hashtable head = new Hashtable { { "des", des ?? "" }, { "TotalMoney", total }, { "TotalServiceCharge", Num(serviceCharge) }, { "YeMoney", ye }, { "CouponMoney", couponMoney } };
            if (isNew)
            {
                // Only a new order copies the client, store and area; an edit never changes them.
                foreach (string c in new[] { "ClientNo", "ClientName", "StoreNo", "Area" }) head[c] = o[c];
                head["TicketCode"] = code; head["AccountNo"] = accountNo; head["Address"] = string.IsNullOrEmpty(address) ? o["Address"] : address;
                head["AddUser"] = userid; head["CustomerCode"] = _CustomerCode; head["State"] = "未审核";
                list.Add(_CDAL.CommonInsert_ReturnBathSql("WareHouseOrderTicket", head, ""));
            }
            else
            {
                // Details are deleted and then rebuilt from lines.
                list.Add(new BathSqlModel { Sql = "delete from WareHouseOrderTicketDetail where TicketCode=@T", Pars = pars });
                list.Add(_CDAL.CommonUpdate_ReturnBathSql("WareHouseOrderTicket", head, new Hashtable { { "TicketCode", code } }, ""));
            }
            foreach (Hashtable d in lines) { d["TicketCode"] = code; list.Add(_CDAL.CommonInsert_ReturnBathSql("WareHouseOrderTicketDetail", d, "")); }
            // Balance use is stored as a negative ClientCapital entry, and OrderRevoke later
            // refunds that amount.
            if (ye > 0) list.Add(_CDAL.CommonInsert_ReturnBathSql("ClientCapital", new Hashtable { { "ClientNo", clientNo }, { "TicketCode", code }, { "Money", -ye }, { "Note", "订单抵用" } }, ""));
            foreach (string id in ids)
                list.Add(new BathSqlModel { Sql = "update CouponAnnounceGrant set UseState='已使用',TicketCode=@T,UseDate=now() where ID=@ID", Pars = new Hashtable { { "T", code }, { "ID", id } } });
            // The result is set only when Tran reports that the batch succeeded.
            if (Tran(md, list, "保存订单失败")) md.result = Tools.ModelToJson(new { TicketCode = code, TotalMoney = total, YeMoney = ye, CouponMoney = couponMoney });
        }
    }
}
