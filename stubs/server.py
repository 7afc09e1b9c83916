#!/usr/bin/env python3
"""Stand-in for the download servers: an HTTP proxy for eBLU's WebClient that answers each GET
with the file under stubs/server/ named by the URL's path alone, whatever the host; no file, 404.
It prints its port, then serves until it is stopped. Usage: server.py [PORT] (0, any free port)."""
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "server")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        parts = [p for p in unquote(urlsplit(self.path).path).split("/") if p not in ("", ".", "..")]
        path = os.path.join(ROOT, *parts)
        if not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            data = f.read()
        self.send_response(200)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 0), Handler)
    print(server.server_address[1], flush=True)
    server.serve_forever()
