/*
 * Exposes three functions of the native detect_ss.dll to managed code, turning the ANSI string
 * pointers from System and Version into .NET strings.
 */
using System;
using System.Runtime.InteropServices;

namespace eBLU
{
    public class SSDetectWrapper
    {
        [DllImport("detect_ss.dll", EntryPoint = "System")]
        private static extern IntPtr System();

        [DllImport("detect_ss.dll", EntryPoint = "Version")]
        private static extern IntPtr Version();

        [DllImport("detect_ss.dll", EntryPoint = "IsIntelCPU")]
        private static extern bool IsIntelCPU();

        public static String GetSystemConfiguration()
        {
            // Copies the native ANSI text into a managed string; the pointer itself is not freed
            // here.
            return Marshal.PtrToStringAnsi(System());
        }

        public static String LibraryVersion
        {
            get
            {
                return Marshal.PtrToStringAnsi(Version());
            }
        }

        public static bool IsIntelCpu
        {
            get
            {
                return IsIntelCPU();
            }
        }
    }
}
