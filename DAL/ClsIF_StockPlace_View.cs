/*
 * Looks up a stock place by HItemID in h_v_IF_StockPlace and also reads the id, number and name of
 * the warehouse that owns it.
 */
using System;
using System.Data;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 仓位及其仓库（视图 h_v_IF_StockPlace）
    /// </summary>
    public class ClsIF_StockPlace_View : ClsIF_Base_View
    {
        public Model.ClsGy_StockPlace_Model omodel = new Model.ClsGy_StockPlace_Model();

        /// <summary>
        /// 仓位存在时读进 omodel 并返回 true
        /// </summary>
        public bool GetInfoByID(long HItemID)
        {
            Model.ClsGy_StockPlace_Model oModel = new Model.ClsGy_StockPlace_Model();
            // The extra column list adds the warehouse fields to the three shared columns.
            DataRow oRow = GetRowByID("h_v_IF_StockPlace", ",HWHID,HWhNumber,HWhName", HItemID, oModel);
            if (oRow == null)
                return false;
            oModel.HWHID = ClsPub.isLong(oRow["HWHID"]);
            oModel.HWhNumber = ClsPub.isStrNull(oRow["HWhNumber"]);
            oModel.HWhName = ClsPub.isStrNull(oRow["HWhName"]);
            // A fully filled local model replaces omodel only on success, so a miss leaves the
            // previous stock place readable.
            omodel = oModel;
            return true;
        }
    }
}
