using System.Data;

namespace DataResource
{
    /// <summary>
    /// One page of records with the number of records over all pages.
    /// </summary>
    public class SearchResultWithTotal
    {
        public DataTable Records;
        public ulong Total;
    }
}
