/*
 * A TreeView whose nodes can be dragged inside the same control to move or copy them. ItemDrag
 * starts the drag with the node itself as the data. Each DragOver picks an effect from the keys
 * and highlights the node under the cursor. It then checks the drop with IsDrag, expands the
 * target after a steady hover and scrolls its neighbours into view. DragDrop repeats the check,
 * raises DragingEvent, then detaches or clones the source and inserts it before the target or
 * under it. When IsOverlapNodeName is false, CreateNodeName keeps sibling names distinct on insert
 * and on label edit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DragbleTreeView
{
	public partial class DragbleTreeView : TreeView
	{
        /// <summary>
        /// When true, IsDrag by default drops onto a node that has no children into its child list
        /// instead of beside it.
        /// </summary>
        private bool _isDragChild = false;

        public DragbleTreeView()
        {
            InitializeComponent();
        }
        

        #region プロパティ
        /// <summary>
        /// When false, InsertNode renames new nodes and label edits are refused so that sibling
        /// texts stay distinct.
        /// </summary>
        private bool _isOverlapNodeName = true;
        public bool IsOverlapNodeName
        {
            get { return _isOverlapNodeName; }
            set { _isOverlapNodeName = value; }
        }

        /// <summary>
        /// When false, holding Ctrl no longer copies, so drags only move.
        /// </summary>
        private bool _isDragCopy = true;
        public bool IsDragCopy
        {
            get { return _isDragCopy; }
            set { _isDragCopy = value; }
        }

        public bool IsDragChild
        {
            get { return _isDragChild; }
            set { _isDragChild = value; }
        }
        #endregion

        #region Mouseイベント
        private void DragbleTreeView_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            // A right click selects the clicked node, so a context menu acts on that node.
            if ((e.Button & System.Windows.Forms.MouseButtons.Right) > 0 &&
                e.Node != null)
            {
                this.SelectedNode = e.Node;
            }
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Monoでは右クリックのメニューがNodeMouseClickより先に開くので、押した時点で選択する
            TreeNode node = this.GetNodeAt(e.Location);
            if ((e.Button & System.Windows.Forms.MouseButtons.Right) > 0 && node != null)
            {
                this.SelectedNode = node;
            }
            base.OnMouseDown(e);
        }
        private void DragbleTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The dragged node itself becomes the drag data; GetDragNode reads it back by the type
            // TreeNode.
            TreeNode node = (TreeNode)e.Item;
            this.SelectedNode = node;
            this.Focus();
            this.DoDragDrop(node, DragDropEffects.All);
        }
        #endregion

        #region Dragイベント
        private void DragbleTreeView_DragLeave(object sender, EventArgs e)
        {
            SetSelectBackColor(null);
        }
        private void DragbleTreeView_DragOver(object sender, DragEventArgs e)
        {
            // The effect from the keys is set first; the checks below can only lower it to None.
            SetDragDropEffect(e);

            // e.X and e.Y are screen coordinates, so they are converted to client coordinates
            // before the hit test.
            TreeNode dst = this.GetNodeAt(this.PointToClient(new Point(e.X, e.Y)));
            if (dst == null)
            {
                e.Effect = DragDropEffects.None;
            }
            SetSelectBackColor(dst);
            if (dst == null) return;

            TreeNode src = GetDragNode(e.Data);
            if (src != null)
            {
                bool isDropChild;
                // Only validity matters for the cursor here; isDropChild is worked out again at
                // the drop.
                if (!this.IsDrag(dst, src, e.Effect, out isDropChild))
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

            //ホバー時に自動で開く
            if (_prePosition == System.Windows.Forms.Cursor.Position)
			{
				_keepPosition++;
				if (_keepPosition > 10)
				{
					dst.Expand();
				}
			}
			else
			{
				_prePosition = System.Windows.Forms.Cursor.Position;
				_keepPosition = 0;
			}
			//可視化
			if (dst.PrevVisibleNode != null && !dst.PrevVisibleNode.IsVisible)
			{
				dst.PrevVisibleNode.EnsureVisible();
				_keepPosition = 0;
			}
			if (dst.NextVisibleNode != null && !dst.NextVisibleNode.IsVisible)
			{
				dst.NextVisibleNode.EnsureVisible();
				_keepPosition = 0;
			}
		}
		/// <summary>
		/// Cursor screen position at the last DragOver and the number of calls in a row at that
		/// position; only DragOver uses them.
		/// </summary>
		private Point _prePosition = new Point();
		int _keepPosition = 0;

		private void DragbleTreeView_DragDrop(object sender, DragEventArgs e)
        {
            // Each failed step throws, and the catch sets the effect to None; the highlight is
            // cleared either way.
            try
            {
                TreeNode src = GetDragNode(e.Data);
                if (src == null) throw new Exception();
                
                TreeNode dst = this.GetNodeAt(this.PointToClient(new Point(e.X, e.Y)));
                if (dst == null) throw new Exception();

                bool isDropChild;
                // The check runs again at the drop because IsDragEvent handlers decide placement
                // through isDropChild.
                if (!this.IsDrag(dst, src, e.Effect, out isDropChild))
					throw new Exception("ドラッグ出来ません｡");

				DragingEventArgs de = new DragingEventArgs(dst, src, e.Effect, isDropChild);

				// Handlers see the drop before the tree changes and may set CopyNode to choose the
				// node inserted on a copy.
				if (_DragingEvent != null)
				{
					_DragingEvent(this, de);
				}

                //移動
                TreeNode toNode;
				if ((e.Effect & DragDropEffects.Move) > 0)
				{
					toNode = src;
					// A move reinserts the same TreeNode instance after taking it out of its
					// current collection.
					this.SelectedNode = null;
					src.Remove();
				}
				else
				{
					if (de.CopyNode != null)
					{
						toNode = de.CopyNode;
					}
					else
					{
						// TreeNode.Clone copies the node together with its child nodes.
						toNode = (TreeNode)src.Clone();
					}
				}

                TreeNodeCollection nodes;
                if (isDropChild)
                {
                    nodes = dst.Nodes;
                }
                else
                {
                    if (dst.Parent != null)
                    {
                        nodes = dst.Parent.Nodes;
                    }
                    else
                    {
                        nodes = this.Nodes;
                    }
                }

                // dst.Index is read after src was removed, so in a move within one list it
                // reflects the shifted position. For a sibling drop the node lands just before
                // dst.
                InsertNode(nodes, dst.Index, toNode);
                SelectedNode = toNode;
            }
			catch (Exception)
			{
				e.Effect = DragDropEffects.None;
			}
            SetSelectBackColor(null);
        }

        private void SetDragDropEffect(DragEventArgs e)
        {
            TreeNode node = GetDragNode(e.Data);
            if (node == null) return;

            // In KeyState, bit 8 is Ctrl and bit 2 is the right mouse button, so dragging with the
            // right button gives no effect.
            if ((e.KeyState & 8) > 0 && this.IsDragCopy)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.Move;
            }
            if ((e.KeyState & 2) > 0)
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Walks every node, clears any colours on all except node, then highlights node; passing
        /// null clears all highlights.
        /// </summary>
        private void SetSelectBackColor(TreeNode node)
        {
            Foreach(n => {
                if (n == node) return;
                if (n.BackColor != Color.Empty)
                    n.BackColor = Color.Empty;
                if (n.ForeColor != Color.Empty)
                    n.ForeColor = Color.Empty;
            });
            if (node != null)
            {
                node.BackColor = SystemColors.Highlight;
                node.ForeColor = SystemColors.HighlightText;
            }
        }
        #endregion

        #region 編集
        private void DragbleTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (!IsOverlapNodeName)
            {
                TreeNode node = e.Node;
                // CreateNodeName returns the label unchanged only if no other sibling has that
                // text, so any clash cancels the edit.
                e.CancelEdit = e.Label != CreateNodeName((node.Parent == null) ? Nodes : node.Parent.Nodes, e.Label, node);
            }
        }
        #endregion

        #region ヘルパー
        private TreeNode GetDragNode(IDataObject data)
		{
			// Returns null when the data holds no TreeNode.
			return (TreeNode)data.GetData(typeof(TreeNode));
		}

        private bool IsDrag(TreeNode dst,TreeNode src,DragDropEffects eff,out bool isDropChild)
        {
            // By default only a leaf target takes the node as a child; IsDragEvent handlers may
            // change this.
            if (IsDragChild && dst.Nodes.Count == 0)
            {
                isDropChild = true;
            }
            else
            {
                isDropChild = false;
            }

			//親ノードかチェック
			if ((eff & DragDropEffects.Move) > 0)
			{
				TreeNode n = dst;
				while (n != null)
				{
					if (n == src) return false;
					n = n.Parent;
				}
			}

            //IsDragEvent
            if (_IsDragEvent != null)
            {
                // Handlers can veto the drop or change IsDropChild, and the changed value is
                // passed back to the caller.
                IsDragEventArgs isde = new IsDragEventArgs(dst,src,eff);
                isde.IsDropChild = isDropChild;
                _IsDragEvent(this, isde);
                if (isde.Cancel) return false;
                isDropChild = isde.IsDropChild;
            }

			return true;
		}
        #endregion

        #region 公開
        public void AddNode(TreeNodeCollection nodeCollection, TreeNode node)
        {
            // Appends at the end, with the same renaming as InsertNode.
            InsertNode(nodeCollection, nodeCollection.Count, node);
        }
        public void InsertNode(TreeNodeCollection nodeCollection, int index, TreeNode node)
        {
            // null is passed as the node to skip, so every existing entry counts as a clash.
            if (!IsOverlapNodeName)
            {
                node.Text = CreateNodeName(nodeCollection, node.Text, null);
            }
            nodeCollection.Insert(index, node);
        }

        /// <summary>
        /// Returns name if no entry other than node has that text. Otherwise it tries name(1),
        /// name(2) and so on, scanning again from the start after each clash. With siblings "A" and
        /// "A(1)", "A" becomes "A(2)". Braces are doubled so String.Format keeps them literally.
        /// </summary>
        public static string CreateNodeName(System.Collections.IList nodes, string name, TreeNode node)
        {
            string iname = name;
            int cnt = 1;
            string text = (iname ?? "").Replace("{", "{{").Replace("}", "}}") + "({0})";

            int i = 0;
            while (nodes.Count != i)
            {
                if (node != null && node == ((TreeNode)nodes[i]))
                {
                    i++;
                }
                else if (iname == ((TreeNode)nodes[i]).Text)
                {
                    iname = String.Format(text, cnt++);
                    i = 0;
                }
                else
                {
                    i++;
                }
            }
            return iname;
        }
        #endregion

        #region foreach
        public delegate void ForeachHandler(TreeNode node);

        /// <summary>
        /// Depth-first pre-order: each node is handled before its children.
        /// </summary>
        private void Foreach(TreeNodeCollection nodes, ForeachHandler handler)
        {
            foreach (TreeNode node in nodes)
            {
                handler(node);
                Foreach(node.Nodes, handler);
            }
        }

        public void Foreach(ForeachHandler handler)
        {
            Foreach(this.Nodes, handler);
        }
        #endregion

        #region イベント
        /// <summary>
        /// Arguments of DragingEvent, which DragDrop raises after validation and before the tree
        /// changes.
        /// </summary>
        public class DragingEventArgs : EventArgs
		{
			private TreeNode _dstNode;
			private TreeNode _srcNode;
			private DragDropEffects _effect;
            private bool _isDropChild = false;

            /// <summary>
            /// A handler sets this to supply the node inserted on a copy drop; when it stays null,
            /// SrcNode is cloned.
            /// </summary>
            public TreeNode CopyNode;

			public DragingEventArgs(TreeNode dst,TreeNode src,DragDropEffects eff,bool isChild)
			{
				this.DstNode = dst;
				this.SrcNode = src;
				this.Effect = eff;
                this.CopyNode = null;
                this.IsDropChild = isChild;
            }

			public TreeNode DstNode
			{
				get { return _dstNode; }
				private set { _dstNode = value; }
			}
			public TreeNode SrcNode
			{
				get { return _srcNode; }
				private set { _srcNode = value; }
			}
			public DragDropEffects Effect
			{
				get { return _effect; }
				private set { _effect = value; }
			}
            public bool IsDropChild
            {
                get { return _isDropChild; }
                private set { _isDropChild = value; }
            }
		}
		public delegate void DragingEventHandler(object sender, DragingEventArgs e);

        /// <summary>
        /// Cancelable arguments of IsDragEvent, which IsDrag raises on every DragOver and again at
        /// the drop.
        /// </summary>
        public class IsDragEventArgs : System.ComponentModel.CancelEventArgs
        {
            private TreeNode _dstNode;
            private TreeNode _srcNode;
            private DragDropEffects _effect;
            /// <summary>
            /// Writable so a handler can choose a drop into DstNode or beside it.
            /// </summary>
            public bool IsDropChild;

            public TreeNode DstNode
            {
                get { return _dstNode; }
                private set { _dstNode = value; }
            }
            public TreeNode SrcNode
            {
                get { return _srcNode; }
                private set { _srcNode = value; }
            }
            public DragDropEffects Effect
            {
                get { return _effect; }
                private set { _effect = value; }
            }

            public IsDragEventArgs(TreeNode dst, TreeNode src, DragDropEffects eff)
            {
                this.DstNode = dst;
                this.SrcNode = src;
                this.Effect = eff;
                this.IsDropChild = false;
            }

            public IsDragEventArgs(TreeNode dst, TreeNode src,DragDropEffects eff, bool child)
            {
                this.DstNode = dst;
                this.SrcNode = src;
                this.Effect = eff;
                this.IsDropChild = child;
            }
        }
        public delegate void IsDragEventHandler(object sender, IsDragEventArgs e);


		/// <summary>
		/// The event raised by DragDrop; it is null while no handler is attached, and the drop then
		/// proceeds directly.
		/// </summary>
		private DragingEventHandler _DragingEvent;
		public event DragingEventHandler DragingEvent
		{
			add { _DragingEvent += value; }
			remove { _DragingEvent -= value; }
		}

        /// <summary>
        /// The event raised by IsDrag; when no handler is attached, every drop that passes the
        /// ancestor check is allowed.
        /// </summary>
        private IsDragEventHandler _IsDragEvent;
        public event IsDragEventHandler IsDragEvent
        {
            add { _IsDragEvent += value; }
            remove { _IsDragEvent -= value; }
        }
        #endregion
    }
}
