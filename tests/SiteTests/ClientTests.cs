using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class ClientTests
{
    const string C = "/CustomerWebservice.asmx/", S = "/seldeRel.asmx/";

    static string Str(JsonElement e, string f) => e.GetProperty(f).ToString();
    static string Page(JsonElement p) => Str(p, "Total") + " " + string.Join(",", Values(p.GetProperty("Rows"), "ClientNo"));
    static void Is(string isok, string path, params string[] p) { var md = Answer(path, p); Assert.True(Str(md, "isok") == isok, md.ToString()); }

    [Fact]
    public void C1_SalesListsLeaveOutDiscarded_PagesGiveSliceAndTotal()
    {
        Assert.Equal(["KC01", "KC02", "KC03"], Values(Result(S + "Get_ClientInfo_list", "userid", "xsC1"), "ClientNo"));
        Assert.Equal("2 KC02", Page(Result(S + "Get_ClientInfo_list_ByArea_Paged", "queryJson", "{\"UserID\":\"xsC1\",\"Area\":\"AC1\",\"PageRow\":1,\"PageSize\":1}")));
        Assert.Equal(["KC02"], Values(Result(S + "Get_ClientInfo_List_To_Display_fy", "user", "xsC1", "clientName", "饭店", "SkipSize", "1", "pagessize", "1"), "ClientNo"));
        Assert.Equal("2 KC03", Page(Result(S + "Get_ClientInfo_List_To_Display_fy_New", "XsUserTrueName", "销售丙", "Area", "", "ClientNo", "", "TelNo", "", "IsVis", "是", "PageRow", "1", "PageSize", "5")));
        Is("fail", S + "Get_ClientInfo_Single", "clientno", "NOPE");
    }

    [Fact]
    public void C2_AddClientThenDefaultStore_DuplicateLoginRefused()
    {
        string json = "{\"ClientName\":\"新店C\",\"Area\":\"AC3\",\"TelNo\":\"13900000201\"}";
        string no = Result(S + "Post_ClientInfo_Insert", "jsonData", json, "userid", "xsC2").GetString();
        Is("fail", S + "Post_ClientInfo_Insert", "jsonData", json, "userid", "xsC2");
        Is("ok", S + "Post_ClientInfo_Update", "jsonData", $"{{\"ClientNo\":\"{no}\",\"Address\":\"南路\"}}", "userid", "xsC2");
        string store = Result(S + "PC_AddClient_InitStoreInfo", "ClientNo", no, "CustomerCode", "", "UserID", "xsC2").GetString();
        var info = Result(C + "Get_ClientAccountStoreSingleInfo", "AccountNo", "13900000201");
        Assert.Equal(store + " AC3 南路", $"{Str(info, "StoreNo")} {Str(info, "Area")} {Str(info, "Address")}");
    }

    [Fact]
    public void C3_ClientPictures()
    {
        Is("ok", S + "Post_ClientPicture", "ClientNo", "KC01", "userid", "xsC1", "Url", "/c3.jpg");
        Assert.Contains("/c3.jpg", Values(Result(S + "Get_ClientPicture_ByClient", "ClientNo", "KC01", "userid", "xsC1"), "Url"));
    }

    [Fact]
    public void C4_AccountsLockAndReset()
    {
        Assert.Equal(["UC03"], Values(Result(S + "Get_ClientAccountNo_ByClientNo", "TelNo", "13900000103"), "AccountNo"));
        Is("ok", S + "Post_ClientAccountNo_UpdateIsLock", "ClientNo", "KC03", "TelNo", "UC03", "userid", "xsC1", "state", "是");
        Assert.Equal(["是"], Values(Result(S + "GetAllAccountInClient", "userid", "xsC1", "ClientNo", "KC03"), "IsLock"));
        Is("fail", S + "ResetAccountInfo", "userid", "xsC1", "AccountNo", "UC03", "type", "x");
        Assert.Equal("北路1号", Str(Result(C + "Get_Client_AddressByAccount", "accountNo", "UC01"), "StoreAddress"));
    }

    [Fact]
    public void C5_ApplicationAuditedOnce_PassedOneCanLogIn()
    {
        string id = Result(C + "Post_ClientApplay_Insert", "json", "{\"openid\":\"oC5\",\"ClientName\":\"申请店\",\"TelNo\":\"13900000501\",\"Area\":\"AC3\"}").ToString();
        Assert.Equal(["xsC2"], Values(Result(C + "Get_ClientApplySendMsg_AimUser", "openid", "oC5"), "UserID"));
        Assert.Equal(["申请店"], Values(Result(S + "Get_ClientApplyV2", "json", "{\"CheckState\":\"待审核\",\"TelNo\":\"13900000501\"}"), "ClientName"));
        string no = Result(S + "Post_ClientTable_Update", "ID", id, "CheckState", "已通过", "userid", "xsC2", "CheckNote", "").GetString();
        Is("fail", S + "Post_ClientTable_Update", "ID", id, "CheckState", "未通过", "userid", "xsC2", "CheckNote", "");
        var account = Result(S + "Get_ClientAccountNo_ByClientNo", "TelNo", "13900000501")[0];
        Assert.Equal(no + " 否 oC5", $"{Str(account, "ClientNo")} {Str(account, "IsLock")} {Str(account, "openid")}");
        Assert.Equal("已通过", Str(Result(C + "Get_ClientApplayInfo", "openidOrID", "oC5", "UnionID", ""), "CheckState"));
    }

    [Fact]
    public void C6_AgreedDiscardLeavesSalesListsAndLocksAccounts()
    {
        string id = Result(S + "ClientFq_Apply", "jsonData", "{\"ClientNo\":\"KC05\",\"Reason\":\"停业\",\"UserID\":\"xsC2\"}").ToString();
        Assert.Equal(["KC05"], Values(Result(S + "ClientFq_Get", "CustomerCode", "C0001", "StrWhere", "戊饭店"), "ClientNo"));
        string hand = $"{{\"ID\":{id},\"State\":\"同意\",\"UserID\":\"xsC2\"}}";
        Is("ok", S + "ClientFq_Hand", "jsonData", hand);
        Is("fail", S + "ClientFq_Hand", "jsonData", hand);
        Assert.DoesNotContain("KC05", Values(Result(S + "Get_ClientInfo_List_To_Display", "user", "xsC2"), "ClientNo"));
        Assert.Equal(["是"], Values(Result(S + "GetAllAccountInClient", "userid", "xsC2", "ClientNo", "KC05"), "IsLock"));
    }

    [Fact]
    public void C7_StoresAndAccounts_MovedAccountTakesItsNewStore()
    {
        Assert.Equal(["STC01"], Values(Result(C + "Get_ClientStoreList", "AccountType", "1", "IsAll", "0", "UserID", "UC02"), "StoreNo"));
        string store = Result(C + "Post_ClientStoreInsert", "Json", "{\"StoreName\":\"三店\"}", "UserID", "UC01").GetString();
        Assert.Contains(store, Values(Result(S + "Post_ClientStoreList", "UserID", "xsC1", "Type", "0", "ID", ""), "StoreNo"));
        string[] audit = ["UserID", "xsC1", "ID", store, "AuditResult", "已通过", "AuditNote", ""];
        Is("ok", S + "Post_ClientStoreAudit_Upload", audit);
        Is("fail", S + "Post_ClientStoreAudit_Upload", audit);
        string[] add = ["AddUserID", "UC09", "AddName", "李", "AddPassword", "1", "StoreNo", store, "UserID", "UC01"];
        Is("ok", C + "Post_ClientStoreAccountInsert", add);
        Is("fail", C + "Post_ClientStoreAccountInsert", add);
        Assert.Equal(["UC09"], Values(Result(C + "Get_ClientStoreAccountNoList", "UserID", "UC01", "StoreNo", store), "AccountNo"));
        Is("ok", C + "Post_ClientStoreAccountNoUpdate", "UserID", "UC01", "AccountNo", "UC02", "Type", "门店", "NewPassword", "", "aimStoreNo", "STC02");
        Assert.Equal("AC2", Str(Result(C + "Get_ClientAccountStoreSingleInfo", "AccountNo", "UC02"), "Area"));
    }
}
