/* Stand-in for user32.dll under Mono: registered window messages. */
#include "win32stub.h"
#include <pthread.h>
#include <stdlib.h>

#define MAX_REGISTERED 256

static WCHAR *registered[MAX_REGISTERED];
static int registered_count;
static pthread_mutex_t registered_lock = PTHREAD_MUTEX_INITIALIZER;

static WCHAR fold(WCHAR c) { return (c >= 'a' && c <= 'z') ? (WCHAR)(c - 'a' + 'A') : c; }

static int same_name(const WCHAR *a, const WCHAR *b)
{
    while (*a && fold(*a) == fold(*b)) { a++; b++; }
    return fold(*a) == fold(*b);
}

/* Each distinct name (case-insensitive) gets its own message number from 0xC000 up, as on Windows. */
EXPORT DWORD RegisterWindowMessageW(const WCHAR *name)
{
    DWORD result = 0;
    if (name == NULL || name[0] == 0) return 0;
    pthread_mutex_lock(&registered_lock);
    for (int i = 0; i < registered_count; i++) {
        if (same_name(registered[i], name)) { result = 0xC000 + i; break; }
    }
    if (result == 0 && registered_count < MAX_REGISTERED) {
        size_t n = 0;
        while (name[n]) n++;
        WCHAR *copy = malloc((n + 1) * sizeof(WCHAR));
        for (size_t i = 0; i <= n; i++) copy[i] = name[i];
        registered[registered_count] = copy;
        result = 0xC000 + registered_count++;
    }
    pthread_mutex_unlock(&registered_lock);
    return result;
}
