/*
 * Converts a stock-bill header into a Cloud purchase-return header and passes it to
 * SavePOStockInBackBill_CLD. Only HInterID, HBillNo, HDate and the organisation number are carried
 * over.
 */
using System;

namespace BLL
{
    public partial class ClsKf_POStockInBackBill
    {
        #region 保存外购退料单（源单为采购退料申请单）WEBAPI CLOUD
        /// <summary>
        /// 把出入库单表头转成金蝶云采购退料单表头，交给 SavePOStockInBackBill_CLD 保存、提交、审核
        /// </summary>
        private bool SavePOStockInBackBill_POOrder_CLD(Model.ClsKf_ICStockBillMain oMain, string sHSourceType, Pub_Class.ClsXt_SystemParameterMain oSystemParameterMain, ref string sErrMsg)
        {
            Model.ClsKf_POStockInBackBillMain_CLD oBill = new Model.ClsKf_POStockInBackBillMain_CLD();
            oBill.HInterID = oMain.HInterID;
            oBill.HBillNo = oMain.HBillNo;
            oBill.HDate = oMain.HDate;
            // A null organisation number is sent on as an empty string.
            oBill.HORGANIZATIONSNO = oMain.HORGANIZATIONSNO ?? "";
            return SavePOStockInBackBill_CLD(oBill, ref sErrMsg);
        }
        #endregion
    }
}
