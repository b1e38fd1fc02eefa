/* Stand-in for Windows' winscard.dll (the PC/SC smart-card service) and for a reader device:
 * not the real service. It plays one reader with at most one card, read from the text file that
 * WINSCARD_READER names, anew at every SCardEstablishContext, so editing the file plugs the
 * reader in or out and puts the card down or takes it away. Lines are key=value:
 *   reader    name as SCardListReaders lists it, e.g. "Circle CIR315 CL 0"; none: no reader
 *   firmware  text answered to FF 00 01 00 00 through SCardControl
 *   serial    text answered to FF 00 02 00 00 through SCardControl
 *   atr       hex; none: the reader is empty
 *   uid, ats  hex, answered to FF CA 00 00 00 and FF CA 01 00 00 (6A 81 when absent)
 *   pmm       hex, a FeliCa card's PMm for the polling pass-through FF AB 00 00 05 00 FF FF 00 03
 *   target    hex, for firmware that is not PC/SC: what follows D5 61 01 in the auto-poll answer
 * Built with: gcc -shared -fPIC -o stubs/libwinscard.so stubs/winscard.c
 * Exports what ModWinsCard calls, with the Windows ABI (32-bit LONG and DWORD, pointer-sized
 * contexts and handles) and Windows' SCARD_* codes. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t LONG;
typedef uint32_t DWORD;

#define SCARD_S_SUCCESS              0x00000000
#define SCARD_E_INVALID_HANDLE       0x80100003
#define SCARD_E_INSUFFICIENT_BUFFER  0x80100008
#define SCARD_E_UNKNOWN_READER       0x80100009
#define SCARD_E_NO_READERS_AVAILABLE 0x8010002E
#define SCARD_W_REMOVED_CARD         0x80100069
#define ERROR_INVALID_FUNCTION       1

#define SCARD_SHARE_DIRECT   3
#define SCARD_PROTOCOL_T0    1
#define SCARD_PROTOCOL_T1    2
#define SCARD_STATE_CHANGED  0x02
#define SCARD_STATE_EMPTY    0x10
#define SCARD_STATE_PRESENT  0x20
#define SCARD_CTL_CODE_ESCAPE ((0x31 << 16) | (3500 << 2))

typedef struct
{
    const char *szReader;
    void *pvUserData;
    DWORD dwCurrentState;
    DWORD dwEventState;
    DWORD cbAtr;
    unsigned char rgbAtr[36];
} SCARD_READERSTATEA;

typedef struct
{
    DWORD dwProtocol;
    DWORD cbPciLength;
} SCARD_IO_REQUEST;

enum { FIRMWARE, SERIAL, ATR, UID, ATS, PMM, TARGET, FIELDS };
static const char *names[FIELDS] = { "firmware", "serial", "atr", "uid", "ats", "pmm", "target" };

static struct
{
    char reader[256];
    struct field { int set; DWORD n; unsigned char b[256]; } f[FIELDS];
} cfg;

/* A handle is an index + 1 into its table; the entry is 1 while the handle lives, 0 once gone. */
static unsigned char *contexts, *cards;
static size_t ncontexts, ncards;

static uintptr_t issue(unsigned char **table, size_t *count)
{
    *table = realloc(*table, *count + 1);
    (*table)[(*count)++] = 1;
    return *count;
}

static unsigned char *lookup(unsigned char *table, size_t count, uintptr_t handle)
{
    return handle >= 1 && handle <= count && table[handle - 1] ? &table[handle - 1] : NULL;
}

static void load(void)
{
    const char *path = getenv("WINSCARD_READER");
    FILE *file = path ? fopen(path, "r") : NULL;
    char line[1024];

    memset(&cfg, 0, sizeof cfg);
    while (file && fgets(line, sizeof line, file))
    {
        char *value = strchr(line, '=');
        int i, used;
        unsigned char byte;

        if (!value)
            continue;
        *value++ = 0;
        value[strcspn(value, "\r\n")] = 0;
        if (!strcmp(line, "reader"))
        {
            snprintf(cfg.reader, sizeof cfg.reader, "%s", value);
            continue;
        }
        for (i = 0; i < FIELDS && strcmp(line, names[i]); i++)
            ;
        if (i == FIELDS)
            continue;
        struct field *f = &cfg.f[i];
        f->set = 1;
        if (i == FIRMWARE || i == SERIAL)
        {
            f->n = (DWORD)strlen(value) < sizeof f->b ? (DWORD)strlen(value) : sizeof f->b;
            memcpy(f->b, value, f->n);
        }
        else
        {
            for (; f->n < sizeof f->b && sscanf(value, "%2hhx%n", &byte, &used) == 1; value += used)
                f->b[f->n++] = byte;
        }
    }
    if (file)
        fclose(file);
}

/* The command begins with want; exact also asks for nothing after it. */
static int is(const unsigned char *cmd, DWORD n, const char *want, DWORD length, int exact)
{
    return (exact ? n == length : n >= length) && !memcmp(cmd, want, length);
}

static DWORD put(unsigned char *reply, DWORD at, const unsigned char *bytes, DWORD n)
{
    memcpy(reply + at, bytes, n);
    return at + n;
}

/* The reader's or card's answer to one command, status word included. */
static DWORD answer(const unsigned char *cmd, DWORD n, unsigned char *reply, int toReader)
{
    struct field *f = NULL, *target = &cfg.f[TARGET];
    DWORD len = 0;

    if (toReader && is(cmd, n, "\xFF\x00\x01\x00\x00", 5, 1))
        f = &cfg.f[FIRMWARE];
    else if (toReader && is(cmd, n, "\xFF\x00\x02\x00\x00", 5, 1))
        f = &cfg.f[SERIAL];
    else if (!toReader && is(cmd, n, "\xFF\xCA\x00\x00\x00", 5, 1))
        f = &cfg.f[UID];
    else if (!toReader && is(cmd, n, "\xFF\xCA\x01\x00\x00", 5, 1))
        f = &cfg.f[ATS];
    else if (!toReader && cfg.f[PMM].set && is(cmd, n, "\xFF\xAB\x00\x00\x05\x00\xFF\xFF\x00\x03", 10, 1))
    {
        /* FeliCa polling response: length, response code 01, IDm, PMm */
        reply[len++] = (unsigned char)(2 + cfg.f[UID].n + cfg.f[PMM].n);
        reply[len++] = 0x01;
        len = put(reply, len, cfg.f[UID].b, cfg.f[UID].n);
        len = put(reply, len, cfg.f[PMM].b, cfg.f[PMM].n);
        return put(reply, len, (const unsigned char *)"\x90\x00", 2);
    }
    else if (!toReader && is(cmd, n, "\xFF\x00\x00\x00\x0A\xD4\x60", 7, 0))
    {
        /* auto-poll: 61 LL announces D5 61 NbTg and the target for the get-response below */
        reply[len++] = 0x61;
        reply[len++] = (unsigned char)(3 + (target->set ? target->n : 0));
        return len;
    }
    else if (!toReader && n == 5 && is(cmd, n, "\xFF\xC0\x00\x00", 4, 0))
    {
        reply[len++] = 0xD5;
        reply[len++] = 0x61;
        reply[len++] = target->set ? 1 : 0;
        len = put(reply, len, target->b, target->set ? target->n : 0);
        return put(reply, len, (const unsigned char *)"\x90\x00", 2);
    }
    else
        return put(reply, 0, (const unsigned char *)"\x6D\x00", 2);

    if (!f->set)
        return put(reply, 0, (const unsigned char *)"\x6A\x81", 2);
    len = put(reply, 0, f->b, f->n);
    return put(reply, len, (const unsigned char *)"\x90\x00", 2);
}

static LONG deliver(const unsigned char *reply, DWORD len, unsigned char *out, DWORD size, DWORD *returned)
{
    *returned = len;
    if (len > size)
        return SCARD_E_INSUFFICIENT_BUFFER;
    memcpy(out, reply, len);
    return SCARD_S_SUCCESS;
}

LONG SCardEstablishContext(DWORD scope, const void *reserved1, const void *reserved2, uintptr_t *context)
{
    load();
    *context = issue(&contexts, &ncontexts);
    return SCARD_S_SUCCESS;
}

LONG SCardReleaseContext(uintptr_t context)
{
    unsigned char *entry = lookup(contexts, ncontexts, context);

    if (!entry)
        return SCARD_E_INVALID_HANDLE;
    *entry = 0;
    return SCARD_S_SUCCESS;
}

/* A zero length asks for the size, as a null buffer does. */
LONG SCardListReadersA(uintptr_t context, const char *groups, char *readers, DWORD *length)
{
    DWORD need = (DWORD)strlen(cfg.reader) + 2;

    if (!lookup(contexts, ncontexts, context))
        return SCARD_E_INVALID_HANDLE;
    if (!cfg.reader[0])
        return SCARD_E_NO_READERS_AVAILABLE;
    if (readers && *length)
    {
        if (*length < need)
        {
            *length = need;
            return SCARD_E_INSUFFICIENT_BUFFER;
        }
        memcpy(readers, cfg.reader, need - 1);
        readers[need - 1] = 0;
    }
    *length = need;
    return SCARD_S_SUCCESS;
}

LONG SCardConnectA(uintptr_t context, const char *reader, DWORD share, DWORD protocols, uintptr_t *card, DWORD *active)
{
    if (!lookup(contexts, ncontexts, context))
        return SCARD_E_INVALID_HANDLE;
    if (!cfg.reader[0] || strcmp(reader, cfg.reader))
        return SCARD_E_UNKNOWN_READER;
    if (share != SCARD_SHARE_DIRECT && !cfg.f[ATR].set)
        return SCARD_W_REMOVED_CARD;
    *active = share == SCARD_SHARE_DIRECT ? 0 : (protocols & SCARD_PROTOCOL_T1) ? SCARD_PROTOCOL_T1 : SCARD_PROTOCOL_T0;
    *card = issue(&cards, &ncards);
    return SCARD_S_SUCCESS;
}

LONG SCardDisconnect(uintptr_t card, DWORD disposition)
{
    unsigned char *entry = lookup(cards, ncards, card);

    if (!entry)
        return SCARD_E_INVALID_HANDLE;
    *entry = 0;
    return SCARD_S_SUCCESS;
}

/* Answers at once with the reader's present state. */
LONG SCardGetStatusChangeA(uintptr_t context, DWORD timeout, SCARD_READERSTATEA *states, DWORD count)
{
    struct field *atr = &cfg.f[ATR];
    DWORD i, state = atr->set ? SCARD_STATE_PRESENT : SCARD_STATE_EMPTY;

    if (!lookup(contexts, ncontexts, context))
        return SCARD_E_INVALID_HANDLE;
    for (i = 0; i < count; i++)
    {
        if (!cfg.reader[0] || strcmp(states[i].szReader, cfg.reader))
            return SCARD_E_UNKNOWN_READER;
        states[i].dwEventState = state | (state != states[i].dwCurrentState ? SCARD_STATE_CHANGED : 0);
        states[i].cbAtr = atr->n < sizeof states[i].rgbAtr ? atr->n : sizeof states[i].rgbAtr;
        memcpy(states[i].rgbAtr, atr->b, states[i].cbAtr);
    }
    return SCARD_S_SUCCESS;
}

LONG SCardTransmit(uintptr_t card, const SCARD_IO_REQUEST *sendPci, const unsigned char *cmd, DWORD n,
                   SCARD_IO_REQUEST *recvPci, unsigned char *out, DWORD *outLength)
{
    unsigned char reply[600];

    if (!lookup(cards, ncards, card))
        return SCARD_E_INVALID_HANDLE;
    if (!cfg.f[ATR].set)
        return SCARD_W_REMOVED_CARD;
    return deliver(reply, answer(cmd, n, reply, 0), out, *outLength, outLength);
}

LONG SCardControl(uintptr_t card, DWORD code, const void *in, DWORD n, void *out, DWORD outSize, DWORD *returned)
{
    unsigned char reply[600];

    if (!lookup(cards, ncards, card))
        return SCARD_E_INVALID_HANDLE;
    if (code != SCARD_CTL_CODE_ESCAPE)
        return ERROR_INVALID_FUNCTION;
    return deliver(reply, answer(in, n, reply, 1), out, outSize, returned);
}
