/* Stand-in for CALLEMEXMsgEncDec.dll, the VAN (card/easy-pay) message library of the counter:
   CALLEMEXTransaction sends a request telegram over TCP and reads the answer; CALLEMEXMsgEncDec encodes or
   decodes a telegram (here: copied unchanged); CALLEMEXLogPathSet names its log file. The VAN server address
   the caller passes is replaced by the setting CALLEMEX_VAN_ADDRESS (default 127.0.0.1), its port by CALLEMEX_VAN_PORT
   if set (the VAN stand-in stubs/Van listens there). */
#include <arpa/inet.h>
#include <errno.h>
#include <netinet/in.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/time.h>
#include <unistd.h>

#define OUT_SIZE 4096

static char log_path[512];

void CALLEMEXLogPathSet(const char *strPath)
{
    snprintf(log_path, sizeof log_path, "%s", strPath ? strPath : "");
}

int CALLEMEXMsgEncDec(int nType, const char *strSndData, int nSndLen, unsigned char *strOutData)
{
    (void)nType;
    if (strSndData == NULL || strOutData == NULL || nSndLen < 0 || nSndLen > OUT_SIZE)
        return -1;
    memcpy(strOutData, strSndData, (size_t)nSndLen);
    return nSndLen;
}

/* Returns the bytes received (> 0), or -1 connect failed, -2 send failed, -3 nothing received. */
int CALLEMEXTransaction(const char *strIP, int nPort, const char *strSnd, int nSndLen, unsigned char *strOutData)
{
    const char *address = getenv("CALLEMEX_VAN_ADDRESS"), *port = getenv("CALLEMEX_VAN_PORT");
    struct sockaddr_in server;
    struct timeval timeout = { 10, 0 };
    (void)strIP;
    memset(&server, 0, sizeof server);
    server.sin_family = AF_INET;
    server.sin_port = htons((unsigned short)(port && *port ? atoi(port) : nPort));
    if (inet_pton(AF_INET, address && *address ? address : "127.0.0.1", &server.sin_addr) != 1)
        return -1;

    int sock = socket(AF_INET, SOCK_STREAM, 0);
    if (sock < 0)
        return -1;
    setsockopt(sock, SOL_SOCKET, SO_RCVTIMEO, &timeout, sizeof timeout);
    if (connect(sock, (struct sockaddr *)&server, sizeof server) != 0) {
        close(sock);
        return -1;
    }
    /* the runtime's signals may interrupt the calls: go on where they stopped */
    int sent = 0, n;
    while (sent < nSndLen) {
        n = (int)send(sock, strSnd + sent, (size_t)(nSndLen - sent), MSG_NOSIGNAL);
        if (n < 0 && errno == EINTR)
            continue;
        if (n <= 0) {
            close(sock);
            return -2;
        }
        sent += n;
    }
    int total = 0;
    while (total < OUT_SIZE) {
        n = (int)recv(sock, strOutData + total, (size_t)(OUT_SIZE - total), 0);
        if (n < 0 && errno == EINTR)
            continue;
        if (n <= 0)
            break;
        total += n;
    }
    close(sock);
    return total > 0 ? total : -3;
}
