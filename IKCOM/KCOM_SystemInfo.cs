/*
 * Holds host name, port, notify and STAMP values, all kept as strings, including the port.
 */
namespace IKCOM
{
    public class KCOM_SystemInfo
    {
        public string HostName { get; set; }
        public string HostPort { get; set; }
        public string Notify { get; set; }
        public string STAMP { get; set; }
    }
}
