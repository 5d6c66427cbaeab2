/*
 * Models the tree of product genres (browse nodes) shown in a WinForms TreeView. Each
 * BrowseTreeNode wraps a TreeNode and points back to it through Tag, so the explicit cast can
 * recover the wrapper from a TreeView selection. Instances are shared through a static
 * weak-reference table keyed by node id plus search index, and the static constructor builds the
 * fixed top-level genres. Update asks AmazonSearchManager for a node's children, and
 * UpdateBrowseTreeDelegate turns the response into child nodes, after which the node is marked
 * concrete so it is not queried again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AmazonCheck
{
    public class BrowseTreeNode
    {
        private string _searchIndex;
        public string SearchIndex
        {
            get { return _searchIndex; }
            protected set { _searchIndex = value; }
        }

        private string _browseNodeID;
        public string BrowseNodeID
        {
            get { return _browseNodeID; }
            protected set { _browseNodeID = value; }
        }

        private bool _isConcrete;
        public bool IsConcrete
        {
            get { return _isConcrete; }
            protected set { _isConcrete = value; }
        }

        /// <summary>
        /// A true value means the node has not been placed under a parent yet.
        /// UpdateBrowseTreeDelegate attaches a node only while this is true and then clears it, so
        /// a shared node is moved into the tree at most once. The fixed top-level nodes are created
        /// with false.
        /// </summary>
        private bool _isMovable = true;
        public bool IsMovable
        {
            get { return _isMovable; }
            protected set { _isMovable = value; }
        }
        
        /// <summary>
        /// Derived from SearchIndex on each read rather than stored.
        /// </summary>
        public QueryType QueryType
        {
            get { return QueryType.Get(SearchIndex); }
        }

        /// <summary>
        /// One TreeNode per wrapper for the wrapper's whole life, so Title and Nodes always act on
        /// the displayed node.
        /// </summary>
        private TreeNode _treeNode = new TreeNode();
        public TreeNode TreeNode
        {
            get { return _treeNode; }
        }

        public string Title
        {
            get { return TreeNode.Text; }
            protected set { TreeNode.Text = value; }
        }

        public TreeNodeCollection Nodes
        {
            get { return TreeNode.Nodes; }
        }

        private static BrowseTreeNode _rootNode;
        public static BrowseTreeNode RootNode { get { return _rootNode; } }

        /// <summary>
        /// The table holds weak references, so a node that nothing else references can be
        /// collected. Get then finds a dead entry and removes it.
        /// </summary>
        public static Dictionary<string, WeakReference> _shareBrowseTreeNodeList;
        public static Dictionary<string, WeakReference> ShareBrowseTreeNodeList
        {
            get { return _shareBrowseTreeNodeList; }
        }

        /// <summary>
        /// Returns the live node for this id and search index, or null. A collected entry is
        /// deleted on the way, so the caller can add a fresh one under the same key.
        /// </summary>
        public static BrowseTreeNode Get(string inId, string inSearchIndex)
        {
            // The key is the plain concatenation of the two strings, for example "465392" +
            // "Books" gives "465392Books".
            string key = inId + inSearchIndex;
            BrowseTreeNode node = null;
            if (ShareBrowseTreeNodeList.ContainsKey(key))
            {
                node = (BrowseTreeNode)ShareBrowseTreeNodeList[key].Target;
                if (node == null)
                {
                    ShareBrowseTreeNodeList.Remove(key);
                }
            }
            return node;
        }

        public static BrowseTreeNode Create(string inId, string inSearchIndex)
        {
            return Create("未登録ジャンル", inId, inSearchIndex, false, true);
        }

        public static BrowseTreeNode Create(string inText, string inId, string inSearchIndex)
        {
            return Create(inText, inId, inSearchIndex, false, true);
        }

        /// <summary>
        /// Returns the existing live node when there is one, in which case the text, concrete and
        /// movable arguments are ignored. Otherwise it creates and registers a new node. When both
        /// id and search index are empty, nothing is created and null is returned.
        /// </summary>
        public static BrowseTreeNode Create(string inText, string inId, string inSearchIndex, bool inConcrete, bool inMovable)
        {
            BrowseTreeNode node = Get(inId, inSearchIndex);
            string key = inId + inSearchIndex;
            if (node == null && key.Length > 0)
            {
                node = new BrowseTreeNode(inText, inId, inSearchIndex, inConcrete, inMovable);
                ShareBrowseTreeNodeList.Add(key, new WeakReference(node));
            }
            return node;
        }

        /// <summary>
        /// The table must exist before the first Create call. The root uses search index "Blended"
        /// and is concrete, so Update never queries it.
        /// </summary>
        static BrowseTreeNode()
        {
            _shareBrowseTreeNodeList = new Dictionary<string, WeakReference>();
            _rootNode = Create("すべての商品", "", "Blended", true, false);
            // ASIN, ISBN, EAN and MusicTracks have an empty id and are concrete, so they act as
            // fixed search modes with no children to fetch.
            _rootNode.Nodes.Add(Create("ASIN", "", "ASIN", true, false));
            _rootNode.Nodes.Add(Create("ISBN", "", "ISBN", true, false));
            _rootNode.Nodes.Add(Create("EAN", "", "EAN", true, false));
            // 和書
            _rootNode.Nodes.Add(Create("和書","465392", "Books", false, false));
            // 洋書
            _rootNode.Nodes.Add(Create("洋書", "52033011", "ForeignBooks", false, false));
            //エレクトロニクス
            _rootNode.Nodes.Add(Create("エレクトロニクス", "3210981", "Electronics", false, false));
            //ホーム&キッチン
            _rootNode.Nodes.Add(Create("ホーム&キッチン", "3828871", "Kitchen", false, false));
            //ミュージック
            _rootNode.Nodes.Add(Create("ミュージック", "561956", "Music", false, false));
            //クラシック音楽
            _rootNode.Nodes.Add(Create("クラシック", "701040", "Classical", false, false));
            _rootNode.Nodes.Add(Create("曲名", "", "MusicTracks", true, false));
            //DVD
            _rootNode.Nodes.Add(Create("DVD", "561958", "DVD", false, false));
            //VHS
            _rootNode.Nodes.Add(Create("VHS", "561960", "VHS", false, false));
            // ソフトウェア
            _rootNode.Nodes.Add(Create("ソフトウェア", "637392", "Software", false, false));
            // テレビゲーム
            _rootNode.Nodes.Add(Create("テレビゲーム", "637394", "VideoGames", false, false));
            // おもちゃ&ホビー
            _rootNode.Nodes.Add(Create("おもちゃ&ホビー", "13299531", "Toys", false, false));
            // スポーツ
            _rootNode.Nodes.Add(Create("スポーツ", "14304371", "SportingGoods", false, false));
            // ヘルス＆ビューティー
            _rootNode.Nodes.Add(Create("ヘルス＆ビューティー", "160384011", "HealthPersonalCare", false, false));
            // 時計
            _rootNode.Nodes.Add(Create("時計", "324025011", "Watches", false, false));
        }

        /// <summary>
        /// Setting Tag first links the TreeNode back to this wrapper, which the explicit cast and
        /// the other code that looks up the wrapper from a TreeNode depend on.
        /// </summary>
        protected BrowseTreeNode(string inText, string inId, string inSearchIndex, bool inConcrete, bool inMovable)
        {
            TreeNode.Tag = this;
            this.Title = inText;
            this.BrowseNodeID = inId;
            this.SearchIndex = inSearchIndex;
            this.IsConcrete = inConcrete;
            this.IsMovable = inMovable;
        }

        /// <summary>
        /// Completion handler for the lookup started by Update. It either throws an
        /// AmazonCheckException or AWSException to report failure, or returns a status message
        /// saying the child genres were fetched. A concrete node, a null response, a missing result
        /// or a node without children all throw.
        /// </summary>
        string UpdateBrowseTreeDelegate(AmazonCheck.Amazon.BrowseNodeLookupResponse response, AmazonCheck.Amazon.BrowseNodeLookup browseNodeLookup, object args)
        {
            if (IsConcrete)
            {
                throw new AmazonCheckException(string.Format("ジャンル｢{0}｣の下に子ジャンルはありません｡", TreeNode.Text));
            }
            if (response == null)
            {
                throw new AmazonCheckException(string.Format("ジャンル｢{0}｣について結果取得できませんでした｡", TreeNode.Text));
            }
            foreach (AmazonCheck.Amazon.BrowseNodes bNodes in response.BrowseNodes)
            {
                // The service's error list is checked before the null check. The null test inside
                // the condition keeps a null entry from reaching the Errors access, and only the
                // first error is reported.
                if (bNodes != null && bNodes.Request.Errors != null)
                {
                    throw new AWSException(bNodes.Request.Errors[0]);
                }
                if (bNodes == null)
                {
                    throw new AmazonCheckException(string.Format("ジャンル｢{0}｣について結果取得できませんでした｡", TreeNode.Text));
                }
                foreach (AmazonCheck.Amazon.BrowseNode node in bNodes.BrowseNode)
                {
                    if (!string.IsNullOrEmpty(node.Name))
                    {
                        this.Title = node.Name;
                    }
                    // A node with no children is marked concrete before throwing, so later Update
                    // calls return at once instead of asking again.
                    if (node.Children == null)
                    {
                        this.IsConcrete = true;
                        throw new AmazonCheckException(string.Format("ジャンル｢{0}｣の下に子ジャンルはありません｡", TreeNode.Text));
                    }
                    // Existing children are cleared so a repeated fetch does not append
                    // duplicates.
                    Nodes.Clear();
                    BrowseTreeNode newNode;
                    foreach (AmazonCheck.Amazon.BrowseNode subNode in node.Children)
                    {
                        // Children are created with the parent's search index. Create may return
                        // an already shared node, in which case the passed name is not applied.
                        newNode = BrowseTreeNode.Create(subNode.Name, subNode.BrowseNodeId, SearchIndex);
                        // Only nodes not yet placed are attached. For a newly made node, the title
                        // is refreshed, the node is marked placed, and it is detached from any
                        // former parent before being added here, since a TreeNode can belong to
                        // only one collection.
                        if (newNode.IsMovable)
                        {
                            newNode.Title = subNode.Name;
                            newNode.IsMovable = false;
                            ((TreeNode)newNode).Remove();
                            this.Nodes.Add(newNode);
                        }
                    }
                    TreeNode.Expand();
                    // Marking the node concrete after its children are filled makes later Update
                    // calls do nothing.
                    this.IsConcrete = true;
                }
            }
            return string.Format("ジャンル｢{0}｣の子ジャンルを取得しました｡", TreeNode.Text);
        }

        /// <summary>
        /// Returns at once for concrete nodes. Otherwise it queues an asynchronous lookup for
        /// BrowseNodeInfo with this node as the request owner, and the result arrives in
        /// UpdateBrowseTreeDelegate.
        /// </summary>
        public void Update()
        {
            if (IsConcrete) return;
            AmazonSearchManager.Instance.BrowseNodeLookupRequest(BrowseNodeID, new string[]{"BrowseNodeInfo"}, 
                new AmazonSearchManager.BrowseNodeLookupCompleteHandler(UpdateBrowseTreeDelegate), null,this);
        }   

        /// <summary>
        /// Allows a wrapper to be passed straight to TreeNodeCollection.Add and similar calls.
        /// </summary>
        public static implicit operator TreeNode(BrowseTreeNode inNode)
        {
            return inNode.TreeNode;
        }

        /// <summary>
        /// Recovers the wrapper through Tag. A TreeNode without a Tag gives null, and a Tag of
        /// another type throws InvalidCastException.
        /// </summary>
        public static explicit operator BrowseTreeNode(TreeNode inTreeNode)
        {
            if (inTreeNode.Tag == null)
            {
                return null;
            }
            return (BrowseTreeNode)inTreeNode.Tag;
        }
    }
}
