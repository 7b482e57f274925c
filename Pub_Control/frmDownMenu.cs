/*
 * Shows a borderless pick list at screen point x, y over the public grid grdMain, which the caller
 * fills, and reports the outcome through isOk and OKTag. Load styles the grid and restores the
 * saved column layout keyed by form name plus sTitle, so sTitle must be set before loading. Escape
 * gives isOk 0 and 退出; Enter or a double-click on a current row gives 1 and 确定 and saves the
 * layout under that key. Every outcome hides the form rather than closing it, so the caller can
 * still read the grid's current row.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Pub_Class;

namespace Pub_Control
{
    public partial class frmDownMenu : Form
    {
        public frmDownMenu()
        {
            InitializeComponent();
        }
        public int x;
        public int y;
        public int isOk;
        public string sWhere;
        public string sTitle;
        public ClsPub.Enum_OKTag OKTag;
        private void frmDownMenu_Load(object sender, EventArgs e)
        {
            // The position is applied only here, so x and y must be set before the form loads.
            this.Location = new Point(x, y);
            initGrid();
        }
        /// <summary>
        /// Fixed styling is applied first, and the saved layout is restored last so it overrides
        /// these defaults. Of the two RowsDefaultCellStyle alignments, the later MiddleLeft is the
        /// one that stays.
        /// </summary>
        private void initGrid()
        {
            grdMain.RowTemplate.Height = 18;
            grdMain.RowTemplate.MinimumHeight = 18;

            grdMain.ColumnHeadersHeight = 20;
            grdMain.RowHeadersVisible = false;
            grdMain.ColumnHeadersVisible = true;
            //只读
            grdMain.ReadOnly = true;
            // Set the selection foreground color for all the cells.

            grdMain.RowsDefaultCellStyle.SelectionForeColor =
                System.Drawing.Color.White;

            //right-align the cells. 
            this.grdMain.RowsDefaultCellStyle.Alignment =
                DataGridViewContentAlignment.MiddleRight;

            //center the contents of the column header. 
            grdMain.ColumnHeadersDefaultCellStyle.Alignment =
                DataGridViewContentAlignment.MiddleCenter;
            //整行选择
            grdMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            //允许编辑
            grdMain.EditMode = DataGridViewEditMode.EditOnEnter;
            //禁止调整列标题高度
            grdMain.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // Do not use the system visual styles for the headers.
            grdMain.EnableHeadersVisualStyles = false;

            //禁止用户添加行
            grdMain.AllowUserToAddRows = false;
            //禁用删除行
            grdMain.AllowUserToDeleteRows = false;
            //允许改变列的宽度
            grdMain.AllowUserToResizeColumns = true;
            //禁止用户调整行高
            grdMain.AllowUserToResizeRows = false;
            //禁止改变列顺序
            grdMain.AllowUserToOrderColumns = false;
            //背景色
            grdMain.BackgroundColor = Color.White;
            // 表格中线的颜色
            grdMain.GridColor = Color.LightGray;
            //选择行填充色
            grdMain.DefaultCellStyle.SelectionBackColor = Color.Black;
            //Set property so that long text won't create a tip window
            grdMain.ShowCellToolTips = false;
            //内容靠左边
            grdMain.RowsDefaultCellStyle.Alignment =
                DataGridViewContentAlignment.MiddleLeft;
            //设置列属性
            ClsPub.GetGridView(grdMain, this.Name + this.sTitle, ClsPub.AppPath);

        }
        /// <summary>
        /// The timer only switches itself off after its first 50 ms tick; nothing else runs on it.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
        }

        private void grdMain_KeyDown(object sender, KeyEventArgs e)
        {

            // Escape cancels: the result is 0 and 退出, and the column layout is not saved.
            if (e.KeyCode == Keys.Escape)
            {
                this.isOk = 0;
                OKTag = ClsPub.Enum_OKTag.退出;
                this.Visible = false;
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                // With no current row, such as an empty list, Enter picks nothing.
                if (this.grdMain.CurrentRow == null)
                {
                    return;
                }
                if (e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    // If the first scrolling column is partly scrolled out and the selected cell's
                    // column is not frozen, this scrolls so that column is the first one shown.
                    if (this.grdMain.FirstDisplayedScrollingColumnHiddenWidth > 0 && this.grdMain.Columns[this.grdMain.SelectedCells[0].ColumnIndex].Frozen == false)
                    {

                        this.grdMain.FirstDisplayedScrollingColumnIndex = this.grdMain.SelectedCells[0].ColumnIndex;

                    }

                }
                this.isOk = 1;
                OKTag = ClsPub.Enum_OKTag.确定;
                // The layout is saved only on a pick, under the same Name plus sTitle key that
                // initGrid reads.
                ClsPub.SaveGridView(grdMain, this.Name + this.sTitle, ClsPub.AppPath);
                this.Visible = false;

            }
        }

        private void grdMain_DoubleClick(object sender, EventArgs e)
        {
            // As with Enter, a double-click with no current row picks nothing.
            if (this.grdMain.CurrentRow == null)
            {
                return;

            }
            this.isOk = 1;
            OKTag = ClsPub.Enum_OKTag.确定;
            ClsPub.SaveGridView(grdMain, this.Name + this.sTitle, ClsPub.AppPath);
            this.Visible = false;

        }
    }
}
