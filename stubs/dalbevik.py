#!/usr/bin/env python3
# Stand-in for the Dalbevik file server (a server, not rebuilt): the HTTP protocol RalroRo.Dalbevik speaks,
# on 127.0.0.1. Users log in with the MD5 of their password and get a session that expires;
# uploaded system files, firmware and test results are kept in --folder with an index that the
# searches filter by the given fields and operators.
import argparse, email.parser, email.policy, hashlib, json, os, time, uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs
from xml.etree import ElementTree

parser = argparse.ArgumentParser()
parser.add_argument("--port", type=int, default=8080)
parser.add_argument("--folder", default="dalbevik")
parser.add_argument("--user", action="append", default=[], help="name:password")
parser.add_argument("--session-seconds", type=float, default=900)
args = parser.parse_args()

users = {u.split(":", 1)[0]: hashlib.md5(u.split(":", 1)[1].encode()).hexdigest() for u in args.user}
sessions = {}
os.makedirs(os.path.join(args.folder, "files"), exist_ok=True)
index_path = os.path.join(args.folder, "index.json")
index = json.load(open(index_path)) if os.path.exists(index_path) else []

# The columns of each kind's records, in the order a search answers them, and the search field
# that filters each column.
COLUMNS = {
    "sysfile": ["fileId", "fileName", "userId", "publishDate", "fileSize"],
    "firmware": ["fileId", "version", "type", "userId", "publishDate", "fileSize", "fileExt"],
    "testresult": ["fileId", "fileName", "workOrder", "userName", "systemFile", "deviceType", "serialNumber",
                   "firmwareVersion", "location", "siteName", "siteAddress", "calibrationSite", "calibrationDate",
                   "temperature", "fileSize", "testDate"],
}
FILTERS = {
    "sysfile": {"filename": "fileName", "comment": "comment", "wkgroup": "workgroup", "login": "userId",
                "date": ("publishDate", "datemode")},
    "firmware": {"type": "type", "version": ("version", "vermode"), "date": ("publishDate", "datemode")},
    "testresult": {"workorder": "workOrder", "login": "userName", "location": "location", "serial": "serialNumber",
                   "devtype": "deviceType", "guid": "guid", "sysfile": "systemFile", "sitename": "siteName",
                   "siteaddr": "siteAddress", "testdate": ("testDate", "datemode"),
                   "updated": ("publishDate", "updatemode")},
}


def escape(value):
    return "".join({"\\": "\\\\", ",": "\\,", "\r": "\\r", "\n": "\\n", "\t": "\\t"}.get(c, c) for c in value)


def comparable(value, column):
    """A version as a tuple of numbers, a date as its yyyyMMdd digits."""
    if column == "version":
        return tuple(int(p) for p in "".join(c if c.isdigit() else " " for c in value).split())
    return "".join(c for c in value if c.isdigit())[:8]


def compare(have, mode, want, column):
    have, want = comparable(have, column), comparable(want, column)
    return {">=": have >= want, ">": have > want, "<=": have <= want, "<": have < want,
            "<>": have != want, "!=": have != want}.get(mode, have == want)


def matches(record, kind, form):
    exact = form.get("ismatching") == "1"
    for name, column in FILTERS[kind].items():
        want = form.get(name, "")
        if not want:
            continue
        if isinstance(column, tuple):
            if not compare(record.get(column[0], ""), form.get(column[1], "="), want, column[0]):
                return False
        elif exact and record.get(column, "") != want:
            return False
        elif not exact and want.lower() not in record.get(column, "").lower():
            return False
    return True


def header_fields(data):
    """Test result fields named by the root element's attributes or children of an XML result."""
    try:
        root = ElementTree.fromstring(data)
    except ElementTree.ParseError:
        return {}
    found = {k.lower(): v for k, v in root.attrib.items()}
    found.update({child.tag.lower(): (child.text or "").strip() for child in root})
    return {c: found[c.lower()] for c in COLUMNS["testresult"] + ["guid"] if c.lower() in found}


class Handler(BaseHTTPRequestHandler):
    def reply(self, text, ctype="text/rcmd", body=None):
        data = body if body is not None else text.encode()
        self.send_response(200)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        ctype = self.headers.get("Content-Type", "")
        form, files = {}, {}
        if ctype.startswith("multipart/form-data"):
            message = email.parser.BytesParser(policy=email.policy.HTTP).parsebytes(
                b"Content-Type: " + ctype.encode() + b"\r\n\r\n" + body)
            for part in message.iter_parts():
                name = part.get_param("name", header="content-disposition")
                filename = part.get_param("filename", header="content-disposition")
                if filename is not None:
                    files[name] = (filename.replace("\\", "/").split("/")[-1], part.get_payload(decode=True))
                else:
                    form[name] = part.get_payload(decode=True).decode()
        else:
            form = {k: v[0] for k, v in parse_qs(body.decode(), keep_blank_values=True).items()}
        path = self.path.strip("/").split("/")
        if path[:2] == ["services", "login"]:
            if users.get(form.get("login")) == form.get("password"):
                session = uuid.uuid4().hex
                sessions[session] = (form["login"], time.time() + args.session_seconds)
                return self.reply("SUCCESS " + session)
            return self.reply("FAILURE 401 Wrong user name or password")
        login, expires = sessions.get(form.get("session", ""), (None, 0))
        if time.time() > expires:
            sessions.pop(form.get("session", ""), None)
            return self.reply("EXPIRED")
        if len(path) >= 3 and path[1] == "search" and path[2] in COLUMNS:
            lines = [",".join(escape(r.get(c, "")) for c in COLUMNS[path[2]])
                     for r in index if r["kind"] == path[2] and matches(r, path[2], form)]
            return self.reply("\r\n".join(["SUCCESS"] + lines))
        if len(path) >= 3 and path[1] == "download":
            found = [r for r in index if r["kind"] == path[2] and r["fileId"] == form.get("id")]
            if not found:
                return self.reply("FAILURE 404 No such file")
            return self.reply(None, "application/octet-stream",
                              open(os.path.join(args.folder, "files", found[0]["fileId"]), "rb").read())
        if len(path) >= 3 and path[1] == "upload" and path[2] in COLUMNS and files:
            return self.upload(path[2], login, form, next(iter(files.values())))
        return self.reply("FAILURE 400 Unknown request")

    def upload(self, kind, login, form, upload):
        filename, data = upload
        record = {"kind": kind, "fileId": uuid.uuid4().hex[:12], "userId": login, "userName": login,
                  "publishDate": time.strftime("%Y-%m-%d %H:%M:%S"), "fileSize": str(len(data))}
        if kind == "firmware":
            if not form.get("type") or not form.get("version"):
                return self.reply("FAILURE 422 Type and version are needed")
            record.update(type=form["type"], version=form["version"], fileExt=os.path.splitext(filename)[1].lstrip("."))
            same = lambda r: r.get("type") == record["type"] and r.get("version") == record["version"]
        else:
            record["fileName"] = form.get("filename") or filename
            if kind == "testresult":
                record["testDate"] = record["publishDate"]
                record.update(header_fields(data))
            same = lambda r: r.get("fileName") == record["fileName"]
        old = [r for r in index if r["kind"] == kind and same(r)]
        if old and not (kind == "sysfile" and form.get("overwrite") == "1"):
            return self.reply("FAILURE 409 The file exists already")
        for r in old:
            index.remove(r)
        open(os.path.join(args.folder, "files", record["fileId"]), "wb").write(data)
        index.append(record)
        json.dump(index, open(index_path, "w"), indent=1)
        return self.reply("SUCCESS")


server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
print("http://127.0.0.1:%d/" % server.server_address[1], flush=True)
server.serve_forever()
