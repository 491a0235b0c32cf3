#!/usr/bin/env python3
"""Stand-in for the Menew integration API, which cannot be reached here.

Serves on 127.0.0.1:<port>, as RpcMenew (Dominio) calls it:
  POST /autenticar  {"Login", "Senha"}  -> 200 {"Token"} for the store's user and password, else 401
  POST /produtos    {"Token", "Store", "Comanda", "Codigo", ...} -> 200 and one JSON line (without the token)
                    appended to <arquivo> when the token was given by /autenticar, else 401
  servidor.py <port> <login> <senha> <arquivo>
"""
import json, sys, uuid
from http.server import BaseHTTPRequestHandler, HTTPServer

PORTA, LOGIN, SENHA, ARQUIVO = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
TOKENS = set()


class Menew(BaseHTTPRequestHandler):
    def responder(self, status, dados):
        corpo = json.dumps(dados, ensure_ascii=False).encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.send_header('Content-Length', str(len(corpo)))
        self.end_headers()
        self.wfile.write(corpo)

    def do_POST(self):
        dados = json.loads(self.rfile.read(int(self.headers.get('Content-Length') or 0)) or b'{}')
        if self.path == '/autenticar':
            if dados.get('Login') != LOGIN or dados.get('Senha') != SENHA:
                return self.responder(401, {'erro': 'login ou senha inválidos'})
            token = uuid.uuid4().hex
            TOKENS.add(token)
            return self.responder(200, {'Token': token})
        if self.path == '/produtos':
            if dados.pop('Token', None) not in TOKENS:
                return self.responder(401, {'erro': 'token inválido'})
            with open(ARQUIVO, 'a', encoding='utf-8') as arquivo:
                arquivo.write(json.dumps(dados, ensure_ascii=False) + '\n')
            return self.responder(200, {'Comanda': dados.get('Comanda')})
        self.responder(404, {'erro': 'recurso desconhecido'})


if __name__ == '__main__':
    servidor = HTTPServer(('127.0.0.1', PORTA), Menew)
    print('pronto', flush=True)
    servidor.serve_forever()
