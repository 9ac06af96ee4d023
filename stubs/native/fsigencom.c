// Stand-in for the FSI server's communications DLL (fsigencom.dll), part of the host.
// fsigencom_init only checks that the given path names an existing folder;
// fsigencom_abort does nothing. Both log one line to stderr.
// Build: gcc -shared -fPIC -O2 -o fsigencom.dll fsigencom.c

#include <stdint.h>
#include <stdio.h>
#include <sys/stat.h>

// Mono passes the C# char[] as 8-bit chars, NUL-terminated.
int fsigencom_init(uint8_t mode, uint32_t bn, const char *path)
{
	char buf[4096];
	struct stat st;
	size_t i;
	int ok;

	(void)bn;
	// Backslashes are read as slashes
	for (i = 0; i < sizeof(buf) - 1 && path[i] != 0; i++)
	{
		buf[i] = path[i] == '\\' ? '/' : path[i];
	}
	buf[i] = 0;
	ok = stat(buf, &st) == 0 && S_ISDIR(st.st_mode);
	fprintf(stderr, "fsigencom: init mode %u, path %s: %s\n", mode, buf, ok ? "ok" : "not found");
	return ok ? 1 : 0;
}

void fsigencom_abort(uint16_t taskid)
{
	fprintf(stderr, "fsigencom: abort task %u\n", taskid);
}
