/*
 * Stand-in for the icon part of the Windows user32.dll: DestroyIcon. The HICONs of the stand-ins (and those of
 * Mono's System.Drawing on Linux) are libgdiplus bitmaps, so destroying one disposes that bitmap.
 */
#include <dlfcn.h>
#include <stdio.h>

int DestroyIcon(void *hIcon)
{
	static int (*dispose)(void *);
	int ok;
	if (!dispose)
	{
		void *lib = dlopen("libgdiplus.so.0", RTLD_NOW);
		dispose = lib ? (int (*)(void *))dlsym(lib, "GdipDisposeImage") : NULL;
	}
	ok = hIcon && dispose && dispose(hIcon) == 0;
	fprintf(stderr, "[user32] DestroyIcon(%p) -> %d\n", hIcon, ok);
	return ok;
}
