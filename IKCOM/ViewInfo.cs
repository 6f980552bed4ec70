/*
 * Bundles project, user, document and ensemble IDs with permission and role flags, a custom header
 * and start-page settings.
 */
namespace IKCOM
{
    public class ViewInfo
    {
        public string ProjectNO { get; set; }
        public string UserID { get; set; }
        public string DocumentItemID { get; set; }
        public string EnsembleID { get; set; }
        public bool NewCommentPermission { get; set; }
        public bool CreateFinalPDFPermission { get; set; }

        public bool bPartner { get; set; }
        public bool isAdmin { get; set; }

        public string CustomHeader { get; set; }
        /// <summary>
        /// StartPage is a string, not a number, so readers must parse it themselves.
        /// </summary>
        public string StartPage { get; set; }
        public bool IsCustomPage { get; set; }

    }
}
