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
        public string Post_ClientStockGoods_Insert(string username, string password, string OrderJson, string GoodsJson)
        {
            return ClientStockSave(username, password, "存货", OrderJson, GoodsJson, false);
        }

        public string Post_ClientPickUpGoods_Insert(string username, string password, string OrderJson, string GoodsJson)
        {
            return ClientStockSave(username, password, "取货", OrderJson, GoodsJson, false);
        }

        public string Get_ClientStockGoodsList(string username, string password, string OrderJson)
        {
            return Answer(username, password, md =>
            {
                Hashtable order = Tools.JsonToModel2Single<Hashtable>(OrderJson ?? "") ?? new Hashtable();
                md.result = Tools.ModelToJson(ClientStock(DataHelper.ToStringNew(order["ClientNo"]), ""));
            });
        }

        public string Get_ClientStockOrderList(string username, string password, string InOrOut, string ClinetNo, string SkipSize, string PageSize)
        {
            return Answer(username, password, md =>
            {
                md.result = Tools.ModelToJson(_CDAL.Query("select * from ClientStockTicket where ClientNo=@ClientNo and OrderType=@OrderType order by AddDate desc,SysTicketCode desc limit @Skip,@Size",
                    new Hashtable { { "ClientNo", ClinetNo }, { "OrderType", InOrOut }, { "Skip", DataHelper.ToInt(SkipSize) }, { "Size", DataHelper.ToInt(PageSize) } }));
            });
        }

        public string Post_ClientStockGoodsList_StateUpdate(string username, string password, string OrderJson)
        {
            return Answer(username, password, md =>
            {
                Hashtable order = Tools.JsonToModel2Single<Hashtable>(OrderJson ?? "") ?? new Hashtable();
                if (_CDAL.Execute("update ClientStockTicket set State='作废' where SysTicketCode=@Code and ClientNo=@ClientNo and State='正常'",
                    new Hashtable { { "Code", DataHelper.ToStringNew(order["SysTicketCode"]) }, { "ClientNo", DataHelper.ToStringNew(order["ClientNo"]) } }) == 0)
                {
                    md.isok = "fail"; md.msg = "没有找到该单据或已作废";
                }
            });
        }

        public string Post_ClientStockByTicketCode(string username, string password, string SysTicketCode, string ClientNo, string OrderType)
        {
            return Answer(username, password, md =>
            {
                md.result = Tools.ModelToJson(_CDAL.Query("select d.ID,d.SysTicketCode,d.SignID,d.GoodsCode,d.GoodsName,d.DictContent,d.Quantity from ClientStockTicketDetail d join ClientStockTicket t on t.SysTicketCode=d.SysTicketCode"
                    + " where t.SysTicketCode=@Code and t.ClientNo=@ClientNo and t.OrderType=@OrderType order by d.ID",
                    new Hashtable { { "Code", SysTicketCode }, { "ClientNo", ClientNo }, { "OrderType", OrderType } }));
            });
        }

        public string Get_ClientPickOutUpdateInfo(string username, string password, string SysTicketCode, string ClientNo)
        {
            return Answer(username, password, md =>
            {
                Hashtable pars = new Hashtable { { "Code", SysTicketCode }, { "ClientNo", ClientNo } };
                DataTable head = _CDAL.Query("select * from ClientStockTicket where SysTicketCode=@Code and ClientNo=@ClientNo and OrderType='取货' and State='正常'", pars);
                if (head.Rows.Count == 0) { md.isok = "fail"; md.msg = "没有找到可修改的取货单"; return; }
                md.result = Tools.ModelToJson(new Dictionary<string, object>
                {
                    { "Order", head.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => head.Rows[0][c]) },
                    { "Goods", _CDAL.Query("select SignID,GoodsCode,GoodsName,DictContent,Quantity from ClientStockTicketDetail where SysTicketCode=@Code order by ID", pars) },
                    { "Stock", ClientStock(ClientNo, SysTicketCode) }
                });
            });
        }

        public string Post_ClientPickOutInfoUpdate(string username, string password, string OrderJson, string GoodsJson)
        {
            return ClientStockSave(username, password, "取货", OrderJson, GoodsJson, true);
        }

        /// <summary>商家寄存的货物：正常的存货减取货，按商品规格；except为不计入的单据</summary>
        private DataTable ClientStock(string ClientNo, string except)
        {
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
                Hashtable order = Tools.JsonToModel2Single<Hashtable>(OrderJson ?? "") ?? new Hashtable();
                string client = DataHelper.ToStringNew(order["ClientNo"]), code = DataHelper.ToStringNew(order["SysTicketCode"]), note = DataHelper.ToStringNew(order["Note"]);
                Hashtable pars = new Hashtable { { "ClientNo", client }, { "Code", code } };
                string sql = update ? "select 1 from ClientStockTicket where SysTicketCode=@Code and ClientNo=@ClientNo and OrderType='取货' and State='正常'" : "select 1 from ClientInfo where ClientNo=@ClientNo";
                if (_CDAL.Query(sql, pars).Rows.Count == 0) { md.isok = "fail"; md.msg = update ? "没有找到可修改的取货单" : "没有找到该商家"; return; }
                var goods = Tools.JsonToModel2<Hashtable>(GoodsJson).GroupBy(x => DataHelper.ToStringNew(x["SignID"]))
                    .Select(g => new { SignID = g.Key, Quantity = g.Sum(x => MysqlBLL.WhNum(x["Quantity"])) }).Where(x => x.Quantity > 0).ToList();
                if (goods.Count == 0 || !MysqlBLL.WhGoodsExist(goods.Select(x => x.SignID).ToList())) { md.isok = "fail"; md.msg = "请填写货物数量，商品须存在"; return; }
                if (type == "取货")
                {
                    var has = ClientStock(client, update ? code : "").AsEnumerable().ToDictionary(r => DataHelper.ToStringNew(r["SignID"]), r => MysqlBLL.WhNum(r["Quantity"]));
                    var over = goods.FirstOrDefault(x => !has.ContainsKey(x.SignID) || has[x.SignID] < x.Quantity);
                    if (over != null) { md.isok = "fail"; md.msg = "取货数量超过寄存数量：" + over.SignID; return; }
                }
                var list = new List<BathSqlModel>();
                if (update)
                {
                    list.Add(new BathSqlModel { Sql = "update ClientStockTicket set Note=@Note where SysTicketCode=@Code; delete from ClientStockTicketDetail where SysTicketCode=@Code", Pars = new Hashtable { { "Code", code }, { "Note", note } } });
                }
                else
                {
                    code = NewTicketCode(type == "存货" ? "CH" : "QH");
                    list.Add(new BathSqlModel
                    {
                        Sql = "insert into ClientStockTicket (SysTicketCode,OrderType,ClientNo,ClientName,Note,AddUser) select @Code,@OrderType,ClientNo,ClientName,@Note,@AddUser from ClientInfo where ClientNo=@ClientNo",
                        Pars = new Hashtable { { "Code", code }, { "OrderType", type }, { "ClientNo", client }, { "Note", note }, { "AddUser", DataHelper.ToStringNew(order["AddUser"]) } }
                    });
                }
                foreach (var g in goods)
                {
                    list.Add(new BathSqlModel
                    {
                        Sql = "insert into ClientStockTicketDetail (SysTicketCode,SignID,GoodsCode,GoodsName,DictContent,Quantity) select @Code,SignID,GoodsCode,GoodsName,DictContent,@Quantity from Goods where SignID=@SignID",
                        Pars = new Hashtable { { "Code", code }, { "SignID", g.SignID }, { "Quantity", g.Quantity } }
                    });
                }
                if (!_CDAL.CommonTranBathSqlPar(list)) { md.isok = "fail"; md.msg = "保存失败"; return; }
                md.result = code;
            });
        }
    }
}
