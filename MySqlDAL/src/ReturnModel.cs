/*
 * All three fields are plain strings, so result carries JSON that the caller has already
 * serialized.
 */
namespace MySqlDAL
{
    /// <summary>
    /// 接口统一返回：isok为ok或fail，msg为消息，result为JSON字符串
    /// </summary>
    public class ReturnModel
    {
        public string isok { get; set; }
        public string msg { get; set; }
        public string result { get; set; }
    }
}
