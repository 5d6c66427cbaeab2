/*
 * A base for every node of the saved item tree. Each instance owns a TreeNode that points back to
 * it through Tag, and the two operators convert between them, so the WinForms tree itself stores
 * the hierarchy. It saves Title and then its children under a Child element. Loading creates
 * children by element name through CreateHandler and adds their TreeNodes under this one. Derived
 * classes override the virtual capability flags, the update hooks and View.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace AmazonCheck
{
    public abstract class ItemBase : XMLSerializable
    {
        /// <summary>
        /// The TreeNode is the only record of parent and children. Parent reads it, and save and
        /// load walk its Nodes.
        /// </summary>
        private TreeNode _treeNode = new TreeNode();

        #region プロパティ
        public abstract string ImageKey
        {
            get;
        }

        public TreeNode TreeNode
        {
            get { return _treeNode; }
        }

        public string Title
        {
            get { return TreeNode.Text; }
            set { TreeNode.Text = value; }
        }

        /// <summary>
        /// Gets the parent wrapper from the TreeNode's parent through Tag, so it is null for a root
        /// node.
        /// </summary>
        public ItemBase Parent
        {
            get { 
                if (TreeNode.Parent == null)
                {
                    return null;
                }
                return (ItemBase)TreeNode.Parent;
            }
        }
        #endregion

        /// <summary>
        /// The ImageKey used in Initialize comes from the derived override, which is called before
        /// the derived constructor body runs. An override must therefore not depend on fields that
        /// the derived constructor sets.
        /// </summary>
        public ItemBase()
        {
            Initialize();
        }

        void Initialize()
        {
            // Tag must point to this instance before anything converts this TreeNode back to an
            // ItemBase.
            TreeNode.Tag = this;
            TreeNode.ImageKey = ImageKey;
            TreeNode.SelectedImageKey = ImageKey;
        }

        #region serialize

        /// <summary>
        /// Maps a saved element name to a new, empty instance that then reads its own contents.
        /// Names not listed here give null.
        /// </summary>
        public static XMLSerializable CreateHandler(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "RequestItem":
                    return new RequestItem();
                case "ItemGroup":
                    return new ItemGroup();
                case "ItemRoot":
                    return new ItemRoot();
                case "RequestRoot":
                    return new RequestRoot();
                case "GoodsFolder":
                    return new GoodsFolder();
                case "Cart":
                    return new Cart();
            }
            return null;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", 
            "CA1000:DoNotDeclareStaticMembersOnGenericTypes",
            Justification = "Serializerの使い方として、しょうがないかと・・・")]
        public static ItemRoot Load(string path)
        {
            // The as cast makes the result null if the loaded root is not an ItemRoot.
            return Load(path, CreateHandler) as ItemRoot;
        }

        public virtual void SubUpdate()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void CancelUpdate()
        {
        }

        public virtual bool IsUpdate
        {
            get { return false; }
        }

        public virtual void UpdateCheck(NewReleaseFolder newReleaseFolder)
        {
        }

        public virtual bool AutoUpdateCheck(NewReleaseFolder newReleaseFolder, TimeSpan span, bool defCheck)
        {
            return false;
        }

        public virtual bool CanDelete
        {
            get { return false; }
        }

        public virtual bool CanMove
        {
            get { return false; }
        }

        public virtual bool CanSort
        {
            get { return false; }
        }

        public virtual bool CanInsertChild
        {
            get { return false; }
        }

        public virtual IAmazonItemView View
        {
            get { return null; }
        }

        /// <summary>
        /// A Child element is written even when there are no children, so every saved node has the
        /// same shape. Each child TreeNode is converted back to its ItemBase through Tag, so every
        /// child must have been created by an ItemBase.
        /// </summary>
        public override void SaveXmlInstance(XmlWriter writer)
        {
            writer.WriteElementString("Title", Title);

            writer.WriteStartElement("Child");
            foreach (TreeNode childTreeNode in TreeNode.Nodes)
            {
                ((ItemBase)childTreeNode).Save(writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Elements this class does not handle are ignored here. Derived classes handle their own
        /// elements first and pass the rest down.
        /// </summary>
        public override void LoadXmlInstance(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "Title":
                    Title = reader.ReadString();
                    break;

                case "Child":
                    // ReadSubtree limits the child load to this Child element's contents.
                    // Disposing it moves the outer reader past the end tag.
                    using (XmlReader children = reader.ReadSubtree())
                    {
                        XMLSerializable[] childNodes = Load(children, CreateHandler);
                        foreach (XMLSerializable child in childNodes)
                        {
                            // Each child is cast to ItemBase and then converted to its TreeNode
                            // for Add. A handler result that is not an ItemBase throws
                            // InvalidCastException.
                            TreeNode.Nodes.Add((TreeNode)(ItemBase)child);
                        }
                    }
                    break;
            }

        }
        #endregion


        #region 演算子操作
        /// <summary>
        /// Lets a wrapper be passed wherever a TreeNode is expected, such as Nodes.Add.
        /// </summary>
        public static implicit operator TreeNode(ItemBase inRequest)
        {
            return inRequest.TreeNode;
        }

        /// <summary>
        /// A TreeNode with no Tag gives null, and a Tag that is not an ItemBase throws
        /// InvalidCastException.
        /// </summary>
        public static explicit operator ItemBase(TreeNode inTreeNode)
        {
            if (inTreeNode.Tag == null)
            {
                return null;
            }
            return (ItemBase)inTreeNode.Tag;
        }
        #endregion


    }
}
