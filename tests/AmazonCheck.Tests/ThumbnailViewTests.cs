using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PictureViewer;
using Xunit;

namespace AmazonCheck.Tests
{
    // PictureViewer's ThumbnailView lists the items of its own list, or of a bound list, and scrolls through them.
    public class ThumbnailViewTests
    {
        public class Book
        {
            public string Title { get; set; }
        }

        [Fact]
        public void ShowsTheItemsOfItsOwnOrABoundList()
        {
            using (ThumbnailView view = new ThumbnailView())
            {
                view.ThumbnailViewItemList.Add(new ThumbnailViewItem("a", (Image)null, null, null));
                Assert.Equal(1, view.ImageCount);

                BindingList<Book> books = new BindingList<Book> { new Book { Title = "a" }, new Book { Title = "b" } };
                view.TitleDataMember = "Title";
                view.DataSource = new BindingSource(books, null);
                books[1] = new Book { Title = "c" };
                view.SelectIndex = 1;
                Assert.Equal("c", view.SelectItem.Title);
                Assert.Same(books[1], view.SelectItem.Tag);
            }
        }

        // The scroll bar's end (Maximum - LargeChange + 1, as far as a user can drag it) shows the last row.
        [Fact]
        public void ScrollBarReachesTheLastRow()
        {
            using (Form form = new Form())
            {
                ThumbnailView view = new ThumbnailView();
                view.Size = new Size(216, 300);
                form.Controls.Add(view);
                form.Show();
                for (int i = 0; i < 19; i++)
                {
                    view.ThumbnailViewItemList.Add(new ThumbnailViewItem(i.ToString(), (Image)null, null, null));
                }
                ScrollBar bar = view.Controls.OfType<VScrollBar>().Single();
                bar.Value = bar.Maximum - bar.LargeChange + 1;
                Assert.Equal(18, view.PointToIndex(new Point(0, view.ClientSize.Height - 1)));

                // the columns leave room for the scroll bar: at 210 wide one column of 100 fits beside it
                view.Width = 210;
                Assert.Equal(-1, view.PointToIndex(new Point(150, 0)));
            }
        }
    }
}
