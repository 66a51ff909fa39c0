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
        public string Get_InTrueTicketDetail(string username, string password, string userid)
        {
            return WhTemplate(username, password, "In");
        }

        public string Post_WarehouseInTrueTicket_Insert(string username, string password, string userid, string totaljson, string detailjson)
        {
            return WhSave(username, password, "In", userid, "", "", totaljson, detailjson);
        }

        public string Get_WarehouseInTrueTicket_List(string username, string password, string userid, string beginDate, string endDate, string TCpx)
        {
            return WhList(username, password, "In", beginDate, endDate, TCpx);
        }

        public string Get_WarehouseInTrueTicket_ByTicketCode(string username, string password, string ticketcode)
        {
            return WhHead(username, password, "In", ticketcode, false);
        }

        public string Get_WarehouseInTrueTicketDetail_ByTicketCode(string username, string password, string ticketcode)
        {
            return WhLines(username, password, "In", ticketcode, false);
        }

        public string Post_WarehouseInTrueTicket_UpdateState(string username, string password, string ticketcode, string state)
        {
            return WhAudit(username, password, "In", ticketcode, "", state);
        }

        public string Get_OutTrueTicketDetail(string username, string password, string userid)
        {
            return WhTemplate(username, password, "Out");
        }

        public string Post_WarehouseOutTrueTicket_Insert(string username, string password, string userid, string totaljson, string detailjson)
        {
            return WhSave(username, password, "Out", userid, "", "", totaljson, detailjson);
        }

        public string Get_WarehouseOutTrueTicket_List(string username, string password, string userid, string beginDate, string endDate, string TCpx)
        {
            return WhList(username, password, "Out", beginDate, endDate, TCpx);
        }

        public string Get_WarehouseOutTrueTicket_ByTicketCode(string username, string password, string ticketcode)
        {
            return WhHead(username, password, "Out", ticketcode, false);
        }

        public string Get_WarehouseOutTrueTicketDetail_ByTicketCode(string username, string password, string ticketcode)
        {
            return WhLines(username, password, "Out", ticketcode, false);
        }

        public string Post_WareHouseOutTrueTicket_UpdateState(string username, string password, string ticketcode, string userid, string Auditor1Result)
        {
            return WhAudit(username, password, "Out", ticketcode, userid, Auditor1Result);
        }

        public string Get_InventoryView_Query_xcx(string username, string password, string json)
        {
            return Answer(username, password, md =>
            {
                Hashtable pars = new Hashtable();
                md.result = Tools.ModelToJson(_CDAL.Query("select * from (" + WhStockSql + ") s" + WhStockWhere(json, pars, false) + " order by s.GoodsCode,s.SignID", pars));
            });
        }

        public string Get_InTrueTicket_OrderUpdate(string username, string password, string ticketcode)
        {
            return WhHead(username, password, "In", ticketcode, true);
        }

        public string Get_InTrueTicketDetail_OrderUpdate(string username, string password, string ticketcode)
        {
            return WhLines(username, password, "In", ticketcode, true);
        }

        public string Post_WarehouseInTrueTicket_OrderUpdate(string username, string password, string userid, string type, string ticketcode, string totaljson, string detailjson)
        {
            return WhSave(username, password, "In", userid, type, ticketcode, totaljson, detailjson);
        }

        public string Get_OutTrueTicket_OrderUpdate(string username, string password, string ticketcode)
        {
            return WhHead(username, password, "Out", ticketcode, true);
        }

        public string Get_OutTrueTicketDetail_OrderUpdate(string username, string password, string ticketcode)
        {
            return WhLines(username, password, "Out", ticketcode, true);
        }

        public string Post_WarehouseOutTrueTicket_OrderUpdate(string username, string password, string userid, string ticketcode, string totaljson, string detailjson)
        {
            return WhSave(username, password, "Out", userid, "", ticketcode, totaljson, detailjson);
        }

        public string PurchaseTicketAutoHandleToInTicket(string username, string password, string UserID, string TrueName, string TikcetList)
        {
            return WhAutoHandle(username, password, "In", UserID, TrueName, TikcetList, "采购单",
                "(TicketCode,TicketType,SourceTicketCode,AddUser,AddUserName,CustomerCode) select @TicketCode,'采购入库',TicketCode",
                "PurchaseTicket where TicketCode=@Code",
                "select @TicketCode,SignID,GoodsCode,GoodsName,DictContent,BuyQuantity,ifnull(Price,0),BuyQuantity*ifnull(Price,0) from PurchaseDetail where TicketCode=@Code and BuyQuantity>0");
        }

        public string PsTicketAutoHandleToOutTicket(string username, string password, string UserID, string TrueName, string TikcetList)
        {
            return WhAutoHandle(username, password, "Out", UserID, TrueName, TikcetList, "已送达的配送单",
                "(TicketCode,TicketType,SourceTicketCode,ClientNo,ClientName,AddUser,AddUserName,CustomerCode) select @TicketCode,'配送出库',TicketCode,ClientNo,ClientName",
                "WarehouseOutTicket where TicketCode=@Code and State='已送达'",
                "select @TicketCode,SignID,GoodsCode,GoodsName,DictContent,TrueQuantity,Price,TrueQuantity*Price from WarehouseOutTicketDetail where TicketCode=@Code and TrueQuantity>0");
        }

        public string Get_StockTaskingList(string username, string password, string Userid)
        {
            return Answer(username, password, md =>
            {
                md.result = Tools.ModelToJson(_CDAL.Query("select * from StockTaking where State='盘点中' and CustomerCode=@CustomerCode order by AddDate desc,TicketCode desc",
                    new Hashtable { { "CustomerCode", _CustomerCode } }));
            });
        }

        public string Get_StockTasking(string username, string password, string Userid, string Type, string TicketCode)
        {
            return Answer(username, password, md =>
            {
                string col = WhCountColumn(Type);
                if (col == null) { md.isok = "fail"; md.msg = "盘点类型应为初盘或复盘"; return; }
                md.result = Tools.ModelToJson(_CDAL.Query("select d.ID,d.TicketCode,s.SignID,s.GoodsCode,s.GoodsName,s.DictContent,s.StockQuantity BookQuantity,d.FirstNum,d.ReviewNum,d." + col + "Num Num from StockTakingDetail d join ("
                    + WhStockSql + ") s on s.SignID=d.SignID where d.TicketCode=@TicketCode order by d.ID", new Hashtable { { "TicketCode", TicketCode } }));
            });
        }

        public string Post_StockTasking(string username, string password, string ID, string Type, string Num, string Opuser)
        {
            return Answer(username, password, md =>
            {
                string col = WhCountColumn(Type);
                decimal num;
                if (col == null || !decimal.TryParse(Num, out num) || num < 0) { md.isok = "fail"; md.msg = "盘点类型或数量有误"; return; }
                int n = _CDAL.Execute("update StockTakingDetail d join StockTaking t on t.TicketCode=d.TicketCode set d." + col + "Num=@Num,d." + col + "User=@Opuser where d.ID=@ID and t.State='盘点中'",
                    new Hashtable { { "Num", num }, { "Opuser", Opuser }, { "ID", ID } });
                if (n == 0) { md.isok = "fail"; md.msg = "盘点明细不存在或盘点单已复核"; }
            });
        }

        public string Post_StockTasking_All(string username, string password, string Type, string Opuser, string TicketCode)
        {
            return Answer(username, password, md =>
            {
                Hashtable pars = new Hashtable { { "TicketCode", TicketCode }, { "Opuser", Opuser } };
                if (Type != "复盘" || _CDAL.Query("select 1 from StockTaking where TicketCode=@TicketCode and State='盘点中'", pars).Rows.Count == 0)
                {
                    md.isok = "fail"; md.msg = "只有盘点中的单据可以整单复核"; return;
                }
                var list = new List<BathSqlModel>
                {
                    new BathSqlModel { Sql = "update StockTakingDetail set ReviewNum=ifnull(ReviewNum,FirstNum),ReviewUser=if(ReviewUser='',@Opuser,ReviewUser) where TicketCode=@TicketCode", Pars = pars },
                    new BathSqlModel { Sql = "update StockTaking set State='已复核',ReviewUser=@Opuser,ReviewDate=now() where TicketCode=@TicketCode", Pars = pars }
                };
                if (!_CDAL.CommonTranBathSqlPar(list)) { md.isok = "fail"; md.msg = "盘点复核失败"; }
            });
        }

        public string GoodsLocationGetList(string username, string password, string json)
        {
            return Answer(username, password, md =>
            {
                Hashtable q = Tools.JsonToModel2Single<Hashtable>(json ?? "") ?? new Hashtable();
                md.result = Tools.ModelToJson(_CDAL.Query("select gl.GoodsID,g.GoodsCode,g.GoodsName,g.DictContent,l.ID StoreHouseLocationID,l.StoreHouseName,l.LocationName from GoodsLocation gl"
                    + " join Goods g on g.SignID=gl.GoodsID join StoreHouseLocation l on l.ID=gl.StoreHouseLocationID"
                    + " where (@GoodsName='' or g.GoodsName like concat('%',@GoodsName,'%')) and (@Loc='' or l.ID=@Loc) order by g.GoodsCode,g.SignID,l.ID",
                    new Hashtable { { "GoodsName", DataHelper.ToStringNew(q["GoodsName"]) }, { "Loc", DataHelper.ToStringNew(q["StoreHouseLocationID"]) } }));
            });
        }

        public string GoodsLocationAdd(string username, string password, string GoodsID, string StoreHouseLocationID, string TrueName)
        {
            return Answer(username, password, md =>
            {
                Hashtable pars = new Hashtable { { "GoodsID", GoodsID }, { "Loc", StoreHouseLocationID }, { "AddUser", TrueName } };
                if (_CDAL.Query("select 1 from GoodsLocation where GoodsID=@GoodsID and StoreHouseLocationID=@Loc", pars).Rows.Count > 0)
                {
                    md.isok = "fail"; md.msg = "该商品已关联此库位"; return;
                }
                if (_CDAL.Execute("insert into GoodsLocation (GoodsID,StoreHouseLocationID,AddUser) select g.SignID,l.ID,@AddUser from Goods g join StoreHouseLocation l where g.SignID=@GoodsID and l.ID=@Loc", pars) == 0)
                {
                    md.isok = "fail"; md.msg = "商品或库位不存在";
                }
            });
        }

        public string GoodsLocationDel(string username, string password, string GoodsID, string StoreHouseLocationID, string TrueName)
        {
            return Answer(username, password, md =>
            {
                if (_CDAL.Execute("delete from GoodsLocation where GoodsID=@GoodsID and StoreHouseLocationID=@Loc", new Hashtable { { "GoodsID", GoodsID }, { "Loc", StoreHouseLocationID } }) == 0)
                {
                    md.isok = "fail"; md.msg = "该商品没有关联此库位";
                }
            });
        }

        public string StoreHouseLocationGetList(string username, string password)
        {
            return Answer(username, password, md =>
            {
                md.result = Tools.ModelToJson(_CDAL.Query("select ID,StoreHouseName,LocationName from StoreHouseLocation where CustomerCode=@CustomerCode order by ID",
                    new Hashtable { { "CustomerCode", _CustomerCode } }));
            });
        }

        public string Get_InventoryViewStore(string username, string password, string json)
        {
            return Answer(username, password, md =>
            {
                Hashtable pars = new Hashtable();
                md.result = Tools.ModelToJson(_CDAL.Query("select l.ID StoreHouseLocationID,l.StoreHouseName,l.LocationName,s.* from StoreHouseLocation l join GoodsLocation gl on gl.StoreHouseLocationID=l.ID join ("
                    + WhStockSql + ") s on s.SignID=gl.GoodsID" + WhStockWhere(json, pars, true) + " order by l.ID,s.GoodsCode,s.SignID", pars));
            });
        }

        /// <summary>每个商品规格的库存：已审核入库减已审核出库</summary>
        private const string WhStockSql = "select g.SignID,g.GoodsCode,g.GoodsName,g.DictContent,g.ParentCagegoryName,ifnull(i.Qty,0) InQuantity,ifnull(o.Qty,0) OutQuantity,ifnull(i.Qty,0)-ifnull(o.Qty,0) StockQuantity from Goods g"
            + " left join (select d.SignID,sum(d.InQuantity) Qty from WarehouseInTrueTicketDetail d join WarehouseInTrueTicket t on t.TicketCode=d.TicketCode where t.State='已审核' group by d.SignID) i on i.SignID=g.SignID"
            + " left join (select d.SignID,sum(d.OutQuantity) Qty from WarehouseOutTrueTicketDetail d join WarehouseOutTrueTicket t on t.TicketCode=d.TicketCode where t.State='已审核' group by d.SignID) o on o.SignID=g.SignID";

        /// <summary>库存查询条件：商品名称（模糊）、一级类名称、库位</summary>
        private static string WhStockWhere(string json, Hashtable pars, bool store)
        {
            Hashtable q = Tools.JsonToModel2Single<Hashtable>(json ?? "") ?? new Hashtable();
            pars["GoodsName"] = DataHelper.ToStringNew(q["GoodsName"]);
            pars["Category"] = DataHelper.ToStringNew(q["ParentCagegoryName"]);
            string where = " where (@GoodsName='' or s.GoodsName like concat('%',@GoodsName,'%')) and (@Category='' or s.ParentCagegoryName=@Category)";
            if (store && DataHelper.ToStringNew(q["StoreHouseLocationID"]) != "")
            {
                pars["Loc"] = DataHelper.ToStringNew(q["StoreHouseLocationID"]);
                where += " and l.ID=@Loc";
            }
            return where;
        }

        private static string WhCountColumn(string Type)
        {
            return Type == "初盘" ? "First" : Type == "复盘" ? "Review" : null;
        }

        /// <summary>所列商品规格是否都存在</summary>
        internal static bool WhGoodsExist(List<string> signs)
        {
            return DataHelper.ToInt(new CommonDAL().Query("select count(*) n from Goods where find_in_set(SignID,@List)", new Hashtable { { "List", string.Join(",", signs) } }).Rows[0]["n"]) == signs.Distinct().Count();
        }

        internal static decimal WhNum(object o)
        {
            decimal d;
            return decimal.TryParse(DataHelper.ToStringNew(o), out d) ? d : 0;
        }

        /// <summary>单据表名：WarehouseInTrueTicket / WarehouseOutTrueTicket，明细表名再加Detail</summary>
        private static string WhTable(string kind)
        {
            return "Warehouse" + kind + "TrueTicket";
        }

        private string WhTemplate(string username, string password, string kind)
        {
            return Answer(username, password, md =>
            {
                md.result = Tools.ModelToJson(_CDAL.Query("select SignID,GoodsCode,GoodsName,DictContent,'' " + kind + "Quantity,PurchasePrice Price from Goods where IsEnable='是' order by GoodsCode,SignID", null));
            });
        }

        private string WhList(string username, string password, string kind, string beginDate, string endDate, string TCpx)
        {
            return Answer(username, password, md =>
            {
                string order = TCpx == "asc" || TCpx == "升序" ? "asc" : "desc";
                md.result = Tools.ModelToJson(_CDAL.Query("select * from " + WhTable(kind) + " where CustomerCode=@CustomerCode and (@Begin='' or AddDate>=@Begin) and (@End='' or AddDate<date_add(@End,interval 1 day))"
                    + " order by AddDate " + order + ",TicketCode " + order,
                    new Hashtable { { "CustomerCode", _CustomerCode }, { "Begin", beginDate ?? "" }, { "End", endDate ?? "" } }));
            });
        }

        /// <summary>单据状态；没有该单据为空</summary>
        private string WhState(string kind, string code)
        {
            DataTable dt = _CDAL.Query("select State from " + WhTable(kind) + " where TicketCode=@TicketCode", new Hashtable { { "TicketCode", code } });
            return dt.Rows.Count > 0 ? DataHelper.ToStringNew(dt.Rows[0]["State"]) : "";
        }

        /// <summary>取单据或修改前检查：不存在、或要修改而已不是未审核时写入失败信息</summary>
        private bool WhCheck(ReturnModel md, string kind, string code, bool edit)
        {
            string state = WhState(kind, code);
            if (state == "") { md.isok = "fail"; md.msg = "没有找到该单据"; }
            else if (edit && state != "未审核") { md.isok = "fail"; md.msg = "单据" + state + "，不能修改"; }
            return md.isok == "ok";
        }

        private string WhHead(string username, string password, string kind, string code, bool edit)
        {
            return Answer(username, password, md =>
            {
                if (!WhCheck(md, kind, code, edit)) return;
                DataTable dt = _CDAL.Query("select * from " + WhTable(kind) + " where TicketCode=@TicketCode", new Hashtable { { "TicketCode", code } });
                md.result = Tools.ModelToJson(dt.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => dt.Rows[0][c]));
            });
        }

        private string WhLines(string username, string password, string kind, string code, bool edit)
        {
            return Answer(username, password, md =>
            {
                if (edit && !WhCheck(md, kind, code, true)) return;
                md.result = Tools.ModelToJson(_CDAL.Query("select ID,TicketCode,SignID,GoodsCode,GoodsName,DictContent," + kind + "Quantity,Price,Money from " + WhTable(kind) + "Detail where TicketCode=@TicketCode order by ID",
                    new Hashtable { { "TicketCode", code } }));
            });
        }

        /// <summary>新建（code为空）或修改未审核的单据：表头取totaljson中的可填列，明细整单重写</summary>
        private string WhSave(string username, string password, string kind, string userid, string type, string code, string totaljson, string detailjson)
        {
            return Answer(username, password, md =>
            {
                if (code != "" && !WhCheck(md, kind, code, true)) return;
                Hashtable total = Tools.JsonToModel2Single<Hashtable>(totaljson ?? "") ?? new Hashtable();
                Hashtable head = new Hashtable();
                foreach (string f in kind == "In" ? new[] { "TicketType", "Note" } : new[] { "TicketType", "Note", "ClientNo", "ClientName" })
                {
                    if (total.ContainsKey(f)) head[f] = DataHelper.ToStringNew(total[f]);
                }
                if (!string.IsNullOrEmpty(type)) head["TicketType"] = type;
                var list = new List<BathSqlModel>();
                if (code == "")
                {
                    code = NewTicketCode(kind == "In" ? "RK" : "CK");
                    head["TicketCode"] = code;
                    head["AddUser"] = userid;
                    head["CustomerCode"] = _CustomerCode;
                    list.Add(_CDAL.CommonInsert_ReturnBathSql(WhTable(kind), head, ""));
                    list.Add(new BathSqlModel { Sql = "update " + WhTable(kind) + " set AddUserName=ifnull((select TrueName from SysUser where UserID=@UserID),'') where TicketCode=@TicketCode", Pars = new Hashtable { { "UserID", userid }, { "TicketCode", code } } });
                }
                else if (head.Count > 0)
                {
                    list.Add(_CDAL.CommonUpdate_ReturnBathSql(WhTable(kind), head, new Hashtable { { "TicketCode", code }, { "State", "未审核" } }, ""));
                }
                string t = WhTable(kind) + "Detail", q = kind + "Quantity";
                list.Add(new BathSqlModel { Sql = "delete from " + t + " where TicketCode=@TicketCode", Pars = new Hashtable { { "TicketCode", code } } });
                var signs = new List<string>();
                foreach (Hashtable ht in Tools.JsonToModel2<Hashtable>(detailjson))
                {
                    decimal n = WhNum(ht[q]), p = WhNum(ht["Price"]);
                    if (n <= 0) continue;
                    signs.Add(DataHelper.ToStringNew(ht["SignID"]));
                    list.Add(new BathSqlModel
                    {
                        Sql = "insert into " + t + " (TicketCode,SignID,GoodsCode,GoodsName,DictContent," + q + ",Price,Money) select @TicketCode,SignID,GoodsCode,GoodsName,DictContent,@Num,@Price,@Num*@Price from Goods where SignID=@SignID",
                        Pars = new Hashtable { { "TicketCode", code }, { "SignID", DataHelper.ToStringNew(ht["SignID"]) }, { "Num", n }, { "Price", p } }
                    });
                }
                if (signs.Count == 0 || !WhGoodsExist(signs)) { md.isok = "fail"; md.msg = "请填写明细数量，商品须存在"; return; }
                list.Add(WhTotalSql(kind, code));
                if (!_CDAL.CommonTranBathSqlPar(list)) { md.isok = "fail"; md.msg = "单据保存失败"; return; }
                md.result = code;
            });
        }

        private BathSqlModel WhTotalSql(string kind, string code)
        {
            return new BathSqlModel
            {
                Sql = "update " + WhTable(kind) + " set TotalMoney=(select ifnull(sum(Money),0) from " + WhTable(kind) + "Detail where TicketCode=@TicketCode) where TicketCode=@TicketCode",
                Pars = new Hashtable { { "TicketCode", code } }
            };
        }

        /// <summary>审核或作废：只有未审核的单据可以</summary>
        private string WhAudit(string username, string password, string kind, string code, string userid, string state)
        {
            return Answer(username, password, md =>
            {
                if (state != "已审核" && state != "作废") { md.isok = "fail"; md.msg = "状态只能是已审核或作废"; return; }
                if (_CDAL.Execute("update " + WhTable(kind) + " set State=@State,AuditUser=@UserID,AuditDate=now() where TicketCode=@TicketCode and State='未审核'",
                    new Hashtable { { "State", state }, { "UserID", userid }, { "TicketCode", code } }) == 0)
                {
                    md.isok = "fail"; md.msg = "只有未审核的单据可以审核或作废";
                }
            });
        }

        /// <summary>由采购单/配送单生成入库单/出库单，每张来源单只生成一次（作废的不算）</summary>
        private string WhAutoHandle(string username, string password, string kind, string UserID, string TrueName, string TikcetList, string srcName, string headSelect, string srcFrom, string lineSelect)
        {
            return Answer(username, password, md =>
            {
                var codes = (TikcetList ?? "").Split(new[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Where(x => x != "").Distinct().ToList();
                if (codes.Count == 0) { md.isok = "fail"; md.msg = "请选择单据"; return; }
                var list = new List<BathSqlModel>();
                var made = new List<string>();
                string t = WhTable(kind), q = kind + "Quantity";
                foreach (string src in codes)
                {
                    Hashtable pars = new Hashtable { { "Code", src } };
                    if (_CDAL.Query("select 1 from " + srcFrom, pars).Rows.Count == 0) { md.isok = "fail"; md.msg = "没有找到" + srcName + src; return; }
                    if (_CDAL.Query("select 1 from " + t + " where SourceTicketCode=@Code and State<>'作废'", pars).Rows.Count > 0) { md.isok = "fail"; md.msg = "单据" + src + "已生成过库房单据"; return; }
                    string code = NewTicketCode(kind == "In" ? "RK" : "CK");
                    pars = new Hashtable { { "Code", src }, { "TicketCode", code }, { "UserID", UserID }, { "TrueName", TrueName }, { "CustomerCode", _CustomerCode } };
                    list.Add(new BathSqlModel { Sql = "insert into " + t + " " + headSelect + ",@UserID,@TrueName,@CustomerCode from " + srcFrom, Pars = pars });
                    list.Add(new BathSqlModel { Sql = "insert into " + t + "Detail (TicketCode,SignID,GoodsCode,GoodsName,DictContent," + q + ",Price,Money) " + lineSelect, Pars = pars });
                    list.Add(WhTotalSql(kind, code));
                    made.Add(code);
                }
                if (!_CDAL.CommonTranBathSqlPar(list)) { md.isok = "fail"; md.msg = "生成库房单据失败"; return; }
                md.result = Tools.ModelToJson(made);
            });
        }
    }
}
