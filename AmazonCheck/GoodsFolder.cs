/*
 * Defines the folder kinds that hold lists of items in the saved item tree. GoodsFolder owns an
 * AmazonItemView and forwards Update and CancelUpdate to it, reporting itself busy while the
 * search manager still holds a request for that view. NewReleaseFolder is a fixed folder that
 * receives newly found items at the top of its list, records whether they have been seen, and
 * raises NewReleas for each one. NewReleasEventArgs resolves the announced item through ItemRoot
 * by its Asin.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace AmazonCheck
{
    public class GoodsFolder : GoodsFolderBase
    {
        public override void Update()
        {
            this._amazonItemView.Update();
        }

        public override void CancelUpdate()
        {
            this._amazonItemView.CancelUpdate();
        }

        /// <summary>
        /// Busy exactly while AmazonSearchManager still holds a request whose owner is this
        /// folder's view.
        /// </summary>
        public override bool IsUpdate
        {
            get { return AmazonSearchManager.Instance.ContainsRequest(this._amazonItemView); }
        }

        public override bool CanDelete
        {
            get { return true; }
        }

        public override bool CanMove
        {
            get { return true; }
        }

        public override string ImageKey
        {
            get { return "GoodsFolder"; }
        }

        /// <summary>
        /// Each folder creates and owns its own view for its whole lifetime.
        /// </summary>
        private AmazonItemView _amazonItemView = new AmazonItemView();
        public override IAmazonItemView View
        {
            get { return this._amazonItemView; }
        }
    }

    /// <summary>
    /// This folder can be neither deleted nor moved.
    /// </summary>
    public class NewReleaseFolder : GoodsFolder
    {
        /// <summary>
        /// Running SubUpdate counts as having seen the new items, so the unseen flag is cleared.
        /// </summary>
        public override void SubUpdate()
        {
            this.Looked = true;
        }

        public override bool CanDelete
        {
            get { return false; }
        }


        public override bool CanMove
        {
            get { return false; }
        }

        public override string ImageKey
        {
            get { return "NewReleaseFolder"; }
        }

        /// <summary>
        /// Starts as true, meaning nothing unseen, until AddNewReleaseItem or a saved "Looked"
        /// element says otherwise.
        /// </summary>
        private bool _looked = true;

        public override void SaveXmlInstance(XmlWriter writer)
        {
            base.SaveXmlInstance(writer);
            // The flag is written only when it is false, so a missing element on load leaves the
            // default of true.
            if (!this.Looked)
            {
                writer.WriteElementString("Looked", Looked.ToString());
            }
        }

        /// <summary>
        /// Handles the one extra element and sends every other element to the base, including
        /// Title, Child and ItemList.
        /// </summary>
        public override void LoadXmlInstance(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "Looked":
                    this.Looked = bool.Parse(reader.ReadString());
                    break;
                default:
                    base.LoadXmlInstance(reader);
                    break;
            }
        }

        public bool Looked
        {
            get { return _looked; }
            private set { 
                _looked = value;
            }
        }

        #region 新着アイテム通知イベント

        public event NewReleasEventHandler NewReleas;

        /// <summary>
        /// The folder is marked unseen and the item is inserted at index 0 before subscribers are
        /// told, so handlers already see it at the top of the list.
        /// </summary>
        public void AddNewReleaseItem(string name, AmazonId id)
        {
            Looked = false;
            View.Insert(0, id);
            if (NewReleas != null)
            {
                NewReleas(this, new NewReleasEventArgs(name, id));
            }
        }

        #endregion

    }

    public delegate void NewReleasEventHandler(object sender, NewReleasEventArgs e);

    public class NewReleasEventArgs : EventArgs
    {
        private AmazonItemBase _item;
        private string _name;

        /// <summary>
        /// The item is looked up by the Asin entry of the id. If that kind is absent, or ItemRoot
        /// has no such item, the lookup result is what gets stored.
        /// </summary>
        public NewReleasEventArgs(string name, AmazonId id)
        {
            Name = name;
            NewReleasItem = ItemRoot.GetAmazonItem(id[AmazonIdType.Asin]);
        }

        public AmazonItemBase NewReleasItem
        {
            get { return _item; }
            private set { _item = value; }
        }

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }
    }

}
