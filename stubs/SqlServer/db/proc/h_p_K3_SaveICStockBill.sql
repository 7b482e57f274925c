-- params: @HInterID, @HBillNo, @HSourceType, @HBillType, @HWMSBillType
-- Writes a bill into the K3 WISE stock bills (K3_ICStockBill) with an entry (K3_ICStockBillEntry) per material /
-- warehouse / stock place / source entry of its scanned rows (HInterID and the WMS bill type), for the h_p_Kf_…_K3
-- procedures. One row: HBack 0 when written, 1 with the reason in HRemark when the number is empty, the bill has no
-- scanned rows or a bill of that kind already has the number.
with c as (select case when @HBillNo = '' then '单据号为空！'
                       when not exists (select 1 from h_v_KF_PonderationBill_Sum where HInterID = @HInterID and HBillType = @HWMSBillType)
                       then '单据没有扫描记录，不能写入K3！'
                       when exists (select 1 from K3_ICStockBill where HBillType = @HBillType and HBillNo = @HBillNo)
                       then '单据号 ' || @HBillNo || ' 已写入K3！' else '' end as HRemark)
select case when HRemark = '' then 0 else 1 end as HBack, HRemark from c;
insert into K3_ICStockBillEntry (HInterID, HBillType, HEntryID, HMaterID, HQty, HWhID, HSPID, HSourceInterID, HSourceEntryID, HSourceBillNo, HSourceBillType)
select @HInterID, @HBillType, row_number() over (order by HSourceInterID, HSourceEntryID, HMaterID, HWhID, HStockPlaceID),
       HMaterID, HQty, HWhID, HStockPlaceID, HSourceInterID, HSourceEntryID, HSourceBillNo, HSourceBillType
from h_v_KF_PonderationBill_Sum where HInterID = @HInterID and HBillType = @HWMSBillType and @HBillNo <> ''
  and not exists (select 1 from K3_ICStockBill where HBillType = @HBillType and HBillNo = @HBillNo);
insert into K3_ICStockBill (HInterID, HBillNo, HSourceType, HBillType)
select @HInterID, @HBillNo, @HSourceType, @HBillType
where @HBillNo <> '' and exists (select 1 from K3_ICStockBillEntry where HInterID = @HInterID and HBillType = @HBillType)
  and not exists (select 1 from K3_ICStockBill where HBillType = @HBillType and HBillNo = @HBillNo);
