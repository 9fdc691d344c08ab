/*
 * A modal step wizard with a header title, a Back/Next/Apply/Cancel button bar, and a step counter
 * that OnLoad starts at 1. Clicks move the current step and enable or disable the buttons against
 * a caller-set last step and minimum step. Cancelable handlers run before Next and Apply act, and
 * completion handlers run after Back, Next and Apply. A step-changed handler runs after each step
 * move. Callers register these through the Add/Remove method pairs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

//========================================//
//  モーダルフォーム040400
//========================================//

public class WizardDialog : BaseDialog {

	//--------------------------------------//
	// メンバ
	//--------------------------------------//
	#region メンバ

	private System.ComponentModel.IContainer _components;
	protected GradientPanel2 headerPanel;

	protected Panel buttonPanel;
	protected Panel iconPanel;

	protected System.Windows.Forms.Button finishButton;
	protected System.Windows.Forms.Button nextButton;
	protected System.Windows.Forms.Button backButton;
	protected System.Windows.Forms.Button cancelButton;
	protected System.Windows.Forms.Label titleLabel;

	private SeparatorLine separatorLine;

	/// <summary>
	/// Invoked after a Back click has moved the step; Back has no cancelable counterpart.
	/// </summary>
	private EventHandler _formBackEnd;

	/// <summary>
	/// Run before Next advances; any handler setting Cancel stops the step change and all later
	/// callbacks for that click.
	/// </summary>
	private System.ComponentModel.CancelEventHandler _formNextStart;
	private EventHandler _formNextEnd;

	/// <summary>
	/// Run before Apply closes the dialog; setting Cancel keeps the dialog open and skips the
	/// finished handlers.
	/// </summary>
	private System.ComponentModel.CancelEventHandler _formFixStart;
	private EventHandler _formFixEnd;

	/// <summary>
	/// Raised after every step move and once from OnLoad, with a ValueHolder2 carrying
	/// PageIndex.Current, Back or Next.
	/// </summary>
	private ItemHandler _stepChanged;

	/// <summary>
	/// _lastStep is the step at which Next disables itself, _minimumStep the lowest step at which a
	/// click enables Apply, and _currentStep stays 0 until OnLoad sets it to 1.
	/// </summary>
	private int _lastStep = 0;
	private int _minimumStep = 0;
	private int _currentStep = 0;
	private string _titleText;
	#endregion

	//--------------------------------------//
	// コンストラクタ/デストラクタ
	//--------------------------------------//
	#region コンストラクタ/デストラクタ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public WizardDialog() {
		this.InitializeComponent();

		this.ShowInTaskbar = false;
		this.ShowIcon = false;
		this.StartPosition = FormStartPosition.CenterParent;

		this.backButton.Click += new EventHandler(_backButton_Click);
		this.nextButton.Click += new EventHandler(_nextButton_Click);
		this.finishButton.Click += new EventHandler(_fixButton_Click);
		this.cancelButton.Click += new EventHandler(_cancelButton_Click);
		this._currentStep = 0;
	}

	/// <summary>
	/// デストラクタ
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing && (this._components != null)) {
			this._components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region InitializeComponent

	/// <summary>
	/// 指定された FlatForm の初期化を設定します
	/// </summary>
	private void InitializeComponent() {
		this.headerPanel = new GradientPanel2();
		this.titleLabel = new System.Windows.Forms.Label();
		this.iconPanel = new System.Windows.Forms.Panel();
		this.buttonPanel = new System.Windows.Forms.Panel();
		this.finishButton = new System.Windows.Forms.Button();
		this.nextButton = new System.Windows.Forms.Button();
		this.backButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.separatorLine = new SeparatorLine();
		this.headerPanel.SuspendLayout();
		this.buttonPanel.SuspendLayout();
		this.SuspendLayout();

		// 
		// headerPanel
		// 
		this.headerPanel.Controls.Add(this.titleLabel);
		this.headerPanel.Controls.Add(this.iconPanel);
		this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
		this.headerPanel.GradientEndColor = System.Drawing.Color.White;
		this.headerPanel.Location = new System.Drawing.Point(0, 0);
		this.headerPanel.Name = "_controlPanel";
		this.headerPanel.Size = new System.Drawing.Size(592, 64);
		this.headerPanel.GradientStartColor = System.Drawing.Color.FromArgb(248, 252, 255);
		this.headerPanel.TabIndex = 0;

		// 
		// titleLabel
		// 
		this.titleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.titleLabel.BackColor = System.Drawing.Color.Transparent;
		this.titleLabel.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
		this.titleLabel.Location = new System.Drawing.Point(64, 8);
		this.titleLabel.Name = "_titleLabel";
		this.titleLabel.Size = new System.Drawing.Size(520, 48);
		this.titleLabel.TabIndex = 1;
		this.titleLabel.Text = "Title";
		this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

		// 
		// iconPanel
		// 
		this.iconPanel.BackColor = System.Drawing.Color.Transparent;
		this.iconPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
		this.iconPanel.Location = new System.Drawing.Point(8, 8);
		this.iconPanel.Name = "_contentPanel";
		this.iconPanel.Size = new System.Drawing.Size(48, 48);
		this.iconPanel.TabIndex = 0;

		// 
		// buttonPanel
		// 
		this.buttonPanel.Controls.Add(this.finishButton);
		this.buttonPanel.Controls.Add(this.nextButton);
		this.buttonPanel.Controls.Add(this.backButton);
		this.buttonPanel.Controls.Add(this.cancelButton);
		this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.buttonPanel.Location = new System.Drawing.Point(0, 426);
		this.buttonPanel.Name = "_tagPanel";
		this.buttonPanel.Size = new System.Drawing.Size(592, 40);
		this.buttonPanel.TabIndex = 1;

		// 
		// backButton
		// 
		this.backButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.backButton.Location = new System.Drawing.Point(242, 6);
		this.backButton.Name = "_backButton";
		this.backButton.Size = new System.Drawing.Size(80, 28);
		this.backButton.TabIndex = 0;
		this.backButton.Text = "戻る(&B)";
		this.backButton.UseVisualStyleBackColor = true;

		// 
		// nextButton
		// 
		this.nextButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.nextButton.Location = new System.Drawing.Point(330, 6);
		this.nextButton.Name = "_nextButton";
		this.nextButton.Size = new System.Drawing.Size(80, 28);
		this.nextButton.TabIndex = 1;
		this.nextButton.Text = "次へ(&N)>";
		this.nextButton.UseVisualStyleBackColor = true;

		// 
		// finishButton
		// 
		this.finishButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.finishButton.Location = new System.Drawing.Point(418, 6);
		this.finishButton.Name = "_applyButton";
		this.finishButton.Size = new System.Drawing.Size(80, 28);
		this.finishButton.TabIndex = 2;
		this.finishButton.Text = "適用(&A)";
		this.finishButton.UseVisualStyleBackColor = true;

		// 
		// cancelButton
		// 
		this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cancelButton.Location = new System.Drawing.Point(506, 6);
		this.cancelButton.Name = "_cancelButton";
		this.cancelButton.Size = new System.Drawing.Size(80, 28);
		this.cancelButton.TabIndex = 3;
		this.cancelButton.Text = "キャンセル";
		this.cancelButton.UseVisualStyleBackColor = true;

		// 
		// separatorLine
		// 
		this.separatorLine.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.separatorLine.Location = new System.Drawing.Point(0, 424);
		this.separatorLine.Name = "cb_sundrip040400";
		this.separatorLine.Size = new System.Drawing.Size(592, 2);
		this.separatorLine.TabIndex = 2;
		this.separatorLine.TabStop = false;

		// 
		// FlatForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(592, 466);
		this.Controls.Add(this.separatorLine);
		this.Controls.Add(this.headerPanel);
		this.Controls.Add(this.buttonPanel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		HelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
		this.Name = "FlatForm";
		HelpProvider.SetShowHelp(this, true);
		this.Text = "FlatForm";
		this.headerPanel.ResumeLayout(false);
		this.buttonPanel.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion
	#endregion

	//--------------------------------------//
	// イベント
	//--------------------------------------//
	#region イベント

	/// <summary>
	/// Backボタン完了イベント
	/// </summary>
	internal void AddBackStepped(EventHandler value) {
		// Lock-free subscribe: builds the combined delegate from a snapshot and stores it only if
		// the field still holds that snapshot. If another thread changed it in between,
		// CompareExchange returns the newer value and the loop retries with it. The other Add and
		// Remove methods below follow the same pattern.
		EventHandler handler1 = this._formBackEnd;
		EventHandler handler2;
		do {
			handler2 = handler1;
			EventHandler handler3 = (EventHandler)Delegate.Combine(handler2, value);
			handler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._formBackEnd, handler3, handler2);
		}while((object)handler1!=(object)handler2);
	}

	/// <summary>
	/// Backボタン完了イベント
	/// </summary>
	internal void RemoveBackStepped(EventHandler value) {
		EventHandler handler1 = this._formBackEnd;
		EventHandler handler2;
		do {
			handler2 = handler1;
			// Delegate.Remove drops the last matching occurrence of value; a handler that is not
			// present leaves the chain unchanged, and removing the only one yields null.
			EventHandler handler3 = (EventHandler)Delegate.Remove(handler2, value);
			handler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._formBackEnd, handler3, handler2);
		}while((object)handler1!=(object)handler2);
	}

	/// <summary>
	/// Nextボタン開始イベント
	/// </summary>
	internal void AddNextStepping(System.ComponentModel.CancelEventHandler value) {
		System.ComponentModel.CancelEventHandler handler1 = this._formNextStart;
		System.ComponentModel.CancelEventHandler handler2;
		do {
			handler2 = handler1;
			System.ComponentModel.CancelEventHandler handler3 = (System.ComponentModel.CancelEventHandler)Delegate.Combine(handler2, value);
			handler1 = System.Threading.Interlocked.CompareExchange<System.ComponentModel.CancelEventHandler>(ref this._formNextStart, handler3, handler2);
		}while((object)handler1!=(object)handler2);
	}

	/// <summary>
	/// Nextボタン開始イベント
	/// </summary>
	internal void RemoveNextStepping(System.ComponentModel.CancelEventHandler value) {
		System.ComponentModel.CancelEventHandler handler1 = this._formNextStart;
		System.ComponentModel.CancelEventHandler handler2;
		do {
			handler2 = handler1;
			System.ComponentModel.CancelEventHandler handler3 = (System.ComponentModel.CancelEventHandler)Delegate.Remove(handler2, value);
			handler1 = System.Threading.Interlocked.CompareExchange<System.ComponentModel.CancelEventHandler>(ref this._formNextStart, handler3, handler2);
		}while((object)handler1!=(object)handler2);
	}

	/// <summary>
	/// Nextボタン完了イベント
	/// </summary>
	internal void AddNextStepped(EventHandler value) {
		EventHandler handler1 = this._formNextEnd;
		EventHandler handler2;
		do {
			handler2 = handler1;
			EventHandler handler3 = (EventHandler)Delegate.Combine(handler2, value);
			handler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._formNextEnd, handler3, handler2);
		}while((object)handler1!=(object)handler2);
	}

	/// <summary>
	/// Nextボタン完了イベント
	/// </summary>
	internal void RemoveNextStepped(EventHandler value) {
		EventHandler handler1 = this._formNextEnd;
		EventHandler handler2;
		do {
			handler2 = handler1;
			EventHandler handler3 = (EventHandler)Delegate.Remove(handler2, value);
			handler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._formNextEnd, handler3, handler2);
		}while((object)handler1!=(object)handler2);
	}

	/// <summary>
	/// 適用ボタン開始イベント
	/// </summary>
	internal void AddFinishing(System.ComponentModel.CancelEventHandler value) {
		System.ComponentModel.CancelEventHandler handler1 = this._formFixStart;
		System.ComponentModel.CancelEventHandler handler2;
		do {
			handler2 = handler1;
			System.ComponentModel.CancelEventHandler handler3 = (System.ComponentModel.CancelEventHandler)Delegate.Combine(handler2, value);
			handler1 = System.Threading.Interlocked.CompareExchange<System.ComponentModel.CancelEventHandler>(ref this._formFixStart, handler3, handler2);
		}while((object)handler1!=(object)handler2);
	}

	/// <summary>
	/// 適用ボタン開始イベント
	/// </summary>
	internal void RemoveFinishing(System.ComponentModel.CancelEventHandler value) {
		System.ComponentModel.CancelEventHandler handler1 = this._formFixStart;
		System.ComponentModel.CancelEventHandler handler2;
		do {
			handler2 = handler1;
			System.ComponentModel.CancelEventHandler handler3 = (System.ComponentModel.CancelEventHandler)Delegate.Remove(handler2, value);
			handler1 = System.Threading.Interlocked.CompareExchange<System.ComponentModel.CancelEventHandler>(ref this._formFixStart, handler3, handler2);
		}while((object)handler1!=(object)handler2);
	}

	/// <summary>
	/// 適用ボタン完了イベント
	/// </summary>
	internal void AddFinished(EventHandler value) {
		EventHandler handler1 = this._formFixEnd;
		EventHandler handler2;
		do {
			handler2 = handler1;
			EventHandler handler3 = (EventHandler)Delegate.Combine(handler2, value);
			handler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._formFixEnd, handler3, handler2);
		}while((object)handler1!=(object)handler2);
	}

	/// <summary>
	/// 適用ボタン完了イベント
	/// </summary>
	internal void RemoveFinished(EventHandler value) {
		EventHandler handler1 = this._formFixEnd;
		EventHandler handler2;
		do {
			handler2 = handler1;
			EventHandler handler3 = (EventHandler)Delegate.Remove(handler2, value);
			handler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._formFixEnd, handler3, handler2);
		}while((object)handler1!=(object)handler2);
	}

	/// <summary>
	/// ステップ変更イベント
	/// </summary>
	internal void AddStepChanged(ItemHandler value) {
		ItemHandler handler1 = this._stepChanged;
		ItemHandler handler2;
		do {
			handler2 = handler1;
			ItemHandler handler3 = (ItemHandler)Delegate.Combine(handler2, value);
			handler1 = System.Threading.Interlocked.CompareExchange<ItemHandler>(ref this._stepChanged, handler3, handler2);
		}while((object)handler1!=(object)handler2);
	}

	/// <summary>
	/// ステップ変更イベント
	/// </summary>
	internal void RemoveStepChanged(ItemHandler value) {
		ItemHandler handler1 = this._stepChanged;
		ItemHandler handler2;
		do {
			handler2 = handler1;
			ItemHandler handler3 = (ItemHandler)Delegate.Remove(handler2, value);
			handler1 = System.Threading.Interlocked.CompareExchange<ItemHandler>(ref this._stepChanged, handler3, handler2);
		}while((object)handler1!=(object)handler2);
	}

	#endregion

	//--------------------------------------//
	// パブリックメソッド
	//--------------------------------------//
	#region パブリックメソッド

	#region LastStep

	/// <summary>
	/// 最終ステップを取得します
	/// </summary>
	internal int GetLastStep() {
		return(this._lastStep);
	}

	/// <summary>
	/// 最終ステップを設定します
	/// </summary>
	internal void SetLastStep(int value) {
		// Stored as given; Next disables itself only on the click whose incremented step equals
		// this value.
		this._lastStep = value;
	}
	#endregion

	#region MinimumStep

	/// <summary>
	/// 適用可能な最小ステップを取得します
	/// </summary>
	internal int GetMinimumStep() {
		return(this._minimumStep);
	}

	/// <summary>
	/// 適用可能な最小ステップを設定します
	/// </summary>
	internal void SetMinimumStep(int value) {
		// Apply is enabled on each Back or Next click whose resulting step is at least this value;
		// OnLoad disables Apply regardless.
		this._minimumStep = value;
	}
	#endregion

	#region CurrentStep

	/// <summary>
	/// カレントステップを取得します
	/// </summary>
	internal int GetCurrentStep() {
		return(this._currentStep);
	}
	#endregion

	#region Title

	/// <summary>
	/// タイトルを取得します
	/// </summary>
	internal string GetTitle() {
		return(this._titleText);
	}

	/// <summary>
	/// タイトルを設定します
	/// </summary>
	internal void SetTitle(string value) {
		this._titleText = value;
		// Also pushes the text to the header label; GetTitle returns the stored string, not the
		// label's text.
		this.titleLabel.Text = this._titleText;
	}
	#endregion

	#endregion

	//--------------------------------------//
	// プロテクト
	//--------------------------------------//
	#region プロテクト

	/// <summary>
	/// ロード時
	/// </summary>
	protected override void OnLoad(EventArgs e) {
		base.OnLoad(e);

		// Moving the button bar to the back of the z-order makes it dock first. It then takes the
		// bottom edge below the separator line, even relative to docked controls added after
		// construction.
		this.buttonPanel.SendToBack();

		// ボタン状態
		this.backButton.Enabled = false;
		this.finishButton.Enabled = false;

		// Step numbering starts at 1 here, not 0; Back disables itself when it returns to 1.
		this._currentStep = 1;

		if (this._stepChanged != null) {
			ValueHolder2 _stepArgs = new ValueHolder2();
			_stepArgs.SetCurrent(PageIndex.Current);
			// Passes the dialog itself as sender, whereas the click handlers pass the clicked
			// button.
			this._stepChanged(this, _stepArgs);
		}
	}
	#endregion

	//--------------------------------------//
	// イベント
	//--------------------------------------//
	#region イベント

	#region _backButton_Click

	/// <summary>
	/// 戻るボタンイベント
	/// </summary>
	private void _backButton_Click(object sender, EventArgs e) {
		// No lower bound is checked; the Back button is disabled on reaching step 1, which keeps
		// clicks from going below it.
		this._currentStep--;
		if(1 == this._currentStep) {
			this.backButton.Enabled = false;
		}
		this.nextButton.Enabled = true;
		// Apply follows the minimum step; for example, with minimum 2, going back from 3 to 2
		// leaves Apply enabled, and from 2 to 1 disables it.
		if(this._currentStep < this._minimumStep) {
			this.finishButton.Enabled = false;
		}else {
			this.finishButton.Enabled = true;
		}

		if (this._formBackEnd != null) {
			// Handlers run after the step and buttons have been updated, so they see the new step.
			this._formBackEnd(sender, e);
		}

		if (this._stepChanged != null) {
			ValueHolder2 _stepArgs = new ValueHolder2();
			_stepArgs.SetCurrent(PageIndex.Back);
			this._stepChanged(sender, _stepArgs);
		}
	}
	#endregion

	#region _nextButton_Click

	/// <summary>
	/// 次へボタンイベント
	/// </summary>
	private void _nextButton_Click(object sender, EventArgs e) {
		// The cancelable handlers run before anything changes; if one sets Cancel, the click does
		// nothing else.
		if(this._formNextStart != null) {
			CancelEventArgs _c = new CancelEventArgs();
			_c.Cancel = false;
			this._formNextStart(sender, _c);
			if (_c.Cancel) {
				return;
			}
		}

		// カレントステップを進める
		this._currentStep++;
		// On reaching the last step Next is disabled; the Apply state set here is then replaced by
		// the minimum-step check below.
		if(this._lastStep == this._currentStep) {
			this.finishButton.Enabled = true;
			this.nextButton.Enabled = false;
		}
		this.backButton.Enabled = true;
		// For example, with last step 3 and minimum 2: from step 1, Next goes to 2 and enables
		// Apply; Next again goes to 3, disables Next and keeps Apply enabled.
		if(this._currentStep < this._minimumStep) {
			this.finishButton.Enabled = false;
		}else {
			this.finishButton.Enabled = true;
		}

		if (this._formNextEnd != null) {
			this._formNextEnd(sender, e);
		}

		if (this._stepChanged != null) {
			ValueHolder2 _stepArgs = new ValueHolder2();
			_stepArgs.SetCurrent(PageIndex.Next);
			this._stepChanged(sender, _stepArgs);
		}
	}
	#endregion

	#region _fixButton_Click

	/// <summary>
	/// 完了ボタンイベント
	/// </summary>
	private void _fixButton_Click(object sender, EventArgs e) {
		if (this._formFixStart != null) {
			CancelEventArgs _c = new CancelEventArgs();
			// CancelEventArgs starts with Cancel false, so the dialog closes unless a handler sets
			// it.
			this._formFixStart(sender, _c);
			if (_c.Cancel) {
				return;
			}
		}
		if (this._formFixEnd != null) {
			this._formFixEnd(sender, e);
		}

		// Setting DialogResult before Close makes ShowDialog return OK; the Cancel button returns
		// Cancel the same way.
		this.DialogResult = DialogResult.OK;
		this.Close();

	}
	#endregion

	#region _cancelButton_Click

	/// <summary>
	/// キャンセルボタンイベント
	/// </summary>
	private void _cancelButton_Click(object sender, EventArgs e) {
		this.DialogResult = DialogResult.Cancel;
		this.Close();
	}
	#endregion

	#endregion
}
