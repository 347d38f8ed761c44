/*
 * Stand-in for the icon part of the Windows shell32.dll: SHGetFileInfo, ExtractIconEx and SHGetImageList.
 * ExtractIconEx counts the icons the named file holds: an icon file's images (the count of its ICONDIR header), a
 * program's or library's (a PE file's) icon groups (the RT_GROUP_ICON entries of its resource directory); a
 * missing file or any other file holds none. Every icon, of a file, a folder or an icon file, is a placeholder,
 * one blank square, made as an HICON the way Mono's System.Drawing makes them on Linux: an HICON is a
 * libgdiplus bitmap (GdipCreateHICONFromBitmap), so Icon.FromHandle accepts it and DestroyIcon disposes it.
 * The system image list is a dummy object with an IUnknown table; it holds no images.
 */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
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

/* A blank (plain grey) square of size pixels, in a clear border of size / 16 that lets a list's selection show. */
static void *make_icon(int size)
{
	CreateBitmapFn create = (CreateBitmapFn)gdiplus("GdipCreateBitmapFromScan0");
	SetPixelFn set = (SetPixelFn)gdiplus("GdipBitmapSetPixel");
	ToHiconFn tohicon = (ToHiconFn)gdiplus("GdipCreateHICONFromBitmap");
	DisposeFn dispose = (DisposeFn)gdiplus("GdipDisposeImage");
	StartupFn startup = (StartupFn)gdiplus("GdiplusStartup");
	void *bitmap = NULL, *hicon = NULL;
	int x, y, m = size / 16;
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
			set(bitmap, x, y, x < m || y < m || x >= size - m || y >= size - m ? 0 : 0xFFC0C0C0);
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

/* Reads n bytes at offset of the file into b; 0 when the file holds fewer. */
static int read_at(FILE *f, unsigned long offset, unsigned char *b, size_t n)
{
	return fseek(f, (long)offset, SEEK_SET) == 0 && fread(b, 1, n, f) == n;
}

static unsigned le16(const unsigned char *b)
{
	return b[0] | b[1] << 8;
}

static unsigned long le32(const unsigned char *b)
{
	return le16(b) | (unsigned long)le16(b + 2) << 16;
}

/* How many icons a file holds: an icon file (ICONDIR: reserved 0, type 1) the idCount of its header; a PE file
   (DOS header "MZ", at its e_lfanew "PE\0\0") the entries of the RT_GROUP_ICON (14) directory under the root of
   its resources (data directory 2 of the optional header, an RVA mapped to the file through the section table);
   any other file none. */
static unsigned icon_count(const char *path)
{
	char p[4096];
	unsigned char b[40];
	unsigned long pe, table, rva = 0, va, size, root = 0, i, n;
	unsigned count = 0;
	FILE *f;
	unix_path(path, p, sizeof p);
	if (!(f = fopen(p, "rb")))
		return 0;
	if (read_at(f, 0, b, 6) && le16(b) == 0 && le16(b + 2) == 1)
		count = le16(b + 4);
	else if (read_at(f, 0, b, 2) && b[0] == 'M' && b[1] == 'Z' && read_at(f, 0x3C, b, 4) &&
		read_at(f, pe = le32(b), b, 24) && memcmp(b, "PE\0\0", 4) == 0)
	{
		/* The COFF header gives the sections and the optional header's size; the optional header's data
		   directories follow its first 96 bytes (PE32, magic 0x10b) or 112 (PE32+, 0x20b), 8 bytes each. */
		n = le16(b + 6);
		table = pe + 24 + le16(b + 20);
		if (read_at(f, pe + 24, b, 2) && read_at(f, pe + 24 + (le16(b) == 0x20b ? 112 : 96) + 2 * 8, b, 4))
			rva = le32(b);
		for (i = 0; rva && i < n && read_at(f, table + 40 * i, b, 40); i++)
		{
			va = le32(b + 12);
			size = le32(b + 8) > le32(b + 16) ? le32(b + 8) : le32(b + 16);
			if (rva >= va && rva < va + size)
				root = rva - va + le32(b + 20);
		}
		/* A resource directory: 16 bytes ending in its counts of named and id entries, then 8 bytes an entry
		   (name or id; offset from the root, with the high bit set for a subdirectory). */
		n = root && read_at(f, root, b, 16) ? le16(b + 12) + le16(b + 14) : 0;
		for (i = 0; i < n && read_at(f, root + 16 + 8 * i, b, 8); i++)
			if (le32(b) == 14 && (le32(b + 4) & 0x80000000) && read_at(f, root + (le32(b + 4) & 0x7FFFFFFF), b, 16))
				count = le16(b + 12) + le16(b + 14);
	}
	fclose(f);
	return count;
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
	int exists;
	uintptr_t result = 0;
	unix_path(pszPath, p, sizeof p);
	exists = stat(p, &st) == 0;
	if (psfi)
	{
		psfi->hIcon = NULL;
		psfi->iIcon = 0;
	}
	if (exists || (uFlags & SHGFI_USEFILEATTRIBUTES))
	{
		result = 1;
		if ((uFlags & SHGFI_ICON) && psfi)
			psfi->hIcon = make_icon((uFlags & SHGFI_SMALLICON) ? 16 : 32);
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
				phiconLarge[done] = make_icon(32);
			if (phiconSmall)
				phiconSmall[done] = make_icon(16);
		}
	fprintf(stderr, "[shell32] ExtractIconEx(file=\"%s\", index=%d, large=%s, small=%s, n=%u) -> %u\n",
		lpszFile ? lpszFile : "(null)", nIconIndex, phiconLarge ? "yes" : "no", phiconSmall ? "yes" : "no", nIcons, done);
	return done;
}
