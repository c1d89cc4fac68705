/* Stand-in for kernel32.dll under Mono: a Windows without the asked-for DLL, file or feature. */
#include "win32stub.h"
#include <sys/syscall.h>
#include <unistd.h>

/* No Windows DLL is present, so every LoadLibrary fails. */
EXPORT HANDLE LoadLibrary(const void *name) { (void)name; return NULL; }
EXPORT BOOL FreeLibrary(HANDLE module) { (void)module; return 1; }
EXPORT void *GetProcAddress(HANDLE module, const char *name) { (void)module; (void)name; return NULL; }

EXPORT DWORD GetCurrentThreadId(void) { return (DWORD)syscall(SYS_gettid); }
EXPORT int MulDiv(int number, int numerator, int denominator)
{
    if (denominator == 0) return -1;
    long long v = (long long)number * numerator;
    long long half = (denominator < 0 ? -denominator : denominator) / 2;
    v = (v >= 0) == (denominator > 0) ? v + half : v - half;
    return (int)(v / denominator);
}
