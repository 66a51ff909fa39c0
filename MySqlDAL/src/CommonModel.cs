/*
 * Holds the SQL text and named parameters that CommonDAL builds and runs in one transaction, plus
 * an enum of label target kinds.
 */
using System.Collections;

namespace MySqlDAL.CommonModel
{
    /// <summary>
    /// 事务中执行的一条带参数的SQL
    /// </summary>
    public class BathSqlModel
    {
        public string Sql { get; set; }
        public Hashtable Pars { get; set; }
    }

    /// <summary>
    /// 标签关联的对象类型（LabRelateInfo.RelateMod）
    /// </summary>
    public enum EnumLabType
    {
        GoodsCode,
        GoodsCagegoryID
    }
}
