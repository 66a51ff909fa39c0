using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class ReceivableTests
{
    const string S = "/seldeRel.asmx/";

    static string Ok(string method, params string[] p) => Answer(S + method, p).GetProperty("isok").GetString();
    static JsonElement Charge(string ticket) => Result(S + "Get_charge_total_detail", "TicketCode", ticket);
    static decimal Owe(string ticket) => Charge(ticket).GetProperty("OweMoney").GetDecimal();
    static decimal[] Num(JsonElement list, string field) => list.EnumerateArray().Select(x => x.GetProperty(field).GetDecimal()).ToArray();
    static decimal CanReturn() => Result(S + "Get_CanReurntGoodsInfo", "psTicketCode", "PSR003")[0].GetProperty("CanReturnQuantity").GetDecimal();

    static string Pay(object money) => Ok("Post_charge_insert", "TicketCode", "PSR002", "TrueMoney", money.ToString(), "description", "", "Accounttype", "现金",
        "ClientNO", "KR01", "UserID", "Rcw2", "yhUserName", "");

    static JsonElement FileReturn(decimal quantity) => Answer(S + "Post_XS_InsertReturnGoods", "TotalJson", "{\"PsTicketCode\":\"PSR003\",\"XsUserID\":\"Rxs2\"}",
        "DetailJson", $"[{{\"DetailID\":{Result(S + "Get_CanReurntGoodsInfo", "psTicketCode", "PSR003")[0].GetProperty("DetailID")},\"Quantity\":{quantity}}}]");

    static string Step(string method, string th, string column)
    {
        var id = Result(S + "Get_ReturnGoodsTicketDetail", "TicketCode", th)[0].GetProperty("ID");
        string[] p = ["TotalJson", $"{{\"TicketCode\":\"{th}\",\"UserID\":\"Rxs2\"}}", "DetailJson", $"[{{\"ID\":{id},\"{column}\":1}}]"];
        return Ok(method, column is "PsQuantity" or "KgQuantity" ? [.. p, "DetailPic", "r.jpg"] : p);
    }

    [Fact]
    public void R1_ReceivablesByClientSalespersonAndCollector()
    {
        Assert.Contains("PSR001", Values(Result(S + "Get_charged_byClienNo", "clientNo", "KR01", "userid", "Rxs1", "Type", "未还款", "CurrentDate", "2026-12-10", "area", ""), "TicketCode"));
        Assert.Equal(["PSR004"], Values(Result(S + "Get_charged_byClienNo_new", "clientNo", "", "userid", "Rxs1", "Type", "已还款", "CurrentDate", "2026-12-10", "area", "AR", "leaduser", "Rxs1"), "TicketCode"));
        var page = Result(S + "Get_ClientChargeList_New", "clientNo", "", "Type", "全部", "BeginDate", "2026-12-01", "EndDate", "2026-12-31", "area", "AR",
            "leadUserID", "Rxs1", "cwqrState", "未确认", "sortType", "金额", "PageRows", "0", "PageSize", "10");
        Assert.Equal((2, "PSR005,PSR001"), (page.GetProperty("Total").GetInt32(), string.Join(",", Values(page.GetProperty("Rows"), "TicketCode"))));
        Assert.Equal([20m, 10m], Num(Charge("PSR001").GetProperty("Records"), "TrueMoney"));
        Assert.Equal([10m, 5m], Num(Result(S + "Get_charge_Detail_detail", "TicketCode", "PSR001"), "TrueQuantity"));
        var person = Result(S + "Get_charge_SinglePerson", "userid", "cw01", "CustomerCode", "", "BeginDate", "2026-12-01", "EndDate", "2026-12-31")
            .EnumerateArray().Single(x => x.GetProperty("XsUserID").GetString() == "Rxs1");
        Assert.Equal([290m, 90m, 200m], new[] { "Money", "PaidMoney", "OweMoney" }.Select(f => person.GetProperty(f).GetDecimal()));
        var account = Result(S + "Get_AccountMoney", "userid", "Rxs1");
        Assert.Equal(["现金", "微信"], Values(account, "Accounttype"));
        Assert.Equal([80m, 10m], Num(account, "Money"));
    }

    [Fact]
    public void R2_RepaymentsLowerTheDebt_BeyondItFails_DiscardRestoresItOnce()
    {
        decimal owe = Owe("PSR002");
        Assert.Equal(("fail", "ok"), (Pay(owe + 1), Pay(10)));
        Assert.Equal("ok", Ok("Post_charge_insertNew", "TicketCode", "PSR002", "description", "", "ClientNO", "KR01", "UserID", "Rcw2", "yhUserName", "",
            "DetailJson", "[{\"TrueMoney\":5,\"Accounttype\":\"现金\"},{\"TrueMoney\":2.5,\"Accounttype\":\"微信\"}]"));
        Assert.Equal(owe - 17.5m, Owe("PSR002"));
        var ids = Charge("PSR002").GetProperty("Records").EnumerateArray().Where(x => x.GetProperty("UserID").GetString() == "Rcw2" && x.GetProperty("State").GetString() == "正常")
            .Select(x => x.GetProperty("ID").ToString()).ToArray();
        Assert.All(ids, id => Assert.Equal("ok", Ok("Post_charge_Discard", "ID", id, "userid", "Rxs2")));
        Assert.Equal(owe, Owe("PSR002"));
        Assert.Equal("fail", Ok("Post_charge_Discard", "ID", ids[0], "userid", "Rxs2"));
    }

    [Fact]
    public void R3_ReturnsFiledByTheUserAndTheirDiscount()
    {
        Assert.Contains("THR001", Values(Result(S + "Get_ReturnGoods_ByUserid", "userid", "Rxs1", "ver", ""), "TicketCode"));
        Assert.Equal(["S01"], Values(Result(S + "Get_ReturnGoodsDetail_ByTicketCode", "ticketcode", "THR001", "userid", "Rxs1"), "SignID"));
        Assert.Equal([7m, 0m], Num(Result(S + "Get_ReturnGoodsDetail_yh", "ticketcode", "PSR001"), "yhMoney"));
    }

    [Fact]
    public void R4_ConfirmedReturnLowersTheReceivable()
    {
        Assert.Contains("PSR003", Values(Result(S + "Get_PsReturnList", "QueryJson", "{\"ClientNo\":\"KR01\"}"), "TicketCode"));
        decimal owe = Owe("PSR003");
        string th = FileReturn(1).GetProperty("result").GetString();
        Assert.Equal(["ok", "ok", "ok", "ok"], new[] { ("CgJs", "CgQuantity"), ("Ps", "PsQuantity"), ("Kg", "KgQuantity"), ("CgCon", "ConQuantity") }
            .Select(s => Step($"Post_{s.Item1}_InsertReturnGoods", th, s.Item2)));
        Assert.Contains(th, Values(Result(S + "Get_ReturnGoodsTicketList", "QueryJson", "{\"PsTicketCode\":\"PSR003\",\"State\":\"已确认\"}"), "TicketCode"));
        Assert.Equal(owe - 3.5m, Owe("PSR003"));
    }

    [Fact]
    public void Return_BeyondReturnableOrOutOfOrderFails_OnlyAnUntakenOneIsVoided()
    {
        decimal can = CanReturn();
        Assert.Equal("fail", FileReturn(can + 1).GetProperty("isok").GetString());
        string th = FileReturn(1).GetProperty("result").GetString(), json = $"{{\"TicketCode\":\"{th}\"}}";
        Assert.Equal("fail", Step("Post_Ps_InsertReturnGoods", th, "PsQuantity"));
        Assert.Equal(("ok", "fail"), (Ok("Post_XS_ReturnGoodsTovoid", "TotalJson", json), Ok("Post_XS_ReturnGoodsTovoid", "TotalJson", json)));
        Assert.Equal(can, CanReturn());
    }

    [Fact]
    public void C8_DiscardedLockedOrOverLimitClientsCannotOrder_CycleRecordedOnce()
    {
        string Can(string path, params string[] p) => Result(path, p).GetProperty("IsCan").GetString();
        Assert.Equal(["是", "否", "否", "否"], new[] { "KR01", "KR02", "KR03", "KR04" }.Select(c => Can(S + "Get_Client_IsCanPutOrder", "ClientNo", c)));
        var limit = Result("/CustomerWebservice.asmx/GetOrderLimit", "ClientNo", "KR03", "CurrentMoney", "0");
        Assert.Equal(("否", 150m, 100m), (limit.GetProperty("IsCan").GetString(), limit.GetProperty("OweMoney").GetDecimal(), limit.GetProperty("OrderLimit").GetDecimal()));
        Assert.Equal(["否", "是"], new[] { "KR03", "KR01" }.Select(c => Can("/CustomerWebservice.asmx/IsCanPlaceOrder", "json", $"{{\"ClientNo\":\"{c}\",\"CurrentMoney\":1}}")));
        Result(S + "HandClientUserLastOrderThanPurchasingCycle");
        Assert.Single(Values(Result(S + "HandClientUserLastOrderThanPurchasingCycle"), "ClientNo").Where(c => c == "KR05"));
    }
}
