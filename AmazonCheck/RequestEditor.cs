using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AmazonCheck
{
    /// <summary>
    /// 検索条件の編集コントロール(ジャンルのツリーと、選択中のジャンルの検索項目)
    /// </summary>
    public class RequestEditor : UserControl, INotifyPropertyChanged
    {
        private SplitContainer splitContainer1;
        private BrowseTreeView browseTreeView1;
        private TableLayoutPanel tableLayoutPanel_Form;

        /// <summary>編集中の値(TagName → 値)。項目のコントロールと BindingProxy でつながっている</summary>
        private Dictionary<string, string> _requestData = new Dictionary<string, string>();
        /// <summary>値を画面に読み込んでいる間は編集とみなさない</summary>
        private bool _loading;
        private bool _modified;

        public event EventHandler FormValueChanged;
        public event EventHandler FormEnter;
        public event EventHandler ModifiedChanged;

        public RequestEditor()
        {
            InitializeComponent();
        }

        #region 初期化
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.browseTreeView1 = new AmazonCheck.BrowseTreeView();
            this.tableLayoutPanel_Form = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.browseTreeView1);
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel_Form);
            this.splitContainer1.Size = new System.Drawing.Size(443, 150);
            this.splitContainer1.SplitterDistance = 146;
            this.splitContainer1.TabIndex = 0;
            // 
            // browseTreeView1
            // 
            this.browseTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseTreeView1.HideSelection = false;
            this.browseTreeView1.Name = "browseTreeView1";
            this.browseTreeView1.TabIndex = 0;
            this.browseTreeView1.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.browseTreeView1_PropertyChanged);
            // 
            // tableLayoutPanel_Form
            // 
            this.tableLayoutPanel_Form.AutoScroll = true;
            this.tableLayoutPanel_Form.ColumnCount = 2;
            this.tableLayoutPanel_Form.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel_Form.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Form.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Form.Name = "tableLayoutPanel_Form";
            this.tableLayoutPanel_Form.TabIndex = 0;
            // 
            // RequestEditor
            // 
            this.Controls.Add(this.splitContainer1);
            this.Name = "RequestEditor";
            this.Size = new System.Drawing.Size(443, 150);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region プロパティ
        /// <summary>読み込んだ条件から編集されたか</summary>
        public bool Modified
        {
            get { return _modified; }
            set
            {
                if (_modified != value)
                {
                    _modified = value;
                    if (ModifiedChanged != null) { ModifiedChanged(this, EventArgs.Empty); }
                }
            }
        }

        public int SplitterDistance
        {
            get { return splitContainer1.SplitterDistance; }
            set { splitContainer1.SplitterDistance = value; }
        }

        public Orientation SplitterOrientation
        {
            set { splitContainer1.Orientation = value; }
        }

        /// <summary>編集する条件。ジャンルを選択し、値を項目に表示する</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SearchItemProperty SourceProperty
        {
            set
            {
                // 表示中の条件そのもの(Enter で検索したときなど)なら、入力中の項目をそのまま使う
                if (!Shows(value))
                {
                    _loading = true;
                    try
                    {
                        _requestData.Clear();
                        foreach (KeyValuePair<string, string> pair in value.RequestData)
                        {
                            _requestData.Add(pair.Key, pair.Value);
                        }
                        browseTreeView1.BrowseTreeNode = value.BrowseTreeNode;
                        CreateForm();
                    }
                    finally
                    {
                        _loading = false;
                    }
                }
                Modified = false;
            }
        }

        /// <summary>編集された条件(選択中のジャンルと、空でない項目の値)の新しい SearchItemProperty</summary>
        [Browsable(false)]
        public SearchItemProperty ModifiedProperty
        {
            get
            {
                SearchItemProperty result = new SearchItemProperty();
                if (browseTreeView1.BrowseTreeNode != null)
                {
                    result.BrowseTreeNode = browseTreeView1.BrowseTreeNode;
                }
                foreach (KeyValuePair<string, string> pair in _requestData)
                {
                    if (!string.IsNullOrEmpty(pair.Value))
                    {
                        result.RequestData.Add(pair.Key, pair.Value);
                    }
                }
                return result;
            }
        }

        /// <summary>最初の項目のコントロール。項目が無ければジャンルのツリー</summary>
        [Browsable(false)]
        public Control FirstControl
        {
            get
            {
                // 項目はラベル、コントロールの順に並んでいる
                return tableLayoutPanel_Form.Controls.Count > 1 ? tableLayoutPanel_Form.Controls[1] : browseTreeView1;
            }
        }
        #endregion

        #region 項目
        /// <summary>
        /// 選択中のジャンルの検索項目を作り直す。新しいジャンルに無い項目の値は捨てる
        /// </summary>
        private void CreateForm()
        {
            List<QueryParameter> parameters = browseTreeView1.BrowseTreeNode.QueryType.QueryParameters;
            foreach (string tagName in new List<string>(_requestData.Keys))
            {
                if (!parameters.Exists(q => q.TagName == tagName))
                {
                    _requestData.Remove(tagName);
                }
            }

            bool loading = _loading;
            _loading = true;
            try
            {
                tableLayoutPanel_Form.SuspendLayout();
                while (tableLayoutPanel_Form.Controls.Count != 0)
                {
                    tableLayoutPanel_Form.Controls[0].Dispose();
                }
                // 項目の行の下に、余りを受ける空の行を置く
                tableLayoutPanel_Form.RowStyles.Clear();
                tableLayoutPanel_Form.RowCount = parameters.Count + 1;
                for (int row = 0; row != parameters.Count; row++)
                {
                    tableLayoutPanel_Form.RowStyles.Add(new RowStyle(SizeType.AutoSize));

                    Label label = new Label();
                    label.Text = parameters[row].TagNameJp;
                    label.AutoSize = true;
                    label.Anchor = AnchorStyles.Left;
                    tableLayoutPanel_Form.Controls.Add(label, 0, row);

                    // 親に入れてから結び付ける(コンボボックスの一覧が先にできるように)
                    Control control = parameters[row].CreateControl();
                    control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                    tableLayoutPanel_Form.Controls.Add(control, 1, row);
                    control.DataBindings.Add(parameters[row].BindingPropertyName, new BindingProxy(_requestData, parameters[row].TagName, this),
                        "Value", true, DataSourceUpdateMode.OnPropertyChanged);
                    ((FormControl)control).FormValueChanged += new EventHandler(Form_FormValueChanged);
                    ((FormControl)control).FormEnter += new EventHandler(Form_FormEnter);
                }
                tableLayoutPanel_Form.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
                tableLayoutPanel_Form.ResumeLayout();
            }
            finally
            {
                _loading = loading;
            }
        }

        /// <summary>条件が表示中のジャンルと項目の値そのものか</summary>
        private bool Shows(SearchItemProperty property)
        {
            if (property.BrowseTreeNode != browseTreeView1.BrowseTreeNode)
            {
                return false;
            }
            foreach (QueryParameter parameter in property.QueryType.QueryParameters)
            {
                string shown, value;
                _requestData.TryGetValue(parameter.TagName, out shown);
                property.RequestData.TryGetValue(parameter.TagName, out value);
                if ((shown ?? "") != (value ?? ""))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// BindingProxy の通知元。値は項目を作り直して表示するので通知しない
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { }
            remove { }
        }
        #endregion

        #region イベント
        private void Edited()
        {
            if (_loading)
            {
                return;
            }
            Modified = true;
            if (FormValueChanged != null) { FormValueChanged(this, EventArgs.Empty); }
        }

        private void browseTreeView1_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // SourceProperty での選択は SourceProperty が項目を表示する
            if (_loading || e.PropertyName != "BrowseTreeNode" || browseTreeView1.BrowseTreeNode == null)
            {
                return;
            }
            CreateForm();
            Edited();
        }

        private void Form_FormValueChanged(object sender, EventArgs e)
        {
            Edited();
        }

        private void Form_FormEnter(object sender, EventArgs e)
        {
            if (FormEnter != null) { FormEnter(this, EventArgs.Empty); }
        }
        #endregion
    }
}
