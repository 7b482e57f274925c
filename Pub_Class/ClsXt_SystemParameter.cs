/*
 * Copies system parameters between the Xt_SystemParameter table, which holds HKey/HValue rows, and
 * ClsXt_SystemParameterMain objects whose public fields are named after those keys. AddBill takes
 * each object in DetailColl and writes every field as a key/value pair inside one transaction on
 * the shared oCn helper. ShowBill reads every row back and copies each recognised value into
 * omodel by comparing HKey with fixed strings. Both methods report a message through sReturn and
 * rethrow any exception instead of returning false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace Pub_Class
{
	public class ClsXt_SystemParameter
	{
		/// <summary>
		/// Filled by ShowBill but not read by AddBill, so a caller that wants to save these values
		/// must put an object into DetailColl.
		/// </summary>
		public ClsXt_SystemParameterMain omodel = new ClsXt_SystemParameterMain();
		/// <summary>
		/// Source for AddBill. When it holds several objects, each one writes the same keys in
		/// turn, so the values of the last object are the ones left in the table.
		/// </summary>
		public List<ClsXt_SystemParameterMain> DetailColl = new List<ClsXt_SystemParameterMain>();
		/// <summary>
		/// Shared by both methods; AddBill runs all its statements on it between BeginTran and
		/// either Commit or RollBack.
		/// </summary>
		ClsSqlHelper oCn = new ClsSqlHelper();
		
		public bool AddBill(ref string sReturn)
		{
            try
            {
                // Every write below belongs to this one transaction, so a failure on any field
                // leaves the table as it was before the call.
                oCn.BeginTran();


                // Outer loop over objects, inner loop over every public field, with two statements
                // per field; one object with 60 fields issues 120 statements.
                foreach (ClsXt_SystemParameterMain oItem in DetailColl)
                {
                    // Each field's name is its HKey, so every value goes back under the key ShowBill reads.
                    foreach (System.Reflection.FieldInfo oField in typeof(ClsXt_SystemParameterMain).GetFields())
                    {
                        // One parameter array serves both statements. The value is the text
                        // ClsPub.isStrNull makes of the field, so every setting is stored as a
                        // string.
                        SqlParameter[] oParams = { new SqlParameter("@HKey", oField.Name), new SqlParameter("@HValue", ClsPub.isStrNull(oField.GetValue(oItem))) };
                        // Creates the key with an empty value only when it is absent, so the
                        // update below always has a row to change and a second save adds no new
                        // row for that key.
                        oCn.RunProc("insert into Xt_SystemParameter (HKey,HValue) select @HKey,'' where not exists (select 1 from Xt_SystemParameter where HKey=@HKey)", oParams);
                        // Replaces the value whether the row was just created or already held
                        // another value.
                        oCn.RunProc("update Xt_SystemParameter set HValue=@HValue where HKey=@HKey", oParams);
                    }
                }
                // Set before Commit; if Commit throws, the catch replaces this text with the
                // exception message.
                sReturn = "新增成功！";
                oCn.Commit();

                // The method only returns true; every failure leaves through the rethrow below.
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored and the transaction rolled back before rethrowing, so the
                // caller gets both the text and the exception.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }

		}

		public bool ShowBill(ref string sReturn)
		{
            
			try
			{
				// Rows come back ordered by HItemID; if one HKey appears on several rows, the
				// later row overwrites the earlier value in omodel.
				DataSet oDataSet = oCn.RunProcReturn("Select HKey,HValue from Xt_SystemParameter order by HItemID  ", "Xt_SystemParameter");
			
				// Each row is tested against every key with separate ifs; because the strings
				// differ, a row sets at most one field. Rows with keys not listed here are
				// skipped. A field whose key has no row keeps whatever omodel held before the
				// call.
				for (int i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
				{
					// Each string must match a field name in ClsXt_SystemParameterMain exactly,
					// because AddBill saves under those names. If a field is renamed without
					// changing its string here, its value is saved but never read back. Values are
					// copied as text with no parsing.
					if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_POStockInBackBill_AutoCheck")
					{
						omodel.Kf_POStockInBackBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_POStockInBackBill_ERPMode")
                    {
                        omodel.Kf_POStockInBackBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_POStockInBackBill_MustQtyCtl")
                    {
						omodel.Kf_POStockInBackBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_POStockInBackBill_MulSourceBill")
                    {
						omodel.Kf_POStockInBackBill_MulSourceBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
					// Kf_POStockInBill group: the same four keys as the group above, AutoCheck,
					// ERPMode, MustQtyCtl and MulSourceBill.
					if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_POStockInBill_AutoCheck")
					{
						omodel.Kf_POStockInBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_POStockInBill_ERPMode")
                    {
                        omodel.Kf_POStockInBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_POStockInBill_MustQtyCtl")
                    {
						omodel.Kf_POStockInBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_POStockInBill_MulSourceBill")
                    {
						omodel.Kf_POStockInBill_MulSourceBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
					// Kf_MateOutBill group has six keys, adding FIFOCtl and AutoBarCode to the
					// four common ones.
					if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MateOutBill_AutoCheck")
					{
						omodel.Kf_MateOutBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MateOutBill_ERPMode")
                    {
                        omodel.Kf_MateOutBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MateOutBill_MustQtyCtl")
                    {
						omodel.Kf_MateOutBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MateOutBill_FIFOCtl")
                    {
						omodel.Kf_MateOutBill_FIFOCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MateOutBill_AutoBarCode")
                    {
						omodel.Kf_MateOutBill_AutoBarCode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MateOutBill_MulSourceBill")
                    {
						omodel.Kf_MateOutBill_MulSourceBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
					// Kf_MateOutBackBill group: the four common keys.
					if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MateOutBackBill_AutoCheck")
					{
						omodel.Kf_MateOutBackBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MateOutBackBill_ERPMode")
                    {
                        omodel.Kf_MateOutBackBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MateOutBackBill_MustQtyCtl")
                    {
						omodel.Kf_MateOutBackBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MateOutBackBill_MulSourceBill")
                    {
						omodel.Kf_MateOutBackBill_MulSourceBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    // Kf_ProductInBill and Kf_ProductInBackBill groups follow, with four keys
                    // each.
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_ProductInBill_AutoCheck")
                    {
                        omodel.Kf_ProductInBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_ProductInBill_ERPMode")
                    {
                        omodel.Kf_ProductInBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_ProductInBill_MustQtyCtl")
                    {
                        omodel.Kf_ProductInBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_ProductInBill_MulSourceBill")
                    {
						omodel.Kf_ProductInBill_MulSourceBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
					if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_ProductInBackBill_AutoCheck")
					{
						omodel.Kf_ProductInBackBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_ProductInBackBill_ERPMode")
                    {
                        omodel.Kf_ProductInBackBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_ProductInBackBill_MustQtyCtl")
                    {
						omodel.Kf_ProductInBackBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_ProductInBackBill_MulSourceBill")
                    {
						omodel.Kf_ProductInBackBill_MulSourceBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
					// Kf_EntrustInBill and Kf_EntrustInBackBill groups, with four keys each.
					if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustInBill_AutoCheck")
					{
						omodel.Kf_EntrustInBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustInBill_ERPMode")
                    {
                        omodel.Kf_EntrustInBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustInBill_MustQtyCtl")
                    {
						omodel.Kf_EntrustInBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustInBill_MulSourceBill")
                    {
						omodel.Kf_EntrustInBill_MulSourceBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustInBackBill_AutoCheck")
                    {
						omodel.Kf_EntrustInBackBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustInBackBill_ERPMode")
                    {
                        omodel.Kf_EntrustInBackBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustInBackBill_MustQtyCtl")
                    {
						omodel.Kf_EntrustInBackBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustInBackBill_MulSourceBill")
                    {
						omodel.Kf_EntrustInBackBill_MulSourceBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    // Kf_EntrustOutBill group has five keys, adding FIFOCtl to the common four.
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustOutBill_AutoCheck")
                    {
						omodel.Kf_EntrustOutBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustOutBill_ERPMode")
                    {
                        omodel.Kf_EntrustOutBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustOutBill_MustQtyCtl")
                    {
						omodel.Kf_EntrustOutBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustOutBill_FIFOCtl")
                    {
						omodel.Kf_EntrustOutBill_FIFOCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustOutBill_MulSourceBill")
                    {
						omodel.Kf_EntrustOutBill_MulSourceBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    // Kf_EntrustOutBackBill group: the four common keys.
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustOutBackBill_AutoCheck")
                    {
						omodel.Kf_EntrustOutBackBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustOutBackBill_ERPMode")
                    {
                        omodel.Kf_EntrustOutBackBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustOutBackBill_MustQtyCtl")
                    {
						omodel.Kf_EntrustOutBackBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_EntrustOutBackBill_MulSourceBill")
                    {
						omodel.Kf_EntrustOutBackBill_MulSourceBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
					// Kf_SellOutBill group has six keys: the common four plus FIFOCtl and
					// AutoSavePOStockInBill.
					if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_SellOutBill_AutoCheck")
					{
						omodel.Kf_SellOutBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_SellOutBill_ERPMode")
                    {
                        omodel.Kf_SellOutBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_SellOutBill_MustQtyCtl")
                    {
						omodel.Kf_SellOutBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_SellOutBill_FIFOCtl")
                    {
						omodel.Kf_SellOutBill_FIFOCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_SellOutBill_MulSourceBill")
                    {
						omodel.Kf_SellOutBill_MulSourceBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_SellOutBill_AutoSavePOStockInBill")
                    {
						omodel.Kf_SellOutBill_AutoSavePOStockInBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    // Kf_SellOutBackBill group has five keys, adding AutoSavePOStockInBackBill to
                    // the common four.
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_SellOutBackBill_AutoCheck")
                    {
						omodel.Kf_SellOutBackBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_SellOutBackBill_ERPMode")
                    {
                        omodel.Kf_SellOutBackBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_SellOutBackBill_MustQtyCtl")
                    {
						omodel.Kf_SellOutBackBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_SellOutBackBill_MulSourceBill")
                    {
						omodel.Kf_SellOutBackBill_MulSourceBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_SellOutBackBill_AutoSavePOStockInBackBill")
                    {
						omodel.Kf_SellOutBackBill_AutoSavePOStockInBackBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    // Kf_OtherInBill and Kf_OtherOutBill groups have three keys each and no
                    // MulSourceBill branch, so a MulSourceBill row for these bill types is skipped
                    // like any unlisted key.
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_OtherInBill_AutoCheck")
                    {
						omodel.Kf_OtherInBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_OtherInBill_ERPMode")
                    {
                        omodel.Kf_OtherInBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_OtherInBill_MustQtyCtl")
                    {
						omodel.Kf_OtherInBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_OtherOutBill_AutoCheck")
                    {
						omodel.Kf_OtherOutBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_OtherOutBill_ERPMode")
                    {
                        omodel.Kf_OtherOutBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_OtherOutBill_MustQtyCtl")
                    {
						omodel.Kf_OtherOutBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    // Kf_MoveStockBill group has the four common keys.
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MoveStockBill_AutoCheck")
                    {
						omodel.Kf_MoveStockBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MoveStockBill_ERPMode")
                    {
                        omodel.Kf_MoveStockBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MoveStockBill_MustQtyCtl")
                    {
						omodel.Kf_MoveStockBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_MoveStockBill_MulSourceBill")
                    {
						omodel.Kf_MoveStockBill_MulSourceBill = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    // Kf_OtherInBackBill and Kf_OtherOutBackBill groups also have three keys each
                    // with no MulSourceBill branch.
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_OtherInBackBill_AutoCheck")
                    {
						omodel.Kf_OtherInBackBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_OtherInBackBill_ERPMode")
                    {
                        omodel.Kf_OtherInBackBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_OtherInBackBill_MustQtyCtl")
                    {
						omodel.Kf_OtherInBackBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_OtherOutBackBill_AutoCheck")
                    {
						omodel.Kf_OtherOutBackBill_AutoCheck = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_OtherOutBackBill_ERPMode")
                    {
                        omodel.Kf_OtherOutBackBill_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "Kf_OtherOutBackBill_MustQtyCtl")
                    {
						omodel.Kf_OtherOutBackBill_MustQtyCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    // WMS_ keys are not tied to one bill type, but each is matched and copied the
                    // same way as the keys above.
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "WMS_ERPStockCtl")
                    {
						omodel.WMS_ERPStockCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "WMS_WMSStockCtl")
                    {
						omodel.WMS_WMSStockCtl = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "WMS_WMSStockCtl_ERPMode")
                    {
                        omodel.WMS_WMSStockCtl_ERPMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "WMS_SaveUpdateStock")
                    {
						omodel.WMS_SaveUpdateStock = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    // The default-quantity keys for material, batch and serial-number barcodes are
                    // copied as text like every other value; this method does no number
                    // conversion.
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "WMS_MaterBarCodeDefQty")
                    {
						omodel.WMS_MaterBarCodeDefQty = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "WMS_BatchBarCodeDefQty")
                    {
						omodel.WMS_BatchBarCodeDefQty = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "WMS_SNBarCodeDefQty")
                    {
						omodel.WMS_SNBarCodeDefQty = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "WMS_CampanyName")
                    {
						omodel.WMS_CampanyName = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
					}
                    // Last key checked. A new setting needs its own branch here as well as a
                    // field, or ShowBill will not load it even though AddBill saves it.
                    if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HKey"]) == "WMS_OneKeyMode")
                    {
                        omodel.WMS_OneKeyMode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[i]["HValue"]);
                    }
				}
				// Reached after all rows are processed, including when the table is empty and the
				// loop never runs; omodel is then left unchanged.
				sReturn = "显示单据成功！";
				return true;
			}
			catch (Exception ex)
			{
				// No rollback is needed because ShowBill only reads; the message is stored and the
				// exception rethrown.
				sReturn = ex.Message;
				throw ex;
			}
		}
	}
}
