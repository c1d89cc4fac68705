/* Stand-in for shell32.dll under Mono: no file type has a Windows program associated with it, and no file holds Windows icons. */
#include "win32stub.h"

#define SE_ERR_NOASSOC 31

/* SE_ERR_NOASSOC (32 or below means failure): no program is associated with the file's type. */
EXPORT intptr_t FindExecutableW(const WCHAR *file, const WCHAR *directory, WCHAR *result)
{
    (void)file; (void)directory;
    if (result) result[0] = 0;
    return SE_ERR_NOASSOC;
}

/* 0 icons extracted: the file has no Windows icon resources. */
EXPORT DWORD ExtractIconExW(const WCHAR *file, int index, HANDLE *large, HANDLE *small, DWORD count)
{
    (void)file; (void)index; (void)count;
    if (large) *large = NULL;
    if (small) *small = NULL;
    return 0;
}
