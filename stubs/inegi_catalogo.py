#!/usr/bin/env python3
"""Stand-in for INEGI's geostatistical catalogue web service, which this machine cannot reach.

Serves the look-ups that INEGI_DAL makes, under /wscatgeo/, from inegi_catalogo.json beside this
file (real state and municipality keys and names, a few of each):
  mgee                          every state
  mgee/{cve_agee}               one state
  mgee/buscar/{nombre}          states whose name contains nombre, ignoring case
  mgem/{cve_agee}               the state's municipalities
  mgem/{cve_agee}/{cve_agem}    one municipality
  mgem/buscar/{nombre}/{cve_agee}  the state's municipalities whose name contains nombre
Each answer is {"datos": [...], "numReg": n}. Usage: inegi_catalogo.py [port], 8091 by default.
"""
import json, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlparse

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'inegi_catalogo.json'), encoding='utf-8') as f:
    ESTADOS = json.load(f)['estados']


def estado(e):
    return {'cvegeo': e['cve_agee'], 'cve_agee': e['cve_agee'], 'nomgeo': e['nomgeo']}


def municipios(cve_agee):
    return [{'cvegeo': e['cve_agee'] + m['cve_agem'], 'cve_agee': e['cve_agee'], 'cve_agem': m['cve_agem'], 'nomgeo': m['nomgeo']}
            for e in ESTADOS if e['cve_agee'] == cve_agee for m in e['municipios']]


def contiene(nombre, texto):
    return nombre.casefold() in texto.casefold()


def consultar(partes):
    if partes[:1] == ['mgee']:
        if len(partes) == 1:
            return [estado(e) for e in ESTADOS]
        if len(partes) == 3 and partes[1] == 'buscar':
            return [estado(e) for e in ESTADOS if contiene(partes[2], e['nomgeo'])]
        if len(partes) == 2:
            return [estado(e) for e in ESTADOS if e['cve_agee'] == partes[1]]
    if partes[:1] == ['mgem']:
        if len(partes) == 4 and partes[1] == 'buscar':
            return [m for m in municipios(partes[3]) if contiene(partes[2], m['nomgeo'])]
        if len(partes) == 2:
            return municipios(partes[1])
        if len(partes) == 3:
            return [m for m in municipios(partes[1]) if m['cve_agem'] == partes[2]]
    return None


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        partes = [unquote(p) for p in urlparse(self.path).path.split('/') if p]
        datos = consultar(partes[1:]) if partes[:1] == ['wscatgeo'] else None
        cuerpo = json.dumps({'datos': datos or [], 'numReg': len(datos or [])}, ensure_ascii=False).encode('utf-8')
        self.send_response(404 if datos is None else 200)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.send_header('Content-Length', str(len(cuerpo)))
        self.end_headers()
        self.wfile.write(cuerpo)

    def log_message(self, *args):
        pass


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 8091), Handler).serve_forever()
