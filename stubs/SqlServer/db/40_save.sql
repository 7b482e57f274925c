-- Stand-in database (SQLite): the bill saves to the ERP (BLL ClsKf_…Bill set_Save…), made from the bill's scanned
-- rows (KF_PonderationBillMain_Temp, HBillType = the WMS bill type): 1210 委外入库单 (as the scanning code names it);
-- the stand-in's own codes 1212 委外退库单, 1213 委外退料单, 1214 外购退料单.

-- a bill's scanned rows summed per material / warehouse / stock place / source entry (those with a quantity)
create view h_v_KF_PonderationBill_Sum as
  select HInterID, HBillType, max(HBillNo) as HBillNo, HMaterID, HWhID, HStockPlaceID, HSourceInterID, HSourceEntryID,
         max(HSourceBillNo) as HSourceBillNo, max(HSourceBillType) as HSourceBillType, sum(HQty) as HQty
  from KF_PonderationBillMain_Temp
  group by HInterID, HBillType, HMaterID, HWhID, HStockPlaceID, HSourceInterID, HSourceEntryID having sum(HQty) <> 0;

-- the K3 WISE ERP's stock bills and their entries, as the h_p_Kf_…_K3 procedures write them (HBillType: which kind of bill)
create table K3_ICStockBill (HInterID bigint, HBillNo text collate nocase, HSourceType text collate nocase, HBillType text collate nocase);
create table K3_ICStockBillEntry (HInterID bigint, HBillType text collate nocase, HEntryID int, HMaterID bigint, HQty float,
  HWhID bigint, HSPID bigint, HSourceInterID bigint, HSourceEntryID bigint, HSourceBillNo text collate nocase, HSourceBillType text collate nocase);

-- the bills for the cloud ERP that the h_p_Kf_Get…_CLD procedures return: a head row per bill (supplier and department of
-- its first source bill) and its entry rows, base data by number, named as the BLL reads them. The fields the BLL puts
-- into the JSON unquoted hold JSON values; FStockStatusId and FSetPriceUnitID go in both quoted and unquoted, so they
-- hold null. The BLL's FSTOCKID is FStockId (a DataTable finds a column whatever the case).
create view h_v_Kf_Bill_CLD as
  select t.HInterID, t.HBillType, '0' as FID, t.HBillType as FBillTypeID, t.HBillType as HBillTypeID, t.HBillNo as FBillNo,
    date('now', 'localtime') as FDate, ifnull(s.HNumber, '') as FSupplierId, ifnull(s.HNumber, '') as FSupplyId, ifnull(s.HNumber, '') as FSettleId,
    ifnull(s.HNumber, '') as FChargeId, ifnull(d.HNumber, '') as FMRDeptId, ifnull(d.HNumber, '') as FStockDeptId, ifnull(d.HNumber, '') as FPurchaseDeptId,
    '' as FMRTYPE, '' as FMRMODE, '' as FDESCRIPTION, '' as FACCEPTORID, '' as FStockerGroupId, '' as FStockerId, '' as FMRREASON,
    '' as FAcceptAddress, '' as FPurchaserGroupId, '' as FPurchaserId, '' as FSupplyAddress, '' as FScanPoint, '' as FConfirmerId,
    '' as FConfirmDate, '' as FScanBox, '' as FCDateOffsetUnit, '' as FProviderContactID, '' as FSettleOrgId, '' as FSettleTypeId,
    '' as FPayConditionId, '' as FSettleCurrId, '' as FPriceTimePoint, '' as FPriceListId, '' as FDiscountListId, '' as FLocalCurrId,
    '' as FExchangeTypeId, 'null' as FCDateOffsetValue, 'null' as "FPURMRBFIN FSettleOrgId", 'null' as " FPURMRBFIN",
    'null' as FAcceptorContactID, 'null' as FIsIncludedTax, 'null' as FExchangeRate, 'null' as FISPRICEEXCLUDETAX
  from (select HInterID, HBillType, max(HBillNo) as HBillNo, min(nullif(HSourceInterID, 0)) as HSourceInterID
        from h_v_KF_PonderationBill_Sum group by HInterID, HBillType) t
  left join IF_SourceBillMain b on b.HInterID = t.HSourceInterID
  left join Gy_Supplier s on s.HItemID = b.HSupID left join Gy_Department d on d.HItemID = b.HDeptID;
create view h_v_Kf_BillEntry_CLD as
  select e.HInterID, e.HBillType, ifnull(m.HNumber, '') as FMaterialId, ifnull(m.HName, '') as FMaterialDesc, cast(e.HQty as text) as FRealQty,
    ifnull(w.HNumber, '') as FStockId, e.HSourceBillType as FSRCBILLTYPEID, e.HSourceBillNo as FSRCBILLNO, '' as FInStockEntry_Link_FRuleId,
    cast(e.HSourceInterID as text) as FInStockEntry_Link_FSBillId, cast(e.HSourceEntryID as text) as FInStockEntry_Link_FSId,
    '' as FRowType, '' as FWWInType, '' as FUnitID, '' as FParentMatId, '' as FPriceUnitID, '' as FTaxCombination, '' as FLot,
    '' as FRECEIVESTOCKSTATUS, '' as FORDERNO, '' as FPOORDERNO, '' as FExtAuxUnitId, '' as FRemainInStockUnitId, '' as FBOMId,
    'null' as FStockStatusId, 'null' as FSetPriceUnitID, '0' as FEntryID, 'null' as FPrice, 'null' as FDisPriceQty, 'null' as fpoorderentryid,
    'null' as FMtoNo, 'false' as FGiveAway, 'null' as FNote, 'null' as FProduceDate, 'null' as FExtAuxUnitQty, 'null' as FCheckInComing,
    'null' as FProjectNo, 'null' as FSampleDamageQty, 'null' as FSampleDamageBaseQty, 'null' as FIsReceiveUpdateStock,
    'null' as FInvoicedJoinQty, 'null' as FPriceBaseQty, 'null' as FBILLINGCLOSE, 'null' as FRemainInStockQty, 'null' as FAPNotJoinQty,
    'null' as FRemainInStockBaseQty, 'null' as FBASEUNITQTYOLD, 'null' as FREMAININSTOCKBASEQTYOLD, 'null' as FTaxPrice,
    'null' as FEntryTaxRate, 'null' as FDiscountRate, 'null' as FCostPrice, 'null' as FSupplierLot, 'null' as FExpiryDate,
    'null' as FAuxUnitQty, 'null' as FBASEREPLAYQTY, 'null' as FREPLENISHQTY, 'null' as FKEAPAMTQTY, 'null' as FREQTRACENO,
    'null' as FChargeProjectID, 'null' as FCarryUnitId, 'null' as FCarryQty, 'null' as FCarryBaseQty, 'null' as FPriceListEntry,
    'null' as FRMMUSTQTY, 'null' as FRMREALQTY, 'null' as FIsStock, 'null' as FBeforeDisPriceQty
  from h_v_KF_PonderationBill_Sum e left join Gy_Material m on m.HItemID = e.HMaterID left join Gy_Warehouse w on w.HItemID = e.HWhID;
