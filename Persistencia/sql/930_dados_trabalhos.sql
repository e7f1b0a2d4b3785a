-- Seed for the screens' jobs: the codes the program presets (address type C, Generico: cost centre
-- 101, client and supplier 0000, seller 0000, carteira 000, espécie 01, position ND, delivery BALCAO, tax rule LF11, operations
-- ConsumoInd, Producao, VendaUso and CompraRev, CCT 000001 with CSTRT 000) and the first row of each
-- list a job needs; LF11's items book a note's ICMS for the SPED EFD (EscrituraDAL: the note value as
-- accounting value, the ICMS base as base, the ICMS as tax).
INSERT INTO VariantesTipos (Codigo, Nome) VALUES ('C', 'Geral');
INSERT INTO CliforContatosTipos (Codigo, Nome, FlagPrincipal) VALUES ('1', 'Geral', 'S');
INSERT INTO CCustos (Codigo, Nome, NomeReduzido, Status, Armazenador, Filial, Tipo, Limite)
VALUES ('101', 'Principal', 'Principal', 'A', 'S', '01', '', 0);
INSERT INTO Vendedores (Codigo, Nome, NomeReduzido, CNPJ, InscEstadual, TipoDoc, Doc, Endereco, Bairro, Cidade, CEP, Estado,
    Pais, Territorio, Pessoa, Status, Filial, Equipe, Tipo, Telefone, Celular, EMail, XComissao)
VALUES ('0000', 'Sem vendedor', 'Sem vendedor', '', 'ISENTO', '', '', '', '', 'Sao Paulo', '', 'SP', 'BRASIL', '01', 'F', 'A',
    '01', '01', 'V', '', '', '', 1);
INSERT INTO Carteiras (Codigo, Nome, Status) VALUES ('000', 'Carteira', 'A');
INSERT INTO Clifor (Codigo, Nome, NomeReduzido, CNPJ, InscEstadual, Estado, Pais, Cidade, Status, Pessoa, Territorio,
    GrupoImpostos, GrupoPrecos, CatCredito, Vendedor, Carteira, Centralizadora, Perfil, TipoContribuinte, Essencia, Sexo,
    EnderecoNumero, Renda, Compras, DiasAtraso, UltimaCompra, MorAtraso, Data, DataInclusao, DataNascimento, XComissao,
    XCusto, HabilitacaoSituacao, HabilitacaoData, Qualidade, DescIncondicional, PercRedBaseISS, PercRedBasePIS,
    PercRedBaseCOFINS, PercRedBaseCSLL, PercRedBasePCC, Endereco, Bairro, CEP, CodigoMunicipio, Telefone,
    FlagDeducaoPISCOFINS, FlagDeducaoISS)
VALUES ('0000', 'Consumidor', 'Consumidor', '', 'ISENTO', 'SP', 'BRASIL', 'Sao Paulo', 'A', 'F', '01', '01', '01', '01',
    '0000', '000', '0000', '1', '3', 'A', 'M', 0, 0, 0, 0, '1900-01-01', 0, '2020-01-01', '2020-01-01', '1900-01-01', 0, 1,
    'S', '1900-01-01', 0, 0, 0, 0, 0, 0, 0, '', '', '', '3550308', '', 'N', 'N');
INSERT INTO Especies (Codigo, Nome, MeioPagamento, MeioDestino, EndTEF, PermitePrazo, FlagCaixa, FlagPDV, FlagPagamento,
    FlagRecebimento)
VALUES ('01', 'Dinheiro', '01', '01', '', 'S', 'S', 'S', 'S', 'S');
INSERT INTO PedidosPosicoes (Codigo, Nome, Bloqueio) VALUES ('ND', 'Não definida', 'N');
INSERT INTO Origens (Codigo, Nome) VALUES ('LOJ', 'Loja');
INSERT INTO FormasEntregas (Id, Nome, CifFob) VALUES ('BALCAO', 'Balcão', '9');
INSERT INTO Rotas (Codigo, Nome, CEPInicial, CEPFinal, Observacao, VRFrete) VALUES ('01', 'Geral', '', '', '', 0);
INSERT INTO BrindesConfiguracoes (DiasExpiracao, ValorPonto, OperacoesSomadasLista, OperacoesSubtraidasLista, PerfisLista)
VALUES (365, 0, 'VENDA', '', '*');
INSERT INTO RegrasFiscais (Codigo, Nome) VALUES ('LF11', 'Padrão');
INSERT INTO RegrasFiscaisItens (RegraFiscal, Imposto, Coluna, TipoValor, FlagSoma)
VALUES ('LF11', 'ICMS', 'PCONT', 'NOTA', '+'), ('LF11', 'ICMS', 'PBASE', 'BICMS', '+'), ('LF11', 'ICMS', 'PTRIB', 'ICMS', '+');
INSERT INTO Operacoes (Codigo, Nome, Fato, Transacao, XComissao, NaturezaOperacao, NaturezaFinanceira)
VALUES ('ConsumoInd', 'Consumo na produção', 'SIN', 'CONSUMOIND', 0, 'Consumo', '01'),
    ('Producao', 'Produção', 'EIN', 'PRODUCAO', 0, 'Producao', '01'),
    ('VendaUso', 'Venda para uso ou consumo', 'SAI', 'VENDAUSO', 1, 'Venda', '01'),
    ('CompraRev', 'Compra para revenda', 'ENT', 'COMPRAREV', 0, 'Compra', '01');

-- Payment: a condition in two instalments (30 and 60 days) a sale on terms can use, and the credit
-- rule that offers it with the cash one for every note and order.
INSERT INTO CPG (Codigo, Nome, Tipo, PercNegociacao, PercEntrada, NumPrestacoes, DiaVencimento, TaxaCredito, XComissao, Status,
    ValorMinimo)
VALUES ('3060', '30 e 60 dias', 'P', 0, 0, 2, 1, 0, 1, 'A', 0);
INSERT INTO CPGParcelas (Codigo, Parcela, FormaContagem, Dias, Taxa, Variacao, FlagPaga, Carteira, Especie, XComissao,
    DescIncondicional, DiasPermanencia, TaxaPermanencia, TaxaAdminist, FormaReajuste, Indice, PercMulta, Bandeira)
VALUES ('3060', '001', 'EM', 30, 50, 0, 'N', '000', '01', 1, 0, 0, 0, 0, 'NN', '', 0, ''),
    ('3060', '002', 'EM', 60, 50, 0, 'N', '000', '01', 1, 0, 0, 0, 0, 'NN', '', 0, '');
INSERT INTO RegrasCredito (Codigo, Nome, Ordem, Validade, AtrasoBloqueio, FatoLista, AgenteLista, TipoNotaLista, CatCreditoLista,
    UsuarioLista, DestinacaoLista, FilialLista, EstadoOrigemLista, EstadoDestinoLista, TerritorioLista, OperacaoLista,
    NaturezaLista, PerfilAgenteLista, ValorI, ValorS)
VALUES ('01', 'Geral', 1, '2099-12-31', 0, '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', 0, 99999999);
INSERT INTO RegrasCreditoCPG (Regra, CPG) VALUES ('01', 'AVDIN'), ('01', '3060');

-- Taxes: the CFOP of sales and entries within the state, and the CCT the NCM points at.
INSERT INTO RegrasCFOP (Codigo, CFOP, CFOPContraPartida, Ordem, FatoLista, AgenteLista, TipoNotaLista, GrupoImpostoLista,
    CodTributacaoLista, NCMLista, FilialLista, EstadoOrigemLista, EstadoDestinoLista, OperacaoLista, TipoProdutoLista,
    ProdutoLista, NaturezaLista, CestLista, PerfilAgenteLista, TipoContribuinteLista, ConvenioLista, FlagDentroLista)
VALUES ('SAI', '5102', '1102', 1, 'SAI', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', 'S'),
    ('ENT', '1102', '5102', 1, 'ENT', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', 'S');
INSERT INTO CSTRT (Id, Descricao, Finalidade) VALUES ('000', 'Tributação Integral', 'Tributação geral com alíquota integral');
INSERT INTO CCT (Id, CSTRT, Descricao, Nome, Emenda, LCRedacao, LCTexto, VigenciaInicio, VigenciaFim)
VALUES ('000001', '000', 'Situações tributadas integralmente pelo IBS e CBS', 'Tributação integral', '', '', '', '2026-01-01',
    '2099-12-31');
UPDATE NCM SET CCT = '000001' WHERE Codigo = '22021000';

-- Print: a form layout and model for quotes (ORCAMENTO) and for work orders (ORDEM); the layout is
-- the blank placeholder shipped as TortaVio/RPT/<origin>/*.frx.
INSERT INTO ModelosLayoutes (Codigo, Nome, Origem, Tipo, Descricao, Conteudo)
VALUES ('ORCAMENTO', 'Orçamento', 'ORCAMENTO', 'F', '',
        compress('<?xml version="1.0" encoding="utf-8"?><Report><ReportPage Name="Page1"/></Report>')),
    ('ORDEM', 'Ordem de serviço', 'ORDEM', 'F', '',
        compress('<?xml version="1.0" encoding="utf-8"?><Report><ReportPage Name="Page1"/></Report>'));
INSERT INTO Modelos (Codigo, Origem, Tipo, Nome, Descricao, Layout, LogoMarca, Titulo, PrimeiroTexto, SegundoTexto, TerceiroTexto)
VALUES ('ORCAMENTO', 'ORCAMENTO', 'F', 'Orçamento', '', 'ORCAMENTO', 0, 'Orçamento', '', '', ''),
    ('ORDEM', 'ORDEM', 'F', 'Ordem de serviço', '', 'ORDEM', 0, 'Ordem de serviço', '', '', '');

-- Products: the CEST the program writes for a product without one (Generico.Cest; FmProdutos pairs it with the NCM), and
-- the NCM the spreadsheet import writes for a product without a valid one, with the generic NCM's nature and CCT.
INSERT INTO Cest (Codigo, Descricao) VALUES ('0000000', 'Sem CEST');
INSERT INTO NCM (Codigo, Nome, Natureza, CCT, AliquotaImpostoNac, AliquotaImpostoImp, AliquotaImpostoFederal,
    AliquotaImpostoEstadual, AliquotaImpostoMunicipal, AliquotaImpostoData, AliquotaImpostoOrigem, Validade)
VALUES ('00000000', 'Sem NCM', 'M', '000001', 0, 0, 0, 0, 0, '2020-01-01', 'M', '2099-12-31');

-- Images: image 1 is "Sem Imagem", the fallback ImagemDAL.Excluir points logos at and refuses to delete (a blank 1x1 PNG).
INSERT INTO Imagens (Origem, Nome, Descricao, Conteudo)
VALUES ('LOGO', 'Sem Imagem', '', compress('iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=='));

-- Bank slips: the collection contract of carteira 000 (the wallet the payment conditions preset), whose NumeroExterno is
-- the next nosso número the slip step hands out.
INSERT INTO CNABContratos (Codigo, Filial, Nome, Layout, Banco, Carteira, Observacao, Agencia, AgenciaDV, Conta, ContaDV,
    CarteiraPadrao, VariacaoCarteiraPadrao, TipoCarteiraPadrao, FormaCadastramento, TipoImpressao, CodCliente, CodClienteDV,
    CodTransmissao, PercMulta, PercMora, Instrucao01, Instrucao02, Instrucao03, DiasProtesto, NumeroExterno, NumeroRemessa,
    DiasParaBaixar)
VALUES ('001', '01', 'Cobrança carteira 000', '400', '341', '000', '', '1234', '', '56789', '0', '109', '', 1, 1, 2, '123456',
    '', '01', 0, 0, '', '', '', 0, 1, 0, 0);

-- NCM: the generic NCM (Generico.NCM), whose nature, rate origin and CCT the spreadsheet import gives each NCM it adds.
INSERT INTO NCM (Codigo, Nome, Natureza, CCT, AliquotaImpostoNac, AliquotaImpostoImp, AliquotaImpostoFederal,
    AliquotaImpostoEstadual, AliquotaImpostoMunicipal, AliquotaImpostoData, AliquotaImpostoOrigem, Validade)
VALUES ('27101249', 'NCM genérico', 'M', '000001', 0, 0, 0, 0, 0, '2020-01-01', 'M', '2099-12-31');

-- Quick sale: manager GER1 (password "gerente", stored as Util.Crypto of code and password, as the login checks it), whose
-- code fits FmExpresso's 4-character manager box; operation VendaServ, the one service notes and Ajustar Serviços take.
INSERT INTO Usuarios (Codigo, Nome, RegraSeguranca, Senha, ValidadeSenha, Liberacao, EMail, Conexao, Funcao,
    DescontoAdicional, XComissao, FiliaisRestritasLista)
VALUES ('GER1', 'Gerente', 'ADM', 'mwBQ4W+TApbY0vx2d8IujUicK+4sCymi6XqSmh6EYF0=', '2099-12-31', 'G', 'gerente@tortavio.local', '', '', 0, 0, '');
INSERT INTO Operacoes (Codigo, Nome, Fato, Transacao, XComissao, NaturezaOperacao, NaturezaFinanceira)
VALUES ('VendaServ', 'Venda de serviço', 'SAI', 'VENDASERV', 1, 'Venda', '01');

-- Rows the jobs still missed: the ICMS (CST 00, 18 %) of a sale of goods (fact SAI, operations VENDA and VendaUso; the
-- rules cannot exclude an operation) as a debit and of a purchase (fact ENT) as a credit, none on service notes or on
-- production's internal notes (EIN/SIN); PIS and COFINS (CST 07, exempt) and the rules that apply them to every line, so
-- a note has the groups its pre-validation asks of a branch outside the Simples, and the ISS (5 %) of a service note
-- (operation VendaServ); the municipalities the CEP service answers; the NCM and CEST the
-- GTIN service answers; a layout and model for work order phases (FASE; blank placeholder
-- TortaVio/RPT/FASE/Fase.frx); and ADMIN's default order model, as Modelos Seleção > Padrão stores it.
INSERT INTO Impostos (Codigo, Descricao, TipoImposto, Aliquota, FlagAliquotas, PercRedBase, PercAgregado, CST, DestacaNF,
    FlagSomaNota, FlagCredDeb, FlagSomaICMS, FlagSomaICMR, FlagSomaIPI, FlagSomaISS, FlagSomaRed, RegraFiscal,
    PercAproveitamento, ModalidadeBC, FlagDifal, FlagFCP, CodEnquadramentoIPI, MotivoDesoneraICMS, FlagSomaDescBaseST)
VALUES ('ICMS18', 'ICMS 18%', 'ICMS', 18, 'R', 0, 0, '00', 'S', 'N', 'D', 'N', 'N', 'N', 'N', 'N', 'LF11', 100, '3', 'N', 'N',
    '', '', 'N'),
    ('ICME18', 'ICMS 18% de entrada', 'ICMS', 18, 'R', 0, 0, '00', 'S', 'N', 'C', 'N', 'N', 'N', 'N', 'N', 'LF11', 100, '3', 'N', 'N',
    '', '', 'N'),
    ('PIS07', 'PIS isento', 'PIS', 0, 'R', 0, 0, '07', 'S', 'N', 'N', 'N', 'N', 'N', 'N', 'N', 'LF11', 100, '3', 'N', 'N', '', '', 'N'),
    ('COFINS07', 'COFINS isento', 'COFINS', 0, 'R', 0, 0, '07', 'S', 'N', 'N', 'N', 'N', 'N', 'N', 'N', 'LF11', 100, '3', 'N', 'N',
    '', '', 'N'),
    ('ISS5', 'ISS 5%', 'ISS', 5, 'R', 0, 0, '', 'S', 'N', 'D', 'N', 'N', 'N', 'N', 'N', 'LF11', 100, '3', 'N', 'N', '', '', 'N');
INSERT INTO RegrasImpostos (Codigo, Ordem, Nome, Imposto, CodTexto, DataVigenciaInicial, DataVigenciaFinal, SubstituidaPor,
    FatoLista, AgenteLista, TipoNotaLista, GrImpAgenteLista, CodTributacaoLista, NCMLista, OrigemFiscalLista, CFOPLista,
    CCTLista, DestinacaoLista, FilialLista, EstadoOrigemLista, EstadoDestinoLista, OperacaoLista, CategoriaLista, ProdutoLista,
    NaturezaLista, PerfilAgenteLista, CestLista, TipoContribuinteLista, CSTPISCOFINSLista, FlagDentroForaLista)
VALUES ('ICMS18', 10, 'ICMS 18%', 'ICMS18', '', '2020-01-01', '2099-12-31', '', 'SAI', '*', '*', '*', '*', '*', '*', '*', '*',
    '*', '*', '*', '*', 'VENDA,VendaUso', '*', '*', '*', '*', '*', '*', '*', '*'),
    ('ICME18', 10, 'ICMS 18% de entrada', 'ICME18', '', '2020-01-01', '2099-12-31', '', 'ENT', '*', '*', '*', '*', '*', '*', '*',
    '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*'),
    ('PIS07', 10, 'PIS isento', 'PIS07', '', '2020-01-01', '2099-12-31', '', '*', '*', '*', '*', '*', '*', '*', '*', '*',
    '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*'),
    ('COFINS07', 10, 'COFINS isento', 'COFINS07', '', '2020-01-01', '2099-12-31', '', '*', '*', '*', '*', '*', '*', '*', '*', '*',
    '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*'),
    ('ISS5', 10, 'ISS 5%', 'ISS5', '', '2020-01-01', '2099-12-31', '', '*', '*', '*', '*', '*', '*', '*', '*', '*',
    '*', '*', '*', '*', 'VendaServ', '*', '*', '*', '*', '*', '*', '*', '*');
INSERT INTO Municipios (Codigo, Nome, Estado, Pais)
VALUES ('3509502', 'Campinas', 'SP', 'BRASIL'), ('3106200', 'Belo Horizonte', 'MG', 'BRASIL');
INSERT INTO NCM (Codigo, Nome, Natureza, CCT, AliquotaImpostoNac, AliquotaImpostoImp, AliquotaImpostoFederal,
    AliquotaImpostoEstadual, AliquotaImpostoMunicipal, AliquotaImpostoData, AliquotaImpostoOrigem, Validade)
VALUES ('22011000', 'Aguas minerais e aguas gaseificadas', 'M', '000001', 0, 0, 0, 0, 0, '2020-01-01', '', '2099-12-31'),
    ('19053100', 'Bolachas e biscoitos adicionados de edulcorante', 'M', '000001', 0, 0, 0, 0, 0, '2020-01-01', '', '2099-12-31'),
    ('18063210', 'Chocolate em barras, sem recheio', 'M', '000001', 0, 0, 0, 0, 0, '2020-01-01', '', '2099-12-31');
INSERT INTO Cest (Codigo, Descricao)
VALUES ('0300400', 'Agua mineral'), ('0301000', 'Refrigerante'), ('1705700', 'Biscoito'), ('1100100', 'Chocolate');
INSERT INTO ModelosLayoutes (Codigo, Nome, Origem, Tipo, Descricao, Conteudo)
VALUES ('FASE', 'Fase', 'FASE', 'F', '',
        compress('<?xml version="1.0" encoding="utf-8"?><Report><ReportPage Name="Page1"/></Report>'));
INSERT INTO Modelos (Codigo, Origem, Tipo, Nome, Descricao, Layout, LogoMarca, Titulo, PrimeiroTexto, SegundoTexto, TerceiroTexto)
VALUES ('FASE', 'FASE', 'F', 'Fase', '', 'FASE', 0, 'Fase', '', '', '');
INSERT INTO Recentes (Codigo, Valor, Usuario, Funcionalidade) VALUES ('ModeloPadraoPEDIDO', 'PEDIDO', 'ADMIN', 'FMMODELUNSSELECAO');

-- Routes: route Z, the one the program presets for an address without a route (the Rota model's default; the
-- order services set it for a client without one), so notes keep their client's address with it.
INSERT INTO Rotas (Codigo, Nome, CEPInicial, CEPFinal, Observacao, VRFrete) VALUES ('Z', 'Sem rota', '', '', '', 0);
