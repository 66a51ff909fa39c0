/*
 * Data shapes for goods and category screens. Row models copy named columns from a DataRow through
 * DataHelper.ToStringNew, and tree nodes group first, second and third categories. The
 * constructors read columns by name, so a row lacking one makes the DataRow indexer throw an
 * ArgumentException. Tree classes start with empty child lists, so children can be added without
 * null checks.
 */
using System.Collections.Generic;
using System.Data;

namespace MySqlDAL.Model
{
    /// <summary>
    /// Matches the three columns returned by GoodDAL.GetParentGoodsCategoryList.
    /// </summary>
    public class ParentGoodsCategoryModel
    {
        public string ParentCagegoryID { get; set; }
        public string ParentCagegoryName { get; set; }
        public string ImgUrl { get; set; }
    }

    public class ParentGoodsCategoryCustomSortModel
    {
        public string MenuType { get; set; }
        public string ParentCagegoryID { get; set; }
        public int Sort { get; set; }
    }

    public class CategoryInfoModel
    {
        /// <summary>
        /// Needs CagegoryID, CategoryName and ImgUrl, as selected by
        /// GoodDAL.GetGoodsCategoryByArea. Labs is not filled here and stays null until set.
        /// </summary>
        public CategoryInfoModel(DataRow dr)
        {
            CagegoryID = DataHelper.ToStringNew(dr["CagegoryID"]);
            CategoryName = DataHelper.ToStringNew(dr["CategoryName"]);
            ImgUrl = DataHelper.ToStringNew(dr["ImgUrl"]);
        }
        public string CagegoryID { get; set; }
        public string CategoryName { get; set; }
        public string ImgUrl { get; set; }
        public List<LabRelateInfoModel> Labs { get; set; }
    }

    public class ThirdCategoryInfoModel
    {
        /// <summary>
        /// Needs the two columns selected by GoodDAL.GetGoodsThirdCategoryByArea.
        /// </summary>
        public ThirdCategoryInfoModel(DataRow dr)
        {
            ThirdCagegoryID = DataHelper.ToStringNew(dr["ThirdCagegoryID"]);
            ThirdCategoryName = DataHelper.ToStringNew(dr["ThirdCategoryName"]);
        }
        public string ThirdCagegoryID { get; set; }
        public string ThirdCategoryName { get; set; }
    }

    public class GoodsInfoModel
    {
        /// <summary>
        /// Needs the columns of GoodDAL.GoodsSql, and Price is kept as text. SaleNumber,
        /// CollectState and Labs keep their defaults (0, null, null) until a caller sets them.
        /// </summary>
        public GoodsInfoModel(DataRow dr)
        {
            SignID = DataHelper.ToStringNew(dr["SignID"]);
            GoodsCode = DataHelper.ToStringNew(dr["GoodsCode"]);
            GoodsName = DataHelper.ToStringNew(dr["GoodsName"]);
            DictContent = DataHelper.ToStringNew(dr["DictContent"]);
            ImgUrl = DataHelper.ToStringNew(dr["ImgUrl"]);
            Price = DataHelper.ToStringNew(dr["Price"]);
            Area = DataHelper.ToStringNew(dr["Area"]);
        }
        public string SignID { get; set; }
        public string GoodsCode { get; set; }
        public string GoodsName { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        public string DictContent { get; set; }
        public string ImgUrl { get; set; }
        public string Price { get; set; }
        public string Area { get; set; }
        public int SaleNumber { get; set; }
        public string CollectState { get; set; }
        public List<LabRelateInfoModel> Labs { get; set; }
    }

    public class LabRelateInfoModel
    {
        /// <summary>
        /// Needs LabType, LabName and PicUrl columns in the row.
        /// </summary>
        public LabRelateInfoModel(DataRow dr)
        {
            LabType = DataHelper.ToStringNew(dr["LabType"]);
            LabName = DataHelper.ToStringNew(dr["LabName"]);
            PicUrl = DataHelper.ToStringNew(dr["PicUrl"]);
        }
        public string LabType { get; set; }
        public string LabName { get; set; }
        public string PicUrl { get; set; }
    }

    /// <summary>
    /// 分类关系视图的一行：一级、二级、三级类和其下的商品
    /// </summary>
    public class GoodsCategoryRawModel
    {
        /// <summary>
        /// Expects all eight of these columns in the row, including GoodsCode and IsEnable.
        /// </summary>
        public GoodsCategoryRawModel(DataRow dr)
        {
            ParentCagegoryID = DataHelper.ToStringNew(dr["ParentCagegoryID"]);
            ParentCagegoryName = DataHelper.ToStringNew(dr["ParentCagegoryName"]);
            CagegoryID = DataHelper.ToStringNew(dr["CagegoryID"]);
            CategoryName = DataHelper.ToStringNew(dr["CategoryName"]);
            ThirdCagegoryID = DataHelper.ToStringNew(dr["ThirdCagegoryID"]);
            ThirdCategoryName = DataHelper.ToStringNew(dr["ThirdCategoryName"]);
            GoodsCode = DataHelper.ToStringNew(dr["GoodsCode"]);
            IsEnable = DataHelper.ToStringNew(dr["IsEnable"]);
        }
        public string ParentCagegoryID { get; set; }
        public string ParentCagegoryName { get; set; }
        public string CagegoryID { get; set; }
        public string CategoryName { get; set; }
        public string ThirdCagegoryID { get; set; }
        public string ThirdCategoryName { get; set; }
        public string GoodsCode { get; set; }
        public string IsEnable { get; set; }
    }

    public class GoodsCategoryTreeModel
    {
        /// <summary>
        /// Never null on a new instance.
        /// </summary>
        public List<FirstCategoryTreeNode> FirstList { get; set; } = new List<FirstCategoryTreeNode>();
    }

    public class FirstCategoryTreeNode
    {
        public string ParentCagegoryID { get; set; }
        public string ParentCagegoryName { get; set; }
        /// <summary>
        /// IsValid defaults to false; nothing in these classes sets it.
        /// </summary>
        public bool IsValid { get; set; }
        public List<SecondCategoryTreeNode> SecondList { get; set; } = new List<SecondCategoryTreeNode>();
    }

    public class SecondCategoryTreeNode
    {
        public string CagegoryID { get; set; }
        public string CategoryName { get; set; }
        public bool IsValid { get; set; }
        public List<ThirdCategoryTreeNode> ThirdList { get; set; } = new List<ThirdCategoryTreeNode>();
    }

    public class ThirdCategoryTreeNode
    {
        public string ThirdCagegoryID { get; set; }
        public string ThirdCategoryName { get; set; }
        /// <summary>
        /// HasGoods and IsValid default to false until set.
        /// </summary>
        public bool HasGoods { get; set; }
        public bool IsValid { get; set; }
    }
}
