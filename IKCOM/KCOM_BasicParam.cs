/*
 * Bundles a project number, document ID and user ID into one settable object.
 */
namespace IKCOM
{
    public class KCOM_BasicParam
    {
        public string projectNo { get; set; }
        public string documentID { get; set; }
        public string userID { get; set; }
    }
}
