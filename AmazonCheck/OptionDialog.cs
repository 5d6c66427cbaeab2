using System;
using System.Windows.Forms;

namespace AmazonCheck
{
    /// <summary>
    /// オプションの設定ダイアログ(OKで設定に書き込み、キャンセルでは何も変更しない)
    /// </summary>
    public class OptionDialog : Form
    {
        #region デザイナ

        private System.Windows.Forms.GroupBox groupBox_General;
        private System.Windows.Forms.CheckBox checkBox_MainForm;
        private System.Windows.Forms.CheckBox checkBox_UpdateCheck;
        private System.Windows.Forms.CheckBox checkBox_AdultFilter;
        private System.Windows.Forms.CheckBox checkBox_DeleteInfo;
        private System.Windows.Forms.CheckBox checkBox_DeleteGroupInfo;
        private System.Windows.Forms.CheckBox checkBox_DoubleClickGroupUpdate;
        private System.Windows.Forms.CheckBox checkBox_FirstAutoSelect;
        private System.Windows.Forms.GroupBox groupBox_Search;
        private System.Windows.Forms.Label label_MaxSearchCount;
        private System.Windows.Forms.NumericUpDown numericUpDown_MaxSearchCount;
        private System.Windows.Forms.Label label_MaxSearchCountUnit;
        private System.Windows.Forms.Label label_MaxSearchReviewCount;
        private System.Windows.Forms.NumericUpDown numericUpDown_MaxSearchReviewCount;
        private System.Windows.Forms.Label label_MaxSearchReviewCountUnit;
        private System.Windows.Forms.Label label_MaxSearchMarketCount;
        private System.Windows.Forms.NumericUpDown numericUpDown_MaxSearchMarketCount;
        private System.Windows.Forms.Label label_MaxSearchMarketCountUnit;
        private System.Windows.Forms.Label label_DoubleClickAction;
        private System.Windows.Forms.ComboBox comboBox_DoubleClickAction;
        private System.Windows.Forms.Label label_DoubleClickMarketAction;
        private System.Windows.Forms.ComboBox comboBox_DoubleClickMarketAction;
        private System.Windows.Forms.GroupBox groupBox_Check;
        private System.Windows.Forms.CheckBox checkBox_UpdateEnable;
        private System.Windows.Forms.CheckBox checkBox_DefaultUpdateEnable;
        private System.Windows.Forms.Label label_UpdateInterval;
        private System.Windows.Forms.NumericUpDown numericUpDown_UpdateInterval;
        private System.Windows.Forms.Label label_UpdateIntervalUnit;
        private System.Windows.Forms.Label label_CheckInterval;
        private System.Windows.Forms.NumericUpDown numericUpDown_CheckInterval;
        private System.Windows.Forms.Label label_CheckIntervalUnit;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;

        private void InitializeComponent()
        {
            this.groupBox_General = new System.Windows.Forms.GroupBox();
            this.checkBox_MainForm = new System.Windows.Forms.CheckBox();
            this.checkBox_UpdateCheck = new System.Windows.Forms.CheckBox();
            this.checkBox_AdultFilter = new System.Windows.Forms.CheckBox();
            this.checkBox_DeleteInfo = new System.Windows.Forms.CheckBox();
            this.checkBox_DeleteGroupInfo = new System.Windows.Forms.CheckBox();
            this.checkBox_DoubleClickGroupUpdate = new System.Windows.Forms.CheckBox();
            this.checkBox_FirstAutoSelect = new System.Windows.Forms.CheckBox();
            this.groupBox_Search = new System.Windows.Forms.GroupBox();
            this.label_MaxSearchCount = new System.Windows.Forms.Label();
            this.numericUpDown_MaxSearchCount = new System.Windows.Forms.NumericUpDown();
            this.label_MaxSearchCountUnit = new System.Windows.Forms.Label();
            this.label_MaxSearchReviewCount = new System.Windows.Forms.Label();
            this.numericUpDown_MaxSearchReviewCount = new System.Windows.Forms.NumericUpDown();
            this.label_MaxSearchReviewCountUnit = new System.Windows.Forms.Label();
            this.label_MaxSearchMarketCount = new System.Windows.Forms.Label();
            this.numericUpDown_MaxSearchMarketCount = new System.Windows.Forms.NumericUpDown();
            this.label_MaxSearchMarketCountUnit = new System.Windows.Forms.Label();
            this.label_DoubleClickAction = new System.Windows.Forms.Label();
            this.comboBox_DoubleClickAction = new System.Windows.Forms.ComboBox();
            this.label_DoubleClickMarketAction = new System.Windows.Forms.Label();
            this.comboBox_DoubleClickMarketAction = new System.Windows.Forms.ComboBox();
            this.groupBox_Check = new System.Windows.Forms.GroupBox();
            this.checkBox_UpdateEnable = new System.Windows.Forms.CheckBox();
            this.checkBox_DefaultUpdateEnable = new System.Windows.Forms.CheckBox();
            this.label_UpdateInterval = new System.Windows.Forms.Label();
            this.numericUpDown_UpdateInterval = new System.Windows.Forms.NumericUpDown();
            this.label_UpdateIntervalUnit = new System.Windows.Forms.Label();
            this.label_CheckInterval = new System.Windows.Forms.Label();
            this.numericUpDown_CheckInterval = new System.Windows.Forms.NumericUpDown();
            this.label_CheckIntervalUnit = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox_General.SuspendLayout();
            this.groupBox_Search.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaxSearchCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaxSearchReviewCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaxSearchMarketCount)).BeginInit();
            this.groupBox_Check.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_UpdateInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CheckInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_General
            // 
            this.groupBox_General.Controls.Add(this.checkBox_MainForm);
            this.groupBox_General.Controls.Add(this.checkBox_UpdateCheck);
            this.groupBox_General.Controls.Add(this.checkBox_AdultFilter);
            this.groupBox_General.Controls.Add(this.checkBox_DeleteInfo);
            this.groupBox_General.Controls.Add(this.checkBox_DeleteGroupInfo);
            this.groupBox_General.Controls.Add(this.checkBox_DoubleClickGroupUpdate);
            this.groupBox_General.Controls.Add(this.checkBox_FirstAutoSelect);
            this.groupBox_General.Location = new System.Drawing.Point(12, 12);
            this.groupBox_General.Name = "groupBox_General";
            this.groupBox_General.Size = new System.Drawing.Size(416, 178);
            this.groupBox_General.TabIndex = 0;
            this.groupBox_General.TabStop = false;
            this.groupBox_General.Text = "全般";
            // 
            // checkBox_MainForm
            // 
            this.checkBox_MainForm.AutoSize = true;
            this.checkBox_MainForm.Location = new System.Drawing.Point(12, 18);
            this.checkBox_MainForm.Name = "checkBox_MainForm";
            this.checkBox_MainForm.TabIndex = 0;
            this.checkBox_MainForm.Text = "起動時にメインフォームを表示する(&M)";
            // 
            // checkBox_UpdateCheck
            // 
            this.checkBox_UpdateCheck.AutoSize = true;
            this.checkBox_UpdateCheck.Location = new System.Drawing.Point(12, 40);
            this.checkBox_UpdateCheck.Name = "checkBox_UpdateCheck";
            this.checkBox_UpdateCheck.TabIndex = 1;
            this.checkBox_UpdateCheck.Text = "ソフトウェアのアップデートをチェックする(&U)";
            // 
            // checkBox_AdultFilter
            // 
            this.checkBox_AdultFilter.AutoSize = true;
            this.checkBox_AdultFilter.Location = new System.Drawing.Point(12, 62);
            this.checkBox_AdultFilter.Name = "checkBox_AdultFilter";
            this.checkBox_AdultFilter.TabIndex = 2;
            this.checkBox_AdultFilter.Text = "アダルト商品を検索結果から除く(&A)";
            // 
            // checkBox_DeleteInfo
            // 
            this.checkBox_DeleteInfo.AutoSize = true;
            this.checkBox_DeleteInfo.Location = new System.Drawing.Point(12, 84);
            this.checkBox_DeleteInfo.Name = "checkBox_DeleteInfo";
            this.checkBox_DeleteInfo.TabIndex = 3;
            this.checkBox_DeleteInfo.Text = "リクエストの削除時に確認する(&R)";
            // 
            // checkBox_DeleteGroupInfo
            // 
            this.checkBox_DeleteGroupInfo.AutoSize = true;
            this.checkBox_DeleteGroupInfo.Location = new System.Drawing.Point(12, 106);
            this.checkBox_DeleteGroupInfo.Name = "checkBox_DeleteGroupInfo";
            this.checkBox_DeleteGroupInfo.TabIndex = 4;
            this.checkBox_DeleteGroupInfo.Text = "グループの削除時に確認する(&G)";
            // 
            // checkBox_DoubleClickGroupUpdate
            // 
            this.checkBox_DoubleClickGroupUpdate.AutoSize = true;
            this.checkBox_DoubleClickGroupUpdate.Location = new System.Drawing.Point(12, 128);
            this.checkBox_DoubleClickGroupUpdate.Name = "checkBox_DoubleClickGroupUpdate";
            this.checkBox_DoubleClickGroupUpdate.TabIndex = 5;
            this.checkBox_DoubleClickGroupUpdate.Text = "グループのダブルクリックでグループ検索する(&D)";
            // 
            // checkBox_FirstAutoSelect
            // 
            this.checkBox_FirstAutoSelect.AutoSize = true;
            this.checkBox_FirstAutoSelect.Location = new System.Drawing.Point(12, 150);
            this.checkBox_FirstAutoSelect.Name = "checkBox_FirstAutoSelect";
            this.checkBox_FirstAutoSelect.TabIndex = 6;
            this.checkBox_FirstAutoSelect.Text = "検索結果の最初の商品を自動で表示する(&F)";
            // 
            // groupBox_Search
            // 
            this.groupBox_Search.Controls.Add(this.label_MaxSearchCount);
            this.groupBox_Search.Controls.Add(this.numericUpDown_MaxSearchCount);
            this.groupBox_Search.Controls.Add(this.label_MaxSearchCountUnit);
            this.groupBox_Search.Controls.Add(this.label_MaxSearchReviewCount);
            this.groupBox_Search.Controls.Add(this.numericUpDown_MaxSearchReviewCount);
            this.groupBox_Search.Controls.Add(this.label_MaxSearchReviewCountUnit);
            this.groupBox_Search.Controls.Add(this.label_MaxSearchMarketCount);
            this.groupBox_Search.Controls.Add(this.numericUpDown_MaxSearchMarketCount);
            this.groupBox_Search.Controls.Add(this.label_MaxSearchMarketCountUnit);
            this.groupBox_Search.Controls.Add(this.label_DoubleClickAction);
            this.groupBox_Search.Controls.Add(this.comboBox_DoubleClickAction);
            this.groupBox_Search.Controls.Add(this.label_DoubleClickMarketAction);
            this.groupBox_Search.Controls.Add(this.comboBox_DoubleClickMarketAction);
            this.groupBox_Search.Location = new System.Drawing.Point(12, 196);
            this.groupBox_Search.Name = "groupBox_Search";
            this.groupBox_Search.Size = new System.Drawing.Size(416, 154);
            this.groupBox_Search.TabIndex = 1;
            this.groupBox_Search.TabStop = false;
            this.groupBox_Search.Text = "検索";
            // 
            // label_MaxSearchCount
            // 
            this.label_MaxSearchCount.AutoSize = true;
            this.label_MaxSearchCount.Location = new System.Drawing.Point(12, 23);
            this.label_MaxSearchCount.Name = "label_MaxSearchCount";
            this.label_MaxSearchCount.TabIndex = 0;
            this.label_MaxSearchCount.Text = "検索の最大件数(&S)";
            // 
            // numericUpDown_MaxSearchCount
            // 
            this.numericUpDown_MaxSearchCount.Location = new System.Drawing.Point(220, 20);
            this.numericUpDown_MaxSearchCount.Maximum = new decimal(int.MaxValue);
            this.numericUpDown_MaxSearchCount.Minimum = new decimal(1);
            this.numericUpDown_MaxSearchCount.Name = "numericUpDown_MaxSearchCount";
            this.numericUpDown_MaxSearchCount.Size = new System.Drawing.Size(90, 19);
            this.numericUpDown_MaxSearchCount.TabIndex = 1;
            // 
            // label_MaxSearchCountUnit
            // 
            this.label_MaxSearchCountUnit.AutoSize = true;
            this.label_MaxSearchCountUnit.Location = new System.Drawing.Point(316, 23);
            this.label_MaxSearchCountUnit.Name = "label_MaxSearchCountUnit";
            this.label_MaxSearchCountUnit.TabIndex = 2;
            this.label_MaxSearchCountUnit.Text = "件";
            // 
            // label_MaxSearchReviewCount
            // 
            this.label_MaxSearchReviewCount.AutoSize = true;
            this.label_MaxSearchReviewCount.Location = new System.Drawing.Point(12, 49);
            this.label_MaxSearchReviewCount.Name = "label_MaxSearchReviewCount";
            this.label_MaxSearchReviewCount.TabIndex = 3;
            this.label_MaxSearchReviewCount.Text = "レビューの最大取得件数(&V)";
            // 
            // numericUpDown_MaxSearchReviewCount
            // 
            this.numericUpDown_MaxSearchReviewCount.Location = new System.Drawing.Point(220, 46);
            this.numericUpDown_MaxSearchReviewCount.Maximum = new decimal(int.MaxValue);
            this.numericUpDown_MaxSearchReviewCount.Minimum = new decimal(1);
            this.numericUpDown_MaxSearchReviewCount.Name = "numericUpDown_MaxSearchReviewCount";
            this.numericUpDown_MaxSearchReviewCount.Size = new System.Drawing.Size(90, 19);
            this.numericUpDown_MaxSearchReviewCount.TabIndex = 4;
            // 
            // label_MaxSearchReviewCountUnit
            // 
            this.label_MaxSearchReviewCountUnit.AutoSize = true;
            this.label_MaxSearchReviewCountUnit.Location = new System.Drawing.Point(316, 49);
            this.label_MaxSearchReviewCountUnit.Name = "label_MaxSearchReviewCountUnit";
            this.label_MaxSearchReviewCountUnit.TabIndex = 5;
            this.label_MaxSearchReviewCountUnit.Text = "件";
            // 
            // label_MaxSearchMarketCount
            // 
            this.label_MaxSearchMarketCount.AutoSize = true;
            this.label_MaxSearchMarketCount.Location = new System.Drawing.Point(12, 75);
            this.label_MaxSearchMarketCount.Name = "label_MaxSearchMarketCount";
            this.label_MaxSearchMarketCount.TabIndex = 6;
            this.label_MaxSearchMarketCount.Text = "マーケットの最大取得件数(&K)";
            // 
            // numericUpDown_MaxSearchMarketCount
            // 
            this.numericUpDown_MaxSearchMarketCount.Location = new System.Drawing.Point(220, 72);
            this.numericUpDown_MaxSearchMarketCount.Maximum = new decimal(int.MaxValue);
            this.numericUpDown_MaxSearchMarketCount.Minimum = new decimal(1);
            this.numericUpDown_MaxSearchMarketCount.Name = "numericUpDown_MaxSearchMarketCount";
            this.numericUpDown_MaxSearchMarketCount.Size = new System.Drawing.Size(90, 19);
            this.numericUpDown_MaxSearchMarketCount.TabIndex = 7;
            // 
            // label_MaxSearchMarketCountUnit
            // 
            this.label_MaxSearchMarketCountUnit.AutoSize = true;
            this.label_MaxSearchMarketCountUnit.Location = new System.Drawing.Point(316, 75);
            this.label_MaxSearchMarketCountUnit.Name = "label_MaxSearchMarketCountUnit";
            this.label_MaxSearchMarketCountUnit.TabIndex = 8;
            this.label_MaxSearchMarketCountUnit.Text = "件";
            // 
            // label_DoubleClickAction
            // 
            this.label_DoubleClickAction.AutoSize = true;
            this.label_DoubleClickAction.Location = new System.Drawing.Point(12, 101);
            this.label_DoubleClickAction.Name = "label_DoubleClickAction";
            this.label_DoubleClickAction.TabIndex = 9;
            this.label_DoubleClickAction.Text = "商品リストのダブルクリック(&L)";
            // 
            // comboBox_DoubleClickAction
            // 
            this.comboBox_DoubleClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DoubleClickAction.Items.AddRange(ActionNames);
            this.comboBox_DoubleClickAction.Location = new System.Drawing.Point(220, 98);
            this.comboBox_DoubleClickAction.Name = "comboBox_DoubleClickAction";
            this.comboBox_DoubleClickAction.Size = new System.Drawing.Size(150, 20);
            this.comboBox_DoubleClickAction.TabIndex = 10;
            // 
            // label_DoubleClickMarketAction
            // 
            this.label_DoubleClickMarketAction.AutoSize = true;
            this.label_DoubleClickMarketAction.Location = new System.Drawing.Point(12, 127);
            this.label_DoubleClickMarketAction.Name = "label_DoubleClickMarketAction";
            this.label_DoubleClickMarketAction.TabIndex = 11;
            this.label_DoubleClickMarketAction.Text = "マーケットのダブルクリック(&T)";
            // 
            // comboBox_DoubleClickMarketAction
            // 
            this.comboBox_DoubleClickMarketAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DoubleClickMarketAction.Items.AddRange(ActionNames);
            this.comboBox_DoubleClickMarketAction.Location = new System.Drawing.Point(220, 124);
            this.comboBox_DoubleClickMarketAction.Name = "comboBox_DoubleClickMarketAction";
            this.comboBox_DoubleClickMarketAction.Size = new System.Drawing.Size(150, 20);
            this.comboBox_DoubleClickMarketAction.TabIndex = 12;
            // 
            // groupBox_Check
            // 
            this.groupBox_Check.Controls.Add(this.checkBox_UpdateEnable);
            this.groupBox_Check.Controls.Add(this.checkBox_DefaultUpdateEnable);
            this.groupBox_Check.Controls.Add(this.label_UpdateInterval);
            this.groupBox_Check.Controls.Add(this.numericUpDown_UpdateInterval);
            this.groupBox_Check.Controls.Add(this.label_UpdateIntervalUnit);
            this.groupBox_Check.Controls.Add(this.label_CheckInterval);
            this.groupBox_Check.Controls.Add(this.numericUpDown_CheckInterval);
            this.groupBox_Check.Controls.Add(this.label_CheckIntervalUnit);
            this.groupBox_Check.Location = new System.Drawing.Point(12, 356);
            this.groupBox_Check.Name = "groupBox_Check";
            this.groupBox_Check.Size = new System.Drawing.Size(416, 120);
            this.groupBox_Check.TabIndex = 2;
            this.groupBox_Check.TabStop = false;
            this.groupBox_Check.Text = "定期新作チェック";
            // 
            // checkBox_UpdateEnable
            // 
            this.checkBox_UpdateEnable.AutoSize = true;
            this.checkBox_UpdateEnable.Location = new System.Drawing.Point(12, 18);
            this.checkBox_UpdateEnable.Name = "checkBox_UpdateEnable";
            this.checkBox_UpdateEnable.TabIndex = 0;
            this.checkBox_UpdateEnable.Text = "定期新作チェックを有効にする(&C)";
            // 
            // checkBox_DefaultUpdateEnable
            // 
            this.checkBox_DefaultUpdateEnable.AutoSize = true;
            this.checkBox_DefaultUpdateEnable.Location = new System.Drawing.Point(12, 40);
            this.checkBox_DefaultUpdateEnable.Name = "checkBox_DefaultUpdateEnable";
            this.checkBox_DefaultUpdateEnable.TabIndex = 1;
            this.checkBox_DefaultUpdateEnable.Text = "「デフォルト」のリクエストもチェックする(&E)";
            // 
            // label_UpdateInterval
            // 
            this.label_UpdateInterval.AutoSize = true;
            this.label_UpdateInterval.Location = new System.Drawing.Point(12, 67);
            this.label_UpdateInterval.Name = "label_UpdateInterval";
            this.label_UpdateInterval.TabIndex = 2;
            this.label_UpdateInterval.Text = "前回の検索からチェックまでの間隔(&I)";
            // 
            // numericUpDown_UpdateInterval
            // 
            this.numericUpDown_UpdateInterval.Location = new System.Drawing.Point(260, 64);
            this.numericUpDown_UpdateInterval.Maximum = new decimal(int.MaxValue / HourMilliseconds);
            this.numericUpDown_UpdateInterval.Minimum = new decimal(1);
            this.numericUpDown_UpdateInterval.Name = "numericUpDown_UpdateInterval";
            this.numericUpDown_UpdateInterval.Size = new System.Drawing.Size(60, 19);
            this.numericUpDown_UpdateInterval.TabIndex = 3;
            // 
            // label_UpdateIntervalUnit
            // 
            this.label_UpdateIntervalUnit.AutoSize = true;
            this.label_UpdateIntervalUnit.Location = new System.Drawing.Point(326, 67);
            this.label_UpdateIntervalUnit.Name = "label_UpdateIntervalUnit";
            this.label_UpdateIntervalUnit.TabIndex = 4;
            this.label_UpdateIntervalUnit.Text = "時間";
            // 
            // label_CheckInterval
            // 
            this.label_CheckInterval.AutoSize = true;
            this.label_CheckInterval.Location = new System.Drawing.Point(12, 93);
            this.label_CheckInterval.Name = "label_CheckInterval";
            this.label_CheckInterval.TabIndex = 5;
            this.label_CheckInterval.Text = "チェックするリクエストを調べる間隔(&N)";
            // 
            // numericUpDown_CheckInterval
            // 
            this.numericUpDown_CheckInterval.Location = new System.Drawing.Point(260, 90);
            this.numericUpDown_CheckInterval.Maximum = new decimal(int.MaxValue / SecondMilliseconds);
            this.numericUpDown_CheckInterval.Minimum = new decimal(1);
            this.numericUpDown_CheckInterval.Name = "numericUpDown_CheckInterval";
            this.numericUpDown_CheckInterval.Size = new System.Drawing.Size(60, 19);
            this.numericUpDown_CheckInterval.TabIndex = 6;
            // 
            // label_CheckIntervalUnit
            // 
            this.label_CheckIntervalUnit.AutoSize = true;
            this.label_CheckIntervalUnit.Location = new System.Drawing.Point(326, 93);
            this.label_CheckIntervalUnit.Name = "label_CheckIntervalUnit";
            this.label_CheckIntervalUnit.TabIndex = 7;
            this.label_CheckIntervalUnit.Text = "秒";
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(272, 486);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 3;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(353, 486);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = "キャンセル";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // OptionDialog
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(440, 521);
            this.Controls.Add(this.groupBox_General);
            this.Controls.Add(this.groupBox_Search);
            this.Controls.Add(this.groupBox_Check);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "オプション";
            this.groupBox_General.ResumeLayout(false);
            this.groupBox_General.PerformLayout();
            this.groupBox_Search.ResumeLayout(false);
            this.groupBox_Search.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaxSearchCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaxSearchReviewCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaxSearchMarketCount)).EndInit();
            this.groupBox_Check.ResumeLayout(false);
            this.groupBox_Check.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_UpdateInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CheckInterval)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// 時間(ミリ秒)
        /// </summary>
        private const int HourMilliseconds = 1000 * 60 * 60;

        /// <summary>
        /// 秒(ミリ秒)
        /// </summary>
        private const int SecondMilliseconds = 1000;

        /// <summary>
        /// ダブルクリック時の動作(コンボボックスの並び順)
        /// </summary>
        private static readonly DoubleClickAction[] Actions =
            new DoubleClickAction[] { DoubleClickAction.Page, DoubleClickAction.Cart, DoubleClickAction.Copy };

        private static readonly object[] ActionNames =
            new object[] { "ページを開く", "カートに入れる", "コピーする" };

        private AmazonCheckOption _option;

        public OptionDialog(AmazonCheckOption option)
        {
            _option = option;

            InitializeComponent();

            checkBox_MainForm.Checked = _option.MainForm;
            checkBox_UpdateCheck.Checked = _option.UpdateCheck;
            checkBox_AdultFilter.Checked = _option.AdultFilter;
            checkBox_DeleteInfo.Checked = _option.DeleteInfo;
            checkBox_DeleteGroupInfo.Checked = _option.DeleteGroupInfo;
            checkBox_DoubleClickGroupUpdate.Checked = _option.DoubleClickGroupUpdate;
            checkBox_FirstAutoSelect.Checked = _option.FirstAutoSelect;

            SetValue(numericUpDown_MaxSearchCount, _option.MaxSearchCount);
            SetValue(numericUpDown_MaxSearchReviewCount, _option.MaxSearchReviewCount);
            SetValue(numericUpDown_MaxSearchMarketCount, _option.MaxSearchMarketCount);
            comboBox_DoubleClickAction.SelectedIndex = Math.Max(0, Array.IndexOf(Actions, _option.DoubleClickAction));
            comboBox_DoubleClickMarketAction.SelectedIndex = Math.Max(0, Array.IndexOf(Actions, _option.DoubleClickMarketAction));

            checkBox_UpdateEnable.Checked = _option.UpdateEnable;
            checkBox_DefaultUpdateEnable.Checked = _option.DefaultUpdateEnable;
            SetValue(numericUpDown_UpdateInterval, _option.UpdateInterval / HourMilliseconds);
            SetValue(numericUpDown_CheckInterval, _option.CheckInterval / SecondMilliseconds);
        }

        /// <summary>
        /// 範囲に収めて値を表示
        /// </summary>
        private static void SetValue(NumericUpDown control, int value)
        {
            control.Value = Math.Min(control.Maximum, Math.Max(control.Minimum, value));
        }

        /// <summary>
        /// 変更された項目だけを設定に書き込む(各設定の PropertyChanged で即座に反映される)
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            _option.MainForm = checkBox_MainForm.Checked;
            _option.UpdateCheck = checkBox_UpdateCheck.Checked;
            _option.AdultFilter = checkBox_AdultFilter.Checked;
            _option.DeleteInfo = checkBox_DeleteInfo.Checked;
            _option.DeleteGroupInfo = checkBox_DeleteGroupInfo.Checked;
            _option.DoubleClickGroupUpdate = checkBox_DoubleClickGroupUpdate.Checked;
            _option.FirstAutoSelect = checkBox_FirstAutoSelect.Checked;

            _option.MaxSearchCount = (int)numericUpDown_MaxSearchCount.Value;
            _option.MaxSearchReviewCount = (int)numericUpDown_MaxSearchReviewCount.Value;
            _option.MaxSearchMarketCount = (int)numericUpDown_MaxSearchMarketCount.Value;
            _option.DoubleClickAction = Actions[comboBox_DoubleClickAction.SelectedIndex];
            _option.DoubleClickMarketAction = Actions[comboBox_DoubleClickMarketAction.SelectedIndex];

            _option.UpdateEnable = checkBox_UpdateEnable.Checked;
            _option.DefaultUpdateEnable = checkBox_DefaultUpdateEnable.Checked;
            // 時間･秒の表示を変えたときだけ書き込む(割り切れない値を丸めて上書きしない)
            if (_option.UpdateInterval / HourMilliseconds != (int)numericUpDown_UpdateInterval.Value)
            {
                _option.UpdateInterval = (int)numericUpDown_UpdateInterval.Value * HourMilliseconds;
            }
            if (_option.CheckInterval / SecondMilliseconds != (int)numericUpDown_CheckInterval.Value)
            {
                _option.CheckInterval = (int)numericUpDown_CheckInterval.Value * SecondMilliseconds;
            }
        }
    }
}
