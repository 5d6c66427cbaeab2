/*
 * Shows one product item, taken from an item lookup response, across four tabs: images, a grid of
 * label/value rows, reviews, and marketplace offers. Assigning ViewItem raises PropertyChanged and
 * calls UpdateView, which renders only the selected tab and then rewrites three tab captions with
 * counts read from the item's own metadata. Each tab keeps the ASIN it last rendered, so returning
 * to a tab for the same item does not rebuild it. The review and offer tabs load the first page
 * from the item itself, then chain further page requests through AmazonSearchManager; the
 * callbacks drop responses once a different item is shown. SuspendView holds off rendering until
 * it is cleared, and offer rows can be copied, opened, dragged or added to a Cart.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Web;
using AmazonCheck.Amazon;

namespace AmazonCheck
{
    public partial class ItemLookupPanel : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The tab pages that UpdateView compares against, and the grids and binding sources used
        /// below, exist only after InitializeComponent has run.
        /// </summary>
        public ItemLookupPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds each grid to its list once, then renders any ViewItem that was assigned before the
        /// control finished loading.
        /// </summary>
        private void ItemLookupPanel_Load(object sender, EventArgs e)
        {
            pictureViewer1.NeedDisposeImage = true;

            // With column generation off, each grid shows only the columns defined in the
            // designer, not one column per property of the bound type.
            dataGridView_Review.AutoGenerateColumns = false;
            // Each binding source is bound here to a list instance that later loading only clears
            // and appends to and never replaces, so this binding stays valid for the control's
            // lifetime.
            bindingSource_Review.DataSource = _reviewList;
            dataGridView_Market.AutoGenerateColumns = false;
            bindingSource_Market.DataSource = _offerList;

            // Returns at once when no item has been assigned yet.
            UpdateView();
        }

        /// <summary>
        /// UpdateView renders only the selected tab, so switching tabs is what renders a page that
        /// was hidden when the item changed; the per-tab ASIN fields make this a no-op when that
        /// page already shows the current item.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Copies the selected page's size onto every tab page, the selected one included, so all
        /// pages share the size of the visible page.
        /// </summary>
        private void tabPage_Resize(object sender, EventArgs e)
        {
            for (int i = 0; i != tabControl1.TabCount; i++)
            {
                tabControl1.TabPages[i].Size = tabControl1.TabPages[tabControl1.SelectedIndex].Size;
            }
        }

        #region プロパティ
        #region INotifyPropertyChanged メンバ
        /// <summary>
        /// Raised by the setters of ViewItem, MaxSearchMarketCount, MaxSearchReviewCount and
        /// DoubleClickMarketAction, and only when the value actually changes; Cart, SelectedIndex,
        /// SuspendView and the splitter properties never raise it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given property name and does nothing when no handler is
        /// attached.
        /// </summary>
        private void CallPropertyChangedEvent(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }


        #endregion

        /// <summary>
        /// Backing field for ViewItem, also read directly by the page callbacks to tell whether a
        /// response still belongs to the item on show.
        /// </summary>
        private Amazon.Item _viewItem;
        /// <summary>
        /// Bindable, so a form can data-bind the shown item, and hidden from the designer's
        /// property grid.
        /// </summary>
        [Bindable(true)]
        [Browsable(false)]
        public Amazon.Item ViewItem
        {
            get
            {
                return _viewItem;
            }
            set
            {
                // Reference comparison: assigning the same instance again does nothing at all. A
                // different instance with the same ASIN gets past this check, but the per-tab ASIN
                // checks then skip rebuilding pages already rendered for that ASIN.
                if (_viewItem != value)
                {
                    _viewItem = value;
                    CallPropertyChangedEvent("ViewItem");
                    // Handlers are notified before the view refreshes; while SuspendView is true
                    // the value is stored and only the event fires.
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Target for the market "cart" action; while it is null, Market_Cart does nothing.
        /// </summary>
        private Cart _cart;
        [Bindable(false)]
        [Browsable(false)]
        public Cart Cart
        {
            get
            {
                return _cart;
            }
            set
            {
                _cart = value;
            }
        }

        /// <summary>
        /// Passes straight through to the tab control; changing the index fires the tab control's
        /// SelectedIndexChanged, which calls UpdateView for the newly chosen page.
        /// </summary>
        [Bindable(false)]
        [Browsable(false)]
        [DefaultValue(0)]
        public int SelectedIndex
        {
            get
            {
                return tabControl1.SelectedIndex;
            }
            set
            {
                tabControl1.SelectedIndex = value;
            }
        }

        /// <summary>
        /// While true, UpdateView returns without touching any tab, so ViewItem keeps only the
        /// latest assigned item.
        /// </summary>
        private bool _suspendView;
        /// <summary>
        /// アイテムが変化してもビューを更新しないように。ビューを変更してButtonを押下した際などで一時保存したい場合に使用
        /// </summary>
        [Bindable(false)]
        [Browsable(false)]
        [DefaultValue(false)]
        public bool SuspendView
        {
            get
            {
                return _suspendView;
            }
            set
            {
                if (_suspendView != value)
                {
                    _suspendView = value;

                    // Only the change from true to false refreshes, and it renders the item
                    // assigned last; turning suspension on leaves the current display untouched.
                    if (!_suspendView)
                    {
                        UpdateView();
                    }
                }
            }
        }


        /// <summary>
        /// Reads and writes the split container directly; the DefaultValue attribute only tells the
        /// designer when to skip serializing the value and does not set it.
        /// </summary>
        [Bindable(false)]
        [Browsable(true)]
        [DefaultValue(125)]
        public int ReviewSplitterDistance
        {
            get
            {
                return splitContainer_Review.SplitterDistance;
            }
            set
            {
                splitContainer_Review.SplitterDistance = value;
            }
        }

        /// <summary>
        /// Same pass-through as ReviewSplitterDistance, for the market tab's split container.
        /// </summary>
        [Bindable(false)]
        [Browsable(true)]
        [DefaultValue(125)]
        public int MarketSplitterDistance
        {
            get
            {
                return splitContainer_Market.SplitterDistance;
            }
            set
            {
                splitContainer_Market.SplitterDistance = value;
            }
        }

        /// <summary>
        /// Both lists are bound in the Load handler, cleared when their tab switches to a new ASIN,
        /// and appended to by the lookup callbacks page by page.
        /// </summary>
        private SortableBindingList<AmazonOffer> _offerList = new SortableBindingList<AmazonOffer>();
        private SortableBindingList<AmazonReview> _reviewList = new SortableBindingList<AmazonReview>();

        /// <summary>
        /// Upper limit on offers loaded for one item; loading stops with an AmazonCheckException
        /// once the offer list reaches this count.
        /// </summary>
        private int _maxSearchMarketCount = 100;
        [Browsable(false)]
        [Bindable(true)]
        public int MaxSearchMarketCount
        {
            get
            {
                return _maxSearchMarketCount;
            }
            set
            {
                if (_maxSearchMarketCount != value)
                {
                    _maxSearchMarketCount = value;
                    CallPropertyChangedEvent("MaxSearchMarketCount");
                }
            }
        }

        /// <summary>
        /// Upper limit on entries in the review list; editorial reviews occupy the same list, so
        /// they use up part of this limit.
        /// </summary>
        private int _maxSearchReviewCount = 10;
        [Bindable(true)]
        [Browsable(false)]
        public int MaxSearchReviewCount
        {
            get
            {
                return _maxSearchReviewCount;
            }
            set
            {
                if (_maxSearchReviewCount != value)
                {
                    _maxSearchReviewCount = value;
                    CallPropertyChangedEvent("MaxSearchReviewCount");
                }
            }
        }

        /// <summary>
        /// Chooses what a double-click on a market grid cell does; DoubleClickMarketAction.Cart is
        /// the starting value.
        /// </summary>
        private DoubleClickAction _doubleClickMarketAction = DoubleClickAction.Cart;
        [Bindable(true)]
        [Browsable(false)]
        [DefaultValue(DoubleClickAction.Cart)]
        public DoubleClickAction DoubleClickMarketAction
        {
            get
            {
                return _doubleClickMarketAction;
            }
            set
            {
                if (_doubleClickMarketAction != value)
                {
                    _doubleClickMarketAction = value;
                    CallPropertyChangedEvent("DoubleClickMarketAction");
                }
            }
        }

        #endregion

        /// <summary>
        /// Needs a non-null item and no suspension. Only the selected tab's content is rebuilt, but
        /// the three count captions are rewritten on every call that gets past both checks.
        /// </summary>
        private void UpdateView()
        {
            if (ViewItem == null)
            {
                return;
            }
            if (SuspendView)
            {
                return;
            }

            if (tabControl1.SelectedTab == tabPageImage)
            {
                UpdateImageView(ViewItem);
            }
            else if (tabControl1.SelectedTab == tabPageData)
            {
                UpdateDataView(ViewItem);
            }
            else if (tabControl1.SelectedTab == tabPageReview)
            {
                UpdateReviewView(ViewItem);
            }
            else if (tabControl1.SelectedTab == tabPageMarket)
            {
                UpdateMarketView(ViewItem);
            }
            // Captions go to tab indexes 0, 2 and 3 and use counts reported by the item, not rows
            // loaded; an item reporting 40 reviews captions 40 even when the review limit stops
            // loading at 10. Index 1 keeps its designer caption.
            tabControl1.TabPages[0].Text = string.Format("画像({0})", GetViewImageCount(ViewItem));
            tabControl1.TabPages[2].Text = string.Format("レビュー({0})", GetViewReviewCount(ViewItem));
            tabControl1.TabPages[3].Text = string.Format("マーケット({0})", GetViewMarketCount(ViewItem));

        }

        #region Image
        /// <summary>
        /// ASIN last rendered in the image tab; UpdateImageView returns early while it matches.
        /// </summary>
        private string _imageAsin;

        /// <summary>
        /// Collects one URL per image set, taking the largest size present, and hands them to the
        /// viewer; with no ImageSets it falls back to the item's own images and yields at most one
        /// URL.
        /// </summary>
        private void UpdateImageView(Amazon.Item item)
        {
            if (item.ASIN == _imageAsin)
            {
                return;
            }
            // Recorded before loading, so a later call for the same ASIN returns early even when
            // this one found no images.
            _imageAsin = item.ASIN;

            // The viewer is emptied first so an item without images does not leave the previous
            // item's pictures on show.
            pictureViewer1.ClearUrlList();

            if (item == null)
            {
                return;
            }

            List<string> urlList = new List<string>();

            if (item.ImageSets != null)
            {
                foreach (ItemImageSets itemImageSets in item.ImageSets)
                {
                    foreach (ImageSet imageSet in itemImageSets.ImageSet)
                    {
                        Amazon.Image i = null;
                        // Large wins, Medium is taken only if no Large was found, Small only if
                        // neither; a set holding Medium and Small yields its Medium URL.
                        if (imageSet.LargeImage != null)
                        {
                            i = imageSet.LargeImage;
                        }
                        if (imageSet.MediumImage != null && i == null)
                        {
                            i = imageSet.MediumImage;
                        }
                        if (imageSet.SmallImage != null && i == null)
                        {
                            i = imageSet.SmallImage;
                        }

                        if (i != null)
                        {
                            urlList.Add(i.URL);
                        }
                    }
                }
            }
            else
            {
                // Fallback when the item has no image sets: the same Large, Medium, Small priority
                // applied to the item's own image fields.
                Amazon.Image i = null;
                if (item.LargeImage != null)
                {
                    i = item.LargeImage;
                }
                if (item.MediumImage != null && i == null)
                {
                    i = item.MediumImage;
                }
                if (item.SmallImage != null && i == null)
                {
                    i = item.SmallImage;
                }

                if (i != null)
                {
                    urlList.Add(i.URL);
                }
            }


            string[] urlArray;
            // The viewer is only called when at least one URL was collected.
            if ((urlArray = urlList.ToArray()) != null && urlArray.Length > 0)
            {
                pictureViewer1.AddRangeUrlList(urlArray);
            }
        }
        #endregion

        #region Data

        /// <summary>
        /// ASIN last rendered in the data grid; UpdateDataView returns early while it matches.
        /// </summary>
        private string _dataAsin;
        /// <summary>
        /// Rebuilds the grid as rows of caption and value, one row per attribute that is present
        /// and one row per entry of multi-valued attributes, so the row count varies from item to
        /// item. ItemAttributes is read without a null check throughout, so the item must carry it.
        /// </summary>
        private void UpdateDataView(Amazon.Item item)
        {
            if (item.ASIN == _dataAsin)
            {
                return;
            }
            _dataAsin = item.ASIN;

            // Rows are added directly rather than bound, so the previous item's rows must be
            // removed by hand.
            dataGridView_Data.Rows.Clear();
            if (item == null)
            {
                return;
            }

            if (item.ItemAttributes.Title != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "タイトル", item.ItemAttributes.Title });
            }
            if (item.ASIN != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "Asin", item.ASIN });
            }
            if (item.ItemAttributes.ISBN != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "ISBN", item.ItemAttributes.ISBN });
            }
            // For items whose ProductGroup is "Book", the EAN is also converted by IDConverter to
            // a 10-digit ISBN and repeated as ISBN-13, so such a book can show both this row and
            // the ISBN row above.
            if (item.ItemAttributes.EAN != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "EAN", item.ItemAttributes.EAN });
                if (item.ItemAttributes.ProductGroup != null && item.ItemAttributes.ProductGroup == "Book")
                {
                    dataGridView_Data.Rows.Add(new string[] { "ISBN", IDConverter.ISBN13toISBN10(item.ItemAttributes.EAN) });
                    dataGridView_Data.Rows.Add(new string[] { "ISBN-13", item.ItemAttributes.EAN });
                }
            }
            if (item.ItemAttributes.ProductGroup != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "ジャンル", item.ItemAttributes.ProductGroup });
            }
            // Serialized value types carry a separate Specified flag; the rating is shown only
            // when the flag is set, since an unset rating would otherwise read as 0.
            if (item.CustomerReviews != null && item.CustomerReviews.AverageRatingSpecified)
            {
                dataGridView_Data.Rows.Add(new string[] { "お勧め度", item.CustomerReviews.AverageRating.ToString() });
            }

            if (item.ItemAttributes.Actor != null)
            {
                foreach (string s in item.ItemAttributes.Actor)
                {
                    dataGridView_Data.Rows.Add(new string[] { "出演者", s });
                }
            }

            if (item.ItemAttributes.Artist != null)
            {
                foreach (string s in item.ItemAttributes.Artist)
                {
                    dataGridView_Data.Rows.Add(new string[] { "アーティスト", s });
                }
            }
            if (item.ItemAttributes.Author != null)
            {
                foreach (string s in item.ItemAttributes.Author)
                {
                    dataGridView_Data.Rows.Add(new string[] { "著作者", s });
                }
            }
            if (item.ItemAttributes.Creator != null)
            {
                foreach (ItemAttributesCreator t in item.ItemAttributes.Creator)
                {
                    // Each creator gets its own row whose caption carries that creator's role.
                    dataGridView_Data.Rows.Add(new string[] { string.Format("作成･{0}", t.Role), t.Value });
                }
            }

            if (item.SalesRank != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "セールスランク", item.SalesRank });
            }

            if (item.ItemAttributes.ListPrice != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "定価", item.ItemAttributes.ListPrice.FormattedPrice });
            }

            // Only offers whose merchant id equals the fixed id string produce the Amazon-labelled
            // rows; every listing of a matching offer adds its own rows, and the points row, read
            // from the offer, repeats once per listing.
            if (item.Offers != null && item.Offers.Offer != null)
            {
                foreach (AmazonCheck.Amazon.Offer o in item.Offers.Offer)
                {
                    if (o.Merchant != null && "AN1VRQENFRJN5" == o.Merchant.MerchantId)
                    {
                        foreach (AmazonCheck.Amazon.OfferListing l in o.OfferListing)
                        {
                            if (l.Price != null)
                            {
                                dataGridView_Data.Rows.Add(new string[] { "Amazon価格", l.Price.FormattedPrice });
                            }
                            if (o.LoyaltyPoints != null && o.LoyaltyPoints.TypicalRedemptionValue != null)
                            {
                                dataGridView_Data.Rows.Add(new string[] { "Amazonポイント", o.LoyaltyPoints.TypicalRedemptionValue.FormattedPrice });
                            }
                            if (l.PercentageSaved != null)
                            {
                                dataGridView_Data.Rows.Add(new string[] { "Amazon割引率", string.Format("{0}%Off", l.PercentageSaved) });
                            }
                            if (l.Availability != null)
                            {
                                dataGridView_Data.Rows.Add(new string[] { "Amazon発送可能状況", l.Availability });
                            }
                            if (l.Quantity != null)
                            {
                                // A reported quantity of "-1" is shown as unknown instead of the
                                // raw number.
                                dataGridView_Data.Rows.Add(new string[] { "Amazon在庫数", l.Quantity == "-1" ? "不明" : l.Quantity });
                            }
                        }
                    }

                }
            }

            // Lowest-price rows come first, then seller counts; a count row appears only when its
            // lowest price is present, so TotalUsed without LowestUsedPrice adds nothing.
            if (item.OfferSummary != null)
            {
                if (item.OfferSummary.LowestNewPrice != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "新品最低価格", item.OfferSummary.LowestNewPrice.FormattedPrice });
                }
                if (item.OfferSummary.LowestUsedPrice != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "中古最低価格", item.OfferSummary.LowestUsedPrice.FormattedPrice });
                }
                if (item.OfferSummary.LowestCollectiblePrice != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "コレクター品最低価格", item.OfferSummary.LowestCollectiblePrice.FormattedPrice });
                }
                if (item.OfferSummary.LowestRefurbishedPrice != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "再生品最低価格", item.OfferSummary.LowestRefurbishedPrice.FormattedPrice });
                }
                if (item.OfferSummary.LowestNewPrice != null && item.OfferSummary.TotalNew != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "新品販売者数", item.OfferSummary.TotalNew });
                }
                if (item.OfferSummary.LowestUsedPrice != null && item.OfferSummary.TotalUsed != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "中古販売者数", item.OfferSummary.TotalUsed });
                }
                if (item.OfferSummary.LowestCollectiblePrice != null && item.OfferSummary.TotalCollectible != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "コレクター品販売者数", item.OfferSummary.TotalCollectible });
                }
                if (item.OfferSummary.LowestRefurbishedPrice != null && item.OfferSummary.TotalRefurbished != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "再生品販売者数", item.OfferSummary.TotalRefurbished });
                }
            }

            if (item.ItemAttributes.NumberOfPages != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "ページ数", item.ItemAttributes.NumberOfPages });
            }

            if (item.ItemAttributes.Edition != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "Version", item.ItemAttributes.Edition });
            }

            if (item.ItemAttributes.NumberOfDiscs != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "ディスク枚数", item.ItemAttributes.NumberOfDiscs });
            }

            if (item.ItemAttributes.Model != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "モデル", item.ItemAttributes.Model });
            }
            if (item.ItemAttributes.Label != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "レーベル", item.ItemAttributes.Label });
            }
            if (item.ItemAttributes.Manufacturer != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "発売元", item.ItemAttributes.Manufacturer });
            }
            if (item.ItemAttributes.Brand != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "ブランド", item.ItemAttributes.Brand });
            }
            if (item.ItemAttributes.Studio != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "スタジオ", item.ItemAttributes.Studio });
            }
            if (item.ItemAttributes.Binding != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "形態", item.ItemAttributes.Binding });
            }

            if (item.ItemAttributes.NumberOfItems != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "商品点数", item.ItemAttributes.NumberOfItems });
            }
            if (item.ItemAttributes.ReleaseDate != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "発売日", item.ItemAttributes.ReleaseDate });
            }
            if (item.ItemAttributes.PublicationDate != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "出版日", item.ItemAttributes.PublicationDate });
            }

            if (item.ItemAttributes.Platform != null)
            {
                foreach (string s in item.ItemAttributes.Platform)
                {
                    dataGridView_Data.Rows.Add(new string[] { "プラットフォーム", s });
                }
            }

            if (item.ItemAttributes.ReadingLevel != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "レーティングレベル", item.ItemAttributes.ReadingLevel });
            }

            if (item.ItemAttributes.Color != null)
            {
                dataGridView_Data.Rows.Add(new string[] { "カラー", item.ItemAttributes.Color });
            }

            // Each present dimension becomes one row formatted as value, space, units.
            if (item.ItemAttributes.PackageDimensions != null)
            {
                if (item.ItemAttributes.PackageDimensions.Weight != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "重さ", string.Format("{0} {1}", item.ItemAttributes.PackageDimensions.Weight.Value, item.ItemAttributes.PackageDimensions.Weight.Units) });
                }
                if (item.ItemAttributes.PackageDimensions.Height != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "高さ", string.Format("{0} {1}", item.ItemAttributes.PackageDimensions.Height.Value, item.ItemAttributes.PackageDimensions.Height.Units) });
                }
                if (item.ItemAttributes.PackageDimensions.Width != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "横幅", string.Format("{0} {1}", item.ItemAttributes.PackageDimensions.Width.Value, item.ItemAttributes.PackageDimensions.Width.Units) });
                }
                if (item.ItemAttributes.PackageDimensions.Length != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "長さ", string.Format("{0} {1}", item.ItemAttributes.PackageDimensions.Length.Value, item.ItemAttributes.PackageDimensions.Length.Units) });
                }
            }

            // Track captions combine disc and track number, so track 3 of disc 1 is captioned
            // ディスク1,Track3.
            if (item.Tracks != null)
            {
                foreach (TracksDisc d in item.Tracks)
                {
                    foreach (TracksDiscTrack t in d.Track)
                    {
                        dataGridView_Data.Rows.Add(new string[] { string.Format("ディスク{0},Track{1}", d.Number, t.Number), t.Value });
                    }
                }
            }

            // The adult row appears only when the flag is both specified and true; a false or
            // unspecified flag adds no row.
            if (item.ItemAttributes.IsAdultProductSpecified && item.ItemAttributes.IsAdultProduct)
            {
                dataGridView_Data.Rows.Add(new string[] { "アダルト商品", "Yes" });
            }

            {
                // Release state is shown only when the preannounce flag was specified, as either
                // pre-release or released.
                if (item.ItemAttributes.IsPreannounceSpecified)
                {
                    string release = item.ItemAttributes.IsPreannounce ? "リリース前" : "リリース済み";
                    dataGridView_Data.Rows.Add(new string[] { "リリース", release });
                }
                // NumberOfItems and ReadingLevel were already added above under other captions, so
                // an item having them gets two rows for each value.
                if (item.ItemAttributes.NumberOfItems != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "個数", item.ItemAttributes.NumberOfItems });
                }
                if (item.ItemAttributes.ReadingLevel != null)
                {
                    dataGridView_Data.Rows.Add(new string[] { "対象年齢", item.ItemAttributes.ReadingLevel });
                }

                {
                    // Ages in months under 12 stay in months and larger ones are shown in years: 6
                    // months gives 6ヶ月以下 and 18 months gives 18 / 12 = 1.5, shown as 1.5歳以下. Any
                    // other unit is shown as value and unit unchanged.
                    if (item.ItemAttributes.ManufacturerMaximumAge != null)
                    {
                        string display;
                        switch (item.ItemAttributes.ManufacturerMaximumAge.Units)
                        {
                            case "months":
                                float m = float.Parse(item.ItemAttributes.ManufacturerMaximumAge.Value.ToString());

                                if (m < 12)
                                {
                                    display = string.Format("{0}ヶ月以下", m.ToString());
                                }
                                else
                                {
                                    display = string.Format("{0}歳以下", (m / 12d).ToString());
                                }
                                break;


                            default:
                                display = string.Format("{0} {1}", item.ItemAttributes.ManufacturerMaximumAge.Value, item.ItemAttributes.ManufacturerMaximumAge.Units);
                                break;
                        }

                        dataGridView_Data.Rows.Add(new string[] { "推奨最大年齢", display });
                    }

                    // Mirrors the maximum-age block with the "or more" wording: 6 months gives
                    // 6ヶ月以上 and 24 months gives 2歳以上.
                    if (item.ItemAttributes.ManufacturerMinimumAge != null)
                    {
                        string display;
                        switch (item.ItemAttributes.ManufacturerMinimumAge.Units)
                        {
                            case "months":
                                float m = float.Parse(item.ItemAttributes.ManufacturerMinimumAge.Value.ToString());

                                if (m < 12)
                                {
                                    display = string.Format("{0}ヶ月以上", m.ToString());
                                }
                                else
                                {
                                    display = string.Format("{0}歳以上", (m / 12d).ToString());
                                }
                                break;
                            default:
                                display = string.Format("{0} {1}", item.ItemAttributes.ManufacturerMinimumAge.Value, item.ItemAttributes.ManufacturerMinimumAge.Units);
                                break;
                        }
                        dataGridView_Data.Rows.Add(new string[] { "推奨最小年齢", display });
                    }
                    // Joins the formats with commas, so ["A","B"] becomes "A,B"; the counter keeps
                    // a comma off the first entry. The row is added even if the array is empty.
                    if (item.ItemAttributes.Format != null)
                    {
                        string ss = "";
                        int f = 0;
                        foreach (string s in item.ItemAttributes.Format)
                        {
                            if (f > 0)
                            {
                                ss += "," + s;
                            }
                            else
                            {
                                ss += s;
                            }
                            f++;
                        }
                        dataGridView_Data.Rows.Add(new string[] { "フォーマット", ss });
                    }

                    // Two passes over the same languages: the first joins names of type "Original
                    // Language" into the language row, the second joins "Subtitled" names into the
                    // subtitle row; any other type is skipped, and each row appears only when it
                    // gathered at least one name.
                    if (item.ItemAttributes.Languages != null)
                    {
                        string ss = "";
                        int f = 0;
                        foreach (ItemAttributesLanguage l in item.ItemAttributes.Languages)
                        {
                            if (l.Type != "Original Language")
                            {
                                continue;
                            }

                            if (f > 0)
                            {
                                ss += "," + l.Name;
                            }
                            else
                            {
                                ss += l.Name;
                            }
                            f++;
                        }
                        if (ss.Length > 0)
                        {
                            dataGridView_Data.Rows.Add(new string[] { "言語", ss });
                        }

                        ss = "";
                        f = 0;
                        foreach (ItemAttributesLanguage l in item.ItemAttributes.Languages)
                        {
                            if (l.Type != "Subtitled")
                            {
                                continue;
                            }

                            if (f > 0)
                            {
                                ss += "," + l.Name;
                            }
                            else
                            {
                                ss += l.Name;
                            }
                            f++;
                        }
                        if (ss.Length > 0)
                        {
                            dataGridView_Data.Rows.Add(new string[] { "字幕", ss });
                        }
                    }

                    if (item.ItemAttributes.AspectRatio != null)
                    {
                        dataGridView_Data.Rows.Add(new string[] { "画面サイズ", item.ItemAttributes.AspectRatio });
                    }
                    if (item.ItemAttributes.DVDLayers != null)
                    {
                        dataGridView_Data.Rows.Add(new string[] { "DVDレイヤー層", item.ItemAttributes.DVDLayers });
                    }
                    if (item.ItemAttributes.DVDSides != null)
                    {
                        dataGridView_Data.Rows.Add(new string[] { "DVD面数", item.ItemAttributes.DVDSides });
                    }
                    if (item.ItemAttributes.PictureFormat != null)
                    {
                        foreach (string s in item.ItemAttributes.PictureFormat)
                        {
                            dataGridView_Data.Rows.Add(new string[] { "DVDピクチャーフォーマット", s });
                        }
                    }
                    // The region code is prefixed with リージョン, so code 2 reads リージョン2.
                    if (item.ItemAttributes.RegionCode != null)
                    {
                        dataGridView_Data.Rows.Add(new string[] { "DVDリージョンコード", string.Format("リージョン{0}", item.ItemAttributes.RegionCode) });
                    }

                    if (item.ItemAttributes.RunningTime != null)
                    {
                        dataGridView_Data.Rows.Add(new string[] { "再生時間", string.Format("{0} {1}", item.ItemAttributes.RunningTime.Value, item.ItemAttributes.RunningTime.Units) });
                    }
                    if (item.ItemAttributes.OpticalZoom != null)
                    {
                        dataGridView_Data.Rows.Add(new string[] { "OpticalZoom", string.Format("{0} {1}", item.ItemAttributes.OpticalZoom.Value, item.ItemAttributes.OpticalZoom.Units) });
                    }
                    // Hard disk and memory sizes carry an "or more" suffix because they are shown
                    // as requirements.
                    if (item.ItemAttributes.HardDiskSize != null)
                    {
                        dataGridView_Data.Rows.Add(new string[] { "必要HDD容量", string.Format("{0} {1}以上", item.ItemAttributes.HardDiskSize.Value, item.ItemAttributes.HardDiskSize.Units) });
                    }
                    if (item.ItemAttributes.SystemMemorySize != null)
                    {
                        dataGridView_Data.Rows.Add(new string[] { "必要メモリ容量", string.Format("{0} {1}以上", item.ItemAttributes.SystemMemorySize.Value, item.ItemAttributes.SystemMemorySize.Units) });
                    }
                    if (item.ItemAttributes.CPUType != null)
                    {
                        dataGridView_Data.Rows.Add(new string[] { "CPU", item.ItemAttributes.CPUType });
                    }
                    if (item.ItemAttributes.CPUSpeed != null)
                    {
                        dataGridView_Data.Rows.Add(new string[] { "CPUSpeed", string.Format("{0} {1}", item.ItemAttributes.CPUSpeed.Value, item.ItemAttributes.CPUSpeed.Units) });
                    }
                }
            }
        }
        #endregion

        #region Review

        /// <summary>
        /// ASIN last rendered in the review tab; it is also the ASIN sent in every follow-up review
        /// page request.
        /// </summary>
        private string _reviewAsin;
        /// <summary>
        /// Clears the list and text box, then loads the reviews embedded in the item as page 0
        /// through the Item overload, which chains any further pages.
        /// </summary>
        private void UpdateReviewView(Amazon.Item item)
        {
            if (item.ASIN == _reviewAsin)
            {
                return;
            }
            _reviewAsin = item.ASIN;

            _reviewList.Clear();
            textBox_Review.Text = string.Empty;
            if (item == null)
            {
                return;
            }

            // The title becomes the name used in every status and error message for this review
            // load, including those from chained pages.
            ItemLookupReviewComplete(item, item.ItemAttributes.Title, 0);
        }

        /// <summary>
        /// A right click selects the cell under the pointer so context-menu actions that read
        /// SelectedCells act on that cell; header clicks have index -1 and are ignored.
        /// </summary>
        private void dataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Right) > 0 && e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].Selected = true;
            }
        }


        /// <summary>
        /// Each header click advances a three-step cycle: an unsorted or different column sorts
        /// ascending, ascending turns to descending, and descending removes the sort from the
        /// grid's underlying list.
        /// </summary>
        private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;
            DataGridViewColumn dataGridViewColumn = dataGridView.Columns[e.ColumnIndex];

            if (dataGridViewColumn == dataGridView.SortedColumn && dataGridView.SortOrder == SortOrder.Descending)
            {
                if (dataGridView == dataGridView_Market)
                {
                    _offerList.RemoveSort();
                }
                else if (dataGridView == dataGridView_Review)
                {
                    _reviewList.RemoveSort();
                }
            }
            else if (dataGridViewColumn == dataGridView.SortedColumn && dataGridView.SortOrder == SortOrder.Ascending)
            {
                dataGridView.Sort(dataGridViewColumn, ListSortDirection.Descending);
            }
            else
            {
                dataGridView.Sort(dataGridViewColumn, ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Callback for a requested review page. args must be an object array of name and page
        /// number. An empty or missing response throws AmazonCheckException, request errors throw
        /// AWSException built from the first error, and a valid page goes to the Item overload. The
        /// returned string is the status text for that page.
        /// </summary>
        private string ItemLookupReviewComplete(ItemLookupResponse response, ItemLookup itemLookup, object args)
        {
            string name = (string)((object[])args)[0];

            if (response == null)
            {
                throw new AmazonCheckException(string.Format("｢{0}｣についてのレビュー情報を取得できませんでした｡", name));
            }
            if (response.Items == null)
            {
                throw new AmazonCheckException(string.Format("｢{0}｣についてのレビュー情報を取得できませんでした｡", name));
            }
            if (response.Items.Length == 0)
            {
                throw new AmazonCheckException(string.Format("｢{0}｣についてのレビュー情報を取得できませんでした｡", name));
            }

            Items items = response.Items[0];
            if (items.Request.Errors != null)
            {
                throw new AWSException(items.Request.Errors[0]);
            }

            if (items.Item == null)
            {
                throw new AmazonCheckException(string.Format("｢{0}｣についてのレビュー情報を取得できませんでした｡", name));
            }
            if (items.Item.Length == 0)
            {
                throw new AmazonCheckException(string.Format("｢{0}｣についてのレビュー情報を取得できませんでした｡", name));
            }

            AmazonCheck.Amazon.Item item = items.Item[0];


            // A response for an ASIN other than the one now shown, or arriving after the item was
            // cleared, is reported as cancelled and adds nothing to the list.
            if (_viewItem == null || item.ASIN != _viewItem.ASIN)
            {
                return string.Format("｢{0}｣についてのレビュー情報を取得しましたがキャンセルされました｡", name);
            }
            else
            {
                return ItemLookupReviewComplete(item, (string)((object[])args)[0], (int)((object[])args)[1]);
            }
        }

        /// <summary>
        /// Adds editorial reviews and then customer reviews for one page to the shared list, and
        /// requests the next page while more remain. Returns null when the item or its customer
        /// reviews are missing, otherwise a progress or completion message.
        /// </summary>
        private string ItemLookupReviewComplete(Amazon.Item item, string name, int page)
        {
            if (item == null)
            {
                return null;
            }

            if (item.EditorialReviews != null)
            {
                foreach (EditorialReview xItem in item.EditorialReviews)
                {
                    _reviewList.Add(new AmazonReview(xItem));
                }
            }

            if (item.CustomerReviews == null)
            {
                return null;
            }

            foreach (Amazon.Review xItem in item.CustomerReviews.Review)
            {
                _reviewList.Add(new AmazonReview(xItem));

                // Checked only after each customer review is added, so the list holds exactly the
                // limit when the exception stops loading; with a limit of 10 and 2 editorial
                // reviews, loading stops after 8 customer reviews.
                if (MaxSearchReviewCount <= _reviewList.Count)
                {
                    throw new AmazonCheckException(string.Format("{0}について{1}件のレビューが見つかりましたが、表示制限により、レビューの取得を中止しました｡", name, item.CustomerReviews.TotalReviews));
                }
            }

            // Page trace with 3 reported pages: the item's own reviews come in as page 0, which
            // becomes 1 and requests page 1; that callback turns 1 into 2 and requests page 2; the
            // next turns 2 into 3, and since 3 is not above 3 the completion message is returned.
            if (item.CustomerReviews.TotalReviewPages != null)
            {
                int totalPages = int.Parse(item.CustomerReviews.TotalReviewPages);
                page++;

                if (totalPages > page)
                {
                    // Only before the first chained request, requests tied to the review grid are
                    // cancelled, which stops a chain still running for an earlier item.
                    if (page == 1)
                    {
                        AmazonSearchManager.Instance.CancelRequest(dataGridView_Review);
                    }

                    // The follow-up uses the recorded review ASIN and passes the name and new page
                    // number as args, which the callback overload unpacks.
                    AmazonSearchManager.Instance.ItemLookupReviewRequest(_reviewAsin, page, new AmazonSearchManager.ItemLookupCompleteHandler(ItemLookupReviewComplete), new object[] { name, page }, dataGridView_Review);

                    return string.Format("｢{0}｣についてのレビュー情報を{1}件中{2}件目まで取得しました。", name, item.CustomerReviews.TotalReviews, _reviewList.Count);
                }
            }

            return string.Format("｢{0}｣についてのレビュー情報の取得を完了しました｡{1}件のレビューが見つかりました｡", name, _reviewList.Count);
        }

        /// <summary>
        /// Turns an HTML-like tag matched in review text into plain text: surrounding CR, spaces
        /// and angle brackets are trimmed, plus a trailing slash. "&lt;br /&gt;" trims to "br" and
        /// becomes a line break, "&lt;/b&gt;" trims to "/b" and is removed, "&lt;b&gt;" becomes ◆,
        /// "&lt;li&gt;" becomes a tab and ●, and any other tag is dropped.
        /// </summary>
        private static string MatchEvaluator(System.Text.RegularExpressions.Match match)
        {
            string tag = match.Value.TrimStart(new char[] { '\r', ' ', '<', '>' });
            tag = tag.TrimEnd(new char[] { '\r', ' ', '<', '>', '/' });
            switch (tag)
            {
                case "b":
                    return "◆";
                case "/b":
                    return "";
                case "br":
                case "/br":
                case "/li":
                    return "\r\n";
                case "li":
                    return "\t●";
            }

            return "";
        }

        /// <summary>
        /// Builds the review pane text from the current review: its summary in brackets, one ☆ per
        /// rating point, a blank line, then the content with tags converted. A review without
        /// content leaves the pane empty, summary included.
        /// </summary>
        private void bindingSource_Review_CurrentItemChanged(object sender, EventArgs e)
        {
            String text = string.Empty;
            if (bindingSource_Review.Current != null)
            {
                AmazonReview i = (AmazonReview)bindingSource_Review.Current;
                if (i.Content != null)
                {
                    text = i.Content;

                    // Matches an optional CR, then "<", then only lowercase letters, whitespace or
                    // slashes, then ">"; tags with attributes, quotes or capitals do not match and
                    // stay in the text.
                    System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"\r?<[a-z\s\/]+>");

                    // Line feeds are removed first so line breaks come only from converted tags; a
                    // CR directly before a tag is consumed together with it.
                    text = text.Replace("\n", "");
                    text = re.Replace(text, new System.Text.RegularExpressions.MatchEvaluator(MatchEvaluator));

                    System.Text.StringBuilder stars = new System.Text.StringBuilder();

                    if (i.Rating.HasValue)
                    {
                        // Counts up from 0 until equal to the rating, so a rating of 3 adds three
                        // stars and a rating of 0 adds none.
                        for (int t = 0; i.Rating != t; t++)
                        {
                            stars.Append("☆");
                        }
                    }

                    text = string.Format("｢{0}｣\r\n{1}\r\n\r\n{2}", i.Summary, stars, text);
                }
            }

            textBox_Review.Text = text;
        }

        #endregion

        #region Market

        /// <summary>
        /// ASIN last rendered in the market tab; it is also the ASIN for follow-up offer page
        /// requests and must be set before a drag can start.
        /// </summary>
        private string _marketAsin;

        /// <summary>
        /// Clears the offer list and condition text, then loads the offers embedded in the item as
        /// page 0 through the Item overload, which chains any further pages.
        /// </summary>
        private void UpdateMarketView(Amazon.Item item)
        {
            if (item.ASIN == _marketAsin)
            {
                return;
            }
            _marketAsin = item.ASIN;

            _offerList.Clear();
            textBox_Market.Text = string.Empty;
            if (item == null)
            {
                return;
            }

            // There is no lookup object for offers embedded in the item itself, so null is passed
            // along.
            ItemLookupMarketComplete(item, null, item.ItemAttributes.Title, 0);
        }

        /// <summary>
        /// Callback for a requested offer page, with the same validation as the review callback:
        /// args must hold name and page, empty responses throw AmazonCheckException, request errors
        /// throw AWSException, and responses for an item no longer shown return a cancellation
        /// message.
        /// </summary>
        private string ItemLookupMarketComplete(ItemLookupResponse response, ItemLookup itemLookup, object args)
        {
            string name = (string)((object[])args)[0];

            if (response == null)
            {
                throw new AmazonCheckException(string.Format("｢{0}｣についてのマーケットプレイス情報を取得できませんでした｡", name));
            }
            if (response.Items == null)
            {
                throw new AmazonCheckException(string.Format("｢{0}｣についてのマーケットプレイス情報を取得できませんでした｡", name));
            }
            if (response.Items.Length == 0)
            {
                throw new AmazonCheckException(string.Format("｢{0}｣についてのマーケットプレイス情報を取得できませんでした｡", name));
            }

            Amazon.Items items = response.Items[0];
            if (items.Request.Errors != null)
            {
                throw new AWSException(items.Request.Errors[0]);
            }

            if (items.Item == null)
            {
                throw new AmazonCheckException(string.Format("｢{0}｣についてのマーケットプレイス情報を取得できませんでした｡", name));
            }
            if (items.Item.Length == 0)
            {
                throw new AmazonCheckException(string.Format("｢{0}｣についてのマーケットプレイス情報を取得できませんでした｡", name));
            }

            Amazon.Item item = items.Item[0];


            if (_viewItem == null || item.ASIN != _viewItem.ASIN)
            {
                return string.Format("｢{0}｣についてのマーケットプレイス情報を取得しましたがキャンセルされました。", name, item.ASIN);
            }
            else
            {
                return ItemLookupMarketComplete(item, itemLookup, name, (int)((object[])args)[1]);
            }
        }

        /// <summary>
        /// Adds one page of offers, each tagged with the item's ASIN, and requests the next page
        /// while more remain. Returns null without requesting anything when the item has no offers.
        /// </summary>
        private string ItemLookupMarketComplete(Item item, ItemLookup itemLookup, string name, int page)
        {
            if (item == null || item.Offers == null || item.Offers.Offer == null)
            {
                return null;
            }

            foreach (Amazon.Offer xItem in item.Offers.Offer)
            {
                _offerList.Add(new AmazonOffer(item.ASIN, xItem));

                // Checked after each offer is added, so with the limit of 100 the hundredth offer
                // is kept and the exception then ends loading.
                if (MaxSearchMarketCount <= _offerList.Count)
                {
                    throw new AmazonCheckException(string.Format("｢{0}｣について{1}件のオファーが見つかりましたが、表示制限により、マーケットプレイスの取得を中止しました｡", name, item.Offers.TotalOffers));
                }
            }

            if (item.Offers.TotalOfferPages != null)
            {
                int totalPages = int.Parse(item.Offers.TotalOfferPages);
                page++;

                // Paging follows the same count as reviews: the item's own offers are page 0, each
                // step adds one, and requests stop once the page number reaches the reported
                // total.
                if (totalPages > page)
                {
                    // Only before the first chained request, requests tied to the market grid are
                    // cancelled, which stops an earlier item's offer chain.
                    if (page == 1)
                    {
                        AmazonSearchManager.Instance.CancelRequest(dataGridView_Market);
                    }
                    AmazonSearchManager.Instance.ItemLookupMarketRequest(_marketAsin, page, new AmazonSearchManager.ItemLookupCompleteHandler(ItemLookupMarketComplete), new object[] { name, page }, dataGridView_Market);

                    return string.Format("｢{0}｣についてのマーケットプレイス情報を{1}件中{2}件目まで取得しました。", name, item.Offers.TotalOffers, _offerList.Count);
                }
            }

            return string.Format("｢{0}｣についてのマーケットプレイス情報の取得を完了｡{1}件のオファーが見つかりました｡", name, _offerList.Count);
        }

        /// <summary>
        /// Double-clicks on a header have index -1 and are ignored; a data cell runs the action
        /// chosen by DoubleClickMarketAction, and any other enum value does nothing.
        /// </summary>
        private void dataGridView_Market_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            switch (DoubleClickMarketAction)
            {
                case DoubleClickAction.Page:
                    Market_OpenItemPage();
                    break;
                case DoubleClickAction.Cart:
                    Market_Cart();
                    break;
                case DoubleClickAction.Copy:
                    Market_Copy();
                    break;
            }
        }

        /// <summary>
        /// Starts a copy drag carrying the current offer's Id, and only when an offer is current
        /// and a market ASIN has been recorded.
        /// </summary>
        private void dataGridView_Market_ItemDrag(object sender, ItemDragEventArgs e)
        {
            AmazonOffer i = bindingSource_Market.Current as AmazonOffer;
            if (i == null)
            {
                return;
            }

            if (i != null && _marketAsin != null)
            {
                DoDragDrop(i.Id, DragDropEffects.Copy);
            }
        }

        #region ContextMenu
        private void toolStripMenuItem_MarketCopy_Click(object sender, EventArgs e)
        {
            Market_Copy();
        }

        private void toolStripMenuItem_MarketCart_Click(object sender, EventArgs e)
        {
            Market_Cart();
        }

        private void toolStripMenuItem_MarketOpenPage_Click(object sender, EventArgs e)
        {
            Market_OpenItemPage();
        }
        #endregion

        /// <summary>
        /// Shows the current offer's condition note with line feeds turned into CR LF so the text
        /// box breaks lines; no current offer or no note clears the box.
        /// </summary>
        private void bindingSource_Market_CurrentChanged(object sender, EventArgs e)
        {
            String text = string.Empty;
            if (bindingSource_Market.Current != null)
            {
                AmazonOffer i = (AmazonOffer)bindingSource_Market.Current;
                if (i.ConditionNote != null)
                {
                    text = i.ConditionNote;
                    text = text.Replace("\n", "\r\n");
                }
            }

            textBox_Market.Text = text;
        }

        /// <summary>
        /// Opens the current offer's GlancePage through Program.OpenPage and does nothing when
        /// there is no current offer or no page.
        /// </summary>
        private void Market_OpenItemPage()
        {
            AmazonOffer i = bindingSource_Market.Current as AmazonOffer;
            if (i == null)
            {
                return;
            }
            if (i.GlancePage == null)
            {
                return;
            }

            Program.OpenPage(i.GlancePage);
        }

        /// <summary>
        /// Adds the current offer's Id to the cart's View; without a cart or a current offer
        /// nothing happens.
        /// </summary>
        private void Market_Cart()
        {
            AmazonOffer i = bindingSource_Market.Current as AmazonOffer;
            if (i != null && _cart != null)
            {
                _cart.View.Add(i.Id);
            }
        }

        /// <summary>
        /// Copies the first selected cell's value, and only when it is a string; with no selection
        /// or a non-string value the clipboard is left alone.
        /// </summary>
        private void Market_Copy()
        {
            if (dataGridView_Market.SelectedCells.Count < 1)
            {
                return;
            }

            string s = dataGridView_Market.SelectedCells[0].Value as string;
            if (s == null)
            {
                return;
            }

            Clipboard.SetText(s);
        }


        #endregion

        /// <summary>
        /// Copy command for the data grid: copies the first selected cell, which may be a caption
        /// or a value, only when its value is a string.
        /// </summary>
        private void toolStripMenuItem_Copy_Click(object sender, EventArgs e)
        {
            if (dataGridView_Data.SelectedCells.Count < 1)
            {
                return;
            }

            string s = dataGridView_Data.SelectedCells[0].Value as string;
            if (s == null)
            {
                return;
            }

            Clipboard.SetText(s);
        }

        /// <summary>
        /// Counts images with the same Large, Medium, Small rule as UpdateImageView, so the caption
        /// matches what the viewer receives; the fallback path gives 0 or 1.
        /// </summary>
        private int GetViewImageCount(Amazon.Item item)
        {
            if (item == null)
            {
                return 0;
            }

            int count = 0;
            if (item.ImageSets != null)
            {
                foreach (ItemImageSets itemImageSets in item.ImageSets)
                {
                    foreach (ImageSet imageSet in itemImageSets.ImageSet)
                    {
                        Amazon.Image i = null;
                        if (imageSet.LargeImage != null)
                        {
                            i = imageSet.LargeImage;
                        }
                        if (imageSet.MediumImage != null && i == null)
                        {
                            i = imageSet.MediumImage;
                        }
                        if (imageSet.SmallImage != null && i == null)
                        {
                            i = imageSet.SmallImage;
                        }
                        if (i != null)
                        {
                            count++;
                        }
                    }
                }
            }
            else
            {
                Amazon.Image i = null;
                if (item.LargeImage != null)
                {
                    i = item.LargeImage;
                }
                if (item.MediumImage != null && i == null)
                {
                    i = item.MediumImage;
                }
                if (item.SmallImage != null && i == null)
                {
                    i = item.SmallImage;
                }
                if (i != null)
                {
                    count = 1;
                }
            }

            return count;
        }

        /// <summary>
        /// Editorial reviews plus the reported total of customer reviews: 1 editorial and
        /// TotalReviews "25" give 26, even if the review limit loads fewer. A null item counts 0.
        /// </summary>
        private int GetViewReviewCount(Amazon.Item item)
        {
            int count = 0;
            if (item != null && item.EditorialReviews != null)
            {
                count += item.EditorialReviews.Length;
            }

            if (item != null && item.CustomerReviews != null && item.CustomerReviews.TotalReviews != null)
            {
                count += int.Parse(item.CustomerReviews.TotalReviews);
            }

            return count;
        }

        /// <summary>
        /// The reported total of offers, or 0 when the item or its offer total is missing; it does
        /// not depend on how many offers were loaded.
        /// </summary>
        private int GetViewMarketCount(Amazon.Item item)
        {
            int count = 0;
            if (item != null && item.Offers != null && item.Offers.TotalOffers != null)
            {
                count += int.Parse(item.Offers.TotalOffers);
            }

            return count;
        }
    }
}
