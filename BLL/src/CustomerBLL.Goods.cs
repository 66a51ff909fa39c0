/*
 * Goods interface methods for client accounts. Prices depend on a price area, which GetClientArea
 * derives from the account (store area first, then client area). Most queries are built by the
 * shared MysqlBLL instance through GoodsDetail, GoodsInArea and GoodsRelation, and are run under
 * _MysqlBLL.Reply with the interface credentials. Common goods are kept per account in
 * ClientCommonGoods and changed through ChangeCommonGoods, and searches also record keyword
 * history.
 */
using MySqlDAL;
using System.Collections;
using System.Data;
using System.Linq;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        readonly MysqlBLL _MysqlBLL = new MysqlBLL();

        public string Get_ParentGoodsCategory_list(string username, string password, string strwhere, string userid)
        {
            return _MysqlBLL.Get_ParentGoodsCategory_list(username, password, strwhere, userid);
        }

        public string Get_GoodsDetail_list(string username, string password, string ParentCagegoryName, string userid)
        {
            // The empty third argument is the search keyword; Get_GoodsBy_Serach passes a real
            // keyword with an empty category instead.
            return _MysqlBLL.Reply(username, password, () => _MysqlBLL.GoodsDetail(ParentCagegoryName, GetClientArea(userid, _CustomerCode), ""));
        }

        /// <summary>账号的常用商品（账号为空时商家全部账号的），价格为账号所在片区的（账号为空时为商家片区的）</summary>
        public string Get_GoodsDetail_List_Common(string username, string password, string ParentCagegoryName, string clientNo, string accountNo)
        {
            return _MysqlBLL.Reply(username, password, () =>
            {
                // Null inputs become "" so the '' tests in the SQL below apply.
                Hashtable pars = new Hashtable { { "AccountNo", accountNo ?? "" }, { "ClientNo", clientNo ?? "" }, { "Parent", ParentCagegoryName ?? "" } };
                // With an account given, the price area is that account's. Otherwise it is the
                // Area of the client row, and for an unknown client whatever ToStringNew makes of
                // null.
                string area = (string)pars["AccountNo"] != "" ? GetClientArea(accountNo, _CustomerCode)
                    : DataHelper.ToStringNew(_CDAL.Query("select Area from ClientInfo where ClientNo=@ClientNo", pars).AsEnumerable().Select(r => r[0]).FirstOrDefault());
                // Precedence reads AccountNo=@AccountNo or (@AccountNo='' and ClientNo=@ClientNo),
                // so with no account every common good of the client's accounts is listed. An
                // empty @Parent drops the category filter.
                return _MysqlBLL.GoodsInArea(area, "g.SignID in (select SignID from ClientCommonGoods where AccountNo=@AccountNo or @AccountNo='' and ClientNo=@ClientNo)"
                    + " and (@Parent='' or g.ParentCagegoryName=@Parent)", pars);
            });
        }

        /// <summary>账号片区内的二级类，各带其三级类ThirdList</summary>
        public string Get_GoodsCategoryByArea(string username, string password, string userid, string ParentCagegoryName)
        {
            // GroupBy keeps first-appearance order. Name and image come from the first row of each
            // second-level group, and the third-level list is grouped the same way inside it.
            return _MysqlBLL.Reply(username, password, () => _MysqlBLL.GoodsRelation(GetClientArea(userid, _CustomerCode), ParentCagegoryName)
                .GroupBy(r => r["CagegoryID"].ToString()).Select(g => new
                {
                    CagegoryID = g.Key,
                    CategoryName = g.First()["CategoryName"].ToString(),
                    ImgUrl = g.First()["ImgUrl"].ToString(),
                    ThirdList = g.GroupBy(r => r["ThirdCagegoryID"].ToString()).Select(t => new { ThirdCagegoryID = t.Key, ThirdCategoryName = t.First()["ThirdCategoryName"].ToString() }).ToList()
                }).ToList());
        }

        public string Get_GoodsDetail_ByCategoryName(string username, string password, string CategoryName, string userid)
        {
            return _MysqlBLL.Reply(username, password, () => _GoodDAL.GetGoodslistByCategoryName(CategoryName, userid, GetClientArea(userid, _CustomerCode)));
        }

        public string Post_ClientCommonGoods_delete(string username, string password, string accountNo, string GoodsCode)
        {
            return Answer(username, password, md => Changed(md, _MysqlBLL.ChangeCommonGoods(false, "AccountNo", accountNo, GoodsCode), "该商品不在常用商品中"));
        }

        /// <summary>商品编码的全部规格加入账号的常用商品，已有的不重复</summary>
        public string Post_ClientCommonGoods_Insert(string username, string password, string goodsCode, string goodsName, string AccountNO)
        {
            return Answer(username, password, md =>
            {
                // Adding zero rows is a failure only if the goods is not already a common good of
                // the account, so adding it twice still answers ok.
                if (_MysqlBLL.ChangeCommonGoods(true, "AccountNo", AccountNO, goodsCode) == 0 && !_GoodDAL.GoodsIsExistInCommGoods(AccountNO, goodsCode)) Fail(md, "没有找到该账号或商品");
            });
        }

        public string Get_AllGoodsNotInCommonGoods_byAccountNo(string username, string password, string AccountNO)
        {
            return _MysqlBLL.Reply(username, password, () => _MysqlBLL.GoodsInArea(GetClientArea(AccountNO, _CustomerCode),
                "g.SignID not in (select SignID from ClientCommonGoods where AccountNo=@AccountNo)", new Hashtable { { "AccountNo", AccountNO } }));
        }

        public string Get_GoodsImgList(string username, string password, string goodsCode, string userid)
        {
            return _MysqlBLL.Get_GoodsImgList(username, password, goodsCode, userid);
        }

        public string Get_GoodsIntroduce(string username, string password, string goodsCode, string userid)
        {
            return _MysqlBLL.Get_GoodsIntroduce(username, password, goodsCode, userid);
        }

        public string Get_GoodsAllPicture(string username, string password, string userid)
        {
            return _MysqlBLL.Get_GoodsAllPicture(username, password, userid);
        }

        /// <summary>账号片区内名称或编码含该词的商品；词记入搜索历史（每个词一行，最新的在前）</summary>
        public string Get_GoodsBy_Serach(string username, string password, string Userid, string KeyWord)
        {
            return _MysqlBLL.Reply(username, password, () =>
            {
                // Deleting before inserting keeps one row per keyword and moves a reused keyword
                // to a fresh row. An empty keyword is not stored but still runs the search.
                if (!string.IsNullOrEmpty(KeyWord))
                    _CDAL.Execute("delete from SearchHistory where AccountNo=@AccountNo and KeyWord=@KeyWord; insert into SearchHistory (AccountNo,KeyWord) values (@AccountNo,@KeyWord)",
                        new Hashtable { { "AccountNo", Userid }, { "KeyWord", KeyWord } });
                return _MysqlBLL.GoodsDetail("", GetClientArea(Userid, _CustomerCode), KeyWord);
            });
        }

        public string Get_History_SerachKeyWord(string username, string password, string Userid)
        {
            // Newest keyword first, by descending ID.
            return _MysqlBLL.Reply(username, password, () => _CDAL.Query("select KeyWord from SearchHistory where AccountNo=@AccountNo order by ID desc", new Hashtable { { "AccountNo", Userid } }));
        }

        /// <summary>商品编码的每个规格及其在账号片区的价格，连同图片：{GoodsList, Pictures}</summary>
        public string Get_GoodsDetail_list_Page(string username, string password, string userid, string GoodsCode)
        {
            return Answer(username, password, md =>
            {
                // ",g.Introduce" adds the introduction column to the select list, so every spec
                // row of the goods code carries it.
                DataTable dt = _MysqlBLL.GoodsInArea(GetClientArea(userid, _CustomerCode), "g.GoodsCode=@GoodsCode", new Hashtable { { "GoodsCode", GoodsCode } }, ",g.Introduce");
                if (dt.Rows.Count == 0) Fail(md, "没有找到该商品");
                else md.result = Tools.ModelToJson(new Hashtable { { "GoodsList", dt }, { "Pictures", _MysqlBLL.GoodsPictures(GoodsCode) } });
            });
        }
    }
}
