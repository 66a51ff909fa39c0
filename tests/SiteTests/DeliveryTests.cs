/*
 * Walks orders through the warehouse delivery flow as staff user kg01. The steps are order
 * handling into tickets, skip dates, stock and vehicle checks, loading, packing, delivery
 * confirmation, client ticket views and printing. Most tests start from Ticket, which handles one
 * order by hand and then finds today's ticket for it, so no test depends on another having run
 * first. Outcome folds a reply into "isok:msg": success reads "ok:", and a failure carries its
 * message.
 */
using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class DeliveryTests
{
    static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

    /// <summary>Today's delivery ticket of the order, handled first if still audited.</summary>
    static JsonElement Ticket(string order)
    {
        // The result of Pc is ignored: handling an order that is already handled fails, but its
        // ticket then already exists and is found below.
        Pc(order);
        return One(S("Get_WarehouseDelivery_CurrentDay"), "OrderTicketCode", order);
    }

    static string Code(string order) => P(Ticket(order), "TicketCode");
    static JsonElement Lines(string code) => C("Get_WarehouseOutTicket_Detail", "TicketCode", code);
    /// <summary>
    /// Single throws unless exactly one row matches, so a duplicate ticket or line fails the test
    /// as well.
    /// </summary>
    static JsonElement One(JsonElement list, string field, string value) => list.EnumerateArray().Single(x => P(x, field) == value);
    static string[] Ids(JsonElement list) => Values(list, "ID");
    static string[] Codes(JsonElement list) => Values(list, "TicketCode");
    static decimal Dec(JsonElement x, string field) => x.GetProperty(field).GetDecimal();
    static string P(JsonElement x, string field) => x.GetProperty(field).ToString();
    static string[] Values(JsonElement list, string field) => list.EnumerateArray().Select(x => P(x, field)).ToArray();

    /// <summary>A staff method called as kg01; params it lacks are ignored.</summary>
    static JsonElement S(string m, params string[] p) => Result("/seldeRel.asmx/" + m, ["userid", "kg01", .. p]);
    static JsonElement C(string m, params string[] p) => Result("/CustomerWebservice.asmx/" + m, p);
    static void Ok(string m, params string[] p) => Assert.Equal("ok:", Outcome(m, p));
    static string Outcome(string m, params string[] p) { var md = Answer("/seldeRel.asmx/" + m, ["userid", "kg01", .. p]); return P(md, "isok") + ":" + P(md, "msg"); }
    static string Pc(string orders) => Outcome("Auto_HandleOrder_Pc", "TrueName", "库管", "TicketCodeList", orders);

    [Fact]
    public void G1_OrderHandling()
    {
        // The automatic run's PurchaseDetail must list SG03 with quantity 5, and DDG001's ticket
        // must point to that purchase ticket.
        var sg03 = One(S("Auto_HandleOrder", "TrueName", "系统").GetProperty("PurchaseDetail"), "SignID", "SG03");
        Assert.Equal(5m, Dec(sg03, "Quantity"));
        var t = Ticket("DDG001");
        Assert.Equal(("待配送", P(sg03, "TicketCode")), (P(t, "State"), P(t, "PurchaseTicketCode")));
        Assert.NotEqual("CGG1", P(t, "PurchaseTicketCode")); // CGG1 is already an in-ticket
        // The ticket's lines must come in the order SG03, then SG02.
        Assert.Equal(["SG03", "SG02"], Values(Lines(P(t, "TicketCode")), "SignID"));
        Assert.NotEqual(0, S("Get_OrderHandRecordList").GetArrayLength());
    }

    [Fact]
    public void OrderHandledOnce_VoidedAndUnauditedNot()
    {
        // DDG002 is handled first, and the test name marks the other two as voided or unaudited.
        // The batch therefore has nothing left to handle and must fail. A later automatic run must
        // not add tickets for them either.
        Ticket("DDG002");
        Assert.Equal("fail:没有可处理的已审核订单", Pc("DDG002,DDG003,DDG004"));
        S("Auto_HandleOrder", "TrueName", "系统");
        Assert.Equal(["DDG002"], Values(S("Get_WarehouseDelivery_CurrentDay"), "OrderTicketCode").Intersect(new[] { "DDG002", "DDG003", "DDG004" }));
    }

    [Fact]
    public void G2_SkipDate()
    {
        // Today becomes a skip date, so automatic handling must refuse. The finally block cancels
        // the date even if the assertion fails; otherwise every later automatic run that day would
        // refuse as well.
        string id = S("Post_FilDataInsert", "FilDate", Today, "AddUser", "kg01").ToString();
        try { One(S("Get_FilData_List"), "ID", id); Assert.Equal("fail:今天是过滤日期，不处理订单", Outcome("Auto_HandleOrder", "TrueName", "系统")); }
        finally { Ok("Post_FilData_Cancel", "ID", id, "AddName", "kg01"); }
        Assert.DoesNotContain(id, Ids(S("Get_FilData_List")));
    }

    [Fact]
    public void G3_DailyOverview()
    {
        Ticket("DDG001"); Ticket("DDG002");
        Assert.Equal(5m, Dec(One(S("Get_EveryDayDeliveryDemand"), "SignID", "SG03"), "Quantity"));
        Assert.Contains("KG01", Values(S("Get_CurrentDayClientName"), "ClientNo"));
        // KG01's coordinates come back as one comma-separated string.
        Assert.Equal("120.1,30.2", P(One(S("Get_CurrentDayClientNameToMap"), "ClientNo", "KG01"), "LongitudeAndLatitude"));
    }

    [Fact]
    public void G4_WarehouseChecks()
    {
        // The code assumes DDG005's ticket has at least two lines. Confirming the first line must
        // leave only the second among them still waiting in area AG.
        var ids = Ids(Lines(Code("DDG005")));
        Assert.Contains("AG", Values(S("Get_CkConfirmArea"), "Area"));
        Assert.Contains("SG01", Values(S("Get_CkConfirmGoods"), "SignID"));
        Ok("Post_NeedConfirmCk_Update", "ID", ids[0], "TrueQuantity", "1.9", "ConfirmPerson", "库管");
        Assert.Equal([ids[1]], Ids(S("Get_NeedConfirmCkDetail", "ClientArea", "AG")).Intersect(ids));

        // The first save returns the new ID. Saving again with that ID updates quantity 3 to 4,
        // and the confirmation stores 3.5 as the true quantity beside it.
        string hk = S("Post_HKAddOrUpdate", "HKJson", """{"ClientNo":"KG01","Quantity":3}""").ToString();
        S("Post_HKAddOrUpdate", "HKJson", "{\"ID\":" + hk + ",\"Quantity\":4}");
        Ok("Post_NeedHkConfirm_Update", "ID", hk, "TrueQuantity", "3.5", "ConfirmPerson", "库管");
        var row = One(S("Get_HkConfirmList", "QueryJson", """{"ClientNo":"KG01","IsConfirm":"是"}"""), "ID", hk);
        Assert.Equal((4m, 3.5m), (Dec(row, "Quantity"), Dec(row, "TrueQuantity")));
    }

    [Fact]
    public void G5_VehicleChecks()
    {
        string id = Ids(Lines(Code("DDG005")))[1];
        Assert.Contains(id, Ids(S("Get_CkCarVerify_YesOrNo", "type", "否")));
        // Verifying the second line with number 2.2 must move it into the verified list for KG01.
        Ok("Post_CkCarVerify_Update", "type", "是", "ID", id, "number", "2.2");
        Assert.Contains(id, Ids(S("UNI_Get_CkCarVerify", "json", """{"type":"是","ClientNo":"KG01"}""")));
        Assert.True(Dec(One(S("Get_CkCarClientList"), "ClientNo", "KG01"), "Checked") >= 1);
    }

    [Fact]
    public void G6_Loading()
    {
        string code = Code("DDG005");
        // Each line is loaded with its own quantity. The upload takes ZcQuntity, while the ticket
        // info is read back as ZcQuantity.
        foreach (var l in Lines(code).EnumerateArray())
            Ok("Post_OutLoadingCarTicketInfo_upload", "ID", P(l, "ID"), "PlatNumber", "浙A1", "ZcQuntity", P(l, "Quantity"));
        Assert.Contains(code, Codes(S("GetOutLoadingCarTicketList", "type", "是")));
        var info = S("GetOutLoadingCarTicketInfo", "TicketCode", code);
        Assert.Equal(("浙A1", 2.2m), (P(info, "PlatNumber"), Dec(info.GetProperty("Detail")[1], "ZcQuantity")));
    }

    [Fact]
    public void G7_Packing()
    {
        var ids = Ids(Lines(Code("DDG005")));
        Assert.Equal(ids, Ids(S("Get_PackOutConfirmList")).Intersect(ids));
        // Builds a JSON array of ID objects: for ids 5 and 6 the join gives [{"ID":5},{"ID":6}].
        // Afterwards none of these lines may still wait for packing.
        Ok("Post_PackOutConfirmUpload", "UserTrueName", "库管", "DetailJson", "[{\"ID\":" + string.Join("},{\"ID\":", ids) + "}]");
        Assert.Empty(Ids(S("Get_PackOutConfirmList")).Intersect(ids));
    }

    [Fact]
    public void G8_DeliveryConfirmation()
    {
        string code = Code("DDG006"), line = P(One(Lines(code), "SignID", "SG01"), "ID");
        // The array is reused: index 1 holds the ticket code, so replacing it later confirms
        // DDG007's ticket with the same details.
        string[] confirm = ["ticketcode", code, "note", "放门口", "jsondata", "[{\"ID\":" + line + ",\"TrueQuantity\":3.8}]", "useridname", "司机甲", "ServerCharge", "4"];
        // With 3.8 delivered on the SG01 line and a service charge of 4, the receivable Money must
        // be 23.5. A second confirmation of the same ticket must fail.
        Assert.Equal(23.5m, Dec(S("Post_PeiSongQueRen_upload", confirm)[0], "Money"));
        Assert.Equal("fail:该配送单已确认送达", Outcome("Post_PeiSongQueRen_upload", confirm));
        // paid online: no receivable
        confirm[1] = Code("DDG007");
        Assert.Equal(0, S("Post_PeiSongQueRen_upload", confirm).GetArrayLength());
    }

    [Fact]
    public void G9_ClientTickets()
    {
        string code = Code("DDG001");
        Assert.Contains(code, Codes(C("Get_WarehouseOutTicket_List", "userid", "UG01")));
        Assert.Contains(Code("DDG002"), Codes(C("Get_WarehouseOutTicket_List", "userid", "UG01"))); // a staff order, no AccountNo
        Assert.Contains(code, Codes(C("Get_WarehouseOutTicket_List_Today", "Userid", "UG01", "beginDate", Today, "endDate", Today)));
        Assert.Equal("KG01", P(C("Get_WarehouseOutTicket_Total", "TicketCode", code), "ClientNo"));
        Assert.Equal(["SG03", "SG02"], Values(C("Get_WarehouseOutTicketDetail_List_Today", "TicketCode", code), "SignID"));
    }

    [Fact]
    public void G10_Printing()
    {
        string code = Code("DDG002");
        Assert.Contains(code, Codes(S("GetNeedPrintTicket")));
        Assert.Contains(code, Codes(S("GetNeedPrintGoods", "ClientNo", "KG01")));
        Assert.Equal("鲜达配送", P(S("Print_GetCustomerInfo", "ClientNo", "KG01", "TicketCode", code), "CustomerName"));
        // A single print insert succeeds once and then fails. The batch insert for the same code
        // must then return 0.
        Ok("Post_PsPrintOrder_Insert_Single", "ticketCode", code);
        Assert.Equal("fail:该单已在打印列表或不存在", Outcome("Post_PsPrintOrder_Insert_Single", "ticketCode", code));
        Assert.Equal(0, S("Post_PsPrintOrder_Insert", "ticketCodeList", code).GetInt32());
        Ok("UserConnectPrint_Insert", "serviceId", "BT-G01", "name", "打印机G", "clientNo", "KG01", "TicketCode", code);
        Assert.Equal("BT-G01", P(S("UserConnectPrint_Return"), "ServiceId"));
        One(S("Get_PrintOrder_List", "type", "已打印"), "TicketCode", code);

        // Rank returns the stored number after each save. If it stood at 10, Rank("2") gives 12
        // and Rank("3") gives 15, so the saved numbers must add up per client.
        int Rank(string num) => S("Post_TiketCodeRankInfo_insertOrupdate", "ClientNo", "KG01", "ClientName", "饭店", "ClientArea", "AG", "Num", num, "useridname", "库管").GetInt32();
        Assert.Equal(Rank("2") + 3, Rank("3"));
    }
}
