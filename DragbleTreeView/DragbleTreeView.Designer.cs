namespace DragbleTreeView
{
	partial class DragbleTreeView
	{
		#region コンポーネント デザイナで生成されたコード

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.LineColor = System.Drawing.Color.Black;
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DragbleTreeView_DragDrop);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.DragbleTreeView_DragOver);
			this.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.DragbleTreeView_AfterLabelEdit);
			this.DragLeave += new System.EventHandler(this.DragbleTreeView_DragLeave);
			this.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.DragbleTreeView_NodeMouseClick);
			this.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.DragbleTreeView_ItemDrag);
			this.ResumeLayout(false);
		}

		#endregion
    }
}
