/*
 * Shows a lookup window in which a category tree on the left narrows a read-only grid on the
 * right, a search box narrows it further, and a selection is handed back to the caller. On Load
 * the grid is styled and the tree's root is built. Each tree click loads that node's children from
 * the sBill table by parent ID and reruns QueryItem, which hides grid rows by category code and by
 * search text. Return and double-click set OKTag to OK and exit sets it to Cancel; both only hide
 * the form, so the caller can still read OKTag and grdShow. sTitle and sBill must be set before
 * the form loads.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using System.Drawing;

namespace Pub_Control
{
    public class frmHlpInfo_View : System.Windows.Forms.Form
    {
        public string WherePart;
        public string sTitle;            //主题
        /// <summary>
        /// Also used verbatim as the table name in the tree query and as part of the column-hiding
        /// key.
        /// </summary>
        public string sBill;             //单据名称
        public string sView;
        /// <summary>
        /// Result for the caller once the form hides: OK from BackData, Cancel from the exit
        /// button.
        /// </summary>
        public ClsPub.Enum_OKTag OKTag;

        private Pub_Class.ClsSqlHelper oCn = new Pub_Class.ClsSqlHelper();
        private Panel pPic;
        private Label lblCaption;
        private ToolStrip Tool;
        private ToolStripButton fh;
        private ToolStripButton xz;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton cx;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tc;
        private ToolStripSeparator toolStripSeparator3;
        private SplitContainer splitContainer1;
        private TreeView tvTree;
        private Timer timer1;
        private CheckBox chkMH;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        public TextBox txtFindInfo;
        /// <summary>
        /// Starts as an empty node so QueryItem can run before any tree click: its empty Text
        /// splits into one part, which gives an empty category and no category filter.
        /// </summary>
        private System.Windows.Forms.TreeNode CurNode = new System.Windows.Forms.TreeNode();
        private System.ComponentModel.IContainer components = null;
        private ImageList imageList1;
        private Label lblFindCol;
        private Label label1;
        public DataGridView grdShow;
        private ToolStripButton yc;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton bclk;
        private ToolStripSeparator toolStripSeparator7;

        public frmHlpInfo_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// initGrid runs first so the grid styling and the stored layout are in place before the
        /// tree is queried.
        /// </summary>
        private void frmHlpInfo_View_Load(object sender, System.EventArgs e)
        {
            this.initGrid();
            this.LoadTree();
        }

        private void initGrid()
        {
            grdShow.SelectionMode = DataGridViewSelectionMode.FullRowSelect; //行整体选中方式
            grdShow.ColumnHeadersVisible = true;    //行头可视
            grdShow.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;     //行头高度禁止改变大小
            grdShow.RowTemplate.Height = 18;         //行高
            grdShow.RowTemplate.MinimumHeight = 18;
            grdShow.ColumnHeadersHeight = 35;        //行头高度
            grdShow.RowHeadersVisible = false;      //隐藏行字段
            grdShow.AllowUserToAddRows = false;     //允许用户添加行
            grdShow.AllowUserToDeleteRows = false;  //允许用户删除行
            grdShow.AllowUserToResizeColumns = true;
            grdShow.AllowUserToResizeRows = false;
            grdShow.ReadOnly = true;			   //设置表格为只读(不可编辑)          
            grdShow.BackgroundColor = Color.White;   //表格背景颜色
            grdShow.GridColor = Color.LightGray;           //表格边框颜色
            grdShow.DefaultCellStyle.SelectionBackColor = Color.Black;
            grdShow.EnableHeadersVisualStyles = false;
            grdShow.ColumnHeadersDefaultCellStyle.BackColor = Color.LightGray;  //列头颜色
            grdShow.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            // The grid layout is keyed by form name plus sTitle, the same key that QueryItem and
            // bclk_Click use, so sTitle must be set before Load.
            ClsPub.GetGridView(grdShow, this.Name + sTitle, ClsPub.AppPath);
        }

        private void grdShow_DblClick(object sender, System.EventArgs e)
        {
            if (grdShow.CurrentCell == null)
            {
                return;
            }

            BackData();
        }

        /// <summary>
        /// One-shot: the timer disables itself on the first tick, then sets the caption to sTitle.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            timer1.Enabled = false;
            this.Text = sTitle;
        }

        /// <summary>
        /// Hides instead of closing: hiding a modal form ends ShowDialog but keeps the instance, so
        /// the caller can still read OKTag and the selected grid row.
        /// </summary>
        private void BackData()
        {
            OKTag = ClsPub.Enum_OKTag.OKTag_OK;
            this.Visible = false;
        }

        private void tc_Click(object sender, System.EventArgs e)
        {
            OKTag = ClsPub.Enum_OKTag.OKTag_Cancel;
            this.Visible = false;
        }

        private void fh_Click(object sender, System.EventArgs e)
        {
            BackData();
        }

        /// <summary>
        /// Children are fetched only when the clicked node has none, so a leaf is re-queried on
        /// every click while an expanded branch keeps its loaded children; the grid is refiltered
        /// either way.
        /// </summary>
        private void tvProcess_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            CurNode = e.Node;

            if (CurNode != null)
            {
                if (CurNode.Nodes.Count == 0)
                {
                    this.LoadAllNodes(CurNode);
                }

                QueryItem();
            }
        }

        /// <summary>
        /// The root is named "T0", so LoadAllNodes parses parent ID 0 from it and loads the
        /// top-level items; the root's caption is the form's current Text.
        /// </summary>
        private void LoadTree()
        {
            try
            {
                tvTree.Nodes.Clear();
                tvTree.ImageList = imageList1;
                TreeNode RootNode = tvTree.Nodes.Add("T" + "0", this.Text, 0, 1);
                LoadAllNodes(RootNode);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, "加载树型失败！" + ex.Message, "提示");
            }
        }

        private void LoadAllNodes(System.Windows.Forms.TreeNode sNode)
        {
            if (sNode != null)
            {
                try
                {
                    // Node names are "T" plus the item ID, so dropping the first character gives
                    // the ID, e.g. "T37" gives 37; a non-numeric name throws and is reported by
                    // the catch below.
                    Int64 ParentID = Convert.ToInt64(sNode.Name.Substring(1, sNode.Name.Length - 1));

                    // Cleared first so that reloading a node replaces its children instead of
                    // duplicating them.
                    sNode.Nodes.Clear();

                    DataSet ds = oCn.RunProcReturn("select HItemID,HNumber,HName from " + sBill + " where   HParentID='" + ParentID + "'", sBill);

                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Each child is named "T"+HItemID for its own later lookup and captioned
                        // HNumber-HName, which QueryItem splits on '-' to get the category code;
                        // image 0 is shown when unselected, 1 when selected.
                        sNode.Nodes.Add("T" + ds.Tables[0].Rows[i]["HItemID"].ToString(), ds.Tables[0].Rows[i]["HNumber"].ToString() + "-" + ds.Tables[0].Rows[i]["HName"].ToString(), 0, 1);
                    }

                    sNode.Expand();
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(this, "加载树型失败！" + ex.Message, "提示");
                }
            }
        }

        private void frmHlpInfo_View_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Returns the index of the first column whose header equals sCol, ignoring case and
        /// surrounding spaces; with no match it returns 0, so the search falls back to the first
        /// column.
        /// </summary>
        public int Fun_GetCol(string sCol, DataGridView grdMain)
        {
            for (int i = 0; i < grdMain.ColumnCount; i++)
            {
                if (ClsPub.isStrNull(grdMain.Columns[i].HeaderText).ToUpper().Trim() == sCol.Trim().ToUpper())
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Reapplies both filters to every grid row; no row is removed, rows are only shown or
        /// hidden, and column 1 holds the code that is compared with the category.
        /// </summary>
        private void QueryItem()
        {
            // Any exception, such as one from a null cell value, abandons the pass without a
            // message.
            try
            {
                string CateCode;
                // Binding is suspended while rows are hidden, because a bound DataGridView refuses
                // to make the current row invisible while binding is active.
                CurrencyManager currencyManager1 = (CurrencyManager)this.BindingContext[grdShow.DataSource];
                currencyManager1.SuspendBinding();

                int iCol;

                // The search column is the one named in lblFindCol, which is set by clicking a
                // grid cell; before any click it defaults to column 1.
                if (lblFindCol.Text.Trim() != "")
                    iCol = Fun_GetCol(lblFindCol.Text.Trim(), grdShow);
                else
                    iCol = 1;

                if (CurNode != null)
                {
                    // The category code is the node caption before the first '-', e.g. "01-Raw"
                    // gives "01"; a caption without '-' gives no category filter.
                    char cb = Convert.ToChar("-");
                    string[] ss = CurNode.Text.Split(cb);

                    if (ss.Length > 1)
                    {
                        CateCode = ss[0].Trim().ToUpper();
                    }
                    else
                    {
                        CateCode = "";
                    }
                }
                else
                {
                    CateCode = "";
                }

                int iLen = CateCode.Length;

                for (int i1 = 0; i1 < grdShow.Rows.Count; i1++)
                {
                    grdShow.Rows[i1].Visible = true;

                    // Rows whose search-column text is shorter than the category code are hidden
                    // outright, before either filter runs.
                    if (grdShow.Rows[i1].Cells[iCol].Value.ToString().Length < iLen)
                    {
                        grdShow.Rows[i1].Visible = false;
                    }
                    else
                    {
                        if (CateCode != "")
                        {
                            // A row with an empty code in column 1 keeps the visibility set above,
                            // so it stays shown.
                            if (ClsPub.isStrNull(grdShow.Rows[i1].Cells[1].Value.ToString()) != "")
                            {
                                if (grdShow.Rows[i1].Cells[1].Value.ToString().ToUpper().Trim() != CateCode.ToUpper().Trim())
                                {
                                    // Matching is by code prefix plus a dot: with category "01",
                                    // the codes "01" and "01.002" stay visible, while "011" is
                                    // hidden.
                                    if (grdShow.Rows[i1].Cells[1].Value.ToString().ToUpper().Trim().StartsWith(CateCode + "."))
                                    {
                                        grdShow.Rows[i1].Visible = true;
                                    }
                                    else
                                    {
                                        grdShow.Rows[i1].Visible = false;
                                    }
                                }
                                else
                                {
                                    grdShow.Rows[i1].Visible = true;
                                }
                            }
                        }
                        else
                        {
                            grdShow.Rows[i1].Visible = true;
                        }

                        if (txtFindInfo.Text.Trim() != "" && grdShow.Rows[i1].Visible)
                        {
                            // The search is a case-insensitive substring match on the search
                            // column, among the rows the category left visible.
                            string sFind = txtFindInfo.Text.Trim().ToUpper();

                            // An empty search-column value can never match, so such rows are
                            // hidden whenever search text is entered.
                            if (ClsPub.isStrNull(grdShow.Rows[i1].Cells[iCol].Value.ToString()) != "")
                            {
                                if (grdShow.Rows[i1].Cells[iCol].Value.ToString().ToUpper().Trim().Contains(sFind))
                                {
                                    grdShow.Rows[i1].Visible = true;
                                }
                                else
                                {
                                    grdShow.Rows[i1].Visible = false;
                                }
                            }
                            else
                            {
                                grdShow.Rows[i1].Visible = false;
                            }
                        }
                    }
                }

                currencyManager1.ResumeBinding();

                // The stored layout is applied again under the same key of form name plus sTitle.
                ClsPub.GetGridView(grdShow, this.Name + sTitle, ClsPub.AppPath);
            }
            catch (Exception)
            {
            }
        }

        private void txtFindInfo_TextChanged(object sender, System.EventArgs e)
        {
            QueryItem();
        }

        private void chkMH_CheckedChanged(object sender, System.EventArgs e)
        {
            QueryItem();
        }

        private void cx_Click(object sender, System.EventArgs e)
        {
            QueryItem();
        }

        private void grdShow_DoubleClick(object sender, EventArgs e)
        {
            if (grdShow.CurrentCell == null)
            {
                return;
            }

            BackData();
        }

        private void grdShow_Click(object sender, EventArgs e)
        {
            if (grdShow.CurrentCell == null)
            {
                
            }
            else
            if (grdShow.CurrentCell != null)
            {
                // Clicking a cell makes its column the search column by copying its header text
                // into lblFindCol, which QueryItem turns back into an index through Fun_GetCol.
                lblFindCol.Text = grdShow.Columns[grdShow.CurrentCell.ColumnIndex].HeaderText;
            }
            else
            {
                lblFindCol.Text = grdShow.Columns[1].HeaderText;
            }
        }

        private void txtFindInfo_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box reruns the filter.
            if (e.KeyCode == Keys.Return)
            {
                this.QueryItem();
            }
        }

        /// <summary>
        /// Opens the column-hiding dialog on this grid, then applies the hidden-column settings
        /// under form name plus sBill, a different key from the sTitle-based layout.
        /// </summary>
        private void yc_Click(object sender, EventArgs e)
        {
            Gy_GridView_Hide oframegrid = new Gy_GridView_Hide();

            oframegrid.KeyItem = this.Name + sBill;
            oframegrid.oGrd = grdShow;
            oframegrid.ShowDialog();

            ClsPub.HideGridView(grdShow, this.Name + sBill, ClsPub.AppPath);
        }

        /// <summary>
        /// Saves the current layout under form name plus sTitle, the key that initGrid and
        /// QueryItem read back.
        /// </summary>
        private void bclk_Click(object sender, EventArgs e)
        {
            ClsPub.SaveGridView(grdShow, this.Name + sTitle, ClsPub.AppPath);
        }

        /// <summary>
        /// The designer container owns timer1 and imageList1, so disposing it releases both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Pub_Control.frmHlpInfo_View));
            this.pPic = new System.Windows.Forms.Panel();
            this.lblFindCol = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.chkMH = new System.Windows.Forms.CheckBox();
            this.txtFindInfo = new System.Windows.Forms.TextBox();
            this.lblCaption = new System.Windows.Forms.Label();
            this.Tool = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.fh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.xz = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cx = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tc = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.yc = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.bclk = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tvTree = new System.Windows.Forms.TreeView();
            this.grdShow = new System.Windows.Forms.DataGridView();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pPic.SuspendLayout();
            this.Tool.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdShow)).BeginInit();
            this.SuspendLayout();
            // 
            // pPic
            // 
            this.pPic.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pPic.BackgroundImage")));
            this.pPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pPic.Controls.Add(this.lblFindCol);
            this.pPic.Controls.Add(this.label1);
            this.pPic.Controls.Add(this.chkMH);
            this.pPic.Controls.Add(this.txtFindInfo);
            this.pPic.Controls.Add(this.lblCaption);
            this.pPic.Dock = System.Windows.Forms.DockStyle.Top;
            this.pPic.Location = new System.Drawing.Point(0, 50);
            this.pPic.Name = "pPic";
            this.pPic.Size = new System.Drawing.Size(896, 54);
            this.pPic.TabIndex = 13;
            // 
            // lblFindCol
            // 
            this.lblFindCol.AutoSize = true;
            this.lblFindCol.BackColor = System.Drawing.Color.Transparent;
            this.lblFindCol.Location = new System.Drawing.Point(540, 8);
            this.lblFindCol.Name = "lblFindCol";
            this.lblFindCol.Size = new System.Drawing.Size(0, 12);
            this.lblFindCol.TabIndex = 10;
            this.lblFindCol.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(434, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = "当前过滤列：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkMH
            // 
            this.chkMH.AutoSize = true;
            this.chkMH.Checked = true;
            this.chkMH.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMH.Location = new System.Drawing.Point(812, 32);
            this.chkMH.Name = "chkMH";
            this.chkMH.Size = new System.Drawing.Size(72, 16);
            this.chkMH.TabIndex = 6;
            this.chkMH.Text = "包含查询";
            this.chkMH.UseVisualStyleBackColor = true;
            this.chkMH.Visible = false;
            this.chkMH.CheckedChanged += new System.EventHandler(this.chkMH_CheckedChanged);
            // 
            // txtFindInfo
            // 
            this.txtFindInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtFindInfo.Location = new System.Drawing.Point(644, 5);
            this.txtFindInfo.Name = "txtFindInfo";
            this.txtFindInfo.Size = new System.Drawing.Size(203, 21);
            this.txtFindInfo.TabIndex = 5;
            this.txtFindInfo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFindInfo_KeyDown);
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblCaption.Cursor = System.Windows.Forms.Cursors.No;
            this.lblCaption.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCaption.Location = new System.Drawing.Point(27, 14);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(89, 19);
            this.lblCaption.TabIndex = 4;
            this.lblCaption.Text = "快速查询";
            // 
            // Tool
            // 
            this.Tool.AutoSize = false;
            this.Tool.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Tool.BackgroundImage")));
            this.Tool.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Tool.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.Tool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator5,
            this.fh,
            this.toolStripSeparator4,
            this.xz,
            this.toolStripSeparator2,
            this.cx,
            this.toolStripSeparator1,
            this.tc,
            this.toolStripSeparator3,
            this.bclk,
            this.yc,
            this.toolStripSeparator11,
            this.toolStripSeparator7});
            this.Tool.Location = new System.Drawing.Point(0, 0);
            this.Tool.Name = "Tool";
            this.Tool.Padding = new System.Windows.Forms.Padding(0);
            this.Tool.Size = new System.Drawing.Size(896, 50);
            this.Tool.Stretch = true;
            this.Tool.TabIndex = 14;
            this.Tool.Text = "toolStrip1";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 50);
            this.toolStripSeparator5.Visible = false;
            // 
            // fh
            // 
            this.fh.AutoSize = false;
            this.fh.Image = ((System.Drawing.Image)(resources.GetObject("fh.Image")));
            this.fh.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.fh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fh.Name = "fh";
            this.fh.Size = new System.Drawing.Size(33, 45);
            this.fh.Text = "返回";
            this.fh.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.fh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.fh.Click += new System.EventHandler(this.fh_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 50);
            this.toolStripSeparator4.Visible = false;
            // 
            // xz
            // 
            this.xz.AutoSize = false;
            this.xz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xz.Image = ((System.Drawing.Image)(resources.GetObject("xz.Image")));
            this.xz.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.xz.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.xz.ImageTransparentColor = System.Drawing.Color.White;
            this.xz.Name = "xz";
            this.xz.Size = new System.Drawing.Size(33, 45);
            this.xz.Text = "新增";
            this.xz.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.xz.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.xz.Visible = false;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 50);
            // 
            // cx
            // 
            this.cx.AutoSize = false;
            this.cx.Image = ((System.Drawing.Image)(resources.GetObject("cx.Image")));
            this.cx.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cx.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cx.ImageTransparentColor = System.Drawing.Color.White;
            this.cx.Name = "cx";
            this.cx.Size = new System.Drawing.Size(33, 45);
            this.cx.Text = "查询";
            this.cx.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cx.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.cx.Click += new System.EventHandler(this.cx_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 50);
            this.toolStripSeparator1.Visible = false;
            // 
            // tc
            // 
            this.tc.AutoSize = false;
            this.tc.Image = ((System.Drawing.Image)(resources.GetObject("tc.Image")));
            this.tc.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tc.ImageTransparentColor = System.Drawing.Color.White;
            this.tc.Name = "tc";
            this.tc.Size = new System.Drawing.Size(33, 45);
            this.tc.Text = "退出";
            this.tc.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tc.Click += new System.EventHandler(this.tc_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 50);
            // 
            // yc
            // 
            this.yc.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.yc.Image = ((System.Drawing.Image)(resources.GetObject("yc.Image")));
            this.yc.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.yc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.yc.ImageTransparentColor = System.Drawing.Color.White;
            this.yc.Name = "yc";
            this.yc.Size = new System.Drawing.Size(48, 47);
            this.yc.Text = "隐藏列";
            this.yc.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.yc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.yc.Visible = false;
            this.yc.Click += new System.EventHandler(this.yc_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 50);
            this.toolStripSeparator11.Visible = false;
            // 
            // bclk
            // 
            this.bclk.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.bclk.Image = ((System.Drawing.Image)(resources.GetObject("bclk.Image")));
            this.bclk.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.bclk.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.bclk.ImageTransparentColor = System.Drawing.Color.White;
            this.bclk.Name = "bclk";
            this.bclk.Size = new System.Drawing.Size(60, 47);
            this.bclk.Text = "保存列宽";
            this.bclk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.bclk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.bclk.Click += new System.EventHandler(this.bclk_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 50);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 104);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tvTree);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grdShow);
            this.splitContainer1.Size = new System.Drawing.Size(896, 527);
            this.splitContainer1.SplitterDistance = 238;
            this.splitContainer1.TabIndex = 15;
            // 
            // tvTree
            // 
            this.tvTree.BackColor = System.Drawing.Color.White;
            this.tvTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvTree.ForeColor = System.Drawing.Color.Black;
            this.tvTree.Indent = 18;
            this.tvTree.ItemHeight = 18;
            this.tvTree.LineColor = System.Drawing.Color.Navy;
            this.tvTree.Location = new System.Drawing.Point(0, 0);
            this.tvTree.Name = "tvTree";
            this.tvTree.Size = new System.Drawing.Size(238, 527);
            this.tvTree.TabIndex = 15;
            this.tvTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvProcess_NodeMouseClick);
            // 
            // grdShow
            // 
            this.grdShow.AllowUserToAddRows = false;
            this.grdShow.AllowUserToDeleteRows = false;
            this.grdShow.BackgroundColor = System.Drawing.Color.White;
            this.grdShow.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grdShow.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdShow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdShow.EnableHeadersVisualStyles = false;
            this.grdShow.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.grdShow.Location = new System.Drawing.Point(0, 0);
            this.grdShow.Name = "grdShow";
            this.grdShow.ReadOnly = true;
            this.grdShow.RowTemplate.Height = 23;
            this.grdShow.Size = new System.Drawing.Size(654, 527);
            this.grdShow.TabIndex = 0;
            this.grdShow.DoubleClick += new System.EventHandler(this.grdShow_DoubleClick);
            this.grdShow.Click += new System.EventHandler(this.grdShow_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // imageList1
            // 
            this.imageList1.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });    // 空白占位图：源码中没有这些图片
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "文件夹.bmp");
            this.imageList1.Images.SetKeyName(1, "文件夹2.bmp");
            this.imageList1.Images.SetKeyName(2, "save");
            // 
            // frmHlpInfo_View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(896, 631);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.pPic);
            this.Controls.Add(this.Tool);
            this.MinimizeBox = false;
            this.Name = "frmHlpInfo_View";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "通用查询";
            this.Load += new System.EventHandler(this.frmHlpInfo_View_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmHlpInfo_View_FormClosing);
            this.pPic.ResumeLayout(false);
            this.pPic.PerformLayout();
            this.Tool.ResumeLayout(false);
            this.Tool.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdShow)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
