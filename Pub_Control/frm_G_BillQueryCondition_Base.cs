/*
 * Builds a SQL WHERE clause from a grid of per-column conditions over one view or table, and
 * stores the grid and option settings as a saved filter scheme. The grid gets one row per column
 * from information_schema metadata. A one-shot timer does the first fill after the form loads, and
 * the default saved scheme is then laid over it. The user edits the comparison, value and AND/OR
 * cells and adds brackets with buttons. OK saves the scheme and then turns the grid into SqlStr;
 * the form is hidden rather than closed, so Tag ("OK" or "CANCEL") and SqlStr stay readable
 * afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using Pub_Class;

namespace Pub_Control
{
	/// <summary>
	/// Every grid cell is addressed through the column-index constants below, so initGrid,
	/// SetViewName, GetSql, the scheme load and save, and the edit guard must all agree on them.
	/// </summary>
	public class frm_G_BillQueryCondition_Base : System.Windows.Forms.Form
    {
        /// <summary>
        /// The hidden first column holds the SQL data type read from information_schema, not an ID;
        /// GetSql uses it to decide whether a value is written as a bare number or as a quoted
        /// string.
        /// </summary>
        private const int IDCol = 0;
        private const int BracketLCol = 1;
        private const int FieldNameCol = 2;
        private const int ControlCol = 3;
        private const int ConditionCol = 4;
        private const int BracketRCol = 5;
        private const int RelationCol = 6;
        private const int FindCol = 7;

        /// <summary>
        /// This box is named with the "txt" prefix, so the scheme save and load store and restore
        /// its text along with the "cmb" combo boxes.
        /// </summary>
        public TextBox txtFrozenCol;
        private Label label3;

		public frm_G_BillQueryCondition_Base()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a managed dispose releases the designer container, which owns the timer and the
			// image list.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_G_BillQueryCondition_Base));
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("默认方案", 0);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grdCondition = new System.Windows.Forms.DataGridView();
            this.cmdRestore = new System.Windows.Forms.Button();
            this.cmdDelete = new System.Windows.Forms.Button();
            this.cmdPaste = new System.Windows.Forms.Button();
            this.cmdCopy = new System.Windows.Forms.Button();
            this.cmdUNBracket = new System.Windows.Forms.Button();
            this.cmdBracket = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtFrozenCol = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbDelete = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbCheck = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.lvScheme = new System.Windows.Forms.ListView();
            this.tool = new System.Windows.Forms.ToolStrip();
            this.xz = new System.Windows.Forms.ToolStripButton();
            this.bc = new System.Windows.Forms.ToolStripButton();
            this.sc = new System.Windows.Forms.ToolStripButton();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCondition)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tool.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grdCondition);
            this.groupBox1.Controls.Add(this.cmdRestore);
            this.groupBox1.Controls.Add(this.cmdDelete);
            this.groupBox1.Controls.Add(this.cmdPaste);
            this.groupBox1.Controls.Add(this.cmdCopy);
            this.groupBox1.Controls.Add(this.cmdUNBracket);
            this.groupBox1.Controls.Add(this.cmdBracket);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(542, 244);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // grdCondition
            // 
            this.grdCondition.BackgroundColor = System.Drawing.Color.White;
            this.grdCondition.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdCondition.Dock = System.Windows.Forms.DockStyle.Left;
            this.grdCondition.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.grdCondition.Location = new System.Drawing.Point(3, 17);
            this.grdCondition.Name = "grdCondition";
            this.grdCondition.RowTemplate.Height = 23;
            this.grdCondition.Size = new System.Drawing.Size(445, 224);
            this.grdCondition.TabIndex = 8;
            this.grdCondition.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.grdCondition_CellBeginEdit);
            // 
            // cmdRestore
            // 
            this.cmdRestore.Location = new System.Drawing.Point(454, 209);
            this.cmdRestore.Name = "cmdRestore";
            this.cmdRestore.Size = new System.Drawing.Size(80, 27);
            this.cmdRestore.TabIndex = 6;
            this.cmdRestore.Text = "恢复";
            this.cmdRestore.UseVisualStyleBackColor = true;
            this.cmdRestore.Click += new System.EventHandler(this.cmdRestore_Click);
            // 
            // cmdDelete
            // 
            this.cmdDelete.Location = new System.Drawing.Point(454, 169);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new System.Drawing.Size(80, 27);
            this.cmdDelete.TabIndex = 5;
            this.cmdDelete.Text = "删除";
            this.cmdDelete.UseVisualStyleBackColor = true;
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            // 
            // cmdPaste
            // 
            this.cmdPaste.Enabled = false;
            this.cmdPaste.Location = new System.Drawing.Point(454, 131);
            this.cmdPaste.Name = "cmdPaste";
            this.cmdPaste.Size = new System.Drawing.Size(80, 27);
            this.cmdPaste.TabIndex = 4;
            this.cmdPaste.Text = "粘贴";
            this.cmdPaste.UseVisualStyleBackColor = true;
            this.cmdPaste.Click += new System.EventHandler(this.cmdPaste_Click);
            // 
            // cmdCopy
            // 
            this.cmdCopy.Location = new System.Drawing.Point(454, 92);
            this.cmdCopy.Name = "cmdCopy";
            this.cmdCopy.Size = new System.Drawing.Size(80, 27);
            this.cmdCopy.TabIndex = 3;
            this.cmdCopy.Text = "拷贝";
            this.cmdCopy.UseVisualStyleBackColor = true;
            this.cmdCopy.Click += new System.EventHandler(this.cmdCopy_Click);
            // 
            // cmdUNBracket
            // 
            this.cmdUNBracket.Location = new System.Drawing.Point(454, 54);
            this.cmdUNBracket.Name = "cmdUNBracket";
            this.cmdUNBracket.Size = new System.Drawing.Size(80, 27);
            this.cmdUNBracket.TabIndex = 2;
            this.cmdUNBracket.Text = "减括号";
            this.cmdUNBracket.UseVisualStyleBackColor = true;
            this.cmdUNBracket.Click += new System.EventHandler(this.cmdUNBracket_Click);
            // 
            // cmdBracket
            // 
            this.cmdBracket.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdBracket.Location = new System.Drawing.Point(454, 16);
            this.cmdBracket.Name = "cmdBracket";
            this.cmdBracket.Size = new System.Drawing.Size(80, 27);
            this.cmdBracket.TabIndex = 1;
            this.cmdBracket.Text = "加括号";
            this.cmdBracket.UseVisualStyleBackColor = true;
            this.cmdBracket.Click += new System.EventHandler(this.cmdBracket_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.Location = new System.Drawing.Point(529, 16);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(78, 27);
            this.cmdOk.TabIndex = 7;
            this.cmdOk.Text = "确定(&O)";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(627, 16);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(78, 27);
            this.cmdCancel.TabIndex = 8;
            this.cmdCancel.Text = "关闭(&C)";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.cmdCancel);
            this.panel1.Controls.Add(this.cmdOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 339);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(719, 57);
            this.panel1.TabIndex = 9;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.tabControl1.Location = new System.Drawing.Point(163, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(556, 339);
            this.tabControl1.TabIndex = 10;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.txtFrozenCol);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.cmbDelete);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.cmbCheck);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(548, 313);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "条件";
            // 
            // txtFrozenCol
            // 
            this.txtFrozenCol.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtFrozenCol.Location = new System.Drawing.Point(279, 256);
            this.txtFrozenCol.Name = "txtFrozenCol";
            this.txtFrozenCol.Size = new System.Drawing.Size(112, 21);
            this.txtFrozenCol.TabIndex = 47;
            this.txtFrozenCol.Text = "0";
            this.txtFrozenCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(217, 257);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 46;
            this.label3.Text = "冻结列数";
            // 
            // cmbDelete
            // 
            this.cmbDelete.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDelete.FormattingEnabled = true;
            this.cmbDelete.ImeMode = System.Windows.Forms.ImeMode.On;
            this.cmbDelete.Items.AddRange(new object[] {
            "全部",
            "正常",
            "禁用"});
            this.cmbDelete.Location = new System.Drawing.Point(108, 282);
            this.cmbDelete.Name = "cmbDelete";
            this.cmbDelete.Size = new System.Drawing.Size(80, 20);
            this.cmbDelete.TabIndex = 22;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(42, 286);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 12);
            this.label6.TabIndex = 21;
            this.label6.Text = "禁用标志:";
            // 
            // cmbCheck
            // 
            this.cmbCheck.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCheck.FormattingEnabled = true;
            this.cmbCheck.ImeMode = System.Windows.Forms.ImeMode.On;
            this.cmbCheck.Items.AddRange(new object[] {
            "全部",
            "未审",
            "已审"});
            this.cmbCheck.Location = new System.Drawing.Point(108, 256);
            this.cmbCheck.Name = "cmbCheck";
            this.cmbCheck.Size = new System.Drawing.Size(80, 20);
            this.cmbCheck.TabIndex = 20;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(43, 256);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 19;
            this.label1.Text = "审核标志:";
            // 
            // imageList1
            // 
            this.imageList1.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16) });    // 空白占位图：源码中没有这些图片
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "stock_add-bookmark.ico");
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.lvScheme);
            this.panel2.Controls.Add(this.tool);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(162, 339);
            this.panel2.TabIndex = 22;
            // 
            // lvScheme
            // 
            this.lvScheme.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvScheme.HideSelection = false;
            this.lvScheme.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.lvScheme.LargeImageList = this.imageList1;
            this.lvScheme.Location = new System.Drawing.Point(0, 25);
            this.lvScheme.MultiSelect = false;
            this.lvScheme.Name = "lvScheme";
            this.lvScheme.Size = new System.Drawing.Size(158, 310);
            this.lvScheme.TabIndex = 1;
            this.lvScheme.UseCompatibleStateImageBehavior = false;
            // 
            // tool
            // 
            this.tool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xz,
            this.bc,
            this.sc});
            this.tool.Location = new System.Drawing.Point(0, 0);
            this.tool.Name = "tool";
            this.tool.Size = new System.Drawing.Size(158, 25);
            this.tool.TabIndex = 0;
            // 
            // xz
            // 
            this.xz.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.xz.Image = ((System.Drawing.Image)(resources.GetObject("xz.Image")));
            this.xz.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.xz.Name = "xz";
            this.xz.Size = new System.Drawing.Size(23, 22);
            this.xz.ToolTipText = "新增";
            this.xz.Visible = false;
            // 
            // bc
            // 
            this.bc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bc.Image = ((System.Drawing.Image)(resources.GetObject("bc.Image")));
            this.bc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bc.Name = "bc";
            this.bc.Size = new System.Drawing.Size(23, 22);
            this.bc.ToolTipText = "保存";
            // 
            // sc
            // 
            this.sc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sc.Image = ((System.Drawing.Image)(resources.GetObject("sc.Image")));
            this.sc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sc.Name = "sc";
            this.sc.Size = new System.Drawing.Size(23, 22);
            this.sc.ToolTipText = "删除";
            // 
            // frm_G_BillQueryCondition_Base
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(719, 396);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_G_BillQueryCondition_Base";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "过滤条件";
            this.Load += new System.EventHandler(this.frm_G_BillQueryCondition_Base_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCondition)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tool.ResumeLayout(false);
            this.tool.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
		/// <summary>
		/// Receives the finished query from GetSql; until OK succeeds it keeps the previous value,
		/// which is empty at first.
		/// </summary>
		public string SqlStr="";
		public string FieldsArray="";
		/// <summary>
		/// The view whose columns are currently in the grid; it is set only by SetViewName and is
		/// read by GetSql and by the cancel reload.
		/// </summary>
		public string mvarViewName="";
        /// <summary>
        /// Clipboard for the copy/paste buttons: cmdCopy fills CopyField and CopyDataType, and
        /// cmdPaste writes them into a new row.
        /// </summary>
        public int CopyRow = 0;
        public string CopyField = "";
        public string CopyDataType = "";

        /// <summary>
        /// Shared helper for the column-metadata query in SetViewName; the scheme load and save
        /// each create their own helper.
        /// </summary>
        ClsSqlHelper oCn = new ClsSqlHelper();
        /// <summary>
        /// One scheme object is shared by load and save, so ShowDefault and ShowBill leave its
        /// HInterID and DetailColl filled for a later save.
        /// </summary>
        Clsxt_ICSchemeMain oItem = new Clsxt_ICSchemeMain();
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button cmdUNBracket;
        private System.Windows.Forms.Button cmdBracket;
        private System.Windows.Forms.Button cmdRestore;
        private System.Windows.Forms.Button cmdDelete;
        private System.Windows.Forms.Button cmdPaste;
        private System.Windows.Forms.Button cmdCopy;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Timer timer1;
        public bool Copyed = false;
        private System.Windows.Forms.DataGridView grdCondition;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private ComboBox cmbDelete;
        private Label label6;
        private ComboBox cmbCheck;
        private Label label1;
        private ImageList imageList1;
        private Panel panel2;
        private ListView lvScheme;
        private ToolStrip tool;
        private ToolStripButton xz;
        private ToolStripButton bc;
        private ToolStripButton sc;
        /// <summary>
        /// Scheme key; 0 means no scheme is known yet. The first load or save looks up the default
        /// scheme for ModName, and a new save takes the key that AddBill returns.
        /// </summary>
        private long HInterID = 0;
        /// <summary>
        /// 此表单被激活的时候
        /// </summary>
        public Form oFrm = null;
        //单据类型
        public string ModName = "";
        /// <summary>
        /// Set by the caller. The timer's first tick and the restore button load the grid from it,
        /// and the saved condition rows record it as their bill name.
        /// </summary>
        public string ViewName = "";
        private IContainer components = null;
        /// <summary>
        /// Chosen on each save: Edit when a scheme key exists, otherwise New.
        /// </summary>
        public ClsPub.Enum_BillStatus BillStatus;
        /// <summary>
        /// Rebuilds the grid from the given view's columns. When b is false it also lays the saved
        /// scheme over the grid; cmdRestore passes true to get a plain metadata grid.
        /// </summary>
        public void SetViewName(string sViewName,bool b )
        {
            // An empty or null name leaves the grid and mvarViewName untouched.
            if (ClsPub.isStrNull(sViewName).Length == 0)
            {
                return;
            }
            mvarViewName = sViewName;
            System.Data.DataSet dsField = new DataSet();
            //从information_schema 里读出来该表中所有的字段
            dsField = oCn.RunProcReturn("select column_name,data_type from information_schema.columns where table_name ='" + sViewName.Trim().Replace("'", "''") + "' order by  ORDINAL_POSITION", "information");
            grdCondition.Rows.Clear();
            // The grid always keeps at least one row, so a view with no columns leaves a single
            // empty row.
            grdCondition.RowCount = 1;
            
            for (int x = 0; x < dsField.Tables[0].Rows.Count; x++)
            {
                // The grid grows one row per column; for 3 columns, RowCount goes 1, 2, 3.
                grdCondition.RowCount = x + 1;

                grdCondition.Rows[x].Cells[FieldNameCol].Value = dsField.Tables[0].Rows[x]["column_name"].ToString().Trim();

                grdCondition.Rows[x].Cells[IDCol].Value = dsField.Tables[0].Rows[x]["data_type"].ToString().Trim();

                // Each row gets its own combo cells because the columns are created as plain text
                // columns in initGrid.
                DataGridViewComboBoxCell cboRelation = new DataGridViewComboBoxCell();
                cboRelation.FlatStyle = FlatStyle.System;
                cboRelation.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                cboRelation.DropDownWidth = 10;
                cboRelation.Items.Add("并且");
                cboRelation.Items.Add("或者");
                grdCondition.Rows[x].Cells[RelationCol] = cboRelation;
                // AND is the default relation; GetSql maps "并且" to AND through CHStoENG.
                grdCondition.Rows[x].Cells[RelationCol].Value = "并且";

                 // The blank first item is the "no condition" choice; GetSql skips any row whose
                 // comparison is blank after trimming. Until the user picks a value, the
                 // comparison cell is empty.
                 DataGridViewComboBoxCell cboCompare  = new DataGridViewComboBoxCell();
                cboCompare.FlatStyle = FlatStyle.System;
                cboCompare.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                cboCompare.DropDownWidth = 10;
                cboCompare.Items.Add(" ");
                cboCompare.Items.Add("=");
                cboCompare.Items.Add(">");
                cboCompare.Items.Add(">=");
                cboCompare.Items.Add("<");
                cboCompare.Items.Add("<=");
                cboCompare.Items.Add("<>");

                // The three Chinese items become LIKE, LIKEL and LIKER in CHStoENG; GetSql turns
                // these into '%v%', 'v%' and '%v' patterns.
                cboCompare.Items.Add("包含");
                cboCompare.Items.Add("左包含");
                cboCompare.Items.Add("右包含");
                grdCondition.Rows[x].Cells[ControlCol] = cboCompare;

                // Columns whose names start with H or h are hidden from the user. They stay in the
                // grid, so they are still saved and can still take part in the query.
                if (dsField.Tables[0].Rows[x]["column_name"].ToString().Trim().ToUpper().Substring(0, 1) == "H")
                {

                    grdCondition.Rows[x].Visible = false;
                }

                //选中项

                DataGridViewCheckBoxCell chk = new DataGridViewCheckBoxCell();
                chk.ThreeState = false;
                chk.Value = 1;
            }
            if (b == false)
            {
                // Runs after the rows are built, because the scheme load writes into rows by
                // index.
                Sub_GetSchemeInfo();
            }

            
        }

        /// <summary>
        /// Turns the grid into SqlStr as "select * from &lt;view&gt; Where 1=1 AND
        /// &lt;conditions&gt;". It returns false and shows a message on the first row with brackets
        /// but no comparison, or with a bad number in a numeric column.
        /// </summary>
        private bool GetSql()
        {	
        


            string strSql="";
            string SqlWhere="";
            string strLink="";
            string strLinkNext="";
            string sNumber="";
            FieldsArray=strSql;
                
            string  sFields="";
            
            sFields=""  ;


            // "1=1" lets the user conditions be joined with a leading AND, and it lets the query
            // run unchanged when no row has a condition.
            strSql="select  * "+sFields +" from " +mvarViewName.Trim()+" Where 1=1 ";


            
            // Rows are visited in grid order, hidden rows included. Brackets and relations are
            // copied into the text as written, so the grouping is exactly what the bracket buttons
            // produced.
            for(int i=0;i<grdCondition.RowCount;i++)
            {
                strLink=CHStoENG(ClsPub.isStrNull(grdCondition.Rows[i].Cells[ControlCol].Value));
                strLinkNext=CHStoENG(ClsPub.isStrNull(grdCondition.Rows[i].Cells[RelationCol].Value));
                // A blank comparison means the row does not take part; a bracket on such a row
                // would leave an unmatched parenthesis in the text, so the row is rejected.
                if(strLink.Trim().Length==0)			
                {


                    if(ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value).Trim().Length!=0 ||ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value).Trim().Length!=0)
                    {
                        MessageBox.Show("第"+i.ToString()+"行没有条件,不应该有括号出现,请取消此括号！","提示");
                        return false;
                    }
                    continue;
                }
                //遇到LIKE这个词
                switch (strLink.Trim().ToUpper())
                {
                    case "LIKE":
                        //遇到LIKE这个词
                        SqlWhere=SqlWhere +ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value)  +
                            " "+ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value)+" LIKE '%"+ClsPub.isStrNull(grdCondition.Rows[i].Cells[ConditionCol].Value).Trim().Replace("'", "''")+"%' "+
                            ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value) +" "+strLinkNext.Trim() +" ";
                        break;
                    case "LIKEL":
                         //遇到LIKEL这个词
                        SqlWhere=SqlWhere +ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value)  +
                            " "+ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value)+" LIKE '"+ClsPub.isStrNull(grdCondition.Rows[i].Cells[ConditionCol].Value).Trim().Replace("'", "''")+"%' "+
                            ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value) +" "+strLinkNext.Trim() +" ";
                        break;
                    case "LIKER":
                        //遇到LIKER这个词
                        SqlWhere=SqlWhere +ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value)  +
                            " "+ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value)+" LIKE '%"+ClsPub.isStrNull(grdCondition.Rows[i].Cells[ConditionCol].Value).Trim().Replace("'", "''")+"' "+
                            ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value) +" "+strLinkNext.Trim() +" ";
                        break;
                    default:
                        // Only bit, money and decimal columns go through number formatting. Every
                        // other data type, including dates and integer types, is written as a
                        // quoted string with its single quotes doubled.
                        switch (ClsPub.isStrNull(grdCondition.Rows[i].Cells[IDCol].Value).Trim().ToUpper() )
                        {
                            case "BIT":
                                // The value is parsed and printed again in invariant form. For
                                // example, " 1,234.50" becomes 1234.50 and "1e2" becomes 100, so
                                // the SQL never gets a culture-specific separator.
                                if (!TryFormatNumber(ClsPub.isStrNull(grdCondition.Rows[i].Cells[ConditionCol].Value), out sNumber))
                                {
                                    MessageBox.Show("第"+i.ToString()+"行的数值不是有效的数字！","提示");
                                    return false;
                                }
                                SqlWhere=SqlWhere +ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value)  +
                                    " "+ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value)+strLink+   " "+
                                    sNumber+"  "+
                                    ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value) +" "+strLinkNext.Trim() +" ";
                                break;
                            case "MONEY":
                                if (!TryFormatNumber(ClsPub.isStrNull(grdCondition.Rows[i].Cells[ConditionCol].Value), out sNumber))
                                {
                                    MessageBox.Show("第"+i.ToString()+"行的数值不是有效的数字！","提示");
                                    return false;
                                }
                                SqlWhere=SqlWhere +ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value) +
                                    " "+ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value)+strLink+    "" +
                                    sNumber 
                                    +" "+    ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value) +" "+strLinkNext.Trim() +" ";
                                break;
                            case "DECIMAL":
                                if (!TryFormatNumber(ClsPub.isStrNull(grdCondition.Rows[i].Cells[ConditionCol].Value), out sNumber))
                                {
                                    MessageBox.Show("第"+i.ToString()+"行的数值不是有效的数字！","提示");
                                    return false;
                                }
                                SqlWhere=SqlWhere +ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value) +
                                    " "+ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value)+strLink+    "" +
                                    sNumber 
                                    +" "+    ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value) +" "+strLinkNext.Trim() +" ";
                                break;
                            default:
                                // Example: field FName with "=" and the value O'Neil gives "
                                // FName='O''Neil'  AND ".
                                SqlWhere=SqlWhere +ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value) +
                                    " "+ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value)+strLink+    "'" +
                                    ClsPub.isStrNull(grdCondition.Rows[i].Cells[ConditionCol].Value).Replace("'", "''") +"' "+
                                    ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value) +" "+strLinkNext.Trim() +" ";
                                break;

                        }

                        break;
                } //SWITCH CASE

            }//of for Loop

            if(SqlWhere.Trim().Length!=0)
            {
                // This drops the relation word left by the last conditioned row. " ... OR " trims
                // to "... OR", and cutting 3 characters removes " OR"; for AND it removes "AND".
                SqlWhere=SqlWhere.Substring(0,SqlWhere.TrimEnd().Length-3);
                SqlStr=strSql +" AND "+SqlWhere;
            }
            else
            {
                SqlStr=strSql;
            }
            
            return true;
        }
        /// <summary>
        /// 取消
        /// </summary>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            // Tag reports the outcome to the code that showed the form; the form is only hidden,
            // so it can be shown again with its state.
            this.Tag = "CANCEL";
            //加载缺省的过滤条件            
            SetViewName(mvarViewName,false);
            this.Visible = false;
        }
        /// <summary>
        /// 确认
        /// </summary>
        private void cmdOk_Click(object sender, System.EventArgs e)
        {
            // The scheme is saved before the query is built, so a failed save only warns and the
            // query can still be produced.
            if (Sub_SaveSchemeInfo() == false)
            {
                MessageBox.Show("保存方案失败！", "提示");
            }
            // On invalid input the form stays open with Tag unchanged, so the user can correct the
            // row.
            if (GetSql() == false)
            {
                return;
            }
                
            this.Tag = "OK";
            this.Visible = false;
        }
        
        /// <summary>
        /// Restores a saved scheme into the form. Option controls are matched by name from the
        /// scheme's detail collection, and condition cells are read row by row from
        /// Xt_grdCondition.
        /// </summary>
        private void Sub_GetSchemeInfo()
        {
            // With no key, it falls back to the current user's default scheme for ModName; with no
            // default, the grid keeps its metadata defaults.
            if (HInterID == 0)
            {
                //如果没有指定HinterID那么默认取出该单据当前人所指定的默认过滤方案
                if (oItem.ShowDefault(ModName) == true)
                {
                    HInterID = oItem.HInterID;
                }
                else
                {
                    return;
                }
            }


            if (oItem.ShowBill(HInterID, ref ClsPub.sExeReturnInfo) == false)
            {
                return;
            }

            #region  加载COLL里的值并格式化

            // Only controls on the conditions tab whose names start with "txt" or "cmb" are
            // restored; names are compared ignoring case and surrounding spaces.
            foreach (Clsxt_ICSchemeSub Item in oItem.DetailColl)
            {
                foreach (Control Ctrl in tabPage1.Controls)
                {
                    if (Item.HKey.Trim().ToLower() == Ctrl.Name.Trim().ToLower())
                    {
                        if (Ctrl.Name.Trim().ToLower().Substring(0, 3) == "txt" || Ctrl.Name.Trim().ToLower().Substring(0, 3) == "cmb")
                        {
                            Ctrl.Text = Item.HValue.Trim();    
                        }
                    }
                }
            }

            #endregion

            #region  从数据库中加载有关DATAGRAUD中的数据

            ClsSqlHelper oCn;
            System.Data.DataSet ds;
            try
            {
                oCn = new ClsSqlHelper();
                // Saved rows are looked up by HRow, meaning position in the grid. A grid row with
                // no saved record keeps its metadata values, and saved rows beyond the current
                // RowCount are ignored.
                for (int i = 0; i < grdCondition.RowCount; i++)
                {
                    ds = oCn.RunProcReturn("select * from Xt_grdCondition where HInterID=" + HInterID.ToString() + " and HRow=" + i, "Xt_grdCondition");
                    if (ClsPub.isInt(ds.Tables[0].Rows.Count) == 0)
                    {
                        continue;
                    }
                    grdCondition.Rows[i].Cells[IDCol].Value = ds.Tables[0].Rows[0]["HIDCol"];
                    grdCondition.Rows[i].Cells[BracketLCol].Value = ds.Tables[0].Rows[0]["HBracketLCol"];
                    grdCondition.Rows[i].Cells[FieldNameCol].Value = ds.Tables[0].Rows[0]["HFieldNameCol"];
                    // The saved comparison text is written into the combo cell, so it has to be
                    // one of the cell's items, as it is when it was saved from the same list.
                    grdCondition.Rows[i].Cells[ControlCol].Value = ds.Tables[0].Rows[0]["HControlCol"];
                    grdCondition.Rows[i].Cells[ConditionCol].Value = ds.Tables[0].Rows[0]["HConditionCol"];
                    grdCondition.Rows[i].Cells[BracketRCol].Value = ds.Tables[0].Rows[0]["HBracketRCol"];
                    grdCondition.Rows[i].Cells[RelationCol].Value = ds.Tables[0].Rows[0]["HRelationCol"];

                    // Visibility is recomputed from the saved field name, because pasting can move
                    // a field to a different row index than in the metadata order.
                    if (ds.Tables[0].Rows[0]["HFieldNameCol"].ToString().Trim().ToUpper().Substring(0, 1) == "H")
                    {
                        grdCondition.Rows[i].Visible = false;
                    }
                    else
                    {
                         grdCondition.Rows[i].Visible = true;
                    }
                }
                ds = null;
                oCn.CnClose();
                oCn.CnDispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show("加载方案失败！" + ex.Message, "提示");
            }

            #endregion


            
            
            
        }
        private bool Sub_DeleteSchemeInfo()
        {
            MessageBox.Show("此功能有待完善！");
            return false;
        }
        /// <summary>
        /// Writes the scheme in two steps. The header and option values go through the scheme
        /// object's ModifyBill or AddBill, and then the condition rows are replaced in
        /// Xt_grdCondition. It returns false if either step fails, with any database error appended
        /// to ClsPub.sExeReturnInfo.
        /// </summary>
        private bool Sub_SaveSchemeInfo()
        {
            // The key decides between edit and new: a known key or a found default scheme is
            // edited; otherwise a new scheme is added.
            if (HInterID == 0)
            {
                //如果没有指定HinterID那么默认取出该单据当前人所指定的默认过滤方案
                if (oItem.ShowDefault(ModName) == true)
                {
                    HInterID = oItem.HInterID;
                    BillStatus = ClsPub.Enum_BillStatus.enuBilStatus_Edit;
                }
                else
                {
                    BillStatus = ClsPub.Enum_BillStatus.enuBilStatus_New;
                }
            }
            else
            {
                BillStatus = ClsPub.Enum_BillStatus.enuBilStatus_Edit;
            }

            oItem.HBillName = ModName;
            oItem.HBillType = oItem.MvarItemKey;
            oItem.HStopflag = false;
            oItem.HUserCode = ClsPub.CurUserName;


            oItem.DetailColl.Clear();
            // The detail list is rebuilt from scratch, with one entry per "txt" or "cmb" control,
            // keyed by control name. Sub_GetSchemeInfo restores by those names.
            foreach (Control Ctrl in tabPage1.Controls)
            {
                Clsxt_ICSchemeSub Item = new Clsxt_ICSchemeSub();
                if (Ctrl.Name.Trim().ToLower().Substring(0, 3) == "txt" || Ctrl.Name.Trim().ToLower().Substring(0, 3) == "cmb")
                {
                    Item.HKey = Ctrl.Name.Trim();
                    Item.HValue = Ctrl.Text.Trim();
                    Item.HInterID = HInterID;
                    oItem.DetailColl.Add(Item);
                }
            }

            // The focused item in the scheme list names the scheme; with nothing focused, the name
            // "默认方案" is used.
            if (lvScheme.FocusedItem == null)
            {
                oItem.HName = "默认方案";
            }
            else
            {
                oItem.HName = lvScheme.FocusedItem.Text;
            }

            if (BillStatus == ClsPub.Enum_BillStatus.enuBilStatus_Edit)
            {
                if (oItem.ModifyBill(HInterID, ref ClsPub.sExeReturnInfo) == false) return false;

            }
            else if (BillStatus == ClsPub.Enum_BillStatus.enuBilStatus_New)
            {
                if (oItem.AddBill(ref ClsPub.sExeReturnInfo, HInterID) == false)
                {
                    return false;
                }
                // A new scheme's key is taken from the scheme object after AddBill, so the
                // condition rows below and later saves use that key.
                HInterID = oItem.HInterID;

            }
            else
            {
                return false;
            }

            

            #region  以下是对DATAGRID的特殊处理

            ClsSqlHelper oCn = new ClsSqlHelper();
                int i;
                try
                {
                    // The old rows are replaced in one transaction, so a failed insert keeps them.
                    oCn.BeginTran();

                    // Delete-then-insert replaces every stored row, so rows that were deleted from
                    // the grid do not survive as stale HRow entries.
                    oCn.RunProc("delete Xt_grdCondition where   HInterID=" + HInterID.ToString());

                    // Each row is stored with its index as HRow, in grid order, including hidden
                    // rows, so the load can put values back by position.
                    for (i = 0; i <=this.grdCondition.RowCount-1; i++ )
                    {
                        oCn.RunProc("Insert Into Xt_grdCondition   " +
                            "(HInterID,HUserID,HBillName,HRow,HIDCol,HBracketLCol,HFieldNameCol,HControlCol,HConditionCol,HBracketRCol,HRelationCol)" +
                            "  values(" + HInterID.ToString() + ",'" + ClsPub.isStrNull(ClsPub.CurUserName).Replace("'", "''") + "','" + ViewName.Trim().Replace("'", "''") + "'," + i + ",'" + 
                            ClsPub.isStrNull(grdCondition.Rows[i].Cells[IDCol].Value).Replace("'", "''") + "','" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value).Replace("'", "''") + "','" + 
                            ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value).Replace("'", "''") + "','" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[ControlCol].Value).Replace("'", "''") + "','" + 
                            ClsPub.isStrNull(grdCondition.Rows[i].Cells[ConditionCol].Value).Replace("'", "''") + "','" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value).Replace("'","''") + "','" +
                            ClsPub.isStrNull(grdCondition.Rows[i].Cells[RelationCol].Value).Replace("'", "''") + "')");

                        
                    }
                    oCn.RunProc("delete Xt_grdField where HinterID=" + HInterID.ToString() );
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    return true;
                }
                catch (Exception Err)
                {
                    oCn.RollBack();
                    ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + Err.Message;
                    return false;
                }

            #endregion




            
        }
        /// <summary>
        /// Sets up the grid's seven text columns (indexes 0 to 6) when the form loads. The timer
        /// tick that fills the rows runs only after this, because a Windows Forms timer tick is
        /// handled on the same thread once Load returns.
        /// </summary>
        private void initGrid()
		{
            // 设置默认行高
            grdCondition.RowTemplate.Height =18;
            grdCondition.RowTemplate.MinimumHeight = 18;
            grdCondition.ColumnHeadersHeight = 35;
            // 设置默认行头不可见，默认列头可见
            grdCondition.RowHeadersVisible =false;
            grdCondition.ColumnHeadersVisible = true;
            //设置默认列数及列头
            grdCondition.ColumnCount = 7;
            grdCondition.RowCount =1;
            
            // 设置默认字型。
            grdCondition.EnableHeadersVisualStyles = false;
            // Rows can be added only through SetViewName or paste, and removed only through the
            // delete button, so row positions stay under the form's control.
            grdCondition.AllowUserToAddRows =false;
            grdCondition.AllowUserToDeleteRows = false;
            grdCondition.AllowUserToResizeColumns = true;
            grdCondition.AllowUserToResizeRows = false;
            grdCondition.AllowUserToOrderColumns = false;
            grdCondition.GridColor = Color.LightGray;

            
            grdCondition.Columns[BracketLCol].HeaderText = "左括号";
            grdCondition.Columns[FieldNameCol].HeaderText = "字段名称";
            grdCondition.Columns[ControlCol].HeaderText = "比较关系";
            grdCondition.Columns[ConditionCol].HeaderText ="数值";
            grdCondition.Columns[BracketRCol].HeaderText = "右括号";
            grdCondition.Columns[RelationCol].HeaderText = "逻辑";





            grdCondition.EditMode = DataGridViewEditMode.EditOnEnter;                                               
            grdCondition.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;                 
            grdCondition.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;       
            grdCondition.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;     

            // The data-type column stays in the grid for GetSql and for saving, but the user never
            // sees it.
            grdCondition.Columns[IDCol].Visible = false;
            grdCondition.Columns[BracketLCol].Width = 50;
            grdCondition.Columns[FieldNameCol].Width = 120;
            grdCondition.Columns[ControlCol].Width = 60;
            grdCondition.Columns[ConditionCol].Width = 90;
            grdCondition.Columns[BracketRCol].Width = 50;
            grdCondition.Columns[RelationCol].Width = 50;


            //所有的列都不能排序
            for (int x = 0; x < grdCondition.ColumnCount; x++)
            {
                grdCondition.Columns[x].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
		
        /// <summary>
        /// Accepts thousands separators, a sign, a decimal point and an exponent in
        /// invariant-culture form. It returns false for empty or non-numeric text and sets sNumber
        /// to an empty string in that case.
        /// </summary>
        private bool TryFormatNumber(string sValue, out string sNumber)
        {
            decimal dValue;
            if (decimal.TryParse(sValue.Trim(), NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out dValue))
            {
                sNumber = dValue.ToString(CultureInfo.InvariantCulture);
                return true;
            }
            sNumber = "";
            return false;
        }

		/// <summary>
		/// Maps the Chinese comparison and relation labels to SQL words or to the LIKE markers used
		/// in GetSql; any other text, such as "&gt;=" or a blank, passes through unchanged.
		/// </summary>
		private string CHStoENG(string sCHS)
		{
            switch (sCHS)
            {

                case "包含":
                    return "LIKE";

                case "左包含":
                    return "LIKEL";
                case "右包含":
                    return "LIKER";
                case "并且":
                    return "AND";
                case "或者":
                    return "OR";
                default:
                    return sCHS ;

            }

		}
        private void frm_G_BillQueryCondition_Base_Load(object sender, EventArgs e)
        {
            initGrid();
        }
        /// <summary>
        /// The designer enables the timer, so the first tick disables it and fills the grid once
        /// from ViewName after the form has shown. This gives the caller time to set ViewName and
        /// ModName.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled=false;
            SetViewName(ViewName, false);
    	}

        /// <summary>
        /// Wraps the selected rows in one pair of brackets: it appends "(" to the topmost selected
        /// row and ")" to the bottommost. For example, cells selected in rows 2 and 4 turn row 2's
        /// "(" into "((" and add ")" to row 4.
        /// </summary>
        private void cmdBracket_Click(object sender, EventArgs e)
        {
            int iFirstRow = -1;
            int iLastRow = 0;

            if (grdCondition.SelectedCells == null || grdCondition.SelectedCells.Count == 0)
            {
                return;
            }
            for (int iRow = 0; iRow < grdCondition.SelectedCells.Count; iRow++)
            {
                //选择范围的最后一行
                if (grdCondition.SelectedCells[iRow].RowIndex > iLastRow)
                {
                    iLastRow = grdCondition.SelectedCells[iRow].RowIndex;
                }
                // The first selected cell seeds the minimum. The maximum starts at 0, which is
                // safe because row indexes are never negative.
                if (iFirstRow == -1)
                {
                    iFirstRow = grdCondition.SelectedCells[iRow].RowIndex;
                }
                else
                {
                    //选择范围的第一行
                    if (grdCondition.SelectedCells[iRow].RowIndex < iFirstRow)
                    {
                        iFirstRow = grdCondition.SelectedCells[iRow].RowIndex;
                    }
                }
            }
            if (iFirstRow == -1)
            {
                return;
            }
            //加上括号
            grdCondition.Rows[iFirstRow].Cells[BracketLCol].Value = ClsPub.isStrNull(grdCondition.Rows[iFirstRow].Cells[BracketLCol].Value) + "(";
            grdCondition.Rows[iLastRow].Cells[BracketRCol].Value = ClsPub.isStrNull(grdCondition.Rows[iLastRow].Cells[BracketRCol].Value) + ")";
        }

        /// <summary>
        /// Removes one bracket from each end of the selection by dropping the last character of the
        /// first row's left bracket and of the last row's right bracket. For example, "((" becomes
        /// "(". Nothing changes unless both ends have a bracket.
        /// </summary>
        private void cmdUNBracket_Click(object sender, EventArgs e)
        {
            //去掉统计条件中的一对括号
            int iFirstRow = -1;
            int iLastRow = 0;
            if (grdCondition.SelectedCells == null || grdCondition.SelectedCells.Count == 0)
            {
                return;
            }
            for (int iRow = 0; iRow < grdCondition.SelectedCells.Count; iRow++)
            {
                //选择范围的最后一行
                if (grdCondition.SelectedCells[iRow].RowIndex > iLastRow)
                {
                    iLastRow = grdCondition.SelectedCells[iRow].RowIndex;
                }
                if (iFirstRow == -1)
                {
                    iFirstRow = grdCondition.SelectedCells[iRow].RowIndex;
                }
                else
                {
                    //选择范围的第一行
                    if (grdCondition.SelectedCells[iRow].RowIndex < iFirstRow)
                    {
                        iFirstRow = grdCondition.SelectedCells[iRow].RowIndex;
                    }
                }
            }
            if (ClsPub.isStrNull(grdCondition.Rows[iFirstRow].Cells[BracketLCol].Value) != "" && ClsPub.isStrNull(grdCondition.Rows[iLastRow].Cells[BracketRCol].Value) != "")
            {
                string sBracket = ClsPub.isStrNull(grdCondition.Rows[iFirstRow].Cells[BracketLCol].Value);
                grdCondition.Rows[iFirstRow].Cells[BracketLCol].Value = sBracket.Substring(0, sBracket.Length - 1);
                sBracket = "";
                sBracket = ClsPub.isStrNull(grdCondition.Rows[iLastRow].Cells[BracketRCol].Value);
                grdCondition.Rows[iLastRow].Cells[BracketRCol].Value = sBracket.Substring(0, sBracket.Length - 1);
            }
            else
            {
                if (ClsPub.isStrNull(grdCondition.Rows[iFirstRow].Cells[BracketLCol].Value) == "")
                {
                    MessageBox.Show("选择的第一行没有括号！", "提示");
                }
                else
                {
                    MessageBox.Show("选择的最后一行没有括号！", "提示");
                }
            }
        }

        /// <summary>
        /// Remembers the current row's field and data type so the same column can be added again,
        /// for example to give it a range with two conditions.
        /// </summary>
        private void cmdCopy_Click(object sender, EventArgs e)
        {
            //拷贝字段
            
            if (grdCondition.CurrentRow != null)
            {
                CopyField =ClsPub.isStrNull( grdCondition.Rows[grdCondition.CurrentRow.Index].Cells[FieldNameCol].Value);
                CopyDataType = ClsPub.isStrNull(grdCondition.Rows[grdCondition.CurrentRow.Index].Cells[IDCol].Value);
                
                cmdPaste.Enabled = true;
            }
        }

        /// <summary>
        /// Inserts a new row above the current row, holding the copied field and new combo cells;
        /// its value, brackets and comparison start empty.
        /// </summary>
        private void cmdPaste_Click(object sender, EventArgs e)
        {
            //把拷贝的字段贴到一个行之前.
            if (grdCondition.CurrentRow == null)
            {
                return;
            }
            grdCondition.Rows.Insert(grdCondition.CurrentRow.Index, 1);
            // This relies on the insert having moved the current row down by one, so Index - 1
            // addresses the new row.
            grdCondition.Rows[grdCondition.CurrentRow.Index -1].Cells[IDCol].Value = CopyDataType;
            grdCondition.Rows[grdCondition.CurrentRow.Index -1].Cells[FieldNameCol].Value = CopyField;



            DataGridViewComboBoxCell cboRelation = new DataGridViewComboBoxCell();
            cboRelation.FlatStyle = FlatStyle.System;
            cboRelation.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            cboRelation.DropDownWidth = 10;
            cboRelation.Items.Add("并且");
            cboRelation.Items.Add("或者");
            grdCondition.Rows[grdCondition.CurrentRow.Index - 1].Cells[RelationCol] = cboRelation;

            grdCondition.Rows[grdCondition.CurrentRow.Index - 1].Cells[RelationCol].Value = "并且";

            DataGridViewComboBoxCell cboCompare = new DataGridViewComboBoxCell();
            cboCompare.FlatStyle = FlatStyle.System;
            cboCompare.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            cboCompare.DropDownWidth = 10;
            cboCompare.Items.Add(" ");
            cboCompare.Items.Add("=");
            cboCompare.Items.Add(">");
            cboCompare.Items.Add(">=");
            cboCompare.Items.Add("<");
            cboCompare.Items.Add("<=");
            cboCompare.Items.Add("<>");

            cboCompare.Items.Add("包含");
            cboCompare.Items.Add("左包含");
            cboCompare.Items.Add("右包含");


            grdCondition.Rows[grdCondition.CurrentRow.Index - 1].Cells[ControlCol] = cboCompare;
        }

        /// <summary>
        /// Removing a row shifts the later rows up. The next save stores them under their new HRow
        /// indexes, and cmdRestore brings back the full column list.
        /// </summary>
        private void cmdDelete_Click(object sender, EventArgs e)
        {
            //删除行
            if (grdCondition.CurrentRow != null)
            {
                grdCondition.Rows.RemoveAt(grdCondition.CurrentRow.Index);
            }
        }

        /// <summary>
        /// This returns the grid to one row per view column with default cells. The saved scheme is
        /// not reapplied, and the stored rows are left alone until the next save.
        /// </summary>
        private void cmdRestore_Click(object sender, EventArgs e)
        {
            SetViewName(ViewName,true);
        }

        /// <summary>
        /// A virtual hook for key handling with a grid, row and column; here it does nothing for
        /// any key code, and a derived form can override it.
        /// </summary>
        public virtual void Sub_GridKey(int sKeyCode, int sRow, int sCol, DataGridView grdCondition)
        {
            switch (sKeyCode)
            {
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the comparison, value and relation cells can be typed into. Brackets change only
        /// through the buttons, and field names come only from metadata or paste.
        /// </summary>
        private void grdCondition_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if ((grdCondition.CurrentCell.ColumnIndex != ControlCol && grdCondition.CurrentCell.ColumnIndex != ConditionCol && grdCondition.CurrentCell.ColumnIndex != RelationCol))
            {
                e.Cancel = true;
            }

        }

	}
}
