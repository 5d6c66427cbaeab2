/*
 * Runs the program from the notification area: a hidden form owns the tray icon, its menu, a
 * periodic timer and the main form. Load reads the item tree and the options from disk and copies
 * option values into the AmazonSearchManager singleton. It keeps them in step through
 * PropertyChanged, and wires search results, errors and new-release notices to the tray tooltip
 * and balloon. Each timer tick asks the item tree to check the new-release folder unless checking
 * is off, a search is running or the main form is open. Closing writes the options and items back,
 * and either save failure can cancel the exit.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

namespace AmazonCheck
{
    public partial class TaskForm : Form
    {
        public TaskForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load replaces this with the options read from disk, so this instance is only the value
        /// held before Load runs.
        /// </summary>
        private AmazonCheckOption _settings = new AmazonCheckOption();
        private ItemRoot _itemRoot;
        private MainForm _mainForm;
        System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        
        private void TaskForm_Load(object sender, EventArgs e)
        {
            notifyIcon1.Text = AmazonCheckOption.ApplicationTitle;
            // A null load result falls back to an empty tree, so the NewReleaseFolder subscription
            // below always has a target.
            _itemRoot = ItemBase.Load(AmazonCheckOption.RequestFile);
            if (_itemRoot == null) { _itemRoot = new ItemRoot(); }
            _settings = AmazonCheckOption.Load(AmazonCheckOption.OptionFile);

            // While the options dialog is open, IsShowDialog is true, which detaches the tray menu
            // and stops a double-click from opening the main form.
            _settings.ShowingOptionDialog += new CancelEventHandler((sender_, e_) =>
                {
                    IsShowDialog = true;
                });
            _settings.ShowedOptionDialog += new EventHandler((sender_, e_) =>
                {
                    IsShowDialog = false;
                });
            // Only these three option names are pushed on at runtime; other options, such as
            // UpdateEnable, are read where they are used, for example on each tick.
            _settings.PropertyChanged += new PropertyChangedEventHandler((sender_, e_) =>
            {
                switch (e_.PropertyName)
                {
                    case "AdultFilter":
                        AmazonSearchManager.Instance.AdultFilter = _settings.AdultFilter;
                        break;
                    case "MaxSearchCount":
                        AmazonSearchManager.Instance.MaxSearchCount = _settings.MaxSearchCount;
                        break;
                    case "CheckInterval":
                        CheckInterval = _settings.CheckInterval;
                        break;
                }
            });
            // Load runs on the UI thread, so this hands the search manager the UI thread's
            // synchronization context.
            AmazonSearchManager.Instance.SynchronizingObject = SynchronizationContext.Current;
            AmazonSearchManager.Instance.AdultFilter = _settings.AdultFilter;
            AmazonSearchManager.Instance.MaxSearchCount = _settings.MaxSearchCount;
            AmazonSearchManager.Instance.EndRequest += new EndRequestHandler(Instance_EndRequest);
            AmazonSearchManager.Instance.RequestException +=new RequestExceptionHandler(Instance_CatchException);
            _itemRoot.NewReleaseFolder.NewReleas += new NewReleasEventHandler(NewReleaseFolder_NewReleas);
            _timer.Tick += new EventHandler(TaskForm_Tick);

            // The interval is set before Start; a Windows Forms timer rejects values below 1 with
            // ArgumentOutOfRangeException.
            CheckInterval = _settings.CheckInterval;
            _timer.Start();

            // Reopens the main form if it was open when the program last closed.
            if (_settings.MainForm) { VisibleMainForm(); }
        }

        private void TaskForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Records whether the main form is open, so that the next Load reopens it, and lets
            // the open form save its own options before the options file is written.
            if (IsShowMainForm)
            {
                _settings.MainForm = true;
                _mainForm.OptionSave();
            }
            else
            {
                _settings.MainForm = false;
            }

            try
            {
                _settings.Save(AmazonCheckOption.OptionFile);
            }
            catch (Exception ex)
            {
                // Choosing Cancel sets e.Cancel and returns, so the program keeps running and none
                // of the later steps, including the item save, take place.
                if (DialogResult.OK != MessageBox.Show(ex.Message + "\nこのまま終了しますか?", "警告",
                    MessageBoxButtons.OKCancel))
                {
                    e.Cancel = true;
                    return;
                }
            }

            try
            {
                _itemRoot.Save(AmazonCheckOption.RequestFile);
            }
            catch (Exception ex)
            {
                if (DialogResult.OK != MessageBox.Show(ex.Message + "\nこのまま終了しますか?", "警告",
                    MessageBoxButtons.OKCancel))
                {
                    e.Cancel = true;
                    return;
                }
            }
            // MonoのNotifyIconはcomponentsに入らず破棄されないので、ここで破棄する(終了時のファイナライザで固まる)
            notifyIcon1.Dispose();
        }

        void TaskForm_Tick(object sender, EventArgs e)
        {
            // Skips the tick while a search is running or the main form is shown; the next tick
            // tries again.
            if (_settings.UpdateEnable &&
                !AmazonSearchManager.Instance.IsSearch
                && !IsShowMainForm)
            {
                // Integer division cuts UpdateInterval from milliseconds to whole hours: 7,200,000
                // gives 2 hours, 5,400,000 gives 1, and anything under 3,600,000 gives 0.
                TimeSpan ts = new TimeSpan(_settings.UpdateInterval / 1000 / 60 / 60, 0, 0);
                _itemRoot.AutoUpdateCheck(_itemRoot.NewReleaseFolder, ts, _settings.DefaultUpdateEnable);
            }
        }

        void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            GC.Collect();
            if (!IsShowDialog)
            {
                VisibleMainForm();
            }
        }

        private const int WM_ENDSESSION = 0x0016;
        private const int WM_QUERYENDSESSION = 0x0011;

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
            case WM_ENDSESSION:
                // A nonzero WParam means the session really ends; Close runs FormClosing, so the
                // options and items are saved while the message is being handled.
                if (m.WParam != IntPtr.Zero)
                    Close();
                break;
            }
            base.WndProc(ref m);
        }

#region コンテキストメニュー
        void contextMenuStrip_TaskTray_Opening(object sender, CancelEventArgs e)
        {
            // The check mark is not bound to UpdateEnable, so it is refreshed from the option each
            // time the menu opens.
            toolStripMenuItem_CheckEnable.Checked = _settings.UpdateEnable;
        }

        void toolStripMenuItem_Visible_Click(object sender, EventArgs e)
        {
            VisibleMainForm();
        }

        void toolStripMenuItem_Option_Click(object sender, EventArgs e)
        {
            _settings.ShowDialog(this);
        }

        void toolStripMenuItem_CheckEnable_Click(object sender, EventArgs e)
        {
            // Only flips the option; the timer keeps running, and TaskForm_Tick reads UpdateEnable
            // on each tick.
            _settings.UpdateEnable = !_settings.UpdateEnable;
        }

        void toolStripMenuItem_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }
#endregion

#region メッセージキュー&バルーンメソッド
        /// <summary>
        /// クエリ リクエストの終了
        /// </summary>
        /// <param name="e"></param>
        void Instance_EndRequest(object sender, RequestQueueEndEventArgs e)
        {
            try
            {
                // Only a non-empty string result updates the tooltip; results of any other type
                // are ignored.
                if (!string.IsNullOrEmpty(e.Return as string))
                {
                    // NotifyIcon.Text throws ArgumentException when the text is too long, so a
                    // long message leaves the previous tooltip unchanged.
                    notifyIcon1.Text = string.Format("{0}\r\n{1}",
                            AmazonCheckOption.ApplicationTitle, e.Return as string);
                }
            }
            catch (ArgumentException)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 例外処理
        /// </summary>
        /// <param name="error"></param>
        void Instance_CatchException(Exception error, object key)
        {
            try
            {
                notifyIcon1.Text = string.Format("{0}\r\n{1}",
                        AmazonCheckOption.ApplicationTitle, error.Message);
            }
            catch (ArgumentException)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 新作登場でバルーンヒント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void NewReleaseFolder_NewReleas(object sender, NewReleasEventArgs e)
        {
            if (e.NewReleasItem != null)
            {
                string text;
                // The stock line is included only when Stock is non-empty.
                if (!string.IsNullOrEmpty(e.NewReleasItem.Stock))
                {
                    text = string.Format("{0}の新作\n\r｢{1}｣\n\r({2})\n\rが見つかりました｡",
                        e.Name,
                        e.NewReleasItem.Title,
                        e.NewReleasItem.Stock);
                }
                else
                {
                    text = string.Format("{0}の新作\n\r｢{1}｣\n\rが見つかりました｡",
                        e.Name,
                        e.NewReleasItem.Title);
                }
                EnqueueBalloonTipMessage(text);
            }
        }

        /// <summary>
        /// メインフォームの表示
        /// </summary>
        void VisibleMainForm()
        {
            // A closed main form is disposed, so its reference is dropped and a new form is built;
            // a live form is restored from minimized and brought to the front.
            if (_mainForm != null)
            {
                if (_mainForm.IsDisposed)
                {
                    _mainForm = null;
                }
                else
                {
                    if (_mainForm.WindowState == FormWindowState.Minimized)
                    {
                        _mainForm.WindowState = FormWindowState.Normal;
                    }
                    _mainForm.Activate();
                }
            }
            if (_mainForm == null)
            {
                _mainForm = new MainForm(_itemRoot, _settings);
                // Shown modeless, with this form as owner.
                _mainForm.Show(this);
            }
        }

        void EnqueueBalloonTipMessage(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                // Requests a 10,000 ms display with an empty title and the information icon.
                notifyIcon1.ShowBalloonTip(10000, "", message, System.Windows.Forms.ToolTipIcon.Info);
            }
        }
#endregion

#region 外部からの制御

        /// <summary>
        /// クエリ聞きに行く間隔(ミリ秒)
        /// </summary>
        public int CheckInterval
        {
            get { return _timer.Interval; }
            set { _timer.Interval = value; }
        }

        /// <summary>
        /// クエリ聞きに行くか
        /// </summary>
        public bool CheckEnable
        {
            // CheckEnable starts and stops the timer itself, whereas UpdateEnable only makes the
            // ticks do nothing.
            get { return _timer.Enabled; }
            set { _timer.Enabled = value; }
        }

        private bool _showDialog;
        /// <summary>
        /// ダイアログを表示して待機中か取得(trueでダイアログ表示中)
        /// </summary>
        public bool IsShowDialog
        {
            get
            {
                return _showDialog;
            }

            set
            {
                // While a dialog is open, the tray menu is detached, so Exit or a second options
                // dialog can't be chosen until it closes.
                _showDialog = value;
                if (_showDialog)
                {
                    notifyIcon1.ContextMenuStrip = null;
                }
                else
                {
                    notifyIcon1.ContextMenuStrip = contextMenuStrip_TaskTray;
                }
            }
        }

        /// <summary>
        /// メインフォームを表示中か取得
        /// </summary>
        public bool IsShowMainForm
        {
            get
            {
                // A form that is in the middle of disposal counts as not shown.
                return (_mainForm != null && !_mainForm.IsDisposed && !_mainForm.Disposing);
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams ret = base.CreateParams;

                //Use WS_EX_TOOLWINDOW 
                ret.ExStyle = 0x80;

                //force wnd.size=0,0
                ret.Style = unchecked((int)0x90090000);
                ret.Width = 0;
                ret.Height = 0;

                return ret;
            }
        }
#endregion
    }
}
