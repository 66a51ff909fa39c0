/*
 * Wraps a payment gateway JSON reply in a JObject. FromJson replaces the stored object, GetValue
 * reads one top-level field, and getDic turns a nested JSON object string such as mer_priv into a
 * dictionary.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace BLL.zhao_huifuHelp.BasePaySdk
{
    /// <summary>
    /// 支付网关返回的JSON数据
    /// </summary>
    public class GraspPayData
    {
        /// <summary>
        /// Starts empty, so GetValue returns null before FromJson is called.
        /// </summary>
        private JObject m_values = new JObject();

        public void FromJson(string json)
        {
            m_values = JObject.Parse(json);
        }

        /// <summary>
        /// 没有该字段时为null
        /// </summary>
        public object GetValue(string key)
        {
            return m_values[key];
        }

        /// <summary>
        /// 把一个JSON对象字符串（如mer_priv）解析成字典
        /// </summary>
        public Dictionary<string, object> getDic(string json)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
        }
    }
}
