/* Stand-in for user32.dll under Mono: a Windows session in which the calling thread owns no native windows. */
#include "win32stub.h"

typedef BOOL (*WNDENUMPROC)(HWND, LPARAM);

/* No native window belongs to the thread: the callback is never called, and FALSE tells "none found". */
EXPORT BOOL EnumThreadWindows(DWORD thread_id, WNDENUMPROC fn, LPARAM lparam)
{
    (void)thread_id; (void)fn; (void)lparam;
    return 0;
}

/* A handle that is not a native window is not visible. */
EXPORT BOOL IsWindowVisible(HWND hwnd) { (void)hwnd; return 0; }
