using System;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        public string Get_ParentGoodsCategory_list(string username, string password, string strwhere, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsDetail_list(string username, string password, string ParentCagegoryName, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsDetail_List_Common(string username, string password, string ParentCagegoryName, string clientNo, string accountNo)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsCategoryByArea(string username, string password, string userid, string ParentCagegoryName)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsDetail_ByCategoryName(string username, string password, string CategoryName, string userid)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientCommonGoods_delete(string username, string password, string accountNo, string GoodsCode)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientCommonGoods_Insert(string username, string password, string goodsCode, string goodsName, string AccountNO)
        {
            throw new NotImplementedException();
        }

        public string Get_AllGoodsNotInCommonGoods_byAccountNo(string username, string password, string AccountNO)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsImgList(string username, string password, string goodsCode, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsIntroduce(string username, string password, string goodsCode, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsAllPicture(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsBy_Serach(string username, string password, string Userid, string KeyWord)
        {
            throw new NotImplementedException();
        }

        public string Get_History_SerachKeyWord(string username, string password, string Userid)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsDetail_list_Page(string username, string password, string userid, string GoodsCode)
        {
            throw new NotImplementedException();
        }
    }
}
