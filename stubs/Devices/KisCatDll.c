/* Stand-in for KisCatDll.dll, the KIS card terminal's receipt printer library: CAT_Print sends the receipt
   bytes to the printer of the terminal on COM port nPort. Here they are appended to the file named by
   NPL_CAT_PRINT_FILE (default /tmp/KisCatDll-COM<port>.prn). Returns the bytes written, -1 on failure. */
#include <stdio.h>
#include <stdlib.h>

int CAT_Print(int nPort, int nSpeed, const unsigned char *pData, int nLength)
{
    char path[256];
    const char *file = getenv("NPL_CAT_PRINT_FILE");
    (void)nSpeed;
    if (file == NULL || *file == '\0') {
        snprintf(path, sizeof path, "/tmp/KisCatDll-COM%d.prn", nPort);
        file = path;
    }
    FILE *out = fopen(file, "ab");
    if (out == NULL || pData == NULL || nLength < 0)
        return -1;
    size_t written = fwrite(pData, 1, (size_t)nLength, out);
    fclose(out);
    return (int)written;
}
