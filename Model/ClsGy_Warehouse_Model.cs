using System;

namespace Model
{
    /// <summary>
    /// 仓库（HItemID、HNumber、HName 来自基础资料）
    /// </summary>
    public class ClsGy_Warehouse_Model : DBUtility.ClsGy_Base_Model
    {
        /// <summary>
        /// Same meaning as HSPFlag in ClsKf_ICStockBill_WMS.
        /// </summary>
        public bool HIsStockMgr;            //启用仓位管理（Gy_Warehouse.HSPFlag）
    }
}
