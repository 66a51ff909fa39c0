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
            return Answer(username, password, md => _CDAL.Execute("insert into UserLikeTable (UserType,Userid,UseridName,LikeType,UserLike) values (@UserType,@Userid,@UseridName,@LikeType,@UserLike)"
                + " on duplicate key update UseridName=@UseridName,UserLike=@UserLike,UpdateDate=now()",
                new Hashtable { { "UserType", UserType }, { "Userid", Userid }, { "UseridName", UseridName }, { "LikeType", LikeType }, { "UserLike", UserLike } }));
        }

        public string Get_UserLikeTable(string username, string password, string UserType, string Userid, string LikeType)
        {
            return Answer(username, password, md => md.result = Tools.ModelToJson(_CDAL.Query("select ID,UserType,Userid,UseridName,LikeType,UserLike,UpdateDate from UserLikeTable"
                + " where UserType=@UserType and Userid=@Userid and (@LikeType='' or LikeType=@LikeType) order by LikeType",
                new Hashtable { { "UserType", UserType }, { "Userid", Userid }, { "LikeType", LikeType } })));
        }

        public string Get_PhoneHomeBanner(string username, string password, string userid)
        {
            return Answer(username, password, md => md.result = Tools.ModelToJson(_CDAL.Query("select ID,ImgUrl,LinkUrl,Sort from PhoneHomeBanner where CustomerCode=@CustomerCode order by Sort,ID",
                new Hashtable { { "CustomerCode", _CustomerCode } })));
        }

        /// <summary>未作废订单的订货数量与金额，按规格汇总；days为正数时取最近days天，否则取日期之间；area为空时取该员工的片区</summary>
        public string Get_GoodsSale_Statistics(string username, string password, string Userid, string BeginDate, string EndDate, string days, string CategoryName, string area)
        {
            return Answer(username, password, md => md.result = Tools.ModelToJson(_CDAL.Query("select d.SignID,d.GoodsCode,d.GoodsName,d.DictContent,c.CategoryName,sum(d.Quantity) as Quantity,sum(d.Money) as Money"
                + " from WareHouseOrderTicket o join WareHouseOrderTicketDetail d on d.TicketCode=o.TicketCode left join Goods g on g.SignID=d.SignID"
                + " left join ThirdGoodsCategory t on t.ThirdCagegoryID=g.ThirdCagegoryID left join GoodsCategory c on c.CagegoryID=t.CagegoryID"
                + " where o.State<>'作废' and (o.Area=@Area or @Area='' and o.Area in (select Area from UserArea where UserID=@UserID))"
                + " and (@CategoryName='' or c.CategoryName=@CategoryName or g.ParentCagegoryName=@CategoryName)"
                + " and (@Days>0 and o.AddDate>=curdate()-interval (@Days-1) day or @Days<=0 and date(o.AddDate) between @BeginDate and @EndDate)"
                + " group by d.SignID,d.GoodsCode,d.GoodsName,d.DictContent,c.CategoryName order by Money desc,d.SignID",
                new Hashtable { { "UserID", Userid }, { "Area", area }, { "CategoryName", CategoryName }, { "Days", DataHelper.ToInt(days) }, { "BeginDate", BeginDate }, { "EndDate", EndDate } })));
        }

        public string Get_Client_IsActive(string username, string password, string Type, string XsUserid, string XsUserName, string Area, string ClientName, string Sort, string ClientState, int skipsize, int pagessize, string days)
        {
            return Answer(username, password, md => md.result = Tools.ModelToJson(ActiveClients(new Hashtable { { "Type", Type }, { "XsUserID", XsUserid }, { "XsUserTrueName", XsUserName },
                { "Area", Area }, { "ClientName", ClientName }, { "Sort", Sort }, { "ClientState", ClientState }, { "days", days } }, false, skipsize, pagessize)));
        }

        public string Post_ClientVisitBySalesPerson_Insert(string username, string password, string JsonModel)
        {
            return Answer(username, password, md =>
            {
                Hashtable ht = JsonFields(Tools.JsonToModel2Single<Hashtable>(JsonModel), "ClientNo", "Type", "UserID", "Content", "Address", "PicUrl");
                ht["CustomerCode"] = _CustomerCode;
                Changed(md, _CDAL.Execute("insert into ClientVisit (CustomerCode,ClientNo,ClientName,Type,UserID,TrueName,Content,Address,PicUrl)"
                    + " select @CustomerCode,c.ClientNo,c.ClientName,@Type,u.UserID,u.TrueName,@Content,@Address,@PicUrl from ClientInfo c join SysUser u on u.UserID=@UserID where c.ClientNo=@ClientNo", ht), "商家或销售员不存在");
            });
        }

        public string Get_ClientInfo_Visit(string username, string password, string ClientNo, string Type)
        {
            return Answer(username, password, md => md.result = Tools.ModelToJson(_CDAL.Query(VisitSql + "ClientNo=@ClientNo and (@Type='' or Type=@Type) order by VisitDate desc,ID desc",
                new Hashtable { { "CustomerCode", _CustomerCode }, { "ClientNo", ClientNo }, { "Type", Type } })));
        }

        /// <summary>日期之间每个销售员的拜访次数与拜访商家数；userid为空时全部销售员</summary>
        public string Get_SalesReturnVisitStatisticsPro(string username, string password, string userid, string BeginDate, string EndDate)
        {
            return Answer(username, password, md => md.result = Tools.ModelToJson(_CDAL.Query("select UserID,TrueName,count(*) as VisitCount,count(distinct ClientNo) as ClientCount from ClientVisit where CustomerCode=@CustomerCode and "
                + VisitWhere + " group by UserID,TrueName order by UserID", new Hashtable { { "CustomerCode", _CustomerCode }, { "UserID", userid }, { "BeginDate", BeginDate }, { "EndDate", EndDate } })));
        }

        public string Get_VisistRecord_Detail(string username, string password, string userid, string BeginDate, string EndDate)
        {
            return Answer(username, password, md => md.result = Tools.ModelToJson(_CDAL.Query(VisitSql + VisitWhere + " order by VisitDate desc,ID desc",
                new Hashtable { { "CustomerCode", _CustomerCode }, { "UserID", userid }, { "BeginDate", BeginDate }, { "EndDate", EndDate } })));
        }

        /// <summary>有位置的商家及活跃状态；QueryJson的键同Get_Client_IsActive（Type XsUserID Area ClientName ClientState days）</summary>
        public string Get_MapSignSourceData(string username, string password, string QueryJson)
        {
            return Answer(username, password, md => md.result = Tools.ModelToJson(ActiveClients(Tools.JsonToModel2Single<Hashtable>(QueryJson), true, 0, 0)));
        }

        public string ClientNewGoodsApply_Get(string username, string password, string CustomerCode, string StrWhere)
        {
            return Answer(username, password, md => md.result = ClientApplies(CustomerCode, "(a.GoodsName like concat('%',@StrWhere,'%') or a.ClientName like concat('%',@StrWhere,'%'))",
                new Hashtable { { "StrWhere", StrWhere } }));
        }

        /// <summary>员工对新品需求的处理意见（ApplyID UserID Content），需求变为已处理</summary>
        public string ClientNewGoodsApplyDetail_Upload(string username, string password, string jsondata)
        {
            return Answer(username, password, md =>
            {
                Hashtable ht = JsonFields(Tools.JsonToModel2Single<Hashtable>(jsondata), "ApplyID", "UserID", "Content");
                if (_CDAL.Query("select ID from ClientNewGoodsApply where ID=@ApplyID", ht).Rows.Count == 0) { md.isok = "fail"; md.msg = "没有该新品需求"; return; }
                if (!_CDAL.CommonTranBathSqlPar(new List<BathSqlModel> { _CDAL.CommonInsert_ReturnBathSql("ClientNewGoodsApplyDetail", ht, ""),
                    new BathSqlModel { Sql = "update ClientNewGoodsApply set State='已处理' where ID=@ApplyID", Pars = ht } })) { md.isok = "fail"; md.msg = "保存处理意见失败"; }
            });
        }

        public string Get_GoodsCompetitor_Query(string username, string password, string CustomerCode, string GoodsCode)
        {
            return Answer(username, password, md => md.result = Tools.ModelToJson(_CDAL.Query("select ID,GoodsCode,GoodsName,Competitor,Price,UserID,AddDate from GoodsCompetitor"
                + " where CustomerCode=@CustomerCode and (@GoodsCode='' or GoodsCode=@GoodsCode) order by AddDate desc,ID desc",
                new Hashtable { { "CustomerCode", CompanyOr(CustomerCode) }, { "GoodsCode", GoodsCode } })));
        }

        /// <summary>一条或一组行情价格（GoodsCode Competitor Price UserID）；货物不存在时fail</summary>
        public string Post_GoodsCompetitor_Insert(string username, string password, string JsonData)
        {
            return Answer(username, password, md => InsertJsonRows(md, JsonData, "insert into GoodsCompetitor (CustomerCode,GoodsCode,GoodsName,Competitor,Price,UserID)"
                + " values (@CustomerCode,@GoodsCode,(select GoodsName from Goods where GoodsCode=@GoodsCode limit 1),@Competitor,@Price,@UserID)", "货物不存在或价格有误",
                "GoodsCode", "Competitor", "Price", "UserID"));
        }

        /// <summary>新品提交（Userid GoodsName DictContent Price Des），结果为新品的ID</summary>
        public string Post_NewGoodsAdd_Insert(string username, string password, string JsonData)
        {
            return Answer(username, password, md =>
            {
                Hashtable ht = JsonFields(Tools.JsonToModel2Single<Hashtable>(JsonData), "CustomerCode", "Userid", "GoodsName", "DictContent", "Price", "Des");
                ht["CustomerCode"] = CompanyOr(DataHelper.ToStringNew(ht["CustomerCode"]));
                One(md, _CDAL.Query("insert into NewGoodsApply (CustomerCode,Userid,GoodsName,DictContent,Price,Des) values (@CustomerCode,@Userid,@GoodsName,@DictContent,@Price,@Des);"
                    + " select last_insert_id() as ID", ht), "新品保存失败");
            });
        }

        /// <summary>一张或一组新品图片（ApplyID PicUrl）；新品不存在时fail</summary>
        public string Post_NewGoodsAdd_Picture_Insert(string username, string password, string JsonData)
        {
            return Answer(username, password, md => InsertJsonRows(md, JsonData, "insert into NewGoodsApplyPicture (ApplyID,PicUrl) values ((select ID from NewGoodsApply where ID=@ApplyID),@PicUrl)",
                "新品不存在", "ApplyID", "PicUrl"));
        }

        /// <summary>ID为空时按状态（type，空为全部）和提交人列出新品，否则该新品连同图片Pictures</summary>
        public string Get_NewGoodsApply_List(string username, string password, string CustomerCode, string Userid, string type, string ID)
        {
            return Answer(username, password, md =>
            {
                Hashtable pars = new Hashtable { { "CustomerCode", CompanyOr(CustomerCode) }, { "Userid", Userid }, { "State", type }, { "ID", ID } };
                string sql = "select a.ID,a.Userid,u.TrueName,a.GoodsName,a.DictContent,a.Price,a.Des,a.State,a.AddDate from NewGoodsApply a left join SysUser u on u.UserID=a.Userid where a.CustomerCode=@CustomerCode and ";
                if (string.IsNullOrEmpty(ID))
                {
                    md.result = Tools.ModelToJson(_CDAL.Query(sql + "(@Userid='' or a.Userid=@Userid) and (@State='' or a.State=@State) order by a.ID desc", pars));
                    return;
                }
                List<Dictionary<string, object>> one = RowDicts(_CDAL.Query(sql + "a.ID=@ID", pars));
                if (one.Count == 0) { md.isok = "fail"; md.msg = "没有该新品"; return; }
                one[0]["Pictures"] = _CDAL.Query("select ID,PicUrl from NewGoodsApplyPicture where ApplyID=@ID order by ID", pars);
                md.result = Tools.ModelToJson(one[0]);
            });
        }

        private const string VisitSql = "select ID,ClientNo,ClientName,Type,UserID,TrueName,Content,Address,PicUrl,VisitDate from ClientVisit where CustomerCode=@CustomerCode and ";
        private const string VisitWhere = "(@UserID='' or UserID=@UserID) and date(VisitDate) between @BeginDate and @EndDate";

        /// <summary>
        /// 本公司商家及最后订货日期LastOrderDate、距今天数Days、IsActive（days天内有未作废订单为活跃，days不是数字时用商家的采购周期）；
        /// q的键为条件（空为不限），Sort为desc/降序时天数多的在前；map时只要有位置的商家；size大于0时分页
        /// </summary>
        private DataTable ActiveClients(Hashtable q, bool map, int skip, int size)
        {
            Hashtable pars = new Hashtable { { "CustomerCode", _CustomerCode }, { "skip", skip }, { "size", size } };
            foreach (string k in new[] { "Type", "XsUserID", "XsUserTrueName", "Area", "ClientName", "ClientState" }) pars[k] = DataHelper.ToStringNew(q[k]);
            int days;
            pars["Days"] = int.TryParse(DataHelper.ToStringNew(q["days"]), out days) ? days : -1;
            string sort = DataHelper.ToStringNew(q["Sort"]);
            return _CDAL.Query("select * from (select c.ClientNo,c.ClientName,c.Area,c.TelNo,c.Address,c.LongitudeAndLatitude,c.XsUserID,c.XsUserTrueName,c.State,max(o.AddDate) as LastOrderDate,"
                + "datediff(curdate(),max(o.AddDate)) as Days,if(datediff(curdate(),max(o.AddDate))<=if(@Days>=0,@Days,c.PurchasingCycle),'活跃','不活跃') as IsActive"
                + " from ClientInfo c left join WareHouseOrderTicket o on o.ClientNo=c.ClientNo and o.State<>'作废'"
                + " where c.CustomerCode=@CustomerCode and (@XsUserID='' or c.XsUserID=@XsUserID) and (@Area='' or c.Area=@Area) and (@ClientState='' or c.State=@ClientState)"
                + " and c.XsUserTrueName like concat('%',@XsUserTrueName,'%') and c.ClientName like concat('%',@ClientName,'%')" + (map ? " and c.LongitudeAndLatitude<>''" : "")
                + " group by c.ClientNo) t where @Type='' or IsActive=@Type order by coalesce(Days,99999)" + (sort == "desc" || sort == "降序" ? " desc" : "") + ",ClientNo"
                + (size > 0 ? " limit @skip,@size" : ""), pars);
        }

        /// <summary>商家新品需求列表（连同最新的处理意见Reply），条件接在本公司之后</summary>
        internal string ClientApplies(string CustomerCode, string where, Hashtable pars)
        {
            pars["CustomerCode"] = CompanyOr(CustomerCode);
            return Tools.ModelToJson(_CDAL.Query("select a.ID,a.ClientNo,a.ClientName,a.Userid,a.Type,a.GoodsName,a.Content,a.PicUrl,a.State,a.AddDate,"
                + "(select d.Content from ClientNewGoodsApplyDetail d where d.ApplyID=a.ID order by d.ID desc limit 1) as Reply from ClientNewGoodsApply a where a.CustomerCode=@CustomerCode and " + where + " order by a.ID desc", pars));
        }

        /// <summary>JSON的一个对象或一组对象，每个取出cols（加上CustomerCode）用sql在一个事务中插入；失败时fail并给msg</summary>
        private void InsertJsonRows(ReturnModel md, string json, string sql, string msg, params string[] cols)
        {
            List<Hashtable> rows = json.TrimStart().StartsWith("[") ? Tools.JsonToModel2<Hashtable>(json) : new List<Hashtable> { Tools.JsonToModel2Single<Hashtable>(json) };
            List<BathSqlModel> list = rows.Select(r => { Hashtable h = JsonFields(r, cols); h["CustomerCode"] = CompanyOr(DataHelper.ToStringNew(r["CustomerCode"])); return new BathSqlModel { Sql = sql, Pars = h }; }).ToList();
            if (list.Count == 0 || !_CDAL.CommonTranBathSqlPar(list)) { md.isok = "fail"; md.msg = msg; }
        }

        private string CompanyOr(string CustomerCode)
        {
            return string.IsNullOrEmpty(CustomerCode) ? _CustomerCode : CustomerCode;
        }

        /// <summary>JSON对象中取出给定的列，缺的为空串</summary>
        internal static Hashtable JsonFields(Hashtable ht, params string[] cols)
        {
            return new Hashtable(cols.ToDictionary(c => c, c => ht[c] ?? ""));
        }

        internal static List<Dictionary<string, object>> RowDicts(DataTable dt)
        {
            return dt.Rows.Cast<DataRow>().Select(r => dt.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c])).ToList();
        }
    }
}
