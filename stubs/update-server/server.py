#!/usr/bin/env python3
# Stand-in for the vendor's web server (the program's LorderoUrl): answers every path and query
# with the update page, an INI text read from update.ini beside this file (or the file given as the second
# argument), and "link.php" with a plain page naming the id. Logs each request on stderr.
# Usage: server.py PORT [DATAFILE]
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

DATA = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "update.ini")


class Handler(BaseHTTPRequestHandler):
	def do_GET(self):
		# Through a proxy the request names the whole address, so only its path and query count.
		url = urlsplit(self.path)
		sys.stderr.write("[update-server] " + url.path + ("?" + url.query if url.query else "") + "\n")
		sys.stderr.flush()
		if url.path.endswith("link.php"):
			link_id = parse_qs(url.query).get("id", [""])[0]
			body = ("<html><body>Lordero link: " + link_id + "</body></html>\n").encode("utf-8")
			kind = "text/html; charset=utf-8"
		else:
			with open(DATA, "rb") as f:
				body = f.read()
			kind = "text/plain"
		self.send_response(200)
		self.send_header("Content-Type", kind)
		self.send_header("Content-Length", str(len(body)))
		self.end_headers()
		self.wfile.write(body)

	def log_message(self, format, *args):
		pass


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
