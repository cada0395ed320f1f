/*
 * Orders entities so those whose first value begins with the search text come first, and sorts
 * each group alphabetically.
 */
using System;
using System.Collections.Generic;

namespace Excel4Cytetia.Logic
{
	internal class SearchStringComparer : IComparer<Excel4Cytetia.CytetiaSvc.Entity>
	{
		/// <summary>
		/// Set this before sorting, because StartsWith throws on a null argument.
		/// </summary>
		public string SearchText { private get; set; }

		public int Compare(Excel4Cytetia.CytetiaSvc.Entity x, Excel4Cytetia.CytetiaSvc.Entity y)
		{
			string xString = x.Values[0].Value.ToString();
			string yString = y.Values[0].Value.ToString();

			// A match gets prefix 0 and a miss gets 1: with SearchText "ab", "Abc" becomes "0Abc"
			// and sorts ahead of "1Zab"; both comparisons ignore case.
			string xPrefix = xString.StartsWith(SearchText, StringComparison.CurrentCultureIgnoreCase) ? "0" : "1";
			string yPrefix = yString.StartsWith(SearchText, StringComparison.CurrentCultureIgnoreCase) ? "0" : "1";
			return string.Compare(xPrefix + xString, yPrefix + yString, true);
		}
	}
}
