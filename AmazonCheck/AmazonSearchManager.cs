/*
 * Queues calls to the Amazon product advertising web service through one shared instance built on
 * RequestQueue. The calls cover item search, item lookups, browse node lookups and cart
 * operations. Each public request method fills a query object with the fixed credential constants.
 * It pairs the query with a lambda that casts the query back and calls the matching service
 * method, then passes both to EnqueueRequest with a cancel flag and a priority. When the queue
 * runs a request, RequestDelegate spaces calls at least SearchDistance milliseconds apart, calls
 * the service, and hands the response to the caller's handler through InvokeDelegate. The
 * handler's string result, or an exception message, becomes the request's result.
 */
using System;

using AmazonCheck.Amazon;

namespace AmazonCheck
{
    public class AmazonSearchManager : RequestQueue
    {
        /// <summary>
        /// This one constant is written into both SubscriptionId and AWSAccessKeyId of every query
        /// built below.
        /// </summary>
        public const string SubscriptionId = "YOUR_AWS_ACCESS_KEY_ID";
        public const string AssociateTag = "your-associate-tag";

        /// <summary>
        /// Minimum gap in milliseconds, measured with Environment.TickCount, between the end of one
        /// service call that returned and the start of the next.
        /// </summary>
        public const int SearchDistance = 1010;

        /// <summary>
        /// Backing field for Instance, filled on the first read of that property.
        /// </summary>
        static AmazonSearchManager _instance;
        /// <summary>
        /// Created lazily by Service on first read, which happens inside RequestDelegate when the
        /// first queued request runs.
        /// </summary>
        AWSECommerceService _service;

        /// <summary>
        /// Tick count taken right after the last service call that returned without throwing. It
        /// starts at 0, so the first request waits only while TickCount is still below
        /// SearchDistance.
        /// </summary>
        int _lastAccessTime;

        #region プロパティ

        /// <summary>
        /// Builds the service proxy the first time it is read and returns that same object on every
        /// later read.
        /// </summary>
        private AWSECommerceService Service
        {
            get
            {
                if (this._service == null)
                {
                    this._service = new AWSECommerceService();
                }
                return this._service;
            }
        }

        /// <summary>
        /// Starts at 1000 and is read and written only through MaxSearchCount in this class.
        /// </summary>
        int _maxSearchCount = 1000;

        /// <summary>
        /// Creates the single instance on first access; the constructor is private, so this
        /// property is the only way to get one.
        /// </summary>
        public static AmazonSearchManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AmazonSearchManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 検索最大件数
        /// </summary>
        public int MaxSearchCount
        {
            get { return _maxSearchCount; }
            set { _maxSearchCount = value; }
        }

        /// <summary>
        /// False by default and exposed only through AdultFilter here.
        /// </summary>
        bool _adultFilter = false;

        public bool AdultFilter
        {
            get { return _adultFilter; }
            set { _adultFilter = value; }
        }
        #endregion

        /// <summary>
        /// Private so that every caller goes through Instance.
        /// </summary>
        private AmazonSearchManager()
        {
            
        }

        /// <summary>
        /// Packs the service call, its query, the caller's handler, the handler's arguments and the
        /// key into one RequestMethodArgs, then enqueues RequestDelegate with that object. The key,
        /// cancel flag and priority go to the base class's EnqueueRequest, and its result is
        /// returned unchanged.
        /// </summary>
        private bool EnqueueRequest(AwsMethod awsMethod, object awsMethodArgs, Delegate callBack, object callBackArgs, object key, bool canCancel, int priority)
        {
            RequestMethodArgs e = new RequestMethodArgs();
            e.AwsMethod = awsMethod;
            e.AwsMethodArgs = awsMethodArgs;
            e.CallBack = callBack;
            e.CallBackArgs = callBackArgs;
            e.Key = key;
            // The object array holds exactly one RequestMethodArgs to match RequestMethod's single
            // parameter.
            return EnqueueRequest(new RequestMethod(RequestDelegate), new object[] { e }, key, canCancel, priority);
        }

        /// <summary>
        /// Runs one queued request: first the wait, then the call, then the handler.
        /// _lastAccessTime moves only after the call returns, so a call that throws does not
        /// restart the spacing window.
        /// </summary>
        private object RequestDelegate(RequestMethodArgs e)
        {
            object endMessage = null;
            // For example, a last access at tick 5000 gives time 6010. At tick 5600 the thread
            // sleeps 410 ms, while at tick 6100 it goes straight on.
            int time = this._lastAccessTime + SearchDistance;

            if (time > Environment.TickCount)
            {
                System.Threading.Thread.Sleep(time - Environment.TickCount);
            }

            try
            {
                // The stored lambda casts AwsMethodArgs back to its own query type, so the query
                // and the lambda must come from the same public method.
                object response = e.AwsMethod(e.AwsMethodArgs);
                this._lastAccessTime = Environment.TickCount;

                // The handler runs inside this MethodInvoker passed to InvokeDelegate. endMessage
                // is captured by the anonymous method, so a string the handler returns becomes
                // this method's result if the invoker has run before the return below.
                InvokeDelegate(new System.Windows.Forms.MethodInvoker(
                    delegate
                    {
                        // Read before the handler runs: the request counts as cancelled once its
                        // key is no longer in the queue.
                        bool isRequestCancel = !ContainsRequestQueue(e.Key);
                        // The handler gets the response, the query and the caller's args in that
                        // order, matching every CompleteHandler signature. A non-string return
                        // turns into null through the as cast, and a null handler means the
                        // request only calls the service.
                        if (e.CallBack != null)
                            endMessage = e.CallBack.DynamicInvoke(response, e.AwsMethodArgs, e.CallBackArgs) as string;
                        // For a cancelled request, CancelRequest with its key is also called, but
                        // only when IsCurrentRequestNextCancel returns true.
                        if (isRequestCancel && IsCurrentRequestNextCancel())
                        {
                            CancelRequest(e.Key);
                        }
                    }), new object[0], false);
            }
            catch (NullReferenceException error)
            {
                // A NullReferenceException's own message is returned as the result.
                endMessage = error.Message;
            }
            catch (Exception error)
            {
                // Any other exception reports the innermost exception's message, so wrapping
                // exceptions do not hide the underlying failure text.
                endMessage = error.GetBaseException().Message;
            }

            return endMessage;
        }

        /// <summary>
        /// Shape of the lambdas stored in RequestMethodArgs.AwsMethod: takes the query object and
        /// returns the service response.
        /// </summary>
        private delegate object AwsMethod(object awsArgs);

        /// <summary>
        /// 検索の完了を通達するデリゲート ここで UI を更新
        /// </summary>
        /// <param name="response">AWS からの返り値</param>
        /// <param name="itemSearch">クエリ</param>
        /// <param name="args">呼び出し時に渡された引数</param>
        /// <returns>正常終了時は null、エラーメッセージがあれば返す</returns>
        public delegate object ItemSearchCompleteHandler(ItemSearchResponse response, ItemSearch itemSearch, object args);

        /// <summary>
        /// アイテムの参照の完了を通達するデリゲート ここで UI を更新
        /// </summary>
        /// <param name="response">AWS からの返り値</param>
        /// <param name="itemLookup">クエリ</param>
        /// <param name="args">呼び出し時に渡された引数</param>
        /// <returns>正常終了時は null、エラーメッセージがあれば返す</returns>
        public delegate object ItemLookupCompleteHandler(ItemLookupResponse response, ItemLookup itemLookup, object args);

        /// <summary>
        /// ツリーの参照の完了を通達するデリゲート ここで UI を更新
        /// </summary>
        /// <param name="response">AWS からの返り値</param>
        /// <param name="browseNodeLookup">クエリ</param>
        /// <param name="args">呼び出し時に渡された引数</param>
        /// <returns>正常終了時は null、エラーメッセージがあれば返す</returns>
        public delegate object BrowseNodeLookupCompleteHandler(BrowseNodeLookupResponse response, BrowseNodeLookup browseNodeLookup, object args);

        /// <summary>
        /// カートの作成の完了を通達するデリゲート ここで UI を更新
        /// </summary>
        /// <param name="response">AWS からの返り値</param>
        /// <param name="cartCreate">クエリ</param>
        /// <param name="args">呼び出し時に渡された引数</param>
        /// <returns>正常終了時は null、エラーメッセージがあれば返す</returns>
        public delegate object CartCreateCompleteHandler(CartCreateResponse response,
            CartCreate cartCreate, object args);

        /// <summary>
        /// カートへの追加の完了を通達するデリゲート ここで UI を更新
        /// </summary>
        /// <param name="response">AWS からの返り値</param>
        /// <param name="cartAdd">クエリ</param>
        /// <param name="args">呼び出し時に渡された引数</param>
        /// <returns>正常終了時は null、エラーメッセージがあれば返す</returns>
        public delegate object CartAddCompleteHandler(CartAddResponse response,
            CartAdd cartAdd, object args);

        /// <summary>
        /// カートの変更の完了を通達するデリゲート ここで UI を更新
        /// </summary>
        /// <param name="response">AWS からの返り値</param>
        /// <param name="cartModify">クエリ</param>
        /// <param name="args">呼び出し時に渡された引数</param>
        /// <returns>正常終了時は null、エラーメッセージがあれば返す</returns>
        public delegate object CartModifyCompleteHandler(CartModifyResponse response,
            CartModify cartModify, object args);
        /// <summary>
        /// カートの参照の完了を通達するデリゲート ここで UI を更新
        /// </summary>
        /// <param name="response">AWS からの返り値</param>
        /// <param name="cartGet">クエリ</param>
        /// <param name="args">呼び出し時に渡された引数</param>
        /// <returns>正常終了時は null、エラーメッセージがあれば返す</returns>
        public delegate object CartGetCompleteHandler(CartGetResponse response,
            CartGet cartGet, object args);

        /// <summary>
        /// カートのクリアの完了を通達するデリゲート ここで UI を更新
        /// </summary>
        /// <param name="response">AWS からの返り値</param>
        /// <param name="cartClear">クエリ</param>
        /// <param name="args">呼び出し時に渡された引数</param>
        /// <returns>正常終了時は null、エラーメッセージがあれば返す</returns>
        public delegate object CartClearCompleteHandler(CartClearResponse response,
            CartClear cartClear, object args);

        /// <summary>
        /// Shape of RequestDelegate as handed to the base queue.
        /// </summary>
        private delegate object RequestMethod(RequestMethodArgs e);

        /// <summary>
        /// Carries one request from EnqueueRequest to RequestDelegate. CallBack is typed as
        /// Delegate so that any of the handler types above can be stored and then called with
        /// DynamicInvoke.
        /// </summary>
        private class RequestMethodArgs : EventArgs
        {
            public AwsMethod AwsMethod;
            public object AwsMethodArgs;
            public Delegate CallBack;
            public object CallBackArgs;
            public object Key;
        }
        /// <summary>
        /// AmazonWebService から商品アイテムを検索します。<para/>
        /// 成功時のイベントが null の際は字面のとおり単に検索動作を行うだけです。 
        /// </summary>
        /// <param name="itemSearchRequest">検索条件等をプロパティにもつクエリオブジェクト</param>
        /// <param name="handler">検索が完了した際に <see cref="ItemSearchCompleteHandler">デリゲート</see> に通達されます。</param>
        /// <returns></returns>
        public bool ItemSearchRequest(ItemSearchRequest itemSearchRequest, ItemSearchCompleteHandler handler, object args, object key)
        {
            // 商品検索
            ItemSearch query = new ItemSearch();
            query.Request = new ItemSearchRequest[] { itemSearchRequest };
            // Both id fields take SubscriptionId, and AssociateTag comes from its own constant;
            // every query builder below repeats these three lines.
            query.SubscriptionId = AmazonSearchManager.SubscriptionId;
            query.AWSAccessKeyId = AmazonSearchManager.SubscriptionId;
            query.AssociateTag = AmazonSearchManager.AssociateTag;

            foreach (var q in query.Request)
            {
                // A request whose BrowseNode is exactly "465392" is sent with an empty BrowseNode
                // instead; any other value is left as given.
                if (q.BrowseNode == "465392")
                {
                    q.BrowseNode = string.Empty;
                }
            }

            // Searches are cancellable and use the Search priority, 0.
            return this.EnqueueRequest(
                awsArgs => Service.ItemSearch((ItemSearch)awsArgs),
                query, handler, args, key, true,
                (int)RequestPriority.Search);
        }

        /// <summary>
        /// カテゴリー一覧を Amazon に要求します。
        /// </summary>
        /// <param name="browseNodeId">カテゴリーID　カテゴリーのはじめの時はにぬるで</param>
        /// <param name="handler">参照が完了した際に <see cref="BrowseNodeLookupCompleteHandler">デリゲード</see> に通達されます。</param>
        /// <returns></returns>
        public bool BrowseNodeLookupRequest(string browseNodeId, string[] ResponseGroup, BrowseNodeLookupCompleteHandler handler, object args, object key)
        {
            // カテゴリー検索
            BrowseNodeLookup query = new BrowseNodeLookup();
            // browseNodeId becomes a one-element id array even when it is null, so a null id is
            // sent as an array holding null.
            query.Request = new BrowseNodeLookupRequest[1];
            query.Request[0] = new BrowseNodeLookupRequest();
            query.Request[0].BrowseNodeId = new string[] { browseNodeId };
            query.Request[0].ResponseGroup = ResponseGroup;
            query.SubscriptionId = AmazonSearchManager.SubscriptionId;
            query.AWSAccessKeyId = AmazonSearchManager.SubscriptionId;
            query.AssociateTag = AmazonSearchManager.AssociateTag;
            // Browse node lookups are queued as not cancellable, with priority 1.
            return this.EnqueueRequest(
                awsArgs => this.Service.BrowseNodeLookup((BrowseNodeLookup)awsArgs),
                query, handler, args, key, false,
                (int)RequestPriority.BrowseNodeLookUp);
        }

        /// <summary>
        /// Shorthand that treats id as an ASIN.
        /// </summary>
        public bool ItemLookupRequest(string asin, string[] responseGroup, ItemLookupCompleteHandler handler, object args, object key)
        {
            return ItemLookupRequest(asin, ItemLookupRequestIdType.ASIN, responseGroup, handler, args, key);
        }

        /// <summary>
        /// Amazonの商品情報を参照します
        /// </summary>
        /// <param name="responseGroup">取得情報</param>
        /// <param name="handler">完了時のコールバック</param>
        /// <param name="asin">ASINコード</param>
        /// <returns>常に true を返します</returns>
        public bool ItemLookupRequest(string id, ItemLookupRequestIdType idType, string[] responseGroup, ItemLookupCompleteHandler handler, object args, object key)
        {
            // Builds a single lookup request with MerchantId "All" and Condition All.
            // ConditionSpecified must be true, or the XML serializer leaves Condition out of the
            // request.
            ItemLookup query = new ItemLookup();
            query.SubscriptionId = AmazonSearchManager.SubscriptionId;
            query.AWSAccessKeyId = AmazonSearchManager.SubscriptionId;
            query.AssociateTag = AmazonSearchManager.AssociateTag;
            query.Request = new ItemLookupRequest[1];
            query.Request[0] = new ItemLookupRequest();
            query.Request[0].ItemId = new string[] { id };
            query.Request[0].IdType = idType;
            query.Request[0].MerchantId = "All";
            query.Request[0].ConditionSpecified = true;
            query.Request[0].Condition = Amazon.Condition.All;
            query.Request[0].ResponseGroup = responseGroup;
            // Cancellable, with ItemLookUp priority 3.
            return this.EnqueueRequest(
                awsArgs => this.Service.ItemLookup((ItemLookup)awsArgs),
                query, handler, args, key, true,
                (int)RequestPriority.ItemLookUp);
        }
        
        /// <summary>
        /// Amazonの商品の出品情報を参照します
        /// </summary>
        /// <param name="index">指定ページ</param>
        /// <param name="handler">完了時のコールバック</param>
        /// <param name="asin">ASINコード</param>
        /// <returns>常に true を返します</returns>
        public bool ItemLookupMarketRequest(string asin, int index, ItemLookupCompleteHandler handler, object args, object key)
        {
            // Same lookup shape as ItemLookupRequest, but the id type is fixed to ASIN and the
            // offer response groups are hard-coded.
            ItemLookup query = new ItemLookup();
            query.SubscriptionId = AmazonSearchManager.SubscriptionId;
            query.AWSAccessKeyId = AmazonSearchManager.SubscriptionId;
            query.AssociateTag = AmazonSearchManager.AssociateTag;
            query.Request = new ItemLookupRequest[1];
            query.Request[0] = new ItemLookupRequest();
            query.Request[0].ItemId = new string[] { asin };
            query.Request[0].IdType = ItemLookupRequestIdType.ASIN;
            query.Request[0].MerchantId = "All";
            query.Request[0].ConditionSpecified = true;
            query.Request[0].Condition = Amazon.Condition.All;
            // index is zero-based while the page sent is one-based: index 0 asks for OfferPage
            // "1", and index 2 asks for "3".
            query.Request[0].OfferPage = (index + 1).ToString();
            query.Request[0].ResponseGroup = new string[] { "OfferFull", "Offers", "OfferListings" };
            // Cancellable, with SubItemLookUp priority 0, the same value that searches use.
            return this.EnqueueRequest(
                awsArgs => this.Service.ItemLookup((ItemLookup)awsArgs),
                query, handler, args, key, true,
                (int)RequestPriority.SubItemLookUp);
        }
        /// <summary>
        /// Amazonの商品のレビュー情報を参照します
        /// </summary>
        /// <param name="asin">ASINコード</param>
        /// <param name="index">開始位置</param>
        /// <param name="handler">完了時のコールバック</param>
        /// <returns>常に true を返します</returns>
        public bool ItemLookupReviewRequest(string asin, int index, ItemLookupCompleteHandler handler, object args, object key)
        {
            // Unlike the offer lookup, no MerchantId or Condition is set here, only the review
            // page and the Reviews group.
            ItemLookup query = new ItemLookup();
            query.SubscriptionId = AmazonSearchManager.SubscriptionId;
            query.AWSAccessKeyId = AmazonSearchManager.SubscriptionId;
            query.AssociateTag = AmazonSearchManager.AssociateTag;
            query.Request = new ItemLookupRequest[1];
            query.Request[0] = new ItemLookupRequest();
            query.Request[0].ItemId = new string[] { asin };
            query.Request[0].IdType = ItemLookupRequestIdType.ASIN;
            // The same zero-to-one shift applies here: index 0 sends ReviewPage "1".
            query.Request[0].ReviewPage = (index + 1).ToString();
            query.Request[0].ResponseGroup = new string[] { "Reviews" };
            
            return this.EnqueueRequest(
                awsArgs => this.Service.ItemLookup((ItemLookup)awsArgs),
                query, handler, args, key, true,
                (int)RequestPriority.SubItemLookUp);
        }

        /// <summary>
        /// 新規カートの作製を要求します
        /// </summary>
        /// <param name="offerListingId">出品ID</param>
        /// <param name="quantity">購入数</param>
        /// <param name="handler">完了時のコールバック</param>
        /// <returns>常に true を返します</returns>
        public bool CartCreateRequest(string offerListingId, int quantity, CartCreateCompleteHandler handler, object args, object key)
        {
            // Creates a cart holding exactly one item line.
            CartCreate query = new CartCreate();
            query.SubscriptionId = AmazonSearchManager.SubscriptionId;
            query.AWSAccessKeyId = AmazonSearchManager.SubscriptionId;
            query.AssociateTag = AmazonSearchManager.AssociateTag;
            query.Request = new CartCreateRequest[1];

            query.Request[0] = new CartCreateRequest();
            query.Request[0].Items = new CartCreateRequestItem[1];
            query.Request[0].Items[0] = new CartCreateRequestItem();
            // Quantity is sent as text, so 2 becomes "2"; no range check is made here.
            query.Request[0].Items[0].Quantity = quantity.ToString();
            // A null or empty offerListingId leaves the item's OfferListingId unset rather than
            // sending an empty string.
            if (!string.IsNullOrEmpty(offerListingId))
            {
                query.Request[0].Items[0].OfferListingId = offerListingId;
            }
            // The tag is also copied onto the item whenever the constant is non-empty.
            if (!string.IsNullOrEmpty(AmazonSearchManager.AssociateTag))
            {
                query.Request[0].Items[0].AssociateTag = AmazonSearchManager.AssociateTag;
            }
            
            // Cart operations are never cancellable, and all of them share priority 2.
            return this.EnqueueRequest(
                awsArgs => this.Service.CartCreate((CartCreate)awsArgs),
                query, handler, args, key, false,
                (int)RequestPriority.Cart);
        }

        /// <summary>
        /// カートに商品を追加する
        /// </summary>
        /// <param name="hmac">カートの検証ID</param>
        /// <param name="cartId">カートのID</param>
        /// <param name="offerListingId">追加する商品の出品ID</param>
        /// <param name="quantity">購入数</param>
        /// <param name="handler">完了時のコールバック</param>
        public bool CartAddRequest(string hmac, string cartId, string offerListingId, int quantity, CartAddCompleteHandler handler, object args, object key)
        {
            // hmac and cartId are copied into the request without checks. The single item line is
            // then built the same way as in CartCreateRequest.
            CartAdd query = new CartAdd();
            query.SubscriptionId = AmazonSearchManager.SubscriptionId;
            query.AWSAccessKeyId = AmazonSearchManager.SubscriptionId;
            query.AssociateTag = AmazonSearchManager.AssociateTag;
            query.Request = new CartAddRequest[1];
            query.Request[0] = new CartAddRequest();
            query.Request[0].HMAC = hmac;
            query.Request[0].CartId = cartId;

            query.Request[0].Items = new CartAddRequestItem[1];
            query.Request[0].Items[0] = new CartAddRequestItem();
            query.Request[0].Items[0].Quantity = quantity.ToString();
            if (!string.IsNullOrEmpty(offerListingId))
            {
                query.Request[0].Items[0].OfferListingId = offerListingId;
            }
            if (!string.IsNullOrEmpty(AmazonSearchManager.AssociateTag))
            {
                query.Request[0].Items[0].AssociateTag = AmazonSearchManager.AssociateTag;
            }
            
            return this.EnqueueRequest(
                awsArgs => this.Service.CartAdd((CartAdd)awsArgs),
                query, handler, args, key, false,
                (int)RequestPriority.Cart);
        }

        /// <summary>
        /// カート内の商品の購入数を変更します
        /// </summary>
        /// <param name="hmac">カートの検証ID</param>
        /// <param name="cartId">カートのID</param>
        /// <param name="cartItemId">変更する商品のカート内ID</param>
        /// <param name="quantity">商品の購入数</param>
        /// <param name="handler">完了時のコールバック</param>
        /// <returns>常に true を返します</returns>
        public bool CartModifyQuantityRequest(string hmac, string cartId, string cartItemId, int quantity, CartModifyCompleteHandler handler, object args, object key)
        {
            // Sets the line chosen by cartItemId to the given quantity; unlike add and create, no
            // OfferListingId or item AssociateTag is set.
            CartModify query = new CartModify();
            query.SubscriptionId = AmazonSearchManager.SubscriptionId;
            query.AWSAccessKeyId = AmazonSearchManager.SubscriptionId;
            query.AssociateTag = AmazonSearchManager.AssociateTag;
            query.Request = new CartModifyRequest[1];
            query.Request[0] = new CartModifyRequest();
            query.Request[0].HMAC = hmac;
            query.Request[0].CartId = cartId;

            query.Request[0].Items = new CartModifyRequestItem[1];
            query.Request[0].Items[0] = new CartModifyRequestItem();
            query.Request[0].Items[0].Quantity = quantity.ToString();
            query.Request[0].Items[0].CartItemId = cartItemId;

            return this.EnqueueRequest(
                awsArgs => this.Service.CartModify((CartModify)awsArgs),
                query, handler, args, key, false,
                (int)RequestPriority.Cart);
        }

        /// <summary>
        /// カートの情報を参照する
        /// </summary>
        /// <param name="hmac">カートの検証ID</param>
        /// <param name="cartId">カートのID</param>
        /// <param name="handler">完了時のコールバック</param>
        /// <returns>常に true を返します</returns>
        public bool CartGetRequest(string hmac, string cartId, CartGetCompleteHandler handler, object args, object key)
        {
            // Reads the cart named by cartId and hmac; no item lines are built.
            CartGet query = new CartGet();
            query.SubscriptionId = AmazonSearchManager.SubscriptionId;
            query.AWSAccessKeyId = AmazonSearchManager.SubscriptionId;
            query.AssociateTag = AmazonSearchManager.AssociateTag;
            query.Request = new CartGetRequest[1];
            query.Request[0] = new CartGetRequest();
            query.Request[0].CartId = cartId;
            query.Request[0].HMAC = hmac;

            return this.EnqueueRequest(
                awsArgs => this.Service.CartGet((CartGet)awsArgs),
                query, handler, args, key, false,
                (int)RequestPriority.Cart);
        }

        /// <summary>
        /// カートをクリアする
        /// </summary>
        /// <param name="hmac">カートの検証ID</param>
        /// <param name="cartId">カートのID</param>
        /// <param name="handler">完了時のコールバック</param>
        public bool CartClearRequest(string hmac, string cartId, CartClearCompleteHandler handler, object args, object key)
        {
            // Same shape as CartGetRequest, but the queued call is CartClear.
            CartClear query = new CartClear();
            query.SubscriptionId = AmazonSearchManager.SubscriptionId;
            query.AWSAccessKeyId = AmazonSearchManager.SubscriptionId;
            query.AssociateTag = AmazonSearchManager.AssociateTag;
            query.Request = new CartClearRequest[1];
            query.Request[0] = new CartClearRequest();
            query.Request[0].CartId = cartId;
            query.Request[0].HMAC = hmac;

            return this.EnqueueRequest(
                awsArgs => this.Service.CartClear((CartClear)awsArgs),
                query, handler, args, key, false,
                (int)RequestPriority.Cart);
        }

        /// <summary>
        /// Priority numbers passed to EnqueueRequest. Search and SubItemLookUp share 0 and so rank
        /// alike; how the numbers order requests is decided by the base queue.
        /// </summary>
        private enum RequestPriority
        {
            Search = 0,
            SubItemLookUp = 0,
            BrowseNodeLookUp = 1,
            Cart = 2,
            ItemLookUp = 3
        }
    }
}
