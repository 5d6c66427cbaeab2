/*
 * Defines five search-query types, each of which fills the inherited QueryParameters collection in
 * its constructor with the text, number and select parameters it offers, pairing a display label
 * with a parameter name such as "Brand" or "Sort". Three derive from BaseQuery and two from
 * BlendedQuery, and each adds its parameters in a fixed order.
 */
namespace AmazonCheck
{
    public class SoftwareQuery : BaseQuery
    {
        public SoftwareQuery()
        {
            QueryParameters.Add(new QueryTextParameter("ブランド", "Brand"));
            // The label array and the value array are matched by position, so both must keep the
            // same length and order. The first, empty label pairs with a null value, and a leading
            // minus, as in "-price" against "price", marks the reversed ordering of the same key.
            QueryParameters.Add(new QuerySelectParameter("ソート", "Sort",
                new string[] { "", "売上順", "金額順（安い→高い）", "金額順（高い→安い）", "タイトル名称順（昇順）", "タイトル名称順（降順）", "リリース日順（新作→旧作）", "リリース日順（旧作→新作）" },
                new object[] { null, "salesrank", "price", "-price", "titlerank", "-titlerank", "-release-date", "release-date" }));
        }
    }
    public class SportingGoodsQuery : BaseQuery
    {
        public SportingGoodsQuery()
        {
            QueryParameters.Add(new QueryTextParameter("メーカー", "Manufacturer"));
            QueryParameters.Add(new QuerySelectParameter("ソート", "Sort",
                new string[] { "", "売上順", "金額順（安い→高い）", "金額順（高い→安い）", "タイトル名称順（昇順）", "タイトル名称順（降順）", "リリース日順（新作→旧作）", "リリース日順（旧作→新作）" },
                new object[] { null, "salesrank", "price", "-price", "titlerank", "-titlerank", "-release-date", "release-date" }));
        }
    }
    public class HealthPersonalCareQuery : BaseQuery
    {
        public HealthPersonalCareQuery()
        {
            QueryParameters.Add(new QueryTextParameter("ブランド", "Brand"));
            QueryParameters.Add(new QueryTextParameter("メーカー", "Manufacturer"));
            // This list stops at the title orderings and has no release-date entries, unlike the
            // two sort lists above.
            QueryParameters.Add(new QuerySelectParameter("ソート", "Sort",
                new string[] { "", "売上順", "金額順（安い→高い）", "金額順（高い→安い）", "タイトル名称順（昇順）", "タイトル名称順（降順）" },
                new object[] { null, "salesrank", "price", "-price", "titlerank", "-titlerank" }));
        }
    }
    public class MusicTracksQuery : BlendedQuery
    {
        public MusicTracksQuery()
        {
            // Both price bounds are number parameters rather than text parameters.
            QueryParameters.Add(new QueryNumberParameter("上限価格", "MaximumPrice"));
            QueryParameters.Add(new QueryNumberParameter("最低価格", "MinimumPrice"));
            // Only title orderings are offered here, each still preceded by the empty entry paired
            // with null.
            QueryParameters.Add(new QuerySelectParameter("ソート", "Sort",
                new string[] { "", "タイトル名称順（昇順）", "タイトル名称順（降順）" },
                new object[] { null, "titlerank", "-titlerank" }));
        }
    }
    public class WatchesQuery : BlendedQuery
    {
        public WatchesQuery()
        {
            QueryParameters.Add(new QueryTextParameter("タイトル", "Title"));
            QueryParameters.Add(new QuerySelectParameter("ソート", "Sort",
                new string[] { "", "売上順", "金額順（安い→高い）", "金額順（高い→安い）", "タイトル名称順（昇順）", "タイトル名称順（降順）" },
                new object[] { null, "salesrank", "price", "-price", "titlerank", "-titlerank" }));
        }
    }
}
