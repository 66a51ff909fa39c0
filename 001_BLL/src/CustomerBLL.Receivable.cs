using System;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        public string GetOrderLimit(string username, string password, string ClientNo, string CurrentMoney)
        {
            throw new NotImplementedException();
        }

        public string IsCanPlaceOrder(string username, string password, string json)
        {
            throw new NotImplementedException();
        }
    }
}
