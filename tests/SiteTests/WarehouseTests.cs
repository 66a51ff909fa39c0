using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class WarehouseTests
{
    const string S = "/seldeRel.asmx/", C = "/CustomerWebservice.asmx/";

    static string Is(string isok, string path, params string[] pairs)
    {
        var md = Answer(path, pairs);
        Assert.True(md.GetProperty("isok").GetString() == isok, md.ToString());
        return md.GetProperty(isok == "ok" ? "result" : "msg").GetString();
    }

    static JsonElement Row(JsonElement list, string sign) => list.EnumerateArray().First(x => x.GetProperty("SignID").GetString() == sign);

    static decimal Num(JsonElement row, string field) => row.GetProperty(field).GetDecimal();

    static decimal Stock(string sign) => Num(Row(Result(S + "Get_InventoryView_Query_xcx", "json", "{\"GoodsName\":\"库房\"}"), sign), "StockQuantity");

    static string Lines(string kind, string sign, int qty) => $"[{{\"SignID\":\"{sign}\",\"{kind}Quantity\":{qty},\"Price\":2}}]";

    static string New(string kind, string sign, int qty) =>
        Is("ok", S + $"Post_Warehouse{kind}TrueTicket_Insert", "userid", "kg01", "totaljson", "{\"Note\":\"H\"}", "detailjson", Lines(kind, sign, qty));

    static string Audit(string kind, string code, string state) => kind == "In"
        ? Is("ok", S + "Post_WarehouseInTrueTicket_UpdateState", "ticketcode", code, "state", state)
        : Is("ok", S + "Post_WareHouseOutTrueTicket_UpdateState", "ticketcode", code, "userid", "kg01", "Auditor1Result", state);

    static string Auto(string isok, string method, string list) => Is(isok, S + method, "UserID", "kg01", "TrueName", "库管甲", "TikcetList", list);

    [Fact]
    public void H1_InTickets_AuditedOneCannotBeEdited()
    {
        Assert.Equal("", Row(Result(S + "Get_InTrueTicketDetail", "userid", "kg01"), "SH01").GetProperty("InQuantity").GetString());
        string code = New("In", "SH02", 5), today = DateTime.Now.ToString("yyyy-MM-dd");
        Assert.Contains(code, Values(Result(S + "Get_WarehouseInTrueTicket_List", "userid", "kg01", "beginDate", today, "endDate", today, "TCpx", "asc"), "TicketCode"));
        Assert.Equal("未审核", Result(S + "Get_InTrueTicket_OrderUpdate", "ticketcode", code).GetProperty("State").GetString());
        string[] edit = ["userid", "kg01", "type", "其他入库", "ticketcode", code, "totaljson", "{}", "detailjson", Lines("In", "SH02", 6)];
        Is("ok", S + "Post_WarehouseInTrueTicket_OrderUpdate", edit);
        Assert.Equal(6m, Num(Result(S + "Get_InTrueTicketDetail_OrderUpdate", "ticketcode", code)[0], "InQuantity"));
        Assert.Equal(12m, Num(Result(S + "Get_WarehouseInTrueTicket_ByTicketCode", "ticketcode", code), "TotalMoney"));
        Audit("In", code, "已审核");
        Assert.Equal("单据已审核，不能修改", Is("fail", S + "Post_WarehouseInTrueTicket_OrderUpdate", edit));

        string rk = JsonSerializer.Deserialize<string[]>(Auto("ok", "PurchaseTicketAutoHandleToInTicket", "CGH001"))[0];
        var line = Result(S + "Get_WarehouseInTrueTicketDetail_ByTicketCode", "ticketcode", rk).EnumerateArray().Single();
        Assert.Equal(("SH01", 20m, 30m), (line.GetProperty("SignID").GetString(), Num(line, "InQuantity"), Num(line, "Money")));
    }

    [Fact]
    public void H2_OutTickets()
    {
        Assert.Equal("", Row(Result(S + "Get_OutTrueTicketDetail", "userid", "kg01"), "SH03").GetProperty("OutQuantity").GetString());
        string code = New("Out", "SH03", 2);
        Assert.Contains(code, Values(Result(S + "Get_WarehouseOutTrueTicket_List", "userid", "kg01", "beginDate", "", "endDate", "", "TCpx", "desc"), "TicketCode"));
        Assert.Equal("未审核", Result(S + "Get_OutTrueTicket_OrderUpdate", "ticketcode", code).GetProperty("State").GetString());
        Is("ok", S + "Post_WarehouseOutTrueTicket_OrderUpdate", "userid", "kg01", "ticketcode", code, "totaljson", "{\"ClientNo\":\"KH01\"}", "detailjson", Lines("Out", "SH03", 1));
        Assert.Equal(1m, Num(Result(S + "Get_OutTrueTicketDetail_OrderUpdate", "ticketcode", code)[0], "OutQuantity"));
        Audit("Out", code, "已审核");
        var head = Result(S + "Get_WarehouseOutTrueTicket_ByTicketCode", "ticketcode", code);
        Assert.Equal(("KH01", "已审核", 2m), (head.GetProperty("ClientNo").GetString(), head.GetProperty("State").GetString(), Num(head, "TotalMoney")));
        Assert.Equal(2m, Num(Result(S + "Get_WarehouseOutTrueTicketDetail_ByTicketCode", "ticketcode", code)[0], "Money"));
    }

    [Fact]
    public void H3_StockCountsOnlyAuditedTickets()
    {
        decimal before = Stock("SH02");
        string rk = New("In", "SH02", 5), ck = New("Out", "SH02", 2), voided = New("Out", "SH02", 1);
        Assert.Equal(before, Stock("SH02"));
        Audit("In", rk, "已审核"); Audit("Out", ck, "已审核"); Audit("Out", voided, "作废");
        Assert.Equal(before + 3, Stock("SH02"));
        var store = Result(S + "Get_InventoryViewStore", "json", "{\"StoreHouseLocationID\":\"8001\"}");
        Assert.Equal(("SH03", Stock("SH03")), (store.EnumerateArray().Single().GetProperty("SignID").GetString(), Num(store[0], "StockQuantity")));
    }

    [Fact]
    public void H4_GoodsLocations()
    {
        Assert.Contains("H-A02", Values(Result(S + "StoreHouseLocationGetList"), "LocationName"));
        string[] link = ["GoodsID", "SH01", "StoreHouseLocationID", "8002", "TrueName", "库管甲"];
        Is("ok", S + "GoodsLocationAdd", link);
        Assert.Equal("该商品已关联此库位", Is("fail", S + "GoodsLocationAdd", link));
        Assert.Equal(["SH01"], Values(Result(S + "GoodsLocationGetList", "json", "{\"StoreHouseLocationID\":8002}"), "GoodsID"));
        Is("ok", S + "GoodsLocationDel", link);
        Assert.Empty(Values(Result(S + "GoodsLocationGetList", "json", "{\"StoreHouseLocationID\":8002}"), "GoodsID"));
    }

    [Fact]
    public void H5_StockTaking()
    {
        Assert.Contains("PDH001", Values(Result(S + "Get_StockTaskingList", "Userid", "kg01"), "TicketCode"));
        var lines = Result(S + "Get_StockTasking", "Userid", "kg01", "Type", "初盘", "TicketCode", "PDH001");
        Assert.Equal(Stock("SH03"), Num(Row(lines, "SH03"), "BookQuantity"));
        string id = Row(lines, "SH03").GetProperty("ID").ToString(), id1 = Row(lines, "SH01").GetProperty("ID").ToString();
        Is("ok", S + "Post_StockTasking", "ID", id, "Type", "初盘", "Num", "7", "Opuser", "kg01");
        Is("ok", S + "Post_StockTasking", "ID", id1, "Type", "初盘", "Num", "4", "Opuser", "kg01");
        Is("ok", S + "Post_StockTasking", "ID", id, "Type", "复盘", "Num", "6", "Opuser", "kg01");
        Is("ok", S + "Post_StockTasking_All", "Type", "复盘", "Opuser", "kg01", "TicketCode", "PDH001");
        lines = Result(S + "Get_StockTasking", "Userid", "kg01", "Type", "复盘", "TicketCode", "PDH001");
        Assert.Equal((6m, 4m), (Num(Row(lines, "SH03"), "Num"), Num(Row(lines, "SH01"), "Num")));
        Assert.DoesNotContain("PDH001", Values(Result(S + "Get_StockTaskingList", "Userid", "kg01"), "TicketCode"));
    }

    static decimal Stored() => Result(C + "Get_ClientStockGoodsList", "OrderJson", "{\"ClientNo\":\"KH01\"}").EnumerateArray()
        .Where(x => x.GetProperty("SignID").GetString() == "SH02").Sum(x => Num(x, "Quantity"));

    static string Goods(decimal qty) => $"[{{\"SignID\":\"SH02\",\"Quantity\":{qty}}}]";

    [Fact]
    public void H6_ClientStoredGoods_PickUpBeyondStoredFails()
    {
        decimal before = Stored();
        string ch = Is("ok", C + "Post_ClientStockGoods_Insert", "OrderJson", "{\"ClientNo\":\"KH01\"}", "GoodsJson", Goods(10));
        string qh = Is("ok", C + "Post_ClientPickUpGoods_Insert", "OrderJson", "{\"ClientNo\":\"KH01\"}", "GoodsJson", Goods(4));
        Assert.Equal(before + 6, Stored());
        Is("fail", C + "Post_ClientPickUpGoods_Insert", "OrderJson", "{\"ClientNo\":\"KH01\"}", "GoodsJson", Goods(before + 7));
        Assert.Contains(qh, Values(Result(C + "Get_ClientStockOrderList", "InOrOut", "取货", "ClinetNo", "KH01", "SkipSize", "0", "PageSize", "50"), "SysTicketCode"));
        Assert.Equal(10m, Num(Result(C + "Post_ClientStockByTicketCode", "SysTicketCode", ch, "ClientNo", "KH01", "OrderType", "存货")[0], "Quantity"));
        var info = Result(C + "Get_ClientPickOutUpdateInfo", "SysTicketCode", qh, "ClientNo", "KH01");
        Assert.Equal((4m, before + 10), (Num(info.GetProperty("Goods")[0], "Quantity"), Num(Row(info.GetProperty("Stock"), "SH02"), "Quantity")));
        string order = $"{{\"SysTicketCode\":\"{qh}\",\"ClientNo\":\"KH01\"}}";
        Is("fail", C + "Post_ClientPickOutInfoUpdate", "OrderJson", order, "GoodsJson", Goods(before + 11));
        Is("ok", C + "Post_ClientPickOutInfoUpdate", "OrderJson", order, "GoodsJson", Goods(9));
        Assert.Equal(before + 1, Stored());
        Is("ok", C + "Post_ClientStockGoodsList_StateUpdate", "OrderJson", order);
        Assert.Equal(before + 10, Stored());
    }

    [Fact]
    public void SourceTicketsTurnedOnce_DeliveryOutTicketCountsInSales()
    {
        Auto("ok", "PurchaseTicketAutoHandleToInTicket", "CGH002");
        Assert.Equal("单据CGH002已生成过库房单据", Auto("fail", "PurchaseTicketAutoHandleToInTicket", "CGH002"));
        int Sales() => Result(C + "V2GetGoodDetail", "userid", "UH01", "GoodsCode", "GH01").GetProperty("SaleNumber").GetInt32();
        int sales = Sales();
        Auto("fail", "PsTicketAutoHandleToOutTicket", "PSH002");
        Auto("ok", "PsTicketAutoHandleToOutTicket", "PSH001");
        Auto("fail", "PsTicketAutoHandleToOutTicket", "PSH001");
        Assert.Equal(sales + 4, Sales());
    }
}
