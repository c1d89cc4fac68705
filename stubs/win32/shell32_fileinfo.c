/* Stand-in for shell32.dll under Mono: the shell knows this machine's files and folders by path and gives each a blank icon. */
#include "win32stub.h"
#include <dlfcn.h>
#include <string.h>
#include <sys/stat.h>

#define SHGFI_SMALLICON 0x1
#define SHGFI_ICON 0x100
#define SHGFI_DISPLAYNAME 0x200
#define PixelFormat32bppARGB 0x26200A

/* CharSet.Auto under Mono: both strings are UTF-8 buffers. */
typedef struct {
    HANDLE hIcon;
    int iIcon;
    DWORD dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} SHFILEINFO;

/* Mono's Icon.FromHandle copies a GDI+ bitmap of the running libgdiplus, so the icon handle is one: blank, made once for
   each size and shared, so DestroyIcon has nothing to free. GDI+ is started by then (the callers are controls). */
static HANDLE blank_icon(int small)
{
    static HANDLE icons[2];
    if (icons[small] == NULL) {
        int (*create)(int, int, int, int, void *, HANDLE *) =
            (int (*)(int, int, int, int, void *, HANDLE *))dlsym(dlopen("libgdiplus.so.0", RTLD_LAZY), "GdipCreateBitmapFromScan0");
        if (create != NULL) create(small ? 16 : 32, small ? 16 : 32, 0, PixelFormat32bppARGB, NULL, &icons[small]);
    }
    return icons[small];
}

/* Nonzero for an existing file or folder: its name (the whole path for the root "/") and its icon, as asked; 0 for a path
   that does not exist. */
EXPORT uintptr_t SHGetFileInfo(const char *path, DWORD attributes, SHFILEINFO *info, DWORD size, DWORD flags)
{
    struct stat st;
    (void)attributes; (void)size;
    if (path == NULL || stat(path, &st) != 0) return 0;
    if (flags & SHGFI_DISPLAYNAME) {
        const char *name = strrchr(path, '/');
        name = (name != NULL && name[1] != 0) ? name + 1 : path;
        strncpy(info->szDisplayName, name, sizeof info->szDisplayName - 1);
        info->szDisplayName[sizeof info->szDisplayName - 1] = 0;
    }
    if (flags & SHGFI_ICON) info->hIcon = blank_icon((flags & SHGFI_SMALLICON) != 0);
    return 1;
}
