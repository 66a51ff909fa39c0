using System;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        public string Post_UserLikeTable_Modifity(string username, string password, string UserType, string Userid, string UseridName, string LikeType, string UserLike)
        {
            throw new NotImplementedException();
        }

        public string Get_UserLikeTable(string username, string password, string UserType, string Userid, string LikeType)
        {
            throw new NotImplementedException();
        }

        public string Get_HomeNotice(string username, string password, string Userid)
        {
            throw new NotImplementedException();
        }

        public string PhomeMainEditHtmlReadlyTable_insert(string username, string password, string Userid, string MainEditID)
        {
            throw new NotImplementedException();
        }

        public string Get_Phome_List_Batch(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_PhoneHome_List(string username, string password, string userid, string ActivityTheme, int Number)
        {
            throw new NotImplementedException();
        }

        public string ClientNewGoodsApply_Upload(string username, string password, string jsonData)
        {
            throw new NotImplementedException();
        }

        public string ClientNewGoodsApply_Get(string username, string password, string CustomerCode, string ClientNo, string Userid, string Type)
        {
            throw new NotImplementedException();
        }

        public string Get_PhomeModuleJson(string username, string password, string AccountNo, string ModuleNo)
        {
            throw new NotImplementedException();
        }

        public string Get_ModuleHomeGoods_List(string username, string password, string userid, string ConSystemType, string ConValueID, int pageRows, int pageSize, string CagegoryID)
        {
            throw new NotImplementedException();
        }

        public string Get_ModuleHomeGoodsGroup_List(string username, string password, string userid, string ConSystemType, string ConValueID)
        {
            throw new NotImplementedException();
        }
    }
}
