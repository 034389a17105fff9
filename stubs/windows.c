/* Stand-in for the Windows API on other systems: the Win32 functions that
 * DataBackupService and WinNative's jobs call (kernel32, advapi32, userenv,
 * user32), each doing its work with this system's own calls. Each project's
 * build compiles it into a shared library where the OS is not Windows (see
 * README). Text crossing between UTF-16 and this system's bytes is taken as
 * Latin-1. Disks opened as \\.\PhysicalDriveN are the image files
 * PhysicalDriveN in the folder that WINNATIVE_DISK_DIR names. */
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <pwd.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define ERROR_INVALID_FUNCTION 1
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_DATA 13
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_MR_MID_NOT_FOUND 317
#define ERROR_LOGON_FAILURE 1326
#define INVALID_HANDLE_VALUE ((void *)-1)
#define IOCTL_DISK_GET_DRIVE_LAYOUT_EX 0x00070050
#define FORMAT_MESSAGE_ALLOCATE_BUFFER 0x100
#define GENERIC_WRITE 0x40000000u
#define HANDLE_MAGIC 0x57494e48u

extern char **environ;

enum kind { TOKEN, FILE_HANDLE, PROCESS };

struct handle {
    unsigned magic;
    enum kind kind;
    uid_t uid;   /* TOKEN: the user */
    int interactive; /* TOKEN: from an interactive logon, so holding the interactive SID */
    int fd;      /* FILE_HANDLE */
};

static __thread unsigned last_error;
/* The user the calling thread impersonates, or -1 for none. */
static __thread long impersonated_uid = -1;
static __thread int impersonated_interactive;

static int fail(unsigned error)
{
    last_error = error;
    return 0;
}

/* The Windows error for the errno of a failed call. */
static int errno_error(void)
{
    return fail(errno == ENOENT ? ERROR_FILE_NOT_FOUND : errno == ENOTDIR ? ERROR_PATH_NOT_FOUND
                : errno == EACCES ? ERROR_ACCESS_DENIED : ERROR_INVALID_PARAMETER);
}

static struct handle *new_handle(enum kind kind)
{
    struct handle *h = calloc(1, sizeof *h);
    h->magic = HANDLE_MAGIC;
    h->kind = kind;
    h->fd = -1;
    return h;
}

static struct handle *as(void *handle, enum kind kind)
{
    struct handle *h = handle;
    return h && h != INVALID_HANDLE_VALUE && h->magic == HANDLE_MAGIC && h->kind == kind ? h : NULL;
}

static char *narrow(const uint16_t *text)
{
    size_t n = 0;
    while (text[n])
        n++;
    char *s = malloc(n + 1);
    for (size_t i = 0; i <= n; i++)
        s[i] = text[i] < 256 ? (char)text[i] : '?';
    return s;
}

/* ---- kernel32 ---- */

unsigned GetLastError(void)
{
    return last_error;
}

unsigned GetTickCount(void)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC_COARSE, &now);
    return (unsigned)(now.tv_sec * 1000 + now.tv_nsec / 1000000);
}

void *GetCurrentProcess(void)
{
    return INVALID_HANDLE_VALUE; /* the pseudo handle for the calling process */
}

int CloseHandle(void *handle)
{
    struct handle *h = handle;
    if (!h || h == INVALID_HANDLE_VALUE || h->magic != HANDLE_MAGIC)
        return fail(ERROR_INVALID_HANDLE);
    if (h->fd >= 0)
        close(h->fd);
    h->magic = 0;
    free(h);
    return 1;
}

void *LocalFree(void *memory)
{
    free(memory);
    return NULL;
}

static const struct { unsigned code; const char *text; } messages[] = {
    { ERROR_INVALID_FUNCTION, "Incorrect function." },
    { ERROR_FILE_NOT_FOUND, "The system cannot find the file specified." },
    { ERROR_PATH_NOT_FOUND, "The system cannot find the path specified." },
    { ERROR_ACCESS_DENIED, "Access is denied." },
    { ERROR_INVALID_HANDLE, "The handle is invalid." },
    { ERROR_INVALID_PARAMETER, "The parameter is incorrect." },
    { ERROR_INSUFFICIENT_BUFFER, "The data area passed to a system call is too small." },
    { ERROR_LOGON_FAILURE, "The user name or password is incorrect." },
};

unsigned FormatMessageA(unsigned flags, void *source, unsigned code, unsigned language,
                        char *buffer, unsigned size, void *arguments)
{
    for (size_t i = 0; i < sizeof messages / sizeof *messages; i++) {
        if (messages[i].code != code)
            continue;
        size_t length = strlen(messages[i].text) + 2;
        char *text = buffer;
        if (flags & FORMAT_MESSAGE_ALLOCATE_BUFFER)
            *(char **)buffer = text = malloc(length + 1);
        else if (size < length + 1)
            return fail(ERROR_INSUFFICIENT_BUFFER);
        sprintf(text, "%s\r\n", messages[i].text);
        return (unsigned)length;
    }
    return fail(ERROR_MR_MID_NOT_FOUND);
}

void *CreateFileW(const uint16_t *name, unsigned access, unsigned share, void *security,
                  unsigned disposition, unsigned flags, void *template_file)
{
    char *path = narrow(name);
    const char *prefix = "\\\\.\\PhysicalDrive";
    if (strncmp(path, prefix, strlen(prefix)) == 0) {
        const char *dir = getenv("WINNATIVE_DISK_DIR");
        char *image = malloc(strlen(dir ? dir : "") + strlen(path) + 2);
        sprintf(image, "%s/%s", dir ? dir : "", path + 4);
        free(path);
        if (!dir) {
            free(image);
            fail(ERROR_PATH_NOT_FOUND);
            return INVALID_HANDLE_VALUE;
        }
        path = image;
    }
    int fd = open(path, access & GENERIC_WRITE ? O_RDWR : O_RDONLY);
    free(path);
    if (fd < 0) {
        errno_error();
        return INVALID_HANDLE_VALUE;
    }
    struct handle *h = new_handle(FILE_HANDLE);
    h->fd = fd;
    return h;
}

/* IOCTL_DISK_GET_DRIVE_LAYOUT_EX: the partition style from the disk's first two
 * sectors. A GPT disk has a protective MBR and the header "EFI PART" in sector 1. */
int DeviceIoControl(void *device, unsigned code, void *in, unsigned in_size, void *out,
                    unsigned out_size, unsigned *returned, void *overlapped)
{
    struct handle *h = as(device, FILE_HANDLE);
    unsigned char sectors[1024] = { 0 };
    uint32_t *layout = out;
    if (!h)
        return fail(ERROR_INVALID_HANDLE);
    if (code != IOCTL_DISK_GET_DRIVE_LAYOUT_EX)
        return fail(ERROR_INVALID_FUNCTION);
    if (out_size < 48)
        return fail(ERROR_INSUFFICIENT_BUFFER);
    if (pread(h->fd, sectors, sizeof sectors, 0) < 512)
        return errno_error();
    memset(out, 0, 48);
    if (memcmp(sectors + 512, "EFI PART", 8) == 0) {
        layout[0] = 1;                             /* PARTITION_STYLE_GPT */
        memcpy(&layout[1], sectors + 512 + 80, 4); /* NumberOfPartitionEntries */
        memcpy(&layout[2], sectors + 512 + 56, 16); /* DiskGUID */
    } else if (sectors[510] == 0x55 && sectors[511] == 0xAA) {
        layout[0] = 0;                             /* PARTITION_STYLE_MBR */
        for (int i = 0; i < 4; i++)
            layout[1] += sectors[446 + 16 * i + 4] != 0;
        memcpy(&layout[2], sectors + 440, 4);      /* disk signature */
    } else {
        layout[0] = 2;                             /* PARTITION_STYLE_RAW */
    }
    if (returned)
        *returned = 48;
    return 1;
}

/* ---- user32 ---- */

/* The last input is the latest access to a terminal under /dev/pts; with none,
 * the user counts as active now. */
int GetLastInputInfo(unsigned *info)
{
    if (info[0] != 8)
        return fail(ERROR_INVALID_PARAMETER);
    time_t latest = 0;
    DIR *pts = opendir("/dev/pts");
    struct dirent *entry;
    while (pts && (entry = readdir(pts))) {
        char path[300];
        struct stat st;
        snprintf(path, sizeof path, "/dev/pts/%s", entry->d_name);
        if (entry->d_name[0] != '.' && stat(path, &st) == 0 && st.st_atime > latest)
            latest = st.st_atime;
    }
    if (pts)
        closedir(pts);
    unsigned now = GetTickCount();
    unsigned long idle = latest ? (unsigned long)(time(NULL) - latest) * 1000 : 0;
    info[1] = idle < now ? now - (unsigned)idle : 0;
    return 1;
}

/* ---- advapi32 ---- */

/* The service manager records the status a service reports; with no service
 * manager here there is nothing to tell, so a report succeeds when its
 * SERVICE_STATUS (seven 32-bit fields) holds a valid current state, the second. */
int SetServiceStatus(void *handle, const uint32_t *status)
{
    if (status[1] < 1 || status[1] > 7)
        return fail(ERROR_INVALID_DATA);
    return 1;
}

/* The password is not checked: a user the system knows logs on. */
int LogonUserA(const char *user, const char *domain, const char *password, unsigned type,
               unsigned provider, void **token)
{
    struct passwd *pw = user ? getpwnam(user) : NULL;
    if (!pw)
        return fail(ERROR_LOGON_FAILURE);
    struct handle *h = new_handle(TOKEN);
    h->uid = pw->pw_uid;
    h->interactive = type == 2; /* LOGON32_LOGON_INTERACTIVE */
    *token = h;
    return 1;
}

int OpenProcessToken(void *process, unsigned access, void **token)
{
    if (process != GetCurrentProcess())
        return fail(ERROR_INVALID_HANDLE);
    struct handle *h = new_handle(TOKEN);
    h->uid = geteuid();
    *token = h;
    return 1;
}

int DuplicateTokenEx(void *existing, unsigned access, void *security, int level, int type,
                     void **token)
{
    struct handle *from = as(existing, TOKEN);
    if (!from)
        return fail(ERROR_INVALID_HANDLE);
    struct handle *h = new_handle(TOKEN);
    h->uid = from->uid;
    h->interactive = from->interactive;
    *token = h;
    return 1;
}

int ImpersonateLoggedOnUser(void *token)
{
    struct handle *h = as(token, TOKEN);
    if (!h)
        return fail(ERROR_INVALID_HANDLE);
    impersonated_uid = h->uid;
    impersonated_interactive = h->interactive;
    return 1;
}

int RevertToSelf(void)
{
    impersonated_uid = -1;
    impersonated_interactive = 0;
    return 1;
}

/* Well-known SIDs in the NT authority (S-1-5-...), by WELL_KNOWN_SID_TYPE. */
static const struct { int type; unsigned char count; uint32_t sub[2]; } known_sids[] = {
    { 11, 1, { 4 } },        /* WinInteractiveSid */
    { 22, 1, { 18 } },       /* WinLocalSystemSid */
    { 23, 1, { 19 } },       /* WinLocalServiceSid */
    { 26, 2, { 32, 544 } },  /* WinBuiltinAdministratorsSid */
    { 33, 2, { 32, 551 } },  /* WinBuiltinBackupOperatorsSid */
};

int CreateWellKnownSid(int type, void *domain, unsigned char *sid, unsigned *size)
{
    for (size_t i = 0; i < sizeof known_sids / sizeof *known_sids; i++) {
        if (known_sids[i].type != type)
            continue;
        unsigned needed = 8 + 4 * known_sids[i].count;
        if (*size < needed) {
            *size = needed;
            return fail(ERROR_INSUFFICIENT_BUFFER);
        }
        const unsigned char header[8] = { 1, known_sids[i].count, 0, 0, 0, 0, 0, 5 };
        memcpy(sid, header, 8);
        memcpy(sid + 8, known_sids[i].sub, 4 * known_sids[i].count);
        *size = needed;
        return 1;
    }
    return fail(ERROR_INVALID_PARAMETER);
}

/* root holds the local-system and administrator SIDs; other users none of these. A token from
 * an interactive logon holds the interactive SID. */
int CheckTokenMembership(void *token, unsigned char *sid, int *is_member)
{
    struct handle *h = as(token, TOKEN);
    if (token && !h)
        return fail(ERROR_INVALID_HANDLE);
    long uid = h ? (long)h->uid : impersonated_uid >= 0 ? impersonated_uid : (long)geteuid();
    int interactive = h ? h->interactive : impersonated_uid >= 0 && impersonated_interactive;
    unsigned char system_sid[16], admin_sid[16], interactive_sid[16];
    unsigned size = sizeof system_sid;
    CreateWellKnownSid(22, NULL, system_sid, &size);
    size = sizeof admin_sid;
    CreateWellKnownSid(26, NULL, admin_sid, &size);
    size = sizeof interactive_sid;
    CreateWellKnownSid(11, NULL, interactive_sid, &size);
    *is_member = (uid == 0 && (memcmp(sid, system_sid, 12) == 0 || memcmp(sid, admin_sid, 16) == 0))
                 || (interactive && memcmp(sid, interactive_sid, 12) == 0);
    return 1;
}

/* Splits a command line as Windows does: white space separates arguments,
 * quotes group them, and backslashes escape only the quotes they precede. */
static char **split_command_line(const uint16_t *line)
{
    char *text = narrow(line), *p = text;
    size_t count = 0;
    char **argv = calloc(strlen(text) / 2 + 2, sizeof *argv);
    while (*p) {
        while (*p == ' ' || *p == '\t')
            p++;
        if (!*p)
            break;
        char *arg = malloc(strlen(p) + 1), *q = arg;
        int quoted = 0;
        while (*p && (quoted || (*p != ' ' && *p != '\t'))) {
            size_t slashes = 0;
            while (p[slashes] == '\\')
                slashes++;
            if (p[slashes] == '"') {
                for (size_t i = 0; i < slashes / 2; i++)
                    *q++ = '\\';
                if (slashes % 2)
                    *q++ = '"';
                else
                    quoted = !quoted;
                p += slashes + 1;
            } else if (slashes) {
                for (size_t i = 0; i < slashes; i++)
                    *q++ = '\\';
                p += slashes;
            } else {
                *q++ = *p++;
            }
        }
        *q = 0;
        argv[count++] = arg;
    }
    free(text);
    return argv;
}

static void free_list(char **list)
{
    for (char **item = list; *item; item++)
        free(*item);
    free(list);
}

static int is_file(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0 && S_ISREG(st.st_mode);
}

/* The file to run: a name with a slash as it is, any other name from PATH. */
static char *find_program(const char *name)
{
    if (strchr(name, '/'))
        return is_file(name) ? strdup(name) : NULL;
    const char *path = getenv("PATH");
    while (*name && path && *path) {
        size_t length = strcspn(path, ":");
        char *candidate = malloc(length + strlen(name) + 2);
        sprintf(candidate, "%.*s/%s", (int)length, path, name);
        if (is_file(candidate) && access(candidate, X_OK) == 0)
            return candidate;
        free(candidate);
        path += length + (path[length] == ':');
    }
    return NULL;
}

/* userenv: the user's own variables, and with inherit those of this process too. */
int CreateEnvironmentBlock(void **block, void *token, int inherit)
{
    struct handle *h = as(token, TOKEN);
    struct passwd *pw = getpwuid(h ? h->uid : geteuid());
    char user[4][300];
    size_t size = 0, count = 0;
    snprintf(user[0], sizeof user[0], "HOME=%s", pw ? pw->pw_dir : "/");
    snprintf(user[1], sizeof user[1], "USER=%s", pw ? pw->pw_name : "");
    snprintf(user[2], sizeof user[2], "LOGNAME=%s", pw ? pw->pw_name : "");
    snprintf(user[3], sizeof user[3], "PATH=%s", "/usr/local/bin:/usr/bin:/bin");
    const char *entries[1024];
    for (int i = 0; i < 4; i++)
        entries[count++] = user[i];
    for (char **e = environ; inherit && *e && count < 1024; e++)
        if (strncmp(*e, "HOME=", 5) && strncmp(*e, "USER=", 5) && strncmp(*e, "LOGNAME=", 8) && strncmp(*e, "PATH=", 5))
            entries[count++] = *e;
    for (size_t i = 0; i < count; i++)
        size += strlen(entries[i]) + 1;
    uint16_t *out = malloc((size + 1) * sizeof *out), *q = out;
    for (size_t i = 0; i < count; i++)
        for (const char *c = entries[i];; c++) {
            *q++ = (unsigned char)*c;
            if (!*c)
                break;
        }
    *q = 0;
    *block = out;
    return 1;
}

int DestroyEnvironmentBlock(void *block)
{
    free(block);
    return 1;
}

/* Starts the program as the token's user, with the given UTF-16 environment
 * block; the process information gets a handle for the process (and the same
 * process as its thread). */
int CreateProcessAsUserW(void *token, const uint16_t *application, const uint16_t *command_line,
                         void *process_security, void *thread_security, int inherit_handles,
                         unsigned flags, const uint16_t *environment, const uint16_t *directory,
                         void *startup_info, void **process_information)
{
    struct handle *h = as(token, TOKEN);
    if (!h)
        return fail(ERROR_INVALID_HANDLE);
    char **argv = split_command_line(command_line);
    char *name = application ? narrow(application) : argv[0] ? strdup(argv[0]) : NULL;
    char *program = name ? find_program(name) : NULL;
    free(name);
    if (!program) {
        free_list(argv);
        return fail(ERROR_FILE_NOT_FOUND);
    }
    char **envp = environ;
    if (environment) {
        size_t count = 0;
        envp = calloc(1024, sizeof *envp);
        for (const uint16_t *e = environment; *e && count < 1023; count++) {
            envp[count] = narrow(e);
            while (*e++)
                ;
        }
    }
    char *cwd = directory ? narrow(directory) : NULL;
    struct passwd *pw = getpwuid(h->uid);
    pid_t pid = fork();
    if (pid == 0) {
        if ((cwd && chdir(cwd) != 0) ||
            (h->uid != geteuid() && pw && (setgid(pw->pw_gid) != 0 || setuid(h->uid) != 0)))
            _exit(127);
        execve(program, argv, envp);
        _exit(127);
    }
    free(program);
    free(cwd);
    free_list(argv);
    if (envp != environ)
        free_list(envp);
    if (pid < 0)
        return errno_error();
    process_information[0] = new_handle(PROCESS);
    process_information[1] = new_handle(PROCESS);
    ((unsigned *)process_information)[4] = ((unsigned *)process_information)[5] = (unsigned)pid;
    return 1;
}
