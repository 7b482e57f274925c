-- params: @HBillID, @HBillNo, @HBillType, @HMaker, @HBarCode, @HQty, @HWhID, @HSPID, @HRedBlueFlag, @HOWNERID, @HExpressNumber
-- An item barcode scanned into a store sales-return bill: a row for HQty (the barcode's quantity when 0) on the barcode's
-- own source entry. HBack 0 with that source bill's customer and department; 1 (HRemark): unknown barcode or already in the bill.
with b as (select * from Gy_BarCodeBill where HBarCode = @HBarCode limit 1),
r as (select case when not exists (select 1 from b) then '无效条码！'
    when exists (select 1 from KF_PonderationBillMain_Temp where HInterID = @HBillID and HBillType = @HBillType and HBarCode = @HBarCode) then '存在相同条码，请勿重复扫描！'
    else '' end as HRemark)
select case when r.HRemark = '' then 0 else 1 end as HBack, coalesce(b.HSourceBillNo, '') as HSourceBillNo, coalesce(b.HSourceBillType, '') as HSourceBillType,
       coalesce(l.HSupID, 0) as HSupID, coalesce(l.HSupName, '') as HSupName, coalesce(l.HDeptID, 0) as HDeptID, coalesce(l.HDeptName, '') as HDeptName, r.HRemark
from r left join b on 1 left join h_v_IF_SourceBillList l on l.HBillNo = b.HSourceBillNo and l.HBillType = b.HSourceBillType;
insert into KF_PonderationBillMain_Temp (HInterID, HBillNo, HBillType, HMaker, HMaterID, HAuxPropID, HErpClsID, HQty, HBarCode, HBatchNo, HMTONo,
  HWhID, HStockPlaceID, HSourceInterID, HSourceEntryID, HSourceBillNo, HSourceBillType, HRedBlueFlag, HPieceQty, HSTOCKORGID, HOWNERID)
select @HBillID, @HBillNo, @HBillType, @HMaker, HMaterID, HAuxPropID, HErpClsID, case when @HQty > 0 then @HQty else HQty end, HBarCode, HBatchNo, HMTONo,
  @HWhID, @HSPID, HSourceInterID, HSourceEntryID, HSourceBillNo, HSourceBillType, case when @HRedBlueFlag = 'True' then 1 else 0 end, 1, @HOWNERID, @HOWNERID
from Gy_BarCodeBill where HBarCode = @HBarCode
  and not exists (select 1 from KF_PonderationBillMain_Temp where HInterID = @HBillID and HBillType = @HBillType and HBarCode = @HBarCode) limit 1;
