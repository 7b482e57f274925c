/*
 * Lets the user mark which columns of another grid, oGrd, are hidden, and keeps those marks as the
 * GridHide entry under KeyItem in grdWidth.wyini in the application path. The caller sets oGrd and
 * KeyItem before the form shows. Load prepares the list, and the timer's first tick turns itself
 * off and calls Display, which lists the eligible columns and applies the saved flags. Clicking a
 * check cell toggles it by hand because the grid is read-only. 保存 writes the flags through
 * DataBack and closes, while the width buttons and closing store this form's own grid layout.
 */
using System;
using System.Windows.Forms;
using Pub_Class;

namespace Pub_Control
{
    public partial class Gy_GridView_Hide : Form
    {
        public Gy_GridView_Hide()
        {
            InitializeComponent();
        }
        private const string ViewName = " ";
        private const string ModName = "隐藏列";  // 模块名称
        /// <summary>
        /// These are indexes of the designer's columns: 0 is 列序号, 1 is 列名 and 2 is 是否隐藏. Display,
        /// DataBack and the click handlers address cells only through these fields.
        /// </summary>
        private int HSnoCol = 0;
        private int HCellNameCol = 1;
        private int HBoolCol = 2;
        private int HAlignmentCol = 3;
        public long HItemID = 0;                                // 标识ID
        public string sCondition;
        private TreeNode CurNode = new TreeNode();
        public ClsPub.Enum_OKTag OKTag;
        /// <summary>
        /// This is the grid whose columns are listed. The caller must assign it before the timer's
        /// first tick, because Display reads its columns then.
        /// </summary>
        public DataGridView oGrd;
        /// <summary>
        /// This is the key of this grid's entry in the GridHide section of grdWidth.wyini, read by
        /// Display and written by DataBack.
        /// </summary>
        public string KeyItem;                                     //存储用的Key
    
      
        private void Gy_GridView_Hide_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This stores this form's own grid layout under the form name, not the hide flags.
            // Closing without 保存 keeps the list's column widths but drops any flag changes.
            ClsPub.SaveGridView(grdMain, this.Name, ClsPub.AppPath);
        }



        /// <summary>
        /// Load only prepares the grid; the rows come later from the timer tick.
        /// </summary>
        private void Gy_GridView_Hide_Load(object sender, EventArgs e)
        {
            initGrid();
            RefreshTool();
        }
        private bool AllowSave()
        {
            return true;
        }


        private void AddNew()
        {
            Init();
        }

      
        private void tc_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void xs_Click(object sender, EventArgs e)
        {
            Display();
     
        }

        private void cx_Click(object sender, EventArgs e)
        {
            Display();
        }



        /// <summary>
        /// 获取表中的列序号
        /// </summary>
        /// <param name="sCol">列名</param>
        /// <returns></returns>
        private int Fun_GetCol(string sCol)
        {
            // Headers are compared trimmed and case-insensitively, so "id " matches "ID". With no
            // match it returns 0, the same result as a match on the first column.
            for (int i = 0; i < grdMain.ColumnCount; i++)
            {
                if (ClsPub.isStrNull(grdMain.Columns[i].HeaderText).ToUpper().Trim() == sCol.Trim().ToUpper())
                {
                    return i;
                }
            }
            return 0;
        }

        private void RefreshTool()
        {

        }


        public void Delete()
        {



        }


        private void cmdCancel_Click(object sender, EventArgs e)
        {
            RefreshTool();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            
        }

 

        private void sc_Click(object sender, EventArgs e)
        {
            Delete();
        }

        private void xz_Click(object sender, EventArgs e)
        {
            Init();
        }

        private void Modify()
        {
            if (AllowRow())
            {
            
                RefreshTool();
                Init();
            }
        }

        private void xg_Click(object sender, EventArgs e)
        {
            Modify();
        }

        private bool AllowRow()
        {
            if (grdMain.CurrentRow != null) return true;
            else return false;
        }


        /// <summary>
        /// RefreshTool has an empty body, so Init only resets HItemID to 0 through Sub_Clear.
        /// </summary>
        private bool Init()
        {
            Sub_Clear();
        
            RefreshTool();

            return true;
        }


        private bool Save()
        {



            // Save reloads the list from the ini file rather than writing; the flags are written
            // only by DataBack.
            Display();

            return true;
        }

        private void bclk_Click(object sender, EventArgs e)
        {
           
            ClsPub.SaveGridView(grdMain, this.Name, ClsPub.AppPath);
        }

        private void mrlk_Click(object sender, EventArgs e)
        {
            // This resets the list's layout with DefaultGridView and stores the result at once, so
            // the defaults also apply next time.
            ClsPub.DefaultGridView(grdMain);
            ClsPub.SaveGridView(grdMain, this.Name, ClsPub.AppPath);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer turns itself off first so the list is filled only once. Left enabled,
            // Display would rebuild the rows and discard the user's ticks on every tick.
            timer1.Enabled = false;
            Display();
        }

        private void grdMain_DblClick(object sender, EventArgs e)
        {
        }


        private void initGrid()
        {
            this.grdMain.AllowUserToResizeRows = false;
            // This hides 列序号, which still holds each row's oGrd column index for matching and
            // saving.
            grdMain.Columns[HSnoCol].Visible = false;
          
        }



        /// <summary>
        /// Fills the list anew with one row per oGrd column whose header is non-blank and does not
        /// start with h or H.
        /// 列序号 holds the source index, so rows are dense while indexes may skip. For example,
        /// headers "编号", "", "HID", "名称" give rows with 0 and 3.
        /// </summary>
        private void Display()
        {
            int iRow = 0;
            char cFGF = Convert.ToChar(",");
            char cKHG = Convert.ToChar("|");

            //获取文件中保存的内容
            string sGridHide = ClsIni.ReadIni("GridHide", KeyItem, ClsPub.AppPath + "\\grdWidth.wyini");
            // Clearing first makes Display a full reload, so any unsaved tick marks are lost
            // whenever it runs again, as from Save.
            grdMain.Rows.Clear();

            for (int i = 0; i <= oGrd.ColumnCount - 1; i++)
            {
                if (oGrd.Columns[i].HeaderText.Trim() != "" && oGrd.Columns[i].HeaderText.Substring(0, 1).ToLower() != "h")
                {
                    grdMain.RowCount = grdMain.RowCount + 1;
                    grdMain.Rows[iRow].Cells[HSnoCol].Value = i;
                    grdMain.Rows[iRow].Cells[HCellNameCol].Value = oGrd.Columns[i].HeaderText;
                    grdMain.Rows[iRow].Cells[HBoolCol].Value = 0;
                    iRow = iRow + 1;
                }
             }

            // The text 没有找到！ is treated as no saved entry, which leaves every row at its starting
            // value.
            if (sGridHide != "没有找到！")
            {
                string[] sItems = sGridHide.Split(cFGF);
                string[] sPair;

                // Each saved item is index|flag, matched as text against 列序号, and only a flag of
                // exactly 1 checks the row. For example, "0|1,3|0" checks the row for column 0 and
                // unchecks the one for column 3, while rows whose index is absent stay at 0.
                for (int p = 0; p < grdMain.RowCount; p++)
                {
                    for (int q = 0; q < sItems.Length; q++)
                    {
                        sPair = sItems[q].Split(cKHG);
                        if (ClsPub.isStrNull (grdMain.Rows[p].Cells[HSnoCol].Value) == sPair[0])
                        {
                            if (sPair[1] == "1")
                            {
                                grdMain.Rows[p].Cells[HBoolCol].Value = true;
                            }
                            else
                            {
                                grdMain.Rows[p].Cells[HBoolCol].Value = false;
                            }
                        }

                    }
                }
            }



        }



        private void Sub_Clear()
        {
            HItemID = 0;
        }




        /// <summary>
        /// 隐藏列设置保存到配置文件中
        /// </summary>
        private void DataBack()
        {
            int i;
            string sGridHide = "";


            // One index|flag item is joined per row in row order, with a comma before every item
            // but the first, the same shape Display parses. An empty list gives an empty string.
            for (i = 0; i <= grdMain.RowCount - 1; i++)
            {
                if (i == 0)
                    sGridHide = ClsPub.isStrNull(grdMain.Rows[i].Cells[HSnoCol].Value) + "|" + ClsPub.BoolToString(ClsPub.isBool(grdMain.Rows[i].Cells[HBoolCol].Value));


                else
                    sGridHide = sGridHide + "," + ClsPub.isStrNull(grdMain.Rows[i].Cells[HSnoCol].Value) + "|" + ClsPub.BoolToString(ClsPub.isBool(grdMain.Rows[i].Cells[HBoolCol].Value));
            }


            if (ClsIni.WriteIni("GridHide", KeyItem, sGridHide, ClsPub.AppPath + "\\grdWidth.wyini")) sGridHide = "";



        }


        private void fh_Click(object sender, EventArgs e)
        {
            DataBack();
            Close();
        }



        private void grdMain_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex == HBoolCol)
            {


                if (!ClsPub.isBool(grdMain.Rows[grdMain.CurrentCell.RowIndex].Cells[HBoolCol].Value))
                {
                    grdMain.Rows[grdMain.CurrentCell.RowIndex].Cells[HBoolCol].Value = true;
                }
                else
                {
                    grdMain.Rows[grdMain.CurrentCell.RowIndex].Cells[HBoolCol].Value = false;
                }

            }
        }

        private void grdMain_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The grid and column are read-only, so the check box never flips on its own. This
            // handler toggles the value of the row clicked instead; a header click changes none.
            if (e.ColumnIndex == HBoolCol && e.RowIndex >= 0)
            {


                if (!ClsPub.isBool(grdMain.Rows[e.RowIndex].Cells[HBoolCol].Value))
                {
                    grdMain.Rows[e.RowIndex].Cells[HBoolCol].Value = true;
                }
                else
                {
                    grdMain.Rows[e.RowIndex].Cells[HBoolCol].Value = false;
                }

            }
        }

    }
}
