using System;

namespace MySqlDAL
{
    public static class DataHelper
    {
        /// <summary>
        /// null and DBNull give "".
        /// </summary>
        public static string ToStringNew(object obj)
        {
            return obj == null || obj == DBNull.Value ? "" : obj.ToString();
        }

        /// <summary>
        /// A value that is not a number gives 0.
        /// </summary>
        public static int ToInt(object obj)
        {
            decimal number;
            return decimal.TryParse(ToStringNew(obj), out number) ? (int)number : 0;
        }
    }
}
