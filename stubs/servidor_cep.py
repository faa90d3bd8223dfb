#!/usr/bin/env python3
"""Stand-in for the address look-up services that RENVAVEX asks by CEP (they are out in the world and this
machine has no network): the Correios page (buscacep.correios.com.br) and the GrepCEP web service
(grepcep.com). It runs as an HTTP proxy on 127.0.0.1, so the code keeps its own URLs and is pointed here by a
proxy setting. Answers come from stubs/enderecos.csv, in the shapes the code parses. A CONNECT (https, as
ViaCEP uses) gets no tunnel, as when offline.

    python3 stubs/servidor_cep.py PORTA
"""
import csv
import os
import sys
from html import escape
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

ARQUIVO = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'enderecos.csv')


def enderecos(cep, fonte):
    with open(ARQUIVO, encoding='utf-8') as f:
        return [e for e in csv.DictReader(f, delimiter=';')
                if e['cep'] == cep.replace('-', '') and fonte in e['fontes'].split()]


def pagina_correios(cep):
    celulas = (('logradouro', 268), ('bairro', 140), ('cidade', 140), ('uf', 25), ('cep', 65))
    linhas = ''.join(
        '<tr bgcolor="#ECF3F6" onclick="javascript:detalhaCep();">'
        + ''.join('<td width="%d" style="padding: 2px">%s</td>' % (largura, escape(e[campo]))
                  for campo, largura in celulas)
        + '</tr>\n' for e in enderecos(cep, 'correios'))
    return ('<html><head><title>Busca CEP - Endereço</title></head><body>'
            '<table border="0" cellspacing="1" cellpadding="5" bgcolor="gray">\n%s</table></body></html>' % linhas)


def xml_grepcep(cep):
    achados = enderecos(cep, 'grepcep')
    ceps = ''.join(
        '<cep><bairro>%s</bairro><cidade>%s</cidade><estado>%s</estado><logradouro>%s</logradouro><cep>%s</cep></cep>'
        % tuple(escape(e[c]) for c in ('bairro', 'cidade', 'estado', 'logradouro', 'cep')) for e in achados)
    codigo, descricao = ('0', 'Sucesso') if achados else ('-1', 'CEP nao encontrado')
    return ('<?xml version="1.0" encoding="UTF-8"?><obterEnderecoCepResponse><return>'
            '<responseCode>%s</responseCode><responseDescription>%s</responseDescription>%s'
            '</return></obterEnderecoCepResponse>' % (codigo, descricao, ceps))


class Proxy(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        consulta = {k: v[0] for k, v in parse_qs(url.query).items()}
        if url.hostname == 'www.buscacep.correios.com.br':
            self.responde(200, 'text/html; charset=utf-8', pagina_correios(consulta.get('relaxation', '')).encode('utf-8'))
        elif url.hostname == 'grepcep.com':
            self.responde(200, 'text/xml; charset=utf-8', xml_grepcep(consulta.get('cep', '')).encode('utf-8'))
        else:
            self.responde(404, 'text/plain', b'host desconhecido')

    def do_CONNECT(self):
        self.responde(502, 'text/plain', b'sem tunel')

    def log_message(self, *args):
        pass

    def responde(self, codigo, tipo, corpo):
        self.send_response(codigo)
        self.send_header('Content-Type', tipo)
        self.send_header('Content-Length', str(len(corpo)))
        self.end_headers()
        self.wfile.write(corpo)


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Proxy).serve_forever()
