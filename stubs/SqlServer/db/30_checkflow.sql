-- Stand-in database (SQLite): the ten-step approval of DBUtility.ClsPub.
-- A flow's steps (HCheckMan empty = anyone may approve that step) and the steps done for each bill.
create table Xt_CheckFlowStep (HCheckFlowID bigint, HStep int, HCheckMan text collate nocase);
create table Xt_BillCheckStep (HCheckFlowID bigint, HBillType text collate nocase, HBillInterID bigint, HStep int,
  HCheckNote text collate nocase, HCheckMan text collate nocase, HCheckDate datetime);
