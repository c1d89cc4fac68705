/* Stand-in for advapi32.dll under Mono: a Windows whose registry holds none of the keys asked for. */
#include "win32stub.h"

/* The key is not there, so no handle is opened. */
EXPORT int32_t RegOpenKeyEx(HANDLE key, const char *subkey, DWORD options, DWORD desired, HANDLE *result)
{
    (void)key; (void)subkey; (void)options; (void)desired;
    if (result != NULL) *result = NULL;
    return ERROR_FILE_NOT_FOUND;
}
