/*
 * Two plain data classes with public fields and no methods. One holds a bill sub-entry row with
 * its source bill link, related quantity and money, close details and remark. The other holds a
 * basic item record with code, names, level, parent, model and unit fields, and its use flag
 * starts as the text 未使用 until it is set.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using SQLHelper;
using DBUtility;
namespace DBUtility
{
	public class ClsXt_BaseBillSub
	{
		public long HInterID;
		public long HEntryID;
		public string HCloseMan;
		public bool HCloseType;
		public long HSourceInterID;
		public long HSourceEntryID;
		public string HSourceBillNo;
		public string HSourceBillType;
		/// <summary>
		/// Stored as double, so related quantity and money are floating-point values and can carry
		/// rounding error.
		/// </summary>
		public double HRelationQty;
		public double HRelationMoney;
		public string HRemark;
		public System.DateTime  HEntryCloseDate;

	}

	public class ClsGy_Base_Model
	{
		/// <summary>物料ID</summary>
		public long HItemID; 
		/// <summary>物料代码</summary>
		public string  HNumber; 
		/// <summary>助记码</summary>
		public string HHelpCode; 
		/// <summary>物料名称</summary>
		public string HName; 
		/// <summary>外部代码</summary>
		public string HShortNumber ; 
		/// <summary>最明细标志</summary>
		public bool HEndFlag; 
		/// <summary>停用标志</summary>
		public bool HStopflag ; 
		/// <summary>备注</summary>
		public string HRemark; 
		/// <summary>物料级次</summary>
		public long HLevel; 
		/// <summary>物料父类ID</summary>
		public long HParentID; 
		/// <summary>规格型号</summary>
		public string HModel; 
		/// <summary>单位ID</summary>
		public long HUnitID ;
		/// <summary>单位代码</summary>
		public string HUnitNumber; 
		/// <summary>单位名称</summary>
		public string HUnitName ; 
		/// <summary>自定义序号</summary>
		public long HEntryID; 
		/// <summary>是否使用</summary>
		public string HUseFlag = "未使用";

	}
	}
