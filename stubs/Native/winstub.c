/* Stands in for the Windows DLLs the program calls through DllImport (kernel32, user32, advapi32, winmm, version,
 * shell32, gdi32, ole32) and for the product's own RoxUtils.dll and vxblock.dll, on Linux under Mono.
 * Mono maps those DLL names to this library through the <dllmap> entries of each assembly's .config.
 * Strings: Mono passes CharSet.Ansi/Auto strings as UTF-8 (char*) and CharSet.Unicode ones as UTF-16 (uint16_t*). */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <stddef.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <time.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
typedef int BOOL;

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_MOD_NOT_FOUND 126
#define ERROR_PROC_NOT_FOUND 127
#define ERROR_ALREADY_EXISTS 183
#define ERROR_BAD_EXE_FORMAT 193
#define ERROR_NOT_OWNER 288
#define ERROR_INVALID_FLAGS 1004
#define ERROR_NONE_MAPPED 1332
#define ERROR_INVALID_WINDOW_HANDLE 1400
#define ERROR_RESOURCE_TYPE_NOT_FOUND 1813

/* ---------------------------------------------------------------- last error (kernel32) */

static __thread uint32_t last_error;

/* Also in errno: Mono keeps errno as the last Win32 error of DllImports declared SetLastError=true. */
static void set_error(uint32_t e)
{
	last_error = e;
	errno = (int)e;
}

static uint32_t rd32(const unsigned char *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }
static uint16_t rd16(const unsigned char *p) { return (uint16_t)(p[0] | p[1] << 8); }

EXPORT uint32_t GetLastError(void) { return last_error; }

/* ---------------------------------------------------------------- paths */

/* A Windows path as a path of this machine: backslashes become slashes, a drive letter goes (as MONO_IOMAP does), and
 * each missing component is looked up ignoring case. */
static void native_path(const char *in, char *out, size_t size)
{
	char tmp[PATH_MAX];
	size_t i, n = 0;
	if (in[0] && in[1] == ':' && ((in[0] >= 'A' && in[0] <= 'Z') || (in[0] >= 'a' && in[0] <= 'z')))
		in += 2;
	for (i = 0; in[i] && n + 1 < sizeof tmp; i++)
		tmp[n++] = in[i] == '\\' ? '/' : in[i];
	tmp[n] = 0;
	snprintf(out, size, "%s", tmp);
	if (access(out, F_OK) == 0)
		return;
	/* resolve component by component */
	char built[PATH_MAX] = "";
	char *save = NULL, *part;
	int absolute = tmp[0] == '/';
	for (part = strtok_r(tmp, "/", &save); part; part = strtok_r(NULL, "/", &save)) {
		char candidate[PATH_MAX];
		snprintf(candidate, sizeof candidate, "%s%s%s", built, (built[0] || absolute) ? "/" : "", part);
		if (access(candidate, F_OK) != 0) {
			DIR *dir = opendir(built[0] ? built : (absolute ? "/" : "."));
			struct dirent *e;
			if (dir) {
				while ((e = readdir(dir)) != NULL) {
					if (strcasecmp(e->d_name, part) == 0) {
						snprintf(candidate, sizeof candidate, "%s%s%s", built, (built[0] || absolute) ? "/" : "", e->d_name);
						break;
					}
				}
				closedir(dir);
			}
		}
		snprintf(built, sizeof built, "%s", candidate);
	}
	snprintf(out, size, "%s", built[0] ? built : tmp);
}

/* ---------------------------------------------------------------- mutexes (kernel32) */

/* A named mutex is a lock file under the temporary folder: the first process to create it holds the file locked, so
 * another process creating the same name finds it existing (ERROR_ALREADY_EXISTS), as on Windows. */
#define MAX_MUTEXES 64
static struct { int used, fd, owned; } mutexes[MAX_MUTEXES];

#define HANDLE_BASE 0x4000
static void *mutex_handle(int i) { return (void *)(intptr_t)(HANDLE_BASE + 4 * i); }
static int mutex_index(void *h)
{
	intptr_t v = (intptr_t)h - HANDLE_BASE;
	if (v < 0 || v % 4 || v / 4 >= MAX_MUTEXES || !mutexes[v / 4].used)
		return -1;
	return (int)(v / 4);
}

EXPORT void *CreateMutex(void *attributes, BOOL initialOwner, const char *name)
{
	int i, existed = 0, fd = -1;
	for (i = 0; i < MAX_MUTEXES && mutexes[i].used; i++)
		;
	if (i == MAX_MUTEXES) {
		set_error(ERROR_INVALID_HANDLE);
		return NULL;
	}
	if (name && *name) {
		char path[PATH_MAX], clean[256];
		const char *dir = getenv("TMPDIR");
		size_t k;
		for (k = 0; name[k] && k + 1 < sizeof clean; k++) {
			char c = name[k];
			clean[k] = ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-') ? c : '_';
		}
		clean[k] = 0;
		snprintf(path, sizeof path, "%s/winstub-mutex-%s.lock", dir && *dir ? dir : "/tmp", clean);
		fd = open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0666);
		if (fd < 0) {
			set_error(ERROR_ACCESS_DENIED);
			return NULL;
		}
		if (flock(fd, LOCK_EX | LOCK_NB) != 0)
			existed = 1;
	}
	mutexes[i].used = 1;
	mutexes[i].fd = fd;
	mutexes[i].owned = initialOwner && !existed;
	set_error(existed ? ERROR_ALREADY_EXISTS : 0);
	return mutex_handle(i);
}

EXPORT BOOL ReleaseMutex(void *handle)
{
	int i = mutex_index(handle);
	if (i < 0) {
		set_error(ERROR_INVALID_HANDLE);
		return 0;
	}
	if (!mutexes[i].owned) {
		set_error(ERROR_NOT_OWNER);
		return 0;
	}
	mutexes[i].owned = 0;
	return 1;
}

/* ---------------------------------------------------------------- libraries (kernel32) */

EXPORT void *LoadLibrary(const char *fileName)
{
	char path[PATH_MAX];
	void *h;
	if (!fileName) {
		set_error(ERROR_INVALID_PARAMETER);
		return NULL;
	}
	native_path(fileName, path, sizeof path);
	h = dlopen(path, RTLD_NOW | RTLD_LOCAL);
	if (!h)
		set_error(access(path, F_OK) == 0 ? ERROR_BAD_EXE_FORMAT : ERROR_MOD_NOT_FOUND);
	return h;
}

EXPORT BOOL FreeLibrary(void *module)
{
	if (!module || dlclose(module) != 0) {
		set_error(ERROR_INVALID_HANDLE);
		return 0;
	}
	return 1;
}

EXPORT void *GetProcAddress(void *module, const char *procName)
{
	void *p = module && procName ? dlsym(module, procName) : NULL;
	if (!p)
		set_error(ERROR_PROC_NOT_FOUND);
	return p;
}

/* ---------------------------------------------------------------- drives (kernel32) */

#define DRIVE_NO_ROOT_DIR 1
#define DRIVE_REMOVABLE 2
#define DRIVE_FIXED 3
#define DRIVE_REMOTE 4
#define DRIVE_CDROM 5
#define DRIVE_RAMDISK 6

/* The kind of the mount that holds the path, from /proc/mounts. */
EXPORT uint32_t GetDriveType(const char *rootPath)
{
	char path[PATH_MAX], best_dev[PATH_MAX] = "", best_type[64] = "";
	size_t best_len = 0;
	FILE *f;
	if (!rootPath)
		rootPath = "/";
	native_path(rootPath, path, sizeof path);
	if (!path[0] || access(path, F_OK) != 0)
		return DRIVE_NO_ROOT_DIR;
	f = fopen("/proc/mounts", "r");
	if (f) {
		char dev[PATH_MAX], mnt[PATH_MAX], type[64];
		while (fscanf(f, "%4095s %4095s %63s %*[^\n]", dev, mnt, type) == 3) {
			size_t l = strlen(mnt);
			int inside = strncmp(path, mnt, l) == 0 && (path[l] == 0 || path[l] == '/' || (l == 1 && mnt[0] == '/'));
			if (inside && l >= best_len) {
				best_len = l;
				snprintf(best_dev, sizeof best_dev, "%s", dev);
				snprintf(best_type, sizeof best_type, "%s", type);
			}
		}
		fclose(f);
	}
	if (!strcmp(best_type, "iso9660") || !strcmp(best_type, "udf") || !strncmp(best_dev, "/dev/sr", 7) || !strncmp(best_dev, "/dev/scd", 8) || !strncmp(best_dev, "/dev/cdrom", 10))
		return DRIVE_CDROM;
	if (!strncmp(best_type, "nfs", 3) || !strcmp(best_type, "cifs") || !strncmp(best_type, "smb", 3) || !strcmp(best_type, "fuse.sshfs"))
		return DRIVE_REMOTE;
	if (!strcmp(best_type, "tmpfs") || !strcmp(best_type, "ramfs"))
		return DRIVE_RAMDISK;
	if (!strncmp(best_dev, "/dev/sd", 7)) {
		char sys[PATH_MAX], disk[32];
		size_t k = 0;
		const char *d = best_dev + 5;
		while (d[k] && !(d[k] >= '0' && d[k] <= '9') && k + 1 < sizeof disk) {
			disk[k] = d[k];
			k++;
		}
		disk[k] = 0;
		snprintf(sys, sizeof sys, "/sys/block/%s/removable", disk);
		FILE *r = fopen(sys, "r");
		if (r) {
			int c = fgetc(r);
			fclose(r);
			if (c == '1')
				return DRIVE_REMOVABLE;
		}
	}
	return DRIVE_FIXED;
}

/* ---------------------------------------------------------------- languages (kernel32, RoxUtils) */

static const struct { const char *iso; int primary; const char *name; } languages[] = {
	{"ar", 0x01, "Arabic"}, {"bg", 0x02, "Bulgarian"}, {"ca", 0x03, "Catalan"}, {"zh", 0x04, "Chinese"},
	{"cs", 0x05, "Czech"}, {"da", 0x06, "Danish"}, {"de", 0x07, "German"}, {"el", 0x08, "Greek"},
	{"en", 0x09, "English"}, {"es", 0x0a, "Spanish"}, {"fi", 0x0b, "Finnish"}, {"fr", 0x0c, "French"},
	{"he", 0x0d, "Hebrew"}, {"hu", 0x0e, "Hungarian"}, {"is", 0x0f, "Icelandic"}, {"it", 0x10, "Italian"},
	{"ja", 0x11, "Japanese"}, {"ko", 0x12, "Korean"}, {"nl", 0x13, "Dutch"}, {"nb", 0x14, "Norwegian"},
	{"no", 0x14, "Norwegian"}, {"pl", 0x15, "Polish"}, {"pt", 0x16, "Portuguese"}, {"ro", 0x18, "Romanian"},
	{"ru", 0x19, "Russian"}, {"hr", 0x1a, "Croatian"}, {"sk", 0x1b, "Slovak"}, {"sv", 0x1d, "Swedish"},
	{"th", 0x1e, "Thai"}, {"tr", 0x1f, "Turkish"}, {"id", 0x21, "Indonesian"}, {"uk", 0x22, "Ukrainian"},
	{"sl", 0x24, "Slovenian"}, {"et", 0x25, "Estonian"}, {"lv", 0x26, "Latvian"}, {"lt", 0x27, "Lithuanian"},
	{"vi", 0x2a, "Vietnamese"}, {"hi", 0x39, "Hindi"}, {"ms", 0x3e, "Malay"},
};
#define LANGUAGE_COUNT (sizeof languages / sizeof languages[0])

/* Sub-languages that differ from the default (1) for a language_COUNTRY pair. */
static const struct { const char *locale; int sub; } sublanguages[] = {
	{"zh_CN", 2}, {"zh_SG", 4}, {"zh_HK", 3}, {"en_GB", 2}, {"en_AU", 3}, {"en_CA", 4}, {"en_NZ", 5}, {"en_IE", 6},
	{"fr_BE", 2}, {"fr_CA", 3}, {"fr_CH", 4}, {"de_CH", 2}, {"de_AT", 3}, {"es_MX", 2}, {"es_ES", 3}, {"it_CH", 2},
	{"nl_BE", 2}, {"pt_PT", 2}, {"sv_FI", 2}, {"nn_NO", 2},
};

EXPORT int GetLocaleInfo(int locale, int lcType, uint16_t *data, int cchData)
{
	const int LOCALE_SLANGUAGE = 0x2;
	size_t i, n;
	const char *name = NULL;
	if ((lcType & 0xffff) != LOCALE_SLANGUAGE) {
		set_error(ERROR_INVALID_FLAGS);
		return 0;
	}
	for (i = 0; i < LANGUAGE_COUNT; i++)
		if (languages[i].primary == (locale & 0x3ff)) {
			name = languages[i].name;
			break;
		}
	if (!name) {
		set_error(ERROR_INVALID_PARAMETER);
		return 0;
	}
	n = strlen(name) + 1;
	if (cchData == 0)
		return (int)n;
	if (!data || (size_t)cchData < n) {
		set_error(ERROR_INSUFFICIENT_BUFFER);
		return 0;
	}
	for (i = 0; i < n; i++)
		data[i] = (uint16_t)(unsigned char)name[i];
	return (int)n;
}

/* The user's language id (LANGID) from the locale environment (LC_ALL, LC_MESSAGES, LANG); C/POSIX is US English. */
static int user_language(void)
{
	const char *vars[] = {"LC_ALL", "LC_MESSAGES", "LANG"};
	const char *loc = NULL;
	size_t i;
	for (i = 0; i < 3 && !loc; i++) {
		const char *v = getenv(vars[i]);
		if (v && *v)
			loc = v;
	}
	if (!loc || !strcmp(loc, "C") || !strncmp(loc, "C.", 2) || !strcmp(loc, "POSIX"))
		return 0x0409;
	for (i = 0; i < sizeof sublanguages / sizeof sublanguages[0]; i++)
		if (!strncmp(loc, sublanguages[i].locale, 5)) {
			size_t j;
			for (j = 0; j < LANGUAGE_COUNT; j++)
				if (!strncmp(loc, languages[j].iso, 2))
					return languages[j].primary | (sublanguages[i].sub << 10);
		}
	for (i = 0; i < LANGUAGE_COUNT; i++) {
		size_t l = strlen(languages[i].iso);
		if (!strncmp(loc, languages[i].iso, l) && (loc[l] == 0 || loc[l] == '_' || loc[l] == '.' || loc[l] == '@'))
			return languages[i].primary | (1 << 10);
	}
	return 0x0409;
}

/* ---------------------------------------------------------------- accounts (advapi32) */

/* Windows accounts ("Everyone", ...) do not exist on this machine: no account name maps to a security id. */
EXPORT BOOL LookupAccountName(const char *systemName, const char *accountName, void *sid, int *cbSid, char *domainName, int *cchDomainName, int *use)
{
	set_error(ERROR_NONE_MAPPED);
	return 0;
}

/* ---------------------------------------------------------------- time (winmm) */

/* Milliseconds since the system started, wrapping at 2^32 as timeGetTime does (returned in a 64-bit register: the
 * program declares it ulong). */
EXPORT uint64_t timeGetTime(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return (uint32_t)((uint64_t)ts.tv_sec * 1000u + (uint64_t)ts.tv_nsec / 1000000u);
}

/* ---------------------------------------------------------------- windows (user32) */

EXPORT int GetSystemMetrics(int index)
{
	const int SM_REMOTESESSION = 0x1000;
	if (index == SM_REMOTESESSION)
		return 0; /* the program runs on this machine's own display */
	return 0;
}

/* The window's system menu belongs to the X window manager: there is none to change. */
EXPORT void *GetSystemMenu(void *window, BOOL revert) { return NULL; }

EXPORT int EnableMenuItem(void *menu, uint32_t item, uint32_t enable) { return -1; }

/* The X display's size (screen 0 of $DISPLAY), through libX11 as WinForms itself uses it; 0 if there is no display. */
static int display_size(int *width, int *height)
{
	static void *x11;
	void *(*open_display)(const char *);
	int (*close_display)(void *), (*default_screen)(void *), (*display_width)(void *, int), (*display_height)(void *, int);
	void *display;
	if (!x11)
		x11 = dlopen("libX11.so.6", RTLD_NOW | RTLD_LOCAL);
	if (!x11)
		return 0;
	open_display = dlsym(x11, "XOpenDisplay");
	close_display = dlsym(x11, "XCloseDisplay");
	default_screen = dlsym(x11, "XDefaultScreen");
	display_width = dlsym(x11, "XDisplayWidth");
	display_height = dlsym(x11, "XDisplayHeight");
	if (!open_display || !close_display || !default_screen || !display_width || !display_height)
		return 0;
	display = open_display(NULL);
	if (!display)
		return 0;
	*width = display_width(display, default_screen(display));
	*height = display_height(display, default_screen(display));
	close_display(display);
	return 1;
}

/* The display mode cannot be switched from here: a mode of the display's own size is what the display already shows
 * (DISP_CHANGE_SUCCESSFUL); another size is refused (DISP_CHANGE_BADMODE). The DEVMODE is the CharSet.Auto (= Ansi
 * under Mono) layout: dmFields at 40, dmPelsWidth at 108, dmPelsHeight at 112. */
EXPORT int ChangeDisplaySettings(const unsigned char *devMode, uint32_t flags)
{
	const int DISP_CHANGE_SUCCESSFUL = 0, DISP_CHANGE_FAILED = -1, DISP_CHANGE_BADMODE = -2;
	const uint32_t DM_PELSWIDTH = 0x80000, DM_PELSHEIGHT = 0x100000;
	int width, height;
	uint32_t fields;
	if (!devMode)
		return DISP_CHANGE_SUCCESSFUL; /* back to the registry's mode: the one shown */
	if (!display_size(&width, &height))
		return DISP_CHANGE_FAILED;
	fields = rd32(devMode + 40);
	if ((fields & DM_PELSWIDTH) && (int)rd32(devMode + 108) != width)
		return DISP_CHANGE_BADMODE;
	if ((fields & DM_PELSHEIGHT) && (int)rd32(devMode + 112) != height)
		return DISP_CHANGE_BADMODE;
	return DISP_CHANGE_SUCCESSFUL;
}

/* Messages go to the program's own WinForms windows through Mono's WinForms driver (XplatUI), called through the Mono
 * runtime this library is loaded in. */
typedef void MonoObject;
static struct {
	int tried;
	void *post, *send, *setvisible, *isvisible;
	MonoObject *(*invoke)(void *method, void *obj, void **params, MonoObject **exc);
	void *(*unbox)(MonoObject *obj);
} mono;

static int mono_ready(void)
{
	if (!mono.tried) {
		void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
		void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
		void *(*method_from_name)(void *, const char *, int) = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
		mono.invoke = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
		mono.unbox = dlsym(RTLD_DEFAULT, "mono_object_unbox");
		if (image_loaded && class_from_name && method_from_name && mono.invoke && mono.unbox) {
			void *image = image_loaded("System.Windows.Forms");
			void *xplatui = image ? class_from_name(image, "System.Windows.Forms", "XplatUI") : NULL;
			if (!image)
				return 0; /* no window can exist yet; look again at the next call */
			if (xplatui) {
				mono.post = method_from_name(xplatui, "PostMessage", 4);
				mono.send = method_from_name(xplatui, "SendMessage", 4);
				mono.setvisible = method_from_name(xplatui, "SetVisible", 3);
				mono.isvisible = method_from_name(xplatui, "IsVisible", 1);
			}
		}
		mono.tried = 1;
	}
	return mono.post && mono.send;
}

static MonoObject *call_xplatui(void *method, void *window, uint32_t msg, intptr_t wp, intptr_t lp)
{
	int32_t m = (int32_t)msg;
	void *args[4] = {&window, &m, &wp, &lp};
	MonoObject *exc = NULL, *result;
	if (!window) {
		set_error(ERROR_INVALID_WINDOW_HANDLE);
		return NULL;
	}
	result = mono.invoke(method, NULL, args, &exc);
	if (exc) {
		set_error(ERROR_INVALID_WINDOW_HANDLE);
		return NULL;
	}
	return result;
}

/* Also to windows of other threads and processes: see "windows of other processes" below. */
static intptr_t send_message(void *window, uint32_t msg, intptr_t wParam, intptr_t lParam);
static BOOL post_message(void *window, uint32_t msg, intptr_t wParam, intptr_t lParam);

EXPORT BOOL PostMessage(void *window, uint32_t msg, uint32_t wParam, uint32_t lParam)
{
	return post_message(window, msg, (int32_t)wParam, (int32_t)lParam);
}

EXPORT intptr_t SendMessage(void *window, uint32_t msg, uint32_t wParam, uint32_t lParam)
{
	return send_message(window, msg, (int32_t)wParam, (int32_t)lParam);
}

/* A method of a System.Windows.Forms class (looked up once by its caller), for ShowWindow and ReleaseCapture. */
static void *swf_method(const char *klass, const char *name, int params)
{
	void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
	void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
	void *(*method_from_name)(void *, const char *, int) = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
	void *image = image_loaded ? image_loaded("System.Windows.Forms") : NULL;
	void *c = image && class_from_name ? class_from_name(image, "System.Windows.Forms", klass) : NULL;
	return c && method_from_name ? method_from_name(c, name, params) : NULL;
}

/* ShowWindow: hides (SW_HIDE) or shows the window; a WinForms control's own Visible follows, as WinForms keeps it in step
 * with its window on Windows (other windows through XplatUI), and a hidden control's keyboard focus goes to its parent,
 * as Windows moves it. Returns whether it was visible before. */
EXPORT BOOL ShowWindow(void *window, int32_t cmd)
{
	static void *fromhandle, *setvisible, *focused, *parent, *focus;
	MonoObject *exc = NULL, *r, *control, *had = NULL;
	uint8_t visible = cmd != 0, activate = cmd == 1 || cmd == 3 || cmd == 5 || cmd == 9;
	void *one[1] = {&window}, *three[3] = {&window, &visible, &activate}, *flag[1] = {&visible};
	BOOL was;
	if (!mono_ready() || !mono.setvisible || !mono.isvisible || !window) {
		set_error(ERROR_INVALID_WINDOW_HANDLE);
		return 0;
	}
	if (!fromhandle) {
		fromhandle = swf_method("Control", "FromHandle", 1);
		setvisible = swf_method("Control", "set_Visible", 1);
		focused = swf_method("Control", "get_Focused", 0);
		parent = swf_method("Control", "get_Parent", 0);
		focus = swf_method("Control", "Focus", 0);
	}
	r = mono.invoke(mono.isvisible, NULL, one, &exc);
	was = (!exc && r) ? *(uint8_t *)mono.unbox(r) != 0 : 0;
	exc = NULL;
	control = fromhandle && setvisible ? mono.invoke(fromhandle, NULL, one, &exc) : NULL;
	if (control && !exc) {
		if (!visible && focused && parent && focus)
			had = mono.invoke(focused, control, NULL, &exc);
		mono.invoke(setvisible, control, flag, &exc);
		if (had && !exc && *(uint8_t *)mono.unbox(had) && (r = mono.invoke(parent, control, NULL, &exc)) && !exc)
			mono.invoke(focus, r, NULL, &exc);
	} else
		mono.invoke(mono.setvisible, NULL, three, &exc);
	return was;
}

/* ReleaseCapture: the window holding the mouse (XplatUI's grab) lets it go. */
EXPORT BOOL ReleaseCapture(void)
{
	static void *grabinfo, *ungrab;
	MonoObject *exc = NULL;
	void *window = NULL;
	uint8_t confined = 0;
	int32_t area[4];
	void *out[3] = {&window, &confined, area}, *one[1] = {&window};
	if (!mono_ready())
		return 0;
	if (!grabinfo) {
		grabinfo = swf_method("XplatUI", "GrabInfo", 3);
		ungrab = swf_method("XplatUI", "UngrabWindow", 1);
	}
	if (!grabinfo || !ungrab)
		return 0;
	mono.invoke(grabinfo, NULL, out, &exc);
	if (!exc && window)
		mono.invoke(ungrab, NULL, one, &exc);
	return !exc;
}

/* The AVC parts declare these with pointer-sized wParam/lParam (EntryPoint "SendMessageA"/"PostMessageA"). */
EXPORT intptr_t SendMessageA(void *window, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
	return send_message(window, msg, wParam, lParam);
}

EXPORT BOOL PostMessageA(void *window, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
	return post_message(window, msg, wParam, lParam);
}

/* The answer comes as SendMessageA's does; a window here is never hung, so the time limit and flags change nothing. */
EXPORT intptr_t SendMessageTimeoutA(void *window, uint32_t msg, intptr_t wParam, intptr_t lParam, uint32_t flags,
				    uint32_t timeout, intptr_t *result)
{
	intptr_t r = send_message(window, msg, wParam, lParam);
	if (result)
		*result = r;
	return 1;
}

/* Windows are WinForms windows here: the window manager owns their placement, so these change nothing. */
EXPORT void *GetParent(void *window) { return NULL; }
EXPORT void *SetParent(void *window, void *parent) { return NULL; }
EXPORT BOOL MoveWindow(void *window, int x, int y, int width, int height, BOOL repaint) { return 0; }
EXPORT BOOL EnableWindow(void *window, BOOL enable) { return 0; }

/* ---------------------------------------------------------------- windows of other processes (user32) */

/* The processes of the program share the X display, and Mono's windows are X windows: a window handle is an X window id
 * that every process on the display knows. So the top-level windows are the root window's children (their names the X
 * window names), and registered window messages are numbered from the display's atoms (0xC000 + atom), alike in every
 * process, as Windows numbers them from its global atom table. A message to a window of another process goes to that
 * process through a local socket: each process that uses window messages listens on the abstract socket
 * "winstub-<display>-<pid>" (gone with its process); the sender asks each in turn, and the one owning the window
 * delivers the message on the window's thread and answers its result. A message sent from another thread of the
 * window's own process is delivered on the window's thread too (Control.BeginInvoke), and returns its answer.
 * The clipboard: WinForms under Mono keeps clipboard data in the process that set it, so it goes with a sent message:
 * the sender's formats are set in the receiver before the message is delivered, and what the receiver sets while
 * handling it comes back and is set in the sender.
 * Named mutexes (System.Threading.Mutex) are the runtime's, per process: once this library is loaded, creating one asks
 * the other processes whether they hold the name, and if one does the mutex is reported as already existing. */

typedef unsigned long XID;
static struct {
	int tried;
	void *dpy;
	XID root;
	XID (*intern)(void *, const char *, int);
	char *(*atom_name)(void *, XID);
	int (*query_tree)(void *, XID, XID *, XID *, XID **, unsigned int *);
	int (*fetch_name)(void *, XID, char **);
	int (*class_hint)(void *, XID, char **);
	int (*free)(void *);
	void *(*set_handler)(void *);
} x;
static pthread_mutex_t x_lock = PTHREAD_MUTEX_INITIALIZER;

/* X errors of our own requests (a window gone meanwhile) are ignored while we make them. */
static int x_ignore(void *display, void *event) { return 0; }

/* Our own connection to $DISPLAY (used under x_lock); 0 if there is none. */
static int x_ready(void)
{
	if (!x.tried) {
		void *lib = dlopen("libX11.so.6", RTLD_NOW | RTLD_LOCAL);
		void *(*open_display)(const char *) = lib ? dlsym(lib, "XOpenDisplay") : NULL;
		XID (*default_root)(void *) = lib ? dlsym(lib, "XDefaultRootWindow") : NULL;
		x.tried = 1;
		if (!open_display || !default_root)
			return 0;
		x.intern = dlsym(lib, "XInternAtom");
		x.atom_name = dlsym(lib, "XGetAtomName");
		x.query_tree = dlsym(lib, "XQueryTree");
		x.fetch_name = dlsym(lib, "XFetchName");
		x.class_hint = dlsym(lib, "XGetClassHint");
		x.free = dlsym(lib, "XFree");
		x.set_handler = dlsym(lib, "XSetErrorHandler");
		if (x.intern && x.atom_name && x.query_tree && x.fetch_name && x.class_hint && x.free && x.set_handler && (x.dpy = open_display(NULL)))
			x.root = default_root(x.dpy);
	}
	return x.dpy != NULL;
}

/* The top-level windows, topmost first (X lists them bottom to top). */
static unsigned int top_windows(XID **list)
{
	XID root, parent, *children = NULL;
	unsigned int n = 0, i;
	*list = NULL;
	pthread_mutex_lock(&x_lock);
	if (x_ready()) {
		void *old = x.set_handler(x_ignore);
		if (!x.query_tree(x.dpy, x.root, &root, &parent, &children, &n) || !(*list = malloc((n + 1) * sizeof(XID))))
			n = 0;
		for (i = 0; i < n; i++)
			(*list)[i] = children[n - 1 - i];
		if (children)
			x.free(children);
		x.set_handler(old);
	}
	pthread_mutex_unlock(&x_lock);
	return n;
}

EXPORT void *FindWindow(const char *className, const char *windowName)
{
	XID *list, found = 0;
	unsigned int n = top_windows(&list), i;
	pthread_mutex_lock(&x_lock);
	void *old = n ? x.set_handler(x_ignore) : NULL;
	for (i = 0; i < n && !found; i++) {
		char *name = NULL, *hint[2] = {NULL, NULL};
		int match = 1;
		if (windowName)
			match = x.fetch_name(x.dpy, list[i], &name) && name && !strcmp(name, windowName);
		if (match && className)
			match = x.class_hint(x.dpy, list[i], hint) && hint[1] && !strcmp(hint[1], className);
		if (match)
			found = list[i];
		if (name)
			x.free(name);
		if (hint[0])
			x.free(hint[0]);
		if (hint[1])
			x.free(hint[1]);
	}
	if (n)
		x.set_handler(old);
	pthread_mutex_unlock(&x_lock);
	free(list);
	return (void *)found;
}

typedef BOOL (*WNDENUMPROC)(void *window, void *lParam);

EXPORT BOOL EnumWindows(WNDENUMPROC proc, void *lParam)
{
	XID *list;
	unsigned int n = top_windows(&list), i;
	for (i = 0; i < n; i++)
		if (!proc((void *)list[i], lParam)) {
			free(list);
			set_error(0);
			return 0;
		}
	free(list);
	return 1;
}

/* ---- the WinForms side, through the Mono runtime this library is loaded in */

enum {
	M_FROMHANDLE, M_INVOKEREQUIRED, M_BEGININVOKE, M_HWND, M_HANDLE, M_DELEGATE, M_SETOBJECT, M_NEWDATA,
	M_SETDATA, M_GETFORMAT, M_FORMATNAME, M_SERIALIZE, M_DESERIALIZE, M_STREAM, M_TOARRAY, M_COUNT, M_ENUMERATOR,
	M_MOVENEXT, M_KEY, M_VALUE, M_OPENMUTEX, M_CLOSE, M_ISCOMPLETED, M_ENDINVOKE, M_METHODS
};
static const char *const method_names[M_METHODS][2] = {
	{"System.Windows.Forms", "System.Windows.Forms.Control:FromHandle(intptr)"},
	{"System.Windows.Forms", "System.Windows.Forms.Control:get_InvokeRequired()"},
	{"System.Windows.Forms", "System.Windows.Forms.Control:BeginInvoke(System.Delegate,object[])"},
	{"System.Windows.Forms", "System.Windows.Forms.Hwnd:ObjectFromWindow(intptr)"},
	{"System.Windows.Forms", "System.Windows.Forms.Hwnd:get_Handle()"},
	{"mscorlib", "System.Runtime.InteropServices.Marshal:GetDelegateForFunctionPointer(intptr,System.Type)"},
	{"System.Windows.Forms", "System.Windows.Forms.Clipboard:SetDataObject(object,bool)"},
	{"System.Windows.Forms", "System.Windows.Forms.DataObject:.ctor()"},
	{"System.Windows.Forms", "System.Windows.Forms.DataObject:SetData(string,bool,object)"},
	{"System.Windows.Forms", "System.Windows.Forms.DataFormats:GetFormat(int)"},
	{"System.Windows.Forms", "System.Windows.Forms.DataFormats/Format:get_Name()"},
	{"mscorlib", "System.Runtime.Serialization.Formatters.Binary.BinaryFormatter:Serialize(System.IO.Stream,object)"},
	{"mscorlib", "System.Runtime.Serialization.Formatters.Binary.BinaryFormatter:Deserialize(System.IO.Stream)"},
	{"mscorlib", "System.IO.MemoryStream:.ctor(byte[])"},
	{"mscorlib", "System.IO.MemoryStream:ToArray()"},
	{"System", "System.Collections.Specialized.ListDictionary:get_Count()"},
	{"System", "System.Collections.Specialized.ListDictionary:GetEnumerator()"},
	{"mscorlib", "System.Collections.IEnumerator:MoveNext()"},
	{"mscorlib", "System.Collections.IDictionaryEnumerator:get_Key()"},
	{"mscorlib", "System.Collections.IDictionaryEnumerator:get_Value()"},
	{"mscorlib", "System.Threading.Mutex:TryOpenExisting(string,System.Threading.Mutex&)"},
	{"mscorlib", "System.Threading.WaitHandle:Close()"},
	{"mscorlib", "System.IAsyncResult:get_IsCompleted()"},
	{"System.Windows.Forms", "System.Windows.Forms.Control:EndInvoke(System.IAsyncResult)"},
};
static struct {
	int state; /* 0 not yet, 1 ready, -1 not available */
	void *domain, *method[M_METHODS], *msg_class, *intptr_class, *byte_class, *object_class, *dataobject_class;
	void *formatter_class, *stream_class, *x11_vtable, *clipboard_field, *source_field;
	uint32_t delegate;
	void *(*attach)(void *);
	void (*detach)(void *);
	MonoObject *(*object_new)(void *, void *);
	void (*object_init)(MonoObject *);
	MonoObject *(*box)(void *, void *, void *);
	void *(*array_new)(void *, void *, uintptr_t);
	char *(*array_addr)(void *, int, uintptr_t);
	uintptr_t (*array_length)(void *);
	void (*array_set)(void *, void *, MonoObject *);
	MonoObject *(*string_new)(void *, const char *);
	void (*field_get)(MonoObject *, void *, void *);
	void (*static_get)(void *, void *, void *);
	void *(*virtual_method)(MonoObject *, void *);
	MonoObject *(*target)(uint32_t);
} mw;
static pthread_mutex_t mw_lock = PTHREAD_MUTEX_INITIALIZER;

static intptr_t deliver(intptr_t context, int32_t m, intptr_t w, intptr_t l);

static int mw_ready(void)
{
	pthread_mutex_lock(&mw_lock);
	if (mw.state == 0 && mono_ready()) {
		void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
		void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
		void *(*desc_new)(const char *, int) = dlsym(RTLD_DEFAULT, "mono_method_desc_new");
		void *(*desc_search)(void *, void *) = dlsym(RTLD_DEFAULT, "mono_method_desc_search_in_image");
		void (*desc_free)(void *) = dlsym(RTLD_DEFAULT, "mono_method_desc_free");
		void *(*current_domain)(void) = dlsym(RTLD_DEFAULT, "mono_domain_get");
		void *(*field)(void *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_get_field_from_name");
		void *(*vtable)(void *, void *) = dlsym(RTLD_DEFAULT, "mono_class_vtable");
		void *(*class_type)(void *) = dlsym(RTLD_DEFAULT, "mono_class_get_type");
		MonoObject *(*type_object)(void *, void *) = dlsym(RTLD_DEFAULT, "mono_type_get_object");
		void *(*intptr_class)(void) = dlsym(RTLD_DEFAULT, "mono_get_intptr_class");
		void *(*byte_class)(void) = dlsym(RTLD_DEFAULT, "mono_get_byte_class");
		void *(*object_class)(void) = dlsym(RTLD_DEFAULT, "mono_get_object_class");
		uint32_t (*gchandle)(MonoObject *, int) = dlsym(RTLD_DEFAULT, "mono_gchandle_new");
		void *swf = image_loaded ? image_loaded("System.Windows.Forms") : NULL, *corlib = swf ? image_loaded("mscorlib") : NULL;
		int i, ok;
		mw.attach = dlsym(RTLD_DEFAULT, "mono_thread_attach");
		mw.detach = dlsym(RTLD_DEFAULT, "mono_thread_detach");
		mw.object_new = dlsym(RTLD_DEFAULT, "mono_object_new");
		mw.object_init = dlsym(RTLD_DEFAULT, "mono_runtime_object_init");
		mw.box = dlsym(RTLD_DEFAULT, "mono_value_box");
		mw.array_new = dlsym(RTLD_DEFAULT, "mono_array_new");
		mw.array_addr = dlsym(RTLD_DEFAULT, "mono_array_addr_with_size");
		mw.array_length = dlsym(RTLD_DEFAULT, "mono_array_length");
		mw.array_set = dlsym(RTLD_DEFAULT, "mono_gc_wbarrier_set_arrayref");
		mw.string_new = dlsym(RTLD_DEFAULT, "mono_string_new");
		mw.field_get = dlsym(RTLD_DEFAULT, "mono_field_get_value");
		mw.static_get = dlsym(RTLD_DEFAULT, "mono_field_static_get_value");
		mw.virtual_method = dlsym(RTLD_DEFAULT, "mono_object_get_virtual_method");
		mw.target = dlsym(RTLD_DEFAULT, "mono_gchandle_get_target");
		ok = swf && corlib && class_from_name && desc_new && desc_search && desc_free && current_domain && field && vtable && class_type &&
			type_object && intptr_class && byte_class && object_class && gchandle && mw.attach && mw.detach && mw.object_new &&
			mw.object_init && mw.box && mw.array_new && mw.array_addr && mw.array_length && mw.array_set && mw.string_new &&
			mw.field_get && mw.static_get && mw.virtual_method && mw.target;
		for (i = 0; ok && i < M_METHODS; i++) {
			void *desc = desc_new(method_names[i][1], 1), *image = image_loaded(method_names[i][0]);
			mw.method[i] = desc && image ? desc_search(desc, image) : NULL;
			if (desc)
				desc_free(desc);
			ok = mw.method[i] != NULL;
		}
		if (ok) {
			void *x11 = class_from_name(swf, "System.Windows.Forms", "XplatUIX11");
			void *data = class_from_name(swf, "System.Windows.Forms", "ClipboardData");
			void *wndproc = class_from_name(swf, "System.Windows.Forms", "XplatUIX11/WndProcDelegate");
			mw.domain = current_domain(); /* the application domain of the windows (a test runner's, say) */
			mw.msg_class = class_from_name(swf, "System.Windows.Forms", "Msg");
			mw.dataobject_class = class_from_name(swf, "System.Windows.Forms", "DataObject");
			mw.formatter_class = class_from_name(corlib, "System.Runtime.Serialization.Formatters.Binary", "BinaryFormatter");
			mw.stream_class = class_from_name(corlib, "System.IO", "MemoryStream");
			mw.intptr_class = intptr_class();
			mw.byte_class = byte_class();
			mw.object_class = object_class();
			mw.x11_vtable = x11 ? vtable(mw.domain, x11) : NULL;
			mw.clipboard_field = x11 ? field(x11, "Clipboard") : NULL;
			mw.source_field = data ? field(data, "source_data") : NULL;
			ok = mw.msg_class && mw.dataobject_class && mw.formatter_class && mw.stream_class && mw.x11_vtable && mw.clipboard_field && mw.source_field && wndproc;
			if (ok) {
				/* the delivery on the window's thread: a delegate of WinForms' own WndProcDelegate type over deliver() */
				void *fn = (void *)deliver, *args[2] = {&fn, type_object(mw.domain, class_type(wndproc))};
				MonoObject *exc = NULL, *d = mono.invoke(mw.method[M_DELEGATE], NULL, args, &exc);
				ok = d && !exc;
				if (ok)
					mw.delegate = gchandle(d, 0);
			}
		}
		mw.state = ok ? 1 : -1;
	}
	pthread_mutex_unlock(&mw_lock);
	return mw.state == 1;
}

/* A WinForms/runtime method; *failed is set when it threw. */
static MonoObject *call(int method, void *obj, void **args, int *failed)
{
	MonoObject *exc = NULL, *r = mono.invoke(mw.method[method], obj, args, &exc);
	if (exc && failed)
		*failed = 1;
	return exc ? NULL : r;
}

/* An interface method on the object's own class. */
static MonoObject *call_virtual(int method, MonoObject *obj)
{
	MonoObject *exc = NULL, *r = mono.invoke(mw.virtual_method(obj, mw.method[method]), obj, NULL, &exc);
	return exc ? NULL : r;
}

static MonoObject *new_object(void *klass)
{
	MonoObject *o = mw.object_new(mw.domain, klass);
	if (o)
		mw.object_init(o);
	return o;
}

/* The WinForms window handle of this process for an X window (a top-level window's frame or the window itself), else NULL. */
static void *local_window(void *window)
{
	void *args[1] = {&window};
	MonoObject *hwnd = window ? call(M_HWND, NULL, args, NULL) : NULL, *h = hwnd ? call(M_HANDLE, hwnd, NULL, NULL) : NULL;
	return h ? *(void **)mono.unbox(h) : NULL;
}

static MonoObject *control_of(void *handle)
{
	void *args[1] = {&handle};
	return call(M_FROMHANDLE, NULL, args, NULL);
}

/* ---- the clipboard of this process as bytes (WinForms' table of format id -> data, serialized), and back */

static pthread_mutex_t clip_lock = PTHREAD_MUTEX_INITIALIZER;
static unsigned char *clip_seen; /* the clipboard this process last exchanged with another */
static uint32_t clip_seen_size;

static int same_bytes(const unsigned char *a, uint32_t na, const unsigned char *b, uint32_t nb)
{
	return na == nb && (na == 0 || memcmp(a, b, na) == 0);
}

static unsigned char *clip_get(uint32_t *size)
{
	MonoObject *data = NULL, *table = NULL, *count, *stream, *formatter, *array;
	unsigned char *bytes = NULL;
	int failed = 0;
	*size = 0;
	mw.static_get(mw.x11_vtable, mw.clipboard_field, &data);
	if (data)
		mw.field_get(data, mw.source_field, &table);
	count = table ? call(M_COUNT, table, NULL, NULL) : NULL;
	if (!count || *(int32_t *)mono.unbox(count) == 0 || !(stream = mw.object_new(mw.domain, mw.stream_class)) || !(formatter = mw.object_new(mw.domain, mw.formatter_class)))
		return NULL;
	mw.object_init(stream);
	mw.object_init(formatter);
	void *args[2] = {stream, table};
	call(M_SERIALIZE, formatter, args, &failed);
	array = failed ? NULL : call(M_TOARRAY, stream, NULL, NULL);
	if (array && (*size = (uint32_t)mw.array_length(array)) && (bytes = malloc(*size)))
		memcpy(bytes, mw.array_addr(array, 1, 0), *size);
	else
		*size = 0;
	return bytes;
}

/* Sets the clipboard of this process to the formats in bytes (as the program sets it: a DataObject, not copied). */
static void clip_set(const unsigned char *bytes, uint32_t size)
{
	void *array = mw.array_new(mw.domain, mw.byte_class, size), *args[3];
	MonoObject *stream = mw.object_new(mw.domain, mw.stream_class), *formatter = mw.object_new(mw.domain, mw.formatter_class);
	MonoObject *table, *entries, *object;
	uint8_t no = 0;
	int failed = 0;
	if (!array || !stream || !formatter || !(object = new_object(mw.dataobject_class)))
		return;
	memcpy(mw.array_addr(array, 1, 0), bytes, size);
	args[0] = array;
	call(M_STREAM, stream, args, &failed);
	mw.object_init(formatter);
	args[0] = stream;
	table = failed ? NULL : call(M_DESERIALIZE, formatter, args, NULL);
	entries = table ? call(M_ENUMERATOR, table, NULL, NULL) : NULL;
	while (entries) {
		MonoObject *more = call_virtual(M_MOVENEXT, entries), *key, *value, *format, *name = NULL;
		int32_t id;
		if (!more || !*(uint8_t *)mono.unbox(more))
			break;
		key = call_virtual(M_KEY, entries);
		value = call_virtual(M_VALUE, entries);
		if (!key)
			continue;
		id = *(int32_t *)mono.unbox(key);
		args[0] = &id;
		format = call(M_GETFORMAT, NULL, args, NULL);
		if (format)
			name = call(M_FORMATNAME, format, NULL, NULL);
		else if (id > 0) {
			/* a format this process has not used yet: its name is the display's atom name */
			char *atom = NULL;
			pthread_mutex_lock(&x_lock);
			if (x_ready()) {
				void *old = x.set_handler(x_ignore);
				atom = x.atom_name(x.dpy, (XID)id);
				x.set_handler(old);
			}
			if (atom) {
				name = mw.string_new(mw.domain, atom);
				x.free(atom);
			}
			pthread_mutex_unlock(&x_lock);
		}
		if (!name)
			continue;
		args[0] = name;
		args[1] = &no;
		args[2] = value;
		call(M_SETDATA, object, args, NULL);
	}
	args[0] = object;
	args[1] = &no;
	call(M_SETOBJECT, NULL, args, NULL);
}

/* ---- delivery on the window's thread (called there by Control.BeginInvoke through the WndProcDelegate over deliver()) */

struct delivery {
	void *handle;
	uint32_t msg;
	intptr_t wParam, lParam, result;
	int post, remote;
	const unsigned char *clip; /* remote: the sender's clipboard, set here first */
	uint32_t clip_size;
	unsigned char *back;       /* remote: the clipboard set while handling the message, for the sender */
	uint32_t back_size;
};

static intptr_t deliver(intptr_t context, int32_t m, intptr_t w, intptr_t l)
{
	struct delivery *d = (struct delivery *)context;
	unsigned char *before = NULL, *after;
	uint32_t before_size = 0, after_size;
	MonoObject *r;
	if (d->post) {
		call_xplatui(mono.post, d->handle, d->msg, d->wParam, d->lParam);
		free(d);
		return 0;
	}
	if (d->remote) {
		pthread_mutex_lock(&clip_lock);
		before = clip_get(&before_size);
		/* the sender's clipboard, unless it is what this process has (or last exchanged) already */
		if (d->clip_size && !same_bytes(d->clip, d->clip_size, before, before_size) && !same_bytes(d->clip, d->clip_size, clip_seen, clip_seen_size)) {
			clip_set(d->clip, d->clip_size);
			free(before);
			before = clip_get(&before_size);
		}
		pthread_mutex_unlock(&clip_lock);
	}
	r = call_xplatui(mono.send, d->handle, d->msg, d->wParam, d->lParam);
	d->result = r ? *(intptr_t *)mono.unbox(r) : 0;
	if (d->remote) {
		pthread_mutex_lock(&clip_lock);
		after = clip_get(&after_size);
		if (!same_bytes(before, before_size, after, after_size)) {
			d->back = after;
			d->back_size = after_size;
		} else
			free(after);
		free(clip_seen);
		clip_seen_size = d->back ? d->back_size : d->clip_size;
		if ((clip_seen = clip_seen_size ? malloc(clip_seen_size) : NULL))
			memcpy(clip_seen, d->back ? d->back : d->clip, clip_seen_size);
		pthread_mutex_unlock(&clip_lock);
		free(before);
	}
	return d->result;
}

/* Runs the delivery on the thread of the control's window: waits for its result, or (post) queues it there. */
static intptr_t deliver_on(MonoObject *control, struct delivery *d)
{
	void *args[2], *ptr = d;
	int32_t zero = 0;
	intptr_t none = 0;
	void *array = mw.array_new(mw.domain, mw.object_class, 4);
	MonoObject *r;
	int failed = 0;
	MonoObject *items[4] = {mw.box(mw.domain, mw.intptr_class, &ptr), mw.box(mw.domain, mw.msg_class, &zero), mw.box(mw.domain, mw.intptr_class, &none), mw.box(mw.domain, mw.intptr_class, &none)};
	for (int i = 0; i < 4; i++)
		mw.array_set(array, mw.array_addr(array, sizeof(void *), i), items[i]);
	args[0] = mw.target(mw.delegate);
	args[1] = array;
	r = call(M_BEGININVOKE, control, args, &failed);
	if (d->post)
		return !failed;
	/* Windows ends a thread's windows with the thread; here a window outlives a thread that no longer takes messages (a
	 * worker that made it and went idle): after 10 s such a window answers 0, as a window gone would */
	for (int waited = 0; r && waited < 10000; waited += 10) {
		MonoObject *done = call_virtual(M_ISCOMPLETED, r);
		if (done && *(uint8_t *)mono.unbox(done)) {
			void *end[1] = {r};
			r = call(M_ENDINVOKE, control, end, NULL);
			return r ? *(intptr_t *)mono.unbox(r) : 0;
		}
		usleep(10000);
	}
	return 0;
}

/* ---- a thread waiting for the answer of another process handles, meanwhile, the messages sent to its windows (as a
 * thread waiting in SendMessage does on Windows): a message for a window of this process is first offered to the
 * waiting threads; the one owning the window delivers it, else it goes through the window's message queue. */

struct waiter {
	int wake[2];
	struct delivery *offer;
	int answer; /* 1 delivered, -1 not this thread's window */
	struct waiter *next;
};
static struct waiter *waiters;
static pthread_mutex_t wait_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t wait_cond = PTHREAD_COND_INITIALIZER;

static int offer_to_waiters(struct delivery *d)
{
	struct waiter *w, *tried[16];
	int n = 0, i, taken = 0;
	pthread_mutex_lock(&wait_lock);
	while (!taken && n < 16) {
		for (w = waiters; w; w = w->next) {
			for (i = 0; i < n && tried[i] != w; i++)
				;
			if (i == n && !w->offer)
				break;
		}
		if (!w)
			break;
		tried[n++] = w;
		w->offer = d;
		w->answer = 0;
		if (write(w->wake[1], "", 1) == 1)
			while (w->answer == 0)
				pthread_cond_wait(&wait_cond, &wait_lock);
		taken = w->answer == 1;
		w->offer = NULL;
		pthread_cond_broadcast(&wait_cond);
	}
	pthread_mutex_unlock(&wait_lock);
	return taken;
}

/* On the waiting thread: delivers the offered message if its window is this thread's. */
static void take_offer(struct waiter *w)
{
	struct delivery *d;
	MonoObject *control, *other;
	int answer = -1;
	char c;
	if (read(w->wake[0], &c, 1) != 1)
		return;
	pthread_mutex_lock(&wait_lock);
	d = w->offer;
	pthread_mutex_unlock(&wait_lock);
	if (!d)
		return;
	control = control_of(d->handle);
	other = control ? call(M_INVOKEREQUIRED, control, NULL, NULL) : NULL;
	if (other && !*(uint8_t *)mono.unbox(other)) {
		deliver((intptr_t)d, 0, 0, 0);
		answer = 1;
	}
	pthread_mutex_lock(&wait_lock);
	w->answer = answer;
	pthread_cond_broadcast(&wait_cond);
	pthread_mutex_unlock(&wait_lock);
}

static void wait_begin(struct waiter *w)
{
	if (pipe2(w->wake, O_CLOEXEC) != 0) {
		w->wake[0] = w->wake[1] = -1;
		return;
	}
	pthread_mutex_lock(&wait_lock);
	w->next = waiters;
	waiters = w;
	pthread_mutex_unlock(&wait_lock);
}

static void wait_end(struct waiter *w)
{
	struct waiter **p;
	if (w->wake[0] < 0)
		return;
	pthread_mutex_lock(&wait_lock);
	for (p = &waiters; *p && *p != w; p = &(*p)->next)
		;
	if (*p)
		*p = w->next;
	if (w->offer && !w->answer)
		w->answer = -1;
	pthread_cond_broadcast(&wait_cond);
	while (w->offer)
		pthread_cond_wait(&wait_cond, &wait_lock);
	pthread_mutex_unlock(&wait_lock);
	close(w->wake[0]);
	close(w->wake[1]);
}

/* Waits for the other process's answer on fd, delivering what is offered meanwhile. */
static int wait_answer(int fd, struct waiter *w)
{
	for (;;) {
		struct pollfd p[2] = {{fd, POLLIN, 0}, {w ? w->wake[0] : -1, POLLIN, 0}};
		int n = poll(p, w && w->wake[0] >= 0 ? 2 : 1, -1);
		if (n < 0 && errno == EINTR)
			continue;
		if (n < 0)
			return 0;
		if (p[0].revents)
			return 1;
		if (p[1].revents & POLLIN)
			take_offer(w);
	}
}

static void *ipc_domain; /* the application domain that first used the window functions */

/* ---- other processes: a request on the socket of each in turn, answered by the one owning the window (or the mutex) */

#define IPC_SEND 1
#define IPC_POST 2
#define IPC_MUTEX 3
struct ipc_request { int32_t op, msg; int64_t window, wParam, lParam; uint32_t size; }; /* + size bytes: clipboard or mutex name */
struct ipc_reply { int32_t handled; int64_t result; uint32_t size; };                 /* + size bytes: clipboard */

static socklen_t ipc_address(long pid, struct sockaddr_un *a)
{
	const char *display = getenv("DISPLAY");
	int n;
	memset(a, 0, sizeof *a);
	a->sun_family = AF_UNIX;
	n = snprintf(a->sun_path + 1, sizeof a->sun_path - 1, "winstub-%s-%ld", display ? display : "", pid);
	return (socklen_t)(offsetof(struct sockaddr_un, sun_path) + 1 + n);
}

static int io_all(int fd, void *buf, size_t n, int writing)
{
	char *p = buf;
	while (n > 0) {
		ssize_t k = writing ? send(fd, p, n, MSG_NOSIGNAL) : recv(fd, p, n, 0);
		if (k < 0 && errno == EINTR)
			continue;
		if (k <= 0)
			return 0;
		p += k;
		n -= (size_t)k;
	}
	return 1;
}

/* The other processes of this display that listen (from the kernel's list of local sockets). */
static int ipc_peers(long *pids, int max)
{
	char line[512], prefix[160];
	const char *display = getenv("DISPLAY");
	int n = 0, i;
	FILE *f = fopen("/proc/net/unix", "r");
	snprintf(prefix, sizeof prefix, "@winstub-%s-", display ? display : "");
	while (f && n < max && fgets(line, sizeof line, f)) {
		char *p = strstr(line, prefix);
		long pid;
		if (!p || sscanf(p + strlen(prefix), "%ld", &pid) != 1 || pid == (long)getpid())
			continue;
		for (i = 0; i < n && pids[i] != pid; i++)
			;
		if (i == n)
			pids[n++] = pid;
	}
	if (f)
		fclose(f);
	return n;
}

/* Asks the other processes in turn; 1 with the reply (and its bytes, malloc'd) of the one that handled it. */
static int ipc_ask(struct ipc_request *rq, const void *data, struct ipc_reply *rp, unsigned char **back)
{
	long pids[64];
	int n = ipc_peers(pids, 64), i, answered = 0;
	struct waiter w = {{-1, -1}, NULL, 0, NULL};
	if (rq->op == IPC_SEND && n > 0)
		wait_begin(&w);
	for (i = 0; i < n && !answered; i++) {
		struct sockaddr_un a;
		socklen_t len = ipc_address(pids[i], &a);
		int fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0), ok = 0;
		*back = NULL;
		if (fd >= 0 && connect(fd, (struct sockaddr *)&a, len) == 0 && io_all(fd, rq, sizeof *rq, 1) && io_all(fd, (void *)data, rq->size, 1) &&
			wait_answer(fd, rq->op == IPC_SEND ? &w : NULL) && io_all(fd, rp, sizeof *rp, 0))
			ok = !rp->size || ((*back = malloc(rp->size)) && io_all(fd, *back, rp->size, 0));
		if (fd >= 0)
			close(fd);
		answered = ok && rp->handled;
		if (!answered) {
			free(*back);
			*back = NULL;
		}
	}
	if (rq->op == IPC_SEND && n > 0)
		wait_end(&w);
	return answered;
}

/* One request from another process, on a thread of its own (attached to the runtime). */
static void *ipc_serve(void *arg)
{
	int fd = (int)(intptr_t)arg;
	struct ipc_request rq;
	struct ipc_reply rp = {0, 0, 0};
	unsigned char *data = NULL, *back = NULL;
	void *(*attach)(void *) = dlsym(RTLD_DEFAULT, "mono_thread_attach");
	void *thread = NULL;
	if (io_all(fd, &rq, sizeof rq, 0) && rq.size < (64u << 20) && (data = malloc(rq.size + 1)) && io_all(fd, data, rq.size, 0) && attach && ipc_domain &&
		(thread = attach(ipc_domain)) && mw_ready()) {
		if (rq.op == IPC_MUTEX) {
			MonoObject *mutex = NULL;
			void *args[2];
			data[rq.size] = 0;
			args[0] = mw.string_new(mw.domain, (char *)data);
			args[1] = &mutex;
			MonoObject *found = call(M_OPENMUTEX, NULL, args, NULL);
			rp.handled = found && *(uint8_t *)mono.unbox(found);
			if (mutex)
				call(M_CLOSE, mutex, NULL, NULL);
			rp.result = rp.handled;
		} else {
			void *handle = local_window((void *)(intptr_t)rq.window);
			MonoObject *control = handle ? control_of(handle) : NULL;
			rp.handled = handle != NULL;
			if (handle && !control && rq.op == IPC_POST)
				rp.result = call_xplatui(mono.post, handle, (uint32_t)rq.msg, (intptr_t)rq.wParam, (intptr_t)rq.lParam) != NULL;
			if (control) {
				struct delivery *d = calloc(1, sizeof *d);
				if (d) {
					d->handle = handle;
					d->msg = (uint32_t)rq.msg;
					d->wParam = (intptr_t)rq.wParam;
					d->lParam = (intptr_t)rq.lParam;
					d->post = rq.op == IPC_POST;
					d->remote = 1;
					d->clip = data;
					d->clip_size = rq.size;
					rp.result = !d->post && offer_to_waiters(d) ? d->result : deliver_on(control, d);
					if (!d->post) {
						back = d->back;
						rp.size = d->back_size;
						free(d);
					}
				}
			}
		}
	}
	if (thread)
		mw.detach(thread);
	if (io_all(fd, &rp, sizeof rp, 1))
		io_all(fd, back, rp.size, 1);
	close(fd);
	free(data);
	free(back);
	return NULL;
}

static void *ipc_listen(void *arg)
{
	int server = (int)(intptr_t)arg;
	for (;;) {
		pthread_t t;
		int fd = accept4(server, NULL, NULL, SOCK_CLOEXEC);
		if (fd < 0) {
			if (errno != EINTR)
				usleep(100000);
			continue;
		}
		if (pthread_create(&t, NULL, ipc_serve, (void *)(intptr_t)fd) == 0)
			pthread_detach(t);
		else
			close(fd);
	}
	return NULL;
}

/* ---- named mutexes: the runtime's creation of a System.Threading.Mutex, asking the other processes first */

static void *(*mutex_create_runtime)(uint8_t, const uint16_t *, int32_t, uint8_t *, void *);

static void *mutex_create(uint8_t owned, const uint16_t *name, int32_t length, uint8_t *created)
{
	char error[256] = {0}; /* the runtime's MonoError, left clear */
	void *handle = mutex_create_runtime(owned, name, length, created, error);
	if (handle && name && *created) {
		char utf8[1024];
		int32_t i;
		size_t n = 0;
		struct ipc_request rq = {IPC_MUTEX, 0, 0, 0, 0, 0};
		struct ipc_reply rp;
		unsigned char *back = NULL;
		for (i = 0; i < length && n + 4 < sizeof utf8; i++) {
			uint16_t c = name[i];
			if (c < 0x80)
				utf8[n++] = (char)c;
			else if (c < 0x800) {
				utf8[n++] = (char)(0xc0 | c >> 6);
				utf8[n++] = (char)(0x80 | (c & 0x3f));
			} else {
				utf8[n++] = (char)(0xe0 | c >> 12);
				utf8[n++] = (char)(0x80 | ((c >> 6) & 0x3f));
				utf8[n++] = (char)(0x80 | (c & 0x3f));
			}
		}
		rq.size = (uint32_t)n;
		if (ipc_ask(&rq, utf8, &rp, &back))
			*created = 0;
		free(back);
	}
	return handle;
}

/* Listens for the other processes' requests, and hooks the runtime's named mutexes (once, at the first window function). */
static void ipc_init(void)
{
	struct sockaddr_un a;
	socklen_t len = ipc_address((long)getpid(), &a);
	int server = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
	pthread_t t;
	void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
	void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
	void *(*method_from_name)(void *, const char *, int) = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
	void *(*lookup)(void *) = dlsym(RTLD_DEFAULT, "mono_lookup_internal_call");
	/* registered as the runtime's own (cooperative) call: a foreign one runs in a GC-safe state, and the runtime's
	 * mutex creation, taking its locks from there, aborts the process when another thread holds them */
	void (*add)(const char *, const void *) = dlsym(RTLD_DEFAULT, "mono_add_internal_call_internal");
	void *corlib = image_loaded ? image_loaded("mscorlib") : NULL;
	void *mutex = corlib && class_from_name ? class_from_name(corlib, "System.Threading", "Mutex") : NULL;
	void *create = mutex && method_from_name ? method_from_name(mutex, "CreateMutex_icall", 4) : NULL;
	void *(*current_domain)(void) = dlsym(RTLD_DEFAULT, "mono_domain_get");
	ipc_domain = current_domain ? current_domain() : NULL;
	if (server >= 0 && (bind(server, (struct sockaddr *)&a, len) != 0 || listen(server, 16) != 0 || pthread_create(&t, NULL, ipc_listen, (void *)(intptr_t)server) != 0))
		close(server);
	else if (server >= 0)
		pthread_detach(t);
	if (create && lookup && add && (mutex_create_runtime = lookup(create)))
		add("System.Threading.Mutex::CreateMutex_icall", (const void *)mutex_create);
}

static void ipc_start(void)
{
	static pthread_once_t once = PTHREAD_ONCE_INIT;
	pthread_once(&once, ipc_init);
}

/* ---- SendMessage / PostMessage */

static intptr_t send_message(void *window, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
	void *handle = window;
	MonoObject *r, *control;
	if (!mono_ready()) {
		set_error(ERROR_INVALID_WINDOW_HANDLE);
		return 0;
	}
	ipc_start();
	if (window && mw_ready()) {
		if (!(handle = local_window(window))) {
			struct ipc_request rq = {IPC_SEND, (int32_t)msg, (int64_t)(intptr_t)window, wParam, lParam, 0};
			struct ipc_reply rp;
			unsigned char *clip, *back = NULL;
			int answered;
			pthread_mutex_lock(&clip_lock);
			clip = clip_get(&rq.size);
			pthread_mutex_unlock(&clip_lock);
			answered = ipc_ask(&rq, clip, &rp, &back);
			if (answered) {
				/* what the other process set on the clipboard while handling the message */
				pthread_mutex_lock(&clip_lock);
				free(clip_seen);
				if (rp.size) {
					clip_set(back, rp.size);
					clip_seen = back;
					clip_seen_size = rp.size;
					back = NULL;
				} else {
					clip_seen = clip;
					clip_seen_size = rq.size;
					clip = NULL;
				}
				pthread_mutex_unlock(&clip_lock);
			}
			free(clip);
			free(back);
			if (answered)
				return (intptr_t)rp.result;
			handle = window; /* no process has it */
		} else if ((control = control_of(handle))) {
			MonoObject *other = call(M_INVOKEREQUIRED, control, NULL, NULL);
			if (other && *(uint8_t *)mono.unbox(other)) {
				struct delivery d = {handle, msg, wParam, lParam, 0, 0, 0, NULL, 0, NULL, 0};
				return offer_to_waiters(&d) ? d.result : deliver_on(control, &d);
			}
		}
	}
	r = call_xplatui(mono.send, handle, msg, wParam, lParam);
	return r ? *(intptr_t *)mono.unbox(r) : 0;
}

static BOOL post_message(void *window, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
	void *handle = window;
	MonoObject *r;
	if (!mono_ready()) {
		set_error(ERROR_INVALID_WINDOW_HANDLE);
		return 0;
	}
	ipc_start();
	if (window && mw_ready() && !(handle = local_window(window))) {
		struct ipc_request rq = {IPC_POST, (int32_t)msg, (int64_t)(intptr_t)window, wParam, lParam, 0};
		struct ipc_reply rp;
		unsigned char *back = NULL;
		if (ipc_ask(&rq, NULL, &rp, &back)) {
			free(back);
			return (BOOL)rp.result;
		}
		handle = window;
	}
	r = call_xplatui(mono.post, handle, msg, wParam, lParam);
	return r ? *(uint8_t *)mono.unbox(r) != 0 : 0;
}

/* Registered window messages are numbered from the display's atoms (0xC000 + atom, as Windows numbers them from its
 * atom table), so every process on the display numbers a name alike; without a display, in this process: 0xC000 up. */
static char *message_names[0x4000];
static int message_count;
static pthread_mutex_t message_lock = PTHREAD_MUTEX_INITIALIZER;

EXPORT uint32_t RegisterWindowMessage(const char *name)
{
	int i;
	uint32_t id = 0;
	if (name == NULL || *name == 0)
		return 0;
	ipc_start();
	pthread_mutex_lock(&x_lock);
	id = x_ready() ? (uint32_t)x.intern(x.dpy, name, 0) : 0;
	pthread_mutex_unlock(&x_lock);
	if (id)
		return id < 0x4000 ? 0xC000 + id : 0;
	pthread_mutex_lock(&message_lock);
	for (i = 0; i < message_count && strcmp(message_names[i], name) != 0; i++)
		;
	if (i < message_count)
		id = 0xC000 + i;
	else if (message_count < 0x4000) {
		message_names[message_count] = strdup(name);
		id = 0xC000 + message_count++;
	}
	pthread_mutex_unlock(&message_lock);
	return id;
}

/* ---------------------------------------------------------------- file versions (version) */

/* Reads the file's version resource (RT_VERSION in the PE resource section): the block and its size. */
static unsigned char *read_version_block(const char *fileName, uint32_t *size)
{
	char path[PATH_MAX];
	unsigned char *file = NULL, *block = NULL;
	long len;
	FILE *f;
	native_path(fileName ? fileName : "", path, sizeof path);
	f = fopen(path, "rb");
	if (!f) {
		set_error(ERROR_FILE_NOT_FOUND);
		return NULL;
	}
	fseek(f, 0, SEEK_END);
	len = ftell(f);
	fseek(f, 0, SEEK_SET);
	if (len > 0 && len < (256L << 20) && (file = malloc(len)) && fread(file, 1, len, f) == (size_t)len) {
		uint32_t pe = len > 0x40 ? rd32(file + 0x3c) : 0;
		set_error(ERROR_RESOURCE_TYPE_NOT_FOUND);
		if (file[0] == 'M' && file[1] == 'Z' && pe + 24 < (uint32_t)len && !memcmp(file + pe, "PE\0\0", 4)) {
			uint16_t sections = rd16(file + pe + 6), optSize = rd16(file + pe + 20);
			const unsigned char *opt = file + pe + 24, *sec = opt + optSize;
			uint16_t magic = rd16(opt);
			uint32_t ddOff = magic == 0x20b ? 112 : 96;
			if ((size_t)(sec - file) + 40u * sections <= (size_t)len && optSize >= ddOff + 24) {
				uint32_t resRva = rd32(opt + ddOff + 16), i;
				long resOff = -1, resBase = 0;
				for (i = 0; i < sections; i++) {
					const unsigned char *s = sec + 40 * i;
					uint32_t va = rd32(s + 12), vsize = rd32(s + 8), raw = rd32(s + 20), rsize = rd32(s + 16);
					if (resRva >= va && resRva < va + (vsize > rsize ? vsize : rsize)) {
						resBase = (long)raw - (long)va;
						resOff = (long)resRva + resBase;
					}
				}
				if (resRva && resOff > 0 && resOff + 16 <= len) {
					/* type directory -> RT_VERSION (16) -> first name -> first language -> data entry */
					const unsigned char *dir = file + resOff;
					uint32_t off = 0, level, k;
					int found = 0;
					for (level = 0; level < 3; level++) {
						uint16_t count = rd16(dir + 12) + rd16(dir + 14);
						found = 0;
						for (k = 0; k < count; k++) {
							const unsigned char *e = dir + 16 + 8 * k;
							if ((size_t)(e - file) + 8 > (size_t)len)
								break;
							if (level == 0 && rd32(e) != 16)
								continue;
							off = rd32(e + 4);
							found = 1;
							break;
						}
						if (!found)
							break;
						if (level < 2) {
							if (!(off & 0x80000000u) || resOff + (off & 0x7fffffffu) + 16 > len) {
								found = 0;
								break;
							}
							dir = file + resOff + (off & 0x7fffffffu);
						}
					}
					if (found && !(off & 0x80000000u) && resOff + off + 16 <= len) {
						const unsigned char *data = file + resOff + off;
						long dataOff = (long)rd32(data) + resBase;
						uint32_t dataSize = rd32(data + 4);
						if (dataOff > 0 && dataOff + (long)dataSize <= len && (block = malloc(dataSize))) {
							memcpy(block, file + dataOff, dataSize);
							*size = dataSize;
							set_error(0);
						}
					}
				}
			}
		}
	} else
		set_error(ERROR_BAD_EXE_FORMAT);
	free(file);
	fclose(f);
	return block;
}

EXPORT uint32_t GetFileVersionInfoSize(const char *fileName, uint32_t *handle)
{
	uint32_t size = 0;
	unsigned char *block = read_version_block(fileName, &size);
	if (handle)
		*handle = 0;
	free(block);
	return block ? size : 0;
}

EXPORT BOOL GetFileVersionInfo(const char *fileName, uint32_t handle, uint32_t len, void *data)
{
	uint32_t size = 0;
	unsigned char *block = read_version_block(fileName, &size);
	if (!block)
		return 0;
	if (!data) {
		free(block);
		set_error(ERROR_INVALID_PARAMETER);
		return 0;
	}
	memcpy(data, block, size < len ? size : len);
	free(block);
	return 1;
}

/* The root ("\") of a version block: its VS_FIXEDFILEINFO. */
EXPORT BOOL VerQueryValue(const void *block, const char *subBlock, void **buffer, uint32_t *len)
{
	const unsigned char *b = block;
	if (!b || !subBlock || strcmp(subBlock, "\\") != 0 || !buffer || !len) {
		set_error(ERROR_RESOURCE_TYPE_NOT_FOUND);
		return 0;
	}
	/* VS_VERSIONINFO: wLength, wValueLength, wType, L"VS_VERSION_INFO\0", padding to 32 bits, VS_FIXEDFILEINFO */
	uint16_t valueLength = rd16(b + 2);
	const unsigned char *value = b + 40;
	if (valueLength < 52 || rd32(value) != 0xFEEF04BDu) {
		set_error(ERROR_RESOURCE_TYPE_NOT_FOUND);
		return 0;
	}
	*buffer = (void *)value;
	*len = valueLength;
	return 1;
}

/* ---------------------------------------------------------------- special folders (shell32) */

/* An XDG user folder (from ~/.config/user-dirs.dirs, as xdg-user-dir reads it), or $HOME/<fallback>. */
static void xdg_dir(const char *key, const char *fallback, char *out, size_t size)
{
	const char *home = getenv("HOME");
	char conf[PATH_MAX], line[PATH_MAX];
	FILE *f;
	if (!home)
		home = "/";
	snprintf(out, size, "%s/%s", home, fallback);
	snprintf(conf, sizeof conf, "%s/user-dirs.dirs", getenv("XDG_CONFIG_HOME") ? getenv("XDG_CONFIG_HOME") : "");
	if (!getenv("XDG_CONFIG_HOME"))
		snprintf(conf, sizeof conf, "%s/.config/user-dirs.dirs", home);
	f = fopen(conf, "r");
	if (!f)
		return;
	while (fgets(line, sizeof line, f)) {
		size_t kl = strlen(key);
		if (!strncmp(line, key, kl) && line[kl] == '=') {
			char *v = line + kl + 1, *end;
			if (*v == '"')
				v++;
			end = strpbrk(v, "\"\n");
			if (end)
				*end = 0;
			if (!strncmp(v, "$HOME", 5))
				snprintf(out, size, "%s%s", home, v + 5);
			else if (*v == '/')
				snprintf(out, size, "%s", v);
		}
	}
	fclose(f);
}

static void make_dirs(const char *path)
{
	char tmp[PATH_MAX];
	char *p;
	snprintf(tmp, sizeof tmp, "%s", path);
	for (p = tmp + 1; *p; p++)
		if (*p == '/') {
			*p = 0;
			mkdir(tmp, 0755);
			*p = '/';
		}
	mkdir(tmp, 0755);
}

/* The folder a CSIDL names, as Mono's Environment.GetFolderPath places it; the all-users ("common") media folders are
 * under the XDG public share, as Windows keeps them under the Public profile. Writes at most MAX_PATH (260) bytes. */
EXPORT BOOL SHGetSpecialFolderPath(void *owner, char *path, int folder, BOOL create)
{
	char dir[PATH_MAX], base[PATH_MAX];
	const char *home = getenv("HOME") ? getenv("HOME") : "/";
	switch (folder & 0xff) {
	case 0x00: case 0x10: xdg_dir("XDG_DESKTOP_DIR", "Desktop", dir, sizeof dir); break;
	case 0x05: snprintf(dir, sizeof dir, "%s", home); break;
	case 0x0d: xdg_dir("XDG_MUSIC_DIR", "Music", dir, sizeof dir); break;
	case 0x0e: xdg_dir("XDG_VIDEOS_DIR", "Videos", dir, sizeof dir); break;
	case 0x27: xdg_dir("XDG_PICTURES_DIR", "Pictures", dir, sizeof dir); break;
	case 0x1a: snprintf(dir, sizeof dir, "%s", getenv("XDG_CONFIG_HOME") ? getenv("XDG_CONFIG_HOME") : ""); if (!dir[0]) snprintf(dir, sizeof dir, "%s/.config", home); break;
	case 0x1c: snprintf(dir, sizeof dir, "%s", getenv("XDG_DATA_HOME") ? getenv("XDG_DATA_HOME") : ""); if (!dir[0]) snprintf(dir, sizeof dir, "%s/.local/share", home); break;
	case 0x23: snprintf(dir, sizeof dir, "/usr/share"); break;
	case 0x2e: xdg_dir("XDG_PUBLICSHARE_DIR", "Public", dir, sizeof dir); break;
	case 0x35: xdg_dir("XDG_PUBLICSHARE_DIR", "Public", base, sizeof base); snprintf(dir, sizeof dir, "%s/Music", base); break;
	case 0x36: xdg_dir("XDG_PUBLICSHARE_DIR", "Public", base, sizeof base); snprintf(dir, sizeof dir, "%s/Pictures", base); break;
	case 0x37: xdg_dir("XDG_PUBLICSHARE_DIR", "Public", base, sizeof base); snprintf(dir, sizeof dir, "%s/Videos", base); break;
	default:
		if (path)
			path[0] = 0;
		set_error(ERROR_INVALID_PARAMETER);
		return 0;
	}
	if (create)
		make_dirs(dir);
	if (!path)
		return 0;
	if (access(dir, F_OK) != 0) {
		path[0] = 0;
		set_error(ERROR_PATH_NOT_FOUND);
		return 0;
	}
	snprintf(path, 260, "%s", dir);
	return 1;
}

/* SHGetFileInfoW's SHFILEINFOW: the display name (the file's name) and type name Explorer shows for a file with no
 * registered handler ("JPG File"; "File folder" for a folder). Icons are not given. Returns 0 when the path is missing. */
typedef struct { void *hIcon; int iIcon; uint32_t dwAttributes; uint16_t szDisplayName[260]; uint16_t szTypeName[80]; } SHFILEINFOW;
#define SHGFI_DISPLAYNAME 0x200
#define SHGFI_TYPENAME 0x400

static void to_utf16(const char *in, uint16_t *out, size_t count)
{
	size_t n = 0;
	for (; *in && n + 1 < count; in++)
		out[n++] = (unsigned char)*in;
	out[n] = 0;
}

EXPORT intptr_t SHGetFileInfoW(const uint16_t *pszPath, uint32_t attributes, SHFILEINFOW *psfi, uint32_t cbFileInfo, uint32_t flags)
{
	char win[PATH_MAX], path[PATH_MAX], type[80];
	size_t n = 0;
	struct stat st;
	for (; pszPath && pszPath[n] && n + 1 < sizeof win; n++)
		win[n] = pszPath[n] < 0x80 ? (char)pszPath[n] : '_';
	win[n] = 0;
	native_path(win, path, sizeof path);
	if (!psfi || stat(path, &st) != 0) {
		set_error(ERROR_FILE_NOT_FOUND);
		return 0;
	}
	const char *name = strrchr(path, '/') ? strrchr(path, '/') + 1 : path;
	const char *ext = strrchr(name, '.');
	if (S_ISDIR(st.st_mode))
		snprintf(type, sizeof type, "File folder");
	else if (ext && ext[1]) {
		size_t i;
		snprintf(type, sizeof type, "%s File", ext + 1);
		for (i = 0; type[i] != ' '; i++)
			type[i] = (char)(type[i] >= 'a' && type[i] <= 'z' ? type[i] - 32 : type[i]);
	} else
		snprintf(type, sizeof type, "File");
	if (flags & SHGFI_DISPLAYNAME)
		to_utf16(name, psfi->szDisplayName, 260);
	if (flags & SHGFI_TYPENAME)
		to_utf16(type, psfi->szTypeName, 80);
	return 1;
}

/* ---------------------------------------------------------------- RoxUtils.dll: activation and registration */

/* The product's activation, registration, trial, feature and update checks. None can be passed here: the product is
 * not activated, not registered, its trial does not run, its features are off and registration/updates are refused. */
EXPORT BOOL W_IsActivated(const char *productId) { return 0; }
EXPORT BOOL W_IsRegistered(const char *productId) { return 0; }
EXPORT BOOL W_DoRegister(const char *productId, const char *locale, void *parent, BOOL forced) { return 0; }
EXPORT BOOL W_IsTrailVersionCanRun(const char *componentName, void *parent) { return 0; }
EXPORT BOOL W_ActivateDecoders(void) { return 0; }
EXPORT BOOL W_InitRestrictedProcess(const char *productId) { return 0; }
EXPORT int W_IsFeatureEnabled(const char *featureName) { return 0; /* eFeatureDisabled */ }
EXPORT int W_InvokeUpdate(const char *productId, const char *locale, BOOL background) { return 4; /* eUpdate_Error_Update */ }
EXPORT int W_GetUserLanguage(void) { return user_language(); }

/* ---------------------------------------------------------------- vxblock.dll: disc drive locks */

/* A drive lock held by an application: a file under the temporary folder naming the product and its process, so the
 * lock is seen by every process and goes when its process does. */
static void drive_lock_path(char letter, char *out, size_t size)
{
	const char *dir = getenv("TMPDIR");
	char l = (letter >= 'a' && letter <= 'z') ? (char)(letter - 32) : letter;
	snprintf(out, size, "%s/winstub-vxblock-%c.lock", dir && *dir ? dir : "/tmp", (l >= 'A' && l <= 'Z') ? l : '_');
}

/* The application holding the drive, or 0 if none (a lock whose process has gone is dropped). */
static int drive_holder(char letter, char *app, size_t size)
{
	char path[PATH_MAX], line[512], proc[64];
	long pid = 0;
	FILE *f;
	drive_lock_path(letter, path, sizeof path);
	f = fopen(path, "r");
	if (!f)
		return 0;
	if (!fgets(line, sizeof line, f) || sscanf(line, "%ld", &pid) != 1)
		pid = 0;
	if (!fgets(line, sizeof line, f))
		line[0] = 0;
	fclose(f);
	line[strcspn(line, "\n")] = 0;
	snprintf(proc, sizeof proc, "/proc/%ld", pid);
	if (pid <= 0 || access(proc, F_OK) != 0) {
		unlink(path);
		return 0;
	}
	snprintf(app, size, "%s", line);
	return 1;
}

EXPORT BOOL LockUnlockCd(int lock, char driveLetter, const char *productName)
{
	char path[PATH_MAX], holder[512];
	const char *product = productName ? productName : "";
	int held = drive_holder(driveLetter, holder, sizeof holder);
	drive_lock_path(driveLetter, path, sizeof path);
	if (lock) {
		FILE *f;
		if (held && strcasecmp(holder, product) != 0)
			return 0;
		f = fopen(path, "w");
		if (!f)
			return 0;
		fprintf(f, "%ld\n%s\n", (long)getpid(), product);
		fclose(f);
		return 1;
	}
	if (!held)
		return 1;
	if (strcasecmp(holder, product) != 0)
		return 0;
	return unlink(path) == 0;
}

/* TRUE if no application holds the drive; FALSE with the holder's name otherwise. */
EXPORT BOOL QueryCd(char driveLetter, char *applicationName)
{
	char holder[512];
	if (!drive_holder(driveLetter, holder, sizeof holder)) {
		if (applicationName)
			applicationName[0] = 0;
		return 1;
	}
	if (applicationName)
		snprintf(applicationName, 260, "%s", holder);
	return 0;
}

/* ---------------------------------------------------------------- device contexts (gdi32) */

/* Mono's device contexts are not GDI ones: no pixels can be copied between them, so nothing is (the copy fails). */
EXPORT BOOL BitBlt(void *dst, int x, int y, int width, int height, void *src, int xSrc, int ySrc, uint32_t rop)
{
	return 0;
}

/* ---------------------------------------------------------------- system parameters (user32) */

#define SPI_GETSCREENSAVEACTIVE 0x0010
#define SPI_SETSCREENSAVEACTIVE 0x0011

static int screen_saver_active = 1;

/* The screen saver's on/off setting (the one parameter a job reaches); other parameters are refused. */
EXPORT BOOL SystemParametersInfo(uint32_t action, uint32_t param, void *pvParam, uint32_t winIni)
{
	switch (action) {
	case SPI_GETSCREENSAVEACTIVE:
		if (!pvParam) {
			set_error(ERROR_INVALID_PARAMETER);
			return 0;
		}
		*(BOOL *)pvParam = screen_saver_active;
		return 1;
	case SPI_SETSCREENSAVEACTIVE:
		screen_saver_active = param != 0;
		return 1;
	}
	set_error(ERROR_INVALID_PARAMETER);
	return 0;
}

/* ---------------------------------------------------------------- child windows (user32) */

typedef BOOL (*ENUMWINDOWSPROC)(void *window, intptr_t lParam);

/* A WinForms control has no native child windows here (a browser control is one plain window): nothing to enumerate. */
EXPORT BOOL EnumChildWindows(void *parent, ENUMWINDOWSPROC proc, intptr_t lParam)
{
	return 1;
}

/* PostMessageW with wParam/lParam pointer-sized as Windows declares them: a pointer posted in lParam stays whole on 64-bit. */
EXPORT BOOL PostMessageW(void *window, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
	int32_t m = (int32_t)msg;
	void *args[4] = {&window, &m, &wParam, &lParam};
	MonoObject *exc = NULL, *r;
	if (!window || !mono_ready()) {
		set_error(ERROR_INVALID_WINDOW_HANDLE);
		return 0;
	}
	r = mono.invoke(mono.post, NULL, args, &exc);
	if (exc || !r) {
		set_error(ERROR_INVALID_WINDOW_HANDLE);
		return 0;
	}
	return *(uint8_t *)mono.unbox(r) != 0;
}
