using System;

namespace Model
{
    /// <summary>
    /// 出入库单表头（保存到ERP时用）
    /// </summary>
    public class ClsKf_ICStockBillMain
    {
        public long HInterID;               //单据内码
        public string HBillNo;              //单据号
        /// <summary>
        /// If never assigned, HDate stays DateTime.MinValue, the field default.
        /// </summary>
        public DateTime HDate;              //日期
        public string HORGANIZATIONSNO;     //组织代码（金蝶云）
    }
}
