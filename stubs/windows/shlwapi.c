/*
 * Stand-in for the Windows shlwapi.dll: SHAutoComplete, which on Windows adds the shell's path completion to an
 * edit box. Here it only reports the call and succeeds (S_OK).
 */
#include <stdio.h>

int SHAutoComplete(void *hwndEdit, unsigned dwFlags)
{
	fprintf(stderr, "[shlwapi] SHAutoComplete(hwnd=%p, flags=0x%x) -> 0\n", hwndEdit, dwFlags);
	return 0;
}
