using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// クリップボード監視機能
/// </summary>
internal sealed class ClipboardWatcher : NativeWindow
{
	/// <summary> クリップボードビューワーチェイン</summary>
	private IntPtr nextViewer;
	/// <summary>監視する親フォーム</summary>
	private Form parentForm;

	/// <summary>
	/// クリップボードを監視するウィンドウに送られるWM_DRAWCLIPBOARDメッセージの通知先を
	/// 指定する。
	/// 通知先ウィンドウのハンドルを返す。
	/// </summary>
	/// <param name="hwnd">ハンドル</param>
	/// <returns>通知先ウィンドウのハンドル</returns>
	[DllImport("USER32.DLL")]
	public static extern IntPtr SetClipboardViewer(IntPtr hwnd);

	/// <summary>
	/// クリップボードビューアチェインに置いた自ウィンドウの次のウィンドウを指定する。
	/// </summary>
	/// <param name="hWndRemove">ハンドル(現在の次のウィンドウ)</param>
	/// <param name="hWndNewNext">ハンドル(次のウィンドウ)</param>
	/// <returns>true:OK/false:NG</returns>
	[DllImport("USER32.DLL")]
	public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);

    /// <summary>
    /// 自ウィンドウの次のクリップボードビューア(WM_DRAWCLIPBOARDメッセージを送出するウィンドウ)
    /// のウィンドウハンドルを取得する。通知先ウィンドウのハンドルを返す。
    /// </summary>
    /// <returns>通知先ウィンドウのハンドル</returns>
    [DllImport("USER32.DLL")]
	public static extern IntPtr GetClipboardViewer();
	
	/// <summary>
	/// 指定したウィンドウプロシージャにメッセージを送る。
	/// </summary>
	/// <param name="hWnd">ハンドル</param>
	/// <param name="msg">メッセージ</param>
	/// <param name="wParam">WPARAM</param>
	/// <param name="lParam">LPARAM</param>
	/// <returns>処理結果</returns>
	[DllImport("USER32.DLL")]
	public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

	/// <summary>コンストラクタ</summary>
	/// <param name="form">監視する親フォーム</param>
	public ClipboardWatcher(Form form)
	{
		// フォームがIntPtrハンドルを作成した時に呼び出されるイベントに登録
		form.HandleCreated += new EventHandler(this.OnHandleCreated);
		// フォームのIntPtrハンドルが破棄される時に呼び出されるイベントに登録
		form.HandleDestroyed += new EventHandler(this.OnHandleDestroyed);

		this.parentForm = form;
	}

	#region 外部通達メソッド

	#region 新コンテンツ追加時外部通達メソッド

	/// <summary>新コンテンツ追加時の外部通達メソッドデリゲートの実体</summary>
	private ValueHandler clipboardChanged;

	/// <summary>
	/// 新コンテンツ追加時の外部通達メソッド登録メソッド
	/// </summary>
	/// <param name="handler">通達先デリゲート</param>
	public void AddClipboardChanged(ValueHandler handler)
	{
		ValueHandler expected;
		ValueHandler current = this.clipboardChanged;
		do
		{
			expected = current;
			current = System.Threading.Interlocked.CompareExchange<ValueHandler>(
				ref this.clipboardChanged, (ValueHandler)Delegate.Combine(expected, handler), expected);
		} while (current != expected);
	}

	/// <summary>
	/// 新コンテンツ追加時の外部通達メソッド解除メソッド
	/// </summary>
	/// <param name="handler">通達先デリゲート</param>
	public void RemoveClipboardChanged(ValueHandler handler)
	{
		ValueHandler expected;
		ValueHandler current = this.clipboardChanged;
		do
		{
			expected = current;
			current = System.Threading.Interlocked.CompareExchange<ValueHandler>(
				ref this.clipboardChanged, (ValueHandler)Delegate.Remove(expected, handler), expected);
		} while (current != expected);
	}

	#endregion

	#endregion

	#region イベント

	/// <summary>
	/// 親フォームがIntPtrハンドルを作成した時に呼び出されるイベント内容
	/// </summary>
	/// <param name="sender">イベントを生成したオブジェクト</param>
	/// <param name="e">イベント引数を格納するオブジェクト</param>
	internal void OnHandleCreated(object sender, EventArgs e)
	{
		this.AssignHandle(((Form)sender).Handle);
		this.nextViewer = SetClipboardViewer(this.Handle);
	}

	/// <summary>
	/// 親フォームのIntPtrハンドルが破棄される時に呼び出されるイベント内容
	/// </summary>
	/// <param name="sender">イベントを生成したオブジェクト</param>
	/// <param name="e">イベント引数を格納するオブジェクト</param>
	internal void OnHandleDestroyed(object sender, EventArgs e)
	{
		ChangeClipboardChain(this.Handle, this.nextViewer);
		this.ReleaseHandle();
	}

	#endregion

	/// <summary>
	/// 現在のクリップボードビューアを取得するメソッド
	/// </summary>
	/// <returns>クリップボードビューアのハンドル</returns>
	internal static IntPtr GetCurrentViewer()
	{
		return GetClipboardViewer();
	}

	#region 監視設定/解除メソッド

	/// <summary>
	/// 監視再設定メソッド
	/// </summary>
	internal void RecreateHandle()
	{
		// 監視開始処理が走っていない場合でもここが実行される可能性があるので
		// 監視解除処理の例外は無視する
		try
		{
			// クリップボードビューワーチェインを解除し、１つ先を設定する。
			ChangeClipboardChain(this.Handle, this.nextViewer);
			// ウィンドウハンドルを破棄する
			this.ReleaseHandle();
		}
		catch (Exception ex)
		{
			// アプリケーションの処理を続行する。
			//エラーログ。
			string.Concat(StringTable.GetString(23812856), DateTime.Now.ToString(), StringTable.GetString(23793702), ex.Message);
		}

		try
		{
			// 親フォームのハンドルをクリップボードビューワーとして登録する。
			AssignHandle(this.parentForm.Handle);
            this.nextViewer = SetClipboardViewer(this.Handle);
		}
		catch (Exception ex)
		{
			//エラーログ。
			string.Concat(StringTable.GetString(23812856), DateTime.Now.ToString(), StringTable.GetString(23793666), ex.Message);
		}
	}

	/// <summary>
	/// X11 sends no WM_DRAWCLIPBOARD: the owner's poll delivers it, and the message's own branch reads the clipboard.
	/// </summary>
	internal void Poll()
	{
		Message m = Message.Create(this.Handle, 0x308, IntPtr.Zero, IntPtr.Zero);
		this.WndProc(ref m);
	}

	#endregion

	#region ユーザー定義メッセージ処理

	/// <summary>
	/// ユーザー定義メッセージ処理
	/// </summary>
	/// <param name="m">ウィンドウプロシージャメッセージを格納する構造体</param>
	protected override void WndProc(ref Message m)
	{
		try
		{
			//--クリップボード変化検出処理--//
			switch (m.Msg)
			{
				case 0x308: //WM_DRAWCLIPBOARD

					NodeKind kind = NodeKind.None;
					// Mono: a copy the process makes itself (SetText, Ctrl+C in a text box) marks its formats serializable for good, and then another program's copy throws SerializationException
					foreach (FieldInfo format in typeof(DataFormats).GetFields(BindingFlags.Public | BindingFlags.Static))
					{
						typeof(DataFormats.Format).GetField("is_serializable", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(DataFormats.GetFormat((string)format.GetValue(null)), false);
					}
					//文字列を取り出す
					string text = Clipboard.GetText(TextDataFormat.Text);
					//RTF形式でリッチテキストを取得
					string rtf = Clipboard.GetText(TextDataFormat.Rtf);

					//RTF形式でリッチテキストの場合
					if (rtf.StartsWith("{\\rtf", StringComparison.Ordinal)) // Mono: for plain text ContainsText(Rtf) is true and GetText(Rtf) the plain text
					{
						//リッチテキストボックス生成
						RichTextBox richTextBox = new RichTextBox();
						try
						{
							//RTFテキスト取得設定
							richTextBox.Rtf = rtf;

							//クリップボードに保存されている文字列
							text = richTextBox.Text;
						}
						finally
						{
							((IDisposable)richTextBox).Dispose();
						}
					}

					//クリップボードに保存されているHTMLを取得する
					string html = NodeKindParser.ReadClipboardHtml(m.HWnd);
					html = NodeKindParser.ExtractFragment(html);

					//クリップボードに保存されている画像を取得
					Image image = Clipboard.GetImage();

					//ファイルがコピーされた場合はファイル名の一覧を文字列とする
					bool hasFiles = false;
					StringCollection fileNames = Clipboard.GetFileDropList() ?? new StringCollection(); // Mono: null when no files
					int fileCount = fileNames.Count;
					if (0 < fileCount)
					{
						StringBuilder builder = new StringBuilder();
						for (int i = 0; i < fileCount; i++)
						{
							string fileName = fileNames[i];
							builder.Append(fileName + StringTable.GetString(23812856));
						}
						string fileList = builder.ToString();
						text = fileList;
						hasFiles = true;
					}

					ClipboardData data = new ClipboardData();
					data.SetKind(kind);

					#region どのコンテンツがコピーされたか判別

					bool hasImage = false;
					bool hasHtml = false;
					bool hasRtf = false;
					bool hasText = false;
					if (image != null)
					{
						data.SetImage(image);
						hasImage = true;
					}
					if (html.Length != 0)
					{
						data.SetHtml(html);
						hasHtml = true;
					}
					if (rtf.StartsWith("{\\rtf", StringComparison.Ordinal))
					{
						data.SetRtf(rtf);
						hasRtf = true;
					}
					if (Clipboard.ContainsText(TextDataFormat.Text))
					{
						data.SetText(text);
						hasText = true;
					}

					if (!hasImage && !hasHtml && !hasRtf && !hasText)
					{
						//上記以外が取れた時にはファイル名の一覧をテキストとしてセット
						if (hasFiles)
						{
							data.SetText(text);
							kind = NodeKind.Text;
						}
					}
					else if (hasImage && !hasHtml && !hasRtf && !hasText)
					{
						// IMAGE
						kind = NodeKind.Image;
					}
					else if (!hasImage && hasHtml && !hasRtf && hasText)
					{
						// HTML
						kind = NodeKind.Html;
					}
					else if (!hasImage && !hasHtml && hasRtf && hasText)
					{
						// RTF
						kind = NodeKind.Rtf;
					}
					else if (!hasImage && !hasHtml && !hasRtf && hasText)
					{
						// TEXT
						kind = NodeKind.Text;
					}
					else
					{
						kind = NodeKind.Unknown;
					}

					#endregion

					if (NodeKind.None != kind)
					{
						data.SetKind(kind);

						// 新コンテンツ追加時の外部通達メソッド
						if (this.clipboardChanged != null) { this.clipboardChanged(this, data); }
					}

					//次のウィンドウにWM_DRAWCLIPBOARDメッセージを伝える
					if ((IntPtr)0 != this.nextViewer)
					{
						SendMessage(this.nextViewer, m.Msg, m.WParam, m.LParam);
					}

					break;
				case 0x30d: //WM_CHANGECBCHAIN
					if (m.WParam == this.nextViewer)
					{
						this.nextViewer = m.LParam;
					}
					else
					{
						if ((IntPtr)0 != this.nextViewer)
						{
							SendMessage(this.nextViewer, m.Msg, m.WParam, m.LParam);
						}
					}
					break;
			}
		}
		catch (Exception ex)
		{
			//エラーログ。
			string.Concat(StringTable.GetString(23812856), DateTime.Now.ToString(), StringTable.GetString(23793756), ex.Message);
		}
		//伝言を届ける。
		base.WndProc(ref m);
	}

	#endregion
}
