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
delete from GoodsPicture; delete from SearchHistory; delete from GoodsDict; delete from GoodsBanRecord;
-- 片区AB的商家KB01，账号UB01 UB02（门店STB01）；GB03停用；GB02近期有订单，GB05只有40天前的
insert into ClientInfo (ClientNo, ClientName, Area, CustomerCode) values ('KB01', '商品测试饭店', 'AB', 'C0001');
insert into ClientAccountNo (AccountNo, ClientNo, StoreNo) values ('UB01', 'KB01', 'STB01'), ('UB02', 'KB01', 'STB01');
insert into Goods (SignID, GoodsCode, GoodsName, DictContent, ParentCagegoryName, ThirdCagegoryID, IsEnable, CustomerCode, Introduce) values
 ('SB01', 'GB01', '小白菜B', '斤', '蔬菜', 'T01', '是', 'C0001', '本地小白菜'), ('SB02', 'GB01', '小白菜B', '箱', '蔬菜', 'T01', '是', 'C0001', '本地小白菜'),
 ('SB03', 'GB02', '香蕉B', '斤', '水果', 'T03', '是', 'C0001', ''), ('SB04', 'GB03', '白菜停用B', '斤', '蔬菜', 'T01', '否', 'C0001', ''),
 ('SB05', 'GB05', '滞销菜B', '斤', '蔬菜', 'T01', '是', 'C0001', ''), ('SB06', 'GB06', '改名菜B', '斤', '蔬菜', 'T01', '是', 'C0001', '');
insert into GoodsPrice (SignID, Area, Price) values ('SB01', 'AB', 2.5), ('SB02', 'AB', 25), ('SB03', 'AB', 6), ('SB04', 'AB', 3), ('SB06', 'AB', 5),
 ('SB01', 'AB2', 2.6), ('SB03', 'AB2', 6.5), ('SB05', 'AB2', 4);
insert into GoodsPicture (GoodsCode, PicUrl, IsCover, Sort) values ('GB01', 'b1.jpg', '是', 1), ('GB01', 'b2.jpg', '否', 2);
insert into GoodsDict (DictType, DictContent, Sort) values ('产地', '山东', 1), ('产地', '云南', 2), ('规格', '斤', 1);
insert into WareHouseOrderTicket (TicketCode, ClientNo, State, AddDate) values ('DDB001', 'KB01', '已处理', now()), ('DDB002', 'KB01', '已处理', now() - interval 40 day);
insert into WareHouseOrderTicketDetail (TicketCode, SignID, GoodsCode) values ('DDB001', 'SB03', 'GB02'), ('DDB002', 'SB05', 'GB05');


-- ==== D ====


-- ==== G ====


-- ==== E ====


-- ==== H ====


-- ==== R ====


-- ==== I ====


-- ==== W ====

