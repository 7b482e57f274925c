-- params: @HCheckFlowID, @HBillType, @HBillInterID, @HCheckNote, @HUserName
-- Approves the bill's next step. sStatus: -2 no flow, -3 nothing left, -1 refused (sMsg), 1 last step done, 0 a step done.
with s as (
  select (select count(*) from Xt_CheckFlowStep where HCheckFlowID=@HCheckFlowID) as steps,
         (select count(*) from Xt_BillCheckStep where HCheckFlowID=@HCheckFlowID and HBillType=@HBillType and HBillInterID=@HBillInterID) as done),
n as (
  select steps, done, (select coalesce(HCheckMan,'') from Xt_CheckFlowStep where HCheckFlowID=@HCheckFlowID and HStep=done+1) as man from s)
select case when steps=0 then -2 when done>=steps then -3 when man<>'' and man<>@HUserName then -1 when done+1=steps then 1 else 0 end as sStatus,
       case when steps>0 and done<steps and man<>'' and man<>@HUserName then '第' || (done+1) || '步应由 ' || man || ' 审核！' else '' end as sMsg
from n;
insert into Xt_BillCheckStep (HCheckFlowID, HBillType, HBillInterID, HStep, HCheckNote, HCheckMan, HCheckDate)
select @HCheckFlowID, @HBillType, @HBillInterID, done+1, @HCheckNote, @HUserName, datetime('now','localtime')
from (select (select count(*) from Xt_BillCheckStep where HCheckFlowID=@HCheckFlowID and HBillType=@HBillType and HBillInterID=@HBillInterID) as done) d
where exists (select 1 from Xt_CheckFlowStep where HCheckFlowID=@HCheckFlowID and HStep=done+1
              and (coalesce(HCheckMan,'')='' or HCheckMan=@HUserName));
