/* Stand-in for kernel32.dll's GetNativeSystemInfo, which SystemInfo calls, and for the Windows
   version that Environment.OSVersion reports; it is loaded with LD_PRELOAD. Only
   wProcessorArchitecture, the first field, is filled, from the environment variable
   kernel32_wProcessorArchitecture (0xffff, unknown, when unset). Mono reads Environment.OSVersion
   from uname's release, which kernel32_OSVersion replaces when it is set. */
#define _GNU_SOURCE
#include <stdlib.h>
#include <string.h>
#include <sys/syscall.h>
#include <sys/utsname.h>
#include <unistd.h>

void GetNativeSystemInfo(unsigned short *lpSystemInfo)
{
    const char *value = getenv("kernel32_wProcessorArchitecture");
    lpSystemInfo[0] = value != NULL ? (unsigned short)atoi(value) : 0xffff;
}

int uname(struct utsname *name)
{
    const char *value = getenv("kernel32_OSVersion");
    int result = syscall(SYS_uname, name);
    if (result == 0 && value != NULL)
        strncpy(name->release, value, sizeof name->release - 1);
    return result;
}
