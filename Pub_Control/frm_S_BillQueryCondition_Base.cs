/*
 * Builds a SQL SELECT over a database view from a grid of condition rows, and saves and restores
 * those rows for each user. Load calls initGrid to make seven columns. The timer's first tick
 * calls SetViewName, which fills one row per view column from information_schema and then overlays
 * the saved scheme through Sub_GetSchemeInfo. OK saves the rows with Sub_SaveSchemeInfo, then
 * GetSql writes SqlStr. The form is hidden rather than closed, so SqlStr and Tag stay readable on
 * the instance. Grid rows are matched to stored rows by position (HRow), so row order is shared
 * state across load, save and query building.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using Pub_Class;

namespace Pub_Control
{
    public partial class frm_S_BillQueryCondition_Base : Form
    {
        /// <summary>
        /// Column indices into grdCondition, used in SetViewName, the save and load SQL, and
        /// GetSql. IDCol holds the view column's SQL data type, not an id, and initGrid hides it.
        /// </summary>
        const int IDCol = 0;
        const int BracketLCol = 1;
        const int FieldNameCol = 2;
        const int ControlCol = 3;
        const int ConditionCol = 4;
        const int BracketRCol = 5;
        const int RelationCol = 6;
        const int FindCol = 7;

        private bool Copyed = false;
        /// <summary>
        /// Text editor of the cell being edited. It is set in grdCondition_EditingControlShowing,
        /// cleared in grdCondition_CellEndEdit, and passed to Sub_GridKeyView, so it is null
        /// whenever no text cell is in edit mode.
        /// </summary>
        private DataGridViewTextBoxEditingControl EditingControl;

        public ClsPub.Enum_OKTag OKTag;

        public String ModName;
        public String ViewName;
        
        /// <summary>
        /// Set by Sub_SaveSchemeInfo to choose between updating an existing scheme header (Modify)
        /// and creating one (Add).
        /// </summary>
        public ClsPub.Enum_BillStatus BillStatus;

        /// <summary>
        /// Output of GetSql; it is only overwritten when GetSql passes every row check.
        /// </summary>
        public string SqlStr="";
        public string FieldsArray="";
        /// <summary>
        /// View name last loaded by SetViewName. GetSql puts it in the FROM clause, and Cancel
        /// reloads from it.
        /// </summary>
        String mvarViewName="";
        int CopyRow=0;
        /// <summary>
        /// Field name and data type taken by Copy and written into the row that Paste inserts; both
        /// start empty, so pasting before copying inserts a blank row.
        /// </summary>
        string CopyField="";
        string CopyDataType="";
        ClsSqlHelper oCn = new ClsSqlHelper();
        /// <summary>
        /// Scheme header record for ModName; HInterID caches its id, and 0 means none has been
        /// found or loaded yet.
        /// </summary>
        Clsxt_ICSchemeMain oItem = new Clsxt_ICSchemeMain();
        long HInterID = 0;

        public frm_S_BillQueryCondition_Base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the view's columns into the grid in ordinal order, one row each. When b is false
        /// it then applies the user's saved rows. A blank name returns with the grid untouched.
        /// </summary>
        public void SetViewName(String sViewName,bool b)
        {//在此加载列名及类型

            if (ClsPub.isStrNull(sViewName).Length == 0)
            {
                return;
            }
            mvarViewName = sViewName;
            DataSet rs = new DataSet();
            
            // Single quotes in the view name are doubled so the name sits inside the string
            // literal.
            rs = oCn.RunProcReturn("select column_name,data_type from information_schema.columns where table_name ='" + sViewName.Trim().Replace("'", "''") + "' order by  ORDINAL_POSITION", "information");
            grdCondition.Rows.Clear();
            // The grid is reset to one row before it grows with the loop, so a view with no
            // columns still leaves one empty row.
            grdCondition.RowCount = 1;
            for (int x = 0; x < rs.Tables[0].Rows.Count; x++)
            {
                grdCondition.RowCount = x + 1;
                grdCondition.Rows[x].Cells[FieldNameCol].Value = rs.Tables[0].Rows[x]["column_name"].ToString().Trim();
                grdCondition.Rows[x].Cells[IDCol].Value = rs.Tables[0].Rows[x]["data_type"].ToString().Trim();

                //关系
                DataGridViewComboBoxCell oCB = new DataGridViewComboBoxCell();
                oCB.FlatStyle = FlatStyle.System;
                oCB.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                oCB.DropDownWidth = 10;
                oCB.Items.Add("并且");
                oCB.Items.Add("或者");
                grdCondition.Rows[x].Cells[RelationCol] = oCB;
                grdCondition.Rows[x].Cells[RelationCol].Value = "并且";

                //关系符   
                DataGridViewComboBoxCell oCB1 = new DataGridViewComboBoxCell();
                oCB1.FlatStyle = FlatStyle.System;
                oCB1.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                oCB1.DropDownWidth = 10;
                oCB1.Items.Add(" ");
                oCB1.Items.Add("=");
                oCB1.Items.Add(">");
                oCB1.Items.Add(">="); oCB1.Items.Add("<"); oCB1.Items.Add("<=");
                oCB1.Items.Add("<>"); oCB1.Items.Add("包含");
                oCB1.Items.Add("左包含"); oCB1.Items.Add("右包含");

                grdCondition.Rows[x].Cells[ControlCol] = oCB1;
                // Columns whose name starts with H or h are hidden from the user but stay in the
                // grid, so they are still saved and passed through GetSql.
                if (rs.Tables[0].Rows[x]["column_name"].ToString().Trim().ToUpper().Substring(0, 1) == "H") 
                {//H开头的字段隐藏
                    grdCondition.Rows[x].Visible = false;
                }
                //辅助字段
                DataGridViewCheckBoxCell oCheck = new DataGridViewCheckBoxCell();
                oCheck.ThreeState = false;
                oCheck.Value = 1;
            }
            // Restore passes true to get the plain column list without the saved scheme.
            if (b == false)
            {
                Sub_GetSchemeInfo();
            }
        }

        /// <summary>
        /// Overlays stored condition rows on the grid. If no header id is cached, it finds the
        /// default scheme for ModName; with no default, or if ShowBill fails, the grid keeps the
        /// view defaults.
        /// </summary>
        private void Sub_GetSchemeInfo()
        {
            if (HInterID == 0)
            {
                if (oItem.ShowDefault(ModName))
                {
                    HInterID = oItem.HInterID;
                }
                else
                {
                    return;
                }
            }
            if (!oItem.ShowBill(HInterID,ref ClsPub.sExeReturnInfo))
            {
                return;
            }
            try {
                ClsSqlHelper mySql = new ClsSqlHelper();
                DataSet rs;
                // One query per grid row, keyed by user, ViewName and the row index. Rows with no
                // stored record keep the values SetViewName gave them.
                for (int i=0;i < grdCondition.RowCount ;i++)
                {
                    rs = mySql.RunProcReturn("select * from Xt_grdCondition where HUserID='" + ClsPub.isStrNull(ClsPub.CurUserName).Replace("'", "''") + "' and HBillName='" + ViewName.Trim().Replace("'", "''") + "' and HRow="+i, "Xt_grdCondition");
                    if(ClsPub .isInt (rs.Tables[0].Rows.Count )==0)
                    {
                    }
                    else
                    {
                        // Every stored column, the field name included, overwrites the row at the
                        // same position. If the view's column order changes, the saved values land
                        // on whichever column now occupies that index.
                        grdCondition.Rows[i].Cells[IDCol].Value = rs.Tables[0].Rows[0]["HIDCol"];
                        grdCondition.Rows[i].Cells[BracketLCol].Value = rs.Tables[0].Rows[0]["HBracketLCol"];
                        grdCondition.Rows[i].Cells[FieldNameCol].Value = rs.Tables[0].Rows[0]["HFieldNameCol"];
                        grdCondition.Rows[i].Cells[ControlCol].Value = rs.Tables[0].Rows[0]["HControlCol"];
                        grdCondition.Rows[i].Cells[ConditionCol].Value = rs.Tables[0].Rows[0]["HConditionCol"]; ;
                        grdCondition.Rows[i].Cells[BracketRCol].Value = rs.Tables[0].Rows[0]["HBracketRCol"];
                        grdCondition.Rows[i].Cells[RelationCol].Value = rs.Tables[0].Rows[0]["HRelationCol"];
                    }
                }
            }catch(Exception ex)
            {
                MessageBox.Show("加载方案失败！" + ex.Message, "提示");
            }


        }
        private bool Sub_DeleteSchemeInfo()
        {
            MessageBox.Show("此功能有待完善！");
            return false;
        }

        /// <summary>
        /// Saves the scheme header, then replaces this user's stored rows for ViewName with the
        /// current grid. It returns false if the header save or any row insert fails.
        /// </summary>
        private bool Sub_SaveSchemeInfo()
        {
            // An existing header (cached id or a default for ModName) is modified; otherwise a new
            // one named 默认方案 is added.
            if (HInterID == 0)
            {
                if (oItem.ShowDefault(ModName))
                {
                    HInterID = oItem.HInterID;
                    BillStatus = ClsPub.Enum_BillStatus.Modify;
                }
                else
                {
                    BillStatus = ClsPub.Enum_BillStatus.Add;
                }
            }
            else
            {
                BillStatus = ClsPub.Enum_BillStatus.Modify;
            }
            oItem.HBillName = ModName;
            oItem.HBillType = oItem.MvarItemKey;
            oItem.HStopflag = false;
            oItem.HUserCode = ClsPub.CurUserName;
            // The detail collection is emptied, so the header is saved without detail lines; the
            // condition rows go to Xt_grdCondition instead.
            oItem.DetailColl.Clear();

            if (BillStatus == ClsPub.Enum_BillStatus.Modify)
            {
                if (!oItem.ModifyBill(HInterID,ref ClsPub.sExeReturnInfo))
                    return false;
            }
            else if (BillStatus == ClsPub.Enum_BillStatus.Add)
            {
                oItem.HName = "默认方案";
                if (!oItem.AddBill(ref ClsPub.sExeReturnInfo,HInterID))
                    return false;
            }
            else
            {
                return false;
            }


            // The old rows are replaced in one transaction, so a failed insert keeps them.
            ClsSqlHelper mySql = new ClsSqlHelper();
            try
            {
                mySql.BeginTran();
                mySql.RunProc("delete Xt_grdCondition where HUserID='" + ClsPub.isStrNull(ClsPub.CurUserName).Replace("'", "''") + "' and HBillName='" + ViewName.Trim().Replace("'", "''") + "'");

                for (int i = 0; i < grdCondition.RowCount; i++)
                {
                    // HRow is the grid index i, the same key Sub_GetSchemeInfo queries by. The
                    // condition value and right bracket have their quotes doubled; the other cells
                    // are written as they are.
                    mySql.RunProc("Insert Into Xt_grdCondition   (HUserID,HBillName,HRow,HIDCol,HBracketLCol,HFieldNameCol,HControlCol,HConditionCol,HBracketRCol,HRelationCol)  values('" + ClsPub.isStrNull(ClsPub.CurUserName).Replace("'", "''") + "','" + ViewName.Trim().Replace("'", "''") + "'," + i + ",'" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[IDCol].Value) + "','" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value) + "','" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value) + "','" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[ControlCol].Value) + "','" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[ConditionCol].Value).Replace("'", "''") + "','" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value).Replace("'", "''") + "','" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[RelationCol].Value) + "')");

                }
                mySql.Commit();
                return true;
            }catch (Exception )
            {
                mySql.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Reloads the view and the stored scheme, discarding unsaved edits, so the next time the
        /// form is shown it starts from the saved state.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Tag = "CANCEL";
            SetViewName(mvarViewName,false);
            this.Visible = false;
        }

        /// <summary>
        /// A failed scheme save only warns, and the query is still built. If GetSql rejects a row,
        /// the form stays visible and Tag is unchanged.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {

            if (!Sub_SaveSchemeInfo())
            {
                MessageBox.Show("保存方案失败！", "提示");
            }
            if (GetSql())
            {
                Tag = "OK";
                Visible = false;
            }
        }

       
        /// <summary>
        /// Sets up the seven columns and the grid's behaviour. Users cannot add or delete rows
        /// directly; rows change only through Paste, Delete and SetViewName.
        /// </summary>
        private void initGrid()
        {
            //初始化表头
            grdCondition.RowTemplate.Height = 18;
            grdCondition.RowTemplate.MinimumHeight = 18;
            grdCondition.ColumnHeadersHeight = 35;

            grdCondition.RowHeadersVisible = false;
            grdCondition.ColumnHeadersVisible = true;
            grdCondition.ColumnCount = 7;
            grdCondition.RowCount = 1;

            grdCondition.EnableHeadersVisualStyles = false;
            grdCondition.AllowUserToAddRows = false;
            grdCondition.AllowUserToDeleteRows = false;
            grdCondition.AllowUserToResizeColumns = true;
            grdCondition.AllowUserToResizeRows = false;
            grdCondition.AllowUserToOrderColumns = false;

            grdCondition.GridColor = System.Drawing.Color.LightGray;

            grdCondition.Columns[BracketLCol].HeaderText = "左括号";
            grdCondition.Columns[FieldNameCol].HeaderText = "字段名称";
            grdCondition.Columns[ControlCol].HeaderText = "比较关系";
            grdCondition.Columns[ConditionCol].HeaderText = "数值";
            grdCondition.Columns[BracketRCol].HeaderText = "右括号";
            grdCondition.Columns[RelationCol].HeaderText = "逻辑";

            // Entering a cell starts editing at once; grdCondition_CellBeginEdit then cancels
            // edits outside the three editable columns.
            grdCondition.EditMode = DataGridViewEditMode.EditOnEnter;
            grdCondition.RowsDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            grdCondition.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            grdCondition.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            
            grdCondition.Columns[IDCol].Visible = false;
            grdCondition.Columns[BracketLCol].Width = 50;
            grdCondition.Columns[FieldNameCol].Width = 120;
            grdCondition.Columns[ControlCol].Width = 60;
            grdCondition.Columns[ConditionCol].Width = 90;
            grdCondition.Columns[BracketRCol].Width = 50;
            grdCondition.Columns[RelationCol].Width = 50;
           

            // Sorting is disabled for every column because row order is both the order GetSql
            // joins conditions in and the HRow key that saving uses.
            for (int x = 0; x < grdCondition.ColumnCount; x++)
            {
                grdCondition.Columns[x].SortMode = DataGridViewColumnSortMode.NotSortable;
               
            }

        }
        /// <summary>
        /// The grid must have its columns before the timer tick's SetViewName fills the cells.
        /// </summary>
        private void frm_S_BillQueryCondition_Base_Load(object sender, EventArgs e)
        {
            initGrid();
        }

        /// <summary>
        /// The timer is enabled in the designer, so this fires once shortly after the form shows,
        /// by which time the caller has set ViewName. Disabling it first keeps the load from
        /// repeating.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            SetViewName(ViewName,false);
        }

        /// <summary>
        /// Maps the Chinese operator and relation labels to AND, OR, LIKE, or the internal markers
        /// LIKEL and LIKER. Anything else, such as &gt;= or a blank, is returned unchanged.
        /// </summary>
        private string CHStoENG(String sCHS)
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
                    return sCHS;
            }
        }

        /// <summary>
        /// Parses with the invariant culture and re-renders the decimal, so only a sign, digits and
        /// a point reach the SQL. For example, " 1,234.50" gives "1234.50"; blank or "abc" gives
        /// false and an empty string.
        /// </summary>
        private bool TryFormatNumber(object oValue, out string sNumber)
        {
            decimal dValue;
            if (decimal.TryParse(ClsPub.isStrNull(oValue).Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out dValue))
            {
                sNumber = dValue.ToString(CultureInfo.InvariantCulture);
                return true;
            }
            sNumber = "";
            return false;
        }

        /// <summary>
        /// Builds SqlStr as "select Top 5000 * from &lt;view&gt; Where 1=1 " plus one fragment per
        /// row with an operator. Each fragment is: left bracket, space, field, operator and value,
        /// right bracket, then the row's relation. It returns false, leaving SqlStr as it was, on a
        /// bad number or a stray bracket.
        /// </summary>
        private bool GetSql()
        {
            String sFilter = "";
            String sCondition = "";
            String sNumber = "";
            String sConText = "";
            String sRelation = "";

            FieldsArray=sFilter;

            String sFields="";
            sFilter += "select Top 5000 * "+sFields+" from " +mvarViewName.Trim()+ " Where 1=1 ";

            for (int i = 0; i < grdCondition.RowCount; i++)
            {
                sConText = CHStoENG(ClsPub.isStrNull(grdCondition.Rows[i].Cells[ControlCol].Value));
                sRelation = CHStoENG(ClsPub.isStrNull(grdCondition.Rows[i].Cells[RelationCol].Value));
                // Rows with a blank operator add nothing but are still checked for brackets.
                if (sConText.Trim().Length != 0)
                {

		            switch (sConText.Trim().ToUpper())
		            {
                        // 包含 wraps the trimmed value in % on both sides; 左包含 (LIKEL) puts % only
                        // after it, a starts-with match; 右包含 (LIKER) puts % only before it, an
                        // ends-with match. For example, abc gives '%abc%', 'abc%' and '%abc'
                        // respectively.
                        case "LIKE":
                          
                            sCondition += ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value) + " " + ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value) + " LIKE '%" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[ConditionCol].Value).Trim().Replace("'", "''") + "%' " + ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value) + " " + sRelation.Trim() + " ";
                            break;
                        case "LIKEL":

                             sCondition += ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value) + " " + ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value) + " LIKE '" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[ConditionCol].Value).Trim().Replace("'", "''") + "%' " + ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value) + " " + sRelation.Trim() + " ";
                            break;
			            case "LIKER":
                            sCondition += ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value) + " " + ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value) + " LIKE '%" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[ConditionCol].Value).Trim().Replace("'", "''") + "' "+ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value)+" "+sRelation.Trim()+" ";
			                break;
                        default:
                            // Only bit, money and decimal columns get an unquoted number. Every
                            // other data type, int and datetime included, gets the value as a
                            // quoted string.
                            switch (ClsPub.isStrNull(grdCondition.Rows[i].Cells[IDCol].Value).Trim().ToUpper())
                            {
                                case "BIT":
                                    if (!TryFormatNumber(grdCondition.Rows[i].Cells[ConditionCol].Value, out sNumber))
                                    {
                                        MessageBox.Show("第" + i.ToString() + "行的数值不是有效的数字！", "提示");
                                        return false;
                                    }
                                    sCondition += ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value) + " " + ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value) + sConText + " " + sNumber + "  " + ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value) + " " + sRelation.Trim() + " ";
                                    break;
                                case "MONEY":
                                    if (!TryFormatNumber(grdCondition.Rows[i].Cells[ConditionCol].Value, out sNumber))
                                    {
                                        MessageBox.Show("第" + i.ToString() + "行的数值不是有效的数字！", "提示");
                                        return false;
                                    }
                                    sCondition += ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value) + " " + ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value) + sConText + "" + sNumber + " " + ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value) + " " + sRelation.Trim() + " ";
                                    break;
                                case "DECIMAL":
                                    if (!TryFormatNumber(grdCondition.Rows[i].Cells[ConditionCol].Value, out sNumber))
                                    {
                                        MessageBox.Show("第" + i.ToString() + "行的数值不是有效的数字！", "提示");
                                        return false;
                                    }
                                    sCondition += ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value) + " " + ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value) + sConText + "" + sNumber + " " + ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value) + " " + sRelation.Trim() + " ";
                                    break;
                                default:
                                    sCondition += ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value) + " " + ClsPub.isStrNull(grdCondition.Rows[i].Cells[FieldNameCol].Value) + sConText + "'" + ClsPub.isStrNull(grdCondition.Rows[i].Cells[ConditionCol].Value).Replace("'", "''") + "' " + ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value) + " " + sRelation.Trim() + " ";
                                    break;
                            }
                            break;
		            }
                }
                else
                {
                    // A bracket on a row without a condition would leave an unmatched parenthesis
                    // with nothing inside, so the whole query is refused.
                    if (ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketLCol].Value).Trim().Length != 0 ||
                        ClsPub.isStrNull(grdCondition.Rows[i].Cells[BracketRCol].Value).Trim().Length != 0)
                       {
                           MessageBox.Show("第" + i.ToString() + "行没有条件,不应该有括号出现,请取消此括号！", "提示");
                           return false;
                       }
                }
            }

            // Trace: Amount (money) >= 100 with 并且, then Name (varchar) 包含 abc with 并且. This gives
            // " Amount>=100  AND  Name LIKE '%abc%'  AND ". TrimEnd and the four-character cut
            // drop the final AND, so the last row's relation never reaches the SQL.
            if (sCondition.Trim().Length != 0)
            {
                sCondition = sCondition.TrimEnd();
                if (sCondition.EndsWith(" AND"))
                    sCondition = sCondition.Substring(0, sCondition.Length - 4);
                else if (sCondition.EndsWith(" OR"))
                    sCondition = sCondition.Substring(0, sCondition.Length - 3);
                // The conditions follow Where 1=1 joined by AND, without an outer parenthesis, so
                // any OR inside them is combined under SQL's usual precedence.
                SqlStr = sFilter + " AND " + sCondition;
            }
            else
            {
                SqlStr = sFilter;
            }
            return true;
        }

        /// <summary>
        /// Finds the lowest and highest row among the selected cells and adds "(" to the first
        /// row's left bracket and ")" to the last row's right bracket, so each click adds one
        /// matched pair. For example, cells in rows 2 and 4 give "(" on row 2 and ")" on row 4, and
        /// a second click gives "((" and "))".
        /// </summary>
        private void cmdBracket_Click(object sender, EventArgs e)
        {
            int iBegin = -1;
            int iEnd = 0;
            if (grdCondition.SelectedCells == null || grdCondition.SelectedCells.Count==0 )
            {
                return;
            }
            
            // iEnd starts at 0 and only grows, and iBegin takes the first row seen and then only
            // shrinks; a single selected row gives both brackets on that row.
            for (int i=0;i<grdCondition.SelectedCells.Count;i++)
            {
                if (grdCondition.SelectedCells[i].RowIndex > iEnd)
                {
                    iEnd = grdCondition.SelectedCells[i].RowIndex;
                }

                if (iBegin == -1)
                {
                    iBegin = grdCondition.SelectedCells[i].RowIndex;
                }
                else
                {
                    if (grdCondition.SelectedCells[i].RowIndex < iBegin)
                    {
                        iBegin = grdCondition.SelectedCells[i].RowIndex;
                    }
                }
            }
            if (iBegin == -1)
            {
                return;
            }

            grdCondition.Rows[iBegin].Cells[BracketLCol].Value = ClsPub.isStrNull(grdCondition.Rows[iBegin].Cells[BracketLCol].Value) + "(";
            grdCondition.Rows[iEnd].Cells[BracketRCol].Value = ClsPub.isStrNull(grdCondition.Rows[iEnd].Cells[BracketRCol].Value) + ")";

        }

        /// <summary>
        /// Uses the same row range as cmdBracket and removes one character from the end of each
        /// bracket string, but only when both strings are non-empty. Otherwise it names the side
        /// that has no bracket and changes nothing.
        /// </summary>
        private void cmdUNBracket_Click(object sender, EventArgs e)
        {
            int iBegin = -1;
            int iEnd=0;
            if (grdCondition.SelectedCells == null || grdCondition.SelectedCells.Count == 0)
            {
                return;
            }

            for (int i = 0; i < grdCondition.SelectedCells.Count; i++)
            {
                if (grdCondition.SelectedCells[i].RowIndex > iEnd)
                {
                    iEnd = grdCondition.SelectedCells[i].RowIndex;
                }

                if (iBegin == -1)
                {
                    iBegin = grdCondition.SelectedCells[i].RowIndex;
                }
                else
                {
                    if (grdCondition.SelectedCells[i].RowIndex < iBegin)
                    {
                        iBegin = grdCondition.SelectedCells[i].RowIndex;
                    }
                }
            }

            if (ClsPub.isStrNull(grdCondition.Rows[iBegin].Cells[BracketLCol].Value) != "" && ClsPub.isStrNull(grdCondition.Rows[iEnd].Cells[BracketRCol].Value) != "")
            {
                string sBracket=ClsPub.isStrNull(grdCondition.Rows[iBegin].Cells[BracketLCol].Value);
                grdCondition.Rows[iBegin].Cells[BracketLCol].Value = sBracket.Substring(0, sBracket.Length - 1);
                sBracket = "";
                sBracket = ClsPub.isStrNull(grdCondition.Rows[iEnd].Cells[BracketRCol].Value);
                grdCondition.Rows[iEnd].Cells[BracketRCol].Value = sBracket.Substring(0, sBracket.Length - 1);
            }
            else
            {
                if (ClsPub.isStrNull(grdCondition.Rows[iBegin].Cells[BracketLCol].Value) == "")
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
        /// Only the field name and data type of the current row are remembered; operator, value,
        /// brackets and relation are not copied.
        /// </summary>
        private void cmdCopy_Click(object sender, EventArgs e)
        {
            if (grdCondition.CurrentRow != null)
            {
                CopyField = ClsPub.isStrNull(grdCondition.Rows[grdCondition.CurrentRow.Index].Cells[FieldNameCol].Value);
                CopyDataType = ClsPub.isStrNull(grdCondition.Rows[grdCondition.CurrentRow.Index].Cells[IDCol].Value);
                cmdPaste.Enabled = true;
            }

        }
        private void cmdPaste_Click(object sender, EventArgs e)
        {
            if (grdCondition.CurrentRow == null)
            {
                return;
            }
            // Inserting at the current index pushes the current row down one place. The inserted
            // row is therefore addressed as CurrentRow.Index - 1.
            grdCondition.Rows.Insert(grdCondition.CurrentRow.Index, 1);
            grdCondition.Rows[grdCondition.CurrentRow.Index-1].Cells[IDCol].Value = CopyDataType;
            grdCondition.Rows[grdCondition.CurrentRow.Index-1].Cells[FieldNameCol].Value = CopyField;

            //关系
            DataGridViewComboBoxCell oCB = new DataGridViewComboBoxCell();
            oCB.FlatStyle = FlatStyle.System;
            oCB.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            oCB.DropDownWidth = 10;
            oCB.Items.Add("并且");
            oCB.Items.Add("或者");
            grdCondition.Rows[grdCondition.CurrentRow.Index - 1].Cells[RelationCol] = oCB;
            grdCondition.Rows[grdCondition.CurrentRow.Index - 1].Cells[RelationCol].Value = "并且";

            //关系符   
            DataGridViewComboBoxCell oCB1 = new DataGridViewComboBoxCell();
            oCB1.FlatStyle = FlatStyle.System;
            oCB1.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            oCB1.DropDownWidth = 10;
            oCB1.Items.Add(" ");
            oCB1.Items.Add("=");
            oCB1.Items.Add(">");
            oCB1.Items.Add(">="); oCB1.Items.Add("<"); oCB1.Items.Add("<=");
            oCB1.Items.Add("<>"); oCB1.Items.Add("包含");
            oCB1.Items.Add("左包含"); oCB1.Items.Add("右包含");

            grdCondition.Rows[grdCondition.CurrentRow.Index - 1].Cells[ControlCol] = oCB1;


        }
        /// <summary>
        /// Removing a row shifts the rows below it up, so the next save stores them under new HRow
        /// indices.
        /// </summary>
        private void cmdDelete_Click(object sender, EventArgs e)
        {
            if (grdCondition.CurrentRow != null)
            {
                grdCondition.Rows.RemoveAt(grdCondition.CurrentRow.Index);
            }
           
        }

        /// <summary>
        /// Reloads the column list from ViewName without the stored scheme. The stored rows are
        /// only replaced if OK is pressed afterwards.
        /// </summary>
        private void cmdRestore_Click(object sender, EventArgs e)
        {
            SetViewName(ViewName, true);
        }

        /// <summary>
        /// Hook for derived forms, empty here. It receives the key code, current row and column,
        /// the grid, and the cell editor, which is null when no text cell is being edited.
        /// </summary>
        public virtual void Sub_GridKeyView(int sKeyCode, int sRow, int sCol, DataGridView grdCondition, DataGridViewTextBoxEditingControl oEdit)
        {

        }

        /// <summary>
        /// Only the value, operator and relation cells can be edited; field names, brackets and the
        /// hidden type column change only through the buttons and loading.
        /// </summary>
        private void grdCondition_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if ((grdCondition.CurrentCell.ColumnIndex != ConditionCol) && 
                (grdCondition.CurrentCell.ColumnIndex != ControlCol) && 
                (grdCondition.CurrentCell.ColumnIndex != RelationCol))
            {
                e.Cancel = true;
                return;
            }
        }
        /// <summary>
        /// Forwards keys typed inside a cell editor to Sub_GridKeyView along with the grid's
        /// current position.
        /// </summary>
        private void EditingControl_KeyDown(object sender, KeyEventArgs e)
        {
            Sub_GridKeyView(e.KeyValue, grdCondition.CurrentRow.Index, grdCondition.CurrentCell.ColumnIndex, grdCondition, EditingControl);
        }

        /// <summary>
        /// Attaches the key handler to the text editor each time editing starts. Combo cells use a
        /// different editing control and are not hooked.
        /// </summary>
        private void grdCondition_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (grdCondition.CurrentCell != null)
            {
                if (e.Control is DataGridViewTextBoxEditingControl)
                {
                    EditingControl = (DataGridViewTextBoxEditingControl)e.Control;
                    EditingControl.KeyDown += new KeyEventHandler(EditingControl_KeyDown);
                }
            }
        }

        /// <summary>
        /// Detaching on end edit keeps a reused editor from collecting one more handler per edit,
        /// which would call Sub_GridKeyView several times per key.
        /// </summary>
        private void grdCondition_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (EditingControl != null)
            {
                EditingControl.KeyDown -= new KeyEventHandler(EditingControl_KeyDown);
                EditingControl = null;
            }
        }


        /// <summary>
        /// Forwards keys pressed on the grid itself, outside a cell editor, to the same hook.
        /// </summary>
        private void grdCondition_KeyDown(object sender, KeyEventArgs e)
        {
            Sub_GridKeyView(e.KeyValue, grdCondition.CurrentRow.Index, grdCondition.CurrentCell.ColumnIndex, grdCondition, EditingControl);
        }

    }
}
