/* Stand-in for Excel's COM server, which can't be had here. Mono looks up CoCreateInstance as
   libole32.so; this gives the Excel application object for its CLSID, with vtables in the order
   of src/Microsoft/Office/Interop/Excel/Excel.cs, and hands the PDF export to LibreOffice.
   Build: gcc -shared -fPIC -o stubs/libole32.so stubs/ole32.c */
#include <fcntl.h>
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include <unistd.h>

typedef int32_t HRESULT;
typedef void (*Fn)(void);
typedef struct { uint32_t a; uint16_t b, c; uint8_t d[8]; } GUID;
typedef struct { uint16_t vt, r1, r2, r3; void *value, *record; } VARIANT;
typedef struct Obj { Fn *vtbl; uint32_t refs; const GUID *iid; short saved; char *path; struct Obj *books; } Obj;

#define OLE(n) {n, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}}
static const GUID IID_IUnknown = OLE(0), IID_IDispatch = OLE(0x00020400), CLSID_Excel = OLE(0x00024500),
    IID_Application = OLE(0x000208D5), IID_Workbooks = OLE(0x000208DB), IID_Workbook = OLE(0x000208DA);
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_FAIL ((HRESULT)0x80004005)
#define E_FILENOTFOUND ((HRESULT)0x80070002)
#define E_INVALIDARG ((HRESULT)0x80070057)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define VT_BSTR 8

static Obj *New(Fn *vtbl, const GUID *iid)
{
    Obj *o = calloc(1, sizeof *o);
    o->vtbl = vtbl, o->refs = 1, o->iid = iid;
    return o;
}

/* A BSTR is UTF-16 with its length in bytes just before it. */
static char *Utf8(char *bstr)
{
    size_t in = bstr ? ((uint32_t *)bstr)[-1] : 0, out = in * 2 + 1;
    char *text = calloc(1, out), *to = text;
    iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
    iconv(cd, &bstr, &in, &to, &out);
    iconv_close(cd);
    return text;
}

static HRESULT QueryInterface(Obj *o, const GUID *iid, void **out)
{
    *out = NULL;
    if (memcmp(iid, &IID_IUnknown, sizeof *iid) && memcmp(iid, &IID_IDispatch, sizeof *iid) && memcmp(iid, o->iid, sizeof *iid))
        return E_NOINTERFACE;
    *out = o, o->refs++;
    return 0;
}

static uint32_t AddRef(Obj *o) { return ++o->refs; }

static uint32_t Release(Obj *o)
{
    if (--o->refs)
        return o->refs;
    if (o->books)
        Release(o->books);
    free(o->path);
    free(o);
    return 0;
}

static HRESULT NotImpl(void) { return E_NOTIMPL; }
#define IDISPATCH (Fn)QueryInterface, (Fn)AddRef, (Fn)Release, (Fn)NotImpl, (Fn)NotImpl, (Fn)NotImpl, (Fn)NotImpl

static HRESULT Close(Obj *book, VARIANT save, VARIANT file, VARIANT route)
{
    free(book->path);
    book->path = NULL;
    return 0;
}

static HRESULT GetSaved(Obj *book, short *saved) { *saved = book->saved; return 0; }
static HRESULT SetSaved(Obj *book, short saved) { book->saved = saved; return 0; }

/* soffice writes <input name less its extension>.pdf into a folder beside the output, then
   that file is renamed to the output. */
static HRESULT Export(Obj *book, int type, VARIANT file, VARIANT a, VARIANT b, VARIANT c, VARIANT d, VARIANT e, VARIANT f, VARIANT g)
{
    if (type != 0 || file.vt != VT_BSTR || !book->path)
        return E_INVALIDARG;
    char *pdf = Utf8(file.value), *dir = malloc(strlen(pdf) + 8), *name = strrchr(book->path, '/');
    name = name ? name + 1 : book->path;
    char *made = malloc(strlen(pdf) + strlen(name) + 13), *dot;
    HRESULT hr = E_FAIL;
    sprintf(dir, "%s.XXXXXX", pdf);
    if (mkdtemp(dir)) {
        pid_t pid = fork();
        if (!pid) {
            int null = open("/dev/null", O_WRONLY);
            dup2(null, 1), dup2(null, 2);
            execlp("soffice", "soffice", "--headless", "--convert-to", "pdf", "--outdir", dir, book->path, (char *)NULL);
            _exit(127);
        }
        int status = -1;
        sprintf(made, "%s/%s", dir, name);
        if ((dot = strrchr(made, '.')) > strrchr(made, '/'))
            *dot = 0;
        strcat(made, ".pdf");
        if (pid > 0 && waitpid(pid, &status, 0) == pid && status == 0 && rename(made, pdf) == 0)
            hr = 0;
        remove(made);
        rmdir(dir);
    }
    free(made), free(dir), free(pdf);
    return hr;
}

static Fn BookVtbl[] = {IDISPATCH, (Fn)Close, (Fn)GetSaved, (Fn)SetSaved, (Fn)Export};

static HRESULT Open(Obj *books, char *filename, VARIANT a, VARIANT b, VARIANT c, VARIANT d, VARIANT e, VARIANT f, VARIANT g,
    VARIANT h, VARIANT i, VARIANT j, VARIANT k, VARIANT l, VARIANT m, VARIANT n, Obj **book)
{
    char *path = Utf8(filename);
    *book = NULL;
    if (access(path, R_OK)) {
        free(path);
        return E_FILENOTFOUND;
    }
    *book = New(BookVtbl, &IID_Workbook);
    (*book)->path = path;
    return 0;
}

static Fn BooksVtbl[] = {IDISPATCH, (Fn)Open};

static HRESULT GetWorkbooks(Obj *app, Obj **books)
{
    if (!(*books = app->books))
        return E_FAIL;
    AddRef(app->books);
    return 0;
}

/* Visible, ScreenUpdating and DisplayAlerts: nothing is ever shown or asked. */
static HRESULT Accept(Obj *app, short value) { return 0; }

static HRESULT Quit(Obj *app)
{
    if (app->books)
        Release(app->books);
    app->books = NULL;
    return 0;
}

static Fn AppVtbl[] = {IDISPATCH, (Fn)GetWorkbooks, (Fn)NotImpl, (Fn)Accept, (Fn)Quit, (Fn)NotImpl, (Fn)Accept, (Fn)NotImpl, (Fn)Accept};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
    *out = NULL;
    if (memcmp(clsid, &CLSID_Excel, sizeof *clsid))
        return REGDB_E_CLASSNOTREG;
    Obj *app = New(AppVtbl, &IID_Application);
    app->books = New(BooksVtbl, &IID_Workbooks);
    HRESULT hr = QueryInterface(app, iid, out);
    Release(app);
    return hr;
}
