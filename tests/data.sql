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
delete from Supplier; delete from SupplierAddress; delete from PurchaseApply; delete from PurchaseApplyDetail; delete from DeliveryLine; delete from DeliveryLineArea;
insert into SysUser (UserID, UserPwd, TrueName, Role, CustomerCode) values
 ('cgE1', '123456', '采购E1', '采购', 'C0001'), ('cgE2', '123456', '采购E2', '采购', 'C0001'), ('cgE3', '123456', '采购E3', '采购', 'C0001');
insert into ClientInfo (ClientNo, ClientName, Area, CustomerCode) values ('KE01', '东线饭店E', 'AE', 'C0001'), ('KE02', '西线饭店E', 'AE2', 'C0001');
insert into Goods (SignID, GoodsCode, GoodsName, DictContent, CustomerCode) values
 ('SE01', 'GE01', '测试白菜E', '斤', 'C0001'), ('SE02', 'GE01', '测试白菜E', '箱', 'C0001'), ('SE03', 'GE02', '测试土豆E', '斤', 'C0001');
insert into GoodsPrice (SignID, Area, Price) values ('SE01', 'AE', 4), ('SE02', 'AE', 40), ('SE03', 'AE', 3);
insert into Supplier (CustomerCode, SupplierCode, SupplierName) values ('C0001', 'GYSE1', '供应商E1'), ('C0002', 'GYSE1', '二号的供应商E1');
insert into SupplierAddress (CustomerCode, SupplierCode, GoodsAddress) values ('C0001', 'GYSE1', '东门市场E');
insert into DeliveryLine (ID, LineName, CustomerCode) values (1, 'E线东', 'C0001'), (2, 'E线西', 'C0001');
insert into DeliveryLineArea (LineID, Area) values (1, 'AE'), (1, 'AE3'), (2, 'AE2');
-- CGE001今天(E1 E3 E8)，CGE002今天(规则)，CGE003/CGE005过去(E6 E7)，CGE004过去(E2)
insert into PurchaseTicket (TicketCode, PurchaseDate, TotalQuantity, CustomerCode) values
 ('CGE001', curdate(), 15, 'C0001'), ('CGE002', curdate(), 5, 'C0001'), ('CGE003', '2020-01-02', 19, 'C0001'),
 ('CGE004', '2020-02-01', 4, 'C0001'), ('CGE005', '2020-01-03', 4, 'C0001');
insert into PurchaseDetail (TicketCode, SignID, GoodsCode, GoodsName, DictContent, Quantity, BuyerUserID, BuyerName, SupplierCode, SupplierName, Price, BuyQuantity) values
 ('CGE001', 'SE01', 'GE01', '测试白菜E', '斤', 10, '', '', '', '', null, null), ('CGE001', 'SE02', 'GE01', '测试白菜E', '箱', 5, '', '', '', '', null, null),
 ('CGE002', 'SE01', 'GE01', '测试白菜E', '斤', 3, '', '', '', '', null, null), ('CGE002', 'SE03', 'GE02', '测试土豆E', '斤', 2, '', '', '', '', null, null),
 ('CGE003', 'SE01', 'GE01', '测试白菜E', '斤', 12, 'cgE3', '采购E3', 'GYSE1', '供应商E1', 2.5, 12), ('CGE003', 'SE03', 'GE02', '测试土豆E', '斤', 7, 'cgE3', '采购E3', 'GYSE1', '供应商E1', 1.8, 7),
 ('CGE004', 'SE01', 'GE01', '测试白菜E', '斤', 4, '', '', '', '', null, null),
 ('CGE005', 'SE01', 'GE01', '测试白菜E', '斤', 4, 'cgE3', '采购E3', 'GYSE1', '供应商E1', 2.6, 4);
insert into WarehouseOutTicket (TicketCode, OrderTicketCode, PurchaseTicketCode, ClientNo, ClientName, Area, DeliveryDate, CustomerCode) values
 ('PSE001', 'DDE001', 'CGE001', 'KE01', '东线饭店E', 'AE', curdate(), 'C0001'), ('PSE002', 'DDE002', 'CGE001', 'KE02', '西线饭店E', 'AE2', curdate(), 'C0001'),
 ('PSE003', 'DDE003', 'CGE003', 'KE01', '东线饭店E', 'AE', '2020-01-02', 'C0001'), ('PSE004', 'DDE004', 'CGE003', 'KE02', '西线饭店E', 'AE2', '2020-01-02', 'C0001');
insert into WarehouseOutTicketDetail (TicketCode, SignID, GoodsCode, GoodsName, DictContent, Quantity, TrueQuantity) values
 ('PSE001', 'SE01', 'GE01', '测试白菜E', '斤', 6, null), ('PSE001', 'SE02', 'GE01', '测试白菜E', '箱', 5, null), ('PSE002', 'SE01', 'GE01', '测试白菜E', '斤', 4, null),
 ('PSE003', 'SE01', 'GE01', '测试白菜E', '斤', 6, 5), ('PSE004', 'SE01', 'GE01', '测试白菜E', '斤', 6, 6), ('PSE004', 'SE02', 'GE01', '测试白菜E', '箱', 1, 1);
insert into PurchaseApply (TicketCode, ApplyUserID, ApplyUserName, State, CustomerCode) values ('SQE001', 'cgE1', '采购E1', '已处理', 'C0001');
insert into PurchaseApplyDetail (TicketCode, SignID, GoodsCode, GoodsName, DictContent, Quantity) values ('SQE001', 'SE01', 'GE01', '测试白菜E', '斤', 5);


-- ==== H ====


-- ==== R ====


-- ==== I ====


-- ==== W ====

