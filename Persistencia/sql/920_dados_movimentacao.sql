-- Seed for the movement screens (FmExpresso, FmMVSaida, FmMVEntrada, FmMVItens): the first row of
-- each list their Load selects at once. A row another seed file may also add is added only when missing.
INSERT INTO Series (Codigo, Especie, Federal, Estadual, Municipal, Propria, Terceiro, FiliaisRestritasLista)
SELECT '1', 'NFE', 'S', 'S', 'N', 'S', 'S', '' WHERE NOT EXISTS (SELECT 1 FROM Series WHERE Codigo = '1');
-- The series of service notes: Saídas takes a note's kind from its series, so a sale (VendaServ) on series 2 is an NFS-e,
-- kept in the municipal books only (not the state ones, out of the SPED EFD's block C).
INSERT INTO Series (Codigo, Especie, Federal, Estadual, Municipal, Propria, Terceiro, FiliaisRestritasLista)
SELECT '2', 'NFSE', 'N', 'N', 'S', 'S', 'N', '' WHERE NOT EXISTS (SELECT 1 FROM Series WHERE Codigo = '2');
INSERT INTO Naturezas (Id, Nome, Tipo, Grupo)
SELECT '01', 'Geral', 'ROP', '' WHERE NOT EXISTS (SELECT 1 FROM Naturezas WHERE Id = '01');
INSERT INTO Operacoes (Codigo, Nome, Fato, Transacao, XComissao, NaturezaOperacao, NaturezaFinanceira)
SELECT 'VENDA', 'Venda', 'SAI', 'VENDAREV', 1, 'Venda', '01' WHERE NOT EXISTS (SELECT 1 FROM Operacoes WHERE Codigo = 'VENDA');
INSERT INTO Operacoes (Codigo, Nome, Fato, Transacao, XComissao, NaturezaOperacao, NaturezaFinanceira)
SELECT 'COMPRA', 'Compra', 'ENT', 'COMPRAREV', 0, 'Compra', '01' WHERE NOT EXISTS (SELECT 1 FROM Operacoes WHERE Codigo = 'COMPRA');
INSERT INTO CFOP (Codigo, Nome, NomeExtenso, EntSai, Dentro, Destinacao, Estoque, Descricao, Aplicacao, DataVigenciaInicial,
    DataVigenciaFinal, Bonificacao, Consignacao, MatTerceiros, Tributavel, CSTMandatoria, ContraPartida, Pesquisa)
SELECT '5102', 'Venda de mercadoria', 'Venda de mercadoria adquirida de terceiros', 'S', 'S', 'R', 'S', '', '', '2000-01-01',
    '2099-12-31', 'N', 'N', 'N', 'S', '', '1102', '' WHERE NOT EXISTS (SELECT 1 FROM CFOP WHERE Codigo = '5102');
INSERT INTO CFOP (Codigo, Nome, NomeExtenso, EntSai, Dentro, Destinacao, Estoque, Descricao, Aplicacao, DataVigenciaInicial,
    DataVigenciaFinal, Bonificacao, Consignacao, MatTerceiros, Tributavel, CSTMandatoria, ContraPartida, Pesquisa)
SELECT '1102', 'Compra para comercializacao', 'Compra para comercializacao', 'E', 'S', 'R', 'S', '', '', '2000-01-01',
    '2099-12-31', 'N', 'N', 'N', 'S', '', '5102', '' WHERE NOT EXISTS (SELECT 1 FROM CFOP WHERE Codigo = '1102');
INSERT INTO CCustos (Codigo, Nome, NomeReduzido, Status, Armazenador, Filial, Tipo, Limite)
SELECT '01', 'Geral', 'Geral', 'A', 'S', '01', '', 0 WHERE NOT EXISTS (SELECT 1 FROM CCustos WHERE Codigo = '01');
INSERT INTO Despesas (Codigo, Nome, Tipo, TipoRateio)
SELECT '01', 'Frete', 'F', 'V' WHERE NOT EXISTS (SELECT 1 FROM Despesas WHERE Codigo = '01');
INSERT INTO CFOP (Codigo, Nome, NomeExtenso, EntSai, Dentro, Destinacao, Estoque, Descricao, Aplicacao, DataVigenciaInicial,
    DataVigenciaFinal, Bonificacao, Consignacao, MatTerceiros, Tributavel, CSTMandatoria, ContraPartida, Pesquisa)
SELECT '6102', 'Venda de mercadoria', 'Venda de mercadoria adquirida de terceiros', 'S', 'N', 'R', 'S', '', '', '2000-01-01',
    '2099-12-31', 'N', 'N', 'N', 'S', '', '2102', '' WHERE NOT EXISTS (SELECT 1 FROM CFOP WHERE Codigo = '6102');
INSERT INTO CFOP (Codigo, Nome, NomeExtenso, EntSai, Dentro, Destinacao, Estoque, Descricao, Aplicacao, DataVigenciaInicial,
    DataVigenciaFinal, Bonificacao, Consignacao, MatTerceiros, Tributavel, CSTMandatoria, ContraPartida, Pesquisa)
SELECT '2102', 'Compra para comercializacao', 'Compra para comercializacao', 'E', 'N', 'R', 'S', '', '', '2000-01-01',
    '2099-12-31', 'N', 'N', 'N', 'S', '', '6102', '' WHERE NOT EXISTS (SELECT 1 FROM CFOP WHERE Codigo = '2102');
-- The codes a new note starts with (Generico: text "01", carrier "0000", carrier state "MG").
INSERT INTO Textos (Codigo, Texto) SELECT '01', '' WHERE NOT EXISTS (SELECT 1 FROM Textos WHERE Codigo = '01');
INSERT INTO Transportadoras (Codigo, Nome, Fornecedor, Placa, Estado, Via, Status, Tipo, Cifob, Clifor, Endereco, Municipio, Pais,
    Peso, Cubagem)
SELECT '0000', 'Sem transportadora', '1', '', 'SP', 'R', 'A', 'C', '9', '1', '', '3550308', 'BRASIL', 0, 0
WHERE NOT EXISTS (SELECT 1 FROM Transportadoras WHERE Codigo = '0000');
INSERT INTO Estados (Sigla, Nome, AliquotaInterestadual) SELECT 'MG', 'Minas Gerais', 12 WHERE NOT EXISTS (SELECT 1 FROM Estados WHERE Sigla = 'MG');
-- The payment condition a new note starts with (Generico.CPG): cash, due at once.
INSERT INTO CPG (Codigo, Nome, Tipo, PercNegociacao, PercEntrada, NumPrestacoes, DiaVencimento, TaxaCredito, XComissao, Status, ValorMinimo)
SELECT 'AVDIN', 'A vista em dinheiro', 'E', 0, 0, 1, 1, 0, 1, 'A', 0 WHERE NOT EXISTS (SELECT 1 FROM CPG WHERE Codigo = 'AVDIN');
-- Print: a form layout and model for orders (PEDIDO); the layout is the blank placeholder shipped as
-- TortaVio/RPT/PEDIDO/Pedido.frx.
INSERT INTO ModelosLayoutes (Codigo, Nome, Origem, Tipo, Descricao, Conteudo)
VALUES ('PEDIDO', 'Pedido', 'PEDIDO', 'F', '',
        compress('<?xml version="1.0" encoding="utf-8"?><Report><ReportPage Name="Page1"/></Report>'));
INSERT INTO Modelos (Codigo, Origem, Tipo, Nome, Descricao, Layout, LogoMarca, Titulo, PrimeiroTexto, SegundoTexto, TerceiroTexto)
VALUES ('PEDIDO', 'PEDIDO', 'F', 'Pedido', '', 'PEDIDO', 0, 'Pedido', '', '', '');
-- A quick sale (FmExpresso): the cash account it is received in, open to the seeded user ADMIN, and
-- for its order the postal code of the seeded client's delivery address.
INSERT INTO CaixaContas (Codigo, Nome, Tipo, SaldoBloqueado, LimiteCredito, Filial, Saldo)
SELECT '01', 'Caixa', 'C', 0, 0, '01', 0 WHERE NOT EXISTS (SELECT 1 FROM CaixaContas WHERE Codigo = '01');
INSERT INTO UsuariosCaixas (Usuario, Caixa, FlagSaque, FlagDeposito)
SELECT 'ADMIN', '01', 'S', 'S' WHERE NOT EXISTS (SELECT 1 FROM UsuariosCaixas WHERE Usuario = 'ADMIN' AND Caixa = '01');
INSERT INTO CEP (CEP, Logradouro, Cidade, Bairro, UF, Pais, CoDMunicipio)
SELECT '01001000', 'Rua das Flores', 'Sao Paulo', 'Centro', 'SP', 'BRASIL', '3550308' WHERE NOT EXISTS (SELECT 1 FROM CEP WHERE CEP = '01001000');
