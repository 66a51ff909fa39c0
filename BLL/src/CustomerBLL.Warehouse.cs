/*
 * Keeps goods that a client leaves in storage ('存货' tickets) and takes back out ('取货' tickets), in
 * ClientStockTicket with lines in ClientStockTicketDetail. It lists, voids and edits these tickets
 * and works out what is still held. ClientStockOrder turns the order JSON into the parameter table
 * the queries share. ClientStock nets stored minus picked quantities per goods. ClientStockSave
 * checks and writes a new or edited ticket as one transaction. Only pick tickets still in State
 * '正常' can be edited, and every pick is checked against the held balance without the ticket being
 * edited.
 */
using MySqlDAL;
using MySqlDAL.CommonModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        /// <summary>
        /// New storage and new pick tickets share ClientStockSave and differ only in the type
        /// string. With update=false a fresh ticket code is made.
        /// </summary>
        public string Post_ClientStockGoods_Insert(string username, string password, string OrderJson, string GoodsJson) => ClientStockSave(username, password, "存货", OrderJson, GoodsJson, false);

        public string Post_ClientPickUpGoods_Insert(string username, string password, string OrderJson, string GoodsJson) => ClientStockSave(username, password, "取货", OrderJson, GoodsJson, false);

        public string Get_ClientStockGoodsList(string username, string password, string OrderJson)
        {
            // Only ClientNo from the order JSON is used. The empty except code leaves every normal
            // ticket in the balance.
            return Answer(username, password, md => md.result = Tools.ModelToJson(ClientStock(ClientStockOrder(OrderJson)["ClientNo"], "")));
        }

        public string Get_ClientStockOrderList(string username, string password, string InOrOut, string ClinetNo, string SkipSize, string PageSize)
        {
            return Answer(username, password, md =>
            {
                // SkipSize and PageSize are converted to ints for the limit clause, and OrderType
                // picks storage or pick tickets. Rows come newest first.
                md.result = Tools.ModelToJson(_CDAL.Query("select * from ClientStockTicket where ClientNo=@ClientNo and OrderType=@OrderType order by AddDate desc,SysTicketCode desc limit @Skip,@Size",
                    new Hashtable { { "ClientNo", ClinetNo }, { "OrderType", InOrOut }, { "Skip", DataHelper.ToInt(SkipSize) }, { "Size", DataHelper.ToInt(PageSize) } }));
            });
        }

        public string Post_ClientStockGoodsList_StateUpdate(string username, string password, string OrderJson)
        {
            // The ticket is voided only while it is '正常' and belongs to the ClientNo in the JSON.
            // A voided ticket or another client's ticket changes no row, and Changed gets zero.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update ClientStockTicket set State='作废' where SysTicketCode=@SysTicketCode and ClientNo=@ClientNo and State='正常'",
                ClientStockOrder(OrderJson)), "没有找到该单据或已作废"));
        }

        public string Post_ClientStockByTicketCode(string username, string password, string SysTicketCode, string ClientNo, string OrderType)
        {
            return Answer(username, password, md =>
            {
                // Joining the ticket head makes ClientNo and OrderType act as checks. A code
                // belonging to another client or another type returns no lines.
                md.result = Tools.ModelToJson(_CDAL.Query("select d.ID,d.SysTicketCode,d.SignID,d.GoodsCode,d.GoodsName,d.DictContent,d.Quantity from ClientStockTicketDetail d join ClientStockTicket t on t.SysTicketCode=d.SysTicketCode"
                    + " where t.SysTicketCode=@Code and t.ClientNo=@ClientNo and t.OrderType=@OrderType order by d.ID",
                    new Hashtable { { "Code", SysTicketCode }, { "ClientNo", ClientNo }, { "OrderType", OrderType } }));
            });
        }

        public string Get_ClientPickOutUpdateInfo(string username, string password, string SysTicketCode, string ClientNo)
        {
            return Answer(username, password, md =>
            {
                Hashtable pars = new Hashtable { { "SysTicketCode", SysTicketCode }, { "ClientNo", ClientNo } };
                // ClientPickSql admits only this client's pick ticket that is still '正常'. Without
                // a row the call fails before the other queries run.
                DataTable head = _CDAL.Query("select *" + ClientPickSql, pars);
                if (head.Rows.Count == 0) { Fail(md, "没有找到可修改的取货单"); return; }
                // The reply holds the head row, the current lines and the client's held stock. The
                // stock is computed without this ticket, so the quantities it already takes show
                // as available while it is edited.
                md.result = Tools.ModelToJson(new Dictionary<string, object>
                {
                    { "Order", Row(head.Rows[0]) },
                    { "Goods", _CDAL.Query("select SignID,GoodsCode,GoodsName,DictContent,Quantity from ClientStockTicketDetail where SysTicketCode=@SysTicketCode order by ID", pars) },
                    { "Stock", ClientStock(ClientNo, SysTicketCode) }
                });
            });
        }

        /// <summary>
        /// Editing reuses ClientStockSave with update=true, which keeps the existing SysTicketCode
        /// and rewrites the note and all lines.
        /// </summary>
        public string Post_ClientPickOutInfoUpdate(string username, string password, string OrderJson, string GoodsJson) => ClientStockSave(username, password, "取货", OrderJson, GoodsJson, true);

        /// <summary>可修改的取货单</summary>
        private const string ClientPickSql = " from ClientStockTicket where SysTicketCode=@SysTicketCode and ClientNo=@ClientNo and OrderType='取货' and State='正常'";

        /// <summary>
        /// A null json is parsed as an empty string. The result is cut down through Pick to
        /// ClientNo, SysTicketCode, Note and AddUser, the names the stock SQL uses as parameters.
        /// </summary>
        private static Hashtable ClientStockOrder(string json) => Pick(Tools.JsonToModel2Single<Hashtable>(json ?? ""), "ClientNo", "SysTicketCode", "Note", "AddUser");

        /// <summary>商家寄存的货物：正常的存货减取货，按商品规格；except为不计入的单据</summary>
        private DataTable ClientStock(object ClientNo, string except)
        {
            // Each '存货' line adds and each '取货' line subtracts, over the client's normal tickets
            // other than @Except. Groups whose net is not above zero are dropped. Example: stored
            // 10 and 5 of one goods and picked 12 leaves 3; picked 15 leaves 0, and the goods
            // drops out of the list.
            return _CDAL.Query("select d.SignID,d.GoodsCode,d.GoodsName,d.DictContent,sum(if(t.OrderType='存货',d.Quantity,-d.Quantity)) Quantity from ClientStockTicket t"
                + " join ClientStockTicketDetail d on d.SysTicketCode=t.SysTicketCode where t.ClientNo=@ClientNo and t.State='正常' and t.SysTicketCode<>@Except"
                + " group by d.SignID,d.GoodsCode,d.GoodsName,d.DictContent having Quantity>0 order by d.GoodsCode,d.SignID",
                new Hashtable { { "ClientNo", ClientNo }, { "Except", except } });
        }

        /// <summary>存货、取货录入或取货修改；取货不得超过寄存数量</summary>
        private string ClientStockSave(string username, string password, string type, string OrderJson, string GoodsJson, bool update)
        {
            return Answer(username, password, md =>
            {
                Hashtable order = ClientStockOrder(OrderJson);
                // A new ticket starts with an empty code. That also means no ticket is left out of
                // the stock balance below.
                string code = update ? order["SysTicketCode"] + "" : "";
                // An update needs an editable pick ticket matching both SysTicketCode and
                // ClientNo, and an insert needs the client to exist. Either miss fails before
                // anything is written.
                if (_CDAL.Query(update ? "select 1" + ClientPickSql : "select 1 from ClientInfo where ClientNo=@ClientNo", order).Rows.Count == 0) { Fail(md, update ? "没有找到可修改的取货单" : "没有找到该商家"); return; }
                // Goods lines are merged by SignID and their quantities summed, then totals not
                // above zero are removed. Example: A×2, A×3 and B×0 become one line, A×5.
                var goods = Tools.JsonToModel2<Hashtable>(GoodsJson).GroupBy(x => DataHelper.ToStringNew(x["SignID"]))
                    .Select(g => new { SignID = g.Key, Quantity = g.Sum(x => Num(x["Quantity"])) }).Where(x => x.Quantity > 0).ToList();
                // An empty merged list, or a SignID list that WhGoodsExist rejects, fails the
                // whole save.
                if (goods.Count == 0 || !MysqlBLL.WhGoodsExist(goods.Select(x => x.SignID).ToList())) { Fail(md, "请填写货物数量，商品须存在"); return; }
                if (type == "取货")
                {
                    // Held balance per SignID, computed without the ticket being edited, so that
                    // ticket's old quantities count as available again.
                    var has = ClientStock(order["ClientNo"], code).AsEnumerable().ToDictionary(r => DataHelper.ToStringNew(r["SignID"]), r => Num(r["Quantity"]));
                    // The first goods that is not held, or is held in a smaller amount than
                    // requested, stops the save and is named in the message. Example: 3 held and 4
                    // requested fails.
                    var over = goods.FirstOrDefault(x => !has.ContainsKey(x.SignID) || has[x.SignID] < x.Quantity);
                    if (over != null) { Fail(md, "取货数量超过寄存数量：" + over.SignID); return; }
                }
                // Update path: set the note, then delete every existing line. The inserts below
                // rewrite all lines from the merged goods.
                string sql = "update ClientStockTicket set Note=@Note where SysTicketCode=@SysTicketCode; delete from ClientStockTicketDetail where SysTicketCode=@SysTicketCode";
                if (!update)
                {
                    // A new ticket gets a fresh code with prefix CH for storage or QH for pick.
                    // The code goes into both the parameter table and code, so head and lines
                    // carry the same value.
                    order["SysTicketCode"] = code = NewTicketCode(type == "存货" ? "CH" : "QH");
                    order["OrderType"] = type;
                    // The head insert copies ClientNo and ClientName from ClientInfo, whose row
                    // was confirmed above.
                    sql = "insert into ClientStockTicket (SysTicketCode,OrderType,ClientNo,ClientName,Note,AddUser) select @SysTicketCode,@OrderType,ClientNo,ClientName,@Note,@AddUser from ClientInfo where ClientNo=@ClientNo";
                }
                // The head statement must come first. On update its delete has to run before the
                // line inserts, and on insert the head exists before its lines.
                var list = new List<BathSqlModel> { new BathSqlModel { Sql = sql, Pars = order } };
                foreach (var g in goods)
                {
                    // Each line copies GoodsCode, GoodsName and DictContent from Goods by SignID,
                    // with the merged quantity.
                    list.Add(new BathSqlModel
                    {
                        Sql = "insert into ClientStockTicketDetail (SysTicketCode,SignID,GoodsCode,GoodsName,DictContent,Quantity) select @Code,SignID,GoodsCode,GoodsName,DictContent,@Quantity from Goods where SignID=@SignID",
                        Pars = new Hashtable { { "Code", code }, { "SignID", g.SignID }, { "Quantity", g.Quantity } }
                    });
                }
                // The ticket code is returned only when the whole batch succeeded.
                if (Tran(md, list, "保存失败")) md.result = code;
            });
        }
    }
}
