-- params: @HBillID, @HBillNo, @HBillType, @HMaker, @HBarCode, @HWhID, @HSPID, @HRedBlueFlag, @HOWNERID
-- An item barcode whose material is not the sales order's: a row on the bill's first sales order entry all the same
-- (nothing when the barcode is unknown or already in the bill).
with b as (select * from Gy_BarCodeBill where HBarCode = @HBarCode limit 1),
e as (select * from KF_PonderationBillMain_Temp where HInterID = @HBillID and HBillType = @HBillType and HSourceInterID <> 0
      order by HSourceInterID, HSourceEntryID limit 1)
insert into KF_PonderationBillMain_Temp (HInterID, HBillNo, HBillType, HMaker, HMaterID, HAuxPropID, HErpClsID, HQty, HBarCode, HBatchNo, HMTONo,
  HWhID, HStockPlaceID, HSourceInterID, HSourceEntryID, HSourceBillNo, HSourceBillType, HRedBlueFlag, HPieceQty, HSTOCKORGID, HOWNERID)
select @HBillID, @HBillNo, @HBillType, @HMaker, b.HMaterID, b.HAuxPropID, b.HErpClsID, b.HQty, b.HBarCode, b.HBatchNo, b.HMTONo,
  @HWhID, @HSPID, coalesce(e.HSourceInterID, 0), coalesce(e.HSourceEntryID, 0), coalesce(e.HSourceBillNo, ''), coalesce(e.HSourceBillType, ''),
  case when @HRedBlueFlag = 'True' then 1 else 0 end, 1, @HOWNERID, @HOWNERID
from b left join e on 1
where not exists (select 1 from KF_PonderationBillMain_Temp where HInterID = @HBillID and HBillType = @HBillType and HBarCode = @HBarCode);
