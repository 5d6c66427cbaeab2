using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AmazonCheck.Tests
{
    // Item details: MainForm looks the selected item up (ItemLookup, Large + OfferFull) and gives it to its
    // ItemLookupPanels (ViewItem), which show the selected tab and fetch further review and offer pages.
    public class ItemDetailsTests
    {
        const int ImageTab = 0, DataTab = 1, ReviewTab = 2, MarketTab = 3;

        [Fact]
        public void DataTabShowsTheItemsAttributes()
        {
            using (Form form = new Form())
            {
                ItemLookupPanel panel = ShowPanel(form, DataTab);
                LookUp(panel, "4101010013");

                DataGridView grid = Find<DataGridView>(panel, "dataGridView_Data");
                Dictionary<string, string> rows = grid.Rows.Cast<DataGridViewRow>()
                    .GroupBy(r => (string)r.Cells[0].Value).ToDictionary(g => g.Key, g => (string)g.First().Cells[1].Value);
                Assert.Equal("吾輩は猫である", rows["タイトル"]);
                Assert.Equal("夏目漱石", rows["著作者"]);
                Assert.Equal("9784101010014", rows["ISBN-13"]);

                // A CD's track list shows without package dimensions
                LookUp(panel, "B0012ABC01");
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[0].Value == "ディスク1,Track1" && (string)r.Cells[1].Value == "青い空");
            }
        }

        // はじめてのC#プログラミング: 2 editorial reviews and 7 customer reviews, 5 a page.
        [Fact]
        public void ReviewsComePageAfterPageUpToMaxSearchReviewCount()
        {
            using (Form form = new Form())
            {
                ItemLookupPanel panel = ShowPanel(form, ReviewTab);
                DataGridView grid = Find<DataGridView>(panel, "dataGridView_Review");
                List<string> messages = LookUp(panel, "4873113059", grid);
                Assert.Equal(9, grid.Rows.Count);
                Assert.Contains("9件のレビュー", messages.Last());

                panel.MaxSearchReviewCount = 8;
                LookUp(panel, "4101010013", grid);
                messages = LookUp(panel, "4873113059", grid);
                Assert.Equal(8, grid.Rows.Count);
                Assert.Contains("表示制限", messages.Last());
            }
        }

        // 吾輩は猫である: 12 offers, 10 a page.
        [Fact]
        public void OffersComePageAfterPageUpToMaxSearchMarketCount()
        {
            using (Form form = new Form())
            {
                ItemLookupPanel panel = ShowPanel(form, MarketTab);
                DataGridView grid = Find<DataGridView>(panel, "dataGridView_Market");
                List<string> messages = LookUp(panel, "4101010013", grid);
                Assert.Equal(12, grid.Rows.Count);
                Assert.Contains("12件のオファー", messages.Last());

                panel.MaxSearchMarketCount = 11;
                LookUp(panel, "4873113059", grid);
                messages = LookUp(panel, "4101010013", grid);
                Assert.Equal(11, grid.Rows.Count);
                Assert.Contains("表示制限", messages.Last());
            }
        }

        // An offer set again, from a merchant after a seller, keeps only the merchant's id (the cart adds it by Id).
        [Fact]
        public void OfferSetAgainKeepsOnlyItsOwnSellerOrMerchant()
        {
            AmazonOffer offer = new AmazonOffer("4101010013", new Amazon.Offer { Seller = new Amazon.Seller { SellerId = "S1" } });
            offer.Offer = new Amazon.Offer { Merchant = new Amazon.Merchant { MerchantId = "M1" } };
            Assert.Null(offer.Id[AmazonIdType.SellerId]);
            Assert.Equal("M1", offer.Id[AmazonIdType.MerchantId]);
        }

        // Image tab: the PictureViewer gets all the item's images; next and previous go round them.
        [Fact]
        public void ImageTabGoesRoundTheItemsImages()
        {
            using (Form form = new Form())
            {
                ItemLookupPanel panel = ShowPanel(form, ImageTab);
                LookUp(panel, "4101010013");
                List<string> urls = panel.ViewItem.ImageSets[0].ImageSet.Select(s => s.LargeImage.URL).ToList();

                PictureViewer.PictureViewer viewer = Find<PictureViewer.PictureViewer>(panel, "pictureViewer1");
                ToolStrip tools = Find<ToolStrip>(viewer, "toolStrip1");
                Assert.Equal(2, urls.Count);
                Assert.Equal(urls, viewer.UrlList);
                Assert.Equal(urls[0], viewer.Url);
                tools.Items["toolStripButton_Front"].PerformClick();
                Assert.Equal(urls[1], viewer.Url);
                tools.Items["toolStripButton_Front"].PerformClick();
                Assert.Equal(urls[0], viewer.Url);
                tools.Items["toolStripButton_Back"].PerformClick();
                Assert.Equal(urls[1], viewer.Url);

                viewer.ClearUrlList();
                viewer.AddRangeUrlList(new string[0]);
                Assert.Null(viewer.Url);
            }
        }

        static ItemLookupPanel ShowPanel(Form form, int tab)
        {
            ItemLookupPanel panel = new ItemLookupPanel();
            panel.Dock = DockStyle.Fill;
            form.Controls.Add(panel);
            form.Show();
            panel.SelectedIndex = tab;
            return panel;
        }

        // As MainForm.LookUpItem and ItemLookupComplete: look the item up and show it; waits for the requests
        // the panel starts too (keyed by its grids).
        static List<string> LookUp(ItemLookupPanel panel, string asin, params object[] panelKeys)
        {
            return ServiceRequests.Run(() => AmazonSearchManager.Instance.ItemLookupRequest(asin,
                new string[] { "Large", "OfferFull" }, (response, lookup, args) =>
                {
                    panel.ViewItem = response.Items[0].Item[0];
                    return "looked up";
                }, null, panel), new object[] { panel }.Concat(panelKeys).ToArray());
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
