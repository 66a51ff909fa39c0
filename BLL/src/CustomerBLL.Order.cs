/*
 * Serves the client side of ordering: placing and editing orders, order ticket lists, unpaid
 * bills, daily purchase records, the shopping cart, balance and coupon lookups. Each call returns
 * a JSON string. Most calls give Answer a lambda that fills the ReturnModel md, or give AnswerRows
 * a query with its parameters. Order placement, paging, balance, coupons and ticket state changes
 * go to the shared _OrderBLL instance. Client-scoped queries embed the MyClient subquery, so the
 * caller's userid decides whose tickets are seen. Multi-row writes go through Tran as one list of
 * BathSqlModel statements.
 */
using MySqlDAL;
using MySqlDAL.CommonModel;
using System;
using System.Collections;
using System.Linq;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        /// <summary>
        /// One MysqlBLL instance, made with this CustomerBLL object and shared by every call in the
        /// class that hands order work to it.
        /// </summary>
        readonly MysqlBLL _OrderBLL = new MysqlBLL();
        const string MyClient = "(select ClientNo from ClientAccountNo where AccountNo=@U)";

        /// <summary>
        /// New order. PlaceOrder gets an empty ticket code and userid in two argument places. A
        /// null StoreNo, yeMoney or zkjIDList becomes an empty string before the call.
        /// </summary>
        public string Post_UploadOrder(string username, string password, string ClientNo, string address, string StoreNo, string des, string userid, string json, string TotalServiceCharge, string yeMoney, string zkjIDList) => Answer(username, password, md => _OrderBLL.PlaceOrder(md, ClientNo, StoreNo ?? "", "", userid, address, des, userid, json, TotalServiceCharge, yeMoney ?? "", zkjIDList ?? ""));

        /// <summary>
        /// Returns only tickets in State '未审核' or '已审核' for the account's client, newest AddDate
        /// first, with TicketCode descending as the tie-breaker.
        /// </summary>
        public string Get_WareHouseOrderTicket_List(string username, string password, string userid) => AnswerRows(username, password, "select * from WareHouseOrderTicket where ClientNo=" + MyClient
            + " and State in ('未审核','已审核') order by AddDate desc,TicketCode desc", new Hashtable { { "U", userid } });

        public string Get_WareHouseOrderTicket_List_New(string username, string password, string Json)
        {
            return Answer(username, password, md =>
            {
                // The JSON is parsed into one Hashtable. PageRow and PageSize are read from it as
                // ints, and the whole table is also passed to OrderPaged.
                Hashtable q = Tools.JsonToModel2Single<Hashtable>(Json);
                md.result = _OrderBLL.OrderPaged(q, DataHelper.ToInt(q["PageRow"]), DataHelper.ToInt(q["PageSize"]));
            });
        }

        /// <summary>
        /// This call and the next few ticket calls forward the credentials and arguments unchanged
        /// to _OrderBLL, which builds the reply string itself.
        /// </summary>
        public string Get_WareHouseOrderTicket_ByTicketCode(string username, string password, string ticketcode) => _OrderBLL.Get_WareHouseOrderTicket_ByTicketCode(username, password, ticketcode);

        public string Get_WareHouseOrderTicketDetail_ByTicketCode(string username, string password, string ticketcode) => _OrderBLL.Get_WareHouseOrderTicketDetail_ByTicketCode(username, password, ticketcode);

        public string Post_WareHouseOrderTicket_UpdateState(string username, string password, string ticketcode, string state) => _OrderBLL.Post_WareHouseOrderTicket_UpdateState(username, password, ticketcode, state);

        /// <summary>逗号分隔的多张订单一起审核</summary>
        public string Post_BatchUpdateOrderState(string username, string password, string TicketCode) => _OrderBLL.Post_WareHouseOrderTicket_UpdateState(username, password, TicketCode, "已审核");

        public string Get_WareHouseOrderTicket_ByTicketCode_ToGetFee(string username, string password, string ticketcode) => _OrderBLL.Get_WareHouseOrderTicket_ByTicketCode_ToGetFee(username, password, ticketcode);

        public string Get_WareHouseOrderTicketDetailByTicketCode(string username, string password, string QueryJson) => _OrderBLL.Get_WareHouseOrderTicketDetailByTicketCode(username, password, QueryJson);

        /// <summary>账号所属商家未支付的订单（未审核/已审核）和配送单（应收未付清）</summary>
        public string Get_ClientNotPay_List(string username, string password, string userid) => AnswerRows(username, password, "select '订货单' as TicketType,TicketCode,AddDate,TotalMoney+TotalServiceCharge-YeMoney-CouponMoney as Money from WareHouseOrderTicket"
                + " where ClientNo=" + MyClient + " and State in ('未审核','已审核') and PayState='未支付'"
                + " union all select '配送单',w.TicketCode,w.AddDate,w.TotalMoney+w.ServiceCharge-ifnull(cc.PaidMoney,0) from WarehouseOutTicket w"
                + " join WareHouseOrderTicket o on o.TicketCode=w.OrderTicketCode left join ClientCharge cc on cc.TicketCode=w.TicketCode"
                + " where w.ClientNo=" + MyClient + " and o.PayState='未支付' and (cc.TicketCode is null or cc.PaidMoney<cc.Money) order by AddDate desc",
                new Hashtable { { "U", userid } });

        public string Get_GoodsDetail_list_OrderUpdate(string username, string password, string ParentCagegoryName, string ticketcode) => _OrderBLL.Get_GoodsDetail_list_OrderUpdate(username, password, ParentCagegoryName, ticketcode, "");

        public string Get_clientInfo_ByTicketCode(string username, string password, string ticketcode) => _OrderBLL.Get_clientInfo_ByTicketCode(username, password, ticketcode);

        /// <summary>
        /// Editing an existing order. PlaceOrder gets the ticket code, and null for client, store,
        /// address and one user argument, where a new order passes values. Null yeMoney and
        /// zkjIDList become empty strings, as in Post_UploadOrder.
        /// </summary>
        public string Post_UploadOrder_OrderUpdate(string username, string password, string ticketCode, string des, string userid, string json, string TotalServiceCharge, string yeMoney, string zkjIDList) => Answer(username, password, md => _OrderBLL.PlaceOrder(md, null, null, ticketCode, null, null, des, userid, json, TotalServiceCharge, yeMoney ?? "", zkjIDList ?? ""));

        /// <summary>
        /// Groups one account's records by calendar day within one month. month must match
        /// date_format's '%Y-%m' form, a four-digit year, a dash and a two-digit month, or no row
        /// matches. Each row gives the day, the summed allMoney and the number of records.
        /// </summary>
        public string ClientPurchaseMoneyRecordBySignleDay(string username, string password, string month, string AccountNo) => AnswerRows(username, password, "select date_format(TicketCodeDate,'%Y-%m-%d') as Day,sum(allMoney) as allMoney,count(*) as Num from ClientMoneyRecord"
            + " where AccountNo=@A and date_format(TicketCodeDate,'%Y-%m')=@Month group by Day order by Day", new Hashtable { { "A", AccountNo }, { "Month", month } });

        /// <summary>
        /// allMoney goes through Convert.ToDecimal inside the lambda, so a non-numeric amount
        /// throws before the insert runs.
        /// </summary>
        public string Post_ClientMoneyRecord_insert(string username, string password, string TicketCodeDate, string CustomerName, string allMoney, string AccountNo) => Answer(username, password, md => _CDAL.Execute("insert into ClientMoneyRecord (AccountNo,TicketCodeDate,CustomerName,allMoney) values (@A,@D,@N,@M)",
            new Hashtable { { "A", AccountNo }, { "D", TicketCodeDate }, { "N", CustomerName }, { "M", Convert.ToDecimal(allMoney) } }));

        /// <summary>
        /// Lists one account's records, newest TicketCodeDate first, with ID descending to order
        /// records of the same day.
        /// </summary>
        public string Get_ClientRecordCustomerList(string username, string password, string AccountNo) => AnswerRows(username, password, "select ID,date_format(TicketCodeDate,'%Y-%m-%d') as TicketCodeDate,CustomerName,allMoney from ClientMoneyRecord where AccountNo=@A order by TicketCodeDate desc,ID desc",
            new Hashtable { { "A", AccountNo } });

        /// <summary>
        /// The delete requires both ID and AccountNo to match, so an account only removes its own
        /// record. Zero affected rows reach Changed with the not-found message.
        /// </summary>
        public string Post_clientRecord_Delete(string username, string password, string AccountNo, string ID) => Answer(username, password, md => Changed(md, _CDAL.Execute("delete from ClientMoneyRecord where ID=@ID and AccountNo=@A", new Hashtable { { "ID", ID }, { "A", AccountNo } }), "没有找到该记录"));

        /// <summary>jsonData：[{SignID,Quantity}]，数量为0的删除</summary>
        public string Post_ClientPurchaseCarTable_insertOrUpdate(string username, string password, string useid, string jsonData) => Answer(username, password, md => Tran(md, Tools.JsonToModel2<Hashtable>(jsonData).Select(x => new BathSqlModel
        {
            Sql = Num(x["Quantity"]) > 0
                ? "insert into ClientPurchaseCarTable (AccountNo,SignID,Quantity) values (@A,@S,@Q) on duplicate key update Quantity=@Q"
                : "delete from ClientPurchaseCarTable where AccountNo=@A and SignID=@S",
            Pars = new Hashtable { { "A", useid }, { "S", x["SignID"] }, { "Q", Num(x["Quantity"]) } }
        }).ToList(), "保存购物车失败"));

        /// <summary>购物车，价格为账号所在片区的（门店有片区时为门店的，否则为商家的）</summary>
        public string Get_ClientPurchaseCarTable_SingleCustomerInfo(string username, string password, string useid) => AnswerRows(username, password, "select t.SignID,g.GoodsCode,g.GoodsName,g.DictContent,g.ImgUrl,t.Quantity,p.Price,round(p.Price*t.Quantity,2) as Money"
                + " from ClientPurchaseCarTable t join Goods g on g.SignID=t.SignID left join GoodsPrice p on p.SignID=t.SignID and p.Area="
                + "(select " + AccountArea + " from ClientAccountNo a join ClientInfo c on c.ClientNo=a.ClientNo left join ClientStore s on s.StoreNo=a.StoreNo where a.AccountNo=@A)"
                + " where t.AccountNo=@A order by t.AddDate,t.SignID", new Hashtable { { "A", useid } });

        public string GetClientCapitalDetail(string username, string password, string ClientNo, string EndDate, int skipsize, int pageSize)
        {
            return Answer(username, password, md =>
            {
                Hashtable p = new Hashtable { { "C", ClientNo } };
                // The EndDate condition, when AndIf adds it, compares against EndDate plus one
                // day, so records made on the end date itself are kept. Paging parameters are
                // added to the same table p through PageLimit.
                md.result = Tools.ModelToJson(_CDAL.Query("select * from ClientCapital where ClientNo=@C" + MysqlBLL.AndIf(p, "AddDate<@EndDate+interval 1 day", "EndDate", EndDate)
                    + " order by AddDate desc,ID desc" + MysqlBLL.PageLimit(p, skipsize, pageSize), p));
            });
        }

        /// <summary>余额；给出订单号时含该订单已用的余额</summary>
        public string GetClientCapitalTotalMoney(string username, string password, string ClientNo, string TicketCode) => Answer(username, password, md => md.result = Tools.ModelToJson(new { TotalMoney = _OrderBLL.OrderBalance(ClientNo, TicketCode) }));

        /// <summary>
        /// orderMoney and TicketCode go straight to OrderCoupons, and its result is serialized as
        /// md.result.
        /// </summary>
        public string GetCouponReceiveUseList(string username, string password, string ClientNo, decimal orderMoney, string TicketCode) => Answer(username, password, md => md.result = Tools.ModelToJson(_OrderBLL.OrderCoupons(ClientNo, orderMoney, TicketCode)));

        /// <summary>退回订单所用的余额和优惠券（订单处理前）</summary>
        public string Post_CouponTikcketUseRevoke(string username, string password, string Type, string UserID, string TicketCode)
        {
            return Answer(username, password, md =>
            {
                // The order's current state is read before anything is undone. null means no such
                // ticket.
                string state = _OrderBLL.OrderState(TicketCode);
                // Only tickets still '未审核' or '已审核' may be revoked. Any other state, or a missing
                // ticket, fails with a message naming the state. Otherwise the statements from
                // OrderRevoke run as one transaction.
                if (state != "未审核" && state != "已审核") Fail(md, "订单" + (state ?? "不存在") + "，不能撤回");
                else Tran(md, MysqlBLL.OrderRevoke(TicketCode, "撤回抵用"), "撤回失败");
            });
        }
    }
}
