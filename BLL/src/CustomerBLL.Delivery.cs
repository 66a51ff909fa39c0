/*
 * Queries over a client's delivery tickets: ticket lists through OutTicketList, a single ticket
 * header through One, and detail lines through AnswerRows.
 */
using MySqlDAL;
using System.Collections;

namespace BLL
{
    public partial class CustomerBLL : BaseBLL
    {
        private string OutTicketList(string where, Hashtable p)
        {
            // The where fragment is concatenated into the query. The newest delivery date comes
            // first, with ties broken by ticket code descending.
            return Tools.ModelToJson(_CDAL.Query("select * from WarehouseOutTicket where " + where + " order by DeliveryDate desc, TicketCode desc", p));
        }

        public string Get_WarehouseOutTicket_List(string username, string password, string userid)
        {
            // The account id is supplied as parameter U alongside the MyClient fragment.
            return Answer(username, password, md => md.result = OutTicketList("ClientNo=" + MyClient, new Hashtable { { "U", userid } }));
        }

        public string Get_WarehouseOutTicket_Total(string username, string password, string TicketCode)
        {
            return Answer(username, password, md => One(md, _CDAL.Query("select * from WarehouseOutTicket where TicketCode=@TicketCode",
                new Hashtable { { "TicketCode", TicketCode } }), "没有找到该配送单"));
        }

        public string Get_WarehouseOutTicket_Detail(string username, string password, string TicketCode)
        {
            return AnswerRows(username, password, "select * from WarehouseOutTicketDetail where TicketCode=@TicketCode order by ID",
                new Hashtable { { "TicketCode", TicketCode } });
        }

        public string Get_WarehouseOutTicket_List_Today(string username, string password, string Userid, string beginDate, string endDate)
        {
            // between includes both beginDate and endDate.
            return Answer(username, password, md => md.result = OutTicketList("ClientNo=" + MyClient + " and DeliveryDate between @Begin and @End",
                new Hashtable { { "U", Userid }, { "Begin", beginDate }, { "End", endDate } }));
        }

        public string Get_WarehouseOutTicketDetail_List_Today(string username, string password, string TicketCode)
        {
            // Reuses the detail query, credential check included.
            return Get_WarehouseOutTicket_Detail(username, password, TicketCode);
        }
    }
}
