/*
 * Drives the customer, staff and upload web services of a running site and checks their answers
 * against seeded data, using the statically imported Site helpers. Result reads a payload as JSON.
 * Answer reads the envelope with isok, msg and result. Call and Send return the raw response text.
 * All tests share one site, so the tests that write keep to their own keys: a menu type per sort
 * test and a fresh directory per upload run.
 */
using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class FoundationTests
{
    /// <summary>
    /// Each call appends its method name to one of these base paths; the staff path carries the
    /// first-level category sort calls.
    /// </summary>
    const string Customer = "/CustomerWebservice.asmx/", Staff = "/seldeRel.asmx/", Upload = "/UploadService.asmx/";

    [Fact]
    public void F1_V2CatalogByCachedCategoryTree()
    {
        // The tree is walked top down: U001's parent list must hold P01, then the second and third
        // levels are asked for by the name or ID from the level above.
        Assert.Contains("P01", Values(Result(Customer + "V2GetParentGoodsCategory", "userid", "U001"), "ParentCagegoryID"));
        var second = Result(Customer + "V2GetGoodsCategoryByArea", "userid", "U001", "ParentCagegoryName", "蔬菜");
        Assert.Equal("当季", second[0].GetProperty("Labs")[0].GetProperty("LabName").GetString());
        Assert.Equal(["T01"], Values(Result(Customer + "V2GetGoodsThirdCategoryByArea", "userid", "U001", "CagegoryID", "C01"), "ThirdCagegoryID"));

        // sales: the code's number capped at 500, or 200 added below 200, plus the delivered quantity of that spec
        var goods = Result(Customer + "V2GetGoodsListByCategoryName", "CategoryName", "叶菜", "userid", "U001");
        Assert.Equal(["S01", "S02"], Values(goods, "SignID"));
        // The sales numbers are compared in list order, so this also pins S01 ahead of S02.
        Assert.Equal([515, 500], goods.EnumerateArray().Select(x => x.GetProperty("SaleNumber").GetInt32()));
        Assert.Equal(["热销"], Values(goods[0].GetProperty("Labs"), "LabName"));
        var third = Result(Customer + "V2GetGoodsListByThirdCategoryName", "ThirdCagegoryID", "T03", "userid", "U001");
        Assert.Equal(203, third[0].GetProperty("SaleNumber").GetInt32());

        var detail = Result(Customer + "V2GetGoodDetail", "userid", "U001", "GoodsCode", "G0003");
        // Price comes back as text with two decimals, and the collected state is the one for this
        // account.
        Assert.Equal(("8.00", "已收藏"), (detail.GetProperty("Price").GetString(), detail.GetProperty("CollectState").GetString()));
        // Only accountNo is filled here; client number and category name are passed empty.
        var common = Result(Customer + "V2GetUserCommonGoods", "ParentCagegoryName", "", "clientNo", "", "accountNo", "U001");
        Assert.Equal(["S01", "S04"], Values(common, "SignID"));
    }

    [Fact]
    public void CategoryTree_ShowsOnlyCategoriesHoldingEnabledGoodsInTheArea()
    {
        // P03 holds only disabled goods, P04 has no price in the account's area
        Assert.Equal(["P01", "P02"], Values(Result(Customer + "V2GetParentGoodsCategory", "userid", "U001"), "ParentCagegoryID"));
        Assert.Equal(["C01"], Values(Result(Customer + "V2GetGoodsCategoryByArea", "userid", "U001", "ParentCagegoryName", "蔬菜"), "CagegoryID"));
        Assert.Empty(Values(Result(Customer + "V2GetGoodsThirdCategoryByArea", "userid", "U001", "CagegoryID", "C02"), "ThirdCagegoryID"));
    }

    [Fact]
    public void AccountWithoutArea_GetsOkAndAnEmptyList()
    {
        // U002 has no area, yet the call still answers ok, with its result carrying the empty
        // array as the text "[]".
        var md = Answer(Customer + "V2GetParentGoodsCategory", "userid", "U002");
        Assert.Equal(("ok", "[]"), (md.GetProperty("isok").GetString(), md.GetProperty("result").GetString()));
    }

    [Fact]
    public void WrongInterfacePassword_AndUnknownGoods_Fail()
    {
        // The credentials are given by hand with a bad password, and Call's raw text is parsed to
        // read the failure message.
        var md = JsonDocument.Parse(Call(Customer + "V2GetParentGoodsCategory", "username", User, "password", "wrong", "userid", "U001")).RootElement;
        Assert.Equal(("fail", "接口账号密码有错"), (md.GetProperty("isok").GetString(), md.GetProperty("msg").GetString()));
        // An unknown goods code fails with a message rather than an empty detail.
        md = Answer(Customer + "V2GetGoodDetail", "userid", "U001", "GoodsCode", "NOPE");
        Assert.Equal(("fail", "没有找到该商品"), (md.GetProperty("isok").GetString(), md.GetProperty("msg").GetString()));
    }

    [Fact]
    public void CommonGoodsByClient_KeepsOneRowPerSignID()
    {
        // by client number the area is empty, so S01's prices in A1 and A2 both come back from the query
        var common = Result(Customer + "V2GetUserCommonGoods", "ParentCagegoryName", "", "clientNo", "K001", "accountNo", "");
        // Although S01 is priced in two areas, it appears once, and every row returned is reported
        // as collected.
        Assert.Equal(["S01", "S04"], Values(common, "SignID"));
        Assert.All(common.EnumerateArray(), x => Assert.Equal("已收藏", x.GetProperty("CollectState").GetString()));
    }

    static string[] SortedIds(string menuType)
    {
        // The filter is built as JSON text, with doubled braces standing for literal ones; the
        // menu type goes in unescaped, so it must contain no quote.
        return Values(Result(Staff + "GetParentGoodsCategoryCustomSortList", "json", $"{{\"MenuType\":\"{menuType}\"}}"), "ParentCagegoryID");
    }

    static void Posted(string json)
    {
        // Every sort post is made as admin and must answer ok.
        Assert.Equal("ok", Answer(Staff + "PostParentGoodsCategorySort", "UserIDName", "admin", "Json", json).GetProperty("isok").GetString());
    }

    [Fact]
    public void F2_FirstLevelCategoryCustomSort()
    {
        Posted("[{\"MenuType\":\"sortA\",\"ParentCagegoryID\":\"P02\",\"Sort\":1},{\"MenuType\":\"sortA\",\"ParentCagegoryID\":\"P01\",\"Sort\":2}]");
        // Categories without a sort row follow the sorted ones in their usual order, so P03 and
        // P04 trail P02 and P01.
        Assert.Equal(["P02", "P01", "P03", "P04"], SortedIds("sortA"));
        // a new post replaces the old rows of that menu type
        Posted("[{\"MenuType\":\"sortA\",\"ParentCagegoryID\":\"P04\",\"Sort\":1}]");
        // Only P04 has a row now, and P01 to P03 fall back to default order behind it, which shows
        // that the earlier sortA rows are gone.
        Assert.Equal(["P04", "P01", "P02", "P03"], SortedIds("sortA"));
    }

    [Fact]
    public void CategorySort_EmptyPostOrTwoMenuTypes_Fail()
    {
        // An empty array is rejected with its own message.
        var md = Answer(Staff + "PostParentGoodsCategorySort", "UserIDName", "admin", "Json", "[]");
        Assert.Equal("一级类自定义排序数据为空", md.GetProperty("msg").GetString());
        // Two menu types in one post are refused.
        md = Answer(Staff + "PostParentGoodsCategorySort", "UserIDName", "admin",
            "Json", "[{\"MenuType\":\"sortB\",\"ParentCagegoryID\":\"P02\",\"Sort\":1},{\"MenuType\":\"sortC\",\"ParentCagegoryID\":\"P01\",\"Sort\":2}]");
        Assert.Equal("一级类自定义排序菜单类型只能有一个值", md.GetProperty("msg").GetString());
        // sortB still shows the default order, so the refused post wrote nothing.
        Assert.Equal(["P01", "P02", "P03", "P04"], SortedIds("sortB"));
    }

    [Fact]
    public void F3_FileUploadDownloadDeleteAndMiniProgramImage()
    {
        // A new directory name per run keeps files from earlier runs from colliding.
        string dir = "t" + Guid.NewGuid().ToString("N");
        // Two content values are posted under the same key; the success answer is the word
        // followed by the directory.
        Assert.Equal("成功/" + dir, Call(Upload + "UploadFile", "content", "104", "content", "105", "fileName", "a.txt", "DirName", dir));
        // Download returns the file body as base64 text, compared here to an exact string.
        Assert.Equal("aGk=", Call(Upload + "DownloadFile", "fileName", $"/{dir}/a.txt"));
        // A successful delete answers with empty text; deleting the same file again reports it
        // missing.
        Assert.Equal("", Call(Upload + "DeleteFile", "fileName", $"/{dir}/a.txt"));
        Assert.StartsWith("找不到该附件", Call(Upload + "DeleteFile", "fileName", $"/{dir}/a.txt"));
        // An .aspx file name is refused with a file-type error.
        Assert.Equal("Error:不允许的文件类型", Call(Upload + "UploadFile", "content", "104", "fileName", "a.aspx", "DirName", dir));

        var png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");
        // The image goes in a part named FileName with the file name p.png; the other fields
        // follow as text parts.
        var form = new MultipartFormDataContent { { new ByteArrayContent(png), "FileName", "p.png" } };
        foreach (var (k, v) in new[] { ("CustomerCode", "C0001"), ("ClientNo", "K001"), ("UserID", "U001"), ("imgindex", "1"), ("Type", dir) })
            form.Add(new StringContent(v), k);
        string path = Send(form, Upload + "WeChatXcxUpload");
        // The stored path is customer code, then Type as the directory, then client, user and
        // image index joined by underscores ahead of the file name.
        Assert.Equal($"/UploadFile/C0001/{dir}/K001_U001_1_p.png", path);
        // DownloadFile takes the path below /UploadFile, so that prefix is cut off; only the
        // leading eight base64 characters are compared.
        Assert.Equal(Convert.ToBase64String(png)[..8], Call(Upload + "DownloadFile", "fileName", path["/UploadFile".Length..])[..8]);
    }

    [Fact]
    public void Upload_OutsideUploadFile_IsRefused()
    {
        // A DirName that climbs out with .. is refused.
        Assert.Equal("Error:文件路径无效", Call(Upload + "UploadFile", "content", "104", "fileName", "a.txt", "DirName", "../escape"));
    }

    [Fact]
    public void F4_NetworkCheck()
    {
        // With the right credentials the network check answers with empty text.
        Assert.Equal("", Call(Customer + "NetWorkReques", "username", User, "password", Password));
    }
}
