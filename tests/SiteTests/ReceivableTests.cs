using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class ReceivableTests
{
    const string Staff = "/seldeRel.asmx/", Customer = "/CustomerWebservice.asmx/";

    static string IsOk(JsonElement md) => md.GetProperty("isok").GetString();
    static decimal Owe(string ticket) => Result(Staff + "Get_charge_total_detail", "TicketCode", ticket).GetProperty("OweMoney").GetDecimal();
    static decimal[] Money(JsonElement list, string field) => list.EnumerateArray().Select(x => x.GetProperty(field).GetDecimal()).ToArray();

    static JsonElement Pay(string money, string user) => Answer(Staff + "Post_charge_insert", "TicketCode", "PSR002", "TrueMoney", money, "description", "",
        "Accounttype", "现金", "ClientNO", "KR01", "UserID", user, "yhUserName", "");

    static int[] Paid(string user) => Result(Staff + "Get_charge_total_detail", "TicketCode", "PSR002").GetProperty("Records").EnumerateArray()
        .Where(x => x.GetProperty("UserID").GetString() == user && x.GetProperty("State").GetString() == "正常").Select(x => x.GetProperty("ID").GetInt32()).ToArray();

    static JsonElement Discard(int id) => Answer(Staff + "Post_charge_Discard", "ID", id.ToString(), "userid", "Rxs2");

    static JsonElement FileReturn(decimal quantity)
    {
        var line = Result(Staff + "Get_CanReurntGoodsInfo", "psTicketCode", "PSR003")[0];
        return Answer(Staff + "Post_XS_InsertReturnGoods", "TotalJson", "{\"PsTicketCode\":\"PSR003\",\"XsUserID\":\"Rxs2\",\"des\":\"坏\"}",
            "DetailJson", $"[{{\"DetailID\":{line.GetProperty("DetailID")},\"Quantity\":{quantity}}}]");
    }

    static JsonElement Step(string method, string th, string column)
    {
        var id = Result(Staff + "Get_ReturnGoodsTicketDetail", "TicketCode", th)[0].GetProperty("ID");
        string[] pars = ["TotalJson", $"{{\"TicketCode\":\"{th}\",\"UserID\":\"Rxs2\"}}", "DetailJson", $"[{{\"ID\":{id},\"{column}\":1}}]"];
        return Answer(Staff + method, method.Contains("_Ps_") || method.Contains("_Kg_") ? [.. pars, "DetailPic", "r.jpg"] : pars);
    }

    [Fact]
    public void R1_ReceivablesByClientSalespersonAndCollector()
    {
        Assert.Contains("PSR001", Values(Result(Staff + "Get_charged_byClienNo", "clientNo", "KR01", "userid", "Rxs1", "Type", "未还款", "CurrentDate", "2026-12-10", "area", ""), "TicketCode"));
        Assert.Equal(["PSR004"], Values(Result(Staff + "Get_charged_byClienNo_new", "clientNo", "", "userid", "Rxs1", "Type", "已还款", "CurrentDate", "2026-12-10", "area", "AR", "leaduser", "Rxs1"), "TicketCode"));
        var page = Result(Staff + "Get_ClientChargeList_New", "clientNo", "", "Type", "全部", "BeginDate", "2026-12-01", "EndDate", "2026-12-31", "area", "AR",
            "leadUserID", "Rxs1", "cwqrState", "未确认", "sortType", "金额", "PageRows", "0", "PageSize", "10");
        Assert.Equal(2, page.GetProperty("Total").GetInt32());
        Assert.Equal(["PSR005", "PSR001"], Values(page.GetProperty("Rows"), "TicketCode"));
        var charge = Result(Staff + "Get_charge_total_detail", "TicketCode", "PSR001");
        Assert.Equal((80m, 50m), (charge.GetProperty("Money").GetDecimal(), charge.GetProperty("OweMoney").GetDecimal()));
        Assert.Equal([20m, 10m], Money(charge.GetProperty("Records"), "TrueMoney"));
        Assert.Equal(["S01", "S04"], Values(Result(Staff + "Get_charge_Detail_detail", "TicketCode", "PSR001"), "SignID"));
        var person = Result(Staff + "Get_charge_SinglePerson", "userid", "cw01", "CustomerCode", "", "BeginDate", "2026-12-01", "EndDate", "2026-12-31")
            .EnumerateArray().Single(x => x.GetProperty("XsUserID").GetString() == "Rxs1");
        Assert.Equal([290m, 90m, 200m], new[] { "Money", "PaidMoney", "OweMoney" }.Select(f => person.GetProperty(f).GetDecimal()));
        var account = Result(Staff + "Get_AccountMoney", "userid", "Rxs1");
        Assert.Equal(["现金", "微信"], Values(account, "Accounttype"));
        Assert.Equal([80m, 10m], Money(account, "Money"));
    }

    [Fact]
    public void R2_RepaymentsLowerTheDebt_DiscardRestoresIt()
    {
        decimal owe = Owe("PSR002");
        Assert.Equal("ok", IsOk(Pay("10", "Rcw2")));
        Assert.Equal("ok", IsOk(Answer(Staff + "Post_charge_insertNew", "TicketCode", "PSR002", "description", "", "ClientNO", "KR01", "UserID", "Rcw2", "yhUserName", "",
            "DetailJson", "[{\"TrueMoney\":5,\"Accounttype\":\"现金\"},{\"TrueMoney\":2.5,\"Accounttype\":\"微信\"}]")));
        Assert.Equal(owe - 17.5m, Owe("PSR002"));
        Assert.All(Paid("Rcw2"), id => Assert.Equal("ok", IsOk(Discard(id))));
        Assert.Equal(owe, Owe("PSR002"));
    }

    [Fact]
    public void Repayment_BeyondTheDebtFails_AVoidedOneRestoresItOnce()
    {
        decimal owe = Owe("PSR002");
        Assert.Equal("fail", IsOk(Pay((owe + 1).ToString(), "Rcw3")));
        Assert.Equal("ok", IsOk(Pay("1", "Rcw3")));
        int id = Paid("Rcw3").Single();
        Assert.Equal(("ok", owe), (IsOk(Discard(id)), Owe("PSR002")));
        Assert.Equal("fail", IsOk(Discard(id)));
    }

    [Fact]
    public void R3_ReturnsFiledByTheUserAndTheirDiscount()
    {
        Assert.Contains("THR001", Values(Result(Staff + "Get_ReturnGoods_ByUserid", "userid", "Rxs1", "ver", ""), "TicketCode"));
        Assert.Equal(["S01"], Values(Result(Staff + "Get_ReturnGoodsDetail_ByTicketCode", "ticketcode", "THR001", "userid", "Rxs1"), "SignID"));
        Assert.Equal([7m, 0m], Money(Result(Staff + "Get_ReturnGoodsDetail_yh", "ticketcode", "PSR001"), "yhMoney"));
    }

    [Fact]
    public void R4_ConfirmedReturnLowersTheReceivable()
    {
        Assert.Contains("PSR003", Values(Result(Staff + "Get_PsReturnList", "QueryJson", "{\"ClientNo\":\"KR01\"}"), "TicketCode"));
        decimal owe = Owe("PSR003");
        string th = FileReturn(1).GetProperty("result").GetString();
        foreach (var (method, column) in new[] { ("Post_CgJs_InsertReturnGoods", "CgQuantity"), ("Post_Ps_InsertReturnGoods", "PsQuantity"),
            ("Post_Kg_InsertReturnGoods", "KgQuantity"), ("Post_CgCon_InsertReturnGoods", "ConQuantity") })
            Assert.Equal("ok", IsOk(Step(method, th, column)));
        Assert.Contains(th, Values(Result(Staff + "Get_ReturnGoodsTicketList", "QueryJson", "{\"PsTicketCode\":\"PSR003\",\"State\":\"已确认\"}"), "TicketCode"));
        Assert.Equal(owe - 3.5m, Owe("PSR003"));
    }

    [Fact]
    public void Return_BeyondReturnableOrOutOfOrderFails_OnlyAnUntakenOneIsVoided()
    {
        decimal can = Result(Staff + "Get_CanReurntGoodsInfo", "psTicketCode", "PSR003")[0].GetProperty("CanReturnQuantity").GetDecimal();
        Assert.Equal("fail", IsOk(FileReturn(can + 1)));
        string th = FileReturn(1).GetProperty("result").GetString();
        Assert.Equal("fail", IsOk(Step("Post_Ps_InsertReturnGoods", th, "PsQuantity")));
        var voidIt = () => IsOk(Answer(Staff + "Post_XS_ReturnGoodsTovoid", "TotalJson", $"{{\"TicketCode\":\"{th}\"}}"));
        Assert.Equal(("ok", "fail"), (voidIt(), voidIt()));
        Assert.Equal(can, Result(Staff + "Get_CanReurntGoodsInfo", "psTicketCode", "PSR003")[0].GetProperty("CanReturnQuantity").GetDecimal());
    }

    [Fact]
    public void C8_DiscardedLockedOrOverLimitClientsCannotOrder_CycleRecordedOnce()
    {
        string Can(string path, params string[] p) => Result(path, p).GetProperty("IsCan").GetString();
        Assert.Equal(["是", "否", "否", "否"], new[] { "KR01", "KR02", "KR03", "KR04" }.Select(c => Can(Staff + "Get_Client_IsCanPutOrder", "ClientNo", c)));
        var limit = Result(Customer + "GetOrderLimit", "ClientNo", "KR03", "CurrentMoney", "0");
        Assert.Equal(("否", 150m, 100m), (limit.GetProperty("IsCan").GetString(), limit.GetProperty("OweMoney").GetDecimal(), limit.GetProperty("OrderLimit").GetDecimal()));
        Assert.Equal(("否", "是"), (Can(Customer + "IsCanPlaceOrder", "json", "{\"ClientNo\":\"KR03\",\"CurrentMoney\":1}"),
            Can(Customer + "IsCanPlaceOrder", "json", "{\"ClientNo\":\"KR01\",\"CurrentMoney\":1}")));
        Result(Staff + "HandClientUserLastOrderThanPurchasingCycle");
        Assert.Equal(1, Values(Result(Staff + "HandClientUserLastOrderThanPurchasingCycle"), "ClientNo").Count(c => c == "KR05"));
    }
}
