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
-- 过滤日期（不处理订单的日期）：State 正常/作废
create table FilDateInfo (
  ID int auto_increment primary key,
  FilDate date not null,
  AddUser varchar(50) not null default '',
  AddDate datetime not null default current_timestamp,
  State varchar(10) not null default '正常',
  CancelName varchar(50) not null default ''
);

-- HK核对行
create table HkConfirm (
  ID int auto_increment primary key,
  Area varchar(50) not null default '',
  ClientNo varchar(50) not null default '',
  ClientName varchar(200) not null default '',
  SignID varchar(50) not null default '',
  GoodsCode varchar(50) not null default '',
  GoodsName varchar(200) not null default '',
  DictContent varchar(50) not null default '',
  Quantity decimal(18,2) not null default 0,
  TrueQuantity decimal(18,2) null,
  ConfirmPerson varchar(50) not null default '',
  AddDate datetime not null default current_timestamp
);

-- 打印机连接记录
create table UserConnectPrint (
  ID int auto_increment primary key,
  UserID varchar(50) not null,
  ServiceId varchar(200) not null default '',
  Name varchar(200) not null default '',
  ClientNo varchar(50) not null default '',
  TicketCode varchar(50) not null default '',
  AddDate datetime not null default current_timestamp
);

-- 打印次数统计
create table TiketCodeRankInfo (
  ClientNo varchar(50) primary key,
  ClientName varchar(200) not null default '',
  ClientArea varchar(50) not null default '',
  Num int not null default 0,
  UserID varchar(50) not null default '',
  UserName varchar(50) not null default '',
  UpdateDate datetime not null default current_timestamp on update current_timestamp
);

-- 打印队列：State 未打印/已打印
create table PsPrintOrder (
  ID int auto_increment primary key,
  TicketCode varchar(50) not null unique,
  UserID varchar(50) not null default '',
  State varchar(10) not null default '未打印',
  AddDate datetime not null default current_timestamp
);

-- 核对、装车、装包、打印
alter table WarehouseOutTicket add column PlatNumber varchar(50) not null default '', add column IsPrint varchar(2) not null default '否';
alter table WarehouseOutTicketDetail add column CkPerson varchar(50) not null default '', add column CarQuantity decimal(18,2) null,
  add column ZcQuantity decimal(18,2) null, add column IsPack varchar(2) not null default '否';


-- ==== E 采购 ====


-- ==== H 库房 ====


-- ==== R 应收与退货 ====


-- ==== I 首页与统计 ====


-- ==== W 微信与支付 ====

