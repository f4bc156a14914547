/*
 * Stand-in for the fcBase card driver library (libfcBase.so), which the card API
 * (Sytavio.Hardware.FlexCard) and the device core (CytaRen.Core) call through P/Invoke.
 * It exports the entry points both declare, with the struct layouts they declare, and keeps
 * simulated cards in memory for the life of the process.
 *
 * Cards come from the settings file named by the environment variable FCBASE_CARDS, one card
 * per line of key=value pairs ('#' starts a comment), for example
 *     id=1 serial=100001 device=9 flexray=2 can=2 selfsync=1 drivers=15 slots=8 tinys=1,2,14,17
 * device is the FlexCardDeviceId, flexray/can/selfsync the licensed (and fitted) CC counts,
 * drivers the driver licence bits (1 Linux, 2 Windows, 4 Xenomai, 8 LabVIEW), slots the number
 * of firmware slots besides the factory slot 0, tinys the TinyType of each transceiver slot.
 * Without FCBASE_CARDS the two cards of default_cards below are used.
 *
 * Firmware: slot 0 holds the factory image (1.0.0.0); other slots start empty and read back
 * 255.255.255.255. Reconfigure start erases a slot (erased words read 0x0FFFFFFF), write and
 * read move 64-byte blocks at byte addresses, and stop takes the version and the FlexRay and CAN
 * CC counts from the first six little-endian 32-bit words of the image.
 * Licence: fcbLicenseKeySet takes the 8 words of a plain (unencrypted) licence key and sets the
 * licensed CC counts and driver licence bits from the bit positions of the key layout.
 * Buses: configurations are kept per card and CC and given back by the Get calls. A frame sent
 * on a CC whose monitoring runs is queued on the card and handed out by fcbReceive as a packet
 * of its kind. A CC index counts against the usable CCs of its bus (Ethernet: the transceiver
 * slots of type Ethernet or BroadR-Reach). Errors carry their type in bits 30-31 and their code
 * in the low 16 bits; fcGetErrorText describes them.
 *
 * Built by Sytavio.Hardware.FlexCard/Sytavio.Hardware.FlexCard.csproj:
 *     cc -shared -fPIC -o libfcBase.so fcBase.c -pthread
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define EXPORT __attribute__((visibility("default")))

/* ---- Native layouts, as 001's Native structs and 006 declare them ---- */

typedef struct { int32_t Major, Minor, Update, Release; } VersionNumber;
typedef struct { int32_t FlexRay, CAN, FlexRaySelfSync; } NumberCC;

typedef struct VersionCCInternal {
    int32_t BusType, CCIndex, CCType;
    VersionNumber CCVersion, Protocol;
    struct VersionCCInternal *Next;
    uint32_t FcVersionCCBf;
    int32_t ConnectorIndex;
    uint32_t Reserved1;
} VersionCCInternal;

typedef struct {
    VersionNumber VersionBaseDll, VersionDeviceDriver;
    uint32_t LicDrvBitField, Reserved[4];
} InfoSwInternal;

typedef struct {
    uint64_t Serial;
    int32_t DeviceId;
    VersionNumber VersionFirmware, VersionHardware;
    NumberCC SupportedCCs, LicensedCCs, UseableCCs;
    VersionCCInternal *VersionCC;
    uint32_t FullCommunicationControllerAccess, Reserved[7];
} InfoHwInternal;

typedef struct InfoInternal {
    uint32_t FlexCardId, UserDefinedCardId;
    InfoSwInternal InfoSoftware;
    InfoHwInternal InfoHardware;
    uint32_t BusyBf;
    struct InfoInternal *Next;
    uint32_t Reserved0, Reserved1;
} InfoInternal;

typedef struct { NumberCC NumberOfCCs; VersionNumber FwVersion; uint32_t IsActive; } FWInfoInternal;
typedef struct { int32_t TinyType; uint32_t Reserved; } TinyInfoInternal;
typedef struct { uint32_t Condition; } TriggerConfigurationEx;
typedef struct { int32_t Mode; } TimeStampCfgInternal;
typedef struct { uint32_t Bf; } CcTimerCfgInternal;

typedef struct PacketInternal {
    int32_t Type;
    void *UnionPtr;
    struct PacketInternal *NextPacket;
} PacketInternal;

typedef struct {
    uint32_t Bf1, Bf2;
    uint16_t *IntPtrData;
    int32_t Channel;
    uint32_t Bf3, TimeStamp;
    int32_t CC;
} FlexRayPacketInternal;

#pragma pack(push, 4)
typedef struct { uint32_t Bf1, TimeStamp, Bf2, Reserved; int32_t CC; uint64_t Data; } CANPacketInternal;
#pragma pack(pop)

typedef struct {
    uint32_t Bf1, TimeStampLow, TimeStampHigh, Bf2, Reserved;
    int32_t CC;
    uint8_t *Data;
} CANFDPacketInternal;

typedef struct {
    uint32_t TimeStamp;
    int32_t CC;
    uint16_t PayloadLength, Reserved;
    uint8_t *Data;
} EthernetPacketInternal;

typedef struct { uint32_t FrameId; int32_t ChannelFilter; uint32_t CycleCounterFilter; } MsgBufCfgRxInternal;
typedef struct { uint32_t FrameId; int32_t ChannelFilter; uint32_t CycleCounterFilter; } MsgBufCfgTxInternal;
typedef struct { int32_t ChannelFilter; uint32_t CycleCounterFilter; } MsgBufCfgFifoInternal;
typedef struct {
    int32_t Type;
    union { MsgBufCfgFifoInternal Fifo; MsgBufCfgRxInternal Rx; MsgBufCfgTxInternal Tx; } u;
} MsgBufCfgInternal;

/* FlexRay CC configuration: 53 named words and 16 reserved ones. */
typedef struct { uint32_t Words[69]; } FRCcConfig;
enum { FR_BAUD_RATE = 0, FR_STATIC_SLOT = 7, FR_MACRO_PER_CYCLE = 16, FR_NUMBER_OF_STATIC_SLOTS = 21 };

typedef struct {
    uint16_t BaudRatePrescaler, SynchronizationJumpWidth, TimeSegment1, TimeSegment2;
    uint32_t EnableAutomaticRetransmission;
} CANCcConfigInternal;
typedef struct { uint16_t BaudRatePrescaler, SynchronizationJumpWidth, TimeSegment1, TimeSegment2; } CANCcBitTimeInternal;
typedef struct {
    CANCcBitTimeInternal NominalBitTime, DataBitTime;
    int32_t FrameFormat;
    uint32_t Bf; /* bit 0 FD operation, 1 bit rate switch, 2 retransmission */
} CANFDCcConfigInternal;
typedef struct { uint32_t ID; uint8_t Data[8]; uint32_t Bf; } CANBufCfgDataInternal; /* Tx and RemoteTx views */
typedef struct {
    int32_t Type;
    union {
        struct { uint32_t Condition, Reserved1, Reserved2; } RxAll;
        struct { uint32_t ID, MaskID, Bf1; } Rx;
        CANBufCfgDataInternal Tx;
        struct { uint32_t ID, Bf; } RemoteRx;
        CANBufCfgDataInternal RemoteTx;
    } u;
} CANBufCfgInternal;
typedef struct { uint32_t BufferNumber, TimerInterval, Bf; } CANTxFifoConfigInternal;
typedef struct { uint32_t ID, DLC, Bf; uint8_t Data[64]; } CANFDTxFrameInternal; /* Bf: 0 ext, 1 TxAck, 2 FD, 3 BRS */

typedef struct {
    int32_t Mode;
    uint8_t PhysicalAddress[6];
    uint32_t NumberOfVLANs;
    int16_t *VLANs;
    uint32_t PromiscuousMode;
} EthernetCcConfigurationInternal;
typedef struct {
    uint32_t EnableBf;
    uint8_t SourcePhysicalAddress[6], DestinationPhysicalAddress[6];
    uint16_t VlanId, EtherType;
    uint32_t DestinationIpv4Address, SourceIpv4Address;
    uint16_t DestinationPort, SourcePort;
} EthernetFilterConfigInternal;

_Static_assert(sizeof(VersionCCInternal) == 72, "VersionCCInternal");
_Static_assert(sizeof(InfoSwInternal) == 52, "InfoSwInternal");
_Static_assert(sizeof(InfoHwInternal) == 120, "InfoHwInternal");
_Static_assert(sizeof(InfoInternal) == 208, "InfoInternal");
_Static_assert(sizeof(FWInfoInternal) == 32, "FWInfoInternal");
_Static_assert(sizeof(PacketInternal) == 24, "PacketInternal");
_Static_assert(sizeof(FlexRayPacketInternal) == 32, "FlexRayPacketInternal");
_Static_assert(sizeof(CANPacketInternal) == 28, "CANPacketInternal");
_Static_assert(sizeof(CANFDPacketInternal) == 32, "CANFDPacketInternal");
_Static_assert(sizeof(EthernetPacketInternal) == 24, "EthernetPacketInternal");
_Static_assert(sizeof(MsgBufCfgInternal) == 16, "MsgBufCfgInternal");
_Static_assert(sizeof(FRCcConfig) == 276, "FRCcConfig");
_Static_assert(sizeof(CANCcConfigInternal) == 12, "CANCcConfigInternal");
_Static_assert(sizeof(CANFDCcConfigInternal) == 24, "CANFDCcConfigInternal");
_Static_assert(sizeof(CANBufCfgInternal) == 20, "CANBufCfgInternal");
_Static_assert(sizeof(CANFDTxFrameInternal) == 76, "CANFDTxFrameInternal");
_Static_assert(sizeof(EthernetCcConfigurationInternal) == 32, "EthernetCcConfigurationInternal");
_Static_assert(sizeof(EthernetFilterConfigInternal) == 32, "EthernetFilterConfigInternal");

/* ---- Codes the C# enums give ---- */

enum { MEMORY_STRING = 0, MEMORY_INFO, MEMORY_PACKET, MEMORY_INFO_V2, MEMORY_INFO_HW_SW };
enum { PACKET_FLEXRAY = 2, PACKET_CAN = 10, PACKET_CANFD = 12, PACKET_ETHERNET = 14 };
enum { BUS_FLEXRAY = 1, BUS_CAN, BUS_ETHERNET };
enum { CCTYPE_FLEXRAY = 1, CCTYPE_CAN, CCTYPE_CANFD, CCTYPE_ETHERNET };
enum { MSGBUF_NONE = 0, MSGBUF_RX, MSGBUF_TX, MSGBUF_FIFO };
enum { CANBUF_NONE = 0, CANBUF_RXALL, CANBUF_RX, CANBUF_TX, CANBUF_REMOTE_RX, CANBUF_REMOTE_TX, CANBUF_COMMON };
enum { STATE_CONFIG = 1, STATE_NORMAL_ACTIVE = 2, STATE_MONITOR_MODE = 8 };
enum { CANSTATE_CONFIG = 1, CANSTATE_ERROR_ACTIVE = 2 };
enum { TINY_ETHERNET = 3, TINY_BROADR_REACH = 17 };
enum { CC_BOTH = 2 };

/* ---- Errors ---- */

enum {
    ERR_HANDLE = 1, ERR_CARD, ERR_CC, ERR_BUFFER, ERR_INDEX, ERR_PARAMETER, ERR_RECONFIGURE,
    ERR_NOT_CONFIGURED, ERR_FILE, ERR_EMPTY_IMAGE, ERR_COUNT
};

static const char *error_texts[ERR_COUNT] = {
    "Success",
    "Invalid card handle",
    "No card with this id",
    "Invalid communication controller",
    "Invalid message buffer",
    "Invalid firmware image slot",
    "Invalid parameter",
    "Reconfiguration of this slot is not started",
    "Communication controller is not configured",
    "Configuration file cannot be read",
    "Firmware image slot is empty",
};

#define ERROR_TYPE_ERROR 3u
static uint32_t fc_error(uint32_t code) { return (ERROR_TYPE_ERROR << 30) | code; }

/* ---- Card state ---- */

#define MAX_CARDS 16
#define MAX_CCS 16        /* CC counts are 4-bit fields of the licence key */
#define MAX_TINYS 255
#define MAX_SLOTS 16
#define FR_BUFFERS 128
#define CAN_BUFFERS 64
#define CC_REGISTERS 1024
#define MAX_IMAGE_BYTES (16u << 20)
#define ERASED_WORD 0x0FFFFFFFu

typedef struct { MsgBufCfgInternal cfg; uint16_t payload[127]; uint32_t length; } FrBuffer;

typedef struct {
    int configured, monitoring, timerEnabled;
    int32_t mode, transceiverA, transceiverB;
    uint64_t monitoringSince;
    FRCcConfig config;
    CcTimerCfgInternal timer;
    uint32_t registers[CC_REGISTERS];
    FrBuffer buffers[FR_BUFFERS];
} FrCc;

typedef struct {
    int configured, fd, monitoring;
    int32_t monitoringMode;
    CANCcConfigInternal config;
    CANFDCcConfigInternal fdConfig;
    CANTxFifoConfigInternal fifo;
    CANBufCfgInternal buffers[CAN_BUFFERS];
    uint32_t filterCount;
} CanCc;

typedef struct {
    int configured, monitoring;
    int32_t mode;
    uint8_t address[6];
    uint32_t promiscuous, vlanCount, filterCount;
    int16_t vlans[10];
    EthernetFilterConfigInternal filter;
} EthCc;

typedef struct {
    uint8_t *data;
    uint32_t size;
    VersionNumber version;
    NumberCC ccs;
} Slot;

typedef struct {
    uint32_t id, userId, drivers, key[8], msgBufCfgMode;
    uint64_t serial, timestampBase;
    int32_t deviceId, timestampMode;
    NumberCC supported, licensed;
    int slotCount, active, tinyCount, openCount;
    int32_t tinys[MAX_TINYS];
    Slot slots[MAX_SLOTS + 1];
    FrCc fr[MAX_CCS];
    FrBuffer selfSync[FR_BUFFERS];
    CanCc can[MAX_CCS];
    EthCc eth[MAX_CCS];
    uint8_t termination[4][4];             /* [BusChannel][BusType] */
    uint8_t terminationCc[4][MAX_CCS][4];  /* [BusType][Cc][Channel] */
    TriggerConfigurationEx trigger;
    int continueOnOverflow, timerEnabled, notificationEnabled, levelNotificationEnabled;
    uint32_t timerInterval, notificationInterval, levelPercentage;
    void *events[16];
    PacketInternal *queueHead, *queueTail;
} Card;

typedef struct { Card *card; int reconfigureSlot; } Handle;

static pthread_mutex_t fc_lock = PTHREAD_MUTEX_INITIALIZER;
static Card *cards[MAX_CARDS];
static int card_count = -1;
static Handle *handles[256];

static const char *default_cards =
    "id=1 serial=100001 device=9 flexray=2 can=2 selfsync=1 drivers=15 slots=8 tinys=1,2,14,17\n"
    "id=2 serial=100002 device=14 flexray=1 can=2 selfsync=0 drivers=3 slots=2 tinys=1,2\n";

static uint64_t now_ns(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (uint64_t)ts.tv_sec * 1000000000u + (uint64_t)ts.tv_nsec;
}

static int min_int(int a, int b) { return a < b ? a : b; }

/* The usable CCs: fitted (from the settings) and licensed. */
static NumberCC usable(const Card *card)
{
    NumberCC n;
    n.FlexRay = min_int(card->supported.FlexRay, card->licensed.FlexRay);
    n.CAN = min_int(card->supported.CAN, card->licensed.CAN);
    n.FlexRaySelfSync = min_int(card->supported.FlexRaySelfSync, card->licensed.FlexRaySelfSync);
    return n;
}

static int ethernet_count(const Card *card)
{
    int n = 0;
    for (int i = 0; i < card->tinyCount; i++)
        if (card->tinys[i] == TINY_ETHERNET || card->tinys[i] == TINY_BROADR_REACH)
            n++;
    return min_int(n, MAX_CCS);
}

static int cc_count(const Card *card, int32_t busType)
{
    switch (busType) {
    case BUS_FLEXRAY: return usable(card).FlexRay;
    case BUS_CAN: return usable(card).CAN;
    case BUS_ETHERNET: return ethernet_count(card);
    default: return 0;
    }
}

static int valid_cc(const Card *card, int32_t busType, int32_t cc)
{
    return cc >= 0 && cc < cc_count(card, busType);
}

/* The plain key layout: serial bytes in the low byte of every word, CC counts in word 0,
   operating system bits in the top nibble of word 7. */
static void encode_key(Card *card)
{
    memset(card->key, 0, sizeof(card->key));
    for (int i = 0; i < 8; i++)
        card->key[i] = (uint32_t)(card->serial >> (8 * i)) & 0xFF;
    card->key[0] |= ((uint32_t)card->licensed.FlexRay & 0xF) << 8;
    card->key[0] |= ((uint32_t)card->licensed.CAN & 0xF) << 12;
    card->key[0] |= ((uint32_t)card->licensed.FlexRaySelfSync & 0xF) << 16;
    card->key[7] |= ((card->drivers >> 0) & 1) << 31; /* Linux */
    card->key[7] |= ((card->drivers >> 1) & 1) << 29; /* Windows */
    card->key[7] |= ((card->drivers >> 2) & 1) << 30; /* Xenomai */
    card->key[7] |= ((card->drivers >> 3) & 1) << 28; /* LabVIEW */
}

static void decode_key(Card *card, const uint32_t *key)
{
    memcpy(card->key, key, sizeof(card->key));
    card->licensed.FlexRay = (key[0] >> 8) & 0xF;
    card->licensed.CAN = (key[0] >> 12) & 0xF;
    card->licensed.FlexRaySelfSync = (key[0] >> 16) & 0xF;
    card->drivers = ((key[7] >> 31) & 1) | ((key[7] >> 29) & 1) << 1 | ((key[7] >> 30) & 1) << 2 | ((key[7] >> 28) & 1) << 3;
}

static void set_empty(Slot *slot)
{
    free(slot->data);
    slot->data = NULL;
    slot->size = 0;
    slot->version.Major = slot->version.Minor = slot->version.Update = slot->version.Release = 255;
    memset(&slot->ccs, 0, sizeof(slot->ccs));
}

static int slot_empty(const Slot *slot)
{
    return slot->version.Major == 255 && slot->version.Minor == 255 && slot->version.Release == 255;
}

static void add_card(const char *line)
{
    char buffer[1024];
    Card *card;
    if (card_count >= MAX_CARDS)
        return;
    card = calloc(1, sizeof(Card));
    snprintf(buffer, sizeof(buffer), "%s", line);
    for (char *save = NULL, *token = strtok_r(buffer, " \t\r\n", &save); token; token = strtok_r(NULL, " \t\r\n", &save)) {
        char *value = strchr(token, '=');
        if (!value) {
            fprintf(stderr, "fcBase: ignored setting '%s'\n", token);
            continue;
        }
        *value++ = '\0';
        unsigned long long number = strtoull(value, NULL, 0);
        if (!strcmp(token, "id")) card->id = (uint32_t)number;
        else if (!strcmp(token, "serial")) card->serial = number;
        else if (!strcmp(token, "device")) card->deviceId = (int32_t)number;
        else if (!strcmp(token, "flexray")) card->supported.FlexRay = min_int((int)number, MAX_CCS - 1);
        else if (!strcmp(token, "can")) card->supported.CAN = min_int((int)number, MAX_CCS - 1);
        else if (!strcmp(token, "selfsync")) card->supported.FlexRaySelfSync = min_int((int)number, MAX_CCS - 1);
        else if (!strcmp(token, "drivers")) card->drivers = (uint32_t)number & 0xF;
        else if (!strcmp(token, "slots")) card->slotCount = min_int((int)number, MAX_SLOTS);
        else if (!strcmp(token, "tinys")) {
            for (char *save2 = NULL, *tiny = strtok_r(value, ",", &save2); tiny && card->tinyCount < MAX_TINYS; tiny = strtok_r(NULL, ",", &save2))
                card->tinys[card->tinyCount++] = (int32_t)strtol(tiny, NULL, 0);
        } else
            fprintf(stderr, "fcBase: ignored setting '%s'\n", token);
    }
    card->licensed = card->supported;
    encode_key(card);
    for (int i = 1; i <= card->slotCount; i++)
        set_empty(&card->slots[i]);
    card->slots[0].version.Major = 1;
    card->slots[0].ccs = card->supported;
    card->timestampBase = now_ns();
    cards[card_count++] = card;
}

static void load_cards(void)
{
    const char *path = getenv("FCBASE_CARDS");
    char line[1024];
    if (card_count >= 0)
        return;
    card_count = 0;
    if (!path || !*path) {
        for (const char *start = default_cards, *end; (end = strchr(start, '\n')); start = end + 1) {
            snprintf(line, sizeof(line), "%.*s", (int)(end - start), start);
            add_card(line);
        }
        return;
    }
    FILE *file = fopen(path, "r");
    if (!file) {
        fprintf(stderr, "fcBase: cannot read FCBASE_CARDS file '%s'\n", path);
        return;
    }
    while (fgets(line, sizeof(line), file)) {
        char *comment = strchr(line, '#');
        if (comment)
            *comment = '\0';
        if (strspn(line, " \t\r\n") != strlen(line))
            add_card(line);
    }
    fclose(file);
}

static Card *find_card(uint32_t id)
{
    load_cards();
    for (int i = 0; i < card_count; i++)
        if (cards[i]->id == id)
            return cards[i];
    return NULL;
}

static Handle *find_handle(void *h)
{
    for (size_t i = 0; h && i < sizeof(handles) / sizeof(handles[0]); i++)
        if (handles[i] == h)
            return handles[i];
    return NULL;
}

static uint64_t timestamp(const Card *card) { return now_ns() - card->timestampBase; }

/* Queues one packet: node, packet struct and data in one block, freed as one. */
static void *queue_packet(Card *card, int32_t type, size_t size, const void *data, size_t dataSize, void **dataCopy)
{
    PacketInternal *node = calloc(1, sizeof(PacketInternal) + size + dataSize);
    node->Type = type;
    node->UnionPtr = node + 1;
    if (dataSize) {
        *dataCopy = (char *)node->UnionPtr + size;
        memcpy(*dataCopy, data, dataSize);
    }
    if (card->queueTail)
        card->queueTail->NextPacket = node;
    else
        card->queueHead = node;
    card->queueTail = node;
    return node->UnionPtr;
}

static void free_packets(PacketInternal *node)
{
    while (node) {
        PacketInternal *next = node->NextPacket;
        free(node);
        node = next;
    }
}

static void free_infos(InfoInternal *info)
{
    while (info) {
        InfoInternal *next = info->Next;
        for (VersionCCInternal *cc = info->InfoHardware.VersionCC, *nextCc; cc; cc = nextCc) {
            nextCc = cc->Next;
            free(cc);
        }
        free(info);
        info = next;
    }
}

static void add_version_cc(VersionCCInternal ***tail, int32_t busType, int32_t index, int32_t ccType, int protocolMajor)
{
    VersionCCInternal *cc = calloc(1, sizeof(VersionCCInternal));
    cc->BusType = busType;
    cc->CCIndex = index;
    cc->CCType = ccType;
    cc->CCVersion.Major = 1;
    cc->Protocol.Major = protocolMajor;
    cc->ConnectorIndex = index;
    **tail = cc;
    *tail = &cc->Next;
}

static InfoInternal *make_info(const Card *card, int getBusy)
{
    InfoInternal *info = calloc(1, sizeof(InfoInternal));
    NumberCC use = usable(card);
    VersionCCInternal **tail = &info->InfoHardware.VersionCC;
    info->FlexCardId = card->id;
    info->UserDefinedCardId = card->userId;
    info->InfoSoftware.VersionBaseDll.Major = 1;
    info->InfoSoftware.VersionDeviceDriver.Major = 1;
    info->InfoSoftware.LicDrvBitField = card->drivers;
    info->InfoHardware.Serial = card->serial;
    info->InfoHardware.DeviceId = card->deviceId;
    info->InfoHardware.VersionFirmware = card->slots[card->active].version;
    info->InfoHardware.VersionHardware.Major = 1;
    info->InfoHardware.SupportedCCs = card->supported;
    info->InfoHardware.LicensedCCs = card->licensed;
    info->InfoHardware.UseableCCs = use;
    info->InfoHardware.FullCommunicationControllerAccess = 1;
    for (int i = 0; i < use.FlexRay; i++)
        add_version_cc(&tail, BUS_FLEXRAY, i, CCTYPE_FLEXRAY, 3);
    for (int i = 0; i < use.CAN; i++)
        add_version_cc(&tail, BUS_CAN, i, CCTYPE_CANFD, 2);
    for (int i = 0; i < ethernet_count(card); i++)
        add_version_cc(&tail, BUS_ETHERNET, i, CCTYPE_ETHERNET, 1);
    info->BusyBf = getBusy && card->openCount > 0 ? 1 : 0;
    return info;
}

/* Every exported call runs under the one lock; FAIL leaves through END with an error. */
#define BEGIN uint32_t rc = 0; Handle *handle = NULL; Card *card = NULL; (void)handle; (void)card; \
    pthread_mutex_lock(&fc_lock)
#define WITH_CARD(h) BEGIN; if (!(handle = find_handle(h))) FAIL(ERR_HANDLE); card = handle->card
#define FAIL(code) do { rc = fc_error(code); goto done; } while (0)
#define END done: pthread_mutex_unlock(&fc_lock); return rc

/* ---- Device and general ---- */

EXPORT uint32_t SetGlobalConfig(const char *key, const char *value)
{
    BEGIN;
    if (!key || !value)
        FAIL(ERR_PARAMETER);
    load_cards();
    END;
}

EXPORT uint32_t GetEnumFlexCardsV3(InfoInternal **info, int32_t getBusy)
{
    InfoInternal **tail;
    BEGIN;
    if (!info)
        FAIL(ERR_PARAMETER);
    *info = NULL;
    tail = info;
    load_cards();
    for (int i = 0; i < card_count; i++) {
        *tail = make_info(cards[i], getBusy);
        tail = &(*tail)->Next;
    }
    END;
}

EXPORT uint32_t fcFreeMemory(int32_t type, void *memory)
{
    if (!memory)
        return 0;
    switch (type) {
    case MEMORY_STRING: free(memory); return 0;
    case MEMORY_PACKET: free_packets(memory); return 0;
    case MEMORY_INFO: case MEMORY_INFO_V2: case MEMORY_INFO_HW_SW: free_infos(memory); return 0;
    default: return fc_error(ERR_PARAMETER);
    }
}

EXPORT uint32_t fcGetErrorText(uint32_t error, char **text)
{
    char buffer[96];
    uint32_t code = error & 0xFFFF;
    if (!text)
        return fc_error(ERR_PARAMETER);
    if (error == 0 || (error >> 30 == ERROR_TYPE_ERROR && code > 0 && code < ERR_COUNT))
        snprintf(buffer, sizeof(buffer), "%s", error_texts[code]);
    else
        snprintf(buffer, sizeof(buffer), "Unknown error 0x%08X", error);
    *text = strdup(buffer);
    return 0;
}

EXPORT uint32_t fcGetErrorCode(uint32_t error) { return error & 0xFFFF; }

EXPORT int32_t fcGetErrorType(uint32_t error) { return (int32_t)(error >> 30); }

static uint32_t open_card(void **h, uint32_t id)
{
    BEGIN;
    if (!h)
        FAIL(ERR_PARAMETER);
    *h = NULL;
    if (!(card = find_card(id)))
        FAIL(ERR_CARD);
    for (size_t i = 0; i < sizeof(handles) / sizeof(handles[0]); i++) {
        if (!handles[i]) {
            handles[i] = calloc(1, sizeof(Handle));
            handles[i]->card = card;
            handles[i]->reconfigureSlot = -1;
            card->openCount++;
            *h = handles[i];
            goto done;
        }
    }
    FAIL(ERR_HANDLE);
    END;
}

EXPORT uint32_t fcbOpen(void **h, uint32_t id) { return open_card(h, id); }

EXPORT uint32_t fcbOpenInternal(void **h, uint32_t id, uint32_t code) { (void)code; return open_card(h, id); }

EXPORT uint32_t fcbClose(void *h)
{
    WITH_CARD(h);
    for (size_t i = 0; i < sizeof(handles) / sizeof(handles[0]); i++)
        if (handles[i] == handle)
            handles[i] = NULL;
    card->openCount--;
    free(handle);
    END;
}

EXPORT uint32_t fcbReceive(void *h, PacketInternal **packets)
{
    WITH_CARD(h);
    if (!packets)
        FAIL(ERR_PARAMETER);
    *packets = card->queueHead;
    card->queueHead = card->queueTail = NULL;
    END;
}

EXPORT uint32_t fcbSetTrigger(void *h, TriggerConfigurationEx cfg)
{
    WITH_CARD(h);
    card->trigger = cfg;
    END;
}

EXPORT uint32_t fcbGetInfoFlexCard(void *h, InfoInternal **info)
{
    WITH_CARD(h);
    if (!info)
        FAIL(ERR_PARAMETER);
    *info = make_info(card, 1);
    END;
}

EXPORT uint32_t fcbCheckVersion(void *h)
{
    WITH_CARD(h);
    if (slot_empty(&card->slots[card->active]))
        FAIL(ERR_EMPTY_IMAGE);
    END;
}

EXPORT uint32_t fcbSetUserDefinedCardId(void *h, uint32_t id)
{
    WITH_CARD(h);
    card->userId = id;
    END;
}

EXPORT uint32_t fcbGetUserDefinedCardId(void *h, uint32_t *id)
{
    WITH_CARD(h);
    if (!id)
        FAIL(ERR_PARAMETER);
    *id = card->userId;
    END;
}

EXPORT uint32_t fcbReinitializeCcMessageBuffer(void *h, int32_t busType, int32_t cc)
{
    WITH_CARD(h);
    if (busType != BUS_FLEXRAY && busType != BUS_CAN)
        FAIL(ERR_PARAMETER);
    if (!valid_cc(card, busType, cc))
        FAIL(ERR_CC);
    /* Buffers keep their configuration and drop the data waiting in them. */
    if (busType == BUS_FLEXRAY)
        for (int i = 0; i < FR_BUFFERS; i++)
            card->fr[cc].buffers[i].length = 0;
    END;
}

EXPORT uint32_t fcbGetNumberCcs(void *h, NumberCC numberCc)
{
    (void)numberCc;
    WITH_CARD(h);
    END;
}

EXPORT uint32_t fcbSetContinueOnPacketOverflow(void *h, int32_t enable)
{
    WITH_CARD(h);
    card->continueOnOverflow = enable != 0;
    END;
}

EXPORT uint32_t fcbResetTimestamp(void *h)
{
    WITH_CARD(h);
    card->timestampBase = now_ns();
    END;
}

EXPORT uint32_t fcbGetCurrentHighResTimeStamp(void *h, uint64_t *ts, uint64_t *performanceCounter)
{
    WITH_CARD(h);
    if (!ts || !performanceCounter)
        FAIL(ERR_PARAMETER);
    *performanceCounter = now_ns();
    *ts = *performanceCounter - card->timestampBase;
    END;
}

EXPORT uint32_t fcbSetEventHandleV2(void *h, int32_t cc, void *event, int32_t type)
{
    WITH_CARD(h);
    (void)cc;
    if (type < 1 || type > 15 || (type > 3 && type < 12))
        FAIL(ERR_PARAMETER);
    card->events[type] = event;
    END;
}

EXPORT uint32_t fcbSetTimer(void *h, int32_t enable, uint32_t interval)
{
    WITH_CARD(h);
    card->timerEnabled = enable != 0;
    card->timerInterval = interval;
    END;
}

EXPORT uint32_t fcbNotificationPacket(void *h, int32_t enable, uint32_t interval)
{
    WITH_CARD(h);
    card->notificationEnabled = enable != 0;
    card->notificationInterval = interval;
    END;
}

EXPORT uint32_t fcbConfigureFlexCardTimeStamp(void *h, TimeStampCfgInternal cfg)
{
    WITH_CARD(h);
    if (cfg.Mode < 0 || cfg.Mode > 1)
        FAIL(ERR_PARAMETER);
    card->timestampMode = cfg.Mode;
    END;
}

EXPORT uint32_t fcbSetReceiveBufferLevelNotification(void *h, int32_t enable, uint32_t percentage)
{
    WITH_CARD(h);
    if (percentage > 100)
        FAIL(ERR_PARAMETER);
    card->levelNotificationEnabled = enable != 0;
    card->levelPercentage = percentage;
    END;
}

EXPORT uint32_t fcbGetTinyInfo(void *h, TinyInfoInternal *info, uint8_t *count)
{
    WITH_CARD(h);
    if (!info || !count)
        FAIL(ERR_PARAMETER);
    for (int i = 0; i < card->tinyCount; i++) {
        info[i].TinyType = card->tinys[i];
        info[i].Reserved = 0;
    }
    *count = (uint8_t)card->tinyCount;
    END;
}

/* ---- Firmware and licence ---- */

EXPORT uint32_t fcbFWGetImageInfo(void *h, uint32_t index, FWInfoInternal *info)
{
    WITH_CARD(h);
    if (!info)
        FAIL(ERR_PARAMETER);
    if (index > (uint32_t)card->slotCount)
        FAIL(ERR_INDEX);
    info->NumberOfCCs = card->slots[index].ccs;
    info->FwVersion = card->slots[index].version;
    info->IsActive = (int)index == card->active;
    END;
}

EXPORT uint32_t fcbFWSelectImage(void *h, uint32_t index)
{
    WITH_CARD(h);
    if (index > (uint32_t)card->slotCount)
        FAIL(ERR_INDEX);
    if (slot_empty(&card->slots[index]))
        FAIL(ERR_EMPTY_IMAGE);
    card->active = (int)index;
    END;
}

EXPORT uint32_t fcbReconfigureStartV2(void *h, uint32_t index)
{
    WITH_CARD(h);
    if (index > (uint32_t)card->slotCount)
        FAIL(ERR_INDEX);
    set_empty(&card->slots[index]);
    handle->reconfigureSlot = (int)index;
    END;
}

/* Checks a block access of size bytes at a byte address of the slot under reconfiguration. */
static uint32_t check_block(const Handle *handle, uint32_t address, uint32_t size, uint32_t index)
{
    if (handle->reconfigureSlot < 0 || (uint32_t)handle->reconfigureSlot != index)
        return fc_error(ERR_RECONFIGURE);
    if (address % size != 0 || address + size > MAX_IMAGE_BYTES)
        return fc_error(ERR_PARAMETER);
    return 0;
}

static void read_image(const Slot *slot, uint32_t address, uint32_t *words, uint32_t count)
{
    for (uint32_t i = 0; i < count; i++, address += 4) {
        if (address + 4 <= slot->size)
            memcpy(&words[i], slot->data + address, 4);
        else
            words[i] = ERASED_WORD;
    }
}

EXPORT uint32_t fcbReconfigureWriteV2(void *h, uint32_t address, const uint32_t *data, uint32_t index)
{
    Slot *slot;
    WITH_CARD(h);
    if (!data)
        FAIL(ERR_PARAMETER);
    if ((rc = check_block(handle, address, 64, index)) != 0)
        goto done;
    slot = &card->slots[index];
    if (address + 64 > slot->size) {
        slot->data = realloc(slot->data, address + 64);
        for (uint32_t a = slot->size; a < address + 64; a += 4) {
            uint32_t erased = ERASED_WORD;
            memcpy(slot->data + a, &erased, 4);
        }
        slot->size = address + 64;
    }
    memcpy(slot->data + address, data, 64);
    END;
}

EXPORT uint32_t fcbReconfigureReadV3(void *h, uint32_t address, uint32_t *data, uint32_t index)
{
    WITH_CARD(h);
    if (!data)
        FAIL(ERR_PARAMETER);
    if ((rc = check_block(handle, address, 64, index)) != 0)
        goto done;
    read_image(&card->slots[index], address, data, 16);
    END;
}

EXPORT uint32_t fcbReconfigureReadV2(void *h, uint32_t address, uint32_t *data, uint32_t index)
{
    WITH_CARD(h);
    if (!data)
        FAIL(ERR_PARAMETER);
    if ((rc = check_block(handle, address, 4, index)) != 0)
        goto done;
    read_image(&card->slots[index], address, data, 1);
    END;
}

static uint32_t le_word(const uint8_t *bytes)
{
    return (uint32_t)bytes[0] | (uint32_t)bytes[1] << 8 | (uint32_t)bytes[2] << 16 | (uint32_t)bytes[3] << 24;
}

EXPORT uint32_t fcbReconfigureStop(void *h)
{
    Slot *slot;
    WITH_CARD(h);
    if (handle->reconfigureSlot < 0)
        FAIL(ERR_RECONFIGURE);
    slot = &card->slots[handle->reconfigureSlot];
    handle->reconfigureSlot = -1;
    if (slot->size >= 24) {
        slot->version.Major = (int32_t)le_word(slot->data);
        slot->version.Minor = (int32_t)le_word(slot->data + 4);
        slot->version.Update = (int32_t)le_word(slot->data + 8);
        slot->version.Release = (int32_t)le_word(slot->data + 12);
        slot->ccs.FlexRay = (int32_t)le_word(slot->data + 16);
        slot->ccs.CAN = (int32_t)le_word(slot->data + 20);
    }
    END;
}

EXPORT uint32_t fcbLicenseKeySet(void *h, const uint32_t *key, uint32_t size)
{
    WITH_CARD(h);
    if (!key || size != 8)
        FAIL(ERR_PARAMETER);
    decode_key(card, key);
    END;
}

EXPORT uint32_t fcbLicenseKeyGet(void *h, uint32_t *key, uint32_t size)
{
    WITH_CARD(h);
    if (!key || size < 8)
        FAIL(ERR_PARAMETER);
    memcpy(key, card->key, sizeof(card->key));
    END;
}

/* ---- FlexRay ---- */

static uint32_t check_msgbuf(const MsgBufCfgInternal *cfg)
{
    if (cfg->Type == MSGBUF_RX && (cfg->u.Rx.FrameId < 1 || cfg->u.Rx.FrameId > 2047))
        return fc_error(ERR_PARAMETER);
    if (cfg->Type == MSGBUF_TX && (cfg->u.Tx.FrameId < 1 || cfg->u.Tx.FrameId > 2047))
        return fc_error(ERR_PARAMETER);
    return cfg->Type >= MSGBUF_RX && cfg->Type <= MSGBUF_FIFO ? 0 : fc_error(ERR_PARAMETER);
}

static uint32_t configure_msgbuf(FrBuffer *buffers, uint32_t *bufferId, MsgBufCfgInternal cfg)
{
    uint32_t rc = check_msgbuf(&cfg);
    if (rc || !bufferId)
        return rc ? rc : fc_error(ERR_PARAMETER);
    for (uint32_t i = 0; i < FR_BUFFERS; i++) {
        if (buffers[i].cfg.Type == MSGBUF_NONE) {
            memset(&buffers[i], 0, sizeof(FrBuffer));
            buffers[i].cfg = cfg;
            *bufferId = i;
            return 0;
        }
    }
    return fc_error(ERR_BUFFER);
}

static uint32_t reconfigure_msgbuf(FrBuffer *buffers, uint32_t bufferId, MsgBufCfgInternal cfg)
{
    uint32_t rc = check_msgbuf(&cfg);
    if (rc)
        return rc;
    if (bufferId >= FR_BUFFERS || buffers[bufferId].cfg.Type == MSGBUF_NONE)
        return fc_error(ERR_BUFFER);
    buffers[bufferId].cfg = cfg;
    return 0;
}

static uint32_t get_msgbuf(FrBuffer *buffers, uint32_t bufferId, MsgBufCfgInternal *cfg)
{
    if (!cfg)
        return fc_error(ERR_PARAMETER);
    if (bufferId >= FR_BUFFERS || buffers[bufferId].cfg.Type == MSGBUF_NONE)
        return fc_error(ERR_BUFFER);
    *cfg = buffers[bufferId].cfg;
    return 0;
}

/* Keeps the payload in a Tx buffer; gives the buffer back for the packet, or NULL on error. */
static FrBuffer *load_tx(FrBuffer *buffers, uint32_t bufferId, const uint16_t *payload, uint8_t length, uint32_t *rc)
{
    if (bufferId >= FR_BUFFERS || buffers[bufferId].cfg.Type != MSGBUF_TX) {
        *rc = fc_error(ERR_BUFFER);
        return NULL;
    }
    if (length > 127 || (length && !payload)) {
        *rc = fc_error(ERR_PARAMETER);
        return NULL;
    }
    if (length)
        memcpy(buffers[bufferId].payload, payload, length * sizeof(uint16_t));
    buffers[bufferId].length = length;
    return &buffers[bufferId];
}

EXPORT uint32_t fcbFRConfigureMessageBuffer(void *h, int32_t cc, uint32_t *bufferId, MsgBufCfgInternal cfg)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    rc = configure_msgbuf(card->fr[cc].buffers, bufferId, cfg);
    END;
}

EXPORT uint32_t fcbFRReconfigureMessageBuffer(void *h, int32_t cc, uint32_t bufferId, MsgBufCfgInternal cfg)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    rc = reconfigure_msgbuf(card->fr[cc].buffers, bufferId, cfg);
    END;
}

EXPORT uint32_t fcbFRGetMessageBuffer(void *h, int32_t cc, uint32_t bufferId, MsgBufCfgInternal *cfg)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    rc = get_msgbuf(card->fr[cc].buffers, bufferId, cfg);
    END;
}

EXPORT uint32_t fcbFRSetCcTimerConfig(void *h, int32_t cc, CcTimerCfgInternal cfg, int32_t enable)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    card->fr[cc].timer = cfg;
    card->fr[cc].timerEnabled = enable != 0;
    END;
}

EXPORT uint32_t fcbFRGetCcTimerConfig(void *h, int32_t cc, CcTimerCfgInternal *cfg)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    if (!cfg)
        FAIL(ERR_PARAMETER);
    *cfg = card->fr[cc].timer;
    END;
}

EXPORT uint32_t fcbFRMonitoringStart(void *h, int32_t cc, int32_t mode, int32_t restartTimestamps, int32_t cycleStartEvents, int32_t coldstart, int32_t wakeup)
{
    (void)cycleStartEvents; (void)coldstart; (void)wakeup;
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    if (mode < 0 || mode > 3)
        FAIL(ERR_PARAMETER);
    if (!card->fr[cc].configured)
        FAIL(ERR_NOT_CONFIGURED);
    if (restartTimestamps)
        card->timestampBase = now_ns();
    card->fr[cc].mode = mode;
    card->fr[cc].monitoring = 1;
    card->fr[cc].monitoringSince = now_ns();
    END;
}

EXPORT uint32_t fcbFRMonitoringStop(void *h, int32_t cc)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    card->fr[cc].monitoring = 0;
    END;
}

EXPORT uint32_t fcbFRGetCcState(void *h, int32_t cc, int32_t *state)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    if (!state)
        FAIL(ERR_PARAMETER);
    if (!card->fr[cc].monitoring)
        *state = STATE_CONFIG;
    else
        *state = card->fr[cc].mode == 0 ? STATE_NORMAL_ACTIVE : STATE_MONITOR_MODE;
    END;
}

EXPORT uint32_t fcbFRSetTransceiverState(void *h, int32_t cc, int32_t stateA, int32_t stateB)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    if (stateA < 0 || stateA > 1 || stateB < 0 || stateB > 1)
        FAIL(ERR_PARAMETER);
    card->fr[cc].transceiverA = stateA;
    card->fr[cc].transceiverB = stateB;
    END;
}

EXPORT uint32_t fcbFRGetTransceiverState(void *h, int32_t cc, int32_t *stateA, int32_t *stateB)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    if (!stateA || !stateB)
        FAIL(ERR_PARAMETER);
    *stateA = card->fr[cc].transceiverA;
    *stateB = card->fr[cc].transceiverB;
    END;
}

EXPORT uint32_t fcbFRSetCcRegister(void *h, int32_t cc, uint32_t address, uint32_t value)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    if (address % 4 || address / 4 >= CC_REGISTERS)
        FAIL(ERR_PARAMETER);
    card->fr[cc].registers[address / 4] = value;
    END;
}

EXPORT uint32_t fcbFRGetCcRegister(void *h, int32_t cc, uint32_t address, uint32_t *value)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    if (!value || address % 4 || address / 4 >= CC_REGISTERS)
        FAIL(ERR_PARAMETER);
    *value = card->fr[cc].registers[address / 4];
    END;
}

/* A CHI or CANdb file configures the CC when it can be read; its contents are not parsed. */
static uint32_t configure_from_file(Card *card, int32_t cc, const char *path)
{
    FILE *file;
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        return fc_error(ERR_CC);
    if (!path || !(file = fopen(path, "r")))
        return fc_error(ERR_FILE);
    fclose(file);
    card->fr[cc].configured = 1;
    return 0;
}

EXPORT uint32_t fcbFRSetCcConfigurationChi(void *h, int32_t cc, const char *path)
{
    WITH_CARD(h);
    rc = configure_from_file(card, cc, path);
    END;
}

EXPORT uint32_t fcbFRSetCcConfigurationCANdb(void *h, int32_t cc, const char *path)
{
    WITH_CARD(h);
    rc = configure_from_file(card, cc, path);
    END;
}

EXPORT uint32_t fcbFRGetCcConfiguration(void *h, int32_t cc, FRCcConfig *cfg)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    if (!cfg)
        FAIL(ERR_PARAMETER);
    *cfg = card->fr[cc].config;
    END;
}

EXPORT uint32_t fcbFRSetCcConfiguration(void *h, int32_t cc, FRCcConfig cfg)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    /* A zeroed baud rate means none was chosen. */
    if (cfg.Words[FR_BAUD_RATE] < 1 || cfg.Words[FR_BAUD_RATE] > 3)
        FAIL(ERR_PARAMETER);
    card->fr[cc].config = cfg;
    card->fr[cc].configured = 1;
    END;
}

EXPORT uint32_t fcbFRSetMsgBufCfgMode(void *h, int32_t mode)
{
    WITH_CARD(h);
    if (mode & ~7)
        FAIL(ERR_PARAMETER);
    card->msgBufCfgMode = (uint32_t)mode;
    END;
}

EXPORT uint32_t fcbFRResetMessageBuffers(void *h, int32_t cc)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    memset(card->fr[cc].buffers, 0, sizeof(card->fr[cc].buffers));
    END;
}

static uint32_t check_filter(const Card *card, int32_t cc, int32_t channel, const uint32_t *data, uint32_t size)
{
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        return fc_error(ERR_CC);
    if (channel < 0 || channel > 3 || (size && !data))
        return fc_error(ERR_PARAMETER);
    return 0;
}

EXPORT uint32_t fcbFRSetSoftwareAcceptanceFilter(void *h, int32_t cc, int32_t channel, const uint32_t *data, uint32_t size)
{
    WITH_CARD(h);
    rc = check_filter(card, cc, channel, data, size);
    END;
}

EXPORT uint32_t fcbFRSetHardwareAcceptanceFilter(void *h, int32_t cc, int32_t channel, const uint32_t *data, uint32_t size, int32_t reset)
{
    (void)reset;
    WITH_CARD(h);
    rc = check_filter(card, cc, channel, data, size);
    END;
}

EXPORT uint32_t fcbFRSetHardwareTransmitFilter(void *h, int32_t cc, int32_t channel, const uint32_t *data, uint32_t size, int32_t reject, int32_t reset)
{
    (void)reject; (void)reset;
    WITH_CARD(h);
    rc = check_filter(card, cc, channel, data, size);
    END;
}

EXPORT uint32_t fcbFRTransmit(void *h, int32_t cc, uint32_t bufferId, const uint16_t *payload, uint8_t length)
{
    FrBuffer *buffer;
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    if (!(buffer = load_tx(card->fr[cc].buffers, bufferId, payload, length, &rc)))
        goto done;
    if (card->fr[cc].monitoring) {
        /* The cycle counts on from the start of monitoring; a macrotick is taken as 1 us. */
        uint64_t cycleNs = (card->fr[cc].config.Words[FR_MACRO_PER_CYCLE] ? card->fr[cc].config.Words[FR_MACRO_PER_CYCLE] : 5000) * 1000ull;
        uint32_t cycle = (uint32_t)((now_ns() - card->fr[cc].monitoringSince) / cycleNs % 64);
        void *data = NULL;
        FlexRayPacketInternal *packet = queue_packet(card, PACKET_FLEXRAY, sizeof(FlexRayPacketInternal), buffer->payload, length * sizeof(uint16_t), &data);
        packet->Bf1 = (buffer->cfg.u.Tx.FrameId & 0x7FF) | (uint32_t)(length & 0x7F) << 16 | cycle << 23;
        packet->IntPtrData = data;
        packet->Channel = buffer->cfg.u.Tx.ChannelFilter;
        packet->Bf3 = 1; /* valid frame */
        packet->TimeStamp = (uint32_t)timestamp(card);
        packet->CC = cc;
    }
    END;
}

EXPORT uint32_t fcbFRCalculateMacrotickOffset(void *h, int32_t cc, int32_t position, uint32_t slotId, uint32_t *value)
{
    const uint32_t *words;
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    if (!value)
        FAIL(ERR_PARAMETER);
    words = card->fr[cc].config.Words;
    if (!words[FR_STATIC_SLOT])
        FAIL(ERR_NOT_CONFIGURED);
    if (position == 0 && slotId >= 1 && slotId <= words[FR_NUMBER_OF_STATIC_SLOTS])
        *value = (slotId - 1) * words[FR_STATIC_SLOT];
    else if (position == 1)
        *value = words[FR_NUMBER_OF_STATIC_SLOTS] * words[FR_STATIC_SLOT];
    else
        FAIL(ERR_PARAMETER);
    END;
}

EXPORT uint32_t fcbFRTransmitSymbol(void *h, int32_t cc, int32_t type)
{
    WITH_CARD(h);
    if (!valid_cc(card, BUS_FLEXRAY, cc))
        FAIL(ERR_CC);
    if (type != 1)
        FAIL(ERR_PARAMETER);
    END;
}

/* ---- FlexRay self-sync: one controller per card, present when a self-sync CC is usable ---- */

#define WITH_SELF_SYNC(h) WITH_CARD(h); if (usable(card).FlexRaySelfSync < 1) FAIL(ERR_CC)

EXPORT uint32_t fcbFRSelfSyncConfigureMessageBuffer(void *h, uint32_t *bufferId, MsgBufCfgInternal cfg)
{
    WITH_SELF_SYNC(h);
    rc = configure_msgbuf(card->selfSync, bufferId, cfg);
    END;
}

EXPORT uint32_t fcbFRSelfSyncReconfigureMessageBuffer(void *h, uint32_t bufferId, MsgBufCfgInternal cfg)
{
    WITH_SELF_SYNC(h);
    rc = reconfigure_msgbuf(card->selfSync, bufferId, cfg);
    END;
}

EXPORT uint32_t fcbFRSelfSyncGetCcMessageBuffer(void *h, uint32_t bufferId, MsgBufCfgInternal *cfg)
{
    WITH_SELF_SYNC(h);
    rc = get_msgbuf(card->selfSync, bufferId, cfg);
    END;
}

EXPORT uint32_t fcbFRSelfSyncReinitializeCcMessageBuffer(void *h)
{
    WITH_SELF_SYNC(h);
    for (int i = 0; i < FR_BUFFERS; i++)
        card->selfSync[i].length = 0;
    END;
}

EXPORT uint32_t fcbFRSelfSyncResetCcMessageBuffer(void *h)
{
    WITH_SELF_SYNC(h);
    memset(card->selfSync, 0, sizeof(card->selfSync));
    END;
}

EXPORT uint32_t fcbFRSelfSyncTransmit(void *h, uint32_t bufferId, const uint16_t *payload, uint8_t length)
{
    WITH_SELF_SYNC(h);
    load_tx(card->selfSync, bufferId, payload, length, &rc);
    END;
}

/* ---- CAN and CAN FD ---- */

static void queue_can(Card *card, int32_t cc, uint32_t id, int ext, uint32_t bufferNumber, uint32_t dlc, const uint8_t *data)
{
    void *unused = NULL;
    CANPacketInternal *packet = queue_packet(card, PACKET_CAN, sizeof(CANPacketInternal), NULL, 0, &unused);
    uint8_t bytes[8] = { 0 };
    memcpy(bytes, data, dlc > 8 ? 8 : dlc);
    packet->Bf1 = (id & 0x1FFFFFFF) | (uint32_t)(ext != 0) << 29;
    packet->TimeStamp = (uint32_t)timestamp(card);
    packet->Bf2 = (bufferNumber & 0xFF) | (dlc & 0xF) << 8 | 1u << 12; /* sent by this node */
    packet->CC = cc;
    memcpy(&packet->Data, bytes, 8);
}

#define WITH_CAN_CC(h, cc) WITH_CARD(h); if (!valid_cc(card, BUS_CAN, cc)) FAIL(ERR_CC)

EXPORT uint32_t fcbCANSetCcConfiguration(void *h, int32_t cc, CANCcConfigInternal cfg)
{
    WITH_CAN_CC(h, cc);
    if (cfg.BaudRatePrescaler == 0)
        FAIL(ERR_PARAMETER);
    card->can[cc].config = cfg;
    card->can[cc].configured = 1;
    card->can[cc].fd = 0;
    END;
}

EXPORT uint32_t fcbCANFDSetCcConfiguration(void *h, int32_t cc, CANFDCcConfigInternal cfg)
{
    WITH_CAN_CC(h, cc);
    if (cfg.NominalBitTime.BaudRatePrescaler == 0 || cfg.DataBitTime.BaudRatePrescaler == 0)
        FAIL(ERR_PARAMETER);
    card->can[cc].fdConfig = cfg;
    card->can[cc].configured = 1;
    card->can[cc].fd = 1;
    /* All buffers are reinitialized for the new memory partitioning. */
    memset(card->can[cc].buffers, 0, sizeof(card->can[cc].buffers));
    END;
}

EXPORT uint32_t fcbCANSetMessageBuffer(void *h, int32_t cc, uint32_t bufferNumber, CANBufCfgInternal cfg, int32_t ignoreTxRqstLock)
{
    (void)ignoreTxRqstLock;
    WITH_CAN_CC(h, cc);
    if (bufferNumber >= CAN_BUFFERS)
        FAIL(ERR_BUFFER);
    if (cfg.Type < CANBUF_RXALL || cfg.Type > CANBUF_COMMON)
        FAIL(ERR_PARAMETER);
    card->can[cc].buffers[bufferNumber] = cfg;
    END;
}

EXPORT uint32_t fcbCANGetMessageBuffer(void *h, int32_t cc, uint32_t bufferNumber, CANBufCfgInternal *cfg)
{
    if (cfg)
        memset(cfg, 0, sizeof(*cfg));
    WITH_CAN_CC(h, cc);
    if (!cfg)
        FAIL(ERR_PARAMETER);
    if (bufferNumber >= CAN_BUFFERS || card->can[cc].buffers[bufferNumber].Type == CANBUF_NONE)
        FAIL(ERR_BUFFER);
    *cfg = card->can[cc].buffers[bufferNumber];
    END;
}

EXPORT uint32_t fcbCANSetTxFifoConfiguration(void *h, int32_t cc, CANTxFifoConfigInternal cfg)
{
    WITH_CAN_CC(h, cc);
    if (cfg.BufferNumber >= CAN_BUFFERS)
        FAIL(ERR_BUFFER);
    card->can[cc].fifo = cfg;
    END;
}

EXPORT uint32_t fcbCANGetTxFifoConfiguration(void *h, int32_t cc, CANTxFifoConfigInternal *cfg)
{
    WITH_CAN_CC(h, cc);
    if (!cfg)
        FAIL(ERR_PARAMETER);
    *cfg = card->can[cc].fifo;
    END;
}

EXPORT uint32_t fcbCANMonitoringStart(void *h, int32_t cc, int32_t resetTimestamps, int32_t mode)
{
    WITH_CAN_CC(h, cc);
    if (mode < 0 || mode > 1)
        FAIL(ERR_PARAMETER);
    if (!card->can[cc].configured)
        FAIL(ERR_NOT_CONFIGURED);
    if (resetTimestamps)
        card->timestampBase = now_ns();
    card->can[cc].monitoringMode = mode;
    card->can[cc].monitoring = 1;
    END;
}

EXPORT uint32_t fcbCANMonitoringStop(void *h, int32_t cc)
{
    WITH_CAN_CC(h, cc);
    card->can[cc].monitoring = 0;
    END;
}

EXPORT uint32_t fcbCANGetCcState(void *h, int32_t cc, int32_t *state)
{
    if (state)
        *state = 0;
    WITH_CAN_CC(h, cc);
    if (!state)
        FAIL(ERR_PARAMETER);
    *state = card->can[cc].monitoring ? CANSTATE_ERROR_ACTIVE : CANSTATE_CONFIG;
    END;
}

EXPORT uint32_t fcbCANTxFifoReset(void *h, int32_t cc, int32_t onlyCurrent)
{
    (void)onlyCurrent;
    WITH_CAN_CC(h, cc);
    /* Frames leave at once, so no request is ever pending in the FIFO. */
    END;
}

EXPORT uint32_t fcbCANTransmit(void *h, int32_t cc, uint32_t bufferNumber, const uint8_t *data, int32_t transmitNewData, int32_t ignoreTxRqstLock)
{
    CANBufCfgDataInternal *tx;
    uint32_t dlc;
    (void)ignoreTxRqstLock;
    WITH_CAN_CC(h, cc);
    if (bufferNumber >= CAN_BUFFERS)
        FAIL(ERR_BUFFER);
    if (card->can[cc].buffers[bufferNumber].Type == CANBUF_TX)
        tx = &card->can[cc].buffers[bufferNumber].u.Tx;
    else if (card->can[cc].buffers[bufferNumber].Type == CANBUF_REMOTE_TX)
        tx = &card->can[cc].buffers[bufferNumber].u.RemoteTx;
    else
        FAIL(ERR_BUFFER);
    if (!card->can[cc].configured)
        FAIL(ERR_NOT_CONFIGURED);
    dlc = tx->Bf & 0xF;
    if (transmitNewData && data)
        memcpy(tx->Data, data, dlc > 8 ? 8 : dlc);
    if (card->can[cc].monitoring)
        queue_can(card, cc, tx->ID, (tx->Bf >> 4) & 1, bufferNumber, dlc, tx->Data);
    END;
}

EXPORT uint32_t fcbCANTxFifoTransmit(void *h, int32_t cc, uint32_t id, int32_t ext, const uint8_t *data, uint32_t dlc)
{
    WITH_CAN_CC(h, cc);
    if (dlc > 15 || (dlc && !data))
        FAIL(ERR_PARAMETER);
    if (!card->can[cc].configured)
        FAIL(ERR_NOT_CONFIGURED);
    if (card->can[cc].monitoring)
        queue_can(card, cc, id, ext, card->can[cc].fifo.BufferNumber, dlc, data);
    END;
}

EXPORT uint32_t fcbCANSetFilterConfiguration(void *h, int32_t cc, uint32_t id, int32_t ext, int32_t canFd, int32_t reset)
{
    (void)canFd;
    WITH_CAN_CC(h, cc);
    if (id > (ext ? 0x1FFFFFFFu : 0x7FFu))
        FAIL(ERR_PARAMETER);
    card->can[cc].filterCount = reset ? 1 : card->can[cc].filterCount + 1;
    END;
}

static const int fd_lengths[16] = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 12, 16, 20, 24, 32, 48, 64 };

EXPORT uint32_t fcbCANFDTransmit(void *h, int32_t cc, CANFDTxFrameInternal *frame)
{
    CANFDPacketInternal *packet;
    uint32_t dlc, fdf, brs, now;
    void *data = NULL;
    WITH_CAN_CC(h, cc);
    if (!frame || frame->DLC > 15)
        FAIL(ERR_PARAMETER);
    if (!card->can[cc].configured)
        FAIL(ERR_NOT_CONFIGURED);
    /* Without CAN FD operation the controller works in CAN 2.0 mode and drops the FD bits. */
    fdf = (frame->Bf >> 2) & 1 && card->can[cc].fd && (card->can[cc].fdConfig.Bf & 1);
    brs = fdf && (frame->Bf >> 3) & 1 && (card->can[cc].fdConfig.Bf >> 1) & 1;
    dlc = fdf || frame->DLC <= 8 ? frame->DLC : 8;
    if (card->can[cc].monitoring) {
        uint64_t ts = timestamp(card);
        packet = queue_packet(card, PACKET_CANFD, sizeof(CANFDPacketInternal), frame->Data, (size_t)fd_lengths[dlc], &data);
        now = (uint32_t)ts;
        packet->Bf1 = (frame->ID & 0x1FFFFFFF) | (frame->Bf & 1) << 29;
        packet->TimeStampLow = now;
        packet->TimeStampHigh = (uint32_t)(ts >> 32);
        packet->Bf2 = dlc << 8 | 1u << 12 | fdf << 15 | brs << 16;
        packet->CC = cc;
        packet->Data = data;
    }
    END;
}

/* ---- Ethernet ---- */

#define WITH_ETH_CC(h, cc) WITH_CARD(h); if (!valid_cc(card, BUS_ETHERNET, cc)) FAIL(ERR_CC)

EXPORT uint32_t fcbEthMonitoringStart(void *h, int32_t cc, int32_t mode, int32_t restartTimestamps)
{
    WITH_ETH_CC(h, cc);
    if (mode != 0)
        FAIL(ERR_PARAMETER);
    if (!card->eth[cc].configured)
        FAIL(ERR_NOT_CONFIGURED);
    if (restartTimestamps)
        card->timestampBase = now_ns();
    card->eth[cc].monitoring = 1;
    END;
}

EXPORT uint32_t fcbEthMonitoringStop(void *h, int32_t cc)
{
    BEGIN;
    if (!(handle = find_handle(h)))
        FAIL(ERR_HANDLE);
    card = handle->card;
    if (cc == CC_BOTH && ethernet_count(card) <= CC_BOTH) {
        for (int i = 0; i < ethernet_count(card); i++)
            card->eth[i].monitoring = 0;
        goto done;
    }
    if (!valid_cc(card, BUS_ETHERNET, cc))
        FAIL(ERR_CC);
    card->eth[cc].monitoring = 0;
    END;
}

EXPORT uint32_t fcbEthSetCcConfiguration(void *h, int32_t cc, EthernetCcConfigurationInternal cfg)
{
    EthCc *eth;
    WITH_ETH_CC(h, cc);
    if (cfg.Mode < 1 || cfg.Mode > 8 || cfg.NumberOfVLANs > 10 || (cfg.NumberOfVLANs && !cfg.VLANs))
        FAIL(ERR_PARAMETER);
    eth = &card->eth[cc];
    eth->mode = cfg.Mode;
    memcpy(eth->address, cfg.PhysicalAddress, sizeof(eth->address));
    eth->vlanCount = cfg.NumberOfVLANs;
    memcpy(eth->vlans, cfg.VLANs, cfg.NumberOfVLANs * sizeof(int16_t));
    eth->promiscuous = cfg.PromiscuousMode;
    eth->configured = 1;
    END;
}

EXPORT uint32_t fcbEthSetFilterConfiguration(void *h, int32_t cc, int32_t combined, EthernetFilterConfigInternal cfg, int32_t reset)
{
    (void)combined;
    WITH_ETH_CC(h, cc);
    if ((cfg.EnableBf >> 2 & 1) && cfg.VlanId > 0x0FFF)
        FAIL(ERR_PARAMETER);
    card->eth[cc].filter = cfg;
    card->eth[cc].filterCount = reset ? 1 : card->eth[cc].filterCount + 1;
    END;
}

EXPORT uint32_t fcbEthTransmit(void *h, int32_t cc, const uint8_t *frame, uint16_t length)
{
    WITH_ETH_CC(h, cc);
    /* A raw frame carries at least the two addresses and the EtherType. */
    if (!frame || length < 14)
        FAIL(ERR_PARAMETER);
    if (!card->eth[cc].configured)
        FAIL(ERR_NOT_CONFIGURED);
    if (card->eth[cc].monitoring) {
        void *data = NULL;
        EthernetPacketInternal *packet = queue_packet(card, PACKET_ETHERNET, sizeof(EthernetPacketInternal), frame, length, &data);
        packet->TimeStamp = (uint32_t)timestamp(card);
        packet->CC = cc;
        packet->PayloadLength = length;
        packet->Data = data;
    }
    END;
}

/* ---- Termination ---- */

EXPORT uint32_t fcbSetBusTermination(void *h, int32_t busChannel, int32_t busType, int32_t termination)
{
    WITH_CARD(h);
    if (busChannel < 0 || busChannel >= min_int(card->tinyCount, 4) || busType < BUS_FLEXRAY || busType > BUS_ETHERNET)
        FAIL(ERR_PARAMETER);
    card->termination[busChannel][busType] = termination != 0;
    END;
}

EXPORT uint32_t fcbGetBusTermination(void *h, int32_t busChannel, int32_t busType, int32_t *termination)
{
    WITH_CARD(h);
    if (!termination || busChannel < 0 || busChannel >= min_int(card->tinyCount, 4) || busType < BUS_FLEXRAY || busType > BUS_ETHERNET)
        FAIL(ERR_PARAMETER);
    *termination = card->termination[busChannel][busType];
    END;
}

EXPORT uint32_t fcbSetBusTerminationCc(void *h, int32_t busType, int32_t cc, int32_t channel, int32_t termination)
{
    WITH_CARD(h);
    if (!valid_cc(card, busType, cc))
        FAIL(ERR_CC);
    if (channel < 0 || channel > 3)
        FAIL(ERR_PARAMETER);
    card->terminationCc[busType][cc][channel] = termination != 0;
    END;
}

EXPORT uint32_t fcbGetBusTerminationCc(void *h, int32_t busType, int32_t cc, int32_t channel, int32_t *termination)
{
    WITH_CARD(h);
    if (!valid_cc(card, busType, cc))
        FAIL(ERR_CC);
    if (!termination || channel < 0 || channel > 3)
        FAIL(ERR_PARAMETER);
    *termination = card->terminationCc[busType][cc][channel];
    END;
}
