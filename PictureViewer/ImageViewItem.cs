using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.IO;
using System.Net;
using System.ComponentModel;

namespace PictureViewer
{
    public class ImageViewItem : INotifyPropertyChanged
    {

        class CallBackState : IDisposable
        {
            public string path;
            public Stream stream;
            public Size Size = Size.Empty;
            public byte[] buff = new byte[4096];
            public MemoryStream memoryStream = new MemoryStream();
            public long length = -1;
            public CallBackState(string p, Stream s, long l, Size size)
            {
                this.path = p; stream = s; length = l; Size = size;
            }
            public void Dispose()
            {
                stream.Close();
                memoryStream.Close();
            }
        }

        SynchronizationContext _synchronizationContext;
        bool _needCreate;
        bool _needDisposeImage;
        Image _image;
        string _path;
        ImageViewItemState _state;
        public ImageViewItem()
        {
            PropertyChanged += new PropertyChangedEventHandler(ImageViewItem_PropertyChanged);
        }
        public ImageViewItem(Image image)
            : this()
        {
            Image = image;
        }
        public ImageViewItem(string path)
            : this()
        {
            this.Path = path;
        }


        public bool NeedDisposeImage { get { return _needDisposeImage; } set { _needDisposeImage = value; } }
        public Image Image
        {
            get { return _image; }
            set
            {
                State = ImageViewItemState.Normal;
                if (_image != value)
                {
                    if (ImageChanging != null) ImageChanging(this, new EventArgs());
                    if (_image != null && NeedDisposeImage)
                        _image.Dispose();
                    _needCreate = false;
                    _image = value;
                    _path = null;
                    CallPropertyChangedEvent("Image");
                    CallPropertyChangedEvent("Path");
                }
            }
        }

        Image PrivateImage
        {
            get { return _image; }
            set
            {
                if (_image != value)
                {
                    if (_image != null && NeedDisposeImage)
                        _image.Dispose();
                    _image = value;
                    _needCreate = false;
                    
                    CallPropertyChangedEvent("Image");
                }
            }
        }
        public string Path
        {
            get { return _path; }
            set
            {
                if (_path != value)
                {
                    _path = value;
                    _needCreate = true;
                    CallPropertyChangedEvent("Path");
                }
            }
        }

        public ImageViewItemState State
        {
            get { return _state; }
            private set
            {
                if (_state != value)
                {
                    _state = value;
                    CallPropertyChangedEvent("State");
                }
            }
        }

        [Browsable(true)]
        public event AsyncCompletedEventHandler LoadCompleted;
        [Browsable(true)]
        public event ProgressChangedEventHandler LoadProgressChanged;
        [Browsable(true)]
        public event EventHandler StateChanged;
        [Browsable(true)]
        public event EventHandler ImageChanged;
        [Browsable(true)]
        public event EventHandler ImageChanging;

        void ImageViewItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "State":
                    if (StateChanged != null)
                        StateChanged(this, new EventArgs());
                    break;
                case "Image":
                    if (ImageChanged != null)
                        ImageChanged(this, new EventArgs());
                    break;
            }
        }

        /// <summary>
        /// 创建图片
        /// </summary>
        /// <param name="wait">是否等待图片创建完成</param>
        public void CreateImage(bool wait)
        {
            CreateImage(wait, Size.Empty);
        }
        /// <summary>
        /// 创建图片
        /// </summary>
        /// <param name="wait">是否等待图片创建完成</param>
        /// <param name="size">生成图片时要压缩到的最大尺寸，为空时不做压缩</param>
        public void CreateImage(bool wait, Size size)
        {
            if (!_needCreate) return;
            _needCreate = false;
            _synchronizationContext = SynchronizationContext.Current;
            if (_synchronizationContext == null)
            {
                _synchronizationContext = new SynchronizationContext();
            }
            try
            {
                Uri uri = new Uri(Path);
                if (wait)
                {
                    if (uri.IsFile)
                    {
                        PrivateImage = GetThumbnail(new Bitmap(Path), size);
                    }
                    else
                    {
                        using (WebClient webClient = new WebClient())
                        {
                            using (Stream stream = webClient.OpenRead(uri))
                            {
                                // Bitmapは元のストリームを使い続けるので､閉じないメモリにコピーする
                                MemoryStream memoryStream = new MemoryStream();
                                stream.CopyTo(memoryStream);
                                memoryStream.Position = 0;
                                PrivateImage = GetThumbnail(new Bitmap(memoryStream), size);
                            }
                        }
                    }
                    PostCompleted(null, false, false);
                }
                else
                {
                    State = ImageViewItemState.Loading;
                    if (uri.IsFile)
                    {
                        FileStream stream = new FileStream(Path, FileMode.Open, FileAccess.Read);
                        PostChanged(0, stream.Length, false);
                        CallBackState state = new CallBackState(Path, stream, stream.Length, size);
                        stream.BeginRead(state.buff, 0, state.buff.Length, ReadCallBack, state);
                    }
                    else
                    {
                        new ParameterizedThreadStart(WebClientThreadCallBack).BeginInvoke(new object[]{
                            Path,size
                        }, null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                PostCompleted(ex, false, false);
                PrivateImage = null;
            }
        }

        public void CancelAsync()
        {
            Path = null;
        }

        object SafelyOperated(Delegate process, bool async)
        {
            return SafelyOperated(process, async, null);
        }
        object SafelyOperated(Delegate process, bool async, params object[] args)
        {
            if (process == null)
                throw new ArgumentNullException("process");
            if (async)
            {
                try
                {
                    object res = null;
                    _synchronizationContext.Send(o =>
                    {
                        res = process.DynamicInvoke(args);
                    }, null);
                    return res;
                }catch(InvalidOperationException)
                {
                    return null;
                }
            }
            else
            {
                return process.DynamicInvoke(args);
            }
        }

        void PostCompleted(Exception error, bool cancelled, bool async)
        {
            SafelyOperated(new MethodInvoker(
                  delegate()
                  {
                      if (cancelled == false)
                      {
                          if (error != null)
                          {
                              State = ImageViewItemState.Error;
                          }
                          else
                          {
                              State = ImageViewItemState.Normal;
                          }
                      }
                      if (LoadCompleted != null)
                      {
                          AsyncCompletedEventArgs e =
                              new AsyncCompletedEventArgs(
                                  error, cancelled, null);
                          LoadCompleted(this, e);

                      }
                }), async);
        }

        void PostChanged(long position, long maxLength, bool async)
        {
            SafelyOperated(new MethodInvoker(
                delegate()
                {
                    if (maxLength != -1 && LoadProgressChanged != null)
                    {
                        int progress = (int)(100 * ((float)position / maxLength));
                        LoadProgressChanged(this, new ProgressChangedEventArgs(progress, null));
                    }
                }), async);
        }


        void ReadCallBack(IAsyncResult result)
        {
            CallBackState state = null;
            int count;
            try
            {
                state = (CallBackState)result.AsyncState;
                string path = null;
                SafelyOperated(new MethodInvoker(delegate()
                {
                    if(Path!=null)
                        path = (string)Path.Clone();
                }), true);
                
                count = state.stream.EndRead(result);
                if (count > 0)
                {
                    state.memoryStream.Write(state.buff, 0, count);
                    PostChanged(state.memoryStream.Position, state.length, true);
                    if (!state.path.Equals(path))
                    {
                        state.Dispose();
                        PostCompleted(null, true, true);
                    }
                    else
                    {
                        state.stream.BeginRead(state.buff, 0, state.buff.Length, ReadCallBack, state);
                    }
                }
                else
                {
                    if (state.path.Equals(path))
                    {
                        state.memoryStream.Position = 0;
                        
                        Image image = GetThumbnail(new Bitmap(new MemoryStream(state.memoryStream.ToArray())), state.Size);
                        SafelyOperated(new MethodInvoker(delegate()
                        {
                            PrivateImage = image;
                            
                        }), true);
                    }
                    state.Dispose();
                    PostCompleted(null, !state.path.Equals(path), true);
                }
            }
            catch (Exception ex)
            {
                if (state != null) state.Dispose();
                PostCompleted(ex, false, true);
            }
        }

        void WebClientThreadCallBack(object o)
        {
            try
            {
                string path = (string)((object[])o)[0];
                Size size = (Size)((object[])o)[1];
                WebRequest request = WebRequest.Create(path);
                request.GetResponse();
                WebResponse response = request.GetResponse();
                Stream stream = response.GetResponseStream();
                CallBackState state = new CallBackState(path, stream, response.ContentLength, size);
                PostChanged(0, response.ContentLength, true);
                stream.BeginRead(state.buff, 0, state.buff.Length, ReadCallBack, state);
            }
            catch (Exception ex)
            {
                PostCompleted(ex, false, true);
            }
        }

        static Image GetThumbnail(Image image,Size size)
        {
            if (image == null) return null;
            if (size == Size.Empty)
                return image;
            float scale;
            float hRatio = (float)size.Width / image.Width;
            float vRatio = (float)size.Height / image.Height;
            scale = hRatio < vRatio ? (hRatio != 0 ? hRatio : vRatio) : (vRatio != 0 ? vRatio : hRatio);
            if (scale < 1)
            {
                Image thumbnail = image.GetThumbnailImage((int)(image.Width * scale), (int)(image.Height * scale), null, IntPtr.Zero);
                image.Dispose();
                return thumbnail;
            }
            return image;
        }

        protected void CallPropertyChangedEvent(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ImageViewItem Clone()
        {
            ImageViewItem item = (ImageViewItem)GetType().GetConstructor(new Type[]{}).Invoke(null);
            item.Path = Path;
            if(Image != null)
            {
                if (NeedDisposeImage)
                    item.PrivateImage = (Image)Image.Clone();
                else
                    item.PrivateImage = Image;
            }
            return item;
        }



    }
    public class ThumbnailViewItem : ImageViewItem
    {
        private string _title;
        private string _toolTip;
        private object _tag;
        public ThumbnailViewItem(string title,string path, string tooltip, object tag)
            : base(path)
        {
            _title = title;
            _tag = tag;
            _toolTip = tooltip;
        }
        public ThumbnailViewItem(string title,Image image, string tooltip,object tag)
            : base(image)
        {
            _title = title;
            _tag = tag;
            _toolTip = tooltip;
        }
        public ThumbnailViewItem(object tag)
        {
            _tag = tag;
        }

        public ThumbnailViewItem()
        {
        }

        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    CallPropertyChangedEvent("Title");
                }
            }
        }
        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                if (_toolTip != value)
                {
                    _toolTip = value;
                    CallPropertyChangedEvent("ToolTip");
                }
            }
        }
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public ThumbnailViewItem Clone()
        {
            ThumbnailViewItem item = (ThumbnailViewItem)base.Clone();
            item.Title = Title;
            item.Tag = Tag;
            item.ToolTip = ToolTip;
            return item;
        }
    }

    public class ThumbnailViewItemList : BindingList<ThumbnailViewItem>
    {
        public ThumbnailViewItemList()
            : base()
        {
        }
    }
}
