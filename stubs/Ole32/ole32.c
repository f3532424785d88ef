/*
 * Stand-in for the class registry of Windows' ole32.dll, which Mono lacks: a process registers a
 * class factory for a CLSID (CoRegisterClassObject) and CoCreateInstance makes an object of that
 * class through it. Mono's own CoCreateInstance call (Type.GetTypeFromCLSID + Activator) lands
 * here. The EB host stand-in registers its BOM row class, which the EB add-on creates by CLSID.
 * Built as libole32.so (soname libole32.so); the host loads it first, so Mono finds it again.
 */
#include <string.h>

typedef struct { unsigned char bytes[16]; } GUID;
typedef struct ClassFactory ClassFactory;
struct ClassFactory {
    struct {
        long (*QueryInterface)(ClassFactory *self, const GUID *iid, void **object);
        unsigned long (*AddRef)(ClassFactory *self);
        unsigned long (*Release)(ClassFactory *self);
        long (*CreateInstance)(ClassFactory *self, void *outer, const GUID *iid, void **object);
    } *vtbl;
};

#define S_OK 0L
#define E_OUTOFMEMORY ((long)0x8007000EL)
#define REGDB_E_CLASSNOTREG ((long)0x80040154L)
#define MAX_CLASSES 32

static const GUID IID_IClassFactory = { { 0x01, 0, 0, 0, 0, 0, 0, 0, 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static GUID classes[MAX_CLASSES];
static ClassFactory *factories[MAX_CLASSES];
static unsigned int count;

long CoRegisterClassObject(const GUID *clsid, ClassFactory *unknown, unsigned int context, unsigned int flags, unsigned int *cookie)
{
    ClassFactory *factory = 0;
    long hr;
    if (count == MAX_CLASSES) return E_OUTOFMEMORY;
    hr = unknown->vtbl->QueryInterface(unknown, &IID_IClassFactory, (void **)&factory);
    if (hr != S_OK) return hr;
    classes[count] = *clsid;
    factories[count] = factory;
    *cookie = ++count;
    return S_OK;
}

long CoCreateInstance(const GUID *clsid, void *outer, unsigned int context, const GUID *iid, void **object)
{
    unsigned int i;
    *object = 0;
    for (i = 0; i < count; i++)
        if (memcmp(&classes[i], clsid, sizeof(GUID)) == 0)
            return factories[i]->vtbl->CreateInstance(factories[i], outer, iid, object);
    return REGDB_E_CLASSNOTREG;
}
