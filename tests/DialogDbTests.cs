/*
 * Drives the lookup dialogs, the two query-condition dialogs and the filter-scheme class against
 * the database, through the handlers a user's clicks and keys would reach. The dialog tests build
 * a form, show it with TestEnv.ShowDialog, act inside the callback while it is open, and then
 * assert on what was captured and on the form's result. The rows they read come from the
 * constructor's five Gy_Material rows and the h_v_Material view. The condition and scheme tests
 * set ClsPub.CurUserName first, because saved schemes are stored per user, and they query
 * xt_ICSchemeMain to check what was written.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Pub_Class;
using Pub_Control;
using Xunit;

namespace Tests
{
    /// <summary>The dialogs that read and write the database, driven as a caller uses them.</summary>
    public class DialogDbTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one. Deleting ids
        /// 901–905 before inserting them lets the seed run again on a database that already holds
        /// them. The tree is 01 原材料 with leaves 01.01 and 01.02, and 02 成品 with leaf 02.01. The
        /// view gives columns the captions 代码, 名称, 规格 and 末级, and keeps HItemID, HParentID and
        /// HEndFlag as they are: seven columns in all.
        /// </summary>
        public DialogDbTests()
        {
            // A category tree (01, 02) with leaves, and a list view over it whose captions the dialogs offer.
            TestEnv.Exec("delete from Gy_Material where HItemID between 901 and 905;" +
                "insert into Gy_Material (HItemID,HNumber,HName,HModel,HParentID,HEndFlag) values" +
                " (901,'01','原材料','',0,0),(902,'01.01','钢板','Q235',901,1),(903,'01.02','钢管','DN20',901,1)," +
                " (904,'02','成品','',0,0),(905,'02.01','支架','ZJ-20',904,1);" +
                "create view if not exists h_v_Material as select HItemID, HNumber 代码, HName 名称, HModel 规格, HEndFlag 末级, HParentID, HEndFlag from Gy_Material");
        }

        /// <summary>
        /// Runs sSQL and fails with ClsPub.sExeReturnInfo in the message when no DataSet comes
        /// back. It returns the 代码 values that start with 0, as every seeded code does, sorted so
        /// the comparison does not depend on the query's row order.
        /// </summary>
        private static string[] Codes(string sSQL)
        {
            DataSet ds = new ClsSqlHelper().RunProcReturn(sSQL, "t");
            Assert.True(ds != null, sSQL + ": " + ClsPub.sExeReturnInfo);
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["代码"].ToString()).Where(s => s.StartsWith("0")).OrderBy(s => s).ToArray();
        }

        /// <summary>
        /// Reads column iCol of the rows still visible, in grid order, and keeps only codes
        /// beginning with 0, so rows a filter has hidden are left out.
        /// </summary>
        private static string[] VisibleCodes(DataGridView grd, int iCol)
        {
            return grd.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Cells[iCol].Value.ToString()).Where(s => s.StartsWith("0")).ToArray();
        }

        /// <summary>
        /// Finds a category under the tree's first root by its caption; First throws when nothing
        /// matches, which fails the test.
        /// </summary>
        private static TreeNode Node(TreeView tv, string sText)
        {
            return tv.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == sText);
        }

        /// <summary>
        /// Raises the tree's node-click handler as a single left click on oNode.
        /// </summary>
        private static void Click(Form oFrm, TreeNode oNode)
        {
            TestEnv.Raise(oFrm, "tvProcess_NodeMouseClick", new TreeNodeMouseClickEventArgs(oNode, MouseButtons.Left, 1, 0, 0));
        }

        [Fact]
        public void HlpInfoView_TreeAndFindBoxFilterRows_ReturnGivesPickedRow_ExitCancels()
        {
            // The grid gets the three leaves above 900 in code order (01.01, 01.02, 02.01), with
            // 代码 in column 1 and 名称 in column 2; VisibleCodes(…, 1) and Cells[2] below read
            // exactly these columns.
            frmHlpInfo_View oFrm = new frmHlpInfo_View { sBill = "Gy_Material", sTitle = "物料" };
            oFrm.grdShow.DataSource = new ClsSqlHelper().RunProcReturn("select HItemID, HNumber 代码, HName 名称 from Gy_Material where HEndFlag=1 and HItemID>900 order by HNumber", "t").Tables[0].DefaultView;
            TreeView tv = TestEnv.Field<TreeView>(oFrm, "tvTree");
            string[] sRoots = null, sInCategory = null, sFound = null, sFoundInCategory = null;
            TestEnv.ShowDialog(oFrm, () =>
            {
                // In this dialog a caption is the code and the name joined by a hyphen, and the
                // root's children are the categories.
                sRoots = tv.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                TreeNode oNode = Node(tv, "01-原材料");
                // Clicking 01 both fills its child nodes and limits the grid to its leaves, as the
                // next line and sInCategory check.
                Click(oFrm, oNode);
                Assert.Equal(new[] { "01.01-钢板", "01.02-钢管" }, oNode.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                sInCategory = VisibleCodes(oFrm.grdShow, 1);
                // the find box searches the column last clicked (a row that stays: Mono cannot hide the current row)
                oFrm.grdShow.CurrentCell = oFrm.grdShow.Rows[1].Cells[2];
                TestEnv.Raise(oFrm, "grdShow_Click", EventArgs.Empty);
                // Rows[1] is 01.02 钢管, the only name containing 管, so the search leaves just
                // 01.02.
                oFrm.txtFindInfo.Text = "管";
                TestEnv.Raise(oFrm, "txtFindInfo_KeyDown", new KeyEventArgs(Keys.Return));
                sFound = VisibleCodes(oFrm.grdShow, 1);
                // the find box keeps to the category: of 01.02 and 02.01, only 01.02 is in 01
                oFrm.grdShow.CurrentCell = oFrm.grdShow.Rows[1].Cells[1];
                TestEnv.Raise(oFrm, "grdShow_Click", EventArgs.Empty);
                oFrm.txtFindInfo.Text = "2";
                TestEnv.Raise(oFrm, "txtFindInfo_KeyDown", new KeyEventArgs(Keys.Return));
                sFoundInCategory = VisibleCodes(oFrm.grdShow, 1);
                // Rows[1] is still 01.02 and is the current row, so the double-click returns 钢管
                // with OKTag OK.
                TestEnv.Raise(oFrm, "grdShow_DoubleClick", EventArgs.Empty);
            });
            Assert.Contains("01-原材料", sRoots);
            Assert.Contains("02-成品", sRoots);
            Assert.Equal(new[] { "01.01", "01.02" }, sInCategory);
            Assert.Equal(new[] { "01.02" }, sFound);
            Assert.Equal(new[] { "01.02" }, sFoundInCategory);
            Assert.Equal(ClsPub.Enum_OKTag.OK, oFrm.OKTag);
            Assert.Equal("钢管", oFrm.grdShow.CurrentRow.Cells[2].Value);
            // The same form is shown again, and its exit handler sets OKTag to Cancel.
            TestEnv.ShowDialog(oFrm, () => TestEnv.Raise(oFrm, "tc_Click", EventArgs.Empty));
            Assert.Equal(ClsPub.Enum_OKTag.Cancel, oFrm.OKTag);
        }

        /// <summary>
        /// A large-list lookup over the whole view: all columns, 代码 and 名称 as the number and name
        /// columns, no extra condition, ordered by code. Both dialogs in the next test are built
        /// alike, so they look at the same table.
        /// </summary>
        private static frmHlpInfoForBig NewBig()
        {
            return new frmHlpInfoForBig { sBill = "h_v_Material", sOtherItem = "*", sNumberColName = "代码", sNameColName = "名称", sLike = "", sOrderItem = " order by 代码", sTitle = "物料" };
        }

        [Fact]
        public void HlpInfoForBig_ColumnFiltersAndTreeQuery_ReturnRemembersFilters_ExitCancels()
        {
            frmHlpInfoForBig oFrm = NewBig();
            TreeView tv = TestEnv.Field<TreeView>(oFrm, "tvTree");
            ComboBox cmb1 = TestEnv.Field<ComboBox>(oFrm, "cmbFindInfo"), cmb2 = TestEnv.Field<ComboBox>(oFrm, "cmbFindInfo2");
            string[] sOffered = null, sAll = null, sTree = null, sFiltered = null;
            TestEnv.ShowDialog(oFrm, () =>
            {
                // Only the four captioned columns are offered; HItemID, HParentID and HEndFlag are
                // not.
                sOffered = cmb1.Items.Cast<string>().ToArray();
                // Unlike the first test, this view also holds the categories, so all five codes
                // show.
                sAll = VisibleCodes(oFrm.grdShow, 1);
                // Here the tree caption joins code and name with a tilde. Clicking 01 shows its
                // leaves but not 01 itself.
                Click(oFrm, Node(tv, "01~原材料"));
                sTree = VisibleCodes(oFrm.grdShow, 1);
                cmb1.Text = "名称";
                oFrm.txtFindInfo.Text = "钢";
                cmb2.Text = "规格";
                oFrm.txtFindInfo2.Text = "dn";
                // Enter in the second box applies both column filters. The names containing 钢 are
                // 01.01 and 01.02; of their models, Q235 and DN20, only DN20 matches the lowercase
                // dn.
                TestEnv.Raise(oFrm, "txtFindInfo2_KeyDown", new KeyEventArgs(Keys.Return));
                sFiltered = VisibleCodes(oFrm.grdShow, 1);
                // After filtering, 01.02 is the first row, so returning row 0 gives 钢管.
                oFrm.grdShow.CurrentCell = oFrm.grdShow.Rows[0].Cells[1];
                TestEnv.Raise(oFrm, "fh_Click", EventArgs.Empty);
            });
            Assert.Equal(new[] { "代码", "名称", "规格", "末级" }, sOffered);
            Assert.Equal(new[] { "01", "01.01", "01.02", "02", "02.01" }, sAll);
            Assert.False(oFrm.grdShow.Columns["HItemID"].Visible);
            Assert.Equal(new[] { "01.01", "01.02" }, sTree);
            Assert.Equal(new[] { "01.02" }, sFiltered);
            Assert.Equal(ClsPub.Enum_OKTag.OK, oFrm.OKTag);
            Assert.Equal("钢管", oFrm.grdShow.CurrentRow.Cells["名称"].Value);

            // the next lookup on the same table starts with the remembered filters
            frmHlpInfoForBig oFrm2 = NewBig();
            string sFilter = null;
            TestEnv.ShowDialog(oFrm2, () =>
            {
                // The second dialog opens with the first dialog's second filter already in its
                // boxes, and its rows are already filtered.
                sFilter = TestEnv.Field<ComboBox>(oFrm2, "cmbFindInfo2").Text + "=" + oFrm2.txtFindInfo2.Text;
                sFiltered = VisibleCodes(oFrm2.grdShow, 1);
                // The exit handler closes this dialog with OKTag Cancel.
                TestEnv.Raise(oFrm2, "tc_Click", EventArgs.Empty);
            });
            Assert.Equal("规格=dn", sFilter);
            Assert.Equal(new[] { "01.02" }, sFiltered);
            Assert.Equal(ClsPub.Enum_OKTag.Cancel, oFrm2.OKTag);
        }

        // ---- query conditions (frm_S / frm_G_BillQueryCondition_Base) ----

        private static DataGridViewRow Row(DataGridView grd, string sField)
        {
            // A condition row holds the field caption in column 2. The other cells used here are:
            // 1 opening bracket, 3 operator, 4 value, 5 closing bracket, 6 relation to the next
            // row, as the restored values in the first condition test show.
            return grd.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[2].Value == sField);
        }

        private static void Cond(DataGridView grd, string sField, string sOp, string sValue, string sRelation)
        {
            // Sets the operator, the value and the relation (并且 for and, 或者 for or) on the row of
            // sField; the error test passes empty strings to clear a condition.
            DataGridViewRow oRow = Row(grd, sField);
            oRow.Cells[3].Value = sOp;
            oRow.Cells[4].Value = sValue;
            oRow.Cells[6].Value = sRelation;
        }

        /// <summary>Selects the rows of two fields and presses 加括号.</summary>
        private static void Bracket(Form oFrm, DataGridView grd, string sFirst, string sLast)
        {
            // Clearing first keeps cells selected earlier out of the bracket. Passing the same
            // field twice brackets a single row.
            grd.ClearSelection();
            Row(grd, sFirst).Cells[2].Selected = true;
            Row(grd, sLast).Cells[2].Selected = true;
            TestEnv.Raise(oFrm, "cmdBracket_Click", EventArgs.Empty);
        }

        /// <summary>Shows the condition dialog, waits for ViewName's columns, runs act and presses 确定 or 关闭.</summary>
        private static void ShowCondition(Form oFrm, Action<DataGridView> act, string sButton)
        {
            DataGridView grd = TestEnv.Field<DataGridView>(oFrm, "grdCondition");
            TestEnv.ShowDialog(oFrm, () =>
            {
                // The dialog fills its grid after it is shown, one row per view column (seven for
                // h_v_Material), so act waits for all of them.
                TestEnv.WaitFor(() => grd.RowCount == 7);
                act(grd);
                TestEnv.Raise(oFrm, sButton, EventArgs.Empty);
            });
        }

        private static int DefaultSchemes(string sUser, string sModName)
        {
            // Counts the user's 默认方案 rows for the list. The tests expect exactly one, however many
            // times the dialog saves.
            return TestEnv.Query("select HInterID from xt_ICSchemeMain where HName='默认方案' and HUserCode='" + sUser + "' and HBillName='" + sModName + "'").Rows.Count;
        }

        private static Form Condition(Type oType, string sModName)
        {
            // GetField finds public fields only, so both condition forms expose ViewName and
            // ModName that way. Setting them before the dialog is shown chooses the columns it
            // lists and the bill name its default scheme is stored under.
            Form oFrm = (Form)Activator.CreateInstance(oType);
            oType.GetField("ViewName").SetValue(oFrm, "h_v_Material");
            oType.GetField("ModName").SetValue(oFrm, sModName);
            return oFrm;
        }

        [Fact]
        public void Conditions_OkSavesOneDefaultScheme_ReturnsSql_ReopenRestoresTheLast()
        {
            foreach (Type oType in new[] { typeof(frm_S_BillQueryCondition_Base), typeof(frm_G_BillQueryCondition_Base) })
            {
                // A separate user for each form type keeps the two types' default schemes apart.
                ClsPub.CurUserName = "条件" + oType.Name;
                bool bG = oType == typeof(frm_G_BillQueryCondition_Base);
                Form oFrm = Condition(oType, "物料列表");
                string[] sOffered = null;
                ShowCondition(oFrm, grd =>
                {
                    sOffered = grd.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => (string)r.Cells[2].Value).ToArray();
                    // another dialog of the list, opened after this one, saves its condition first
                    Form oOther = Condition(oType, "物料列表");
                    ShowCondition(oOther, grdOther =>
                    {
                        // This condition, 末级 = 0 (with a frozen column count of 1 on the G form),
                        // is expected to be replaced when the outer dialog saves later.
                        Cond(grdOther, "末级", "=", "0", "并且");
                        if (bG) ((frm_G_BillQueryCondition_Base)oOther).txtFrozenCol.Text = "1";
                    }, "cmdOk_Click");
                    // The outer condition reads: 代码 <> 01.02 and (名称 包含 钢 or 规格 右包含 20). 01.01 钢板
                    // passes on its name, 02.01 passes on its model ZJ-20, 01.02 is excluded by
                    // its code, and the categories 01 and 02 match neither bracketed test.
                    Cond(grd, "代码", "<>", "01.02", "并且");
                    Cond(grd, "名称", "包含", "钢", "或者");
                    // the last condition ends with a bracket and 或者
                    Cond(grd, "规格", "右包含", "20", "或者");
                    // The bracket opens on 名称 and closes on 规格, so the or is evaluated inside it.
                    Bracket(oFrm, grd, "名称", "规格");
                    if (bG) ((frm_G_BillQueryCondition_Base)oFrm).txtFrozenCol.Text = "2";
                }, "cmdOk_Click");
                Assert.Equal(new[] { "代码", "名称", "规格", "末级" }, sOffered);
                Assert.Equal("OK", oFrm.Tag);
                // SqlStr is a complete query, and Codes runs it as it is.
                string sSql = (string)oType.GetField("SqlStr").GetValue(oFrm);
                Assert.Equal(new[] { "01.01", "02.01" }, Codes(sSql));
                // Two dialogs have saved, yet there is one default scheme: a later save replaces
                // the earlier one.
                Assert.Equal(1, DefaultSchemes(ClsPub.CurUserName, "物料列表"));

                // reopened, it shows the last condition
                Form oFrm2 = Condition(oType, "物料列表");
                string sRestored = null;
                ShowCondition(oFrm2, grd =>
                {
                    // The saved condition is put back after the rows appear, so the test waits for
                    // the last condition's operator before reading.
                    TestEnv.WaitFor(() => (string)Row(grd, "规格").Cells[3].Value == "右包含");
                    DataGridViewRow oRow = Row(grd, "规格");
                    // Reads 名称's opening bracket, then 规格's operator, value and closing bracket.
                    sRestored = Row(grd, "名称").Cells[1].Value + "|" + oRow.Cells[3].Value + "|" + oRow.Cells[4].Value + "|" + oRow.Cells[5].Value;
                    if (bG) sRestored += "|" + ((frm_G_BillQueryCondition_Base)oFrm2).txtFrozenCol.Text;
                }, "cmdOk_Click");
                // The 2 is the outer dialog's frozen column count, not the other dialog's 1, so
                // the later save wins.
                Assert.Equal(bG ? "(|右包含|20|)|2" : "(|右包含|20|)", sRestored);
                // Pressing OK on the restored condition rebuilds the same SQL and still leaves a
                // single default scheme.
                Assert.Equal(sSql, oType.GetField("SqlStr").GetValue(oFrm2));
                Assert.Equal(1, DefaultSchemes(ClsPub.CurUserName, "物料列表"));
            }
        }

        [Fact]
        public void Conditions_BadNumberOrBracketWithoutCondition_StayOpen_CloseCancels()
        {
            ClsPub.CurUserName = "条件错误";
            foreach (Type oType in new[] { typeof(frm_S_BillQueryCondition_Base), typeof(frm_G_BillQueryCondition_Base) })
            {
                Form oFrm = Condition(oType, "x");
                // Messages is cleared for each form type, so the assertion sees only this dialog's
                // two messages.
                TestEnv.Messages.Clear();
                bool bOpen = false;
                ShowCondition(oFrm, grd =>
                {
                    // Each OK press fails validation. The first has a non-numeric value for 末级
                    // with >; the second has a bracket on 代码, a row without a condition. The
                    // messages number 代码 as row 1 and 末级 as row 4.
                    Cond(grd, "末级", ">", "a", "并且");
                    TestEnv.Raise(oFrm, "cmdOk_Click", EventArgs.Empty);
                    Cond(grd, "末级", "", "", "并且");
                    Bracket(oFrm, grd, "代码", "代码");
                    TestEnv.Raise(oFrm, "cmdOk_Click", EventArgs.Empty);
                    // Waits for both messages, then records that the form is still open after both
                    // failed presses.
                    TestEnv.WaitFor(() => TestEnv.Messages.Count == 2);
                    bOpen = oFrm.Visible;
                }, "cmdCancel_Click");
                Assert.True(bOpen);
                Assert.Equal(new[] { "第4行的数值不是有效的数字！", "第1行没有条件,不应该有括号出现,请取消此括号！" }, TestEnv.Messages);
                // Closing through the cancel handler marks the form CANCEL.
                Assert.Equal("CANCEL", oFrm.Tag);
            }
        }

        // ---- filter schemes (Clsxt_ICSchemeMain) ----

        private static Clsxt_ICSchemeMain Scheme(string sName, params string[] sKeyValues)
        {
            // sKeyValues holds key, value pairs, so its length must be even. Each scheme belongs
            // to the current user under bill 入库单.
            Clsxt_ICSchemeMain oItem = new Clsxt_ICSchemeMain { HName = sName, HUserCode = ClsPub.CurUserName, HBillName = "入库单" };
            for (int i = 0; i < sKeyValues.Length; i += 2)
                oItem.DetailColl.Add(new Clsxt_ICSchemeSub { HKey = sKeyValues[i], HValue = sKeyValues[i + 1] });
            return oItem;
        }

        [Fact]
        public void SchemeMain_AddShowModifyListDelete()
        {
            ClsPub.CurUserName = "方案";
            string sReturn = "";
            // The apostrophe in the name checks that the value survives the insert, the load and
            // the name check.
            Clsxt_ICSchemeMain oItem = Scheme("月末'盘点", "txtFrozenCol", "1", "cmbCheck", "已审核");
            Assert.True(oItem.AddBill(ref sReturn, 0), sReturn);
            long lID = oItem.HInterID;
            Assert.True(lID > 0);
            // Adds a default scheme for the same user and a scheme for another user, so the list
            // has something to leave out and ShowDefault has something to find.
            Assert.True(Scheme("默认方案").AddBill(ref sReturn, 0));
            ClsPub.CurUserName = "方案2";
            Assert.True(Scheme("别人的").AddBill(ref sReturn, 0));
            ClsPub.CurUserName = "方案";

            Clsxt_ICSchemeMain oShow = new Clsxt_ICSchemeMain();
            Assert.True(oShow.ShowBill(lID, ref sReturn));
            // HBillType 0001 comes from the class, because Scheme never sets it.
            Assert.Equal("月末'盘点|方案|入库单|0001", oShow.HName + "|" + oShow.HUserCode + "|" + oShow.HBillName + "|" + oShow.HBillType);
            Assert.Equal(new[] { "txtFrozenCol=1", "cmbCheck=已审核" }, oShow.DetailColl.Select(d => d.HKey + "=" + d.HValue).ToArray());
            Assert.False(oShow.ShowBill(lID + 1000, ref sReturn));

            // In add mode any scheme with this name counts as a clash. In modify mode the scheme's
            // own id is excluded, so its own name does not clash.
            Assert.True(oItem.IsExistBillNo(ref sReturn, "月末'盘点", ClsPub.Enum_BillStatus.add, 0));
            Assert.False(oItem.IsExistBillNo(ref sReturn, "月末'盘点", ClsPub.Enum_BillStatus.Modify, lID));

            // a scheme object that was not loaded saves under the id it is given
            Assert.True(Scheme("月末", "txtFrozenCol", "3").ModifyBill(lID, ref sReturn), sReturn);
            // The reload shows both header and details replaced: cmbCheck is gone rather than kept
            // beside the new row.
            Assert.True(oShow.ShowBill(lID, ref sReturn));
            Assert.Equal("月末 txtFrozenCol=3", oShow.HName + " " + string.Join(",", oShow.DetailColl.Select(d => d.HKey + "=" + d.HValue)));

            // the list holds the user's own schemes of the bill, without the default one
            Assert.True(oShow.GetBillList("入库单", ref sReturn));
            Assert.Equal(new[] { "月末" }, oShow.MainColl.Select(m => m.HName).ToArray());
            // A bill with no schemes gives false rather than an empty list.
            Assert.False(oShow.GetBillList("出库单", ref sReturn));
            // ShowDefault loads the user's 默认方案. User 方案3 has none, so it returns false.
            Assert.True(oShow.ShowDefault("入库单"));
            Assert.Equal("默认方案", oShow.HName);
            ClsPub.CurUserName = "方案3";
            Assert.False(oShow.ShowDefault("入库单"));

            Assert.True(oItem.DeleteBill(lID, ref sReturn), sReturn);
            // Deleting removes the header row and its detail rows.
            Assert.Equal(0, TestEnv.Query("select HInterID from xt_ICSchemeMain where HInterID=" + lID + " union all select HInterID from xt_ICSchemeSub where HInterID=" + lID).Rows.Count);
        }

        [Fact]
        public void SchemeMain_FailedSaveRollsBack()
        {
            ClsPub.CurUserName = "方案4";
            string sReturn = "";
            Clsxt_ICSchemeMain oItem = Scheme("常用", "txtFrozenCol", "1");
            Assert.True(oItem.AddBill(ref sReturn, 0));
            long lID = oItem.HInterID;

            // a detail row without a value fails after the header was rewritten
            oItem.HName = "改名";
            oItem.DetailColl.Add(new Clsxt_ICSchemeSub { HKey = "cmbCheck" });
            // The failing modify must leave both the old name and the old detail row, so the
            // header rewrite is undone together with the details.
            Assert.False(oItem.ModifyBill(lID, ref sReturn));
            Clsxt_ICSchemeMain oShow = new Clsxt_ICSchemeMain();
            Assert.True(oShow.ShowBill(lID, ref sReturn));
            Assert.Equal("常用 txtFrozenCol=1", oShow.HName + " " + string.Join(",", oShow.DetailColl.Select(d => d.HKey + "=" + d.HValue)));

            Clsxt_ICSchemeMain oNew = Scheme("新", "txtFrozenCol", null);
            // An add whose detail has a null value fails and leaves no header row behind.
            Assert.False(oNew.AddBill(ref sReturn, 0));
            Assert.Equal(0, TestEnv.Query("select HInterID from xt_ICSchemeMain where HUserCode='方案4' and HName='新'").Rows.Count);
        }
    }
}
