#!/usr/bin/env python3
"""Stand-in for the Unsplash servers: an HTTP proxy on 127.0.0.1 that opens CONNECT tunnels to
unsplash.it, source.unsplash.com and images.unsplash.com itself, with a certificate for those
names, and answers from the request:
  unsplash.it/W/H/?random                     a new W x H image
  source.unsplash.com/random/WxH              302 to images.unsplash.com/photo-<new id>?...&w=W&h=H
  source.unsplash.com/category/NAME/WxH       the same
  images.unsplash.com/photo-<id>[?...&w=&h=]  an image, of w x h when given
Usage: unsplash.py CERT KEY PORTFILE LOG; the port it listens on is written to PORTFILE and each
request is logged on one line to stderr and LOG."""
import random, re, secrets, ssl, struct, sys, zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

HOSTS = ('unsplash.it', 'source.unsplash.com', 'images.unsplash.com')
cert, key, port_file, log_file = sys.argv[1:5]
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain(cert, key)


def png(width, height):
    """A W x H image of one new random colour."""
    def chunk(kind, data):
        return struct.pack('>I', len(data)) + kind + data + struct.pack('>I', zlib.crc32(kind + data))
    row = b'\0' + bytes(random.randrange(256) for _ in range(3)) * width
    return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', width, height, 8, 2, 0, 0, 0))
            + chunk(b'IDAT', zlib.compress(row * height)) + chunk(b'IEND', b''))


class Handler(BaseHTTPRequestHandler):
    host = None

    def log_message(self, fmt, *args):
        line = '%s %s%s %s\n' % (self.command, self.host or '', self.path, args[1] if len(args) > 1 else '')
        sys.stderr.write(line)
        with open(log_file, 'a') as log:
            log.write(line)

    def log_error(self, fmt, *args):
        pass

    def do_CONNECT(self):
        host = self.path.split(':')[0]
        if host not in HOSTS:
            self.send_error(502)
            return
        self.send_response(200, 'Connection Established')
        self.end_headers()
        self.connection = context.wrap_socket(self.connection, server_side=True)
        self.rfile = self.connection.makefile('rb')
        self.wfile = self.connection.makefile('wb')
        self.host = 'https://' + host
        self.close_connection = False
        while not self.close_connection:
            self.handle_one_request()

    def answer(self, body):
        url = urlsplit(self.path)
        query = parse_qs(url.query, keep_blank_values=True)
        host = self.host or ''
        third = re.fullmatch(r'/(\d+)/(\d+)/?', url.path)
        source = re.fullmatch(r'/(random|category/[a-z]+)/(\d+)x(\d+)', url.path)
        if host.endswith('unsplash.it') and third and 'random' in query:
            self.image(body, int(third.group(1)), int(third.group(2)))
        elif host.endswith('source.unsplash.com') and source:
            self.send_response(302)
            self.send_header('Location', 'https://images.unsplash.com/photo-%s?fit=crop&w=%s&h=%s'
                             % (secrets.token_hex(8), source.group(2), source.group(3)))
            self.send_header('Content-Length', '0')
            self.end_headers()
        elif host.endswith('images.unsplash.com') and re.fullmatch(r'/photo-[0-9a-f]+', url.path):
            self.image(body, int(query.get('w', ['640'])[0]), int(query.get('h', ['480'])[0]))
        else:
            self.send_error(404)

    def image(self, body, width, height):
        data = png(width, height)
        self.send_response(200)
        self.send_header('Content-Type', 'image/png')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        if body:
            self.wfile.write(data)

    def do_GET(self):
        self.answer(True)

    def do_HEAD(self):
        self.answer(False)


server = ThreadingHTTPServer(('127.0.0.1', 0), Handler)
with open(port_file, 'w') as f:
    f.write(str(server.server_address[1]))
server.serve_forever()
