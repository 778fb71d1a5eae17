/* Stand-in for the Windows CE device's CoreDll PlaySound, which Sound.Play calls. It plays
   nothing: it writes the path it was asked to play to standard error and returns 1 when that
   file can be opened, else 0. */
#include <stdio.h>

int PlaySound(const char *szSound, void *hMod, int flags)
{
	FILE *f;
	fprintf(stderr, "PlaySound: %s\n", szSound);
	f = fopen(szSound, "rb");
	if (f == NULL)
		return 0;
	fclose(f);
	return 1;
}
