-- params: @HInterID, @HBillNo, @HSourceType
-- Saves the entrust-in bill (WMS bill type 1210) into K3 WISE (see h_p_K3_SaveICStockBill).
exec h_p_K3_SaveICStockBill @HInterID, @HBillNo, @HSourceType, '委外入库单', '1210'
