using System.Windows.Forms;

namespace RenvoVo.InformationSearchSystem
{
    /// <summary>
    /// サムネイル一覧の1行分の画像(画像が届いたらセルを再描画)
    /// </summary>
    public class ThumbnailListViewItem : PictureViewer.ImageViewItem
    {
        /// <summary>
        /// 画像の無い行で共有する項目
        /// </summary>
        public static readonly ThumbnailListViewItem Empty = new ThumbnailListViewItem(null);

        private DataGridViewCell _cell;

        public ThumbnailListViewItem(DataGridViewCell cell)
        {
            _cell = cell;
            ImageChanged += (sender, e) =>
            {
                if (_cell != null && _cell.DataGridView != null)
                {
                    _cell.DataGridView.InvalidateCell(_cell);
                }
            };
        }
    }
}
