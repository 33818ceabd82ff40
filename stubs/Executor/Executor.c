/*
 * Stand-in for the native program engine Executor.dll that 011 (ZENLEVIO.Common.ExecutorCore) and
 * 017 (TallaRo.MRI.Executor) call with DllImport. Built by Executor.csproj into bin/libExecutor.so.
 *
 * It runs no vision filters. A program is text (an .avcode file or the stream of SetProgram):
 *   macrofilter <Name>   starts a macrofilter run by an execution unit
 *   worker <Name>        starts a worker macrofilter
 *   iterations <N>       the macrofilter ends after N iterations (without it: until stopped)
 *   <Filter> [args]      one item; "Delay <ms>" waits, "Fail" fails the iteration
 *   # or //              a comment, to the end of the line
 * An item's argument "port=name" connects a port (as 022's ProgramAnalyzer reads it): a port named
 * "out..." is an output defining the identifier, any other port reads the global parameter (HMI
 * variable) "name". "port:Type=name" names the data type (Bool, Integer, Long, Real, Double;
 * String without it; another type name is reported, but its value, never computed, stays empty,
 * since no vision filter runs). Each time the item runs, its outputs get a value computed from the run:
 * a String the item's plain arguments and the values of the variables it reads, joined by spaces
 * (the iteration count when it has neither), a number the iteration count, a Bool true. Variables
 * start empty, 0 or false, until the HMI sets them. Output and variable values are held in the Amr
 * binary layout (stubs/AmrLibrary/src/Binary.cs).
 * RunProcess steps a unit: the first block of an iteration, then one item a call, then the end of
 * the iteration (PROCESS_STEP with the breakpoint and end-of-iteration bits), and PROCESS_END once
 * the iterations are done (an event handling unit after one iteration). SetProgram/GetProgram
 * streams are a 32-bit length and the UTF-8 text.
 * File lists (LoadProgramFiles) are the Amr "FileList" struct as the AmrLibrary stand-in writes it.
 * Three imports differ between 011 and 017 (ReleaseProgram, RemoveLibrary, LoadProgramFiles: bool
 * there, long here): they return a 64-bit 0 or 1, which both read alike.
 */
#include <ctype.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
typedef uint16_t wchar16;

enum { PROCESS_ERROR = 0, PROCESS_STEP = 1, PROCESS_END = 8, BREAKPOINT_BIT = 32, FIRST_BLOCK_BIT = 64,
       END_OF_ITERATION_BIT = 256 };
enum { ITEM_FILTER = 4, ITEM_INACTIVE = 0, ITEM_ACTIVE = 2 };

enum { T_STRING, T_BOOL, T_INTEGER, T_LONG, T_REAL, T_DOUBLE, T_COUNT, T_OTHER = T_COUNT };
static const char *typeNames[T_COUNT] = { "String", "Bool", "Integer", "Long", "Real", "Double" };

typedef struct { char port[64]; int type; wchar16 wtype[64]; uint8_t *value, *locked; } Output;
typedef struct { char name[64]; int type; wchar16 wtype[64]; uint8_t *value; } Variable;
#define MAX_PORTS 8
typedef struct {
	char name[128], text[256], inputs[MAX_PORTS][64];
	int delayMs, fails, outputCount, inputCount;
	Output outputs[MAX_PORTS];
} Item;
typedef struct { char name[128]; int worker; long iterations; Item *items; int count; } Macro;
typedef struct {
	int id, macro, item, stopped, finished, success, failed, event;
	long iteration;
	double nativeMs, itemMs, runMs;
	wchar16 wname[128], witem[128], wstack[512];
} Unit;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int initialized, diagnostic, recording, reversed, assertionThrows, visualization, updated;
static volatile int cancelled;
static char *programText;       /* the whole program, as loaded */
static Macro *macros;
static int macroCount;
static Unit *units;
static int unitCount;
static Variable *variables;
static int variableCount;
static uint8_t *programStream;
static wchar16 versionText[64], hashText[32];

static void widen(wchar16 *dst, const char *src, size_t n)
{
	size_t i = 0;
	for (; src && src[i] && i + 1 < n; i++) dst[i] = (unsigned char)src[i];
	dst[i] = 0;
}

static char *narrow(const wchar16 *src)   /* UTF-16 from the CharSet.Unicode imports; ASCII kept */
{
	size_t n = 0, i;
	char *out;
	while (src && src[n]) n++;
	out = malloc(n + 1);
	for (i = 0; i < n; i++) out[i] = src[i] < 128 ? (char)src[i] : '?';
	out[n] = 0;
	return out;
}

static double nowMs(void)
{
	struct timespec t;
	clock_gettime(CLOCK_MONOTONIC, &t);
	return t.tv_sec * 1000.0 + t.tv_nsec / 1e6;
}

/* The type "port:Type" names, also as UTF-16 into wtype. */
static int typeOf(const char *port, wchar16 *wtype)
{
	const char *colon = strchr(port, ':');
	int type = colon ? T_OTHER : T_STRING;
	for (int t = 0; colon && t < T_COUNT; t++) if (!strcmp(colon + 1, typeNames[t])) type = t;
	widen(wtype, type == T_OTHER ? colon + 1 : typeNames[type], 64);
	return type;
}

/* Amr binary form of one value: a String is an int32 byte count and the bytes. */
static uint8_t *encode(int type, const char *text, long number)
{
	int32_t n = (int32_t)strlen(text);
	uint8_t *out = type == T_OTHER ? NULL : malloc(8 + n);
	int32_t i = (int32_t)number; int64_t l = number; float r = (float)number; double d = (double)number;
	switch (type) {
	case T_BOOL: out[0] = number != 0; break;
	case T_INTEGER: memcpy(out, &i, 4); break;
	case T_LONG: memcpy(out, &l, 8); break;
	case T_REAL: memcpy(out, &r, 4); break;
	case T_DOUBLE: memcpy(out, &d, 8); break;
	case T_STRING: memcpy(out, &n, 4); memcpy(out + 4, text, n);
	}
	return out;
}

static size_t encodedSize(int type, const uint8_t *value)
{
	static const size_t sizes[T_COUNT] = { 0, 1, 4, 8, 4, 8 };
	int32_t n;
	if (type != T_STRING) return type == T_OTHER ? 0 : sizes[type];
	memcpy(&n, value, 4);
	return 4 + (n > 0 ? n : 0);
}

static void appendValue(char *text, size_t size, int type, const uint8_t *v)
{
	size_t used = strlen(text);
	char buf[64];
	int32_t i = 0; int64_t l; float r; double d;
	if (!v || (type == T_STRING && (memcpy(&i, v, 4), i <= 0))) return;
	if (used && used + 1 < size) strcat(text, " "), used++;
	switch (type) {
	case T_BOOL: snprintf(buf, sizeof buf, "%s", v[0] ? "True" : "False"); break;
	case T_INTEGER: memcpy(&i, v, 4); snprintf(buf, sizeof buf, "%d", i); break;
	case T_LONG: memcpy(&l, v, 8); snprintf(buf, sizeof buf, "%lld", (long long)l); break;
	case T_REAL: memcpy(&r, v, 4); snprintf(buf, sizeof buf, "%g", r); break;
	case T_DOUBLE: memcpy(&d, v, 8); snprintf(buf, sizeof buf, "%g", d); break;
	default:
		if (used + i + 1 > size) i = (int32_t)(size - used - 1);
		memcpy(text + used, v + 4, i); text[used + i] = 0;
		return;
	}
	snprintf(text + used, size - used, "%s", buf);
}

static Variable *findVariable(const char *name)
{
	for (int i = 0; i < variableCount; i++) if (!strcmp(variables[i].name, name)) return &variables[i];
	return NULL;
}

/* An item's input port "port[:Type]=name" declares the global parameter "name" (first type wins). */
static void declareVariable(const char *port, const char *name)
{
	Variable *v;
	if (findVariable(name)) return;
	variables = realloc(variables, (variableCount + 1) * sizeof(Variable));
	v = &variables[variableCount++];
	snprintf(v->name, sizeof v->name, "%s", name);
	v->type = typeOf(port, v->wtype);
	v->value = encode(v->type, "", 0);
}

static void parseArguments(Item *it, char *args)
{
	char *save = NULL;
	for (char *word = strtok_r(args, " \t", &save); word; word = strtok_r(NULL, " \t", &save)) {
		char *eq = strchr(word, '=');
		if (!eq || strchr(eq + 1, '=')) {
			if (strlen(it->text) + strlen(word) + 2 < sizeof it->text) {
				if (it->text[0]) strcat(it->text, " ");
				strcat(it->text, word);
			}
			continue;
		}
		*eq = 0;
		if (!strncmp(word, "out", 3) && it->outputCount < MAX_PORTS) {
			Output *o = &it->outputs[it->outputCount++];
			snprintf(o->port, sizeof o->port, "%s", word);
			o->type = typeOf(word, o->wtype);
		} else if (strncmp(word, "out", 3) && it->inputCount < MAX_PORTS) {
			snprintf(it->inputs[it->inputCount++], 64, "%s", eq + 1);
			declareVariable(word, eq + 1);
		}
	}
}

/* Sets the item's outputs after it ran in the given (1-based) iteration; see the top of the file. */
static void computeOutputs(Item *it, long iteration)
{
	char text[512];
	snprintf(text, sizeof text, "%s", it->text);
	pthread_mutex_lock(&lock);
	for (int i = 0; i < it->inputCount; i++) {
		Variable *v = findVariable(it->inputs[i]);
		if (v) appendValue(text, sizeof text, v->type, v->value);
	}
	if (!text[0]) snprintf(text, sizeof text, "%ld", iteration);
	for (int i = 0; i < it->outputCount; i++) {
		free(it->outputs[i].value);
		it->outputs[i].value = encode(it->outputs[i].type, text, iteration);
	}
	pthread_mutex_unlock(&lock);
}

static void clearProgram(void)
{
	for (int i = 0; i < macroCount; i++) {
		for (int j = 0; j < macros[i].count; j++)
			for (int k = 0; k < macros[i].items[j].outputCount; k++) {
				free(macros[i].items[j].outputs[k].value);
				free(macros[i].items[j].outputs[k].locked);
			}
		free(macros[i].items);
	}
	for (int i = 0; i < variableCount; i++) free(variables[i].value);
	free(variables); variables = NULL; variableCount = 0;
	free(macros); macros = NULL; macroCount = 0;
	free(units); units = NULL; unitCount = 0;
	free(programText); programText = NULL;
}

/* Adds the macrofilters of one program text; returns 0 when the text holds none. */
static int parseProgram(const char *text)
{
	const char *p = text;
	Macro *cur = NULL;
	int found = 0;
	size_t old = programText ? strlen(programText) : 0, add = strlen(text);
	programText = realloc(programText, old + add + 2);
	memcpy(programText + old, text, add);
	programText[old + add] = '\n';
	programText[old + add + 1] = 0;
	while (*p) {
		char line[512], word[128], arg[128], *cut;
		size_t n = strcspn(p, "\r\n");
		if (n >= sizeof line) n = sizeof line - 1;
		memcpy(line, p, n); line[n] = 0;
		if ((cut = strchr(line, '#'))) *cut = 0;
		if ((cut = strstr(line, "//"))) *cut = 0;
		p += strcspn(p, "\r\n");
		while (*p == '\r' || *p == '\n') p++;
		word[0] = arg[0] = 0;
		if (sscanf(line, " %127s %127s", word, arg) < 1) continue;
		if (!strcasecmp(word, "macrofilter") || !strcasecmp(word, "worker")) {
			macros = realloc(macros, (macroCount + 1) * sizeof(Macro));
			cur = &macros[macroCount++];
			memset(cur, 0, sizeof *cur);
			snprintf(cur->name, sizeof cur->name, "%s", arg);
			cur->worker = !strcasecmp(word, "worker");
			cur->iterations = -1;
			found = 1;
		} else if (cur && !strcasecmp(word, "iterations")) {
			cur->iterations = atol(arg);
		} else if (cur) {
			cur->items = realloc(cur->items, (cur->count + 1) * sizeof(Item));
			Item *it = &cur->items[cur->count++];
			memset(it, 0, sizeof *it);
			snprintf(it->name, sizeof it->name, "%s", word);
			it->delayMs = !strcasecmp(word, "Delay") ? atoi(arg) : 0;
			it->fails = !strcasecmp(word, "Fail");
			parseArguments(it, strstr(line, word) + strlen(word));
		}
	}
	return found;
}

static int loadFile(const char *path)
{
	FILE *f = fopen(path, "rb");
	long n;
	char *text;
	int ok;
	if (!f) return 0;
	fseek(f, 0, SEEK_END); n = ftell(f); fseek(f, 0, SEEK_SET);
	text = malloc(n + 1);
	n = (long)fread(text, 1, n, f);
	text[n] = 0;
	fclose(f);
	ok = parseProgram(text);
	free(text);
	return ok;
}

/* FileList { Files: List<String> }: a 32-bit count, then each string as a 32-bit byte length and
   its UTF-8 bytes (the AmrLibrary stand-in's binary form). */
static int loadFileList(const uint8_t *p)
{
	int32_t count, len;
	int loaded = 0;
	if (!p) return 0;
	memcpy(&count, p, 4); p += 4;
	for (int i = 0; i < count; i++) {
		char path[4096];
		memcpy(&len, p, 4); p += 4;
		if (len < 0 || len >= (int32_t)sizeof path) return 0;
		memcpy(path, p, len); path[len] = 0; p += len;
		for (char *c = path; *c; c++) if (*c == '\\') *c = '/';
		loaded += loadFile(path);
	}
	return loaded > 0;
}

static Macro *findMacro(const char *name)
{
	for (int i = 0; i < macroCount; i++) if (!strcmp(macros[i].name, name)) return &macros[i];
	return NULL;
}

static Unit *findUnit(int id)
{
	return id >= 0 && id < unitCount ? &units[id] : NULL;
}

static void resetUnit(Unit *u)
{
	u->item = -1; u->iteration = 0; u->stopped = u->finished = u->failed = 0; u->success = 0;
	u->nativeMs = u->itemMs = u->runMs = 0;
}

/* ---- engine ---- */

EXPORT int Initialize(void) { pthread_mutex_lock(&lock); initialized = 1; pthread_mutex_unlock(&lock); return 0; }
EXPORT int IsInitialized(void) { return initialized; }
EXPORT int GetEdition(void) { return 1; }
EXPORT int Release(void) { pthread_mutex_lock(&lock); clearProgram(); initialized = 0; pthread_mutex_unlock(&lock); return 1; }
EXPORT void *GetExecutorVersion(void) { widen(versionText, "5.4.0 (engine stand-in)", 64); return versionText; }
EXPORT void FreeMemory(void *p) { free(p); }

EXPORT int SetProgram(const uint8_t *stream)
{
	int32_t len;
	char *text;
	int ok;
	if (!stream) return 0;
	memcpy(&len, stream, 4);
	if (len < 0) return 0;
	text = malloc(len + 1);
	memcpy(text, stream + 4, len); text[len] = 0;
	pthread_mutex_lock(&lock);
	clearProgram();
	ok = parseProgram(text);
	pthread_mutex_unlock(&lock);
	free(text);
	return ok;
}
EXPORT int SetProgramWithOfflineSource(const uint8_t *stream, const void *offline) { (void)offline; return SetProgram(stream); }

EXPORT void *GetProgram(void)
{
	int32_t len;
	pthread_mutex_lock(&lock);
	len = programText ? (int32_t)strlen(programText) : 0;
	free(programStream);
	programStream = malloc(len + 4);
	memcpy(programStream, &len, 4);
	if (len) memcpy(programStream + 4, programText, len);
	pthread_mutex_unlock(&lock);
	return programStream;
}

EXPORT int64_t LoadProgramFiles(const uint8_t *files, const wchar16 *version)
{
	int ok;
	(void)version;
	pthread_mutex_lock(&lock);
	clearProgram();
	ok = loadFileList(files);
	updated = 0;
	pthread_mutex_unlock(&lock);
	return ok;
}
EXPORT int LoadProgramModules(const uint8_t *files) { pthread_mutex_lock(&lock); int ok = loadFileList(files); pthread_mutex_unlock(&lock); return ok; }
EXPORT int LoadModules(const uint8_t *files) { return LoadProgramModules(files); }
EXPORT void *LoadProgramModule(const wchar16 *file)
{
	char *path = narrow(file);
	pthread_mutex_lock(&lock);
	int ok = loadFile(path);
	pthread_mutex_unlock(&lock);
	free(path);
	return ok ? (void *)file : NULL;
}
EXPORT int ValidateFiltersDefinitions(void) { return macroCount > 0; }
EXPORT int ValidateChangesAvinfoContent(void) { return 1; }
EXPORT int AnythingUpdatedInLastLoadedProgram(void) { return updated; }

static int saveText(const wchar16 *file, const char *text, size_t len)
{
	char *path = narrow(file);
	FILE *f = fopen(path, "wb");
	free(path);
	if (!f) return 0;
	fwrite(text, 1, len, f);
	return fclose(f) == 0;
}
EXPORT int SaveCurrentProgram(const wchar16 *file, int level)
{
	(void)level;
	return programText && saveText(file, programText, strlen(programText));
}
EXPORT int SaveProgram(const wchar16 *file, const uint8_t *stream, int level)
{
	int32_t len;
	(void)level;
	if (!stream) return 0;
	memcpy(&len, stream, 4);
	return len >= 0 && saveText(file, (const char *)stream + 4, len);
}

EXPORT int InitProcess(void) { cancelled = 0; return macroCount > 0; }

EXPORT int CreateExecutionUnit(const wchar16 *entry, int offline)
{
	char *name = narrow(entry);
	int id = -1;
	(void)offline;
	pthread_mutex_lock(&lock);
	Macro *m = findMacro(name);
	if (m) {
		units = realloc(units, (unitCount + 1) * sizeof(Unit));
		Unit *u = &units[unitCount];
		memset(u, 0, sizeof *u);
		u->id = id = unitCount++;
		u->macro = (int)(m - macros);
		widen(u->wname, m->name, 128);
		resetUnit(u);
	}
	pthread_mutex_unlock(&lock);
	free(name);
	return id;
}
/* An event handling unit runs its macrofilter once for each event (each reset). */
EXPORT int CreateEventHandlingUnit(const wchar16 *handler)
{
	int id = CreateExecutionUnit(handler, 0);
	if (id >= 0) units[id].event = 1;
	return id;
}
EXPORT int ResetExecutionUnit(int id) { Unit *u = findUnit(id); if (u) resetUnit(u); return u != NULL; }
EXPORT int ReinitExecutionUnit(int id) { return ResetExecutionUnit(id); }
EXPORT int StopExecutionUnit(int id) { Unit *u = findUnit(id); if (u) u->stopped = 1; return u != NULL; }

/* One step of a unit; see the top of the file. */
EXPORT int RunProcess(int id)
{
	Unit *u = findUnit(id);
	double start = nowMs();
	int status;
	if (!u) return PROCESS_ERROR;
	Macro *m = &macros[u->macro];
	if (u->finished) return PROCESS_END;
	if (cancelled || u->stopped) return PROCESS_STEP;
	if (u->failed) {
		u->finished = 1;
		status = PROCESS_END;
	} else if (u->item < 0) {
		if ((m->iterations >= 0 && u->iteration >= m->iterations) || (u->event && u->iteration >= 1)) {
			u->finished = u->success = 1;
			return PROCESS_END;
		}
		u->item = 0;
		status = PROCESS_STEP | FIRST_BLOCK_BIT;
	} else if (u->item < m->count) {
		Item *it = &m->items[u->item];
		widen(u->witem, it->name, 128);
		for (int waited = 0; waited < it->delayMs && !cancelled; waited += 5) usleep(5000);
		if (it->fails) {
			u->failed = 1;
			status = PROCESS_ERROR;
		} else {
			computeOutputs(it, u->iteration + 1);
			u->item++;
			status = PROCESS_STEP;
		}
		u->itemMs += nowMs() - start;
	} else {
		u->item = -1;
		u->iteration++;
		status = PROCESS_STEP | BREAKPOINT_BIT | END_OF_ITERATION_BIT;
	}
	u->runMs += nowMs() - start;
	u->nativeMs = u->runMs;
	return status;
}
EXPORT int Rerun(void *item, int instance) { (void)item; (void)instance; return PROCESS_END; }
EXPORT int DesynchronizeFilter(void *item, int instance, int sub) { (void)instance; (void)sub; return item != NULL; }
EXPORT int IsExecutionFinished(int id) { Unit *u = findUnit(id); return u && u->finished; }
EXPORT int IsExecutionFinishedSuccesfully(int id) { Unit *u = findUnit(id); return u && u->finished && u->success; }
EXPORT int HasMoreIterations(int id)
{
	Unit *u = findUnit(id);
	return u && !u->finished && (macros[u->macro].iterations < 0 || u->iteration < macros[u->macro].iterations);
}
EXPORT int StopFilters(void) { cancelled = 1; return 1; }
EXPORT int StopProcess(void) { for (int i = 0; i < unitCount; i++) units[i].stopped = 1; return 1; }
EXPORT int ProgramExecutionStopped(void) { return 1; }
EXPORT int SetFiltersCancellation(void) { cancelled = 1; return 1; }
EXPORT int ResetFiltersCancellation(void) { cancelled = 0; return 1; }
EXPORT int64_t ReleaseProgram(void) { pthread_mutex_lock(&lock); clearProgram(); pthread_mutex_unlock(&lock); return 1; }

/* ---- names, positions, statistics ---- */

EXPORT void *GetLastMacroName(int id) { Unit *u = findUnit(id); return u ? u->wname : NULL; }
EXPORT int GetLastMacroInstance(int id) { (void)id; return 0; }
EXPORT int GetLastMacroVariantIndex(int id) { (void)id; return 0; }
EXPORT int GetLastVariantIndex(const wchar16 *macro, int instance) { (void)macro; (void)instance; return 0; }
EXPORT int GetLastItemIndex(int id) { Unit *u = findUnit(id); return u ? u->item : -1; }
EXPORT int GetLastItemType(int id) { return findUnit(id) ? ITEM_FILTER : 0; }
EXPORT int GetLastItemStatus(int id) { Unit *u = findUnit(id); return u && !u->failed ? ITEM_ACTIVE : ITEM_INACTIVE; }
EXPORT void *GetLastItemName(int id) { Unit *u = findUnit(id); return u ? u->witem : NULL; }
EXPORT int GetLastMacroHasMoreIterations(int id) { return HasMoreIterations(id); }
EXPORT int IsLastEnumerationFinished(int id) { return IsExecutionFinished(id); }
EXPORT double GetTotalNativeTime(int id) { Unit *u = findUnit(id); return u ? u->nativeMs : 0; }
EXPORT double GetTotalItemTime(int id) { Unit *u = findUnit(id); return u ? u->itemMs : 0; }
EXPORT double GetTotalRunProcessTime(int id) { Unit *u = findUnit(id); return u ? u->runMs : 0; }
EXPORT void *GetFullCallStack(int id)
{
	Unit *u = findUnit(id);
	char text[400];
	if (!u) return NULL;
	snprintf(text, sizeof text, "%s: item %d (%s)", macros[u->macro].name, u->item, u->item >= 0 && u->item < macros[u->macro].count ? macros[u->macro].items[u->item].name : "");
	widen(u->wstack, text, 512);
	return u->wstack;
}
EXPORT void *GetFullProgramPosition(int id, int *variant, int *item, int *instance, int *first, int *more, int *type)
{
	Unit *u = findUnit(id);
	*variant = 0; *instance = 0;
	*item = u ? u->item : -1;
	*first = u && u->iteration == 0;
	*more = HasMoreIterations(id);
	*type = u ? ITEM_FILTER : 0;
	return u ? u->wname : NULL;
}

static Item *findItem(const wchar16 *macroName, int index)
{
	char *name = narrow(macroName);
	Macro *m = findMacro(name);
	free(name);
	return m && index >= 0 && index < m->count ? &m->items[index] : NULL;
}
EXPORT void *GetItemPointer(const wchar16 *macro, int variant, int index) { (void)variant; return findItem(macro, index); }
EXPORT int GetItemType(const wchar16 *macro, int variant, int index) { (void)variant; return findItem(macro, index) ? ITEM_FILTER : 0; }
EXPORT int GetItemsCount(const wchar16 *macro, int variant)
{
	char *name = narrow(macro);
	Macro *m = findMacro(name);
	(void)variant;
	free(name);
	return m ? m->count : 0;
}
EXPORT int GetStatus(void *item, int instance) { (void)instance; return item ? ITEM_ACTIVE : -1; }
EXPORT int GetArrayModeCount(void *item, int instance) { (void)item; (void)instance; return 0; }
EXPORT int GetIsPassed(void *item, int instance) { (void)instance; return item != NULL; }
/* Per-instance statistics are an Amr "InstanceStats" record; the stand-in keeps only unit times. */
EXPORT void *GetItemStats(void *item, int instance) { (void)item; (void)instance; return NULL; }

static uint64_t fnv(const char *s)
{
	uint64_t h = 1469598103934665603ULL;
	for (; s && *s; s++) h = (h ^ (unsigned char)*s) * 1099511628211ULL;
	return h;
}
EXPORT void *ComputeHash(const wchar16 *text)
{
	char *s = narrow(text), hex[20];
	snprintf(hex, sizeof hex, "%016llx", (unsigned long long)fnv(s));
	free(s);
	widen(hashText, hex, 32);
	return hashText;
}
EXPORT uint64_t GetMacrofilterSignatureHash(const wchar16 *macroName)
{
	char *name = narrow(macroName);
	Macro *m = findMacro(name);
	uint64_t h = m ? fnv(m->name) : 0;
	for (int i = 0; m && i < m->count; i++) h = h * 31 + fnv(m->items[i].name);
	free(name);
	return h;
}

/* ---- modes ---- */

EXPORT void SetDiagnosticMode(int on) { diagnostic = on; }
EXPORT int IsDiagnosticMode(void) { return diagnostic; }
EXPORT void SetRecordingEnabled(int on) { recording = on; }
EXPORT void SetAssertionErrorThrowingMode(int on) { assertionThrows = on; }
EXPORT void SetGenerateDataForVisualization(int on) { visualization = on; }
EXPORT int IsReversedEnumerationDirection(void) { return reversed; }
EXPORT void SetReversedEnumerationDirection(int on) { reversed = on; }
EXPORT int GetCurrentOfflineSampleIndex(int id) { Unit *u = findUnit(id); return u ? (int)u->iteration : -1; }
EXPORT int SetCurrentOfflineSampleIndex(int id, int index) { Unit *u = findUnit(id); if (u) u->iteration = index; return u != NULL; }

/* ---- item outputs and global parameters (see the top of the file) ---- */

/* The output "port" or "port:Type" as the program text names it; -1 when the item has none. */
EXPORT int GetInstanceOutputIndex(Item *item, const wchar16 *name)
{
	char *port = narrow(name);
	int index = -1;
	for (int i = 0; item && i < item->outputCount && index < 0; i++) {
		size_t n = strcspn(item->outputs[i].port, ":");
		if (!strcmp(item->outputs[i].port, port) || (strlen(port) == n && !strncmp(item->outputs[i].port, port, n))) index = i;
	}
	free(port);
	return index;
}
EXPORT void *GetOutputType(Item *item, int index) { return item && index >= 0 && index < item->outputCount ? item->outputs[index].wtype : NULL; }
/* A copy of the output's value as the item last set it, held until UnlockStream; none before it ran. */
EXPORT void *LockOutputStream(Item *item, int index, int instance, int timeout)
{
	Output *o;
	(void)instance; (void)timeout;
	if (!item || index < 0 || index >= item->outputCount) return NULL;
	o = &item->outputs[index];
	pthread_mutex_lock(&lock);
	if (o->value && !o->locked) {
		size_t n = encodedSize(o->type, o->value);
		o->locked = malloc(n);
		memcpy(o->locked, o->value, n);
	}
	pthread_mutex_unlock(&lock);
	return o->locked;
}
EXPORT void *UnlockStream(Item *item, int instance)
{
	(void)instance;
	pthread_mutex_lock(&lock);
	for (int i = 0; item && i < item->outputCount; i++) { free(item->outputs[i].locked); item->outputs[i].locked = NULL; }
	pthread_mutex_unlock(&lock);
	return item;
}

static Variable *variableNamed(const wchar16 *name)
{
	char *s = narrow(name);
	Variable *v = findVariable(s);
	free(s);
	return v;
}
EXPORT void *GetGlobalParameterPointer(const wchar16 *name) { return variableNamed(name); }
EXPORT void *GetGlobalParameterType(const wchar16 *name) { static wchar16 none[1]; Variable *v = variableNamed(name); return v ? v->wtype : none; }
EXPORT void *GetGlobalParameterStream(const wchar16 *name) { Variable *v = variableNamed(name); return v ? v->value : NULL; }
/* data: the new value in the Amr binary layout of the variable's type. */
EXPORT int SetGlobalParameterStream(Variable *variable, const uint8_t *data)
{
	size_t n;
	uint8_t *copy;
	if (!variable || !data || variable->type == T_OTHER) return 0;
	n = encodedSize(variable->type, data);
	copy = malloc(n);
	memcpy(copy, data, n);
	pthread_mutex_lock(&lock);
	free(variable->value);
	variable->value = copy;
	pthread_mutex_unlock(&lock);
	return 1;
}

/* ---- .avdata files, as 018's DataHelper.CreateAvdataFile writes them: "AVDATA", a 16-bit format
   number 1, the 32-bit version numbers 5, 4, 0, the type name's length in UTF-16 characters and the
   name, the payload's length in bytes and the payload (the value in the Amr binary layout) ---- */

enum { AVDATA_NAME = 6 + 2 + 3 * 4 + 4 };
static wchar16 *avdataType;

/* The name's length and the payload of a whole .avdata file in data; 0 when it holds none. */
static int readAvdata(const uint8_t *data, int size, uint32_t *nameLength, const uint8_t **payload, uint32_t *payloadLength)
{
	if (!data || size < AVDATA_NAME + 4 || memcmp(data, "AVDATA", 6)) return 0;
	memcpy(nameLength, data + AVDATA_NAME - 4, 4);
	if (*nameLength > (uint32_t)(size - AVDATA_NAME - 4) / 2) return 0;
	memcpy(payloadLength, data + AVDATA_NAME + *nameLength * 2, 4);
	*payload = data + AVDATA_NAME + *nameLength * 2 + 4;
	return *payloadLength <= (uint32_t)(size - AVDATA_NAME - 4 - *nameLength * 2);
}
EXPORT void *ReadAvdataFileType(const uint8_t *data, int size, const wchar16 *file)
{
	uint32_t n, length;
	const uint8_t *payload;
	(void)file;
	if (!readAvdata(data, size, &n, &payload, &length)) return NULL;
	free(avdataType);
	avdataType = calloc(n + 1, 2);
	memcpy(avdataType, data + AVDATA_NAME, n * 2);
	return avdataType;
}
/* A copy of the payload (freed with FreeMemory) when the file holds a value of the type named. */
EXPORT void *ReadAvdataFileData(const uint8_t *data, int size, const wchar16 *type, const wchar16 *file)
{
	uint32_t n, length, typeLength = 0;
	const uint8_t *payload;
	uint8_t *copy;
	(void)file;
	while (type && type[typeLength]) typeLength++;
	if (!readAvdata(data, size, &n, &payload, &length) || n != typeLength || memcmp(data + AVDATA_NAME, type, n * 2)) return NULL;
	copy = malloc(length ? length : 1);
	memcpy(copy, payload, length);
	return copy;
}
/* The compression level is not used: the payload is written as it is. */
EXPORT int SaveAvdataToFile(const uint8_t *data, int size, const wchar16 *file, const wchar16 *type, int level)
{
	const uint16_t format = 1;
	const int32_t version[3] = { 5, 4, 0 };
	uint32_t n = 0, length = (uint32_t)size;
	char *path;
	FILE *f;
	(void)level;
	if (!data || size < 0) return 0;
	while (type && type[n]) n++;
	path = narrow(file);
	f = fopen(path, "wb");
	free(path);
	if (!f) return 0;
	fwrite("AVDATA", 1, 6, f); fwrite(&format, 2, 1, f); fwrite(version, 4, 3, f);
	fwrite(&n, 4, 1, f); fwrite(type, 2, n, f);
	fwrite(&length, 4, 1, f); fwrite(data, 1, length, f);
	return fclose(f) == 0;
}

/* ---- data the stand-in does not hold: no filters, libraries, input streams or datasets ---- */

EXPORT void *GetFiltersInfo(const wchar16 *library) { (void)library; return NULL; }
EXPORT void *GetLibraryTypesDefinitionInfo(const wchar16 *library) { (void)library; return NULL; }
EXPORT int AddLibrary(const wchar16 *name, const wchar16 *typeDef, void *library) { (void)name; (void)typeDef; return library != NULL; }
EXPORT int64_t RemoveLibrary(const wchar16 *name) { return name != NULL; }
EXPORT int LoadWebHmi(const char *hxaml, short port) { (void)hxaml; (void)port; return 0; }
EXPORT void *DumpAcquiredItemData(int id, int instance, const wchar16 *channel, void *item) { (void)id; (void)instance; (void)channel; (void)item; return NULL; }
EXPORT void ResetOfflineDataRecorder(int id) { (void)id; }
EXPORT void SetProcessInputStream(int id, int index, void *data) { (void)id; (void)index; (void)data; }
EXPORT void *GetProcessOutputStream(int id, int index) { (void)id; (void)index; return NULL; }
EXPORT void *LockInputStream(void *item, int index, int instance, int timeout) { (void)item; (void)index; (void)instance; (void)timeout; return NULL; }
EXPORT void *GetInputResultingType(void *item, int index) { (void)item; (void)index; return NULL; }
EXPORT int GetInstanceInputIndex(void *item, const wchar16 *name) { (void)item; (void)name; return -1; }
EXPORT int SetConstInputStream(int id, void *item, int index, void *v) { (void)id; (void)item; (void)index; (void)v; return 0; }
EXPORT int AddVirtualOutput(int id, void *item, int index, const wchar16 *property) { (void)id; (void)item; (void)index; (void)property; return 0; }
EXPORT void *ParseRValue(const char *text) { (void)text; return NULL; }
EXPORT int AddChannelItem(const wchar16 *dataset, const wchar16 *channel, void *value) { (void)dataset; (void)channel; (void)value; return 0; }
EXPORT int RemoveChannelItem(const wchar16 *dataset, const wchar16 *channel, int index) { (void)dataset; (void)channel; (void)index; return 0; }
EXPORT int UpdateChannelItem(const wchar16 *dataset, const wchar16 *channel, void *value, int index) { (void)dataset; (void)channel; (void)value; (void)index; return 0; }
EXPORT int SetDataset(int id, const wchar16 *dataset) { (void)id; (void)dataset; return 0; }
EXPORT int AddOfflineChannel(const wchar16 *dataset, void *description) { (void)dataset; (void)description; return 0; }
EXPORT int RemoveOfflineChannel(const wchar16 *dataset, const wchar16 *channel) { (void)dataset; (void)channel; return 0; }
EXPORT int SetOfflineChannelOutputDirectory(const wchar16 *dataset, const wchar16 *channel, const wchar16 *dir) { (void)dataset; (void)channel; (void)dir; return 0; }
EXPORT int RemoveDataset(const wchar16 *dataset) { (void)dataset; return 0; }
EXPORT int AddDataset(const wchar16 *dataset, void *description) { (void)dataset; (void)description; return 0; }
