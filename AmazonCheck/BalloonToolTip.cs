using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AmazonCheck
{
	internal class BalloonToolTip : IDisposable
	{
		#region フィールド

		private const int WM_DESTROY = 0x0002;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_TIMER = 0x0113;

		private const int TTM_TRACKACTIVATE = 0x0411;
		private const int TTM_TRACKPOSITION = 0x0412;
		private const int TTM_SETMAXTIPWIDTH = 0x0418;
		private const int TTM_UPDATE = 0x041D;
		private const int TTM_SETTITLEW = 0x0421;
		private const int TTM_ADDTOOLW = 0x0432;
		private const int TTM_SETTOOLINFOW = 0x0436;

		private const int TTF_IDISHWND = 0x0001;
		private const int TTF_SUBCLASS = 0x0010;
		private const int TTF_TRACK = 0x0020;
		private const int TTF_ABSOLUTE = 0x0080;
		private const int TTF_PARSELINKS = 0x1000;

		private string _title;
		private string _text;
		private System.Windows.Forms.ToolTipIcon _icon;
		private ContentAlignment _alignment = ContentAlignment.BottomCenter;
		private bool _isPositionAbsolute = true;
		private int _maxWidth = 250;
		private bool _isLButtonClose = true;
		private bool _active = true;
		
		private BalloonWindow _balloonWindow;
		private TOOLINFO _toolInfo;
		private bool _disposed;

		private bool _initialize; // 初期化中


		#endregion


		#region プロパティ



		public System.Windows.Forms.ToolTipIcon Icon
		{
			get 
			{
				return _icon;
			}
			set 
			{
				if (_icon != value || _initialize)
				{
					_icon = value;
					this.SetTitleAndIcon(this.Title, this.Icon);
					this.Update();
				}
			}
		}

		public string Title
		{
			get 
			{
				return _title;
			}
			set 
			{
				if (_title != value || _initialize)
				{
					_title = value;
					this.SetTitleAndIcon(this.Title, this.Icon);
					this.Update();
				}
			}
		}

		public string Text
		{
			get 
			{
				return _text;
			}
			set 
			{
				if (_text != value || _initialize)
				{
					_text = value;
					if (_balloonWindow.Handle != IntPtr.Zero)
					{
						_toolInfo.lpszText = this.Text;
						this.SetTOOLINFO(ref _toolInfo, TTM_SETTOOLINFOW);
						this.Update();
					}
				}
			}
		}

		public ContentAlignment Alignment
		{
			get 
			{
				return _alignment;
			}
			set 
			{
				if (_alignment != value || _initialize)
				{
					_alignment = value;
					if (_balloonWindow.Handle != IntPtr.Zero)
					{
						RECT rect = new RECT();
						NativeMethods.GetClientRect(_toolInfo.hwnd, ref rect);
						NativeMethods.ClientToScreen(_toolInfo.hwnd, ref rect);
						this.SetBalloonPosition(rect);
					}
				}
			}
		}

		public bool IsPositionAbsolute
		{
			get 
			{
				return _isPositionAbsolute;
			}
			set
			{
				if (_isPositionAbsolute != value)
				{
					_isPositionAbsolute = value;
					if (_balloonWindow.Handle != IntPtr.Zero)
					{
						if (this.IsPositionAbsolute)
						{
							// 絶対値
							_toolInfo.uFlags |= TTF_ABSOLUTE;
						}
						else
						{
							// 相対
							_toolInfo.uFlags &= ~TTF_ABSOLUTE;
						}
						this.SetTOOLINFO(ref _toolInfo, TTM_SETTOOLINFOW);
					}
				}
			}
		}

		public bool IsLButtonClose
		{
			get 
			{
				return _isLButtonClose;
			}
			set 
			{
				_isLButtonClose = value;
			}
		}

		public int MaxWidth
		{
			get 
			{
				return _maxWidth;
			}
			set 
			{
				if (_maxWidth != value || _initialize)
				{
					_maxWidth = value;
					if (_balloonWindow.Handle != IntPtr.Zero)
					{
						NativeMethods.SendMessage(_balloonWindow.Handle, TTM_SETMAXTIPWIDTH, 0, new IntPtr(_maxWidth));
						this.Update();
					}
				}
			}
		}

		public bool Active
		{
			get
			{
				return _active;
			}
			set
			{
				if (_active != value || _initialize)
				{
					_active = value;

					// 表示・非表示
					IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(_toolInfo));
					try
					{
						Marshal.StructureToPtr(_toolInfo, lParam, false);
						NativeMethods.SendMessage(_balloonWindow.Handle, TTM_TRACKACTIVATE, _active ? -1 : 0, lParam);
					}
					finally
					{
						Marshal.FreeHGlobal(lParam);
					}
				}
			}
		}

		public Point Location
		{
			set
			{
				int lParam = NativeMethods.MAKELONG(value.X, value.Y);
				NativeMethods.SendMessage(_balloonWindow.Handle, TTM_TRACKPOSITION, 0, new IntPtr(lParam));
			}
		}

		public bool IsDisposed
		{
			get
			{
				return _disposed;
			}
		}

		public bool Showed
		{
			get 
			{
				return _balloonWindow.Handle != IntPtr.Zero;
			}
		}
		#endregion

		#region イベント

		public event WindowProcEventHandler WindowProc;

		public event EventHandler BalloonClosing;

		public event EventHandler Disposed;

		#endregion

		#region コンストラクタ
		
		public BalloonToolTip()
		{
			_balloonWindow = new BalloonWindow();
			_balloonWindow.WindowProc += new WindowProcEventHandler(_balloonWindow_WindowProc);
		}

		~BalloonToolTip()
		{
			this.Dispose(false);
		}


		#endregion

		#region メソッド

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed && disposing)
			{
				this.Close();
				_disposed = true;
				if (this.Disposed != null)
				{
					this.Disposed(this, new EventArgs());
				}
			}
		}
		
		public void Show(System.Windows.Forms.Control control)
		{
			this.Show(control.Handle);
		}

		public void Show(IntPtr control)
		{
			this.Close();

			_initialize = true;

			try
			{
				CreateParams param = new CreateParams();
				param.ClassName = "tooltips_class32";
				param.Style = -2147483453;
				_balloonWindow.CreateHandle(param);

				//表示順前面
				NativeMethods.SetWindowPos(_balloonWindow.Handle, NativeMethods.HWND_TOPMOST, 0, 0, 0, 0, NativeMethods.SWP_NOACTIVATE | NativeMethods.SWP_NOMOVE | NativeMethods.SWP_NOSIZE);

				_toolInfo = new TOOLINFO();

				_toolInfo.cbSize = Marshal.SizeOf(this._toolInfo);
				_toolInfo.uId = _balloonWindow.Handle;
				_toolInfo.hwnd = control;
				_toolInfo.lpszText = this.Text;
				_toolInfo.uFlags = TTF_PARSELINKS | TTF_TRACK | TTF_SUBCLASS | TTF_IDISHWND;
				if (this.IsPositionAbsolute)
				{
					// 絶対値
					_toolInfo.uFlags |= TTF_ABSOLUTE;
				}
				
				// ツールチップ追加
				this.SetTOOLINFO(ref _toolInfo, TTM_ADDTOOLW);

				this.MaxWidth = this.MaxWidth;
				this.SetTitleAndIcon(this.Title, this.Icon);
				this.Alignment = this.Alignment;
				this.Active = this.Active;
			}
			finally
			{
				_initialize = false;
			}
		}


		public void Update()
		{
			// 再表示
			if (_balloonWindow.Handle != IntPtr.Zero)
			{
				NativeMethods.SendMessage(_balloonWindow.Handle, TTM_UPDATE, 0, IntPtr.Zero);
			}
		}

		private void Close()
		{
			_balloonWindow.DestroyHandle();
		}
		
		private void SetTitleAndIcon(string title, System.Windows.Forms.ToolTipIcon icon)
		{
			_title = title;
			_icon = icon;
			// タイトル・アイコンセット
			if (_balloonWindow.Handle != IntPtr.Zero)
			{
				IntPtr lParam = Marshal.StringToHGlobalAuto(this.Title);
				try
				{
					NativeMethods.SendMessage(_balloonWindow.Handle, TTM_SETTITLEW, (int)this.Icon, lParam);
				}
				finally
				{
					Marshal.FreeHGlobal(lParam);
				}
			}
		}
		
		private void SetTOOLINFO(ref TOOLINFO toolInfo, int message)
		{
			if (_balloonWindow.Handle != IntPtr.Zero)
			{
				IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(toolInfo));
				try
				{
					Marshal.StructureToPtr(toolInfo, lParam, false);
					NativeMethods.SendMessage(_balloonWindow.Handle, message, 0, lParam);
					_toolInfo = (TOOLINFO)Marshal.PtrToStructure(lParam, typeof(TOOLINFO));
				}
				finally
				{
					Marshal.FreeHGlobal(lParam);
				}
			}
		}

		private void SetBalloonPosition(RECT rect)
		{
			int x = 0;
			int y = 0;
			switch (_alignment)
			{
				case ContentAlignment.TopLeft:
					x = rect.left;
					y = rect.top;
					break;
				case ContentAlignment.TopCenter:
					x = rect.left + rect.right / 2;
					y = rect.top;
					break;
				case ContentAlignment.TopRight:
					x = rect.left + rect.right;
					y = rect.top;
					break;
				case ContentAlignment.MiddleLeft:
					x = rect.left;
					y = rect.top + rect.bottom / 2;
					break;
				case ContentAlignment.MiddleCenter:
					x = rect.left + rect.right / 2;
					y = rect.top + rect.bottom / 2;
					break;
				case ContentAlignment.MiddleRight:
					x = rect.left + rect.right;
					y = rect.top + rect.bottom / 2;
					break;
				case ContentAlignment.BottomLeft:
					x = rect.left;
					y = rect.top + rect.bottom;
					break;
				case ContentAlignment.BottomCenter:
					x = rect.left + rect.right / 2;
					y = rect.top + rect.bottom;
					break;
				case ContentAlignment.BottomRight:
					x = rect.left + rect.right;
					y = rect.top + rect.bottom;
					break;
				default:
					break;
			}
			this.Location = new Point(x, y);
		}

		private void _balloonWindow_WindowProc(object sender, ref Message m, CancelEventArgs e)
		{
			if (this.WindowProc != null)
			{
				this.WindowProc(this, ref m, e);
				if (e.Cancel) return;
			}
			
			switch (m.Msg)
			{
				case WM_DESTROY:
					if (this.BalloonClosing != null) this.BalloonClosing(this, new EventArgs());
					break;
				case WM_LBUTTONDOWN:
					if (this.IsLButtonClose)
					{
						this.Dispose();
						this.Close();
					}
					break;
				default:
					break;
			}
		}
		#endregion

	}

	public delegate void WindowProcEventHandler(object sender, ref Message m, CancelEventArgs e);
	
	// BalloonTooltip で使う構造体
	public struct TOOLINFO
	{
		public int cbSize;
		public int uFlags;
		public IntPtr hwnd;
		public IntPtr uId;
		public RECT rect;
		public IntPtr hinst;
		[MarshalAs(UnmanagedType.LPTStr)]
		public string lpszText;
		public uint lParam;
	}
	
	public struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}
}
