using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class HomeTests
{
    const string C = "/CustomerWebservice.asmx/", S = "/seldeRel.asmx/";
    static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

    static string Get(JsonElement x, string f) => x.GetProperty(f).ToString();
    static string New() => "I" + Guid.NewGuid().ToString("N")[..9];
    static void Ok(string path, params string[] p) => Assert.Equal("ok", Get(Answer(path, p), "isok"));
    static string[] Ids(JsonElement list, string f) => list.EnumerateArray().Select(x => Get(x, f)).ToArray();
    static string[] Active(string type, string days) => Values(Result(S + "Get_Client_IsActive_new", "Type", type, "XsUserid", "IU01", "XsUserName", "", "Area", "AI",
        "ClientName", "", "Sort", "", "ClientState", "", "skipsize", "0", "pagessize", "10", "days", days), "ClientNo");
    static string Read(string user) => Get(Result(C + "Get_HomeNotice", "Userid", user).EnumerateArray().Single(n => Get(n, "ID") == "901"), "IsRead");

    [Fact]
    public void I1_HomePage_NoticeReadOnce_ThemeAtMostNumberGoods()
    {
        Assert.Equal(["i-b1.png", "i-b2.png"], Values(Result(S + "Get_PhoneHomeBanner", "userid", "IU01"), "ImgUrl"));
        string user = New();
        Assert.Equal("否", Read(user));
        Ok(C + "PhomeMainEditHtmlReadlyTable_insert", "Userid", user, "MainEditID", "901");
        Ok(C + "PhomeMainEditHtmlReadlyTable_insert", "Userid", user, "MainEditID", "901");
        Assert.Equal("是", Read(user));
        Assert.Equal(["8.00", "3.50"], Ids(Result(C + "Get_PhoneHome_List", "userid", "UI01", "ActivityTheme", "I特价", "Number", "2"), "Price"));
        var theme = Result(C + "Get_Phome_List_Batch", "userid", "UI01").EnumerateArray().Single(t => Get(t, "ActivityTheme") == "I特价");
        Assert.Equal(["S04", "S01", "S06"], Values(theme.GetProperty("Goods"), "SignID"));
    }

    [Fact]
    public void I2_TemplateBlocks_GoodsPagedInArea()
    {
        Assert.Equal("C01", Get(Result(C + "Get_PhomeModuleJson", "AccountNo", "UI01", "ModuleNo", "IM01").GetProperty("blocks")[0], "ConValueID"));
        Assert.Equal(["S02"], Values(Result(C + "Get_ModuleHomeGoods_List", "userid", "UI01", "ConSystemType", "标签", "ConValueID", "当季", "pageRows", "2", "pageSize", "1"), "SignID"));
        Assert.Equal(["S01", "S02"], Values(Result(C + "Get_ModuleHomeGoods_List_New", "userid", "UI01", "ConSystemType", "一级分类", "ConValueID", "P01",
            "pageRows", "1", "pageSize", "10", "CagegoryID", "C01"), "SignID"));
        Assert.Equal(["C01"], Values(Result(C + "Get_ModuleHomeGoodsGroup_List", "userid", "UI01", "ConSystemType", "一级分类", "ConValueID", "P01"), "CagegoryID"));
    }

    [Fact]
    public void I3_SalesStatistics_OnlyTheDatesAsked_InactiveAfterDayCount()
    {
        string[] Sold(string from, string days, string cat, string area) => Ids(Result(S + "Get_GoodsSale_Statistics", "Userid", "IU01", "BeginDate", from, "EndDate", Today,
            "days", days, "CategoryName", cat, "area", area), "Quantity");
        Assert.Equal(["1.00", "2.00"], Sold(DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd"), "", "", "AI"));
        Assert.Equal(["6.00"], Sold("", "15", "叶菜", ""));
        Assert.Equal(["KI02", "KI03"], Active("不活跃", "30"));
        Assert.Equal(["KI01", "KI02"], Active("活跃", "50"));
        Assert.Equal(["KI02"], Values(Result(S + "Get_MapSignSourceData", "QueryJson", """{"Area":"AI","Type":"不活跃","days":"30"}"""), "ClientNo"));
    }

    [Fact]
    public void I4_Visits_CountedPerSalesperson()
    {
        int Count() => Ids(Result(S + "Get_SalesReturnVisitStatisticsPro", "userid", "IU02", "BeginDate", Today, "EndDate", Today), "VisitCount").Sum(int.Parse);
        int before = Count();
        string note = New();
        Ok(S + "Post_ClientVisitBySalesPerson_Insert", "JsonModel", $$"""{"ClientNo":"KI03","Type":"拜访","UserID":"IU02","Content":"{{note}}"}""");
        Ok(S + "Post_ClientVisitBySalesPerson_Insert", "JsonModel", """{"ClientNo":"KI02","Type":"回访","UserID":"IU02"}""");
        Assert.Equal(before + 2, Count());
        Assert.Equal(note, Get(Result(S + "Get_ClientInfo_Visit", "ClientNo", "KI03", "Type", "拜访")[0], "Content"));
        Assert.Contains(note, Values(Result(S + "Get_VisistRecord_Detail", "userid", "IU02", "BeginDate", Today, "EndDate", Today), "Content"));
    }

    [Fact]
    public void I5_Suggestion_OfOneTypeUpdatedNotDuplicated()
    {
        string like = New();
        Ok(S + "Post_UserLikeTable_Modifity", "UserType", "商家", "Userid", "UI01", "UseridName", "I", "LikeType", "I建议", "UserLike", "old");
        Ok(C + "Post_UserLikeTable_Modifity", "UserType", "商家", "Userid", "UI01", "UseridName", "I", "LikeType", "I建议", "UserLike", like);
        Assert.Equal([like], Values(Result(C + "Get_UserLikeTable", "UserType", "商家", "Userid", "UI01", "LikeType", "I建议"), "UserLike"));
    }

    [Fact]
    public void I6_ClientNewGoodsRequest_AnsweredByStaff()
    {
        string name = New();
        Ok(C + "ClientNewGoodsApply_Upload", "jsonData", $$"""{"ClientNo":"KI01","Userid":"UI01","Type":"新品","GoodsName":"{{name}}"}""");
        var mine = Result(C + "ClientNewGoodsApply_Get", "CustomerCode", "", "ClientNo", "KI01", "Userid", "UI01", "Type", "新品")[0];
        Assert.Equal((name, "未处理"), (Get(mine, "GoodsName"), Get(mine, "State")));
        Ok(S + "ClientNewGoodsApplyDetail_Upload", "jsondata", $$"""{"ApplyID":{{Get(mine, "ID")}},"UserID":"IU01","Content":"有货"}""");
        var done = Result(S + "ClientNewGoodsApply_Get", "CustomerCode", "C0001", "StrWhere", name).EnumerateArray().Single();
        Assert.Equal(("已处理", "有货"), (Get(done, "State"), Get(done, "Reply")));
    }

    [Fact]
    public void I7_CompetitorPrices_NewestFirst()
    {
        string market = New();
        Ok(S + "Post_GoodsCompetitor_Insert", "JsonData", $$"""[{"GoodsCode":"G0003","Competitor":"I旧","Price":7},{"GoodsCode":"G0003","Competitor":"{{market}}","Price":7.5}]""");
        var first = Result(S + "Get_GoodsCompetitor_Query", "CustomerCode", "C0001", "GoodsCode", "G0003")[0];
        Assert.Equal((market, "7.50", "红富士苹果"), (Get(first, "Competitor"), Get(first, "Price"), Get(first, "GoodsName")));
    }

    [Fact]
    public void I8_NewGoodsProposal_WithPictures()
    {
        string id = Get(Result(S + "Post_NewGoodsAdd_Insert", "JsonData", """{"Userid":"IU02","GoodsName":"I紫甘蓝","Price":4.5}"""), "ID");
        Ok(S + "Post_NewGoodsAdd_Picture_Insert", "JsonData", $$"""[{"ApplyID":{{id}},"PicUrl":"a.png"},{"ApplyID":{{id}},"PicUrl":"b.png"}]""");
        Assert.Contains(id, Ids(Result(S + "Get_NewGoodsApply_List", "CustomerCode", "", "Userid", "IU02", "type", "待审核", "ID", ""), "ID"));
        var one = Result(S + "Get_NewGoodsApply_List", "CustomerCode", "", "Userid", "", "type", "", "ID", id);
        Assert.Equal(["a.png", "b.png"], Values(one.GetProperty("Pictures"), "PicUrl"));
    }
}
