/*
 * One revision row with revision and group numbers, a result, from and to vendor fields, document
 * identifiers, a link and a sync-possible flag.
 */
using System;

namespace IKCOM
{
    public class VPRevision
    {
        public string RevNo { get; set; }
        public string GroupNo { get; set; }
        public string RESULT { get; set; }
        public string FROM_VENDOR { get; set; }
        public string TO_VENDOR { get; set; }
        public string DOCUMENT_ID { get; set; }
        public string DocNo { get; set; }
        public string EnsembleLink { get; set; }
        public Boolean IsSyncPossible { get; set; }
    }
}
