using System.Collections.Generic;

using AmazonCheck.Amazon;

namespace AmazonCheck
{
	public class CheckItemFolder : GoodsFolderBase
	{
		public CheckItemFolder()
		{
			this.Title = "アイテム監視";
			_amazonItemView.PropertyChanging += new PropertyChangingEventHandler(_amazonItemView_PropertyChanging);
		}

		public event PropertyChangingEventHandler PropertyChanging;

		private CheckAmazonItemView _amazonItemView = new CheckAmazonItemView();

		public override string ImageKey
		{
			get { return "CheckItemFolder "; }
		}

		public override void SubUpdate()
		{
		}

        public override void Update()
        {
		}

		public override void CancelUpdate()
		{
			_amazonItemView.CancelUpdate();
		}

		public override bool AutoUpdateCheck(NewReleaseFolder newReleaseFolder, System.TimeSpan span, bool defCheck)
		{
			bool queued = false;

			List<AmazonCheckItem> queuedItemList = new List<AmazonCheckItem>();
			AmazonCheckItem checkItem;

			foreach (AmazonItemBase item in this.View.AmazonItemList)
			{
				checkItem = item as AmazonCheckItem;
				if(checkItem != null)
				{
					if(span == System.TimeSpan.Zero || System.DateTime.Now - checkItem.LastUpdate > span)
					{
						queuedItemList.Add(checkItem);
						queued = true;
						if(span != System.TimeSpan.Zero) break;
					}
				}
			}

			if(queuedItemList.Count > 0)
			{
				AmazonCheck.Amazon.ItemLookupRequest itemLookup = new AmazonCheck.Amazon.ItemLookupRequest();
				itemLookup.ItemId = new string[]{queuedItemList[0].Asin};
				itemLookup.ResponseGroup = new string[]{"Large", "OfferFull"}; 
				itemLookup.IdType = AmazonCheck.Amazon.ItemLookupRequestIdType.ASIN;
				itemLookup.ConditionSpecified = true;
				itemLookup.Condition = Condition.All;
				AmazonSearchManager.Instance.ItemLookupRequest(itemLookup, new AmazonSearchManager.ItemLookupCompleteHandler(ItemLookupComplete), new object[]{queuedItemList}, this);
			}

			return queued;
		}

		public override bool IsUpdate
		{
			get
			{
				return AmazonSearchManager.Instance.ContainsRequest(this);
			}
		}

		public override bool CanDelete
		{
			get
			{
				return false;
			}
		}

		public override bool CanMove
		{
			get
			{
				return false;
			}
		}

		public override IAmazonItemView View
		{
			get { return _amazonItemView; }
		}

		private string ItemLookupComplete(AmazonCheck.Amazon.ItemLookupResponse response, AmazonCheck.Amazon.ItemLookup itemLookup, object inArgs)
		{
			if(response == null) throw new AmazonCheckException("結果取得できませんでした｡");

			if(response.Items == null) throw new AmazonCheckException("結果取得できませんでした｡");
			if(response.Items.Length == 0) throw new AmazonCheckException("結果取得できませんでした｡");
			AmazonCheck.Amazon.Items tmpItems = response.Items[0];
			if(tmpItems.Request.Errors != null) throw new AmazonCheckException(tmpItems.Request.Errors[0].Message + ":" + tmpItems.Request.Errors[0].Code);
			if(tmpItems.Item == null) throw new AmazonCheckException("結果取得できませんでした｡");
			if(tmpItems.Item.Length == 0) throw new AmazonCheckException("結果取得できませんでした｡");
			AmazonCheck.Amazon.Item tmpItem = tmpItems.Item[0];

			string notificationString = null;

			List<AmazonCheckItem> tmpList = (List<AmazonCheckItem>)((object[])inArgs)[0];
			if (tmpList.Count > 0)
			{
				AmazonCheckItem item = tmpList[0];
				tmpList.RemoveAt(0);
				if (item != null)
				{
					item.Item = tmpItem;
					notificationString = string.Format("｢{0}｣についての値段情報を更新しました｡", item.Title);
				}
				if (tmpList.Count > 0)
				{
					AmazonCheck.Amazon.ItemLookupRequest nextLookup = new AmazonCheck.Amazon.ItemLookupRequest();
					nextLookup.ItemId = new string[]{tmpList[0].Asin};
					nextLookup.ResponseGroup = new string[]{"Large", "OfferFull"}; 
					nextLookup.IdType = AmazonCheck.Amazon.ItemLookupRequestIdType.ASIN;
					nextLookup.ConditionSpecified = true;
					nextLookup.Condition = Condition.All;
					AmazonSearchManager.Instance.ItemLookupRequest(nextLookup, new AmazonSearchManager.ItemLookupCompleteHandler(ItemLookupComplete), new object[]{tmpList}, this);
				}
			}
			return notificationString;
		}

		private void _amazonItemView_PropertyChanging(object sender, PropertyChangingEventArgs e)
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(sender, e);
			}
		}
	}
}
