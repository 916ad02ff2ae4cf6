#!/usr/bin/env python3
# Stand-in for the CGJS licence server, which can't be had here. It always refuses:
# it answers a ping (ope=0) with ###0###, a move (ope=2) with ###9###, and anything
# else (ope=1 get a key, ope=3 done) with ###1###, so it issues no key and allows no move.
# Usage: python3 stubs/keyserver.py PORT   (serves on 127.0.0.1; reach it as an HTTP proxy)
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit, parse_qs

ANSWERS = {"0": "###0###", "2": "###9###"}


class Handler(BaseHTTPRequestHandler):
  def do_GET(self):
    url = urlsplit(self.path)
    if url.path != "/cgi/ss_01.cgi":
      self.send_error(404)
      return
    ope = parse_qs(url.query).get("ope", [""])[0]
    body = ANSWERS.get(ope, "###1###").encode("ascii")
    self.send_response(200)
    self.send_header("Content-Type", "text/plain")
    self.send_header("Content-Length", str(len(body)))
    self.end_headers()
    self.wfile.write(body)

  def log_message(self, fmt, *args):
    print("%s %s" % (self.address_string(), fmt % args), flush=True)


HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
