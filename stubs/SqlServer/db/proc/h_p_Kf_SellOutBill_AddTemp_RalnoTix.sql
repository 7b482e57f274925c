-- params: @HBillID, @HBillNo, @HBillType, @HMaker, @HBarCode, @HWhID, @HSPID, @HRedBlueFlag, @HOWNERID
-- An item barcode scanned into a store sales-out bill: a row on the bill's first sales order entry of the barcode's
-- material. HBack 1 (HRemark): unknown barcode, already in the bill, or no entry of that material; else 0.
with b as (select * from Gy_BarCodeBill where HBarCode = @HBarCode limit 1),
r as (select case when not exists (select 1 from b) then '无效条码！'
    when exists (select 1 from KF_PonderationBillMain_Temp where HInterID = @HBillID and HBillType = @HBillType and HBarCode = @HBarCode) then '存在相同条码，请勿重复扫描！'
    when not exists (select 1 from KF_PonderationBillMain_Temp t join b on t.HMaterID = b.HMaterID where t.HInterID = @HBillID and t.HBillType = @HBillType and t.HSourceInterID <> 0)
      then '条码物料不在源单中！'
    else '' end as HRemark)
select case when HRemark = '' then 0 else 1 end as HBack, HRemark from r;
with b as (select * from Gy_BarCodeBill where HBarCode = @HBarCode limit 1),
e as (select t.* from KF_PonderationBillMain_Temp t join b on t.HMaterID = b.HMaterID where t.HInterID = @HBillID and t.HBillType = @HBillType and t.HSourceInterID <> 0
      order by t.HSourceInterID, t.HSourceEntryID limit 1)
insert into KF_PonderationBillMain_Temp (HInterID, HBillNo, HBillType, HMaker, HMaterID, HAuxPropID, HErpClsID, HQty, HQtyMust, HBarCode, HBatchNo, HMTONo,
  HWhID, HStockPlaceID, HSourceInterID, HSourceEntryID, HSourceBillNo, HSourceBillType, HRedBlueFlag, HPieceQty, HSTOCKORGID, HOWNERID)
select @HBillID, @HBillNo, @HBillType, @HMaker, b.HMaterID, b.HAuxPropID, b.HErpClsID, b.HQty, e.HQtyMust, b.HBarCode, b.HBatchNo, b.HMTONo,
  @HWhID, @HSPID, e.HSourceInterID, e.HSourceEntryID, e.HSourceBillNo, e.HSourceBillType, case when @HRedBlueFlag = 'True' then 1 else 0 end, 1, @HOWNERID, @HOWNERID
from b join e on 1
where not exists (select 1 from KF_PonderationBillMain_Temp where HInterID = @HBillID and HBillType = @HBillType and HBarCode = @HBarCode);
