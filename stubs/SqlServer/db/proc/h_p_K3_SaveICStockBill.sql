-- params: @HInterID, @HBillNo, @HSourceType, @HBillType
-- Writes a bill into the K3 WISE stock bills (K3_ICStockBill), for the h_p_Kf_…_K3 procedures. One row: HBack 0 when
-- written, 1 with the reason in HRemark when the number is empty or a bill of that kind already has it.
with c as (select case when @HBillNo = '' then '单据号为空！'
                       when exists (select 1 from K3_ICStockBill where HBillType = @HBillType and HBillNo = @HBillNo)
                       then '单据号 ' || @HBillNo || ' 已写入K3！' else '' end as HRemark)
select case when HRemark = '' then 0 else 1 end as HBack, HRemark from c;
insert into K3_ICStockBill (HInterID, HBillNo, HSourceType, HBillType)
select @HInterID, @HBillNo, @HSourceType, @HBillType
where @HBillNo <> '' and not exists (select 1 from K3_ICStockBill where HBillType = @HBillType and HBillNo = @HBillNo);
