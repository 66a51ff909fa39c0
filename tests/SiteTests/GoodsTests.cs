/*
 * Checks catalog, search, common-goods lists, pictures, master data, area prices, copying and
 * delisting against seeded B data, through both the customer service and the staff service. Small
 * local helpers turn answers into text. F reads any property as a string, Col takes one column of
 * a list, and Row picks the first row whose field equals a value and throws when none does.
 * Several tests repeat a write and expect ok then fail, which shows that each write takes effect
 * only once.
 */
using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

/// <summary>Goods GB01..GB05 in area AB (GB03 disabled); accounts UB01, UB02 of store STB01.</summary>
public class GoodsTests
{
    const string C = "/CustomerWebservice.asmx/", S = "/seldeRel.asmx/";

    /// <summary>
    /// IsOk returns the envelope's isok text; Ok asserts that it equals ok.
    /// </summary>
    static string IsOk(string path, params string[] p) => Answer(path, p).GetProperty("isok").GetString();
    static void Ok(string path, params string[] p) => Assert.Equal("ok", IsOk(path, p));
    /// <summary>
    /// ToString lets numbers and strings compare alike as text, which is why prices are matched as
    /// "2.50".
    /// </summary>
    static string F(JsonElement x, string f) => x.GetProperty(f).ToString();
    static string[] Col(JsonElement list, string f = "SignID") => list.EnumerateArray().Select(x => F(x, f)).ToArray();
    static JsonElement Row(JsonElement list, string f, string v) => list.EnumerateArray().First(x => F(x, f) == v);
    /// <summary>
    /// Staff goods list for salesperson xs01 in the given area, with category and search word left
    /// empty.
    /// </summary>
    static JsonElement InArea(string area) => Result(S + "Get_GoodsDetail_list", "ParentCagegoryName", "", "userid", "xs01", "area", area, "SearchWord", "");

    [Fact]
    public void B1_Catalog_DisabledGoodsInNoClientList()
    {
        Assert.Equal(["P01", "P02"], Col(Result(C + "Get_ParentGoodsCategory_list", "strwhere", "", "userid", "UB01"), "ParentCagegoryID"));
        Assert.Equal(["T01"], Col(Row(Result(C + "Get_GoodsCategoryByArea", "userid", "UB01", "ParentCagegoryName", "蔬菜"), "CagegoryID", "C01").GetProperty("ThirdList"), "ThirdCagegoryID"));
        // SB03 is looked up in the staff mini-program list for client KB01, where it is not marked
        // common.
        Assert.Equal("否", F(Row(Result(S + "Get_GoodsDetail_list_xcx", "type", "2", "CategoryName", "苹果类", "userid", "xs01", "area", "AB", "ClientNo", "KB01"), "SignID", "SB03"), "IsCommon"));
        var page = Result(C + "Get_GoodsDetail_list_Page", "userid", "UB01", "GoodsCode", "GB01");
        // Prices come in GB01's spec order, formatted with two decimals.
        Assert.Equal(["2.50", "25.00"], Col(page.GetProperty("GoodsList"), "Price"));
        Assert.Contains("b1.jpg", Col(page.GetProperty("Pictures"), "PicUrl"));
        // SB04 must be absent from both the full client list and the list by category name.
        Assert.DoesNotContain("SB04", Col(Result(C + "Get_GoodsDetail_list", "ParentCagegoryName", "", "userid", "UB01"))
            .Concat(Col(Result(C + "Get_GoodsDetail_ByCategoryName", "CategoryName", "叶菜", "userid", "UB01"))));
        // Asking for the detail page of the disabled GB03 fails.
        Assert.Equal("fail", IsOk(C + "Get_GoodsDetail_list_Page", "userid", "UB01", "GoodsCode", "GB03"));
    }

    [Fact]
    public void B2_Search_HistoryNewestFirstEachWordOnce()
    {
        // Each search also records its word in UB02's history.
        string[] Search(string w) => Col(Result(C + "Get_GoodsBy_Serach", "Userid", "UB02", "KeyWord", w));
        Assert.Equal(["SB01", "SB02"], Search("白菜"));
        Assert.Equal(["SB03"], Search("GB02"));
        // Searching 白菜 again moves it ahead of GB02 without adding a second entry.
        Search("白菜");
        Assert.Equal(["白菜", "GB02"], Col(Result(C + "Get_History_SerachKeyWord", "Userid", "UB02"), "KeyWord"));
    }

    [Fact]
    public void B3_CommonGoods_CodeAddedOnceWithAllSpecs()
    {
        string Add() => IsOk(C + "Post_ClientCommonGoods_Insert", "goodsCode", "GB01", "goodsName", "", "AccountNO", "UB01");
        string Del() => IsOk(C + "Post_ClientCommonGoods_delete", "accountNo", "UB01", "GoodsCode", "GB01");
        string[] Common(string a) => Col(Result(C + "Get_GoodsDetail_List_Common", "ParentCagegoryName", "", "clientNo", "", "accountNo", a));
        string Mod(string op) => IsOk(S + "Post_ClientCommonMod", "GoodsCode", "GB02", "GoodsName", "", "StoreNo", "STB01", "XSUserID", "xs01", "OPType", op);
        // Adding the same code twice succeeds both times but still yields one entry per spec, SB01
        // and SB02.
        Assert.Equal(("ok", "ok"), (Add(), Add()));
        Assert.Equal(["SB01", "SB02"], Common("UB01"));
        Assert.DoesNotContain("SB01", Col(Result(C + "Get_AllGoodsNotInCommonGoods_byAccountNo", "AccountNO", "UB01")));
        // The second delete fails because nothing is left. The staff 收藏 call then adds GB02 for
        // store STB01, which account UB02 sees.
        Assert.Equal(("ok", "fail", "ok"), (Del(), Del(), Mod("收藏")));
        Assert.Equal(["SB03"], Common("UB02"));
        // 删除 removes it again, while an unknown operation such as 加 fails.
        Assert.Equal(("ok", "fail"), (Mod("删除"), Mod("加")));
        Assert.Empty(Common("UB02"));
    }

    [Fact]
    public void B4_Pictures_OneCoverPerGoods()
    {
        Ok(S + "Post_BaseGoodsInsertPicture", "userid", "xs01", "GoodsCode", "GB01", "GoodsName", "", "PicJson", "[{\"PicUrl\":\"b3.jpg\"}]");
        JsonElement Pics() => Result(S + "Get_GoodsImgList", "goodsCode", "GB01", "userid", "xs01");
        // The new picture's ID is read back from the image list so the later calls can address it.
        string id = F(Row(Pics(), "PicUrl", "b3.jpg"), "ID");
        Ok(S + "Post_SetGoodsCoverPhonto", "userid", "xs01", "ID", id, "GoodsCode", "GB01");
        // After the cover is set, b3.jpg is the only picture flagged 是.
        Assert.Equal(["b3.jpg"], Pics().EnumerateArray().Where(x => F(x, "IsCover") == "是").Select(x => F(x, "PicUrl")));
        Ok(S + "Post_UpdatePictureNum", "json", "[{\"GoodsCode\":\"GB01\",\"PictureNum\":3}]");
        var sb02 = Row(Result(S + "Get_AllGoodsNew"), "SignID", "SB02");
        // SB02 now shows the cover as its image and the count 3 posted for GB01, so SB02 is a spec
        // of GB01.
        Assert.Equal(("b3.jpg", "3"), (F(sb02, "ImgUrl"), F(sb02, "PictureNum")));
        Assert.Equal("进口香蕉", F(Result(C + "Get_GoodsIntroduce", "goodsCode", "GB02", "userid", "UB01"), "Introduce"));
        string Del() => IsOk(S + "DeletePicture_Goods", "userid", "xs01", "ID", id, "GoodsName", "");
        // Deleting the same picture ID twice answers ok, then fail.
        Assert.Equal(("ok", "fail"), (Del(), Del()));
        Assert.DoesNotContain("b3.jpg", Col(Result(C + "Get_GoodsAllPicture", "userid", "UB01"), "PicUrl"));
        // With its cover deleted, SB02 is left with an empty image URL.
        Assert.Equal("", F(Row(Result(S + "Get_AllGoodsNew"), "SignID", "SB02"), "ImgUrl"));
    }

    [Fact]
    public void B5_MasterDataAndDictionary()
    {
        Ok(S + "Post_UpdateBaseGoodsInfo", "OpUserName", "xs01",
            "Json", "{\"GoodsCode\":\"GB05\",\"GoodsName\":\"改名菜B2\",\"ThirdCagegoryID\":\"T03\",\"IsEnable\":\"是\",\"Introduce\":\"\"}");
        var rows = Result(S + "Get_AllBaseGoods", "GoodsCode", "GB05");
        // Moving GB05 under T03 also changes its parent category to 水果.
        Assert.Equal(("改名菜B2", "水果"), (F(rows[0], "GoodsName"), F(rows[0], "ParentCagegoryName")));
        // The mini-program variant, with type 1 and a name filter, must return exactly the rows of
        // the code filter.
        Assert.Equal(rows.ToString(), Result(S + "Get_AllBaseGoods_xcx", "type", "1", "name", "改名菜B2").ToString());
        Assert.Equal("苹果类", F(Row(Result(S + "Get_AllGoodsAndSubsidiaryInfo"), "SignID", "SB05"), "CategoryName"));
        Assert.Equal(["山东", "云南"], Col(Result(S + "Get_Goods_DictContent", "userid", "xs01"), "DictContent"));
        Assert.Contains("规格", Col(Result(S + "Get_Dictconent", "userid", "xs01"), "DictType"));
    }

    [Fact]
    public void B6_AreaPrices_AllOrNothing_NewAreaOnlyWithoutPrices()
    {
        string Price(string area, string sign) => F(Row(InArea(area), "SignID", sign), "Price");
        // The price is spliced into the JSON raw, so passing "\"x\"" puts a string where a number
        // belongs.
        string Prices(string sb03, string sb01) => IsOk(S + "Post_BathUpdateGoodsPrice", "Json", $"[{{\"SignID\":\"SB03\",\"Area\":\"AB2\",\"Price\":{sb03}}},{{\"SignID\":\"SB01\",\"Area\":\"AB2\",\"Price\":{sb01}}}]");
        // The second batch fails on SB01's text price, and SB03 keeps 7 instead of 8.8, so no row
        // of a failed batch is written.
        Assert.Equal(("ok", "fail"), (Prices("7", "2.7"), Prices("8.8", "\"x\"")));
        Assert.Equal(("7.00", "2.70"), (Price("AB2", "SB03"), Price("AB2", "SB01")));
        string NewArea() => IsOk(S + "CreateArea_BathInsert", "UserID", "xs01", "TrueName", "", "area", "AB3");
        // Creating AB3 succeeds once; the second attempt fails now that the area holds prices.
        Assert.Equal(("ok", "fail"), (NewArea(), NewArea()));
        // The new area starts with SB01 at 2.50.
        Assert.Equal("2.50", Price("AB3", "SB01"));
    }

    [Fact]
    public void B7_GoodsCopiedToOtherCompanyOnce()
    {
        string Copy() => Result(S + "Post_GoodsCopayToOtherCompany", "OldCustomerCode", "C0001", "NewCustomerCodeList", "C0002", "GoodsCodeList", "GB01,GB02", "OpUser", "xs01").ToString();
        // The first copy to C0002 reports 3 rows, and the repeat copies nothing.
        Assert.Equal(("3", "0"), (Copy(), Copy()));
    }

    [Fact]
    public void B8_UnsoldGoodsPreDelistedThenBanned()
    {
        // The job flags unsold goods as 预下架 for today; pending maps each flagged SignID to its
        // record ID.
        Ok(S + "AutoHandUnsoldGoodsOver30Days", "UserID", "00000", "TrueName", "");
        var pending = Result(S + "GetGoodsBanRecordToDay", "Json", "{}").EnumerateArray().Where(x => F(x, "State") == "预下架").ToDictionary(x => F(x, "SignID"), x => F(x, "ID"));
        // SB03 is not flagged.
        Assert.False(pending.ContainsKey("SB03"));
        string Ban() => IsOk(S + "PostBanRecordByRecordToDay", "IDS", pending["SB05"], "TrueName", "");
        // Banning by record ID works once; the second try fails.
        Assert.Equal(("ok", "fail"), (Ban(), Ban()));
        // The banned spec drops out of the area list.
        Assert.DoesNotContain("SB05", Col(InArea("AB")));
    }
}
