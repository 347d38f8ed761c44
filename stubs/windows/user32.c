/*
 * Stand-in for user32.dll (Windows) on Linux, loaded by Mono as libuser32.so.
 * Only the calls the program makes; each reports itself on stderr in one line.
 * FindWindow and SendMessage reach the windows of this process only, through the Mono runtime that loaded
 * this library (its embedding API, found with dlsym): Windows messaging between programs is not rebuilt.
 */
#include <stdio.h>
#include <stdint.h>
#include <string.h>
#include <dlfcn.h>

#define WM_COPYDATA 0x4A
#define LVM_SETIMAGELIST 0x1003

/* A function of Mono's embedding API. */
#define MONO(name) ((void *(*)())dlsym(RTLD_DEFAULT, #name))

/* A class of Mono's System.Windows.Forms. */
static void *forms(const char *name)
{
	return MONO(mono_class_from_name)(MONO(mono_image_loaded)("System.Windows.Forms"), "System.Windows.Forms", name);
}

/* Runs the static method name of klass, or (klass NULL) the method name of obj's class. */
static void *invoke(void *klass, void *obj, const char *name, int count, void **args)
{
	return MONO(mono_runtime_invoke)(MONO(mono_class_get_method_from_name)(klass ? klass : MONO(mono_object_get_class)(obj), name, count), obj, args, NULL);
}

int ReleaseCapture(void)
{
	fprintf(stderr, "[user32] ReleaseCapture() -> 1\n");
	return 1;
}

/*
 * SendMessage(IntPtr, int, int, int), SendMessage(IntPtr, int, IntPtr, IntPtr) for LVM_SETIMAGELIST and
 * SendMessage(IntPtr, int, IntPtr, ref COPYDATASTRUCT) for WM_COPYDATA: the window's procedure runs at once
 * (Mono's XplatUI.SendMessage) and its result is returned.
 */
intptr_t SendMessage(void *hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
	void *args[] = { &hWnd, &msg, &wParam, &lParam };
	intptr_t result;

	/* The int form's wParam and lParam come in the low 32 bits only. */
	if (msg != WM_COPYDATA && msg != LVM_SETIMAGELIST)
	{
		wParam = (int)wParam;
		lParam = (int)lParam;
	}
	result = *(intptr_t *)MONO(mono_object_unbox)(invoke(forms("XplatUI"), NULL, "SendMessage", 4, args));
	fprintf(stderr, "[user32] SendMessage(hwnd=%p, msg=%#x, wParam=%#lx, lParam=%#lx) -> %ld\n", hWnd, msg, (long)wParam, (long)lParam, (long)result);
	return result;
}

void *GetForegroundWindow(void)
{
	fprintf(stderr, "[user32] GetForegroundWindow() -> 0\n");
	return NULL;
}

/* StringBuilder of a DllImport without CharSet: a char buffer. */
int GetWindowText(void *hWnd, char *text, int count)
{
	if (text != NULL && count > 0)
	{
		text[0] = '\0';
	}
	fprintf(stderr, "[user32] GetWindowText(hwnd=%p, count=%d) -> 0\n", hWnd, count);
	return 0;
}

unsigned int SetCursorPos(unsigned int x, unsigned int y)
{
	fprintf(stderr, "[user32] SetCursorPos(x=%d, y=%d) -> 0\n", (int)x, (int)y);
	return 0;
}

int RegisterHotKey(void *hWnd, int id, int fsModifiers, int vk)
{
	fprintf(stderr, "[user32] RegisterHotKey(id=%d, mod=%d, vk=%d) -> 1\n", id, fsModifiers, vk);
	return 1;
}

int UnregisterHotKey(void *hWnd, int id)
{
	fprintf(stderr, "[user32] UnregisterHotKey(id=%d) -> 1\n", id);
	return 1;
}

/*
 * Strings of a CharSet.Auto/Ansi DllImport come as UTF-8. The first window of this process, shown or
 * hidden, titled windowName: Mono keeps them all in the static Hashtable Hwnd.windows.
 */
void *FindWindow(const char *className, const char *windowName)
{
	void *hwnd = forms("Hwnd"), *windows = NULL, *each, *window, *handle, *title, *found = NULL;
	void *args[] = { &handle, &title };
	char *text, zombie;

	MONO(mono_field_static_get_value)(MONO(mono_class_vtable)(MONO(mono_domain_get)(), hwnd), MONO(mono_class_get_field_from_name)(hwnd, "windows"), &windows);
	each = invoke(NULL, windows, "GetEnumerator", 0, NULL);
	while (found == NULL && *(char *)MONO(mono_object_unbox)(invoke(NULL, each, "MoveNext", 0, NULL)))
	{
		window = invoke(NULL, each, "get_Value", 0, NULL);
		/* A zombie's X window is destroyed already: it has no title left to read. */
		MONO(mono_field_get_value)(window, MONO(mono_class_get_field_from_name)(hwnd, "zombie"), &zombie);
		if (zombie)
		{
			continue;
		}
		handle = *(void **)MONO(mono_object_unbox)(invoke(NULL, window, "get_Handle", 0, NULL));
		invoke(forms("XplatUI"), NULL, "GetText", 2, args);
		text = MONO(mono_string_to_utf8)(title);
		if (text != NULL && strcmp(text, windowName) == 0)
		{
			found = handle;
		}
		MONO(mono_free)(text);
	}
	fprintf(stderr, "[user32] FindWindow(class=%s%s%s, title=%s%s%s) -> %p\n", className ? "\"" : "", className ? className : "null", className ? "\"" : "",
		windowName ? "\"" : "", windowName ? windowName : "null", windowName ? "\"" : "", found);
	return found;
}
