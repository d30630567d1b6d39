/*
 * Stores one parsed in-app purchase row. The constructor turns text columns into typed public
 * fields, and the other members read them back as strings by position, by column name, or all at
 * once. GetStringDataByIndex, the indexer and Length share one positional order: NUM, CONSUMABLE,
 * SKU, Name, Description, Price, Amount, AppleGoogleProductID, GoogleProductID, AmazonProductID.
 */
using System;
using UnityEngine;
using System.Globalization;

namespace Google2u
{
	/// <summary>
	/// Serializable so that Unity can serialize the public fields.
	/// </summary>
	[System.Serializable]
	public class DB_IAPRow : IGoogle2uRow
	{
		public int _NUM; //NUM
		public bool _CONSUMABLE; //CONSUMABLE
		public string _SKU; //SKU
		public string _Name; //Name
		public string _Description; //Description
		public float _Price; //Price
		public int _Amount; //Amount
		public string _AppleGoogleProductID; //AppleGoogleProductID
		public string _GoogleProductID; //GoogleProductID
		public string _AmazonProductID; //AmazonProductID
		/// <summary>
		/// Column count, matching the indices 0 to 9 in GetStringDataByIndex.
		/// </summary>
		public int Length
		{
			get
			{
				return 10;
			}
		}

		/// <summary>
		/// Positional string access through GetStringDataByIndex. An index outside 0 to 9 yields an
		/// empty string.
		/// </summary>
		public string this[int i]
		{
			get
			{
				return this.GetStringDataByIndex(i);
			}
		}

		/// <summary>
		/// __ID is accepted but not stored. NUM and Amount are parsed as integers and Price as a
		/// float, with NumberStyles.Any and the invariant culture, so "0.99" becomes 0.99 on any
		/// device locale. A column that fails to parse is logged, and its field keeps the default
		/// 0. String columns are trimmed, so a null one throws NullReferenceException.
		/// </summary>
		public DB_IAPRow(string __ID, string __NUM, string __CONSUMABLE, string __SKU, string __Name, string __Description, string __Price, string __Amount, string __AppleGoogleProductID, string __GoogleProductID, string __AmazonProductID)
		{
			int _NUM_Parsed;
			if(int.TryParse(__NUM, NumberStyles.Any, CultureInfo.InvariantCulture, out _NUM_Parsed))
			{
				_NUM = _NUM_Parsed;
			}
			else
			{
				UnityEngine.Debug.LogError("Failed To Convert _NUM string: " + __NUM + " to int");
			}
			// bool.TryParse accepts only "true" or "false", ignoring case and surrounding
			// whitespace. "1", "yes" or an empty string is logged and leaves the field false.
			bool _CONSUMABLE_Parsed;
			if(bool.TryParse(__CONSUMABLE, out _CONSUMABLE_Parsed))
			{
				_CONSUMABLE = _CONSUMABLE_Parsed;
			}
			else
			{
				UnityEngine.Debug.LogError("Failed To Convert _CONSUMABLE string: " + __CONSUMABLE + " to bool");
			}
			_SKU = __SKU.Trim();
			_Name = __Name.Trim();
			_Description = __Description.Trim();
			float _Price_Parsed;
			if(float.TryParse(__Price, NumberStyles.Any, CultureInfo.InvariantCulture, out _Price_Parsed))
			{
				_Price = _Price_Parsed;
			}
			else
			{
				UnityEngine.Debug.LogError("Failed To Convert _Price string: " + __Price + " to float");
			}
			int _Amount_Parsed;
			if(int.TryParse(__Amount, NumberStyles.Any, CultureInfo.InvariantCulture, out _Amount_Parsed))
			{
				_Amount = _Amount_Parsed;
			}
			else
			{
				UnityEngine.Debug.LogError("Failed To Convert _Amount string: " + __Amount + " to int");
			}
			_AppleGoogleProductID = __AppleGoogleProductID.Trim();
			_GoogleProductID = __GoogleProductID.Trim();
			_AmazonProductID = __AmazonProductID.Trim();
		}

		/// <summary>
		/// Values are formatted with the current culture, so a price of 0.99 reads "0,99" where the
		/// decimal separator is a comma, and CONSUMABLE reads "True" or "False". An index outside 0
		/// to 9 returns an empty string.
		/// </summary>
		public string GetStringDataByIndex(int index)
		{
			string retval = string.Empty;
			switch(index)
			{
				case 0:
					retval = _NUM.ToString();
					break;
				case 1:
					retval = _CONSUMABLE.ToString();
					break;
				case 2:
					retval = _SKU.ToString();
					break;
				case 3:
					retval = _Name.ToString();
					break;
				case 4:
					retval = _Description.ToString();
					break;
				case 5:
					retval = _Price.ToString();
					break;
				case 6:
					retval = _Amount.ToString();
					break;
				case 7:
					retval = _AppleGoogleProductID.ToString();
					break;
				case 8:
					retval = _GoogleProductID.ToString();
					break;
				case 9:
					retval = _AmazonProductID.ToString();
					break;
			}
			return retval;
		}

		/// <summary>
		/// Matches exact, case-sensitive column names. An unknown name returns an empty string.
		/// </summary>
		public string GetStringData(string colID)
		{
			string retval = string.Empty;
			switch(colID)
			{
				case "NUM":
					retval = _NUM.ToString();
					break;
				case "CONSUMABLE":
					retval = _CONSUMABLE.ToString();
					break;
				case "SKU":
					retval = _SKU.ToString();
					break;
				case "Name":
					retval = _Name.ToString();
					break;
				case "Description":
					retval = _Description.ToString();
					break;
				case "Price":
					retval = _Price.ToString();
					break;
				case "Amount":
					retval = _Amount.ToString();
					break;
				case "AppleGoogleProductID":
					retval = _AppleGoogleProductID.ToString();
					break;
				case "GoogleProductID":
					retval = _GoogleProductID.ToString();
					break;
				case "AmazonProductID":
					retval = _AmazonProductID.ToString();
					break;
			}
			return retval;
		}

		/// <summary>
		/// Produces "{NUM : 1} {CONSUMABLE : True} ..." over all ten fields, with a trailing space
		/// and the same culture-dependent number formatting as the getters.
		/// </summary>
		public override string ToString()
		{
			string retval = string.Empty;
			retval += "{NUM : " + _NUM.ToString() + "} ";
			retval += "{CONSUMABLE : " + _CONSUMABLE.ToString() + "} ";
			retval += "{SKU : " + _SKU.ToString() + "} ";
			retval += "{Name : " + _Name.ToString() + "} ";
			retval += "{Description : " + _Description.ToString() + "} ";
			retval += "{Price : " + _Price.ToString() + "} ";
			retval += "{Amount : " + _Amount.ToString() + "} ";
			retval += "{AppleGoogleProductID : " + _AppleGoogleProductID.ToString() + "} ";
			retval += "{GoogleProductID : " + _GoogleProductID.ToString() + "} ";
			retval += "{AmazonProductID : " + _AmazonProductID.ToString() + "} ";
			return retval;
		}
	}
}
