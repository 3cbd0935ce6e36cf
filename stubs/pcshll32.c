/*
 * Stand-in for a terminal emulator's EHLLAPI library (pcshll32.dll, entry "hllapi"), so that the
 * program can run its session commands here. It is not an emulator: it holds one host session,
 * short name "A", whose 24 x 80 presentation space lives in memory, blank when loaded, with
 * positions 1 to 1920 and the cursor at 1. Each 80-column row is one field. It serves only the
 * function numbers that src/Host calls.
 */
#include <string.h>

#define ROWS 24
#define COLS 80
#define SIZE (ROWS * COLS)

static char screen[SIZE];
static unsigned int cursor = 1;
static int connected = 0;
static int loaded = 0;

static int outside(unsigned int position) {
  return position < 1 || position > SIZE;
}

/* Writes length characters of text, NULs too, at position, and stops at end (exclusive). */
static void put_text(unsigned int position, const char *text, unsigned int length, unsigned int end) {
  unsigned int i;
  for (i = 0; i < length && position + i < end; i++) screen[position - 1 + i] = text[i];
}

static void send_key(const char *keys, unsigned int length) {
  unsigned int i;
  for (i = 0; i < length && keys[i] != '\0'; i++) {
    if (keys[i] == '@') {
      i++;
      /* "@" and the character after it name a key, which types nothing; "@@" types "@". */
      if (i >= length || keys[i] != '@') continue;
    }
    screen[cursor - 1] = keys[i];
    cursor = cursor == SIZE ? 1 : cursor + 1;
  }
}

unsigned int hllapi(unsigned int *function, char *data, unsigned int *length, unsigned int *position) {
  unsigned int field, count;

  if (!loaded) {
    memset(screen, ' ', SIZE);
    loaded = 1;
  }
  switch (*function) {
    case 1:  /* connect */
      if (data[0] != 'A') return 1;
      connected = 1;
      return 0;
    case 2:  /* disconnect */
    case 21: /* reset */
      connected = 0;
      return 0;
  }
  if (!connected) return 1;

  switch (*function) {
    case 104: /* window status */
      return 0;
    case 22:  /* query session status: rows and columns, little-endian 16-bit */
      data[14] = ROWS; data[15] = 0;
      data[16] = COLS; data[17] = 0;
      return 0;
    case 7:   /* query cursor */
      *length = cursor;
      return 0;
    case 40:  /* set cursor */
      if (outside(*position)) return 7;
      cursor = *position;
      return 0;
    case 8:   /* copy PS to string */
      if (outside(*position)) return 7;
      count = SIZE + 1 - *position;
      if (*length < count) count = *length;
      memcpy(data, screen + *position - 1, count);
      data[count] = '\0';
      return 0;
    case 15:  /* copy string to PS */
      if (outside(*position)) return 7;
      put_text(*position, data, *length, SIZE + 1);
      return 0;
    case 34:  /* copy field to string */
      if (outside(*position)) return 7;
      field = (*position - 1) / COLS * COLS;
      count = *length < COLS ? *length : COLS;
      memcpy(data, screen + field, count);
      data[count] = '\0';
      *length = count;
      return 0;
    case 33:  /* copy string to field */
      if (outside(*position)) return 7;
      field = (*position - 1) / COLS * COLS + 1;
      put_text(field, data, *length, field + COLS);
      return 0;
    case 3:   /* send key */
      send_key(data, *length);
      return 0;
  }
  return 9; /* not served by this stand-in */
}
