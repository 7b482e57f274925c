-- params: @HInterID, @HBillNo
-- The entrust-in bill (STK_InStock) for the cloud ERP: its head row, then its entry rows.
select * from CLD_BillHead where HInterID = @HInterID;
select * from CLD_BillEntry where HInterID = @HInterID;
