/*
 * Exercises the receivables side of the staff web service: debts per delivery ticket, repayments
 * and their discarding, customer returns taken through their approval steps, and whether clients
 * may order. Small helpers build each path from the prefix S, read the isok flag or the result
 * element, and pull decimal fields from rows so a test can compare whole arrays at once. The
 * return tests share one flow: File opens a return for a line of PSR003, then Step pushes it
 * through each role's submit call in the order the test lists. Tests change seeded tickets, so
 * amounts are read before an action and compared after it.
 */
using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class ReceivableTests
{
    /// <summary>
    /// Every staff method sits under this prefix; C8 adds a second prefix for the customer-side
    /// service.
    /// </summary>
    const string S = "/seldeRel.asmx/";

    static JsonElement R(string method, params string[] p) => Result(S + method, p);
    /// <summary>
    /// Only the isok string comes back, so a caller that needs result or msg calls Answer directly,
    /// as File does.
    /// </summary>
    static string IsOk(string method, params string[] p) => Answer(S + method, p).GetProperty("isok").GetString();
    static decimal D(JsonElement x, string f) => x.GetProperty(f).GetDecimal();
    static decimal[] Ds(JsonElement list, string f) => list.EnumerateArray().Select(x => D(x, f)).ToArray();
    static JsonElement Charge(string t) => R("Get_charge_total_detail", "TicketCode", t);
    static decimal Owe(string t) => D(Charge(t), "OweMoney");
    /// <summary>
    /// The first returnable line of PSR003; File and both return tests read its DetailID and
    /// CanReturnQuantity here, and each call fetches it afresh, so it reflects earlier returns.
    /// </summary>
    static JsonElement Can() => R("Get_CanReurntGoodsInfo", "psTicketCode", "PSR003")[0];

    /// <summary>
    /// Repays PSR002 as Rcw2 and reports isok only; the amount goes through string interpolation,
    /// so it is written with the current culture's decimal separator.
    /// </summary>
    static string Pay(decimal money) => IsOk("Post_charge_insert", "TicketCode", "PSR002", "TrueMoney", $"{money}", "description", "", "Accounttype", "",
        "ClientNO", "", "UserID", "Rcw2", "yhUserName", "");

    /// <summary>
    /// Files a return of q units on the line Can picks, under Rxs2, and hands back the whole answer
    /// so a caller can read isok or the new return ticket code in result.
    /// </summary>
    static JsonElement File(decimal q) => Answer(S + "Post_XS_InsertReturnGoods", "TotalJson", "{\"PsTicketCode\":\"PSR003\",\"XsUserID\":\"Rxs2\"}",
        "DetailJson", $"[{{\"DetailID\":{Can().GetProperty("DetailID")},\"Quantity\":{q}}}]");

    /// <summary>
    /// Submits one role's step on return ticket th: who picks the method
    /// Post_{who}_InsertReturnGoods and column names the quantity field that is set to 1.
    /// </summary>
    static string Step(string who, string th, string column)
    {
        // The detail ID is read from the return ticket itself, so the step targets the line File
        // created.
        var id = R("Get_ReturnGoodsTicketDetail", "TicketCode", th)[0].GetProperty("ID");
        string[] p = ["TotalJson", $"{{\"TicketCode\":\"{th}\",\"UserID\":\"Rxs2\"}}", "DetailJson", $"[{{\"ID\":{id},\"{column}\":1}}]"];
        // Only the Ps and Kg steps also send DetailPic; the collection expression appends that
        // pair to the same parameters.
        return IsOk($"Post_{who}_InsertReturnGoods", who is "Ps" or "Kg" ? [.. p, "DetailPic", "r.jpg"] : p);
    }

    [Fact]
    public void R1_ReceivablesByClientSalespersonAndCollector()
    {
        // Shared user and reference date, spread ahead of each debt query's own filters.
        string[] q = ["userid", "Rxs1", "CurrentDate", "2026-12-10"];
        Assert.Contains("PSR001", Values(R("Get_charged_byClienNo", [.. q, "clientNo", "KR01", "Type", "未还款", "area", ""]), "TicketCode"));
        Assert.Equal(["PSR004"], Values(R("Get_charged_byClienNo_new", [.. q, "clientNo", "", "Type", "已还款", "area", "AR", "leaduser", "Rxs1"]), "TicketCode"));
        var page = R("Get_ClientChargeList_New", "clientNo", "", "Type", "全部", "BeginDate", "", "EndDate", "", "area", "AR",
            "leadUserID", "Rxs1", "cwqrState", "未确认", "sortType", "金额", "PageRows", "0", "PageSize", "10");
        // Total and row order are checked together; with sortType set to the amount option PSR005
        // comes before PSR001.
        Assert.Equal((2, "PSR005,PSR001"), (page.GetProperty("Total").GetInt32(), string.Join(",", Values(page.GetProperty("Rows"), "TicketCode"))));
        Assert.Equal([20m, 10m], Ds(Charge("PSR001").GetProperty("Records"), "TrueMoney"));
        Assert.Equal([10m, 5m], Ds(R("Get_charge_Detail_detail", "TicketCode", "PSR001"), "TrueQuantity"));
        // Single fails if Rxs1 appears zero times or more than once in the per-person summary.
        Assert.Equal(200m, D(R("Get_charge_SinglePerson", "userid", "", "CustomerCode", "", "BeginDate", "", "EndDate", "")
            .EnumerateArray().Single(x => x.GetProperty("XsUserID").GetString() == "Rxs1"), "OweMoney"));
        Assert.Equal([80m, 10m], Ds(R("Get_AccountMoney", "userid", "Rxs1"), "Money"));
    }

    [Fact]
    public void R2_RepaymentsLowerTheDebt_BeyondItFails_DiscardRestoresItOnce()
    {
        // The debt is read first so later checks are relative: owe + 1 fails, 10 succeeds, then
        // the batch adds 5 and 2.5, so the debt falls by 17.5.
        decimal owe = Owe("PSR002");
        // Tuple items evaluate left to right, so the over-limit payment is tried before the valid
        // one.
        Assert.Equal(("fail", "ok"), (Pay(owe + 1), Pay(10)));
        Assert.Equal("ok", IsOk("Post_charge_insertNew", "TicketCode", "PSR002", "description", "", "ClientNO", "", "UserID", "Rcw2", "yhUserName", "",
            "DetailJson", "[{\"TrueMoney\":5},{\"TrueMoney\":2.5}]"));
        Assert.Equal(owe - 17.5m, Owe("PSR002"));
        // Every record on PSR002 is discarded, then the debt must equal the starting value and
        // discarding the first record again must fail.
        var ids = Charge("PSR002").GetProperty("Records").EnumerateArray().Select(x => x.GetProperty("ID").ToString()).ToArray();
        Assert.All(ids, id => Assert.Equal("ok", IsOk("Post_charge_Discard", "ID", id, "userid", "")));
        Assert.Equal((owe, "fail"), (Owe("PSR002"), IsOk("Post_charge_Discard", "ID", ids[0], "userid", "")));
    }

    [Fact]
    public void R3_ReturnsFiledByTheUserAndTheirDiscount()
    {
        Assert.Contains("THR001", Values(R("Get_ReturnGoods_ByUserid", "userid", "Rxs1", "ver", ""), "TicketCode"));
        Assert.Equal(["S01"], Values(R("Get_ReturnGoodsDetail_ByTicketCode", "ticketcode", "THR001", "userid", "Rxs1"), "SignID"));
        Assert.Equal([7m, 0m], Ds(R("Get_ReturnGoodsDetail_yh", "ticketcode", "PSR001"), "yhMoney"));
    }

    [Fact]
    public void R4_ConfirmedReturnLowersTheReceivable()
    {
        Assert.Contains("PSR003", Values(R("Get_PsReturnList", "QueryJson", "{\"ClientNo\":\"KR01\"}"), "TicketCode"));
        decimal owe = Owe("PSR003");
        string th = File(1).GetProperty("result").GetString();
        // The steps run when Assert.Equal enumerates the lazy Select, in the listed order CgJs,
        // Ps, Kg, CgCon, each setting its own quantity column to 1.
        Assert.Equal(["ok", "ok", "ok", "ok"], new[] { ("CgJs", "CgQuantity"), ("Ps", "PsQuantity"), ("Kg", "KgQuantity"), ("CgCon", "ConQuantity") }
            .Select(s => Step(s.Item1, th, s.Item2)));
        Assert.Contains(th, Values(R("Get_ReturnGoodsTicketList", "QueryJson", "{\"PsTicketCode\":\"PSR003\",\"State\":\"已确认\"}"), "TicketCode"));
        // The one confirmed unit lowers the debt by 3.5.
        Assert.Equal(owe - 3.5m, Owe("PSR003"));
    }

    [Fact]
    public void Return_BeyondReturnableOrOutOfOrderFails_OnlyAnUntakenOneIsVoided()
    {
        // Returnable quantity before any change; asking for one unit more must be refused.
        decimal can = D(Can(), "CanReturnQuantity");
        Assert.Equal("fail", File(can + 1).GetProperty("isok").GetString());
        string th = File(1).GetProperty("result").GetString(), json = $"{{\"TicketCode\":\"{th}\"}}";
        // The Ps step is tried before the earlier roles have acted and fails; voiding then
        // succeeds once and a second void fails.
        Assert.Equal(("fail", "ok", "fail"), (Step("Ps", th, "PsQuantity"), IsOk("Post_XS_ReturnGoodsTovoid", "TotalJson", json), IsOk("Post_XS_ReturnGoodsTovoid", "TotalJson", json)));
        // After the void the returnable quantity is back at its start, so the voided return holds
        // no units.
        Assert.Equal(can, D(Can(), "CanReturnQuantity"));
    }

    [Fact]
    public void C8_DiscardedLockedOrOverLimitClientsCannotOrder_CycleRecordedOnce()
    {
        // Customer-side methods live under this prefix; the local Is reads the IsCan flag from a
        // result.
        const string C = "/CustomerWebservice.asmx/";
        string Is(string path, params string[] p) => Result(path, p).GetProperty("IsCan").GetString();
        Assert.Equal(["是", "否", "否", "否"], new[] { "KR01", "KR02", "KR03", "KR04" }.Select(c => Is(S + "Get_Client_IsCanPutOrder", "ClientNo", c)));
        var limit = Result(C + "GetOrderLimit", "ClientNo", "KR03", "CurrentMoney", "0");
        // With CurrentMoney 0 KR03 is already refused and reports a debt of 150.
        Assert.Equal(("否", 150m), (limit.GetProperty("IsCan").GetString(), D(limit, "OweMoney")));
        Assert.Equal(["否", "是"], new[] { "KR03", "KR01" }.Select(c => Is(C + "IsCanPlaceOrder", "json", $"{{\"ClientNo\":\"{c}\",\"CurrentMoney\":1}}")));
        // The cycle check runs twice; the second run must still list KR05 exactly once, so
        // repeating the run records nothing new for it.
        R("HandClientUserLastOrderThanPurchasingCycle");
        Assert.Single(Values(R("HandClientUserLastOrderThanPurchasingCycle"), "ClientNo"), c => c == "KR05");
    }
}
