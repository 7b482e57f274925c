-- Stand-in database (SQLite): the tables and views that BLL and DAL read and write, with just the columns they use.
-- No rows: callers and tests add them.

-- barcode scanning rows of the WMS bills (DAL.ClsKF_PonderationBillMain_Temp_Ctl / _View). A row with an empty HBarCode
-- and HQty 0 is a source-bill entry not scanned yet (HQtyMust = quantity to receive/issue); HSCWHID/HSCSPID are the
-- issuing warehouse/stock place; HRelationInterID/HRelationBillNo the change-box bill a row belongs to.
create table KF_PonderationBillMain_Temp (HInterID bigint default 0, HBillNo text collate nocase default '', HBillType text collate nocase default '',
  HMaker text collate nocase default '', HMaterID bigint default 0, HAuxPropID bigint default 0, HErpClsID bigint default 0,
  HQty float default 0, HQtyMust float default 0, HBarCode text collate nocase default '', HBatchNo text collate nocase default '',
  HMTONo text collate nocase default '', HWhID bigint default 0, HStockPlaceID bigint default 0, HSCWHID bigint default 0, HSCSPID bigint default 0,
  HSourceInterID bigint default 0, HSourceEntryID bigint default 0, HSourceBillNo text collate nocase default '', HSourceBillType text collate nocase default '',
  HRedBlueFlag bit default 0, HPieceQty float default 0, HSTOCKORGID bigint default 0, HOWNERID bigint default 0,
  HRelationInterID bigint default 0, HRelationBillNo text collate nocase default '');

-- barcodes. HBarCodeType '唯一条码' (unique), '托盘条码' (pallet), or another kind (e.g. batch); a pallet's child barcodes
-- have HPackBarCode = the pallet's HBarCode. HSourceBillType '3710' = production order.
create table Gy_BarCodeBill (HItemID integer primary key, HBarCode text collate nocase, HBarCodeType text collate nocase,
  HMaterID bigint default 0, HAuxPropID bigint default 0, HErpClsID bigint default 0, HQty float default 0,
  HBatchNo text collate nocase default '', HMTONo text collate nocase default '', HSourceInterID bigint default 0, HSourceEntryID bigint default 0,
  HSourceBillNo text collate nocase default '', HSourceBillType text collate nocase default '', HPackBarCode text collate nocase default '',
  HSTOCKORGID bigint default 0, HOWNERID bigint default 0);

-- barcode prefixes (first 3 characters): BarCodeType '基础资料条码' with HSourceName 仓库/仓位/部门, or '源单条码' with the
-- source bill's name and the WMS bill type (HBillType) it may be scanned into
create table Xt_BarCodeType (HSourceNumber text collate nocase, HBillType text collate nocase, HSourceName text collate nocase, BarCodeType text collate nocase);

-- warehouses (HSPFlag: stock places managed; HParentID/HEndFlag: the category tree of the lookup dialogs), stock places, departments, suppliers
create table Gy_Warehouse (HItemID integer primary key, HNumber text collate nocase, HName text collate nocase, HSPFlag bit not null default 0,
  HParentID int not null default 0, HEndFlag bit not null default 1);
create table Gy_StockPlace (HItemID integer primary key, HNumber text collate nocase, HName text collate nocase, HWHID bigint default 0);
create table Gy_Department (HItemID integer primary key, HNumber text collate nocase, HName text collate nocase);
create table Gy_Supplier (HItemID integer primary key, HNumber text collate nocase, HName text collate nocase);

create view h_v_IF_Warehouse as
  select HItemID, HNumber, HName, HSPFlag as HIsStockMgr from Gy_Warehouse;
create view h_v_IF_StockPlace as
  select p.HItemID, p.HNumber, p.HName, p.HWHID, w.HNumber as HWhNumber, w.HName as HWhName
  from Gy_StockPlace p left join Gy_Warehouse w on w.HItemID = p.HWHID;
create view h_v_IF_Department as
  select HItemID, HNumber, HName from Gy_Department;

-- stock: the balance of each barcode in each warehouse / stock place (HSPID 0 = none)
create table Kf_ICInventory (HBarCode text collate nocase default '', HMaterID bigint default 0, HAuxPropID bigint default 0,
  HBatchNo text collate nocase default '', HMTONo text collate nocase default '', HWHID bigint default 0, HSPID bigint default 0, HQty float default 0);

create view h_v_Kf_ICInventory as
  select i.HBarCode, i.HMaterID, i.HAuxPropID, i.HBatchNo, i.HMTONo, i.HWHID, w.HNumber as HWhNumber, w.HName as HWhName,
         i.HSPID, p.HNumber as HSPNumber, p.HName as HSPName, i.HQty
  from Kf_ICInventory i left join Gy_Warehouse w on w.HItemID = i.HWHID left join Gy_StockPlace p on p.HItemID = i.HSPID;

create view h_v_KF_PonderationBillMain_Temp as
  select t.*, w.HNumber as HWhNumber, w.HName as HWhName, p.HNumber as HSPNumber, p.HName as HSPName
  from KF_PonderationBillMain_Temp t left join Gy_Warehouse w on w.HItemID = t.HWhID left join Gy_StockPlace p on p.HItemID = t.HStockPlaceID;

-- users (DAL.ClsUser; HPassWord = Pub_Class.ClsPub.StrToPsd(password)) and their binding to K/3 users (h_p_K3_User)
create table Xt_User (HItemID integer primary key, HUserName text collate nocase, HPassWord text collate nocase);
create table Xt_User_K3 (HUserName text collate nocase, HK3UserID bigint default 0, HK3UserName text collate nocase);

-- source bills from the ERP, one table for every kind, told apart by HBillType:
--   3710 生产任务单 (production order)        3711 生产投料单 (production BOM issue)
--   1101 采购订单 (purchase order)            1102 采购退料申请单 (purchase return request)
--   1103 委外订单 (subcontract order)         1104 委外退货单 (subcontract return)
--   1105 收料通知单 (receipt notice; HBillSubType 12510 purchase, 12511 subcontract)
--   1106 退料通知单 (return notice)           1107 委外加工入库单 (subcontract receipt)
--   1108 委外出库单 (subcontract issue)       1109 委外投料单 (subcontract BOM issue)
--   1110 委外用料反冲单 (subcontract BOM backflush)
--   1401 销售订单 (sales order)               1402 发货通知单 (delivery notice)
--   1250 换盒单 (change-box bill)
-- Entries: HQty = quantity to receive/issue, HUnitQty = usage per set (BOM issues).
create table IF_SourceBillMain (HInterID integer primary key, HBillNo text collate nocase, HBillType text collate nocase,
  HBillSubType int default 0, HDate datetime, HSupID bigint default 0, HDeptID bigint default 0);
create table IF_SourceBillSub (HInterID bigint, HEntryID bigint, HMaterID bigint default 0, HAuxPropID bigint default 0, HErpClsID bigint default 0,
  HQty float default 0, HUnitQty float default 0, HBatchNo text collate nocase default '', HMTONo text collate nocase default '',
  HWhID bigint default 0, HSPID bigint default 0);

create view h_v_IF_SourceBillList as
  select m.HBillNo as 单据号, m.HInterID, m.HBillNo, m.HBillType, coalesce(m.HBillSubType, 0) as HBillSubType, m.HDate,
         coalesce(m.HSupID, 0) as HSupID, coalesce(s.HName, '') as HSupName, coalesce(m.HDeptID, 0) as HDeptID, coalesce(d.HName, '') as HDeptName
  from IF_SourceBillMain m left join Gy_Supplier s on s.HItemID = m.HSupID left join Gy_Department d on d.HItemID = m.HDeptID;

-- the source-bill lists (DAL.Cls_S_*_Lite.DisSourceBillList)
create view h_v_IF_ICMOBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '3710';
create view h_v_IF_PPBomBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '3711';
create view h_v_IF_POOrderBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '1101';
create view h_v_IF_POOrderBackBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '1102';
create view h_v_IF_WWOrderBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '1103';
create view h_v_IF_WWOrderBackBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '1104';
create view h_v_IF_POStockInBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '1105';
create view h_v_IF_POInStockBackBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '1106';
create view h_v_IF_EntrustInBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '1107';
create view h_v_IF_EntrustOutBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '1108';
create view h_v_IF_WWPPBomBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '1109';
create view h_v_IF_WWPPBomBackBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '1110';
create view h_v_IF_SEOrderBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '1401';
create view h_v_IF_SeOutStockBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '1402';
create view h_v_KF_ChangeBoxBillList_Lite as select * from h_v_IF_SourceBillList where HBillType = '1250';
