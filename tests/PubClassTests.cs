/*
 * Checks the shared helpers: ClsPub's tolerant conversions, ClsIni's reading and writing of ini
 * files, saving and restoring DataGridView column widths, and ClsGridViewFun's list of editable
 * columns and its row adding, deleting and numbering. Files go into new TestEnv.NewDir
 * directories.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Pub_Class;
using Xunit;

namespace Tests
{
    public class PubClassTests
    {
        [Fact]
        public void Conversions_GiveDefaultsForNullDBNullAndBadText()
        {
            // Null-like or unparsable input gives an empty string, 0 or false rather than an
            // exception. isInt trims spaces, and isBool accepts true, "True" and "1".
            Assert.Equal("", ClsPub.isStrNull(DBNull.Value));
            Assert.Equal("3", ClsPub.isStrNull(3));
            Assert.Equal(0, ClsPub.isLong("abc"));
            Assert.Equal(-3, ClsPub.isInt(" -3 "));
            Assert.Equal(1.5, ClsPub.isDoule("1.5"));
            Assert.Equal(0, ClsPub.isDoule("x"));
            Assert.False(ClsPub.isBool(0));
            Assert.False(ClsPub.isBool("no"));
            Assert.True(ClsPub.isBool(true));
            Assert.True(ClsPub.isBool("True"));
            Assert.True(ClsPub.isBool("1"));
            Assert.Equal("1", ClsPub.BoolToString(true));
            Assert.Equal("0", ClsPub.BoolToString(false));
        }

        [Fact]
        public void Ini_MissingGivesNotFound_WriteThenRead()
        {
            string sDir = TestEnv.NewDir();
            string sFile = sDir + "\\a.ini";
            // ReadIni returns the marker 没有找到！ for a missing file, key or section. An empty value
            // written with WriteIni reads back as empty, which is distinct from missing, and a
            // second write to K replaces the first.
            Assert.Equal("没有找到！", ClsIni.ReadIni("S", "K", sFile));
            Assert.True(ClsIni.WriteIni("S", "K", "值1", sFile));
            Assert.True(ClsIni.WriteIni("S", "K2", "", sFile));
            Assert.True(ClsIni.WriteIni("S", "K", "值2", sFile));
            Assert.Equal("值2", ClsIni.ReadIni("S", "K", sFile));
            Assert.Equal("", ClsIni.ReadIni("S", "K2", sFile));
            Assert.Equal("没有找到！", ClsIni.ReadIni("S", "K3", sFile));
            Assert.Equal("没有找到！", ClsIni.ReadIni("T", "K", sFile));
        }

        [Fact]
        public void GridLayout_SavedAndRestored_NothingWhenColumnsDiffer()
        {
            string sDir = TestEnv.NewDir();
            DataGridView grd = new DataGridView();
            grd.Columns.Add("a", "A");
            grd.Columns.Add("b", "B");
            grd.Columns[0].Width = 55;
            grd.Columns[1].Width = 77;
            // DefaultGridView sets every width to 100; GetGridView then puts back the 55 and 77
            // saved under frmX.
            ClsPub.SaveGridView(grd, "frmX", sDir);
            ClsPub.DefaultGridView(grd);
            Assert.Equal(100, grd.Columns[0].Width);
            ClsPub.GetGridView(grd, "frmX", sDir);
            Assert.Equal(55, grd.Columns[0].Width);
            Assert.Equal(77, grd.Columns[1].Width);

            // With a third column, the saved two-column layout no longer applies, so the width of
            // 60 is kept; the unknown key frmY changes nothing either.
            grd.Columns.Add("c", "C");
            grd.Columns[0].Width = 60;
            ClsPub.GetGridView(grd, "frmX", sDir);
            Assert.Equal(60, grd.Columns[0].Width);
            ClsPub.GetGridView(grd, "frmY", sDir);
            Assert.Equal(60, grd.Columns[0].Width);
        }

        [Fact]
        public void GridViewFun_EditColumns_AddDeleteRows_NullRows_Numbers()
        {
            // NoCol 1 is the numbering column that Sub_AddRow fills.
            ClsGridViewFun oFun = new ClsGridViewFun { NoCol = 1, DisplayNoCol = true };
            Assert.False(oFun.FindAllowEditCol(2));
            // The editable list is built from column numbers given as text, and an empty array
            // clears it.
            oFun.BuildAllowEditCols(new[] { "2", "3" });
            Assert.True(oFun.FindAllowEditCol(3));
            Assert.False(oFun.FindAllowEditCol(1));
            oFun.BuildAllowEditCols(new string[0]);
            Assert.False(oFun.FindAllowEditCol(2));

            Form oFrm = new Form();
            DataGridView grd = oFun.ogrdMain;
            grd.AllowUserToAddRows = false;
            oFrm.Controls.Add(grd);
            grd.Columns.Add("flag", "");
            grd.Columns.Add("no", "序号");
            grd.Columns.Add("name", "名称");
            TestEnv.ShowDialog(oFrm, () =>
            {
                // On an empty grid, Sub_AddRow adds one row numbered 1.
                oFun.Sub_AddRow();
                Assert.Equal("1", grd.Rows[0].Cells[1].Value);
                grd.Rows.Add("*", "", "物料A");
                grd.Rows.Add("*", "", "");
                // One of the three rows counts as empty, and while it is there, adding from row 1
                // leaves three rows.
                Assert.Equal(1, oFun.GetNullRows());
                grd.CurrentCell = grd.Rows[1].Cells[2];
                oFun.Sub_AddRow();
                Assert.Equal(3, grd.RowCount);
                // Once row 2 has a name, no row is empty. Adding from row 1 then inserts a row in
                // its place, which moves 物料A to index 2, renumbered 3.
                grd.Rows[2].Cells[2].Value = "物料B";
                Assert.Equal(0, oFun.GetNullRows());
                grd.CurrentCell = grd.Rows[1].Cells[2];
                oFun.Sub_AddRow();
                Assert.Equal(4, grd.RowCount);
                Assert.Equal("物料A", grd.Rows[2].Cells[2].Value);
                Assert.Equal("3", grd.Rows[2].Cells[1].Value);

                // The delete asks for confirmation: answering Cancel keeps the row, and OK deletes
                // it.
                TestEnv.MessageBoxAnswer = DialogResult.Cancel;
                grd.CurrentCell = grd.Rows[2].Cells[2];
                oFun.Sub_DelRow();
                TestEnv.MessageBoxAnswer = DialogResult.OK;
                Assert.Equal("物料A", grd.Rows[2].Cells[2].Value);
                oFun.Sub_DelRow();
                // The count stays at 4 and the last row is numbered 4, so a numbered row takes the
                // deleted row's place at the end.
                Assert.Equal(4, grd.RowCount);
                Assert.Equal("物料B", grd.Rows[2].Cells[2].Value);
                Assert.Equal("4", grd.Rows[3].Cells[1].Value);
                // a row added on the last row is numbered too
                grd.CurrentCell = grd.Rows[3].Cells[2];
                oFun.Sub_AddRow();
                Assert.Equal("5", grd.Rows[4].Cells[1].Value);
                oFrm.Close();
            });
        }
    }
}
