/* Stand-in for imm32.dll under Mono: a Windows without an input method, so no window has an input context. */
#include "win32stub.h"

EXPORT HANDLE ImmGetContext(HWND hwnd) { (void)hwnd; return NULL; }
EXPORT BOOL ImmReleaseContext(HWND hwnd, HANDLE himc) { (void)hwnd; (void)himc; return 0; }
EXPORT BOOL ImmGetOpenStatus(HANDLE himc) { (void)himc; return 0; }
/* 0 bytes: without an input context there is no composition string (as IMM32 answers for a NULL context). */
EXPORT int ImmGetCompositionStringW(HANDLE himc, DWORD index, void *buf, DWORD len) { (void)himc; (void)index; (void)buf; (void)len; return 0; }
EXPORT int ImmGetCompositionStringA(HANDLE himc, DWORD index, void *buf, DWORD len) { (void)himc; (void)index; (void)buf; (void)len; return 0; }
