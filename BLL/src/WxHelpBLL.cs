/*
 * Talks to the WeChat API and the HfPay payment gateway for the current company. It exchanges
 * login codes for openids, decrypts phone numbers, builds JS-SDK signatures, saves media and
 * mini-program codes under UploadFile, sends subscription messages, and creates and checks
 * payments. Every outbound call goes through WxCall, with WxJson and HfPay parsing the reply as
 * JSON. XcxInfo supplies the company's AppID and AppSecret, and AccessToken requests a new access
 * token from them each time it is called. Payment is two steps: GetWxPayInfo opens a gateway
 * request and stores its date and serial on the order, and QueryOrder later checks that request
 * and records the payment through MysqlBLL.
 */
using MySqlDAL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace BLL
{
    public partial class WxHelpBLL : BaseBLL
    {
        /// <summary>
        /// 微信接口与汇付支付网关的地址（Web.config）
        /// </summary>
        private static readonly string WxApiUrl = ConfigurationManager.AppSettings["WxApiUrl"];
        /// <summary>
        /// Request paths start with '/' and are appended to these base addresses as-is.
        /// </summary>
        private static readonly string HfPayApiUrl = ConfigurationManager.AppSettings["HfPayApiUrl"];

        public string SendMsgWx_AfterGoodsUp(string username, string password, string GoodsCode)
        {
            return Answer(username, password, md =>
            {
                // Finds the distinct openids of accounts that keep any spec (SignID) of this goods
                // code among their common goods, skipping accounts without an openid.
                DataTable dt = _CDAL.Query("select distinct a.openid,g.GoodsName from ClientCommonGoods cc join ClientAccountNo a on a.AccountNo=cc.AccountNo join Goods g on g.SignID=cc.SignID where g.GoodsCode=@GoodsCode and a.openid<>''",
                    new Hashtable { { "GoodsCode", GoodsCode } });
                // The goods name is taken from the first row, or is empty when no account matched.
                // With no rows, SendMsg still looks up the template and fetches an access token
                // but sends nothing.
                md.result = SendMsg(username, password, dt.AsEnumerable().Select(r => r["openid"].ToString()), "到货通知",
                    new JObject { { "GoodsCode", GoodsCode }, { "GoodsName", dt.Rows.Count > 0 ? dt.Rows[0]["GoodsName"].ToString() : "" } });
            });
        }

        public string GetWxOpenid(string username, string password, string code)
        {
            // A null code is sent as an empty js_code. Session appends the app credentials and
            // fails md when WeChat returns no openid.
            return Answer(username, password, md => Session(md, "/sns/jscode2session?js_code=" + Uri.EscapeDataString(code ?? "")));
        }

        public string GetPhoneNumber(string username, string password, string encryptedData, string IV, string Session_key)
        {
            return Answer(username, password, md =>
            {
                try
                {
                    // Decrypts with AES-CBC and PKCS7 padding, using the base64 session key as the
                    // key and the base64 IV. The plaintext is UTF-8 JSON whose phoneNumber field
                    // becomes the result.
                    using (Aes aes = Aes.Create())
                    {
                        aes.Mode = CipherMode.CBC;
                        aes.Padding = PaddingMode.PKCS7;
                        byte[] data = Convert.FromBase64String(encryptedData);
                        byte[] plain = aes.CreateDecryptor(Convert.FromBase64String(Session_key), Convert.FromBase64String(IV)).TransformFinalBlock(data, 0, data.Length);
                        md.result = JObject.Parse(Encoding.UTF8.GetString(plain))["phoneNumber"].ToString();
                    }
                }
                catch (Exception)
                {
                    // Any failure lands here: bad base64, a key or IV that breaks the padding,
                    // non-JSON plaintext, or a missing phoneNumber field.
                    Fail(md, "手机号解密失败");
                }
            });
        }

        public string GetWxOpenid_H5(string username, string password, string code)
        {
            // Same flow as GetWxOpenid but for the web OAuth grant; the grant type is fixed here
            // and Session adds the app credentials.
            return Answer(username, password, md => Session(md, "/sns/oauth2/access_token?grant_type=authorization_code&code=" + Uri.EscapeDataString(code ?? "")));
        }

        public string SendMsgWx_AfterPurchaseGoods(string username, string password, string TicketCode, string Userid, string type, string orderType)
        {
            return Answer(username, password, md =>
            {
                DataTable dt = _CDAL.Query("select TicketCode,ClientNo,ClientName,TotalMoney,State,AddDate from WareHouseOrderTicket where TicketCode=@TicketCode", new Hashtable { { "TicketCode", TicketCode } });
                if (dt.Rows.Count == 0)
                {
                    Fail(md, "没有找到该订单");
                    return;
                }
                string ClientNo = dt.Rows[0]["ClientNo"].ToString();
                CustomerBLL cbll = new CustomerBLL();
                // Recipients are the openids from two CustomerBLL lookups for the order's client,
                // concatenated. SendMsg removes duplicates, so a person found by both lookups gets
                // one message.
                var openids = Openids(cbll.GetWxOpneidByClientNoToPushMsg(username, password, ClientNo))
                    .Concat(Openids(cbll.GetClientResponsiblePersonNameOpenid(username, password, ClientNo)));
                // Serialises the order row to a JSON object keyed by column name and adds type and
                // orderType; this whole object is sent as the template data.
                JObject data = JObject.FromObject(JArray.FromObject(dt)[0]);
                data["type"] = type;
                data["orderType"] = orderType;
                md.result = SendMsg(username, password, openids, "下单通知", data);
            });
        }

        public string SendMsgWx_AfterClientRegister(string username, string password, string ID)
        {
            return Answer(username, password, md =>
            {
                DataTable dt = _CDAL.Query("select ID,ClientName,TelNo,openid from ClientApply where ID=@ID", new Hashtable { { "ID", ID } });
                if (dt.Rows.Count == 0)
                {
                    Fail(md, "没有找到该申请");
                    return;
                }
                // The applicant's openid is handed to CustomerBLL to find who should be told, and
                // the application row itself becomes the message data.
                md.result = SendMsg(username, password, Openids(new CustomerBLL().Get_ClientApplySendMsg_AimUser(username, password, dt.Rows[0]["openid"].ToString())),
                    "商家注册", JObject.FromObject(JArray.FromObject(dt)[0]));
            });
        }

        public string GetWxPayInfo(string username, string password, string userid, string openid, string TicketCode, string trade_type, string Json, string SourceType)
        {
            return Answer(username, password, md =>
            {
                // PayMoney is derived in SQL. For example, TotalMoney 100 + TotalServiceCharge 5 -
                // YeMoney 20 - CouponMoney 10 = 75, later sent as "75.00".
                DataTable dt = _CDAL.Query("select TotalMoney+TotalServiceCharge-YeMoney-CouponMoney as PayMoney,PayState,State from WareHouseOrderTicket where TicketCode=@TicketCode", new Hashtable { { "TicketCode", TicketCode } });
                // Only a found, unpaid, non-voided order may start a payment. When an order is
                // both paid and voided, the voided message wins because it is tested first.
                if (dt.Rows.Count == 0 || dt.Rows[0]["PayState"].ToString() == "已支付" || dt.Rows[0]["State"].ToString() == "作废")
                {
                    Fail(md, dt.Rows.Count == 0 ? "没有找到该订单" : dt.Rows[0]["State"].ToString() == "作废" ? "该订单已作废" : "该订单已支付");
                    return;
                }
                // lsh and reqDate together identify this gateway request. They are saved on the
                // order below so QueryOrder can pass them back as org_req_seq_id and org_req_date.
                string lsh = NewTicketCode("ZF"), reqDate = DateTime.Now.ToString("yyyyMMdd");
                // mer_priv carries the company code, serial and ticket as one compact JSON string,
                // and QueryOrder reads the ticket back from the gateway's reply.
                JObject resp = HfPay("/v2/trade/payment/jspay", new JObject
                {
                    { "req_date", reqDate }, { "req_seq_id", lsh }, { "trade_type", trade_type }, { "sub_openid", openid },
                    { "sub_appid", XcxInfo()["AppID"].ToString() }, { "trans_amt", ((decimal)dt.Rows[0]["PayMoney"]).ToString("0.00") },
                    { "goods_desc", TicketCode }, { "mer_priv", new JObject { { "CustomerCode", _CustomerCode }, { "lsh", lsh }, { "TicketCode", TicketCode } }.ToString(Formatting.None) }
                });
                // Any resp_code other than "00000000" is a refusal; the order is then left
                // unchanged and resp_desc becomes the message.
                if (resp.Value<string>("resp_code") != "00000000")
                {
                    Fail(md, resp.Value<string>("resp_desc"));
                    return;
                }
                // Written only after the gateway accepted the request; a later call for the same
                // order overwrites these with the newest request.
                _CDAL.Execute("update WareHouseOrderTicket set PayReqDate=@PayReqDate,PayReqSeqID=@PayReqSeqID where TicketCode=@TicketCode",
                    new Hashtable { { "PayReqDate", reqDate }, { "PayReqSeqID", lsh }, { "TicketCode", TicketCode } });
                // The full gateway reply is returned so the client can start the payment with it.
                md.result = resp.ToString(Formatting.None);
            });
        }

        public string QueryOrder(string username, string password, string userid, string org_req_date, string org_req_seq_id, string TicketCode, string QueryType)
        {
            return Answer(username, password, md =>
            {
                // Looks up the earlier request by its original date and serial; only trans_stat
                // "S" counts as paid.
                JObject resp = HfPay("/v2/trade/payment/scanpay/query", new JObject { { "org_req_date", org_req_date }, { "org_req_seq_id", org_req_seq_id } });
                if (resp.Value<string>("trans_stat") != "S")
                {
                    Fail(md, "订单未支付：" + (resp.Value<string>("resp_desc") ?? resp.Value<string>("trans_stat")));
                    return;
                }
                // 记在发起支付的订单上（mer_priv的TicketCode）
                string paid = JObject.Parse(resp.Value<string>("mer_priv") ?? "{}").Value<string>("TicketCode");
                // The payment counts only for the ticket embedded in mer_priv by GetWxPayInfo. A
                // reply without mer_priv parses as "{}", gives a null ticket and fails this check.
                if (paid != TicketCode)
                {
                    Fail(md, "该支付不是订单" + TicketCode + "的");
                    return;
                }
                // Records the payment through MysqlBLL, passing hf_seq_id as the transaction id,
                // trans_amt, end_time, and the request serial as the trade number. Its JSON answer
                // is parsed back, so a repeat query that PayUpdate reports as already recorded
                // still ends as success.
                ReturnModel pay = Tools.JsonToModel2Single<ReturnModel>(new MysqlBLL().Post_WareHouseOrderTicket_PayUpdate(username, password, resp.Value<string>("hf_seq_id"),
                    resp.Value<decimal>("trans_amt"), resp.Value<string>("end_time"), paid, org_req_seq_id));
                // isok and msg come from the recording step, while the result is the gateway
                // reply.
                md.isok = pay.isok;
                md.msg = pay.msg;
                md.result = resp.ToString(Formatting.None);
            });
        }

        public string GetWxH5SignToPay(string username, string password, string url)
        {
            return Answer(username, password, md =>
            {
                // A jsapi ticket is fetched with a fresh access token on every call.
                JObject ticket = WxJson("/cgi-bin/ticket/getticket?type=jsapi&access_token=" + AccessToken(), null);
                // nonceStr is a GUID in "N" form (32 hex digits, no hyphens) and timestamp is Unix
                // seconds. Both are returned so the page signs with the same values.
                string nonceStr = Guid.NewGuid().ToString("N"), timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
                // The signature is SHA-1 over the four fields in this fixed order, joined with
                // '&'.
                byte[] sign = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes("jsapi_ticket=" + ticket["ticket"] + "&noncestr=" + nonceStr + "&timestamp=" + timestamp + "&url=" + url));
                // BitConverter gives "AB-CD-...". Removing the dashes and lowercasing yields the
                // 40-character hex form, such as "abcd...".
                md.result = new JObject { { "appId", XcxInfo()["AppID"].ToString() }, { "timestamp", timestamp }, { "nonceStr", nonceStr },
                    { "signature", BitConverter.ToString(sign).Replace("-", "").ToLower() } }.ToString(Formatting.None);
            });
        }

        public string DownWxPicToLocal(string username, string password, string userid, string serverid, string filePath, string fileName)
        {
            // Downloads a WeChat media file by serverid and saves it as
            // UploadFile/filePath/fileName. A JSON error reply is caught by SaveUpload instead of
            // being saved.
            return Answer(username, password, md => SaveUpload(md, WxCall(WxApiUrl + "/cgi-bin/media/get?access_token=" + AccessToken() + "&media_id=" + Uri.EscapeDataString(serverid ?? ""), null), filePath, fileName));
        }

        public string GetXcxModuleID(string username, string password, string Type)
        {
            // Unlike MysqlBLL.Wx_GetMouldValue, the company code here is the current one, not a
            // caller argument.
            return AnswerRows(username, password, "select MouldName,MouldID from WxMould where CustomerCode=@CustomerCode and MouldName=@MouldName",
                new Hashtable { { "CustomerCode", _CustomerCode }, { "MouldName", Type } });
        }

        public string GetQrCodeXcx(string username, string password, string userid, string json)
        {
            // Only the page is taken from json. scene is always the userid and Type is empty, so
            // the file is saved as userid.png.
            return GetQrCodeXcx_Common(username, password, userid, new JObject { { "scene", userid }, { "page", JObject.Parse(json).Value<string>("page") } }.ToString(), "");
        }

        public string GetQrCodeXcx_Common(string username, string password, string userid, string json, string Type)
        {
            return Answer(username, password, md =>
            {
                JObject p = JObject.Parse(json);
                byte[] png = WxCall(WxApiUrl + "/wxa/getwxacodeunlimit?access_token=" + AccessToken(), p.ToString(Formatting.None));
                // Type "A" with scene "u1" gives "A_u1.png"; Type "" gives "_u1", trimmed to
                // "u1.png". Trim also strips underscores at the end of the scene.
                SaveUpload(md, png, "QrCode", (Type + "_" + p.Value<string>("scene")).Trim('_') + ".png");
            });
        }

        /// <summary>
        /// 微信接口调用：body为null时GET，否则POST
        /// </summary>
        private static byte[] WxCall(string url, string body)
        {
            using (WebClient wc = new WebClient())
            {
                // DownloadData issues a GET, and UploadData without a method POSTs the UTF-8 body.
                // Either throws WebException on an HTTP error status.
                return body == null ? wc.DownloadData(url) : wc.UploadData(url, Encoding.UTF8.GetBytes(body));
            }
        }

        private static JObject WxJson(string path, string body)
        {
            // Expects a JSON reply; binary replies go through WxCall directly, as the media and QR
            // code methods do.
            return JObject.Parse(Encoding.UTF8.GetString(WxCall(WxApiUrl + path, body)));
        }

        private static JObject HfPay(string path, JObject body)
        {
            // Posts the compact JSON body to the gateway and parses the reply; body must not be
            // null.
            return JObject.Parse(Encoding.UTF8.GetString(WxCall(HfPayApiUrl + path, body.ToString(Formatting.None))));
        }

        /// <summary>
        /// 公司的小程序设置（AppID、AppSecret）
        /// </summary>
        private DataRow XcxInfo()
        {
            // Takes the lowest-ID settings row of the current company. With none it throws, so
            // every method needing AppID or a token stops there.
            DataTable dt = _CDAL.Query("select AppID,AppSecret from XcxInfo where CustomerCode=@CustomerCode order by ID limit 1", new Hashtable { { "CustomerCode", _CustomerCode } });
            if (dt.Rows.Count == 0) throw new Exception("没有小程序设置");
            return dt.Rows[0];
        }

        private string AccessToken()
        {
            DataRow app = XcxInfo();
            // Both credentials are URL-escaped. A reply without access_token throws with WeChat's
            // errmsg, which is empty when the reply has none.
            JObject r = WxJson("/cgi-bin/token?grant_type=client_credential&appid=" + Uri.EscapeDataString(app["AppID"].ToString()) + "&secret=" + Uri.EscapeDataString(app["AppSecret"].ToString()), null);
            if (r["access_token"] == null) throw new Exception("获取access_token失败：" + r["errmsg"]);
            return r["access_token"].ToString();
        }

        /// <summary>
        /// 用code换openid、unionid、session_key
        /// </summary>
        private void Session(ReturnModel md, string path)
        {
            DataRow app = XcxInfo();
            // path must already contain '?', since the credentials are appended with '&'. The
            // whole reply, not just openid, becomes the result.
            JObject r = WxJson(path + "&appid=" + Uri.EscapeDataString(app["AppID"].ToString()) + "&secret=" + Uri.EscapeDataString(app["AppSecret"].ToString()), null);
            if (r["openid"] == null)
            {
                Fail(md, "获取openid失败：" + r["errmsg"]);
                return;
            }
            md.result = r.ToString(Formatting.None);
        }

        private static string[] Openids(string answer)
        {
            ReturnModel md = Tools.JsonToModel2Single<ReturnModel>(answer);
            // An answer whose isok is not "ok" yields no recipients rather than an error.
            if (md.isok != "ok") return new string[0];
            JToken result = JToken.Parse(md.result);
            // result may be one object or an array, and a single object is wrapped.
            // '{"openid":"o1"}' gives ["o1"], and '[{"openid":"o1"},{"openid":""}]' gives ["o1"]
            // because empty and missing openids are dropped.
            return (result is JArray ? result : new JArray(result)).Select(x => x.Value<string>("openid")).Where(x => !string.IsNullOrEmpty(x)).ToArray();
        }

        /// <summary>
        /// 按模板给每个openid发送一条消息，每次发送都记录；返回发送结果列表
        /// </summary>
        private string SendMsg(string username, string password, System.Collections.Generic.IEnumerable<string> openids, string MouldName, JObject data)
        {
            // MouldID is empty when the company has no template of that name. The sends still
            // happen, and WeChat's errmsg is what gets logged.
            DataTable mould = _CDAL.Query("select MouldID from WxMould where CustomerCode=@CustomerCode and MouldName=@MouldName", new Hashtable { { "CustomerCode", _CustomerCode }, { "MouldName", MouldName } });
            // One access token serves the whole loop.
            string token = AccessToken(), MouldID = mould.Rows.Count > 0 ? mould.Rows[0]["MouldID"].ToString() : "";
            JArray results = new JArray();
            // Distinct makes sure an openid reached through several lookups is messaged and logged
            // once.
            foreach (string openid in openids.Distinct())
            {
                JObject msg = new JObject { { "touser", openid }, { "template_id", MouldID }, { "data", data } };
                JObject r = WxJson("/cgi-bin/message/subscribe/send?access_token=" + token, msg.ToString(Formatting.None));
                // Result holds WeChat's errmsg for this send, so every send is logged via
                // MysqlBLL.Wx_MsgPush_Insert and returned whatever its outcome.
                JObject push = new JObject { { "openid", openid }, { "MouldName", MouldName }, { "Content", data.ToString(Formatting.None) }, { "Result", r.Value<string>("errmsg") } };
                new MysqlBLL().Wx_MsgPush_Insert(username, password, push.ToString(Formatting.None));
                results.Add(push);
            }
            return results.ToString(Formatting.None);
        }

        /// <summary>
        /// 把微信返回的文件存到~/UploadFile/dir/name；微信返回错误JSON时失败
        /// </summary>
        private static void SaveUpload(ReturnModel md, byte[] data, string dir, string name)
        {
            // WeChat answers errors with JSON, so a body starting with '{' is treated as an error
            // and nothing is written.
            if (data.Length > 0 && data[0] == '{')
            {
                Fail(md, "微信接口返回错误：" + JObject.Parse(Encoding.UTF8.GetString(data))["errmsg"]);
                return;
            }
            // CreateDirectory does nothing when the folder exists. Path.GetFileName keeps only the
            // last segment of name, so "a/b.png" becomes "b.png", and an existing file is
            // overwritten.
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UploadFile", dir);
            Directory.CreateDirectory(root);
            File.WriteAllBytes(Path.Combine(root, Path.GetFileName(name)), data);
            // The returned path is relative to the application base folder and uses forward
            // slashes.
            md.result = "UploadFile/" + dir + "/" + Path.GetFileName(name);
        }
    }
}
