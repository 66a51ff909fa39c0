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
        return One(Result(Staff + "Get_WarehouseDelivery_CurrentDay", "userid", "kg01"), "OrderTicketCode", order);
    }

    static string Code(string order) => Ticket(order).GetProperty("TicketCode").GetString();
    static JsonElement Lines(string code) => Result(Customer + "Get_WarehouseOutTicket_Detail", "TicketCode", code);
    static JsonElement One(JsonElement list, string field, string value) => list.EnumerateArray().Single(x => x.GetProperty(field).ToString() == value);
    static int[] Ids(JsonElement list) => list.EnumerateArray().Select(x => x.GetProperty("ID").GetInt32()).ToArray();
    static decimal Dec(JsonElement x, string field) => x.GetProperty(field).GetDecimal();

    static void Ok(string path, params string[] pairs) => Assert.Equal("ok", Answer(path, pairs).GetProperty("isok").GetString());

    static string Fail(string path, params string[] pairs)
    {
        var md = Answer(path, pairs);
        Assert.Equal("fail", md.GetProperty("isok").GetString());
        return md.GetProperty("msg").GetString();
    }

    [Fact]
    public void G1_Handling_MakesDeliveryTicketsAndSummedPurchaseTasks()
    {
        var r = Result(Staff + "Auto_HandleOrder", "UserID", "00000", "TrueName", "系统自动处理");
        var sg03 = One(r.GetProperty("PurchaseDetail"), "SignID", "SG03");
        Assert.Equal(5m, Dec(sg03, "Quantity"));
        var t = Ticket("DDG001");
        Assert.Equal(("待配送", "KG01", sg03.GetProperty("TicketCode").GetString()),
            (t.GetProperty("State").GetString(), t.GetProperty("ClientNo").GetString(), t.GetProperty("PurchaseTicketCode").GetString()));
        Assert.Equal(["SG03", "SG02"], Values(Lines(t.GetProperty("TicketCode").GetString()), "SignID"));
        Assert.NotEqual(0, Result(Staff + "Get_OrderHandRecordList").GetArrayLength());
    }

    [Fact]
    public void OrderIsHandledOnce_VoidedAndUnauditedAreNot()
    {
        Ticket("DDG002");
        Assert.Equal("没有可处理的已审核订单", Fail(Staff + "Auto_HandleOrder_Pc", "UserID", "kg01", "TrueName", "库管甲", "TicketCodeList", "DDG002,DDG003,DDG004"));
        Result(Staff + "Auto_HandleOrder", "UserID", "00000", "TrueName", "系统自动处理");
        var orders = Values(Result(Staff + "Get_WarehouseDelivery_CurrentDay", "userid", "kg01"), "OrderTicketCode");
        Assert.Single(orders, "DDG002");
        Assert.DoesNotContain("DDG003", orders);
        Assert.DoesNotContain("DDG004", orders);
    }

    [Fact]
    public void G2_SkipDate_StopsHandlingUntilCancelled()
    {
        string id = Result(Staff + "Post_FilDataInsert", "FilDate", DateTime.Now.ToString("yyyy-MM-dd"), "AddUser", "kg01").ToString();
        try
        {
            One(Result(Staff + "Get_FilData_List"), "ID", id);
            Assert.Equal("今天是过滤日期，不处理订单", Fail(Staff + "Auto_HandleOrder", "UserID", "00000", "TrueName", "系统自动处理"));
        }
        finally
        {
            Ok(Staff + "Post_FilData_Cancel", "ID", id, "AddName", "kg01");
        }
        Assert.DoesNotContain(int.Parse(id), Ids(Result(Staff + "Get_FilData_List")));
    }

    [Fact]
    public void G3_DailyOverview_SumsTodaysLines()
    {
        Ticket("DDG001");
        Ticket("DDG002");
        Assert.Equal(5m, Dec(One(Result(Staff + "Get_EveryDayDeliveryDemand", "userid", "kg01"), "SignID", "SG03"), "Quantity"));
        Assert.Contains("KG01", Values(Result(Staff + "Get_CurrentDayClientName", "userid", "kg01"), "ClientNo"));
        var map = One(Result(Staff + "Get_CurrentDayClientNameToMap", "userid", "kg01"), "ClientNo", "KG01");
        Assert.Equal("120.1,30.2", map.GetProperty("LongitudeAndLatitude").GetString());
    }

    [Fact]
    public void G4_WarehouseChecks()
    {
        int id = Lines(Code("DDG005"))[0].GetProperty("ID").GetInt32();
        Assert.Contains("AG", Values(Result(Staff + "Get_CkConfirmArea", "userid", "kg01"), "Area"));
        Assert.Contains("SG01", Values(Result(Staff + "Get_CkConfirmGoods", "userid", "kg01"), "SignID"));
        Assert.Contains(id, Ids(Result(Staff + "Get_NeedConfirmCkDetail", "userid", "kg01", "ClientArea", "AG")));
        Ok(Staff + "Post_NeedConfirmCk_Update", "ID", id.ToString(), "TrueQuantity", "1.9", "ConfirmPerson", "库管甲");
        Assert.DoesNotContain(id, Ids(Result(Staff + "Get_NeedConfirmCkDetail", "userid", "kg01", "ClientArea", "AG")));

        string hk = Result(Staff + "Post_HKAddOrUpdate", "HKJson", "{\"Area\":\"AG\",\"ClientNo\":\"KG01\",\"SignID\":\"SG01\",\"Quantity\":3}").ToString();
        Result(Staff + "Post_HKAddOrUpdate", "HKJson", "{\"ID\":" + hk + ",\"Quantity\":4}");
        Ok(Staff + "Post_NeedHkConfirm_Update", "ID", hk, "TrueQuantity", "3.5", "ConfirmPerson", "库管甲");
        var row = One(Result(Staff + "Get_HkConfirmList", "QueryJson", "{\"ClientNo\":\"KG01\",\"IsConfirm\":\"是\"}"), "ID", hk);
        Assert.Equal((4m, 3.5m), (Dec(row, "Quantity"), Dec(row, "TrueQuantity")));
    }

    [Fact]
    public void G5_VehicleChecks()
    {
        int id = Lines(Code("DDG005"))[1].GetProperty("ID").GetInt32();
        Assert.Contains(id, Ids(Result(Staff + "Get_CkCarVerify_YesOrNo", "userid", "kg01", "type", "否")));
        Ok(Staff + "Post_CkCarVerify_Update", "type", "是", "Userid", "kg01", "ID", id.ToString(), "number", "2.2");
        Assert.Contains(id, Ids(Result(Staff + "UNI_Get_CkCarVerify", "json", "{\"type\":\"是\",\"ClientNo\":\"KG01\"}")));
        Assert.True(Dec(One(Result(Staff + "Get_CkCarClientList", "userid", "kg01"), "ClientNo", "KG01"), "Checked") >= 1);
    }

    [Fact]
    public void G6_Loading_RecordsPlateAndQuantity()
    {
        string code = Code("DDG005");
        Assert.Contains(code, Values(Result(Staff + "GetOutLoadingCarTicketList", "Userid", "kg01", "type", "否"), "TicketCode"));
        foreach (var l in Lines(code).EnumerateArray())
            Ok(Staff + "Post_OutLoadingCarTicketInfo_upload", "ID", l.GetProperty("ID").ToString(), "PlatNumber", "浙A12345", "ZcQuntity", l.GetProperty("Quantity").ToString(), "userid", "kg01");
        Assert.Contains(code, Values(Result(Staff + "GetOutLoadingCarTicketList", "Userid", "kg01", "type", "是"), "TicketCode"));
        var info = Result(Staff + "GetOutLoadingCarTicketInfo", "TicketCode", code);
        Assert.Equal("浙A12345", info.GetProperty("PlatNumber").GetString());
        Assert.Equal(2.2m, Dec(info.GetProperty("Detail")[1], "ZcQuantity"));
    }

    [Fact]
    public void G7_Packing_MarksLinesPacked()
    {
        var ids = Ids(Lines(Code("DDG005")));
        Assert.Subset(Ids(Result(Staff + "Get_PackOutConfirmList", "UserID", "kg01")).ToHashSet(), ids.ToHashSet());
        Ok(Staff + "Post_PackOutConfirmUpload", "UserID", "kg01", "UserTrueName", "库管甲", "DetailJson", "[" + string.Join(",", ids.Select(i => "{\"ID\":" + i + "}")) + "]");
        Assert.Empty(Ids(Result(Staff + "Get_PackOutConfirmList", "UserID", "kg01")).Intersect(ids));
    }

    [Fact]
    public void G8_DeliveryConfirmation_WritesTheReceivableOnce()
    {
        string code = Code("DDG006");
        var line = One(Lines(code), "SignID", "SG01").GetProperty("ID").ToString();
        string[] confirm = ["ticketcode", code, "note", "放门口", "jsondata", "[{\"ID\":" + line + ",\"TrueQuantity\":3.8}]", "userid", "sj01", "useridname", "司机甲", "ServerCharge", "4"];
        var charge = Result(Staff + "Post_PeiSongQueRen_upload", confirm);
        Assert.Equal((23.5m, 0m), (Dec(charge[0], "Money"), Dec(charge[0], "PaidMoney")));
        Assert.Equal("已送达", Result(Customer + "Get_WarehouseOutTicket_Total", "TicketCode", code).GetProperty("State").GetString());
        Assert.Equal("该配送单已确认送达", Fail(Staff + "Post_PeiSongQueRen_upload", confirm));
        // paid online: no receivable
        confirm[1] = Code("DDG007");
        confirm[5] = "[]";
        Assert.Equal(0, Result(Staff + "Post_PeiSongQueRen_upload", confirm).GetArrayLength());
    }

    [Fact]
    public void G9_ClientSeesItsDeliveryTickets()
    {
        string code = Code("DDG001"), today = DateTime.Now.ToString("yyyy-MM-dd");
        Assert.Contains(code, Values(Result(Customer + "Get_WarehouseOutTicket_List", "userid", "UG01"), "TicketCode"));
        Assert.Contains(code, Values(Result(Customer + "Get_WarehouseOutTicket_List_Today", "Userid", "UG01", "beginDate", today, "endDate", today), "TicketCode"));
        Assert.Equal("KG01", Result(Customer + "Get_WarehouseOutTicket_Total", "TicketCode", code).GetProperty("ClientNo").GetString());
        Assert.Equal(Values(Lines(code), "SignID"), Values(Result(Customer + "Get_WarehouseOutTicketDetail_List_Today", "TicketCode", code), "SignID"));
        Assert.Equal("没有找到该配送单", Fail(Customer + "Get_WarehouseOutTicket_Total", "TicketCode", "NOPE"));
    }

    [Fact]
    public void G10_Printing_QueuesATicketOnce()
    {
        string code = Code("DDG002");
        Assert.Contains(code, Values(Result(Staff + "GetNeedPrintTicket", "userid", "kg01"), "TicketCode"));
        Assert.Contains(code, Values(Result(Staff + "GetNeedPrintGoods", "userid", "kg01", "ClientNo", "KG01"), "TicketCode"));
        Assert.Equal("鲜达配送", Result(Staff + "Print_GetCustomerInfo", "userid", "kg01", "ClientNo", "KG01", "TicketCode", code).GetProperty("CustomerName").GetString());

        Ok(Staff + "Post_PsPrintOrder_Insert_Single", "userid", "kg01", "ticketCode", code);
        Assert.Equal("该单已在打印列表或不存在", Fail(Staff + "Post_PsPrintOrder_Insert_Single", "userid", "kg01", "ticketCode", code));
        Assert.Equal(0, Result(Staff + "Post_PsPrintOrder_Insert", "userid", "kg01", "ticketCodeList", code).GetInt32());
        One(Result(Staff + "Get_PrintOrder_List", "userid", "kg01", "type", "未打印"), "TicketCode", code);

        Ok(Staff + "UserConnectPrint_Insert", "userid", "kg01", "serviceId", "BT-G01", "name", "打印机G", "clientNo", "KG01", "TicketCode", code);
        Assert.Equal("BT-G01", Result(Staff + "UserConnectPrint_Return", "userid", "kg01").GetProperty("ServiceId").GetString());
        One(Result(Staff + "Get_PrintOrder_List", "userid", "kg01", "type", "已打印"), "TicketCode", code);
        Assert.DoesNotContain(code, Values(Result(Staff + "GetNeedPrintTicket", "userid", "kg01"), "TicketCode"));

        int n = Result(Staff + "Post_TiketCodeRankInfo_insertOrupdate", "ClientNo", "KG01", "ClientName", "配送测试饭店", "ClientArea", "AG", "Num", "2", "userid", "kg01", "useridname", "库管甲").GetInt32();
        Assert.Equal(n + 3, Result(Staff + "Post_TiketCodeRankInfo_insertOrupdate", "ClientNo", "KG01", "ClientName", "配送测试饭店", "ClientArea", "AG", "Num", "3", "userid", "kg01", "useridname", "库管甲").GetInt32());
    }
}
