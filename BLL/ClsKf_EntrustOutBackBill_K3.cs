/*
 * Saves an outsourced material-return bill to K3 WISE. It passes h_p_Kf_EntrustOutBackBill_K3 and
 * its failure prefix to the shared ClsKf_SaveBill_K3.SaveBill, which returns success or the
 * procedure's reason.
 */
using System;

namespace BLL
{
    public partial class ClsKf_EntrustOutBackBill
    {
        #region 保存委外退料单（金蝶K3 WISE）
        /// <summary>
        /// 由本系统数据库的存储过程 h_p_Kf_EntrustOutBackBill_K3 把单据写入K3（见 ClsKf_SaveBill_K3.SaveBill）
        /// </summary>
        private bool SaveEntrustOutBackBill_K3(Model.ClsKf_ICStockBillMain oMain, string sHSourceType, Pub_Class.ClsXt_SystemParameterMain oSystemParameterMain, ref string sErrMsg)
        {
            return ClsKf_SaveBill_K3.SaveBill("h_p_Kf_EntrustOutBackBill_K3", "保存委外退料单到K3失败！", oMain.HInterID, oMain.HBillNo, sHSourceType, ref sErrMsg);
        }
        #endregion
    }
}
