/*
 * A tree view control that exposes its selected node as a bindable BrowseTreeNode property and
 * derives a SearchIndex from it. Selection flows both ways: a user selection in AfterSelect writes
 * the node through the property, and assigning the property from code adds a detached node to the
 * tree and selects it. Each property change raises PropertyChanged, and a SearchIndex change also
 * raises SearchIndexChanged. At run time, control creation adds and expands the root node.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace AmazonCheck
{
    public class BrowseTreeView : TreeView, INotifyPropertyChanged
    {
        public BrowseTreeView()
        {
            InitializeComponent();
        }

        #region 初期化
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AfterSelect += new TreeViewEventHandler(BrowseNodeView_AfterSelect);
            this.ResumeLayout(false);
        }
        #endregion

        #region フィールド
        public event PropertyChangedEventHandler PropertyChanged;
        private BrowseTreeNode _browseTreeNode;
        private string _searchIndex;
        #endregion
        #region プロパティ
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(false)]
        public BrowseTreeNode BrowseTreeNode 
        {
            get
            {
                return _browseTreeNode;
            }
            set
            {
                // This guard stops reentry: setting SelectedNode below fires AfterSelect, which
                // assigns the same node back through this setter, and the second pass ends here
                // because the field already holds it.
                if (_browseTreeNode != value)
                {
                    _browseTreeNode = value;
                    if (value != null)
                    {
                        // A node that belongs to no tree is added at the top level before it is
                        // selected.
                        if (value.TreeNode.TreeView == null)
                            Nodes.Add(value);
                        this.SelectedNode = value;
                    }
                    else
                    {
                        this.SelectedNode = null;
                    }

                    // BrowseTreeNode is announced before SearchIndex is updated, so listeners of
                    // the first still read the old search index.
                    CallPropertyChangedEvent("BrowseTreeNode");
                    if (_browseTreeNode != null)
                    {
                        SearchIndex = _browseTreeNode.SearchIndex;
                    }
                    else
                    {
                        SearchIndex = null;
                    }

                }
            }
        }
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Bindable(true)]
        public string SearchIndex 
        {
            get
            {
                return _searchIndex;
            }
            // The private setter means SearchIndex changes only as a result of BrowseTreeNode
            // changing.
            private set
            {
                if (_searchIndex != value)
                {
                    _searchIndex = value;
                    CallPropertyChangedEvent("SearchIndex");
                    if(SearchIndexChanged!=null)
                        SearchIndexChanged(this, new EventArgs());
                }
            }
        }

        #endregion

        #region イベント

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // In the designer no root node is built, so the design surface shows an empty tree.
            if (!this.DesignMode)
            {
                BrowseTreeNode rootNode = BrowseTreeNode.RootNode;
                Nodes.Add(rootNode);
                rootNode.TreeNode.Expand();
            }
        }

        private void BrowseNodeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            BrowseTreeNode browseNode;
            if (e.Node != null)
            {
                browseNode = (BrowseTreeNode)e.Node;
                // Update runs before the node becomes current, so SearchIndex is read from the
                // node after its update.
                browseNode.Update();
            }
            else
            {
                browseNode = null;
            }
            this.BrowseTreeNode = browseNode;
            
        }
        #endregion

        #region メソッド

        /// <summary>
        /// プロパティの変更を通知する
        /// </summary>
        private void CallPropertyChangedEvent(string name)
        {
            if(PropertyChanged!=null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        #region インターフェイスイベント
        /// <summary>
        /// Raised after the PropertyChanged for SearchIndex, with empty EventArgs.
        /// </summary>
        public event EventHandler SearchIndexChanged;
        #endregion
    }
}
