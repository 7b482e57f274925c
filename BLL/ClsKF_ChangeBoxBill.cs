/*
 * Fetches the change-box bill source list by passing the caller's filter unchanged to the data
 * layer, and returns null with the error appended on failure.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using DAL;
using Kingdee.BOS.WebApi.Client;

namespace BLL
{
    public class ClsKF_ChangeBoxBill
    {

        #region 获取换盒单 源单列表
        public DataSet GetKF_ChangeBoxBillList(string sWhere,ref string sErr)
        {
            try
            {
                DAL.Cls_S_KF_ChangeBoxBill_Lite obll = new Cls_S_KF_ChangeBoxBill_Lite();
                return obll.DisSourceBillList(sWhere);
            }
            catch (Exception ex)
            {
                // Appends after a comma so earlier text in sErr is kept.
                sErr = sErr + "," + ex.Message;
                return null;
            }
        }
        #endregion


    }
}
