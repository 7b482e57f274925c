/*
 * Provides the shared lookup behind the warehouse, stock-place and department views. A subclass
 * names its view and any extra columns, and this class queries that view by HItemID. It fills
 * HItemID, HNumber and HName on the caller's model and returns the row, so the subclass can read
 * its own extra columns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 仓库、仓位、部门视图的共用部分：按 HItemID 取一行
    /// </summary>
    public class ClsIF_Base_View
    {
        private ClsCN oCN = new ClsCN();

        /// <summary>
        /// 按 HItemID 取视图 sView 的一行（HItemID、HNumber、HName 再加 sCols），并把前三列读进 oModel；
        /// 不存在（或查询出错）返回 null
        /// </summary>
        protected DataRow GetRowByID(string sView, string sCols, long HItemID, DBUtility.ClsGy_Base_Model oModel)
        {
            SqlParameter[] oParams = { MySqlParameter.CreateSqlParamter("@HItemID", SqlDbType.BigInt, HItemID) };
            // sCols must begin with a comma. For example, ",HIsStockMgr" gives select
            // HItemID,HNumber,HName,HIsStockMgr, and an empty string selects only the three shared
            // columns.
            DataSet ds = oCN.RunProcReturn("select HItemID,HNumber,HName" + sCols + " from " + sView + " where HItemID=@HItemID", oParams, sView);
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return null;
            DataRow oRow = ds.Tables[0].Rows[0];
            // These three fields are filled before returning, so subclasses only read the columns
            // they added.
            oModel.HItemID = ClsPub.isLong(oRow["HItemID"]);
            oModel.HNumber = ClsPub.isStrNull(oRow["HNumber"]);
            oModel.HName = ClsPub.isStrNull(oRow["HName"]);
            return oRow;
        }
    }
}
