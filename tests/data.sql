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
delete from ClientCapital; delete from CouponAnnounce; delete from CouponAnnounceGrant; delete from ServiceStandardInf;
delete from ClientPurchaseCarTable; delete from ClientMoneyRecord;
insert into ClientInfo (ClientNo, ClientName, Area, CustomerCode, XsUserID, XsUserTrueName) values
 ('KD01', '订单测试饭店', 'AD', 'C0001', 'xsD1', '销售丁'), ('KD02', '订单测试二店', 'AD', 'C0001', '', '');
insert into ClientStore (StoreNo, ClientNo, StoreName, Address, Area, AuditState) values ('STD01', 'KD01', '订单测试饭店总店', '南街1号', 'AD', '已通过');
insert into ClientAccountNo (AccountNo, ClientNo, LoginPassword, StoreNo) values ('UD01', 'KD01', '123456', 'STD01');
insert into SysUser (UserID, UserPwd, TrueName, Role, CustomerCode) values ('xsD1', '123456', '销售丁', '销售', 'C0001');
insert into UserArea (UserID, Area) values ('xsD1', 'AD');
insert into GoodsPrice (SignID, Area, Price) values ('S01', 'AD', 4), ('S04', 'AD', 9);
insert into ClientCapital (ClientNo, TicketCode, Money, Note) values ('KD01', '', 100, '充值');
insert into CouponAnnounce (CouponID, CouponName, CouponMoney, MinOrderMoney, BeginDate, EndDate, CustomerCode) values
 ('CD01', '满10减2', 2, 10, '2020-01-01', '2099-12-31', 'C0001'), ('CD02', '满500减50', 50, 500, '2020-01-01', '2099-12-31', 'C0001');
insert into WareHouseOrderTicket (TicketCode, ClientNo, ClientName, StoreNo, AccountNo, Area, TotalMoney, CouponMoney, State, CustomerCode) values
 ('DDD0001', 'KD01', '订单测试饭店', 'STD01', 'UD01', 'AD', 20, 2, '已处理', 'C0001');
insert into WareHouseOrderTicketDetail (TicketCode, SignID, GoodsCode, GoodsName, DictContent, Price, Quantity, Money) values
 ('DDD0001', 'S01', 'G1001', '菠菜', '斤', 4, 5, 20);
insert into WarehouseOutTicket (TicketCode, OrderTicketCode, ClientNo, ClientName, StoreNo, AccountNo, Area, TotalMoney, State, DeliveryDate, CustomerCode) values
 ('PSD0001', 'DDD0001', 'KD01', '订单测试饭店', 'STD01', 'UD01', 'AD', 20, '已送达', '2026-01-05', 'C0001');
insert into CouponAnnounceGrant (ID, CouponID, ClientNo, UseState, TicketCode) values
 (402, 'CD02', 'KD01', '未使用', ''), (403, 'CD01', 'KD02', '未使用', ''), (404, 'CD01', 'KD01', '已使用', 'DDD0001');
insert into ServiceStandardInf (Area, BeginMoney, EndMoney, Fee) values ('AD', 0, 50, 8), ('AD', 50, 200, 5), ('AD', 200, 999999, 0);


-- ==== G ====


-- ==== E ====


-- ==== H ====


-- ==== R ====


-- ==== I ====


-- ==== W ====

