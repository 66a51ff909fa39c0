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
delete from SystemParameter; delete from XcxInfo; delete from WxSetting; delete from SysMenu; delete from MobileMenu;
delete from MobileMenuUserCommon; delete from UserLoginRecord; delete from QuestionInfo; delete from HtmlContent;
delete from UserWxInfo; delete from CompanyWxPushMsgUser;
-- 员工AU01（销售，固定openid），AU02（绑定测试）；商家KA01：UA01登录，UA02已锁定，UA03绑定解绑，UA04改密
insert into SysUser (UserID, UserPwd, TrueName, Role, CustomerCode, openid) values
 ('AU01', '123456', '销售A', '销售', 'C0001', 'oA-AU01'), ('AU02', '123456', '采购A', '采购', 'C0001', '');
insert into UserArea (UserID, Area) values ('AU01', 'AA'), ('AU01', 'AB');
insert into ClientInfo (ClientNo, ClientName, Area, CustomerCode, XsUserID, XsUserTrueName) values ('KA01', 'A测试饭店', 'AA', 'C0001', 'AU01', '销售A');
insert into ClientStore (StoreNo, ClientNo, StoreName, Area, AuditState) values ('STA01', 'KA01', 'A测试饭店总店', 'AA', '已通过');
insert into ClientAccountNo (AccountNo, ClientNo, LoginPassword, IsLock, StoreNo, openid) values
 ('UA01', 'KA01', '123456', '否', 'STA01', 'oA-UA01'), ('UA02', 'KA01', '123456', '是', 'STA01', ''), ('UA03', 'KA01', '123456', '否', 'STA01', ''),
 ('UA04', 'KA01', '123456', '否', 'STA01', '');
insert into SystemParameter (CustomerCode, ParaType, ParaValue, Sort) values ('C0001', 'A客服电话', '400-100-0001', 1), ('C0001', 'A客服电话', '400-100-0002', 2);
insert into XcxInfo (ID, CustomerCode, XcxName, AppID, AppSecret) values (1, 'C0001', '鲜达商城', 'wx00000000000000a1', 'localsecret');
insert into SysMenu (MenuID, MenuName, Url, Role, Sort) values
 ('AM01', 'A订单管理', '/order', '销售', 1), ('AM02', 'A商家管理', '/client', '销售', 2),
 ('AM11', 'A我的订单', '/myorder', '主账号', 1), ('AM12', 'A常用商品', '/common', '主账号', 2);
insert into MobileMenu (MenuID, MenuName, Url, Role, Sort) values
 ('AP01', 'A下单', '/m/order', '销售', 1), ('AP02', 'A收款', '/m/charge', '销售', 2), ('AP03', 'A拜访', '/m/visit', '销售', 3);
insert into QuestionInfo (CustomerCode, Question, Answer, Sort) values ('C0001', 'A几点前下单次日送达？', '晚上十点前', 1);
insert into HtmlContent (CustomerCode, ModuleName, Sign, Title, Content) values ('C0001', 'A关于我们', 'about', '关于我们', '<p>A鲜达配送</p>');
insert into CompanyWxPushMsgUser (CustomerCode, Type, UserID) values ('C0001', 'A新订单', 'AU01');


-- ==== C ====
delete from ClientPicture; delete from ClientApply; delete from ClientFqApply;
insert into SysUser (UserID, UserPwd, TrueName, Role, CustomerCode) values ('xsC1', '123456', '销售丙', '销售', 'C0001'), ('xsC2', '123456', '销售丁', '销售', 'C0001');
insert into UserArea (UserID, Area) values ('xsC1', 'AC1'), ('xsC1', 'AC2');
insert into CompanyWxPushMsgUser (CustomerCode, Type, UserID) values ('C0001', '商家注册', 'xsC2');
-- KC02 不可见，KC04 已废弃；KC05 供废弃申请
insert into ClientInfo (ClientNo, ClientName, Area, CustomerCode, TelNo, XsUserID, XsUserTrueName, State, IsVis) values
 ('KC01', '甲饭店', 'AC1', 'C0001', '13900000101', 'xsC1', '销售丙', '正常', '是'), ('KC02', '乙饭店', 'AC1', 'C0001', '13900000102', 'xsC1', '销售丙', '正常', '否'),
 ('KC03', '丙饭店', 'AC2', 'C0001', '13900000103', 'xsC1', '销售丙', '正常', '是'), ('KC04', '丁饭店', 'AC1', 'C0001', '13900000104', 'xsC1', '销售丙', '废弃', '是'),
 ('KC05', '戊饭店', 'AC3', 'C0001', '13900000105', 'xsC2', '销售丁', '正常', '是');
insert into ClientStore (StoreNo, ClientNo, StoreName, Address, Area, AuditState) values
 ('STC01', 'KC01', '甲饭店一店', '北路1号', 'AC1', '已通过'), ('STC02', 'KC01', '甲饭店二店', '北路2号', 'AC2', '已通过');
insert into ClientAccountNo (AccountNo, ClientNo, LoginPassword, StoreNo, AccountType) values
 ('UC01', 'KC01', '123456', 'STC01', '主账号'), ('UC02', 'KC01', '123456', 'STC01', '门店账号'),
 ('UC03', 'KC03', '123456', '', '主账号'), ('UC05', 'KC05', '123456', '', '主账号');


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
delete from ClientCapital; delete from CouponAnnounce; delete from CouponAnnounceGrant; delete from ServiceStandardInf;
delete from ClientMoneyRecord;
insert into ClientInfo (ClientNo,ClientName,Area,CustomerCode) values ('KD01','D饭店','AD','C0001');
insert into ClientStore (StoreNo,ClientNo,StoreName,Area,AuditState) values ('STD01','KD01','D总店','AD','已通过');
insert into ClientAccountNo (AccountNo,ClientNo,StoreNo) values ('UD01','KD01','STD01');
insert into UserArea (UserID,Area) values ('xsD1','AD');
insert into GoodsPrice (SignID,Area,Price) values ('S01','AD',4),('S04','AD',9);
insert into ClientCapital (ClientNo,Money) values ('KD01',100);
insert into CouponAnnounce values ('CD01','满10减2',2,10,'2020-1-1','2099-1-1','C0001');
insert into WareHouseOrderTicket (TicketCode,ClientNo,State) values ('DDD0001','KD01','已处理');
insert into WarehouseOutTicket (TicketCode,OrderTicketCode,ClientNo,State,DeliveryDate) values ('PSD0001','DDD0001','KD01','已送达','2026-1-5');
insert into CouponAnnounceGrant (ID,CouponID,ClientNo,UseState,TicketCode) values (402,'CD01','KD01','未使用',''),(403,'CD01','K002','未使用',''),(404,'CD01','KD01','已使用','DDD0001');
insert into ServiceStandardInf (Area,BeginMoney,EndMoney,Fee) values ('AD',0,50,8),('AD',50,9999,5);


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
delete from WarehouseInTrueTicket; delete from WarehouseInTrueTicketDetail; delete from WarehouseOutTrueTicket;
delete from StoreHouseLocation; delete from GoodsLocation; delete from StockTaking; delete from StockTakingDetail;
delete from ClientStockTicket; delete from ClientStockTicketDetail;
insert into Goods (SignID, GoodsCode, GoodsName, DictContent, ParentCagegoryName, IsEnable, PurchasePrice) values
 ('SH01', 'GH01', '库房白菜', '斤', '蔬菜', '是', 1.5), ('SH02', 'GH02', '库房土豆', '斤', '蔬菜', '是', 2),
 ('SH03', 'GH03', '库房西瓜', '个', '水果', '是', 10);
insert into GoodsPrice (SignID, Area, Price) values ('SH01', 'AH', 3), ('SH02', 'AH', 4), ('SH03', 'AH', 20);
insert into ClientInfo (ClientNo, ClientName, Area, CustomerCode) values ('KH01', '库房测试饭店', 'AH', 'C0001');
insert into ClientAccountNo (AccountNo, ClientNo, LoginPassword) values ('UH01', 'KH01', '123456');
insert into PurchaseTicket (TicketCode, PurchaseDate, CustomerCode) values ('CGH001', '2026-01-05', 'C0001'), ('CGH002', '2026-01-05', 'C0001');
insert into PurchaseDetail (TicketCode, SignID, GoodsCode, GoodsName, DictContent, Quantity, SupplierCode, Price, BuyQuantity) values
 ('CGH001', 'SH01', 'GH01', '库房白菜', '斤', 20, 'GYH01', 1.5, 20), ('CGH001', 'SH02', 'GH02', '库房土豆', '斤', 5, 'GYH01', null, null),
 ('CGH002', 'SH02', 'GH02', '库房土豆', '斤', 8, 'GYH01', 2, 8);
insert into WarehouseOutTicket (TicketCode, OrderTicketCode, ClientNo, ClientName, AccountNo, Area, State, DeliveryDate, CustomerCode) values
 ('PSH001', 'DDH001', 'KH01', '库房测试饭店', 'UH01', 'AH', '已送达', '2026-01-05', 'C0001'),
 ('PSH002', 'DDH002', 'KH01', '库房测试饭店', 'UH01', 'AH', '待配送', '2026-01-05', 'C0001');
insert into WarehouseOutTicketDetail (TicketCode, SignID, GoodsCode, GoodsName, DictContent, Price, Quantity, TrueQuantity, Money) values
 ('PSH001', 'SH01', 'GH01', '库房白菜', '斤', 3, 5, 4, 12), ('PSH002', 'SH01', 'GH01', '库房白菜', '斤', 3, 2, null, 0);
insert into StoreHouseLocation (ID, StoreHouseName, LocationName, CustomerCode) values (8001, '一号库', 'H-A01', 'C0001'), (8002, '一号库', 'H-A02', 'C0001');
insert into GoodsLocation (GoodsID, StoreHouseLocationID, AddUser) values ('SH03', 8001, 'kg01');
insert into StockTaking (TicketCode, AddUser, CustomerCode) values ('PDH001', 'kg01', 'C0001');
insert into StockTakingDetail (TicketCode, SignID) values ('PDH001', 'SH01'), ('PDH001', 'SH03');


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
delete from PhoneHomeBanner; delete from PhomeMainEditHtml; delete from PhomeMainEditHtmlReadlyTable; delete from PhoneHomeActivity;
delete from PhomeModule; delete from ClientVisit; delete from UserLikeTable; delete from ClientNewGoodsApply;
delete from ClientNewGoodsApplyDetail; delete from GoodsCompetitor; delete from NewGoodsApply; delete from NewGoodsApplyPicture;
-- 销售IU01管片区AI；商家KI01今天与10天前下单，KI02 40天前下单，KI03从未下单；UI01为KI01的账号
insert into SysUser (UserID, UserPwd, TrueName, Role, CustomerCode) values ('IU01', '123456', '销售I', '销售', 'C0001'), ('IU02', '123456', '销售I2', '销售', 'C0001');
insert into UserArea (UserID, Area) values ('IU01', 'AI');
insert into ClientInfo (ClientNo, ClientName, Area, CustomerCode, LongitudeAndLatitude, XsUserID, XsUserTrueName) values
 ('KI01', 'I活跃饭店', 'AI', 'C0001', '120.10,30.20', 'IU01', '销售I'), ('KI02', 'I久未订货饭店', 'AI', 'C0001', '120.30,30.40', 'IU01', '销售I'),
 ('KI03', 'I新饭店', 'AI', 'C0001', '', 'IU01', '销售I');
insert into ClientAccountNo (AccountNo, ClientNo, LoginPassword) values ('UI01', 'KI01', '123456');
insert into GoodsPrice (SignID, Area, Price) values ('S01', 'AI', 3.5), ('S02', 'AI', 30), ('S03', 'AI', 2), ('S04', 'AI', 8), ('S06', 'AI', 15);
insert into WareHouseOrderTicket (TicketCode, ClientNo, ClientName, AccountNo, Area, TotalMoney, State, AddDate, CustomerCode) values
 ('DDI001', 'KI01', 'I活跃饭店', 'UI01', 'AI', 15, '未审核', now(), 'C0001'),
 ('DDI002', 'KI01', 'I活跃饭店', 'UI01', 'AI', 14, '已处理', now() - interval 10 day, 'C0001'),
 ('DDI003', 'KI02', 'I久未订货饭店', '', 'AI', 3.5, '已处理', now() - interval 40 day, 'C0001');
insert into WareHouseOrderTicketDetail (TicketCode, SignID, GoodsCode, GoodsName, DictContent, Price, Quantity, Money) values
 ('DDI001', 'S01', 'G1001', '菠菜', '斤', 3.5, 2, 7), ('DDI001', 'S04', 'G0003', '红富士苹果', '斤', 8, 1, 8),
 ('DDI002', 'S01', 'G1001', '菠菜', '斤', 3.5, 4, 14), ('DDI003', 'S01', 'G1001', '菠菜', '斤', 3.5, 1, 3.5);
insert into PhoneHomeBanner (CustomerCode, ImgUrl, LinkUrl, Sort) values ('C0001', 'i-b2.png', '', 2), ('C0001', 'i-b1.png', '/i', 1);
insert into PhomeMainEditHtml (ID, CustomerCode, Title, Content) values (901, 'C0001', 'I春节放假通知', '<p>放假</p>');
insert into PhoneHomeActivity (CustomerCode, ActivityTheme, SignID, Sort) values
 ('C0001', 'I特价', 'S04', 1), ('C0001', 'I特价', 'S01', 2), ('C0001', 'I特价', 'S06', 3), ('C0001', 'I特价', 'S03', 4), ('C0001', 'I新品', 'S02', 1);
insert into PhomeModule (CustomerCode, ModuleNo, ModuleJson) values ('C0001', 'IM01', '{"blocks":[{"ConSystemType":"二级分类","ConValueID":"C01"}]}');


-- ==== W ====
delete from WxMould; delete from WxMsgPush;
insert into WxMould (CustomerCode, MouldName, MouldID) values ('C0001', '下单通知', 'TPL-ORDER'), ('C0001', '商家注册', 'TPL-REG'), ('C0001', '到货通知', 'TPL-GOODS');
insert into SysUser (UserID, UserPwd, TrueName, Role, CustomerCode, openid) values
 ('xsW1', '123456', '销售微', '销售', 'C0001', 'oW-xsW1'), ('xsW2', '123456', '二号销售', '销售', 'C0002', 'oW-xsW2'), ('xsW3', '123456', '二号销售乙', '销售', 'C0002', '');
insert into CompanyWxPushMsgUser (CustomerCode, Type, UserID) values ('C0002', '商家注册', 'xsW2'), ('C0002', '商家注册', 'xsW3');
insert into ClientApply (ID, openid, ClientName, TelNo, CustomerCode) values (900, 'oW-apply', '微信申请饭店', '13900009000', 'C0002');
insert into ClientInfo (ClientNo, ClientName, Area, CustomerCode, XsUserID, XsUserTrueName) values ('KW01', '微信饭店', 'AW', 'C0001', 'xsW1', '销售微');
insert into ClientAccountNo (AccountNo, ClientNo, LoginPassword, openid) values ('UW01', 'KW01', '123456', 'oW-UW01'), ('UW02', 'KW01', '123456', '');
insert into Goods (SignID, GoodsCode, GoodsName, DictContent, ParentCagegoryName, ThirdCagegoryID, CustomerCode) values ('SW01', 'GW01', '微信白菜', '斤', '蔬菜', 'T01', 'C0001');
insert into ClientCommonGoods (ClientNo, AccountNo, SignID) values ('KW01', 'UW01', 'SW01'), ('KW01', 'UW02', 'SW01');
insert into WareHouseOrderTicket (TicketCode, ClientNo, ClientName, AccountNo, Area, TotalMoney, TotalServiceCharge, YeMoney, State, CustomerCode) values
 ('DDW001', 'KW01', '微信饭店', 'UW01', 'AW', 100, 5, 10, '未审核', 'C0001'), ('DDW002', 'KW01', '微信饭店', 'UW01', 'AW', 50, 0, 0, '未审核', 'C0001');

