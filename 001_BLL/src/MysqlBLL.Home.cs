using System;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        public string Post_UserLikeTable_Modifity(string username, string password, string UserType, string Userid, string UseridName, string LikeType, string UserLike)
        {
            throw new NotImplementedException();
        }

        public string Get_UserLikeTable(string username, string password, string UserType, string Userid, string LikeType)
        {
            throw new NotImplementedException();
        }

        public string Get_PhoneHomeBanner(string username, string password, string userid)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsSale_Statistics(string username, string password, string Userid, string BeginDate, string EndDate, string days, string CategoryName, string area)
        {
            throw new NotImplementedException();
        }

        public string Get_Client_IsActive(string username, string password, string Type, string XsUserid, string XsUserName, string Area, string ClientName, string Sort, string ClientState, int skipsize, int pagessize, string days)
        {
            throw new NotImplementedException();
        }

        public string Post_ClientVisitBySalesPerson_Insert(string username, string password, string JsonModel)
        {
            throw new NotImplementedException();
        }

        public string Get_ClientInfo_Visit(string username, string password, string ClientNo, string Type)
        {
            throw new NotImplementedException();
        }

        public string Get_SalesReturnVisitStatisticsPro(string username, string password, string userid, string BeginDate, string EndDate)
        {
            throw new NotImplementedException();
        }

        public string Get_VisistRecord_Detail(string username, string password, string userid, string BeginDate, string EndDate)
        {
            throw new NotImplementedException();
        }

        public string Get_MapSignSourceData(string username, string password, string QueryJson)
        {
            throw new NotImplementedException();
        }

        public string ClientNewGoodsApply_Get(string username, string password, string CustomerCode, string StrWhere)
        {
            throw new NotImplementedException();
        }

        public string ClientNewGoodsApplyDetail_Upload(string username, string password, string jsondata)
        {
            throw new NotImplementedException();
        }

        public string Get_GoodsCompetitor_Query(string username, string password, string CustomerCode, string GoodsCode)
        {
            throw new NotImplementedException();
        }

        public string Post_GoodsCompetitor_Insert(string username, string password, string JsonData)
        {
            throw new NotImplementedException();
        }

        public string Post_NewGoodsAdd_Insert(string username, string password, string JsonData)
        {
            throw new NotImplementedException();
        }

        public string Post_NewGoodsAdd_Picture_Insert(string username, string password, string JsonData)
        {
            throw new NotImplementedException();
        }

        public string Get_NewGoodsApply_List(string username, string password, string CustomerCode, string Userid, string type, string ID)
        {
            throw new NotImplementedException();
        }
    }
}
