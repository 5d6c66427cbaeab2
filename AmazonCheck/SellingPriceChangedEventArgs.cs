using System;

namespace AmazonCheck
{
	public delegate void SellingPriceChangedEventHandler(object sender, SellingPriceChangedEventArgs e);

	public class SellingPriceChangedEventArgs : EventArgs
	{
		public SellingPriceChangedEventArgs(AmazonId id, int? price, int? prePrice)
		{
			this.Item = ItemRoot.GetAmazonItem(id[AmazonIdType.Asin]);
			this.Price = price;
			this.PrePrice = prePrice;
		}

		private AmazonItemBase _item;
		public AmazonItemBase Item
		{
			get
			{
				return _item;
			}
			private set
			{
				_item = value;
			}
		}

		private int? _price;
		public int? Price
		{
			get
			{
				return _price;
			}
			private set
			{
				_price = value;
			}
		}

		private int? _prePrice;
		public int? PrePrice
		{
			get
			{
				return _prePrice;
			}
			private set
			{
				_prePrice = value;
			}
		}
	}
}
