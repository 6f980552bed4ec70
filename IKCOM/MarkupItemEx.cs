/*
 * Extends MarkupItem with a markup-info ID string and an IsUpdate flag.
 */
namespace IKCOM
{
    public class MarkupItemEx : MarkupItem
    {
        public string MarkupInfoID { get; set; }

        public bool IsUpdate { get; set; }
    }
}
