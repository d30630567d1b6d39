/*
 * Holds one record of two integers and three strings, built from raw text cells. The constructor
 * parses the numeric cells with the invariant culture and trims the text cells. The five values
 * can then be read back as strings by zero-based position, by column name, or all together through
 * ToString. Position and name lookups share one order: Num, Era, Type, Line, Line2.
 */
namespace Google2u
{
	using System;
	using UnityEngine;
	
	[System.SerializableAttribute()]
	public class DB_MiscLinesRow : IGoogle2uRow
	{
		
		public int _Num;
		
		public int _Era;
		
		public string _Type;
		
		public string _Line;
		
		public string _Line2;
		
		public DB_MiscLinesRow(string __ID, string __Num, string __Era, string __Type, string __Line, string __Line2)
		{
			int _parsedNumValue;
			// NumberStyles.Any allows surrounding whitespace, signs and thousands separators, so "
			// 1,200 " becomes 1200; a cell such as "abc" logs an error and leaves the field at 0.
			if (int.TryParse(__Num
					, System.Globalization.NumberStyles.Any
					, System.Globalization.CultureInfo.InvariantCulture, out _parsedNumValue)) {
				this._Num = _parsedNumValue;
			}
			else {
				UnityEngine.Debug.LogError(("Failed To Convert _Num string: " 
								+ (__Num + " to int")));
			}
			int _parsedEraValue;
			if (int.TryParse(__Era
					, System.Globalization.NumberStyles.Any
					, System.Globalization.CultureInfo.InvariantCulture, out _parsedEraValue)) {
				this._Era = _parsedEraValue;
			}
			else {
				UnityEngine.Debug.LogError(("Failed To Convert _Era string: " 
								+ (__Era + " to int")));
			}
			// Trim throws if a text cell is null, so every text argument must be non-null.
			this._Type = __Type.Trim();
			this._Line = __Line.Trim();
			this._Line2 = __Line2.Trim();
		}
		
		public int Length
		{
			get
			{
				// Matches the five positions that GetStringDataByIndex handles.
				return 5;
			}
		}
		
		public string this[int i]
		{
			get
			{
				return this.GetStringDataByIndex(i);
			}
		}
		
		public string GetStringDataByIndex(int index)
		{
			string _Result = string.Empty;
			// An index outside 0 to 4 matches no case and yields an empty string.
			switch (index)
			{
				case (0):
					_Result = this._Num.ToString();
					break;
				case (1):
					_Result = this._Era.ToString();
					break;
				case (2):
					_Result = this._Type.ToString();
					break;
				case (3):
					_Result = this._Line.ToString();
					break;
				case (4):
					_Result = this._Line2.ToString();
					break;
			}
			return _Result;
		}
		
		public string GetStringData(string colID)
		{
			string _Result = string.Empty;
			// Matching is case-sensitive, and an unknown name yields an empty string.
			switch (colID)
			{
				case ("Num"):
					_Result = this._Num.ToString();
					break;
				case ("Era"):
					_Result = this._Era.ToString();
					break;
				case ("Type"):
					_Result = this._Type.ToString();
					break;
				case ("Line"):
					_Result = this._Line.ToString();
					break;
				case ("Line2"):
					_Result = this._Line2.ToString();
					break;
			}
			return _Result;
		}
		
		/// <summary>
		/// For example, Num 3 and Era 1 give "{Num : 3} {Era : 1} " followed by the three text
		/// fields in the same form, each with a trailing space.
		/// </summary>
		public override string ToString()
		{
			string _Result = string.Empty;
			_Result = (_Result + ("{Num : " 
							+ (this._Num.ToString() + "} ")));
			_Result = (_Result + ("{Era : " 
							+ (this._Era.ToString() + "} ")));
			_Result = (_Result + ("{Type : " 
							+ (this._Type.ToString() + "} ")));
			_Result = (_Result + ("{Line : " 
							+ (this._Line.ToString() + "} ")));
			_Result = (_Result + ("{Line2 : " 
							+ (this._Line2.ToString() + "} ")));
			return _Result;
		}
	}
}
