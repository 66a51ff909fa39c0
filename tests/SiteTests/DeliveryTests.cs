using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class DeliveryTests
{
    const string Staff = "/seldeRel.asmx/", Customer = "/CustomerWebservice.asmx/";

    /// <summary>Handles the order when it is still audited; today's delivery ticket made from it.</summary>
    static JsonElement Ticket(string order)
    {
        Answer(Staff + "Auto_HandleOrder_Pc", "UserID", "kg01", "TrueName", "库管甲", "TicketCodeList", order);
        return One(S("Get_WarehouseDelivery_CurrentDay", "userid", "kg01"), "OrderTicketCode", order);
    }

    static string Code(string order) => P(Ticket(order), "TicketCode");
    static JsonElement Lines(string code) => C("Get_WarehouseOutTicket_Detail", "TicketCode", code);
    static JsonElement One(JsonElement list, string field, string value) => list.EnumerateArray().Single(x => x.GetProperty(field).ToString() == value);
    static int[] Ids(JsonElement list) => list.EnumerateArray().Select(x => x.GetProperty("ID").GetInt32()).ToArray();
    static decimal Dec(JsonElement x, string field) => x.GetProperty(field).GetDecimal();
    static string P(JsonElement x, string field) => x.GetProperty(field).ToString();

    static JsonElement S(string m, params string[] p) => Result(Staff + m, p);
    static JsonElement C(string m, params string[] p) => Result(Customer + m, p);
    static void Ok(string m, params string[] p) => Assert.Equal("ok", P(Answer(Staff + m, p), "isok"));

    static string Fail(string path, params string[] pairs) { var md = Answer(path, pairs); return P(md, "isok") + ":" + P(md, "msg"); }

    [Fact]
    public void G1_Handling_MakesDeliveryTicketsAndSummedPurchaseTasks()
    {
        var r = S("Auto_HandleOrder", "UserID", "00000", "TrueName", "系统自动处理");
        var sg03 = One(r.GetProperty("PurchaseDetail"), "SignID", "SG03");
        Assert.Equal(5m, Dec(sg03, "Quantity"));
        var t = Ticket("DDG001");
        Assert.Equal(("待配送", "KG01", P(sg03, "TicketCode")),
            (P(t, "State"), P(t, "ClientNo"), P(t, "PurchaseTicketCode")));
        Assert.Equal(["SG03", "SG02"], Values(Lines(P(t, "TicketCode")), "SignID"));
        Assert.NotEqual(0, S("Get_OrderHandRecordList").GetArrayLength());
    }

    [Fact]
    public void OrderIsHandledOnce_VoidedAndUnauditedAreNot()
    {
        Ticket("DDG002");
        Assert.Equal("fail:没有可处理的已审核订单", Fail(Staff + "Auto_HandleOrder_Pc", "UserID", "kg01", "TrueName", "库管甲", "TicketCodeList", "DDG002,DDG003,DDG004"));
        S("Auto_HandleOrder", "UserID", "00000", "TrueName", "系统自动处理");
        var orders = Values(S("Get_WarehouseDelivery_CurrentDay", "userid", "kg01"), "OrderTicketCode").Where(o => o.CompareTo("DDG002") >= 0 && o.CompareTo("DDG004") <= 0);
        Assert.Equal(["DDG002"], orders);
    }

    [Fact]
    public void G2_SkipDate_StopsHandlingUntilCancelled()
    {
        string id = S("Post_FilDataInsert", "FilDate", DateTime.Now.ToString("yyyy-MM-dd"), "AddUser", "kg01").ToString();
        try
        {
            One(S("Get_FilData_List"), "ID", id);
            Assert.Equal("fail:今天是过滤日期，不处理订单", Fail(Staff + "Auto_HandleOrder", "UserID", "00000", "TrueName", "系统自动处理"));
        }
        finally
        {
            Ok("Post_FilData_Cancel", "ID", id, "AddName", "kg01");
        }
        Assert.DoesNotContain(int.Parse(id), Ids(S("Get_FilData_List")));
    }

    [Fact]
    public void G3_DailyOverview_SumsTodaysLines()
    {
        Ticket("DDG001"); Ticket("DDG002");
        Assert.Equal(5m, Dec(One(S("Get_EveryDayDeliveryDemand", "userid", "kg01"), "SignID", "SG03"), "Quantity"));
        Assert.Contains("KG01", Values(S("Get_CurrentDayClientName", "userid", "kg01"), "ClientNo"));
        Assert.Equal("120.1,30.2", P(One(S("Get_CurrentDayClientNameToMap", "userid", "kg01"), "ClientNo", "KG01"), "LongitudeAndLatitude"));
    }

    [Fact]
    public void G4_WarehouseChecks()
    {
        int id = Ids(Lines(Code("DDG005")))[0];
        Assert.Contains("AG", Values(S("Get_CkConfirmArea", "userid", "kg01"), "Area"));
        Assert.Contains("SG01", Values(S("Get_CkConfirmGoods", "userid", "kg01"), "SignID"));
        Assert.Contains(id, Ids(S("Get_NeedConfirmCkDetail", "userid", "kg01", "ClientArea", "AG")));
        Ok("Post_NeedConfirmCk_Update", "ID", id.ToString(), "TrueQuantity", "1.9", "ConfirmPerson", "库管甲");
        Assert.DoesNotContain(id, Ids(S("Get_NeedConfirmCkDetail", "userid", "kg01", "ClientArea", "AG")));

        string hk = S("Post_HKAddOrUpdate", "HKJson", "{\"Area\":\"AG\",\"ClientNo\":\"KG01\",\"SignID\":\"SG01\",\"Quantity\":3}").ToString();
        S("Post_HKAddOrUpdate", "HKJson", "{\"ID\":" + hk + ",\"Quantity\":4}");
        Ok("Post_NeedHkConfirm_Update", "ID", hk, "TrueQuantity", "3.5", "ConfirmPerson", "库管甲");
        var row = One(S("Get_HkConfirmList", "QueryJson", "{\"ClientNo\":\"KG01\",\"IsConfirm\":\"是\"}"), "ID", hk);
        Assert.Equal((4m, 3.5m), (Dec(row, "Quantity"), Dec(row, "TrueQuantity")));
    }

    [Fact]
    public void G5_VehicleChecks()
    {
        int id = Ids(Lines(Code("DDG005")))[1];
        Assert.Contains(id, Ids(S("Get_CkCarVerify_YesOrNo", "userid", "kg01", "type", "否")));
        Ok("Post_CkCarVerify_Update", "type", "是", "Userid", "kg01", "ID", id.ToString(), "number", "2.2");
        Assert.Contains(id, Ids(S("UNI_Get_CkCarVerify", "json", "{\"type\":\"是\",\"ClientNo\":\"KG01\"}")));
        Assert.True(Dec(One(S("Get_CkCarClientList", "userid", "kg01"), "ClientNo", "KG01"), "Checked") >= 1);
    }

    [Fact]
    public void G6_Loading_RecordsPlateAndQuantity()
    {
        string code = Code("DDG005");
        Assert.Contains(code, Values(S("GetOutLoadingCarTicketList", "Userid", "kg01", "type", "否"), "TicketCode"));
        foreach (var l in Lines(code).EnumerateArray())
            Ok("Post_OutLoadingCarTicketInfo_upload", "ID", P(l, "ID"), "PlatNumber", "浙A12345", "ZcQuntity", P(l, "Quantity"), "userid", "kg01");
        Assert.Contains(code, Values(S("GetOutLoadingCarTicketList", "Userid", "kg01", "type", "是"), "TicketCode"));
        var info = S("GetOutLoadingCarTicketInfo", "TicketCode", code);
        Assert.Equal("浙A12345", P(info, "PlatNumber"));
        Assert.Equal(2.2m, Dec(info.GetProperty("Detail")[1], "ZcQuantity"));
    }

    [Fact]
    public void G7_Packing_MarksLinesPacked()
    {
        var ids = Ids(Lines(Code("DDG005")));
        Assert.Subset(Ids(S("Get_PackOutConfirmList", "UserID", "kg01")).ToHashSet(), ids.ToHashSet());
        Ok("Post_PackOutConfirmUpload", "UserID", "kg01", "UserTrueName", "库管甲", "DetailJson", "[" + string.Join(",", ids.Select(i => "{\"ID\":" + i + "}")) + "]");
        Assert.Empty(Ids(S("Get_PackOutConfirmList", "UserID", "kg01")).Intersect(ids));
    }

    [Fact]
    public void G8_DeliveryConfirmation_WritesTheReceivableOnce()
    {
        string code = Code("DDG006");
        var line = P(One(Lines(code), "SignID", "SG01"), "ID");
        string[] confirm = ["ticketcode", code, "note", "放门口", "jsondata", "[{\"ID\":" + line + ",\"TrueQuantity\":3.8}]", "userid", "sj01", "useridname", "司机甲", "ServerCharge", "4"];
        var charge = S("Post_PeiSongQueRen_upload", confirm);
        Assert.Equal((23.5m, 0m), (Dec(charge[0], "Money"), Dec(charge[0], "PaidMoney")));
        Assert.Equal("已送达", P(C("Get_WarehouseOutTicket_Total", "TicketCode", code), "State"));
        Assert.Equal("fail:该配送单已确认送达", Fail(Staff + "Post_PeiSongQueRen_upload", confirm));
        // paid online: no receivable
        confirm[1] = Code("DDG007");
        confirm[5] = "[]";
        Assert.Equal(0, S("Post_PeiSongQueRen_upload", confirm).GetArrayLength());
    }

    [Fact]
    public void G9_ClientSeesItsDeliveryTickets()
    {
        string code = Code("DDG001"), today = DateTime.Now.ToString("yyyy-MM-dd");
        Assert.Contains(code, Values(C("Get_WarehouseOutTicket_List", "userid", "UG01"), "TicketCode"));
        Assert.Contains(code, Values(C("Get_WarehouseOutTicket_List_Today", "Userid", "UG01", "beginDate", today, "endDate", today), "TicketCode"));
        Assert.Equal("KG01", P(C("Get_WarehouseOutTicket_Total", "TicketCode", code), "ClientNo"));
        Assert.Equal(Values(Lines(code), "SignID"), Values(C("Get_WarehouseOutTicketDetail_List_Today", "TicketCode", code), "SignID"));
        Assert.Equal("fail:没有找到该配送单", Fail(Customer + "Get_WarehouseOutTicket_Total", "TicketCode", "NOPE"));
    }

    [Fact]
    public void G10_Printing_QueuesATicketOnce()
    {
        string code = Code("DDG002");
        Assert.Contains(code, Values(S("GetNeedPrintTicket", "userid", "kg01"), "TicketCode"));
        Assert.Contains(code, Values(S("GetNeedPrintGoods", "userid", "kg01", "ClientNo", "KG01"), "TicketCode"));
        Assert.Equal("鲜达配送", P(S("Print_GetCustomerInfo", "userid", "kg01", "ClientNo", "KG01", "TicketCode", code), "CustomerName"));

        Ok("Post_PsPrintOrder_Insert_Single", "userid", "kg01", "ticketCode", code);
        Assert.Equal("fail:该单已在打印列表或不存在", Fail(Staff + "Post_PsPrintOrder_Insert_Single", "userid", "kg01", "ticketCode", code));
        Assert.Equal(0, S("Post_PsPrintOrder_Insert", "userid", "kg01", "ticketCodeList", code).GetInt32());
        One(S("Get_PrintOrder_List", "userid", "kg01", "type", "未打印"), "TicketCode", code);

        Ok("UserConnectPrint_Insert", "userid", "kg01", "serviceId", "BT-G01", "name", "打印机G", "clientNo", "KG01", "TicketCode", code);
        Assert.Equal("BT-G01", P(S("UserConnectPrint_Return", "userid", "kg01"), "ServiceId"));
        One(S("Get_PrintOrder_List", "userid", "kg01", "type", "已打印"), "TicketCode", code);
        Assert.DoesNotContain(code, Values(S("GetNeedPrintTicket", "userid", "kg01"), "TicketCode"));

        int Rank(string num) => S("Post_TiketCodeRankInfo_insertOrupdate", "ClientNo", "KG01", "ClientName", "配送测试饭店", "ClientArea", "AG", "Num", num, "userid", "kg01", "useridname", "库管甲").GetInt32();
        Assert.Equal(Rank("2") + 3, Rank("3"));
    }
}
