/* Stand-in for the Windows DLLs the code imports (user32, kernel32, MAPI32): one shared object,
   copied into the output folder under each file name a DllImport uses (see native.csproj). */
#include <dlfcn.h>
#include <stddef.h>

/* --- user32 --- */

/* The foreground window is the X window with the input focus; NULL when no window has it. */
void *GetForegroundWindow(void)
{
    static void *x11, *display;
    unsigned long window = 0;
    int revert;
    if (!x11)
        x11 = dlopen("libX11.so.6", RTLD_LAZY);
    if (x11 && !display)
        display = ((void *(*)(const char *))dlsym(x11, "XOpenDisplay"))(NULL);
    if (display)
        ((int (*)(void *, unsigned long *, int *))dlsym(x11, "XGetInputFocus"))(display, &window, &revert);
    return window > 1 ? (void *)window : NULL; /* 0 is None, 1 is PointerRoot */
}

/* user32: there is no Outlook main window, status bar or other program's window here. */
void *FindWindow(const void *className, const void *windowName) { return NULL; }
void *FindWindowW(const void *className, const void *windowName) { return NULL; }
void *FindWindowExW(void *parent, void *after, const void *className, const void *windowName) { return NULL; }
long SendMessageW(void *window, unsigned msg, unsigned long wParam, long lParam) { return 0; }

/* --- kernel32 --- */

/* Paths have no short form here: the long path is the short path. */
unsigned GetShortPathName(const char *longPath, char *shortPath, unsigned size)
{
    unsigned n = 0;
    while (longPath[n])
        n++;
    if (n < size)
        for (unsigned i = 0; i <= n; i++)
            shortPath[i] = longPath[i];
    return n < size ? n : n + 1;
}

/* No activation contexts: INVALID_HANDLE_VALUE tells the caller to go on without one. */
void *CreateActCtx(const void *actctx) { return (void *)-1; }
void *CreateActCtxA(const void *actctx) { return (void *)-1; }

/* Window geometry and parents are not known here: callers fall back to centring. */
int GetWindowRect(void *window, void *rect) { return 0; }
void *GetParent(void *window) { return NULL; }
int ShowWindow(void *window, int cmdShow) { return 0; }
