/*
 * Reads facts about the running machine through the native GetNativeSystemInfo call,
 * Environment.OSVersion and WMI queries, and can ask WMI to reboot. Architecture and OS version
 * become text labels, or a one-bit number from getOSValue where the OS code plus one for 64-bit
 * picks the bit. The WMI helpers keep the value from the last instance returned; some swap an
 * exception for placeholder text, while wmiGetOSVersion and isIntelCPU let it through.
 */
using System;
using System.Runtime.InteropServices;
using System.Management;
using Microsoft.Win32;

namespace eBLU
{
    class SystemInfo
    {
        /// <summary>
        /// Processor Architecture Information 
        /// </summary>
        internal const UInt16 PROCESSOR_ARCHITECTURE_INTEL = 0;
        internal const UInt16 PROCESSOR_ARCHITECTURE_IA64 = 6;
        internal const UInt16 PROCESSOR_ARCHITECTURE_AMD64 = 9;
        internal const UInt16 PROCESSOR_ARCHITECTURE_UNKNOWN = 0xffff;

        /// <summary>
        /// Contain the Platform information
        /// </summary>
        internal struct SYSTEM_INFO
        {
            /// <summary>
            /// Field order and widths follow the native SYSTEM_INFO layout that GetNativeSystemInfo
            /// fills, so they must not be reordered.
            /// </summary>
            public ushort wProcessorArchitecture;
            public ushort wReserved;
            public uint dwPageSize;
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public UIntPtr dwActiveProcessorMask;
            public uint dwNumberOfProcessors;
            public uint dwProcessorType;
            public uint dwAllocationGranularity;
            public ushort wProcessorLevel;
            public ushort wProcessorRevision;
        };

        /// <summary>
        /// GetNativeSystemInfo reports the machine's real architecture even when a 32-bit process
        /// runs under WOW64.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        /// <summary>
        /// Returns Platform (x32 or x64) information
        /// </summary>
        public static String GetPlatform()
        {
            SYSTEM_INFO sysInfo = new SYSTEM_INFO();
            GetNativeSystemInfo(ref sysInfo);

            // Only AMD64 and x86 get a label; IA64, unknown or any other architecture yields an
            // empty string.
            switch (sysInfo.wProcessorArchitecture)
            {
                case PROCESSOR_ARCHITECTURE_AMD64:
                    return "64bit";
                case PROCESSOR_ARCHITECTURE_INTEL:
                    return "32bit";
            }

            return "";
        }

        public static String getOSMarketName()
        {
            string str_os = wmiGetOSVersion();
            // A version such as 6.3.9600 gives major 6 and minor 3, hence Windows 8.1; a value
            // with no dot makes version[1] throw, and unlisted versions return an empty string.
            string[] version = str_os.Split('.');
            string majorversion = version[0];
            string minorversion = version[1];
            string osmarketname = "";

            switch (Convert.ToInt32(majorversion))
            {
                case 6:
                    switch (Convert.ToInt32(minorversion))
                    {
                        case 1:
                            osmarketname = "Microsoft Windows 7";
                            break;
                        case 2:
                            osmarketname = "Microsoft Windows 8";
                            break;
                        case 3:
                            osmarketname = "Microsoft Windows 8.1";
                            break;
                    }
                    break;

                case 10:
                    switch (Convert.ToInt32(minorversion))
                    {
                        case 0:
                            osmarketname = "Microsoft Windows 10";
                            break;
                    }
                    break;
            }
            return osmarketname;
        }

        private static int GetPlatformValue()
        {
            SYSTEM_INFO sysInfo = new SYSTEM_INFO();
            GetNativeSystemInfo(ref sysInfo);

            // AMD64 adds 1 to the bit index in getOSValue; every other architecture adds 0.
            switch (sysInfo.wProcessorArchitecture)
            {
                case PROCESSOR_ARCHITECTURE_AMD64:
                    return 1;
                case PROCESSOR_ARCHITECTURE_INTEL:
                    return 0;
            }
            return 0;
        }

        private static int getOSVersionValue()
        {
            OperatingSystem os = Environment.OSVersion;
            int _MicrosoftOS = 0;

            // Codes: major 5 gives 0, 6.0 gives 2, 6.1 gives 4, and major 10 gives 8; a major not
            // listed leaves 0.
            switch (os.Version.Major)
            {
                case 5:
                    _MicrosoftOS = 0;
                    break;
                case 6:
                    switch (os.Version.Minor)
                    {
                        case 0:
                            _MicrosoftOS = 2;
                            break;
                        case 1:
                            _MicrosoftOS = 4;
                            break;
                        case 2:
                            // Looks at the third character of the WMI version: 6.2.9200 gives 2
                            // (code 5), 6.3.9600 gives 3 (code 6), 10.0.x gives the dot (code 8);
                            // any other character leaves 0.
                            switch (wmiGetOSVersion().Substring(2, 1))
                            {
                                case "2":
                                    _MicrosoftOS = 5;
                                    break;
                                case "3":
                                    _MicrosoftOS = 6;
                                    break;
                                case ".": // "10.0": Windows 10, reported as 6.2 by the runtime
                                    _MicrosoftOS = 8;
                                    break;
                            }
                            break;
                    }
                    break;
                case 10:
                    _MicrosoftOS = 8;
                    break;
            }
            return _MicrosoftOS;
        }

        public static int getOSValue()
        {                      
            // Example: 64-bit Windows 7 gives 2^(4+1) = 32; 32-bit on major 5 gives 2^0 = 1;
            // 64-bit major 10 gives 2^9 = 512.
            return Convert.ToInt32(Math.Pow(2, getOSVersionValue() + GetPlatformValue()));
        }

        public static void rebootOS()
        {
            ManagementClass mboClass = new ManagementClass("Win32_OperatingSystem");
            // Enabling privileges lets Reboot run with the shutdown privilege the caller holds;
            // Reboot is invoked on each instance returned.
            mboClass.Scope.Options.EnablePrivileges = true;
            ManagementObjectCollection moReturn = mboClass.GetInstances();
            foreach (ManagementObject mo in moReturn)
            {
                mo.InvokeMethod("Reboot", null, null);
            }
            mboClass.Dispose();
        }

        /// <summary>
        /// CPU brand string
        /// </summary>
        public static String GetCpuBrandingString()
        {
            String s = String.Empty;
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                new SelectQuery("Win32_Processor"));
                // With several processors the last Name wins; no instances leaves an empty string,
                // and a WMI error gives the placeholder.
                foreach (ManagementObject info in searcher.Get())
                {
                    s = (string)info["Name"];
                }
            }
            catch
            {
                s = "<cpu not detected>"; 
            }
            return s;
        }

        public static bool isIntelCPU()
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                new SelectQuery("Win32_Processor"));
            // Returns from inside the loop, so only the first processor's Manufacturer decides; no
            // processors gives false.
            foreach (ManagementObject info in searcher.Get())
            {
                if (info["Manufacturer"].ToString() == "GenuineIntel")
                    return true;
                else
                    return false;
            }
            return false;
        }

        public static String GetVGADriverVersion()
        {
            string ret = String.Empty;  
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                new SelectQuery("Win32_VideoController"));
                // Keeps the DriverVersion of the last video controller listed; an error or no
                // controller yields an empty string.
                foreach (ManagementObject info in searcher.Get())
                {
                    ret = (string)info["DriverVersion"];
                }
            }
            catch
            {
                ret = ""; 
            }
            return ret;
        }

        public static String GetBIOSString()
        {
            String s = String.Empty;
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                    new SelectQuery("Win32_BIOS"));
                // Returns the Manufacturer property of the last Win32_BIOS instance, or "<not
                // detected>" when the query throws.
                foreach (ManagementObject info in searcher.Get())
                {
                    s = (string)info["Manufacturer"];
                }
            }
            catch
            {
                s = "<not detected>";
            }
            return s;
        }

        public static String wmiGetOSVersion()
        {
            string retVal = "";

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
            // Returns the Version of the last Win32_OperatingSystem instance, such as 6.1.7601, or
            // an empty string when there is none; query errors are not caught.
            foreach (ManagementObject wmi in searcher.Get())
            {
                retVal = wmi.Properties["Version"].Value.ToString();
            }
            return retVal;
        }
    }
}
