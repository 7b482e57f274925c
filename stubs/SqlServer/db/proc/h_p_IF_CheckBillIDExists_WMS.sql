-- params: @HInterID, @HBillNo
-- Is a new WMS bill's id or number taken? The WMS bills live in KF_PonderationBillMain_Temp: 1 when a row there has
-- that HInterID or that (non-empty) HBillNo, otherwise 0.
select case when exists (select 1 from KF_PonderationBillMain_Temp where HInterID = @HInterID or (HBillNo = @HBillNo and HBillNo <> ''))
            then 1 else 0 end as HBack;
