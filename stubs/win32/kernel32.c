/* Stand-in for kernel32.dll under Mono: a Windows without the asked-for DLL, file or feature. */
#include "win32stub.h"
#include <pthread.h>
#include <sys/syscall.h>
#include <unistd.h>

static __thread DWORD last_error;

void stub_set_last_error(DWORD code) { last_error = code; }

EXPORT DWORD GetLastError(void) { return last_error; }

/* No Windows DLL is present, so every LoadLibrary fails. */
EXPORT HANDLE LoadLibrary(const void *name) { (void)name; last_error = ERROR_MOD_NOT_FOUND; return NULL; }
EXPORT HANDLE LoadLibraryA(const char *name) { return LoadLibrary(name); }
EXPORT HANDLE LoadLibraryW(const WCHAR *name) { return LoadLibrary(name); }
EXPORT HANDLE LoadLibraryEx(const void *name, HANDLE file, DWORD flags) { (void)file; (void)flags; return LoadLibrary(name); }
EXPORT HANDLE LoadLibraryExW(const WCHAR *name, HANDLE file, DWORD flags) { return LoadLibraryEx(name, file, flags); }
EXPORT BOOL FreeLibrary(HANDLE module) { (void)module; return 1; }
EXPORT void *GetProcAddress(HANDLE module, const char *name) { (void)module; (void)name; last_error = ERROR_PROC_NOT_FOUND; return NULL; }

EXPORT DWORD GetCurrentThreadId(void) { return (DWORD)syscall(SYS_gettid); }
EXPORT int MulDiv(int number, int numerator, int denominator)
{
    if (denominator == 0) return -1;
    long long v = (long long)number * numerator;
    long long half = (denominator < 0 ? -denominator : denominator) / 2;
    v = (v >= 0) == (denominator > 0) ? v + half : v - half;
    return (int)(v / denominator);
}
