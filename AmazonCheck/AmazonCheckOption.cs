/*
 * Holds the application's user settings, saves them as XML and runs a version check at most once a
 * day. Setting properties raise PropertyChanged through CallPropertyChangedEvent so bound controls
 * can follow them. Save and Load round-trip each public read/write property except SaveFileName
 * through XmlSerializer, and Load falls back to defaults when reading fails. SoftUpdateCheck
 * either replays the version cached from today's earlier check or downloads a version text
 * asynchronously. OpenReadCompletedEventHandler then delivers the result to the caller's callback
 * on the synchronization context captured when the check started. ShowDialog wraps the options
 * dialog in a cancellable before-event and an after-event.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Reflection;
using System.Configuration;

namespace AmazonCheck
{
    /// <summary>
    /// Values stored by DoubleClickAction and DoubleClickMarketAction, both of which default to
    /// Cart. XmlSerializer writes enum members by name, so renaming a member breaks options files
    /// that were already saved.
    /// </summary>
    public enum DoubleClickAction
    {
        Page,
        Cart,
        Copy
    }

    /// <summary>
    /// XmlSerializer needs the public parameterless constructor and public read/write properties.
    /// Properties missing from an older file keep their field-initializer defaults, and each
    /// element is named after its property, so renaming a property drops its saved value.
    /// </summary>
    public class AmazonCheckOption : INotifyPropertyChanged
    {
        public const string CurrentVersion = "0.78";

        /// <summary>
        /// Read from the application's config file, with the built-in address used when the
        /// VersionTextUrl setting is absent. SoftUpdateCheck resolves it against the application
        /// folder, so a relative value names a file beside the executable.
        /// </summary>
        public static readonly string VersionTextUrl = ConfigurationManager.AppSettings["VersionTextUrl"] ?? "http://updates.example/blog/files/Version.txt";

        /// <summary>
        /// Static, so neither path is written into the XML. Both sit in the executable's startup
        /// folder.
        /// </summary>
        public static readonly string OptionFile = Path.Combine(Application.StartupPath, "Option.xml");

        public static readonly string RequestFile = Path.Combine(Application.StartupPath, "Request.xml");

        bool _deleteInfo = false;
        /// <summary>
        /// Each setter in this group stores the value and raises PropertyChanged with the
        /// property's name as a string literal. That literal must match the property name, or bound
        /// controls will not refresh.
        /// </summary>
        public bool DeleteInfo
        {
            get {return _deleteInfo;}
            set
            {
                _deleteInfo = value;
                CallPropertyChangedEvent("DeleteInfo");
            }
        }

        bool _deleteGroupInfo = true;
        public bool DeleteGroupInfo
        {
            get { return _deleteGroupInfo; }
            set
            {
                _deleteGroupInfo = value;
                CallPropertyChangedEvent("DeleteGroupInfo");
            }
        }

        bool _adultFilter = false;
        public bool AdultFilter
        {
            get { return _adultFilter; }
            set
            {
                _adultFilter = value;
                CallPropertyChangedEvent("AdultFilter");
            }
        }

        bool _updateCheck = true;
        public bool UpdateCheck
        {
            get { return _updateCheck; }
            set
            {
                _updateCheck = value;
                CallPropertyChangedEvent("UpdateCheck");
            }
        }

        /// <summary>
        /// First line of the downloaded version text. It is kept so a second check on the same day
        /// can report it without going online.
        /// </summary>
        string _updateCheckVersion = string.Empty;
        public string UpdateCheckVersion
        {
            get { return _updateCheckVersion; }
            set
            {
                _updateCheckVersion = value;
                CallPropertyChangedEvent("UpdateCheckVersion");
            }
        }

        bool _doubleClickGroupUpdate = false;
        public bool DoubleClickGroupUpdate
        {
            get { return _doubleClickGroupUpdate; }
            set
            {
                _doubleClickGroupUpdate = value;
                CallPropertyChangedEvent("DoubleClickGroupUpdate");
            }
        }

        bool _firstAutoSelect = true;
        public bool FirstAutoSelect
        {
            get { return _firstAutoSelect; }
            set
            {
                _firstAutoSelect = value;
                CallPropertyChangedEvent("FirstAutoSelect");
            }
        }

        /// <summary>
        /// MinValue never equals DateTime.Today, so the first SoftUpdateCheck with a fresh options
        /// file goes to the network. Only the date part matters, because it is compared with Today.
        /// </summary>
        DateTime _lastUpdateCheck = DateTime.MinValue;
        public DateTime LastUpdateCheck
        {
            get { return _lastUpdateCheck; }
            set
            {
                _lastUpdateCheck = value;
                CallPropertyChangedEvent("LastUpdateCheck");
            }
        }

        int _maxSearchCount = 1000;
        public int MaxSearchCount
        {
            get { return _maxSearchCount; }
            set
            {
                _maxSearchCount = value;
                CallPropertyChangedEvent("MaxSearchCount");
            }
        }

        int _maxSearchMarketCount = 1000;
        public int MaxSearchMarketCount
        {
            get { return _maxSearchMarketCount; }
            set
            {
                _maxSearchMarketCount = value;
                CallPropertyChangedEvent("MaxSearchMarketCount");
            }
        }

        int _maxSearchReviewCount = 1000;
        public int MaxSearchReviewCount
        {
            get { return _maxSearchReviewCount; }
            set
            {
                _maxSearchReviewCount = value;
                CallPropertyChangedEvent("MaxSearchReviewCount");
            }
        }

        DoubleClickAction _doubleClickAction = DoubleClickAction.Cart;
        public DoubleClickAction DoubleClickAction
        {
            get { return _doubleClickAction; }
            set
            {
                _doubleClickAction = value;
                CallPropertyChangedEvent("DoubleClickAction");
            }
        }

        DoubleClickAction _doubleClickMarketAction = DoubleClickAction.Cart;
        public DoubleClickAction DoubleClickMarketAction
        {
            get { return _doubleClickMarketAction; }
            set
            {
                _doubleClickMarketAction = value;
                CallPropertyChangedEvent("DoubleClickMarketAction");
            }
        }

        /// <summary>
        /// One day in milliseconds: 24 × 60 × 60 × 1000 = 86,400,000, well within int range.
        /// </summary>
        int _updateInterval = (int)TimeSpan.FromDays(1).TotalMilliseconds;
        public int UpdateInterval
        {
            get { return _updateInterval; }
            set
            {
                _updateInterval = value;
                CallPropertyChangedEvent("UpdateInterval");
            }
        }

        bool _defaultUpdateEnable = true;
        public bool DefaultUpdateEnable
        {
            get { return _defaultUpdateEnable; }
            set
            {
                _defaultUpdateEnable = value;
                CallPropertyChangedEvent("DefaultUpdateEnable");
            }
        }

        bool _updateEnable = true;
        public bool UpdateEnable
        {
            get { return _updateEnable; }
            set
            {
                _updateEnable = value;
                CallPropertyChangedEvent("UpdateEnable");
            }
        }

        /// <summary>
        /// 1000 × 60 = 60,000 ms, that is one minute.
        /// </summary>
        int _checkInterval = 1000 * 60;
        public int CheckInterval
        {
            get { return _checkInterval; }
            set
            {
                _checkInterval = value;
                CallPropertyChangedEvent("CheckInterval");
            }
        }

        bool _mainForm = true;
        public bool MainForm
        {
            get { return _mainForm; }
            set
            {
                _mainForm = value;
                CallPropertyChangedEvent("MainForm");
            }
        }

        /// <summary>
        /// From here down to Ignore the setters only store the value and raise no PropertyChanged,
        /// so a binding will not notice changes to these layout and view-state values. They are
        /// still saved and loaded like the rest.
        /// </summary>
        bool _balloonTipInfo = true;
        public bool BalloonTipInfo
        {
            get { return _balloonTipInfo; }
            set
            {
                _balloonTipInfo = value;
            }
        }

        Size _size = new Size(800, 600);
        public Size Size
        {
            get { return _size; }
            set
            {
                _size = value;
            }
        }

        Point _location = new Point(100, 100);
        public Point Location
        {
            get { return _location; }
            set
            {
                _location = value;
            }
        }

        bool _maximized = false;
        public bool Maximized
        {
            get { return _maximized; }
            set
            {
                _maximized = value;
            }
        }

        bool _requestEditorHorizontal = false;
        public bool RequestEditetrHorizontal
        {
            get { return _requestEditorHorizontal; }
            set
            {
                _requestEditorHorizontal = value;
            }
        }

        bool _itemLookupView2Horizontal = true;
        public bool ItemLookupView2Horizontal
        {
            get { return _itemLookupView2Horizontal; }
            set
            {
                _itemLookupView2Horizontal = value;
            }
        }

        bool _itemLookupView2Visible = true;
        public bool ItemLookupView2Visible
        {
            get { return _itemLookupView2Visible; }
            set
            {
                _itemLookupView2Visible = value;
            }
        }

        bool _itemLookupView2Position = true;
        public bool ItemLookupView2Position
        {
            get { return _itemLookupView2Position; }
            set
            {
                _itemLookupView2Position = value;
            }
        }

        bool _itemLookupView1Visible = true;
        public bool ItemLookupView1Visible
        {
            get { return _itemLookupView1Visible; }
            set { _itemLookupView1Visible = value; }
        }

        bool _editMode = true;
        public bool EditMode
        {
            get { return _editMode; }
            set
            {
                _editMode = value;
            }
        }

        int _leftSplitterDistance = 200;
        public int LeftSplitterDistance
        {
            get { return _leftSplitterDistance; }
            set
            {
                _leftSplitterDistance = value;
            }
        }

        int _centerSplitterDistance = 200;
        public int CenterSplitterDistance
        {
            get { return _centerSplitterDistance; }
            set
            {
                try
                {
                    _centerSplitterDistance = value;
                }
                catch {}
            }
        }

        int _centerSplitterDistance2 = 200;
        public int CenterSplitterDistance2
        {
            get { return _centerSplitterDistance2; }
            set
            {
                _centerSplitterDistance2 = value;
            }
        }

        int _rightSplitterDistance = 200;
        public int RightSplitterDistance
        {
            get { return _rightSplitterDistance; }
            set
            {
                _rightSplitterDistance = value;
            }
        }

        int _requestEditorSplitterDistance = 150;
        public int RequestEditorSplitterDistance
        {
            get { return _requestEditorSplitterDistance; }
            set
            {
                _requestEditorSplitterDistance = value;
            }
        }

        int _itemLookupView1SelectIndex = 2;
        public int ItemLookupView1SelectIndex
        {
            get { return _itemLookupView1SelectIndex; }
            set
            {
                _itemLookupView1SelectIndex = value;
            }
        }

        int _itemLookupView1ReviewSplitterDistance = 100;
        public int ItemLookupView1ReviewSplitterDistance
        {
            get { return _itemLookupView1ReviewSplitterDistance; }
            set
            {
                try
                {
                    _itemLookupView1ReviewSplitterDistance = value;
                }
                catch { }
            }
        }

        int _itemLookupView1MarketSplitterDistance = 100;
        public int ItemLookupView1MarketSplitterDistance
        {
            get { return _itemLookupView1MarketSplitterDistance; }
            set
            {
                try
                {
                    _itemLookupView1MarketSplitterDistance = value;
                }
                catch { }
            }
        }

        int _itemLookupView2SelectIndex = 0;
        public int ItemLookupView2SelectIndex
        {
            get { return _itemLookupView2SelectIndex; }
            set
            {
                _itemLookupView2SelectIndex = value;
            }
        }

        int _itemLookupView2ReviewSplitterDistance = 100;
        public int ItemLookupView2ReviewSplitterDistance
        {
            get { return _itemLookupView2ReviewSplitterDistance; }
            set
            {
                try
                {
                    _itemLookupView2ReviewSplitterDistance = value;
                }
                catch { }
            }
        }

        int _itemLookupView2MarketSplitterDistance = 100;
        public int ItemLookupView2MarketSplitterDistance
        {
            get { return _itemLookupView2MarketSplitterDistance; }
            set
            {
                try
                {
                    _itemLookupView2MarketSplitterDistance = value;
                }
                catch { }
            }
        }

        int _listMode = 1;
        public int ListMode
        {
            get { return _listMode; }
            set
            {
                _listMode = value;
            }
        }

        bool _ignore = true;
        public bool Ignore
        {
            get { return _ignore; }
            set
            {
                _ignore = value;
            }
        }

        public static string ApplicationTitle
        {
            get
            {
                AssemblyTitleAttribute asmTitle = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));
                AssemblyFileVersionAttribute asmVersion = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyFileVersionAttribute));
                return string.Format("AmazonCheck Ver.{0}", asmVersion.Version);
            }
        }

        string _saveFileName = string.Empty;
        /// <summary>
        /// XmlIgnore keeps this out of the options file, so the value lives only in memory for this
        /// instance.
        /// </summary>
        [XmlIgnore]
        public string SaveFileName
        {
            get { return _saveFileName; }
            set { _saveFileName = value; }
        }

        /// <summary>
        /// Writes to a sibling temporary file first ("Option.xml" becomes "Option.xml_"), so a
        /// serialization failure leaves the existing file intact. On failure the temporary is
        /// removed and the error is rethrown as AmazonCheckException with the original message
        /// appended.
        /// </summary>
        public void Save(string path)
        {
            string tmp = path + "_";
            try
            {
                XmlSerializer x = new XmlSerializer(this.GetType());
                using (FileStream fs = new FileStream(tmp, FileMode.Create) )
                {
                    x.Serialize(fs, this);
                }
            }
            catch (Exception e)
            {
                if (File.Exists(tmp))
                {
                    File.Delete(tmp);
                }
                throw new AmazonCheckException("オプションの保存に失敗しました｡\n" + e.Message);
            }

            // Only reached after a complete write. File.Move does not overwrite, so the old file
            // has to be deleted first. Errors from this delete or move are not wrapped and reach
            // the caller unchanged.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            File.Move(tmp, path);
        }

        /// <summary>
        /// Bad files do not throw. A missing file yields defaults silently, and any other failure
        /// shows an error box and also yields defaults, so the caller gets an instance in each
        /// case.
        /// </summary>
        public static AmazonCheckOption Load(string path)
        {
            AmazonCheckOption op = null;

            try
            {
                XmlSerializer x = new XmlSerializer(new AmazonCheckOption().GetType());
                byte[] buff;
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // A file larger than int.MaxValue bytes cannot fit in one array. The exception
                    // thrown here is caught by the general handler below, so it ends in the error
                    // box and defaults rather than propagating.
                    if (fs.Length > int.MaxValue)
                    {
                        throw new AmazonCheckException("ファイルが大きすぎます｡");
                    }
                    buff = new byte[fs.Length];
                    // The whole file is read into memory and the stream closed before
                    // deserialization begins.
                    fs.Read(buff, 0, (int)fs.Length);
                }
                using (MemoryStream ms = new MemoryStream(buff))
                {
                    op = x.Deserialize(ms) as AmazonCheckOption;
                }
            }
            catch (FileNotFoundException)
            {
                // A first run has no options file yet. This is treated as normal and no message is
                // shown.
                op = new AmazonCheckOption();
            }
            catch (Exception)
            {
                // Reached for malformed XML, unreadable files and the size check above. Nothing
                // from the file is kept; the whole object is replaced with defaults.
                MessageBox.Show("設定情報が一部壊れています｡",
                    ApplicationTitle + "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                op = new AmazonCheckOption();
            }
            return op;
        }

        /// <summary>
        /// ShowingOptionDialog is raised first; a handler that sets Cancel stops the dialog from
        /// opening and also skips ShowedOptionDialog. The dialog receives this instance, and
        /// ShowedOptionDialog fires after it closes regardless of its result.
        /// </summary>
        public void ShowDialog(IWin32Window owner)
        {
            CancelEventArgs e = new CancelEventArgs();
            if (ShowingOptionDialog != null)
            {
                ShowingOptionDialog(this, e);
                if(e.Cancel)
                {
                    return;
                }
            }
            OptionDialog dialog = new OptionDialog(this);
            dialog.ShowDialog(owner);
            if (ShowedOptionDialog != null)
            {
                ShowedOptionDialog(this, new EventArgs());
            }
        }

        public event CancelEventHandler ShowingOptionDialog;

        public event EventHandler ShowedOptionDialog;

        /// <summary>
        /// Private, so not serialized. It resets with each new instance and blocks repeat checks
        /// within a run once a check has succeeded or been replayed from today's cache.
        /// </summary>
        bool _updateChecked = false;

        /// <summary>
        /// Runs when the asynchronous download ends. The user state packed by SoftUpdateCheck holds
        /// the WebClient, the callback and the captured SynchronizationContext at indexes 0, 1 and
        /// 2, and the two places must stay in step.
        /// </summary>
        void OpenReadCompletedEventHandler(object sender, OpenReadCompletedEventArgs e)
        {
            object[] state = (object[])e.UserState;
            WebClient client = (WebClient)state[0];
            SoftUpdateCheckedEventHandler softUpdateChecked = (SoftUpdateCheckedEventHandler)state[1];
            SynchronizationContext con = (SynchronizationContext)state[2];
            // Disposes the WebClient whichever branch is taken.
            using (client)
            {
                try
                {
                    // Cancellation and download errors are turned into exceptions, so both reach
                    // the single catch below and are reported through the callback as an error.
                    if (e.Cancelled)
                    {
                        throw new Exception("キャンセルしました｡");
                    }
                    if (e.Error != null)
                    {
                        throw e.Error;
                    }
                    using (StreamReader reader = new StreamReader(e.Result))
                    {
                        // Only the first line is read. If the text's first line is 0.79, the
                        // callback receives "0.79"; an empty text gives a null version.
                        string version = reader.ReadLine();
                        UpdateCheckVersion = version;
                        // Send runs the delegate synchronously on the captured context, so the
                        // callback and the updates to LastUpdateCheck and _updateChecked happen
                        // there. Those two are set only on success, so a failed check is retried
                        // on the next call.
                        con.Send(delegate
                        {
                            if (softUpdateChecked != null)
                            {
                                softUpdateChecked(this, new SoftUpdateCheckedEventArgs(version));
                            }
                            LastUpdateCheck = DateTime.Today;
                            _updateChecked = true;
                        }, null);
                    }
                }
                catch (Exception err)
                {
                    // The failure path leaves LastUpdateCheck and _updateChecked untouched, and
                    // only the error reaches the callback.
                    con.Send(delegate
                    {
                        if (softUpdateChecked != null)
                        {
                            softUpdateChecked(this, new SoftUpdateCheckedEventArgs(err));
                        }
                    }, null);
                }
            }
        }

        /// <summary>
        /// Returns without calling back when checking is switched off or a check already finished
        /// in this run. A same-day repeat reports the cached UpdateCheckVersion synchronously;
        /// otherwise the result arrives later on the SynchronizationContext current at this call.
        /// </summary>
        public void SoftUpdateCheck(SoftUpdateCheckedEventHandler softUpdateChecked)
        {
            if(!UpdateCheck)
            {
                return;
            }
            if(_updateChecked)
            {
                return;
            }
            // Compared by date only. LastUpdateCheck is stored as DateTime.Today, so a check made
            // on any earlier day differs and triggers a download.
            if (DateTime.Today == LastUpdateCheck)
            {
                _updateChecked = true;
                softUpdateChecked(this, new SoftUpdateCheckedEventArgs(UpdateCheckVersion));
                return;
            }
            try
            {
                WebClient client = new WebClient();
                client.OpenReadCompleted += new OpenReadCompletedEventHandler(OpenReadCompletedEventHandler);
                // The base is the application folder with exactly one trailing slash, so a
                // relative VersionTextUrl such as Version.txt resolves inside that folder instead
                // of replacing its last segment. An absolute URL ignores the base.
                client.OpenReadAsync(
                    new Uri(new Uri(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + "/"), VersionTextUrl), 
                    new object[] { client, softUpdateChecked, SynchronizationContext.Current});
            }
            catch (Exception err)
            {
                // Reached when building the Uri or starting the request fails synchronously, for
                // example on a malformed VersionTextUrl. The error goes straight to the callback
                // on the calling thread.
                if (softUpdateChecked != null)
                {
                    softUpdateChecked(this, new SoftUpdateCheckedEventArgs(err));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached. Handlers match on the name passed, so it
        /// should equal the property's name.
        /// </summary>
        void CallPropertyChangedEvent(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
