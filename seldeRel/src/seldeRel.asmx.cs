/*
 * Exposes a business layer as an ASMX web service: each public method marked WebMethod becomes a
 * SOAP operation, and the ScriptService attribute also lets browser script call it with JSON. No
 * operation does work of its own. Each passes its arguments, unchanged and in the same order, to
 * one call on MysqlBLL (the BLL field), on WxHelpBLL (the WBLL field) or on a new GoodBLL, and
 * returns that call's string as is. ASP.NET builds a new service object per request, so the two
 * fields carry no state between calls. Parameter names are the SOAP element names callers send, so
 * renaming one breaks existing clients.
 */
using BLL;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Services;

namespace seldeRel
{
    /// <summary>
    /// seldeRel 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class seldeRel : System.Web.Services.WebService
    {
        /// <summary>
        /// Business object behind nearly every operation. It is assigned once in the constructor
        /// and only read afterwards, so every BLL call in the class relies on the constructor
        /// having run.
        /// </summary>
        private MysqlBLL BLL;
        /// <summary>
        /// Second business object, read only by the operations that call WBLL: openid exchange,
        /// phone-number decryption, payment, message push, QR code and picture download. All other
        /// operations never touch it.
        /// </summary>
        private WxHelpBLL WBLL;
        /// <summary>
        /// Runs on every request, because ASP.NET creates a fresh service instance for each call.
        /// Both business objects are therefore built per request, even when the operation uses only
        /// one of them.
        /// </summary>
        public seldeRel()
        {
            // Created before any web method body runs. If construction throws, the request fails
            // before it reaches the operation.
            BLL = new MysqlBLL();
            // Built unconditionally, even though most operations read only BLL.
            WBLL = new WxHelpBLL();

        }

        /// <summary>
        /// Returns the string MysqlBLL.Get_CompanyCode produces for userid. Nothing here checks for
        /// null or empty values, so a missing argument reaches the business layer as is.
        /// </summary>
        [WebMethod]
        public string Get_CompanyCode(string username, string password, string userid)
        {
            return BLL.Get_CompanyCode(username, password, userid);
        }


        /// <summary>
        /// 得到配置信息添加
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="DomainName"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_WxSettingInfo(string username, string password, string DomainName,string Type)
        {
            // DomainName and Type are the lookup pair for the setting and pass through in the
            // order received. Because both are plain strings, a client that swaps them gets no
            // error from this layer.
            return BLL.Get_WxSettingInfo(username, password, DomainName, Type);
        }

        /// <summary>
        /// 配置信息提交保存
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="DomainName"></param>
        /// <param name="Type"></param>
        /// <param name="Token"></param>
        /// <param name="OutTime"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_WxSettingInfo(string username, string password,  string DomainName, string Type, string Token, string OutTime)
        {
            // Token and OutTime travel as plain strings. Any number or date format expected in
            // OutTime is interpreted only inside MysqlBLL.Post_WxSettingInfo; this method adds no
            // conversion or default.
            return BLL.Post_WxSettingInfo(username, password, DomainName, Type, Token, OutTime);
        }

        /// <summary>
        /// 小程序获取信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_XCX_Info(string username, string password, string ID)
        {
            // ID is a string, not a number, so the web binding accepts non-numeric text. Any parse
            // failure can only come from the business layer, not from ASP.NET.
            return BLL.Get_XCX_Info(username, password, ID);
        }

        /// <summary>
        /// 根据域名得到相应的公司信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="DomainName"></param>
        /// <returns></returns>
        [WebMethod(Description = "根据域名得到相应的公司信息")]
        public string GetCustomerInfoByDomainName(string username, string password, string DomainName)
        {
            // The Description on the attribute is the text the generated service help page shows.
            // The body only relays DomainName with the credential pair.
            return BLL.GetCustomerInfoByDomainName(username, password, DomainName);
        }

        /// <summary>
        /// 根据参数类型得到系统参数值
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [WebMethod(Description = "根据参数类型得到系统参数值")]
        public string GetSystemParameter(string username, string password, string type)
        {
            // type is forwarded as received, so an empty or unknown type is not rejected here. The
            // reply is whatever string MysqlBLL builds for it.
            return BLL.GetSystemParameter(username, password, type);
        }

        /// <summary>
        /// strwhere arrives as free text and is handed on verbatim together with userid. How it is
        /// applied is decided in MysqlBLL, not in this layer.
        /// </summary>
        [WebMethod]
        public string Get_Channel_list(string username, string password, string strwhere, string userid)
        {
            return BLL.Get_Channel_list(username, password, strwhere, userid);
        }

        /// <summary>
        /// Takes the same arguments as Get_Channel_list (credentials, strwhere, userid), so a
        /// client can build both requests the same way. The reply comes straight from MysqlBLL.
        /// </summary>
        [WebMethod]
        public string Get_ParentGoodsCategory_list(string username, string password, string strwhere, string userid)
        {
            return BLL.Get_ParentGoodsCategory_list(username, password, strwhere, userid);
        }

        /// <summary>
        /// Six string arguments reach MysqlBLL in declared order. An empty area or SearchWord is
        /// still sent as empty text rather than dropped.
        /// </summary>
        [WebMethod]
        public string Get_GoodsDetail_list(string username, string password, string ParentCagegoryName, string userid,string area,string SearchWord)
        {
            return BLL.Get_GoodsDetail_list(username, password, ParentCagegoryName, userid, area, SearchWord);
        }
        /// <summary>
        /// Scoped by CustomerCode rather than userid, unlike Get_GoodsDetail_list.
        /// ParentCagegoryName keeps this exact spelling because it is also the SOAP element name
        /// callers send.
        /// </summary>
        [WebMethod]
        public string Get_GoodsCategory_list(string username, string password, string ParentCagegoryName, string CustomerCode)
        {
            return BLL.Get_GoodsCategory_list(username, password, ParentCagegoryName, CustomerCode);
        }

        /// <summary>
        /// CagegoryID is a string, so no number format is enforced at this layer. CustomerCode is
        /// passed as the last argument, as in Get_GoodsCategory_list.
        /// </summary>
        [WebMethod]
        public string Get_ThirdGoodsCategory_list(string username, string password, string CagegoryID, string CustomerCode)
        {
            return BLL.Get_ThirdGoodsCategory_list(username, password, CagegoryID, CustomerCode);
        }


        /// <summary>
        /// The only caller-supplied inputs are the credentials and userid; no company or area
        /// argument exists. Whatever scope the result has can only come from those values inside
        /// the business layer.
        /// </summary>
        [WebMethod(Description = "得到调价的公司经营区域")]
        public string Get_CustomerArea(string username, string password, string userid)
        {
            return BLL.Get_CustomerArea(username, password, userid);
        }

        /// <summary>
        /// Takes no filter at all: the credential pair is the whole request, so the size of the
        /// reply depends only on what MysqlBLL returns.
        /// </summary>
        [WebMethod(Description = "得到所有货物信息")]
        public string Get_AllGoodsNew(string username, string password)
        {
            return BLL.Get_AllGoodsNew(username, password);
        }

        /// <summary>
        /// Like Get_AllGoodsNew, this accepts only credentials, but it reaches a different business
        /// method. Changing one of the two paths leaves the other untouched.
        /// </summary>
        [WebMethod(Description ="得到所有货物信息及其附属信息")]
        public string Get_AllGoodsAndSubsidiaryInfo(string username, string password)
        {
            return BLL.Get_AllGoodsAndSubsidiaryInfo(username, password);
        }

        /// <summary>
        /// 得到所有基础货物的信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="GoodsCode"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到所有基础货物的信息")]
        public string Get_AllBaseGoods(string username, string password,string GoodsCode)
        {
            // GoodsCode is passed as given. An empty code goes through unchanged, and what an
            // empty code returns is decided by MysqlBLL.
            return BLL.Get_AllBaseGoods(username, password, GoodsCode);
        }

        /// <summary>
        /// 得到所有基础货物的信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到所有基础货物的信息")]
        public string Get_AllBaseGoods_xcx(string username, string password,string type ,string name)
        {
            // The two filters type and name are forwarded in that order. Both are plain strings,
            // so a client that swaps them gets no error here.
            return BLL.Get_AllBaseGoods_xcx(username, password,type,name);
        }

        /// <summary>
        /// Seven arguments are relayed by position. All of them are strings, so the web binding
        /// does no numeric or date conversion for this operation.
        /// </summary>
        [WebMethod]
        public string Get_GoodsDetail_list_xcx(string username, string password, string type,string CategoryName, string userid, string area,string ClientNo)
        {
            return BLL.Get_GoodsDetail_list_xcx(username, password,type, CategoryName, userid, area,ClientNo);
        }

        /// <summary>
        /// area comes before ParentCagegoryName in both this signature and the business call, so
        /// the order is the same end to end.
        /// </summary>
        [WebMethod]
        public string Get_CategoryNamelistByArea_xcx(string username, string password, string area,string ParentCagegoryName)
        {
            return BLL.Get_CategoryNamelistByArea_xcx(username, password, area, ParentCagegoryName);
        }

        /// <summary>
        /// Reads coupon announcements for one userid. The reply string is returned untouched, so
        /// any error text inside it is shaped by MysqlBLL.
        /// </summary>
        [WebMethod]
        public string Get_CouponAnnounce_List(string username, string password, string userid)
        {
            return BLL.Get_CouponAnnounce_List(username, password, userid);
        }


        /// <summary>
        /// ClientNoList travels as one string. How several client numbers are separated inside it
        /// is defined by the business layer; this method neither splits nor counts them.
        /// </summary>
        [WebMethod]
        public string Post_GrantCouponAnnounce(string username, string password, string UserID, string TrueName, string CouponID, string ClientNoList)
        {
            return BLL.Post_GrantCouponAnnounce(username, password, UserID, TrueName, CouponID, ClientNoList);
        }

        /// <summary>
        /// PageRows and PageSize are ints, so ASP.NET converts them from the request before the
        /// body runs, and a non-numeric value fails the call there without reaching MysqlBLL.
        /// BeginDate and EndDate stay strings and are not parsed here.
        /// </summary>
        [WebMethod]
        public string Get_CouponAnnounceGrant_List(string username, string password, string clientNo, string Type, string BeginDate, string EndDate,string area, string leadUserID,int PageRows,int PageSize)
        {
            return BLL.Get_CouponAnnounceGrant_List(username, password, clientNo, Type, BeginDate, EndDate, area, leadUserID, PageRows,PageSize);
        }

        /// <summary>
        /// Acts on one record chosen by ID, with UserID and Note passed alongside. ID is text, so
        /// nothing here requires it to be numeric.
        /// </summary>
        [WebMethod]
        public string Post_CouponAnnounceGrantFq(string username, string password,string ID, string UserID, string Note)
        {
            return BLL.Post_CouponAnnounceGrantFq(username, password, ID, UserID, Note);
        }

        /// <summary>
        /// 得到可售有效的商家信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param> 
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_ClientInfo_list(string username, string password, string userid)
        {
            // userid is the only filter besides the credentials, and the business layer's reply is
            // returned without change.
            return BLL.Get_ClientInfo_list(username, password, userid);
        }

        /// <summary>
        /// 得到可售有效的商家信息 【按区域分区域取】
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param> 
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_ClientInfo_list_ByArea(string username, string password, string userid,string area)
        {
            // Adds area to the arguments of Get_ClientInfo_list and calls a separate business
            // method. Edits to one path do not affect the other.
            return BLL.Get_ClientInfo_list_ByArea(username, password, userid,area);
        }

        /// <summary>
        /// All filters and paging values travel inside queryJson, so the web signature stays fixed
        /// when filters change. A malformed JSON string is accepted here; only the business layer
        /// can reject it.
        /// </summary>
        [WebMethod]
        public string Get_ClientInfo_list_ByArea_Paged(string username, string password,string queryJson)
        {
            return BLL.Get_ClientInfo_list_ByArea_Paged(username, password, queryJson);
        }

                /// <summary>
        /// 订单上传方法
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ClientNo">商家编号</param>
        /// <param name="ClientName">商家名称</param>
        /// <param name="des">描述</param>
        /// <param name="userid">下单用户账号</param>
        /// <param name="json">货物数据</param>
        /// <returns></returns>
        [WebMethod]
        public string Post_UploadOrder(string username, string password,string ClientNo,string ClientName, string StoreNo, string des, string userid, string json,string TotalServiceCharge)
        {
            // Forwards every order field, including json with the goods lines and
            // TotalServiceCharge as text. StoreNo sits between ClientName and des on both sides,
            // so the order must stay aligned with MysqlBLL.Post_UploadOrder whenever either
            // signature changes.
            return BLL.Post_UploadOrder(username, password, ClientNo, ClientName, StoreNo, des, userid, json, TotalServiceCharge);
        }

        /// <summary>
        /// 销售插入新的商家信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="jsonData"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_ClientInfo_Insert(string username, string password, string jsonData, string userid)
        {
            // jsonData carries the new record and userid is passed after it. Neither is parsed or
            // checked at this layer.
            return BLL.Post_ClientInfo_Insert(username, password, jsonData, userid);
        }

        /// <summary>
        /// 销售客户列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_ClientInfo_List_To_Display(string username, string password,string user)
        {
            // The parameter is named user here, not userid. It still occupies the third slot of
            // the business call, and user is also the element name callers must send.
            return BLL.Get_ClientInfo_List_To_Display(username, password, user);
        }
        /// <summary>
        /// 销售客户列表分页
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="user"></param>
        /// <param name="SkipSize"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_ClientInfo_List_To_Display_fy(string username, string password, string user,string clientName,int SkipSize,int pagessize)
        {
            // SkipSize and pagessize are ints bound by ASP.NET. For example, SkipSize 20 with
            // pagessize 10 reaches MysqlBLL as exactly those numbers, and which rows that selects
            // is decided there. clientName sits between user and SkipSize in both signatures.
            return BLL.Get_ClientInfo_List_To_Display_fy(username, password, user,clientName, SkipSize, pagessize);
        }

        /// <summary>
        /// Takes a wider filter set than the _fy variant (XsUserTrueName, Area, ClientNo, TelNo and
        /// IsVis), then integer paging. IsVis is a string, so any value reaches the business layer.
        /// </summary>
        [WebMethod]
        public string Get_ClientInfo_List_To_Display_fy_New(string username, string password, string XsUserTrueName, string Area, string ClientNo, string TelNo,
                                                               string IsVis, int PageRow, int PageSize)
        {
            // PageRow and PageSize reach MysqlBLL as the integers bound from the request. No
            // bounds are applied here, so zero or negative values pass through.
            return BLL.Get_ClientInfo_List_To_Display_fy_New(username, password, XsUserTrueName, Area, ClientNo, TelNo, IsVis, PageRow, PageSize);
        }

        /// <summary>
        /// 根据商家编号得到客户信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="clientno"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_ClientInfo_Single(string username, string password, string clientno)
        {
            // Looks up one record by clientno. When nothing matches, the returned string is
            // whatever MysqlBLL produces for that case.
            return BLL.Get_ClientInfo_Single(username, password, clientno);
        }

        /// <summary>
        /// 客户信息修改
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="jsonData"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_ClientInfo_Update(string username, string password, string jsonData, string userid)
        {
            // Takes the same jsonData plus userid shape as Post_ClientInfo_Insert, so one client
            // payload builder can serve both. Only the business method reached differs.
            return BLL.Post_ClientInfo_Update(username, password, jsonData, userid);
        }

        /// <summary>
        /// 根据公司代号和销售账号得到地址信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_AreaInfo(string username, string password, string userid)
        {
            // userid is the only selector passed. No company code argument exists, so any company
            // context can only come from the credentials or userid.
            return BLL.Get_AreaInfo(username, password, userid);
        }


        /// <summary>
        /// 商家图片管理更新
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ClientNo"></param>
        /// <param name="userid"></param>
        /// <param name="Url"></param>
        /// <returns></returns>
        [WebMethod(Description ="商家图片管理更新")]
        public string Post_ClientPicture(string username, string password,string ClientNo,string userid,string Url)
        {
            // Url is forwarded as text together with ClientNo and userid. This method does not
            // check that it is well formed.
            return BLL.Post_ClientPicture(username, password,ClientNo, userid, Url);
        }

        /// <summary>
        /// 商家图片管理显示
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ClientNo"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家图片管理显示")]
        public string Get_ClientPicture_ByClient(string username, string password, string ClientNo, string userid)
        {
            // Uses the same ClientNo and userid keys that Post_ClientPicture receives, so a read
            // can be matched to a write by those two values.
            return BLL.Get_ClientPicture_ByClient(username, password, ClientNo, userid);
        }

        /// <summary>
        /// 根据商家编号得到账号信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="TelNo"></param>
        /// <returns></returns>
        [WebMethod(Description ="得到客户账号状态")]
        public string Get_ClientAccountNo_ByClientNo(string username, string password,string TelNo)
        {
            // Despite ClientNo in the method name, the only key passed is TelNo, which reaches the
            // business call unchanged.
            return BLL.Get_ClientAccountNo_ByClientNo(username, password, TelNo);
        }

        /// <summary>
        /// 修改客户账号状态
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ClientNo"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod(Description = "修改客户账号状态")]
        public string Post_ClientAccountNo_UpdateIsLock(string username, string password, string ClientNo,string TelNo,string userid,string state)
        {
            // ClientNo and TelNo are both passed together with userid and state. state is a plain
            // string, so which values are accepted is defined by MysqlBLL.
            return BLL.Post_ClientAccountNo_UpdateIsLock(username, password, ClientNo,TelNo, userid,state);
        }

        /// <summary>
        /// 判断客户是否能下单
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ClientNo"></param>
        /// <returns></returns>
        [WebMethod(Description ="判断商家是否能继续下单")]
        public string Get_Client_IsCanPutOrder(string username,string password, string ClientNo)
        {
            // Only ClientNo is supplied, and the answer string is returned exactly as MysqlBLL
            // builds it.
            return BLL.Get_Client_IsCanPutOrder(username, password, ClientNo);
        }

        /// <summary>
        /// 修改商家的坐标信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="ClientNo"></param>
        /// <param name="LongitudeAndLatitude"></param>
        /// <returns></returns>
        [WebMethod(Description ="修改商家的坐标信息")]
        public string Update_Clinent_LongitudeAndLatitude(string username, string password,string userid, string ClientNo,string LongitudeAndLatitude)
        {
            // LongitudeAndLatitude arrives as a single string, so its separator and number format
            // are not checked here. The business layer receives it exactly as sent.
            return BLL.Update_Clinent_LongitudeAndLatitude(username, password,userid, ClientNo, LongitudeAndLatitude);
        }

        /// <summary>
        /// Lists accounts for ClientNo; userid is passed alongside and is not read by this method.
        /// </summary>
        [WebMethod(Description ="得到商家下的所有账号信息")]
        public string GetAllAccountInClient(string username,string password,string userid,string ClientNo)
        {
            return BLL.GetAllAccountInClient(username, password, userid, ClientNo);
        }

        /// <summary>
        /// type is text, so an unrecognised type is not rejected here. AccountNo and userid are
        /// forwarded with it in declared order.
        /// </summary>
        [WebMethod(Description ="重置商家信息")]
        public string ResetAccountInfo(string username, string password, string userid,string AccountNo,string type)
        {
            return BLL.ResetAccountInfo(username, password, userid, AccountNo, type);
        }

        /// <summary>
        /// Receives ClientNo and CustomerCode plus UserID, and passes all three after the
        /// credentials with no lookups of its own.
        /// </summary>
        [WebMethod(Description ="PC端新建商家后初始化商家多门店信息")]
        public string PC_AddClient_InitStoreInfo(string username, string password,string ClientNo,string CustomerCode,string UserID)
        {
            return BLL.PC_AddClient_InitStoreInfo(username, password, ClientNo, CustomerCode, UserID);
        }

        /// <summary>
        /// OPType is forwarded as text, and no value is rejected here. GoodsName is sent along with
        /// GoodsCode, so the name comes from the caller rather than from any lookup in this layer.
        /// </summary>
        [WebMethod(Description ="销售收藏或删除商家常用货物")]
        public string Post_ClientCommonMod(string username, string password,string GoodsCode,string GoodsName,string StoreNo, string XSUserID,string OPType)
        {
            return BLL.Post_ClientCommonMod(username, password, GoodsCode,GoodsName,StoreNo, XSUserID, OPType);
        }

        /// <summary>
        /// The TC-prefixed filters (TCid, TCBegindate, TCEndDate, TCpx) are plain strings. Dates
        /// are not parsed here, so an invalid date can only fail inside MysqlBLL.
        /// </summary>
        [WebMethod]
        public string Get_WareHouseOrderTicket_List(string username, string password, string userid,string TCid, string TCBegindate, string TCEndDate, string TCpx)
        {
            return BLL.Get_WareHouseOrderTicket_List(username, password, userid, TCid, TCBegindate, TCEndDate, TCpx);
        }

        /// <summary>
        /// Both this endpoint and _NewV2 call the same business method,
        /// MysqlBLL.Get_WareHouseOrderTicket_List_New, which takes one more argument than this
        /// endpoint declares.
        /// </summary>
        [WebMethod]
        public string Get_WareHouseOrderTicket_List_New(string username, string password, string XsUserTrueName, string Area, string ClientNo, string BeginDate, string EndDate
                                                       , string OrderType, int PageRow, int PageSize)
        {
            // This endpoint has no GoodsName parameter, so it passes an empty string in the last
            // slot. The business method then receives the same call V2 makes when its GoodsName is
            // empty.
            return BLL.Get_WareHouseOrderTicket_List_New(username, password, XsUserTrueName, Area, ClientNo, BeginDate, EndDate
                                                           , OrderType, PageRow, PageSize, "");
        }

        /// <summary>
        /// Takes the same filters as the _New endpoint plus GoodsName, which fills the last
        /// argument in place of the fixed empty string.
        /// </summary>
        [WebMethod]
        public string Get_WareHouseOrderTicket_List_NewV2(string username, string password, string XsUserTrueName, string Area, string ClientNo, string BeginDate, string EndDate
                                                     , string OrderType, int PageRow, int PageSize,string GoodsName)
        {
            // For example, GoodsName "" here yields exactly the call the _New endpoint makes. Any
            // other value is passed through unchanged.
            return BLL.Get_WareHouseOrderTicket_List_New(username, password, XsUserTrueName, Area, ClientNo, BeginDate, EndDate
                                                         , OrderType, PageRow, PageSize, GoodsName);
        }

        /// <summary>
        /// Looks up by ticketcode alone; no userid or other user scope is passed.
        /// </summary>
        [WebMethod]
        public string Get_WareHouseOrderTicket_ByTicketCode(string username, string password, string ticketcode)
        {
            return BLL.Get_WareHouseOrderTicket_ByTicketCode(username, password, ticketcode);
        }

        /// <summary>
        /// Uses the same key as Get_WareHouseOrderTicket_ByTicketCode but a different business
        /// method. A client that needs both results makes two calls with the same ticketcode.
        /// </summary>
        [WebMethod]
        public string Get_WareHouseOrderTicketDetail_ByTicketCode(string username, string password, string ticketcode)
        {
            return BLL.Get_WareHouseOrderTicketDetail_ByTicketCode(username, password, ticketcode);
        }

        /// <summary>
        /// state is passed as text, and no transition check happens here. Any rule on moving a
        /// ticket between states lives in MysqlBLL.
        /// </summary>
        [WebMethod]
        public string Post_WareHouseOrderTicket_UpdateState(string username, string password, string ticketcode, string state)
        {
            return BLL.Post_WareHouseOrderTicket_UpdateState(username, password, ticketcode, state);
        }
        /// <summary>
        /// 2022-11-2 之前使用的详情
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ticketcode"></param>
        /// <returns></returns>
        [WebMethod(Description ="2022-11-2之前的订单详情")]
        public string Get_WareHouseOrderTicket_ByTicketCode_ToGetFee(string username, string password, string ticketcode)
        {
            // Keyed only by ticketcode, while Get_WareHouseOrderTicketDetailByTicketCode takes a
            // QueryJson instead. The two reach different business methods and are not
            // interchangeable.
            return BLL.Get_WareHouseOrderTicket_ByTicketCode_ToGetFee(username, password, ticketcode);
        }

        /// <summary>
        /// 销售订单详情----- 
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="QueryJson"></param>
        /// <returns></returns>
        [WebMethod(Description = "2022-11-2之后的订单详情")]
        public string Get_WareHouseOrderTicketDetailByTicketCode(string username, string password, string QueryJson)
        {
            // All lookup values travel inside QueryJson, so adding fields needs no change to this
            // signature. The JSON is not parsed here.
            return BLL.Get_WareHouseOrderTicketDetailByTicketCode(username, password, QueryJson);
        }

        /// <summary>
        /// ticketcode is passed with the category name and userid. Get_GoodsDetail_list, which has
        /// no ticketcode, reaches a different method.
        /// </summary>
        [WebMethod]
        public string Get_GoodsDetail_list_OrderUpdate(string username, string password, string ParentCagegoryName,string ticketcode,string userid)
        {
            return BLL.Get_GoodsDetail_list_OrderUpdate(username, password, ParentCagegoryName, ticketcode, userid);
        }

        /// <summary>
        /// Finds client data by ticketcode alone, so the caller does not need to know the client
        /// number.
        /// </summary>
        [WebMethod]
        public string Get_clientInfo_ByTicketCode(string username, string password, string ticketcode)
        {
            return BLL.Get_clientInfo_ByTicketCode(username, password, ticketcode);
        }

        /// <summary>
        /// 更新单据
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ticketCode"></param>
        /// <param name="des"></param>
        /// <param name="userid"></param>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_UploadOrder_OrderUpdate(string username, string password, string ticketCode,
                                                                   string des, string userid, string json,string TotalServiceCharge)
        {
            // Mirrors Post_UploadOrder but replaces the client and store fields with ticketCode,
            // so the target is identified only by that code. des, userid, json and
            // TotalServiceCharge keep the same relative order as in the upload.
            return BLL.Post_UploadOrder_OrderUpdate(username, password, ticketCode, des, userid, json, TotalServiceCharge);
        }

        /// <summary>
        /// Number is a string, so texts such as "12.5" and "abc" both reach MysqlBLL. No numeric
        /// parsing occurs here.
        /// </summary>
        [WebMethod(Description ="得到配送费")]
        public string Get_ServiceStandardInf_List(string username, string password,string userid,string ClientNo,string Number)
        {
            return BLL.Get_ServiceStandardInf_List(username, password, userid, ClientNo, Number);
        }

        /// <summary>
        /// 得到配送费规则列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="ClientNo"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到配送费规则列表")]
        public string Get_ServiceStandardInf_table(string username, string password, string userid, string ClientNo)
        {
            // Takes the same userid and ClientNo as Get_ServiceStandardInf_List but no Number, and
            // reaches a separate business method.
            return BLL.Get_ServiceStandardInf_table(username, password, userid, ClientNo);
        }

        /// <summary>
        /// 根据USERID得到对应的AREA的集合
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到用户负责的区域集合")]
        public string Get_Area_ByUserid(string username, string password, string userid)
        {
            // userid alone selects the result, and the string is returned without change.
            return BLL.Get_Area_ByUserid(username, password, userid);
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserID"></param>
        /// <param name="UserPwd"></param>
        /// <returns></returns>
        [WebMethod]
        public string UserLoginVis(string username, string password, string UserID, string UserPwd)
        {
            // UserID and UserPwd are a second credential pair, separate from the username and
            // password that every operation takes first. Both pairs reach MysqlBLL.UserLoginVis
            // untouched.
            return BLL.UserLoginVis(username, password, UserID, UserPwd);
        }

        /// <summary>
        /// Looks up by openid alone. An empty openid is passed on like any other value.
        /// </summary>
        [WebMethod]
        public string Get_SysUser_byOpenid(string username, string password,string openid)
        {
            return BLL.Get_SysUser_byOpenid(username, password, openid);
        }

        /// <summary>
        /// Receives openid before userid, the same order in which MysqlBLL.Post_SysUser_BindOpenid
        /// takes them.
        /// </summary>
        [WebMethod]
        public string Post_SysUser_BindOpenid(string username, string password,string openid,string userid)
        {
            return BLL.Post_SysUser_BindOpenid(username, password,openid, userid);
        }

        /// <summary>
        /// Passes Unionid, userid and openid in that order. This endpoint does not compare any of
        /// them with one another.
        /// </summary>
        [WebMethod(Description = " 根据userid绑定unionid 小程序")]
        public string Post_UserBindUnionID(string username, string password,string Unionid, string userid,string openid)
        {
            return BLL.Post_UserBindUnionID(username, password, Unionid, userid, openid);
        }

        /// <summary>
        /// DominName (spelled this way in both signatures) comes last, after the userid and userPwd
        /// pair. The reply string carries whatever the business layer reports about the login.
        /// </summary>
        [WebMethod(Description = "根据账号密码判断是销售还是商家")]
        public string LoginVisAll(string username, string password,string userid,string userPwd,string DominName)
        {
            return BLL.LoginVisAll(username, password, userid, userPwd,DominName);
        }

        /// <summary>
        /// APP登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="userPwd"></param>
        /// <param name="DominName"></param>
        /// <returns></returns>
        [WebMethod(Description = "【APP登录】根据账号密码判断是销售还是商家")]
        public string LoginVisAll_APP(string username, string password, string userid, string userPwd, string DominName)
        {
            // Takes the same five arguments as LoginVisAll but reaches a different business
            // method, so changing one login path leaves the other unaffected.
            return BLL.LoginVisAll_APP(username, password, userid, userPwd, DominName);
        }


        /// <summary>
        /// 根据openid自动登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="openid"></param>
        /// <returns></returns>
        [WebMethod(Description = "根据openid自动登录")]
        public string LoginVisAll_ByOpenid(string username, string password,string openid)
        {
            // openid is the only identifying input; the credential pair is the sole other
            // argument.
            return BLL.LoginVisAll_ByOpenid(username, password, openid);
        }

        /// <summary>
        /// 根据openid修改UnionID
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="openid"></param>
        /// <param name="UnionID"></param>
        /// <returns></returns>
        [WebMethod(Description = "根据openid修改UnionID")]
        public string UpdateUnionidByOpenid(string username, string password, string openid,string UnionID)
        {
            // Keyed by openid, with UnionID as the value passed after it. The argument order
            // openid then UnionID matches the business call.
            return BLL.UpdateUnionidByOpenid(username, password, openid, UnionID);
        }

        /// <summary>
        /// 根据UnionID修改openid
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="openid"></param>
        /// <param name="UnionID"></param>
        /// <returns></returns>
        [WebMethod(Description = "根据UnionID修改openid")]
        public string UpdateOpenidByUnionid(string username, string password, string openid, string UnionID)
        {
            // Has a parameter list identical to UpdateUnionidByOpenid, order included, but reaches
            // a different business method. A caller chooses the behaviour by endpoint, since the
            // parameters cannot tell the two apart.
            return BLL.UpdateOpenidByUnionid(username, password, openid, UnionID);
        }

        /// <summary>
        /// 根据Unionid自动登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="openid"></param>
        /// <returns></returns>
        [WebMethod(Description = "根据Unionid自动登录")]
        public string LoginVisAll_ByUnionid(string username, string password, string openid, string UnionID,string type)
        {
            // Both openid and UnionID are supplied, and type comes last as text. Which identifier
            // the business method relies on is decided in MysqlBLL.
            return BLL.LoginVisAll_ByUnionid(username, password, openid, UnionID,type);
        }

        /// <summary>
        /// 根据Unionid自动登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="openid"></param>
        /// <returns></returns>
        [WebMethod(Description = "根据Unionid自动登录")]
        public string UNI_LoginVisAll_ByUnionid(string username, string password, string openid, string UnionID, string type)
        {
            // Has the same signature as LoginVisAll_ByUnionid but calls the UNI_ business method,
            // so the two endpoints are independent of each other.
            return BLL.UNI_LoginVisAll_ByUnionid(username, password, openid, UnionID, type);
        }

        /// <summary>
        /// 账号密码登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="loginJson"></param>
        /// <returns></returns>
        [WebMethod(Description = "账号密码登录")]
        public string UNI_LoginVisAll(string username, string password, string loginJson)
        {
            // All login fields sit inside loginJson. Unlike LoginVisAll, the signature does not
            // name them, so the expected JSON keys are defined only by MysqlBLL.UNI_LoginVisAll.
            return BLL.UNI_LoginVisAll(username, password, loginJson);
        }



        /// <summary>
        /// 得到菜单
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_menu_byUserID(string username, string password, string userid)
        {
            // Menus are selected by userid only; no company or role argument is passed.
            return BLL.Get_menu_byUserID(username, password, userid);
        }

        /// <summary>
        /// 得到主页菜单列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod(Description ="得到主页菜单列表")]
        public string Get_MobileMenu_ByUserID(string username, string password, string userid)
        {
            // Takes the same userid-only input as Get_menu_byUserID but reaches a separate
            // business method.
            return BLL.Get_MobileMenu_ByUserID(username, password, userid);
        }

        /// <summary>
        /// 用户常用菜单管理
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod(Description = "用户常用菜单管理")]
        public string Post_MobileMenu_UserCommonUse(string username, string password, string userid,string MenuIDList)
        {
            // MenuIDList is one string holding several IDs. Its separator is defined by the
            // business layer, and an empty list is passed on as is.
            return BLL.Post_MobileMenu_UserCommonUse(username, password, userid, MenuIDList);

        }


        /// <summary>
        /// 得到欠款列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="clientNo"></param>
        /// <param name="userid"></param>
        /// <param name="Type"></param>
        /// <param name="CurrentDate"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_charged_byClienNo(string username, string password, string clientNo, string userid, string Type, string CurrentDate, string area)
        {
            // This endpoint has no leaduser parameter, so it fills the last argument with the
            // fixed text "全部". Get_charged_byClienNo_new calls the same business method with the
            // caller's value instead.
            return BLL.Get_charged_byClienNo(username, password, clientNo, userid, Type, CurrentDate, area, "全部");
        }

        /// <summary>
        /// Identical to Get_charged_byClienNo except that leaduser comes from the request. Sending
        /// "全部" here reproduces that endpoint's call exactly.
        /// </summary>
        [WebMethod]
        public string Get_charged_byClienNo_new(string username, string password, string clientNo, string userid, string Type, string CurrentDate, string area,string leaduser)
        {
            return BLL.Get_charged_byClienNo(username, password, clientNo, userid, Type, CurrentDate, area, leaduser);
        }

        /// <summary>
        /// Takes twelve arguments. clientNo, Type, the date range, area, leadUserID, cwqrState and
        /// sortType are text; PageRows and PageSize are integers that ASP.NET must convert before
        /// this body runs.
        /// </summary>
        [WebMethod]
        public string Get_ClientChargeList_New(string username, string password, string clientNo, string Type, string BeginDate, string EndDate, string area, string leadUserID,
            string cwqrState, string sortType, int PageRows,int PageSize)

        {
            // Arguments reach MysqlBLL in declared order. Unlike Get_charged_byClienNo there is no
            // userid, so leadUserID and area are the only person or place filters supplied.
            return BLL.Get_ClientChargeList_New(username, password, clientNo, Type, BeginDate, EndDate, area, leadUserID, cwqrState, sortType, PageRows, PageSize);
        }

        /// <summary>
        /// 根据单号得到详情
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="TicketCode"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_charge_total_detail(string username, string password, string TicketCode)
        {
            // TicketCode is the only key, the same key Get_charge_Detail_detail takes. The two
            // call different business methods.
            return BLL.Get_charge_total_detail(username, password, TicketCode);
        }

        /// <summary>
        /// 根据单号得到详情
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="TicketCode"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_charge_Detail_detail(string username, string password, string TicketCode)
        {
            // Needs the same TicketCode as Get_charge_total_detail, and neither call depends on
            // the other having run first.
            return BLL.Get_charge_Detail_detail(username, password, TicketCode);
        }

        /// <summary>
        /// 销售添加还款信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="TicketCode"></param>
        /// <param name="TrueMoney"></param>
        /// <param name="description"></param>
        /// <param name="Accounttype"></param>
        /// <param name="ClientNO"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_charge_insert(string username, string password, string TicketCode, string TrueMoney, string description, string Accounttype, string ClientNO, string UserID,string yhUserName)
        {
            // TrueMoney is a string, so an amount like "100.50" is not parsed or rounded here.
            // Accounttype and yhUserName are likewise passed as received.
            return BLL.Post_charge_insert(username, password, TicketCode, TrueMoney, description, Accounttype, ClientNO, UserID, yhUserName);
        }

        /// <summary>
        /// 销售添加还款信息[新]
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="TicketCode"></param>
        /// <param name="description"></param>
        /// <param name="ClientNO"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_charge_insertNew(string username, string password, string TicketCode, string description,  string ClientNO, string UserID, string yhUserName,string DetailJson)
        {
            // Drops TrueMoney and Accounttype from the Post_charge_insert signature and adds
            // DetailJson at the end. The other arguments keep their relative order.
            return BLL.Post_charge_insertNew(username, password, TicketCode, description, ClientNO, UserID, yhUserName,DetailJson);
        }


        /// <summary>
        /// 作废还款
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ID"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_charge_Discard(string username, string password, string ID, string userid)
        {
            // Targets one record by ID, with userid passed after it. ID is text and is not
            // validated here.
            return BLL.Post_charge_Discard(username, password, ID, userid);
        }

        /// <summary>
        /// 财务应收账款查询统计
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="CustomerCode"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_charge_SinglePerson(string username, string password, string userid, string CustomerCode, string BeginDate, string EndDate)
        {
            // BeginDate and EndDate stay strings. An empty range is forwarded as empty strings,
            // and how that is treated is up to MysqlBLL.
            return BLL.Get_charge_SinglePerson(username, password, userid, CustomerCode, BeginDate, EndDate);
        }

        /// <summary>
        /// 得到需要确认的地址
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="CgType"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_GoodsAddress_SpeedOfProgress(string username, string password, string userid, string CgType)
        {
            // CgType is text, and the result depends only on userid and CgType among the caller's
            // inputs.
            return BLL.Get_GoodsAddress_SpeedOfProgress(username, password, userid, CgType);
        }

        /// <summary>
        /// 得到需要确认的货物
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="GoodsAddress"></param>
        /// <param name="CgType"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_GoodsAddress(string username,string password,string userid,string GoodsAddress,string CgType)
        {
            // Adds GoodsAddress to the inputs of Get_GoodsAddress_SpeedOfProgress and forwards
            // everything in declared order.
            return BLL.Get_GoodsAddress(username, password, userid,GoodsAddress, CgType);
        }

        /// <summary>
        /// Adds SupplierName as the last argument and reaches a separate business method, so
        /// Get_GoodsAddress keeps its own behaviour.
        /// </summary>
        [WebMethod]
        public string Get_GoodsAddressV2(string username, string password, string userid, string GoodsAddress, string CgType,string SupperName)
        {
            return BLL.Get_GoodsAddressV2(username, password, userid, GoodsAddress, CgType,SupperName);
        }


        /// <summary>
        /// 入库确认
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ID"></param>
        /// <param name="TrueQuantity"></param>
        /// <param name="ConfirmPerson"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_GetGoods_update(string username, string password, string ID, string TrueQuantity, string ConfirmPerson)
        {
            // TrueQuantity is a string, so "3" and "3.0" reach MysqlBLL as different texts.
            // ConfirmPerson is passed as the last argument.
            return BLL.Post_GetGoods_update(username,password,ID,TrueQuantity,ConfirmPerson);
        }

        /// <summary>
        /// 得到需要创建的地址
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_CkConfirmArea(string username,string password,string userid)
        {
            // Only userid narrows the result.
            return BLL.Get_CkConfirmArea(username, password, userid);
        }

        /// <summary>
        /// 得到需要确认的货物
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_CkConfirmGoods(string username, string password, string userid)
        {
            // Takes the same userid-only input as Get_CkConfirmArea but reaches a different
            // business method.
            return BLL.Get_CkConfirmGoods(username, password, userid);
        }

        /// <summary>
        /// 得到需要确认的库存集合
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="ClientArea"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_NeedConfirmCkDetail(string username, string password,string userid,string ClientArea)
        {
            // ClientArea is added to userid, and an empty ClientArea is forwarded unchanged.
            return BLL.Get_NeedConfirmCkDetail(username, password, userid, ClientArea);
        }


        /// <summary>
        /// 提交核对信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ID"></param>
        /// <param name="TrueQuantity"></param>
        /// <param name="ConfirmPerson"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_NeedConfirmCk_Update(string username, string password, string ID, string TrueQuantity, string ConfirmPerson)
        {
            // Has the same three trailing arguments (ID, TrueQuantity, ConfirmPerson) as
            // Post_GetGoods_update but reaches a different business method. The two share a
            // request shape but no logic at this layer.
            return BLL.Post_NeedConfirmCk_Update(username, password, ID, TrueQuantity, ConfirmPerson);
        }

        /// <summary>
        /// 得到需要确认的货物
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="QueryJson"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_HkConfirmList(string username, string password, string QueryJson)
        {
            // QueryJson holds every filter. In this part of the service it is the only confirm
            // list that takes JSON instead of userid.
            return BLL.Get_HkConfirmList(username, password, QueryJson);
        }


        /// <summary>
        /// Has the same ID, TrueQuantity and ConfirmPerson shape as Post_NeedConfirmCk_Update, and
        /// the values are handed on unchanged.
        /// </summary>
        [WebMethod]
        public string Post_NeedHkConfirm_Update(string username, string password, string ID, string TrueQuantity, string ConfirmPerson)
        {
            return BLL.Post_NeedHkConfirm_Update(username, password, ID, TrueQuantity, ConfirmPerson);
        }

        /// <summary>
        /// HKJson carries the whole record. No argument here tells an add from an update, so that
        /// choice is made only inside MysqlBLL.Post_HKAddOrUpdate.
        /// </summary>
        [WebMethod]
        public string Post_HKAddOrUpdate(string username, string password, string HKJson)
        {
            return BLL.Post_HKAddOrUpdate(username, password, HKJson);
        }
        
        /// <summary>
        /// 得到需要核对的发车百分比和【弃用】
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_CkCarClientList(string username,string password,string userid)
        {
            // userid is the only filter besides the credentials.
            return BLL.Get_CkCarClientList(username, password, userid);
        }

        /// <summary>
        /// 得到核对列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_CkCarVerify_YesOrNo(string username, string password, string userid, string type)
        {
            // type is text and is not checked here; userid and type reach the business method in
            // that order.
            return BLL.Get_CkCarVerify_YesOrNo(username, password, userid, type);
        }

        /// <summary>
        /// 得到核对列表[2023升级多级查询]
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod]
        public string UNI_Get_CkCarVerify(string username, string password, string json)
        {
            // Carrying filters in JSON lets callers send more criteria than the userid and type of
            // Get_CkCarVerify_YesOrNo without changing this signature.
            return BLL.UNI_Get_CkCarVerify(username, password, json);
        }


        /// <summary>
        /// type, Userid, ID and number are all strings. number is not parsed, so "" and "5" are
        /// forwarded alike.
        /// </summary>
        [WebMethod]
        public string Post_CkCarVerify_Update(string username, string password, string type, string Userid, string ID,string number)
        {
            return BLL.Post_CkCarVerify_Update(username, password, type, Userid, ID,number);
        }

        /// <summary>
        /// 配送主页列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_Purchase_List_NotConfirm(string username,string password,string userid,string type,string suppliername)
        {
            // suppliername is added after userid and type and is sent exactly as typed, with no
            // trimming or case change here.
            return BLL.Get_Purchase_List_NotConfirm(username, password, userid, type, suppliername);
        }

        /// <summary>
        /// 采购员提示工作内容
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [WebMethod]
        public string GetPeiSong_ByPuchase(string username, string password,int ID)
        {
            // ID is an int here, unlike most ID parameters in this service, so ASP.NET rejects a
            // non-numeric value before the body runs.
            return BLL.GetPeiSong_ByPuchase(username, password,ID);
        }

        /// <summary>
        /// 得到供应商信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_Supplier_List(string username,string password,string userid)
        {
            // Supplier data is selected by userid only.
            return BLL.Get_Supplier_List(username, password, userid);
        }

        /// <summary>
        /// 得到供应商地址
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_Supplier_Address(string username, string password, string userid)
        {
            // Takes the same userid-only input as Get_Supplier_List but reaches a separate
            // business method.
            return BLL.Get_Supplier_Address(username, password, userid);
        }

        /// <summary>
        /// 得到字典集进行筛选
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_Dictconent(string username, string password, string userid)
        {
            // Only userid is passed, and the reply is returned unchanged.
            return BLL.Get_Dictconent(username, password, userid);
        }

        /// <summary>
        /// 根据ID得到单据里面的明细
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_PurchaseDetail_ById(string username, string password, string ID)
        {
            // ID stays a string here even though GetPeiSong_ByPuchase takes an int ID, so callers
            // send each form as its endpoint expects.
            return BLL.Get_PurchaseDetail_ById(username, password, ID);
        }

        /// <summary>
        /// 新建或者修改【主要用于 采购单增加明细】
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="jsondata"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_PurchaseDetail_UpdateOrInsert(string username, string password, string jsondata)
        {
            // jsondata is the whole payload, and nothing here tells an insert from an update.
            return BLL.Post_PurchaseDetail_UpdateOrInsert(username, password, jsondata);
        }

        /// <summary>
        /// 根据ID删除对应的明细
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_PurchaseDetail_DeleteById(string username, string password, string ID,string TicketCode,string Quantity)
        {
            // ID, TicketCode and Quantity are passed together. None is checked here for
            // consistency with the others.
            return BLL.Post_PurchaseDetail_DeleteById(username, password, ID, TicketCode, Quantity);
        }

        /// <summary>
        /// 得到未分配地址的单子
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_PurchaseList_NoSupplier(string username, string password, string userid)
        {
            // Takes only userid.
            return BLL.Get_PurchaseList_NoSupplier(username, password, userid);
        }

        /// <summary>s
        /// 采购员填写供应商信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="json"></param>
        /// <param name="SupplierName"></param>
        /// <param name="SupplierCode"></param>
        /// <param name="GoodsAddress"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_PurchaseWorkListUpload(string username, string password, string json, string SupplierName, string SupplierCode, string GoodsAddress, string userid)
        {
            // json plus SupplierName, SupplierCode and GoodsAddress are forwarded in declared
            // order. The supplier fields are not looked up or verified here.
            return BLL.Post_PurchaseWorkListUpload(username, password, json, SupplierName, SupplierCode, GoodsAddress, userid);
        }

        /// <summary>
        /// 【弃用】得到当前采购员的工作进度
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_PurchaseWorker_Speed(string username, string password, string userid)
        {
            // Only userid is supplied.
            return BLL.Get_PurchaseWorker_Speed(username, password, userid);
        }

        /// <summary>
        /// 执行上传操作
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="useridname"></param>
        /// <param name="price"></param>
        /// <param name="quantify"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_PurchaseSingle_Upload(string username, string password, string userid, string useridname, string price, string quantify, string ID)
        {
            // price and quantify are strings, so for example "12.5" and "3" reach MysqlBLL as
            // text. useridname is passed right after userid.
            return BLL.Post_PurchaseSingle_Upload(username, password, userid, useridname, price, quantify, ID);
        }

        /// <summary>
        /// 采购员批量填写价格
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="useridname"></param>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod]
        public string PostPurchaseBathUploadV2(string username, string password, string userid, string useridname, string json)
        {
            // Every line travels inside json, while userid and useridname are passed once for the
            // whole payload.
            return BLL.PostPurchaseBathUploadV2(username, password, userid, useridname, json);
        }

        /// <summary>
        /// 采购员单据退回操作
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ID"></param>
        /// <param name="userid"></param>
        /// <param name="useridname"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_ReturnWork(string username, string password, string ID, string userid, string useridname)
        {
            // ID names the record, and userid and useridname follow it in the business call.
            return BLL.Post_ReturnWork(username, password, ID, userid, useridname);
        }


        /// <summary>
        /// 单数据修改采购员
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ID"></param>
        /// <param name="OlduserName"></param>
        /// <param name="NewUserName"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_UpdtePurchaseer(string username,string password,string ID, string OldUserid, string OlduserName,string NewUserid, string NewUserName)
        {
            // Both the old and the new person are sent as id-and-name pairs, so the business layer
            // receives the names without any lookup here.
            return BLL.Post_UpdtePurchaseer(username, password, ID, OldUserid, OlduserName, NewUserid, NewUserName);
        }

        /// <summary>
        /// Userid is capitalised differently from most methods in this class. Callers must send
        /// that exact element name.
        /// </summary>
        [WebMethod]
        public string Get_Purchaseer(string username,string password,string Userid)
        {
            return BLL.Get_Purchaseer(username, password, Userid);
        }

        /// <summary>
        /// 得到当天会产生订单的商家
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_CurrentDayClientName(string username, string password, string userid)
        {
            // Only userid is passed.
            return BLL.Get_CurrentDayClientName(username, password, userid);
        }

        /// <summary>
        /// 得到当天会产生订单的商家[用于地图]
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_CurrentDayClientNameToMap(string username, string password, string userid)
        {
            // Takes the same input as Get_CurrentDayClientName but reaches a separate business
            // method.
            return BLL.Get_CurrentDayClientNameToMap(username, password, userid);
        }

        /// <summary>
        /// 得到退货列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="ver"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_ReturnGoods_ByUserid(string username, string password, string userid,string ver)
        {
            // ver is forwarded as text alongside userid, and no value is checked here.
            return BLL.Get_ReturnGoods_ByUserid(username, password, userid, ver);
        }
        /// <summary>
        /// 得到退货详情
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ticketcode"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_ReturnGoodsDetail_ByTicketCode(string username, string password, string ticketcode,string userid)
        {
            // ticketcode comes before userid, matching the business call's order.
            return BLL.Get_ReturnGoodsDetail_ByTicketCode(username,password, ticketcode,userid);
        }

        /// <summary>
        /// 返回去的优惠线
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ticketcode"></param>
        /// <returns></returns>
        [WebMethod(Description = "根据配送单号得到订单的优惠金额")]
        public string Get_ReturnGoodsDetail_yh(string username, string password, string ticketcode)
        {
            // Keyed by ticketcode alone, with no user scope.
            return BLL.Get_ReturnGoodsDetail_yh(username, password, ticketcode);
        }


        /// <summary>
        /// 配送确认
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ticketcode"></param>
        /// <param name="note"></param>
        /// <param name="jsondata"></param>
        /// <param name="userid"></param>
        /// <param name="useridname"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_PeiSongQueRen_upload(string username, string password, string ticketcode, string note, string jsondata, string userid, string useridname,string ServerCharge)
        {
            // ServerCharge arrives as text after userid and useridname. jsondata holds the line
            // data and is passed unparsed.
            return BLL.Post_PeiSongQueRen_upload(username, password, ticketcode, note, jsondata, userid, useridname, ServerCharge);
        }

        /// <summary>
        /// Lists tickets for userid only.
        /// </summary>
        [WebMethod]
        public string GetNeedPrintTicket(string username, string password, string userid)
        {
            return BLL.GetNeedPrintTicket(username, password, userid);
        }

        /// <summary>
        /// ClientNo is added to the userid query and forwarded unchanged.
        /// </summary>
        [WebMethod]
        public string GetNeedPrintGoods(string username, string password, string userid,string ClientNo)
        {
            return BLL.GetNeedPrintGoods(username, password, userid,ClientNo);
        }

        /// <summary>
        /// serviceId, name, clientNo and TicketCode are forwarded for userid, and none is validated
        /// here.
        /// </summary>
        [WebMethod]
        public string UserConnectPrint_Insert(string username, string password, string userid,string serviceId,string name,string clientNo,string TicketCode)
        {
            return BLL.UserConnectPrint_Insert(username, password, userid, serviceId, name, clientNo, TicketCode);
        }

        /// <summary>
        /// Only userid is supplied, the same value UserConnectPrint_Insert receives.
        /// </summary>
        [WebMethod]
        public string UserConnectPrint_Return(string username, string password, string userid)
        {
            return BLL.UserConnectPrint_Return(username, password, userid);
        }

        /// <summary>
        /// Needs both ClientNo and TicketCode along with userid.
        /// </summary>
        [WebMethod]
        public string Print_GetCustomerInfo(string username, string password, string userid, string ClientNo, string TicketCode)
        {
            return BLL.Print_GetCustomerInfo(username, password, userid, ClientNo, TicketCode);
        }

        /// <summary>
        /// Num is an int converted by ASP.NET before the call. ClientNo, ClientName, ClientArea,
        /// userid and useridname are passed exactly as given.
        /// </summary>
        [WebMethod]

        /// <summary>
        /// 打印次数统计更新
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ClientNo"></param>
        /// <param name="ClientName"></param>
        /// <param name="ClientArea"></param>
        /// <param name="Num"></param>
        /// <param name="userid"></param>
        /// <param name="useridname"></param>
        /// <returns></returns>
        public string Post_TiketCodeRankInfo_insertOrupdate(string username, string password, string ClientNo, string ClientName, string ClientArea, int Num, string userid, string useridname)
        {
            return BLL.Post_TiketCodeRankInfo_insertOrupdate(username, password, ClientNo, ClientName, ClientArea, Num, userid, useridname);
        }

        /// <summary>
        /// goodsCode plus userid select the image list.
        /// </summary>
        [WebMethod]

        public string Get_GoodsImgList(string username,string password,string goodsCode,string userid)
        {
            return BLL.Get_GoodsImgList(username, password, goodsCode, userid);
        }

        /// <summary>
        /// Takes the same inputs as Get_GoodsImgList but reaches a different business method.
        /// </summary>
        [WebMethod]
        public string Get_GoodsIntroduce(string username, string password, string goodsCode, string userid)
        {
            return BLL.Get_GoodsIntroduce(username, password, goodsCode, userid);
        }

        /// <summary>
        /// 得到图片备份
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_GoodsAllPicture(string username, string password,string userid)
        {
            // Only userid is passed.
            return BLL.Get_GoodsAllPicture(username, password, userid);
        }

        /// <summary>
        /// 修改图片数量
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_UpdatePictureNum(string username,string password,string json)
        {
            // json carries every count to change, and no count is checked here.
            return BLL.Post_UpdatePictureNum(username, password, json);
        }


        /// <summary>
        /// 用户想法和建议
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserType"></param>
        /// <param name="Userid"></param>
        /// <param name="UseridName"></param>
        /// <param name="LikeType"></param>
        /// <param name="UserLike"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_UserLikeTable_Modifity(string username, string password, string UserType, string Userid, string UseridName, string LikeType, string UserLike)
        {
            // UserType, LikeType and UserLike are free text and reach MysqlBLL unchanged, along
            // with Userid and UseridName.
            return BLL.Post_UserLikeTable_Modifity(username, password, UserType,Userid, UseridName, LikeType, UserLike);
        }

        /// <summary>
        /// Reads with UserType, Userid and LikeType, three of the keys Post_UserLikeTable_Modifity
        /// also takes.
        /// </summary>
        [WebMethod]
        public string Get_UserLikeTable(string username, string password, string UserType, string Userid,string LikeType)
        {
            return BLL.Get_UserLikeTable(username, password, UserType, Userid,LikeType);
        }

        /// <summary>
        /// 支付成功后修改数据
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="PayTransaction_id"></param>
        /// <param name="PayMoney"></param>
        /// <param name="PayTime"></param>
        /// <param name="PayAttach"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_WareHouseOrderTicket_PayUpdate(string username, string password, string PayTransaction_id, decimal PayMoney, string PayTime, string PayAttach,string Paytrade_no)
        {
            // PayMoney is decimal, so ASP.NET converts it before this body runs, and a value that
            // does not convert fails the request there. PayTime and the identifiers stay strings
            // and are not parsed.
            return BLL.Post_WareHouseOrderTicket_PayUpdate(username, password, PayTransaction_id, PayMoney, PayTime, PayAttach, Paytrade_no);
        }

        /// <summary>
        /// 返回主动查询得到的信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="state"></param>
        /// <param name="orderTicket"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_WareHouseOrderTicket_PayStateUpdate(string username, string password, string state, string orderTicket)
        {
            // state and orderTicket are passed in that order. state is text and is not checked
            // against any list here.
            return BLL.Post_WareHouseOrderTicket_PayStateUpdate(username, password, state, orderTicket);
        }

        /// <summary>
        /// Looks up by PayTransaction_id only.
        /// </summary>
        [WebMethod(Description = "根据支付订单号得到相关信息")]
        public string Get_WareHouseOrderTicket_ByPayTransaction_id(string username, string password, string PayTransaction_id)
        {
            return BLL.Get_WareHouseOrderTicket_ByPayTransaction_id(username, password, PayTransaction_id);
        }

        /// <summary>
        /// 商家申请信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Type"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家申请信息查询")]
        public string Get_ClientApply(string username, string password, string Type,string userid)
        {
            // Type precedes userid in both this signature and the business call.
            return BLL.Get_ClientApply(username,password, Type,userid);
        }

        /// <summary>
        /// 商家申请查询
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家申请信息查询V2")]
        public string Get_ClientApplyV2(string username,string password,string json)
        {
            // All filters move into json, replacing the Type and userid of Get_ClientApply.
            return BLL.Get_ClientApplyV2(username,password, json);
        }

        /// <summary>
        /// CheckState and CheckNote are free text, and ID is a string that is not validated here.
        /// </summary>
        [WebMethod(Description = "商家审核提交")]
        public string Post_ClientTable_Update(string username, string password,string ID,string CheckState,string userid,string CheckNote)
        {
            return BLL.Post_ClientTable_Update(username, password,ID,CheckState,userid,CheckNote);
        }

        /// <summary>
        /// 获取手机banner图
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod(Description ="获取手机banner图")]
        public string Get_PhoneHomeBanner(string username, string password,string userid)
        {
            // Only userid is supplied.
            return BLL.Get_PhoneHomeBanner(username, password, userid);
        }

        /// <summary>
        /// 货物销售统计
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Userid"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="days"></param>
        /// <param name="CategoryName"></param>
        /// <returns></returns>
        [WebMethod(Description = "货物销售统计")]
        public string Get_GoodsSale_Statistics(string username, string password, string Userid, string BeginDate, string EndDate,string days,string CategoryName,string area)
        {
            // days is a string passed next to BeginDate and EndDate. All three are forwarded, so
            // no precedence between them is decided here.
            return BLL.Get_GoodsSale_Statistics(username, password, Userid, BeginDate, EndDate, days, CategoryName, area);
        }

        /// <summary>
        /// 商家活跃状态
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Type"></param>
        /// <param name="ClientName"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家活跃统计2022-3-30 之前，主要用于公众号")]
        public string Get_Client_IsActive(string username, string password, string Type, string XsUserid, string XsUserName, string Area, string ClientName, string Sort,string ClientState,int skipsize,int pagessize)
        {
            // This endpoint has no days parameter, so the fixed text "不指定" fills that slot.
            // Get_Client_IsActive_new sends the caller's days instead, and sending "不指定" there
            // gives the same call as this one.
            return BLL.Get_Client_IsActive(username, password, Type, XsUserid, XsUserName, Area, ClientName, Sort, ClientState, skipsize, pagessize,"不指定");
        }

        /// <summary>
        /// 商家活跃状态
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Type"></param>
        /// <param name="ClientName"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家活跃统计2022-3-30 之后，主要用于小程序")]
        public string Get_Client_IsActive_new(string username, string password, string Type, string XsUserid, string XsUserName, string Area, string ClientName, string Sort, string ClientState, int skipsize, int pagessize,string days)
        {
            // skipsize and pagessize are ints converted before the body runs. days is the only
            // argument not shared with Get_Client_IsActive.
            return BLL.Get_Client_IsActive(username, password, Type, XsUserid, XsUserName, Area, ClientName, Sort, ClientState, skipsize, pagessize,days);
        }

        /// <summary>
        /// 回访记录插入
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="JsonModel"></param>
        /// <returns></returns>
        [WebMethod(Description ="回访记录插入")]
        public string Post_ClientVisitBySalesPerson_Insert(string username, string password, string JsonModel)
        {
            // JsonModel is the whole record, and nothing here parses it.
            return BLL.Post_ClientVisitBySalesPerson_Insert(username, password, JsonModel);
        }

        /// <summary>
        /// 历史记录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ClientNo"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        [WebMethod(Description ="客户活跃下的历史记录拜访卡片")]
        public string Get_ClientInfo_Visit(string username,string password,string ClientNo,string Type)
        {
            // ClientNo and Type are the only selectors.
            return BLL.Get_ClientInfo_Visit(username, password, ClientNo, Type);
        }

        /// <summary>
        /// 得到销售回访统计
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        [WebMethod(Description ="得到销售回访统计")]
        public string Get_SalesReturnVisitStatisticsPro(string username,string password,string userid,string BeginDate,string EndDate)
        {
            // Takes the date range as strings plus userid; no date is parsed here.
            return BLL.Get_SalesReturnVisitStatisticsPro(username, password, userid, BeginDate, EndDate);
        }

        /// <summary>
        /// 得到销售拜访详情
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到销售拜访详情")]
        public string Get_VisistRecord_Detail(string username,string password,string userid,string BeginDate,string EndDate)
        {
            // Takes the same arguments as Get_SalesReturnVisitStatisticsPro, in the same order,
            // but reaches a different business method.
            return BLL.Get_VisistRecord_Detail(username, password, userid, BeginDate, EndDate);
        }

        /// <summary>
        /// 地图标注
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="QueryJson"></param>
        /// <returns></returns>
        [WebMethod(Description ="地图标注")]
        public string Get_MapSignSourceData(string username, string password,string QueryJson)
        {
            // All filters travel in QueryJson.
            return BLL.Get_MapSignSourceData(username, password, QueryJson);
        }

        /// <summary>
        /// 得到入库单模板
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_InTrueTicketDetail(string username, string password, string userid)
        {
            // Only userid is supplied.
            return BLL.Get_InTrueTicketDetail(username, password, userid);
        }

        /// <summary>
        /// 得到产地下拉框
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_Goods_DictContent(string username, string password, string userid)
        {
            // Only userid is supplied; the reply is returned unchanged.
            return BLL.Get_Goods_DictContent(username, password, userid);
        }

        /// <summary>
        /// 入库管理插入
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="totaljson"></param>
        /// <param name="detailjson"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_WarehouseInTrueTicket_Insert(string username, string password, string userid, string totaljson, string detailjson)
        {
            // The ticket is split into totaljson and detailjson, and both reach the business
            // method in one call. No consistency between them is checked here.
            return BLL.Post_WarehouseInTrueTicket_Insert(username, password, userid, totaljson, detailjson);
        }

        /// <summary>
        /// 得到入库单列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="TCpx"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_WarehouseInTrueTicket_List(string username, string password, string userid, string beginDate, string endDate, string TCpx)
        {
            // beginDate, endDate and TCpx are text, and no date parsing happens at this layer.
            return BLL.Get_WarehouseInTrueTicket_List(username, password, userid, beginDate, endDate, TCpx);
        }

        /// <summary>
        /// 入库单详情
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ticketcode"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_WarehouseInTrueTicket_ByTicketCode(string username, string password, string ticketcode)
        {
            // Keyed only by ticketcode.
            return BLL.Get_WarehouseInTrueTicket_ByTicketCode(username, password, ticketcode);
        }

        /// <summary>
        /// 得到入库单的详情
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ticketcode"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_WarehouseInTrueTicketDetail_ByTicketCode(string username, string password, string ticketcode)
        {
            // Uses the same ticketcode key as Get_WarehouseInTrueTicket_ByTicketCode but reaches a
            // different business method.
            return BLL.Get_WarehouseInTrueTicketDetail_ByTicketCode(username, password, ticketcode);
        }

        /// <summary>
        /// 修改入库单状态
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ticketcode"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_WarehouseInTrueTicket_UpdateState(string username, string password, string ticketcode, string state)
        {
            // state is text, and no transition check is made here.
            return BLL.Post_WarehouseInTrueTicket_UpdateState(username, password, ticketcode, state);
        }

        /// <summary>
        /// 得到出库单模板
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_OutTrueTicketDetail(string username, string password, string userid)
        {
            // Only userid is passed.
            return BLL.Get_OutTrueTicketDetail(username, password, userid);
        }

        /// <summary>
        /// 出库单的提交
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="totaljson"></param>
        /// <param name="detailjson"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_WarehouseOutTrueTicket_Insert(string username, string password, string userid, string totaljson, string detailjson)
        {
            // Has the same userid, totaljson and detailjson shape as
            // Post_WarehouseInTrueTicket_Insert, in the same order.
            return BLL.Post_WarehouseOutTrueTicket_Insert(username, password, userid, totaljson, detailjson);
        }

        /// <summary>
        /// 得到出库单列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="TCpx"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_WarehouseOutTrueTicket_List(string username, string password, string userid, string beginDate, string endDate, string TCpx)
        {
            // Has the same argument shape as Get_WarehouseInTrueTicket_List: userid, date range
            // and TCpx.
            return BLL.Get_WarehouseOutTrueTicket_List(username, password, userid, beginDate, endDate, TCpx);
        }

        /// <summary>
        /// 出库单详情
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ticketcode"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_WarehouseOutTrueTicket_ByTicketCode(string username, string password, string ticketcode)
        {
            // Keyed only by ticketcode.
            return BLL.Get_WarehouseOutTrueTicket_ByTicketCode(username, password, ticketcode);
        }

        /// <summary>
        /// 得到出库详情
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ticketcode"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_WarehouseOutTrueTicketDetail_ByTicketCode(string username, string password, string ticketcode)
        {
            // Uses the same key as Get_WarehouseOutTrueTicket_ByTicketCode but reaches a different
            // business method.
            return BLL.Get_WarehouseOutTrueTicketDetail_ByTicketCode(username, password, ticketcode);
        }


        /// <summary>
        /// 修改出库单状态
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ticketcode"></param>
        /// <param name="userid"></param>
        /// <param name="Auditor1Result"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_WareHouseOutTrueTicket_UpdateState(string username, string password, string ticketcode, string userid, string Auditor1Result)
        {
            // Auditor1Result is text and travels with ticketcode and userid. Unlike the in-ticket
            // state change, this one also carries userid.
            return BLL.Post_WareHouseOutTrueTicket_UpdateState(username, password, ticketcode, userid, Auditor1Result);
        }

        /// <summary>
        ///库存查询
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_InventoryView_Query_xcx(string username, string password, string json)
        {
            // json carries all query fields.
            return BLL.Get_InventoryView_Query_xcx(username, password, json);
        }

        /// <summary>
        /// Keyed by ticketcode only.
        /// </summary>
        [WebMethod]
        public string Get_InTrueTicket_OrderUpdate(string username,string password, string ticketcode)
        {
            return BLL.Get_InTrueTicket_OrderUpdate(username, password, ticketcode);
        }

        /// <summary>
        /// Takes the same ticketcode as Get_InTrueTicket_OrderUpdate but reaches a different
        /// business method.
        /// </summary>
        [WebMethod]
        public string Get_InTrueTicketDetail_OrderUpdate(string username, string password, string ticketcode)
        {
            return BLL.Get_InTrueTicketDetail_OrderUpdate(username, password, ticketcode);
        }

        /// <summary>
        /// 入库管理插入 [订单类型修改]
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="totaljson"></param>
        /// <param name="detailjson"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_WarehouseInTrueTicket_OrderUpdate(string username, string password, string userid,string type,string ticketcode, string totaljson, string detailjson)
        {
            // type and ticketcode sit between userid and the two JSON payloads. The out-ticket
            // update has no type argument.
            return BLL.Post_WarehouseInTrueTicket_OrderUpdate(username, password, userid, type, ticketcode, totaljson, detailjson);
        }

        /// <summary>
        /// Keyed by ticketcode only.
        /// </summary>
        [WebMethod]
        public string Get_OutTrueTicket_OrderUpdate(string username,string password,string ticketcode)
        {
            return BLL.Get_OutTrueTicket_OrderUpdate(username, password, ticketcode);
        }

        /// <summary>
        /// Takes the same key as Get_OutTrueTicket_OrderUpdate but reaches a different business
        /// method.
        /// </summary>
        [WebMethod]
        public string Get_OutTrueTicketDetail_OrderUpdate(string username, string password, string ticketcode)
        {
            return BLL.Get_OutTrueTicketDetail_OrderUpdate(username, password, ticketcode);
        }

        /// <summary>
        /// Takes userid, ticketcode and the two JSON payloads, without the type that the in-ticket
        /// update takes.
        /// </summary>
        [WebMethod]
        public string Post_WarehouseOutTrueTicket_OrderUpdate(string username, string password, string userid,
            string ticketcode, string totaljson, string detailjson)
        {
            return BLL.Post_WarehouseOutTrueTicket_OrderUpdate(username, password, userid,  ticketcode, totaljson, detailjson);
        }

        /// <summary>
        /// 采购单自动处理成入库单
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserID"></param>
        /// <param name="TrueName"></param>
        /// <param name="TikcetList"></param>
        [WebMethod(Description = "采购单自动处理成入库单")]
        public string PurchaseTicketAutoHandleToInTicket(string username, string password, string UserID, string TrueName, string TikcetList)
        {
            // TikcetList (spelled this way) holds the ticket codes in one string, and UserID and
            // TrueName are passed with it.
            return BLL.PurchaseTicketAutoHandleToInTicket(username, password, UserID, TrueName,TikcetList);
        }

        /// <summary>
        /// 配送单自动处理成出库单
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserID"></param>
        /// <param name="TrueName"></param>
        /// <param name="TikcetList"></param>
        [WebMethod(Description = "配送单自动处理成出库单")]
        public string PsTicketAutoHandleToOutTicket(string username, string password, string UserID, string TrueName, string TikcetList)
        {
            // Has the same argument shape as PurchaseTicketAutoHandleToInTicket but reaches a
            // different business method.
            return BLL.PsTicketAutoHandleToOutTicket(username, password, UserID, TrueName,TikcetList);
        }


        /// <summary>
        /// 得到需要处理的打印单
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [WebMethod]
        public string Get_PrintOrder_List(string username, string password, string userid, string type)
        {
            // type is text and is passed after userid.
            return BLL.Get_PrintOrder_List(username, password, userid, type);
        }

        /// <summary>
        /// 单据预览
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="ticketCode"></param>
        [WebMethod]
        public string Post_PsPrintOrder_Insert_Single(string username, string password, string userid, string ticketCode)
        {
            // Takes a single ticketCode; Post_PsPrintOrder_Insert takes a list string instead.
            return BLL.Post_PsPrintOrder_Insert_Single(username, password, userid, ticketCode);
        }

        /// <summary>
        /// 批量添加到列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        [WebMethod]
        public string Post_PsPrintOrder_Insert(string username, string password, string userid, string ticketCodeList)
        {
            // ticketCodeList is one string, and how codes are separated inside it is defined by
            // MysqlBLL.
            return BLL.Post_PsPrintOrder_Insert(username, password, userid, ticketCodeList);
        }

        /// <summary>
        /// 采购预览
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [WebMethod(Description = "采购预览")]
        public string Get_PurchasePreview(string username, string password, string userid, string type)
        {
            // type is forwarded as text after userid.
            return BLL.Get_PurchasePreview(username, password, userid, type);
        }

        /// <summary>
        /// 模板消息推送
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="CustomerCode"></param>
        /// <param name="MouldName"></param>
        /// <returns></returns>
        [WebMethod(Description = "模板消息推送")]
        public string Wx_GetMouldValue(string username, string password, string userid, string CustomerCode, string MouldName)
        {
            // CustomerCode and MouldName are passed with userid, and the reply is returned as the
            // business layer formats it.
            return BLL.Wx_GetMouldValue(username, password, userid, CustomerCode, MouldName);
        }

        /// <summary>
        /// 推送插入
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="JsonData"></param>
        /// <returns></returns>
        [WebMethod(Description ="推送结果插入")]
        public string Wx_MsgPush_Insert(string username, string password, string JsonData)
        {
            // JsonData is the whole record.
            return BLL.Wx_MsgPush_Insert(username, password, JsonData);
        }

        /// <summary>
        /// 1、线下验收完货物后的货物到仓通知
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="GoodsCode"></param>
        /// <returns></returns>
        [WebMethod(Description = "货物到仓通知")]
        public string Wx_SendMsgWx_AfterGoodsUp(string username,string password,string GoodsCode)
        {
            // One of the operations that use WBLL rather than BLL. GoodsCode is the only input
            // besides the credentials.
            return WBLL.SendMsgWx_AfterGoodsUp(username, password, GoodsCode);
        }


        /// <summary>
        /// 商家申请
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="jsonData"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家废弃申请")]
        public string ClientFq_Apply(string username, string password,string jsonData)
        {
            // jsonData carries the whole request, unparsed here.
            return BLL.ClientFq_Apply(username, password, jsonData);
        }

        /// <summary>
        /// 商家废弃处理结果提交
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="jsonData"></param>
        /// <returns></returns>
        [WebMethod(Description ="商家废弃处理结果提交")]
        public string ClientFq_Hand(string username, string password, string jsonData)
        {
            // Also takes a single jsonData, but reaches a different business method than
            // ClientFq_Apply.
            return BLL.ClientFq_Hand(username, password, jsonData);
        }

        /// <summary>
        /// 得到商家的废弃申请
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="CustomerCode"></param>
        /// <returns></returns>
        [WebMethod(Description ="商家的申请列表")]
        public string ClientFq_Get(string username, string password,string CustomerCode,string StrWhere)
        {
            // StrWhere is handed on verbatim with CustomerCode, and how it is applied is decided
            // in MysqlBLL.
            return BLL.ClientFq_Get(username, password, CustomerCode, StrWhere);
        }

        /// <summary>
        /// 新品的申请列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="CustomerCode"></param>
        /// <param name="StrWhere"></param>
        /// <returns></returns>
        [WebMethod(Description = "新品需求列表")]
        public string ClientNewGoodsApply_Get(string username, string password, string CustomerCode, string StrWhere)
        {
            // Takes the same CustomerCode and StrWhere shape as ClientFq_Get but reaches a
            // different business method.
            return BLL.ClientNewGoodsApply_Get(username, password, CustomerCode, StrWhere);
        }

        /// <summary>
        /// 客户处理意见提交
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="jsondata"></param>
        /// <returns></returns>
        [WebMethod(Description ="新品处理提交")]
        public string ClientNewGoodsApplyDetail_Upload(string username, string password, string jsondata)
        {
            // jsondata is forwarded unparsed.
            return BLL.ClientNewGoodsApplyDetail_Upload(username, password, jsondata);
        }

        /// <summary>
        /// 供应商账户添加
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="JsonData"></param>
        /// <returns></returns>
        [WebMethod(Description = "供应商信息提交")]
        public string Supplier_Upload(string username, string password, string JsonData)
        {
            // JsonData carries the whole record.
            return BLL.Supplier_Upload(username, password, JsonData);
        }

        /// <summary>
        /// 得到供应商列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="CustomerCode"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到供应商列表")]
        public string Supplier_Get(string username, string password, string CustomerCode,string ID)
        {
            // ID is passed after CustomerCode, and an empty ID is forwarded as is.
            return BLL.Supplier_Get(username, password, CustomerCode,ID);
        }

        /// <summary>
        /// 得到行情价格
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="CustomerCode"></param>
        /// <param name="GoodsCode"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到竞争者价格")]
        public string Get_GoodsCompetitor_Query(string username, string password, string CustomerCode, string GoodsCode)
        {
            // CustomerCode and GoodsCode select the result.
            return BLL.Get_GoodsCompetitor_Query(username, password, CustomerCode, GoodsCode);
        }

        /// <summary>
        /// 行情价格插入
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="JsonData"></param>
        /// <returns></returns>
        [WebMethod(Description = "竞争者价格提交")]
        public string Post_GoodsCompetitor_Insert(string username, string password, string JsonData)
        {
            // JsonData is forwarded unparsed.
            return BLL.Post_GoodsCompetitor_Insert(username, password, JsonData);
        }

        /// <summary>
        /// 货物新品插入
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="JsonData"></param>
        /// <returns></returns>
        [WebMethod(Description ="货物新品提交")]
        public string Post_NewGoodsAdd_Insert(string username, string password, string JsonData)
        {
            // JsonData is forwarded unparsed.
            return BLL.Post_NewGoodsAdd_Insert(username, password, JsonData);
        }

        /// <summary>
        /// 添加时插入图片
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="JsonData"></param>
        /// <returns></returns>
        [WebMethod(Description = "图片提交")]
        public string Post_NewGoodsAdd_Picture_Insert(string username, string password, string JsonData)
        {
            // JsonData is forwarded unparsed, through a different business method than
            // Post_NewGoodsAdd_Insert.
            return BLL.Post_NewGoodsAdd_Picture_Insert(username, password, JsonData);
        }

        /// <summary>
        /// 得到新品添加列表信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="CustomerCode"></param>
        /// <param name="Userid"></param>
        /// <param name="type"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到新品添加列表信息")]
        public string Get_NewGoodsApply_List(string username, string password, string CustomerCode, string Userid, string type,string ID)
        {
            // type and ID are strings passed after CustomerCode and Userid.
            return BLL.Get_NewGoodsApply_List(username, password, CustomerCode, Userid, type, ID);
        }

        /// <summary>
        /// 现金账户
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod(Description = "现金实时账户")]
        public string Get_AccountMoney(string username, string password, string userid)
        {
            // Only userid is supplied.
            return BLL.Get_AccountMoney(username, password, userid);
        }

        /// <summary>
        /// 基础货物信息图片插入
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="GoodsCode"></param>
        /// <param name="GoodsName"></param>
        /// <param name="PicJson"></param>
        /// <returns></returns>
        [WebMethod(Description ="基础货物信息图片插入")]
        public string Post_BaseGoodsInsertPicture(string username, string password, string userid,string GoodsCode,string GoodsName,string PicJson)
        {
            // PicJson carries the picture list. GoodsCode and GoodsName are both sent, so the name
            // is not looked up here.
            return BLL.Post_BaseGoodsInsertPicture(username, password, userid, GoodsCode, GoodsName, PicJson);
        }

        /// <summary>
        /// 删除图片
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        [WebMethod(Description ="删除图片")]
        public string DeletePicture_Goods(string username, string password, string userid,string ID, string GoodsName)
        {
            // ID and GoodsName are both forwarded after userid.
            return BLL.DeletePicture_Goods(username, password, userid, ID, GoodsName);
        }

        /// <summary>
        /// 改变封面图
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="ID"></param>
        /// <param name="GoodsCode"></param>
        /// <returns></returns>
        [WebMethod(Description = "修改封面图")]
        public string Post_SetGoodsCoverPhonto(string username, string password, string userid,string ID, string GoodsCode)
        {
            // ID and GoodsCode are both sent, and nothing here checks that they relate to each
            // other.
            return BLL.Post_SetGoodsCoverPhonto(username, password, userid, ID,GoodsCode);
        }

        /// <summary>
        /// 修改货物信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Json"></param>
        /// <param name="OpUserName"></param>
        /// <returns></returns>
        [WebMethod(Description = "修改货物基础信息")]
        public string Post_UpdateBaseGoodsInfo(string username, string password, string Json,string OpUserName)
        {
            // OpUserName is passed after Json, and neither is parsed here.
            return BLL.Post_UpdateBaseGoodsInfo(username, password, Json, OpUserName);
        }

        /// <summary>
        /// 得到出库管理
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod(Description = "库房出货管理")]
        public string Get_WarehouseDelivery_CurrentDay(string username, string password, string userid)
        {
            // Only userid is supplied.
            return BLL.Get_WarehouseDelivery_CurrentDay(username, password, userid);
        }

        /// <summary>
        /// 出库预览
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod(Description ="库房每日出库预览")]
        public string Get_EveryDayDeliveryDemand(string username, string password, string userid)
        {
            // Only userid is supplied, through a different business method than
            // Get_WarehouseDelivery_CurrentDay.
            return BLL.Get_EveryDayDeliveryDemand(username, password, userid);
        }

        /// <summary>
        /// UserID and TrueName have C# defaults "00000" and "系统自动处理", which apply when a C# caller
        /// omits them. Otherwise the supplied values are forwarded.
        /// </summary>
        [WebMethod(Description = "批量订单处理")]
        public string Auto_HandleOrder(string username, string password,string UserID= "00000",string TrueName= "系统自动处理")
        {
            return BLL.Auto_HandleOrder(username, password,UserID,TrueName);
        }


        /// <summary>
        /// Has the same defaults and argument order as Auto_HandleOrder but reaches a separate
        /// business method.
        /// </summary>
        [WebMethod(Description = "批量订单处理修复")]
        public string Auto_HandleOrderCheck(string username, string password, string UserID = "00000", string TrueName = "系统自动处理")
        {
            return BLL.Auto_HandleOrderCheck(username, password,UserID, TrueName);
        }

        /// <summary>
        /// UserID and TrueName have no defaults here, and TicketCodeList is added. The business
        /// method's name ends in _PC, not _Pc.
        /// </summary>
        [WebMethod(Description ="批量订单处理PC端")]
        public string Auto_HandleOrder_Pc(string username, string password,string UserID,string TrueName, string TicketCodeList)
        {
            return BLL.Auto_HandleOrder_PC(username, password, UserID, TrueName,TicketCodeList);
        }

        /// <summary>
        /// 得到当天的自动任务处理记录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到当天的自动任务处理记录")]
        public string Get_OrderHandRecordList(string username, string password)
        {
            // Takes only credentials.
            return BLL.Get_OrderHandRecordList(username, password);
        }

        /// <summary>
        /// 过滤日期插入
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="FilDate"></param>
        /// <param name="AddUser"></param>
        /// <returns></returns>
        [WebMethod(Description ="过滤日期插入")]
        public string Post_FilDataInsert(string username,string password,string FilDate,string AddUser)
        {
            // FilDate is text, and no date parsing occurs here.
            return BLL.Post_FilDataInsert(username, password, FilDate, AddUser);
        }

        /// <summary>
        /// 过滤日期插入作废
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ID"></param>
        /// <param name="AddName"></param>
        /// <returns></returns>
        [WebMethod(Description ="过滤日期作废")]
        public string Post_FilData_Cancel(string username,string password,string ID, string AddName)
        {
            // ID and AddName are passed in that order.
            return BLL.Post_FilData_Cancel(username, password, ID, AddName);
        }

        /// <summary>
        /// 得到已过滤的日期
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [WebMethod(Description ="过滤日期作废")]
        public string Get_FilData_List(string username, string password)
        {
            // Takes only credentials.
            return BLL.Get_FilData_List(username, password);
        }

        /// <summary>
        /// 新建区域批量插入区域价格表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="area"></param>
        /// <returns></returns>
        [WebMethod(Description ="新建区域批量插入区域价格表")]
        public string CreateArea_BathInsert(string username, string password,string UserID, string TrueName, string area)
        {
            // area is passed last, after UserID and TrueName.
            return BLL.CreateArea_BathInsert(username, password, UserID,TrueName,area);
        }

        /// <summary>
        /// 得到消息接收人
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        [WebMethod(Description = "根据类型得到消息推送")]
        public string Get_CompanyWxPushMsgUserView(string username,string password,string Type)
        {
            // Type alone selects the result.
            return BLL.Get_CompanyWxPushMsgUserView(username, password, Type);
        }

        /// <summary>
        /// 批量修改货物价格
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Json"></param>
        /// <returns></returns>
        [WebMethod(Description = "批量修改货物价格")]
        public string Post_BathUpdateGoodsPrice(string username, string password, string Json)
        {
            // Json carries every price, and no price is parsed here.
            return BLL.Post_BathUpdateGoodsPrice(username,password, Json);
        }


        /// <summary>
        /// 批量修改货物价格【采购单】
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="TiketCodeList"></param>
        /// <param name="UserID"></param>
        /// <param name="TrueName"></param>
        /// <returns></returns>
        [WebMethod(Description = "批量修改货物价格【采购单】")]
        public string Post_BathUpdateGoodsPrice_ByPurchase(string username, string password, string TiketCodeList, string UserID, string TrueName)
        {
            // TiketCodeList holds the ticket codes in one string, followed by UserID and TrueName.
            return BLL.Post_BathUpdateGoodsPrice_ByPurchase(username, password, TiketCodeList, UserID, TrueName);
        }


        /// <summary>
        /// BeginDate, EndDate and GoodsName are strings, and an empty GoodsName is forwarded
        /// unchanged.
        /// </summary>
        [WebMethod(Description ="配送采购查询统计")]
        public string Get_PurchasePsQuery(string username, string password, string BeginDate,string EndDate,string GoodsName)
        {
            return BLL.Get_PurchasePsQuery(username, password, BeginDate, EndDate,GoodsName);
        }

        /// <summary>
        /// AddDate and GoodsCode select the result; the _Ps endpoint takes the same pair.
        /// </summary>
        [WebMethod(Description = "配送采购查询统计_采购详情")]
        public string Get_PurchasePsQuery_Detail_Cg(string username, string password, string AddDate,string GoodsCode)
        {
            return BLL.Get_PurchasePsQuery_Detail_Cg(username, password, AddDate, GoodsCode);
        }

        /// <summary>
        /// Takes the same AddDate and GoodsCode as the _Cg endpoint but reaches a different
        /// business method.
        /// </summary>
        [WebMethod(Description = "配送采购查询统计_配送详情")]
        public string Get_PurchasePsQuery_Detail_Ps(string username, string password, string AddDate, string GoodsCode)
        {
            return BLL.Get_PurchasePsQuery_Detail_Ps(username, password, AddDate, GoodsCode);
        }

        /// <summary>
        /// 公司之间货物相互共享
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="OldCustomerCode"></param>
        /// <param name="NewCustomerCodeList"></param>
        /// <param name="GoodsCodeList"></param>
        /// <param name="OpUser"></param>
        /// <returns></returns>
        [WebMethod(Description ="公司之间货物共享")]
        public string Post_GoodsCopayToOtherCompany(string username, string password,string OldCustomerCode, string NewCustomerCodeList, string GoodsCodeList, string OpUser)
        {
            // NewCustomerCodeList and GoodsCodeList are single strings, each holding several
            // codes. OpUser is passed last.
            return BLL.Post_GoodsCopayToOtherCompany(username, password, OldCustomerCode, NewCustomerCodeList, GoodsCodeList, OpUser);
        }

        /// <summary>
        /// 公司之间供应商相互共享
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="OldCustomerCode"></param>
        /// <param name="NewCustomerCodeList"></param>
        /// <param name="SupplierList"></param>
        /// <param name="OpUser"></param>
        /// <returns></returns>
        [WebMethod(Description = "公司之间供应商共享")]
        public string Post_SupplierCopayToOtherCompany(string username, string password, string OldCustomerCode, string NewCustomerCodeList, string SupplierList, string OpUser)
        {
            // Has the same shape as Post_GoodsCopayToOtherCompany, with SupplierList in place of
            // GoodsCodeList.
            return BLL.Post_SupplierCopayToOtherCompany(username, password, OldCustomerCode, NewCustomerCodeList, SupplierList, OpUser);
        }

        /// <summary>
        /// 得到库存盘点列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Userid"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到库存盘点列表")]
        public string Get_StockTaskingList(string username, string password, string Userid)
        {
            // Userid alone is passed.
            return BLL.Get_StockTaskingList(username, password, Userid);
        }

        /// <summary>
        /// 得到单据下的库存盘点任务
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Userid"></param>
        /// <param name="Type"></param>
        /// <param name="TicketCode"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到单据下的库存盘点任务")]
        public string Get_StockTasking(string username, string password, string Userid, string Type, string TicketCode)
        {
            // Type and TicketCode follow Userid.
            return BLL.Get_StockTasking(username, password, Userid, Type, TicketCode);
        }

        /// <summary>
        /// 修改数量
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ID"></param>
        /// <param name="Type"></param>
        /// <param name="Num"></param>
        /// <param name="Opuser"></param>
        /// <returns></returns>
        [WebMethod(Description = "数量发生变化后修改")]
        public string Post_StockTasking(string username, string password, string ID, string Type, string Num, string Opuser)
        {
            // Num is a string, so it is not parsed here.
            return BLL.Post_StockTasking(username, password, ID, Type, Num, Opuser);
        }

        /// <summary>
        /// 盘点复核
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Type"></param>
        /// <param name="Opuser"></param>
        /// <returns></returns>
        [WebMethod(Description = "盘点复核")]
        public string Post_StockTasking_All(string username, string password, string Type, string Opuser, string TicketCode)
        {
            // TicketCode is passed last, after Type and Opuser.
            return BLL.Post_StockTasking_All(username, password, Type, Opuser, TicketCode);
        }

        /// <summary>
        /// 根据微信code换取openid
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        [WebMethod(Description ="置换微信openid")]
        public string GetWxOpenid(string username, string password, string code)
        {
            // Uses WBLL. code is passed unchanged.
            return WBLL.GetWxOpenid(username, password, code);
        }

        /// <summary>
        /// 解密手机号
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="encryptedData"></param>
        /// <param name="IV"></param>
        /// <param name="Session_key"></param>
        /// <returns></returns>
        [WebMethod(Description = "解密手机号")]
        public string GetPhoneNumber(string username, string password,string encryptedData,string IV, string Session_key)
        {
            // encryptedData, IV and Session_key are passed in that order as received, and no
            // decoding happens in this method.
            return WBLL.GetPhoneNumber(username, password, encryptedData, IV, Session_key);
        }

        /// <summary>
        /// 根据微信code换取openid H5用
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        [WebMethod(Description = "置换微信openid")]
        public string GetWxOpenid_H5(string username, string password, string code)
        {
            // Takes the same single code input as GetWxOpenid but reaches a different WBLL method.
            return WBLL.GetWxOpenid_H5(username, password, code);
        }

        /// <summary>
        /// 商家下单后的消息推送
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="TicketCode"></param>
        /// <param name="Userid"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [WebMethod(Description = "商家下单后的消息推送")]
        public string SendMsgWx_AfterPurchaseGoods(string username, string password, string TicketCode, string Userid, string type,string orderType)
        {
            // orderType is passed after type.
            return WBLL.SendMsgWx_AfterPurchaseGoods(username, password, TicketCode, Userid, type, orderType);
        }

        /// <summary>
        /// 商家注册后的推送
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        [WebMethod(Description ="商家注册后的消息推送")]
        public string SendMsgWx_AfterClientRegister(string username,string password,string ID)
        {
            // ID is the only input besides the credentials.
            return WBLL.SendMsgWx_AfterClientRegister(username, password,ID);
        }


        /// <summary>
        /// 前端发起支付调用
        /// </summary>
        /// <param name="TicketCode"></param>
        [WebMethod(Description = "前端发起支付调用")]
        public string GetWxPayInfo(string username, string password, string userid, string openid, string TicketCode, string trade_type)
        {
            // Fills Json with "" and SourceType with "商家". Calling GetWxPayInfo_XS with Json ""
            // and SourceType "商家" produces exactly this business call.
            return WBLL.GetWxPayInfo(username, password, userid, openid, TicketCode, trade_type,"","商家");
        }

        /// <summary>
        /// 前端发起支付调用
        /// </summary>
        /// <param name="TicketCode"></param>
        [WebMethod(Description = "前端发起支付调用[销售]")]
        public string GetWxPayInfo_XS(string username, string password, string userid, string openid, string TicketCode, string trade_type,string Json, string SourceType)
        {
            // Json and SourceType come from the caller. All three payment endpoints reach the same
            // WBLL.GetWxPayInfo.
            return WBLL.GetWxPayInfo(username, password, userid, openid, TicketCode, trade_type,Json, SourceType);
        }

        /// <summary>
        /// 前端发起支付调用
        /// </summary>
        /// <param name="TicketCode"></param>
        [WebMethod(Description = "前端发起支付调用[带余额相关信息]")]
        public string GetWxPayInfo_Two(string username, string password, string userid, string openid, string TicketCode, string trade_type,string Json)
        {
            // Sends the caller's Json but fixes SourceType to "商家". It differs from GetWxPayInfo
            // only in the Json slot.
            return WBLL.GetWxPayInfo(username, password, userid, openid, TicketCode, trade_type, Json,"商家");
        }

        /// <summary>
        /// 前端发起支付查询
        /// </summary>
        /// <param name="TicketCode"></param>
        [WebMethod(Description = "前端发起支付查询")]
        public string QueryOrder(string username, string password, string userid, string org_req_date, string org_req_seq_id, string TicketCode)
        {
            // Appends the fixed text "主动" as the last argument, so callers cannot supply that
            // value.
            return WBLL.QueryOrder(username, password, userid, org_req_date, org_req_seq_id, TicketCode,"主动");
        }

        /// <summary>
        /// 获取微信公众号的签名
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        [WebMethod(Description ="获取微信公众号的支付签名")]
        public string GetWxH5SignToPay(string username,string password,string url)
        {
            // url is forwarded verbatim.
            return WBLL.GetWxH5SignToPay(username, password, url);
        }


        /// <summary>
        /// 得到装车列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到装车列表")]
        public string GetOutLoadingCarTicketList(string username, string password, string Userid,string type)
        {
            // Userid and type are passed in that order.
            return BLL.GetOutLoadingCarTicketList(username, password, Userid,type);
        }

        /// <summary>
        /// 得到订单详情
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="TicketCode"></param>
        /// <returns></returns>
        [WebMethod(Description = "得到订单详情")]
        public string GetOutLoadingCarTicketInfo(string username, string password,string TicketCode)
        {
            // TicketCode is the only key.
            return BLL.GetOutLoadingCarTicketInfo(username, password, TicketCode);
        }


        /// <summary>
        /// 提交装车数据 
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ID"></param>
        /// <param name="PlatNumber"></param>
        /// <param name="ZcQuntity"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        [WebMethod(Description = "提交装车数据")]
        public string Post_OutLoadingCarTicketInfo_upload(string username, string password,string ID,string PlatNumber, string ZcQuntity,string userid)
        {
            // PlatNumber and ZcQuntity are strings, and no quantity is parsed here.
            return BLL.Post_OutLoadingCarTicketInfo_upload(username, password, ID, PlatNumber, ZcQuntity, userid);
        }

        /// <summary>
        /// 图片上传功能[不弃用，留着以后做图片]
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [WebMethod(Description ="图片上传功能")]
        public string DownWxPicToLocal(string username,string password,string userid,string serverid,string filePath, string fileName)
        {
            // filePath and fileName are passed to WBLL as given, with no checks added by this
            // method.
            return WBLL.DownWxPicToLocal(username, password, userid, serverid, filePath, fileName);
        }

        /// <summary>
        /// Type is the only input besides the credentials.
        /// </summary>
        [WebMethod(Description ="得到小程序模板ID")]
        public string GetXcxModuleID(string username, string password,string Type)
        {
            return WBLL.GetXcxModuleID(username, password, Type);
        }

        /// <summary>
        /// json is forwarded unparsed with userid.
        /// </summary>
        [WebMethod(Description = "得到小程序二维码个人推荐码")]
        public string GetQrCodeXcx(string username, string password, string userid, string json)
        {
            return WBLL.GetQrCodeXcx(username, password, userid, json);
        }

        /// <summary>
        /// 得到通用二维码
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="userid"></param>
        /// <param name="json"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        [WebMethod(Description ="得到小程序二维码通用")]
        public string GetQrCodeXcx_Common(string username, string password, string userid, string json,string Type)
        {
            // Adds Type after json and reaches a different WBLL method than GetQrCodeXcx.
            return WBLL.GetQrCodeXcx_Common(username, password, userid, json,Type);
        }

        /// <summary>
        /// Takes only credentials, so no caller input beyond them affects the call.
        /// </summary>
        [WebMethod(Description ="处理采购周期未下单的客户")]
        public string HandClientUserLastOrderThanPurchasingCycle(string username,string password)
        {
            return BLL.HandClientUserLastOrderThanPurchasingCycle(username, password);
        }

        /// <summary>
        /// 门店相关信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserID"></param>
        /// <param name="Type">0 待审核列表；1 门店信息</param>
        /// <param name="ID">入参</param>
        [WebMethod(Description = "得到门店相关信息")]
        public string Post_ClientStoreList(string username, string password, string UserID, string Type,string ID)
        {
            // Type and ID are passed as text. A Type value outside those listed in the doc comment
            // is not rejected here.
            return BLL.Post_ClientStoreList(username, password, UserID, Type,ID);
        }

        /// <summary>
        /// 门店审核信息提交
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserID"></param>
        /// <param name="ID"></param>
        /// <param name="AuditResult"></param>
        /// <param name="AuditNote"></param>
        /// <returns></returns>
        [WebMethod(Description = "门店审核信息提交")]
        public string Post_ClientStoreAudit_Upload(string username, string password, string UserID, string ID, string AuditResult, string AuditNote)
        {
            // AuditResult and AuditNote are free text.
            return BLL.Post_ClientStoreAudit_Upload(username, password, UserID, ID, AuditResult, AuditNote);
        }

        /// <summary>
        /// 门店详情信息提交
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserID"></param>
        /// <param name="Json"></param>
        /// <returns></returns>
        [WebMethod(Description = "门店详情信息提交")]
        public string Post_ClientStoreDetail_Upload(string username,string password,string UserID,string Json)
        {
            // Json carries the store details, with UserID passed before it.
            return BLL.Post_ClientStoreDetail_Upload(username, password, UserID, Json);
        }

        /// <summary>
        /// All filters travel in QueryJson.
        /// </summary>
        [WebMethod(Description ="得到退货列表")]
        public string Get_PsReturnList(string username,string password,string QueryJson)
        {
            return BLL.Get_PsReturnList(username, password,QueryJson);
        }

        /// <summary>
        /// psTicketCode alone is passed.
        /// </summary>
        [WebMethod(Description ="得到可以退货的货物信息")]
        public string Get_CanReurntGoodsInfo(string username,string password,string psTicketCode)
        {
            return BLL.Get_CanReurntGoodsInfo(username, password, psTicketCode);
        }


        /// <summary>
        /// TotalJson and DetailJson are passed together and are not checked against each other
        /// here.
        /// </summary>
        [WebMethod(Description ="提交退货单据")]
        public string Post_XS_InsertReturnGoods(string username,string password,string TotalJson,string DetailJson)
        {
            return BLL.Post_XS_InsertReturnGoods(username, password, TotalJson, DetailJson);
        }


        /// <summary>
        /// Takes only TotalJson, without detail lines.
        /// </summary>
        [WebMethod(Description = "废弃退货单据")]
        public string Post_XS_ReturnGoodsTovoid(string username,string password, string TotalJson)
        {
            return BLL.Post_XS_ReturnGoodsTovoid(username, password,TotalJson);
        }

        /// <summary>
        /// All filters travel in QueryJson.
        /// </summary>
        [WebMethod(Description ="得到退货总单据")]
        public string Get_ReturnGoodsTicketList(string username,string password,string QueryJson)
        {
            return BLL.Get_ReturnGoodsTicketList(username, password, QueryJson);
        }

        /// <summary>
        /// 得到具体的列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="TicketCode"></param>
        /// <returns></returns>
        [WebMethod(Description = "根据退货单号得到退货详单信息")]
        public string Get_ReturnGoodsTicketDetail(string username,string password,string TicketCode)
        {
            // TicketCode is the only key.
            return BLL.Get_ReturnGoodsTicketDetail(username, password, TicketCode);
        }

        /// <summary>
        /// Has the same TotalJson and DetailJson shape as Post_XS_InsertReturnGoods.
        /// </summary>
        [WebMethod(Description ="采购员接受退货")]
        public string Post_CgJs_InsertReturnGoods(string username,string password,string TotalJson,string DetailJson)
        {
            return BLL.Post_CgJs_InsertReturnGoods(username, password, TotalJson, DetailJson);
        }

        /// <summary>
        /// DetailPic is added after the two JSON payloads.
        /// </summary>
        [WebMethod(Description ="配送司机接收货物数量提交")]
        public string Post_Ps_InsertReturnGoods(string username, string password, string TotalJson, string DetailJson,string DetailPic)
        {
            return BLL.Post_Ps_InsertReturnGoods(username, password, TotalJson, DetailJson,DetailPic);
        }

        /// <summary>
        /// Has the same shape as Post_Ps_InsertReturnGoods, including DetailPic, but reaches a
        /// different business method.
        /// </summary>
        [WebMethod(Description = "库管接收货物数量提交")]
        public string Post_Kg_InsertReturnGoods(string username, string password, string TotalJson, string DetailJson,string DetailPic)
        {
            return BLL.Post_Kg_InsertReturnGoods(username, password, TotalJson, DetailJson, DetailPic);
        }

        /// <summary>
        /// Takes TotalJson and DetailJson, without the DetailPic of the two preceding endpoints.
        /// </summary>
        [WebMethod(Description = "采购确认数量提交")]
        public string Post_CgCon_InsertReturnGoods(string username, string password, string TotalJson, string DetailJson)
        {
            return BLL.Post_CgCon_InsertReturnGoods(username, password, TotalJson, DetailJson);
        }


        /// <summary>
        /// 用户采购申请单提交或修改
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="TotalJson"></param>
        /// <param name="DetailJson"></param>
        /// <returns></returns>
        [WebMethod(Description = " 采购申请单提交或修改")]
        public string Post_PuchaseApplyInsertOrUpdate(string username,string password,string TotalJson,string DetailJson)
        {
            // TotalJson and DetailJson reach the business method together; nothing here separates
            // inserts from updates.
            return BLL.Post_PuchaseApplyInsertOrUpdate(username, password, TotalJson, DetailJson);
        }

        /// <summary>
        /// 采购申请单列表
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="QueryJson"></param>
        /// <returns></returns>
        [WebMethod(Description = " 获取采购申请列表")]
        public string Get_PuchaseApplyList(string username, string password, string QueryJson)
        {
            // QueryJson carries the filters.
            return BLL.Get_PuchaseApplyList(username,password,QueryJson);
        }

        /// <summary>
        /// 采购单作废操作
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="CancelJson"></param>
        /// <returns></returns>
        [WebMethod(Description = " 采购单作废操作")]
        public string Post_PuchaseApplyCancel(string username, string password, string CancelJson)
        {
            // CancelJson is forwarded unparsed.
            return BLL.Post_PuchaseApplyCancel(username, password,CancelJson);
        }

        /// <summary>
        /// TicketCode is the only key.
        /// </summary>
        [WebMethod(Description = " 得到采购申请单的详情")]
        public string Get_PuchaseApplyDetail(string username, string password, string TicketCode)
        {
            return BLL.Get_PuchaseApplyDetail(username, password, TicketCode);
        }

        /// <summary>
        /// 得到需要确认的单子
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        [WebMethod(Description =" 得到需要确认的列表")]
        public string Get_PackOutConfirmList(string username, string password,string UserID)
        {
            // UserID alone is passed.
            return BLL.Get_PackOutConfirmList(username, password, UserID);
        }

        /// <summary>
        /// 装包完成确认
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserID"></param>
        /// <param name="UserTrueName"></param>
        /// <param name="DetailJson"></param>
        /// <returns></returns>
        [WebMethod]
        public string Post_PackOutConfirmUpload(string username, string password, string UserID,string UserTrueName, string DetailJson)
        {
            // UserTrueName is passed between UserID and DetailJson.
            return BLL.Post_PackOutConfirmUpload(username, password, UserID,UserTrueName, DetailJson);
        }

        /// <summary>
        /// Has the same "00000" and "系统自动处理" defaults for UserID and TrueName as Auto_HandleOrder.
        /// </summary>
        [WebMethod(Description = "30天未下单的产品预下架")]
        public string AutoHandUnsoldGoodsOver30Days(string username, string password,string UserID= "00000", string TrueName= "系统自动处理")
        {
            return BLL.AutoHandUnsoldGoodsOver30Days(username, password,UserID,TrueName);
        }

        /// <summary>
        /// 得到当日需要下架确认的数据
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="Json"></param>
        /// <returns></returns>
        [WebMethod(Description = " 得到当日需要下架确认的数据")]
        public string GetGoodsBanRecordToDay(string username,string password,string Json)
        {
            // Json carries the filters.
            return BLL.GetGoodsBanRecordToDay(username, password,Json);
        }


        /// <summary>
        /// IDS is one string that may hold several IDs, with TrueName passed after it.
        /// </summary>
        [WebMethod(Description = " 根据当天记录进行下架操作")]
        public string PostBanRecordByRecordToDay(string username,string password,string IDS,string TrueName)
        {
            return BLL.PostBanRecordByRecordToDay(username, password, IDS, TrueName);
        }

        /// <summary>
        /// json carries the filters.
        /// </summary>
        [WebMethod(Description = "得到货物货位信息")]
        public string GoodsLocationGetList(string username,string password,string json)
        {
            return BLL.GoodsLocationGetList(username, password,json);
        }


        /// <summary>
        /// GoodsID and StoreHouseLocationID are strings, followed by TrueName.
        /// </summary>
        [WebMethod(Description = "货物货位关联插入")]
        public string GoodsLocationAdd(string username, string password,string GoodsID, string StoreHouseLocationID,string TrueName)
        {
            return BLL.GoodsLocationAdd(username, password, GoodsID, StoreHouseLocationID,TrueName);
        }


        /// <summary>
        /// Takes the same three inputs as GoodsLocationAdd but reaches a different business method.
        /// </summary>
        [WebMethod(Description = "货物货位删除")]
        public string GoodsLocationDel(string username, string password, string GoodsID, string StoreHouseLocationID,string TrueName)
        {
            return BLL.GoodsLocationDel(username, password, GoodsID, StoreHouseLocationID, TrueName);
        }

        /// <summary>
        /// Takes only credentials.
        /// </summary>
        [WebMethod(Description ="得到库房库位列表")]
        public string StoreHouseLocationGetList(string username,string password)
        {
            return BLL.StoreHouseLocationGetList(username, password);
        }

        /// <summary>
        /// json carries the filters.
        /// </summary>
        [WebMethod(Description = "库房库位查询")]
        public string Get_InventoryViewStore(string username, string password, string json)
        {
            return BLL.Get_InventoryViewStore(username, password, json);
        }

        /// <summary>
        /// json carries the filters.
        /// </summary>
        [WebMethod(Description ="得到配送线路")]
        public string GetDeliveryLineBase(string username,string password,string json)
        {
            return BLL.GetDeliveryLineBase(username, password,json);
        }

        /// <summary>
        /// 得到当日采购申请得到的采购信息汇总用于配送线路分货
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        [WebMethod(Description = "配送线路分货管理")]
        public string GetDeliveryLineSupplierV2(string username, string password,string UserID)
        {
            // UserID alone is passed.
            return BLL.GetDeliveryLineSupplierV2(username, password,UserID);
        }

        /// <summary>
        /// 得到当日采购申请得到的采购信息汇总用于配送线路分货
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        [WebMethod(Description = "及时采购配送线路分货管理")]
        public string GetDeliveryLineSupplierV3(string username, string password, string UserID)
        {
            // Takes the same UserID-only input as GetDeliveryLineSupplierV2 but reaches a
            // different business method.
            return BLL.GetDeliveryLineSupplierV3(username, password, UserID);
        }

        /// <summary>
        /// Uses a new GoodBLL per call instead of a field, so nothing set up by the constructor is
        /// involved. UserIDName comes before Json.
        /// </summary>
        [WebMethod(Description = "一级类自定义排序更新")]
        public string PostParentGoodsCategorySort(string username, string password,string UserIDName,string Json)
        {
            return new GoodBLL().PostParentGoodsCategorySort(username, password, UserIDName, Json);
        }

        /// <summary>
        /// Also creates its own GoodBLL; json is forwarded unparsed.
        /// </summary>
        [WebMethod(Description = "一级类自定义排序查询")]
        public string GetParentGoodsCategoryCustomSortList(string username, string password,string json)
        {
            return new GoodBLL().GetParentGoodsCategoryCustomSortList(username, password, json);
        }
    }
}
