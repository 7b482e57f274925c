/*
 * Loads source-bill lists for outsourced processing inbound bills by handing the caller's filter
 * to data-layer list classes, and saves the return bill only when the system parameters select
 * WISE mode. Saving first loads the system parameters, then passes them to
 * SaveEntrustInBackBill_K3.
 */
using System;
using Model;
using DAL;
using System.Data;
using DBUtility;
using Kingdee.BOS.WebApi.Client;

namespace BLL
{
    public partial class ClsKf_EntrustInBackBill
    {

        #region 获取委外加工入库单 源单列表（有表头）
        public DataSet GetKf_EntrustInBillList(string sWhere,ref string sErr)
        {
            try
            {
                DAL.Cls_S_IF_EntrustInBill_Lite obll = new Cls_S_IF_EntrustInBill_Lite();
                return obll.DisSourceBillList(sWhere);
            }
            catch (Exception ex)
            {
                // Errors are appended after a comma, keeping earlier text in sErr, and null tells
                // the caller the list failed.
                sErr = sErr + "," + ex.Message;
                return null;
            }
        }
        #endregion


        #region 获取白胚委外加工采购入库单 源单列表（有表头）
        public DataSet GetWW_WWOrderBackBillList(string sWhere,ref string sErr)
        {
            try
            {
                Cls_S_IF_WWOrderBackBill_Lite obll = new Cls_S_IF_WWOrderBackBill_Lite();
                return obll.DisSourceBillList(sWhere);
            }
            catch (Exception ex)
            {
                sErr = sErr + "," + ex.Message;
                return null;
            }
        }
        #endregion 


        #region 审核委外加工成品入库单
        public bool set_SaveEntrustInBackBill_New(ClsKf_ICStockBillMain oMain, string sHSourceType, ref string sErrMsg)
        {
            Pub_Class.ClsXt_SystemParameter obll = new Pub_Class.ClsXt_SystemParameter();
            if (!obll.ShowBill(ref sErrMsg))
            {
                sErrMsg = "获取系统参数失败！ " + sErrMsg;
                return false;
            }

            // The mode comparison ignores case; on success the message is replaced by a success
            // text ending with the bill number, and on failure the message from
            // SaveEntrustInBackBill_K3 is returned unchanged.
            if (obll.omodel.Kf_EntrustInBackBill_ERPMode.ToUpper() == "WISE")
            {
                if (SaveEntrustInBackBill_K3(oMain, sHSourceType, obll.omodel, ref sErrMsg))
                {
                    sErrMsg = "保存成功！" + oMain.HBillNo;
                    return true;
                }
                else
                {
                    sErrMsg = sErrMsg;
                    return false;
                }
            }
            else
            {
                // Any mode other than WISE fails, prefixing whatever ShowBill left in sErrMsg.
                sErrMsg = "保存委外退库单失败！"+sErrMsg;
                return false;
            }
        }





        #endregion 





    }



}
