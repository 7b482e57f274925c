/*
 * Outsourcing material-return bills are handled in two ways here: the source-bill lists are
 * fetched through DAL classes, and bills are saved either through a K3 save routine or through a
 * cloud WebApi call. The K3 entry point reads the system parameters and picks a save routine by
 * the configured ERP mode string. The cloud path runs a stored procedure that returns a header
 * table and an entry table, builds the request JSON by string concatenation, logs in with
 * connection settings held in static ClsPub fields, then calls Save, Submit and Audit in turn.
 * Every method reports through a bool or null result plus a ref message string; none of them
 * throws to the caller.
 */
using System;
using System.Linq;
using System.Data;
using Kingdee.BOS.WebApi.Client;
namespace BLL
{
    /// <summary>
    /// 生成委外退料单
    /// </summary>
    public partial class ClsKf_EntrustOutBackBill
    {
        /// <summary>
        /// 获取所有可转换的委外出库单列表
        /// </summary>
        /// <param name="sWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetKf_EntrustOutBillList(string sWhere, ref string sErr)
        {
            // Any exception, including one from the DAL constructor, becomes a null return, so
            // callers must test for null before reading tables.
            try
            {
                // A new DAL object is made on each call, so no state is kept between list
                // requests.
                DAL.Cls_S_IF_EntrustOutBill_Lite obll = new DAL.Cls_S_IF_EntrustOutBill_Lite();
                // The filter text is passed to the DAL unchanged, and its data set is returned as
                // is.
                return obll.DisSourceBillList(sWhere);
            }
            catch (Exception ex)
            {
                // The message is appended after a comma, so an sErr of "A" and an exception
                // message "B" give "A,B". A null or empty sErr gives ",B", because C# treats a
                // null string as empty when concatenating.
                sErr = sErr + "," + ex.Message;
                return null;

            }
        }

        /// <summary>
        /// 获取所有可转换的委外Bom用料反冲领料单列表
        /// </summary>
        /// <param name="sWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetWW_WWPPBomBackList(string sWhere, ref string sErr)
        {
            // Same pattern as the outbound-bill list: exceptions are caught, the message is
            // appended to sErr, and null is returned.
            try
            {
                // The BOM backflush list comes from its own DAL class, but the call shape is the
                // same as for the outbound bills.
                DAL.Cls_S_IF_WWPPBomBackBill_Lite obll = new DAL.Cls_S_IF_WWPPBomBackBill_Lite();
                return obll.DisSourceBillList(sWhere);
            }
            catch (Exception ex)
            {
                sErr = sErr + "," + ex.Message;
                return null;

            }
        }

        /// <summary>
        /// 生成委外退料单
        /// </summary>
        /// <param name="oMain"></param>
        /// <param name="sHSourceType">传入源单类型 如果为空 则根据返回单据分录上的源单类型动态拆单生成</param>
        /// <param name="sErrMsg"></param>
        /// <returns></returns>
        public bool set_SaveEntrustOutBackBill_New(Model.ClsKf_ICStockBillMain oMain, string sHSourceType, ref string sErrMsg)
        {
            // System parameters are loaded fresh on every save, so a changed ERP mode takes effect
            // on the next call without a restart.
            Pub_Class.ClsXt_SystemParameter oSys = new Pub_Class.ClsXt_SystemParameter();
            // ShowBill must succeed before omodel is read. On failure its message is kept after
            // the prefix, and the method returns before any mode is checked.
            if (oSys.ShowBill(ref  sErrMsg) == false) { sErrMsg = "获取系统参数失败！ " + sErrMsg; return false; }
            // ToUpper makes the mode match case-insensitive, so "wise", "Wise" and "WISE" all
            // choose the K3 routine.
            if (oSys.omodel.Kf_EntrustOutBackBill_ERPMode.ToUpper() == "WISE")//金蝶K3系统
            {
                // The loaded parameter model is passed along, so the K3 routine works from the
                // same settings read here.
                if (SaveEntrustOutBackBill_K3(oMain, sHSourceType, oSys.omodel, ref sErrMsg) == true)
                {
                    // On success the message is replaced by the success text plus the bill number,
                    // so callers read sErrMsg on both outcomes. For example, HBillNo "WT0001"
                    // gives "保存成功！WT0001".
                    sErrMsg = "保存成功！" + oMain.HBillNo;
                    return true;
                }
                else
                {
                    sErrMsg = sErrMsg;
                    // A failed K3 save returns here, so its message reaches the caller without the
                    // failure prefix added below.
                    return false;
                }
            }
            else if (oSys.omodel.Kf_EntrustOutBackBill_ERPMode.ToUpper() == "CLOUD")//金蝶云
            {

            }
            else if (oSys.omodel.Kf_EntrustOutBackBill_ERPMode.ToUpper() == "EAS")//金蝶EAS
            {

            }
            else if (oSys.omodel.Kf_EntrustOutBackBill_ERPMode.ToUpper() == "SYBASE")//用友统一
            {

            }
            // Every mode other than WISE, including an unrecognized value, reaches this line. The
            // failure text is placed in front of whatever sErrMsg already holds, which may be
            // empty.
            sErrMsg = "保存委外退料单失败！" + sErrMsg;
            return false;
        }

        /// <summary>
        /// 新增委外退料单 (CLOUD)
        /// </summary>
        /// <param name="oMain"></param>
        /// <param name="sHSourceType">源单类型</param>
        /// <param name="sErrMsg"></param>
        /// <returns></returns>
        public bool set_SaveEntrustInBackBill_CLD(Model.ClsKf_EntrustInBackBillMain_CLD oMain, string sHSourceType, ref string sErrMsg)
        {
            // The cloud save gets only the bill model; its bool decides which message form the
            // caller sees.
            if (SaveEntrustInBackBill_CLD(oMain, ref  sErrMsg) == true)
            {
                // Same success message pattern as the K3 entry point: the success text followed by
                // HBillNo.
                sErrMsg = "保存成功！" + oMain.HBillNo;
                return true;
            }
            else
            {
                sErrMsg = sErrMsg;
                return false;
            }



        }

        /// <summary>
        /// 保存材料退料单 WEBAPI CLOUD
        /// </summary>
        /// <param name="oMain"></param>
        /// <param name="sErrMsg"></param>
        /// <returns></returns>
        private bool SaveEntrustInBackBill_CLD(Model.ClsKf_EntrustInBackBillMain_CLD oMain, ref string sErrMsg)
        {
            // A new connection helper is made per save; nothing is shared with the list methods.
            SQLHelper.ClsCN oCN = new SQLHelper.ClsCN();
            try
            {
                // HInterID goes in as a bare number and HBillNo as a quoted literal. Single quotes
                // are doubled, so a number O'K becomes 'O''K', and a null number becomes ''.
                DataSet ds = oCN.RunProcReturn("exec h_p_Kf_GetEntrustInBackBill_CLD " +oMain.HInterID.ToString() + ",'"+ (oMain.HBillNo ?? "").Replace("'", "''")+"'", "h_p_Kf_GetEntrustInBackBill_CLD");
                // Both a header row (table 0) and at least one entry row (table 1) are required.
                // Only the first header row is used later. A data set with fewer than two tables
                // throws here and is reported by the catch at the end.
                if (ds == null || ds.Tables[0].Rows.Count == 0 || ds.Tables[1].Rows.Count == 0)
                {
                    sErrMsg = "获取子表信息失败！";
                    return false;
                }
                // Quoted values are sent as JSON strings, while fields such as FCDateOffsetValue,
                // FIsIncludedTax and FExchangeRate are inserted bare. The procedure must therefore
                // return valid JSON literals for those columns. Every organization field takes
                // oMain.HORGANIZATIONSNO, not a procedure column. FConfirmerId is keyed by
                // FUserID, where most references use FNumber. The string ends by opening the
                // FPURMRBENTRY array.
                string sMain = "{\"Creator\":\"\",\"NeedUpDateFields\":[],\"NeedReturnFields\":[],\"IsDeleteEntry\":\"True\",\"SubSystemId\":\"\",\"IsVerifyBaseDataField\":\"false\", \"IsEntryBatchFill\":\"True\",\"Model\":{\"FID\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FID"]) + "\",\"FBillTypeID\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FBillTypeID"]) + "\"},\"FBillNo\":\"" +Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FBillNo"]) + "\",\"FDate\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FDate"]) + "\", \"FMRTYPE\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FMRTYPE"]) + "\", \"FMRMODE\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FMRMODE"]) + "\", \"FMRDeptId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FMRDeptId"]) + "\"},\"FStockOrgId\":{\"FNumber\":\"" + oMain.HORGANIZATIONSNO.ToString() + "\"},\"FStockDeptId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FStockDeptId"]) + "\"},\"FRequireOrgId\":{\"FNumber\":\"" + oMain.HORGANIZATIONSNO.ToString() + "\"},\"FDESCRIPTION\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FDESCRIPTION"]) + "\"},\"FACCEPTORID\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FACCEPTORID"]) + "\"},\"FStockerGroupId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FStockerGroupId"]) + "\"},\"FStockerId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FStockerId"]) + "\"}, \"FMRREASON\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FMRREASON"]) + "\"}, \"FAcceptAddress\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FAcceptAddress"]) + "\"}, \"FDemandOrgId\":{\"FNumber\":\"" + oMain.HORGANIZATIONSNO.ToString() + "\"},\"FCorrespondOrgId\":{\"FNumber\":\"" + oMain.HORGANIZATIONSNO.ToString() + "\"},\"FPurchaseOrgId\":{\"FNumber\":\"" + oMain.HORGANIZATIONSNO.ToString() + "\"},\"FPurchaseDeptId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPurchaseDeptId"]) + "\"}, \"FPurchaserGroupId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPurchaserGroupId"]) + "\"},\"FPurchaserId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPurchaserId"]) + "\"},\"FSupplierId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSupplierId"]) + "\"},\"FSupplyId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSupplyId"]) + "\"}, \"FSupplyAddress\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSupplyAddress"]) + "\",\"FSettleId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSettleId"]) + "\"},\"FChargeId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FChargeId"]) + "\"},\"FOwnerTypeIdHead\":\"BD_OwnerOrg\", \"FOwnerIdHead\":{\"FNumber\":\"" + oMain.HORGANIZATIONSNO.ToString() + "\"},\"FScanPoint\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FScanPoint"]) + "\"},\"FConfirmerId\":{\"FUserID\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FConfirmerId"]) + "\"},\"FConfirmDate\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FConfirmDate"]) + "\",\"FScanBox\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FScanBox"]) + "\",\"FCDateOffsetUnit\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FCDateOffsetUnit"]) + "\", \"FCDateOffsetValue\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FCDateOffsetValue"]) + ",\"FPURMRBFIN FSettleOrgId\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPURMRBFIN FSettleOrgId"])+ ",\"FAcceptorContactID\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FAcceptorContactID"]) + ",\"FProviderContactID\":{\"FCONTACTNUMBER\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FProviderContactID"])+"\"},\"FInStockFin\":{\"FSettleOrgId\":{\"FNumber\":\""+ Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSettleOrgId"]) + "\"},\"FSettleTypeId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSettleTypeId"]) + "\"}, \"FPayConditionId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPayConditionId"]) + "\"},\"FSettleCurrId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSettleCurrId"]) + "\"},\"FIsIncludedTax\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FIsIncludedTax"]) + ",\"FPriceTimePoint\":\"" +Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPriceTimePoint"]) + "\",\"FPriceListId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPriceListId"]) + "\"},\"FDiscountListId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FDiscountListId"]) + "\"},\"FLocalCurrId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FLocalCurrId"]) + "\"},\"FExchangeTypeId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FExchangeTypeId"]) + "\"},\"FExchangeRate\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FExchangeRate"]) + ",\"FISPRICEEXCLUDETAX\":"+ Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FISPRICEEXCLUDETAX"])+"  }, \"FPURMRBENTRY\": [  ";
                string sDetail = "";
                // Each row of table 1 becomes one entry object, in row order. The check at the top
                // guarantees at least one, so the array is never empty.
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    //FRowType 1原生产 2需替代 3可替代 
                    //FWWInType 1直接材料 2配套材料 3配套工具
                    if (sDetail != "")
                    {
                        sDetail = sDetail + " , ";
                    }
                    // The separator step adds " , " before every entry after the first; an entry
                    // itself ends at its closing brace. Unquoted fields
                    // such as FMtoNo, FProduceDate and FExpiryDate depend on the procedure
                    // returning ready-made JSON values.
                    sDetail = sDetail + "{\"FEntryID\":" +Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FEntryID"]) + ",\"FRowType\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRowType"]) + "\",\"FWWInType\":\" " + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FWWInType"]) + "\",\"FMaterialId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FMaterialId"]) + "\"}, \"FMaterialDesc\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FMaterialDesc"]) + "\"}, \"FUnitID\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FUnitID"]) + "\"},\"FParentMatId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FParentMatId"]) + "\"},\"FRealQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRealQty"]) + ",\"FPriceUnitID\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FPriceUnitID"]) + "\"},\"FPrice\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FPrice"]) + ", \"FTaxCombination\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FTaxCombination"]) + "\"},\"FLot\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FLot"]) + "\"},\"FStockId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FStockId"]) + "\"},\"FDisPriceQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FDisPriceQty"]) + ", \"FSRCBILLTYPEID\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSRCBILLTYPEID"]) + "\",\"FRECEIVESTOCKSTATUS\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRECEIVESTOCKSTATUS"]) + "\"},\"fpoorderentryid\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["fpoorderentryid"]) + ", \"FSRCBILLNO\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSRCBILLNO"]) + "\",\"FORDERNO\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FORDERNO"]) + "\",\"FPOORDERNO\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FPOORDERNO"]) + "\",  \"FStockStatusId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FStockStatusId"]) + "\"},\"FMtoNo\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FMtoNo"]) + ",\"FGiveAway\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FEntryID"]) + ",\"FNote\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FGiveAway"]) + ",\"FProduceDate\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FProduceDate"]) + ", \"FExtAuxUnitId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FExtAuxUnitId"]) + "\"},\"FExtAuxUnitQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FExtAuxUnitQty"]) + ",\"FCheckInComing\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FCheckInComing"]) + ",\"FProjectNo\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FProjectNo"]) + ",\"FSampleDamageQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSampleDamageQty"]) + ",\"FSampleDamageBaseQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSampleDamageBaseQty"]) + ", \"FIsReceiveUpdateStock\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FIsReceiveUpdateStock"]) + ",\"FInvoicedJoinQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FInvoicedJoinQty"]) + ",\"FPriceBaseQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSetPriceUnitID"]) + ",\"FSetPriceUnitID\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSetPriceUnitID"]) + "\"},\"FRemainInStockUnitId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRemainInStockUnitId"]) + "\"}, \"FBILLINGCLOSE\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FBILLINGCLOSE"]) + ",\"FRemainInStockQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRemainInStockQty"]) + ",\"FAPNotJoinQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FAPNotJoinQty"]) + ",\"FRemainInStockBaseQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRemainInStockBaseQty"]) + ",\"FBASEUNITQTYOLD\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FBASEUNITQTYOLD"]) + ",\"FREMAININSTOCKBASEQTYOLD\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FREMAININSTOCKBASEQTYOLD"]) + ",\"FTaxPrice\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FTaxPrice"]) + ",\"FEntryTaxRate\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FEntryTaxRate"]) + ", \"FDiscountRate\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FDiscountRate"]) + ",\"FCostPrice\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FCostPrice"]) + ",\"FBOMId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FBOMId"]) + "\"},\"FSupplierLot\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSupplierLot"]) + ",\"FExpiryDate\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FExpiryDate"]) + ",\"FAuxUnitQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FAuxUnitQty"]) + ",\"FBASEREPLAYQTY\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FBASEREPLAYQTY"]) + ",\"FREPLENISHQTY\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FREPLENISHQTY"]) + ",\"FKEAPAMTQTY\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FKEAPAMTQTY"]) + ",\"FSTOCKID\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSTOCKID"]) + "\",\"FStockStatusId\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FStockStatusId"]) + ",\"FREQTRACENO\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FREQTRACENO"]) + ",\"FChargeProjectID\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FChargeProjectID"]) + ",\"FCarryUnitId\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FCarryUnitId"]) + ",\"FCarryQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FCarryQty"]) + ",\"FCarryBaseQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FCarryBaseQty"]) + ",\"FPriceListEntry\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FPriceListEntry"]) + ",\"FRMMUSTQTY\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRMMUSTQTY"]) + ",\"FRMREALQTY\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRMREALQTY"]) + ",\"FIsStock\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FIsStock"]) + ",\"FBeforeDisPriceQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FBeforeDisPriceQty"]) + ", \"FInStockEntry_Link\": [ {  \"FInStockEntry_Link_FRuleId\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FInStockEntry_Link_FRuleId"]) + "\" ,  \"FInStockEntry_Link_FRuleId\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FInStockEntry_Link_FRuleId"]) + "\" ,  \"FInStockEntry_Link_FSBillId\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FInStockEntry_Link_FSBillId"]) + " ,  \"FInStockEntry_Link_FSId\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FInStockEntry_Link_FSId"]) + "  } ] }  ";
                }
                // This closes the entry array, the Model object and the outer request object. With
                // two rows the result is sMain + "{…} , {…}" + "  ]  }}".
                string sEnd = "  ]  }}";

                string sParam = sMain + sDetail + sEnd;
                // GetCLOUDLoginInfo fills the static URL, account, user name and password fields
                // read just below, so it must run first. Its message is written into the shared
                // static sExeReturnInfo and copied from there.
                if (Pub_Class.ClsPub.GetCLOUDLoginInfo(ref Pub_Class.ClsPub.sExeReturnInfo) == false)
                {
                    sErrMsg = Pub_Class.ClsPub.sExeReturnInfo;
                    return false;
                }
                // A new client is made per save, so the login below is repeated on every call.
                ApiClient client = new ApiClient(Pub_Class.ClsPub.sCLOUDUrl);
                string id = Pub_Class.ClsPub.sCLOUDAcc;
                bool isLogin = client.Login(id, Pub_Class.ClsPub.sCLOUDUseName, Pub_Class.ClsPub.sCLOUDPsd, 2052);
                if (isLogin == true)
                {
                    // Save, Submit and Audit run one after another. A failed Save stops there;
                    // the Submit and Audit results are checked after both have returned.
                    string returnValue = client.Execute<string>("Kingdee.BOS.WebApi.ServicesStub.DynamicFormService.Save", new object[] { "SUB_RETURNMTRL", sParam});
                    // Success is judged by a substring test on the raw response. Any reply that
                    // lacks the exact text "IsSuccess":false, including one with different
                    // spacing, is treated as saved.
                    if (returnValue.Contains("\"IsSuccess\":false"))
                    {
                        sErrMsg = "生成采购退料单失败！" + returnValue;
                        return false;
                    }
                    // Submit and Audit find the bill by oMain.HBillNo, not by a number read from
                    // the Save response. The saved bill therefore has to carry that same number
                    // for these calls to act on it. Example: HBillNo "WT0001" gives
                    // {"CreateOrgId":0,"Numbers":["WT0001"]}.
                    string sSubmitParam = "{\"CreateOrgId\":0,\"Numbers\":[\"" + oMain.HBillNo + "\"]}";
                    string returnValue2 = client.Execute<string>("Kingdee.BOS.WebApi.ServicesStub.DynamicFormService.Submit", new object[] { "SUB_RETURNMTRL", sSubmitParam });
                    string sAuditParam = "{\"CreateOrgId\":0,\"Numbers\":[\"" + oMain.HBillNo + "\"]}";
                    string returnValue3 = client.Execute<string>("Kingdee.BOS.WebApi.ServicesStub.DynamicFormService.Audit", new object[] { "SUB_RETURNMTRL", sAuditParam });
                    // The three responses are joined with commas so that one substring test covers
                    // all of them. The failure message then shows each reply, including the Save
                    // reply that already passed.
                    string sAll = returnValue.ToString() + ","+ returnValue2.ToString() + ","+ returnValue3.ToString();
                    // If Save passes but Submit fails, Audit has still been called. The message
                    // then holds all three replies, and the saved bill stays in the cloud system
                    // even though false is returned.
                    if (sAll.Contains("\"IsSuccess\":false") == true)
                    {
                        sErrMsg = "生成采购退料单失败！" + sAll;
                        return false;
                    }
                    // True is returned only when Save, Submit and Audit all returned replies
                    // without the failure marker.
                    return true;
                }
                else
                {
                    // A false login result arrives without an exception, so it gets its own
                    // message and no Save is attempted.
                    sErrMsg = "生成采购入退料失败！登录失败！";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the procedure call, from reading data set columns, from
                // GetCLOUDLoginInfo, from the login or from any of the three API calls all end
                // here. The exception text is appended to the fixed prefix.
                sErrMsg = "生成采购入退料失败！" + ex.Message;
                return false;
            }
        }

    }
}
