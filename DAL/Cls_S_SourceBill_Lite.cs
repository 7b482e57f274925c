/*
 * Gives each kind of source bill its own list reader. Every subclass only assigns the protected
 * view name in its constructor, and the inherited DisSourceBillList builds a select over that
 * view. A caller creates the subclass for the bill kind it needs and passes its filter. No
 * subclass adds behaviour, so a new bill kind needs only a new subclass that sets a view name.
 */
using System;
using System.Data;
using SQLHelper;

namespace DAL
{
    // 源单列表：每个类读一个 h_v_…_Lite 视图（列：单据号、HInterID、HBillNo、HBillType、HBillSubType、HDate、
    // HSupID、HSupName、HDeptID、HDeptName）。sWhere 是调用方给的条件，以 " Where " 开头，原样接在视图名后面。
    // 查询出错返回 null。

    public class Cls_S_SourceBill_Lite
    {
        /// <summary>
        /// Assigned only in the subclass constructors; a plain Cls_S_SourceBill_Lite keeps it null,
        /// which leaves the query with no table name.
        /// </summary>
        protected string sViewName;

        public DataSet DisSourceBillList(string sWhere)
        {
            // The query is the view name, a space and sWhere, and the view name is also passed as
            // the second argument. Example: Cls_S_IF_SEOrderBill_Lite with sWhere " Where
            // HBillNo='X'" sends "select * from h_v_IF_SEOrderBillList_Lite  Where HBillNo='X'".
            // An empty sWhere selects the whole view.
            return new ClsCN().RunProcReturn("select * from " + sViewName + " " + sWhere, sViewName);
        }
    }

    #region 生产任务单
    public class Cls_S_IF_ICMOBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_ICMOBill_Lite() { sViewName = "h_v_IF_ICMOBillList_Lite"; }
    }
    #endregion

    #region 生产投料单
    public class Cls_S_IF_PPBomBillList_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_PPBomBillList_Lite() { sViewName = "h_v_IF_PPBomBillList_Lite"; }
    }
    #endregion

    #region 采购订单
    public class Cls_S_IF_POOrderBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_POOrderBill_Lite() { sViewName = "h_v_IF_POOrderBillList_Lite"; }
    }
    #endregion

    #region 采购退料申请单
    public class Cls_S_IF_POOrderBackBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_POOrderBackBill_Lite() { sViewName = "h_v_IF_POOrderBackBillList_Lite"; }
    }
    #endregion

    #region 收料通知单（HBillSubType 12510 采购、12511 委外）
    /// <summary>
    /// One view holds both subtypes, so a caller that wants only one of them has to filter on
    /// HBillSubType in sWhere.
    /// </summary>
    public class Cls_S_IF_POStockInBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_POStockInBill_Lite() { sViewName = "h_v_IF_POStockInBillList_Lite"; }
    }
    #endregion

    #region 退料通知单
    public class Cls_S_IF_POInStockBackBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_POInStockBackBill_Lite() { sViewName = "h_v_IF_POInStockBackBillList_Lite"; }
    }
    #endregion

    #region 委外订单
    public class Cls_S_IF_WWOrderBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_WWOrderBill_Lite() { sViewName = "h_v_IF_WWOrderBillList_Lite"; }
    }
    #endregion

    #region 委外退货单
    public class Cls_S_IF_WWOrderBackBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_WWOrderBackBill_Lite() { sViewName = "h_v_IF_WWOrderBackBillList_Lite"; }
    }
    #endregion

    #region 委外投料单
    public class Cls_S_IF_WWPPBomBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_WWPPBomBill_Lite() { sViewName = "h_v_IF_WWPPBomBillList_Lite"; }
    }
    #endregion

    #region 委外用料反冲单
    public class Cls_S_IF_WWPPBomBackBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_WWPPBomBackBill_Lite() { sViewName = "h_v_IF_WWPPBomBackBillList_Lite"; }
    }
    #endregion

    #region 委外加工入库单
    public class Cls_S_IF_EntrustInBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_EntrustInBill_Lite() { sViewName = "h_v_IF_EntrustInBillList_Lite"; }
    }
    #endregion

    #region 委外出库单
    public class Cls_S_IF_EntrustOutBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_EntrustOutBill_Lite() { sViewName = "h_v_IF_EntrustOutBillList_Lite"; }
    }
    #endregion

    #region 销售订单
    public class Cls_S_IF_SEOrderBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_SEOrderBill_Lite() { sViewName = "h_v_IF_SEOrderBillList_Lite"; }
    }
    #endregion

    #region 发货通知单
    public class Cls_S_IF_SeOutStockBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_IF_SeOutStockBill_Lite() { sViewName = "h_v_IF_SeOutStockBillList_Lite"; }
    }
    #endregion

    #region 换盒单
    public class Cls_S_KF_ChangeBoxBill_Lite : Cls_S_SourceBill_Lite
    {
        public Cls_S_KF_ChangeBoxBill_Lite() { sViewName = "h_v_KF_ChangeBoxBillList_Lite"; }
    }
    #endregion
}
