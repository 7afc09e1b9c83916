/*
 * Checks the rules Form1 relies on, without a form or a server. It covers mystrcmp's numeric
 * ordering and how the BIOS and IntelVGA list classes keep, refuse, replace and delete records in
 * their files. It also covers a Zip and UnZip round trip, UnZip's refusal of an entry that leaves
 * its folder, and the OS name picked from the WMI version variable.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using ZipTool;

namespace eBLU.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Each call gives a new empty folder under the temp path, so tests never share files.
        /// </summary>
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void MystrcmpComparesPartsAsNumbers()
        {
            Assert.True(Form1.mystrcmp("1.0.0.10", "1.0.0.9") > 0);
            Assert.True(Form1.mystrcmp("2011/03/05", "2010/12/31") > 0);
            Assert.True(Form1.mystrcmp("2010/12/31", "2011/03/05") < 0);
            // Leading zeros are dropped, so 06 and 6 compare equal.
            Assert.Equal(0, Form1.mystrcmp("2010/06/15", "2010/6/15"));
            // The missing third part counts as empty, which is shorter than "1", so the longer
            // version is newer.
            Assert.True(Form1.mystrcmp("1.0.1", "1.0") > 0);
        }

        [Fact]
        public void BiosDataSetKeepsItsFile()
        {
            string file = Path.Combine(NewFolder(), "config.xml");
            BiosDataSet written = new BiosDataSet(file);
            foreach (string date in new[] { "2010/03/01", "2010/09/10" })
            {
                Assert.True(written.XmlInsert(new BiosDataSet.BIOSINFO { model = "P55H-A", pcbversion = "1.0", releasedate = date,
                    romname = date.Replace("/", "") + ".ROM", checksum = "1A2B", md5checksum = "00", biossize = "2048", ext = "ROM" }));
            }
            // A record whose romname is already listed is refused, even with all its other fields
            // empty.
            Assert.False(written.XmlInsert(new BiosDataSet.BIOSINFO { romname = "20100301.ROM" }));

            // A second instance on the same path reads back what the first wrote, so XmlInsert
            // writes the file itself.
            BiosDataSet read = new BiosDataSet(file);
            Assert.True(read.XmlReaderFile());
            Assert.Equal(written.XmlFile, read.XmlFile);

            // An unknown date removes nothing; deleting a listed date rewrites the file without
            // that record.
            read.XmlDelete("2099/01/01");
            Assert.Equal(2, read.XmlFile.Count);
            read.XmlDelete("2010/03/01");
            BiosDataSet after = new BiosDataSet(file);
            after.XmlReaderFile();
            Assert.Equal("20100910.ROM", Assert.Single(after.XmlFile).romname);

            // A missing file reads as false, and deleting from it does not throw.
            BiosDataSet empty = new BiosDataSet(Path.Combine(NewFolder(), "none.xml"));
            Assert.False(empty.XmlReaderFile());
            empty.XmlDelete("2010/03/01");
        }

        [Fact]
        public void IntelVGADriverDataSetReplacesTheSameDriverName()
        {
            string file = Path.Combine(NewFolder(), "IntelVGA.xml");
            IntelVGADriverDataSet drivers = new IntelVGADriverDataSet(file);
            // Unlike BIOS records, a second driver with the same drivername replaces the first, so
            // the later version is kept.
            foreach (string version in new[] { "1.0", "2.0" })
            {
                drivers.XmlInsert(new IntelVGADriverDataSet.DRIVERINFO { vid = "8086", did = "0042", version = version,
                    drivername = "gfx.exe", md5checksum = "00", filesize = "1", supportos = "255", ext = "exe" });
            }

            IntelVGADriverDataSet read = new IntelVGADriverDataSet(file);
            Assert.True(read.XmlReaderFile());
            Assert.Equal("2.0", Assert.Single(read.XmlFile).version);
        }

        [Fact]
        public void ZipThenUnZipGivesTheFileBack()
        {
            string folder = NewFolder();
            string source = Path.Combine(folder, "P55HA120.ROM");
            File.WriteAllBytes(source, new byte[] { 0, 1, 2, 0xFF, 0 });
            // A 2-byte buffer is smaller than the 5-byte file, so the data passes through in
            // several chunks both ways.
            ZipFunction.Zip(source, Path.Combine(folder, "rom.zip"), 2);

            string output = Path.Combine(folder, "out");
            Directory.CreateDirectory(output);
            Assert.True(ZipFunction.UnZip(Path.Combine(folder, "rom.zip"), output, 2));
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(Path.Combine(output, "P55HA120.ROM")));
        }

        [Fact]
        public void UnZipLeavesAnEntryThatClimbsOutOfTheFolder()
        {
            string folder = NewFolder();
            string zip = Path.Combine(folder, "evil.zip");
            using (ZipOutputStream stream = new ZipOutputStream(File.Create(zip)))
            {
                // The entry name climbs one level, from out up into folder.
                stream.PutNextEntry(new ZipEntry("../evil.txt"));
                stream.Write(new byte[] { 1 }, 0, 1);
            }
            string output = Path.Combine(folder, "out");
            Directory.CreateDirectory(output);
            // UnZip returns false and writes nothing, neither into folder nor into out.
            Assert.False(ZipFunction.UnZip(zip, output, 16));
            Assert.False(File.Exists(Path.Combine(folder, "evil.txt")));
            Assert.Empty(Directory.GetFiles(output));
        }

        [Fact]
        public void OSMarketNameFollowsTheWindowsVersion()
        {
            // 6.0.6002 is not mapped and gives an empty name.
            string[,] cases = { { "6.1.7601", "Microsoft Windows 7" }, { "6.2.9200", "Microsoft Windows 8" },
                { "6.3.9600", "Microsoft Windows 8.1" }, { "10.0.19045", "Microsoft Windows 10" }, { "6.0.6002", "" } };
            for (int i = 0; i < cases.GetLength(0); i++)
            {
                // Each version goes in through the WMI_<class>_<property> variable before the name
                // is read again.
                Environment.SetEnvironmentVariable("WMI_Win32_OperatingSystem_Version", cases[i, 0]);
                Assert.Equal(cases[i, 1], SystemInfo.getOSMarketName());
            }
        }
    }
}
