/*
 * Manages a DataGridView held in ogrdMain. It keeps a sequence-number column at index NoCol and a
 * list of editable column indexes stored as one comma-joined string. BuildAllowEditCols fills that
 * list and FindAllowEditCol searches it. Sub_AddRow checks GetNullRows before inserting, and both
 * Sub_AddRow and Sub_DelRow end with RefreshNoCol, so row numbers match row positions after either
 * change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Pub_Class
{
    public class ClsGridViewFun
    {
        public DataGridView ogrdMain = new DataGridView();
        /// <summary>
        /// Separator FindAllowEditCol splits on; it has to stay the same comma BuildAllowEditCols
        /// joins with, or no column will match.
        /// </summary>
        public char chr = Convert.ToChar(",");
        public bool EditStatus;
        public bool DisplayNoCol;
        /// <summary>
        /// Index of the column RefreshNoCol fills with row numbers; when DisplayNoCol is set,
        /// GetNullRows also skips the columns up to it.
        /// </summary>
        public int NoCol;
        public bool Changelock;
        public string KeyItem;
        public bool NotAllowADDRow;
        public bool NotAllowDELRow;

        /// <summary>
        /// Comma-joined editable column indexes written by BuildAllowEditCols; while empty, no
        /// column counts as editable.
        /// </summary>
        string sAllowEdit = "";

        /// <summary>
        /// Joins the entries in array order, e.g. {"2","5"} gives "2,5"; an empty array leaves the
        /// list empty.
        /// </summary>
        public void BuildAllowEditCols(string[] Cols)         //构建可编辑列表
        {

            long i;
            string sAlyCol = "";
            for (i = 0; i <= Cols.Length - 1; i++)
            {
                if (i == 0)
                {
                    sAlyCol = Cols[i];
                }
                else
                {
                    sAlyCol = sAlyCol + "," + Cols[i];

                }
            }
            sAllowEdit = sAlyCol;
        }

        /// <summary>
        /// Compares Col with each list entry as converted by ClsPub.isInt; with the list "2,5", Col
        /// 5 gives true and Col 3 gives false.
        /// </summary>
        public bool FindAllowEditCol(long Col)
        {
            long i;
            if (sAllowEdit.Trim() == "" )
                return false;
            else
            {

                string[] m_AlyCol = sAllowEdit.Split(chr);

                for (i = 0; i <= m_AlyCol.Length - 1; i++)
                {
                    if (Col == ClsPub.isInt(m_AlyCol[i]))
                        return true;

                }
                return false;
            }
        }

        /// <summary>
        /// With no current row, a row is appended. Otherwise one row is inserted at the current
        /// index, pushing the current row down, but only when the grid has no blank "*" rows left,
        /// so the user cannot pile up empty lines. Every add renumbers the rows.
        /// </summary>
        public void Sub_AddRow()
        {
            if (ogrdMain.CurrentRow == null)
            {
                ogrdMain.Rows.Add();
                RefreshNoCol();
            }
            else
            {

                if (GetNullRows() < 1)
                {
                    // The new blank row takes the current index, and the current row moves one
                    // place down.
                    ogrdMain.Rows.Insert(ogrdMain.CurrentRow.Index, 1);

                    if (ogrdMain.CurrentRow.Index != ogrdMain.RowCount - 1)
                    {
                        DisplayCurRow();
                    }
                    RefreshNoCol();

                }
            }

           


        }

        /// <summary>
        /// Counts rows whose first cell reads "*" and whose later cells are all empty. The inner
        /// loop breaks at the first non-empty cell, so j equals ColumnCount only when no such cell
        /// was found. Example: with 5 columns, DisplayNoCol true and NoCol 1, cells 2 to 4 are
        /// checked; if all are empty, j ends at 5 and the row counts.
        /// </summary>
        public long GetNullRows()
        {
            int i, j;
            long m_GetNullRows = 0;
           

            for (i = 0; i <= ogrdMain.RowCount - 1; i++)
            {
                
                if (ClsPub.isStrNull(ogrdMain.Rows[i].Cells[0].Value) == "*")
                {
                    if (DisplayNoCol == true)
                    {
                        for (j = NoCol + 1; j <= ogrdMain.ColumnCount - 1; j++)
                        {
                            if (ClsPub.isStrNull(ogrdMain.Rows[i].Cells[j].Value) != "")
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (j = 1; j <= ogrdMain.ColumnCount - 1; j++)
                        {
                            if (ClsPub.isStrNull(ogrdMain.Rows[i].Cells[j].Value) != "")
                            {
                                break;
                            }
                        }
                    }

                    if (j == ogrdMain.ColumnCount)
                        m_GetNullRows = m_GetNullRows + 1;
                }
            }

            return m_GetNullRows;


        }
       
  

        /// <summary>
        /// Needs a current row and a current cell, because both are read first. The row is painted
        /// red while the dialog is open and set back to white on Cancel. On OK the row is removed
        /// and a blank row is appended, so the row count stays the same.
        /// </summary>
        public void Sub_DelRow()
        {
            int RowIndex = ogrdMain.CurrentRow.Index;
            int CellIndex = ogrdMain.CurrentCell.ColumnIndex;
            DisplayCurRow();
            Changelock = true;
            Changelock = false;
            ogrdMain.CurrentRow.DefaultCellStyle.BackColor = Color.Red;

            if (MessageBox.Show("确定要删除当前记录？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                ogrdMain.CurrentRow.DefaultCellStyle.BackColor = Color.White;
                Changelock = true;
                Changelock = false;
                return;
            }
            ogrdMain.Rows.RemoveAt(ogrdMain.CurrentRow.Index);
            ogrdMain.Rows.Add();
            Changelock = true;
            Changelock = false;
            RefreshNoCol();
            EditStatus = false;
       
            
        }
        public void DisplayCurRow()
        {
        }

        /// <summary>
        /// Writes "1", "2", "3" and so on into column NoCol in row order, then centres that column.
        /// </summary>
        public void RefreshNoCol()
        {
            int K = 0;
            int I = 0;
            for (K = 0; K < ogrdMain.RowCount; K++)
            {
                I++;
                ogrdMain.Rows[K].Cells[NoCol].Value = I.ToString().Trim();
            }
           ogrdMain.Columns[NoCol].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }
    }
}
