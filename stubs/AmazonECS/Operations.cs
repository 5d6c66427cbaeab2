// A stand-in for the Amazon E-Commerce Service SOAP proxy and server, which cannot be had here.
// This file: the operations (request wrappers), their requests and their responses, as AmazonCheck uses them.

namespace AmazonCheck.Amazon
{
    public enum ItemLookupRequestIdType
    {
        ASIN,
        EAN
    }

    public enum Condition
    {
        All
    }

    #region Operations

    public class ItemSearch
    {
        public string SubscriptionId { get; set; }
        public string AWSAccessKeyId { get; set; }
        public string AssociateTag { get; set; }
        public ItemSearchRequest[] Request { get; set; }
    }

    public class ItemLookup
    {
        public string SubscriptionId { get; set; }
        public string AWSAccessKeyId { get; set; }
        public string AssociateTag { get; set; }
        public ItemLookupRequest[] Request { get; set; }
    }

    public class BrowseNodeLookup
    {
        public string SubscriptionId { get; set; }
        public string AWSAccessKeyId { get; set; }
        public string AssociateTag { get; set; }
        public BrowseNodeLookupRequest[] Request { get; set; }
    }

    public class CartCreate
    {
        public string SubscriptionId { get; set; }
        public string AWSAccessKeyId { get; set; }
        public string AssociateTag { get; set; }
        public CartCreateRequest[] Request { get; set; }
    }

    public class CartAdd
    {
        public string SubscriptionId { get; set; }
        public string AWSAccessKeyId { get; set; }
        public string AssociateTag { get; set; }
        public CartAddRequest[] Request { get; set; }
    }

    public class CartModify
    {
        public string SubscriptionId { get; set; }
        public string AWSAccessKeyId { get; set; }
        public string AssociateTag { get; set; }
        public CartModifyRequest[] Request { get; set; }
    }

    public class CartGet
    {
        public string SubscriptionId { get; set; }
        public string AWSAccessKeyId { get; set; }
        public string AssociateTag { get; set; }
        public CartGetRequest[] Request { get; set; }
    }

    public class CartClear
    {
        public string SubscriptionId { get; set; }
        public string AWSAccessKeyId { get; set; }
        public string AssociateTag { get; set; }
        public CartClearRequest[] Request { get; set; }
    }

    #endregion

    #region Requests

    /// <summary>
    /// Search conditions. QueryType sets the conditions by reflection (GetProperty), so they are properties;
    /// ASIN, ISBN and EAN are not search conditions (those categories look one item up) and are absent.
    /// </summary>
    public class ItemSearchRequest
    {
        public string SearchIndex { get; set; }
        public string BrowseNode { get; set; }
        public string ItemPage { get; set; }
        public string[] ResponseGroup { get; set; }
        public string Sort { get; set; }
        public string Keywords { get; set; }
        public string Title { get; set; }
        public string MaximumPrice { get; set; }
        public string MinimumPrice { get; set; }
        public string Author { get; set; }
        public string Publisher { get; set; }
        public string Artist { get; set; }
        public string MusicLabel { get; set; }
        public string Composer { get; set; }
        public string Conductor { get; set; }
        public string Orchestra { get; set; }
        public string Actor { get; set; }
        public string Director { get; set; }
        public string Manufacturer { get; set; }
        public string Brand { get; set; }
    }

    public class ItemLookupRequest
    {
        public string[] ItemId { get; set; }
        public ItemLookupRequestIdType IdType { get; set; }
        public string MerchantId { get; set; }
        public Condition Condition { get; set; }
        public bool ConditionSpecified { get; set; }
        public string[] ResponseGroup { get; set; }
        public string OfferPage { get; set; }
        public string ReviewPage { get; set; }
    }

    public class BrowseNodeLookupRequest
    {
        public string[] BrowseNodeId { get; set; }
        public string[] ResponseGroup { get; set; }
    }

    public class CartCreateRequest
    {
        public CartCreateRequestItem[] Items { get; set; }
    }

    public class CartCreateRequestItem
    {
        public string OfferListingId { get; set; }
        public string Quantity { get; set; }
        public string AssociateTag { get; set; }
    }

    public class CartAddRequest
    {
        public string CartId { get; set; }
        public string HMAC { get; set; }
        public CartAddRequestItem[] Items { get; set; }
    }

    public class CartAddRequestItem
    {
        public string OfferListingId { get; set; }
        public string Quantity { get; set; }
        public string AssociateTag { get; set; }
    }

    public class CartModifyRequest
    {
        public string CartId { get; set; }
        public string HMAC { get; set; }
        public CartModifyRequestItem[] Items { get; set; }
    }

    public class CartModifyRequestItem
    {
        public string CartItemId { get; set; }
        public string Quantity { get; set; }
    }

    public class CartGetRequest
    {
        public string CartId { get; set; }
        public string HMAC { get; set; }
    }

    public class CartClearRequest
    {
        public string CartId { get; set; }
        public string HMAC { get; set; }
    }

    #endregion

    #region Responses

    public class ItemSearchResponse
    {
        public Items[] Items { get; set; }
    }

    public class ItemLookupResponse
    {
        public Items[] Items { get; set; }
    }

    public class BrowseNodeLookupResponse
    {
        public BrowseNodes[] BrowseNodes { get; set; }
    }

    public class CartCreateResponse
    {
        public Cart[] Cart { get; set; }
    }

    public class CartAddResponse
    {
        public Cart[] Cart { get; set; }
    }

    public class CartModifyResponse
    {
        public Cart[] Cart { get; set; }
    }

    public class CartGetResponse
    {
        public Cart[] Cart { get; set; }
    }

    public class CartClearResponse
    {
        public Cart[] Cart { get; set; }
    }

    #endregion
}
