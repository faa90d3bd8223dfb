#!/usr/bin/env python3
"""Stand-in for the RENVAVEX time service (the SOAP 1.1 service IMEEP behind ParametrosGlobaisDomain.EnderecoWebservice,
out in the world). It answers the three operations with the time at the moment of the request:
DataHoraAtual (this machine's local time), DataHoraUtcAtual (UTC) and DataHoraAtualComFusoHorario(fusoHorario)
(UTC moved by that many hours). Listens on 127.0.0.1, on any path.

    python3 stubs/servidor_hora.py PORTA
"""
import sys
import xml.etree.ElementTree as ET
from datetime import datetime, timedelta, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

TEMPURI = 'http://tempuri.org/'


def resultado(operacao, corpo):
    agora = datetime.now(timezone.utc)
    if operacao == 'DataHoraAtual':
        return agora.astimezone().isoformat()
    if operacao == 'DataHoraUtcAtual':
        return agora.strftime('%Y-%m-%dT%H:%M:%S.%fZ')
    if operacao == 'DataHoraAtualComFusoHorario':
        fuso = int(ET.fromstring(corpo).find('.//{%s}fusoHorario' % TEMPURI).text)
        return (agora + timedelta(hours=fuso)).strftime('%Y-%m-%dT%H:%M:%S.%f')
    return None


class ServicoHora(BaseHTTPRequestHandler):
    def do_POST(self):
        corpo = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        operacao = self.headers.get('SOAPAction', '').strip('"').rsplit('/', 1)[-1]
        valor = resultado(operacao, corpo)
        if valor is None:
            resposta = ('<s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/"><s:Body><s:Fault>'
                        '<faultcode>s:Client</faultcode><faultstring>Operacao desconhecida</faultstring>'
                        '</s:Fault></s:Body></s:Envelope>')
            codigo = 500
        else:
            resposta = ('<s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/"><s:Body>'
                        '<{0}Response xmlns="{1}"><{0}Result>{2}</{0}Result></{0}Response>'
                        '</s:Body></s:Envelope>'.format(operacao, TEMPURI, valor))
            codigo = 200
        dados = resposta.encode('utf-8')
        self.send_response(codigo)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(dados)))
        self.end_headers()
        self.wfile.write(dados)

    def log_message(self, *args):
        pass


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), ServicoHora).serve_forever()
