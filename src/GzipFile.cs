/*
 * Compresses a whole file into gzip format and expands a gzip file back to disk. CompressFile
 * loads the source file into one array and writes it through a GZipStream. DecompressFile reads
 * the uncompressed length from the gzip trailer, sizes a buffer from it, and then reads the
 * compressed data from the start.
 */
using System.IO;
using System.IO.Compression;


/// <summary>
/// <para>GZip圧縮操作などを扱うクラスです</para>
/// </summary>
internal sealed class GzipFile
{
	/// <summary>
	/// <para>デフォルトコンストラクタ</para>
	/// </summary>
	public GzipFile()
	{
	}

	/// <summary>
	/// <para>指定ファイルを元にGZip形式でファイルを作成します。</para>
	/// </summary>
	/// <param name="compressedFilePath">圧縮したファイルのパスを指定します。</param>
	/// <param name="targetFilePath">圧縮するファイルのパスを指定します。</param>
	public static void CompressFile( string compressedFilePath , string targetFilePath )
	{
		// 読み込むファイルを開く
		FileStream input = new FileStream( targetFilePath , FileMode.Open );
		byte[] data = new byte[ input.Length ];
		input.Read( data , 0 , System.Convert.ToInt32( input.Length ) );
		input.Close();

		// 書き込むファイルを作成する
		input = new FileStream( compressedFilePath , FileMode.Create );
		// Passing false for leaveOpen makes closing the GZipStream also flush and close the output
		// file.
		GZipStream compress = new GZipStream( input , CompressionMode.Compress , false );
		compress.Write( data , 0 , data.Length );
		compress.Close();
	}

	/// <summary>
	/// <para>指定されたGZipファイルを解凍して指定のファイルに保存します。</para>
	/// </summary>
	/// <param name="sourceFilePath">解凍するGZipファイルのパスを指定します。</param>
	/// <param name="deCompressedFilePath">解凍したファイルのパスを指定します。</param>
	/// <remarks>
	/// <para>現時点では解凍元のファイルサイズ以内の圧縮限定</para>
	/// </remarks>
	public static void DecompressFile( string sourceFilePath , string deCompressedFilePath )
	{
		FileStream outputFile = new FileStream( sourceFilePath , FileMode.Open );
		using GZipStream decompressFile = new GZipStream( outputFile ,
			System.IO.Compression.CompressionMode.Decompress );

		// フォーマットにサイズがジャストのバイナリフォーマットがサポートされていない。
		// 展開する際に最初にデーターバイト数をバイト配列で保存しておく方法に
		// せざる終えなかった。
		byte[] lastLength = new byte[ 4 ];

		// GZipファイルの最後の４バイトを読むためにサイズを測る
		int pos = System.Convert.ToInt32( outputFile.Length - System.Convert.ToInt32( 4 ) );
		// The last four bytes of a gzip file hold the uncompressed length.
		outputFile.Position = pos;
		outputFile.Read( lastLength , 0 , 4 );
		// The position goes back to 0 so the GZipStream starts reading at the gzip header.
		outputFile.Position = 0;

		// データ保存バイト数を得る
		int resultByteCount = System.BitConverter.ToInt32( lastLength , 0 );

		// 100バイトのゆとりを持たせる
		byte[] byteResult = new byte[ resultByteCount + 100 ];

		int aryCount = 0;

		// 読み込めなくなるまで解凍する
		while ( true ) {
			// Each read asks for up to 100 bytes at offset aryCount, and the 100 spare bytes keep
			// the last request inside the buffer. For example, with a length of 250 the buffer
			// holds 350, and a read at offset 250 still fits.
			int i = decompressFile.Read( byteResult , aryCount , 100 );
			if ( i == 0 ) {
				break;
			}
			aryCount += i;
		}

		// ファイル保存
		using FileStream deCompressedFile = outputFile = new FileStream( deCompressedFilePath , FileMode.Create );
		// Only resultByteCount bytes are written, which leaves out the spare slack.
		outputFile.Write( byteResult , 0 , resultByteCount );
		outputFile.Flush();

		outputFile.Close();
		decompressFile.Close();
	}
}
