/*
 * Stand-in for the user32/kernel32 calls that Mono lacks and the runtime (021) makes: the console
 * of ShellConsole, the window message and timer of ThreadNotificationManager, and the system menu
 * of TallaRoExecutor. Built by Win32.csproj into bin/libWin32.so; TallaRo.Runtime.exe.config maps
 * user32.dll and kernel32.dll to it with <dllmap>.
 *
 * Messages and timers go into Mono's WinForms queue: the library calls
 * System.Windows.Forms.XplatUI.PostMessage through Mono's embedding API (looked up in the running
 * process), so a posted message reaches the window's WndProc. Console handles are the process's
 * terminal: output handle 1 writes to stdout, input handle 2 reads key presses from stdin.
 * LoadLibrary/GetProcAddress/FreeLibrary (filter libraries, ZENLEVIO.Common and mri) are dlopen/dlsym/dlclose.
 * Window procedures (015's ItemDisableToolStripComboBox subclasses its combo box's drop-down list) have a managed
 * half, WindowProcs.cs, built into Win32.Native.dll beside this library.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
typedef uint16_t wchar16;

/* ---- Mono embedding, found in the running process ---- */

typedef void *(*fn0)(void);
typedef void *(*fn1)(void *);
typedef void *(*fn2)(void *, void *);
typedef void *(*fn3)(void *, const char *, int);
typedef void *(*fnClass)(void *, const char *, const char *);
typedef void *(*fnInvoke)(void *, void *, void **, void **);

static pthread_once_t monoOnce = PTHREAD_ONCE_INIT;
static fn0 domainGet;
static fn1 threadAttach;
static fnInvoke invoke;
static fn1 unbox;
static pthread_mutex_t monoLock = PTHREAD_MUTEX_INITIALIZER;

/* The methods are looked up per application domain: a test runner's domain has its own WinForms. */
enum { SET_WINDOW_PROC, COMBO_LIST, COMBO_TOP_INDEX, CLIENT_RECT, PROCS };
static const char *procNames[PROCS] = { "SetWindowProc", "ComboList", "ComboTopIndex", "GetClientRect" };
typedef struct { void *domain, *post, *wait, *procs[PROCS]; int procsLoaded; } Methods;
static Methods methods[16];

static void *monoMethod(const char *assembly, const char *ns, const char *cls, const char *name, int args)
{
	fn2 loadPartial = (fn2)dlsym(RTLD_DEFAULT, "mono_assembly_load_with_partial_name");
	fn1 image = (fn1)dlsym(RTLD_DEFAULT, "mono_assembly_get_image");
	fnClass fromName = (fnClass)dlsym(RTLD_DEFAULT, "mono_class_from_name");
	fn3 method = (fn3)dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
	void *a = loadPartial ? loadPartial((void *)assembly, NULL) : NULL;
	void *c = a ? fromName(image(a), ns, cls) : NULL;
	return c ? method(c, name, args) : NULL;
}

static void monoInit(void)
{
	domainGet = (fn0)dlsym(RTLD_DEFAULT, "mono_domain_get");
	threadAttach = (fn1)dlsym(RTLD_DEFAULT, "mono_thread_attach");
	invoke = (fnInvoke)dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
	unbox = (fn1)dlsym(RTLD_DEFAULT, "mono_object_unbox");
}

/* Attaches the calling thread to the domain (a timer thread) and returns that domain's methods. */
static Methods *domainMethods(void *domain)
{
	int i;
	pthread_once(&monoOnce, monoInit);
	if (!domainGet || !invoke) return NULL;
	if (!domain) domain = domainGet();
	else if (domainGet() != domain) threadAttach(domain);
	pthread_mutex_lock(&monoLock);
	for (i = 0; i < 16 && methods[i].domain && methods[i].domain != domain; i++);
	if (i < 16 && !methods[i].domain) {
		methods[i].domain = domain;
		methods[i].post = monoMethod("System.Windows.Forms", "System.Windows.Forms", "XplatUI", "PostMessage", 4);
		methods[i].wait = monoMethod("mscorlib", "System.Threading", "WaitHandle", "Wait_internal", 4);
	}
	pthread_mutex_unlock(&monoLock);
	return i < 16 ? &methods[i] : NULL;
}

/* Puts the message into the WinForms queue of the window's thread. */
static int post(void *domain, void *hwnd, int msg, void *wparam, void *lparam)
{
	void *args[4] = { &hwnd, &msg, &wparam, &lparam }, *exc = NULL, *result;
	Methods *m = domainMethods(domain);
	if (!m || !m->post) return 0;
	result = invoke(m->post, NULL, args, &exc);
	return !exc && result && *(uint8_t *)unbox(result);
}

/* Calls a method of WindowProcs (in Win32.Native.dll beside this library) with two pointer-sized arguments; each
   returns a pointer-sized value, 0 when it fails. */
static intptr_t callProc(int which, void *a, void *b)
{
	void *args[2] = { &a, &b }, *exc = NULL, *result, *c = NULL;
	Methods *m = domainMethods(NULL);
	Dl_info self;
	char path[4096], *slash;
	if (!m) return 0;
	pthread_mutex_lock(&monoLock);
	if (!m->procsLoaded && dladdr((void *)callProc, &self) && strlen(self.dli_fname) < sizeof path - 20) {
		fn2 open = (fn2)dlsym(RTLD_DEFAULT, "mono_domain_assembly_open");
		fn1 image = (fn1)dlsym(RTLD_DEFAULT, "mono_assembly_get_image");
		fnClass fromName = (fnClass)dlsym(RTLD_DEFAULT, "mono_class_from_name");
		fn3 method = (fn3)dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
		void *assembly = NULL;
		strcpy(path, self.dli_fname);
		slash = strrchr(path, '/');
		strcpy(slash ? slash + 1 : path, "Win32.Native.dll");
		if (open) assembly = open(m->domain, path);
		if (assembly) c = fromName(image(assembly), "Win32", "WindowProcs");
		for (int i = 0; c && i < PROCS; i++) m->procs[i] = method(c, procNames[i], -1);
		m->procsLoaded = 1;
	}
	pthread_mutex_unlock(&monoLock);
	if (!m->procs[which]) return 0;
	result = invoke(m->procs[which], NULL, args, &exc);
	return exc || !result ? 0 : *(intptr_t *)unbox(result);
}

/* ---- user32: registered messages, posting, timers, system menu ---- */

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static char *messageNames[256];
static int messageCount;

/* CharSet.Auto gives UTF-16 or UTF-8 by platform: both are read as ASCII. */
static void readName(const void *s, char *out, size_t n)
{
	const uint8_t *b = s;
	int wide = b[0] && !b[1];
	size_t i = 0;
	for (; i + 1 < n; i++) {
		int c = wide ? ((const wchar16 *)s)[i] : b[i];
		if (!c) break;
		out[i] = (char)c;
	}
	out[i] = 0;
}

EXPORT int RegisterWindowMessage(const void *name)
{
	char text[256];
	int i, id = 0;
	readName(name, text, sizeof text);
	pthread_mutex_lock(&lock);
	for (i = 0; i < messageCount && strcmp(messageNames[i], text); i++);
	if (i == messageCount && messageCount < 256) messageNames[messageCount++] = strdup(text);
	if (i < messageCount) id = 0xC000 + i;
	pthread_mutex_unlock(&lock);
	return id;
}
EXPORT int RegisterWindowMessageW(const void *name) { return RegisterWindowMessage(name); }

EXPORT int PostMessage(void *hwnd, int msg, void *wparam, void *lparam) { return post(NULL, hwnd, msg, wparam, lparam); }
EXPORT int PostMessageW(void *hwnd, int msg, void *wparam, void *lparam) { return post(NULL, hwnd, msg, wparam, lparam); }

typedef struct Timer { void *domain, *hwnd; uintptr_t id; unsigned ms; volatile int alive; pthread_t thread; struct Timer *next; } Timer;
static Timer *timers;

static void *timerLoop(void *arg)
{
	Timer *t = arg;
	while (t->alive) {
		usleep(t->ms * 1000);
		if (t->alive) post(t->domain, t->hwnd, 0x0113 /* WM_TIMER */, (void *)t->id, NULL);
	}
	free(t);
	return NULL;
}

/* A timer on a window posts WM_TIMER with its id every uElapse ms until KillTimer. */
EXPORT uintptr_t SetTimer(void *hwnd, uintptr_t id, unsigned ms, void *func)
{
	Timer *t;
	(void)func;
	if (!hwnd) return 0;
	pthread_mutex_lock(&lock);
	for (t = timers; t && !(t->hwnd == hwnd && t->id == id); t = t->next);
	if (t) {
		t->ms = ms ? ms : 1;
	} else {
		t = calloc(1, sizeof *t);
		pthread_once(&monoOnce, monoInit);
		t->domain = domainGet ? domainGet() : NULL;
		t->hwnd = hwnd; t->id = id; t->ms = ms ? ms : 1; t->alive = 1;
		t->next = timers; timers = t;
		pthread_create(&t->thread, NULL, timerLoop, t);
		pthread_detach(t->thread);
	}
	pthread_mutex_unlock(&lock);
	return 1;
}

EXPORT int KillTimer(void *hwnd, uintptr_t id)
{
	Timer **p;
	int found = 0;
	pthread_mutex_lock(&lock);
	for (p = &timers; *p; p = &(*p)->next) {
		if ((*p)->hwnd == hwnd && (*p)->id == id) {
			(*p)->alive = 0;   /* the thread frees it */
			*p = (*p)->next;
			found = 1;
			break;
		}
	}
	pthread_mutex_unlock(&lock);
	return found;
}

/* The window's system menu: a menu handle per window that keeps the state of each item. */
typedef struct Menu { void *hwnd; unsigned item[8], state[8]; int count; struct Menu *next; } Menu;
static Menu *menus;

EXPORT void *GetSystemMenu(void *hwnd, int revert)
{
	Menu *m;
	if (!hwnd) return NULL;
	pthread_mutex_lock(&lock);
	for (m = menus; m && m->hwnd != hwnd; m = m->next);
	if (!m) { m = calloc(1, sizeof *m); m->hwnd = hwnd; m->next = menus; menus = m; }
	if (revert) m->count = 0;
	pthread_mutex_unlock(&lock);
	return revert ? NULL : m;
}

/* Returns the item's previous state (MF_ENABLED, MF_GRAYED, MF_DISABLED bits), -1 for no menu. */
EXPORT int EnableMenuItem(void *menu, unsigned item, unsigned enable)
{
	Menu *m = menu;
	int i, previous;
	if (!m) return -1;
	pthread_mutex_lock(&lock);
	for (i = 0; i < m->count && m->item[i] != item; i++);
	if (i == m->count && m->count < 8) { m->item[m->count] = item; m->state[m->count++] = 0; }
	previous = i < m->count ? (int)m->state[i] : -1;
	if (i < m->count) m->state[i] = enable & 3;
	pthread_mutex_unlock(&lock);
	return previous;
}

/* Messages sent to a control. Mono's WinForms paints its controls itself, so WM_SETREDRAW (0x000B) has
   nothing to suspend; CB_GETTOPINDEX (0x015B) is the first item shown in the combo box's list. */
EXPORT intptr_t SendMessage(void *hwnd, unsigned msg, intptr_t wparam, intptr_t lparam)
{
	(void)wparam; (void)lparam;
	return msg == 0x015B ? callProc(COMBO_TOP_INDEX, hwnd, NULL) : 0;
}
EXPORT intptr_t SendMessageW(void *hwnd, unsigned msg, intptr_t wparam, intptr_t lparam) { return SendMessage(hwnd, msg, wparam, lparam); }

/* COMBOBOXINFO: the combo box and its drop-down list window; item and button rectangles and the edit are not kept. */
typedef struct { int32_t size, item[4], button[4]; uint32_t buttonState; void *combo, *edit, *list; } ComboBoxInfo;
EXPORT int GetComboBoxInfo(void *hwnd, ComboBoxInfo *info)
{
	void *list = (void *)callProc(COMBO_LIST, hwnd, NULL);
	if (!list || !info) return 0;
	info->combo = hwnd;
	info->list = list;
	return 1;
}

/* A window procedure set with GWLP_WNDPROC (-4) receives the window's messages; the previous one handed back hands
   them to the control itself (WindowProcs.cs). Other values are not kept. */
EXPORT intptr_t SetWindowLongPtrW(void *hwnd, int index, intptr_t value)
{
	return index == -4 ? callProc(SET_WINDOW_PROC, hwnd, (void *)value) : 0;
}

typedef intptr_t (*WindowProc)(void *, unsigned, intptr_t, intptr_t);
EXPORT intptr_t CallWindowProc(WindowProc proc, void *hwnd, unsigned msg, intptr_t wparam, intptr_t lparam)
{
	return proc ? proc(hwnd, msg, wparam, lparam) : 0;
}

/* The client rectangle: left and top 0, right and bottom the client size. */
EXPORT int GetClientRect(void *hwnd, int32_t *rect) { return rect && callProc(CLIENT_RECT, hwnd, rect); }

/* ---- kernel32: the console is the terminal the process runs in ---- */

#define STD_INPUT ((void *)2)
#define STD_OUTPUT ((void *)1)

/* A console reports each key press at once, Ctrl+C included: the terminal leaves line mode, echo and signals
   until FreeConsole or the end of the process. */
static struct termios savedTerminal;
static int terminalSaved, exitHook;

static void restoreTerminal(void)
{
	if (terminalSaved) tcsetattr(0, TCSANOW, &savedTerminal);
	terminalSaved = 0;
}

static int openConsole(void)
{
	struct termios raw;
	if (!terminalSaved && isatty(0) && tcgetattr(0, &savedTerminal) == 0) {
		raw = savedTerminal;
		raw.c_lflag &= ~(ICANON | ECHO | ISIG);
		raw.c_cc[VMIN] = 1;
		raw.c_cc[VTIME] = 0;
		terminalSaved = tcsetattr(0, TCSANOW, &raw) == 0;
		if (!exitHook) exitHook = atexit(restoreTerminal) == 0;
	}
	return 1;
}

EXPORT int AllocConsole(void) { return openConsole(); }
EXPORT int AttachConsole(int pid) { (void)pid; return openConsole(); }
EXPORT int FreeConsole(void) { restoreTerminal(); return 1; }
EXPORT void *GetStdHandle(int which) { return which == -10 ? STD_INPUT : which == -11 || which == -12 ? STD_OUTPUT : NULL; }
EXPORT int SetStdHandle(int which, void *handle) { (void)which; return handle != NULL; }
EXPORT int CloseHandle(void *handle) { return handle != NULL; }
EXPORT void *CreateConsoleScreenBuffer(unsigned access, unsigned share, void *security, unsigned flags, void *data)
{
	(void)access; (void)share; (void)security; (void)flags; (void)data;
	return STD_OUTPUT;
}
EXPORT int SetConsoleActiveScreenBuffer(void *handle) { return handle == STD_OUTPUT; }

/* UTF-16 text to the terminal as UTF-8. */
EXPORT int WriteConsole(void *handle, const wchar16 *text, unsigned length, unsigned *written, void *reserved)
{
	char *out = malloc(length * 3 + 1), *o = out;
	(void)reserved;
	if (handle != STD_OUTPUT || !out) { free(out); return 0; }
	for (unsigned i = 0; i < length; i++) {
		unsigned c = text[i];
		if (c >= 0xD800 && c < 0xE000) c = '?';
		if (c < 0x80) *o++ = (char)c;
		else if (c < 0x800) { *o++ = (char)(0xC0 | c >> 6); *o++ = (char)(0x80 | (c & 63)); }
		else { *o++ = (char)(0xE0 | c >> 12); *o++ = (char)(0x80 | (c >> 6 & 63)); *o++ = (char)(0x80 | (c & 63)); }
	}
	ssize_t n = write(1, out, o - out);
	free(out);
	if (written) *written = n < 0 ? 0 : length;
	return n >= 0;
}
EXPORT int WriteConsoleW(void *h, const wchar16 *t, unsigned l, unsigned *w, void *r) { return WriteConsole(h, t, l, w, r); }

/* INPUT_RECORD with a KEY_EVENT_RECORD, as ShellConsole lays it out. */
typedef struct {
	uint16_t eventType, pad;
	int32_t keyDown;
	uint16_t repeat, virtualKey, scanCode, unicodeChar;
	uint32_t controlState;
} InputRecord;

static void key(InputRecord *r, uint16_t vk, uint16_t ch, int down)
{
	memset(r, 0, sizeof *r);
	r->eventType = 1;
	r->keyDown = down;
	r->repeat = 1;
	r->virtualKey = vk;
	r->unicodeChar = ch;
}

/* Each byte read is a key press; Ctrl+C (byte 3) gives the Ctrl and C presses. */
EXPORT int ReadConsoleInputW(void *handle, InputRecord *buffer, unsigned length, unsigned *count)
{
	unsigned char bytes[16];
	unsigned n = 0;
	ssize_t got;
	if (handle != STD_INPUT || length < 2) return 0;
	got = read(0, bytes, length / 2 < sizeof bytes ? length / 2 : sizeof bytes);
	if (got <= 0) return 0;
	for (ssize_t i = 0; i < got; i++) {
		unsigned c = bytes[i];
		if (c == 3) { key(&buffer[n++], 17, 0, 1); key(&buffer[n++], 67, 3, 1); continue; }
		uint16_t vk = c == '\n' || c == '\r' ? 13 : c == 27 ? 27 : (uint16_t)(c >= 'a' && c <= 'z' ? c - 32 : c);
		key(&buffer[n++], vk, (uint16_t)c, 1);
	}
	*count = n;
	return 1;
}

EXPORT int FlushConsoleInputBuffer(void *handle)
{
	if (handle != STD_INPUT) return 0;
	if (isatty(0)) tcflush(0, TCIFLUSH);
	return 1;
}

/* Waits for console input (the input handle) or for Mono wait handles (events). */
EXPORT unsigned WaitForMultipleObjects(unsigned count, void **handles, int waitAll, unsigned timeout)
{
	unsigned elapsed = 0;
	Methods *m = domainMethods(NULL);
	(void)waitAll;
	for (;;) {
		for (unsigned i = 0; i < count; i++) {
			if (handles[i] == STD_INPUT) {
				struct pollfd p = { 0, POLLIN, 0 };
				if (poll(&p, 1, 0) > 0) return i;
			} else if (m && m->wait) {
				void *h = &handles[i], *exc = NULL;
				int one = 1, ms = 0;
				uint8_t all = 0;
				void *args[4] = { h, &one, &all, &ms };
				void *result = invoke(m->wait, NULL, args, &exc);
				if (!exc && result && *(int *)unbox(result) == 0) return i;
			}
		}
		if (timeout != 0xFFFFFFFF && elapsed >= timeout) return 0x102; /* WAIT_TIMEOUT */
		usleep(20000);
		elapsed += 20;
	}
}
EXPORT unsigned WaitForSingleObject(void *handle, unsigned timeout) { return WaitForMultipleObjects(1, &handle, 0, timeout); }

/* ---- kernel32: modules ---- */

/* The file name comes as UTF-16 (CharSet.Unicode) or as ASCII; backslashes become slashes. */
EXPORT void *LoadLibrary(const void *file)
{
	char path[4096];
	readName(file, path, sizeof path);
	for (char *c = path; *c; c++) if (*c == '\\') *c = '/';
	return dlopen(path, RTLD_NOW | RTLD_LOCAL);
}
EXPORT void *LoadLibraryW(const void *file) { return LoadLibrary(file); }
EXPORT void *GetProcAddress(void *module, const char *name) { return module ? dlsym(module, name) : NULL; }
EXPORT int FreeLibrary(void *module) { return module && dlclose(module) == 0; }
/* Modules are found by the path given; the extra search folder has no meaning for dlopen. */
EXPORT int SetDllDirectory(const void *path) { (void)path; return 1; }
EXPORT int SetDllDirectoryW(const void *path) { return SetDllDirectory(path); }
