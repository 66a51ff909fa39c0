/*
 * Handles purchasing: daily purchase details assigned to buyers, suppliers and their pickup
 * addresses, purchase applications, and reports that compare purchased with delivered quantities
 * or split purchased goods across delivery lines. Read methods build parameterized SQL over
 * PurchaseDetail joined to PurchaseTicket through CgFrom, with CgScope limiting rows to the caller
 * unless the type is '全部'. Writes go through Answer, using Changed for single statements and Tran
 * for BathSqlModel lists that must commit together. Each detail insert, update or delete also
 * queues CgTicketTotal, so PurchaseTicket.TotalQuantity stays equal to the sum of its details.
 * Pick, PickGiven and CgStr read the JSON request objects.
 */
using MySqlDAL;
using MySqlDAL.CommonModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    public partial class MysqlBLL : BaseBLL
    {
        /// <summary>
        /// Starts and ends with a space, so callers append "where" or more joins directly.
        /// </summary>
        private const string CgFrom = " from PurchaseDetail d join PurchaseTicket t on t.TicketCode=d.TicketCode ";
        /// <summary>type为全部时所有采购员，否则只看userid自己的</summary>
        private const string CgScope = " and (@type='全部' or d.BuyerUserID=@userid)";

        /// <summary>
        /// Today's progress per pickup address: count(d.TrueQuantity) counts only confirmed rows,
        /// count(*) counts all; 3 of 5 confirmed gives Confirmed 3, Total 5. Rows with an empty
        /// address are left out.
        /// </summary>
        public string Get_GoodsAddress_SpeedOfProgress(string username, string password, string userid, string CgType)
        {
            return AnswerRows(username, password, "select d.GoodsAddress, count(d.TrueQuantity) as Confirmed, count(*) as Total" + CgFrom
                + "where t.PurchaseDate=curdate() and d.GoodsAddress<>''" + CgScope + " group by d.GoodsAddress order by d.GoodsAddress",
                new Hashtable { { "userid", userid }, { "type", CgType } });
        }

        /// <summary>
        /// Same as the V2 query with no supplier filter.
        /// </summary>
        public string Get_GoodsAddress(string username, string password, string userid, string GoodsAddress, string CgType)
        {
            return Get_GoodsAddressV2(username, password, userid, GoodsAddress, CgType, "");
        }

        /// <summary>
        /// Today's details for one pickup address; a null or empty supplier name means all
        /// suppliers, sorted by supplier and then ID.
        /// </summary>
        public string Get_GoodsAddressV2(string username, string password, string userid, string GoodsAddress, string CgType, string SupperName)
        {
            return AnswerRows(username, password, "select d.*" + CgFrom + "where t.PurchaseDate=curdate() and d.GoodsAddress=@GoodsAddress and (@SupplierName='' or d.SupplierName=@SupplierName)"
                + CgScope + " order by d.SupplierName, d.ID",
                new Hashtable { { "userid", userid }, { "type", CgType }, { "GoodsAddress", GoodsAddress }, { "SupplierName", SupperName ?? "" } });
        }

        /// <summary>
        /// Records the quantity actually received, with the confirmer and the current time.
        /// </summary>
        public string Post_GetGoods_update(string username, string password, string ID, string TrueQuantity, string ConfirmPerson)
        {
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update PurchaseDetail set TrueQuantity=@TrueQuantity, ConfirmPerson=@ConfirmPerson, ConfirmDate=now() where ID=@ID",
                new Hashtable { { "ID", ID }, { "TrueQuantity", TrueQuantity }, { "ConfirmPerson", ConfirmPerson } }), "没有找到该采购明细"));
        }

        /// <summary>采购员的明细：type为已采购时已填价格的，否则未采购的</summary>
        public string Get_Purchase_List_NotConfirm(string username, string password, string userid, string type, string suppliername)
        {
            // Compares two booleans: type '已采购' returns rows that have a price, any other type
            // returns rows that have none. The result is always limited to this buyer.
            return AnswerRows(username, password, "select * from PurchaseDetail where BuyerUserID=@userid and (Price is not null)=(@type='已采购') and (@SupplierName='' or SupplierName=@SupplierName) order by ID",
                new Hashtable { { "userid", userid }, { "type", type }, { "SupplierName", suppliername ?? "" } });
        }

        /// <summary>
        /// Dispatch tickets created from this detail's purchase ticket, showing only their lines
        /// for the same SignID.
        /// </summary>
        public string GetPeiSong_ByPuchase(string username, string password, int ID)
        {
            return AnswerRows(username, password, "select o.TicketCode, o.ClientNo, o.ClientName, o.Area, o.State, od.SignID, od.Quantity from PurchaseDetail d"
                + " join WarehouseOutTicket o on o.PurchaseTicketCode=d.TicketCode join WarehouseOutTicketDetail od on od.TicketCode=o.TicketCode and od.SignID=d.SignID where d.ID=@ID order by o.TicketCode",
                new Hashtable { { "ID", ID } });
        }

        /// <summary>
        /// All suppliers of the current customer code; the empty ID disables the ID filter.
        /// </summary>
        public string Get_Supplier_List(string username, string password, string userid)
        {
            return Supplier_Get(username, password, _CustomerCode, "");
        }

        /// <summary>
        /// The join needs a Supplier row with the same customer code, so addresses without one are
        /// left out.
        /// </summary>
        public string Get_Supplier_Address(string username, string password, string userid)
        {
            return AnswerRows(username, password, "select a.ID, a.SupplierCode, s.SupplierName, a.GoodsAddress from SupplierAddress a join Supplier s on s.CustomerCode=a.CustomerCode and s.SupplierCode=a.SupplierCode"
                + " where a.CustomerCode=@CustomerCode order by a.SupplierCode, a.ID", CgCo);
        }

        /// <summary>采购单（ID为采购单号）的明细，带单据总数量</summary>
        public string Get_PurchaseDetail_ById(string username, string password, string ID)
        {
            // ID here holds the purchase ticket code, not a detail ID.
            return AnswerRows(username, password, "select d.*, t.TotalQuantity" + CgFrom + "where d.TicketCode=@TicketCode order by d.ID", new Hashtable { { "TicketCode", ID } });
        }

        /// <summary>有ID改明细，无ID给采购单加明细；采购单总数量随之重算</summary>
        public string Post_PurchaseDetail_UpdateOrInsert(string username, string password, string jsondata)
        {
            return Answer(username, password, md =>
            {
                Hashtable ht = Tools.JsonToModel2Single<Hashtable>(jsondata);
                // Only fields present in the JSON are written, so an update leaves the other
                // columns untouched.
                Hashtable row = PickGiven(ht, "SignID", "GoodsCode", "GoodsName", "DictContent", "Quantity", "BuyerUserID", "BuyerName", "SupplierCode", "SupplierName", "GoodsAddress", "Price", "BuyQuantity");
                string id = CgStr(ht, "ID");
                // An ID of "" or "0" means insert.
                bool isNew = id == "" || id == "0";
                // Insert: the ticket must exist. Update: the ticket code comes from the existing
                // detail, and any TicketCode in the JSON is ignored.
                var dt = _CDAL.Query("select TicketCode from " + (isNew ? "PurchaseTicket where TicketCode=@TicketCode" : "PurchaseDetail where ID=@ID"),
                    new Hashtable { { "TicketCode", CgStr(ht, "TicketCode") }, { "ID", id } });
                if (dt.Rows.Count == 0) { Fail(md, "没有找到该采购单或明细"); return; }
                string code = dt.Rows[0]["TicketCode"].ToString();
                row["TicketCode"] = code;
                // The detail write comes before the total recalculation in the same transaction,
                // so the new total includes this change.
                Tran(md, new List<BathSqlModel> { isNew ? _CDAL.CommonInsert_ReturnBathSql("PurchaseDetail", row, "")
                    : _CDAL.CommonUpdate_ReturnBathSql("PurchaseDetail", row, new Hashtable { { "ID", id } }, ""), CgTicketTotal(code) }, "采购明细保存失败");
            });
        }

        public string Post_PurchaseDetail_DeleteById(string username, string password, string ID, string TicketCode, string Quantity)
        {
            // The delete needs both ID and TicketCode to match; the ticket total is recalculated
            // either way.
            return Answer(username, password, md => Tran(md, new List<BathSqlModel> {
                new BathSqlModel { Sql = "delete from PurchaseDetail where ID=@ID and TicketCode=@TicketCode", Pars = new Hashtable { { "ID", ID }, { "TicketCode", TicketCode } } },
                CgTicketTotal(TicketCode) }, "删除采购明细失败"));
        }

        public string Get_PurchaseList_NoSupplier(string username, string password, string userid)
        {
            // Details without a supplier that are unassigned ('') or already held by this user.
            return AnswerRows(username, password, "select * from PurchaseDetail where SupplierCode='' and BuyerUserID in ('',@userid) order by ID", new Hashtable { { "userid", userid } });
        }

        /// <summary>json为明细ID列表[{"ID":1}]：填供应商、提货地址，调用者为采购员</summary>
        public string Post_PurchaseWorkListUpload(string username, string password, string json, string SupplierName, string SupplierCode, string GoodsAddress, string userid)
        {
            // One update per JSON element, all in one transaction; BuyerName is copied from
            // SysUser for the caller's UserID.
            return Answer(username, password, md => Tran(md, Tools.JsonToModel2<Hashtable>(json).Select(x => new BathSqlModel
            {
                Sql = "update PurchaseDetail set SupplierCode=@SupplierCode, SupplierName=@SupplierName, GoodsAddress=@GoodsAddress, BuyerUserID=@UserID,"
                    + " BuyerName=(select TrueName from SysUser where UserID=@UserID) where ID=@ID",
                Pars = new Hashtable { { "ID", x["ID"] }, { "SupplierCode", SupplierCode }, { "SupplierName", SupplierName }, { "GoodsAddress", GoodsAddress }, { "UserID", userid } }
            }).ToList(), "分配采购任务失败"));
        }

        public string Get_PurchaseWorker_Speed(string username, string password, string userid)
        {
            // Done counts details with a price; both counts cover all of the buyer's details, not
            // only today's.
            return Answer(username, password, md => One(md, _CDAL.Query("select count(Price) as Done, count(*) as Total from PurchaseDetail where BuyerUserID=@userid", new Hashtable { { "userid", userid } }), ""));
        }

        public string Post_PurchaseSingle_Upload(string username, string password, string userid, string useridname, string price, string quantify, string ID)
        {
            // Uses the same statement as the batch upload, including reassignment to the caller as
            // buyer.
            var b = CgBuyUpdate(ID, price, quantify, userid, useridname);
            return Answer(username, password, md => Changed(md, _CDAL.Execute(b.Sql, b.Pars), "没有找到该采购明细"));
        }

        /// <summary>json为[{"ID":1,"Price":2.5,"BuyQuantity":10}]，一个事务，全部成功或全部不变</summary>
        public string PostPurchaseBathUploadV2(string username, string password, string userid, string useridname, string json)
        {
            // One CgBuyUpdate per element, so a single failure saves none of them.
            return Answer(username, password, md => Tran(md, Tools.JsonToModel2<Hashtable>(json)
                .Select(x => CgBuyUpdate(x["ID"], x["Price"], x["BuyQuantity"], userid, useridname)).ToList(), "批量上传失败，全部未保存"));
        }

        public string Post_ReturnWork(string username, string password, string ID, string userid, string useridname)
        {
            // Sends a task back to the pool by clearing buyer, supplier, address, price and
            // quantity, and only when the caller is the current buyer.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update PurchaseDetail set BuyerUserID='', BuyerName='', SupplierCode='', SupplierName='', GoodsAddress='', Price=null, BuyQuantity=null"
                + " where ID=@ID and BuyerUserID=@UserID", new Hashtable { { "ID", ID }, { "UserID", userid } }), "只能退回自己的采购任务"));
        }

        public string Post_UpdtePurchaseer(string username, string password, string ID, string OldUserid, string OlduserName, string NewUserid, string NewUserName)
        {
            // Hands over only if OldUserid is still the buyer; otherwise zero rows change.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update PurchaseDetail set BuyerUserID=@NewUserID, BuyerName=@NewUserName where ID=@ID and BuyerUserID=@OldUserID",
                new Hashtable { { "ID", ID }, { "OldUserID", OldUserid }, { "NewUserID", NewUserid }, { "NewUserName", NewUserName } }), "只有当前采购员才能转交该采购任务"));
        }

        public string Get_Purchaseer(string username, string password, string Userid)
        {
            // Buyers are SysUser rows with Role '采购' in the current customer code.
            return AnswerRows(username, password, "select UserID, TrueName from SysUser where Role='采购' and CustomerCode=@CustomerCode order by UserID", CgCo);
        }

        public string Get_PurchasePreview(string username, string password, string userid, string type)
        {
            // Today's scoped details summed per goods item; SQL sum skips null BuyQuantity values.
            // The left join gives a null PurchasePrice for a SignID that has no Goods row.
            return AnswerRows(username, password, "select d.SignID, d.GoodsCode, d.GoodsName, d.DictContent, sum(d.Quantity) as Quantity, sum(d.BuyQuantity) as BuyQuantity, g.PurchasePrice"
                + CgFrom + "left join Goods g on g.SignID=d.SignID where t.PurchaseDate=curdate()" + CgScope
                + " group by d.SignID, d.GoodsCode, d.GoodsName, d.DictContent, g.PurchasePrice order by d.GoodsCode, d.SignID",
                new Hashtable { { "userid", userid }, { "type", type } });
        }

        /// <summary>按公司内的SupplierCode新增或修改，AddressList为[{"GoodsAddress":".."}]，地址整体替换</summary>
        public string Supplier_Upload(string username, string password, string JsonData)
        {
            return Answer(username, password, md =>
            {
                Hashtable ht = Tools.JsonToModel2Single<Hashtable>(JsonData);
                // key identifies the supplier; row holds only the supplied editable columns.
                Hashtable key = Pick(ht, "CustomerCode", "SupplierCode"), row = PickGiven(ht, "SupplierName", "Contacts", "TelNo", "AddUser");
                // A missing CustomerCode falls back to the current customer code.
                if (CgStr(ht, "CustomerCode") == "") key["CustomerCode"] = _CustomerCode;
                if (CgStr(ht, "SupplierCode") == "" || CgStr(ht, "SupplierName") == "") { Fail(md, "供应商编号和名称不能为空"); return; }
                // An existing key updates row; otherwise the row is inserted together with both
                // key columns.
                var list = new List<BathSqlModel> { _CDAL.CommonSingleTableList("Supplier", key, new[] { "ID" }).Rows.Count > 0 ? _CDAL.CommonUpdate_ReturnBathSql("Supplier", row, key, "")
                    : _CDAL.CommonInsert_ReturnBathSql("Supplier", new Hashtable(row) { { "CustomerCode", key["CustomerCode"] }, { "SupplierCode", key["SupplierCode"] } }, "") };
                // Addresses are replaced as a whole: every old one is deleted, then each
                // AddressList entry is inserted in the same transaction.
                list.Add(new BathSqlModel { Sql = "delete from SupplierAddress where CustomerCode=@CustomerCode and SupplierCode=@SupplierCode", Pars = key });
                foreach (Hashtable a in Tools.JsonToModel2<Hashtable>(CgStr(ht, "AddressList")))
                    list.Add(_CDAL.CommonInsert_ReturnBathSql("SupplierAddress", new Hashtable(key) { { "GoodsAddress", CgStr(a, "GoodsAddress") } }, ""));
                Tran(md, list, "供应商保存失败");
            });
        }

        public string Supplier_Get(string username, string password, string CustomerCode, string ID)
        {
            // A null or empty CustomerCode means the current customer code; a null or empty ID
            // means all suppliers.
            return AnswerRows(username, password, "select * from Supplier where CustomerCode=@CustomerCode and (@ID='' or ID=@ID) order by SupplierCode",
                new Hashtable { { "CustomerCode", string.IsNullOrEmpty(CustomerCode) ? _CustomerCode : CustomerCode }, { "ID", ID ?? "" } });
        }

        /// <summary>TiketCodeList逗号分隔；每个商品规格取这些单中最后一条有价明细的价格作为进价</summary>
        public string Post_BathUpdateGoodsPrice_ByPurchase(string username, string password, string TiketCodeList, string UserID, string TrueName)
        {
            // For each SignID, the priced detail with the highest ID in the listed tickets sets
            // Goods.PurchasePrice; details ID 10 at 2 and ID 15 at 2.5 give 2.5. Spaces are
            // removed because find_in_set matches whole items, so "A, B" becomes "A,B".
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update Goods g join PurchaseDetail d on d.SignID=g.SignID join (select max(ID) as ID from PurchaseDetail"
                + " where find_in_set(TicketCode,@List) and Price is not null group by SignID) m on m.ID=d.ID set g.PurchasePrice=d.Price",
                new Hashtable { { "List", (TiketCodeList ?? "").Replace(" ", "") } }), "所选采购单没有可更新的采购价格"));
        }

        /// <summary>每天每个商品：采购数量与送达数量</summary>
        public string Get_PurchasePsQuery(string username, string password, string BeginDate, string EndDate, string GoodsName)
        {
            // Unions purchase rows (PurchaseDate, BuyQuantity) with delivery rows (DeliveryDate,
            // TrueQuantity), putting 0 in the other quantity column, then sums per day and
            // GoodsCode. Null quantities count as 0, and an empty GoodsName matches every name.
            return AnswerRows(username, password, "select date_format(D,'%Y-%m-%d') as AddDate, GoodsCode, max(GoodsName) as GoodsName, sum(CgQuantity) as CgQuantity, sum(PsQuantity) as PsQuantity from ("
                + "select t.PurchaseDate as D, d.GoodsCode, d.GoodsName, ifnull(d.BuyQuantity,0) as CgQuantity, 0 as PsQuantity" + CgFrom
                + "union all select o.DeliveryDate, od.GoodsCode, od.GoodsName, 0, ifnull(od.TrueQuantity,0) from WarehouseOutTicketDetail od join WarehouseOutTicket o on o.TicketCode=od.TicketCode"
                + ") x where D between @BeginDate and @EndDate and GoodsName like concat('%',@GoodsName,'%') group by D, GoodsCode order by D, GoodsCode",
                new Hashtable { { "BeginDate", BeginDate }, { "EndDate", EndDate }, { "GoodsName", GoodsName ?? "" } });
        }

        public string Get_PurchasePsQuery_Detail_Cg(string username, string password, string AddDate, string GoodsCode)
        {
            // Purchase details behind one row of the daily report.
            return AnswerRows(username, password, "select d.*" + CgFrom + "where t.PurchaseDate=@AddDate and d.GoodsCode=@GoodsCode order by d.ID",
                new Hashtable { { "AddDate", AddDate }, { "GoodsCode", GoodsCode } });
        }

        public string Get_PurchasePsQuery_Detail_Ps(string username, string password, string AddDate, string GoodsCode)
        {
            // Delivery lines behind one row of the daily report.
            return AnswerRows(username, password, "select o.TicketCode, o.ClientNo, o.ClientName, o.Area, od.SignID, od.GoodsName, od.DictContent, od.Quantity, od.TrueQuantity"
                + " from WarehouseOutTicketDetail od join WarehouseOutTicket o on o.TicketCode=od.TicketCode where o.DeliveryDate=@AddDate and od.GoodsCode=@GoodsCode order by o.TicketCode, od.ID",
                new Hashtable { { "AddDate", AddDate }, { "GoodsCode", GoodsCode } });
        }

        /// <summary>NewCustomerCodeList、SupplierList逗号分隔；目标公司已有的供应商跳过</summary>
        public string Post_SupplierCopayToOtherCompany(string username, string password, string OldCustomerCode, string NewCustomerCodeList, string SupplierList, string OpUser)
        {
            return Answer(username, password, md =>
            {
                // Builds one batch item per target company and supplier pair, each holding two
                // statements. Addresses are copied first because the not-exists check on Supplier
                // would fail once the supplier row is inserted. insert ignore skips rows that
                // would clash with a unique key instead of failing.
                var list = Split(NewCustomerCodeList).SelectMany(cc => Split(SupplierList).Select(s => new BathSqlModel
                {
                    Sql = "insert into SupplierAddress (CustomerCode,SupplierCode,GoodsAddress) select @New,SupplierCode,GoodsAddress from SupplierAddress"
                        + " where CustomerCode=@Old and SupplierCode=@SupplierCode and not exists (select 1 from Supplier where CustomerCode=@New and SupplierCode=@SupplierCode);"
                        + " insert ignore into Supplier (CustomerCode,SupplierCode,SupplierName,Contacts,TelNo,AddUser)"
                        + " select @New,SupplierCode,SupplierName,Contacts,TelNo,@OpUser from Supplier where CustomerCode=@Old and SupplierCode=@SupplierCode",
                    Pars = new Hashtable { { "Old", OldCustomerCode }, { "New", cc }, { "SupplierCode", s }, { "OpUser", OpUser } }
                })).ToList();
                // Empty when either list splits into nothing.
                if (list.Count == 0) { Fail(md, "请选择公司和供应商"); return; }
                Tran(md, list, "供应商复制失败");
            });
        }

        /// <summary>TicketCode为空新建申请单（未处理），否则只有未处理的可改；明细整体替换</summary>
        public string Post_PuchaseApplyInsertOrUpdate(string username, string password, string TotalJson, string DetailJson)
        {
            return Answer(username, password, md =>
            {
                Hashtable total = Tools.JsonToModel2Single<Hashtable>(TotalJson);
                Hashtable row = PickGiven(total, "ApplyUserID", "ApplyUserName", "Note");
                string code = CgStr(total, "TicketCode");
                List<BathSqlModel> list = new List<BathSqlModel>();
                if (code == "")
                {
                    // A new application gets an "SQ" code and a header stored under the current
                    // customer code.
                    code = NewTicketCode("SQ");
                    list.Add(_CDAL.CommonInsert_ReturnBathSql("PurchaseApply", new Hashtable(row) { { "TicketCode", code }, { "CustomerCode", _CustomerCode } }, ""));
                }
                else
                {
                    var tc = new Hashtable { { "TicketCode", code } };
                    var dt = _CDAL.Query("select State from PurchaseApply where TicketCode=@TicketCode", tc);
                    // Only an application still '未处理' can be changed.
                    if (dt.Rows.Count == 0 || dt.Rows[0]["State"].ToString() != "未处理") { Fail(md, "申请单不存在或已处理，不能修改"); return; }
                    // The header is updated only when at least one of its fields was supplied.
                    if (row.Count > 0) list.Add(_CDAL.CommonUpdate_ReturnBathSql("PurchaseApply", row, tc, ""));
                    // Details are replaced as a whole: deleted here and inserted again below.
                    list.Add(new BathSqlModel { Sql = "delete from PurchaseApplyDetail where TicketCode=@TicketCode", Pars = tc });
                }
                foreach (Hashtable d in Tools.JsonToModel2<Hashtable>(DetailJson))
                    list.Add(new BathSqlModel
                    {
                        Sql = "insert into PurchaseApplyDetail (TicketCode,SignID,GoodsCode,GoodsName,DictContent,Quantity,Note) select @TicketCode,SignID,GoodsCode,GoodsName,DictContent,@Quantity,@Note from Goods where SignID=@SignID",
                        Pars = new Hashtable(Pick(d, "SignID", "Quantity", "Note")) { { "TicketCode", code } }
                    });
                // Returns the new or existing application code once the transaction succeeds.
                if (Tran(md, list, "申请单保存失败")) md.result = code;
            });
        }

        /// <summary>QueryJson：ApplyUserID、State、BeginDate、EndDate，空为不限</summary>
        public string Get_PuchaseApplyList(string username, string password, string QueryJson)
        {
            return Answer(username, password, md =>
            {
                Hashtable p = Pick(Tools.JsonToModel2Single<Hashtable>(QueryJson), "ApplyUserID", "State", "BeginDate", "EndDate");
                p["CustomerCode"] = _CustomerCode;
                // Each filter is bypassed when its value is ''; the end date is exclusive of the
                // next day, so the whole end day is included.
                md.result = Tools.ModelToJson(_CDAL.Query("select * from PurchaseApply where CustomerCode=@CustomerCode and (@ApplyUserID='' or ApplyUserID=@ApplyUserID) and (@State='' or State=@State)"
                    + " and (@BeginDate='' or AddDate>=@BeginDate) and (@EndDate='' or AddDate<date_add(@EndDate, interval 1 day)) order by AddDate desc, TicketCode desc", p));
            });
        }

        /// <summary>CancelJson：TicketCode、CancelUserID；只有未处理的可作废</summary>
        public string Post_PuchaseApplyCancel(string username, string password, string CancelJson)
        {
            // Only an application still '未处理' can be voided; otherwise zero rows change.
            return Answer(username, password, md => Changed(md, _CDAL.Execute("update PurchaseApply set State='作废', CancelUserID=@CancelUserID where TicketCode=@TicketCode and State='未处理'",
                Pick(Tools.JsonToModel2Single<Hashtable>(CancelJson), "TicketCode", "CancelUserID")), "申请单不存在或已处理，不能作废"));
        }

        public string Get_PuchaseApplyDetail(string username, string password, string TicketCode)
        {
            return AnswerRows(username, password, "select * from PurchaseApplyDetail where TicketCode=@TicketCode order by ID", new Hashtable { { "TicketCode", TicketCode } });
        }

        /// <summary>配送线路及其片区（Areas逗号分隔），json可带LineName</summary>
        public string GetDeliveryLineBase(string username, string password, string json)
        {
            // Areas is a sorted comma list, or null for a line with no area. A missing LineName
            // gives '', which matches every line.
            return Answer(username, password, md => md.result = Tools.ModelToJson(_CDAL.Query("select l.ID, l.LineName, group_concat(a.Area order by a.Area) as Areas from DeliveryLine l left join DeliveryLineArea a on a.LineID=l.ID"
                + " where l.CustomerCode=@CustomerCode and l.LineName like concat('%',@LineName,'%') group by l.ID, l.LineName order by l.ID",
                new Hashtable(CgCo) { { "LineName", CgStr(Tools.JsonToModel2Single<Hashtable>(json ?? ""), "LineName") } })));
        }

        public string GetDeliveryLineSupplierV2(string username, string password, string UserID)
        {
            // Totals per supplier and delivery line.
            return CgLineSplit(username, password, "");
        }

        public string GetDeliveryLineSupplierV3(string username, string password, string UserID)
        {
            // Also splits the totals per goods spec.
            return CgLineSplit(username, password, ", d.SignID, d.GoodsName, d.DictContent");
        }

        /// <summary>当天已采购的商品按供应商汇总，按各线路片区的配送单分到线路；spec为按规格再分的列</summary>
        private string CgLineSplit(string username, string password, string spec)
        {
            // spec starts with a comma and is inserted into select, group by and order by alike.
            // Only today's priced details count; quantities come from dispatch lines with the same
            // SignID, reaching a line through the dispatch ticket's area.
            return AnswerRows(username, password, "select d.SupplierCode, d.SupplierName, l.ID as LineID, l.LineName" + spec + ", sum(od.Quantity) as Quantity" + CgFrom
                + "join WarehouseOutTicket o on o.PurchaseTicketCode=d.TicketCode join WarehouseOutTicketDetail od on od.TicketCode=o.TicketCode and od.SignID=d.SignID"
                + " join DeliveryLineArea a on a.Area=o.Area join DeliveryLine l on l.ID=a.LineID where t.PurchaseDate=curdate() and d.Price is not null and l.CustomerCode=@CustomerCode"
                + " group by d.SupplierCode, d.SupplierName, l.ID, l.LineName" + spec + " order by d.SupplierCode, l.ID" + spec, CgCo);
        }

        /// <summary>
        /// Builds a fresh table on every access, so a caller that adds keys never changes another
        /// caller's parameters.
        /// </summary>
        private Hashtable CgCo => new Hashtable { { "CustomerCode", _CustomerCode } };

        /// <summary>
        /// Sets price and bought quantity and makes the caller the buyer.
        /// </summary>
        private BathSqlModel CgBuyUpdate(object ID, object Price, object BuyQuantity, string userid, string useridname)
        {
            return new BathSqlModel
            {
                Sql = "update PurchaseDetail set Price=@Price, BuyQuantity=@BuyQuantity, BuyerUserID=@UserID, BuyerName=@BuyerName where ID=@ID",
                Pars = new Hashtable { { "ID", ID }, { "Price", Price }, { "BuyQuantity", BuyQuantity }, { "UserID", userid }, { "BuyerName", useridname } }
            };
        }

        private static BathSqlModel CgTicketTotal(string code)
        {
            // ifnull makes the total 0 when no details remain, e.g. after the last one is deleted.
            return new BathSqlModel { Sql = "update PurchaseTicket set TotalQuantity=(select ifnull(sum(Quantity),0) from PurchaseDetail where TicketCode=@TicketCode) where TicketCode=@TicketCode", Pars = new Hashtable { { "TicketCode", code } } };
        }

        private static string CgStr(Hashtable h, string key)
        {
            // A null table, or a missing or null key, yields "".
            return h == null ? "" : DataHelper.ToStringNew(h[key]);
        }

        /// <summary>只取JSON中有的允许列，其它列不动</summary>
        private static Hashtable PickGiven(Hashtable src, params string[] cols)
        {
            // With a null src, ContainsKey is never called and the comparison is false, so no
            // columns are picked.
            return Pick(src, cols.Where(c => src?.ContainsKey(c) == true).ToArray());
        }
    }
}
