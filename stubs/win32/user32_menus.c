/* Stand-in for user32.dll under Mono: the native windows have no system (window) menu. */
#include "win32stub.h"

/* NULL: the window has no system menu to change. */
EXPORT HANDLE GetSystemMenu(HWND hwnd, BOOL revert) { (void)hwnd; (void)revert; return NULL; }
