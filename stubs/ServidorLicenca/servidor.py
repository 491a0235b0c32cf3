#!/usr/bin/env python3
"""Stand-in for the licence server, which cannot be reached here.

It always refuses: every request on 127.0.0.1:<port> is answered 403 with {"erro": "licença recusada"}.
  servidor.py <port>
"""
import json, sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Licenca(BaseHTTPRequestHandler):
    def recusar(self):
        tamanho = int(self.headers.get('Content-Length') or 0)
        self.rfile.read(tamanho)
        corpo = json.dumps({'erro': 'licença recusada'}).encode('utf-8')
        self.send_response(403)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.send_header('Content-Length', str(len(corpo)))
        self.end_headers()
        self.wfile.write(corpo)

    do_GET = do_POST = recusar


if __name__ == '__main__':
    servidor = HTTPServer(('127.0.0.1', int(sys.argv[1])), Licenca)
    print('pronto', flush=True)
    servidor.serve_forever()
