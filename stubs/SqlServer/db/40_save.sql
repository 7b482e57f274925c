-- Stand-in database (SQLite): the bill saves to the ERP (001_BLL ClsKf_…Bill set_Save…).

-- the K3 WISE ERP's stock bills, as the h_p_Kf_…_K3 procedures write them (HBillType: which kind of bill)
create table K3_ICStockBill (HInterID bigint, HBillNo text collate nocase, HSourceType text collate nocase, HBillType text collate nocase);

-- the bills for the cloud ERP that the h_p_Kf_Get…_CLD procedures return: one head row and the entry rows of a HInterID,
-- named as the BLL reads them. The second group of each table is put into the JSON unquoted, so it holds JSON literals.
create table CLD_BillHead (HInterID bigint,
  FID text default '', FBillTypeID text default '', HBillTypeID text default '', FBillNo text default '', FDate text default '',
  FMRTYPE text default '', FMRMODE text default '', FMRDeptId text default '', FStockDeptId text default '', FDESCRIPTION text default '',
  FACCEPTORID text default '', FStockerGroupId text default '', FStockerId text default '', FMRREASON text default '',
  FAcceptAddress text default '', FPurchaseDeptId text default '', FPurchaserGroupId text default '', FPurchaserId text default '',
  FSupplierId text default '', FSupplyId text default '', FSupplyAddress text default '', FSettleId text default '', FChargeId text default '',
  FScanPoint text default '', FConfirmerId text default '', FConfirmDate text default '', FScanBox text default '',
  FCDateOffsetUnit text default '', FProviderContactID text default '', FSettleOrgId text default '', FSettleTypeId text default '',
  FPayConditionId text default '', FSettleCurrId text default '', FPriceTimePoint text default '', FPriceListId text default '',
  FDiscountListId text default '', FLocalCurrId text default '', FExchangeTypeId text default '',
  FCDateOffsetValue text default 'null', "FPURMRBFIN FSettleOrgId" text default 'null', " FPURMRBFIN" text default 'null',
  FAcceptorContactID text default 'null', FIsIncludedTax text default 'null', FExchangeRate text default 'null', FISPRICEEXCLUDETAX text default 'null');
create table CLD_BillEntry (HInterID bigint,
  FRowType text default '', FWWInType text default '', FMaterialId text default '', FMaterialDesc text default '', FUnitID text default '',
  FParentMatId text default '', FPriceUnitID text default '', FTaxCombination text default '', FLot text default '', FStockId text default '',
  FSRCBILLTYPEID text default '', FRECEIVESTOCKSTATUS text default '', FSRCBILLNO text default '', FORDERNO text default '',
  FPOORDERNO text default '', FStockStatusId text default '', FExtAuxUnitId text default '', FSetPriceUnitID text default '',
  FRemainInStockUnitId text default '', FBOMId text default '', FInStockEntry_Link_FRuleId text default '',
  FEntryID text default 'null', FRealQty text default 'null', FPrice text default 'null', FDisPriceQty text default 'null',
  fpoorderentryid text default 'null', FMtoNo text default 'null', FGiveAway text default 'null', FNote text default 'null',
  FProduceDate text default 'null', FExtAuxUnitQty text default 'null', FCheckInComing text default 'null', FProjectNo text default 'null',
  FSampleDamageQty text default 'null', FSampleDamageBaseQty text default 'null', FIsReceiveUpdateStock text default 'null',
  FInvoicedJoinQty text default 'null', FPriceBaseQty text default 'null', FBILLINGCLOSE text default 'null',
  FRemainInStockQty text default 'null', FAPNotJoinQty text default 'null', FRemainInStockBaseQty text default 'null',
  FBASEUNITQTYOLD text default 'null', FREMAININSTOCKBASEQTYOLD text default 'null', FTaxPrice text default 'null',
  FEntryTaxRate text default 'null', FDiscountRate text default 'null', FCostPrice text default 'null', FSupplierLot text default 'null',
  FExpiryDate text default 'null', FAuxUnitQty text default 'null', FBASEREPLAYQTY text default 'null', FREPLENISHQTY text default 'null',
  FKEAPAMTQTY text default 'null', FREQTRACENO text default 'null', FChargeProjectID text default 'null', FCarryUnitId text default 'null',
  FCarryQty text default 'null', FCarryBaseQty text default 'null', FPriceListEntry text default 'null', FRMMUSTQTY text default 'null',
  FRMREALQTY text default 'null', FIsStock text default 'null', FBeforeDisPriceQty text default 'null',
  FInStockEntry_Link_FSBillId text default 'null', FInStockEntry_Link_FSId text default 'null');
