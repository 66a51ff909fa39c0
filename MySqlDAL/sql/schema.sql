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
  PictureNum int not null default 0,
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
  OutQuantity decimal(18,2) not null default 0,
  SignID varchar(50) not null default '',
  GoodsName varchar(200) not null default '',
  Price decimal(18,2) not null default 0,
  Money decimal(18,2) not null default 0,
  key (TicketCode)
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
  PlatNumber varchar(50) not null default '',
  IsPrint varchar(2) not null default '否',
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
  CkPerson varchar(50) not null default '',
  CarQuantity decimal(18,2) null,
  ZcQuantity decimal(18,2) null,
  IsPack varchar(2) not null default '否',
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
  ConfirmPerson varchar(50) not null default '',
  ConfirmDate datetime null,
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

-- ==== 账号与设置 ====
-- 系统参数：ParaType 参数类型，一个类型可有多个值
create table SystemParameter (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  ParaType varchar(50) not null,
  ParaValue varchar(500) not null default '',
  Sort int not null default 0
);

-- 小程序设置
create table XcxInfo (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  XcxName varchar(100) not null default '',
  AppID varchar(100) not null default '',
  AppSecret varchar(100) not null default ''
);

-- 微信设置：每个域名和类型一行
create table WxSetting (
  ID int auto_increment primary key,
  DomainName varchar(200) not null,
  Type varchar(50) not null,
  Token varchar(1000) not null default '',
  OutTime varchar(50) not null default '',
  unique key (DomainName, Type)
);

-- 菜单：Role 员工角色或商家账号类型（主账号/门店账号）
create table SysMenu (
  ID int auto_increment primary key,
  MenuID varchar(50) not null,
  MenuName varchar(100) not null,
  Url varchar(500) not null default '',
  Icon varchar(500) not null default '',
  Role varchar(50) not null,
  Sort int not null default 0
);

-- 手机主页菜单（按角色）与员工的常用菜单
create table MobileMenu (
  MenuID varchar(50) primary key,
  MenuName varchar(100) not null,
  Url varchar(500) not null default '',
  Icon varchar(500) not null default '',
  Role varchar(50) not null,
  Sort int not null default 0
);

create table MobileMenuUserCommon (
  ID int auto_increment primary key,
  UserID varchar(50) not null,
  MenuID varchar(50) not null
);

-- 登录记录
create table UserLoginRecord (
  ID int auto_increment primary key,
  UserID varchar(50) not null,
  Content varchar(1000) not null default '',
  Type varchar(50) not null default '',
  LoginTime datetime not null default current_timestamp
);

-- 常见问题
create table QuestionInfo (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  Question varchar(500) not null,
  Answer varchar(2000) not null default '',
  Sort int not null default 0
);

-- 富文本单页
create table HtmlContent (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  ModuleName varchar(100) not null,
  Sign varchar(100) not null,
  Title varchar(200) not null default '',
  Content text not null
);

-- 账号的微信资料
create table UserWxInfo (
  UserID varchar(50) primary key,
  NickName varchar(100) not null default '',
  AvatarUrl varchar(500) not null default '',
  UpdateDate datetime not null default current_timestamp
);

-- 按消息类型接收推送的员工
create table CompanyWxPushMsgUser (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  Type varchar(50) not null,
  UserID varchar(50) not null
);

-- ==== 商家与门店 ====
-- 商家门头照片
create table ClientPicture (
  ID int auto_increment primary key,
  ClientNo varchar(50) not null,
  Url varchar(500) not null,
  AddUser varchar(50) not null default '',
  AddDate datetime not null default current_timestamp
);

-- 商家入驻申请：CheckState 待审核/已通过/未通过；通过后ClientNo为新商家
create table ClientApply (
  ID int auto_increment primary key,
  openid varchar(100) not null default '',
  unionid varchar(100) not null default '',
  ClientName varchar(200) not null,
  LinkMan varchar(50) not null default '',
  TelNo varchar(50) not null,
  Address varchar(500) not null default '',
  Area varchar(50) not null default '',
  CustomerCode varchar(50) not null,
  CheckState varchar(10) not null default '待审核',
  CheckNote varchar(500) not null default '',
  CheckUser varchar(50) not null default '',
  CheckDate datetime null,
  ClientNo varchar(50) not null default '',
  AddDate datetime not null default current_timestamp
);

-- 商家废弃申请：State 未处理/同意/不同意
create table ClientFqApply (
  ID int auto_increment primary key,
  ClientNo varchar(50) not null,
  ClientName varchar(200) not null default '',
  Reason varchar(500) not null default '',
  UserID varchar(50) not null default '',
  State varchar(10) not null default '未处理',
  HandUserID varchar(50) not null default '',
  HandNote varchar(500) not null default '',
  HandDate datetime null,
  CustomerCode varchar(50) not null,
  AddDate datetime not null default current_timestamp
);

-- ==== 商品 ====
-- 商品图片：IsCover 是/否，每个商品编码只一张封面
create table GoodsPicture (
  ID int auto_increment primary key,
  GoodsCode varchar(50) not null,
  GoodsName varchar(200) not null default '',
  PicUrl varchar(500) not null,
  IsCover varchar(2) not null default '否',
  Sort int not null default 0,
  AddUser varchar(50) not null default '',
  AddDate datetime not null default current_timestamp,
  key (GoodsCode)
);

-- 商家账号的搜索词：每个词一行，ID大的较新
create table SearchHistory (
  ID int auto_increment primary key,
  AccountNo varchar(50) not null,
  KeyWord varchar(100) not null,
  AddDate datetime not null default current_timestamp,
  key (AccountNo)
);

-- 字典：DictType 产地/规格…
create table GoodsDict (
  ID int auto_increment primary key,
  DictType varchar(50) not null,
  DictContent varchar(100) not null,
  Sort int not null default 0
);

-- 滞销商品下架记录：State 预下架/已下架
create table GoodsBanRecord (
  ID int auto_increment primary key,
  SignID varchar(50) not null,
  GoodsCode varchar(50) not null,
  GoodsName varchar(200) not null default '',
  DictContent varchar(50) not null default '',
  State varchar(10) not null default '预下架',
  AddUserID varchar(50) not null default '',
  AddUser varchar(50) not null default '',
  AddDate datetime not null default current_timestamp,
  HandUser varchar(50) not null default '',
  HandDate datetime null
);

-- ==== 订单 ====
-- 商家余额流水：Money 正为充值/退回，负为订单抵用
create table ClientCapital (
  ID int auto_increment primary key,
  ClientNo varchar(50) not null,
  TicketCode varchar(50) not null default '',
  Money decimal(18,2) not null,
  Note varchar(200) not null default '',
  AddDate datetime not null default current_timestamp,
  key (ClientNo)
);

-- 优惠券种类：满MinOrderMoney减CouponMoney
create table CouponAnnounce (
  CouponID varchar(50) primary key,
  CouponName varchar(100) not null,
  CouponMoney decimal(18,2) not null,
  MinOrderMoney decimal(18,2) not null default 0,
  BeginDate date not null,
  EndDate date not null,
  CustomerCode varchar(50) not null default ''
);

-- 优惠券发放：UseState 未使用/已使用/作废；TicketCode 使用的订单
create table CouponAnnounceGrant (
  ID int auto_increment primary key,
  CouponID varchar(50) not null,
  ClientNo varchar(50) not null,
  UserID varchar(50) not null default '',
  TrueName varchar(50) not null default '',
  GrantDate datetime not null default current_timestamp,
  UseState varchar(10) not null default '未使用',
  TicketCode varchar(50) not null default '',
  UseDate datetime null,
  FqUserID varchar(50) not null default '',
  Note varchar(500) not null default '',
  key (ClientNo)
);

-- 配送费规则：片区内订单金额[BeginMoney,EndMoney)的配送费
create table ServiceStandardInf (
  ID int auto_increment primary key,
  Area varchar(50) not null,
  BeginMoney decimal(18,2) not null,
  EndMoney decimal(18,2) not null,
  Fee decimal(18,2) not null
);

-- 购物车：每个账号每个规格一行
create table ClientPurchaseCarTable (
  AccountNo varchar(50) not null,
  SignID varchar(50) not null,
  Quantity decimal(18,2) not null,
  AddDate datetime not null default current_timestamp,
  primary key (AccountNo, SignID)
);

-- 商家自记的采购金额
create table ClientMoneyRecord (
  ID int auto_increment primary key,
  AccountNo varchar(50) not null,
  TicketCodeDate date not null,
  CustomerName varchar(200) not null,
  allMoney decimal(18,2) not null,
  AddDate datetime not null default current_timestamp
);

-- ==== 订单处理与配送 ====
-- 过滤日期（不处理订单的日期）：State 正常/作废
create table FilDateInfo (
  ID int auto_increment primary key,
  FilDate date not null,
  AddUser varchar(50) not null default '',
  AddDate datetime not null default current_timestamp,
  State varchar(10) not null default '正常',
  CancelName varchar(50) not null default ''
);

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

create table UserConnectPrint (
  ID int auto_increment primary key,
  UserID varchar(50) not null,
  ServiceId varchar(200) not null default '',
  Name varchar(200) not null default '',
  ClientNo varchar(50) not null default '',
  TicketCode varchar(50) not null default '',
  AddDate datetime not null default current_timestamp
);

create table TiketCodeRankInfo (
  ClientNo varchar(50) primary key,
  ClientName varchar(200) not null default '',
  ClientArea varchar(50) not null default '',
  Num int not null default 0,
  UserID varchar(50) not null default '',
  UserName varchar(50) not null default ''
);

-- 打印队列：State 未打印/已打印
create table PsPrintOrder (
  ID int auto_increment primary key,
  TicketCode varchar(50) not null unique,
  UserID varchar(50) not null default '',
  State varchar(10) not null default '未打印',
  AddDate datetime not null default current_timestamp
);

-- ==== 采购 ====
create table Supplier (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  SupplierCode varchar(50) not null,
  SupplierName varchar(200) not null,
  Contacts varchar(50) not null default '',
  TelNo varchar(50) not null default '',
  AddUser varchar(50) not null default '',
  AddDate datetime not null default current_timestamp,
  unique key (CustomerCode, SupplierCode)
);

-- 供应商提货地址
create table SupplierAddress (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  SupplierCode varchar(50) not null,
  GoodsAddress varchar(500) not null
);

-- 采购申请单：State 未处理/已处理/作废
create table PurchaseApply (
  TicketCode varchar(50) primary key,
  ApplyUserID varchar(50) not null default '',
  ApplyUserName varchar(50) not null default '',
  Note varchar(500) not null default '',
  State varchar(10) not null default '未处理',
  AddDate datetime not null default current_timestamp,
  CancelUserID varchar(50) not null default '',
  CustomerCode varchar(50) not null default ''
);

create table PurchaseApplyDetail (
  ID int auto_increment primary key,
  TicketCode varchar(50) not null,
  SignID varchar(50) not null,
  GoodsCode varchar(50) not null,
  GoodsName varchar(200) not null default '',
  DictContent varchar(50) not null default '',
  Quantity decimal(18,2) not null default 0,
  Note varchar(500) not null default '',
  key (TicketCode)
);

-- 配送线路及其片区
create table DeliveryLine (
  ID int auto_increment primary key,
  LineName varchar(100) not null,
  CustomerCode varchar(50) not null
);

create table DeliveryLineArea (
  ID int auto_increment primary key,
  LineID int not null,
  Area varchar(50) not null
);

-- ==== 库房 ====
-- 入库单：State 未审核/已审核/作废；SourceTicketCode 生成它的采购单
create table WarehouseInTrueTicket (
  TicketCode varchar(50) primary key,
  TicketType varchar(20) not null default '手工入库',
  SourceTicketCode varchar(50) not null default '',
  TotalMoney decimal(18,2) not null default 0,
  State varchar(10) not null default '未审核',
  Note varchar(500) not null default '',
  AddUser varchar(50) not null default '',
  AddUserName varchar(50) not null default '',
  AddDate datetime not null default current_timestamp,
  AuditUser varchar(50) not null default '',
  AuditDate datetime null,
  CustomerCode varchar(50) not null default '',
  key (SourceTicketCode)
);

create table WarehouseInTrueTicketDetail (
  ID int auto_increment primary key,
  TicketCode varchar(50) not null,
  SignID varchar(50) not null,
  GoodsCode varchar(50) not null,
  GoodsName varchar(200) not null default '',
  DictContent varchar(50) not null default '',
  InQuantity decimal(18,2) not null default 0,
  Price decimal(18,2) not null default 0,
  Money decimal(18,2) not null default 0,
  key (TicketCode)
);

-- 出库单：同入库单，另有商家；SourceTicketCode 生成它的配送单
create table WarehouseOutTrueTicket (
  TicketCode varchar(50) primary key,
  TicketType varchar(20) not null default '手工出库',
  SourceTicketCode varchar(50) not null default '',
  ClientNo varchar(50) not null default '',
  ClientName varchar(200) not null default '',
  TotalMoney decimal(18,2) not null default 0,
  State varchar(10) not null default '未审核',
  Note varchar(500) not null default '',
  AddUser varchar(50) not null default '',
  AddUserName varchar(50) not null default '',
  AddDate datetime not null default current_timestamp,
  AuditUser varchar(50) not null default '',
  AuditDate datetime null,
  CustomerCode varchar(50) not null default '',
  key (SourceTicketCode)
);

-- 库位；商品库位 GoodsID 即商品规格 SignID
create table StoreHouseLocation (
  ID int auto_increment primary key,
  StoreHouseName varchar(100) not null default '',
  LocationName varchar(100) not null,
  CustomerCode varchar(50) not null default ''
);

create table GoodsLocation (
  ID int auto_increment primary key,
  GoodsID varchar(50) not null,
  StoreHouseLocationID int not null,
  AddUser varchar(50) not null default '',
  AddDate datetime not null default current_timestamp,
  unique key (GoodsID, StoreHouseLocationID)
);

-- 盘点单：State 盘点中/已复核；明细 FirstNum 初盘数量，ReviewNum 复盘数量
create table StockTaking (
  TicketCode varchar(50) primary key,
  State varchar(10) not null default '盘点中',
  AddUser varchar(50) not null default '',
  AddDate datetime not null default current_timestamp,
  ReviewUser varchar(50) not null default '',
  ReviewDate datetime null,
  CustomerCode varchar(50) not null default ''
);

create table StockTakingDetail (
  ID int auto_increment primary key,
  TicketCode varchar(50) not null,
  SignID varchar(50) not null,
  FirstNum decimal(18,2) null,
  FirstUser varchar(50) not null default '',
  ReviewNum decimal(18,2) null,
  ReviewUser varchar(50) not null default '',
  key (TicketCode)
);

-- 商家寄存货物：OrderType 存货/取货；State 正常/作废
create table ClientStockTicket (
  SysTicketCode varchar(50) primary key,
  OrderType varchar(10) not null,
  ClientNo varchar(50) not null,
  ClientName varchar(200) not null default '',
  State varchar(10) not null default '正常',
  Note varchar(500) not null default '',
  AddUser varchar(50) not null default '',
  AddDate datetime not null default current_timestamp,
  key (ClientNo)
);

create table ClientStockTicketDetail (
  ID int auto_increment primary key,
  SysTicketCode varchar(50) not null,
  SignID varchar(50) not null,
  GoodsCode varchar(50) not null,
  GoodsName varchar(200) not null default '',
  DictContent varchar(50) not null default '',
  Quantity decimal(18,2) not null default 0,
  key (SysTicketCode)
);

-- ==== 应收与退货 ====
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
       ifnull(sum(ifnull(d.ConQuantity, d.Quantity)), 0) as ReturnQuantity,
       o.TrueQuantity - ifnull(sum(ifnull(d.ConQuantity, d.Quantity)), 0) as CanReturnQuantity
from WarehouseOutTicketDetail o
join WarehouseOutTicket t on t.TicketCode = o.TicketCode and t.State = '已送达'
left join (ReturnGoodsTicketDetail d join ReturnGoodsTicket r on r.TicketCode = d.TicketCode and r.State <> '作废') on d.DetailID = o.ID
group by o.ID;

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

-- ==== 首页与统计 ====
-- 首页轮播图、公告及阅读登记
create table PhoneHomeBanner (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  ImgUrl varchar(500) not null default '',
  LinkUrl varchar(500) not null default '',
  Sort int not null default 0
);

create table PhomeMainEditHtml (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  Title varchar(200) not null default '',
  Content text not null,
  IsEnable varchar(2) not null default '是',
  AddDate datetime not null default current_timestamp
);

create table PhomeMainEditHtmlReadlyTable (
  ID int auto_increment primary key,
  MainEditID int not null,
  Userid varchar(50) not null,
  ReadDate datetime not null default current_timestamp,
  unique key (MainEditID, Userid)
);

create table PhoneHomeActivity (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  ActivityTheme varchar(100) not null,
  SignID varchar(50) not null,
  Sort int not null default 0
);

-- 商家端首页模板
create table PhomeModule (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  ModuleNo varchar(50) not null,
  ModuleJson text not null
);

-- 销售拜访：Type 拜访/回访
create table ClientVisit (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  ClientNo varchar(50) not null,
  ClientName varchar(200) not null default '',
  Type varchar(20) not null default '拜访',
  UserID varchar(50) not null,
  TrueName varchar(50) not null default '',
  Content varchar(2000) not null default '',
  Address varchar(500) not null default '',
  PicUrl varchar(1000) not null default '',
  VisitDate datetime not null default current_timestamp
);

-- 意见建议
create table UserLikeTable (
  ID int auto_increment primary key,
  UserType varchar(20) not null,
  Userid varchar(50) not null,
  UseridName varchar(50) not null default '',
  LikeType varchar(50) not null,
  UserLike varchar(2000) not null default '',
  UpdateDate datetime not null default current_timestamp,
  unique key (UserType, Userid, LikeType)
);

-- 商家新品需求：State 未处理/已处理；员工的意见在明细
create table ClientNewGoodsApply (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  ClientNo varchar(50) not null,
  ClientName varchar(200) not null default '',
  Userid varchar(50) not null default '',
  Type varchar(50) not null default '',
  GoodsName varchar(200) not null default '',
  Content varchar(2000) not null default '',
  PicUrl varchar(1000) not null default '',
  State varchar(10) not null default '未处理',
  AddDate datetime not null default current_timestamp
);

create table ClientNewGoodsApplyDetail (
  ID int auto_increment primary key,
  ApplyID int not null,
  UserID varchar(50) not null,
  Content varchar(2000) not null default '',
  AddDate datetime not null default current_timestamp
);

-- 市场价格
create table GoodsCompetitor (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  GoodsCode varchar(50) not null,
  GoodsName varchar(200) not null default '',
  Competitor varchar(200) not null default '',
  Price decimal(18,2) not null default 0,
  UserID varchar(50) not null default '',
  AddDate datetime not null default current_timestamp
);

-- 员工提交的新品：State 待审核/已通过/未通过
create table NewGoodsApply (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  Userid varchar(50) not null,
  GoodsName varchar(200) not null,
  DictContent varchar(50) not null default '',
  Price decimal(18,2) not null default 0,
  Des varchar(2000) not null default '',
  State varchar(10) not null default '待审核',
  AddDate datetime not null default current_timestamp
);

create table NewGoodsApplyPicture (
  ID int auto_increment primary key,
  ApplyID int not null,
  PicUrl varchar(500) not null
);

-- ==== 微信与支付 ====
-- 公司的消息模板
create table WxMould (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  MouldName varchar(50) not null,
  MouldID varchar(100) not null
);

-- 消息推送记录
create table WxMsgPush (
  ID int auto_increment primary key,
  CustomerCode varchar(50) not null,
  openid varchar(100) not null default '',
  MouldName varchar(50) not null default '',
  Content varchar(2000) not null default '',
  Result varchar(200) not null default '',
  AddDate datetime not null default current_timestamp
);

