/*
 * Exercises the ERP save paths of four bill kinds end to end: a system parameter picks WISE or
 * CLOUD mode, Scan writes two fixed rows into a new bill through the scanning entry point, and
 * then the bill's save method runs. The result is rendered as text and compared with sRows, where
 * K3Rows reads the WISE result from K3_ICStockBillEntry and CloudRows reads the JSON recorded in
 * ApiClient.Calls. Seeding happens once per process through a static flag, while the call log is
 * cleared for every test, so CloudRows can index calls 0 to 2. The last test covers refusals: an
 * unscanned bill, a wrong source type and an empty cloud login section.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using BLL;
using Kingdee.BOS.WebApi.Client;
using Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Bill saves to the ERP, each on two scanned rows (M01 ×7 in CK01, M02 ×3.5 in CK02, entries 1 and 2 of source bill
    /// WWDD01): WISE into the K3 entries, CLOUD through the WebAPI client stand-in (Save, Submit, Audit).
    /// </summary>
    public class SaveTests
    {
        /// <summary>
        /// Expected rendering shared by K3Rows and CloudRows: for each entry, material number,
        /// warehouse number, quantity, source bill id, source entry and source bill number,
        /// separated by spaces, with entries joined by '|'. Both helpers must produce exactly this
        /// text, including 3.5 for the second quantity.
        /// </summary>
        private const string sRows = "M01 CK01 7 501 1 WWDD01|M02 CK02 3.5 501 2 WWDD01";
        /// <summary>
        /// Static because xUnit builds a new instance of the class for each test; an instance field
        /// would repeat the seed inserts on every construction.
        /// </summary>
        private static bool bSeeded;
        /// <summary>
        /// Receives each save call's message through ref; on success the CLOUD entrust-in save
        /// leaves its success text with the bill number here.
        /// </summary>
        private string sErrMsg = "";

        /// <summary>The ERP's materials, warehouses, supplier, department, source bill WWDD01 and its barcodes TM01, TM02.</summary>
        public SaveTests()
        {
            TestEnv.UseDb();
            // Every test starts with an empty log, so CloudRows can read Save, Submit and Audit at
            // indexes 0, 1 and 2, and the refusal test can assert that no call was made.
            ApiClient.Calls.Clear();
            if (bSeeded)
                return;
            // The ids line up: material 501 (M01) and warehouse 501 (CK01) belong to entry 1 of
            // source bill 501 (WWDD01, type 1103) ×7, and 502 belongs to entry 2 ×3.5. Scan
            // depends on this pairing because it computes 500 + i for both material and warehouse.
            TestEnv.Exec(@"insert into Gy_Material (HItemID,HNumber,HName) values (501,'M01','物料一'),(502,'M02','物料二');
insert into Gy_Warehouse (HItemID,HNumber,HName) values (501,'CK01','仓库一'),(502,'CK02','仓库二');
insert into Gy_Supplier values (501,'S01','供应商一');
insert into Gy_Department values (501,'D01','部门一');
insert into IF_SourceBillMain (HInterID,HBillNo,HBillType,HSupID,HDeptID) values (501,'WWDD01','1103',501,501);
insert into IF_SourceBillSub (HInterID,HEntryID,HMaterID,HQty) values (501,1,501,7),(501,2,502,3.5);
insert into Gy_BarCodeBill (HBarCode,HBarCodeType,HMaterID) values ('TM01','唯一条码',501),('TM02','唯一条码',502);");
            bSeeded = true;
        }

        /// <summary>
        /// Deletes and then inserts, so sKey has exactly one row holding sMode no matter what an
        /// earlier test left.
        /// </summary>
        private static void SetMode(string sKey, string sMode)
        {
            TestEnv.Exec("delete from Xt_SystemParameter where HKey='" + sKey + "';insert into Xt_SystemParameter (HKey,HValue) values ('" + sKey + "','" + sMode + "')");
        }

        /// <summary>Scans TM01 and TM02 into the bill through the program's scanning entry point.</summary>
        private static void Scan(long HInterID, string HBillNo, string sBillType)
        {
            // For i = 1 and 2 this builds barcode TM01 or TM02, material and warehouse 501 or 502,
            // quantity 7 or 3.5 and source entry i, so each row matches one seeded source entry; a
            // failed save reports sErr as the assert message.
            string sErr = "";
            for (int i = 1; i <= 2; i++)
                Assert.True(new BLL.ClsKF_PonderationBillMain_Temp().set_SavePonderationBillMain_Temp(new Model.ClsKF_PonderationBillMain_Temp { HInterID = HInterID,
                    HBillNo = HBillNo, HBillType = sBillType, HMaker = "张三", HBarCode = "TM0" + i, HMaterID = 500 + i, HQty = i == 1 ? 7 : 3.5, HWhID = 500 + i,
                    HSourceInterID = 501, HSourceEntryID = i, HSourceBillNo = "WWDD01", HSourceBillType = "1103", HBatchNo = "", HMTONo = "" }, ref sErr), sErr);
        }

        /// <summary>The K3 entries of the bill: material, warehouse, quantity, source bill id, entry and number.</summary>
        private static string K3Rows(long HInterID, string sK3BillType)
        {
            // Joins materials and warehouses to turn ids into numbers, filters by bill id and the
            // K3 bill type text, and orders by entry id so the rows come out in scan order.
            DataTable dt = TestEnv.Query("select m.HNumber, w.HNumber, e.HQty, e.HSourceInterID, e.HSourceEntryID, e.HSourceBillNo from K3_ICStockBillEntry e " +
                "join Gy_Material m on m.HItemID=e.HMaterID join Gy_Warehouse w on w.HItemID=e.HWhID where e.HInterID=" + HInterID + " and e.HBillType='" + sK3BillType + "' order by e.HEntryID");
            // Each row's six values are joined by spaces and the rows by '|'; a bill with no
            // entries gives an empty string.
            return string.Join("|", dt.Select().Select(r => string.Join(" ", r.ItemArray)));
        }

        /// <summary>The cloud got Save, Submit and Audit of sFormId; the entries of the saved bill (JSON) as K3Rows gives them.</summary>
        private static string CloudRows(string sFormId)
        {
            // Takes the method name after the last dot of each recorded call, so exactly three
            // calls ending in .Save, .Submit and .Audit are required, followed by the Audit call's
            // form id. Example: those three calls on STK_InStock give 'Save Submit Audit
            // STK_InStock'.
            Assert.Equal("Save Submit Audit " + sFormId, string.Join(" ", ApiClient.Calls.Select(c => c[0].Substring(c[0].LastIndexOf('.') + 1))) + " " + ApiClient.Calls[2][1]);
            // the entry array holds the entries and nothing between them
            Assert.All(JObject.Parse(ApiClient.Calls[0][2]).SelectTokens("$..FMaterialId").First().Parent.Parent.Parent, e => Assert.Equal(JTokenType.Object, e.Type));
            // Finds each FMaterialId in the Save payload (element 2 of call 0) and steps from the
            // value through its property to the entry object. From there it reads the material and
            // stock numbers, FRealQty as a double, the link bill id and entry id searched anywhere
            // under the entry, and FSRCBILLNO, giving the same shape as K3Rows.
            return string.Join("|", JObject.Parse(ApiClient.Calls[0][2]).SelectTokens("$..FMaterialId").Select(t => (JObject)t.Parent.Parent).Select(e =>
                e["FMaterialId"]["FNumber"] + " " + e["FStockId"]["FNumber"] + " " + (double)e["FRealQty"] + " " + e.SelectToken("$..FInStockEntry_Link_FSBillId") +
                " " + e.SelectToken("$..FInStockEntry_Link_FSId") + " " + e["FSRCBILLNO"]));
        }

        /// <summary>
        /// Each mode gets its own bill id and number, and both saves pass source type 1103, the
        /// type seeded for WWDD01.
        /// </summary>
        [Fact]
        public void EntrustInBill_WiseAndCloud_CarryTheScannedRows()
        {
            SetMode("Kf_EntrustInBill_ERPMode", "WISE");
            Scan(511, "WWRK011", "1210");
            Assert.True(new ClsKf_EntrustInBill().set_SaveEntrustInBill_New(new ClsKf_EntrustInBillMain { HInterID = 511, HBillNo = "WWRK011" }, "1103", ref sErrMsg), sErrMsg);
            Assert.Equal(sRows, K3Rows(511, "委外入库单"));

            SetMode("Kf_EntrustInBill_ERPMode", "CLOUD");
            Scan(512, "WWRK012", "1210");
            // The cloud save is given organization number 100; on success sErrMsg carries the
            // success text followed by the bill number.
            Assert.True(new ClsKf_EntrustInBill().set_SaveEntrustInBill_New(new ClsKf_EntrustInBillMain { HInterID = 512, HBillNo = "WWRK012", HORGANIZATIONSNO = "100" }, "1103", ref sErrMsg), sErrMsg);
            Assert.Equal("保存成功！WWRK012", sErrMsg);
            // Besides the rows, this checks the cloud form id used for entrust-in bills.
            Assert.Equal(sRows, CloudRows("STK_InStock"));
        }

        /// <summary>
        /// Covers only the WISE path for entrust-in-back bills, writing K3 entries under that bill
        /// type's text.
        /// </summary>
        [Fact]
        public void EntrustInBackBill_Wise_CarriesTheScannedRows()
        {
            SetMode("Kf_EntrustInBackBill_ERPMode", "WISE");
            Scan(521, "WWTK021", "1212");
            Assert.True(new ClsKf_EntrustInBackBill().set_SaveEntrustInBackBill_New(new ClsKf_ICStockBillMain { HInterID = 521, HBillNo = "WWTK021" }, "1107", ref sErrMsg), sErrMsg);
            Assert.Equal(sRows, K3Rows(521, "委外退库单"));
        }

        /// <summary>
        /// The CLOUD half sets no mode parameter: it calls the _CLD method directly with an empty
        /// source type and then checks the Save payload's head owner type.
        /// </summary>
        [Fact]
        public void EntrustOutBackBill_WiseAndCloud_CarryTheScannedRows()
        {
            SetMode("Kf_EntrustOutBackBill_ERPMode", "WISE");
            Scan(531, "WWTL031", "1213");
            Assert.True(new ClsKf_EntrustOutBackBill().set_SaveEntrustOutBackBill_New(new ClsKf_ICStockBillMain { HInterID = 531, HBillNo = "WWTL031" }, "1108", ref sErrMsg), sErrMsg);
            Assert.Equal(sRows, K3Rows(531, "委外退料单"));

            Scan(532, "WWTL032", "1213");
            Assert.True(new ClsKf_EntrustOutBackBill().set_SaveEntrustInBackBill_CLD(new ClsKf_EntrustInBackBillMain_CLD { HInterID = 532, HBillNo = "WWTL032", HORGANIZATIONSNO = "100" }, "", ref sErrMsg), sErrMsg);
            Assert.Equal(sRows, CloudRows("SUB_RETURNMTRL"));
            Assert.Equal("BD_OwnerOrg", (string)JObject.Parse(ApiClient.Calls[0][2])["Model"]["FOwnerTypeIdHead"]);
        }

        /// <summary>
        /// Only the CLOUD save is given HDate and an organization number; its payload is checked
        /// for PUR_MRB and the BD_OwnerOrg owner type.
        /// </summary>
        [Fact]
        public void POStockInBackBill_WiseAndCloud_CarryTheScannedRows()
        {
            SetMode("Kf_POStockInBackBill_ERPMode", "WISE");
            Scan(541, "CGTL041", "1214");
            Assert.True(new ClsKf_POStockInBackBill().set_SavePOStockInBackBill_New(new ClsKf_ICStockBillMain { HInterID = 541, HBillNo = "CGTL041" }, "1102", ref sErrMsg), sErrMsg);
            Assert.Equal(sRows, K3Rows(541, "外购退料单"));

            SetMode("Kf_POStockInBackBill_ERPMode", "CLOUD");
            Scan(542, "CGTL042", "1214");
            Assert.True(new ClsKf_POStockInBackBill().set_SavePOStockInBackBill_New(new ClsKf_ICStockBillMain { HInterID = 542, HBillNo = "CGTL042", HDate = DateTime.Today, HORGANIZATIONSNO = "100" }, "1102", ref sErrMsg), sErrMsg);
            Assert.Equal(sRows, CloudRows("PUR_MRB"));
            Assert.Equal("BD_OwnerOrg", (string)JObject.Parse(ApiClient.Calls[0][2])["Model"]["FOwnerTypeIdHead"]);
        }

        /// <summary>
        /// Three refusals in one test; the shared assertion at the end shows that none of them
        /// reached the cloud client.
        /// </summary>
        [Fact]
        public void Save_EmptyBill_WrongSourceType_EmptyCloudLogin_AreRefused()
        {
            SetMode("Kf_EntrustInBackBill_ERPMode", "WISE");
            // Bill 551 was never scanned, so the WISE save returns false with the no-scan message.
            Assert.False(new ClsKf_EntrustInBackBill().set_SaveEntrustInBackBill_New(new ClsKf_ICStockBillMain { HInterID = 551, HBillNo = "WWTK051" }, "1107", ref sErrMsg));
            Assert.Equal("单据没有扫描记录，不能写入K3！", sErrMsg);
            // Bill 552 has no rows either; the cloud path fails on reading its entries.
            Assert.False(new ClsKf_EntrustOutBackBill().set_SaveEntrustInBackBill_CLD(new ClsKf_EntrustInBackBillMain_CLD { HInterID = 552, HBillNo = "WWTL052", HORGANIZATIONSNO = "100" }, "", ref sErrMsg));
            Assert.Equal("获取子表信息失败！", sErrMsg);

            Scan(553, "WWRK053", "1210");
            ClsKf_EntrustInBillMain oMain = new ClsKf_EntrustInBillMain { HInterID = 553, HBillNo = "WWRK053", HORGANIZATIONSNO = "100" };
            // With source type 1102 the entrust-in cloud save refuses before any login is tried.
            Assert.False(new ClsKf_EntrustInBill().set_SaveEntrustInBill_CLD(oMain, "1102", new Pub_Class.ClsXt_SystemParameterMain(), ref sErrMsg));
            Assert.Equal("错误的源单类型", sErrMsg);
            string sIni = Path.Combine(Pub_Class.ClsPub.AppPath, "HXErp.ini");
            string sText = File.ReadAllText(sIni);
            // Keeps everything before the [CLOUD] header and writes that section with empty Url,
            // Acc, UserName and PassWord; the file must contain the header, or IndexOf gives -1
            // and Substring throws.
            File.WriteAllText(sIni, sText.Substring(0, sText.IndexOf("[CLOUD]")) + "[CLOUD]\nUrl=\nAcc=\nUserName=\nPassWord=\n");
            try
            {
                // With a valid source type 1103, the save now fails at login and reports it as a
                // failed entrust-in bill.
                Assert.False(new ClsKf_EntrustInBill().set_SaveEntrustInBill_CLD(oMain, "1103", new Pub_Class.ClsXt_SystemParameterMain(), ref sErrMsg));
                Assert.Equal("生成委外入库单失败！登录失败！", sErrMsg);
            }
            finally
            {
                // Runs even when an assert fails, so later tests read the original login settings
                // again.
                File.WriteAllText(sIni, sText);
            }
            Assert.Empty(ApiClient.Calls);
        }
    }
}
