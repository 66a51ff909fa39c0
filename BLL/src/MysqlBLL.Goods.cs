/*
 * Serves the goods requests: listing categories and goods per sales area, editing goods, pictures
 * and prices, copying goods to other companies, and flagging unsold goods for removal. Every
 * public method passes the credentials to Answer, either directly or through Reply, which turns
 * the lambda's result into JSON. Reads build SQL over Goods, GoodsPrice, the three category tables
 * and GoodsPicture. They are scoped by an area chosen in GoodsArea and by company through
 * _CustomerCode. Writes that must land together go to Tran or TranSome as lists of BathSqlModel.
 * After a successful write that changes names, categories, prices or the enabled flag,
 * InvalidateGoodsAreas clears the category tree cache of every area it touched.
 */
using MySqlDAL;
using MySqlDAL.CommonModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        public string Get_Channel_list(string username, string password, string strwhere, string userid)
        {
            // Returns exactly what Get_ParentGoodsCategory_list returns for the same arguments.
            return Get_ParentGoodsCategory_list(username, password, strwhere, userid);
        }

        /// <summary>片区内有启用商品的一级类；strwhere匹配类名</summary>
        public string Get_ParentGoodsCategory_list(string username, string password, string strwhere, string userid)
        {
            return Reply(username, password, () =>
            {
                // The area always comes from the user here (GoodsArea with an empty area).
                // GoodsRelation with an empty parent name keeps every enabled relation row, so ids
                // is the set of first-level IDs that have at least one enabled goods in that area.
                var ids = new HashSet<string>(GoodsRelation(GoodsArea("", userid), "").Select(r => r["ParentCagegoryID"].ToString()));
                // A first-level row is kept only if its ID is in ids and its name contains
                // strwhere. A null strwhere becomes "", and every name contains "", so no name
                // filter applies. For example, ids {1,3} and strwhere "果" keep row 3 only if its
                // name contains that character.
                return _GoodDAL.GetParentGoodsCategoryList(userid).AsEnumerable()
                    .Where(r => ids.Contains(r["ParentCagegoryID"].ToString()) && r["ParentCagegoryName"].ToString().Contains(strwhere ?? "")).Select(Row).ToList();
            });
        }

        public string Get_GoodsDetail_list(string username, string password, string ParentCagegoryName, string userid, string area, string SearchWord)
        {
            // An explicit area wins over the user's own area. A null or empty SearchWord becomes
            // the pattern "%%" in GoodsDetail, which lists every enabled goods of the category in
            // that area.
            return Reply(username, password, () => GoodsDetail(ParentCagegoryName, GoodsArea(area, userid), SearchWord));
        }

        public string Get_GoodsCategory_list(string username, string password, string ParentCagegoryName, string CustomerCode)
        {
            // Lists every second-level category under the named first-level category, matched
            // through ParentCagegoryID. Unlike the first-level list, it does not check area or
            // enabled goods.
            return Reply(username, password, () => _CDAL.Query(
                "select c.CagegoryID,c.CategoryName,c.ImgUrl from GoodsCategory c join ParentGoodsCategory p on p.ParentCagegoryID=c.ParentCagegoryID where p.ParentCagegoryName=@Name order by c.CagegoryID",
                new Hashtable { { "Name", ParentCagegoryName } }));
        }

        public string Get_ThirdGoodsCategory_list(string username, string password, string CagegoryID, string CustomerCode)
        {
            return Reply(username, password, () => _CDAL.Query(
                "select ThirdCagegoryID,ThirdCategoryName from ThirdGoodsCategory where CagegoryID=@CagegoryID order by ThirdCagegoryID",
                new Hashtable { { "CagegoryID", CagegoryID } }));
        }

        public string Get_AllGoodsNew(string username, string password)
        {
            // Returns one row per spec (SignID). Ordering by GoodsCode first keeps the specs of
            // one code next to each other.
            return Reply(username, password, () => _CDAL.Query("select * from Goods order by GoodsCode,SignID", null));
        }

        /// <summary>全部商品连同分类名和各片区价格（每个片区一行）</summary>
        public string Get_AllGoodsAndSubsidiaryInfo(string username, string password)
        {
            // GoodsPrice is left-joined, so a spec with no price still appears once with null Area
            // and Price. A spec priced in three areas appears three times.
            return Reply(username, password, () => _CDAL.Query(
                "select g.*,c.CagegoryID,c.CategoryName,t.ThirdCategoryName,p.Area,p.Price from Goods g" + CategoryJoins + " left join GoodsPrice p on p.SignID=g.SignID order by g.GoodsCode,g.SignID,p.Area", null));
        }

        public string Get_AllBaseGoods(string username, string password, string GoodsCode)
        {
            // BaseGoods wraps the code in %, so an empty GoodsCode matches every code.
            return Reply(username, password, () => BaseGoods("GoodsCode", GoodsCode));
        }

        /// <summary>type 2 按编码，否则按名称</summary>
        public string Get_AllBaseGoods_xcx(string username, string password, string type, string name)
        {
            // Only the exact string "2" searches codes; null or any other value searches names.
            // Both column names are fixed literals because BaseGoods splices the field into the
            // SQL.
            return Reply(username, password, () => BaseGoods(type == "2" ? "GoodsCode" : "GoodsName", name));
        }

        /// <summary>type 1 按一级类名，否则按二级类名；IsCommon 是否商家的常用商品</summary>
        public string Get_GoodsDetail_list_xcx(string username, string password, string type, string CategoryName, string userid, string area, string ClientNo)
        {
            // The whole condition is parenthesized because GoodsInArea prefixes it with "and";
            // without the parentheses the "or" would bypass the area and enabled filters. @Name is
            // matched either against the first-level name stored on Goods or against the
            // second-level name from CategoryJoins (alias c). IsCommon is worked out per spec for
            // the given ClientNo.
            return Reply(username, password, () => GoodsInArea(GoodsArea(area, userid),
                "(@Type='1' and g.ParentCagegoryName=@Name or @Type<>'1' and c.CategoryName=@Name)",
                new Hashtable { { "Type", type }, { "Name", CategoryName }, { "ClientNo", ClientNo } },
                ",if(exists(select 1 from ClientCommonGoods cc where cc.ClientNo=@ClientNo and cc.SignID=g.SignID),'是','否') IsCommon"));
        }

        public string Get_CategoryNamelistByArea_xcx(string username, string password, string area, string ParentCagegoryName)
        {
            // The area is used as given, without the GoodsArea fallback. The relation rows are
            // grouped by CagegoryID, so each second-level category appears once, and its name is
            // taken from the group's first row.
            return Reply(username, password, () => GoodsRelation(area, ParentCagegoryName)
                .GroupBy(r => r["CagegoryID"].ToString()).Select(g => new { CagegoryID = g.Key, CategoryName = g.First()["CategoryName"].ToString() }).ToList());
        }

        /// <summary>OPType 收藏/删除：门店的每个账号</summary>
        public string Post_ClientCommonMod(string username, string password, string GoodsCode, string GoodsName, string StoreNo, string XSUserID, string OPType)
        {
            return Answer(username, password, md =>
            {
                // The store must have at least one account, because ChangeCommonGoods adds or
                // removes goods for every account whose StoreNo matches. The affected-row count it
                // returns is not put in the response.
                if (OPType != "收藏" && OPType != "删除") Fail(md, "操作类型只能是收藏或删除");
                else if (_CDAL.Query("select 1 from ClientAccountNo where StoreNo=@StoreNo", new Hashtable { { "StoreNo", StoreNo } }).Rows.Count == 0) Fail(md, "该门店没有账号");
                else ChangeCommonGoods(OPType == "收藏", "StoreNo", StoreNo, GoodsCode);
            });
        }

        public string Get_Dictconent(string username, string password, string userid)
        {
            // The empty type makes GoodsDict return every dictionary type.
            return Reply(username, password, () => GoodsDict(""));
        }

        public string Get_GoodsImgList(string username, string password, string goodsCode, string userid)
        {
            return Reply(username, password, () => GoodsPictures(goodsCode));
        }

        public string Get_GoodsIntroduce(string username, string password, string goodsCode, string userid)
        {
            // Specs of one goods share the GoodsCode, so "limit 1" returns a single row for the
            // goods. One receives that table together with the message for the case where nothing
            // was found.
            return Answer(username, password, md => One(md, _CDAL.Query("select GoodsCode,GoodsName,Introduce from Goods where GoodsCode=@GoodsCode limit 1",
                new Hashtable { { "GoodsCode", goodsCode } }), "没有找到该商品"));
        }

        public string Get_GoodsAllPicture(string username, string password, string userid)
        {
            // With an empty code, the (@GoodsCode='' or …) test in GoodsPictures is true for every
            // row, so every picture is listed.
            return Reply(username, password, () => GoodsPictures(""));
        }

        /// <summary>json: [{GoodsCode, PictureNum}]</summary>
        public string Post_UpdatePictureNum(string username, string password, string json)
        {
            // Each parsed JSON object is used directly as the parameter set, so its keys must be
            // GoodsCode and PictureNum. All updates are sent to Tran as one list.
            return Answer(username, password, md => Tran(md, Tools.JsonToModel2<Hashtable>(json).Select(x => new BathSqlModel {
                Sql = "update Goods set PictureNum=@PictureNum where GoodsCode=@GoodsCode", Pars = x }).ToList(), "图片数量保存失败"));
        }

        /// <summary>产地</summary>
        public string Get_Goods_DictContent(string username, string password, string userid)
        {
            return Reply(username, password, () => GoodsDict("产地"));
        }

        /// <summary>PicJson: [{PicUrl, Sort}]</summary>
        public string Post_BaseGoodsInsertPicture(string username, string password, string userid, string GoodsCode, string GoodsName, string PicJson)
        {
            return Answer(username, password, md =>
            {
                // Builds one insert per picture through CommonInsert_ReturnBathSql. Sort falls
                // back to 0 when the object has no Sort. GoodsName is taken from the caller, not
                // looked up.
                var list = Tools.JsonToModel2<Hashtable>(PicJson).Select(x => _CDAL.CommonInsert_ReturnBathSql("GoodsPicture", new Hashtable {
                    { "GoodsCode", GoodsCode }, { "GoodsName", GoodsName }, { "PicUrl", x["PicUrl"] }, { "Sort", x["Sort"] ?? 0 }, { "AddUser", userid } }, "")).ToList();
                // TranSome makes an empty PicJson array a failure instead of a success that saved
                // nothing.
                TranSome(md, list, "图片保存失败");
            });
        }

        /// <summary>删图；删的是商品的封面时清空商品ImgUrl</summary>
        public string DeletePicture_Goods(string username, string password, string userid, string ID, string GoodsName)
        {
            // The update must run before the delete: it joins GoodsPicture to find the picture's
            // URL, and after the delete that join would match nothing. The affected-row count is
            // handed to Changed with the not-found message.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update Goods g join GoodsPicture p on p.GoodsCode=g.GoodsCode and p.ID=@ID set g.ImgUrl='' where g.ImgUrl=p.PicUrl; delete from GoodsPicture where ID=@ID", new Hashtable { { "ID", ID } }), "没有找到该图片"));
        }

        /// <summary>该图设为封面（每个商品只一张），商品ImgUrl随之改</summary>
        public string Post_SetGoodsCoverPhonto(string username, string password, string userid, string ID, string GoodsCode)
        {
            return Answer(username, password, md =>
            {
                // The same table binds the existence check and both statements.
                Hashtable pars = new Hashtable { { "ID", ID }, { "GoodsCode", GoodsCode } };
                // The check ensures the picture belongs to GoodsCode. Without it, the first
                // statement would set every picture of the goods to '否', and the second would copy
                // another goods' picture URL. The first statement leaves exactly one '是' among the
                // goods' pictures. The second copies that picture's PicUrl to every spec with the
                // code.
                if (_CDAL.Query("select 1 from GoodsPicture where ID=@ID and GoodsCode=@GoodsCode", pars).Rows.Count == 0) Fail(md, "没有找到该图片");
                else Tran(md, Sqls(pars, "update GoodsPicture set IsCover=if(ID=@ID,'是','否') where GoodsCode=@GoodsCode",
                    "update Goods g join GoodsPicture p on p.ID=@ID set g.ImgUrl=p.PicUrl where g.GoodsCode=@GoodsCode"), "封面设置失败");
            });
        }

        /// <summary>Json: {GoodsCode, GoodsName, ThirdCagegoryID, IsEnable, Introduce}，改该编码的全部规格</summary>
        public string Post_UpdateBaseGoodsInfo(string username, string password, string Json, string OpUserName)
        {
            return Answer(username, password, md =>
            {
                Hashtable ht = Tools.JsonToModel2Single<Hashtable>(Json);
                // Adds the company code so the update reaches only shared goods (empty
                // CustomerCode) or this company's goods.
                ht["CustomerCode"] = _CustomerCode;
                // The inner joins resolve the third-level ID up to its first-level name, which is
                // copied into Goods.ParentCagegoryName. An unknown ThirdCagegoryID therefore
                // updates nothing and fails with the same message as an unknown code. On success,
                // every area priced for any spec of the code has its cache cleared, since names,
                // categories and the enabled flag show in the category tree.
                if (_CDAL.Execute("update Goods g join ThirdGoodsCategory t on t.ThirdCagegoryID=@ThirdCagegoryID join GoodsCategory c on c.CagegoryID=t.CagegoryID"
                    + " join ParentGoodsCategory p on p.ParentCagegoryID=c.ParentCagegoryID set g.GoodsName=@GoodsName,g.ThirdCagegoryID=t.ThirdCagegoryID,"
                    + "g.ParentCagegoryName=p.ParentCagegoryName,g.IsEnable=@IsEnable,g.Introduce=@Introduce where g.GoodsCode=@GoodsCode and g.CustomerCode in ('',@CustomerCode)", ht) == 0)
                    Fail(md, "没有找到该商品或分类");
                else InvalidateGoodsAreas(_CDAL.Query("select distinct p.Area from GoodsPrice p join Goods g on g.SignID=p.SignID where g.GoodsCode=@GoodsCode", ht).AsEnumerable().Select(r => r[0]));
            });
        }

        /// <summary>新片区：经营片区一行，每个有价格的规格按其第一个片区的价格加一行</summary>
        public string CreateArea_BathInsert(string username, string password, string UserID, string TrueName, string area)
        {
            return Answer(username, password, md =>
            {
                // One table binds the check and both inserts.
                Hashtable pars = new Hashtable { { "Area", area }, { "CustomerCode", _CustomerCode } };
                // Stops on an empty area or one that already has a price, so running it twice
                // never doubles prices. The CustomerArea insert is guarded by not exists, so it
                // adds at most one row. Each spec then gets the price of its alphabetically
                // smallest area. For example, a spec at 5 in "A" and 6 in "B" gets 5 in the new
                // area. Specs with no price get nothing. The cache is cleared only when Tran
                // reports success.
                if (string.IsNullOrEmpty(area) || _CDAL.Query("select 1 from GoodsPrice where Area=@Area limit 1", pars).Rows.Count > 0) Fail(md, "片区为空或已有价格");
                else if (Tran(md, Sqls(pars, "insert into CustomerArea (CustomerCode,Area) select @CustomerCode,@Area from dual where not exists (select 1 from CustomerArea where CustomerCode=@CustomerCode and Area=@Area)",
                    "insert into GoodsPrice (SignID,Area,Price) select p.SignID,@Area,p.Price from GoodsPrice p where p.Area=(select min(x.Area) from GoodsPrice x where x.SignID=p.SignID)"), "新建片区失败"))
                    InvalidateGoodsAreas(new[] { area });
            });
        }

        /// <summary>Json: [{SignID, Area, Price}]，全部成功或全部不改</summary>
        public string Post_BathUpdateGoodsPrice(string username, string password, string Json)
        {
            return Answer(username, password, md =>
            {
                var list = Tools.JsonToModel2<Hashtable>(Json);
                // The insert selects from Goods, so an unknown SignID inserts nothing and raises
                // no error. When the insert hits an existing key, only Price is overwritten. An
                // empty array fails through TranSome. On success, every area named in the input is
                // cleared, once each.
                if (TranSome(md, list.Select(x => new BathSqlModel {
                    Sql = "insert into GoodsPrice (SignID,Area,Price) select SignID,@Area,@Price from Goods where SignID=@SignID on duplicate key update Price=@Price", Pars = x }).ToList(), "价格修改失败"))
                    InvalidateGoodsAreas(list.Select(x => x["Area"]));
            });
        }

        /// <summary>列表以逗号分隔；已有该编码的公司跳过；结果为复制的规格数</summary>
        public string Post_GoodsCopayToOtherCompany(string username, string password, string OldCustomerCode, string NewCustomerCodeList, string GoodsCodeList, string OpUser)
        {
            return Answer(username, password, md =>
            {
                int n = 0;
                // The source company is skipped so its goods are never copied onto itself.
                foreach (string code in Split(NewCustomerCodeList).Where(x => x != OldCustomerCode))
                {
                    // Each copied spec gets a new SignID from a UUID without its dashes. Joining
                    // CustomerInfo makes an unknown target company insert nothing. Spaces are
                    // stripped from the code list because find_in_set compares items exactly. The
                    // not exists test works per code: if the target already has G1, none of G1's
                    // specs are copied, while G2's specs are copied and counted.
                    n += _CDAL.Execute("insert into Goods (SignID,GoodsCode,GoodsName,DictContent,ParentCagegoryName,ThirdCagegoryID,ImgUrl,IsEnable,CustomerCode,Introduce,PurchasePrice)"
                        + " select replace(uuid(),'-',''),g.GoodsCode,g.GoodsName,g.DictContent,g.ParentCagegoryName,g.ThirdCagegoryID,g.ImgUrl,g.IsEnable,c.CustomerCode,g.Introduce,g.PurchasePrice"
                        + " from Goods g join CustomerInfo c on c.CustomerCode=@New where g.CustomerCode=@Old and find_in_set(g.GoodsCode,@Codes)"
                        + " and not exists (select 1 from Goods x where x.CustomerCode=@New and x.GoodsCode=g.GoodsCode)",
                        new Hashtable { { "New", code }, { "Old", OldCustomerCode }, { "Codes", GoodsCodeList.Replace(" ", "") } });
                }
                // The result is the number of specs inserted across all target companies.
                md.result = n.ToString();
            });
        }

        /// <summary>30天内没有订货明细（作废的除外）的启用商品记为预下架，当天已记的不再记；结果为记录数</summary>
        public string AutoHandUnsoldGoodsOver30Days(string username, string password, string UserID, string TrueName)
        {
            // The 30 days count back from the current time, not from midnight. Orders whose ticket
            // is '作废' do not count as sales. The second not exists means running again on the same
            // day adds nothing. The result is the inserted row count as text.
            return Answer(username, password, md => md.result = _CDAL.Execute(
                "insert into GoodsBanRecord (SignID,GoodsCode,GoodsName,DictContent,AddUserID,AddUser) select g.SignID,g.GoodsCode,g.GoodsName,g.DictContent,@UserID,@TrueName from Goods g"
                + " where g.IsEnable='是' and g.CustomerCode in ('',@CustomerCode) and not exists (select 1 from WareHouseOrderTicketDetail d join WareHouseOrderTicket t on t.TicketCode=d.TicketCode"
                + " where d.SignID=g.SignID and t.State<>'作废' and t.AddDate>=now()-interval 30 day)"
                + " and not exists (select 1 from GoodsBanRecord r where r.SignID=g.SignID and r.State='预下架' and date(r.AddDate)=curdate())",
                new Hashtable { { "UserID", UserID }, { "TrueName", TrueName }, { "CustomerCode", _CustomerCode } }).ToString());
        }

        public string GetGoodsBanRecordToDay(string username, string password, string Json)
        {
            // Returns every ban record added on the database's current date, across all companies.
            return Reply(username, password, () => _CDAL.Query("select * from GoodsBanRecord where date(AddDate)=curdate() order by ID", null));
        }

        /// <summary>IDS 逗号分隔的当天预下架记录：停用其商品，记录标为已下架</summary>
        public string PostBanRecordByRecordToDay(string username, string password, string IDS, string TrueName)
        {
            return Answer(username, password, md =>
            {
                // Spaces are stripped so find_in_set matches each ID.
                Hashtable pars = new Hashtable { { "IDS", IDS.Replace(" ", "") }, { "TrueName", TrueName } };
                // One filter is shared by the area query and both updates, so all three see the
                // same records: today's records that are still '预下架'.
                const string picked = " where find_in_set(r.ID,@IDS) and r.State='预下架' and date(r.AddDate)=curdate()";
                // The areas must be read before the updates, because once the records become '已下架'
                // the filter no longer matches them. The left join with ifnull yields an '' area
                // for a spec that has no price, so such records still count.
                DataTable areas = _CDAL.Query("select distinct ifnull(p.Area,'') Area from GoodsBanRecord r left join GoodsPrice p on p.SignID=r.SignID" + picked, pars);
                // The goods update runs first because it joins records that are still '预下架'. If
                // the records were marked first, no goods would be disabled. The caches of the
                // areas read earlier are cleared only when Tran succeeds.
                if (areas.Rows.Count == 0) Fail(md, "没有可下架的记录");
                else if (Tran(md, Sqls(pars, "update Goods g join GoodsBanRecord r on r.SignID=g.SignID set g.IsEnable='否'" + picked,
                    "update GoodsBanRecord r set r.State='已下架',r.HandUser=@TrueName,r.HandDate=now()" + picked), "下架失败"))
                    InvalidateGoodsAreas(areas.AsEnumerable().Select(r => r[0]));
            });
        }

        /// <summary>
        /// Left joins keep goods whose third-level category is missing or unknown, with null
        /// category columns. The aliases t and c are used in callers' conditions.
        /// </summary>
        const string CategoryJoins = " left join ThirdGoodsCategory t on t.ThirdCagegoryID=g.ThirdCagegoryID left join GoodsCategory c on c.CagegoryID=t.CagegoryID";

        /// <summary>片区：给定的，否则商家账号的，否则员工的第一个片区</summary>
        internal string GoodsArea(string area, string userid)
        {
            // A non-empty area passed in always wins.
            if (!string.IsNullOrEmpty(area)) return area;
            area = GetClientArea(userid, _CustomerCode);
            // Otherwise the client area from GetClientArea is used, and when that is "" the user's
            // alphabetically first UserArea row is used.
            return area != "" ? area : DataHelper.ToStringNew(_CDAL.Query("select Area from UserArea where UserID=@UserID order by Area limit 1",
                new Hashtable { { "UserID", userid } }).AsEnumerable().Select(r => r[0]).FirstOrDefault());
        }

        /// <summary>片区内启用商品的分类关系行；一级类名为空时不按一级类过滤</summary>
        internal IEnumerable<DataRow> GoodsRelation(string area, string parentName)
        {
            // Filtering happens in memory after the DAL call. IsEnable must equal '是' exactly, and
            // an empty parentName keeps every first-level category.
            return _GoodDAL.GetGoodsCategoryRelationByArea(area).AsEnumerable()
                .Where(r => r["IsEnable"].ToString() == "是" && (string.IsNullOrEmpty(parentName) || r["ParentCagegoryName"].ToString() == parentName));
        }

        /// <summary>片区内启用的商品规格及价格；where为附加条件（c二级类），cols为附加列</summary>
        internal DataTable GoodsInArea(string area, string where, Hashtable pars, string cols = "")
        {
            // Writes Area into the caller's table. Callers must not use that key for anything
            // else.
            pars["Area"] = area;
            // The inner join on GoodsPrice drops specs that have no price in the area. where is
            // spliced in after "and", so it must be a complete, parenthesized condition.
            return _CDAL.Query("select g.SignID,g.GoodsCode,g.GoodsName,g.DictContent,g.ImgUrl,p.Price,p.Area" + cols + " from Goods g join GoodsPrice p on p.SignID=g.SignID"
                + CategoryJoins + " where p.Area=@Area and g.IsEnable='是' and " + where + " order by g.GoodsCode,g.SignID", pars);
        }

        /// <summary>按一级类名（空为全部）和名称或编码里的词查片区商品</summary>
        internal DataTable GoodsDetail(string parentName, string area, string word)
        {
            // A null or empty word becomes "%%", which matches every name, and a null parentName
            // becomes "" (no category filter). % or _ inside the word act as wildcards.
            return GoodsInArea(area, "(@Parent='' or g.ParentCagegoryName=@Parent) and (g.GoodsName like @Word or g.GoodsCode like @Word)",
                new Hashtable { { "Parent", parentName ?? "" }, { "Word", "%" + word + "%" } });
        }

        /// <summary>常用商品：加入（不重复）或移除商品编码的全部规格；field为选账号的列（AccountNo或StoreNo）</summary>
        internal int ChangeCommonGoods(bool add, string field, string value, string goodsCode)
        {
            // Adding pairs every account whose field column matches with every spec of the code. A
            // store with 2 accounts and a goods with 3 specs gets 6 rows the first time and 0 on a
            // repeat. Removing deletes the same pairs. field is spliced into the SQL, and callers
            // here pass the literal "StoreNo".
            return _CDAL.Execute(add
                ? "insert into ClientCommonGoods (ClientNo,AccountNo,SignID) select a.ClientNo,a.AccountNo,g.SignID from ClientAccountNo a join Goods g on g.GoodsCode=@GoodsCode"
                  + " where a." + field + "=@Value and not exists (select 1 from ClientCommonGoods cc where cc.AccountNo=a.AccountNo and cc.SignID=g.SignID)"
                : "delete cc from ClientCommonGoods cc join Goods g on g.SignID=cc.SignID join ClientAccountNo a on a.AccountNo=cc.AccountNo where a." + field + "=@Value and g.GoodsCode=@GoodsCode",
                new Hashtable { { "GoodsCode", goodsCode }, { "Value", value } });
        }

        internal DataTable GoodsPictures(string goodsCode)
        {
            // An empty code lists every picture. Pictures are sorted by Sort, with ID breaking
            // ties.
            return _CDAL.Query("select ID,GoodsCode,GoodsName,PicUrl,IsCover,Sort from GoodsPicture where (@GoodsCode='' or GoodsCode=@GoodsCode) order by GoodsCode,Sort,ID",
                new Hashtable { { "GoodsCode", goodsCode } });
        }

        /// <summary>结果转为JSON的应答</summary>
        internal string Reply(string username, string password, Func<object> result)
        {
            // result() runs only inside the callback given to Answer, and whatever it returns is
            // serialized into md.result.
            return Answer(username, password, md => md.result = Tools.ModelToJson(result()));
        }

        /// <summary>商品编码一行一个，field列含value</summary>
        private DataTable BaseGoods(string field, string value)
        {
            // Groups specs by code. Each min() picks the smallest value of its column
            // independently, so the columns of one row can come from different specs. For example,
            // specs named "A" and "B" show GoodsName "A" and SpecCount 2. field is spliced into
            // the SQL, and callers pass fixed column names.
            return _CDAL.Query("select GoodsCode,min(GoodsName) GoodsName,min(ParentCagegoryName) ParentCagegoryName,min(ThirdCagegoryID) ThirdCagegoryID,min(IsEnable) IsEnable,"
                + "min(ImgUrl) ImgUrl,min(Introduce) Introduce,count(*) SpecCount from Goods where CustomerCode in ('',@CustomerCode) and " + field + " like @Value group by GoodsCode order by GoodsCode",
                new Hashtable { { "CustomerCode", _CustomerCode }, { "Value", "%" + value + "%" } });
        }

        private DataTable GoodsDict(string type)
        {
            // An empty type lists every dictionary type, ordered by type, then Sort, then ID.
            return _CDAL.Query("select ID,DictType,DictContent from GoodsDict where (@DictType='' or DictType=@DictType) order by DictType,Sort,ID", new Hashtable { { "DictType", type } });
        }

        private static List<BathSqlModel> Sqls(Hashtable pars, params string[] sqls)
        {
            // Every statement shares the same Hashtable instance.
            return sqls.Select(x => new BathSqlModel { Sql = x, Pars = pars }).ToList();
        }

        /// <summary>Tran，但空列表也fail</summary>
        private bool TranSome(ReturnModel md, List<BathSqlModel> list, string msg)
        {
            // TranSome fails on an empty list and returns false, so callers skip cache clearing.
            if (list.Count > 0) return Tran(md, list, msg);
            Fail(md, msg);
            return false;
        }

        private static void InvalidateGoodsAreas(IEnumerable<object> areas)
        {
            GoodBLL bll = new GoodBLL();
            // Each area becomes a string through + "", so null becomes "". Distinct clears each
            // area only once per call.
            foreach (string a in areas.Select(x => x + "").Distinct()) bll.InvalidateCategoryTreeCache(a);
        }
    }
}
