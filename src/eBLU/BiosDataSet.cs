/*
 * Keeps a list of BIOS ROM records in memory, mirrored to one XML file. The constructor only
 * stores the path and an empty list. XmlReaderFile fills the list from disk. XmlInsert, XmlDelete
 * and XmlModify change the list and then rewrite the whole file from it, so any record on disk
 * that was not loaded into the list is lost on the next write.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace eBLU
{
    class BiosDataSet
    {
        /// <summary>
        /// In-memory records in file order; every write serializes exactly this list.
        /// </summary>
        public List<BIOSINFO> XmlFile;
        private string XmlPath;
        public struct BIOSINFO //ROM XML Schema
        {
            public string model { get; set; } //Model Name
            public string pcbversion { get; set; } //PCB Version
            public string releasedate { get; set; } //ReleaseDate
            public string romname { get; set; } //ROM Name
            public string checksum { get; set; } //CheckSum Value
            public string md5checksum { get; set; } //MD5CheckSum Value
            public string vbiosversion { get; set; }
            public string biossize { get; set; } //BIOS Size
            public string ext { get; set; } //Ext
        }
        public BiosDataSet(string _xmlpath)
        {
            XmlPath = _xmlpath;
            XmlFile = new List<BIOSINFO>();
        }
        public bool XmlReaderFile() //XML Read
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            XmlReader reader = null;
            // Fragment conformance lets the reader accept input that has no single root element.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;

            try
            {
                reader = XmlReader.Create(XmlPath, settings);

                // Each pass consumes one start tag. If an element follows, it reads eight sibling
                // elements into one record, in the fixed order Model, PCBVersion, ReleaseDate,
                // RomName, CheckSum, MD5CheckSum, BIOSSize, Ext. ReadElementString throws when an
                // element is out of place or has child elements.
                while (reader.Read())
                {
                    BIOSINFO Bios = new BIOSINFO();
                    reader.ReadStartElement();

                    XmlNodeType xnt = reader.NodeType;
                    if (xnt == XmlNodeType.Element)
                    {
                        Bios.model = reader.ReadElementString();
                        Bios.pcbversion = reader.ReadElementString();
                        Bios.releasedate = reader.ReadElementString();
                        Bios.romname = reader.ReadElementString();
                        Bios.checksum = reader.ReadElementString();
                        Bios.md5checksum = reader.ReadElementString();
                        Bios.biossize = reader.ReadElementString();
                        Bios.ext = reader.ReadElementString();
                        XmlFile.Add(Bios);
                    }
                }
                reader.Close();
                return true;
            }
            catch
            {
                // Any read error ends loading, but records already added are kept. A partly read
                // file therefore still counts as success when at least one record was loaded.
                if (reader != null)
                {
                    reader.Close();
                }
                if (XmlFile.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }
        void XmlWriterFile() //XML Write
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "    ";

            // XmlWriter.Create on a path overwrites any existing file, so the file ends up holding
            // only the current list.
            using (XmlWriter writer = XmlWriter.Create(XmlPath, settings))
            {
                writer.WriteStartElement("ROM");
                for (int i = 0; i < XmlFile.Count; i++)
                {
                    // The index is passed as the namespace argument of WriteStartElement, so each
                    // NO element declares its position as its namespace URI.
                    writer.WriteStartElement("NO", i.ToString());
                    writer.WriteElementString("Model", XmlFile[i].model);
                    writer.WriteElementString("PCBVersion", XmlFile[i].pcbversion);
                    writer.WriteElementString("ReleaseDate", XmlFile[i].releasedate);
                    writer.WriteElementString("RomName", XmlFile[i].romname);
                    writer.WriteElementString("CheckSum", XmlFile[i].checksum);
                    writer.WriteElementString("MD5CheckSum", XmlFile[i].md5checksum);
                    writer.WriteElementString("BIOSSize", XmlFile[i].biossize);
                    writer.WriteElementString("Ext", XmlFile[i].ext);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.Flush();
                writer.Close();
            }
        }
        /// <summary>
        /// Records are unique by romname only. A record whose ROM name already exists is rejected
        /// with false and nothing is written. Otherwise it is appended and the file is rewritten.
        /// </summary>
        public bool XmlInsert(BIOSINFO xsd)
        {
            for (int i = 0; i < XmlFile.Count; i++)
            {
                if (xsd.romname == XmlFile[i].romname)
                {
                    return false;
                }
            }
            XmlFile.Add(xsd);
            XmlWriterFile();
            return true;
        }
        /// <summary>
        /// Matches on release date and removes the last match; with no match nothing is removed.
        /// </summary>
        public void XmlDelete(string Name)
        {
            int num = -1;
            for (int i = 0; i < XmlFile.Count; i++)
            {
                if (XmlFile[i].releasedate == Name)
                {
                    num = i;
                }
            }
            // Returning before the write leaves the file untouched when no record matches.
            if (num < 0)
                return;
            XmlFile.RemoveAt(num);
            XmlWriterFile();
        }
        public void XmlModify(string Name)
        {
            for (int i = 0; i < XmlFile.Count; i++)
            {
                if (XmlFile[i].releasedate == Name)
                {
                }
            }
            XmlWriterFile();
        }
    }
}
