using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class PurchaseTests
{
    /// <summary>Staff call; ' in values stands for ".</summary>
    static JsonElement R(string m, params string[] p) => Result("/seldeRel.asmx/" + m, p.Select(x => x.Replace('\'', '"')).ToArray());

    static string Ok(string m, params string[] p) => Call("ok", m, p);

    static string Call(string isok, string m, params string[] p)
    {
        var md = Answer("/seldeRel.asmx/" + m, p.Select(x => x.Replace('\'', '"')).ToArray());
        Assert.True(md.GetProperty("isok").GetString() == isok, md.ToString());
        return isok == "ok" ? md.GetProperty("result").GetString() : md.GetProperty("msg").GetString();
    }

    /// <summary>The rows' fields as "a:b,a:b" (numbers as the database gives them).</summary>
    static string Of(JsonElement list, params string[] f) => string.Join(",", list.EnumerateArray().Select(x => string.Join(":", f.Select(k => x.GetProperty(k).ToString()))));

    static JsonElement Row(string ticket, string sign) => R("Get_PurchaseDetail_ById", "ID", ticket).EnumerateArray().First(x => x.GetProperty("SignID").GetString() == sign);
    static string Id(string ticket, string sign) => Row(ticket, sign).GetProperty("ID").ToString();

    /// <summary>The buyer takes the details afresh at supplier GYSE1 (东门市场E), not yet bought.</summary>
    static void Take(string buyer, params string[] ids)
    {
        foreach (var id in ids) Answer("/seldeRel.asmx/Post_ReturnWork", "ID", id, "userid", buyer, "useridname", "");
        Ok("Post_PurchaseWorkListUpload", "json", "[{'ID':" + string.Join("},{'ID':", ids) + "}]",
            "SupplierName", "供应商E1", "SupplierCode", "GYSE1", "GoodsAddress", "东门市场E", "userid", buyer);
    }

    static string[] BuyCge001()
    {
        string a = Id("CGE001", "SE01"), b = Id("CGE001", "SE02");
        Take("cgE1", a, b);
        Ok("Post_PurchaseSingle_Upload", "userid", "cgE1", "useridname", "采购E1", "price", "2.5", "quantify", "10", "ID", a);
        Ok("PostPurchaseBathUploadV2", "userid", "cgE1", "useridname", "采购E1", "json", "[{'ID':" + b + ",'Price':30,'BuyQuantity':5}]");
        return [a, b];
    }

    [Fact]
    public void E1_BuyerTakesTasksPricesThemAndSeesTheirDeliveries()
    {
        string a = Id("CGE001", "SE01");
        Answer("/seldeRel.asmx/Post_ReturnWork", "ID", a, "userid", "cgE1", "useridname", "");
        Assert.Contains(a, Of(R("Get_PurchaseList_NoSupplier", "userid", "cgE1"), "ID").Split(','));
        var ids = BuyCge001();
        Assert.Equal(string.Join(",", ids), Of(R("Get_Purchase_List_NotConfirm", "userid", "cgE1", "type", "已采购", "suppliername", ""), "ID"));
        Assert.Equal("{\"Done\":2,\"Total\":2}", Ok("Get_PurchaseWorker_Speed", "userid", "cgE1"));
        Assert.Equal("KE01:6.00,KE02:4.00", Of(R("GetPeiSong_ByPuchase", "ID", a), "ClientNo", "Quantity"));
        Assert.Equal("SE01:10.00,SE02:5.00", Of(R("Get_PurchasePreview", "userid", "cgE1", "type", "个人"), "SignID", "BuyQuantity"));
        Assert.Contains("cgE1", Of(R("Get_Purchaseer", "Userid", "cgE1"), "UserID"));
    }

    [Fact]
    public void E2_DetailAddedChangedRemoved_TicketTotalFollows()
    {
        Ok("Post_PurchaseDetail_UpdateOrInsert", "jsondata", "{'TicketCode':'CGE004','SignID':'SE03','GoodsCode':'GE02','Quantity':6}");
        string id = Id("CGE004", "SE03");
        Ok("Post_PurchaseDetail_UpdateOrInsert", "jsondata", "{'ID':" + id + ",'Quantity':3}");
        Assert.Equal("SE01:7.00,SE03:7.00", Of(R("Get_PurchaseDetail_ById", "ID", "CGE004"), "SignID", "TotalQuantity"));
        Ok("Post_PurchaseDetail_DeleteById", "ID", id, "TicketCode", "CGE004", "Quantity", "3");
        Assert.Equal("SE01:4.00", Of(R("Get_PurchaseDetail_ById", "ID", "CGE004"), "SignID", "TotalQuantity"));
    }

    [Fact]
    public void E3_PickupConfirmedAtTheAddress()
    {
        string a = BuyCge001()[0];
        Ok("Post_GetGoods_update", "ID", a, "TrueQuantity", "9.5", "ConfirmPerson", "库管甲");
        Assert.Equal("东门市场E:1:2", Of(R("Get_GoodsAddress_SpeedOfProgress", "userid", "cgE1", "CgType", "个人"), "GoodsAddress", "Confirmed", "Total"));
        var at = R("Get_GoodsAddressV2", "userid", "cgE1", "GoodsAddress", "东门市场E", "CgType", "个人", "SupperName", "供应商E1");
        Assert.Equal("SE01:9.50:库管甲,SE02::", Of(at, "SignID", "TrueQuantity", "ConfirmPerson"));
        Assert.Equal(Of(at, "ID"), Of(R("Get_GoodsAddress", "userid", "cgE1", "GoodsAddress", "东门市场E", "CgType", "个人"), "ID"));
    }

    [Fact]
    public void E4_SupplierWithAddresses_CopiedSkippingThoseACompanyHas()
    {
        Ok("Supplier_Upload", "JsonData", "{'SupplierCode':'GYSE9','SupplierName':'供应商E9','AddressList':[{'GoodsAddress':'北门E'},{'GoodsAddress':'南门E'}]}");
        Ok("Supplier_Upload", "JsonData", "{'SupplierCode':'GYSE9','SupplierName':'供应商E9改','AddressList':[{'GoodsAddress':'北门E'}]}");
        Assert.Contains("GYSE1:东门市场E,GYSE9:北门E", Of(R("Get_Supplier_Address", "userid", "cgE1"), "SupplierCode", "GoodsAddress"));
        Assert.Contains("GYSE9:供应商E9改", Of(R("Get_Supplier_List", "userid", "cgE1"), "SupplierCode", "SupplierName"));
        for (int i = 0; i < 2; i++)
            Ok("Post_SupplierCopayToOtherCompany", "OldCustomerCode", "C0001", "NewCustomerCodeList", "C0002", "SupplierList", "GYSE1,GYSE9", "OpUser", "cgE1");
        Assert.Contains("GYSE1:二号的供应商E1,GYSE9:供应商E9改", Of(R("Supplier_Get", "CustomerCode", "C0002", "ID", ""), "SupplierCode", "SupplierName"));
    }

    [Fact]
    public void E5_ApplicationWrittenChangedCancelled()
    {
        string code = Ok("Post_PuchaseApplyInsertOrUpdate", "TotalJson", "{'ApplyUserID':'cgE2'}", "DetailJson", "[{'SignID':'SE01','Quantity':5}]");
        Ok("Post_PuchaseApplyInsertOrUpdate", "TotalJson", "{'TicketCode':'" + code + "'}", "DetailJson", "[{'SignID':'SE03','Quantity':2}]");
        Assert.Equal("GE02:2.00", Of(R("Get_PuchaseApplyDetail", "TicketCode", code), "GoodsCode", "Quantity"));
        Ok("Post_PuchaseApplyCancel", "CancelJson", "{'TicketCode':'" + code + "','CancelUserID':'cgE2'}");
        Assert.Contains(code + ":作废", Of(R("Get_PuchaseApplyList", "QueryJson", "{'ApplyUserID':'cgE2'}"), "TicketCode", "State"));
    }

    [Fact]
    public void E6_PurchaseAndDeliveryBehindARow()
    {
        Assert.Equal("CGE003:12.00", Of(R("Get_PurchasePsQuery_Detail_Cg", "AddDate", "2020-01-02", "GoodsCode", "GE01"), "TicketCode", "BuyQuantity"));
        Assert.Equal("PSE003:5.00,PSE004:6.00,PSE004:1.00", Of(R("Get_PurchasePsQuery_Detail_Ps", "AddDate", "2020-01-02", "GoodsCode", "GE01"), "TicketCode", "TrueQuantity"));
    }

    [Fact]
    public void E7_PurchasePriceFromTheLatestTicketLine()
    {
        Ok("Post_BathUpdateGoodsPrice_ByPurchase", "TiketCodeList", "CGE003,CGE005", "UserID", "cgE1", "TrueName", "采购E1");
        Assert.Contains("SE01:2.60,SE02:0.00,SE03:1.80", Of(R("Get_PurchasePreview", "userid", "cgE1", "type", "全部"), "SignID", "PurchasePrice"));
    }

    [Fact]
    public void E8_TodaysBoughtGoodsSplitPerDeliveryLine()
    {
        BuyCge001();
        Assert.Equal("E线东:AE,AE3,E线西:AE2", Of(R("GetDeliveryLineBase", "json", "{'LineName':'E线'}"), "LineName", "Areas"));
        Assert.Contains("GYSE1:E线东:11.00,GYSE1:E线西:4.00", Of(R("GetDeliveryLineSupplierV2", "UserID", "cgE1"), "SupplierCode", "LineName", "Quantity"));
        Assert.Contains("E线东:SE01:6.00,E线东:SE02:5.00,E线西:SE01:4.00", Of(R("GetDeliveryLineSupplierV3", "UserID", "cgE1"), "LineName", "SignID", "Quantity"));
    }

    [Fact]
    public void HandedBackDetail_LosesSupplierAndPrice()
    {
        string id = Id("CGE002", "SE01");
        Take("cgE2", id);
        Ok("Post_PurchaseSingle_Upload", "userid", "cgE2", "useridname", "采购E2", "price", "3", "quantify", "3", "ID", id);
        Assert.Equal("只能退回自己的采购任务", Call("fail", "Post_ReturnWork", "ID", id, "userid", "cgE1", "useridname", ""));
        Ok("Post_ReturnWork", "ID", id, "userid", "cgE2", "useridname", "采购E2");
        Assert.Equal("::", string.Join(":", new[] { "BuyerUserID", "SupplierName", "Price" }.Select(k => Row("CGE002", "SE01").GetProperty(k).ToString())));
    }

    [Fact]
    public void OnlyTheCurrentBuyer_HandsADetailToAnother()
    {
        string id = Id("CGE002", "SE03");
        Take("cgE2", id);
        Assert.Equal("只有当前采购员才能转交该采购任务", Call("fail", "Post_UpdtePurchaseer", "ID", id, "OldUserid", "cgE3", "OlduserName", "", "NewUserid", "cgE1", "NewUserName", ""));
        Ok("Post_UpdtePurchaseer", "ID", id, "OldUserid", "cgE2", "OlduserName", "采购E2", "NewUserid", "cgE3", "NewUserName", "采购E3");
        Assert.Equal("cgE3", Row("CGE002", "SE03").GetProperty("BuyerUserID").GetString());
    }

    [Fact]
    public void BatchPriceUpload_IsAllOrNothing()
    {
        string a = Id("CGE002", "SE01"), b = Id("CGE002", "SE03");
        Ok("Post_PurchaseSingle_Upload", "userid", "cgE2", "useridname", "采购E2", "price", "1", "quantify", "3", "ID", a);
        Call("fail", "PostPurchaseBathUploadV2", "userid", "cgE2", "useridname", "采购E2", "json", "[{'ID':" + a + ",'Price':9,'BuyQuantity':3},{'ID':" + b + ",'Price':'abc','BuyQuantity':1}]");
        Assert.Equal("1.00", Row("CGE002", "SE01").GetProperty("Price").ToString());
    }

    [Fact]
    public void PurchaseAgainstDelivery_AddsUpPerDay()
    {
        Assert.Equal("2020-01-02:12.00:12.00,2020-01-03:4.00:0.00",
            Of(R("Get_PurchasePsQuery", "BeginDate", "2020-01-01", "EndDate", "2020-01-31", "GoodsName", "测试白菜E"), "AddDate", "CgQuantity", "PsQuantity"));
    }

    [Fact]
    public void HandledApplication_CannotBeChanged()
    {
        Assert.Equal("申请单不存在或已处理，不能修改", Call("fail", "Post_PuchaseApplyInsertOrUpdate", "TotalJson", "{'TicketCode':'SQE001'}", "DetailJson", "[]"));
        Call("fail", "Post_PuchaseApplyCancel", "CancelJson", "{'TicketCode':'SQE001'}");
        Assert.Equal("SE01", Of(R("Get_PuchaseApplyDetail", "TicketCode", "SQE001"), "SignID"));
    }
}
