-- 数据库结构（MariaDB, utf8mb4）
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
  key (GoodsCode)
);

-- 商品的片区价格
create table GoodsPrice (
  SignID varchar(50) not null,
  Area varchar(50) not null,
  Price decimal(18,2) not null default 0,
  primary key (SignID, Area)
);

create table ClientInfo (
  ClientNo varchar(50) primary key,
  ClientName varchar(200) not null,
  Area varchar(50) not null default '',
  CustomerCode varchar(50) not null
);

create table ClientAccountNo (
  AccountNo varchar(50) primary key,
  ClientNo varchar(50) not null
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
