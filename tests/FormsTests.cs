/*
 * Opens the small message, naming, pick-list and column-hiding dialogs with TestEnv.ShowDialog and
 * acts on them while they are open. Afterwards it checks what the caller reads: isOk, OKTag or the
 * current row. The pick lists and the column dialog store their layout in grdWidth.wyini under
 * ClsPub.AppPath. Each test that depends on that file therefore points AppPath at a fresh
 * directory first, then reads the layout back from a second dialog or from the file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Pub_Class;
using Pub_Control;
using Xunit;

namespace Tests
{
    public class FormsTests
    {
        [Fact]
        public void ErrMsgBox_ShowsTheText_OkCloses()
        {
            ErrMsgBox oFrm = new ErrMsgBox();
            oFrm.txtHErrMsg.Text = "保存失败！";
            bool bShown = false;
            // Visible is read inside the callback, while the dialog is open; clicking cmdOK is
            // what lets ShowDialog return.
            TestEnv.ShowDialog(oFrm, () => { bShown = oFrm.txtHErrMsg.Visible; TestEnv.Field<Button>(oFrm, "cmdOK").PerformClick(); });
            Assert.True(bShown);
        }

        [Fact]
        public void SetName_OkGivesName_CancelIsNotOk()
        {
            frm_SetName oFrm = new frm_SetName();
            // The same form is reused: OK sets isOk, and a later Cancel clears it again.
            TestEnv.ShowDialog(oFrm, () => { oFrm.txtHName.Text = "方案一"; TestEnv.Field<Button>(oFrm, "cmdOK").PerformClick(); });
            Assert.True(oFrm.isOk);
            TestEnv.ShowDialog(oFrm, () => TestEnv.Field<Button>(oFrm, "cmdCancel").PerformClick());
            Assert.False(oFrm.isOk);
        }

        private static void FillMenu(DataGridView grd)
        {
            // Two columns and two warehouses, the content both pick lists are given.
            grd.Columns.Add("HNumber", "代码");
            grd.Columns.Add("HName", "名称");
            grd.Rows.Add("01", "原料仓");
            grd.Rows.Add("02", "成品仓");
        }

        [Fact]
        public void DownMenu_EnterPicksAndSavesLayout_EscCancels()
        {
            // A fresh directory holds no saved widths, so the 150 read later can only come from
            // the first dialog.
            ClsPub.AppPath = TestEnv.NewDir();
            frmDownMenu oFrm = new frmDownMenu { sTitle = "仓库" };
            FillMenu(oFrm.grdMain);
            TestEnv.ShowDialog(oFrm, () =>
            {
                oFrm.grdMain.Columns[1].Width = 150;
                oFrm.grdMain.CurrentCell = oFrm.grdMain.Rows[1].Cells[0];
                // Enter on row 1 picks 成品仓, setting isOk to 1 and OKTag to OK. The widths are
                // saved too, since the next list titled 仓库 opens with 150.
                TestEnv.Raise(oFrm, "grdMain_KeyDown", new KeyEventArgs(Keys.Return));
            });
            Assert.Equal(1, oFrm.isOk);
            Assert.Equal(ClsPub.Enum_OKTag.OK, oFrm.OKTag);
            Assert.Equal("成品仓", oFrm.grdMain.CurrentRow.Cells[1].Value);

            frmDownMenu oFrm2 = new frmDownMenu { sTitle = "仓库" };
            FillMenu(oFrm2.grdMain);
            int iWidth = 0;
            // Escape cancels, leaving isOk at 0 and OKTag at Cancel.
            TestEnv.ShowDialog(oFrm2, () => { iWidth = oFrm2.grdMain.Columns[1].Width; TestEnv.Raise(oFrm2, "grdMain_KeyDown", new KeyEventArgs(Keys.Escape)); });
            Assert.Equal(150, iWidth);
            Assert.Equal(0, oFrm2.isOk);
            Assert.Equal(ClsPub.Enum_OKTag.Cancel, oFrm2.OKTag);

            // Enter on an empty list picks nothing
            frmDownMenu oFrm3 = new frmDownMenu { sTitle = "仓库" };
            oFrm3.grdMain.Columns.Add("HNumber", "代码");
            int iOk = -1;
            // On a grid with no rows, Enter leaves isOk at 0; the test closes the dialog itself.
            TestEnv.ShowDialog(oFrm3, () => { TestEnv.Raise(oFrm3, "grdMain_KeyDown", new KeyEventArgs(Keys.Return)); iOk = oFrm3.isOk; oFrm3.Close(); });
            Assert.Equal(0, iOk);
        }

        [Fact]
        public void DownMenuYt_EnterPicks_EscCancels()
        {
            ClsPub.AppPath = TestEnv.NewDir();
            frmDownMenu_yt oFrm = new frmDownMenu_yt { sTitle = "物料" };
            FillMenu(oFrm.grdMain);
            TestEnv.ShowDialog(oFrm, () => { oFrm.grdMain.CurrentCell = oFrm.grdMain.Rows[0].Cells[0]; TestEnv.Raise(oFrm, "grdMain_KeyDown", new KeyEventArgs(Keys.Return)); });
            Assert.Equal(ClsPub.Enum_OKTag.OK, oFrm.OKTag);
            Assert.Equal("01", oFrm.grdMain.CurrentRow.Cells[0].Value);
            // The pick saves widths in section GridWidth under the form's Name plus the title;
            // ReadIni returns 没有找到！ only for a missing entry.
            Assert.NotEqual("没有找到！", ClsIni.ReadIni("GridWidth", oFrm.Name + "物料", ClsPub.AppPath + "\\grdWidth.wyini"));
            TestEnv.ShowDialog(oFrm, () => TestEnv.Raise(oFrm, "grdMain_KeyDown", new KeyEventArgs(Keys.Escape)));
            Assert.Equal(ClsPub.Enum_OKTag.Cancel, oFrm.OKTag);

            // Enter on an empty list picks nothing
            frmDownMenu_yt oFrm2 = new frmDownMenu_yt { sTitle = "物料" };
            oFrm2.grdMain.Columns.Add("HNumber", "代码");
            TestEnv.ShowDialog(oFrm2, () => { TestEnv.Raise(oFrm2, "grdMain_KeyDown", new KeyEventArgs(Keys.Return)); oFrm2.Close(); });
            // With no rows to pick, Enter does not set OK, and the test closes the dialog itself.
            Assert.NotEqual(ClsPub.Enum_OKTag.OK, oFrm2.OKTag);
        }

        [Fact]
        public void GridViewHide_SavesChosenColumns_HideGridViewAppliesThem_DefaultWidths()
        {
            // The captions 代码, HItemID and 名称 sit at indexes 0, 1 and 2. The dialog lists only 代码
            // and 名称, which is the row count of 2 it waits for.
            ClsPub.AppPath = TestEnv.NewDir();
            DataGridView oGrd = new DataGridView();
            oGrd.Columns.Add("a", "代码");
            oGrd.Columns.Add("b", "HItemID");
            oGrd.Columns.Add("c", "名称");
            Gy_GridView_Hide oFrm = new Gy_GridView_Hide { oGrd = oGrd, KeyItem = "frmTest仓库" };
            DataGridView grdMain = TestEnv.Field<DataGridView>(oFrm, "grdMain");
            TestEnv.ShowDialog(oFrm, () =>
            {
                TestEnv.WaitFor(() => grdMain.RowCount == 2);
                // showing the list again lists each column once
                TestEnv.Raise(oFrm, "xs_Click", EventArgs.Empty);
                Assert.Equal(2, grdMain.RowCount);
                Assert.Equal("名称", grdMain.Rows[1].Cells[1].Value);
                grdMain.Columns[1].Width = 40;
                // mrlk resets the list's widths to 100.
                TestEnv.Raise(oFrm, "mrlk_Click", EventArgs.Empty);
                Assert.Equal(100, grdMain.Columns[1].Width);
                grdMain.CurrentCell = grdMain.Rows[1].Cells[2];
                // Mouse-up on row 1, column 2 marks 名称 as hidden.
                TestEnv.Raise(oFrm, "grdMain_CellMouseUp", new DataGridViewCellMouseEventArgs(2, 1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                // a click on the column's header changes no row
                TestEnv.Raise(oFrm, "grdMain_CellMouseUp", new DataGridViewCellMouseEventArgs(2, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                TestEnv.Field<ToolStripButton>(oFrm, "fh").PerformClick();
            });
            // Each entry pairs a column index of oGrd with a flag: 代码 (0) stays shown, 名称 (2) is
            // hidden, and HItemID (1) has no entry.
            Assert.Equal("0|0,2|1", ClsIni.ReadIni("GridHide", "frmTest仓库", ClsPub.AppPath + "\\grdWidth.wyini"));
            // HideGridView reads that entry back and sets Visible on oGrd's columns.
            ClsPub.HideGridView(oGrd, "frmTest仓库", ClsPub.AppPath);
            Assert.True(oGrd.Columns[0].Visible);
            Assert.False(oGrd.Columns[2].Visible);
        }
    }
}
