using System;

namespace Model
{
    /// <summary>
    /// 采购退料单表头（金蝶云）
    /// </summary>
    public class ClsKf_POStockInBackBillMain_CLD
    {
        public long HInterID;               //单据内码
        public string HBillNo;              //单据号
        /// <summary>
        /// If never assigned, HDate stays DateTime.MinValue, the field default.
        /// </summary>
        public DateTime HDate;              //日期
        public string HORGANIZATIONSNO;     //组织代码
    }
}
