/*
 * Provides shared checks used before bill entry: generating a bill ID and number and confirming
 * neither already exists, checking a user's module right, and looking up a user by name and
 * password. Each method catches exceptions and reports through the ref error string instead of
 * throwing, returning false or null. The right check reads system parameters first, since the ERP
 * mode it inspects comes from them.
 */
using System;
using DBUtility;
using Model;
using DAL;
using System.Data;
using System.Windows.Forms;


namespace BLL
{
    public class ClsKF_PublicFun
    {
        #region 判断单据内码是否存在重复（开通多账套使用）
        /// <summary>
        /// 判断单据内码是否存在重复
        /// </summary>
        /// <returns> true</returns>
        /// <returns> false</returns>
        public bool get_MaxBillNoAndID(string HTranType, ref string HBillNo, ref Int64 HInterID, ref string sErrMsg)
        {
            // Both values are generated before the check and written back to the caller even when
            // the check below fails, so the caller receives the new ID and number either way.
            HInterID = Pub_Class.ClsPub.CreateBillID_Prod(HTranType, ref sErrMsg);
            HBillNo = Pub_Class.ClsPub.CreateBillCode_Prod(HTranType, ref sErrMsg,true);

            try
            {
                // Quotes in the bill number are doubled and a null number becomes empty, so A'1 is
                // sent as 'A''1'; the numeric ID is inserted as is.
                DataSet odsBillID = new SQLHelper.ClsCN().RunProcReturn("exec h_p_IF_CheckBillIDExists_WMS  " + HInterID + ",'" + (HBillNo ?? "").Replace("'", "''") + "'", "h_p_IF_CheckBillIDExists_WMS");
                // A missing or empty result is rejected with the same duplicate message as a found
                // duplicate.
                if (odsBillID == null || odsBillID.Tables[0].Rows.Count == 0)
                {
                    sErrMsg = "存在重复单据内码或单据号的单据，不允许新增，请退出后重新登录！";
                    return false;
                }

                // A first cell reading "1" marks a duplicate; any other value passes.
                if (Pub_Class.ClsPub.isStrNull(odsBillID.Tables[0].Rows[0][0]) == "1")
                {
                    sErrMsg = "存在重复单据内码或单据号的单据，不允许新增，请退出后重新登录！";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                sErrMsg = "重复单据内码判断失败！" + ex.Message;
                return false;
            }                        
        }
        #endregion 

        #region 判断模块权限
        public bool CheckModRight(string ModRightName, string sUserName, ref string sErrMsg)
        {
            try
            {                
                Pub_Class.ClsXt_SystemParameter obll = new Pub_Class.ClsXt_SystemParameter();
                if (!obll.ShowBill(ref sErrMsg))
                {
                    sErrMsg = "获取系统参数失败！ " + sErrMsg;
                    return false;
                }

                if (!Pub_Class.ClsPub.Security_Log(ModRightName, 1, false, sUserName))
                {
                    sErrMsg = "您没有权限,请与管理员联系！";
                    return false;
                }

                // The user-binding lookup runs only when the material-out ERP mode setting is
                // WISE, compared case-insensitively; other modes return true once the right check
                // passes.
                if (obll.omodel.Kf_MateOutBill_ERPMode.ToUpper() == "WISE")
                {
                    DataSet odsK3User = new SQLHelper.ClsCN().RunProcReturn("exec h_p_K3_User  '" + (sUserName ?? "").Replace("'", "''") + "'", "K3_User");
                    if (odsK3User == null || odsK3User.Tables[0].Rows.Count == 0)
                    {
                        sErrMsg = "您的用户没有绑定金蝶账号,请与管理员联系！";
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                sErrMsg = "权限判断失败！" + ex.Message;
                return false;
            }
        }
        #endregion 

        #region 根据用户名密码获取用户
        public DataSet get_User(string sUserName, string sUserPsd, ref string sErrMsg)
        {
            try
            {
                DAL.ClsUser obll = new DAL.ClsUser();
                // The password goes through StrToPsd before the lookup, so CheckMainID receives
                // the converted form rather than the raw input.
                return obll.CheckMainID(sUserName, Pub_Class.ClsPub.StrToPsd(sUserPsd));
            }
            catch (Exception ex)
            {
                sErrMsg = "用户判断失败！" + ex.Message;
                return null;
            }
        }
        #endregion 

    }



}
