/*
 * Drives the login, account, WeChat-binding, menu, FAQ and push-recipient web methods of the
 * customer and staff services through the Site helpers. Each call sends name/value pairs. A test
 * reads either the whole reply (isok and msg) through Answer, or the payload through Result and
 * Values. Tests that change data use fresh Guid-based values, or put the seeded value back, so a
 * rerun does not meet bindings or passwords left by an earlier run.
 */
using System.Text.Json;
using Xunit;
using static SiteTests.Site;

namespace SiteTests;

public class AccountTests
{
    /// <summary>
    /// These are the base paths of the two services. Some method names, such as
    /// Get_SysUser_byOpenid and UserLoginVis, are called on both services.
    /// </summary>
    const string Customer = "/CustomerWebservice.asmx/", Staff = "/seldeRel.asmx/";

    static string Get(JsonElement x, string field) => x.GetProperty(field).GetString();
    /// <summary>
    /// Returns the reply's (isok, msg) pair, so one assertion can check both, or only Item1 when
    /// the message does not matter.
    /// </summary>
    static (string, string) Fail(JsonElement md) => (md.GetProperty("isok").GetString(), md.GetProperty("msg").GetString());
    /// <summary>
    /// Checks isok only; msg is not looked at.
    /// </summary>
    static void Ok(string path, params string[] pairs) => Assert.Equal("ok", Answer(path, pairs).GetProperty("isok").GetString());

    [Fact]
    public void A1_CompanyAndSystemSettings()
    {
        // Staff user AU01 must map to company C0001, and the local.test domain must map to that
        // company's name.
        Assert.Equal("C0001", Get(Result(Staff + "Get_CompanyCode", "userid", "AU01"), "CustomerCode"));
        Assert.Equal("鲜达配送", Get(Result(Staff + "GetCustomerInfoByDomainName", "DomainName", "local.test"), "CustomerName"));
        // Both phone rows of this parameter type must come back, in exactly this order.
        Assert.Equal(["400-100-0001", "400-100-0002"], Values(Result(Staff + "GetSystemParameter", "type", "A客服电话"), "ParaValue"));
        Assert.Equal("wx00000000000000a1", Get(Result(Staff + "Get_XCX_Info", "ID", "1"), "AppID"));
        Assert.Contains("A2", Values(Result(Staff + "Get_CustomerArea", "userid", "AU01"), "Area"));
    }

    [Fact]
    public void A2_WxSettingSavedThenUpdated()
    {
        // The second save for the same domain and type must replace the first. The read must
        // therefore return the fresh Guid token and the later OutTime, not t1.
        Ok(Staff + "Post_WxSettingInfo", "DomainName", "a.test", "Type", "公众号", "Token", "t1", "OutTime", "2026-01-01 00:00:00");
        var token = Guid.NewGuid().ToString("N");
        Ok(Staff + "Post_WxSettingInfo", "DomainName", "a.test", "Type", "公众号", "Token", token, "OutTime", "2026-01-01 02:00:00");
        var row = Result(Staff + "Get_WxSettingInfo", "DomainName", "a.test", "Type", "公众号");
        Assert.Equal((token, "2026-01-01 02:00:00"), (Get(row, "Token"), Get(row, "OutTime")));
    }

    [Fact]
    public void A3_StaffLogin_TellsStaffFromClient()
    {
        // Each login method must tell account kinds apart: AU01 comes out as staff (员工) with role
        // 销售, and UA01 as a client (商家) tied to KA01, even with an empty domain.
        Assert.Equal("销售A", Get(Result(Staff + "UserLoginVis", "UserID", "AU01", "UserPwd", "123456"), "TrueName"));
        var staff = Result(Staff + "LoginVisAll", "userid", "AU01", "userPwd", "123456", "DominName", "local.test");
        Assert.Equal(("员工", "销售"), (Get(staff, "UserType"), Get(staff, "Role")));
        var client = Result(Staff + "LoginVisAll_APP", "userid", "UA01", "userPwd", "123456", "DominName", "");
        Assert.Equal(("商家", "KA01"), (Get(client, "UserType"), Get(client, "ClientNo")));
        // UNI_LoginVisAll takes the same three fields packed into one JSON string.
        var uni = Result(Staff + "UNI_LoginVisAll", "loginJson", """{"userid":"UA01","userPwd":"123456","DominName":""}""");
        Assert.Equal("商家", Get(uni, "UserType"));
    }

    [Fact]
    public void A4_WeChatBindingAndAutoLogin()
    {
        // Fresh ids on every run keep bindings from earlier runs out of the way; the unionid is
        // simply the openid with a u in front.
        string openid = "o" + Guid.NewGuid().ToString("N"), unionid = "u" + openid;
        Ok(Staff + "Post_SysUser_BindOpenid", "openid", openid, "userid", "AU02");
        Assert.Equal("AU02", Get(Result(Staff + "Get_SysUser_byOpenid", "openid", openid), "UserID"));
        // The chain openid, then its unionid, then a second openid set through that unionid must
        // let the second openid log in as the same user, AU02.
        Ok(Staff + "UpdateUnionidByOpenid", "openid", openid, "UnionID", unionid);
        Ok(Staff + "UpdateOpenidByUnionid", "openid", openid + "2", "UnionID", unionid);
        Assert.Equal("AU02", Get(Result(Staff + "LoginVisAll_ByOpenid", "openid", openid + "2"), "UserID"));
        // With an empty openid the lookup must go by unionid, and type chooses staff (员工) or
        // client (商家) accounts.
        Assert.Equal("AU02", Get(Result(Staff + "UNI_LoginVisAll_ByUnionid", "openid", "", "UnionID", unionid, "type", "员工"), "UserID"));
        Ok(Staff + "Post_UserBindUnionID", "Unionid", unionid + "c", "userid", "UA03", "openid", openid + "c");
        Assert.Equal("UA03", Get(Result(Staff + "LoginVisAll_ByUnionid", "openid", "", "UnionID", unionid + "c", "type", "商家"), "UserID"));

        Assert.Equal("UA03", Get(Result(Customer + "Get_SysUser_byOpenid", "openid", openid + "c"), "UserID"));
        // A wrong password must refuse the unbinding. The right one unbinds, after which a new
        // openid can be bound to UA03 through the customer service and used to log in.
        Assert.Equal("fail", Fail(Answer(Customer + "RelieveWxOpenid", "UserID", "UA03", "LoginPassword", "bad")).Item1);
        Ok(Customer + "RelieveWxOpenid", "UserID", "UA03", "LoginPassword", "123456");
        Ok(Customer + "Post_SysUser_BindOpenid", "openid", openid + "d", "userid", "UA03", "DominName", "");
        Assert.Equal("UA03", Get(Result(Staff + "LoginVisAll_ByOpenid", "openid", openid + "d"), "UserID"));

        // The same method writes with type 修改 and reads with 查询; the read sends empty data.
        Ok(Customer + "PostOrGet_UserWxInfo", "type", "修改", "userid", "UA03", "data", """{"NickName":"小A","AvatarUrl":"a.png"}""");
        Assert.Equal("小A", Get(Result(Customer + "PostOrGet_UserWxInfo", "type", "查询", "userid", "UA03", "data", ""), "NickName"));
    }

    [Fact]
    public void A5_ClientAccountLogin_PasswordChange()
    {
        var acc = Result(Customer + "UserLoginVis", "UserID", "UA01", "UserPwd", "123456");
        Assert.Equal(("KA01", "AA", "STA01"), (Get(acc, "ClientNo"), Get(acc, "Area"), Get(acc, "StoreNo")));
        Ok(Customer + "Post_User_Login", "userid", "UA01", "Content", "登录", "type", "小程序");

        // A wrong old password must fail with 原密码错误. The test then sets a random 8-character
        // password, logs in with it and sets 123456 back, so later tests still find the usual
        // password.
        Assert.Equal(("fail", "原密码错误"), Fail(Answer(Customer + "UpdateClientAccountInfo", "UserID", "UA04", "NewPassword", "n1", "OldPassword", "bad")));
        var pwd = Guid.NewGuid().ToString("N")[..8];
        Ok(Customer + "UpdateClientAccountInfo", "UserID", "UA04", "NewPassword", pwd, "OldPassword", "123456");
        Ok(Customer + "UserLoginVis", "UserID", "UA04", "UserPwd", pwd);
        Ok(Customer + "UpdateClientAccountInfo", "UserID", "UA04", "NewPassword", "123456", "OldPassword", pwd);
    }

    [Fact]
    public void A6_Menus_CommonMenusReplaced()
    {
        Assert.Equal(["AM01", "AM02"], Values(Result(Staff + "Get_menu_byUserID", "userid", "AU01"), "MenuID"));
        Assert.Equal(["AM11"], Values(Result(Customer + "Get_menu_byUserID", "userid", "UA01", "menuname", "订单"), "MenuID"));
        // Saving AP03 after AP01,AP02 must replace the common set, not add to it: of the three
        // menus listed, only the last stays marked common.
        Ok(Staff + "Post_MobileMenu_UserCommonUse", "userid", "AU01", "MenuIDList", "AP01,AP02");
        Ok(Staff + "Post_MobileMenu_UserCommonUse", "userid", "AU01", "MenuIDList", "AP03");
        Assert.Equal(["否", "否", "是"], Values(Result(Staff + "Get_MobileMenu_ByUserID", "userid", "AU01"), "IsCommon"));
    }

    [Fact]
    public void A7_AreasOfUser()
    {
        // Both area methods must give the same two areas for AU01.
        foreach (var m in new[] { "Get_AreaInfo", "Get_Area_ByUserid" })
            Assert.Equal(["AA", "AB"], Values(Result(Staff + m, "userid", "AU01"), "Area"));
    }

    [Fact]
    public void A8_FaqAndHtmlPage()
    {
        Assert.Contains("晚上十点前", Values(Result(Customer + "GetQuestionInfo", "userid", "UA01"), "Answer"));
        Assert.Equal("<p>A鲜达配送</p>", Get(Result(Customer + "GetHtmlContent", "Userid", "UA01", "ModuleName", "A关于我们", "Sign", "about"), "Content"));
        // An unknown sign must give fail rather than an empty page.
        Assert.Equal("fail", Fail(Answer(Customer + "GetHtmlContent", "Userid", "UA01", "ModuleName", "A关于我们", "Sign", "none")).Item1);
    }

    [Fact]
    public void A9_PushRecipients()
    {
        // The recipients checked are the openids of the client's accounts, the openid of its
        // responsible person, and the staff subscribed to the new-order type.
        var accounts = Result(Customer + "GetWxOpneidByClientNoToPushMsg", "ClientNo", "KA01");
        Assert.Contains("oA-UA01", Values(accounts, "openid"));
        Assert.Equal("oA-AU01", Get(Result(Customer + "GetClientResponsiblePersonNameOpenid", "ClientNo", "KA01"), "openid"));
        Assert.Equal(["AU01"], Values(Result(Staff + "Get_CompanyWxPushMsgUserView", "Type", "A新订单"), "UserID"));
    }

    [Fact]
    public void WrongPasswordAndUnknownUser_Fail()
    {
        // The two failures are told apart only by msg: 密码错误 for a wrong password, 账号不存在 for an
        // unknown id.
        Assert.Equal(("fail", "密码错误"), Fail(Answer(Staff + "UserLoginVis", "UserID", "AU01", "UserPwd", "bad")));
        Assert.Equal(("fail", "账号不存在"), Fail(Answer(Staff + "LoginVisAll", "userid", "NOBODY", "userPwd", "123456", "DominName", "")));
    }

    [Fact]
    public void LockedClientAccount_CannotLogIn()
    {
        // UA02 is expected to be locked: both the staff login and the customer login must refuse
        // it with 账号已锁定, even with the right password.
        Assert.Equal(("fail", "账号已锁定"), Fail(Answer(Staff + "LoginVisAll", "userid", "UA02", "userPwd", "123456", "DominName", "")));
        Assert.Equal(("fail", "账号已锁定"), Fail(Answer(Customer + "UserLoginVis", "UserID", "UA02", "UserPwd", "123456")));
    }
}
