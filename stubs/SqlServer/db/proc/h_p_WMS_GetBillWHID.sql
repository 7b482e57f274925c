-- params: @HBillID, @HBillType, @HBarCode, @HWhID, @HSPID
-- The warehouse/stock place a scanned barcode goes to: the chosen one, else the one of the barcode's source entry.
-- HBack 0 = HWHID/HSPID, 1 = none (HRemark).
with w as (select case when @HWhID <> 0 then @HWhID else coalesce(s.HWhID, 0) end as HWHID,
                  case when @HWhID <> 0 then @HSPID else coalesce(s.HSPID, 0) end as HSPID
           from (select 1) x left join Gy_BarCodeBill b on b.HBarCode = @HBarCode
             left join IF_SourceBillSub s on s.HInterID = b.HSourceInterID and s.HEntryID = b.HSourceEntryID limit 1)
select case when HWHID = 0 then 1 else 0 end as HBack, HWHID, HSPID, case when HWHID = 0 then '仓库没有选择！' else '' end as HRemark from w;
