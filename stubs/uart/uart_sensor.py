#!/usr/bin/python3
"""Stand-in for the TEMPerHUM sensor on a serial port (uart mode): not part of HUM232U.

It opens a pseudo-terminal, links it as a /dev/ttyUSB name (the first free one, or --link), and
answers only the frame it is sent, 01 80 33 fe, with 9 bytes: 0x80, then at [5..6] the temperature
and at [7..8] the humidity, x100, 16-bit big-endian, from the readings file (TEMPERHUM_FILE, or
--file: "temperature humidity", re-read at each request; no file, no answer). Stop it with Ctrl-C
or SIGTERM: it removes its link.
"""
import argparse
import os
import signal
import struct
import sys
import tty

FRAME = bytes([0x01, 0x80, 0x33, 0xFE])

parser = argparse.ArgumentParser()
parser.add_argument("--file", default=os.environ.get("TEMPERHUM_FILE"))
parser.add_argument("--link")
args = parser.parse_args()
link = args.link or next("/dev/ttyUSB%d" % n for n in range(100) if not os.path.lexists("/dev/ttyUSB%d" % n))
master, slave = os.openpty()
tty.setraw(slave)
os.symlink(os.ttyname(slave), link)
signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
print(link, flush=True)
received = b""
try:
    while True:
        received = (received + os.read(master, 64))[-len(FRAME):]
        if received != FRAME:
            continue
        try:
            with open(args.file) as readings:
                temperature, humidity = (round(float(v) * 100) for v in readings.read().split()[:2])
        except (OSError, TypeError, ValueError):
            continue
        os.write(master, bytes([0x80, 0x33, 0x01, 0x00, 0x00]) + struct.pack(">hh", temperature, humidity))
except KeyboardInterrupt:
    pass
finally:
    os.remove(link)
