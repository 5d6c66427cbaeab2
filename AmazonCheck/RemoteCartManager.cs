/*
 * Keeps a shopping cart on the Amazon service in step with the local item list by queueing cart
 * requests and sending them one at a time. Public calls such as Add, Remove and Clear append a
 * CartRequest and call Sync, which acts on the head of the queue according to the sync state: with
 * no cart yet it either fetches the cart by its HMAC or creates one from the first Add request.
 * Once a cart exists it turns the head request into an add, quantity change or clear call. Each
 * completion callback rebuilds the item list from the returned cart, drops the finished request
 * from the queue and calls Sync(true) to carry on, so the queue drains as a chain of callbacks.
 * When the queue is empty and a purchase was asked for, the purchase page is opened and the cart
 * is reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using AmazonCheck.Amazon;

using DragbleTreeView;
namespace AmazonCheck
{
    public class RemoteCartManager : IAmazonItemView
    {
        /// <summary>
        /// One pending cart operation; Id and Quantity stay unset for Clear, which uses the
        /// one-argument constructor.
        /// </summary>
        public class CartRequest
        {
            public RequestType RequestType;
            public AmazonId Id;
            /// <summary>
            /// Units to add or remove; GetCartRequest sums the quantities of consecutive equal
            /// requests into this field.
            /// </summary>
            public int Quantity;
            public CartRequest(RequestType requestType, AmazonId id, int quantity)
            {
                RequestType = requestType;
                Id = id;
                Quantity = quantity;
            }
            public CartRequest(RequestType requestType)
            {
                RequestType = requestType;
            }

            /// <summary>
            /// Two requests count as equal when they have the same type and either the same Id
            /// reference or the same ASIN, seller id and merchant id; two Clear requests, both with
            /// null Ids, are therefore equal and get merged.
            /// </summary>
            public bool RequestEquals(CartRequest c)
            {
                if (c == null)
                    return false;
                if (RequestType != c.RequestType)
                    return false;
                if (Id != c.Id)
                {
                    if (Id[AmazonIdType.Asin] != c.Id[AmazonIdType.Asin])
                        return false;
                    if (Id[AmazonIdType.SellerId] != c.Id[AmazonIdType.SellerId])
                        return false;
                    if (Id[AmazonIdType.MerchantId] != c.Id[AmazonIdType.MerchantId])
                        return false;
                }
                return true;
            }
            /// <summary>
            /// Null for requests built without an Id, such as Clear; Sync needs this value to
            /// create a cart or add an item.
            /// </summary>
            public string OfferListingId
            {
                get
                {
                    if (Id == null)
                        return null;
                    return Id[AmazonIdType.OfferListingId];
                }

            }
        }
        public enum RequestType
        {
            /// <summary>
            /// Used by GetCartRequest to mean "take whatever request is first", not as a real
            /// request type.
            /// </summary>
            Non,
            Add,
            Remove,
            Modify,
            Clear,
        }
        /// <summary>
        /// NeedInit means no cart has been obtained from the service yet; Service means CartId and
        /// HMAC are known and queued requests can be sent.
        /// </summary>
        public enum SyncState
        {
            NeedInit, //初期化
            Service, //サービス情報
        }

        /// <summary>
        /// Set by PurchaseCart and acted on by Sync only once the request queue is empty.
        /// </summary>
        private bool _isPurchase;
        private string _cartId;
        private string _hmac;
        private string _purchaseURL;
        private string _price;
        private SyncState _syncState = SyncState.NeedInit;

        public string CartId { get { return _cartId; } set { _cartId = value; } }
        public string HMAC { get { return _hmac; } set { _hmac = value; } }
        public string PurchaseURL { get { return _purchaseURL; } set { _purchaseURL = value; } }
        public string Price
        {
            get
            {
                // When no subtotal is known, the same fixed default text that Init assigns is
                // returned in its place.
                if (String.IsNullOrEmpty(_price))
                    return "\\0";
                return _price;
            }
            private set { _price = value; }
        }

        public bool IsSync { get { return _syncState == SyncState.Service; } }

        /// <summary>
        /// The head entry is the request now in flight; it stays in the queue until its completion
        /// callback removes it.
        /// </summary>
        private List<CartRequest> _requestQueue = new List<CartRequest>();
        public int RequestQueueCount { get { return _requestQueue.Count; } }


        /// <summary>
        /// Holds one entry per unit in the cart, so an item with quantity 3 appears three times as
        /// the same object; GetQuantity relies on this.
        /// </summary>
        private BindingList<AmazonItemBase> _amazonItemList = new BindingList<AmazonItemBase>();

        public RemoteCartManager()
        {
        }
        /// <summary>
        /// Sync state stays NeedInit, so the first Sync restores this existing cart with a CartGet
        /// call instead of creating a new one.
        /// </summary>
        public RemoteCartManager(string cartId, string hmac)
        {
            CartId = cartId;
            HMAC = hmac;
        }


        private void AddRequestQueue(CartRequest cartRequest)
        {
            _requestQueue.Add(cartRequest);
            // Passing false lets Sync return early if a request for this object is already
            // pending; that request's callback picks up the new entry later.
            Sync(false);
        }

        /// <summary>
        /// Returns the cart item id of the first list entry whose ASIN matches and whose seller
        /// matches the Id, or null when nothing matches.
        /// </summary>
        private string GetCartItemId(AmazonId id)
        {
            if (id == null)
                return null;
            string asinNo = id[AmazonIdType.Asin];
            string sellerId = id[AmazonIdType.SellerId];
            string merchantId = id[AmazonIdType.MerchantId];

            // An Id with neither seller nor merchant only matches entries carrying the fixed
            // merchant id literal below.
            if (sellerId == null && merchantId == null)
            {
                //カスタマー向けの商品のみ
                foreach (AmazonCartItem c in this.AmazonItemList)
                {
                    if (c.MerchantId != "AN1VRQENFRJN5")
                        continue;
                    if (c.Asin == asinNo)
                        return c.CartItemId;
                }
            }
            else
            {
                //アソシエイト向けの商品
                foreach (AmazonCartItem c in this.AmazonItemList)
                {
                    // An entry passes this filter when either its merchant id or its seller id
                    // equals the Id's.
                    if (c.MerchantId != merchantId && c.SellerId != sellerId)
                        continue;
                    if (c.Asin == asinNo)
                        return c.CartItemId;
                }
            }
            return null;
        }
        /// <summary>
        /// Uses the same matching rules as GetCartItemId but counts the matching entries, which
        /// gives the quantity in the cart because each unit is a separate list entry.
        /// </summary>
        private int GetQuantity(AmazonId id)
        {
            if (id == null)
                return 0;
            string asinNo = id[AmazonIdType.Asin];
            string sellerId = id[AmazonIdType.SellerId];
            string merchantId = id[AmazonIdType.MerchantId];

            int count = 0;
            if (sellerId == null && merchantId == null)
            {
                //カスタマー向けの商品のみ
                foreach (AmazonCartItem c in this.AmazonItemList)
                {
                    if (c.MerchantId != "AN1VRQENFRJN5")
                        continue;
                    if (c.Asin == asinNo)
                        count++;
                }
            }
            else
            {
                //アソシエイト向けの商品
                foreach (AmazonCartItem c in this.AmazonItemList)
                {
                    if (c.MerchantId != merchantId && c.SellerId != sellerId)
                        continue;
                    if (c.Asin == asinNo)
                        count++;
                }
            }
            return count;
        }
        private CartRequest GetCartRequest()
        {
            return GetCartRequest(RequestType.Non);
        }
        /// <summary>
        /// Returns the merged head request and leaves it at the front of the queue, or null when no
        /// request of the wanted type is found.
        /// </summary>
        private CartRequest GetCartRequest(RequestType type)
        {
            CartRequest cartRequest = null;
            // Requests at the front that are not of the wanted type are thrown away; before a cart
            // exists only an Add can create one, so leading Remove or Clear requests are dropped.
            while (_requestQueue.Count > 0)
            {
                cartRequest = _requestQueue[0];
                if (type == RequestType.Non || cartRequest.RequestType == type)
                    break;
                _requestQueue.RemoveAt(0);
                cartRequest = null;
            }
            if (cartRequest == null)
                return null;

            // The head is taken out so the loop below can compare it with the entries behind it.
            _requestQueue.RemoveAt(0);

            // Folds consecutive equal requests into one: three Add requests of 1 for the same item
            // become a single Add of 3, so only one service call is made.
            while (_requestQueue.Count > 0)
            {
                if (!cartRequest.RequestEquals(_requestQueue[0]))
                    break;
                cartRequest.Quantity += _requestQueue[0].Quantity;
                _requestQueue.RemoveAt(0);
            }
            // Put back at the head so the completion callback can remove it once the call
            // succeeds.
            _requestQueue.Insert(0,cartRequest);
            return cartRequest;
        }
        
        /// <summary>
        /// Handles the reply to a cart creation: it stores the new CartId and HMAC, fills the item
        /// list and enters Service state. On any error it resets everything through Init and
        /// rethrows.
        /// </summary>
        string CartCreateComplete(CartCreateResponse response,CartCreate cartCreate,object args)
        {
            try
            {
                if(response == null)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                if (response.Cart == null)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                if (response.Cart.Length == 0)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                Amazon.Cart cart = response.Cart[0];

                if (cart.Request.Errors != null)
                    throw new AWSException(cart.Request.Errors[0]);
                if (String.IsNullOrEmpty(cart.CartId) || String.IsNullOrEmpty(cart.HMAC))
                    throw new AmazonCheckException("結果取得できませんでした｡");

                CartId = cart.CartId;
                HMAC = cart.HMAC;
                Price = (cart.SubTotal == null ? null : cart.SubTotal.FormattedPrice);
                PurchaseURL = cart.PurchaseURL;
                // true clears the list first, so the list always mirrors the cart the service
                // returned.
                AddCartItems(cart.CartItems,true);
                _syncState = SyncState.Service;
                // Removes the Add request that created the cart before Sync moves on to the next
                // one.
                if(_requestQueue.Count > 0)
                    _requestQueue.RemoveAt(0);
                Sync(true);
            }
            catch (Exception ex)
            {
                Init();
                throw ex;
            }

            return "カートを作成しました｡";
        }
        /// <summary>
        /// Handles the reply to restoring an existing cart; no queue entry is removed here because
        /// no request was taken from the queue to start this call.
        /// </summary>
        string CartGetComplete(CartGetResponse response, CartGet cartGet, object args)
        {
            try
            {
                if (response == null)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                if (response.Cart == null)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                if (response.Cart.Length == 0)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                Amazon.Cart cart = response.Cart[0];

                if (cart.Request.Errors != null)
                    throw new AWSException(cart.Request.Errors[0]);

                PurchaseURL = cart.PurchaseURL;
                Price = (cart.SubTotal == null ? null : cart.SubTotal.FormattedPrice);
                AddCartItems(cart.CartItems,true);
                _syncState = SyncState.Service;
                Sync(true);
            }
            catch (Exception ex)
            {
                Init();
                throw ex;
            }
            return "カートをAmazonに同期しました｡";
        }
        
        /// <summary>
        /// Handles the reply to adding an item; it returns a message naming the first item that
        /// appears in the new list but not in the snapshot taken before the update.
        /// </summary>
        string CartAddComplete(CartAddResponse response, CartAdd cartAdd, object args)
        {
            // Snapshot of the list before AddCartItems rebuilds it, used below to find what was
            // added.
            List<AmazonItemBase> orgItemList = new List<AmazonItemBase>(_amazonItemList);
            try
            {
                if (response == null)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                if (response.Cart == null)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                if (response.Cart.Length == 0)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                Amazon.Cart cart = response.Cart[0];

                if (cart.Request.Errors != null)
                    throw new AWSException(cart.Request.Errors[0]);
                if (String.IsNullOrEmpty(cart.CartId) || String.IsNullOrEmpty(cart.HMAC))
                    throw new AmazonCheckException("結果取得できませんでした｡");

                PurchaseURL = cart.PurchaseURL;
                Price = (cart.SubTotal == null ? null : cart.SubTotal.FormattedPrice);
                AddCartItems(cart.CartItems,true);
                if (_requestQueue.Count > 0)
                    _requestQueue.RemoveAt(0);
                Sync(true);
            }
            catch (AWSException ex)
            {
                // A service-reported error drops only the failed request and keeps processing the
                // rest of the queue; other exceptions leave the queue as it is.
                if (_requestQueue.Count > 0)
                {
                    _requestQueue.RemoveAt(0);
                    Sync(true);
                }

                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // With no growth in the list the add is reported as failed, for example when stock is
            // short.
            if (orgItemList.Count < _amazonItemList.Count)
            {
                foreach (AmazonCartItem item in _amazonItemList)
                {
                    int pos = orgItemList.FindIndex(delegate(AmazonItemBase c)
                    {
                        return item.CartItemId == ((AmazonCartItem)c).CartItemId;
                    });
                    if (pos < 0)
                    {
                        return System.String.Format("カートに｢{0}｣が追加されました｡", item.Title);
                    }
                    // Removing each matched entry lets duplicates pair up one by one: old [A,A]
                    // against new [A,A,B] matches both A's and then reports B; old [A,A] against
                    // new [A,A,A] reports A.
                    orgItemList.RemoveAt(pos);
                }
                return "カートに商品が追加されました｡";
            }
            return "カートへの商品の追加に失敗しました｡商品の在庫数などを確認してください｡";
        }
        /// <summary>
        /// Same flow as CartAddComplete, since Sync sends Add, Remove and Modify for items already
        /// in the cart through a quantity change; the message reports an added or removed item by
        /// comparing the old and new lists.
        /// </summary>
        string CartModifyComplete(CartModifyResponse response, CartModify cartModify, object args)
        {
            List<AmazonItemBase> orgItemList = new List<AmazonItemBase>(_amazonItemList);
            try
            {
                if (response == null)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                if (response.Cart == null)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                if (response.Cart.Length == 0)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                Amazon.Cart cart = response.Cart[0];

                if (cart.Request.Errors != null)
                    throw new AWSException(cart.Request.Errors[0]);
                if (String.IsNullOrEmpty(cart.CartId) || String.IsNullOrEmpty(cart.HMAC))
                    throw new AmazonCheckException("結果取得できませんでした｡");

                PurchaseURL = cart.PurchaseURL;
                Price = (cart.SubTotal == null ? null : cart.SubTotal.FormattedPrice);
                AddCartItems(cart.CartItems, true);
                if (_requestQueue.Count > 0)
                    _requestQueue.RemoveAt(0);
                Sync(true);
            }
            catch (AWSException ex)
            {
                if (_requestQueue.Count > 0)
                {
                    _requestQueue.RemoveAt(0);
                    Sync(true);
                }

                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            if (orgItemList.Count < _amazonItemList.Count)
            {
                foreach (AmazonCartItem item in _amazonItemList)
                {
                    int pos = orgItemList.FindIndex(delegate(AmazonItemBase c)
                    {
                        return item.CartItemId == ((AmazonCartItem)c).CartItemId;
                    });
                    if (pos < 0)
                    {
                        return System.String.Format("カートに｢{0}｣が追加されました｡",item.Title);
                    }
                    orgItemList.RemoveAt(pos);
                }
                return "カートに商品が追加されました｡";
            }
            // The mirror case for a smaller quantity: old entries are matched against the new
            // list, and the first old entry left without a partner is named as removed.
            if (orgItemList.Count > _amazonItemList.Count)
            {
                List<AmazonItemBase> newItemList = new List<AmazonItemBase>(_amazonItemList);
                foreach (AmazonCartItem item in orgItemList)
                {
                    int pos = newItemList.FindIndex(delegate(AmazonItemBase c)
                    {
                        return item.CartItemId == ((AmazonCartItem)c).CartItemId;
                    });
                    if (pos < 0)
                    {
                        return System.String.Format("カートから｢{0}｣が削除されました｡", item.Title);
                    }
                    newItemList.RemoveAt(pos);
                }
                return "カートから商品が削除されました｡";
            }
            return "カートへの商品の数量の変更に失敗しました｡商品の在庫数などを確認してください｡";
        }

        /// <summary>
        /// Unlike the add and modify handlers, any error here resets the cart state through Init.
        /// </summary>
        string CartClearComplete(CartClearResponse response, CartClear cartClear, object args)
        {
            try
            {
                if (response == null)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                if (response.Cart == null)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                if (response.Cart.Length == 0)
                    throw new AmazonCheckException("結果取得できませんでした｡");
                Amazon.Cart cart = response.Cart[0];

                if (cart.Request.Errors != null)
                    throw new AWSException(cart.Request.Errors[0]);

                PurchaseURL = cart.PurchaseURL;
                Price = (cart.SubTotal == null ? null : cart.SubTotal.FormattedPrice); 
                AddCartItems(cart.CartItems,true);
                if (_requestQueue.Count > 0)
                    _requestQueue.RemoveAt(0);
                Sync(true);
            }
            catch (Exception ex)
            {
                Init();
                throw ex;
            }

            return "カートの中身を削除しました｡";
        }

        /// <summary>
        /// Replaces or extends the item list from the service's cart items, adding each item once
        /// per unit of its quantity.
        /// </summary>
        private void AddCartItems(CartItems items,bool listReset)
        {
            if(listReset)
                _amazonItemList.Clear();
            if (items == null)
                return;

            foreach (CartItem cartItem in items.CartItem)
            {
                // Obtains the shared item object for this ASIN from ItemRoot so that the cart
                // entry can refer to it.
                AmazonItem ai = ItemRoot.AddAmazonItem(cartItem.ASIN);

                // Int32.Parse throws if the service returns non-numeric quantity text.
                int qty = System.Int32.Parse(cartItem.Quantity);
                AmazonCartItem item = new AmazonCartItem(cartItem, ai);
                // The same AmazonCartItem instance is added qty times, so quantity "2" gives two
                // references to one object.
                for (int i = 0; i != qty; i++)
                {
                    _amazonItemList.Add(item);
                }
            }
        }

        /// <summary>
        /// Starts the next service call for the current state. Callbacks pass true so that this
        /// check is skipped while a request is still finishing; public entry points pass false.
        /// </summary>
        public void Sync(bool inThread)
        {
            // Keeps at most one request for this cart at the service: if one is pending, its
            // callback calls Sync again.
            if (!inThread && AmazonSearchManager.Instance.ContainsRequest(this))
                return;
            switch (_syncState)
            {
                case SyncState.NeedInit:
                    // A known HMAC means a cart already exists at the service, so it is fetched
                    // rather than created.
                    if (!String.IsNullOrEmpty(HMAC))
                    {
                        AmazonSearchManager.Instance.CartGetRequest(HMAC, CartId, CartGetComplete, null, this);
                    }
                    else
                    {
                        CartRequest cartRequest = GetCartRequest(RequestType.Add);
                        if (cartRequest == null)
                            return;
                        // With no offer listing id the cart cannot be created; the request stays
                        // queued and nothing is sent.
                        if (cartRequest.OfferListingId == null)
                            return;
                        AmazonSearchManager.Instance.CartCreateRequest(cartRequest.OfferListingId, cartRequest.Quantity, CartCreateComplete, null, this);
                    }
                    break;
                case SyncState.Service:
                    // A null result means the queue is empty, the only point where a pending
                    // purchase is carried out.
                    CartRequest request = GetCartRequest();
                    if (request == null)
                    {
                        if (_isPurchase)
                        {
                            if (!String.IsNullOrEmpty(PurchaseURL))
                            {
                                Program.OpenPage(PurchaseURL);
                                // With IsPurchaseReset set the cart is forgotten entirely;
                                // otherwise CartId and HMAC are kept, so the next Sync fetches the
                                // same cart again through CartGet.
                                if(IsPurchaseReset)
                                    Init();
                                else
                                {
                                    PurchaseURL = null;
                                    _amazonItemList.Clear();
                                    _syncState = SyncState.NeedInit;
                                }
                            }
                            _isPurchase = false;
                        }
                        break;
                    }
                    switch (request.RequestType)
                    {
                        case RequestType.Add:
                            {
                                // Both lookups are done before the branch: if the item is not in
                                // the cart yet it is added, otherwise its current quantity is
                                // raised.
                                string cartItemId = GetCartItemId(request.Id);
                                int qty = GetQuantity(request.Id);
                                if (String.IsNullOrEmpty(cartItemId))
                                {
                                    AmazonSearchManager.Instance.CartAddRequest(HMAC, CartId, request.OfferListingId, request.Quantity, CartAddComplete, null, this);
                                }
                                else
                                {
                                    // Example: 2 units in the cart plus a merged Add of 3 sends a
                                    // new quantity of 5.
                                    AmazonSearchManager.Instance.CartModifyQuantityRequest(HMAC, CartId, cartItemId, qty + request.Quantity, CartModifyComplete, null, this);
                                }

                            } break;
                        case RequestType.Remove:
                            {
                                string cartItemId = GetCartItemId(request.Id);
                                int qty = GetQuantity(request.Id);
                                if (!String.IsNullOrEmpty(cartItemId))
                                {
                                    // The new quantity is clamped at zero: 2 units minus a Remove
                                    // of 3 sends 0, not -1.
                                    AmazonSearchManager.Instance.CartModifyQuantityRequest(HMAC, CartId, cartItemId, (qty - request.Quantity >= 0 ? qty - request.Quantity : 0), CartModifyComplete, null, this);
                                }
                                else
                                {
                                    // Removing an item that is not in the cart needs no service
                                    // call, so the request is dropped and the next one is handled
                                    // right away.
                                    if(_requestQueue.Count > 0)
                                        _requestQueue.RemoveAt(0);
                                    Sync(inThread);
                                }
                            } break;
                        case RequestType.Modify:
                            {
                                string cartItemId = GetCartItemId(request.Id);
                                int qty = GetQuantity(request.Id);
                                if (!String.IsNullOrEmpty(cartItemId))
                                {
                                    // Adds the signed request quantity to the current quantity,
                                    // clamped at zero like Remove.
                                    AmazonSearchManager.Instance.CartModifyQuantityRequest(HMAC, CartId, cartItemId, (qty + request.Quantity >= 0 ? qty + request.Quantity : 0), CartModifyComplete, null, this);
                                }
                                else
                                {
                                    if (_requestQueue.Count > 0)
                                        _requestQueue.RemoveAt(0);
                                    Sync(inThread);
                                }
                            } break;
                        // Clear needs no item lookup; CartClearComplete rebuilds the now empty
                        // list.
                        case RequestType.Clear:
                            AmazonSearchManager.Instance.CartClearRequest(HMAC, CartId, CartClearComplete, null, this);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Only marks the purchase; it happens once Sync finds the queue empty, after every queued
        /// change has been sent.
        /// </summary>
        public void PurchaseCart()
        {
            _isPurchase = true;
            Sync(false);
        }

        /// <summary>
        /// Returns to the state of a new manager, so the next Add creates a fresh cart.
        /// </summary>
        private void Init()
        {
            CartId = null;
            HMAC = null;
            PurchaseURL = null;
            Price = "\\0";
            AmazonItemList.Clear();
            _syncState = SyncState.NeedInit;
        }

        /// <summary>
        /// Chooses whether a purchase forgets the cart or keeps its ids for a later CartGet.
        /// </summary>
        public bool IsPurchaseReset = true;

        #region IAmazonItemView メンバ

        public BindingList<AmazonItemBase> AmazonItemList { get { return _amazonItemList; } }

        public int Count { get { return AmazonItemList.Count; } }

        /// <summary>
        /// Updating this view means carrying out a purchase of the cart.
        /// </summary>
        public void Update()
        {
            PurchaseCart();
        }

        public void CancelUpdate()
        {
        }

        public void Add(AmazonCheck.AmazonId id)
        {
            AddRequestQueue(new CartRequest(RequestType.Add, id, 1));
        }

        public void Remove(AmazonCheck.AmazonId id)
        {
            AddRequestQueue(new CartRequest(RequestType.Remove, id, 1));
        }

        /// <summary>
        /// Removes one unit of the item at that list position, not the whole entry, since each list
        /// entry stands for one unit.
        /// </summary>
        public void RemoveAt(int index)
        {
            Remove(AmazonItemList[index].Id);
        }

        /// <summary>
        /// A queued Clear is sent only once a cart exists; while in NeedInit state,
        /// GetCartRequest(Add) throws it away.
        /// </summary>
        public void Clear()
        {
            AddRequestQueue(new CartRequest(RequestType.Clear));
        }

        public void Move(int srcIndex, int dstIndex)
        {
        }

        /// <summary>
        /// The index is ignored; the cart has no order, so this acts as Add.
        /// </summary>
        public void Insert(int index, AmazonCheck.AmazonId id)
        {
            AddRequestQueue(new CartRequest(RequestType.Add, id, 1));
        }

        #endregion
    }
}
