/* Stand-in for PMFSLib.dll, the counter's file sender to the seat PCs: OpenSend opens a sending session,
   StartFileSend sends one file ("file|download path|PC numbers"), EndFileSend ends one, CloseSend closes the
   session. Here a sent file is copied into PMFS_SEND_DIR (default /tmp/pmfs-send). Returns 0, -1 on failure. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

static int session_open;

int OpenSend(int nType)
{
    (void)nType;
    session_open = 1;
    return 0;
}

int StartFileSend(const char *sData)
{
    char file[1024], target[1280];
    const char *dir = getenv("PMFS_SEND_DIR");
    const char *bar, *name;
    if (!session_open || sData == NULL || (bar = strchr(sData, '|')) == NULL || (size_t)(bar - sData) >= sizeof file)
        return -1;
    memcpy(file, sData, (size_t)(bar - sData));
    file[bar - sData] = '\0';
    name = strrchr(file, '/');
    dir = dir && *dir ? dir : "/tmp/pmfs-send";
    mkdir(dir, 0777);
    snprintf(target, sizeof target, "%s/%s", dir, name ? name + 1 : file);

    FILE *in = fopen(file, "rb"), *out = in ? fopen(target, "wb") : NULL;
    if (out == NULL) {
        if (in) fclose(in);
        return -1;
    }
    char buffer[8192];
    size_t n;
    while ((n = fread(buffer, 1, sizeof buffer, in)) > 0)
        fwrite(buffer, 1, n, out);
    fclose(in);
    fclose(out);
    return 0;
}

int EndFileSend(int nIndex)
{
    (void)nIndex;
    return session_open ? 0 : -1;
}

int CloseSend(void)
{
    session_open = 0;
    return 0;
}
