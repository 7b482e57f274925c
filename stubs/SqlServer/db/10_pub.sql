-- Stand-in database (SQLite) for the host ERP's SQL Server: the tables that Pub_Class, SQLHelper,
-- Pub_Control and DBUtility read and write, with just the columns they use. No rows: callers and tests add them.

-- system parameters (ClsXt_SystemParameter)
create table Xt_SystemParameter (HItemID integer primary key, HKey text collate nocase, HValue text collate nocase);

-- counters for new bill ids and bill numbers (ClsPub.CreateBillID / CreateBillCode_Prod)
create table Xt_BillID (HBillType text collate nocase primary key, HMaxID bigint not null default 0, HMaxNo bigint not null default 0);

-- module rights (ClsPub.Security_Log)
create table Xt_UserRight (HUserName text collate nocase, HModRightName text collate nocase);

-- account sets, in the master database (ClsCNmaster.GetDataBase)
create table HDSystem_DataBases (Number text collate nocase, DataBasesName text collate nocase, K3Erp text collate nocase);

-- approval items (DBUtility.ClsXt_CheckItemHlp)
create table Xt_CheckItem (HItemID integer primary key, HNumber text collate nocase, HName text collate nocase, HRemark text collate nocase, HStopflag bit not null default 0);

-- filter schemes (Clsxt_ICSchemeMain) and query conditions (frm_S / frm_G_BillQueryCondition_Base)
create table xt_ICSchemeMain (HInterID bigint, HBillType text collate nocase, HName text collate nocase, HUserCode text collate nocase, HBillName text collate nocase, HStopflag bit not null default 0);
create table xt_ICSchemeSub (HEntryID integer primary key, HInterID bigint, HKey text collate nocase, HValue text collate nocase);
create table Xt_grdCondition (HInterID bigint, HUserID text collate nocase, HBillName text collate nocase, HRow int,
  HIDCol text collate nocase, HBracketLCol text collate nocase, HFieldNameCol text collate nocase, HControlCol text collate nocase,
  HConditionCol text collate nocase, HBracketRCol text collate nocase, HRelationCol text collate nocase);
create table Xt_grdField (HInterID bigint);

-- a plain lookup table with a category tree for the lookup dialogs (frmHlpInfo_View, frmHlpInfoForBig)
create table Gy_Material (HItemID integer primary key, HNumber text collate nocase, HName text collate nocase, HModel text collate nocase,
  HParentID int not null default 0, HEndFlag bit not null default 1);
