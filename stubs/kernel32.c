/* Stand-in for kernel32.dll's GetNativeSystemInfo, which SystemInfo calls; it is loaded with
   LD_PRELOAD. Only wProcessorArchitecture, the first field, is filled, from the environment
   variable kernel32_wProcessorArchitecture (0xffff, unknown, when unset). */
#include <stdlib.h>

void GetNativeSystemInfo(unsigned short *lpSystemInfo)
{
    const char *value = getenv("kernel32_wProcessorArchitecture");
    lpSystemInfo[0] = value != NULL ? (unsigned short)atoi(value) : 0xffff;
}
