using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using CommonLib;
using Xunit;

namespace Tests
{
    public class CommonLibTests
    {
        const string Forwarding = "[Internal]\nIP=10.1.2.3\n[External]\nIP=203.0.113.9\n" +
            "[PortForwarding]\nHUB=8080:18080\nRESOURCE=9000:19000\nBASE=5977:15977\n";

        [Fact]
        public void WrittenSettingIsReadBackAndMissingKeyGivesDefault()
        {
            Settings.Write("MARKUS.ini", "[Other]\nKEY=x\n");
            Common.WriteConfigString("BaseClientAddress", "URL", "http://localhost:9191/");

            Assert.Equal("http://localhost:9191/", Common.GetConfigString("baseclientaddress", "url", "none"));
            Assert.Equal("x", Common.GetConfigString("Other", "KEY", "none"));
            Assert.Equal("none", Common.GetConfigString("BaseClientAddress", "Missing", "none"));
        }

        [Fact]
        public void ExternalReadRewritesInternalAddressAndForwardedPorts()
        {
            Settings.Write("MARKUS.ini", Forwarding + "[Service]\nHUB=http://10.1.2.3:8080/hub\nFILE=http://10.1.2.3:80/8080.png\n");

            Assert.Equal("http://203.0.113.9:18080/hub", Common.GetConfigString("Service", "HUB", "", true));
            Assert.Equal("http://10.1.2.3:8080/hub", Common.GetConfigString("Service", "HUB", "", false));
            // Only a port position is rewritten: "/8080" in a path stays.
            Assert.Equal("http://203.0.113.9:80/8080.png", Common.GetConfigString("Service", "FILE", "", true));

            // An install with no Internal IP and no PortForwarding entries keeps the setting as it is.
            Settings.Write("MARKUS.ini", "[External]\nIP=203.0.113.9\n[Service]\nHUB=http://10.1.2.3:8080/hub\n");
            Assert.Equal("http://10.1.2.3:8080/hub", Common.GetConfigString("Service", "HUB", "", true));
        }

        [Fact]
        public void IPReplaceSwapsInternalAddressAndKeepsTheUrlWithoutOne()
        {
            Settings.Write("MARKUS.ini", Forwarding);
            Assert.Equal("tcp://203.0.113.9:9092/x", Common.IPReplace("tcp://10.1.2.3:9092/x", true));
            Assert.Equal("tcp://10.1.2.3:9092/x", Common.IPReplace("tcp://10.1.2.3:9092/x", false));

            Settings.Write("MARKUS.ini", "[External]\nIP=203.0.113.9\n");
            Assert.Equal("tcp://10.1.2.3:9092/x", Common.IPReplace("tcp://10.1.2.3:9092/x", true));
        }

        [Fact]
        public void AlertMessageIsDecodedAndUnescaped()
        {
            string stored = Convert.ToBase64String(Encoding.UTF8.GetBytes("First line\\nSecond line"));
            Settings.Write("MARKUS.ini", "[Alert]\nSAVE=" + stored + "\nBAD=not*base64\n");

            Assert.Equal("First line\nSecond line", Common.GetAlertMessageString("Alert", "SAVE", ""));
            Assert.Throws<FormatException>(() => Common.GetAlertMessageString("Alert", "BAD", ""));
        }

        [Fact]
        public void ConnectionStringIsDecryptedAndAWrongKeyFails()
        {
            const string plain = "Data Source=dbserver01;Initial Catalog=KCOM";
            Settings.Write("FinalService.ini", "[ConnectionString]\nSTRING=" + Encrypt(plain, "YOUR_DECRYPTION_KEY") + "\n");
            Assert.Equal(plain, Common.GetConnectionString());

            Settings.Write("FinalService.ini", "[ConnectionString]\nSTRING=" + Encrypt(plain, "ANOTHER_KEY_12345") + "\n");
            Assert.Throws<CryptographicException>(() => Common.GetConnectionString());
        }

        [Fact]
        public void DnsLookupGivesNullInsteadOfThrowingWhenNoServerAnswers()
        {
            System.Net.IPAddress dns = DNSHelper.GetDnsAdress();
            System.Net.IPHostEntry entry = DNSHelper.GetHostEntryTask();

            if (dns == null) Assert.Null(entry);
            else Assert.Equal(System.Net.Sockets.AddressFamily.InterNetwork, dns.AddressFamily);
        }

        static string Encrypt(string text, string key)
        {
            var keyBytes = new byte[16];
            byte[] given = Encoding.UTF8.GetBytes(key);
            Array.Copy(given, keyBytes, Math.Min(16, given.Length));
            using (var aes = new RijndaelManaged { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7, KeySize = 128, BlockSize = 128, Key = keyBytes, IV = keyBytes })
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
