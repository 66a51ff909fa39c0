using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class WarehouseTests
{
    const string S = "/seldeRel.asmx/", C = "/CustomerWebservice.asmx/";

    static string Ok(string path, params string[] pairs)
    {
        var md = Answer(path, pairs);
        Assert.True(md.GetProperty("isok").GetString() == "ok", md.ToString());
        return md.GetProperty("result").GetString();
    }

    static string Fail(string path, params string[] pairs)
    {
        var md = Answer(path, pairs);
        Assert.Equal("fail", md.GetProperty("isok").GetString());
        return md.GetProperty("msg").GetString();
    }

    static JsonElement Row(JsonElement list, string field, string value) =>
        list.EnumerateArray().First(x => x.GetProperty(field).GetString() == value);

    static decimal Num(JsonElement row, string field) => row.GetProperty(field).GetDecimal();

    static decimal Stock(string sign) =>
        Num(Row(Result(S + "Get_InventoryView_Query_xcx", "json", "{\"GoodsName\":\"库房\",\"ParentCagegoryName\":\"\"}"), "SignID", sign), "StockQuantity");

    static string NewTicket(string kind, string sign, int qty) =>
        Ok(S + $"Post_Warehouse{kind}TrueTicket_Insert", "userid", "kg01", "totaljson", kind == "In" ? "{\"Note\":\"H\"}" : "{\"Note\":\"H\",\"ClientNo\":\"KH01\"}",
            "detailjson", $"[{{\"SignID\":\"{sign}\",\"{kind}Quantity\":{qty},\"Price\":2}}]");

    [Fact]
    public void H1_InTickets_AuditedOneCannotBeEdited()
    {
        Assert.Equal("", Row(Result(S + "Get_InTrueTicketDetail", "userid", "kg01"), "SignID", "SH01").GetProperty("InQuantity").GetString());
        string code = NewTicket("In", "SH02", 5);
        Assert.Contains(code, Values(Result(S + "Get_WarehouseInTrueTicket_List", "userid", "kg01", "beginDate", DateTime.Now.ToString("yyyy-MM-dd"), "endDate", DateTime.Now.ToString("yyyy-MM-dd"), "TCpx", "asc"), "TicketCode"));
        Assert.Equal("未审核", Result(S + "Get_InTrueTicket_OrderUpdate", "ticketcode", code).GetProperty("State").GetString());
        Ok(S + "Post_WarehouseInTrueTicket_OrderUpdate", "userid", "kg01", "type", "其他入库", "ticketcode", code, "totaljson", "{}", "detailjson", "[{\"SignID\":\"SH02\",\"InQuantity\":6,\"Price\":2}]");
        Assert.Equal(6m, Num(Result(S + "Get_InTrueTicketDetail_OrderUpdate", "ticketcode", code)[0], "InQuantity"));
        var head = Result(S + "Get_WarehouseInTrueTicket_ByTicketCode", "ticketcode", code);
        Assert.Equal(("其他入库", 12m), (head.GetProperty("TicketType").GetString(), Num(head, "TotalMoney")));
        Ok(S + "Post_WarehouseInTrueTicket_UpdateState", "ticketcode", code, "state", "已审核");
        Assert.Equal("单据已审核，不能修改", Fail(S + "Post_WarehouseInTrueTicket_OrderUpdate", "userid", "kg01", "type", "", "ticketcode", code, "totaljson", "{}", "detailjson", "[{\"SignID\":\"SH02\",\"InQuantity\":1}]"));
        Fail(S + "Post_WarehouseInTrueTicket_UpdateState", "ticketcode", code, "state", "作废");

        string rk = JsonSerializer.Deserialize<string[]>(Ok(S + "PurchaseTicketAutoHandleToInTicket", "UserID", "kg01", "TrueName", "库管甲", "TikcetList", "CGH001"))[0];
        var lines = Result(S + "Get_WarehouseInTrueTicketDetail_ByTicketCode", "ticketcode", rk);
        Assert.Equal(["SH01"], Values(lines, "SignID"));
        Assert.Equal((20m, 30m), (Num(lines[0], "InQuantity"), Num(lines[0], "Money")));
    }

    [Fact]
    public void H2_OutTickets()
    {
        Assert.Equal("", Row(Result(S + "Get_OutTrueTicketDetail", "userid", "kg01"), "SignID", "SH03").GetProperty("OutQuantity").GetString());
        string code = NewTicket("Out", "SH03", 2);
        Assert.Contains(code, Values(Result(S + "Get_WarehouseOutTrueTicket_List", "userid", "kg01", "beginDate", "", "endDate", "", "TCpx", "desc"), "TicketCode"));
        Assert.Equal("KH01", Result(S + "Get_OutTrueTicket_OrderUpdate", "ticketcode", code).GetProperty("ClientNo").GetString());
        Ok(S + "Post_WarehouseOutTrueTicket_OrderUpdate", "userid", "kg01", "ticketcode", code, "totaljson", "{\"Note\":\"改\"}", "detailjson", "[{\"SignID\":\"SH03\",\"OutQuantity\":1,\"Price\":20}]");
        Assert.Equal(1m, Num(Result(S + "Get_OutTrueTicketDetail_OrderUpdate", "ticketcode", code)[0], "OutQuantity"));
        Ok(S + "Post_WareHouseOutTrueTicket_UpdateState", "ticketcode", code, "userid", "kg01", "Auditor1Result", "已审核");
        var head = Result(S + "Get_WarehouseOutTrueTicket_ByTicketCode", "ticketcode", code);
        Assert.Equal(("已审核", "kg01", 20m), (head.GetProperty("State").GetString(), head.GetProperty("AuditUser").GetString(), Num(head, "TotalMoney")));
        Assert.Equal(20m, Num(Result(S + "Get_WarehouseOutTrueTicketDetail_ByTicketCode", "ticketcode", code)[0], "Money"));
    }

    [Fact]
    public void H3_StockCountsOnlyAuditedTickets()
    {
        decimal before = Stock("SH02");
        string rk = NewTicket("In", "SH02", 5), ck = NewTicket("Out", "SH02", 2), voided = NewTicket("Out", "SH02", 1);
        Assert.Equal(before, Stock("SH02"));
        Ok(S + "Post_WarehouseInTrueTicket_UpdateState", "ticketcode", rk, "state", "已审核");
        Ok(S + "Post_WareHouseOutTrueTicket_UpdateState", "ticketcode", ck, "userid", "kg01", "Auditor1Result", "已审核");
        Ok(S + "Post_WareHouseOutTrueTicket_UpdateState", "ticketcode", voided, "userid", "kg01", "Auditor1Result", "作废");
        Assert.Equal(before + 3, Stock("SH02"));
        var store = Result(S + "Get_InventoryViewStore", "json", "{\"StoreHouseLocationID\":\"8001\"}");
        Assert.Equal(["SH03"], Values(store, "SignID"));
        Assert.Equal(Stock("SH03"), Num(store[0], "StockQuantity"));
    }

    [Fact]
    public void H4_GoodsLocations()
    {
        Assert.Equal(["H-A01", "H-A02"], Values(Result(S + "StoreHouseLocationGetList"), "LocationName").Where(x => x.StartsWith("H-")));
        Ok(S + "GoodsLocationAdd", "GoodsID", "SH01", "StoreHouseLocationID", "8002", "TrueName", "库管甲");
        Assert.Equal("该商品已关联此库位", Fail(S + "GoodsLocationAdd", "GoodsID", "SH01", "StoreHouseLocationID", "8002", "TrueName", "库管甲"));
        Assert.Equal(["SH01"], Values(Result(S + "GoodsLocationGetList", "json", "{\"StoreHouseLocationID\":8002}"), "GoodsID"));
        Ok(S + "GoodsLocationDel", "GoodsID", "SH01", "StoreHouseLocationID", "8002", "TrueName", "库管甲");
        Assert.Empty(Values(Result(S + "GoodsLocationGetList", "json", "{\"StoreHouseLocationID\":8002}"), "GoodsID"));
    }

    [Fact]
    public void H5_StockTaking()
    {
        Assert.Contains("PDH001", Values(Result(S + "Get_StockTaskingList", "Userid", "kg01"), "TicketCode"));
        var lines = Result(S + "Get_StockTasking", "Userid", "kg01", "Type", "初盘", "TicketCode", "PDH001");
        var sh03 = Row(lines, "SignID", "SH03");
        Assert.Equal(Stock("SH03"), Num(sh03, "BookQuantity"));
        string id = sh03.GetProperty("ID").GetInt32().ToString(), id1 = Row(lines, "SignID", "SH01").GetProperty("ID").GetInt32().ToString();
        Ok(S + "Post_StockTasking", "ID", id, "Type", "初盘", "Num", "7", "Opuser", "kg01");
        Ok(S + "Post_StockTasking", "ID", id1, "Type", "初盘", "Num", "4", "Opuser", "kg01");
        Ok(S + "Post_StockTasking", "ID", id, "Type", "复盘", "Num", "6", "Opuser", "kg01");
        Ok(S + "Post_StockTasking_All", "Type", "复盘", "Opuser", "kg01", "TicketCode", "PDH001");
        lines = Result(S + "Get_StockTasking", "Userid", "kg01", "Type", "复盘", "TicketCode", "PDH001");
        Assert.Equal((6m, 4m), (Num(Row(lines, "SignID", "SH03"), "Num"), Num(Row(lines, "SignID", "SH01"), "Num")));
        Assert.DoesNotContain("PDH001", Values(Result(S + "Get_StockTaskingList", "Userid", "kg01"), "TicketCode"));
        Fail(S + "Post_StockTasking", "ID", id, "Type", "复盘", "Num", "5", "Opuser", "kg01");
    }

    static decimal Stored(string sign) =>
        Result(C + "Get_ClientStockGoodsList", "OrderJson", "{\"ClientNo\":\"KH01\"}").EnumerateArray().Where(x => x.GetProperty("SignID").GetString() == sign).Sum(x => Num(x, "Quantity"));

    [Fact]
    public void H6_ClientStoredGoods_PickUpBeyondStoredFails()
    {
        decimal before = Stored("SH02");
        string ch = Ok(C + "Post_ClientStockGoods_Insert", "OrderJson", "{\"ClientNo\":\"KH01\",\"Note\":\"寄存\"}", "GoodsJson", "[{\"SignID\":\"SH02\",\"Quantity\":10}]");
        string qh = Ok(C + "Post_ClientPickUpGoods_Insert", "OrderJson", "{\"ClientNo\":\"KH01\"}", "GoodsJson", "[{\"SignID\":\"SH02\",\"Quantity\":4}]");
        Assert.Equal(before + 6, Stored("SH02"));
        Fail(C + "Post_ClientPickUpGoods_Insert", "OrderJson", "{\"ClientNo\":\"KH01\"}", "GoodsJson", $"[{{\"SignID\":\"SH02\",\"Quantity\":{before + 7}}}]");
        Assert.Contains(qh, Values(Result(C + "Get_ClientStockOrderList", "InOrOut", "取货", "ClinetNo", "KH01", "SkipSize", "0", "PageSize", "50"), "SysTicketCode"));
        Assert.Equal(10m, Num(Result(C + "Post_ClientStockByTicketCode", "SysTicketCode", ch, "ClientNo", "KH01", "OrderType", "存货")[0], "Quantity"));
        var info = Result(C + "Get_ClientPickOutUpdateInfo", "SysTicketCode", qh, "ClientNo", "KH01");
        Assert.Equal((4m, before + 10), (Num(info.GetProperty("Goods")[0], "Quantity"), Num(Row(info.GetProperty("Stock"), "SignID", "SH02"), "Quantity")));
        string order = $"{{\"SysTicketCode\":\"{qh}\",\"ClientNo\":\"KH01\"}}";
        Fail(C + "Post_ClientPickOutInfoUpdate", "OrderJson", order, "GoodsJson", $"[{{\"SignID\":\"SH02\",\"Quantity\":{before + 11}}}]");
        Ok(C + "Post_ClientPickOutInfoUpdate", "OrderJson", order, "GoodsJson", "[{\"SignID\":\"SH02\",\"Quantity\":9}]");
        Assert.Equal(before + 1, Stored("SH02"));
        Ok(C + "Post_ClientStockGoodsList_StateUpdate", "OrderJson", order);
        Assert.Equal(before + 10, Stored("SH02"));
    }

    [Fact]
    public void SourceTicketsTurnedOnce_DeliveryOutTicketCountsInSales()
    {
        Ok(S + "PurchaseTicketAutoHandleToInTicket", "UserID", "kg01", "TrueName", "库管甲", "TikcetList", "CGH002");
        Assert.Equal("单据CGH002已生成过库房单据", Fail(S + "PurchaseTicketAutoHandleToInTicket", "UserID", "kg01", "TrueName", "库管甲", "TikcetList", "CGH002"));
        int sales = Result(C + "V2GetGoodDetail", "userid", "UH01", "GoodsCode", "GH01").GetProperty("SaleNumber").GetInt32();
        Fail(S + "PsTicketAutoHandleToOutTicket", "UserID", "kg01", "TrueName", "库管甲", "TikcetList", "PSH002");
        Ok(S + "PsTicketAutoHandleToOutTicket", "UserID", "kg01", "TrueName", "库管甲", "TikcetList", "PSH001");
        Fail(S + "PsTicketAutoHandleToOutTicket", "UserID", "kg01", "TrueName", "库管甲", "TikcetList", "PSH001");
        Assert.Equal(sales + 4, Result(C + "V2GetGoodDetail", "userid", "UH01", "GoodsCode", "GH01").GetProperty("SaleNumber").GetInt32());
    }
}
