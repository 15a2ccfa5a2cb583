"""Media that the stand-in sites serve, computed from the catalogue: poster PNGs, video files of a
set size, QuickTime reference movies."""
import struct
import zlib


class Blob(object):
    """A body of a set size whose bytes are computed on demand (video files); read(offset, count)."""

    def __init__(self, size, read):
        self.size = size
        self.read = read


def poster_png(colour, width=134, height=193):
    """A poster in the clip's colour ("#rrggbb"), with a darker band across its lower third."""
    r, g, b = int(colour[1:3], 16), int(colour[3:5], 16), int(colour[5:7], 16)
    light = bytes([r, g, b]) * width
    dark = bytes([r // 2, g // 2, b // 2]) * width
    raw = b"".join(b"\0" + (dark if height * 2 // 3 < y < height * 5 // 6 else light) for y in range(height))

    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data) & 0xffffffff)
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(raw)) + chunk(b"IEND", b""))


def video(name, size, head=None):
    """A file of `size` bytes: the head (by default a QuickTime ftyp atom and mdat atom header),
    then bytes that follow from the file name, so any range can be computed alone."""
    if head is None:
        head = struct.pack(">I", 20) + b"ftypqt  " + b"\0\0\0\0qt  " + struct.pack(">I", max(size - 20, 8)) + b"mdat"
    seed = zlib.crc32(name.encode("utf-8")) & 0xff
    period = bytes((i * 31 + seed) & 0xff for i in range(256))

    def read(offset, count):
        out = bytearray()
        if offset < len(head):
            out += head[offset:offset + count]
        pos = max(offset, len(head))
        end = offset + count
        while pos < end:
            i = (pos - len(head)) % 256
            piece = period[i:i + (end - pos)]
            out += piece
            pos += len(piece)
        return bytes(out)
    return Blob(size, read)


def reference_movie(names):
    """A QuickTime reference movie (moov > rmra > rmda > rdrf) pointing at each of `names`."""
    rmdas = b""
    for name in names:
        url = name.encode("utf-8") + b"\0"
        rdrf = b"\0\0\0\0" + b"url " + struct.pack(">I", len(url)) + url
        rdrf = struct.pack(">I", len(rdrf) + 8) + b"rdrf" + rdrf
        rmdas += struct.pack(">I", len(rdrf) + 8) + b"rmda" + rdrf
    rmra = struct.pack(">I", len(rmdas) + 8) + b"rmra" + rmdas
    return struct.pack(">I", len(rmra) + 8) + b"moov" + rmra
