/*
 * Stand-in for the native burning engine bssmart.dll, which drives optical drives: only the
 * functions BurningStudioSmart calls, with its states and results. A drive is a folder: the
 * setting BSSMART_DRIVES holds folders separated by ':', read when the drives are enumerated. The
 * queued files and folders are kept for real, and a burn writes them into the chosen drive's folder
 * at their disc paths ('\' in a disc path separates folders). Strings are UTF-16 in and out; each
 * string returned is a new buffer that bssmart_FreeString frees.
 */
#include <dirent.h>
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <time.h>

typedef uint16_t wchar16;

enum { STATE_IDLE = 0, STATE_BURNING = 1, STATE_ENUMMEDIA = 2, STATE_SELECTMEDIA = 3, STATE_ABORT = 4,
	STATE_INTERNALERROR = 0xfe, STATE_FINISHED = 0xff };
enum { OK = 0, NoFilesOrFolders = 1, NoDrivesEnumerated = 2, DeviceIsEmpty = 3, NoDrive = 4,
	MediumNotEmpty = 5, MediumTooSmall = 6 };
enum { DISC_NONE = 0, DISC_DVDROM = 1 };
enum { PRJ_DATA = 0 };
enum { BSSPT_WRITING_CDDVD = 2 };

typedef struct {
	int nSize, nState, nPercent, nStepCount, nCurrentStep, nDiscInDrive, nProject;
	double fCurrentWriteSpeed, fCurrentReadSpeed, fWriteSpeed;
	int64_t nDiscCapacity, nDiscFree;
	int nSecondsElapsed, nSecondsRemaining, nStatus, nProgressType;
} StateInfo;

typedef struct {
	char *path; /* disc path, UTF-8 */
	char *source; /* files only */
	int64_t size;
} Item;

typedef struct {
	int state;
	Item *folders, *files;
	int folderCount, fileCount;
	char **drives;
	int driveCount;
	char *drive; /* chosen drive URI, NULL while none */
	int next; /* next folder, then file, to write */
	int64_t written, total;
	time_t started;
	int percent;
	char error[1024];
} Context;

static char *convert(const char *to, const char *from, const char *in, size_t length)
{
	size_t size = length * 2 + 4;
	char *out = calloc(size, 1), *p = out, *source = (char *)in;
	iconv_t cd = iconv_open(to, from);
	iconv(cd, &source, &length, &p, &size);
	iconv_close(cd);
	return out;
}

static char *utf8(const wchar16 *s)
{
	size_t n = 0;
	while (s[n]) n++;
	return convert("UTF-8", "UTF-16LE", (const char *)s, n * 2);
}

static wchar16 *utf16(const char *s)
{
	return (wchar16 *)convert("UTF-16LE", "UTF-8", s, strlen(s));
}

static int queued(Context *c, const char *path)
{
	for (int i = 0; i < c->folderCount; i++)
		if (!strcmp(c->folders[i].path, path)) return 1;
	for (int i = 0; i < c->fileCount; i++)
		if (!strcmp(c->files[i].path, path)) return 1;
	return 0;
}

static int add(Context *c, Item **items, int *count, const wchar16 *path, int64_t size, const wchar16 *source)
{
	char *p = utf8(path);
	if (queued(c, p)) {
		free(p);
		return 0;
	}
	*items = realloc(*items, (*count + 1) * sizeof(Item));
	(*items)[*count] = (Item){ p, source ? utf8(source) : NULL, size };
	(*count)++;
	return 1;
}

static void clear(Item **items, int *count)
{
	for (int i = 0; i < *count; i++) {
		free((*items)[i].path);
		free((*items)[i].source);
	}
	free(*items);
	*items = NULL;
	*count = 0;
}

static void clearDrives(Context *c)
{
	for (int i = 0; i < c->driveCount; i++) free(c->drives[i]);
	free(c->drives);
	c->drives = NULL;
	c->driveCount = 0;
}

/* the drive's folder + the disc path, '\' turned into '/' */
static char *target(Context *c, const char *discPath)
{
	char *t = malloc(strlen(c->drive) + strlen(discPath) + 2);
	sprintf(t, "%s/%s", c->drive, discPath);
	for (char *p = t; *p; p++)
		if (*p == '\\') *p = '/';
	return t;
}

static int driveExists(Context *c)
{
	struct stat st;
	return c->drive && stat(c->drive, &st) == 0 && S_ISDIR(st.st_mode);
}

static int driveEmpty(const char *folder)
{
	DIR *d = opendir(folder);
	struct dirent *e;
	int empty = 1;
	while (empty && (e = readdir(d)))
		empty = !strcmp(e->d_name, ".") || !strcmp(e->d_name, "..");
	closedir(d);
	return empty;
}

static void enumDrives(Context *c)
{
	clearDrives(c);
	const char *setting = getenv("BSSMART_DRIVES");
	char *list = strdup(setting ? setting : ""), *rest = list, *folder;
	while ((folder = strsep(&rest, ":"))) {
		if (!*folder) continue;
		c->drives = realloc(c->drives, (c->driveCount + 1) * sizeof(char *));
		c->drives[c->driveCount++] = strdup(folder);
	}
	free(list);
}

static int fail(Context *c, const char *what, const char *path)
{
	snprintf(c->error, sizeof(c->error), "%s %s", what, path);
	c->state = STATE_INTERNALERROR;
	return OK;
}

static int copy(const char *from, const char *to)
{
	FILE *in = fopen(from, "rb"), *out = in ? fopen(to, "wb") : NULL;
	char buffer[65536];
	size_t n;
	int ok = out != NULL;
	while (ok && (n = fread(buffer, 1, sizeof(buffer), in)) > 0)
		ok = fwrite(buffer, 1, n, out) == n;
	ok = ok && !ferror(in);
	if (out && fclose(out)) ok = 0;
	if (in) fclose(in);
	return ok;
}

/* writes the next queued folder, then file; a failure names it and ends in STATE_INTERNALERROR */
static int burnNext(Context *c)
{
	int i = c->next++;
	if (i < c->folderCount) {
		char *t = target(c, c->folders[i].path);
		int failed = mkdir(t, 0777) != 0;
		free(t);
		if (failed) return fail(c, "Can't write the folder", c->folders[i].path);
	} else if (i < c->folderCount + c->fileCount) {
		Item *f = &c->files[i - c->folderCount];
		char *t = target(c, f->path);
		int ok = copy(f->source, t);
		free(t);
		if (!ok) return fail(c, "Can't write the file", f->source);
		c->written += f->size;
	}
	if (c->next >= c->folderCount + c->fileCount) {
		c->percent = 100;
		c->state = STATE_FINISHED;
	} else if (c->total > 0) {
		c->percent = (int)(c->written * 100 / c->total);
	}
	return OK;
}

static int startBurn(Context *c)
{
	if (!c->drive) return NoDrive;
	if (!driveExists(c)) return DeviceIsEmpty;
	if (!driveEmpty(c->drive)) return MediumNotEmpty;
	struct statvfs fs;
	c->total = 0;
	for (int i = 0; i < c->fileCount; i++) c->total += c->files[i].size;
	if (statvfs(c->drive, &fs) == 0 && c->total > (int64_t)fs.f_bavail * (int64_t)fs.f_frsize)
		return MediumTooSmall;
	c->next = 0;
	c->written = 0;
	c->percent = 0;
	c->started = time(NULL);
	c->error[0] = 0;
	c->state = STATE_BURNING;
	return OK;
}

void *bssmart_CreateContextObject(void)
{
	return calloc(1, sizeof(Context));
}

void *bssmart_FreeObject(Context *c)
{
	clear(&c->folders, &c->folderCount);
	clear(&c->files, &c->fileCount);
	clearDrives(c);
	free(c->drive);
	free(c);
	return NULL;
}

int bssmart_AddFile(Context *c, const wchar16 *file, int64_t size, const wchar16 *sourceFile)
{
	return add(c, &c->files, &c->fileCount, file, size, sourceFile);
}

int bssmart_AddFolder(Context *c, const wchar16 *folder)
{
	return add(c, &c->folders, &c->folderCount, folder, 0, NULL);
}

void bssmart_RemoveFilesAndFolders(Context *c)
{
	clear(&c->folders, &c->folderCount);
	clear(&c->files, &c->fileCount);
}

int bssmart_GetFileCount(Context *c) { return c->fileCount; }
int bssmart_GetFolderCount(Context *c) { return c->folderCount; }
wchar16 *bssmart_GetFile(Context *c, int index) { return utf16(c->files[index].path); }
wchar16 *bssmart_GetFolder(Context *c, int index) { return utf16(c->folders[index].path); }
void bssmart_FreeString(wchar16 *s) { free(s); }
int bssmart_GetState(Context *c) { return c->state; }

int bssmart_GetStateInfo(Context *c, StateInfo *info)
{
	memset(info, 0, sizeof(StateInfo));
	info->nSize = sizeof(StateInfo);
	info->nState = c->state;
	info->nPercent = c->percent;
	info->nDiscInDrive = driveExists(c) ? DISC_DVDROM : DISC_NONE;
	info->nProject = PRJ_DATA;
	info->nProgressType = c->state == STATE_BURNING ? BSSPT_WRITING_CDDVD : 0;
	info->nSecondsElapsed = c->started ? (int)(time(NULL) - c->started) : 0;
	info->nSecondsRemaining = -1;
	return 1;
}

int bssmart_GetDriveCount(Context *c) { return c->driveCount; }

wchar16 *bssmart_GetDriveName(Context *c, int index)
{
	const char *slash = strrchr(c->drives[index], '/');
	return utf16(slash && slash[1] ? slash + 1 : c->drives[index]);
}

wchar16 *bssmart_GetDriveURI(Context *c, int index) { return utf16(c->drives[index]); }
wchar16 *bssmart_GetDrivePath(Context *c, int index) { return utf16(c->drives[index]); }
wchar16 *bssmart_GetError(Context *c) { return utf16(c->error); }

int bssmart_WorkNextStep(Context *c)
{
	switch (c->state) {
	case STATE_IDLE:
		if (c->fileCount == 0 && c->folderCount == 0) return NoFilesOrFolders;
		c->state = STATE_ENUMMEDIA;
		return OK;
	case STATE_ENUMMEDIA:
		return NoDrivesEnumerated;
	case STATE_SELECTMEDIA:
		return startBurn(c);
	case STATE_FINISHED:
	case STATE_ABORT:
	case STATE_INTERNALERROR:
		bssmart_RemoveFilesAndFolders(c);
		c->state = STATE_IDLE;
		return OK;
	}
	return OK;
}

int bssmart_WorkPrevStep(Context *c)
{
	switch (c->state) {
	case STATE_SELECTMEDIA:
		c->state = STATE_IDLE;
		break;
	case STATE_FINISHED:
	case STATE_ABORT:
	case STATE_INTERNALERROR:
		c->state = STATE_SELECTMEDIA;
		break;
	}
	return OK;
}

int bssmart_WorkAbortStep(Context *c)
{
	if (c->state == STATE_BURNING) c->state = STATE_ABORT;
	return OK;
}

int bssmart_Work(Context *c)
{
	if (c->state == STATE_ENUMMEDIA) {
		enumDrives(c);
		c->state = STATE_SELECTMEDIA;
	} else if (c->state == STATE_BURNING) {
		return burnNext(c);
	}
	return OK;
}

void bssmart_SetCurrentDriveURI(Context *c, const wchar16 *uri)
{
	free(c->drive);
	c->drive = utf8(uri);
}
