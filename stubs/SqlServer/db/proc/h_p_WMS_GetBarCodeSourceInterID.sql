-- params: @HBillID, @HBarCode
-- The source entry of the bill that a scanned barcode belongs to: HBack 0 = the bill's source row with the barcode's
-- material (a pallet: its child barcodes' material; one without a barcode first); 1 = the bill has none, then the
-- barcode's own source entry, with nothing to receive/issue for it in the bill (HQtyMust 0).
with b as (select * from Gy_BarCodeBill where HBarCode = @HBarCode limit 1),
t as (select t.HSourceBillNo, t.HSourceInterID, t.HSourceEntryID, t.HQtyMust from KF_PonderationBillMain_Temp t
      where t.HInterID = @HBillID and t.HSourceInterID <> 0
        and t.HMaterID in (select HMaterID from b union select HMaterID from Gy_BarCodeBill where HPackBarCode = @HBarCode)
      order by case when t.HBarCode = '' then 0 else 1 end, t.HSourceEntryID limit 1)
select 0 as HBack, HSourceBillNo, HSourceInterID, HSourceEntryID, HQtyMust from t
union all
select 1, coalesce(b.HSourceBillNo, ''), coalesce(b.HSourceInterID, 0), coalesce(b.HSourceEntryID, 0), 0
from (select 1) x left join b on 1
where not exists (select 1 from t);
