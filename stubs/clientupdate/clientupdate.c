/*
 * Stand-in for ClientUpdate.dll, the update server's client (ClientUpdateForm). The "server" is
 * a folder named by ONETOUCH_UPDATES (default $ONETOUCH_ROOT/Updates, else $HOME/Updates): each
 * installer in it is a release, in version order, except one whose name holds "beta". Strings
 * are UTF-16 as the form marshals them. Downloads copy the served file in chunks; a missing
 * folder gives the error code OpenURL (the server cannot be reached).
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { ERR_OPENURL = 2, ERR_FILE = 7, ERR_READ = 8, MAXV = 64, CHUNK = 65536 };
static char dir[4096], rel[MAXV][256], beta[256];
static unsigned nrel, err;
static FILE *src, *dst;

static void to_utf8(const uint16_t *w, char *out, size_t size)
{
    size_t o = 0;
    for (; *w && o + 4 < size; w++) {
        unsigned c = *w;
        if (c == '\\') c = '/';
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | c >> 6; out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xE0 | c >> 12; out[o++] = 0x80 | (c >> 6 & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
}

/* Copies a UTF-8 name into buf as UTF-16 (no terminator needed); returns its length. */
static unsigned to_utf16(const char *s, uint16_t *buf, int size)
{
    const unsigned char *p = (const unsigned char *)s;
    int n = 0;
    while (*p && n < size) {
        unsigned c = *p++;
        if (c >= 0xE0) { c = (c & 0x0F) << 12 | (p[0] & 0x3F) << 6 | (p[1] & 0x3F); p += 2; }
        else if (c >= 0xC0) { c = (c & 0x1F) << 6 | (*p++ & 0x3F); }
        buf[n++] = (uint16_t)c;
    }
    return n;
}

static int by_version(const void *a, const void *b) { return strverscmp(a, b); }

void ConnectToInternetAndRetrieveReleaseVersions(const uint16_t *type)
{
    const char *env = getenv("ONETOUCH_UPDATES"), *root = getenv("ONETOUCH_ROOT");
    if (env && *env) snprintf(dir, sizeof dir, "%s", env);
    else snprintf(dir, sizeof dir, "%s/Updates", root && *root ? root : getenv("HOME"));
    nrel = 0;
    beta[0] = 0;
    DIR *d = opendir(dir);
    if (!d) { err = ERR_OPENURL; return; }
    for (struct dirent *e; (e = readdir(d)) != NULL;) {
        if (e->d_name[0] == '.') continue;
        if (strcasestr(e->d_name, "beta")) snprintf(beta, sizeof beta, "%s", e->d_name);
        else if (nrel < MAXV) snprintf(rel[nrel++], sizeof rel[0], "%s", e->d_name);
    }
    closedir(d);
    qsort(rel, nrel, sizeof rel[0], by_version);
    err = 0;
}

unsigned GetNumberofVersions(void) { return nrel; }
unsigned GetLatestVersionIndex(void) { return nrel ? nrel - 1 : 0; }
unsigned GetErrorCode(void) { return err; }

unsigned GetSoftwareVersion(uint16_t *buf, int size, int index)
{
    return index >= 0 && (unsigned)index < nrel ? to_utf16(rel[index], buf, size) : 0;
}

unsigned GetBetaVersion(uint16_t *buf, int size) { return to_utf16(beta, buf, size); }

unsigned CloseInternetFileHandles(void)
{
    if (src) fclose(src);
    if (dst) fclose(dst);
    src = dst = NULL;
    return 0;
}

/* Next chunk of the served file into the saved one; 0 at its end. */
unsigned DownLoadFile(void)
{
    static char buf[CHUNK];
    if (!src) return 0;
    size_t n = fread(buf, 1, CHUNK, src);
    if (ferror(src) || fwrite(buf, 1, n, dst) != n) err = ERR_READ, n = 0;
    if (n == 0) CloseInternetFileHandles();
    return (unsigned)n;
}

/* Starts the download of the version named like the file saved in directory; its first chunk. */
unsigned SaveVersion(const uint16_t *directory, const uint16_t *version)
{
    char name[1024], path[8192];
    CloseInternetFileHandles();
    to_utf8(version, name, sizeof name);
    snprintf(path, sizeof path, "%s/%s", dir, name);
    src = fopen(path, "rb");
    to_utf8(directory, path, 4096);
    strncat(path, name, sizeof path - strlen(path) - 1);
    dst = src ? fopen(path, "wb") : NULL;
    if (!dst) { CloseInternetFileHandles(); err = ERR_FILE; return 0; }
    return DownLoadFile();
}
