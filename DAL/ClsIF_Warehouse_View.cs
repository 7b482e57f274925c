/*
 * Looks up a warehouse by HItemID in h_v_IF_Warehouse and also reads its HIsStockMgr flag.
 */
using System;
using System.Data;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 仓库（视图 h_v_IF_Warehouse）
    /// </summary>
    public class ClsIF_Warehouse_View : ClsIF_Base_View
    {
        public Model.ClsGy_Warehouse_Model omodel = new Model.ClsGy_Warehouse_Model();

        /// <summary>
        /// 仓库存在时读进 omodel 并返回 true
        /// </summary>
        public bool GetInfoByID(long HItemID)
        {
            Model.ClsGy_Warehouse_Model oModel = new Model.ClsGy_Warehouse_Model();
            // The extra column ",HIsStockMgr" makes the query select four columns.
            DataRow oRow = GetRowByID("h_v_IF_Warehouse", ",HIsStockMgr", HItemID, oModel);
            if (oRow == null)
                return false;
            oModel.HIsStockMgr = ClsPub.isBool(oRow["HIsStockMgr"]);
            // omodel changes only on a hit, so a miss leaves the previous warehouse in it.
            omodel = oModel;
            return true;
        }
    }
}
