#!/usr/bin/env python3
# Stand-in for the CM1000 instrument (a device, not rebuilt): plays the device's side of SystemEditor.CM1000Communicator's
# RS-232 exchange on a pseudo-terminal. The host side is linked at --link; point the setting
# CM1000Com.SerialPort at it. Test results are the files NAME.CODE in --results (e.g. R0001.041);
# system files it receives are stored in --received.
import argparse, os, select, signal, sys, time, tty

parser = argparse.ArgumentParser()
parser.add_argument("--link", default="/tmp/cm1000")
parser.add_argument("--results", default="cm1000/results")
parser.add_argument("--received", default="cm1000/received")
args = parser.parse_args()

master, slave = os.openpty()
tty.setraw(slave)
if os.path.lexists(args.link):
    os.remove(args.link)
os.symlink(os.ttyname(slave), args.link)
os.makedirs(args.received, exist_ok=True)
print(args.link, flush=True)


def checksum(data):
    return sum(data) & 0xFFFF


def read(timeout):
    ready, _, _ = select.select([master], [], [], timeout)
    return os.read(master, 4096) if ready else b""


def send(data):
    os.write(master, data)


def wait_ack():
    """Waits for the host's "@" and then for it to fall quiet; False when it never comes."""
    got = read(10)
    while got and not got.endswith(b"@"):
        more = read(10)
        if not more:
            return False
        got += more
    if not got:
        return False
    while read(0.3):
        pass
    return True


def header(data):
    send(b"%d,%d@" % (len(data), checksum(data)))
    return wait_ack()


def list_results():
    lines = []
    for name in sorted(os.listdir(args.results)):
        stem, _, code = name.partition(".")
        stamp = time.localtime(os.path.getmtime(os.path.join(args.results, name)))
        lines.append("%s,%s,%s" % (stem, code, time.strftime("%Y-%m-%d,%H:%M:%S", stamp)))
    body = "\r".join(lines).encode()
    if header(body) and body:
        send(body)
        if wait_ack():
            send(b"#")


def send_result(name):
    path = os.path.join(args.results, os.path.basename(name))
    data = open(path, "rb").read() if os.path.isfile(path) else b""
    if not header(data):
        return
    for offset in range(0, len(data), 512):
        send(data[offset:offset + 512])
        if not wait_ack():
            return
    send(b"#")
    read(1)


def receive_system_file(fields):
    name, size, total = os.path.basename(fields[0]), int(fields[1]), int(fields[2])
    data = b""
    send(b"@")
    while len(data) < size:
        chunk = read(10)
        if not chunk:
            return
        data += chunk
        if len(data) < size and len(data) % 512 == 0:
            send(b"@")
    if checksum(data[:size]) != total:
        send(b"?#")
        return
    open(os.path.join(args.received, name), "wb").write(data[:size])
    send(b"#")


# The link goes when the stand-in ends (also on SIGTERM).
signal.signal(signal.SIGTERM, lambda *unused: sys.exit(0))
line = b""
try:
    while True:
        line += read(None)
        while b"\r" in line:
            command, line = line.split(b"\r", 1)
            fields = command.decode("ascii", "replace").split(",")
            if fields[0] == "!sesendresultsdirectory":
                list_results()
            elif fields[0] == "!sesendresults" and len(fields) == 2:
                send_result(fields[1])
            elif fields[0] == "!segetsystemfile" and len(fields) == 5:
                receive_system_file(fields[1:])
finally:
    os.remove(args.link)
