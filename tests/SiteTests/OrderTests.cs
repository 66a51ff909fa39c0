using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class OrderTests
{
    const string C = "/CustomerWebservice.asmx/", S = "/seldeRel.asmx/";
    static readonly string S01x3 = Lines(("S01", 3));

    /// <summary>Order or cart lines, each claiming the price 0.01 that the site must ignore.</summary>
    static string Lines(params (string id, int q)[] l) => JsonSerializer.Serialize(l.Select(x => new { SignID = x.id, Quantity = x.q, Price = 0.01 }));

    static string Ok(string path, params string[] pairs) => Answer(path, pairs).GetProperty("isok").GetString();
    static decimal Dec(JsonElement x, string f) => x.GetProperty(f).GetDecimal();
    static JsonElement Place(string json, string ye = "0", string coupons = "") => Answer(C + "Post_UploadOrderXcx", "ClientNo", "KD01", "address", "",
        "StoreNo", "", "des", "", "userid", "UD01", "json", json, "TotalServiceCharge", "0", "yeMoney", ye, "zkjIDList", coupons);
    static string Code(JsonElement md)
    {
        Assert.True(md.GetProperty("isok").GetString() == "ok", md.ToString());
        return JsonDocument.Parse(md.GetProperty("result").GetString()).RootElement.GetProperty("TicketCode").GetString();
    }
    static JsonElement Order(string code) => Result(S + "Get_WareHouseOrderTicket_ByTicketCode_ToGetFee", "ticketcode", code);
    static string State(string code, string state) => Ok(C + "Post_WareHouseOrderTicket_UpdateState", "ticketcode", code, "state", state);
    static decimal Balance() => Dec(Result(C + "GetClientCapitalTotalMoney", "ClientNo", "KD01", "TicketCode", ""), "TotalMoney");
    static string Grant(string client)
    {
        Assert.Equal(1, Result(S + "Post_GrantCouponAnnounce", "UserID", "xsD1", "TrueName", "销售丁", "CouponID", "CD01", "ClientNoList", client).GetInt32());
        return Result(S + "Get_CouponAnnounceGrant_List", "clientNo", client, "Type", "未使用", "BeginDate", "", "EndDate", "", "area", "AD", "leadUserID", "",
            "PageRows", "1", "PageSize", "1").GetProperty("rows")[0].GetProperty("ID").ToString();
    }
    static string CanUse(string money, string id) => Result(C + "GetCouponReceiveUseList", "ClientNo", "KD01", "orderMoney", money, "TicketCode", "")
        .EnumerateArray().First(x => x.GetProperty("ID").ToString() == id).GetProperty("CanUse").GetString();

    [Fact]
    public void D1_PlaceOrder_PriceFromTheStoreAreaNotTheCaller()
    {
        var (before, coupon) = (Balance(), Grant("KD01"));
        var code = Code(Place(Lines(("S01", 2), ("S04", 1)), "5", coupon));
        var o = Order(code);
        Assert.Equal((17m, 5m, 2m, "未审核"), (Dec(o, "TotalMoney"), Dec(o, "YeMoney"), Dec(o, "CouponMoney"), o.GetProperty("State").GetString()));
        Assert.Equal([4m, 9m], Result(C + "Get_WareHouseOrderTicketDetail_ByTicketCode", "ticketcode", code).EnumerateArray().Select(x => Dec(x, "Price")));
        Assert.Equal((before - 5, "否"), (Balance(), CanUse("100", coupon)));
        var staff = Code(Answer(S + "Post_UploadOrder", "ClientNo", "KD01", "ClientName", "", "StoreNo", "STD01", "des", "", "userid", "xsD1",
            "json", Lines(("S04", 2)), "TotalServiceCharge", "0"));
        Assert.Equal(18m, Dec(Order(staff), "TotalMoney"));
        Assert.Equal("ok", Ok(C + "Post_BatchUpdateOrderState", "TicketCode", code + "," + staff));
        Assert.Equal(("ok", "ok"), (State(code, "作废"), State(staff, "作废")));
    }

    [Fact]
    public void FailedOrder_WritesNothing_CouponsAboveThresholdUsedOrOthersRefused()
    {
        int Count() => Result(C + "Get_WareHouseOrderTicket_List", "userid", "UD01").GetArrayLength();
        var (n, b) = (Count(), Balance());
        foreach (var md in new[] { Place(Lines(("S06", 1))), Place(Lines()), Place(S01x3, "100000"),
            Place(S01x3, "1", "403"), Place(S01x3, "1", "402"), Place(S01x3, "1", "404") })
            Assert.Equal("fail", md.GetProperty("isok").GetString());
        Assert.Equal((n, b), (Count(), Balance()));
    }

    [Fact]
    public void D2_OrderListsAndDetails()
    {
        var code = Code(Place(S01x3));
        Assert.Equal(8m, Dec(Order(code), "ServiceFee"));
        var today = DateTime.Now.ToString("yyyy-MM-dd");
        var page = Result(S + "Get_WareHouseOrderTicket_List_NewV2", "XsUserTrueName", "销售丁", "Area", "AD", "ClientNo", "KD01", "BeginDate", today, "EndDate", today,
            "OrderType", "未审核", "PageRow", "1", "PageSize", "50", "GoodsName", "菠菜");
        Assert.Contains(code, Values(page.GetProperty("rows"), "TicketCode"));
        Assert.Equal(["S01"], Values(Result(C + "Get_WareHouseOrderTicketDetailByTicketCode", "QueryJson", $"{{\"TicketCode\":\"{code}\"}}"), "SignID"));
        Assert.Contains(code, Values(Result(S + "Get_WareHouseOrderTicket_List", "userid", "xsD1", "TCid", "KD01", "TCBegindate", "", "TCEndDate", "", "TCpx", ""), "TicketCode"));
        Assert.Equal("订单测试饭店总店", Result(C + "Get_clientInfo_ByTicketCode", "ticketcode", code).GetProperty("StoreName").GetString());
        State(code, "作废");
    }

    [Fact]
    public void D3_ModifyOrder_AnAuditedOrderCanNoLongerBeChanged()
    {
        var code = Code(Place(Lines(("S01", 2))));
        var goods = Result(C + "Get_GoodsDetail_list_OrderUpdate", "ParentCagegoryName", "蔬菜", "ticketcode", code);
        Assert.Equal(("S01", 2m), (goods[0].GetProperty("SignID").GetString(), Dec(goods[0], "Quantity")));
        string[] update = ["ticketCode", code, "des", "改", "userid", "UD01", "json", Lines(("S01", 5), ("S04", 1)), "TotalServiceCharge", "5"];
        Assert.Equal(29m, Dec(Result(C + "Post_UploadOrder_OrderUpdate", update), "TotalMoney"));
        Assert.Equal("ok", State(code, "已审核"));
        Assert.Equal("fail", Ok(S + "Post_UploadOrder_OrderUpdate", update));
        State(code, "作废");
    }

    [Fact]
    public void D4_VoidedOrderGivesBalanceAndCouponsBack_OnlyBeforeHandling()
    {
        var (b, coupon) = (Balance(), Grant("KD01"));
        var code = Code(Place(Lines(("S04", 2)), "3", coupon));
        Assert.Equal("ok", Ok(S + "Post_WareHouseOrderTicket_UpdateState", "ticketcode", code, "state", "作废"));
        Assert.Equal((b, "是"), (Balance(), CanUse("18", coupon)));
        Assert.Equal(("fail", "fail"), (State(code, "已审核"), State("DDD0001", "作废")));
    }

    [Fact]
    public void D5_DeliveryFeeRulePicksTheBracket()
    {
        Assert.Equal([8m, 5m, 0m], Result(S + "Get_ServiceStandardInf_table", "userid", "xsD1", "ClientNo", "KD01").EnumerateArray().Select(x => Dec(x, "Fee")));
        decimal Fee(string money) => Dec(Result(S + "Get_ServiceStandardInf_List", "userid", "xsD1", "ClientNo", "KD01", "Number", money)[0], "Fee");
        Assert.Equal((8m, 5m), (Fee("49.99"), Fee("50")));
    }

    [Fact]
    public void D6_CartWithTheAreaPrice()
    {
        foreach (var lines in new[] { Lines(("S01", 3), ("S04", 1)), Lines(("S04", 0)) })
            Assert.Equal("ok", Ok(C + "Post_ClientPurchaseCarTable_insertOrUpdate", "useid", "UD01", "jsonData", lines));
        var cart = Result(C + "Get_ClientPurchaseCarTable_SingleCustomerInfo", "useid", "UD01");
        Assert.Equal(["S01"], Values(cart, "SignID"));
        Assert.Equal(12m, Dec(cart[0], "Money"));
    }

    [Fact]
    public void D7_MoneyRecords_DeletedOnlyByTheirAccount()
    {
        foreach (var (name, money) in new[] { ("老王", "12.5"), ("老李", "7.5") })
            Assert.Equal("ok", Ok(C + "Post_ClientMoneyRecord_insert", "TicketCodeDate", "2026-01-05", "CustomerName", name, "allMoney", money, "AccountNo", "UD01"));
        Assert.Equal(20m, Dec(Result(C + "Get_ClientPurchaseMoneyRecordBySignleDay", "month", "2026-01", "AccountNo", "UD01")[0], "allMoney"));
        var ids = Result(C + "Get_ClientRecordCustomerList", "AccountNo", "UD01").EnumerateArray().Select(x => x.GetProperty("ID").ToString()).ToArray();
        Assert.Equal("fail", Ok(C + "Post_clientRecord_Delete", "AccountNo", "U001", "ID", ids[0]));
        Assert.All(ids, id => Assert.Equal("ok", Ok(C + "Post_clientRecord_Delete", "AccountNo", "UD01", "ID", id)));
    }

    [Fact]
    public void D8_BalanceCouponsAndUnpaid()
    {
        Assert.Contains("充值", Values(Result(C + "GetClientCapitalDetail", "ClientNo", "KD01", "EndDate", "", "skipsize", "1", "pageSize", "500"), "Note"));
        Assert.Equal(("是", "否", "否"), (CanUse("600", "402"), CanUse("100", "402"), CanUse("600", "404")));
        var code = Code(Place(S01x3, "2"));
        var b = Balance();
        Assert.Equal("ok", Ok(C + "Post_CouponTikcketUseRevoke", "Type", "", "UserID", "UD01", "TicketCode", code));
        Assert.Equal(b + 2, Balance());
        var unpaid = Values(Result(C + "Get_ClientNotPay_List", "userid", "UD01"), "TicketCode");
        Assert.True(unpaid.Contains(code) && unpaid.Contains("PSD0001"));
        State(code, "作废");
    }

    [Fact]
    public void D9_CouponGrantAndItsVoiding()
    {
        Assert.Contains("CD01", Values(Result(S + "Get_CouponAnnounce_List", "userid", "xsD1"), "CouponID"));
        Assert.Equal("fail", Ok(S + "Post_GrantCouponAnnounce", "UserID", "xsD1", "TrueName", "", "CouponID", "CD01", "ClientNoList", "KD02,NOPE"));
        var id = Grant("KD02");
        Assert.Equal("ok", Ok(S + "Post_CouponAnnounceGrantFq", "ID", id, "UserID", "xsD1", "Note", "收回"));
        Assert.Equal("fail", Ok(S + "Post_CouponAnnounceGrantFq", "ID", id, "UserID", "xsD1", "Note", "收回"));
    }
}
