/*
 * Stand-in for the Win32 calls the program makes (kernel32, user32, shell32, version.dll) on
 * machines without Windows. Mono maps those DLL names here through OneTouchPhoto.exe.config.
 * Strings arrive as UTF-8 char*. INI files are read and written for real; the desktop calls
 * (hot keys, window messages) only answer as a desktop with nothing to do would.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>

/* Windows paths joined with '\' become '/'. */
static char *unix_path(const char *p)
{
    char *s = strdup(p ? p : "");
    for (char *c = s; *c; c++)
        if (*c == '\\') *c = '/';
    return s;
}

static char *read_all(const char *file, long *size)
{
    char *path = unix_path(file);
    FILE *f = fopen(path, "rb");
    free(path);
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *buf = malloc(n + 1);
    n = (long)fread(buf, 1, n, f);
    buf[n] = 0;
    fclose(f);
    if (size) *size = n;
    return buf;
}

static void trim(char **b, char **e)
{
    while (*b < *e && isspace((unsigned char)**b)) (*b)++;
    while (*e > *b && isspace((unsigned char)(*e)[-1])) (*e)--;
}

/* Finds key in section; returns a malloc'd value or NULL. */
static char *ini_get(const char *file, const char *section, const char *key)
{
    char *text = read_all(file, NULL);
    if (!text) return NULL;
    char *result = NULL;
    int in = 0;
    for (char *line = text; line && *line;) {
        char *next = strchr(line, '\n');
        char *end = next ? next : line + strlen(line);
        char *b = line, *e = end;
        trim(&b, &e);
        if (b < e && *b == '[') {
            char *close = memchr(b, ']', e - b);
            in = close && (size_t)(close - b - 1) == strlen(section) && strncasecmp(b + 1, section, close - b - 1) == 0;
        } else if (in && b < e && *b != ';') {
            char *eq = memchr(b, '=', e - b);
            if (eq) {
                char *kb = b, *ke = eq;
                trim(&kb, &ke);
                if ((size_t)(ke - kb) == strlen(key) && strncasecmp(kb, key, ke - kb) == 0) {
                    char *vb = eq + 1, *ve = e;
                    trim(&vb, &ve);
                    result = strndup(vb, ve - vb);
                    break;
                }
            }
        }
        line = next ? next + 1 : NULL;
    }
    free(text);
    return result;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *out, int size, const char *file)
{
    if (size <= 0) return 0;
    char *v = (section && key) ? ini_get(file, section, key) : NULL;
    const char *src = v ? v : (def ? def : "");
    int n = (int)strlen(src);
    if (n > size - 1) n = size - 1;
    memcpy(out, src, n);
    out[n] = 0;
    free(v);
    return n;
}

int GetPrivateProfileInt(const char *section, const char *key, int def, const char *file)
{
    char *v = ini_get(file, section, key);
    if (!v) return def;
    int n = isdigit((unsigned char)v[0]) || v[0] == '-' ? atoi(v) : 0;
    free(v);
    return n;
}

static void make_dirs(char *path)
{
    for (char *c = path + 1; *c; c++)
        if (*c == '/') { *c = 0; mkdir(path, 0777); *c = '/'; }
}

/* Sets key=value in section (value NULL deletes the key), creating file and section as needed. */
int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    if (!section) return 0;
    char *text = read_all(file, NULL);
    if (!text) text = strdup("");
    size_t cap = strlen(text) + strlen(section) + (key ? strlen(key) : 0) + (value ? strlen(value) : 0) + 16;
    char *out = malloc(cap);
    size_t o = 0;
    int in = 0, done = 0, seen = 0;
    for (char *line = text; line && *line;) {
        char *next = strchr(line, '\n');
        char *end = next ? next : line + strlen(line);
        char *b = line, *e = end;
        trim(&b, &e);
        int skip = 0;
        if (b < e && *b == '[') {
            if (in && !done && key && value) {
                o += sprintf(out + o, "%s=%s\n", key, value);
                done = 1;
            }
            char *close = memchr(b, ']', e - b);
            in = close && (size_t)(close - b - 1) == strlen(section) && strncasecmp(b + 1, section, close - b - 1) == 0;
            seen |= in;
        } else if (in && key && b < e) {
            char *eq = memchr(b, '=', e - b);
            if (eq) {
                char *kb = b, *ke = eq;
                trim(&kb, &ke);
                if ((size_t)(ke - kb) == strlen(key) && strncasecmp(kb, key, ke - kb) == 0) {
                    skip = 1;
                    if (value && !done) {
                        o += sprintf(out + o, "%s=%s\n", key, value);
                        done = 1;
                    }
                }
            }
        }
        if (in && !key) skip = 1; /* key NULL removes the whole section */
        if (!skip && end > line) {
            memcpy(out + o, line, end - line);
            o += end - line;
            out[o++] = '\n';
        }
        line = next ? next + 1 : NULL;
    }
    if (key && value && !done) {
        if (!seen) o += sprintf(out + o, "[%s]\n", section);
        o += sprintf(out + o, "%s=%s\n", key, value);
    }
    char *path = unix_path(file);
    make_dirs(path);
    FILE *f = fopen(path, "wb");
    free(path);
    int ok = 0;
    if (f) {
        ok = fwrite(out, 1, o, f) == o;
        fclose(f);
    }
    free(out);
    free(text);
    return ok;
}

/* CSIDL_COMMON_APPDATA (35) and CSIDL_PROGRAM_FILES (38): folders under ONETOUCH_ROOT, else $HOME. */
int SHGetFolderPath(void *hwnd, int folder, void *token, int flags, char *path)
{
    const char *root = getenv("ONETOUCH_ROOT");
    char base[4096];
    snprintf(base, sizeof base, "%s", root && *root ? root : (getenv("HOME") ? getenv("HOME") : "/tmp"));
    const char *sub = folder == 38 ? "Program Files" : "ProgramData";
    snprintf(path, 260, "%s/%s", base, sub);
    mkdir(base, 0777);
    mkdir(path, 0777);
    return 0;
}

int RegisterHotKey(void *hwnd, int id, int mods, int vk) { return 1; }
int UnregisterHotKey(void *hwnd, int id) { return 1; }
int SendMessage(void *hwnd, int msg, int wparam, int lparam) { return 0; }
int ReleaseCapture(void) { return 1; }
unsigned GetCurrentProcessId(void) { return (unsigned)getpid(); }
unsigned GetLastError(void) { return 0; }
int AttachConsole(int pid) { return 1; }

/* GlobalMemoryStatusEx: physical memory as the system reports it. */
typedef struct {
    unsigned dwLength, dwMemoryLoad;
    unsigned long long ullTotalPhys, ullAvailPhys, ullTotalPageFile, ullAvailPageFile, ullTotalVirtual, ullAvailVirtual, ullAvailExtendedVirtual;
} MEMORYSTATUSEX;
int GlobalMemoryStatusEx(MEMORYSTATUSEX *m)
{
    unsigned long long page = (unsigned long long)sysconf(_SC_PAGESIZE);
    m->ullTotalPhys = page * (unsigned long long)sysconf(_SC_PHYS_PAGES);
    m->ullAvailPhys = page * (unsigned long long)sysconf(_SC_AVPHYS_PAGES);
    m->dwMemoryLoad = m->ullTotalPhys ? (unsigned)(100 - m->ullAvailPhys * 100 / m->ullTotalPhys) : 0;
    return 1;
}

/* version.dll: the VS_VERSIONINFO block of a PE file's resources (RT_VERSION, 16). */
static unsigned rd16(const unsigned char *p) { return p[0] | p[1] << 8; }
static unsigned rd32(const unsigned char *p) { return rd16(p) | rd16(p + 2) << 16; }

static char *version_block(const char *file, long *len)
{
    long n;
    unsigned char *d = (unsigned char *)read_all(file, &n), *r = NULL;
    if (!d) return NULL;
    long pe = n > 0x40 && d[0] == 'M' && d[1] == 'Z' ? rd32(d + 0x3c) : 0;
    if (pe && pe + 24 < n && !memcmp(d + pe, "PE\0\0", 4)) {
        const unsigned char *opt = d + pe + 24, *sec = opt + rd16(d + pe + 20);
        unsigned dir = rd16(opt) == 0x20b ? 128 : 112, rva = rd32(opt + dir), nsec = rd16(d + pe + 6);
        long base = 0, data = -1, size = 0, found = 0;
        for (unsigned i = 0; i < nsec && sec + 40 * i + 40 <= d + n; i++) { /* the section holding .rsrc */
            const unsigned char *s = sec + 40 * i;
            if (rva >= rd32(s + 12) && rva < rd32(s + 12) + rd32(s + 16)) { base = (long)rd32(s + 20) - rd32(s + 12); found = 1; }
        }
        const unsigned char *dirp = found && base + rva + 16 <= n ? d + base + rva : NULL;
        for (unsigned level = 0; dirp && level < 3; level++) { /* type 16, then the first name, first language */
            unsigned ents = rd16(dirp + 12) + rd16(dirp + 14), off = 0, i;
            for (i = 0; i < ents && !level && rd32(dirp + 16 + 8 * i) != 16; i++) ;
            if (i < ents) off = rd32(dirp + 16 + 8 * i + 4);
            dirp = i < ents && base + rva + (off & 0x7fffffff) + 16 <= n ? d + base + rva + (off & 0x7fffffff) : NULL;
            if (dirp && level == 2) { data = base + rd32(dirp); size = rd32(dirp + 4); }
        }
        if (data >= 0 && data + size <= n && size > 6) {
            r = malloc(size);
            memcpy(r, d + data, size);
            *len = size;
        }
    }
    free(d);
    return (char *)r;
}

int GetFileVersionInfoSize(const char *file, int *handle)
{
    long n = 0;
    char *b = version_block(file, &n);
    if (handle) *handle = 0;
    free(b);
    return (int)n;
}

int GetFileVersionInfo(const char *file, int handle, int size, void *buf)
{
    long n = 0;
    char *b = version_block(file, &n);
    if (!b) return 0;
    memcpy(buf, b, n < size ? n : size);
    free(b);
    return 1;
}

/* Each node: wLength, wValueLength, wType (1 text), UTF-16 key, value, children, 4-byte aligned.
   Text values come back as UTF-8 copies, as the ANSI VerQueryValue gives them. */
static size_t ver_value(const unsigned char *node)
{
    size_t o = 6;
    while (node[o] || node[o + 1]) o += 2;
    return (o + 5) & ~3u;
}

int VerQueryValue(const unsigned char *block, const char *sub, void **value, unsigned *len)
{
    static __thread char out[1024];
    const unsigned char *node = block;
    for (const char *p = sub; *p;) {
        size_t k = strcspn(p, "\\"), o, clen;
        if (k) {
            unsigned vlen = rd16(node + 2) * (rd16(node + 4) ? 2 : 1);
            const unsigned char *child = NULL;
            for (o = (ver_value(node) + vlen + 3) & ~3u; !child && o + 6 < rd16(node) && (clen = rd16(node + o)); o = (o + clen + 3) & ~3u) {
                const unsigned char *c = node + o + 6;
                size_t i = 0;
                while (i < k && !c[2 * i + 1] && tolower(c[2 * i]) == tolower((unsigned char)p[i])) i++;
                if (i == k && !c[2 * k] && !c[2 * k + 1]) child = node + o;
            }
            if (!child) return 0;
            node = child;
        }
        p += k + (p[k] != 0);
    }
    const unsigned char *v = node + ver_value(node);
    size_t n = 0, vlen = rd16(node + 2);
    if (rd16(node + 4)) {
        for (; vlen-- && (v[0] || v[1]) && n + 4 < sizeof out; v += 2) {
            unsigned c = rd16(v);
            if (c < 0x80) out[n++] = c;
            else if (c < 0x800) { out[n++] = 0xc0 | c >> 6; out[n++] = 0x80 | (c & 63); }
            else { out[n++] = 0xe0 | c >> 12; out[n++] = 0x80 | (c >> 6 & 63); out[n++] = 0x80 | (c & 63); }
        }
        out[n] = 0;
    } else {
        memcpy(out, v, n = vlen < sizeof out ? vlen : sizeof out);
    }
    *value = out;
    *len = (unsigned)n;
    return 1;
}
