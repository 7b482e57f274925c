-- params: @HInterID, @HBillNo, @HSourceType
-- Saves the PO stock-in-back bill (WMS bill type 1214) into K3 WISE (see h_p_K3_SaveICStockBill).
exec h_p_K3_SaveICStockBill @HInterID, @HBillNo, @HSourceType, '外购退料单', '1214'
