-- params: @HInterID, @HBillNo
-- The entrust-out-back bill (SUB_RETURNMTRL) for the cloud ERP, made from its scanned rows
-- (WMS bill type 1213): its head row, then its entry rows (see db/40_save.sql).
select * from h_v_Kf_Bill_CLD where HInterID = @HInterID and HBillType = '1213';
select * from h_v_Kf_BillEntry_CLD where HInterID = @HInterID and HBillType = '1213';
