/*
 * Reads, writes and deletes string values in Redis, prefixing every key with the company code so
 * companies never share entries. For example, CustomerCode "C01" with key "token" uses
 * "C01:token".
 */
using FreeRedis;
using System;
using System.Configuration;

namespace BLL
{
    /// <summary>
    /// Redis缓存，键按公司代码分开：CustomerCode:key
    /// </summary>
    public static class RedisBLL
    {
        /// <summary>
        /// The client is created once, on first use, from the RedisConn app setting, and then
        /// shared by every call.
        /// </summary>
        private static readonly Lazy<RedisClient> client = new Lazy<RedisClient>(() => new RedisClient(ConfigurationManager.AppSettings["RedisConn"]));

        public static string GetValue(string CustomerCode, string key)
        {
            return client.Value.Get(CustomerCode + ":" + key);
        }

        public static void SetValue(string CustomerCode, string key, string value, int expireSeconds)
        {
            client.Value.Set(CustomerCode + ":" + key, value, expireSeconds);
        }

        public static void RemoveVaule(string CustomerCode, string key)
        {
            client.Value.Del(CustomerCode + ":" + key);
        }
    }
}
