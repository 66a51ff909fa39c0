/*
 * Exposes many ASMX web methods, also callable from client script because the class carries
 * ScriptService. Each one takes a username and password pair first, hands its arguments in order
 * to a business-layer method, and returns that method's string unchanged. Most calls go to the
 * CustomerBLL held in the BLL field, which the constructor assigns. The V2 goods methods instead
 * build a new GoodBLL on each call. The only logic of its own lives in a few wrappers that share
 * one BLL method and fill the arguments they don't take with empty strings.
 */
using BLL;
using MySqlDAL;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Security;
using System.Web.Services;

namespace seldeRel
{
    /// <summary>
    /// CustomerWebservice 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class CustomerWebservice : System.Web.Services.WebService
    {
        /// <summary>
        /// 映射到客户BLL
        /// </summary>
        private CustomerBLL BLL;
        #region 构造函数
        /// <summary>
        /// ASP.NET creates a new service instance for each web method call, so this constructor
        /// runs once per request.
        /// </summary>
        public CustomerWebservice()
        {
            // Every CustomerBLL-backed method reads this field, so it must be assigned here before
            // any of them runs; the V2 methods at the end never touch it.
            this.BLL = new CustomerBLL();

        }
        #endregion

        /// <summary>
        /// Returns an empty string for every call and never reaches the business layer.
        /// </summary>
        [WebMethod(Description = "网络情况连接请求")]
        public string NetWorkReques(string username, string password)
        {
            return "";
        }

        #region 获取页面文件
        /// <summary>
        ///得到公司下的常见问题及回复
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "得到公司下的常见问题及回复")]
        public string GetQuestionInfo(string username, string password, string userid)
        {
            // The response is whatever CustomerBLL.GetQuestionInfo produces; username, password
            // and userid go through in the order received, with no checking here.
            return this.BLL.GetQuestionInfo(username, password, userid);
        }

        /// <summary>
        /// Parameter names are also the request field names in the SOAP and script bindings, so
        /// renaming ClientNo changes what every caller must send.
        /// </summary>
        [WebMethod(Description = "得到商家代码下的账号列表及微信openid，用于消息推送")]
        public string GetWxOpneidByClientNoToPushMsg(string username, string password, string ClientNo)
        {
            // ClientNo is forwarded as text; the returned string comes straight from the BLL.
            return this.BLL.GetWxOpneidByClientNoToPushMsg(username, password, ClientNo);
        }

        /// <summary>
        /// Takes the same three inputs as the method above but calls a different CustomerBLL
        /// lookup.
        /// </summary>
        [WebMethod(Description = "得到商家对应的销售负责人的openid用于消息推送")]
        public string GetClientResponsiblePersonNameOpenid(string username, string password, string ClientNo)
        {
            // The result string is returned as is, with no wrapping or status added by this layer.
            return this.BLL.GetClientResponsiblePersonNameOpenid(username, password, ClientNo);
        }
        #endregion

        #region 增/改
        /// <summary>
        /// 得到货物大类集合
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "得到货物大类集合")]
        public string Get_ParentGoodsCategory_list(string username, string password, string strwhere, string userid)
        {
            // strwhere is forwarded as raw text alongside userid, so whatever narrowing it causes
            // is decided by the BLL method, not here.
            return this.BLL.Get_ParentGoodsCategory_list(username, password, strwhere, userid);
        }

        /// <summary>
        /// 得到商品货物
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Get_GoodsDetail_list(string username, string password, string ParentCagegoryName, string userid)
        {
            // The argument order is ParentCagegoryName then userid, the reverse of
            // Get_GoodsCategoryByArea; the BLL call keeps this signature's order.
            return this.BLL.Get_GoodsDetail_list(username, password, ParentCagegoryName, userid);
        }
        /// <summary>
        /// 得到常用单品
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Get_GoodsDetail_List_Common(string username, string password, string ParentCagegoryName, string clientNo, string accountNo)
        {
            // Keyed by clientNo and accountNo rather than by userid like the other goods lists;
            // all five values pass through in signature order.
            return this.BLL.Get_GoodsDetail_List_Common(username, password, ParentCagegoryName, clientNo, accountNo);
        }

        /// <summary>
        /// 得到当前区域下的大类和小类
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod()]
        public string Get_GoodsCategoryByArea(string username, string password, string userid, string ParentCagegoryName)
        {
            // userid comes before ParentCagegoryName in both this signature and the BLL call;
            // swapping them in only one place would put the category name where the user id is
            // expected.
            return this.BLL.Get_GoodsCategoryByArea(username, password, userid, ParentCagegoryName);
        }
        /// <summary>
        /// 得到根据货物类别得到的商品集合
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Get_GoodsDetail_ByCategoryName(string username, string password, string CategoryName, string userid)
        {
            // CategoryName then userid, matching the BLL method's parameter order one to one.
            return this.BLL.Get_GoodsDetail_ByCategoryName(username, password, CategoryName, userid);
        }
        /// <summary>
        /// 客户端提交订单信息
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Post_UploadOrder(string username, string password, string ClientNo, string address, string ClientName, string des, string userid, string json, string TotalServiceCharge)
        {
            // Shares CustomerBLL.Post_UploadOrder with Post_UploadOrderXcx. This wrapper sends an
            // empty string in the fifth slot, where the other wrapper passes StoreNo, and empty
            // strings for the last two, yeMoney and zkjIDList. So a call with ClientNo "C1"
            // reaches the BLL as (username, password, "C1", address, "", des, userid, json,
            // TotalServiceCharge, "", "").
            return this.BLL.Post_UploadOrder(username, password, ClientNo, address, "", des, userid, json, TotalServiceCharge, "", "");
        }
        /// <summary>
        /// 客户端提交订单信息(小程序)
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Post_UploadOrderXcx(string username, string password, string ClientNo, string address, string StoreNo, string des, string userid, string json, string TotalServiceCharge, string yeMoney, string zkjIDList)
        {
            // Passes every argument, so the BLL receives the StoreNo, yeMoney and zkjIDList that
            // Post_UploadOrder leaves empty; keep both wrappers in step if the BLL signature
            // changes.
            return this.BLL.Post_UploadOrder(username, password, ClientNo, address, StoreNo, des, userid, json, TotalServiceCharge, yeMoney, zkjIDList);
        }

        /// <summary>
        /// 得到订单(未审核+已审核)单据jason格式
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Get_WareHouseOrderTicket_List(string username, string password, string userid)
        {
            // Keyed only by userid; Get_WareHouseOrderTicket_List_New takes a single JSON string
            // instead and calls a separate BLL method.
            return this.BLL.Get_WareHouseOrderTicket_List(username, password, userid);
        }

        /// <summary>
        /// 获取商户的订单列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Json"></param>
        /// <returns></returns>
        [WebMethod(Description = "获取用户的订单列表【2022-8-29 dev】")]
        public string Get_WareHouseOrderTicket_List_New(string username, string password, string Json)
        {
            // All query inputs travel inside Json, which is handed over unparsed, so the shape it
            // must have is set by the BLL method, not by this signature.
            return this.BLL.Get_WareHouseOrderTicket_List_New(username, password, Json);
        }

        /// <summary>
        /// 得到订单(未审核/已审核)单据信息
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Get_WareHouseOrderTicket_ByTicketCode(string username, string password, string ticketcode)
        {
            // Looks up by ticketcode alone and returns the BLL's string unchanged.
            return this.BLL.Get_WareHouseOrderTicket_ByTicketCode(username, password, ticketcode);
        }

        /// <summary>
        /// 得到订单(未审核/已审核)单据详情及商品信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ticketcode"></param>
        /// <returns></returns>
        [WebMethod()]
        public string Get_WareHouseOrderTicketDetail_ByTicketCode(string username, string password, string ticketcode)
        {
            // Takes the same single ticketcode as the method above but calls a separate BLL
            // method, so the two responses come from different code paths.
            return this.BLL.Get_WareHouseOrderTicketDetail_ByTicketCode(username, password, ticketcode);
        }


        /// <summary>
        /// 修改订单状态
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Post_WareHouseOrderTicket_UpdateState(string username, string password, string ticketcode, string state)
        {
            // state is passed as text, so the BLL reads whatever value is sent; this wrapper
            // neither parses it nor limits it to a set of values.
            return this.BLL.Post_WareHouseOrderTicket_UpdateState(username, password, ticketcode, state);
        }

        /// <summary>
        /// 修改批量订单状态
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="TicketCode"></param>
        /// <returns></returns>
        [WebMethod()]
        public string Post_BatchUpdateOrderState(string username, string password, string TicketCode)
        {
            // Takes only TicketCode and no state argument, unlike the single-order update above,
            // so any target state comes from the BLL method itself.
            return this.BLL.Post_BatchUpdateOrderState(username, password, TicketCode);
        }
        /// <summary>
        /// 得到订单(未审核/已审核)单据信息
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Get_WareHouseOrderTicket_ByTicketCode_ToGetFee(string username, string password, string ticketcode)
        {
            // Same ticketcode-only input as Get_WareHouseOrderTicket_ByTicketCode, routed to a
            // distinct BLL method.
            return this.BLL.Get_WareHouseOrderTicket_ByTicketCode_ToGetFee(username, password, ticketcode);
        }

        /// <summary>
        /// 获取订单详情
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="QueryJson"></param>
        /// <returns></returns>
        [WebMethod(Description = "获取订单详情2022-11-2之后")]
        public string Get_WareHouseOrderTicketDetailByTicketCode(string username, string password, string QueryJson)
        {
            // Takes a QueryJson string, passed on unparsed, where
            // Get_WareHouseOrderTicketDetail_ByTicketCode takes a bare ticketcode; the two names
            // differ only by an underscore, so pick the BLL method carefully when editing.
            return this.BLL.Get_WareHouseOrderTicketDetailByTicketCode(username, password, QueryJson);
        }

        /// <summary>
        /// 得到配送单据
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "得到配送单据列表")]
        public string Get_WarehouseOutTicket_List(string username, string password, string userid)
        {
            // Lists by userid; the response string is the BLL's, unmodified.
            return this.BLL.Get_WarehouseOutTicket_List(username, password, userid);
        }

        /// <summary>
        /// 得到配送单据总单信息
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "得到配送单据总单信息")]
        public string Get_WarehouseOutTicket_Total(string username, string password, string TicketCode)
        {
            // Takes TicketCode, the same key the detail method below uses.
            return this.BLL.Get_WarehouseOutTicket_Total(username, password, TicketCode);
        }

        /// <summary>
        /// 得到配送单据详单信息
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "得到配送单据详单信息")]
        public string Get_WarehouseOutTicket_Detail(string username, string password, string TicketCode)
        {
            // Same TicketCode input as the total method above; the two differ only in which BLL
            // method builds the response.
            return this.BLL.Get_WarehouseOutTicket_Detail(username, password, TicketCode);
        }

        /// <summary>
        /// 得到商家未支付的订单和配送单
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到商家未支付的订单和配送单列表")]
        public string Get_ClientNotPay_List(string username, string password, string userid)
        {
            // userid is the only key; the one response string comes from a single BLL call, not
            // from combining two lookups here.
            return this.BLL.Get_ClientNotPay_List(username, password, userid);
        }

        /// <summary>
        /// 得到商品货物
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Get_GoodsDetail_list_OrderUpdate(string username, string password, string ParentCagegoryName, string ticketcode)
        {
            // Takes the same ParentCagegoryName as Get_GoodsDetail_list but pairs it with
            // ticketcode instead of userid, and calls its own BLL method.
            return this.BLL.Get_GoodsDetail_list_OrderUpdate(username, password, ParentCagegoryName, ticketcode);
        }


        /// <summary>
        /// 得到商家信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ticketcode"></param>
        /// <returns></returns>
        [WebMethod()]
        public string Get_clientInfo_ByTicketCode(string username, string password, string ticketcode)
        {
            // Resolves by ticketcode rather than by a user or client number; the string comes back
            // unchanged.
            return this.BLL.Get_clientInfo_ByTicketCode(username, password, ticketcode);
        }

        /// <summary>
        /// 客户端修改订单
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Post_UploadOrder_OrderUpdate(string username, string password, string ticketCode, string des, string userid, string json, string TotalServiceCharge)
        {
            // Shares CustomerBLL.Post_UploadOrder_OrderUpdate with the _xcx variant and passes
            // empty strings for its last two arguments, yeMoney and zkjIDList. Everything else,
            // including json, is forwarded as received.
            return this.BLL.Post_UploadOrder_OrderUpdate(username, password, ticketCode, des, userid, json, TotalServiceCharge, "", "");
        }
        /// <summary>
        /// 客户端修改订单(小程序)
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Post_UploadOrder_OrderUpdate_xcx(string username, string password, string ticketCode, string des, string userid, string json, string TotalServiceCharge, string yeMoney, string zkjIDList)
        {
            // Forwards yeMoney and zkjIDList as well; the two update wrappers differ only in those
            // final arguments, the same split as the Post_UploadOrder pair.
            return this.BLL.Post_UploadOrder_OrderUpdate(username, password, ticketCode, des, userid, json, TotalServiceCharge, yeMoney, zkjIDList);
        }

        #endregion


        #region 查
        /// <summary>
        /// 得到此人的用户id信息
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string UserLoginVis(string username, string password, string UserID, string UserPwd)
        {
            // UserID and UserPwd are a second credential pair, separate from the username and
            // password every method takes; both pairs reach the BLL in this order.
            return this.BLL.UserLoginVis(username, password, UserID, UserPwd);
        }
        #endregion
        #region 修改密码
        /// <summary>
        /// 客户端修改密码
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserId">账号</param>
        /// <param name="NewPassword">新密码</param>
        /// <param name="OldPassword">旧密码-可选填）</param>
        /// <returns></returns>
        [WebMethod()]
        public string UpdateClientAccountInfo(string username, string password, string UserID, string NewPassword, string OldPassword)
        {
            // OldPassword is forwarded even when empty; this wrapper applies no rule to it, and
            // the BLL decides how an empty value is treated.
            return this.BLL.UpdateClientAccountInfo(username, password, UserID, NewPassword, OldPassword);
        }
        #endregion
        #region 解绑微信账号
        /// <summary>
        /// 客户端账号解绑微信
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserID"></param>
        /// <param name="LoginPassword"></param>
        /// <returns></returns>
        [WebMethod()]
        public string RelieveWxOpenid(string username, string password, string UserID, string LoginPassword)
        {
            // LoginPassword goes to the BLL alongside UserID exactly as received.
            return this.BLL.RelieveWxOpenid(username, password, UserID, LoginPassword);
        }
        #endregion
        #region 增删改查微信用户列表
        /// <summary>
        /// 查询、修改、删除
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="type"></param>
        /// <param name="userid"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        [WebMethod()]
        public string PostOrGet_UserWxInfo(string username, string password, string type, string userid, string data)
        {
            // One endpoint covers several actions: the type string decides which one the BLL runs,
            // and data is the raw payload for it, forwarded as text.
            return this.BLL.PostOrGet_UserWxInfo(username, password, type, userid, data);
        }
        #endregion
        #region 根据openid得到客户账号
        /// <summary>
        /// openid is the only key sent besides the credentials; no user id is needed for this
        /// lookup.
        /// </summary>
        [WebMethod()]
        public string Get_SysUser_byOpenid(string username, string password, string openid)
        {
            // The BLL's string is returned unchanged.
            return this.BLL.Get_SysUser_byOpenid(username, password, openid);
        }
        #endregion
        #region 绑定openid
        /// <summary>
        /// DominName is forwarded under this exact spelling, which is also the field name callers
        /// must send.
        /// </summary>
        [WebMethod()]
        public string Post_SysUser_BindOpenid(string username, string password, string openid, string userid, string DominName)
        {
            // openid, userid and DominName reach the BLL in signature order.
            return this.BLL.Post_SysUser_BindOpenid(username, password, openid, userid, DominName);
        }
        #endregion
        #region 根据登录账号得到历史收货地址
        /// <summary>
        /// accountNo is the only lookup key.
        /// </summary>
        [WebMethod()]
        public string Get_Client_AddressByAccount(string username, string password, string accountNo)
        {
            // The response comes straight from the BLL.
            return this.BLL.Get_Client_AddressByAccount(username, password, accountNo);
        }
        #endregion
        #region api得到用户模块菜单
        /// <summary>
        /// menuname goes with userid to the lookup; both are strings passed straight through.
        /// </summary>
        [WebMethod()]
        public string Get_menu_byUserID(string username, string password, string userid, string menuname)
        {
            // Argument order matches the signature.
            return this.BLL.Get_menu_byUserID(username, password, userid, menuname);
        }
        #endregion
        #region 下单金额记录系统-时间段和日期分组查询
        /// <summary>
        /// 下单金额记录系统-时间段和日期分组查询
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="month"></param>
        /// <param name="AccountNo"></param>
        /// <returns></returns>
        [WebMethod()]
        public string Get_ClientPurchaseMoneyRecordBySignleDay(string username, string password, string month, string AccountNo)
        {
            // The web method name has a Get_ prefix but the BLL method does not. month and
            // AccountNo are forwarded as strings, so their format is whatever the BLL expects.
            return this.BLL.ClientPurchaseMoneyRecordBySignleDay(username, password, month, AccountNo);
        }
        /// <summary>
        /// Stores one amount entry against an account.
        /// </summary>
        [WebMethod()]
        public string Post_ClientMoneyRecord_insert(string username, string password, string TicketCodeDate, string CustomerName, string allMoney, string AccountNo)
        {
            // allMoney arrives as a string and is passed on unconverted; TicketCodeDate,
            // CustomerName and AccountNo follow in signature order.
            return this.BLL.Post_ClientMoneyRecord_insert(username, password, TicketCodeDate, CustomerName, allMoney, AccountNo);
        }
        /// <summary>
        /// AccountNo alone keys the customer list for the amount entries above.
        /// </summary>
        [WebMethod()]
        public string Get_ClientRecordCustomerList(string username, string password, string AccountNo)
        {
            // Returned unchanged from the BLL.
            return this.BLL.Get_ClientRecordCustomerList(username, password, AccountNo);
        }
        /// <summary>
        /// Removes one entry, picked by ID together with AccountNo.
        /// </summary>
        [WebMethod()]
        public string Post_clientRecord_Delete(string username, string password, string AccountNo, string ID)
        {
            // Both values are handed over as strings, so nothing checks that ID is numeric before
            // the BLL call.
            return this.BLL.Post_clientRecord_Delete(username, password, AccountNo, ID);
        }
        #endregion

        #region 常用商品
        /// <summary>
        /// 商品从常用商品列表中删除
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [WebMethod()]
        public string Post_ClientCommonGoods_delete(string username, string password, string accountNo, string GoodsCode)
        {
            // accountNo and GoodsCode together pick the entry to remove; the response is the BLL's
            // string.
            return this.BLL.Post_ClientCommonGoods_delete(username, password, accountNo, GoodsCode);
        }

        /// <summary>
        /// 插入商品到常用商品表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="goodsCode"></param>
        /// <param name="goodsName"></param>
        /// <param name="AccountNO">客户端账号</param>
        /// <returns></returns>
        [WebMethod()]
        public string Post_ClientCommonGoods_Insert(string username, string password, string goodsCode, string goodsName, string AccountNO)
        {
            // The casing here is goodsCode, against GoodsCode in the delete method. Since these
            // names are the request field names, callers must match each one exactly.
            return this.BLL.Post_ClientCommonGoods_Insert(username, password, goodsCode, goodsName, AccountNO);
        }

        /// <summary>
        /// 得到no存在于常用商品列表的货物信息
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Get_AllGoodsNotInCommonGoods_byAccountNo(string username, string password, string AccountNO)
        {
            // Keyed by AccountNO, the same field name the insert method uses; the response is the
            // BLL's string as is.
            return this.BLL.Get_AllGoodsNotInCommonGoods_byAccountNo(username, password, AccountNO);
        }

        #endregion 常用商品

        /// <summary>
        /// 得到富文本单页内容信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Userid">账号</param>
        /// <param name="Sign"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到富文本单页内容")]
        public string GetHtmlContent(string username, string password, string Userid, string ModuleName, string Sign)
        {

            // Userid, ModuleName and Sign are all forwarded; which content comes back is decided
            // by the BLL from these three values.
            return this.BLL.GetHtmlContent(username, password, Userid, ModuleName, Sign);
        }


        #region 商品详情
        /// <summary>
        /// 得到商品详情
        /// </summary>
        /// <returns></returns>
        /// 
        [WebMethod()]
        public string Get_GoodsImgList(string username, string password, string goodsCode, string userid)
        {
            // goodsCode then userid, the same order as Get_GoodsIntroduce, but a different BLL
            // method.
            return this.BLL.Get_GoodsImgList(username, password, goodsCode, userid);
        }

        /// <summary>
        /// 得到商品详情
        /// </summary>
        /// <returns></returns>
        [WebMethod()]
        public string Get_GoodsIntroduce(string username, string password, string goodsCode, string userid)
        {
            // Shares its inputs with Get_GoodsImgList; only the BLL method called differs.
            return this.BLL.Get_GoodsIntroduce(username, password, goodsCode, userid);
        }

        /// <summary>
        /// 得到所有的图片信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod()]
        public string Get_GoodsAllPicture(string username, string password, string userid)
        {
            // Takes no goodsCode, unlike the two methods above, so userid is the only key.
            return this.BLL.Get_GoodsAllPicture(username, password, userid);
        }

        #endregion 商品详情

        #region 搜索页面
        /// <summary>
        /// 根据输入条件搜索商品(1.货物名称、2.货物编号、3.商家代码、4.客户名称、5.客户的联系人及电话)
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Userid"></param>
        /// <param name="KeyWord"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家搜索")]
        public string Get_GoodsBy_Serach(string username, string password, string Userid, string KeyWord)
        {
            // KeyWord is passed as typed, with no trimming or splitting, so matching against the
            // fields in the summary happens entirely in the BLL.
            return this.BLL.Get_GoodsBy_Serach(username, password, Userid, KeyWord);
        }

        /// <summary>
        /// 得到该用户的所有或者单个门店或者人的搜索关键字
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Userid"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家搜索的关键字")]
        public string Get_History_SerachKeyWord(string username, string password, string Userid)
        {
            // Only Userid is sent; no keyword filter is applied at this layer.
            return this.BLL.Get_History_SerachKeyWord(username, password, Userid);
        }



        #endregion

        #region 喜好记录 type=1货物类别 2.1服务标签 save.like.append.Model

        /// <summary>
        /// Writes one user's entry for a given like type.
        /// </summary>
        [WebMethod()]
        public string Post_UserLikeTable_Modifity(string username, string password, string UserType, string Userid, string UseridName, string LikeType, string UserLike)
        {
            // Seven arguments reach the BLL in signature order. UserType and LikeType are strings,
            // so any type code arrives as text for the BLL to read.
            return this.BLL.Post_UserLikeTable_Modifity(username, password, UserType, Userid, UseridName, LikeType, UserLike);
        }

        /// <summary>
        /// Shares UserType, Userid and LikeType with the modify method but takes no UseridName or
        /// UserLike.
        /// </summary>
        [WebMethod()]
        public string Get_UserLikeTable(string username, string password, string UserType, string Userid, string LikeType)
        {
            // The response string is the BLL's, unchanged.
            return this.BLL.Get_UserLikeTable(username, password, UserType, Userid, LikeType);
        }

        #endregion

        #region 商家入驻申请
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [WebMethod(Description = "新商家申请信息查询")]
        public string Get_ClientApplayInfo(string username, string password, string openidOrID, string UnionID)
        {
            // openidOrID carries either kind of identifier in one field, and UnionID travels
            // alongside it; both are forwarded without inspection.
            return this.BLL.Get_ClientApplayInfo(username, password, openidOrID, UnionID);
        }
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [WebMethod(Description = "新商家申请信息提交")]
        public string Post_ClientApplay_Insert(string username, string password, string json)
        {
            // The whole submission is one json string, forwarded unparsed.
            return this.BLL.Post_ClientApplay_Insert(username, password, json);
        }
        /// <summary>
        /// 新商家入驻申请推送消息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="openid"></param>
        /// <returns></returns>
        [WebMethod(Description = "新商家入驻微信推送消息给区域负责人")]
        public string Get_ClientApplySendMsg_AimUser(string username, string password, string openid)
        {
            // Keyed only by openid; the BLL's string is returned as is.
            return this.BLL.Get_ClientApplySendMsg_AimUser(username, password, openid);
        }
        #endregion

        #region
        /// <summary>
        /// 首页公告显示
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Userid"></param>
        /// <returns></returns>
        [WebMethod(Description = "首页公告显示")]
        public string Get_HomeNotice(string username, string password, string Userid)
        {
            // Userid is the only key for the notice lookup.
            return this.BLL.Get_HomeNotice(username, password, Userid);
        }
        /// <summary>
        /// 首页公告=》用户阅读登记
        /// </summary>
        /// <param name="Userid"></param>
        /// <param name="MainEditID"></param>
        /// <returns></returns>
        [WebMethod(Description = "首页公告阅读插入")]
        public string PhomeMainEditHtmlReadlyTable_insert(string username, string password, string Userid, string MainEditID)
        {
            // Userid and MainEditID together identify the read entry; both reach the BLL as
            // strings.
            return this.BLL.PhomeMainEditHtmlReadlyTable_insert(username, password, Userid, MainEditID);
        }

        /// <summary>
        /// 获取手机首页各种推荐商品-批量version-【2022-12-17】
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod(Description = "获取手机各种推荐类型及数据")]
        public string Get_Phome_List_Batch(string username, string password, string userid)
        {
            // Takes only userid and makes one BLL call; Get_PhoneHome_List instead takes an
            // ActivityTheme and a count.
            return this.BLL.Get_Phome_List_Batch(username, password, userid);
        }

        /// <summary>
        /// 获取手机首页各种推荐商品
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="ActivityTheme"></param>
        /// <param name="Number"></param>
        /// <returns></returns>
        [WebMethod(Description = "获取手机首页各种推荐商品")]
        public string Get_PhoneHome_List(string username, string password, string userid, string ActivityTheme, int Number)
        {
            // Number is an int, so the request value must bind as a whole number before this
            // method runs; it and ActivityTheme pass straight to the BLL.
            return this.BLL.Get_PhoneHome_List(username, password, userid, ActivityTheme, Number);
        }

        /// <summary>
        /// 手机端---货物分类---货物详情页【2022-8-12】
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="GoodsCode"></param>
        /// <returns></returns>
        [WebMethod(Description = "货物详情页")]
        public string Get_GoodsDetail_list_Page(string username, string password, string userid, string GoodsCode)
        {
            // userid comes before GoodsCode here, the reverse of Get_GoodsImgList's order; the BLL
            // call keeps this signature's order.
            return this.BLL.Get_GoodsDetail_list_Page(username, password, userid, GoodsCode);
        }



        #endregion

        #region 配送单
        /// <summary>
        /// 配送单(2022-8-11)
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Userid"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家当天配送单")]
        public string Get_WarehouseOutTicket_List_Today(string username, string password, string Userid, string beginDate, string endDate)
        {
            // beginDate and endDate are strings forwarded without parsing, so their format and any
            // range rule belong to the BLL.
            return this.BLL.Get_WarehouseOutTicket_List_Today(username, password, Userid, beginDate, endDate);
        }

        /// <summary>
        /// 配送详单(2022-8-11)
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="TicketCode"></param>
        /// <returns></returns>
        [WebMethod(Description = "配送详单")]
        public string Get_WarehouseOutTicketDetail_List_Today(string username, string password, string TicketCode)
        {
            // TicketCode alone selects the detail lines.
            return this.BLL.Get_WarehouseOutTicketDetail_List_Today(username, password, TicketCode);
        }
        #endregion

        /// <summary>
        /// 商家登录记录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="Content"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家登录记录")]
        public string Post_User_Login(string username, string password, string userid, string Content, string type)
        {
            // Content and type are sent for userid exactly as received; the wrapper adds no value
            // of its own.
            return this.BLL.Post_User_Login(username, password, userid, Content, type);
        }

        #region 购物车信息
        /// <summary>
        /// 客户端购物车管理
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="useid"></param>
        /// <param name="jsonData"></param>
        /// <returns></returns>
        [WebMethod(Description = "客户端购物车管理")]
        public string Post_ClientPurchaseCarTable_insertOrUpdate(string username, string password, string useid, string jsonData)
        {
            // useid is the exact field name callers must send. jsonData carries the cart data and
            // is passed unparsed; the BLL chooses between insert and update.
            return this.BLL.Post_ClientPurchaseCarTable_insertOrUpdate(username, password, useid, jsonData);
        }

        /// <summary>
        /// 得到用户的购物车列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="useid"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到用户的购物车列表")]
        public string Get_ClientPurchaseCarTable_SingleCustomerInfo(string username, string password, string useid)
        {
            // Uses the same useid field as the cart update above.
            return this.BLL.Get_ClientPurchaseCarTable_SingleCustomerInfo(username, password, useid);
        }

        #endregion

        #region 新品争抢功能
        /// <summary>
        /// 客户新品需求上传
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="jsonData"></param>
        /// <returns></returns>
        [WebMethod(Description = "客户新品需求上传")]
        public string ClientNewGoodsApply_Upload(string username, string password, string jsonData)
        {
            // The whole request is one jsonData string, handed over unparsed.
            return this.BLL.ClientNewGoodsApply_Upload(username, password, jsonData);
        }
        /// <summary>
        /// 得到新品需求列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="CustomerCode"></param>
        /// <param name="ClientNo"></param>
        /// <param name="Userid"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到新品需求列表")]
        public string ClientNewGoodsApply_Get(string username, string password, string CustomerCode, string ClientNo, string Userid, string Type)
        {
            // CustomerCode, ClientNo, Userid and Type all go through as strings, in signature
            // order.
            return this.BLL.ClientNewGoodsApply_Get(username, password, CustomerCode, ClientNo, Userid, Type);
        }
        #endregion

        #region 品联盟登录采购限制
        /// <summary>
        /// 用户下单限制
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ClientNo"></param>
        /// <param name="CurrentMoney"></param>
        /// <returns></returns>
        [WebMethod(Description = "用户下单限制")]
        public string GetOrderLimit(string username, string password, string ClientNo, string CurrentMoney)
        {
            // CurrentMoney arrives as a string; any numeric comparison for ClientNo is done in the
            // BLL.
            return this.BLL.GetOrderLimit(username, password, ClientNo, CurrentMoney);
        }
        /// <summary>
        /// Takes all of its inputs in one json string, unlike GetOrderLimit's separate ClientNo and
        /// CurrentMoney.
        /// </summary>
        [WebMethod(Description = "用户能否继续下单【2022-11-28】")]
        public string IsCanPlaceOrder(string username, string password, string json)
        {
            // Calls its own BLL method, separate from GetOrderLimit's.
            return this.BLL.IsCanPlaceOrder(username, password, json);
        }

        #endregion
        #region 客户端存取功能
        /// <summary>
        /// 客户存货录入订单
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="OrderJson"></param>
        /// <param name="GoodsJson"></param>
        /// <returns></returns>
        [WebMethod(Description = "客户存货录入订单")]
        public string Post_ClientStockGoods_Insert(string username, string password, string OrderJson, string GoodsJson)
        {
            // The order header and its goods travel as two separate JSON strings, OrderJson then
            // GoodsJson, and reach the BLL in that order.
            return this.BLL.Post_ClientStockGoods_Insert(username, password, OrderJson, GoodsJson);
        }
        /// <summary>
        /// 客户取货录入订单
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="OrderJson"></param>
        /// <param name="GoodsJson"></param>
        /// <returns></returns>
        [WebMethod(Description = "客户取货录入订单")]
        public string Post_ClientPickUpGoods_Insert(string username, string password, string OrderJson, string GoodsJson)
        {
            // Same two-string shape as the stock-in method; only the BLL method differs.
            return this.BLL.Post_ClientPickUpGoods_Insert(username, password, OrderJson, GoodsJson);
        }
        /// <summary>
        /// 客户库存显示
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="OrderJson"></param>
        /// <returns></returns>
        [WebMethod(Description = "客户库存显示")]
        public string Get_ClientStockGoodsList(string username, string password, string OrderJson)
        {
            // One JSON string carries every input for this lookup.
            return this.BLL.Get_ClientStockGoodsList(username, password, OrderJson);
        }
        /// <summary>
        /// 客户存取货流水
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="InOrOut"></param>
        /// <param name="ClinetNo"></param>
        /// <param name="SkipSize"></param>
        /// <param name="PageSize"></param>
        /// <returns></returns>
        [WebMethod(Description = "客户存取货流水")]
        public string Get_ClientStockOrderList(string username, string password, string InOrOut, string ClinetNo, string SkipSize, string PageSize)
        {
            // SkipSize and PageSize are strings here, unlike the int paging of
            // GetClientCapitalDetail, and are forwarded unparsed. ClinetNo is passed under that
            // exact field name.
            return this.BLL.Get_ClientStockOrderList(username, password, InOrOut, ClinetNo, SkipSize, PageSize);
        }
        /// <summary>
        /// 客户存取货作废
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="OrderJson"></param>
        /// <returns></returns>
        [WebMethod(Description = "客户存取货作废")]
        public string Post_ClientStockGoodsList_StateUpdate(string username, string password, string OrderJson)
        {
            // All inputs for the state change travel in OrderJson.
            return this.BLL.Post_ClientStockGoodsList_StateUpdate(username, password, OrderJson);
        }
        /// <summary>
        /// 客户存取货详单
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="SysTicketCode"></param>
        /// <param name="ClientNo"></param>
        /// <param name="OrderType"></param>
        /// <returns></returns>
        [WebMethod(Description = "客户存取货详单")]
        public string Post_ClientStockByTicketCode(string username, string password, string SysTicketCode, string ClientNo, string OrderType)
        {
            // SysTicketCode, ClientNo and OrderType pass through as strings in signature order.
            return this.BLL.Post_ClientStockByTicketCode(username, password, SysTicketCode, ClientNo, OrderType);
        }
        /// <summary>
        /// 客户取货修改
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="SysTicketCode"></param>
        /// <param name="ClientNo"></param>
        /// <returns></returns>
        [WebMethod(Description = "客户取货修改")]
        public string Get_ClientPickOutUpdateInfo(string username, string password, string SysTicketCode, string ClientNo)
        {
            // Takes the same SysTicketCode and ClientNo pair as the detail method above, without
            // OrderType.
            return this.BLL.Get_ClientPickOutUpdateInfo(username, password, SysTicketCode, ClientNo);
        }
        /// <summary>
        /// 客户取货修改提交
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="OrderJson"></param>
        /// <param name="GoodsJson"></param>
        /// <returns></returns>
        [WebMethod(Description = "客户取货修改提交")]
        public string Post_ClientPickOutInfoUpdate(string username, string password, string OrderJson, string GoodsJson)
        {
            // Same OrderJson and GoodsJson shape as Post_ClientPickUpGoods_Insert, sent to the
            // update method instead.
            return this.BLL.Post_ClientPickOutInfoUpdate(username, password, OrderJson, GoodsJson);
        }

        #endregion

        #region  优惠券 、余额消费充值
        /// <summary>
        /// 得到用户资金消费明细表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ClientNo">商家代码</param>
        /// <param name="EndDate">截至日期</param>
        /// <param name="skipsize">skipsize：前端加载第几页</param>
        /// <param name="pageSize">分页插件容量</param>
        /// <returns></returns>
        [WebMethod(Description = "得到用户资金消费明细表")]
        public string GetClientCapitalDetail(string username, string password, string ClientNo, string EndDate, int skipsize = 0, int pageSize = 0)
        {
            // skipsize and pageSize are ints whose defaults of 0 apply only when a C# caller
            // leaves them out; whatever value is bound, including 0, reaches the BLL unchanged.
            return this.BLL.GetClientCapitalDetail(username, password, ClientNo, EndDate, skipsize, pageSize);
        }
        /// <summary>
        /// 得到用户账号余额
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ClientNo"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到用户账号余额")]
        public string GetClientCapitalTotalMoney(string username, string password, string ClientNo, string TicketCode)
        {
            // TicketCode is forwarded together with ClientNo, although the summary lists only
            // ClientNo.
            return this.BLL.GetClientCapitalTotalMoney(username, password, ClientNo, TicketCode);
        }
        /// <summary>
        /// 得到用户账号折扣卷信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ClientNo"></param>
        /// <param name="orderMoney"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到用户账号折扣卷信息")]
        public string GetCouponReceiveUseList(string username, string password, string ClientNo, decimal orderMoney, string TicketCode)
        {
            // orderMoney is a decimal, so the request value must parse as a number before the
            // call; it is forwarded unrounded with ClientNo and TicketCode.
            return this.BLL.GetCouponReceiveUseList(username, password, ClientNo, orderMoney, TicketCode);
        }
        /// <summary>
        /// 根据订单号撤回余额抵用及优惠券使用
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserID"></param>
        /// <param name="TicketCode"></param>
        /// <returns></returns>
        [WebMethod(Description = "根据订单号撤回余额抵用及优惠券使用")]
        public string Post_CouponTikcketUseRevoke(string username, string password, string Type, string UserID, string TicketCode)
        {
            // Type comes before UserID and TicketCode in both this signature and the BLL call; the
            // effect of each Type value is decided in the BLL.
            return this.BLL.Post_CouponTikcketUseRevoke(username, password, Type, UserID, TicketCode);
        }

        #endregion
        #region 商家门店相关

        /// <summary>
        /// 根据账号得到用户的单门店信息(用于单角色下单时确定区域以及送货地址)
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="AccountNo"></param>
        /// <returns></returns>
        [WebMethod(Description = "根据账号得到用户的单门店信息(用于单角色下单时确定区域以及送货地址)")]
        public string Get_ClientAccountStoreSingleInfo(string username, string password, string AccountNo)
        {
            // AccountNo alone keys the lookup.
            return this.BLL.Get_ClientAccountStoreSingleInfo(username, password, AccountNo);
        }

        /// <summary>
        /// 根据商家代码或账号得到门店列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="AccountType">1.客户端账号 2.小程序账号 </param>
        /// <param name="IsAll"> -1.全部（服务系统的商家门店管理） 0.下单时门店及账号选择列表</param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        [WebMethod(Description = "根据商家代码或账号得到门店列表")]
        public string Get_ClientStoreList(string username, string password, string AccountType, string IsAll, string UserID)
        {
            // AccountType and IsAll are strings carrying the codes in the parameter notes. The
            // wrapper passes any value through, including ones outside those codes, and the BLL
            // interprets them.
            return this.BLL.Get_ClientStoreList(username, password, AccountType, IsAll, UserID);
        }


        /// <summary>
        /// 商家门店新增
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Json"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家门店新增或修改")]
        public string Post_ClientStoreInsert(string username, string password, string Json, string UserID)
        {
            // Json carries the store data and UserID comes after it; the BLL decides between
            // adding and changing a store.
            return this.BLL.Post_ClientStoreInsert(username, password, Json, UserID);
        }

        /// <summary>
        /// 商家门店详情
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Userid"></param>
        /// <param name="StoreNo"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家门店详情")]
        public string Get_ClientStoreDetail(string username, string password, string Userid, string StoreNo)
        {
            // Userid and StoreNo are forwarded in that order.
            return this.BLL.Get_ClientStoreDetail(username, password, Userid, StoreNo);
        }

        /// <summary>
        /// 门店账号新建
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="AddUserID"></param>
        /// <param name="AddName"></param>
        /// <param name="AddPassword"></param>
        /// <param name="StoreNo"></param>
        /// <returns></returns>
        [WebMethod(Description = "门店账号新建")]
        public string Post_ClientStoreAccountInsert(string username, string password, string AddUserID, string AddName, string AddPassword, string StoreNo, string UserID)
        {
            // Seven strings in signature order: AddUserID, AddName, AddPassword and StoreNo for
            // the new account, then UserID last. Reordering any of them would shift values into
            // the wrong BLL parameters.
            return this.BLL.Post_ClientStoreAccountInsert(username, password, AddUserID, AddName, AddPassword, StoreNo, UserID);
        }

        /// <summary>
        /// 得到门店下的账号信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Userid"></param>
        /// <param name="StoreNo"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到门店下的账号信息")]
        public string Get_ClientStoreAccountNoList(string username, string password, string UserID, string StoreNo)
        {
            // UserID then StoreNo; the response is the BLL's string.
            return this.BLL.Get_ClientStoreAccountNoList(username, password, UserID, StoreNo);
        }

        /// <summary>
        /// 修改门店账号：密码、门店、锁定或解锁
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Type"></param>
        /// <param name="NewPassword"></param>
        /// <param name="aimStoreNo"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到门店下的账号信息")]
        public string Post_ClientStoreAccountNoUpdate(string username, string password, string UserID, string AccountNo, string Type, string NewPassword, string aimStoreNo)
        {
            // Type picks the change the BLL makes, and NewPassword and aimStoreNo are always
            // forwarded whatever the Type.
            return this.BLL.Post_ClientStoreAccountNoUpdate(username, password, UserID, AccountNo, Type, NewPassword, aimStoreNo);
        }


        /// <summary>
        /// 商家端模板
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="AccountNo"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家端自定义模板获取")]
        public string Get_PhomeModuleJson(string username, string password, string AccountNo, string ModuleNo)
        {
            // AccountNo and ModuleNo together select the template JSON returned by the BLL.
            return this.BLL.Get_PhomeModuleJson(username, password, AccountNo, ModuleNo);
        }

        #endregion
        #region 模板页的更多=》新建
        /// <summary>
        /// Older entry point for the module goods list.
        /// </summary>
        [WebMethod(Description = "模板页转更多获取货物[2023-5-24之前]")]
        public string Get_ModuleHomeGoods_List(string username, string password, string userid, string ConSystemType, string ConValueID, int pageRows, int pageSize)
        {
            // Calls the same BLL method as Get_ModuleHomeGoods_List_New but passes an empty string
            // as CagegoryID, so the BLL always sees an empty CagegoryID from this path.
            return this.BLL.Get_ModuleHomeGoods_List(username, password, userid, ConSystemType, ConValueID, pageRows, pageSize, "");
        }

        /// <summary>
        /// Newer entry point that adds CagegoryID.
        /// </summary>
        [WebMethod(Description = "模板页转更多获取货物【2023-5-24之后】")]
        public string Get_ModuleHomeGoods_List_New(string username, string password, string userid, string ConSystemType, string ConValueID, int pageRows, int pageSize, string CagegoryID)
        {
            // Forwards CagegoryID as given; the two methods share one BLL entry point and differ
            // only in that last argument. pageRows and pageSize are ints bound from the request.
            return this.BLL.Get_ModuleHomeGoods_List(username, password, userid, ConSystemType, ConValueID, pageRows, pageSize, CagegoryID);
        }

        /// <summary>
        /// Takes the ConSystemType and ConValueID pair used by the goods lists above, without
        /// paging.
        /// </summary>
        [WebMethod(Description = "模板页转更多获取货物分类【2023-5-24之后】")]
        public string Get_ModuleHomeGoodsGroup_List(string username, string password, string userid, string ConSystemType, string ConValueID)
        {
            // The response string comes from the BLL unchanged.
            return this.BLL.Get_ModuleHomeGoodsGroup_List(username, password, userid, ConSystemType, ConValueID);
        }
        #endregion

        #region 货物分类及详情V2
        /// <summary>
        /// The V2 methods construct a GoodBLL on every call instead of using the CustomerBLL field,
        /// so each call works with its own instance.
        /// </summary>
        [WebMethod(Description = "获取货物一级分类（基于分类树缓存过滤，仅返回有有效下级的一级类）")]
        public string V2GetParentGoodsCategory(string username, string password, string userid)
        {
            // userid is the only key besides the credentials.
            return new GoodBLL().GetParentGoodsCategoryList(username, password, userid);
        }

        /// <summary>
        /// Same parameter order as the older Get_GoodsCategoryByArea: userid, then
        /// ParentCagegoryName.
        /// </summary>
        [WebMethod(Description = "获取货物二级分类（基于分类树缓存过滤，仅返回有有效下级的二级类）")]
        public string V2GetGoodsCategoryByArea(string username, string password, string userid, string ParentCagegoryName)
        {
            // Forwarded to GoodBLL in signature order.
            return new GoodBLL().GetGoodsCategoryByArea(username, password, userid, ParentCagegoryName);
        }

        /// <summary>
        /// Takes CagegoryID where the second-level call takes ParentCagegoryName.
        /// </summary>
        [WebMethod(Description = "获取货物三级分类（基于分类树缓存过滤，仅返回有商品的三级类）")]
        public string V2GetGoodsThirdCategoryByArea(string username, string password, string userid, string CagegoryID)
        {
            // userid then CagegoryID, as in the signature.
            return new GoodBLL().GetGoodsThirdCategoryByArea(username, password, userid, CagegoryID);
        }

        /// <summary>
        /// CategoryName comes before userid, the same order as the older
        /// Get_GoodsDetail_ByCategoryName.
        /// </summary>
        [WebMethod(Description = "根据二级类获取货物列表（须传入二级类名称，不传返回空）")]
        public string V2GetGoodsListByCategoryName(string username, string password, string CategoryName, string userid)
        {
            // CategoryName is forwarded unchecked; any handling of an empty value happens in
            // GoodBLL.
            return new GoodBLL().GetGoodsListByCategoryName(username, password, CategoryName, userid);
        }

        /// <summary>
        /// ThirdCagegoryID comes before userid.
        /// </summary>
        [WebMethod(Description = "根据三级类获取货物列表（须传入三级类ID，不传返回空）")]
        public string V2GetGoodsListByThirdCategoryName(string username, string password, string ThirdCagegoryID, string userid)
        {
            // The ID is forwarded unchecked; an empty value reaches GoodBLL as is.
            return new GoodBLL().GetGoodsListByThirdCategoryName(username, password, ThirdCagegoryID, userid);
        }

        /// <summary>
        /// userid comes before GoodsCode, the same order as Get_GoodsDetail_list_Page.
        /// </summary>
        [WebMethod(Description = "获取货物详情")]
        public string V2GetGoodDetail(string username, string password, string userid, string GoodsCode)
        {
            // Forwarded to GoodBLL in signature order.
            return new GoodBLL().GetGoodDetail(username, password, userid, GoodsCode);
        }

        /// <summary>
        /// Same five inputs, in the same order, as Get_GoodsDetail_List_Common.
        /// </summary>
        [WebMethod(Description = "获取商家常用货物列表")]
        public string V2GetUserCommonGoods(string username, string password, string ParentCagegoryName, string clientNo, string accountNo)
        {
            // The only difference from Get_GoodsDetail_List_Common is that GoodBLL serves the
            // request.
            return new GoodBLL().GetUserCommonGoods(username, password, ParentCagegoryName, clientNo, accountNo);
        }
        #endregion
    }

}
