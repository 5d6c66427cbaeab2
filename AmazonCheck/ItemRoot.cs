/*
 * Defines the fixed roots of the item tree and a process-wide cache of product items. ItemRoot
 * builds its three children in a set order: main cart, new-release folder, then request root. It
 * persists them after an ItemList of every cached item still alive. Loading walks the whole
 * document once, rebuilding cached items from ItemList and handing each child's subtree to that
 * child's own PreLoadXmlInstance. The cache maps each ASIN to a weak reference, so items stay
 * shared while something holds them, and entries for collected items are dropped on lookup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace AmazonCheck
{
    /// <summary>
    /// Base for tree roots, which keep the group behaviour but cannot be deleted or moved and show
    /// the Root image.
    /// </summary>
    public abstract class ItemRootBase : ItemGroup
    {
        public ItemRootBase()
        {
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
        public override string ImageKey
        {
            get
            {
                return "Root";
            }
        }
    }

    /// <summary>
    /// Top-level folder for requests; it keeps the root's no-delete and no-move rules but accepts
    /// child items.
    /// </summary>
    public class RequestRoot : ItemRootBase
    {
        public RequestRoot()
        {
            this.Title = "リクエスト";
        }

        public override bool CanInsertChild
        {
            get
            {
                return true;
            }
        }
    }

    public class ItemRoot : ItemRootBase
    {
        public RequestRoot RequestRoot
        {
            get
            {
                return _requestRoot;
            }
        }
        public Cart Cart
        {
            get
            {
                return _localCart;
            }
        }
        public NewReleaseFolder NewReleaseFolder
        {
            get
            {
                return _newReleaseFolder;
            }
        }
        /// <summary>
        /// Field initializers run before the constructor body, so these three children already
        /// exist when the constructor adds them to the tree.
        /// </summary>
        RequestRoot _requestRoot = new RequestRoot();
        Cart _localCart = new Cart(true);
        NewReleaseFolder _newReleaseFolder = new NewReleaseFolder();

        public ItemRoot()
        {
            this.Title = "アイテム";
            // Insertion order fixes the tree order: main cart first, new-release folder second,
            // request root last.
            this.TreeNode.Nodes.Add((ItemBase)_localCart);
            this._newReleaseFolder.Title = "新作";
            this.TreeNode.Nodes.Add((ItemBase)_newReleaseFolder);
            // Set after the Cart constructor has set its own default title, so this name replaces
            // it.
            this._localCart.Title = "メインカート";
            this.TreeNode.Nodes.Add((ItemBase)_requestRoot);
        }

        #region 重要データ系
        /// <summary>
        /// The three fixed children are the only direct children; nothing else may be inserted
        /// here.
        /// </summary>
        public override bool CanInsertChild
        {
            get { return false; }
        }
        public override void SaveXmlInstance(XmlWriter writer)
        {
            writer.WriteStartElement("ItemList");
            // Entries whose target was collected are skipped, so only items still referenced
            // somewhere are written.
            foreach (KeyValuePair<string, WeakReference> kv in ShareAmazonItemList)
            {
                AmazonItem item = (AmazonItem)kv.Value.Target;
                if (item != null)
                {
                    writer.WriteStartElement("Item");
                    writer.WriteElementString("Asin", item.Asin);
                    writer.WriteElementString("Creater", item.Creater);
                    writer.WriteElementString("DetailPageURL", item.DetailPageURL);
                    writer.WriteElementString("Thumbnail", item.Thumbnail);
                    // Price is nullable; a missing value writes no element, and loading then
                    // leaves the price null.
                    if(item.Price!=null){
                        writer.WriteElementString("Price", item.Price.ToString());
                    }
                    writer.WriteElementString("PublicationDate", item.PublicationDate);
                    writer.WriteElementString("Publisher", item.Publisher);
                    writer.WriteElementString("Title", item.Title);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            // The item list is written before the children, so in the single load pass the cached
            // items are registered before any child subtree is read.
            _requestRoot.Save(writer);
            _newReleaseFolder.Save(writer);
            _localCart.Save(writer);
        }
        public override void PreLoadXmlInstance(XmlReader reader)
        {
            List<AmazonItem> loadedList = new List<AmazonItem>();
            // Single forward pass over the document; empty elements are skipped at every level, so
            // an empty element such as an empty Asin counts as absent.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
                {
                    if (reader.Name == "ItemList")
                    {
                        // Reading a subtree and disposing it leaves the outer reader on that
                        // element's end tag, so the outer loop resumes after it without re-reading
                        // its children.
                        using (XmlReader reader2 = reader.ReadSubtree())
                        {
                            while (reader2.Read())
                            {
                                if (reader2.NodeType == XmlNodeType.Element && !reader2.IsEmptyElement)
                                {
                                    if (reader2.Name == "Item")
                                    {
                                        string asin = null;
                                        string creater = null;
                                        string detailUrl = null;
                                        string thumbnail = null;
                                        int? price = null;
                                        string publicationDate = null;
                                        string publisher = null;
                                        string title = null;
                                        using (XmlReader reader3 = reader2.ReadSubtree())
                                        {
                                            while (reader3.Read())
                                            {
                                                if (reader3.NodeType == XmlNodeType.Element && !reader3.IsEmptyElement)
                                                {
                                                    switch (reader3.Name)
                                                    {
                                                    case "Asin":
                                                        asin = reader3.ReadString();
                                                        break;
                                                    case "Creater":
                                                        creater = reader3.ReadString();
                                                        break;
                                                    case "DetailPageURL":
                                                        detailUrl = reader3.ReadString();
                                                        break;
                                                    case "Thumbnail":
                                                        thumbnail = reader3.ReadString();
                                                        break;
                                                    case "Price":
                                                        // int.Parse throws on any text that is not an
                                                        // integer, which ends the whole load.
                                                        price = int.Parse(reader3.ReadString());
                                                        break;
                                                    case "PublicationDate":
                                                        publicationDate = reader3.ReadString();
                                                        break;
                                                    case "Publisher":
                                                        publisher = reader3.ReadString();
                                                        break;
                                                    case "Title":
                                                        title = reader3.ReadString();
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // An Item without an ASIN is dropped, because the ASIN is
                                        // the cache key.
                                        if (!string.IsNullOrEmpty(asin))
                                        {
                                            AmazonItem item = new AmazonItem(asin);
                                            item.Creater = creater;
                                            item.DetailPageURL = detailUrl;
                                            item.Thumbnail = thumbnail;
                                            item.Price = price;
                                            item.PublicationDate = publicationDate;
                                            item.Publisher = publisher;
                                            item.Title = title;
                                            // Dictionary.Add throws if this ASIN is already a key,
                                            // so a repeated ASIN in the list, or one cached before
                                            // loading, stops the load.
                                            ShareAmazonItemList.Add(item.Asin, new WeakReference(item));
                                            loadedList.Add(item);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (reader.Name == "RequestRoot")
                    {
                        // Each child gets a reader limited to its own element, so it cannot read
                        // past it into sibling data.
                        using (XmlReader reader3 = reader.ReadSubtree())
                        {
                            _requestRoot.PreLoadXmlInstance(reader3);
                        }
                    }
                    else if (reader.Name == "Cart")
                    {
                        using (XmlReader reader3 = reader.ReadSubtree())
                        {
                            _localCart.PreLoadXmlInstance(reader3);
                        }
                    }
                    else if (reader.Name == "NewReleaseFolder")
                    {
                        using (XmlReader reader3 = reader.ReadSubtree())
                        {
                            _newReleaseFolder.PreLoadXmlInstance(reader3);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Static, so it is shared by every ItemRoot. Weak references let unused items be
        /// collected, while the ASIN key keeps one instance per product.
        /// </summary>
        static Dictionary<String, WeakReference> ShareAmazonItemList = new Dictionary<String, WeakReference>();

        /// <summary>
        /// Returns the live cached item for an ASIN, or null; a key whose target was collected is
        /// removed here, so stale entries are cleared lazily on lookup.
        /// </summary>
        public static AmazonItem GetAmazonItem(String asin)
        {
            AmazonItem item = null;
            if (ShareAmazonItemList.ContainsKey(asin))
            {
                item = (AmazonItem)ShareAmazonItemList[asin].Target;
                if (item == null)
                {
                    ShareAmazonItemList.Remove(asin);
                }
            }
            return item;
        }
        /// <summary>
        /// Returns the instance already cached for this ASIN if it is alive, and the argument is
        /// then not stored; callers must use the returned object rather than the one they passed.
        /// </summary>
        public static AmazonItem AddAmazonItem(AmazonItem item)
        {
            AmazonItem sItem = null;
            sItem = GetAmazonItem(item.Asin);
            if (sItem != null)
            {
                return sItem;
            }
            sItem = item;
            if (!ShareAmazonItemList.ContainsKey(item.Asin))
            {
                ShareAmazonItemList.Add(item.Asin, new WeakReference(sItem));
            }
            else
            {
                ShareAmazonItemList[item.Asin].Target = sItem;
            }
            return sItem;
        }
        /// <summary>
        /// Refreshes an existing cached item with the new service data instead of replacing it, so
        /// holders of that instance see the update; otherwise the data is wrapped in a new cached
        /// item.
        /// </summary>
        public static AmazonItem AddAmazonItem(Amazon.Item item)
        {
            AmazonItem sItem = null;
            sItem = GetAmazonItem(item.ASIN);
            if (sItem == null)
            {
                sItem = new AmazonItem(item);
                AddAmazonItem(sItem);
            }
            else
            {
                sItem.Item = item;
            }
            return sItem;
        }
        /// <summary>
        /// Returns the cached item for the ASIN, creating and caching a new one that holds only the
        /// ASIN when none is alive.
        /// </summary>
        public static AmazonItem AddAmazonItem(String asin)
        {
            AmazonItem sItem = null;
            sItem = GetAmazonItem(asin);
            if (sItem == null)
            {
                sItem = new AmazonItem(asin);
                return AddAmazonItem(sItem);
            }
            else
            {
                return sItem;
            }
        }
        #endregion
    }
}
