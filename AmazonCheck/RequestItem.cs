/*
 * Stores a saved search request as a tree folder and decides when its new-release check runs. Each
 * RequestItem is linked both ways with one SearchItemProperty, which holds the request data,
 * browse node and last update time. Update, CancelUpdate and UpdateCheck are forwarded to that
 * property and do nothing without one. AutoUpdateCheck combines the per-item flag, the caller's
 * default and the time since the last update to decide whether to start a check. Save writes the
 * flag, last update time and request fields, and LoadXmlInstance reads them back by element name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace AmazonCheck
{
    /// <summary>
    /// 新作チェックの設定(Noneはオプションに従う未設定の値で、メニューのDefaultと同じ0)
    /// </summary>
    public enum UpdateCheckFlag
    {
        /// <summary>
        /// None and Default share the value 0, so they compare equal; SaveXmlInstance never writes
        /// value 0, so only Enable or Disable reaches the file.
        /// </summary>
        None = 0,
        Default = 0,
        Enable = 1,
        Disable = 2
    }

    public class RequestItem : GoodsFolderBase
    {
        public RequestItem()
        {
            this.ItemProperty = new SearchItemProperty();
        }
        public RequestItem(SearchItemProperty itemProperty)
        {
            this.ItemProperty = itemProperty;
        }

        public override string ImageKey
        {
            get
            {
                return "Request";
            }
        }

        public override void Update()
        {
            if (this.ItemProperty == null)
            {
                return;
            }
            this.ItemProperty.Update();
        }

        public override void CancelUpdate()
        {
            if (this.ItemProperty == null)
            {
                return;
            }
            this.ItemProperty.CancelUpdate();
        }

        public override bool IsUpdate
        {
            get 
            {
                if (_itemProperty == null)
                {
                    return false;
                }
                return AmazonSearchManager.Instance.ContainsRequest(_itemProperty);
            }
        }

        public override void UpdateCheck(NewReleaseFolder newReleaseFolder)
        {
            if (this.ItemProperty == null || !this.ItemProperty.CanUpdateCheck)
            {
                return;
            }
            this.ItemProperty.UpdateCheck(newReleaseFolder);
        }

        public override bool AutoUpdateCheck(NewReleaseFolder newReleaseFolder, TimeSpan span, bool defCheck)
        {
            // A flag of None follows the caller's default: with defCheck false the item is
            // skipped. Enable and Disable override the default either way.
            if (this.UpdateCheckFlag == UpdateCheckFlag.None && !defCheck)
            {
                return false;
            }
            if (this.ItemProperty == null || this.UpdateCheckFlag == UpdateCheckFlag.Disable || !this.ItemProperty.CanUpdateCheck)
            {
                return false;
            }
            // A property never updated has LastUpdate DateTime.MinValue, so the elapsed time is
            // huge and the check runs at once. Example: a span of 6 hours with the last update 2
            // hours ago returns false; with the last update 7 hours ago it runs UpdateCheck and
            // returns true.
            TimeSpan elapsed = DateTime.Now - this.ItemProperty.LastUpdate;
            if (span > elapsed)
            {
                return false;
            }
            this.UpdateCheck(newReleaseFolder);
            return true;
        }

        public override IAmazonItemView View
        {
            get
            { return _itemProperty; }
        }

        public override bool CanDelete
        {
            get { return true; }
        }

        public override bool CanMove
        {
            get { return true; }
        }

        public override void SaveXmlInstance(XmlWriter writer)
        {
            base.SaveXmlInstance(writer);
            // The default is left out, so a missing element on load leaves the flag at None.
            if (this.UpdateCheckFlag != UpdateCheckFlag.None)
            {
                writer.WriteElementString("UpdateCheckFlag", this.UpdateCheckFlag.ToString());
            }
            if (this.ItemProperty != null && this.ItemProperty.LastUpdate != DateTime.MinValue)
            {
                // ToString here and DateTime.Parse in LoadXmlInstance both use the current
                // culture's date format.
                writer.WriteElementString("LastUpdate", this.ItemProperty.LastUpdate.ToString());
            }
            if (this.ItemProperty != null)
            {
                writer.WriteStartElement("ItemSearchRequest");
                try
                {
                    // Each request field becomes an element named by its key, so the keys must be
                    // valid XML names for WriteElementString.
                    foreach (KeyValuePair<string,string> kv in this.ItemProperty.RequestData)
                    {
                        writer.WriteElementString(kv.Key, kv.Value.ToString());
                    }
                    writer.WriteElementString("BrowseNode", this.ItemProperty.BrowseTreeNode.BrowseNodeID);
                    writer.WriteElementString("SearchIndex", this.ItemProperty.BrowseTreeNode.SearchIndex);
                }
                finally
                {
                    // Always closes the element, keeping the writer's nesting balanced even when
                    // one of the writes throws.
                    writer.WriteEndElement();
                }
            }
        }
        public override void LoadXmlInstance(XmlReader reader)
        {
            switch (reader.Name)
            {
            case "LastUpdate":
                // An unparsable date throws from DateTime.Parse; a parsed value is dropped when
                // there is no property to hold it.
                DateTime lastUpdate = DateTime.Parse(reader.ReadString());
                if (this.ItemProperty != null)
                {
                    this.ItemProperty.LastUpdate = lastUpdate;
                }
                break;
            case "UpdateCheckFlag":
                // Enum.Parse accepts the saved names Enable and Disable and throws on an unknown
                // name.
                this.UpdateCheckFlag = (UpdateCheckFlag)Enum.Parse(typeof(UpdateCheckFlag), reader.ReadString());
                break;
            case "ItemSearchRequest":
                XmlReader reader2 = reader.ReadSubtree();
                try
                {
                    String browseNode = null;
                    String searchIndex = null;
                    Dictionary<String, String> requestData = new Dictionary<string, string>();

                    while (reader2.Read())
                    {
                        if (reader2.NodeType == XmlNodeType.Element)
                        {
                            // The subtree reader first returns the ItemSearchRequest element
                            // itself, which must not become a request field.
                            if (reader2.Name != "ItemSearchRequest")
                            {
                                if (reader2.Name == "BrowseNode")
                                {
                                    browseNode = reader2.ReadString();
                                }
                                else if (reader2.Name == "SearchIndex")
                                {
                                    searchIndex = reader2.ReadString();
                                }
                                else
                                {
                                    string key = reader2.Name;
                                    string value = reader2.ReadString();
                                    // If the same field appears twice, the later value wins.
                                    if (requestData.ContainsKey(key))
                                    {
                                        requestData[key] = value;
                                    }
                                    else
                                    {
                                        requestData.Add(key, value);
                                    }
                                }
                            }
                        }
                    }
                    // The browse node is rebuilt only when both parts were present; otherwise the
                    // property keeps its current one.
                    if (browseNode != null && searchIndex != null)
                    {
                        this.ItemProperty.BrowseTreeNode = BrowseTreeNode.Create(browseNode, searchIndex);
                    }
                    if (this.ItemProperty != null)
                    {
                        foreach (KeyValuePair<String,String> kv in requestData)
                        {
                            this.ItemProperty.RequestData.Add(kv.Key, kv.Value);
                        }
                    }
                }
                finally
                {
                    if (reader2 != null)
                    {
                        // Disposing the subtree reader moves the outer reader to the end of
                        // ItemSearchRequest, so the caller continues after it.
                        reader2.Dispose();
                    }
                }
                break;
            default:
                base.LoadXmlInstance(reader);
                break;
            }
        }
        #region 属性
        public bool CanUpdateCheck
        {
            get
            {
                if (_itemProperty == null)
                {
                    return false;
                }
                return _itemProperty.CanUpdateCheck;
            }
        }

        /// <summary>
        /// Starts at None, which defers to the caller's default in AutoUpdateCheck.
        /// </summary>
        UpdateCheckFlag _updateCheck = UpdateCheckFlag.None;
        public UpdateCheckFlag UpdateCheckFlag
        {
            get
            {
                return _updateCheck;
            }
            set
            {
                _updateCheck = value;
            }
        }
        public DateTime LastUpdate
        {
            get
            {
                if (this.ItemProperty == null)
                {
                    return DateTime.MinValue;
                }
                return this.ItemProperty.LastUpdate;
            }
        }
        SearchItemProperty _itemProperty = null;
        public SearchItemProperty ItemProperty
        {
            get
            {
                return _itemProperty;
            }
            // Keeps the two-way link consistent: the old property loses its back reference only if
            // it points here, and the new one is pointed at this item. The field is cleared before
            // the old property is touched, so any re-entry into this setter during that step finds
            // no old property to detach.
            set
            {
                if (_itemProperty != value)
                {
                    if (_itemProperty != null && _itemProperty.RequestItem == this)
                    {
                        SearchItemProperty tempProperty = _itemProperty;
                        _itemProperty = null;
                        tempProperty.RequestItem = null;
                    }
                    _itemProperty = value;
                    if (_itemProperty != null)
                    {
                        _itemProperty.RequestItem = this;
                    }
                }
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Uses defName as the title when there is no property; otherwise the property builds the
        /// name from its request, given defName.
        /// </summary>
        public void AutoNaming(string defName)
        {
            if (this.ItemProperty == null)
            {
                this.Title = defName;
            }
            else
            {
                this.Title = this.ItemProperty.CreateRequestName(defName);
            }
        }
        #endregion
    }
}
