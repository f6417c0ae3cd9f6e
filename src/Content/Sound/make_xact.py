#!/usr/bin/env python3
# Writes the blank XACT placeholders that Contents.LoadContents opens:
# sound.xgs (category "Default", the cue variables Cue.Apply3D sets), "Wave Bank.xwb"
# (one short silent 16-bit mono PCM wave) and "Sound Bank.xsb" (cue "readygo" and the
# cues 1_0001 ... 4_1111 that Synth builds, each playing that wave).
# Run it from this folder: python3 make_xact.py
import struct

RATE, SAMPLES = 22050, 2205
VOLUME_0DB = 0xB4
cues = ['readygo'] + ['%d_%s' % (n, format(p, '04b')) for n in range(1, 5) for p in range(1, 16)]

def xgs():
    cats = struct.pack('<BHHBHBB', 0xFF, 0, 0, 0, 0, VOLUME_0DB, 0x02)
    variables = (struct.pack('<Bfff', 0x0D, 0.0, 0.0, 3.4e38) +
                 struct.pack('<Bfff', 0x0D, 0.0, 0.0, 180.0))
    cat_names = b'Default\0'
    var_names = b'Distance\0OrientationAngle\0'
    cats_at = 77
    vars_at = cats_at + len(cats)
    cat_names_at = vars_at + len(variables)
    var_names_at = cat_names_at + len(cat_names)
    end = var_names_at + len(var_names)
    head = struct.pack('<4sHHHIIBHHHHHHHIIIIIIIIIII', b'XGSF', 0, 42, 0, 0, 0, 1,
                       1, 2, 0x16, 0x16, 0, 0, 0,
                       cats_at, vars_at, 0, 0, 0, 0,
                       cat_names_at, var_names_at, end, end, end)
    return head + cats + variables + cat_names + var_names

def xwb():
    data = bytes(SAMPLES * 2)
    fmt = 0 | (1 << 2) | (RATE << 5) | (2 << 23) | (1 << 31)
    bank = struct.pack('<ii64siii', 0, 1, b'Wave Bank', 24, 64, 4)
    entry = struct.pack('<iIiiii', 0, fmt, 0, len(data), 0, 0)
    bank_at = 52
    entry_at = bank_at + len(bank)
    data_at = entry_at + len(entry)
    head = struct.pack('<4sii10i', b'WBND', 46, 44,
                       bank_at, len(bank), entry_at, len(entry), 0, 0, 0, 0, data_at, len(data))
    return head + bank + entry + data

def xsb():
    names = b''.join(c.encode() + b'\0' for c in cues)
    bank_names_at = 74
    names_at = bank_names_at + 64
    simple_at = names_at + len(names)
    sound_at = simple_at + 5 * len(cues)
    head = struct.pack('<4sHHHIIBHHHHBHHHIIIIIIIIII', b'SDBK', 0, 43, 0, 0, 0, 1,
                       len(cues), 0, 0, len(cues), 1, 1, len(names), 0,
                       simple_at, 0, names_at, 0, 0, 0, bank_names_at, 0, 0, sound_at)
    simple = b''.join(struct.pack('<BI', 0, sound_at) for c in cues)
    sound = struct.pack('<BHBhBHHB', 0, 0, VOLUME_0DB, 0, 0, 0, 0, 0)
    return head + struct.pack('<64s', b'Wave Bank') + names + simple + sound

for name, build in (('sound.xgs', xgs), ('Wave Bank.xwb', xwb), ('Sound Bank.xsb', xsb)):
    with open(name, 'wb') as f:
        f.write(build())
