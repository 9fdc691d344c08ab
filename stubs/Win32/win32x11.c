/*
 * Stands in for the Windows user32.dll and imm32.dll entry points that InventList calls (Mono maps user32.dll to
 * its libMonoSupportW, where SendMessage is a no-op and the others are missing; imm32.dll does not exist).
 * Mapped for the program only, by the dllmap in InventList.dll.config / InventList.exe.config (dllmap.config).
 *
 * A HWND is an X11 window id. Under Mono a WinForms Handle is the client window of a form, the only child
 * of the form's top-level ("whole") window; the calls below that take a window act on the top-level window
 * that holds it, and GetForegroundWindow gives this process's forms back as their Handle, as Windows does.
 * What X11 has, is done for real: the active window (_NET_ACTIVE_WINDOW of an EWMH window manager, else the
 * input focus), the process of a window (_NET_WM_PID, else the X server's X-Resource client pid), bounds,
 * the iconic state (ICCCM WM_STATE), raising and focusing, repainting, and a borderless window's move or
 * resize after the mouse. What has no counterpart answers as Windows does when there is nothing to report:
 * no clipboard viewer chain, no scroll bar, no message queue to post to, no IME context and no composition.
 */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <X11/extensions/XRes.h>
#include <pthread.h>
#include <stdint.h>
#include <unistd.h>

typedef struct { int32_t left, top, right, bottom; } RECT;

static Display *dpy;
static Window root;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int (*previous_handler)(Display *, XErrorEvent *);

/* A window may go away between two requests: such errors are ignored, not fatal. */
static int ignore_error(Display *d, XErrorEvent *e) { (void)d; (void)e; return 0; }

static int begin(void)
{
    pthread_mutex_lock(&lock);
    if (!dpy) {
        XInitThreads();
        dpy = XOpenDisplay(NULL);
        if (dpy) root = DefaultRootWindow(dpy);
    }
    if (!dpy) { pthread_mutex_unlock(&lock); return 0; }
    previous_handler = XSetErrorHandler(ignore_error);
    return 1;
}

static intptr_t end(intptr_t result)
{
    XSync(dpy, False);
    XSetErrorHandler(previous_handler);
    pthread_mutex_unlock(&lock);
    return result;
}

/* The first 32-bit item of a window's property, or 0 when it has none. */
static int get_long(Window w, const char *name, long *value)
{
    Atom type; int format; unsigned long count, after; unsigned char *data = NULL;
    int found = XGetWindowProperty(dpy, w, XInternAtom(dpy, name, False), 0, 1, False, AnyPropertyType,
                                   &type, &format, &count, &after, &data) == Success && data && format == 32 && count;
    if (found) *value = *(long *)data;
    if (data) XFree(data);
    return found;
}

static Window parent_of(Window w, Window *only_child)
{
    Window r, p = 0, *children = NULL; unsigned int n = 0;
    if (!XQueryTree(dpy, w, &r, &p, &children, &n)) return 0;
    if (only_child) *only_child = n == 1 ? children[0] : 0;
    if (children) XFree(children);
    return p;
}

/* The top-level window holding w: the client window a window manager manages (it has WM_STATE),
   or, with no window manager, the child of the root. */
static Window top_level(Window w)
{
    long state;
    while (w && w != root) {
        Window p;
        if (get_long(w, "WM_STATE", &state)) return w;
        p = parent_of(w, NULL);
        if (p == root) return w;
        w = p;
    }
    return 0;
}

/* The child of the root holding w: a window manager's frame, or the top-level window itself. */
static Window frame_of(Window w)
{
    Window p;
    while (w && (p = parent_of(w, NULL)) && p != root) w = p;
    return p == root ? w : 0;
}

static unsigned long window_pid(Window w)
{
    long pid = 0; long n = 0; XResClientIdValue *ids = NULL;
    XResClientIdSpec spec = { w, XRES_CLIENT_ID_PID_MASK };
    if (!w) return 0;
    if (get_long(top_level(w), "_NET_WM_PID", &pid) && pid > 0) return pid;
    if (XResQueryClientIds(dpy, 1, &spec, &n, &ids) == Success) {
        for (long i = 0; i < n; i++) if (XResGetClientPid(&ids[i]) > 0) pid = XResGetClientPid(&ids[i]);
        XResClientIdsDestroy(n, ids);
    }
    return pid > 0 ? pid : 0;
}

static int viewable(Window w)
{
    XWindowAttributes a;
    return XGetWindowAttributes(dpy, w, &a) && a.map_state == IsViewable;
}

/* ICCCM: a window in IconicState is not viewable. */
static int iconic(Window t)
{
    long state;
    return get_long(t, "WM_STATE", &state) && state == IconicState && !viewable(t);
}

static int wm_supports(const char *name)
{
    Atom type, wanted = XInternAtom(dpy, name, False); int format, found = 0;
    unsigned long count, after; unsigned char *data = NULL;
    if (XGetWindowProperty(dpy, root, XInternAtom(dpy, "_NET_SUPPORTED", False), 0, 4096, False, XA_ATOM,
                           &type, &format, &count, &after, &data) == Success && data)
        for (unsigned long i = 0; i < count; i++) found |= ((Atom *)data)[i] == wanted;
    if (data) XFree(data);
    return found;
}

static void send_to_root(Window w, const char *message, long l0, long l1, long l2, long l3, long l4)
{
    XEvent e = { 0 };
    e.xclient.type = ClientMessage;
    e.xclient.window = w;
    e.xclient.message_type = XInternAtom(dpy, message, False);
    e.xclient.format = 32;
    e.xclient.data.l[0] = l0; e.xclient.data.l[1] = l1; e.xclient.data.l[2] = l2;
    e.xclient.data.l[3] = l3; e.xclient.data.l[4] = l4;
    XSendEvent(dpy, root, False, SubstructureRedirectMask | SubstructureNotifyMask, &e);
}

/* ---- user32 ---- */

void *GetForegroundWindow(void)
{
    Window w = 0, child; long active; int revert;
    if (!begin()) return 0;
    if (get_long(root, "_NET_ACTIVE_WINDOW", &active)) w = active;   /* an EWMH window manager runs */
    else XGetInputFocus(dpy, &w, &revert);                           /* none runs: the input focus */
    if (w == PointerRoot) w = 0;
    w = top_level(w);
    if (w && window_pid(w) == (unsigned long)getpid() && parent_of(w, &child) && child) w = child;
    return (void *)end(w);
}

uint32_t GetWindowThreadProcessId(void *hwnd, uint32_t *process_id)
{
    unsigned long pid;
    if (!begin()) return 0;
    pid = window_pid((Window)hwnd);
    if (process_id) *process_id = pid;
    return end(pid);   /* the main thread's id is the process id */
}

int IsIconic(void *hwnd)
{
    if (!begin()) return 0;
    return end(iconic(top_level((Window)hwnd)));
}

/* The bounds of the window on the screen, with its frame and border. */
int GetWindowRect(void *hwnd, RECT *rect)
{
    Window f; XWindowAttributes a; int ok;
    if (!begin()) return 0;
    f = frame_of(top_level((Window)hwnd));
    ok = f && XGetWindowAttributes(dpy, f, &a);
    if (ok) {
        rect->left = a.x; rect->top = a.y;
        rect->right = a.x + a.width + 2 * a.border_width; rect->bottom = a.y + a.height + 2 * a.border_width;
    }
    return end(ok);
}

int SetForegroundWindow(void *hwnd)
{
    Window t;
    if (!begin()) return 0;
    t = top_level((Window)hwnd);
    if (t && wm_supports("_NET_ACTIVE_WINDOW")) {
        send_to_root(t, "_NET_ACTIVE_WINDOW", 2, CurrentTime, 0, 0, 0);
    } else if (t) {                       /* no window manager: restore an iconic window, raise and focus it */
        if (iconic(t)) XMapWindow(dpy, t);
        XRaiseWindow(dpy, t);
        XSetInputFocus(dpy, t, RevertToPointerRoot, CurrentTime);
    }
    return end(t != 0);
}

/* Asks for a repaint: the window gets Expose events for the area (all of it when rect is NULL). */
int InvalidateRect(void *hwnd, const RECT *rect, int erase)
{
    (void)erase;
    if (!begin()) return 0;
    if (rect) XClearArea(dpy, (Window)hwnd, rect->left, rect->top, rect->right - rect->left, rect->bottom - rect->top, True);
    else XClearArea(dpy, (Window)hwnd, 0, 0, 0, 0, True);
    return end(hwnd != 0);
}

/* The pointer grab a Mono program holds belongs to Mono's own X connection, out of reach here; the move and
   size loop below needs no grab released (it follows the pointer whoever holds the grab). */
int ReleaseCapture(void) { return 1; }

/* WM_NCLBUTTONDOWN with a hit-test code (HTCAPTION 2, HTLEFT..HTBOTTOMRIGHT 10..17): as on Windows, a modal loop
   moves or sizes the window after the pointer until the left button is up, then returns. (A window manager's
   _NET_WM_MOVERESIZE cannot take the pointer while Mono's connection holds it, and none runs under Xvfb.)
   Every other message: 0, as Mono's own SendMessage answers. */
intptr_t SendMessage(void *hwnd, intptr_t msg, intptr_t wparam, intptr_t lparam)
{
    int code = (int)wparam, x0, y0, x, y, wx, wy;
    int left = code == 10 || code == 13 || code == 16, right = code == 11 || code == 14 || code == 17;
    int top = code == 12 || code == 13 || code == 14, bottom = code == 15 || code == 16 || code == 17;
    Window t, f, r, c; XWindowAttributes fa, ta; unsigned int mask;
    (void)lparam;
    if ((int)msg != 0xA1 || !(code == 2 || left || right || top || bottom) || !begin()) return 0;
    t = top_level((Window)hwnd);
    f = frame_of(t);
    if (f && XGetWindowAttributes(dpy, f, &fa) && XGetWindowAttributes(dpy, t, &ta)
        && XQueryPointer(dpy, root, &r, &c, &x0, &y0, &wx, &wy, &mask)) {
        while ((mask & Button1Mask) && XQueryPointer(dpy, root, &r, &c, &x, &y, &wx, &wy, &mask)) {
            int dx = x - x0, dy = y - y0, w = ta.width, h = ta.height;
            if (code == 2 || left) fa.x += code == 2 || w - dx > 0 ? dx : w - 1;
            if (code == 2 || top) fa.y += code == 2 || h - dy > 0 ? dy : h - 1;
            w += left ? -dx : right ? dx : 0;
            h += top ? -dy : bottom ? dy : 0;
            ta.width = w > 0 ? w : 1; ta.height = h > 0 ? h : 1;
            x0 = x; y0 = y;
            if (dx || dy) { XMoveResizeWindow(dpy, t, fa.x, fa.y, ta.width, ta.height); XFlush(dpy); }
            usleep(10000);
        }
    }
    return end(0);
}

/* No scroll bars of Windows' kind, and no message queue to post to: nothing is reported. */
int GetScrollInfo(void *hwnd, int bar, void *info) { (void)hwnd; (void)bar; (void)info; return 0; }
int SetScrollInfo(void *hwnd, int bar, void *info, int redraw) { (void)hwnd; (void)bar; (void)info; (void)redraw; return 0; }
int PostMessage(void *hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam) { (void)hwnd; (void)msg; (void)wparam; (void)lparam; return 0; }

/* X11 has no clipboard viewer chain: there is no next viewer and nobody to tell. */
void *SetClipboardViewer(void *hwnd) { (void)hwnd; return 0; }
int ChangeClipboardChain(void *remove, void *next) { (void)remove; (void)next; return 0; }
void *GetClipboardViewer(void) { return 0; }

/* ---- imm32: no input method context, so no composition and the IME is closed ---- */

int ImmGetContext(void *hwnd) { (void)hwnd; return 0; }
int ImmReleaseContext(void *hwnd, int context) { (void)hwnd; (void)context; return 0; }
int ImmGetCompositionString(int context, int index, void *buffer, int length) { (void)context; (void)index; (void)buffer; (void)length; return 0; }
int ImmGetOpenStatus(int context) { (void)context; return 0; }
