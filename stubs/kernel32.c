/*
 * Stand-in for Windows' kernel32 on Linux under Mono: only LoadLibrary, GetProcAddress and
 * FreeLibrary, the three functions that src/Host/ClassEHLLAPI.cs imports, over dlopen, dlsym and
 * dlclose. src/App.config maps "kernel32.dll" and "kernel32" to this library with dllmap on
 * systems other than Windows.
 */
#include <dlfcn.h>
#include <stddef.h>

void *LoadLibrary(const char *path) {
  return dlopen(path, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *name) {
  /* A failed LoadLibrary gives NULL, which dlsym would take as "search everything". */
  if (module == NULL) return NULL;
  return dlsym(module, name);
}

int FreeLibrary(void *module) {
  if (module == NULL) return 0;
  return dlclose(module) == 0;
}
