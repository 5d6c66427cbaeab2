/*
 * Adapts a RemoteCartManager into a tree folder item. The cart identity, signature, purchase
 * address, price and sync state are all read from and written to that one manager, which also
 * serves as the item's view. Update asks the manager to purchase and SubUpdate asks it to sync.
 * IsUpdate reports whether the manager is queued or running in AmazonSearchManager. Only the
 * identity fields are persisted, as optional child elements after the base item's data, and they
 * are read back by element name.
 */
using System.Windows.Forms;
using System.Xml;

namespace AmazonCheck
{
    public class Cart : GoodsFolderBase
    {
        /// <summary>
        /// Created with the cart and never replaced, so every forwarding property below and View
        /// share this one instance.
        /// </summary>
        private RemoteCartManager _remoteCartManager = new RemoteCartManager();
        public Cart()
        {
            this.Title = "カート";
        }
        /// <summary>
        /// Passing true makes this the main cart, which CanDelete and CanMove then refuse to delete
        /// or move; the parameterless constructor leaves the flag false.
        /// </summary>
        public Cart(bool isMain)
        {
            this.IsMainCart = isMain;
            this.Title = "カート";
        }
        public string CartId
        {
            get
            {
                return _remoteCartManager.CartId;
            }
            set
            {
                _remoteCartManager.CartId = value;
            }
        }
        public string HMAC
        {
            get
            {
                return _remoteCartManager.HMAC;
            }
            set
            {
                _remoteCartManager.HMAC = value;
            }
        }
        public string PurchaseURL
        {
            get
            {
                return _remoteCartManager.PurchaseURL;
            }
            set
            {
                _remoteCartManager.PurchaseURL = value;
            }
        }
        public string Price
        {
            get
            {
                return _remoteCartManager.Price;
            }
        }
        public bool IsSync
        {
            get
            {
                return _remoteCartManager.IsSync;
            }
        }

        bool _isMain = false;
        public bool IsMainCart
        {
            get
            {
                return _isMain;
            }
            // Private, so the main-cart flag is fixed once a constructor has run.
            private set
            {
                _isMain = value;
            }
        }

        public RemoteCartManager RemoteCartManager
        {
            get { return _remoteCartManager; }
        }

        public override string ImageKey
        {
            get
            {
                return "Cart";
            }
        }

        public override void SubUpdate()
        {
            _remoteCartManager.Sync(false);
        }
        public override void Update()
        {
            _remoteCartManager.PurchaseCart();
        }

        public override bool IsUpdate
        {
            get
            {
                // The manager object itself is the request key, so this is true while a request
                // keyed on this cart's manager is queued or running.
                return AmazonSearchManager.Instance.ContainsRequest(_remoteCartManager);
            }
        }

        public override bool CanDelete
        {
            get { return !this.IsMainCart; }
        }

        public override bool CanMove
        {
            get { return !this.IsMainCart; }
        }

        public override void SaveXmlInstance(XmlWriter writer)
        {
            base.SaveXmlInstance(writer);
            // Null or empty values write no element; on load an absent element leaves that
            // property as the manager already holds it.
            if (CartId != null && CartId.Length > 0)
            {
                writer.WriteElementString("CartId", this.CartId);
            }
            if (HMAC != null && HMAC.Length > 0)
            {
                writer.WriteElementString("HMAC", this.HMAC);
            }
            if (PurchaseURL != null && PurchaseURL.Length > 0)
            {
                writer.WriteElementString("PurchaseURL", this.PurchaseURL);
            }
        }
        public override void LoadXmlInstance(XmlReader reader)
        {
            // Dispatches on the current element name; any name other than the three cart fields
            // goes to the base loader so the shared folder data still loads.
            switch (reader.Name)
            {
                case "CartId":
                    this.CartId = reader.ReadString();
                    break;
                case "HMAC":
                    this.HMAC = reader.ReadString();
                    break;
                case "PurchaseURL":
                    this.PurchaseURL = reader.ReadString();
                    break;
                default:
                    base.LoadXmlInstance(reader);
                    break;
            }
        }

        public override IAmazonItemView View
        {
            get { return _remoteCartManager; }
        }
    }
}
