using System;
using System.Data;
using System.IO;
using BLL;
using Kingdee.BOS.WebApi.Client;
using Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Bill saves to the ERP (J24–J27): WISE through the h_p_Kf_…_K3 procedures into K3_ICStockBill, CLOUD through
    /// the WebAPI client stand-in (Save, Submit, Audit) with the bill from CLD_BillHead / CLD_BillEntry.
    /// </summary>
    public class SaveTests
    {
        public SaveTests()
        {
            TestEnv.UseDb();
            ApiClient.Calls.Clear();
        }

        private static void SetMode(string sKey, string sMode)
        {
            TestEnv.Exec("delete from Xt_SystemParameter where HKey='" + sKey + "';insert into Xt_SystemParameter (HKey,HValue) values ('" + sKey + "','" + sMode + "')");
        }

        /// <summary>"HBillType|HSourceType" of the bill written into K3, "" when none.</summary>
        private static string K3Bill(long HInterID)
        {
            DataTable dt = TestEnv.Query("select HBillType, HSourceType from K3_ICStockBill where HInterID=" + HInterID);
            return dt.Rows.Count == 0 ? "" : dt.Rows[0][0] + "|" + dt.Rows[0][1];
        }

        /// <summary>A bill for the cloud: its head and one entry (quantity 2) per material.</summary>
        private static void AddCloudBill(long HInterID, string HBillNo, params string[] sMaterials)
        {
            string sSQL = "insert into CLD_BillHead (HInterID,FBillNo,FSupplierId) values (" + HInterID + ",'" + HBillNo + "','S01')";
            foreach (string sMaterial in sMaterials)
                sSQL += ";insert into CLD_BillEntry (HInterID,FMaterialId,FRealQty,FStockId) values (" + HInterID + ",'" + sMaterial + "','2','CK01')";
            TestEnv.Exec(sSQL);
        }

        /// <summary>The cloud got Save, Submit and Audit of form sFormId with the bill number; Save's data holds sInData.</summary>
        private static void AssertPosted(string sFormId, string HBillNo, params string[] sInData)
        {
            string[] sServices = { ".Save", ".Submit", ".Audit" };
            Assert.Equal(3, ApiClient.Calls.Count);
            for (int i = 0; i < 3; i++)
            {
                Assert.EndsWith(sServices[i], ApiClient.Calls[i][0]);
                Assert.Equal(sFormId, ApiClient.Calls[i][1]);
                Assert.Contains("\"" + HBillNo + "\"", ApiClient.Calls[i][2]);
            }
            foreach (string s in sInData)
                Assert.Contains(s, ApiClient.Calls[0][2]);
        }

        [Fact]
        public void EntrustInBill_WiseWritesK3_CloudPostsInStock()
        {
            string sErrMsg = "";
            SetMode("Kf_EntrustInBill_ERPMode", "WISE");
            Assert.True(new ClsKf_EntrustInBill().set_SaveEntrustInBill_New(new ClsKf_EntrustInBillMain { HInterID = 24001, HBillNo = "WWRK24001" }, "1103", ref sErrMsg));
            Assert.Equal("保存成功！WWRK24001", sErrMsg);
            Assert.Equal("委外入库单|1103", K3Bill(24001));

            SetMode("Kf_EntrustInBill_ERPMode", "CLOUD");
            AddCloudBill(24002, "WWRK24002", "M01");
            Assert.True(new ClsKf_EntrustInBill().set_SaveEntrustInBill_New(new ClsKf_EntrustInBillMain { HInterID = 24002, HBillNo = "WWRK24002", HORGANIZATIONSNO = "100" }, "1103", ref sErrMsg));
            Assert.Equal("保存成功！WWRK24002", sErrMsg);
            AssertPosted("STK_InStock", "WWRK24002", "\"FNumber\":\"M01\"", "\"FRealQty\":2");
        }

        [Fact]
        public void EntrustInBackBill_WiseWritesK3()
        {
            string sErrMsg = "";
            SetMode("Kf_EntrustInBackBill_ERPMode", "WISE");
            Assert.True(new ClsKf_EntrustInBackBill().set_SaveEntrustInBackBill_New(new ClsKf_ICStockBillMain { HInterID = 25001, HBillNo = "WWTK25001" }, "1103", ref sErrMsg));
            Assert.Equal("保存成功！WWTK25001", sErrMsg);
            Assert.Equal("委外退库单|1103", K3Bill(25001));
        }

        [Fact]
        public void EntrustOutBackBill_WiseWritesK3_CloudPostsReturnMaterial()
        {
            string sErrMsg = "";
            SetMode("Kf_EntrustOutBackBill_ERPMode", "WISE");
            Assert.True(new ClsKf_EntrustOutBackBill().set_SaveEntrustOutBackBill_New(new ClsKf_ICStockBillMain { HInterID = 26001, HBillNo = "WWTL26001" }, "1104", ref sErrMsg));
            Assert.Equal("保存成功！WWTL26001", sErrMsg);
            Assert.Equal("委外退料单|1104", K3Bill(26001));

            AddCloudBill(26002, "WWTL26002", "M01", "M02");
            Assert.True(new ClsKf_EntrustOutBackBill().set_SaveEntrustInBackBill_CLD(new ClsKf_EntrustInBackBillMain_CLD { HInterID = 26002, HBillNo = "WWTL26002", HORGANIZATIONSNO = "100" }, "", ref sErrMsg));
            Assert.Equal("保存成功！WWTL26002", sErrMsg);
            AssertPosted("SUB_RETURNMTRL", "WWTL26002", "\"FNumber\":\"M01\"", "\"FNumber\":\"M02\"", "\"FRealQty\":2");
        }

        [Fact]
        public void POStockInBackBill_WiseWritesK3_CloudPostsPurchaseReturn()
        {
            string sErrMsg = "";
            SetMode("Kf_POStockInBackBill_ERPMode", "WISE");
            Assert.True(new ClsKf_POStockInBackBill().set_SavePOStockInBackBill_New(new ClsKf_ICStockBillMain { HInterID = 27001, HBillNo = "CGTL27001" }, "1102", ref sErrMsg));
            Assert.Equal("保存成功！CGTL27001", sErrMsg);
            Assert.Equal("外购退料单|1102", K3Bill(27001));

            SetMode("Kf_POStockInBackBill_ERPMode", "CLOUD");
            AddCloudBill(27002, "CGTL27002", "M01");
            Assert.True(new ClsKf_POStockInBackBill().set_SavePOStockInBackBill_New(new ClsKf_ICStockBillMain { HInterID = 27002, HBillNo = "CGTL27002", HDate = DateTime.Today, HORGANIZATIONSNO = "100" }, "1102", ref sErrMsg));
            Assert.Equal("保存成功！CGTL27002", sErrMsg);
            AssertPosted("PUR_MRB", "CGTL27002", "\"FNumber\":\"M01\"", "\"FRealQty\":2");
        }

        [Fact]
        public void Save_RefusedBill_NoEntries_NoCloudLogin_FailWithTheReason()
        {
            string sErrMsg = "";
            SetMode("Kf_EntrustInBackBill_ERPMode", "WISE");
            Assert.False(new ClsKf_EntrustInBackBill().set_SaveEntrustInBackBill_New(new ClsKf_ICStockBillMain { HInterID = 28001, HBillNo = "" }, "1103", ref sErrMsg));
            Assert.Equal("单据号为空！", sErrMsg);

            AddCloudBill(28002, "WWTL28002");
            Assert.False(new ClsKf_EntrustOutBackBill().set_SaveEntrustInBackBill_CLD(new ClsKf_EntrustInBackBillMain_CLD { HInterID = 28002, HBillNo = "WWTL28002", HORGANIZATIONSNO = "100" }, "", ref sErrMsg));
            Assert.Equal("获取子表信息失败！", sErrMsg);

            AddCloudBill(28003, "WWRK28003", "M01");
            string sIni = Path.Combine(Pub_Class.ClsPub.AppPath, "HXErp.ini");
            string sText = File.ReadAllText(sIni);
            File.WriteAllText(sIni, sText.Substring(0, sText.IndexOf("[CLOUD]")));
            try
            {
                Assert.False(new ClsKf_EntrustInBill().set_SaveEntrustInBill_CLD(new ClsKf_EntrustInBillMain { HInterID = 28003, HBillNo = "WWRK28003", HORGANIZATIONSNO = "100" }, "1103", new Pub_Class.ClsXt_SystemParameterMain(), ref sErrMsg));
                Assert.StartsWith("获取金蝶云登录信息失败！", sErrMsg);
            }
            finally
            {
                File.WriteAllText(sIni, sText);
            }
            Assert.Empty(ApiClient.Calls);
        }

        [Fact]
        public void Save_WrongSourceType_UnknownMode_Fail()
        {
            string sErrMsg = "";
            ClsKf_EntrustInBillMain oMain = new ClsKf_EntrustInBillMain { HInterID = 28004, HBillNo = "WWRK28004", HORGANIZATIONSNO = "100" };
            AddCloudBill(28004, "WWRK28004", "M01");
            SetMode("Kf_EntrustInBill_ERPMode", "CLOUD");
            Assert.False(new ClsKf_EntrustInBill().set_SaveEntrustInBill_New(oMain, "1102", ref sErrMsg));
            Assert.Equal("错误的源单类型", sErrMsg);

            SetMode("Kf_EntrustInBill_ERPMode", "EAS");
            Assert.False(new ClsKf_EntrustInBill().set_SaveEntrustInBill_New(oMain, "1103", ref sErrMsg));
            Assert.StartsWith("保存委外入库单失败！", sErrMsg);
            Assert.Empty(ApiClient.Calls);
            Assert.Equal("", K3Bill(28004));
        }
    }
}
