/*
 * Formats DateTime values with the en-GB culture, which is created once in the static constructor
 * and shared by every call.
 */
using System;
using System.Globalization;

public static class DateTimeExtensions
{
	private static CultureInfo enGB = null;
	
	static DateTimeExtensions()
	{
		enGB = new CultureInfo("en-GB");
	}

	public static string ToStringEnglishGB(this DateTime dateTime)
	{
		return dateTime.ToString(enGB);
	}
	
	public static string ToShortDateStringEnglishGB(this DateTime dateTime)
	{
		// "d" and "D" are the standard short and long date patterns of that culture.
		return dateTime.ToString("d", enGB);
	}
	
	public static string ToLongDateStringEnglishGB(this DateTime dateTime)
	{
		return dateTime.ToString("D", enGB);
	}

}
