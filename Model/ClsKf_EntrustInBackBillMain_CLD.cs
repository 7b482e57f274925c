using System;

namespace Model
{
    /// <summary>
    /// 委外退料单表头（金蝶云）
    /// </summary>
    public class ClsKf_EntrustInBackBillMain_CLD
    {
        public long HInterID;               //单据内码
        public string HBillNo;              //单据号
        /// <summary>
        /// The organisation is a code string here, unlike numeric organisation IDs.
        /// </summary>
        public string HORGANIZATIONSNO;     //组织代码
    }
}
