/*
 * Keeps a list of driver records that mirrors an XML file at a fixed path. XmlReaderFile appends
 * records parsed from that file. XmlInsert and XmlDelete change the in-memory list and then
 * rewrite the whole file from it through XmlWriterFile, so after each change the file is written
 * from the list.
 */
using System.Xml;
using System.Collections.Generic;

namespace eBLU
{
    class IntelVGADriverDataSet
    {
        public List<DRIVERINFO> XmlFile;
        private string XmlPath;

        public IntelVGADriverDataSet(string _xmlpath)
        {
            XmlPath = _xmlpath;
            XmlFile = new List<DRIVERINFO>();
        }

        public struct DRIVERINFO
        {            
            public string vid { get; set; }
            public string did { get; set; }
            public string version { get; set; }
            public string drivername { get; set; }
            public string md5checksum { get; set; }
            public string filesize { get; set; }
            public string supportos { get; set; }
            public string ext { get; set; }
        }

        public bool XmlReaderFile()
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            XmlReader reader = null;
            // Fragment conformance lets the file hold more than one top-level element without
            // failing.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;

            try
            {
                reader = XmlReader.Create(XmlPath, settings);
                // Records are appended to XmlFile, so a second call without clearing the list adds
                // them again.
                while (reader.Read())
                {     
                    DRIVERINFO di = new DRIVERINFO();
                    // Consumes the current start tag, then reads eight simple child elements
                    // positionally in the order VID, DID, Version, DriverName, MD5CheckSum,
                    // FileSize, SupportOS, Ext, the same order XmlWriterFile writes them.
                    reader.ReadStartElement();
                    XmlNodeType nType = reader.NodeType;
                    if (nType == XmlNodeType.Element)
                    {       
                        di.vid = reader.ReadElementString();
                        di.did = reader.ReadElementString();
                        di.version = reader.ReadElementString();
                        di.drivername = reader.ReadElementString();
                        di.md5checksum = reader.ReadElementString();
                        di.filesize = reader.ReadElementString();
                        di.supportos = reader.ReadElementString();
                        di.ext = reader.ReadElementString();

                        XmlFile.Add(di);
                    }                    
                }
                reader.Close();
                return true;
            }
            catch
            {
                // Any parse or I/O error ends reading; records gathered before it stay in XmlFile,
                // and the call still reports success if at least one was loaded.
                if(reader != null)
                    reader.Close();
                if (XmlFile.Count > 0)
                    return true;
                else
                    return false;
            }            
        }
        
        private void XmlWriterFile()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "    ";

            // Creating the writer replaces the file at XmlPath; the output is a DriverList root
            // with one NO element per record, indented four spaces.
            using (XmlWriter writer = XmlWriter.Create(XmlPath, settings))
            {
                writer.WriteStartElement("DriverList");
                for (int i = 0; i < XmlFile.Count; i++)
                {  
                    writer.WriteStartElement("NO", i.ToString());
                    writer.WriteElementString("VID",        XmlFile[i].vid);
                    writer.WriteElementString("DID",        XmlFile[i].did);
                    writer.WriteElementString("Version",    XmlFile[i].version);
                    writer.WriteElementString("DriverName", XmlFile[i].drivername);
                    writer.WriteElementString("MD5CheckSum", XmlFile[i].md5checksum);
                    writer.WriteElementString("FileSize",   XmlFile[i].filesize);
                    writer.WriteElementString("SupportOS",  XmlFile[i].supportos);
                    writer.WriteElementString("Ext",        XmlFile[i].ext);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.Flush();
                writer.Close();
            }
        }

        public bool XmlInsert(DRIVERINFO xsd)
        {
            // Records whose drivername equals the new one are removed, each removal rewriting the
            // file, then the new record goes to the end and the file is written again; the method
            // always returns true.
            for (int i = 0; i < XmlFile.Count; i++)
            {
                if (xsd.drivername == XmlFile[i].drivername)
                {
                    XmlFile.RemoveAt(i);
                    XmlWriterFile();
                }
            }
            XmlFile.Add(xsd);
            XmlWriterFile();
            return true;
        }

        public void XmlDelete(string Name)
        {
            // Only the last record with a matching name is removed; when none matches, the file is
            // not rewritten.
            int _delIndex = -1; 
            for (int i = 0; i < XmlFile.Count; i++)
            {
                if (XmlFile[i].drivername == Name)
                {
                    _delIndex = i;
                }
            }
            if (_delIndex < 0)
                return;
            XmlFile.RemoveAt(_delIndex);
            XmlWriterFile();
        }
    }
}
