/*
 * Places, lists, edits and voids orders for client KD01 through the customer and staff services,
 * checking totals, balance and coupons. Lines always claims a price of 0.01, so each expected
 * total shows that the site priced the lines itself from the store area. The figures fit S01 at 4
 * and S04 at 9 for UD01, and S01 at 6 for UD02. Place builds the full parameter list for the
 * upload call, and only balance, coupons and user vary. Most tests void their orders at the end,
 * which gives balance and coupons back.
 */
using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class OrderTests
{
    /// <summary>
    /// Up is the mini-program upload path used for every order the client places.
    /// </summary>
    const string C = "/CustomerWebservice.asmx/", S = "/seldeRel.asmx/", Up = C + "Post_UploadOrderXcx";
    static readonly string S01x3 = Lines(("S01", 3));

    /// <summary>Lines claiming the price 0.01, which the site must ignore.</summary>
    static string Lines(params (string id, int q)[] l) => JsonSerializer.Serialize(l.Select(x => new { SignID = x.id, Quantity = x.q, Price = 0.01 }));

    static string IsOk(string path, params string[] pairs) => Answer(path, pairs).GetProperty("isok").GetString();
    static decimal Dec(JsonElement x, string f) => x.GetProperty(f).GetDecimal();
    /// <summary>
    /// Keys and values alternate; ye is the balance to use and coupons is a comma list of coupon
    /// IDs, such as "402".
    /// </summary>
    static string[] Place(string json, string ye = "0", string coupons = "", string user = "UD01") => ["ClientNo", "KD01", "address", "", "StoreNo", "", "des", "", "userid", user,
        "json", json, "TotalServiceCharge", "0", "yeMoney", ye, "zkjIDList", coupons];
    static string Code(string path, params string[] pairs) => Result(path, pairs).GetProperty("TicketCode").GetString();
    static JsonElement Order(string code) => Result(S + "Get_WareHouseOrderTicket_ByTicketCode_ToGetFee", "ticketcode", code);
    static string State(string code, string state) => IsOk(C + "Post_WareHouseOrderTicket_UpdateState", "ticketcode", code, "state", state);
    /// <summary>
    /// The balance is read fresh on each call, so tests compare it before and after an order.
    /// </summary>
    static decimal Balance() => Dec(Result(C + "GetClientCapitalTotalMoney", "ClientNo", "KD01", "TicketCode", ""), "TotalMoney");
    /// <summary>
    /// Says whether coupon 402 may be used on an order of the given money; First throws if 402 is
    /// not listed.
    /// </summary>
    static string CanUse(string money) => Result(C + "GetCouponReceiveUseList", "ClientNo", "KD01", "orderMoney", money, "TicketCode", "")
        .EnumerateArray().First(x => x.GetProperty("ID").ToString() == "402").GetProperty("CanUse").GetString();

    [Fact]
    public void D1_PlaceOrder_PriceFromTheStoreAreaNotTheCaller()
    {
        var before = Balance();
        var code = Code(Up, Place(Lines(("S01", 2), ("S04", 1)), "5", "402"));
        var o = Order(code);
        // The total of 17 is two S01 at 4 plus one S04 at 9, with 5 taken from the balance and 2
        // from coupon 402.
        Assert.Equal((17m, 5m, 2m), (Dec(o, "TotalMoney"), Dec(o, "YeMoney"), Dec(o, "CouponMoney")));
        // The balance falls by exactly the 5 used, and the used coupon is no longer usable.
        Assert.Equal((before - 5, "否"), (Balance(), CanUse("100")));
        var staff = Code(S + "Post_UploadOrder", "ClientNo", "KD01", "ClientName", "", "StoreNo", "STD01", "des", "", "userid", "xsD1",
            "json", Lines(("S04", 2)), "TotalServiceCharge", "0");
        // The staff order also ignores the claimed price: 2 × 9 = 18.
        Assert.Equal(18m, Dec(Order(staff), "TotalMoney"));
        // Both orders are voided in one call by joining their codes with a comma.
        State(code + "," + staff, "作废");
    }

    [Fact]
    public void StoreAccount_LoginCatalogCartAndOrderUseTheStoreArea()
    {
        // Store account UD02 logs in with area AD2, and its S01 price of 6 drives detail, cart and
        // order alike: 3 × 6 = 18.
        Assert.Equal("AD2", Result(C + "UserLoginVis", "UserID", "UD02", "UserPwd", "").GetProperty("Area").GetString());
        Assert.Equal("6.00", Result(C + "V2GetGoodDetail", "userid", "UD02", "GoodsCode", "G1001").GetProperty("Price").GetString());
        IsOk(C + "Post_ClientPurchaseCarTable_insertOrUpdate", "useid", "UD02", "jsonData", S01x3);
        Assert.Equal(18m, Dec(Result(C + "Get_ClientPurchaseCarTable_SingleCustomerInfo", "useid", "UD02")[0], "Money"));
        Assert.Equal(18m, Dec(Order(Code(Up, Place(S01x3, user: "UD02"))), "TotalMoney"));
    }

    [Fact]
    public void FailedOrder_WritesNothing_CouponsAboveThresholdUsedOrOthersRefused()
    {
        // Counts the orders UD01 sees, to show that no failed attempt adds one.
        int Count() => Result(C + "Get_WareHouseOrderTicket_List", "userid", "UD01").GetArrayLength();
        var (n, b) = (Count(), Balance());
        // Each attempt must fail: an S06 line, no lines, a balance use of 100000, coupon 403,
        // coupon 402 on an order of only 8, and coupon 404.
        foreach (var p in new[] { Place(Lines(("S06", 1))), Place(Lines()), Place(S01x3, "100000"),
            Place(S01x3, "1", "403"), Place(Lines(("S01", 2)), "1", "402"), Place(S01x3, "1", "404") })
            Assert.Equal("fail", IsOk(Up, p));
        // Order count and balance are unchanged after all six failures.
        Assert.Equal((n, b), (Count(), Balance()));
    }

    [Fact]
    public void D2_OrderListsAndDetails()
    {
        var code = Code(Up, Place(S01x3));
        // An order worth 12 falls in the 8 fee bracket.
        Assert.Equal(8m, Dec(Order(code), "ServiceFee"));
        // The staff list finds the order by area, unaudited state and goods name 菠菜, with 50 rows
        // per page.
        Assert.Contains(code, Values(Result(S + "Get_WareHouseOrderTicket_List_NewV2", "XsUserTrueName", "", "Area", "AD", "ClientNo", "KD01", "BeginDate", "", "EndDate", "",
            "OrderType", "未审核", "PageRow", "1", "PageSize", "50", "GoodsName", "菠菜").GetProperty("rows"), "TicketCode"));
        Assert.Equal(["S01"], Values(Result(C + "Get_WareHouseOrderTicketDetail_ByTicketCode", "ticketcode", code), "SignID"));
        Assert.Contains(code, Values(Result(S + "Get_WareHouseOrderTicket_List", "userid", "xsD1", "TCid", "KD01", "TCBegindate", "", "TCEndDate", "", "TCpx", ""), "TicketCode"));
        Assert.Equal("D总店", Result(C + "Get_clientInfo_ByTicketCode", "ticketcode", code).GetProperty("StoreName").GetString());
        State(code, "作废");
    }

    [Fact]
    public void D3_ModifyOrder_AnAuditedOrderCanNoLongerBeChanged()
    {
        var code = Code(Up, Place(Lines(("S01", 2))));
        // The order-edit goods list shows the quantity 2 already ordered.
        Assert.Equal(2m, Dec(Result(C + "Get_GoodsDetail_list_OrderUpdate", "ParentCagegoryName", "蔬菜", "ticketcode", code)[0], "Quantity"));
        string[] update = ["ticketCode", code, "des", "改", "userid", "UD01", "json", Lines(("S01", 5), ("S04", 1)), "TotalServiceCharge", "5"];
        // The edit is repriced from the area: 5 × 4 + 9 = 29, so the passed service charge of 5 is
        // not in the total.
        Assert.Equal(29m, Dec(Result(C + "Post_UploadOrder_OrderUpdate", update), "TotalMoney"));
        State(code, "已审核");
        // Once the order is audited, the same edit through the staff path fails.
        Assert.Equal("fail", IsOk(S + "Post_UploadOrder_OrderUpdate", update));
        State(code, "作废");
    }

    [Fact]
    public void D4_VoidedOrderGivesBalanceAndCouponsBack_OnlyBeforeHandling()
    {
        var b = Balance();
        var code = Code(Up, Place(Lines(("S04", 2)), "3", "402"));
        Assert.Equal("ok", IsOk(C + "Post_BatchUpdateOrderState", "TicketCode", code));
        State(code, "作废");
        // Voiding returns the 3 of balance and makes coupon 402 usable again for 18.
        Assert.Equal((b, "是"), (Balance(), CanUse("18")));
        // A voided order cannot be audited, and voiding an unknown ticket fails.
        Assert.Equal(("fail", "fail"), (State(code, "已审核"), State("DDD0001", "作废")));
    }

    [Fact]
    public void D5_DeliveryFeeRulePicksTheBracket()
    {
        // Two fee brackets, 8 then 5.
        Assert.Equal([8m, 5m], Result(S + "Get_ServiceStandardInf_table", "userid", "", "ClientNo", "KD01").EnumerateArray().Select(x => Dec(x, "Fee")));
        // An order amount of 50 falls in the 5 bracket.
        Assert.Equal(5m, Dec(Result(S + "Get_ServiceStandardInf_List", "userid", "", "ClientNo", "KD01", "Number", "50")[0], "Fee"));
    }

    [Fact]
    public void D6_CartWithTheAreaPrice()
    {
        // The second post sets S04 to quantity 0, which takes it out of the cart.
        foreach (var lines in new[] { Lines(("S01", 3), ("S04", 1)), Lines(("S04", 0)) })
            IsOk(C + "Post_ClientPurchaseCarTable_insertOrUpdate", "useid", "UD01", "jsonData", lines);
        // Only S01 × 3 remains, worth 12.
        Assert.Equal(12m, Dec(Assert.Single(Result(C + "Get_ClientPurchaseCarTable_SingleCustomerInfo", "useid", "UD01").EnumerateArray()), "Money"));
    }

    [Fact]
    public void D7_MoneyRecords_DeletedOnlyByTheirAccount()
    {
        foreach (var money in new[] { "12.5", "7.5" })
            IsOk(C + "Post_ClientMoneyRecord_insert", "TicketCodeDate", "2026-01-05", "CustomerName", "老王", "allMoney", money, "AccountNo", "UD01");
        // Two records on the same day add up: 12.5 + 7.5 = 20.
        Assert.Equal(20m, Dec(Result(C + "Get_ClientPurchaseMoneyRecordBySignleDay", "month", "2026-01", "AccountNo", "UD01")[0], "allMoney"));
        var id = Result(C + "Get_ClientRecordCustomerList", "AccountNo", "UD01")[0].GetProperty("ID").ToString();
        // A delete from another account fails, while the owner's succeeds.
        Assert.Equal(("fail", "ok"), (IsOk(C + "Post_clientRecord_Delete", "AccountNo", "U001", "ID", id), IsOk(C + "Post_clientRecord_Delete", "AccountNo", "UD01", "ID", id)));
    }

    [Fact]
    public void D8_BalanceCouponsAndUnpaid()
    {
        Assert.Equal("是", CanUse("10"));
        var code = Code(Up, Place(S01x3, "2"));
        // Revoking the use returns the 2 of balance, which shows as the newest capital entry.
        IsOk(C + "Post_CouponTikcketUseRevoke", "Type", "", "UserID", "UD01", "TicketCode", code);
        var top = Result(C + "GetClientCapitalDetail", "ClientNo", "KD01", "EndDate", "", "skipsize", "1", "pageSize", "5")[0];
        Assert.Equal(("撤回抵用", 2m), (top.GetProperty("Note").GetString(), Dec(top, "Money")));
        var unpaid = Values(Result(C + "Get_ClientNotPay_List", "userid", "UD01"), "TicketCode");
        // The new order and the seeded PSD0001 both count as unpaid.
        Assert.True(unpaid.Contains(code) && unpaid.Contains("PSD0001"));
        State(code, "作废");
    }

    [Fact]
    public void D9_CouponGrantAndItsVoiding()
    {
        Assert.Contains("CD01", Values(Result(S + "Get_CouponAnnounce_List", "userid", ""), "CouponID"));
        string[] grant = ["UserID", "", "TrueName", "", "CouponID", "CD01", "ClientNoList", "KD01,NOPE"];
        // One unknown client in the list fails the whole grant.
        Assert.Equal("fail", IsOk(S + "Post_GrantCouponAnnounce", grant));
        // Index 7 holds the value of ClientNoList.
        grant[7] = "KD01";
        // Granting to KD01 alone returns the count 1.
        Assert.Equal(1, Result(S + "Post_GrantCouponAnnounce", grant).GetInt32());
        string[] fq = ["ID", Result(S + "Get_CouponAnnounceGrant_List", "clientNo", "KD01", "Type", "未使用", "BeginDate", "", "EndDate", "", "area", "AD",
            "leadUserID", "", "PageRows", "1", "PageSize", "1").GetProperty("rows")[0].GetProperty("ID").ToString(), "UserID", "", "Note", "收回"];
        // Revoking the grant works once; the second try fails.
        Assert.Equal(("ok", "fail"), (IsOk(S + "Post_CouponAnnounceGrantFq", fq), IsOk(S + "Post_CouponAnnounceGrantFq", fq)));
    }
}
