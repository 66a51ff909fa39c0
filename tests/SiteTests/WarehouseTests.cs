/*
 * Tests the warehouse part of the service: in and out tickets from entry through audit, stock
 * figures, goods-to-location links, stock taking, and goods that clients store and pick up. Is
 * sends any method whose name contains "Client" to the customer web service and the rest to the
 * staff service, asserts the expected isok, and returns result on ok or msg otherwise; R parses
 * that result as JSON. Ticket helpers take k as "In" or "Out" and splice it into method and field
 * names, so one flow covers both kinds. Stock reads the inventory view, and several tests compare
 * it before and after audits.
 */
using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class WarehouseTests
{
    static string Is(string isok, string m, params string[] p)
    {
        // Routing is by substring, so every Client method, such as Get_ClientStockGoodsList or
        // Post_ClientPickOutInfoUpdate, goes to the customer service.
        var md = Answer((m.Contains("Client") ? "/CustomerWebservice" : "/seldeRel") + ".asmx/" + m, p);
        // The assertion message carries the whole answer, so a wrong isok shows the service's
        // reply.
        Assert.True(md.GetProperty("isok").GetString() == isok, md.ToString());
        return md.GetProperty(isok == "ok" ? "result" : "msg").GetString();
    }

    static JsonElement R(string m, params string[] p) => JsonDocument.Parse(Is("ok", m, p)).RootElement;

    /// <summary>
    /// First throws when no row has this SignID, failing the test at that point.
    /// </summary>
    static JsonElement Row(JsonElement list, string sign) => list.EnumerateArray().First(x => x.GetProperty("SignID").GetString() == sign);

    static decimal Num(JsonElement row, string f) => row.GetProperty(f).GetDecimal();

    static string Str(JsonElement row, string f) => row.GetProperty(f).GetString();

    /// <summary>
    /// Inventory filtered by goods name, then the StockQuantity of one SignID's row.
    /// </summary>
    static decimal Stock(string sign) => Num(Row(R("Get_InventoryView_Query_xcx", "json", "{'GoodsName':'库房'}"), sign), "StockQuantity");

    /// <summary>
    /// One detail line in single-quoted JSON; the quantity field is InQuantity or OutQuantity by k
    /// and the price is always 2, so 6 units make a line worth 12.
    /// </summary>
    static string Lines(string k, string sign, int n) => $"[{{'SignID':'{sign}','{k}Quantity':{n},'Price':2}}]";

    /// <summary>
    /// Creates an unaudited ticket as kg01 with an empty header and returns its code.
    /// </summary>
    static string New(string k, string sign, int n) => Is("ok", $"Post_Warehouse{k}TrueTicket_Insert", "userid", "kg01", "totaljson", "{}", "detailjson", Lines(k, sign, n));

    /// <summary>
    /// The in and out audit methods differ in casing, so the name is chosen here; Auditor1Result is
    /// sent equal to the new state.
    /// </summary>
    static void Audit(string k, string code, string state) => Is("ok", k == "In" ? "Post_WarehouseInTrueTicket_UpdateState" : "Post_WareHouseOutTrueTicket_UpdateState",
        "ticketcode", code, "state", state, "userid", "kg01", "Auditor1Result", state);

    /// <summary>
    /// Converts the source tickets named in list into warehouse tickets as kg01, returning result
    /// or msg by the expected isok.
    /// </summary>
    static string Auto(string isok, string m, string list) => Is(isok, m, "UserID", "kg01", "TrueName", "库管甲", "TikcetList", list);

    // an in- or out-ticket from template to audit
    static string AuditedTicket(string k, string sign)
    {
        // The template detail must already hold this SignID; Row fails before any ticket is made
        // otherwise.
        Row(R($"Get_{k}TrueTicketDetail", "userid", "kg01"), sign);
        // today comes from the local clock and serves as both ends of the list query's range.
        string code = New(k, sign, 5), today = $"{DateTime.Now:yyyy-MM-dd}";
        Assert.Contains(code, Values(R($"Get_Warehouse{k}TrueTicket_List", "userid", "kg01", "beginDate", today, "endDate", today, "TCpx", "asc"), "TicketCode"));
        Assert.Equal("未审核", Str(R($"Get_{k}TrueTicket_OrderUpdate", "ticketcode", code), "State"));
        // The edit sets the header client to KH01 and raises the quantity from 5 to 6; the same
        // array is reused after audit to show edits are then refused.
        string[] edit = ["userid", "kg01", "type", "其他入库", "ticketcode", code, "totaljson", "{'ClientNo':'KH01'}", "detailjson", Lines(k, sign, 6)];
        Is("ok", $"Post_Warehouse{k}TrueTicket_OrderUpdate", edit);
        Assert.Equal(6m, Num(R($"Get_{k}TrueTicketDetail_OrderUpdate", "ticketcode", code)[0], k + "Quantity"));
        Audit(k, code, "已审核");
        Assert.Equal("单据已审核，不能修改", Is("fail", $"Post_Warehouse{k}TrueTicket_OrderUpdate", edit));
        // Money is 6 units at price 2, so 12.
        Assert.Equal(12m, Num(R($"Get_Warehouse{k}TrueTicketDetail_ByTicketCode", "ticketcode", code)[0], "Money"));
        return code;
    }

    [Fact]
    public void H1_InTickets_AuditedOneCannotBeEdited()
    {
        Assert.Equal(12m, Num(R("Get_WarehouseInTrueTicket_ByTicketCode", "ticketcode", AuditedTicket("In", "SH02")), "TotalMoney"));
        // The conversion result is a JSON array of new ticket codes and only the first is kept;
        // converting CGH1 again is refused with a message naming it.
        string rk = JsonSerializer.Deserialize<string[]>(Auto("ok", "PurchaseTicketAutoHandleToInTicket", "CGH1"))[0];
        Assert.Equal("单据CGH1已生成过库房单据", Auto("fail", "PurchaseTicketAutoHandleToInTicket", "CGH1"));
        var line = R("Get_WarehouseInTrueTicketDetail_ByTicketCode", "ticketcode", rk).EnumerateArray().Single();
        Assert.Equal(("SH01", 20m, 30m), (Str(line, "SignID"), Num(line, "InQuantity"), Num(line, "Money")));
    }

    [Fact]
    public void H2_OutTickets()
    {
        var head = R("Get_WarehouseOutTrueTicket_ByTicketCode", "ticketcode", AuditedTicket("Out", "SH03"));
        // The header keeps the client set while editing, and the total is the single line's 12.
        Assert.Equal(("KH01", 12m), (Str(head, "ClientNo"), Num(head, "TotalMoney")));
    }

    [Fact]
    public void H3_StockCountsOnlyAuditedTickets()
    {
        decimal before = Stock("SH02");
        // None of these count until audited: in +5 and out −2 give +3, while the ticket set to the
        // voided state adds nothing.
        string rk = New("In", "SH02", 5), ck = New("Out", "SH02", 2), voided = New("Out", "SH02", 1);
        Assert.Equal(before, Stock("SH02"));
        Audit("In", rk, "已审核"); Audit("Out", ck, "已审核"); Audit("Out", voided, "作废");
        Assert.Equal(before + 3, Stock("SH02"));
        // Location 8001 must hold exactly one row, SH03, whose quantity matches the overall stock
        // figure for SH03.
        var store = R("Get_InventoryViewStore", "json", "{'StoreHouseLocationID':'8001'}").EnumerateArray().Single();
        Assert.Equal(("SH03", Stock("SH03")), (Str(store, "SignID"), Num(store, "StockQuantity")));
    }

    [Fact]
    public void H4_GoodsLocations()
    {
        Assert.Contains("H-A02", Values(R("StoreHouseLocationGetList"), "LocationName"));
        string[] link = ["GoodsID", "SH01", "StoreHouseLocationID", "8002", "TrueName", "库管甲"];
        // Linking SH01 to location 8002 works once; an identical second link is refused, and after
        // deleting it Linked, which rereads on each call, is empty.
        Is("ok", "GoodsLocationAdd", link);
        Assert.Equal("该商品已关联此库位", Is("fail", "GoodsLocationAdd", link));
        string[] Linked() => Values(R("GoodsLocationGetList", "json", "{'StoreHouseLocationID':8002}"), "GoodsID");
        Assert.Equal(["SH01"], Linked());
        Is("ok", "GoodsLocationDel", link);
        Assert.Empty(Linked());
    }

    [Fact]
    public void H5_StockTaking()
    {
        // List rereads each time; once the whole recount is submitted PDH1 must no longer appear.
        string[] List() => Values(R("Get_StockTaskingList", "Userid", "kg01"), "TicketCode");
        Assert.Contains("PDH1", List());
        var lines = R("Get_StockTasking", "Userid", "kg01", "Type", "初盘", "TicketCode", "PDH1");
        Assert.Equal(Stock("SH03"), Num(Row(lines, "SH03"), "BookQuantity"));
        // Count posts a count by the line ID taken from lines when it is called, so its calls must
        // come before lines is reloaded with the recount view.
        void Count(string sign, string type, string n) => Is("ok", "Post_StockTasking", "ID", Row(lines, sign).GetProperty("ID").ToString(), "Type", type, "Num", n, "Opuser", "kg01");
        Count("SH01", "初盘", "4"); Count("SH03", "复盘", "6");
        Is("ok", "Post_StockTasking_All", "Type", "复盘", "Opuser", "kg01", "TicketCode", "PDH1");
        lines = R("Get_StockTasking", "Userid", "kg01", "Type", "复盘", "TicketCode", "PDH1");
        // In the recount view SH03 shows its recount 6 and SH01 shows 4, the number it got in the
        // first count.
        Assert.Equal((6m, 4m), (Num(Row(lines, "SH03"), "Num"), Num(Row(lines, "SH01"), "Num")));
        Assert.DoesNotContain("PDH1", List());
    }

    [Fact]
    public void H6_ClientStoredGoods_PickUpBeyondStoredFails()
    {
        const string kh = "{'ClientNo':'KH01'}";
        // Sums every stored quantity of KH01, so after storing 10 and picking up 4 only 6 remain
        // and picking up 7 is refused.
        decimal Stored() => R("Get_ClientStockGoodsList", "OrderJson", kh).EnumerateArray().Sum(x => Num(x, "Quantity"));
        string Save(string isok, string m, string order, int n) => Is(isok, m, "OrderJson", order, "GoodsJson", $"[{{'SignID':'SH02','Quantity':{n}}}]");
        string ch = Save("ok", "Post_ClientStockGoods_Insert", kh, 10), qh = Save("ok", "Post_ClientPickUpGoods_Insert", kh, 4);
        Save("fail", "Post_ClientPickUpGoods_Insert", kh, 7);
        Assert.Contains(qh, Values(R("Get_ClientStockOrderList", "InOrOut", "取货", "ClinetNo", "KH01", "SkipSize", "0", "PageSize", "50"), "SysTicketCode"));
        Assert.Equal(10m, Num(R("Post_ClientStockByTicketCode", "SysTicketCode", ch, "ClientNo", "KH01", "OrderType", "存货")[0], "Quantity"));
        var info = R("Get_ClientPickOutUpdateInfo", "SysTicketCode", qh, "ClientNo", "KH01");
        // Goods holds the 4 picked up and Stock the 10 stored for that pick-up order.
        Assert.Equal((4m, 10m), (Num(info.GetProperty("Goods")[0], "Quantity"), Num(info.GetProperty("Stock")[0], "Quantity")));
        string order = $"{{'SysTicketCode':'{qh}','ClientNo':'KH01'}}";
        // Editing the pick-up to 11 exceeds the 10 stored and fails; 9 succeeds and leaves 1.
        Save("fail", "Post_ClientPickOutInfoUpdate", order, 11);
        Save("ok", "Post_ClientPickOutInfoUpdate", order, 9);
        Assert.Equal(1m, Stored());
        // After the state update of the pick-up order the sum is back to 10, so that pick-up no
        // longer counts.
        Is("ok", "Post_ClientStockGoodsList_StateUpdate", "OrderJson", order);
        Assert.Equal(10m, Stored());
    }

    [Fact]
    public void SourceTicketsTurnedOnce_DeliveryOutTicketCountsInSales()
    {
        // Reads SaleNumber of GH01 for UH01 from the customer service on every call.
        int Sales() => Result("/CustomerWebservice.asmx/V2GetGoodDetail", "userid", "UH01", "GoodsCode", "GH01").GetProperty("SaleNumber").GetInt32();
        int sales = Sales();
        // Converting delivery ticket PSH1 adds 4 to sales and a second conversion fails; voiding
        // the produced out ticket takes the 4 back.
        string ck = JsonSerializer.Deserialize<string[]>(Auto("ok", "PsTicketAutoHandleToOutTicket", "PSH1"))[0];
        Auto("fail", "PsTicketAutoHandleToOutTicket", "PSH1");
        Assert.Equal(sales + 4, Sales());
        Audit("Out", ck, "作废");
        Assert.Equal(sales, Sales());
    }
}
