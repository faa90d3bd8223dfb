#!/usr/bin/env python3
"""Stand-in for SQL Server (the database of RENVAVEX.Repositorio, which can't be had here). Listens on 127.0.0.1 and
speaks the part of TDS 7.4 that Mono's SqlClient uses for the data layer: pre-login (no encryption), login (any user
and password), SQL batches, RPC sp_executesql with its parameters, transactions (begin, commit, rollback) and SQL
errors as ERROR tokens. Each database is one SQLite file in PASTA (NAME.db): the statements on databases
(db_id/sys.databases, serverproperty, create/alter/drop database) are answered here, every other statement is handed
on to SQLite, translated only where SQLite reads SQL Server's form otherwise.

    python3 stubs/servidor_sqlserver.py PORTA PASTA
"""
import datetime
import decimal
import os
import re
import socketserver
import sqlite3
import struct
import sys

COLACAO = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS
TAMANHO_PACOTE = 4096
DIA_ZERO_DATETIME = datetime.datetime(1900, 1, 1)
DIA_ZERO_DATETIME2 = datetime.date(1, 1, 1)

# Números de erro do SQL Server para as mensagens do SQLite.
ERROS = [('no such table', 208), ('no such column', 207), ('UNIQUE constraint failed', 2627),
         ('conflicted with the', 547), ('NOT NULL constraint failed', 515), ('already exists', 2714)]

CHAVE_ESTRANGEIRA = re.compile(r'ALTER\s+TABLE\s+\[(\w+)\]\s+ADD\s+CONSTRAINT\s+\[([^\]]+)\]\s+FOREIGN\s+KEY\s+'
                               r'\(\[(\w+)\]\)\s+REFERENCES\s+\[(\w+)\]\s+\(\[(\w+)\]\)', re.I)
GATILHOS = ['CREATE TRIGGER [{1}.' + acao + '] BEFORE ' + acao + ' ON [{0}] WHEN NEW.[{2}] IS NOT NULL AND NOT EXISTS '
            '(SELECT 1 FROM [{3}] WHERE [{4}] = NEW.[{2}]) BEGIN SELECT RAISE(ABORT, \'The ' + acao +
            ' statement conflicted with the FOREIGN KEY constraint "{1}".\'); END' for acao in ('INSERT', 'UPDATE')] + [
    'CREATE TRIGGER [{1}.DELETE] BEFORE DELETE ON [{3}] WHEN EXISTS (SELECT 1 FROM [{0}] WHERE [{2}] = OLD.[{4}]) '
    'BEGIN SELECT RAISE(ABORT, \'The DELETE statement conflicted with the REFERENCE constraint "{1}".\'); END']
TOKENS = re.compile(r"N?'(?:[^']|'')*'|\[[^\]]*\]|0x[0-9A-Fa-f]*|@@?\w+|\w+|\s+|.", re.S)
INICIO_DE_COMANDO = ('SELECT', 'INSERT', 'UPDATE', 'DELETE', 'CREATE', 'ALTER', 'DROP', 'DECLARE', 'IF', 'EXEC')


class ErroSql(Exception):
    def __init__(self, numero, mensagem, classe=16):
        super().__init__(mensagem)
        self.numero, self.classe = numero, classe


# Tipos gravados no SQLite: decimal como texto (afinidade NUMERIC), data e hora em texto ISO de largura fixa.
sqlite3.register_adapter(decimal.Decimal, str)
sqlite3.register_adapter(datetime.datetime, lambda d: d.strftime('%Y-%m-%d %H:%M:%S.%f'))
# Lidos de volta pelo tipo declarado da coluna (o CREATE TABLE traduzido guarda a escala do decimal no nome do tipo).
sqlite3.register_converter('bit', lambda b: float(b) != 0)
for _tipo in ('datetime', 'datetime2'):
    sqlite3.register_converter(_tipo, lambda b: datetime.datetime.fromisoformat(b.decode()))
for _escala in range(39):
    sqlite3.register_converter('decimal_%d' % _escala,
                               lambda b, e=_escala: decimal.Decimal(b.decode()).quantize(decimal.Decimal(1).scaleb(-e)))


# ----------------------------------------------------------------------------------------------- escrita dos tokens
def b_varchar(texto):
    return bytes([len(texto)]) + texto.encode('utf-16-le')


def us_varchar(texto):
    return struct.pack('<H', len(texto)) + texto.encode('utf-16-le')


def envchange(tipo, novo, antigo):
    corpo = bytes([tipo]) + novo + antigo
    return b'\xE3' + struct.pack('<H', len(corpo)) + corpo


def done(token, status, contagem, comando=0):
    return bytes([token]) + struct.pack('<HHQ', status | (0x10 if contagem >= 0 else 0), comando, max(contagem, 0))


def erro(ex):
    corpo = struct.pack('<iBB', ex.numero, 1, ex.classe) + us_varchar(str(ex)) + b_varchar('RENVAVEX') + b_varchar('') \
        + struct.pack('<i', 1)
    return b'\xAA' + struct.pack('<H', len(corpo)) + corpo


def plp(dados):
    if dados is None:
        return b'\xFF' * 8
    return struct.pack('<Q', len(dados)) + (struct.pack('<I', len(dados)) + dados if dados else b'') + b'\0\0\0\0'


def tipo_da_coluna(valores):
    """Tipo SQL Server de uma coluna do resultado, pelo que ela leu (bool de bit, Decimal de decimal, ...)."""
    presentes = [v for v in valores if v is not None]
    if not presentes:
        return 'nvarchar', 0
    v = presentes[0]
    if isinstance(v, bool):
        return 'bit', 0
    if isinstance(v, int):
        return ('int' if all(-2 ** 31 <= x < 2 ** 31 for x in presentes) else 'bigint'), 0
    if isinstance(v, float):
        return 'float', 0
    if isinstance(v, decimal.Decimal):
        return 'decimal', max(-x.as_tuple().exponent for x in presentes)
    if isinstance(v, datetime.datetime):
        return 'datetime', 0
    if isinstance(v, bytes):
        return 'varbinary', 0
    return 'nvarchar', 0


def metadados(nome, tipo, escala):
    info = {'int': b'\x26\x04', 'bigint': b'\x26\x08', 'bit': b'\x68\x01', 'float': b'\x6D\x08',
            'decimal': bytes([0x6A, 17, 38, escala]), 'datetime': b'\x6F\x08',
            'nvarchar': b'\xE7\xFF\xFF' + COLACAO, 'varbinary': b'\xA5\xFF\xFF'}[tipo]
    return struct.pack('<IH', 0, 0x0001) + info + b_varchar(nome)


def valor(v, tipo, escala):
    if v is None:
        return plp(None) if tipo in ('nvarchar', 'varbinary') else b'\0'
    if tipo == 'int':
        return b'\x04' + struct.pack('<i', v)
    if tipo == 'bigint':
        return b'\x08' + struct.pack('<q', v)
    if tipo == 'bit':
        return b'\x01' + bytes([1 if v else 0])
    if tipo == 'float':
        return b'\x08' + struct.pack('<d', v)
    if tipo == 'decimal':
        inteiro = int(decimal.Decimal(v).scaleb(escala).to_integral_value())
        return bytes([17, 1 if inteiro >= 0 else 0]) + abs(inteiro).to_bytes(16, 'little')
    if tipo == 'datetime':
        meia_noite = datetime.datetime.combine(v.date(), datetime.time())
        tiques = round((v - meia_noite).total_seconds() * 300)
        return b'\x08' + struct.pack('<iI', (meia_noite - DIA_ZERO_DATETIME).days, tiques)
    if tipo == 'varbinary':
        return plp(bytes(v))
    return plp(str(v).encode('utf-16-le'))


def resultado(nomes, linhas):
    """COLMETADATA e as linhas (ROW) de um conjunto de resultados."""
    tipos = [tipo_da_coluna([linha[i] for linha in linhas]) for i in range(len(nomes))]
    saida = b'\x81' + struct.pack('<H', len(nomes)) + b''.join(metadados(n, *t) for n, t in zip(nomes, tipos))
    for linha in linhas:
        saida += b'\xD1' + b''.join(valor(v, *t) for v, t in zip(linha, tipos))
    return saida


# ------------------------------------------------------------------------------------------ leitura dos parâmetros
class Leitor:
    def __init__(self, dados, posicao=0):
        self.dados, self.posicao = dados, posicao

    def le(self, n):
        self.posicao += n
        return self.dados[self.posicao - n:self.posicao]

    def num(self, formato):
        return struct.unpack(formato, self.le(struct.calcsize(formato)))[0]

    def texto(self, caracteres):
        return self.le(2 * caracteres).decode('utf-16-le')

    def plp(self):
        total = self.num('<Q')
        if total == 0xFFFFFFFFFFFFFFFF:
            return None
        partes = []
        while True:
            pedaco = self.num('<I')
            if not pedaco:
                return b''.join(partes)
            partes.append(self.le(pedaco))

    def parametro(self):
        """Um parâmetro do RPC: nome, status, TYPE_INFO e valor, como o SqlClient os escreve."""
        nome = self.texto(self.num('<B'))
        self.le(1)
        tipo = self.num('<B')
        if tipo in (0x26, 0x68, 0x6D, 0x6F):  # INTN, BITN, FLTN, DATETIMN
            self.le(1)
            dados = self.le(self.num('<B'))
            if not dados:
                return nome, None
            if tipo == 0x26:
                return nome, int.from_bytes(dados, 'little', signed=len(dados) > 1)
            if tipo == 0x68:
                return nome, dados != b'\0'
            if tipo == 0x6D:
                return nome, struct.unpack('<d' if len(dados) == 8 else '<f', dados)[0]
            dias, tiques = struct.unpack('<iI', dados)
            return nome, DIA_ZERO_DATETIME + datetime.timedelta(days=dias, seconds=tiques / 300)
        if tipo in (0x6A, 0x6C):  # DECIMALN, NUMERICN
            _, _, escala = self.le(3)
            dados = self.le(self.num('<B'))
            if not dados:
                return nome, None
            return nome, decimal.Decimal(int.from_bytes(dados[1:], 'little') * (1 if dados[0] else -1)).scaleb(-escala)
        if tipo == 0x2A:  # DATETIME2N
            escala = self.num('<B')
            dados = self.le(self.num('<B'))
            if not dados:
                return nome, None
            dia = DIA_ZERO_DATETIME2 + datetime.timedelta(days=int.from_bytes(dados[-3:], 'little'))
            segundos = int.from_bytes(dados[:-3], 'little') / 10 ** escala
            return nome, datetime.datetime.combine(dia, datetime.time()) + datetime.timedelta(seconds=segundos)
        if tipo in (0xE7, 0xA5):  # NVARCHAR, VARBINARY
            maximo = self.num('<H')
            if tipo == 0xE7:
                self.le(5)  # colação
            if maximo == 0xFFFF:
                dados = self.plp()
            else:
                tamanho = self.num('<H')
                dados = None if tamanho == 0xFFFF else self.le(tamanho)
            return nome, dados.decode('utf-16-le') if dados is not None and tipo == 0xE7 else dados
        raise ErroSql(8016, 'Tipo de parâmetro 0x%02X não suportado por este stand-in.' % tipo)


# ------------------------------------------------------------------------------------------- tradução para SQLite
def divide(sql):
    """Separa um lote T-SQL em comandos: em ';' e onde uma linha começa, fora de parênteses, com outro comando."""
    comandos, atual, profundidade, anterior = [], [], 0, ''
    tokens = TOKENS.findall(sql)
    for i, token in enumerate(tokens):
        profundidade += (token == '(') - (token == ')')
        novo = token.endswith('\n') and profundidade == 0 and i + 1 < len(tokens) and \
            tokens[i + 1].upper() in INICIO_DE_COMANDO and anterior.upper() not in ('UNION', 'ALL', 'EXCEPT')
        if token == ';' or novo:
            comandos.append(''.join(atual))
            atual = []
        if token != ';':
            atual.append(token)
        if not token.isspace():
            anterior = token
    comandos.append(''.join(atual))
    return [c.strip() for c in comandos if c.strip()]


def traduz(sql):
    """Traduz as formas do SQL Server que o SQLite lê de outro jeito; o resto passa como está."""
    tokens = TOKENS.findall(sql)
    saida, limites, profundidade, i = [], [], 0, 0
    while i < len(tokens):
        t = tokens[i]
        seguinte = ''.join(tokens[i + 1:i + 6]).replace(' ', '')
        if t.upper() == '[DBO]' and tokens[i + 1:i + 2] == ['.']:
            i += 2
            continue
        topo = re.match(r'\((\d+|@\w+)\)', seguinte) if t.upper() == 'TOP' else None
        if topo or (t == '(' and seguinte.upper().startswith('MAX)')):  # TOP (n) vira LIMIT n; (max) sai
            if topo:
                limites.append((profundidade, topo.group(1)))
            while tokens[i] != ')':
                i += 1
            i += 1
            continue
        if t == '(':
            profundidade += 1
        elif t == ')':
            profundidade -= 1
            while limites and limites[-1][0] > profundidade:
                saida.append(' LIMIT %s' % limites.pop()[1])
        if t.startswith("N'"):
            t = t[1:]
        elif t.lower().startswith('0x'):
            t = "X'%s'" % t[2:]
        elif t.upper() == '@@ROWCOUNT':
            t = 'changes()'
        elif t.lower() == 'scope_identity':
            t = 'last_insert_rowid'
        saida.append(t)
        i += 1
    while limites:
        saida.append(' LIMIT %s' % limites.pop()[1])
    # O INTO do INSERT e o FROM do DELETE são opcionais no SQL Server.
    texto = re.sub(r'^INSERT\s+(?!INTO\b)', 'INSERT INTO ', ''.join(saida), flags=re.I)
    texto = re.sub(r'^DELETE\s+(?!FROM\b)', 'DELETE FROM ', texto, flags=re.I)
    if re.match(r'CREATE\s+TABLE', texto, re.I):
        texto = re.sub(r'(\]\s+)\[(\w+)\]', r'\1\2', texto)
        texto = re.sub(r'\bdecimal\s*\(\s*\d+\s*,\s*(\d+)\s*\)', r'decimal_\1', texto, flags=re.I)
        texto, identidade = re.subn(r'\bint\s+NOT\s+NULL\s+IDENTITY\b', 'INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT',
                                    texto, flags=re.I)
        if identidade:
            texto = re.sub(r',\s*CONSTRAINT\s+\[[^\]]*\]\s+PRIMARY\s+KEY\s*\([^)]*\)', '', texto, flags=re.I)
    # No SQL Server o nome do índice vale por tabela; no SQLite, pelo banco.
    return re.sub(r'^(CREATE\s+(?:UNIQUE\s+)?INDEX\s+)\[([^\]]+)\](\s+ON\s+)\[([^\]]+)\]', r'\1[\4.\2]\3[\4]', texto,
                  flags=re.I)


def itens_do_select(sql):
    """Os itens da lista do SELECT de fora, para achar as colunas que ele converte em bit."""
    itens, atual, profundidade, dentro = [], '', 0, False
    for token in TOKENS.findall(sql):
        if profundidade == 0 and token.upper() in ('SELECT', 'FROM'):
            if dentro:
                break
            dentro = True
            continue
        profundidade += (token == '(') - (token == ')')
        if profundidade == 0 and token == ',':
            itens.append(atual)
            atual = ''
        else:
            atual += token
    return itens + [atual]


# ------------------------------------------------------------------------------------------------------ a sessão
class Sessao(socketserver.BaseRequestHandler):
    def handle(self):
        self.banco, self.sqlite, self.transacao, self.numero_transacao = None, None, None, 0
        try:
            while True:
                tipo, dados = self.recebe()
                if tipo == 0x12:
                    self.envia(self.pre_login())
                elif tipo == 0x10:
                    if not self.login(dados):
                        return
                elif tipo in (0x01, 0x03, 0x0E):
                    leitor = Leitor(dados, struct.unpack_from('<I', dados)[0])  # depois do ALL_HEADERS
                    if tipo == 0x01:
                        self.envia(self.lote(leitor.texto((len(dados) - leitor.posicao) // 2)))
                    else:
                        self.envia(self.rpc(leitor) if tipo == 0x03 else self.transacao_pedida(leitor))
                elif tipo == 0x06:
                    self.envia(done(0xFD, 0x20, -1))
        except ConnectionError:
            pass
        finally:
            if self.sqlite:
                self.sqlite.close()

    def recebe(self):
        dados = b''
        while True:
            cabecalho = self.recebe_exato(8)
            tipo, status, tamanho = cabecalho[0], cabecalho[1], struct.unpack('>H', cabecalho[2:4])[0]
            dados += self.recebe_exato(tamanho - 8)
            if status & 0x01:
                return tipo, dados

    def recebe_exato(self, n):
        dados = b''
        while len(dados) < n:
            parte = self.request.recv(n - len(dados))
            if not parte:
                raise ConnectionError
            dados += parte
        return dados

    def envia(self, dados):
        pedacos = [dados[i:i + TAMANHO_PACOTE - 8] for i in range(0, len(dados), TAMANHO_PACOTE - 8)] or [b'']
        for numero, pedaco in enumerate(pedacos, 1):
            status = 0x01 if numero == len(pedacos) else 0x00
            self.request.sendall(struct.pack('>BBHHBB', 0x04, status, len(pedaco) + 8, 0x33, numero % 256, 0) + pedaco)

    @staticmethod
    def pre_login():
        opcoes = [(0x00, bytes([11, 0, 0x08, 0x34, 0, 0])), (0x01, b'\x02'), (0x02, b'\x00'), (0x04, b'\x00')]
        posicao, cabecalho, corpo = 5 * len(opcoes) + 1, b'', b''
        for opcao, valor_opcao in opcoes:
            cabecalho += struct.pack('>BHH', opcao, posicao + len(corpo), len(valor_opcao))
            corpo += valor_opcao
        return cabecalho + b'\xFF' + corpo

    def login(self, dados):
        deslocamento, caracteres = struct.unpack_from('<HH', dados, 68)
        banco = dados[deslocamento:deslocamento + 2 * caracteres].decode('utf-16-le') or 'master'
        if banco.lower() != 'master' and not os.path.exists(self.arquivo(banco)):
            self.envia(erro(ErroSql(4060, 'Cannot open database "%s" requested by the login. The login failed.' % banco,
                                    11)) + done(0xFD, 0x02, -1))
            return False
        self.banco = banco
        if banco.lower() != 'master':
            self.sqlite = sqlite3.connect(self.arquivo(banco), timeout=30, isolation_level=None,
                                          detect_types=sqlite3.PARSE_DECLTYPES)
        ack = b'\x01' + bytes([0x74, 0x00, 0x00, 0x04]) + b_varchar('Microsoft SQL Server') + bytes([11, 0, 0x08, 0x34])
        self.envia(envchange(1, b_varchar(banco), b_varchar('master'))
                   + envchange(7, bytes([5]) + COLACAO, b'\0')
                   + b'\xAD' + struct.pack('<H', len(ack)) + ack
                   + envchange(4, b_varchar(str(TAMANHO_PACOTE)), b_varchar(str(TAMANHO_PACOTE)))
                   + done(0xFD, 0, -1))
        return True

    @staticmethod
    def arquivo(banco):
        return os.path.join(PASTA, banco + '.db')

    def transacao_pedida(self, leitor):
        pedido = leitor.num('<H')
        if pedido == 5:  # TM_BEGIN_XACT
            self.numero_transacao += 1
            self.transacao = struct.pack('<Q', self.numero_transacao)
            self.sqlite.execute('BEGIN')
            return envchange(8, b'\x08' + self.transacao, b'\0') + done(0xFD, 0, -1)
        if pedido in (7, 8):  # TM_COMMIT_XACT, TM_ROLLBACK_XACT
            anterior, self.transacao = self.transacao or b'\0' * 8, None
            if self.sqlite.in_transaction:
                self.sqlite.execute('COMMIT' if pedido == 7 else 'ROLLBACK')
            return envchange(9 if pedido == 7 else 10, b'\0', b'\x08' + anterior) + done(0xFD, 0, -1)
        return erro(ErroSql(8522, 'Pedido de transação %d não suportado por este stand-in.' % pedido)) \
            + done(0xFD, 0x02, -1)

    def rpc(self, leitor):
        tamanho = leitor.num('<H')
        procedimento = leitor.num('<H') if tamanho == 0xFFFF else leitor.texto(tamanho)
        leitor.le(2)
        try:
            if procedimento not in (10, 'sp_executesql'):
                raise ErroSql(2812, "Could not find stored procedure '%s'." % procedimento)
            parametros = []
            while leitor.posicao < len(leitor.dados):
                parametros.append(leitor.parametro())
        except ErroSql as ex:
            return erro(ex) + done(0xFE, 0x02, -1)
        valores = {nome.lstrip('@'): v for nome, v in parametros[2:]}
        return self.lote(parametros[0][1], valores, 0xFF) + b'\x79' + struct.pack('<i', 0) + done(0xFE, 0, -1)

    def lote(self, sql, parametros=None, token_done=0xFD):
        """Executa os comandos de um lote: cada um com seu resultado e seu DONE; para no primeiro erro."""
        saida = b''
        for comando in divide(sql):
            try:
                nomes, linhas, contagem = self.executa(comando, parametros or {})
            except ErroSql as ex:
                return saida + erro(ex) + done(token_done, 0x02, -1)
            except sqlite3.Error as ex:
                numero = next((n for texto, n in ERROS if texto in str(ex)), 50000)
                return saida + erro(ErroSql(numero, str(ex))) + done(token_done, 0x02, -1)
            if nomes is None:
                saida += done(token_done, 0x01, contagem)
            else:
                saida += resultado(nomes, linhas) + done(token_done, 0x01, len(linhas), 0xC1)
        return saida + (done(0xFD, 0, -1) if token_done == 0xFD else b'')

    def executa(self, comando, parametros):
        """Executa um comando: (nomes das colunas, linhas, contagem). Os de banco de dados são respondidos aqui."""
        minusculo = comando.lower()
        if 'db_id(' in minusculo or 'sys.databases' in minusculo:
            nome = re.search(r"N?'((?:[^']|'')*)'", comando).group(1)
            return [''], [(1 if os.path.exists(self.arquivo(nome)) else 0,)], -1
        if 'serverproperty(' in minusculo:
            return ([''], [(3,)], -1) if minusculo.startswith('select') else (None, None, -1)  # 3: Enterprise
        banco = re.match(r'(create|drop|alter)\s+database\s+\[?([^\]\s;]+)', comando, re.I)
        if banco:
            caminho, acao = self.arquivo(banco.group(2)), banco.group(1).lower()
            if acao == 'create':
                if os.path.exists(caminho):
                    raise ErroSql(1801, "Database '%s' already exists." % banco.group(2))
                sqlite3.connect(caminho).close()
            elif acao == 'drop':
                if not os.path.exists(caminho):
                    raise ErroSql(3701, "Cannot drop the database '%s', because it does not exist." % banco.group(2))
                os.remove(caminho)
            return None, None, -1
        if self.sqlite is None:
            raise ErroSql(208, "Invalid object name in database '%s'." % self.banco)
        sql = traduz(comando)
        chave = CHAVE_ESTRANGEIRA.match(sql)
        if chave:  # o SQLite não acrescenta chaves estrangeiras a uma tabela pronta: gatilhos fazem a conferência
            for gatilho in GATILHOS:
                self.sqlite.execute(gatilho.format(*chave.groups()))
            return None, None, -1
        cursor = self.sqlite.execute(sql, parametros)
        if cursor.description is None:
            return None, None, cursor.rowcount
        bits = [i for i, item in enumerate(itens_do_select(sql)) if re.search(r'\bas\s+bit\s*\)', item, re.I)]
        linhas = [tuple(bool(v) if i in bits and v is not None else v for i, v in enumerate(linha))
                  for linha in cursor.fetchall()]
        return [d[0] for d in cursor.description], linhas, -1


if __name__ == '__main__':
    PASTA = sys.argv[2]
    os.makedirs(PASTA, exist_ok=True)
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[1])), Sessao).serve_forever()
