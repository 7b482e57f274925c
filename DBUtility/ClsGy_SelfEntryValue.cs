/*
 * Plain record carrying one entry's value as an object, keyed by entry and inter IDs, with
 * caption, column and data type.
 */
using Microsoft.VisualBasic;
using System.Windows.Forms;
using Pub_Control;
namespace DBUtility
{
	public class ClsGy_SelfEntryValue
	{
		public long HEntryID;
		public long HInterID;
		public string HCaption;
		public string HSQLColumnName;
		public object HValue;
		public string HDataType;

	}




}
