// A stand-in for the Amazon E-Commerce Service SOAP proxy and server, which cannot be had here.
// This file: the service. It answers from Catalogue.xml (browse nodes and items with their offers and
// reviews), which lies beside this assembly, and keeps carts in Carts.xml beside it (the program folder): the file is
// read for each cart operation and written after it, so a saved cart answers in a later process as it did before.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace AmazonCheck.Amazon
{
    public class AWSECommerceService
    {
        private const string AmazonMerchantId = "AN1VRQENFRJN5";
        private const int ItemsPerPage = 10;
        private const int OffersPerPage = 10;
        private const int ReviewsPerPage = 5;

        // Search conditions of ItemSearchRequest that are matched against one attribute each
        private static readonly string[] TextConditions =
        {
            "Title", "Author", "Artist", "Actor", "Director", "Composer", "Conductor", "Orchestra",
            "Publisher", "MusicLabel", "Manufacturer", "Brand"
        };

        private static readonly XmlSerializer NodeSerializer = new XmlSerializer(typeof(BrowseNode));
        private static readonly XmlSerializer ItemSerializer = new XmlSerializer(typeof(Item));

        private static readonly object CatalogueLock = new object();
        private static Catalogue _catalogue;

        private static readonly object CartLock = new object();
        private static readonly Random CartRandom = new Random();
        private static readonly byte[] HmacKey = Guid.NewGuid().ToByteArray();
        private static int _lastCartItemNumber;

        #region Operations

        public ItemSearchResponse ItemSearch(ItemSearch itemSearch)
        {
            ItemSearchResponse response = new ItemSearchResponse();
            response.Items = Answer(itemSearch.Request, Search, ItemsError);
            return response;
        }

        public ItemLookupResponse ItemLookup(ItemLookup itemLookup)
        {
            ItemLookupResponse response = new ItemLookupResponse();
            response.Items = Answer(itemLookup.Request, Lookup, ItemsError);
            return response;
        }

        public BrowseNodeLookupResponse BrowseNodeLookup(BrowseNodeLookup browseNodeLookup)
        {
            BrowseNodeLookupResponse response = new BrowseNodeLookupResponse();
            response.BrowseNodes = Answer(browseNodeLookup.Request, LookupNodes, NodesError);
            return response;
        }

        public CartCreateResponse CartCreate(CartCreate cartCreate)
        {
            CartCreateResponse response = new CartCreateResponse();
            response.Cart = Answer(cartCreate.Request, r => CreateCart(r, cartCreate.AssociateTag), CartError);
            return response;
        }

        public CartAddResponse CartAdd(CartAdd cartAdd)
        {
            CartAddResponse response = new CartAddResponse();
            response.Cart = Answer(cartAdd.Request, r => ChangeCart(r.CartId, r.HMAC, cartAdd.AssociateTag,
                (cart, errors) => AddLines(cart, ToPairs(r.Items, i => i.OfferListingId, i => i.Quantity), errors)),
                CartError);
            return response;
        }

        public CartModifyResponse CartModify(CartModify cartModify)
        {
            CartModifyResponse response = new CartModifyResponse();
            response.Cart = Answer(cartModify.Request, r => ChangeCart(r.CartId, r.HMAC, cartModify.AssociateTag,
                (cart, errors) => ModifyLines(cart, ToPairs(r.Items, i => i.CartItemId, i => i.Quantity), errors)),
                CartError);
            return response;
        }

        public CartGetResponse CartGet(CartGet cartGet)
        {
            CartGetResponse response = new CartGetResponse();
            response.Cart = Answer(cartGet.Request, r => ChangeCart(r.CartId, r.HMAC, cartGet.AssociateTag,
                (cart, errors) => { }), CartError);
            return response;
        }

        public CartClearResponse CartClear(CartClear cartClear)
        {
            CartClearResponse response = new CartClearResponse();
            response.Cart = Answer(cartClear.Request, r => ChangeCart(r.CartId, r.HMAC, cartClear.AssociateTag,
                (cart, errors) => cart.Lines.Clear()), CartError);
            return response;
        }

        #endregion

        #region ItemSearch

        private Items Search(ItemSearchRequest request)
        {
            Catalogue catalogue = LoadCatalogue();
            IEnumerable<Entry> found = catalogue.Entries;

            if (string.IsNullOrEmpty(request.SearchIndex))
            {
                return ItemsError(Error("AWS.MissingParameters", "Your request is missing required parameter SearchIndex."));
            }
            if (request.SearchIndex != "Blended")
            {
                string indexNodeId;
                if (!catalogue.IndexNodes.TryGetValue(request.SearchIndex, out indexNodeId))
                {
                    return ItemsError(Error("AWS.InvalidEnumeratedParameter",
                        string.Format("The value you specified for SearchIndex ({0}) is invalid.", request.SearchIndex)));
                }
                found = found.Where(e => catalogue.IsUnder(e.NodeId, indexNodeId));
            }

            bool hasCondition = !string.IsNullOrEmpty(request.Keywords);
            if (!string.IsNullOrEmpty(request.BrowseNode))
            {
                if (!catalogue.Nodes.ContainsKey(request.BrowseNode))
                {
                    return ItemsError(InvalidValue("BrowseNode", request.BrowseNode));
                }
                found = found.Where(e => catalogue.IsUnder(e.NodeId, request.BrowseNode));
                hasCondition = true;
            }

            if (!string.IsNullOrEmpty(request.Keywords))
            {
                string[] words = Normalize(request.Keywords).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                found = found.Where(e => words.All(w => e.Text.Contains(w)));
            }

            foreach (string name in TextConditions)
            {
                string value = (string)typeof(ItemSearchRequest).GetProperty(name).GetValue(request, null);
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }
                hasCondition = true;
                string wanted = Normalize(value);
                found = found.Where(e => AttributeValues(e.Item.ItemAttributes, name)
                    .Any(v => v != null && Normalize(v).Contains(wanted)));
            }

            int price;
            if (!string.IsNullOrEmpty(request.MinimumPrice))
            {
                if (!int.TryParse(request.MinimumPrice, out price) || price < 0)
                {
                    return ItemsError(InvalidValue("MinimumPrice", request.MinimumPrice));
                }
                int minimum = price;
                found = found.Where(e => e.Price.HasValue && e.Price.Value >= minimum);
                hasCondition = true;
            }
            if (!string.IsNullOrEmpty(request.MaximumPrice))
            {
                if (!int.TryParse(request.MaximumPrice, out price) || price < 0)
                {
                    return ItemsError(InvalidValue("MaximumPrice", request.MaximumPrice));
                }
                int maximum = price;
                found = found.Where(e => e.Price.HasValue && e.Price.Value <= maximum);
                hasCondition = true;
            }

            // Sort and ItemPage are no conditions
            if (!hasCondition)
            {
                return ItemsError(Error("AWS.MinimumParameterRequirement",
                    "Your request should have at least 1 of the following parameters: Keywords, BrowseNode, "
                    + string.Join(", ", TextConditions) + ", MinimumPrice, MaximumPrice."));
            }

            IOrderedEnumerable<Entry> sorted;
            switch (request.Sort)
            {
                case null:
                case "":
                case "salesrank":
                    sorted = found.OrderBy(e => e.SalesRank);
                    break;
                case "pricerank":
                case "price":
                    sorted = found.OrderBy(e => e.Price ?? int.MaxValue);
                    break;
                case "inverse-pricerank":
                case "-pricerank":
                case "-price":
                    sorted = found.OrderByDescending(e => e.Price ?? -1);
                    break;
                case "titlerank":
                    sorted = found.OrderBy(e => e.Item.ItemAttributes.Title, StringComparer.Ordinal);
                    break;
                case "-titlerank":
                    sorted = found.OrderByDescending(e => e.Item.ItemAttributes.Title, StringComparer.Ordinal);
                    break;
                case "daterank":
                case "-orig-rel-date":
                case "-release-date":
                    sorted = found.OrderByDescending(e => e.Date ?? string.Empty, StringComparer.Ordinal);
                    break;
                case "orig-rel-date":
                case "release-date":
                    sorted = found.OrderBy(e => e.Date ?? "9999", StringComparer.Ordinal);
                    break;
                default:
                    return ItemsError(InvalidValue("Sort", request.Sort));
            }
            List<Entry> results = sorted.ThenBy(e => e.SalesRank).ToList();

            int page;
            if (!TryParsePage(request.ItemPage, out page))
            {
                return ItemsError(InvalidValue("ItemPage", request.ItemPage));
            }
            if (results.Count == 0)
            {
                return ItemsError(Error("AWS.ECommerceService.NoExactMatches", "We did not find any matches for your request."));
            }
            int totalPages = (results.Count + ItemsPerPage - 1) / ItemsPerPage;
            if (page > totalPages)
            {
                return ItemsError(InvalidValue("ItemPage", request.ItemPage));
            }

            Items items = new Items();
            items.Request = new Request();
            items.TotalResults = results.Count.ToString();
            items.TotalPages = totalPages.ToString();
            items.Item = results.Skip((page - 1) * ItemsPerPage).Take(ItemsPerPage)
                .Select(e => MakeItem(e, request.ResponseGroup, o => IsAmazon(o) && IsNew(o), 1, 1)).ToArray();
            return items;
        }

        private static IEnumerable<string> AttributeValues(ItemAttributes attributes, string condition)
        {
            switch (condition)
            {
                case "Title":
                    return new string[] { attributes.Title };
                case "Author":
                    return attributes.Author ?? new string[0];
                case "Artist":
                    return attributes.Artist ?? new string[0];
                case "Actor":
                    return attributes.Actor ?? new string[0];
                case "Director":
                    return CreatorValues(attributes, "監督");
                case "Composer":
                    return CreatorValues(attributes, "作曲");
                case "Conductor":
                    return CreatorValues(attributes, "指揮");
                case "Orchestra":
                    return CreatorValues(attributes, "管弦楽");
                case "Publisher":
                    return new string[] { attributes.Publisher };
                case "MusicLabel":
                    return new string[] { attributes.Label };
                case "Manufacturer":
                    return new string[] { attributes.Manufacturer };
                default:
                    return new string[] { attributes.Brand };
            }
        }

        private static IEnumerable<string> CreatorValues(ItemAttributes attributes, string role)
        {
            if (attributes.Creator == null)
            {
                return new string[0];
            }
            return attributes.Creator.Where(c => c.Role == role).Select(c => c.Value);
        }

        #endregion

        #region ItemLookup

        private Items Lookup(ItemLookupRequest request)
        {
            Catalogue catalogue = LoadCatalogue();
            if (request.ItemId == null || request.ItemId.Length == 0)
            {
                return ItemsError(Error("AWS.MissingParameters", "Your request is missing required parameter ItemId."));
            }
            int offerPage;
            if (!TryParsePage(request.OfferPage, out offerPage))
            {
                return ItemsError(InvalidValue("OfferPage", request.OfferPage));
            }
            int reviewPage;
            if (!TryParsePage(request.ReviewPage, out reviewPage))
            {
                return ItemsError(InvalidValue("ReviewPage", request.ReviewPage));
            }

            // Offers: by default Amazon's own and new only; MerchantId "All" or a merchant's (seller's) id,
            // and Condition All widen that.
            string merchantId = request.MerchantId;
            bool allConditions = request.ConditionSpecified && request.Condition == Condition.All;
            Func<Offer, bool> offerFilter = o =>
                (string.IsNullOrEmpty(merchantId) || merchantId == "Amazon" ? IsAmazon(o)
                    : merchantId == "All" || SellerIdOf(o) == merchantId)
                && (allConditions || IsNew(o));

            List<Item> found = new List<Item>();
            List<ErrorsError> errors = new List<ErrorsError>();
            foreach (string id in request.ItemId)
            {
                Entry entry = catalogue.Entries.FirstOrDefault(e => request.IdType == ItemLookupRequestIdType.EAN
                    ? e.Item.ItemAttributes.EAN == id
                    : string.Equals(e.Item.ASIN, id, StringComparison.OrdinalIgnoreCase));
                if (entry == null)
                {
                    errors.Add(InvalidValue("ItemId", id));
                }
                else
                {
                    found.Add(MakeItem(entry, request.ResponseGroup, offerFilter, offerPage, reviewPage));
                }
            }

            Items items = new Items();
            items.Request = new Request();
            items.Request.Errors = errors.Count == 0 ? null : errors.ToArray();
            items.Item = found.Count == 0 ? null : found.ToArray();
            return items;
        }

        #endregion

        #region Items answer

        /// <summary>
        /// A copy of the catalogue's item with what the response groups ask for: Small and ItemAttributes give
        /// the attributes (always), Images, SalesRank, OfferSummary, Offers, Reviews, EditorialReview and
        /// Tracks their part; Medium and Large give more of them, as OfferFull does for offers.
        /// </summary>
        private Item MakeItem(Entry entry, string[] responseGroup, Func<Offer, bool> offerFilter, int offerPage, int reviewPage)
        {
            Catalogue catalogue = LoadCatalogue();
            Item item = Copy(entry.Item);
            string[] groups = responseGroup ?? new string[] { "Small" };

            item.DetailPageURL = "http://www.amazon.co.jp/dp/" + item.ASIN;
            FormatPrice(item.ItemAttributes.ListPrice);
            if (!Has(groups, "SalesRank", "Medium", "Large"))
            {
                item.SalesRank = null;
            }

            if (Has(groups, "Images", "Medium", "Large"))
            {
                string[] names = entry.Number % 2 == 0 ? new string[] { "noimage", "noimage2" } : new string[] { "noimage2", "noimage" };
                ItemImageSets imageSets = new ItemImageSets();
                imageSets.ImageSet = names.Select(n => MakeImageSet(catalogue.Folder, n)).ToArray();
                item.ImageSets = new ItemImageSets[] { imageSets };
                item.SmallImage = imageSets.ImageSet[0].SmallImage;
                item.MediumImage = imageSets.ImageSet[0].MediumImage;
                item.LargeImage = imageSets.ImageSet[0].LargeImage;
            }

            Offer[] allOffers = item.Offers == null || item.Offers.Offer == null ? new Offer[0] : item.Offers.Offer;
            foreach (Offer offer in allOffers)
            {
                if (offer.Merchant != null)
                {
                    offer.Merchant.GlancePage = "http://www.amazon.co.jp/gp/help/seller/home.html?seller=" + offer.Merchant.MerchantId;
                }
                if (offer.Seller != null)
                {
                    offer.Seller.GlancePage = "http://www.amazon.co.jp/gp/help/seller/home.html?seller=" + offer.Seller.SellerId;
                }
                foreach (OfferListing listing in offer.OfferListing ?? new OfferListing[0])
                {
                    FormatPrice(listing.Price);
                }
                if (offer.LoyaltyPoints != null)
                {
                    FormatPrice(offer.LoyaltyPoints.TypicalRedemptionValue);
                }
            }
            item.OfferSummary = Has(groups, "OfferSummary", "Offers", "OfferFull", "Medium", "Large") ? Summarize(allOffers) : null;
            if (Has(groups, "Offers", "OfferFull", "OfferListings", "Large"))
            {
                Offer[] offers = allOffers.Where(offerFilter).ToArray();
                item.Offers = new Offers();
                item.Offers.TotalOffers = offers.Length.ToString();
                item.Offers.TotalOfferPages = ((offers.Length + OffersPerPage - 1) / OffersPerPage).ToString();
                offers = offers.Skip((offerPage - 1) * OffersPerPage).Take(OffersPerPage).ToArray();
                item.Offers.Offer = offers.Length == 0 ? null : offers;
            }
            else
            {
                item.Offers = null;
            }

            if (Has(groups, "Reviews", "Large") && item.CustomerReviews != null && item.CustomerReviews.Review != null)
            {
                Review[] reviews = item.CustomerReviews.Review;
                item.CustomerReviews.TotalReviews = reviews.Length.ToString();
                item.CustomerReviews.TotalReviewPages = ((reviews.Length + ReviewsPerPage - 1) / ReviewsPerPage).ToString();
                item.CustomerReviews.AverageRating = Math.Round(reviews.Average(r => r.Rating), 1);
                item.CustomerReviews.AverageRatingSpecified = true;
                item.CustomerReviews.Review = reviews.Skip((reviewPage - 1) * ReviewsPerPage).Take(ReviewsPerPage).ToArray();
            }
            else
            {
                item.CustomerReviews = null;
            }
            if (!Has(groups, "EditorialReview", "Medium", "Large"))
            {
                item.EditorialReviews = null;
            }
            if (!Has(groups, "Tracks", "Large"))
            {
                item.Tracks = null;
            }
            return item;
        }

        private static OfferSummary Summarize(Offer[] offers)
        {
            OfferSummary summary = new OfferSummary();
            summary.LowestNewPrice = LowestPrice(offers, "New");
            summary.LowestUsedPrice = LowestPrice(offers, "Used");
            summary.LowestCollectiblePrice = LowestPrice(offers, "Collectible");
            summary.LowestRefurbishedPrice = LowestPrice(offers, "Refurbished");
            summary.TotalNew = offers.Count(o => ConditionOf(o) == "New").ToString();
            summary.TotalUsed = offers.Count(o => ConditionOf(o) == "Used").ToString();
            summary.TotalCollectible = offers.Count(o => ConditionOf(o) == "Collectible").ToString();
            summary.TotalRefurbished = offers.Count(o => ConditionOf(o) == "Refurbished").ToString();
            return summary;
        }

        private static Price LowestPrice(Offer[] offers, string condition)
        {
            int[] prices = offers.Where(o => ConditionOf(o) == condition)
                .Select(o => PriceOf(o)).Where(p => p.HasValue).Select(p => p.Value).ToArray();
            return prices.Length == 0 ? null : MakePrice(prices.Min());
        }

        private static ImageSet MakeImageSet(string folder, string name)
        {
            ImageSet imageSet = new ImageSet();
            imageSet.SmallImage = MakeImage(folder, name + "_s.png");
            imageSet.MediumImage = MakeImage(folder, name + "_m.png");
            imageSet.LargeImage = MakeImage(folder, name + "_l.png");
            return imageSet;
        }

        private static Image MakeImage(string folder, string fileName)
        {
            Image image = new Image();
            image.URL = Path.Combine(folder, fileName);
            return image;
        }

        private static Item Copy(Item item)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                ItemSerializer.Serialize(stream, item);
                stream.Position = 0;
                return (Item)ItemSerializer.Deserialize(stream);
            }
        }

        #endregion

        #region BrowseNodeLookup

        private BrowseNodes LookupNodes(BrowseNodeLookupRequest request)
        {
            Catalogue catalogue = LoadCatalogue();
            if (request.BrowseNodeId == null || request.BrowseNodeId.Length == 0)
            {
                return NodesError(Error("AWS.MissingParameters", "Your request is missing required parameter BrowseNodeId."));
            }

            List<BrowseNode> found = new List<BrowseNode>();
            List<ErrorsError> errors = new List<ErrorsError>();
            foreach (string id in request.BrowseNodeId)
            {
                BrowseNode node;
                if (id == null || !catalogue.Nodes.TryGetValue(id, out node))
                {
                    errors.Add(InvalidValue("BrowseNodeId", id));
                    continue;
                }
                BrowseNode answer = new BrowseNode();
                answer.BrowseNodeId = node.BrowseNodeId;
                answer.Name = node.Name;
                if (node.Children != null && node.Children.Length > 0)
                {
                    answer.Children = node.Children.Select(c =>
                    {
                        BrowseNode child = new BrowseNode();
                        child.BrowseNodeId = c.BrowseNodeId;
                        child.Name = c.Name;
                        return child;
                    }).ToArray();
                }
                found.Add(answer);
            }
            BrowseNodes browseNodes = new BrowseNodes();
            browseNodes.Request = new Request();
            browseNodes.Request.Errors = errors.Count == 0 ? null : errors.ToArray();
            browseNodes.BrowseNode = found.ToArray();
            return browseNodes;
        }

        #endregion

        #region Carts

        private Cart CreateCart(CartCreateRequest request, string associateTag)
        {
            return UseCarts(carts =>
            {
                CartState cart = new CartState();
                List<ErrorsError> errors = new List<ErrorsError>();
                AddLines(cart, ToPairs(request.Items, i => i.OfferListingId, i => i.Quantity), errors);
                if (errors.Count > 0)
                {
                    return CartError(errors.ToArray());
                }
                if (cart.Lines.Count == 0)
                {
                    return CartError(Error("AWS.MissingParameters", "Your request is missing required parameter Items."));
                }
                do
                {
                    cart.CartId = string.Format("376-{0:D7}-{1:D7}", CartRandom.Next(10000000), CartRandom.Next(10000000));
                }
                while (carts.ContainsKey(cart.CartId));
                using (HMACSHA1 hmac = new HMACSHA1(HmacKey))
                {
                    cart.HMAC = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(cart.CartId)));
                }
                carts.Add(cart.CartId, cart);
                return MakeCart(cart, associateTag);
            });
        }

        /// <summary>
        /// Finds the cart by CartId and HMAC, lets change make its changes (or record errors) and answers with the cart.
        /// </summary>
        private Cart ChangeCart(string cartId, string hmac, string associateTag, Action<CartState, List<ErrorsError>> change)
        {
            return UseCarts(carts =>
            {
                CartState cart;
                if (cartId == null || !carts.TryGetValue(cartId, out cart) || cart.HMAC != hmac)
                {
                    return CartError(Error("AWS.ECommerceService.CartInfoMismatch",
                        "Your request contains an invalid AssociateTag, CartId and HMAC combination. Please verify the CartId and HMAC and retry."));
                }
                List<ErrorsError> errors = new List<ErrorsError>();
                change(cart, errors);
                if (errors.Count > 0)
                {
                    return CartError(errors.ToArray());
                }
                return MakeCart(cart, associateTag);
            });
        }

        /// <summary>
        /// Runs a cart operation on the carts of Carts.xml, kept open (and so locked against other processes) until the
        /// carts are written back.
        /// </summary>
        private static Cart UseCarts(Func<Dictionary<string, CartState>, Cart> operation)
        {
            lock (CartLock)
            {
                string path = Path.Combine(LoadCatalogue().Folder, "Carts.xml");
                using (FileStream file = OpenCartFile(path))
                {
                    Dictionary<string, CartState> carts = ReadCarts(file);
                    Cart answer = operation(carts);
                    file.SetLength(0);
                    using (XmlWriter writer = XmlWriter.Create(file, new XmlWriterSettings { Indent = true }))
                    {
                        writer.WriteStartElement("Carts");
                        writer.WriteAttributeString("LastCartItemNumber", _lastCartItemNumber.ToString());
                        foreach (CartState cart in carts.Values)
                        {
                            writer.WriteStartElement("Cart");
                            writer.WriteAttributeString("CartId", cart.CartId);
                            writer.WriteAttributeString("HMAC", cart.HMAC);
                            foreach (CartLine line in cart.Lines)
                            {
                                writer.WriteStartElement("Line");
                                writer.WriteAttributeString("CartItemId", line.CartItemId);
                                writer.WriteAttributeString("OfferListingId", line.Listing.OfferListingId);
                                writer.WriteAttributeString("Quantity", line.Quantity.ToString());
                                writer.WriteEndElement();
                            }
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    return answer;
                }
            }
        }

        private static FileStream OpenCartFile(string path)
        {
            for (int tries = 1; ; tries++)
            {
                try
                {
                    return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException) when (tries < 100)
                {
                    // another process (or application domain) has the carts open
                    Thread.Sleep(50);
                }
            }
        }

        private static Dictionary<string, CartState> ReadCarts(FileStream file)
        {
            Dictionary<string, CartState> carts = new Dictionary<string, CartState>();
            if (file.Length == 0)
            {
                return carts;
            }
            Catalogue catalogue = LoadCatalogue();
            XmlDocument document = new XmlDocument();
            document.Load(file);
            _lastCartItemNumber = int.Parse(document.DocumentElement.GetAttribute("LastCartItemNumber"));
            foreach (XmlElement element in document.SelectNodes("/Carts/Cart"))
            {
                CartState cart = new CartState();
                cart.CartId = element.GetAttribute("CartId");
                cart.HMAC = element.GetAttribute("HMAC");
                foreach (XmlElement lineElement in element.SelectNodes("Line"))
                {
                    CartLine line = new CartLine();
                    line.CartItemId = lineElement.GetAttribute("CartItemId");
                    line.Listing = catalogue.Listings[lineElement.GetAttribute("OfferListingId")];
                    line.Quantity = int.Parse(lineElement.GetAttribute("Quantity"));
                    cart.Lines.Add(line);
                }
                carts.Add(cart.CartId, cart);
            }
            return carts;
        }

        /// <summary>
        /// Adds offer listings (OfferListingId, Quantity) to the cart; nothing changes when any is wrong.
        /// </summary>
        private void AddLines(CartState cart, KeyValuePair<string, string>[] requestItems, List<ErrorsError> errors)
        {
            Catalogue catalogue = LoadCatalogue();
            List<KeyValuePair<Listing, int>> adds = new List<KeyValuePair<Listing, int>>();
            foreach (KeyValuePair<string, string> requestItem in requestItems)
            {
                Listing listing;
                int quantity;
                if (requestItem.Key == null || !catalogue.Listings.TryGetValue(requestItem.Key, out listing))
                {
                    errors.Add(InvalidValue("OfferListingId", requestItem.Key));
                }
                else if (!int.TryParse(requestItem.Value, out quantity) || quantity < 1)
                {
                    errors.Add(InvalidValue("Quantity", requestItem.Value));
                }
                else
                {
                    adds.Add(new KeyValuePair<Listing, int>(listing, quantity));
                }
            }
            if (errors.Count > 0)
            {
                return;
            }
            foreach (KeyValuePair<Listing, int> add in adds)
            {
                CartLine line = cart.Lines.FirstOrDefault(l => l.Listing == add.Key);
                if (line == null)
                {
                    line = new CartLine();
                    line.CartItemId = string.Format("U{0:D13}", ++_lastCartItemNumber);
                    line.Listing = add.Key;
                    cart.Lines.Add(line);
                }
                line.Quantity += add.Value;
            }
        }

        /// <summary>
        /// Sets the quantities of cart lines (CartItemId, Quantity); quantity 0 removes the line.
        /// </summary>
        private void ModifyLines(CartState cart, KeyValuePair<string, string>[] requestItems, List<ErrorsError> errors)
        {
            List<KeyValuePair<CartLine, int>> changes = new List<KeyValuePair<CartLine, int>>();
            foreach (KeyValuePair<string, string> requestItem in requestItems)
            {
                CartLine line = cart.Lines.FirstOrDefault(l => l.CartItemId == requestItem.Key);
                int quantity;
                if (line == null)
                {
                    errors.Add(InvalidValue("CartItemId", requestItem.Key));
                }
                else if (!int.TryParse(requestItem.Value, out quantity) || quantity < 0)
                {
                    errors.Add(InvalidValue("Quantity", requestItem.Value));
                }
                else
                {
                    changes.Add(new KeyValuePair<CartLine, int>(line, quantity));
                }
            }
            if (errors.Count > 0)
            {
                return;
            }
            foreach (KeyValuePair<CartLine, int> change in changes)
            {
                change.Key.Quantity = change.Value;
                if (change.Value == 0)
                {
                    cart.Lines.Remove(change.Key);
                }
            }
        }

        private static Cart MakeCart(CartState state, string associateTag)
        {
            Cart cart = new Cart();
            cart.Request = new Request();
            cart.CartId = state.CartId;
            cart.HMAC = state.HMAC;
            cart.PurchaseURL = string.Format("http://www.amazon.co.jp/gp/cart/aws-merge.html?cart-id={0}&associate-id={1}&hmac={2}",
                state.CartId, Uri.EscapeDataString(associateTag ?? string.Empty), Uri.EscapeDataString(state.HMAC));
            cart.SubTotal = MakePrice(state.Lines.Sum(l => PriceOf(l.Listing.Offer).Value * l.Quantity));
            cart.CartItems = new CartItems();
            cart.CartItems.CartItem = state.Lines.Select(l =>
            {
                Offer offer = l.Listing.Offer;
                CartItem cartItem = new CartItem();
                cartItem.CartItemId = l.CartItemId;
                cartItem.ASIN = l.Listing.Item.ASIN;
                cartItem.Title = l.Listing.Item.ItemAttributes.Title;
                cartItem.Quantity = l.Quantity.ToString();
                cartItem.Price = MakePrice(PriceOf(offer).Value);
                cartItem.ExchangeId = offer.OfferListing[0].ExchangeId;
                cartItem.MerchantId = SellerIdOf(offer);
                cartItem.SellerId = offer.Seller == null ? null : offer.Seller.SellerId;
                cartItem.SellerNickname = offer.Merchant != null ? offer.Merchant.Name : offer.Seller.Nickname;
                return cartItem;
            }).ToArray();
            return cart;
        }

        private static KeyValuePair<string, string>[] ToPairs<T>(T[] requestItems, Func<T, string> key, Func<T, string> quantity)
        {
            if (requestItems == null)
            {
                return new KeyValuePair<string, string>[0];
            }
            return requestItems.Select(i => new KeyValuePair<string, string>(key(i), quantity(i))).ToArray();
        }

        private class CartState
        {
            public string CartId;
            public string HMAC;
            public List<CartLine> Lines = new List<CartLine>();
        }

        private class CartLine
        {
            public string CartItemId;
            public Listing Listing;
            public int Quantity;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// One answer per request of the operation (as the service does); no request at all gets one error answer.
        /// </summary>
        private static TAnswer[] Answer<TRequest, TAnswer>(TRequest[] requests, Func<TRequest, TAnswer> answer, Func<ErrorsError[], TAnswer> error)
        {
            if (requests == null || requests.Length == 0 || requests.Any(r => r == null))
            {
                return new TAnswer[] { error(new ErrorsError[] { Error("AWS.MissingParameters", "Your request is missing the Request parameter.") }) };
            }
            return requests.Select(answer).ToArray();
        }

        private static Items ItemsError(params ErrorsError[] errors)
        {
            Items items = new Items();
            items.Request = new Request();
            items.Request.Errors = errors;
            return items;
        }

        private static BrowseNodes NodesError(params ErrorsError[] errors)
        {
            BrowseNodes browseNodes = new BrowseNodes();
            browseNodes.Request = new Request();
            browseNodes.Request.Errors = errors;
            return browseNodes;
        }

        private static Cart CartError(params ErrorsError[] errors)
        {
            Cart cart = new Cart();
            cart.Request = new Request();
            cart.Request.Errors = errors;
            return cart;
        }

        private static ErrorsError Error(string code, string message)
        {
            ErrorsError error = new ErrorsError();
            error.Code = code;
            error.Message = message;
            return error;
        }

        private static ErrorsError InvalidValue(string parameter, string value)
        {
            return Error("AWS.InvalidParameterValue",
                string.Format("{0} is not a valid value for {1}. Please change this value and retry your request.", value, parameter));
        }

        private static bool TryParsePage(string value, out int page)
        {
            if (string.IsNullOrEmpty(value))
            {
                page = 1;
                return true;
            }
            return int.TryParse(value, out page) && page >= 1;
        }

        private static bool Has(string[] groups, params string[] names)
        {
            return groups.Any(g => names.Contains(g));
        }

        private static bool IsAmazon(Offer offer)
        {
            return offer.Merchant != null && offer.Merchant.MerchantId == AmazonMerchantId;
        }

        private static bool IsNew(Offer offer)
        {
            return ConditionOf(offer) == "New";
        }

        private static string SellerIdOf(Offer offer)
        {
            return offer.Merchant != null ? offer.Merchant.MerchantId : offer.Seller.SellerId;
        }

        private static string ConditionOf(Offer offer)
        {
            return offer.OfferAttributes == null ? null : offer.OfferAttributes.Condition;
        }

        private static int? PriceOf(Offer offer)
        {
            if (offer.OfferListing == null || offer.OfferListing.Length == 0 || offer.OfferListing[0].Price == null)
            {
                return null;
            }
            return int.Parse(offer.OfferListing[0].Price.Amount);
        }

        private static Price MakePrice(int amount)
        {
            Price price = new Price();
            price.Amount = amount.ToString();
            FormatPrice(price);
            return price;
        }

        private static void FormatPrice(Price price)
        {
            if (price != null && price.Amount != null)
            {
                price.FormattedPrice = "￥ " + int.Parse(price.Amount).ToString("#,0", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Text for matching: full-width letters and digits made half-width, upper case.
        /// </summary>
        private static string Normalize(string text)
        {
            return text.Normalize(NormalizationForm.FormKC).ToUpperInvariant();
        }

        #endregion

        #region Catalogue

        private static Catalogue LoadCatalogue()
        {
            lock (CatalogueLock)
            {
                if (_catalogue == null)
                {
                    string folder = Path.GetDirectoryName(typeof(AWSECommerceService).Assembly.Location);
                    if (!File.Exists(Path.Combine(folder, "Catalogue.xml")))
                    {
                        // a shadow copy (as test runners make): the files stay beside the original assembly
                        folder = Path.GetDirectoryName(new Uri(typeof(AWSECommerceService).Assembly.CodeBase).LocalPath);
                    }
                    _catalogue = new Catalogue(folder);
                }
                return _catalogue;
            }
        }

        /// <summary>
        /// Catalogue.xml read into the proxy types: browse nodes (a node's attribute SearchIndex: the search indexes
        /// it stands for, separated by spaces) and items (attribute BrowseNode: the node the item lies in).
        /// </summary>
        private class Catalogue
        {
            public readonly string Folder;
            public readonly List<Entry> Entries = new List<Entry>();
            public readonly Dictionary<string, BrowseNode> Nodes = new Dictionary<string, BrowseNode>();
            public readonly Dictionary<string, string> Parents = new Dictionary<string, string>();
            public readonly Dictionary<string, string> IndexNodes = new Dictionary<string, string>();
            public readonly Dictionary<string, Listing> Listings = new Dictionary<string, Listing>();

            public Catalogue(string folder)
            {
                Folder = folder;
                XmlDocument document = new XmlDocument();
                document.Load(Path.Combine(folder, "Catalogue.xml"));
                foreach (XmlElement element in document.SelectNodes("/Catalogue/BrowseNode"))
                {
                    AddNode((BrowseNode)NodeSerializer.Deserialize(new XmlNodeReader(element)), null);
                }
                foreach (XmlElement element in document.SelectNodes("//BrowseNode[@SearchIndex]"))
                {
                    foreach (string searchIndex in element.GetAttribute("SearchIndex").Split(' '))
                    {
                        IndexNodes.Add(searchIndex, element["BrowseNodeId"].InnerText);
                    }
                }
                foreach (XmlElement element in document.SelectNodes("/Catalogue/Item"))
                {
                    Entry entry = new Entry();
                    entry.NodeId = element.GetAttribute("BrowseNode");
                    entry.Item = (Item)ItemSerializer.Deserialize(new XmlNodeReader(element));
                    AddEntry(entry);
                }
            }

            private void AddNode(BrowseNode node, string parentId)
            {
                Nodes.Add(node.BrowseNodeId, node);
                Parents.Add(node.BrowseNodeId, parentId);
                foreach (BrowseNode child in node.Children ?? new BrowseNode[0])
                {
                    AddNode(child, node.BrowseNodeId);
                }
            }

            private void AddEntry(Entry entry)
            {
                Item item = entry.Item;
                ItemAttributes a = item.ItemAttributes;
                entry.Number = Entries.Count;
                entry.SalesRank = item.SalesRank == null ? int.MaxValue : int.Parse(item.SalesRank);
                entry.Date = a.ReleaseDate ?? a.PublicationDate;
                Offer[] offers = item.Offers == null || item.Offers.Offer == null ? new Offer[0] : item.Offers.Offer;
                int[] newPrices = offers.Where(IsNew).Select(o => PriceOf(o)).Where(p => p.HasValue).Select(p => p.Value).ToArray();
                if (newPrices.Length > 0)
                {
                    entry.Price = newPrices.Min();
                }
                else if (a.ListPrice != null)
                {
                    entry.Price = int.Parse(a.ListPrice.Amount);
                }

                List<string> words = new List<string>();
                words.Add(a.Title);
                words.AddRange(a.Author ?? new string[0]);
                words.AddRange(a.Artist ?? new string[0]);
                words.AddRange(a.Actor ?? new string[0]);
                words.AddRange((a.Creator ?? new ItemAttributesCreator[0]).Select(c => c.Value));
                words.AddRange(new string[] { a.Publisher, a.Label, a.Studio, a.Manufacturer, a.Brand, a.Model, a.Binding });
                foreach (TracksDisc disc in item.Tracks ?? new TracksDisc[0])
                {
                    words.AddRange((disc.Track ?? new TracksDiscTrack[0]).Select(t => t.Value));
                }
                entry.Text = Normalize(string.Join("\n", words.Where(w => w != null).ToArray()));

                foreach (Offer offer in offers)
                {
                    foreach (OfferListing offerListing in offer.OfferListing ?? new OfferListing[0])
                    {
                        Listing listing = new Listing();
                        listing.Item = item;
                        listing.Offer = offer;
                        listing.OfferListingId = offerListing.OfferListingId;
                        Listings.Add(offerListing.OfferListingId, listing);
                    }
                }
                Entries.Add(entry);
            }

            /// <summary>
            /// Whether the node is the given one or lies below it.
            /// </summary>
            public bool IsUnder(string nodeId, string ancestorId)
            {
                for (string id = nodeId; id != null; id = Parents[id])
                {
                    if (id == ancestorId)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private class Entry
        {
            public Item Item;
            public string NodeId;
            public int Number;
            public int SalesRank;
            public int? Price;
            public string Date;
            public string Text;
        }

        private class Listing
        {
            public Item Item;
            public Offer Offer;
            public string OfferListingId;
        }

        #endregion
    }
}
