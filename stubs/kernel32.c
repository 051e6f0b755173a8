/* Stands in for kernel32's INI file functions (GetPrivateProfileString / GetPrivateProfileSection /
 * WritePrivateProfileString, ANSI versions, as ElvaVia.WinAPI.SafeNativeMethods declares them for Helper/Ini.cs).
 * They really read and write the INI file at the path the caller passes. Section and key names match without
 * regard to case; blank lines and ';' comments are skipped when reading and kept when writing. */
#include "standin.h"
#include <stdio.h>
#include <ctype.h>
#include <strings.h>

typedef struct { char **line; int n; } ini_t;

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

static void ini_load(ini_t *f, const char *path)
{
    f->line = 0; f->n = 0;
    FILE *fp = path ? fopen(path, "r") : 0;
    if (!fp) return;
    char buf[4096];
    while (fgets(buf, sizeof buf, fp)) {
        buf[strcspn(buf, "\r\n")] = 0;
        f->line = realloc(f->line, (f->n + 1) * sizeof *f->line);
        f->line[f->n++] = strdup(buf);
    }
    fclose(fp);
}

static void ini_free(ini_t *f) { for (int i = 0; i < f->n; i++) free(f->line[i]); free(f->line); }

/* the section name of line i ("[name]"), copied into out; 0 if the line is not a section header */
static int is_section(const char *l, char *out, size_t size)
{
    char tmp[4096]; strncpy(tmp, l, sizeof tmp - 1); tmp[sizeof tmp - 1] = 0;
    char *s = trim(tmp), *e;
    if (*s != '[' || !(e = strchr(s, ']'))) return 0;
    *e = 0; snprintf(out, size, "%s", trim(s + 1));
    return 1;
}

/* split a "key=value" line into trimmed key and value (pointers into tmp); 0 for blank lines and comments */
static int is_pair(const char *l, char *tmp, size_t size, char **key, char **val)
{
    snprintf(tmp, size, "%s", l);
    char *s = trim(tmp), *eq;
    if (!*s || *s == ';' || *s == '#' || *s == '[' || !(eq = strchr(s, '='))) return 0;
    *eq = 0; *key = trim(s); *val = trim(eq + 1);
    size_t n = strlen(*val);                      /* "quoted" values lose their quotes */
    if (n >= 2 && ((*val)[0] == '"' || (*val)[0] == '\'') && (*val)[n - 1] == (*val)[0]) { (*val)[n - 1] = 0; (*val)++; }
    return 1;
}

/* index of the header line of section sec, or -1; *end = index just past the section's last non-blank line */
static int find_section(ini_t *f, const char *sec, int *end)
{
    char name[4096];
    for (int i = 0; i < f->n; i++) {
        if (!is_section(f->line[i], name, sizeof name) || strcasecmp(name, sec)) continue;
        int j = i + 1, last = i + 1;
        for (; j < f->n && !is_section(f->line[j], name, sizeof name); j++)
            if (*trim(strcpy(name, f->line[j]))) last = j + 1;
        if (end) *end = last;
        return i;
    }
    return -1;
}

/* copy a list of strings "a\0b\0\0" into buf of size chars; returns chars copied without the final \0 */
static unsigned put_list(char *buf, unsigned size, char **items, int n)
{
    unsigned pos = 0;
    if (size < 2) { if (size) buf[0] = 0; return 0; }
    for (int i = 0; i < n; i++) {
        size_t len = strlen(items[i]);
        if (pos + len + 2 > size) { len = size - pos - 2; memcpy(buf + pos, items[i], len); pos += len; buf[pos++] = 0; buf[pos] = 0; return size - 2; }
        memcpy(buf + pos, items[i], len + 1); pos += len + 1;
    }
    buf[pos] = 0;
    if (pos == 0) buf[1] = 0;
    return pos;
}

EXPORT unsigned GetPrivateProfileString(const char *sec, const char *key, const char *def, char *buf, unsigned size, const char *path)
{
    ini_t f; ini_load(&f, path);
    char **items = malloc((f.n + 1) * sizeof *items), tmp[4096], name[4096], *k, *v;
    int n = 0, end = 0, s;
    unsigned ret;
    if (!sec || !key) {                            /* list of section names, or of the keys of one section */
        for (int i = 0; i < f.n; i++) {
            if (!sec && is_section(f.line[i], name, sizeof name)) items[n++] = strdup(name);
        }
        if (sec && (s = find_section(&f, sec, &end)) >= 0)
            for (int i = s + 1; i < end; i++) if (is_pair(f.line[i], tmp, sizeof tmp, &k, &v)) items[n++] = strdup(k);
        ret = put_list(buf, size, items, n);
        for (int i = 0; i < n; i++) free(items[i]);
    } else {
        char dflt[4096]; snprintf(dflt, sizeof dflt, "%s", def ? def : "");
        const char *val = trim(dflt);
        if ((s = find_section(&f, sec, &end)) >= 0)
            for (int i = s + 1; i < end; i++)
                if (is_pair(f.line[i], tmp, sizeof tmp, &k, &v) && !strcasecmp(k, key)) { val = v; break; }
        size_t len = strlen(val);
        if (size == 0) ret = 0;
        else { if (len > size - 1) len = size - 1; memcpy(buf, val, len); buf[len] = 0; ret = (unsigned)len; }
    }
    free(items); ini_free(&f);
    return ret;
}

EXPORT unsigned GetPrivateProfileSection(const char *sec, char *buf, unsigned size, const char *path)
{
    ini_t f; ini_load(&f, path);
    char **items = malloc((f.n + 1) * sizeof *items), tmp[4096], *k, *v;
    int n = 0, end = 0, s = sec ? find_section(&f, sec, &end) : -1;
    if (s >= 0)
        for (int i = s + 1; i < end; i++)
            if (is_pair(f.line[i], tmp, sizeof tmp, &k, &v)) {
                items[n] = malloc(strlen(k) + strlen(v) + 2);
                sprintf(items[n++], "%s=%s", k, v);
            }
    unsigned ret = put_list(buf, size, items, n);
    for (int i = 0; i < n; i++) free(items[i]);
    free(items); ini_free(&f);
    return ret;
}

/* key NULL deletes the section, value NULL deletes the key; otherwise the key is replaced or added (with its section) */
EXPORT int WritePrivateProfileString(const char *sec, const char *key, const char *value, const char *path)
{
    if (!sec || !path) return 0;
    ini_t f; ini_load(&f, path);
    char tmp[4096], *k, *v, *newline = 0;
    int end = 0, s = find_section(&f, sec, &end), at = -1, del_from = -1, del_to = -1;
    if (key && value) { newline = malloc(strlen(key) + strlen(value) + 2); sprintf(newline, "%s=%s", key, value); }
    if (s >= 0 && !key) { del_from = s; del_to = end; }
    else if (s >= 0) {
        for (int i = s + 1; i < end; i++)
            if (is_pair(f.line[i], tmp, sizeof tmp, &k, &v) && !strcasecmp(k, key)) { at = i; break; }
        if (at >= 0 && newline) { free(f.line[at]); f.line[at] = newline; newline = 0; }
        else if (at >= 0) { del_from = at; del_to = at + 1; }
    }
    FILE *fp = fopen(path, "w");
    if (!fp) { free(newline); ini_free(&f); return 0; }
    for (int i = 0; i < f.n; i++) {
        if (i >= del_from && i < del_to) continue;
        if (newline && s >= 0 && i == end) { fprintf(fp, "%s\n", newline); free(newline); newline = 0; }
        fprintf(fp, "%s\n", f.line[i]);
    }
    if (newline) {                                 /* section end is the end of file, or a new section */
        if (s < 0) fprintf(fp, "%s[%s]\n", f.n && *trim(strcpy(tmp, f.line[f.n - 1])) ? "\n" : "", sec);
        fprintf(fp, "%s\n", newline);
        free(newline);
    }
    fclose(fp); ini_free(&f);
    return 1;
}
