/*
 * Stand-in for the calls of Windows' kernel32.dll that the controls part (005) makes and Mono
 * lacks: GetPrivateProfileString and WritePrivateProfileString on a plain "[section] key=value"
 * file, and LoadLibrary/GetProcAddress (a library "X.dll" is libX.so beside this one).
 * Strings arrive as UTF-8 (Mono's default marshalling). Built as libkernel32.so beside 005 (a dll
 * map there sends "Kernel32" here too); its option page keeps its settings in SYDATO.A5.AddOn.ini.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static void trim(char *s)
{
    size_t n = strlen(s);
    while (n > 0 && (s[n - 1] == '\n' || s[n - 1] == '\r' || s[n - 1] == ' ' || s[n - 1] == '\t')) s[--n] = 0;
    size_t i = 0;
    while (s[i] == ' ' || s[i] == '\t') i++;
    if (i) memmove(s, s + i, n - i + 1);
}

/* Copies the value of key in section (or def) into ret; answers the number of characters copied. */
int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    const char *found = def ? def : "";
    char line[1024], value[1024], current[256] = "";
    FILE *f = fopen(path, "r");
    if (f) {
        while (fgets(line, sizeof line, f)) {
            trim(line);
            if (line[0] == '[') {
                char *end = strchr(line, ']');
                if (end) { *end = 0; snprintf(current, sizeof current, "%s", line + 1); }
                continue;
            }
            char *eq = strchr(line, '=');
            if (!eq || strcasecmp(current, section) != 0) continue;
            *eq = 0;
            trim(line);
            if (strcasecmp(line, key) == 0) {
                snprintf(value, sizeof value, "%s", eq + 1);
                trim(value);
                found = value;
                break;
            }
        }
        fclose(f);
    }
    if (size <= 0) return 0;
    snprintf(ret, (size_t)size, "%s", found);
    return (int)strlen(ret);
}

/* Sets key in section to val (adding the section or key when missing); answers 1, or 0 when the file cannot be written. */
long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char *text = NULL, line[1024], current[256] = "";
    size_t length = 0, capacity = 0;
    int done = 0, inSection = 0;
    FILE *f = fopen(path, "r");
#define APPEND(s) do { size_t l = strlen(s); if (length + l + 1 > capacity) { capacity = (length + l + 1) * 2; text = realloc(text, capacity); } memcpy(text + length, s, l + 1); length += l; } while (0)
    APPEND("");
    if (f) {
        while (fgets(line, sizeof line, f)) {
            char copy[1024];
            snprintf(copy, sizeof copy, "%s", line);
            trim(copy);
            if (copy[0] == '[') {
                if (inSection && !done) { char add[2048]; snprintf(add, sizeof add, "%s=%s\n", key, val); APPEND(add); done = 1; }
                char *end = strchr(copy, ']');
                if (end) { *end = 0; snprintf(current, sizeof current, "%s", copy + 1); }
                inSection = strcasecmp(current, section) == 0;
            } else if (inSection && !done) {
                char *eq = strchr(copy, '=');
                if (eq) {
                    *eq = 0;
                    trim(copy);
                    if (strcasecmp(copy, key) == 0) { char add[2048]; snprintf(add, sizeof add, "%s=%s\n", key, val); APPEND(add); done = 1; continue; }
                }
            }
            APPEND(line);
            if (length > 0 && text[length - 1] != '\n') APPEND("\n");
        }
        fclose(f);
    }
    if (!done) {
        char add[2048];
        if (!inSection) { snprintf(add, sizeof add, "[%s]\n", section); APPEND(add); }
        snprintf(add, sizeof add, "%s=%s\n", key, val);
        APPEND(add);
    }
    f = fopen(path, "w");
    if (!f) { free(text); return 0; }
    fputs(text, f);
    fclose(f);
    free(text);
    return 1;
}

/* Loads "X.dll" (or "X") as libX.so from the folder this library was loaded from; answers its handle or NULL. */
void *LoadLibrary(const char *name)
{
    Dl_info self;
    char folder[1024], base[256], path[1400];
    if (!dladdr((void *)LoadLibrary, &self) || !self.dli_fname) return NULL;
    snprintf(folder, sizeof folder, "%s", self.dli_fname);
    snprintf(base, sizeof base, "%s", name);
    size_t n = strlen(base);
    if (n > 4 && strcasecmp(base + n - 4, ".dll") == 0) base[n - 4] = 0;
    snprintf(path, sizeof path, "%s/lib%s.so", dirname(folder), base);
    return dlopen(path, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *name)
{
    return module ? dlsym(module, name) : NULL;
}
