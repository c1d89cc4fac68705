/* Stand-in for user32.dll under Mono: the window queries, answered from the X display (DISPLAY) that Mono's X11
   driver draws on, and PostMessage, sent through it. Each control is an X window (its frame, which carries the
   title) with one untitled child, the client window, which is the control's Handle; top-level windows are the root
   window's children. Without a display no window exists. */
#include "win32stub.h"
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/extensions/XRes.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

typedef BOOL (*WNDENUMPROC)(HWND, LPARAM);
#define W(h) ((Window)(uintptr_t)(h))
#define H(w) ((HWND)(uintptr_t)(w))

static Display *dpy;
static pthread_once_t dpy_once = PTHREAD_ONCE_INIT;
static int (*previous_handler)(Display *, XErrorEvent *);

/* A request about a window that is gone fails quietly on this connection; other connections keep their handler
   (Mono sets its own, so ours is put back in front of it on each call). */
static int on_error(Display *d, XErrorEvent *e) { return d == dpy ? 0 : previous_handler ? previous_handler(d, e) : 0; }
static void open_display(void) { dpy = XOpenDisplay(NULL); }
static Display *display(void)
{
    int (*handler)(Display *, XErrorEvent *);
    pthread_once(&dpy_once, open_display);
    if (dpy && (handler = XSetErrorHandler(on_error)) != on_error) previous_handler = handler;
    return dpy;
}

static int exists(Window w, XWindowAttributes *a) { return display() && w && XGetWindowAttributes(dpy, w, a); }

static int has_property(Window w, const char *name)
{
    Atom type = None; int format; unsigned long n, after; unsigned char *data = NULL;
    XGetWindowProperty(dpy, w, XInternAtom(dpy, name, False), 0, 0, False, AnyPropertyType, &type, &format, &n, &after, &data);
    if (data) XFree(data);
    return type != None;
}

/* The handle of the window that X window w is: its client window when it is a frame, else w itself. */
static Window handle_of(Window w)
{
    Window root, parent, *kids = NULL, h = w; unsigned int n = 0;
    if (XQueryTree(dpy, w, &root, &parent, &kids, &n) && n == 1 && !has_property(kids[0], "WM_NAME") && !has_property(kids[0], "_NET_WM_NAME")) h = kids[0];
    if (kids) XFree(kids);
    return h;
}

/* The frame of handle h: its parent when h is that parent's client window, else h itself. */
static Window frame_of(Window h)
{
    Window root, parent = None, *kids = NULL; unsigned int n;
    if (XQueryTree(dpy, h, &root, &parent, &kids, &n) && kids) XFree(kids);
    return parent != None && parent != root && handle_of(parent) == h ? parent : h;
}

/* The top-level X window (a child of the root window) that holds w, or None. */
static Window top_of(Window w)
{
    Window root, parent, *kids;
    unsigned int n;
    while (XQueryTree(dpy, w, &root, &parent, &kids, &n)) {
        if (kids) XFree(kids);
        if (parent == root) return w == root ? None : w;
        w = parent;
    }
    return None;
}

/* The handles of the windows right under w, topmost first (XQueryTree lists them bottom to top). */
static Window *handles_under(Window w, unsigned int *count)
{
    Window root, parent, *kids = NULL, *list;
    *count = 0;
    if (!XQueryTree(dpy, w, &root, &parent, &kids, count)) return NULL;
    list = malloc((*count + 1) * sizeof(Window));
    for (unsigned int i = 0; i < *count; i++) list[i] = handle_of(kids[*count - 1 - i]);
    if (kids) XFree(kids);
    return list;
}

/* The title of handle h in UTF-8, as Mono marshals these strings: _NET_WM_NAME of its frame, else WM_NAME. */
static char *title_of(Window h)
{
    Window f = frame_of(h);
    Atom type = None; int format; unsigned long n, after; unsigned char *data = NULL;
    XTextProperty text; char **list, *s = NULL; int count;
    XGetWindowProperty(dpy, f, XInternAtom(dpy, "_NET_WM_NAME", False), 0, 65536, False, XInternAtom(dpy, "UTF8_STRING", False), &type, &format, &n, &after, &data);
    if (data && type != None) s = strdup((char *)data);
    else if (XGetWMName(dpy, f, &text)) {
        if (Xutf8TextPropertyToTextList(dpy, &text, &list, &count) >= Success && count > 0) { s = strdup(list[0]); XFreeStringList(list); }
        XFree(text.value);
    }
    if (data) XFree(data);
    return s;
}

/* Copies s (freed here) into buf of max bytes, cut at a whole character; the number of bytes copied. */
static int copy_out(char *s, void *buf, int max)
{
    int n = s ? (int)strlen(s) : 0;
    if (!buf || max <= 0) n = 0;
    else {
        if (n > max - 1) { n = max - 1; while (n > 0 && (s[n] & 0xC0) == 0x80) n--; }
        if (n) memcpy(buf, s, n);
        ((char *)buf)[n] = 0;
    }
    free(s);
    return n;
}

/* The class: the res_class of the frame's WM_CLASS, else the X window class (Mono's windows set no WM_CLASS). */
static char *class_of(Window h, XWindowAttributes *a)
{
    XClassHint hint = { NULL, NULL };
    char *s;
    if (XGetClassHint(dpy, frame_of(h), &hint) && hint.res_class) s = strdup(hint.res_class);
    else s = strdup(a->class == InputOnly ? "InputOnly" : "InputOutput");
    if (hint.res_name) XFree(hint.res_name);
    if (hint.res_class) XFree(hint.res_class);
    return s;
}

static int owned_by_this_process(Window w)
{
    XResClientIdSpec spec = { w, XRES_CLIENT_ID_PID_MASK };
    XResClientIdValue *ids; long count; int mine = 0;
    if (XResQueryClientIds(dpy, 1, &spec, &count, &ids) != Success) return 0;
    for (long i = 0; i < count; i++) if (XResGetClientPid(&ids[i]) == getpid()) mine = 1;
    XResClientIdsDestroy(count, ids);
    return mine;
}

EXPORT BOOL IsWindow(HWND hwnd) { XWindowAttributes a; return exists(W(hwnd), &a); }
EXPORT BOOL IsWindowVisible(HWND hwnd) { XWindowAttributes a; return exists(W(hwnd), &a) && a.map_state == IsViewable; }

/* GWL_STYLE holds WS_VISIBLE while the window and its frame are mapped; other values read as 0. */
EXPORT intptr_t GetWindowLongPtr(HWND hwnd, int index)
{
    XWindowAttributes a, f;
    if (index != -16 || !exists(W(hwnd), &a) || !XGetWindowAttributes(dpy, frame_of(W(hwnd)), &f)) return 0;
    return a.map_state != IsUnmapped && f.map_state != IsUnmapped ? 0x10000000 : 0;
}

EXPORT int GetWindowTextLength(HWND hwnd) { XWindowAttributes a; char *s = exists(W(hwnd), &a) ? title_of(W(hwnd)) : NULL; int n = s ? (int)strlen(s) : 0; free(s); return n; }
EXPORT int GetWindowText(HWND hwnd, void *buf, int max) { XWindowAttributes a; return copy_out(exists(W(hwnd), &a) ? title_of(W(hwnd)) : NULL, buf, max); }
EXPORT int GetClassName(HWND hwnd, void *buf, int max) { XWindowAttributes a; return copy_out(exists(W(hwnd), &a) ? class_of(W(hwnd), &a) : NULL, buf, max); }

/* Minimized: the window manager set the frame's WM_STATE to IconicState. */
EXPORT BOOL IsIconic(HWND hwnd)
{
    XWindowAttributes a; Atom type = None, state; int format; unsigned long n = 0, after; unsigned char *data = NULL; BOOL iconic;
    if (!exists(W(hwnd), &a)) return 0;
    state = XInternAtom(dpy, "WM_STATE", False);
    XGetWindowProperty(dpy, frame_of(W(hwnd)), state, 0, 1, False, state, &type, &format, &n, &after, &data);
    iconic = data && n == 1 && *(long *)data == IconicState;
    if (data) XFree(data);
    return iconic;
}

/* The top-level window that holds the keyboard focus. */
EXPORT HWND GetForegroundWindow(void)
{
    Window focus, top; int revert;
    if (!display()) return NULL;
    XGetInputFocus(dpy, &focus, &revert);
    top = focus == None || focus == PointerRoot ? None : top_of(focus);
    return top ? H(handle_of(top)) : NULL;
}

EXPORT BOOL BringWindowToTop(HWND hwnd)
{
    XWindowAttributes a;
    if (!exists(W(hwnd), &a)) return 0;
    XRaiseWindow(dpy, frame_of(W(hwnd)));
    XSync(dpy, False);
    return 1;
}

/* Raises the window's top-level window and gives it the keyboard focus; TRUE if it then has it. */
EXPORT BOOL SetForegroundWindow(HWND hwnd)
{
    XWindowAttributes a; Window top;
    if (!exists(W(hwnd), &a) || !(top = top_of(W(hwnd)))) return 0;
    XRaiseWindow(dpy, top);
    XSetInputFocus(dpy, top, RevertToParent, CurrentTime);
    XSync(dpy, False);
    return GetForegroundWindow() == H(handle_of(top));
}

EXPORT BOOL EnumWindows(WNDENUMPROC fn, LPARAM lparam)
{
    unsigned int n, i = 0;
    Window *list;
    if (!display()) return 1;
    list = handles_under(DefaultRootWindow(dpy), &n);
    while (i < n && fn(H(list[i]), lparam)) i++;
    free(list);
    return i == n;
}

/* Every window under the parent, each followed by its own children, as Windows does. */
static int enum_children(Window parent, WNDENUMPROC fn, LPARAM lparam)
{
    unsigned int n, i = 0;
    Window *list = handles_under(parent, &n);
    while (i < n && fn(H(list[i]), lparam) && enum_children(list[i], fn, lparam)) i++;
    free(list);
    return i == n;
}

EXPORT BOOL EnumChildWindows(HWND parent, WNDENUMPROC fn, LPARAM lparam)
{
    if (!parent) return EnumWindows(fn, lparam);
    return display() ? enum_children(W(parent), fn, lparam) : 1;
}

/* GA_PARENT (1): the handle whose window holds hwnd's frame, the root window (the desktop) for a top-level one;
   NULL for other flags or when there is no such window. */
EXPORT HWND GetAncestor(HWND hwnd, DWORD flags)
{
    XWindowAttributes a; Window root, parent = None, *kids = NULL; unsigned int n;
    if (flags != 1 || !exists(W(hwnd), &a)) return NULL;
    if (XQueryTree(dpy, frame_of(W(hwnd)), &root, &parent, &kids, &n) && kids) XFree(kids);
    return H(parent);
}

/* The top-level windows of this process (X cannot tell its threads apart), when the thread is one of its own;
   FALSE when there are none or the callback stops. */
EXPORT BOOL EnumThreadWindows(DWORD thread_id, WNDENUMPROC fn, LPARAM lparam)
{
    char task[64];
    unsigned int n, i;
    Window *list;
    int found = 0, go_on = 1;
    snprintf(task, sizeof task, "/proc/self/task/%u", thread_id);
    if (!display() || access(task, F_OK) != 0) return 0;
    list = handles_under(DefaultRootWindow(dpy), &n);
    for (i = 0; i < n && go_on; i++)
        if (owned_by_this_process(list[i])) { found = 1; go_on = fn(H(list[i]), lparam); }
    free(list);
    return found && go_on;
}

/* The next window right under the parent (the top level when it is NULL) after the given one, whose class
   and title match (either NULL matches all; case is ignored). */
EXPORT HWND FindWindowEx(HWND parent, HWND after, const char *cls, const char *title)
{
    unsigned int n, i = 0;
    Window *list, found = None;
    XWindowAttributes a;
    if (!display()) return NULL;
    list = handles_under(parent ? W(parent) : DefaultRootWindow(dpy), &n);
    if (after) { while (i < n && list[i] != W(after)) i++; i++; }
    for (; i < n && !found; i++) {
        char *c = exists(list[i], &a) ? class_of(list[i], &a) : NULL, *t = title_of(list[i]);
        if ((!cls || (c && strcasecmp(c, cls) == 0)) && (!title || strcasecmp(t ? t : "", title) == 0)) found = list[i];
        free(c); free(t);
    }
    free(list);
    return H(found);
}

/* Posts the message to Mono's queue: Mono's X11 driver takes a ClientMessage of type _SWF_PostMessageAtom sent to a
   control's window as the posted message hwnd, msg, wParam, lParam of its first four data items. FALSE when the
   window does not exist (or there is no display). */
EXPORT BOOL PostMessage(HWND hwnd, DWORD msg, WPARAM wparam, LPARAM lparam)
{
    XWindowAttributes a;
    XEvent e = { 0 };
    if (!exists(W(hwnd), &a)) return 0;
    e.xclient.type = ClientMessage;
    e.xclient.window = W(hwnd);
    e.xclient.message_type = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
    e.xclient.format = 32;
    e.xclient.data.l[0] = (long)(uintptr_t)hwnd;
    e.xclient.data.l[1] = (long)msg;
    e.xclient.data.l[2] = (long)wparam;
    e.xclient.data.l[3] = (long)lparam;
    XSendEvent(dpy, W(hwnd), False, NoEventMask, &e);
    XFlush(dpy);
    return 1;
}
