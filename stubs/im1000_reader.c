/* Stand-in for the IM1000 card reader device: it plays the reader with one card in its field,
 * a Mifare 1K-like card of 16 sectors of 4 blocks of 16 bytes, kept in a card image file of 64
 * lines of 32 hex digits. It reads command lines on standard input and answers on standard
 * output; socat runs it on a pseudo-terminal:
 *   socat pty,raw,echo=0,link=PATH EXEC:"im1000_reader CARDFILE"
 * Commands (the protocol of clIM1000Info):
 *   SN                 -> OK,<serial: first 8 bytes of block 0, 16 hex digits>
 *   LOGIN sector keyA  -> OK,LOGIN when keyA (12 hex digits) is key A in the sector's trailer
 *   WRITE block data   -> OK,WRITE; needs the block's sector logged in, block 0 is read only
 * Anything else is answered with ERROR,<reason>. The image is saved after each write. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char card[64][33];
static const char *card_file;
static int logged_sector = -1;

static int is_hex(const char *s, size_t len)
{
    size_t i;
    if (strlen(s) != len) return 0;
    for (i = 0; i < len; i++)
        if (!isxdigit((unsigned char)s[i])) return 0;
    return 1;
}

static int load(void)
{
    FILE *f = fopen(card_file, "r");
    char line[128];
    int n = 0;
    if (!f) return 0;
    while (n < 64 && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (!is_hex(line, 32)) break;
        strcpy(card[n++], line);
    }
    fclose(f);
    return n == 64;
}

static int save(void)
{
    FILE *f = fopen(card_file, "w");
    int i;
    if (!f) return 0;
    for (i = 0; i < 64; i++) fprintf(f, "%s\n", card[i]);
    return fclose(f) == 0;
}

static const char *answer(char *cmd)
{
    char *word = strtok(cmd, " "), *a = strtok(NULL, " "), *b = strtok(NULL, " ");
    int n = a ? atoi(a) : -1;
    static char out[64];
    if (!word) return "ERROR,EMPTY COMMAND";
    if (strcmp(word, "SN") == 0) {
        snprintf(out, sizeof out, "OK,%.16s", card[0]);
        return out;
    }
    if (strcmp(word, "LOGIN") == 0) {
        logged_sector = -1;
        if (n < 0 || n > 15 || !b || !is_hex(b, 12)) return "ERROR,BAD LOGIN COMMAND";
        if (strncasecmp(card[n * 4 + 3], b, 12) != 0) return "ERROR,LOGIN FAILED";
        logged_sector = n;
        return "OK,LOGIN";
    }
    if (strcmp(word, "WRITE") == 0) {
        if (n < 0 || n > 63 || !b || !is_hex(b, 32)) return "ERROR,BAD WRITE COMMAND";
        if (n == 0) return "ERROR,BLOCK 0 IS READ ONLY";
        if (n / 4 != logged_sector) return "ERROR,SECTOR NOT LOGGED IN";
        strcpy(card[n], b);
        return save() ? "OK,WRITE" : "ERROR,CARD NOT WRITTEN";
    }
    return "ERROR,UNKNOWN COMMAND";
}

int main(int argc, char **argv)
{
    char line[256];
    if (argc != 2) {
        fprintf(stderr, "usage: im1000_reader CARDFILE\n");
        return 2;
    }
    card_file = argv[1];
    if (!load()) {
        fprintf(stderr, "im1000_reader: %s is not a card image of 64 blocks\n", card_file);
        return 1;
    }
    while (fgets(line, sizeof line, stdin)) {
        line[strcspn(line, "\r\n")] = 0;
        printf("%s\n", answer(line));
        fflush(stdout);
    }
    return 0;
}
