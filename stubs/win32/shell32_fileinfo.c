/* Stand-in for shell32.dll under Mono: the shell knows no drive or file, so it gives no display name or icon. */
#include "win32stub.h"

/* 0: the path is no shell item (no Windows drives exist here). */
EXPORT uintptr_t SHGetFileInfo(const char *path, DWORD attributes, void *info, DWORD size, DWORD flags)
{
    (void)path; (void)attributes; (void)info; (void)size; (void)flags;
    return 0;
}
