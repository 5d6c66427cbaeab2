/*
 * Keeps a bindable list of Amazon items and refreshes their details one lookup at a time.
 * IAmazonItemView is the contract, and AmazonItemView stores AmazonItemBase entries in a
 * BindingList. It adds entries by ASIN through ItemRoot and wraps each one in an AmazonViewItem.
 * Update builds a work list without duplicates and requests its first entry. ItemLookupComplete
 * stores that result and requests the next entry, so the chain moves on only after a response is
 * handled and stops at the first failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace AmazonCheck {
public interface IAmazonItemView {
		BindingList<AmazonItemBase> AmazonItemList { get; }
		int Count { get; }
		void Update();
		void CancelUpdate();
		void Add(AmazonId id);
		void Insert(int index, AmazonId id);
		void Remove(AmazonId id);
		void RemoveAt(int index);
		void Move(int srcIndex, int dstIndex);
		void Clear();
	}
public class AmazonItemView : IAmazonItemView {
		private BindingList<AmazonItemBase> _amazonItemList = new BindingList<AmazonItemBase>();
		public BindingList<AmazonItemBase> AmazonItemList { get { return _amazonItemList; } }
		public int Count { get { return AmazonItemList.Count; } }
		public virtual void Update() {
			// Duplicates are dropped so each item is looked up once. For a list [A, B, A] the work
			// list is [A, B]. A is requested with [B] passed along, and its callback then requests
			// B with an empty list.
			List<AmazonItemBase> updateItems = new List<AmazonItemBase>();
			foreach( AmazonItemBase amazonItem in AmazonItemList ){
				if( !updateItems.Contains( amazonItem ) ){
					updateItems.Add( amazonItem );
				}
			}
			if( updateItems.Count > 0 ){
				AmazonItemBase amazonItem = updateItems[0];
				updateItems.RemoveAt( 0 );
				AmazonSearchManager.Instance.ItemLookupRequest( amazonItem.Asin, new string[] { "Large", "OfferFull" }, ItemLookupComplete, new object[] { updateItems }, this );
			}
		}
		public virtual void CancelUpdate() {
			AmazonSearchManager.Instance.CancelRequest( this );
		}
		public virtual void Add(AmazonId id) {
			Insert( Count, id );
		}
		/// <summary>
		/// An id whose ASIN ItemRoot doesn't resolve to an item is skipped without error, so Count
		/// doesn't grow.
		/// </summary>
		public virtual void Insert(int index, AmazonId id) {
			AmazonItem item = ItemRoot.GetAmazonItem( id[AmazonIdType.Asin] );
			if( item != null ){
				AmazonItemList.Insert( index, new AmazonViewItem( item ) );
			}
		}
		public virtual void RemoveAt(int index) {
			if( AmazonItemList != null ){
				AmazonItemList.RemoveAt( index );
			}
		}
		/// <summary>
		/// Removes only the first entry with a matching ASIN. index tracks the position RemoveAt
		/// needs, and the break stops the enumeration right after the list changes.
		/// </summary>
		public virtual void Remove(AmazonId id) {
			string asin = id[AmazonIdType.Asin];
			int index = 0;
			foreach( AmazonItemBase amazonItem in AmazonItemList ){
				if( amazonItem.Asin == asin ){
					AmazonItemList.RemoveAt( index );
					break;
				}
				index++;
			}
		}
		/// <summary>
		/// Indexes at or past Count are ignored. The item is removed before it is reinserted, so
		/// for [A, B, C] Move(0, 2) gives [B, C] and then [B, C, A].
		/// </summary>
		public virtual void Move(int srcIndex, int dstIndex) {
			if( srcIndex == dstIndex ){
				return;
			}
			if( AmazonItemList != null ){
				if(	srcIndex >= AmazonItemList.Count ){
					return;
				}
				if( dstIndex >= AmazonItemList.Count ){
					return;
				}
				AmazonItemBase v = AmazonItemList[srcIndex];
				AmazonItemList.RemoveAt( srcIndex );
				AmazonItemList.Insert( dstIndex, v );
			}
		}
		public virtual void Clear() {
			if( AmazonItemList != null ){
				AmazonItemList.Clear();
			}
		}
		/// <summary>
		/// Uses only the first Items group and its first Item, and throws on any missing part,
		/// which also ends the chain. The message names the item's title, or its ASIN when
		/// AddAmazonItem returns null.
		/// </summary>
		private string ItemLookupComplete( AmazonCheck.Amazon.ItemLookupResponse response, AmazonCheck.Amazon.ItemLookup itemLookup, object inArgs ) {
			if( response == null ) {
				throw new AmazonCheckException( "結果取得できませんでした｡" );
			}
			if( response.Items == null ) {
				throw new AmazonCheckException( "結果取得できませんでした｡" );
			}
			if( response.Items.Length == 0 ) {
				throw new AmazonCheckException( "結果取得できませんでした｡" );
			}
			AmazonCheck.Amazon.Items items = response.Items[0];
			if( items.Request.Errors != null ) {
				throw new AmazonCheckException( items.Request.Errors[0].Message + ":" + items.Request.Errors[0].Code );
			}
			if( items.Item == null ) {
				throw new AmazonCheckException( "結果取得できませんでした｡" );
			}
			if( items.Item.Length == 0 ) {
				throw new AmazonCheckException( "結果取得できませんでした｡" );
			}
			AmazonCheck.Amazon.Item item = items.Item[0];
			AmazonItemBase amazonItem = ItemRoot.AddAmazonItem( item );
			string message;
			if( amazonItem != null ) {
				amazonItem.Item = item;
				message = string.Format( "｢{0}｣についての値段情報を更新しました｡", amazonItem.Title );
			} else {
				message = string.Format( "Asin:{0}についての値段情報を更新しました｡", item.ASIN );
			}
			List<AmazonItemBase> updateItems = (List<AmazonItemBase>)((object[])inArgs)[0];
			if( updateItems.Count > 0 ) {
				AmazonItemBase updateItem = updateItems[0];
				updateItems.RemoveAt( 0 );
				AmazonSearchManager.Instance.ItemLookupRequest( updateItem.Asin, new string[] { "Large", "OfferFull" }, ItemLookupComplete, new object[] { updateItems }, this );
			}
			return message;
		}
	}
}
