/*
 * Checks the client web methods of the staff and customer services. These cover listing and paging
 * a salesperson's clients, adding clients and default stores, pictures, account locking,
 * applications, discard requests, and stores with their accounts. Inserts and audits are repeated
 * with the same argument array to prove the second call fails. Numbers or ids returned by the
 * first call feed the later steps.
 */
using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class ClientTests
{
    const string C = "/CustomerWebservice.asmx/", S = "/seldeRel.asmx/";

    static string Str(JsonElement e, string f) => e.GetProperty(f).ToString();
    static string[] V(string f, string path, params string[] p) => Values(Result(path, p), f);
    /// <summary>
    /// Flattens a paged result into the total and the client numbers: a total of 2 with one row
    /// KC02 gives "2 KC02".
    /// </summary>
    static string Page(string path, params string[] p) { var r = Result(S + path, p); return Str(r, "Total") + " " + string.Join(",", Values(r.GetProperty("Rows"), "ClientNo")); }
    /// <summary>
    /// The whole reply becomes the assertion message, so a wrong isok also shows msg.
    /// </summary>
    static void Is(string isok, string path, params string[] p) { var md = Answer(path, p); Assert.True(Str(md, "isok") == isok, md.ToString()); }

    [Fact]
    public void C1_SalesListsAndPages()
    {
        Assert.Equal(["KC01", "KC02", "KC03"], V("ClientNo", S + "Get_ClientInfo_list", "userid", "xsC1"));
        // With one row per page, the first page for area AC1 must hold KC02 and report a total of
        // 2.
        Assert.Equal("2 KC02", Page("Get_ClientInfo_list_ByArea_Paged", "queryJson", "{\"UserID\":\"xsC1\",\"Area\":\"AC1\",\"PageRow\":1,\"PageSize\":1}"));
        // Skipping one row with page size one must leave exactly KC02.
        Assert.Equal(["KC02"], V("ClientNo", S + "Get_ClientInfo_List_To_Display_fy", "user", "xsC1", "clientName", "店", "SkipSize", "1", "pagessize", "1"));
        Assert.Equal("2 KC03", Page("Get_ClientInfo_List_To_Display_fy_New", "XsUserTrueName", "销售丙", "Area", "", "ClientNo", "", "TelNo", "", "IsVis", "是", "PageRow", "1", "PageSize", "5"));
        Is("fail", S + "Get_ClientInfo_Single", "clientno", "NOPE");
    }

    [Fact]
    public void C2_AddClientThenDefaultStore()
    {
        // The argument array is kept so that the identical insert can be sent again, which must
        // fail. The first insert returns the new client number.
        string[] add = ["jsonData", "{\"ClientName\":\"新店C\",\"Area\":\"AC3\",\"TelNo\":\"tC2\",\"LinkMan\":\"王\"}", "userid", "xsC2"];
        string no = Result(S + "Post_ClientInfo_Insert", add).GetString();
        Is("fail", S + "Post_ClientInfo_Insert", add);
        Is("ok", S + "Post_ClientInfo_Update", "jsonData", $"{{\"ClientNo\":\"{no}\",\"Address\":\"南路\",\"LinkMan\":\"王\"}}", "userid", "xsC2");
        // The store number returned here must become the default store of the new account tC2,
        // carrying area AC3 and the address set by the update.
        string store = Result(S + "PC_AddClient_InitStoreInfo", "ClientNo", no, "CustomerCode", "", "UserID", "xsC2").GetString();
        var info = Result(C + "Get_ClientAccountStoreSingleInfo", "AccountNo", "tC2");
        Assert.Equal(store + " AC3 南路", $"{Str(info, "StoreNo")} {Str(info, "Area")} {Str(info, "Address")}");
    }

    [Fact]
    public void C3_ClientPictures()
    {
        Is("ok", S + "Post_ClientPicture", "ClientNo", "KC01", "userid", "xsC1", "Url", "/c3.jpg");
        Assert.Contains("/c3.jpg", V("Url", S + "Get_ClientPicture_ByClient", "ClientNo", "KC01", "userid", "xsC1"));
    }

    [Fact]
    public void C4_AccountsLockAndReset()
    {
        // The parameter is named TelNo, yet this call passes a client number and C5 passes a
        // phone; both must find the account.
        Assert.Equal(["UC03"], V("AccountNo", S + "Get_ClientAccountNo_ByClientNo", "TelNo", "KC03"));
        // Locking with state 是 must show in the account list. ResetAccountInfo with the unknown
        // type x must fail.
        Is("ok", S + "Post_ClientAccountNo_UpdateIsLock", "ClientNo", "KC03", "TelNo", "UC03", "userid", "xsC1", "state", "是");
        Assert.Equal(["是"], V("IsLock", S + "GetAllAccountInClient", "userid", "xsC1", "ClientNo", "KC03"));
        Is("fail", S + "ResetAccountInfo", "userid", "xsC1", "AccountNo", "UC03", "type", "x");
        Assert.Equal("北路1号", Str(Result(C + "Get_Client_AddressByAccount", "accountNo", "UC01"), "StoreAddress"));
    }

    [Fact]
    public void C5_ApplicationAuditedOnce()
    {
        // ToString rather than GetString, so the id is read whether it comes back as a number or a
        // string.
        string id = Result(C + "Post_ClientApplay_Insert", "json", "{\"openid\":\"oC5\",\"ClientName\":\"申请店\",\"TelNo\":\"tC5\",\"Area\":\"AC3\",\"Note\":\"x\"}").ToString();
        Assert.Equal(["xsC2"], V("UserID", C + "Get_ClientApplySendMsg_AimUser", "openid", "oC5"));
        Assert.Equal(["申请店"], V("ClientName", S + "Get_ClientApplyV2", "json", "{\"CheckState\":\"待审核\",\"TelNo\":\"tC5\"}"));
        // Approval (已通过) must create the client and return its number. A second audit of the same
        // application must fail, and the new account must carry the applicant's openid oC5.
        string[] audit = ["ID", id, "CheckState", "已通过", "userid", "xsC2", "CheckNote", ""];
        string no = Result(S + "Post_ClientTable_Update", audit).GetString();
        Is("fail", S + "Post_ClientTable_Update", audit);
        var account = Result(S + "Get_ClientAccountNo_ByClientNo", "TelNo", "tC5")[0];
        Assert.Equal(no + " oC5", $"{Str(account, "ClientNo")} {Str(account, "openid")}");
        Assert.Equal("已通过", Str(Result(C + "Get_ClientApplayInfo", "openidOrID", "oC5", "UnionID", ""), "CheckState"));
    }

    [Fact]
    public void C6_AgreedDiscardLocksClient()
    {
        string id = Result(S + "ClientFq_Apply", "jsonData", "{\"ClientNo\":\"KC05\",\"Reason\":\"停业\",\"UserID\":\"xsC2\"}").ToString();
        Assert.Equal(["KC05"], V("ClientNo", S + "ClientFq_Get", "CustomerCode", "C0001", "StrWhere", "戊店"));
        // The id is put into the JSON unquoted, as a number. Agreeing (同意) must drop KC05 from the
        // display list and lock its accounts, and the same decision again must fail.
        string[] hand = ["jsonData", $"{{\"ID\":{id},\"State\":\"同意\",\"UserID\":\"xsC2\"}}"];
        Is("ok", S + "ClientFq_Hand", hand);
        Is("fail", S + "ClientFq_Hand", hand);
        Assert.DoesNotContain("KC05", V("ClientNo", S + "Get_ClientInfo_List_To_Display", "user", "xsC2"));
        Assert.Equal(["是"], V("IsLock", S + "GetAllAccountInClient", "userid", "xsC2", "ClientNo", "KC05"));
    }

    [Fact]
    public void C7_StoresAndStoreAccounts()
    {
        // Account UC02 with AccountType 1 and IsAll 0 must see only store STC01.
        Assert.Equal(["STC01"], V("StoreNo", C + "Get_ClientStoreList", "AccountType", "1", "IsAll", "0", "UserID", "UC02"));
        // A store added by client account UC01 must appear in salesperson xsC1's list and can be
        // approved only once.
        string store = Result(C + "Post_ClientStoreInsert", "Json", "{\"StoreName\":\"三店\"}", "UserID", "UC01").GetString();
        Assert.Contains(store, V("StoreNo", S + "Post_ClientStoreList", "UserID", "xsC1", "Type", "0", "ID", ""));
        string[] audit = ["UserID", "xsC1", "ID", store, "AuditResult", "已通过", "AuditNote", ""];
        Is("ok", S + "Post_ClientStoreAudit_Upload", audit);
        Is("fail", S + "Post_ClientStoreAudit_Upload", audit);
        // Store account UC09 can be added once; the identical add must then fail.
        string[] add = ["AddUserID", "UC09", "AddName", "李", "AddPassword", "1", "StoreNo", store, "UserID", "UC01"];
        Is("ok", C + "Post_ClientStoreAccountInsert", add);
        Is("fail", C + "Post_ClientStoreAccountInsert", add);
        Assert.Equal(["UC09"], V("AccountNo", C + "Get_ClientStoreAccountNoList", "UserID", "UC01", "StoreNo", store));
        // Moving UC02 to store STC02 (Type 门店, empty new password) must change its area to AC2.
        Is("ok", C + "Post_ClientStoreAccountNoUpdate", "UserID", "UC01", "AccountNo", "UC02", "Type", "门店", "NewPassword", "", "aimStoreNo", "STC02");
        Assert.Equal("AC2", Str(Result(C + "Get_ClientAccountStoreSingleInfo", "AccountNo", "UC02"), "Area"));
    }
}
