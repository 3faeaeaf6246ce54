/*
 * Stand-in for the native NPL proxy library pmNPLProxy.dll (Win32Api.PPRX* of the counter).
 * Talks TCP to the NPL server stand-in (stubs/NplServer) with a frame of its own:
 *   12-byte little-endian header {uint32 data_size, uint16 msg_type, uint16 msg_id, uint32 relay_token}
 *   followed by data_size bytes of UTF-8 JSON.
 * Tells the listening window of "connected" (1), "data to read" (2) and "closed" (8) by posting
 * its notify message (1199) as an X11 ClientMessage with the atom _SWF_PostMessageAtom
 * (data.l = {hwnd, msg, wParam = broker handle, lParam = event | error << 16}), which Mono's
 * X11 driver hands to the form's WndProc. Broker handles are small numbers: Mono keeps only the
 * low 32 bits of wParam on the way.
 */
#include <errno.h>
#include <netdb.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>
#include <X11/Xlib.h>

#define FP_EVENT_CONNECT 1
#define FP_EVENT_READ 2
#define FP_EVENT_CLOSE 8
#define HEADER_SIZE 12

typedef struct NPL_MESSAGE {
    uint16_t msg_type;
    uint16_t msg_id;
    uint32_t relay_token;
    int32_t data_size;
    char *data_buf;
} NPL_MESSAGE;

typedef struct QUEUED_MESSAGE {
    NPL_MESSAGE message;
    struct QUEUED_MESSAGE *next;
} QUEUED_MESSAGE;

typedef struct BROKER {
    long id;
    int sock;
    int closing;
    char address[64];
    uint16_t port;
    unsigned long hwnd;
    int notify_msg;
    int64_t io_event;
    pthread_t reader;
    pthread_mutex_t lock;
    QUEUED_MESSAGE *head, *tail;
    struct BROKER *next;
} BROKER;

static __thread int last_error;
static pthread_mutex_t global_lock = PTHREAD_MUTEX_INITIALIZER;
static BROKER *brokers;
static long last_broker_id;
static Display *display;
static Atom post_atom;

static BROKER *find_broker(void *hp)
{
    BROKER *b;
    pthread_mutex_lock(&global_lock);
    for (b = brokers; b && b->id != (long)hp; b = b->next)
        ;
    pthread_mutex_unlock(&global_lock);
    if (!b)
        last_error = EBADF;
    return b;
}

static void post_event(BROKER *b, int event, int error)
{
    XEvent ev;
    if (!(b->io_event & event) || b->closing)
        return;
    pthread_mutex_lock(&global_lock);
    if (!display) {
        display = XOpenDisplay(NULL);
        if (display)
            post_atom = XInternAtom(display, "_SWF_PostMessageAtom", False);
    }
    if (display) {
        memset(&ev, 0, sizeof(ev));
        ev.xclient.type = ClientMessage;
        ev.xclient.display = display;
        ev.xclient.window = b->hwnd;
        ev.xclient.message_type = post_atom;
        ev.xclient.format = 32;
        ev.xclient.data.l[0] = (long)b->hwnd;
        ev.xclient.data.l[1] = b->notify_msg;
        ev.xclient.data.l[2] = b->id;
        ev.xclient.data.l[3] = (event & 0xFFFF) | ((error & 0x7FFF) << 16);
        XSendEvent(display, b->hwnd, False, NoEventMask, &ev);
        XFlush(display);
    }
    pthread_mutex_unlock(&global_lock);
}

static int read_full(int sock, void *buf, size_t size)
{
    size_t done = 0;
    while (done < size) {
        ssize_t n = recv(sock, (char *)buf + done, size - done, 0);
        if (n <= 0)
            return -1;
        done += n;
    }
    return 0;
}

static int connect_broker(BROKER *b)
{
    struct addrinfo hints, *res, *ai;
    char port[8];
    int err;
    memset(&hints, 0, sizeof(hints));
    hints.ai_family = AF_UNSPEC;
    hints.ai_socktype = SOCK_STREAM;
    snprintf(port, sizeof(port), "%u", b->port);
    if (getaddrinfo(b->address, port, &hints, &res) != 0)
        return EHOSTUNREACH;
    err = ECONNREFUSED;
    for (ai = res; ai; ai = ai->ai_next) {
        int sock = socket(ai->ai_family, ai->ai_socktype, ai->ai_protocol);
        if (sock < 0)
            continue;
        if (connect(sock, ai->ai_addr, ai->ai_addrlen) == 0) {
            pthread_mutex_lock(&b->lock);
            if (b->closing) {
                close(sock);
                err = ECANCELED;
            } else {
                b->sock = sock;
                err = 0;
            }
            pthread_mutex_unlock(&b->lock);
            break;
        }
        err = errno;
        close(sock);
    }
    freeaddrinfo(res);
    return err;
}

static void *reader_thread(void *arg)
{
    BROKER *b = arg;
    unsigned char header[HEADER_SIZE];
    int err = connect_broker(b);
    post_event(b, FP_EVENT_CONNECT, err);
    if (err)
        return NULL;
    while (read_full(b->sock, header, HEADER_SIZE) == 0) {
        QUEUED_MESSAGE *q = calloc(1, sizeof(QUEUED_MESSAGE));
        memcpy(&q->message.data_size, header, 4);
        memcpy(&q->message.msg_type, header + 4, 2);
        memcpy(&q->message.msg_id, header + 6, 2);
        memcpy(&q->message.relay_token, header + 8, 4);
        q->message.data_buf = calloc(1, q->message.data_size + 1);
        if (read_full(b->sock, q->message.data_buf, q->message.data_size) != 0) {
            free(q->message.data_buf);
            free(q);
            break;
        }
        pthread_mutex_lock(&b->lock);
        if (b->tail)
            b->tail->next = q;
        else
            b->head = q;
        b->tail = q;
        pthread_mutex_unlock(&b->lock);
        post_event(b, FP_EVENT_READ, 0);
    }
    post_event(b, FP_EVENT_CLOSE, 0);
    return NULL;
}

int PPRXInitProxy(void)
{
    return 0;
}

void PPRXReleaseProxy(void)
{
    pthread_mutex_lock(&global_lock);
    if (display)
        XCloseDisplay(display);
    display = NULL;
    pthread_mutex_unlock(&global_lock);
}

int PPRXGetErrorCode(void)
{
    return last_error;
}

int PPRXGetErrorMsg(int error_code, char *buffer, int count)
{
    if (!buffer || count <= 0)
        return 0;
    strncpy(buffer, strerror(error_code), count - 1);
    buffer[count - 1] = 0;
    return (int)strlen(buffer);
}

/* address is the counter's ASCII bytes of the server address, not always NUL-terminated. */
void *PPRXOpenBroker(const char *address, short port, void *hwnd_listener, int notify_msg, int64_t io_event)
{
    BROKER *b = calloc(1, sizeof(BROKER));
    int i;
    for (i = 0; i < (int)sizeof(b->address) - 1; i++) {
        char c = address[i];
        if (!((c >= '0' && c <= '9') || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '.' || c == '-' || c == ':'))
            break;
        b->address[i] = c;
    }
    b->sock = -1;
    b->port = (uint16_t)port;
    b->hwnd = (unsigned long)hwnd_listener;
    b->notify_msg = notify_msg;
    b->io_event = io_event;
    pthread_mutex_init(&b->lock, NULL);
    pthread_mutex_lock(&global_lock);
    if (pthread_create(&b->reader, NULL, reader_thread, b) != 0) {
        pthread_mutex_unlock(&global_lock);
        last_error = errno;
        free(b);
        return (void *)-1;
    }
    b->id = ++last_broker_id;
    b->next = brokers;
    brokers = b;
    pthread_mutex_unlock(&global_lock);
    return (void *)b->id;
}

int PPRXCloseBroker(void *hp)
{
    BROKER *b = find_broker(hp), **p;
    QUEUED_MESSAGE *q;
    if (!b)
        return -1;
    pthread_mutex_lock(&global_lock);
    for (p = &brokers; *p != b; p = &(*p)->next)
        ;
    *p = b->next;
    pthread_mutex_unlock(&global_lock);
    pthread_mutex_lock(&b->lock);
    b->closing = 1;
    if (b->sock >= 0)
        shutdown(b->sock, SHUT_RDWR);
    pthread_mutex_unlock(&b->lock);
    pthread_join(b->reader, NULL);
    if (b->sock >= 0)
        close(b->sock);
    while ((q = b->head)) {
        b->head = q->next;
        free(q->message.data_buf);
        free(q);
    }
    pthread_mutex_destroy(&b->lock);
    free(b);
    return 0;
}

int PPRXSendMsg(void *hp, NPL_MESSAGE *msg)
{
    BROKER *b = find_broker(hp);
    unsigned char header[HEADER_SIZE];
    int ok;
    if (!b)
        return -1;
    memcpy(header, &msg->data_size, 4);
    memcpy(header + 4, &msg->msg_type, 2);
    memcpy(header + 6, &msg->msg_id, 2);
    memcpy(header + 8, &msg->relay_token, 4);
    pthread_mutex_lock(&b->lock);
    ok = b->sock >= 0
        && send(b->sock, header, HEADER_SIZE, MSG_NOSIGNAL) == HEADER_SIZE
        && (msg->data_size <= 0 || send(b->sock, msg->data_buf, msg->data_size, MSG_NOSIGNAL) == msg->data_size);
    pthread_mutex_unlock(&b->lock);
    if (!ok) {
        last_error = b->sock >= 0 ? errno : ENOTCONN;
        return -1;
    }
    return msg->data_size;
}

int PPRXReadMsg(void *hp, NPL_MESSAGE **ret_msg)
{
    BROKER *b = find_broker(hp);
    QUEUED_MESSAGE *q;
    *ret_msg = NULL;
    if (!b)
        return -1;
    pthread_mutex_lock(&b->lock);
    q = b->head;
    if (q) {
        b->head = q->next;
        if (!b->head)
            b->tail = NULL;
    }
    pthread_mutex_unlock(&b->lock);
    if (!q) {
        last_error = EAGAIN;
        return -1;
    }
    *ret_msg = &q->message;
    return q->message.data_size;
}

int PPRXFreeMsg(NPL_MESSAGE *msg)
{
    if (!msg)
        return 0;
    free(msg->data_buf);
    free(msg);
    return 1;
}

int PPRXGetRemoteAddr(void *hp, char *ret_ip_addr, int size, int *port)
{
    BROKER *b = find_broker(hp);
    if (!b)
        return -1;
    if (ret_ip_addr && size > 0) {
        strncpy(ret_ip_addr, b->address, size - 1);
        ret_ip_addr[size - 1] = 0;
    }
    if (port)
        *port = b->port;
    return 0;
}
