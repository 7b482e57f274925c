using System;
using System.Data;
using System.Data.SqlClient;

namespace BLL
{
    public partial class ClsKf_POStockInBackBill
    {
        #region 保存外购退料单（金蝶K3 WISE）
        /// <summary>
        /// 由本系统数据库的存储过程 h_p_Kf_POStockInBackBill_K3 把单据写入K3。
        /// 过程返回一行：第一列 0 为保存成功，否则 HRemark 为失败原因
        /// </summary>
        private bool SavePOStockInBackBill_K3(Model.ClsKf_ICStockBillMain oMain, string sHSourceType, Pub_Class.ClsXt_SystemParameterMain oSystemParameterMain, ref string sErrMsg)
        {
            SQLHelper.ClsCN oCN = new SQLHelper.ClsCN();
            try
            {
                SqlParameter[] oParams = {
                    SQLHelper.MySqlParameter.CreateSqlParamter("@HInterID", SqlDbType.BigInt, oMain.HInterID),
                    SQLHelper.MySqlParameter.CreateSqlParamter("@HBillNo", SqlDbType.NVarChar, oMain.HBillNo ?? ""),
                    SQLHelper.MySqlParameter.CreateSqlParamter("@HSourceType", SqlDbType.NVarChar, sHSourceType ?? "") };
                DataSet ds = oCN.RunProcReturn("exec h_p_Kf_POStockInBackBill_K3 @HInterID,@HBillNo,@HSourceType", oParams, "h_p_Kf_POStockInBackBill_K3");
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    sErrMsg = "保存外购退料单到K3失败！" + (ds == null ? Pub_Class.ClsPub.sExeReturnInfo : "没有返回结果！");
                    return false;
                }
                if (Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0][0]) != 0)
                {
                    sErrMsg = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                sErrMsg = "保存外购退料单到K3失败！" + ex.Message;
                return false;
            }
        }
        #endregion
    }
}
