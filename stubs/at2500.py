#!/usr/bin/env python3
# Stand-in for the AT2500 analyzer (a device, not rebuilt): serves a folder over the analyzer
# protocol as 003 speaks it, on 127.0.0.1. The protocol's layout is this project's own (README):
# header u16 type, u16 reserved, u32 body length (little-endian); a general command's body starts
# with u16 sub-type and u16 status; a file's CRC-32 is as ObroTo.Crc32 computes it (zlib's,
# not inverted at the end). A reboot request drops the connection and the analyzer
# accepts again after --reboot-seconds.
import argparse, os, socket, struct, time, zlib

parser = argparse.ArgumentParser()
parser.add_argument("--port", type=int, default=2500)
parser.add_argument("--folder", default="at2500")
parser.add_argument("--reboot-seconds", type=float, default=20)
parser.add_argument("--wrong-crc", action="store_true", help="answer every CRC wrongly (as after a damaged transfer)")
args = parser.parse_args()
root = os.path.abspath(args.folder)
os.makedirs(os.path.join(root, "Firmware"), exist_ok=True)

ACK, NACK, LOGON, LOGOFF, GENERAL = 1, 2, 3, 4, 20
FIRMWARE_VERSION, HARDWARE, INIT, BLOCK, CLOSE, REBOOT, CRC, NODES, RENAME, DELETE = 4, 7, 9, 10, 11, 15, 18, 21, 22, 23
firmware = "1.0"


def local(path):
    """The served file of an analyzer path ("/" or "\\" separated); None outside the folder."""
    full = os.path.abspath(os.path.join(root, path.replace("\\", "/").lstrip("/")))
    return full if full == root or full.startswith(root + os.sep) else None


def cstr(data, offset=0):
    end = data.index(b"\0", offset)
    return data[offset:end].decode("ascii"), end + 1


def read(conn, count):
    data = b""
    while len(data) < count:
        chunk = conn.recv(count - len(data))
        if not chunk:
            raise ConnectionError
        data += chunk
    return data


def send(conn, kind, body=b""):
    conn.sendall(struct.pack("<HHI", kind, 0, len(body)) + body)


def general(conn, sub, payload=b"", status=0):
    send(conn, GENERAL, struct.pack("<HH", sub, status) + payload)


def serve(conn):
    """Serves one session; True when the analyzer is to restart."""
    global firmware
    transfer = None
    while True:
        kind, _, length = struct.unpack("<HHI", read(conn, 8))
        body = read(conn, length)
        if kind == LOGON:
            send(conn, ACK)
            continue
        if kind == LOGOFF:
            return False
        if kind != GENERAL:
            send(conn, NACK, struct.pack("<I", 1))
            continue
        sub = struct.unpack("<H", body[:2])[0]
        data = body[4:]
        if sub == FIRMWARE_VERSION:
            general(conn, sub, firmware.encode() + b"\0")
        elif sub == HARDWARE:
            general(conn, sub, b"AT2500 stand-in\0")
        elif sub == NODES:
            path = local(cstr(data)[0])
            if path is None or not os.path.isdir(path):
                general(conn, sub, status=1)
                continue
            entries = b""
            names = sorted(os.listdir(path))
            for name in names:
                full = os.path.join(path, name)
                folder = os.path.isdir(full)
                entries += struct.pack("<BII", 1 if folder else 0, 0 if folder else os.path.getsize(full),
                                       int(os.path.getmtime(full))) + name.encode("ascii", "replace") + b"\0"
            general(conn, sub, struct.pack("<H", len(names)) + entries)
        elif sub == INIT:
            upload, _, size, _ = struct.unpack("<BBIH", data[:8])
            name = data[18:18 + data[17]].decode("ascii")
            path = local(name)
            if path is None or (not upload and not os.path.isfile(path)):
                general(conn, sub, bytes(16), status=1)
                continue
            content = b"" if upload else open(path, "rb").read()
            transfer = {"upload": upload, "path": path, "size": size, "data": b"", "blocks": 0}
            general(conn, sub, struct.pack("<BBIH", upload, 1, size if upload else len(content), 4096) + bytes(8))
            if not upload:
                for offset in range(0, len(content), 4096):
                    part = content[offset:offset + 4096]
                    general(conn, BLOCK, struct.pack("<BBIH", transfer["blocks"] & 0xFF, 0, offset, len(part)) + part)
                    transfer["blocks"] += 1
                transfer["data"] = content
        elif sub == BLOCK and transfer and transfer["upload"]:
            position, size = struct.unpack("<IH", data[2:8])
            transfer["data"] = transfer["data"][:position] + data[8:8 + size]
            transfer["blocks"] += 1
            send(conn, ACK)
        elif sub == CLOSE and transfer:
            if transfer["upload"]:
                with open(transfer["path"], "wb") as out:
                    out.write(transfer["data"])
            general(conn, sub, struct.pack("<BBIH", 1, 0, len(transfer["data"]), transfer["blocks"] & 0xFFFF) + bytes(8))
            transfer = None
        elif sub == CRC:
            path = local(cstr(data)[0])
            if path is None or not os.path.isfile(path):
                general(conn, sub, bytes(8), status=1)
                continue
            content = open(path, "rb").read()
            general(conn, sub, struct.pack("<II", (~zlib.crc32(content) ^ args.wrong_crc) & 0xFFFFFFFF, len(content)))
        elif sub == DELETE:
            names, offset, ok = [], 1, True
            for _ in range(data[0]):
                name, offset = cstr(data, offset)
                path = local(name)
                try:
                    if os.path.isdir(path):
                        os.rmdir(path)
                    else:
                        os.remove(path)
                except (OSError, TypeError):
                    ok = False
            send(conn, ACK) if ok else send(conn, NACK, struct.pack("<I", 2))
        elif sub == RENAME:
            old, offset = cstr(data)
            new, _ = cstr(data, offset)
            try:
                os.rename(local(old), local(new))
                send(conn, ACK)
            except (OSError, TypeError):
                send(conn, NACK, struct.pack("<I", 2))
        elif sub == REBOOT:
            send(conn, ACK)
            installed = sorted(os.listdir(os.path.join(root, "Firmware")))
            if installed:
                firmware = os.path.splitext(installed[-1])[0]
            return True
        else:
            general(conn, sub, status=1)


server = socket.socket()
server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
server.bind(("127.0.0.1", args.port))
server.listen(1)
port = server.getsockname()[1]
print("127.0.0.1:%d" % port, flush=True)
while True:
    conn, _ = server.accept()
    try:
        restart = serve(conn)
    except (ConnectionError, OSError, struct.error):
        restart = False
    conn.close()
    if restart:
        server.close()
        time.sleep(args.reboot_seconds)
        server = socket.socket()
        server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
        server.bind(("127.0.0.1", port))
        server.listen(1)
