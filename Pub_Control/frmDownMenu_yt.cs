/*
 * Borderless picker window: the caller sets x, y and sTitle, shows the form, and after it hides
 * itself reads isOk and OKTag for the outcome. On load it moves to (x, y), styles grdMain, then
 * restores a saved grid layout keyed by Name + sTitle under ClsPub.AppPath. Enter or a
 * double-click with a current row records a pick and saves the layout under the same key, while
 * Escape records a cancel. None of these paths closes the form; each only sets Visible to false.
 */
using System;
using System.Drawing;
using Pub_Class;


using System.Windows.Forms;


namespace Pub_Control
{
    /// <summary>
    /// 带有库存的下拉窗口
    /// </summary>
    public partial class frmDownMenu_yt : Form
    {
        /// <summary>
        /// Screen position applied in Load, so it must be set before the form is first shown.
        /// </summary>
        public int x;
        public int y;

        /// <summary>
        /// 1 after a pick, 0 after Escape; set together with OKTag.
        /// </summary>
        public int isOk;
        public string sWhere;
        public string sTitle;
        public ClsPub.Enum_OKTag OKTag;
        public frmDownMenu_yt()
        {
            InitializeComponent();
        }

        private void frmDownMenu_yt_Load(object sender, EventArgs e)
        {
            Location = new System.Drawing.Point(x, y);
            initGrid();
        }
        /// <summary>
        /// 初始化表格
        /// </summary>
        void initGrid()
        {

            grdMain.RowTemplate.Height = 18;
            grdMain.RowTemplate.MinimumHeight = 18;
            grdMain.ColumnHeadersHeight = 20;
            grdMain.RowHeadersVisible = false;
            grdMain.ColumnHeadersVisible = true;
            grdMain.ReadOnly = true;
            grdMain.RowsDefaultCellStyle.SelectionForeColor = Color.White;
            grdMain.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grdMain.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grdMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdMain.EditMode = DataGridViewEditMode.EditOnEnter;
            grdMain.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grdMain.EnableHeadersVisualStyles = false;
            grdMain.AllowUserToAddRows = false;
            grdMain.AllowUserToDeleteRows = false;
            grdMain.AllowUserToResizeColumns = true;
            grdMain.AllowUserToResizeRows = false;
            grdMain.AllowUserToOrderColumns = false;
            grdMain.BackgroundColor = Color.White;
            grdMain.GridColor = Color.LightGray;
            grdMain.DefaultCellStyle.SelectionBackColor = Color.Black;
           
            grdMain.ShowCellToolTips = false;
            // Overrides the MiddleRight alignment set above, so row text ends up left-aligned.
            grdMain.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
           
            // Comes after the styling so saved settings win; sTitle must be set before Load,
            // because the key has to match the one SaveGridView uses.
            ClsPub.GetGridView(grdMain, Name + sTitle, ClsPub.AppPath);//读表格
           
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The designer starts this timer enabled at 50 ms; the first tick only switches it
            // off.
            timer1.Enabled = false;
        }

        private void grdMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Cancel leaves the saved grid layout unchanged.
                isOk = 0;

                OKTag = ClsPub.Enum_OKTag.Cancel;
                this.Visible = false;
            }
            if (e.KeyCode == Keys.Return)
            {
                // With no current row, such as an empty list, Enter picks nothing.
                if ((grdMain.CurrentRow == null))
                {
                    return;
                }
                if (e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    // When the first visible column is partly scrolled out of view and the
                    // selected cell's column is not frozen, scroll so that column becomes the
                    // first one shown.
                    if (grdMain.FirstDisplayedScrollingColumnHiddenWidth > 0 && !grdMain.Columns[grdMain.SelectedCells[0].ColumnIndex].Frozen)
                    {
                        grdMain.FirstDisplayedScrollingColumnIndex = grdMain.SelectedCells[0].ColumnIndex;
                    }
                }
                isOk = 1;
                OKTag = ClsPub.Enum_OKTag.OK;
                ClsPub.SaveGridView(grdMain, Name + sTitle, ClsPub.AppPath);
                this.Visible = false;
            }
            else
            {
                if ((grdMain.CurrentRow == null))
                {
                    return;
                }
            }


        }

        private void grdMain_DoubleClick(object sender, EventArgs e)
        {

            // Same outcome as Enter, but without the scrolling step.
            if ((grdMain.CurrentRow == null))
            {
                return;
            }
            isOk = 1;
            OKTag = ClsPub.Enum_OKTag.OK;
            ClsPub.SaveGridView(grdMain, Name + sTitle, ClsPub.AppPath);
            this.Visible = false;
        }

     }
}
