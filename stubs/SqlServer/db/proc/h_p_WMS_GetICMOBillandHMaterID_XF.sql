-- params: @HBarCode
-- Box shipping: the production order entries (3710) that make the barcode's material, one row each.
select m.HInterID, s.HEntryID, m.HBillNo, s.HMaterID, s.HWhID
from Gy_BarCodeBill b join IF_SourceBillSub s on s.HMaterID = b.HMaterID join IF_SourceBillMain m on m.HInterID = s.HInterID and m.HBillType = '3710'
where b.HBarCode = @HBarCode;
