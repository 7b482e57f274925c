using System;

namespace Model
{
    /// <summary>
    /// 委外加工入库单表头（保存到ERP时用）
    /// </summary>
    public class ClsKf_EntrustInBillMain
    {
        public long HInterID;               //单据内码
        public string HBillNo;              //单据号
        /// <summary>
        /// The organisation is held as a code string, not a numeric ID.
        /// </summary>
        public string HORGANIZATIONSNO;     //组织代码（金蝶云）
    }
}
