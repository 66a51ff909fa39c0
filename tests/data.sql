-- 测试数据：每次测试前重新载入
delete from ParentGoodsCategory; delete from GoodsCategory; delete from ThirdGoodsCategory; delete from Goods; delete from GoodsPrice;
delete from ClientInfo; delete from ClientAccountNo; delete from ClientCommonGoods; delete from LabRelateInfo;
delete from ParentGoodsCategoryCustomSort; delete from WarehouseOutTrueTicketDetail;
delete from CustomerInfo; delete from SysUser; delete from UserArea; delete from CustomerArea; delete from TicketCodeSeq;
delete from ClientStore; delete from WareHouseOrderTicket; delete from WareHouseOrderTicketDetail; delete from OrderHandRecord;
delete from WarehouseOutTicket; delete from WarehouseOutTicketDetail; delete from PurchaseTicket; delete from PurchaseDetail;
delete from ClientCharge;

insert into CustomerInfo (CustomerCode, CustomerName, DomainName) values ('C0001', '鲜达配送', 'local.test'), ('C0002', '二号公司', 'two.test');
insert into CustomerArea (CustomerCode, Area) values ('C0001', 'A1'), ('C0001', 'A2');
insert into SysUser (UserID, UserPwd, TrueName, Role, CustomerCode) values
 ('xs01', '123456', '销售甲', '销售', 'C0001'), ('cg01', '123456', '采购甲', '采购', 'C0001'),
 ('kg01', '123456', '库管甲', '库管', 'C0001'), ('sj01', '123456', '司机甲', '司机', 'C0001'),
 ('cw01', '123456', '财务甲', '财务', 'C0001');
insert into UserArea (UserID, Area) values ('xs01', 'A1'), ('xs01', 'A2');
insert into ClientStore (StoreNo, ClientNo, StoreName, Address, Area, AuditState) values
 ('ST001', 'K001', '城东饭店总店', '东大街1号', 'A1', '已通过');

insert into ClientInfo (ClientNo, ClientName, Area, CustomerCode, TelNo, Address, XsUserID, XsUserTrueName) values
 ('K001', '城东饭店', 'A1', 'C0001', '13800000001', '东大街1号', 'xs01', '销售甲'), ('K002', '无片区商家', '', 'C0001', '', '', '', '');
insert into ClientAccountNo (AccountNo, ClientNo, LoginPassword, StoreNo) values ('U001', 'K001', '123456', 'ST001'), ('U002', 'K002', '123456', '');

-- P01蔬菜: 叶菜有启用商品，根茎只有停用商品; P02水果有启用商品; P03肉类只有停用商品; P04干货只在片区A2有价格
insert into ParentGoodsCategory (ParentCagegoryID, ParentCagegoryName) values
 ('P01', '蔬菜'), ('P02', '水果'), ('P03', '肉类'), ('P04', '干货');
insert into GoodsCategory (CagegoryID, CategoryName, ParentCagegoryID) values
 ('C01', '叶菜', 'P01'), ('C02', '根茎', 'P01'), ('C03', '苹果类', 'P02'), ('C04', '猪肉', 'P03'), ('C05', '菌菇', 'P04');
insert into ThirdGoodsCategory (ThirdCagegoryID, ThirdCategoryName, CagegoryID) values
 ('T01', '菠菜类', 'C01'), ('T02', '萝卜类', 'C02'), ('T03', '红富士', 'C03'), ('T04', '五花肉', 'C04'), ('T05', '木耳', 'C05');
insert into Goods (SignID, GoodsCode, GoodsName, DictContent, ParentCagegoryName, ThirdCagegoryID, IsEnable) values
 ('S01', 'G1001', '菠菜', '斤', '蔬菜', 'T01', '是'), ('S02', 'G1001', '菠菜', '箱', '蔬菜', 'T01', '是'),
 ('S03', 'G1002', '白萝卜', '斤', '蔬菜', 'T02', '否'), ('S04', 'G0003', '红富士苹果', '斤', '水果', 'T03', '是'),
 ('S05', 'G1004', '五花肉', '斤', '肉类', 'T04', '否'), ('S06', 'G1005', '黑木耳', '斤', '干货', 'T05', '是');
insert into GoodsPrice (SignID, Area, Price) values
 ('S01', 'A1', 3.50), ('S01', 'A2', 3.80), ('S02', 'A1', 30), ('S03', 'A1', 2), ('S04', 'A1', 8), ('S05', 'A1', 20), ('S06', 'A2', 15);
insert into ClientCommonGoods (ClientNo, AccountNo, SignID) values ('K001', 'U001', 'S01'), ('K001', 'U001', 'S04');
insert into LabRelateInfo (RelateMod, RelateID, LabType, LabName, CustomerCode, IsEnable) values
 ('GoodsCode', 'G1001', '促销', '热销', 'C0001', '是'), ('GoodsCode', 'G1001', '促销', '停用标签', 'C0001', '否'),
 ('GoodsCagegoryID', 'C01', '推荐', '当季', 'C0001', '是');
insert into WarehouseOutTrueTicketDetail (TicketCode, GoodsCode, DictContent, OutQuantity) values
 ('CK001', 'G1001', '斤', 10), ('CK002', 'G1001', '斤', 5);

-- ==== A ====


-- ==== C ====


-- ==== B ====


-- ==== D ====


-- ==== G ====


-- ==== E ====


-- ==== H ====


-- ==== R ====
delete from ChargeRecord; delete from ReturnGoodsTicket; delete from ReturnGoodsTicketDetail; delete from ClientPurchasingCycleRecord;
-- 销售Rxs1负责PSR001（只读），Rxs2负责测试会改动的PSR002（还款）、PSR003（退货）；KR02废弃，KR03欠款超额度，KR04主账号锁定，KR05超过采购周期未下单
insert into SysUser (UserID, UserPwd, TrueName, Role, CustomerCode) values ('Rxs1', '123456', '销售R1', '销售', 'C0001'), ('Rxs2', '123456', '销售R2', '销售', 'C0001');
insert into UserArea (UserID, Area) values ('Rxs1', 'AR'), ('Rxs2', 'AR');
insert into ClientInfo (ClientNo, ClientName, Area, CustomerCode, XsUserID, XsUserTrueName, State, OrderLimit, PurchasingCycle, AddDate) values
 ('KR01', '应收饭店', 'AR', 'C0001', 'Rxs1', '销售R1', '正常', 0, 0, '2026-11-01'), ('KR02', '废弃饭店', 'AR', 'C0001', 'Rxs1', '销售R1', '废弃', 0, 0, '2026-11-01'),
 ('KR03', '超额饭店', 'AR', 'C0001', 'Rxs1', '销售R1', '正常', 100, 0, '2026-11-01'), ('KR04', '锁定饭店', 'AR', 'C0001', 'Rxs1', '销售R1', '正常', 0, 0, '2026-11-01'),
 ('KR05', '周期饭店', 'AR', 'C0001', 'Rxs1', '销售R1', '正常', 0, 3, '2026-11-01');
insert into ClientAccountNo (AccountNo, ClientNo, LoginPassword, IsLock) values ('UR01', 'KR01', '123456', '否'), ('UR04', 'KR04', '123456', '是');
insert into WareHouseOrderTicket (TicketCode, ClientNo, ClientName, Area, State, AddDate, CustomerCode) values ('DDR005', 'KR05', '周期饭店', 'AR', '已处理', '2026-11-20 09:00:00', 'C0001');
insert into WarehouseOutTicket (TicketCode, OrderTicketCode, ClientNo, ClientName, Area, TotalMoney, ServiceCharge, State, DeliveryDate, ConfirmDate, CustomerCode) values
 ('PSR001', 'DDR001', 'KR01', '应收饭店', 'AR', 75, 5, '已送达', '2026-12-01', '2026-12-01 10:00:00', 'C0001'),
 ('PSR002', 'DDR002', 'KR01', '应收饭店', 'AR', 100, 0, '已送达', '2026-12-02', '2026-12-02 10:00:00', 'C0001'),
 ('PSR003', 'DDR003', 'KR01', '应收饭店', 'AR', 35, 0, '已送达', '2026-12-03', '2026-12-03 10:00:00', 'C0001');
insert into WarehouseOutTicketDetail (TicketCode, SignID, GoodsCode, GoodsName, DictContent, Price, Quantity, TrueQuantity, Money) values
 ('PSR001', 'S01', 'G1001', '菠菜', '斤', 3.5, 10, 10, 35), ('PSR001', 'S04', 'G0003', '红富士苹果', '斤', 8, 5, 5, 40),
 ('PSR002', 'S02', 'G1001', '菠菜', '箱', 50, 2, 2, 100), ('PSR003', 'S01', 'G1001', '菠菜', '斤', 3.5, 10, 10, 35);
insert into ClientCharge (TicketCode, ClientNo, ClientName, Area, XsUserID, Money, PaidMoney, CwqrState, AddDate, CustomerCode) values
 ('PSR001', 'KR01', '应收饭店', 'AR', 'Rxs1', 80, 30, '未确认', '2026-12-01 10:00:00', 'C0001'),
 ('PSR002', 'KR01', '应收饭店', 'AR', 'Rxs2', 100, 0, '未确认', '2026-12-02 10:00:00', 'C0001'),
 ('PSR003', 'KR01', '应收饭店', 'AR', 'Rxs2', 35, 0, '未确认', '2026-12-03 10:00:00', 'C0001'),
 ('PSR004', 'KR01', '应收饭店', 'AR', 'Rxs1', 60, 60, '已确认', '2026-12-04 10:00:00', 'C0001'),
 ('PSR005', 'KR03', '超额饭店', 'AR', 'Rxs1', 150, 0, '未确认', '2026-12-05 10:00:00', 'C0001');
insert into ChargeRecord (TicketCode, ClientNo, TrueMoney, Accounttype, UserID, AddDate) values
 ('PSR001', 'KR01', 20, '现金', 'Rxs1', '2026-12-02 10:00:00'), ('PSR001', 'KR01', 10, '微信', 'Rxs1', '2026-12-02 11:00:00'),
 ('PSR004', 'KR01', 60, '现金', 'Rxs1', '2026-12-05 10:00:00');
insert into ReturnGoodsTicket (TicketCode, PsTicketCode, ClientNo, ClientName, Area, XsUserID, State, TotalMoney, AddDate, ConfirmDate, CustomerCode) values
 ('THR001', 'PSR001', 'KR01', '应收饭店', 'AR', 'Rxs1', '已确认', 7, '2026-12-02 09:00:00', '2026-12-03 09:00:00', 'C0001');
insert into ReturnGoodsTicketDetail (TicketCode, DetailID, SignID, GoodsName, DictContent, Price, Quantity, CgQuantity, PsQuantity, KgQuantity, ConQuantity)
 select 'THR001', ID, SignID, GoodsName, DictContent, Price, 2, 2, 2, 2, 2 from WarehouseOutTicketDetail where TicketCode='PSR001' and SignID='S01';


-- ==== I ====


-- ==== W ====

