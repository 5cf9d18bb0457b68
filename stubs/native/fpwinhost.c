/*
 * Stand-in for the Windows host parts that the FP Printer Installer (user32.dll, winspool.drv)
 * and the LAN Setting Tool (kernel32.dll) call through P/Invoke. Mono maps those DLL names to
 * this library with the dllmap entries in each program's App.config. Not a Windows API implementation: only the calls
 * the installer makes, doing what this Linux host can.
 */
#include <dirent.h>
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* user32: there is no foreground-window API under X here, so no window and no thread are
 * found, and no input is attached. */
void *GetForegroundWindow(void) { return NULL; }
int GetWindowThreadProcessId(void *hWnd, void *processId) { return 0; }
int AttachThreadInput(int idAttach, int idAttachTo, int fAttach) { return 0; }

/* winspool EnumPorts, level 1: one PORT_INFO_1 (a string pointer) per USB printer port, the
 * strings after the records. The USB printer ports of this machine are the lp devices of the
 * usblp driver (FP_USB_PRINTER_DIR, /dev/usb by default), named USB001, USB002, ... in order. */
static int usb_ports(char names[][16], int max)
{
    const char *dir = getenv("FP_USB_PRINTER_DIR");
    DIR *d = opendir(dir ? dir : "/dev/usb");
    struct dirent *e;
    int n = 0;
    if (!d)
        return 0;
    while ((e = readdir(d)) != NULL && n < max)
        if (strncmp(e->d_name, "lp", 2) == 0)
            n++;
    closedir(d);
    for (int i = 0; i < n; i++)
        snprintf(names[i], 16, "USB%03d", i + 1);
    return n;
}

int EnumPorts(const char *pName, int level, unsigned char *buf, int cbBuf, int *pcbNeeded, int *pcReturned)
{
    char names[64][16];
    int n = usb_ports(names, 64);
    int need = n * (int)sizeof(char *) + n * 16;
    *pcbNeeded = need;
    *pcReturned = 0;
    if (level != 1 || buf == NULL || cbBuf < need)
        return 0;
    char **records = (char **)buf;
    char *strings = (char *)(buf + n * sizeof(char *));
    for (int i = 0; i < n; i++) {
        memcpy(strings + i * 16, names[i], 16);
        records[i] = strings + i * 16;
    }
    *pcReturned = n;
    return 1;
}

/* kernel32 library loading over the dynamic loader. The callers hold a module as an int, which
 * a 64-bit pointer does not fit, so the handle is an index into this table (0 is failure). */
static void *modules[256];

int LoadLibrary(const char *fileName)
{
    void *h = dlopen(fileName, RTLD_NOW);
    if (!h)
        return 0;
    for (int i = 1; i < 256; i++)
        if (!modules[i]) {
            modules[i] = h;
            return i;
        }
    dlclose(h);
    return 0;
}

void *GetProcAddress(int hModule, const char *procName)
{
    if (hModule <= 0 || hModule >= 256 || !modules[hModule])
        return NULL;
    return dlsym(modules[hModule], procName);
}

int FreeLibrary(int hModule)
{
    if (hModule <= 0 || hModule >= 256 || !modules[hModule])
        return 0;
    dlclose(modules[hModule]);
    modules[hModule] = NULL;
    return 1;
}
