using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;
using Xunit;

namespace Tests
{
    /// <summary>SQL on the ERP databases, account sets, ADO helpers, the INSERT builder, system parameters and the database parts of ClsPub, through the stand-in.</summary>
    public class DataAccessTests
    {
        public DataAccessTests()
        {
            TestEnv.UseDb();
        }

        [Fact]
        public void ClsCN_RunsSql_AllResultSets_Transactions_Errors()
        {
            TestEnv.Exec("create table T_Cn (HItemID int, HName text)");
            ClsCN oCn = new ClsCN();
            oCn.RunProc("insert into T_Cn values (1,'甲')");
            string sReturn = "";
            oCn.RunProc("insert into T_Cn values (2,'乙')", ref sReturn);
            // Two statements in one call come back as two tables in a single DataSet, in statement
            // order.
            DataSet ds = oCn.RunProcReturn("select HName from T_Cn where HItemID=1; select count(*) as n from T_Cn", "T_Cn");
            Assert.Equal("甲", ds.Tables[0].Rows[0]["HName"]);
            Assert.Equal(2, ds.Tables[1].Rows[0]["n"]);

            oCn.BeginTran();
            oCn.RunProc("insert into T_Cn values (3,'丙')");
            // Inside the transaction the uncommitted row counts: 3 rows; after the rollback only
            // rows 1, 2 and the committed 4 remain, so the count is again 3.
            Assert.Equal(3, oCn.RunProcReturn("select count(*) from T_Cn", "T_Cn").Tables[0].Rows[0][0]);
            oCn.RollBack();
            oCn.BeginTran();
            oCn.RunProc("insert into T_Cn values (4,'丁')");
            oCn.Commit();
            Assert.Equal(3, TestEnv.Query("select count(*) from T_Cn").Rows[0][0]);

            // Both RunProc overloads throw SqlException for a missing table; the ref overload also
            // leaves the error text, naming the table, in sReturn.
            Assert.ThrowsAny<SqlException>(() => oCn.RunProc("insert into T_Missing values (1)"));
            Assert.ThrowsAny<SqlException>(() => oCn.RunProc("insert into T_Missing values (1)", ref sReturn));
            Assert.Contains("T_Missing", sReturn);
            // RunProcReturn does not throw here; it returns null instead.
            Assert.Null(oCn.RunProcReturn("select * from T_Missing", "T"));
            oCn.CnClose();
            oCn.CnDispose();
        }

        [Fact]
        public void K3Connections_ReadTheirOwnSection()
        {
            // Each K3 class must report its own configuration section as sDataBase and still reach
            // a working database.
            ClsSqlHelper[] oCns = { new ClsCNK3(), new ClsCNK32(), new ClsCNK33() };
            string[] sSections = { "K3Erp", "K32Erp", "K33Erp" };
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(sSections[i], oCns[i].sDataBase);
                Assert.Equal(1, oCns[i].RunProcReturn("select 1", "t").Tables[0].Rows[0][0]);
            }
        }

        [Fact]
        public void GetDataBase_FindsTheAccountSetsDatabase()
        {
            TestEnv.Exec("insert into HDSystem_DataBases values ('01','HX_WMS01','AIS2020')");
            ClsCNmaster oCn = new ClsCNmaster();
            string sK3 = "";
            // The account-set string is read as number, hyphen, name; the name goes to
            // ClsPub.AccName and the K3 database name comes back through the ref argument.
            Assert.Equal("HX_WMS01", oCn.GetDataBase("01-总公司", ref sK3));
            Assert.Equal("AIS2020", sK3);
            Assert.Equal("总公司", ClsPub.AccName);
            Assert.Equal("HX_WMS01", oCn.GetDataBase("01-总公司"));
            // An unknown number yields an empty database name but still sets ClsPub.AccNumber; a
            // string with no hyphen throws IndexOutOfRangeException.
            Assert.Equal("", oCn.GetDataBase("99-分公司"));
            Assert.Equal("99", ClsPub.AccNumber);
            Assert.ThrowsAny<IndexOutOfRangeException>(() => oCn.GetDataBase("01"));
        }

        [Fact]
        public void SQLHelper222_EveryMethod()
        {
            TestEnv.Exec("create table T_Helper (HItemID int, HName text)");
            // ExecuteSql returns the number of rows affected, here 1.
            Assert.Equal(1, SQLHelper222.ExecuteSql("insert into T_Helper values (1,'a')"));
            Assert.Equal(1, SQLHelper222.ExecuteNonQuery("", CommandType.Text, "insert into T_Helper values (@id,@name)",
                MySqlParameter.CreateSqlParamter("@id", SqlDbType.Int, 2), MySqlParameter.CreateSqlParamter("@name", SqlDbType.NVarChar, "b", 50, ParameterDirection.Input)));
            SqlTransaction oTran = SQLHelper222.GetSqlTransaction();
            SQLHelper222.ExecuteNonQuery(oTran, CommandType.Text, "insert into T_Helper values (3,'c')");
            oTran.Rollback();
            // A failing statement rolls back the whole list, so row 4 is gone; the list with an
            // empty string still succeeds, so the table ends with rows 1, 2 and 5.
            Assert.False(SQLHelper222.ExecuteSqlTran(new ArrayList { "insert into T_Helper values (4,'d')", "insert into T_Missing values (1)" }));
            Assert.True(SQLHelper222.ExecuteSqlTran(new ArrayList { "insert into T_Helper values (5,'e')", "" }));
            Assert.Equal(3, SQLHelper222.Query("select * from T_Helper", "T_Helper").Tables["T_Helper"].Rows.Count);
            Assert.Equal("b", SQLHelper222.ExecuteDataTable("select HName from T_Helper where HItemID=2").Rows[0][0]);
            Assert.Equal(5, SQLHelper222.GetSingle("select max(HItemID) from T_Helper"));
            // A query that finds no row makes GetSingle return null.
            Assert.Null(SQLHelper222.GetSingle("select HName from T_Helper where HItemID=9"));
            Assert.ThrowsAny<Exception>(() => SQLHelper222.ExecuteSql("delete from T_Missing"));

            TestEnv.Exec("insert into Xt_User_K3 (HUserName, HK3UserID) values ('钱九', 16394)");
            // A fresh parameter array is built for every call because a SqlParameter cannot belong
            // to two commands' collections at once.
            IDataParameter[] Params() { return new IDataParameter[] { new SqlParameter("@HUserName", "钱九") }; }
            using (SqlDataReader oReader = SQLHelper222.RunProcedure("h_p_K3_User", Params()))
            {
                Assert.True(oReader.Read());
                // HK3UserID is stored as bigint, so the reader yields a long.
                Assert.Equal(16394L, oReader["HK3UserID"]);
            }
            int iRows;
            // This overload returns the procedure's return value, 0 here, and gives the rows
            // affected through iRows.
            Assert.Equal(0, SQLHelper222.RunProcedure("h_p_K3_User", Params(), out iRows));
            Assert.Equal(1, SQLHelper222.RunProcedure("h_p_K3_User", Params(), "K3_User").Tables["K3_User"].Rows.Count);
            Assert.Equal(1, SQLHelper222.RunProcedure("h_p_K3_User", Params(), "K3_User", 30).Tables[0].Rows.Count);
            SQLHelper222.Conn = new SqlConnection(TestEnv.sConnString);
            SQLHelper222.Conn.Open();
            SQLHelper222.close();
            Assert.Equal(ConnectionState.Closed, SQLHelper222.Conn.State);
        }

        [Fact]
        public void SQLEdit_BuildsAnInsertThatRuns()
        {
            TestEnv.Exec("create table T_Edit (HName text, HQty float, HFlag bit, HDate datetime, HID bigint)");
            ClsSQLEdit oEdit = new ClsSQLEdit();
            oEdit.set_BeginStr("T_Edit");
            // Ending the statement with no fields added leaves sSQL_Last empty.
            oEdit.set_EndStr();
            Assert.Equal("", oEdit.sSQL_Last);
            oEdit.set_BeginStr("T_Edit");
            oEdit.set_AddFiled("HName", "O'Neil");
            oEdit.set_AddFiled("HQty", 2.5);
            oEdit.set_AddFiled("HFlag", true);
            oEdit.set_AddFiled("HDate", "getdate()");
            oEdit.set_AddFiled("HID", 7L);
            oEdit.set_EndStr();
            // Text is quoted with single quotes doubled, true becomes 1, getdate() is left
            // unquoted so the server evaluates it, and numbers appear as written.
            Assert.Equal("Insert into T_Edit(HName,HQty,HFlag,HDate,HID)   values('O''Neil',2.5,1,getdate(),7)", oEdit.sSQL_Last);
            new ClsCN().RunProc(oEdit.sSQL_Last);
            DataRow oRow = TestEnv.Query("select * from T_Edit").Rows[0];
            Assert.Equal("O'Neil", oRow["HName"]);
            Assert.Equal(true, oRow["HFlag"]);
            Assert.Equal(DateTime.Today, ((DateTime)oRow["HDate"]).Date);
        }

        [Fact]
        public void SystemParameter_AddBillSavesUnderTheKeys_ShowBillLoadsThem()
        {
            TestEnv.Exec("delete from Xt_SystemParameter; insert into Xt_SystemParameter (HKey,HValue) values ('WMS_OneKeyMode','N'), ('Unknown_Key','x')");
            ClsXt_SystemParameter oSys = new ClsXt_SystemParameter();
            string sReturn = "";
            Assert.True(oSys.ShowBill(ref sReturn));
            Assert.Equal("N", oSys.omodel.WMS_OneKeyMode);
            // A key with no row loads as an empty string, and a key the model does not know is
            // ignored.
            Assert.Equal("", oSys.omodel.Kf_MateOutBill_ERPMode);

            ClsXt_SystemParameterMain oItem = new ClsXt_SystemParameterMain { Kf_MateOutBill_ERPMode = "WISE", WMS_CampanyName = "公司", WMS_OneKeyMode = "Y" };
            oSys.DetailColl.Add(oItem);
            Assert.True(oSys.AddBill(ref sReturn));
            Assert.Equal("新增成功！", sReturn);
            ClsXt_SystemParameter oSys2 = new ClsXt_SystemParameter();
            oSys2.ShowBill(ref sReturn);
            Assert.Equal("WISE", oSys2.omodel.Kf_MateOutBill_ERPMode);
            Assert.Equal("公司", oSys2.omodel.WMS_CampanyName);
            Assert.Equal("Y", oSys2.omodel.WMS_OneKeyMode);
            // Saving again replaced the existing WMS_OneKeyMode row instead of adding a second
            // one.
            Assert.Equal(1, TestEnv.Query("select count(*) from Xt_SystemParameter where HKey='WMS_OneKeyMode'").Rows[0][0]);
            TestEnv.Exec("delete from Xt_SystemParameter");
        }

        [Fact]
        public void BillIDs_AreNewAndDistinct_RightsComeFromTheTable()
        {
            string sErr = "";
            long lID1 = ClsPub.CreateBillID("0001", ref sErr);
            long lID2 = ClsPub.CreateBillID("0001", ref sErr);
            Assert.True(lID1 > 0);
            // IDs for one key are consecutive: the second call gives the first plus 1.
            Assert.Equal(lID1 + 1, lID2);
            string sNo = ClsPub.CreateBillCode_Prod("T901", ref sErr, true);
            // With true the number is used up; with false the next number is only returned, so the
            // next true call must give a different number.
            Assert.Equal("T901000001", sNo);
            Assert.Equal("T901000002", ClsPub.CreateBillCode_Prod("T901", ref sErr, false));
            Assert.NotEqual(sNo, ClsPub.CreateBillCode_Prod("T901", ref sErr, true));

            TestEnv.Exec("insert into Xt_UserRight values ('张三','Kf_EntrustInBill')");
            // Security_Log grants access only to a user who has a row for the module in
            // Xt_UserRight.
            Assert.True(ClsPub.Security_Log("Kf_EntrustInBill", 1, false, "张三"));
            Assert.False(ClsPub.Security_Log("Kf_EntrustInBill", 1, false, "李四"));
        }
    }
}
