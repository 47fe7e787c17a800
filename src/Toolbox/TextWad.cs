/*
 * Packs named texts into a single string and unpacks it with a checksum per text. The layout is
 * version, count, then key, text and checksum for each entry, every field followed by the
 * separator. CreateWad and ParseWad must use the same separator and checksum function. CreateWad
 * returns null if any text contains the separator; ParseWad returns null on any checksum mismatch.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Toolbox
{
	public static class TextWad
	{
		/// <summary>
		/// The default separator sits on a line of its own.
		/// </summary>
		static readonly string DefaultSeparator = "\n####\n";

		public class CreateWadOutput
		{
			public string version;
			public string wad;
		}

		public delegate uint ChecksumFunc( string text );

		public static CreateWadOutput CreateWad( TextAsset[] textAssets, string separator = null, ChecksumFunc checksumFunc = null )
		{
			// Duplicate asset names make Dictionary.Add throw.
			var dic = new Dictionary<string, string>( textAssets.Length );
			foreach( TextAsset textAsset in textAssets )
			{
				dic.Add( textAsset.name, textAsset.text );
			}

			return CreateWad( dic, separator, checksumFunc );
		}

		public static CreateWadOutput CreateWad( Dictionary<string, string> dic, string separator = null, ChecksumFunc checksumFunc = null )
		{
			if( separator == null )
			{
				separator = DefaultSeparator;
			}

			if( checksumFunc == null )
			{
				checksumFunc = DefaultChecksumFunc;
			}

			int       count = dic.Count;
			System.DateTime now   = System.DateTime.Now;
			// Two digits each of year minus 2000, month, day and hour, from local time (fits an int).
			string    ver   = string.Format( "{0:00}{1:00}{2:00}{3:00}", now.Year - 2000, now.Month, now.Day, now.Hour );

			var sb = new StringBuilder();
			sb.Append( ver );
			sb.Append( separator );
			sb.Append( count );
			sb.Append( separator );

			foreach( var kvp in dic )
			{
				string key  = kvp.Key;
				string text = kvp.Value;

				// Such a text would split into extra fields when parsed, so the whole wad is
				// refused.
				if( text.IndexOf( separator ) >= 0 )
				{
					return null;
				}

				uint cs = checksumFunc( text );

				sb.Append( key );
				sb.Append( separator );
				sb.Append( text );
				sb.Append( separator );
				sb.Append( cs );
				sb.Append( separator );
			}

			return new CreateWadOutput{ version = ver, wad = sb.ToString() };
		}

		public static Dictionary<string,string> ParseWad( string wad, string separator = null, ChecksumFunc checksumFunc = null )
		{
			if( separator == null )
			{
				separator = DefaultSeparator;
			}

			if( checksumFunc == null )
			{
				checksumFunc = DefaultChecksumFunc;
			}

			// The trailing separator leaves an empty final element, which the loop never reads.
			string[] split       = wad.Split( new[] { separator }, StringSplitOptions.None );
			string   ver         = split[0];
			var      count       = int.Parse( split[1] );
			var      dic         = new Dictionary<string, string>( count + 1 );
			// These are stored beside the texts, so a text keyed "version" or "count" makes the
			// later Add throw.
			dic.Add( "version", ver );
			dic.Add( "count", count.ToString() );

			int i = 2;
			for( int texts = 0; texts < count; texts++ )
			{
				string key   = split[i++];
				string text  = split[i++];
				// A truncated or malformed wad throws here or on the indexing above instead of
				// returning null.
				uint   parsedChecksum = uint.Parse( split[i++] );
				uint   checksum       = checksumFunc( text );
				if( parsedChecksum != checksum )
				{
					return null;
				}

				dic.Add( key, text );
			}

			return dic;
		}

		static uint DefaultChecksumFunc( string text )
		{
			const uint tweak0 = 5;
			const uint tweak1 = 7;
			const uint tweak2 = 11;
			const uint tweak3 = 13;

			return Checksum( text, tweak0, tweak1, tweak2, tweak3 );
		}

		/// <summary>
		/// Starts from length times p0, adds per character (c % p1 + p2) * (i % p2 + p1), then
		/// multiplies by p3; uint arithmetic wraps in the default unchecked context. With the
		/// default tweaks, "A" (65) gives 5 + (2 + 11) * 7 = 96, times 13 = 1248; an empty text
		/// gives 0.
		/// </summary>
		static uint Checksum( string text, uint p0, uint p1, uint p2, uint p3 )
		{
			var  chars = text.ToCharArray();
			uint len   = (uint)chars.Length;
			uint cs    = len * p0;
			for( uint i = 0; i < len; i++ )
			{
				uint c = chars[i];
				uint t = ( c % p1 + p2 ) * ( i % p2 + p1 );
				cs += t;
			}
			cs *= p3;

			return cs;
		}
	}
}
