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
insert into SysUser (UserID,UserPwd,TrueName,CustomerCode) values ('xsC1','','销售丙','C0001'),('xsC2','','销售丁','C0001');
insert into UserArea (UserID,Area) values ('xsC1','AC1'),('xsC1','AC2');
insert into CompanyWxPushMsgUser (CustomerCode,Type,UserID) values ('C0001','商家注册','xsC2');
-- KC02 不可见，KC04 已废弃；KC05 供废弃申请
insert into ClientInfo (ClientNo,ClientName,Area,CustomerCode,XsUserID,XsUserTrueName,State,IsVis) values
 ('KC01','甲店','AC1','C0001','xsC1','销售丙','正常','是'),('KC02','乙店','AC1','C0001','xsC1','销售丙','正常','否'),
 ('KC03','丙店','AC2','C0001','xsC1','销售丙','正常','是'),('KC04','丁店','AC1','C0001','xsC1','销售丙','废弃','是'),
 ('KC05','戊店','AC3','C0001','xsC2','','正常','是');
insert into ClientStore (StoreNo,ClientNo,StoreName,Address,Area,AuditState) values
 ('STC01','KC01','一店','北路1号','AC1','已通过'),('STC02','KC01','二店','','AC2','已通过');
insert into ClientAccountNo (AccountNo,ClientNo,StoreNo,AccountType) values
 ('UC01','KC01','STC01','主账号'),('UC02','KC01','STC01','门店账号'),('UC03','KC03','','主账号'),('UC05','KC05','','主账号');


-- ==== B ====
delete from GoodsPicture; delete from SearchHistory; delete from GoodsDict; delete from GoodsBanRecord;
-- GB02近期有订单，GB05只有40天前的
insert into ClientInfo (ClientNo,ClientName,Area,CustomerCode) values ('KB01','商品测试饭店','AB','C0001');
insert into ClientAccountNo (AccountNo,ClientNo,StoreNo) values ('UB01','KB01','STB01'),('UB02','KB01','STB01');
insert into Goods (SignID,GoodsCode,GoodsName,ThirdCagegoryID,IsEnable,CustomerCode,Introduce) values
 ('SB01','GB01','小白菜B','T01','是','C0001',''),('SB02','GB01','小白菜B','T01','是','C0001',''),('SB03','GB02','香蕉B','T03','是','C0001','进口香蕉'),
 ('SB04','GB03','白菜停用B','T01','否','C0001',''),('SB05','GB05','滞销菜B','T01','是','C0001','');
insert into GoodsPrice (SignID,Area,Price) values ('SB01','AB',2.5),('SB02','AB',25),('SB03','AB',6),('SB04','AB',3),('SB05','AB',4);
insert into GoodsPicture (GoodsCode,PicUrl,IsCover) values ('GB01','b1.jpg','是');
insert into GoodsDict (DictType,DictContent) values ('产地','山东'),('产地','云南'),('规格','斤');
insert into WareHouseOrderTicket (TicketCode,ClientNo,AddDate) values ('DDB001','KB01',now()),('DDB002','KB01',now()-interval 40 day);
insert into WareHouseOrderTicketDetail (TicketCode,SignID,GoodsCode) values ('DDB001','SB03','GB02'),('DDB002','SB05','GB05');

-- ==== D ====
delete from ClientCapital; delete from CouponAnnounce; delete from CouponAnnounceGrant; delete from ServiceStandardInf;
delete from ClientMoneyRecord; delete from ClientPurchaseCarTable;
insert into ClientInfo (ClientNo,ClientName,Area,CustomerCode) values ('KD01','D饭店','AD','C0001');
insert into ClientStore (StoreNo,ClientNo,StoreName,Area,AuditState) values ('STD01','KD01','D总店','AD','已通过'),('STD02','KD01','D西店','AD2','已通过');
insert into ClientAccountNo (AccountNo,ClientNo,StoreNo) values ('UD01','KD01','STD01'),('UD02','KD01','STD02');
insert into UserArea (UserID,Area) values ('xsD1','AD');
insert into GoodsPrice (SignID,Area,Price) values ('S01','AD',4),('S04','AD',9),('S01','AD2',6);
insert into ClientCapital (ClientNo,Money) values ('KD01',100);
insert into CouponAnnounce values ('CD01','满10减2',2,10,'2020-1-1','2099-1-1','C0001');
insert into WareHouseOrderTicket (TicketCode,ClientNo,State) values ('DDD0001','KD01','已处理');
insert into WarehouseOutTicket (TicketCode,OrderTicketCode,ClientNo,State,DeliveryDate) values ('PSD0001','DDD0001','KD01','已送达','2026-1-5');
insert into CouponAnnounceGrant (ID,CouponID,ClientNo,UseState,TicketCode) values (402,'CD01','KD01','未使用',''),(403,'CD01','K002','未使用',''),(404,'CD01','KD01','已使用','DDD0001');
insert into ServiceStandardInf (Area,BeginMoney,EndMoney,Fee) values ('AD',0,50,8),('AD',50,9999,5);


-- ==== G ====
delete from FilDateInfo; delete from HkConfirm; delete from UserConnectPrint; delete from TiketCodeRankInfo; delete from PsPrintOrder;
insert into ClientInfo (ClientNo, ClientName, CustomerCode, LongitudeAndLatitude) values ('KG01','G饭店','C0001','120.1,30.2');
insert into ClientAccountNo (AccountNo,ClientNo) values ('UG01','KG01');
insert into WareHouseOrderTicketDetail (TicketCode, SignID, GoodsCode, Price, Quantity, Money) values
 ('DDG001','SG03','',2.5,2,5),('DDG001','SG02','',5,2,10),('DDG002','SG03','',2.5,3,7.5),('DDG005','SG01','',2.5,2,5),
 ('DDG005','SG02','',5,2.2,11),('DDG006','SG01','',2.5,4,10),('DDG006','SG02','',5,2,10);
insert into WareHouseOrderTicket (TicketCode, State, ClientNo) values ('DDG001','已审核','KG01'),('DDG002','已审核','KG01'),('DDG003','未审核','KG01'),
 ('DDG004','作废','KG01'),('DDG005','已审核','KG01'),('DDG006','已审核','KG01'),('DDG007','已审核','KG01');
update WareHouseOrderTicket set AccountNo=if(TicketCode='DDG002','','UG01'), Area='AG', CustomerCode='C0001', PayState=if(TicketCode='DDG007', '已支付', '未支付') where ClientNo='KG01';


-- ==== E ====
delete from Supplier; delete from SupplierAddress; delete from PurchaseApply; delete from PurchaseApplyDetail; delete from DeliveryLine; delete from DeliveryLineArea;
insert into SysUser (UserID, UserPwd, TrueName, Role, CustomerCode) values ('cgE1','','采购E1','采购','C0001');
insert into Goods (SignID, GoodsCode, GoodsName) values ('SE1','GE1',''),('SE2','GE1',''),('SE3','GE2','');
insert into Supplier (CustomerCode, SupplierCode, SupplierName) values ('C0001','GS1','E1'),('C0002','GS1','二号的E1');
insert into DeliveryLine (ID, LineName, CustomerCode) values (1,'E线东','C0001'),(2,'E线西','C0001');
insert into DeliveryLineArea (LineID, Area) values (1,'AE'),(2,'AE2');
insert into PurchaseApply (TicketCode, State) values ('SQE1','已处理');
insert into PurchaseTicket (TicketCode, PurchaseDate) values ('CE1',curdate()),('CE2',curdate()),('CE3','2020-01-02'),('CE4','2020-01-03');
insert into PurchaseDetail (TicketCode, SignID, GoodsCode, GoodsName, Quantity, Price, BuyQuantity) values
 ('CE1','SE1','GE1','',10,null,null),('CE1','SE2','GE1','',5,null,null),('CE2','SE1','GE1','',3,null,null),('CE2','SE3','GE2','',2,null,null),('CE3','SE1','GE1','白菜E',12,2.5,12),('CE3','SE3','GE2','',7,1.8,7),('CE4','SE1','GE1','白菜E',4,2.6,4);
insert into WarehouseOutTicket (TicketCode, OrderTicketCode, PurchaseTicketCode, ClientNo, Area, DeliveryDate) values
 ('PE1','','CE1','KE1','AE',curdate()),('PE2','','CE1','KE2','AE2',curdate()),('PE3','','','','','2020-01-02');
insert into WarehouseOutTicketDetail (TicketCode, SignID, GoodsCode, GoodsName, Quantity, TrueQuantity) values
 ('PE1','SE1','GE1','',6,null),('PE1','SE2','GE1','',5,null),('PE2','SE1','GE1','',4,null),('PE3','SE1','GE1','白菜E',0,5),('PE3','SE2','GE1','白菜E',0,6);


-- ==== H ====
delete from WarehouseInTrueTicket; delete from WarehouseInTrueTicketDetail; delete from WarehouseOutTrueTicket;
delete from StoreHouseLocation; delete from GoodsLocation; delete from StockTaking; delete from StockTakingDetail;
delete from ClientStockTicket; delete from ClientStockTicketDetail;
insert into Goods (SignID,GoodsCode,GoodsName) values ('SH01','GH01','库房1'),('SH02','GH02','库房2'),('SH03','GH03','库房3');
insert into GoodsPrice (SignID,Area,Price) values ('SH01','AH',3);
insert into ClientInfo (ClientNo,ClientName,Area,CustomerCode) values ('KH01','H','AH','C0001');
insert into ClientAccountNo (AccountNo,ClientNo) values ('UH01','KH01');
insert into PurchaseTicket (TicketCode,PurchaseDate,AddDate) values ('CGH1','2026-01-05',now()),('CGG1',curdate(),'2000-01-01');
insert into WarehouseInTrueTicket (TicketCode,SourceTicketCode) values ('RKG1','CGG1');
insert into PurchaseDetail (TicketCode,SignID,GoodsCode,Price,BuyQuantity) values ('CGH1','SH01','GH01',1.5,20),('CGH1','SH02','GH02',null,null);
insert into WarehouseOutTicket (TicketCode,OrderTicketCode,ClientNo,State,DeliveryDate) values ('PSH1','','KH01','已送达','2026-01-05');
insert into WarehouseOutTicketDetail (TicketCode,SignID,GoodsCode,Price,TrueQuantity) values ('PSH1','SH01','GH01',3,4);
insert into StoreHouseLocation (ID,LocationName,CustomerCode) values (8001,'A1','C0001'),(8002,'H-A02','C0001');
insert into GoodsLocation (GoodsID,StoreHouseLocationID) values ('SH03',8001);
insert into StockTaking (TicketCode,CustomerCode) values ('PDH1','C0001');
insert into StockTakingDetail (TicketCode,SignID) values ('PDH1','SH01'),('PDH1','SH03');


-- ==== R ====
delete from ChargeRecord; delete from ReturnGoodsTicket; delete from ReturnGoodsTicketDetail; delete from ClientPurchasingCycleRecord;
-- 销售Rxs1的只读，Rxs2的PSR002（还款）、PSR003（退货）会改动；KR02废弃，KR03欠款超额度，KR04主账号锁定，KR05超过采购周期未下单
insert into UserArea (UserID, Area) values ('Rxs1', 'AR');
insert into ClientInfo (ClientNo, ClientName, Area, CustomerCode, State, OrderLimit, PurchasingCycle, AddDate) values ('KR01', '应收', 'AR', 'C0001', '正常', 0, 0, '2026-11-01'),
 ('KR02', '废弃', 'AR', 'C0001', '废弃', 0, 0, '2026-11-01'), ('KR03', '超额', 'AR', 'C0001', '正常', 100, 0, '2026-11-01'),
 ('KR04', '锁定', 'AR', 'C0001', '正常', 0, 0, '2026-11-01'), ('KR05', '周期', 'AR', 'C0001', '正常', 0, 3, '2026-11-01');
insert into ClientAccountNo (AccountNo, ClientNo, IsLock) values ('UR04', 'KR04', '是');
insert into WarehouseOutTicket (TicketCode, OrderTicketCode, ClientNo, State, DeliveryDate) values ('PSR003', 'DDR003', 'KR01', '已送达', '2026-12-03');
insert into WarehouseOutTicketDetail (TicketCode, SignID, GoodsCode, Price, TrueQuantity) values
 ('PSR001', 'S01', 'G1001', 3.5, 10), ('PSR001', 'S04', 'G0003', 8, 5), ('PSR003', 'S01', 'G1001', 3.5, 10);
insert into ClientCharge (TicketCode, ClientNo, Area, XsUserID, Money, PaidMoney, CwqrState, AddDate) values
 ('PSR001', 'KR01', 'AR', 'Rxs1', 80, 30, '未确认', '2026-12-01'), ('PSR002', 'KR01', 'AR', 'Rxs2', 100, 0, '未确认', '2026-12-02'),
 ('PSR003', 'KR01', 'AR', 'Rxs2', 35, 0, '未确认', '2026-12-03'), ('PSR004', 'KR01', 'AR', 'Rxs1', 60, 60, '已确认', '2026-12-04'),
 ('PSR005', 'KR03', 'AR', 'Rxs1', 150, 0, '未确认', '2026-12-05');
insert into ChargeRecord (TicketCode, ClientNo, TrueMoney, Accounttype, UserID) values
 ('PSR001', 'KR01', 20, '现金', 'Rxs1'), ('PSR001', 'KR01', 10, '微信', 'Rxs1'), ('PSR004', 'KR01', 60, '现金', 'Rxs1');
insert into ReturnGoodsTicket (TicketCode, PsTicketCode, ClientNo, XsUserID, State) values ('THR001', 'PSR001', 'KR01', 'Rxs1', '已确认');
insert into ReturnGoodsTicketDetail (TicketCode, DetailID, SignID, Price, Quantity, ConQuantity)
 select 'THR001', ID, SignID, Price, 2, 2 from WarehouseOutTicketDetail where TicketCode='PSR001' and SignID='S01';

-- ==== I ====
delete from PhoneHomeBanner; delete from PhomeMainEditHtml; delete from PhoneHomeActivity; delete from PhomeModule;
delete from ClientVisit; delete from ClientNewGoodsApply;
-- 销售IU01管片区AI；KI01今天与10天前下单，KI02 40天前，KI03从未下单
insert into SysUser (UserID, UserPwd, TrueName, CustomerCode) values ('IU01', '1', '销售I', 'C0001');
insert into UserArea (UserID, Area) values ('IU01', 'AI');
insert into ClientInfo (ClientNo, ClientName, Area, CustomerCode, LongitudeAndLatitude, XsUserID) values
 ('KI01', 'I1', 'AI', 'C0001', '1,1', 'IU01'), ('KI02', 'I2', 'AI', 'C0001', '1,2', 'IU01'), ('KI03', 'I3', 'AI', 'C0001', '', 'IU01');
insert into ClientAccountNo (AccountNo, ClientNo) values ('UI01', 'KI01');
insert into GoodsPrice (SignID, Area, Price) values ('S01', 'AI', 3.5), ('S02', 'AI', 30), ('S03', 'AI', 2), ('S04', 'AI', 8), ('S06', 'AI', 15);
insert into WareHouseOrderTicket (TicketCode, ClientNo, Area, AddDate, CustomerCode) values ('DDI001', 'KI01', 'AI', now(), 'C0001'),
 ('DDI002', 'KI01', 'AI', now() - interval 10 day, 'C0001'), ('DDI003', 'KI02', 'AI', now() - interval 40 day, 'C0001');
insert into WareHouseOrderTicketDetail (TicketCode, SignID, GoodsCode, Quantity, Money) values
 ('DDI001', 'S01', 'G1001', 2, 7), ('DDI001', 'S04', 'G0003', 1, 8), ('DDI002', 'S01', 'G1001', 4, 14), ('DDI003', 'S01', 'G1001', 1, 3.5);
insert into PhoneHomeBanner (CustomerCode, ImgUrl, Sort) values ('C0001', 'i-b2.png', 2), ('C0001', 'i-b1.png', 1);
insert into PhomeMainEditHtml (ID, CustomerCode, Content) values (901, 'C0001', '放假');
insert into PhoneHomeActivity (CustomerCode, ActivityTheme, SignID, Sort) values
 ('C0001', 'I特价', 'S04', 1), ('C0001', 'I特价', 'S01', 2), ('C0001', 'I特价', 'S06', 3), ('C0001', 'I特价', 'S03', 4), ('C0001', 'I新品', 'S02', 1);
insert into PhomeModule (CustomerCode, ModuleNo, ModuleJson) values ('C0001', 'IM01', '{"b":"C01"}');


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

