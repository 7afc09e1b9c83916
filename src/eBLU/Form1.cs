/*
 * Shows the board's details, lists the downloads that are newer than what is installed, and then
 * fetches the one the user picks. The constructor does all the listing. It fills the value label,
 * stops when offline or when no server answers, writes the fetched lists into the program's folder
 * and keeps only the newer rows, each with its record in Tag. Update hands that Tag to Download,
 * which tells a BIOS from a driver by its type, checks the MD5 and unpacks zips; only a BIOS leads
 * on to the reboot prompt.
 */
using System;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using ClientDORDANOR;
using ZipTool;

namespace eBLU
{
    public partial class Form1 : Form
    {
        private Prefs prefs = new Prefs();
        private GetFastDORDANORServer server;
        private ResourceManager rm = new ResourceManager("eBLU.Resource", typeof(Form1).Assembly);
        private CultureInfo culture = CultureInfo.CurrentCulture;
        private string appPath = AppDomain.CurrentDomain.BaseDirectory;
        private string modelName = BIOSLockWrapper.ModelName;

        /// <summary>
        /// run_flag 0 lists the server's BIOS, 1 the list file at filepath, 2 the server's and shows
        /// the server.
        /// </summary>
        public Form1(int run_flag, string filepath)
        {
            InitializeComponent();
            // Only zh-TW and zh-CN keep the user's culture; any other, such as de-DE, becomes
            // en-US, so GetString reads from one of three cultures.
            if (culture.ToString() != "zh-TW" && culture.ToString() != "zh-CN")
                culture = CultureInfo.GetCultureInfo("en-US");
            Text = prefs.OdmName;

            string pcbVersion = BIOSLockWrapper.PCBVersion;
            string releaseDate = BIOSLockWrapper.ReleaseDate;
            string vid = BIOSLockWrapper.VGAVID;
            string did = BIOSLockWrapper.VGADID;
            string driverVersion = SystemInfo.GetVGADriverVersion();
            string vga = BIOSLockWrapper.IsIntelVGA ? "Intel" : BIOSLockWrapper.IsNVVGA ? "NVIDIA" : BIOSLockWrapper.IsATIVGA ? "ATI" : "";
            // These are seven lines for the first seven captions; the eighth, Detected, is added
            // only when DetectConfig is set. An empty vga makes the last line start with a space.
            labelValues.Text = string.Join("\n", modelName, pcbVersion, releaseDate, SystemInfo.GetBIOSString(),
                SystemInfo.GetCpuBrandingString(), SystemInfo.getOSMarketName() + " " + SystemInfo.GetPlatform(),
                vga + " " + vid + "/" + did + " " + driverVersion);

            if (prefs.DetectConfig)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DetectedSystemInfo));
                DetectedSystemInfo detected = (DetectedSystemInfo)serializer.Deserialize(new StringReader(SSDetectWrapper.GetSystemConfiguration()));
                labelValues.Text += "\n" + detected.BoardName + ", " + detected.SysBIOS + ", " + detected.CPUBrandString + ", " + detected.OS.Value;
            }

            if (!prefs.Online)
                return;
            new CheckUpdate();
            server = new GetFastDORDANORServer();
            if (server.ServerPath == "NULL")
            {
                labelStatus.Text = GetString("MSG1");
                return;
            }
            if (run_flag == 2)
                Text += " - " + server.ServerPath;

            GetDORDANORServerData serverData = new GetDORDANORServerData();
            string biosList = filepath;
            // Unless run_flag is 1, the list is fetched from the model's server folder and written
            // over config.xml in the program's folder; with 1, filepath is read as given.
            if (run_flag != 1)
            {
                biosList = Path.Combine(appPath, "config.xml");
                File.WriteAllText(biosList, serverData.getBIOSConfigFile(server.ServerPath + modelName));
            }
            BiosDataSet bios = new BiosDataSet(biosList);
            bios.XmlReaderFile();
            foreach (BiosDataSet.BIOSINFO b in bios.XmlFile)
            {
                // A row needs the same model and PCB version and a strictly later date: with
                // 2010/06/15 installed, 2010/09/10 is listed and 2010/06/15 is not.
                if (b.model == modelName && b.pcbversion == pcbVersion && mystrcmp(b.releasedate, releaseDate) > 0)
                    listView1.Items.Add(new ListViewItem(new[] { b.releasedate, b.romname, b.biossize }) { Tag = b });
            }
            // This is checked before driver rows are added, so MSG2 concerns the BIOS list only.
            if (listView1.Items.Count == 0)
                labelStatus.Text = GetString("MSG2");

            if (!BIOSLockWrapper.IsIntelVGA)
                return;
            string driverList = Path.Combine(appPath, "IntelVGA.xml");
            File.WriteAllText(driverList, serverData.getBIOSConfigFile(server.ServerPath + "IntelVGA"));
            IntelVGADriverDataSet drivers = new IntelVGADriverDataSet(driverList);
            drivers.XmlReaderFile();
            foreach (IntelVGADriverDataSet.DRIVERINFO d in drivers.XmlFile)
            {
                // supportos is a bit mask tested against getOSValue: with 512, a mask of 768 (512
                // + 256) passes and 2 does not; a non-numeric mask makes Convert.ToInt32 throw
                // FormatException.
                if (d.vid == vid && d.did == did && (Convert.ToInt32(d.supportos) & SystemInfo.getOSValue()) != 0
                    && mystrcmp(d.version, driverVersion) > 0)
                    listView1.Items.Add(new ListViewItem(new[] { d.version, d.drivername, d.filesize }) { Tag = d });
            }
        }

        /// <summary>
        /// Compares two version or date strings part by part as numbers, the parts split at each
        /// non-digit: "1.0.0.10" comes after "1.0.0.9" and "2011/03/05" after "2010/12/31".
        /// </summary>
        public static int mystrcmp(string a, string b)
        {
            string[] x = Regex.Split(a, @"\D+");
            string[] y = Regex.Split(b, @"\D+");
            for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
            {
                // A missing part counts as empty and leading zeros are dropped, so "1.0" equals
                // "1.0.0" and "2010/06/15" equals "2010/6/15".
                string p = i < x.Length ? x[i].TrimStart('0') : "";
                string q = i < y.Length ? y[i].TrimStart('0') : "";
                // Once leading zeros are gone, a longer digit run is the larger number, so length
                // decides first: "10" beats "9" by 2 against 1. Only the sign of the result
                // counts.
                int result = p.Length != q.Length ? p.Length - q.Length : string.CompareOrdinal(p, q);
                if (result != 0)
                    return result;
            }
            return 0;
        }

        /// <summary>
        /// Fetches a listed BIOS or driver into the program's folder, checks its MD5 and unpacks a
        /// zip there; false when the MD5 differs or the zip does not unpack.
        /// </summary>
        internal bool Download(object row)
        {
            string folder, name, md5, ext;
            // The Tag's type picks the server folder: the model's for a BIOS and IntelVGA for a
            // driver. Any other type makes the cast below throw.
            bool isBios = row is BiosDataSet.BIOSINFO;
            if (isBios)
            {
                BiosDataSet.BIOSINFO b = (BiosDataSet.BIOSINFO)row;
                folder = modelName; name = b.romname; md5 = b.md5checksum; ext = b.ext;
            }
            else
            {
                IntelVGADriverDataSet.DRIVERINFO d = (IntelVGADriverDataSet.DRIVERINFO)row;
                folder = "IntelVGA"; name = d.drivername; md5 = d.md5checksum; ext = d.ext;
            }
            server.downloadFile(folder, name);
            string file = Path.Combine(appPath, name);
            using (MD5 hash = MD5.Create())
            using (FileStream stream = File.OpenRead(file))
            {
                // BitConverter gives upper-case pairs joined by dashes, such as "0A-FF"; with the
                // dashes removed, the hash is compared to the listed one ignoring case. For a zip
                // this is the archive's hash, so a file that fails is never unpacked.
                if (!string.Equals(BitConverter.ToString(hash.ComputeHash(stream)).Replace("-", ""), md5, StringComparison.OrdinalIgnoreCase))
                {
                    labelStatus.Text = GetString("MSG3");
                    return false;
                }
            }
            if (string.Equals(ext, "zip", StringComparison.OrdinalIgnoreCase) && !ZipFunction.UnZip(file, appPath, 4096))
            {
                labelStatus.Text = GetString("MSG6");
                return false;
            }
            // A BIOS success leaves the status untouched, because buttonUpdate_Click then asks
            // whether to reboot.
            if (!isBios)
                labelStatus.Text = string.Format(GetString("MSG5"), file);
            return true;
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0)
                return;
            object row = listView1.SelectedItems[0].Tag;
            // Only a BIOS that passed Download leads to the prompt; answering No leaves the file
            // in place without rebooting.
            if (Download(row) && row is BiosDataSet.BIOSINFO
                && MessageBox.Show(GetString("MSG4"), "eBLU", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                SystemInfo.rebootOS();
        }

        private void buttonAbout_Click(object sender, EventArgs e)
        {
            using (AboutBox1 about = new AboutBox1())
                about.ShowDialog(this);
        }

        private string GetString(string name)
        {
            return rm.GetString(name, culture);
        }
    }
}
