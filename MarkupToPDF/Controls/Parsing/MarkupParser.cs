using MarkupToPDF.Common;

namespace MarkupToPDF.Controls.Parsing
{
    public static class MarkupParser
    {
        public class MarkupReturn
        {
            public string ConvertData { get; set; }
            public int DATA_TYPE { get; set; }
        }

        /// <summary>
        /// The stored form of a markup: its own Serialize text and its ControlType as the data type.
        /// </summary>
        public static MarkupReturn MarkupToString(CommentUserInfo item, string userId)
        {
            return new MarkupReturn
            {
                ConvertData = item.Serialize(),
                DATA_TYPE = (int)item.ControlType,
            };
        }
    }
}
