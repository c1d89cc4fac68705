/* Stand-in for imm32.dll under Mono: a Windows without an input method, where every window has the thread's default
   input context, which stays closed and holds no composition. */
#include "win32stub.h"

/* The thread's default input context; nothing opens it or composes in it. */
static int default_context;

EXPORT HANDLE ImmGetContext(HWND hwnd) { return hwnd ? &default_context : NULL; }
EXPORT BOOL ImmReleaseContext(HWND hwnd, HANDLE himc) { (void)hwnd; return himc != NULL; }
EXPORT BOOL ImmGetOpenStatus(HANDLE himc) { (void)himc; return 0; }
/* 0 bytes: the context holds no composition string. */
EXPORT int ImmGetCompositionStringW(HANDLE himc, DWORD index, void *buf, DWORD len) { (void)himc; (void)index; (void)buf; (void)len; return 0; }
EXPORT int ImmGetCompositionStringA(HANDLE himc, DWORD index, void *buf, DWORD len) { (void)himc; (void)index; (void)buf; (void)len; return 0; }
