/* Stand-in for user32.dll, the Windows window manager, which is not to be had here: the four calls
   ChildForm1 makes, done on the X server. Mono loads it as libuser32.so from beside the exe. */
#include <string.h>
#include <X11/Xlib.h>

static Display *display;

static int ignore_error(Display *d, XErrorEvent *e) { return 0; }

static Display *open_display(void)
{
    if (!display) {
        display = XOpenDisplay(NULL);
        XSetErrorHandler(ignore_error);
    }
    return display;
}

static int has_title(Window w, const char *title)
{
    Atom utf8 = XInternAtom(display, "UTF8_STRING", False), type;
    int format, same = 0;
    unsigned long n, after;
    unsigned char *name = NULL;
    char *plain = NULL;
    if (XGetWindowProperty(display, w, XInternAtom(display, "_NET_WM_NAME", False), 0, 1024, False,
                           utf8, &type, &format, &n, &after, &name) == Success && name) {
        same = strcmp((char *)name, title) == 0;
        XFree(name);
        return same;
    }
    if (XFetchName(display, w, &plain) && plain) {
        same = strcmp(plain, title) == 0;
        XFree(plain);
    }
    return same;
}

/* The first window titled so among parent's children, or at every level below it when deep. */
static Window find(Window parent, const char *title, int deep)
{
    Window root, up, *children, found = 0;
    unsigned int n, i;
    if (!XQueryTree(display, parent, &root, &up, &children, &n))
        return 0;
    for (i = 0; i < n && !found; i++) {
        if (has_title(children[i], title))
            found = children[i];
        else if (deep)
            found = find(children[i], title, deep);
    }
    if (children)
        XFree(children);
    return found;
}

Window FindWindow(const char *cls, const char *title)
{
    Window w = find(DefaultRootWindow(open_display()), title, 0);
    XSync(display, False);
    return w;
}

/* The caller passes no class and no child to start after. */
Window FindWindowEx(Window parent, Window after, const char *cls, const char *title)
{
    Window root = DefaultRootWindow(open_display());
    Window w = find(parent ? parent : root, title, 1);
    XSync(display, False);
    return w;
}

long SetParent(Window child, Window parent)
{
    int r = XReparentWindow(open_display(), child, parent, 0, 0);
    XSync(display, False);
    return r;
}

int MoveWindow(Window w, int x, int y, int width, int height, int repaint)
{
    int r = XMoveResizeWindow(open_display(), w, x, y, width, height);
    XSync(display, False);
    return r;
}
