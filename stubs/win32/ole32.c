/* Stand-in for ole32.dll under Mono: no COM class is registered, so no ProgID resolves and no object can be created. */
#include "win32stub.h"
#include <string.h>

#define CO_E_CLASSSTRING ((int32_t)0x800401F3)
#define REGDB_E_CLASSNOTREG ((int32_t)0x80040154)

EXPORT int32_t CLSIDFromProgID(const WCHAR *progid, void *clsid)
{
    (void)progid;
    if (clsid) memset(clsid, 0, 16);
    return CO_E_CLASSSTRING;
}

EXPORT int32_t CoCreateInstance(const void *clsid, void *outer, DWORD context, const void *iid, void **result)
{
    (void)clsid; (void)outer; (void)context; (void)iid;
    if (result) *result = NULL;
    return REGDB_E_CLASSNOTREG;
}
