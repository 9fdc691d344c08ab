using System;

/// <summary>
/// <para>String.Substringの拡張クラスです</para>
/// </summary>
internal sealed class StringSlicer
{
	/// <summary>
	/// <para>デフォルトコンストラクタ</para>
	/// </summary>
	public StringSlicer()
	{
	}

	/// <summary>
	/// <para>指定された文字列の左側から指定された文字数の文字列を切り出し取得します。</para>
	/// </summary>
	/// <param name="str">このインスタンス内の文字数を取得する文字列</param>
	/// <param name="length">切り出したい文字列の長さ</param>
	/// <returns>切り出した文字列</returns>
	public static string Left( string str , int length )
	{
		// Left("abcde", 2) gives "ab". A length beyond the string returns the whole string.
		if ( length <= str.Length ) {
			return str.Substring( 0 , length );
		} else {
			return str;
		}
	}

	/// <summary>
	/// <para>指定された文字列の指定された位置以降の文字列を切り出し取得します。</para>
	/// </summary>
	/// <param name="str">このインスタンス内の文字数を取得する文字列</param>
	/// <param name="sp">切り出し開始位置（１から始まる）</param>
	/// <returns>切り出した文字列</returns>
	public static string MidFrom( string str , int sp )
	{
		// sp counts from 1: MidFrom("abcde", 3) gives "cde", and sp past the end gives an empty
		// string.
		if ( sp <= str.Length ) {
			return str.Substring( sp - 1 );
		} else {
			return string.Empty;
		}
	}

	/// <summary>
	/// <para>指定された文字列の中心から指定された文字数の文字列を切り出し取得します。</para>
	/// </summary>
	/// <param name="str">このインスタンス内の文字数を取得する文字列</param>
	/// <param name="sp">切り出し開始位置</param>
	/// <param name="length">切り出したい文字列の長さ</param>
	/// <returns>切り出した文字列</returns>
	public static string Mid( string str , int sp , int length )
	{
		if ( sp <= str.Length ) {
			// Mid("abcde", 2, 3) gives "bcd". Mid("abcde", 4, 5) runs past the end and gives "de".
			if ( sp + length - 1 <= str.Length ) {
				return str.Substring( sp - 1 , length );
			} else {
				return str.Substring( sp - 1 );
			}
		} else {
			return string.Empty;
		}
	}

	/// <summary>
	/// <para>指定された文字列の右側から指定された文字数の文字列を切り出し取得します。</para>
	/// </summary>
	/// <param name="str">このインスタンス内の文字数を取得する文字列</param>
	/// <param name="length">切り出したい文字列の長さ</param>
	/// <returns>切り出した文字列</returns>
	public static string Right( string str , int length )
	{
		if ( length <= str.Length ) {
			// Right("abcde", 2) gives "de". A length beyond the string returns the whole string.
			return str.Substring( str.Length - length );
		}
		return str;
	}
}
