using MySqlDAL;
using System;
using System.Collections;
using System.Configuration;
using System.Data;

namespace BLL
{
    public class BaseBLL
    {
        /// <summary>
        /// 公司代码
        /// </summary>
        protected string _CustomerCode = ConfigurationManager.AppSettings["CustomerCode"];
        protected GoodDAL _GoodDAL = new GoodDAL();
        protected CommonDAL _CDAL = new CommonDAL();

        /// <summary>
        /// 校验接口账号密码（Web.config中的InterfaceUserName、InterfacePassword）
        /// </summary>
        protected bool CheckInterfaceUserPassword(string username, string password)
        {
            return username == ConfigurationManager.AppSettings["InterfaceUserName"]
                && password == ConfigurationManager.AppSettings["InterfacePassword"];
        }

        /// <summary>
        /// 商家账号所属片区；找不到为空
        /// </summary>
        protected string GetClientArea(string userid, string CustomerCode)
        {
            DataTable dt = _CDAL.Query("select c.Area from ClientAccountNo a join ClientInfo c on c.ClientNo=a.ClientNo where a.AccountNo=@AccountNo and c.CustomerCode=@CustomerCode",
                new Hashtable { { "AccountNo", userid }, { "CustomerCode", CustomerCode } });
            return dt.Rows.Count > 0 ? DataHelper.ToStringNew(dt.Rows[0]["Area"]) : "";
        }

        /// <summary>
        /// 业务方法的统一应答：校验接口账号，执行work，异常时返回fail。
        /// work把结果放进md.result；业务失败时自己把md.isok设为fail并写msg。
        /// </summary>
        protected string Answer(string username, string password, Action<ReturnModel> work)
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
                md.isok = "ok";
                md.msg = "";
                work(md);
            }
            catch (Exception ex)
            {
                md.msg = ex.Message;
                md.isok = "fail";
            }
            return Tools.ModelToJson<ReturnModel>(md);
        }
    }
}
