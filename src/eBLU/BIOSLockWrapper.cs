/*
 * Exposes board and graphics details from the native ECSBIOSLock.dll as static properties. Each
 * getter calls its native export on every access, with no caching, so a missing DLL first shows up
 * as DllNotFoundException on the first property read. String exports return a pointer to a
 * null-terminated UTF-16 string, which the getters copy into a managed string. Flag exports return
 * booleans directly.
 */
using System;
using System.Runtime.InteropServices; // DllImport

namespace eBLU
{
    // clr wrapper from unmanaged dll
    public class BIOSLockWrapper
    {
        [DllImport("ECSBIOSLock.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr getModelName();
        [DllImport("ECSBIOSLock.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr getPCBVersion();
        [DllImport("ECSBIOSLock.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr getReleaseDate();
        [DllImport("ECSBIOSLock.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr getVGAVID();
        [DllImport("ECSBIOSLock.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr getVGADID();
        /// <summary>
        /// Default marshalling reads each bool return as a 4-byte Win32 BOOL, so any nonzero value
        /// counts as true.
        /// </summary>
        [DllImport("ECSBIOSLock.dll", CharSet = CharSet.Unicode)]
        static extern bool isNVVGA();
        [DllImport("ECSBIOSLock.dll", CharSet = CharSet.Unicode)]
        static extern bool isATIVGA();
        [DllImport("ECSBIOSLock.dll", CharSet = CharSet.Unicode)]
        static extern bool isIntelVGA();
        [DllImport("ECSBIOSLock.dll", CharSet = CharSet.Unicode)]
        static extern bool isSupporteBLU();

        public static bool IsSupporteBLU
        {
            get
            {
                return isSupporteBLU();
            }
        }

        public static String ModelName
        {
            get
            {
                // A null pointer from the native side yields null rather than an empty string; the
                // same holds for every string property below.
                return Marshal.PtrToStringUni(getModelName());
            }
        }

        public static String PCBVersion
        {
            get
            {
                return Marshal.PtrToStringUni(getPCBVersion());
            }
        }

        public static String ReleaseDate
        {
            get
            {
                return Marshal.PtrToStringUni(getReleaseDate());
            }
        }

        public static String VGAVID
        {
            get
            {
                return Marshal.PtrToStringUni(getVGAVID());
            }
        }

        public static String VGADID
        {
            get
            {
                return Marshal.PtrToStringUni(getVGADID());
            }
        }

        public static bool IsNVVGA
        {
            get { return isNVVGA(); }
        }

        public static bool IsATIVGA
        {
            get { return isATIVGA(); }
        }

        public static bool IsIntelVGA
        {
            get { return isIntelVGA(); }
        }
    }
}
