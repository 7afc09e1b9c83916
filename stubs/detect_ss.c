/* Stand-in for detect_ss.dll, the system configuration detector that SSDetectWrapper calls.
   Each entry answers from the environment variable detect_ss_<entry>: System and Version return
   its ANSI string (NULL when unset), IsIntelCPU is true for "1". */
#include <stdlib.h>
#include <string.h>

const char *System(void)
{
    return getenv("detect_ss_System");
}

const char *Version(void)
{
    return getenv("detect_ss_Version");
}

int IsIntelCPU(void)
{
    const char *value = getenv("detect_ss_IsIntelCPU");
    return value != NULL && strcmp(value, "1") == 0;
}
