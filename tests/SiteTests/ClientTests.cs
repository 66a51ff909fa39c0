using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class ClientTests
{
    const string C = "/CustomerWebservice.asmx/", S = "/seldeRel.asmx/";

    static string Str(JsonElement e, string f) => e.GetProperty(f).ToString();
    static void Ok(string path, params string[] p) => Is("ok", path, p);
    static void Fails(string path, params string[] p) => Is("fail", path, p);
    static void Is(string isok, string path, string[] p) { var md = Answer(path, p); Assert.True(Str(md, "isok") == isok, md.ToString()); }

    [Fact]
    public void C1_SalesListsLeaveOutDiscardedAndPage()
    {
        Assert.Equal(["KC01", "KC02", "KC03"], Values(Result(S + "Get_ClientInfo_list", "userid", "xsC1"), "ClientNo"));
        Assert.Equal(["KC03"], Values(Result(S + "Get_ClientInfo_list_ByArea", "userid", "xsC1", "area", "AC2"), "ClientNo"));
        var page = Result(S + "Get_ClientInfo_list_ByArea_Paged", "queryJson", "{\"UserID\":\"xsC1\",\"Area\":\"AC1\",\"PageRow\":1,\"PageSize\":1}");
        Assert.Equal("2 KC02", Str(page, "Total") + " " + string.Join(",", Values(page.GetProperty("Rows"), "ClientNo")));
        Assert.Equal(["KC01", "KC02", "KC03"], Values(Result(S + "Get_ClientInfo_List_To_Display", "user", "xsC1"), "ClientNo"));
        Assert.Equal(["KC02"], Values(Result(S + "Get_ClientInfo_List_To_Display_fy", "user", "xsC1", "clientName", "饭店", "SkipSize", "1", "pagessize", "1"), "ClientNo"));
        page = Result(S + "Get_ClientInfo_List_To_Display_fy_New", "XsUserTrueName", "销售丙", "Area", "", "ClientNo", "", "TelNo", "", "IsVis", "是", "PageRow", "1", "PageSize", "5");
        Assert.Equal("2 KC03", Str(page, "Total") + " " + string.Join(",", Values(page.GetProperty("Rows"), "ClientNo")));
        Assert.Equal("丁饭店", Str(Result(S + "Get_ClientInfo_Single", "clientno", "KC04"), "ClientName"));
        Fails(S + "Get_ClientInfo_Single", "clientno", "NOPE");
    }

    [Fact]
    public void C2_AddClientThenDefaultStore_DuplicateLoginRefused()
    {
        string json = "{\"ClientName\":\"新店C\",\"Area\":\"AC3\",\"TelNo\":\"13900000201\"}";
        string no = Result(S + "Post_ClientInfo_Insert", "jsonData", json, "userid", "xsC2").GetString();
        Fails(S + "Post_ClientInfo_Insert", "jsonData", json, "userid", "xsC2");
        Ok(S + "Post_ClientInfo_Update", "jsonData", $"{{\"ClientNo\":\"{no}\",\"Address\":\"南路\"}}", "userid", "xsC2");
        Ok(S + "Update_Clinent_LongitudeAndLatitude", "userid", "xsC2", "ClientNo", no, "LongitudeAndLatitude", "120,30");
        var client = Result(S + "Get_ClientInfo_Single", "clientno", no);
        Assert.Equal(("xsC2", "南路", "120,30"), (Str(client, "XsUserID"), Str(client, "Address"), Str(client, "LongitudeAndLatitude")));
        string store = Result(S + "PC_AddClient_InitStoreInfo", "ClientNo", no, "CustomerCode", "", "UserID", "xsC2").GetString();
        var info = Result(C + "Get_ClientAccountStoreSingleInfo", "AccountNo", "13900000201");
        Assert.Equal((store, "AC3", "南路"), (Str(info, "StoreNo"), Str(info, "Area"), Str(info, "Address")));
    }

    [Fact]
    public void C3_ClientPictures()
    {
        Ok(S + "Post_ClientPicture", "ClientNo", "KC01", "userid", "xsC1", "Url", "/UploadFile/c3.jpg");
        Assert.Contains("/UploadFile/c3.jpg", Values(Result(S + "Get_ClientPicture_ByClient", "ClientNo", "KC01", "userid", "xsC1"), "Url"));
    }

    [Fact]
    public void C4_AccountsLockAndReset()
    {
        Assert.Equal(["UC03"], Values(Result(S + "Get_ClientAccountNo_ByClientNo", "TelNo", "13900000103"), "AccountNo"));
        Ok(S + "Post_ClientAccountNo_UpdateIsLock", "ClientNo", "KC03", "TelNo", "UC03", "userid", "xsC1", "state", "是");
        Assert.Equal(["是"], Values(Result(S + "GetAllAccountInClient", "userid", "xsC1", "ClientNo", "KC03"), "IsLock"));
        Ok(S + "ResetAccountInfo", "userid", "xsC1", "AccountNo", "UC03", "type", "密码");
        Fails(S + "ResetAccountInfo", "userid", "xsC1", "AccountNo", "UC03", "type", "x");
        Assert.Equal("北路1号", Str(Result(C + "Get_Client_AddressByAccount", "accountNo", "UC01"), "StoreAddress"));
    }

    [Fact]
    public void C5_ApplicationAuditedOnce_PassedOneCanLogIn()
    {
        string id = Result(C + "Post_ClientApplay_Insert", "json", "{\"openid\":\"oC5\",\"ClientName\":\"申请店\",\"TelNo\":\"13900000501\",\"Area\":\"AC3\"}").ToString();
        Assert.Equal("待审核", Str(Result(C + "Get_ClientApplayInfo", "openidOrID", "oC5", "UnionID", ""), "CheckState"));
        Assert.Equal(["xsC2"], Values(Result(C + "Get_ClientApplySendMsg_AimUser", "openid", "oC5"), "UserID"));
        Assert.Contains(id, Result(S + "Get_ClientApply", "Type", "待审核", "userid", "xsC2").EnumerateArray().Select(x => Str(x, "ID")));
        Assert.Equal(["申请店"], Values(Result(S + "Get_ClientApplyV2", "json", "{\"CheckState\":\"待审核\",\"TelNo\":\"13900000501\"}"), "ClientName"));
        string no = Result(S + "Post_ClientTable_Update", "ID", id, "CheckState", "已通过", "userid", "xsC2", "CheckNote", "").GetString();
        Fails(S + "Post_ClientTable_Update", "ID", id, "CheckState", "未通过", "userid", "xsC2", "CheckNote", "");
        var account = Result(S + "Get_ClientAccountNo_ByClientNo", "TelNo", "13900000501")[0];
        Assert.Equal((no, "否", "oC5"), (Str(account, "ClientNo"), Str(account, "IsLock"), Str(account, "openid")));
        Assert.Equal(["13900000501"], Values(Result(S + "GetAllAccountInClient", "userid", "xsC2", "ClientNo", no), "AccountNo"));

        id = Result(C + "Post_ClientApplay_Insert", "json", "{\"openid\":\"oC6\",\"ClientName\":\"拒店\",\"TelNo\":\"13900000601\"}").ToString();
        Ok(S + "Post_ClientTable_Update", "ID", id, "CheckState", "未通过", "userid", "xsC2", "CheckNote", "资料不全");
        Assert.Equal("资料不全", Str(Result(C + "Get_ClientApplayInfo", "openidOrID", id, "UnionID", ""), "CheckNote"));
    }

    [Fact]
    public void C6_AgreedDiscardRemovesClientFromSalesAndLocksAccounts()
    {
        string id = Result(S + "ClientFq_Apply", "jsonData", "{\"ClientNo\":\"KC05\",\"Reason\":\"停业\",\"UserID\":\"xsC2\"}").ToString();
        Assert.Equal(["KC05"], Values(Result(S + "ClientFq_Get", "CustomerCode", "C0001", "StrWhere", "戊饭店"), "ClientNo"));
        Ok(S + "ClientFq_Hand", "jsonData", $"{{\"ID\":{id},\"State\":\"同意\",\"UserID\":\"xsC2\"}}");
        Fails(S + "ClientFq_Hand", "jsonData", $"{{\"ID\":{id},\"State\":\"同意\",\"UserID\":\"xsC2\"}}");
        Assert.DoesNotContain("KC05", Values(Result(S + "Get_ClientInfo_List_To_Display", "user", "xsC2"), "ClientNo"));
        Assert.Equal(["是"], Values(Result(S + "GetAllAccountInClient", "userid", "xsC2", "ClientNo", "KC05"), "IsLock"));
    }

    [Fact]
    public void C7_StoresAndStoreAccounts_MovedAccountOrdersForItsNewStore()
    {
        Assert.Equal(["STC01"], Values(Result(C + "Get_ClientStoreList", "AccountType", "1", "IsAll", "0", "UserID", "UC02"), "StoreNo"));
        string store = Result(C + "Post_ClientStoreInsert", "Json", "{\"StoreName\":\"甲饭店三店\"}", "UserID", "UC01").GetString();
        Assert.Equal("待审核", Str(Result(C + "Get_ClientStoreDetail", "Userid", "UC01", "StoreNo", store), "AuditState"));
        Assert.Contains(store, Values(Result(S + "Post_ClientStoreList", "UserID", "xsC1", "Type", "0", "ID", ""), "StoreNo"));
        Ok(S + "Post_ClientStoreAudit_Upload", "UserID", "xsC1", "ID", store, "AuditResult", "已通过", "AuditNote", "");
        Fails(S + "Post_ClientStoreAudit_Upload", "UserID", "xsC1", "ID", store, "AuditResult", "未通过", "AuditNote", "");
        Ok(S + "Post_ClientStoreDetail_Upload", "UserID", "xsC1", "Json", $"{{\"StoreNo\":\"{store}\",\"Address\":\"北路3号\"}}");
        Assert.Equal("北路3号", Str(Result(S + "Post_ClientStoreList", "UserID", "xsC1", "Type", "1", "ID", store), "Address"));

        string[] add = ["AddUserID", "UC09", "AddName", "小李", "AddPassword", "111", "StoreNo", store, "UserID", "UC01"];
        Ok(C + "Post_ClientStoreAccountInsert", add);
        Fails(C + "Post_ClientStoreAccountInsert", add);
        Assert.Equal(["UC09"], Values(Result(C + "Get_ClientStoreAccountNoList", "UserID", "UC01", "StoreNo", store), "AccountNo"));

        Ok(C + "Post_ClientStoreAccountNoUpdate", "UserID", "UC01", "AccountNo", "UC02", "Type", "门店", "NewPassword", "", "aimStoreNo", "STC02");
        var info = Result(C + "Get_ClientAccountStoreSingleInfo", "AccountNo", "UC02");
        Assert.Equal(("STC02", "AC2"), (Str(info, "StoreNo"), Str(info, "Area")));
        Fails(C + "Post_ClientStoreAccountNoUpdate", "UserID", "UC01", "AccountNo", "UC02", "Type", "门店", "NewPassword", "", "aimStoreNo", "ST001");
    }
}
