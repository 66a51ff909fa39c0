using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

/// <summary>Goods (B): own goods GB01..GB06 (SB01..SB06, GB03 disabled) in areas AB/AB2, client KB01, accounts UB01/UB02 of store STB01.</summary>
public class GoodsTests
{
    const string C = "/CustomerWebservice.asmx/", S = "/seldeRel.asmx/";

    static void Ok(string path, params string[] p) => Assert.Equal("ok", Answer(path, p).GetProperty("isok").GetString());
    static void Fails(string path, params string[] p) => Assert.Equal("fail", Answer(path, p).GetProperty("isok").GetString());
    static string[] Ids(string path, params string[] p) => Values(Result(path, p), "SignID");
    static JsonElement Row(JsonElement list, string field, string value) => list.EnumerateArray().First(x => x.GetProperty(field).GetString() == value);
    static JsonElement InArea(string area) => Result(S + "Get_GoodsDetail_list", "ParentCagegoryName", "", "userid", "xs01", "area", area, "SearchWord", "");
    static decimal Price(string area, string sign) => Row(InArea(area), "SignID", sign).GetProperty("Price").GetDecimal();
    static string[] Common(string account) => Ids(C + "Get_GoodsDetail_List_Common", "ParentCagegoryName", "", "clientNo", "", "accountNo", account);
    static JsonElement Pics() => Result(S + "Get_GoodsImgList", "goodsCode", "GB01", "userid", "xs01");
    static string PicId(string url) => Row(Pics(), "PicUrl", url).GetProperty("ID").GetRawText();
    static void Cover(string id) => Ok(S + "Post_SetGoodsCoverPhonto", "userid", "xs01", "ID", id, "GoodsCode", "GB01");
    static string[] Search(string account, string word) => Ids(C + "Get_GoodsBy_Serach", "Userid", account, "KeyWord", word);
    static string Prices(string json) => Answer(S + "Post_BathUpdateGoodsPrice", "Json", json).GetProperty("isok").GetString();
    static string Mod(string op) => Answer(S + "Post_ClientCommonMod", "GoodsCode", "GB02", "GoodsName", "", "StoreNo", "STB01", "XSUserID", "xs01", "OPType", op).GetProperty("isok").GetString();
    static void Base(string code, string name, string third) => Ok(S + "Post_UpdateBaseGoodsInfo", "OpUserName", "xs01",
        "Json", $"{{\"GoodsCode\":\"{code}\",\"GoodsName\":\"{name}\",\"ThirdCagegoryID\":\"{third}\",\"IsEnable\":\"是\",\"Introduce\":\"\"}}");

    [Fact]
    public void B1_CatalogByAreaAndCategory()
    {
        Assert.Equal(["P01", "P02"], Values(Result(C + "Get_ParentGoodsCategory_list", "strwhere", "", "userid", "UB01"), "ParentCagegoryID"));
        var second = Result(C + "Get_GoodsCategoryByArea", "userid", "UB01", "ParentCagegoryName", "蔬菜");
        Assert.Equal(["T01"], Values(Row(second, "CagegoryID", "C01").GetProperty("ThirdList"), "ThirdCagegoryID"));
        var fruit = Result(S + "Get_GoodsDetail_list_xcx", "type", "1", "CategoryName", "水果", "userid", "xs01", "area", "AB", "ClientNo", "KB01");
        Assert.Equal("否", Row(fruit, "SignID", "SB03").GetProperty("IsCommon").GetString());
        var page = Result(C + "Get_GoodsDetail_list_Page", "userid", "UB01", "GoodsCode", "GB01");
        Assert.Equal([2.5m, 25m], page.GetProperty("GoodsList").EnumerateArray().Select(x => x.GetProperty("Price").GetDecimal()));
        Assert.Contains("/UploadFile/b2.jpg", Values(page.GetProperty("Pictures"), "PicUrl"));
    }

    [Fact]
    public void B2_SearchByNameOrCode_HistoryNewestFirst()
    {
        Assert.Equal(["SB01", "SB02"], Search("UB01", "白菜"));
        Assert.Equal(["SB03"], Search("UB01", "GB02"));
        Assert.Equal(["GB02", "白菜"], Values(Result(C + "Get_History_SerachKeyWord", "Userid", "UB01"), "KeyWord")[..2]);
    }

    [Fact]
    public void B3_CommonGoodsOfAccountAndStore()
    {
        Ok(C + "Post_ClientCommonGoods_Insert", "goodsCode", "GB02", "goodsName", "", "AccountNO", "UB01");
        Assert.Contains("SB03", Common("UB01"));
        Assert.DoesNotContain("SB03", Ids(C + "Get_AllGoodsNotInCommonGoods_byAccountNo", "AccountNO", "UB01"));
        Ok(C + "Post_ClientCommonGoods_delete", "accountNo", "UB01", "GoodsCode", "GB02");
        Assert.Equal("ok", Mod("收藏"));
        Assert.Contains("SB03", Common("UB02"));
        Assert.Equal("ok", Mod("删除"));
        Assert.DoesNotContain("SB03", Common("UB02").Concat(Common("UB01")));
        Assert.Equal("fail", Mod("加"));
    }

    [Fact]
    public void B4_PicturesCoverAndIntroduce()
    {
        Ok(S + "Post_BaseGoodsInsertPicture", "userid", "xs01", "GoodsCode", "GB01", "GoodsName", "小白菜B", "PicJson", "[{\"PicUrl\":\"b3.jpg\",\"Sort\":3}]");
        string id = PicId("b3.jpg");
        Cover(id);
        Assert.Equal("b3.jpg", Result(C + "Get_GoodsDetail_list_Page", "userid", "UB01", "GoodsCode", "GB01").GetProperty("GoodsList")[0].GetProperty("ImgUrl").GetString());
        Assert.Equal("本地小白菜", Result(C + "Get_GoodsIntroduce", "goodsCode", "GB01", "userid", "UB01").GetProperty("Introduce").GetString());
        Ok(S + "Post_UpdatePictureNum", "json", "[{\"GoodsCode\":\"GB01\",\"PictureNum\":3}]");
        Assert.Equal(3, Row(Result(S + "Get_AllGoodsNew"), "SignID", "SB02").GetProperty("PictureNum").GetInt32());
        Cover(PicId("/UploadFile/b1.jpg"));
        Ok(S + "DeletePicture_Goods", "userid", "xs01", "ID", id, "GoodsName", "");
        Assert.DoesNotContain("b3.jpg", Values(Result(C + "Get_GoodsAllPicture", "userid", "UB01"), "PicUrl"));
        Fails(S + "DeletePicture_Goods", "userid", "xs01", "ID", id, "GoodsName", "");
    }

    [Fact]
    public void B5_MasterDataAndDictionary()
    {
        Base("GB06", "改名菜B2", "T03");
        var code = Result(S + "Get_AllBaseGoods", "GoodsCode", "GB06")[0];
        Assert.Equal(("改名菜B2", "水果"), (code.GetProperty("GoodsName").GetString(), code.GetProperty("ParentCagegoryName").GetString()));
        Assert.Equal(["GB06"], Values(Result(S + "Get_AllBaseGoods_xcx", "type", "1", "name", "改名菜B2"), "GoodsCode"));
        Assert.Equal("苹果类", Row(Result(S + "Get_AllGoodsAndSubsidiaryInfo"), "SignID", "SB06").GetProperty("CategoryName").GetString());
        Assert.Equal(["山东", "云南"], Values(Result(S + "Get_Goods_DictContent", "userid", "xs01"), "DictContent"));
        Assert.Contains("规格", Values(Result(S + "Get_Dictconent", "userid", "xs01"), "DictType"));
    }

    [Fact]
    public void B6_BatchAreaPricesAndNewArea()
    {
        Assert.Equal("ok", Prices("[{\"SignID\":\"SB01\",\"Area\":\"AB2\",\"Price\":2.7},{\"SignID\":\"SB02\",\"Area\":\"AB2\",\"Price\":19}]"));
        Assert.Equal((2.7m, 19m), (Price("AB2", "SB01"), Price("AB2", "SB02")));
        string area = "AB" + Guid.NewGuid().ToString("N")[..6];
        Ok(S + "CreateArea_BathInsert", "UserID", "xs01", "TrueName", "", "area", area);
        Assert.Equal(2.5m, Price(area, "SB01"));
    }

    [Fact]
    public void B7_GoodsCopiedToOtherCompanyOnce()
    {
        string[] copy = ["OldCustomerCode", "C0001", "NewCustomerCodeList", "C0002", "GoodsCodeList", "GB01,GB02", "OpUser", "xs01"];
        Ok(S + "Post_GoodsCopayToOtherCompany", copy);
        Assert.Equal("0", Answer(S + "Post_GoodsCopayToOtherCompany", copy).GetProperty("result").GetString());
        Assert.Equal(2, Result(S + "Get_AllGoodsNew").EnumerateArray().Count(x => x.GetProperty("CustomerCode").GetString() + x.GetProperty("GoodsCode").GetString() == "C0002GB01"));
    }

    [Fact]
    public void B8_UnsoldGoodsPreDelistedThenBanned()
    {
        Base("GB05", "滞销菜B", "T01");
        Ok(S + "AutoHandUnsoldGoodsOver30Days", "UserID", "00000", "TrueName", "系统自动处理");
        var pending = Result(S + "GetGoodsBanRecordToDay", "Json", "{}").EnumerateArray().Where(x => x.GetProperty("State").GetString() == "预下架").ToArray();
        Assert.DoesNotContain(pending, x => x.GetProperty("SignID").GetString() == "SB03");
        string id = pending.First(x => x.GetProperty("SignID").GetString() == "SB05").GetProperty("ID").GetRawText();
        Ok(S + "PostBanRecordByRecordToDay", "IDS", id, "TrueName", "");
        Assert.DoesNotContain("SB05", Values(InArea("AB2"), "SignID"));
        Fails(S + "PostBanRecordByRecordToDay", "IDS", id, "TrueName", "");
    }

    [Fact]
    public void DisabledGoods_InNoClientList()
    {
        Assert.DoesNotContain("SB04", Ids(C + "Get_GoodsDetail_list", "ParentCagegoryName", "", "userid", "UB01")
            .Concat(Ids(C + "Get_GoodsDetail_ByCategoryName", "CategoryName", "叶菜", "userid", "UB01")).Concat(Search("UB02", "停用")));
        Fails(C + "Get_GoodsDetail_list_Page", "userid", "UB01", "GoodsCode", "GB03");
    }

    [Fact]
    public void CommonGoods_CodeAddedOnceWithAllSpecs()
    {
        for (int i = 0; i < 2; i++)
            Ok(C + "Post_ClientCommonGoods_Insert", "goodsCode", "GB01", "goodsName", "", "AccountNO", "UB01");
        Assert.Equal(["SB01", "SB02"], Common("UB01").Where(x => x is "SB01" or "SB02"));
        Ok(C + "Post_ClientCommonGoods_delete", "accountNo", "UB01", "GoodsCode", "GB01");
    }

    [Fact]
    public void CoverPicture_OnlyOnePerGoods()
    {
        foreach (string url in new[] { "/UploadFile/b2.jpg", "/UploadFile/b1.jpg" })
        {
            Cover(PicId(url));
            Assert.Equal([url], Pics().EnumerateArray().Where(x => x.GetProperty("IsCover").GetString() == "是").Select(x => x.GetProperty("PicUrl").GetString()));
        }
    }

    [Fact]
    public void BatchPriceUpdate_IsAllOrNothing()
    {
        Assert.Equal("fail", Prices("[{\"SignID\":\"SB03\",\"Area\":\"AB2\",\"Price\":7.7},{\"SignID\":\"SB01\",\"Area\":\"AB2\",\"Price\":\"x\"}]"));
        Assert.Equal(6.5m, Price("AB2", "SB03"));
    }

    [Fact]
    public void NewArea_ThatHasPrices_Fails() => Fails(S + "CreateArea_BathInsert", "UserID", "xs01", "TrueName", "", "area", "AB");

    [Fact]
    public void SearchHistory_KeepsAWordOnce()
    {
        Search("UB02", "菠萝B");
        Search("UB02", "菠萝B");
        Assert.Single(Values(Result(C + "Get_History_SerachKeyWord", "Userid", "UB02"), "KeyWord"), x => x == "菠萝B");
    }
}
