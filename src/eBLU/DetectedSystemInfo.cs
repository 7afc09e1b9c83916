using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace eBLU
{
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class DetectedSystemInfo
    {
        private string cPUIDField;
        private string cPUPlatformIDField;
        private string cpuBrandString;
        private string videoDeviceRevisionField;
        private string pCHModelField;
        private string pCHRevisionField;
        private string boardMfgField;
        private string boardNameField;
        private string cPUMicrocodeRevisionField;
        private string vBIOSField;
        private DetectedSystemInfoOS osField;
        private string sysBIOSMfgField;
        private string sysBIOSField;
        private object mEFirmwareField;
        private DetectedSystemInfoDriver[] driversField;

        public string CPUID
        {
            get { return cPUIDField; }
            set { cPUIDField = value; }
        }

        public string CPUBrandString
        {
            get { return cpuBrandString; }
            set { cpuBrandString = value; }
        }

        [XmlElement(DataType = "integer")]
        public string CPUPlatformID
        {
            get { return cPUPlatformIDField; }
            set { cPUPlatformIDField = value; }
        }

        [XmlElement(DataType = "integer")]
        public string VideoDeviceRevision
        {
            get { return videoDeviceRevisionField; }
            set { videoDeviceRevisionField = value; }
        }

        public string PCHModel
        {
            get { return pCHModelField; }
            set { pCHModelField = value; }
        }

        [XmlElement(DataType = "integer")]
        public string PCHRevision
        {
            get { return pCHRevisionField; }
            set { pCHRevisionField = value; }
        }

        public string BoardMfg
        {
            get { return boardMfgField; }
            set { boardMfgField = value; }
        }

        public string BoardName
        {
            get { return boardNameField; }
            set { boardNameField = value; }
        }

        public string CPUMicrocodeRevision
        {
            get { return cPUMicrocodeRevisionField; }
            set { cPUMicrocodeRevisionField = value; }
        }

        public string VBIOS
        {
            get { return vBIOSField; }
            set { vBIOSField = value; }
        }

        public DetectedSystemInfoOS OS
        {
            get { return osField; }
            set { osField = value; }
        }

        public string SysBIOSMfg
        {
            get { return sysBIOSMfgField; }
            set { sysBIOSMfgField = value; }
        }

        public string SysBIOS
        {
            get { return sysBIOSField; }
            set { sysBIOSField = value; }
        }

        public object MEFirmware
        {
            get { return mEFirmwareField; }
            set { mEFirmwareField = value; }
        }

        [XmlArrayItem("Driver", IsNullable = false)]
        public DetectedSystemInfoDriver[] Drivers
        {
            get { return driversField; }
            set { driversField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class DetectedSystemInfoOS
    {
        private string majorVersionField;
        private string minorVersionField;
        private string buildNumberField;
        private string servicePackMajorField;
        private string servicePackMinorField;
        private string suiteMaskField;
        private string productTypeField;
        private bool is64BitField;
        private string valueField;

        [XmlAttribute(DataType = "integer")]
        public string MajorVersion
        {
            get { return majorVersionField; }
            set { majorVersionField = value; }
        }

        [XmlAttribute(DataType = "integer")]
        public string MinorVersion
        {
            get { return minorVersionField; }
            set { minorVersionField = value; }
        }

        [XmlAttribute(DataType = "integer")]
        public string BuildNumber
        {
            get { return buildNumberField; }
            set { buildNumberField = value; }
        }

        [XmlAttribute(DataType = "integer")]
        public string ServicePackMajor
        {
            get { return servicePackMajorField; }
            set { servicePackMajorField = value; }
        }

        [XmlAttribute(DataType = "integer")]
        public string ServicePackMinor
        {
            get { return servicePackMinorField; }
            set { servicePackMinorField = value; }
        }

        [XmlAttribute(DataType = "integer")]
        public string SuiteMask
        {
            get { return suiteMaskField; }
            set { suiteMaskField = value; }
        }

        [XmlAttribute(DataType = "integer")]
        public string ProductType
        {
            get { return productTypeField; }
            set { productTypeField = value; }
        }

        [XmlAttribute]
        public bool Is64Bit
        {
            get { return is64BitField; }
            set { is64BitField = value; }
        }

        [XmlText]
        public string Value
        {
            get { return valueField; }
            set { valueField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class DetectedSystemInfoDriver
    {
    }
}
