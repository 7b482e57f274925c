/*
 * Read-only queries over a barcode scanning temp table (KF_PonderationBillMain_Temp and its view)
 * and over warehouse stock (Kf_ICInventory and its view), keyed by bill ID plus bill type, or by
 * barcode, material, warehouse and place. Each method builds named SqlParameters, mostly through
 * BillParams or GroupParams, and passes the SQL text to ClsCN.RunProcReturn. The caller's sWhere
 * is appended last. The CheckQty methods read the single result row and turn it into a yes/no
 * answer, with the quantity returned through a ref argument. The class holds no state besides its
 * ClsCN instance, so calls can come in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 条码出入库临时表与库存的查询。sWhere 是调用方给的条件（"" 或 " and …" 或 " order by …"），接在本类自己的条件后面。
    /// 查询出错返回 null（CheckQty* 返回 false）。
    /// </summary>
    public class ClsKF_PonderationBillMain_Temp_View
    {
        /// <summary>
        /// Each instance has its own connection helper, and every query in the class goes through
        /// it.
        /// </summary>
        private ClsCN oCN = new ClsCN();

        #region 参数（ClsKF_PonderationBillMain_Temp_Ctl 也用）
        //一组明细（同单据、物料、辅助属性、计划跟踪号、仓库仓位、调出仓库仓位、批号、源单分录）的条件，参数取 GroupParams
        internal const string sGroupWhere = " where HInterID=@HInterID and HBillType=@HBillType and HMaterID=@HMaterID and HAuxPropID=@HAuxPropID and HMTONo=@HMTONo" +
            " and HWhID=@HWhID and HStockPlaceID=@HStockPlaceID and HSCWHID=@HSCWHID and HSCSPID=@HSCSPID and HBatchNo=@HBatchNo" +
            " and HSourceInterID=@HSourceInterID and HSourceEntryID=@HSourceEntryID";

        /// <summary>
        /// 单据的 @HInterID、@HBillType 两个参数，后接 oMore
        /// </summary>
        internal static SqlParameter[] BillParams(long HInterID, string sBillType, params SqlParameter[] oMore)
        {
            // The two bill parameters always come first, followed by any extra ones. SqlParameters
            // are matched to the text by name, so their order does not affect the query.
            List<SqlParameter> oParams = new List<SqlParameter> {
                MySqlParameter.CreateSqlParamter("@HInterID", SqlDbType.BigInt, HInterID),
                MySqlParameter.CreateSqlParamter("@HBillType", SqlDbType.NVarChar, ClsPub.isStrNull(sBillType)) };
            // With no extra arguments, oMore is an empty array, so only the two bill parameters
            // are returned.
            oParams.AddRange(oMore);
            return oParams.ToArray();
        }

        /// <summary>
        /// sGroupWhere 的 12 个参数
        /// </summary>
        internal static SqlParameter[] GroupParams(long HInterID, string sBillType, long HMaterID, long HAuxPropID, string HMTONo, long HWhID, long HSPID, long HSCWhID, long HSCSPID,
            string HBatchNo, long HSourceInterID, long HSourceEntryID)
        {
            // Adds ten parameters to the two from BillParams. Their names must match the
            // placeholders in sGroupWhere: HSPID binds to @HStockPlaceID and HSCWhID to @HSCWHID.
            return BillParams(HInterID, sBillType,
                MySqlParameter.CreateSqlParamter("@HMaterID", SqlDbType.BigInt, HMaterID),
                MySqlParameter.CreateSqlParamter("@HAuxPropID", SqlDbType.BigInt, HAuxPropID),
                MySqlParameter.CreateSqlParamter("@HMTONo", SqlDbType.NVarChar, ClsPub.isStrNull(HMTONo)),
                MySqlParameter.CreateSqlParamter("@HWhID", SqlDbType.BigInt, HWhID),
                MySqlParameter.CreateSqlParamter("@HStockPlaceID", SqlDbType.BigInt, HSPID),
                MySqlParameter.CreateSqlParamter("@HSCWHID", SqlDbType.BigInt, HSCWhID),
                MySqlParameter.CreateSqlParamter("@HSCSPID", SqlDbType.BigInt, HSCSPID),
                MySqlParameter.CreateSqlParamter("@HBatchNo", SqlDbType.NVarChar, ClsPub.isStrNull(HBatchNo)),
                MySqlParameter.CreateSqlParamter("@HSourceInterID", SqlDbType.BigInt, HSourceInterID),
                MySqlParameter.CreateSqlParamter("@HSourceEntryID", SqlDbType.BigInt, HSourceEntryID));
        }
        #endregion

        #region 临时表
        /// <summary>
        /// 单据的全部行（带仓库、仓位名称）
        /// </summary>
        public DataSet GetInfoByID_View(long HInterID, string sBillType, string sWhere)
        {
            // Reads the view rather than the base table, so sWhere may use the name columns that
            // the view adds.
            return oCN.RunProcReturn("select * from h_v_KF_PonderationBillMain_Temp where HInterID=@HInterID and HBillType=@HBillType " + sWhere,
                BillParams(HInterID, sBillType), "h_v_KF_PonderationBillMain_Temp");
        }

        /// <summary>
        /// 单据里已扫条码的行
        /// </summary>
        public DataSet GetInfoByIDDetails_View(long HInterID, string sBillType, string sWhere)
        {
            // In SQL, HBarCode<>'' is also false when HBarCode is NULL, so rows with a NULL
            // barcode are left out as well as rows with an empty one.
            return oCN.RunProcReturn("select * from h_v_KF_PonderationBillMain_Temp where HInterID=@HInterID and HBillType=@HBillType and HBarCode<>'' " + sWhere,
                BillParams(HInterID, sBillType), "h_v_KF_PonderationBillMain_Temp");
        }

        /// <summary>
        /// 单据按明细汇总：每组（物料、辅助属性、计划跟踪号、仓库仓位、调出仓库仓位、批号、源单分录）一行，
        /// HQty 为已扫数量合计，HQtyMust 为应收/应发数量，HBarCodeCount 为条码行数
        /// </summary>
        public DataSet GetInfoByID_View_Sum(long HInterID, string sBillType, string sWhere)
        {
            // Wrapping the grouped query as derived table t lets sWhere filter on the aggregates,
            // e.g. " and HQty<HQtyMust" keeps groups that are not fully scanned. max() picks one
            // value per group for each column that is not grouped.
            return oCN.RunProcReturn("select * from (select HInterID,HBillType,max(HBillNo) as HBillNo,HMaterID,HAuxPropID,HMTONo,HWhID,HStockPlaceID,HSCWHID,HSCSPID,HBatchNo," +
                "HSourceInterID,HSourceEntryID,max(HSourceBillNo) as HSourceBillNo,max(HSourceBillType) as HSourceBillType,sum(HQty) as HQty,max(HQtyMust) as HQtyMust," +
                "sum(case when HBarCode<>'' then 1 else 0 end) as HBarCodeCount from KF_PonderationBillMain_Temp where HInterID=@HInterID and HBillType=@HBillType" +
                " group by HInterID,HBillType,HMaterID,HAuxPropID,HMTONo,HWhID,HStockPlaceID,HSCWHID,HSCSPID,HBatchNo,HSourceInterID,HSourceEntryID) t where 1=1 " + sWhere,
                BillParams(HInterID, sBillType), "KF_PonderationBillMain_Temp");
        }

        /// <summary>
        /// 盘点单：每个条码（物料、批号、仓库仓位）一行，HQty 实盘，HQtyMust 账存，HDiffQty 盘盈(+)/盘亏(-)
        /// </summary>
        public DataSet GetInfoByID_View_CheckStcok(long HInterID, string sBillType, string sWhere)
        {
            // HDiffQty example: 8 counted against a book quantity of 10 gives -2 (a loss); 12
            // against 10 gives +2.
            return oCN.RunProcReturn("select * from (select HInterID,HBillType,max(HBillNo) as HBillNo,HMaterID,HAuxPropID,HBarCode,HBatchNo,HMTONo,HWhID,HStockPlaceID," +
                "sum(HQty) as HQty,max(HQtyMust) as HQtyMust,sum(HQty)-max(HQtyMust) as HDiffQty from KF_PonderationBillMain_Temp where HInterID=@HInterID and HBillType=@HBillType" +
                " group by HInterID,HBillType,HMaterID,HAuxPropID,HBarCode,HBatchNo,HMTONo,HWhID,HStockPlaceID) t where 1=1 " + sWhere,
                BillParams(HInterID, sBillType), "KF_PonderationBillMain_Temp");
        }

        /// <summary>
        /// 临时表里这类单据的列表，每张单据一行
        /// </summary>
        public DataSet GetKf_PonderationBillMain_TempList(string sBillType, string sWhere)
        {
            // Only the bill type is bound, so every bill of that type in the temp table is listed.
            SqlParameter[] oParams = { MySqlParameter.CreateSqlParamter("@HBillType", SqlDbType.NVarChar, ClsPub.isStrNull(sBillType)) };
            // HRowCount counts all rows of a bill, including rows with no barcode. sWhere is
            // applied after grouping, so it can filter on HRowCount or HQty.
            return oCN.RunProcReturn("select * from (select HInterID,HBillType,max(HBillNo) as HBillNo,max(HMaker) as HMaker,count(*) as HRowCount,sum(HQty) as HQty" +
                " from KF_PonderationBillMain_Temp where HBillType=@HBillType group by HInterID,HBillType) t where 1=1 " + sWhere, oParams, "KF_PonderationBillMain_Temp");
        }

        /// <summary>
        /// 转换单用：临时表里这类单据的列表，按单据和所属转换单分行
        /// </summary>
        public DataSet GetKf_PonderationBillMain_TempList_ChangeBox(string sBillType, string sWhere)
        {
            SqlParameter[] oParams = { MySqlParameter.CreateSqlParamter("@HBillType", SqlDbType.NVarChar, ClsPub.isStrNull(sBillType)) };
            // A bill linked to two HRelationInterID values gives two rows, and each row counts and
            // sums only its own part of the bill.
            return oCN.RunProcReturn("select * from (select HInterID,HBillType,max(HBillNo) as HBillNo,HRelationInterID,HRelationBillNo,max(HMaker) as HMaker,count(*) as HRowCount,sum(HQty) as HQty" +
                " from KF_PonderationBillMain_Temp where HBillType=@HBillType group by HInterID,HBillType,HRelationInterID,HRelationBillNo) t where 1=1 " + sWhere, oParams, "KF_PonderationBillMain_Temp");
        }

        /// <summary>
        /// 一组明细（同 ClsKF_PonderationBillMain_Temp_Ctl 修改时的分组）里已扫的条码行
        /// </summary>
        public DataSet GetBarCodeByID_View(long HInterID, string sBillType, long HMaterID, long HAuxPropID, string HMTONo, long HWhID, long HSPID, long HSCWhID, long HSCSPID,
            string HBatchNo, long HSourceInterID, long HSourceEntryID, string sWhere)
        {
            // Uses the same 12-field match as sGroupWhere, with GroupParams supplying the values,
            // then keeps only rows that have a barcode.
            return oCN.RunProcReturn("select * from h_v_KF_PonderationBillMain_Temp" + sGroupWhere + " and HBarCode<>'' " + sWhere,
                GroupParams(HInterID, sBillType, HMaterID, HAuxPropID, HMTONo, HWhID, HSPID, HSCWhID, HSCSPID, HBatchNo, HSourceInterID, HSourceEntryID), "h_v_KF_PonderationBillMain_Temp");
        }

        /// <summary>
        /// 条码在这张单据里的数量（sBatchNo 不为空时只算这个批号），通过 sRelQty 返回；单据里没有这个条码返回 false
        /// </summary>
        public bool CheckQtyByBarCodeBill(long HInterID, string sBillType, string sBatchNo, string sBarCode, ref double sRelQty)
        {
            // @HBatchNo and @HBarCode are appended after the two bill parameters that the SQL also
            // uses.
            SqlParameter[] oParams = BillParams(HInterID, sBillType,
                MySqlParameter.CreateSqlParamter("@HBatchNo", SqlDbType.NVarChar, ClsPub.isStrNull(sBatchNo)),
                MySqlParameter.CreateSqlParamter("@HBarCode", SqlDbType.NVarChar, ClsPub.isStrNull(sBarCode)));
            // When @HBatchNo is empty, the batch filter matches every batch. isnull turns the sum
            // of no rows into 0.
            DataSet ds = oCN.RunProcReturn("select count(*) as HCount,isnull(sum(HQty),0) as HQty from KF_PonderationBillMain_Temp where HInterID=@HInterID and HBillType=@HBillType" +
                " and HBarCode=@HBarCode and (@HBatchNo='' or HBatchNo=@HBatchNo)", oParams, "KF_PonderationBillMain_Temp");
            // On a query error this returns false and leaves sRelQty unchanged.
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return false;
            sRelQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
            // Existence is decided by the row count, not by the quantity, so a barcode whose rows
            // sum to 0 still returns true.
            return ClsPub.isLong(ds.Tables[0].Rows[0]["HCount"]) > 0;
        }
        #endregion

        #region 库存（Kf_ICInventory，每个条码在每个仓库仓位的结存）
        /// <summary>
        /// 条码的物料在这个仓库（HSPID 不为 0 时只看这个仓位）的库存
        /// </summary>
        public DataSet Get_ICInventoryByBarCodeList(string sBarCode, long HWHID, long HSPID, string sWhere)
        {
            SqlParameter[] oParams = {
                MySqlParameter.CreateSqlParamter("@HBarCode", SqlDbType.NVarChar, ClsPub.isStrNull(sBarCode)),
                MySqlParameter.CreateSqlParamter("@HWHID", SqlDbType.BigInt, HWHID),
                MySqlParameter.CreateSqlParamter("@HSPID", SqlDbType.BigInt, HSPID) };
            // Matches stock of the barcode's material in every batch and under every barcode, not
            // only stock booked under this barcode. HSPID 0 means all places in the warehouse.
            return oCN.RunProcReturn("select * from h_v_Kf_ICInventory where HMaterID in (select HMaterID from Gy_BarCodeBill where HBarCode=@HBarCode)" +
                " and HWHID=@HWHID and (@HSPID=0 or HSPID=@HSPID) " + sWhere, oParams, "h_v_Kf_ICInventory");
        }

        /// <summary>
        /// 物料在这个仓库（HWhID 为 0 时所有仓库）的库存
        /// </summary>
        public DataSet Get_ICInventoryByMaterID(long HMaterID, long HWhID, string sWhere)
        {
            SqlParameter[] oParams = {
                MySqlParameter.CreateSqlParamter("@HMaterID", SqlDbType.BigInt, HMaterID),
                MySqlParameter.CreateSqlParamter("@HWHID", SqlDbType.BigInt, HWhID) };
            // HWhID 0 means all warehouses. Unlike the barcode lookup above, the warehouse here is
            // optional.
            return oCN.RunProcReturn("select * from h_v_Kf_ICInventory where HMaterID=@HMaterID and (@HWHID=0 or HWHID=@HWHID) " + sWhere, oParams, "h_v_Kf_ICInventory");
        }

        /// <summary>
        /// 条码在各仓库的库存（仓位合计）
        /// </summary>
        public DataSet GetICInventoryByBarCode_View(string sWhere)
        {
            // Sums the places within each warehouse, so one row per barcode, material, auxiliary
            // property, batch, MTO number and warehouse. sWhere applies to these summed rows.
            return oCN.RunProcReturn("select * from (select HBarCode,HMaterID,HAuxPropID,HBatchNo,HMTONo,HWHID,max(HWhNumber) as HWhNumber,max(HWhName) as HWhName,sum(HQty) as HQty" +
                " from h_v_Kf_ICInventory group by HBarCode,HMaterID,HAuxPropID,HBatchNo,HMTONo,HWHID) t where 1=1 " + sWhere, "h_v_Kf_ICInventory");
        }

        /// <summary>
        /// 条码在各仓库仓位的库存
        /// </summary>
        public DataSet GetICInventoryByBarCodeSP_View(string sWhere)
        {
            // Returns one row per inventory row, with no grouping, so a barcode held in several
            // places gives several rows.
            return oCN.RunProcReturn("select * from h_v_Kf_ICInventory where 1=1 " + sWhere, "h_v_Kf_ICInventory");
        }

        /// <summary>
        /// 条码档案（条码的物料）
        /// </summary>
        public DataSet GetMaterByBarCode_View(string sWhere)
        {
            return oCN.RunProcReturn("select * from Gy_BarCodeBill where 1=1 " + sWhere, "Gy_BarCodeBill");
        }

        /// <summary>
        /// 条码档案及条码所在仓库仓位（HStockQty 为该处库存，不在库时仓库仓位为空）
        /// </summary>
        public DataSet GetMaterByBarCodeSP_View(string sWhere)
        {
            // The left join keeps barcodes that have no stock as a single row with null location
            // columns and HStockQty 0. A barcode stored in two places gives two rows.
            return oCN.RunProcReturn("select * from (select b.HBarCode,b.HBarCodeType,b.HMaterID,b.HAuxPropID,b.HQty,b.HBatchNo,b.HMTONo,i.HWHID,i.HWhNumber,i.HWhName,i.HSPID,i.HSPNumber,i.HSPName," +
                "isnull(i.HQty,0) as HStockQty from Gy_BarCodeBill b left join h_v_Kf_ICInventory i on i.HBarCode=b.HBarCode) t where 1=1 " + sWhere, "Gy_BarCodeBill");
        }

        /// <summary>
        /// 条码的物料在这个仓库仓位、辅助属性、批号、计划跟踪号下的库存够不够 sQty：够返回 true，sRelQty = sQty；
        /// 不够返回 false，sRelQty = 实际库存（没有库存为 0）
        /// </summary>
        public bool CheckQtyByBarCode(string sBarCode, long HWHID, long HSPID, long HAuxPropID, string sBatchNo, string HMTONo, double sQty, ref double sRelQty)
        {
            SqlParameter[] oParams = {
                MySqlParameter.CreateSqlParamter("@HBarCode", SqlDbType.NVarChar, ClsPub.isStrNull(sBarCode)),
                MySqlParameter.CreateSqlParamter("@HWHID", SqlDbType.BigInt, HWHID),
                MySqlParameter.CreateSqlParamter("@HSPID", SqlDbType.BigInt, HSPID),
                MySqlParameter.CreateSqlParamter("@HAuxPropID", SqlDbType.BigInt, HAuxPropID),
                MySqlParameter.CreateSqlParamter("@HBatchNo", SqlDbType.NVarChar, ClsPub.isStrNull(sBatchNo)),
                MySqlParameter.CreateSqlParamter("@HMTONo", SqlDbType.NVarChar, ClsPub.isStrNull(HMTONo)) };
            // Unlike Get_ICInventoryByBarCodeList, every dimension is matched exactly here, so
            // HSPID 0 matches only rows whose place is 0. The sum covers all barcodes of the
            // material.
            DataSet ds = oCN.RunProcReturn("select isnull(sum(HQty),0) as HQty from Kf_ICInventory where HMaterID in (select HMaterID from Gy_BarCodeBill where HBarCode=@HBarCode)" +
                " and HWHID=@HWHID and HSPID=@HSPID and HAuxPropID=@HAuxPropID and HBatchNo=@HBatchNo and HMTONo=@HMTONo", oParams, "Kf_ICInventory");
            // On a query error, sRelQty is set to 0 so the caller does not keep a stale value.
            if (ds == null || ds.Tables[0].Rows.Count == 0)
            {
                sRelQty = 0;
                return false;
            }
            double dStock = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
            // Example: with stock 10 and sQty 5, this returns true and sRelQty is 5.
            if (dStock >= sQty)
            {
                sRelQty = sQty;
                return true;
            }
            // Example: with stock 3 and sQty 5, this returns false and sRelQty is 3. A negative
            // stock of -2 is reported as 0.
            sRelQty = dStock > 0 ? dStock : 0;
            return false;
        }

        /// <summary>
        /// 条码（唯一条码）出库：条码所在的仓库仓位通过 HWHID、HSPID 返回（有多处时取库存最多的一处）；
        /// 可出数量 = 该处库存 − 这张单据里已扫的这个条码数量。够 sQty 返回 true，sRelQty = sQty；
        /// 不够返回 false，sRelQty = 可出数量（没有库存为 0）。调用方可以把同一个变量传给 sQty 和 sRelQty
        /// </summary>
        public bool CheckQtyByBarCode(long HInterID, string sBillType, string sBarCode, ref long HWHID, ref long HSPID, double sQty, ref double sRelQty)
        {
            // The barcode parameter is used twice: once in the temp table subquery and once in the
            // inventory filter.
            SqlParameter[] oParams = BillParams(HInterID, sBillType, MySqlParameter.CreateSqlParamter("@HBarCode", SqlDbType.NVarChar, ClsPub.isStrNull(sBarCode)));
            // Only places with positive stock are returned, largest first. The used quantity
            // counts this barcode everywhere in the bill, whatever the warehouse or place of those
            // rows.
            DataSet ds = oCN.RunProcReturn("select HWHID,HSPID,HQty,(select isnull(sum(t.HQty),0) from KF_PonderationBillMain_Temp t" +
                " where t.HInterID=@HInterID and t.HBillType=@HBillType and t.HBarCode=@HBarCode) as HUsedQty" +
                " from Kf_ICInventory where HBarCode=@HBarCode and HQty>0 order by HQty desc", oParams, "Kf_ICInventory");
            // When no place has positive stock, HWHID and HSPID keep the caller's values and
            // sRelQty becomes 0.
            if (ds == null || ds.Tables[0].Rows.Count == 0)
            {
                sRelQty = 0;
                return false;
            }
            DataRow oRow = ds.Tables[0].Rows[0];
            // Only the first row is used, so stock held in other places is never added in.
            HWHID = ClsPub.isLong(oRow["HWHID"]);
            HSPID = ClsPub.isLong(oRow["HSPID"]);
            // Example: stock 10 with 4 already scanned leaves 6. For sQty 5 this returns true with
            // sRelQty 5; for sQty 8 it returns false with sRelQty 6.
            double dLeft = ClsPub.isDoule(oRow["HQty"]) - ClsPub.isDoule(oRow["HUsedQty"]);
            if (dLeft >= sQty)
            {
                // sQty is a value copy made at the call, so writing sRelQty does not change the
                // amount already compared, even when both are the same variable.
                sRelQty = sQty;
                return true;
            }
            // If the bill already holds more than the stock (e.g. 12 scanned against 10), the
            // negative remainder is reported as 0.
            sRelQty = dLeft > 0 ? dLeft : 0;
            return false;
        }
        #endregion
    }
}
