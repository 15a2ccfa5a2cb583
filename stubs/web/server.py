#!/usr/bin/env python3
"""Stand-in for the gone video sites: one HTTP server on 127.0.0.1 that answers as a proxy.

The program is pointed at it in Options > HTTP/FTP (proxy 127.0.0.1, this port); it then sends
requests with absolute URLs ("GET http://www.apple.com/trailers/index.html HTTP/1.1"), which are
dispatched by host to a site module (a POST to its post()). Plain requests are dispatched by their
Host header. Every answer is computed from catalogue.json and the request, or read from the update
folder (updates.py). Run: python3 server.py [port] [update folder] (default 3128 and
stubs/web/updates/).
"""
import gzip
import json
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

import apple
import channel9
import google
import healthseeker
import imdb
import updates
import youtube
from media import Blob

HERE = os.path.dirname(os.path.abspath(__file__))
SITES = [apple, channel9, google, healthseeker, imdb, updates, youtube]

def load_catalogue():
    with open(os.path.join(HERE, "catalogue.json"), encoding="utf-8") as f:
        return json.load(f)["clips"]


class Handler(BaseHTTPRequestHandler):
    server_version = "StandIn/1.0"

    def answer(self, head_only, posted=None):
        url = urlsplit(self.path)
        host = (url.hostname or self.headers.get("Host", "").split(":")[0]).lower()
        path = url.path or "/"
        query = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        result = None
        for site in SITES:
            if host in site.HOSTS:
                if posted is None:
                    result = site.handle(load_catalogue(), host, path, query)
                elif hasattr(site, "post"):
                    result = site.post(host, path, self.headers, posted)
                break
        if result is None:
            result = (404, "text/html", b"<html><body>Not found</body></html>")
        status, ctype, body = result[:3]
        if isinstance(body, str):
            body = body.encode("utf-8")
        # A fourth item "gzip" marks a page that is sent compressed when the request accepts it.
        zipped = result[3:] == ("gzip",) and "gzip" in self.headers.get("Accept-Encoding", "")
        if zipped:
            body = gzip.compress(body)
        size = body.size if isinstance(body, Blob) else len(body)
        start, end = 0, size - 1
        rng = re.match(r"bytes=(\d*)-(\d*)$", self.headers.get("Range", "").strip())
        if status == 200 and rng and (rng.group(1) or rng.group(2)):
            if rng.group(1):
                start = int(rng.group(1))
                end = min(int(rng.group(2)), size - 1) if rng.group(2) else size - 1
            else:
                start = max(0, size - int(rng.group(2)))
            if start > end:
                self.send_response(416)
                self.send_header("Content-Range", "bytes */%d" % size)
                self.send_header("Content-Length", "0")
                self.end_headers()
                return
            status = 206
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Accept-Ranges", "bytes")
        if zipped:
            self.send_header("Content-Encoding", "gzip")
        if status == 206:
            self.send_header("Content-Range", "bytes %d-%d/%d" % (start, end, size))
        self.send_header("Content-Length", str(end - start + 1 if size else 0))
        self.end_headers()
        if head_only or not size:
            return
        if isinstance(body, Blob):
            pos = start
            while pos <= end:
                n = min(65536, end - pos + 1)
                self.wfile.write(body.read(pos, n))
                pos += n
        else:
            self.wfile.write(body[start:end + 1])

    def do_GET(self):
        try:
            self.answer(False)
        except (BrokenPipeError, ConnectionResetError):
            pass

    def do_HEAD(self):
        self.answer(True)

    def do_POST(self):
        """The posted body goes to the site's post(), for the sites that have one (a web service)."""
        self.answer(False, self.rfile.read(int(self.headers.get("Content-Length", 0))))

    def log_message(self, fmt, *args):
        sys.stderr.write("%s\n" % (fmt % args))


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 3128
    if len(sys.argv) > 2:
        updates.FOLDER = sys.argv[2]
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("stand-in sites on 127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
