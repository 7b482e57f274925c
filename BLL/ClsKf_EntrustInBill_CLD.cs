/*
 * Sends an outsourced receipt to K3 Cloud as an STK_InStock bill. The request JSON is built by
 * hand from the header and entry tables that h_p_Kf_GetEntrustInBill_CLD returns. The code then
 * logs in through the Kingdee WebApi client and calls Save, Submit and Audit, in that order.
 * Submit and Audit find the bill by oMain.HBillNo, not by the FBillNo the procedure returns. Every
 * failure, including a caught exception, ends with false and a message in sErrMsg.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kingdee.BOS.WebApi.Client;

namespace BLL
{
    public partial class ClsKf_EntrustInBill
    {
        #region 保存委外加工入库单 WEBAPI CLOUD
        /// <summary>
        /// 存储过程 h_p_Kf_GetEntrustInBill_CLD 给出表头（Tables[0]：FBillTypeID、FBillNo、FDate、FSupplierId）和分录
        /// （Tables[1]：FMaterialId、FUnitID、FRealQty、FStockId、FSRCBILLTYPEID、FSRCBILLNO 和源单关联 FInStockEntry_Link_FRuleId、
        /// FInStockEntry_Link_FSBillId、FInStockEntry_Link_FSId），组成金蝶云入库单 STK_InStock 后保存、提交、审核。
        /// 不带引号写入的字段（FRealQty、FInStockEntry_Link_FSBillId、FInStockEntry_Link_FSId）由存储过程给出 JSON 值。库存组织取 oMain.HORGANIZATIONSNO
        /// </summary>
        private bool SaveEntrustInBill_CLD(Model.ClsKf_EntrustInBillMain oMain, Pub_Class.ClsXt_SystemParameterMain oSystemParameterMain, ref string sErrMsg)
        {
            SQLHelper.ClsCN oCN = new SQLHelper.ClsCN();
            try
            {
                SqlParameter[] oParams = {
                    SQLHelper.MySqlParameter.CreateSqlParamter("@HInterID", SqlDbType.BigInt, oMain.HInterID),
                    SQLHelper.MySqlParameter.CreateSqlParamter("@HBillNo", SqlDbType.NVarChar, oMain.HBillNo ?? "") };
                DataSet ds = oCN.RunProcReturn("exec h_p_Kf_GetEntrustInBill_CLD @HInterID,@HBillNo", oParams, "h_p_Kf_GetEntrustInBill_CLD");
                // Both tables need rows, so a header with no entries is rejected before any Cloud
                // call is made.
                if (ds == null || ds.Tables[0].Rows.Count == 0 || ds.Tables[1].Rows.Count == 0)
                {
                    sErrMsg = "获取子表信息失败！";
                    return false;
                }

                #region 接口生成
                // FStockOrgId is the only header value taken from oMain rather than from the
                // procedure. Quoted text values are inserted exactly as the procedure returns
                // them.
                string sMain = "{\"Creator\":\"\",\"NeedUpDateFields\":[],\"NeedReturnFields\":[],\"IsDeleteEntry\":\"True\",\"SubSystemId\":\"\",\"IsVerifyBaseDataField\":\"false\",\"IsEntryBatchFill\":\"True\",\"Model\":{" +
                    "\"FID\":0,\"FBillTypeID\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FBillTypeID"]) + "\"},\"FBillNo\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FBillNo"]) + "\",\"FDate\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FDate"]) + "\"," +
                    "\"FStockOrgId\":{\"FNumber\":\"" + oMain.HORGANIZATIONSNO.ToString() + "\"},\"FSupplierId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["FSupplierId"]) + "\"},\"FInStockEntry\":[";
                string sDetail = "";
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    // A comma goes before every entry except the first, so two rows give {…},{…}
                    // inside the FInStockEntry array.
                    if (sDetail != "")
                    {
                        sDetail = sDetail + ",";
                    }
                    // Each entry carries one FInStockEntry_Link element that points back to its
                    // source row. FRealQty and the two link ids are written without quotes, so the
                    // procedure must return them as valid JSON numbers.
                    sDetail = sDetail + "{\"FMaterialId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FMaterialId"]) + "\"},\"FUnitID\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FUnitID"]) + "\"}," +
                        "\"FRealQty\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FRealQty"]) + ",\"FStockId\":{\"FNumber\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FStockId"]) + "\"}," +
                        "\"FSRCBILLTYPEID\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSRCBILLTYPEID"]) + "\",\"FSRCBILLNO\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FSRCBILLNO"]) + "\"," +
                        "\"FInStockEntry_Link\":[{\"FInStockEntry_Link_FRuleId\":\"" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FInStockEntry_Link_FRuleId"]) + "\",\"FInStockEntry_Link_FSBillId\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FInStockEntry_Link_FSBillId"]) + ",\"FInStockEntry_Link_FSId\":" + Pub_Class.ClsPub.isStrNull(ds.Tables[1].Rows[i]["FInStockEntry_Link_FSId"]) + "}]}";
                }
                // The closing text ends the entry array, the Model object and the outer request
                // object.
                string sParam = sMain + sDetail + "]}}";
                #endregion

                #region 接口写入
                // Loads the Cloud URL, account, user and password into ClsPub's static fields. On
                // failure, the message that GetCLOUDLoginInfo left in ClsPub.sExeReturnInfo is
                // returned.
                if (Pub_Class.ClsPub.GetCLOUDLoginInfo(ref Pub_Class.ClsPub.sExeReturnInfo) == false)
                {
                    sErrMsg = Pub_Class.ClsPub.sExeReturnInfo;
                    return false;
                }
                ApiClient client = new ApiClient(Pub_Class.ClsPub.sCLOUDUrl);
                // A new client is created and logged in for every bill. No session is kept between
                // calls.
                if (!client.Login(Pub_Class.ClsPub.sCLOUDAcc, Pub_Class.ClsPub.sCLOUDUseName, Pub_Class.ClsPub.sCLOUDPsd, 2052))
                {
                    sErrMsg = "生成委外入库单失败！登录失败！";
                    return false;
                }
                // Submit and Audit share this payload, which names the single bill by number with
                // CreateOrgId 0.
                string sNumbers = "{\"CreateOrgId\":0,\"Numbers\":[\"" + oMain.HBillNo + "\"]}";
                string returnValue = client.Execute<string>("Kingdee.BOS.WebApi.ServicesStub.DynamicFormService.Save", new object[] { "STK_InStock", sParam });
                // Save's response is checked on its own, so Submit and Audit are only attempted on
                // a bill that saved.
                if (returnValue.Contains("\"IsSuccess\":false"))
                {
                    sErrMsg = "生成委外入库单失败！" + returnValue;
                    return false;
                }
                // Audit is called whatever Submit returned. Both responses are judged together in
                // the next check.
                string returnValue2 = client.Execute<string>("Kingdee.BOS.WebApi.ServicesStub.DynamicFormService.Submit", new object[] { "STK_InStock", sNumbers });
                string returnValue3 = client.Execute<string>("Kingdee.BOS.WebApi.ServicesStub.DynamicFormService.Audit", new object[] { "STK_InStock", sNumbers });
                string sAll = returnValue + "," + returnValue2 + "," + returnValue3;
                // The three responses are joined and searched as one text, so a failure in Submit
                // or Audit puts all three responses into sErrMsg.
                if (sAll.Contains("\"IsSuccess\":false"))
                {
                    sErrMsg = "生成委外入库单失败！" + sAll;
                    return false;
                }
                return true;
                #endregion
            }
            catch (Exception ex)
            {
                // Exceptions also land here, for example when the procedure returns fewer than two
                // tables and Tables[1] cannot be read.
                sErrMsg = "生成委外入库单失败！" + ex.Message;
                return false;
            }
        }

        #endregion
    }
}
