/*
 * Stages scanned barcodes for stock-in and stock-out bills as rows of the
 * KF_PonderationBillMain_Temp table. Most methods create a DAL controller or view object for each
 * call, forward to it, and turn its answer or exception into a bool or DataSet plus an sErrMsg
 * text. Others build SQL or stored-procedure calls directly through ClsSqlHelper, putting text
 * values through SqlStr. The get_CheckTypeByBarCode entry points read system parameters and
 * classify a scan by its first three characters as a base-data, source-bill or item barcode. Item
 * barcodes go to a save method that resolves source line, warehouse, stock place and quantity,
 * builds a temp-row model, and in most paths stores it through
 * set_SavePonderationBillMain_Temp_Select_Qty. The class has no fields, so calls share only
 * database rows and the static Pub_Class members they use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DAL;
using Model;

namespace BLL
{
    /// <summary>
    /// Holds no fields: every method builds its own SQL helper, DAL controller, view and
    /// system-parameter objects, so one call depends on another only through the temp rows it has
    /// already written.
    /// </summary>
    public class ClsKF_PonderationBillMain_Temp
    {
        //转义SQL字符串中的单引号
        private static string SqlStr(string sValue)
        {
            // Doubles each single quote so the value can sit inside a '...' literal in the SQL
            // text built below; O'Neil becomes O''Neil. A null value turns into an empty string,
            // so a null bill type or barcode is compared as '' and does not throw here.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region " 装配件料品条码扫描对出入库表头临时表的操作 "

        //根据HInterID、HSourceInterID,删除条码出入库临时表中记录
        public bool set_DelPonderationBillMain_Temp_SourceInterID(long HInterID, long HSourceInterID, string sHBillType, ref string sErrMsg)
        {
            // Deletes every temp row that matches bill id, bill type and source id in one
            // statement. The result only tells whether RunProc threw, so a statement that matched
            // no rows still returns true.
            Pub_Class.ClsSqlHelper ClsSql = new SQLHelper.ClsCN();

            try
            {
                // The two ids are longs and are concatenated as plain digits; only the bill type
                // is quoted. RunProc writes its execution text into the static
                // Pub_Class.ClsPub.sExeReturnInfo, which is shared by every caller that uses this
                // form of the call.
                ClsSql.RunProc("Delete from KF_PonderationBillMain_Temp where HInterID=" + HInterID.ToString() +
                    " and HBillType='" + SqlStr(sHBillType) + "' and HSourceInterID=" + HSourceInterID + "", ref  Pub_Class.ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception ex)
            {
                // This method replaces sErrMsg on failure, while most methods further down keep
                // the incoming text and append the exception after a comma.
                sErrMsg = "删除失败！" + ex.Message;
                return false;
            }
        }

        #region "复制Temp记录，并修改数量，用于条码分装"
        /// <summary>
        /// Copies a scanned barcode into the temp table with a quantity chosen by the caller, for
        /// splitting one barcode into portions. Pallet barcodes go through IsBarCode_Pack and
        /// AddNew_More, so sQty plays no part for them. 唯一条码 barcodes must pass IsBarCode first.
        /// Any other type is inserted through AddNew_sQty with no repeat check, so it can be added
        /// to the same bill more than once.
        /// </summary>
        public bool set_SavePonderationBillMain_Temp_Qty(Model.ClsKF_PonderationBillMain_Temp oMain, double sQty, ref string sErrMsg)
        {
            ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
            ClsGy_BarCodeBill_View Bill_BarCode = new ClsGy_BarCodeBill_View();
            // The AddNew calls below take no row argument, so the row reaches the controller
            // through ctl.oModel. That makes this assignment a precondition of every insert in the
            // method.
            ctl.oModel = oMain;
            if (Bill_BarCode.GetInfoByNumber_View(oMain.HBarCode))//校验条码是否存在，不存在则终止运行，以免报错
            {
                // The barcode type comes from the record loaded by GetInfoByNumber_View and is
                // compared with fixed text. A type spelled any other way is treated as an ordinary
                // non-pallet barcode.
                if (Bill_BarCode.omodel_View.HBarCodeType == "托盘条码")
                {
                    // For pallets the repeat check uses the barcode, bill id and bill type. A
                    // false result is reported as a repeated scan and nothing is inserted.
                    if (!ctl.IsBarCode_Pack(oMain.HBarCode, oMain.HInterID, oMain.HBillType))
                    {
                        sErrMsg = "存在相同条码，请勿重复扫描！";
                        return false;
                    }
                    else
                    {
                        if (ctl.AddNew_More(ref sErrMsg))
                            return true;
                        else
                            return false;
                    }

                }
                else
                {
                    if (Bill_BarCode.omodel_View.HBarCodeType == "唯一条码")
                    {
                        // The repeat check for unique barcodes also passes HErpClsID, so the
                        // controller can tell rows apart by that value as well as by barcode, bill
                        // id and bill type.
                        if (!ctl.IsBarCode(oMain.HBarCode, oMain.HInterID, oMain.HErpClsID, oMain.HBillType))
                        {
                            sErrMsg = "存在相同条码，请勿重复扫描！";
                            return false;
                        }
                    }
                    // This is the only insert in the class that receives the caller's sQty next to
                    // the model. A false result returns whatever message AddNew_sQty put into
                    // sErrMsg.
                    if (ctl.AddNew_sQty(sQty, ref sErrMsg))
                        return true;
                    else
                        return false;
                }
            }
            else
            {
                // Nothing is written when the barcode number is not found. The method returns at
                // once with a fixed message.
                sErrMsg = "无效条码";
                return false;
            }
        }
        #endregion

        //获取当前仓库下存货的库存数量
        public DataSet Get_ICInventoryByBarCodeList(string sBarCode, long HWHID, long HSPID, string sWhere)
        {
            ClsKF_PonderationBillMain_Temp_View ctl_KF_PonderationBillMain_Temp = new ClsKF_PonderationBillMain_Temp_View();
            // A thin pass-through. Exceptions from the view are not caught and reach the caller.
            return ctl_KF_PonderationBillMain_Temp.Get_ICInventoryByBarCodeList(sBarCode, HWHID, HSPID, sWhere);
        }

        #region "根据表头Id，更新装配件料品条码临时表的相关上级单据内码"

        //根据表头Id，更新装配件料品条码临时表的相关上级单据内码
        public bool set_UpDatePonderationBillMain_Temp_HRelationInterID(long sHInterID, string sHBillType, ref string sErrMsg)
        {
            ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
            // sErrMsg is never written here, so a false result arrives with whatever text the
            // caller passed in.
            if (ctl.UpDateByRelationInterID(sHInterID, sHBillType))
                return true;
            else
                return false;
        }
        #endregion

        /// <summary>
        /// 装配件料品条码扫描保存对表头临时表的操作
        /// </summary>
        /// <param name="oMain"> 对表头临时表的相关信息</param>
        public bool set_SavePonderationBillMain_Temp(Model.ClsKF_PonderationBillMain_Temp oMain, ref string sErrMsg)
        {
            // Follows the same decision tree as set_SavePonderationBillMain_Temp_Qty. The only
            // difference is the last step: non-pallet rows are inserted through AddNew, which
            // takes no separate quantity argument.
            ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
            ClsGy_BarCodeBill_View Bill_BarCode = new ClsGy_BarCodeBill_View();
            // As in the other save methods, the model is attached before the repeat checks and the
            // inserts that depend on it.
            ctl.oModel = oMain;
            if (Bill_BarCode.GetInfoByNumber_View(oMain.HBarCode))//校验条码是否存在，不存在则终止运行，以免报错
            {
                // Pallet rows use AddNew_More, while the scan path through
                // set_SavePonderationBillMain_Temp_Select_Qty uses AddNew_More_Select. Keep this
                // in mind when changing one path and not the other.
                if (Bill_BarCode.omodel_View.HBarCodeType == "托盘条码")
                {
                    if (!ctl.IsBarCode_Pack(oMain.HBarCode, oMain.HInterID, oMain.HBillType))
                    {
                        sErrMsg = "存在相同条码，请勿重复扫描！";
                        return false;
                    }
                    else
                    {
                        if (ctl.AddNew_More(ref sErrMsg))
                            return true;
                        else
                            return false;
                    }

                }
                else
                {
                    if (Bill_BarCode.omodel_View.HBarCodeType == "唯一条码")
                    {
                        if (!ctl.IsBarCode(oMain.HBarCode, oMain.HInterID, oMain.HErpClsID, oMain.HBillType))
                        {
                            sErrMsg = "存在相同条码，请勿重复扫描！";
                            return false;
                        }
                    }
                    // Non-unique, non-pallet barcodes reach this insert without any repeat check.
                    if (ctl.AddNew(ref sErrMsg))
                        return true;
                    else
                        return false;
                }
            }
            else
            {
                sErrMsg = "无效条码";
                return false;
            }
        }

        //获取出入库盘点入库表的数据
        public DataSet GetKf_PonderationBillMain_Temp_CheckStcok(Int64 HInterID, String sBillType, String sWhere, ref String sErrMsg)
        {
            ClsKF_PonderationBillMain_Temp_View ObjView;
            ObjView = new ClsKF_PonderationBillMain_Temp_View();
            // Wraps GetInfoByID_View_CheckStcok. sErrMsg is accepted but never written, and
            // exceptions from the view reach the caller.
            return ObjView.GetInfoByID_View_CheckStcok(HInterID, sBillType, sWhere);
        }

        //保存出入库盘点入库表的对象
        public bool set_SavePonderationBillMain_Temp_CheckStcok(Int64 HInterID, String HBillNo, string sBillType, Int64 HWHID, Int64 HSPID, ref string sErrMsg)
        {
            //调用往表头临时表保存记录的方法
            ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
            // Bill id, number, type, warehouse and stock place are passed straight to
            // AddNew_CheckStock. This method adds no checks of its own, and any message comes from
            // the controller.
            if (ctl.AddNew_CheckStock(HInterID, HBillNo, sBillType, HWHID, HSPID, ref sErrMsg))
                return true;
            else
                return false;
        }

        //免扫码批量生成出入库记录
        public bool set_SavePonderationBillMain_Temp_NoCode(long HInterID, long HWHID, long HSPID, long HSCWHID, long HOutSPID, String[] sSourceID, ref string sErrMsg)
        {
            // Creates temp rows in bulk without scanning. It runs only when the
            // Kf_MateOutBill_AutoBarCode parameter is on. It clears the bill's rows with HQtyMust
            // 0, then calls h_p_WMS_AutoPonderationBill once for each selected source line. The
            // first entry that fails stops the loop with its message.
            Pub_Class.ClsXt_SystemParameter Bill_SystemParameter = new Pub_Class.ClsXt_SystemParameter();//获取系统参数对象
            // ShowBill fills Bill_SystemParameter.omodel, and the setting read on the next branch
            // comes from that object. When loading fails, the loader's message is kept after the
            // fixed prefix.
            if (!Bill_SystemParameter.ShowBill(ref sErrMsg))//判断是否获取成功系统参数记录
            {
                sErrMsg = "获取系统参数失败！ " + sErrMsg;
                return false;
            }
            else if (Bill_SystemParameter.omodel.Kf_MateOutBill_AutoBarCode.ToUpper() == "Y")//免扫码判断是否开启
            {
                Pub_Class.ClsSqlHelper ClsSql = new SQLHelper.ClsCN();
                // bSelected becomes true at the first non-empty entry. After the loop it decides
                // between success and the nothing-selected message.
                bool bSelected = false;
                try
                {
                    // The delete runs before any entry is looked at. An array that holds only
                    // empty strings therefore still removes this bill's HQtyMust=0 rows, and then
                    // fails. The filter has no bill-type condition, so it covers every bill type
                    // stored under this HInterID.
                    ClsSql.RunProc("Delete from KF_PonderationBillMain_Temp where HQtyMust=0 and HInterID=" + HInterID.ToString(), ref  Pub_Class.ClsPub.sExeReturnInfo);//删除原有临时表记录
                    for (int row = 0; row < sSourceID.Length; row++)
                    {
                        // Empty strings stand for rows that were not selected and are skipped.
                        if (sSourceID[row] != "")
                        {
                            bSelected = true;
                            String t_str = sSourceID[row];
                            String[] tt_str;
                            Int64 tsSourceInterID, tsSourceEntryID;
                            DataSet ds;

                            // Each entry is read as "sourceInterID,sourceEntryID"; for example
                            // "1001,3" gives tsSourceInterID 1001 and tsSourceEntryID 3. An entry
                            // without a comma makes tt_str[1] throw IndexOutOfRangeException,
                            // which the catch below turns into the batch failure message. Text
                            // after a second comma is ignored.
                            tt_str = t_str.Split(',');
                            tsSourceInterID = Pub_Class.ClsPub.isLong(tt_str[0]);//tsSourceInterID
                            tsSourceEntryID = Pub_Class.ClsPub.isLong(tt_str[1]);//tsSourceEntryID

                            // One procedure call per selected entry, with bill id, warehouse,
                            // stock place and the two source ids concatenated as numbers. The
                            // first column of the first returned row is read as a status.
                            ds = ClsSql.RunProcReturn("exec h_p_WMS_AutoPonderationBill  " + HInterID + "," + HWHID + "," + HSPID + "," + tsSourceInterID + "," + tsSourceEntryID, "h_p_WMS_AutoPonderationBill");//添加出入库临时表记录
                            // A null result or an empty first table counts as an unknown error and
                            // stops the loop. This method does not remove rows already generated
                            // for earlier entries.
                            if (ds == null || ds.Tables[0].Rows.Count == 0)
                            {
                                sErrMsg = "自动批量生成物料条码出入库记录，未知错误！";
                                return false;
                            }
                            // Status 1 stops with the warehouse message and status 2 with the
                            // missing-barcode message. Any other value counts as success for this
                            // entry, and the loop moves on.
                            if (Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 1)
                            {
                                sErrMsg = "仓库没有选择，请先选择仓库！";
                                return false;
                            }
                            else if (Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 2)
                            {
                                sErrMsg = "条码档案中不存在自动生成的条码，批量生成物料条码出入库记录失败！";
                                return false;
                            }
                            else
                            {
                                // Written again after each successful entry. A later failure
                                // replaces it, and a run with no selected entry ends with the
                                // message below instead.
                                sErrMsg = "生成物料条码出入库记录成功";
                            }
                        }
                    }
                    // Reached with bSelected false only when every entry was empty, and that
                    // includes an empty array.
                    if (!bSelected)
                    {
                        sErrMsg = "没有选择任何一行物料，无须批量生成物料条码出入库记录！";
                        return false;
                    }
                    // True means at least one entry was processed and none returned status 1 or 2
                    // or threw.
                    return true;
                }
                catch (Exception ex)
                {
                    // Any exception inside the try replaces sErrMsg entirely, whether from the
                    // delete, the split, the procedure or the DataSet indexing.
                    sErrMsg = "自动批量生成物料条码失败！" + ex.Message;
                    return false;
                }
            }
            else
            {
                sErrMsg = "唯一条码不支持免扫码功能，批量生成失败，请扫码出库！";
                return false;
            }

        }

        //根据出入库单扫码生成源单信息
        public bool set_SavePonderationBillMain_Temp_Source_MateOut(Int64 sNewInterID, String sNewBillNo, String sNewBillType, String sSourceBillNo, String sSourceBillType, String sRedBlueflag, String sMaker, Double sPPQty, Int64 sPlanMode, ref string sErrMsg)
        {
            //调用往表头临时表保存记录的方法
            ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
            // Every argument is passed straight to AddNew_Source_MateOut. The method adds no
            // checks, and any message comes from the controller.
            if (ctl.AddNew_Source_MateOut(sNewInterID, sNewBillNo, sNewBillType, sSourceBillNo, sSourceBillType, sRedBlueflag, sMaker, sPPQty, sPlanMode, ref sErrMsg))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获取出入库单对象
        /// </summary>
        /// <param name="sHBillType">单据类型</param>
        /// <param name="sWhere">条件</param>
        /// <returns>出入库单对象</returns>
        public DataSet GetKf_PonderationBillMain_TempList(String sHBillType, String sWhere)
        {
            ClsKF_PonderationBillMain_Temp_View ObjView = new ClsKF_PonderationBillMain_Temp_View();
            // This overload has no sErrMsg and no catch, so exceptions from the view reach the
            // caller. The overload of the same name further down returns null instead.
            return ObjView.GetKf_PonderationBillMain_TempList(sHBillType, sWhere);
        }
        public DataSet GetKf_PonderationBillMain_TempList_ChangeBox(String sHBillType, String sWhere)//仓储转换单获取临时表记录
        {
            ClsKF_PonderationBillMain_Temp_View ObjView = new ClsKF_PonderationBillMain_Temp_View();
            // Counterpart of the list query above for transfer bills. It likewise lets exceptions
            // pass through.
            return ObjView.GetKf_PonderationBillMain_TempList_ChangeBox(sHBillType, sWhere);
        }
        public Boolean DeleteBillList(Int64 sHInterID, ref string sErrMsg)
        {
            try
            {
                ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
                // sErrMsg is overwritten with a fixed success or failure text, whichever way
                // DeleteBillList answers.
                if (ctl.DeleteBillList(sHInterID))
                {
                    sErrMsg = "删除成功！";
                    return true;
                }
                else
                {
                    sErrMsg = "删除失败！";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // On an exception the incoming text is kept and the exception message appended
                // after a comma. An empty incoming message therefore gives a result that starts
                // with a comma.
                sErrMsg = sErrMsg + "," + ex.Message;
                return false;
            }
        }

        //判断当前条码的在仓库、仓位、辅助属性、批号、上级单号的库存数量
        public bool Get_CheckQtyByBarCode(String sBarcode, Int64 HWHID, Int64 HSPID, Int64 HAuxPropID, String sBatchNo, string HMTONo, Double sQty, ref double sRelQty)
        {
            ClsKF_PonderationBillMain_Temp_View objView = new ClsKF_PonderationBillMain_Temp_View();
            // The view does the stock check. sQty is the quantity wanted, sRelQty receives the
            // quantity the view reports, and the bool is passed back unchanged.
            if (objView.CheckQtyByBarCode(sBarcode, HWHID, HSPID, HAuxPropID, sBatchNo, HMTONo, sQty, ref sRelQty))
                return true;
            else
                return false;
        }

        //判断当前条码在仓库、仓位、辅助属性、批号、上级单号的库存数量,并获取条码对应仓库
        public bool Get_CheckQtyByBarCode_GetWhAndSP(Int64 InterID, String sBillType, String sBarcode, ref Int64 HWHID, ref Int64 HSPID, Double sQty, ref double sRelQty)
        {
            ClsKF_PonderationBillMain_Temp_View objView = new ClsKF_PonderationBillMain_Temp_View();
            // HWHID and HSPID are passed by ref, so the view can replace the caller's warehouse
            // and stock place with the ones it finds for the barcode. Callers must read them back
            // after the call.
            if (objView.CheckQtyByBarCode(InterID, sBillType, sBarcode, ref HWHID, ref HSPID, sQty, ref sRelQty))
                return true;
            else
                return false;
        }


        //判断当前条码在出入库单中的数量
        public bool Get_CheckQtyByBarCodeBill(Int64 InterID, String sBillType, String sBatchNo, String sBarCode, ref double sRelQty)
        {
            ClsKF_PonderationBillMain_Temp_View objView = new ClsKF_PonderationBillMain_Temp_View();
            // Only the view's result and sRelQty come back. Exceptions are not caught in this
            // overload.
            if (objView.CheckQtyByBarCodeBill(InterID, sBillType, sBatchNo, sBarCode, ref sRelQty))
                return true;
            else
                return false;
        }

        //判断临时表是否已经存在此条码，返回扫描物料条码的数量
        public bool Get_IsBarCodeQty(String sBarcode, String sBillType, Boolean sRedBlueFlag, ref double sQty, ref string sErrMsg)
        {
            ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
            // This IsBarCode overload takes the red/blue flag and returns quantity and message
            // through its ref arguments. The scan save methods below call it directly on the same
            // controller type.
            if (ctl.IsBarCode(sBarcode, sBillType, sRedBlueFlag, ref sQty, ref sErrMsg))
                return true;
            else
                return false;
        }

        //获取物料条码中相对应仓库仓位下存货库存数量
        public DataSet GetICInventoryByBarCode_View(String sWhere, ref string sErr)
        {
            ClsKF_PonderationBillMain_Temp_View ObjView = new ClsKF_PonderationBillMain_Temp_View();
            // sErr is never written, and exceptions from the view reach the caller.
            return ObjView.GetICInventoryByBarCode_View(sWhere);
        }

        #region " 获取物料对象 "
        public DataSet GetMaterByBarCode_View(String sWhere, ref string sErr)
        {
            ClsKF_PonderationBillMain_Temp_View ObjView = new ClsKF_PonderationBillMain_Temp_View();
            // Uses the same pattern as the neighbouring wrappers: a fresh view and no exception
            // handling.
            return ObjView.GetMaterByBarCode_View(sWhere);
        }
        #endregion

        #region " 获取物料条码中相对应仓库仓位下存货库存数量 "
        public DataSet GetICInventoryByBarCodeSP_View(String sWhere, ref string sErr)
        {
            ClsKF_PonderationBillMain_Temp_View ObjView = new ClsKF_PonderationBillMain_Temp_View();
            // Calls the view method that also takes stock place into account; exceptions are not
            // caught here.
            return ObjView.GetICInventoryByBarCodeSP_View(sWhere);
        }
        #endregion

        #region " 根据物料条码获取物料对象 "
        public DataSet GetMaterByBarCodeSP_View(String sWhere, ref string sErr)
        {
            ClsKF_PonderationBillMain_Temp_View ObjView = new ClsKF_PonderationBillMain_Temp_View();
            // Calls the stock-place version of the material lookup. sErr stays untouched.
            return ObjView.GetMaterByBarCodeSP_View(sWhere);
        }
        #endregion

        #region "出入库单保存源头单据信息"

        public bool set_SavePonderationBillMain_Temp_Source(Model.ClsKF_PonderationBillMain_Temp oMain, ref string sErrMsg)
        {
            try
            {
                //调用往表头临时表保存记录的方法
                ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
                // The model is attached first, because the AddNew_Source overload used here takes
                // only the message argument.
                ctl.oModel = oMain;

                if (ctl.AddNew_Source(ref sErrMsg))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown while the source is saved are added to any message
                // AddNew_Source has already written.
                sErrMsg = sErrMsg + "," + ex.Message;
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 保存源头单据信息（快捷扫描）
        /// </summary>
        /// <returns></returns>
        public bool set_SavePonderationBillMain_Temp_Source_Fast(Int64 sNewInterID, String sNewBillNo, String sNewBillType, String sSourceBillNo, String sSourceBillType, String sRedBlueflag, ref string sErrMsg)
        {
            try
            {
                //调用往表头临时表保存记录的方法
                ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
                // Uses the AddNew_Source overload that takes bill and source identifiers instead
                // of a model. The scan methods below call the same overload with 红字 or 蓝字 as the
                // flag.
                if (ctl.AddNew_Source(sNewInterID, sNewBillNo, sNewBillType, sSourceBillNo, sSourceBillType, sRedBlueflag, ref sErrMsg))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 保存源头单据信息（快捷扫描）（CX转换单）
        /// </summary>
        /// <returns></returns>
        public bool set_SavePonderationBillMain_Temp_Source_Fast_ChangeBox(Int64 sNewInterID, String sNewBillNo, String sNewBillType, String sSourceBillNo, String sSourceBillType, String sRedBlueflag
            , Int64 sInterID, String sBillNo, String sMaker, ref string sErrMsg)//保存源头单据信息（快捷扫描）（CX转换单）
        {
            try
            {
                //调用往表头临时表保存记录的方法
                ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
                // The transfer-bill version also passes the second bill's id, number and maker to
                // AddNew_Source_ChangeBox. Exceptions are appended to sErrMsg.
                if (ctl.AddNew_Source_ChangeBox(sNewInterID, sNewBillNo, sNewBillType, sSourceBillNo, sSourceBillType, sRedBlueflag
                    , sInterID, sBillNo, sMaker, ref sErrMsg))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return false;
            }
        }

        #region "重新复制Temp对象"
        public bool set_ClearPonderationBillMain_Temp_ChangGui(long HInterID, Int64 HMaterID, Int64 HAuxPropID, string HMTONo, Int64 HWhID, Int64 HSPID, Int64 HSCWhID, Int64 HSCSPID, String HBatchNo, Int64 HSourceInterID, Int64 HSourceEntryID, String sBarCode, String sBillType, Double sQty, ref string sErrMsg)
        {
            try
            {
                //调用往表头临时表保存记录的方法
                ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();

                // Takes the same fourteen keys as set_SavePonderationBillMain_Temp_ChangGui below.
                // The two methods differ only in the controller call, AddNew_Clear_ChangGui here
                // and AddNew_More_ChangGui there.
                if (ctl.AddNew_Clear_ChangGui(HInterID, HMaterID, HAuxPropID, HMTONo, HWhID, HSPID, HSCWhID, HSCSPID, HBatchNo, HSourceInterID, HSourceEntryID, sBarCode, sBillType, sQty, ref sErrMsg))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 装配件料品条码扫描，当点击修改，相应的保存对表头临时表的操作(清除原qty相应复制条码的条码临时表)
        /// </summary>
        public bool set_SavePonderationBillMain_Temp_ChangGui(long HInterID, Int64 HMaterID, Int64 HAuxPropID, string HMTONo, Int64 HWhID, Int64 HSPID, Int64 HSCWhID, Int64 HSCSPID, String HBatchNo, Int64 HSourceInterID, Int64 HSourceEntryID, String sBarCode, String sBillType, Double sQty, ref string sErrMsg)
        {
            try
            {
                //调用往表头临时表保存记录的方法
                ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();

                // The barcode, bill type and new quantity go to the controller together with the
                // full row key: material, auxiliary property, MTO number, warehouses, stock
                // places, batch and source line.
                if (ctl.AddNew_More_ChangGui(HInterID, HMaterID, HAuxPropID, HMTONo, HWhID, HSPID, HSCWhID, HSCSPID, HBatchNo, HSourceInterID, HSourceEntryID, sBarCode, sBillType, sQty, ref sErrMsg))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 删除当前条码的出入库临时表记录
        /// </summary>
        /// <param name="sBarCode">条码</param>
        /// <param name="sHBillType">单据类型</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>是否成功</returns>
        public bool set_DelPonderationBillMain_Temp_BarCode(Int64 HInterID, String sBarCode, String sHBillType, ref string sErrMsg)
        {
            try
            {
                ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
                // The success or failure text replaces sErrMsg. Only an exception keeps the
                // earlier text.
                if (ctl.DeleteByBarCode(HInterID, sBarCode, sHBillType))
                {
                    sErrMsg = "删除成功！";
                    return true;
                }
                else
                {
                    sErrMsg = "删除失败！";
                    return false;
                }
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 删除条码出入库临时表记录
        /// </summary>
        /// <param name="sHBillType">单据类型</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>是否成功</returns>
        public bool set_DelPonderationBillMain_Temp_InterIDAndSource(Int64 HInterID, Int64 HMaterID, Int64 HAuxPropID, string HMTONo, Int64 HSourceInterID, Int64 HSourceEntryID, String sHBillType, ref string sErrMsg)
        {
            try
            {
                ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
                // Deletes by bill id, material, auxiliary property, MTO number, source line and
                // bill type. The reply sets the same fixed messages as the barcode delete above.
                if (ctl.DeleteByInterIDAndSource(HInterID, HMaterID, HAuxPropID, HMTONo, HSourceInterID, HSourceEntryID, sHBillType))
                {
                    sErrMsg = "删除成功！";
                    return true;
                }
                else
                {
                    sErrMsg = "删除失败！";
                    return false;
                }
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 获取条码出入库单对象
        /// </summary>
        /// <param name="HInterID">临时表ID</param>
        /// <param name="sBillType">单据类型</param>
        /// <param name="sWhere">条件</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>条码出入库单对象</returns>
        public DataSet GetKf_PonderationBillMain_Temp(Int64 HInterID, String sBillType, String sWhere, ref string sErrMsg)
        {
            try
            {
                ClsKF_PonderationBillMain_Temp_View ObjView = new ClsKF_PonderationBillMain_Temp_View();
                // Returns null, not an empty DataSet, when the view throws. Callers must check for
                // null before they read Tables.
                return ObjView.GetInfoByID_View(HInterID, sBillType, sWhere);
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 获取条码出入库单明细对象
        /// </summary>
        /// <param name="HInterID">临时表ID</param>
        /// <param name="sBillType">单据类型</param>
        /// <param name="sWhere">条件</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>条码出入库单明细对象</returns>
        public DataSet GetKf_PonderationBillMainDetails_Temp(Int64 HInterID, String sBillType, String sWhere, ref string sErrMsg)
        {
            try
            {
                ClsKF_PonderationBillMain_Temp_View ObjView = new ClsKF_PonderationBillMain_Temp_View();
                // Returns null on an exception, like the header query above.
                return ObjView.GetInfoByIDDetails_View(HInterID, sBillType, sWhere);
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 获取条码出入库单
        /// </summary>
        /// <param name="HInterID">临时表ID</param>
        /// <param name="sBillType">单据类型</param>
        /// <param name="sWhere">条件</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>条码出入库单</returns>
        public DataSet GetKf_PonderationBillMain_Temp_Sum(Int64 HInterID, String sBillType, String sWhere, ref string sErrMsg)
        {
            try
            {
                ClsKF_PonderationBillMain_Temp_View ObjView = new ClsKF_PonderationBillMain_Temp_View();
                // The summary query follows the same null-on-exception rule.
                return ObjView.GetInfoByID_View_Sum(HInterID, sBillType, sWhere);
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 获取物料库存
        /// </summary>
        /// <param name="HMaterID">物料</param>
        /// <param name="HWhID">仓库</param>
        /// <param name="sWhere">条件</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>物料库存</returns>
        public DataSet Get_ICInventoryByMaterID(Int64 HMaterID, Int64 HWhID, String sWhere, ref string sErrMsg)
        {
            try
            {
                ClsKF_PonderationBillMain_Temp_View ObjView = new ClsKF_PonderationBillMain_Temp_View();
                // The stock query per material and warehouse likewise returns null with the
                // message appended.
                return ObjView.Get_ICInventoryByMaterID(HMaterID, HWhID, sWhere);
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 获取条码
        /// </summary>
        /// <param name="HInterID">出入库临时表ID</param>
        /// <param name="HMaterID">物料</param>
        /// <param name="HAuxPropID">辅助属性</param>
        /// <param name="HWhID">仓库</param>
        /// <param name="HSPID">仓位</param>
        /// <param name="HSCWhID">首次入库仓库</param>
        /// <param name="HSCSPID">首次入库仓位</param>
        /// <param name="HBatchNo">批号</param>
        /// <param name="HSourceInterID">上级单号</param>
        /// <param name="HSourceEntryID">上级单行号</param>
        /// <param name="sBillType">单据类型</param>
        /// <param name="sWhere">条件</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>条码</returns>
        public DataSet GetBarCode_Temp(Int64 HInterID, Int64 HMaterID, Int64 HAuxPropID, string HMTONo, Int64 HWhID, Int64 HSPID, Int64 HSCWhID, Int64 HSCSPID, String HBatchNo, Int64 HSourceInterID, Int64 HSourceEntryID, String sBillType, String sWhere, ref string sErrMsg)
        {
            try
            {
                ClsKF_PonderationBillMain_Temp_View ObjView = new ClsKF_PonderationBillMain_Temp_View();
                // The arguments are in a different order than this method's own list: sBillType
                // moves to second place and HMTONo follows HAuxPropID, as GetBarCodeByID_View
                // expects.
                return ObjView.GetBarCodeByID_View(HInterID, sBillType, HMaterID, HAuxPropID, HMTONo, HWhID, HSPID, HSCWhID, HSCSPID, HBatchNo, HSourceInterID, HSourceEntryID, sWhere);
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 获取出入库单对象
        /// </summary>
        /// <param name="sHBillType">单据类型</param>
        /// <param name="sWhere">条件</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>出入库单对象</returns>
        public DataSet GetKf_PonderationBillMain_TempList(String sHBillType, String sWhere, ref string sErrMsg)
        {
            try
            {
                ClsKF_PonderationBillMain_Temp_View ObjView = new ClsKF_PonderationBillMain_Temp_View();
                // Does the same as the overload without sErrMsg, except that an exception becomes
                // a null result plus a message.
                return ObjView.GetKf_PonderationBillMain_TempList(sHBillType, sWhere);
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return null;
            }
        }
        public DataSet GetKf_PonderationBillMain_TempList_ChangeBox(String sHBillType, String sWhere, ref string sErrMsg)//仓储转换单获取临时表记录
        {
            try
            {
                ClsKF_PonderationBillMain_Temp_View ObjView = new ClsKF_PonderationBillMain_Temp_View();
                // Catching counterpart of the transfer-bill list query.
                return ObjView.GetKf_PonderationBillMain_TempList_ChangeBox(sHBillType, sWhere);
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 判断当前条码的在仓库、仓位、辅助属性、批号、上级单号的库存数量
        /// </summary>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>成功，返回库存数量</returns>
        public bool Get_CheckQtyByBarCode(String sBarcode, Int64 HWHID, Int64 HSPID, Int64 HAuxPropID, String sBatchNo, string HMTONo, Double sQty, ref double sRelQty, ref string sErrMsg)
        {
            try
            {
                ClsKF_PonderationBillMain_Temp_View objView = new ClsKF_PonderationBillMain_Temp_View();
                // Same stock check as the overload without sErrMsg, with exceptions appended to
                // the message.
                if (objView.CheckQtyByBarCode(sBarcode, HWHID, HSPID, HAuxPropID, sBatchNo, HMTONo, sQty, ref sRelQty))
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 判断当前条码在出入库单中的数量
        /// </summary>
        /// <param name="sBarCode">条码</param>
        /// <param name="sBillType">单据类型</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>成功，返回数量</returns>
        public bool Get_CheckQtyByBarCodeBill(Int64 InterID, String sBillType, String sBatchNo, String sBarCode, ref double sRelQty, ref string sErrMsg)
        {
            try
            {
                ClsKF_PonderationBillMain_Temp_View objView = new ClsKF_PonderationBillMain_Temp_View();
                // Catching counterpart of the bill-quantity check. sRelQty is filled only by the
                // view.
                if (objView.CheckQtyByBarCodeBill(InterID, sBillType, sBatchNo, sBarCode, ref sRelQty))
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// 保存条码出入库对临时表的操作（快捷扫描）
        /// </summary>
        /// <param name="sBarCode">条码</param>
        /// <param name="HBillID">单据内码</param>
        /// <param name="HBillNo">单据编号</param>
        /// <param name="HBillType">单据类型</param>
        /// <param name="HMaker">制单</param>
        /// <param name="HWhID">仓库</param>
        /// <param name="HSPID">仓位</param>
        /// <param name="HQty">单据数量</param>
        /// <param name="HRedBlueFlag">是否红蓝字</param>
        /// <param name="SourceFlag">是否扫描过源头单据</param>
        /// <param name="HSourceBillNo">源单编号</param>
        /// <param name="HSourceBillType">源单类型</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>成功，保存条码出入库的临时表信息</returns>
        public bool set_SavePonderationBillMain_Temp_BarCode(String sBarCode, Int64 HBillID, String HBillType, String HBillNo, String HMaker, Int64 HWhID, Int64 HSPID, Double HQty, Boolean HRedBlueFlag,
            Boolean SourceFlag, String HSourceBillNo, String HSourceBillType, Int64 HOWNERID, ref string sHSourceBillNo, ref string sHSourceBillType, ref Int64 sHSupID, ref string sHSupName, ref Int64 sHDeptID, ref string sHDeptName, ref string sErrMsg)
        {
            try
            {
                // Full save path for one scanned item barcode. It trims the scan and either
                // resolves the source bill or enforces the source rule. It then reloads the
                // barcode with its source line, derives quantity and warehouse by bill type,
                // checks the warehouse with h_p_WMS_CheckWHandSP, and stores the row through
                // set_SavePonderationBillMain_Temp_Select_Qty. The six ref outputs are written
                // only when the source-type lookup runs and succeeds; otherwise they keep the
                // caller's values.
                Pub_Class.ClsSqlHelper ClsSql = new SQLHelper.ClsCN();
                DAL.ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
                Model.ClsKF_PonderationBillMain_Temp oModel = new Model.ClsKF_PonderationBillMain_Temp();

                Double sQty = 0;
                // sFlag is used only as the red/blue text passed to AddNew_Source: HRedBlueFlag
                // true gives 红字 and false gives 蓝字.
                String sFlag = "蓝字";
                if (HRedBlueFlag == true)
                {
                    sFlag = "红字";
                }
                else
                {
                    sFlag = "蓝字";
                }

                #region "条码解析（防止传输器无"#"符号造成解析错误）"
                String[] columns;
                // A scan with '#' in it is split on '#' and only the first field kept; "A123#5#X"
                // becomes "A123". The split only happens when the whole scan sorts after "#" under
                // culture-sensitive CompareTo. Scans with no '#' come out unchanged.
                if (sBarCode.CompareTo("#") > 0)
                {
                    columns = sBarCode.Split(Convert.ToChar("#"));
                    sBarCode = columns[0];
                }
                #endregion

                DataSet ds, sds, sdsWhid;
                DAL.ClsGy_BarCodeBill_View Bill_BarCode;

                #region "扫描物料条码后判断条码源单信息"
                // The source-type lookup runs only for bill types 1201, 1202 and 1210 and only
                // while no source has been scanned. Every other combination goes to the else
                // branch and its source rule.
                if (!SourceFlag && (HBillType == "1201" || HBillType == "1202" || HBillType == "1210"))//入库单 v1.2
                {
                    //判定条码是采购订单条码、委外订单条码还是收料通知单条码
                    ds = ClsSql.RunProcReturn("exec h_p_WMS_BarCode_SourceBillType " + HBillID.ToString() + ",'" + SqlStr(HBillType) + "','" + SqlStr(sBarCode) + "'", "h_p_WMS_BarCode_SourceBillType");
                    // A null result or an empty first table is an unknown error. Column 0 of the
                    // first row is then read as a status, where 0 means a source was found and
                    // anything else returns the procedure's HRemark text.
                    if (ds == null || ds.Tables[0].Rows.Count == 0)
                    {
                        sErrMsg = "扫描物料条码后判断条码源单信息，未知错误！";
                        return false;
                    }
                    if (Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 0)
                    {
                        sHSourceBillType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                        sHSourceBillNo = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);

                        sHSupID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                        sHSupName = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSupName"]);
                        sHDeptID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                        sHDeptName = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeptName"]);
                        // The local HSourceBillType is replaced by the procedure's value, and that
                        // value ends up in oModel.HSourceBillType further down.
                        HSourceBillType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);//如果其它源单无仓库则用源单条码记录的类型  v1.2
                        //保存源单信息
                        if (sHSourceBillNo != "")
                        {
                            // The source header is saved only when the procedure returned a bill
                            // number. An empty number skips this step, and the scan goes on
                            // without a header.
                            if (ctl.AddNew_Source(HBillID, HBillNo, HBillType, sHSourceBillNo, sHSourceBillType, sFlag, ref  sErrMsg))
                            {
                            }
                            else
                            {
                                sErrMsg = "扫描物料条码后保存源单信息失败！" + sErrMsg;
                                return false;
                            }
                        }
                    }
                    else
                    {
                        sErrMsg = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);
                        return false;
                    }
                }
                else
                {
                    //领料单不允许无源单出库,必先扫描源单条码 v1.2
                    if (!SourceFlag)
                    {
                        // Without a scanned source, bill type 1205 is refused. Any other type in
                        // this branch is marked with HSourceBillType "-1". When a source has
                        // already been scanned, neither rule applies and the caller's
                        // HSourceBillType stays.
                        if (HBillType == "1205")
                        {
                            sErrMsg = "不允许无源单出库，请先扫描源单！";
                            return false;
                        }
                        else
                        {
                            HSourceBillType = "-1";//不是入库单的，根据规则必为无源单出库
                        }
                    }
                }
                #endregion

                #region "判断扫描的是否是物料条码"
                Bill_BarCode = new DAL.ClsGy_BarCodeBill_View();
                // GetInfoByNumber_View loads omodel_View. The procedure that follows then
                // overwrites its source number, source entry, source id and HinitQty with the
                // source line matched for this bill, so later steps read those values and not the
                // barcode's own.
                if (Bill_BarCode.GetInfoByNumber_View(sBarCode))
                {
                    sds = ClsSql.RunProcReturn("exec h_p_WMS_GetBarCodeSourceInterID " + HBillID.ToString() + ",'" + SqlStr(sBarCode) + "' ", "h_p_WMS_GetBarCodeSourceInterID");

                    // No row from h_p_WMS_GetBarCodeSourceInterID stops the scan, even though the
                    // barcode itself was found.
                    if (sds == null || sds.Tables[0].Rows.Count == 0)
                    {
                        sErrMsg = "扫描物料条码后有源单自动获取一行源单信息，未知错误！";
                        return false;
                    }
                    Bill_BarCode.omodel_View.HSourceBillNo = Pub_Class.ClsPub.isStrNull(sds.Tables[0].Rows[0]["HSourceBillNo"]);
                    Bill_BarCode.omodel_View.HSourceEntryID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HSourceEntryID"]);
                    Bill_BarCode.omodel_View.HSourceInterID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HSourceInterID"]);

                    // HinitQty takes the procedure's HQtyMust and later becomes oModel.HQtyMust,
                    // the required quantity of the row.
                    Bill_BarCode.omodel_View.HinitQty = Pub_Class.ClsPub.isDoule(sds.Tables[0].Rows[0]["HQtyMust"]);
                    // A non-zero status blocks the scan only when the caller already holds a
                    // source bill, meaning SourceFlag is true and HSourceBillNo is not empty.
                    // Without a source the scan continues with whatever source fields the
                    // procedure returned.
                    if (Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0][0]) != 0)
                    {
                        //当扫描条码产生源单条码时，单据内存在此物料时不允许覆盖确认物料防错
                        if (HSourceBillNo != "" && SourceFlag == true)
                        {
                            sErrMsg = "该物料并不存在于此明细信息中，请确认物料无误后重新扫描！";
                            return false;
                        }
                    }
                }
                else
                {
                    sErrMsg = "无效条码";
                    return false;
                }
                #endregion

                #region "判断所扫条码是否是托盘码"

                // Pallet barcodes skip this whole block, so sQty stays 0, HWhID and HSPID keep the
                // caller's values, and no repeat check runs here. Select_Qty later routes the
                // pallet through IsBarCode_Pack and AddNew_More_Select.
                if (Bill_BarCode.omodel_View.HBarCodeType != "托盘条码")
                {
                    //条码表
                    if (Bill_BarCode.omodel_View.HBarCodeType == "唯一条码" && HQty > 0 && Bill_BarCode.omodel_View.HQty < HQty)
                    {
                        sQty = Bill_BarCode.omodel_View.HQty;
                    }
                    else
                    {
                        if (HQty > 0)
                        {
                            sQty = HQty;
                        }
                        else
                        {
                            sQty = Bill_BarCode.omodel_View.HQty;
                        }
                    }
                    // For these bill types the warehouse comes from the caller or from where the
                    // barcode is stocked. All other types ask h_p_WMS_GetBillWHID in the else
                    // branch, where the repeat check also runs.
                    if (HBillType == "1204" || HBillType == "1205" || HBillType == "1206"
                        || HBillType == "1211" || HBillType == "1239" || HBillType == "1245" || HBillType == "1248" || HBillType == "1246")
                    {
                        // Non-unique barcodes need a warehouse chosen by the caller, and also a
                        // stock place when that warehouse's HSPFlag is set. An id of 0 counts as
                        // not chosen.
                        if (Bill_BarCode.omodel_View.HBarCodeType != "唯一条码")
                        {
                            if (HWhID == 0)
                            {
                                sErrMsg = "仓库没有选择！";
                                return false;
                            }
                            // HWhID is concatenated unquoted as a number. An id with no
                            // Gy_Warehouse row is reported as a wrong warehouse id.
                            sdsWhid = ClsSql.RunProcReturn(" select HSPFlag from Gy_Warehouse where HItemID= " + HWhID.ToString(), "Gy_Warehouse");
                            if (sdsWhid == null || sdsWhid.Tables[0].Rows.Count == 0)
                            {
                                sErrMsg = "仓库内码错误！";
                                return false;
                            }
                            else
                            {
                                // Stock place 0 is accepted for warehouses whose HSPFlag is false.
                                if (HSPID == 0 && Pub_Class.ClsPub.isBool(sdsWhid.Tables[0].Rows[0]["HSPFlag"]) == true)
                                {
                                    sErrMsg = "仓位没有选择！";
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            //修改原仓库仓位数量  v1.2
                            DAL.ClsKF_PonderationBillMain_Temp_View ctlview = new ClsKF_PonderationBillMain_Temp_View();
                            // For unique barcodes, CheckQtyByBarCode may replace HWhID and HSPID
                            // with where the barcode is stocked. It writes the available quantity
                            // into sQty, which is passed both as the wanted and as the returned
                            // quantity.
                            if (ctlview.CheckQtyByBarCode(HBillID, HBillType, sBarCode, ref HWhID, ref HSPID, sQty, ref sQty))
                            {
                            }
                            else
                            {
                                // On false with 0 the scan stops. On false with a positive amount
                                // the shortage text is left in sErrMsg and the scan goes on with
                                // the reduced quantity.
                                if (sQty == 0)
                                {
                                    sErrMsg = "无库存！";
                                    return false;
                                }
                                else
                                {
                                    sErrMsg = "库存不足，已获取实际库存数量！";
                                }
                            }
                        }
                    }
                    else
                    {
                        //获取正确的仓库仓位 v1.2
                        sds = ClsSql.RunProcReturn("exec h_p_WMS_GetBillWHID " + HBillID.ToString() + ",'" + SqlStr(HBillType) + "','" + SqlStr(sBarCode) + "'," + HWhID.ToString() + "," + HSPID.ToString(), "h_p_WMS_GetBillWHID");
                        // h_p_WMS_GetBillWHID receives the bill, bill type, trimmed barcode and
                        // the caller's warehouse and stock place. A null result or empty first
                        // table is an unknown error.
                        if (sds == null || sds.Tables[0].Rows.Count == 0)
                        {
                            sErrMsg = "判断并获取仓库仓位信息，未知错误！";
                            return false;
                        }
                        // Status 0 replaces both warehouse and stock place with the procedure's
                        // HWHID and HSPID; any other status stops with HRemark.
                        if (Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0][0]) == 0)
                        {
                            HWhID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HWHID"]);
                            HSPID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HSPID"]);

                        }
                        else
                        {
                            sErrMsg = Pub_Class.ClsPub.isStrNull(sds.Tables[0].Rows[0]["HRemark"]);
                            return false;
                        }
                        #region "判断条码是否重复"
                        // The repeat check runs only on this branch. IsBarCode can also rewrite
                        // sQty through its ref argument before the row is built.
                        if (ctl.IsBarCode(sBarCode, HBillType, HRedBlueFlag, ref sQty, ref sErrMsg) == false)
                        {
                            sErrMsg = sErrMsg;
                            return false;
                        }

                        #endregion
                    }

                }
                #endregion

                // The row combines three sources: bill identity from the caller, item data from
                // the barcode view (with the source fields overwritten above), and the warehouse,
                // stock place and quantity resolved in the branches above.
                oModel.HInterID = HBillID;
                oModel.HBillNo = HBillNo;
                oModel.HBillType = HBillType;
                oModel.HMaker = HMaker;

                oModel.HMaterID = Bill_BarCode.omodel_View.HMaterID;
                oModel.HAuxPropID = Bill_BarCode.omodel_View.HAuxPropID;
                oModel.HErpClsID = Bill_BarCode.omodel_View.HErpClsID;
                // oModel.HQty is the derived sQty, which is 0 for pallets.
                oModel.HQty = sQty;
                oModel.HQtyMust = Bill_BarCode.omodel_View.HinitQty;

                oModel.HBarCode = Bill_BarCode.omodel_View.HBarCode;
                oModel.HBatchNo = Bill_BarCode.omodel_View.HBatchNo;
                oModel.HMTONo = Bill_BarCode.omodel_View.HMTONo;
                oModel.HWhID = HWhID;
                oModel.HStockPlaceID = HSPID;

                oModel.HSourceInterID = Bill_BarCode.omodel_View.HSourceInterID;
                oModel.HSourceEntryID = Bill_BarCode.omodel_View.HSourceEntryID;
                oModel.HSourceBillNo = Bill_BarCode.omodel_View.HSourceBillNo;
                // This is the caller's value, the value from the source lookup, or "-1" for bills
                // without a source outside the inbound types.
                oModel.HSourceBillType = HSourceBillType;

                oModel.HRedBlueFlag = HRedBlueFlag;
                // Each scan is recorded as one piece.
                oModel.HPieceQty = 1;
                //v1.2
                oModel.HSTOCKORGID = HOWNERID;
                // Stock organisation and owner are both set from the HOWNERID argument.
                oModel.HOWNERID = HOWNERID;

                // Final check of the warehouse and stock place in use, pallets included. Only
                // status 1 blocks, with the procedure's HRemark as the message.
                sdsWhid = ClsSql.RunProcReturn("exec h_p_WMS_CheckWHandSP " + HWhID.ToString() + "," + HSPID.ToString(), "h_p_WMS_CheckWHandSP");
                if (sdsWhid == null || sdsWhid.Tables[0].Rows.Count == 0)
                {
                    sErrMsg = "扫描物料条码存入临时表时判断仓库仓位是否正确,未知错误！";
                    return false;
                }
                if (Pub_Class.ClsPub.isLong(sdsWhid.Tables[0].Rows[0][0]) == 1)
                {
                    sErrMsg = Pub_Class.ClsPub.isStrNull(sdsWhid.Tables[0].Rows[0]["HRemark"]);
                    return false;
                }

                //保存临时表
                if (set_SavePonderationBillMain_Temp_Select_Qty(oModel, HQty, ref sErrMsg) == true)
                {
                }
                else
                {
                    // The save call above receives the caller's original HQty, not sQty;
                    // Select_Qty passes it to AddNew_Source, while oModel.HQty holds the derived
                    // quantity. On failure 扫描失败！ is put in front of Select_Qty's message.
                    sErrMsg = "扫描失败！" + sErrMsg;
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception in the steps above, including indexing a DataSet with no tables,
                // is appended to the current message and the scan returns false.
                sErrMsg = sErrMsg + "," + ex.Message;
                return false;
            }
        }

        #region "出入库单扫描保存对应口库单的之前相关扫描过单据修改临时表对象"
        /// <summary>
        /// Stores a row that a scan method has prepared. The barcode is loaded again only to read
        /// its type. Pallets go through IsBarCode_Pack and AddNew_More_Select, unique barcodes
        /// through the IsBarCode repeat check, and every non-pallet row is inserted by
        /// AddNew_Source together with sQty. Exceptions are caught and appended to sErrMsg.
        /// </summary>
        public bool set_SavePonderationBillMain_Temp_Select_Qty(Model.ClsKF_PonderationBillMain_Temp oMain, double sQty, ref string sErrMsg)
        {
            try
            {
                ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
                DAL.ClsGy_BarCodeBill_View Bill_BarCode = new ClsGy_BarCodeBill_View();
                // The model is attached before any check, because the pallet check and both
                // inserts below take no row argument.
                ctl.oModel = oMain;
                // The lookup uses oMain.HBarCode, the text stored in the model, so the row's
                // barcode must exist as written.
                if (!Bill_BarCode.GetInfoByNumber_View(oMain.HBarCode))//校验条码是否存在，不存在则终止运行，以免报错
                {
                    sErrMsg = "无效条码";
                    return false;
                }
                if (Bill_BarCode.omodel_View.HBarCodeType == "托盘条码")
                {
                    if (!ctl.IsBarCode_Pack(oMain.HBarCode, oMain.HInterID, oMain.HBillType))
                    {
                        sErrMsg = "存在相同条码，请勿重复扫描！";
                        return false;
                    }
                    else
                    {
                        if (ctl.AddNew_More_Select(ref sErrMsg))
                            return true;
                        else
                            return false;
                    }

                }
                else
                {
                    if (Bill_BarCode.omodel_View.HBarCodeType == "唯一条码")
                    {
                        // For unique barcodes this second repeat check uses bill id and HErpClsID
                        // and runs even after the caller's own IsBarCode check.
                        if (!ctl.IsBarCode(oMain.HBarCode, oMain.HInterID, oMain.HErpClsID, oMain.HBillType))
                        {
                            sErrMsg = "存在相同条码，请勿重复扫描！";
                            return false;
                        }
                    }
                    // From the scan methods, sQty is the caller's original HQty. AddNew_Source
                    // receives it next to the model, whose HQty holds the derived quantity.
                    if (ctl.AddNew_Source(sQty, ref sErrMsg))
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception ex)
            {
                sErrMsg = sErrMsg + "," + ex.Message;
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 保存条码出入库对临时表的操作
        /// </summary>
        /// <param name="sBarCode">条码</param>
        /// <param name="HBillID">单据内码</param>
        /// <param name="HBillNo">单据编号</param>
        /// <param name="HBillType">单据类型</param>
        /// <param name="HMaker">制单</param>
        /// <param name="HWhID">仓库</param>
        /// <param name="HSPID">仓位</param>
        /// <param name="HQty">单据数量</param>
        /// <param name="HRedBlueFlag">是否红蓝字</param>
        /// <param name="SourceFlag">是否扫描过源头单据</param>
        /// <param name="HSourceBillNo">源单编号</param>
        /// <param name="HSourceBillType">源单类型</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>成功，保存条码出入库的临时表信息</returns>
        public bool set_SavePonderationBillMain_Temp_BarCode_Fast(String sBarCode, Int64 HBillID, String HBillType, String HBillNo, String HMaker, Int64 HWhID, Int64 HSPID, Double HQty, Boolean HRedBlueFlag,
            Boolean SourceFlag, String HSourceBillNo, String HSourceBillType, Int64 HOWNERID, ref string sHSourceBillNo, ref string sHSourceBillType, ref Int64 sHSupID, ref string sHSupName, ref Int64 sHDeptID, ref string sHDeptName, ref string sErrMsg)
        {
            // Quick-scan variant of the item save, with these differences. The source lookup runs
            // for every bill type except 1203 while no source is scanned, and neither the 1205
            // source rule nor the "-1" marking applies. Warehouse and stock place always come from
            // h_p_WMS_GetBillWHID, pallets included. The red/blue flag, not the bill type, chooses
            // between stock check and repeat check. h_p_WMS_CheckWHandSP is not called, and
            // without a try/catch exceptions reach the caller.
            Pub_Class.ClsSqlHelper ClsSql = new SQLHelper.ClsCN();
            DAL.ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
            Model.ClsKF_PonderationBillMain_Temp oModel = new Model.ClsKF_PonderationBillMain_Temp();

            // Stays 0 for pallet barcodes, because the quantity rule sits inside the non-pallet
            // branch.
            Double sQty = 0;
            String sFlag = "蓝字";
            if (HRedBlueFlag == true)
            {
                sFlag = "红字";
            }
            else
            {
                sFlag = "蓝字";
            }
            #region "条码解析（防止传输器无"#"符号造成解析错误）"
            String[] columns;
            // Same '#' trimming as the full save: the part before the first '#' is kept when the
            // scan sorts after "#".
            if (sBarCode.CompareTo("#") > 0)
            {
                columns = sBarCode.Split(Convert.ToChar("#"));
                sBarCode = columns[0];
            }
            #endregion

            DataSet ds, sds;
            DAL.ClsGy_BarCodeBill_View Bill_BarCode;

            #region "扫描物料条码后判断条码源单信息"
            // Unlike the full save, the source lookup covers every bill type except 1203 as long
            // as no source has been scanned.
            if (!SourceFlag && HBillType != "1203")
            {
                //判定条码是采购订单条码、委外订单条码还是收料通知单条码
                ds = ClsSql.RunProcReturn("exec h_p_WMS_BarCode_SourceBillType " + HBillID.ToString() + ",'" + SqlStr(HBillType) + "','" + SqlStr(sBarCode) + "'", "h_p_WMS_BarCode_SourceBillType");
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    sErrMsg = "扫描物料条码后判断条码源单信息，未知错误！";
                    return false;
                }
                // Status 0 fills all six ref outputs and replaces the local HSourceBillType. Any
                // other status returns HRemark.
                if (Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 0)
                {
                    sHSourceBillType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                    sHSourceBillNo = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);

                    sHSupID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                    sHSupName = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSupName"]);
                    sHDeptID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                    sHDeptName = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeptName"]);
                    HSourceBillType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);//如果其它源单无仓库则用源单条码记录的类型  v1.2
                    //保存源单信息
                    if (sHSourceBillNo != "")
                    {
                        // The source header is saved only when a source number came back.
                        if (ctl.AddNew_Source(HBillID, HBillNo, HBillType, sHSourceBillNo, sHSourceBillType, sFlag, ref  sErrMsg))
                        {
                        }
                        else
                        {
                            sErrMsg = "扫描物料条码后保存源单信息失败！" + sErrMsg;
                            return false;
                        }
                    }
                }
                else
                {
                    sErrMsg = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);
                    return false;
                }
            }
            #endregion

            #region "判断扫描的是否是物料条码"
            Bill_BarCode = new DAL.ClsGy_BarCodeBill_View();
            // A barcode that is not found stops the scan before any warehouse lookup.
            if (Bill_BarCode.GetInfoByNumber_View(sBarCode))
            {
                sds = ClsSql.RunProcReturn("exec h_p_WMS_GetBarCodeSourceInterID " + HBillID.ToString() + ",'" + SqlStr(sBarCode) + "' ", "h_p_WMS_GetBarCodeSourceInterID");

                if (sds == null || sds.Tables[0].Rows.Count == 0)
                {
                    sErrMsg = "扫描物料条码后有源单自动获取一行源单信息，未知错误！";
                    return false;
                }
                Bill_BarCode.omodel_View.HSourceBillNo = Pub_Class.ClsPub.isStrNull(sds.Tables[0].Rows[0]["HSourceBillNo"]);
                Bill_BarCode.omodel_View.HSourceEntryID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HSourceEntryID"]);
                Bill_BarCode.omodel_View.HSourceInterID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HSourceInterID"]);

                Bill_BarCode.omodel_View.HinitQty = Pub_Class.ClsPub.isDoule(sds.Tables[0].Rows[0]["HQtyMust"]);
                // Uses the same rule as the full save: a non-zero status is refused only when a
                // source bill is already held.
                if (Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0][0]) != 0)
                {
                    //当扫描条码产生源单条码时，单据内存在此物料时不允许覆盖确认物料防错
                    if (HSourceBillNo != "" && SourceFlag == true)
                    {
                        sErrMsg = "该物料并不存在于此明细信息中，请确认物料无误后重新扫描！";
                        return false;
                    }
                }
            }
            else
            {
                sErrMsg = "无效条码";
                return false;
            }
            #endregion

            //获取正确的仓库仓位 v1.2
            sds = ClsSql.RunProcReturn("exec h_p_WMS_GetBillWHID " + HBillID.ToString() + ",'" + SqlStr(HBillType) + "','" + SqlStr(sBarCode) + "'," + HWhID.ToString() + "," + HSPID.ToString(), "h_p_WMS_GetBillWHID");
            // The warehouse is resolved before the pallet test, so pallet rows also get the
            // procedure's warehouse and stock place instead of the caller's.
            if (sds == null || sds.Tables[0].Rows.Count == 0)
            {
                sErrMsg = "判断并获取仓库仓位信息，未知错误！";
                return false;
            }
            if (Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0][0]) == 0)
            {
                HWhID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HWHID"]);
                HSPID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HSPID"]);

            }
            else
            {
                sErrMsg = Pub_Class.ClsPub.isStrNull(sds.Tables[0].Rows[0]["HRemark"]);
                return false;
            }

            #region "判断所扫条码是否是托盘码"

            if (Bill_BarCode.omodel_View.HBarCodeType != "托盘条码")
            {
                //条码表
                if (Bill_BarCode.omodel_View.HBarCodeType == "唯一条码" && HQty > 0 && Bill_BarCode.omodel_View.HQty < HQty)
                {
                    sQty = Bill_BarCode.omodel_View.HQty;
                }
                else
                {
                    if (HQty > 0)
                    {
                        sQty = HQty;
                    }
                    else
                    {
                        sQty = Bill_BarCode.omodel_View.HQty;
                    }
                }

                // Red scans check stock and may lower sQty or move the warehouse. Blue scans run
                // the repeat check instead. Apart from the quantity rule, neither branch looks at
                // the barcode type.
                if (HRedBlueFlag == true)
                {
                    //修改原仓库仓位数量  v1.2
                    DAL.ClsKF_PonderationBillMain_Temp_View ctlview = new ClsKF_PonderationBillMain_Temp_View();
                    // On false with a positive quantity the shortage text remains and the row is
                    // saved with the lower quantity. With 0 the scan stops.
                    if (ctlview.CheckQtyByBarCode(HBillID, HBillType, sBarCode, ref HWhID, ref HSPID, sQty, ref sQty))
                    {
                    }
                    else
                    {
                        if (sQty == 0)
                        {
                            sErrMsg = "无库存！";
                            return false;
                        }
                        else
                        {
                            sErrMsg = "库存不足，已获取实际库存数量！";
                        }
                    }
                }
                else
                {
                    #region "判断条码是否重复"
                    if (ctl.IsBarCode(sBarCode, HBillType, HRedBlueFlag, ref sQty, ref sErrMsg) == false)
                    {
                        sErrMsg = sErrMsg;
                        return false;
                    }

                    #endregion
                }
            }
            #endregion

            // The row is built the same way as in the full save, except that the warehouse always
            // comes from h_p_WMS_GetBillWHID.
            oModel.HInterID = HBillID;
            oModel.HBillNo = HBillNo;
            oModel.HBillType = HBillType;
            oModel.HMaker = HMaker;

            oModel.HMaterID = Bill_BarCode.omodel_View.HMaterID;
            oModel.HAuxPropID = Bill_BarCode.omodel_View.HAuxPropID;
            oModel.HErpClsID = Bill_BarCode.omodel_View.HErpClsID;
            oModel.HQty = sQty;
            oModel.HQtyMust = Bill_BarCode.omodel_View.HinitQty;

            oModel.HBarCode = Bill_BarCode.omodel_View.HBarCode;
            oModel.HBatchNo = Bill_BarCode.omodel_View.HBatchNo;
            oModel.HMTONo = Bill_BarCode.omodel_View.HMTONo;
            oModel.HWhID = HWhID;
            oModel.HStockPlaceID = HSPID;

            oModel.HSourceInterID = Bill_BarCode.omodel_View.HSourceInterID;
            oModel.HSourceEntryID = Bill_BarCode.omodel_View.HSourceEntryID;
            oModel.HSourceBillNo = Bill_BarCode.omodel_View.HSourceBillNo;
            oModel.HSourceBillType = HSourceBillType;

            oModel.HRedBlueFlag = HRedBlueFlag;
            oModel.HPieceQty = 1;
            //v1.2
            oModel.HSTOCKORGID = HOWNERID;
            oModel.HOWNERID = HOWNERID;

            //保存临时表
            if (set_SavePonderationBillMain_Temp_Select_Qty(oModel, HQty, ref sErrMsg) == true)
            {
            }
            else
            {
                // Select_Qty again receives the caller's HQty, and its message gets the 扫描失败！
                // prefix.
                sErrMsg = "扫描失败！" + sErrMsg;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取条码出入库临时表记录
        /// </summary>
        /// <param name="sBarCode">条码</param>
        /// <param name="HBillID">单据内码</param>
        /// <param name="HBillType">单据类型</param>
        /// <param name="HBillNo">单据编号</param>
        /// <param name="HMaker">制单</param>
        /// <param name="HWhID">仓库</param>
        /// <param name="HSPID">仓位</param>
        /// <param name="HQty">数量</param>
        /// <param name="HRedBlueFlag">是否红蓝字</param>
        /// <param name="SourceFlag">是否扫描源单</param>
        /// <param name="HSourceBillNo">源单编号</param>
        /// <param name="HSourceBillType">源单类型</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>成功，获取条码出入库临时表记录</returns>
        public Model.ClsKf_ICStockBill_WMS get_CheckTypeByBarCode(String sBarCode, Int64 HBillID, String HBillType, String HBillNo, String HMaker, Int64 HWhID, Int64 HSPID, Double HQty, Boolean HRedBlueFlag,
            Boolean SourceFlag, String HSourceBillNo, String HSourceBillType, Int64 HOWNERID, ref string sErrMsg)
        {
            // Entry point for a scan on a quick inbound screen. It returns a ClsKf_ICStockBill_WMS
            // that describes what was scanned, or null with sErrMsg on any failure. With
            // WMS_OneKeyMode N every scan counts as an item barcode. Otherwise the first three
            // characters are looked up in Xt_BarCodeType to recognise warehouse, stock-place,
            // department and source-bill barcodes. A prefix that is not found still goes to the
            // item save.
            Pub_Class.ClsSqlHelper ClsSql = new SQLHelper.ClsCN();
            Model.ClsKf_ICStockBill_WMS rModel = new ClsKf_ICStockBill_WMS();
            DAL.ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();

            #region "初始化返回参数"
            // These receive the ref outputs of the save method. They start empty, so a scan that
            // does not run the source lookup returns blanks in rModel.
            string sHSourceBillType = "";
            string sHSourceBillNo = "";
            Int64 sHSupID = 0;
            string sHSupName = "";
            Int64 sHDeptID = 0;
            string sHDeptName = "";
            #endregion

            //判断是否开启一键保存模式
            Pub_Class.ClsXt_SystemParameter Bill_SystemParameter = new Pub_Class.ClsXt_SystemParameter();//获取系统参数对象
            // The parameter loader's message is kept after the fixed prefix, and the scan returns
            // null.
            if (!Bill_SystemParameter.ShowBill(ref sErrMsg))//判断是否获取成功系统参数记录
            {
                sErrMsg = "获取系统参数失败！ " + sErrMsg;
                return null;
            }
            // Only the value N, after ToUpper, turns one-key mode off. Any other value, including
            // an empty one, takes the prefix path.
            if (Bill_SystemParameter.omodel.WMS_OneKeyMode.ToUpper() == "N")
            {
                #region "不开启一键保存"
                //保存条码出入库表头临时表
                if (this.set_SavePonderationBillMain_Temp_BarCode_Fast(sBarCode, HBillID, HBillType, HBillNo, HMaker, HWhID, HSPID, HQty, HRedBlueFlag, SourceFlag, HSourceBillNo, HSourceBillType, HOWNERID, ref sHSourceBillNo, ref  sHSourceBillType, ref sHSupID, ref sHSupName, ref sHDeptID, ref sHDeptName, ref  sErrMsg))
                {
                    // Only the source and partner fields are copied; HBarType is not set for item
                    // scans.
                    rModel.HSourceBillType = sHSourceBillType;
                    rModel.HSourceBillNo = sHSourceBillNo;

                    rModel.HSupID = sHSupID;
                    rModel.HSupName = sHSupName;
                    rModel.HDeptID = sHDeptID;
                    rModel.HDeptName = sHDeptName;
                }
                else
                {
                    sErrMsg = "扫描失败！" + sErrMsg;
                    return null;
                }
                return rModel;
                #endregion
            }
            else
            {
                #region "开启一键保存"
                // sFlag is needed only if the scan turns out to be a source barcode, which gets
                // saved through AddNew_Source.
                String sFlag = "蓝字";
                if (HRedBlueFlag == true)
                {
                    sFlag = "红字";
                }
                else
                {
                    sFlag = "蓝字";
                }

                #region "扫描二维码条码类型判断，开启一键保存"
                // Precondition: the scan has at least three characters, because Substring(0, 3)
                // throws ArgumentOutOfRangeException otherwise. Those three characters are the
                // type prefix.
                DataSet ds = ClsSql.RunProcReturn(" select HSourceName,BarCodeType from Xt_BarCodeType where HSourceNumber= '" + SqlStr(sBarCode.Substring(0, 3)) + "'", "Xt_BarCodeType");
                // A prefix that is not found is not an error. The scan is handled as an item
                // barcode, exactly as in N mode.
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    //非基础资料，源单，物料条码
                    //保存条码出入库表头临时表
                    if (this.set_SavePonderationBillMain_Temp_BarCode_Fast(sBarCode, HBillID, HBillType, HBillNo, HMaker, HWhID, HSPID, HQty, HRedBlueFlag, SourceFlag, HSourceBillNo, HSourceBillType, HOWNERID, ref sHSourceBillNo, ref  sHSourceBillType, ref sHSupID, ref sHSupName, ref sHDeptID, ref sHDeptName, ref  sErrMsg))
                    {
                        rModel.HSourceBillType = sHSourceBillType;
                        rModel.HSourceBillNo = sHSourceBillNo;

                        rModel.HSupID = sHSupID;
                        rModel.HSupName = sHSupName;
                        rModel.HDeptID = sHDeptID;
                        rModel.HDeptName = sHDeptName;
                    }
                    else
                    {
                        sErrMsg = "扫描失败！" + sErrMsg;
                        return null;
                    }
                    return rModel;
                }

                String thSourceName = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceName"]);
                String tBarCodeType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["BarCodeType"]);

                // For base-data barcodes, the rest after the three-character prefix must parse as
                // Int32 and is used as the record id; a prefix plus "0042" looks up id 42. A
                // non-numeric rest or one beyond Int32 gives the 错误的 message, and an id that is
                // not found gives the 无效 message.
                if (tBarCodeType == "基础资料条码")
                {
                    if (thSourceName == "仓库")
                    {
                        ClsIF_Warehouse_View objView = new ClsIF_Warehouse_View();
                        Int32 iTemp;
                        if (Int32.TryParse(sBarCode.Remove(0, 3), out iTemp))
                        {
                            if (objView.GetInfoByID(iTemp))
                            {
                                rModel.HBarType = "仓库条码";
                                rModel.HWhID = objView.omodel.HItemID;
                                rModel.HWhNumber = objView.omodel.HNumber;
                                rModel.HWhName = objView.omodel.HName;
                                // HSPFlag is copied from the warehouse's HIsStockMgr value.
                                rModel.HSPFlag = objView.omodel.HIsStockMgr;
                                return rModel;
                            }
                            else
                            {
                                sErrMsg = "无效仓库条码！";
                                return null;
                            }
                        }
                        else
                        {
                            sErrMsg = "错误的仓库条码！";
                            return null;
                        }
                    }
                    else if (thSourceName == "仓位")
                    {
                        ClsIF_StockPlace_View objView = new ClsIF_StockPlace_View();
                        Int32 iTemp;
                        if (Int32.TryParse(sBarCode.Remove(0, 3), out iTemp))
                        {
                            if (objView.GetInfoByID(iTemp))
                            {
                                rModel.HBarType = "仓位条码";
                                rModel.HSPID = objView.omodel.HItemID;
                                rModel.HSPNumber = objView.omodel.HNumber;
                                rModel.HSPName = objView.omodel.HName;
                                // A stock-place scan also returns the warehouse that holds the
                                // stock place, so one scan fills both.
                                rModel.HWhID = objView.omodel.HWHID;
                                rModel.HWhNumber = objView.omodel.HWhNumber;
                                rModel.HWhName = objView.omodel.HWhName;
                                return rModel;
                            }
                            else
                            {
                                sErrMsg = "无效仓位条码！";
                                return null;
                            }
                        }
                        else
                        {
                            sErrMsg = "错误的仓位条码！";
                            return null;
                        }
                    }
                    else if (thSourceName == "部门")
                    {
                        ClsIF_Department_View objView = new ClsIF_Department_View();
                        Int32 iTemp;
                        if (Int32.TryParse(sBarCode.Remove(0, 3), out iTemp))
                        {
                            if (objView.GetInfoByID(iTemp))
                            {
                                rModel.HBarType = "部门条码";
                                rModel.HDeptID = objView.omodel.HItemID;
                                rModel.HDeptNumber = objView.omodel.HNumber;
                                rModel.HDeptName = objView.omodel.HName;
                                return rModel;
                            }
                            else
                            {
                                sErrMsg = "无效部门条码！";
                                return null;
                            }
                        }
                        else
                        {
                            sErrMsg = "错误的部门条码！";
                            return null;
                        }
                    }
                    else
                    {
                        sErrMsg = "无效基础资料条码！";
                        return null;
                    }
                }
                else if (tBarCodeType == "源单条码")
                {
                    // A second lookup pairs the prefix with this bill type. A prefix registered
                    // only for other bill types is refused as outside this module's sources.
                    DataSet i_ds = ClsSql.RunProcReturn(" select HSourceName from Xt_BarCodeType where HSourceNumber= '" + SqlStr(sBarCode.Substring(0, 3)) + "' and HBillType= '" + SqlStr(HBillType) + "'", "Xt_BarCodeType");

                    if (i_ds == null || i_ds.Tables[0].Rows.Count == 0)
                    {
                        sErrMsg = "所扫源单条码不属于此模块源单范围！";
                        return null;
                    }
                    else
                    {
                        thSourceName = Pub_Class.ClsPub.isStrNull(i_ds.Tables[0].Rows[0]["HSourceName"]);
                        // A source barcode is refused once the caller reports SourceFlag true, so
                        // a bill that already has scanned rows cannot take another source here.
                        if (SourceFlag == true)
                        {
                            sErrMsg = "明细信息列表已有扫码记录，不允许多次扫描源单条码！";
                            return null;
                        }

                        // The source list is chosen by both the registered source name and the
                        // bill type. Pairs that are not listed fall to the 源单类型名称设置不正确 error.
                        if (thSourceName == "生产任务单" && HBillType == "1202")//生产入库单
                        {
                            DAL.Cls_S_IF_ICMOBill_Lite bill = new DAL.Cls_S_IF_ICMOBill_Lite();
                            // LIKE '%' plus the whole scan matches bill numbers that end with the
                            // scanned text, prefix included. Only the first returned row is used.
                            String sWhere = " Where 单据号 like '%" + SqlStr(sBarCode) + "'";
                            DataSet ds1 = bill.DisSourceBillList(sWhere);
                            if (ds1 == null || ds1.Tables[0].Rows.Count <= 0)
                            {
                                sErrMsg = "没有返回任何记录！";
                                return null;
                            }
                            else
                            {
                                rModel.HBarType = "源单条码";
                                rModel.HSourceBillNo = Convert.ToString(ds1.Tables[0].Rows[0]["HBillNo"]);
                                rModel.HSourceBillType = Convert.ToString(ds1.Tables[0].Rows[0]["HBillType"]);
                                // Convert.ToInt64 throws on values it cannot convert, and this
                                // method has no catch, so such a value ends the call with an
                                // exception instead of a message.
                                rModel.HSupID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HSupID"]);
                                rModel.HSupName = Convert.ToString(ds1.Tables[0].Rows[0]["HSupName"]);
                                rModel.HDeptID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HDeptID"]);
                                rModel.HDeptName = Convert.ToString(ds1.Tables[0].Rows[0]["HDeptName"]);
                            }
                        }
                        else if (thSourceName == "采购订单" && HBillType == "1201")//采购入库单
                        {
                            DAL.Cls_S_IF_POOrderBill_Lite bill = new DAL.Cls_S_IF_POOrderBill_Lite();
                            String sWhere = " Where 单据号 like '%" + SqlStr(sBarCode) + "'";
                            DataSet ds1 = bill.DisSourceBillList(sWhere);
                            if (ds1 == null || ds1.Tables[0].Rows.Count <= 0)
                            {
                                sErrMsg = "没有返回任何记录！";
                                return null;
                            }
                            else
                            {
                                rModel.HBarType = "源单条码";
                                rModel.HSourceBillNo = Convert.ToString(ds1.Tables[0].Rows[0]["HBillNo"]);
                                rModel.HSourceBillType = Convert.ToString(ds1.Tables[0].Rows[0]["HBillType"]);
                                rModel.HSupID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HSupID"]);
                                rModel.HSupName = Convert.ToString(ds1.Tables[0].Rows[0]["HSupName"]);
                                rModel.HDeptID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HDeptID"]);
                                rModel.HDeptName = Convert.ToString(ds1.Tables[0].Rows[0]["HDeptName"]);
                            }
                        }
                        else if (thSourceName == "收料通知单" && HBillType == "1201")//采购入库单
                        {
                            DAL.Cls_S_IF_POStockInBill_Lite bill = new DAL.Cls_S_IF_POStockInBill_Lite();
                            String sWhere = " Where 单据号 like '%" + SqlStr(sBarCode) + "' and isnull(HBillSubType,0)=12510 ";//v1.1 区分委外收料通知单 HBillSubType=12511
                            DataSet ds1 = bill.DisSourceBillList(sWhere);
                            if (ds1 == null || ds1.Tables[0].Rows.Count <= 0)
                            {
                                sErrMsg = "没有返回任何记录！";
                                return null;
                            }
                            else
                            {
                                rModel.HBarType = "源单条码";
                                rModel.HSourceBillNo = Convert.ToString(ds1.Tables[0].Rows[0]["HBillNo"]);
                                rModel.HSourceBillType = Convert.ToString(ds1.Tables[0].Rows[0]["HBillType"]);
                                rModel.HSupID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HSupID"]);
                                rModel.HSupName = Convert.ToString(ds1.Tables[0].Rows[0]["HSupName"]);
                                rModel.HDeptID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HDeptID"]);
                                rModel.HDeptName = Convert.ToString(ds1.Tables[0].Rows[0]["HDeptName"]);
                            }
                        }
                        else if (thSourceName == "委外订单" && HBillType == "1210")//委外入库单
                        {
                            DAL.Cls_S_IF_WWOrderBill_Lite bill = new DAL.Cls_S_IF_WWOrderBill_Lite();
                            String sWhere = " Where 单据号 like '%" + SqlStr(sBarCode) + "'";
                            DataSet ds1 = bill.DisSourceBillList(sWhere);
                            if (ds1 == null || ds1.Tables[0].Rows.Count <= 0)
                            {
                                sErrMsg = "没有返回任何记录！";
                                return null;
                            }
                            else
                            {
                                rModel.HBarType = "源单条码";
                                rModel.HSourceBillNo = Convert.ToString(ds1.Tables[0].Rows[0]["HBillNo"]);
                                rModel.HSourceBillType = Convert.ToString(ds1.Tables[0].Rows[0]["HBillType"]);
                                rModel.HSupID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HSupID"]);
                                rModel.HSupName = Convert.ToString(ds1.Tables[0].Rows[0]["HSupName"]);
                                rModel.HDeptID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HDeptID"]);
                                rModel.HDeptName = Convert.ToString(ds1.Tables[0].Rows[0]["HDeptName"]);
                            }
                        }
                        else if (thSourceName == "收料通知单-委外" && HBillType == "1210")//委外入库单
                        {
                            DAL.Cls_S_IF_POStockInBill_Lite bill = new DAL.Cls_S_IF_POStockInBill_Lite();
                            String sWhere = " Where 单据号 like '%" + SqlStr(sBarCode) + "' and isnull(HBillSubType,0)=12511 ";//v1.1 区分委外收料通知单 HBillSubType=12511
                            DataSet ds1 = bill.DisSourceBillList(sWhere);
                            if (ds1 == null || ds1.Tables[0].Rows.Count <= 0)
                            {
                                sErrMsg = "没有返回任何记录！";
                                return null;
                            }
                            else
                            {
                                rModel.HBarType = "源单条码";
                                rModel.HSourceBillNo = Convert.ToString(ds1.Tables[0].Rows[0]["HBillNo"]);
                                rModel.HSourceBillType = Convert.ToString(ds1.Tables[0].Rows[0]["HBillType"]);
                                rModel.HSupID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HSupID"]);
                                rModel.HSupName = Convert.ToString(ds1.Tables[0].Rows[0]["HSupName"]);
                                rModel.HDeptID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HDeptID"]);
                                rModel.HDeptName = Convert.ToString(ds1.Tables[0].Rows[0]["HDeptName"]);
                            }
                        }
                        else
                        {
                            sErrMsg = "源单类型名称设置不正确！";
                            return null;
                        }

                        //保存源单信息
                        if (ctl.AddNew_Source(HBillID, HBillNo, HBillType, rModel.HSourceBillNo, rModel.HSourceBillType, sFlag, ref  sErrMsg))
                        {
                            // The source header is saved only after a list row was found. The
                            // model is returned with HBarType 源单条码 only when that save succeeds.
                            return rModel;
                        }
                        else
                        {
                            sErrMsg = "保存源单信息失败！" + sErrMsg;
                            return null;
                        }

                    }

                }
                else
                {
                    sErrMsg = "无效条码类型！";
                    return null;
                }
                #endregion
                #endregion
            }
        }

        /// <summary>
        /// 保存条码出入库对临时表的操作
        /// </summary>
        /// <param name="sBarCode">条码</param>
        /// <param name="HBillID">单据内码</param>
        /// <param name="HBillNo">单据编号</param>
        /// <param name="HBillType">单据类型</param>
        /// <param name="HMaker">制单</param>
        /// <param name="HWhID">仓库</param>
        /// <param name="HSPID">仓位</param>
        /// <param name="HQty">单据数量</param>
        /// <param name="HRedBlueFlag">是否红蓝字</param>
        /// <param name="SourceFlag">是否扫描过源头单据</param>
        /// <param name="HSourceBillNo">源单编号</param>
        /// <param name="HSourceBillType">源单类型</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>成功，保存条码出入库的临时表信息</returns>
        public bool set_SavePonderationBillMain_Temp_BarCode_OutFast(String sBarCode, Int64 HBillID, String HBillType, String HBillNo, String HMaker, Int64 HWhID, Int64 HSPID, Double HQty, Boolean HRedBlueFlag,
           Boolean SourceFlag, String HSourceBillNo, String HSourceBillType, Int64 HOWNERID, ref string sErrMsg)
        {
            // Outbound quick-scan save with no source-type lookup. For non-pallet barcodes, blue
            // scans need a chosen warehouse, except unique barcodes, which are located by
            // CheckQtyByBarCode. Red scans take warehouse and stock place from h_p_WMS_GetBillWHID
            // and then run the repeat check. The row is checked with h_p_WMS_CheckWHandSP and
            // saved through Select_Qty, without a try/catch.
            Pub_Class.ClsSqlHelper ClsSql = new SQLHelper.ClsCN();
            DAL.ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
            Model.ClsKF_PonderationBillMain_Temp oModel = new Model.ClsKF_PonderationBillMain_Temp();

            Double sQty = 0;

            //领料单和销售出库单不允许无源单出库,必先扫描源单条码 v1.2
            if (!SourceFlag)
            {
                // Without a scanned source, 1205 is refused and every other type is marked "-1",
                // the same rule the full save applies outside its inbound types.
                if (HBillType == "1205")
                {
                    sErrMsg = "不允许无源单出库，请先扫描源单！";
                    return false;
                }
                else
                {
                    HSourceBillType = "-1";//不是入库单的，根据规则必为无源单出库
                }
            }

            DataSet sds, sdsWhid;
            DAL.ClsGy_BarCodeBill_View Bill_BarCode;

            #region "条码解析（防止传输器无"#"符号造成解析错误）"
            String[] columns;
            // Trims the scan at the first '#' under the same CompareTo condition as the other save
            // methods.
            if (sBarCode.CompareTo("#") > 0)
            {
                columns = sBarCode.Split(Convert.ToChar("#"));
                sBarCode = columns[0];
            }
            #endregion

            #region "判断扫描的是否是物料条码"
            Bill_BarCode = new DAL.ClsGy_BarCodeBill_View();
            if (Bill_BarCode.GetInfoByNumber_View(sBarCode))
            {
                sds = ClsSql.RunProcReturn("exec h_p_WMS_GetBarCodeSourceInterID " + HBillID.ToString() + ",'" + SqlStr(sBarCode) + "' ", "h_p_WMS_GetBarCodeSourceInterID");

                if (sds == null || sds.Tables[0].Rows.Count == 0)
                {
                    sErrMsg = "扫描物料条码后有源单自动获取一行源单信息，未知错误！";
                    return false;
                }
                Bill_BarCode.omodel_View.HSourceBillNo = Pub_Class.ClsPub.isStrNull(sds.Tables[0].Rows[0]["HSourceBillNo"]);
                Bill_BarCode.omodel_View.HSourceEntryID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HSourceEntryID"]);
                Bill_BarCode.omodel_View.HSourceInterID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HSourceInterID"]);

                Bill_BarCode.omodel_View.HinitQty = Pub_Class.ClsPub.isDoule(sds.Tables[0].Rows[0]["HQtyMust"]);
                // A non-zero status from the source-line procedure blocks only when a source bill
                // is already held.
                if (Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0][0]) != 0)
                {
                    //当扫描条码产生源单条码时，单据内存在此物料时不允许覆盖确认物料防错
                    if (HSourceBillNo != "" && SourceFlag == true)
                    {
                        sErrMsg = "该物料并不存在于此明细信息中，请确认物料无误后重新扫描！";
                        return false;
                    }
                }
            }
            else
            {
                sErrMsg = "无效条码";
                return false;
            }
            #endregion

            #region "判断所扫条码是否是托盘码"

            if (Bill_BarCode.omodel_View.HBarCodeType != "托盘条码")
            {
                //条码表
                if (Bill_BarCode.omodel_View.HBarCodeType == "唯一条码" && HQty > 0 && Bill_BarCode.omodel_View.HQty < HQty)
                {
                    sQty = Bill_BarCode.omodel_View.HQty;
                }
                else
                {
                    if (HQty > 0)
                    {
                        sQty = HQty;
                    }
                    else
                    {
                        sQty = Bill_BarCode.omodel_View.HQty;
                    }
                }

                // The blue branch holds the outbound checks that the full save applies to its list
                // of outbound bill types. Here the red/blue flag selects them, whatever the bill
                // type.
                if (HRedBlueFlag == false)
                {
                    if (Bill_BarCode.omodel_View.HBarCodeType != "唯一条码")
                    {
                        if (HWhID == 0)
                        {
                            sErrMsg = "仓库没有选择！";
                            return false;
                        }
                        sdsWhid = ClsSql.RunProcReturn(" select HSPFlag from Gy_Warehouse where HItemID= " + HWhID.ToString(), "Gy_Warehouse");
                        if (sdsWhid == null || sdsWhid.Tables[0].Rows.Count == 0)
                        {
                            sErrMsg = "仓库内码错误！";
                            return false;
                        }
                        else
                        {
                            if (HSPID == 0 && Pub_Class.ClsPub.isBool(sdsWhid.Tables[0].Rows[0]["HSPFlag"]) == true)
                            {
                                sErrMsg = "仓位没有选择！";
                                return false;
                            }
                        }
                    }
                    else
                    {
                        //修改原仓库仓位数量  v1.2
                        DAL.ClsKF_PonderationBillMain_Temp_View ctlview = new ClsKF_PonderationBillMain_Temp_View();
                        // For unique barcodes the stock check can move the warehouse and lower
                        // sQty. With no stock at all the scan stops.
                        if (ctlview.CheckQtyByBarCode(HBillID, HBillType, sBarCode, ref HWhID, ref HSPID, sQty, ref sQty))
                        {
                        }
                        else
                        {
                            if (sQty == 0)
                            {
                                sErrMsg = "无库存！";
                                return false;
                            }
                            else
                            {
                                sErrMsg = "库存不足，已获取实际库存数量！";
                            }
                        }
                    }
                }
                else
                {
                    //获取正确的仓库仓位 v1.2
                    sds = ClsSql.RunProcReturn("exec h_p_WMS_GetBillWHID " + HBillID.ToString() + ",'" + SqlStr(HBillType) + "','" + SqlStr(sBarCode) + "'," + HWhID.ToString() + "," + HSPID.ToString(), "h_p_WMS_GetBillWHID");
                    // Red scans resolve warehouse and stock place through the procedure. Status 0
                    // replaces both, and anything else stops with HRemark.
                    if (sds == null || sds.Tables[0].Rows.Count == 0)
                    {
                        sErrMsg = "判断并获取仓库仓位信息，未知错误！";
                        return false;
                    }
                    if (Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0][0]) == 0)
                    {
                        HWhID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HWHID"]);
                        HSPID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HSPID"]);

                    }
                    else
                    {
                        sErrMsg = Pub_Class.ClsPub.isStrNull(sds.Tables[0].Rows[0]["HRemark"]);
                        return false;
                    }
                    #region "判断条码是否重复"
                    // The repeat check runs only for red scans in this method.
                    if (ctl.IsBarCode(sBarCode, HBillType, HRedBlueFlag, ref sQty, ref sErrMsg) == false)
                    {
                        sErrMsg = sErrMsg;
                        return false;
                    }

                    #endregion
                }
            }
            #endregion

            oModel.HInterID = HBillID;
            oModel.HBillNo = HBillNo;
            oModel.HBillType = HBillType;
            oModel.HMaker = HMaker;

            oModel.HMaterID = Bill_BarCode.omodel_View.HMaterID;
            oModel.HAuxPropID = Bill_BarCode.omodel_View.HAuxPropID;
            oModel.HErpClsID = Bill_BarCode.omodel_View.HErpClsID;
            oModel.HQty = sQty;
            oModel.HQtyMust = Bill_BarCode.omodel_View.HinitQty;

            oModel.HBarCode = Bill_BarCode.omodel_View.HBarCode;
            oModel.HBatchNo = Bill_BarCode.omodel_View.HBatchNo;
            oModel.HMTONo = Bill_BarCode.omodel_View.HMTONo;
            oModel.HWhID = HWhID;
            oModel.HStockPlaceID = HSPID;

            oModel.HSourceInterID = Bill_BarCode.omodel_View.HSourceInterID;
            oModel.HSourceEntryID = Bill_BarCode.omodel_View.HSourceEntryID;
            oModel.HSourceBillNo = Bill_BarCode.omodel_View.HSourceBillNo;
            oModel.HSourceBillType = HSourceBillType;

            oModel.HRedBlueFlag = HRedBlueFlag;
            oModel.HPieceQty = 1;
            //v1.2
            oModel.HSTOCKORGID = HOWNERID;
            oModel.HOWNERID = HOWNERID;

            #region "判断仓库仓位是否在要求范围内"
            // Checked for pallet rows as well, where warehouse and stock place are still the
            // caller's.
            sdsWhid = ClsSql.RunProcReturn("exec h_p_WMS_CheckWHandSP " + HWhID.ToString() + "," + HSPID.ToString(), "h_p_WMS_CheckWHandSP");
            if (sdsWhid == null || sdsWhid.Tables[0].Rows.Count == 0)
            {
                sErrMsg = "扫描物料条码存入临时表时判断仓库仓位是否正确,未知错误！";
                return false;
            }
            if (Pub_Class.ClsPub.isLong(sdsWhid.Tables[0].Rows[0][0]) == 1)
            {
                sErrMsg = Pub_Class.ClsPub.isStrNull(sdsWhid.Tables[0].Rows[0]["HRemark"]);
                return false;
            }
            #endregion

            //保存临时表
            if (set_SavePonderationBillMain_Temp_Select_Qty(oModel, HQty, ref sErrMsg) == true)
            {
            }
            else
            {
                // Select_Qty again receives the caller's original HQty.
                sErrMsg = "扫描失败！" + sErrMsg;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取条码出入库临时表记录(快捷扫描)
        /// </summary>
        /// <param name="sBarCode">条码</param>
        /// <param name="HBillID">单据内码</param>
        /// <param name="HBillType">单据类型</param>
        /// <param name="HBillNo">单据编号</param>
        /// <param name="HMaker">制单</param>
        /// <param name="HWhID">仓库</param>
        /// <param name="HSPID">仓位</param>
        /// <param name="HQty">数量</param>
        /// <param name="HRedBlueFlag">是否红蓝字</param>
        /// <param name="SourceFlag">是否扫描源单</param>
        /// <param name="HSourceBillNo">源单编号</param>
        /// <param name="HSourceBillType">源单类型</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>成功，获取条码出入库临时表记录</returns>
        public Model.ClsKf_ICStockBill_WMS get_CheckTypeByBarCode_Out(String sBarCode, Int64 HBillID, String HBillType, String HBillNo, String HMaker, Int64 HWhID, Int64 HSPID, Double HQty, Boolean HRedBlueFlag,
             Boolean SourceFlag, String HSourceBillNo, String HSourceBillType, Int64 HOWNERID, ref string sErrMsg)
        {
            // Outbound counterpart of get_CheckTypeByBarCode. Item barcodes go to
            // set_SavePonderationBillMain_Temp_BarCode_OutFast, which returns no source or partner
            // values. A successful item scan therefore returns an rModel with none of its fields
            // set here.
            Pub_Class.ClsSqlHelper ClsSql = new SQLHelper.ClsCN();
            Model.ClsKf_ICStockBill_WMS rModel = new ClsKf_ICStockBill_WMS();
            DAL.ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
            //判断是否开启一键保存模式
            Pub_Class.ClsXt_SystemParameter Bill_SystemParameter = new Pub_Class.ClsXt_SystemParameter();//获取系统参数对象
            if (!Bill_SystemParameter.ShowBill(ref sErrMsg))//判断是否获取成功系统参数记录
            {
                sErrMsg = "获取系统参数失败！ " + sErrMsg;
                return null;
            }
            // As in the inbound entry point, only N after ToUpper skips the prefix lookup.
            if (Bill_SystemParameter.omodel.WMS_OneKeyMode.ToUpper() == "N")
            {
                #region "不开启一键保存"
                //保存条码出入库表头临时表
                if (this.set_SavePonderationBillMain_Temp_BarCode_OutFast(sBarCode, HBillID, HBillType, HBillNo, HMaker, HWhID, HSPID, HQty, HRedBlueFlag, SourceFlag, HSourceBillNo, HSourceBillType, HOWNERID, ref sErrMsg))
                {
                }
                else
                {
                    sErrMsg = "扫描失败！" + sErrMsg;
                    return null;
                }
                // The returned model is empty; callers learn only that the scan succeeded.
                return rModel;
                #endregion
            }
            #region "开启一键保存"
            String sFlag = "蓝字";
            if (HRedBlueFlag == true)
            {
                sFlag = "红字";
            }
            else
            {
                sFlag = "蓝字";
            }

            #region "扫描二维码条码类型判断，开启一键保存"
            // The scan needs at least three characters for the prefix; shorter input makes
            // Substring throw.
            DataSet ds = ClsSql.RunProcReturn(" select HSourceName,BarCodeType from Xt_BarCodeType where HSourceNumber= '" + SqlStr(sBarCode.Substring(0, 3)) + "'", "Xt_BarCodeType");
            // Unknown prefixes are item barcodes and go to the outbound quick save.
            if (ds == null || ds.Tables[0].Rows.Count == 0)
            {
                //非基础资料，源单，物料条码
                //保存条码出入库表头临时表
                if (this.set_SavePonderationBillMain_Temp_BarCode_OutFast(sBarCode, HBillID, HBillType, HBillNo, HMaker, HWhID, HSPID, HQty, HRedBlueFlag, SourceFlag, HSourceBillNo, HSourceBillType, HOWNERID, ref sErrMsg))
                {
                }
                else
                {
                    sErrMsg = "扫描失败！" + sErrMsg;
                    return null;
                }
                return rModel;
            }

            String thSourceName = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceName"]);
            String tBarCodeType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["BarCodeType"]);

            // Warehouse, stock-place and department barcodes are handled exactly as in the inbound
            // entry point: the text after the prefix must parse as Int32.
            if (tBarCodeType == "基础资料条码")
            {
                if (thSourceName == "仓库")
                {
                    ClsIF_Warehouse_View objView = new ClsIF_Warehouse_View();
                    Int32 iTemp;
                    if (Int32.TryParse(sBarCode.Remove(0, 3), out iTemp))
                    {
                        if (objView.GetInfoByID(iTemp))
                        {
                            rModel.HBarType = "仓库条码";
                            rModel.HWhID = objView.omodel.HItemID;
                            rModel.HWhNumber = objView.omodel.HNumber;
                            rModel.HWhName = objView.omodel.HName;
                            rModel.HSPFlag = objView.omodel.HIsStockMgr;
                            return rModel;
                        }
                        else
                        {
                            sErrMsg = "无效仓库条码！";
                            return null;
                        }
                    }
                    else
                    {
                        sErrMsg = "错误的仓库条码！";
                        return null;
                    }
                }
                else if (thSourceName == "仓位")
                {
                    ClsIF_StockPlace_View objView = new ClsIF_StockPlace_View();
                    Int32 iTemp;
                    if (Int32.TryParse(sBarCode.Remove(0, 3), out iTemp))
                    {
                        if (objView.GetInfoByID(iTemp))
                        {
                            rModel.HBarType = "仓位条码";
                            rModel.HSPID = objView.omodel.HItemID;
                            rModel.HSPNumber = objView.omodel.HNumber;
                            rModel.HSPName = objView.omodel.HName;
                            rModel.HWhID = objView.omodel.HWHID;
                            rModel.HWhNumber = objView.omodel.HWhNumber;
                            rModel.HWhName = objView.omodel.HWhName;
                            return rModel;
                        }
                        else
                        {
                            sErrMsg = "无效仓位条码！";
                            return null;
                        }
                    }
                    else
                    {
                        sErrMsg = "错误的仓位条码！";
                        return null;
                    }
                }
                else if (thSourceName == "部门")
                {
                    ClsIF_Department_View objView = new ClsIF_Department_View();
                    Int32 iTemp;
                    if (Int32.TryParse(sBarCode.Remove(0, 3), out iTemp))
                    {
                        if (objView.GetInfoByID(iTemp))
                        {
                            rModel.HBarType = "部门条码";
                            rModel.HDeptID = objView.omodel.HItemID;
                            rModel.HDeptNumber = objView.omodel.HNumber;
                            rModel.HDeptName = objView.omodel.HName;
                            return rModel;
                        }
                        else
                        {
                            sErrMsg = "无效部门条码！";
                            return null;
                        }
                    }
                    else
                    {
                        sErrMsg = "错误的部门条码！";
                        return null;
                    }
                }
                else
                {
                    sErrMsg = "无效基础资料条码！";
                    return null;
                }
            }
            else if (tBarCodeType == "源单条码")
            {
                // The prefix must also be registered for this bill type, or the source barcode is
                // refused.
                DataSet i_ds = ClsSql.RunProcReturn(" select HSourceName from Xt_BarCodeType where HSourceNumber= '" + SqlStr(sBarCode.Substring(0, 3)) + "' and HBillType= '" + SqlStr(HBillType) + "'", "Xt_BarCodeType");

                if (i_ds == null || i_ds.Tables[0].Rows.Count == 0)
                {
                    sErrMsg = "所扫源单条码不属于此模块源单范围！";
                    return null;
                }
                else
                {
                    thSourceName = Pub_Class.ClsPub.isStrNull(i_ds.Tables[0].Rows[0]["HSourceName"]);
                    // Once the caller reports SourceFlag true, no further source barcode is
                    // accepted.
                    if (SourceFlag == true)
                    {
                        sErrMsg = "明细信息列表已有扫码记录，不允许多次扫描源单条码！";
                        return null;
                    }

                    // The outbound pairs are: materials issue for 1204, sales order or delivery
                    // notice for 1205, and outsourced issue for 1211. Any other pair is a setup
                    // error.
                    if (thSourceName == "生产任务单-投料" && HBillType == "1204")//领料单
                    {
                        DAL.Cls_S_IF_PPBomBillList_Lite bill = new DAL.Cls_S_IF_PPBomBillList_Lite();
                        // Matches bill numbers that end with the whole scanned text and uses the
                        // first row.
                        String sWhere = " Where 单据号 like '%" + SqlStr(sBarCode) + "'";
                        DataSet ds1 = bill.DisSourceBillList(sWhere);
                        if (ds1 == null || ds1.Tables[0].Rows.Count <= 0)
                        {
                            sErrMsg = "没有返回任何记录！";
                            return null;
                        }
                        else
                        {
                            rModel.HBarType = "源单条码";
                            rModel.HSourceBillNo = Convert.ToString(ds1.Tables[0].Rows[0]["HBillNo"]);
                            rModel.HSourceBillType = Convert.ToString(ds1.Tables[0].Rows[0]["HBillType"]);
                            rModel.HSupID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HSupID"]);
                            rModel.HSupName = Convert.ToString(ds1.Tables[0].Rows[0]["HSupName"]);
                            rModel.HDeptID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HDeptID"]);
                            rModel.HDeptName = Convert.ToString(ds1.Tables[0].Rows[0]["HDeptName"]);
                        }
                    }
                    else if (thSourceName == "销售订单" && HBillType == "1205")//销售出库单
                    {
                        DAL.Cls_S_IF_SEOrderBill_Lite bill = new DAL.Cls_S_IF_SEOrderBill_Lite();
                        String sWhere = " Where 单据号 like '%" + SqlStr(sBarCode) + "'";
                        DataSet ds1 = bill.DisSourceBillList(sWhere);
                        if (ds1 == null || ds1.Tables[0].Rows.Count <= 0)
                        {
                            sErrMsg = "没有返回任何记录！";
                            return null;
                        }
                        else
                        {
                            rModel.HBarType = "源单条码";
                            rModel.HSourceBillNo = Convert.ToString(ds1.Tables[0].Rows[0]["HBillNo"]);
                            rModel.HSourceBillType = Convert.ToString(ds1.Tables[0].Rows[0]["HBillType"]);
                            rModel.HSupID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HSupID"]);
                            rModel.HSupName = Convert.ToString(ds1.Tables[0].Rows[0]["HSupName"]);
                            rModel.HDeptID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HDeptID"]);
                            rModel.HDeptName = Convert.ToString(ds1.Tables[0].Rows[0]["HDeptName"]);
                        }
                    }
                    else if (thSourceName == "发货通知单" && HBillType == "1205")//销售出库单
                    {
                        DAL.Cls_S_IF_SeOutStockBill_Lite bill = new DAL.Cls_S_IF_SeOutStockBill_Lite();
                        String sWhere = " Where 单据号 like '%" + SqlStr(sBarCode) + "'";
                        DataSet ds1 = bill.DisSourceBillList(sWhere);
                        if (ds1 == null || ds1.Tables[0].Rows.Count <= 0)
                        {
                            sErrMsg = "没有返回任何记录！";
                            return null;
                        }
                        else
                        {
                            rModel.HBarType = "源单条码";
                            rModel.HSourceBillNo = Convert.ToString(ds1.Tables[0].Rows[0]["HBillNo"]);
                            rModel.HSourceBillType = Convert.ToString(ds1.Tables[0].Rows[0]["HBillType"]);
                            rModel.HSupID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HSupID"]);
                            rModel.HSupName = Convert.ToString(ds1.Tables[0].Rows[0]["HSupName"]);
                            rModel.HDeptID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HDeptID"]);
                            rModel.HDeptName = Convert.ToString(ds1.Tables[0].Rows[0]["HDeptName"]);
                        }
                    }
                    else if (thSourceName == "委外订单-投料" && HBillType == "1211")//委外领料单
                    {
                        DAL.Cls_S_IF_WWPPBomBill_Lite bill = new DAL.Cls_S_IF_WWPPBomBill_Lite();
                        String sWhere = " Where 单据号 like '%" + SqlStr(sBarCode) + "'";
                        DataSet ds1 = bill.DisSourceBillList(sWhere);
                        if (ds1 == null || ds1.Tables[0].Rows.Count <= 0)
                        {
                            sErrMsg = "没有返回任何记录！";
                            return null;
                        }
                        else
                        {
                            rModel.HBarType = "源单条码";
                            rModel.HSourceBillNo = Convert.ToString(ds1.Tables[0].Rows[0]["HBillNo"]);
                            rModel.HSourceBillType = Convert.ToString(ds1.Tables[0].Rows[0]["HBillType"]);
                            rModel.HSupID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HSupID"]);
                            rModel.HSupName = Convert.ToString(ds1.Tables[0].Rows[0]["HSupName"]);
                            rModel.HDeptID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HDeptID"]);
                            rModel.HDeptName = Convert.ToString(ds1.Tables[0].Rows[0]["HDeptName"]);
                        }
                    }
                    else
                    {
                        sErrMsg = "源单类型名称设置不正确！";
                        return null;
                    }

                    //保存源单信息
                    if (ctl.AddNew_Source(HBillID, HBillNo, HBillType, rModel.HSourceBillNo, rModel.HSourceBillType, sFlag, ref  sErrMsg))
                    {
                        // The model is returned only after AddNew_Source has stored the source
                        // header.
                        return rModel;
                    }
                    else
                    {
                        sErrMsg = "保存源单信息失败！" + sErrMsg;
                        return null;
                    }

                }

            }
            else
            {
                sErrMsg = "无效条码类型！";
                return null;
            }
            #endregion
            #endregion
        }

        /// <summary>
        /// 获取条码出入库临时表记录（全部单据类型）
        /// </summary>
        /// <param name="sBarCode">条码</param>
        /// <param name="HBillID">单据内码</param>
        /// <param name="HBillType">单据类型</param>
        /// <param name="HBillNo">单据编号</param>
        /// <param name="HMaker">制单</param>
        /// <param name="HWhID">仓库</param>
        /// <param name="HSPID">仓位</param>
        /// <param name="HQty">数量</param>
        /// <param name="HRedBlueFlag">是否红蓝字</param>
        /// <param name="SourceFlag">是否扫描源单</param>
        /// <param name="HSourceBillNo">源单编号</param>
        /// <param name="HSourceBillType">源单类型</param>
        /// <param name="HExpressNumber">快递单号</param>
        /// <param name="sErrMsg">返回错误信息</param>
        /// <returns>成功，获取条码出入库临时表记录</returns>
        public Model.ClsKf_ICStockBill_WMS get_CheckTypeByBarCode_All(String sBarCode, Int64 HBillID, String HBillType, String HBillNo, String HMaker, Int64 HWhID, Int64 HSPID, Double HQty, Boolean HRedBlueFlag,
            Boolean SourceFlag, String HSourceBillNo, String HSourceBillType, Int64 HOWNERID, String HExpressNumber, ref string sErrMsg)
        {
            // Single entry point for inbound and outbound bill types. One company configuration
            // sends 1205 and 1247 scans to set_SavePonderationBillMain_Temp_RalnoTix before
            // anything else. Otherwise item barcodes go to the full
            // set_SavePonderationBillMain_Temp_BarCode, not a quick variant. Source barcodes are
            // matched against the combined inbound and outbound table below.
            Pub_Class.ClsSqlHelper ClsSql = new SQLHelper.ClsCN();
            Model.ClsKf_ICStockBill_WMS rModel = new ClsKf_ICStockBill_WMS();
            DAL.ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();

            #region "初始化返回参数"
            string sHSourceBillType = "";
            string sHSourceBillNo = "";
            Int64 sHSupID = 0;
            string sHSupName = "";
            Int64 sHDeptID = 0;
            string sHDeptName = "";
            // Only the RalnoTix path fills sHBarType.
            string sHBarType = "";
            #endregion

            Pub_Class.ClsXt_SystemParameter Bill_SystemParameter = new Pub_Class.ClsXt_SystemParameter();//获取系统参数对象
            if (!Bill_SystemParameter.ShowBill(ref sErrMsg))//判断是否获取成功系统参数记录
            {
                sErrMsg = "获取系统参数失败！ " + sErrMsg;
                return null;
            }

            #region "门店销售出库单、销售退货单"
            // Compares WMS_CampanyName with one fixed name. When it matches, the one-key setting
            // plays no part for these two bill types, because this branch returns first.
            if ((HBillType == "1205" || HBillType == "1247") && Bill_SystemParameter.omodel.WMS_CampanyName == "飞龙")
            {
                if (this.set_SavePonderationBillMain_Temp_RalnoTix(sBarCode, HBillID, HBillType, HBillNo, HMaker, HWhID, HSPID, HQty, HRedBlueFlag, SourceFlag, HSourceBillNo, HSourceBillType, HOWNERID, HExpressNumber, ref sHSourceBillNo, ref sHSourceBillType, ref sHSupID, ref sHSupName, ref sHDeptID, ref sHDeptName, ref sHBarType, ref sErrMsg))
                {
                    rModel.HBarType = sHBarType;
                    rModel.HSourceBillType = sHSourceBillType;
                    rModel.HSourceBillNo = sHSourceBillNo;

                    rModel.HSupID = sHSupID;
                    rModel.HSupName = sHSupName;
                    rModel.HDeptID = sHDeptID;
                    rModel.HDeptName = sHDeptName;
                }
                else
                {
                    // Failures on this path are prefixed only with ！, not with 扫描失败！.
                    sErrMsg = "！" + sErrMsg;
                    return null;
                }
                return rModel;
            }
            #endregion

            // N sends every scan to the full item save, which applies the inbound source lookup
            // and the outbound bill-type rules.
            if (Bill_SystemParameter.omodel.WMS_OneKeyMode.ToUpper() == "N")
            {
                #region "不开启一键保存"
                //保存条码出入库表头临时表
                if (this.set_SavePonderationBillMain_Temp_BarCode(sBarCode, HBillID, HBillType, HBillNo, HMaker, HWhID, HSPID, HQty, HRedBlueFlag, SourceFlag, HSourceBillNo, HSourceBillType, HOWNERID, ref sHSourceBillNo, ref sHSourceBillType, ref sHSupID, ref sHSupName, ref sHDeptID, ref sHDeptName, ref sErrMsg))
                {
                    rModel.HSourceBillType = sHSourceBillType;
                    rModel.HSourceBillNo = sHSourceBillNo;

                    rModel.HSupID = sHSupID;
                    rModel.HSupName = sHSupName;
                    rModel.HDeptID = sHDeptID;
                    rModel.HDeptName = sHDeptName;
                }
                else
                {
                    sErrMsg = "扫描失败！" + sErrMsg;
                    return null;
                }
                return rModel;
                #endregion
            }

            #region "开启一键保存"
            String sFlag = "蓝字";
            if (HRedBlueFlag == true)
            {
                sFlag = "红字";
            }
            else
            {
                sFlag = "蓝字";
            }

            // The scan needs at least three characters for the prefix lookup.
            DataSet ds = ClsSql.RunProcReturn(" select HSourceName,BarCodeType from Xt_BarCodeType where HSourceNumber= '" + SqlStr(sBarCode.Substring(0, 3)) + "'", "Xt_BarCodeType");
            if (ds == null || ds.Tables[0].Rows.Count == 0)
            {
                //非基础资料，源单，物料条码
                if (this.set_SavePonderationBillMain_Temp_BarCode(sBarCode, HBillID, HBillType, HBillNo, HMaker, HWhID, HSPID, HQty, HRedBlueFlag, SourceFlag, HSourceBillNo, HSourceBillType, HOWNERID, ref sHSourceBillNo, ref sHSourceBillType, ref sHSupID, ref sHSupName, ref sHDeptID, ref sHDeptName, ref sErrMsg))
                {
                    rModel.HSourceBillType = sHSourceBillType;
                    rModel.HSourceBillNo = sHSourceBillNo;

                    rModel.HSupID = sHSupID;
                    rModel.HSupName = sHSupName;
                    rModel.HDeptID = sHDeptID;
                    rModel.HDeptName = sHDeptName;
                }
                else
                {
                    sErrMsg = "扫描失败！" + sErrMsg;
                    return null;
                }
                return rModel;
            }

            String thSourceName = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceName"]);
            String tBarCodeType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["BarCodeType"]);

            // The base-data branches match the other entry points: warehouse, stock place and
            // department, each with its id parsed from the text after the prefix.
            if (tBarCodeType == "基础资料条码")
            {
                if (thSourceName == "仓库")
                {
                    ClsIF_Warehouse_View objView = new ClsIF_Warehouse_View();
                    Int32 iTemp;
                    if (Int32.TryParse(sBarCode.Remove(0, 3), out iTemp))
                    {
                        if (objView.GetInfoByID(iTemp))
                        {
                            rModel.HBarType = "仓库条码";
                            rModel.HWhID = objView.omodel.HItemID;
                            rModel.HWhNumber = objView.omodel.HNumber;
                            rModel.HWhName = objView.omodel.HName;
                            rModel.HSPFlag = objView.omodel.HIsStockMgr;
                            return rModel;
                        }
                        else
                        {
                            sErrMsg = "无效仓库条码！";
                            return null;
                        }
                    }
                    else
                    {
                        sErrMsg = "错误的仓库条码！";
                        return null;
                    }
                }
                else if (thSourceName == "仓位")
                {
                    ClsIF_StockPlace_View objView = new ClsIF_StockPlace_View();
                    Int32 iTemp;
                    if (Int32.TryParse(sBarCode.Remove(0, 3), out iTemp))
                    {
                        if (objView.GetInfoByID(iTemp))
                        {
                            rModel.HBarType = "仓位条码";
                            rModel.HSPID = objView.omodel.HItemID;
                            rModel.HSPNumber = objView.omodel.HNumber;
                            rModel.HSPName = objView.omodel.HName;
                            rModel.HWhID = objView.omodel.HWHID;
                            rModel.HWhNumber = objView.omodel.HWhNumber;
                            rModel.HWhName = objView.omodel.HWhName;
                            return rModel;
                        }
                        else
                        {
                            sErrMsg = "无效仓位条码！";
                            return null;
                        }
                    }
                    else
                    {
                        sErrMsg = "错误的仓位条码！";
                        return null;
                    }
                }
                else if (thSourceName == "部门")
                {
                    ClsIF_Department_View objView = new ClsIF_Department_View();
                    Int32 iTemp;
                    if (Int32.TryParse(sBarCode.Remove(0, 3), out iTemp))
                    {
                        if (objView.GetInfoByID(iTemp))
                        {
                            rModel.HBarType = "部门条码";
                            rModel.HDeptID = objView.omodel.HItemID;
                            rModel.HDeptNumber = objView.omodel.HNumber;
                            rModel.HDeptName = objView.omodel.HName;
                            return rModel;
                        }
                        else
                        {
                            sErrMsg = "无效部门条码！";
                            return null;
                        }
                    }
                    else
                    {
                        sErrMsg = "错误的部门条码！";
                        return null;
                    }
                }
                else
                {
                    sErrMsg = "无效基础资料条码！";
                    return null;
                }
            }
            else if (tBarCodeType == "源单条码")
            {
                // The prefix must be registered for this bill type as well.
                DataSet i_ds = ClsSql.RunProcReturn(" select HSourceName from Xt_BarCodeType where HSourceNumber= '" + SqlStr(sBarCode.Substring(0, 3)) + "' and HBillType= '" + SqlStr(HBillType) + "'", "Xt_BarCodeType");

                if (i_ds == null || i_ds.Tables[0].Rows.Count == 0)
                {
                    sErrMsg = "所扫源单条码不属于此模块源单范围！";
                    return null;
                }

                thSourceName = Pub_Class.ClsPub.isStrNull(i_ds.Tables[0].Rows[0]["HSourceName"]);
                if (SourceFlag == true)
                {
                    sErrMsg = "明细信息列表已有扫码记录，不允许多次扫描源单条码！";
                    return null;
                }

                // The WHERE text is built once, and the two receipt-notice branches append their
                // subtype filter to it.
                String sWhere = " Where 单据号 like '%" + SqlStr(sBarCode) + "'";
                DataSet ds1;
                // Covers the inbound and outbound pairs together. The chosen list is queried in
                // its branch and read in one place below.
                if (thSourceName == "生产任务单" && HBillType == "1202")//生产入库单
                {
                    ds1 = new DAL.Cls_S_IF_ICMOBill_Lite().DisSourceBillList(sWhere);
                }
                else if (thSourceName == "采购订单" && HBillType == "1201")//采购入库单
                {
                    ds1 = new DAL.Cls_S_IF_POOrderBill_Lite().DisSourceBillList(sWhere);
                }
                else if (thSourceName == "收料通知单" && HBillType == "1201")//采购入库单
                {
                    ds1 = new DAL.Cls_S_IF_POStockInBill_Lite().DisSourceBillList(sWhere + " and isnull(HBillSubType,0)=12510 ");
                }
                else if (thSourceName == "委外订单" && HBillType == "1210")//委外入库单
                {
                    ds1 = new DAL.Cls_S_IF_WWOrderBill_Lite().DisSourceBillList(sWhere);
                }
                else if (thSourceName == "收料通知单-委外" && HBillType == "1210")//委外入库单
                {
                    ds1 = new DAL.Cls_S_IF_POStockInBill_Lite().DisSourceBillList(sWhere + " and isnull(HBillSubType,0)=12511 ");
                }
                else if (thSourceName == "生产任务单-投料" && HBillType == "1204")//领料单
                {
                    ds1 = new DAL.Cls_S_IF_PPBomBillList_Lite().DisSourceBillList(sWhere);
                }
                else if (thSourceName == "销售订单" && HBillType == "1205")//销售出库单
                {
                    ds1 = new DAL.Cls_S_IF_SEOrderBill_Lite().DisSourceBillList(sWhere);
                }
                else if (thSourceName == "发货通知单" && HBillType == "1205")//销售出库单
                {
                    ds1 = new DAL.Cls_S_IF_SeOutStockBill_Lite().DisSourceBillList(sWhere);
                }
                else if (thSourceName == "委外订单-投料" && HBillType == "1211")//委外领料单
                {
                    ds1 = new DAL.Cls_S_IF_WWPPBomBill_Lite().DisSourceBillList(sWhere);
                }
                else
                {
                    sErrMsg = "源单类型名称设置不正确！";
                    return null;
                }

                // One empty-result check and one block of field copies serve every source list.
                if (ds1 == null || ds1.Tables[0].Rows.Count <= 0)
                {
                    sErrMsg = "没有返回任何记录！";
                    return null;
                }
                rModel.HBarType = "源单条码";
                rModel.HSourceBillNo = Convert.ToString(ds1.Tables[0].Rows[0]["HBillNo"]);
                rModel.HSourceBillType = Convert.ToString(ds1.Tables[0].Rows[0]["HBillType"]);
                // Convert.ToInt64 throws on values it cannot convert; no catch handles it here.
                rModel.HSupID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HSupID"]);
                rModel.HSupName = Convert.ToString(ds1.Tables[0].Rows[0]["HSupName"]);
                rModel.HDeptID = Convert.ToInt64(ds1.Tables[0].Rows[0]["HDeptID"]);
                rModel.HDeptName = Convert.ToString(ds1.Tables[0].Rows[0]["HDeptName"]);

                //保存源单信息
                if (ctl.AddNew_Source(HBillID, HBillNo, HBillType, rModel.HSourceBillNo, rModel.HSourceBillType, sFlag, ref sErrMsg))
                {
                    // Returns only after AddNew_Source has stored the source header with the
                    // red/blue text.
                    return rModel;
                }
                else
                {
                    sErrMsg = "保存源单信息失败！" + sErrMsg;
                    return null;
                }
            }
            else
            {
                sErrMsg = "无效条码类型！";
                return null;
            }
            #endregion
        }

         #region "连产连销"
        /// <summary>
        /// Scan entry for the multi-source module (连产连销). Item barcodes are saved by
        /// set_SavePonderationBillMain_Temp_BarCode_MulSource. The owner, warehouse and stock place
        /// of the stored row are then read back with h_p_Kf_GetOrgandWHSPByTemp_CLD and returned.
        /// Base-data barcodes work as in the other entry points, and source-bill barcodes are
        /// refused.
        /// </summary>
        public Model.ClsKf_ICStockBill_WMS get_CheckTypeByBarCode_MulSource(String sBarCode, Int64 HBillID, String HBillType, String HBillNo, String HMaker, Int64 HWhID, Int64 HSPID, Double HQty, Boolean HRedBlueFlag,
           String HSourceBillType, Int64 HOWNERID, Boolean sXFFlag, Boolean sJDPFlag, ref string sErrMsg)
        {
            Pub_Class.ClsSqlHelper ClsSql = new SQLHelper.ClsCN();
            Model.ClsKf_ICStockBill_WMS rModel = new ClsKf_ICStockBill_WMS();
            //判断是否开启一键保存模式
            Pub_Class.ClsXt_SystemParameter Bill_SystemParameter = new Pub_Class.ClsXt_SystemParameter();//获取系统参数对象
            if (!Bill_SystemParameter.ShowBill(ref sErrMsg))//判断是否获取成功系统参数记录
            {
                sErrMsg = "获取系统参数失败！ " + sErrMsg;
                return null;
            }
            if (Bill_SystemParameter.omodel.WMS_OneKeyMode.ToUpper() == "N")
            {
                #region "不开启一键保存"
                //保存条码出入库表头临时表
                if (this.set_SavePonderationBillMain_Temp_BarCode_MulSource(sBarCode, HBillID, HBillType, HBillNo, HMaker, HWhID, HSPID, HQty, HRedBlueFlag, HSourceBillType, HOWNERID, sXFFlag, sJDPFlag, ref sErrMsg))
                {
                    // Box-shipping rows are stored under the barcode plus -XF, so the read-back
                    // uses the same text.
                    if (sXFFlag)
                    {
                        sBarCode = sBarCode+"-XF";//为了唯一性，要求存入条码临时表的箱发条码加"-XF"
                    }
                    // Reads owner, warehouse and stock place from the row just stored. These can
                    // differ from the caller's HWhID and HSPID, because the save method works out
                    // its own.
                    DataSet ds1 = ClsSql.RunProcReturn("exec h_p_Kf_GetOrgandWHSPByTemp_CLD " + HBillID.ToString() + ",'"+SqlStr(sBarCode)+"'", "h_p_Kf_GetOrgandWHSPByTemp_CLD");                  
                    if (ds1 == null || ds1.Tables[0].Rows.Count == 0)
                    {
                        sErrMsg = "获取所扫描条码入库仓库仓位信息失败！";
                        return null;
                    }                      
                     rModel.HOWNERID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HOWNERID"]);
                     rModel.HOWNERNAME = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HOWNERNAME"]);
                     rModel.HWhID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HWhID"]);
                     rModel.HWhName = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HWhName"]);
                     rModel.HSPID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HSPID"]);
                     rModel.HSPName = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HSPName"]); 
                }
                else
                {
                    sErrMsg = "扫描失败！" + sErrMsg;
                    return null;
                }
                return rModel;
                #endregion
            }                
                //保存条码出入库表头临时表
                DataSet ds = ClsSql.RunProcReturn(" select HSourceName,BarCodeType from Xt_BarCodeType where HSourceNumber= '" + SqlStr(sBarCode.Substring(0, 3)) + "'", "Xt_BarCodeType");
                // Unknown prefixes are item barcodes, handled as in N mode. The prefix is taken
                // from the scan before any -XF suffix is added.
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    if (this.set_SavePonderationBillMain_Temp_BarCode_MulSource(sBarCode, HBillID, HBillType, HBillNo, HMaker, HWhID, HSPID, HQty, HRedBlueFlag,  HSourceBillType, HOWNERID, sXFFlag, sJDPFlag,  ref sErrMsg))
                    {
                        if (sXFFlag)
                        {
                            sBarCode = sBarCode + "-XF";//为了唯一性，要求存入条码临时表的箱发条码加"-XF"
                        }
                        DataSet ds1 = ClsSql.RunProcReturn("exec h_p_Kf_GetOrgandWHSPByTemp_CLD " + HBillID.ToString() + ",'" + SqlStr(sBarCode) + "'", "h_p_Kf_GetOrgandWHSPByTemp_CLD");
                        if (ds1 == null || ds1.Tables[0].Rows.Count == 0)
                        {
                            sErrMsg = "获取所扫描条码入库仓库仓位信息失败！";
                            return null;
                        }
                        rModel.HOWNERID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HOWNERID"]);
                        rModel.HOWNERNAME = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HOWNERNAME"]);
                        rModel.HWhID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HWhID"]);
                        rModel.HWhName = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HWhName"]);
                        rModel.HSPID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HSPID"]);
                        rModel.HSPName = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HSPName"]); 
                    }
                    else
                    {
                        sErrMsg = "扫描失败！" + sErrMsg;
                        return null;
                    }
                    return rModel;
                }
                String thSourceName = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceName"]);
                String tBarCodeType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["BarCodeType"]);

                if (tBarCodeType == "基础资料条码")
                {
                    if (thSourceName == "仓库")
                    {
                        ClsIF_Warehouse_View objView = new ClsIF_Warehouse_View();
                        Int32 iTemp;
                        if (Int32.TryParse(sBarCode.Remove(0, 3), out iTemp))
                        {
                            if (objView.GetInfoByID(iTemp))
                            {
                                rModel.HBarType = "仓库条码";
                                rModel.HWhID = objView.omodel.HItemID;
                                rModel.HWhNumber = objView.omodel.HNumber;
                                rModel.HWhName = objView.omodel.HName;
                                rModel.HSPFlag = objView.omodel.HIsStockMgr;
                                return rModel;
                            }
                            else
                            {
                                sErrMsg = "无效仓库条码！";
                                return null;
                            }
                        }
                        else
                        {
                            sErrMsg = "错误的仓库条码！";
                            return null;
                        }
                    }
                    else if (thSourceName == "仓位")
                    {
                        ClsIF_StockPlace_View objView = new ClsIF_StockPlace_View();
                        Int32 iTemp;
                        if (Int32.TryParse(sBarCode.Remove(0, 3), out iTemp))
                        {
                            if (objView.GetInfoByID(iTemp))
                            {
                                rModel.HBarType = "仓位条码";
                                rModel.HSPID = objView.omodel.HItemID;
                                rModel.HSPNumber = objView.omodel.HNumber;
                                rModel.HSPName = objView.omodel.HName;
                                rModel.HWhID = objView.omodel.HWHID;
                                rModel.HWhNumber = objView.omodel.HWhNumber;
                                rModel.HWhName = objView.omodel.HWhName;
                                return rModel;
                            }
                            else
                            {
                                sErrMsg = "无效仓位条码！";
                                return null;
                            }
                        }
                        else
                        {
                            sErrMsg = "错误的仓位条码！";
                            return null;
                        }
                    }
                    else if (thSourceName == "部门")
                    {
                        ClsIF_Department_View objView = new ClsIF_Department_View();
                        Int32 iTemp;
                        if (Int32.TryParse(sBarCode.Remove(0, 3), out iTemp))
                        {
                            if (objView.GetInfoByID(iTemp))
                            {
                                rModel.HBarType = "部门条码";
                                rModel.HDeptID = objView.omodel.HItemID;
                                rModel.HDeptNumber = objView.omodel.HNumber;
                                rModel.HDeptName = objView.omodel.HName;
                                return rModel;
                            }
                            else
                            {
                                sErrMsg = "无效部门条码！";
                                return null;
                            }
                        }
                        else
                        {
                            sErrMsg = "错误的部门条码！";
                            return null;
                        }
                    }
                    else
                    {
                        sErrMsg = "无效基础资料条码！";
                        return null;
                    }
                }
                else if (tBarCodeType == "源单条码")
                {
                   
                        // Source-bill barcodes are always refused in this module.
                        sErrMsg = "多源单模块，无须扫描源单条码！";
                        return null;     
                }
                else
                {
                    sErrMsg = "无效条码类型！";
                    return null;
                }
            
        }
        /// <summary>
        /// 保存门店连产连销临时表记录
        /// </summary>
        public bool set_SavePonderationBillMain_Temp_BarCode_MulSource(String sBarCode, Int64 HBillID, String HBillType, String HBillNo, String HMaker, Int64 HWhID, Int64 HSPID, Double HQty,
          Boolean HRedBlueFlag, String HSourceBillType, Int64 HOWNERID, Boolean sXFFlag, Boolean sJDPFlag,  ref string sErrMsg)
        {
            // Saves one finished-product barcode for the multi-source module. The barcode must be
            // a 唯一条码 whose Gy_BarCodeBill HSourceBillType is 3710. Box shipping (sXFFlag) takes
            // source line, material, warehouse and stored barcode from
            // h_p_WMS_GetICMOBillandHMaterID_XF and inserts directly. Otherwise the warehouse
            // comes from the downgraded-goods procedure (sJDPFlag) or h_p_WMS_GetBillWHID, and a
            // stock or repeat check precedes saving through Select_Qty.
            Pub_Class.ClsSqlHelper ClsSql = new SQLHelper.ClsCN();
            DAL.ClsKF_PonderationBillMain_Temp_Ctl ctl = new ClsKF_PonderationBillMain_Temp_Ctl();
            Model.ClsKF_PonderationBillMain_Temp oModel = new Model.ClsKF_PonderationBillMain_Temp();
            Double sQty = 0;
            String[] columns;
            //条码解析（防止传输器无"#"符号造成解析错误）
            if (sBarCode.CompareTo("#") > 0)
            {
                // Keeps only the text before the first '#', under the same CompareTo condition as
                // the other save methods.
                columns = sBarCode.Split(Convert.ToChar("#"));
                sBarCode = columns[0];
            }
            DAL.ClsGy_BarCodeBill_View Bill_BarCode = new DAL.ClsGy_BarCodeBill_View();
            #region "判断扫描的是否是物料条码"
            if (Bill_BarCode.GetInfoByNumber_View(sBarCode))
            {
                // The barcode type is checked in the table itself, not in the loaded view. A
                // barcode that is not stored as 唯一条码 is refused here.
                DataSet ds_S = ClsSql.RunProcReturn(" select HSourceBillType from Gy_BarCodeBill where HBarCodeType='唯一条码' and HBarCode='" + SqlStr(sBarCode) + "'", "Gy_BarCodeBill");
                if (ds_S == null || ds_S.Tables[0].Rows.Count == 0)
                {
                    sErrMsg = "条码类型不正确！";
                    return false;
                }
                // Column 0 of the first row must be exactly the text 3710; anything else,
                // including an empty value, is refused.
                if (Pub_Class.ClsPub.isStrNull(ds_S.Tables[0].Rows[0][0]) != "3710")
                {
                    sErrMsg = "条码源单信息错误，所扫条码源单类型必须为生产订单！";
                    return false;
                }
                if (sXFFlag)
                {
                    DataSet dsICMO = ClsSql.RunProcReturn("exec h_p_WMS_GetICMOBillandHMaterID_XF '" + SqlStr(sBarCode) + "' ", "h_p_WMS_GetICMOBillandHMaterID_XF");
                    if (dsICMO == null || dsICMO.Tables[0].Rows.Count == 0)
                    {
                        sErrMsg = "所扫描成品码无相关箱发生产订单，不允许箱发入库！";
                        return false;
                    }
                    // Exactly one matching box-shipping order is required; zero rows and several
                    // rows are both refused.
                    if (dsICMO.Tables[0].Rows.Count != 1)
                    {
                        sErrMsg = "所扫描成品码相关箱发生产订单不唯一，不允许箱发入库！";
                        return false;
                    }
                    // The order's id, entry, bill number and material replace the barcode's own
                    // values in the view, and the row below is built from them.
                    Bill_BarCode.omodel_View.HSourceInterID = Pub_Class.ClsPub.isLong(dsICMO.Tables[0].Rows[0]["HInterID"]);
                    Bill_BarCode.omodel_View.HSourceEntryID = Pub_Class.ClsPub.isLong(dsICMO.Tables[0].Rows[0]["HEntryID"]);
                    Bill_BarCode.omodel_View.HSourceBillNo = Pub_Class.ClsPub.isStrNull(dsICMO.Tables[0].Rows[0]["HBillNo"]);
                    Bill_BarCode.omodel_View.HMaterID = Pub_Class.ClsPub.isLong(dsICMO.Tables[0].Rows[0]["HMaterID"]);
                    // The stored barcode gets the -XF suffix, while sBarCode stays without it for
                    // the checks further down.
                    Bill_BarCode.omodel_View.HBarCode = sBarCode+"-XF";//为了唯一性，要求存入条码临时表的箱发条码加"-XF"
                    HWhID = Pub_Class.ClsPub.isLong(dsICMO.Tables[0].Rows[0]["HWhID"]);
                    // Box-shipping rows always get the order's warehouse and stock place 0,
                    // whatever the caller passed.
                    HSPID = 0;
                   
                }
            }
            else
            {
                sErrMsg = "无效条码";
                return false;
            }                
            #endregion
            // Box shipping already has its warehouse, so both warehouse procedures are skipped.
            if (sXFFlag)//箱发的情况直接跳过
            {
            }
            else
            {
                if (sJDPFlag)//降等品的情况，获取降等品的仓库 v1.2
                {
                    // The first column is not read as a status here. Any returned row supplies
                    // HWHID and HSPID directly.
                    DataSet sdsJDP = ClsSql.RunProcReturn("exec h_p_WMS_GetBillWHID_JDP '" + SqlStr(sBarCode) + "'", "h_p_WMS_GetBillWHID_JDP");
                if (sdsJDP == null || sdsJDP.Tables[0].Rows.Count == 0)
                {
                    sErrMsg = "判断并获取降等品仓库信息，未知错误！";
                    return false;
                }
                
                    HWhID = Pub_Class.ClsPub.isLong(sdsJDP.Tables[0].Rows[0]["HWHID"]);
                    HSPID = Pub_Class.ClsPub.isLong(sdsJDP.Tables[0].Rows[0]["HSPID"]);                                         
                }
                else
                {
                    //获取正确的仓库仓位 v1.2
                DataSet sds = ClsSql.RunProcReturn("exec h_p_WMS_GetBillWHID " + HBillID.ToString() + ",'" + SqlStr(HBillType) + "','" + SqlStr(sBarCode) + "'," + HWhID.ToString() + "," + HSPID.ToString(), "h_p_WMS_GetBillWHID");
                // Without the downgraded-goods flag the usual procedure applies: status 0 gives
                // warehouse and stock place, and anything else stops with HRemark.
                if (sds == null || sds.Tables[0].Rows.Count == 0)
                {
                    sErrMsg = "判断并获取仓库仓位信息，未知错误！";
                    return false;
                }
                if (Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0][0]) == 0)
                {
                    HWhID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HWHID"]);
                    HSPID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HSPID"]);

                }
                else
                {
                    sErrMsg = Pub_Class.ClsPub.isStrNull(sds.Tables[0].Rows[0]["HRemark"]);
                    return false;
                }
                }
            }
             #region "判断所扫条码是否是托盘码"

            if (Bill_BarCode.omodel_View.HBarCodeType != "托盘条码")
            {
                //条码表
                if (Bill_BarCode.omodel_View.HBarCodeType == "唯一条码" && HQty > 0 && Bill_BarCode.omodel_View.HQty < HQty)
                {
                    // Same quantity rule as the other save methods: a unique barcode's own HQty
                    // applies when the caller asks for more.
                    sQty = Bill_BarCode.omodel_View.HQty;
                }
                else
                {
                    if (HQty > 0)
                    {
                        sQty = HQty;
                    }
                    else
                    {
                        sQty = Bill_BarCode.omodel_View.HQty;
                    }
                }     
                #region "判断条码是否重复"
                // Red scans check stock for the barcode without the suffix, and blue scans run the
                // repeat check on it. A box-shipping scan is therefore compared by its plain
                // barcode here and by its -XF text again below.
                if (HRedBlueFlag == true)
                {
                    DAL.ClsKF_PonderationBillMain_Temp_View ctlview = new ClsKF_PonderationBillMain_Temp_View();
                    if (ctlview.CheckQtyByBarCode(HBillID, HBillType, sBarCode, ref HWhID, ref HSPID, sQty, ref sQty))
                    {
                    }
                    else
                    {
                        if (sQty == 0)
                        {
                            sErrMsg = "无库存！";
                            return false;
                        }
                        else
                        {
                            sErrMsg = "库存不足，已获取实际库存数量！";
                        }
                    }
                }
                else
                {
                    if (ctl.IsBarCode(sBarCode, HBillType, HRedBlueFlag, ref sQty, ref sErrMsg) == false)
                    {
                        sErrMsg = sErrMsg;
                        return false;
                    }
                }

                #endregion
            }
            #endregion                
            oModel.HInterID = HBillID;
            oModel.HBillNo = HBillNo;
            oModel.HBillType = HBillType;
            oModel.HMaker = HMaker;

            oModel.HMaterID = Bill_BarCode.omodel_View.HMaterID;
            oModel.HAuxPropID = Bill_BarCode.omodel_View.HAuxPropID;
            oModel.HErpClsID = Bill_BarCode.omodel_View.HErpClsID;
            oModel.HQty = sQty;
            // The required quantity is always 0 in this module, while the other save methods copy
            // HinitQty.
            oModel.HQtyMust = 0;

            oModel.HBarCode = Bill_BarCode.omodel_View.HBarCode;
            oModel.HBatchNo = Bill_BarCode.omodel_View.HBatchNo;
            oModel.HMTONo = Bill_BarCode.omodel_View.HMTONo;
            oModel.HWhID = HWhID;
            oModel.HStockPlaceID = HSPID;

            oModel.HSourceInterID = Bill_BarCode.omodel_View.HSourceInterID;
            oModel.HSourceEntryID = Bill_BarCode.omodel_View.HSourceEntryID;
            oModel.HSourceBillNo = Bill_BarCode.omodel_View.HSourceBillNo;
            oModel.HSourceBillType = HSourceBillType;

            oModel.HRedBlueFlag = HRedBlueFlag;
            oModel.HPieceQty = 1;
            //v1.2
            oModel.HSTOCKORGID = Bill_BarCode.omodel_View.HSTOCKORGID;
            // Stock organisation and owner come from the barcode view, not from the HOWNERID
            // argument.
            oModel.HOWNERID = Bill_BarCode.omodel_View.HOWNERID;

            // Box-shipping rows bypass Select_Qty. Only unique barcodes get an IsBarCode repeat
            // check on the -XF text, and then AddNew_Source(ref) inserts the model without a
            // separate quantity.
            if (sXFFlag)//箱发的情况直接插入临时表
            {
                ctl.oModel = oModel;
                if (Bill_BarCode.omodel_View.HBarCodeType == "唯一条码")
                {
                    if (!ctl.IsBarCode(oModel.HBarCode, oModel.HInterID, oModel.HErpClsID, oModel.HBillType))
                    {
                        sErrMsg = "存在相同条码，请勿重复扫描！";
                        return false;
                    }
                }
                if (ctl.AddNew_Source(ref sErrMsg))
                    return true;
                else
                {
                    sErrMsg = "扫描失败！" + sErrMsg;
                    return false;
                }
            }
            else
            {
                #region "出入库单扫描保存对应口库单的之前相关扫描过单据修改临时表对象"
                //保存临时表
                if (set_SavePonderationBillMain_Temp_Select_Qty(oModel, HQty, ref sErrMsg) == true)
                {
                }
                else
                {
                    // Non-box rows go through Select_Qty with the caller's original HQty, as in
                    // the other save methods.
                    sErrMsg = "扫描失败！" + sErrMsg;
                    return false;
                }

                return true;
                #endregion
            }   
        }
        #endregion
        #region  "门店销售出库单、销售退货单临时表记录"
        /// <summary>
        /// 门店销售出库单、销售退货单使用，用于生成正确的条码临时表记录
        /// </summary>
        public bool set_SavePonderationBillMain_Temp_RalnoTix(String sBarCode, Int64 HBillID, String HBillType, String HBillNo, String HMaker, Int64 HWhID, Int64 HSPID, Double HQty, Boolean HRedBlueFlag,
          Boolean SourceFlag, String HSourceBillNo, String HSourceBillType, Int64 HOWNERID, String HExpressNumber, ref string sHSourceBillNo, ref string sHSourceBillType, ref Int64 sHSupID, ref string sHSupName, ref Int64 sHDeptID, ref string sHDeptName,ref string sHBarType,  ref string sErrMsg)
        {
            // Store sales path for bill types 1205 and 1247, carried out mostly by stored
            // procedures. A scan equal to a sales-order bill number is a source scan, accepted
            // only for 1205 in multi-source mode. Any other scan is an item scan: for 1247 it
            // resolves the warehouse and calls the return procedure. For other types it needs a
            // scanned source, checks warehouse and stock place, and calls the sales-out procedure.
            Pub_Class.ClsSqlHelper ClsSql = new SQLHelper.ClsCN();

            #region "判断系统参数"
            // System parameters are loaded again here, separately from the copy the caller read.
            Pub_Class.ClsXt_SystemParameter Bill_SystemParameter = new Pub_Class.ClsXt_SystemParameter();//获取系统参数对象
            if (!Bill_SystemParameter.ShowBill(ref sErrMsg))//判断是否获取成功系统参数记录
            {
                sErrMsg = "获取系统参数失败！ " + sErrMsg;
                return false;
            }
            #endregion

            #region "扫描物料条码后判断条码源单信息"
            //判断所扫条码是否为销售订单条码
            String sFlag = "蓝字";
            // sFlag is used only in the multi-source procedure call further down.
            if (HRedBlueFlag == true)
            {
                sFlag = "红字";
            }
            else
            {
                sFlag = "蓝字";
            }
              // An exact match against the sales-order list, not a prefix or LIKE test. Any
              // returned row makes the scan a source scan.
              DataSet ds = ClsSql.RunProcReturn(" select 1 from h_v_IF_SEOrderBillList_Lite where HBillNo= '"+SqlStr(sBarCode)+ "'", "h_v_IF_SEOrderBillList_Lite");
              if (ds == null || ds.Tables[0].Rows.Count == 0)
              {
                  //扫描物料条码后条码不是源单条码
                  if (HBillType == "1247")//如果是销售退货单不用源单条码
                  {
                      //获取正确的仓库仓位 
                      DataSet  sds = ClsSql.RunProcReturn("exec h_p_WMS_GetBillWHID " + HBillID.ToString() + ",'" + SqlStr(HBillType) + "','" + SqlStr(sBarCode) + "'," + HWhID.ToString() + "," + HSPID.ToString(), "h_p_WMS_GetBillWHID");
                      // Returns resolve warehouse and stock place first. Status 0 replaces both,
                      // and anything else stops with HRemark.
                      if (sds == null || sds.Tables[0].Rows.Count == 0)
                      {
                          sErrMsg = "判断并获取仓库仓位信息，未知错误！";
                          return false;
                      }
                      if (Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0][0]) == 0)
                      {
                          HWhID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HWHID"]);
                          HSPID = Pub_Class.ClsPub.isLong(sds.Tables[0].Rows[0]["HSPID"]);

                      }
                      else
                      {
                          sErrMsg = Pub_Class.ClsPub.isStrNull(sds.Tables[0].Rows[0]["HRemark"]);

                          return false;
                      }
                      //调用销售退货单与表头记录的方法
                      DataSet ds1 = ClsSql.RunProcReturn("exec h_p_Kf_SellOutBackBill_AddTemp_RalnoTix " + HBillID.ToString() + ",'"
                          + SqlStr(HBillNo) + "','" + SqlStr(HBillType) + "','" + SqlStr(HMaker) + "','"
                          + SqlStr(sBarCode) + "'," + HQty + "," + HWhID + "," + HSPID + ",'" + HRedBlueFlag + "'," + HOWNERID + ",'" + SqlStr(HExpressNumber) + "'", "h_p_Kf_SellOutBackBill_AddTemp_RalnoTix");

                      // The return procedure receives HQty and the express number. HRedBlueFlag is
                      // concatenated as bool text, so it arrives quoted as 'True' or 'False'.
                      if (ds1 == null || ds1.Tables[0].Rows.Count == 0)
                      {
                          sErrMsg = "销售退货扫描物料，未知错误！";
                          return false;
                      }
                      if (Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0][0]) == 0)
                      {
                          // This item scan also reports HBarType 源单条码 on success, together with
                          // the source and partner values the procedure returns.
                          sHBarType = "源单条码";
                          sHSourceBillNo = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HSourceBillNo"]);
                          sHSourceBillType = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HSourceBillType"]);

                          sHSupID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HSupID"]);
                          sHSupName = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HSupName"]);
                          sHDeptID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HDeptID"]);
                          sHDeptName = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HDeptName"]);
                      }
                      else
                      {
                          sErrMsg = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HRemark"]);
                          return false;
                      }
                  }
                  else
                  {
                      // Item scans other than returns need SourceFlag true. Without a source they
                      // are refused before anything is written.
                      if (!SourceFlag)
                      {
                          sErrMsg = "销售出库不允许无源单出库，请先扫描源单！";
                          return false;
                      }
                     //判断仓库仓位是否正确
                      DataSet sdsWhid = ClsSql.RunProcReturn("exec h_p_WMS_CheckWHandSP " + HWhID.ToString() + "," + HSPID.ToString(), "h_p_WMS_CheckWHandSP");
                      // Warehouse and stock place are checked before the sales-out procedure. Only
                      // status 1 blocks.
                      if (sdsWhid == null || sdsWhid.Tables[0].Rows.Count == 0)
                      {
                          sErrMsg = "扫描物料条码存入临时表时判断仓库仓位是否正确,未知错误！";
                          return false;
                      }
                      if (Pub_Class.ClsPub.isLong(sdsWhid.Tables[0].Rows[0][0]) == 1)
                      {
                          sErrMsg = Pub_Class.ClsPub.isStrNull(sdsWhid.Tables[0].Rows[0]["HRemark"]);
                          return false;
                      }
                      //调用销售出库单与表头记录的方法
                      DataSet ds1 = ClsSql.RunProcReturn("exec h_p_Kf_SellOutBill_AddTemp_RalnoTix " + HBillID.ToString() + ",'"
                          + SqlStr(HBillNo) + "','" + SqlStr(HBillType) + "','" + SqlStr(HMaker) + "','"
                          + SqlStr(sBarCode) + "'," + HWhID + "," + HSPID + ",'" + HRedBlueFlag + "'," + HOWNERID, "h_p_Kf_SellOutBill_AddTemp_RalnoTix");

                      // The sales-out procedure gets no quantity. Only status 1 counts as an
                      // error, and on success every ref output is left unchanged.
                      if (ds1 == null || ds1.Tables[0].Rows.Count == 0)
                      {
                          sErrMsg = "销售出库扫描物料，未知错误！";
                          return false;
                      }
                      if (Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0][0]) == 1)
                      {
                          sErrMsg = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HRemark"]);
                          return false;
                      }
                  }

              }

              else
              {
                  //扫描的是源单条码
                  String thSourceBillType = "1401";
                  //销售出库单多源单模式，保存源单信息
                  if (HBillType == "1205" && Bill_SystemParameter.omodel.Kf_SellOutBill_MulSourceBill == "Y")
                  {
                      
                          // Source scans are passed with source type 1401 and the red/blue text.
                          DataSet ds1 = ClsSql.RunProcReturn("exec h_p_IF_MulSourceBill_Add_SellOut " + HBillID.ToString() + ",'" + SqlStr(HBillNo) + "','" + SqlStr(HBillType) + "','" + SqlStr(sBarCode) + "','" + thSourceBillType + "','" + sFlag + "'", "h_p_IF_MulSourceBill_Add_SellOut");
                          // Status and details are read from the procedure's second result set,
                          // Tables[1], not the first.
                          if (ds1 == null || ds1.Tables[1].Rows.Count == 0)
                          {
                              sErrMsg = "销售出库多源单模式扫描源单，未知错误！";
                              return false;
                          }
                          if (Pub_Class.ClsPub.isLong(ds1.Tables[1].Rows[0][0]) == 0)
                          {
                              sHBarType = "源单条码";
                              sHSourceBillNo = Pub_Class.ClsPub.isStrNull(ds1.Tables[1].Rows[0]["HSourceBillNo"]);
                              sHSourceBillType = Pub_Class.ClsPub.isStrNull(ds1.Tables[1].Rows[0]["HSourceBillType"]);

                              sHSupID = Pub_Class.ClsPub.isLong(ds1.Tables[1].Rows[0]["HSupID"]);
                              sHSupName = Pub_Class.ClsPub.isStrNull(ds1.Tables[1].Rows[0]["HSupName"]);
                              sHDeptID = Pub_Class.ClsPub.isLong(ds1.Tables[1].Rows[0]["HDeptID"]);
                              sHDeptName = Pub_Class.ClsPub.isStrNull(ds1.Tables[1].Rows[0]["HDeptName"]);                              
                          }
                          else
                          {
                              sErrMsg = Pub_Class.ClsPub.isStrNull(ds1.Tables[1].Rows[0]["HRemark"]);
                              return false;
                          }
                      
                  }
                  else
                  {
                      // Refuses source barcodes for any other bill type, and also when the
                      // multi-source parameter is not Y.
                      sErrMsg = "所扫源单条码不属于此模块源单范围！";
                      return false;
                  }
              }
              
            #endregion
             // Every path that has not already returned false ends here with true.
             return true;
        }

        /// <summary>
        /// 物料条码对应物料与源单物料不一致时，写入条码出入库临时表
        /// </summary>
        public bool set_SavePonderationBillMain_Temp_DifferentMater_RalnoTix(String sBarCode, Int64 HBillID, String HBillType, String HBillNo, String HMaker, Int64 HWhID, Int64 HSPID,
          Boolean HRedBlueFlag, Int64 HOWNERID, ref string sErrMsg)
        {
            // Writes a temp row for a barcode whose material differs from the source line; the
            // whole write happens inside h_p_Kf_SellOutBill_AddTemp_DifferentMater_RalnoTix.
            Pub_Class.ClsSqlHelper ClsSql = new SQLHelper.ClsCN();
            //调用往表头临时表保存记录的方法
            try
            {               
                    // HRedBlueFlag is concatenated as 'True' or 'False'. This RunProc call passes
                    // no return-info argument, so the procedure's answer is not read.
                    ClsSql.RunProc("EXEC h_p_Kf_SellOutBill_AddTemp_DifferentMater_RalnoTix " + HBillID.ToString() + ",'"
                         + SqlStr(HBillNo) + "','" + SqlStr(HBillType) + "','" + SqlStr(HMaker) + "','"
                         + SqlStr(sBarCode) + "'," + HWhID + "," + HSPID + ",'" + HRedBlueFlag + "'," + HOWNERID + "");
                    // True means only that the call did not throw.
                    return true;                
            }
            catch (Exception ex)
            {
                sErrMsg = "物料条码对应物料与源单物料不一致时，写入条码出入库临时表失败！" + ex.Message;
                return false;
            }
        }
        #endregion

        #endregion
    }
}
