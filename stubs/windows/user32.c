/*
 * Stand-in for user32.dll (Windows) on Linux, loaded by Mono as libuser32.so.
 * Only the calls the program makes; each reports itself on stderr in one line.
 * Windows messaging between programs is not rebuilt: FindWindow finds no window.
 */
#include <stdio.h>
#include <stdint.h>

#define WM_COPYDATA 0x4A

int ReleaseCapture(void)
{
	fprintf(stderr, "[user32] ReleaseCapture() -> 1\n");
	return 1;
}

/* SendMessage(IntPtr, int, int, int), and SendMessage(IntPtr, int, IntPtr, ref COPYDATASTRUCT) for WM_COPYDATA. */
intptr_t SendMessage(void *hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
	if (msg == WM_COPYDATA)
	{
		fprintf(stderr, "[user32] SendMessage(hwnd=%p, msg=%#x, wParam=%#lx, lParam=%p) -> 0\n", hWnd, msg, (long)wParam, (void *)lParam);
	}
	else
	{
		fprintf(stderr, "[user32] SendMessage(hwnd=%p, msg=%d, wParam=%d, lParam=%d) -> 0\n", hWnd, msg, (int)wParam, (int)lParam);
	}
	return 0;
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

/* Strings of a CharSet.Auto/Ansi DllImport come as UTF-8. */
void *FindWindow(const char *className, const char *windowName)
{
	fprintf(stderr, "[user32] FindWindow(class=%s%s%s, title=%s%s%s) -> 0\n", className ? "\"" : "", className ? className : "null", className ? "\"" : "",
		windowName ? "\"" : "", windowName ? windowName : "null", windowName ? "\"" : "");
	return NULL;
}
