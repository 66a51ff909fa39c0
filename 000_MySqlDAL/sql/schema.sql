-- 数据库结构（MariaDB, utf8mb4）
-- 公司
create table CustomerInfo (
  CustomerCode varchar(50) primary key,
  CustomerName varchar(200) not null,
  DomainName varchar(200) not null default '',
  TelNo varchar(50) not null default '',
  Address varchar(500) not null default ''
);

-- 员工：Role 销售/采购/库管/司机/财务/管理员
create table SysUser (
  UserID varchar(50) primary key,
  UserPwd varchar(100) not null,
  TrueName varchar(50) not null,
  Role varchar(50) not null default '',
  CustomerCode varchar(50) not null,
  TelNo varchar(50) not null default '',
  openid varchar(100) not null default '',
  unionid varchar(100) not null default '',
  IsLock varchar(2) not null default '否'
);

-- 员工负责的片区
create table UserArea (
  ID int auto_increment primary key,
  UserID varchar(50) not null,
  Area varchar(50) not null
);

-- 公司的经营片区
create table CustomerArea (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  Area varchar(50) not null
);

-- 单号流水：前缀+日期一行
create table TicketCodeSeq (
  Prefix varchar(10) not null,
  CodeDate date not null,
  Num int not null,
  primary key (Prefix, CodeDate)
);

create table ParentGoodsCategory (
  ParentCagegoryID varchar(50) primary key,
  ParentCagegoryName varchar(100) not null,
  ImgUrl varchar(500) not null default ''
);

create table GoodsCategory (
  CagegoryID varchar(50) primary key,
  CategoryName varchar(100) not null,
  ParentCagegoryID varchar(50) not null,
  ImgUrl varchar(500) not null default ''
);

create table ThirdGoodsCategory (
  ThirdCagegoryID varchar(50) primary key,
  ThirdCategoryName varchar(100) not null,
  CagegoryID varchar(50) not null
);

-- 商品：每个规格（DictContent）一行，SignID唯一
create table Goods (
  SignID varchar(50) primary key,
  GoodsCode varchar(50) not null,
  GoodsName varchar(200) not null,
  DictContent varchar(50) not null default '',
  ParentCagegoryName varchar(100) not null default '',
  ThirdCagegoryID varchar(50) not null default '',
  ImgUrl varchar(500) not null default '',
  IsEnable varchar(2) not null default '是',
  CustomerCode varchar(50) not null default '',
  Introduce varchar(2000) not null default '',
  PurchasePrice decimal(18,2) not null default 0,
  key (GoodsCode)
);

-- 商品的片区价格
create table GoodsPrice (
  SignID varchar(50) not null,
  Area varchar(50) not null,
  Price decimal(18,2) not null default 0,
  primary key (SignID, Area)
);

-- 商家：State 正常/废弃；OrderLimit 欠款上限（0不限）；PurchasingCycle 采购周期（天）
create table ClientInfo (
  ClientNo varchar(50) primary key,
  ClientName varchar(200) not null,
  Area varchar(50) not null default '',
  CustomerCode varchar(50) not null,
  TelNo varchar(50) not null default '',
  Address varchar(500) not null default '',
  LongitudeAndLatitude varchar(100) not null default '',
  XsUserID varchar(50) not null default '',
  XsUserTrueName varchar(50) not null default '',
  State varchar(10) not null default '正常',
  IsVis varchar(2) not null default '是',
  PurchasingCycle int not null default 0,
  OrderLimit decimal(18,2) not null default 0,
  AddDate datetime not null default current_timestamp
);

-- 商家门店：AuditState 待审核/已通过/未通过
create table ClientStore (
  StoreNo varchar(50) primary key,
  ClientNo varchar(50) not null,
  StoreName varchar(200) not null,
  Address varchar(500) not null default '',
  Area varchar(50) not null default '',
  AuditState varchar(10) not null default '待审核',
  AuditNote varchar(500) not null default '',
  AddDate datetime not null default current_timestamp
);

-- 商家账号：AccountType 主账号/门店账号
create table ClientAccountNo (
  AccountNo varchar(50) primary key,
  ClientNo varchar(50) not null,
  LoginPassword varchar(100) not null default '',
  IsLock varchar(2) not null default '否',
  StoreNo varchar(50) not null default '',
  AccountType varchar(10) not null default '主账号',
  openid varchar(100) not null default '',
  unionid varchar(100) not null default '',
  AddDate datetime not null default current_timestamp
);

create table ClientCommonGoods (
  ID int auto_increment primary key,
  ClientNo varchar(50) not null,
  AccountNo varchar(50) not null,
  SignID varchar(50) not null
);

create table LabRelateInfo (
  ID int auto_increment primary key,
  RelateMod varchar(50) not null,
  RelateID varchar(50) not null,
  LabType varchar(50) not null default '',
  LabName varchar(50) not null default '',
  PicUrl varchar(500) not null default '',
  IsEnable varchar(2) not null default '是',
  CustomerCode varchar(50) not null
);

create table ParentGoodsCategoryCustomSort (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  MenuType varchar(50) not null,
  ParentCagegoryID varchar(50) not null,
  Sort int not null,
  CreateDate datetime not null,
  CreateID int not null,
  Creator varchar(50) not null default '',
  IsDel int not null default 0
);

-- 出库明细：商品销量按出库数量汇总
create table WarehouseOutTrueTicketDetail (
  ID int auto_increment primary key,
  TicketCode varchar(50) not null,
  GoodsCode varchar(50) not null,
  DictContent varchar(50) not null default '',
  OutQuantity decimal(18,2) not null default 0
);

-- 分类关系视图：片区内每个商品价格行连同它的三级分类
create view V_GoodsCategoryRelation as
select p.ParentCagegoryID, p.ParentCagegoryName, c.CagegoryID, c.CategoryName, c.ImgUrl,
       t.ThirdCagegoryID, t.ThirdCategoryName, g.GoodsCode, g.IsEnable, gp.Area
from ParentGoodsCategory p
join GoodsCategory c on c.ParentCagegoryID = p.ParentCagegoryID
join ThirdGoodsCategory t on t.CagegoryID = c.CagegoryID
join Goods g on g.ThirdCagegoryID = t.ThirdCagegoryID
join GoodsPrice gp on gp.SignID = g.SignID;

-- 订货单：State 未审核/已审核/作废/已处理；PayState 未支付/已支付
create table WareHouseOrderTicket (
  TicketCode varchar(50) primary key,
  ClientNo varchar(50) not null,
  ClientName varchar(200) not null default '',
  StoreNo varchar(50) not null default '',
  AccountNo varchar(50) not null default '',
  Area varchar(50) not null default '',
  Address varchar(500) not null default '',
  des varchar(500) not null default '',
  TotalMoney decimal(18,2) not null default 0,
  TotalServiceCharge decimal(18,2) not null default 0,
  YeMoney decimal(18,2) not null default 0,
  CouponMoney decimal(18,2) not null default 0,
  State varchar(10) not null default '未审核',
  AddUser varchar(50) not null default '',
  AddDate datetime not null default current_timestamp,
  CustomerCode varchar(50) not null default '',
  PayState varchar(10) not null default '未支付',
  PayMoney decimal(18,2) not null default 0,
  PayTransaction_id varchar(100) not null default '',
  PayTime varchar(50) not null default '',
  Paytrade_no varchar(100) not null default '',
  PayAttach varchar(500) not null default '',
  PayReqDate varchar(20) not null default '',
  PayReqSeqID varchar(100) not null default ''
);

create table WareHouseOrderTicketDetail (
  ID int auto_increment primary key,
  TicketCode varchar(50) not null,
  SignID varchar(50) not null,
  GoodsCode varchar(50) not null,
  GoodsName varchar(200) not null default '',
  DictContent varchar(50) not null default '',
  Price decimal(18,2) not null default 0,
  Quantity decimal(18,2) not null default 0,
  Money decimal(18,2) not null default 0,
  key (TicketCode)
);

-- 订单处理记录
create table OrderHandRecord (
  ID int auto_increment primary key,
  UserID varchar(50) not null,
  TrueName varchar(50) not null default '',
  HandDate datetime not null default current_timestamp,
  OrderCount int not null default 0
);

-- 配送单：每张订货单一张；State 待配送/已送达
create table WarehouseOutTicket (
  TicketCode varchar(50) primary key,
  OrderTicketCode varchar(50) not null,
  PurchaseTicketCode varchar(50) not null default '',
  ClientNo varchar(50) not null,
  ClientName varchar(200) not null default '',
  StoreNo varchar(50) not null default '',
  AccountNo varchar(50) not null default '',
  Area varchar(50) not null default '',
  Address varchar(500) not null default '',
  TotalMoney decimal(18,2) not null default 0,
  ServiceCharge decimal(18,2) not null default 0,
  State varchar(10) not null default '待配送',
  Note varchar(500) not null default '',
  DeliveryDate date not null,
  AddDate datetime not null default current_timestamp,
  ConfirmUserID varchar(50) not null default '',
  ConfirmUserName varchar(50) not null default '',
  ConfirmDate datetime null,
  CustomerCode varchar(50) not null default ''
);

-- 配送明细：Quantity 订货数量，CkQuantity 库房核对数量，TrueQuantity 送达数量，Money 送达金额
create table WarehouseOutTicketDetail (
  ID int auto_increment primary key,
  TicketCode varchar(50) not null,
  SignID varchar(50) not null,
  GoodsCode varchar(50) not null,
  GoodsName varchar(200) not null default '',
  DictContent varchar(50) not null default '',
  Price decimal(18,2) not null default 0,
  Quantity decimal(18,2) not null default 0,
  CkQuantity decimal(18,2) null,
  TrueQuantity decimal(18,2) null,
  Money decimal(18,2) not null default 0,
  key (TicketCode)
);

-- 采购单：每个日期一张
create table PurchaseTicket (
  TicketCode varchar(50) primary key,
  PurchaseDate date not null,
  TotalQuantity decimal(18,2) not null default 0,
  State varchar(10) not null default '未完成',
  AddUser varchar(50) not null default '',
  AddDate datetime not null default current_timestamp,
  CustomerCode varchar(50) not null default ''
);

-- 采购明细：每个商品规格一行；BuyQuantity/Price 采购员所买，TrueQuantity 提货确认数量
create table PurchaseDetail (
  ID int auto_increment primary key,
  TicketCode varchar(50) not null,
  SignID varchar(50) not null,
  GoodsCode varchar(50) not null,
  GoodsName varchar(200) not null default '',
  DictContent varchar(50) not null default '',
  Quantity decimal(18,2) not null default 0,
  BuyerUserID varchar(50) not null default '',
  BuyerName varchar(50) not null default '',
  SupplierCode varchar(50) not null default '',
  SupplierName varchar(200) not null default '',
  GoodsAddress varchar(500) not null default '',
  Price decimal(18,2) null,
  BuyQuantity decimal(18,2) null,
  TrueQuantity decimal(18,2) null,
  key (TicketCode)
);

-- 应收款：每张配送单一行
create table ClientCharge (
  TicketCode varchar(50) primary key,
  ClientNo varchar(50) not null,
  ClientName varchar(200) not null default '',
  Area varchar(50) not null default '',
  XsUserID varchar(50) not null default '',
  Money decimal(18,2) not null default 0,
  PaidMoney decimal(18,2) not null default 0,
  CwqrState varchar(10) not null default '未确认',
  AddDate datetime not null default current_timestamp,
  CustomerCode varchar(50) not null default ''
);

-- ==== A 账号与设置 ====


-- ==== C 商家与门店 ====


-- ==== B 商品 ====


-- ==== D 订单 ====


-- ==== G 订单处理与配送 ====


-- ==== E 采购 ====


-- ==== H 库房 ====


-- ==== R 应收与退货 ====
-- 还款记录：State 正常/作废；作废后应收款的PaidMoney减回
create table ChargeRecord (
  ID int auto_increment primary key,
  TicketCode varchar(50) not null,
  ClientNo varchar(50) not null,
  TrueMoney decimal(18,2) not null default 0,
  Accounttype varchar(20) not null default '现金',
  description varchar(500) not null default '',
  UserID varchar(50) not null default '',
  yhUserName varchar(50) not null default '',
  State varchar(10) not null default '正常',
  AddDate datetime not null default current_timestamp,
  DiscardUserID varchar(50) not null default '',
  DiscardDate datetime null,
  key (TicketCode)
);

-- 退货单：State 待接收(销售提交)/已接收(采购)/司机已收/库管已收/已确认(采购确认)/作废
create table ReturnGoodsTicket (
  TicketCode varchar(50) primary key,
  PsTicketCode varchar(50) not null,
  ClientNo varchar(50) not null,
  ClientName varchar(200) not null default '',
  Area varchar(50) not null default '',
  XsUserID varchar(50) not null default '',
  des varchar(500) not null default '',
  State varchar(10) not null default '待接收',
  TotalMoney decimal(18,2) not null default 0,
  CgUserID varchar(50) not null default '',
  PsUserID varchar(50) not null default '',
  PsPic varchar(2000) not null default '',
  KgUserID varchar(50) not null default '',
  KgPic varchar(2000) not null default '',
  ConUserID varchar(50) not null default '',
  AddDate datetime not null default current_timestamp,
  ConfirmDate datetime null,
  CustomerCode varchar(50) not null default '',
  key (PsTicketCode)
);

-- 退货明细：DetailID 配送明细ID；各环节数量 Quantity销售 CgQuantity采购 PsQuantity司机 KgQuantity库管 ConQuantity确认
create table ReturnGoodsTicketDetail (
  ID int auto_increment primary key,
  TicketCode varchar(50) not null,
  DetailID int not null,
  SignID varchar(50) not null,
  GoodsName varchar(200) not null default '',
  DictContent varchar(50) not null default '',
  Price decimal(18,2) not null default 0,
  Quantity decimal(18,2) not null default 0,
  CgQuantity decimal(18,2) null,
  PsQuantity decimal(18,2) null,
  KgQuantity decimal(18,2) null,
  ConQuantity decimal(18,2) null,
  key (TicketCode),
  key (DetailID)
);

-- 配送明细的可退数量：送达数量减未作废退货（确认后按确认数量）
create view V_CanReturnGoods as
select o.ID as DetailID, o.TicketCode, o.SignID, o.GoodsName, o.DictContent, o.Price, o.TrueQuantity,
       ifnull(sum(case when r.State<>'作废' then ifnull(d.ConQuantity, d.Quantity) end), 0) as ReturnQuantity,
       o.TrueQuantity - ifnull(sum(case when r.State<>'作废' then ifnull(d.ConQuantity, d.Quantity) end), 0) as CanReturnQuantity
from WarehouseOutTicketDetail o
join WarehouseOutTicket t on t.TicketCode = o.TicketCode and t.State = '已送达'
left join ReturnGoodsTicketDetail d on d.DetailID = o.ID
left join ReturnGoodsTicket r on r.TicketCode = d.TicketCode
group by o.ID, o.TicketCode, o.SignID, o.GoodsName, o.DictContent, o.Price, o.TrueQuantity;

-- 超过采购周期未下单的商家：每天每个商家一行
create table ClientPurchasingCycleRecord (
  ID int auto_increment primary key,
  RecordDate date not null,
  ClientNo varchar(50) not null,
  ClientName varchar(200) not null default '',
  Area varchar(50) not null default '',
  XsUserID varchar(50) not null default '',
  PurchasingCycle int not null default 0,
  LastOrderDate datetime null,
  unique key (RecordDate, ClientNo)
);


-- ==== I 首页与统计 ====


-- ==== W 微信与支付 ====

