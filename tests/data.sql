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
delete from FilDateInfo; delete from HkConfirm; delete from UserConnectPrint; delete from TiketCodeRankInfo; delete from PsPrintOrder;
insert into ClientInfo (ClientNo, ClientName, Area, CustomerCode, TelNo, Address, LongitudeAndLatitude, XsUserID, XsUserTrueName) values
 ('KG01', '配送测试饭店', 'AG', 'C0001', '13800000701', '西大街7号', '120.1,30.2', 'xs01', '销售甲');
insert into ClientStore (StoreNo, ClientNo, StoreName, Address, Area, AuditState) values ('STG01', 'KG01', '配送测试总店', '西大街7号', 'AG', '已通过');
insert into ClientAccountNo (AccountNo, ClientNo, LoginPassword, StoreNo) values ('UG01', 'KG01', '123456', 'STG01');
-- DDG001/DDG002 同一规格SG03（只在这两单）；DDG003未审核，DDG004作废；DDG007已在线支付
insert into WareHouseOrderTicket (TicketCode, ClientNo, ClientName, StoreNo, AccountNo, Area, Address, TotalMoney, TotalServiceCharge, State, CustomerCode, PayState) values
 ('DDG001', 'KG01', '配送测试饭店', 'STG01', 'UG01', 'AG', '西大街7号', 15, 2, '已审核', 'C0001', '未支付'),
 ('DDG002', 'KG01', '配送测试饭店', 'STG01', 'UG01', 'AG', '西大街7号', 7.5, 0, '已审核', 'C0001', '未支付'),
 ('DDG003', 'KG01', '配送测试饭店', 'STG01', 'UG01', 'AG', '西大街7号', 2.5, 0, '未审核', 'C0001', '未支付'),
 ('DDG004', 'KG01', '配送测试饭店', 'STG01', 'UG01', 'AG', '西大街7号', 2.5, 0, '作废', 'C0001', '未支付'),
 ('DDG005', 'KG01', '配送测试饭店', 'STG01', 'UG01', 'AG', '西大街7号', 16, 0, '已审核', 'C0001', '未支付'),
 ('DDG006', 'KG01', '配送测试饭店', 'STG01', 'UG01', 'AG', '西大街7号', 20, 3, '已审核', 'C0001', '未支付'),
 ('DDG007', 'KG01', '配送测试饭店', 'STG01', 'UG01', 'AG', '西大街7号', 5, 0, '已审核', 'C0001', '已支付');
insert into WareHouseOrderTicketDetail (TicketCode, SignID, GoodsCode, GoodsName, DictContent, Price, Quantity, Money) values
 ('DDG001', 'SG03', 'GG03', '测试菠菜', '斤', 2.5, 2, 5), ('DDG001', 'SG02', 'GG02', '测试土豆', '斤', 5, 2, 10),
 ('DDG002', 'SG03', 'GG03', '测试菠菜', '斤', 2.5, 3, 7.5),
 ('DDG003', 'SG01', 'GG01', '测试白菜', '斤', 2.5, 1, 2.5), ('DDG004', 'SG01', 'GG01', '测试白菜', '斤', 2.5, 1, 2.5),
 ('DDG005', 'SG01', 'GG01', '测试白菜', '斤', 2.5, 2, 5), ('DDG005', 'SG02', 'GG02', '测试土豆', '斤', 5, 2.2, 11),
 ('DDG006', 'SG01', 'GG01', '测试白菜', '斤', 2.5, 4, 10), ('DDG006', 'SG02', 'GG02', '测试土豆', '斤', 5, 2, 10),
 ('DDG007', 'SG02', 'GG02', '测试土豆', '斤', 5, 1, 5);


-- ==== E ====


-- ==== H ====


-- ==== R ====


-- ==== I ====


-- ==== W ====

