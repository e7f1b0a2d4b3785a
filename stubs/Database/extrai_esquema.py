#!/usr/bin/env python3
# Tool for the database stand-in: lists the tables and columns that the data layer's SQL names
# (Persistencia/src's SqlClient and PesquisaDAL files, the other parts' SqlClient files) and types each
# column from how the code writes it (SqlDbType of the parameter that fills it) or reads it (Convert.ToX / X.Parse of reader["col"]).
# Prints T-SQL DDL for every table but those named as arguments. Persistencia/sql/010_tabelas.sql
# is its output (below a 3-line header) for the arguments:
#   Empresas Filiais FiliaisEstados Usuarios RegrasSeguranca Menus MenusItens Clifor Produtos
#   ProdutosFiliais Logg INFORMATION_SCHEMA sys PesquisaDAL ProdutosDisponiveis
#   ProdutosDisponiveisFiliais ProdutosDisponiveisCCustos
# (tables of 001_nucleo.sql and views of 020_visoes.sql, and names that are no tables).
import re, sys, os, collections

RAIZ = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', '..')
PASTAS = ['Persistencia/src', 'Servico/src', 'TortaVio/src', 'Relatorio/src']

PALAVRAS = set('''select from where and or not in is null as on join inner left right outer full cross insert into values update
set delete top distinct order by group having union all exists case when then else end like between asc desc with nolock readuncommitted rowlock updlock holdlock
count sum max min avg isnull coalesce convert cast getdate rtrim ltrim upper lower substring len charindex replace round
abs floor ceiling dateadd datediff datepart year month day scope_identity output inserted deleted bigint int varchar
nvarchar char nchar decimal numeric float date datetime bit money text declare begin if exec go offset rows fetch next only
over partition row_number newid format str left right stuff for xml path cross apply pivot merge using matched by target
source tran transaction commit rollback nocount table create alter add drop column index primary key identity default
constraint references foreign unique clustered nonclustered check collate escape some any true false concat trim iif
replicate space nullif try_convert try_cast smallint tinyint real image varbinary uniqueidentifier time datetime2 max
'''.split())

lit_re = re.compile(r'\$?@"(?:[^"]|"")*"|\$?"(?:[^"\\\n]|\\.)*"')
tok_re = re.compile(r"'(?:[^']|'')*'|\[[^\]]+\]|@@?\w+|\w+|[(),.=*]")
read_re = re.compile(r'(Convert\s*\.\s*To(\w+)|(\w+)\s*\.\s*Parse|\((bool|int|long|decimal|double|DateTime|byte\[\]|string)\))\s*\(?\s*\w+\s*\[\s*"(\w+)"\s*\]')
get_re = re.compile(r'\.Get(Int32|Int64|Int16|Decimal|Double|DateTime|Boolean|String|Byte)\s*\(\s*\w+\.GetOrdinal\(\s*"(\w+)"')
add_re = re.compile(r'Add\(\s*"@(\w+)"\s*,\s*(?:System\.Data\.)?SqlDbType\.(\w+)(?:\s*,\s*(\d+))?')
parm_re = re.compile(r'new\s+(?:Microsoft\.Data\.SqlClient\.)?SqlParameter\(\s*"@(\w+)"\s*,\s*(?:System\.Data\.)?SqlDbType\.(\w+)(?:\s*,\s*(\d+))?')

tabelas = collections.OrderedDict()     # lower -> (Name, OrderedDict lower col -> Name)
identidade = {}
inseridas = collections.defaultdict(set)    # columns named in the tables' INSERT lists
tipo_param = {}                         # lower param -> (type, size)
tipo_leitura = collections.defaultdict(collections.Counter)

def literal(s):
    verb = s.startswith('@') or s.startswith('$@')
    body = s[s.index('"') + 1:-1]
    if verb:
        return body.replace('""', '"')
    body = body.replace('\\r', ' ').replace('\\n', ' ').replace('\\t', ' ').replace('\\"', '"')
    return re.sub(r'\{[^{}]*\}', ' X ', body) if s.startswith('$') else body

def nome(t):
    return t[1:-1] if t.startswith('[') else t

def melhor(novo, atual):
    # the spelling that starts with a capital, is not all capitals and has more capitals names it
    chave = lambda x: (x[0].isupper(), not x.isupper(), sum(ch.isupper() for ch in x))
    return chave(novo) > chave(atual)

def tabela(n):
    k = n.lower()
    if k not in tabelas:
        tabelas[k] = (n, collections.OrderedDict())
    elif melhor(n, tabelas[k][0]):
        tabelas[k] = (n, tabelas[k][1])
    return tabelas[k]

def coluna(tab, c):
    if not re.match(r'^[A-Za-z_]\w*$', c) or c.lower() in PALAVRAS:
        return
    cols = tabela(tab)[1]
    if c.lower() not in cols or melhor(c, cols[c.lower()]):
        cols[c.lower()] = c

def trechos(codigo):
    # C# statements (split at ; outside string literals) with string literals; consecutive ones are
    # joined (query += "..." lines)
    atual, lits, texto = [], [], []
    for m in re.finditer(r'\$?@"(?:[^"]|"")*"|\$?"(?:[^"\\\n]|\\.)*"|;|[^;"$@]+|.', codigo, re.S):
        pedaco = m.group(0)
        if pedaco == ';':
            st = ''.join(texto)
            if not re.search(r'Exception\(|AdicionaErro|MessageBox|Console\.Write', st) and lits:
                atual.append(' '.join(literal(l) for l in lits))
            elif atual:
                yield ' '.join(atual)
                atual = []
            lits, texto = [], []
        else:
            texto.append(pedaco)
            if lit_re.fullmatch(pedaco):
                lits.append(pedaco)
    if atual:
        yield ' '.join(atual)

def analisar(sql):
    toks = [t for t in tok_re.findall(sql)]
    low = [nome(t).lower() for t in toks]
    aliases = {}
    tabs = []
    n = len(toks)
    def ident(i):
        return i < n and re.match(r'^(\[[^\]]+\]|[A-Za-z_]\w*)$', toks[i]) and low[i] not in PALAVRAS
    def nome_tab(i):
        # dbo.X / [dbo].[X]
        if i + 2 < n and nome(low[i]) == 'dbo' and toks[i + 1] == '.':
            i += 2
        return (nome(toks[i]), i) if ident(i) or (i < n and toks[i].startswith('[')) else (None, i)
    for i, t in enumerate(low):
        if t in ('from', 'join', 'into', 'update') and i + 1 < n:
            tn, j = nome_tab(i + 1)
            if not tn or tn.startswith('#') or tn.startswith('@'):
                continue
            if j + 1 < n and toks[j + 1] == '(' and t != 'into' and not (j + 2 < n and low[j + 2] in ('nolock', 'readuncommitted')):
                continue  # function call
            tabela(tn)
            tabs.append(tn)
            k = j + 1
            if k < n and low[k] == 'as':
                k += 1
            if ident(k) and low[k] not in ('set', 'where', 'order', 'group', 'values', 'output', 'select'):
                aliases[low[k]] = tn
            aliases[tn.lower()] = tn
            if t == 'into' and j + 1 < n and toks[j + 1] == '(':
                cols, k, prof = [], j + 2, 1
                while k < n and prof > 0:
                    if toks[k] == '(':
                        prof += 1
                    elif toks[k] == ')':
                        prof -= 1
                    elif prof == 1 and ident(k) and not (k + 1 < n and toks[k + 1] == '.'):
                        cols.append(nome(toks[k]))
                    k += 1
                for c in cols:
                    coluna(tn, c)
                inseridas[tn.lower()].update(c.lower() for c in cols)
                # VALUES (@p, ...) positional parameter types
                if k < n and low[k] == 'output' and k + 3 < n:
                    identidade[tn.lower()] = nome(toks[k + 3])
                    coluna(tn, nome(toks[k + 3]))
                while k < n and low[k] not in ('values', 'select'):
                    k += 1
                if k + 1 < n and low[k] == 'values' and toks[k + 1] == '(':
                    vals, m, prof, cur = [], k + 2, 1, []
                    while m < n and prof > 0:
                        if toks[m] == '(':
                            prof += 1
                        elif toks[m] == ')':
                            prof -= 1
                            if prof == 0:
                                break
                        if prof == 1 and toks[m] == ',':
                            vals.append(cur); cur = []
                        else:
                            cur.append(toks[m])
                        m += 1
                    vals.append(cur)
                    for c, v in zip(cols, vals):
                        if len(v) == 1 and v[0].startswith('@'):
                            vinculo[v[0][1:].lower()] = (tn.lower(), c.lower())
                if re.search(r'scope_identity', sql, re.I) and 'set identity_insert' not in sql.lower():
                    identidade.setdefault(tn.lower(), None)
        if t == 'set' and i > 0 and tabs and low[max(0, i - 1)] not in ('nocount',):
            # UPDATE X SET a = ..., b = ...
            up = next((tabs[-1] for _ in [0] if 'update' in low[max(0, i - 4):i]), None)
            if up:
                k, prof = i + 1, 0
                esperando = True
                while k < n and not (prof == 0 and low[k] in ('where', 'from', 'output')):
                    if toks[k] == '(':
                        prof += 1
                    elif toks[k] == ')':
                        prof -= 1
                    elif prof == 0 and toks[k] == ',':
                        esperando = True
                    elif esperando and prof == 0 and ident(k):
                        c = nome(toks[k])
                        while k + 2 < n and toks[k + 1] == '.':
                            k += 2
                            c = nome(toks[k])
                        coluna(up, c)
                        if k + 2 < n and toks[k + 1] == '=' and toks[k + 2].startswith('@'):
                            vinculo[toks[k + 2][1:].lower()] = (up.lower(), c.lower())
                        esperando = False
                    k += 1
    # qualified references a.col
    for i in range(n - 2):
        if toks[i + 1] == '.' and ident(i) and low[i] in aliases and ident(i + 2):
            coluna(aliases[low[i]], nome(toks[i + 2]))
    # one table: its plain names in select lists and conditions
    if len(set(x.lower() for x in tabs)) == 1:
        tn = tabs[0]
        for i in range(n):
            if ident(i) and low[i] not in aliases and not toks[i].startswith('@') \
               and not (i > 0 and low[i - 1] in ('as', '.', 'from', 'join', 'into', 'update')) \
               and not (i + 1 < n and toks[i + 1] in ('(', '.')) and low[i] in conhecidos:
                coluna(tn, nome(toks[i]))

vinculo = {}
textos = []
for pasta in PASTAS:
    for dp, ds, fs in os.walk(os.path.join(RAIZ, pasta)):
        ds.sort()
        for f in sorted(fs):
            if f.endswith('.cs'):
                codigo = open(os.path.join(dp, f), encoding='utf-8-sig', errors='replace').read()
                if 'SqlClient' not in codigo and not (pasta == PASTAS[0] and 'PesquisaDAL.' in codigo):
                    continue
                textos.append(codigo)
conhecidos = set()
binarios = set()
for codigo in textos:
    for m in re.finditer(r'decompress\(\s*(?:\w+\.)?(\w+)\s*\)', codigo, re.I):
        binarios.add(m.group(1).lower())
for codigo in textos:
    for m in re.finditer(r'\[\s*"(\w+)"\s*\]|"@(\w+)"|GetOrdinal\(\s*"(\w+)"', codigo):
        conhecidos.add((m.group(1) or m.group(2) or m.group(3)).lower())
for codigo in textos:
    codigo = re.sub(r'^\s*//.*$', '', codigo, flags=re.M)
    for m in add_re.finditer(codigo):
        tipo_param.setdefault(m.group(1).lower(), (m.group(2), m.group(3)))
    for m in parm_re.finditer(codigo):
        tipo_param.setdefault(m.group(1).lower(), (m.group(2), m.group(3)))
    for m in read_re.finditer(codigo):
        tipo = m.group(2) or m.group(3) or m.group(4)
        tipo_leitura[m.group(5).lower()][tipo.lower()] += 1
    for m in get_re.finditer(codigo):
        tipo_leitura[m.group(2).lower()][m.group(1).lower()] += 1
    for tr in trechos(codigo):
        if re.search(r'\b(select|insert|update|delete)\b', tr, re.I):
            analisar(tr)

por_sqldbtype = {'int': 'INT', 'bigint': 'BIGINT', 'smallint': 'SMALLINT', 'tinyint': 'TINYINT', 'bit': 'BIT',
                 'decimal': 'DECIMAL(18,4)', 'money': 'MONEY', 'float': 'FLOAT', 'real': 'REAL', 'date': 'DATE',
                 'datetime': 'DATETIME', 'datetime2': 'DATETIME', 'smalldatetime': 'DATETIME', 'time': 'TIME',
                 'varbinary': 'VARBINARY(MAX)', 'image': 'VARBINARY(MAX)', 'binary': 'VARBINARY(MAX)',
                 'uniqueidentifier': 'UNIQUEIDENTIFIER', 'text': 'VARCHAR(MAX)', 'ntext': 'VARCHAR(MAX)', 'xml': 'VARCHAR(MAX)'}
por_leitura = {'int32': 'INT', 'int': 'INT', 'int64': 'BIGINT', 'long': 'BIGINT', 'int16': 'SMALLINT', 'decimal': 'DECIMAL(18,4)',
               'double': 'FLOAT', 'single': 'FLOAT', 'datetime': 'DATETIME', 'boolean': 'BIT', 'bool': 'BIT', 'byte[]': 'VARBINARY(MAX)',
               'byte': 'TINYINT'}

# where the code's reads of a same-named column elsewhere mislead (values compared with text), and where
# the DAL writes a model's text (codes), numbers, dates or bytes into a column that a same-named one types
# otherwise or nothing types
TEXTO = '''regrasnegocios.valor regrasnegociosgrupos.valor tributacoespdv.id naturezas.id mvxml.emissao recentes.valor
memorias.id memorias.valor formasentregas.id cct.id cstrt.id canaiscategorias.id canaiscpgs.id canaismarcas.id
crmassuntos.id crmatividades.id crmcategorias.id marmoprodutos.id pcpoperadores.id pdvs.id regrastributacoespdv.id
cnabcontratos.conta contcontasvinculadas.conta contratos.numero cpgparcelas.parcela
pcpcqformularios.versao pcpos.ordem pcposfases.ordem pcposinsumos.ordem pcporcamentosinsumos.ordem
pcpengenhariasinsumos.ordem regrascst.ordem regrasqualidade.base tabprecosprodutos.edicao spfregc116.dt_doc
spfregc600.cons pedidos.numeroexterno pedidositens.numeroexterno'''
DECIMAL = '''balancoscoletas.diferenca canaisprodutos.precodireto canaisprodutos.precopromocao canaisprodutos.precoreferencia
canaisprodutos.saldoinicial canaisprodutos.saldominimoalerta cnabcontratos.diasprotesto cnabcontratos.formacadastramento
cnabcontratos.percmora cnabcontratos.tipocarteirapadrao cnabcontratos.tipoimpressao contasapontamentos.valoranterior
contasapontamentos.valoratual pcpajustes.quantidadeinf pcpajustes.quantidadesup pcposinsumos.custoreal
spfregc470.qtd_canc spfregk265.qtd_cons contas.valororiginal contas.vracrescimo contas.vrcancelado contas.vrdesconto'''
INTEIRO = '''balancoscoletas.balanco cnabcontratos.diasparabaixar cnabcontratos.numeroremessa contas.remessa
contasapontamentos.numeroconta contascorrentescaixas.lancamentocaixa contratosnotasterceirositens.notaterceiro
contratosnotasterceirosparcelas.notaterceiro dfeseventosmanifestacao.codretorno loginsusuarios.usuario
mvxmlmanifestacoes.idxml mvxmlmanifestacoes.tipo p1notas.itens pcpcqlaudosexames.laudo regrastributacoesformulas.regra
wmsmapasitens.mapa configuracoesempresasusuarios.itenslistaclientes configuracoesempresasusuarios.itenslistapedidos
configuracoesempresasusuarios.itenslistaprodutos configuracoesusuarios.atualizacaocliente
configuracoesusuarios.atualizacaoconfiguracoes configuracoesusuarios.atualizacaoestoque
configuracoesusuarios.atualizacaofinanceiro configuracoesusuarios.atualizacaopedido configuracoesusuarios.atualizacaoprecos
configuracoesusuarios.atualizacaoproduto configuracoesusuarios.itenslistaclientes configuracoesusuarios.itenslistapedidos
configuracoesusuarios.itenslistaprodutos'''
INTEIRO64 = 'dfeseventosmanifestacao.numevento mvxmlconsultas.nsu mvxmlmanifestacoes.nsu'
DATA = '''balancos.dataaplicacao canaisprodutos.fimpromocao canaisprodutos.iniciopromocao contas.dataemissaoboleto
contas.datavencimentooriginal contasapontamentos.datavencimentoanterior contasapontamentos.datavencimentoatual
contcontas.dataimplantacao loginsusuarios.dataexpiracaotokenalteracaosenha loginsusuarios.dataverificacao
mvxmlmanifestacoes.dataconsulta'''
BINARIO = 'loginsusuarios.senhahash loginsusuarios.senhasalt'
FIXOS = dict((tuple(x.split('.')), tipo) for lista, tipo in ((TEXTO, 'VARCHAR(MAX)'), (DECIMAL, 'DECIMAL(18,4)'),
             (INTEIRO, 'INT'), (INTEIRO64, 'BIGINT'), (DATA, 'DATETIME'), (BINARIO, 'VARBINARY(MAX)')) for x in lista.split())
# named without their table in a FROM list with commas, whose first table gets them here; they are another's
# (CaixaLancamentos' Usuario and Numero in CaixaLancamentoDAL, Impostos' DestacaNF) or a word of a comment
# there (REGISTRO): left out
FORA = {('especies', 'usuario'), ('especies', 'numero'), ('especies', 'registro'), ('regrasimpostos', 'destacanf')}
# computed columns: the data layer reads a lot's balance as Entradas - Saidas and what is available as
# QLiberada - Saidas, not below 0, and writes neither
CALCULADAS = {('produtoslotes', 'saldo'): '(Entradas - Saidas)',
              ('produtoslotes', 'disponivel'): '(IIF(QLiberada > Saidas, QLiberada - Saidas, 0))'}

def tipo_de(tab, col):
    if (tab, col.lower()) in FIXOS:
        return FIXOS[(tab, col.lower())]
    if col.lower() in binarios:
        return 'VARBINARY(MAX)'
    for p, (t, c) in vinculo.items():
        if t == tab and c == col.lower() and p in tipo_param:
            return tipo_sql(*tipo_param[p])
    for p in (col.lower(), 'p_' + col.lower()):
        if p in tipo_param:
            return tipo_sql(*tipo_param[p])
    if tipo_leitura.get(col.lower()):
        t = tipo_leitura[col.lower()].most_common(1)[0][0]
        if t in por_leitura:
            return por_leitura[t]
    return 'VARCHAR(MAX)'

def tipo_sql(t, tam):
    t = t.lower()
    if t in ('varchar', 'nvarchar', 'char', 'nchar'):
        # a size seen on one parameter does not bound the column (other writes send longer text)
        return 'VARCHAR(MAX)'
    return por_sqldbtype.get(t, 'VARCHAR(MAX)')

pular = set(a.lower() for a in sys.argv[1:])
for k, (tn, cols) in sorted(tabelas.items()):
    if k in pular or not cols or not re.match(r'^[A-Za-z]\w*$', tn) or tn.lower() in PALAVRAS:
        continue
    ident = k in identidade
    idcol = identidade.get(k)
    if ident and not idcol:
        idcol = next((c for c in cols.values() if c.lower() in ('id', 'seq', 'numero', 'codigo', 'sequencia')), None)
    if not idcol and k in inseridas:
        # a key-like column that every INSERT leaves out is filled by the server: an identity
        idcol = next((c for c in cols.values() if c.lower() in ('id', 'seq', 'numero') and c.lower() not in inseridas[k]), None)
    linhas = []
    for c in cols.values():
        if (k, c.lower()) in FORA:
            continue
        if idcol and c.lower() == idcol.lower():
            t = tipo_de(k, c)
            linhas.append('    %s %s IDENTITY(1,1) PRIMARY KEY' % (c, 'BIGINT' if t == 'BIGINT' else 'INT'))
        elif (k, c.lower()) in CALCULADAS:
            linhas.append('    %s AS %s' % (c, CALCULADAS[(k, c.lower())]))
        else:
            linhas.append('    %s %s NULL' % (c, tipo_de(k, c)))
    print('CREATE TABLE %s (\n%s\n);\n' % (tn, ',\n'.join(linhas)))
