-- params: @HCheckFlowID, @HBillType, @HBillInterID, @HUserName
-- Reverses the bill's last done step. sStatus: -2 no flow, -3 nothing done, -1 refused (sMsg), 1 first step undone, 0 a step undone.
with s as (
  select (select count(*) from Xt_CheckFlowStep where HCheckFlowID=@HCheckFlowID) as steps,
         (select count(*) from Xt_BillCheckStep where HCheckFlowID=@HCheckFlowID and HBillType=@HBillType and HBillInterID=@HBillInterID) as done),
n as (
  select steps, done, (select coalesce(HCheckMan,'') from Xt_CheckFlowStep where HCheckFlowID=@HCheckFlowID and HStep=done) as man from s)
select case when steps=0 then -2 when done=0 then -3 when man<>'' and man<>@HUserName then -1 when done=1 then 1 else 0 end as sStatus,
       case when steps>0 and done>0 and man<>'' and man<>@HUserName then '第' || done || '步应由 ' || man || ' 反审核！' else '' end as sMsg
from n;
delete from Xt_BillCheckStep
where HCheckFlowID=@HCheckFlowID and HBillType=@HBillType and HBillInterID=@HBillInterID
  and HStep=(select max(HStep) from Xt_BillCheckStep where HCheckFlowID=@HCheckFlowID and HBillType=@HBillType and HBillInterID=@HBillInterID)
  and exists (select 1 from Xt_CheckFlowStep f where f.HCheckFlowID=@HCheckFlowID and f.HStep=Xt_BillCheckStep.HStep
              and (coalesce(f.HCheckMan,'')='' or f.HCheckMan=@HUserName));
