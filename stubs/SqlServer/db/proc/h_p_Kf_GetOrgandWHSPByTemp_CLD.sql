-- params: @HBillID, @HBarCode
-- Owner and warehouse/stock place of a barcode's row in the bill.
select HOWNERID, '' as HOWNERNAME, HWhID, coalesce(HWhName, '') as HWhName, HStockPlaceID as HSPID, coalesce(HSPName, '') as HSPName
from h_v_KF_PonderationBillMain_Temp where HInterID = @HBillID and HBarCode = @HBarCode limit 1;
