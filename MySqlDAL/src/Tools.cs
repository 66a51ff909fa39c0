/*
 * Thin static helpers over Json.NET that turn models and lists into JSON and back. WriteLog passes
 * messages on to LogNet, and GetNumberByGoodsCode pulls a number out of a goods code.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace MySqlDAL
{
    public static class Tools
    {
        public static string ModelToJson<T>(T model)
        {
            return JsonConvert.SerializeObject(model);
        }

        public static string ModelToJson<T>(List<T> list)
        {
            return JsonConvert.SerializeObject(list);
        }

        public static T JsonToModel2Single<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Empty or null JSON gives an empty list.
        /// </summary>
        public static List<T> JsonToModel2<T>(string json)
        {
            return JsonConvert.DeserializeObject<List<T>>(json) ?? new List<T>();
        }

        public static void WriteLog(string msg, string title)
        {
            // LogNet.Write takes the title first, so the two arguments are passed in swapped
            // order.
            LogNet.Write(title, msg);
        }

        /// <summary>
        /// 商品编码中的数字部分，用作虚拟销量基数；没有数字为0
        /// </summary>
        public static int GetNumberByGoodsCode(string GoodsCode)
        {
            // All digits are joined even when letters separate them, so "SP0012A3" gives "00123"
            // and then 123. Too many digits overflow int, TryParse fails, and the result is 0.
            string digits = new string((GoodsCode ?? "").Where(char.IsDigit).ToArray());
            int number;
            return int.TryParse(digits, out number) ? number : 0;
        }
    }
}
