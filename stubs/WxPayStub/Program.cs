// Stand-in for the WeChat API and the HuiFu payment gateway, on 127.0.0.1 only (not the real servers).
// Answers the calls the back end makes, each from its input; payments stay unpaid until a test marks them paid.
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using QRCoder;

var port = args.Length > 0 ? args[0] : "8070";
var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
var tokens = new HashSet<string>();
var sent = new JsonArray();
var media = new Dictionary<string, byte[]>();
var payments = new Dictionary<string, JsonObject>();

string Hash(string s) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
JsonObject Status(int code, string msg) => new() { ["errcode"] = code, ["errmsg"] = msg };

while (true)
{
    var ctx = listener.GetContext();
    var req = ctx.Request;
    var q = req.QueryString;
    byte[] body;
    using (var ms = new MemoryStream()) { req.InputStream.CopyTo(ms); body = ms.ToArray(); }
    JsonObject Json() => JsonNode.Parse(Encoding.UTF8.GetString(body))?.AsObject() ?? new JsonObject();
    bool TokenOk() => tokens.Contains(q["access_token"] ?? "");
    object answer;
    lock (payments)
    {
        try
        {
            answer = req.Url.AbsolutePath switch
            {
                "/cgi-bin/token" => Token(q["appid"], q["secret"]),
                "/sns/jscode2session" or "/sns/oauth2/access_token" => Session(q["appid"], q["js_code"] ?? q["code"]),
                "/cgi-bin/ticket/getticket" => TokenOk() ? new JsonObject { ["errcode"] = 0, ["ticket"] = "TK" + Hash(q["access_token"]), ["expires_in"] = 7200 } : Status(40001, "invalid credential"),
                "/cgi-bin/message/subscribe/send" or "/cgi-bin/message/template/send" => Send(),
                "/sent" => sent,
                "/wxa/getwxacodeunlimit" => TokenOk() ? QrCode(Json()) : Status(40001, "invalid credential"),
                "/cgi-bin/media/upload" => TokenOk() ? Upload() : Status(40001, "invalid credential"),
                "/cgi-bin/media/get" => !TokenOk() ? Status(40001, "invalid credential") : media.TryGetValue(q["media_id"] ?? "", out var m) ? m : Status(40007, "invalid media_id"),
                "/hfpay/v2/trade/payment/jspay" => StartPay(Json()),
                "/hfpay/v2/trade/payment/scanpay/query" => QueryPay(Json()),
                "/hfpay/test/paid" => MarkPaid(Json()),
                _ => Status(404, "unknown call")
            };
        }
        catch (Exception ex) { answer = Status(-1, ex.Message); }
    }
    var bytes = answer as byte[] ?? Encoding.UTF8.GetBytes(((JsonNode)answer).ToJsonString());
    ctx.Response.ContentType = answer is byte[] ? "image/png" : "application/json; charset=utf-8";
    ctx.Response.OutputStream.Write(bytes);
    ctx.Response.Close();

    JsonObject Token(string appid, string secret)
    {
        if (string.IsNullOrEmpty(appid) || string.IsNullOrEmpty(secret)) return Status(40013, "invalid appid");
        // Any non-empty appid and secret get a token here, and grant_type is ignored; WeChat
        // checks the credentials and needs grant_type=client_credential. Issued tokens also never
        // expire, despite expires_in.
        var token = "AT" + Hash(appid + "|" + secret);
        tokens.Add(token);
        return new JsonObject { ["access_token"] = token, ["expires_in"] = 7200 };
    }

    JsonObject Session(string appid, string code)
    {
        if (string.IsNullOrEmpty(appid) || string.IsNullOrEmpty(code)) return Status(40029, "invalid code");
        // The openid is derived from appid and code, so each new login code gives a new openid and
        // a code can be reused. WeChat gives the same openid for one user of an app whatever the
        // code, and a code works only once.
        return new JsonObject
        {
            ["openid"] = "o" + Hash(appid + "|" + code)[..27],
            ["unionid"] = "u" + Hash(code)[..27],
            ["session_key"] = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(appid + "|" + code))[..16]),
            ["access_token"] = "AT" + Hash(code)
        };
    }

    JsonObject Send()
    {
        if (!TokenOk()) return Status(40001, "invalid credential");
        var msg = Json();
        if (string.IsNullOrEmpty(msg["touser"]?.GetValue<string>())) return Status(40003, "invalid openid");
        sent.Add(msg);
        return Status(0, "ok");
    }

    byte[] QrCode(JsonObject p)
    {
        var text = (p["page"]?.GetValue<string>() ?? "") + "?scene=" + p["scene"]?.GetValue<string>();
        return new PngByteQRCode(new QRCodeGenerator().CreateQrCode(text, QRCodeGenerator.ECCLevel.M)).GetGraphic(8);
    }

    JsonObject Upload()
    {
        // The raw request body is stored as the media, unlike WeChat, which takes a multipart file
        // upload.
        var id = "M" + Hash(Convert.ToBase64String(body))[..20];
        media[id] = body;
        return new JsonObject { ["type"] = q["type"], ["media_id"] = id };
    }

    JsonObject StartPay(JsonObject p)
    {
        var key = p["req_date"] + "|" + p["req_seq_id"];
        if (payments.ContainsKey(key)) return new JsonObject { ["resp_code"] = "10000000", ["resp_desc"] = "重复的请求流水号" };
        var hf = "HF" + Hash(key)[..18];
        payments[key] = new JsonObject { ["trans_stat"] = "P", ["trans_amt"] = p["trans_amt"]?.ToString(), ["hf_seq_id"] = hf, ["mer_priv"] = p["mer_priv"]?.ToString(), ["req_seq_id"] = p["req_seq_id"]?.ToString() };
        var nonce = Hash(hf)[..16];
        var payInfo = new JsonObject { ["appId"] = p["sub_appid"]?.ToString(), ["timeStamp"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(), ["nonceStr"] = nonce, ["package"] = "prepay_id=" + hf, ["signType"] = "RSA", ["paySign"] = Hash(hf + nonce) };
        return new JsonObject { ["resp_code"] = "00000000", ["resp_desc"] = "交易处理中", ["req_seq_id"] = p["req_seq_id"]?.ToString(), ["req_date"] = p["req_date"]?.ToString(), ["hf_seq_id"] = hf, ["trans_stat"] = "P", ["pay_info"] = payInfo.ToJsonString() };
    }

    JsonObject QueryPay(JsonObject p)
    {
        if (!payments.TryGetValue(p["org_req_date"] + "|" + p["org_req_seq_id"], out var pay)) return new JsonObject { ["resp_code"] = "23000001", ["resp_desc"] = "交易不存在" };
        var r = pay.DeepClone().AsObject();
        r["resp_code"] = "00000000";
        r["org_req_seq_id"] = p["org_req_seq_id"]?.ToString();
        r["org_req_date"] = p["org_req_date"]?.ToString();
        return r;
    }

    // only a test calls this: the payment of that serial becomes paid
    JsonObject MarkPaid(JsonObject p)
    {
        var pay = payments.FirstOrDefault(x => x.Value["req_seq_id"]?.ToString() == p["req_seq_id"]?.ToString()).Value;
        if (pay == null) return new JsonObject { ["resp_code"] = "23000001", ["resp_desc"] = "交易不存在" };
        pay["trans_stat"] = "S";
        pay["end_time"] = DateTime.Now.ToString("yyyyMMddHHmmss");
        return new JsonObject { ["resp_code"] = "00000000", ["hf_seq_id"] = pay["hf_seq_id"]?.ToString() };
    }
}
