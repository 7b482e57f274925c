/*
 * Drives the barcode-scanning business class against seeded data. Each test calls Seed with its
 * own base k (6100, 6200, …), so ids k+1… and barcodes ending in k keep tests apart in one shared
 * database. Tests call scanning, saving, deleting and query methods and compare
 * KF_PonderationBillMain_Temp rows rendered by List. Scan and ScanStore wrap the two long scanning
 * signatures and return source number, type, supplier, department and barcode type through the
 * instance's ref fields. Param swaps system parameters and returns the old value so finally blocks
 * can restore it, and Rows reads rows in a fixed order so List output is stable.
 */
using System;
using System.Data;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Barcode scanning into a bill's rows (BLL.ClsKF_PonderationBillMain_Temp) against the database stand-in.
    /// Each test has its own ids: warehouses, materials and bills k+1…, barcodes ending in k.
    /// </summary>
    public class ScanTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this object and the fields below start
        /// fresh in every test.
        /// </summary>
        private readonly BLL.ClsKF_PonderationBillMain_Temp oBill = new BLL.ClsKF_PonderationBillMain_Temp();
        private string sErr = "";

        /// <summary>
        /// Filled through ref by the scanning calls and kept as fields so a test can read them
        /// after Scan or ScanStore returns.
        /// </summary>
        private string sSrcNo = "", sSrcType = "", sSupName = "", sDeptName = "", sBarType = "";
        private long lSupID, lDeptID;

        /// <summary>
        /// Bill number is WIN plus the bill id. With bSourceFlag the source number is O plus lBill
        /// rounded down to the hundred, e.g. 6101 gives O6100, with type 1101; without it both are
        /// empty and the tests expect the source to come back from the barcode.
        /// </summary>
        private bool Scan(string sBarCode, long lBill, string sType, long lWh, bool bSourceFlag)
        {
            return oBill.set_SavePonderationBillMain_Temp_BarCode(sBarCode, lBill, sType, "WIN" + lBill, "张三", lWh, 0, 0, false, bSourceFlag, bSourceFlag ? "O" + (lBill - lBill % 100) : "",
                bSourceFlag ? "1101" : "", 0, ref sSrcNo, ref sSrcType, ref lSupID, ref sSupName, ref lDeptID, ref sDeptName, ref sErr);
        }

        /// <summary>
        /// Store-sales variant: bill number XS plus id and warehouse fixed at 6101, with bRed
        /// passed through. With bSourceFlag the source is SO6100 of type 1401, so it fits only the
        /// data of Seed(6100). It also returns the barcode type in sBarType.
        /// </summary>
        private bool ScanStore(string sBarCode, long lBill, string sType, bool bRed, bool bSourceFlag)
        {
            return oBill.set_SavePonderationBillMain_Temp_RalnoTix(sBarCode, lBill, sType, "XS" + lBill, "张三", 6101, 0, 0, bRed, bSourceFlag, bSourceFlag ? "SO6100" : "",
                bSourceFlag ? "1401" : "", 0, "", ref sSrcNo, ref sSrcType, ref lSupID, ref sSupName, ref lDeptID, ref sDeptName, ref sBarType, ref sErr);
        }

        [Fact]
        public void ScanBarcodes_AddRowsWithTheirSource()
        {
            Seed(6100);
            // Both parameters are overridden here and restored in finally, because other tests
            // share the database.
            string sOneKey = Param("WMS_OneKeyMode", "N"), sMul = Param("Kf_SellOutBill_MulSourceBill", "Y");
            try
            {
                // item barcode into a purchase receipt: the purchase order's entries come along, the barcode fills its entry
                Assert.True(Scan("B6100A", 6101, "1201", 6101, false), sErr);
                // BA was scanned with no source given, yet source number, type, supplier and
                // department come back from the barcode's purchase order.
                Assert.Equal("O6100|1101|供应商6100|仓储部6100", sSrcNo + "|" + sSrcType + "|" + sSupName + "|" + sDeptName);
                // Both order entries appear. Entry 1 holds BA with 5 of 10 due, and entry 2 is an
                // unscanned row with 0 of 5, whose empty barcode renders as a leading space.
                Assert.Equal("B6100A 6101 1 5 10| 6101 2 0 5", List(Rows(6101, ""), "HBarCode", "HSourceInterID", "HSourceEntryID", "HQty", "HQtyMust"));
                Assert.False(Scan("B6100A", 6101, "1201", 6101, true));
                Assert.Contains("存在相同条码，请勿重复扫描！", sErr);
                // P6100 has material 0 and holds BC and BD, which are both expected under entry 1.
                Assert.True(Scan("P6100", 6101, "1201", 6101, true), sErr);   // a pallet: its children's material is on the bill
                Assert.Equal(2, Rows(6101, "and HBarCode in ('B6100C','B6100D') and HSourceEntryID=1").Rows.Count);
                // X6100 was never seeded as a barcode.
                Assert.False(Scan("X6100", 6101, "1201", 6101, true));
                Assert.Equal("无效条码", sErr);

                // The Fast variant on a new bill 6102 with no source puts BB on entry 2 with its
                // barcode quantity 5.
                Assert.True(oBill.set_SavePonderationBillMain_Temp_BarCode_Fast("B6100B", 6102, "1201", "WIN6102", "张三", 6101, 0, 0, false, false, "", "", 0,
                    ref sSrcNo, ref sSrcType, ref lSupID, ref sSupName, ref lDeptID, ref sDeptName, ref sErr), sErr);
                Assert.Equal("2 B6100B 5", List(Rows(6102, "and HSourceEntryID=2"), "HSourceEntryID", "HBarCode", "HQty"));
                // Issue bill 6103 is scanned with warehouse 0, and the row is expected in
                // warehouse 6101, where BA's seeded stock lies.
                Assert.True(oBill.set_SavePonderationBillMain_Temp_BarCode_OutFast("B6100A", 6103, "1204", "LL6103", "张三", 0, 0, 0, false, false, "", "", 0, ref sErr), sErr);
                Assert.Equal("B6100A 6101 5", List(Rows(6103, ""), "HBarCode", "HWhID", "HQty"));

                // production receipt of several production orders: the row and its warehouse; box shipping adds "-XF"; downgraded goods
                Model.ClsKf_ICStockBill_WMS oRet = oBill.get_CheckTypeByBarCode_MulSource("M6100A", 6104, "1202", "CP6104", "张三", 0, 0, 0, false, "3710", 0, false, false, ref sErr);
                Assert.True(oRet != null, sErr);
                Assert.Equal("6102 成品仓6100", oRet.HWhID + " " + oRet.HWhName);
                // Passing true in the box-shipping position stores MB with -XF appended to its
                // barcode.
                Assert.NotNull(oBill.get_CheckTypeByBarCode_MulSource("M6100B", 6104, "1202", "CP6104", "张三", 0, 0, 0, false, "3710", 0, true, false, ref sErr));
                Assert.Equal("M6100A 6102|M6100B-XF 6102", List(Rows(6104, ""), "HBarCode", "HWhID"));
                // Added here rather than in Seed, so the downgraded-goods call has a warehouse
                // numbered W28003 to return, with id 6103.
                TestEnv.Exec("insert into Gy_Warehouse (HItemID,HNumber,HName,HSPFlag) values (6103,'W28003','降等品仓6100',0)");
                // The last flag set to true returns the warehouse just inserted instead of the
                // entry's warehouse 6102.
                oRet = oBill.get_CheckTypeByBarCode_MulSource("M6100B", 6104, "1202", "CP6104", "张三", 0, 0, 0, false, "3710", 0, false, true, ref sErr);
                Assert.Equal("6103 降等品仓6100", oRet.HWhID + " " + oRet.HWhName);

                // store sales: the sales order, then an item of it, one of another material; a sales return
                Assert.True(ScanStore("SO6100", 6105, "1205", false, false), sErr);
                Assert.Equal("源单条码 SO6100 供应商6100", sBarType + " " + sSrcNo + " " + sSupName);
                Assert.True(ScanStore("B6100C", 6105, "1205", false, true), sErr);
                Assert.False(ScanStore("B6100C", 6105, "1205", false, true));
                Assert.Equal("存在相同条码，请勿重复扫描！", sErr);
                // BB (material 6102) is not on SO6100, which lists only material 6101, so it goes
                // through the different-material path and still joins the order's rows.
                Assert.True(oBill.set_SavePonderationBillMain_Temp_DifferentMater_RalnoTix("B6100B", 6105, "1205", "XS6105", "张三", 6101, 0, false, 0, ref sErr), sErr);
                // Source 6103 is SO6100: its unscanned entry row sorts first, followed by BB and
                // BC.
                Assert.Equal("|B6100B|B6100C", List(Rows(6105, "and HSourceInterID=6103"), "HBarCode"));
                // A red sales return (type 1247) scanned without a source takes BD's own quantity
                // 2 and its source bill number O6100.
                Assert.True(ScanStore("B6100D", 6106, "1247", true, false), sErr);
                Assert.Equal("B6100D 2 O6100", List(Rows(6106, ""), "HBarCode", "HQty", "HSourceBillNo"));

                // one-key mode: warehouse, stock place, department and source-bill barcodes by their prefix
                Param("WMS_OneKeyMode", "Y");
                // Registers prefixes W61, S61, D61 and O61 as base-data and source-bill barcode
                // types. Example: W616102 is W61 followed by 6102, and the call returns warehouse
                // 6102 with HSPFlag True, seeded as 1.
                TestEnv.Exec("insert into Xt_BarCodeType values ('W61','','仓库','基础资料条码'),('S61','','仓位','基础资料条码'),('D61','','部门','基础资料条码'),('O61','1201','采购订单','源单条码')");
                oRet = oBill.get_CheckTypeByBarCode("W616102", 6107, "1201", "WIN6107", "张三", 0, 0, 0, false, false, "", "", 0, ref sErr);
                Assert.Equal("仓库条码 6102 成品仓6100 True", oRet.HBarType + " " + oRet.HWhID + " " + oRet.HWhName + " " + oRet.HSPFlag);
                // S616101 resolves to stock place 6101 together with the warehouse it belongs to,
                // 6102.
                oRet = oBill.get_CheckTypeByBarCode_Out("S616101", 6107, "1204", "LL6107", "张三", 0, 0, 0, false, false, "", "", 0, ref sErr);
                Assert.Equal("仓位条码 6101 货架6100 6102 成品仓6100", oRet.HBarType + " " + oRet.HSPID + " " + oRet.HSPName + " " + oRet.HWhID + " " + oRet.HWhName);
                oRet = oBill.get_CheckTypeByBarCode_All("D616101", 6107, "1201", "WIN6107", "张三", 0, 0, 0, false, false, "", "", 0, "", ref sErr);
                Assert.Equal("部门条码 6101 仓储部6100", oRet.HBarType + " " + oRet.HDeptID + " " + oRet.HDeptName);
                // The multi-source lookup recognizes warehouse barcodes too.
                Assert.Equal("仓库条码", oBill.get_CheckTypeByBarCode_MulSource("W616101", 6107, "1202", "CP6107", "张三", 0, 0, 0, false, "3710", 0, false, false, ref sErr).HBarType);
                // The order number as a barcode resolves to its supplier and adds both entries of
                // source 6101 to bill 6107.
                oRet = oBill.get_CheckTypeByBarCode("O6100", 6107, "1201", "WIN6107", "张三", 0, 0, 0, false, false, "", "", 0, ref sErr);
                Assert.Equal("源单条码 O6100 1101 供应商6100", oRet.HBarType + " " + oRet.HSourceBillNo + " " + oRet.HSourceBillType + " " + oRet.HSupName);
                Assert.Equal(2, Rows(6107, "and HSourceInterID=6101").Rows.Count);
                // The prefix matches, but 9999 is no seeded warehouse, so the result is null with
                // a message.
                Assert.Null(oBill.get_CheckTypeByBarCode("W619999", 6107, "1201", "WIN6107", "张三", 0, 0, 0, false, false, "", "", 0, ref sErr));
                Assert.Equal("无效仓库条码！", sErr);
            }
            finally
            {
                // A null old value makes Param delete the key, leaving the database as it was.
                Param("WMS_OneKeyMode", sOneKey);
                Param("Kf_SellOutBill_MulSourceBill", sMul);
            }
        }

        [Fact]
        public void SaveRows_ScannedSplitIntoSourceAndChanged()
        {
            Seed(6200);
            // BA on bill 6201: material, source and warehouse 6201, entry 1, quantity 5.
            Model.ClsKF_PonderationBillMain_Temp oA = Row(6201, "B6200A", 6201, 6201, 1, 5, 6201);
            Assert.True(oBill.set_SavePonderationBillMain_Temp(oA, ref sErr), sErr);
            Assert.False(oBill.set_SavePonderationBillMain_Temp(oA, ref sErr));
            Assert.Equal("存在相同条码，请勿重复扫描！", sErr);
            // The pallet is accepted with no source given; its children BC and BD land under entry
            // 1, as the later change step shows.
            Assert.True(oBill.set_SavePonderationBillMain_Temp(Row(6201, "P6200", 6201, 0, 0, 4, 6201), ref sErr), sErr);
            Assert.False(oBill.set_SavePonderationBillMain_Temp(Row(6201, "X6200", 6201, 0, 0, 1, 6201), ref sErr));
            Assert.Equal("无效条码", sErr);
            // a batch barcode split into 30 and 20
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Qty(Row(6201, "L6200", 6201, 0, 0, 100, 6201), 30, ref sErr), sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Qty(Row(6201, "L6200", 6201, 0, 0, 100, 6201), 20, ref sErr), sErr);
            Assert.Equal("20|30", List(Rows(6201, "and HBarCode='L6200'"), "HQty"));
            // a source entry, then a barcode scanned into it for 3
            Model.ClsKF_PonderationBillMain_Temp oSrc = Row(6201, "", 6202, 6201, 2, 0, 6201);
            oSrc.HQtyMust = 5;
            // Creates an unscanned row for entry 2 with 5 due.
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source(oSrc, ref sErr), sErr);
            // Scanning BB for 3 fills that source row instead of adding a second row, so entry 2
            // shows BB 3 of 5.
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Select_Qty(Row(6201, "B6200B", 6202, 6201, 2, 0, 6201), 3, ref sErr), sErr);
            Assert.Equal("B6200B 3 5", List(Rows(6201, "and HSourceEntryID=2"), "HBarCode", "HQty", "HQtyMust"));
            // the entry-1 rows (BkA and the pallet's two): one barcode's quantity changed, then the group copied into one row
            Assert.True(oBill.set_SavePonderationBillMain_Temp_ChangGui(6201, 6201, 0, "", 6201, 0, 0, 0, "", 6201, 1, "B6200C", "1201", 1, ref sErr), sErr);
            Assert.Equal("B6200A 5|B6200C 1|B6200D 2", List(Rows(6201, "and HSourceEntryID=1"), "HBarCode", "HQty"));
            // The three entry-1 rows are replaced by a single BA row holding 9.
            Assert.True(oBill.set_ClearPonderationBillMain_Temp_ChangGui(6201, 6201, 0, "", 6201, 0, 0, 0, "", 6201, 1, "B6200A", "1201", 9, ref sErr), sErr);
            Assert.Equal("B6200A 9", List(Rows(6201, "and HSourceEntryID=1"), "HBarCode", "HQty"));
            // The same call with 6299 instead of 6201 in the tenth argument finds no row and
            // reports this message.
            Assert.False(oBill.set_SavePonderationBillMain_Temp_ChangGui(6201, 6201, 0, "", 6201, 0, 0, 0, "", 6299, 1, "B6200A", "1201", 1, ref sErr));
            Assert.Equal("没有找到要修改的条码临时表记录！", sErr);
        }

        [Fact]
        public void RowsFromSourceBills_StockCountAndRelation()
        {
            Seed(6300);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_Fast(6301, "WIN6301", "1201", "O6300", "1101", "蓝字", ref sErr), sErr);
            // The repeated load adds nothing: there are still two rows, with 10 and 5 due from the
            // order's entries.
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_Fast(6301, "WIN6301", "1201", "O6300", "1101", "蓝字", ref sErr), sErr);
            Assert.Equal("6301 1 10|6302 2 5", List(Rows(6301, ""), "HMaterID", "HSourceEntryID", "HQtyMust"));
            // O3999 is not seeded, and the message ends with the number that was asked for.
            Assert.False(oBill.set_SavePonderationBillMain_Temp_Source_Fast(6301, "WIN6301", "1201", "O3999", "1101", "蓝字", ref sErr));
            Assert.Equal("源单不存在！O3999", sErr);
            // Both rows of the order take the relation id, number and maker given to the
            // change-box load.
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_Fast_ChangeBox(6302, "ZH6302", "1250", "O6300", "1101", "蓝字", 6399, "HZ6399", "张三", ref sErr), sErr);
            Assert.Equal("6399 HZ6399 张三|6399 HZ6399 张三", List(Rows(6302, ""), "HRelationInterID", "HRelationBillNo", "HMaker"));

            // issue for 4 sets of 2 a set, then its row without scanning (only with Kf_MateOutBill_AutoBarCode = Y)
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_MateOut(6303, "LL6303", "1204", "PP6300", "3711", "蓝字", "张三", 4, 1, ref sErr), sErr);
            // The due quantity 8 is 4 × the entry's seeded HUnitQty of 2, and no barcode is set.
            Assert.Equal(" 8", List(Rows(6303, ""), "HBarCode", "HQtyMust"));
            string sAuto = Param("Kf_MateOutBill_AutoBarCode", "N");
            try
            {
                // While the parameter is N, scan-free issue is refused.
                Assert.False(oBill.set_SavePonderationBillMain_Temp_NoCode(6303, 6301, 0, 0, 0, new[] { "6304,1" }, ref sErr));
                Assert.Equal("唯一条码不支持免扫码功能，批量生成失败，请扫码出库！", sErr);
                Param("Kf_MateOutBill_AutoBarCode", "Y");
                // With the parameter at Y, a warehouse of 0 is refused first.
                Assert.False(oBill.set_SavePonderationBillMain_Temp_NoCode(6303, 0, 0, 0, 0, new[] { "6304,1" }, ref sErr));
                Assert.Equal("仓库没有选择，请先选择仓库！", sErr);
                // An empty array element is accepted. After a second identical call there is still
                // only one L6300 row of 8, next to the source row showing 0 of 8.
                Assert.True(oBill.set_SavePonderationBillMain_Temp_NoCode(6303, 6301, 0, 0, 0, new[] { "6304,1", "" }, ref sErr), sErr);
                Assert.True(oBill.set_SavePonderationBillMain_Temp_NoCode(6303, 6301, 0, 0, 0, new[] { "6304,1" }, ref sErr), sErr);
                Assert.Equal(" 0 8|L6300 8 0", List(Rows(6303, ""), "HBarCode", "HQty", "HQtyMust"));
            }
            finally
            {
                Param("Kf_MateOutBill_AutoBarCode", sAuto);
            }

            // stock count of warehouse 6301: a row of each stock to count, then the barcode counted: no difference
            Assert.True(oBill.set_SavePonderationBillMain_Temp_CheckStcok(6305, "PD6305", "1240", 6301, 0, ref sErr), sErr);
            Assert.Equal("B6300A 0 5", List(Rows(6305, ""), "HBarCode", "HQty", "HQtyMust"));
            Assert.True(Scan("B6300A", 6305, "1240", 6301, false), sErr);
            // HDiffQty = HQty − HQtyMust = 5 − 5 = 0.
            Assert.Equal("B6300A 5 5 0", List(oBill.GetKf_PonderationBillMain_Temp_CheckStcok(6305, "1240", "", ref sErr), "HBarCode", "HQty", "HQtyMust", "HDiffQty"));

            // the rows' related bill id becomes the bill's own id
            Assert.True(oBill.set_UpDatePonderationBillMain_Temp_HRelationInterID(6301, "1201", ref sErr));
            // Both rows take bill id 6301 as their related bill id.
            Assert.Equal("6301|6301", List(Rows(6301, ""), "HRelationInterID"));
        }

        [Fact]
        public void DeleteRows_ByBarcodeSourceAndBill()
        {
            Seed(6400);
            // MO6400 is source 6402, so this adds one unscanned row for its entry 1, next to the
            // rows that the scans below add from source 6401.
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_Fast(6401, "WIN6401", "1201", "MO6400", "3710", "蓝字", ref sErr), sErr);
            Assert.True(Scan("B6400A", 6401, "1201", 6401, false), sErr);
            Assert.True(Scan("B6400B", 6401, "1201", 6401, true), sErr);
            Assert.True(Scan("P6400", 6401, "1201", 6401, true), sErr);
            // The bill is type 1201, so deleting under 1202 succeeds but removes nothing. The
            // count of five is the MO row, BA, BB, BC and BD.
            Assert.True(oBill.set_DelPonderationBillMain_Temp_BarCode(6401, "P6400", "1202", ref sErr));   // another bill type: nothing
            Assert.Equal(5, Rows(6401, "").Rows.Count);
            // entry 1 keeps the pallet's children; once they go too, one unscanned source row stays, and one scan fills it
            Assert.True(oBill.set_DelPonderationBillMain_Temp_BarCode(6401, "B6400A", "1201", ref sErr), sErr);
            Assert.Equal("B6400C 2|B6400D 2", List(Rows(6401, "and HSourceInterID=6401 and HSourceEntryID=1"), "HBarCode", "HQty"));
            // Removing the pallet takes BC and BD with it, and entry 1 falls back to one source
            // row with 0 of 10.
            Assert.True(oBill.set_DelPonderationBillMain_Temp_BarCode(6401, "P6400", "1201", ref sErr), sErr);
            Assert.Equal(" 0 10", List(Rows(6401, "and HSourceInterID=6401 and HSourceEntryID=1"), "HBarCode", "HQty", "HQtyMust"));
            Assert.True(Scan("B6400A", 6401, "1201", 6401, true), sErr);
            Assert.Equal("B6400A 5", List(Rows(6401, "and HSourceInterID=6401 and HSourceEntryID=1"), "HBarCode", "HQty"));
            // the last barcode of entry 2: its source row stays, not scanned, and takes the barcode again
            Assert.True(oBill.set_DelPonderationBillMain_Temp_BarCode(6401, "B6400B", "1201", ref sErr), sErr);
            // After BB goes, entry 2 keeps its source row with quantity 0.
            Assert.Equal("B6400A 1 5| 2 0", List(Rows(6401, "and HSourceInterID=6401"), "HBarCode", "HSourceEntryID", "HQty"));
            Assert.True(Scan("B6400B", 6401, "1201", 6401, true), sErr);
            Assert.Equal("B6400A 1|B6400B 2", List(Rows(6401, "and HSourceInterID=6401"), "HBarCode", "HSourceEntryID"));
            // Drops the source-6401 entry-2 row, keeping entry 1 and the MO row.
            Assert.True(oBill.set_DelPonderationBillMain_Temp_InterIDAndSource(6401, 6402, 0, "", 6401, 2, "1201", ref sErr), sErr);
            Assert.Equal("6401 1|6402 1", List(Rows(6401, ""), "HSourceInterID", "HSourceEntryID"));
            // Drops every row of source 6402.
            Assert.True(oBill.set_DelPonderationBillMain_Temp_SourceInterID(6401, 6402, "1201", ref sErr), sErr);
            Assert.Equal("6401 1", List(Rows(6401, ""), "HSourceInterID", "HSourceEntryID"));
            // Clears the whole bill and reports the delete message.
            Assert.True(oBill.DeleteBillList(6401, ref sErr));
            Assert.Equal("删除成功！", sErr);
            Assert.Equal(0, Rows(6401, "").Rows.Count);
        }

        [Fact]
        public void Queries_RowsSumsListsAndStock()
        {
            Seed(6500);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_Fast(6501, "WIN6501", "1201", "O6500", "1101", "蓝字", ref sErr), sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp(Row(6501, "B6500A", 6501, 6501, 1, 5, 6501), ref sErr), sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_Fast_ChangeBox(6502, "ZH6502", "1250", "O6500", "1101", "蓝字", 6599, "HZ6599", "张三", ref sErr), sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_CheckStcok(6503, "PD6503", "1240", 6502, 0, ref sErr), sErr);

            // Three rows are BA and the two order entries, one of them filled; queried under type
            // 1202, the bill shows none.
            Assert.Equal(3, oBill.GetKf_PonderationBillMain_Temp(6501, "1201", "", ref sErr).Tables[0].Rows.Count);
            Assert.Equal(0, oBill.GetKf_PonderationBillMain_Temp(6501, "1202", "", ref sErr).Tables[0].Rows.Count);
            // Details lists only rows with a barcode, with the warehouse name joined in.
            Assert.Equal("B6500A 原料仓6500", List(oBill.GetKf_PonderationBillMainDetails_Temp(6501, "1201", "", ref sErr), "HBarCode", "HWhName"));
            // Sums per entry: material 6501 has 5 of 10 with one barcode, and 6502 has 0 of 5 with
            // none; the where argument carries the order by clause.
            Assert.Equal("6501 5 10 1|6502 0 5 0", List(oBill.GetKf_PonderationBillMain_Temp_Sum(6501, "1201", " order by HSourceEntryID", ref sErr), "HMaterID", "HQty", "HQtyMust", "HBarCodeCount"));
            // One line per bill, with the row count 3 and the quantity total 5.
            Assert.Equal("WIN6501 3 5", List(oBill.GetKf_PonderationBillMain_TempList("1201", " and HInterID=6501"), "HBillNo", "HRowCount", "HQty"));
            Assert.Equal("ZH6502 HZ6599 2", List(oBill.GetKf_PonderationBillMain_TempList_ChangeBox("1250", " and HRelationInterID=6599"), "HBillNo", "HRelationBillNo", "HRowCount"));
            // Warehouse 6502 holds BB, which is still uncounted, so HDiffQty = 0 − 5 = −5.
            Assert.Equal("B6500B 0 5 -5", List(oBill.GetKf_PonderationBillMain_Temp_CheckStcok(6503, "1240", "", ref sErr), "HBarCode", "HQty", "HQtyMust", "HDiffQty"));
            Assert.Equal("B6500A", List(oBill.GetBarCode_Temp(6501, 6501, 0, "", 6501, 0, 0, 0, "", 6501, 1, "1201", "", ref sErr), "HBarCode"));

            Assert.Equal("6501 原料仓6500 5", List(oBill.Get_ICInventoryByMaterID(6501, 0, "", ref sErr), "HWHID", "HWhName", "HQty"));
            // Found with warehouse 6502 and stock place 6501, where BB's stock lies; with
            // warehouse 6501 and place 0 nothing matches.
            Assert.Equal("B6500B 货架6500 5", List(oBill.Get_ICInventoryByBarCodeList("B6500B", 6502, 6501, ""), "HBarCode", "HSPName", "HQty"));
            Assert.Equal("", List(oBill.Get_ICInventoryByBarCodeList("B6500B", 6501, 0, ""), "HBarCode"));
            Assert.Equal("6502 成品仓6500 5", List(oBill.GetICInventoryByBarCode_View(" and HBarCode='B6500B'", ref sErr), "HWHID", "HWhName", "HQty"));
            Assert.Equal("成品仓6500 货架6500 5", List(oBill.GetICInventoryByBarCodeSP_View(" and HBarCode='B6500B'", ref sErr), "HWhName", "HSPName", "HQty"));
            Assert.Equal("B6500C 6501|B6500D 6501", List(oBill.GetMaterByBarCode_View(" and HPackBarCode='P6500' order by HBarCode", ref sErr), "HBarCode", "HMaterID"));
            // BC has no stock row, so its warehouse renders blank and its stock 0.
            Assert.Equal("B6500A 原料仓6500 5|B6500C  0", List(oBill.GetMaterByBarCodeSP_View(" and HBarCode in ('B6500A','B6500C') order by HBarCode", ref sErr), "HBarCode", "HWhName", "HStockQty"));
        }

        [Fact]
        public void StockChecks_EnoughOrShort()
        {
            Seed(6600);
            double dQty = 0;
            // BA has 5 in stock at 6601, so asking for 3 passes and dQty stays 3.
            Assert.True(oBill.Get_CheckQtyByBarCode("B6600A", 6601, 0, 0, "", "", 3, ref dQty));
            Assert.Equal(3, dQty);
            // Asking for 8 fails and dQty is set to the available 5.
            Assert.False(oBill.Get_CheckQtyByBarCode("B6600A", 6601, 0, 0, "", "", 8, ref dQty, ref sErr));
            Assert.Equal(5, dQty);

            long lWh = 0, lSP = 0;
            // Returns BB's stock warehouse 6602 and place 6601.
            Assert.True(oBill.Get_CheckQtyByBarCode_GetWhAndSP(6601, "1201", "B6600B", ref lWh, ref lSP, 2, ref dQty));
            Assert.Equal("6602 6601 2", lWh + " " + lSP + " " + dQty);
            Assert.True(oBill.set_SavePonderationBillMain_Temp(Row(6601, "B6600B", 6602, 6601, 2, 5, 6602), ref sErr), sErr);
            // Once BB is on bill 6601, the same check fails and dQty becomes 0.
            Assert.False(oBill.Get_CheckQtyByBarCode_GetWhAndSP(6601, "1201", "B6600B", ref lWh, ref lSP, 1, ref dQty));
            Assert.Equal(0, dQty);

            // BB is on the bill with 5, while BA is not on the bill, so its check fails.
            Assert.True(oBill.Get_CheckQtyByBarCodeBill(6601, "1201", "", "B6600B", ref dQty));
            Assert.Equal(5, dQty);
            Assert.False(oBill.Get_CheckQtyByBarCodeBill(6601, "1201", "", "B6600A", ref dQty, ref sErr));

            dQty = 150;
            // L6600 carries 100, so asking 150 passes with dQty lowered to 100.
            Assert.True(oBill.Get_IsBarCodeQty("L6600", "1201", false, ref dQty, ref sErr), sErr);
            Assert.Equal(100, dQty);
            dQty = 1;
            // BB is already on bill 6601, so the check reports the repeated-barcode message.
            Assert.False(oBill.Get_IsBarCodeQty("B6600B", "1201", false, ref dQty, ref sErr));
            Assert.Equal("存在相同条码，请勿重复扫描！", sErr);
        }

        /// <summary>The rows of the first table (or of dt), each as its columns' values joined by spaces, joined by "|".</summary>
        private static string List(object oData, params string[] sCols)
        {
            // Takes the first table of a DataSet, or a DataTable as it is; Convert.ToString turns
            // DBNull into an empty string, which is why unscanned rows render with a leading
            // space.
            DataTable dt = oData is DataSet ? ((DataSet)oData).Tables[0] : (DataTable)oData;
            return string.Join("|", Array.ConvertAll(dt.Select(), r => string.Join(" ", Array.ConvertAll(sCols, c => Convert.ToString(r[c])))));
        }

        /// <summary>
        /// Warehouses k+1 (no stock places) and k+2 (stock place k+1); supplier and department k+1; purchase order Ok (k+1:
        /// material k+1 ×10, material k+2 ×5), production order MOk (k+2: material k+3, warehouse k+2), sales order SOk
        /// (k+3: material k+1 ×3), production BOM issue PPk (k+4: material k+1, 2 a set); unique barcodes BkA (material k+1)
        /// and BkB (k+2) of Ok, pallet Pk (no material of its own) holding BkC and BkD (k+1), batch barcode Lk (k+1), MkA/MkB of MOk; stock of BkA and BkB.
        /// </summary>
        private static void Seed(int k)
        {
            // k is interpolated and the sum is left to SQL, so for k = 6100 the text holds 6100+1
            // and the row gets id 6101, while text codes become e.g. B6100A and O6100. Only BA and
            // BB have stock, at warehouse 6101 and at warehouse 6102 with place 6101.
            TestEnv.Exec($@"insert into Gy_Warehouse (HItemID,HNumber,HName,HSPFlag) values ({k}+1,'W{k}1','原料仓{k}',0),({k}+2,'W{k}2','成品仓{k}',1);
insert into Gy_StockPlace values ({k}+1,'SP{k}','货架{k}',{k}+2);
insert into Gy_Department values ({k}+1,'D{k}','仓储部{k}');
insert into Gy_Supplier values ({k}+1,'S{k}','供应商{k}');
insert into IF_SourceBillMain (HInterID,HBillNo,HBillType,HSupID,HDeptID) values ({k}+1,'O{k}','1101',{k}+1,{k}+1),({k}+2,'MO{k}','3710',0,{k}+1),
  ({k}+3,'SO{k}','1401',{k}+1,{k}+1),({k}+4,'PP{k}','3711',0,{k}+1);
insert into IF_SourceBillSub (HInterID,HEntryID,HMaterID,HQty,HUnitQty,HWhID) values ({k}+1,1,{k}+1,10,0,{k}+1),({k}+1,2,{k}+2,5,0,{k}+1),
  ({k}+2,1,{k}+3,1,0,{k}+2),({k}+3,1,{k}+1,3,0,{k}+1),({k}+4,1,{k}+1,10,2,{k}+1);
insert into Gy_BarCodeBill (HBarCode,HBarCodeType,HMaterID,HQty,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HPackBarCode) values
  ('B{k}A','唯一条码',{k}+1,5,{k}+1,1,'O{k}','1101',''),('B{k}B','唯一条码',{k}+2,5,{k}+1,2,'O{k}','1101',''),
  ('P{k}','托盘条码',0,4,{k}+1,1,'O{k}','1101',''),('B{k}C','唯一条码',{k}+1,2,{k}+1,1,'O{k}','1101','P{k}'),
  ('B{k}D','唯一条码',{k}+1,2,{k}+1,1,'O{k}','1101','P{k}'),('L{k}','批次条码',{k}+1,100,0,0,'','',''),
  ('M{k}A','唯一条码',{k}+3,1,{k}+2,1,'MO{k}','3710',''),('M{k}B','唯一条码',{k}+3,1,{k}+2,1,'MO{k}','3710','');
insert into Kf_ICInventory (HBarCode,HMaterID,HWHID,HSPID,HQty) values ('B{k}A',{k}+1,{k}+1,0,5),('B{k}B',{k}+2,{k}+2,{k}+1,5);");
        }

        /// <summary>Sets a system parameter; returns the value it had (null: no row).</summary>
        private static string Param(string sKey, string sValue)
        {
            // The old value is read before the delete; a null sValue only deletes, so the key ends
            // up absent.
            DataTable dt = TestEnv.Query("select HValue from Xt_SystemParameter where HKey='" + sKey + "'");
            TestEnv.Exec("delete from Xt_SystemParameter where HKey='" + sKey + "'" +
                (sValue == null ? "" : ";insert into Xt_SystemParameter (HKey,HValue) values ('" + sKey + "','" + sValue + "')"));
            return dt.Rows.Count == 0 ? null : Convert.ToString(dt.Rows[0][0]);
        }

        private static DataTable Rows(long lBill, string sWhere)
        {
            // sWhere is appended as raw SQL. The order groups rows by source entry, and within an
            // entry puts an empty barcode first and then ascending quantity, so List output is
            // stable.
            return TestEnv.Query("select * from KF_PonderationBillMain_Temp where HInterID=" + lBill + " " + sWhere + " order by HSourceInterID,HSourceEntryID,HBarCode,HQty");
        }

        private static Model.ClsKF_PonderationBillMain_Temp Row(long lBill, string sBarCode, long lMater, long lSrc, long lEntry, double dQty, long lWh)
        {
            // Always builds a purchase-receipt row (type 1201) with bill number WIN plus the id
            // and source type 1101, matching the purchase order that Seed creates.
            return new Model.ClsKF_PonderationBillMain_Temp { HInterID = lBill, HBillNo = "WIN" + lBill, HBillType = "1201", HMaker = "张三", HBarCode = sBarCode,
                HMaterID = lMater, HQty = dQty, HWhID = lWh, HSourceInterID = lSrc, HSourceEntryID = lEntry, HSourceBillType = "1101", HBatchNo = "", HMTONo = "" };
        }
    }
}
