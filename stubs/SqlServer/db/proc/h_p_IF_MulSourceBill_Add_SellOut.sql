-- params: @HBillID, @HBillNo, @HBillType, @HSourceBillNo, @HSourceBillType, @HRedBlueFlag
-- A sales order scanned into a sales-out bill (several orders per bill): T0 its entries; T1 HBack 0 with its customer and
-- department, or 1 (HRemark) when it is unknown or already in the bill; then its entries become source rows of the bill.
select s.HEntryID, s.HMaterID, s.HQty from IF_SourceBillMain m join IF_SourceBillSub s on s.HInterID = m.HInterID
where m.HBillNo = @HSourceBillNo and m.HBillType = @HSourceBillType order by s.HEntryID;
with r as (select l.*, case when l.HInterID is null then '源单不存在！'
    when exists (select 1 from KF_PonderationBillMain_Temp where HInterID = @HBillID and HBillType = @HBillType and HSourceInterID = l.HInterID) then '源单已扫描，请勿重复扫描！'
    else '' end as HRemark
  from (select 1) x left join h_v_IF_SourceBillList l on l.HBillNo = @HSourceBillNo and l.HBillType = @HSourceBillType limit 1)
select case when HRemark = '' then 0 else 1 end as HBack, coalesce(HBillNo, '') as HSourceBillNo, coalesce(HBillType, '') as HSourceBillType,
       coalesce(HSupID, 0) as HSupID, coalesce(HSupName, '') as HSupName, coalesce(HDeptID, 0) as HDeptID, coalesce(HDeptName, '') as HDeptName, HRemark from r;
insert into KF_PonderationBillMain_Temp (HInterID, HBillNo, HBillType, HMaterID, HAuxPropID, HErpClsID, HQtyMust, HBatchNo, HMTONo, HWhID, HStockPlaceID,
  HSourceInterID, HSourceEntryID, HSourceBillNo, HSourceBillType, HRedBlueFlag)
select @HBillID, @HBillNo, @HBillType, s.HMaterID, s.HAuxPropID, s.HErpClsID, s.HQty, s.HBatchNo, s.HMTONo, s.HWhID, s.HSPID,
  m.HInterID, s.HEntryID, m.HBillNo, m.HBillType, case when @HRedBlueFlag = '红字' then 1 else 0 end
from IF_SourceBillMain m join IF_SourceBillSub s on s.HInterID = m.HInterID
where m.HBillNo = @HSourceBillNo and m.HBillType = @HSourceBillType
  and not exists (select 1 from KF_PonderationBillMain_Temp where HInterID = @HBillID and HBillType = @HBillType and HSourceInterID = m.HInterID);
