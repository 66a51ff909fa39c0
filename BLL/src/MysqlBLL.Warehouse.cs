/*
 * Implements warehouse inbound and outbound tickets, stock queries, stock-taking and
 * goods-location links, each public method returning the string that Answer builds from a
 * ReturnModel. Most public methods are thin wrappers that pass a kind of "In" or "Out" to shared
 * helpers, and the helpers build table and column names from it, such as WarehouseInTrueTicket
 * with InQuantity. Tickets move from 未审核 to 已审核 or 作废, and only 未审核 tickets can be edited or
 * audited. Stock is never stored: it is computed on each query as approved inbound quantity minus
 * approved outbound quantity per SignID. Multi-statement writes are collected as BathSqlModel
 * lists and passed to Tran in one call.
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
        /// Returns enabled goods with an empty InQuantity column, as a blank template for a new
        /// inbound ticket; userid is not used.
        /// </summary>
        public string Get_InTrueTicketDetail(string username, string password, string userid) => WhTemplate(username, password, "In");

        /// <summary>
        /// An empty code makes WhSave create a new ticket, and an empty type keeps whatever
        /// TicketType totaljson supplies.
        /// </summary>
        public string Post_WarehouseInTrueTicket_Insert(string username, string password, string userid, string totaljson, string detailjson)
            => WhSave(username, password, "In", userid, "", "", totaljson, detailjson);

        public string Get_WarehouseInTrueTicket_List(string username, string password, string userid, string beginDate, string endDate, string TCpx)
            => WhList(username, password, "In", beginDate, endDate, TCpx);

        /// <summary>
        /// With edit false the header is returned whatever its state; the OrderUpdate variants pass
        /// true and also reject tickets that are no longer 未审核.
        /// </summary>
        public string Get_WarehouseInTrueTicket_ByTicketCode(string username, string password, string ticketcode) => WhHead(username, password, "In", ticketcode, false);

        public string Get_WarehouseInTrueTicketDetail_ByTicketCode(string username, string password, string ticketcode) => WhLines(username, password, "In", ticketcode, false);

        /// <summary>
        /// Inbound audits pass an empty userid, so AuditUser is stored as an empty string for
        /// inbound tickets.
        /// </summary>
        public string Post_WarehouseInTrueTicket_UpdateState(string username, string password, string ticketcode, string state) => WhAudit(username, password, "In", ticketcode, "", state);

        public string Get_OutTrueTicketDetail(string username, string password, string userid) => WhTemplate(username, password, "Out");

        public string Post_WarehouseOutTrueTicket_Insert(string username, string password, string userid, string totaljson, string detailjson)
            => WhSave(username, password, "Out", userid, "", "", totaljson, detailjson);

        public string Get_WarehouseOutTrueTicket_List(string username, string password, string userid, string beginDate, string endDate, string TCpx)
            => WhList(username, password, "Out", beginDate, endDate, TCpx);

        public string Get_WarehouseOutTrueTicket_ByTicketCode(string username, string password, string ticketcode) => WhHead(username, password, "Out", ticketcode, false);

        public string Get_WarehouseOutTrueTicketDetail_ByTicketCode(string username, string password, string ticketcode) => WhLines(username, password, "Out", ticketcode, false);

        public string Post_WareHouseOutTrueTicket_UpdateState(string username, string password, string ticketcode, string userid, string Auditor1Result)
            => WhAudit(username, password, "Out", ticketcode, userid, Auditor1Result);

        /// <summary>
        /// The stock subquery is wrapped as alias s so that the filters WhStock appends can refer
        /// to s.GoodsName and s.ParentCagegoryName.
        /// </summary>
        public string Get_InventoryView_Query_xcx(string username, string password, string json)
            => WhStock(username, password, json, "select * from (" + WhStockSql + ") s", " order by s.GoodsCode,s.SignID");

        public string Get_InTrueTicket_OrderUpdate(string username, string password, string ticketcode) => WhHead(username, password, "In", ticketcode, true);

        public string Get_InTrueTicketDetail_OrderUpdate(string username, string password, string ticketcode) => WhLines(username, password, "In", ticketcode, true);

        /// <summary>
        /// A non-empty type overrides any TicketType in totaljson when the ticket is saved.
        /// </summary>
        public string Post_WarehouseInTrueTicket_OrderUpdate(string username, string password, string userid, string type, string ticketcode, string totaljson, string detailjson)
            => WhSave(username, password, "In", userid, type, ticketcode, totaljson, detailjson);

        public string Get_OutTrueTicket_OrderUpdate(string username, string password, string ticketcode) => WhHead(username, password, "Out", ticketcode, true);

        public string Get_OutTrueTicketDetail_OrderUpdate(string username, string password, string ticketcode) => WhLines(username, password, "Out", ticketcode, true);

        public string Post_WarehouseOutTrueTicket_OrderUpdate(string username, string password, string userid, string ticketcode, string totaljson, string detailjson)
            => WhSave(username, password, "Out", userid, "", ticketcode, totaljson, detailjson);

        public string PurchaseTicketAutoHandleToInTicket(string username, string password, string UserID, string TrueName, string TikcetList)
        {
            // Each listed purchase ticket becomes one inbound ticket that records its code as
            // SourceTicketCode, copying only lines with BuyQuantity above zero; a null price
            // becomes 0, so for example 4 units with no price give Money 0.
            return WhAutoHandle(username, password, "In", UserID, TrueName, TikcetList, "采购单",
                "(TicketCode,TicketType,SourceTicketCode,AddUser,AddUserName,CustomerCode) select @TicketCode,'采购入库',TicketCode",
                "PurchaseTicket where TicketCode=@Code",
                "select @TicketCode,SignID,GoodsCode,GoodsName,DictContent,BuyQuantity,ifnull(Price,0),BuyQuantity*ifnull(Price,0) from PurchaseDetail where TicketCode=@Code and BuyQuantity>0");
        }

        public string PsTicketAutoHandleToOutTicket(string username, string password, string UserID, string TrueName, string TikcetList)
        {
            // Only outbound tickets in state 已送达 qualify, and only lines with TrueQuantity above
            // zero are copied, with Money computed as TrueQuantity*Price.
            return WhAutoHandle(username, password, "Out", UserID, TrueName, TikcetList, "已送达的配送单",
                "(TicketCode,TicketType,SourceTicketCode,ClientNo,ClientName,AddUser,AddUserName,CustomerCode) select @TicketCode,'配送出库',TicketCode,ClientNo,ClientName",
                "WarehouseOutTicket where TicketCode=@Code and State='已送达'",
                "select @TicketCode,SignID,GoodsCode,GoodsName,DictContent,TrueQuantity,Price,TrueQuantity*Price from WarehouseOutTicketDetail where TicketCode=@Code and TrueQuantity>0");
        }

        /// <summary>
        /// Lists stock-takings still in progress for the current customer, newest first, with
        /// TicketCode breaking ties on equal AddDate.
        /// </summary>
        public string Get_StockTaskingList(string username, string password, string Userid)
            => AnswerRows(username, password, "select * from StockTaking where State='盘点中' and CustomerCode=@CustomerCode order by AddDate desc,TicketCode desc", WhCompany());

        public string Get_StockTasking(string username, string password, string Userid, string Type, string TicketCode)
        {
            // The column prefix must be resolved first because it is spliced into the SQL; any
            // Type other than the two allowed values is rejected before a query is built.
            string col = WhCountColumn(Type);
            if (col == null) return Answer(username, password, md => Fail(md, "盘点类型应为初盘或复盘"));
            // BookQuantity comes from the live stock subquery, so it shows current stock rather
            // than a stored snapshot; Num repeats FirstNum or ReviewNum according to Type.
            return AnswerRows(username, password, "select d.ID,d.TicketCode,s.SignID,s.GoodsCode,s.GoodsName,s.DictContent,s.StockQuantity BookQuantity,d.FirstNum,d.ReviewNum,d." + col + "Num Num from StockTakingDetail d join ("
                + WhStockSql + ") s on s.SignID=d.SignID where d.TicketCode=@TicketCode order by d.ID", WhCode(TicketCode));
        }

        public string Post_StockTasking(string username, string password, string ID, string Type, string Num, string Opuser)
        {
            return Answer(username, password, md =>
            {
                string col = WhCountColumn(Type);
                decimal num;
                // Rejects a Type other than 初盘 or 复盘, text that does not parse as a decimal, and
                // negative counts; zero is accepted.
                if (col == null || !decimal.TryParse(Num, out num) || num < 0) { Fail(md, "盘点类型或数量有误"); return; }
                // Joining the header means the update only touches lines whose stock-taking is
                // still 盘点中, so a missing ID and an already reviewed ticket both match no row and
                // end in the same message.
                Changed(md, _CDAL.Execute("update StockTakingDetail d join StockTaking t on t.TicketCode=d.TicketCode set d." + col + "Num=@Num,d." + col + "User=@Opuser where d.ID=@ID and t.State='盘点中'",
                    new Hashtable { { "Num", num }, { "Opuser", Opuser }, { "ID", ID } }), "盘点明细不存在或盘点单已复核");
            });
        }

        public string Post_StockTasking_All(string username, string password, string Type, string Opuser, string TicketCode)
        {
            return Answer(username, password, md =>
            {
                Hashtable pars = new Hashtable { { "TicketCode", TicketCode }, { "Opuser", Opuser } };
                // Whole-ticket review is allowed only for Type 复盘 and only while the ticket is
                // 盘点中; any other case fails before anything is written.
                if (Type != "复盘" || _CDAL.Query("select 1 from StockTaking where TicketCode=@TicketCode and State='盘点中'", pars).Rows.Count == 0) { Fail(md, "只有盘点中的单据可以整单复核"); return; }
                // Lines with no review count take their first count, for example FirstNum 8 with
                // ReviewNum null becomes ReviewNum 8, and ReviewUser is filled only where it is an
                // empty string; the header is then marked 已复核 in the same Tran call.
                Tran(md, new List<BathSqlModel>
                {
                    new BathSqlModel { Sql = "update StockTakingDetail set ReviewNum=ifnull(ReviewNum,FirstNum),ReviewUser=if(ReviewUser='',@Opuser,ReviewUser) where TicketCode=@TicketCode", Pars = pars },
                    new BathSqlModel { Sql = "update StockTaking set State='已复核',ReviewUser=@Opuser,ReviewDate=now() where TicketCode=@TicketCode", Pars = pars }
                }, "盘点复核失败");
            });
        }

        /// <summary>
        /// Here alias s is the Goods table itself, so the name and category filters apply to Goods
        /// columns, and WhLoc adds the optional location filter before the ordering.
        /// </summary>
        public string GoodsLocationGetList(string username, string password, string json)
            => WhStock(username, password, json, "select gl.GoodsID,s.GoodsCode,s.GoodsName,s.DictContent,l.ID StoreHouseLocationID,l.StoreHouseName,l.LocationName from GoodsLocation gl"
                + " join Goods s on s.SignID=gl.GoodsID join StoreHouseLocation l on l.ID=gl.StoreHouseLocationID", WhLoc + "s.GoodsCode,s.SignID,l.ID");

        public string GoodsLocationAdd(string username, string password, string GoodsID, string StoreHouseLocationID, string TrueName)
        {
            return Answer(username, password, md =>
            {
                Hashtable pars = new Hashtable { { "GoodsID", GoodsID }, { "Loc", StoreHouseLocationID }, { "AddUser", TrueName } };
                // Refuses a link that already exists instead of inserting a second identical row.
                if (_CDAL.Query("select 1 from GoodsLocation where GoodsID=@GoodsID and StoreHouseLocationID=@Loc", pars).Rows.Count > 0) { Fail(md, "该商品已关联此库位"); return; }
                // Inserting through a select over Goods and StoreHouseLocation means no row is
                // written when either id is unknown, and that zero count produces the "not found"
                // message.
                Changed(md, _CDAL.Execute("insert into GoodsLocation (GoodsID,StoreHouseLocationID,AddUser) select g.SignID,l.ID,@AddUser from Goods g join StoreHouseLocation l where g.SignID=@GoodsID and l.ID=@Loc", pars), "商品或库位不存在");
            });
        }

        public string GoodsLocationDel(string username, string password, string GoodsID, string StoreHouseLocationID, string TrueName)
        {
            // TrueName is not used; deleting a link that does not exist affects no row.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("delete from GoodsLocation where GoodsID=@GoodsID and StoreHouseLocationID=@Loc",
                new Hashtable { { "GoodsID", GoodsID }, { "Loc", StoreHouseLocationID } }), "该商品没有关联此库位"));
        }

        public string StoreHouseLocationGetList(string username, string password)
            => AnswerRows(username, password, "select ID,StoreHouseName,LocationName from StoreHouseLocation where CustomerCode=@CustomerCode order by ID", WhCompany());

        /// <summary>
        /// Inner joins mean goods that have no location link do not appear; a good linked to two
        /// locations appears once per location, each time with the same total stock.
        /// </summary>
        public string Get_InventoryViewStore(string username, string password, string json)
            => WhStock(username, password, json, "select l.ID StoreHouseLocationID,l.StoreHouseName,l.LocationName,s.* from StoreHouseLocation l join GoodsLocation gl on gl.StoreHouseLocationID=l.ID join ("
                + WhStockSql + ") s on s.SignID=gl.GoodsID", WhLoc + "l.ID,s.GoodsCode,s.SignID");

        /// <summary>每个商品规格的库存：已审核入库减已审核出库</summary>
        private static readonly string WhStockSql = "select g.SignID,g.GoodsCode,g.GoodsName,g.DictContent,g.ParentCagegoryName,ifnull(Ins.Qty,0) InQuantity,ifnull(Outs.Qty,0) OutQuantity,ifnull(Ins.Qty,0)-ifnull(Outs.Qty,0) StockQuantity from Goods g"
            + WhSum("In") + WhSum("Out");

        /// <summary>
        /// An empty StoreHouseLocationID disables the location filter; the trailing "order by"
        /// expects the caller to append the sort columns, and the query must alias the location
        /// table as l.
        /// </summary>
        private const string WhLoc = " and (@StoreHouseLocationID='' or l.ID=@StoreHouseLocationID) order by ";

        /// <summary>
        /// Sums approved quantities per SignID for one kind, aliased Ins or Outs, for example kind
        /// "In" sums InQuantity from WarehouseInTrueTicketDetail of tickets in state 已审核.
        /// </summary>
        private static string WhSum(string kind) => " left join (select d.SignID,sum(d." + kind + "Quantity) Qty from " + WhTable(kind) + "Detail d join " + WhTable(kind)
            + " t on t.TicketCode=d.TicketCode where t.State='已审核' group by d.SignID) " + kind + "s on " + kind + "s.SignID=g.SignID";

        /// <summary>查询条件（json）：商品名称（模糊）、一级类名称、库位</summary>
        private string WhStock(string username, string password, string json, string sql, string tail)
        {
            // The query must alias its row source as s; the three filter values are picked from
            // the json, and empty values switch their conditions off.
            return Answer(username, password, md =>
            {
                md.result = Tools.ModelToJson(_CDAL.Query(sql + " where (@GoodsName='' or s.GoodsName like concat('%',@GoodsName,'%')) and (@ParentCagegoryName='' or s.ParentCagegoryName=@ParentCagegoryName)" + tail,
                    Pick(Tools.JsonToModel2Single<Hashtable>(json ?? ""), "GoodsName", "ParentCagegoryName", "StoreHouseLocationID")));
            });
        }

        /// <summary>
        /// Scopes queries to this instance's _CustomerCode.
        /// </summary>
        private Hashtable WhCompany() => new Hashtable { { "CustomerCode", _CustomerCode } };

        private static Hashtable WhCode(string code) => new Hashtable { { "TicketCode", code } };

        /// <summary>
        /// Maps 初盘 to First and 复盘 to Review, and the callers append Num or User to that prefix;
        /// every other value gives null.
        /// </summary>
        private static string WhCountColumn(string Type) => Type == "初盘" ? "First" : Type == "复盘" ? "Review" : null;

        /// <summary>所列商品规格是否都存在</summary>
        internal static bool WhGoodsExist(List<string> signs)
        {
            // Compares the count of Goods rows whose SignID is in the comma-joined list with the
            // number of distinct ids, so duplicates do not count twice: for signs A, A, B the
            // check passes when both A and B exist. It uses a new CommonDAL rather than the
            // instance's _CDAL.
            return DataHelper.ToInt(new CommonDAL().Query("select count(*) n from Goods where find_in_set(SignID,@List)", new Hashtable { { "List", string.Join(",", signs) } }).Rows[0]["n"]) == signs.Distinct().Count();
        }

        /// <summary>单据表名：WarehouseInTrueTicket / WarehouseOutTrueTicket，明细表名再加Detail</summary>
        private static string WhTable(string kind) => "Warehouse" + kind + "TrueTicket";

        /// <summary>
        /// Fixes the order of eight columns, so every select appended to it must yield TicketCode,
        /// SignID, the three goods fields, quantity, price and money in that order.
        /// </summary>
        private static string WhDetailInsert(string kind) => "insert into " + WhTable(kind) + "Detail (TicketCode,SignID,GoodsCode,GoodsName,DictContent," + kind + "Quantity,Price,Money) ";

        /// <summary>
        /// Uses the goods' PurchasePrice as the default Price for both inbound and outbound
        /// templates.
        /// </summary>
        private string WhTemplate(string username, string password, string kind)
            => AnswerRows(username, password, "select SignID,GoodsCode,GoodsName,DictContent,'' " + kind + "Quantity,PurchasePrice Price from Goods where IsEnable='是' order by GoodsCode,SignID", null);

        private string WhList(string username, string password, string kind, string beginDate, string endDate, string TCpx)
        {
            // Only "asc" or "升序" sorts ascending; any other value, null included, sorts
            // descending.
            string order = TCpx == "asc" || TCpx == "升序" ? "asc" : "desc";
            // An empty date turns its bound off, and the end bound is compared as less than the
            // next day, so tickets added at any time on the end date are included.
            return AnswerRows(username, password, "select * from " + WhTable(kind) + " where CustomerCode=@CustomerCode and (@Begin='' or AddDate>=@Begin) and (@End='' or AddDate<date_add(@End,interval 1 day))"
                + " order by AddDate " + order + ",TicketCode " + order, new Hashtable { { "CustomerCode", _CustomerCode }, { "Begin", beginDate ?? "" }, { "End", endDate ?? "" } });
        }

        /// <summary>取单据表头到md.result；不存在、或要修改而已不是未审核时fail</summary>
        private bool WhCheck(ReturnModel md, string kind, string code, bool edit)
        {
            // Any header columns are selected, so md.result holds the full ticket row when the
            // check passes.
            DataTable dt = _CDAL.Query("select * from " + WhTable(kind) + " where TicketCode=@TicketCode", WhCode(code));
            One(md, dt, "没有找到该单据");
            // Relies on One setting md.isok to "ok" before Rows[0] is read, so the state test only
            // runs once a row has been found.
            if (md.isok == "ok" && edit && dt.Rows[0]["State"] + "" != "未审核") Fail(md, "单据" + dt.Rows[0]["State"] + "，不能修改");
            return md.isok == "ok";
        }

        private string WhHead(string username, string password, string kind, string code, bool edit) => Answer(username, password, md => WhCheck(md, kind, code, edit));

        private string WhLines(string username, string password, string kind, string code, bool edit)
        {
            return Answer(username, password, md =>
            {
                // In edit mode the state check runs first; on success WhCheck's header result is
                // replaced by the detail lines.
                if (edit && !WhCheck(md, kind, code, true)) return;
                md.result = Tools.ModelToJson(_CDAL.Query("select ID,TicketCode,SignID,GoodsCode,GoodsName,DictContent," + kind + "Quantity,Price,Money from " + WhTable(kind) + "Detail where TicketCode=@TicketCode order by ID", WhCode(code)));
            });
        }

        /// <summary>新建（code为空）或修改未审核的单据：表头取totaljson中的可填列，明细整单重写</summary>
        private string WhSave(string username, string password, string kind, string userid, string type, string code, string totaljson, string detailjson)
        {
            return Answer(username, password, md =>
            {
                // For an existing code, WhCheck fails unless the ticket exists and is still 未审核.
                if (code != "" && !WhCheck(md, kind, code, true)) return;
                Hashtable total = Tools.JsonToModel2Single<Hashtable>(totaljson ?? "") ?? new Hashtable(), head = new Hashtable();
                // Only TicketType and Note are taken from totaljson, plus ClientNo and ClientName
                // for outbound tickets; all other keys are ignored.
                foreach (string f in Split("TicketType,Note" + (kind == "In" ? "" : ",ClientNo,ClientName")))
                {
                    if (total.ContainsKey(f)) head[f] = DataHelper.ToStringNew(total[f]);
                }
                if (!string.IsNullOrEmpty(type)) head["TicketType"] = type;
                var list = new List<BathSqlModel>();
                string t = WhTable(kind);
                if (code == "")
                {
                    // A new ticket gets a code with prefix RK for inbound or CK for outbound, and
                    // that code is the result on success.
                    code = NewTicketCode(kind == "In" ? "RK" : "CK");
                    head["TicketCode"] = code;
                    head["AddUser"] = userid;
                    head["CustomerCode"] = _CustomerCode;
                    list.Add(_CDAL.CommonInsert_ReturnBathSql(t, head, ""));
                    // AddUserName is looked up from SysUser after the insert, and an unknown user
                    // leaves it as an empty string.
                    list.Add(new BathSqlModel { Sql = "update " + t + " set AddUserName=ifnull((select TrueName from SysUser where UserID=@UserID),'') where TicketCode=@TicketCode", Pars = new Hashtable { { "UserID", userid }, { "TicketCode", code } } });
                }
                else if (head.Count > 0)
                {
                    // The update also requires State 未审核 in its where clause, and it is skipped
                    // when no header field was supplied.
                    list.Add(_CDAL.CommonUpdate_ReturnBathSql(t, head, new Hashtable { { "TicketCode", code }, { "State", "未审核" } }, ""));
                }
                // Existing lines are all deleted and rebuilt from detailjson, so lines left out of
                // the json are removed.
                list.Add(new BathSqlModel { Sql = "delete from " + t + "Detail where TicketCode=@TicketCode", Pars = WhCode(code) });
                var signs = new List<string>();
                foreach (Hashtable ht in Tools.JsonToModel2<Hashtable>(detailjson))
                {
                    decimal n = Num(ht[kind + "Quantity"]);
                    // Lines with a zero, negative or unreadable quantity are dropped rather than
                    // stored.
                    if (n <= 0) continue;
                    signs.Add(DataHelper.ToStringNew(ht["SignID"]));
                    // Goods code, name and DictContent come from the Goods row, while quantity and
                    // price come from the json; for example 2 at price 5 stores Money 10.
                    list.Add(new BathSqlModel
                    {
                        Sql = WhDetailInsert(kind) + "select @TicketCode,SignID,GoodsCode,GoodsName,DictContent,@Num,@Price,@Num*@Price from Goods where SignID=@SignID",
                        Pars = new Hashtable { { "TicketCode", code }, { "SignID", signs.Last() }, { "Num", n }, { "Price", Num(ht["Price"]) } }
                    });
                }
                // Validation happens after the batch is built but before Tran, so a ticket with no
                // valid line or with an unknown SignID writes nothing.
                if (signs.Count == 0 || !WhGoodsExist(signs)) { Fail(md, "请填写明细数量，商品须存在"); return; }
                // The total is recalculated last, after the new lines have been inserted.
                list.Add(WhTotalSql(kind, code));
                if (Tran(md, list, "单据保存失败")) md.result = code;
            });
        }

        /// <summary>
        /// Sums the ticket's line Money into TotalMoney, giving 0 when the ticket has no lines.
        /// </summary>
        private BathSqlModel WhTotalSql(string kind, string code) => new BathSqlModel
        {
            Sql = "update " + WhTable(kind) + " set TotalMoney=(select ifnull(sum(Money),0) from " + WhTable(kind) + "Detail where TicketCode=@TicketCode) where TicketCode=@TicketCode",
            Pars = WhCode(code)
        };

        /// <summary>审核或作废：只有未审核的单据可以</summary>
        private string WhAudit(string username, string password, string kind, string code, string userid, string state)
        {
            return Answer(username, password, md =>
            {
                // Rejects any target state other than 已审核 and 作废 before touching the database.
                if (state != "已审核" && state != "作废") { Fail(md, "状态只能是已审核或作废"); return; }
                // The State='未审核' condition means a second audit or a void after approval matches
                // no row and ends in the Changed message.
                Changed(md, _CDAL.Execute("update " + WhTable(kind) + " set State=@State,AuditUser=@UserID,AuditDate=now() where TicketCode=@TicketCode and State='未审核'",
                    new Hashtable { { "State", state }, { "UserID", userid }, { "TicketCode", code } }), "只有未审核的单据可以审核或作废");
            });
        }

        /// <summary>由采购单/配送单生成入库单/出库单，每张来源单只生成一次（作废的不算）</summary>
        private string WhAutoHandle(string username, string password, string kind, string UserID, string TrueName, string TikcetList, string srcName, string headSelect, string srcFrom, string lineSelect)
        {
            return Answer(username, password, md =>
            {
                // Full-width commas are treated as commas and repeated codes are removed, so
                // "P1，P2,P1" becomes P1 and P2.
                var codes = Split((TikcetList ?? "").Replace('，', ',')).Distinct().ToList();
                if (codes.Count == 0) { Fail(md, "请选择单据"); return; }
                var list = new List<BathSqlModel>();
                var made = new List<string>();
                string t = WhTable(kind);
                foreach (string src in codes)
                {
                    Hashtable pars = new Hashtable { { "Code", src } };
                    // Every source code is checked before Tran runs, so one missing or already
                    // used source fails the whole request and generates nothing.
                    if (_CDAL.Query("select 1 from " + srcFrom, pars).Rows.Count == 0) { Fail(md, "没有找到" + srcName + src); return; }
                    // A source counts as used while any non-voided ticket refers to it, so voiding
                    // the generated ticket allows it to be generated again.
                    if (_CDAL.Query("select 1 from " + t + " where SourceTicketCode=@Code and State<>'作废'", pars).Rows.Count > 0) { Fail(md, "单据" + src + "已生成过库房单据"); return; }
                    string code = NewTicketCode(kind == "In" ? "RK" : "CK");
                    pars = new Hashtable { { "Code", src }, { "TicketCode", code }, { "UserID", UserID }, { "TrueName", TrueName }, { "CustomerCode", _CustomerCode } };
                    // The caller's headSelect opens the column list and select; this line appends
                    // the user, name and customer code and the source's from clause.
                    list.Add(new BathSqlModel { Sql = "insert into " + t + " " + headSelect + ",@UserID,@TrueName,@CustomerCode from " + srcFrom, Pars = pars });
                    list.Add(new BathSqlModel { Sql = WhDetailInsert(kind) + lineSelect, Pars = pars });
                    list.Add(WhTotalSql(kind, code));
                    made.Add(code);
                }
                // On success the result is the JSON list of new ticket codes, in the same order as
                // the source codes.
                if (Tran(md, list, "生成库房单据失败")) md.result = Tools.ModelToJson(made);
            });
        }
    }
}
