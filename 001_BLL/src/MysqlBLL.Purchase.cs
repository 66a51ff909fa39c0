using System;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        public string Get_GoodsAddress_SpeedOfProgress(string username, string password, string userid, string CgType)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsAddress(string username, string password, string userid, string GoodsAddress, string CgType)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsAddressV2(string username, string password, string userid, string GoodsAddress, string CgType, string SupperName)
        {
            throw new NotImplementedException();
        }

        public string Post_GetGoods_update(string username, string password, string ID, string TrueQuantity, string ConfirmPerson)
        {
            throw new NotImplementedException();
        }

        public string Get_Purchase_List_NotConfirm(string username, string password, string userid, string type, string suppliername)
        {
            throw new NotImplementedException();
        }

        public string GetPeiSong_ByPuchase(string username, string password, int ID)
        {
            throw new NotImplementedException();
        }

        public string Get_Supplier_List(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_Supplier_Address(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_PurchaseDetail_ById(string username, string password, string ID)
        {
            throw new NotImplementedException();
        }

        public string Post_PurchaseDetail_UpdateOrInsert(string username, string password, string jsondata)
        {
            throw new NotImplementedException();
        }

        public string Post_PurchaseDetail_DeleteById(string username, string password, string ID, string TicketCode, string Quantity)
        {
            throw new NotImplementedException();
        }

        public string Get_PurchaseList_NoSupplier(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Post_PurchaseWorkListUpload(string username, string password, string json, string SupplierName, string SupplierCode, string GoodsAddress, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_PurchaseWorker_Speed(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Post_PurchaseSingle_Upload(string username, string password, string userid, string useridname, string price, string quantify, string ID)
        {
            throw new NotImplementedException();
        }

        public string PostPurchaseBathUploadV2(string username, string password, string userid, string useridname, string json)
        {
            throw new NotImplementedException();
        }

        public string Post_ReturnWork(string username, string password, string ID, string userid, string useridname)
        {
            throw new NotImplementedException();
        }

        public string Post_UpdtePurchaseer(string username, string password, string ID, string OldUserid, string OlduserName, string NewUserid, string NewUserName)
        {
            throw new NotImplementedException();
        }

        public string Get_Purchaseer(string username, string password, string Userid)
        {
            throw new NotImplementedException();
        }

        public string Get_PurchasePreview(string username, string password, string userid, string type)
        {
            throw new NotImplementedException();
        }

        public string Supplier_Upload(string username, string password, string JsonData)
        {
            throw new NotImplementedException();
        }

        public string Supplier_Get(string username, string password, string CustomerCode, string ID)
        {
            throw new NotImplementedException();
        }

        public string Post_BathUpdateGoodsPrice_ByPurchase(string username, string password, string TiketCodeList, string UserID, string TrueName)
        {
            throw new NotImplementedException();
        }

        public string Get_PurchasePsQuery(string username, string password, string BeginDate, string EndDate, string GoodsName)
        {
            throw new NotImplementedException();
        }

        public string Get_PurchasePsQuery_Detail_Cg(string username, string password, string AddDate, string GoodsCode)
        {
            throw new NotImplementedException();
        }

        public string Get_PurchasePsQuery_Detail_Ps(string username, string password, string AddDate, string GoodsCode)
        {
            throw new NotImplementedException();
        }

        public string Post_SupplierCopayToOtherCompany(string username, string password, string OldCustomerCode, string NewCustomerCodeList, string SupplierList, string OpUser)
        {
            throw new NotImplementedException();
        }

        public string Post_PuchaseApplyInsertOrUpdate(string username, string password, string TotalJson, string DetailJson)
        {
            throw new NotImplementedException();
        }

        public string Get_PuchaseApplyList(string username, string password, string QueryJson)
        {
            throw new NotImplementedException();
        }

        public string Post_PuchaseApplyCancel(string username, string password, string CancelJson)
        {
            throw new NotImplementedException();
        }

        public string Get_PuchaseApplyDetail(string username, string password, string TicketCode)
        {
            throw new NotImplementedException();
        }

        public string GetDeliveryLineBase(string username, string password, string json)
        {
            throw new NotImplementedException();
        }

        public string GetDeliveryLineSupplierV2(string username, string password, string UserID)
        {
            throw new NotImplementedException();
        }

        public string GetDeliveryLineSupplierV3(string username, string password, string UserID)
        {
            throw new NotImplementedException();
        }
    }
}
