#!/usr/bin/env python3
"""Stand-in for an SMTP server (the one ConfiguracaoDeEmail names is out in the world). Listens on 127.0.0.1 and
keeps every message it receives as a file in PASTA (1.eml, 2.eml, ...), its envelope first as X-Envelope-From and
X-Envelope-To headers, so that the recipients of every kind (To, CC and BCC) can be read back.

    python3 stubs/servidor_smtp.py PORTA PASTA
"""
import itertools
import os
import socketserver
import sys

numeros = itertools.count(1)


class Sessao(socketserver.StreamRequestHandler):
    def responde(self, linha):
        self.wfile.write((linha + '\r\n').encode('ascii'))

    def handle(self):
        remetente, destinatarios = None, []
        self.responde('220 127.0.0.1 SMTP RENVAVEX stand-in')
        for bruta in self.rfile:
            linha = bruta.decode('utf-8', 'replace').rstrip('\r\n')
            comando = linha[:4].upper()
            if comando in ('HELO', 'EHLO'):
                self.responde('250 127.0.0.1')
            elif linha.upper().startswith('MAIL FROM:'):
                remetente, destinatarios = linha[10:].strip(), []
                self.responde('250 OK')
            elif linha.upper().startswith('RCPT TO:'):
                destinatarios.append(linha[8:].strip())
                self.responde('250 OK')
            elif comando == 'DATA':
                self.responde('354 Fim com <CRLF>.<CRLF>')
                self.guarda(remetente, destinatarios)
                self.responde('250 OK')
            elif comando in ('RSET', 'NOOP'):
                self.responde('250 OK')
            elif comando == 'QUIT':
                self.responde('221 Tchau')
                return
            else:
                self.responde('502 Comando nao implementado')

    def guarda(self, remetente, destinatarios):
        linhas = []
        for bruta in self.rfile:
            if bruta.rstrip(b'\r\n') == b'.':
                break
            linhas.append(bruta[1:] if bruta.startswith(b'..') else bruta)
        envelope = 'X-Envelope-From: %s\r\nX-Envelope-To: %s\r\n' % (remetente, ', '.join(destinatarios))
        with open(os.path.join(PASTA, '%d.eml' % next(numeros)), 'wb') as f:
            f.write(envelope.encode('ascii') + b''.join(linhas))


if __name__ == '__main__':
    PASTA = sys.argv[2]
    os.makedirs(PASTA, exist_ok=True)
    socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[1])), Sessao).serve_forever()
