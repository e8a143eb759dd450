/*
 * Holds the deleted row, as Original, for a row-deleted event.
 */
namespace BimlFlexExcel.ListObjects
{
    public class ListObjectRowDeletedEventArgs
    {
        public ListObjectRow Original { get; private set; }

        public ListObjectRowDeletedEventArgs(ListObjectRow original)
        {
            Original = original;
        }
    }
}
