using System;

namespace Model
{
    /// <summary>
    /// 条码出入库临时表 KF_PonderationBillMain_Temp 的一行（扫描的条码、源单分录或盘点行）
    /// </summary>
    public class ClsKF_PonderationBillMain_Temp
    {
        #region 单据
        /// <summary>
        /// HInterID and HBillNo identify the bill being built. HSourceInterID and HSourceEntryID
        /// identify the source entry a row came from.
        /// </summary>
        public long HInterID;               //单据内码
        public string HBillNo;              //单据号
        public string HBillType;            //单据类型
        public string HMaker;               //制单人
        public bool HRedBlueFlag;           //红字
        #endregion

        #region 物料与数量
        public long HMaterID;               //物料
        public long HAuxPropID;             //辅助属性
        public long HErpClsID;              //物料属性
        public double HQty;                 //数量
        public double HQtyMust;             //应收/应发数量
        public double HPieceQty;            //件数
        public string HBarCode;             //条码
        public string HBatchNo;             //批号
        public string HMTONo;               //计划跟踪号
        #endregion

        #region 仓库
        /// <summary>
        /// HSTOCKORGID and HOWNERID have the same names and types as on ClsGy_BarCodeBill_Model.
        /// The organisation is an ID here, not the HORGANIZATIONSNO code used on bill headers.
        /// </summary>
        public long HWhID;                  //仓库
        public long HStockPlaceID;          //仓位
        public long HSTOCKORGID;            //库存组织
        public long HOWNERID;               //货主
        #endregion

        #region 源单
        public long HSourceInterID;         //源单内码
        public long HSourceEntryID;         //源单分录
        public string HSourceBillNo;        //源单号
        public string HSourceBillType;      //源单类型
        #endregion
    }
}
