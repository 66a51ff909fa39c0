/*
 * Handles an asynchronous notification sent as a URL-encoded form body. It reads the resp_data
 * JSON and the mer_priv values inside it, then confirms the payment by calling
 * WxHelpBLL.QueryOrder with the CustomerCode, lsh and TicketCode those values carry. When the
 * query's ReturnModel has isok equal to "ok", the reply is RECV_ORD_ID_ followed by lsh. Any other
 * result, and any exception such as a missing key, yields an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Text;
using System.IO;
using Newtonsoft.Json.Linq;
using BLL;
using MySqlDAL;
using System.Web.Security;
using BLL.zhao_huifuHelp.BasePaySdk;

namespace seldeRel
{
    /// <summary>
    /// ZenbeViaOpenWebservice 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class ZenbeViaOpenWebservice : System.Web.Services.WebService
    {
        public ZenbeViaOpenWebservice()
        {
        }

        [WebMethod(Description = "招商汇富支付回调地址")]
        public string ZsAndHfPayNotifty()
        {
            try
            {
                using (Stream stream = HttpContext.Current.Request.InputStream)
                {
                    // The framework may already have read the input stream, so rewinding makes
                    // sure the whole body is read from its start.
                    stream.Seek(0, SeekOrigin.Begin);
                    int count = 0;
                    byte[] buf = new byte[1024];
                    StringBuilder sb = new StringBuilder();
                    // Read returns 0 only at the end of the body, which ends the loop.
                    while ((count = stream.Read(buf, 0, 1024)) > 0)
                    {
                        sb.Append(Encoding.UTF8.GetString(buf, 0, count));
                    }
                    stream.Flush();
                    stream.Close();
                    stream.Dispose();

                    string body = sb.ToString();

                    Tools.WriteLog(HttpUtility.UrlDecode(body), "【汇付异步通知resp_data】");
                    string[] pairs = body.Split('&');

                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    foreach (var item in pairs)
                    {
                        // The limit of 2 keeps any '=' inside a value as part of that value; an
                        // item without '=' adds no entry.
                        string[] keyValue = item.Split(new[] { '=' }, 2);
                        if (keyValue.Length == 2)
                        {
                            // A key that appears twice makes Add throw, which lands in the catch
                            // and gives an empty reply.
                            dic.Add(HttpUtility.UrlDecode(keyValue[0]), HttpUtility.UrlDecode(keyValue[1]));
                        }
                        if (item.IndexOf("sign=") >= 0)
                        {
                            dic["sign"] = HttpUtility.UrlDecode(item.Replace("sign=", ""));
                        }
                    }
                    GraspPayData resp = new GraspPayData();
                    // A body without resp_data throws KeyNotFoundException here and ends in the
                    // catch.
                    resp.FromJson(dic["resp_data"]);
                    var merPriv = resp.getDic(resp.GetValue("mer_priv").ToString());
                    // The interface password comes from the InterfacePassword app setting, and the
                    // third argument is an empty string.
                    string queryResult = new WxHelpBLL().QueryOrder(merPriv["CustomerCode"].ToString(), System.Web.Configuration.WebConfigurationManager.AppSettings["InterfacePassword"], "", resp.GetValue("req_date").ToString(), merPriv["lsh"].ToString(), merPriv["TicketCode"].ToString(), "回调");
                    ReturnModel returnmodel = Tools.JsonToModel2Single<ReturnModel>(queryResult);
                    Tools.WriteLog(queryResult, "【汇付异步通知处理结果】");
                    if (returnmodel.isok == "ok")
                    {
                        // The confirmation string echoes the lsh value taken from mer_priv.
                        return "RECV_ORD_ID_" + merPriv["lsh"].ToString();
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "【汇付异步通知失败EX】");
            }
            return "";
        }
    }
}
