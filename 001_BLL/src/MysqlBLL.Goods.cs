using System;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        public string Get_Channel_list(string username, string password, string strwhere, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_ParentGoodsCategory_list(string username, string password, string strwhere, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsDetail_list(string username, string password, string ParentCagegoryName, string userid, string area, string SearchWord)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsCategory_list(string username, string password, string ParentCagegoryName, string CustomerCode)
        {
            throw new NotImplementedException();
        }

        public string Get_ThirdGoodsCategory_list(string username, string password, string CagegoryID, string CustomerCode)
        {
            throw new NotImplementedException();
        }

        public string Get_AllGoodsNew(string username, string password)
        {
            throw new NotImplementedException();
        }

        public string Get_AllGoodsAndSubsidiaryInfo(string username, string password)
        {
            throw new NotImplementedException();
        }

        public string Get_AllBaseGoods(string username, string password, string GoodsCode)
        {
            throw new NotImplementedException();
        }

        public string Get_AllBaseGoods_xcx(string username, string password, string type, string name)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsDetail_list_xcx(string username, string password, string type, string CategoryName, string userid, string area, string ClientNo)
        {
            throw new NotImplementedException();
        }

        public string Get_CategoryNamelistByArea_xcx(string username, string password, string area, string ParentCagegoryName)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientCommonMod(string username, string password, string GoodsCode, string GoodsName, string StoreNo, string XSUserID, string OPType)
        {
            throw new NotImplementedException();
        }

        public string Get_Dictconent(string username, string password, string userid)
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

        public string Post_UpdatePictureNum(string username, string password, string json)
        {
            throw new NotImplementedException();
        }

        public string Get_Goods_DictContent(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Post_BaseGoodsInsertPicture(string username, string password, string userid, string GoodsCode, string GoodsName, string PicJson)
        {
            throw new NotImplementedException();
        }

        public string DeletePicture_Goods(string username, string password, string userid, string ID, string GoodsName)
        {
            throw new NotImplementedException();
        }

        public string Post_SetGoodsCoverPhonto(string username, string password, string userid, string ID, string GoodsCode)
        {
            throw new NotImplementedException();
        }

        public string Post_UpdateBaseGoodsInfo(string username, string password, string Json, string OpUserName)
        {
            throw new NotImplementedException();
        }

        public string CreateArea_BathInsert(string username, string password, string UserID, string TrueName, string area)
        {
            throw new NotImplementedException();
        }

        public string Post_BathUpdateGoodsPrice(string username, string password, string Json)
        {
            throw new NotImplementedException();
        }

        public string Post_GoodsCopayToOtherCompany(string username, string password, string OldCustomerCode, string NewCustomerCodeList, string GoodsCodeList, string OpUser)
        {
            throw new NotImplementedException();
        }

        public string AutoHandUnsoldGoodsOver30Days(string username, string password, string UserID, string TrueName)
        {
            throw new NotImplementedException();
        }

        public string GetGoodsBanRecordToDay(string username, string password, string Json)
        {
            throw new NotImplementedException();
        }

        public string PostBanRecordByRecordToDay(string username, string password, string IDS, string TrueName)
        {
            throw new NotImplementedException();
        }
    }
}
