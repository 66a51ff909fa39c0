/*
 * Home-page interface methods: notices with read flags, activity-theme goods, new-goods requests,
 * page-module JSON and module-driven goods lists. Home-page goods are always enabled goods with a
 * price in the account's area from GetClientArea. ThemeGoods selects them by activity theme.
 * ModuleGoods selects them by a module type, which ModuleCond turns into a where condition, with
 * callers adding their own select list and a tail of conditions, ordering and paging.
 */
using MySqlDAL;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        public string Post_UserLikeTable_Modifity(string username, string password, string UserType, string Userid, string UseridName, string LikeType, string UserLike)
        {
            return new MysqlBLL().Post_UserLikeTable_Modifity(username, password, UserType, Userid, UseridName, LikeType, UserLike);
        }

        public string Get_UserLikeTable(string username, string password, string UserType, string Userid, string LikeType)
        {
            return new MysqlBLL().Get_UserLikeTable(username, password, UserType, Userid, LikeType);
        }

        /// <summary>启用的公告；IsRead 是/否：该账号读过</summary>
        public string Get_HomeNotice(string username, string password, string Userid)
        {
            // The left join on this Userid's read records makes IsRead 是 only when such a record
            // exists.
            return AnswerRows(username, password, "select n.ID,n.Title,n.Content,n.AddDate,if(r.ID is null,'否','是') as IsRead from PhomeMainEditHtml n"
                + " left join PhomeMainEditHtmlReadlyTable r on r.MainEditID=n.ID and r.Userid=@Userid where n.CustomerCode=@CustomerCode and n.IsEnable='是' order by n.AddDate desc,n.ID desc",
                new Hashtable { { "Userid", Userid }, { "CustomerCode", _CustomerCode } });
        }

        /// <summary>每个账号每条公告只记一次</summary>
        public string PhomeMainEditHtmlReadlyTable_insert(string username, string password, string Userid, string MainEditID)
        {
            // The insert…select inserts nothing for an unknown notice ID, which Changed turns into
            // 没有该公告. A repeat read hits the duplicate key, and ReadDate=ReadDate keeps the first
            // read time.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("insert into PhomeMainEditHtmlReadlyTable (MainEditID,Userid) select ID,@Userid from PhomeMainEditHtml where ID=@MainEditID"
                + " on duplicate key update ReadDate=ReadDate", new Hashtable { { "Userid", Userid }, { "MainEditID", MainEditID } }), "没有该公告"));
        }

        /// <summary>[{ActivityTheme, Goods:[...]}]</summary>
        public string Get_Phome_List_Batch(string username, string password, string userid)
        {
            // An empty theme with int.MaxValue as the limit takes every theme. The rows are then
            // grouped into one entry per ActivityTheme, each row given as a column-to-value map.
            return Answer(username, password, md => md.result = Tools.ModelToJson(ThemeGoods(userid, "", int.MaxValue).Rows.Cast<DataRow>().GroupBy(r => r["ActivityTheme"])
                .Select(g => new Dictionary<string, object> { { "ActivityTheme", g.Key }, { "Goods", g.Select(Row) } }).ToList()));
        }

        public string Get_PhoneHome_List(string username, string password, string userid, string ActivityTheme, int Number)
        {
            return Answer(username, password, md => md.result = Tools.ModelToJson(ThemeGoods(userid, ActivityTheme, Number)));
        }

        public string ClientNewGoodsApply_Upload(string username, string password, string jsonData)
        {
            // Pick limits the JSON to six fields. The client fields are copied from ClientInfo, so
            // an unknown ClientNo inserts nothing and answers 商家不存在.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("insert into ClientNewGoodsApply (CustomerCode,ClientNo,ClientName,Userid,Type,GoodsName,Content,PicUrl)"
                + " select CustomerCode,ClientNo,ClientName,@Userid,@Type,@GoodsName,@Content,@PicUrl from ClientInfo where ClientNo=@ClientNo",
                Pick(Tools.JsonToModel2Single<Hashtable>(jsonData), "ClientNo", "Userid", "Type", "GoodsName", "Content", "PicUrl")), "商家不存在"));
        }

        public string ClientNewGoodsApply_Get(string username, string password, string CustomerCode, string ClientNo, string Userid, string Type)
        {
            // An empty Userid or Type disables that filter, and CustomerCode is passed on with the
            // condition.
            return Answer(username, password, md => md.result = new MysqlBLL().ClientApplies("a.ClientNo=@ClientNo and (@Userid='' or a.Userid=@Userid) and (@Type='' or a.Type=@Type)",
                new Hashtable { { "CustomerCode", CustomerCode }, { "ClientNo", ClientNo }, { "Userid", Userid }, { "Type", Type } }));
        }

        /// <summary>结果为该账号公司的模板JSON</summary>
        public string Get_PhomeModuleJson(string username, string password, string AccountNo, string ModuleNo)
        {
            return Answer(username, password, md =>
            {
                DataTable dt = _CDAL.Query("select m.ModuleJson from PhomeModule m join ClientInfo c on c.CustomerCode=m.CustomerCode join ClientAccountNo a on a.ClientNo=c.ClientNo"
                    + " where a.AccountNo=@AccountNo and m.ModuleNo=@ModuleNo order by m.ID desc limit 1", new Hashtable { { "AccountNo", AccountNo }, { "ModuleNo", ModuleNo } });
                // ModuleJson is returned as stored, without serialising it again.
                if (dt.Rows.Count == 0) Fail(md, "没有该模板");
                else md.result = DataHelper.ToStringNew(dt.Rows[0]["ModuleJson"]);
            });
        }

        /// <summary>pageRows为第几页（从1起）；CagegoryID为二级类（空为不限）</summary>
        public string Get_ModuleHomeGoods_List(string username, string password, string userid, string ConSystemType, string ConValueID, int pageRows, int pageSize, string CagegoryID)
        {
            // pageRows is the page number: page 3 with pageSize 20 gives skip 40, and page 0 or
            // below is treated as page 1.
            return Answer(username, password, md => md.result = Tools.ModelToJson(ModuleGoods(md, "select g.SignID,g.GoodsCode,g.GoodsName,g.DictContent,g.ImgUrl,p.Price,c.CagegoryID,c.CategoryName",
                userid, ConSystemType, ConValueID, " and (@CagegoryID='' or c.CagegoryID=@CagegoryID) order by g.GoodsCode,g.SignID limit @skip,@size",
                new Hashtable { { "CagegoryID", CagegoryID }, { "skip", (System.Math.Max(pageRows, 1) - 1) * pageSize }, { "size", pageSize } })));
        }

        public string Get_ModuleHomeGoodsGroup_List(string username, string password, string userid, string ConSystemType, string ConValueID)
        {
            // Same goods filter, but it returns distinct second-level categories instead of goods,
            // with no paging.
            return Answer(username, password, md => md.result = Tools.ModelToJson(ModuleGoods(md, "select distinct c.CagegoryID,c.CategoryName,c.ImgUrl", userid, ConSystemType, ConValueID,
                " order by c.CagegoryID", new Hashtable())));
        }

        /// <summary>片区内有价格的启用货物，主题空为全部</summary>
        private DataTable ThemeGoods(string userid, string theme, int number)
        {
            // An empty theme lists every theme. The limit caps rows across all themes together,
            // taken in theme, Sort and ID order.
            return _CDAL.Query("select a.ActivityTheme,g.SignID,g.GoodsCode,g.GoodsName,g.DictContent,g.ImgUrl,p.Price from PhoneHomeActivity a join Goods g on g.SignID=a.SignID and g.IsEnable='是'"
                + " join GoodsPrice p on p.SignID=g.SignID and p.Area=@Area where a.CustomerCode=@CustomerCode and (@Theme='' or a.ActivityTheme=@Theme) order by a.ActivityTheme,a.Sort,a.ID limit @Number",
                new Hashtable { { "Area", GetClientArea(userid, _CustomerCode) }, { "CustomerCode", _CustomerCode }, { "Theme", theme }, { "Number", number } });
        }

        /// <summary>ConValueID：分类ID或标签名（货物或二级类的标签）</summary>
        private static readonly Dictionary<string, string> ModuleCond = new Dictionary<string, string>
        {
            { "一级分类", "c.ParentCagegoryID=@ConValueID" }, { "二级分类", "c.CagegoryID=@ConValueID" }, { "三级分类", "t.ThirdCagegoryID=@ConValueID" },
            { "标签", "exists (select 1 from LabRelateInfo l where l.LabName=@ConValueID and l.IsEnable='是' and l.CustomerCode=@CustomerCode"
                + " and (l.RelateMod='GoodsCode' and l.RelateID=g.GoodsCode or l.RelateMod='GoodsCagegoryID' and l.RelateID=c.CagegoryID))" }
        };

        /// <summary>片区内有价格的启用货物；类型不认识时fail</summary>
        private DataTable ModuleGoods(ReturnModel md, string select, string userid, string ConSystemType, string ConValueID, string tail, Hashtable pars)
        {
            string cond;
            // 一级, 二级 and 三级分类 compare ConValueID with a category ID. 标签 matches an enabled label
            // of this company attached to the goods code or to its second-level category. An
            // unknown type fails but still returns an empty table, which callers serialise into
            // result.
            if (!ModuleCond.TryGetValue(ConSystemType ?? "", out cond)) { Fail(md, "模板类型有误"); return new DataTable(); }
            // These keys are written into the caller's own Hashtable, next to any keys it already
            // holds such as CagegoryID, skip and size.
            pars["Area"] = GetClientArea(userid, _CustomerCode);
            pars["ConValueID"] = ConValueID;
            pars["CustomerCode"] = _CustomerCode;
            // tail is appended straight after cond, so it must begin with " and" or " order".
            return _CDAL.Query(select + " from Goods g join GoodsPrice p on p.SignID=g.SignID and p.Area=@Area join ThirdGoodsCategory t on t.ThirdCagegoryID=g.ThirdCagegoryID"
                + " join GoodsCategory c on c.CagegoryID=t.CagegoryID where g.IsEnable='是' and " + cond + tail, pars);
        }
    }
}
