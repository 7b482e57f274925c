-- params: @HInterID, @HWHID, @HSPID, @HSourceInterID, @HSourceEntryID
-- Issue without scanning: the bill's source row for the entry gets a row of the entry's material barcode (a barcode
-- that is neither unique nor a pallet) for the quantity to issue, HQtyMust 0. HBack 1 = no warehouse, 2 = no such barcode, 0 = added.
select case when @HWHID = 0 then 1
  when not exists (select 1 from KF_PonderationBillMain_Temp t join Gy_BarCodeBill b on b.HMaterID = t.HMaterID and b.HBarCodeType not in ('唯一条码', '托盘条码')
    where t.HInterID = @HInterID and t.HSourceInterID = @HSourceInterID and t.HSourceEntryID = @HSourceEntryID and t.HQtyMust <> 0) then 2
  else 0 end as HBack;
insert into KF_PonderationBillMain_Temp (HInterID, HBillNo, HBillType, HMaker, HMaterID, HAuxPropID, HErpClsID, HQty, HQtyMust, HBarCode, HBatchNo, HMTONo,
  HWhID, HStockPlaceID, HSourceInterID, HSourceEntryID, HSourceBillNo, HSourceBillType, HRedBlueFlag, HPieceQty)
select t.HInterID, t.HBillNo, t.HBillType, t.HMaker, t.HMaterID, t.HAuxPropID, t.HErpClsID, t.HQtyMust, 0, b.HBarCode, b.HBatchNo, b.HMTONo,
  @HWHID, @HSPID, t.HSourceInterID, t.HSourceEntryID, t.HSourceBillNo, t.HSourceBillType, t.HRedBlueFlag, 1
from KF_PonderationBillMain_Temp t join Gy_BarCodeBill b on b.HItemID = (select min(HItemID) from Gy_BarCodeBill
  where HMaterID = t.HMaterID and HBarCodeType not in ('唯一条码', '托盘条码'))
where @HWHID <> 0 and t.HInterID = @HInterID and t.HSourceInterID = @HSourceInterID and t.HSourceEntryID = @HSourceEntryID and t.HQtyMust <> 0 limit 1;
