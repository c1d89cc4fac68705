/* Stand-in for the Windows API under Mono: shared types of the stub functions. */
#ifndef WIN32STUB_H
#define WIN32STUB_H
#include <stdint.h>
#include <stddef.h>

typedef int32_t BOOL;
typedef uint32_t DWORD;
typedef void *HANDLE;
typedef void *HWND;
typedef intptr_t LPARAM;
typedef uintptr_t WPARAM;
typedef intptr_t LRESULT;
typedef uint16_t WCHAR;

#define EXPORT __attribute__((visibility("default")))
#define ERROR_FILE_NOT_FOUND 2

#endif
