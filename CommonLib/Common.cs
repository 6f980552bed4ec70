/*
 * Reads and writes settings in INI files kept in a machine-wide application-data folder through
 * the Win32 profile-string API. Some readers post-process the value: they swap the internal IP and
 * forwarded ports for external ones, decode Base64 alert text, or decrypt a connection string with
 * AES. DNSHelper finds the first IPv4 DNS server on an active Ethernet or Wi-Fi adapter that
 * answers a reverse lookup. It then looks that server up again, either asynchronously or on a pool
 * thread while the caller blocks.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace CommonLib
{
    public class Common
    {
        /// <summary>
        /// Copies the value, or def when the key or file is absent, into retVal, truncated to fit
        /// size characters including the terminator.
        /// </summary>
        [DllImport("kernel32")]
        static extern int GetPrivateProfileString(string section,
                string key, string def, StringBuilder retVal,
                int size, string filePath);

        /// <summary>
        /// Creates the file, section or key as needed and overwrites an existing value; the result
        /// is ignored by callers here.
        /// </summary>
        [DllImport("kernel32")]
        static extern long WritePrivateProfileString(string section,
                string key, string val, string filePath);

        /// <summary>
        /// Recomputed on each access under CommonApplicationData, so every user on the machine
        /// shares the same settings files.
        /// </summary>
        public static string AppDataFolder
        {
            get
            {
                return Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MARKUS");
            }
        }

        /// <summary>
        /// The 512-character buffer silently truncates longer values, and the API's return count is
        /// discarded.
        /// </summary>
        public static string GetConfigString(string section, string key, string def)
        {
            StringBuilder sb = new StringBuilder(512);
            GetPrivateProfileString(section, key, def, sb, 512, Path.Combine(AppDataFolder, "MARKUS.ini"));
            return sb.ToString();
        }

        public static void WriteConfigString(string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, Path.Combine(AppDataFolder, "MARKUS.ini"));
        }

        /// <summary>
        /// With isExternal false this returns the same as the three-argument overload; with true
        /// the value is rewritten for access from outside the local network.
        /// </summary>
        public static string GetConfigString(string section, string key, string def, bool isExternal)
        {
            StringBuilder sb = new StringBuilder(512);
            GetPrivateProfileString(section, key, def, sb, 512, Path.Combine(AppDataFolder, "MARKUS.ini"));
            string s = sb.ToString();

            if(isExternal)
            {
                StringBuilder externalIpSB = new StringBuilder(512);
                GetPrivateProfileString("External", "IP", "", externalIpSB, 512, Path.Combine(AppDataFolder, "MARKUS.ini"));
                string externalIP = externalIpSB.ToString();

                StringBuilder internalIpSB = new StringBuilder(512);
                GetPrivateProfileString("Internal", "IP", "", internalIpSB, 512, Path.Combine(AppDataFolder, "MARKUS.ini"));
                string internalIP = internalIpSB.ToString();

                StringBuilder hub = new StringBuilder(512);
                GetPrivateProfileString("PortForwarding", "HUB", "", hub, 512, Path.Combine(AppDataFolder, "MARKUS.ini"));
                // Split turns "8080:18080" into {"8080","18080"}; an empty value yields {""},
                // whose length of 1 skips the swap below, and any parts after a second colon are
                // ignored.
                string[] hubPort = hub.ToString().Split(':');

                StringBuilder resource = new StringBuilder(512);
                GetPrivateProfileString("PortForwarding", "RESOURCE", "", resource, 512, Path.Combine(AppDataFolder, "MARKUS.ini"));
                string[] resourcePort = resource.ToString().Split(':');

                StringBuilder baseType = new StringBuilder(512);
                GetPrivateProfileString("PortForwarding", "BASE", "", baseType, 512, Path.Combine(AppDataFolder, "MARKUS.ini"));
                string[] basePort = baseType.ToString().Split(':');
        

                // The IP swap runs before the port swaps, and the port swaps run in HUB, RESOURCE,
                // BASE order, each acting on the output of the one before. If a mapped-to port is
                // another entry's from-port, it will be rewritten again. Without an Internal IP
                // there is no address to swap.
                if (internalIP != "" && s.Contains(internalIP)) s = s.Replace(internalIP, externalIP);

                // Each PortForwarding value is "from:to"; an empty or colon-less entry forwards
                // nothing. The ":" prefix limits the match to port positions, so with HUB
                // "8080:18080", "host:8080/x" becomes "host:18080/x".
                if (hubPort.Length > 1 && s.Contains(":"+hubPort[0])) s = s.Replace(":"+hubPort[0], ":" + hubPort[1]);
                if (resourcePort.Length > 1 && s.Contains(":" + resourcePort[0])) s = s.Replace(":" + resourcePort[0], ":" + resourcePort[1]);
                if (basePort.Length > 1 && s.Contains(":" + basePort[0])) s = s.Replace(":" + basePort[0], ":" + basePort[1]);

            }
            return s;
        }

        /// <summary>
        /// Applies only the IP swap of the isExternal overload, with no port rewriting. The catch
        /// only rethrows, so exceptions reach the caller unchanged.
        /// </summary>
        public static string IPReplace(string url, bool isExternal)
        {
            string changedUrl = url;

            try
            {
                if (isExternal)
                {
                    StringBuilder externalIpSB = new StringBuilder(512);
                    GetPrivateProfileString("External", "IP", "", externalIpSB, 512, Path.Combine(AppDataFolder, "MARKUS.ini"));
                    string externalIP = externalIpSB.ToString();

                    StringBuilder internalIpSB = new StringBuilder(512);
                    GetPrivateProfileString("Internal", "IP", "", internalIpSB, 512, Path.Combine(AppDataFolder, "MARKUS.ini"));
                    string internalIP = internalIpSB.ToString();

                    // Every occurrence of the internal IP is replaced, including matches inside a
                    // longer address. Without an Internal IP the url stays as it is.
                    if (internalIP != "") changedUrl = changedUrl.Replace(internalIP, externalIP);

                }
            }
            catch (Exception) { throw; }
            return changedUrl;
        }

        /// <summary>
        /// The stored value, and def too, must be Base64 of UTF-8 text or FromBase64String throws
        /// FormatException. Regex.Unescape then turns escapes such as \n into real characters.
        /// </summary>
        public static string GetAlertMessageString(string section, string key, string def)
        {
            StringBuilder sb = new StringBuilder(1024);
            GetPrivateProfileString(section, key, def, sb, 1024, Path.Combine(AppDataFolder, "MARKUS.ini"));
            byte[] base64EncodedBytes = Convert.FromBase64String(sb.ToString());
            return Regex.Unescape(Encoding.UTF8.GetString(base64EncodedBytes));
        }

        /// <summary>
        /// Reads from a second INI file in the same folder; an absent key yields an empty string
        /// that is still passed to Decrypt.
        /// </summary>
        public static string GetConnectionString()
        {
            StringBuilder sb = new StringBuilder(512);
            GetPrivateProfileString("ConnectionString", "STRING", "", sb, 512, Path.Combine(AppDataFolder, "FinalService.ini"));
            return Decrypt(sb.ToString(), "YOUR_DECRYPTION_KEY");
        }

        /// <summary>
        /// AES-128 in CBC mode with PKCS7 padding, taking the key from the UTF-8 bytes of the key
        /// string.
        /// </summary>
        private static string Decrypt(string textToDecrypt, string key)
        {
            using var rijndaelCipher = new RijndaelManaged()
            {
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7,
                KeySize = 128,
                BlockSize = 128
            };

            var encryptedBytes = Convert.FromBase64String(textToDecrypt);
            var keyBytes = Encoding.UTF8.GetBytes(key);
            // The key is fitted to exactly 16 bytes: a 5-byte key fills bytes 0 to 4 and leaves 5
            // to 15 zero, and a 20-byte key keeps only its first 16.
            var paddedKeyBytes = new byte[16];
            var len = keyBytes.Length;
            if (len > paddedKeyBytes.Length)
            {
                len = paddedKeyBytes.Length;
            }

            Array.Copy(keyBytes, paddedKeyBytes, len);

            rijndaelCipher.Key = paddedKeyBytes;
            // The same 16-byte array serves as the IV, so the ciphertext must have been produced
            // with IV equal to the key.
            rijndaelCipher.IV = paddedKeyBytes;
            using var decryptor = rijndaelCipher.CreateDecryptor();
            // A wrong key or corrupted input usually fails the PKCS7 padding check here and throws
            // CryptographicException, which is not caught.
            var plainText = decryptor.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length);

            return Encoding.UTF8.GetString(plainText);
        }

    }





    public class DNSHelper
    {
        /// <summary>
        /// Walks adapters in enumeration order and returns the first IPv4 DNS server for which a
        /// reverse lookup of its own address succeeds. Returns null when no up Ethernet or Wi-Fi
        /// adapter has such a server.
        /// </summary>
        public static System.Net.IPAddress GetDnsAdress()
        {
            System.Net.NetworkInformation.NetworkInterface[] adapters = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            foreach (System.Net.NetworkInformation.NetworkInterface networkInterface in adapters)
            {
                if ((networkInterface.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet ||
                    networkInterface.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211) &&
                    networkInterface.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                {
                    System.Net.NetworkInformation.IPInterfaceProperties properties = networkInterface.GetIPProperties();
                    System.Net.NetworkInformation.IPAddressCollection dnsAddresses = properties.DnsAddresses;
                    foreach (System.Net.IPAddress dnsAdress in dnsAddresses)
                    {
                        if (dnsAdress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            try
                            {
                                // Passing an IPAddress makes GetHostEntry do a reverse lookup, so
                                // a server without a PTR record fails here and the next one is
                                // tried.
                                System.Net.IPHostEntry host = System.Net.Dns.GetHostEntry(dnsAdress);
                                if (host != null)
                                {
                                    return dnsAdress;
                                }
                            }
                            catch (Exception e)
                            {
                                // Only failures wrapping a SocketException are logged; any other
                                // exception is swallowed and the loop moves on.
                                if (e.InnerException is System.Net.Sockets.SocketException)
                                {
                                    System.Diagnostics.Debug.WriteLine(((System.Net.Sockets.SocketException)e.InnerException).SocketErrorCode);
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Performs a second lookup of the server chosen by GetDnsAdress. Any failure, including a
        /// null address when none was found, is caught, logged, and yields null.
        /// </summary>
        public static async Task<System.Net.IPHostEntry> GetHostEntryAsync()
        {
            System.Net.IPHostEntry ipHostEntry = null;
            try
            {
                System.Net.IPAddress ipaddress = GetDnsAdress();
                ipHostEntry = await System.Net.Dns.GetHostEntryAsync(ipaddress);
            }
            catch (Exception ex)
            { 
                // A SocketException thrown directly has no InnerException, so it falls to the else
                // branch and its full text is written.
                if (ex.InnerException is System.Net.Sockets.SocketException)
                {
                    System.Diagnostics.Debug.WriteLine(((System.Net.Sockets.SocketException)ex.InnerException).SocketErrorCode);
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine(ex.ToString());
                }
            }
            // Written on every path, after success or failure alike.
            System.Diagnostics.Debug.WriteLine("DNS END");
            return ipHostEntry;
        }

        /// <summary>
        /// The synchronous counterpart of GetHostEntryAsync: the same two-step lookup, but the
        /// calling thread stays blocked until the pool task finishes.
        /// </summary>
        public static System.Net.IPHostEntry GetHostEntryTask()
        {
            System.Net.IPHostEntry ipHostEntry = null;

            try
            {
                System.Net.IPAddress ipaddress = GetDnsAdress();
                Task f = Task.Factory.StartNew(() => 
                    {
                       ipHostEntry = System.Net.Dns.GetHostEntry(ipaddress);
                    });
                // Wait rethrows a failure inside the task as AggregateException, so the original
                // exception, such as a SocketException, is its InnerException in the handler
                // below.
                f.Wait();
            }
            catch (Exception ex)
            {
                if (ex.InnerException is System.Net.Sockets.SocketException)
                {
                    System.Diagnostics.Debug.WriteLine(((System.Net.Sockets.SocketException)ex.InnerException).SocketErrorCode);
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine(ex.ToString());
                }
            }
            // Null unless the lambda completed and assigned the entry before Wait returned.
            return ipHostEntry;
        }

    }
}
