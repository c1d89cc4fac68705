/* Stand-in for shell32.dll under Mono: special folders; this machine has none of the Windows special folders asked for. */
#include "win32stub.h"

#define E_FAIL ((int32_t)0x80004005)

/* CharSet.Auto under Mono: pszPath is a UTF-8 buffer of MAX_PATH characters. */
EXPORT int32_t SHGetFolderPath(HWND owner, int folder, HANDLE token, DWORD flags, char *path)
{
    (void)owner; (void)folder; (void)token; (void)flags;
    if (path != NULL) path[0] = 0;
    return E_FAIL;
}
