using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 仓位及其仓库（视图 h_v_IF_StockPlace）
    /// </summary>
    public class ClsIF_StockPlace_View
    {
        public Model.ClsGy_StockPlace_Model omodel = new Model.ClsGy_StockPlace_Model();
        private ClsCN oCN = new ClsCN();

        /// <summary>
        /// 仓位存在时读进 omodel 并返回 true
        /// </summary>
        public bool GetInfoByID(long HItemID)
        {
            SqlParameter[] oParams = { MySqlParameter.CreateSqlParamter("@HItemID", SqlDbType.BigInt, HItemID) };
            DataSet ds = oCN.RunProcReturn("select HItemID,HNumber,HName,HWHID,HWhNumber,HWhName from h_v_IF_StockPlace where HItemID=@HItemID", oParams, "h_v_IF_StockPlace");
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return false;
            DataRow oRow = ds.Tables[0].Rows[0];
            omodel = new Model.ClsGy_StockPlace_Model();
            omodel.HItemID = ClsPub.isLong(oRow["HItemID"]);
            omodel.HNumber = ClsPub.isStrNull(oRow["HNumber"]);
            omodel.HName = ClsPub.isStrNull(oRow["HName"]);
            omodel.HWHID = ClsPub.isLong(oRow["HWHID"]);
            omodel.HWhNumber = ClsPub.isStrNull(oRow["HWhNumber"]);
            omodel.HWhName = ClsPub.isStrNull(oRow["HWhName"]);
            return true;
        }
    }
}
