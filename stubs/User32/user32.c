/*
 * Stand-in for user32.dll's PostMessage, which the 2D facade (020) calls to post its W_TEXT command
 * messages to the CAD load-manager window, and which Mono lacks. Under Mono a window handle is
 * Mono's own (its WinForms driver's), so the message is handed on to Mono's WinForms
 * XplatUI.PostMessage through Mono's embedding API: it goes into that window's queue and reaches its
 * WndProc when the window's thread next pumps messages. The mono_* functions are those of the
 * running Mono process. Built as libuser32.so beside 020 (its dll map sends "User32.dll" here).
 */
#include <stdint.h>
#include <stddef.h>

typedef struct _MonoDomain MonoDomain;
typedef struct _MonoImage MonoImage;
typedef struct _MonoClass MonoClass;
typedef struct _MonoMethod MonoMethod;
typedef struct _MonoObject MonoObject;
typedef struct _MonoThread MonoThread;

extern MonoDomain *mono_get_root_domain(void);
extern MonoThread *mono_thread_attach(MonoDomain *domain);
extern MonoImage *mono_image_loaded(const char *name);
extern MonoClass *mono_class_from_name(MonoImage *image, const char *name_space, const char *name);
extern MonoMethod *mono_class_get_method_from_name(MonoClass *klass, const char *name, int param_count);
extern MonoObject *mono_runtime_invoke(MonoMethod *method, void *obj, void **params, MonoObject **exc);
extern void *mono_object_unbox(MonoObject *obj);

static MonoMethod *post;

/* Queues msg (wParam, lParam) for the window hwnd; answers nonzero when it was queued. */
int PostMessage(intptr_t hwnd, uint32_t msg, uint32_t wparam, uint32_t lparam)
{
    mono_thread_attach(mono_get_root_domain());
    if (!post) {
        MonoImage *forms = mono_image_loaded("System.Windows.Forms");
        MonoClass *xplatui = forms ? mono_class_from_name(forms, "System.Windows.Forms", "XplatUI") : NULL;
        post = xplatui ? mono_class_get_method_from_name(xplatui, "PostMessage", 4) : NULL;
        if (!post) return 0;
    }
    int32_t message = (int32_t)msg;
    intptr_t w = (intptr_t)wparam, l = (intptr_t)lparam;
    void *args[] = { &hwnd, &message, &w, &l };
    MonoObject *exc = NULL;
    MonoObject *result = mono_runtime_invoke(post, NULL, args, &exc);
    if (exc || !result) return 0;
    return *(uint8_t *)mono_object_unbox(result);
}
