/*
 * Stand-in for the TEMPerHUM sensor and its vendor HID library (TEMPerHID): not part of HUM232U.
 * It answers like the sensor (vid 0x0C45, pid 0x7402, 9-byte reports) the frames that TEMPer.cs and TEMPer_Setting.cs send:
 * read measurement 00 01 80 33, read calibration 00 01 82 77, write calibration 00 01 81 55, write flash 00 01 85 11; reply byte [4] 0x55.
 * Readings: the text file named by TEMPERHUM_FILE ("temperature humidity", re-read at each request);
 * no file, no device (an open handle then gets no answer, as from an unplugged sensor). Calibration
 * offsets are added to the readings; the flash write keeps them in "<file>.flash", loaded at the first open.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

static int cal_t, cal_h, loaded;
static unsigned char reply[9];

static const char *data_file(void)
{
    return getenv("TEMPERHUM_FILE");
}

static FILE *open_flash(const char *mode)
{
    char path[4096];
    snprintf(path, sizeof path, "%s.flash", data_file());
    return fopen(path, mode);
}

static int read_file(int *t, int *h)
{
    double temp, hum;
    FILE *f = data_file() ? fopen(data_file(), "r") : NULL;
    if (!f)
        return 0;
    int n = fscanf(f, "%lf %lf", &temp, &hum);
    fclose(f);
    *t = (int)(temp * 100 + (temp < 0 ? -0.5 : 0.5));
    *h = (int)(hum * 100 + (hum < 0 ? -0.5 : 0.5));
    return n == 2;
}

static void put(int at, int value)
{
    reply[at] = (unsigned char)((value >> 8) & 0xff);
    reply[at + 1] = (unsigned char)(value & 0xff);
}

static int get(const unsigned char *buf, int at)
{
    return (int16_t)((buf[at] << 8) | buf[at + 1]);
}

void *OpenUSBDevice(int vid, int pid)
{
    int t, h;
    if (vid != 0x0C45 || pid != 0x7402 || !read_file(&t, &h))
        return NULL;
    if (!loaded) {
        FILE *f = open_flash("r");
        if (f) {
            if (fscanf(f, "%d %d", &cal_t, &cal_h) != 2)
                cal_t = cal_h = 0;
            fclose(f);
        }
        loaded = 1;
    }
    return reply;
}

uint16_t GetOutputLength(void *handle) { return handle ? 9 : 0; }
uint16_t GetInputLength(void *handle) { return handle ? 9 : 0; }

int WriteUSB(void *handle, const unsigned char *buf, uint16_t length, uint64_t *written)
{
    int t, h;
    memset(reply, 0, sizeof reply);
    if (!handle || length < 9 || !read_file(&t, &h))
        return 0;
    memcpy(reply + 1, buf + 2, 3);
    if (buf[2] == 0x80 && buf[3] == 0x33) {
        put(5, t + cal_t);
        put(7, h + cal_h);
    } else if (buf[2] == 0x82 && buf[3] == 0x77) {
        put(5, cal_t);
        put(7, cal_h);
    } else if (buf[2] == 0x81 && buf[3] == 0x55) {
        cal_t = get(buf, 5);
        cal_h = get(buf, 7);
    } else if (buf[2] == 0x85 && buf[3] == 0x11) {
        FILE *f = open_flash("w");
        if (!f)
            return 0;
        fprintf(f, "%d %d\n", cal_t, cal_h);
        fclose(f);
    } else {
        return 0;
    }
    reply[4] = 0x55;
    *written = length;
    return 1;
}

int ReadUSB(void *handle, unsigned char *buf, uint16_t length, uint64_t *received)
{
    if (!handle || length < 9)
        return 0;
    memcpy(buf, reply, 9);
    *received = 9;
    return 1;
}
