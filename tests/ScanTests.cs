using System;
using System.Data;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Barcode scanning into a bill's rows (BLL.ClsKF_PonderationBillMain_Temp, J28-J33) against the database stand-in.
    /// Each test has its own ids: warehouses, materials and bills k+1…, barcodes ending in k.
    /// </summary>
    public class ScanTests
    {
        private readonly BLL.ClsKF_PonderationBillMain_Temp oBill = new BLL.ClsKF_PonderationBillMain_Temp();
        private string sErr = "";

        private string sSrcNo = "", sSrcType = "", sSupName = "", sDeptName = "", sBarType = "";
        private long lSupID, lDeptID;

        private bool Scan(string sBarCode, long lBill, string sType, long lWh, bool bSourceFlag)
        {
            return oBill.set_SavePonderationBillMain_Temp_BarCode(sBarCode, lBill, sType, "WIN" + lBill, "张三", lWh, 0, 0, false, bSourceFlag, bSourceFlag ? "O2800" : "",
                bSourceFlag ? "1101" : "", 0, ref sSrcNo, ref sSrcType, ref lSupID, ref sSupName, ref lDeptID, ref sDeptName, ref sErr);
        }

        private bool ScanStore(string sBarCode, long lBill, string sType, bool bRed, bool bSourceFlag)
        {
            return oBill.set_SavePonderationBillMain_Temp_RalnoTix(sBarCode, lBill, sType, "XS" + lBill, "张三", 2801, 0, 0, bRed, bSourceFlag, bSourceFlag ? "SO2800" : "",
                bSourceFlag ? "1401" : "", 0, "", ref sSrcNo, ref sSrcType, ref lSupID, ref sSupName, ref lDeptID, ref sDeptName, ref sBarType, ref sErr);
        }

        [Fact]
        public void J28_ScanBarcodes_AddRowsWithTheirSource()
        {
            Seed(2800);
            string sOneKey = Param("WMS_OneKeyMode", "N"), sMul = Param("Kf_SellOutBill_MulSourceBill", "Y");
            try
            {
                // item barcode into a purchase receipt: the purchase order's entries come along, the barcode fills its entry
                Assert.True(Scan("B2800A", 2801, "1201", 2801, false), sErr);
                Assert.Equal("O2800|1101|供应商2800|仓储部2800", sSrcNo + "|" + sSrcType + "|" + sSupName + "|" + sDeptName);
                Assert.Equal("B2800A 2801 1 5 10| 2801 2 0 5", List(Rows(2801, ""), "HBarCode", "HSourceInterID", "HSourceEntryID", "HQty", "HQtyMust"));
                Assert.False(Scan("B2800A", 2801, "1201", 2801, true));
                Assert.Contains("存在相同条码，请勿重复扫描！", sErr);
                Assert.True(Scan("P2800", 2801, "1201", 2801, true), sErr);
                Assert.Equal(2, Rows(2801, "and HBarCode in ('B2800C','B2800D') and HSourceEntryID=1").Rows.Count);
                Assert.False(Scan("X2800", 2801, "1201", 2801, true));
                Assert.Equal("无效条码", sErr);

                Assert.True(oBill.set_SavePonderationBillMain_Temp_BarCode_Fast("B2800B", 2802, "1201", "WIN2802", "张三", 2801, 0, 0, false, false, "", "", 0,
                    ref sSrcNo, ref sSrcType, ref lSupID, ref sSupName, ref lDeptID, ref sDeptName, ref sErr), sErr);
                Assert.Equal("2 B2800B 5", List(Rows(2802, "and HSourceEntryID=2"), "HSourceEntryID", "HBarCode", "HQty"));
                Assert.True(oBill.set_SavePonderationBillMain_Temp_BarCode_OutFast("B2800A", 2803, "1204", "LL2803", "张三", 0, 0, 0, false, false, "", "", 0, ref sErr), sErr);
                Assert.Equal("B2800A 2801 5", List(Rows(2803, ""), "HBarCode", "HWhID", "HQty"));

                // production receipt of several production orders: the row and its warehouse; box shipping adds "-XF"; downgraded goods
                Model.ClsKf_ICStockBill_WMS oRet = oBill.get_CheckTypeByBarCode_MulSource("M2800A", 2804, "1202", "CP2804", "张三", 0, 0, 0, false, "3710", 0, false, false, ref sErr);
                Assert.True(oRet != null, sErr);
                Assert.Equal("2802 成品仓2800", oRet.HWhID + " " + oRet.HWhName);
                Assert.NotNull(oBill.get_CheckTypeByBarCode_MulSource("M2800B", 2804, "1202", "CP2804", "张三", 0, 0, 0, false, "3710", 0, true, false, ref sErr));
                Assert.Equal("M2800A 2802|M2800B-XF 2802", List(Rows(2804, ""), "HBarCode", "HWhID"));
                TestEnv.Exec("insert into Gy_Warehouse (HItemID,HNumber,HName,HSPFlag) values (2803,'W28003','降等品仓2800',0)");
                oRet = oBill.get_CheckTypeByBarCode_MulSource("M2800B", 2804, "1202", "CP2804", "张三", 0, 0, 0, false, "3710", 0, false, true, ref sErr);
                Assert.Equal("2803 降等品仓2800", oRet.HWhID + " " + oRet.HWhName);

                // store sales: the sales order, then an item of it, one of another material; a sales return
                Assert.True(ScanStore("SO2800", 2805, "1205", false, false), sErr);
                Assert.Equal("源单条码 SO2800 供应商2800", sBarType + " " + sSrcNo + " " + sSupName);
                Assert.True(ScanStore("B2800C", 2805, "1205", false, true), sErr);
                Assert.False(ScanStore("B2800C", 2805, "1205", false, true));
                Assert.Equal("存在相同条码，请勿重复扫描！", sErr);
                Assert.True(oBill.set_SavePonderationBillMain_Temp_DifferentMater_RalnoTix("B2800B", 2805, "1205", "XS2805", "张三", 2801, 0, false, 0, ref sErr), sErr);
                Assert.Equal("|B2800B|B2800C", List(Rows(2805, "and HSourceInterID=2803"), "HBarCode"));
                Assert.True(ScanStore("B2800D", 2806, "1247", true, false), sErr);
                Assert.Equal("B2800D 2 O2800", List(Rows(2806, ""), "HBarCode", "HQty", "HSourceBillNo"));

                // one-key mode: warehouse, stock place, department and source-bill barcodes by their prefix
                Param("WMS_OneKeyMode", "Y");
                TestEnv.Exec("insert into Xt_BarCodeType values ('W28','','仓库','基础资料条码'),('S28','','仓位','基础资料条码'),('D28','','部门','基础资料条码'),('O28','1201','采购订单','源单条码')");
                oRet = oBill.get_CheckTypeByBarCode("W282802", 2807, "1201", "WIN2807", "张三", 0, 0, 0, false, false, "", "", 0, ref sErr);
                Assert.Equal("仓库条码 2802 成品仓2800 True", oRet.HBarType + " " + oRet.HWhID + " " + oRet.HWhName + " " + oRet.HSPFlag);
                oRet = oBill.get_CheckTypeByBarCode_Out("S282801", 2807, "1204", "LL2807", "张三", 0, 0, 0, false, false, "", "", 0, ref sErr);
                Assert.Equal("仓位条码 2801 货架2800 2802 成品仓2800", oRet.HBarType + " " + oRet.HSPID + " " + oRet.HSPName + " " + oRet.HWhID + " " + oRet.HWhName);
                oRet = oBill.get_CheckTypeByBarCode_All("D282801", 2807, "1201", "WIN2807", "张三", 0, 0, 0, false, false, "", "", 0, "", ref sErr);
                Assert.Equal("部门条码 2801 仓储部2800", oRet.HBarType + " " + oRet.HDeptID + " " + oRet.HDeptName);
                Assert.Equal("仓库条码", oBill.get_CheckTypeByBarCode_MulSource("W282801", 2807, "1202", "CP2807", "张三", 0, 0, 0, false, "3710", 0, false, false, ref sErr).HBarType);
                oRet = oBill.get_CheckTypeByBarCode("O2800", 2807, "1201", "WIN2807", "张三", 0, 0, 0, false, false, "", "", 0, ref sErr);
                Assert.Equal("源单条码 O2800 1101 供应商2800", oRet.HBarType + " " + oRet.HSourceBillNo + " " + oRet.HSourceBillType + " " + oRet.HSupName);
                Assert.Equal(2, Rows(2807, "and HSourceInterID=2801").Rows.Count);
                Assert.Null(oBill.get_CheckTypeByBarCode("W289999", 2807, "1201", "WIN2807", "张三", 0, 0, 0, false, false, "", "", 0, ref sErr));
                Assert.Equal("无效仓库条码！", sErr);
            }
            finally
            {
                Param("WMS_OneKeyMode", sOneKey);
                Param("Kf_SellOutBill_MulSourceBill", sMul);
            }
        }

        [Fact]
        public void J29_SaveRows_ScannedSplitIntoSourceAndChanged()
        {
            Seed(2900);
            Model.ClsKF_PonderationBillMain_Temp oA = Row(2901, "B2900A", 2901, 2901, 1, 5, 2901);
            Assert.True(oBill.set_SavePonderationBillMain_Temp(oA, ref sErr), sErr);
            Assert.False(oBill.set_SavePonderationBillMain_Temp(oA, ref sErr));
            Assert.Equal("存在相同条码，请勿重复扫描！", sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp(Row(2901, "P2900", 2901, 0, 0, 4, 2901), ref sErr), sErr);
            Assert.False(oBill.set_SavePonderationBillMain_Temp(Row(2901, "X2900", 2901, 0, 0, 1, 2901), ref sErr));
            Assert.Equal("无效条码", sErr);
            // a batch barcode split into 30 and 20
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Qty(Row(2901, "L2900", 2901, 0, 0, 100, 2901), 30, ref sErr), sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Qty(Row(2901, "L2900", 2901, 0, 0, 100, 2901), 20, ref sErr), sErr);
            Assert.Equal("20|30", List(Rows(2901, "and HBarCode='L2900'"), "HQty"));
            // a source entry, then a barcode scanned into it for 3
            Model.ClsKF_PonderationBillMain_Temp oSrc = Row(2901, "", 2902, 2901, 2, 0, 2901);
            oSrc.HQtyMust = 5;
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source(oSrc, ref sErr), sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Select_Qty(Row(2901, "B2900B", 2902, 2901, 2, 0, 2901), 3, ref sErr), sErr);
            Assert.Equal("B2900B 3 5", List(Rows(2901, "and HSourceEntryID=2"), "HBarCode", "HQty", "HQtyMust"));
            // the entry-1 rows (BkA and the pallet's two): one barcode's quantity changed, then the group copied into one row
            Assert.True(oBill.set_SavePonderationBillMain_Temp_ChangGui(2901, 2901, 0, "", 2901, 0, 0, 0, "", 2901, 1, "B2900C", "1201", 1, ref sErr), sErr);
            Assert.Equal("B2900A 5|B2900C 1|B2900D 2", List(Rows(2901, "and HSourceEntryID=1"), "HBarCode", "HQty"));
            Assert.True(oBill.set_ClearPonderationBillMain_Temp_ChangGui(2901, 2901, 0, "", 2901, 0, 0, 0, "", 2901, 1, "B2900A", "1201", 9, ref sErr), sErr);
            Assert.Equal("B2900A 9", List(Rows(2901, "and HSourceEntryID=1"), "HBarCode", "HQty"));
            Assert.False(oBill.set_SavePonderationBillMain_Temp_ChangGui(2901, 2901, 0, "", 2901, 0, 0, 0, "", 2999, 1, "B2900A", "1201", 1, ref sErr));
            Assert.Equal("没有找到要修改的条码临时表记录！", sErr);
        }

        [Fact]
        public void J30_RowsFromSourceBills()
        {
            Seed(3000);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_Fast(3001, "WIN3001", "1201", "O3000", "1101", "蓝字", ref sErr), sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_Fast(3001, "WIN3001", "1201", "O3000", "1101", "蓝字", ref sErr), sErr);
            Assert.Equal("3001 1 10|3002 2 5", List(Rows(3001, ""), "HMaterID", "HSourceEntryID", "HQtyMust"));
            Assert.False(oBill.set_SavePonderationBillMain_Temp_Source_Fast(3001, "WIN3001", "1201", "O3999", "1101", "蓝字", ref sErr));
            Assert.Equal("源单不存在！O3999", sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_Fast_ChangeBox(3002, "ZH3002", "1250", "O3000", "1101", "蓝字", 3099, "HZ3099", "张三", ref sErr), sErr);
            Assert.Equal("3099 HZ3099 张三|3099 HZ3099 张三", List(Rows(3002, ""), "HRelationInterID", "HRelationBillNo", "HMaker"));

            // issue for 4 sets of 2 a set, then its row without scanning (only with Kf_MateOutBill_AutoBarCode = Y)
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_MateOut(3003, "LL3003", "1204", "PP3000", "3711", "蓝字", "张三", 4, 1, ref sErr), sErr);
            Assert.Equal(" 8", List(Rows(3003, ""), "HBarCode", "HQtyMust"));
            string sAuto = Param("Kf_MateOutBill_AutoBarCode", "N");
            try
            {
                Assert.False(oBill.set_SavePonderationBillMain_Temp_NoCode(3003, 3001, 0, 0, 0, new[] { "3004,1" }, ref sErr));
                Assert.Equal("唯一条码不支持免扫码功能，批量生成失败，请扫码出库！", sErr);
                Param("Kf_MateOutBill_AutoBarCode", "Y");
                Assert.False(oBill.set_SavePonderationBillMain_Temp_NoCode(3003, 0, 0, 0, 0, new[] { "3004,1" }, ref sErr));
                Assert.Equal("仓库没有选择，请先选择仓库！", sErr);
                Assert.True(oBill.set_SavePonderationBillMain_Temp_NoCode(3003, 3001, 0, 0, 0, new[] { "3004,1", "" }, ref sErr), sErr);
                Assert.True(oBill.set_SavePonderationBillMain_Temp_NoCode(3003, 3001, 0, 0, 0, new[] { "3004,1" }, ref sErr), sErr);
                Assert.Equal(" 0 8|L3000 8 0", List(Rows(3003, ""), "HBarCode", "HQty", "HQtyMust"));
            }
            finally
            {
                Param("Kf_MateOutBill_AutoBarCode", sAuto);
            }

            // stock count of warehouse 3002: a row of each stock to count
            Assert.True(oBill.set_SavePonderationBillMain_Temp_CheckStcok(3005, "PD3005", "1240", 3002, 0, ref sErr), sErr);
            Assert.Equal("B3000B 3001 0 5", List(Rows(3005, ""), "HBarCode", "HStockPlaceID", "HQty", "HQtyMust"));
            Assert.False(oBill.set_SavePonderationBillMain_Temp_CheckStcok(3005, "PD3005", "1240", 0, 0, ref sErr));
            Assert.Equal("仓库没有选择！", sErr);

            // a row with only its source bill number gets the source bill's id
            Model.ClsKF_PonderationBillMain_Temp oSrc = Row(3006, "", 3001, 0, 1, 0, 3001);
            oSrc.HSourceBillNo = "O3000";
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source(oSrc, ref sErr), sErr);
            Assert.True(oBill.set_UpDatePonderationBillMain_Temp_HRelationInterID(3006, "1201", ref sErr));
            Assert.Equal("3001", List(Rows(3006, ""), "HSourceInterID"));
        }

        [Fact]
        public void J31_DeleteRows_ByBarcodeSourceAndBill()
        {
            Seed(3100);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_Fast(3101, "WIN3101", "1201", "O3100", "1101", "蓝字", ref sErr), sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_Fast(3101, "WIN3101", "1201", "MO3100", "3710", "蓝字", ref sErr), sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp(Row(3101, "P3100", 3101, 0, 0, 4, 3101), ref sErr), sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp(Row(3101, "B3100B", 3102, 3101, 2, 5, 3101), ref sErr), sErr);
            Assert.Equal(6, Rows(3101, "").Rows.Count);
            Assert.True(oBill.set_DelPonderationBillMain_Temp_BarCode(3101, "P3100", "1202", ref sErr));   // another bill type: nothing
            Assert.Equal(6, Rows(3101, "").Rows.Count);
            Assert.True(oBill.set_DelPonderationBillMain_Temp_BarCode(3101, "P3100", "1201", ref sErr), sErr);
            Assert.Equal("||B3100B", List(Rows(3101, "and HSourceInterID=3101"), "HBarCode"));
            Assert.True(oBill.set_DelPonderationBillMain_Temp_InterIDAndSource(3101, 3102, 0, "", 3101, 2, "1201", ref sErr), sErr);
            Assert.Equal("3101 1|3102 1", List(Rows(3101, ""), "HSourceInterID", "HSourceEntryID"));
            Assert.True(oBill.set_DelPonderationBillMain_Temp_SourceInterID(3101, 3102, "1201", ref sErr), sErr);
            Assert.Equal("3101 1", List(Rows(3101, ""), "HSourceInterID", "HSourceEntryID"));
            Assert.True(oBill.DeleteBillList(3101, ref sErr));
            Assert.Equal("删除成功！", sErr);
            Assert.Equal(0, Rows(3101, "").Rows.Count);
        }

        [Fact]
        public void J32_Queries_RowsSumsListsAndStock()
        {
            Seed(3200);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_Fast(3201, "WIN3201", "1201", "O3200", "1101", "蓝字", ref sErr), sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp(Row(3201, "B3200A", 3201, 3201, 1, 5, 3201), ref sErr), sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_Source_Fast_ChangeBox(3202, "ZH3202", "1250", "O3200", "1101", "蓝字", 3299, "HZ3299", "张三", ref sErr), sErr);
            Assert.True(oBill.set_SavePonderationBillMain_Temp_CheckStcok(3203, "PD3203", "1240", 3202, 0, ref sErr), sErr);

            Assert.Equal(3, oBill.GetKf_PonderationBillMain_Temp(3201, "1201", "", ref sErr).Tables[0].Rows.Count);
            Assert.Equal(0, oBill.GetKf_PonderationBillMain_Temp(3201, "1202", "", ref sErr).Tables[0].Rows.Count);
            Assert.Equal("B3200A 原料仓3200", List(oBill.GetKf_PonderationBillMainDetails_Temp(3201, "1201", "", ref sErr), "HBarCode", "HWhName"));
            Assert.Equal("3201 5 10 1|3202 0 5 0", List(oBill.GetKf_PonderationBillMain_Temp_Sum(3201, "1201", " order by HSourceEntryID", ref sErr), "HMaterID", "HQty", "HQtyMust", "HBarCodeCount"));
            Assert.Equal("WIN3201 3 5", List(oBill.GetKf_PonderationBillMain_TempList("1201", " and HInterID=3201"), "HBillNo", "HRowCount", "HQty"));
            Assert.Equal("WIN3201 3 5", List(oBill.GetKf_PonderationBillMain_TempList("1201", " and HInterID=3201", ref sErr), "HBillNo", "HRowCount", "HQty"));
            Assert.Equal("ZH3202 HZ3299 2", List(oBill.GetKf_PonderationBillMain_TempList_ChangeBox("1250", " and HRelationInterID=3299"), "HBillNo", "HRelationBillNo", "HRowCount"));
            Assert.Equal("ZH3202 HZ3299 2", List(oBill.GetKf_PonderationBillMain_TempList_ChangeBox("1250", " and HRelationInterID=3299", ref sErr), "HBillNo", "HRelationBillNo", "HRowCount"));
            Assert.Equal("B3200B 0 5 -5", List(oBill.GetKf_PonderationBillMain_Temp_CheckStcok(3203, "1240", "", ref sErr), "HBarCode", "HQty", "HQtyMust", "HDiffQty"));
            Assert.Equal("B3200A", List(oBill.GetBarCode_Temp(3201, 3201, 0, "", 3201, 0, 0, 0, "", 3201, 1, "1201", "", ref sErr), "HBarCode"));

            Assert.Equal("3201 原料仓3200 5", List(oBill.Get_ICInventoryByMaterID(3201, 0, "", ref sErr), "HWHID", "HWhName", "HQty"));
            Assert.Equal("B3200B 货架3200 5", List(oBill.Get_ICInventoryByBarCodeList("B3200B", 3202, 3201, ""), "HBarCode", "HSPName", "HQty"));
            Assert.Equal("", List(oBill.Get_ICInventoryByBarCodeList("B3200B", 3201, 0, ""), "HBarCode"));
            Assert.Equal("3202 成品仓3200 5", List(oBill.GetICInventoryByBarCode_View(" and HBarCode='B3200B'", ref sErr), "HWHID", "HWhName", "HQty"));
            Assert.Equal("成品仓3200 货架3200 5", List(oBill.GetICInventoryByBarCodeSP_View(" and HBarCode='B3200B'", ref sErr), "HWhName", "HSPName", "HQty"));
            Assert.Equal("B3200C 3201|B3200D 3201", List(oBill.GetMaterByBarCode_View(" and HPackBarCode='P3200' order by HBarCode", ref sErr), "HBarCode", "HMaterID"));
            Assert.Equal("B3200A 原料仓3200 5|B3200C  0", List(oBill.GetMaterByBarCodeSP_View(" and HBarCode in ('B3200A','B3200C') order by HBarCode", ref sErr), "HBarCode", "HWhName", "HStockQty"));
        }

        [Fact]
        public void J33_StockChecks_EnoughShortOrNone()
        {
            Seed(3300);
            double dQty = 0;
            Assert.True(oBill.Get_CheckQtyByBarCode("B3300A", 3301, 0, 0, "", "", 3, ref dQty));
            Assert.Equal(3, dQty);
            Assert.False(oBill.Get_CheckQtyByBarCode("B3300A", 3301, 0, 0, "", "", 8, ref dQty, ref sErr));
            Assert.Equal(5, dQty);
            Assert.False(oBill.Get_CheckQtyByBarCode("B3300A", 3302, 0, 0, "", "", 1, ref dQty));
            Assert.Equal(0, dQty);

            long lWh = 0, lSP = 0;
            Assert.True(oBill.Get_CheckQtyByBarCode_GetWhAndSP(3301, "1201", "B3300B", ref lWh, ref lSP, 2, ref dQty));
            Assert.Equal("3302 3301 2", lWh + " " + lSP + " " + dQty);
            Assert.True(oBill.set_SavePonderationBillMain_Temp(Row(3301, "B3300B", 3302, 3301, 2, 5, 3302), ref sErr), sErr);
            Assert.False(oBill.Get_CheckQtyByBarCode_GetWhAndSP(3301, "1201", "B3300B", ref lWh, ref lSP, 1, ref dQty));
            Assert.Equal(0, dQty);

            Assert.True(oBill.Get_CheckQtyByBarCodeBill(3301, "1201", "", "B3300B", ref dQty));
            Assert.Equal(5, dQty);
            Assert.True(oBill.Get_CheckQtyByBarCodeBill(3301, "1201", "", "B3300B", ref dQty, ref sErr));
            Assert.False(oBill.Get_CheckQtyByBarCodeBill(3301, "1201", "", "B3300A", ref dQty, ref sErr));

            dQty = 150;
            Assert.True(oBill.Get_IsBarCodeQty("L3300", "1201", false, ref dQty, ref sErr), sErr);
            Assert.Equal(100, dQty);
            dQty = 1;
            Assert.False(oBill.Get_IsBarCodeQty("B3300B", "1201", false, ref dQty, ref sErr));
            Assert.Equal("存在相同条码，请勿重复扫描！", sErr);
        }

        /// <summary>The rows of the first table (or of dt), each as its columns' values joined by spaces, joined by "|".</summary>
        private static string List(object oData, params string[] sCols)
        {
            DataTable dt = oData is DataSet ? ((DataSet)oData).Tables[0] : (DataTable)oData;
            return string.Join("|", Array.ConvertAll(dt.Select(), r => string.Join(" ", Array.ConvertAll(sCols, c => Convert.ToString(r[c])))));
        }

        /// <summary>
        /// Warehouses k+1 (no stock places) and k+2 (stock place k+1); supplier and department k+1; purchase order Ok (k+1:
        /// material k+1 ×10, material k+2 ×5), production order MOk (k+2: material k+3, warehouse k+2), sales order SOk
        /// (k+3: material k+1 ×3), production BOM issue PPk (k+4: material k+1, 2 a set); unique barcodes BkA (material k+1)
        /// and BkB (k+2) of Ok, pallet Pk holding BkC and BkD (k+1), batch barcode Lk (k+1), MkA/MkB of MOk; stock of BkA and BkB.
        /// </summary>
        private static void Seed(int k)
        {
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
  ('P{k}','托盘条码',{k}+1,4,{k}+1,1,'O{k}','1101',''),('B{k}C','唯一条码',{k}+1,2,{k}+1,1,'O{k}','1101','P{k}'),
  ('B{k}D','唯一条码',{k}+1,2,{k}+1,1,'O{k}','1101','P{k}'),('L{k}','批次条码',{k}+1,100,0,0,'','',''),
  ('M{k}A','唯一条码',{k}+3,1,{k}+2,1,'MO{k}','3710',''),('M{k}B','唯一条码',{k}+3,1,{k}+2,1,'MO{k}','3710','');
insert into Kf_ICInventory (HBarCode,HMaterID,HWHID,HSPID,HQty) values ('B{k}A',{k}+1,{k}+1,0,5),('B{k}B',{k}+2,{k}+2,{k}+1,5);");
        }

        /// <summary>Sets a system parameter; returns the value it had (null: no row).</summary>
        private static string Param(string sKey, string sValue)
        {
            DataTable dt = TestEnv.Query("select HValue from Xt_SystemParameter where HKey='" + sKey + "'");
            TestEnv.Exec("delete from Xt_SystemParameter where HKey='" + sKey + "'" +
                (sValue == null ? "" : ";insert into Xt_SystemParameter (HKey,HValue) values ('" + sKey + "','" + sValue + "')"));
            return dt.Rows.Count == 0 ? null : Convert.ToString(dt.Rows[0][0]);
        }

        private static DataTable Rows(long lBill, string sWhere)
        {
            return TestEnv.Query("select * from KF_PonderationBillMain_Temp where HInterID=" + lBill + " " + sWhere + " order by HSourceInterID,HSourceEntryID,HBarCode,HQty");
        }

        private static Model.ClsKF_PonderationBillMain_Temp Row(long lBill, string sBarCode, long lMater, long lSrc, long lEntry, double dQty, long lWh)
        {
            return new Model.ClsKF_PonderationBillMain_Temp { HInterID = lBill, HBillNo = "WIN" + lBill, HBillType = "1201", HMaker = "张三", HBarCode = sBarCode,
                HMaterID = lMater, HQty = dQty, HWhID = lWh, HSourceInterID = lSrc, HSourceEntryID = lEntry, HSourceBillType = "1101", HBatchNo = "", HMTONo = "" };
        }
    }
}
