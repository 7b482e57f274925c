using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 仓库（视图 h_v_IF_Warehouse）
    /// </summary>
    public class ClsIF_Warehouse_View
    {
        public Model.ClsGy_Warehouse_Model omodel = new Model.ClsGy_Warehouse_Model();
        private ClsCN oCN = new ClsCN();

        /// <summary>
        /// 仓库存在时读进 omodel 并返回 true
        /// </summary>
        public bool GetInfoByID(long HItemID)
        {
            SqlParameter[] oParams = { MySqlParameter.CreateSqlParamter("@HItemID", SqlDbType.BigInt, HItemID) };
            DataSet ds = oCN.RunProcReturn("select HItemID,HNumber,HName,HIsStockMgr from h_v_IF_Warehouse where HItemID=@HItemID", oParams, "h_v_IF_Warehouse");
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return false;
            DataRow oRow = ds.Tables[0].Rows[0];
            omodel = new Model.ClsGy_Warehouse_Model();
            omodel.HItemID = ClsPub.isLong(oRow["HItemID"]);
            omodel.HNumber = ClsPub.isStrNull(oRow["HNumber"]);
            omodel.HName = ClsPub.isStrNull(oRow["HName"]);
            omodel.HIsStockMgr = ClsPub.isBool(oRow["HIsStockMgr"]);
            return true;
        }
    }
}
