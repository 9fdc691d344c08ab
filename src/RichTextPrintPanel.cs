using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

/// <summary>
/// Represents a rich-text editor user-control with a formatting toolbar and print settings.
/// </summary>
public sealed class RichTextPrintPanel : UserControl {
	#region Fields, Constructor
	PrintSettings _doc;
	string _printingBody;
	string _rawText;
	IContainer components = null;

	FormattingToolbar _toolbar;
	RichTextEditor _cntl;

	/// <summary>
	/// Constructs a new instance of RichTextPrintPanel class.
	/// </summary>
	public RichTextPrintPanel() {
		InitializeComponent();

		// set up the editor
		_cntl.Dock = DockStyle.Fill;
		_cntl.BindToolbar( _toolbar );
		_doc = new PrintSettings();

		// set up event hooks
		_cntl.AddPrintRequestedHandler( new EventHandler( _pnt_PrintOut ) );
	}
	#endregion

	#region Property Accessor
	/// <summary>
	/// Gets the title of the document which will be printed.
	/// </summary>
	internal string GetDocumentTitle() {
		return _printingBody;
	}

	/// <summary>
	/// Sets the title of the document which will be printed.
	/// </summary>
	internal void SetDocumentTitle( string value ) {
		_printingBody = value;
	}

	/// <summary>
	/// Gets the string which represents current body string.
	/// This value includes rich-text-format code.
	/// </summary>
	internal string GetRtf() {
		_rawText = _cntl.GetEditor().Rtf;
		return _rawText;
	}

	/// <summary>
	/// Sets the string which represents current body string.
	/// This value includes rich-text-format code.
	/// </summary>
	internal void SetRtf( string value ) {
		_rawText = value;
		_cntl.GetEditor().Rtf = _rawText;
	}
	#endregion

	#region Print
	void _pnt_PrintOut( object sender, EventArgs e ) {
		try {
			// change the mouse cursor to hour glass
			this.Cursor = Cursors.WaitCursor;

			// show the print dialog
			Print( _printingBody, _cntl.GetEditor().Rtf, _cntl.Font );
			_doc.ShowPreviewDialog( this );
		}
		catch ( Exception ex ) {
			AppUtilities.ShowError( this, ex );
		}
		finally {
			// restore the cursor
			this.Cursor = Cursors.Default;
		}
	}

	void Print( string header, string body, Font font ) {
		// prepare the print settings if needed
		if ( _doc == null ) {
			_doc = new PrintSettings();
		}

		// set up the content
		_doc.PrintMode( ContentKind.RichText );
		_doc.Font( font );
		_doc.RtfContent( body );
		_doc.TopText( header );
		_doc.HeaderFormat( StringTable.GetString( 23799685 ) );
		_doc.HeaderFooterAlign( HeaderFooterAlignment.BottomLeft );
		// set up the margins
		_doc.BottomMargin( AppConstants.PrintMargin );
		_doc.TopMargin( AppConstants.PrintMargin );
		_doc.RightMargin( AppConstants.PrintMargin );
		_doc.LeftMargin( AppConstants.PrintMargin );
		_doc.HeaderHeight( AppConstants.PrintMargin );
		_doc.Margins( new Margins( AppConstants.PageMargin, AppConstants.PageMargin, AppConstants.PageMargin, AppConstants.PageMargin ) );
	}
	#endregion

	#region component designers
	protected override void Dispose( bool disposing ) {
		if ( disposing ) {
			if ( components != null ) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent() {
		this._toolbar = new FormattingToolbar();
		this._cntl = new RichTextEditor();
		this.SuspendLayout();
		// 
		// _toolbar
		// 
		this._toolbar.ApplyFont( new System.Drawing.Font( "MS Gothic", 9F ) );
		this._toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this._toolbar.Location = new System.Drawing.Point( 0, 0 );
		this._toolbar.Name = "_toolbar";
		this._toolbar.TabIndex = 0;
		this._toolbar.AttachEditor( null );
		this._toolbar.Size = new System.Drawing.Size( 568, 25 );
		this._toolbar.Text = "Visual Basic";
		// 
		// _cntl
		// 
		this._cntl.BackColor = System.Drawing.SystemColors.Window;
		this._cntl.SetBottomBorderColor( System.Drawing.Color.SlateGray );
		this._cntl.SetLeftBorderColor( System.Drawing.Color.SlateGray );
		this._cntl.Location = new System.Drawing.Point( 12, 36 );
		this._cntl.Name = "_cntl";
		this._cntl.Padding = new System.Windows.Forms.Padding( 2 );
		this._cntl.SetReadOnly( false );
		this._cntl.SetRightBorderColor( System.Drawing.Color.SlateGray );
		this._cntl.SetBordered( true );
		this._cntl.Size = new System.Drawing.Size( 150, 150 );
		this._cntl.TabIndex = 1;
		this._cntl.SetTopBorderColor( System.Drawing.Color.SlateGray );
		// 
		// RichTextPrintPanel
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add( this._cntl );
		this.Controls.Add( this._toolbar );
		this.Name = "AzukiControl";
		this.Size = new System.Drawing.Size( 568, 262 );
		this.ResumeLayout( false );
		this.PerformLayout();

	}
	#endregion
}
