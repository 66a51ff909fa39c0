/*
 * Handles user preferences, the phone home banner, sales and client-activity statistics,
 * salesperson visits, client new-goods requests, competitor prices and new-goods proposals. Every
 * method hands its work to Answer. Most reads go through CompanyRowsJson, which binds CustomerCode
 * to the current company when the caller left it empty, runs the query and returns JSON. Writes
 * first keep only whitelisted JSON keys with Pick, then fill the company code with
 * WithCustomerCode. Multi-row or multi-statement writes go through Tran so they are saved
 * together.
 */
using MySqlDAL;
using MySqlDAL.CommonModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        public string Post_UserLikeTable_Modifity(string username, string password, string UserType, string Userid, string UseridName, string LikeType, string UserLike)
        {
            // An insert that hits an existing key updates the name, the preference value and
            // UpdateDate instead of adding a row.
            return Answer(username, password, md => _CDAL.Execute("insert into UserLikeTable (UserType,Userid,UseridName,LikeType,UserLike) values (@UserType,@Userid,@UseridName,@LikeType,@UserLike)"
                + " on duplicate key update UseridName=@UseridName,UserLike=@UserLike,UpdateDate=now()",
                new Hashtable { { "UserType", UserType }, { "Userid", Userid }, { "UseridName", UseridName }, { "LikeType", LikeType }, { "UserLike", UserLike } }));
        }

        public string Get_UserLikeTable(string username, string password, string UserType, string Userid, string LikeType)
        {
            // An empty LikeType returns every preference type of the user.
            return Answer(username, password, md => md.result = CompanyRowsJson("select ID,UserType,Userid,UseridName,LikeType,UserLike,UpdateDate from UserLikeTable"
                + " where UserType=@UserType and Userid=@Userid and (@LikeType='' or LikeType=@LikeType) order by LikeType",
                new Hashtable { { "UserType", UserType }, { "Userid", Userid }, { "LikeType", LikeType } }));
        }

        public string Get_PhoneHomeBanner(string username, string password, string userid)
        {
            // The empty table means CustomerCode is always the current company.
            return Answer(username, password, md => md.result = CompanyRowsJson("select ID,ImgUrl,LinkUrl,Sort from PhoneHomeBanner where CustomerCode=@CustomerCode order by Sort,ID", new Hashtable()));
        }

        /// <summary>未作废订单按规格汇总；days为正数时取最近days天，否则日期之间；area空时取员工的片区</summary>
        public string Get_GoodsSale_Statistics(string username, string password, string Userid, string BeginDate, string EndDate, string days, string CategoryName, string area)
        {
            // A non-empty area filters on that area; an empty area uses every area of the user in
            // UserArea. The category matches either the second-level or the first-level name. The
            // days text goes through DataHelper.ToInt. With 7, orders from today and the six days
            // before count. With 0 or less, date(AddDate) must lie between BeginDate and EndDate,
            // both included. Details whose goods row is gone still count, with a null category,
            // only while CategoryName is empty.
            return Answer(username, password, md => md.result = CompanyRowsJson("select d.SignID,d.GoodsCode,d.GoodsName,d.DictContent,c.CategoryName,sum(d.Quantity) as Quantity,sum(d.Money) as Money"
                + " from WareHouseOrderTicket o join WareHouseOrderTicketDetail d on d.TicketCode=o.TicketCode left join Goods g on g.SignID=d.SignID"
                + " left join ThirdGoodsCategory t on t.ThirdCagegoryID=g.ThirdCagegoryID left join GoodsCategory c on c.CagegoryID=t.CagegoryID"
                + " where o.State<>'作废' and (o.Area=@Area or @Area='' and o.Area in (select Area from UserArea where UserID=@UserID))"
                + " and (@CategoryName='' or c.CategoryName=@CategoryName or g.ParentCagegoryName=@CategoryName)"
                + " and (@Days>0 and o.AddDate>=curdate()-interval (@Days-1) day or @Days<=0 and date(o.AddDate) between @BeginDate and @EndDate)"
                + " group by d.SignID,d.GoodsCode,d.GoodsName,d.DictContent,c.CategoryName order by Money desc,d.SignID",
                new Hashtable { { "UserID", Userid }, { "Area", area }, { "CategoryName", CategoryName }, { "Days", DataHelper.ToInt(days) }, { "BeginDate", BeginDate }, { "EndDate", EndDate } }));
        }

        public string Get_Client_IsActive(string username, string password, string Type, string XsUserid, string XsUserName, string Area, string ClientName, string Sort, string ClientState, int skipsize, int pagessize, string days)
        {
            // The keys must match those ActiveClients reads, including the lowercase "days". false
            // keeps clients without coordinates, and skipsize/pagessize page the result.
            return Answer(username, password, md => md.result = Tools.ModelToJson(ActiveClients(new Hashtable { { "Type", Type }, { "XsUserID", XsUserid }, { "XsUserTrueName", XsUserName },
                { "Area", Area }, { "ClientName", ClientName }, { "Sort", Sort }, { "ClientState", ClientState }, { "days", days } }, false, skipsize, pagessize)));
        }

        public string Post_ClientVisitBySalesPerson_Insert(string username, string password, string JsonModel)
        {
            return Answer(username, password, md =>
            {
                // CustomerCode is not among the picked keys, so WithCustomerCode always sets the
                // current company.
                Hashtable ht = WithCustomerCode(Pick(Tools.JsonToModel2Single<Hashtable>(JsonModel), "ClientNo", "Type", "UserID", "Content", "Address", "PicUrl"));
                // The insert copies ClientName and TrueName from ClientInfo and SysUser. An
                // unknown client or user makes the join empty, and the zero count goes to Changed
                // with the message.
                Changed(md, _CDAL.Execute("insert into ClientVisit (CustomerCode,ClientNo,ClientName,Type,UserID,TrueName,Content,Address,PicUrl)"
                    + " select @CustomerCode,c.ClientNo,c.ClientName,@Type,u.UserID,u.TrueName,@Content,@Address,@PicUrl from ClientInfo c join SysUser u on u.UserID=@UserID where c.ClientNo=@ClientNo", ht), "商家或销售员不存在");
            });
        }

        public string Get_ClientInfo_Visit(string username, string password, string ClientNo, string Type)
        {
            // VisitSql ends in "and ", so the appended condition completes its where clause. An
            // empty Type lists every visit type.
            return Answer(username, password, md => md.result = CompanyRowsJson(VisitSql + "ClientNo=@ClientNo and (@Type='' or Type=@Type)" + VisitOrder,
                new Hashtable { { "ClientNo", ClientNo }, { "Type", Type } }));
        }

        /// <summary>每个销售员的拜访次数与商家数；userid空为全部</summary>
        public string Get_SalesReturnVisitStatisticsPro(string username, string password, string userid, string BeginDate, string EndDate)
        {
            // VisitCount counts visits and ClientCount counts distinct clients. For example, 3
            // visits to 2 clients give 3 and 2. Both date bounds are included.
            return Answer(username, password, md => md.result = CompanyRowsJson("select UserID,TrueName,count(*) as VisitCount,count(distinct ClientNo) as ClientCount from ClientVisit where CustomerCode=@CustomerCode and "
                + VisitWhere + " group by UserID,TrueName order by UserID", new Hashtable { { "UserID", userid }, { "BeginDate", BeginDate }, { "EndDate", EndDate } }));
        }

        public string Get_VisistRecord_Detail(string username, string password, string userid, string BeginDate, string EndDate)
        {
            return Answer(username, password, md => md.result = CompanyRowsJson(VisitSql + VisitWhere + VisitOrder, new Hashtable { { "UserID", userid }, { "BeginDate", BeginDate }, { "EndDate", EndDate } }));
        }

        /// <summary>有位置的商家；QueryJson的键同Get_Client_IsActive</summary>
        public string Get_MapSignSourceData(string username, string password, string QueryJson)
        {
            // true keeps only clients with coordinates, and a size of 0 means no limit, so every
            // match is returned.
            return Answer(username, password, md => md.result = Tools.ModelToJson(ActiveClients(Tools.JsonToModel2Single<Hashtable>(QueryJson), true, 0, 0)));
        }

        public string ClientNewGoodsApply_Get(string username, string password, string CustomerCode, string StrWhere)
        {
            // An empty CustomerCode is replaced by the current company inside CompanyRowsJson. An
            // empty StrWhere matches every goods and client name.
            return Answer(username, password, md => md.result = ClientApplies("(a.GoodsName like concat('%',@StrWhere,'%') or a.ClientName like concat('%',@StrWhere,'%'))",
                new Hashtable { { "CustomerCode", CustomerCode }, { "StrWhere", StrWhere } }));
        }

        /// <summary>需求变为已处理</summary>
        public string ClientNewGoodsApplyDetail_Upload(string username, string password, string jsondata)
        {
            return Answer(username, password, md =>
            {
                // Only three keys are kept, and the same table binds the detail insert and the
                // state update.
                Hashtable ht = Pick(Tools.JsonToModel2Single<Hashtable>(jsondata), "ApplyID", "UserID", "Content");
                // The request must exist before the detail insert and the state change are saved
                // together.
                if (_CDAL.Query("select ID from ClientNewGoodsApply where ID=@ApplyID", ht).Rows.Count == 0) Fail(md, "没有该新品需求");
                else Tran(md, new List<BathSqlModel> { _CDAL.CommonInsert_ReturnBathSql("ClientNewGoodsApplyDetail", ht, ""),
                    new BathSqlModel { Sql = "update ClientNewGoodsApply set State='已处理' where ID=@ApplyID", Pars = ht } }, "保存处理意见失败");
            });
        }

        public string Get_GoodsCompetitor_Query(string username, string password, string CustomerCode, string GoodsCode)
        {
            // An empty GoodsCode lists every competitor price of the company, newest first.
            return Answer(username, password, md => md.result = CompanyRowsJson("select ID,GoodsCode,GoodsName,Competitor,Price,UserID,AddDate from GoodsCompetitor"
                + " where CustomerCode=@CustomerCode and (@GoodsCode='' or GoodsCode=@GoodsCode) order by AddDate desc,ID desc",
                new Hashtable { { "CustomerCode", CustomerCode }, { "GoodsCode", GoodsCode } }));
        }

        /// <summary>货物不存在时fail</summary>
        public string Post_GoodsCompetitor_Insert(string username, string password, string JsonData)
        {
            // The goods name is looked up from Goods by code instead of taken from the JSON.
            // JsonData may be one object or an array.
            return Answer(username, password, md => InsertJsonRows(md, JsonData, "insert into GoodsCompetitor (CustomerCode,GoodsCode,GoodsName,Competitor,Price,UserID)"
                + " values (@CustomerCode,@GoodsCode,(select GoodsName from Goods where GoodsCode=@GoodsCode limit 1),@Competitor,@Price,@UserID)", "货物不存在或价格有误",
                "CustomerCode", "GoodsCode", "Competitor", "Price", "UserID"));
        }

        /// <summary>结果为新品的ID</summary>
        public string Post_NewGoodsAdd_Insert(string username, string password, string JsonData)
        {
            return Answer(username, password, md =>
            {
                // CustomerCode is picked here, so a non-empty value from the caller is kept.
                Hashtable ht = WithCustomerCode(Pick(Tools.JsonToModel2Single<Hashtable>(JsonData), "CustomerCode", "Userid", "GoodsName", "DictContent", "Price", "Des"));
                // The insert and last_insert_id() run in one query on one connection, so the ID
                // returned is the row just added.
                One(md, _CDAL.Query("insert into NewGoodsApply (CustomerCode,Userid,GoodsName,DictContent,Price,Des) values (@CustomerCode,@Userid,@GoodsName,@DictContent,@Price,@Des);"
                    + " select last_insert_id() as ID", ht), "新品保存失败");
            });
        }

        public string Post_NewGoodsAdd_Picture_Insert(string username, string password, string JsonData)
        {
            // An unknown ApplyID makes the subquery null, so the picture gets no request.
            return Answer(username, password, md => InsertJsonRows(md, JsonData, "insert into NewGoodsApplyPicture (ApplyID,PicUrl) values ((select ID from NewGoodsApply where ID=@ApplyID),@PicUrl)",
                "新品不存在", "ApplyID", "PicUrl"));
        }

        /// <summary>ID空时按状态type和提交人列出，否则该新品连同图片Pictures</summary>
        public string Get_NewGoodsApply_List(string username, string password, string CustomerCode, string Userid, string type, string ID)
        {
            return Answer(username, password, md =>
            {
                // type is bound as State.
                Hashtable pars = WithCustomerCode(new Hashtable { { "CustomerCode", CustomerCode }, { "Userid", Userid }, { "State", type }, { "ID", ID } });
                string sql = "select a.ID,a.Userid,u.TrueName,a.GoodsName,a.DictContent,a.Price,a.Des,a.State,a.AddDate from NewGoodsApply a left join SysUser u on u.UserID=a.Userid where a.CustomerCode=@CustomerCode and ";
                // Without an ID the method lists the company's requests, filtered by submitter and
                // state when those are non-empty.
                if (string.IsNullOrEmpty(ID)) { md.result = CompanyRowsJson(sql + "(@Userid='' or a.Userid=@Userid) and (@State='' or a.State=@State) order by a.ID desc", pars); return; }
                DataTable dt = _CDAL.Query(sql + "a.ID=@ID", pars);
                if (dt.Rows.Count == 0) { Fail(md, "没有该新品"); return; }
                // The row becomes a dictionary so a nested Pictures table can be attached and
                // serialized with it.
                Dictionary<string, object> one = Row(dt.Rows[0]);
                // Reuses pars, whose ID key selects the pictures.
                one["Pictures"] = _CDAL.Query("select ID,PicUrl from NewGoodsApplyPicture where ApplyID=@ID order by ID", pars);
                md.result = Tools.ModelToJson(one);
            });
        }

        /// <summary>
        /// The text ends in "and ", so callers must append a condition.
        /// </summary>
        private const string VisitSql = "select ID,ClientNo,ClientName,Type,UserID,TrueName,Content,Address,PicUrl,VisitDate from ClientVisit where CustomerCode=@CustomerCode and ";
        /// <summary>
        /// Needs UserID, BeginDate and EndDate parameters. An empty UserID covers every
        /// salesperson.
        /// </summary>
        private const string VisitWhere = "(@UserID='' or UserID=@UserID) and date(VisitDate) between @BeginDate and @EndDate", VisitOrder = " order by VisitDate desc,ID desc";

        /// <summary>IsActive：days天内有未作废订单（days不是数字时用采购周期）；q的键为条件（空为不限）；size大于0时分页</summary>
        private DataTable ActiveClients(Hashtable q, bool map, int skip, int size)
        {
            // skip and size are always bound even when no limit is added.
            Hashtable pars = new Hashtable { { "CustomerCode", _CustomerCode }, { "skip", skip }, { "size", size } };
            // Missing keys are normalized through DataHelper.ToStringNew, and an empty filter does
            // not restrict the results.
            foreach (string k in new[] { "Type", "XsUserID", "XsUserTrueName", "Area", "ClientName", "ClientState" }) pars[k] = DataHelper.ToStringNew(q[k]);
            int days;
            // Text that is not a number becomes -1, which makes the SQL use each client's
            // PurchasingCycle. For example, with "abc", a client whose cycle is 10 and whose last
            // order was 8 days ago is '活跃'.
            pars["Days"] = int.TryParse(DataHelper.ToStringNew(q["days"]), out days) ? days : -1;
            string sort = DataHelper.ToStringNew(q["Sort"]);
            // The inner query groups by client and the outer one filters on the IsActive alias. A
            // client with no orders has null Days, is '不活跃', and sorts as 99999, last in ascending
            // order. "desc" or "降序" reverses the sort. The limit is added only when size is above
            // 0.
            return _CDAL.Query("select * from (select c.ClientNo,c.ClientName,c.Area,c.TelNo,c.Address,c.LongitudeAndLatitude,c.XsUserID,c.XsUserTrueName,c.State,max(o.AddDate) as LastOrderDate,"
                + "datediff(curdate(),max(o.AddDate)) as Days,if(datediff(curdate(),max(o.AddDate))<=if(@Days>=0,@Days,c.PurchasingCycle),'活跃','不活跃') as IsActive"
                + " from ClientInfo c left join WareHouseOrderTicket o on o.ClientNo=c.ClientNo and o.State<>'作废'"
                + " where c.CustomerCode=@CustomerCode and (@XsUserID='' or c.XsUserID=@XsUserID) and (@Area='' or c.Area=@Area) and (@ClientState='' or c.State=@ClientState)"
                + " and c.XsUserTrueName like concat('%',@XsUserTrueName,'%') and c.ClientName like concat('%',@ClientName,'%')" + (map ? " and c.LongitudeAndLatitude<>''" : "")
                + " group by c.ClientNo) t where @Type='' or IsActive=@Type order by coalesce(Days,99999)" + (sort == "desc" || sort == "降序" ? " desc" : "") + ",ClientNo"
                + (size > 0 ? " limit @skip,@size" : ""), pars);
        }

        /// <summary>连同最新的处理意见Reply</summary>
        internal string ClientApplies(string where, Hashtable pars)
        {
            // Reply is the content of the request's detail with the highest ID, or null when it
            // has none. where follows "and " and must be a complete condition.
            return CompanyRowsJson("select a.ID,a.ClientNo,a.ClientName,a.Userid,a.Type,a.GoodsName,a.Content,a.PicUrl,a.State,a.AddDate,"
                + "(select d.Content from ClientNewGoodsApplyDetail d where d.ApplyID=a.ID order by d.ID desc limit 1) as Reply from ClientNewGoodsApply a where a.CustomerCode=@CustomerCode and " + where + " order by a.ID desc", pars);
        }

        /// <summary>JSON的一个或一组对象，在一个事务中插入；失败时fail</summary>
        private void InsertJsonRows(ReturnModel md, string json, string sql, string msg, params string[] cols)
        {
            // The first non-blank character decides whether the JSON is an array or a single
            // object.
            List<Hashtable> rows = json.TrimStart().StartsWith("[") ? Tools.JsonToModel2<Hashtable>(json) : new List<Hashtable> { Tools.JsonToModel2Single<Hashtable>(json) };
            List<BathSqlModel> list = rows.Select(r => new BathSqlModel { Sql = sql, Pars = WithCustomerCode(Pick(r, cols)) }).ToList();
            // An empty array fails. Otherwise every row is saved in one Tran.
            if (list.Count == 0) Fail(md, msg); else Tran(md, list, msg);
        }

        /// <summary>CustomerCode为空时用本公司</summary>
        private Hashtable WithCustomerCode(Hashtable p)
        {
            // Fills the company only when the key is missing or empty, and changes the caller's
            // table in place.
            if (DataHelper.ToStringNew(p["CustomerCode"]) == "") p["CustomerCode"] = _CustomerCode;
            return p;
        }

        private string CompanyRowsJson(string sql, Hashtable p)
        {
            // CustomerCode is always bound, and queries without @CustomerCode simply ignore it.
            return Tools.ModelToJson(_CDAL.Query(sql, WithCustomerCode(p)));
        }
    }
}
