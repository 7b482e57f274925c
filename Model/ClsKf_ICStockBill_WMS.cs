/*
 * One flat result object for any scanned barcode. HBarType records the kind of barcode, and the
 * other fields hold whatever bill, supplier, department, warehouse, place and owner data that scan
 * produced. Fields that were not set keep their default of null, 0 or false.
 */
using System;

namespace Model
{
    /// <summary>
    /// 扫描一个条码的结果：条码类别，以及它带出的源单、供应商、部门、仓库、仓位、货主
    /// </summary>
    public class ClsKf_ICStockBill_WMS
    {
        public string HBarType;             //条码类别：仓库条码 / 仓位条码 / 部门条码 / 源单条码

        #region 源单
        public string HSourceBillType;
        public string HSourceBillNo;
        public long HSupID;
        public string HSupName;
        public long HDeptID;
        public string HDeptNumber;
        public string HDeptName;
        #endregion

        #region 仓库、仓位、货主
        public long HWhID;
        public string HWhNumber;
        public string HWhName;
        public bool HSPFlag;                //仓库启用仓位管理
        public long HSPID;
        public string HSPNumber;
        public string HSPName;
        public long HOWNERID;
        public string HOWNERNAME;
        #endregion
    }
}
