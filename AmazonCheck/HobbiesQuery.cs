/*
 * Extends the base query with one text parameter, "メーカー" mapped to "Manufacturer".
 */
namespace AmazonCheck
{
    public class HobbiesQuery:BaseQuery
    {
        public HobbiesQuery()
        {
            QueryParameters.Add(new QueryTextParameter("メーカー", "Manufacturer"));
        }
    }
}
