/* Stand-in for the Windows DLLs the code imports (user32, kernel32, MAPI32): one shared object,
   copied into the output folder under each file name a DllImport uses (see native.csproj). */
#include <dlfcn.h>
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>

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

/* user32: the host names its main window when it has registered a handler; there is no status
   bar or other program's window here. */
typedef void *(*WindowHandler)(const char *className, const char *windowName);
static WindowHandler windowHandler;
void SetWindowHandler(WindowHandler h) { windowHandler = h; }
void *FindWindow(const char *className, const char *windowName) { return windowHandler ? windowHandler(className, windowName) : NULL; }
void *FindWindowW(const void *className, const void *windowName) { return NULL; }
/* The host's status bar: FindWindowEx finds it below the host's window by its class, and a message
   to it (SB_SETTEXTW) hands the host the text; strings are UTF-16, as the callers pass them. */
typedef void *(*ChildHandler)(void *parent, const void *className);
typedef long (*MessageHandler)(void *window, unsigned msg, long lParam);
static ChildHandler childHandler;
static MessageHandler messageHandler;
void SetStatusBarHandlers(ChildHandler c, MessageHandler m) { childHandler = c; messageHandler = m; }
void *FindWindowExW(void *parent, void *after, const void *className, const void *windowName) { return childHandler ? childHandler(parent, className) : NULL; }
long SendMessageW(void *window, unsigned msg, unsigned long wParam, long lParam) { return messageHandler ? messageHandler(window, msg, lParam) : 0; }
long SendMessage(void *window, unsigned msg, unsigned long wParam, long lParam) { return SendMessageW(window, msg, wParam, lParam); }
int SetForegroundWindow(void *window) { return 0; }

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

/* There is no system message table: the message names the code. */
unsigned FormatMessage(unsigned flags, const void *source, unsigned id, unsigned language, char *buffer, unsigned size, void *args)
{
    int n = snprintf(buffer, size, "System error %u.", id);
    return n > 0 && (unsigned)n < size ? (unsigned)n : 0;
}

/* No activation contexts: INVALID_HANDLE_VALUE tells the caller to go on without one. */
void *CreateActCtx(const void *actctx) { return (void *)-1; }
void *CreateActCtxA(const void *actctx) { return (void *)-1; }
int ActivateActCtx(void *actctx, void **cookie) { *cookie = 0; return 0; }
int DeactivateActCtx(unsigned flags, void *cookie) { return 0; }

/* Every program counts as a 64-bit Windows program (SCS_64BIT_BINARY). */
int GetBinaryType(const char *path, unsigned *type) { *type = 6; return 1; }

/* Window geometry and parents are not known here: callers fall back to centring. */
int GetWindowRect(void *window, void *rect) { return 0; }
void *GetParent(void *window) { return NULL; }
int ShowWindow(void *window, int cmdShow) { return 0; }

/* --- MAPI32 --- */

/* A property value as MAPI hands it out: tag, padding, 8 byte value. */
typedef struct { unsigned tag, pad; long long value; } SPropValue;

/* The host answers property reads and writes of a MAPI object: 0 when it has the property. */
typedef int (*PropHandler)(void *object, unsigned tag, long long *value, int set);
static PropHandler handler;
void SetPropHandler(PropHandler h) { handler = h; }

long HrGetOneProp(void *object, unsigned tag, SPropValue **prop)
{
    long long value;
    *prop = NULL;
    if (!handler || handler(object, tag, &value, 0))
        return 0x8004010F; /* MAPI_E_NOT_FOUND */
    *prop = malloc(sizeof(SPropValue));
    (*prop)->tag = tag;
    (*prop)->pad = 0;
    (*prop)->value = value;
    return 0;
}

long HrSetOneProp(void *object, SPropValue *prop)
{
    return handler && !handler(object, prop->tag, &prop->value, 1) ? 0 : 0x80004005;
}

void MAPIFreeBuffer(void *buffer) { free(buffer); }
