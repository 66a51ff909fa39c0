/*
 * Answers whether a client's debt plus a new amount fits its order limit. Both calls go through
 * MysqlBLL.OrderLimitAnswer and differ only in input form and the final flag.
 */
using MySqlDAL;
using System.Collections;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        /// <summary>欠款加本次金额是否在下单额度内，答 {IsCan, Reason, OweMoney, OrderLimit}</summary>
        public string GetOrderLimit(string username, string password, string ClientNo, string CurrentMoney)
        {
            return Answer(username, password, md => new MysqlBLL().OrderLimitAnswer(md, ClientNo, CurrentMoney, false));
        }

        /// <summary>json {ClientNo, CurrentMoney}：商家能否以这笔金额下单</summary>
        public string IsCanPlaceOrder(string username, string password, string json)
        {
            return Answer(username, password, md =>
            {
                Hashtable q = Tools.JsonToModel2Single<Hashtable>(json);
                // The JSON form reads ClientNo and CurrentMoney from one object. It passes the raw
                // CurrentMoney value and true, where GetOrderLimit passes a string and false.
                new MysqlBLL().OrderLimitAnswer(md, System.Convert.ToString(q["ClientNo"]), q["CurrentMoney"], true);
            });
        }
    }
}
