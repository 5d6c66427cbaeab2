using System;

namespace AmazonCheck
{
	public delegate void StockChangedEventHandler(object sender, StockChangedEventArgs e);

	public class StockChangedEventArgs : EventArgs
	{
		public StockChangedEventArgs(AmazonId id, string stock, string preStock)
		{
			this.Item = ItemRoot.GetAmazonItem(id[AmazonIdType.Asin]);
			this.Stock = stock;
			this.PreStock = preStock;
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

		private string _stock;
		public string Stock
		{
			get
			{
				return _stock;
			}
			private set
			{
				_stock = value;
			}
		}

		private string _preStock;
		public string PreStock
		{
			get
			{
				return _preStock;
			}
			set
			{
				_preStock = value;
			}
		}
	}

}
