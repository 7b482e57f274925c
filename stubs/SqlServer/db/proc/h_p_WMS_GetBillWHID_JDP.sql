-- params: @HBarCode
-- Downgraded goods go to the warehouse named 降等品… (no stock place); no row when there is none.
select HItemID as HWHID, 0 as HSPID from Gy_Warehouse where HName like '降等品%' order by HItemID limit 1;
