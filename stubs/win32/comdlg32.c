/* Stand-in for comdlg32.dll under Mono: a Windows without the common Find and Replace dialogs. */
#include "win32stub.h"

#define CDERR_DIALOGFAILURE 0xFFFF

static __thread DWORD extended_error;

/* NULL: the dialog box could not be created. */
EXPORT HWND FindTextW(void *fr) { (void)fr; extended_error = CDERR_DIALOGFAILURE; return NULL; }
EXPORT HWND ReplaceTextW(void *fr) { (void)fr; extended_error = CDERR_DIALOGFAILURE; return NULL; }
EXPORT DWORD CommDlgExtendedError(void) { return extended_error; }
