using System;
using System.Configuration;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using MarkupToPDF.markus_api;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The service host started on 127.0.0.1, a client as the viewer makes it, databases made from the shipped schema,
    /// and the tile server (python3 -m http.server) serving a tile folder.
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        public readonly string BaseAddress;
        public readonly ServiceDeepViewClient Client;
        private readonly ServiceHost host;
        private readonly Process tileServer;
        private readonly string tiles = Path.Combine(Path.GetTempPath(), "tiles" + Guid.NewGuid().ToString("N"));

        public ServiceFixture()
        {
            CreateDatabase(Kcom, "KCOM.sql");
            CreateDatabase(Ci, "CI.sql");

            WriteTile(Path.Combine(tiles, "TileSource/P1_Tile/0/1/1.cmp"), changed: false);
            WriteTile(Path.Combine(tiles, "TileSource/P1_Tile/0/2/1.cmp"), changed: true);
            int tilePort = new Uri(ConfigurationManager.AppSettings["TileSourceUrl"]).Port;
            tileServer = Start("python3", $"-m http.server {tilePort} --bind 127.0.0.1 --directory {tiles}");
            for (int i = 0; i < 100 && !Listening(tilePort); i++)
                System.Threading.Thread.Sleep(100);

            BaseAddress = $"http://127.0.0.1:{FreePort()}";
            host = KCOM_API.Host.Program.Start(new Uri(BaseAddress + "/"));
            Client = Connect(BaseAddress);
        }

        /// <summary>The client built the way GetUserSign builds it.</summary>
        public static ServiceDeepViewClient Connect(string baseAddress)
        {
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly) { MaxReceivedMessageSize = int.MaxValue };
            return new ServiceDeepViewClient(binding, new EndpointAddress(baseAddress + "/ServiceDeepView.svc"));
        }

        public static Process Start(string file, string arguments) =>
            Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true });

        public static string Kcom => ConfigurationManager.AppSettings["KCOMDatabase"];
        public static string Ci => string.Format(ConfigurationManager.AppSettings["CIDatabase"], "P1");

        /// <summary>Runs SQL on a database file, values passed as @p0, @p1, ...; a SELECT returns its first value.</summary>
        public static object Sql(string database, string sql, params object[] values)
        {
            using (var connection = new SQLiteConnection("Data Source=" + database))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                return sql.StartsWith("SELECT") ? command.ExecuteScalar() : command.ExecuteNonQuery();
            }
        }

        private static void CreateDatabase(string file, string schema)
        {
            File.Delete(file);
            File.Delete(file + "-journal");
            Sql(file, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", schema)));
        }

        /// <summary>A white 200x100 tile stored as the tile server keeps it (a GZip-compressed PNG); the changed one has two separate marks.</summary>
        private static void WriteTile(string file, bool changed)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var bitmap = new Bitmap(200, 100))
            using (var png = new MemoryStream())
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    if (changed)
                    {
                        graphics.FillRectangle(Brushes.Red, 10, 20, 30, 40);
                        graphics.FillRectangle(Brushes.Blue, 120, 50, 50, 10);
                    }
                }
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                using (var gzip = new GZipStream(File.Create(file), CompressionMode.Compress))
                    gzip.Write(png.ToArray(), 0, (int)png.Length);
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static bool Listening(int port)
        {
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        public void Dispose()
        {
            Client.Abort();
            host.Abort();
            tileServer.Kill();
            tileServer.WaitForExit();
            Directory.Delete(tiles, true);
        }
    }

    public class ServiceDeepViewTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceDeepViewClient client;
        private readonly string baseAddress;

        public ServiceDeepViewTests(ServiceFixture fixture)
        {
            client = fixture.Client;
            baseAddress = fixture.BaseAddress;
        }

        private static KCOM_BasicParam Param(string documentID) => new KCOM_BasicParam { projectNo = "P1", documentID = documentID };

        private static object Kcom(string sql, params object[] values) => ServiceFixture.Sql(ServiceFixture.Kcom, sql, values);

        private static object Ci(string sql, params object[] values) => ServiceFixture.Sql(ServiceFixture.Ci, sql, values);

        /// <summary>A document with three markups, each with one version holding one page of data: kim's, lee's consolidated one, park's.</summary>
        private static void SeedMarkups(string docInfoId)
        {
            Ci("INSERT INTO DOCINFO VALUES (@p0, @p1, 1)", docInfoId, "D" + docInfoId);
            foreach (var (id, user, consolidate) in new[] { ("M1", "kim", 0), ("M2", "lee", 1), ("M3", "park", 0) })
            {
                Ci("INSERT INTO MARKUP_INFO VALUES (@p0, @p1, @p2, NULL, @p3, @p4, 0, 0)", docInfoId + id, docInfoId, user, DateTime.Now, consolidate);
                Ci("INSERT INTO MARKUP_INFO_VERSION VALUES (@p0, @p1, @p2)", docInfoId + id + "V", docInfoId + id, DateTime.Now);
                Ci("INSERT INTO MARKUP_DATA VALUES (@p0, @p1, 1, @p2, 0, NULL)", docInfoId + id + "D", docInfoId + id + "V", "|DZ|" + id);
            }
        }

        [Fact]
        public void GetSystemDataReadsTheHostAndPort()
        {
            Kcom("INSERT INTO PROPERTIES VALUES ('S1', 'SystemInfo', 'Url', @p0), ('S2', 'SystemInfo', 'Port', @p1)", "viewer.local", "9000");

            var system = client.GetSystemData();

            Assert.Equal(("viewer.local", "9000"), (system.HostName, system.HostPort));
        }

        [Fact]
        public void GetCompareRectBoundsEachChangedArea()
        {
            var rects = client.GetCompareRect("P1", "1", "2", "1", "1", "false").OrderBy(r => r.X).ToArray();

            Assert.Equal(new[] { new System.Windows.Rect(10, 20, 30, 40), new System.Windows.Rect(120, 50, 50, 10) }, rects);
        }

        [Fact]
        public void SetFinalPDFWritesTheRequestAndHandsItToTheFinalServer()
        {
            Ci("INSERT INTO DOCINFO VALUES ('F1', 'DF1', 3)");
            string port = new Uri(ConfigurationManager.AppSettings["FinalPDFServerUrl"]).Port.ToString();
            var server = ServiceFixture.Start("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FinalPDFServer.exe") + " " + port);
            try
            {
                server.StandardOutput.ReadLine();
                var result = client.SetFinalPDF("P1", "F1", "MK1", "kim");

                Assert.Equal((MarkupToPDF.markus_api.FinalStatus.Waitting, "P1"), (result.Status, result.ProjectNo));
                Assert.Equal("SetFinalPDF P1 " + result.FinalID, server.StandardOutput.ReadLine());
                Assert.Equal("DF1|MK1|3", Kcom("SELECT DOCUMENT_ID || '|' || MARKUPINFO_ID || '|' || TOTAL_PAGE FROM FINAL_PDF WHERE ID = @p0", result.FinalID));
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
            }
        }

        [Fact]
        public void SetFinalPDFUsesATcpChannelThatIsAlreadyRegisteredAndLeavesIt()
        {
            Ci("INSERT INTO DOCINFO VALUES ('F2', 'DF2', 1)");
            string port = new Uri(ConfigurationManager.AppSettings["FinalPDFServerUrl"]).Port.ToString();
            var server = ServiceFixture.Start("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FinalPDFServer.exe") + " " + port);
            var channel = new System.Runtime.Remoting.Channels.Tcp.TcpChannel();
            System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(channel, false);
            try
            {
                server.StandardOutput.ReadLine();
                var result = client.SetFinalPDF("P1", "F2", "MK1", "kim");

                Assert.Equal(MarkupToPDF.markus_api.FinalStatus.Waitting, result.Status);
                Assert.Equal("SetFinalPDF P1 " + result.FinalID, server.StandardOutput.ReadLine());
                Assert.Same(channel, System.Runtime.Remoting.Channels.ChannelServices.GetChannel("tcp"));
            }
            finally
            {
                System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(channel);
                server.Kill();
                server.WaitForExit();
            }
        }

        [Fact]
        public void GetConversionStateIsTrueOnceEveryPageIsConverted()
        {
            Ci("INSERT INTO DOCINFO VALUES ('C1', 'DC1', 2), ('C2', 'DC2', 2)");
            Ci("INSERT INTO DOCPAGE VALUES ('C1P1', 'C1'), ('C1P2', 'C1'), ('C2P1', 'C2')");

            Assert.True(client.GetConversionState(Param("DC1")));
            Assert.False(client.GetConversionState(Param("DC2")));
        }

        [Fact]
        public void GetVPRevisionHistoryListsRevisionsNewestGroupFirst()
        {
            Ci("INSERT INTO DOCUMENT_ITEM (ID, DOCUMENT_ID, DOCUMENT_NO, REVISION, GROUP_NO) VALUES ('V1', 'DV1', 'VP-1', 'A', '9'), ('V2', 'DV2', 'VP-1', 'B', '10')");

            var revisions = client.GetVPRevisionHistory("P1", "VP-1", "DV2");

            Assert.Equal(new[] { "B", "A" }, revisions.Select(r => r.RevNo));
            Assert.Equal(new[] { false, true }, revisions.Select(r => r.IsSyncPossible));
        }

        [Fact]
        public void GetDocInfoAndGetDocumentItemInfoFindTheDocument()
        {
            Ci("INSERT INTO DOCINFO VALUES ('I1', 'DI1', 7)");
            Ci("INSERT INTO DOCUMENT_ITEM (ID, DOCUMENT_ID, DOCUMENT_NO) VALUES ('I2', 'DI1', 'VP-7')");

            var doc = client.GetDocInfo(Param("DI1"));

            Assert.Equal(("I1", 7), (doc.ID, doc.PAGE_COUNT));
            Assert.Equal("VP-7", client.GetDocumentItemInfo(Param("DI1")).DOCUMENT_NO);
        }

        [Fact]
        public void GetCheckSystemAdminFindsTheUserAmongTheAdministrators()
        {
            Kcom("INSERT INTO PROPERTIES VALUES ('A1', 'Administrator', 'admin1,admin2', NULL)");

            Assert.True(client.GetCheckSystemAdmin("admin2"));
            Assert.False(client.GetCheckSystemAdmin("guest"));
            // Only a whole id is an administrator, not a part of the list.
            Assert.False(client.GetCheckSystemAdmin("admin"));
            Assert.False(client.GetCheckSystemAdmin(""));
        }

        [Fact]
        public void GetMarkupInfoItemsReturnsEachMarkupWithItsLatestDataAndAuthor()
        {
            SeedMarkups("K1");
            Ci("INSERT INTO MEMBER VALUES ('kim', 'Kim', 'Piping')");
            Kcom("INSERT INTO PROPERTIES VALUES ('D1', 'DisplayColor', NULL, '123456')");

            var items = client.GetMarkupInfoItems("P1", "K1").OrderBy(i => i.MarkupInfoID).ToArray();

            Assert.Equal(new[] { "K1M1", "K1M2", "K1M3" }, items.Select(i => i.MarkupInfoID));
            Assert.Equal(("Kim", "Piping", "K1M1V"), (items[0].UserName, items[0].Depatment, items[0].MarkupVersionID));
            Assert.Equal("|DZ|M1", items[0].MarkupList.Single().Data);
            Assert.Single(items, i => i.DisplayColor == "#FF123456");
        }

        [Fact]
        public void GetSyncMarkupInfoItemsKeepsTheUsersAndTheConsolidatedMarkups()
        {
            SeedMarkups("Y1");

            var items = client.GetSyncMarkupInfoItems("P1", "DY1", "kim");

            Assert.Equal(new[] { "Y1M1", "Y1M2" }, items.Select(i => i.MarkupInfoID).OrderBy(id => id));
        }

        [Fact]
        public void GetDeptDataListsTheDepartmentsOfTheUsersGroup()
        {
            Kcom("INSERT INTO PROPERTIES VALUES ('G1', 'DeptName', 'Engineering', 'Piping'), ('G2', 'DeptName', 'Engineering', 'Civil')");

            Assert.Equal(new[] { "Civil", "Piping" }, client.GetDeptData("Plant Piping Team").OrderBy(v => v));
        }

        [Fact]
        public void DeleteMarkupRemovesTheMarkupWithItsVersionsAndData()
        {
            SeedMarkups("X1");
            Ci("INSERT INTO MARKUP_INFO_VERSION VALUES ('X1M1V2', 'X1M1', @p0)", DateTime.Now);
            Ci("INSERT INTO MARKUP_DATA VALUES ('X1M1D2', 'X1M1V2', 1, '|DZ|M1', 0, NULL)");
            Ci("DELETE FROM MARKUP_DATA WHERE MARKUPINFO_VERSION_ID = 'X1M3V'");
            Ci("DELETE FROM MARKUP_INFO_VERSION WHERE ID = 'X1M3V'");

            Assert.True(client.DeleteMarkup("P1", "X1M1"));
            Assert.True(client.DeleteMarkup("P1", "X1M3"));

            Assert.Equal(1L, Ci("SELECT COUNT(*) FROM MARKUP_INFO WHERE DOCINFO_ID = 'X1'"));
            Assert.Equal(0L, Ci("SELECT COUNT(*) FROM MARKUP_INFO_VERSION WHERE MARKUPINFO_ID = 'X1M1'"));
            Assert.Equal(0L, Ci("SELECT COUNT(*) FROM MARKUP_DATA WHERE ID IN ('X1M1D', 'X1M1D2')"));
        }

        [Fact]
        public void GetSignFetchesTheMembersStoredSignatureFromTheService()
        {
            // The client's internal and external addresses are both this machine, so whichever one the host check
            // picks, the rewritten address stays the service's.
            string port = new Uri(baseAddress).Port.ToString();
            Settings.Write("MARKUS.ini", $"[BaseClientAddress]\nURL={baseAddress}\n[Internal]\nIP=127.0.0.1\n[External]\nIP=127.0.0.1\n" +
                $"[PortForwarding]\nHUB={port}:{port}\nRESOURCE={port}:{port}\nBASE={port}:{port}\n");
            using (var bitmap = new Bitmap(40, 20))
            using (var png = new MemoryStream())
            {
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                Ci("INSERT INTO SIGN_INFO VALUES ('kim', @p0)", Convert.ToBase64String(png.ToArray()));
            }

            using (var sign = new Bitmap(new MemoryStream(Convert.FromBase64String(MarkupToPDF.Common.GetUserSign.GetSign("kim", "P1")))))
                Assert.Equal((40, 20), (sign.Width, sign.Height));
            Assert.Null(MarkupToPDF.Common.GetUserSign.GetSign("lee", "P1"));
        }

        [Fact]
        public void AnUnknownDocumentFindsNothing()
        {
            Assert.Null(client.GetDocInfo(Param("none")));
            Assert.Null(client.GetSyncMarkupInfoItems("P1", "none", "kim"));
            var result = client.SetFinalPDF("P1", "none", "MK1", "kim");
            Assert.Equal((MarkupToPDF.markus_api.FinalStatus.Error, "페이지 정보를 가져올 수 없습니다."), (result.Status, result.Exception));
        }

        [Fact]
        public void SetFinalPDFWithoutAFinalServerIsAnError()
        {
            Ci("INSERT INTO DOCINFO VALUES ('N1', 'DN1', 1)");

            Assert.Equal(MarkupToPDF.markus_api.FinalStatus.Error, client.SetFinalPDF("P1", "N1", "MK1", "kim").Status);
        }

        [Fact]
        public void DeletingAnUnknownMarkupFails()
        {
            Assert.False(client.DeleteMarkup("P1", "none"));
        }
    }
}
