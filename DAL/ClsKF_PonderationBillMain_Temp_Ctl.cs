/*
 * Maintains the rows of barcode in/out bills in KF_PonderationBillMain_Temp, where each bill is
 * identified by HInterID plus HBillType. Three kinds of row share the table. Scanned rows carry a
 * barcode and a non-zero HQty. Placeholder rows, copied from source-bill entries or stock counts,
 * have HQty 0 and the required quantity in HQtyMust. A pallet barcode expands into one row per
 * child barcode. A scan either fills a placeholder or adds a row, and deleting a scan restores a
 * placeholder when its entry would otherwise disappear. Write methods catch errors and return
 * false, reporting the reason in sErrMsg or ClsPub.sExeReturnInfo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;
using static DAL.ClsKF_PonderationBillMain_Temp_View;

namespace DAL
{
    /// <summary>
    /// 条码出入库临时表 KF_PonderationBillMain_Temp 的写入：扫描行（oModel）、源单分录行、托盘子条码行、盘点行，
    /// 修改与删除，以及重复条码判断。返回 true 为成功；IsBarCode* 返回 true 表示条码还不在单据里。
    /// 源单分录行是还没扫条码的行（HBarCode 为空，HQty 为 0，HQtyMust 为应收/应发数量）。
    /// </summary>
    public class ClsKF_PonderationBillMain_Temp_Ctl
    {
        /// <summary>
        /// Callers fill this row before calling the AddNew methods and the pallet methods, which
        /// read their values from it.
        /// </summary>
        public Model.ClsKF_PonderationBillMain_Temp oModel = new Model.ClsKF_PonderationBillMain_Temp();
        /// <summary>
        /// One helper serves every method, and the transactions in AddNew_CheckStock and
        /// CopyGroupRow run on it.
        /// </summary>
        private ClsCN oCN = new ClsCN();

        //单据里条码 @HBarCode 扫进的行（托盘条码连同它的子条码）；数量为 0 的行（还没盘到的盘点账存行）不算扫过
        private const string sScanWhere = " where HInterID=@HInterID and HBillType=@HBillType and HQty<>0" +
            " and (HBarCode=@HBarCode or HBarCode in (select HBarCode from Gy_BarCodeBill where HPackBarCode=@HBarCode))";

        //新增一行的全部列
        private const string sInsert = "insert into KF_PonderationBillMain_Temp (HInterID,HBillNo,HBillType,HMaker,HMaterID,HAuxPropID,HErpClsID,HQty,HQtyMust,HBarCode,HBatchNo,HMTONo," +
            "HWhID,HStockPlaceID,HSCWHID,HSCSPID,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRedBlueFlag,HPieceQty,HSTOCKORGID,HOWNERID,HRelationInterID,HRelationBillNo)";

        #region 新增一行
        /// <summary>
        /// 插入 oRow 一行，数量为 dQty。出错抛出异常
        /// </summary>
        private void InsertRow(Model.ClsKF_PonderationBillMain_Temp oRow, double dQty, long lSCWHID, long lSCSPID, long lRelationInterID, string sRelationBillNo)
        {
            // BillParams supplies @HInterID and @HBillType, and the remaining parameters fill
            // every other column. The quantity comes from dQty, not from oRow.HQty.
            SqlParameter[] oParams = BillParams(oRow.HInterID, oRow.HBillType,
                MySqlParameter.CreateSqlParamter("@HBillNo", SqlDbType.NVarChar, ClsPub.isStrNull(oRow.HBillNo)),
                MySqlParameter.CreateSqlParamter("@HMaker", SqlDbType.NVarChar, ClsPub.isStrNull(oRow.HMaker)),
                MySqlParameter.CreateSqlParamter("@HMaterID", SqlDbType.BigInt, oRow.HMaterID),
                MySqlParameter.CreateSqlParamter("@HAuxPropID", SqlDbType.BigInt, oRow.HAuxPropID),
                MySqlParameter.CreateSqlParamter("@HErpClsID", SqlDbType.BigInt, oRow.HErpClsID),
                MySqlParameter.CreateSqlParamter("@HQty", SqlDbType.Float, dQty),
                MySqlParameter.CreateSqlParamter("@HQtyMust", SqlDbType.Float, oRow.HQtyMust),
                MySqlParameter.CreateSqlParamter("@HBarCode", SqlDbType.NVarChar, ClsPub.isStrNull(oRow.HBarCode)),
                MySqlParameter.CreateSqlParamter("@HBatchNo", SqlDbType.NVarChar, ClsPub.isStrNull(oRow.HBatchNo)),
                MySqlParameter.CreateSqlParamter("@HMTONo", SqlDbType.NVarChar, ClsPub.isStrNull(oRow.HMTONo)),
                MySqlParameter.CreateSqlParamter("@HWhID", SqlDbType.BigInt, oRow.HWhID),
                MySqlParameter.CreateSqlParamter("@HStockPlaceID", SqlDbType.BigInt, oRow.HStockPlaceID),
                MySqlParameter.CreateSqlParamter("@HSCWHID", SqlDbType.BigInt, lSCWHID),
                MySqlParameter.CreateSqlParamter("@HSCSPID", SqlDbType.BigInt, lSCSPID),
                MySqlParameter.CreateSqlParamter("@HSourceInterID", SqlDbType.BigInt, oRow.HSourceInterID),
                MySqlParameter.CreateSqlParamter("@HSourceEntryID", SqlDbType.BigInt, oRow.HSourceEntryID),
                MySqlParameter.CreateSqlParamter("@HSourceBillNo", SqlDbType.NVarChar, ClsPub.isStrNull(oRow.HSourceBillNo)),
                MySqlParameter.CreateSqlParamter("@HSourceBillType", SqlDbType.NVarChar, ClsPub.isStrNull(oRow.HSourceBillType)),
                MySqlParameter.CreateSqlParamter("@HRedBlueFlag", SqlDbType.Bit, oRow.HRedBlueFlag),
                MySqlParameter.CreateSqlParamter("@HPieceQty", SqlDbType.Float, oRow.HPieceQty),
                MySqlParameter.CreateSqlParamter("@HSTOCKORGID", SqlDbType.BigInt, oRow.HSTOCKORGID),
                MySqlParameter.CreateSqlParamter("@HOWNERID", SqlDbType.BigInt, oRow.HOWNERID),
                MySqlParameter.CreateSqlParamter("@HRelationInterID", SqlDbType.BigInt, lRelationInterID),
                MySqlParameter.CreateSqlParamter("@HRelationBillNo", SqlDbType.NVarChar, ClsPub.isStrNull(sRelationBillNo)));
            // The VALUES list must keep the same order as the column list in sInsert. Errors are
            // not caught here; they reach the caller's try block.
            oCN.RunProc(sInsert + " values (@HInterID,@HBillNo,@HBillType,@HMaker,@HMaterID,@HAuxPropID,@HErpClsID,@HQty,@HQtyMust,@HBarCode,@HBatchNo,@HMTONo," +
                "@HWhID,@HStockPlaceID,@HSCWHID,@HSCSPID,@HSourceInterID,@HSourceEntryID,@HSourceBillNo,@HSourceBillType,@HRedBlueFlag,@HPieceQty,@HSTOCKORGID,@HOWNERID,@HRelationInterID,@HRelationBillNo)", oParams);
        }

        /// <summary>
        /// 新增 oModel 一行
        /// </summary>
        public bool AddNew(ref string sErrMsg)
        {
            // Inserts with oModel's own quantity through the same path as a split insert.
            return AddNew_sQty(oModel.HQty, ref sErrMsg);
        }

        /// <summary>
        /// 复制 oModel 一行，数量改为 sQty（条码分装）
        /// </summary>
        public bool AddNew_sQty(double sQty, ref string sErrMsg)
        {
            try
            {
                // Source-warehouse, source-place and relation columns are written as 0 or empty on
                // this path.
                InsertRow(oModel, sQty, 0, 0, 0, "");
                return true;
            }
            catch (Exception ex)
            {
                // The database message is appended to a fixed prefix.
                sErrMsg = "保存条码临时表失败！" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 新增 oModel 一行（带源单信息）
        /// </summary>
        public bool AddNew_Source(ref string sErrMsg)
        {
            // Takes the same single-insert path as AddNew.
            return AddNew_sQty(oModel.HQty, ref sErrMsg);
        }

        /// <summary>
        /// 扫描的条码存入单据：单据里同一源单分录还有没扫条码的源单分录行时，把条码写进那一行，否则新增一行。
        /// 数量取 oModel.HQty，为 0 时取 sQty（扫描时输入的数量）
        /// </summary>
        public bool AddNew_Source(double sQty, ref string sErrMsg)
        {
            // For example, oModel.HQty 0 with sQty 5 stores 5, while oModel.HQty 3 stores 3
            // whatever sQty is.
            double dQty = oModel.HQty != 0 ? oModel.HQty : sQty;
            // A placeholder row belongs to this bill, has the scanned row's source entry and a
            // non-zero source id, and has no barcode yet.
            string sWhere = " where HInterID=@HInterID and HBillType=@HBillType and HSourceInterID=@HSourceInterID and HSourceEntryID=@HSourceEntryID" +
                " and HSourceInterID<>0 and isnull(HBarCode,'')=''";
            try
            {
                List<SqlParameter> oParams = new List<SqlParameter>(BillParams(oModel.HInterID, oModel.HBillType,
                    MySqlParameter.CreateSqlParamter("@HSourceInterID", SqlDbType.BigInt, oModel.HSourceInterID),
                    MySqlParameter.CreateSqlParamter("@HSourceEntryID", SqlDbType.BigInt, oModel.HSourceEntryID)));
                // Counting first decides between filling an existing placeholder and adding a new
                // row.
                DataSet ds = oCN.RunProcReturn("select count(*) from KF_PonderationBillMain_Temp" + sWhere, oParams.ToArray(), "KF_PonderationBillMain_Temp");
                if (ds == null)
                {
                    // A null result means the query failed, and the helper's last message is
                    // reported.
                    sErrMsg = "保存条码临时表失败！" + ClsPub.sExeReturnInfo;
                    return false;
                }
                if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 0)
                {
                    // If there is no placeholder, for example because the entry has already been
                    // scanned or there is no source, a full new row is inserted.
                    InsertRow(oModel, dQty, 0, 0, 0, "");
                    return true;
                }
                // The update needs these extra parameters on top of the ones used for counting.
                oParams.Add(MySqlParameter.CreateSqlParamter("@HBarCode", SqlDbType.NVarChar, ClsPub.isStrNull(oModel.HBarCode)));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HQty", SqlDbType.Float, dQty));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HMaker", SqlDbType.NVarChar, ClsPub.isStrNull(oModel.HMaker)));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HBatchNo", SqlDbType.NVarChar, ClsPub.isStrNull(oModel.HBatchNo)));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HMTONo", SqlDbType.NVarChar, ClsPub.isStrNull(oModel.HMTONo)));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HWhID", SqlDbType.BigInt, oModel.HWhID));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HStockPlaceID", SqlDbType.BigInt, oModel.HStockPlaceID));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HPieceQty", SqlDbType.Float, oModel.HPieceQty));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HSTOCKORGID", SqlDbType.BigInt, oModel.HSTOCKORGID));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HOWNERID", SqlDbType.BigInt, oModel.HOWNERID));
                // HQtyMust and the source columns are not in the SET list, so the placeholder
                // keeps its required quantity. The same filter is reused, so every matching
                // placeholder takes this barcode and quantity.
                oCN.RunProc("update KF_PonderationBillMain_Temp set HBarCode=@HBarCode,HQty=@HQty,HMaker=@HMaker,HBatchNo=@HBatchNo,HMTONo=@HMTONo,HWhID=@HWhID," +
                    "HStockPlaceID=@HStockPlaceID,HPieceQty=@HPieceQty,HSTOCKORGID=@HSTOCKORGID,HOWNERID=@HOWNERID" + sWhere, oParams.ToArray());
                return true;
            }
            catch (Exception ex)
            {
                sErrMsg = "保存条码临时表失败！" + ex.Message;
                return false;
            }
        }
        #endregion

        #region 托盘条码
        /// <summary>
        /// 托盘条码：托盘下每个子条码新增一行。单据、仓库仓位、货主取 oModel；物料、数量、批号取子条码档案；
        /// 源单取子条码档案（bSelect 为 true 时取 oModel 扫描时选定的源单分录）
        /// </summary>
        private bool AddPackRows(bool bSelect, ref string sErrMsg)
        {
            try
            {
                List<SqlParameter> oParams = new List<SqlParameter>();
                oParams.Add(MySqlParameter.CreateSqlParamter("@HBarCode", SqlDbType.NVarChar, ClsPub.isStrNull(oModel.HBarCode)));
                // Counts the child barcodes whose HPackBarCode is the scanned pallet code.
                DataSet ds = oCN.RunProcReturn("select count(*) from Gy_BarCodeBill where HPackBarCode=@HBarCode", oParams.ToArray(), "Gy_BarCodeBill");
                if (ds == null)
                {
                    sErrMsg = "保存托盘条码失败！" + ClsPub.sExeReturnInfo;
                    return false;
                }
                if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 0)
                {
                    // A pallet with no children is refused, because the insert below would add
                    // nothing.
                    sErrMsg = "托盘条码下没有子条码！";
                    return false;
                }
                // Bill parameters are added to the same list, so @HBarCode (the pallet code) stays
                // available for the insert's WHERE clause.
                oParams.AddRange(BillParams(oModel.HInterID, oModel.HBillType, MySqlParameter.CreateSqlParamter("@HBillNo", SqlDbType.NVarChar, ClsPub.isStrNull(oModel.HBillNo))));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HMaker", SqlDbType.NVarChar, ClsPub.isStrNull(oModel.HMaker)));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HWhID", SqlDbType.BigInt, oModel.HWhID));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HStockPlaceID", SqlDbType.BigInt, oModel.HStockPlaceID));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HSourceBillType", SqlDbType.NVarChar, ClsPub.isStrNull(oModel.HSourceBillType)));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HRedBlueFlag", SqlDbType.Bit, oModel.HRedBlueFlag));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HSTOCKORGID", SqlDbType.BigInt, oModel.HSTOCKORGID));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HOWNERID", SqlDbType.BigInt, oModel.HOWNERID));
                // By default each child row keeps its own source from the barcode record, with
                // HQtyMust 0.
                string sSource = "isnull(b.HSourceInterID,0),isnull(b.HSourceEntryID,0),isnull(b.HSourceBillNo,''),0";
                if (bSelect)
                {
                    // When the user picked a source entry, every child row gets that entry and its
                    // HQtyMust instead.
                    sSource = "@HSourceInterID,@HSourceEntryID,@HSourceBillNo,@HQtyMust";
                    oParams.Add(MySqlParameter.CreateSqlParamter("@HSourceInterID", SqlDbType.BigInt, oModel.HSourceInterID));
                    oParams.Add(MySqlParameter.CreateSqlParamter("@HSourceEntryID", SqlDbType.BigInt, oModel.HSourceEntryID));
                    oParams.Add(MySqlParameter.CreateSqlParamter("@HSourceBillNo", SqlDbType.NVarChar, ClsPub.isStrNull(oModel.HSourceBillNo)));
                    oParams.Add(MySqlParameter.CreateSqlParamter("@HQtyMust", SqlDbType.Float, oModel.HQtyMust));
                }
                // Inserts one row per child barcode, for example three rows for a pallet with
                // three children. The pallet code itself gets no row, and HPieceQty is fixed at 1.
                oCN.RunProc("insert into KF_PonderationBillMain_Temp (HInterID,HBillNo,HBillType,HMaker,HMaterID,HAuxPropID,HErpClsID,HQty,HBarCode,HBatchNo,HMTONo," +
                    "HWhID,HStockPlaceID,HSourceBillType,HRedBlueFlag,HPieceQty,HSTOCKORGID,HOWNERID,HSourceInterID,HSourceEntryID,HSourceBillNo,HQtyMust)" +
                    " select @HInterID,@HBillNo,@HBillType,@HMaker,isnull(b.HMaterID,0),isnull(b.HAuxPropID,0),isnull(b.HErpClsID,0),isnull(b.HQty,0),b.HBarCode," +
                    "isnull(b.HBatchNo,''),isnull(b.HMTONo,''),@HWhID,@HStockPlaceID,@HSourceBillType,@HRedBlueFlag,1,@HSTOCKORGID,@HOWNERID," + sSource +
                    " from Gy_BarCodeBill b where b.HPackBarCode=@HBarCode", oParams.ToArray());
                return true;
            }
            catch (Exception ex)
            {
                sErrMsg = "保存托盘条码失败！" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 托盘条码：子条码各新增一行，源单取子条码档案
        /// </summary>
        public bool AddNew_More(ref string sErrMsg)
        {
            // Each child row keeps the source stored on its own barcode record.
            return AddPackRows(false, ref sErrMsg);
        }

        /// <summary>
        /// 托盘条码（扫描出入库）：子条码各新增一行，源单分录和应收/应发数量取 oModel
        /// </summary>
        public bool AddNew_More_Select(ref string sErrMsg)
        {
            // Each child row takes the source entry picked during scanning.
            return AddPackRows(true, ref sErrMsg);
        }
        #endregion

        #region 源单分录
        /// <summary>
        /// 源单（IF_SourceBillMain/IF_SourceBillSub）的每条分录在新单据里新增一行源单分录行，已有的分录不重复加。
        /// lPlanMode 为 1 时应发数量 = 单位用量 × dPPQty（按套领料），否则取分录数量
        /// </summary>
        private bool AddSourceRows(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, string sRedBlueflag,
            string sMaker, double dPPQty, long lPlanMode, long lRelationInterID, string sRelationBillNo, ref string sErrMsg)
        {
            try
            {
                List<SqlParameter> oParams = new List<SqlParameter>();
                oParams.Add(MySqlParameter.CreateSqlParamter("@HSourceBillNo", SqlDbType.NVarChar, ClsPub.isStrNull(sSourceBillNo)));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HSourceBillType", SqlDbType.NVarChar, ClsPub.isStrNull(sSourceBillType)));
                // Looking up the source header first gives a clear "does not exist" message
                // instead of silently inserting nothing.
                DataSet ds = oCN.RunProcReturn("select HInterID from IF_SourceBillMain where HBillNo=@HSourceBillNo and HBillType=@HSourceBillType", oParams.ToArray(), "IF_SourceBillMain");
                if (ds == null)
                {
                    sErrMsg = "保存源单信息失败！" + ClsPub.sExeReturnInfo;
                    return false;
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sErrMsg = "源单不存在！" + sSourceBillNo;
                    return false;
                }
                // The new bill's id, type and number are added to the list after the source
                // parameters.
                oParams.AddRange(BillParams(sNewInterID, sNewBillType, MySqlParameter.CreateSqlParamter("@HBillNo", SqlDbType.NVarChar, ClsPub.isStrNull(sNewBillNo))));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HMaker", SqlDbType.NVarChar, ClsPub.isStrNull(sMaker)));
                // Only the exact text "红字" sets the red flag; any other value, including "蓝字",
                // gives blue.
                oParams.Add(MySqlParameter.CreateSqlParamter("@HRedBlueFlag", SqlDbType.Bit, sRedBlueflag == "红字"));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HPPQty", SqlDbType.Float, dPPQty));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HPlanMode", SqlDbType.BigInt, lPlanMode));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HRelationInterID", SqlDbType.BigInt, lRelationInterID));
                oParams.Add(MySqlParameter.CreateSqlParamter("@HRelationBillNo", SqlDbType.NVarChar, ClsPub.isStrNull(sRelationBillNo)));
                // Each entry becomes a placeholder row with HQty 0 and an empty barcode. With
                // @HPlanMode 1, HUnitQty 2 and @HPPQty 10, HQtyMust is 20; with any other mode it
                // is the entry's HQty. The NOT EXISTS guard skips entries already in the bill, so
                // scanning the same source bill twice adds nothing the second time.
                oCN.RunProc("insert into KF_PonderationBillMain_Temp (HInterID,HBillNo,HBillType,HMaker,HMaterID,HAuxPropID,HErpClsID,HQty,HQtyMust,HBarCode,HBatchNo,HMTONo," +
                    "HWhID,HStockPlaceID,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRedBlueFlag,HPieceQty,HRelationInterID,HRelationBillNo)" +
                    " select @HInterID,@HBillNo,@HBillType,@HMaker,isnull(s.HMaterID,0),isnull(s.HAuxPropID,0),isnull(s.HErpClsID,0),0," +
                    "case when @HPlanMode=1 then isnull(s.HUnitQty,0)*@HPPQty else isnull(s.HQty,0) end,'',isnull(s.HBatchNo,''),isnull(s.HMTONo,'')," +
                    "isnull(s.HWhID,0),isnull(s.HSPID,0),m.HInterID,s.HEntryID,m.HBillNo,m.HBillType,@HRedBlueFlag,0,@HRelationInterID,@HRelationBillNo" +
                    " from IF_SourceBillMain m join IF_SourceBillSub s on s.HInterID=m.HInterID" +
                    " where m.HBillNo=@HSourceBillNo and m.HBillType=@HSourceBillType" +
                    " and not exists (select 1 from KF_PonderationBillMain_Temp t where t.HInterID=@HInterID and t.HBillType=@HBillType" +
                    " and t.HSourceInterID=m.HInterID and t.HSourceEntryID=s.HEntryID)", oParams.ToArray());
                return true;
            }
            catch (Exception ex)
            {
                sErrMsg = "保存源单信息失败！" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 扫描源单：源单的分录存入新单据（sRedBlueflag 为 "红字" 或 "蓝字"）
        /// </summary>
        public bool AddNew_Source(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, string sRedBlueflag, ref string sErrMsg)
        {
            // Used for plain source scans: no maker, no set quantity, plan mode 0 and no relation.
            return AddSourceRows(sNewInterID, sNewBillNo, sNewBillType, sSourceBillNo, sSourceBillType, sRedBlueflag, "", 0, 0, 0, "", ref sErrMsg);
        }

        /// <summary>
        /// 转换单扫描源单：源单的分录存入新单据，并记下制单人和所属转换单（sInterID、sBillNo）
        /// </summary>
        public bool AddNew_Source_ChangeBox(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, string sRedBlueflag,
            long sInterID, string sBillNo, string sMaker, ref string sErrMsg)
        {
            // Records sMaker, and stores sInterID and sBillNo as the relation fields on every row
            // added.
            return AddSourceRows(sNewInterID, sNewBillNo, sNewBillType, sSourceBillNo, sSourceBillType, sRedBlueflag, sMaker, 0, 0, sInterID, sBillNo, ref sErrMsg);
        }

        /// <summary>
        /// 领料单扫描投料单：投料单的分录存入新单据；sPlanMode 为 1 时按 sPPQty 套计算应发数量
        /// </summary>
        public bool AddNew_Source_MateOut(long sNewInterID, string sNewBillNo, string sNewBillType, string sSourceBillNo, string sSourceBillType, string sRedBlueflag,
            string sMaker, double sPPQty, long sPlanMode, ref string sErrMsg)
        {
            // Passes the set count and plan mode through, so a plan mode of 1 scales HUnitQty by
            // sPPQty.
            return AddSourceRows(sNewInterID, sNewBillNo, sNewBillType, sSourceBillNo, sSourceBillType, sRedBlueflag, sMaker, sPPQty, sPlanMode, 0, "", ref sErrMsg);
        }
        #endregion

        #region 盘点
        /// <summary>
        /// 盘点：重新取仓库（HSPID 不为 0 时只取该仓位）的账存，每条库存新增一行（HQtyMust 为账存，HQty 为 0）；
        /// 单据里已扫描的行保留
        /// </summary>
        public bool AddNew_CheckStock(long HInterID, string HBillNo, string sBillType, long HWHID, long HSPID, ref string sErrMsg)
        {
            // This parameter array is used only by the insert; the delete gets its own BillParams
            // array.
            SqlParameter[] oParams = BillParams(HInterID, sBillType,
                MySqlParameter.CreateSqlParamter("@HBillNo", SqlDbType.NVarChar, ClsPub.isStrNull(HBillNo)),
                MySqlParameter.CreateSqlParamter("@HWHID", SqlDbType.BigInt, HWHID),
                MySqlParameter.CreateSqlParamter("@HSPID", SqlDbType.BigInt, HSPID));
            try
            {
                // The delete and the insert commit together, so a failed refresh keeps the old
                // count rows.
                oCN.BeginTran();
                // Removes every row with HQty 0, which includes the previous count's book rows.
                // Scanned rows, whose HQty is non-zero, stay.
                oCN.RunProc("delete from KF_PonderationBillMain_Temp where HInterID=@HInterID and HBillType=@HBillType and HQty=0", BillParams(HInterID, sBillType));
                // An @HSPID of 0 takes every place in the warehouse. Inventory rows with zero
                // quantity are skipped, and HQtyMust receives the book quantity.
                oCN.RunProc("insert into KF_PonderationBillMain_Temp (HInterID,HBillNo,HBillType,HMaterID,HAuxPropID,HQty,HQtyMust,HBarCode,HBatchNo,HMTONo,HWhID,HStockPlaceID)" +
                    " select @HInterID,@HBillNo,@HBillType,isnull(i.HMaterID,0),isnull(i.HAuxPropID,0),0,i.HQty,isnull(i.HBarCode,''),isnull(i.HBatchNo,''),isnull(i.HMTONo,'')," +
                    "i.HWHID,isnull(i.HSPID,0) from Kf_ICInventory i where i.HWHID=@HWHID and (@HSPID=0 or i.HSPID=@HSPID) and i.HQty<>0", oParams);
                oCN.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back both statements before reporting the error.
                oCN.RollBack();
                sErrMsg = "取盘点账存失败！" + ex.Message;
                return false;
            }
        }
        #endregion

        #region 修改一组明细的条码
        /// <summary>
        /// 以一组明细的第一行为样本，删掉这组的行（bAll 为 false 时只删条码 sBarCode 的行），再按样本新增条码 sBarCode、数量 sQty 的一行
        /// </summary>
        private bool CopyGroupRow(bool bAll, long HInterID, long HMaterID, long HAuxPropID, string HMTONo, long HWhID, long HSPID, long HSCWhID, long HSCSPID, string HBatchNo,
            long HSourceInterID, long HSourceEntryID, string sBarCode, string sBillType, double sQty, ref string sErrMsg)
        {
            // GroupParams matches the sGroupWhere filter for this material, warehouse, place,
            // batch and source entry.
            List<SqlParameter> oParams = new List<SqlParameter>(GroupParams(HInterID, sBillType, HMaterID, HAuxPropID, HMTONo, HWhID, HSPID, HSCWhID, HSCSPID, HBatchNo,
                HSourceInterID, HSourceEntryID));
            // The group is read outside the transaction, only to get a sample row.
            DataSet ds = oCN.RunProcReturn("select * from KF_PonderationBillMain_Temp" + sGroupWhere, oParams.ToArray(), "KF_PonderationBillMain_Temp");
            if (ds == null)
            {
                sErrMsg = "修改条码临时表失败！" + ClsPub.sExeReturnInfo;
                return false;
            }
            // An empty group is an error, because there is no row to copy from.
            if (ds.Tables[0].Rows.Count == 0)
            {
                sErrMsg = "没有找到要修改的条码临时表记录！";
                return false;
            }
            // The first row supplies the bill number, maker, HErpClsID, HQtyMust, source bill
            // fields, flag, piece count, organisation and owner. The key fields come from the
            // parameters.
            DataRow oRow = ds.Tables[0].Rows[0];
            Model.ClsKF_PonderationBillMain_Temp oNew = new Model.ClsKF_PonderationBillMain_Temp();
            oNew.HInterID = HInterID;
            oNew.HBillNo = ClsPub.isStrNull(oRow["HBillNo"]);
            oNew.HBillType = sBillType;
            oNew.HMaker = ClsPub.isStrNull(oRow["HMaker"]);
            oNew.HMaterID = HMaterID;
            oNew.HAuxPropID = HAuxPropID;
            oNew.HErpClsID = ClsPub.isLong(oRow["HErpClsID"]);
            oNew.HQtyMust = ClsPub.isDoule(oRow["HQtyMust"]);
            oNew.HBarCode = sBarCode;
            oNew.HBatchNo = HBatchNo;
            oNew.HMTONo = HMTONo;
            oNew.HWhID = HWhID;
            oNew.HStockPlaceID = HSPID;
            oNew.HSourceInterID = HSourceInterID;
            oNew.HSourceEntryID = HSourceEntryID;
            oNew.HSourceBillNo = ClsPub.isStrNull(oRow["HSourceBillNo"]);
            oNew.HSourceBillType = ClsPub.isStrNull(oRow["HSourceBillType"]);
            oNew.HRedBlueFlag = ClsPub.isBool(oRow["HRedBlueFlag"]);
            oNew.HPieceQty = ClsPub.isDoule(oRow["HPieceQty"]);
            oNew.HSTOCKORGID = ClsPub.isLong(oRow["HSTOCKORGID"]);
            oNew.HOWNERID = ClsPub.isLong(oRow["HOWNERID"]);
            // With bAll true, the whole group is deleted. For example, rows for barcodes A and B
            // are both removed and a single sBarCode row is inserted.
            string sDelete = "delete from KF_PonderationBillMain_Temp" + sGroupWhere;
            if (!bAll)
            {
                // With bAll false, only rows with this barcode are deleted, so rows for other
                // barcodes in the group stay. @HBarCode is added only because this clause uses it.
                sDelete = sDelete + " and HBarCode=@HBarCode";
                oParams.Add(MySqlParameter.CreateSqlParamter("@HBarCode", SqlDbType.NVarChar, ClsPub.isStrNull(sBarCode)));
            }
            try
            {
                // The delete and the insert run on the same oCN between BeginTran and Commit, so
                // the group is not left empty if the insert fails.
                oCN.BeginTran();
                oCN.RunProc(sDelete, oParams.ToArray());
                // The source warehouse and source place come from the arguments, while the
                // relation fields are copied from the sample row.
                InsertRow(oNew, sQty, HSCWhID, HSCSPID, ClsPub.isLong(oRow["HRelationInterID"]), ClsPub.isStrNull(oRow["HRelationBillNo"]));
                oCN.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback restores the deleted rows.
                oCN.RollBack();
                sErrMsg = "修改条码临时表失败！" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 重新复制：这组明细只留一行，条码 sBarCode、数量 sQty
        /// </summary>
        public bool AddNew_Clear_ChangGui(long HInterID, long HMaterID, long HAuxPropID, string HMTONo, long HWhID, long HSPID, long HSCWhID, long HSCSPID, string HBatchNo,
            long HSourceInterID, long HSourceEntryID, string sBarCode, string sBillType, double sQty, ref string sErrMsg)
        {
            // Replaces the whole group with one row.
            return CopyGroupRow(true, HInterID, HMaterID, HAuxPropID, HMTONo, HWhID, HSPID, HSCWhID, HSCSPID, HBatchNo, HSourceInterID, HSourceEntryID, sBarCode, sBillType, sQty, ref sErrMsg);
        }

        /// <summary>
        /// 修改：这组明细里条码 sBarCode 的行换成数量 sQty 的一行，其它条码的行不动
        /// </summary>
        public bool AddNew_More_ChangGui(long HInterID, long HMaterID, long HAuxPropID, string HMTONo, long HWhID, long HSPID, long HSCWhID, long HSCSPID, string HBatchNo,
            long HSourceInterID, long HSourceEntryID, string sBarCode, string sBillType, double sQty, ref string sErrMsg)
        {
            // Replaces only this barcode's rows within the group.
            return CopyGroupRow(false, HInterID, HMaterID, HAuxPropID, HMTONo, HWhID, HSPID, HSCWhID, HSCSPID, HBatchNo, HSourceInterID, HSourceEntryID, sBarCode, sBillType, sQty, ref sErrMsg);
        }
        #endregion

        #region 更新相关上级单据内码
        /// <summary>
        /// 单据全部行的相关上级单据内码（HRelationInterID）改为表头内码 HInterID
        /// </summary>
        public bool UpDateByRelationInterID(long HInterID, string sBillType)
        {
            SqlParameter[] oParams = BillParams(HInterID, sBillType);
            try
            {
                // Afterwards every row of the bill refers to the bill itself as its relation.
                oCN.RunProc("update KF_PonderationBillMain_Temp set HRelationInterID=@HInterID where HInterID=@HInterID and HBillType=@HBillType", oParams);
                return true;
            }
            catch (Exception ex)
            {
                // On failure the message goes to ClsPub.sExeReturnInfo, because this method has no
                // sErrMsg.
                ClsPub.sExeReturnInfo = ex.Message;
                return false;
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除单据的全部行
        /// </summary>
        public bool DeleteBillList(long HInterID)
        {
            SqlParameter[] oParams = { MySqlParameter.CreateSqlParamter("@HInterID", SqlDbType.BigInt, HInterID) };
            // The filter has no bill type, so rows of every HBillType with this HInterID are
            // removed.
            return Delete("delete from KF_PonderationBillMain_Temp where HInterID=@HInterID", oParams);
        }

        /// <summary>
        /// 删除单据里条码 sBarCode 扫进的行（托盘条码连同它的子条码）。条码扫在源单分录上（有应收/应发数量）、
        /// 这条分录又没有别的行留下时，这条分录留一行没扫条码的源单分录行。
        /// 先按删除前的行每条分录新增一行，再删除，结果与数据库处理行的先后无关
        /// </summary>
        public bool DeleteByBarCode(long HInterID, string sBarCode, string sBillType)
        {
            SqlParameter[] oParams = BillParams(HInterID, sBillType, MySqlParameter.CreateSqlParamter("@HBarCode", SqlDbType.NVarChar, ClsPub.isStrNull(sBarCode)));
            // Runs as one batch: the insert first, then the delete. The new placeholder has HQty 0
            // and an empty barcode, so the delete's sScanWhere filter cannot match it. Example:
            // entry E has one row for barcode A with HQty 3 and HQtyMust 10 → a placeholder with
            // HQtyMust 10 is added, then A's row is removed. If E also has a row for barcode B, or
            // already has a row with HQty 0, no placeholder is added. AND binds before OR in the
            // NOT EXISTS condition.
            return Delete(sInsert + " select HInterID,max(HBillNo),HBillType,max(HMaker),max(HMaterID),max(HAuxPropID),max(HErpClsID),0,max(HQtyMust),'',max(HBatchNo),max(HMTONo)," +
                "max(HWhID),max(HStockPlaceID),max(HSCWHID),max(HSCSPID),HSourceInterID,HSourceEntryID,max(HSourceBillNo),max(HSourceBillType),HRedBlueFlag,max(HPieceQty)," +
                "max(HSTOCKORGID),max(HOWNERID),max(HRelationInterID),max(HRelationBillNo) from KF_PonderationBillMain_Temp s" + sScanWhere + " and HSourceInterID<>0 and HQtyMust<>0" +
                " and not exists (select 1 from KF_PonderationBillMain_Temp t where t.HInterID=@HInterID and t.HBillType=@HBillType" +
                " and t.HSourceInterID=s.HSourceInterID and t.HSourceEntryID=s.HSourceEntryID" +
                " and (t.HQty=0 or t.HBarCode<>@HBarCode and t.HBarCode not in (select HBarCode from Gy_BarCodeBill where HPackBarCode=@HBarCode)))" +
                " group by HInterID,HBillType,HSourceInterID,HSourceEntryID,HRedBlueFlag;delete from KF_PonderationBillMain_Temp" + sScanWhere, oParams);
        }

        /// <summary>
        /// 删除单据里同一物料、辅助属性、计划跟踪号、源单分录的行
        /// </summary>
        public bool DeleteByInterIDAndSource(long HInterID, long HMaterID, long HAuxPropID, string HMTONo, long HSourceInterID, long HSourceEntryID, string sBillType)
        {
            SqlParameter[] oParams = BillParams(HInterID, sBillType,
                MySqlParameter.CreateSqlParamter("@HMaterID", SqlDbType.BigInt, HMaterID),
                MySqlParameter.CreateSqlParamter("@HAuxPropID", SqlDbType.BigInt, HAuxPropID),
                MySqlParameter.CreateSqlParamter("@HMTONo", SqlDbType.NVarChar, ClsPub.isStrNull(HMTONo)),
                MySqlParameter.CreateSqlParamter("@HSourceInterID", SqlDbType.BigInt, HSourceInterID),
                MySqlParameter.CreateSqlParamter("@HSourceEntryID", SqlDbType.BigInt, HSourceEntryID));
            // HMTONo must match exactly. Batch, warehouse and barcode are not in the filter, so
            // every barcode of that material on the entry is removed.
            return Delete("delete from KF_PonderationBillMain_Temp where HInterID=@HInterID and HBillType=@HBillType and HMaterID=@HMaterID and HAuxPropID=@HAuxPropID" +
                " and HMTONo=@HMTONo and HSourceInterID=@HSourceInterID and HSourceEntryID=@HSourceEntryID", oParams);
        }

        private bool Delete(string sSQL, SqlParameter[] oParams)
        {
            try
            {
                // Errors go to ClsPub.sExeReturnInfo rather than being thrown.
                oCN.RunProc(sSQL, oParams);
                return true;
            }
            catch (Exception ex)
            {
                ClsPub.sExeReturnInfo = ex.Message;
                return false;
            }
        }
        #endregion

        #region 重复条码判断
        /// <summary>
        /// 单据里还没有扫这个托盘条码，也没有扫它的子条码时返回 true
        /// </summary>
        public bool IsBarCode_Pack(string sBarCode, long HInterID, string sBillType)
        {
            SqlParameter[] oParams = BillParams(HInterID, sBillType, MySqlParameter.CreateSqlParamter("@HBarCode", SqlDbType.NVarChar, ClsPub.isStrNull(sBarCode)));
            // sScanWhere matches the pallet code and every child code, counting only rows with
            // non-zero HQty.
            DataSet ds = oCN.RunProcReturn("select 1 from KF_PonderationBillMain_Temp" + sScanWhere, oParams, "KF_PonderationBillMain_Temp");
            // A failed query returns false, so the pallet is treated as already scanned.
            return ds != null && ds.Tables[0].Rows.Count == 0;
        }

        /// <summary>
        /// 单据里还没有扫这个条码时返回 true（数量为 0 的盘点账存行不算；HErpClsID 是条码物料的属性，一个条码只有一个物料，不参与判断）
        /// </summary>
        public bool IsBarCode(string sBarCode, long HInterID, long HErpClsID, string sBillType)
        {
            SqlParameter[] oParams = BillParams(HInterID, sBillType, MySqlParameter.CreateSqlParamter("@HBarCode", SqlDbType.NVarChar, ClsPub.isStrNull(sBarCode)));
            // Only this exact code is checked, not pallet children. Count rows with HQty 0 do not
            // block the scan.
            DataSet ds = oCN.RunProcReturn("select 1 from KF_PonderationBillMain_Temp where HInterID=@HInterID and HBillType=@HBillType and HBarCode=@HBarCode and HQty<>0", oParams, "KF_PonderationBillMain_Temp");
            // A failed query returns false, the same as a duplicate.
            return ds != null && ds.Tables[0].Rows.Count == 0;
        }

        /// <summary>
        /// 条码还有没扫完的数量时返回 true：可扫数量 = 条码数量 − 同类单据（同红蓝字）临时表里这个条码已扫的数量；
        /// sQty 大于可扫数量时改成可扫数量。已扫完返回 false，原因在 sErrMsg
        /// </summary>
        public bool IsBarCode(string sBarCode, string sBillType, bool bRedBlueFlag, ref double sQty, ref string sErrMsg)
        {
            SqlParameter[] oParams = {
                MySqlParameter.CreateSqlParamter("@HBarCode", SqlDbType.NVarChar, ClsPub.isStrNull(sBarCode)),
                MySqlParameter.CreateSqlParamter("@HBillType", SqlDbType.NVarChar, ClsPub.isStrNull(sBillType)),
                MySqlParameter.CreateSqlParamter("@HRedBlueFlag", SqlDbType.Bit, bRedBlueFlag) };
            // The used quantity is summed over every bill of this type and colour, not only the
            // bill being edited.
            DataSet ds = oCN.RunProcReturn("select (select isnull(sum(HQty),0) from Gy_BarCodeBill where HBarCode=@HBarCode) as HBarQty," +
                "(select isnull(sum(HQty),0) from KF_PonderationBillMain_Temp where HBarCode=@HBarCode and HBillType=@HBillType and HRedBlueFlag=@HRedBlueFlag) as HUsedQty", oParams, "KF_PonderationBillMain_Temp");
            if (ds == null || ds.Tables[0].Rows.Count == 0)
            {
                sErrMsg = "判断条码是否重复失败！" + ClsPub.sExeReturnInfo;
                return false;
            }
            // Example: barcode quantity 10 and used 7 give 3 left. Used 10 gives 0, which is
            // refused.
            double dLeft = ClsPub.isDoule(ds.Tables[0].Rows[0]["HBarQty"]) - ClsPub.isDoule(ds.Tables[0].Rows[0]["HUsedQty"]);
            if (dLeft <= 0)
            {
                sErrMsg = "存在相同条码，请勿重复扫描！";
                return false;
            }
            // With 3 left and sQty 5, sQty is cut down to 3 and the scan still succeeds.
            if (sQty > dLeft)
                sQty = dLeft;
            return true;
        }
        #endregion
    }
}
