-- params: @HInterID, @HBillNo
-- The entrust-in bill (STK_InStock) for the cloud ERP, made from its scanned rows
-- (WMS bill type 1210): its head row, then its entry rows (see db/40_save.sql).
select * from h_v_Kf_Bill_CLD where HInterID = @HInterID and HBillType = '1210';
select * from h_v_Kf_BillEntry_CLD where HInterID = @HInterID and HBillType = '1210';
