/* Stand-in for user32.dll under Mono: messages, carets, painting and screen metrics. Mono's windows take their
   messages from Mono's own managed queue, which a native library cannot reach; the window queries are in
   user32_windows.c. */
#include "win32stub.h"

/* Messages sent to a handle that is not a native window are not delivered: 0. */
EXPORT LRESULT SendMessage(HWND hwnd, DWORD msg, WPARAM wparam, LPARAM lparam) { (void)hwnd; (void)msg; (void)wparam; (void)lparam; return 0; }
EXPORT BOOL IsWindowUnicode(HWND hwnd) { (void)hwnd; return 0; }
EXPORT BOOL CreateCaret(HWND hwnd, HANDLE bitmap, int width, int height) { (void)hwnd; (void)bitmap; (void)width; (void)height; return 0; }
EXPORT BOOL ShowCaret(HWND hwnd) { (void)hwnd; return 0; }
/* No update region and nothing to validate or scroll on a non-native window (ERROR = 0). */
EXPORT int GetUpdateRgn(HWND hwnd, HANDLE rgn, BOOL erase) { (void)hwnd; (void)rgn; (void)erase; return 0; }
EXPORT BOOL ValidateRect(HWND hwnd, const void *rect) { (void)hwnd; (void)rect; return 0; }
EXPORT int ScrollWindowEx(HWND hwnd, int dx, int dy, const void *scroll, const void *clip, HANDLE rgn, void *update, DWORD flags)
{ (void)hwnd; (void)dx; (void)dy; (void)scroll; (void)clip; (void)rgn; (void)update; (void)flags; return 0; }
/* The thread's native message queue is empty. */
EXPORT BOOL PeekMessage(void *msg, HWND hwnd, DWORD min, DWORD max, DWORD remove) { (void)msg; (void)hwnd; (void)min; (void)max; (void)remove; return 0; }
/* The owning thread, input attachment and restoring a minimized window are not answered here. */
EXPORT DWORD GetWindowThreadProcessId(HWND hwnd, DWORD *pid) { (void)hwnd; if (pid) *pid = 0; return 0; }
EXPORT BOOL AttachThreadInput(DWORD a, DWORD b, BOOL attach) { (void)a; (void)b; (void)attach; return 0; }
EXPORT BOOL OpenIcon(HWND hwnd) { (void)hwnd; return 0; }
/* The foreground lock timeout reads as 0 and cannot be changed. */
EXPORT BOOL SystemParametersInfo(DWORD action, DWORD param, void *pv, DWORD ini)
{
    (void)param; (void)ini;
    if (action == 0x2000 && pv) { *(DWORD *)pv = 0; return 1; } /* SPI_GETFOREGROUNDLOCKTIMEOUT */
    return 0;
}
/* A 96 DPI screen of 1024 x 768 with Windows' usual frame and bar sizes. */
EXPORT int GetSystemMetrics(int index)
{
    switch (index) {
    case 0: return 1024;  /* SM_CXSCREEN */
    case 1: return 768;   /* SM_CYSCREEN */
    case 2: case 3: return 17; /* SM_CXVSCROLL, SM_CYHSCROLL */
    case 4: return 23;    /* SM_CYCAPTION */
    case 5: case 6: return 1; /* SM_CXBORDER, SM_CYBORDER */
    case 11: case 12: return 32; /* SM_CXICON, SM_CYICON */
    case 15: return 20;   /* SM_CYMENU */
    case 45: case 46: return 2; /* SM_CXEDGE, SM_CYEDGE */
    case 49: case 50: return 16; /* SM_CXSMICON, SM_CYSMICON */
    default: return 0;
    }
}
/* No screen device context is handed out; callers keep their default of 96 DPI. */
EXPORT HANDLE GetDC(HWND hwnd) { (void)hwnd; return NULL; }
EXPORT int ReleaseDC(HWND hwnd, HANDLE dc) { (void)hwnd; (void)dc; return 0; }
EXPORT BOOL DestroyIcon(HANDLE icon) { (void)icon; return 0; }
