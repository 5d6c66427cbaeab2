/*
 * Shows one image that the user can move, rotate and zoom with the mouse, with a toolbar for open,
 * save, copy, print, layout mode and stepping through a list of paths. Loading and load state
 * belong to an ImageViewItem: its events are forwarded, and its state is copied into _state, which
 * Draw uses to pick the error image, the loading image or the transformed main image. Draw serves
 * on-screen painting, printing and CreateImage alike, so "View" output for save, copy and print
 * matches the screen. Scale, angle and position change through properties that invalidate, and
 * BeginInit/EndInit hold back drawing while several change together. Animated frame callbacks from
 * ImageAnimator are posted back through the SynchronizationContext captured in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace PictureViewer
{
    /// <summary>
    /// 画像ビューワ
    /// </summary>
    public partial class PictureViewer : UserControl, ISupportInitialize
    {
        /// <summary>
        /// 画像の位置の設定
        /// </summary>
        public enum EnumLocationMode
        {
            /// <summary>標準</summary>
            Free,
            /// <summary>Ｆｒｏｍの大きさにフィット</summary>
            ScaleFit,
            /// <summary>画像の大きさをFormの大きさにフィット</summary>
            Fit
        }

        /// <summary>
        /// 保存形式
        /// </summary>
        public enum EnumSaveFormat
        {
            /// <summary>画像そのまま</summary>
            Image,
            /// <summary>今の画面</summary>
            View
        }

        /// <summary>
        /// マウスでの操作方法の設定
        /// </summary>
        public enum EnumViewerMode
        {
            /// <summary>移動</summary>
            Move,
            /// <summary>回転</summary>
            Rotate
        }

        # region 変数

        // 初期化中
        private bool init = false;

        /// <summary>
        /// Holds the current path and image; Image, Url and NeedDisposeImage pass straight through
        /// to it, and its events are wired up in the constructor.
        /// </summary>
        private ImageViewItem _imageViewItem = new ImageViewItem();

        // 保存のデフォルトファイル名
        private string _saveFileName = "";
        // 描画関連
        // 拡大率
        private double _imageScale = 1.0;

        /// <summary>
        /// 画面上の画像の座標
        /// </summary>
        private PointF _imagePosition = new PointF(0, 0);

        /// <summary>
        /// 回転
        /// </summary>
        private double _imageAngle = 0;

        // SynchronizationContext
        private System.Threading.SynchronizationContext _synchronizationContext;

        // ツールバーを表示するかしないか
        private bool _isToolBar = true;

        // マウスの移動の計算用
        private Point _preMousePosition = new Point(0, 0);

        // 画像のロード用のImage
        private Image _loadingImage = null;

        // エラー用のImage
        private Image _errorImage = null;

        // スムージングの有効
        private bool _smoothing = false;

        // ErrorImageでDisposeが必要なものか
        private bool _needDisposeErrorImage = false;
        // LoadingImageでDisposeが必要なものか
        private bool _needDisposeLoadingImage = false;

        /// <summary>
        /// 画像の位置の設定
        /// </summary>
        private EnumLocationMode _locationMode;
        /// <summary> 前画像のサイズ </summary>
        private Size _preSize;

        /// <summary>
        /// ロードが完了して表示するか
        /// </summary>
        private bool _waitOnLoad;

        /// <summary>
        /// 状態
        /// </summary>
        private ImageViewItemState _state;

        /// <summary>
        /// リスト
        /// </summary>
        private List<string> _urlList = new List<string>();
        
        /// <summary>
        /// ロード番号
        /// </summary>
        private int _loadIndex = -1;

        #endregion

        #region プロパティ

        /// <summary>
        /// 状態
        /// </summary>
        [DefaultValue(ImageViewItemState.Normal)]
        [Browsable(true)]
        public ImageViewItemState State
        {
            get { return _state; }
            // Set from ImageViewItem_StateChanged; repainting is needed because Draw branches on
            // _state to choose what to show.
            set
            {
                _state = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 読み込みイメージ
        /// </summary>
        [Browsable(true)]
        public Image Image
        {
            // Animation of the main image is not started or stopped here; that happens only in the
            // handlers for the item's ImageChanging and ImageChanged events.
            get { return _imageViewItem.Image; }
            set { _imageViewItem.Image = value; }
        }

        /// <summary>
        /// エラー時のイメージ
        /// </summary>
        [Browsable(true)]
        public Image ErrorImage
        {
            get { return _errorImage; }
            set
            {
                // The equality check keeps a reassignment of the same image from stopping its
                // animation and possibly disposing it.
                if (_errorImage != value)
                {
                    // Animation stops before any dispose, so ImageAnimator no longer holds the old
                    // image with this handler.
                    SetAnimate(_errorImage, ErrorImage_FrameChanged, false);
                    // The flag is read when an image is replaced, so it has to describe ownership
                    // of the image being dropped; the Disposed handler assigns null, which
                    // disposes the last one the same way.
                    if (_errorImage != null && _needDisposeErrorImage)
                        _errorImage.Dispose();
                    _errorImage = value;
                    SetAnimate(_errorImage, ErrorImage_FrameChanged, true);
                    // Repaint only when the error image is what Draw currently shows.
                    if (_state == ImageViewItemState.Error)
                        Invalidate();
                }
            }
        }

        /// <summary>
        /// ロード中イメージ
        /// </summary>
        [Browsable(true)]
        public Image LoadingImage
        {
            get { return _loadingImage; }
            set
            {
                // Same order as ErrorImage: stop animating the old image, dispose it only if
                // flagged, store the new one, then start animating it.
                if (_loadingImage != value)
                {
                    SetAnimate(_loadingImage, LoadingImage_FrameChanged, false);
                    if (_loadingImage != null && _needDisposeLoadingImage)
                        _loadingImage.Dispose();
                    _loadingImage = value;
                    SetAnimate(_loadingImage, LoadingImage_FrameChanged, true);
                    // Repaint only when the loading image is what Draw currently shows.
                    if (_state == ImageViewItemState.Loading)
                        Invalidate();
                }
            }
        }

        /// <summary>
        /// スムージング
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        public bool Smoothing
        {
            get { return _smoothing; }
            set
            {
                _smoothing = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 画像拡大率
        /// </summary>
        [Browsable(true)]
        [DefaultValue(1.0)]
        public double ImageScale
        {
            get { return _imageScale; }
            // Stored without a range check; Draw passes it as both the X and Y factor of
            // Matrix.Scale, so 2.0 doubles the drawn width and height.
            set
            {
                _imageScale = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 回転角度
        /// </summary>
        [Browsable(true)]
        [DefaultValue(0)]
        public double ImageAngle
        {
            // Held in radians; Draw converts with *180/PI before Matrix.Rotate, so a value of PI/2
            // draws a quarter turn.
            get { return _imageAngle; }
            set
            {
                _imageAngle = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 表示位置
        /// </summary>
        [Browsable(true)]
        public PointF ImagePosition
        {
            // Where the top-left of the unscaled, unrotated image sits in control pixels; in Fit
            // mode Draw overwrites it on every paint.
            get { return _imagePosition; }
            set { _imagePosition = value; Invalidate(); }
        }
        /// <summary>
        /// ツールバー表示
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        public bool IsToolBar
        {
            get { return _isToolBar; }
            set
            {
                _isToolBar = value;
                // Turning the flag off hides the strip at once; turning it on does not show it,
                // and the strip appears on the next MouseHover.
                if (!_isToolBar)
                    toolStrip1.Visible = false;
            }
        }

        /// <summary>
        /// 保存ボタンの有効
        /// </summary>
        [Browsable(true)]
        public bool IsSave
        {
            // These Is* properties read and write the Enabled flag of toolbar items directly and
            // keep no state of their own.
            get { return toolStripButton_Save.Enabled; }
            set { toolStripButton_Save.Enabled = value; }
        }

        /// <summary>
        /// 開くボタンの有効
        /// </summary>
        [Browsable(true)]
        public bool IsOpen
        {
            get { return toolStripButton_Open.Enabled; }
            set { toolStripButton_Open.Enabled = value; }
        }
        /// <summary>
        /// コピーの有効
        /// </summary>
        [Browsable(true)]
        public bool IsCopy
        {
            get { return toolStripDropDownButton_Copy.Enabled; }
            set { toolStripDropDownButton_Copy.Enabled = value; }
        }
        /// <summary>
        /// 印刷ボタンの有効
        /// </summary>
        [Browsable(true)]
        public bool IsPrint
        {
            get { return toolStripButton_Print.Enabled; }
            set { toolStripButton_Print.Enabled = value; }
        }

        /// <summary>
        /// 保存形式ボタンの有効
        /// </summary>
        [Browsable(true)]
        public bool IsSaveFormat
        {
            get { return toolStripButton_SaveFormat.Enabled; }
            set { toolStripButton_SaveFormat.Enabled = value; }
        }
        /// <summary>
        /// ロケーションボタンの有効
        /// </summary>
        [Browsable(true)]
        public bool IsLocation
        {
            get { return ToolStripDropDownButton_Location.Enabled; }
            set { ToolStripDropDownButton_Location.Enabled = value; }
        }
        
        /// <summary>
        /// 保存形式
        /// </summary>
        [Browsable(true)]
        public EnumSaveFormat SaveFormat
        {
            get
            {
                // Backed by the toggle's Checked state: unchecked means the loaded bitmap as is,
                // checked means the rendered control area; CreateImage reads this to decide.
                if (!toolStripButton_SaveFormat.Checked)
                    return EnumSaveFormat.Image;
                else
                    return EnumSaveFormat.View;
            }
            set { toolStripButton_SaveFormat.Checked = ((value == EnumSaveFormat.Image) ? false : true); }
        }

        /// <summary>
        /// マウスの操作形式
        /// </summary>
        [Browsable(true)]
        public EnumViewerMode ViewerMode
        {
            get
            {
                // Any state with the Move button unchecked reads as Rotate.
                if (toolStripButton_Move.Checked)
                    return EnumViewerMode.Move;
                else
                    return EnumViewerMode.Rotate;
            }
            set
            {
                switch (value)
                {
                    case EnumViewerMode.Rotate:
                        toolStripButton_Move.Checked = false;
                        toolStripButton_Rotate.Checked = true;
                        break;
                    case EnumViewerMode.Move:
                    // Unknown values fall back to Move, keeping exactly one of the two buttons
                    // checked.
                    default:
                        toolStripButton_Move.Checked = true;
                        toolStripButton_Rotate.Checked = false;
                        break;
                }
            }
        }

        /// <summary>
        /// ロケーションの編集方法
        /// </summary>
        [Browsable(true)]
        public EnumLocationMode LocationMode
        {
            get { return _locationMode; }
            set
            {
                _locationMode = value;
                // All three items are cleared first, so exactly one stays checked for each known
                // mode.
                toolStripMenuItem_Free.Checked = false;
                toolStripMenuItem_ScaleFit.Checked = false;
                toolStripMenuItem_Fit.Checked = false;
                switch (value)
                {
                    case EnumLocationMode.Free:
                        toolStripMenuItem_Free.Checked = true;
                        break;
                    case EnumLocationMode.ScaleFit:
                        toolStripMenuItem_ScaleFit.Checked = true;
                        break;
                    case EnumLocationMode.Fit:
                        toolStripMenuItem_Fit.Checked = true;
                        break;
                }
                // Repaint because Draw applies the Fit layout during painting.
                this.Invalidate();
            }
        }

        /// <summary>
        /// ロードが完了して表示するか
        /// </summary>
        [Browsable(true)]
        public bool WaitOnLoad
        {
            // Read only when Url is assigned, where it is handed to the item's CreateImage;
            // LoadAsync passes false whatever this holds.
            get { return _waitOnLoad; }
            set { _waitOnLoad = value; }
        }

        /// <summary>
        /// Imageのメモリ上からの破棄
        /// </summary>
        [Browsable(false)]
        public bool NeedDisposeImage
        {
            get { return this._imageViewItem.NeedDisposeImage; }
            set { this._imageViewItem.NeedDisposeImage = value; }
        }

        /// <summary>
        /// エラー時のイメージのメモリ上からの破棄
        /// </summary>
        [Browsable(false)]
        public bool NeedDisposeErrorImage
        {
            get { return _needDisposeErrorImage; }
            set { _needDisposeErrorImage = value; }
        }

        /// <summary>
        /// ロード中のイメージのメモリ上からの破棄
        /// </summary>
        [Browsable(false)]
        public bool NeedDisposeLoadingImage
        {
            get { return _needDisposeLoadingImage; }
            set { _needDisposeLoadingImage = value; }
        }

        /// <summary>
        /// リスト
        /// </summary>
        [Browsable(false)]
        public IEnumerable<string> UrlList
        {
            // Returns the backing list itself; changes should go through the Add/Insert/Clear
            // methods so LoadIndex and UrlListChanged stay in step.
            get { return this._urlList; }
        }
        /// <summary>
        /// パス
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public string Url
        {
            get { return _imageViewItem.Path; }
            set
            {
                // Setting the path immediately asks the item to create the image; CancelAsync and
                // LoadIndex both assign null through here.
                _imageViewItem.Path = value;
                _imageViewItem.CreateImage(WaitOnLoad);
            }
        }

        /// <summary>
        /// インデックス
        /// </summary>
        [Browsable(false)]
        [DefaultValue(-1)]
        public int LoadIndex
        {
            get { return this._loadIndex; }
            set
            {
                // Indexes wrap: with 3 paths, 3 becomes 0 and -1 becomes 2, so the Front and Back
                // buttons cycle through the list.
                if (value >= _urlList.Count)
                    value = 0;
                if (value < 0)
                    value = _urlList.Count - 1;
                // When the index does not change, nothing reloads and no LoadIndexChanged is
                // raised.
                if (_loadIndex != value)
                {
                    _loadIndex = value;
                    // -1 means no current entry and clears Url.
                    if (_loadIndex >= 0)
                        Url = _urlList[_loadIndex];
                    else
                        Url = null;
                    // The constructor registers PictureViewer_UrlListChanged on this event first,
                    // so the index label is refreshed before outside handlers run.
                    if (_loadIndexChangedEvent != null)
                        _loadIndexChangedEvent(this,new EventArgs());
                }
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PictureViewer()
        {
            // With these three styles every paint happens in WM_PAINT into an off-screen buffer,
            // which keeps the repeated invalidation during drag and rotate from flickering.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            
            // Creates the toolbar items, which the lines below already use through
            // toolStripButton_Move and the LocationMode setter.
            InitializeComponent();
            // マウスイベント登録
            this.MouseWheel += new MouseEventHandler(PictureViewer_MouseWheel);
            
            // Disposeイベント登録
            this.Disposed += new EventHandler(PictureViewer_Disposed);
            
            // 初期値設定
            toolStripButton_Move.Checked = true;
            // Set through the property so the Free menu item is checked to match.
            LocationMode = PictureViewer.EnumLocationMode.Free;

            // イメージ取り込みイベント登録
            this._imageViewItem.LoadProgressChanged += this.ImageViewItem_LoadProgressChanged;
            // Each of the item's events is forwarded or mirrored by the handlers in the last
            // region.
            this._imageViewItem.LoadCompleted += this.ImageViewItem_LoadCompleted;
            this._imageViewItem.StateChanged += this.ImageViewItem_StateChanged;
            this._imageViewItem.ImageChanged += this.ImageViewItem_ImageChanged;
            this._imageViewItem.ImageChanging += this.ImageViewItem_ImageChanging;


            // イベント初期化
            _loadIndexChangedEvent += new EventHandler(PictureViewer_UrlListChanged);
            // Both internal events get the same handler that refreshes the navigation buttons and
            // the index label.
            _urlListChangedEvent += new EventHandler(PictureViewer_UrlListChanged);
            // Captures the creating thread's context; BeginInvokeCall posts animation updates to
            // it.
            this._synchronizationContext = System.Threading.SynchronizationContext.Current;
        }

        #endregion

        #region 基本イベント

        /// <summary>
        /// Assigning null goes through the setters, so animations stop and images are disposed
        /// according to their NeedDispose flags.
        /// </summary>
        private void PictureViewer_Disposed(object sender, EventArgs e)
        {
            this.Image = null;
            this.ErrorImage = null;
            this.LoadingImage = null;
        }

        void ISupportInitialize.BeginInit()
        {
            // While set, Draw returns at once and Resize skips its ScaleFit work. The flag is a
            // plain bool, not a counter, so one EndInit clears it even after two BeginInit calls.
            init = true;
        }

        void ISupportInitialize.EndInit()
        {
            // One repaint shows all the changes made since BeginInit.
            init = false;
            Invalidate();
        }

        #endregion

        #region 基本イベント(UI)

        private void PictureViewer_Paint(object sender, PaintEventArgs e)
        {
            // Draw uses only the width and height of the rectangle, so the Bounds location has no
            // effect.
            Draw(e.Graphics, this.Bounds);
        }

        private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // The image keeps its on-screen position and scale on the page; only Fit mode lays it
            // out to the page bounds.
            Draw(e.Graphics, e.PageBounds);
            e.HasMorePages = false;
        }

        private void PictureViewer_Resize(object sender, EventArgs e)
        {
            // In ScaleFit mode the image follows the control size, except while initializing.
            if (this._locationMode == EnumLocationMode.ScaleFit && !init)
            {
                // イメージの大きさを保持
                Size oldSize = _preSize;
                // The previous size is kept so the next resize can compare against it.
                _preSize = this.Size;
                ISupportInitialize thisIsi = this;
                // 初期化
                thisIsi.BeginInit();
                PointF newP = ImagePosition;
                // Shifting by half the size change keeps the image where it was relative to the
                // centre: widening from 400 to 600 moves X by 100.
                newP.X += ((float)this.Width - (float)oldSize.Width) / 2f;
                newP.Y += ((float)this.Height - (float)oldSize.Height) / 2f;
                ImagePosition = newP;
                // 大きさをフォームにあわせる
                double scaleW = ((double)this.Width / (double)oldSize.Width);
                double scaleH = ((double)this.Height / (double)oldSize.Height);
                if (Width < Height) ImageScale *= scaleW;
                if (Width > Height) ImageScale *= scaleH;

                // 初期化終了
                thisIsi.EndInit();
            }
            else
            {
                // Other modes only record the size and repaint; Fit recomputes its layout inside
                // Draw.
                _preSize = this.Size;
                Invalidate();
            }
        }

        private void PictureViewer_MouseDown(object sender, MouseEventArgs e)
        {
            // Taking focus lets this control receive the mouse wheel events used for zoom.
            this.Focus();
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                _preMousePosition = System.Windows.Forms.Cursor.Position;
        }

        private void PictureViewer_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // The delta since the last mouse event, in screen pixels.
                int tempX = System.Windows.Forms.Cursor.Position.X - _preMousePosition.X;
                int tempY = System.Windows.Forms.Cursor.Position.Y - _preMousePosition.Y;
                switch (ViewerMode)
                {
                    case EnumViewerMode.Move:
                        ImagePosition = new PointF(ImagePosition.X + tempX, ImagePosition.Y + tempY);
                        break;
                    case EnumViewerMode.Rotate:
                        // Only vertical movement rotates: each pixel adds PI/180 radians, so
                        // dragging down 90 pixels turns the image 90 degrees.
                        ImageAngle += ((double)tempY / 180.0f * Math.PI);
                        break;
                }
            }
            // Updated even when no button is pressed, so the next drag starts from the current
            // cursor position.
            _preMousePosition = System.Windows.Forms.Cursor.Position;
        }


        /// <summary>
        /// 拡大縮小
        /// </summary>
        protected void PictureViewer_MouseWheel(object sender, MouseEventArgs e)
        {
            // Each wheel event changes the scale by 0.05 whatever the size of Delta; shrinking
            // only applies while the scale is above 0.05.
            if (e.Delta > 0) ImageScale += 0.05;
            else if (e.Delta < 0 && ImageScale > 0.05) ImageScale -= 0.05f;
        }
        #endregion

        #region ツールバーのイベント
        private void PictureViewer_MouseHover(object sender, EventArgs e)
        {
            // Shows the strip only while the toolbar is enabled.
            if (IsToolBar)
                toolStrip1.Visible = true;
        }

        private void PictureViewer_MouseLeave(object sender, EventArgs e)
        {
            // Moving onto the toolbar, a child control, also raises MouseLeave, so the strip stays
            // visible when the cursor is over it.
            Control c = this.GetChildAtPoint(PointToClient(System.Windows.Forms.Cursor.Position));
            if (c != toolStrip1) toolStrip1.Visible = false;
        }

        private void toolStrip1_MouseLeave(object sender, EventArgs e)
        {
            Control c = this.GetChildAtPoint(this.PointToClient(System.Windows.Forms.Cursor.Position));
            if (c != this) toolStrip1.Visible = false;
        }
        #endregion

        #region ボタンイベント

        private void toolStripButton_Save_Click(object sender, EventArgs e)
        {
            try
            {
                // Thrown so the catch below shows the message box.
                if (this.Image == null) throw new Exception("保存できるものがありません｡");
                // 保存ダイアログの初期化
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();

                // デフォルトファイルの設定
                if (_saveFileName.Length > 0) saveFileDialog.FileName = this._saveFileName;

                // イメージコーデック作成
                System.Drawing.Imaging.ImageCodecInfo[] ici = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();

                // フィルターを作成
                string filter = string.Empty;
                // Position of the JPEG encoder in ici, used as the dialog's default filter.
                int jpegPos = -1;
                int pos = 0;
                foreach (System.Drawing.Imaging.ImageCodecInfo i in ici)
                {
                    // Each encoder adds a "description|extensions" pair, joined with |, in the
                    // same order as ici.
                    if (filter.Length != 0) filter += "|";
                    // フィルター
                    filter += string.Format("{0}ファイル|{1}", i.FormatDescription, i.FilenameExtension);
                    // Jpegは初期値
                    if (i.FormatDescription == "JPEG") jpegPos = pos;
                    // １進める
                    ++pos;
                }
                saveFileDialog.Filter = filter;

                // With no encoders the method returns before the dialog is shown.
                if (ici.Length < 1) return;

                // Jpegが見つかった場合初期フィルターに設定
                if (jpegPos >= 0)
                    // FilterIndexは１から始まるので注意
                    saveFileDialog.FilterIndex = jpegPos + 1;

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // 保存しているフィルターのインデックスを表示

                    // ダイアログに表示したファイルのIDを取得
                    System.Console.WriteLine(saveFileDialog.FilterIndex);
                    // Filters follow the order of ici, so FilterIndex 2 picks ici[1]; its FormatID
                    // becomes the save format.
                    Guid fileId = ici[saveFileDialog.FilterIndex - 1].FormatID;
                    System.Drawing.Imaging.ImageFormat inf = new System.Drawing.Imaging.ImageFormat(fileId);
                    // Remembered as the default name for later Save and Open dialogs.
                    _saveFileName = saveFileDialog.FileName;
                    // The control size is used only in View format; in Image format CreateImage
                    // copies the loaded image at its own size.
                    this.SaveImage(_saveFileName, this.Width, this.Height, inf);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including having nothing to save, is shown as a message box.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 開くボタン
        /// </summary>
        private void toolStripButton_Open_Click(object sender, EventArgs e)
        {
            // 表示ダイアログの初期化
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();

            // デフォルトファイルの設定
            if (_saveFileName.Length > 0) openFileDialog.FileName = _saveFileName;
            else openFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);

            // ImageDecodeを取得
            System.Drawing.Imaging.ImageCodecInfo[] ici = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();

            // フィルターを作成
            string formatFilters = "";
            // すべてのファイル
            openFileDialog.Filter = "読み込み可能ファイル|";
            // The first filter entry collects every decoder's extensions separated by ';', and
            // each decoder then adds its own entry.
            foreach (System.Drawing.Imaging.ImageCodecInfo i in ici)
            {
                openFileDialog.Filter += i.FilenameExtension+";";
                formatFilters += string.Format("|{0}ファイル|{1}", i.FormatDescription, i.FilenameExtension);
            }
            openFileDialog.Filter += formatFilters;

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The name is remembered even if loading the file fails.
                _saveFileName = openFileDialog.FileName;

                try
                {
                    // The bitmap is set as Image directly and does not go through Url or the path
                    // list.
                    this.Image = new Bitmap(openFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                    // Returning here skips the repaint.
                    return;
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// 印刷ボタン
        /// </summary>        
        private void toolStripButton_Print_Click(object sender, EventArgs e)
        {
           System.Windows.Forms.PrintDialog printDialog = new System.Windows.Forms.PrintDialog();
           // A new PrintDocument each time; the PrintPage handler is attached only after OK, so
           // cancelling prints nothing.
           printDialog.Document = new System.Drawing.Printing.PrintDocument();

           if (printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
           {
               printDialog.Document.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printDocument_PrintPage);
               // Print raises PrintPage, which draws the current view through Draw.
               printDialog.Document.Print();
           }
        }

        /// <summary>
        /// コピーボタン
        /// </summary>        
        private void toolStripButton_Copy_Click(object sender, EventArgs e)
        {
            // Follows SaveFormat: either the rendered view at the control size or a copy of the
            // loaded image.
            Image i = CreateImage(this.Width, this.Height);

            if (i != null)
            {
                // The second argument keeps the data on the clipboard after the application exits;
                // the local bitmap is disposed right after.
                System.Windows.Forms.Clipboard.SetDataObject(i, true);
                i.Dispose();
            }
        }

        /// <summary>
        /// URLのコピー
        /// </summary>
        private void toolStripMenuItem_CopyUrl_Click(object sender, EventArgs e)
        {
            // Copies only a non-empty path.
            if (this.Url != null && this.Url.Length > 0)
                System.Windows.Forms.Clipboard.SetDataObject(this.Url, true);
        }

        /// <summary>
        /// 保存形態変更ボタン
        /// </summary>        
        private void toolStripButton_SaveFormat_Click(object sender, EventArgs e)
        {
            // Flipping Checked is all SaveFormat needs, because it reads that state.
            toolStripButton_SaveFormat.Checked = !toolStripButton_SaveFormat.Checked;
        }

        /// <summary>
        /// 移動ボタン
        /// </summary>
        private void toolStripButton_Move_Click(object sender, EventArgs e)
        {
            // Going through ViewerMode keeps the Move and Rotate buttons mutually exclusive.
            ViewerMode = EnumViewerMode.Move;
        }

        /// <summary>
        /// 回転ボタン
        /// </summary>
        private void toolStripButton_Rotate_Click(object sender, EventArgs e)
        {
            ViewerMode = EnumViewerMode.Rotate;
        }

        /// <summary>
        /// 標準メニュー
        /// </summary>
        private void toolStripMenuItem_Free_Click(object sender, EventArgs e)
        {
            // The three menu handlers go through LocationMode, which updates the checks and
            // repaints.
            LocationMode = EnumLocationMode.Free;
        }

        /// <summary>
        /// 枠の大きさに合わせる
        /// </summary>
        private void toolStripMenuItem_ScaleFit_Click(object sender, EventArgs e)
        {
            LocationMode = EnumLocationMode.ScaleFit;
        }

        /// <summary>
        /// 全て表示メニュー
        /// </summary>
        private void toolStripMenuItem_Fit_Click(object sender, EventArgs e)
        {
            LocationMode = EnumLocationMode.Fit;
        }

        /// <summary>
        /// 初期化メニュー
        /// </summary>
        private void toolStripMenuItem_Init_Click(object sender, EventArgs e)
        {
            // Resets angle, scale and position with a single repaint.
            ImageLocationInitialize();
        }

        /// <summary>
        /// 次の画像へ
        /// </summary>
        private void toolStripButton_Front_Click(object sender, EventArgs e)
        {
            // LoadIndex wraps, so moving forward from the last path goes to the first.
            LoadIndex += 1;
        }

        /// <summary>
        /// 前の画像へ
        /// </summary>
        private void toolStripButton_Back_Click(object sender, EventArgs e)
        {
            LoadIndex -= 1;
        }
        #endregion

        #region メソッド

        private void Draw(Graphics g, Rectangle rect)
        {
            // Nothing is drawn while BeginInit is in effect.
            if (init) return;
            switch (_state)
            {
                case ImageViewItemState.Error:
                    if (ErrorImage != null)
                    {
                        // Drawn centred at its own size: in a 400x300 area a 32x32 image goes to
                        // (184,134).
                        g.DrawImage(ErrorImage, new Rectangle(rect.Width / 2 - ErrorImage.Width / 2, rect.Height / 2 - ErrorImage.Height / 2, ErrorImage.Width, ErrorImage.Height));
                    }
                    break;
                case ImageViewItemState.Loading:
                    if (LoadingImage != null)
                    {
                        g.DrawImage(LoadingImage, new Rectangle(rect.Width / 2 - LoadingImage.Width / 2, rect.Height / 2 - LoadingImage.Height / 2, LoadingImage.Width, LoadingImage.Height));
                    }
                    break;
                default:
                    // In a normal state with no image, nothing is drawn.
                    if (Image == null) return;
                    g.SmoothingMode = Smoothing ? System.Drawing.Drawing2D.SmoothingMode.AntiAlias : System.Drawing.Drawing2D.SmoothingMode.Default;
                    System.Drawing.Drawing2D.Matrix mtrx = new System.Drawing.Drawing2D.Matrix();
                    // The calls prepend, so points are taken in reverse: shifted by minus half the
                    // image, scaled, rotated, moved by ImagePosition, then shifted back by half.
                    // Scaling and rotation therefore happen about the image centre. Example: a
                    // 200x100 image at (50,20) with scale 2 has its centre at (150,70) and covers
                    // (-50,-30) to (350,170).
                    mtrx.Translate((float)Image.Width / 2, (float)Image.Height / 2);

                    // 全て表示の時
                    if (this._locationMode == EnumLocationMode.Fit)
                    {
                        // Fit centres the image and uses the smaller ratio so the whole image
                        // shows: 800x400 in 400x300 gives scale 0.5 and a position of (-200,-50),
                        // drawing it 400x200 from (0,50).
                        Point p = new Point(rect.Width / 2 - Image.Width / 2, rect.Height / 2 - Image.Height / 2);
                        double scaleW = ((double)rect.Width / (double)Image.Width);
                        double scaleH = ((double)rect.Height / (double)Image.Height);
                        // Fields are written instead of properties, so no Invalidate is raised
                        // from inside painting; this also overrides any user move or rotation on
                        // every paint.
                        this._imagePosition = p;
                        this._imageScale = (scaleW < scaleH) ? scaleW : scaleH;
                        this._imageAngle = 0;
                    }

                    // 移動
                    mtrx.Translate(ImagePosition.X, ImagePosition.Y);
                    // 回転
                    mtrx.Rotate((float)(ImageAngle * 180 / Math.PI));
                    // 拡大縮小
                    mtrx.Scale((float)ImageScale, (float)ImageScale);

                    mtrx.Translate(-(float)Image.Width / 2, -(float)Image.Height / 2);
                    // The transform is reset after drawing so later drawing on the same Graphics
                    // is not affected.
                    g.Transform = mtrx;
                    g.DrawImage(Image, new Rectangle(0, 0, Image.Width, Image.Height));
                    g.ResetTransform();
                    mtrx.Dispose();
                    // Smoothing is set back to default for the same reason.
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                    break;
            }
        }

        /// <summary>
        /// 保存可能なImage
        /// </summary>
        public Image CreateImage(int inWidth, int inHeight)
        {
            try
            {
                // View renders the visible layout into a new bitmap of the requested size;
                // otherwise a copy of the loaded image at its own size is returned and the size
                // arguments are ignored.
                if (SaveFormat == EnumSaveFormat.View)
                {
                    // 初期化
                    System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(inWidth, inHeight);
                    // 　Graphicsオブジェクト取得
                    Rectangle rect = new Rectangle(0, 0, inWidth, inHeight);
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                    {
                        //白で塗りつぶし
                        g.FillRectangle(Brushes.White, rect);
                        // While initializing, Draw returns at once and the result is plain white.
                        Draw(g, rect);
                        // The Graphics is disposed on return, the bitmap is not; the caller owns
                        // it, and the Copy button and SaveImage both dispose it.
                        return bmp;
                    }
                }
                else
                    return new Bitmap(this.Image);
            }
            catch (Exception ex)
            {
                // Any failure, such as having no image to copy, is shown as a message and null is
                // returned.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// ファイルに保存
        /// </summary>
        public void SaveImage(string inPath, int inWidth, int inHeight, System.Drawing.Imaging.ImageFormat inImageFormat)
        {
            // The using block disposes the bitmap even if Save throws, and those exceptions reach
            // the caller.
            using (Image bmp = CreateImage(inWidth, inHeight))
            {
                if (bmp != null) bmp.Save(inPath, inImageFormat);
            }
        }
        
        /// <summary>
        /// 読み込みイメージの画面設定を初期化
        /// </summary>
        public void ImageFromFormSize()
        {
            // Resets, centres and then fits: 800x400 in a 400x300 control gives scale 0.5. The
            // scale goes into the field, and the paint already queued by the property writes picks
            // it up.
            if (this.Image != null)
            {
                ImageLocationInitialize();
                SetImagePositionCenter();
                double scaleW = ((double)this.Width / (double)Image.Width);
                double scaleH = ((double)this.Height / (double)Image.Height);
                this._imageScale = (scaleW < scaleH) ? scaleW : scaleH;
            }
        }

        /// <summary>
        /// Imageの画面の位置をPictureBoxのセンターへ
        /// </summary>
        public void SetImagePositionCenter()
        {
            if (this.Image != null)
            {
                // Centres the unscaled image; since scaling happens about the image centre, it
                // stays centred at any scale.
                ImagePosition = new Point(this.Width / 2 - Image.Width / 2, this.Height / 2 - Image.Height / 2);
            }
        }

        /// <summary>
        /// すべて初期化
        /// </summary>
        public void ImageLocationInitialize()
        {
            // Grouping the three writes in BeginInit/EndInit turns three invalidations into one
            // repaint.
            ISupportInitialize thisIsi = this;
            // 初期化
            thisIsi.BeginInit();
            ImageAngle = 0;
            ImageScale = 1;
            ImagePosition = new Point(0, 0);
            // 初期化終了
            thisIsi.EndInit();
        }

        /// <summary>
        /// ロードする
        /// </summary>
        /// <param name="url"></param>
        public void Load(string url)
        {
            // Goes through Url, so WaitOnLoad is respected.
            Url = url;
        }

        /// <summary>
        /// 非同期でロードする
        /// </summary>
        /// <param name="url"></param>
        public void LoadAsync(string url)
        {
            // Same as Url but always passes false, whatever WaitOnLoad holds.
            this._imageViewItem.Path = url;
            this._imageViewItem.CreateImage(false);
        }

        /// <summary>
        /// 読み込み中の画像のキャンセル
        /// 読み込んでいない登録した画像はそのまま
        /// </summary>
        public void CancelAsync()
        {
            // Clears only the current path; the list and LoadIndex are left unchanged.
            Url = null;
        }

        /// <summary>
        /// リストに追加
        /// </summary>
        public void AddUrlList(string s)
        {
            // Appending through InsertUrlList shares its index handling and event.
            InsertUrlList(_urlList.Count, s);
        }

        /// <summary>
        /// 範囲指定したコレクションの最後にリストを追加
        /// </summary>
        public void AddRangeUrlList(IEnumerable<string> collection)
        {
            this._urlList.AddRange(collection);
            // The first path added to a list with no current index is loaded at once through the
            // LoadIndex setter.
            if (this.LoadIndex < 0 && this._urlList.Count > 0) this.LoadIndex = 0;
            if (this._urlListChangedEvent != null) this._urlListChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// 指定したインデックス位置にリストを追加
        /// </summary>
        public void InsertUrlList(int i, string s)
        {
            // With no current entry the first path loads; an insert at or before the current index
            // shifts it by one so it stays on the same path. For example, current 2 with an insert
            // at 1 becomes 3. The setter then assigns that path to Url again and raises
            // LoadIndexChanged.
            this._urlList.Insert(i, s);
            if (LoadIndex < 0) LoadIndex = 0;
            else if (LoadIndex >= i) LoadIndex += 1;
            if (this._urlListChangedEvent != null) this._urlListChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// リストクリア
        /// </summary>
        public void ClearUrlList()
        {
            this._urlList.Clear();
            // With an empty list, -1 stays -1, so the setter clears Url and raises
            // LoadIndexChanged if an index was set.
            LoadIndex = -1;
            if (this._urlListChangedEvent != null) this._urlListChangedEvent(this, new EventArgs());
        }

        #endregion

        #region イベント
        /// <summary>
        /// Private backing delegates behind the public add/remove wrappers; the forwarders below
        /// raise them with this control as sender.
        /// </summary>
        private event AsyncCompletedEventHandler _loadCompletedEvent;
        /// <summary>
        /// LoadCompletedEvent
        /// </summary>
        [Browsable(true)]
        public event AsyncCompletedEventHandler LoadCompleted
        {
            add { _loadCompletedEvent += value; }
            remove { _loadCompletedEvent -= value; }
        }

        private event ProgressChangedEventHandler _loadProgressChangedEvent;
        /// <summary>
        /// LoadProcessChangedEvent
        /// </summary>
        [Browsable(true)]
        public event ProgressChangedEventHandler LoadProgressChanged
        {
            add { _loadProgressChangedEvent += value; }
            remove { _loadProgressChangedEvent -= value; }
        }

        /// <summary>
        /// Raised by the LoadIndex setter; the constructor also adds the toolbar refresh handler
        /// here.
        /// </summary>
        private event EventHandler _loadIndexChangedEvent;
        /// <summary>
        /// LoadIndexChangedEvent
        /// </summary>
        [Browsable(true)]
        public event EventHandler LoadIndexChanged
        {
            add { this._loadIndexChangedEvent += value; }
            remove { this._loadIndexChangedEvent -= value; }
        }

        private event EventHandler _urlListChangedEvent;
        /// <summary>
        /// UrlListChangedEvent
        /// </summary>
        [Browsable(true)]
        public event EventHandler UrlListChanged
        {
            add { this._urlListChangedEvent += value; }
            remove { this._urlListChangedEvent -= value; }
        }

        /// <summary>
        /// ImageAnimator calls this from its own thread, so the frame update and repaint are posted
        /// to the captured context.
        /// </summary>
        void NormalImage_FrameChanged(object o, System.EventArgs e)
        {
            BeginInvokeCall(
            delegate()
            {
                // Only the image Draw currently shows is advanced and repainted.
                if (this._state == ImageViewItemState.Normal)
                {
                    System.Drawing.ImageAnimator.UpdateFrames(Image);
                    this.Invalidate();
                }
            });

        }

        void ErrorImage_FrameChanged(object o, System.EventArgs e)
        {
            BeginInvokeCall(
            delegate()
            {
                if (this._state == ImageViewItemState.Error)
                {
                    System.Drawing.ImageAnimator.UpdateFrames(this.ErrorImage);
                    this.Invalidate();
                }
            });

        }

        void LoadingImage_FrameChanged(object o, System.EventArgs e)
        {
            BeginInvokeCall(
            delegate()
            {
                if (this._state == ImageViewItemState.Loading)
                {
                    System.Drawing.ImageAnimator.UpdateFrames(this.LoadingImage);
                    this.Invalidate();
                }
            });

        }

        /// <summary>
        /// Null images are ignored; Animate and StopAnimate must get the same handler for the
        /// registration to be removed.
        /// </summary>
        void SetAnimate(System.Drawing.Image image, EventHandler frameChanged, bool animate)
        {
            if (animate)
            {
                if (image != null) System.Drawing.ImageAnimator.Animate(image, frameChanged);
            }
            else
            {
                if (image != null) System.Drawing.ImageAnimator.StopAnimate(image, frameChanged);
            }
        }

        void BeginInvokeCall(MethodInvoker c)
        {
            try
            {
                // Post queues the call and does not wait; the catch covers only Post itself, since
                // the callback runs later on the context's thread.
                this._synchronizationContext.Post(delegate(object o) { c(); }, null);
            }
            catch
            {
            }
        }
        #endregion

        #region イベント呼ぶやつ

        /// <summary>
        /// リストが変更
        /// </summary>
        private void PictureViewer_UrlListChanged(object o, EventArgs e)
        {
            // The toolbar is touched only while the control's handle exists and the control is not
            // disposed.
            if (this.Created && !this.IsDisposed)
            {
                // Back, Front and the label are enabled only with two or more paths.
                bool atMostOneUrl = this._urlList.Count <= 1;
                // Enabled is written only when it has to change.
                if (toolStripButton_Back.Enabled == atMostOneUrl)
                    toolStripButton_Back.Enabled = !atMostOneUrl;
                if (toolStripButton_Front.Enabled == atMostOneUrl)
                    toolStripButton_Front.Enabled = !atMostOneUrl;
                if (toolStripLabel_Index.Enabled == atMostOneUrl)
                    toolStripLabel_Index.Enabled = !atMostOneUrl;

                // Shows a 1-based position over the total, for example "1/3" for index 0 of 3, or
                // "-/0" for no entry.
                toolStripLabel_Index.Text = string.Format("{0}/{1}", this._loadIndex == -1 ? "-" : (this._loadIndex + 1).ToString(), this._urlList.Count);
            }
        }

        void ImageViewItem_LoadProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Forwarded with this control as sender instead of the inner item.
            if (this._loadProgressChangedEvent != null) this._loadProgressChangedEvent(this, e);
        }

        void ImageViewItem_LoadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (this._loadCompletedEvent != null) this._loadCompletedEvent(this, e);
        }

        void ImageViewItem_StateChanged(object o, System.EventArgs e)
        {
            // Goes through the State setter so the control repaints.
            this.State = this._imageViewItem.State;
        }
        void ImageViewItem_ImageChanged(object o, System.EventArgs e)
        {
            // Starts animating the new main image; ImageViewItem_ImageChanging stops the old one
            // first.
            this.SetAnimate(this.Image, this.NormalImage_FrameChanged, true);
            if (this.State == ImageViewItemState.Normal)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// 画像の変更前
        /// </summary>
        void ImageViewItem_ImageChanging(object o, System.EventArgs e)
        {
            // Stopped before the item replaces the image, so ImageAnimator does not keep calling
            // back for the old one.
            this.SetAnimate(this.Image, this.NormalImage_FrameChanged, false);
        }
        #endregion

    }
}
