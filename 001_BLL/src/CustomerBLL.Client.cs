using System;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        public string Get_Client_AddressByAccount(string username, string password, string accountNo)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientApplayInfo(string username, string password, string openidOrID, string UnionID)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientApplay_Insert(string username, string password, string json)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientApplySendMsg_AimUser(string username, string password, string openid)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientAccountStoreSingleInfo(string username, string password, string AccountNo)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientStoreList(string username, string password, string AccountType, string IsAll, string UserID)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientStoreInsert(string username, string password, string Json, string UserID)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientStoreDetail(string username, string password, string Userid, string StoreNo)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientStoreAccountInsert(string username, string password, string AddUserID, string AddName, string AddPassword, string StoreNo, string UserID)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientStoreAccountNoList(string username, string password, string UserID, string StoreNo)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientStoreAccountNoUpdate(string username, string password, string UserID, string AccountNo, string Type, string NewPassword, string aimStoreNo)
        {
            throw new NotImplementedException();
        }
    }
}
