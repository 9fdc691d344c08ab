/*
 * Static helpers for a Windows Forms program: message boxes captioned with the application name,
 * XML and compressed DataSet files, folder paths, date parsing, DataSet and DataTable comparison
 * and schema syncing, ListView export, path classification, combo-box filling, image and color
 * conversion, and printing. Most literal strings come from StringTable.GetString by numeric id, so
 * separators, sort suffixes, filter syntax and messages depend on that table. The class has no
 * fields, so calls share no state. The order rules that matter sit inside single methods, such as
 * writing a temporary file before compressing it and deleting it in a finally block. Many helpers
 * catch exceptions and return an empty string, null or Color.Empty instead.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

using System.Diagnostics;
using System.IO;

using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Every member apart from the constructor is static, so callers use the class name directly and
/// never need an instance.
/// </summary>
internal sealed class AppUtilities{
	public AppUtilities(){}

#region MessageBox
	/// <summary>
	/// The exception is not used: the user always sees the same string-table message, whatever went
	/// wrong.
	/// </summary>
	internal static void ShowError( IWin32Window aw, Exception ex ){
		MessageBox.Show( aw, StringTable.GetString( 23839081 ), AppConstants.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop );
	}
	internal static void ShowError( IWin32Window aw, string m ){
		MessageBox.Show( aw, m, AppConstants.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop );
	}
	internal static void ShowInfo( IWin32Window aw, string m ){
		MessageBox.Show( aw, m, AppConstants.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
	}
	internal static void ShowWarning( IWin32Window aw, string m ){
		MessageBox.Show( aw,m, AppConstants.AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
	}
	/// <summary>
	/// Returns the button the user clicked, so callers compare it with DialogResult.OK rather than
	/// taking the dialog as a yes or no.
	/// </summary>
	internal static DialogResult ConfirmOkCancel( IWin32Window aw, string m ){
		return ShowQuestion( aw,m, MessageBoxButtons.OKCancel );
	}
	internal static DialogResult ShowQuestion( IWin32Window aw, string m, MessageBoxButtons mbb ){
		return MessageBox.Show( aw, m, AppConstants.AppName, mbb, MessageBoxIcon.Question );
	}
	internal static DialogResult ShowMessage( IWin32Window aw, string m, MessageBoxButtons mbb, MessageBoxIcon mbi ){
		return MessageBox.Show( aw, m, AppConstants.AppName, mbb, mbi );
	}
	/// <summary>
	/// A fixed string-table text is appended to the caller's message before it is shown, so callers
	/// pass only the specific part of the question.
	/// </summary>
	internal static DialogResult ConfirmYesNoCancel( IWin32Window aw, string m ){
		string msg = String.Empty;
		msg += m;
		msg += StringTable.GetString( 23839040 );
		return MessageBox.Show( aw, msg, AppConstants.AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );
	}

	/// <summary>
	/// These overloads mirror the ones above but take no owner window, so the box is not tied to a
	/// particular form.
	/// </summary>
	internal static void ShowError( string m ){
		MessageBox.Show(  m, AppConstants.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop );
	}
	internal static void ShowInfo( string m ){
		MessageBox.Show(  m, AppConstants.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
	}
	internal static void ShowWarning( string m ){
		MessageBox.Show(  m, AppConstants.AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
	}
	internal static DialogResult ConfirmOkCancel( string m ){
		return ShowQuestion( m, MessageBoxButtons.OKCancel );
	}
	internal static DialogResult ShowQuestion( string m, MessageBoxButtons mbb ){
		return MessageBox.Show( m, AppConstants.AppName, mbb, MessageBoxIcon.Question );
	}
	internal static DialogResult ShowMessage( string m, MessageBoxButtons mbb, MessageBoxIcon mbi ){
		return MessageBox.Show( m, AppConstants.AppName, mbb, mbi );
	}
#endregion

#region AxStruct
	/// <summary>
	/// Deserializes a file into an instance of the given type, and the caller casts the returned
	/// object. FileMode.Open throws if the file does not exist.
	/// </summary>
	internal static object LoadXml( string FileName, Type type ){
		object data = null;
		using( FileStream fs = new FileStream( FileName, FileMode.Open ) ){
			XmlReaderSettings settings = new XmlReaderSettings();
			// With DTD processing prohibited and no resolver, a document that contains a DTD makes
			// the reader throw, and no external resource is fetched.
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			using( XmlReader xr = XmlReader.Create( fs, settings ) ){
				XmlSerializer xs = new XmlSerializer( type );
				data = xs.Deserialize( xr );
			}
		}
		return data;
	}
	/// <summary>
	/// Serializes with data's runtime type rather than a declared type, so a subclass is written
	/// with its own members. StreamWriter creates the file or overwrites an existing one, and a
	/// null data throws at GetType.
	/// </summary>
	internal static void SaveXml( string FileName, object data ){
		using( StreamWriter sw = new StreamWriter( FileName ) ){
			Type type = data.GetType();
			XmlSerializer xs = new XmlSerializer( type );
			xs.Serialize( sw, data );
		}
	}
#endregion

#region null
	/// <summary>
	/// Only a true null is replaced: DBNull.Value from a DataRow is not null, so it is returned
	/// unchanged.
	/// </summary>
	internal static object Coalesce( object src, object def ){
		if( src == null ) return def;
		return src;
	}
	/// <summary>
	/// A DBNull cell gives its own ToString, an empty string, and not def.
	/// </summary>
	internal static string ToStringOrDefault( object src, string def ){
		if( src == null ) return def;
		return src.ToString();
	}
#endregion

#region Path
	/// <summary>
	/// Application.StartupPath is given the string-table suffix only when it does not already end
	/// with it, so repeated calls never double it.
	/// </summary>
	internal static string GetAppDirectory(){
		string path = Application.StartupPath;
		if( !path.EndsWith( StringTable.GetString( 23809941 ) ) ) path += StringTable.GetString( 23809941 );
		return path;
	}
	/// <summary>
	/// Has a side effect: the product and settings subfolders under the roaming application-data
	/// folder are created if missing. Callers therefore always get an existing directory back.
	/// </summary>
	internal static string GetAppDataFolder(){
		string path = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData );
		if( !path.EndsWith( StringTable.GetString( 23809941 ) ) ) path += StringTable.GetString( 23809941 );
		string productFolder = StringTable.GetString( 23840417 );
		string settingsFolder = StringTable.GetString( 23840400 );
		path = path + productFolder + StringTable.GetString( 23809941 ) + settingsFolder + StringTable.GetString( 23809941 );
		if( !Directory.Exists( path ) ){
			Directory.CreateDirectory( path );
		}
		return path;
	}
	internal static string GetEnvironmentValue(){
		// Returns null when the environment variable is not set.
		string path = Environment.GetEnvironmentVariable( StringTable.GetString( 23840393 ) );
		return path;
	}
	internal static string GetSystemFolder(){
		string path = Environment.GetFolderPath( Environment.SpecialFolder.System );
		return path;
	}
	/// <summary>
	/// Depends on the environment variable being set; a null from GetEnvironmentValue makes the
	/// EndsWith call throw NullReferenceException.
	/// </summary>
	internal static string GetEnvironmentFolderPath(){
		string path = GetEnvironmentValue();
		if( !path.EndsWith(StringTable.GetString( 23809941 )) ) path += StringTable.GetString( 23809941 );
		path += StringTable.GetString( 23840510 );
		return path;
	}
	internal static string GetDocumentsFolder(){
		string path = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
		return path;
	}
	internal static string GetMusicFolder(){
		string path = Environment.GetFolderPath( Environment.SpecialFolder.MyMusic );
		return path;
	}
	/// <summary>
	/// The result has no trailing suffix, which is why GetDocumentsPathB appends one before adding
	/// its subfolder.
	/// </summary>
	internal static string GetDocumentsFilePath(){
		string path = GetDocumentsFolder();
		if( !path.EndsWith(StringTable.GetString( 23809941 )) ) path += StringTable.GetString( 23809941 );
		string path2 = path + AppConstants.AppName;
		return path2;
	}
	internal static string GetStartupPathA(){
		string path = Application.StartupPath;
		if( !path.EndsWith( StringTable.GetString( 23809941 ) ) ) path += StringTable.GetString( 23809941 );
		path += StringTable.GetString( 23840498 );
		return path;
	}
	internal static string GetStartupPathB(){
		string path = Application.StartupPath;
		if( !path.EndsWith( StringTable.GetString( 23809941 ) ) ) path += StringTable.GetString( 23809941 );
		path += StringTable.GetString( 23840487 );
		return path;
	}
	internal static string GetStartupPathC(){
		string path = Application.StartupPath;
		if( !path.EndsWith( StringTable.GetString( 23809941 ) ) ) path += StringTable.GetString( 23809941 );
		path += StringTable.GetString( 23840475 );
		return path;
	}
	internal static string GetDocumentsPathB(){
		string path = GetDocumentsFilePath();
		if( !path.EndsWith(StringTable.GetString( 23809941 )) ) path += StringTable.GetString( 23809941 );
		path += StringTable.GetString( 23840463 );
		return path;
	}
	/// <summary>
	/// Splits the path into directory, bare name and extension and hands them to the three-argument
	/// overload.
	/// </summary>
	internal static string MakeUniqueFilePath( string pathFile ){

		FileInfo fi = new FileInfo( pathFile );
		string dir = fi.DirectoryName;
		string nam = Path.GetFileNameWithoutExtension( fi.Name );
		string ext = fi.Extension;
		return MakeUniqueFilePath( dir, nam, ext );
	}
	/// <summary>
	/// Counts upward until no file exists. If "a.txt" exists, it tries "a" + separator + "1" +
	/// ".txt", then the same with "2", and so on. Nothing is created, so another process can take
	/// the name before the caller uses it.
	/// </summary>
	internal static string MakeUniqueFilePath( string dir, string nam, string ext ){
		string path = dir;
		if( !path.EndsWith( StringTable.GetString( 23809941 ) ) ) path += StringTable.GetString( 23809941 );
		string path2 = path + nam;
		string path3 = path2 + ext;
		int cnt = 0;
		while( File.Exists( path3 ) ){
			cnt++;
			path3 = path2 + StringTable.GetString( 23812115 ) + cnt.ToString() + ext;
		}
		return path3;
	}
#endregion

#region DateTime
	/// <summary>
	/// Local time, not UTC.
	/// </summary>
	internal static DateTime GetNow(){
		DateTime ct = System.DateTime.Now;
		return ct;
	}
	/// <summary>
	/// Only the width and height of the primary working area are used. With a 1920x1040 area and an
	/// 800x600 window, the result is (960-400, 520-300) = (560, 220).
	/// </summary>
	internal static Point GetCenteredPoint( int w, int h ){
		Rectangle r = Screen.PrimaryScreen.WorkingArea;
		int _screenX = r.Width;
		int _screenY = r.Height;
		int _baseX = _screenX / 2;
		int _baseY = _screenY / 2;
		int _offsetX = _baseX - w / 2;
		int _offsetY = _baseY - h / 2;
		return new Point( _offsetX, _offsetY );
	}
	/// <summary>
	/// The same margin is used from the right edge and from the top. For a 1920-wide area, w = 300
	/// and right = 10, this gives (1920-310, 10) = (1610, 10).
	/// </summary>
	internal static Point GetTopRightPoint( int w, int h, int right ){
		Rectangle r = Screen.PrimaryScreen.WorkingArea;
		int _screenX = r.Width;
		int _screenY = r.Height;
		int _offsetX = _screenX - ( w + right );
		int _offsetY = right;
		return new Point( _offsetX, _offsetY );
	}
	/// <summary>
	/// Steps back by the DayOfWeek number, whose value is 0 for Sunday. A Wednesday (3) moves back
	/// 3 days. The time of day is kept, not reset to midnight.
	/// </summary>
	internal static DateTime GetPreviousSunday( DateTime ct ){
		DateTime rt = ct;
		DayOfWeek dw = ct.DayOfWeek;
		int day = (int)dw;
		if( day != (int)DayOfWeek.Sunday ){
			int day2 = ( int.Parse( day.ToString() ) * -1 );
			rt = ct.AddDays( day2 );
		}
		return rt;
	}
	/// <summary>
	/// Saturday is 6, so the result moves forward 6 minus the day number. A Wednesday (3) moves
	/// ahead 3 days. The time of day is kept.
	/// </summary>
	internal static DateTime GetNextSaturday( DateTime ct ){
		DateTime rt = ct;
		DayOfWeek dw = ct.DayOfWeek;
		if( dw != DayOfWeek.Saturday ){
			int day = (int)dw;
			int day2 = 6 - day;
			rt = ct.AddDays( day2 );
		}
		return rt;
	}
	/// <summary>
	/// Only an input of exactly eight characters is tried. It is split 4-2-2 with a string-table
	/// separator between the parts and parsed by Convert.ToDateTime under the current culture. A
	/// null input, another length or a parse error gives null, because the catch is empty.
	/// </summary>
	internal static DateTime? ParseCompactDate( string yyyyMMdd ){
		DateTime? dt = null;
		try{
			if( 8 == yyyyMMdd.Length ){
				string dt1 = yyyyMMdd.Substring( 0, 4 ) + StringTable.GetString( 23818229 ) + yyyyMMdd.Substring( 4, 2 ) + StringTable.GetString( 23818229 ) + yyyyMMdd.Substring( 6, 2 );
				dt = System.Convert.ToDateTime( dt1 );
			}
		}catch{
		}
		return dt;
	}
	/// <summary>
	/// A four-character input is split 2-2 around a string-table separator and joined to today's
	/// date, formatted with ShortDateFormat, so the date part is always today. Wrong length, null
	/// input or a failed parse gives null.
	/// </summary>
	internal static DateTime? ParseShortDate( string hhmm ){
		DateTime? dt = null;
		try{
			if( 4 == hhmm.Length ){
				string datstr = hhmm.Substring( 0, 2 ) + StringTable.GetString( 23839426 ) + hhmm.Substring( 2, 2 );
				dt = System.Convert.ToDateTime( DateTime.Today.ToString( AppConstants.ShortDateFormat ) + StringTable.GetString( 23812115 ) + datstr );
			}
		}catch{
		}
		return dt;
	}
	/// <summary>
	/// Returns an empty string when ParseCompactDate gives null or the format string is rejected.
	/// </summary>
	internal static string FormatCompactDate( string yyyyMMdd, string yyyyMMddf ){
		string date = String.Empty;
		try{
			DateTime? dt = ParseCompactDate( yyyyMMdd );
			if( dt.HasValue ){
				date = dt.Value.ToString( yyyyMMddf );
			}
		}catch{
		}
		return date;
	}
	/// <summary>
	/// Returns an empty string when the input cannot be parsed or formatted.
	/// </summary>
	internal static string FormatShortDate( string hhmm, string hhmmf ){
		string date = String.Empty;
		try{
			DateTime? dt = ParseShortDate( hhmm );
			if( dt.HasValue ){
				date = dt.Value.ToString( hhmmf );
			}
		}catch{
		}
		return date;
	}
#endregion

#region DataSet
	/// <summary>
	/// A missing file gives an empty DataSet, not an exception. Otherwise the file is passed to
	/// GzipFile.DecompressFile with a temporary path, and the XML written there is read with its
	/// embedded schema, so column types come from the file.
	/// </summary>
	internal static DataSet ReadDataSetFromFile( string FileName ){
		string temporaryFile = String.Empty;
		try{
			DataSet ds = new DataSet();
			if( !File.Exists( FileName ) ) return ds;
			FileInfo fi = new FileInfo( FileName );
			string dirName = fi.DirectoryName;
			if( !Directory.Exists( dirName ) )
				Directory.CreateDirectory( dirName );
			if( !dirName.EndsWith( StringTable.GetString( 23809941 ) ) ) dirName += StringTable.GetString( 23809941 );
			// The temporary name is the file's name plus a timestamp in the same directory. The
			// loop takes new timestamps until the name is free, so it may spin until the clock
			// moves past the format's resolution.
			temporaryFile = dirName + fi.Name + GetTimeStamp();
			for(;;){
				if( File.Exists( temporaryFile ) == false ) break;
				temporaryFile = dirName + fi.Name + GetTimeStamp();
			}
			GzipFile.DecompressFile( FileName, temporaryFile );
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			using( XmlReader xr = XmlReader.Create( temporaryFile, settings ) ){
				ds.ReadXml( xr, XmlReadMode.ReadSchema );
			}

			return ds;
		}finally{
			try{
				if( File.Exists( temporaryFile ) ) File.Delete( temporaryFile );
			}catch{
			}
		}
	}
	/// <summary>
	/// Writes the schema with the data, which ReadDataSetFromFile relies on when it reads with
	/// ReadSchema. It never returns false: failures surface as exceptions after the temporary file
	/// is removed.
	/// </summary>
	internal static bool WriteDataSetToFile( string FileName, DataSet ds ){
		string temporaryFile = String.Empty;
		try{
			FileInfo fi = new FileInfo( FileName );
			string dirName = fi.DirectoryName;
			if( !Directory.Exists( dirName ) )
				Directory.CreateDirectory( dirName );
			if( !dirName.EndsWith( StringTable.GetString( 23809941 ) ) ) dirName += StringTable.GetString( 23809941 );
			temporaryFile = dirName + fi.Name + GetTimeStamp();
			for(;;){
				if( File.Exists( temporaryFile ) == false ) break;
				temporaryFile = dirName + fi.Name + GetTimeStamp();
			}
			// Both paths are handed to GzipFile.CompressFile only after the XML is fully written
			// to the temporary file.
			ds.WriteXml( temporaryFile, XmlWriteMode.WriteSchema );
			GzipFile.CompressFile( FileName, temporaryFile );
			return true;
		}finally{
			try{
				if( File.Exists( temporaryFile ) ) File.Delete( temporaryFile );
			}catch{
			}
		}
	}
	/// <summary>
	/// Local time formatted with a string-table pattern. The pattern's resolution decides how often
	/// consecutive calls give the same value, which the retry loops above depend on.
	/// </summary>
	private static string GetTimeStamp(){
		DateTime ct = DateTime.Now;
		string temporaryFile = ct.ToString( StringTable.GetString( 23840449 ) );
		return temporaryFile;
	}
#endregion

#region DataSet & DataSet
	/// <summary>
	/// Walks ds1's tables and compares each with the same-named table in ds2. A missing table or
	/// column throws. Rows are paired by position and cells are compared as strings, so 1 and "1"
	/// count as equal. Tables or columns found only in ds2 are never looked at.
	/// </summary>
	internal static bool HasDataSetChanges( DataSet ds1, DataSet ds2 ){

		for( int t=0; t<ds1.Tables.Count; t++ ){
			DataTable dt1 = ds1.Tables[ t ];
			string tn = dt1.TableName;
			if( !ds2.Tables.Contains( tn ) ){
				throw new ApplicationException( StringTable.GetString( 23840293 ) );
			}
			DataTable dt2 = ds2.Tables[ tn ];

			// A different row count ends the comparison at once, which also keeps dt2.Rows[r] in
			// range in the loop below.
			if( dt1.Rows.Count != dt2.Rows.Count ) return true;
			for( int r=0; r<dt1.Rows.Count; r++ ){
				DataRow dr1 = dt1.Rows[ r ];
				DataRow dr2 = dt2.Rows[ r ];

				for( int c=0; c<dt1.Columns.Count; c++ ){
					DataColumn dc1 = dt1.Columns[ c ];
					string cn = dc1.ColumnName;
					if( !dt2.Columns.Contains( cn ) ){
						throw new ApplicationException( StringTable.GetString( 23840293 ) );
					}

					string ds11 = dr1[ cn ].ToString();
					string ds21 = dr2[ cn ].ToString();
					if( ds11 != ds21 ) return true;
				}
			}
		}
		return false;
	}
#endregion

#region DataSet
	/// <summary>
	/// True as soon as any table reports changes, so later tables are not inspected.
	/// </summary>
	internal static bool HasChanges( DataSet ds ){
		for( int i=0; i<ds.Tables.Count; i++ ){
			DataTable dt = ds.Tables[ i ];
			bool isModify = HasTableChanges( dt );
			if( isModify == true ) return true;
		}
		return false;
	}
#endregion

#region DataTable
	/// <summary>
	/// Any added or deleted row counts as a change. A modified row counts only if some column's
	/// original and current string forms differ, so a value changed from "5" to "6" and back to "5"
	/// is not reported.
	/// </summary>
	internal static bool HasTableChanges( DataTable dt ){

		DataTable adds = dt.GetChanges( DataRowState.Added );
		DataTable dels = dt.GetChanges( DataRowState.Deleted );
		DataTable modis = dt.GetChanges( DataRowState.Modified );

		if( adds != null && 0 < adds.Rows.Count ) return true;
		if( dels != null && 0 < dels.Rows.Count ) return true;
		if( modis != null && 0 < modis.Rows.Count ){
			for( int r=0; r<modis.Rows.Count; r++ ){
				DataRow dr = modis.Rows[ r ];
				for( int i=0; i<modis.Columns.Count; i++ ){
					string s1 = dr[ i, DataRowVersion.Original ].ToString();
					string s2 = dr[ i, DataRowVersion.Current ].ToString();
					if( s1 != s2 ) return true;
				}
			}
		}
		return false;
	}
#endregion

#region DataTable
	internal static string GetNextId( DataTable dt, string columnName ){
		return GetNextIdFormatted( dt, columnName, AppConstants.IdFormat );
	}
	/// <summary>
	/// On an empty table the result is 0 in the given format. Otherwise the rows are sorted by the
	/// column plus a string-table suffix and the first row's value is converted to decimal and
	/// incremented. If that value is 41, the result is 42 in the format. An empty or DBNull value
	/// gives 0, not incremented.
	/// </summary>
	internal static string GetNextIdFormatted( DataTable dt, string columnName, string format ){
		string id = 0.ToString( format );
		if( 0 < dt.Rows.Count ){
			string sort = columnName + StringTable.GetString( 23807171 );
			DataRow[] drs = dt.Select( String.Empty, sort );
			DataRow dr = drs[ 0 ];
			string idx = dr[ columnName ].ToString();
			decimal num = new decimal( 0 );
			if( 0 < idx.Length ){
				num = System.Convert.ToDecimal( dr[ columnName ] );
				num++;
			}
			id = num.ToString( format );
		}
		return id;
	}
#endregion

#region DataTable
	/// <summary>
	/// Overwrites the column with each row's position, 0, 1, 2 and so on, formatted with IdFormat,
	/// and so destroys existing values. It always returns true.
	/// </summary>
	internal static bool FillColumnWithIndex( DataTable dt, string columnName ){
		int cnt = dt.Rows.Count;
		for( int idx=0; idx<cnt; idx++ ){
			DataRow dr = dt.Rows[ idx ];
			dr[ columnName ] = idx.ToString( AppConstants.IdFormat );
		}
		return true;
	}
#endregion

#region DataSet
	/// <summary>
	/// Reshapes ds2 to match ds1. Tables missing from ds2 are copied with their rows. Columns
	/// missing from a table are added. A column whose type differs is removed and re-added, which
	/// drops its values and moves it to the end. Columns and tables that exist only in ds2 are
	/// removed.
	/// </summary>
	internal static void SyncDataSetSchema( DataSet ds1, DataSet ds2 ){
		DataSet dssrc = ds1;
		DataSet dsdst = ds2;
		for( int t=0; t<dssrc.Tables.Count; t++ ){
			DataTable dtsrc = dssrc.Tables[ t ];
			string tn = dtsrc.TableName;
			if( !dsdst.Tables.Contains( tn ) ){
				dsdst.Tables.Add( dtsrc.Copy() );
			}
			DataTable dtdst = dsdst.Tables[ tn ];
			for( int sc = 0; sc < dtsrc.Columns.Count; sc++ ){
				DataColumn dcsrc = dtsrc.Columns[ sc ];
				string cn = dcsrc.ColumnName;
				if( !dtdst.Columns.Contains( cn ) ){
					dtdst.Columns.Add( cn, dcsrc.DataType );
				}
				DataColumn dcdst = dtdst.Columns[ cn ];
				Type st = dcsrc.DataType;
				Type dt = dcdst.DataType;
				if( st != dt ){
					dtdst.Columns.Remove( cn );
					dtdst.Columns.Add( cn, dcsrc.DataType );
				}
			}
			// The loop runs backward because removing a column shifts the indexes of the columns
			// after it.
			for( int dc = dtdst.Columns.Count - 1; 0 <= dc; dc-- ){
				DataColumn dcdst = dtdst.Columns[ dc ];
				string cn = dcdst.ColumnName;
				if( !dtsrc.Columns.Contains( cn ) ){
					dtdst.Columns.Remove( dcdst );
				}
			}
		}
		// The loop runs backward for the same reason as the column loop.
		for( int t=dsdst.Tables.Count-1; 0<=t; t-- ){
			DataTable dtdst = dsdst.Tables[ t ];
			string tn = dtdst.TableName;
			if( !dssrc.Tables.Contains( tn ) ){
				dsdst.Tables.Remove( dtdst );
			}
		}
	}
#endregion

#region DataTable & DataTable
	/// <summary>
	/// The result has dtmold's schema and one row per source row. A value is copied only when the
	/// column name exists in both tables with the same DataType, and the other columns keep the new
	/// row's defaults. Neither input table is modified.
	/// </summary>
	internal static DataTable CopyMatchingColumns( DataTable dtsource, DataTable dtmold ){
		DataTable dtsrc = dtsource;
		DataTable dtdst = dtmold.Clone();
		for( int r=0; r<dtsrc.Rows.Count; r++ ){
			DataRow drsrc = dtsource.Rows[ r ];
			DataRow drdst = dtdst.NewRow();
			for( int c=0; c<dtsrc.Columns.Count; c++ ){
				string cn = dtsrc.Columns[ c ].ColumnName;
				if( dtdst.Columns.Contains( cn ) &&
						dtdst.Columns[ cn ].DataType == dtsrc.Columns[ cn ].DataType ){
					drdst[ cn ] = drsrc[ cn ];
				}
			}
			dtdst.Rows.Add( drdst );
		}
		return dtdst;
	}
#endregion

#region DataTable
	/// <summary>
	/// Uses a timestamp as the candidate key and keeps taking new timestamps until a Select filter
	/// built from idnam finds no row with that value. Nothing is reserved, so a row added after the
	/// check can reuse the key.
	/// </summary>
	internal static string GenerateUniqueKey( DataTable dt, string idnam ){
		string id = GetTimeStamp();
		for(;;){
			string filter = idnam + StringTable.GetString( 23801297 ) + id + StringTable.GetString( 23812828 );
			DataRow[] drs = dt.Select( filter );
			if( drs.Length == 0 ) break;
			id = GetTimeStamp();
		}
		return id;
	}
#endregion

#region DataTable
	/// <summary>
	/// Returns the res column of the first row whose idnam matches id_val, or null when no row
	/// matches. id_val is placed directly into the filter text, so characters that have meaning in
	/// a filter expression change the query.
	/// </summary>
	internal static object LookupValue( DataTable dt, string idnam, string id_val, string res ){
		object result = null;
		string filt = idnam + StringTable.GetString( 23801297 ) + id_val + StringTable.GetString( 23812828 );
		DataRow[] drs = dt.Select( filt );
		if( 0 < drs.Length ){
			DataRow dr = drs[ 0 ];
			result = dr[ res ];
		}
		return result;
	}
	/// <summary>
	/// Fixed id and result column names come from the string table.
	/// </summary>
	internal static object LookupValueById( DataTable dt, string id_val ){
		return LookupValue( dt, StringTable.GetString( 23806240 ), id_val, StringTable.GetString( 23806265 ) );
	}
#endregion

#region DataTable
	/// <summary>
	/// Tries the object as a DataSet, then as a DataTable, then as a DataView, using failed casts
	/// to move to the next type. A DataView is turned into a new table with ToTable, so changes to
	/// the result do not reach the view. For a DataSet, tableName picks the table, and a missing
	/// name gives null. Any other type gives null.
	/// </summary>
	internal static DataTable GetDataTableFromObject( object ds, string tableName ){
		DataSet mvds = null;
		DataTable dt = null;
		bool isds = false;
		bool istable = false;
		try{
			mvds = (DataSet)ds;
			isds = true;
		}catch{
			isds = false;
		}
		if( !isds ){
			try{
				dt = (DataTable)ds;
				istable = true;
			}catch{
				istable = false;
			}
			if( !istable ){
				try{
					DataView mvdv = (DataView)ds;
					dt = mvdv.ToTable();
					istable = true;
				}catch{
					istable = false;
				}
			}
		}
		if( !isds && !istable ) return null;
		if( isds ){
			if( mvds.Tables.Count == 0 ) return null;
			if( !mvds.Tables.Contains( tableName ) ) return null;
			dt = mvds.Tables[ tableName ];
			istable = true;
		}
		if( !istable ) return null;
		return dt;
	}
#endregion

#region DataTable & ListView
	internal static DataTable ListViewToDataTable( ListView lv ){
		return ListViewToDataTable( lv, true );
	}
	internal static DataTable ListViewToDataTable( ListView lv, bool blnHeader ){
		return ListViewToDataTable( lv, blnHeader, false );
	}
	/// <summary>
	/// Builds an all-string table with one column per ListView column, named by a string-table
	/// prefix plus the index. Each item must have at least as many subitems as there are columns,
	/// or SubItems[c] throws.
	/// </summary>
	internal static DataTable ListViewToDataTable( ListView lv, bool blnHeader, bool blnIsCheck ){

		int colcnt = lv.Columns.Count;
		int rowcnt = lv.Items.Count;
		DataTable dt = new DataTable();

		for( int c=0; c<colcnt; c++ ){
			dt.Columns.Add( StringTable.GetString( 23840265 ) + c.ToString(), typeof( string ) );
		}
		for( int r=0; r<rowcnt; r++ ){
			ListViewItem lvi = lv.Items[ r ];
			// Unchecked items are skipped only when the caller asks for it and the ListView
			// actually shows check boxes.
			if( !blnIsCheck || !lv.CheckBoxes || lvi.Checked ){
				DataRow dr = dt.NewRow();
				for( int c=0; c<colcnt; c++ ){
					string rec = lvi.SubItems[ c ].Text;
					string itm = StringTable.GetString( 23840265 ) + c.ToString();
					dr[ itm ] = rec;
				}
				dt.Rows.Add( dr );
			}
		}
		// The header texts become an ordinary data row inserted at index 0, so a consumer cannot
		// tell it apart from data by its type.
		if( blnHeader ){
			ArrayList al = new ArrayList();
			foreach( ColumnHeader ch in lv.Columns ){
				al.Add( ch.Text );
			}
			DataRow drHeader = dt.NewRow();
			drHeader.ItemArray = (string[])al.ToArray( typeof( string ) );
			dt.Rows.InsertAt( drHeader, 0 );
		}
		return dt;
	}
	/// <summary>
	/// Sorts by the column plus a string-table suffix and returns the first value that converts to
	/// int. Rows whose value fails to convert, such as DBNull or text, are skipped. With no
	/// convertible row the result is 0.
	/// </summary>
	internal static int GetLastIntValue( DataTable dt, string idnam ){
		string fil = idnam + StringTable.GetString( 23807171 );
		DataRow[] drs = dt.Select( String.Empty, fil );
		int idmax = 0;
		for( int i=0; i<drs.Length; i++ ){
			DataRow dr = drs[ i ];
			try{
				idmax = System.Convert.ToInt32( dr[ idnam ] );
				break;
			}catch{
			}
		}
		return idmax;
	}
#endregion

#region Open Folder
	/// <summary>
	/// A path equal to a logical drive name, ignoring case and after the suffix is added, gets its
	/// name from the shell. An existing file or folder gets its name through the Shell.Application
	/// COM object. Otherwise, or when the shell fails or returns an empty name, the text after the
	/// last backslash is used: "C:\a\b.txt" gives "b.txt".
	/// </summary>
	internal static string GetDisplayName( string pathFile ){
		string fn = String.Empty;
		string path = pathFile;
		if( !path.EndsWith( StringTable.GetString( 23809941 ) ) ) path += StringTable.GetString( 23809941 );
		string[] pathDrive = System.Environment.GetLogicalDrives();
		bool isDrive = false;
		foreach( string drv in pathDrive ){
			if( String.Compare( path, drv, System.StringComparison.OrdinalIgnoreCase ) == 0 ){
				isDrive = true;
				break;
			}
		}
		if( isDrive ){
			fn = GetShellDisplayName( path );
		}else{
			bool isErr = true;
			if( System.IO.File.Exists( pathFile ) ||
					System.IO.Directory.Exists( pathFile ) ){
				try{
					FileInfo fio = new FileInfo( pathFile );
					string fmdn = fio.Name;
					string fmdp = fio.DirectoryName;
					FileAttributes fat = fio.Attributes;
					Type wst = Type.GetTypeFromProgID( "Shell.Application" );
					Shell32.IShellDispatch wsh = (Shell32.IShellDispatch)Activator.CreateInstance( wst );
					Shell32.Folder wsd = wsh.NameSpace( fmdp );
					Shell32.FolderItems wsds = wsd.Items();
					Shell32.FolderItem wda = wsds.Item( fmdn );
					fn = wda.Name;
					if( 0<fn.Length ){
						isErr = false;
					}
				}catch{
					isErr = true;
				}
			}
			if( isErr ){
				// When there is no backslash, LastIndexOf returns -1, n becomes 0 and the whole
				// input is returned.
				int n = pathFile.LastIndexOf( '\\' );
				n++;
				int leng = pathFile.Length- n;
				fn = pathFile.Substring( n, leng );
			}
		}
		return fn;
	}
	/// <summary>
	/// NameSpace(0) is the shell's desktop folder, and ParseName resolves the full path below it
	/// into an item whose Name is the display text.
	/// </summary>
	internal static string GetShellDisplayName( string pathFile ){
		string dir = String.Empty;
		Shell32.Shell wsh = new Shell32.Shell();
		Shell32.Folder wsd0 = wsh.NameSpace( 0 );
		Shell32.FolderItem wda0;
		pathFile.ToUpper();
		wda0 = wsd0.ParseName( pathFile );
		dir = wda0.Name;
		return dir;
	}
	/// <summary>
	/// Any failure to start, such as a missing file or no associated program, gives false instead
	/// of an exception.
	/// </summary>
	internal static bool TryOpenFile( string fileName ){
		try{
			Process.Start( fileName );
		}catch{
			return false;
		}
		return true;
	}
	internal static bool TryOpenFileWithArgs( string fileName, string args ){
		try{
			Process.Start( fileName, args );
		}catch{
			return false;
		}
		return true;
	}
#endregion

#region Font
	/// <summary>
	/// Each of the sixteen combinations of the four style flags has its own branch, so the initial
	/// string-table 9-point font is always replaced. Size is in points, and the character set is
	/// passed through unchanged.
	/// </summary>
	internal static Font CreateFont( string fontNam, float fontSize, bool is_b, bool is_i, bool is_u, bool is_s, byte fontCharSet ){
		Font font = new Font( StringTable.GetString( 23798664 ), 9, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, fontCharSet );
		if( is_b == false && is_i == false && is_u == false && is_s == false ){
			font = new Font( fontNam, fontSize, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == true && is_i == false && is_u == false && is_s == false ){
			font = new Font( fontNam, fontSize, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == true && is_i == true && is_u == false && is_s == false ){
			font = new Font( fontNam, fontSize, FontStyle.Bold | FontStyle.Italic, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == true && is_i == true && is_u == true && is_s == false ){
			font = new Font( fontNam, fontSize, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == true && is_i == true && is_u == false && is_s == true ){
			font = new Font( fontNam, fontSize, FontStyle.Bold | FontStyle.Italic | FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == true && is_i == true && is_u == true && is_s == true ){
			font = new Font( fontNam, fontSize, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == true && is_i == false && is_u == true && is_s == false ){
			font = new Font( fontNam, fontSize, FontStyle.Bold | FontStyle.Underline, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == true && is_i == false && is_u == true && is_s == true ){
			font = new Font( fontNam, fontSize, FontStyle.Bold | FontStyle.Underline | FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == true && is_i == false && is_u == false && is_s == true ){
			font = new Font( fontNam, fontSize, FontStyle.Bold | FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == false && is_i == true && is_u == false && is_s == false ){
			font = new Font( fontNam, fontSize, FontStyle.Italic, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == false && is_i == true && is_u == true && is_s == false ){
			font = new Font( fontNam, fontSize, FontStyle.Italic | FontStyle.Underline, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == false && is_i == true && is_u == false && is_s == true ){
			font = new Font( fontNam, fontSize, FontStyle.Italic | FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == false && is_i == true && is_u == true && is_s == true ){
			font = new Font( fontNam, fontSize, FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == false && is_i == false && is_u == true && is_s == false ){
			font = new Font( fontNam, fontSize, FontStyle.Underline, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == false && is_i == false && is_u == true && is_s == true ){
			font = new Font( fontNam, fontSize, FontStyle.Underline | FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		if( is_b == false && is_i == false && is_u == false && is_s == true ){
			font = new Font( fontNam, fontSize, FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, fontCharSet );
		}
		return font;
	}
#endregion

#region Text
	/// <summary>
	/// After every \r becomes \n, the text before the first \n is returned; without any break the
	/// whole string comes back. An empty string gives an empty string, and null throws.
	/// </summary>
	internal static string GetFirstLine( string str ){
		string ret = str;
		ret = ret.Replace( StringTable.GetString( 23812856 ), StringTable.GetString( 23820103 ) );
		ret = ret.Replace( '\r', '\n' );
		string[] srs = ret.Split( new char[]{ '\n' } );
		string ret2 = String.Empty;
		if( 0 < srs.Length ) ret2 = srs[ 0 ];
		return ret2;
	}
	/// <summary>
	/// Cuts only when the string is longer than length, so "abcdef" with 3 gives "abc" and shorter
	/// strings come back as they are. A negative length throws from Substring.
	/// </summary>
	internal static string Truncate( string val, int length ){
		string ret = val;
		if( length < ret.Length ){
			ret = ret.Substring( 0, length );
		}
		return ret;
	}
	/// <summary>
	/// The suffix is added only when a cut happens, so the result can be longer than length by the
	/// suffix's length.
	/// </summary>
	internal static string TruncateWithSuffix( string val, int length, string replace ){
		string ret = val;
		if( length < ret.Length ){
			ret = ret.Substring( 0, length );
			ret += replace;
		}
		return ret;
	}
	/// <summary>
	/// Replaces every occurrence of one string-table string with another.
	/// </summary>
	internal static string ReplaceSpecialChars( string val ){
		string ret = val.Replace( StringTable.GetString( 23840343 ), StringTable.GetString( 23840335 ) );
		return ret;
	}
	/// <summary>
	/// Each cell is followed by sp, except the last cell of a row, which is followed by a
	/// string-table terminator. Two columns give a + sp + b + terminator per row. Cells are written
	/// through ToString, so DBNull becomes empty.
	/// </summary>
	internal static string ToDelimitedText( DataTable dt, char sp ){
		DataColumnCollection dcc = dt.Columns;
		StringBuilder sbRow = new StringBuilder();
		for( int rc=0; rc<dt.Rows.Count; rc++ ){
			DataRow dr = dt.Rows[ rc ];
			StringBuilder sbCol = new StringBuilder();
			for( int dcc_idx=0; dcc_idx<dcc.Count; dcc_idx++ ){
				string name = dcc[ dcc_idx ].ColumnName;
				string tab = sp.ToString();
				if( dcc_idx == dcc.Count-1 ){
					tab = StringTable.GetString( 23812856 );
				}
				sbCol.Append( dr[ name ].ToString() + tab );
			}
			string s = sbCol.ToString();
			sbRow.Append( s );
		}
		string ret = sbRow.ToString();
		return ret;
	}
	internal static string ListViewToText( ListView lv ){
		return ListViewToText( lv, true, false );
	}
	internal static string ListViewToText( ListView lv, bool blnHeader ){
		return ListViewToText( lv, blnHeader, false );
	}
	/// <summary>
	/// Works like ListViewToDataTable but builds text. Columns are joined with a string-table
	/// separator placed before every value except the first, and every line, the optional header
	/// included, ends with a terminator string.
	/// </summary>
	internal static string ListViewToText( ListView lv, bool blnHeader, bool blnIsCheck ){

		int numColumns = lv.Columns.Count;
		StringBuilder sb = new StringBuilder();
		if( blnHeader ){
			string colStr = String.Empty;
			for( int i=0; i<numColumns; i++ ){
				ColumnHeader ch = lv.Columns[ i ];
				string val = ch.Text;
				if( 0 < i ){
					val = StringTable.GetString( 23840320 ) + val;
				}
				colStr += val;
			}
			string colStr2 = colStr + StringTable.GetString( 23812856 );
			sb.Append( colStr2 );
		}
		for( int i=0; i<lv.Items.Count; i++ ){
			ListViewItem lvi = lv.Items[ i ];
			if( !blnIsCheck || !lv.CheckBoxes || lvi.Checked ){
				string rowStr = String.Empty;
				for( int j=0; j<numColumns; j++ ){
					string val = lvi.SubItems[ j ].Text;
					if( 0 < j ){
						val = StringTable.GetString( 23840320 ) + val;
					}
					rowStr += val;
				}
				string rowStr2 = rowStr + StringTable.GetString( 23812856 );
				sb.Append( rowStr2 );
			}
		}
		string sbstr = sb.ToString();
		return sbstr;
	}
#endregion

#region FileName
	/// <summary>
	/// All five checks run before the choice is made. The first one that matches decides the
	/// result, in this order: drive root, existing file, existing directory, special prefix,
	/// network form. Any other non-empty text is Invalid, and an empty string stays None.
	/// </summary>
	internal static PathKind GetPathKind( string fileName ){
		PathKind kind = PathKind.None;
		bool isDrive = IsDriveRoot( fileName );
		bool isFile = File.Exists( fileName );
		bool isDrectory = Directory.Exists( fileName );
		bool isUnc = IsSpecialPathPrefix( fileName );
		bool isUrl = IsNetworkPath( fileName );
		if( isDrive ){
			kind = PathKind.Directory;
		}else if( isFile ){
			kind = PathKind.File;
		}else if( isDrectory ){
			kind = PathKind.Directory;
		}else if( isUnc ){
			kind = PathKind.Special;
		}else if( isUrl ){
			kind = PathKind.Url;
		}else if( 0 < fileName.Length ){
			kind = PathKind.Invalid;
		}
		return kind;
	}
	/// <summary>
	/// Matches a drive name given with or without the string-table suffix, using a case-sensitive
	/// comparison.
	/// </summary>
	internal static bool IsDriveRoot( string fileName ){
		bool ret = false;
		DriveInfo[] drives = DriveInfo.GetDrives();
		foreach( DriveInfo di in drives ){
			string drvnam = di.Name;
			if( fileName == drvnam || fileName + StringTable.GetString( 23809941 ) == drvnam ){
				ret = true;
				break;
			}
		}
		return ret;
	}
	/// <summary>
	/// True when the name starts with any of four string-table prefixes, compared case-sensitively
	/// under the current culture.
	/// </summary>
	internal static bool IsSpecialPathPrefix( string fileName ){
		string[] sa = { StringTable.GetString( 23840696 ), StringTable.GetString( 23840686 ), StringTable.GetString( 23840669 ), StringTable.GetString( 23840658 ) };
		foreach( string s in sa ){
			if( fileName.StartsWith( s ) ) return true;
		}
		return false;
	}
	/// <summary>
	/// A string-table prefix or a string-table regular expression marks a network form. The Regex
	/// is built again on every call.
	/// </summary>
	internal static bool IsNetworkPath( string fileName ){
		if( fileName.StartsWith( StringTable.GetString( 23808449 ) ) ) return true;
		string mp = StringTable.GetString( 23840640 );
		Regex regex = new Regex( mp );
		if( regex.IsMatch( fileName ) )
			return true;
		return false;
	}
	/// <summary>
	/// Exact, case-sensitive comparison with five string-table names, so a different case or an
	/// added extension does not match.
	/// </summary>
	internal static bool IsReservedName( string fileName ){
		string[] sa = { StringTable.GetString( 23840571 ), StringTable.GetString( 23840549 ), StringTable.GetString( 23840524 ), StringTable.GetString( 23840632 ), StringTable.GetString( 23840617 ) };
		foreach( string s in sa ){
			if( fileName == s ) return true;
		}
		return false;
	}
	internal static System.Diagnostics.FileVersionInfo GetFileVersionInfo( string fileName ){
		System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo( fileName );
		return fvi;
	}
#endregion

#region ComboBox
	/// <summary>
	/// Adds five fixed items, plus a blank one when isOption is set. It then selects the blank or
	/// the first item, and finally selects the index equal to pathKind's numeric value when that
	/// index exists. PathKind's numeric order must therefore stay aligned with the order of these
	/// items.
	/// </summary>
	internal static void PopulateSelectionList( ImageComboBox cmbo, bool isOption, PathKind pathKind ){

		IconLibrary o = new IconLibrary();

		cmbo.SetImageList( o.AllIcons );

		cmbo.Items.Add( new ImageComboItem( AppConstants.KeyGroup.KeyGroupName01, StringTable.GetString( 23792648 ) ) );
		cmbo.Items.Add( new ImageComboItem( AppConstants.KeyGroup.KeyGroupName02, StringTable.GetString( 23792643 ) ) );
		cmbo.Items.Add( new ImageComboItem( AppConstants.KeyGroup.KeyGroupName03, StringTable.GetString( 23792752 ) ) );
		cmbo.Items.Add( new ImageComboItem( AppConstants.KeyGroup.KeyGroupName04, StringTable.GetString( 23792746 ) ) );
		cmbo.Items.Add( new ImageComboItem( AppConstants.KeyGroup.KeyGroupName05, StringTable.GetString( 23792733 ) ) );
		if( isOption ){
			cmbo.Items.Add( new ImageComboItem( String.Empty ) );
		}

		if( isOption ) cmbo.SelectedIndex = cmbo.Items.Count -1;
		else cmbo.SelectedIndex = 0;

		int cmboIdx = (int)pathKind;
		if( cmboIdx < cmbo.Items.Count ){
			cmbo.SelectedIndex = cmboIdx;
		}
		return;
	}
#endregion

#region ComboBox
	/// <summary>
	/// Uses string-table names for the value and display columns.
	/// </summary>
	internal static void BindComboBox( DataTable dt, ComboBox cmbo ){
		BindComboBox( dt, cmbo, StringTable.GetString( 23806240 ), StringTable.GetString( 23806265 ) );
	}
	/// <summary>
	/// Binds a copy of the table, so the blank row inserted at index 0 never reaches the caller's
	/// data. That blank row is selected first. A null table clears the binding, and any error from
	/// doing so is ignored.
	/// </summary>
	internal static void BindComboBox( DataTable dt, ComboBox cmbo, string id, string nm ){
		if( dt != null ){
			DataTable dt2 = dt.Copy();
			DataRow dr = dt2.NewRow();
			dt2.Rows.InsertAt( dr, 0 );
			cmbo.ValueMember = id;
			cmbo.DisplayMember = nm;
			cmbo.DataSource = dt2;
			cmbo.SelectedIndex = 0;
		}else{
			try{
				cmbo.DataSource = null;
				cmbo.SelectedIndex = -1;
			}catch{
			}
		}
	}
#endregion

#region File
	/// <summary>
	/// Returns true when the name contains at least one character the platform rejects in file
	/// names.
	/// </summary>
	internal static bool HasInvalidFileNameChars( string strTarget ){
		char[] charTarget;
		return GetInvalidFileNameChars( strTarget, out charTarget );
	}
	/// <summary>
	/// The return value says whether strTarget contains an invalid character. strRet lists every
	/// character the platform reports as invalid, without NUL, CR and LF, joined by a string-table
	/// separator, and it does not depend on strTarget.
	/// </summary>
	internal static bool RemoveInvalidChars( string strTarget, out string strRet ){
		char[] charTarget;
		bool blnRet = GetInvalidFileNameChars( strTarget, out charTarget );
		StringBuilder sb = new StringBuilder();
		foreach( char c in charTarget ){
			switch( c ){
			case '\0': continue;
			case '\r': continue;
			case '\n': continue;
			}
			if( 0 < sb.Length ){
				sb.Append( StringTable.GetString( 23840603 ) + c.ToString() );
			}else{
				sb.Append( c.ToString() );
			}	
		}
		strRet = sb.ToString();
		return blnRet;
	}
	/// <summary>
	/// charTarget always receives the platform's full invalid-character set, not just the
	/// characters found in the input.
	/// </summary>
	internal static bool GetInvalidFileNameChars( string strTarget, out char[ ] charTarget ){
		charTarget = null;
		char[] charRet = System.IO.Path.GetInvalidFileNameChars();
		charTarget = charRet;
		int intRet = strTarget.IndexOfAny( charRet );
		if( 0 <= intRet ) return true;
		return false;
	}
#endregion

#region Browser
	internal static void ComposeEmail( string url ){
		ComposeEmail( url, false );
	}
	/// <summary>
	/// Builds the arguments from one of two string-table keys, chosen by bnew, and appends a
	/// separator and the url only when the url is not empty. Launch failures are not reported,
	/// because TryOpenFileWithArgs's result is ignored.
	/// </summary>
	internal static void ComposeEmail( string url, bool bnew ){
		string key = StringTable.GetString( 23840588 );
		if( bnew ) key = StringTable.GetString( 23840581 );
		string tag = String.Empty;
		tag += key;
		if( 0 < url.Length ){
			tag = tag + StringTable.GetString( 23839934 ) + url;
		}
		TryOpenFileWithArgs( StringTable.GetString( 23839920 ), tag );
	}
#endregion

#region File parsing
	/// <summary>
	/// Returns an empty string when the file is missing or a string-table marker appears nowhere in
	/// it. It then looks at trimmed lines and uses the first whose upper-case form starts with a
	/// string-table prefix. From that line it takes the text after the delimiter's first character,
	/// trimmed. If that line has no delimiter the result is empty, and later lines are not
	/// searched.
	/// </summary>
	internal static string ReadConfigValue( string file ){
		string ret = String.Empty;

		if( !File.Exists( file ) ) return String.Empty;
		string ret0 = File.ReadAllText( file );
		int idx = ret0.IndexOf( StringTable.GetString( 23839907 ) );
		if( idx < 0 ) return String.Empty;

		ret0 = ret0.Replace( StringTable.GetString( 23812856 ), StringTable.GetString( 23820103 ) );
		ret0 = ret0.Replace( '\r', '\n' );
		string[] rets = ret0.Split( new char[]{ '\n' } );
		foreach( string str in rets ){
			string str2 = str;
			str2 = str2.Trim();
			if( str2.ToUpper().StartsWith( StringTable.GetString( 23815820 ) ) ){
				idx = str2.IndexOf( StringTable.GetString( 23839876 ) );
				if( idx < 0 ) return String.Empty;
				int leng = str2.Length - ( idx + 1 );
				str2 = str2.Substring( idx + 1, leng );
				str2 = str2.Trim();
				ret = str2;
				break;
			}
		}
		return ret;
	}
	/// <summary>
	/// Equivalent to Truncate: strings shorter than length are returned whole.
	/// </summary>
	internal static string Left( string str, int length ){
		if( length <= str.Length ){
			return str.Substring( 0, length );
		}
		return str;
	}
	/// <summary>
	/// Runs the program named by a string-table environment variable, with a string-table prefix
	/// before the command, hidden and with standard output captured. Standard error is not
	/// captured.
	/// </summary>
	internal static void RunCommand( string command, out string strOut ){

		ProcessStartInfo psi = new ProcessStartInfo();
		psi.FileName = Environment.GetEnvironmentVariable( StringTable.GetString( 23839996 ) );
		psi.RedirectStandardInput = false;
		psi.RedirectStandardOutput = true;
		psi.UseShellExecute = false;
		psi.CreateNoWindow = true;

		psi.Arguments = StringTable.GetString( 23839986 ) + command;
		System.Diagnostics.Process p = System.Diagnostics.Process.Start( psi );

		// Output is read to the end before WaitForExit. Waiting first could block forever once the
		// child fills the output pipe.
		string ret = p.StandardOutput.ReadToEnd();
		p.WaitForExit();

		strOut = ret;
	}
#endregion

#region Icon
	/// <summary>
	/// Tries the file as an image and, if that fails, as a 48x48 icon. It returns null if both
	/// fail.
	/// </summary>
	internal static Image LoadImageSafe( string fileName ){
		Image ret = null;
		try{
			ret = Image.FromFile( fileName );
		}catch{
			try{
				Icon icon = new Icon( fileName, 48, 48 );
				ret = icon.ToBitmap();
			}catch{
			}
		}
		return ret;
	}
	/// <summary>
	/// The image is passed through an ImageList of the requested size and 32-bit depth so the list
	/// does the scaling. The scaled copy is cloned before the list is disposed, and the full-size
	/// original is disposed. If loading or scaling throws, the file is tried as an icon of that
	/// size, and null is returned if that fails too.
	/// </summary>
	internal static Image LoadThumbnail( string fileName, Size msize ){
		int width = msize.Width;
		int height = msize.Height;
		Image result = null;
		try{
			result = Image.FromFile( fileName );
			ImageList imgList = new ImageList();
			try{
				imgList.ColorDepth = ColorDepth.Depth32Bit;
				imgList.ImageSize = msize;
				imgList.Images.Add( result );
				Image original = result;
				result = (Image)imgList.Images[ 0 ].Clone();
				original.Dispose();
			}finally{
				imgList.Dispose();
				imgList = null;
			}
		}catch{
			try{
				Icon icon = new Icon( fileName, width, height );
				result = icon.ToBitmap();
			}catch{
			}
		}
		return result;
	}
#endregion

#region Guid
	/// <summary>
	/// The executing assembly must carry a GuidAttribute; without one GetCustomAttribute returns
	/// null and reading Value throws.
	/// </summary>
	internal static string GetAssemblyGuid(){
		System.Runtime.InteropServices.GuidAttribute aga =
					(System.Runtime.InteropServices.GuidAttribute)System.Attribute.GetCustomAttribute( System.Reflection.Assembly.GetExecutingAssembly(),
					typeof( System.Runtime.InteropServices.GuidAttribute ) );
		string gid = aga.Value;
		return gid;
	}
#endregion

#region ImageOption
    /// <summary>
    /// Uses ImageConverter, which encodes the image as bytes and decodes it again in BytesToImage.
    /// </summary>
    public static byte[] ImageToBytes( Image img ){
			ImageConverter imgConverter = new ImageConverter();
			byte[] buffer = (byte[])imgConverter.ConvertTo( img, typeof( byte[] ) );
			return buffer;
		}
    public static Image BytesToImage( byte[] buffer ){
			ImageConverter imgConverter = new ImageConverter();
			Image research = (Image)imgConverter.ConvertFrom( buffer );
			return research;
		}
	/// <summary>
	/// Any conversion error gives an empty string.
	/// </summary>
	internal static string ImageToBase64( Image img ){
		string base64 = String.Empty;
		try{
			byte[] buffer = ImageToBytes( img );
			base64 = System.Convert.ToBase64String( buffer );
		}catch{
		}
		return base64;
	}
	/// <summary>
	/// Invalid Base64 or bytes that are not an image give null.
	/// </summary>
	internal static Image Base64ToImage( string base64 ){
		Image img = null;
		try{
			byte[] buffer = System.Convert.FromBase64String( base64 );
			img = BytesToImage( buffer );
		}catch{
		}
		return img;
	}
#endregion

#region Color
	internal static int ColorToOle( Color color ){
		int ret = System.Drawing.ColorTranslator.ToOle( color );
		return ret;
	}
	/// <summary>
	/// Returns Color.Empty if the conversion throws.
	/// </summary>
	internal static Color OleToColor( int icol ){
		Color ret = Color.Empty;
		try{
			ret = System.Drawing.ColorTranslator.FromOle( icol );
		}catch{
		}
		return ret;
	}
	/// <summary>
	/// Each channel is multiplied by 1.5, rounded and capped at 255, so (100, 200, 0) becomes (150,
	/// 255, 0). Alpha is not carried over, so the result is always opaque.
	/// </summary>
	internal static Color Lighten( Color color ){
		try{
			int r = color.R;
			int g = color.G;
			int b = color.B;
			int rr = System.Convert.ToInt32( r*1.5f );
			int rg = System.Convert.ToInt32( g*1.5f );
			int rb = System.Convert.ToInt32( b*1.5f );
			int alpha = 255;
			rr = ClampMax( rr, alpha );
			rg = ClampMax( rg, alpha );
			rb = ClampMax( rb, alpha );
			Color color2 = Color.FromArgb( rr, rg, rb );
			return color2;
		}catch{
			return Color.White;
		}
	}
	/// <summary>
	/// Each channel is divided by 1.5 and rounded, so (150, 255, 0) becomes (100, 170, 0). Like
	/// Lighten, it returns an opaque color.
	/// </summary>
	internal static Color Darken( Color color ){
		try{
			int r = color.R;
			int g = color.G;
			int b = color.B;
			int rr = System.Convert.ToInt32( r/1.5f );
			int rg = System.Convert.ToInt32( g /1.5f );
			int rb = System.Convert.ToInt32( b /1.5f );
			Color color2 = Color.FromArgb( rr, rg, rb );
			return color2;
		}catch{
			return Color.Black;
		}
	}
	/// <summary>
	/// Returns the smaller of the two values, which caps x1 at x2.
	/// </summary>
	private static int ClampMax( int x1, int x2 ){
		if( x2 < x1 ) return x2;
		return x1;
	}
#endregion

#region Option Masking
	/// <summary>
	/// A fresh Cryptor is initialized each call. ReplaceFirst runs on val as given, and its result
	/// is passed to Decrypt. The mask output is discarded.
	/// </summary>
	internal static string ReplaceFirstMatch( string val, string pt, string rep ){
		Cryptor op = new Cryptor();
		op.Initialize();
		string mask = String.Empty;
		string ret = op.Decrypt( op.ReplaceFirst( val, pt, rep, out mask ) );
		return ret;
	}
	/// <summary>
	/// In the reverse order from ReplaceFirstMatch, val is encrypted first and ReplaceAll runs on
	/// that result. The mask output is discarded.
	/// </summary>
	internal static string ReplaceAllMatches( string val, string pt, string rep ){
		Cryptor op = new Cryptor();
		op.Initialize();
		string mask = String.Empty;
		string ret = op.ReplaceAll( op.Encrypt( val ), pt, rep, out mask );
		return ret;
	}
#endregion

#region URL
	/// <summary>
	/// Concatenates resource fragments in a fixed order, some more than once. Changing the order or
	/// the fragments changes the result.
	/// </summary>
	internal static string ComposeLongKey(){
		string ret = String.Empty;
		ret += String.Empty;
		ret += ResourceStrings.GetResourceText23();
		ret += ResourceStrings.GetResourceText11();
		ret += ResourceStrings.GetResourceText24();
		ret += ResourceStrings.GetResourceText29();
		ret += ResourceStrings.GetResourceText51();
		ret += ResourceStrings.GetResourceText42();
		ret += ResourceStrings.GetResourceText56();
		ret += ResourceStrings.GetResourceText22();
		ret += ResourceStrings.GetResourceText61();
		ret += ResourceStrings.GetResourceText44();
		ret += ResourceStrings.GetResourceText45();
		ret += ResourceStrings.GetResourceText49();
		ret += ResourceStrings.GetResourceText26();
		ret += ResourceStrings.GetResourceText37();
		ret += ResourceStrings.GetResourceText55();
		ret += ResourceStrings.GetResourceText55();
		ret += ResourceStrings.GetResourceText59();
		ret += ResourceStrings.GetResourceText51();
		ret += ResourceStrings.GetResourceText54();
		ret += ResourceStrings.GetResourceText40();
		return ret;
	}
	/// <summary>
	/// Built the same way as ComposeLongKey, from a shorter fixed sequence of fragments.
	/// </summary>
	internal static string ComposeShortKey(){
		string ret = String.Empty;
		ret += String.Empty;
		ret += ResourceStrings.GetResourceText23();
		ret += ResourceStrings.GetResourceText29();
		ret += ResourceStrings.GetResourceText22();
		ret += ResourceStrings.GetResourceText35();
		ret += ResourceStrings.GetResourceText23();
		ret += ResourceStrings.GetResourceText26();
		ret += ResourceStrings.GetResourceText33();
		return ret;
	}
#endregion

#region Print
	/// <summary>
	/// Sets up plain-text printing with a string-table font, optional header and footer texts,
	/// shared margins and bottom-left alignment, then shows the preview. The settings object is
	/// disposed in finally even if the preview throws.
	/// </summary>
	internal static void PrintText( IWin32Window win, string header, string contents, string footer ){
		PrintSettings pds = new PrintSettings();
		try{
			pds.Font( new Font( StringTable.GetString( 23798664 ), 9, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)128 ) );
			pds.DocumentText( contents );
			// Empty header or footer text is not set at all.
			if( 0 < header.Length ){
				pds.TopText( header );
			}
			if( 0 < footer.Length ){
				pds.BottomText( footer );
			}
			pds.HeaderFormat( StringTable.GetString( 23799685 ) );
			pds.HeaderFooterAlign( HeaderFooterAlignment.BottomLeft );
			pds.BottomMargin( AppConstants.PrintMargin );
			pds.TopMargin( AppConstants.PrintMargin );
			pds.RightMargin( AppConstants.PrintMargin );
			pds.LeftMargin( AppConstants.PrintMargin );
			pds.HeaderHeight( AppConstants.PrintMargin );
			pds.Margins( new System.Drawing.Printing.Margins( AppConstants.PageMargin, AppConstants.PageMargin, AppConstants.PageMargin, AppConstants.PageMargin ) );
			pds.ShowPreviewDialog( win );
		}finally{
			((IDisposable)pds).Dispose();
		}
	}
	/// <summary>
	/// Same layout as PrintText, but the contents are treated as RTF and no font is set, so the
	/// styling comes from the RTF itself.
	/// </summary>
	internal static void PrintTextWithStyle( IWin32Window win, string header, string contents, string footer ){
		PrintSettings pds = new PrintSettings();
		try{
			pds.PrintMode( ContentKind.Rtf );
			pds.RtfContent( contents );
			if( 0 < header.Length ){
				pds.TopText( header );
			}
			if( 0 < footer.Length ){
				pds.BottomText( footer );
			}
			pds.HeaderFormat( StringTable.GetString( 23799685 ) );
			pds.HeaderFooterAlign( HeaderFooterAlignment.BottomLeft );
			pds.BottomMargin( AppConstants.PrintMargin );
			pds.TopMargin( AppConstants.PrintMargin );
			pds.RightMargin( AppConstants.PrintMargin );
			pds.LeftMargin( AppConstants.PrintMargin );
			pds.HeaderHeight( AppConstants.PrintMargin );
			pds.Margins( new System.Drawing.Printing.Margins( AppConstants.PageMargin, AppConstants.PageMargin, AppConstants.PageMargin, AppConstants.PageMargin ) );
			pds.ShowPreviewDialog( win );
		}finally{
			((IDisposable)pds).Dispose();
		}
	}
#endregion

#region File
	internal static string ShowSaveDialog( string filter, IWin32Window win ){
		return ShowSaveDialog( filter, null, null, win );
	}
	/// <summary>
	/// The suggested name is set only when both name and ext are given. Any result other than
	/// Cancel is taken as acceptance, and a cancelled dialog gives an empty string.
	/// </summary>
	internal static string ShowSaveDialog( string filter, string name, string ext, IWin32Window win ){
		string fn = String.Empty;
		using( SaveFileDialog dlg = new SaveFileDialog() ){
			dlg.Title = AppConstants.SaveDialogTitle;
			dlg.Filter = filter;
			if( name != null && ext != null ){
				dlg.FileName = name + ext;
			}
			if( DialogResult.Cancel != dlg.ShowDialog( win ) ){
				fn = dlg.FileName;
			}
		}
		return fn;
	}
	internal static string ShowOpenDialog( string filter, IWin32Window win ){
		return ShowOpenDialog( filter, null, null, win );
	}
	internal static string ShowOpenDialog( string filter, IWin32Window win, ref int fIdx ){
		return ShowOpenDialog( filter, null, null, win, ref fIdx );
	}
	internal static string ShowOpenDialog( string filter, string name, string ext, IWin32Window win ){
		int fIdx = 0;
		return ShowOpenDialog( filter, name, ext, win, ref fIdx );
	}
	/// <summary>
	/// fIdx selects the starting filter and, after the user accepts, holds the filter they chose.
	/// On cancel it keeps its incoming value and the method returns an empty string.
	/// </summary>
	internal static string ShowOpenDialog( string filter, string name, string ext, IWin32Window win, ref int fIdx ){
		string fn = String.Empty;
		using( OpenFileDialog dlg = new OpenFileDialog() ){
			dlg.Title = AppConstants.OpenDialogTitle;
			dlg.Filter = filter;
			dlg.FilterIndex = fIdx;
			if( name != null && ext != null ){
				dlg.FileName = name + ext;
			}
			if( DialogResult.Cancel != dlg.ShowDialog( win ) ){
				fn = dlg.FileName;			
				fIdx = dlg.FilterIndex;
			}
		}
		return fn;
	}
#endregion
}
