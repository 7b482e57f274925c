-- params: @HBillID, @HBillType, @HBarCode
-- An item barcode scanned into a receiving bill: the source bill the barcode was made for (empty when none) with its
-- supplier and department. HBack 0 = known barcode, 1 = unknown (HRemark).
select case when b.HBarCode is null then 1 else 0 end as HBack,
       coalesce(b.HSourceBillType, '') as HSourceBillType, coalesce(b.HSourceBillNo, '') as HSourceBillNo,
       coalesce(l.HSupID, 0) as HSupID, coalesce(l.HSupName, '') as HSupName, coalesce(l.HDeptID, 0) as HDeptID, coalesce(l.HDeptName, '') as HDeptName,
       case when b.HBarCode is null then '无效条码！' else '' end as HRemark
from (select 1) x left join Gy_BarCodeBill b on b.HBarCode = @HBarCode
  left join h_v_IF_SourceBillList l on l.HBillNo = b.HSourceBillNo and l.HBillType = b.HSourceBillType
limit 1;
