/*
 * Holds the identity of one selected bill as plain public strings (its type, title, number, and
 * main and sub keys) with no behaviour attached.
 */
using Microsoft.VisualBasic;
using System.Windows.Forms;

using SQLHelper;
using Pub_Class;

namespace DBUtility
{
    public class BillSelect_A3
    {
        /// <summary>单据类型</summary>
        public string BillType;
        /// <summary>单据名称</summary>
        public string BillTitle;
        /// <summary>单据单号</summary>
        public string BillNo;
        /// <summary>单据主键</summary>
        public string BillMainID;
        /// <summary>单据子键</summary>
        public string BillSubID;
    }
}
