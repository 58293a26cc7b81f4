/*
 * Stand-in for the ArchestrA Logger's LoggerDLL.dll, built as a Linux shared library under
 * that file name: the five cdecl exports that wwLog's delegates describe. Each LOG* call
 * appends one line to LoggerDLL.log beside this library:
 * time <TAB> Info|Warning|Error <TAB> identity name <TAB> message (UTF-8).
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define MAX_NAME 512

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int last_id;
static char (*names)[MAX_NAME];
static int names_size;

/* UTF-16 (as Mono marshals LPWStr) to UTF-8, cut at the buffer's end. */
static void utf16_to_utf8(const uint16_t *in, char *out, size_t size)
{
    size_t n = 0;
    while (in && *in && n + 5 < size) {
        uint32_t c = *in++;
        if (c >= 0xD800 && c < 0xDC00 && *in >= 0xDC00 && *in < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*in++ - 0xDC00);
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = 0xC0 | c >> 6; out[n++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[n++] = 0xE0 | c >> 12; out[n++] = 0x80 | (c >> 6 & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
        else { out[n++] = 0xF0 | c >> 18; out[n++] = 0x80 | (c >> 12 & 0x3F); out[n++] = 0x80 | (c >> 6 & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
    }
    out[n] = 0;
}

static void log_line(int id, const char *level, const uint16_t *msg)
{
    static char path[4096];
    Dl_info info;
    char text[16384];
    char stamp[32];
    time_t now = time(0);
    FILE *f;

    utf16_to_utf8(msg, text, sizeof text);
    strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
    pthread_mutex_lock(&lock);
    if (!path[0] && dladdr((void *)log_line, &info) && info.dli_fname) {
        const char *slash = strrchr(info.dli_fname, '/');
        int dir = slash ? (int)(slash - info.dli_fname + 1) : 0;
        snprintf(path, sizeof path, "%.*sLoggerDLL.log", dir, info.dli_fname);
    }
    f = fopen(path, "a");
    if (f) {
        fprintf(f, "%s\t%s\t%s\t%s\n", stamp, level, id > 0 && id <= names_size ? names[id - 1] : "", text);
        fclose(f);
    }
    pthread_mutex_unlock(&lock);
}

int REGISTERLOGGERCLIENT(int *id)
{
    pthread_mutex_lock(&lock);
    *id = ++last_id;
    names = realloc(names, sizeof *names * last_id);
    names[last_id - 1][0] = 0;
    names_size = last_id;
    pthread_mutex_unlock(&lock);
    return 0;
}

void SETIDENTITYNAME(int id, const uint16_t *name)
{
    pthread_mutex_lock(&lock);
    if (id > 0 && id <= names_size)
        utf16_to_utf8(name, names[id - 1], MAX_NAME);
    pthread_mutex_unlock(&lock);
}

void LOGINFO(int id, const uint16_t *msg) { log_line(id, "Info", msg); }
void LOGWARNING(int id, const uint16_t *msg) { log_line(id, "Warning", msg); }
void LOGERROR(int id, const uint16_t *msg) { log_line(id, "Error", msg); }
