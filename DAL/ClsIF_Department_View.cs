/*
 * Looks up a department by HItemID in h_v_IF_Department through the base GetRowByID, with no extra
 * columns.
 */
using System;
using System.Data;

namespace DAL
{
    /// <summary>
    /// 部门（视图 h_v_IF_Department）
    /// </summary>
    public class ClsIF_Department_View : ClsIF_Base_View
    {
        public Model.ClsGy_Department_Model omodel = new Model.ClsGy_Department_Model();

        /// <summary>
        /// 部门存在时读进 omodel 并返回 true
        /// </summary>
        public bool GetInfoByID(long HItemID)
        {
            Model.ClsGy_Department_Model oModel = new Model.ClsGy_Department_Model();
            if (GetRowByID("h_v_IF_Department", "", HItemID, oModel) == null)
                return false;
            // omodel is replaced only after a hit, so a miss leaves the previous department in
            // place.
            omodel = oModel;
            return true;
        }
    }
}
