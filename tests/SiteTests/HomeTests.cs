/*
 * Exercises home banners, notices, templates, sales statistics, visits, suggestions, new-goods
 * requests, competitor prices and new-goods proposals through both services, with dates taken from
 * the local clock. Get reads any property as text. New makes a random user or value, so each run
 * starts without read flags or suggestions of its own. Each write is followed by the read that
 * shows its effect.
 */
using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class HomeTests
{
    const string C = "/CustomerWebservice.asmx/", S = "/seldeRel.asmx/";
    /// <summary>
    /// Date in the yyyy-MM-dd form the services take, read from local time when the class loads.
    /// </summary>
    static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

    static string Get(JsonElement x, string f) => x.GetProperty(f).ToString();
    static string New() => "I" + Guid.NewGuid().ToString("N")[..9];
    static void Ok(string path, params string[] p) => Assert.Equal("ok", Get(Answer(path, p), "isok"));
    static string[] Column(JsonElement list, string f) => list.EnumerateArray().Select(x => Get(x, f)).ToArray();
    /// <summary>
    /// IsRead of the first home notice returned for the user.
    /// </summary>
    static string Read(string user) => Get(Result(C + "Get_HomeNotice", "Userid", user)[0], "IsRead");

    [Fact]
    public void I1_Home_NoticeReadOnce_ThemeLimit()
    {
        Assert.Equal(["i-b1.png", "i-b2.png"], Values(Result(S + "Get_PhoneHomeBanner", "userid", "IU01"), "ImgUrl"));
        string user = New();
        Assert.Equal("否", Read(user));
        // Marking notice 901 as read twice still answers ok both times.
        Ok(C + "PhomeMainEditHtmlReadlyTable_insert", "Userid", user, "MainEditID", "901");
        Ok(C + "PhomeMainEditHtmlReadlyTable_insert", "Userid", user, "MainEditID", "901");
        Assert.Equal("是", Read(user));
        // Number limits the theme list to two rows: 8.00 before 3.50.
        Assert.Equal(["8.00", "3.50"], Column(Result(C + "Get_PhoneHome_List", "userid", "UI01", "ActivityTheme", "I特价", "Number", "2"), "Price"));
        var theme = Result(C + "Get_Phome_List_Batch", "userid", "UI01").EnumerateArray().Single(t => Get(t, "ActivityTheme") == "I特价");
        // The batch call returns every theme with its goods, and I特价 holds three, so Number plays
        // no part here.
        Assert.Equal(["S04", "S01", "S06"], Values(theme.GetProperty("Goods"), "SignID"));
    }

    [Fact]
    public void I2_TemplateBlocks_GoodsPagedInArea()
    {
        // The module JSON comes back parsed, with C01 under property b.
        Assert.Equal("C01", Get(Result(C + "Get_PhomeModuleJson", "AccountNo", "UI01", "ModuleNo", "IM01"), "b"));
        // pageRows acts as the page number, so page 2 of size 1 gives the second goods, S02.
        Assert.Equal(["S02"], Values(Result(C + "Get_ModuleHomeGoods_List", "userid", "UI01", "ConSystemType", "标签", "ConValueID", "当季", "pageRows", "2", "pageSize", "1"), "SignID"));
        Assert.Equal(["S01", "S02"], Values(Result(C + "Get_ModuleHomeGoods_List_New", "userid", "UI01", "ConSystemType", "一级分类", "ConValueID", "P01",
            "pageRows", "1", "pageSize", "10", "CagegoryID", "C01"), "SignID"));
        Assert.Equal(["C01"], Values(Result(C + "Get_ModuleHomeGoodsGroup_List", "userid", "UI01", "ConSystemType", "一级分类", "ConValueID", "P01"), "CagegoryID"));
    }

    [Fact]
    public void I3_Sales_DatesAsked_InactiveAfterDays()
    {
        string[] Sold(string from, string days, string cat, string area) => Column(Result(S + "Get_GoodsSale_Statistics", "Userid", "IU01", "BeginDate", from, "EndDate", Today,
            "days", days, "CategoryName", cat, "area", area), "Quantity");
        // A window from five days ago to today in area AI gives two quantities.
        Assert.Equal(["1.00", "2.00"], Sold(DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd"), "", "", "AI"));
        // BeginDate is empty here and days 15 is passed instead, with category 叶菜 and no area.
        Assert.Equal(["6.00"], Sold("", "15", "叶菜", ""));
        Assert.Equal(["KI02", "KI03"], Values(Result(S + "Get_Client_IsActive_new", "Type", "不活跃", "XsUserid", "IU01", "XsUserName", "", "Area", "AI",
            "ClientName", "", "Sort", "", "ClientState", "", "skipsize", "0", "pagessize", "9", "days", "30"), "ClientNo"));
        // The map query takes its whole filter as one JSON string and returns only KI02 of the two
        // inactive clients.
        Assert.Equal(["KI02"], Values(Result(S + "Get_MapSignSourceData", "QueryJson", """{"Area":"AI","Type":"不活跃","days":"30"}"""), "ClientNo"));
    }

    [Fact]
    public void I4_Visits_CountedPerSalesperson()
    {
        string[] Visits(string m, string f) => Column(Result(S + m, "userid", "IU01", "BeginDate", Today, "EndDate", Today), f);
        Ok(S + "Post_ClientVisitBySalesPerson_Insert", "JsonModel", """{"ClientNo":"KI03","Type":"拜访","UserID":"IU01","Content":"I4"}""");
        Ok(S + "Post_ClientVisitBySalesPerson_Insert", "JsonModel", """{"ClientNo":"KI03","Type":"回访","UserID":"IU01"}""");
        // Both the 拜访 and the 回访 entries count, giving two visits today for IU01.
        Assert.Equal(["2"], Visits("Get_SalesReturnVisitStatisticsPro", "VisitCount"));
        Assert.Equal("I4", Get(Result(S + "Get_ClientInfo_Visit", "ClientNo", "KI03", "Type", "拜访")[0], "Content"));
        // The second visit, sent without Content, comes first with empty text.
        Assert.Equal(["", "I4"], Visits("Get_VisistRecord_Detail", "Content"));
    }

    [Fact]
    public void I5_Suggestion_UpdatedNotDuplicated()
    {
        string like = New();
        // Keys shared by both calls; the spread appends the rest for each call.
        string[] k = ["UserType", "商家", "Userid", "UI01", "LikeType", "I建议"];
        Ok(S + "Post_UserLikeTable_Modifity", [.. k, "UseridName", "", "UserLike", "old"]);
        Ok(C + "Post_UserLikeTable_Modifity", [.. k, "UseridName", "", "UserLike", like]);
        // The customer call overwrote the staff call's row for the same keys, leaving one row with
        // the new value.
        Assert.Equal([like], Values(Result(C + "Get_UserLikeTable", k), "UserLike"));
    }

    [Fact]
    public void I6_ClientNewGoodsRequest_AnsweredByStaff()
    {
        Ok(C + "ClientNewGoodsApply_Upload", "jsonData", """{"ClientNo":"KI01","Userid":"UI01","Type":"新品","GoodsName":"I6"}""");
        var mine = Result(C + "ClientNewGoodsApply_Get", "CustomerCode", "", "ClientNo", "KI01", "Userid", "UI01", "Type", "新品")[0];
        Assert.Equal("未处理", Get(mine, "State"));
        // $$ makes single braces literal, so {{...}} inserts the apply ID as a raw JSON number.
        Ok(S + "ClientNewGoodsApplyDetail_Upload", "jsondata", $$"""{"ApplyID":{{Get(mine, "ID")}},"UserID":"IU01","Content":"有货"}""");
        // Single ensures exactly one apply for the company matches I6.
        var done = Result(S + "ClientNewGoodsApply_Get", "CustomerCode", "C0001", "StrWhere", "I6").EnumerateArray().Single();
        Assert.Equal(("已处理", "有货"), (Get(done, "State"), Get(done, "Reply")));
    }

    [Fact]
    public void I7_CompetitorPrices_NewestFirst()
    {
        Ok(S + "Post_GoodsCompetitor_Insert", "JsonData", """[{"GoodsCode":"G0003","Competitor":"I旧","Price":7},{"GoodsCode":"G0003","Competitor":"I新","Price":7.5}]""");
        var first = Result(S + "Get_GoodsCompetitor_Query", "CustomerCode", "C0001", "GoodsCode", "G0003")[0];
        // The first row is I新, entered after I旧 in the same batch, with its price at two decimals
        // and the goods name joined in.
        Assert.Equal(("I新", "7.50", "红富士苹果"), (Get(first, "Competitor"), Get(first, "Price"), Get(first, "GoodsName")));
    }

    [Fact]
    public void I8_NewGoodsProposal_WithPictures()
    {
        // The insert returns the new proposal, and its ID is used to attach the pictures.
        string id = Get(Result(S + "Post_NewGoodsAdd_Insert", "JsonData", """{"Userid":"IU01","GoodsName":"I紫甘蓝","Price":4.5}"""), "ID");
        Ok(S + "Post_NewGoodsAdd_Picture_Insert", "JsonData", $$"""[{"ApplyID":{{id}},"PicUrl":"a.png"},{"ApplyID":{{id}},"PicUrl":"b.png"}]""");
        Assert.Contains(id, Column(Result(S + "Get_NewGoodsApply_List", "CustomerCode", "", "Userid", "IU01", "type", "待审核", "ID", ""), "ID"));
        // Asked for by ID, the answer is one proposal whose Pictures keep insertion order.
        Assert.Equal(["a.png", "b.png"], Values(Result(S + "Get_NewGoodsApply_List", "CustomerCode", "", "Userid", "", "type", "", "ID", id).GetProperty("Pictures"), "PicUrl"));
    }
}
