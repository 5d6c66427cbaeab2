/*
 * Turns web-service item, review and cart objects into bindable objects that raise PropertyChanged
 * only when a value actually changes. AmazonReview puts either a customer review or an editorial
 * review into one flat shape. AmazonItemBase gives null or false defaults, so each subclass
 * overrides only what it stores. AmazonItem holds the fetched item data, while AmazonCartItem and
 * AmazonViewItem wrap a shared AmazonItem and forward most properties to it. The wrappers listen
 * to the inner item's event only while they have subscribers and re-raise its notices as their
 * own. Saving to XML writes only the ASIN, plus the Ignore flag for view items.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;

namespace AmazonCheck
{
	/// <summary>
	/// Holds one review in a single shape for binding; customer and editorial reviews map onto the
	/// same seven fields, and the fields a source lacks stay null.
	/// </summary>
	public class AmazonReview : INotifyPropertyChanged
	{
		private string _summary;
		/// <summary>
		/// Null here means the source review carried no rating, which is distinct from a rating of
		/// zero.
		/// </summary>
		private Nullable<decimal> _rating;
		private string _date;
		private string _content;
		private string _customerId;
		private Nullable<int> _totalVotes;
		private Nullable<int> _helpfulVotes;

		public String Summary
		{
			get
			{
				return _summary;
			}
			set
			{
				// Each setter compares before assigning, so assigning the same value again raises
				// no event; every property in this file that stores its own field follows this
				// pattern.
				if (_summary != value)
				{
					_summary = value;
					CallPropertyChangedEvent("Summary");
				}
			}
		}

		public Nullable<decimal> Rating
		{
			get
			{
				return _rating;
			}
			set
			{
				if (_rating != value)
				{
					_rating = value;
					CallPropertyChangedEvent("Rating");
				}
			}
		}

		public String Date
		{
			get
			{
				return _date;
			}
			set
			{
				if (_date != value)
				{
					_date = value;
					CallPropertyChangedEvent("Date");
				}
			}
		}

		public String Content
		{
			get
			{
				return _content;
			}
			set
			{
				if (_content != value)
				{
					_content = value;
					CallPropertyChangedEvent("Content");
				}
			}
		}

		public String CustomerId
		{
			get
			{
				return _customerId;
			}
			set
			{
				if (_customerId != value)
				{
					_customerId = value;
					CallPropertyChangedEvent("CustomerId");
				}
			}
		}

		public Nullable<int> TotalVotes
		{
			get
			{
				return _totalVotes;
			}
			set
			{
				if (_totalVotes != value)
				{
					_totalVotes = value;
					CallPropertyChangedEvent("TotalVotes");
				}
			}
		}

		public Nullable<int> HelpfulVotes
		{
			get
			{
				return _helpfulVotes;
			}
			set
			{
				if (_helpfulVotes != value)
				{
					_helpfulVotes = value;
					CallPropertyChangedEvent("HelpfulVotes");
				}
			}
		}

		/// <summary>
		/// Write-only: it assigns every field, so a new review fully replaces the previous one. A
		/// null review is swapped for a freshly constructed one, so all fields are still reassigned
		/// rather than left over from an earlier review.
		/// </summary>
		public Amazon.Review Review
		{
			set
			{
				Amazon.Review r = value;
				if (r == null)
				{
					r = new Amazon.Review();
				}

				Summary = r.Summary;
				Content = r.Content;
				CustomerId = r.CustomerId;
				Date = r.Date;
				// Rating is a value type, so RatingSpecified tells whether it was present; without
				// this check an absent rating would show as its default value instead of null.
				if (r.RatingSpecified)
				{
					Rating = r.Rating;
				}
				else
				{
					Rating = null;
				}
				// Vote counts arrive as strings. int.Parse throws on non-numeric text or values
				// beyond int range, and the fields assigned before that point keep their new
				// values.
				if (r.TotalVotes != null)
				{
					TotalVotes = int.Parse(r.TotalVotes);
				}
				else
				{
					TotalVotes = null;
				}
				if (r.HelpfulVotes != null)
				{
					HelpfulVotes = int.Parse(r.HelpfulVotes);
				}
				else
				{
					HelpfulVotes = null;
				}
			}
		}

		/// <summary>
		/// Editorial reviews have no author, date, rating or votes, so those are cleared, and the
		/// source name takes the Summary slot.
		/// </summary>
		public Amazon.EditorialReview EditorialReview
		{
			set
			{
				Amazon.EditorialReview r = value;
				if (r == null)
				{
					r = new Amazon.EditorialReview();
				}

				Summary = r.Source;
				Content = r.Content;
				CustomerId = null;
				Date = null;
				Rating = null;
				TotalVotes = null;
				HelpfulVotes = null;
			}
		}

		public AmazonReview()
		{
		}

		/// <summary>
		/// Both typed constructors go through the setters, which run before any handler can
		/// subscribe, so no events are seen during construction.
		/// </summary>
		public AmazonReview(Amazon.Review review)
		{
			Review = review;
		}

		public AmazonReview(Amazon.EditorialReview review)
		{
			EditorialReview = review;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// With no subscribers this does nothing.
		/// </summary>
		private void CallPropertyChangedEvent(string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}

	/// <summary>
	/// Defaults every optional property to null (Ignore to false) with a setter that discards the
	/// value, so a subclass overrides only the properties it really stores. Asin and Item are the
	/// only abstract members.
	/// </summary>
	public abstract class AmazonItemBase : XMLSerializable, INotifyPropertyChanged
	{
		public virtual String Title
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual String Creater
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual Nullable<int> Price
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual String SellerName
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual Nullable<int> SellingPrice
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual String Publisher
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual String PublicationDate
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual String Stock
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public abstract String Asin
		{
			get;
			set;
		}

		public virtual String OfferListingId
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual String DetailPageURL
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual String Thumbnail
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public virtual bool Ignore
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		/// <summary>
		/// Builds a fresh AmazonId on every read and adds only the non-empty Asin and
		/// OfferListingId keys; subclasses add more keys to this result. Example: with Asin set and
		/// OfferListingId null, the id has only the Asin entry.
		/// </summary>
		public virtual AmazonId Id
		{
			get
			{
				AmazonId id = new AmazonId();
				if (!String.IsNullOrEmpty(Asin))
				{
					id[AmazonIdType.Asin] = Asin;
				}
				if (!String.IsNullOrEmpty(OfferListingId))
				{
					id[AmazonIdType.OfferListingId] = OfferListingId;
				}
				return id;
			}
		}

		public abstract Amazon.Item Item
		{
			set;
		}

		/// <summary>
		/// Empty overrides, so a subclass that does not override them writes and reads nothing
		/// here.
		/// </summary>
		override public void SaveXmlInstance(XmlWriter writer)
		{
		}

		override public void LoadXmlInstance(System.Xml.XmlReader reader)
		{
		}

		/// <summary>
		/// Virtual so the wrapper classes can override add and remove and hook the inner item only
		/// when needed.
		/// </summary>
		public virtual event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// True while at least one handler is attached; the wrappers use it to detect the first
		/// subscribe and the last unsubscribe.
		/// </summary>
		protected bool IsPropertyChanged
		{
			get
			{
				return (PropertyChanged != null);
			}
		}

		protected void CallPropertyChangedEvent(string name)
		{
			if (IsPropertyChanged)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}

	/// <summary>
	/// Owns the stored item data; a cart or view wrapper reads and writes through one instance of
	/// it.
	/// </summary>
	public class AmazonItem : AmazonItemBase
	{
		private string _title;
		private string _creater;
		private Nullable<int> _price;
		private string _sellerName;
		private Nullable<int> _sellingPrice;
		private string _publisher;
		private string _publicationDate;
		private string _stock;
		private string _asin;
		private string _offerListingId;
		private string _detailPageURL;
		private string _thumbnail;

		public override String Title
		{
			get
			{
				return _title;
			}
			set
			{
				if (_title != value)
				{
					_title = value;
					CallPropertyChangedEvent("Title");
				}
			}
		}

		public override String Creater
		{
			get
			{
				return _creater;
			}
			set
			{
				if (_creater != value)
				{
					_creater = value;
					CallPropertyChangedEvent("Creater");
				}
			}
		}

		public override Nullable<int> Price
		{
			get
			{
				return _price;
			}
			set
			{
				if (_price != value)
				{
					_price = value;
					CallPropertyChangedEvent("Price");
				}
			}
		}

		public override String SellerName
		{
			get
			{
				return _sellerName;
			}
			set
			{
				if (_sellerName != value)
				{
					_sellerName = value;
					CallPropertyChangedEvent("SellerName");
				}
			}
		}

		public override Nullable<int> SellingPrice
		{
			get
			{
				return _sellingPrice;
			}
			set
			{
				if (_sellingPrice != value)
				{
					_sellingPrice = value;
					CallPropertyChangedEvent("SellingPrice");
				}
			}
		}

		public override String Publisher
		{
			get
			{
				return _publisher;
			}
			set
			{
				if (_publisher != value)
				{
					_publisher = value;
					CallPropertyChangedEvent("Publisher");
				}
			}
		}

		public override String PublicationDate
		{
			get
			{
				return _publicationDate;
			}
			set
			{
				if (_publicationDate != value)
				{
					_publicationDate = value;
					CallPropertyChangedEvent("PublicationDate");
				}
			}
		}

		public override String Stock
		{
			get
			{
				return _stock;
			}
			set
			{
				if (_stock != value)
				{
					_stock = value;
					CallPropertyChangedEvent("Stock");
				}
			}
		}

		public override String Asin
		{
			get
			{
				return _asin;
			}
			set
			{
				if (_asin != value)
				{
					_asin = value;
					CallPropertyChangedEvent("Asin");
				}
			}
		}

		public override String OfferListingId
		{
			get
			{
				return _offerListingId;
			}
			set
			{
				if (_offerListingId != value)
				{
					_offerListingId = value;
					CallPropertyChangedEvent("OfferListingId");
				}
			}
		}

		public override String DetailPageURL
		{
			get
			{
				return _detailPageURL;
			}
			set
			{
				if (_detailPageURL != value)
				{
					_detailPageURL = value;
					CallPropertyChangedEvent("DetailPageURL");
				}
			}
		}

		public override String Thumbnail
		{
			get
			{
				return _thumbnail;
			}
			set
			{
				if (_thumbnail != value)
				{
					_thumbnail = value;
					CallPropertyChangedEvent("Thumbnail");
				}
			}
		}

		/// <summary>
		/// Copies a service response into the item; null is ignored and leaves all values as they
		/// were. Fields whose source is missing are left untouched rather than cleared, so
		/// assigning a sparser response keeps the older values for them. ItemAttributes is
		/// dereferenced without a check, so it must be non-null.
		/// </summary>
		public override Amazon.Item Item
		{
			set
			{
				if (value == null)
				{
					return;
				}

				Asin = value.ASIN;
				Title = value.ItemAttributes.Title;
				// Joins creator values with commas and no spaces: creators "A" and "B" give "A,B".
				// The length check keeps a separator off the front.
				if (value.ItemAttributes.Creator != null)
				{
					StringBuilder creator = new StringBuilder();
					foreach (Amazon.ItemAttributesCreator c in value.ItemAttributes.Creator)
					{
						if (creator.Length != 0)
						{
							creator.Append(',');
						}
						creator.Append(c.Value);
					}
					Creater = creator.ToString();
				}
				if (value.ItemAttributes.Publisher != null)
				{
					Publisher = value.ItemAttributes.Publisher;
				}
				if (value.ItemAttributes.ListPrice != null)
				{
					// Amount is parsed as an integer; a non-numeric amount throws and stops the
					// copy part-way.
					Price = int.Parse(value.ItemAttributes.ListPrice.Amount);
				}
				if (value.Offers != null && value.Offers.Offer != null)
				{
					foreach (Amazon.Offer o in value.Offers.Offer)
					{
						// Only offers whose merchant id equals this fixed literal are used, and
						// they get a fixed seller name. With several listings, each one overwrites
						// price, stock and listing id, so the last listing wins. An offer with no
						// listings leaves the seller name unchanged.
						if (o.Merchant != null && "AN1VRQENFRJN5" == o.Merchant.MerchantId)
						{
							foreach (Amazon.OfferListing ol in o.OfferListing)
							{
								SellerName = "Amazon.co.jp";
								if (ol.Price != null)
								{
									SellingPrice = int.Parse(ol.Price.Amount);
								}
								if (ol.Availability != null)
								{
									Stock = ol.Availability;
								}
								if (ol.OfferListingId != null)
								{
									OfferListingId = ol.OfferListingId;
								}
							}
						}
					}
				}
				// When both dates exist, ReleaseDate is applied second and wins.
				if (value.ItemAttributes.PublicationDate != null)
				{
					PublicationDate = value.ItemAttributes.PublicationDate;
				}
				if (value.ItemAttributes.ReleaseDate != null)
				{
					PublicationDate = value.ItemAttributes.ReleaseDate;
				}
				DetailPageURL = value.DetailPageURL;
				// Prefers the item's own small image; otherwise the first small image found across
				// the image sets is used, and with none the old thumbnail stays.
				if (value.SmallImage != null)
				{
					Thumbnail = value.SmallImage.URL;
				}
				else
				{
					if (value.ImageSets != null)
					{
						// hasThumbnail stops later image-set groups from replacing the first
						// match, since the break only leaves the inner loop.
						bool hasThumbnail = false;
						foreach (Amazon.ItemImageSets itemImageSets in value.ImageSets)
						{
							if (itemImageSets.ImageSet != null && !hasThumbnail)
							{
								foreach (Amazon.ImageSet imageSet in itemImageSets.ImageSet)
								{
									if (imageSet.SmallImage != null)
									{
										Thumbnail = imageSet.SmallImage.URL;
										hasThumbnail = true;
										break;
									}
								}
							}
						}
					}
				}
			}
		}

		public AmazonItem(Amazon.Item item)
		{
			Item = item;
		}

		/// <summary>
		/// Only the ASIN is known here; every other field stays null until Item is assigned.
		/// </summary>
		public AmazonItem(String asin)
		{
			Asin = asin;
		}

		/// <summary>
		/// Writes only an Asin element, with no wrapping element of its own.
		/// </summary>
		override public void SaveXmlInstance(XmlWriter writer)
		{
			writer.WriteElementString("Asin", Asin);
		}
	}

	/// <summary>
	/// Cart line that forwards catalogue fields to a shared AmazonItem and keeps its own offer,
	/// seller, price and stock values plus cart identifiers.
	/// </summary>
	public class AmazonCartItem : AmazonItemBase
	{
		/// <summary>
		/// Must be non-null: every forwarded property and the event hookup dereference it.
		/// </summary>
		private AmazonItem _amazonItem;
		private string _offerListingId;
		private string _stock;
		private Nullable<int> _sellingPrice;
		private string _sellerName;
		private string _cartItemId;
		private string _sellerId;
		private string _merchantId;
		private string _exchangeId;

		// 基本アイテム情報へのアクセス用プロパティ

		public override String Title
		{
			get
			{
				return _amazonItem.Title;
			}
			// Forwarded setters raise nothing themselves; the change notice comes from the inner
			// item and is relayed by BasePropertyChanged when someone is subscribed.
			set
			{
				_amazonItem.Title = value;
			}
		}

		public override String Creater
		{
			get
			{
				return _amazonItem.Creater;
			}
			set
			{
				_amazonItem.Creater = value;
			}
		}

		public override Nullable<int> Price
		{
			get
			{
				return _amazonItem.Price;
			}
			set
			{
				_amazonItem.Price = value;
			}
		}

		public override String Publisher
		{
			get
			{
				return _amazonItem.Publisher;
			}
			set
			{
				_amazonItem.Publisher = value;
			}
		}

		public override String PublicationDate
		{
			get
			{
				return _amazonItem.PublicationDate;
			}
			set
			{
				_amazonItem.PublicationDate = value;
			}
		}

		public override String Asin
		{
			get
			{
				return _amazonItem.Asin;
			}
			set
			{
				_amazonItem.Asin = value;
			}
		}

		public override String DetailPageURL
		{
			get
			{
				return _amazonItem.DetailPageURL;
			}
			set
			{
				_amazonItem.DetailPageURL = value;
			}
		}

		public override String Thumbnail
		{
			get
			{
				return _amazonItem.Thumbnail;
			}
			set
			{
				_amazonItem.Thumbnail = value;
			}
		}

		// 個別のプロパティ

		public override String OfferListingId
		{
			get
			{
				return _offerListingId;
			}
			set
			{
				if (_offerListingId != value)
				{
					_offerListingId = value;
					CallPropertyChangedEvent("OfferListingId");
				}
			}
		}

		public override String SellerName
		{
			get
			{
				return _sellerName;
			}
			set
			{
				if (_sellerName != value)
				{
					_sellerName = value;
					CallPropertyChangedEvent("SellerName");
				}
			}
		}

		public override Nullable<int> SellingPrice
		{
			get
			{
				return _sellingPrice;
			}
			set
			{
				if (_sellingPrice != value)
				{
					_sellingPrice = value;
					CallPropertyChangedEvent("SellingPrice");
				}
			}
		}

		public override String Stock
		{
			get
			{
				return _stock;
			}
			set
			{
				if (_stock != value)
				{
					_stock = value;
					CallPropertyChangedEvent("Stock");
				}
			}
		}

		public String CartItemId
		{
			get
			{
				return _cartItemId;
			}
			set
			{
				if (_cartItemId != value)
				{
					_cartItemId = value;
					CallPropertyChangedEvent("CartItemId");
				}
			}
		}

		public String SellerId
		{
			get
			{
				return _sellerId;
			}
			set
			{
				if (_sellerId != value)
				{
					_sellerId = value;
					CallPropertyChangedEvent("SellerId");
				}
			}
		}

		public String MerchantId
		{
			get
			{
				return _merchantId;
			}
			set
			{
				if (_merchantId != value)
				{
					_merchantId = value;
					CallPropertyChangedEvent("MerchantId");
				}
			}
		}

		public String ExchangeId
		{
			get
			{
				return _exchangeId;
			}
			set
			{
				if (_exchangeId != value)
				{
					_exchangeId = value;
					CallPropertyChangedEvent("ExchangeId");
				}
			}
		}

		/// <summary>
		/// Starts from the base id (Asin from the inner item, OfferListingId from this cart line)
		/// and adds each non-empty cart identifier.
		/// </summary>
		public override AmazonId Id
		{
			get
			{
				AmazonId id = base.Id;
				if (!String.IsNullOrEmpty(CartItemId))
				{
					id[AmazonIdType.CartItemId] = CartItemId;
				}
				if (!String.IsNullOrEmpty(SellerId))
				{
					id[AmazonIdType.SellerId] = SellerId;
				}
				if (!String.IsNullOrEmpty(MerchantId))
				{
					id[AmazonIdType.MerchantId] = MerchantId;
				}
				if (!String.IsNullOrEmpty(ExchangeId))
				{
					id[AmazonIdType.ExchangeId] = ExchangeId;
				}
				return id;
			}
		}

		/// <summary>
		/// Works like AmazonItem.Item, but offers are matched by this line's MerchantId first, then
		/// SellerId, so those identifiers must be set before calling. With both empty, no offer
		/// matches and the seller fields keep their cart values.
		/// </summary>
		public override Amazon.Item Item
		{
			set
			{
				if (value == null)
				{
					return;
				}

				Asin = value.ASIN;
				Title = value.ItemAttributes.Title;
				if (value.ItemAttributes.Creator != null)
				{
					StringBuilder creator = new StringBuilder();
					foreach (Amazon.ItemAttributesCreator c in value.ItemAttributes.Creator)
					{
						if (creator.Length != 0)
						{
							creator.Append(',');
						}
						creator.Append(c.Value);
					}
					Creater = creator.ToString();
				}
				if (value.ItemAttributes.Publisher != null)
				{
					Publisher = value.ItemAttributes.Publisher;
				}
				if (value.ItemAttributes.ListPrice != null)
				{
					Price = int.Parse(value.ItemAttributes.ListPrice.Amount);
				}
				if (value.Offers != null && value.Offers.Offer != null)
				{
					// すべてのオファーリストを探索
					foreach (Amazon.Offer o in value.Offers.Offer)
					{
						// MerchantIdが一致するか、sellerIdが一致した場合に場合に情報を書き換える
						if (o.Merchant != null && !String.IsNullOrEmpty(MerchantId) && MerchantId == o.Merchant.MerchantId)
						{
							// The merchant match takes priority through else-if. Here the seller
							// name comes from the merchant record; in the other branch it comes
							// from the seller nickname.
							SellerName = o.Merchant.Name;
							foreach (Amazon.OfferListing ol in o.OfferListing)
							{
								if (ol.Price != null)
								{
									SellingPrice = int.Parse(ol.Price.Amount);
								}
								if (ol.Availability != null)
								{
									Stock = ol.Availability;
								}
								if (ol.OfferListingId != null)
								{
									OfferListingId = ol.OfferListingId;
								}
							}
						}
						else if (o.Seller != null && !String.IsNullOrEmpty(SellerId) && SellerId == o.Seller.SellerId)
						{
							SellerName = o.Seller.Nickname;
							foreach (Amazon.OfferListing ol in o.OfferListing)
							{
								if (ol.Price != null)
								{
									SellingPrice = int.Parse(ol.Price.Amount);
								}
								if (ol.Availability != null)
								{
									Stock = ol.Availability;
								}
								if (ol.OfferListingId != null)
								{
									OfferListingId = ol.OfferListingId;
								}
							}
						}
					}
				}
				if (value.ItemAttributes.PublicationDate != null)
				{
					PublicationDate = value.ItemAttributes.PublicationDate;
				}
				if (value.ItemAttributes.ReleaseDate != null)
				{
					PublicationDate = value.ItemAttributes.ReleaseDate;
				}
				DetailPageURL = value.DetailPageURL;
				// Falls back from small to medium to large image.
				if (value.SmallImage != null)
				{
					Thumbnail = value.SmallImage.URL;
				}
				else if (value.MediumImage != null)
				{
					Thumbnail = value.MediumImage.URL;
				}
				else if (value.LargeImage != null)
				{
					Thumbnail = value.LargeImage.URL;
				}
				else
				{
					value.SmallImage = null;
				}
			}
		}

		/// <summary>
		/// Copies the cart-line fields. Title and Asin land in the shared inner item, the rest in
		/// this object. SellingPrice is only overwritten when a price is present, and a non-numeric
		/// amount throws.
		/// </summary>
		public Amazon.CartItem CartItem
		{
			set
			{
				if (value == null)
				{
					return;
				}

				Title = value.Title;
				Asin = value.ASIN;
				CartItemId = value.CartItemId;
				SellerName = value.SellerNickname;
				if (value.Price != null)
				{
					SellingPrice = int.Parse(value.Price.Amount);
				}
				MerchantId = value.MerchantId;
				SellerId = value.SellerId;
				ExchangeId = value.ExchangeId;
			}
		}

		/// <summary>
		/// The inner item is stored before CartItem is applied because that setter writes Title and
		/// Asin through _amazonItem; the reverse order would throw NullReferenceException.
		/// </summary>
		public AmazonCartItem(Amazon.CartItem cartItem, AmazonItem item)
		{
			_amazonItem = item;
			CartItem = cartItem;
		}

		/// <summary>
		/// The first handler added also subscribes to the inner item, and removing the last one
		/// unsubscribes. A new delegate over the same method and target compares equal, which is
		/// why the removal finds the earlier subscription.
		/// </summary>
		public override event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				if (!IsPropertyChanged)
				{
					base.PropertyChanged += value;
					_amazonItem.PropertyChanged += new PropertyChangedEventHandler(BasePropertyChanged);
				}
				else
				{
					base.PropertyChanged += value;
				}
			}
			remove
			{
				base.PropertyChanged -= value;

				if (!IsPropertyChanged)
				{
					_amazonItem.PropertyChanged -= new PropertyChangedEventHandler(BasePropertyChanged);
				}
			}
		}

		/// <summary>
		/// Relays inner changes under this object as sender, except for the four properties this
		/// cart line stores itself, whose inner values differ from what this object reports.
		/// </summary>
		private void BasePropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "OfferListingId":
				case "SellerName":
				case "SellingPrice":
				case "Stock":
					break;
				default:
					CallPropertyChangedEvent(e.PropertyName);
					break;
			}
		}
	}

	/// <summary>
	/// Display wrapper: every data property forwards to the shared item, and only Ignore is stored
	/// here.
	/// </summary>
	public class AmazonViewItem : AmazonItemBase
	{
		private AmazonItem _amazonItem;
		/// <summary>
		/// Kept per wrapper, so two views of the same item can differ in Ignore.
		/// </summary>
		private bool _ignore;

		// 基本アイテム情報へのアクセス用プロパティ

		public override String Title
		{
			get
			{
				return _amazonItem.Title;
			}
			set
			{
				_amazonItem.Title = value;
			}
		}

		public override String Creater
		{
			get
			{
				return _amazonItem.Creater;
			}
			set
			{
				_amazonItem.Creater = value;
			}
		}

		public override Nullable<int> Price
		{
			get
			{
				return _amazonItem.Price;
			}
			set
			{
				_amazonItem.Price = value;
			}
		}

		public override String Publisher
		{
			get
			{
				return _amazonItem.Publisher;
			}
			set
			{
				_amazonItem.Publisher = value;
			}
		}

		public override String PublicationDate
		{
			get
			{
				return _amazonItem.PublicationDate;
			}
			set
			{
				_amazonItem.PublicationDate = value;
			}
		}

		public override String Asin
		{
			get
			{
				return _amazonItem.Asin;
			}
			set
			{
				_amazonItem.Asin = value;
			}
		}

		public override String DetailPageURL
		{
			get
			{
				return _amazonItem.DetailPageURL;
			}
			set
			{
				_amazonItem.DetailPageURL = value;
			}
		}

		public override String Thumbnail
		{
			get
			{
				return _amazonItem.Thumbnail;
			}
			set
			{
				_amazonItem.Thumbnail = value;
			}
		}

		// 個別のプロパティ

		public override String OfferListingId
		{
			get
			{
				return _amazonItem.OfferListingId;
			}
			set
			{
				_amazonItem.OfferListingId = value;
			}
		}

		public override String SellerName
		{
			get
			{
				return _amazonItem.SellerName;
			}
			set
			{
				_amazonItem.SellerName = value;
			}
		}

		public override Nullable<int> SellingPrice
		{
			get
			{
				return _amazonItem.SellingPrice;
			}
			set
			{
				_amazonItem.SellingPrice = value;
			}
		}

		public override String Stock
		{
			get
			{
				return _amazonItem.Stock;
			}
			set
			{
				_amazonItem.Stock = value;
			}
		}

		public override bool Ignore
		{
			get
			{
				return _ignore;
			}
			set
			{
				if (_ignore != value)
				{
					_ignore = value;
					CallPropertyChangedEvent("Ignore");
				}
			}
		}

		/// <summary>
		/// Returns the inner item's id unchanged, so Ignore has no part in it.
		/// </summary>
		public override AmazonId Id
		{
			get
			{
				return _amazonItem.Id;
			}
		}

		/// <summary>
		/// Updates the shared item, so every wrapper around it sees the new values.
		/// </summary>
		public override Amazon.Item Item
		{
			set
			{
				_amazonItem.Item = value;
			}
		}

		public AmazonViewItem(AmazonItem item)
		{
			_amazonItem = item;
		}

		/// <summary>
		/// Same lazy hookup as the cart wrapper: subscribe to the inner item on the first handler,
		/// unsubscribe after the last one.
		/// </summary>
		public override event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				if (!IsPropertyChanged)
				{
					base.PropertyChanged += value;
					_amazonItem.PropertyChanged += new PropertyChangedEventHandler(BasePropertyChanged);
				}
				else
				{
					base.PropertyChanged += value;
				}
			}
			remove
			{
				base.PropertyChanged -= value;

				if (!IsPropertyChanged)
				{
					_amazonItem.PropertyChanged -= new PropertyChangedEventHandler(BasePropertyChanged);
				}
			}
		}

		/// <summary>
		/// Every inner change is relayed, because apart from Ignore this wrapper stores no fields
		/// of its own.
		/// </summary>
		private void BasePropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			CallPropertyChangedEvent(e.PropertyName);
		}

		#region 保存解析可能なXML要素

		/// <summary>
		/// Writes an Item element holding Asin, plus Ignore only when true (as "True"). The finally
		/// block closes the element even if a write throws, keeping the writer's nesting balanced.
		/// </summary>
		override public void SaveXmlInstance(XmlWriter writer)
		{
			writer.WriteStartElement("Item");
			try
			{
				writer.WriteElementString("Asin", Asin);
				if (Ignore)
				{
					writer.WriteElementString("Ignore", Ignore.ToString());
				}
			}
			finally
			{
				writer.WriteEndElement();
			}
		}

		#endregion
	}
}
