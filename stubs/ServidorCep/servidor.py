#!/usr/bin/env python3
"""Stand-in for the CEP (postal code) lookup service, which cannot be reached here.

Serves GET /ws/<cep>/json on 127.0.0.1:<port> from enderecos.json beside this file, with the
service's fields (cep, logradouro, bairro, uf, localidade); an unknown CEP gets {"erro": true}.
  servidor.py <port>
"""
import json, os, sys
from http.server import BaseHTTPRequestHandler, HTTPServer

ENDERECOS = json.load(open(os.path.join(os.path.dirname(__file__), 'enderecos.json'), encoding='utf-8'))


class Cep(BaseHTTPRequestHandler):
    def do_GET(self):
        partes = self.path.strip('/').split('/')
        if len(partes) != 3 or partes[0] != 'ws' or partes[2] != 'json':
            self.send_error(404)
            return
        endereco = ENDERECOS.get(partes[1], {'erro': True})
        corpo = json.dumps(endereco, ensure_ascii=False).encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.send_header('Content-Length', str(len(corpo)))
        self.end_headers()
        self.wfile.write(corpo)


if __name__ == '__main__':
    servidor = HTTPServer(('127.0.0.1', int(sys.argv[1])), Cep)
    print('pronto', flush=True)
    servidor.serve_forever()
