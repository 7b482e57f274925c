/*
 * Shows a lookup dialog for the table named by sBill: a tree of group rows on the left and a grid
 * of matching detail rows on the right. On load it fills the four filter-column combos from the
 * table's schema, restores the last filter columns and texts from ControlInfo.ini, builds the
 * first tree level and runs the text query. Clicking a tree node loads its children and lists the
 * leaf rows under its code prefix; Enter in a filter box or the query button reruns the text
 * filter. Double-click or the return button saves the filters and grid layout, sets OKTag and
 * hides the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using Pub_Class;

namespace Pub_Control
{
    public partial class frmHlpInfoForBig : Form
    {
        public int CurCol = 0;
        /// <summary>
        /// Set by a right-click on the grid to the clicked column's index, with lblFind2Col showing
        /// that column's header.
        /// </summary>
        public int Cur2Col = 0;
        /// <summary>
        /// The tree node most recently clicked; QueryTree builds its code-prefix filter from this
        /// node's text.
        /// </summary>
        TreeNode CurNode = new TreeNode();
        ClsSqlHelper oCn = new ClsSqlHelper();
        public string WherePart;
        public string sTitle;

        public string sBill;

        public string sView;

        /// <summary>
        /// Appended unchanged after the generated filters in both QueryText and QueryTree, so it
        /// must be empty or begin with its own conjunction such as " and ...".
        /// </summary>
        public string sLike;

        /// <summary>
        /// Appended after the where clause in QueryText, so it must carry its own "order by"
        /// keyword if ordering is wanted.
        /// </summary>
        public string sOrderItem;

        /// <summary>
        /// Used as a raw SQL expression: it is selected as the tree code, sorts both queries and is
        /// the column QueryTree matches by prefix.
        /// </summary>
        public string sNumberColName;

        public string sNameColName;

        /// <summary>
        /// The select list used by both grid queries.
        /// </summary>
        public string sOtherItem;

        /// <summary>
        /// Left for the caller: OK after BackData, Cancel after the exit button.
        /// </summary>
        public ClsPub.Enum_OKTag OKTag;

        public frmHlpInfoForBig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: initUI must fill the combos and filter boxes before QueryText reads them,
        /// and initGrid styles the grid before the first result is bound.
        /// </summary>
        private void frmHlpInfoForBig_Load(object sender, EventArgs e)
        {
            initUI();
            initGrid();
            LoadTree();
            QueryText();            
        }
        private void initUI()
        {
            SetViewConditionName();
            SetCombColumn();
        }
        /// <summary>
        /// Restores the four filter columns and four filter texts that BackData saved under the
        /// sBill section of ControlInfo.ini.
        /// </summary>
        private void SetCombColumn()
        {

            string s1, s2, s3, s4;
            string v1, v2, v3, v4;
            s1 = ClsIni.ReadIni(sBill, "cmb1", ClsPub.AppPath + "\\ControlInfo.ini");
            s2 = ClsIni.ReadIni(sBill, "cmb2", ClsPub.AppPath + "\\ControlInfo.ini");
            s3 = ClsIni.ReadIni(sBill, "cmb3", ClsPub.AppPath + "\\ControlInfo.ini");
            s4 = ClsIni.ReadIni(sBill, "cmb4", ClsPub.AppPath + "\\ControlInfo.ini");

            v1 = ClsIni.ReadIni(sBill, "cmbvalue1", ClsPub.AppPath + "\\ControlInfo.ini");
            v2 = ClsIni.ReadIni(sBill, "cmbvalue2", ClsPub.AppPath + "\\ControlInfo.ini");
            v3 = ClsIni.ReadIni(sBill, "cmbvalue3", ClsPub.AppPath + "\\ControlInfo.ini");
            v4 = ClsIni.ReadIni(sBill, "cmbvalue4", ClsPub.AppPath + "\\ControlInfo.ini");

            // A combo whose key was not found (the read returned the sentinel text compared here)
            // is cleared, so a stale column name is never kept.
            if (s1 != "没有找到！")
            {
                this.cmbFindInfo.Text = s1;
            }
            else
            {
                this.cmbFindInfo.Text = "";
            }

            if (s2 != "没有找到！")
            {
                this.cmbFindInfo2.Text = s2;
            }
            else
            {
                this.cmbFindInfo2.Text = "";
            }
            if (s3 != "没有找到！")
            {
                this.cmbFindInfo3.Text = s3;
            }
            else
            {
                this.cmbFindInfo3.Text = "";
            }
            if (s4 != "没有找到！")
            {
                this.cmbFindInfo4.Text = s4;
            }
            else
            {
                this.cmbFindInfo4.Text = "";
            }

            // Filter texts are only overwritten when a saved value exists; otherwise the box keeps
            // whatever text it already had.
            if (v1 != "没有找到！")
            {
                this.txtFindInfo.Text = v1;
            }

            if (v2 != "没有找到！")
            {
                this.txtFindInfo2.Text = v2;
            }

            if (v3 != "没有找到！")
            {
                this.txtFindInfo3.Text = v3;
            }

            if (v4 != "没有找到！")
            {
                this.txtFindInfo4.Text = v4;
            }
        }
        /// <summary>
        /// With no sBill the combos are left untouched and no schema query runs.
        /// </summary>
        private void SetViewConditionName()
        {
            DataSet ds1 = new DataSet();
            int i;
            if (ClsPub.isStrNull(sBill).Length == 0)
                return;

            // Lists the table's columns in declared order; for a table "Items" this reads every
            // column_name of 'Items' from information_schema.columns.
            ds1 = oCn.RunProcReturn("select column_name,data_type from information_schema.columns where table_name ='" + sBill.Trim() + "' order by  ORDINAL_POSITION", "information");
            cmbFindInfo.Items.Clear();
            cmbFindInfo2.Items.Clear();
            cmbFindInfo3.Items.Clear();
            cmbFindInfo4.Items.Clear();
            for (i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                // Columns whose name starts with H (either case) are left out of all four combos,
                // matching the columns ExecSQL hides in the grid.
                if (ds1.Tables[0].Rows[i]["column_name"].ToString().Substring(0, 1).ToUpper() != "H")
                {
                    cmbFindInfo.Items.Add(ds1.Tables[0].Rows[i]["column_name"].ToString().Trim());
                    cmbFindInfo2.Items.Add(ds1.Tables[0].Rows[i]["column_name"].ToString().Trim());
                    cmbFindInfo3.Items.Add(ds1.Tables[0].Rows[i]["column_name"].ToString().Trim());
                    cmbFindInfo4.Items.Add(ds1.Tables[0].Rows[i]["column_name"].ToString().Trim());
                }
            }
        }
        private void initGrid()
        {
           
            grdShow.RowTemplate.Height = 18;
            grdShow.RowTemplate.MinimumHeight = 18;

            grdShow.ColumnHeadersHeight = 40;
            grdShow.RowHeadersVisible = false;
            grdShow.ColumnHeadersVisible = true;
            grdShow.ReadOnly = true;

            grdShow.RowsDefaultCellStyle.SelectionForeColor = Color.White;
            grdShow.RowsDefaultCellStyle.SelectionBackColor = Color.DarkCyan;
            grdShow.DefaultCellStyle.SelectionBackColor = Color.DarkCyan;
            grdShow.DefaultCellStyle.SelectionForeColor = Color.White;
            grdShow.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grdShow.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdShow.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grdShow.EnableHeadersVisualStyles = false;
            grdShow.AllowUserToAddRows = false;
            grdShow.AllowUserToDeleteRows = false;
            grdShow.AllowUserToResizeColumns = true;
            grdShow.AllowUserToResizeRows = false;
            grdShow.AllowUserToOrderColumns = false;

            grdShow.BackgroundColor = Color.White;
            grdShow.GridColor = Color.Gainsboro;
            grdShow.ShowCellToolTips = true; //显示提示信息	
            grdShow.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
            grdShow.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            grdShow.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;


            // Applies a saved grid layout looked up by sBill, a different key from the
            // form-name-plus-title key ExecSQL and BackData use.
            ClsPub.GetGridView(this.grdShow, this.sBill, ClsPub.AppPath);
        }
        private void grdMain_DblClick(object sender, EventArgs e)
        {
            if (grdShow.CurrentCell == null)
            {
                return;
            }

            BackData();            
        }

        /// <summary>
        /// One-shot: the timer turns itself off on its first tick and restores the caption to
        /// sTitle.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.timer1.Enabled = false;
            this.Text = sTitle;
        }
        /// <summary>
        /// Persists all four filter columns and texts so the next load of the same sBill starts
        /// from them, then saves the current column layout.
        /// </summary>
        private void BackData()
        {            

            ClsIni.WriteIni(sBill, "cmbvalue1", txtFindInfo.Text, ClsPub.AppPath + "\\ControlInfo.ini");
            ClsIni.WriteIni(sBill, "cmbvalue2", txtFindInfo2.Text, ClsPub.AppPath + "\\ControlInfo.ini");
            ClsIni.WriteIni(sBill, "cmbvalue3", txtFindInfo3.Text, ClsPub.AppPath + "\\ControlInfo.ini");
            ClsIni.WriteIni(sBill, "cmbvalue4", txtFindInfo4.Text, ClsPub.AppPath + "\\ControlInfo.ini");

            ClsIni.WriteIni(sBill, "cmb1", cmbFindInfo.Text, ClsPub.AppPath + "\\ControlInfo.ini");
            ClsIni.WriteIni(sBill, "cmb2", cmbFindInfo2.Text, ClsPub.AppPath + "\\ControlInfo.ini");
            ClsIni.WriteIni(sBill, "cmb3", cmbFindInfo3.Text, ClsPub.AppPath + "\\ControlInfo.ini");
            ClsIni.WriteIni(sBill, "cmb4", cmbFindInfo4.Text, ClsPub.AppPath + "\\ControlInfo.ini");
            OKTag = ClsPub.Enum_OKTag.OK;

            ClsPub.SaveGridView(this.grdShow, this.Name + sTitle, ClsPub.AppPath);
            // The form is hidden rather than closed, so it is not disposed here and its public
            // members stay readable afterwards.
            this.Visible = false;
        }

        /// <summary>
        /// Leaves the ini file and grid layout unsaved; only OKTag changes before hiding.
        /// </summary>
        private void tc_Click(object sender, EventArgs e)
        {
            OKTag = ClsPub.Enum_OKTag.Cancel;
            this.Visible = false;
        }

        private void fh_Click(object sender, EventArgs e)
        {
            this.BackData();
        }
        /// <summary>
        /// Children are fetched lazily: a node is queried from the database only when it has none
        /// yet, and the grid is then refreshed for that node either way.
        /// </summary>
        private void tvProcess_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            CurNode = e.Node;
            if (CurNode != null)
            {
                if (CurNode.Nodes.Count == 0)
                {
                    LoadAllNodes(CurNode);                    
                }

                QueryTree();
            }
        }
        /// <summary>
        /// Any error while building the tree is reported in a message box instead of stopping the
        /// form load.
        /// </summary>
        private void LoadTree()
        {
            try
            {
                this.tvTree.Nodes.Clear();
                this.tvTree.ImageList = this.imageList1;
                // The root's key "T0" makes LoadAllNodes ask for rows with HParentID 0; its text
                // is the form caption and has no "~", so QueryTree puts no code filter on it.
                TreeNode root1 = this.tvTree.Nodes.Add("T0", this.Text, 0, 1);
                LoadAllNodes(root1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "加载树型失败！" + ex.Message, "提示");
            }
        }

        /// <summary>
        /// Rebuilds one level under sNode from rows whose HParentID equals the number in the node's
        /// key, then expands it.
        /// </summary>
        private void LoadAllNodes(TreeNode sNode)
        {
            if (sNode != null)
            {
                try
                {
                    // Strips the leading "T" from the key: node "T15" gives ParentID 15.
                    Int64 ParentID = Convert.ToInt64(sNode.Name.Substring(1, sNode.Name.Length - 1));
                    sNode.Nodes.Clear();
                    // Only rows with HEndFlag=0 become tree nodes, sorted by code; leaf rows
                    // (HEndFlag=1) appear only in the grid.
                    DataSet ds = oCn.RunProcReturn("select HItemID," + sNumberColName + " 代码," + sNameColName + " 名称 from " + sBill + " where HEndFlag=0 and   HParentID='" + ParentID + "'  order by " + sNumberColName, sBill);
                    int i = 0;
                    while (i < ds.Tables[0].Rows.Count)
                    {
                        // Each child is keyed "T" plus its HItemID and labelled code~name, e.g.
                        // key "T27", text "0102~Tools", which QueryTree later splits on "~".
                        sNode.Nodes.Add("T" + ds.Tables[0].Rows[i]["HItemID"].ToString(), ds.Tables[0].Rows[i]["代码"].ToString() + "~" + ds.Tables[0].Rows[i]["名称"].ToString(), 0, 1);
                        i = i + 1;
                    }
                    sNode.Expand();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "加载树型失败！" + ex.Message, "提示");
                }

            }            
        }
        
        private void frmHlpInfoForBig_FormClosing(object sender, FormClosingEventArgs e)
        {
            
        }


        #region 检索信息
        /// <summary>
        /// Builds the text-filter query from up to four column/text pairs and binds the result to
        /// the grid; errors are shown in a message box.
        /// </summary>
        private void QueryText()
        {
            try
            {
                string m_SQLPart="";
                if (txtFindInfo.Text.Trim() != "" || txtFindInfo2.Text.Trim() != "" || txtFindInfo3.Text.Trim() != "" || txtFindInfo4.Text.Trim() != "")
                {
                    // A pair counts only when both the text and its column are filled. Column
                    // "Name" with text ab'c becomes " and [Name] like '%ab''c%'": "]" in the
                    // column is doubled inside the brackets and quotes in the text are doubled.
                    if (txtFindInfo.Text.Trim() != "" && this.cmbFindInfo.Text.Trim() != "")
                        m_SQLPart = m_SQLPart + " and [" + this.cmbFindInfo.Text.Trim().Replace("]", "]]") + "] like '%" + txtFindInfo.Text.Trim().Replace("'", "''") + "%'";
                    if (txtFindInfo2.Text.Trim() != "" && this.cmbFindInfo2.Text.Trim() != "")
                        m_SQLPart = m_SQLPart + " and [" + this.cmbFindInfo2.Text.Trim().Replace("]", "]]") + "] like '%" + txtFindInfo2.Text.Trim().Replace("'", "''") + "%'";
                    if (txtFindInfo3.Text.Trim() != "" && this.cmbFindInfo3.Text.Trim() != "")
                        m_SQLPart = m_SQLPart + " and [" + this.cmbFindInfo3.Text.Trim().Replace("]", "]]") + "] like '%" + txtFindInfo3.Text.Trim().Replace("'", "''") + "%'";
                    if (txtFindInfo4.Text.Trim() != "" && this.cmbFindInfo4.Text.Trim() != "")
                        m_SQLPart = m_SQLPart + " and [" + this.cmbFindInfo4.Text.Trim().Replace("]", "]]") + "] like '%" + txtFindInfo4.Text.Trim().Replace("'", "''") + "%'";
                    
                }
                else
                {
                    // With every filter box empty, both branches leave only a space, so only sLike
                    // restricts the rows.
                    if (this.sLike.Trim() == "")
                        m_SQLPart = " ";
                    else
                    {
                       
                        m_SQLPart = " ";

                    }
                }
                m_SQLPart = m_SQLPart + this.sLike;

                string sSQL1;
                // The "where 1=1" lets every generated part start with " and" whether or not any
                // came before it.
                sSQL1 = "Select " + this.sOtherItem + "  from " + this.sBill + " where  1=1  " + m_SQLPart + " " + this.sOrderItem;
                ExecSQL(sSQL1);

            }
            catch (Exception ex)
            {
                MessageBox.Show("显示失败!" + ex.Message);
            }
        }

        /// <summary>
        /// Runs sSQL, binds its first table to the grid, hides every column whose trimmed header
        /// starts with H and shows the rest, then reapplies the layout saved under the form name
        /// plus title.
        /// </summary>
        private void ExecSQL(string sSQL)
        {

            DataSet ds1 = new DataSet();
            ds1 = oCn.RunProcReturn(sSQL, sBill);
            grdShow.DataSource = ds1.Tables[0].DefaultView;
            string sname = "";

            for (int i = 0; i < grdShow.ColumnCount; i++)
            {
                sname = grdShow.Columns[i].HeaderText.Trim();
                if (sname.Substring(0, 1).ToUpper() == "H")
                {
                    grdShow.Columns[i].Visible = false;
                }

                else
                {
                    grdShow.Columns[i].Visible = true;
                }
            }

            ClsPub.GetGridView(this.grdShow, this.Name + sTitle, ClsPub.AppPath);
        }

        /// <summary>
        /// Lists leaf rows (HEndFlag=1) whose code begins with the clicked node's code, sorted by
        /// code.
        /// </summary>
        private void QueryTree()
        {
            try
            {
                string sSQL;
                string SQLPart1;
                if (CurNode != null)
                {
                    char sKey = Convert.ToChar("~");
                    string[] ss;
                    ss = CurNode.Text.Split(sKey);
                    // Only node texts containing "~" carry a code; the root node therefore lists
                    // all leaf rows, limited only by sLike.
                    if (ss.Length > 1)
                    {
                        if (chkShowonly.Checked==true)
                        {
                            // Node text "0102~Tools" gives "and <code column> like '0102%'",
                            // matching codes 0102, 010201 and so on.
                            SQLPart1 = "and " + this.sNumberColName + " like '" + ss[0].Trim().Replace("'", "''") + "%'";
                        }
                        else
                        {
                            SQLPart1 = "and " + this.sNumberColName + " like '" + ss[0].Trim().Replace("'", "''") + "%'";
                        }
                    }
                    else
                    {
                        SQLPart1 = "";
                    }
                }
                else
                {
                    SQLPart1 = "";
                }

                SQLPart1 = SQLPart1 + this.sLike;
                sSQL = "Select " + this.sOtherItem + "  from " + this.sBill + " where  HEndFlag=1  " + SQLPart1 + " Order by " + this.sNumberColName + "   ";

                ExecSQL(sSQL);

            }
            catch (Exception ex)
            {
                MessageBox.Show("显示失败!" + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// The check box is hidden in the designer, so this reruns the query only when its state is
        /// changed in code.
        /// </summary>
        private void chkMH_CheckedChanged(object sender, EventArgs e)
        {
            QueryText();
        }

        private void cx_Click(object sender, EventArgs e)
        {
            QueryText();
        }

        /// <summary>
        /// Double-clicking with a current cell accepts the selection exactly like the return
        /// button.
        /// </summary>
        private void grdShow_DoubleClick(object sender, EventArgs e)
        {            
            if (grdShow.CurrentCell == null)
            {
                return;
            }
            else
            {
                BackData();
            }
        }

        private void grdShow_Click(object sender, EventArgs e)
        {
            if (grdShow.CurrentCell == null)
            {
                return;
            }
        }
      

        private void txtFindInfo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter )
            {
                QueryText();
            }
        }

            private void txtFindInfo_TextChanged(object sender, EventArgs e)
            {

            }

            /// <summary>
            /// Only a right-click with a current cell records the column; a negative column index
            /// falls back to column 1.
            /// </summary>
            private void grdShow_MouseClick(object sender, MouseEventArgs e)
            {
                if (grdShow.CurrentCell == null)
                {
                    return;
                }
                else
                {
                    if (e.Button == MouseButtons.Right)
                    {
                        if (grdShow.CurrentCell.ColumnIndex >= 0)
                        {
                            lblFind2Col.Text = grdShow.Columns[grdShow.CurrentCell.ColumnIndex].HeaderText;
                            Cur2Col = grdShow.CurrentCell.ColumnIndex;
                        }
                        else
                        {
                            lblFind2Col.Text = grdShow.Columns[1].HeaderText;
                            Cur2Col = 1;
                        }

                    }
                }
            }

            private void txtFindInfo2_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                {                    
                    QueryText();
                }
            }

            /// <summary>
            /// Saves the current column layout under the same key ExecSQL loads from, without
            /// closing the form.
            /// </summary>
            private void bclk_Click(object sender, EventArgs e)
            {
                ClsPub.SaveGridView(this.grdShow, this.Name + sTitle, ClsPub.AppPath);
            }

            /// <summary>
            /// Enter in any of the four filter boxes reruns the combined text filter over all four
            /// pairs.
            /// </summary>
            private void txtFindInfo3_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    QueryText();
                }
            }

            private void txtFindInfo4_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    QueryText();
                }
            }
    }
}
