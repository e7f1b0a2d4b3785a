-- Seed: the rows the program's start, login and main window read: one company, one branch, one
-- security rule with its menu, and one user: ADMIN, password admin (Senha holds Util.Crypto("ADMIN", "admin")).
INSERT INTO Empresas (Codigo, RazaoSocial, NomeComercial, Nome, cnpj, Status, SenhaDistrib, PercComissao, Contabilizacao,
    DataInicioAbertura, DataFinalAbertura, Contrato, Versao)
VALUES ('001', 'TortaVio Comercio Ltda', 'TortaVio', 'TortaVio', '11222333000181', 'A', '', 0, 'N', '2020-01-01', '2099-12-31',
    '0', 119);

INSERT INTO Filiais (Codigo, Nome, RazaoFiscal, CNPJ, InscEstadual, Territorio, Endereco, EnderecoNumero,
    EnderecoComplemento, Bairro, Cidade, CEP, Estado, Pais, Contato, Telefone, Fax, EMail, Status, PlanoOficial,
    CNAE, InscMunicipal, CodigoMunicipio, NomeResponsavel, CodigoResponsavel, CPFResponsavel, NIRE, XCustoVenda,
    XComissao, PercSimples, DataValidadePercSimples, DataConstituicao, RegimeTributario, RegimeTribMunicipal,
    IncentivadorCulturalMunicipal, ContribuinteIPI, ContribuinteST, CPFContador, NomeContador, EMailFiscal,
    ControleLote, Logomarca, Cor)
VALUES ('01', 'Matriz', 'TortaVio Comercio Ltda', '11222333000181', '110042490114', '', 'Rua das Flores', 100,
    '', 'Centro', 'Sao Paulo', '01001000', 'SP', 'BRASIL', '', '1133334444', '', 'contato@tortavio.local', 'A', '',
    '4711302', '', '3550308', '', '', '', '', 1, 1, 0, '2099-12-31', '2020-01-01', '3', '', 'N', 'N', 'N', '', '', '',
    'N', 0, '');

INSERT INTO RegrasSeguranca (Codigo, Nome, Liberacao, Conexao, Menu) VALUES ('ADM', 'Administradores', 'T', '', '01');

INSERT INTO Menus (Codigo, Nome) VALUES ('01', 'Principal');

INSERT INTO MenusItens (Menu, Codigo, CodigoSuperior, Tipo, Programa, Texto, Incluir, Alterar, Excluir, Acessar)
VALUES ('01', '1', '', 'S', '', 'Cadastros', 'S', 'S', 'S', 'S'),
       ('01', '1.1', '1', 'A', 'FmClifor', 'Clientes e Fornecedores', 'S', 'S', 'S', 'S'),
       ('01', '1.2', '1', 'A', 'FmProdutos', 'Produtos', 'S', 'S', 'S', 'S'),
       ('01', '1.4', '1', 'A', 'FmCliforCredito', 'Credito de Clientes', 'S', 'S', 'S', 'S'),
       ('01', '2', '', 'S', '', 'Comercial', 'S', 'S', 'S', 'S'),
       ('01', '2.1', '2', 'A', 'FmComprasNegociacao', 'Negociacao de Compras', 'S', 'S', 'S', 'S'),
       ('01', '2.2', '2', 'A', 'FmContratos', 'Contratos', 'S', 'S', 'S', 'S'),
       ('01', '2.3', '2', 'A', 'FmMapaCompras', 'Mapa de Compras', 'S', 'S', 'S', 'S'),
       ('01', '3', '', 'S', '', 'Movimentacao', 'S', 'S', 'S', 'S'),
       ('01', '3.1', '3', 'A', 'FmExpresso', 'Venda Expressa', 'S', 'S', 'S', 'S'),
       ('01', '3.2', '3', 'A', 'FmMVAcertos', 'Acertos de Estoque', 'S', 'S', 'S', 'S'),
       ('01', '3.3', '3', 'A', 'FmMVEntrada', 'Entradas', 'S', 'S', 'S', 'S'),
       ('01', '3.4', '3', 'A', 'FmMVEntradaXML', 'Entrada por XML', 'S', 'S', 'S', 'S'),
       ('01', '3.6', '3', 'A', 'FmMVSaida', 'Saidas', 'S', 'S', 'S', 'S'),
       ('01', '4', '', 'S', '', 'Pedidos', 'S', 'S', 'S', 'S'),
       ('01', '4.1', '4', 'A', 'FmPedidosSaida', 'Pedidos de Venda', 'S', 'S', 'S', 'S'),
       ('01', '4.3', '4', 'A', 'FmPainelPedidos', 'Painel de Pedidos', 'S', 'S', 'S', 'S'),
       ('01', '5', '', 'S', '', 'Producao', 'S', 'S', 'S', 'S'),
       ('01', '5.1', '5', 'A', 'FmPcpOS', 'Ordens de Servico', 'S', 'S', 'S', 'S'),
       ('01', '5.2', '5', 'A', 'FmPcpOrcamentos', 'Orcamentos', 'S', 'S', 'S', 'S'),
       ('01', '5.3', '5', 'A', 'FmPcpExpressa', 'Producao Expressa', 'S', 'S', 'S', 'S'),
       ('01', '5.4', '5', 'A', 'FmPcpExpressaNova', 'Nova Producao Expressa', 'S', 'S', 'S', 'S'),
       ('01', '6', '', 'S', '', 'Configuracao', 'S', 'S', 'S', 'S'),
       ('01', '6.1', '6', 'A', 'FmRegrasImpostos', 'Regras de Impostos', 'S', 'S', 'S', 'S'),
       ('01', '6.2', '6', 'A', 'FmImportaExcel', 'Importar Planilha', 'S', 'S', 'S', 'S');

INSERT INTO Usuarios (Codigo, Nome, RegraSeguranca, Senha, ValidadeSenha, Liberacao, EMail, Conexao, Funcao,
    DescontoAdicional, XComissao, FiliaisRestritasLista)
VALUES ('ADMIN', 'Administrador', 'ADM', '4Ocql3vCw4umh7r0DRe/1oungwyxXbTaLEiX1bILwh0=', '2099-12-31', 'G', 'admin@tortavio.local', '', '', 0, 0, '');

-- Codes a new customer or product refers to (the registration checks look them up).
INSERT INTO Paises (Codigo, Nome, CodBACEN) VALUES ('BRASIL', 'Brasil', '1058');
INSERT INTO Estados (Sigla, Nome, AliquotaInterestadual) VALUES ('SP', 'Sao Paulo', 12);
INSERT INTO Municipios (Codigo, Nome, Estado, Pais) VALUES ('3550308', 'Sao Paulo', 'SP', 'BRASIL');
INSERT INTO Territorios (Codigo, Nome) VALUES ('01', 'Geral');
INSERT INTO ImpostosGrupos (Codigo, Nome) VALUES ('01', 'Geral');
INSERT INTO PrecosGrupos (Codigo, Nome) VALUES ('01', 'Geral'), ('PADRAO', 'Padrao');
INSERT INTO CatCredito (Codigo, Nome, Limite, AtrasoMaximo, AtrasoPendente, PrazoMaximo, PrazoMinimo, PercDescMax, PercDescMin,
    VrDescMax, Status, Classe, LimiteMensal, DiasSemCompras)
VALUES ('01', 'Geral', 10000, 0, 0, 0, 0, 0, 0, 0, 'A', 'N', 0, 0), ('02', 'Restrito', 100, 0, 0, 0, 0, 0, 0, 0, 'A', 'N', 0, 0);
INSERT INTO Carteiras (Codigo, Nome, Status) VALUES ('01', 'Carteira', 'A');
INSERT INTO Equipes (Codigo, Nome, XComissao, XPreco) VALUES ('01', 'Geral', 1, 1);
INSERT INTO Vendedores (Codigo, Nome, NomeReduzido, CNPJ, InscEstadual, TipoDoc, Doc, Endereco, Bairro, Cidade, CEP, Estado,
    Pais, Territorio, Pessoa, Status, Filial, Equipe, Tipo, Telefone, Celular, EMail, XComissao)
VALUES ('01', 'Vendedor', 'Vendedor', '', 'ISENTO', '', '', '', '', 'Sao Paulo', '', 'SP', 'BRASIL', '01', 'F', 'A', '01', '01',
    'V', '', '', '', 1);
INSERT INTO CliforPerfis (Codigo, Nome) VALUES ('1', 'Geral');
INSERT INTO Clifor (Codigo, Nome, NomeReduzido, CNPJ, InscEstadual, Estado, Pais, Cidade, Status, Pessoa, Territorio,
    GrupoImpostos, GrupoPrecos, CatCredito, Vendedor, Carteira, Centralizadora, Perfil, TipoContribuinte, Essencia, Sexo,
    EnderecoNumero, Renda, Compras, DiasAtraso, UltimaCompra, MorAtraso, Data, DataInclusao, DataNascimento, XComissao,
    XCusto, HabilitacaoSituacao, HabilitacaoData, Qualidade, DescIncondicional, PercRedBaseISS, PercRedBasePIS,
    PercRedBaseCOFINS, PercRedBaseCSLL, PercRedBasePCC, Endereco, Bairro, CEP, CodigoMunicipio, Telefone,
    FlagDeducaoPISCOFINS, FlagDeducaoISS)
VALUES ('1', 'Geral', 'Geral', '39053344705', 'ISENTO', 'SP', 'BRASIL', 'Sao Paulo', 'A', 'F', '01', '01', '01', '01', '01', '01', '1', '1',
    '2', 'A', 'M', 100, 0, 0, 0, '1900-01-01', 0, '2020-01-01', '2020-01-01', '1900-01-01', 0, 1, 'S', '1900-01-01', 0, 0,
    0, 0, 0, 0, 0, 'Rua das Flores', 'Centro', '01001000', '3550308', '1133334444', 'N', 'N');
INSERT INTO Unidades (Codigo, Nome) VALUES ('UNID', 'Unidade');
INSERT INTO ProdutosMarcas (Codigo, Nome) VALUES ('1', 'Geral');
INSERT INTO ProdutosCategorias (Codigo, Nome) VALUES ('1', 'Geral');
INSERT INTO Tributacoes (Codigo, Nome) VALUES ('SEMCOD', 'Sem tributacao');
INSERT INTO TributacoesPDV (Id, Nome) VALUES ('SEMCOD', 'Sem tributacao');
INSERT INTO NCM (Codigo, Nome, Natureza, CCT, AliquotaImpostoNac, AliquotaImpostoImp, AliquotaImpostoFederal,
    AliquotaImpostoEstadual, AliquotaImpostoMunicipal, AliquotaImpostoData, AliquotaImpostoOrigem, Validade)
VALUES ('22021000', 'Aguas minerais e gaseificadas', 'M', '', 0, 0, 0, 0, 0, '2020-01-01', '', '2099-12-31');
INSERT INTO Cest (Codigo, Descricao) VALUES ('1708400', 'Agua mineral');
INSERT INTO CestNCM (NCM, Cest, Codigo, Descricao) VALUES ('22021000', '1708400', '1708400', 'Agua mineral');
INSERT INTO CST (Imposto, EntSai, Codigo, Descricao, ContraPartida, Tributado, Validade, RegraFiscal)
VALUES ('PIS', 'E', '07', 'Isenta', '07', 'N', '2099-12-31', 'LF11'), ('PIS', 'S', '07', 'Isenta', '07', 'N', '2099-12-31', 'LF11'),
    ('COFINS', 'E', '07', 'Isenta', '07', 'N', '2099-12-31', 'LF11'), ('COFINS', 'S', '07', 'Isenta', '07', 'N', '2099-12-31', 'LF11'),
    ('ICMS', 'E', '00', 'Tributada integralmente', '00', 'S', '2099-12-31', 'LF11'), ('ICMS', 'S', '00', 'Tributada integralmente', '00', 'S', '2099-12-31', 'LF11');
