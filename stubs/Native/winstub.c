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
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>
#include <sys/stat.h>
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

static MonoObject *call_xplatui(void *method, void *window, uint32_t msg, uint32_t wParam, uint32_t lParam)
{
	intptr_t wp = (int32_t)wParam, lp = (int32_t)lParam;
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

EXPORT BOOL PostMessage(void *window, uint32_t msg, uint32_t wParam, uint32_t lParam)
{
	MonoObject *r;
	if (!mono_ready()) {
		set_error(ERROR_INVALID_WINDOW_HANDLE);
		return 0;
	}
	r = call_xplatui(mono.post, window, msg, wParam, lParam);
	return r ? *(uint8_t *)mono.unbox(r) != 0 : 0;
}

EXPORT intptr_t SendMessage(void *window, uint32_t msg, uint32_t wParam, uint32_t lParam)
{
	MonoObject *r;
	if (!mono_ready()) {
		set_error(ERROR_INVALID_WINDOW_HANDLE);
		return 0;
	}
	r = call_xplatui(mono.send, window, msg, wParam, lParam);
	return r ? *(intptr_t *)mono.unbox(r) : 0;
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
	return SendMessage(window, msg, (uint32_t)wParam, (uint32_t)lParam);
}

EXPORT BOOL PostMessageA(void *window, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
	return PostMessage(window, msg, (uint32_t)wParam, (uint32_t)lParam);
}

/* Registered window messages are numbered in this process as Windows numbers them: 0xC000 up, one number per name. */
static char *message_names[0x4000];
static int message_count;
static pthread_mutex_t message_lock = PTHREAD_MUTEX_INITIALIZER;

EXPORT uint32_t RegisterWindowMessage(const char *name)
{
	int i;
	uint32_t id = 0;
	if (name == NULL || *name == 0)
		return 0;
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

/* Windows are WinForms windows here: the window manager owns their placement, and there is no native window list to
   look up or enumerate, so these find nothing and change nothing. */
EXPORT void *GetParent(void *window) { return NULL; }
EXPORT void *SetParent(void *window, void *parent) { return NULL; }
EXPORT BOOL MoveWindow(void *window, int x, int y, int width, int height, BOOL repaint) { return 0; }
EXPORT BOOL EnableWindow(void *window, BOOL enable) { return 0; }
EXPORT void *FindWindow(const char *className, const char *windowName) { return NULL; }
EXPORT BOOL EnumWindows(void *proc, void *lParam) { return 0; }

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
