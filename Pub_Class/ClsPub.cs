/*
 * Static helpers shared across the program. The converters turn database or UI values into
 * strings, numbers or bools without throwing. Grid column layout is stored through ClsIni. Bill
 * internal IDs and bill numbers are drawn from the Xt_BillID table inside one transaction. The
 * class also holds a user-right lookup, password hashing and cloud login settings loaded into
 * static fields. The static fields are process-wide state: for example, HCheckStatus is written by
 * the check dialog and read afterwards by its caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Pub_Class
{
    /// <summary>
    /// 公用函数与全局变量：类型转换、网格布局、单据内码与单号、权限、云登录信息。
    /// DBUtility.ClsPub 继承本类，所以本类不能是 static 或 sealed。
    /// </summary>
    public class ClsPub
    {
        #region 枚举
        /// <summary>
        /// 对话框返回标记。0 不是确定：对话框未设置时读到的默认值必须算取消。
        /// </summary>
        public enum Enum_OKTag
        {
            Cancel = 0,
            OK = 1,
            OKTag_Cancel = Cancel,
            OKTag_OK = OK,
            退出 = Cancel,
            确定 = OK
        }

        /// <summary>
        /// 单据状态：新增 / 修改
        /// </summary>
        public enum Enum_BillStatus
        {
            /// <summary>
            /// Values start at 1, so an Enum_BillStatus field that was never set holds 0, which
            /// matches no named member.
            /// </summary>
            Add = 1,
            add = Add,
            enuBilStatus_New = Add,
            Modify = 2,
            enuBilStatus_Edit = Modify
        }
        #endregion

        #region 全局变量
        /// <summary>
        /// Callers append a backslash and a file name, as in AppPath + "\\HXErp.ini"; ClsIni then
        /// turns the backslash into the platform separator.
        /// </summary>
        public static string AppPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');   //程序目录，不带结尾分隔符
        public static string CurUserName = "";          //当前用户
        public static string sExeReturnInfo = "";       //执行返回信息（按 ref 传递，必须是字段）
        /// <summary>
        /// -1 means no result yet. The check dialog overwrites it only for statuses 1 and 2.
        /// </summary>
        public static int HCheckStatus = -1;            //审核对话框的结果
        public static string AccNumber = "";            //帐套代码
        public static string AccName = "";              //帐套名称
        public static string sCLOUDUrl = "";            //金蝶云地址
        public static string sCLOUDAcc = "";            //金蝶云帐套
        public static string sCLOUDUseName = "";        //金蝶云用户
        public static string sCLOUDPsd = "";            //金蝶云密码
        #endregion

        #region 类型转换
        public static string isStrNull(object o)
        {
            // Both null and DBNull become "", so every converter below treats a missing database
            // value as empty text.
            if (o == null || o == DBNull.Value)
                return "";
            return o.ToString();
        }

        public static long isLong(object o)
        {
            long l;
            // Text that is empty, unparseable or out of range gives 0, so a result of 0 cannot be
            // told apart from a failed parse. "12.5" also gives 0, because long.TryParse with
            // default styles rejects a decimal point.
            return long.TryParse(isStrNull(o).Trim(), out l) ? l : 0;
        }

        public static int isInt(object o)
        {
            int i;
            return int.TryParse(isStrNull(o).Trim(), out i) ? i : 0;
        }

        public static double isDoule(object o)
        {
            double d;
            // Parses with the current culture's number format; "" or "abc" gives 0.
            return double.TryParse(isStrNull(o).Trim(), out d) ? d : 0;
        }

        public static bool isBool(object o)
        {
            if (o is bool)
                return (bool)o;
            string s = isStrNull(o).Trim();
            if (s.ToLower() == "true")
                return true;
            double d;
            // Only "true" (in any case) or a non-zero number counts as true: "1" and "-2.5" give
            // true, while "yes", "0" and "" give false.
            return double.TryParse(s, out d) && d != 0;
        }

        public static string BoolToString(bool b)
        {
            return b ? "1" : "0";
        }
        #endregion

        #region 网格布局（保存在程序目录的 grdWidth.wyini）
        /// <summary>
        /// 按 sKey 恢复列宽。没有保存或列数不同则什么也不做。
        /// </summary>
        public static void GetGridView(DataGridView grd, string sKey, string sAppPath)
        {
            string sWidth = ClsIni.ReadIni("GridWidth", sKey, sAppPath + "\\grdWidth.wyini");
            if (sWidth == "没有找到！")
                return;
            string[] sWidths = sWidth.Split(',');
            // Saved widths apply only when their count matches the grid's current columns. For
            // example, five saved widths on a six-column grid leave every width unchanged.
            if (sWidths.Length != grd.ColumnCount)
                return;
            for (int i = 0; i < grd.ColumnCount; i++)
            {
                if (isInt(sWidths[i]) > 0)
                    grd.Columns[i].Width = isInt(sWidths[i]);
            }
        }

        /// <summary>
        /// 按 sKey 保存列宽，逗号分隔。
        /// </summary>
        public static void SaveGridView(DataGridView grd, string sKey, string sAppPath)
        {
            string sWidth = "";
            for (int i = 0; i < grd.ColumnCount; i++)
            {
                // Builds text like "80,120,100" for three columns, which GetGridView splits back
                // on commas.
                sWidth = sWidth + (i == 0 ? "" : ",") + grd.Columns[i].Width;
            }
            ClsIni.WriteIni("GridWidth", sKey, sWidth, sAppPath + "\\grdWidth.wyini");
        }

        /// <summary>
        /// 应用 Gy_GridView_Hide 保存的隐藏列："列号|标记,…"，标记 1 为隐藏。
        /// </summary>
        public static void HideGridView(DataGridView grd, string sKey, string sAppPath)
        {
            string sGridHide = ClsIni.ReadIni("GridHide", sKey, sAppPath + "\\grdWidth.wyini");
            if (sGridHide == "没有找到！")
                return;
            foreach (string sItem in sGridHide.Split(','))
            {
                string[] sPair = sItem.Split('|');
                int iCol = isInt(sPair[0]);
                // Entries with no '|', or with an index outside the grid, are skipped. "2|1,3|0"
                // hides column 2 and shows column 3, and columns not listed keep their current
                // visibility.
                if (sPair.Length < 2 || iCol < 0 || iCol >= grd.ColumnCount)
                    continue;
                grd.Columns[iCol].Visible = sPair[1] != "1";
            }
        }

        /// <summary>
        /// 恢复默认列宽
        /// </summary>
        public static void DefaultGridView(DataGridView grd)
        {
            for (int i = 0; i < grd.ColumnCount; i++)
            {
                grd.Columns[i].Width = 100;
            }
        }
        #endregion

        #region 单据内码与单号（从数据库 Xt_BillID 取号：内码全局不重复，单号按单据类型不重复）
        /// <summary>
        /// 取单据类型的下一个计数。bUpdate 为 false 时只看不占用。
        /// </summary>
        private static long GetBillNextID(string sBillType, string sColName, bool bUpdate, ref string sReturn)
        {
            ClsSqlHelper oCn = new ClsSqlHelper();
            SqlParameter[] oParams = { new SqlParameter("@HBillType", isStrNull(sBillType)) };
            try
            {
                // The insert, the optional increment and the read share one connection and one
                // transaction, so they commit together or are rolled back together.
                oCn.BeginTran();
                // Creates the counter row at 0 the first time a bill type is seen, so the first
                // value handed out is 1.
                oCn.RunProc("insert into Xt_BillID (HBillType,HMaxID,HMaxNo) select @HBillType,0,0 where not exists (select 1 from Xt_BillID where HBillType=@HBillType)", oParams);
                if (bUpdate)
                    oCn.RunProc("update Xt_BillID set " + sColName + "=" + sColName + "+1 where HBillType=@HBillType", oParams);
                // With bUpdate, the stored value has just been incremented and is read as it is.
                // Without it, the query only adds 1 on read, which previews the next value without
                // using it up. Example: HMaxNo 41 with bUpdate true stores and returns 42; with
                // false it returns 42 and keeps 41.
                DataSet ds = oCn.RunProcReturn("select " + sColName + (bUpdate ? "" : "+1") + " from Xt_BillID where HBillType=@HBillType", oParams, "Xt_BillID");
                oCn.Commit();
                return isLong(ds.Tables[0].Rows[0][0]);
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                sReturn = "获取单据号失败！" + ex.Message;
                // 0 signals failure to callers; a working counter never yields 0 because it starts
                // at 1.
                return 0;
            }
        }

        /// <summary>
        /// 单据内码：各单据类型共用一个计数（Xt_BillID 中单据类型为空的一行），内码不会跨单据类型重复
        /// </summary>
        public static long CreateBillID(string sBillType, ref string sReturn)
        {
            return GetBillNextID("", "HMaxID", true, ref sReturn);
        }

        public static long CreateBillID_Prod(string HTranType, ref string sErrMsg)
        {
            return CreateBillID(HTranType, ref sErrMsg);
        }

        /// <summary>
        /// 单号：单据类型 + 6 位流水号
        /// </summary>
        public static string CreateBillCode_Prod(string HTranType, ref string sErrMsg, bool bUpdate)
        {
            long lNo = GetBillNextID(HTranType, "HMaxNo", bUpdate, ref sErrMsg);
            if (lNo == 0)
                return "";
            // Example: "AB" with counter 37 gives "AB000037". Counts above 999999 simply make the
            // number longer. An empty result means the counter could not be read, and sErrMsg then
            // holds the reason.
            return HTranType + lNo.ToString("000000");
        }
        #endregion

        #region 权限与密码
        /// <summary>
        /// 用户是否有模块权限（Xt_UserRight）
        /// </summary>
        public static bool Security_Log(string ModRightName, int iType, bool bMsg, string sUserName)
        {
            ClsSqlHelper oCn = new ClsSqlHelper();
            SqlParameter[] oParams = { new SqlParameter("@HUserName", isStrNull(sUserName)), new SqlParameter("@HModRightName", isStrNull(ModRightName)) };
            DataSet ds = oCn.RunProcReturn("select 1 from Xt_UserRight where HUserName=@HUserName and HModRightName=@HModRightName", oParams, "Xt_UserRight");
            // True when at least one Xt_UserRight row matches both the user and the module name. A
            // failed query returns a null DataSet, which counts as no right.
            return ds != null && ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// 密码的存储形式（MD5 十六进制大写），用户表里存的就是它
        /// </summary>
        public static string StrToPsd(string sPsd)
        {
            using (MD5 oMD5 = MD5.Create())
            {
                byte[] bHash = oMD5.ComputeHash(Encoding.UTF8.GetBytes(isStrNull(sPsd)));
                // Hashes the UTF-8 bytes of the text (null is treated as "") and yields 32
                // uppercase hex characters, so it can be compared with the stored value by plain
                // string equality.
                return BitConverter.ToString(bHash).Replace("-", "");
            }
        }
        #endregion

        #region 金蝶云登录信息（HXErp.ini 的 [CLOUD] 节）
        public static bool GetCLOUDLoginInfo(ref string sErrMsg)
        {
            string sFile = AppPath + "\\HXErp.ini";
            sCLOUDUrl = ClsIni.ReadIni("CLOUD", "Url", sFile);
            sCLOUDAcc = ClsIni.ReadIni("CLOUD", "Acc", sFile);
            sCLOUDUseName = ClsIni.ReadIni("CLOUD", "UserName", sFile);
            sCLOUDPsd = ClsIni.ReadIni("CLOUD", "PassWord", sFile);
            // All four keys must be present, but a key that exists with an empty value passes this
            // check. The static fields are assigned before the check, so after a failure some of
            // them may hold the not-found text.
            if (sCLOUDUrl == "没有找到！" || sCLOUDAcc == "没有找到！" || sCLOUDUseName == "没有找到！" || sCLOUDPsd == "没有找到！")
            {
                sErrMsg = "获取金蝶云登录信息失败！请在 HXErp.ini 的 [CLOUD] 节设置 Url、Acc、UserName、PassWord";
                return false;
            }
            return true;
        }
        #endregion
    }
}
