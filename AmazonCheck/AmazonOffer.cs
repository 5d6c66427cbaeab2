/*
 * Flattens one Offer from the generated Amazon types into bindable properties for display.
 * Assigning the write-only Offer property copies seller or merchant details, condition, and the
 * first listing's price, points, stock and identifiers into the properties. Every property setter
 * raises PropertyChanged only when the value really differs, so a repeated assignment of the same
 * offer notifies only for changed fields. Id repackages the identifier fields into an AmazonId.
 * The constructor sets Asin before Offer, because Offer never touches Asin.
 */
using System;
using System.ComponentModel;

namespace AmazonCheck
{
    public class AmazonOffer : INotifyPropertyChanged
    {

        private string _asin;
        public string Asin
        {
            get { return _asin; }
            set
            {
                // The same guard appears in every setter below: if the value is unchanged, no
                // event is raised, so bound views refresh only on real changes.
                if (_asin != value)
                {
                    _asin = value;
                    CallPropertyChangedEvent("Asin");
                }
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    CallPropertyChangedEvent("Name");
                }
            }
        }

        /// <summary>
        /// Price, LoyaltyPoints, Quantity, AverageFeedbackRating and TotalFeedback are nullable so
        /// that "absent in the response" stays distinct from zero.
        /// </summary>
        private Nullable<int> _price;
        public Nullable<int> Price
        {
            get { return _price; }
            set
            {
                if (_price != value)
                {
                    _price = value;
                    CallPropertyChangedEvent("Price");
                }
            }
        }

        private Nullable<int> _loyaltyPoints;
        public Nullable<int> LoyaltyPoints
        {
            get { return _loyaltyPoints; }
            set
            {
                if (_loyaltyPoints != value)
                {
                    _loyaltyPoints = value;
                    CallPropertyChangedEvent("LoyaltyPoints");
                }
            }
        }

        private Nullable<int> _quantity;
        public Nullable<int> Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    _quantity = value;
                    CallPropertyChangedEvent("Quantity");
                }
            }
        }
        
        private string _condition;
        public string Condition
        {
            get { return _condition; }
            set
            {
                if (_condition != value)
                {
                    _condition = value;
                    CallPropertyChangedEvent("Condition");
                }
            }
        }

        private string _conditionNote;
        public string ConditionNote
        {
            get { return _conditionNote; }
            set
            {
                if (_conditionNote != value)
                {
                    _conditionNote = value;
                    CallPropertyChangedEvent("ConditionNote");
                }
            }
        }

        private string _sellerId;
        public string SellerId
        {
            get { return _sellerId; }
            set
            {
                if (_sellerId != value)
                {
                    _sellerId = value;
                    CallPropertyChangedEvent("SellerId");
                }
            }
        }

        private string _merchantId;
        public string MerchantId
        {
            get { return _merchantId; }
            set
            {
                if (_merchantId != value)
                {
                    _merchantId = value;
                    CallPropertyChangedEvent("MerchantId");
                }
            }
        }

        private string _offerListingId;
        public string OfferListingId
        {
            get { return _offerListingId; }
            set
            {
                if (_offerListingId != value)
                {
                    _offerListingId = value;
                    CallPropertyChangedEvent("OfferListingId");
                }
            }
        }

        private string _exchangeId;
        public string ExchangeId
        {
            get { return _exchangeId; }
            set
            {
                if (_exchangeId != value)
                {
                    _exchangeId = value;
                    CallPropertyChangedEvent("ExchangeId");
                }
            }
        }

        private string _availability;
        public string Availability
        {
            get { return _availability; }
            set
            {
                if (_availability != value)
                {
                    _availability = value;
                    CallPropertyChangedEvent("Availability");
                }
            }
        }

        private Nullable<decimal> _averageFeedbackRating;
        public Nullable<decimal> AverageFeedbackRating
        {
            get { return _averageFeedbackRating; }
            set
            {
                if (_averageFeedbackRating != value)
                {
                    _averageFeedbackRating = value;
                    CallPropertyChangedEvent("AverageFeedbackRating");
                }
            }
        }

        private Nullable<int> _totalFeedback;
        public Nullable<int> TotalFeedback
        {
            get { return _totalFeedback; }
            set
            {
                if (_totalFeedback != value)
                {
                    _totalFeedback = value;
                    CallPropertyChangedEvent("TotalFeedback");
                }
            }
        }

        private string _glancePage;
        public string GlancePage
        {
            get { return _glancePage; }
            set
            {
                if (_glancePage != value)
                {
                    _glancePage = value;
                    CallPropertyChangedEvent("GlancePage");
                }
            }
        }


        /// <summary>
        /// A new AmazonId is built on every read. Null or empty fields are skipped, so the result
        /// holds only the kinds that have text; for example, an offer with only Asin and
        /// OfferListingId yields two entries.
        /// </summary>
        public AmazonId Id
        {
            get
            {
                AmazonId id = new AmazonId();
                if (!String.IsNullOrEmpty(Asin)) id[AmazonIdType.Asin] = Asin;
                if (!String.IsNullOrEmpty(OfferListingId)) id[AmazonIdType.OfferListingId] = OfferListingId;
                if (!String.IsNullOrEmpty(SellerId)) id[AmazonIdType.SellerId] = SellerId;
                if (!String.IsNullOrEmpty(MerchantId)) id[AmazonIdType.MerchantId] = MerchantId;
                if (!String.IsNullOrEmpty(ExchangeId)) id[AmazonIdType.ExchangeId] = ExchangeId;

                return id;
            }
        }


        /// <summary>
        /// This property can only be set. Every field it manages is assigned on every path, either
        /// from the offer or to null, so no value from an earlier offer survives a later
        /// assignment.
        /// </summary>
        public AmazonCheck.Amazon.Offer Offer
        {
            set
            {
                AmazonCheck.Amazon.Offer offer = value;
                // A null offer is replaced by an empty one, so every branch below falls through to
                // its "absent" case and all managed fields are cleared.
                if (offer == null) offer = new AmazonCheck.Amazon.Offer(); 
                // When both a merchant and a seller are present, the merchant wins and the seller
                // is ignored. Exactly one of MerchantId and SellerId is set, and the other is
                // nulled.
                if (offer.Merchant != null)
                {
                    Name = offer.Merchant.Name;
                    MerchantId = offer.Merchant.MerchantId;
                    SellerId = null;
                    // AverageFeedbackRatingSpecified is the flag that tells whether the rating was
                    // actually sent. Without it, the value-type field would read as 0 even when
                    // the rating is missing.
                    if (offer.Merchant.AverageFeedbackRatingSpecified)
                    {
                        AverageFeedbackRating = offer.Merchant.AverageFeedbackRating;
                    }
                    else
                    {
                        AverageFeedbackRating = null;
                    }
                    // TotalFeedback arrives as text and is parsed with int.Parse. Text that is not
                    // an integer throws FormatException, which leaves the fields assigned before
                    // this point already updated.
                    if(offer.Merchant.TotalFeedback != null)
                    {
                        TotalFeedback = int.Parse(offer.Merchant.TotalFeedback);
                    }
                    else
                    {
                        TotalFeedback = null;
                    }
                    GlancePage = offer.Merchant.GlancePage;

                } else if (offer.Seller != null)
                {
                    Name = offer.Seller.Nickname;
                    SellerId = offer.Seller.SellerId;
                    MerchantId = null;
                    if (offer.Seller.AverageFeedbackRatingSpecified)
                    {
                        AverageFeedbackRating = offer.Seller.AverageFeedbackRating;
                    }
                    else
                    {
                        AverageFeedbackRating = null;
                    }
                    if (offer.Seller.TotalFeedback != null)
                    {
                        TotalFeedback = int.Parse(offer.Seller.TotalFeedback);
                    }
                    else
                    {
                        TotalFeedback = null;
                    }
                    GlancePage = offer.Seller.GlancePage;
                } else {
                    // With neither a merchant nor a seller, all seller-related fields are cleared
                    // together.
                    Name = null;
                    MerchantId = null;
                    SellerId = null;
                    AverageFeedbackRating = null;
                    TotalFeedback = null;
                    GlancePage = null;
                }
                

                if (offer.OfferAttributes != null)
                {
                    // The two known condition codes are shown as Japanese labels ("New" becomes 新品
                    // and "Used" becomes 中古品). Any other code, including null, is passed through
                    // unchanged.
                    switch(offer.OfferAttributes.Condition)
                    {
                        case "New":
                            Condition = "新品";
                            break;
                        case "Used":
                            Condition = "中古品";
                            break;
                        default:
                            Condition = offer.OfferAttributes.Condition;
                            break;
                    }
                    ConditionNote = offer.OfferAttributes.ConditionNote;
                }
                else
                {
                    Condition = null;
                    ConditionNote = null;
                }

                // Only the first listing is read, and any further listings are ignored. A null or
                // empty array clears every listing-derived field in the else branch.
                if (offer.OfferListing != null && offer.OfferListing.Length > 0)
                {
                    AmazonCheck.Amazon.OfferListing listing = offer.OfferListing[0];
                    if (listing.Price != null)
                    {
                        // Amount is parsed as a whole number. A value such as "1500" becomes 1500,
                        // while text with a decimal point makes int.Parse throw.
                        Price = int.Parse(listing.Price.Amount);
                    }
                    else
                    {
                        Price = null;
                    }
                    // Loyalty points are read only when a listing exists, even though they hang
                    // off the offer itself, so an offer with points but no listing still ends with
                    // LoyaltyPoints null.
                    if (offer.LoyaltyPoints != null && offer.LoyaltyPoints.TypicalRedemptionValue != null)
                    {
                        LoyaltyPoints = int.Parse(offer.LoyaltyPoints.TypicalRedemptionValue.Amount);
                    }
                    else
                    {
                        LoyaltyPoints = null;
                    }
                    OfferListingId = listing.OfferListingId;
                    ExchangeId = listing.ExchangeId;
                    Availability = listing.Availability;
                    if (listing.Quantity != null)
                    {
                        Quantity = int.Parse(listing.Quantity);
                    }
                    else
                    {
                        Quantity = null;
                    }
                }
                else
                {
                    // Clears the same six fields that the listing branch sets.
                    Price = null;
                    LoyaltyPoints = null;
                    Availability = null;
                    Quantity = null;
                    OfferListingId = null;
                    ExchangeId = null;
                }



            }

        }

        /// <summary>
        /// Asin must be set separately, because the Offer setter leaves it untouched.
        /// </summary>
        public AmazonOffer(String asin, AmazonCheck.Amazon.Offer offer)
        {
            Asin = asin;
            Offer = offer;
        }

        // 外部へ通知するためのイベント
        public event PropertyChangedEventHandler PropertyChanged;

        //イベント発生メソッド
        private void CallPropertyChangedEvent(string name)
        {
            // Copying the handler is unnecessary here, since the null check and the invoke happen
            // on one thread in normal WinForms use.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
