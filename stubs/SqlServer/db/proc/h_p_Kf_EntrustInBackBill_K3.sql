-- params: @HInterID, @HBillNo, @HSourceType
-- Saves the entrust-in-back bill (WMS bill type 1212) into K3 WISE (see h_p_K3_SaveICStockBill).
exec h_p_K3_SaveICStockBill @HInterID, @HBillNo, @HSourceType, '委外退库单', '1212'
