/*
 * Holds system parameter values as public string fields, one per parameter key, grouped by bill
 * kind. Every Kf_ kind has AutoCheck, ERPMode and MustQtyCtl, and all but the four Other… kinds
 * add MulSourceBill. FIFOCtl exists only for the MateOut, EntrustOut and SellOut bills, and the
 * WMS_ entries are not tied to any one bill kind. Every field starts as an empty string rather
 * than null, so string methods work on a value that was never loaded.
 */
namespace Pub_Class
{
    /// <summary>
    /// 系统参数：每个字段名就是 Xt_SystemParameter 的 HKey，初值 ""（调用方直接 .ToUpper()）
    /// </summary>
    public class ClsXt_SystemParameterMain
    {
        public string Kf_POStockInBackBill_AutoCheck = "";
        public string Kf_POStockInBackBill_ERPMode = "";
        public string Kf_POStockInBackBill_MustQtyCtl = "";
        public string Kf_POStockInBackBill_MulSourceBill = "";
        public string Kf_POStockInBill_AutoCheck = "";
        public string Kf_POStockInBill_ERPMode = "";
        public string Kf_POStockInBill_MustQtyCtl = "";
        public string Kf_POStockInBill_MulSourceBill = "";
        public string Kf_MateOutBill_AutoCheck = "";
        public string Kf_MateOutBill_ERPMode = "";
        public string Kf_MateOutBill_MustQtyCtl = "";
        public string Kf_MateOutBill_FIFOCtl = "";
        /// <summary>
        /// AutoBarCode exists only for the MateOut bill.
        /// </summary>
        public string Kf_MateOutBill_AutoBarCode = "";
        public string Kf_MateOutBill_MulSourceBill = "";
        public string Kf_MateOutBackBill_AutoCheck = "";
        public string Kf_MateOutBackBill_ERPMode = "";
        public string Kf_MateOutBackBill_MustQtyCtl = "";
        public string Kf_MateOutBackBill_MulSourceBill = "";
        public string Kf_ProductInBill_AutoCheck = "";
        public string Kf_ProductInBill_ERPMode = "";
        public string Kf_ProductInBill_MustQtyCtl = "";
        public string Kf_ProductInBill_MulSourceBill = "";
        public string Kf_ProductInBackBill_AutoCheck = "";
        public string Kf_ProductInBackBill_ERPMode = "";
        public string Kf_ProductInBackBill_MustQtyCtl = "";
        public string Kf_ProductInBackBill_MulSourceBill = "";
        public string Kf_EntrustInBill_AutoCheck = "";
        public string Kf_EntrustInBill_ERPMode = "";
        public string Kf_EntrustInBill_MustQtyCtl = "";
        public string Kf_EntrustInBill_MulSourceBill = "";
        public string Kf_EntrustInBackBill_AutoCheck = "";
        public string Kf_EntrustInBackBill_ERPMode = "";
        public string Kf_EntrustInBackBill_MustQtyCtl = "";
        public string Kf_EntrustInBackBill_MulSourceBill = "";
        public string Kf_EntrustOutBill_AutoCheck = "";
        public string Kf_EntrustOutBill_ERPMode = "";
        public string Kf_EntrustOutBill_MustQtyCtl = "";
        public string Kf_EntrustOutBill_FIFOCtl = "";
        public string Kf_EntrustOutBill_MulSourceBill = "";
        public string Kf_EntrustOutBackBill_AutoCheck = "";
        public string Kf_EntrustOutBackBill_ERPMode = "";
        public string Kf_EntrustOutBackBill_MustQtyCtl = "";
        public string Kf_EntrustOutBackBill_MulSourceBill = "";
        public string Kf_SellOutBill_AutoCheck = "";
        public string Kf_SellOutBill_ERPMode = "";
        public string Kf_SellOutBill_MustQtyCtl = "";
        public string Kf_SellOutBill_FIFOCtl = "";
        public string Kf_SellOutBill_MulSourceBill = "";
        /// <summary>
        /// Only the two SellOut kinds carry an extra AutoSave… field, named after the POStockIn
        /// bill and its back bill.
        /// </summary>
        public string Kf_SellOutBill_AutoSavePOStockInBill = "";
        public string Kf_SellOutBackBill_AutoCheck = "";
        public string Kf_SellOutBackBill_ERPMode = "";
        public string Kf_SellOutBackBill_MustQtyCtl = "";
        public string Kf_SellOutBackBill_MulSourceBill = "";
        public string Kf_SellOutBackBill_AutoSavePOStockInBackBill = "";
        /// <summary>
        /// The Other… kinds here and below have no MulSourceBill field.
        /// </summary>
        public string Kf_OtherInBill_AutoCheck = "";
        public string Kf_OtherInBill_ERPMode = "";
        public string Kf_OtherInBill_MustQtyCtl = "";
        public string Kf_OtherOutBill_AutoCheck = "";
        public string Kf_OtherOutBill_ERPMode = "";
        public string Kf_OtherOutBill_MustQtyCtl = "";
        public string Kf_MoveStockBill_AutoCheck = "";
        public string Kf_MoveStockBill_ERPMode = "";
        public string Kf_MoveStockBill_MustQtyCtl = "";
        public string Kf_MoveStockBill_MulSourceBill = "";
        public string Kf_OtherInBackBill_AutoCheck = "";
        public string Kf_OtherInBackBill_ERPMode = "";
        public string Kf_OtherInBackBill_MustQtyCtl = "";
        public string Kf_OtherOutBackBill_AutoCheck = "";
        public string Kf_OtherOutBackBill_ERPMode = "";
        public string Kf_OtherOutBackBill_MustQtyCtl = "";
        /// <summary>
        /// The three DefQty fields come one per barcode kind: Mater, Batch and SN.
        /// </summary>
        public string WMS_ERPStockCtl = "";
        public string WMS_WMSStockCtl = "";
        public string WMS_WMSStockCtl_ERPMode = "";
        public string WMS_SaveUpdateStock = "";
        public string WMS_MaterBarCodeDefQty = "";
        public string WMS_BatchBarCodeDefQty = "";
        public string WMS_SNBarCodeDefQty = "";
        public string WMS_CampanyName = "";
        public string WMS_OneKeyMode = "";
    }
}
