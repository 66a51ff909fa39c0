/*
 * Runs parameterized MySQL statements, each on its own connection from the MySqlConn connection
 * string. It also builds insert and update statements from Hashtables of column names and values.
 * Values always travel as parameters named "@" plus the key, and Where and Assign add "w_" and
 * "s_" prefixes so one column can appear in both set and where. The builders only produce
 * statements, which CommonTranBathSqlPar later runs in one transaction.
 */
using MySqlConnector;
using MySqlDAL.CommonModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;

namespace MySqlDAL
{
    /// <summary>
    /// 通用数据访问：Hashtable的键是列名，值作为参数传入
    /// </summary>
    public class CommonDAL
    {
        private static readonly string ConnStr = ConfigurationManager.ConnectionStrings["MySqlConn"].ConnectionString;

        public DataTable Query(string sql, Hashtable pars)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnStr))
            using (MySqlCommand cmd = NewCommand(conn, sql, pars))
            {
                DataTable dt = new DataTable();
                // Fill opens and closes the connection itself, which is why Query never calls
                // Open, unlike Execute.
                new MySqlDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }

        public int Execute(string sql, Hashtable pars)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnStr))
            using (MySqlCommand cmd = NewCommand(conn, sql, pars))
            {
                conn.Open();
                // Returns the affected-row count, which callers use to tell whether a row matched.
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 单表查询：parht为等值条件，returnfield为返回的列
        /// </summary>
        public DataTable CommonSingleTableList(string TableName, Hashtable parht, string[] returnfield)
        {
            Hashtable pars = new Hashtable();
            // Table and column names go into the SQL as text; only condition values are
            // parameters. For example, T, {ID:1} and ["A","B"] give "select A,B from T where
            // ID=@w_ID".
            return Query("select " + string.Join(",", returnfield) + " from " + TableName + Where(parht, pars), pars);
        }

        /// <summary>
        /// 生成插入语句；参数值在此刻复制，parht之后可清空重用
        /// </summary>
        public BathSqlModel CommonInsert_ReturnBathSql(string TableName, Hashtable parht, string DbName)
        {
            // Each key is both column and parameter name, so {Name:"x"} gives "(Name) values
            // (@Name)"; column order follows Hashtable enumeration.
            List<string> fields = parht.Keys.Cast<string>().ToList();
            Hashtable pars = new Hashtable(parht);
            return new BathSqlModel
            {
                Sql = "insert into " + FullTableName(TableName, DbName) + " (" + string.Join(",", fields) + ") values (@" + string.Join(",@", fields) + ")",
                Pars = pars
            };
        }

        /// <summary>
        /// 生成更新语句：attribute为要更新的值，parwhere为选出行的等值条件
        /// </summary>
        public BathSqlModel CommonUpdate_ReturnBathSql(string TableName, Hashtable attribute, Hashtable parwhere, string DbName)
        {
            Hashtable pars = new Hashtable();
            string set = Assign(attribute, "s_", ",", pars);
            // attribute {Name:"x"} and parwhere {ID:5} give "update T set Name=@s_Name where
            // ID=@w_ID". An empty parwhere adds no where clause, so every row is updated.
            return new BathSqlModel { Sql = "update " + FullTableName(TableName, DbName) + " set " + set + Where(parwhere, pars), Pars = pars };
        }

        /// <summary>
        /// 在一个事务中执行全部语句，任一失败则回滚并返回false
        /// </summary>
        public bool CommonTranBathSqlPar(List<BathSqlModel> BathList)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnStr))
            {
                // All statements share one connection and transaction, and each command is tied to
                // the transaction explicitly.
                conn.Open();
                using (MySqlTransaction tran = conn.BeginTransaction())
                {
                    try
                    {
                        // An empty list commits nothing and returns true.
                        foreach (BathSqlModel item in BathList)
                        {
                            using (MySqlCommand cmd = NewCommand(conn, item.Sql, item.Pars))
                            {
                                cmd.Transaction = tran;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        tran.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // A failing statement or commit rolls back everything already run. The
                        // error is only logged, and the caller sees false.
                        tran.Rollback();
                        Tools.WriteLog(ex.Message, "事务执行失败");
                        return false;
                    }
                }
            }
        }

        private static string FullTableName(string TableName, string DbName)
        {
            // T with DbName "db2" gives "db2.T"; a null or empty DbName keeps the plain name.
            return string.IsNullOrEmpty(DbName) ? TableName : DbName + "." + TableName;
        }

        private static string Where(Hashtable parwhere, Hashtable pars)
        {
            if (parwhere == null || parwhere.Count == 0) return "";
            return " where " + Assign(parwhere, "w_", " and ", pars);
        }

        /// <summary>
        /// 列=@前缀列，用separator连接；值以带前缀的参数名放进pars
        /// </summary>
        private static string Assign(Hashtable values, string prefix, string separator, Hashtable pars)
        {
            return string.Join(separator, values.Keys.Cast<string>().Select(k =>
            {
                // Fills pars as a side effect while the joined string is built.
                pars[prefix + k] = values[k];
                return k + "=@" + prefix + k;
            }));
        }

        private static MySqlCommand NewCommand(MySqlConnection conn, string sql, Hashtable pars)
        {
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            // A null table adds no parameters, and null values are sent as DBNull so they reach
            // MySQL as NULL.
            foreach (DictionaryEntry de in pars ?? new Hashtable())
            {
                cmd.Parameters.AddWithValue("@" + de.Key, de.Value ?? DBNull.Value);
            }
            return cmd;
        }
    }
}
