/*
 * A plain data holder for one attachment: its URI, file name, creating user and creation time.
 */
using System;

namespace IKCOM
{
    public class AttachedItem
    {
        public string AttachUri { get; set; }
        public string Filename { get; set; }
        public string CreateUserID { get; set; }
        public string CreateUserName { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
