/*
 * A Windows Forms user control that paints a scrolling grid of thumbnail cells, each with an
 * optional image and caption, and lets the user select, hover, drag and move by keyboard through
 * them. The displayed items live in _itemList, which mirrors either the built-in list or an
 * assigned BindingSource: changes in that source reach DataSource_ListChangedEvent, which copies
 * bound properties by reflection into ThumbnailViewItem objects and inserts or removes them by
 * index. Each change to _itemList then fires ListChangedEvent, which clamps the selection and
 * hover indexes, recomputes the scrollbar and repaints. Layout is never stored; columns, rows and
 * offsets are recomputed from client size, thumbnail size and scrollbar value, so painting, hit
 * testing and keyboard movement share the same arithmetic.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace PictureViewer
{
	/// <summary>
	/// サムネイルを一覧表示するユーザーコントロールです。
	/// </summary>
	public class ThumbnailView : System.Windows.Forms.UserControl
	{		
		/// <summary>
		/// コンポーネント デザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		// サムネイルの横幅
		private int _thumbnailWidth = 100;
		// サムネイルの高さ
		private int _thumbnailHeight = 120;
		// サムネイル余白
		private int _thumbnailMargin = 5;
		// サムネイル間の余白
		private int _itemMargin = 2;
		// サムネイルの名称を表示するか
		private bool _visibleThumbnailName = true;
		// ツールチップを表示するか
		private bool _visibleToolTip = true;
		// Resize時の画像のリサイズを行うか
		private bool _resizeImage = true;
		// 投げられた順に画像を生成するか
		private bool _createImage = true;

		// データバインド機能を使わないときに使用する
		private ThumbnailViewItemList _defBindingList = new ThumbnailViewItemList();
		// データ並びクラス
		private ThumbnailViewItemList _itemList = new ThumbnailViewItemList();
		// バインドされるオブジェクトのソース
		private BindingSource _dataSource;
		// 名称、ツールチップ、パス、画像のバインド先
		private string _titleDataMember;
		private string _toolTipDataMember;
		private string _pathDataMember;
		private string _imageDataMember;
		
		/// <summary>
		/// Environment.TickCount of the last cursor move or auto-scroll during drag-over; DragOver
		/// scrolls only after the cursor has stayed still for more than 500 ms since this value.
		/// </summary>
		private int _keepTime;

		// 選択されている場所
		private int _selectIndex = -1;
		// マウスが乗っているところ
		private int _mouseOverlapIndex = -1;
		// ドラック開始位置
		private Point _dragBeginPoint = Point.Empty;
		// ドラック先のチェック位置
		private Point _previousPoint = Point.Empty;

		/// <summary>
		/// Sets up painting styles and list subscriptions; the list handlers must be attached
		/// before any items arrive, or the first changes would not be mirrored or laid out.
		/// </summary>
		public ThumbnailView()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();

			// The whole grid is redrawn on every invalidate, so double buffering with user paint
			// in WM_PAINT only keeps the redraw from flickering.
			SetStyle(ControlStyles.DoubleBuffer,true);
			SetStyle(ControlStyles.UserPaint,true);
			SetStyle(ControlStyles.AllPaintingInWmPaint,true);
		
			// Every change to the displayed list refreshes selection, hover, scrollbar and view
			// through ListChangedEvent.
			_itemList.ListChanged += new ListChangedEventHandler(ListChangedEvent);
			// Subscribed directly because the DataSource = null assignment below finds the value
			// equal to the field and skips the setter body; without this line the built-in list
			// would never be mirrored.
			_defBindingList.ListChanged += new ListChangedEventHandler(DataSource_ListChangedEvent);

			// Setting DataSource to null on dispose detaches the handler from an external
			// BindingSource.
			Disposed += new EventHandler(ThumbnailViewer_Disposed);

			// MouseWheel is attached here in code rather than in InitializeComponent.
			MouseWheel += new MouseEventHandler(ThumbnailViewer_MouseWheel);

			// データの空を入れておく
			DataSource = null;
		}

		#region イベント処理
		/// <summary>
		/// When DataSource is already null the setter does nothing, so this only matters when an
		/// external source was assigned.
		/// </summary>
		private void ThumbnailViewer_Disposed(object sender, EventArgs e)
		{
			// 不要になったら登録したリストと不要なイベントを解除
			DataSource = null;
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// サムネイルの横幅
		/// </summary>
		[DefaultValue(100)]
		public int ThumbnailWidth
		{
			get
			{
				return _thumbnailWidth;
			}
			set
			{
				// Zero or negative widths are ignored because the width is a divisor in
				// WidthImageCount and PointToIndex.
				if(value <= 0) return;
				if(_thumbnailWidth != value)
				{
					_thumbnailWidth = value;

					UpdateScrollBar();
					InvalidateThumbnail();
				}
			}
		}

		/// <summary>
		/// サムネイルの高さ
		/// </summary>
		[DefaultValue(120)]
		public int ThumbnailHeight
		{
			get
			{
				return _thumbnailHeight;
			}
			set
			{
				// Same guard as the width: the height divides scroll values and pixel positions
				// throughout.
				if(value <= 0) return;
				if(_thumbnailHeight != value)
				{
					_thumbnailHeight = value;

					// Assigning the property to itself only has an effect when the stored margin
					// is negative: the getter returns 0, which differs from the field, so the
					// setter stores 0 and repaints.
					ThumbnailMargin = ThumbnailMargin;

					UpdateScrollBar();
					InvalidateThumbnail();
				}
			}
		}

		/// <summary>
		/// サムネイル余白
		/// </summary>
		[DefaultValue(5)]
		public int ThumbnailMargin
		{
			get
			{
				// The setter accepts any value, so a negative stored margin is read back as 0
				// everywhere it is used.
				int margin = _thumbnailMargin;
				if(margin < 0) margin = 0;

				return margin;
			}
			set
			{
				if(_thumbnailMargin != value)
				{
					_thumbnailMargin = value;

					// The margin only shrinks the image inside its cell and does not change the
					// grid, so no scrollbar update is needed.
					InvalidateThumbnail();
				}
			}
		}

		/// <summary>
		/// サムネイル間の余白
		/// </summary>
		[DefaultValue(2)]
		public int ItemMargin
		{
			get
			{
				int margin = _itemMargin;
				if(margin < 0) margin = 0;

				return margin;
			}
			set
			{
				if(_itemMargin != value)
				{
					_itemMargin = value;

					InvalidateThumbnail();
				}
			}
		}

		/// <summary>
		/// サムネイルの名称を表示するか
		/// </summary>
		[DefaultValue(true)]
		public bool VisibleThumbnailName
		{
			get
			{
				return _visibleThumbnailName;
			}
			set
			{
				if(_visibleThumbnailName != value)
				{
					_visibleThumbnailName = value;

					InvalidateThumbnail();
				}
			}
		}

		/// <summary>
		/// ツールチップを表示するか
		/// </summary>
		[DefaultValue(true)]
		public bool VisibleToolTip
		{
			get
			{
				return _visibleToolTip;
			}
			set
			{
				if(_visibleToolTip != value)
				{
					_visibleToolTip = value;

					InvalidateThumbnail();
				}
			}
		}

		/// <summary>
		/// Resize時の画像のリサイズを行うか
		/// </summary>
		[DefaultValue(true)]
		public bool ResizeImage
		{
			get
			{
				return _resizeImage;
			}
			set
			{
				if(_resizeImage != value)
				{
					// Only read while painting, so no repaint is requested and the change applies
					// from the next paint.
					_resizeImage = value;
				}
			}
		}

		/// <summary>
		/// 投げられた順に画像を生成するか
		/// </summary>
		[DefaultValue(true)]
		public bool CreateImage
		{
			get
			{
				return _createImage;
			}
			set
			{
				if(_createImage != value)
				{
					_createImage = value;

					InvalidateThumbnail();
				}
			}
		}


		/// <summary>
		/// 表示するリスト
		/// </summary>
		[DefaultValue(null)]
		[AttributeProvider(typeof(IListSource))]
		public BindingSource DataSource
		{
			get
			{
				return _dataSource;
			}
			set
			{
				if(_dataSource != value)
				{
					// Detach from whichever list is current (the built-in one while _dataSource is
					// null) so only one list feeds _itemList at a time.
					CurrentList.ListChanged -= new ListChangedEventHandler(DataSource_ListChangedEvent);

					// Clear first; the reset requested below rebuilds _itemList from the new list
					// through the Reset case of DataSource_ListChangedEvent.
					_itemList.Clear();
					_dataSource = value;

					CurrentList.ListChanged += new ListChangedEventHandler(DataSource_ListChangedEvent);

					if(_dataSource == null)
						_defBindingList.ResetBindings();
					else
					{
						// ResetBindings(false) raises a Reset notification on the BindingSource,
						// which repopulates every item.
						_dataSource.ResetBindings(false);
					}
				}
			}
		}

		/// <summary>
		/// バインドする名称
		/// </summary>
		[DefaultValue("")]
		public string TitleDataMember
		{
			get
			{
				return _titleDataMember;
			}
			set
			{
				if(_titleDataMember != value)
				{
					_titleDataMember = value;

					// Changing a member name must rebuild every item because AddDataSourceItem
					// reads the members only when it creates an item; with the built-in list
					// nothing is rebuilt.
					if(_dataSource != null)
					{
						_dataSource.ResetBindings(false);
					}
				}
			}
		}

		/// <summary>
		/// バインドするツールチップ
		/// </summary>
		[DefaultValue("")]
		public string ToolTipDataMember
		{
			get
			{
				return _toolTipDataMember;
			}
			set
			{
				if(_toolTipDataMember != value)
				{
					_toolTipDataMember = value;

					if(_dataSource != null)
					{
						_dataSource.ResetBindings(false);
					}
				}
			}
		}

		/// <summary>
		/// バインドするパス
		/// </summary>
		[DefaultValue("")]
		public string PathDataMember
		{
			get
			{
				return _pathDataMember;
			}
			set
			{
				if(_pathDataMember != value)
				{
					_pathDataMember = value;

					if(_dataSource != null)
					{
						_dataSource.ResetBindings(false);
					}
				}
			}
		}

		/// <summary>
		/// バインドする画像
		/// </summary>
		[DefaultValue("")]
		public string ImageDataMember
		{
			get
			{
				return _imageDataMember;
			}
			set
			{
				if(_imageDataMember != value)
				{
					_imageDataMember = value;

					if(_dataSource != null)
					{
						_dataSource.ResetBindings(false);
					}
				}
			}
		}

		/// <summary>
		/// 選択しているインデックス
		/// </summary>
		[Browsable(false)]
		public int SelectIndex
		{
			get
			{
				return _selectIndex;
			}
			set
			{
				// Values at or past the end become -1 (no selection); negative values are stored
				// unchanged. With 10 items, 10 becomes -1.
				if(value >= ImageCount) value = -1;

				if(value != _selectIndex)
				{
					_selectIndex = value;
					// Subscribers are notified before the repaint is requested, so they can read
					// the new SelectIndex and SelectItem.
					CallEvent(onSelectIndexChanged);

					InvalidateThumbnail();
				}
			}
		}

		/// <summary>
		/// 選択しているインデックスの横並び位置
		/// </summary>
		[Browsable(false)]
		public int SelectWidthIndex
		{
			get
			{
				if(_selectIndex < 0) return _selectIndex;
				// Column of the selection; index 7 with 3 columns gives column 1.
				return _selectIndex % WidthImageCount;
			}
			private set
			{
				// Moves the selection to column value within the current row (row 0 when nothing
				// is selected). With 3 columns and selection 4 (row 1), value 2 gives 3 + 2 = 5;
				// values outside the row's count, or an index past the end of the list, give -1.
				int heightIndex = SelectIndex<0 ? 0 : SelectIndex;
				heightIndex /= WidthImageCount;
				int index = heightIndex * WidthImageCount;

				if(value > GetWidthImageCount(heightIndex)) index = -1;
				else if(value < 0) index = -1;
				else index += value;
				if(index >= ImageCount) index = -1;

				if(index != _selectIndex)
				{
					_selectIndex = index;
					CallEvent(onSelectIndexChanged);

					InvalidateThumbnail();
				}
			}
		}

		/// <summary>
		/// 選択しているインデックスの縦並び位置
		/// </summary>
		[Browsable(false)]
		public int SelectHeightIndex
		{
			get
			{
				if(_selectIndex < 0) return _selectIndex;
				// Row of the selection; index 7 with 3 columns gives row 2.
				return _selectIndex / WidthImageCount;
			}
			private set
			{
				// Moves the selection to row value within the current column. With 10 items, 3
				// columns and selection 1, GetHeightImageCount(1) is 3, value 2 gives 1 + 6 = 7,
				// and value 3 gives 10, which is past the end and becomes -1.
				int widthIndex = SelectIndex<0 ? 0 : SelectIndex;
				widthIndex %= WidthImageCount;
				int index = widthIndex;

				if(value > GetHeightImageCount(widthIndex)) index = -1;
				else if(value < 0) index = -1;
				else index += value * WidthImageCount;
				if(index >= ImageCount) index = -1;

				if(index != _selectIndex)
				{
					_selectIndex = index;
					CallEvent(onSelectIndexChanged);

					InvalidateThumbnail();
				}
			}
		}

		/// <summary>
		/// 現在選択しているアイテム
		/// </summary>
		[Browsable(false)]
		public ThumbnailViewItem SelectItem
		{
			get
			{
				// Null when nothing is selected or the index is out of the list.
				if(SelectIndex < 0 || SelectIndex >= _itemList.Count) return null;

				return _itemList[SelectIndex];
			}
			set
			{
				// IndexOf gives -1 for an item not in the list, which clears the selection.
				SelectIndex = _itemList.IndexOf(value);
			}
		}

		/// <summary>
		/// 現在カーソルが乗っているアイテム
		/// </summary>
		[Browsable(false)]
		public ThumbnailViewItem MouseOverlapItem
		{
			get
			{
				if(MouseOverlapIndex < 0 || MouseOverlapIndex >= _itemList.Count) return null;

				return _itemList[_mouseOverlapIndex];
			}
		}

		/// <summary>
		/// 現在カーソルが乗っているアイテムの場所
		/// </summary>
		[Browsable(false)]
		public int MouseOverlapIndex
		{
			get
			{
				return _mouseOverlapIndex;
			}
			private set
			{
				// Drops a hover index left over from a shrunk list, so the comparison below treats
				// a new value as a change and refreshes the tooltip.
				if(_mouseOverlapIndex >= _itemList.Count) _mouseOverlapIndex = -1;

				// 値が異なれば
				if(_mouseOverlapIndex != value)
				{
					_mouseOverlapIndex = value;

					// The tooltip is turned off while its text changes and turned back on only
					// when VisibleToolTip is set; the text falls back to Title when ToolTip is
					// null or empty.
					toolTip1.Active = false;
					// ツールチップを設定する、ツールチップがなければタイトルを表示
					if(MouseOverlapItem != null)
						toolTip1.SetToolTip(
							this,
							(MouseOverlapItem.ToolTip != null && MouseOverlapItem.ToolTip != "") ?
								MouseOverlapItem.ToolTip :
								MouseOverlapItem.Title );
					else
						toolTip1.SetToolTip(
							this,
							null );
				

					if(VisibleToolTip) toolTip1.Active = true;

					// 配色を行う
					InvalidateThumbnail();
				}
			}
		}

		/// <summary>
		/// 表示されている全ての画像の数
		/// </summary>
		[Browsable(false)]
		public int ImageCount
		{
			get
			{
				return _itemList.Count;
			}
		}

		/// <summary>
		/// 横に並んでいる画像の数
		/// </summary>
		[Browsable(false)]
		private int WidthImageCount
		{
			get
			{
				// Columns that fit beside the scrollbar, at least 1 so callers can divide by it. A
				// 208-pixel client with a visible 16-pixel bar and 100-pixel thumbnails gives 192
				// / 100 = 1 column.
				int widthCount = (ClientSize.Width - (vScrollBar1.Visible ? vScrollBar1.Width : 0)) / ThumbnailWidth;
				if(widthCount == 0) return 1;
				return widthCount;
			}
		}

		/// <summary>
		/// スクロールバーを考慮していない縦に並んでいる画像の数
		/// </summary>
		[Browsable(false)]
		private int BaseHeightImageCount
		{
			get
			{
				// Count of completely filled rows; a trailing partial row is not included.
				return ImageCount / WidthImageCount;
			}
		}

		/// <summary>
		/// 全ての画像の高さ
		/// </summary>
		[Browsable(false)]
		private int TotalImageHeight
		{
			get
			{
				// Rows rounded up: 10 items in 3 columns give 3 full rows plus 1 partial, so 4 ×
				// 120 = 480 pixels.
				int partialRow = ImageCount % WidthImageCount;
				partialRow = (partialRow == 0 ? 0 : 1);

				return ThumbnailHeight * (ImageCount / WidthImageCount + partialRow);
			}
		}

		/// <summary>
		/// 最初に表示する画像のインデックス
		/// </summary>
		[Browsable(false)]
		private int FirstViewIndex
		{
			get
			{
				int index = 0;
				if(vScrollBar1.Visible)
				{
					// Integer division truncates the scroll value to the partly hidden top row:
					// value 250 with 120-pixel rows gives row 2, so drawing starts at item 2 ×
					// columns.
					index = vScrollBar1.Value / ThumbnailHeight * WidthImageCount;
				}
				return index;
			}
		}

		/// <summary>
		/// 表示する画像の縦インデックス数
		/// </summary>
		[Browsable(false)]
		private int ViewHeightCount
		{
			get
			{
				int  count,scrollValue;

				// Rows that may be visible: whole rows, one more for a leftover strip, and one
				// more when the scroll offset pulls another row in. Height 161 with 120-pixel rows
				// gives 1, then 2, and 3 once the row offset exceeds 79.
				count = ClientSize.Height / ThumbnailHeight;
				scrollValue = 0;
				if(vScrollBar1.Visible) scrollValue = vScrollBar1.Value % ThumbnailHeight;

				if(ClientSize.Height - count * ThumbnailHeight != 0) count++;
				if(ClientSize.Height - count * ThumbnailHeight + scrollValue > 0) count++;

				return count;
			}
		}

		/// <summary>
		/// スクロールした高さ
		/// </summary>
		[Browsable(false)]
		private int ScrollHeight
		{
			get
			{
				int height = 0;
				if(vScrollBar1.Visible)
				{
					height = vScrollBar1.Value;
				}
				return height;
			}
		}

		/// <summary>
		/// スクロールできる最大値(最後の行が下端に来る位置)
		/// </summary>
		[Browsable(false)]
		private int ScrollMaximum
		{
			get
			{
				// A WinForms scrollbar can only be moved by the user up to Maximum - LargeChange +
				// 1, so wheel and drag scrolling clamp to this value.
				return vScrollBar1.Maximum - vScrollBar1.LargeChange + 1;
			}
		}
		#endregion

		#region バインディングリスト
		/// <summary>
		/// バインディング用オブジェクトを取得する
		/// </summary>
		[Browsable(false)]
		public ThumbnailViewItemList ThumbnailViewItemList
		{
			get
			{
				// Items added to this list are shown only while DataSource is null.
				return _defBindingList;
			}
		}

		/// <summary>
		/// 現在の表示用リスト
		/// </summary>
		[Browsable(false)]
		private IBindingList CurrentList
		{
			get
			{
				// An assigned BindingSource takes precedence over the built-in list.
				if(_dataSource != null) return _dataSource;
				return _defBindingList;
			}
		}
		#endregion

		#region イベント
		// 表示するものが変わった時に通知される
		private EventHandler onSelectIndexChanged;
		/// <summary>
		/// Explicit accessors store handlers in private delegate fields that CallEvent and the drag
		/// code invoke directly.
		/// </summary>
		public event EventHandler SelectIndexChanged
		{
			add
			{
				onSelectIndexChanged = (EventHandler)Delegate.Combine(onSelectIndexChanged,value);
			}
			remove
			{
				onSelectIndexChanged = (EventHandler)Delegate.Remove(onSelectIndexChanged,value);
			}
		}
		
		private ItemDragEventHandler onItemDrag = null;
		public event ItemDragEventHandler ItemDrag
		{
			add
			{
				onItemDrag = (ItemDragEventHandler)Delegate.Combine(onItemDrag,value);
			}
			remove
			{
				onItemDrag = (ItemDragEventHandler)Delegate.Remove(onItemDrag,value);
			}
		}

		#endregion

		#region VC＋＋のコードなのでＷＩＮでないと動かない。。。
		/// <summary>
		/// Win32 call that fills a 256-byte array with the state of every virtual key, high bit set
		/// meaning the key is down; painting uses it to detect held arrow keys.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int GetKeyboardState( byte[] keys );

		private const int VK_LEFT = 0x25;
		private const int VK_UP = 0x26;
		private const int VK_RIGHT = 0x27;
		private const int VK_DOWN = 0x28;
		#endregion

		//オーバーライドしている
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Returning false for arrow keys keeps the dialog key processing from using them to
			// move focus, so they reach ThumbnailViewer_KeyDown.
			switch(keyData)
			{
				case Keys.Right:
				case Keys.Left:
				case Keys.Up:
				case Keys.Down :return false;
				default : return base.ProcessDialogKey(keyData);
			}
		}

		/// <summary>
		/// ControlのPaint
		/// </summary>
		private void ThumbnailViewer_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draws visible rows starting at FirstViewIndex, shifted up by the scroll offset
			// within the top row, until the items run out.
			Graphics g = e.Graphics;

			int widthImageCount = WidthImageCount;
			int viewHeightCount = ViewHeightCount;
			int firstViewIndex = FirstViewIndex;
			int scrollValue = 0;
			// Caption strip height, one pixel taller than the font line.
			int stringHeight = (int)Font.GetHeight()+1;

			if(vScrollBar1.Visible) scrollValue = vScrollBar1.Value % ThumbnailHeight;

			byte[] keys = new byte[ 256 ] ; // キーボード入力受け取り。

			// The snapshot decides below whether to create images: creation is skipped while the
			// scrollbar is dragged, an arrow key is held, or CreateImage is false; KeyUp and the
			// scrollbar's capture release repaint so the skipped images are made afterwards.
			GetKeyboardState(keys);// おまじない。。。

			// フォーマット
			StringFormat drawFormat = new StringFormat();
			drawFormat.Alignment = StringAlignment.Center;
			drawFormat.LineAlignment = StringAlignment.Center;

			using(Brush selectBackBrush = new SolidBrush(SystemColors.Control))
			using(Pen borderPen = new Pen(SystemColors.ControlDark))
			using(Brush fontBrush = new SolidBrush(SystemColors.ControlText))
			using(Brush selectFontBrush = new SolidBrush(SystemColors.Window))
				for(int heightIndex = 0 ; heightIndex != viewHeightCount ; ++heightIndex)
				{
					for(int widthIndex = 0 ; widthIndex != widthImageCount ; ++widthIndex)
					{
						// Only the inner loop is left; later rows run but break at once because
						// the index stays past the end.
						if(firstViewIndex >= ImageCount) break;

						// 目的のアイテム
						ThumbnailViewItem item = _itemList[firstViewIndex];
						// 場所
						Rectangle imgRect = new Rectangle(ThumbnailWidth * widthIndex,ThumbnailHeight * heightIndex - scrollValue,ThumbnailWidth,ThumbnailHeight);
						// イメージのマージンを除いた横
						Rectangle marginRect = new Rectangle(imgRect.Left + ItemMargin,imgRect.Top + ItemMargin,imgRect.Width - ItemMargin * 2,imgRect.Height - ItemMargin * 2);
						// ボーダーも除いた横
						Rectangle borderRect = new Rectangle(marginRect.Left + 1,marginRect.Top + 1,marginRect.Width - 1,marginRect.Height - 1);
						// マウスが乗った時のマージンを除いた横
						int plus = (MouseOverlapItem == item) ? 0 : ThumbnailMargin;
						// Nested rectangles: cell, cell inset by ItemMargin, inside the one-pixel
						// border, then inset by ThumbnailMargin except for the hovered item, which
						// draws larger, minus the caption. A 100 × 120 cell with margins 2 and 5
						// and a 13-pixel caption gives 96 × 116, 95 × 115, then 85 × 92.
						Rectangle iRect = new Rectangle(borderRect.Left + plus,borderRect.Top + plus,borderRect.Width - plus*2,borderRect.Height - plus*2 - ((VisibleThumbnailName) ? stringHeight : 0));
						// 名称の描画範囲
						Rectangle stringRect = borderRect;
						// Without an image the caption is centred over the whole cell; with one it
						// takes the bottom strip.
						if(item.Image != null) stringRect = new Rectangle(borderRect.Left,borderRect.Top + borderRect.Height - stringHeight,borderRect.Width,stringHeight);
					
						// リサイズとかしてない画像なら
						if(!vScrollBar1.Capture && (keys[VK_DOWN] & 0x80) <= 0 && (keys[VK_UP] & 0x80) <= 0 && (keys[VK_LEFT] & 0x80) <= 0 && (keys[VK_RIGHT] & 0x80) <= 0 && CreateImage)
							item.CreateImage(false,(ResizeImage)?iRect.Size:Size.Empty);

						// 枠の描画
						e.Graphics.DrawRectangle(borderPen,marginRect);

						// 選択中の背景
						if(firstViewIndex == SelectIndex)
							g.FillRectangle(selectBackBrush,borderRect);

						// 描画イメージ
						if(item.Image != null)
						{
							// Fits the image into iRect keeping its aspect ratio by the smaller
							// ratio, falling back to the other when one is zero. A 400 × 200 image
							// in 85 × 92 gives 0.2125, drawn 85 × 42.5 and centred with a vertical
							// offset of 46 - 21.25 = 24.75.
							float fNx  = (float)iRect.Width / (float)item.Image.Width;
							float fNy = (float)iRect.Height / (float)item.Image.Height;
							float fScale = fNx<fNy ? (fNx == 0 ? fNy : fNx) : (fNy == 0 ? fNx : fNy);

							PointF drawPoint = new Point();
							drawPoint.X = iRect.Width/2 - (item.Image.Width * fScale/2);
							drawPoint.Y = iRect.Height/2 - (item.Image.Height * fScale/2);

							// The matrix applies the last translation first, in scaled space, so
							// the centring offset is divided by the scale; the previous transform
							// is restored and both matrices disposed.
							Matrix oldMatrix = g.Transform;
							Matrix m = new Matrix();
							m.Translate(iRect.X,iRect.Y);
							m.Scale(fScale,fScale);
							m.Translate(drawPoint.X/fScale,drawPoint.Y/fScale);

							g.Transform = m;

							g.DrawImage(item.Image,new Rectangle(0,0,item.Image.Width,item.Image.Height));

							g.Transform = oldMatrix;
							m.Dispose();
							oldMatrix.Dispose();
						}

						// 名称
						string titleStr;
						// Captions are prefixed with the item index, as "3,cat"; untitled items
						// read "NoImage 3".
						if(item.Title != null) titleStr = string.Format("{0},{1}",firstViewIndex,item.Title);
						else titleStr = string.Format("NoImage {0}",firstViewIndex);
						// An item without an image always shows its caption so the cell is never
						// blank.
						if(VisibleThumbnailName || item.Image == null)
							g.DrawString( titleStr, Font, (SelectIndex == firstViewIndex) ? selectFontBrush : fontBrush, stringRect, drawFormat );

						// The same counter serves as the running item index for the next cell.
						firstViewIndex++;
					}
				}
			// The StringFormat is outside the using blocks, so it is disposed here.
			drawFormat.Dispose();
		}
		
		/// <summary>
		/// ControlのMouseDown
		/// </summary>
		private void ThumbnailViewer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Hit testing uses the current cursor position converted to client coordinates.
			Point mousePoint = Cursor.Position;
			mousePoint = PointToClient(mousePoint);

			// 選択しているアイテム変更
			SelectIndex = PointToIndex(mousePoint);

			// ドラックの為の点記録
			if((e.Button & MouseButtons.Left) > 0 && SelectIndex != -1)
			{
				// Stored in screen coordinates, only for a left press on an item, as the origin
				// for the drag threshold in MouseMove.
				_dragBeginPoint = Cursor.Position;
			}
		}

		/// <summary>
		/// ControlのMouseUp
		/// </summary>
		private void ThumbnailViewer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// ドラックの為の点記録破棄
			_dragBeginPoint = Point.Empty;
		}

		/// <summary>
		/// ControlのMouseMove
		/// </summary>
		private void ThumbnailViewer_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point mousePoint = Cursor.Position;
			mousePoint = PointToClient(mousePoint);

			// Hover is updated on every move so the hovered cell's enlarged image and tooltip
			// follow the cursor.
			MouseOverlapIndex = PointToIndex(mousePoint);
			
			// ドラックする処理
			if(SelectIndex >= 0 && _dragBeginPoint != Point.Empty && (e.Button & MouseButtons.Left) != 0)
			{
				// Distance in screen pixels from the press point; beyond 5 the ItemDrag event
				// fires once, and clearing _dragBeginPoint stops it firing again until the next
				// press.
				Point dragPoint = new Point(_dragBeginPoint.X,_dragBeginPoint.Y);
				dragPoint.Offset(-Cursor.Position.X,-Cursor.Position.Y);
				double length = Math.Sqrt((double)dragPoint.X * dragPoint.X + (double)dragPoint.Y * dragPoint.Y);

				if(length > 5)
				{
					if(onItemDrag != null)
					{
						// With the built-in list subscribers get the ThumbnailViewItem itself,
						// otherwise its Tag.
						if(DataSource == null)
							onItemDrag(this,new ItemDragEventArgs(e.Button,SelectItem));
						else
							onItemDrag(this,new ItemDragEventArgs(e.Button,SelectItem.Tag));
					}
						
					_dragBeginPoint = Point.Empty;
				}
			}
		}

		/// <summary>
		/// ControlのMouseWhell
		/// </summary>
		private void ThumbnailViewer_MouseWheel(object sender, MouseEventArgs e)
		{
			// The wheel delta is scaled to pixels: one notch of -120 scrolls 17 pixels down; the
			// result is clamped to Minimum and ScrollMaximum.
			int val = -e.Delta/7;
			if(vScrollBar1.Value + val > ScrollMaximum) vScrollBar1.Value = ScrollMaximum;
			else if(vScrollBar1.Value + val < vScrollBar1.Minimum) vScrollBar1.Value = vScrollBar1.Minimum;
			else vScrollBar1.Value += val;
		}

		/// <summary>
		/// ControlのResize
		/// </summary>
		private void ThumbnailViewer_Resize(object sender, System.EventArgs e)
		{
			// A new size can change both columns and visible rows, so the scrollbar is recomputed
			// before repainting.
			UpdateScrollBar();
			InvalidateThumbnail();
		}

		/// <summary>
		/// vScrollBarValueCangedイベント
		/// </summary>
		private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
		{
			InvalidateThumbnail();
		}

		/// <summary>
		/// FontChanged
		/// </summary>
		private void ThumbnailViewer_FontChanged(object sender, System.EventArgs e)
		{
			InvalidateThumbnail();
		}

		/// <summary>
		/// KeyDown処理
		/// </summary>
		private void ThumbnailViewer_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Arrow keys move the selection within its row or column, wrapping at the ends.
			switch(e.KeyCode)
			{
				case Keys.Left : MoveWidthSelect(-1); break;
				case Keys.Right : MoveWidthSelect(1); break;
				case Keys.Up : MoveHeightSelect(-1); break;
				case Keys.Down : MoveHeightSelect(1); break;
			}
		}

		/// <summary>
		/// KeyUp処理
		/// </summary>
		private void ThumbnailViewer_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Repaints on arrow release so images skipped while the key was held are created.
			switch(e.KeyCode)
			{
				case Keys.Left :
				case Keys.Right :
				case Keys.Up :
				case Keys.Down : InvalidateThumbnail(); break;
			}
		}

		/// <summary>
		/// スクロールバーのCapture消したとき
		/// </summary>
		private void vScrollBar1_MouseCaptureChanged(object sender, System.EventArgs e)
		{
			// Repaints when a scrollbar drag ends so images skipped during the drag are created.
			if(!vScrollBar1.Capture)
			{
				InvalidateThumbnail();
			}
		}

		/// <summary>
		/// ドラックした時のイベント
		/// </summary>
		private void ThumbnailViewer_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// スクロールする
			Point mousePoint = Cursor.Position;
			// Keeps hover feedback on the cell under the cursor during drag-over.
			mousePoint = PointToClient(mousePoint);

			MouseOverlapIndex = PointToIndex(mousePoint);
			
			// Auto-scroll needs the cursor to stay still between DragOver events; any movement
			// restarts the 500 ms wait.
			if(_previousPoint == PointToClient(Cursor.Position))
			{
				if(System.Environment.TickCount -_keepTime > 500)
				{
					_keepTime = System.Environment.TickCount;

					// Strips 20 pixels high at the top and bottom edges start scrolling by one
					// SmallChange.
					Rectangle topRect = new Rectangle(0,0,Width,20);
					Rectangle bottomRect = new Rectangle(0,Height - 20,Width,20);
					if(topRect.Contains(_previousPoint) && vScrollBar1.Visible)
					{
						int value = vScrollBar1.Value - vScrollBar1.SmallChange;
						// Moving above 0 wraps near the end: value -120 with ScrollMaximum 319
						// becomes 199.
						value = (value < 0 ) ? value + ScrollMaximum : value;
						vScrollBar1.Value = value;
					}
					else if(bottomRect.Contains(_previousPoint) && vScrollBar1.Visible)
					{
						// Moving down wraps by modulo: value 300 plus 120 with ScrollMaximum 319
						// gives 101.
						vScrollBar1.Value = (vScrollBar1.Value + vScrollBar1.SmallChange) % ScrollMaximum;
					}
				}
			}
			else _keepTime = System.Environment.TickCount;
			
			// Stored so the next DragOver can tell whether the cursor moved.
			_previousPoint = PointToClient(Cursor.Position);
		}
		
		#region Internal Method
		// 表示されているものに変更があった
		private void ListChangedEvent(object sender, ListChangedEventArgs e)
		{
			// リストの更新に合わせて選択選択しているインデックスを更新
			switch (e.ListChangedType)
			{
				// No case does anything of its own; every notification falls through to the same
				// refresh below.
				case ListChangedType.Reset           :
				case ListChangedType.ItemAdded       :
				case ListChangedType.ItemDeleted     :
				case ListChangedType.ItemMoved       :
				case ListChangedType.ItemChanged     :
				case ListChangedType.PropertyDescriptorAdded    :
				case ListChangedType.PropertyDescriptorDeleted  :
				case ListChangedType.PropertyDescriptorChanged  : break;
			}

			// Clamps to the last item after removals; an empty list makes both indexes -1.
			SelectIndex = SelectIndex >= ImageCount ? ImageCount - 1 : SelectIndex;
			MouseOverlapIndex = MouseOverlapIndex >= ImageCount ? ImageCount - 1 : MouseOverlapIndex;

			UpdateScrollBar();
			InvalidateThumbnail();
		}

		// データソースに変更があった
		private void DataSource_ListChangedEvent(object sender, ListChangedEventArgs e)
		{
			// Keeps _itemList aligned by index with the current list, so list positions map
			// directly to grid positions.
			switch(e.ListChangedType)
			{
				case ListChangedType.ItemAdded :
					AddDataSourceItem(CurrentList[e.NewIndex],e.NewIndex);
					break;
				case ListChangedType.ItemChanged :
					// With the built-in list this notification changes nothing in _itemList.
					if(DataSource == null) break;

					object boundItem = CurrentList[e.NewIndex];
					// A null descriptor means the whole item changed: a fresh item is inserted at
					// the index, which pushes the old one to index + 1 where it is removed.
					if(e.PropertyDescriptor == null)
					{
						// アイテム全体が変わった(置き換えなど)
						AddDataSourceItem(boundItem,e.NewIndex);
						_itemList.RemoveAt(e.NewIndex + 1);
						break;
					}
					ThumbnailViewItem item = _itemList[e.NewIndex];

					// Only the property matching a configured member name is copied; other
					// property changes are ignored.
					if(e.PropertyDescriptor.Name == TitleDataMember) item.Title = GetPropertyValue(boundItem,TitleDataMember) as string;
					if(e.PropertyDescriptor.Name == ToolTipDataMember) item.ToolTip = GetPropertyValue(boundItem,ToolTipDataMember) as string;
					if(e.PropertyDescriptor.Name == ImageDataMember) item.Image = GetPropertyValue(boundItem,ImageDataMember) as Image;
					if(e.PropertyDescriptor.Name == PathDataMember) item.Path = GetPropertyValue(boundItem,PathDataMember) as string;
					break;
				case ListChangedType.ItemDeleted :
					// For deletions the list reports the removed position in NewIndex.
					_itemList.RemoveAt(e.NewIndex);
					break;
				case ListChangedType.Reset :
					// Rebuilds the whole list in source order.
					_itemList.Clear();
					int index = 0;
					foreach(object listItem in CurrentList)
					{
						AddDataSourceItem(listItem,index++);
					}
					break;
				case ListChangedType.ItemMoved :
				case ListChangedType.PropertyDescriptorAdded :
				case ListChangedType.PropertyDescriptorChanged :
				case ListChangedType.PropertyDescriptorDeleted :
					break;
			}
		}
		#endregion

		#region Public Method
		/// <summary>
		/// 横方向に移動
		/// </summary>
		public void MoveWidthSelect(int offset)
		{
			// With no selection, any arrow selects the first item instead of moving.
			if(SelectIndex < 0)
			{
				SelectIndex = 0;
				return;
			}

			// Wraps within the row's item count: with 10 items and 3 columns, index 5 moving right
			// gives 3 % 3 = 0, index 3; moving left from column 0 gives -1 + 3 = 2.
			int index = SelectWidthIndex + offset;
			index %= GetWidthImageCount(SelectHeightIndex);
			if(index < 0) index += GetWidthImageCount(SelectHeightIndex);

			SelectWidthIndex = index;
		}

		/// <summary>
		/// 縦方向に移動
		/// </summary>
		public void MoveHeightSelect(int offset)
		{
			if(SelectIndex < 0)
			{
				SelectIndex = 0;
				return;
			}

			// Wraps within the column's item count: with 10 items and 3 columns column 0 has 4
			// rows, so moving down from row 3 gives 4 % 4 = 0, back to index 0.
			int index = SelectHeightIndex + offset;
			index %= GetHeightImageCount(SelectWidthIndex);
			if(index < 0) index += GetHeightImageCount(SelectWidthIndex);
			
			SelectHeightIndex = index;

			// Only vertical moves change rows, so only they need to bring the selection into view.
			VisibleIndexItem(SelectIndex);
		}

		/// <summary>
		/// 見えるようにスクロール位置調整
		/// </summary>
		public void VisibleIndexItem(int index)
		{
			// Without a visible scrollbar every row already fits.
			if(!vScrollBar1.Visible) return;

			int nTop = vScrollBar1.Value;
			int nBottom= nTop + ClientSize.Height;
			int nBegin = (ThumbnailHeight * (index/WidthImageCount));
			int nEnd = nBegin + ThumbnailHeight;

			// A row above the view is scrolled to the top; a row below is scrolled to the bottom.
			// Value 0, height 161 and row 2 give begin 240 and end 360, so the value becomes 360 -
			// 161 = 199.
			if(nTop > nBegin)
			{
				int val = nBegin;
				vScrollBar1.Value = (val <= vScrollBar1.Maximum && val >= 0) ? val : 0;
			}
			
			if(nEnd > nBottom)
			{
				int val = nEnd - ClientSize.Height;
				vScrollBar1.Value = (val <= vScrollBar1.Maximum  && val >= 0) ? val : 0;
			}
		}

		/// <summary>
		/// 指定したインデックスのスクロールバーを考慮していない高さの画像数を取得
		/// </summary>
		public int GetWidthImageCount(int heightIndex)
		{
			// Items in a row: full rows hold WidthImageCount, the row after them holds the
			// remainder, any later row 0.
			if(BaseHeightImageCount > heightIndex)
			{
				return WidthImageCount;
			}
			else if(BaseHeightImageCount == heightIndex)
			{
				return ImageCount % WidthImageCount;
			}

			return 0;
		}

		/// <summary>
		/// 指定したインデックスの縦の画像数取得
		/// </summary>
		public int GetHeightImageCount(int widthIndex)
		{
			// Items in a column: columns left of the remainder get one extra item in the partial
			// row. 10 items in 3 columns give column 0 four and columns 1 and 2 three.
			if(widthIndex >= WidthImageCount) return 0;
			if(widthIndex >= ImageCount % WidthImageCount) return ImageCount / WidthImageCount;

			return ImageCount / WidthImageCount + 1;
		}

		/// <summary>
		/// 指定した座標をインデックスに変換する
		/// </summary>
		public int PointToIndex(Point p)
		{
			// Column from X, row from Y plus the scroll offset; points right of the last whole
			// column, or on a cell past the end of the list, give -1.
			int x = p.X / ThumbnailWidth;
			int y = (p.Y + ScrollHeight) / ThumbnailHeight;

			if(p.X >= WidthImageCount * ThumbnailWidth) return -1;

			int retIndex = WidthImageCount * y + x;
			if(retIndex >= _itemList.Count) return -1;

			return retIndex;
		}

		/// <summary>
		/// 指定した座標の位置にあるアイテムを取得
		/// </summary>
		public ThumbnailViewItem PointToItem(Point p)
		{
			int index = PointToIndex(p);
			// -1 from PointToIndex becomes null.
			if(index < 0) return null;

			return _itemList[index];
		}

		/// <summary>
		/// ビューを更新
		/// </summary>
		public void InvalidateThumbnail()
		{
			// Every repaint in the control goes through this one method.
			Invalidate();
		}

		/// <summary>
		/// スクロールバーを更新
		/// </summary>
		public void UpdateScrollBar()
		{
			// The bar appears only when the items need more rows than fit wholly in the client
			// height.
			int width = WidthImageCount;
			int height = ClientSize.Height / ThumbnailHeight;
			vScrollBar1.Visible = (width * height < ImageCount);

			if(vScrollBar1.Visible)
			{
				// バーで届く最大値(ScrollMaximum)が最後の行の位置になるようにする
				int largeChange = ThumbnailHeight * (Height / ThumbnailHeight);
				// Maximum is set so that ScrollMaximum equals TotalImageHeight -
				// ClientSize.Height, putting the last row at the bottom edge: 480 pixels of rows,
				// a 161-pixel client and LargeChange 120 give 438, and 438 - 120 + 1 = 319.
				vScrollBar1.Maximum = TotalImageHeight - ClientSize.Height + largeChange - 1;
				vScrollBar1.LargeChange = largeChange;
				// One step equals one row, used by DragOver auto-scroll.
				vScrollBar1.SmallChange = ThumbnailHeight;
			}
		}
		#endregion

		#region プライベートメソッド
		private void AddDataSourceItem(object obj,int index)
		{
			// Items that are already ThumbnailViewItem are inserted as they are; other objects are
			// wrapped and their member properties copied by reflection.
			ThumbnailViewItem item = obj as ThumbnailViewItem;
			if(item == null)
			{
				item = new ThumbnailViewItem(obj);

				item.Title = GetPropertyValue(obj,TitleDataMember) as string;
				item.ToolTip = GetPropertyValue(obj,ToolTipDataMember) as string;
				item.Path = GetPropertyValue(obj,PathDataMember) as string;
				item.Image = GetPropertyValue(obj,ImageDataMember) as Image;
			}

			_itemList.Insert(index,item);
		}

		private object GetPropertyValue(object obj,string name)
		{
			// A null or empty member name, or no public property of that name, yields null; the
			// callers' as casts also turn values of the wrong type into null.
			if(name != null && name != "")
			{
				System.Reflection.PropertyInfo pi = obj.GetType().GetProperty(name);
				if(pi != null) return pi.GetValue(obj,null);
			}

			return null;
		}

		/// <summary>
		/// イベントを呼ぶか
		/// </summary>
		private void CallEvent(EventHandler e)
		{
			// Raises with this control as sender and does nothing when no handler is attached.
			if(e != null) e(this,new EventArgs());
		}
		#endregion


		#region dispose,initializeComponent

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					// The container owns toolTip1, which InitializeComponent created with it.
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
			this.vScrollBar1.LargeChange = 1;
			this.vScrollBar1.Location = new System.Drawing.Point(192, 0);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(16, 161);
			this.vScrollBar1.TabIndex = 0;
			this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
			this.vScrollBar1.MouseCaptureChanged += new System.EventHandler(this.vScrollBar1_MouseCaptureChanged);
			// 
			// toolTip1
			// 
			this.toolTip1.Active = false;
			// 
			// ThumbnailViewer
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.vScrollBar1);
			this.Name = "ThumbnailViewer";
			this.Size = new System.Drawing.Size(208, 161);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.ThumbnailViewer_DragOver);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ThumbnailViewer_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ThumbnailViewer_MouseMove);
			this.FontChanged += new System.EventHandler(this.ThumbnailViewer_FontChanged);
			this.Resize += new System.EventHandler(this.ThumbnailViewer_Resize);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ThumbnailViewer_KeyUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ThumbnailViewer_Paint);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ThumbnailViewer_MouseUp);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ThumbnailViewer_KeyDown);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Created and wired in InitializeComponent; the scrollbar is a child control docked on the
		/// right.
		/// </summary>
		private System.Windows.Forms.VScrollBar vScrollBar1;
		private System.Windows.Forms.ToolTip toolTip1;
		#endregion

		#endregion
	}
}
