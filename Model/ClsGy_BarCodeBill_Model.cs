/*
 * Plain data holder for one barcode record. Its fields have no initialisers, so a string that was
 * never filled is null rather than empty, and numbers start at 0.
 */
using System;

namespace Model
{
    /// <summary>
    /// 条码档案 Gy_BarCodeBill 的一条记录（DAL.ClsGy_BarCodeBill_View.omodel_View）
    /// </summary>
    public class ClsGy_BarCodeBill_Model
    {
        public string HBarCode;             //条码
        public string HBarCodeType;         //条码类型：唯一条码 / 托盘条码 / …
        public long HMaterID;
        public long HAuxPropID;
        public long HErpClsID;
        public double HQty;                 //条码数量
        public double HinitQty;             //应收/应发数量（调用方按源单改写）
        public string HBatchNo;
        public string HMTONo;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public long HSTOCKORGID;
        public long HOWNERID;
    }
}
