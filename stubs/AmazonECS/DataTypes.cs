// A stand-in for the Amazon E-Commerce Service SOAP proxy and server, which cannot be had here.
// This file: the data types of the answers, as AmazonCheck reads them. The catalogue file (Catalogue.xml)
// is read straight into these types with XmlSerializer; the Xml attributes only shape that file.

using System.Xml.Serialization;

namespace AmazonCheck.Amazon
{
    public class Request
    {
        public ErrorsError[] Errors { get; set; }
    }

    public class ErrorsError
    {
        public string Code { get; set; }
        public string Message { get; set; }
    }

    public class Items
    {
        public Request Request { get; set; }
        public string TotalResults { get; set; }
        public string TotalPages { get; set; }
        public Item[] Item { get; set; }
    }

    public class BrowseNodes
    {
        public Request Request { get; set; }
        public BrowseNode[] BrowseNode { get; set; }
    }

    public class BrowseNode
    {
        public string BrowseNodeId { get; set; }
        public string Name { get; set; }
        public BrowseNode[] Children { get; set; }
    }

    public class Price
    {
        public string Amount { get; set; }
        public string FormattedPrice { get; set; }
    }

    public class Image
    {
        public string URL { get; set; }
    }

    public class ItemImageSets
    {
        public ImageSet[] ImageSet { get; set; }
    }

    public class ImageSet
    {
        public Image SmallImage { get; set; }
        public Image MediumImage { get; set; }
        public Image LargeImage { get; set; }
    }

    public class Item
    {
        public string ASIN { get; set; }
        public string DetailPageURL { get; set; }
        public string SalesRank { get; set; }
        public Image SmallImage { get; set; }
        public Image MediumImage { get; set; }
        public Image LargeImage { get; set; }
        public ItemImageSets[] ImageSets { get; set; }
        public ItemAttributes ItemAttributes { get; set; }
        public OfferSummary OfferSummary { get; set; }
        public Offers Offers { get; set; }
        public CustomerReviews CustomerReviews { get; set; }
        public EditorialReview[] EditorialReviews { get; set; }
        public TracksDisc[] Tracks { get; set; }
    }

    public class ItemAttributes
    {
        public string Title { get; set; }
        [XmlElement("Author")]
        public string[] Author { get; set; }
        [XmlElement("Artist")]
        public string[] Artist { get; set; }
        [XmlElement("Actor")]
        public string[] Actor { get; set; }
        [XmlElement("Creator")]
        public ItemAttributesCreator[] Creator { get; set; }
        public string Publisher { get; set; }
        public string Label { get; set; }
        public string Studio { get; set; }
        public string Manufacturer { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        public string ProductGroup { get; set; }
        public string Binding { get; set; }
        public string ISBN { get; set; }
        public string EAN { get; set; }
        public string PublicationDate { get; set; }
        public string ReleaseDate { get; set; }
        public string NumberOfPages { get; set; }
        public string Edition { get; set; }
        public string ReadingLevel { get; set; }
        public string NumberOfDiscs { get; set; }
        public string NumberOfItems { get; set; }
        public string Color { get; set; }
        public string AspectRatio { get; set; }
        public string DVDLayers { get; set; }
        public string DVDSides { get; set; }
        public string RegionCode { get; set; }
        public string CPUType { get; set; }
        [XmlElement("Platform")]
        public string[] Platform { get; set; }
        [XmlElement("Format")]
        public string[] Format { get; set; }
        [XmlElement("PictureFormat")]
        public string[] PictureFormat { get; set; }
        public ItemAttributesLanguage[] Languages { get; set; }
        public Price ListPrice { get; set; }
        public ItemAttributesPackageDimensions PackageDimensions { get; set; }
        public DecimalWithUnits RunningTime { get; set; }
        public DecimalWithUnits ManufacturerMinimumAge { get; set; }
        public DecimalWithUnits ManufacturerMaximumAge { get; set; }
        public DecimalWithUnits OpticalZoom { get; set; }
        public DecimalWithUnits CPUSpeed { get; set; }
        public NonNegativeIntegerWithUnits HardDiskSize { get; set; }
        public NonNegativeIntegerWithUnits SystemMemorySize { get; set; }
        public bool IsAdultProduct { get; set; }
        [XmlIgnore]
        public bool IsAdultProductSpecified { get; set; }
        public bool IsPreannounce { get; set; }
        [XmlIgnore]
        public bool IsPreannounceSpecified { get; set; }
    }

    public class ItemAttributesCreator
    {
        [XmlAttribute]
        public string Role { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    public class ItemAttributesLanguage
    {
        public string Name { get; set; }
        public string Type { get; set; }
    }

    public class ItemAttributesPackageDimensions
    {
        public DecimalWithUnits Height { get; set; }
        public DecimalWithUnits Length { get; set; }
        public DecimalWithUnits Width { get; set; }
        public DecimalWithUnits Weight { get; set; }
    }

    public class DecimalWithUnits
    {
        [XmlAttribute]
        public string Units { get; set; }
        [XmlText]
        public decimal Value { get; set; }
    }

    public class NonNegativeIntegerWithUnits
    {
        [XmlAttribute]
        public string Units { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    public class TracksDisc
    {
        [XmlAttribute]
        public string Number { get; set; }
        [XmlElement("Track")]
        public TracksDiscTrack[] Track { get; set; }
    }

    public class TracksDiscTrack
    {
        [XmlAttribute]
        public string Number { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    public class OfferSummary
    {
        public Price LowestNewPrice { get; set; }
        public Price LowestUsedPrice { get; set; }
        public Price LowestCollectiblePrice { get; set; }
        public Price LowestRefurbishedPrice { get; set; }
        public string TotalNew { get; set; }
        public string TotalUsed { get; set; }
        public string TotalCollectible { get; set; }
        public string TotalRefurbished { get; set; }
    }

    public class Offers
    {
        public string TotalOffers { get; set; }
        public string TotalOfferPages { get; set; }
        [XmlElement("Offer")]
        public Offer[] Offer { get; set; }
    }

    public class Offer
    {
        public Merchant Merchant { get; set; }
        public Seller Seller { get; set; }
        public OfferAttributes OfferAttributes { get; set; }
        [XmlElement("OfferListing")]
        public OfferListing[] OfferListing { get; set; }
        public LoyaltyPoints LoyaltyPoints { get; set; }
    }

    public class Merchant
    {
        public string MerchantId { get; set; }
        public string Name { get; set; }
        public string GlancePage { get; set; }
        public decimal AverageFeedbackRating { get; set; }
        [XmlIgnore]
        public bool AverageFeedbackRatingSpecified { get; set; }
        public string TotalFeedback { get; set; }
    }

    public class Seller
    {
        public string SellerId { get; set; }
        public string Nickname { get; set; }
        public string GlancePage { get; set; }
        public decimal AverageFeedbackRating { get; set; }
        [XmlIgnore]
        public bool AverageFeedbackRatingSpecified { get; set; }
        public string TotalFeedback { get; set; }
    }

    public class OfferAttributes
    {
        public string Condition { get; set; }
        public string ConditionNote { get; set; }
    }

    public class OfferListing
    {
        public string OfferListingId { get; set; }
        public string ExchangeId { get; set; }
        public Price Price { get; set; }
        public string PercentageSaved { get; set; }
        public string Availability { get; set; }
        public string Quantity { get; set; }
    }

    public class LoyaltyPoints
    {
        public Price TypicalRedemptionValue { get; set; }
    }

    public class CustomerReviews
    {
        public decimal AverageRating { get; set; }
        [XmlIgnore]
        public bool AverageRatingSpecified { get; set; }
        public string TotalReviews { get; set; }
        public string TotalReviewPages { get; set; }
        [XmlElement("Review")]
        public Review[] Review { get; set; }
    }

    public class Review
    {
        public decimal Rating { get; set; }
        [XmlIgnore]
        public bool RatingSpecified { get; set; }
        public string HelpfulVotes { get; set; }
        public string TotalVotes { get; set; }
        public string CustomerId { get; set; }
        public string Date { get; set; }
        public string Summary { get; set; }
        public string Content { get; set; }
    }

    public class EditorialReview
    {
        public string Source { get; set; }
        public string Content { get; set; }
    }

    public class Cart
    {
        public Request Request { get; set; }
        public string CartId { get; set; }
        public string HMAC { get; set; }
        public string PurchaseURL { get; set; }
        public Price SubTotal { get; set; }
        public CartItems CartItems { get; set; }
    }

    public class CartItems
    {
        public CartItem[] CartItem { get; set; }
    }

    public class CartItem
    {
        public string CartItemId { get; set; }
        public string ASIN { get; set; }
        public string ExchangeId { get; set; }
        public string MerchantId { get; set; }
        public string SellerId { get; set; }
        public string SellerNickname { get; set; }
        public string Quantity { get; set; }
        public string Title { get; set; }
        public Price Price { get; set; }
    }
}
