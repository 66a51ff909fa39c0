/*
 * Shared base for the interface classes. Public business methods go through Answer, which checks
 * the interface account against app settings, sets isok to ok, runs a work delegate that fills a
 * ReturnModel, turns any exception into a fail reply and always returns the model as JSON. Inside
 * that delegate, Fail, One, Changed and Tran mark a business failure without throwing, and Pick,
 * Num and Split tidy caller input. GetClientArea and NewTicketCode are database lookups that
 * derived classes build on through the shared CommonDAL instance.
 */
using MySqlDAL;
using MySqlDAL.CommonModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Linq;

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

        /// <summary>账号的片区：账号门店有片区时为门店的，否则为商家的（c商家 s门店）</summary>
        protected const string AccountArea = "coalesce(nullif(s.Area,''),c.Area)";

        /// <summary>
        /// 商家账号所属片区；找不到为空
        /// </summary>
        protected string GetClientArea(string userid, string CustomerCode)
        {
            // The left join on ClientStore keeps accounts that have no store, so AccountArea falls
            // back to the client's area. An account under another CustomerCode gives no row, and
            // the method then returns "".
            DataTable dt = _CDAL.Query("select " + AccountArea + " as Area from ClientAccountNo a join ClientInfo c on c.ClientNo=a.ClientNo left join ClientStore s on s.StoreNo=a.StoreNo where a.AccountNo=@AccountNo and c.CustomerCode=@CustomerCode",
                new Hashtable { { "AccountNo", userid }, { "CustomerCode", CustomerCode } });
            return dt.Rows.Count > 0 ? DataHelper.ToStringNew(dt.Rows[0]["Area"]) : "";
        }

        /// <summary>
        /// 新单号：前缀（DD订货 PS配送 CG采购 RK入库 CK出库 TH退货…）+日期+当天流水号
        /// </summary>
        protected string NewTicketCode(string prefix)
        {
            // The first call for a prefix on a given day inserts Num 1. Later calls hit the
            // duplicate key and add one. last_insert_id(expr) keeps the new value on this
            // connection, so the select in the same call reads it back.
            DataTable dt = _CDAL.Query("insert into TicketCodeSeq (Prefix,CodeDate,Num) values (@Prefix,curdate(),last_insert_id(1)) on duplicate key update Num=last_insert_id(Num+1); select last_insert_id() as Num",
                new Hashtable { { "Prefix", prefix } });
            // The number is padded to at least four digits: the third DD code of a day is DD, then
            // the yyyyMMdd date, then 0003. Past 9999 the code just gets longer.
            return prefix + DateTime.Now.ToString("yyyyMMdd") + DataHelper.ToInt(dt.Rows[0]["Num"]).ToString("0000");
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
                // A bad interface login returns before work runs, so nothing touches the database.
                if (!CheckInterfaceUserPassword(username, password))
                {
                    md.msg = "接口账号密码有错";
                    md.isok = "fail";
                    return Tools.ModelToJson<ReturnModel>(md);
                }
                // Because isok starts as ok, work only has to set fail on a business error. An
                // exception replaces whatever work had set with the exception message.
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

        protected static void Fail(ReturnModel md, string msg)
        {
            md.isok = "fail";
            md.msg = msg;
        }

        /// <summary>应答查询到的行（JSON数组）</summary>
        protected string AnswerRows(string username, string password, string sql, Hashtable pars = null)
        {
            return Answer(username, password, md => md.result = Tools.ModelToJson(_CDAL.Query(sql, pars)));
        }

        /// <summary>单行结果：没有行时fail并给msg</summary>
        protected static void One(ReturnModel md, DataTable dt, string msg)
        {
            if (dt.Rows.Count == 0) { Fail(md, msg); return; }
            md.result = Tools.ModelToJson(Row(dt.Rows[0]));
        }

        /// <summary>一行：列名与值</summary>
        protected static Dictionary<string, object> Row(DataRow r)
        {
            return r.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c]);
        }

        /// <summary>更新没有改到行时fail并给msg</summary>
        protected static void Changed(ReturnModel md, int rows, string msg)
        {
            // Zero affected rows is the failure signal; what zero means, such as a wrong old
            // password or an unknown row, is carried by the caller's msg.
            if (rows == 0) Fail(md, msg);
        }

        /// <summary>事务执行失败时fail并给msg</summary>
        protected bool Tran(ReturnModel md, List<BathSqlModel> list, string msg)
        {
            if (_CDAL.CommonTranBathSqlPar(list)) return true;
            Fail(md, msg);
            return false;
        }

        /// <summary>JSON对象中取出给定的列，缺的为空串；JSON的键不直接当列名</summary>
        protected static Hashtable Pick(Hashtable src, params string[] cols)
        {
            // A missing key, a null value or a null src all give "" for that column.
            return new Hashtable(cols.ToDictionary(c => c, c => src == null || src[c] == null ? "" : src[c]));
        }

        /// <summary>数字；不是数字为0</summary>
        protected static decimal Num(object v)
        {
            decimal d;
            // Parsed with invariant culture and thousands separators allowed: "1,234.5" gives
            // 1234.5, while "abc", "" or null give 0.
            return decimal.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        /// <summary>逗号分隔的列表，去掉空项</summary>
        protected static string[] Split(string list)
        {
            // Example: "a, b,,c" gives a, b and c; null gives an empty array.
            return (list ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray();
        }
    }
}
