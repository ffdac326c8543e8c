/*
 * Stand-in for the native simulator library ("gasket.dll") that src/Gasket.cs calls through
 * SafeNativeMethods. Built on Linux into the program's output folder as libgasket.so.
 *
 * It simulates no processor. It keeps what the IDE writes (build defines, targets declared by the
 * MtDt build script, loaded file names, settings, symbols, breakpoints, waveform variables) and
 * answers from that; anything it does not hold answers FAIL. The licence is a demo licence.
 * Running walks each target's primary script one command line per slice, with simulated time
 * advancing by SLICE_FS per slice.
 *
 * Command-line options the IDE forwards (set_cmd_line_option): -lf5= makes every message append
 * to that log file; -q answers dialog messages with their default (OK) without showing them; -bd=
 * is a build define; -ws= turns the named alert setting's effective value off.
 *
 * Build script format (BuildScripts/zzz_*.MtDtBuild), one statement per line, "//" comments:
 *   #define NAME [value]        defines given with add_build_define come first
 *   #ifdef NAME / #ifndef NAME / #elifdef NAME / #else / #endif
 *   target TYPE NAME FS_PER_CLOCK [SUB_ID]    TYPE is ETPU_SIM, SIM32, MC33816 or GTM; tokens
 *                                             naming a define are replaced by its value
 *   gtm_mcs_targets             one GTM target "Cluster<c>_Chan<m>" per MCS channel bit m of
 *                               each GTM_CLUSTER_<c>_CHANS define that has bit 0x100 set
 *   gtm_reg_def FILE            the GTM register definition file (a define naming it is replaced
 *                               by its value); a relative name is beside the build script
 *
 * GTM register definition file (a .GtmRegDef beside the build scripts), one statement per line,
 * "//" comments:
 *   clusters N                                  the number of MCS clusters
 *   module MNEMONIC CLUSTERS CHANNELS TEXT      a module, GTM_MODULE_TYPE named by its mnemonic,
 *                                               with its clusters, channels per cluster and name
 *
 * Scripts (data/ScriptSyntax.xml): "exit(PASS);" ends the run passing and "exit(FAIL);" failing;
 * "set_clk_period(N);" sets the target's femtoseconds per clock; "wait_time(us);" and
 * "at_time(us);" hold the script until that simulated time. Other commands are stepped over.
 */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

#define API __attribute__((visibility("default")))
#define PASS 0
#define FAIL 1
#define BUF 2049
#define MAXT 100
#define SLICE_FS ((u128)1000000000u)   /* one microsecond of simulated time per slice */

typedef unsigned __int128 u128;

/* Numbers shared with the C# enums (src/GasketEnums.cs, src/SETTING_ACCESS_DATA_TYPE.cs, enums.cs). */
enum { GTT_INVALID, GTT_SIM_ETPU, GTT_SIM32, GTT_MC33816, GTT_GTM };
enum { GFT_INVALID, GFT_MtdtApp, GFT_MtdtBuild, GFT_LegacyProject, GFT_PrimaryScript, GFT_StartupScript,
       GFT_Vector, GFT_StateMachine, GFT_Source, GFT_Exe, GFT_CodeCoverageStats, GFT_CodeLoad,
       GFT_SymbolTable, GFT_TraceBuffer, GFT_COUNT };
enum { GFA_Open, GFA_Close, GFA_Save, GFA_GetName };
enum { GSR_INVALID, GSR_GO, GSR_RESET, GSR_RESET_AND_GO, GSR_STOP, GSR_STEP_OVER, GSR_STEP_INTO,
       GSR_STEP_OUT, GSR_STEP_SCRIPT, GSR_STEP_ASSEMBLY, GSR_STEP_ANYTHING, GSR_STEP_THREAD_START,
       GSR_STEP_THREAD_END, GSR_STEP_ANGLE_TICK, GSR_STEP_ANGLE_TEETH, GSR_GOTO_CURSOR,
       GSR_GOTO_ABS_TIME, GSR_GOTO_DELTA_TIME, GSR_GOTO_ABS_ANGLE, GSR_GOTO_DELTA_ANGLE };
enum { GTT_CURRENT_TIME, GTT_ETPU_TCR1_COUNTER_PERIOD };
enum { GCLO_Auto_Run, GCLO_Build_Define, GCLO_Script_Define, GCLO_Vector_Define, GCLO_Warning_Suppress,
       GCLO_Test_Name, GCLO_Run_Quiet, GCLO_Log_File, GCLO_Log_Mode_Test_Suite, GCLO_Network_Retry,
       GCLO_Network_Checkout, GCLO_Network_Checkin, GCLO_Record_Exit_log, GCLO_COUNT };
enum { GMM_MESSAGE, GMM_WARNING, GMM_WARNING_BUG, GMM_ERROR, GMM_FATAL_BUG, GMM_MESSAGE_AND_TITLE,
       GMM_MESSAGE_HAS_OK_BUTTON_ONLY, GMM_ERROR_CAUSE_BUILD_OUTPUT_TO_JUST_POP,
       GMM_MESSAGE_CAUSE_EXPLAIN_TAB_TO_POP };
enum { GMT_FontDefault };
enum { GMR_RtnOk, GMR_RtnCancel, GMR_RtnContinue };
enum { GPT_INVALID, GPT_SourceFile, GPT_ScriptFile, GPT_StateMachine, GPT_GotoTime };
enum { GSET_INVALID, GSET_SCRIPT_EXIT_PASS, GSET_SCRIPT_EXIT_FAIL };
enum { GSDT_Invalid, GSDT_DevTool_default, GSDT_DevTool_Hex, GSDT_decimal, GSDT_hex, GSDT_float };
enum { GSGS_READ, GSGS_WRITE };
enum { GST_unknown, GST_U16, GST_U32, GST_S32, GST_F64, GST_Enum, GST_Struct, GST_Union, GST_Pointer };
enum { DN_Unknown, DN_Integer, DN_Float, DN_Enumerated };
enum { LS_DEMO_LICENSE };
enum { LT_NODE_LOCK };
enum { REG_ACCESS_READ, REG_ACCESS_WRITE };
enum { IDW_Yes, IDW_No_ };
enum { BHT_always, BHT_greater_equal, BHT_equal, BHT_less, BHT_modulo };   /* LineInfo.BkpntHitTrigger */
enum { TimeUnitsUs, TimeUnitsNs, TimeUnitsPs, TimeUnitsMs };
/* SETTING_ACCESS_DATA_TYPE values of the settings worked out here (checked against the C# enum). */
enum { REG_ANGLE_OR_CLOCK_TICKS = 2, REG_MODEL_NAME = 1102, REG_STEPS_SINCE_RESET = 1118,
       REG_TARGET_TIME = 1121, REG_TOP_TARGET_BEHAVIOR_FAILURES, REG_TOP_TARGET_CLOCKS_SINCE_RESET,
       REG_TOP_TARGET_CODE_FILE_NAME = 1125, REG_TOP_TARGET_SCRIPT_FAILURES = 1130,
       REG_TOP_TARGET_SCRIPT_FILE_NAME, REG_TOP_TARGET_SCRIPT_STARTUP_NAME = 1133,
       REG_TOP_TARGET_SYSTEM_FREQ, REG_TOP_TARGET_VECTOR_FILE_NAME };
#define MIN_IDE_IS_SETTING 11234
#define NUM_IDE_SLOTS 256
#define NUM_TRACE_TYPES 27

typedef int (*screen_fn)(const char *msg, const char *title, int type, int font);
typedef int (*chk_fn)(const char *target, int hi, int lo, int ch);
typedef void (*analog_fn)(int node, int inst, unsigned most, unsigned mid, unsigned least, float v);
typedef void (*trace_main_fn)(int type, int target, int chan, unsigned m, unsigned mi, unsigned l,
                              unsigned p0, unsigned p1, unsigned p2, unsigned p3);
typedef void (*trace_print_fn)(const char *text, int target, int chan, unsigned m, unsigned mi,
                               unsigned l, unsigned addr);

/* ---- state ---------------------------------------------------------------------------------- */

typedef struct { int fc; const char *name; unsigned max; unsigned bpd, bpa; int order; } memspace;

typedef struct { int fc; unsigned size; unsigned char *bytes; } memblock;

typedef struct { char file[BUF]; int line, active, hit, trigger, limit, handle; } bkpnt;

typedef struct { char name[256]; char sub_id[64]; int type; unsigned fs_per_clock, build_clock;
    unsigned code_size, data_size, ram_size; int etpu2;
    char files[GFT_COUNT][BUF];
    char **lines; int nlines, pos, steps, exit_type, script_failures, halt_at_line; u128 wait_until;
    memblock mem[4]; int nmem;
    unsigned thread_mask[8]; int log_group[64]; int trace_on[NUM_TRACE_TYPES]; } target_t;

typedef struct { int target, setting, fc; unsigned option, d[13]; int active_row;
                 char str[BUF], file[BUF]; } setting_rec;

typedef struct { char name[256]; int member_of; int is_bitfield, gst; unsigned member_type, offset, size; } member_t;
typedef struct { int target; unsigned id; char name[256]; int kind; unsigned size; } type_t; /* kind: GST_Struct/Union/Enum */
typedef struct { unsigned type; char name[256]; int value; } literal_t;
typedef struct { int target; char name[256]; int gst; unsigned type_id, address; } symbol_t;
typedef struct { int target; char key[600]; unsigned value; } value_t;
typedef struct { int target, node, path[64], chan, is_script, is_sm, is_internal; char name[256], full[BUF]; } dnode_t;
typedef struct { char target[256], path[BUF]; int order, is_project; } search_t;
typedef struct { char name[BUF], targets[BUF]; int params; char types[16][64]; } command_t;

static screen_fn g_screen; static chk_fn g_chk; static analog_fn g_analog;
static trace_main_fn g_trace_main; static trace_print_fn g_trace_print;
static int g_demo_forced, g_product_type;
static char g_app[BUF], g_legacy[BUF];
static char g_cmd_opts[GCLO_COUNT][BUF];
static char **g_defines; static int g_ndefines;
static target_t g_t[MAXT]; static int g_nt, g_active = -1;
static int g_ide_set[NUM_IDE_SLOTS], g_ide_val[NUM_IDE_SLOTS], g_ide_suppressed[NUM_IDE_SLOTS];
static int g_time_units = TimeUnitsUs, g_trailing = 3;
static u128 g_time, g_goal;
static int g_running, g_cmd, g_count, g_goto_target = -1;
static bkpnt *g_bk; static int g_nbk;
static setting_rec *g_set; static int g_nset;
static type_t *g_types; static int g_ntypes; static unsigned g_next_type_id = 1;
static member_t *g_members; static int g_nmembers;
static literal_t *g_lits; static int g_nlits;
static symbol_t *g_syms; static int g_nsyms;
static value_t *g_vals; static int g_nvals;
static dnode_t *g_nodes; static int g_nnodes, g_next_node;
static search_t *g_search; static int g_nsearch;
static command_t *g_cmds; static int g_ncmds;
typedef struct { int clusters, chans; char description[256]; } gtm_module_t;
static const char *g_gtm_mnemonics[] = {"", "TOM", "ATOM"};   /* GTM_MODULE_TYPE (src/GasketEnums.cs) */
static gtm_module_t g_gtm[3];                                   /* the modules of the loaded GTM */

#define GROW(arr, n) (arr = realloc(arr, sizeof(*(arr)) * ((n) + 1)), &(arr)[(n)++])

/* ---- helpers -------------------------------------------------------------------------------- */

static void put(char *dst, int cap, const char *src)
{
    if (!dst || cap < 2) return;
    snprintf(dst, cap - 1, "%s", src ? src : "");
}

static const char *str(const char *s) { return s ? s : ""; }

/* Every message is appended to the -lf5= log file when one is set. With -q a dialog message is
 * not shown: it gets the answer of its default button, OK (GMR_RtnOk); the kinds that only write
 * to the output window, the build output or the explain tab still go to the screen handler. */
static int message(const char *msg, const char *title, int kind, int font)
{
    FILE *log = *g_cmd_opts[GCLO_Log_File] ? fopen(g_cmd_opts[GCLO_Log_File], "a") : NULL;
    if (log) {
        if (*title) fprintf(log, "%s\n", title);
        fprintf(log, "%s\n\n", msg);
        fclose(log);
    }
    if (!strcmp(g_cmd_opts[GCLO_Run_Quiet], "1") && kind != GMM_MESSAGE_AND_TITLE &&
        kind != GMM_ERROR_CAUSE_BUILD_OUTPUT_TO_JUST_POP && kind != GMM_MESSAGE_CAUSE_EXPLAIN_TAB_TO_POP)
        return GMR_RtnOk;
    if (g_screen) return g_screen(msg, title, kind, font);
    fprintf(stderr, "%s: %s\n", title, msg);
    return GMR_RtnOk;
}

static int find_target(const char *name)
{
    if (!name || !*name) return g_active;
    for (int i = 0; i < g_nt; i++)
        if (!strcasecmp(g_t[i].name, name)) return i;
    return -1;
}

static int valid_target(int t) { return t >= 0 && t < g_nt; }

static FILE *open_file(const char *name, const char *mode)
{
    FILE *f = fopen(name, mode);
    if (!f && strchr(name, '\\')) {                 /* the IDE writes paths with backslashes */
        char tmp[BUF];
        put(tmp, sizeof tmp, name);
        for (char *p = tmp; *p; p++) if (*p == '\\') *p = '/';
        f = fopen(tmp, mode);
    }
    return f;
}

static char **read_lines(const char *name, int *n)
{
    FILE *f = open_file(name, "r");
    char **lines = NULL, buf[4096];
    *n = 0;
    if (!f) return NULL;
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        *GROW(lines, *n) = strdup(buf);
    }
    fclose(f);
    if (!lines) lines = calloc(1, sizeof *lines);
    return lines;
}

static void free_lines(char **lines, int n)
{
    for (int i = 0; i < n; i++) free(lines[i]);
    free(lines);
}

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

static const char *define_value(const char *name)
{
    size_t n = strlen(name);
    for (int i = g_ndefines - 1; i >= 0; i--)
        if (!strncmp(g_defines[i], name, n) && (g_defines[i][n] == 0 || isspace((unsigned char)g_defines[i][n]))) {
            const char *v = g_defines[i] + n;
            while (isspace((unsigned char)*v)) v++;
            return v;
        }
    return NULL;
}

static void add_define(const char *def)
{
    *GROW(g_defines, g_ndefines) = strdup(def);
}

static void clear_defines(void)
{
    free_lines(g_defines, g_ndefines);
    g_defines = NULL; g_ndefines = 0;
}

static unsigned long long to_fs(int ks, int sec, int ms, int us, int ns)
{
    return ((((unsigned long long)ks * 1000 + sec) * 1000 + ms) * 1000 + us) * 1000000ULL * 1000 + (unsigned long long)ns * 1000000ULL;
}

static void split_time(u128 t, unsigned *most, unsigned *mid, unsigned *least)
{
    *most = (unsigned)(t >> 64); *mid = (unsigned)(t >> 32); *least = (unsigned)t;
}

/* ---- targets ------------------------------------------------------------------------------- */

/* eTPU sub-ids the Create New Project dialog lists: code and data RAM bytes, dual engine, eTPU2,
 * eTPU2+. */
static const struct { const char *id; unsigned code, data; int dual, e2, e2p; } g_sub_ids[] = {
    {"S32K394_0_A", 0x6000, 0x1800, 1, 1, 1}, {"S32K394_0_B", 0x6000, 0x1800, 1, 1, 1},
    {"S32K396_0_A", 0x6000, 0x1800, 1, 1, 1}, {"S32K396_0_B", 0x6000, 0x1800, 1, 1, 1},
    {"MPC5743R_0_A", 0x6000, 0x1800, 1, 1, 1}, {"MPC5743R_0_B", 0x6000, 0x1800, 1, 1, 1},
    {"MPC5745R_0_A", 0x6000, 0x1800, 1, 1, 1}, {"MPC5745R_0_B", 0x6000, 0x1800, 1, 1, 1},
    {"MPC5746R_0_A", 0x6000, 0x1800, 1, 1, 1}, {"MPC5746R_0_B", 0x6000, 0x1800, 1, 1, 1},
    {"MPC5775E_0_A", 0x6000, 0x1800, 1, 1, 1}, {"MPC5775E_0_B", 0x6000, 0x1800, 1, 1, 1},
    {"MPC5775E_0_C", 0x6000, 0x1800, 0, 1, 1},
    {"MPC5777C_0_A", 0x6000, 0x1800, 1, 1, 1}, {"MPC5777C_0_B", 0x6000, 0x1800, 1, 1, 1},
    {"MPC5777C_0_C", 0x6000, 0x1800, 0, 1, 1},
    {"MPC5673_2_A", 0x6000, 0x1800, 1, 1, 0}, {"MPC5673_2_B", 0x6000, 0x1800, 1, 1, 0},
    {"MPC5674_0_A", 0x6000, 0x1800, 1, 1, 0}, {"MPC5674_0_B", 0x6000, 0x1800, 1, 1, 0},
    {"MPC5674_2_A", 0x6000, 0x1800, 1, 1, 0}, {"MPC5674_2_B", 0x6000, 0x1800, 1, 1, 0},
    {"MPC5676R_0_A", 0x6000, 0x1800, 1, 1, 0}, {"MPC5676R_0_B", 0x6000, 0x1800, 1, 1, 0},
    {"MPC5676R_0_C", 0x6000, 0x1800, 0, 1, 0},
    {"MPC5642A_0_A", 0x3800, 0x0C00, 0, 1, 0}, {"MPC5643A_0_A", 0x3800, 0x0C00, 0, 1, 0},
    {"MPC5644A_0_A", 0x3800, 0x0C00, 0, 1, 0},
    {"MPC5632M_0_A", 0x3800, 0x0C00, 0, 0, 0}, {"MPC5633M_0_A", 0x3800, 0x0C00, 0, 0, 0},
    {"MPC5634M_0_A", 0x3800, 0x0C00, 0, 0, 0}, {"SPC563M54_0_A", 0x3800, 0x0C00, 0, 0, 0},
    {"SPC563M60_0_A", 0x3800, 0x0C00, 0, 0, 0}, {"SPC563M64_0_A", 0x3800, 0x0C00, 0, 0, 0},
    {"MPC5534_A_1", 0x3000, 0x0A00, 0, 0, 0}, {"MPC5553_A_1", 0x3000, 0x0A00, 0, 0, 0},
    {"MPC5554_B_1", 0x4000, 0x0C00, 1, 0, 0}, {"MPC5554_B_2", 0x4000, 0x0C00, 1, 0, 0},
    {"MPC5565_0_1", 0x4000, 0x0C00, 0, 0, 0},
    {"MPC5566_0_1", 0x6000, 0x0C00, 1, 0, 0}, {"MPC5566_0_2", 0x6000, 0x0C00, 1, 0, 0},
    {"MPC5567_0_1", 0x4000, 0x0C00, 0, 0, 0},
    {"JPC563M60_1_A", 0x3800, 0x0C00, 1, 0, 0}, {"JPC563M60_1_B", 0x3800, 0x0C00, 1, 0, 0},
    {"MCF5232_0_1", 0x1800, 0x0600, 0, 0, 0}, {"MCF5233_0_1", 0x1800, 0x0600, 0, 0, 0},
    {"MCF5234_0_1", 0x1800, 0x0600, 0, 0, 0}, {"MCF5235_0_1", 0x1800, 0x0600, 0, 0, 0},
    {"MCF5271_0_1", 0x1800, 0x0600, 0, 0, 0},
};

static int sub_id_index(const char *id)
{
    for (size_t i = 0; i < sizeof g_sub_ids / sizeof g_sub_ids[0]; i++)
        if (!strcasecmp(g_sub_ids[i].id, id)) return (int)i;
    return -1;
}

static const char *type_name(int type)
{
    static const char *names[] = {"", "ETPU_SIM", "SIM32", "MC33816", "GTM"};
    return type > 0 && type <= GTT_GTM ? names[type] : "";
}

static int first_command(target_t *t, int from)
{
    for (int i = from < 0 ? 0 : from; i < t->nlines; i++) {
        char *s = t->lines[i];
        while (isspace((unsigned char)*s)) s++;
        if (*s && strncmp(s, "//", 2)) return i;
    }
    return -1;
}

static void reset_system(void)
{
    g_time = 0;
    g_running = 0;
    for (int i = 0; i < g_nt; i++) {
        target_t *t = &g_t[i];
        t->pos = first_command(t, 0);
        t->steps = 0;
        t->exit_type = GSET_INVALID;
        t->wait_until = 0;
        t->fs_per_clock = t->build_clock;
    }
    for (int b = 0; b < g_nbk; b++) g_bk[b].hit = 0;
}

static void clear_targets(void)
{
    for (int i = 0; i < g_nt; i++) {
        free_lines(g_t[i].lines, g_t[i].nlines);
        for (int m = 0; m < g_t[i].nmem; m++) free(g_t[i].mem[m].bytes);
    }
    memset(g_t, 0, sizeof g_t);
    memset(g_gtm, 0, sizeof g_gtm);
    g_nt = 0; g_active = -1; g_running = 0; g_time = 0;
    g_nset = g_ntypes = g_nmembers = g_nlits = g_nsyms = g_nvals = g_nnodes = g_next_node = 0;
}

static int add_target(int type, const char *name, unsigned clock, const char *sub_id)
{
    if (g_nt >= MAXT || !*name || find_target(name) >= 0) return FAIL;
    target_t *t = &g_t[g_nt++];
    put(t->name, sizeof t->name, name);
    t->type = type;
    t->fs_per_clock = t->build_clock = clock;
    t->pos = -1;
    int s = sub_id ? sub_id_index(sub_id) : -1;      /* an undefined SUB_ID name stays unresolved */
    if (s >= 0) {
        put(t->sub_id, sizeof t->sub_id, sub_id);
        t->code_size = g_sub_ids[s].code; t->data_size = g_sub_ids[s].data; t->etpu2 = g_sub_ids[s].e2;
    }
    const char *v;
    if (type == GTT_SIM_ETPU && (v = define_value("ETPU_CODE_SIZE"))) t->code_size = strtoul(v, NULL, 0);
    if (type == GTT_SIM_ETPU && (v = define_value("ETPU_RAM_SIZE"))) t->data_size = strtoul(v, NULL, 0);
    if (type == GTT_GTM) t->ram_size = (v = define_value("GTM_RAM_SIZE")) ? strtoul(v, NULL, 0) : 12288;
    return PASS;
}

static int build_error(const char *file, int line, const char *what)
{
    char msg[BUF + 300];
    snprintf(msg, sizeof msg, "%s(%d): %s", file, line, what);
    message(msg, "Build Script Error", GMM_ERROR_CAUSE_BUILD_OUTPUT_TO_JUST_POP, GMT_FontDefault);
    return FAIL;
}

/* Reads a GTM register definition file: its cluster count, and its modules into g_gtm when asked. */
static int read_reg_def(const char *file, int *clusters, int load_modules)
{
    int n, found = 0;
    char **lines = read_lines(file, &n);
    if (!lines) return FAIL;
    for (int i = 0; i < n; i++) {
        char *c = strstr(lines[i], "//"), word[64] = "", mnemonic[64] = "";
        int a = 0, b = 0, pos = 0;
        if (c) *c = 0;
        if (sscanf(lines[i], "%63s", word) != 1) continue;
        if (!strcmp(word, "clusters") && sscanf(lines[i], "%*s %d", clusters) == 1) found = 1;
        else if (!strcmp(word, "module") && load_modules &&
                 sscanf(lines[i], "%*s %63s %d %d %n", mnemonic, &a, &b, &pos) == 3)
            for (int m = 1; m < 3; m++)
                if (!strcmp(mnemonic, g_gtm_mnemonics[m])) {
                    g_gtm[m].clusters = a; g_gtm[m].chans = b;
                    put(g_gtm[m].description, sizeof g_gtm[m].description, trim(lines[i] + pos));
                }
    }
    free_lines(lines, n);
    return found ? PASS : FAIL;
}

/* The file a build script's gtm_reg_def names: quotes and doubled backslashes of a string define
 * taken off, a relative name put beside the build script. */
static void reg_def_path(char *out, int cap, const char *script, const char *name)
{
    char tmp[BUF];
    const char *slash = NULL;
    int k = 0;
    for (const char *p = name; *p && k < BUF - 1; p++) {
        if (*p == '"') continue;
        tmp[k++] = *p;
        if (p[0] == '\\' && p[1] == '\\') p++;
    }
    tmp[k] = 0;
    if (tmp[0] == '/' || tmp[0] == '\\' || (tmp[0] && tmp[1] == ':')) { put(out, cap, tmp); return; }
    for (const char *p = script; *p; p++) if (*p == '/' || *p == '\\') slash = p;
    snprintf(out, cap - 1, "%.*s%s", slash ? (int)(slash - script + 1) : 0, script, tmp);
}

/* Reads a build script, creating the targets it declares. */
static int run_build_script(const char *file)
{
    int n, depth = 0, rc = PASS, build_defines = g_ndefines;
    char **lines = read_lines(file, &n);
    /* per #if level: whether this level is active, and whether a branch was taken already */
    int active[64] = {1}, taken[64] = {1};
    if (!lines) return build_error(file, 0, "cannot read the build script");
    clear_targets();
    for (int i = 0; i < n && rc == PASS; i++) {
        char *c = strstr(lines[i], "//");
        if (c) *c = 0;
        char *s = trim(lines[i]), word[64] = "", arg[256] = "";
        sscanf(s, "%63s %255s", word, arg);
        int on = active[depth];
        if (!*s) continue;
        if (!strcmp(word, "#ifdef") || !strcmp(word, "#ifndef")) {
            if (depth >= 63) { rc = build_error(file, i + 1, "too deeply nested"); break; }
            int cond = (define_value(arg) != NULL) == (word[3] == 'd');
            depth++;
            active[depth] = on && cond;
            taken[depth] = cond;
        } else if (!strcmp(word, "#elifdef") || !strcmp(word, "#else")) {
            if (!depth) { rc = build_error(file, i + 1, "no matching #ifdef"); break; }
            int cond = word[3] == 's' || define_value(arg) != NULL;
            active[depth] = active[depth - 1] && !taken[depth] && cond;
            taken[depth] |= cond;
        } else if (!strcmp(word, "#endif")) {
            if (!depth) { rc = build_error(file, i + 1, "no matching #ifdef"); break; }
            depth--;
        } else if (!on) {
            continue;
        } else if (!strcmp(word, "#define")) {
            add_define(trim(s + 7));
        } else if (!strcmp(word, "target")) {
            char tok[4][256] = {"", "", "", ""};
            int k = sscanf(s + 6, "%255s %255s %255s %255s", tok[0], tok[1], tok[2], tok[3]);
            for (int j = 0; j < k; j++) {
                const char *v = define_value(tok[j]);
                if (v) put(tok[j], sizeof tok[j], v);
            }
            int type = 0;
            for (int j = 1; j <= GTT_GTM; j++) if (!strcmp(tok[0], type_name(j))) type = j;
            if (k < 3 || !type) rc = build_error(file, i + 1, "expected: target TYPE NAME FS_PER_CLOCK [SUB_ID]");
            else if (add_target(type, tok[1], strtoul(tok[2], NULL, 0), k > 3 ? tok[3] : NULL) != PASS)
                rc = build_error(file, i + 1, "duplicate target name or too many targets");
        } else if (!strcmp(word, "gtm_reg_def")) {
            char *name = trim(s + 11), path[BUF];
            const char *v = define_value(name);
            int clusters;
            reg_def_path(path, sizeof path, file, v ? v : name);
            if (read_reg_def(path, &clusters, 1) != PASS) rc = build_error(file, i + 1, "cannot read the GTM register definition file");
        } else if (!strcmp(word, "gtm_mcs_targets")) {
            for (int cl = 0; cl < 16; cl++) {
                char name[64];
                snprintf(name, sizeof name, "GTM_CLUSTER_%d_CHANS", cl);
                const char *v = define_value(name);
                unsigned bits = v ? strtoul(v, NULL, 16) : 0;
                if (!(bits & 0x100)) continue;
                for (int ch = 0; ch < 8; ch++)
                    if (bits & (1u << ch)) {
                        snprintf(name, sizeof name, "Cluster%d_Chan%d", cl, ch);
                        add_target(GTT_GTM, name, strtoul(arg, NULL, 0), NULL);
                    }
            }
        } else {
            rc = build_error(file, i + 1, "unknown statement");
        }
    }
    if (rc == PASS && depth) rc = build_error(file, n, "missing #endif");
    free_lines(lines, n);
    while (g_ndefines > build_defines) free(g_defines[--g_ndefines]);   /* the script's own #defines */
    g_active = g_nt ? 0 : -1;
    return rc;
}

/* ---- reports -------------------------------------------------------------------------------- */

static void report_target(FILE *f, int type, target_t *t)
{
    static const char *file_kinds[GFT_COUNT] = {0, 0, 0, 0, "Primary script", "Startup script",
        "Vector file", "State machine", 0, "Executable"};
    fprintf(f, "Target %s (%s)\n", t->name, type_name(t->type));
    if (type == GFT_MtdtBuild || type == GFT_CodeLoad) {
        if (t->fs_per_clock) fprintf(f, "  Femtoseconds per clock: %u\n", t->fs_per_clock);
        if (*t->sub_id) fprintf(f, "  Sub id: %s\n", t->sub_id);
        if (t->code_size) fprintf(f, "  Code RAM: 0x%X bytes\n  Data RAM: 0x%X bytes\n", t->code_size, t->data_size);
    }
    if (type != GFT_MtdtBuild)
        for (int k = 0; k < GFT_COUNT; k++)
            if (file_kinds[k] && *t->files[k]) fprintf(f, "  %s: %s\n", file_kinds[k], t->files[k]);
    if (type == GFT_SymbolTable)
        for (int s = 0; s < g_nsyms; s++)
            if (&g_t[g_syms[s].target] == t) fprintf(f, "  0x%08X  %s\n", g_syms[s].address, g_syms[s].name);
    if (type == GFT_CodeCoverageStats || type == GFT_CodeLoad)
        fprintf(f, "  No executable code has been loaded into the simulation.\n");
    if (type == GFT_TraceBuffer) fprintf(f, "  No trace records are held.\n");
}

static int write_report(const char *name, int type, int target)
{
    static const char *titles[GFT_COUNT] = {0, 0, "MtDt Build Script Report", 0, 0, 0, 0, 0, 0, 0,
        "Code Coverage Statistics", "Code Load Report", "Symbol Table Report", "Trace Buffer"};
    FILE *f = open_file(name, "w");
    if (!f) return FAIL;
    fprintf(f, "%s\n\n", titles[type]);
    if (type == GFT_MtdtBuild) {
        for (int d = 0; d < g_ndefines; d++) fprintf(f, "Define %s\n", g_defines[d]);
        fprintf(f, "%d target(s)\n", g_nt);
    }
    for (int i = 0; i < g_nt; i++)
        if (target < 0 || i == target) report_target(f, type, &g_t[i]);
    fclose(f);
    return PASS;
}

/* ---- licence, handlers, messages, options --------------------------------------------------- */

API int force_demo(void) { g_demo_forced = 1; return PASS; }

API int get_license_info(int *is_team, int *is_full, int *invoice, unsigned *maint_start,
    unsigned *maint_end, unsigned *release, unsigned *ver_hi, unsigned *ver_lo, unsigned *ver_char,
    char *product, char *user, char *license_type, char *release_str, char *default_demo,
    char *install_sub_dir, int len)
{
    *is_team = 0;
    *is_full = 0;
    *invoice = 0;
    put(product, len, "DevTool");
    put(user, len, "");
    put(license_type, len, "Demo licence");
    put(release_str, len, "");
    put(default_demo, len, "");
    put(install_sub_dir, len, "DevTool");
    return PASS;
}

API int get_belreza_computer(int unused, int *is_belreza) { *is_belreza = 0; return PASS; }

API int set_product_type(int type) { g_product_type = type; return PASS; }

API int get_product_license_info(char *name, int *status, int *type)
{
    put(name, BUF, "DevTool");
    *status = LS_DEMO_LICENSE;
    *type = LT_NODE_LOCK;
    return PASS;
}

API int set_handlers(screen_fn screen, chk_fn chk, analog_fn analog)
{
    g_screen = screen; g_chk = chk; g_analog = analog;
    return PASS;
}

API int set_trace_handler(trace_main_fn main_fn, trace_print_fn print_fn)
{
    g_trace_main = main_fn; g_trace_print = print_fn;
    return PASS;
}

/* Every IDE message comes here and goes straight back to the screen handler. */
API int make_message(char *msg1, char *msg2, int kind, int font)
{
    static const char *titles[] = {"Message", "Warning", "Internal Bug", "Error", "Fatal Bug", "",
                                   "Message", "Error", "Message"};
    if (kind == GMM_MESSAGE_AND_TITLE) return message(str(msg2), str(msg1), kind, font);
    const char *title = kind >= 0 && kind <= GMM_MESSAGE_CAUSE_EXPLAIN_TAB_TO_POP ? titles[kind] : "Message";
    if (!msg2 || !*msg2) return message(str(msg1), title, kind, font);
    char *text = malloc(strlen(str(msg1)) + strlen(msg2) + 2);
    sprintf(text, "%s\n%s", str(msg1), msg2);
    int answer = message(text, title, kind, font);
    free(text);
    return answer;
}

static int ide_slot(int setting);

API int set_cmd_line_option(int option, char *value, char *response)
{
    if (option < 0 || option >= GCLO_COUNT) return FAIL;
    if (option == GCLO_Network_Checkout || option == GCLO_Network_Checkin) {
        put(response, BUF, "Network licences are not available: this is a demo licence.");
        return FAIL;
    }
    put(g_cmd_opts[option], BUF, value);
    if (option == GCLO_Build_Define && value && *value) add_define(value);
    if (option == GCLO_Warning_Suppress && ide_slot(atoi(str(value))) >= 0) g_ide_suppressed[ide_slot(atoi(value))] = 1;
    if (option == GCLO_Record_Exit_log) put(response, BUF, g_cmd_opts[GCLO_Log_File]);
    return PASS;
}

API int add_build_define(char *define)
{
    if (!define || !*define) clear_defines();
    else add_define(define);
    return PASS;
}

static int ide_slot(int setting)
{
    int i = setting - MIN_IDE_IS_SETTING;
    return i > 0 && i < NUM_IDE_SLOTS ? i : -1;
}

API int get_set_ide_is_setting(int setting, int is_set, int *default_val, int *non_cmd_line, int *true_val)
{
    int i = ide_slot(setting);
    if (i < 0) return FAIL;
    *default_val = 0;
    if (is_set) { g_ide_val[i] = *non_cmd_line != 0; g_ide_set[i] = 1; }
    else { *non_cmd_line = g_ide_val[i]; *true_val = g_ide_val[i] && !g_ide_suppressed[i]; }   /* -ws= turns it off */
    return PASS;
}

/* The IDE_IS_SETTINGS alerts (src/DevTool/IDE_IS_SETTINGS.cs) the IDE's Messages dialog shows:
 * MessagesDlg's static constructor checks this answer against its catalogue before it registers
 * them, so the library holds them itself. Four ALERT_ON settings are not among them: the code
 * load, vector load and coverage failures (11252-11254) and ETPU_ALERT_ON_MAC_BAD_ACCESS (11393). */
static const struct { int first, last; } g_alerts[] = {
    {11243, 11251},     /* ALERT_ON_BEHAVIOR_FAILURE .. ALERT_ON_BAD_WR_SCRIPT */
    {11255, 11392},     /* ALERT_ON_NON_ASCII_SCRIPT .. ETPU_ALERT_ON_TCR2CTL_CH0_IPAC_MISMATCH */
    {11394, 11396},     /* ETPU_ALERT_ON_MAC_SAMPLE_FLAGS .. ETPU_ALERT_ON_MAC_BAD_BINV_CIN_COMBO */
    {11401, 11411},     /* ETPU_ALERT_ON_WRITING_READ_ONLY_TCR1 .. ETPU_ALERT_ON_DEPRECATED_BEH_VER_SCRIPT */
};

static int is_alert(int setting)
{
    for (size_t r = 0; r < sizeof g_alerts / sizeof g_alerts[0]; r++)
        if (setting >= g_alerts[r].first && setting <= g_alerts[r].last) return 1;
    return 0;
}

API int get_is_dev_tool_alert(int setting, int *is_alert_out)
{
    if (ide_slot(setting) < 0) return FAIL;
    *is_alert_out = is_alert(setting);
    return PASS;
}

/* The IDE tells where each alert can be disabled (tab, row, -ws id); the stand-in raises no alert. */
API int set_message_disable_info(int setting, char *tab, int row, int suppression_id)
{
    return ide_slot(setting) >= 0 && is_alert(setting) ? PASS : FAIL;
}

API int lookup_ide_is_setting(char *name, int *setting, int *default_val) { return FAIL; }

API int set_time_display_settings(int units, int leading, int trailing)
{
    g_time_units = units; g_trailing = trailing;
    return PASS;
}

/* ---- files ---------------------------------------------------------------------------------- */

static int load_script(target_t *t, const char *file)
{
    int n;
    char **lines = read_lines(file, &n);
    if (!lines) return FAIL;
    free_lines(t->lines, t->nlines);
    t->lines = lines; t->nlines = n;
    t->pos = first_command(t, 0);
    t->exit_type = GSET_INVALID;
    t->wait_until = 0;
    return PASS;
}

API int do_file(char *target_name, char *file, int type, int action, int index)
{
    if (type <= GFT_INVALID || type >= GFT_COUNT) return FAIL;
    if (type == GFT_MtdtApp) { put(g_app, BUF, file); return PASS; }
    if (type == GFT_LegacyProject) { put(g_legacy, BUF, file); return PASS; }
    if (type == GFT_MtdtBuild) {
        if (!file || (action != GFA_Open && action != GFA_Save)) return FAIL;
        int rc = run_build_script(file);
        if (rc == PASS && action == GFA_Save) {
            char report[BUF];
            put(report, sizeof report, file);
            char *dot = strrchr(report, '.');
            if (dot && !strpbrk(dot, "/\\")) *dot = 0;
            strncat(report, ".report", sizeof report - strlen(report) - 1);
            rc = write_report(report, type, -1);
        }
        return rc;
    }
    int t = find_target(target_name);
    if (type >= GFT_CodeCoverageStats)           /* reports are written when opened or saved */
        return (action == GFA_Open || action == GFA_Save) && file ? write_report(file, type, t) : FAIL;
    if (!valid_target(t)) return FAIL;
    target_t *tg = &g_t[t];
    switch (action) {
    case GFA_GetName:
        if (type == GFT_Source || !*tg->files[type]) return FAIL;
        put(file, BUF, tg->files[type]);
        return PASS;
    case GFA_Close:
        tg->files[type][0] = 0;
        if (type == GFT_PrimaryScript) { free_lines(tg->lines, tg->nlines); tg->lines = NULL; tg->nlines = 0; tg->pos = -1; }
        return PASS;
    case GFA_Open: {
        if (!file) return FAIL;
        if (type == GFT_PrimaryScript) {
            if (load_script(tg, file) != PASS) return FAIL;
        } else {
            FILE *f = open_file(file, "r");
            if (!f) return FAIL;
            fclose(f);
        }
        put(tg->files[type], BUF, file);
        return PASS;
    }
    }
    return FAIL;
}

API int do_source_code_search(char *target, char *file, int action, int index, int *order, int *is_project)
{
    if (action == GFA_Save) {
        if (!*str(file)) { g_nsearch = 0; return PASS; }      /* no path: remove them all */
        search_t *s = GROW(g_search, g_nsearch);
        put(s->target, sizeof s->target, target);
        put(s->path, sizeof s->path, file);
        s->order = *order; s->is_project = *is_project;
        return PASS;
    }
    if (action != GFA_GetName) return FAIL;
    for (int i = 0; i < g_nsearch; i++)
        if (!strcmp(g_search[i].target, str(target)) && index-- == 0) {
            put(file, BUF, g_search[i].path);
            *order = g_search[i].order; *is_project = g_search[i].is_project;
            return PASS;
        }
    return FAIL;
}

API int get_target_info(int index, char *name, int *type)
{
    if (!valid_target(index)) return FAIL;
    put(name, BUF, g_t[index].name);
    *type = g_t[index].type;
    return PASS;
}

API int get_set_active_target(int *index, int is_get)
{
    if (is_get) { *index = g_active; return g_active >= 0 ? PASS : FAIL; }
    if (!valid_target(*index)) return FAIL;
    g_active = *index;
    return PASS;
}

API int get_active_etpu_chan(int *chan) { return FAIL; }

API int get_active_info(char *target_name, int *is_halted, char *src_file, int *src_line, int *mixed_line,
    char *script_file, int *script_line, char *sm_file, char *state, char *current_state,
    char *previous_state, char *last_transition, int *pop_type, int *exit_type)
{
    int t = find_target(target_name);
    if (!valid_target(t)) return FAIL;
    target_t *tg = &g_t[t];
    *is_halted = !g_running;
    put(src_file, BUF, ""); *src_line = -1; *mixed_line = -1;
    put(script_file, BUF, tg->files[GFT_PrimaryScript]);
    *script_line = tg->pos;
    put(sm_file, BUF, ""); put(state, BUF, ""); put(current_state, BUF, "");
    put(previous_state, BUF, ""); put(last_transition, BUF, "");
    *pop_type = tg->lines ? GPT_ScriptFile : GPT_INVALID;
    *exit_type = tg->exit_type;
    return PASS;
}

/* ---- run control ---------------------------------------------------------------------------- */

API int set_to_running(int cmd, int count, char *target_name, char *file, char *state, int line,
    int is_mixed_asm, int ks, int sec, int ms, int us, int ns, int cycles, int degrees, int hundredths)
{
    switch (cmd) {
    case GSR_RESET: reset_system(); return PASS;
    case GSR_RESET_AND_GO: reset_system(); cmd = GSR_GO; break;
    case GSR_STOP: g_running = 0; return PASS;
    case GSR_GO: break;
    case GSR_GOTO_ABS_TIME: g_goal = to_fs(ks, sec, ms, us, ns); break;
    case GSR_GOTO_DELTA_TIME: g_goal = g_time + to_fs(ks, sec, ms, us, ns); break;
    case GSR_GOTO_CURSOR: {
        int t = find_target(target_name);
        if (!valid_target(t) || !file || strcasecmp(g_t[t].files[GFT_PrimaryScript], file)) return FAIL;
        g_goto_target = t;
        g_t[t].halt_at_line = line;
        break;
    }
    case GSR_STEP_OVER: case GSR_STEP_INTO: case GSR_STEP_OUT: case GSR_STEP_SCRIPT:
    case GSR_STEP_ASSEMBLY: case GSR_STEP_ANYTHING: case GSR_STEP_THREAD_START: case GSR_STEP_THREAD_END:
        g_count = count > 0 ? count : 1;
        break;
    default:                                     /* no angle is modelled */
        return FAIL;
    }
    g_cmd = cmd;
    g_running = 1;
    return PASS;
}

/* Counts a hit on each active breakpoint of the line reached; it halts the run when the hit count
 * meets the breakpoint's trigger against its limit. */
static int breakpoint_hit(target_t *t)
{
    int halt = 0;
    for (int b = 0; b < g_nbk; b++) {
        bkpnt *k = &g_bk[b];
        if (!k->active || k->line != t->pos || strcasecmp(k->file, t->files[GFT_PrimaryScript])) continue;
        int hit = ++k->hit;
        switch (k->trigger) {
        case BHT_always: halt = 1; break;
        case BHT_greater_equal: halt |= hit >= k->limit; break;
        case BHT_equal: halt |= hit == k->limit; break;
        case BHT_less: halt |= hit < k->limit; break;
        case BHT_modulo: halt |= k->limit > 0 && hit % k->limit == 0; break;
        }
    }
    return halt;
}

/* Runs one command line of a target's script; returns 1 when the run has to stop there. */
static int walk_line(target_t *t)
{
    char *s = t->lines[t->pos], *p;
    while (isspace((unsigned char)*s)) s++;
    t->steps++;
    if (!strncmp(s, "exit", 4) && (p = strchr(s, '('))) {
        char arg[64] = "";
        sscanf(p + 1, " %63[^) \t]", arg);
        int pass = !strcasecmp(arg, "PASS") || !strcmp(arg, "0");
        t->exit_type = pass ? GSET_SCRIPT_EXIT_PASS : GSET_SCRIPT_EXIT_FAIL;
        if (!pass) t->script_failures++;
        t->pos = -1;
        return 1;
    }
    if (!strncmp(s, "set_clk_period", 14) && (p = strchr(s, '(')))
        t->fs_per_clock = strtoul(p + 1, NULL, 0);
    if (!strncmp(s, "wait_time", 9) && (p = strchr(s, '(')))
        t->wait_until = g_time + (u128)strtoull(p + 1, NULL, 0) * 1000000000u;
    if (!strncmp(s, "at_time", 7) && (p = strchr(s, '(')))
        t->wait_until = (u128)strtoull(p + 1, NULL, 0) * 1000000000u;
    t->pos = first_command(t, t->pos + 1);
    return t->pos >= 0 && breakpoint_hit(t);
}

API int run_objects_for_awhile(void)
{
    int halt = 0, walking = 0, any_script = 0, all_waiting = 1;
    u128 next = g_time + SLICE_FS, wake = 0;
    if (!g_running) return FAIL;
    for (int i = 0; i < g_nt; i++) {
        if (g_t[i].pos < 0) continue;
        if (g_t[i].wait_until <= g_time) all_waiting = 0;
        else if (!wake || g_t[i].wait_until < wake) wake = g_t[i].wait_until;
    }
    if (all_waiting && wake > next) next = wake;     /* nothing happens before the first wait ends */
    if ((g_cmd == GSR_GOTO_ABS_TIME || g_cmd == GSR_GOTO_DELTA_TIME) && next >= g_goal) {
        next = g_goal > g_time ? g_goal : g_time;
        halt = 1;
    }
    g_time = next;
    for (int i = 0; i < g_nt; i++) {
        target_t *t = &g_t[i];
        if (t->lines) any_script = 1;
        if (t->pos < 0) continue;
        if (t->wait_until <= g_time) halt |= walk_line(t);
        walking |= t->pos >= 0;
        if (g_cmd == GSR_GOTO_CURSOR && i == g_goto_target && t->pos == t->halt_at_line) halt = 1;
    }
    if (any_script && !walking) halt = 1;        /* every script has ended */
    if (g_cmd >= GSR_STEP_OVER && g_cmd <= GSR_STEP_THREAD_END && --g_count <= 0) halt = 1;
    if (halt) g_running = 0;
    return g_running ? PASS : FAIL;
}

API int get_time(int type, int target, unsigned *most, unsigned *mid, unsigned *least)
{
    if (type != GTT_CURRENT_TIME) return FAIL;   /* no TCR1 is modelled */
    split_time(g_time, most, mid, least);
    return PASS;
}

API int get_femtoseconds_per_clock(int target, unsigned *fs)
{
    if (!valid_target(target) || !g_t[target].fs_per_clock) return FAIL;
    *fs = g_t[target].fs_per_clock;
    return PASS;
}

API int get_worst_case_thread_length(int target, int chan, int entry, int *steps, int *rams,
    unsigned *most, unsigned *mid, unsigned *least) { return FAIL; }

API int lookup_spd816_sm_transition_explanation(char *transition, char *explanation) { return FAIL; }

API int get_loaded_etpu_info(char *target_name, int *is_etpu2, int *code_size)
{
    int t = find_target(target_name);
    if (!valid_target(t) || g_t[t].type != GTT_SIM_ETPU || !g_t[t].code_size) return FAIL;
    *is_etpu2 = g_t[t].etpu2;
    *code_size = (int)g_t[t].code_size;
    return PASS;
}

API int get_etpu_mem_sizes(char *sub_id, int *code, int *data, int *is_dual, int *is_etpu2, int *is_etpu2p)
{
    int s = sub_id_index(str(sub_id));
    if (s < 0) return FAIL;
    *code = (int)g_sub_ids[s].code; *data = (int)g_sub_ids[s].data;
    *is_dual = g_sub_ids[s].dual; *is_etpu2 = g_sub_ids[s].e2; *is_etpu2p = g_sub_ids[s].e2p;
    return PASS;
}

API int get_gtm_reg_def_file_info(char *file, int *num_clusters)
{
    return file ? read_reg_def(file, num_clusters, 0) : FAIL;
}

/* ---- source view: no code is modelled ------------------------------------------------------ */

API int get_mixed_asm_line(char *target, char *file, char *asm_line, int line) { return FAIL; }
API int get_mixed_asm_handle(char *target, char *file, int *handle) { return FAIL; }
API int get_mixed_asm_line_via_handle(int handle, char *asm_line, int line) { return FAIL; }
API int is_mixed_asm_line_via_handle(int handle, int line, int *is_asm) { return FAIL; }
API int get_coverage(char *target, char *file, int line, unsigned *flags) { return FAIL; }
API int get_call_stack_by_line(int target, int line, char *data) { return FAIL; }
API int get_call_stack_context_by_line(int target, int depth, char *func, char *file, int *line,
    unsigned *pc, unsigned *frame) { return FAIL; }
API int set_call_stack_context(int target, unsigned pc, unsigned frame) { return FAIL; }
API int get_code_address_info(int target, unsigned addr, char *disasm, char *opcode, char *format,
    char *file, int *line, int *mixed_line, char *line_str) { return FAIL; }
API int get_code_symbol_by_address(int target, unsigned addr, char *outer, char *exact) { return FAIL; }
API int get_etpu_function_info(int target, int chan, unsigned start, unsigned *func_num, char *func,
    char *thread, char *activity, int len) { return FAIL; }
API int get_etpu_function_name(int target, unsigned func_num, char *name, int len) { return FAIL; }

/* ---- breakpoints (script lines) ------------------------------------------------------------ */

API int find_nearest_valid_line(char *file, int is_source, int *line, int *asm_offset)
{
    for (int i = 0; i < g_nt; i++)
        if (g_t[i].lines && !strcasecmp(g_t[i].files[GFT_PrimaryScript], str(file))) {
            int l = first_command(&g_t[i], *line);
            if (l < 0) return FAIL;
            *line = l;
            return PASS;
        }
    return FAIL;
}

API int add_breakpoint(char *file, int line, int is_source, int asm_offset, int is_active, int hit_current,
    int hit_trigger, int hit_limit, char *condition, char *action, int handle)
{
    bkpnt *b = GROW(g_bk, g_nbk);
    put(b->file, sizeof b->file, file);
    b->line = line; b->active = is_active; b->hit = hit_current; b->trigger = hit_trigger; b->limit = hit_limit;
    b->handle = handle;
    return PASS;
}

API int get_breakpoint_status(int handle, int *hit_current)
{
    for (int b = 0; b < g_nbk; b++)
        if (g_bk[b].handle == handle) { *hit_current = g_bk[b].hit; return PASS; }
    return FAIL;
}

API int delete_all_breakpoints(void) { g_nbk = 0; return PASS; }

/* ---- memory and settings ------------------------------------------------------------------- */

/* No register text is produced for the fast text windows. */
API int get_fast_text_win(int target, int chan, int win_type, char *text, int len) { return FAIL; }

static const memspace g_etpu_spaces[] = {{1, "eTPU Data RAM", 0x3FFF, 4, 1, 1}, {2, "eTPU Code RAM", 0xFFFF, 4, 1, 2}};
static const memspace g_sim32_spaces[] = {{5, "CPU32 Memory", 0xFFFFFF, 2, 1, 1}};
static const memspace g_gtm_spaces[] = {{1, "GTM RAM", 0xFFFF, 4, 1, 1}};

static const memspace *spaces_of(int type, int *n)
{
    switch (type) {
    case GTT_SIM_ETPU: *n = 2; return g_etpu_spaces;
    case GTT_SIM32: *n = 1; return g_sim32_spaces;
    case GTT_GTM: *n = 1; return g_gtm_spaces;
    }
    *n = 0;
    return NULL;
}

static const memspace *find_space(int type, int fc)
{
    int n;
    const memspace *s = spaces_of(type, &n);
    for (int i = 0; i < n; i++) if (s[i].fc == fc) return &s[i];
    return NULL;
}

API int get_mem_win_info(int type, int fc, unsigned *max_address, unsigned *bytes_per_data,
    unsigned *bytes_per_address, int *menu_order, int *symbol_type, char *name, int len)
{
    const memspace *s = find_space(type, fc);
    if (!s) return FAIL;
    *max_address = s->max; *bytes_per_data = s->bpd; *bytes_per_address = s->bpa;
    *menu_order = s->order; *symbol_type = 0;
    put(name, len + 1, s->name);
    return PASS;
}

static memblock *target_memory(target_t *t, int fc)
{
    const memspace *s = find_space(t->type, fc);
    if (!s) return NULL;
    for (int m = 0; m < t->nmem; m++) if (t->mem[m].fc == fc) return &t->mem[m];
    unsigned size = s->max + 1;
    if (t->type == GTT_SIM_ETPU && (fc == 1 ? t->data_size : t->code_size)) size = fc == 1 ? t->data_size : t->code_size;
    if (t->type == GTT_GTM) size = t->ram_size;
    memblock *m = &t->mem[t->nmem++];
    m->fc = fc; m->size = size; m->bytes = calloc(size, 1);
    return m;
}

API int read_write_memory(int target, unsigned address, int fc, int num_bytes, int is_read, int *is_valid, unsigned *data)
{
    *is_valid = 0;
    if (!valid_target(target) || num_bytes < 1 || num_bytes > 4) return FAIL;
    memblock *m = target_memory(&g_t[target], fc);
    if (!m || address > m->size || m->size - address < (unsigned)num_bytes) return FAIL;
    if (is_read) {
        unsigned v = 0;
        for (int i = 0; i < num_bytes; i++) v = v << 8 | m->bytes[address + i];
        *data = v;
    } else {
        unsigned v = *data;
        for (int i = num_bytes - 1; i >= 0; i--, v >>= 8) m->bytes[address + i] = (unsigned char)v;
    }
    *is_valid = 1;
    return PASS;
}

static void format_time(char *out, int cap, u128 fs)
{
    static const double per_unit[] = {1e9, 1e6, 1e3, 1e12};
    static const char *names[] = {"us", "ns", "ps", "ms"};
    int u = g_time_units >= 0 && g_time_units <= TimeUnitsMs ? g_time_units : 0;
    snprintf(out, cap, "%.*Lf %s", g_trailing, (long double)fs / per_unit[u], names[u]);
}

/* Settings the stand-in works out from its own state; -1 when it holds nothing for the setting. */
static int computed_setting(target_t *t, int setting, unsigned *d32, char *s, char *file)
{
    switch (setting) {
    case REG_MODEL_NAME: put(s, BUF, type_name(t->type)); return PASS;
    case REG_TARGET_TIME: format_time(s, BUF, g_time); return PASS;
    case REG_STEPS_SINCE_RESET: *d32 = (unsigned)t->steps; return PASS;
    case REG_TOP_TARGET_SCRIPT_FAILURES: *d32 = (unsigned)t->script_failures; return PASS;
    case REG_TOP_TARGET_BEHAVIOR_FAILURES: *d32 = 0; return PASS;
    case REG_ANGLE_OR_CLOCK_TICKS: case REG_TOP_TARGET_CLOCKS_SINCE_RESET:
        if (!t->fs_per_clock) return FAIL;
        snprintf(s, BUF - 1, "%llu", (unsigned long long)(g_time / t->fs_per_clock));
        return PASS;
    case REG_TOP_TARGET_SYSTEM_FREQ:
        if (!t->fs_per_clock) return FAIL;
        snprintf(s, BUF - 1, "%.3f MHz", 1e9 / t->fs_per_clock);
        return PASS;
    case REG_TOP_TARGET_CODE_FILE_NAME: put(file, BUF, t->files[GFT_Exe]); return PASS;
    case REG_TOP_TARGET_SCRIPT_FILE_NAME: put(file, BUF, t->files[GFT_PrimaryScript]); return PASS;
    case REG_TOP_TARGET_SCRIPT_STARTUP_NAME: put(file, BUF, t->files[GFT_StartupScript]); return PASS;
    case REG_TOP_TARGET_VECTOR_FILE_NAME: put(file, BUF, t->files[GFT_Vector]); return PASS;
    }
    return -1;
}

/* A register window field sends as its option the register it names by address, register,
 * semaphore, channel or pin number (ElementInfo.GetOption), or its window's channel and cluster
 * (FieldTextBox.Option). A field naming none sends its bit position instead: each of these
 * settings is one register whose bit fields (RegConvert) are read and written as the whole
 * register, so their option names no register. */
static const int g_one_register[] = {
    12, 24,                     /* REG_CPU32_CCR, REG_CPU32_SR */
    104, 150, 160, 161, 163,    /* REG_ETPU_ LATENCY_MONITOR_CFG_REG, STAC_BUS_CFG_REG, TIMEBASE_CFG_REG,
                                   TOOTH_PGM, WATCHDOG_TIMER_REG */
    187, 189, 191, 194, 221,    /* REG_GTM_ MCS_CTRL_STAT, MCS_EIRQ_EN, MCS_IRQ_EN, MCS_IRQ_NOTIFY, STA */
    574, 594,                   /* REG_MC33816_AR, REG_MC33816_COUNTER_COMPARATOR */
    1155,                       /* REG_TPU_P_ALL (the P flags are its bits 24-31) */
};

static unsigned register_option(int setting, unsigned option)
{
    for (size_t i = 0; i < sizeof g_one_register / sizeof g_one_register[0]; i++)
        if (g_one_register[i] == setting) return 0;
    return option;
}

API int setting_access(int target, int setting, int access, int fc,
    unsigned *d1, unsigned *d2, unsigned *d3, unsigned *d4, unsigned *d5, unsigned *d6, unsigned *d7,
    unsigned *d8, unsigned *d9, unsigned *d10, unsigned *d16, unsigned *d24, unsigned *d32,
    int *is_active_row, int *is_supported, unsigned *option, char *s, char *file, char *tooltip)
{
    unsigned *d[13] = {d1, d2, d3, d4, d5, d6, d7, d8, d9, d10, d16, d24, d32};
    *is_supported = 1;
    if (!valid_target(target)) return FAIL;
    if (access == REG_ACCESS_READ) {
        int rc = computed_setting(&g_t[target], setting, d32, s, file);
        if (rc >= 0) return rc;
    }
    setting_rec *r = NULL;
    unsigned reg = register_option(setting, *option);
    for (int i = 0; i < g_nset && !r; i++)
        if (g_set[i].target == target && g_set[i].setting == setting && g_set[i].fc == fc && g_set[i].option == reg)
            r = &g_set[i];
    if (access == REG_ACCESS_WRITE) {
        if (!r) { r = GROW(g_set, g_nset); r->target = target; r->setting = setting; r->fc = fc; r->option = reg; }
        for (int i = 0; i < 13; i++) r->d[i] = *d[i];
        r->active_row = *is_active_row;
        put(r->str, BUF, s); put(r->file, BUF, file);
        return PASS;
    }
    if (access != REG_ACCESS_READ || !r) return FAIL;
    for (int i = 0; i < 13; i++) *d[i] = r->d[i];
    *is_active_row = r->active_row;
    put(s, BUF, r->str); put(file, BUF, r->file);
    return PASS;
}

API int get_gtm_control_symbol_by_address(int target, int fc, unsigned addr, int *reg, int *module,
    int *cluster, int *chan, int *index) { return FAIL; }
API int get_gtm_module_info(int module, int *clusters, int *chans, char *mnemonic, char *description)
{
    if (module < 1 || module > 2 || !g_gtm[module].clusters) return FAIL;
    *clusters = g_gtm[module].clusters; *chans = g_gtm[module].chans;
    put(mnemonic, BUF, g_gtm_mnemonics[module]);
    put(description, BUF, g_gtm[module].description);
    return PASS;
}
API int get_mc33816_address_mask(int target, unsigned addr, unsigned *mask) { return FAIL; }

/* ---- symbols -------------------------------------------------------------------------------- */

static type_t *find_type(unsigned id)
{
    for (int i = 0; i < g_ntypes; i++) if (g_types[i].id == id) return &g_types[i];
    return NULL;
}

static member_t *nth_member(unsigned type_id, int n)
{
    for (int i = 0; i < g_nmembers; i++)
        if (g_members[i].member_of == (int)type_id && n-- == 0) return &g_members[i];
    return NULL;
}

static unsigned *stored_value(int target, const char *key, int create)
{
    for (int i = 0; i < g_nvals; i++)
        if (g_vals[i].target == target && !strcmp(g_vals[i].key, key)) return &g_vals[i].value;
    if (!create) return NULL;
    value_t *v = GROW(g_vals, g_nvals);
    v->target = target; put(v->key, sizeof v->key, key); v->value = 0;
    return &v->value;
}

static const char *gst_name(int gst)
{
    static const char *names[] = {"unknown", "U16", "U32", "S32", "F64", "enum", "struct", "union", "pointer"};
    return gst >= 0 && gst <= GST_Pointer ? names[gst] : "unknown";
}

/* Reads or writes symbol s (or the member its path names) and fills the text outputs. */
static int access_symbol(symbol_t *s, int *path, char *name_out, char *val, char *type, char *address,
    int *can_expand, unsigned *enum_adr, int format, int rw, unsigned *actual_address)
{
    char key[600];
    unsigned addr = s->address, type_id = s->type_id;
    int gst = s->gst;
    put(key, sizeof key, s->name);
    for (int i = 0; path && i < 64 && path[i] != -1; i++) {
        type_t *ty = find_type(type_id);
        member_t *m = ty && ty->kind != GST_Enum ? nth_member(type_id, path[i]) : NULL;
        if (!m) return FAIL;
        snprintf(key + strlen(key), sizeof key - strlen(key), ".%s", m->name);
        if (!m->is_bitfield) addr += m->offset;
        type_id = m->member_type; gst = m->gst;
    }
    type_t *ty = find_type(type_id);
    int expandable = ty && ty->kind != GST_Enum;
    *can_expand = expandable;
    *enum_adr = ty && ty->kind == GST_Enum ? ty->id : 0;
    put(type, BUF, ty ? ty->name : gst_name(gst));
    if (address) snprintf(address, BUF - 1, "0x%X", addr);
    if (actual_address) *actual_address = addr;
    if (name_out) put(name_out, BUF, key);
    if (expandable) { put(val, BUF, ""); return rw == GSGS_READ ? PASS : FAIL; }
    unsigned *v = stored_value(s->target, key, rw == GSGS_WRITE);
    if (rw == GSGS_WRITE) { *v = (unsigned)strtoul(str(val), NULL, 0); return PASS; }
    unsigned value = v ? *v : 0;
    if (format == GSDT_hex || format == GSDT_DevTool_Hex) snprintf(val, BUF - 1, "0x%X", value);
    else if (gst == GST_S32) snprintf(val, BUF - 1, "%d", (int)value);
    else snprintf(val, BUF - 1, "%u", value);
    return PASS;
}

static symbol_t *find_symbol(int target, const char *name)
{
    for (int i = 0; i < g_nsyms; i++)
        if (g_syms[i].target == target && !strcmp(g_syms[i].name, name)) return &g_syms[i];
    return NULL;
}

API int get_set_symbol_by_name(int target, char *name, char *base_name, char *val, char *type, char *address,
    int chan_hint, int *is_chan_var, int *can_expand, unsigned *enum_adr, int format, int *path, int rw,
    int type_hint, int option, int use_poppable_context)
{
    symbol_t *s = find_symbol(target, str(name));
    if (!s) return FAIL;
    *is_chan_var = 0;
    put(base_name, BUF, s->name);
    return access_symbol(s, path, NULL, val, type, address, can_expand, enum_adr, format, rw, NULL);
}

API int get_set_symbol_by_address(int target, unsigned address, int get_base_member, unsigned *actual_address,
    unsigned *actual_size, char *name, char *val, char *type, char *address_out, int *chan_hint,
    int *is_chan_var, int *can_expand, unsigned *enum_adr, int format, int *path, int rw, int type_hint, int option)
{
    for (int i = 0; i < g_nsyms; i++)
        if (g_syms[i].target == target && g_syms[i].address == address) {
            type_t *ty = find_type(g_syms[i].type_id);
            *actual_size = ty ? ty->size : g_syms[i].gst == GST_U16 ? 2 : 4;
            *is_chan_var = 0;
            return access_symbol(&g_syms[i], path, name, val, type, address_out, can_expand, enum_adr,
                                 format, rw, actual_address);
        }
    return FAIL;
}

API int get_enum_literal_handle(unsigned enum_adr, int *count, unsigned *handle)
{
    type_t *ty = find_type(enum_adr);
    if (!ty || ty->kind != GST_Enum) return FAIL;
    *count = 0;
    for (int i = 0; i < g_nlits; i++) *count += g_lits[i].type == enum_adr;
    *handle = enum_adr;
    return PASS;
}

API int get_enum_literal_by_index(unsigned handle, int index, char *name, int *value)
{
    for (int i = 0; i < g_nlits; i++)
        if (g_lits[i].type == handle && index-- == 0) { put(name, BUF, g_lits[i].name); *value = g_lits[i].value; return PASS; }
    return FAIL;
}

API int release_enum_literal_handle(unsigned handle) { return find_type(handle) ? PASS : FAIL; }

API int get_set_script_symbol_by_name(int target, char *file, char *name, char *full_name, int *path,
    char *val, char *type, int *can_expand, int format, int rw) { return FAIL; }

/* No program or script variables and no timers are held, so these lists are empty. */
API int get_local_variable_handle(int target, int chan, int must_be_active, int *count, unsigned *handle)
{ if (!valid_target(target)) return FAIL; *count = 0; *handle = 1; return PASS; }
API int get_local_variable_by_index(int target, unsigned handle, int index, char *name, int *is_chan_var,
    int *can_expand) { return FAIL; }
API int release_local_variable_handle(int target, unsigned handle) { return PASS; }
API int get_script_variable_handle(int target, int all, int *count, unsigned *handle)
{ if (!valid_target(target)) return FAIL; *count = 0; *handle = 1; return PASS; }
API int get_script_variable_by_index(int target, unsigned handle, int index, char *name, int *type,
    int *can_expand) { return FAIL; }
API int release_script_variable_handle(int target, unsigned handle) { return PASS; }
API int get_timer_handle(int target, int *count, unsigned *handle)
{ if (!valid_target(target)) return FAIL; *count = 0; *handle = 1; return PASS; }
API int get_timer_by_index(int target, unsigned handle, int index, char *name) { return FAIL; }
API int release_timer_handle(int target, unsigned handle) { return PASS; }

/* Globals are the register symbols the IDE added; the handle says whether they are listed. */
API int get_global_variable_handle(int target, int storage_class, int include_reg_vars, int *count, unsigned *handle)
{
    if (!valid_target(target)) return FAIL;
    *count = 0;
    if (include_reg_vars) for (int i = 0; i < g_nsyms; i++) *count += g_syms[i].target == target;
    *handle = include_reg_vars ? 2 : 1;
    return PASS;
}

API int get_global_variable_by_index(int target, unsigned handle, int index, char *name, int *can_expand)
{
    if (handle != 2) return FAIL;
    for (int i = 0; i < g_nsyms; i++)
        if (g_syms[i].target == target && index-- == 0) {
            type_t *ty = find_type(g_syms[i].type_id);
            put(name, BUF, g_syms[i].name);
            *can_expand = ty && ty->kind != GST_Enum;
            return PASS;
        }
    return FAIL;
}

API int release_global_variable_handle(int target, unsigned handle) { return PASS; }

static int add_type(int target, const char *name, int kind, unsigned size, unsigned *id)
{
    if (!valid_target(target)) return FAIL;
    type_t *ty = GROW(g_types, g_ntypes);
    ty->target = target; ty->id = *id = g_next_type_id++; ty->kind = kind; ty->size = size;
    put(ty->name, sizeof ty->name, name);
    return PASS;
}

API int add_struct_union_type(int target, char *file, char *name, int is_struct, unsigned size, unsigned *id)
{
    return add_type(target, str(name), is_struct ? GST_Struct : GST_Union, size, id);
}

API int add_struct_union_member(int target, unsigned su_id, char *name, int is_bitfield, int gst,
    unsigned member_type, unsigned offset, unsigned size)
{
    type_t *ty = find_type(su_id);
    if (!ty || ty->kind == GST_Enum) return FAIL;
    member_t *m = GROW(g_members, g_nmembers);
    put(m->name, sizeof m->name, name);
    m->member_of = (int)su_id; m->is_bitfield = is_bitfield; m->gst = gst;
    m->member_type = member_type; m->offset = offset; m->size = size;
    return PASS;
}

API int add_enumeration_type(int target, char *file, char *name, unsigned size, unsigned *id)
{
    return add_type(target, str(name), GST_Enum, size, id);
}

API int add_enumeration_literal(int target, unsigned id, char *name, int value)
{
    type_t *ty = find_type(id);
    if (!ty || ty->kind != GST_Enum) return FAIL;
    literal_t *l = GROW(g_lits, g_nlits);
    l->type = id; l->value = value;
    put(l->name, sizeof l->name, name);
    return PASS;
}

API int add_global_symbol(int target, char *file, char *name, int storage_class, int gst, int address_mode,
    unsigned type_id, unsigned address)
{
    if (!valid_target(target) || !name || !*name) return FAIL;
    symbol_t *s = find_symbol(target, name);
    if (!s) s = GROW(g_syms, g_nsyms);
    s->target = target; s->gst = gst; s->type_id = type_id; s->address = address;
    put(s->name, sizeof s->name, name);
    return PASS;
}

/* ---- script syntax: the IDE declares its commands at start-up ----------------------------- */

API int is_script_command_valid(int index, char *name, char *targets, int param_count)
{
    if (index < 0 || index > g_ncmds || !name || !*name || param_count < 0 || param_count > 16) return FAIL;
    command_t *c = index < g_ncmds ? &g_cmds[index] : GROW(g_cmds, g_ncmds);   /* declared again: replaced */
    put(c->name, sizeof c->name, name);
    put(c->targets, sizeof c->targets, targets);
    c->params = param_count;
    return PASS;
}

API int is_script_command_param_valid(int index, int param, char *type)
{
    if (index < 0 || index >= g_ncmds || param < 0 || param >= g_cmds[index].params || !type || !*type) return FAIL;
    put(g_cmds[index].types[param], 64, type);
    return PASS;
}

/* ---- waveforms and trace ------------------------------------------------------------------- */

API int get_oldest_data_time(int target, int waveform_type, int node, unsigned *m, unsigned *mi, unsigned *l) { return FAIL; }
API int get_node_by_time(int target, int data_type, unsigned m, unsigned mi, unsigned l, int round, int node,
    int get_chan, int *state, unsigned *pin, unsigned *chan, unsigned *om, unsigned *omi, unsigned *ol) { return FAIL; }
API int get_node_by_index(int target, int data_type, int next, int index, int node, int get_chan, unsigned pin_in,
    unsigned chan_in, int *state, unsigned *pin, unsigned *chan, unsigned *om, unsigned *omi, unsigned *ol) { return FAIL; }
API int get_recent_waveform_activity_time(int target, int node, unsigned *m, unsigned *mi, unsigned *l) { return FAIL; }
API int get_node_behavior_available(int target, int node, int *available) { return FAIL; }
API int get_first_node_data(int target, char *name, int *node, int *is_override) { return FAIL; }
API int get_next_node_data(int target, char *prev, char *name, int *node, int *is_override) { return FAIL; }
API int get_discrete_node_state_by_time(int target, unsigned m, unsigned mi, unsigned l, int round, int node,
    int *index, float *value, unsigned *om, unsigned *omi, unsigned *ol, int get_enum, char *enum_name) { return FAIL; }
API int get_discrete_node_state_by_index(int target, int next, int node, int index, int *out_index, float *value,
    unsigned *om, unsigned *omi, unsigned *ol) { return FAIL; }
API int get_discrete_node_data_range(int target, int node, unsigned sm, unsigned smi, unsigned sl, unsigned em,
    unsigned emi, unsigned el, float *max, float *min, int *num_points, int *data_type) { return FAIL; }

static int path_equal(const int *a, const int *b)
{
    for (int i = 0; i < 64; i++) { if (a[i] != b[i]) return 0; if (a[i] == -1) return 1; }
    return 1;
}

API int add_discrete_node_symbol(int target, char *name, char *full_name, int *path, int *chan, int *is_chan_var,
    int is_script, int is_sm, int is_internal, int force_add, int is_skip_add, int *node_num)
{
    int p[64], i;
    if (!valid_target(target) || !name) return FAIL;
    for (i = 0; i < 63 && path && path[i] != -1; i++) p[i] = path[i];
    p[i] = -1;
    for (int n = 0; n < g_nnodes; n++)
        if (g_nodes[n].target == target && !strcmp(g_nodes[n].name, name) && path_equal(g_nodes[n].path, p)) {
            *node_num = g_nodes[n].node; *is_chan_var = 0;
            return PASS;
        }
    if (!force_add && !find_symbol(target, name)) return FAIL;
    *is_chan_var = 0;
    if (is_skip_add) return PASS;
    dnode_t *d = GROW(g_nodes, g_nnodes);
    d->target = target; d->node = *node_num = g_next_node++; d->chan = *chan;
    d->is_script = is_script; d->is_sm = is_sm; d->is_internal = is_internal;
    memcpy(d->path, p, sizeof p);
    put(d->name, sizeof d->name, name);
    put(d->full, sizeof d->full, full_name ? full_name : name);
    return PASS;
}

API int remove_discrete_node_symbol(int target, int node)
{
    for (int n = 0; n < g_nnodes; n++)
        if (g_nodes[n].target == target && g_nodes[n].node == node) {
            g_nodes[n] = g_nodes[--g_nnodes];
            return PASS;
        }
    return FAIL;
}

static dnode_t *find_node(int target, int node)
{
    for (int n = 0; n < g_nnodes; n++)
        if (g_nodes[n].target == target && g_nodes[n].node == node) return &g_nodes[n];
    return NULL;
}

API int get_discrete_node_by_index(int target, int index, char *name, char *base_name, int *node, int *data_type,
    float *max, float *min, int *is_available, int *chan_hint, int *is_script, int *is_sm, int *is_internal,
    int *is_static)
{
    for (int n = 0; n < g_nnodes; n++)
        if (g_nodes[n].target == target && index-- == 0) {
            dnode_t *d = &g_nodes[n];
            put(name, 1025, d->full);
            put(base_name, 1025, d->name);
            *node = d->node; *data_type = DN_Integer; *max = *min = 0; *is_available = 0;
            *chan_hint = d->chan; *is_script = d->is_script; *is_sm = d->is_sm;
            *is_internal = d->is_internal; *is_static = 1;
            return PASS;
        }
    return FAIL;
}

API int get_discrete_node_extended_data(int target, int node, char *base_name, int *path, int *chan_hint, int *is_script)
{
    dnode_t *d = find_node(target, node);
    if (!d) return FAIL;
    put(base_name, BUF, d->name);
    memcpy(path, d->path, sizeof d->path);
    *chan_hint = d->chan; *is_script = d->is_script;
    return PASS;
}

API int enable_disable_log_group(int target, int group, int enable)
{
    if (!valid_target(target) || group < 0 || group >= 64) return FAIL;
    g_t[target].log_group[group] = enable;
    return PASS;
}

API int get_thread_group_mask(int target, int group, unsigned *mask)
{
    if (!valid_target(target) || group < 0 || group >= 8) return FAIL;
    *mask = g_t[target].thread_mask[group];
    return PASS;
}

API int set_thread_group_mask(int target, int group, unsigned mask)
{
    if (!valid_target(target) || group < 0 || group >= 8) return FAIL;
    g_t[target].thread_mask[group] = mask;
    return PASS;
}

/* Trace switches are kept; no trace records are produced, so no trace type is valid. */
API int get_set_trace(int is_get, int target, int type, int *is_valid_type, int *is_store_enabled,
    unsigned chan_mask, int *is_chan_supported, int *is_device_wide)
{
    if (!valid_target(target) || type < 0) return FAIL;
    *is_valid_type = 0;
    *is_chan_supported = 0;
    *is_device_wide = IDW_Yes;
    /* The IDE passes every TraceType, its count and invalid markers too: none is a valid type. */
    if (type >= NUM_TRACE_TYPES) { if (is_get) *is_store_enabled = 0; return PASS; }
    if (is_get) *is_store_enabled = g_t[target].trace_on[type];
    else g_t[target].trace_on[type] = *is_store_enabled;
    return PASS;
}
