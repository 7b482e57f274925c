/*
 * Adds the owning warehouse's id, number and name to the inherited item fields for a stock place.
 */
using System;

namespace Model
{
    /// <summary>
    /// 仓位及其所属仓库
    /// </summary>
    public class ClsGy_StockPlace_Model : DBUtility.ClsGy_Base_Model
    {
        public long HWHID;                  //所属仓库
        public string HWhNumber;
        public string HWhName;
    }
}
