/*
 * Defines, for each search index name, which ItemSearchRequest fields a search form offers and how
 * form values become a request. Each QueryParameter pairs a label with a TagName that matches an
 * Amazon.ItemSearchRequest property name. It also creates the input control, names the control
 * property to bind, and turns a string from a name-to-value dictionary into a value or null.
 * QueryType keeps an ordered parameter list, built up through constructor inheritance, plus a
 * static registry holding one shared instance per index name. NormalizeRequest uses reflection to
 * copy the non-null values onto a new request.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms ;

namespace AmazonCheck
{
    /// <summary>
    /// Base for one form field. TagNameJp is the label; TagName is both the dictionary key read by
    /// GetProperty and the request property name used by NormalizeRequest, so it must match a
    /// property name exactly.
    /// </summary>
    abstract public class QueryParameter
    {
        public string TagNameJp;
        public string TagName;
        /// <summary>
        /// Returns the converted value, or null to mean the property stays unset.
        /// </summary>
        abstract public object GetProperty(Dictionary<string, string> source);
        /// <summary>
        /// Name of the control property that holds this field's value; it must exist on the control
        /// CreateControl returns.
        /// </summary>
        abstract public string BindingPropertyName { get; }
        abstract public Control CreateControl();

        protected QueryParameter(string inTagNameJp, string inTagName)
        {
            TagNameJp = inTagNameJp;
            TagName = inTagName;
        }
    }

    public class QueryTextParameter : QueryParameter
    {
        public QueryTextParameter(string inTagNameJp, string inTagName)
            : base(inTagNameJp, inTagName)
        {
        }

        /// <summary>
        /// A missing key and an empty string both return null, so an empty box leaves the property
        /// unset; any other text, spaces included, is returned as is.
        /// </summary>
        public override object GetProperty(Dictionary<string, string> source)
        {
            if (!source.ContainsKey(this.TagName))
            {
                return null;
            }

            string value = source[this.TagName];
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            else
            {
                return value;
            }
        }

        public override string BindingPropertyName { get { return "Text"; } }
        public override Control CreateControl()
        {
            return new FormTextBox();
        }
    }

    /// <summary>
    /// Only the control changes here. The value still comes back as the text string from
    /// QueryTextParameter.GetProperty, bound through Text.
    /// </summary>
    public class QueryNumberParameter : QueryTextParameter
    {
        public QueryNumberParameter(string inTagNameJp, string inTagName)
            : base(inTagNameJp, inTagName)
        {
            
        }

        public override Control CreateControl()
        {
            FormNumericUpDown result = new FormNumericUpDown();
            // Allowed range is 0 to 1,000,000.
            result.Maximum = 1000000;
            result.Minimum = 0;
            return result;
        }
    }

    /// <summary>
    /// SelectedValue を取得するのに利用するプロパティ。
    /// </summary>
    public class QuerySelectParameter : QueryParameter
    {
        /// <summary>
        /// One choice in the list: Text is shown to the user and Tag is the value sent.
        /// </summary>
        public class QueryItem
        {
            private string _text;
            private string _tag;

            public QueryItem(string inText, string inTag)
            {
                this.Text = inText;
                this.Tag = inTag;
            }

            public string Text
            {
                get { return this._text; }
                set { this._text = value; }
            }

            public string Tag
            {
                get { return this._tag; }
                set { this._tag = value; }
            }
        }

        private QueryItem[] mQueryItems;

        /// <summary>
        /// inListJp holds the labels and inList the values, paired by index; if their lengths
        /// differ, AmazonCheckException is thrown.
        /// </summary>
        public QuerySelectParameter(string inTagNameJp, string inTagName, string[] inListJp, object[] inList)
            : base(inTagNameJp, inTagName)
        {
            if (inList.Length != inListJp.Length)
            {
                throw new AmazonCheckException("QuerySelectTypeの項目とタグ名の数が合っていません｡");
            }

            this.mQueryItems = new QueryItem[inList.Length];

            for (int i = 0; inList.Length != i; i++)
            {
                // A null value becomes an empty tag. In the Sort lists below, picking the first,
                // blank entry yields "", which GetProperty turns into null, so no sort is sent.
                this.mQueryItems[i] = new QueryItem(inListJp[i], inList[i] == null ? "" : inList[i].ToString());
            }
        }

        /// <summary>
        /// Returns null for a missing or empty value and for any value that is not one of the tags,
        /// so only listed choices reach the request.
        /// </summary>
        public override object GetProperty(Dictionary<string, string> source)
        {
            if (!source.ContainsKey(this.TagName))
            {
                return null;
            }

            string value = source[this.TagName];
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            bool found = false;
            // リストに含まれている値かを判定
            foreach (var q in this.mQueryItems)
            {
                if (q.Tag == value)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                return null;
            }

            // プロパティの Enum に変換
            PropertyInfo pi = typeof(Amazon.ItemSearchRequest).GetProperty(this.TagName);
            // With no such property on ItemSearchRequest the value is dropped. For an enum
            // property the tag must be a member name, since Enum.Parse throws otherwise; for any
            // other property type the tag string is returned unchanged.
            if (pi == null)
            {
                return null;
            }
            if (!pi.PropertyType.IsEnum)
            {
                return value;
            }
            else
            {
                return Enum.Parse(pi.PropertyType, value);
            }
        }

        public override string BindingPropertyName { get { return "SelectedValue"; } }
        public override Control CreateControl()
        {
            FormComboBox result = new FormComboBox();
            // 値を入力
            result.DropDownStyle = ComboBoxStyle.DropDownList ;
            // DropDownList stops free typing. With Tag as ValueMember, the SelectedValue bound
            // through BindingPropertyName is the same tag string that GetProperty later checks.
            result.DataSource = this.mQueryItems;
            result.DisplayMember = "Text";
            result.ValueMember = "Tag";

            return result;

            
        }
    }

    public class QueryCheckParameter : QueryParameter
    {
        public QueryCheckParameter(string inTagNameJp, string inTagName)
            : base(inTagNameJp, inTagName)
        {
        }

        /// <summary>
        /// Boolean.Parse accepts "True" or "False" in any letter case; anything else is caught and
        /// comes back as null. A parsed false is not null, so NormalizeRequest still sets the
        /// property to false.
        /// </summary>
        public override object GetProperty(Dictionary<string, string> source)
        {
            if (!source.ContainsKey(this.TagName))
            {
                return null;
            }

            string value = source[this.TagName];
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            try
            {
                return Boolean.Parse(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override string BindingPropertyName { get { return "Checked"; } }
        public override Control CreateControl()
        {
            return new FormCheckBox();
        }
    }

    /// <summary>
    /// 検索種別を定義するクラス
    /// </summary>
    public class QueryType
    {
        /// <summary>
        /// Filled by each constructor in inheritance order, base class first. Instances are shared
        /// through the registry, so changing this public list changes it for every caller of Get
        /// with that key.
        /// </summary>
        public List<QueryParameter> QueryParameters = new List<QueryParameter>();
        
        static Dictionary<string, QueryType> Instance;

        /// <summary>
        /// Registers one instance per index name. Dictionary.Add throws on a duplicate key, so each
        /// name may appear only once.
        /// </summary>
        static QueryType()
        {
            Instance = new Dictionary<string, QueryType>();

            Instance.Add("Blended", new BlendedQuery());
            Instance.Add("ASIN", new ASINQuery());
            Instance.Add("ISBN", new ISBNQuery());
            Instance.Add("EAN", new EANQuery());

            Instance.Add("Books", new BooksQuery());
            Instance.Add("ForeignBooks", new ForeignBooksQuery());
            Instance.Add("Electronics", new ElectronicsQuery());
            Instance.Add("Kitchen", new KitchenQuery());
            Instance.Add("Music", new MusicQuery());
            Instance.Add("Classical", new ClassicalQuery());
            Instance.Add("DVD", new DVDQuery());
            Instance.Add("VHS", new VHSQuery());
            Instance.Add("Software", new SoftwareQuery());
            Instance.Add("VideoGames", new VideoGamesQuery());
            Instance.Add("Toys", new ToysQuery());
            Instance.Add("SportingGoods", new SportingGoodsQuery());
            Instance.Add("HealthPersonalCare", new HealthPersonalCareQuery());
            Instance.Add("MusicTracks", new MusicTracksQuery());
            Instance.Add("Watches", new WatchesQuery());

            // The empty key maps to NonQuery, which has no parameters; Get falls back to this
            // entry.
            Instance.Add("", new NonQuery());
        }

        protected QueryType()
        {

        }

        /// <summary>
        /// 検索情報から、AWSに渡す正しい検索パラメータクラスを作成する
        /// </summary>
        /// <param name="source">パラメータ情報</param>
        /// <returns>正しいパラメータクラス</returns>
        public Amazon.ItemSearchRequest NormalizeRequest(Dictionary<string, string> source)
        {
            // Builds a fresh request on every call and leaves the QueryType unchanged.
            Amazon.ItemSearchRequest result = new Amazon.ItemSearchRequest();
            Type targetType = typeof(Amazon.ItemSearchRequest);

            foreach (var q in this.QueryParameters)
            {
                // A parameter whose TagName has no matching property, or whose value is null, is
                // skipped, so that property keeps its default.
                PropertyInfo pi = targetType.GetProperty(q.TagName);
                if (pi == null)
                {
                    continue;
                }

                object value = q.GetProperty(source);
                if (value == null)
                {
                    continue;
                }
                pi.SetValue(result, value, null);
                // For enum properties the companion TagName + "Specified" flag is set when it
                // exists, because the XML serializer omits a value-type field whose flag is false.
                if (pi.PropertyType.IsEnum)
                {
                    PropertyInfo piSpec = targetType.GetProperty(q.TagName + "Specified");
                    if (piSpec != null)
                    {
                        piSpec.SetValue(result, true, null);
                    }
                }
            }

            // 検索インデックスは記録しておく
            if (source.ContainsKey("SearchIndex"))
            {
                // SearchIndex and BrowseNode are copied straight from the dictionary whenever the
                // key exists, even when empty. For example, Keywords "cat", Sort "salesrank" and
                // SearchIndex "Books" with BooksQuery set Keywords, Sort from the "salesrank" tag,
                // and SearchIndex "Books".
                result.SearchIndex = source["SearchIndex"];
            }
            if (source.ContainsKey("BrowseNode"))
            {
                result.BrowseNode = source["BrowseNode"];
            }

            return result;
        }

        /// <summary>
        /// Returns the shared instance for the index name, or NonQuery for an unknown name; a null
        /// name throws from Dictionary.ContainsKey.
        /// </summary>
        public static QueryType Get(string searchIndex)
        {
            if (Instance.ContainsKey(searchIndex))
            {
                return Instance[searchIndex];
            }

            // 想定外だったら、とりあえず検索条件なしを返す
            return Instance[""];
        }
    }

    /// <summary>
    /// Has no parameters, so NormalizeRequest copies only SearchIndex and BrowseNode.
    /// </summary>
    public class NonQuery : QueryType
    {
        public NonQuery()
        {

        }
    }

    /// <summary>
    /// Offers only Keywords.
    /// </summary>
    public class BlendedQuery : QueryType
    {
        public BlendedQuery()
        {
            QueryParameters.Add(new QueryTextParameter("キーワード", "Keywords"));
        }
    }

    /// <summary>
    /// Derives from BlendedQuery, so its fields are Keywords, Title, MaximumPrice and MinimumPrice,
    /// in that order; both price fields use the numeric control.
    /// </summary>
    public class BaseQuery : BlendedQuery
    {
        public BaseQuery()
        {
            QueryParameters.Add(new QueryTextParameter("タイトル", "Title"));
            // この値は主に全てのカテゴリーに使われているので、こちらに記録
            QueryParameters.Add(new QueryNumberParameter("上限価格", "MaximumPrice"));
            QueryParameters.Add(new QueryNumberParameter("最低価格", "MinimumPrice"));
        }
    }

    /// <summary>
    /// Full field list: Keywords, Title, MaximumPrice, MinimumPrice, Author, Publisher, Sort.
    /// </summary>
    public class BooksQuery : BaseQuery
    {
        public BooksQuery()
        {
            QueryParameters.Add(new QueryTextParameter("著者", "Author"));
            QueryParameters.Add(new QueryTextParameter("出版社", "Publisher"));
            // Labels and tags pair by position. Here descending price is "inverse-pricerank",
            // while other categories use their own tags, and each tag is sent as written.
            QueryParameters.Add(new QuerySelectParameter("ソート", "Sort", new string[] { "", "売上順", "金額順（安い→高い）", "金額順（高い→安い）", "タイトル名称順（昇順）", "タイトル名称順（降順）", "リリース日順（新作→旧作）" }, new object[] { null, "salesrank", "pricerank", "inverse-pricerank", "titlerank", "-titlerank", "daterank" }));
        }
    }

    /// <summary>
    /// Derives straight from QueryType, so unlike the category queries it has no Keywords field.
    /// </summary>
    public class ASINQuery : QueryType
    {
        public ASINQuery()
        {
            QueryParameters.Add(new QueryTextParameter("ASIN", "ASIN"));
        }
    }

    /// <summary>
    /// Same single-field shape as ASINQuery, keyed on ISBN.
    /// </summary>
    public class ISBNQuery : QueryType
    {
        public ISBNQuery()
        {
            QueryParameters.Add(new QueryTextParameter("ISBN13 or ISBN10", "ISBN"));
        }
    }

    public class EANQuery : QueryType
    {
        public EANQuery()
        {
            QueryParameters.Add(new QueryTextParameter("EAN", "EAN"));
        }
    }

    /// <summary>
    /// Adds nothing, so it offers exactly the BooksQuery fields and Sort list.
    /// </summary>
    public class ForeignBooksQuery : BooksQuery
    {
        public ForeignBooksQuery()
        {
        }
    }

    /// <summary>
    /// Adds Artist and MusicLabel after the BaseQuery fields; its Sort has an eighth choice for
    /// oldest release first.
    /// </summary>
    public class MusicQuery : BaseQuery
    {
        public MusicQuery()
        {
            QueryParameters.Add(new QueryTextParameter("アーティスト", "Artist"));
            QueryParameters.Add(new QueryTextParameter("ミュージックレーベル", "MusicLabel"));
            QueryParameters.Add(new QuerySelectParameter("ソート", "Sort", new string[] { "", "売上順", "金額順（安い→高い）", "金額順（高い→安い）", "タイトル名称順（昇順）", "タイトル名称順（降順）", "リリース日順（新作→旧作）", "リリース日順（旧作→新作）" }, new object[] { null, "salesrank", "pricerank", "-pricerank", "titlerank", "-titlerank", "-orig-rel-date", "orig-rel-date" }));
        }
    }

    /// <summary>
    /// Keeps the Music fields and Sort, then adds Composer, Conductor and Orchestra.
    /// </summary>
    public class ClassicalQuery : MusicQuery
    {
        public ClassicalQuery()
        {
            QueryParameters.Add(new QueryTextParameter("作曲者", "Composer"));
            QueryParameters.Add(new QueryTextParameter("指揮者", "Conductor"));
            QueryParameters.Add(new QueryTextParameter("オーケストラ", "Orchestra"));
        }
    }

    /// <summary>
    /// Shared by DVDQuery and VHSQuery, which add nothing, so both offer the same fields;
    /// VideoQuery itself has no registry key.
    /// </summary>
    public class VideoQuery : BaseQuery
    {
        public VideoQuery()
        {
            QueryParameters.Add(new QueryTextParameter("出演", "Actor"));
            QueryParameters.Add(new QueryTextParameter("出版社", "Publisher"));
            QueryParameters.Add(new QueryTextParameter("監督", "Director"));
            QueryParameters.Add(new QuerySelectParameter("ソート", "Sort", new string[] { "", "売上順", "金額順（安い→高い）", "金額順（高い→安い）", "タイトル名称順（昇順）", "タイトル名称順（降順）", "リリース日順（新作→旧作）", "リリース日順（旧作→新作）" }, new object[] { null, "salesrank", "pricerank", "-pricerank", "titlerank", "-titlerank", "-orig-rel-date", "orig-rel-date" }));
        }
    }

    public class DVDQuery : VideoQuery
    {
        public DVDQuery()
        {
        }
    }

    public class VHSQuery : VideoQuery
    {
        public VHSQuery()
        {
        }
    }

    public class ElectronicsQuery : BaseQuery
    {
        public ElectronicsQuery()
        {
            QueryParameters.Add(new QueryTextParameter("メーカー", "Manufacturer"));
            // Release-date sort tags here are "-release-date" and "release-date", not the
            // "orig-rel-date" forms used by music and video.
            QueryParameters.Add(new QuerySelectParameter("ソート", "Sort", new string[] { "", "売上順", "金額順（安い→高い）", "金額順（高い→安い）", "タイトル名称順（昇順）", "タイトル名称順（降順）", "リリース日順（新作→旧作）", "リリース日順（旧作→新作）" }, new object[] { null, "salesrank", "pricerank", "-pricerank", "titlerank", "-titlerank", "-release-date", "release-date" }));
        }
    }

    public class ToysQuery : BaseQuery
    {
        public ToysQuery()
        {
            QueryParameters.Add(new QueryTextParameter("メーカー", "Manufacturer"));
            // Price sort tags here are "price" and "-price", as in VideoGamesQuery and
            // KitchenQuery.
            QueryParameters.Add(new QuerySelectParameter("ソート", "Sort", new string[] { "", "売上順", "金額順（安い→高い）", "金額順（高い→安い）", "タイトル名称順（昇順）", "タイトル名称順（降順）", "リリース日順（新作→旧作）", "リリース日順（旧作→新作）" }, new object[] { null, "salesrank", "price", "-price", "titlerank", "-titlerank", "-release-date", "release-date" }));
        }
    }

    public class VideoGamesQuery : BaseQuery
    {
        public VideoGamesQuery()
        {
            // Adds Brand before Manufacturer, then the same Sort list as Toys.
            QueryParameters.Add(new QueryTextParameter("ブランド", "Brand"));
            QueryParameters.Add(new QueryTextParameter("メーカー", "Manufacturer"));
            QueryParameters.Add(new QuerySelectParameter("ソート", "Sort", new string[] { "", "売上順", "金額順（安い→高い）", "金額順（高い→安い）", "タイトル名称順（昇順）", "タイトル名称順（降順）", "リリース日順（新作→旧作）", "リリース日順（旧作→新作）" }, new object[] { null, "salesrank", "price", "-price", "titlerank", "-titlerank", "-release-date", "release-date" }));
        }
    }

    /// <summary>
    /// Offers the same fields and Sort choices as VideoGamesQuery.
    /// </summary>
    public class KitchenQuery : BaseQuery
    {
        public KitchenQuery()
        {
            QueryParameters.Add(new QueryTextParameter("ブランド", "Brand"));
            QueryParameters.Add(new QueryTextParameter("メーカー", "Manufacturer"));
            QueryParameters.Add(new QuerySelectParameter("ソート", "Sort", new string[] { "", "売上順", "金額順（安い→高い）", "金額順（高い→安い）", "タイトル名称順（昇順）", "タイトル名称順（降順）", "リリース日順（新作→旧作）", "リリース日順（旧作→新作）" }, new object[] { null, "salesrank", "price", "-price", "titlerank", "-titlerank", "-release-date", "release-date" }));
        }
    }
}
