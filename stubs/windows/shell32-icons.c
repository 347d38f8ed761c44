/*
 * Stand-in for the icon part of the Windows shell32.dll: SHGetFileInfo, ExtractIconEx and SHGetImageList.
 * The icons are plain placeholders (a page for a file, a folder shape for a folder, a coloured tile for each
 * icon of an icon file), made as HICONs the way Mono's System.Drawing makes them on Linux: an HICON is a
 * libgdiplus bitmap (GdipCreateHICONFromBitmap), so Icon.FromHandle accepts it and DestroyIcon disposes it.
 * The system image list is a dummy object with an IUnknown table; it holds no images.
 */
#include <ctype.h>
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define SHGFI_SMALLICON 0x1
#define SHGFI_USEFILEATTRIBUTES 0x10
#define SHGFI_ICON 0x100
#define SHGFI_SYSICONINDEX 0x4000

typedef struct
{
	void *hIcon;
	int32_t iIcon;
	uint32_t dwAttributes;
	/* szDisplayName and szTypeName follow; they are left untouched. */
} SHFILEINFO;

/* ---- HICONs made through libgdiplus ---- */

typedef int (*CreateBitmapFn)(int, int, int, int, unsigned char *, void **);
typedef int (*SetPixelFn)(void *, int, int, uint32_t);
typedef int (*ToHiconFn)(void *, void **);
typedef int (*DisposeFn)(void *);
typedef int (*StartupFn)(uintptr_t *, const void *, void *);

static void *gdiplus(const char *name)
{
	static void *lib;
	if (!lib)
		lib = dlopen("libgdiplus.so.0", RTLD_NOW);
	return lib ? dlsym(lib, name) : NULL;
}

/* An ARGB colour of the placeholder at (x, y): kind 0 is a file, 1 a folder, 2 icon number index of a file. */
static uint32_t pixel(int kind, int index, int size, int x, int y)
{
	static const uint32_t tiles[] = { 0xFF3C78D8, 0xFF6AA84F, 0xFFE69138, 0xFFCC0000, 0xFF8E7CC3, 0xFF45818E, 0xFFBF9000, 0xFF999999 };
	int m = size / 8;
	if (kind == 1)
	{
		if (y >= m && y < 2 * m && x >= m && x < size / 2)
			return 0xFFC89B2A;
		if (y < 2 * m || y >= size - m || x < m / 2 || x >= size - m / 2)
			return 0;
		return (y == 2 * m || y == size - m - 1) ? 0xFFC89B2A : 0xFFF2CC5A;
	}
	if (kind == 0)
	{
		if (x < m || x >= size - m || y < m / 2 || y >= size - m / 2)
			return 0;
		if (x == m || x == size - m - 1 || y == m / 2 || y == size - m / 2 - 1)
			return 0xFF808080;
		return 0xFFFFFFFF;
	}
	if (x < m / 2 || x >= size - m / 2 || y < m / 2 || y >= size - m / 2)
		return 0;
	return tiles[index % 8];
}

static void *make_icon(int kind, int index, int size)
{
	CreateBitmapFn create = (CreateBitmapFn)gdiplus("GdipCreateBitmapFromScan0");
	SetPixelFn set = (SetPixelFn)gdiplus("GdipBitmapSetPixel");
	ToHiconFn tohicon = (ToHiconFn)gdiplus("GdipCreateHICONFromBitmap");
	DisposeFn dispose = (DisposeFn)gdiplus("GdipDisposeImage");
	StartupFn startup = (StartupFn)gdiplus("GdiplusStartup");
	void *bitmap = NULL, *hicon = NULL;
	int x, y;
	if (!create || !set || !tohicon || !dispose)
		return NULL;
	if (create(size, size, 0, 0x0026200A, NULL, &bitmap) == 18 && startup)
	{
		/* 18 is GdiplusNotInitialized: nothing in this process has used System.Drawing yet. */
		uintptr_t token;
		struct { uint32_t version; void *callback; int suppressThread, suppressCodecs; } input = { 1, NULL, 0, 0 };
		startup(&token, &input, NULL);
		create(size, size, 0, 0x0026200A, NULL, &bitmap);
	}
	if (!bitmap)
		return NULL;
	for (y = 0; y < size; y++)
		for (x = 0; x < size; x++)
			set(bitmap, x, y, pixel(kind, index, size, x, y));
	tohicon(bitmap, &hicon);
	dispose(bitmap);
	return hicon;
}

/* ---- paths ---- */

/* The path with Windows backslashes turned into '/'. */
static void unix_path(const char *path, char *out, size_t n)
{
	size_t i;
	for (i = 0; path && path[i] && i + 1 < n; i++)
		out[i] = path[i] == '\\' ? '/' : path[i];
	out[i] = 0;
}

/* How many icons a file holds: the system folder's shell32.dll and url.dll (every Windows has them, whatever
   folder the caller names) hold 24 and 2; any other .ico, .exe or .dll that exists holds 1; the rest none. */
static unsigned icon_count(const char *path)
{
	char p[4096];
	const char *name, *dot;
	struct stat st;
	unix_path(path, p, sizeof p);
	name = strrchr(p, '/') ? strrchr(p, '/') + 1 : p;
	if (strcasecmp(name, "shell32.dll") == 0)
		return 24;
	if (strcasecmp(name, "url.dll") == 0)
		return 2;
	dot = strrchr(name, '.');
	if (!dot || (strcasecmp(dot, ".ico") && strcasecmp(dot, ".exe") && strcasecmp(dot, ".dll")))
		return 0;
	return stat(p, &st) == 0 && S_ISREG(st.st_mode) ? 1 : 0;
}

/* ---- the system image list: an object with an IUnknown table, as SHGetImageList hands out ---- */

static long list_refs = 1;

static long list_query(void *self, const void *iid, void **out)
{
	*out = self;
	list_refs++;
	return 0;
}

static unsigned long list_addref(void *self)
{
	fprintf(stderr, "[shell32] IImageList.AddRef() -> %ld\n", ++list_refs);
	return list_refs;
}

static unsigned long list_release(void *self)
{
	/* The system image list is shared: releasing a reference never frees it. */
	if (list_refs > 1)
		list_refs--;
	fprintf(stderr, "[shell32] IImageList.Release() -> %ld\n", list_refs);
	return list_refs;
}

static void *list_table[] = { (void *)list_query, (void *)list_addref, (void *)list_release };
static struct { void **table; } system_list = { list_table };

int SHGetImageList(int iImageList, const void *riid, void **ppv)
{
	*ppv = &system_list;
	list_refs++;
	fprintf(stderr, "[shell32] SHGetImageList(list=%d) -> 0 (list %p)\n", iImageList, (void *)&system_list);
	return 0;
}

/* ---- exports ---- */

uintptr_t SHGetFileInfo(const char *pszPath, uint32_t dwFileAttributes, SHFILEINFO *psfi, uint32_t cbFileInfo, uint32_t uFlags)
{
	char p[4096];
	struct stat st;
	int exists, folder;
	uintptr_t result = 0;
	unix_path(pszPath, p, sizeof p);
	exists = stat(p, &st) == 0;
	folder = exists ? S_ISDIR(st.st_mode) : (dwFileAttributes & 0x10) != 0;
	if (psfi)
	{
		psfi->hIcon = NULL;
		psfi->iIcon = 0;
	}
	if (exists || (uFlags & SHGFI_USEFILEATTRIBUTES))
	{
		result = 1;
		if ((uFlags & SHGFI_ICON) && psfi)
			psfi->hIcon = make_icon(folder ? 1 : 0, 0, (uFlags & SHGFI_SMALLICON) ? 16 : 32);
		if (uFlags & SHGFI_SYSICONINDEX)
			result = (uintptr_t)&system_list;
	}
	fprintf(stderr, "[shell32] SHGetFileInfo(path=\"%s\", attr=0x%x, flags=0x%x) -> 0x%lx (hIcon=%p, iIcon=%d)\n",
		pszPath ? pszPath : "(null)", dwFileAttributes, uFlags, (unsigned long)result,
		psfi ? psfi->hIcon : NULL, psfi ? psfi->iIcon : 0);
	return result;
}

unsigned ExtractIconEx(const char *lpszFile, int nIconIndex, void **phiconLarge, void **phiconSmall, unsigned nIcons)
{
	unsigned count = icon_count(lpszFile), done = 0;
	if (nIconIndex == -1 && !phiconLarge && !phiconSmall)
		done = count;
	else
		for (; nIconIndex >= 0 && done < nIcons && (unsigned)nIconIndex + done < count; done++)
		{
			if (phiconLarge)
				phiconLarge[done] = make_icon(2, nIconIndex + done, 32);
			if (phiconSmall)
				phiconSmall[done] = make_icon(2, nIconIndex + done, 16);
		}
	fprintf(stderr, "[shell32] ExtractIconEx(file=\"%s\", index=%d, large=%s, small=%s, n=%u) -> %u\n",
		lpszFile ? lpszFile : "(null)", nIconIndex, phiconLarge ? "yes" : "no", phiconSmall ? "yes" : "no", nIcons, done);
	return done;
}
