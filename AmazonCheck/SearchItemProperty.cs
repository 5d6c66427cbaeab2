/*
 * Holds one search, a browse node plus request parameters, runs it through the search manager and
 * fills the inherited item list with the results. Update sends an ASIN, ISBN or EAN lookup, or a
 * paged item search for any other search index. The completion callbacks request the next page
 * themselves and carry their state in the args array. On page one the current entries are set
 * aside by ASIN and the list is rebuilt, reusing those objects when the same ASIN comes back.
 * UpdateCheck walks the search until it meets an ASIN already listed, then puts the new items at
 * the front and records them in a NewReleaseFolder.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AmazonCheck.Amazon;

namespace AmazonCheck {
	public class SearchItemProperty : AmazonItemView {
		private BrowseTreeNode _browseTreeNode = BrowseTreeNode.RootNode;
		public BrowseTreeNode BrowseTreeNode{
			get{ return _browseTreeNode; }
			set{
				if( _browseTreeNode != value ) {
					_browseTreeNode = value;
				}
			}
		}
		public QueryType QueryType { get { return BrowseTreeNode.QueryType; } }
		private Dictionary<string, string> _requestData = new Dictionary<string, string>();
		public Dictionary<string, string> RequestData { get { return _requestData; } }
		private DateTime _lastUpdate = DateTime.MinValue;
		public DateTime LastUpdate { get { return _lastUpdate; } set{ _lastUpdate = value; } }
		private RequestItem _requestItem;
		/// <summary>
		/// Keeps a two-way link. The old RequestItem is detached only if it still points back here,
		/// and the field is cleared before its ItemProperty is reset, so a call back into this
		/// setter finds no old link to undo.
		/// </summary>
		public RequestItem RequestItem {
			get { return _requestItem; }
			set {
				if( _requestItem != value ){
					if( _requestItem != null && _requestItem.ItemProperty == this ) {
						RequestItem temp = _requestItem;
						_requestItem = null;
						temp.ItemProperty = null;
					}
					_requestItem = value;
					if( _requestItem != null ) {
						_requestItem.ItemProperty = this;
					}
				}
			}
		}
		/// <summary>
		/// RequestItem is not copied. Items are re-added by Id, so the copy gets new view wrappers
		/// and drops any id that ItemRoot no longer resolves.
		/// </summary>
		public SearchItemProperty Clone() {
			SearchItemProperty searchItemProperty = new SearchItemProperty();
			foreach( AmazonItemBase amazonItem in AmazonItemList ) {
				searchItemProperty.Add( amazonItem.Id );
			}
			foreach( KeyValuePair<string, string> pair in _requestData ) {
				searchItemProperty._requestData.Add( pair.Key, pair.Value );
			}
			searchItemProperty.BrowseTreeNode = BrowseTreeNode;
			searchItemProperty.LastUpdate = LastUpdate;
			return searchItemProperty;
		}
		/// <summary>
		/// Tries each source only while title still equals defaultName. For ASIN, ISBN or EAN
		/// searches it uses the first listed item's title, or the raw value from the request data
		/// when the list is empty (that key must then exist). Next comes the first non-empty text
		/// parameter, returned without a prefix, then the browse node's title unless it is the
		/// root.
		/// </summary>
		public string CreateRequestName( string defaultName ) {
			string title = defaultName;
			if( title == defaultName ) {
				if( BrowseTreeNode.SearchIndex == "ASIN" ) {
					if( AmazonItemList.Count == 0 ) {
						title = string.Format( "ASIN : {0}", _requestData["ASIN"] );
					} else {
						title = string.Format( "ASIN : {0}", AmazonItemList[0].Title );
					}
				} else if( BrowseTreeNode.SearchIndex == "ISBN" ) {
					if( AmazonItemList.Count == 0 ) {
						title = string.Format( "ISBN : {0}", _requestData["ISBN"] );
					} else {
						title = string.Format( "ISBN : {0}", AmazonItemList[0].Title );
					}
				} else if( BrowseTreeNode.SearchIndex == "EAN" ) {
					if( AmazonItemList.Count == 0 ) {
						title = string.Format( "EAN : {0}", _requestData["EAN"] );
					} else {
						title = string.Format( "EAN : {0}", AmazonItemList[0].Title );
					}
				}
			}
			if( title == defaultName ) {
				foreach( QueryParameter queryParameter in QueryType.QueryParameters ) {
					if( queryParameter is QueryTextParameter && RequestData.ContainsKey( queryParameter.TagName ) ) {
						string value = RequestData[queryParameter.TagName];
						if( value != null && value.Length > 0 ) {
							return value;
						}
					}
				}
			}
			if( title == defaultName ) {
				if( BrowseTreeNode != BrowseTreeNode.RootNode ) {
					title = BrowseTreeNode.Title;
				}
			}
			return title;
		}
		public override void Update() {
			if( BrowseTreeNode.SearchIndex == "ASIN" ) {
				if( _requestData.ContainsKey( "ASIN" ) ) {
					AmazonSearchManager.Instance.ItemLookupRequest( _requestData["ASIN"], new string[] { "Small", "ItemAttributes", "OfferSummary", "Offers", "Images" }, ItemLookupComplete, new object[] { }, this );
				}
			} else if( BrowseTreeNode.SearchIndex == "ISBN" ) {
				if( _requestData.ContainsKey( "ISBN" ) ) {
					string isbn = _requestData["ISBN"];
					// Strips every non-digit, so 1-23-456789-0 becomes ten digits. Only a 13-digit
					// result is converted to ISBN-10.
					Regex regex = new Regex( "[^0-9]" );
					isbn = regex.Replace( isbn, "" );
					if( isbn.Length == 13 ) {
						isbn = IDConverter.ISBN13toISBN10( isbn );
					}
					AmazonSearchManager.Instance.ItemLookupRequest( isbn, new string[] { "Small", "ItemAttributes", "OfferSummary", "Offers", "Images" }, ItemLookupComplete, new object[] { }, this );
				}
			} else if( BrowseTreeNode.SearchIndex == "EAN" ) {
				if( _requestData.ContainsKey( "EAN" ) ) {
					string ean = _requestData["EAN"];
					Regex regex = new Regex( "[^0-9]" );
					ean = regex.Replace( ean, "" );
					AmazonSearchManager.Instance.ItemLookupRequest( ean, ItemLookupRequestIdType.EAN, new string[] { "Small", "ItemAttributes", "OfferSummary", "Offers", "Images" }, ItemLookupComplete, new object[] { }, this );
				}
			} else {
				ItemSearchRequest itemSearch = NormalizeItemSearchRequest;
				itemSearch.ItemPage = "1";
				itemSearch.ResponseGroup = new string[] { "Small", "ItemAttributes", "OfferSummary", "Offers", "Images" };
				// The null in the args array is the backup dictionary, which the page-1 callback
				// replaces with a snapshot of the current list.
				AmazonSearchManager.Instance.ItemSearchRequest( itemSearch, ItemSearchComplete, new object[] { null }, this );
			}
		}
		public override void CancelUpdate() {
			AmazonSearchManager.Instance.CancelRequest( this );
		}
		/// <summary>
		/// Checks only plain item searches; ASIN, ISBN and EAN requests do nothing here.
		/// </summary>
		public void UpdateCheck( NewReleaseFolder newReleaseFolder ) {
			switch( BrowseTreeNode.SearchIndex ) {
			case "ASIN":
				break;
			case "ISBN":
				break;
			case "EAN":
				break;
			default:
				ItemSearchRequest itemSearch = NormalizeItemSearchRequest;
				itemSearch.ItemPage = "1";
				itemSearch.ResponseGroup = new string[] { "Small", "ItemAttributes", "OfferSummary", "Offers", "Images" };
				AmazonSearchManager.Instance.ItemSearchRequest( itemSearch, ItemSearchCompleteUpdateCheck, new object[] { null, newReleaseFolder }, this );
				break;
			}
		}
		/// <summary>
		/// Needs a previous update and a newest-first sort, because the check stops at the first
		/// result already in the list and treats everything before it as new.
		/// </summary>
		public bool CanUpdateCheck {
			get {
				if( LastUpdate == DateTime.MinValue ) {
					return false;
				}
				switch( NormalizeItemSearchRequest.Sort ) {
				case "-release-date":
				case "-orig-rel-date":
				case "daterank":
					return true;
				default:
					return false;
				}
			}
		}
		/// <summary>
		/// Each read has QueryType normalize the current request data, then sets BrowseNode and
		/// SearchIndex from the current node, so later changes to either are picked up.
		/// </summary>
		public ItemSearchRequest NormalizeItemSearchRequest {
			get {
				ItemSearchRequest itemSearch = QueryType.NormalizeRequest( _requestData );
				itemSearch.BrowseNode = BrowseTreeNode.BrowseNodeID;
				itemSearch.SearchIndex = BrowseTreeNode.SearchIndex;
				return itemSearch;
			}
		}
		/// <summary>
		/// args[0] carries the backup dictionary between pages and is null on page 1. no1Clear
		/// stays true until the first batch is added. A page-1 failure before that empties the list
		/// rather than leaving the old results, while a later failure keeps what was already
		/// fetched.
		/// </summary>
		private string ItemSearchComplete(AmazonCheck.Amazon.ItemSearchResponse response, AmazonCheck.Amazon.ItemSearch itemSearch, object args ) {
			string name = RequestItem != null ? RequestItem.Title : "編集中のリクエスト";
			Dictionary<string, AmazonItemBase> backupItems = ((object[])args)[0] as Dictionary<string, AmazonItemBase>;
			int page = int.Parse( itemSearch.Request[0].ItemPage );
			bool no1Clear = true;
			string message;
			try {
				if( (response == null) || (response.Items == null) ) {
					throw new AmazonCheckException( "結果取得できませんでした｡" );
				}
				foreach( AmazonCheck.Amazon.Items items in response.Items ) {
					if( items.Request.Errors != null ) {
						// A no-match reply still counts as an update before it is thrown like any
						// other service error.
						if( items.Request.Errors[0].Code == "AWS.ECommerceService.NoExactMatches" ) {
							LastUpdate = DateTime.Now;
						}
						throw new AWSException( items.Request.Errors[0] );
					}
					if( items.Item == null ) {
						throw new AmazonCheckException( "結果取得できませんでした｡" );
					}
					if( page == 1 ) {
						// Takes a snapshot by ASIN before clearing, so private Add can put the
						// same objects back when an ASIN reappears.
						backupItems = new Dictionary<string, AmazonItemBase>();
						foreach( AmazonItemBase amazonItem in AmazonItemList ) {
							backupItems.Add( amazonItem.Asin, amazonItem );
						}
						AmazonItemList.Clear();
						LastUpdate = DateTime.Now;
					}
					no1Clear = false;
					this.Add( items, backupItems );
					// With pages left, the search stops with a message once MaxSearchCount items
					// are listed. Otherwise ItemPage "1" becomes "2", the same backup is passed
					// along and a progress message is returned.
					if( page < int.Parse( items.TotalPages ) ) {
						if( AmazonSearchManager.Instance.MaxSearchCount <= AmazonItemList.Count ) {
							throw new AmazonCheckException( string.Format( "{0}個のアイテムが見つかりましたが、表示制限によりリストアップを終了します｡これ以上表示するにはオプションを変更してください｡", items.TotalResults ) );
						}
						itemSearch.Request[0].ItemPage = string.Format( "{0}", ++page );
						AmazonSearchManager.Instance.ItemSearchRequest( itemSearch.Request[0], ItemSearchComplete, new object[] { backupItems }, this );
						return string.Format( "｢{0}｣についての検索しています｡{1}件中{2}件目まで取得しました。", name, items.TotalResults, AmazonItemList.Count );
					}
				}
				message = string.Format( "｢{0}｣についての検索を完了｡{1}個の商品が見つかりました｡", name, AmazonItemList.Count );
			} catch( Exception e ) {
				if( page == 1 ) {
					if( no1Clear ) {
						AmazonItemList.Clear();
					}
				}
				throw e;
			}
			return message;
		}
		/// <summary>
		/// Replaces the list with the single result group. noClear works like no1Clear above and
		/// clears the list when the reply fails before the rebuild starts.
		/// </summary>
		private string ItemLookupComplete(AmazonCheck.Amazon.ItemLookupResponse response, AmazonCheck.Amazon.ItemLookup itemLookup, object args ) {
			string name = RequestItem != null ? RequestItem.Title : "編集中のリクエスト";
			bool noClear = true;
			try {
				if( (response == null) || (response.Items == null) ) {
					throw new AmazonCheckException( "結果取得できませんでした｡" );
				}
				if( response.Items.Length == 0 ) {
					throw new AmazonCheckException( "結果取得できませんでした｡" );
				}
				AmazonCheck.Amazon.Items items = response.Items[0];
				if( items.Request.Errors != null ) {
					throw new AWSException( items.Request.Errors[0] );
				}
				if( items.Item == null ) {
					throw new AmazonCheckException( "結果取得できませんでした｡" );
				}
				if( items.Item.Length == 0 ) {
					throw new AmazonCheckException( "結果取得できませんでした｡" );
				}
				Dictionary<string, AmazonItemBase> backupItems = new Dictionary<string, AmazonItemBase>();
				foreach( AmazonItemBase amazonItem in AmazonItemList ) {
						backupItems.Add( amazonItem.Asin, amazonItem );
				}
				AmazonItemList.Clear();
				LastUpdate = DateTime.Now;
				noClear = false;
				Add( items, backupItems );
			} catch( Exception e ) {
				 if(noClear) {
					AmazonItemList.Clear();
				 }
				throw e;
			}
			return string.Format( "｢{0}｣についての検索を完了｡{1}個の商品が見つかりました｡", name, AmazonItemList.Count );
		}
		/// <summary>
		/// args holds the arrival list, null on the first page, and the NewReleaseFolder. The list
		/// travels between pages so arrivals from every page add up.
		/// </summary>
		private string ItemSearchCompleteUpdateCheck(AmazonCheck.Amazon.ItemSearchResponse response, AmazonCheck.Amazon.ItemSearch itemSearch, object args ) {
			string name = RequestItem != null ? RequestItem.Title : "編集中のリクエスト";
			List<AmazonItemBase> newArrivals = ((object[])args)[0] as List<AmazonItemBase>;
			NewReleaseFolder newReleaseFolder = ((object[])args)[1] as NewReleaseFolder;
			if( newArrivals == null ) {
				newArrivals = new List<AmazonItemBase>();
			}
			int page = int.Parse( itemSearch.Request[0].ItemPage );
			int maxSearchCount = AmazonSearchManager.Instance.MaxSearchCount;
			try {
				if( (response == null) || (response.Items == null) ) {
					throw new AmazonCheckException( "結果取得できませんでした｡" );
				}
				foreach( AmazonCheck.Amazon.Items items in response.Items ) {
					if( items.Request.Errors != null ) {
						if( items.Request.Errors[0].Code == "AWS.ECommerceService.NoExactMatches" ) {
							LastUpdate = DateTime.Now;
						}
						throw new AWSException( items.Request.Errors[0] );
					}
					if( items.Item == null ) {
						throw new AmazonCheckException( "結果取得できませんでした｡" );
					}
					bool breakFlag = false;
					foreach( AmazonCheck.Amazon.Item item in items.Item ) {
						if( item.ItemAttributes.IsAdultProductSpecified && item.ItemAttributes.IsAdultProduct && AmazonSearchManager.Instance.AdultFilter ) {
							continue;
						}
						// Each result is registered with ItemRoot first. Scanning stops once the
						// collected arrivals exceed maxSearchCount, or at the first ASIN already
						// in the list, after which no further page is requested.
						AmazonItemBase amazonItem = ItemRoot.AddAmazonItem( item );
						if( newArrivals.Count > maxSearchCount ) {
							breakFlag = true;
							break;
						}
						bool isHit = false;
						foreach( AmazonItemBase amazonItemLast in AmazonItemList ) {
							if( amazonItemLast.Asin == item.ASIN ) {
								isHit = true;
								break;
							}
						}
						if( isHit ) {
							breakFlag = true;
							break;
						} else {
							if( !newArrivals.Contains( amazonItem ) ) {
								newArrivals.Add( amazonItem );
							}
						}
					}
					if( !breakFlag && page < int.Parse( items.TotalPages ) ) {
						itemSearch.Request[0].ItemPage = string.Format( "{0}", ++page );
						AmazonSearchManager.Instance.ItemSearchRequest( itemSearch.Request[0], ItemSearchCompleteUpdateCheck, new object[] { newArrivals, newReleaseFolder }, this );
						return string.Format( "｢{0}｣についての新作チェックをしています｡{1}件中{2}件目まで取得しました。", name, items.TotalResults, newArrivals.Count );
					}
				}
				// Inserting at 0 from the last arrival backwards keeps the search order. Arrivals
				// [X, Y] put Y first and then X in front of it, so the list starts X, Y. Each
				// arrival is also recorded in the folder under this request's name.
				for( int i = newArrivals.Count;i!=0;--i ) {
					Insert( 0, newArrivals[i-1].Id );
					newReleaseFolder.AddNewReleaseItem( name, newArrivals[i-1].Id );
				}
				// Drops entries from the end until the list fits maxSearchCount.
				while( AmazonItemList.Count > maxSearchCount ) {
					RemoveAt( AmazonItemList.Count - 1 );
				}
				LastUpdate = DateTime.Now;
				if( newArrivals.Count == 0 ) {
					return string.Format( "｢{0}｣についての新作チェックを完了｡新作は見つかりませんでした｡", name );
				} else {
					return string.Format( "｢{0}｣についての新作チェックを完了｡{1}個の新作が見つかりました｡", name, newArrivals.Count );
				}
			} catch( Exception e ) {
				throw e;
			}
		}
		/// <summary>
		/// The MaxSearchCount check runs before the adult filter and ends the whole search with an
		/// exception. ASINs already listed are skipped and backed-up objects are reused as they
		/// are. Anything else is registered with ItemRoot and added by Id. The return value is the
		/// number received, not the number added.
		/// </summary>
		private int Add(AmazonCheck.Amazon.Items items, Dictionary<string, AmazonItemBase> backupItem) {
			foreach( AmazonCheck.Amazon.Item item in items.Item ) {
				if( AmazonSearchManager.Instance.MaxSearchCount <= Count ) {
					throw new AmazonCheckException( string.Format( "{0}個のアイテムが見つかりましたが、表示制限によりリストアップを終了します｡これ以上表示するにはオプションを変更してください｡", items.TotalResults ) );
				}
				if( item.ItemAttributes.IsAdultProductSpecified && item.ItemAttributes.IsAdultProduct && AmazonSearchManager.Instance.AdultFilter ) {
					continue;
				}
				bool isAlreadySeted = false;
				foreach( AmazonItemBase amazonItem in AmazonItemList ) {
					if( amazonItem.Asin == item.ASIN ) {
						isAlreadySeted = true;
						break;
					}
				}
				if( isAlreadySeted == false ) {
					if( backupItem.ContainsKey( item.ASIN ) ) {
						AmazonItemList.Add( backupItem[item.ASIN] );
					} else {
						AmazonItemBase amazonItem = ItemRoot.AddAmazonItem( item );
						Add( amazonItem.Id );
					}
				}
			}
			return items.Item.Length;
		}
	}
}
