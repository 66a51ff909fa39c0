/*
 * Tests the WeChat-facing calls of the staff service against a local stub of the outside APIs:
 * login codes to openids, phone-number decryption, template messages, payment with its notify
 * callback, QR codes and media downloads. Stub serves tokens, tickets, payment state and a log of
 * sent messages, and tests read it back to see what the site sent; Files fetches files the site
 * saved so their bytes can be checked. Both base addresses come from environment variables with
 * local defaults. The payment test depends on its order: query and notify before payment, mark
 * paid in the stub, then query and notify again.
 */
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class WeChatTests
{
    const string Staff = "/seldeRel.asmx/", Notify = "/ZenbeViaOpenWebservice.asmx/ZsAndHfPayNotifty";
    /// <summary>
    /// Both clients are created once and shared by all tests; callers block on .Result for each
    /// request.
    /// </summary>
    static readonly HttpClient Stub = new() { BaseAddress = new Uri(Environment.GetEnvironmentVariable("STUB_URL") ?? "http://127.0.0.1:8070") };
    static readonly HttpClient Files = new() { BaseAddress = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8088") };

    /// <summary>
    /// Sends GET when body is null, otherwise POSTs body as plain text; either reply is parsed as
    /// JSON.
    /// </summary>
    static JsonNode StubCall(string path, string body = null) =>
        JsonNode.Parse(body == null ? Stub.GetStringAsync(path).Result : Stub.PostAsync(path, new StringContent(body)).Result.Content.ReadAsStringAsync().Result);

    /// <summary>
    /// Access token from the stub, used by the ticket and media calls below.
    /// </summary>
    static string StubToken() => StubCall("/cgi-bin/token?appid=wx00000000000000a1&secret=localsecret")["access_token"].ToString();

    /// <summary>
    /// Joins isok and result as "isok:result" so one equality checks both, e.g.
    /// "ok:UploadFile/WxPic/a.jpg".
    /// </summary>
    static string Text(JsonElement md) => md.GetProperty("isok").GetString() + ":" + md.GetProperty("result").GetString();

    [Fact]
    public void W1_OpenidAndPhoneNumber()
    {
        string Openid(string method, string code) => Result(Staff + method, "code", code).GetProperty("openid").GetString();
        // The same login code must give the same openid and different codes different ones; the H5
        // variant's openid must start with "o".
        Assert.Equal(Openid("GetWxOpenid", "c-1"), Openid("GetWxOpenid", "c-1"));
        Assert.NotEqual(Openid("GetWxOpenid", "c-1"), Openid("GetWxOpenid", "c-2"));
        Assert.StartsWith("o", Openid("GetWxOpenid_H5", "h-1"));

        // A random 16-byte key and IV give AES-128 in CBC mode with the default PKCS7 padding; the
        // site must decrypt the Base64 data with the key and IV it receives as Session_key and IV.
        byte[] key = RandomNumberGenerator.GetBytes(16), iv = RandomNumberGenerator.GetBytes(16);
        using var aes = Aes.Create();
        aes.Key = key;
        var data = Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes("{\"phoneNumber\":\"13900001111\"}"), iv));
        Assert.Equal("ok:13900001111", Text(Answer(Staff + "GetPhoneNumber", "encryptedData", data, "IV", Convert.ToBase64String(iv), "Session_key", Convert.ToBase64String(key))));
        // The same data with another random key must fail with a decryption message.
        var wrong = Answer(Staff + "GetPhoneNumber", "encryptedData", data, "IV", Convert.ToBase64String(iv), "Session_key", Convert.ToBase64String(RandomNumberGenerator.GetBytes(16)));
        Assert.Equal(("fail", "手机号解密失败"), (wrong.GetProperty("isok").GetString(), wrong.GetProperty("msg").GetString()));
    }

    [Fact]
    public void W2_MessagesGoOnlyToBoundAccountsAndAreRecorded()
    {
        Assert.Equal(["TPL-ORDER"], Values(Result(Staff + "GetXcxModuleID", "Type", "下单通知"), "MouldID"));
        Assert.Equal(["TPL-GOODS"], Values(Result(Staff + "Wx_GetMouldValue", "userid", "xsW1", "CustomerCode", "C0001", "MouldName", "到货通知"), "MouldID"));

        // UW02 keeps the goods too but has no openid: only UW01 gets it
        Assert.Equal(["oW-UW01"], Values(Result(Staff + "Wx_SendMsgWx_AfterGoodsUp", "GoodsCode", "GW01"), "openid"));
        // The purchase message goes to oW-UW01 and then oW-xsW1, and the stub's sent log shows the
        // last one used TPL-ORDER with DDW001 in its data.
        var sent = Result(Staff + "SendMsgWx_AfterPurchaseGoods", "TicketCode", "DDW001", "Userid", "UW01", "type", "下单", "orderType", "小程序");
        Assert.Equal(["oW-UW01", "oW-xsW1"], Values(sent, "openid"));
        var last = StubCall("/sent").AsArray().Last();
        Assert.Equal(("oW-xsW1", "TPL-ORDER", "DDW001"), (last["touser"].ToString(), last["template_id"].ToString(), last["data"]["TicketCode"].ToString()));
        Assert.Equal(["oW-xsW2"], Values(Result(Staff + "SendMsgWx_AfterClientRegister", "ID", "900"), "openid"));
        // An unknown ticket sends nothing and fails; a manually recorded push is accepted.
        Assert.Equal("fail", Answer(Staff + "SendMsgWx_AfterPurchaseGoods", "TicketCode", "NOPE", "Userid", "", "type", "", "orderType", "").GetProperty("isok").GetString());
        Assert.Equal("ok", Answer(Staff + "Wx_MsgPush_Insert", "JsonData", "{\"openid\":\"oW-UW01\",\"MouldName\":\"手动\",\"Content\":\"x\",\"Result\":\"ok\"}").GetProperty("isok").GetString());
    }

    [Fact]
    public void W3_PaymentIsRecordedOnceOnlyWhenPaid()
    {
        var pay = Result(Staff + "GetWxPayInfo", "userid", "UW01", "openid", "oW-UW01", "TicketCode", "DDW001", "trade_type", "T_MINIAPP");
        string lsh = pay.GetProperty("req_seq_id").GetString(), date = pay.GetProperty("req_date").GetString(), hf = pay.GetProperty("hf_seq_id").GetString();
        // pay_info must embed hf_seq_id as its prepay_id.
        Assert.Contains("prepay_id=" + hf, pay.GetProperty("pay_info").GetString());
        string[] query = ["userid", "UW01", "org_req_date", date, "org_req_seq_id", lsh, "TicketCode", "DDW001"];
        // Mimics the pay notify body: resp_desc holds & and = inside a value, and mer_priv is a
        // nested JSON string carrying User, lsh and the ticket.
        var respData = new JsonObject { ["req_date"] = date, ["resp_desc"] = "a=b&c", ["mer_priv"] = new JsonObject { ["CustomerCode"] = User, ["lsh"] = lsh, ["TicketCode"] = "DDW001" }.ToJsonString() }.ToJsonString();

        // unpaid: nothing recorded, the notify answers ""
        Assert.Equal("fail", Answer(Staff + "QueryOrder", query).GetProperty("isok").GetString());
        Assert.Equal("", Call(Notify, "resp_data", respData, "sign", "x"));
        Assert.Equal("fail", Answer(Staff + "Get_WareHouseOrderTicket_ByPayTransaction_id", "PayTransaction_id", hf).GetProperty("isok").GetString());

        // Marks this sequence paid in the stub; query[..^1] drops the ticket value so DDW002 can
        // be asked instead, which must fail, while the right ticket now succeeds.
        StubCall("/hfpay/test/paid", "{\"req_seq_id\":\"" + lsh + "\"}");
        Assert.Equal("fail", Answer(Staff + "QueryOrder", [.. query[..^1], "DDW002"]).GetProperty("isok").GetString());
        Assert.Equal("ok", Answer(Staff + "QueryOrder", query).GetProperty("isok").GetString());
        // After payment the notify answers RECV_ORD_ID_ plus lsh, and the order found by hf_seq_id
        // is paid with 95.00 and lsh as trade number.
        Assert.Equal("RECV_ORD_ID_" + lsh, Call(Notify, "resp_data", respData, "sign", "x"));
        var order = Result(Staff + "Get_WareHouseOrderTicket_ByPayTransaction_id", "PayTransaction_id", hf);
        Assert.Equal(("已支付", 95.00m, lsh), (order.GetProperty("PayState").GetString(), order.GetProperty("PayMoney").GetDecimal(), order.GetProperty("Paytrade_no").GetString()));
        Assert.Equal("该订单已支付", Answer(Staff + "GetWxPayInfo", "userid", "UW01", "openid", "", "TicketCode", "DDW001", "trade_type", "T_MINIAPP").GetProperty("msg").GetString());

        // Once DDW002 is voided pay info is refused, yet setting its pay state still succeeds,
        // while an unknown ticket fails.
        Answer(Staff + "Post_WareHouseOrderTicket_UpdateState", "ticketcode", "DDW002", "state", "作废");
        Assert.Equal("该订单已作废", Answer(Staff + "GetWxPayInfo", "userid", "UW01", "openid", "", "TicketCode", "DDW002", "trade_type", "T_MINIAPP").GetProperty("msg").GetString());
        Assert.Equal("ok", Answer(Staff + "Post_WareHouseOrderTicket_PayStateUpdate", "state", "已支付", "orderTicket", "DDW002").GetProperty("isok").GetString());
        Assert.Equal("fail", Answer(Staff + "Post_WareHouseOrderTicket_PayStateUpdate", "state", "已支付", "orderTicket", "NOPE").GetProperty("isok").GetString());

        var sign = Result(Staff + "GetWxH5SignToPay", "url", "http://127.0.0.1/pay");
        var ticket = StubCall("/cgi-bin/ticket/getticket?type=jsapi&access_token=" + StubToken())["ticket"].ToString();
        // The signature is SHA-1 over jsapi_ticket, noncestr, timestamp and url in that key order,
        // as lowercase hex; interpolating a string JsonElement writes its raw value.
        var expected = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes($"jsapi_ticket={ticket}&noncestr={sign.GetProperty("nonceStr")}&timestamp={sign.GetProperty("timestamp")}&url=http://127.0.0.1/pay"))).ToLower();
        Assert.Equal(expected, sign.GetProperty("signature").GetString());
    }

    [Fact]
    public void W4_QrCodeAndMediaAreSavedUnderUploadFile()
    {
        var path = Answer(Staff + "GetQrCodeXcx", "userid", "UW01", "json", "{\"page\":\"pages/index\"}").GetProperty("result").GetString();
        // The QR image is saved under UploadFile/QrCode named by userid; bytes 1 to 3 of the PNG
        // signature read "PNG".
        Assert.Equal("UploadFile/QrCode/UW01.png", path);
        Assert.Equal("PNG", Encoding.ASCII.GetString(Files.GetByteArrayAsync("/" + path).Result, 1, 3));
        // The common variant names the file from Type and scene.
        Assert.Equal("ok:UploadFile/QrCode/店铺_S9.png", Text(Answer(Staff + "GetQrCodeXcx_Common", "userid", "UW01", "json", "{\"scene\":\"S9\",\"page\":\"pages/store\"}", "Type", "店铺")));

        // Uploads bytes to the stub as media; the site must save that media_id's bytes unchanged
        // under UploadFile/WxPic, and an unknown id fails.
        var media = StubCall("/cgi-bin/media/upload?type=image&access_token=" + StubToken(), "picture-bytes")["media_id"].ToString();
        Assert.Equal("ok:UploadFile/WxPic/a.jpg", Text(Answer(Staff + "DownWxPicToLocal", "userid", "UW01", "serverid", media, "filePath", "WxPic", "fileName", "a.jpg")));
        Assert.Equal("picture-bytes", Files.GetStringAsync("/UploadFile/WxPic/a.jpg").Result);
        Assert.Equal("fail", Answer(Staff + "DownWxPicToLocal", "userid", "UW01", "serverid", "NOPE", "filePath", "WxPic", "fileName", "b.jpg").GetProperty("isok").GetString());
    }
}
