using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;
using Pub_Class;
using Xunit;

namespace Tests
{
    /// <summary>Bill numbers, module rights, login and the source-bill lists through BLL.</summary>
    public class BllTests
    {
        public BllTests()
        {
            TestEnv.UseDb();
        }

        [Fact]
        public void MaxBillNoAndID_GivesIdsUniqueAcrossBillTypes_RefusesANumberAlreadyUsed()
        {
            ClsKF_PublicFun oFun = new ClsKF_PublicFun();
            string sBillNo = "", sErr = "";
            long lInterID = 0;
            // The row is saved so that its ID is taken; a second request for another bill type
            // must then return a different ID and a number prefixed with that type.
            Assert.True(oFun.get_MaxBillNoAndID("1201", ref sBillNo, ref lInterID, ref sErr), sErr);
            Model.ClsKF_PonderationBillMain_Temp oRow = new Model.ClsKF_PonderationBillMain_Temp { HInterID = lInterID, HBillNo = sBillNo, HBillType = "1201" };
            Assert.True(new BLL.ClsKF_PonderationBillMain_Temp().set_SavePonderationBillMain_Temp_Source(oRow, ref sErr), sErr);
            string sBillNo2 = "";
            long lInterID2 = 0;
            Assert.True(oFun.get_MaxBillNoAndID("1202", ref sBillNo2, ref lInterID2, ref sErr), sErr);
            Assert.NotEqual(lInterID, lInterID2);
            Assert.StartsWith("1202", sBillNo2);

            // a bill already holds the next number of its type
            oRow.HInterID = lInterID2;
            // With false, CreateBillCode_Prod returns the next number without consuming it, as
            // DataAccessTests shows, so this row now holds the very number that get_MaxBillNoAndID
            // would hand out next.
            oRow.HBillNo = ClsPub.CreateBillCode_Prod("1201", ref sErr, false);
            Assert.True(new BLL.ClsKF_PonderationBillMain_Temp().set_SavePonderationBillMain_Temp_Source(oRow, ref sErr), sErr);
            // On that clash the call fails, still returns the clashing number in sBillNo, and sets
            // the duplicate-bill message.
            Assert.False(oFun.get_MaxBillNoAndID("1201", ref sBillNo, ref lInterID, ref sErr));
            Assert.Equal(oRow.HBillNo, sBillNo);
            Assert.Equal("存在重复单据内码或单据号的单据，不允许新增，请退出后重新登录！", sErr);
        }

        [Fact]
        public void CheckModRight_NeedsTheRight_AndInWiseABoundK3User()
        {
            // With the mode set to wise, the right alone is not enough: only the user bound in
            // Xt_User_K3 passes; one user has the right without a binding, and a third has no
            // right at all.
            TestEnv.Exec("delete from Xt_SystemParameter where HKey='Kf_MateOutBill_ERPMode'; insert into Xt_SystemParameter (HKey,HValue) values ('Kf_MateOutBill_ERPMode','wise');" +
                         "insert into Xt_UserRight values ('王五','Kf_MateOutBill'), ('赵六','Kf_MateOutBill'); insert into Xt_User_K3 (HUserName, HK3UserID) values ('王五', 16394)");
            ClsKF_PublicFun oFun = new ClsKF_PublicFun();
            string sErr = "";
            Assert.True(oFun.CheckModRight("Kf_MateOutBill", "王五", ref sErr));
            Assert.False(oFun.CheckModRight("Kf_MateOutBill", "赵六", ref sErr));
            Assert.Equal("您的用户没有绑定金蝶账号,请与管理员联系！", sErr);
            Assert.False(oFun.CheckModRight("Kf_MateOutBill", "孙七", ref sErr));
            Assert.Equal("您没有权限,请与管理员联系！", sErr);
            // Under CLOUD mode the binding is no longer required, so the unbound user with the
            // right now passes.
            TestEnv.Exec("update Xt_SystemParameter set HValue='CLOUD' where HKey='Kf_MateOutBill_ERPMode'");
            Assert.True(oFun.CheckModRight("Kf_MateOutBill", "赵六", ref sErr));
            // The key is removed so that later tests find the parameter unset again.
            TestEnv.Exec("delete from Xt_SystemParameter where HKey='Kf_MateOutBill_ERPMode'");
        }

        [Fact]
        public void GetUser_FindsTheUserOnlyWithTheRightPassword()
        {
            // The password is stored in the form produced by ClsPub.StrToPsd, which get_User must
            // reproduce from the plain text in order to match it.
            TestEnv.Exec("insert into Xt_User (HUserName, HPassWord) values ('周八', '" + ClsPub.StrToPsd("pw-123") + "')");
            ClsKF_PublicFun oFun = new ClsKF_PublicFun();
            string sErr = "";
            Assert.Equal("周八", oFun.get_User("周八", "pw-123", ref sErr).Tables[0].Rows[0]["HUserName"]);
            Assert.Empty(oFun.get_User("周八", "pw-124", ref sErr).Tables[0].Rows);
        }

        [Fact]
        public void SourceBillList_ReturnsItsBillsFilteredByTheCallersWhere_NullOnABadWhere()
        {
            string sErr = "";
            ClsKf_POStockInBackBill oBill = new ClsKf_POStockInBackBill();
            TestEnv.Exec("insert into Gy_Supplier (HItemID, HName) values (230, '供应商甲');" +
                "insert into IF_SourceBillMain (HBillNo, HBillType, HBillSubType, HSupID) values ('SL1105-1', '1105', 12510, 230), ('SL1105-2', '1105', null, null), ('SL1106-1', '1106', null, null)");
            DataTable dt = oBill.GetKf_POStockInBillList(" Where 单据号 like 'SL%'", ref sErr).Tables[0];
            Assert.Equal("SL1105-1 供应商甲|SL1105-2 ", string.Join("|", dt.Select("", "HBillNo").Select(r => r["HBillNo"] + " " + r["HSupName"])));
            Assert.Equal(0L, Convert.ToInt64(dt.Select("HBillNo='SL1105-2'")[0]["HSupID"]));
            // The caller's clause may also filter on HBillSubType, which should leave only the
            // first bill.
            Assert.Single(oBill.GetKf_POStockInBillList(" Where 单据号 like '%-1' and isnull(HBillSubType,0)=12510 ", ref sErr).Tables[0].Rows);
            // A clause naming an unknown column makes the list call return null instead of
            // throwing.
            Assert.Null(oBill.GetKf_POStockInBillList(" Where HNoSuchColumn=1", ref sErr));
        }
    }
}
