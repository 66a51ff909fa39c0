using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

/// <summary>Goods: own goods GB01..GB06 (SB01..SB06, GB03 disabled) in areas AB/AB2, accounts UB01/UB02 of store STB01.</summary>
public class GoodsTests
{
    const string C = "/CustomerWebservice.asmx/", S = "/seldeRel.asmx/";

    static string IsOk(string path, params string[] p) => Answer(path, p).GetProperty("isok").GetString();
    static void Ok(string path, params string[] p) => Assert.Equal("ok", IsOk(path, p));
    static string F(JsonElement x, string f) => x.GetProperty(f).ToString();
    static string[] Col(JsonElement list, string f = "SignID") => list.EnumerateArray().Select(x => F(x, f)).ToArray();
    static JsonElement Row(JsonElement list, string f, string v) => list.EnumerateArray().First(x => F(x, f) == v);
    static JsonElement InArea(string area) => Result(S + "Get_GoodsDetail_list", "ParentCagegoryName", "", "userid", "xs01", "area", area, "SearchWord", "");
    static string Price(string area, string sign) => F(Row(InArea(area), "SignID", sign), "Price");
    static string[] Common(string account) => Col(Result(C + "Get_GoodsDetail_List_Common", "ParentCagegoryName", "", "clientNo", "", "accountNo", account));
    static JsonElement Pics() => Result(S + "Get_GoodsImgList", "goodsCode", "GB01", "userid", "xs01");
    static string Cover(string url) => IsOk(S + "Post_SetGoodsCoverPhonto", "userid", "xs01", "ID", F(Row(Pics(), "PicUrl", url), "ID"), "GoodsCode", "GB01");
    static string[] Search(string account, string word) => Col(Result(C + "Get_GoodsBy_Serach", "Userid", account, "KeyWord", word));
    static string[] History(string account) => Col(Result(C + "Get_History_SerachKeyWord", "Userid", account), "KeyWord");
    static string Prices(string sb03, string sb01) => IsOk(S + "Post_BathUpdateGoodsPrice", "Json", $"[{{\"SignID\":\"SB03\",\"Area\":\"AB2\",\"Price\":{sb03}}},{{\"SignID\":\"SB01\",\"Area\":\"AB2\",\"Price\":{sb01}}}]");
    static string Mod(string op) => IsOk(S + "Post_ClientCommonMod", "GoodsCode", "GB02", "GoodsName", "", "StoreNo", "STB01", "XSUserID", "xs01", "OPType", op);
    static string AddCommon(string code) => IsOk(C + "Post_ClientCommonGoods_Insert", "goodsCode", code, "goodsName", "", "AccountNO", "UB01");
    static string DelCommon(string code) => IsOk(C + "Post_ClientCommonGoods_delete", "accountNo", "UB01", "GoodsCode", code);
    static string NewArea(string area) => IsOk(S + "CreateArea_BathInsert", "UserID", "xs01", "TrueName", "", "area", area);
    static void Base(string code, string name, string third) => Ok(S + "Post_UpdateBaseGoodsInfo", "OpUserName", "xs01",
        "Json", $"{{\"GoodsCode\":\"{code}\",\"GoodsName\":\"{name}\",\"ThirdCagegoryID\":\"{third}\",\"IsEnable\":\"是\",\"Introduce\":\"\"}}");

    [Fact]
    public void B1_CatalogByAreaAndCategory()
    {
        Assert.Equal(["P01", "P02"], Col(Result(C + "Get_ParentGoodsCategory_list", "strwhere", "", "userid", "UB01"), "ParentCagegoryID"));
        var second = Result(C + "Get_GoodsCategoryByArea", "userid", "UB01", "ParentCagegoryName", "蔬菜");
        Assert.Equal(["T01"], Col(Row(second, "CagegoryID", "C01").GetProperty("ThirdList"), "ThirdCagegoryID"));
        var fruit = Result(S + "Get_GoodsDetail_list_xcx", "type", "1", "CategoryName", "水果", "userid", "xs01", "area", "AB", "ClientNo", "KB01");
        Assert.Equal("否", F(Row(fruit, "SignID", "SB03"), "IsCommon"));
        var page = Result(C + "Get_GoodsDetail_list_Page", "userid", "UB01", "GoodsCode", "GB01");
        Assert.Equal(["2.50", "25.00"], Col(page.GetProperty("GoodsList"), "Price"));
        Assert.Contains("b2.jpg", Col(page.GetProperty("Pictures"), "PicUrl"));
    }

    [Fact]
    public void B2_SearchByNameOrCode_HistoryNewestFirst()
    {
        Assert.Equal(["SB01", "SB02"], Search("UB01", "白菜"));
        Assert.Equal(["SB03"], Search("UB01", "GB02"));
        Assert.Equal(["GB02", "白菜"], History("UB01")[..2]);
    }

    [Fact]
    public void B3_CommonGoodsOfAccountAndStore()
    {
        Assert.Equal("ok", AddCommon("GB02"));
        Assert.Contains("SB03", Common("UB01"));
        Assert.DoesNotContain("SB03", Col(Result(C + "Get_AllGoodsNotInCommonGoods_byAccountNo", "AccountNO", "UB01")));
        Assert.Equal(("ok", "fail"), (DelCommon("GB02"), DelCommon("GB02")));
        Assert.Equal("ok", Mod("收藏"));
        Assert.Contains("SB03", Common("UB02"));
        Assert.Equal(("ok", "fail"), (Mod("删除"), Mod("加")));
        Assert.DoesNotContain("SB03", Common("UB02"));
    }

    [Fact]
    public void B4_PicturesCoverAndIntroduce()
    {
        Ok(S + "Post_BaseGoodsInsertPicture", "userid", "xs01", "GoodsCode", "GB01", "GoodsName", "", "PicJson", "[{\"PicUrl\":\"b3.jpg\",\"Sort\":3}]");
        Assert.Equal("ok", Cover("b3.jpg"));
        Assert.Equal("b3.jpg", F(Result(C + "Get_GoodsDetail_list_Page", "userid", "UB01", "GoodsCode", "GB01").GetProperty("GoodsList")[0], "ImgUrl"));
        Assert.Equal("本地小白菜", F(Result(C + "Get_GoodsIntroduce", "goodsCode", "GB01", "userid", "UB01"), "Introduce"));
        Ok(S + "Post_UpdatePictureNum", "json", "[{\"GoodsCode\":\"GB01\",\"PictureNum\":3}]");
        Assert.Equal("3", F(Row(Result(S + "Get_AllGoodsNew"), "SignID", "SB02"), "PictureNum"));
        string id = F(Row(Pics(), "PicUrl", "b3.jpg"), "ID");
        Assert.Equal("ok", Cover("b1.jpg"));
        string[] del = ["userid", "xs01", "ID", id, "GoodsName", ""];
        Assert.Equal(("ok", "fail"), (IsOk(S + "DeletePicture_Goods", del), IsOk(S + "DeletePicture_Goods", del)));
        Assert.DoesNotContain("b3.jpg", Col(Result(C + "Get_GoodsAllPicture", "userid", "UB01"), "PicUrl"));
    }

    [Fact]
    public void B5_MasterDataAndDictionary()
    {
        Base("GB06", "改名菜B2", "T03");
        var code = Result(S + "Get_AllBaseGoods", "GoodsCode", "GB06")[0];
        Assert.Equal(("改名菜B2", "水果"), (F(code, "GoodsName"), F(code, "ParentCagegoryName")));
        Assert.Equal(["GB06"], Col(Result(S + "Get_AllBaseGoods_xcx", "type", "1", "name", "改名菜B2"), "GoodsCode"));
        Assert.Equal("苹果类", F(Row(Result(S + "Get_AllGoodsAndSubsidiaryInfo"), "SignID", "SB06"), "CategoryName"));
        Assert.Equal(["山东", "云南"], Col(Result(S + "Get_Goods_DictContent", "userid", "xs01"), "DictContent"));
        Assert.Contains("规格", Col(Result(S + "Get_Dictconent", "userid", "xs01"), "DictType"));
    }

    [Fact]
    public void B6_BatchAreaPricesAndNewArea()
    {
        Assert.Equal("ok", Prices("7", "2.7"));
        Assert.Equal(("7.00", "2.70"), (Price("AB2", "SB03"), Price("AB2", "SB01")));
        string area = "AB" + Guid.NewGuid().ToString("N")[..6];
        Assert.Equal("ok", NewArea(area));
        Assert.Equal("2.50", Price(area, "SB01"));
    }

    [Fact]
    public void B7_GoodsCopiedToOtherCompanyOnce()
    {
        string[] copy = ["OldCustomerCode", "C0001", "NewCustomerCodeList", "C0002", "GoodsCodeList", "GB01,GB02", "OpUser", "xs01"];
        Ok(S + "Post_GoodsCopayToOtherCompany", copy);
        Assert.Equal("0", Result(S + "Post_GoodsCopayToOtherCompany", copy).ToString());
        Assert.Equal(2, Result(S + "Get_AllGoodsNew").EnumerateArray().Count(x => F(x, "CustomerCode") + F(x, "GoodsCode") == "C0002GB01"));
    }

    [Fact]
    public void B8_UnsoldGoodsPreDelistedThenBanned()
    {
        Base("GB05", "滞销菜B", "T01");
        Ok(S + "AutoHandUnsoldGoodsOver30Days", "UserID", "00000", "TrueName", "系统自动处理");
        var pending = Result(S + "GetGoodsBanRecordToDay", "Json", "{}").EnumerateArray().Where(x => F(x, "State") == "预下架").ToArray();
        Assert.DoesNotContain(pending, x => F(x, "SignID") == "SB03");
        string[] ban = ["IDS", F(pending.First(x => F(x, "SignID") == "SB05"), "ID"), "TrueName", ""];
        Assert.Equal(("ok", "fail"), (IsOk(S + "PostBanRecordByRecordToDay", ban), IsOk(S + "PostBanRecordByRecordToDay", ban)));
        Assert.DoesNotContain("SB05", Col(InArea("AB2")));
    }

    [Fact]
    public void DisabledGoods_InNoClientList()
    {
        Assert.DoesNotContain("SB04", Col(Result(C + "Get_GoodsDetail_list", "ParentCagegoryName", "", "userid", "UB01"))
            .Concat(Col(Result(C + "Get_GoodsDetail_ByCategoryName", "CategoryName", "叶菜", "userid", "UB01"))).Concat(Search("UB02", "停用")));
        Assert.Equal("fail", IsOk(C + "Get_GoodsDetail_list_Page", "userid", "UB01", "GoodsCode", "GB03"));
    }

    [Fact]
    public void CommonGoods_CodeAddedOnceWithAllSpecs()
    {
        Assert.Equal(("ok", "ok"), (AddCommon("GB01"), AddCommon("GB01")));
        Assert.Equal(["SB01", "SB02"], Common("UB01").Where(x => x is "SB01" or "SB02"));
        DelCommon("GB01");
    }

    [Fact]
    public void CoverPicture_OnlyOnePerGoods()
    {
        foreach (string url in new[] { "b2.jpg", "b1.jpg" })
        {
            Assert.Equal("ok", Cover(url));
            Assert.Equal([url], Pics().EnumerateArray().Where(x => F(x, "IsCover") == "是").Select(x => F(x, "PicUrl")));
        }
    }

    [Fact]
    public void BatchPriceUpdate_IsAllOrNothing()
    {
        string before = Price("AB2", "SB03");
        Assert.Equal("fail", Prices("8.8", "\"x\""));
        Assert.Equal(before, Price("AB2", "SB03"));
    }

    [Fact]
    public void NewArea_ThatHasPrices_Fails() => Assert.Equal("fail", NewArea("AB"));

    [Fact]
    public void SearchHistory_KeepsAWordOnce()
    {
        Search("UB02", "菠萝B");
        Search("UB02", "菠萝B");
        Assert.Single(History("UB02"), x => x == "菠萝B");
    }
}
