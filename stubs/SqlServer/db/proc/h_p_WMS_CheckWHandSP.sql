-- params: @HWhID, @HSPID
-- Is the warehouse/stock place pair right? HBack 1 with HRemark when not, else 0.
with c as (select case when not exists (select 1 from Gy_Warehouse where HItemID = @HWhID) then '仓库不存在！'
  when @HSPID = 0 and exists (select 1 from Gy_Warehouse where HItemID = @HWhID and HSPFlag = 1) then '仓位没有选择！'
  when @HSPID <> 0 and not exists (select 1 from Gy_StockPlace where HItemID = @HSPID and HWHID = @HWhID) then '仓位不属于所选仓库！'
  else '' end as HRemark)
select case when HRemark = '' then 0 else 1 end as HBack, HRemark from c;
