using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class PurchaseTests
{
    /// <summary>Staff call, form q as "a=1&amp;b=2": result if ok, else msg.</summary>
    static string Call(string isok, string m, string q)
    {
        var md = Answer("/seldeRel.asmx/" + m, q.Split('&').SelectMany(x => x.Split('=', 2)).ToArray());
        Assert.True(md.GetProperty("isok").GetString() == isok, md.ToString());
        return md.GetProperty(isok == "ok" ? "result" : "msg").GetString();
    }

    static string Ok(string m, string q) => Call("ok", m, q);

    static string Of(string f, string m, string q) => string.Join(",", JsonDocument.Parse(Ok(m, q)).RootElement.EnumerateArray()
        .Select(x => string.Join(":", f.Split(':').Select(k => x.GetProperty(k).ToString()))));

    static void Is(string want, string f, string m, string q) => Assert.Equal(want, Of(f, m, q));

    /// <summary>Fields f of ticket t's detail for SignID s.</summary>
    static string Get(string t, string s, string f = "ID") =>
        Of("SignID:" + f, "Get_PurchaseDetail_ById", "ID=" + t).Split(',').First(x => x.StartsWith(s + ":"))[(s.Length + 1)..];

    /// <summary>Handed back (then listed unassigned), then taken at GS1 东门E.</summary>
    static void Take(string buyer, params string[] ids)
    {
        foreach (var id in ids) Answer("/seldeRel.asmx/Post_ReturnWork", "ID", id, "userid", buyer, "useridname", "");
        Assert.Subset(Of("ID", "Get_PurchaseList_NoSupplier", "userid=" + buyer).Split(',').ToHashSet(), ids.ToHashSet());
        Ok("Post_PurchaseWorkListUpload", $"json=[{{ID:{string.Join("},{ID:", ids)}}}]&SupplierName=E1&SupplierCode=GS1&GoodsAddress=东门E&userid=" + buyer);
    }

    static string Buy(string id, string price, string buyer = "cgE1") =>
        Ok("Post_PurchaseSingle_Upload", $"userid={buyer}&useridname=&price={price}&quantify=3&ID={id}");

    static string BuyCE1()
    {
        string se1 = Get("CE1", "SE1"), se2 = Get("CE1", "SE2");
        Take("cgE1", se1, se2);
        Buy(se1, "2.5");
        Ok("PostPurchaseBathUploadV2", $"userid=cgE1&useridname=&json=[{{ID:{se2},Price:30,BuyQuantity:5}}]");
        return se1;
    }

    [Fact]
    public void E1_BuyerTasks()
    {
        string se1 = BuyCE1();
        Is("SE1:2.50,SE2:30.00", "SignID:Price", "Get_Purchase_List_NotConfirm", "userid=cgE1&type=已采购&suppliername=");
        Assert.Equal("{\"Done\":2,\"Total\":2}", Ok("Get_PurchaseWorker_Speed", "userid=cgE1"));
        Is("KE1:6.00,KE2:4.00", "ClientNo:Quantity", "GetPeiSong_ByPuchase", "ID=" + se1);
        Is("SE1:3.00,SE2:5.00", "SignID:BuyQuantity", "Get_PurchasePreview", "userid=cgE1&type=个人");
        Assert.Contains("cgE1", Of("UserID", "Get_Purchaseer", "Userid="));
    }

    [Fact]
    public void E2_DetailEditing()
    {
        Ok("Post_PurchaseDetail_UpdateOrInsert", "jsondata={TicketCode:'CE4',SignID:'SE3',GoodsCode:'GE2',Quantity:6}");
        string id = Get("CE4", "SE3");
        Ok("Post_PurchaseDetail_UpdateOrInsert", "jsondata={ID:" + id + ",Quantity:3}");
        Is("SE1:7.00,SE3:7.00", "SignID:TotalQuantity", "Get_PurchaseDetail_ById", "ID=CE4");
        Ok("Post_PurchaseDetail_DeleteById", $"ID={id}&TicketCode=CE4&Quantity=3");
        Is("SE1:4.00", "SignID:TotalQuantity", "Get_PurchaseDetail_ById", "ID=CE4");
    }

    [Fact]
    public void E3_PickupConfirmed()
    {
        Ok("Post_GetGoods_update", $"ID={BuyCE1()}&TrueQuantity=9.5&ConfirmPerson=甲");
        Is("东门E:1:2", "GoodsAddress:Confirmed:Total", "Get_GoodsAddress_SpeedOfProgress", "userid=cgE1&CgType=个人");
        string f = "SignID:TrueQuantity:ConfirmPerson", q = "userid=cgE1&GoodsAddress=东门E&CgType=个人";
        Is("SE1:9.50:甲,SE2::", f, "Get_GoodsAddressV2", q + "&SupperName=E1");
        Is("SE1:9.50:甲,SE2::", f, "Get_GoodsAddress", q);
    }

    [Fact]
    public void E4_Suppliers_CopySkipsExisting()
    {
        Ok("Supplier_Upload", "JsonData={SupplierCode:'GS9',SupplierName:'E9',AddressList:[{GoodsAddress:'南E'}]}");
        Ok("Supplier_Upload", "JsonData={SupplierCode:'GS9',SupplierName:'E9改',AddressList:[{GoodsAddress:'北E'}]}");
        Is("GS9:北E", "SupplierCode:GoodsAddress", "Get_Supplier_Address", "userid=");
        Is("GS1:E1,GS9:E9改", "SupplierCode:SupplierName", "Get_Supplier_List", "userid=");
        Ok("Post_SupplierCopayToOtherCompany", "OldCustomerCode=C0001&NewCustomerCodeList=C0002&SupplierList=GS1,GS9&OpUser=");
        Is("GS1:二号的E1,GS9:E9改", "SupplierCode:SupplierName", "Supplier_Get", "CustomerCode=C0002&ID=");
    }

    [Fact]
    public void E5_Applications_HandledOneCannotBeChanged()
    {
        string code = Ok("Post_PuchaseApplyInsertOrUpdate", "TotalJson={ApplyUserID:'cg01'}&DetailJson=[{SignID:'SE1',Quantity:5}]");
        Ok("Post_PuchaseApplyInsertOrUpdate", $"TotalJson={{TicketCode:'{code}'}}&DetailJson=[{{SignID:'SE3',Quantity:2}}]");
        Is("GE2:2.00", "GoodsCode:Quantity", "Get_PuchaseApplyDetail", "TicketCode=" + code);
        Ok("Post_PuchaseApplyCancel", $"CancelJson={{TicketCode:'{code}'}}");
        Is("作废", "State", "Get_PuchaseApplyList", "QueryJson={ApplyUserID:'cg01'}");
        Assert.Equal("申请单不存在或已处理，不能修改", Call("fail", "Post_PuchaseApplyInsertOrUpdate", "TotalJson={TicketCode:'SQE1'}&DetailJson=[]"));
    }

    [Fact]
    public void E6_PurchaseAgainstDelivery_AddsUpPerDay()
    {
        Is("2020-01-02:12.00:11.00,2020-01-03:4.00:0.00", "AddDate:CgQuantity:PsQuantity", "Get_PurchasePsQuery", "BeginDate=2020-01-01&EndDate=2020-01-31&GoodsName=白菜E");
        Is("CE3:12.00", "TicketCode:BuyQuantity", "Get_PurchasePsQuery_Detail_Cg", "AddDate=2020-01-02&GoodsCode=GE1");
        Is("PE3:5.00,PE3:6.00", "TicketCode:TrueQuantity", "Get_PurchasePsQuery_Detail_Ps", "AddDate=2020-01-02&GoodsCode=GE1");
    }

    [Fact]
    public void E7_PricesFromLatestLine()
    {
        Ok("Post_BathUpdateGoodsPrice_ByPurchase", "TiketCodeList=CE3,CE4&UserID=&TrueName=");
        Assert.Contains("SE1:2.60,SE2:0.00,SE3:1.80", Of("SignID:PurchasePrice", "Get_PurchasePreview", "userid=&type=全部"));
    }

    [Fact]
    public void E8_SplitPerDeliveryLine()
    {
        BuyCE1();
        Is("E线东:AE,E线西:AE2", "LineName:Areas", "GetDeliveryLineBase", "json={LineName:'E线'}");
        Is("GS1:E线东:11.00,GS1:E线西:4.00", "SupplierCode:LineName:Quantity", "GetDeliveryLineSupplierV2", "UserID=");
        Is("E线东:SE1:6.00,E线东:SE2:5.00,E线西:SE1:4.00", "LineName:SignID:Quantity", "GetDeliveryLineSupplierV3", "UserID=");
    }

    [Fact]
    public void BatchAllOrNothing_HandBackClears_OnlyBuyerHandsOn()
    {
        string se1 = Get("CE2", "SE1"), se3 = Get("CE2", "SE3");
        Take("cg01", se1, se3);
        Buy(se1, "1", "cg01");
        Call("fail", "PostPurchaseBathUploadV2", $"userid=cg01&useridname=&json=[{{ID:{se1},Price:9,BuyQuantity:3}},{{ID:{se3},Price:'x',BuyQuantity:1}}]");
        Assert.Equal("1.00", Get("CE2", "SE1", "Price"));
        Assert.Equal("只能退回自己的采购任务", Call("fail", "Post_ReturnWork", $"ID={se1}&userid=cgE1&useridname="));
        Ok("Post_ReturnWork", $"ID={se1}&userid=cg01&useridname=");
        Assert.Equal("::", Get("CE2", "SE1", "BuyerUserID:SupplierName:Price"));
        string q = $"ID={se3}&OlduserName=&NewUserid=cgE3&NewUserName=&OldUserid=";
        Assert.Equal("只有当前采购员才能转交该采购任务", Call("fail", "Post_UpdtePurchaseer", q + "cgE1"));
        Ok("Post_UpdtePurchaseer", q + "cg01");
        Assert.Equal("cgE3", Get("CE2", "SE3", "BuyerUserID"));
    }
}
