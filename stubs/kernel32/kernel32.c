/* Stand-in for the two INI calls of Windows' kernel32 that SymeMex's IniFile makes through
   [DllImport("kernel32")]. The build compiles it into libkernel32.so beside the program.
   Strings come in as UTF-8; a '\' in a path is taken as '/'. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* The path with every '\' turned into '/' (to free). */
static char *unix_path(const char *path)
{
    char *copy = strdup(path), *p;
    for (p = copy; *p; p++)
        if (*p == '\\')
            *p = '/';
    return copy;
}

/* The whole file as one string (to free), or NULL when it cannot be read. */
static char *load(const char *file)
{
    FILE *in = fopen(file, "rb");
    char *text;
    long size;
    if (!in)
        return NULL;
    fseek(in, 0, SEEK_END);
    size = ftell(in);
    rewind(in);
    text = malloc(size + 1);
    text[fread(text, 1, size, in)] = 0;
    fclose(in);
    return text;
}

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = 0;
    return s;
}

/* Cuts one line (changed in place) down to a section name, giving '[', or to a key and its
   value, giving '='; any other line gives 0. */
static int parse(char *line, char **name, char **value)
{
    char *end;
    line = trim(line);
    if (*line == '[' && (end = strchr(line, ']')) != NULL)
    {
        *end = 0;
        *name = trim(line + 1);
        return '[';
    }
    if ((end = strchr(line, '=')) != NULL)
    {
        *end = 0;
        *name = trim(line);
        *value = trim(end + 1);
        return '=';
    }
    return 0;
}

/* Copies the key's value, or the default when the file, section or key is missing, into
   buffer (cut to size - 1 characters) and gives the number of characters copied. */
int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buffer, int size, const char *path)
{
    char *file = unix_path(path), *text = load(file), *line, *name, *value;
    const char *found = def ? def : "";
    int in_section = 0, kind, length;
    for (line = text ? strtok(text, "\r\n") : NULL; line; line = strtok(NULL, "\r\n"))
    {
        kind = parse(line, &name, &value);
        if (kind == '[')
            in_section = strcasecmp(name, section) == 0;
        else if (kind == '=' && in_section && strcasecmp(name, key) == 0)
        {
            found = value;
            break;
        }
    }
    length = (int)strlen(found);
    if (length > size - 1)
        length = size - 1;
    memcpy(buffer, found, length);
    buffer[length] = 0;
    free(text);
    free(file);
    return length;
}

/* Sets the key to the value, replacing its line, adding it at the end of its section, or adding
   the section at the end of the file (created if missing). Gives 0 when the file cannot be
   written. */
long WritePrivateProfileString(const char *section, const char *key, const char *value,
                               const char *path)
{
    char *file = unix_path(path), *text = load(file), *line, *next, *copy, *name, *field;
    FILE *out = fopen(file, "wb");
    int in_section = 0, done = 0, kind;
    size_t length;
    free(file);
    if (!out)
    {
        free(text);
        return 0;
    }
    for (line = text; line && *line; line = next)
    {
        next = strchr(line, '\n');
        next = next ? next + 1 : line + strlen(line);
        length = next - line;
        copy = strndup(line, length);
        kind = parse(copy, &name, &field);
        if (kind == '[')
        {
            if (in_section && !done)
                done = fprintf(out, "%s=%s\n", key, value) > 0;
            in_section = strcasecmp(name, section) == 0;
        }
        else if (kind == '=' && in_section && !done && strcasecmp(name, key) == 0)
        {
            done = fprintf(out, "%s=%s\n", key, value) > 0;
            length = 0;
        }
        free(copy);
        fwrite(line, 1, length, out);
    }
    if (!done)
    {
        if (text && *text && next[-1] != '\n')
            fputc('\n', out);
        if (!in_section)
            fprintf(out, "[%s]\n", section);
        fprintf(out, "%s=%s\n", key, value);
    }
    fclose(out);
    free(text);
    return 1;
}
