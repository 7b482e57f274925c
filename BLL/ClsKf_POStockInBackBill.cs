/*
 * Reads source-bill lists for purchase material returns and saves a return bill into the ERP that
 * a system parameter selects. The three list methods each pass a filter to a lite data class; on
 * an exception they add its message to the caller's error text and return null.
 * set_SavePOStockInBackBill_New loads system parameters and routes by ERP mode to the K/3 save or
 * to set_SavePOStockInBackBill_CLD, which accepts only source type 1102. SavePOStockInBackBill_CLD
 * reads header and entry rows from a stored procedure and builds a JSON payload by string
 * concatenation. It then logs into the cloud web API and saves, submits and audits the PUR_MRB
 * form, reporting results through the ref error string.
 */
using System;
using System.Data;
using System.Linq;
using DAL;

using Model;
using DBUtility;//DBUtility数据操作类
using Pub_Class;//通用类的命名空间
namespace BLL
{
    public partial class ClsKf_POStockInBackBill
    {
        /// <summary>
        /// Passes sWhere unchanged to the lite class's DisSourceBillList and returns its DataSet. A
        /// null return means an exception was caught, and the caller must then read sErr.
        /// </summary>
        public DataSet GetKf_POStockInBillList(string sWhere, ref string sErr)//获取外购退料单列表
        {
            try
            {
                // A new lite instance is created on every call, so no state carries over between
                // calls.
                Cls_S_IF_POStockInBill_Lite oWApp = new Cls_S_IF_POStockInBill_Lite();
                return oWApp.DisSourceBillList(sWhere);
            }
            catch (Exception er)
            {
                // Appends rather than replaces. If sErr is empty and the call throws with message
                // m, sErr becomes ",m". A second failure with n then gives ",m,n", so a caller
                // that reuses one string collects every message.
                sErr = sErr + "," + er.Message;
                return null;
            }
        }
        /// <summary>
        /// Same try, return and append pattern, but it reads from Cls_S_IF_POInStockBackBill_Lite.
        /// A null result again means the exception text was added to sErr.
        /// </summary>
        public DataSet GetCg_POInStockBackBillList(string sWhere, ref string sErr)//获取采购收料通知单列表
        {
            try
            {
                Cls_S_IF_POInStockBackBill_Lite oWApp = new Cls_S_IF_POInStockBackBill_Lite();
                return oWApp.DisSourceBillList(sWhere);
            }
            catch (Exception er)
            {
                sErr = sErr + "," + er.Message;
                return null;
            }
        }
        /// <summary>
        /// Same pattern over Cls_S_IF_POOrderBackBill_Lite. Callers should test for null before
        /// they use the DataSet.
        /// </summary>
        public DataSet GetCg_POOrderBackBillList(string sWhere, ref string sErr)//获取采购退料申请单列表
        {
            try
            {
                Cls_S_IF_POOrderBackBill_Lite oWApp = new Cls_S_IF_POOrderBackBill_Lite();
                return oWApp.DisSourceBillList(sWhere);
            }
            catch (Exception er)
            {
                sErr = sErr + "," + er.Message;
                return null;
            }
        }

        /// <summary>
        /// 保存外购退料单
        /// </summary>
        /// <param name="oMain">外购退料单实体（金蝶）</param>
        /// <param name="sHSourceType">源单类型（金蝶）</param>
        /// <param name="sErrMsg">错误提示</param>
        /// <returns></returns>
        public bool set_SavePOStockInBackBill_New(ClsKf_ICStockBillMain oMain,string sHSourceType,ref string sErrMsg)
        {
            // ShowBill fills oSys.omodel with the system parameters. The mode field read below
            // holds a value only after ShowBill returns true.
            Pub_Class.ClsXt_SystemParameter oSys = new Pub_Class.ClsXt_SystemParameter();
            //获取系统参数
            if (!oSys.ShowBill(ref sErrMsg))
            {
                // The parameter error is kept and prefixed, so the caller sees both the context
                // and ShowBill's own message.
                sErrMsg = "获取系统参数失败！ " + sErrMsg;
                return false;
            }
            else
            {
                #region 会计软件分析
                // ToUpper makes the mode match case-insensitive, so "wise", "Wise" and "WISE" all
                // take the K/3 branch.
                if (oSys.omodel.Kf_POStockInBackBill_ERPMode.ToUpper() == "WISE")//回写K/3会计软件
                {
                    // The loaded parameter model is passed on, so the K/3 save works from the same
                    // settings read above.
                    if (SavePOStockInBackBill_K3(oMain, sHSourceType, oSys.omodel, ref sErrMsg))
                    {
                        // On success the message is overwritten with a success text followed by
                        // the bill number. Any earlier text is dropped.
                        sErrMsg = "保存成功！" + oMain.HBillNo;
                        return true;
                    }
                    else
                    {
                        sErrMsg = sErrMsg;
                        return false;
                    }
                }
                else if (oSys.omodel.Kf_POStockInBackBill_ERPMode.ToUpper() == "CLOUD")//回写金蝶云·星空软件
                {
                    // Message handling is left to set_SavePOStockInBackBill_CLD, which writes its
                    // own success or failure text into sErrMsg.
                    if (set_SavePOStockInBackBill_CLD(oMain, sHSourceType, oSys.omodel, ref sErrMsg))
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
                    // Any mode other than WISE or CLOUD ends here, including an empty one. The
                    // failure prefix goes in front of whatever ShowBill left in sErrMsg.
                    sErrMsg = "保存外购退料单失败！" + sErrMsg;
                    return false;
                }

                #endregion
            }
        }


        /// <summary>
        /// 保存外购退料单
        /// </summary>
        /// <param name="oSystemParameterMain">系统参数实体</param>
        /// <param name="oMain">外购退料单实体（金蝶）</param>
        /// <param name="sHSourceType">源单类型（金蝶）</param>
        /// <param name="sErrMsg">错误提示</param>
        /// <returns></returns>
        public bool set_SavePOStockInBackBill_CLD(ClsKf_ICStockBillMain oMain, string sHSourceType, Pub_Class.ClsXt_SystemParameterMain oSystemParameterMain, ref string sErrMsg)
        {
            // Only source type "1102" is handled. The comparison is exact, so any other code,
            // null, or a padded value such as "1102 " is rejected.
            if (sHSourceType == "1102")//采购退料申请单
            {
                // Delegates with the same bill, source type and parameters. On failure, that
                // call's error text passes through unchanged.
                if (SavePOStockInBackBill_POOrder_CLD(oMain, sHSourceType, oSystemParameterMain, ref sErrMsg))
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
                // Overwrites any earlier message rather than adding to it.
                sErrMsg = "错误的源单类型";
                return false;
            }
        }
        /// <summary>
        /// Builds and posts a cloud return bill from data the database already holds for oMain.
        /// Only HInterID, HBillNo, HDate and HORGANIZATIONSNO are read from oMain itself.
        /// </summary>
        private bool SavePOStockInBackBill_CLD(Model.ClsKf_POStockInBackBillMain_CLD oMain, ref string sErrMsg)
        {
            // The helper is created before the try block. The database read and the whole API
            // exchange run inside the try, so any exception becomes a false return.
            SQLHelper.ClsCN oCN = new SQLHelper.ClsCN();
            try
            {
                // ds is assigned once from the procedure call, and a null result is caught by the
                // check that follows.
                DataSet ds;
                //1.获取采购退料单数据
                ds = oCN.RunProcReturn("exec h_p_Kf_GetPOStockInBackBill_CLD " + oMain.HInterID.ToString() + ",'" + (oMain.HBillNo ?? "").Replace("'", "''") + "'", "h_p_Kf_GetPOStockInBill_CLD");
                // Table 0 must supply at least one header row and table 1 at least one entry row.
                // A bill with no entries is refused before any API call is made.
                if (ds == null || ds.Tables[0].Rows.Count == 0||ds.Tables[1].Rows.Count==0)
                {
                    sErrMsg = "获取子表信息失败！";
                    return false;
                }

                #region 接口生成
                // Header fields come only from the first row of table 0, and every organization
                // field uses oMain.HORGANIZATIONSNO. Values without surrounding quotes, such as
                // FCDateOffsetValue, FExchangeRate and FIsIncludedTax, are inserted exactly as
                // isStrNull returns them. The procedure must therefore return text for those
                // fields that is already valid JSON. FDate uses ToShortDateString, so its format
                // follows the current culture. The string ends by opening the FPURMRBENTRY array.
                string Source = @"{""Creator"":"""",""NeedUpDateFields"":[],""NeedReturnFields"":[],""IsDeleteEntry"":""True"",""SubSystemId"":"""",""IsVerifyBaseDataField"":""false"", ""IsEntryBatchFill"":""True"",""Model"":{" +
                  @"""FID"":""" + oMain.HInterID.ToString() + @""",""FBillTypeID"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillTypeID"]) + @"""},""FBillNo"":""" + oMain.HBillNo + @""",""FDate"":""" + oMain.HDate.ToShortDateString() + @""", ""FMRTYPE"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FMRTYPE"]) + @""", ""FMRMODE"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FMRMODE"]) + @""", " +
                  @"""FMRDeptId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FMRDeptId"]) + @"""},""FStockOrgId"":{""FNumber"":""" + oMain.HORGANIZATIONSNO.ToString() + @"""},""FStockDeptId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FStockDeptId"]) + @"""},""FRequireOrgId"":{""FNumber"":""" + oMain.HORGANIZATIONSNO.ToString() + @"""}," +
                  @"""FDESCRIPTION"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FDESCRIPTION"]) + @"""},""FACCEPTORID"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FACCEPTORID"]) + @"""},""FStockerGroupId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FStockerGroupId"]) + @"""}," +
                  @"""FStockerId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FStockerId"]) + @"""}, ""FMRREASON"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FMRREASON"]) + @"""}, ""FAcceptAddress"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FAcceptAddress"]) + @"""}, " +
                  @"""FDemandOrgId"":{""FNumber"":""" + oMain.HORGANIZATIONSNO.ToString() + @"""},""FCorrespondOrgId"":{""FNumber"":""" + oMain.HORGANIZATIONSNO.ToString() + @"""},""FPurchaseOrgId"":{""FNumber"":""" + oMain.HORGANIZATIONSNO.ToString() + @"""}," +
                  @"""FPurchaseDeptId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPurchaseDeptId"]) + @"""}, ""FPurchaserGroupId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPurchaserGroupId"]) + @"""},""FPurchaserId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPurchaserId"]) + @"""},""FSupplierId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSupplierId"]) + @"""},""FSupplyId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSupplyId"]) + @"""}, ""FSupplyAddress"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSupplyAddress"]) + @""",""FSettleId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSettleId"]) + @"""},""FChargeId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FChargeId"]) + @"""}," +
                  @"""FOwnerTypeIdHead"":""BD_OwnerOrg"", ""FOwnerIdHead"":{""FNumber"":""" + oMain.HORGANIZATIONSNO.ToString() + @"""},""FScanPoint"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FScanPoint"]) + @"""}," +
                  @"""FConfirmerId"":{""FUserID"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FConfirmerId"]) + @"""},""FConfirmDate"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FConfirmDate"]) + @""",""FScanBox"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FScanBox"]) + @""",""FCDateOffsetUnit"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FCDateOffsetUnit"]) + @""", ""FCDateOffsetValue"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FCDateOffsetValue"]) + @",""FPURMRBFIN"":{""FSettleOrgId"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0][" FPURMRBFIN"]) + @"},""FAcceptorContactID"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FAcceptorContactID"]) + @",""FProviderContactID"":{""FCONTACTNUMBER"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FProviderContactID"]) + @"""}," +
                  @"""FInStockFin"":{""FSettleOrgId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSettleOrgId"]) + @"""},""FSettleTypeId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSettleTypeId"]) + @"""}, ""FPayConditionId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPayConditionId"]) + @"""}," +
                  @"""FSettleCurrId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSettleCurrId"]) + @"""},""FIsIncludedTax"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FIsIncludedTax"]) + @",""FPriceTimePoint"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPriceTimePoint"]) + @""",""FPriceListId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPriceListId"]) + @"""}," +
                  @"""FDiscountListId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FDiscountListId"]) + @"""},""FLocalCurrId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FLocalCurrId"]) + @"""},""FExchangeTypeId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FExchangeTypeId"]) + @"""},""FExchangeRate"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FExchangeRate"]) + @",""FISPRICEEXCLUDETAX"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FISPRICEEXCLUDETAX"]) + @"  }, ""FPURMRBENTRY"": [  ";
                // Collects the entry objects. It starts empty so that the first row gets no
                // leading separator.
                string sEntity = "";
                // Builds one entry object per row of table 1, in row order. Each object carries
                // the source-bill link fields read from that same row.
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    // For example, three rows produce e1 , e2 , e3 with no trailing separator. One
                    // row produces just e1.
                    if (sEntity != "")
                    {
                        sEntity += " , ";
                    }
                    // Entries are joined with " , "; an entry itself ends at its closing brace.
                    sEntity += @"{""FEntryID"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FEntryID"]) + @",""FRowType"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRowType"]) + @""",""FWWInType"":"" " + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FWWInType"]) + @""",""FMaterialId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FMaterialId"]) + @"""}, ""FMaterialDesc"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FMaterialDesc"]) + @"""}, ""FUnitID"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FUnitID"]) + @"""},""FParentMatId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FParentMatId"]) + @"""},""FRealQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRealQty"]) + @"," +
                  @"""FPriceUnitID"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FPriceUnitID"]) + @"""},""FPrice"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FPrice"]) + @", ""FTaxCombination"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FTaxCombination"]) + @"""}," +
                  @"""FLot"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FLot"]) + @"""},""FStockId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FStockId"]) + @"""},""FDisPriceQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FDisPriceQty"]) + @", ""FSRCBILLTYPEID"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSRCBILLTYPEID"]) + @""",""FRECEIVESTOCKSTATUS"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRECEIVESTOCKSTATUS"]) + @"""},""fpoorderentryid"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["fpoorderentryid"]) + @", " +
                  @"""FSRCBILLNO"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSRCBILLNO"]) + @""",""FORDERNO"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FORDERNO"]) + @""",""FPOORDERNO"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FPOORDERNO"]) + @""",  ""FStockStatusId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FStockStatusId"]) + @"""}," +
                  @"""FMtoNo"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FMtoNo"]) + @",""FGiveAway"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FGiveAway"]) + @"," +
                  @"""FNote"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FNote"]) + @",""FProduceDate"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FProduceDate"]) + @", ""FExtAuxUnitId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FExtAuxUnitId"]) + @"""},""FExtAuxUnitQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FExtAuxUnitQty"]) + @"," +
                  @"""FCheckInComing"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FCheckInComing"]) + @",""FProjectNo"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FProjectNo"]) + @",""FSampleDamageQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSampleDamageQty"]) + @",""FSampleDamageBaseQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSampleDamageBaseQty"]) + @", " +
                  @"""FIsReceiveUpdateStock"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FIsReceiveUpdateStock"]) + @",""FInvoicedJoinQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FInvoicedJoinQty"]) + @",""FPriceBaseQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FPriceBaseQty"]) + @",""FSetPriceUnitID"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSetPriceUnitID"]) + @"""},""FRemainInStockUnitId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRemainInStockUnitId"]) + @"""}, " +
                  @"""FBILLINGCLOSE"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FBILLINGCLOSE"]) + @",""FRemainInStockQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRemainInStockQty"]) + @",""FAPNotJoinQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FAPNotJoinQty"]) + @"," +
                  @"""FRemainInStockBaseQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRemainInStockBaseQty"]) + @",""FBASEUNITQTYOLD"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FBASEUNITQTYOLD"]) + @",""FREMAININSTOCKBASEQTYOLD"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FREMAININSTOCKBASEQTYOLD"]) + @",""FTaxPrice"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FTaxPrice"]) + @"," +
                  @"""FEntryTaxRate"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FEntryTaxRate"]) + @", ""FDiscountRate"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FDiscountRate"]) + @",""FCostPrice"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FCostPrice"]) + @",""FBOMId"":{""FNumber"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FBOMId"]) + @"""}," +
                  @"""FSupplierLot"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSupplierLot"]) + @",""FExpiryDate"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FExpiryDate"]) + @",""FAuxUnitQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FAuxUnitQty"]) + @",""FBASEREPLAYQTY"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FBASEREPLAYQTY"]) + @"," +
                  @"""FREPLENISHQTY"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FREPLENISHQTY"]) + @",""FKEAPAMTQTY"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FKEAPAMTQTY"]) + @",""FSTOCKID"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSTOCKID"]) + @"""," +
                  @"""FStockStatusId"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FStockStatusId"]) + @",""FREQTRACENO"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FREQTRACENO"]) + @",""FChargeProjectID"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FChargeProjectID"]) + @",""FCarryUnitId"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FCarryUnitId"]) + @"," +
                  @"""FCarryQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FCarryQty"]) + @",""FCarryBaseQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FCarryBaseQty"]) + @",""FPriceListEntry"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FPriceListEntry"]) + @"," +
                  @"""FRMMUSTQTY"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRMMUSTQTY"]) + @",""FRMREALQTY"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRMREALQTY"]) + @",""FIsStock"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FIsStock"]) + @"," +
                  @"""FBeforeDisPriceQty"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FBeforeDisPriceQty"]) + @", ""FInStockEntry_Link"": [ {  ""FInStockEntry_Link_FRuleId"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FInStockEntry_Link_FRuleId"]) + @""" ,  ""FInStockEntry_Link_FRuleId"":""" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FInStockEntry_Link_FRuleId"]) + @""" ,  ""FInStockEntry_Link_FSBillId"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FInStockEntry_Link_FSBillId"]) + @" ,  ""FInStockEntry_Link_FSId"":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FInStockEntry_Link_FSId"]) + @"  } ] }  ";
                }
                // Closes, in order, the entry array, the Model object and the outer request object
                // that Source opened.
                string Source_end = "  ]  }}";
                // The header, the joined entries and the closing text together form the complete
                // Save request body.
                string sParam = Source + sEntity + Source_end;
                #endregion
                #region 接口写入
                //第一步：根据登录信息初始化K3CloudApiClient 类，写入账号信息
                if (!Pub_Class.ClsPub.GetCLOUDLoginInfo(ref Pub_Class.ClsPub.sExeReturnInfo))
                {
                    // GetCLOUDLoginInfo writes its result into the shared static sExeReturnInfo,
                    // which becomes the error text here.
                    sErrMsg = Pub_Class.ClsPub.sExeReturnInfo;
                    return false;
                }

                // The URL, account, user name and password are read from ClsPub's static fields
                // after the login-info call has succeeded.
                Kingdee.BOS.WebApi.Client.ApiClient client = new Kingdee.BOS.WebApi.Client.ApiClient(Pub_Class.ClsPub.sCLOUDUrl);
                string sCLOUDAcc = Pub_Class.ClsPub.sCLOUDAcc;// 账套ID（用户中心获取）
                // A false login skips every API call and falls through to the login-failure
                // message.
                bool isLogin = client.Login(sCLOUDAcc, Pub_Class.ClsPub.sCLOUDUseName, Pub_Class.ClsPub.sCLOUDPsd, 2052);
                if (isLogin)
                {
                    //第二步：接口数据保存和提交 
                    #region 保存数据
                    string result = client.Execute<string>("Kingdee.BOS.WebApi.ServicesStub.DynamicFormService.Save", new object[] { "PUR_MRB", sParam });
                    // The reply is checked by text search. On failure, the full reply is added to
                    // the message so the caller sees the service's own explanation.
                    if (result.Contains("\"IsSuccess\":false"))
                    {
                        sErrMsg = "生成采购退料单失败！" + result;
                        return false;
                    }
                    #endregion
                    #region 提交数据
                    // Submit and audit both identify the bill by HBillNo. The number sent in the
                    // save payload must therefore match the one the cloud side stored.
                    string sSubmit = "{\"CreateOrgId\":0,\"Numbers\":[\"" + oMain.HBillNo + "\"]}";
                    string Present_Result = client.Execute<string>("Kingdee.BOS.WebApi.ServicesStub.DynamicFormService.Submit", new object[] { "PUR_MRB", sSubmit });
                    #endregion
                    #region 执行审核
                    string sAudit = "{\"CreateOrgId\":0,\"Numbers\":[\"" + oMain.HBillNo + "\"]}";
                    // This reply is not checked on its own, just like the submit reply above.
                    string Audie_Result = client.Execute<string>("Kingdee.BOS.WebApi.ServicesStub.DynamicFormService.Audit", new object[] { "PUR_MRB", sAudit });
                    #endregion
                    #region 状态分析
                    //1.分析保存状态
                    string sStatus = result.ToString() + "," + Present_Result.ToString() + "," + Audie_Result.ToString();
                    // Submit and audit run only after a successful save; success is judged
                    // afterwards by searching all three replies for a false IsSuccess flag; a
                    // reply without that exact text counts as success.
                    if (sStatus.Contains("\"IsSuccess\":false"))
                    {
                        // The message carries all three replies, so the caller can see which step
                        // reported failure.
                        sErrMsg = "生成采购退料单失败！" + sStatus;
                        return false;
                    }
                    #endregion
                    return true;
                }
                else
                {
                    // This message carries no detail from the client about why the login was
                    // refused.
                    sErrMsg = "生成采购退料失败！登录失败！";
                    return false;
                }
                #endregion
            }
            catch (Exception er)
            {
                // Any exception lands here with its message added, including one raised when a row
                // field is read by a column name that the procedure's result tables do not
                // contain.
                sErrMsg = "生成采购退料失败！" + er.Message;
                return false;
            }
        }
    }
}
