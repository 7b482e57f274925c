-- A few rows for the example, loaded by its start (the database stand-in starts empty).
delete from Xt_SystemParameter;
insert into Xt_SystemParameter (HKey, HValue) values ('WMS_CampanyName', '示例公司');
delete from Gy_Warehouse;
insert into Gy_Warehouse (HItemID, HNumber, HName, HParentID, HEndFlag) values (1, '01', '仓库', 0, 0), (2, '01.01', '原料仓', 1, 1), (3, '01.02', '成品仓', 1, 1);
delete from Gy_Supplier;
insert into Gy_Supplier (HItemID, HName) values (1, '供应商甲');
delete from IF_SourceBillMain;
insert into IF_SourceBillMain (HInterID, HBillNo, HBillType, HSupID) values (1, 'WW000001', '1103', 1), (2, 'WW000002', '1103', 1);
