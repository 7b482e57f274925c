using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 部门（视图 h_v_IF_Department）
    /// </summary>
    public class ClsIF_Department_View
    {
        public Model.ClsGy_Department_Model omodel = new Model.ClsGy_Department_Model();
        private ClsCN oCN = new ClsCN();

        /// <summary>
        /// 部门存在时读进 omodel 并返回 true
        /// </summary>
        public bool GetInfoByID(long HItemID)
        {
            SqlParameter[] oParams = { MySqlParameter.CreateSqlParamter("@HItemID", SqlDbType.BigInt, HItemID) };
            DataSet ds = oCN.RunProcReturn("select HItemID,HNumber,HName from h_v_IF_Department where HItemID=@HItemID", oParams, "h_v_IF_Department");
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return false;
            DataRow oRow = ds.Tables[0].Rows[0];
            omodel = new Model.ClsGy_Department_Model();
            omodel.HItemID = ClsPub.isLong(oRow["HItemID"]);
            omodel.HNumber = ClsPub.isStrNull(oRow["HNumber"]);
            omodel.HName = ClsPub.isStrNull(oRow["HName"]);
            return true;
        }
    }
}
