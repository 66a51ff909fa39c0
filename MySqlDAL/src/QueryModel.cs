/*
 * Query input with a single string field, MenuType, for parent goods categories.
 */
namespace MySqlDAL.ClassQueryModel
{
    public class ParentGoodsCategoryQueryModel
    {
        public string MenuType { get; set; }
    }
}
