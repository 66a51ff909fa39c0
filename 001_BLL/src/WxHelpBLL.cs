using System;

namespace BLL
{
    public partial class WxHelpBLL : BaseBLL
    {
        public string SendMsgWx_AfterGoodsUp(string username, string password, string GoodsCode)
        {
            throw new NotImplementedException();
        }

        public string GetWxOpenid(string username, string password, string code)
        {
            throw new NotImplementedException();
        }

        public string GetPhoneNumber(string username, string password, string encryptedData, string IV, string Session_key)
        {
            throw new NotImplementedException();
        }

        public string GetWxOpenid_H5(string username, string password, string code)
        {
            throw new NotImplementedException();
        }

        public string SendMsgWx_AfterPurchaseGoods(string username, string password, string TicketCode, string Userid, string type, string orderType)
        {
            throw new NotImplementedException();
        }

        public string SendMsgWx_AfterClientRegister(string username, string password, string ID)
        {
            throw new NotImplementedException();
        }

        public string GetWxPayInfo(string username, string password, string userid, string openid, string TicketCode, string trade_type, string Json, string SourceType)
        {
            throw new NotImplementedException();
        }

        public string QueryOrder(string username, string password, string userid, string org_req_date, string org_req_seq_id, string TicketCode, string QueryType)
        {
            throw new NotImplementedException();
        }

        public string GetWxH5SignToPay(string username, string password, string url)
        {
            throw new NotImplementedException();
        }

        public string DownWxPicToLocal(string username, string password, string userid, string serverid, string filePath, string fileName)
        {
            throw new NotImplementedException();
        }

        public string GetXcxModuleID(string username, string password, string Type)
        {
            throw new NotImplementedException();
        }

        public string GetQrCodeXcx(string username, string password, string userid, string json)
        {
            throw new NotImplementedException();
        }

        public string GetQrCodeXcx_Common(string username, string password, string userid, string json, string Type)
        {
            throw new NotImplementedException();
        }
    }
}
