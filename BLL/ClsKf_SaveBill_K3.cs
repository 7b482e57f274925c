/*
 * Runs one bill's stored procedure in the local database and turns its one-row status result into
 * a bool plus error text. Every failure path, including a caught exception, fills sErrMsg and
 * returns false, so nothing is thrown to the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BLL
{
    /// <summary>
    /// 四种单据保存到金蝶K3 WISE 的共用部分（Save…_K3 各自只给出存储过程名和失败提示）
    /// </summary>
    internal static class ClsKf_SaveBill_K3
    {
        #region 保存单据（金蝶K3 WISE）
        /// <summary>
        /// 由本系统数据库的存储过程 sProcName（exec sProcName @HInterID,@HBillNo,@HSourceType）把单据写入K3。
        /// 过程返回一行：第一列 0 为保存成功，否则 HRemark 为失败原因；sFailMsg 为执行失败时的提示前缀
        /// </summary>
        internal static bool SaveBill(string sProcName, string sFailMsg, long HInterID, string HBillNo, string sHSourceType, ref string sErrMsg)
        {
            SQLHelper.ClsCN oCN = new SQLHelper.ClsCN();
            try
            {
                // A null bill number or source type is sent as an empty string.
                SqlParameter[] oParams = {
                    SQLHelper.MySqlParameter.CreateSqlParamter("@HInterID", SqlDbType.BigInt, HInterID),
                    SQLHelper.MySqlParameter.CreateSqlParamter("@HBillNo", SqlDbType.NVarChar, HBillNo ?? ""),
                    SQLHelper.MySqlParameter.CreateSqlParamter("@HSourceType", SqlDbType.NVarChar, sHSourceType ?? "") };
                DataSet ds = oCN.RunProcReturn("exec " + sProcName + " @HInterID,@HBillNo,@HSourceType", oParams, sProcName);
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    // A null DataSet counts as a failed query, and ClsPub.sExeReturnInfo becomes
                    // the reason. A DataSet with no table or no row gets a fixed message instead.
                    sErrMsg = sFailMsg + (ds == null ? Pub_Class.ClsPub.sExeReturnInfo : "没有返回结果！");
                    return false;
                }
                // Any non-zero status, for example 1, fails with the procedure's own HRemark text
                // and without the sFailMsg prefix.
                if (Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0][0]) != 0)
                {
                    sErrMsg = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                sErrMsg = sFailMsg + ex.Message;
                return false;
            }
        }
        #endregion
    }
}
