using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// コンテンツ貼り付け画面
/// </summary>
internal sealed class DataSelectionForm : WizardDialog
{
	/// <summary>
	/// グループデータ
	/// </summary>
	private System.Data.DataTable primaryTable;
	/// <summary>
	/// クリップボード履歴
	/// </summary>
	private System.Data.DataTable secondaryTable;

	/// <summary>
	/// 選択グループ名
	/// </summary>
	private string selectedKey;

	/// <summary>
	/// 選択コンテンツ群
	/// </summary>
	private RecordData[] checkedItems;

	/// <summary>
	/// 各画面パネル
	/// </summary>
	private System.Windows.Forms.Panel[] stepPanels;

	private System.ComponentModel.IContainer components;

	// グループ選択画面
	private System.Windows.Forms.Panel groupPanel;

	// グループ選択通達文言
	private System.Windows.Forms.Label groupLabel;

	// コンテンツ選択画面
	private System.Windows.Forms.Panel contentPanel;

	// コンテンツ選択通達文言
	private System.Windows.Forms.Label contentLabel;

	// 操作画面
	private System.Windows.Forms.Panel mainPanel;

	// コンテンツリスト選択用ツリー
	private Man.Windows.Tools.DataListTreeView contentTree;

	// グループリスト
	private CategoryTreeControl groupTree;

	// 補足文言
	private System.Windows.Forms.Label noteLabel;

	// 画像リスト
	private System.Windows.Forms.ImageList imageList;

	/// <summary>
	/// 初期化
	/// </summary>
	public DataSelectionForm()
	{
		// 構成要素の初期化
		this.InitializeComponent();

		// テキスト表示設定
		this.Text = StringTable.GetString(23794287);

		// フォームサイズ
		this.Size = new System.Drawing.Size(600, 550);

		// ステップ数設定
		this.SetLastStep(2);
		this.SetMinimumStep(2);

		// 各画面パネル設定
		this.stepPanels = new System.Windows.Forms.Panel[2];
		this.stepPanels[0] = this.contentPanel;
		this.stepPanels[1] = this.groupPanel;

		// 操作画面設定
		this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupPanel.Dock = System.Windows.Forms.DockStyle.Fill;

		// 操作画面表示イベント
		this.AddStepChanged(new ItemHandler(this.OnStepChanged));

		// 操作画面終了イベント
		this.AddNextStepping(new System.ComponentModel.CancelEventHandler(this.OnNextStepping));

		// キャンセルイベント
		this.AddFinishing(new System.ComponentModel.CancelEventHandler(this.OnFinishing));

		// 終了通達イベント
		this.AddFinished(new System.EventHandler(this.OnFinished));

		// 編集フラグ初期化
		this.groupTree.GetTreeView().LabelEdit = false;
		this.contentTree.HideSelection = false;
		this.contentTree.LabelEdit = false;
		this.contentTree.FullRowSelect = false;
		this.groupTree.SetFilterSpecial(true);
		this.groupTree.SetImageList(this.imageList);
		this.contentTree.ImageList = this.imageList;
		this.contentTree.CheckBoxes = true;
	}

	/// <summary>
	/// データ[in]
	/// </summary>
	/// <returns>値</returns>
	internal System.Data.DataTable GetPrimaryTable()
	{
		return this.primaryTable;
	}

	/// <summary>
	/// データ[in]
	/// </summary>
	/// <param name="value">値</param>
	internal void SetPrimaryTable(System.Data.DataTable value)
	{
		this.primaryTable = value;

		if (this.primaryTable != null)
		{
			// グループリストを更新する
			System.Data.DataTable table = this.primaryTable.Copy();
			this.groupTree.SetNodeTable(table);
			this.groupTree.GetRootNode().ExpandAll();
			this.groupTree.GetTreeView().SelectedNode = this.groupTree.GetRootNode();
			this.groupTree.GetRootNode().EnsureVisible();
		}
	}

	/// <summary>
	/// データ[out]
	/// </summary>
	/// <returns>値</returns>
	internal System.Data.DataTable GetSecondaryTable()
	{
		return this.secondaryTable;
	}

	/// <summary>
	/// データ[out]
	/// </summary>
	/// <param name="value">値</param>
	internal void SetSecondaryTable(System.Data.DataTable value)
	{
		this.secondaryTable = value;

		if (this.secondaryTable != null)
		{
			// コンテンツ選択用ツリーを更新する
			System.Data.DataTable table = this.secondaryTable.Copy();
			this.RefreshContentTree(table);
		}
	}

	/// <summary>
	/// 選択グループ名
	/// </summary>
	/// <returns>値</returns>
	internal string GetSelectedKey()
	{
		return this.selectedKey;
	}

	/// <summary>
	/// 選択コンテンツ群
	/// </summary>
	/// <returns>値</returns>
	internal RecordData[] GetCheckedItems()
	{
		return this.checkedItems;
	}

	#region イベント

	/// <summary>
	/// 操作画面表示イベント
	/// </summary>
	/// <param name="sender">イベントを生成したオブジェクト</param>
	/// <param name="e">操作画面ID引数を格納するクラスのインスタンス</param>
	private void OnStepChanged(object sender, ValueHolder2 e)
	{
		try
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

			// 操作画面ID
			PageIndex index = e.GetCurrent();
			this.ShowStep(index);
		}
		catch (Exception ex)
		{
			AppUtilities.ShowError(this, ex);
		}
		finally
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}
	}

	/// <summary>
	/// 操作画面終了イベント
	/// </summary>
	/// <param name="sender">イベントを生成したオブジェクト</param>
	/// <param name="e">キャンセル引数を格納するクラスのインスタンス</param>
	private void OnNextStepping(object sender, System.ComponentModel.CancelEventArgs e)
	{
		try
		{
			if (1 == this.GetCurrentStep())
			{
				// コンテンツリスト選択画面にてチェックが入っているかチェックする
				bool isChecked = false;
				for (int i = 0; i < this.contentTree.Nodes.Count; i++)
				{
					System.Windows.Forms.TreeNode node = this.contentTree.Nodes[i];
					if (node.Checked)
					{
						isChecked = true;
					}
				}

				// チェックなし時は操作画面遷移を中止する
				if (!isChecked)
				{
					string message = StringTable.GetString(23794616);
					AppUtilities.ShowWarning(this, message);

					// キャンセル引数にキャンセルをセットする
					e.Cancel = true;
				}
			}
		}
		catch (Exception ex)
		{
			AppUtilities.ShowError(this, ex);
		}
	}

	/// <summary>
	/// キャンセルイベント
	/// </summary>
	/// <param name="sender">イベントを生成したオブジェクト</param>
	/// <param name="e">キャンセル引数を格納するクラスのインスタンス</param>
	private void OnFinishing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		try
		{
			//たまたま選択されているだけだと選択が変わった時にエラーとなるので選択チェック
			System.Windows.Forms.TreeNode node = groupTree.GetLastSelectedNode();
			if (node == null)
			{
				string message = StringTable.GetString(23794577);
				AppUtilities.ShowWarning(this, message);

				// キャンセル引数にキャンセルをセットする
				e.Cancel = true;
			}
		}
		catch (Exception ex)
		{
			AppUtilities.ShowError(this, ex);
		}
	}

	/// <summary>
	/// 終了通達イベント
	/// </summary>
	/// <param name="sender">イベントを生成したオブジェクト</param>
	/// <param name="e">イベント引数を格納するオブジェクト</param>
	private void OnFinished(object sender, System.EventArgs e)
	{
		try
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

			// 選択コンテンツ群
			System.Collections.ArrayList items = new System.Collections.ArrayList();

			for (int i = 0; i < this.contentTree.Nodes.Count; i++)
			{
				System.Windows.Forms.TreeNode node = this.contentTree.Nodes[i];
				if (node.Checked)
				{
					// コンテンツ
					RecordData record = (RecordData)node.Tag;
					record.SetTitle(node.Text);

					items.Add(record);
				}
			}

			// 選択コンテンツ群をセットする
			this.checkedItems = (RecordData[])items.ToArray(typeof(RecordData));

			// 選択グループ名
			System.Windows.Forms.TreeNode groupNode = this.groupTree.GetLastSelectedNode();
			RecordData groupRecord = (RecordData)groupNode.Tag;
			string groupName = RecordHelper.GetRecordName(groupRecord);
			this.selectedKey = groupName;
		}
		catch (Exception ex)
		{
			AppUtilities.ShowError(this, ex);
		}
		finally
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}
	}

	#endregion

	/// <summary>
	/// 操作画面ID
	/// </summary>
	/// <param name="index">操作画面ID</param>
	private void ShowStep(PageIndex index)
	{
		for (int i = 0; i < this.stepPanels.Length; i++)
		{
			// パネルインデックス
			int panelIndex = this.GetCurrentStep() - 1;

			if (i == panelIndex)
			{
				this.stepPanels[i].Visible = true;
			}
			else
			{
				this.stepPanels[i].Visible = false;
			}
		}

		switch (this.GetCurrentStep())
		{
			case 1:

				// 操作通達設定
				this.SetTitle(StringTable.GetString(23794674));

				// コンテンツ選択用ツリーにフォーカスをセットする
				this.contentTree.Focus();
				break;
			case 2:

				// 操作通達設定
				this.SetTitle(StringTable.GetString(23794649));
				if (PageIndex.Next == index)
				{
					// グループリストにフォーカスをセットする
					this.groupTree.Focus();
				}
				break;
			default:
				// NOP
				break;
		}
	}

	/// <summary>
	/// コンテンツ選択用ツリーを更新する
	/// </summary>
	/// <param name="dataTable">内容</param>
	private void RefreshContentTree(System.Data.DataTable dataTable)
	{
		try
		{
			// ツリー更新開始
			this.contentTree.BeginUpdate();

			// ツリーノードをクリアする
			this.contentTree.Nodes.Clear();

			System.Data.DataTable table = dataTable;

			for (int i = 0; i < table.Rows.Count; i++)
			{
				// 行
				System.Data.DataRow row = table.Rows[i];

				// ID
				row[StringTable.GetString(23806240)].ToString();

				// グループ名
				string groupName = row[StringTable.GetString(23806265)].ToString();

				// コンテンツ名
				row[StringTable.GetString(23812684)].ToString();

				// コンテンツ
				string kindText = row[StringTable.GetString(23813015)].ToString();

				// インターネットアドレスタイトル
				string description = row[StringTable.GetString(23812675)].ToString();

				// インターネットアドレス
				string author = row[StringTable.GetString(23813046)].ToString();

				// 幅
				string location = row[StringTable.GetString(23813032)].ToString();

				// 高さ
				string url = row[StringTable.GetString(23813027)].ToString();

				// 入力形式
				NodeKind kind = NodeKindParser.Parse(kindText);

				// 名前
				string name = groupName;

				// 単独ノードとしてノードを追加する
				this.AddItemCore(name, description, author, location, url, kind, true);
			}

			if (0 < this.contentTree.Nodes.Count)
			{
				// 選択ノードをセット
				System.Windows.Forms.TreeNode firstNode = this.contentTree.Nodes[0];
				this.contentTree.SelectedNode = firstNode;
				firstNode.EnsureVisible();
			}
		}
		finally
		{
			this.contentTree.EndUpdate();
		}
	}

	/// <summary>
	/// ツリーのノードを追加する
	/// </summary>
	/// <param name="name">名前</param>
	/// <param name="description">タイトル</param>
	/// <param name="author">インターネットアドレスタイトル</param>
	/// <param name="location">幅</param>
	/// <param name="url">高さ</param>
	/// <param name="type">入力形式</param>
	/// <returns>true:OK/false:NG</returns>
	internal bool AddItem(string name, string description, string author, string location, string url, NodeKind type)
	{
		return this.AddItemCore(name, description, author, location, url, type, false);
	}

	/// <summary>
	/// ツリーのノードを追加する
	/// </summary>
	/// <param name="name">名前</param>
	/// <param name="description">タイトル</param>
	/// <param name="author">インターネットアドレスタイトル</param>
	/// <param name="location">幅</param>
	/// <param name="url">高さ</param>
	/// <param name="type">入力形式</param>
	/// <param name="only">単独ノードして扱うフラグ</param>
	/// <returns>true:OK/false:NG</returns>
	internal bool AddItemCore(string name, string description, string author, string location, string url, NodeKind type, bool only)
	{
		try
		{
			// ツリー更新開始
			this.contentTree.BeginUpdate();

			// リストに表示する文字
			string text = string.Empty;

			if (only)
			{
				text = name;
			}
			else
			{
				if (string.IsNullOrEmpty(name))
				{
					// コンテンツ名設定
					text = StringTable.GetString(23807294);

					if (NodeKind.Image == type)
					{
						text += StringTable.GetString(23806626);
					}
					else
					{
						text += StringTable.GetString(23807283);
					}
				}
				else
				{
					// 名前をセットする
					text = name;
				}
			}

			// ノードを追加する
			System.Windows.Forms.TreeNode node = null;
			if (only)
			{
				node = this.contentTree.Nodes.Add(text);
			}
			else
			{
				node = this.contentTree.Nodes.Insert(0, text);
			}

			// ノードのテキスト
			string nodeName = string.Empty;

			// オブジェクト
			RecordData record = new RecordData();
			record.SetName(nodeName);
			record.SetDescription(description);
			record.SetAuthor(author);
			record.SetLocation(location);
			record.SetUrl(url);
			record.SetKind(type);

			node.Tag = record;

			// 画像
			string imageKey = ContentView.NoneKindImageKey;
			switch (type)
			{
				case NodeKind.Text:
					imageKey = ContentView.TextKindImageKey;
					break;
				case NodeKind.Rtf:
					imageKey = ContentView.RtfKindImageKey;
					break;
				case NodeKind.Html:
					imageKey = ContentView.HtmlKindImageKey;
					break;
				case NodeKind.Image:
					imageKey = ContentView.ImageKindImageKey;
					break;
				case NodeKind.Unknown:
					imageKey = ContentView.UnknownKindImageKey;
					break;
				default:
					// 指定なし
					break;
			}
			node.ImageKey = imageKey;
			node.SelectedImageKey = imageKey;

			if (!only)
			{
				// 選択ノードを設定する
				this.contentTree.SelectedNode = node;
			}

			return true;
		}
		finally
		{
			// EndUpdate の呼び出しと BeginUpdate の呼び出しの間に加えられた変更を表示します
			this.contentTree.EndUpdate();
		}
	}
	#region 破棄
	/// <summary>
	/// 使用されているリソースに後処理を実行します。
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (this.components != null))
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
	#endregion
	#region コンポーネント デザイナで生成されたコード
	/// <summary>
	/// デザイナ サポートに必要なメソッドです。
	/// このメソッドの内容を
	/// コード エディタで変更しないでください。
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSelectionForm));
        this.groupPanel = new System.Windows.Forms.Panel();
        this.noteLabel = new System.Windows.Forms.Label();
        this.groupTree = new CategoryTreeControl();
        this.groupLabel = new System.Windows.Forms.Label();
        this.contentPanel = new System.Windows.Forms.Panel();
        this.contentTree = new Man.Windows.Tools.DataListTreeView();
        this.contentLabel = new System.Windows.Forms.Label();
        this.mainPanel = new System.Windows.Forms.Panel();
        this.imageList = new System.Windows.Forms.ImageList(this.components);
        this.headerPanel.SuspendLayout();
        this.buttonPanel.SuspendLayout();
        this.groupPanel.SuspendLayout();
        this.contentPanel.SuspendLayout();
        this.mainPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // headerPanel
        // 
        this.headerPanel.Size = new System.Drawing.Size(554, 64);
        // 
        // buttonPanel
        // 
        this.buttonPanel.Location = new System.Drawing.Point(0, 513);
        this.buttonPanel.Size = new System.Drawing.Size(554, 40);
        this.buttonPanel.TabIndex = 2;
        // 
        // iconPanel
        // 
        this.iconPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23794628))));
        this.iconPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        // 
        // finishButton
        // 
        this.finishButton.Location = new System.Drawing.Point(380, 6);
        // 
        // nextButton
        // 
        this.nextButton.Location = new System.Drawing.Point(292, 6);
        // 
        // backButton
        // 
        this.backButton.Location = new System.Drawing.Point(204, 6);
        // 
        // cancelButton
        // 
        this.cancelButton.Location = new System.Drawing.Point(468, 6);
        // 
        // titleLabel
        // 
        this.titleLabel.Size = new System.Drawing.Size(482, 48);
        // 
        // groupPanel
        // 
        this.groupPanel.Controls.Add(this.noteLabel);
        this.groupPanel.Controls.Add(this.groupTree);
        this.groupPanel.Controls.Add(this.groupLabel);
        this.groupPanel.Location = new System.Drawing.Point(16, 284);
        this.groupPanel.Name = StringTable.GetString(23797264);
        this.groupPanel.Size = new System.Drawing.Size(316, 148);
        this.groupPanel.TabIndex = 1;
        // 
        // noteLabel
        // 
        this.noteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.noteLabel.AutoSize = true;
        this.noteLabel.Location = new System.Drawing.Point(56, 120);
        this.noteLabel.Name = StringTable.GetString(23794475);
        this.noteLabel.Size = new System.Drawing.Size(235, 12);
        this.noteLabel.TabIndex = 6;
        this.noteLabel.Text = StringTable.GetString(23794456);
        // 
        // groupTree
        // 
        this.groupTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.groupTree.SetNodeTable(null);
        this.groupTree.SetModified(false);
        this.groupTree.SetRootSelected(false);
        this.groupTree.Location = new System.Drawing.Point(12, 32);
        this.groupTree.Name = StringTable.GetString(23794525);
        this.groupTree.Size = new System.Drawing.Size(292, 76);
        this.groupTree.TabIndex = 1;
        // 
        // groupLabel
        // 
        this.groupLabel.AutoSize = true;
        this.groupLabel.Location = new System.Drawing.Point(12, 12);
        this.groupLabel.Name = StringTable.GetString(23817829);
        this.groupLabel.Size = new System.Drawing.Size(133, 12);
        this.groupLabel.TabIndex = 0;
        this.groupLabel.Text = StringTable.GetString(23794577);
        // 
        // contentPanel
        // 
        this.contentPanel.Controls.Add(this.contentTree);
        this.contentPanel.Controls.Add(this.contentLabel);
        this.contentPanel.Location = new System.Drawing.Point(12, 12);
        this.contentPanel.Name = StringTable.GetString(23793852);
        this.contentPanel.Size = new System.Drawing.Size(408, 268);
        this.contentPanel.TabIndex = 0;
        // 
        // contentTree
        // 
        this.contentTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.contentTree.FullRowSelect = true;
        this.contentTree.HideSelection = false;
        this.contentTree.LabelEdit = true;
        this.contentTree.Location = new System.Drawing.Point(12, 32);
        this.contentTree.Name = StringTable.GetString(23791762);
        this.contentTree.ShowLines = false;
        this.contentTree.ShowRootLines = false;
        this.contentTree.Size = new System.Drawing.Size(384, 224);
        this.contentTree.TabIndex = 2;
        // 
        // contentLabel
        // 
        this.contentLabel.AutoSize = true;
        this.contentLabel.Location = new System.Drawing.Point(12, 12);
        this.contentLabel.Name = StringTable.GetString(23808268);
        this.contentLabel.Size = new System.Drawing.Size(168, 12);
        this.contentLabel.TabIndex = 0;
        this.contentLabel.Text = StringTable.GetString(23794616);
        // 
        // mainPanel
        // 
        this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.mainPanel.Controls.Add(this.contentPanel);
        this.mainPanel.Controls.Add(this.groupPanel);
        this.mainPanel.Location = new System.Drawing.Point(4, 68);
        this.mainPanel.Name = StringTable.GetString(23793841);
        this.mainPanel.Size = new System.Drawing.Size(546, 442);
        this.mainPanel.TabIndex = 1;
        // 
        // imageList
        // 
        this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringTable.GetString(23809775))));
        this.imageList.TransparentColor = System.Drawing.Color.Transparent;
        this.imageList.Images.SetKeyName(0, StringTable.GetString(23809747));
        this.imageList.Images.SetKeyName(1, StringTable.GetString(23809734));
        this.imageList.Images.SetKeyName(2, StringTable.GetString(23809589));
        this.imageList.Images.SetKeyName(3, StringTable.GetString(23809576));
        this.imageList.Images.SetKeyName(4, StringTable.GetString(23809570));
        this.imageList.Images.SetKeyName(5, StringTable.GetString(23809557));
        this.imageList.Images.SetKeyName(6, StringTable.GetString(23809540));
        this.imageList.Images.SetKeyName(7, StringTable.GetString(23809654));
        this.imageList.Images.SetKeyName(8, StringTable.GetString(23809642));
        this.imageList.Images.SetKeyName(9, StringTable.GetString(23809631));
        this.imageList.Images.SetKeyName(10, StringTable.GetString(23809612));
        // 
        // DataSelectionForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(554, 555);
        this.Controls.Add(this.mainPanel);
        HelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
        this.Name = StringTable.GetString(23793825);
        HelpProvider.SetShowHelp(this, true);
        this.Text = string.Empty;
        this.Controls.SetChildIndex(this.buttonPanel, 0);
        this.Controls.SetChildIndex(this.headerPanel, 0);
        this.Controls.SetChildIndex(this.mainPanel, 0);
        this.headerPanel.ResumeLayout(false);
        this.buttonPanel.ResumeLayout(false);
        this.groupPanel.ResumeLayout(false);
        this.groupPanel.PerformLayout();
        this.contentPanel.ResumeLayout(false);
        this.contentPanel.PerformLayout();
        this.mainPanel.ResumeLayout(false);
        this.ResumeLayout(false);

	}
	#endregion
}
