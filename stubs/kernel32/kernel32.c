/* Stand-in for the two INI functions of Windows' kernel32 that CommonLib imports with
 * DllImport("kernel32"). Mono looks that name up as libkernel32.so; the build compiles this file
 * to it with the machine's gcc. Windows INI rules: names compare without case, the default comes
 * back when the file, section or key is missing, the value is cut to fit the buffer (size - 1),
 * and a write creates the file and the section when they are not there yet. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

/* Reads the whole file; NULL when it can't be opened. */
static char *read_all(const char *path)
{
    FILE *f = fopen(path, "rb");
    long n;
    char *buf;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(n + 1);
    n = (long)fread(buf, 1, n, f);
    buf[n] = '\0';
    fclose(f);
    return buf;
}

/* If line is "[name]", copies the name (trimmed) into out and returns 1. */
static int section_name(char *line, char *out, size_t outsize)
{
    char *t = trim(line), *close;
    if (*t != '[' || !(close = strchr(t, ']'))) return 0;
    *close = '\0';
    snprintf(out, outsize, "%s", trim(t + 1));
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char *text = path ? read_all(path) : NULL, *line, *save = NULL, *found = NULL;
    char current[1024] = "";
    int in_section = 0, n;
    const char *value;

    if (size <= 0) { free(text); return 0; }
    for (line = text ? strtok_r(text, "\r\n", &save) : NULL; line && !found;
         line = strtok_r(NULL, "\r\n", &save)) {
        char *eq;
        if (section_name(line, current, sizeof current)) {
            in_section = section && strcasecmp(current, section) == 0;
            continue;
        }
        if (!in_section || !key || !(eq = strchr(line, '='))) continue;
        *eq = '\0';
        if (strcasecmp(trim(line), key) == 0) found = trim(eq + 1);
    }
    value = found ? found : (def ? def : "");
    n = (int)strlen(value);
    if (!found) while (n > 0 && value[n - 1] == ' ') n--;
    if (n > size - 1) n = size - 1;
    memcpy(ret, value, n);
    ret[n] = '\0';
    free(text);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char *text, *line, *save = NULL, current[1024] = "";
    int in_section = 0, section_seen = 0, written = 0;
    FILE *out;
    size_t len;
    char *tmp;

    if (!section || !path) return 0;
    text = read_all(path);
    len = strlen(path);
    tmp = malloc(len + 5);
    snprintf(tmp, len + 5, "%s.tmp", path);
    if (!(out = fopen(tmp, "wb"))) { free(text); free(tmp); return 0; }

    for (line = text ? strtok_r(text, "\r\n", &save) : NULL; line; line = strtok_r(NULL, "\r\n", &save)) {
        char copy[4096], *eq;
        snprintf(copy, sizeof copy, "%s", line);
        if (section_name(copy, current, sizeof current)) {
            if (in_section && !written && key && val) { fprintf(out, "%s=%s\r\n", key, val); written = 1; }
            in_section = strcasecmp(current, section) == 0;
            section_seen |= in_section;
            if (in_section && !key) continue;           /* a null key deletes the section */
            fprintf(out, "%s\r\n", line);
            continue;
        }
        if (in_section && !key) continue;
        snprintf(copy, sizeof copy, "%s", line);
        if (in_section && key && (eq = strchr(copy, '=')) && (*eq = '\0', strcasecmp(trim(copy), key) == 0)) {
            if (val && !written) fprintf(out, "%s=%s\r\n", key, val);   /* a null value deletes the key */
            written = 1;
            continue;
        }
        fprintf(out, "%s\r\n", line);
    }
    if (key && val && !written) {
        if (!section_seen) fprintf(out, "[%s]\r\n", section);
        fprintf(out, "%s=%s\r\n", key, val);
    }
    fclose(out);
    free(text);
    if (rename(tmp, path) != 0) { remove(tmp); free(tmp); return 0; }
    free(tmp);
    return 1;
}
