/*
 * A base for folders that show a list of Amazon items, adding list persistence on top of ItemBase.
 * When saving, it writes the view's items inside an ItemList element after the base data. When
 * loading, it reads an ItemList back into the view, resolving each Asin to the shared item held by
 * ItemRoot and registering a new one when none exists.
 */
using System.Xml;

namespace AmazonCheck
{
    public abstract class GoodsFolderBase : ItemBase
    {
        protected GoodsFolderBase()
        {
        }

        /// <summary>
        /// Returns 0 when there is no view or no list, so callers need no null checks.
        /// </summary>
        public int ItemCount
        {
            get
            {
                if (View == null || View.AmazonItemList == null)
                {
                    return 0;
                }
                return View.AmazonItemList.Count;
            }
        }

        public override void SaveXmlInstance(XmlWriter writer)
        {
            base.SaveXmlInstance(writer);
            // An empty or missing list writes no ItemList element at all, and loading then simply
            // leaves the view's list unchanged.
            if (View != null && View.AmazonItemList != null && View.AmazonItemList.Count > 0)
            {
                writer.WriteStartElement("ItemList");
                // The finally block closes the ItemList element even if an item's save throws,
                // keeping the start and end tags balanced.
                try
                {
                    foreach (AmazonItemBase item in View.AmazonItemList)
                    {
                        item.SaveXmlInstance(writer);
                    }
                }
                finally
                {
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Elements other than ItemList go to ItemBase, which handles Title and Child.
        /// </summary>
        public override void LoadXmlInstance(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "ItemList":
                    // ReadSubtree limits reading to the ItemList contents. Disposing it moves the
                    // outer reader past the end tag, so the caller's loop carries on with the next
                    // sibling.
                    using (XmlReader items = reader.ReadSubtree())
                    {
                        // Every node is offered to ReadAmazonItem, which returns null for anything
                        // that is not a usable element. Items read while the view or list is null
                        // are dropped.
                        while (items.Read())
                        {
                            AmazonItemBase item = ReadAmazonItem(items);
                            if (item != null && View != null && View.AmazonItemList != null)
                            {
                                View.AmazonItemList.Add(item);
                            }
                        }
                    }
                    break;
                default:
                    base.LoadXmlInstance(reader);
                    break;
            }
        }

        /// <summary>
        /// Two layouts are accepted: a bare Asin element with text, or an Item element containing
        /// Asin and an optional Ignore. Anything else, including empty elements and non-element
        /// nodes, gives null.
        /// </summary>
        private AmazonItemBase ReadAmazonItem(XmlReader reader)
        {
            if (reader.NodeType != XmlNodeType.Element) return null;
            if (reader.IsEmptyElement) return null;

            switch (reader.Name)
            {
                case "Asin":
                    {
                        string asin = reader.ReadString();
                        // Items are shared by Asin through ItemRoot, so the same product in
                        // several folders is one AmazonItem wrapped by separate view items.
                        AmazonItem item = ItemRoot.GetAmazonItem(asin);
                        if (item == null)
                        {
                            item = ItemRoot.AddAmazonItem(new AmazonItem(asin));
                        }
                        return new AmazonViewItem(item);
                    }
                case "Item":
                    {
                        string asin = null;
                        bool ignore = false;
                        using (XmlReader itemReader = reader.ReadSubtree())
                        {
                            while (itemReader.Read())
                            {
                                // Only non-empty elements are read. Unknown child elements are
                                // skipped, so extra fields do not break loading.
                                if (itemReader.NodeType != XmlNodeType.Element || itemReader.IsEmptyElement) continue;
                                switch (itemReader.Name)
                                {
                                    case "Asin":
                                        asin = itemReader.ReadString();
                                        break;
                                    case "Ignore":
                                        // Ignore must be "True" or "False" in any letter case,
                                        // otherwise bool.Parse throws. A missing Ignore leaves it
                                        // false.
                                        ignore = bool.Parse(itemReader.ReadString());
                                        break;
                                }
                            }
                        }
                        // An Item without an Asin value is skipped by returning null.
                        if (!string.IsNullOrEmpty(asin))
                        {
                            AmazonItem item = ItemRoot.GetAmazonItem(asin);
                            if (item == null)
                            {
                                item = ItemRoot.AddAmazonItem(new AmazonItem(asin));
                            }
                            AmazonViewItem viewItem = new AmazonViewItem(item);
                            viewItem.Ignore = ignore;
                            return viewItem;
                        }
                        return null;
                    }
            }
            return null;
        }
    }
}
