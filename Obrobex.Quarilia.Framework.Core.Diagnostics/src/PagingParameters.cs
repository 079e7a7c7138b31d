/*
 * Carries the page position and page size for a heartbeat search as two plain integers, both 0
 * until set.
 */
namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    /// <summary>
    /// Class holds heartbeat paging information
    /// </summary>
    public class PagingParameters
    {
        /// <summary>
        /// Index
        /// </summary>
        private int pageIndex;

        /// <summary>
        /// Record count in a page
        /// </summary>
        private int recordCount;

        /// <summary>
        /// Sets and returns page index
        /// </summary>
        public int PageIndex
        {
            // No range check is made, so negative or zero values are stored as given, and their
            // meaning is left to the code that reads them.
            get
            {
                return pageIndex;
            }
            set
            {
                pageIndex = value;
            }
        }

        /// <summary>
        /// Sets and returns record count
        /// </summary>
        public int RecordCount
        {
            get
            {
                return recordCount;
            }
            set
            {
                recordCount = value;
            }
        }
    }
}
