/* Stand-in for shell32.dll under Mono: a shell open hands the file to this machine's opener (xdg-open). */
#include "win32stub.h"
#include <spawn.h>
#include <stdlib.h>
#include <string.h>

#define SE_ERR_NOASSOC 31

extern char **environ;

/* UTF-16 to UTF-8 (BMP only, enough for paths). */
static char *utf16_to_utf8(const WCHAR *s)
{
    size_t n = 0, i = 0, o = 0;
    if (s == NULL) return NULL;
    while (s[n]) n++;
    char *r = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        WCHAR c = s[i];
        if (c < 0x80) r[o++] = (char)c;
        else if (c < 0x800) { r[o++] = 0xC0 | (c >> 6); r[o++] = 0x80 | (c & 0x3F); }
        else { r[o++] = 0xE0 | (c >> 12); r[o++] = 0x80 | ((c >> 6) & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
    }
    r[o] = 0;
    return r;
}

/* Opens the file with the program associated with it; above 32 on success as on Windows. */
EXPORT HANDLE ShellExecuteW(HWND hwnd, const WCHAR *operation, const WCHAR *file, const WCHAR *parameters,
                            const WCHAR *directory, int show)
{
    (void)hwnd; (void)operation; (void)parameters; (void)directory; (void)show;
    char *path = utf16_to_utf8(file);
    char *argv[] = { "xdg-open", path, NULL };
    pid_t pid;
    int rc = path == NULL ? -1 : posix_spawnp(&pid, "xdg-open", NULL, NULL, argv, environ);
    free(path);
    return (HANDLE)(intptr_t)(rc == 0 ? 42 : SE_ERR_NOASSOC);
}
