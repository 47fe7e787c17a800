/*
 * String helpers for parsing into an enum and for ordinal, culture-independent equality.
 */
using System;

public static class StringExtensions
{
	public static ENUM ParseEnum<ENUM>( this string s, bool ignoreCase = true )
	{
		return (ENUM)Enum.Parse( typeof( ENUM ), s, ignoreCase );
	}

	public static bool IsSameAs( this string s, string other )
	{
		// Ordinal comparison, so case and culture matter and two nulls count as equal.
		return string.CompareOrdinal( s, other ) == 0;
	}
}
