/* Stand-in for gdi32.dll under Mono: no GDI objects are created, so no region ever needs testing or freeing. */
#include "win32stub.h"

EXPORT HANDLE CreateRectRgn(int left, int top, int right, int bottom) { (void)left; (void)top; (void)right; (void)bottom; return NULL; }
EXPORT BOOL DeleteObject(HANDLE obj) { (void)obj; return 0; }
EXPORT BOOL RectInRegion(HANDLE rgn, const void *rect) { (void)rgn; (void)rect; return 0; }
/* A 96 DPI display. */
EXPORT int GetDeviceCaps(HANDLE dc, int index) { (void)dc; return (index == 88 || index == 90) ? 96 : 0; }
