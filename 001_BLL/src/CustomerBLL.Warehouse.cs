using System;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        public string Post_ClientStockGoods_Insert(string username, string password, string OrderJson, string GoodsJson)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientPickUpGoods_Insert(string username, string password, string OrderJson, string GoodsJson)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientStockGoodsList(string username, string password, string OrderJson)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientStockOrderList(string username, string password, string InOrOut, string ClinetNo, string SkipSize, string PageSize)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientStockGoodsList_StateUpdate(string username, string password, string OrderJson)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientStockByTicketCode(string username, string password, string SysTicketCode, string ClientNo, string OrderType)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientPickOutUpdateInfo(string username, string password, string SysTicketCode, string ClientNo)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientPickOutInfoUpdate(string username, string password, string OrderJson, string GoodsJson)
        {
            throw new NotImplementedException();
        }
    }
}
