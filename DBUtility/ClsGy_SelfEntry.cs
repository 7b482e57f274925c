/*
 * Plain data record for one self-defined entry, with public fields for its sequence, type,
 * caption, SQL column, data type, length, display order, default value and table names, and no
 * logic.
 */
using Microsoft.VisualBasic;
using System.Windows.Forms;
using Pub_Control;
namespace DBUtility
{
	public class ClsGy_SelfEntry
	{
        public long HSno;
		public string HType;
		public string HCaption;
		public string HSQLColumnName;
		public string HDataType;
		public long HLength;
		public int HDisplayNo;
		public bool HSys;
		public string HDefaultValue;
		public string HSearch;
        public bool HMustSave;
		public string HSearchTable;
		public string HTable;
	}
}
