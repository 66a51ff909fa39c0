/*
 * Records and looks up payment data on WareHouseOrderTicket rows and stores WeChat template and
 * push-log data. Each method does its database work inside an Answer callback that receives the
 * reply model md. WxHelpBLL.QueryOrder calls Post_WareHouseOrderTicket_PayUpdate once the gateway
 * reports a payment. WxHelpBLL.SendMsg calls Wx_MsgPush_Insert after every template message,
 * passing on the caller's credentials.
 */
using MySqlDAL;
using System;
using System.Collections;
using System.Data;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        /// <summary>
        /// 支付成功后记录到订单（PayAttach为订单号）；已记录过的不再记录
        /// </summary>
        public string Post_WareHouseOrderTicket_PayUpdate(string username, string password, string PayTransaction_id, decimal PayMoney, string PayTime, string PayAttach, string Paytrade_no)
        {
            return Answer(username, password, md =>
            {
                // The PayState<>'已支付' condition means a ticket already marked paid is left
                // untouched. Its first transaction id, amount and time are kept, and n is 0.
                int n = _CDAL.Execute("update WareHouseOrderTicket set PayState='已支付',PayTransaction_id=@PayTransaction_id,PayMoney=@PayMoney,PayTime=@PayTime,Paytrade_no=@Paytrade_no,PayAttach=@PayAttach where TicketCode=@PayAttach and PayState<>'已支付'",
                    new Hashtable { { "PayTransaction_id", PayTransaction_id }, { "PayMoney", PayMoney }, { "PayTime", PayTime }, { "Paytrade_no", Paytrade_no }, { "PayAttach", PayAttach } });
                // n is 0 both when the ticket does not exist and when it was already paid. This
                // second lookup tells the two apart, and only a missing ticket fails.
                if (n == 0 && _CDAL.Query("select 1 from WareHouseOrderTicket where TicketCode=@TicketCode and PayState='已支付'", new Hashtable { { "TicketCode", PayAttach } }).Rows.Count == 0)
                {
                    Fail(md, "没有找到该订单");
                    return;
                }
                // A repeat call is reported as success with a notice message; a fresh record
                // leaves msg empty.
                md.msg = n == 0 ? "该订单已记录支付" : "";
            });
        }

        public string Post_WareHouseOrderTicket_PayStateUpdate(string username, string password, string state, string orderTicket)
        {
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update WareHouseOrderTicket set PayState=@PayState where TicketCode=@TicketCode",
                new Hashtable { { "PayState", state }, { "TicketCode", orderTicket } }), "没有找到该订单"));
        }

        public string Get_WareHouseOrderTicket_ByPayTransaction_id(string username, string password, string PayTransaction_id)
        {
            // The PayTransaction_id<>'' test stops an empty argument from matching orders whose
            // transaction id is still blank.
            return Answer(username, password, md => One(md, _CDAL.Query("select * from WareHouseOrderTicket where PayTransaction_id=@PayTransaction_id and PayTransaction_id<>''",
                new Hashtable { { "PayTransaction_id", PayTransaction_id } }), "没有找到该支付订单"));
        }

        public string Wx_GetMouldValue(string username, string password, string userid, string CustomerCode, string MouldName)
        {
            return AnswerRows(username, password, "select MouldName,MouldID from WxMould where CustomerCode=@CustomerCode and MouldName=@MouldName",
                new Hashtable { { "CustomerCode", CustomerCode }, { "MouldName", MouldName } });
        }

        /// <summary>
        /// 记录一次消息推送（openid、MouldName、Content、Result）
        /// </summary>
        public string Wx_MsgPush_Insert(string username, string password, string JsonData)
        {
            return Answer(username, password, md =>
            {
                Hashtable ht = Tools.JsonToModel2Single<Hashtable>(JsonData);
                // CustomerCode comes from the current company, not from JsonData; only openid,
                // MouldName, Content and Result are read from the JSON.
                _CDAL.Execute("insert into WxMsgPush (CustomerCode,openid,MouldName,Content,Result) values (@CustomerCode,@openid,@MouldName,@Content,@Result)",
                    new Hashtable { { "CustomerCode", _CustomerCode }, { "openid", ht["openid"] }, { "MouldName", ht["MouldName"] }, { "Content", ht["Content"] }, { "Result", ht["Result"] } });
            });
        }
    }
}
