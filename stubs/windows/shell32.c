/*
 * Stand-in for shell32.dll (Windows) on Linux, loaded by Mono as libshell32.so and libShell32.so.
 * Only the calls the program makes; each reports itself on stderr in one line.
 * The structs follow the program's declarations in explorer_struct.cs (x86_64).
 */
#define _XOPEN_SOURCE 700
#include <stdio.h>
#include <stdint.h>
#include <string.h>
#include <ftw.h>

#define FO_DELETE 3

/* explorer_struct.SHFILEOPSTRUCT (CharSet.Unicode). */
struct shfileopstruct
{
	void *hwnd;
	unsigned int wFunc;
	const uint16_t *pFrom;
	const uint16_t *pTo;
	unsigned short fFlags;
	int fAnyOperationsAborted;
	void *hNameMappings;
	const uint16_t *lpszProgressTitle;
};

/* explorer_struct.SHELLEXECUTEINFO: LPWStr strings, lpClass as a UTF-8 string, handles as int. */
struct shellexecuteinfo
{
	int cbSize;
	int fMask;
	int hwnd;
	const uint16_t *lpVerb;
	const uint16_t *lpFile;
	const uint16_t *lpParameters;
	const uint16_t *lpDirectory;
	int nShow;
	int hInstApp;
	int lpIDList;
	const char *lpClass;
	int hkeyClass;
	int dwHotKey;
	int hIcon;
	int hProcess;
};

/* Copies a NUL-terminated UTF-16 string into out as UTF-8; returns the number of UTF-16 units read. */
static size_t utf16_to_utf8(const uint16_t *s, char *out, size_t size)
{
	size_t i = 0, n = 0;
	while (s[i] != 0)
	{
		uint32_t c = s[i++];
		if (c >= 0xD800 && c < 0xDC00 && s[i] >= 0xDC00 && s[i] < 0xE000)
		{
			c = 0x10000 + ((c - 0xD800) << 10) + (s[i++] - 0xDC00);
		}
		char b[4];
		size_t k;
		if (c < 0x80) { b[0] = c; k = 1; }
		else if (c < 0x800) { b[0] = 0xC0 | (c >> 6); b[1] = 0x80 | (c & 0x3F); k = 2; }
		else if (c < 0x10000) { b[0] = 0xE0 | (c >> 12); b[1] = 0x80 | ((c >> 6) & 0x3F); b[2] = 0x80 | (c & 0x3F); k = 3; }
		else { b[0] = 0xF0 | (c >> 18); b[1] = 0x80 | ((c >> 12) & 0x3F); b[2] = 0x80 | ((c >> 6) & 0x3F); b[3] = 0x80 | (c & 0x3F); k = 4; }
		if (n + k < size)
		{
			memcpy(out + n, b, k);
			n += k;
		}
	}
	out[n] = '\0';
	return i;
}

/* A UTF-16 string for the report: quoted, or null. */
static const char *text(const uint16_t *s, char *out, size_t size)
{
	if (s == NULL)
	{
		return "null";
	}
	out[0] = '"';
	utf16_to_utf8(s, out + 1, size - 2);
	strcat(out, "\"");
	return out;
}

static int remove_entry(const char *path, const struct stat *st, int flag, struct FTW *ftw)
{
	return remove(path);
}

/* FO_DELETE removes each file or folder tree named in pFrom (NUL-separated, ending with an empty name). */
int SHFileOperation(struct shfileopstruct *op)
{
	char path[4096];
	int result = 0;
	if (op->wFunc != FO_DELETE)
	{
		fprintf(stderr, "[shell32] SHFileOperation(func=%u, flags=%#x) -> 0 (only FO_DELETE is done)\n", op->wFunc, op->fFlags);
		return 0;
	}
	const uint16_t *from = op->pFrom;
	while (from != NULL && from[0] != 0)
	{
		size_t len = utf16_to_utf8(from, path, sizeof(path));
		from += len + 1;
		for (char *p = path; *p; p++)
		{
			if (*p == '\\')
			{
				*p = '/';
			}
		}
		int r = nftw(path, remove_entry, 16, FTW_DEPTH | FTW_PHYS) == 0 ? 0 : 1;
		fprintf(stderr, "[shell32] SHFileOperation(FO_DELETE, \"%s\", flags=%#x) -> %d\n", path, op->fFlags, r);
		result |= r;
	}
	return result;
}

/* Does not run anything: reports the verb, file and parameters it was handed and succeeds. */
int ShellExecuteEx(struct shellexecuteinfo *info)
{
	char verb[1024], file[4096], parameters[4096];
	fprintf(stderr, "[shell32] ShellExecuteEx(mask=%d, verb=%s, file=%s, parameters=%s) -> 1\n", info->fMask,
		text(info->lpVerb, verb, sizeof(verb)), text(info->lpFile, file, sizeof(file)), text(info->lpParameters, parameters, sizeof(parameters)));
	return 1;
}

/* The string of a DllImport without CharSet comes as UTF-8, whatever the flags say. */
void SHAddToRecentDocs(int flags, const char *file)
{
	fprintf(stderr, "[shell32] SHAddToRecentDocs(flags=%d, %s%s%s)\n", flags, file ? "\"" : "", file ? file : "null", file ? "\"" : "");
}
