-- params: @HInterID, @HBillNo, @HSourceType
-- Saves the entrust-out-back bill (WMS bill type 1213) into K3 WISE (see h_p_K3_SaveICStockBill).
exec h_p_K3_SaveICStockBill @HInterID, @HBillNo, @HSourceType, '委外退料单', '1213'
