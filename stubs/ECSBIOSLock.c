/* Stand-in for ECSBIOSLock.dll, the board firmware access library that BIOSLockWrapper calls.
   Each entry answers from the environment variable ECSBIOSLock_<entry>: a string entry returns
   the value widened byte by byte to UTF-16 (NULL when unset), a boolean entry is true for "1". */
#include <stdlib.h>
#include <string.h>

static const unsigned short *utf16(const char *value, unsigned short *buffer, size_t size)
{
    size_t i;
    if (value == NULL)
        return NULL;
    for (i = 0; value[i] != '\0' && i + 1 < size; i++)
        buffer[i] = (unsigned char)value[i];
    buffer[i] = 0;
    return buffer;
}

#define STRING_ENTRY(entry) const unsigned short *entry(void) \
    { static unsigned short buffer[256]; return utf16(getenv("ECSBIOSLock_" #entry), buffer, 256); }
#define BOOL_ENTRY(entry) int entry(void) \
    { const char *value = getenv("ECSBIOSLock_" #entry); return value != NULL && strcmp(value, "1") == 0; }

STRING_ENTRY(getModelName)
STRING_ENTRY(getPCBVersion)
STRING_ENTRY(getReleaseDate)
STRING_ENTRY(getVGAVID)
STRING_ENTRY(getVGADID)
BOOL_ENTRY(isNVVGA)
BOOL_ENTRY(isATIVGA)
BOOL_ENTRY(isIntelVGA)
BOOL_ENTRY(isSupporteBLU)
