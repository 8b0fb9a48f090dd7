/*
 * Stand-in for the native packet codec library "GuardTracker.Native.dll" that the server P/Invokes
 * (pkt0_* in Parsing/FamilyBinary/RawPacket.cs, pkt1_* in RawPacket1.cs, pkt3_* for RawPacket3).
 * Written for this tree; it does not match real devices. Built by GuardTracker.Native.targets with gcc
 * into libGuardTracker.Native.so; the device stand-ins use the same library.
 *
 * Integrity: a keyed 64-bit tag, SipHash-2-4 under a 16-byte device key, over header and plain data.
 * A packet sealed with a key ("encrypted" flag) also has its data XORed with a SipHash keystream drawn
 * from the key and the tag. Plain packets carry the same tag under the all-zero key, a checksum only.
 *
 * Version-0 packet (SMS/CSD):  7E | flags | len(2, big-endian) | [IMEI, 15 ASCII] | data | tag(8)
 *   flags: 01 sealed with the device key, 04 IMEI present (needed for 01); 02 (compressed) is refused.
 *   With an IMEI the tag is always keyed (key from the idToKey callback); without one it is a checksum.
 * Version-1 packet (TCP/Modbus): 01 | flags | seq | ack | len(2) | data | tag(8)
 * Version-3 packet (TCP):        03 | flags | dialog | seq | ack | len(2) | data | tag(8)
 *   flags: 01 sealed with the key, 02 SYN, 04 ACK (SYN|ACK = SYN-ACK, no data, never sealed).
 *   A packet with data takes the next sequence number; the receiver wants seq == its state.Ack.
 *
 * Every pack/unpack/create_syn call with a null output buffer only returns the length, and pack/unpack
 * then leave the session state as it is (create_syn always starts it afresh, on both calls alike).
 * Results below 0 are the error codes below.
 */
#include <stdint.h>
#include <stddef.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

#define KEY_LEN 16           /* device (licence) key length */
#define KEY_BUF_LEN 64       /* buffer the idToKey callback writes into */
#define TAG_LEN 8
#define ID_LEN 15
#define PKT0_START 0x7E
#define PKT0_MAX_PACKET 1024
#define PKT1_MAX_PACKET 1553 /* RawPacket1.MaxPacketLength */

#define F_SEALED 0x01
#define F_COMPRESSED 0x02    /* version 0 */
#define F_ID 0x04            /* version 0 */
#define F_SYN 0x02           /* versions 1 and 3 */
#define F_ACK 0x04           /* versions 1 and 3 */

#define E_VERSION -1         /* unsupported version / start byte */
#define E_LENGTH -2          /* too short, too long or length field does not match */
#define E_NULL -3            /* null buffer */
#define E_TAG -4             /* integrity check failed: damaged or another key */
#define E_KEY -5             /* key needed and absent, or a plain packet where a key is in use */
#define E_SEQUENCE -6        /* RawPacketRC.InvalidSequence */
#define E_FLAGS -7           /* unknown or refused flags */
#define E_SYN -8             /* RawPacketRC.ReceiveSyn */
#define E_SYNACK -9          /* RawPacketRC.ReceiveSynAck */
#define E_DUP -10            /* RawPacketRC.ReceiveDup */
#define E_NO_ID -11          /* version-0 packet without an IMEI */

typedef struct { uint8_t seq; uint8_t ack; } session_state; /* SessionState { byte Seq; byte Ack; } */
typedef void (*id_to_key_fn)(const uint8_t *id, uint8_t *key);

static const uint8_t zero_key[KEY_LEN];

/* SipHash-2-4 */
#define ROTL(x, b) (uint64_t)(((x) << (b)) | ((x) >> (64 - (b))))
#define SIPROUND \
    do { \
        v0 += v1; v1 = ROTL(v1, 13); v1 ^= v0; v0 = ROTL(v0, 32); \
        v2 += v3; v3 = ROTL(v3, 16); v3 ^= v2; \
        v0 += v3; v3 = ROTL(v3, 21); v3 ^= v0; \
        v2 += v1; v1 = ROTL(v1, 17); v1 ^= v2; v2 = ROTL(v2, 32); \
    } while (0)

static uint64_t load64(const uint8_t *p)
{
    uint64_t v = 0;
    for (int i = 7; i >= 0; i--)
        v = (v << 8) | p[i];
    return v;
}

static uint64_t siphash(const uint8_t *key, const uint8_t *in, size_t len)
{
    uint64_t k0 = load64(key), k1 = load64(key + 8);
    uint64_t v0 = k0 ^ 0x736f6d6570736575ULL, v1 = k1 ^ 0x646f72616e646f6dULL;
    uint64_t v2 = k0 ^ 0x6c7967656e657261ULL, v3 = k1 ^ 0x7465646279746573ULL;
    uint64_t b = (uint64_t)len << 56, m;
    size_t i, end = len - len % 8;

    for (i = 0; i < end; i += 8) {
        m = load64(in + i);
        v3 ^= m; SIPROUND; SIPROUND; v0 ^= m;
    }
    for (i = 0; i < len % 8; i++)
        b |= (uint64_t)in[end + i] << (8 * i);
    v3 ^= b; SIPROUND; SIPROUND; v0 ^= b;
    v2 ^= 0xff;
    SIPROUND; SIPROUND; SIPROUND; SIPROUND;
    return v0 ^ v1 ^ v2 ^ v3;
}

static void store64(uint8_t *p, uint64_t v)
{
    for (int i = 0; i < 8; i++, v >>= 8)
        p[i] = (uint8_t)v;
}

/* Tag over header and plain data (the packet headers never start with FF). */
static void make_tag(const uint8_t *key, const uint8_t *hdr, int hl, const uint8_t *data, int n, uint8_t *tag)
{
    uint8_t buf[PKT0_MAX_PACKET > PKT1_MAX_PACKET ? PKT0_MAX_PACKET : PKT1_MAX_PACKET];
    memcpy(buf, hdr, hl);
    if (n > 0)
        memcpy(buf + hl, data, n);
    store64(tag, siphash(key, buf, hl + n));
}

/* XOR with the keystream SipHash(key, FF | tag | block number). */
static void xor_stream(const uint8_t *key, const uint8_t *tag, const uint8_t *in, uint8_t *out, int n)
{
    uint8_t block[1 + TAG_LEN + 4], ks[8];
    block[0] = 0xFF;
    memcpy(block + 1, tag, TAG_LEN);
    for (int i = 0; i < n; i++) {
        if (i % 8 == 0) {
            uint32_t c = (uint32_t)(i / 8);
            for (int j = 0; j < 4; j++)
                block[1 + TAG_LEN + j] = (uint8_t)(c >> (8 * j));
            store64(ks, siphash(key, block, sizeof block));
        }
        out[i] = in[i] ^ ks[i % 8];
    }
}

/* Writes data (sealed or plain) and tag after the header at pkt[0..hl). */
static void seal(const uint8_t *key, uint8_t *pkt, int hl, const uint8_t *data, int n)
{
    uint8_t *tag = pkt + hl + n;
    make_tag(key ? key : zero_key, pkt, hl, data, n, tag);
    if (key)
        xor_stream(key, tag, data, pkt + hl, n);
    else if (n > 0)
        memcpy(pkt + hl, data, n);
}

/* Recovers the plain data into out and checks the tag; 0 or E_TAG. */
static int open_data(const uint8_t *key, int sealed, const uint8_t *pkt, int hl, int n, uint8_t *out)
{
    uint8_t tag[TAG_LEN];
    const uint8_t *k = sealed ? key : zero_key;
    if (sealed)
        xor_stream(key, pkt + hl + n, pkt + hl, out, n);
    else if (n > 0)
        memcpy(out, pkt + hl, n);
    make_tag(k, pkt, hl, out, n, tag);
    return memcmp(tag, pkt + hl + n, TAG_LEN) == 0 ? 0 : E_TAG;
}

static int is_zero(const uint8_t *p, int n)
{
    for (int i = 0; i < n; i++)
        if (p[i])
            return 0;
    return 1;
}

/* ---- version 0 ---- */

/* Checks the frame; sets header length and data length. */
static int pkt0_parse(const uint8_t *pkt, int len, int *hl, int *n)
{
    if (!pkt)
        return E_NULL;
    if (len < 4)
        return E_LENGTH;
    if (pkt[0] != PKT0_START)
        return E_VERSION;
    if (pkt[1] & ~(F_SEALED | F_ID))
        return E_FLAGS;
    if ((pkt[1] & F_SEALED) && !(pkt[1] & F_ID))
        return E_FLAGS;
    *hl = (pkt[1] & F_ID) ? 4 + ID_LEN : 4;
    *n = (pkt[2] << 8) | pkt[3];
    if (*n == 0 || len > PKT0_MAX_PACKET || len != *hl + *n + TAG_LEN)
        return E_LENGTH;
    return 0;
}

/* Asks the managed side for the key of a 15-byte id; E_KEY when it gave none. */
static int lookup_key(id_to_key_fn idToKey, const uint8_t *id, uint8_t *key)
{
    memset(key, 0, KEY_BUF_LEN);
    if (!idToKey)
        return E_KEY;
    idToKey(id, key);
    return is_zero(key, KEY_BUF_LEN) ? E_KEY : 0;
}

EXPORT int pkt0_validate(const uint8_t *pkt, int pktLen)
{
    int hl, n, rc = pkt0_parse(pkt, pktLen, &hl, &n);
    uint8_t buf[PKT0_MAX_PACKET];
    if (rc < 0)
        return rc;
    if (!(pkt[1] & F_ID) && (rc = open_data(NULL, 0, pkt, hl, n, buf)) < 0)
        return rc;
    return (pkt[1] & F_SEALED) ? 1 : 0;
}

EXPORT int pkt0_get_id(const uint8_t *pkt, int pktLen, uint8_t *id)
{
    int hl, n, rc = pkt0_parse(pkt, pktLen, &hl, &n);
    if (rc < 0)
        return rc;
    if (!(pkt[1] & F_ID))
        return E_NO_ID;
    if (!id)
        return E_NULL;
    memcpy(id, pkt + 4, ID_LEN);
    id[ID_LEN] = 0;
    return ID_LEN;
}

/* id: 15 ASCII bytes or null; flags: RawPacketPackFlags (Encrypted only). */
EXPORT int pkt0_pack(const uint8_t *data, int dataLen, const uint8_t *id, id_to_key_fn idToKey, int flags,
                     uint8_t *pkt, void *auxBuf)
{
    uint8_t key[KEY_BUF_LEN];
    int hl = id ? 4 + ID_LEN : 4, total = hl + dataLen + TAG_LEN, rc;
    (void)auxBuf;
    if (!data)
        return E_NULL;
    if (flags & ~F_SEALED)
        return E_FLAGS;
    if ((flags & F_SEALED) && !id)
        return E_KEY;
    if (dataLen <= 0 || total > PKT0_MAX_PACKET)
        return E_LENGTH;
    if (id && (rc = lookup_key(idToKey, id, key)) < 0)
        return rc;
    if (!pkt)
        return total;

    pkt[0] = PKT0_START;
    pkt[1] = (uint8_t)((flags & F_SEALED) | (id ? F_ID : 0));
    pkt[2] = (uint8_t)(dataLen >> 8);
    pkt[3] = (uint8_t)dataLen;
    if (id)
        memcpy(pkt + 4, id, ID_LEN);
    if (flags & F_SEALED)
        seal(key, pkt, hl, data, dataLen);
    else {
        /* not sealed: plain data, the tag still keyed when there is an IMEI */
        make_tag(id ? key : zero_key, pkt, hl, data, dataLen, pkt + hl + dataLen);
        memcpy(pkt + hl, data, dataLen);
    }
    return total;
}

EXPORT int pkt0_unpack(const uint8_t *pkt, int pktLen, id_to_key_fn idToKey, uint8_t *data, void *auxBuf)
{
    uint8_t key[KEY_BUF_LEN], buf[PKT0_MAX_PACKET], tag[TAG_LEN];
    int hl, n, rc = pkt0_parse(pkt, pktLen, &hl, &n);
    (void)auxBuf;
    if (rc < 0)
        return rc;
    if (!(pkt[1] & F_ID))
        rc = open_data(NULL, 0, pkt, hl, n, buf);
    else if ((rc = lookup_key(idToKey, pkt + 4, key)) < 0)
        return rc;
    else if (pkt[1] & F_SEALED)
        rc = open_data(key, 1, pkt, hl, n, buf);
    else {
        memcpy(buf, pkt + hl, n);
        make_tag(key, pkt, hl, buf, n, tag);
        rc = memcmp(tag, pkt + hl + n, TAG_LEN) == 0 ? 0 : E_TAG;
    }
    if (rc < 0)
        return rc;
    if (data)
        memcpy(data, buf, n);
    return n;
}

/* ---- versions 1 and 3 ---- */

static int tcp_header_len(uint8_t version)
{
    return version == 1 ? 6 : version == 3 ? 7 : E_VERSION;
}

/* Checks the frame of a version-1/3 packet; sets header length and data length. */
static int tcp_parse(uint8_t version, const uint8_t *pkt, int len, int *hl, int *n)
{
    uint8_t f;
    if (!pkt)
        return E_NULL;
    if (len < 1)
        return E_LENGTH;
    if (pkt[0] != version)
        return E_VERSION;
    *hl = tcp_header_len(version);
    if (len < *hl)
        return E_LENGTH;
    *n = (pkt[*hl - 2] << 8) | pkt[*hl - 1];
    if (len > PKT1_MAX_PACKET || len != *hl + *n + TAG_LEN)
        return E_LENGTH;
    f = pkt[1];
    if (f & ~(F_SEALED | F_SYN | F_ACK))
        return E_FLAGS;
    if ((f & F_SYN) ? ((f & F_SEALED) || *n != 0) : (f & F_ACK) != 0)
        return E_FLAGS;
    return 0;
}

static int tcp_get_data_len(uint8_t version, const uint8_t *header, int length)
{
    int hl = tcp_header_len(version), n;
    if (!header)
        return E_NULL;
    if (length < 1)
        return E_LENGTH;
    if (header[0] != version)
        return E_VERSION;
    if (length < hl)
        return E_LENGTH;
    n = (header[hl - 2] << 8) | header[hl - 1];
    if (hl + n + TAG_LEN > PKT1_MAX_PACKET)
        return E_LENGTH;
    return n + TAG_LEN;
}

/* < 0 rejected, 1 sealed with a key, 0 plain (its checksum checked). */
static int tcp_validate(uint8_t version, const uint8_t *pkt, int len)
{
    uint8_t buf[PKT1_MAX_PACKET];
    int hl, n, rc = tcp_parse(version, pkt, len, &hl, &n);
    if (rc < 0)
        return rc;
    if (pkt[1] & F_SEALED)
        return 1;
    rc = open_data(NULL, 0, pkt, hl, n, buf);
    return rc < 0 ? rc : 0;
}

static int tcp_unpack(uint8_t version, const uint8_t *pkt, int len, const uint8_t *key, uint8_t *data,
                      session_state *state)
{
    uint8_t buf[PKT1_MAX_PACKET], seq;
    int hl, n, rc = tcp_parse(version, pkt, len, &hl, &n), sealed;
    if (rc < 0)
        return rc;
    sealed = pkt[1] & F_SEALED;
    if (pkt[1] & F_SYN) {
        if ((rc = open_data(NULL, 0, pkt, hl, 0, buf)) < 0)
            return rc;
        return (pkt[1] & F_ACK) ? E_SYNACK : E_SYN;
    }
    if (sealed ? !key : key != NULL)
        return E_KEY;
    if ((rc = open_data(key, sealed, pkt, hl, n, buf)) < 0)
        return rc;
    seq = pkt[hl - 4];
    if (n > 0 && seq != state->ack)
        return seq == (uint8_t)(state->ack - 1) ? E_DUP : E_SEQUENCE;
    if (data) {
        memcpy(data, buf, n);
        if (n > 0)
            state->ack = (uint8_t)(seq + 1);
    }
    return n;
}

static int tcp_pack(uint8_t version, const uint8_t *data, int length, const uint8_t *key, uint8_t dialogId,
                    uint8_t *pkt, session_state *state)
{
    int hl = tcp_header_len(version), total = hl + length + TAG_LEN;
    if (length < 0 || total > PKT1_MAX_PACKET)
        return E_LENGTH;
    if (!data && length > 0)
        return E_NULL;
    if (!pkt)
        return total;

    pkt[0] = version;
    pkt[1] = key ? F_SEALED : 0;
    if (version == 3)
        pkt[2] = dialogId;
    pkt[hl - 4] = state->seq;
    pkt[hl - 3] = state->ack;
    pkt[hl - 2] = (uint8_t)(length >> 8);
    pkt[hl - 1] = (uint8_t)length;
    seal(key, pkt, hl, data, length);
    if (length > 0)
        state->seq++;
    return total;
}

EXPORT void pkt1_init_state(session_state *state)
{
    state->seq = 0;
    state->ack = 0;
}

EXPORT int pkt1_get_header_len(uint8_t version)
{
    return version == 1 ? tcp_header_len(1) : E_VERSION;
}

EXPORT int pkt1_get_data_len(const uint8_t *header, int length)
{
    return tcp_get_data_len(1, header, length);
}

EXPORT int pkt1_validate_packet(const uint8_t *packet, int length)
{
    return tcp_validate(1, packet, length);
}

/* key: 16 bytes or null (before authentication); aux unused. */
EXPORT int pkt1_unpack(const uint8_t *packet, int length, const uint8_t *key, uint8_t *data, void *aux,
                       session_state *state)
{
    (void)aux;
    return tcp_unpack(1, packet, length, key, data, state);
}

EXPORT int pkt1_pack(const uint8_t *data, int length, const uint8_t *key, uint8_t *packet, void *aux,
                     session_state *state)
{
    (void)aux;
    return tcp_pack(1, data, length, key, 0, packet, state);
}

/* SYN (synAck 0) or SYN-ACK (synAck 1); starts the session afresh. */
EXPORT int pkt1_create_syn(uint8_t *packet, session_state *state, int synAck)
{
    int hl = tcp_header_len(1);
    pkt1_init_state(state);
    if (!packet)
        return hl + TAG_LEN;
    memset(packet, 0, hl);
    packet[0] = 1;
    packet[1] = (uint8_t)(F_SYN | (synAck ? F_ACK : 0));
    seal(NULL, packet, hl, NULL, 0);
    return hl + TAG_LEN;
}

EXPORT void pkt3_init_state(session_state *state)
{
    pkt1_init_state(state);
}

EXPORT int pkt3_get_header_len(uint8_t version)
{
    return version == 3 ? tcp_header_len(3) : E_VERSION;
}

EXPORT int pkt3_get_data_len(const uint8_t *header, int length)
{
    return tcp_get_data_len(3, header, length);
}

EXPORT int pkt3_validate_packet(const uint8_t *packet, int length)
{
    return tcp_validate(3, packet, length);
}

/* Dialog id (0..255) of a well-formed version-3 packet, else < 0. */
EXPORT int pkt3_get_dialog_id(const uint8_t *packet, int length)
{
    int hl, n, rc = tcp_parse(3, packet, length, &hl, &n);
    return rc < 0 ? rc : packet[2];
}

EXPORT int pkt3_unpack(const uint8_t *packet, int length, const uint8_t *key, uint8_t *data, void *aux,
                       session_state *state)
{
    (void)aux;
    return tcp_unpack(3, packet, length, key, data, state);
}

EXPORT int pkt3_pack(const uint8_t *data, int length, const uint8_t *key, uint8_t dialogId, uint8_t *packet,
                     void *aux, session_state *state)
{
    (void)aux;
    return tcp_pack(3, data, length, key, dialogId, packet, state);
}
