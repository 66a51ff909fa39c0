/*
 * Reads goods categories, priced goods lists, customers' common goods and sales totals through the
 * inherited Query. Priced goods queries share GoodsSql, which joins each goods spec to its
 * per-area prices. Such a query therefore returns one row per SignID and area unless it filters by
 * area.
 */
using System.Collections;
using System.Data;

namespace MySqlDAL
{
    public class GoodDAL : CommonDAL
    {
        /// <summary>
        /// 商品及其片区价格，每个片区一行
        /// </summary>
        private const string GoodsSql = "select g.SignID,g.GoodsCode,g.GoodsName,g.DictContent,g.ImgUrl,p.Price,p.Area from Goods g join GoodsPrice p on p.SignID=g.SignID ";

        public DataTable GetParentGoodsCategoryList(string userid)
        {
            // Null parameters are allowed; NewCommand then adds none.
            return Query("select ParentCagegoryID,ParentCagegoryName,ImgUrl from ParentGoodsCategory order by ParentCagegoryID", null);
        }

        public DataTable GetGoodsCategoryByArea(string area, string ParentCagegoryName)
        {
            // distinct collapses the view's per-goods rows to one row per second-level category.
            return Query("select distinct CagegoryID,CategoryName,ImgUrl from V_GoodsCategoryRelation where Area=@Area and ParentCagegoryName=@ParentCagegoryName order by CagegoryID",
                new Hashtable { { "Area", area }, { "ParentCagegoryName", ParentCagegoryName } });
        }

        public DataTable GetGoodsThirdCategoryByArea(string area, string CagegoryID)
        {
            return Query("select distinct ThirdCagegoryID,ThirdCategoryName from V_GoodsCategoryRelation where Area=@Area and CagegoryID=@CagegoryID order by ThirdCagegoryID",
                new Hashtable { { "Area", area }, { "CagegoryID", CagegoryID } });
        }

        /// <summary>
        /// 片区内的分类关系（一级-二级-三级-商品），用于构建分类树
        /// </summary>
        public DataTable GetGoodsCategoryRelationByArea(string area)
        {
            // Sorted on all three category levels so rows of the same branch are adjacent.
            return Query("select * from V_GoodsCategoryRelation where Area=@Area order by ParentCagegoryID,CagegoryID,ThirdCagegoryID",
                new Hashtable { { "Area", area } });
        }

        public DataTable GetGoodslistByCategoryName(string CategoryName, string userid, string area)
        {
            // The joins climb from third to second level, keeping only enabled goods priced in the
            // area under the named second-level category.
            return Query(GoodsSql + "join ThirdGoodsCategory t on t.ThirdCagegoryID=g.ThirdCagegoryID join GoodsCategory c on c.CagegoryID=t.CagegoryID"
                + " where c.CategoryName=@CategoryName and p.Area=@Area and g.IsEnable='是' order by g.GoodsCode,g.SignID",
                new Hashtable { { "CategoryName", CategoryName }, { "Area", area } });
        }

        public DataTable GetGoodslistByThirdCategoryName(string ThirdCagegoryID, string userid, string area)
        {
            return Query(GoodsSql + "where g.ThirdCagegoryID=@ThirdCagegoryID and p.Area=@Area and g.IsEnable='是' order by g.GoodsCode,g.SignID",
                new Hashtable { { "ThirdCagegoryID", ThirdCagegoryID }, { "Area", area } });
        }

        public DataTable GetGoodDetail(string GoodsCode, string area)
        {
            return Query(GoodsSql + "where g.GoodsCode=@GoodsCode and p.Area=@Area",
                new Hashtable { { "GoodsCode", GoodsCode }, { "Area", area } });
        }

        /// <summary>
        /// True when any spec of the goods code is in the account's common goods; userid is used as
        /// the AccountNo.
        /// </summary>
        public bool GoodsIsExistInCommGoods(string userid, string GoodsCode)
        {
            return Query("select 1 from ClientCommonGoods cc join Goods g on g.SignID=cc.SignID where cc.AccountNo=@AccountNo and g.GoodsCode=@GoodsCode",
                new Hashtable { { "AccountNo", userid }, { "GoodsCode", GoodsCode } }).Rows.Count > 0;
        }

        public DataTable GetCommonGoodsByAccountno(string area, string accountNo)
        {
            return GetCommonGoods("AccountNo", accountNo, area);
        }

        public DataTable GetCommonGoodsByClientNo(string area, string clientNo)
        {
            return GetCommonGoods("ClientNo", clientNo, area);
        }

        /// <summary>
        /// 常购商品；片区为空时返回所有片区的价格行
        /// </summary>
        private DataTable GetCommonGoods(string field, string value, string area)
        {
            // field goes into the SQL as text and is only AccountNo or ClientNo from the two
            // callers above. An empty area matches every area; a null area becomes NULL, neither
            // test is true, and no rows return.
            return Query(GoodsSql + "join ClientCommonGoods cc on cc.SignID=g.SignID where cc." + field + "=@Value and (@Area='' or p.Area=@Area) order by cc.ID",
                new Hashtable { { "Value", value }, { "Area", area } });
        }

        /// <summary>
        /// 出库数量（不含作废出库单）按商品和规格汇总；商品编码为空时汇总全部
        /// </summary>
        public DataTable GetGoodsSalesVolume(string GoodsCode)
        {
            // not exists drops details of voided tickets. GoodsCode "" sums every goods, giving
            // one row per goods and spec.
            return Query("select GoodsCode,DictContent,sum(OutQuantity) OutTotalQuantity from WarehouseOutTrueTicketDetail d where (@GoodsCode='' or GoodsCode=@GoodsCode) and not exists (select 1 from WarehouseOutTrueTicket t where t.TicketCode=d.TicketCode and t.State='作废') group by GoodsCode,DictContent",
                new Hashtable { { "GoodsCode", GoodsCode } });
        }
    }
}
