/*
 * Runs Form1 end to end against a fake download server. Each test publishes BIOS and driver lists
 * and files under a fresh temp root, builds the form, and checks its labels, rows and downloads.
 * The constructor sets the environment the board and WMI details are read from, starts a loopback
 * listener on a free port and makes it the default web proxy, so every HTTP request reaches Serve
 * whatever its host. Tests run one at a time because the environment, the proxy and the program's
 * folder belong to the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZipTool;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace eBLU.Tests
{
    /// <summary>
    /// Form1 as Program starts it, on a sample board read from the stand-ins, with the download
    /// servers answered by a loopback listener that serves Root by the URL's path alone.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so each test gets its own root and nothing under it
        /// carries over.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string appPath = AppDomain.CurrentDomain.BaseDirectory;
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly BiosDataSet serverBios;
        private readonly IntelVGADriverDataSet serverDrivers;

        public Form1Tests()
        {
            // Every test instance sets all of these again, so a change such as the driver test's
            // ECSBIOSLock_isIntelVGA=1 does not reach the next test. Each pair is split at its
            // first '='.
            foreach (string pair in new[] { "ECSBIOSLock_getModelName=P55H-A", "ECSBIOSLock_getPCBVersion=1.0",
                "ECSBIOSLock_getReleaseDate=2010/06/15", "ECSBIOSLock_isIntelVGA=0", "ECSBIOSLock_getVGAVID=8086",
                "ECSBIOSLock_getVGADID=0042", "kernel32_wProcessorArchitecture=9", "WMI_Win32_OperatingSystem_Version=10.0.19045",
                "WMI_Win32_BIOS_Manufacturer=AMI", "WMI_Win32_Processor_Name=Intel Core i5", "WMI_Win32_VideoController_DriverVersion=8.15.10.2000",
                "detect_ss_System=<DetectedSystemInfo><BoardName>P55H-A board</BoardName><SysBIOS>080015</SysBIOS>"
                    + "<CPUBrandString>i5-750</CPUBrandString><OS>Windows 10 Pro</OS></DetectedSystemInfo>" })
            {
                Environment.SetEnvironmentVariable(pair.Substring(0, pair.IndexOf('=')), pair.Substring(pair.IndexOf('=') + 1));
            }
            Directory.CreateDirectory(Path.Combine(root, "P55H-A"));
            Directory.CreateDirectory(Path.Combine(root, "IntelVGA"));
            serverBios = new BiosDataSet(Path.Combine(root, "P55H-A", "config.xml"));
            serverDrivers = new IntelVGADriverDataSet(Path.Combine(root, "IntelVGA", "config.xml"));
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        }

        public void Dispose()
        {
            // Stopping the listener makes the pending AcceptTcpClient throw SocketException, which
            // ends Serve; a test that stops it early gets the same effect.
            listener.Stop();
            Directory.Delete(root, true);
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    // Through a proxy the request line holds the full URL, so Uri can parse it.
                    // Its path, for example /dlfiles/BIOSROM/P55H-A/NEW.ROM, is split with empty
                    // segments dropped, so doubled slashes do not matter.
                    string[] parts = new Uri(reader.ReadLine().Split(' ')[1]).AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    while (reader.ReadLine() != "")
                    {
                    }
                    // The first two segments are dropped and the rest is looked up under root, so
                    // that path becomes root/P55H-A/NEW.ROM.
                    string file = Path.Combine(root, string.Join("/", parts.Skip(2)));
                    byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
                    // A missing file answers 404 with an empty body. Content-Length and
                    // Connection: close let the client read the single response to its end.
                    byte[] head = Encoding.ASCII.GetBytes((File.Exists(file) ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
                        + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
        }

        private static string MD5Of(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "");
        }

        /// <summary>
        /// The file goes into the P55H-A folder whatever model is given, so model only changes the
        /// listed record. Without data the file holds the name's ASCII bytes, and without md5 the
        /// real MD5 is listed, so a download passes its check.
        /// </summary>
        private void AddBios(string model, string pcb, string date, string romName, byte[] data = null, string md5 = null, string ext = "ROM")
        {
            data = data ?? Encoding.ASCII.GetBytes(romName);
            File.WriteAllBytes(Path.Combine(root, "P55H-A", romName), data);
            serverBios.XmlInsert(new BiosDataSet.BIOSINFO { model = model, pcbversion = pcb, releasedate = date, romname = romName,
                checksum = "0", md5checksum = md5 ?? MD5Of(data), biossize = data.Length.ToString(), ext = ext });
        }

        // Publishes romName zipped as its base name + ".zip", listed with md5 (null: the zip's own).
        private void AddZippedBios(string romName, byte[] rom, string md5)
        {
            // The ROM and zip are made in root itself, outside the served folders; only the zip's
            // bytes are published. They are dated 2011/01/20, newer than the board's 2010/06/15.
            string zipName = Path.GetFileNameWithoutExtension(romName) + ".zip";
            File.WriteAllBytes(Path.Combine(root, romName), rom);
            ZipFunction.Zip(Path.Combine(root, romName), Path.Combine(root, zipName), 4096);
            AddBios("P55H-A", "1.0", "2011/01/20", zipName, File.ReadAllBytes(Path.Combine(root, zipName)), md5, "zip");
        }

        private void AddDriver(string did, string version, string supportOS, string driverName)
        {
            // Only the fields Form1 filters and shows matter here; no test downloads a driver.
            serverDrivers.XmlInsert(new IntelVGADriverDataSet.DRIVERINFO { vid = "8086", did = did, version = version,
                drivername = driverName, md5checksum = "0", filesize = "1", supportos = supportOS, ext = "exe" });
        }

        private static ListViewItem[] Rows(Form1 form)
        {
            // Controls are found by their designer Name, and the rows come in the order Form1
            // added them.
            return ((ListView)form.Controls["listView1"]).Items.Cast<ListViewItem>().ToArray();
        }

        private static string[] Names(Form1 form)
        {
            return Rows(form).Select(row => row.SubItems[1].Text).ToArray();
        }

        [Fact]
        public void ShowsTheBoardAndTheDetectedConfiguration()
        {
            AddBios("P55H-A", "1.0", "2010/03/01", "OLD.ROM");
            using (Form1 form = new Form1(0, ""))
            {
                Assert.Equal("DORDANOR-eBLU", form.Text);
                // The seven board lines come first, then the detected line. The OS line joins
                // market name and platform with a space, and the VGA line starts with a space
                // because vga is empty.
                Assert.Equal("P55H-A\n1.0\n2010/06/15\nAMI\nIntel Core i5\nMicrosoft Windows 10 64bit\n 8086/0042 8.15.10.2000\n"
                    + "P55H-A board, 080015, i5-750, Windows 10 Pro", form.Controls["labelValues"].Text);
            }
        }

        [Fact]
        public void ListsOnlyTheNewerBiosOfThisBoardFromTheServer()
        {
            // OLD.ROM is older than 2010/06/15, PCB2.ROM has another PCB version and OTHER.ROM
            // another model, which leaves NEW.ROM.
            AddBios("P55H-A", "1.0", "2010/03/01", "OLD.ROM");
            AddBios("P55H-A", "1.0", "2010/09/10", "NEW.ROM");
            AddBios("P55H-A", "2.0", "2011/02/01", "PCB2.ROM");
            AddBios("P55H-B", "1.0", "2011/02/01", "OTHER.ROM");
            using (Form1 form = new Form1(0, ""))
                Assert.Equal(new[] { "NEW.ROM" }, Names(form));
        }

        [Fact]
        public void SaysTheBiosIsUpToDateWhenNothingIsNewer()
        {
            // An equal date gives mystrcmp 0, which is not newer, so there is no row and the
            // status shows the up-to-date message.
            AddBios("P55H-A", "1.0", "2010/06/15", "SAME.ROM");
            using (Form1 form = new Form1(0, ""))
            {
                Assert.Empty(Rows(form));
                Assert.Equal("Your BIOS is up to date.", form.Controls["labelStatus"].Text);
            }
        }

        [Fact]
        public void ListsFromTheFileGivenOnTheCommandLine()
        {
            // The server would offer SERVER.ROM, but with run_flag 1 only list.xml is read.
            AddBios("P55H-A", "1.0", "2010/09/10", "SERVER.ROM");
            BiosDataSet list = new BiosDataSet(Path.Combine(root, "list.xml"));
            list.XmlInsert(new BiosDataSet.BIOSINFO { model = "P55H-A", pcbversion = "1.0", releasedate = "2011/01/20", romname = "FILE.ROM" });
            using (Form1 form = new Form1(1, Path.Combine(root, "list.xml")))
                Assert.Equal(new[] { "FILE.ROM" }, Names(form));
        }

        [Fact]
        public void DebugServerShowsTheChosenServer()
        {
            AddBios("P55H-A", "1.0", "2010/03/01", "OLD.ROM");
            using (Form1 form = new Form1(2, ""))
                Assert.Matches(@"^DORDANOR-eBLU - http://download-(tw|cn|us|eu)\.vendor\.example//dlfiles//BIOSROM//$", form.Text);
        }

        [Fact]
        public void NoServerGivesAMessageAndNoList()
        {
            AddBios("P55H-A", "1.0", "2010/09/10", "NEW.ROM");
            // With the listener stopped no server answers, and the form returns before any list is
            // fetched.
            listener.Stop();
            using (Form1 form = new Form1(0, ""))
            {
                Assert.Empty(Rows(form));
                Assert.Equal("No download server can be reached.", form.Controls["labelStatus"].Text);
            }
        }

        [Fact]
        public void UpdateUnpacksAZippedBiosWhoseMD5Matches()
        {
            byte[] rom = { 0x55, 0xAA, 0, 0xFF, 0 };
            AddZippedBios("ZIPPED.ROM", rom, null);
            using (Form1 form = new Form1(0, ""))
            {
                // Rows[0].Tag is the listed BIOSINFO, the same object Update passes on. Download
                // fetches the zip, matches its MD5 and unpacks ZIPPED.ROM into the program's
                // folder.
                Assert.True(form.Download(Rows(form)[0].Tag));
                Assert.Equal(rom, File.ReadAllBytes(Path.Combine(appPath, "ZIPPED.ROM")));
            }
        }

        [Fact]
        public void UpdateRefusesAFileWhoseMD5DiffersOrThatDoesNotUnpack()
        {
            // BAD.ROM's zip is listed with the MD5 of other bytes, while BROKEN.zip has a true MD5
            // but is not a zip, so each fails at a different step. The MD5 failure comes before
            // unpacking, so BAD.ROM never appears.
            AddZippedBios("BAD.ROM", new byte[] { 1 }, MD5Of(new byte[] { 2 }));
            AddBios("P55H-A", "1.0", "2011/01/21", "BROKEN.zip", new byte[] { 1, 2, 3 }, null, "zip");
            using (Form1 form = new Form1(0, ""))
            {
                Assert.False(form.Download(Rows(form)[0].Tag));
                Assert.Equal("The downloaded file does not match its MD5 checksum.", form.Controls["labelStatus"].Text);
                Assert.False(File.Exists(Path.Combine(appPath, "BAD.ROM")));
                Assert.False(form.Download(Rows(form)[1].Tag));
                Assert.Equal("The downloaded file could not be unpacked.", form.Controls["labelStatus"].Text);
            }
        }

        [Fact]
        public void ListsTheNewerIntelDriverForThisVGAAndOS()
        {
            Environment.SetEnvironmentVariable("ECSBIOSLock_isIntelVGA", "1");
            // OLD.ROM is older than the board's date, so only driver rows can be listed.
            AddBios("P55H-A", "1.0", "2010/03/01", "OLD.ROM");
            // Windows 10 64-bit is bit 9 of SupportOS; bit 1 is Windows XP 64-bit.
            AddDriver("0042", "8.15.10.2900", "768", "MATCH.exe");
            // OTHERDID.exe has another device ID, XPONLY.exe lacks the OS bit (2 & 512 is 0), and
            // OLDER.exe is older than the installed 8.15.10.2000. MATCH.exe passes because 768 is
            // 512 + 256.
            AddDriver("0046", "8.15.10.2900", "768", "OTHERDID.exe");
            AddDriver("0042", "8.15.10.3000", "2", "XPONLY.exe");
            AddDriver("0042", "8.15.10.1000", "768", "OLDER.exe");
            using (Form1 form = new Form1(0, ""))
                Assert.Equal(new[] { "MATCH.exe" }, Names(form));
        }
    }
}
