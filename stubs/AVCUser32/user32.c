/* Stand-in for the user32.dll entry points that the AVC settings parts (AVCSettingService 026, AVCSettings64 020,
   AVCSettings 003) call, for Mono on Linux, mapped by <dllmap> in their .config files. Registered window messages
   are numbered in this process as Windows numbers them (0xC000 up, one number per name). No native (Win32) window
   exists here, so messages sent or posted to a window handle reach none (0), and window lookups find none. */
#include <stdlib.h>
#include <string.h>
#include <pthread.h>

static char *names[0x4000];
static int count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

int RegisterWindowMessage(const char *name)
{
    int i, id = 0;
    if (name == NULL || *name == 0) return 0;
    pthread_mutex_lock(&lock);
    for (i = 0; i < count && strcmp(names[i], name) != 0; i++) ;
    if (i < count) id = 0xC000 + i;
    else if (count < 0x4000) { names[count] = strdup(name); id = 0xC000 + count++; }
    pthread_mutex_unlock(&lock);
    return id;
}
int RegisterWindowMessageA(const char *name) { return RegisterWindowMessage(name); }

long SendMessageA(void *hwnd, int msg, long wParam, long lParam) { return 0; }
int PostMessageA(void *hwnd, int msg, long wParam, long lParam) { return 0; }
void *GetParent(void *hwnd) { return NULL; }
void *SetParent(void *hwnd, void *parent) { return NULL; }
int MoveWindow(void *hwnd, int x, int y, int w, int h, int repaint) { return 0; }
int EnableWindow(void *hwnd, int enable) { return 0; }
void *FindWindow(const char *cls, const char *title) { return NULL; }
/* there is no native window list to enumerate here: the call fails (0) without calling back */
int EnumWindows(void *proc, void *lParam) { return 0; }
