/*
 * Serves a goods catalogue interface in which each public entry point checks the interface
 * credentials, finds the caller's area from a user id, queries the data layer and returns a
 * ReturnModel serialized to JSON with isok "ok" or "fail", turning any exception into msg. The
 * three category levels are filtered against a per-area validity tree. That tree is built from
 * category-to-goods relation rows, marked bottom-up (third level by enabled goods, then second,
 * then first), and cached in Redis under a key derived from the area. Goods lists attach labels
 * from a dictionary loaded once per call and a displayed sales figure that adds real quantities to
 * a value derived from the goods code. First-level custom sort orders are stored per customer and
 * menu type; saving soft-deletes the old rows and inserts the new ones through a single batch
 * call.
 */
using MySqlDAL;
using MySqlDAL.ClassQueryModel;
using MySqlDAL.CommonModel;
using MySqlDAL.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL
{
    public class GoodBLL : BaseBLL
    {
        /// <summary>
        /// Each area gets its own cache entry because the key is this prefix plus the area; for
        /// example, area A1 gives the key GoodsCatV2_Tree_A1.
        /// </summary>
        private const string CategoryTreeCacheKeyPrefix = "GoodsCatV2_Tree_";
        /// <summary>
        /// This is passed as the expiry to RedisBLL.SetValue. Until the entry expires, or
        /// InvalidateCategoryTreeCache is called for the area, callers see the tree as it was when
        /// it was cached.
        /// </summary>
        private const int CategoryTreeCacheExpireSeconds = 600;

        /// <summary>
        /// 获取一级类
        /// </summary>
        /// <returns></returns>
        public string GetParentGoodsCategoryList(string username, string password, string userid)
        {
            ReturnModel md = new ReturnModel();
            try
            {
                // The credentials are checked before any data access, and a failure returns at
                // once with a fail status.
                if (!CheckInterfaceUserPassword(username, password))
                {
                    md.msg = "接口账号密码有错";
                    md.isok = "fail";
                    return Tools.ModelToJson<ReturnModel>(md);
                }
                string area = GetAreaByUserId(userid);
                // A user with no resolvable area is not treated as an error. The caller gets an ok
                // response whose result is an empty JSON array.
                if (string.IsNullOrEmpty(area))
                {
                    return BuildEmptyCategoryResult(md);
                }
                // The tree comes from the cache when possible and otherwise is rebuilt from the
                // relation rows for this area.
                var tree = GetValidCategoryTree(area);
                // The empty argument loads every first-level category. Area restriction comes only
                // from the tree filter on the next line.
                var list = MapParentGoodsCategoryFromDal("");
                // Only first-level categories that the tree marks valid for this area are kept,
                // and they stay in the order the data layer returned them.
                list = FilterParentCategoryList(list, tree);
                // The result is itself a JSON string, which is nested inside the serialized
                // ReturnModel.
                md.result = Tools.ModelToJson<ParentGoodsCategoryModel>(list);
                md.isok = "ok";
                md.msg = "";
                return Tools.ModelToJson<ReturnModel>(md);
            }
            catch (Exception ex)
            {
                // The raw exception message goes back to the caller as msg.
                md.msg = ex.Message;
                md.isok = "fail";
                return Tools.ModelToJson<ReturnModel>(md);
            }
        }
        /// <summary>
        /// 获取二级类
        /// </summary>
        /// <returns></returns>
        public string GetGoodsCategoryByArea(string username, string password, string userid, string ParentCagegoryName)
        {
            ReturnModel md = new ReturnModel();
            try
            {
                if (!CheckInterfaceUserPassword(username, password))
                {
                    md.msg = "接口账号密码有错";
                    md.isok = "fail";
                    return Tools.ModelToJson<ReturnModel>(md);
                }
                string area = GetAreaByUserId(userid);
                if (string.IsNullOrEmpty(area))
                {
                    return BuildEmptyCategoryResult(md);
                }
                var tree = GetValidCategoryTree(area);
                // The second-level rows are selected by the parent's name rather than its id, and
                // labels keyed by category id are attached to each row.
                var list = MapGoodsCategoryFromDal(area, ParentCagegoryName);
                // The filter finds the first-level tree node by the same name. If no node has that
                // name, the result is an empty list, not a failure.
                list = FilterSecondCategoryList(list, tree, ParentCagegoryName);
                md.result = Tools.ModelToJson<CategoryInfoModel>(list);
                md.isok = "ok";
                md.msg = "";
                return Tools.ModelToJson<ReturnModel>(md);
            }
            catch (Exception ex)
            {
                md.msg = ex.Message;
                md.isok = "fail";
                return Tools.ModelToJson<ReturnModel>(md);
            }
        }

        /// <summary>
        /// 获取三级类
        /// </summary>
        /// <returns></returns>
        public string GetGoodsThirdCategoryByArea(string username, string password, string userid, string CagegoryID)
        {
            ReturnModel md = new ReturnModel();
            try
            {
                if (!CheckInterfaceUserPassword(username, password))
                {
                    md.msg = "接口账号密码有错";
                    md.isok = "fail";
                    return Tools.ModelToJson<ReturnModel>(md);
                }
                string area = GetAreaByUserId(userid);
                if (string.IsNullOrEmpty(area))
                {
                    return BuildEmptyCategoryResult(md);
                }
                var tree = GetValidCategoryTree(area);
                // The third-level rows are selected by the second-level category id.
                var list = MapGoodsThirdCategoryFromDal(area, CagegoryID);
                // The second-level node is searched for across every first-level node. An id not
                // in the tree yields an empty list.
                list = FilterThirdCategoryList(list, tree, CagegoryID);
                md.result = Tools.ModelToJson<ThirdCategoryInfoModel>(list);
                md.isok = "ok";
                md.msg = "";
                return Tools.ModelToJson<ReturnModel>(md);
            }
            catch (Exception ex)
            {
                md.msg = ex.Message;
                md.isok = "fail";
                return Tools.ModelToJson<ReturnModel>(md);
            }
        }
        /// <summary>
        /// 根据自定义的商品的类别名称获取商品列表
        /// </summary>
        /// <returns></returns>
        public string GetGoodsListByCategoryName(string username, string password, string CategoryName, string userid)
        {
            ReturnModel md = new ReturnModel();

            try
            {
                if (!CheckInterfaceUserPassword(username, password))
                {
                    md.msg = "接口账号密码有错";
                    md.isok = "fail";
                    return Tools.ModelToJson<ReturnModel>(md);
                }
                DataTable dt = new DataTable();
                // Unlike the category endpoints, an empty area is not rejected here; it is passed
                // to the query as it is.
                string area = GetAreaByUserId(userid);
                // Only an exactly empty name skips the query. The table then stays empty and the
                // response is ok with an empty list.
                if (CategoryName != "")
                {
                    dt = _GoodDAL.GetGoodslistByCategoryName(CategoryName, userid,area);
                }
                // The sales table for all goods is loaded once per call, and each row below looks
                // up its own figures in it.
                DataTable dt_sale = _GoodDAL.GetGoodsSalesVolume("");
                // All goods labels are loaded once and then looked up per row by goods code.
                var goodsLabDict = GetAllLabRelateInfo(EnumLabType.GoodsCode);
                List<GoodsInfoModel> list = new List<GoodsInfoModel>();
                GoodsInfoModel Model;
                foreach (DataRow dr in dt.Rows)
                {
                    Model = new GoodsInfoModel(dr);
                    // The sales figure depends on both GoodsCode and DictContent, so the same code
                    // with a different DictContent can show a different number.
                    Model.SaleNumber = GetGoodsSalesVolume(Model.GoodsCode, Model.DictContent, dt_sale);
                    Model.Labs = GetLabRelateInfo(Model.GoodsCode, goodsLabDict);
                    list.Add(Model);

                }
                md.result = Tools.ModelToJson<GoodsInfoModel>(list);
                md.isok = "ok";
                md.msg = "";

                return Tools.ModelToJson<ReturnModel>(md);
            }
            catch (Exception ex)
            {
                md.msg = ex.Message;
                md.isok = "fail";
                return Tools.ModelToJson<ReturnModel>(md);
            }
        }
        /// <summary>
        /// 根据后台自定义的第三级分类获取商品
        /// </summary>
        /// <returns></returns>
        public string GetGoodsListByThirdCategoryName(string username, string password, string ThirdCagegoryID, string userid)
        {
            ReturnModel md = new ReturnModel();

            try
            {
                if (!CheckInterfaceUserPassword(username, password))
                {
                    md.msg = "接口账号密码有错";
                    md.isok = "fail";
                    return Tools.ModelToJson<ReturnModel>(md);
                }
                DataTable dt = new DataTable();
                string area = GetAreaByUserId(userid);

                // As in the category-name search, an empty id skips the query and gives an ok
                // response with an empty list.
                if (ThirdCagegoryID != "")
                {
                    dt = _GoodDAL.GetGoodslistByThirdCategoryName(ThirdCagegoryID, userid, area);
                }

                // The sales table and label dictionary are loaded once for all rows, as in
                // GetGoodsListByCategoryName.
                DataTable dt_sale = _GoodDAL.GetGoodsSalesVolume("");
                var goodsLabDict = GetAllLabRelateInfo(EnumLabType.GoodsCode);
                List<GoodsInfoModel> list = new List<GoodsInfoModel>();
                GoodsInfoModel Model;
                foreach (DataRow dr in dt.Rows)
                {
                    Model = new GoodsInfoModel(dr);
                    Model.SaleNumber = GetGoodsSalesVolume(Model.GoodsCode, Model.DictContent, dt_sale);
                    Model.Labs = GetLabRelateInfo(Model.GoodsCode, goodsLabDict);
                    list.Add(Model);

                }
                md.result = Tools.ModelToJson<GoodsInfoModel>(list);
                md.isok = "ok";
                md.msg = "";

                return Tools.ModelToJson<ReturnModel>(md);
            }
            catch (Exception ex)
            {
                md.msg = ex.Message;
                md.isok = "fail";
                return Tools.ModelToJson<ReturnModel>(md);
            }
        }
        /// <summary>
        /// 商品详情
        /// </summary>
        /// <returns></returns>
        public string GetGoodDetail(string username, string password, string userid,string GoodsCode)
        {
            ReturnModel md = new ReturnModel();

            try
            {
                if (!CheckInterfaceUserPassword(username, password))
                {
                    md.msg = "接口账号密码有错";
                    md.isok = "fail";
                    return Tools.ModelToJson<ReturnModel>(md);
                }
                DataTable dt = new DataTable();
                string area = GetAreaByUserId(userid);

                // The goods code is not checked before the query. An unknown or empty code falls
                // through to the not-found branch below.
                dt = _GoodDAL.GetGoodDetail(GoodsCode, area);

                // The label dictionary is loaded even when no goods row is found.
                var goodsLabDict = GetAllLabRelateInfo(EnumLabType.GoodsCode);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The sales query is narrowed to this one goods code, unlike the list
                    // endpoints, which load all codes.
                    DataTable dt_sale = _GoodDAL.GetGoodsSalesVolume(GoodsCode);
                    // The collected state depends on whether the goods code is in this user's
                    // common goods.
                    string CollectState = _GoodDAL.GoodsIsExistInCommGoods(userid, GoodsCode) ? "已收藏" : "未收藏";
                    // Only the first row is used when the query returns several.
                    GoodsInfoModel Model = new GoodsInfoModel(dt.Rows[0]);
                    Model.Labs = GetLabRelateInfo(Model.GoodsCode, goodsLabDict);
                    Model.CollectState = CollectState;
                    Model.SaleNumber = GetGoodsSalesVolume(Model.GoodsCode, Model.DictContent, dt_sale);
                    md.result = Tools.ModelToJson<GoodsInfoModel>(Model);
                    md.isok = "ok";
                    md.msg = "";
                }
                else
                {
                    md.msg = "没有找到该商品";
                    md.isok = "fail";
                }

                return Tools.ModelToJson<ReturnModel>(md);
            }
            catch (Exception ex)
            {
                md.msg = ex.Message;
                md.isok = "fail";
                return Tools.ModelToJson<ReturnModel>(md);
            }
        }

        /// <summary>
        /// 获取用户常购商品
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ParentCagegoryName"></param>
        /// <param name="clientNo"></param>
        /// <param name="accountNo"></param>
        /// <returns></returns>
        public string GetUserCommonGoods(string username, string password, string ParentCagegoryName, string clientNo, string accountNo)
        {
            ReturnModel md = new ReturnModel();

            try
            {
                if (!CheckInterfaceUserPassword(username, password))
                {
                    md.msg = "接口账号密码有错";
                    md.isok = "fail";
                    return Tools.ModelToJson<ReturnModel>(md);
                }
                DataTable dt = new DataTable();
                // A non-empty accountNo takes precedence, and its value is also used as the user
                // id when resolving the area.
                if (DataHelper.ToStringNew(accountNo) != "")
                {
                    string area = GetAreaByUserId(accountNo);
                    dt = _GoodDAL.GetCommonGoodsByAccountno(area, accountNo);
                }
                else
                {
                    // The client-number path passes an empty area, so no area is applied on this
                    // branch.
                    dt = _GoodDAL.GetCommonGoodsByClientNo("", clientNo);
                }

                DataTable dt_sale = _GoodDAL.GetGoodsSalesVolume("");
                var goodsLabDict = GetAllLabRelateInfo(EnumLabType.GoodsCode);
                //常购商品去重
                List<GoodsInfoModel> list = new List<GoodsInfoModel>();

                foreach (DataRow dr in dt.Rows)
                {
                    var Model = new GoodsInfoModel(dr);
                    // Rows repeating a SignID are dropped, and the first occurrence is kept. Any()
                    // scans the list built so far, so the cost grows with the square of the row
                    // count.
                    if (list.Any(x => x.SignID == Model.SignID))
                    {
                        continue;
                    }
                    else
                    {
                        Model.SaleNumber = GetGoodsSalesVolume(Model.GoodsCode, Model.DictContent, dt_sale);
                        // Every row returned here is marked as collected without a per-row check.
                        Model.CollectState = "已收藏";
                        Model.Labs = GetLabRelateInfo(Model.GoodsCode, goodsLabDict);
                        list.Add(Model);
                    }
                }
                md.result = Tools.ModelToJson<GoodsInfoModel>(list);
                md.isok = "ok";
                md.msg = "";

                return Tools.ModelToJson<ReturnModel>(md);
            }
            catch (Exception ex)
            {
                md.msg = ex.Message;
                md.isok = "fail";
                return Tools.ModelToJson<ReturnModel>(md);
            }
        }
        /// <summary>
        /// 获取商品所属上级的分类
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetAllGoodsParentCagegoryName()
        {
            string[] returnfield = new string[] { "ParentCagegoryName", "GoodsCode" };
            Hashtable parht = new Hashtable();
            // Only enabled goods are read.
            parht["IsEnable"] = "是";
            DataTable dt = _CDAL.CommonSingleTableList("Goods", parht, returnfield);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (DataRow dr in dt.Rows)
            {
                // When a goods code appears on several rows, the first row's parent category name
                // wins.
                if (!dic.ContainsKey(DataHelper.ToStringNew(dr["GoodsCode"])))
                {
                    dic.Add(DataHelper.ToStringNew(dr["GoodsCode"]), DataHelper.ToStringNew(dr["ParentCagegoryName"]));
                }
            }
            return dic;
        }

      

        #region 私有

        /// <summary>
        /// The area lookup is scoped to the current customer code held by the base class.
        /// </summary>
        private string GetAreaByUserId(string userid)
        {
            return GetClientArea(userid, _CustomerCode);
        }

        private string BuildCategoryTreeCacheKey(string area)
        {
            return CategoryTreeCacheKeyPrefix + area;
        }

        /// <summary>
        /// The method follows a cache-aside pattern: it reads the cache, and on a miss it builds
        /// the tree from the database and writes it back. Cache failures on either side never stop
        /// the request.
        /// </summary>
        private GoodsCategoryTreeModel GetValidCategoryTree(string area)
        {
            string cacheKey = BuildCategoryTreeCacheKey(area);
            GoodsCategoryTreeModel tree;
            if (TryGetCategoryTreeFromCache(cacheKey, out tree))
            {
                return tree;
            }
            var rawList = LoadCategoryRawList(area);
            tree = BuildAndProcessCategoryTree(rawList);
            SetCategoryTreeCache(cacheKey, tree);
            return tree;
        }

        /// <summary>
        /// The method returns false when the value is missing or empty, when deserialization gives
        /// null, or when any exception occurs. The exception is logged, and each of these cases
        /// makes the caller rebuild from the database.
        /// </summary>
        private bool TryGetCategoryTreeFromCache(string cacheKey, out GoodsCategoryTreeModel tree)
        {
            tree = null;
            try
            {
                string json = RedisBLL.GetValue(_CustomerCode, cacheKey);
                if (!string.IsNullOrEmpty(json))
                {
                    tree = Tools.JsonToModel2Single<GoodsCategoryTreeModel>(json);
                    return tree != null;
                }
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "分类树缓存读取失败，降级查视图");
            }
            return false;
        }

        /// <summary>
        /// A failed write is logged and swallowed, so the freshly built tree is still returned to
        /// the caller.
        /// </summary>
        private void SetCategoryTreeCache(string cacheKey, GoodsCategoryTreeModel tree)
        {
            try
            {
                string json = Tools.ModelToJson<GoodsCategoryTreeModel>(tree);
                RedisBLL.SetValue(_CustomerCode, cacheKey, json, CategoryTreeCacheExpireSeconds);
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "分类树缓存写入失败");
            }
        }

        /// <summary>
        /// The method removes the cached tree for one area so the next read rebuilds it. An empty
        /// area does nothing, and failures are only logged.
        /// </summary>
        public void InvalidateCategoryTreeCache(string area)
        {
            if (string.IsNullOrEmpty(area)) return;
            try
            {
                RedisBLL.RemoveVaule(_CustomerCode, BuildCategoryTreeCacheKey(area));
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "分类树缓存清除失败");
            }
        }

        /// <summary>
        /// One raw model is created per relation row. The same category ids can repeat across rows,
        /// and the tree builder merges them.
        /// </summary>
        private List<GoodsCategoryRawModel> LoadCategoryRawList(string area)
        {
            DataTable dt = _GoodDAL.GetGoodsCategoryRelationByArea(area);
            var rawList = new List<GoodsCategoryRawModel>();
            foreach (DataRow dr in dt.Rows)
            {
                rawList.Add(new GoodsCategoryRawModel(dr));
            }
            return rawList;
        }

        /// <summary>
        /// The passes must run from third level to first, because each level's validity reads the
        /// IsValid values already set on the level below.
        /// </summary>
        private GoodsCategoryTreeModel BuildAndProcessCategoryTree(List<GoodsCategoryRawModel> rawList)
        {
            var tree = BuildCategoryTreeFromRaw(rawList);
            ProcessThirdCategoryNodes(tree);
            ProcessSecondCategoryNodes(tree);
            ProcessFirstCategoryNodes(tree);
            return tree;
        }

        /// <summary>
        /// The builder groups flat rows into first, second and third levels, in the order each id
        /// is first seen. First-level nodes are found through a dictionary, while second- and
        /// third-level nodes are found by a linear search of their parent's list.
        /// </summary>
        private GoodsCategoryTreeModel BuildCategoryTreeFromRaw(List<GoodsCategoryRawModel> rawList)
        {
            var tree = new GoodsCategoryTreeModel();
            var firstDict = new Dictionary<string, FirstCategoryTreeNode>();

            foreach (var row in rawList)
            {
                // Rows lacking a first-level or second-level id are skipped entirely and
                // contribute no node.
                if (string.IsNullOrEmpty(row.ParentCagegoryID) || string.IsNullOrEmpty(row.CagegoryID))
                    continue;

                FirstCategoryTreeNode first;
                if (!firstDict.TryGetValue(row.ParentCagegoryID, out first))
                {
                    // The first-level name is taken from the first row seen for that id.
                    first = new FirstCategoryTreeNode
                    {
                        ParentCagegoryID = row.ParentCagegoryID,
                        ParentCagegoryName = row.ParentCagegoryName
                    };
                    firstDict[row.ParentCagegoryID] = first;
                    tree.FirstList.Add(first);
                }

                var second = first.SecondList.FirstOrDefault(x => x.CagegoryID == row.CagegoryID);
                if (second == null)
                {
                    second = new SecondCategoryTreeNode
                    {
                        CagegoryID = row.CagegoryID,
                        CategoryName = row.CategoryName
                    };
                    first.SecondList.Add(second);
                }

                // A second-level node can exist with no third-level children. Such a node can
                // never become valid.
                if (!string.IsNullOrEmpty(row.ThirdCagegoryID))
                {
                    var third = second.ThirdList.FirstOrDefault(x => x.ThirdCagegoryID == row.ThirdCagegoryID);
                    if (third == null)
                    {
                        third = new ThirdCategoryTreeNode
                        {
                            ThirdCagegoryID = row.ThirdCagegoryID,
                            ThirdCategoryName = row.ThirdCategoryName
                        };
                        second.ThirdList.Add(third);
                    }

                    // HasGoods is only ever set to true, so one enabled row with a goods code is
                    // enough. For example, rows (P1,C1,T1,G1,enabled) and (P1,C1,T2,no code) mark
                    // T1 but not T2.
                    if (!string.IsNullOrEmpty(row.GoodsCode) && row.IsEnable == "是")
                    {
                        third.HasGoods = true;
                    }
                }
            }

            return tree;
        }

        private void ProcessThirdCategoryNodes(GoodsCategoryTreeModel tree)
        {
            foreach (var first in tree.FirstList)
            {
                foreach (var second in first.SecondList)
                {
                    foreach (var third in second.ThirdList)
                    {
                        // A third-level node is valid exactly when it has enabled goods.
                        third.IsValid = third.HasGoods;
                    }
                }
            }
        }

        private void ProcessSecondCategoryNodes(GoodsCategoryTreeModel tree)
        {
            foreach (var first in tree.FirstList)
            {
                foreach (var second in first.SecondList)
                {
                    // Any() on an empty list is false, so a second-level node without children is
                    // invalid. With T1 valid and T2 not, C1 is valid.
                    second.IsValid = second.ThirdList.Any(x => x.IsValid);
                }
            }
        }

        private void ProcessFirstCategoryNodes(GoodsCategoryTreeModel tree)
        {
            foreach (var first in tree.FirstList)
            {
                // A first-level node is valid if any of its second-level nodes is valid. In the
                // running example, P1 is valid through C1 even if another second-level node, C2,
                // has no third level.
                first.IsValid = first.SecondList.Any(x => x.IsValid);
            }
        }

        /// <summary>
        /// The shared ReturnModel is filled with an empty JSON array and an ok status, then
        /// serialized.
        /// </summary>
        private string BuildEmptyCategoryResult(ReturnModel md)
        {
            md.result = "[]";
            md.isok = "ok";
            md.msg = "";
            return Tools.ModelToJson<ReturnModel>(md);
        }

        /// <summary>
        /// The argument is forwarded to the data layer, and both callers in this class pass an
        /// empty string. Only the id, name and image columns are copied.
        /// </summary>
        private List<ParentGoodsCategoryModel> MapParentGoodsCategoryFromDal(string userid)
        {
            DataTable dt = _GoodDAL.GetParentGoodsCategoryList(userid);
            List<ParentGoodsCategoryModel> list = new List<ParentGoodsCategoryModel>();
            foreach (DataRow dr in dt.Rows)
            {
                ParentGoodsCategoryModel model = new ParentGoodsCategoryModel();
                model.ParentCagegoryID = DataHelper.ToStringNew(dr["ParentCagegoryID"]);
                model.ParentCagegoryName = DataHelper.ToStringNew(dr["ParentCagegoryName"]);
                model.ImgUrl = DataHelper.ToStringNew(dr["ImgUrl"]);
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// The labels for second-level categories are loaded on every call, keyed by category id.
        /// </summary>
        private List<CategoryInfoModel> MapGoodsCategoryFromDal(string area, string parentCagegoryName)
        {
            DataTable dt = _GoodDAL.GetGoodsCategoryByArea(area, parentCagegoryName);
            var goodsCatLabDict = GetAllLabRelateInfo(EnumLabType.GoodsCagegoryID);
            List<CategoryInfoModel> list = new List<CategoryInfoModel>();
            foreach (DataRow dr in dt.Rows)
            {
                CategoryInfoModel Model = new CategoryInfoModel(dr);
                Model.Labs = GetLabRelateInfo(Model.CagegoryID, goodsCatLabDict);
                list.Add(Model);
            }
            return list;
        }

        private List<ThirdCategoryInfoModel> MapGoodsThirdCategoryFromDal(string area, string cagegoryID)
        {
            DataTable dt = _GoodDAL.GetGoodsThirdCategoryByArea(area, cagegoryID);
            List<ThirdCategoryInfoModel> list = new List<ThirdCategoryInfoModel>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(new ThirdCategoryInfoModel(dr));
            }
            return list;
        }

        private List<ParentGoodsCategoryModel> FilterParentCategoryList(List<ParentGoodsCategoryModel> list, GoodsCategoryTreeModel tree)
        {
            // The valid first-level ids are collected into a HashSet so each list item is checked
            // in constant time. The list keeps its original order.
            var validIds = new HashSet<string>(tree.FirstList.Where(x => x.IsValid).Select(x => x.ParentCagegoryID));
            return list.Where(x => validIds.Contains(x.ParentCagegoryID)).ToList();
        }

        private List<CategoryInfoModel> FilterSecondCategoryList(List<CategoryInfoModel> list, GoodsCategoryTreeModel tree, string parentCagegoryName)
        {
            // The match is by name, so if two first-level nodes share a name, the one first in
            // tree order is used.
            var firstNode = tree.FirstList.FirstOrDefault(x => x.ParentCagegoryName == parentCagegoryName);
            if (firstNode == null)
                return new List<CategoryInfoModel>();
            var validIds = new HashSet<string>(firstNode.SecondList.Where(x => x.IsValid).Select(x => x.CagegoryID));
            return list.Where(x => validIds.Contains(x.CagegoryID)).ToList();
        }

        private List<ThirdCategoryInfoModel> FilterThirdCategoryList(List<ThirdCategoryInfoModel> list, GoodsCategoryTreeModel tree, string cagegoryID)
        {
            // A missing node means the id was not seen in any usable relation row for this area.
            var secondNode = FindSecondCategoryNode(tree, cagegoryID);
            if (secondNode == null)
                return new List<ThirdCategoryInfoModel>();
            var validIds = new HashSet<string>(secondNode.ThirdList.Where(x => x.IsValid).Select(x => x.ThirdCagegoryID));
            return list.Where(x => validIds.Contains(x.ThirdCagegoryID)).ToList();
        }

        private SecondCategoryTreeNode FindSecondCategoryNode(GoodsCategoryTreeModel tree, string cagegoryID)
        {
            // Nodes are searched in tree order, and the first second-level node with a matching id
            // is returned.
            foreach (var first in tree.FirstList)
            {
                var second = first.SecondList.FirstOrDefault(x => x.CagegoryID == cagegoryID);
                if (second != null)
                    return second;
            }
            return null;
        }

        /// <summary>
        /// The method returns the list stored in the dictionary itself, or a new empty list when
        /// the id has no labels. A null RelateID makes Dictionary.TryGetValue throw
        /// ArgumentNullException, which the calling endpoint's catch turns into a fail response.
        /// </summary>
        public List<LabRelateInfoModel> GetLabRelateInfo(string RelateID, Dictionary<string, List<LabRelateInfoModel>> dicLabRelateInfo)
        {

            List<LabRelateInfoModel> listModel;
            if (dicLabRelateInfo.TryGetValue(RelateID, out listModel))
            {
                return listModel;
            }

            return new List<LabRelateInfoModel>();
        }

        /// <summary>
        /// Enabled label rows for this customer are read, where RelateMod equals the enum member's
        /// name. They are grouped into lists keyed by RelateID, keeping row order within each list.
        /// </summary>
        public Dictionary<string, List<LabRelateInfoModel>> GetAllLabRelateInfo(EnumLabType enumLabType)
        {
            Hashtable parht = new Hashtable()
            {
                {"RelateMod", enumLabType.ToString()},
                {"CustomerCode",_CustomerCode},
                {"IsEnable","是" }
            };
            string[] returnfield = new string[] { "RelateID", "LabType", "LabName","PicUrl" };
            var dt = _CDAL.CommonSingleTableList("LabRelateInfo", parht, returnfield);

            Dictionary<string, List<LabRelateInfoModel>> dic = new Dictionary<string, List<LabRelateInfoModel>>();
            foreach (DataRow item in dt.Rows)
            {

                string key = DataHelper.ToStringNew(item["RelateID"]); ;
                // Rows with an empty RelateID are skipped and never become a key.
                if (string.IsNullOrEmpty(key))
                {
                    continue;
                }
                if (dic.ContainsKey(key))
                {
                    dic[key].Add(new LabRelateInfoModel(item));
                }
                else
                {
                    dic[key] = new List<LabRelateInfoModel>();
                    dic[key].Add(new LabRelateInfoModel(item));


                }
            }

            return dic;
        }

        /// <summary>
        /// 获取商品销量
        /// </summary>
        /// <param name="GoodsCode"></param>
        /// <param name="DictContent"></param>
        private int GetGoodsSalesVolume(string GoodsCode, string DictContent, DataTable dt)
        {

            // The base figure is derived from the goods code alone, so it is the same for a given
            // code on every call.
            int virtualSales = Tools.GetNumberByGoodsCode(GoodsCode);

            // Values above 500 are capped at 500, and values below 200 are raised by 200, while
            // values from 200 to 500 are kept. For example, 800 becomes 500, 50 becomes 250, and
            // 300 stays 300.
            if (virtualSales > 500)
            {
                virtualSales = 500;
            }
            else if (virtualSales < 200)
            {
                virtualSales = 200 + virtualSales;
            }
            // With no sales table, or no row that matches both code and DictContent, only the
            // virtual sales are returned.
            if (dt == null) return virtualSales;//虚拟销量
            //获取真实销量，到这里的话，就直接加上去就好
            var dtRealRow = dt.AsEnumerable().Where(x => x.Field<string>("GoodsCode") == GoodsCode && x.Field<string>("DictContent") == DictContent).FirstOrDefault();
            if (dtRealRow == null)
            {
                return virtualSales;//虚拟销量
            }
            else
            {
                // OutTotalQuantity is read as decimal from the first row matching both code and
                // DictContent, and is added to the virtual figure. For example, 250 plus 12 gives
                // 262.
                var number = virtualSales + dtRealRow.Field<decimal>("OutTotalQuantity");
                return DataHelper.ToInt(number);
            }

        }

        #endregion


        public string GetParentGoodsCategoryCustomSortList(string username, string password, string QueryJson)
        {
            ReturnModel md = new ReturnModel();
            try
            {
                if (!CheckInterfaceUserPassword(username, password))
                {
                    md.msg = $"接口账号密码有错";
                    md.isok = "fail";
                    return Tools.ModelToJson<ReturnModel>(md);
                }
                // No area is passed to the sort-list call below, so this endpoint returns all
                // first-level categories without tree filtering.
                ParentGoodsCategoryQueryModel queryModel = Tools.JsonToModel2Single<ParentGoodsCategoryQueryModel>(QueryJson);
                var list = GetParentGoodsCategorySortList(queryModel);
                md.result = Tools.ModelToJson<ParentGoodsCategoryModel>(list);
                md.isok = "ok";
                md.msg = "";
                return Tools.ModelToJson<ReturnModel>(md);
            }
            catch (Exception ex)
            {
                md.msg = ex.Message;
                md.isok = "fail";

                return Tools.ModelToJson<ReturnModel>(md);
            }
        }


        /// <summary>
        /// 获取排序字典
        /// </summary>
        /// <param name="queryModel"></param>
        /// <returns></returns>
        public Dictionary<string, int> GetParentGoodsCategorySortDic(ParentGoodsCategoryQueryModel queryModel)
        {
            Hashtable parht = new Hashtable();
            parht["MenuType"] = queryModel.MenuType;
            parht["CustomerCode"] = _CustomerCode;
            parht["IsDel"] = 0;
            DataTable dt = _CDAL.CommonSingleTableList("ParentGoodsCategoryCustomSort", parht, new string[] { "Sort", "ParentCagegoryID" });
            Dictionary<string, int> dicAll = new Dictionary<string, int>();
            foreach (DataRow dr in dt.Rows)
            {
                if (!dicAll.ContainsKey(DataHelper.ToStringNew(dr["ParentCagegoryID"])))
                {
                    dicAll.Add(DataHelper.ToStringNew(dr["ParentCagegoryID"]), DataHelper.ToInt(dr["Sort"]));
                }
            }
            return dicAll;
        }

        /// <summary>
        /// 获取自定义排序
        /// </summary>
        /// <param name="queryModel"></param>
        /// <param name="area">片区（为空则不按片区过滤，用于返回全量列表含sort）</param>
        /// <returns></returns>
        public List<ParentGoodsCategoryModel> GetParentGoodsCategorySortList(ParentGoodsCategoryQueryModel queryModel, string area = "")
        {
            var sortDict = GetParentGoodsCategorySortDic(queryModel);
            var list = MapParentGoodsCategoryFromDal("");

            if (!string.IsNullOrEmpty(area))
            {
                var tree = GetValidCategoryTree(area);
                list = FilterParentCategoryList(list, tree);
            }

            // Categories without a stored sort use int.MaxValue and go last. OrderBy is stable, so
            // ties keep the data-layer order; for example, sorts {P2:1, P1:2} with P3 unsorted
            // give P2, P1, P3.
            return list.OrderBy(x =>
            {
                int s;
                return sortDict.TryGetValue(x.ParentCagegoryID, out s) ? s : int.MaxValue;
            }).ToList();
        }

        /// <summary>
        /// The lowercase username and password authenticate the interface, while UserName is only
        /// recorded as the Creator of the inserted rows.
        /// </summary>
        public string PostParentGoodsCategorySort(string username, string password, string UserName, string PostJson)
        {
            ReturnModel md = new ReturnModel();

            try
            {
                if (!CheckInterfaceUserPassword(username, password))
                {
                    md.msg = $"接口账号密码有错";
                    md.isok = "fail";
                    return Tools.ModelToJson<ReturnModel>(md);
                }
                List<ParentGoodsCategoryCustomSortModel> ListModel = Tools.JsonToModel2<ParentGoodsCategoryCustomSortModel>(PostJson);
                // An empty list is rejected before anything is written.
                if (ListModel.Count <= 0)
                {
                    md.msg = "一级类自定义排序数据为空";
                    md.isok = "fail";
                    return Tools.ModelToJson<ReturnModel>(md);
                }
                // Every item must share one MenuType, because the delete below targets only the
                // first item's menu type.
                int count = ListModel.GroupBy(x => x.MenuType).Count();
                if (count != 1)
                {
                    md.msg = "一级类自定义排序菜单类型只能有一个值";
                    md.isok = "fail";
                    return Tools.ModelToJson<ReturnModel>(md);
                }
                List<BathSqlModel> BathList = new List<BathSqlModel>();

                //先删除原来的


                Hashtable attributeWhere = new Hashtable();
                attributeWhere["CustomerCode"] = _CustomerCode;
                attributeWhere["MenuType"] = ListModel[0].MenuType;

                Hashtable attributeNew = new Hashtable();
                attributeNew["IsDel"] = 1;


                // The soft-delete statement is added to the batch before the inserts. It sets
                // IsDel to 1 on every existing row for this customer and menu type, and the rows
                // are kept rather than removed.
                BathList.Add(_CDAL.CommonUpdate_ReturnBathSql(
                     "ParentGoodsCategoryCustomSort",
                     attributeNew, attributeWhere, ""
                     ));
                // One timestamp is taken so that all inserted rows share the same CreateDate.
                DateTime dat = DateTime.Now;
                //新增
                Hashtable parht = new Hashtable();
                foreach (var item in ListModel)
                {
                    // The same Hashtable is reused, so it is cleared at the start of each item to
                    // keep one item's fields from carrying over.
                    parht.Clear();
                    parht["CustomerCode"] = _CustomerCode;
                    parht["MenuType"] = item.MenuType;
                    parht["ParentCagegoryID"] = item.ParentCagegoryID;
                    parht["Sort"] = item.Sort;
                    parht["CreateDate"] = dat;
                    // CreateID is always written as 0, and the creator is identified only by name.
                    parht["CreateID"] = 0;
                    parht["Creator"] = UserName;
                    parht["IsDel"] = 0;

                    BathList.Add(_CDAL.CommonInsert_ReturnBathSql(
                        "ParentGoodsCategoryCustomSort",
                        parht, ""
                        ));
                }


                // The delete and all the inserts go to a single batch call. A false result gives a
                // fail message, and success returns ok with a null result.
                if (!_CDAL.CommonTranBathSqlPar(BathList))
                {
                    md.msg = "一级类自定义排序更新失败";
                    md.isok = "fail";
                    return Tools.ModelToJson<ReturnModel>(md);
                }
                md.result = null;
                md.isok = "ok";
                md.msg = "";

                return Tools.ModelToJson<ReturnModel>(md);
            }
            catch (Exception ex)
            {
                md.msg = ex.Message;
                md.isok = "fail";
                return Tools.ModelToJson<ReturnModel>(md);
            }
        }
    }
}
