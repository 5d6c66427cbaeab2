using System.Xml;

namespace AmazonCheck
{
	public class CheckAmazonItemView : AmazonItemView
	{
		public CheckAmazonItemView()
		{
			_amazonItemList.InsertListItem += new MyBindingListEvent<AmazonItemBase>(_amazonItemList_InsertListItem);
			_amazonItemList.RemoveListItem += new MyBindingListEvent<AmazonItemBase>(_amazonItemList_RemoveListItem);
		}

		public event PropertyChangingEventHandler PropertyChanging;

		private void _amazonItemList_RemoveListItem(object sender, AmazonItemView.MyBindingListEventArgs<AmazonItemBase> e)
		{
			AmazonCheckItem item = e.Item as AmazonCheckItem;
			if (item != null)
			{
				item.PropertyChanging -= new PropertyChangingEventHandler(checkItem_PropertyChanging);
			}
		}

		private void _amazonItemList_InsertListItem(object sender, AmazonItemView.MyBindingListEventArgs<AmazonItemBase> e)
		{
			AmazonCheckItem item = e.Item as AmazonCheckItem;
			if (item != null)
			{
				item.PropertyChanging += new PropertyChangingEventHandler(checkItem_PropertyChanging);
			}
		}

		public override void Insert(int index, AmazonId id)
		{
			AmazonItem item = ItemRoot.GetAmazonItem(id[AmazonIdType.Asin]);
			if (item != null)
			{
				AmazonCheckItem checkItem = new AmazonCheckItem(item);
				_amazonItemList.Insert(index, checkItem);
			}
		}

		public override void LoadXmlInstance(System.Xml.XmlReader reader)
		{
			using (XmlReader Subtree = reader.ReadSubtree())
			{
				while (Subtree.Read())
				{
					if (Subtree.NodeType == XmlNodeType.Element)
					{
						if (Subtree.IsEmptyElement) continue;
						switch (Subtree.Name)
						{
							case "CheckItem":
								string asin = null;
								int? sellingPrice = null;
								string stock = null;
								int? lowestNewPrice = null;
								int? lowestUsedPrice = null;
								int? lowestRefurbishedPrice = null;
								int? lowestCollectiblePrice = null;
								System.DateTime lastUpdate = System.DateTime.MinValue;
								using (XmlReader itemReader = Subtree.ReadSubtree())
								{
									while (itemReader.Read())
									{
										if (itemReader.NodeType == XmlNodeType.Element)
										{
											if (itemReader.IsEmptyElement) continue;
											switch (itemReader.Name)
											{
												case "Asin":
													asin = itemReader.ReadString();
													break;
												case "SellingPrice":
													sellingPrice = int.Parse(itemReader.ReadString());
													break;
												case "Stock":
													stock = itemReader.ReadString();
													break;
												case "LowestNewPrice":
													lowestNewPrice = int.Parse(itemReader.ReadString());
													break;
												case "LowestUsedPrice":
													lowestUsedPrice = int.Parse(itemReader.ReadString());
													break;
												case "LowestRefurbishedPrice":
													lowestRefurbishedPrice = int.Parse(itemReader.ReadString());
													break;
												case "LowestCollectiblePrice":
													lowestCollectiblePrice = int.Parse(itemReader.ReadString());
													break;
												case "LastUpdate":
													lastUpdate = System.DateTime.Parse(itemReader.ReadString());
													break;
												default:
													break;
											}
										}
									}
								}
								if (!string.IsNullOrEmpty(asin))
								{
									AmazonItem item = ItemRoot.GetAmazonItem(asin);
									if (item == null)
									{
										item = ItemRoot.AddAmazonItem(new AmazonItem(asin));
									}

									AmazonCheckItem checkItem = new AmazonCheckItem(item);

									checkItem.SellingPrice = sellingPrice;
									checkItem.Stock = stock;
									checkItem.LowestNewPrice = lowestNewPrice;
									checkItem.LowestUsedPrice = lowestUsedPrice;
									checkItem.LowestRefurbishedPrice = lowestRefurbishedPrice;
									checkItem.LowestCollectiblePrice = lowestCollectiblePrice;

									checkItem.LastUpdate = lastUpdate;
									_amazonItemList.Add(checkItem);
								}

								break;
							default:
								break;
						}
					}
				}
			}
		}

		private void checkItem_PropertyChanging(object sender, PropertyChangingEventArgs e)
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(sender, e);
			}
		}
	}
}
