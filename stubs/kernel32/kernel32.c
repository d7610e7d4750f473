/* Stand-in for the two kernel32 functions that SetupIniIP calls, which Mono lacks:
   WritePrivateProfileString and GetPrivateProfileString on an INI file ("[section]" lines, "key=value" lines).
   SetupIniIP declares them with CharSet.Unicode, so the strings arrive as UTF-16; the file is kept as UTF-8.
   The path is a Windows one ("<dir>\service.ini"): each backslash is read as a slash. */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* UTF-16 to a new UTF-8 string */
static char *narrow(const uint16_t *s)
{
    size_t n = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 0x3F); *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

/* UTF-8 into a UTF-16 buffer of size units, always terminated; returns the units written */
static int widen(const char *s, uint16_t *buf, int size)
{
    const unsigned char *p = (const unsigned char *)s;
    int n = 0;
    if (size <= 0) return 0;
    while (*p) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) c &= 0x3F >> more;
        while (more-- && (*p & 0xC0) == 0x80) c = c << 6 | (*p++ & 0x3F);
        if (c >= 0x10000) {
            if (n + 2 > size - 1) break;
            buf[n++] = 0xD800 + ((c - 0x10000) >> 10);
            buf[n++] = 0xDC00 + ((c - 0x10000) & 0x3FF);
        } else {
            if (n + 1 > size - 1) break;
            buf[n++] = c;
        }
    }
    buf[n] = 0;
    return n;
}

static char *unix_path(const uint16_t *path)
{
    char *p = narrow(path);
    for (char *q = p; *q; q++)
        if (*q == '\\') *q = '/';
    return p;
}

static char *trim(char *s)
{
    while (*s == ' ' || *s == '\t') s++;
    char *e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = 0;
    return s;
}

/* the section a "[name]" line opens (0 if not such a line) */
static int is_section(char *line, const char *section, int *matches)
{
    char *t = trim(line);
    char *end = strchr(t, ']');
    if (*t != '[' || !end) return 0;
    *matches = (size_t)(end - t - 1) == strlen(section) && strncasecmp(t + 1, section, end - t - 1) == 0;
    return 1;
}

/* the value of a "key=value" line for this key (NULL if not) */
static char *key_value(char *line, const char *key)
{
    char *eq = strchr(line, '=');
    if (!eq) return NULL;
    *eq = 0;
    int same = strcasecmp(trim(line), key) == 0;
    *eq = '=';
    return same ? trim(eq + 1) : NULL;
}

int64_t WritePrivateProfileString(const uint16_t *section, const uint16_t *key, const uint16_t *val, const uint16_t *path)
{
    char *sec = narrow(section), *k = narrow(key), *v = val ? narrow(val) : NULL, *file = unix_path(path);
    char **lines = NULL, *line = NULL;
    size_t cap = 0, n = 0;
    int in = 0, found_section = 0;
    long key_line = -1, section_end = -1;
    FILE *f = fopen(file, "r");
    while (f && getline(&line, &cap, f) > 0) {
        lines = realloc(lines, (n + 1) * sizeof *lines);
        lines[n] = strdup(line);
        char *copy = strdup(line);
        if (is_section(copy, sec, &in)) {
            if (in) { found_section = 1; section_end = n; }
        } else if (in) {
            section_end = n;
            free(copy);
            copy = strdup(line);
            if (key_line < 0 && key_value(copy, k)) key_line = n;
        }
        free(copy);
        n++;
    }
    if (f) fclose(f);
    free(line);
    /* the key replaces its line, or goes at the end of its section, or into a new section at the end;
       a NULL value deletes the key */
    int ok = (f = fopen(file, "w")) != NULL;
    for (size_t i = 0; ok && i < n; i++) {
        if ((long)i == key_line) { if (v) fprintf(f, "%s=%s\n", k, v); }
        else fprintf(f, "%s%s", lines[i], strchr(lines[i], '\n') ? "" : "\n");
        if (v && key_line < 0 && (long)i == section_end) fprintf(f, "%s=%s\n", k, v);
    }
    if (ok && v && !found_section) fprintf(f, "[%s]\n%s=%s\n", sec, k, v);
    if (f) ok = fclose(f) == 0;
    for (size_t i = 0; i < n; i++) free(lines[i]);
    free(lines); free(sec); free(k); free(v); free(file);
    return ok;
}

int32_t GetPrivateProfileString(const uint16_t *section, const uint16_t *key, const uint16_t *def, uint16_t *ret, int32_t size, const uint16_t *path)
{
    char *sec = narrow(section), *k = narrow(key), *file = unix_path(path);
    char *line = NULL, *found = NULL, *value;
    size_t cap = 0;
    int in_section = 0, n;
    FILE *f = fopen(file, "r");
    while (f && !found && getline(&line, &cap, f) > 0) {
        char *copy = strdup(line);
        if (!is_section(copy, sec, &in_section) && in_section) {
            free(copy);
            copy = strdup(line);
            if ((value = key_value(copy, k))) found = strdup(value);
        }
        free(copy);
    }
    if (f) fclose(f);
    free(line);
    if (found) {
        n = widen(found, ret, size);
    } else {
        char *d = def ? narrow(def) : strdup("");
        n = widen(d, ret, size);
        free(d);
    }
    free(found); free(sec); free(k); free(file);
    return n;
}
