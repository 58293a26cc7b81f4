/*
 * Stand-in for Windows' kernel32, for Linux under Mono: only the four functions that
 * Logger_Ultimate calls (NativeMethods.LoadLibrary/GetProcAddress/FreeLibrary and
 * wwLog.GlobalMemoryStatusEx). Mono loads it as libkernel32.so for DllImport "kernel32"
 * and "kernel32.dll", from beside the assembly or from LD_LIBRARY_PATH.
 */
#include <dlfcn.h>
#include <stdint.h>
#include <unistd.h>

/* The layout of wwLog.MEMORYSTATUSEX. */
typedef struct {
    uint32_t dwLength, dwMemoryLoad;
    uint64_t ullTotalPhys, ullAvailPhys, ullTotalPageFile, ullAvailPageFile;
    uint64_t ullTotalVirtual, ullAvailVirtual, ullAvailExtendedVirtual;
} MEMORYSTATUSEX;

/* Zero when the library can't be loaded, as on Windows. */
void *LoadLibrary(const char *name)
{
    return dlopen(name, RTLD_NOW | RTLD_LOCAL);
}

void *GetProcAddress(void *module, const char *name)
{
    return module ? dlsym(module, name) : 0;
}

int FreeLibrary(void *module)
{
    return module && dlclose(module) == 0;
}

int GlobalMemoryStatusEx(MEMORYSTATUSEX *status)
{
    long page = sysconf(_SC_PAGESIZE), total = sysconf(_SC_PHYS_PAGES), avail = sysconf(_SC_AVPHYS_PAGES);
    if (!status || page <= 0 || total <= 0 || avail < 0)
        return 0;
    status->ullTotalPhys = (uint64_t)total * (uint64_t)page;
    status->ullAvailPhys = (uint64_t)avail * (uint64_t)page;
    return 1;
}
