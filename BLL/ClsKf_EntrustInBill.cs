/*
 * Loads the outsourced processing purchase inbound source list and saves that bill by routing on
 * the ERP mode read from system parameters: WISE calls SaveEntrustInBill_K3, CLOUD goes through
 * set_SaveEntrustInBill_CLD, and any other mode fails. Save failures surface as false with text in
 * sErrMsg, while list errors return null.
 */
using System;
using Model;
using DAL;
using System.Data;
using DBUtility;
using Kingdee.BOS.WebApi.Client;

namespace BLL
{
    public partial class ClsKf_EntrustInBill
    {

        #region 获取委外加工成品采购入库单 源单列表（有表头）
        public DataSet GetWW_WWOrderBillList(string sWhere,ref string sErr)
        {
            try
            {
                Cls_S_IF_WWOrderBill_Lite  obll = new Cls_S_IF_WWOrderBill_Lite();
                return obll.DisSourceBillList(sWhere);
            }
            catch (Exception ex)
            {
                // Appends after a comma so earlier error text in sErr is kept.
                sErr = sErr + "," + ex.Message;
                return null;
            }
        }
        #endregion

        #region 审核委外加工采购入库单
        public bool set_SaveEntrustInBill_New(ClsKf_EntrustInBillMain oMain, string sHSourceType, ref string sErrMsg)
        {
            Pub_Class.ClsXt_SystemParameter obll = new Pub_Class.ClsXt_SystemParameter();
            if (!obll.ShowBill(ref sErrMsg))
            {
                sErrMsg = "获取系统参数失败！ " + sErrMsg;
                return false;
            }

            if (obll.omodel.Kf_EntrustInBill_ERPMode.ToUpper() == "WISE")
            {
                if (SaveEntrustInBill_K3(oMain, sHSourceType, obll.omodel, ref sErrMsg))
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
            else if (obll.omodel.Kf_EntrustInBill_ERPMode.ToUpper() == "CLOUD")
            {
                // This branch leaves sErrMsg as set_SaveEntrustInBill_CLD wrote it, including its
                // success text, rather than setting it here.
                if (set_SaveEntrustInBill_CLD(oMain,sHSourceType, obll.omodel , ref sErrMsg))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The prefix is added to whatever ShowBill left in sErrMsg.
                sErrMsg = "保存委外入库单失败！" + sErrMsg;
                return false;
            }
        }


        /// <summary>
        /// Accepts only source type "1103"; for it, SaveEntrustInBill_CLD runs with the given
        /// system parameters, and success sets "保存成功！" plus the bill number. Any other type,
        /// including null, fails with a wrong-source-type message without saving.
        /// </summary>
        public bool set_SaveEntrustInBill_CLD(ClsKf_EntrustInBillMain oMain, string sHSourceType, Pub_Class.ClsXt_SystemParameterMain oSystemParameterMain, ref string sErrMsg)
        {
            if (sHSourceType == "1103")
            {
                if (SaveEntrustInBill_CLD(oMain, oSystemParameterMain, ref sErrMsg))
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
                sErrMsg = "错误的源单类型";
                return false;
            }
        }
        #endregion




    }



}
