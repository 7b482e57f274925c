/*
 * Looks up one barcode record in Gy_BarCodeBill by its exact code and copies the row into the
 * public omodel_View, which callers read after a true result. A false result leaves omodel_View
 * untouched, so whatever an earlier lookup stored is still there.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 条码档案 Gy_BarCodeBill 的查询
    /// </summary>
    public class ClsGy_BarCodeBill_View
    {
        public Model.ClsGy_BarCodeBill_Model omodel_View = new Model.ClsGy_BarCodeBill_Model();
        private ClsCN oCN = new ClsCN();

        #region 按条码取条码档案
        /// <summary>
        /// 条码存在时把它的档案读进 omodel_View 并返回 true；不存在（或查询出错）返回 false
        /// </summary>
        public bool GetInfoByNumber_View(string sBarCode)
        {
            SqlParameter[] oParams = { MySqlParameter.CreateSqlParamter("@HBarCode", SqlDbType.NVarChar, ClsPub.isStrNull(sBarCode)) };
            DataSet ds = oCN.RunProcReturn("select HBarCode,HBarCodeType,HMaterID,HAuxPropID,HErpClsID,HQty,HBatchNo,HMTONo,HSourceInterID,HSourceEntryID,HSourceBillNo,HSTOCKORGID,HOWNERID" +
                " from Gy_BarCodeBill where HBarCode=@HBarCode", oParams, "Gy_BarCodeBill");
            // If several records share the code, only the first row returned is used.
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return false;
            DataRow oRow = ds.Tables[0].Rows[0];
            // A new model is created so that no field from a previous barcode carries over into
            // this one.
            omodel_View = new Model.ClsGy_BarCodeBill_Model();
            omodel_View.HBarCode = ClsPub.isStrNull(oRow["HBarCode"]);
            omodel_View.HBarCodeType = ClsPub.isStrNull(oRow["HBarCodeType"]);
            omodel_View.HMaterID = ClsPub.isLong(oRow["HMaterID"]);
            omodel_View.HAuxPropID = ClsPub.isLong(oRow["HAuxPropID"]);
            omodel_View.HErpClsID = ClsPub.isLong(oRow["HErpClsID"]);
            omodel_View.HQty = ClsPub.isDoule(oRow["HQty"]);
            // HinitQty starts equal to HQty, so the record's original quantity stays available if
            // HQty is changed later.
            omodel_View.HinitQty = omodel_View.HQty;
            omodel_View.HBatchNo = ClsPub.isStrNull(oRow["HBatchNo"]);
            omodel_View.HMTONo = ClsPub.isStrNull(oRow["HMTONo"]);
            omodel_View.HSourceInterID = ClsPub.isLong(oRow["HSourceInterID"]);
            omodel_View.HSourceEntryID = ClsPub.isLong(oRow["HSourceEntryID"]);
            omodel_View.HSourceBillNo = ClsPub.isStrNull(oRow["HSourceBillNo"]);
            omodel_View.HSTOCKORGID = ClsPub.isLong(oRow["HSTOCKORGID"]);
            omodel_View.HOWNERID = ClsPub.isLong(oRow["HOWNERID"]);
            return true;
        }
        #endregion
    }
}
