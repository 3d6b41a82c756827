#!/usr/bin/env python3
"""Stand-in for PhotoBox's update server, which can't be reached here.

It answers the request for /update/PhotoBox/Version.ini with the version given
at start, listens on 127.0.0.1 only and logs every request to stderr. The
program reaches it as its HTTP proxy (Mono's WebClient honours http_proxy):

    python3 stubs/update_server.py PORT VERSION
    http_proxy=http://127.0.0.1:PORT mono PhotoBox.exe
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path.endswith("/update/PhotoBox/Version.ini"):
            self.send_response(200)
            body = VERSION.encode()
        else:
            self.send_response(404)
            body = b"<html>404</html>"
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


PORT, VERSION = int(sys.argv[1]), sys.argv[2]
HTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
