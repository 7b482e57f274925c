using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using Pub_Class;
using Xunit;

namespace Tests
{
    /// <summary>J20–J23: bill numbers, module rights, login and the source-bill lists through BLL.</summary>
    public class BllTests
    {
        public BllTests()
        {
            TestEnv.UseDb();
        }

        [Fact]
        public void MaxBillNoAndID_GivesNewNumbers_RefusesOneAlreadyUsed()
        {
            ClsKF_PublicFun oFun = new ClsKF_PublicFun();
            string sBillNo = "", sErr = "";
            long lInterID = 0;
            Assert.True(oFun.get_MaxBillNoAndID("J20", ref sBillNo, ref lInterID, ref sErr));
            string sBillNo2 = "";
            long lInterID2 = 0;
            Assert.True(oFun.get_MaxBillNoAndID("J20", ref sBillNo2, ref lInterID2, ref sErr));
            Assert.NotEqual(sBillNo, sBillNo2);
            Assert.Equal(lInterID + 1, lInterID2);

            string sNext = ClsPub.CreateBillCode_Prod("J20", ref sErr, false);
            TestEnv.Exec("insert into KF_PonderationBillMain_Temp (HInterID, HBillNo, HBillType) values (-20, '" + sNext + "', 'J20')");
            Assert.False(oFun.get_MaxBillNoAndID("J20", ref sBillNo, ref lInterID, ref sErr));
            Assert.Equal(sNext, sBillNo);
            Assert.Equal("存在重复单据内码或单据号的单据，不允许新增，请退出后重新登录！", sErr);
        }

        [Fact]
        public void CheckModRight_NeedsTheRight_AndInWiseABoundK3User()
        {
            TestEnv.Exec("delete from Xt_SystemParameter where HKey='Kf_MateOutBill_ERPMode'; insert into Xt_SystemParameter (HKey,HValue) values ('Kf_MateOutBill_ERPMode','wise');" +
                         "insert into Xt_UserRight values ('j21a','Kf_MateOutBill'), ('j21b','Kf_MateOutBill'); insert into Xt_User_K3 (HUserName, HK3UserID) values ('j21a', 16394)");
            ClsKF_PublicFun oFun = new ClsKF_PublicFun();
            string sErr = "";
            Assert.True(oFun.CheckModRight("Kf_MateOutBill", "j21a", ref sErr));
            Assert.False(oFun.CheckModRight("Kf_MateOutBill", "j21b", ref sErr));
            Assert.Equal("您的用户没有绑定金蝶账号,请与管理员联系！", sErr);
            Assert.False(oFun.CheckModRight("Kf_MateOutBill", "j21c", ref sErr));
            Assert.Equal("您没有权限,请与管理员联系！", sErr);
            TestEnv.Exec("update Xt_SystemParameter set HValue='CLOUD' where HKey='Kf_MateOutBill_ERPMode'");
            Assert.True(oFun.CheckModRight("Kf_MateOutBill", "j21b", ref sErr));
            TestEnv.Exec("delete from Xt_SystemParameter where HKey='Kf_MateOutBill_ERPMode'");
        }

        [Fact]
        public void GetUser_FindsTheUserOnlyWithTheRightPassword()
        {
            TestEnv.Exec("insert into Xt_User (HUserName, HPassWord) values ('j22', '" + ClsPub.StrToPsd("pw-123") + "')");
            ClsKF_PublicFun oFun = new ClsKF_PublicFun();
            string sErr = "";
            Assert.Equal("j22", oFun.get_User("j22", "pw-123", ref sErr).Tables[0].Rows[0]["HUserName"]);
            Assert.Empty(oFun.get_User("j22", "pw-124", ref sErr).Tables[0].Rows);
        }

        [Fact]
        public void SourceBillLists_ReturnTheirBillsFilteredByTheCallersWhere()
        {
            string sErr = "";
            var oLists = new Dictionary<string, Func<string, DataSet>>
            {
                { "1250", s => new ClsKF_ChangeBoxBill().GetKF_ChangeBoxBillList(s, ref sErr) },
                { "1107", s => new ClsKf_EntrustInBackBill().GetKf_EntrustInBillList(s, ref sErr) },
                { "1104", s => new ClsKf_EntrustInBackBill().GetWW_WWOrderBackBillList(s, ref sErr) },
                { "1103", s => new ClsKf_EntrustInBill().GetWW_WWOrderBillList(s, ref sErr) },
                { "1108", s => new ClsKf_EntrustOutBackBill().GetKf_EntrustOutBillList(s, ref sErr) },
                { "1110", s => new ClsKf_EntrustOutBackBill().GetWW_WWPPBomBackList(s, ref sErr) },
                { "1105", s => new ClsKf_POStockInBackBill().GetKf_POStockInBillList(s, ref sErr) },
                { "1106", s => new ClsKf_POStockInBackBill().GetCg_POInStockBackBillList(s, ref sErr) },
                { "1102", s => new ClsKf_POStockInBackBill().GetCg_POOrderBackBillList(s, ref sErr) },
            };
            TestEnv.Exec("insert into Gy_Supplier (HItemID, HName) values (230, '供应商甲')");
            foreach (string sType in oLists.Keys)
                TestEnv.Exec("insert into IF_SourceBillMain (HBillNo, HBillType, HBillSubType, HSupID) values ('J23-" + sType + "-1', '" + sType + "', 12510, 230), ('J23-" + sType + "-2', '" + sType + "', null, null)");
            foreach (KeyValuePair<string, Func<string, DataSet>> oList in oLists)
            {
                DataTable dt = oList.Value(" Where 单据号 like '%" + oList.Key + "-2'").Tables[0];
                Assert.Single(dt.Rows);
                Assert.Equal("J23-" + oList.Key + "-2", dt.Rows[0]["HBillNo"]);
                Assert.Equal(0L, Convert.ToInt64(dt.Rows[0]["HSupID"]));
                Assert.Equal(2, oList.Value(" Where 单据号 like 'J23-%'").Tables[0].Rows.Count);
            }
            DataRow oRow = oLists["1105"](" Where 单据号 like '%1105-1' and isnull(HBillSubType,0)=12510 ").Tables[0].Rows[0];
            Assert.Equal("供应商甲", oRow["HSupName"]);
            Assert.Null(oLists["1102"](" Where HNoSuchColumn=1"));
        }
    }
}
