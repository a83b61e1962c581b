/* Stand-in for kernel32's two INI profile calls (GetPrivateProfileString and
 * WritePrivateProfileString), loaded by Mono for DllImport("kernel32") as libkernel32.so.
 * It works on the INI file at the given path: "[section]" and "key=value" lines, section and
 * key matched without regard to case. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

#define MAX_LINES 4096
#define MAX_LINE 1024

static int read_lines(const char *file, char lines[][MAX_LINE])
{
    FILE *f = fopen(file, "r");
    int n = 0;
    if (!f) return 0;
    while (n < MAX_LINES && fgets(lines[n], MAX_LINE, f)) {
        lines[n][strcspn(lines[n], "\r\n")] = 0;
        n++;
    }
    fclose(f);
    return n;
}

/* Copies s without its leading and trailing blanks into out. */
static void trim(const char *s, size_t len, char *out)
{
    while (len > 0 && isspace((unsigned char)*s)) { s++; len--; }
    while (len > 0 && isspace((unsigned char)s[len - 1])) len--;
    memcpy(out, s, len);
    out[len] = 0;
}

/* 1 when the line is "[name]"; its name goes to out. */
static int section_name(const char *line, char *out)
{
    char t[MAX_LINE];
    trim(line, strlen(line), t);
    if (t[0] != '[' || t[strlen(t) - 1] != ']') return 0;
    trim(t + 1, strlen(t) - 2, out);
    return 1;
}

/* 1 when the line is "key=value" for this key; the value goes to value (if not NULL). */
static int key_line(const char *line, const char *key, char *value)
{
    const char *eq = strchr(line, '=');
    char k[MAX_LINE];
    if (!eq) return 0;
    trim(line, eq - line, k);
    if (strcasecmp(k, key) != 0) return 0;
    if (value) trim(eq + 1, strlen(eq + 1), value);
    return 1;
}

/* Finds the section's header line and the key's line in it (-1 when absent); *end is the
 * line after the section's last key line. */
static void locate(char lines[][MAX_LINE], int n, const char *section, const char *key,
                   int *head, int *found, int *end, char *value)
{
    char name[MAX_LINE];
    int i, in = 0;
    *head = *found = *end = -1;
    for (i = 0; i < n; i++) {
        if (section_name(lines[i], name)) {
            if (in) break;
            in = strcasecmp(name, section) == 0;
            if (in) *head = *end = i + 1;
            continue;
        }
        if (!in) continue;
        if (strchr(lines[i], '=')) *end = i + 1;
        if (*found < 0 && key_line(lines[i], key, value)) *found = i;
    }
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    static char lines[MAX_LINES][MAX_LINE];
    char value[MAX_LINE];
    int head, found, end, len;
    int n = read_lines(file, lines);
    if (size <= 0) return 0;
    locate(lines, n, section, key, &head, &found, &end, value);
    if (found < 0) strcpy(value, def ? def : "");
    len = strlen(value);
    if (len > size - 1) len = size - 1;
    memcpy(ret, value, len);
    ret[len] = 0;
    return len;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val,
                               const char *file)
{
    static char lines[MAX_LINES][MAX_LINE];
    int head, found, end, i;
    int n = read_lines(file, lines);
    FILE *f;
    if (!section || !key || !val) return 0;
    locate(lines, n, section, key, &head, &found, &end, NULL);
    f = fopen(file, "w");
    if (!f) return 0;
    for (i = 0; i < n; i++) {
        if (i == found) { fprintf(f, "%s=%s\n", key, val); continue; }
        if (found < 0 && i == end) fprintf(f, "%s=%s\n", key, val);
        fprintf(f, "%s\n", lines[i]);
    }
    if (head < 0) fprintf(f, "[%s]\n%s=%s\n", section, key, val);
    else if (found < 0 && end == n) fprintf(f, "%s=%s\n", key, val);
    fclose(f);
    return 1;
}
