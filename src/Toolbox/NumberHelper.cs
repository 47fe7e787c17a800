/*
 * Formats ints with invariant comma grouping, so 1234567 becomes "1,234,567".
 */
using System.Globalization;

namespace Toolbox
{
	public static class NumberHelper
	{
		public static string Format( int number )
		{
			// The "#,#" format renders zero as an empty string, hence the explicit "0".
			return ( number == 0 ) ? "0" : number.ToString( "#,#", CultureInfo.InvariantCulture );
		}
	}
}
