/*
 * Implements the main window: a tree of requests, groups, folders and carts on the left, a request
 * editor and a result grid on the right, and two item detail panels. Selecting a tree node runs
 * UpdateSelect, which sets CurrentListItem. That attaches the node's BindingList to CurrentList,
 * which copies every item into dataTable1 and keeps the table in step through
 * ListChangedEventHandler, while the grid reads the table through bindingSource_AmazonItem.
 * Choosing a grid row sets LookUpItem, which queues a detail lookup whose result
 * ItemLookupComplete pushes to both panels. Layout and view settings are read from the option
 * object in MainForm_Load and written back by OptionSave when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AmazonCheck.Amazon;
using System.Diagnostics;
using RenvoVo.InformationSearchSystem;
using System.Reflection;


namespace AmazonCheck
{
    /// <summary>
    /// メインウィンドウ
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>項目とノードのソート用</summary>
        public class TreeViewItemComparer : System.Collections.IComparer
        {
            //ソートモード定義
            public enum SortMode
            {
                CountUp,
                CountDown,
                Up,
                Down,
                Type,
                Non,
            }

            /// <summary>
            /// Fixed at construction; Compare reads it on every call, so one comparer instance
            /// sorts by a single rule.
            /// </summary>
            private SortMode _mode;

            public TreeViewItemComparer(SortMode mode)
            {
                _mode = mode;
            }

            //x と y の値と等しい場合は 0 を返します。
            //x の値が y の値より小さい場合は 0 よりも小さい数値を返します。
            //x の値が y の値より大きい場合は 0 よりも大きい数値を返します。
            public int Compare(object x, object y)
            {
                // Each argument is cast to TreeNode and then converted to ItemBase, so the
                // comparer only works on nodes of the request tree; any other object throws
                // InvalidCastException.
                ItemBase[] items = new ItemBase[] { (ItemBase)(TreeNode)x, (ItemBase)(TreeNode)y };
                int[] counts = new int[2];
                // Only RequestItem nodes have a count; groups, folders and carts count as 0, so in
                // the count modes they sort together with empty requests.
                counts[0] = (items[0] is RequestItem) ? ((RequestItem)items[0]).ItemCount : 0;
                counts[1] = (items[1] is RequestItem) ? ((RequestItem)items[1]).ItemCount : 0;

                switch (_mode)
                {
                    case SortMode.CountUp:
                        {
                            // Ascending by count: 3 against 10 gives a negative result, so the
                            // node with 3 items comes first; CountDown swaps the operands to
                            // reverse this.
                            return counts[0].CompareTo(counts[1]);
                        }
                    case SortMode.CountDown:
                        {
                            return counts[1].CompareTo(counts[0]);
                        }
                    case SortMode.Up:
                        {
                            // Titles are compared with string.CompareTo, which is
                            // culture-sensitive; Down swaps the operands to give the reverse
                            // order.
                            return items[0].Title.CompareTo(items[1].Title);
                        }
                    case SortMode.Down:
                        {
                            return items[1].Title.CompareTo(items[0].Title);
                        }
                    case SortMode.Type:
                        {
                            int[] sortIndex = new int[2];
                            // Rank by kind: ItemGroup 3, Cart 2, GoodsFolder 1, anything else 0.
                            // The type tests run in that order, so an object that matches several
                            // takes the first rank it matches.
                            sortIndex[0] = (items[0] is ItemGroup) ? 3 :
                                           (items[0] is Cart) ? 2 :
                                           (items[0] is GoodsFolder) ? 1 : 0;
                            sortIndex[1] = (items[1] is ItemGroup) ? 3 :
                                           (items[1] is Cart) ? 2 :
                                           (items[1] is GoodsFolder) ? 1 : 0;

                            // A higher rank sorts first. A group (3) against a folder (1) returns
                            // -1, putting the group above the folder; equal ranks return 0 and
                            // keep no particular order.
                            if (sortIndex[0] > sortIndex[1])
                            {
                                return -1;
                            }
                            else if (sortIndex[0] < sortIndex[1])
                            {
                                return 1;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                }
                // Reached by SortMode.Non and by any value not handled above; every pair then
                // compares equal.
                return 0;
            }
        }


        #region ウィンドウ
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip_Main;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_File;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Print;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_PrintPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Close;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Tool;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Option;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Help;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Version;
        private System.Windows.Forms.ToolStrip toolStrip_Main;
        private System.Windows.Forms.ToolStripButton toolStripButton_Print;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripButton toolStripButton_SearchRequest;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton_Help;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.SplitContainer splitContainer_Center;
        private System.Windows.Forms.SplitContainer splitContainer_Right;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Request;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Search;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Delete;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Sort;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_UpSort;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_DownSort;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TypeSort;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AddRequest;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AddGroup;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ItemCount;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Status;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Message;
        private System.Windows.Forms.SplitContainer splitContainer_Left;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_List;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ListCopy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_OpenPage;
        private System.Windows.Forms.ToolStripButton toolStripButton_CancelAllRequest;
        /// <summary>
        /// The nodes in this tree are ItemBase objects, which is what SelectRequest, DrawNode and
        /// the drag handlers convert them back to.
        /// </summary>
        private DragbleTreeView.DragbleTreeView dragbleTreeView1;
        private ToolStripButton toolStripButton_Cart;
        private ToolStripButton toolStripButton_Page;
        private ToolStripButton toolStripButton_Amazon;
        private ToolStripMenuItem toolStripMenuItem_Cart;
        private SplitContainer splitContainer_Search;
        private ToolStrip toolStrip_Editor;
        private ToolStripButton toolStripButton_SearchEditer;
        private ToolStripButton toolStripButton_New;
        private ToolStripButton toolStripButton_Save;
        /// <summary>
        /// The item grid; CellPainting reads its IsCreateImage flag to decide when thumbnails may
        /// be loaded.
        /// </summary>
        private AmazonItemListView dataGridView1;
        private ItemLookupPanel itemLookupPanel_Second;
        private ToolStripMenuItem toolStripMenuItem_CountUpSort;
        private ToolStripMenuItem toolStripMenuItem_CountDownSort;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItem_AddGoodsFolder;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem toolStripMenuItem_DeleteItem;
        private ToolStripButton toolStripButton_NewRequest;
        private ToolStripButton toolStripButton_OpenRequest;
        private ToolStripButton toolStripButton_SaveRequest;
        private ToolStripButton toolStripButton_Copy;
        private ToolStripButton toolStripButton_Delete;
        private ToolStripMenuItem toolStripMenuItem_Clear;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton toolStripButton_DataGridListView;
        private ToolStripButton toolStripButton_ThumbnailView;
        private ToolStripButton toolStripButton_ThumbnailListView;
        private ToolStripMenuItem toolStripMenuItem_AddCart;
        private ToolStripButton toolStripButton_Panel2Visible;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton toolStripButton_Panel1Visible;
        private ToolStripButton toolStripButton_Panel2Spliter;
        private ToolStripButton toolStripButton_Panel2Replace;
        private ItemLookupPanel itemLookupPanel_First;
        private RequestEditor requestEditor1;
        private ToolStripButton toolStripButton_SearchEditerCancel;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem toolStripMenuItem_SearchCancel;
        private ToolStripButton toolStripButton_EditerSpliter;
        private ToolStripButton toolStripButton_Edit;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripStatusLabel toolStripStatusLabel_Update;
        private ToolStripMenuItem toolStripMenuItem_UpdateCheck;
        private ToolStripMenuItem toolStripMenuItem_UpdateCheck_Default;
        private ToolStripMenuItem toolStripMenuItem_UpdateCheck_Enable;
        private ToolStripMenuItem toolStripMenuItem_UpdateCheck_Disable;
        private ToolStripMenuItem toolStripMenuItem_Check;
        private ToolStripButton toolStripButton_Check;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem toolStripMenuItem_Ignore;
        /// <summary>
        /// dataSet1 and dataTable1 hold a row-by-row copy of CurrentList, and the grid binds to
        /// them through bindingSource_AmazonItem rather than to the list itself.
        /// </summary>
        private DataSet dataSet1;
        private DataTable dataTable1;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        private DataColumn dataColumn5;
        private DataColumn dataColumn6;
        private DataColumn dataColumn7;
        private DataColumn dataColumn8;
        private DataColumn dataColumn9;
        private DataColumn dataColumn10;
        private BindingSource bindingSource_AmazonItem;
        private DataColumn dataColumn11;
        private DataColumn dataColumn12;
        private ToolStripButton toolStripButton_Ignore;
        private DataGridViewButtonColumn Column_Image;
        private DataGridViewTextBoxColumn titleDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn createrDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn priceDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn amazonPriceDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn sellerNameDateDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn publicationDateDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn publisherDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn amazonStockDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn asinDataGridViewTextBoxColumn;
        private ToolStripMenuItem toolStripMenuItem_VisibleIgnore;
        private ToolStripSeparator toolStripSeparator15;



        /// <summary>
        /// Disposes the designer container, which owns the two context menus and the binding source
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their events. Notable settings: the tree is OwnerDrawText,
        /// so dragbleTreeView1_DrawNode draws every label. Each grid column has Programmatic sort
        /// mode, so sorting only happens through dataGridView1_ColumnHeaderMouseClick. The binding
        /// source reads Table1 of dataSet1, whose column names match the grid columns'
        /// DataPropertyName values. Several buttons start disabled until a selection enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStrip_Main = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem_File = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_PrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_Close = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Tool = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Option = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Version = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip_Main = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_NewRequest = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_OpenRequest = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_SaveRequest = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Print = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_DataGridListView = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_ThumbnailListView = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_ThumbnailView = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Panel1Visible = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Panel2Visible = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Panel2Spliter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Panel2Replace = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Edit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_EditerSpliter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_SearchRequest = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Check = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_CancelAllRequest = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Cart = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Page = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Copy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Ignore = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Delete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Amazon = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Help = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_ItemCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_Update = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_Message = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer_Center = new System.Windows.Forms.SplitContainer();
            this.splitContainer_Left = new System.Windows.Forms.SplitContainer();
            this.dragbleTreeView1 = new DragbleTreeView.DragbleTreeView();
            this.contextMenuStrip_Request = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_Search = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Check = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SearchCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Clear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Sort = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_UpSort = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_DownSort = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_CountUpSort = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_CountDownSort = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_TypeSort = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_UpdateCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_UpdateCheck_Default = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_UpdateCheck_Enable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_UpdateCheck_Disable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_AddRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_AddGoodsFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_AddCart = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_AddGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.itemLookupPanel_First = new ItemLookupPanel();
            this.splitContainer_Search = new System.Windows.Forms.SplitContainer();
            this.requestEditor1 = new RequestEditor();
            this.toolStrip_Editor = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_SearchEditer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_SearchEditerCancel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_New = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Save = new System.Windows.Forms.ToolStripButton();
            this.splitContainer_Right = new System.Windows.Forms.SplitContainer();
            this.itemLookupPanel_Second = new ItemLookupPanel();
            this.dataGridView1 = new AmazonItemListView();
            this.Column_Image = new System.Windows.Forms.DataGridViewButtonColumn();
            this.titleDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.createrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.priceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.amazonPriceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sellerNameDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.publicationDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.publisherDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.amazonStockDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.asinDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip_List = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_ListCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_Cart = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_OpenPage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_Ignore = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_DeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSource_AmazonItem = new System.Windows.Forms.BindingSource(this.components);
            this.dataSet1 = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn11 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_VisibleIgnore = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip_Main.SuspendLayout();
            this.toolStrip_Main.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer_Center.Panel1.SuspendLayout();
            this.splitContainer_Center.Panel2.SuspendLayout();
            this.splitContainer_Center.SuspendLayout();
            this.splitContainer_Left.Panel1.SuspendLayout();
            this.splitContainer_Left.Panel2.SuspendLayout();
            this.splitContainer_Left.SuspendLayout();
            this.contextMenuStrip_Request.SuspendLayout();
            this.splitContainer_Search.Panel1.SuspendLayout();
            this.splitContainer_Search.Panel2.SuspendLayout();
            this.splitContainer_Search.SuspendLayout();
            this.toolStrip_Editor.SuspendLayout();
            this.splitContainer_Right.Panel1.SuspendLayout();
            this.splitContainer_Right.Panel2.SuspendLayout();
            this.splitContainer_Right.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip_List.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource_AmazonItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip_Main
            // 
            this.menuStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_File,
            this.toolStripMenuItem_Tool,
            this.toolStripMenuItem_Help});
            this.menuStrip_Main.Location = new System.Drawing.Point(0, 0);
            this.menuStrip_Main.Name = "menuStrip_Main";
            this.menuStrip_Main.Size = new System.Drawing.Size(647, 24);
            this.menuStrip_Main.TabIndex = 9;
            this.menuStrip_Main.Text = "menuStrip1";
            // 
            // toolStripMenuItem_File
            // 
            this.toolStripMenuItem_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Print,
            this.toolStripMenuItem_PrintPreview,
            this.toolStripSeparator10,
            this.toolStripMenuItem_Close});
            this.toolStripMenuItem_File.Name = "toolStripMenuItem_File";
            this.toolStripMenuItem_File.Size = new System.Drawing.Size(66, 20);
            this.toolStripMenuItem_File.Text = "ファイル(&F)";
            // 
            // toolStripMenuItem_Print
            // 
            this.toolStripMenuItem_Print.Enabled = false;
            this.toolStripMenuItem_Print.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem_Print.Image")));
            this.toolStripMenuItem_Print.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItem_Print.Name = "toolStripMenuItem_Print";
            this.toolStripMenuItem_Print.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem_Print.Text = "印刷(&P)";
            // 
            // toolStripMenuItem_PrintPreview
            // 
            this.toolStripMenuItem_PrintPreview.Enabled = false;
            this.toolStripMenuItem_PrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem_PrintPreview.Image")));
            this.toolStripMenuItem_PrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItem_PrintPreview.Name = "toolStripMenuItem_PrintPreview";
            this.toolStripMenuItem_PrintPreview.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem_PrintPreview.Text = "印刷プレビュー(&V)";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(157, 6);
            // 
            // toolStripMenuItem_Close
            // 
            this.toolStripMenuItem_Close.Name = "toolStripMenuItem_Close";
            this.toolStripMenuItem_Close.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem_Close.Tag = "Close";
            this.toolStripMenuItem_Close.Text = "終了(&X)";
            this.toolStripMenuItem_Close.Click += new System.EventHandler(this.toolStripMenuItem_Close_Click);
            // 
            // toolStripMenuItem_Tool
            // 
            this.toolStripMenuItem_Tool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_VisibleIgnore,
            this.toolStripSeparator15,
            this.toolStripMenuItem_Option});
            this.toolStripMenuItem_Tool.Name = "toolStripMenuItem_Tool";
            this.toolStripMenuItem_Tool.Size = new System.Drawing.Size(61, 20);
            this.toolStripMenuItem_Tool.Text = "ツール(&T)";
            // 
            // toolStripMenuItem_Option
            // 
            this.toolStripMenuItem_Option.Name = "toolStripMenuItem_Option";
            this.toolStripMenuItem_Option.Size = new System.Drawing.Size(182, 22);
            this.toolStripMenuItem_Option.Tag = "Option";
            this.toolStripMenuItem_Option.Text = "オプション(&O)";
            this.toolStripMenuItem_Option.Click += new System.EventHandler(this.toolStripMenuItem_Option_Click);
            // 
            // toolStripMenuItem_Help
            // 
            this.toolStripMenuItem_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Version});
            this.toolStripMenuItem_Help.Name = "toolStripMenuItem_Help";
            this.toolStripMenuItem_Help.Size = new System.Drawing.Size(62, 20);
            this.toolStripMenuItem_Help.Text = "ヘルプ(&H)";
            // 
            // toolStripMenuItem_Version
            // 
            this.toolStripMenuItem_Version.Name = "toolStripMenuItem_Version";
            this.toolStripMenuItem_Version.Size = new System.Drawing.Size(167, 22);
            this.toolStripMenuItem_Version.Tag = "Version";
            this.toolStripMenuItem_Version.Text = "バージョン情報(&A)...";
            this.toolStripMenuItem_Version.Click += new System.EventHandler(this.toolStripMenuItem_Version_Click);
            // 
            // toolStrip_Main
            // 
            this.toolStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_NewRequest,
            this.toolStripButton_OpenRequest,
            this.toolStripButton_SaveRequest,
            this.toolStripButton_Print,
            this.toolStripSeparator,
            this.toolStripButton_DataGridListView,
            this.toolStripButton_ThumbnailListView,
            this.toolStripButton_ThumbnailView,
            this.toolStripSeparator14,
            this.toolStripButton_Panel1Visible,
            this.toolStripButton_Panel2Visible,
            this.toolStripButton_Panel2Spliter,
            this.toolStripButton_Panel2Replace,
            this.toolStripSeparator7,
            this.toolStripButton_Edit,
            this.toolStripButton_EditerSpliter,
            this.toolStripSeparator13,
            this.toolStripButton_SearchRequest,
            this.toolStripButton_Check,
            this.toolStripButton_CancelAllRequest,
            this.toolStripSeparator1,
            this.toolStripButton_Cart,
            this.toolStripButton_Page,
            this.toolStripButton_Copy,
            this.toolStripButton_Ignore,
            this.toolStripButton_Delete,
            this.toolStripSeparator11,
            this.toolStripButton_Amazon,
            this.toolStripButton_Help});
            this.toolStrip_Main.Location = new System.Drawing.Point(0, 24);
            this.toolStrip_Main.Name = "toolStrip_Main";
            this.toolStrip_Main.Size = new System.Drawing.Size(647, 25);
            this.toolStrip_Main.TabIndex = 11;
            this.toolStrip_Main.Text = "toolStrip1";
            // 
            // toolStripButton_NewRequest
            // 
            this.toolStripButton_NewRequest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_NewRequest.Enabled = false;
            this.toolStripButton_NewRequest.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_NewRequest.Image")));
            this.toolStripButton_NewRequest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_NewRequest.Name = "toolStripButton_NewRequest";
            this.toolStripButton_NewRequest.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_NewRequest.Text = "新規作成(&N)";
            // 
            // toolStripButton_OpenRequest
            // 
            this.toolStripButton_OpenRequest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_OpenRequest.Enabled = false;
            this.toolStripButton_OpenRequest.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_OpenRequest.Image")));
            this.toolStripButton_OpenRequest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_OpenRequest.Name = "toolStripButton_OpenRequest";
            this.toolStripButton_OpenRequest.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_OpenRequest.Text = "開く(&O)";
            // 
            // toolStripButton_SaveRequest
            // 
            this.toolStripButton_SaveRequest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_SaveRequest.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_SaveRequest.Image")));
            this.toolStripButton_SaveRequest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_SaveRequest.Name = "toolStripButton_SaveRequest";
            this.toolStripButton_SaveRequest.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_SaveRequest.Text = "上書き保存(&S)";
            this.toolStripButton_SaveRequest.Click += new System.EventHandler(this.toolStripButton_SaveRequest_Click);
            // 
            // toolStripButton_Print
            // 
            this.toolStripButton_Print.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Print.Enabled = false;
            this.toolStripButton_Print.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Print.Image")));
            this.toolStripButton_Print.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Print.Name = "toolStripButton_Print";
            this.toolStripButton_Print.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Print.Text = "印刷(&P)";
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_DataGridListView
            // 
            this.toolStripButton_DataGridListView.Checked = true;
            this.toolStripButton_DataGridListView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButton_DataGridListView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_DataGridListView.Image = global::AmazonCheck.Properties.Resources.ListView;
            this.toolStripButton_DataGridListView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_DataGridListView.Name = "toolStripButton_DataGridListView";
            this.toolStripButton_DataGridListView.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_DataGridListView.Text = "リストビュー";
            this.toolStripButton_DataGridListView.Click += new System.EventHandler(this.toolStripButton_DataGridListView_Click);
            // 
            // toolStripButton_ThumbnailListView
            // 
            this.toolStripButton_ThumbnailListView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_ThumbnailListView.Image = global::AmazonCheck.Properties.Resources.ThumbnailList;
            this.toolStripButton_ThumbnailListView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_ThumbnailListView.Name = "toolStripButton_ThumbnailListView";
            this.toolStripButton_ThumbnailListView.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_ThumbnailListView.Text = "サムネイルリストビュー";
            this.toolStripButton_ThumbnailListView.Click += new System.EventHandler(this.toolStripButton_ThumbnailListView_Click);
            // 
            // toolStripButton_ThumbnailView
            // 
            this.toolStripButton_ThumbnailView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_ThumbnailView.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_ThumbnailView.Image")));
            this.toolStripButton_ThumbnailView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_ThumbnailView.Name = "toolStripButton_ThumbnailView";
            this.toolStripButton_ThumbnailView.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_ThumbnailView.Text = "サムネイルビュー";
            this.toolStripButton_ThumbnailView.Visible = false;
            this.toolStripButton_ThumbnailView.Click += new System.EventHandler(this.toolStripButton_ThumbnailView_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_Panel1Visible
            // 
            this.toolStripButton_Panel1Visible.Checked = true;
            this.toolStripButton_Panel1Visible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButton_Panel1Visible.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Panel1Visible.Image = global::AmazonCheck.Properties.Resources.panel1;
            this.toolStripButton_Panel1Visible.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Panel1Visible.Name = "toolStripButton_Panel1Visible";
            this.toolStripButton_Panel1Visible.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Panel1Visible.Text = "情報パネル①表示切替";
            this.toolStripButton_Panel1Visible.Click += new System.EventHandler(this.toolStripButton_Panel1Visible_Click);
            // 
            // toolStripButton_Panel2Visible
            // 
            this.toolStripButton_Panel2Visible.Checked = true;
            this.toolStripButton_Panel2Visible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButton_Panel2Visible.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Panel2Visible.Image = global::AmazonCheck.Properties.Resources.panel2;
            this.toolStripButton_Panel2Visible.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Panel2Visible.Name = "toolStripButton_Panel2Visible";
            this.toolStripButton_Panel2Visible.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Panel2Visible.Text = "情報パネル②表示切替";
            this.toolStripButton_Panel2Visible.Click += new System.EventHandler(this.toolStripButton_Panel2Visible_Click);
            // 
            // toolStripButton_Panel2Spliter
            // 
            this.toolStripButton_Panel2Spliter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Panel2Spliter.Image = global::AmazonCheck.Properties.Resources.panelVertical;
            this.toolStripButton_Panel2Spliter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Panel2Spliter.Name = "toolStripButton_Panel2Spliter";
            this.toolStripButton_Panel2Spliter.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Panel2Spliter.Text = "情報パネル②縦横切り替え";
            this.toolStripButton_Panel2Spliter.ToolTipText = "情報パネル②縦横切り替え";
            this.toolStripButton_Panel2Spliter.Click += new System.EventHandler(this.toolStripButton_Panel2Spliter_Click);
            // 
            // toolStripButton_Panel2Replace
            // 
            this.toolStripButton_Panel2Replace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Panel2Replace.Image = global::AmazonCheck.Properties.Resources.panelPosition;
            this.toolStripButton_Panel2Replace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Panel2Replace.Name = "toolStripButton_Panel2Replace";
            this.toolStripButton_Panel2Replace.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Panel2Replace.Text = "情報パネル②入れ替え";
            this.toolStripButton_Panel2Replace.Click += new System.EventHandler(this.toolStripButton_Panel2Replace_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_Edit
            // 
            this.toolStripButton_Edit.Checked = true;
            this.toolStripButton_Edit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButton_Edit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Edit.Image = global::AmazonCheck.Properties.Resources.Edit;
            this.toolStripButton_Edit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Edit.Name = "toolStripButton_Edit";
            this.toolStripButton_Edit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Edit.Text = "検索条件編集作成";
            this.toolStripButton_Edit.ToolTipText = "検索条件編集作成";
            this.toolStripButton_Edit.Click += new System.EventHandler(this.toolStripButton_Edit_Click);
            // 
            // toolStripButton_EditerSpliter
            // 
            this.toolStripButton_EditerSpliter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_EditerSpliter.Image = global::AmazonCheck.Properties.Resources.panelHorizontal;
            this.toolStripButton_EditerSpliter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_EditerSpliter.Name = "toolStripButton_EditerSpliter";
            this.toolStripButton_EditerSpliter.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_EditerSpliter.Text = "検索条件編集フォーム縦横切り替え";
            this.toolStripButton_EditerSpliter.Click += new System.EventHandler(this.toolStripButton_EditerSpliter_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_SearchRequest
            // 
            this.toolStripButton_SearchRequest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_SearchRequest.Image = global::AmazonCheck.Properties.Resources.searchweb;
            this.toolStripButton_SearchRequest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_SearchRequest.Name = "toolStripButton_SearchRequest";
            this.toolStripButton_SearchRequest.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_SearchRequest.Text = "現在選択中のリクエストを検索";
            this.toolStripButton_SearchRequest.Click += new System.EventHandler(this.toolStripButton_SearchRequest_Click);
            // 
            // toolStripButton_Check
            // 
            this.toolStripButton_Check.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Check.Image = global::AmazonCheck.Properties.Resources.InternetTime;
            this.toolStripButton_Check.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Check.Name = "toolStripButton_Check";
            this.toolStripButton_Check.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Check.Text = "現在選択中のリクエストで新作チェック";
            this.toolStripButton_Check.Click += new System.EventHandler(this.toolStripButton_Check_Click);
            // 
            // toolStripButton_CancelAllRequest
            // 
            this.toolStripButton_CancelAllRequest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_CancelAllRequest.Image = global::AmazonCheck.Properties.Resources.Cancel;
            this.toolStripButton_CancelAllRequest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_CancelAllRequest.Name = "toolStripButton_CancelAllRequest";
            this.toolStripButton_CancelAllRequest.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_CancelAllRequest.Text = "全リクエストの中止";
            this.toolStripButton_CancelAllRequest.Click += new System.EventHandler(this.toolStripButton_CancelAllRequest_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_Cart
            // 
            this.toolStripButton_Cart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Cart.Enabled = false;
            this.toolStripButton_Cart.Image = global::AmazonCheck.Properties.Resources.Cartb;
            this.toolStripButton_Cart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Cart.Name = "toolStripButton_Cart";
            this.toolStripButton_Cart.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Cart.Text = "選択中の商品をカートに入れる";
            this.toolStripButton_Cart.Click += new System.EventHandler(this.toolStripButton_Cart_Click);
            // 
            // toolStripButton_Page
            // 
            this.toolStripButton_Page.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Page.Enabled = false;
            this.toolStripButton_Page.Image = global::AmazonCheck.Properties.Resources.html;
            this.toolStripButton_Page.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Page.Name = "toolStripButton_Page";
            this.toolStripButton_Page.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Page.Text = "選択中の商品の詳細ページへ";
            this.toolStripButton_Page.Click += new System.EventHandler(this.toolStripButton_Page_Click);
            // 
            // toolStripButton_Copy
            // 
            this.toolStripButton_Copy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Copy.Enabled = false;
            this.toolStripButton_Copy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Copy.Image")));
            this.toolStripButton_Copy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Copy.Name = "toolStripButton_Copy";
            this.toolStripButton_Copy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Copy.Text = "選択中の項目のコピー(&C)";
            this.toolStripButton_Copy.Click += new System.EventHandler(this.toolStripButton_Copy_Click);
            // 
            // toolStripButton_Ignore
            // 
            this.toolStripButton_Ignore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Ignore.Enabled = false;
            this.toolStripButton_Ignore.Image = global::AmazonCheck.Properties.Resources.kesigomu;
            this.toolStripButton_Ignore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Ignore.Name = "toolStripButton_Ignore";
            this.toolStripButton_Ignore.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Ignore.Text = "選択中の商品の無視";
            this.toolStripButton_Ignore.Click += new System.EventHandler(this.toolStripButton_Ignore_Click);
            // 
            // toolStripButton_Delete
            // 
            this.toolStripButton_Delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Delete.Enabled = false;
            this.toolStripButton_Delete.Image = global::AmazonCheck.Properties.Resources.delete;
            this.toolStripButton_Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Delete.Name = "toolStripButton_Delete";
            this.toolStripButton_Delete.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Delete.Text = "選択中の商品の削除(&D)";
            this.toolStripButton_Delete.ToolTipText = "選択中の商品の削除(D)";
            this.toolStripButton_Delete.Click += new System.EventHandler(this.toolStripButton_Delete_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_Amazon
            // 
            this.toolStripButton_Amazon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Amazon.Image = global::AmazonCheck.Properties.Resources.favicon;
            this.toolStripButton_Amazon.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Amazon.Name = "toolStripButton_Amazon";
            this.toolStripButton_Amazon.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Amazon.Text = "amazon..jpへ";
            this.toolStripButton_Amazon.Click += new System.EventHandler(this.toolStripButton_Amazon_Click);
            // 
            // toolStripButton_Help
            // 
            this.toolStripButton_Help.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Help.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Help.Image")));
            this.toolStripButton_Help.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Help.Name = "toolStripButton_Help";
            this.toolStripButton_Help.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Help.Text = "ヘルプ(&L)";
            this.toolStripButton_Help.Click += new System.EventHandler(this.toolStripButton_Help_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_ItemCount,
            this.toolStripStatusLabel_Update,
            this.toolStripStatusLabel_Status,
            this.toolStripStatusLabel_Message});
            this.statusStrip1.Location = new System.Drawing.Point(0, 362);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(647, 22);
            this.statusStrip1.TabIndex = 12;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel_ItemCount
            // 
            this.toolStripStatusLabel_ItemCount.AutoSize = false;
            this.toolStripStatusLabel_ItemCount.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_ItemCount.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabel_ItemCount.Name = "toolStripStatusLabel_ItemCount";
            this.toolStripStatusLabel_ItemCount.Size = new System.Drawing.Size(60, 17);
            this.toolStripStatusLabel_ItemCount.Text = "0Item";
            // 
            // toolStripStatusLabel_Update
            // 
            this.toolStripStatusLabel_Update.AutoSize = false;
            this.toolStripStatusLabel_Update.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_Update.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabel_Update.Name = "toolStripStatusLabel_Update";
            this.toolStripStatusLabel_Update.Size = new System.Drawing.Size(170, 17);
            this.toolStripStatusLabel_Update.Text = "最終更新 : 2007/04/06 01:23";
            this.toolStripStatusLabel_Update.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_Status
            // 
            this.toolStripStatusLabel_Status.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_Status.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabel_Status.Image = global::AmazonCheck.Properties.Resources.status_stop;
            this.toolStripStatusLabel_Status.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabel_Status.Name = "toolStripStatusLabel_Status";
            this.toolStripStatusLabel_Status.Size = new System.Drawing.Size(49, 17);
            // 
            // toolStripStatusLabel_Message
            // 
            this.toolStripStatusLabel_Message.AutoSize = false;
            this.toolStripStatusLabel_Message.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_Message.Name = "toolStripStatusLabel_Message";
            this.toolStripStatusLabel_Message.Size = new System.Drawing.Size(353, 17);
            this.toolStripStatusLabel_Message.Spring = true;
            this.toolStripStatusLabel_Message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitContainer_Center
            // 
            this.splitContainer_Center.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Center.Location = new System.Drawing.Point(0, 49);
            this.splitContainer_Center.Name = "splitContainer_Center";
            // 
            // splitContainer_Center.Panel1
            // 
            this.splitContainer_Center.Panel1.Controls.Add(this.splitContainer_Left);
            // 
            // splitContainer_Center.Panel2
            // 
            this.splitContainer_Center.Panel2.Controls.Add(this.splitContainer_Search);
            this.splitContainer_Center.Size = new System.Drawing.Size(647, 313);
            this.splitContainer_Center.SplitterDistance = 200;
            this.splitContainer_Center.TabIndex = 14;
            // 
            // splitContainer_Left
            // 
            this.splitContainer_Left.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Left.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_Left.Name = "splitContainer_Left";
            this.splitContainer_Left.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer_Left.Panel1
            // 
            this.splitContainer_Left.Panel1.Controls.Add(this.dragbleTreeView1);
            // 
            // splitContainer_Left.Panel2
            // 
            this.splitContainer_Left.Panel2.Controls.Add(this.itemLookupPanel_First);
            this.splitContainer_Left.Panel2.VisibleChanged += new System.EventHandler(this.splitContainer_Left_Panel2_VisibleChanged);
            this.splitContainer_Left.Size = new System.Drawing.Size(200, 313);
            this.splitContainer_Left.SplitterDistance = 116;
            this.splitContainer_Left.TabIndex = 2;
            // 
            // dragbleTreeView1
            // 
            this.dragbleTreeView1.AllowDrop = true;
            this.dragbleTreeView1.ContextMenuStrip = this.contextMenuStrip_Request;
            this.dragbleTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dragbleTreeView1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.dragbleTreeView1.HideSelection = false;
            this.dragbleTreeView1.IsDragChild = false;
            this.dragbleTreeView1.IsDragCopy = false;
            this.dragbleTreeView1.IsOverlapNodeName = false;
            this.dragbleTreeView1.LabelEdit = true;
            this.dragbleTreeView1.Location = new System.Drawing.Point(0, 0);
            this.dragbleTreeView1.Name = "dragbleTreeView1";
            this.dragbleTreeView1.Size = new System.Drawing.Size(200, 116);
            this.dragbleTreeView1.TabIndex = 0;
            this.dragbleTreeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.dragbleTreeView1_NodeMouseDoubleClick);
            this.dragbleTreeView1.IsDragEvent += new DragbleTreeView.DragbleTreeView.IsDragEventHandler(this.dragbleTreeView1_IsDragEvent);
            this.dragbleTreeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dragbleTreeView1_DragDrop);
            this.dragbleTreeView1.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.dragbleTreeView1_DrawNode);
            this.dragbleTreeView1.DragOver += new System.Windows.Forms.DragEventHandler(this.dragbleTreeView1_DragOver);
            this.dragbleTreeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.dragbleTreeView1_AfterSelect);
            // 
            // contextMenuStrip_Request
            // 
            this.contextMenuStrip_Request.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Search,
            this.toolStripMenuItem_Check,
            this.toolStripMenuItem_SearchCancel,
            this.toolStripMenuItem_Clear,
            this.toolStripSeparator6,
            this.toolStripMenuItem_Delete,
            this.toolStripMenuItem_Sort,
            this.toolStripMenuItem_UpdateCheck,
            this.toolStripSeparator8,
            this.toolStripMenuItem_AddRequest,
            this.toolStripMenuItem_AddGoodsFolder,
            this.toolStripMenuItem_AddCart,
            this.toolStripMenuItem_AddGroup});
            this.contextMenuStrip_Request.Name = "RequestGroupMenu";
            this.contextMenuStrip_Request.Size = new System.Drawing.Size(216, 258);
            this.contextMenuStrip_Request.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Request_Opening);
            // 
            // toolStripMenuItem_Search
            // 
            this.toolStripMenuItem_Search.Image = global::AmazonCheck.Properties.Resources.searchweb;
            this.toolStripMenuItem_Search.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItem_Search.Name = "toolStripMenuItem_Search";
            this.toolStripMenuItem_Search.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_Search.Tag = "Search";
            this.toolStripMenuItem_Search.Text = "検索･更新(&U)";
            this.toolStripMenuItem_Search.Click += new System.EventHandler(this.toolStripMenuItem_Search_Click);
            // 
            // toolStripMenuItem_Check
            // 
            this.toolStripMenuItem_Check.Image = global::AmazonCheck.Properties.Resources.InternetTime;
            this.toolStripMenuItem_Check.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolStripMenuItem_Check.Name = "toolStripMenuItem_Check";
            this.toolStripMenuItem_Check.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_Check.Tag = "Check";
            this.toolStripMenuItem_Check.Text = "新作チェック(&C)";
            this.toolStripMenuItem_Check.Click += new System.EventHandler(this.toolStripMenuItem_Check_Click);
            // 
            // toolStripMenuItem_SearchCancel
            // 
            this.toolStripMenuItem_SearchCancel.Image = global::AmazonCheck.Properties.Resources.Cancel;
            this.toolStripMenuItem_SearchCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItem_SearchCancel.Name = "toolStripMenuItem_SearchCancel";
            this.toolStripMenuItem_SearchCancel.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_SearchCancel.Tag = "SearchCancel";
            this.toolStripMenuItem_SearchCancel.Text = "検索･更新の中止(&A)";
            this.toolStripMenuItem_SearchCancel.Click += new System.EventHandler(this.toolStripMenuItem_SearchCancel_Click);
            // 
            // toolStripMenuItem_Clear
            // 
            this.toolStripMenuItem_Clear.Name = "toolStripMenuItem_Clear";
            this.toolStripMenuItem_Clear.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_Clear.Tag = "Clear";
            this.toolStripMenuItem_Clear.Text = "内容のクリア(&E)";
            this.toolStripMenuItem_Clear.Click += new System.EventHandler(this.toolStripMenuItem_Clear_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(212, 6);
            // 
            // toolStripMenuItem_Delete
            // 
            this.toolStripMenuItem_Delete.Image = global::AmazonCheck.Properties.Resources.delete;
            this.toolStripMenuItem_Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItem_Delete.Name = "toolStripMenuItem_Delete";
            this.toolStripMenuItem_Delete.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_Delete.Tag = "Delete";
            this.toolStripMenuItem_Delete.Text = "削除(&D)";
            this.toolStripMenuItem_Delete.Click += new System.EventHandler(this.toolStripMenuItem_Delete_Click);
            // 
            // toolStripMenuItem_Sort
            // 
            this.toolStripMenuItem_Sort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_UpSort,
            this.toolStripMenuItem_DownSort,
            this.toolStripSeparator4,
            this.toolStripMenuItem_CountUpSort,
            this.toolStripMenuItem_CountDownSort,
            this.toolStripSeparator9,
            this.toolStripMenuItem_TypeSort});
            this.toolStripMenuItem_Sort.Name = "toolStripMenuItem_Sort";
            this.toolStripMenuItem_Sort.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_Sort.Text = "整頓(&S)";
            // 
            // toolStripMenuItem_UpSort
            // 
            this.toolStripMenuItem_UpSort.Name = "toolStripMenuItem_UpSort";
            this.toolStripMenuItem_UpSort.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItem_UpSort.Tag = "UpSort";
            this.toolStripMenuItem_UpSort.Text = "名前の昇順で整頓(&X)";
            this.toolStripMenuItem_UpSort.Click += new System.EventHandler(this.toolStripMenuItem_UpSort_Click);
            // 
            // toolStripMenuItem_DownSort
            // 
            this.toolStripMenuItem_DownSort.Name = "toolStripMenuItem_DownSort";
            this.toolStripMenuItem_DownSort.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItem_DownSort.Tag = "DownSort";
            this.toolStripMenuItem_DownSort.Text = "名前の降順で整頓(Y)";
            this.toolStripMenuItem_DownSort.Click += new System.EventHandler(this.toolStripMenuItem_DownSort_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(206, 6);
            // 
            // toolStripMenuItem_CountUpSort
            // 
            this.toolStripMenuItem_CountUpSort.Name = "toolStripMenuItem_CountUpSort";
            this.toolStripMenuItem_CountUpSort.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItem_CountUpSort.Tag = "CountUpSort";
            this.toolStripMenuItem_CountUpSort.Text = "検索件数の昇順で整頓(&V)";
            this.toolStripMenuItem_CountUpSort.Click += new System.EventHandler(this.toolStripMenuItem_CountUpSort_Click);
            // 
            // toolStripMenuItem_CountDownSort
            // 
            this.toolStripMenuItem_CountDownSort.Name = "toolStripMenuItem_CountDownSort";
            this.toolStripMenuItem_CountDownSort.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItem_CountDownSort.Tag = "CountDownSort";
            this.toolStripMenuItem_CountDownSort.Text = "検索件数の降順で整頓(&W)";
            this.toolStripMenuItem_CountDownSort.Click += new System.EventHandler(this.toolStripMenuItem_CountDownSort_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(206, 6);
            // 
            // toolStripMenuItem_TypeSort
            // 
            this.toolStripMenuItem_TypeSort.Name = "toolStripMenuItem_TypeSort";
            this.toolStripMenuItem_TypeSort.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItem_TypeSort.Tag = "TypeSort";
            this.toolStripMenuItem_TypeSort.Text = "種類で整頓(&Z)";
            this.toolStripMenuItem_TypeSort.Click += new System.EventHandler(this.toolStripMenuItem_TypeSort_Click);
            // 
            // toolStripMenuItem_UpdateCheck
            // 
            this.toolStripMenuItem_UpdateCheck.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_UpdateCheck_Default,
            this.toolStripMenuItem_UpdateCheck_Enable,
            this.toolStripMenuItem_UpdateCheck_Disable});
            this.toolStripMenuItem_UpdateCheck.Name = "toolStripMenuItem_UpdateCheck";
            this.toolStripMenuItem_UpdateCheck.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_UpdateCheck.Text = "定期新作チェックの実行(&N)";
            // 
            // toolStripMenuItem_UpdateCheck_Default
            // 
            this.toolStripMenuItem_UpdateCheck_Default.Name = "toolStripMenuItem_UpdateCheck_Default";
            this.toolStripMenuItem_UpdateCheck_Default.Size = new System.Drawing.Size(263, 22);
            this.toolStripMenuItem_UpdateCheck_Default.Tag = "UpdateCheck_Default";
            this.toolStripMenuItem_UpdateCheck_Default.Text = "デフォルト(オプションでの設定に依存)(&J)";
            this.toolStripMenuItem_UpdateCheck_Default.Click += new System.EventHandler(this.toolStripMenuItem_UpdateCheck_Default_Click);
            // 
            // toolStripMenuItem_UpdateCheck_Enable
            // 
            this.toolStripMenuItem_UpdateCheck_Enable.Name = "toolStripMenuItem_UpdateCheck_Enable";
            this.toolStripMenuItem_UpdateCheck_Enable.Size = new System.Drawing.Size(263, 22);
            this.toolStripMenuItem_UpdateCheck_Enable.Tag = "UpdateCheck_Enable";
            this.toolStripMenuItem_UpdateCheck_Enable.Text = "有効(&K)";
            this.toolStripMenuItem_UpdateCheck_Enable.Click += new System.EventHandler(this.toolStripMenuItem_UpdateCheck_Enable_Click);
            // 
            // toolStripMenuItem_UpdateCheck_Disable
            // 
            this.toolStripMenuItem_UpdateCheck_Disable.Name = "toolStripMenuItem_UpdateCheck_Disable";
            this.toolStripMenuItem_UpdateCheck_Disable.Size = new System.Drawing.Size(263, 22);
            this.toolStripMenuItem_UpdateCheck_Disable.Tag = "UpdateCheck_Disable";
            this.toolStripMenuItem_UpdateCheck_Disable.Text = "無効(&L)";
            this.toolStripMenuItem_UpdateCheck_Disable.Click += new System.EventHandler(this.toolStripMenuItem_UpdateCheck_Disable_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(212, 6);
            // 
            // toolStripMenuItem_AddRequest
            // 
            this.toolStripMenuItem_AddRequest.Image = global::AmazonCheck.Properties.Resources.searchweb;
            this.toolStripMenuItem_AddRequest.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolStripMenuItem_AddRequest.Name = "toolStripMenuItem_AddRequest";
            this.toolStripMenuItem_AddRequest.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_AddRequest.Tag = "AddRequest";
            this.toolStripMenuItem_AddRequest.Text = "検索リクエストの作成(&R)";
            this.toolStripMenuItem_AddRequest.Click += new System.EventHandler(this.toolStripMenuItem_AddRequest_Click);
            // 
            // toolStripMenuItem_AddGoodsFolder
            // 
            this.toolStripMenuItem_AddGoodsFolder.Image = global::AmazonCheck.Properties.Resources.Book_angleHS;
            this.toolStripMenuItem_AddGoodsFolder.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolStripMenuItem_AddGoodsFolder.Name = "toolStripMenuItem_AddGoodsFolder";
            this.toolStripMenuItem_AddGoodsFolder.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_AddGoodsFolder.Tag = "AddGoodsFolder";
            this.toolStripMenuItem_AddGoodsFolder.Text = "お気に入りフォルダの作成（&F）";
            this.toolStripMenuItem_AddGoodsFolder.Click += new System.EventHandler(this.toolStripMenuItem_AddGoodsFolder_Click);
            // 
            // toolStripMenuItem_AddCart
            // 
            this.toolStripMenuItem_AddCart.Image = global::AmazonCheck.Properties.Resources.Cartb;
            this.toolStripMenuItem_AddCart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItem_AddCart.Name = "toolStripMenuItem_AddCart";
            this.toolStripMenuItem_AddCart.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_AddCart.Tag = "AddCart";
            this.toolStripMenuItem_AddCart.Text = "カートの作成(&B)";
            this.toolStripMenuItem_AddCart.Click += new System.EventHandler(this.toolStripMenuItem_AddCart_Click);
            // 
            // toolStripMenuItem_AddGroup
            // 
            this.toolStripMenuItem_AddGroup.Image = global::AmazonCheck.Properties.Resources.Folder;
            this.toolStripMenuItem_AddGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItem_AddGroup.Name = "toolStripMenuItem_AddGroup";
            this.toolStripMenuItem_AddGroup.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem_AddGroup.Tag = "AddGroup";
            this.toolStripMenuItem_AddGroup.Text = "グループの作成(&G)";
            this.toolStripMenuItem_AddGroup.Click += new System.EventHandler(this.toolStripMenuItem_AddGroup_Click);
            // 
            // itemLookupPanel_First
            // 
            this.itemLookupPanel_First.Cart = null;
            this.itemLookupPanel_First.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemLookupPanel_First.Location = new System.Drawing.Point(0, 0);
            this.itemLookupPanel_First.MarketSplitterDistance = 25;
            this.itemLookupPanel_First.MaxSearchMarketCount = 100;
            this.itemLookupPanel_First.MaxSearchReviewCount = 10;
            this.itemLookupPanel_First.Name = "itemLookupPanel_First";
            this.itemLookupPanel_First.ReviewSplitterDistance = 25;
            this.itemLookupPanel_First.Size = new System.Drawing.Size(200, 193);
            this.itemLookupPanel_First.TabIndex = 0;
            this.itemLookupPanel_First.ViewItem = null;
            // 
            // splitContainer_Search
            // 
            this.splitContainer_Search.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Search.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_Search.Name = "splitContainer_Search";
            this.splitContainer_Search.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer_Search.Panel1
            // 
            this.splitContainer_Search.Panel1.Controls.Add(this.requestEditor1);
            this.splitContainer_Search.Panel1.Controls.Add(this.toolStrip_Editor);
            // 
            // splitContainer_Search.Panel2
            // 
            this.splitContainer_Search.Panel2.Controls.Add(this.splitContainer_Right);
            this.splitContainer_Search.Size = new System.Drawing.Size(443, 313);
            this.splitContainer_Search.SplitterDistance = 102;
            this.splitContainer_Search.TabIndex = 0;
            // 
            // requestEditor1
            // 
            this.requestEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.requestEditor1.Location = new System.Drawing.Point(0, 25);
            this.requestEditor1.Modified = true;
            this.requestEditor1.Name = "requestEditor1";
            this.requestEditor1.Size = new System.Drawing.Size(443, 77);
            this.requestEditor1.SplitterDistance = 146;
            this.requestEditor1.TabIndex = 0;
            this.requestEditor1.FormValueChanged += new System.EventHandler(this.requestEditor1_FormValueChanged);
            this.requestEditor1.FormEnter += new System.EventHandler(this.requestEditor1_FormEnter);
            this.requestEditor1.ModifiedChanged += new System.EventHandler(this.requestEditor1_ModifiedChanged);
            // 
            // toolStrip_Editor
            // 
            this.toolStrip_Editor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_SearchEditer,
            this.toolStripButton_SearchEditerCancel,
            this.toolStripSeparator12,
            this.toolStripButton_New,
            this.toolStripButton_Save});
            this.toolStrip_Editor.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_Editor.Name = "toolStrip_Editor";
            this.toolStrip_Editor.Size = new System.Drawing.Size(443, 25);
            this.toolStrip_Editor.TabIndex = 0;
            this.toolStrip_Editor.Text = "toolStrip1";
            // 
            // toolStripButton_SearchEditer
            // 
            this.toolStripButton_SearchEditer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_SearchEditer.Image = global::AmazonCheck.Properties.Resources.searchweb;
            this.toolStripButton_SearchEditer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_SearchEditer.Name = "toolStripButton_SearchEditer";
            this.toolStripButton_SearchEditer.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_SearchEditer.Text = "編集中の条件で検索";
            this.toolStripButton_SearchEditer.Click += new System.EventHandler(this.toolStripButton_SearchEdit_Click);
            // 
            // toolStripButton_SearchEditerCancel
            // 
            this.toolStripButton_SearchEditerCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_SearchEditerCancel.Image = global::AmazonCheck.Properties.Resources.Cancel;
            this.toolStripButton_SearchEditerCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_SearchEditerCancel.Name = "toolStripButton_SearchEditerCancel";
            this.toolStripButton_SearchEditerCancel.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_SearchEditerCancel.Text = "更新のキャンセル";
            this.toolStripButton_SearchEditerCancel.Click += new System.EventHandler(this.toolStripButton_SearchEditerCancel_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_New
            // 
            this.toolStripButton_New.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_New.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_New.Image")));
            this.toolStripButton_New.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_New.Name = "toolStripButton_New";
            this.toolStripButton_New.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_New.Text = "新規作成";
            this.toolStripButton_New.Click += new System.EventHandler(this.toolStripButton_New_Click);
            // 
            // toolStripButton_Save
            // 
            this.toolStripButton_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Save.Enabled = false;
            this.toolStripButton_Save.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Save.Image")));
            this.toolStripButton_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Save.Name = "toolStripButton_Save";
            this.toolStripButton_Save.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Save.Text = "上書き保存";
            this.toolStripButton_Save.Click += new System.EventHandler(this.toolStripButton_Save_Click);
            // 
            // splitContainer_Right
            // 
            this.splitContainer_Right.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Right.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_Right.Name = "splitContainer_Right";
            // 
            // splitContainer_Right.Panel1
            // 
            this.splitContainer_Right.Panel1.Controls.Add(this.itemLookupPanel_Second);
            this.splitContainer_Right.Panel1.VisibleChanged += new System.EventHandler(this.splitContainer_Right_Panel1_VisibleChanged);
            // 
            // splitContainer_Right.Panel2
            // 
            this.splitContainer_Right.Panel2.Controls.Add(this.dataGridView1);
            this.splitContainer_Right.Panel2.VisibleChanged += new System.EventHandler(this.splitContainer_Right_Panel2_VisibleChanged);
            this.splitContainer_Right.Size = new System.Drawing.Size(443, 207);
            this.splitContainer_Right.SplitterDistance = 106;
            this.splitContainer_Right.TabIndex = 1;
            // 
            // itemLookupPanel_Second
            // 
            this.itemLookupPanel_Second.Cart = null;
            this.itemLookupPanel_Second.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemLookupPanel_Second.Location = new System.Drawing.Point(0, 0);
            this.itemLookupPanel_Second.MarketSplitterDistance = 25;
            this.itemLookupPanel_Second.MaxSearchMarketCount = 100;
            this.itemLookupPanel_Second.MaxSearchReviewCount = 10;
            this.itemLookupPanel_Second.Name = "itemLookupPanel_Second";
            this.itemLookupPanel_Second.ReviewSplitterDistance = 25;
            this.itemLookupPanel_Second.Size = new System.Drawing.Size(106, 207);
            this.itemLookupPanel_Second.TabIndex = 0;
            this.itemLookupPanel_Second.ViewItem = null;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Image,
            this.titleDataGridViewTextBoxColumn,
            this.createrDataGridViewTextBoxColumn,
            this.priceDataGridViewTextBoxColumn,
            this.amazonPriceDataGridViewTextBoxColumn,
            this.sellerNameDateDataGridViewTextBoxColumn,
            this.publicationDateDataGridViewTextBoxColumn,
            this.publisherDataGridViewTextBoxColumn,
            this.amazonStockDataGridViewTextBoxColumn,
            this.asinDataGridViewTextBoxColumn});
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip_List;
            this.dataGridView1.DataSource = this.bindingSource_AmazonItem;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(333, 207);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.DragOver += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragOver);
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick);
            this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.dataGridView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.dataGridView1_ItemDrag);
            this.dataGridView1.CurrentItemChanged += new System.EventHandler(this.dataGridView1_CurrentItemChanged);
            this.dataGridView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragDrop);
            // 
            // Column_Image
            // 
            this.Column_Image.DataPropertyName = "Thumbnail";
            this.Column_Image.HeaderText = "";
            this.Column_Image.Name = "Column_Image";
            this.Column_Image.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column_Image.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.Column_Image.Text = "";
            this.Column_Image.ToolTipText = "イメージ";
            this.Column_Image.Width = 17;
            // 
            // titleDataGridViewTextBoxColumn
            // 
            this.titleDataGridViewTextBoxColumn.DataPropertyName = "Title";
            this.titleDataGridViewTextBoxColumn.HeaderText = "タイトル";
            this.titleDataGridViewTextBoxColumn.Name = "titleDataGridViewTextBoxColumn";
            this.titleDataGridViewTextBoxColumn.ReadOnly = true;
            this.titleDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.titleDataGridViewTextBoxColumn.Width = 150;
            // 
            // createrDataGridViewTextBoxColumn
            // 
            this.createrDataGridViewTextBoxColumn.DataPropertyName = "Creater";
            this.createrDataGridViewTextBoxColumn.HeaderText = "作者";
            this.createrDataGridViewTextBoxColumn.Name = "createrDataGridViewTextBoxColumn";
            this.createrDataGridViewTextBoxColumn.ReadOnly = true;
            this.createrDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.createrDataGridViewTextBoxColumn.Width = 75;
            // 
            // priceDataGridViewTextBoxColumn
            // 
            this.priceDataGridViewTextBoxColumn.DataPropertyName = "Price";
            this.priceDataGridViewTextBoxColumn.HeaderText = "定価";
            this.priceDataGridViewTextBoxColumn.Name = "priceDataGridViewTextBoxColumn";
            this.priceDataGridViewTextBoxColumn.ReadOnly = true;
            this.priceDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.priceDataGridViewTextBoxColumn.Width = 45;
            // 
            // amazonPriceDataGridViewTextBoxColumn
            // 
            this.amazonPriceDataGridViewTextBoxColumn.DataPropertyName = "SellingPrice";
            this.amazonPriceDataGridViewTextBoxColumn.HeaderText = "販売価格";
            this.amazonPriceDataGridViewTextBoxColumn.Name = "amazonPriceDataGridViewTextBoxColumn";
            this.amazonPriceDataGridViewTextBoxColumn.ReadOnly = true;
            this.amazonPriceDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.amazonPriceDataGridViewTextBoxColumn.Width = 45;
            // 
            // sellerNameDateDataGridViewTextBoxColumn
            // 
            this.sellerNameDateDataGridViewTextBoxColumn.DataPropertyName = "SellerName";
            this.sellerNameDateDataGridViewTextBoxColumn.HeaderText = "販売者";
            this.sellerNameDateDataGridViewTextBoxColumn.Name = "sellerNameDateDataGridViewTextBoxColumn";
            this.sellerNameDateDataGridViewTextBoxColumn.ReadOnly = true;
            this.sellerNameDateDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // publicationDateDataGridViewTextBoxColumn
            // 
            this.publicationDateDataGridViewTextBoxColumn.DataPropertyName = "PublicationDate";
            this.publicationDateDataGridViewTextBoxColumn.HeaderText = "発売日";
            this.publicationDateDataGridViewTextBoxColumn.Name = "publicationDateDataGridViewTextBoxColumn";
            this.publicationDateDataGridViewTextBoxColumn.ReadOnly = true;
            this.publicationDateDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.publicationDateDataGridViewTextBoxColumn.Width = 75;
            // 
            // publisherDataGridViewTextBoxColumn
            // 
            this.publisherDataGridViewTextBoxColumn.DataPropertyName = "Publisher";
            this.publisherDataGridViewTextBoxColumn.HeaderText = "発売元";
            this.publisherDataGridViewTextBoxColumn.Name = "publisherDataGridViewTextBoxColumn";
            this.publisherDataGridViewTextBoxColumn.ReadOnly = true;
            this.publisherDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // amazonStockDataGridViewTextBoxColumn
            // 
            this.amazonStockDataGridViewTextBoxColumn.DataPropertyName = "Stock";
            this.amazonStockDataGridViewTextBoxColumn.HeaderText = "在庫";
            this.amazonStockDataGridViewTextBoxColumn.Name = "amazonStockDataGridViewTextBoxColumn";
            this.amazonStockDataGridViewTextBoxColumn.ReadOnly = true;
            this.amazonStockDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // asinDataGridViewTextBoxColumn
            // 
            this.asinDataGridViewTextBoxColumn.DataPropertyName = "Asin";
            this.asinDataGridViewTextBoxColumn.HeaderText = "Asin";
            this.asinDataGridViewTextBoxColumn.Name = "asinDataGridViewTextBoxColumn";
            this.asinDataGridViewTextBoxColumn.ReadOnly = true;
            this.asinDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // contextMenuStrip_List
            // 
            this.contextMenuStrip_List.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_ListCopy,
            this.toolStripSeparator2,
            this.toolStripMenuItem_Cart,
            this.toolStripMenuItem_OpenPage,
            this.toolStripSeparator5,
            this.toolStripMenuItem_Ignore,
            this.toolStripMenuItem_DeleteItem});
            this.contextMenuStrip_List.Name = "contextMenuStrip_List";
            this.contextMenuStrip_List.Size = new System.Drawing.Size(229, 126);
            this.contextMenuStrip_List.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_List_Opening);
            // 
            // toolStripMenuItem_ListCopy
            // 
            this.toolStripMenuItem_ListCopy.Name = "toolStripMenuItem_ListCopy";
            this.toolStripMenuItem_ListCopy.Size = new System.Drawing.Size(228, 22);
            this.toolStripMenuItem_ListCopy.Text = "この項目をコピー(&C)";
            this.toolStripMenuItem_ListCopy.Click += new System.EventHandler(this.toolStripMenuItem_ListCopy_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(225, 6);
            // 
            // toolStripMenuItem_Cart
            // 
            this.toolStripMenuItem_Cart.Name = "toolStripMenuItem_Cart";
            this.toolStripMenuItem_Cart.Size = new System.Drawing.Size(228, 22);
            this.toolStripMenuItem_Cart.Text = "カートに入れる(C)";
            this.toolStripMenuItem_Cart.Click += new System.EventHandler(this.toolStripMenuItem_Cart_Click);
            // 
            // toolStripMenuItem_OpenPage
            // 
            this.toolStripMenuItem_OpenPage.Name = "toolStripMenuItem_OpenPage";
            this.toolStripMenuItem_OpenPage.Size = new System.Drawing.Size(228, 22);
            this.toolStripMenuItem_OpenPage.Text = "この商品のページを開く(&O)";
            this.toolStripMenuItem_OpenPage.Click += new System.EventHandler(this.toolStripMenuItem_OpenPage_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(225, 6);
            // 
            // toolStripMenuItem_Ignore
            // 
            this.toolStripMenuItem_Ignore.Name = "toolStripMenuItem_Ignore";
            this.toolStripMenuItem_Ignore.Size = new System.Drawing.Size(228, 22);
            this.toolStripMenuItem_Ignore.Text = "この商品を検索結果から無視(&I)";
            this.toolStripMenuItem_Ignore.Click += new System.EventHandler(this.toolStripMenuItem_Ignore_Click_1);
            // 
            // toolStripMenuItem_DeleteItem
            // 
            this.toolStripMenuItem_DeleteItem.Name = "toolStripMenuItem_DeleteItem";
            this.toolStripMenuItem_DeleteItem.Size = new System.Drawing.Size(228, 22);
            this.toolStripMenuItem_DeleteItem.Text = "この商品を削除(&D)";
            this.toolStripMenuItem_DeleteItem.Click += new System.EventHandler(this.toolStripMenuItem_DeleteItem_Click);
            // 
            // bindingSource_AmazonItem
            // 
            this.bindingSource_AmazonItem.AllowNew = false;
            this.bindingSource_AmazonItem.DataMember = "Table1";
            this.bindingSource_AmazonItem.DataSource = this.dataSet1;
            this.bindingSource_AmazonItem.CurrentItemChanged += new System.EventHandler(this.bindingSource_AmazonItem_CurrentItemChanged);
            this.bindingSource_AmazonItem.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.bindingSource_AmazonItem_ListChanged);
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn10,
            this.dataColumn11,
            this.dataColumn12});
            this.dataTable1.TableName = "Table1";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Thumbnail";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "Title";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "Creater";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "Price";
            this.dataColumn4.DataType = typeof(int);
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "SellingPrice";
            this.dataColumn5.DataType = typeof(int);
            // 
            // dataColumn6
            // 
            this.dataColumn6.ColumnName = "SellerName";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "Stock";
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "Publisher";
            // 
            // dataColumn9
            // 
            this.dataColumn9.Caption = "PublicationDate";
            this.dataColumn9.ColumnName = "PublicationDate";
            // 
            // dataColumn10
            // 
            this.dataColumn10.ColumnName = "Asin";
            // 
            // dataColumn11
            // 
            this.dataColumn11.ColumnName = "Ignore";
            this.dataColumn11.DataType = typeof(bool);
            // 
            // dataColumn12
            // 
            this.dataColumn12.ColumnName = "Tag";
            this.dataColumn12.DataType = typeof(object);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(179, 6);
            // 
            // toolStripMenuItem_VisibleIgnore
            // 
            this.toolStripMenuItem_VisibleIgnore.Name = "toolStripMenuItem_VisibleIgnore";
            this.toolStripMenuItem_VisibleIgnore.Size = new System.Drawing.Size(182, 22);
            this.toolStripMenuItem_VisibleIgnore.Text = "無視アイテムの表示(&I)";
            this.toolStripMenuItem_VisibleIgnore.Click += new System.EventHandler(this.toolStripMenuItem_VisibleIgnore_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(647, 384);
            this.Controls.Add(this.splitContainer_Center);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip_Main);
            this.Controls.Add(this.menuStrip_Main);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.Text = "AmazonCheck";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip_Main.ResumeLayout(false);
            this.menuStrip_Main.PerformLayout();
            this.toolStrip_Main.ResumeLayout(false);
            this.toolStrip_Main.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer_Center.Panel1.ResumeLayout(false);
            this.splitContainer_Center.Panel2.ResumeLayout(false);
            this.splitContainer_Center.ResumeLayout(false);
            this.splitContainer_Left.Panel1.ResumeLayout(false);
            this.splitContainer_Left.Panel2.ResumeLayout(false);
            this.splitContainer_Left.ResumeLayout(false);
            this.contextMenuStrip_Request.ResumeLayout(false);
            this.splitContainer_Search.Panel1.ResumeLayout(false);
            this.splitContainer_Search.Panel1.PerformLayout();
            this.splitContainer_Search.Panel2.ResumeLayout(false);
            this.splitContainer_Search.ResumeLayout(false);
            this.toolStrip_Editor.ResumeLayout(false);
            this.toolStrip_Editor.PerformLayout();
            this.splitContainer_Right.Panel1.ResumeLayout(false);
            this.splitContainer_Right.Panel2.ResumeLayout(false);
            this.splitContainer_Right.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip_List.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource_AmazonItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }





        private bool EditMode
        {
            get
            {
                // The toolbar button's check state is the only storage for this flag, so reading
                // and writing it always agree with what the user sees.
                return toolStripButton_Edit.Checked;
            }
            set
            {
                // Only a real change has effects. Enabling edit mode also enables the editor
                // orientation button, and UpdateSelect shows or hides the editor panel and reloads
                // its source.
                if (EditMode != value)
                {
                    toolStripButton_Edit.Checked = value;
                    toolStripButton_EditerSpliter.Enabled = value;
                    UpdateSelect();
                }
            }
        }
        #endregion



        /// <summary>ルート</summary>
        private ItemRoot _rootRequest;
        /// <summary>
        /// Read-only view of the root given to the constructor; the tree shows this same object as
        /// its top node.
        /// </summary>
        private ItemRoot RootRequest
        {
            get { return _rootRequest; }
        }

        /// <summary>選択中のアマゾンアイテム</summary>
        private AmazonItemBase SelectAmazonItem
        {
            get
            {
                // bindingSource_AmazonItem.Current is the DataRowView under the grid cursor; it is
                // null when the table is empty or the filter hides every row.
                DataRowView view = bindingSource_AmazonItem.Current as DataRowView;
                if (view == null)
                {
                    return null;
                }
                // The Tag column holds the AmazonItemBase placed there by InsertDataTable; the
                // "as" cast yields null if the cell holds anything else.
                return view.Row["Tag"] as AmazonItemBase;
            }
        }

        /// <summary>選択中のアイテム</summary>
        private ItemBase SelectRequest
        {
            get
            {
                if (dragbleTreeView1.SelectedNode == null)
                {
                    return null;
                }
                // SelectedNode is converted back to the ItemBase that was added to the tree.
                return (ItemBase)dragbleTreeView1.SelectedNode;
            }
        }

        /// <summary>
        /// The item whose details the panels should show; ItemLookupComplete compares against it to
        /// drop replies for an item that is no longer selected.
        /// </summary>
        private AmazonItemBase _lookUpItem;
        private AmazonItemBase LookUpItem
        {
            get
            {
                return _lookUpItem;
            }
            set
            {
                // Setting the same item again sends no new request, so repeated CurrentItemChanged
                // events for one row cost nothing.
                if (value == _lookUpItem)
                {
                    return;
                }

                _lookUpItem = value;
                if (value == null)
                {
                    // Setting null only forgets the item; a lookup already queued still completes,
                    // but ItemLookupComplete then reports it as cancelled instead of updating the
                    // panels.
                    return;
                }

                // The form itself is the cancel key, so CancelRequest(key) drops only this form's
                // earlier lookup. At most one detail lookup from this window is pending at a time.
                object key = this;
                AmazonSearchManager.Instance.CancelRequest(key);
                // Asks for the "Large" and "OfferFull" response groups and passes the item in an
                // object array; ItemLookupComplete reads it back from index 0.
                AmazonSearchManager.Instance.ItemLookupRequest(_lookUpItem.Asin
                                                              ,new string[] { "Large", "OfferFull" }
                                                              ,ItemLookupComplete
                                                              ,new object[] { value }
                                                              ,key
                                                              );
            }
        }

        /// <summary>
        /// The object whose item list the grid shows: the selected node's View, or an edited search
        /// that belongs to no request.
        /// </summary>
        private IAmazonItemView _currentListItem;
        private IAmazonItemView CurrentListItem
        {
            get
            {
                return _currentListItem;
            }
            set
            {
                if (_currentListItem == value)
                {
                    return;
                }

                // Detaching the old source: a SearchItemProperty with no RequestItem is an edited
                // search that nothing else owns, so its running update is cancelled. Setting
                // CurrentList to null clears the table.
                if (_currentListItem != null)
                {
                    if (_currentListItem is SearchItemProperty && ((SearchItemProperty)_currentListItem).RequestItem == null)
                    {
                        _currentListItem.CancelUpdate();
                    }
                    CurrentList = null;
                }
                // The selected row is about to vanish, so the detail lookup target is cleared.
                LookUpItem = null;

                _currentListItem = value;
                if (value == null)
                {
                    return;
                }
                // Row heights and the image column width may have grown in thumbnail mode; they go
                // back to the list-mode 21 and 17 pixels before new rows are drawn.
                foreach (DataGridViewRow iRow in this.dataGridView1.Rows)
                {
                    iRow.Height = 21;
                }
                Column_Image.Width = 17;
                CurrentList = value.AmazonItemList;
            }
        }

        private BindingList<AmazonItemBase> _currentList;
        private BindingList<AmazonItemBase> CurrentList
        {
            get
            {
                return _currentList;
            }
            set
            {
                // Reassigning the same list is ignored, so the table is not rebuilt needlessly.
                if (_currentList == value)
                {
                    return;
                }
                if (_currentList != null)
                {
                    // The handler is unhooked before rows are cleared, so later changes to the old
                    // list no longer reach the table.
                    _currentList.ListChanged -= this.ListChangedEventHandler;
                    this.dataTable1.Rows.Clear();
                }
                _currentList = value;
                if (_currentList != null)
                {
                    // The sort is removed while rows are appended and restored afterwards, so the
                    // view is not re-sorted after every insert. The table row order still matches
                    // the list order, which ListChangedEventHandler and ListItem_Delete rely on.
                    string save = bindingSource_AmazonItem.Sort;
                    bindingSource_AmazonItem.Sort = null;
                    // Hooked before the copy loop, so a change made to the list from this point on
                    // is mirrored as well.
                    _currentList.ListChanged += this.ListChangedEventHandler;
                    foreach (AmazonItemBase iAmazonItem in _currentList)
                    {
                        this.InsertDataTable(this.dataTable1.Rows.Count, iAmazonItem);
                    }

                    if (!string.IsNullOrEmpty(save))
                    {
                        bindingSource_AmazonItem.Sort = save;
                    }
                }
            }
        }

        private bool requestEditorModified;
        /// <summary>
        /// True after the editor reports a change and reset to false by UpdateSelect.
        /// </summary>
        private bool RequestEditorModified
        {
            get
            {
                return requestEditorModified;
            }
            set
            {
                if (requestEditorModified == value)
                {
                    return;
                }
                requestEditorModified = value;
                // Saving writes the edit into a RequestItem, so the Save button is enabled only
                // when there is an unsaved edit and a request node is selected; for a group or
                // folder it stays disabled even if edited.
                if (requestEditorModified && this.SelectRequest is RequestItem)
                {
                    this.toolStripButton_Save.Enabled = true;
                }
                else
                {
                    this.toolStripButton_Save.Enabled = false;
                }
            }
        }

        private int _listMode;
        /// <summary>
        /// 0 is the plain list, 1 the thumbnail list, 2 the thumbnail view. CellPainting checks
        /// only for 0; any other value paints thumbnails.
        /// </summary>
        private int ListMode
        {
            get
            {
                return _listMode;
            }
            set
            {
                if (_listMode == value)
                {
                    return;
                }
                _listMode = value;
                // All three buttons are unchecked first so that exactly the button for the new
                // mode ends up checked.
                toolStripButton_DataGridListView.Checked = false;
                toolStripButton_ThumbnailListView.Checked = false;
                toolStripButton_ThumbnailView.Checked = false;

                switch (_listMode)
                {
                    case 0:
                        // Back in list mode, rows that grew to fit a thumbnail shrink to the
                        // 21-pixel default and the image column returns to 17 pixels.
                        foreach (DataGridViewRow iRow in this.dataGridView1.Rows)
                        {
                            iRow.Height = 21;
                        }
                        Column_Image.Width = 17;
                        toolStripButton_DataGridListView.Checked = true;
                        this.dataGridView1.Invalidate();
                        break;
                    case 1:
                        toolStripButton_ThumbnailListView.Checked = true;
                        this.dataGridView1.Invalidate();
                        break;
                }
            }
        }

        private bool _ignore;
        /// <summary>
        /// True hides ignored items. The setter always reapplies the filter, even when the value
        /// does not change.
        /// </summary>
        private bool Ignore
        {
            get
            {
                return _ignore;
            }
            set
            {
                _ignore = value;
                // The filter is a DataView expression on the bool Ignore column, so only rows with
                // Ignore false remain visible; null removes filtering.
                bindingSource_AmazonItem.Filter = _ignore ? "Ignore = False" : null;
                // The menu item means "show ignored items", so its check mark is the inverse of
                // this flag.
                toolStripMenuItem_VisibleIgnore.Checked = !_ignore;
            }
        }

        private AmazonCheckOption _option;

        public MainForm()
        {
            // _option is set before InitializeComponent so it is available to any handler that
            // runs during construction.
            _option = new AmazonCheckOption();

            InitializeComponent();
            _rootRequest = new ItemRoot();
        }

        /// <summary>
        /// Uses a tree and settings loaded elsewhere; the same option object is written back by
        /// OptionSave on close.
        /// </summary>
        public MainForm(ItemRoot root, AmazonCheckOption settings)
        {
            _option = settings;

            InitializeComponent();
            _rootRequest = root;
        }



        private void MainForm_Load(object sender, EventArgs e)
        {
            // Monoでは初期化の順序でDataMemberがTable1に解決されないので設定し直す
            bindingSource_AmazonItem.DataMember = dataTable1.TableName;
            // 列もDataPropertyNameで結び付け直させる
            dataGridView1.DataSource = null;
            dataGridView1.DataSource = bindingSource_AmazonItem;
            // Manager events are hooked here and unhooked in MainForm_FormClosing; the handlers
            // update the tree and status bar.
            AmazonSearchManager.Instance.AddRequest += new RequestHandler(Instance_AddRequest);
            AmazonSearchManager.Instance.RemoveRequest += new RequestHandler(Instance_RemoveRequest);
            AmazonSearchManager.Instance.BeginRequest += new RequestHandler(Instance_BeginRequest);
            AmazonSearchManager.Instance.EndRequest += new EndRequestHandler(Instance_EndRequest);
            AmazonSearchManager.Instance.AllEndRequest += new AllEndRequestHandler(AllEndRequest);
            AmazonSearchManager.Instance.RequestException += new RequestExceptionHandler(RequestException);

            this.Text = AmazonCheckOption.ApplicationTitle;

            dataGridView1.AutoGenerateColumns = false;
            // Grays rows as they arrive or when their Ignore value changes. A Reset repaints every
            // row, because the whole list was replaced.
            bindingSource_AmazonItem.ListChanged += new ListChangedEventHandler((sender_, e_) =>
            {
                switch (e_.ListChangedType)
                {
                    case ListChangedType.ItemAdded:
                    case ListChangedType.ItemChanged:
                        if (e_.ListChangedType == ListChangedType.ItemChanged && e_.PropertyDescriptor.Name != "Ignore")
                        {
                            return;
                        }
                        SetRowIgnoreColor(e_.NewIndex);
                        break;
                    case ListChangedType.Reset:
                        for (int i = 0; dataGridView1.Rows.Count != i; i++)
                        {
                            this.SetRowIgnoreColor(i);
                        }
                        break;
                }
            });

            // The tree's image list is built in code. Keys are registered by index: Request 0,
            // Group 1, Root 2, GoodsFolder 3, Cart 4, NewReleaseFolder 5.
            ImageList imgs = new ImageList();
            imgs.TransparentColor = Color.Fuchsia;
            imgs.Images.Add(Properties.Resources.searchweb); //0
            imgs.Images.SetKeyName(0, "Request");
            imgs.Images.Add(Properties.Resources.Folder); //1
            imgs.Images.SetKeyName(1, "Group");
            imgs.Images.Add(Properties.Resources.VSProject_database); //2
            imgs.Images.SetKeyName(2, "Root");
            imgs.Images.Add(Properties.Resources.Book_angleHS); //3
            imgs.Images.SetKeyName(3, "GoodsFolder");
            imgs.Images.Add(Properties.Resources.Cartb); //4
            imgs.Images.SetKeyName(4, "Cart");
            imgs.Images.Add(Properties.Resources.newFolder);//5
            imgs.Images.SetKeyName(5, "NewReleaseFolder");
            dragbleTreeView1.ImageList = imgs;

            // Adding and selecting the root raises AfterSelect, so UpdateSelect loads the root's
            // list before the saved layout is applied below.
            dragbleTreeView1.Nodes.Add(_rootRequest);
            dragbleTreeView1.SelectedNode = _rootRequest;

            this._rootRequest.TreeNode.Expand();
            this._rootRequest.RequestRoot.TreeNode.Expand();

            // A search may already be running when the window opens; its BeginRequest event came
            // before the handler was hooked, so the busy icon is set here.
            if (AmazonSearchManager.Instance.IsSearch)
            {
                toolStripStatusLabel_Status.Image = Properties.Resources.status_anim;
            }

            // Both detail panels share the root's cart, so adding from either panel goes to the
            // same cart.
            itemLookupPanel_Second.Cart = this._rootRequest.Cart;
            itemLookupPanel_First.Cart = this._rootRequest.Cart;

            itemLookupPanel_Second.MaxSearchMarketCount
            = itemLookupPanel_First.MaxSearchMarketCount = _option.MaxSearchMarketCount;
            itemLookupPanel_Second.MaxSearchReviewCount
            = itemLookupPanel_First.MaxSearchReviewCount = _option.MaxSearchReviewCount;

            itemLookupPanel_Second.DoubleClickMarketAction
            = itemLookupPanel_First.DoubleClickMarketAction = _option.DoubleClickMarketAction;

            // Later changes to three option values are forwarded to the panels by
            // _option_PropertyChanged; the rest of the settings are read only here.
            _option.PropertyChanged += new PropertyChangedEventHandler(_option_PropertyChanged);

            this.Size = _option.Size;
            this.Location = _option.Location;

            if (_option.Maximized)
            {
                this.WindowState = FormWindowState.Maximized;
            }

            // Layout is restored through the properties rather than the split containers directly,
            // so the toolbar images and check states are updated too.
            RequestEditorHorizontal = _option.RequestEditetrHorizontal;

            ItemLookupView2Horizontal = _option.ItemLookupView2Horizontal;
            ItemLookupView2Visible = _option.ItemLookupView2Visible;
            ItemLookupView2Position = _option.ItemLookupView2Position;

            ItemLookupView1Visible = _option.ItemLookupView1Visible;

            EditMode = _option.EditMode;

            // SplitterDistance throws when a stored value does not fit the current control size;
            // in that case the designer distance is kept.
            try { splitContainer_Left.SplitterDistance = this._option.LeftSplitterDistance; }
            catch { }

            try { splitContainer_Center.SplitterDistance = this._option.CenterSplitterDistance; }
            catch { }

            try { splitContainer_Search.SplitterDistance = this._option.CenterSplitterDistance2; }
            catch { }

            try { splitContainer_Right.SplitterDistance = this._option.RightSplitterDistance; }
            catch { }

            try { requestEditor1.SplitterDistance = this._option.RequestEditorSplitterDistance; }
            catch { }

            // The settings named View1 go to itemLookupPanel_Second and those named View2 to
            // itemLookupPanel_First; OptionSave writes them back with the same pairing, so each
            // panel gets its own values back.
            this.itemLookupPanel_Second.SelectedIndex = this._option.ItemLookupView1SelectIndex;
            try { this.itemLookupPanel_Second.ReviewSplitterDistance = this._option.ItemLookupView1ReviewSplitterDistance; }
            catch { }
            try { this.itemLookupPanel_Second.MarketSplitterDistance = this._option.ItemLookupView1MarketSplitterDistance; }
            catch { }

            this.itemLookupPanel_First.SelectedIndex = this._option.ItemLookupView2SelectIndex;
            this.itemLookupPanel_First.ReviewSplitterDistance = this._option.ItemLookupView2ReviewSplitterDistance;
            this.itemLookupPanel_First.MarketSplitterDistance = this._option.ItemLookupView2MarketSplitterDistance;

            // List mode and the ignore filter are applied last, after the table binding and the
            // row-color handler are in place.
            ListMode = _option.ListMode;
            Ignore = _option.Ignore;
        }


        public void OptionSave()
        {
            // When the window is maximized or minimized, RestoreBounds holds its normal-state
            // bounds, so the saved size and location are the ones restored at the next start.
            _option.Size = WindowState == FormWindowState.Normal ? Size : RestoreBounds.Size;
            _option.Location = WindowState == FormWindowState.Normal ? Location : RestoreBounds.Location;
            _option.Maximized = WindowState == FormWindowState.Maximized;

            _option.RequestEditetrHorizontal = RequestEditorHorizontal;

            _option.ItemLookupView2Horizontal = ItemLookupView2Horizontal;
            _option.ItemLookupView2Visible = ItemLookupView2Visible;
            _option.ItemLookupView2Position = ItemLookupView2Position;

            _option.ItemLookupView1Visible = ItemLookupView1Visible;

            _option.EditMode = EditMode;

            // Splitter distances are saved as they are; at load each one is applied in a try block
            // in case it no longer fits.
            _option.LeftSplitterDistance = splitContainer_Left.SplitterDistance;
            _option.CenterSplitterDistance = splitContainer_Center.SplitterDistance;
            _option.CenterSplitterDistance2 = splitContainer_Search.SplitterDistance;
            _option.RightSplitterDistance = splitContainer_Right.SplitterDistance;
            _option.RequestEditorSplitterDistance = requestEditor1.SplitterDistance;

            _option.ItemLookupView1SelectIndex = this.itemLookupPanel_Second.SelectedIndex;
            _option.ItemLookupView1ReviewSplitterDistance = this.itemLookupPanel_Second.ReviewSplitterDistance;
            _option.ItemLookupView1MarketSplitterDistance = this.itemLookupPanel_Second.MarketSplitterDistance;

            _option.ItemLookupView2SelectIndex = this.itemLookupPanel_First.SelectedIndex;
            _option.ItemLookupView2ReviewSplitterDistance = this.itemLookupPanel_First.ReviewSplitterDistance;
            _option.ItemLookupView2MarketSplitterDistance = this.itemLookupPanel_First.MarketSplitterDistance;

            _option.ListMode = ListMode;
            _option.Ignore = Ignore;
        }

        private void _option_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only these three settings affect open panels immediately; other properties are
                // ignored until the next start.
                case "MaxSearchMarketCount":
                    itemLookupPanel_Second.MaxSearchMarketCount
                    = itemLookupPanel_First.MaxSearchMarketCount = _option.MaxSearchMarketCount;
                    break;
                case "MaxSearchReviewCount":
                    itemLookupPanel_Second.MaxSearchReviewCount
                    = itemLookupPanel_First.MaxSearchReviewCount = _option.MaxSearchReviewCount;
                    break;
                case "DoubleClickMarketAction":
                    itemLookupPanel_Second.DoubleClickMarketAction
                    = itemLookupPanel_First.DoubleClickMarketAction = _option.DoubleClickMarketAction;
                    break;
                default:
                    break;
            }

        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Hiding first keeps the user from seeing the tree and grid empty while the steps
            // below run.
            this.Visible = false;

            // The tree nodes are removed and CurrentListItem is set to null, which clears the
            // table and cancels an unsaved edited search.
            dragbleTreeView1.Nodes.Clear();
            CurrentListItem = null;

            // "-=" with a new delegate removes the earlier subscription, because delegates to the
            // same method on the same object compare equal; after this the manager's events no
            // longer call into this closed form.
            AmazonSearchManager.Instance.AddRequest -= new RequestHandler(Instance_AddRequest);
            AmazonSearchManager.Instance.RemoveRequest -= new RequestHandler(Instance_RemoveRequest);
            AmazonSearchManager.Instance.BeginRequest -= new RequestHandler(Instance_BeginRequest);
            AmazonSearchManager.Instance.EndRequest -= new EndRequestHandler(Instance_EndRequest);
            AmazonSearchManager.Instance.AllEndRequest -= new AllEndRequestHandler(AllEndRequest);
            AmazonSearchManager.Instance.RequestException -= new RequestExceptionHandler(RequestException);

            _option.PropertyChanged -= new PropertyChangedEventHandler(_option_PropertyChanged);

            // Saving runs last, while the controls still hold their final layout.
            OptionSave();
        }

        private void UpdateSelect()
        {
            // True only when the editor panel is being revealed. For example, with EditMode true
            // and Panel1Collapsed true, the inner test is false || (true == false), which is
            // false, so the result is true and focus moves below. With EditMode false the result
            // is always false.
            bool newVisible = !(!EditMode || splitContainer_Search.Panel1Collapsed == !EditMode);
            splitContainer_Search.Panel1Collapsed = !EditMode;

            ItemBase selReq = SelectRequest;
            if (EditMode)
            {
                // A request is edited through its own ItemProperty. Any other node gets a fresh
                // empty SearchItemProperty, so a new search can be built from there.
                if (selReq is RequestItem)
                {
                    requestEditor1.SourceProperty = ((RequestItem)selReq).ItemProperty;
                }
                else
                {
                    requestEditor1.SourceProperty = new SearchItemProperty();
                }
            }
            // The grid switches to the node's View whether or not edit mode is on.
            this.CurrentListItem = selReq.View;

            // The editor has just been loaded, so any modification flag is cleared; Save stays
            // disabled until the user changes something.
            RequestEditorModified = false;

            SetLastUpdate();

            if (newVisible)
            {
                requestEditor1.FirstControl.Focus();
            }
        }


        private void InsertNewRequest(ItemBase inRequest, ItemBase inNewRequest, bool selectNewNode)
        {
            // A null target, or one with no parent (the root), sends the new node to the root's
            // RequestRoot instead.
            if (inRequest == null || inRequest.Parent == null)
            {
                InsertNewRequest(_rootRequest.RequestRoot, inNewRequest, selectNewNode);
                return;
            }
            // Walks upward until a node accepts children. For example, a request under a group
            // usually passes the group, so the new node becomes the group's first child.
            if (inRequest.CanInsertChild)
            {
                // Inserted at index 0 and the parent expanded, so the new node is visible at the
                // top of its siblings.
                dragbleTreeView1.InsertNode(inRequest.TreeNode.Nodes, 0, inNewRequest);
                inRequest.TreeNode.Expand();
                if (selectNewNode)
                {
                    dragbleTreeView1.SelectedNode = inNewRequest;
                }
            }
            else
            {
                InsertNewRequest(inRequest.Parent, inNewRequest, selectNewNode);
            }
        }


        /// <summary>
        /// Callback for the lookup queued by LookUpItem. inArgs is the object array built there.
        /// Every way the reply can be empty or report an error throws AmazonCheckException; on
        /// success it returns the status text.
        /// </summary>
        private string ItemLookupComplete(ItemLookupResponse response, ItemLookup itemLookup, object inArgs)
        {
            if (response == null)
            {
                throw new AmazonCheckException("結果取得できませんでした｡");
            }
            if (response.Items == null)
            {
                throw new AmazonCheckException("結果取得できませんでした｡");
            }
            if (response.Items.Length == 0)
            {
                throw new AmazonCheckException("結果取得できませんでした｡");
            }
            Items items = response.Items[0];

            if (items.Request.Errors != null)
            {
                // Only the first reported error is used, as "message:code".
                throw new AmazonCheckException(items.Request.Errors[0].Message + ":" + items.Request.Errors[0].Code);
            }
            if (items.Item == null)
            {
                throw new AmazonCheckException("結果取得できませんでした｡");
            }
            if (items.Item.Length == 0)
            {
                throw new AmazonCheckException("結果取得できませんでした｡");
            }

            AmazonCheck.Amazon.Item item = items.Item[0];

            AmazonItemBase aitem = (AmazonItemBase)((object[])inArgs)[0];
            if (aitem != null)
            {
                // The fetched data is stored on the item even if it is no longer selected, so a
                // later view of that item already has it.
                aitem.Item = item;
            }

            // A reply for an item that is no longer LookUpItem, because the user moved on or
            // cleared the list, leaves the panels unchanged and reports a cancellation.
            if (LookUpItem == null || item.ASIN != LookUpItem.Asin)
            {
                if (aitem != null)
                {
                    return string.Format("｢{0}｣についての詳細情報を取得しましたがキャンセルされました｡", aitem.Title);
                }
                else
                {
                    return string.Format("｢Asin:{0}｣についての詳細情報を取得しましたがキャンセルされました｡", aitem.Asin);
                }
            }

            Exception exception = null;

            // Both panels are updated before any exception is rethrown, so a failure in one does
            // not stop the other; if both fail, the second exception is thrown.
            try { itemLookupPanel_First.ViewItem = item; }
            catch (Exception e) { exception = e; }
            try { itemLookupPanel_Second.ViewItem = item; }
            catch (Exception e) { exception = e; }
            if (exception != null)
            {
                throw exception;
            }
            if (aitem != null)
            {
                return string.Format("｢{0}｣についての詳細情報を取得しました｡", aitem.Title);
            }
            else
            {
                return string.Format("｢Asin:{0}｣についての詳細情報を取得しました｡", aitem.Asin);
            }

        }


        private void InsertDataTable(int index, AmazonItemBase item)
        {
            // Builds a row from the item's properties; the column names here must match the
            // DataColumns defined in InitializeComponent.
            DataRow row = this.dataTable1.NewRow();
            row["Title"] = item.Title;
            row["Thumbnail"] = item.Thumbnail;
            row["Creater"] = item.Creater;
            // Price columns are typed int, so a missing price is stored as DBNull and shows as an
            // empty cell.
            row["Price"] = item.Price == null ? DBNull.Value : (object)item.Price;
            row["SellingPrice"] = item.SellingPrice == null ? DBNull.Value : (object)item.SellingPrice;
            row["SellerName"] = item.SellerName;
            row["Stock"] = item.Stock;
            row["Publisher"] = item.Publisher;
            row["PublicationDate"] = item.PublicationDate;
            row["Ignore"] = item.Ignore;
            row["Asin"] = item.Asin;
            // The item object itself goes into Tag, which is how SelectAmazonItem maps a grid row
            // back to its item.
            row["Tag"] = item;
            // The row is inserted at the given index, which keeps table row N equal to list item
            // N.
            this.dataTable1.Rows.InsertAt(row, index);
        }

        private void ListChangedEventHandler(object sender, ListChangedEventArgs e)
        {
            // Mirrors a change in the current BindingList into dataTable1 using the list index as
            // the table row index.
            BindingList<AmazonItemBase> list = (BindingList<AmazonItemBase>)sender;

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    {
                        this.InsertDataTable(e.NewIndex, list[e.NewIndex]);
                        break;
                    }
                case ListChangedType.ItemChanged:
                    {
                        AmazonItemBase item = list[e.NewIndex];
                        // Only properties that have a matching table column are copied, and the
                        // value is read by reflection with the same name. Changing Price, for
                        // example, rewrites the Price cell, and null becomes DBNull.
                        if (!(this.dataTable1.Columns.Contains(e.PropertyDescriptor.Name)))
                        {
                            break;
                        }
                        PropertyInfo info = item.GetType().GetProperty(e.PropertyDescriptor.Name);
                        if (info == null)
                        {
                            break;
                        }
                        object value = info.GetValue(item, null);
                        dataTable1.Rows[e.NewIndex][e.PropertyDescriptor.Name] = (value == null) ? DBNull.Value : value;
                        break;
                    }
                case ListChangedType.ItemDeleted:
                    {
                        // Removes the row at the same index, which works because table and list
                        // order are kept equal.
                        this.dataTable1.Rows.RemoveAt(e.NewIndex);
                        break;
                    }
                case ListChangedType.Reset:
                    {
                        // A Reset rebuilds the whole table from the list, keeping the list order.
                        this.dataTable1.Rows.Clear();
                        foreach (AmazonItemBase iAmazonItemBase in list)
                        {
                            this.InsertDataTable(this.dataTable1.Rows.Count, iAmazonItemBase);
                        }
                        break;
                    }

                // Moves and schema changes leave the table as it is.
                case ListChangedType.ItemMoved:
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    break;
            }
        }





        #region ツールウィンドウ
        private void toolStripMenuItem_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The option object is itself shown as a modal dialog; its PropertyChanged events reach
        /// _option_PropertyChanged.
        /// </summary>
        private void toolStripMenuItem_Option_Click(object sender, EventArgs e)
        {
            _option.ShowDialog(this);
        }

        private void toolStripMenuItem_Version_Click(object sender, EventArgs e)
        {
            VersionDialog dlg = new VersionDialog();
            dlg.ShowDialog(this);
            dlg.Dispose();
        }

        private void toolStripMenuItem_VisibleIgnore_Click(object sender, EventArgs e)
        {
            Ignore = !Ignore;
        }

        private void toolStripButton_SearchRequest_Click(object sender, EventArgs e)
        {
            SearchRequest();
        }

        private void toolStripButton_Check_Click(object sender, EventArgs e)
        {
            UpdateCheckRequest();
        }

        private void toolStripButton_CancelAllRequest_Click(object sender, EventArgs e)
        {
            // The call without a key cancels every queued request in the manager, not only this
            // window's.
            AmazonSearchManager.Instance.CancelRequest();
        }

        private void toolStripButton_Cart_Click(object sender, EventArgs e)
        {
            ListItem_Cart();
        }

        private void toolStripButton_Page_Click(object sender, EventArgs e)
        {
            ListItem_OpenItemPage();
        }

        private void toolStripButton_Copy_Click(object sender, EventArgs e)
        {
            ListItem_Copy();
        }

        private void toolStripButton_Delete_Click(object sender, EventArgs e)
        {
            ListItem_Delete();
        }

        private void toolStripButton_Ignore_Click(object sender, EventArgs e)
        {
            ListItem_Ignore();
        }

        private void toolStripButton_Amazon_Click(object sender, EventArgs e)
        {
            Program.OpenPage("http://www.amazon.co.jp");
        }

        private void toolStripButton_Help_Click(object sender, EventArgs e)
        {
            Program.OpenPage("http://help.example/blog/2006/12/amazoncheck.html");
        }
        
        private void toolStripButton_Panel1Visible_Click(object sender, EventArgs e)
        {
            ItemLookupView1Visible = !ItemLookupView1Visible;
        }

        private void toolStripButton_Panel2Visible_Click(object sender, EventArgs e)
        {
            ItemLookupView2Visible = !ItemLookupView2Visible;
        }

        private void toolStripButton_Panel2Spliter_Click(object sender, EventArgs e)
        {
            ItemLookupView2Horizontal = !ItemLookupView2Horizontal;
        }

        private void toolStripButton_Panel2Replace_Click(object sender, EventArgs e)
        {
            ItemLookupView2Position = !ItemLookupView2Position;
        }

        private void toolStripButton_EditerSpliter_Click(object sender, EventArgs e)
        {
            RequestEditorHorizontal = !RequestEditorHorizontal;
        }

        private void toolStripButton_Edit_Click(object sender, EventArgs e)
        {
            EditMode = !EditMode;
        }

        private void toolStripButton_SaveRequest_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "XMLファイル | *.xml";
                // Offers the last saved file name, or AmazonCheckOption.RequestFile the first
                // time, and remembers the chosen path for the next save.
                if (!string.IsNullOrEmpty(_option.SaveFileName))
                {
                    dlg.FileName = _option.SaveFileName;
                }
                else
                {
                    dlg.FileName = AmazonCheckOption.RequestFile;
                }
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    _option.SaveFileName = dlg.FileName;
                    // Writes the whole request tree from the root; any exception, such as a write
                    // failure, is shown in a message box.
                    RootRequest.Save(_option.SaveFileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private bool RequestEditorHorizontal
        {
            get
            {
                // Horizontal means the editor sits above the results.
                return splitContainer_Search.Orientation == Orientation.Horizontal;
            }
            set
            {
                if (RequestEditorHorizontal != value)
                {
                    // The editor's inner splitter runs the other way from the outer one. Its
                    // distance is saved and reapplied because changing orientation can change it.
                    int save = this.requestEditor1.SplitterDistance;
                    splitContainer_Search.Orientation = value ? Orientation.Horizontal : Orientation.Vertical;
                    requestEditor1.SplitterOrientation = value ? Orientation.Vertical : Orientation.Horizontal;
                    requestEditor1.SplitterDistance = save;
                    toolStripButton_EditerSpliter.Image = value ? Properties.Resources.panelHorizontal : Properties.Resources.panelVertical;
                }
            }
        }

        private bool ItemLookupView1Visible
        {
            get
            {
                // This panel is the lower-left one holding itemLookupPanel_First.
                return !splitContainer_Left.Panel2Collapsed;
            }
            set
            {
                if (ItemLookupView1Visible != value)
                {
                    splitContainer_Left.Panel2Collapsed = !value;
                    toolStripButton_Panel1Visible.Checked = value;
                }
            }
        }

        private bool ItemLookupView2Visible
        {
            get
            {
                // The panel that holds the lookup view depends on ItemLookupView2Position: Panel1
                // when it is false, Panel2 when it is true, so visibility is read from that side.
                return !ItemLookupView2Position ? !splitContainer_Right.Panel1Collapsed : !splitContainer_Right.Panel2Collapsed;
            }
            set
            {
                if (ItemLookupView2Visible != value)
                {
                    if (!ItemLookupView2Position)
                    {
                        splitContainer_Right.Panel1Collapsed = !value;
                    }
                    else
                    {
                        splitContainer_Right.Panel2Collapsed = !value;
                    }
                    toolStripButton_Panel2Visible.Checked = value;
                    // While the panel is hidden, its swap and orientation buttons are disabled.
                    toolStripButton_Panel2Replace.Enabled = value;
                    toolStripButton_Panel2Spliter.Enabled = value;
                }
            }
        }

        private bool ItemLookupView2Horizontal
        {
            get
            {
                return splitContainer_Right.Orientation == Orientation.Horizontal;
            }
            set
            {
                if (ItemLookupView2Horizontal != value)
                {
                    splitContainer_Right.Orientation = value ? Orientation.Horizontal : Orientation.Vertical;
                    toolStripButton_Panel2Spliter.Image = value ? Properties.Resources.panelHorizontal : Properties.Resources.panelVertical;
                }
            }
        }
        private bool ItemLookupView2Position
        {
            get
            {
                // An empty Panel2 counts as swapped. Otherwise the position is swapped whenever
                // Panel2 does not hold the grid.
                if (splitContainer_Right.Panel2.Controls.Count == 0)
                {
                    return true;
                }
                return (splitContainer_Right.Panel2.Controls[0] != dataGridView1);
            }
            set
            {
                if (ItemLookupView2Position != value)
                {
                    // Both panels are shown during the swap. Visibility is then reapplied with the
                    // new position, so a hidden panel stays hidden on its new side. For example,
                    // with it hidden in Panel1 and Position set to true, Panel1 is expanded, the
                    // controls swap, and then Panel2 is collapsed.
                    bool save = ItemLookupView2Visible;
                    ItemLookupView2Visible = true;
                    SwapPanelControls(splitContainer_Right.Panel1, splitContainer_Right.Panel2);
                    toolStripButton_Panel2Replace.Checked = value;
                    ItemLookupView2Visible = save;
                }
            }
        }

        private void SwapPanelControls(Panel p1, Panel p2)
        {
            // The controls are copied into arrays first, because Clear empties the collections.
            // Each panel then receives the other's former controls.
            Control[] list1 = new Control[p1.Controls.Count];
            Control[] list2 = new Control[p2.Controls.Count];
            p1.Controls.CopyTo(list1, 0);
            p2.Controls.CopyTo(list2, 0);
            p1.Controls.Clear();
            p2.Controls.Clear();
            p1.Controls.AddRange(list2);
            p2.Controls.AddRange(list1);
        }
        #endregion

        #region 受信イベント
        /// <summary>リクエスト追加イベント</summary>
        private void Instance_AddRequest(object sender, RequestQueueEventArgs e)
        {
            try
            {
                // Repainting lets DrawNode show the orange updating color for queued nodes.
                // Exceptions, for example after the form is closed, are ignored.
                dragbleTreeView1.Invalidate();
            }
            catch (Exception) { }
        }

        /// <summary>リクエスト削除イベント</summary>
        private void Instance_RemoveRequest(object sender, RequestQueueEventArgs e)
        {
            try
            {
                dragbleTreeView1.Invalidate();
            }
            catch (Exception) { }
        }

        /// <summary>リクエスト開始イベント</summary>
        private void Instance_BeginRequest(object sender, RequestQueueEventArgs e)
        {
            try
            {
                toolStripStatusLabel_Status.Image = Properties.Resources.status_anim;
            }
            catch (Exception) { }
        }

        /// <summary>リクエスト終了イベント</summary>
        private void Instance_EndRequest(object sender, RequestQueueEndEventArgs e)
        {
            // The last-update label is refreshed on every finished request, whichever node it was
            // for.
            SetLastUpdate();

            try
            {
                // A non-empty string returned by a completion callback, such as the text from
                // ItemLookupComplete, becomes the status message and its tooltip.
                if (string.IsNullOrEmpty(e.Return as string) == false)
                {
                    this.toolStripStatusLabel_Message.ToolTipText = (string)e.Return;
                    this.toolStripStatusLabel_Message.Text = (string)e.Return;
                }

                // After each request the option object is asked for a software update check. Its
                // callback reports a failure in the status bar, and otherwise appends the result
                // to the window title unless the version string is empty.
                _option.SoftUpdateCheck(new SoftUpdateCheckedEventHandler((sender_, e_) =>
                {
                    if (e_.Error != null)
                    {
                        toolStripStatusLabel_Message.Text = "アップデートチェックに失敗しました｡" + e_.Error.Message;
                    }
                    else if (e_.Version != null)
                    {
                        if (string.IsNullOrEmpty(e_.Version))
                        {
                            return;
                        }
                        if (AmazonCheckOption.CurrentVersion != e_.Version)
                        {
                            this.Text += string.Format("    最新のバージョン{0}がリリースされています｡", e_.Version);
                        }
                        else
                        {
                            this.Text += string.Format("    アップデートチェック完了。最新のバージョンです｡");
                        }
                    }
                }));
            }
            catch (Exception) { }
        }
        /// <summary>リクエストエラーイベント</summary>
        private void RequestException(Exception error, object key)
        {
            try
            {
                // The exception message is shown in both the status text and its tooltip, so long
                // messages can still be read in full.
                this.toolStripStatusLabel_Message.Text = error.Message;
                this.toolStripStatusLabel_Message.ToolTipText = error.Message;
            }
            catch (Exception) { }
        }


        /// <summary>リクエスト全て終了イベント</summary>
        private void AllEndRequest(object sender)
        {
            try
            {
                toolStripStatusLabel_Status.Image = Properties.Resources.status_stop;
            }
            catch (Exception) { }
        }
        #endregion



        #region リクエスト　受信イベント

        private void dragbleTreeView1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Owner-draws each node: background, focus rectangle and label, then a colored count
            // after the label for carts, goods folders and groups.
            bool isUpdate = false;

            ItemBase iNode = (ItemBase)e.Node;

            GoodsFolderBase gfr = iNode as GoodsFolderBase;
            Cart cr = iNode as Cart;
            ItemGroup gr = iNode as ItemGroup;
            NewReleaseFolder nrf = iNode as NewReleaseFolder;

            isUpdate = iNode.IsUpdate;

            Graphics g = e.Graphics;

            TreeNode node = e.Node;
            Rectangle bounds = e.Node.Bounds;
            TreeNodeStates state = e.State;

            Font nodeFont = node.NodeFont;
            if (nodeFont == null)
            {
                nodeFont = node.TreeView.Font;
            }

            bool isBold = false;
            // An unseen new-release folder is drawn in bold. The bold font is created here and
            // disposed at the end, while the node or tree font is left alone.
            if (nrf != null && (nrf.Looked == false ))
            {
                nodeFont = new Font(nodeFont, FontStyle.Bold);
                isBold = true;
            }

            bool selected = (state & TreeNodeStates.Selected) == TreeNodeStates.Selected;
            bool focused = (e.State & TreeNodeStates.Focused) != 0;

            // Highlight text is used only when the node is both selected and focused; updating
            // nodes are always orange.
            Color foreColor = (selected == true && focused == true) ? SystemColors.HighlightText : node.ForeColor;
            if (foreColor == Color.Empty)
            {
                foreColor = node.TreeView.ForeColor;
            }
            if (isUpdate)
            {
                foreColor = Color.Orange;
            }

            // A selected node whose tree has lost focus gets the InactiveBorder background, so the
            // selection stays visible without looking active.
            Color backColor = selected == true ? (focused == true ? SystemColors.Highlight : SystemColors.InactiveBorder) : node.BackColor;
            if (backColor == Color.Empty)
            {
                backColor = node.TreeView.BackColor;
            }

            using (Brush brush = new SolidBrush(backColor))
            {
                g.FillRectangle(brush, bounds);
            }
            if (focused == true)
            {
                ControlPaint.DrawFocusRectangle(g, bounds, foreColor, SystemColors.Highlight);
            }
            TextRenderer.DrawText(g, e.Node.Text, nodeFont, bounds, foreColor, TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter);

            string cntText;
            Size cntSize;
            Color cntColor;
            // Cart is tested before GoodsFolderBase and ItemGroup, so a cart shows its price even
            // if it also matches a later type.
            if (cr != null)
            {
                //カート
                if (cr.IsSync == true)
                {
                    cntText = string.Format("({0})", cr.Price);
                    cntColor = Color.Blue;
                }
                else
                {
                    cntText = "(未同期)";
                    cntColor = Color.Red;
                }

                if (isUpdate)
                {
                    cntColor = Color.Orange;
                }

                cntSize = TextRenderer.MeasureText(cntText, nodeFont);
                // The suffix is drawn in a new rectangle starting at the right edge of the label
                // bounds and as wide as the measured text.
                bounds = new Rectangle(bounds.X + bounds.Width, bounds.Y, cntSize.Width, bounds.Height);
                TextRenderer.DrawText(g, cntText, nodeFont, bounds, cntColor, TextFormatFlags.VerticalCenter);

            }
            else if (gfr != null)
            {
                int cntInt = 0;
                cntInt = gfr.ItemCount;

                // A folder with items shows "(N)" in blue, an empty one "(0)" in red; a group with
                // 3 child nodes shows "(3)" in green.
                if (cntInt > 0)
                {
                    cntText = string.Format("({0})", cntInt.ToString());
                    cntColor = Color.Blue;
                }
                else
                {
                    cntText = "(0)";
                    cntColor = Color.Red;
                }

                if (isUpdate)
                {
                    cntColor = Color.Orange;
                }

                cntSize = TextRenderer.MeasureText(cntText, nodeFont);
                bounds = new Rectangle(bounds.X + bounds.Width, bounds.Y, cntSize.Width, bounds.Height);
                TextRenderer.DrawText(g, cntText, nodeFont, bounds, cntColor, TextFormatFlags.VerticalCenter);
            }
            else if (gr != null)
            {

                if (gr.TreeNode.Nodes.Count > 0)
                {
                    cntText = string.Format("({0})", gr.TreeNode.Nodes.Count.ToString());
                    cntColor = Color.Green;
                }
                else
                {
                    cntText = "(0)";
                    cntColor = Color.Red;
                }

                if (isUpdate)
                {
                    cntColor = Color.Orange;
                }

                cntSize = TextRenderer.MeasureText(cntText, nodeFont);
                bounds = new Rectangle(bounds.X + bounds.Width, bounds.Y, cntSize.Width, bounds.Height);
                TextRenderer.DrawText(g, cntText, nodeFont, bounds, cntColor, TextFormatFlags.VerticalCenter);
            }

            if (isBold == true)
            {
                nodeFont.Dispose();
            }
        }

        private void dragbleTreeView1_IsDragEvent(object sender, DragbleTreeView.DragbleTreeView.IsDragEventArgs e)
        {
            // Immovable sources and drops onto top-level nodes are refused. A target that cannot
            // take children is allowed only when its parent can, so the node lands beside it.
            if (((ItemBase)e.SrcNode).CanMove == false)
            {
                e.Cancel = true;
                return;
            }
            if (e.DstNode.Parent == null)
            {
                e.Cancel = true;
                return;
            }

            if (((ItemBase)e.DstNode).CanInsertChild == false)
            {
                if (((ItemBase)e.DstNode.Parent).CanInsertChild == false)
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if (e.DstNode.Nodes.Count == 0 || ((ItemBase)e.DstNode.Parent).CanInsertChild == false)
            {
                e.IsDropChild = true;
            }
        }

        private void dragbleTreeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == 0)
            {
                return;
            }
            ItemBase srcItem = SelectRequest;
            if (srcItem == null)
            {
                return;
            }
            // Double-clicking a group runs its update only when the option allows it; any other
            // node always updates.
            if (_option.DoubleClickGroupUpdate == false && srcItem is ItemGroup)
            {
                return;
            }
            SearchRequest();
        }


        private void dragbleTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (SelectRequest != null)
            {
                // SubUpdate runs on the newly selected node before the list is switched to it.
                this.SelectRequest.SubUpdate();
            }
            UpdateSelect();
            SetControlState_CurrentRequestItem();
        }

        private void dragbleTreeView1_DragOver(object sender, DragEventArgs e)
        {
            // None means the tree's own node drag logic did not accept the data; an item dragged
            // from the grid is then accepted as a copy.
            if (e.Effect == DragDropEffects.None && IsListToTreeViewDrag(e))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void dragbleTreeView1_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Effect == DragDropEffects.None && IsListToTreeViewDrag(e))
            {
                TreeNode clickedNode = dragbleTreeView1.GetNodeAt(dragbleTreeView1.PointToClient(Cursor.Position));
                // The dropped AmazonId is inserted at the top of the target folder's view.
                AmazonId aid = e.Data.GetData(typeof(AmazonId)) as AmazonId;
                if (aid != null)
                {
                    e.Effect = DragDropEffects.Copy;
                    GoodsFolderBase gr = (GoodsFolderBase)(ItemBase)clickedNode;

                    gr.View.Insert(0, aid);
                }
            }
        }

        private bool IsListToTreeViewDrag(DragEventArgs e)
        {
            // Returns false only for an AmazonId held over a group, which cannot hold items; any
            // other data counts as droppable here.
            if (e.Data.GetDataPresent(typeof(AmazonId)) == true)
            {
                TreeNode clickedNode = dragbleTreeView1.GetNodeAt(dragbleTreeView1.PointToClient(Cursor.Position));
                if ((ItemBase)clickedNode is ItemGroup)
                {
                    return false;
                }
            }
            return true;
        }

        private void contextMenuStrip_Request_Opening(object sender, CancelEventArgs e)
        {
            ItemBase iTreeNode = this.SelectRequest;
            if (iTreeNode == null)
            {
                e.Cancel = true;
                return;
            }

            RequestItem ir = iTreeNode as RequestItem;

            // The first menu entry keeps the same action but is labelled for what Update does on
            // each node type.
            if (iTreeNode is ItemGroup)
            {
                toolStripMenuItem_Search.Text = "グループ検索(&U)";
            }
            else if (iTreeNode is RequestItem)
            {
                toolStripMenuItem_Search.Text = "検索(&U)";
            }
            else if (iTreeNode is Cart)
            {
                toolStripMenuItem_Search.Text = "Amazonのカートに転送(&U)";
            }
            else
            {
                toolStripMenuItem_Search.Text = "商品情報更新(&U)";
            }

            toolStripMenuItem_Delete.Enabled = iTreeNode.CanDelete;
            toolStripMenuItem_Clear.Enabled = iTreeNode is GoodsFolderBase;

            toolStripMenuItem_Check.Enabled = this.SelectRequest is ItemGroup || this.SelectRequest is RequestItem;
            toolStripMenuItem_UpdateCheck.Enabled = ir != null && ir.CanUpdateCheck;
            if (ir != null)
            {
                // The submenu items are Default, Enable and Disable in that order, so the item
                // whose index equals the flag's int value is checked. For example, Enable checks
                // the second entry.
                for (int i = 0; i != toolStripMenuItem_UpdateCheck.DropDownItems.Count; i++)
                {
                    ToolStripMenuItem menuitem = (ToolStripMenuItem)toolStripMenuItem_UpdateCheck.DropDownItems[i];
                    menuitem.Checked = (i == (int)ir.UpdateCheckFlag);
                }
            }
        }

        private void toolStripMenuItem_Search_Click(object sender, EventArgs e)
        {
            SearchRequest();
        }

        private void toolStripMenuItem_Check_Click(object sender, EventArgs e)
        {
            UpdateCheckRequest();
        }

        private void toolStripMenuItem_SearchCancel_Click(object sender, EventArgs e)
        {
            CancelRequest();
        }

        private void toolStripMenuItem_Clear_Click(object sender, EventArgs e)
        {
            ClearRequest();
        }

        private void toolStripMenuItem_Delete_Click(object sender, EventArgs e)
        {
            DeleteRequest();
        }

        private void toolStripMenuItem_AddRequest_Click(object sender, EventArgs e)
        {
            if (this.SelectRequest == null)
            {
                return;
            }
            // Each add command uses InsertNewRequest, which places the node under the nearest
            // ancestor that accepts children and selects it.
            ItemBase newItem = new RequestItem();
            newItem.Title = "新規リクエスト";
            InsertNewRequest(this.SelectRequest, newItem, true);
        }


        private void toolStripMenuItem_AddGoodsFolder_Click(object sender, EventArgs e)
        {
            if (this.SelectRequest == null)
            {
                return;
            }
            ItemBase newItem = new GoodsFolder();
            newItem.Title = "新規商品フォルダ";
            InsertNewRequest(this.SelectRequest, newItem, true);
        }

        private void toolStripMenuItem_AddCart_Click(object sender, EventArgs e)
        {
            if (this.SelectRequest == null)
            {
                return;
            }
            ItemBase newItem = new Cart();
            newItem.Title = "新規サブカート";
            InsertNewRequest(this.SelectRequest, newItem, true);
        }

        private void toolStripMenuItem_AddGroup_Click(object sender, EventArgs e)
        {
            if (this.SelectRequest == null)
            {
                return;
            }
            ItemBase newItem = new ItemGroup();
            newItem.Title = "新規グループ";
            InsertNewRequest(this.SelectRequest, newItem, true);
        }

        private void toolStripMenuItem_UpdateCheck_Default_Click(object sender, EventArgs e)
        {
            // The flag is set only on request nodes; the context menu disables this submenu for
            // every other node.
            RequestItem ir = this.SelectRequest as RequestItem;
            if (ir != null)
            {

                ir.UpdateCheckFlag = UpdateCheckFlag.Default;
            }
        }
        private void toolStripMenuItem_UpdateCheck_Enable_Click(object sender, EventArgs e)
        {
            RequestItem ir = this.SelectRequest as RequestItem;
            if (ir != null)
            {

                ir.UpdateCheckFlag = UpdateCheckFlag.Enable;
            }

        }
        private void toolStripMenuItem_UpdateCheck_Disable_Click(object sender, EventArgs e)
        {
            RequestItem ir = this.SelectRequest as RequestItem;
            if (ir != null)
            {

                ir.UpdateCheckFlag = UpdateCheckFlag.Disable;
            }
        }
        private void toolStripMenuItem_UpSort_Click(object sender, EventArgs e)
        {
            SortRequest(TreeViewItemComparer.SortMode.Up);
        }
        private void toolStripMenuItem_DownSort_Click(object sender, EventArgs e)
        {
            SortRequest(TreeViewItemComparer.SortMode.Down);
        }

        private void toolStripMenuItem_CountUpSort_Click(object sender, EventArgs e)
        {
            SortRequest(TreeViewItemComparer.SortMode.CountUp);
        }

        private void toolStripMenuItem_CountDownSort_Click(object sender, EventArgs e)
        {
            SortRequest(TreeViewItemComparer.SortMode.CountDown);
        }

        private void toolStripMenuItem_TypeSort_Click(object sender, EventArgs e)
        {
            SortRequest(TreeViewItemComparer.SortMode.Type);
        }
        #endregion


        #region アマゾンアイテムリスト　受信イベント

        /// <summary>データグリッドの指定の色変更</summary>
        private void SetRowIgnoreColor(int index)
        {
            // Reads Ignore from the bound data row and sets every cell's fore colors to LightGray,
            // or to the row's default colors when not ignored. The index is a grid row, which is
            // view order, as the binding source's indexes are.
            DataGridViewRow row = dataGridView1.Rows[index];
            DataRowView dView = (DataRowView)row.DataBoundItem;
            bool ignore = (bool)dView.Row["Ignore"];
            Color orgDefaultColor = row.DefaultCellStyle.ForeColor;
            Color orgSelectColor = row.DefaultCellStyle.SelectionForeColor;
            Color negDefaultColor = orgDefaultColor;
            Color negSelectColor = orgSelectColor;

            if (ignore)
            {
                negDefaultColor = negSelectColor = Color.LightGray;
            }
            foreach (DataGridViewCell c in row.Cells)
            {
                c.Style.ForeColor = negDefaultColor;
                c.Style.SelectionForeColor = negSelectColor;
            }
        }

        private void dataGridView1_CurrentItemChanged(object sender, EventArgs e)
        {
            // Choosing a row starts the detail lookup for its item through the LookUpItem setter.
            LookUpItem = SelectAmazonItem;
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells (index -1) are ignored; the option decides whether a cell double-click
            // opens the page, adds to the cart or copies.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            switch (_option.DoubleClickAction)
            {
                case DoubleClickAction.Page:
                    ListItem_OpenItemPage();
                    break;
                case DoubleClickAction.Cart:
                    ListItem_Cart();
                    break;
                case DoubleClickAction.Copy:
                    ListItem_Copy();
                    break;
            }
        }

        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }
            DataGridViewRow row = dataGridView1.Rows[e.RowIndex];
            DataGridViewCell cell = row.Cells[e.ColumnIndex];
            DataRowView view = (DataRowView)row.DataBoundItem;
            Rectangle paintRect = new Rectangle(e.CellBounds.X + 1, e.CellBounds.Y + 1, e.CellBounds.Width - 2, e.CellBounds.Height - 2);

            string path = view.Row["Thumbnail"] as string;

            // Only the image column is painted here; every other cell uses default painting.
            if (dataGridView1.Columns[e.ColumnIndex] != Column_Image)
            {
                return;
            }

            e.Handled = true;
            e.Paint(e.CellBounds, DataGridViewPaintParts.SelectionBackground | DataGridViewPaintParts.Border | DataGridViewPaintParts.Background);

            // In list mode the cell shows one of two small icons, depending on whether the item
            // has a thumbnail path.
            if (ListMode == 0)
            {
                DrawThumbnail(e.Graphics, !string.IsNullOrEmpty(path), paintRect);
                return;
            }
            else
            {
                // In thumbnail mode a ThumbnailListViewItem cached in row.Tag holds each image.
                // Images are created only while the grid allows it and for rows that
                // IsCreatedImagePreviewRow accepts, so loading moves down the visible rows one at
                // a time.
                bool isCreateImage = dataGridView1.IsCreateImage;
                int baseIndex = dataGridView1.FirstDisplayedScrollingRowIndex;
                if (e.RowIndex != baseIndex)
                {
                    //初期の可視行数に行がみつからないとサイズが正しく計算できないので再ペイント
                    if (baseIndex < dataGridView1.Rows.Count && dataGridView1.Rows[baseIndex].Tag == null)
                    {
                        if (isCreateImage)
                        {
                            dataGridView1.InvalidateRow(baseIndex);
                        }
                    }
                }


                ThumbnailListViewItem item = row.Tag as ThumbnailListViewItem;
                if (item == null)
                {
                    if (isCreateImage == true && IsCreatedImagePreviewRow(e.RowIndex))
                    {
                        if (!string.IsNullOrEmpty(path))
                        {
                            item = new ThumbnailListViewItem(cell);
                            item.Path = path;
                            item.CreateImage(false);
                        }
                        else
                        {
                            // Rows without a path get the shared Empty marker, so they are not
                            // checked again on later paints.
                            item = ThumbnailListViewItem.Empty;
                        }
                        row.Tag = item;
                    }
                }
                // When the row's thumbnail path has changed, the cached item is reloaded, or
                // replaced if it was the shared Empty marker.
                if (item != null && item.Path != path)
                {
                    if (isCreateImage == true)
                    {
                        if (item == ThumbnailListViewItem.Empty)
                        {
                            item = new ThumbnailListViewItem(cell);
                            item.Path = path;
                            row.Tag = item;
                        }
                        else
                        {
                            item.Path = path;
                        }
                        item.CreateImage(false);
                    }
                }
                if (item != null && item.Image != null)
                {
                    // Row height and column width only grow to fit: a 21-pixel row with a 60×75
                    // image becomes 75 high, and the column widens from 17 to 60. They shrink back
                    // only when the list is switched or list mode is chosen.
                    row.Height = row.Height > item.Image.Height ? row.Height : item.Image.Height;
                    Column_Image.Width = Column_Image.Width > item.Image.Width ? Column_Image.Width : item.Image.Width;

                    CenterDrawImage(e.Graphics, item.Image, paintRect);
                }
                else
                {
                    DrawThumbnail(e.Graphics, !string.IsNullOrEmpty(path), paintRect);
                }

                //未作成、未定項目は次の行を再描画
                if (item == ThumbnailListViewItem.Empty || (item != null && item.Image != null && item.Image.Height <= 17))
                {
                    // After an empty row or a thumbnail no taller than 17 pixels, the next visible
                    // row without an item is repainted so its image gets created.
                    int nextIndex = e.RowIndex + 1;
                    if (nextIndex <= (dataGridView1.FirstDisplayedScrollingRowIndex + dataGridView1.DisplayedRowCount(true)))
                    {
                        if (nextIndex < dataGridView1.Rows.Count && dataGridView1.Rows[nextIndex].Tag == null)
                        {
                            dataGridView1.InvalidateRow(nextIndex);
                        }
                    }
                }

            }

        }

        private TextFormatFlags MakeFromCellStyle(DataGridViewCellStyle style)
        {
            // Turns a cell style's alignment and wrap mode into TextRenderer flags; VerticalCenter
            // is always added.
            TextFormatFlags retFormat = TextFormatFlags.Default;


            switch (style.Alignment)
            {
                case DataGridViewContentAlignment.TopLeft:
                    break;
                case DataGridViewContentAlignment.TopCenter:
                    retFormat |= TextFormatFlags.HorizontalCenter;
                    break;
                case DataGridViewContentAlignment.TopRight:
                    retFormat |= TextFormatFlags.Right;
                    break;
                case DataGridViewContentAlignment.MiddleLeft:
                    retFormat |= TextFormatFlags.HorizontalCenter;
                    break;
                case DataGridViewContentAlignment.MiddleCenter:
                    retFormat |= TextFormatFlags.HorizontalCenter;
                    break;
                case DataGridViewContentAlignment.MiddleRight:
                    retFormat |= TextFormatFlags.HorizontalCenter | TextFormatFlags.Right;
                    break;
                case DataGridViewContentAlignment.BottomLeft:
                    retFormat |= TextFormatFlags.Bottom;
                    break;
                case DataGridViewContentAlignment.BottomCenter:
                    retFormat |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                    break;
                case DataGridViewContentAlignment.BottomRight:
                    retFormat |= TextFormatFlags.Bottom | TextFormatFlags.Right;
                    break;
                default:
                    break;
            }

            if (style.WrapMode == DataGridViewTriState.True)
            {
                retFormat |= TextFormatFlags.WordBreak;
            }

            retFormat |= TextFormatFlags.VerticalCenter;

            return retFormat;
        }

        private bool IsCreatedImagePreviewRow(int index)
        {
            // A row may create its image when it is the first row, the first displayed row, or
            // follows a row that is off screen or already done (Empty or has an image). This keeps
            // each row waiting for the one above it.
            if (index == 0)
            {
                return true;
            }

            if (dataGridView1.FirstDisplayedScrollingRowIndex == index)
            {
                return true;
            }

            DataGridViewRow beforeRow = dataGridView1.Rows[index - 1];
            if (!beforeRow.Displayed)
            {
                return true;
            }

            ThumbnailListViewItem beforeItem = beforeRow.Tag as ThumbnailListViewItem;

            if (beforeItem == ThumbnailListViewItem.Empty)
            {
                return true;
            }
            else if (beforeItem != null && beforeItem.Image != null)
            {
                return true;
            }
            return false;
        }

        private void DrawThumbnail(Graphics g, bool isThumbnail, Rectangle rect)
        {
            // The two icons are loaded on first use and then kept in the fields below for every
            // later paint.
            if (_enableJacketImage == null)
            {
                _enableJacketImage = Properties.Resources.Control_PictureBox;
            }
            if (_disableJacketImage == null)
            {
                _disableJacketImage = Properties.Resources.Control_PictureBoxShadow;
            }

            // Centers the icon at its own size; the rectangle is not used for scaling.
            Point pos = new Point();
            pos.X = rect.X + rect.Width / 2 - _enableJacketImage.Size.Width / 2;
            pos.Y = rect.Y + rect.Height / 2 - _enableJacketImage.Size.Height / 2;
            if (isThumbnail)
            {
                g.DrawImage(_enableJacketImage, pos);
            }
            else
            {
                g.DrawImage(_disableJacketImage, pos);
            }
        }

        private System.Drawing.Image _enableJacketImage;

        private System.Drawing.Image _disableJacketImage;

        private void CenterDrawImage(Graphics g, System.Drawing.Image image, Rectangle rect)
        {
            float ratio;
            // Fits the image inside rect keeping its aspect ratio. The smaller ratio is used
            // unless it is zero. For example, a 200×200 image in a 100×50 cell uses 0.25, is drawn
            // 50×50, and is offset X 50-25=25 and Y 25-25=0.
            float widthRatio = (float)rect.Width / (float)image.Size.Width;
            float heightRatio = (float)rect.Height / (float)image.Size.Height;
            ratio = (widthRatio < heightRatio) ? widthRatio == 0 ? heightRatio : widthRatio
                                               : heightRatio == 0 ? widthRatio : heightRatio;

            PointF drawPoint;
            drawPoint = new PointF();
            drawPoint.X = rect.Width / 2 - image.Size.Width * ratio / 2;
            drawPoint.Y = rect.Height / 2 - image.Size.Height * ratio / 2;

            System.Drawing.Drawing2D.Matrix retMatrix = g.Transform;

            System.Drawing.Drawing2D.Matrix afMatrix = new System.Drawing.Drawing2D.Matrix();
            // Translates to the cell, scales, then translates by the offset divided by the ratio,
            // because that last translation is applied after scaling.
            afMatrix.Translate(rect.X, rect.Y);
            afMatrix.Scale(ratio, ratio);
            afMatrix.Translate(drawPoint.X / ratio, drawPoint.Y / ratio);

            // Graphics.Transform returns a copy, so the saved matrix can be put back after drawing
            // and then disposed.
            g.Transform = afMatrix;
            g.DrawImage(image, new Rectangle(0, 0, image.Size.Width, image.Size.Height));
            g.Transform = retMatrix;
            afMatrix.Dispose();
            retMatrix.Dispose();

        }

        private void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            DataGridViewColumn col = grid.Columns[e.ColumnIndex];
            // Clicking the same header cycles ascending, descending, then unsorted by clearing the
            // binding source's sort; a different column starts at ascending.
            if (col == grid.SortedColumn && (grid.SortOrder == SortOrder.Descending))
            {
                this.bindingSource_AmazonItem.Sort = null;
            }
            else if (col == grid.SortedColumn && (grid.SortOrder == SortOrder.Ascending))
            {
                grid.Sort(col, ListSortDirection.Descending);
            }
            else
            {
                grid.Sort(col, ListSortDirection.Ascending);
            }
        }

        private void dataGridView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            AmazonItemBase selectItem = this.SelectAmazonItem;
            var dragCell = (DataGridViewCell)e.Item;

            if (selectItem == null)
            {
                return;
            }
            // The drag data carries the item's AmazonId for drops on tree folders and the cell
            // text for other targets.
            DataObject dgData = new DataObject();
            dgData.SetData(typeof(AmazonId), selectItem.Id);

            string cellValue = dragCell.Value as string;
            if (cellValue != null)
            {
                dgData.SetText(cellValue);
            }

            // The cell itself is added only when the grid is unsorted, so reordering within the
            // list is possible only while view order matches list order.
            if (this.dataGridView1.SortOrder == SortOrder.None)
            {
                dgData.SetData(typeof(DataGridViewCell), dragCell);
            }

            this.DoDragDrop(dgData, DragDropEffects.All);
        }
        private void dataGridView1_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            if (IsListToListDrag(e))
            {
                e.Effect = DragDropEffects.Move;
            }
            return;
        }

        private void dataGridView1_DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if (IsListToListDrag(e))
            {
                DataGridViewCell dragCell = (DataGridViewCell)e.Data.GetData(typeof(DataGridViewCell));
                if (dragCell != null)
                {
                    Point sp = this.dataGridView1.PointToClient(Cursor.Position);
                    DataGridView.HitTestInfo info = this.dataGridView1.HitTest(sp.X, sp.Y);
                    if (info.ColumnIndex >= 0 && info.RowIndex >= 0)
                    {
                        // Grid row indexes are mapped to dataTable1 indexes through the DataRow
                        // objects, because the filter can hide rows. The table index equals the
                        // list index that ListItem_Move expects.
                        int src = dragCell.RowIndex;
                        int dst = info.RowIndex;

                        DataRow srcrow = ((DataRowView)dataGridView1.Rows[src].DataBoundItem).Row;
                        DataRow dstrow = ((DataRowView)dataGridView1.Rows[dst].DataBoundItem).Row;
                        src = dataTable1.Rows.IndexOf(srcrow);
                        dst = dataTable1.Rows.IndexOf(dstrow);

                        this.ListItem_Move(src, dst);
                        // After the move the cursor goes to the drop row.
                        this.bindingSource_AmazonItem.Position = info.RowIndex;
                        e.Effect = DragDropEffects.Move;
                    }
                }
            }
            return;
        }

        private bool IsListToListDrag(DragEventArgs e)
        {
            // A drag counts as a reorder only when it carries a grid cell and the pointer is over
            // a data row.
            if (!e.Data.GetDataPresent(typeof(DataGridViewCell)))
            {
                return false;
            }
            Point pos = this.dataGridView1.PointToClient(Cursor.Position);
            DataGridView.HitTestInfo info = this.dataGridView1.HitTest(pos.X, pos.Y);
            if (info.RowIndex < 0)
            {
                return false;
            }
            DataGridViewCell dragCell = (DataGridViewCell)e.Data.GetData(typeof(DataGridViewCell));
            if (dragCell == null)
            {
                return false;
            }

            return true;
        }

        #endregion




        #region リスト操作
        private void SearchRequest()
        {
            if (this.SelectRequest != null)
            {
                this.SelectRequest.Update();
            }
        }

        private void UpdateCheckRequest()
        {
            if (this.SelectRequest != null)
            {
                // A request's new-item check needs its search sorted by a release-date key and at
                // least one earlier search; groups go straight to UpdateCheck.
                RequestItem ri = this.SelectRequest as RequestItem;
                if (ri != null)
                {
                    var requestData = ri.ItemProperty.RequestData;
                    string sort = string.Empty;
                    if (requestData.ContainsKey("Sort"))
                    {
                        sort = requestData["Sort"];
                    }
                    switch (sort)
                    {
                        case "-release-date":
                        case "-orig-rel-date":
                        case "daterank":
                            break;
                        default:
                            MessageBox.Show("検索条件の｢ソート｣が発売日順でないと新作チェックは出来ません｡", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                    }

                    if (ri.LastUpdate == DateTime.MinValue)
                    {
                        MessageBox.Show("最低一回の検索を実行しないと新作チェックは出来ません｡", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                // Results are collected in the root's new-release folder.
                this.SelectRequest.UpdateCheck(_rootRequest.NewReleaseFolder);
            }
        }


        private void CancelRequest()
        {
            if (this.SelectRequest != null)
            {
                this.SelectRequest.CancelUpdate();
            }
        }
        private void ClearRequest()
        {
            if (CurrentListItem == null)
            {
                return;
            }
            // Empties the list shown in the grid; ClearRequest does nothing when no list is shown.
            this.CurrentListItem.Clear();
        }


        private void DeleteRequest()
        {
            ItemBase iTreeNode = this.SelectRequest;
            if (iTreeNode == null)
            {
                return;
            }

            if (iTreeNode.CanDelete == false)
            {
                return;
            }

            // Requests and groups each have their own confirmation option; other deletable nodes
            // are removed without asking.
            if (_option.DeleteInfo && iTreeNode is RequestItem
                && MessageBox.Show(string.Format("｢{0}｣を削除しても良いですか?", iTreeNode.Title), "確認", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return;
            }

            if (_option.DeleteGroupInfo && iTreeNode is ItemGroup
                && MessageBox.Show(string.Format("｢{0}｣を削除しても良いですか?", iTreeNode.Title), "確認", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return;
            }

            // The selection moves first, to the previous sibling, else the next, else the parent,
            // so AfterSelect switches the grid away from the node before it is removed.
            TreeNode treeNode = (TreeNode)iTreeNode;
            if (treeNode.PrevNode != null)
            {
                dragbleTreeView1.SelectedNode = treeNode.PrevNode;
            }
            else
            {
                dragbleTreeView1.SelectedNode = treeNode.NextNode != null ? treeNode.NextNode : treeNode.Parent;
            }

            // The node's running update is cancelled before the node leaves the tree.
            iTreeNode.CancelUpdate();
            treeNode.Remove();
        }

        private void SortRequest(TreeViewItemComparer.SortMode sortMode)
        {
            ItemBase iTreeNode = this.SelectRequest;
            if (iTreeNode == null)
            {
                return;
            }
            // Climbs to the nearest ancestor that allows sorting; if none does, nothing happens.
            while (iTreeNode.CanSort == false)
            {
                iTreeNode = iTreeNode.Parent;
                if (iTreeNode == null)
                {
                    return;
                }
            }
            dragbleTreeView1.SuspendLayout();
            TreeNode[] nodes = new TreeNode[iTreeNode.TreeNode.Nodes.Count];
            for (int i = 0; i != nodes.Length; i++)
            {
                nodes[i] = iTreeNode.TreeNode.Nodes[i];
            }
            // Array.Sort is not stable, so nodes that compare equal, such as two of the same kind
            // in Type mode, may swap places.
            Array.Sort(nodes, new TreeViewItemComparer(sortMode));

            // Children are cleared and re-added in sorted order; the tree has no in-place reorder.
            iTreeNode.TreeNode.Nodes.Clear();
            iTreeNode.TreeNode.Nodes.AddRange(nodes);
            dragbleTreeView1.ResumeLayout();
        }

        private void ListItem_OpenItemPage()
        {
            AmazonItemBase item = SelectAmazonItem;
            if (item == null)
            {
                return;
            }
            Uri pageUri;
            // Only absolute http or https addresses are opened; any other DetailPageURL is ignored
            // without a message.
            if (!Uri.TryCreate(item.DetailPageURL, UriKind.Absolute, out pageUri)
                || (pageUri.Scheme != Uri.UriSchemeHttp && pageUri.Scheme != Uri.UriSchemeHttps))
            {
                return;
            }
            Program.OpenPage(item.DetailPageURL);
        }

        private void ListItem_Cart()
        {
            AmazonItemBase item = SelectAmazonItem;
            if (item == null)
            {
                return;
            }
            // Adds the item's Id to the root cart's view.
            this.RootRequest.Cart.View.Add(item.Id);
        }

        private void ListItem_Copy()
        {
            if (this.dataGridView1.SelectedCells.Count < 1)
            {
                return;
            }
            DataGridViewCell selCell = this.dataGridView1.SelectedCells[0];
            // Only string cells are copied; an int cell such as Price leaves the clipboard as it
            // was.
            string value = selCell.Value as string;
            if (value == null)
            {
                return;
            }
            Clipboard.SetText(value);
        }

        private void ListItem_Delete()
        {
            AmazonItemBase item = SelectAmazonItem;
            if (item == null)
            {
                return;
            }

            if (CurrentListItem == null)
            {
                return;
            }
            // Unsorted, the current row's table index equals its list index and is removed by
            // position. Sorted, the item is removed by Id instead.
            if (this.dataGridView1.SortOrder == SortOrder.None)
            {
                if (bindingSource_AmazonItem.Position < 0 || bindingSource_AmazonItem.Position >= CurrentListItem.Count)
                {
                    return;
                }
                CurrentListItem.RemoveAt(dataTable1.Rows.IndexOf(((DataRowView)bindingSource_AmazonItem.Current).Row));
            }
            else
            {
                CurrentListItem.Remove(item.Id);
            }
        }

        private void ListItem_Ignore()
        {
            AmazonItemBase item = SelectAmazonItem;
            if (item == null)
            {
                return;
            }
            // Toggles the flag on the item; the row changes color and filtering once the change
            // reaches the table through ListChangedEventHandler.
            item.Ignore = !item.Ignore;
        }

        private void ListItem_Move(int srcIndex, int dstIndex)
        {
            if (CurrentListItem == null)
            {
                return;
            }
            // Moving onto the same index is skipped.
            if (srcIndex != dstIndex)
            {
                CurrentListItem.Move(srcIndex, dstIndex);
            }
        }
        #endregion

        private void contextMenuStrip_List_Opening(object sender, CancelEventArgs e)
        {
            AmazonItemBase iItem = SelectAmazonItem;
            if (iItem == null)
            {
                e.Cancel = true;
                return;
            }

            ItemBase selectRequest = this.SelectRequest;
            // Deleting from the list is offered only for goods folders; search results cannot be
            // deleted one by one.
            toolStripMenuItem_DeleteItem.Enabled = (selectRequest != null && selectRequest is GoodsFolderBase) ;

        }

        private void toolStripMenuItem_ListCopy_Click(object sender, EventArgs e)
        {
            ListItem_Copy();
        }

        private void toolStripMenuItem_Cart_Click(object sender, EventArgs e)
        {
            ListItem_Cart();
        }

        private void toolStripMenuItem_OpenPage_Click(object sender, EventArgs e)
        {
            ListItem_OpenItemPage();
        }

        private void toolStripMenuItem_Ignore_Click_1(object sender, EventArgs e)
        {
            ListItem_Ignore();
        }

        private void toolStripMenuItem_DeleteItem_Click(object sender, EventArgs e)
        {
            ListItem_Delete();
        }

        private void toolStripMenuItem_Ignore_Click(object sender, EventArgs e)
        {
            ListItem_Ignore();
        }

        private void toolStripButton_DataGridListView_Click(object sender, EventArgs e)
        {
            ListMode = 0;
        }

        private void toolStripButton_ThumbnailListView_Click(object sender, EventArgs e)
        {
            ListMode = 1;
        }

        private void toolStripButton_ThumbnailView_Click(object sender, EventArgs e)
        {
            ListMode = 2;
        }


        private void CurrentEditItemSearch()
        {
            // A modified edit replaces the editor's source and becomes the shown list as an
            // unowned search, then the shown list is updated. Without an edit, the current list is
            // simply updated.
            if (requestEditor1.Modified)
            {
                SearchItemProperty p = requestEditor1.ModifiedProperty;
                requestEditor1.SourceProperty = p;
                CurrentListItem = p;
            }
            if (CurrentListItem != null)
            {
                this.CurrentListItem.Update();
            }
        }

        private void requestEditor1_FormEnter(object sender, EventArgs e)
        {
            CurrentEditItemSearch();
        }

        private void requestEditor1_ModifiedChanged(object sender, EventArgs e)
        {
            // Any change the editor reports marks it modified, which enables Save for request
            // nodes.
            RequestEditorModified = true;
        }


        private void requestEditor1_FormValueChanged(object sender, EventArgs e)
        {
        }

        private void toolStripButton_SearchEdit_Click(object sender, EventArgs e)
        {
            CurrentEditItemSearch();
        }

        private void toolStripButton_SearchEditerCancel_Click(object sender, EventArgs e)
        {
            if (CurrentListItem != null)
            {
                CurrentListItem.CancelUpdate();
            }
        }


        /// <summary>
        /// Creates a request from the edited search, or from the shown search when there is no
        /// edit, under the selected node or RequestRoot.
        /// </summary>
        private void toolStripButton_New_Click(object sender, EventArgs e)
        {
            ItemBase selReq = this.SelectRequest;
            if (selReq == null)
            {
                selReq = RootRequest.RequestRoot;
            }

            SearchItemProperty param;
            if (requestEditor1.Modified)
            {
                param = requestEditor1.ModifiedProperty;
            }
            else
            {
                param = CurrentListItem as SearchItemProperty;
                if (param == null)
                {
                    param = requestEditor1.ModifiedProperty;
                }
                else
                {
                    RequestItem ri = this.SelectRequest as RequestItem;
                    if (ri != null)
                    {
                        // If the shown search is the selected request's own property, a clone is
                        // used so the two requests do not share one property.
                        if (ri.ItemProperty == param)
                        {
                            param = param.Clone();
                        }
                    }
                }
            }
            if (param == null)
            {
                return;
            }

            RequestItem newRequest = new RequestItem(param);
            newRequest.AutoNaming("新規リクエスト");
            InsertNewRequest(selReq, newRequest, true);
        }

        private void toolStripButton_Save_Click(object sender, EventArgs e)
        {
            RequestItem selReq = this.SelectRequest as RequestItem;
            if (selReq == null)
            {
                return;
            }

            SearchItemProperty param;
            if (requestEditor1.Modified)
            {
                param = requestEditor1.ModifiedProperty;
            }
            else
            {
                param = CurrentListItem as SearchItemProperty;
            }
            if (param == null)
            {
                return;
            }

            // Saving the property that is already in place does nothing. Otherwise the old
            // property's update is cancelled, the edit replaces it, and UpdateSelect reloads the
            // list and clears the modified flag.
            if (selReq.ItemProperty == param)
            {
                return;
            }
            selReq.ItemProperty.CancelUpdate();
            selReq.ItemProperty = param;
            UpdateSelect();
        }

        private void bindingSource_AmazonItem_CurrentItemChanged(object sender, EventArgs e)
        {
            SetControlState_CurrentAmazonItem();
        }

        private void bindingSource_AmazonItem_ListChanged(object sender, ListChangedEventArgs e)
        {
            // The count is the binding source's, so rows hidden by the ignore filter are not
            // counted.
            toolStripStatusLabel_ItemCount.Text = string.Format("{0}Item", bindingSource_AmazonItem.Count);

            // With FirstAutoSelect, the first row added to an empty list is looked up at once,
            // without a click.
            if (_option.FirstAutoSelect && ((BindingSource)sender).Count == 1)
            {
                switch (e.ListChangedType)
                {
                    case ListChangedType.ItemAdded:
                        LookUpItem = SelectAmazonItem;
                        break;
                }
            }

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                    dragbleTreeView1.Invalidate();
                    // Monoのグリッドは行を消す前に次の行へ移り、その消す前の行番号を位置にするので、今の行に合わせ直す
                    if (e.ListChangedType == ListChangedType.ItemDeleted && dataGridView1.CurrentRow != null)
                    {
                        bindingSource_AmazonItem.Position = dataGridView1.CurrentRow.Index;
                    }
                    // Monoでは先頭の追加や削除でCurrentItemChangedが来ない
                    SetControlState_CurrentAmazonItem();
                    break;
            }
        }



        #region 情報パネル表示遅延処理用

        private void splitContainer_Left_Panel2_VisibleChanged(object sender, EventArgs e)
        {
            // The left panel stops refreshing while it is collapsed.
            itemLookupPanel_First.SuspendView = splitContainer_Left.Panel2Collapsed;
        }

        private void splitContainer_Right_Panel1_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void splitContainer_Right_Panel2_VisibleChanged(object sender, EventArgs e)
        {
            // itemLookupPanel_Second is suspended while Panel2 is collapsed.
            itemLookupPanel_Second.SuspendView = splitContainer_Right.Panel2Collapsed;

        }
        #endregion



        private void SetControlState_CurrentAmazonItem()
        {
            AmazonItemBase item = SelectAmazonItem;
            // Item actions are enabled only when a row is current; the page button also needs a
            // non-empty DetailPageURL.
            toolStripButton_Cart.Enabled = item != null;
            toolStripButton_Page.Enabled = (item != null && !string.IsNullOrEmpty(item.DetailPageURL));
            toolStripButton_Copy.Enabled = item != null;
            toolStripButton_Delete.Enabled = item != null;
            toolStripButton_Ignore.Enabled = item != null;
        }

        private void SetControlState_CurrentRequestItem()
        {
            // New-item checks are allowed only for groups and requests, the same rule the context
            // menu uses.
            toolStripButton_Check.Enabled = this.SelectRequest is ItemGroup || this.SelectRequest is RequestItem;
        }

        private void SetLastUpdate()
        {
            SearchItemProperty iProp = CurrentListItem as SearchItemProperty;
            // Only searches carry a last-update time; other lists, or a search never run
            // (DateTime.MinValue), show "不明".
            if (iProp == null || iProp.LastUpdate == DateTime.MinValue)
            {
                toolStripStatusLabel_Update.Text = "最終更新 : 不明";
            }
            else
            {
                toolStripStatusLabel_Update.Text = string.Format("最終更新 : {0}", iProp.LastUpdate);
            }
        }
    }
}
