/*
 * One markup entry: its ID, page number, data string with an integer type code, memo and symbol
 * ID.
 */
namespace IKCOM
{
    public class MarkupItem
    {
        public string ID { get; set; }
        public int PageNumber { get; set; }
        public string Data { get; set; }
        public int Data_Type { get; set; }
        public string ParsingMemo { get; set; }
        public string Symbol_ID { get; set; }
    }
}
