-- The other tables the data layer reads or writes, listed by stubs/Database/extrai_esquema.py from its SQL
-- (columns it names, typed from how it writes and reads them).

CREATE TABLE Avaliacoes (
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    Fornecedor VARCHAR(MAX) NULL,
    Qualificacao VARCHAR(MAX) NULL,
    Nota INT NULL,
    Data DATETIME NULL
);

CREATE TABLE AvaliacoesQualificacoes (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Peso DECIMAL(18,4) NULL
);

CREATE TABLE Balancos (
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    Filial VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Status VARCHAR(MAX) NULL,
    DataAplicacao DATETIME NULL,
    CategoriaInicial VARCHAR(MAX) NULL,
    CategoriaFinal VARCHAR(MAX) NULL,
    CategoriasLista VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE BalancosColetas (
    Produto VARCHAR(MAX) NULL,
    Contagem DECIMAL(18,4) NULL,
    Recontagem DECIMAL(18,4) NULL,
    Custo DECIMAL(18,4) NULL,
    CustoMedio DECIMAL(18,4) NULL,
    SaldoNaColeta DECIMAL(18,4) NULL,
    SaldoNaAplicacao DECIMAL(18,4) NULL,
    DataColeta DATETIME NULL,
    Balanco INT NULL,
    Diferenca DECIMAL(18,4) NULL
);

CREATE TABLE BalancosLotes (
    Balanco VARCHAR(MAX) NULL
);

CREATE TABLE Bancos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE Bloqueios (
    Data DATETIME NULL,
    DataExcecaoInf DATETIME NULL,
    DataExcecaoSup DATETIME NULL,
    UsuarioExcecao VARCHAR(MAX) NULL
);

CREATE TABLE Brindes (
    Produto VARCHAR(MAX) NULL,
    Pontos INT NULL
);

CREATE TABLE BrindesConfiguracoes (
    DiasExpiracao INT NULL,
    ValorPonto DECIMAL(18,4) NULL,
    OperacoesSomadasLista VARCHAR(MAX) NULL,
    OperacoesSubtraidasLista VARCHAR(MAX) NULL,
    PerfisLista VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL
);

CREATE TABLE BrindesPontosExtras (
    Clifor VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Pontos INT NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE BrindesPremios (
    Clifor VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    PontosUtilizados INT NULL,
    Data DATETIME NULL,
    SeqNota INT NULL
);

CREATE TABLE CaixaContas (
    Nome VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    SaldoBloqueado DECIMAL(18,4) NULL,
    LimiteCredito DECIMAL(18,4) NULL,
    Filial VARCHAR(MAX) NULL,
    Saldo DECIMAL(18,4) NULL
);

CREATE TABLE CaixaEspecies (
    Saldo DECIMAL(18,4) NULL,
    Caixa VARCHAR(MAX) NULL,
    Especie VARCHAR(MAX) NULL
);

CREATE TABLE CaixaLancamentos (
    CCusto VARCHAR(MAX) NULL,
    Especie VARCHAR(MAX) NULL,
    Natureza VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL,
    Fato VARCHAR(MAX) NULL,
    Caixa VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    DataDoc DATETIME NULL,
    DataBatimento DATETIME NULL,
    DataCompensacao DATETIME NULL,
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    Documento VARCHAR(MAX) NULL,
    Historico VARCHAR(MAX) NULL,
    Tic VARCHAR(MAX) NULL,
    CodOrigem VARCHAR(MAX) NULL,
    SeqOrigem INT NULL,
    Usuario VARCHAR(MAX) NULL,
    DataCompetencia DATETIME NULL,
    SeqPedido INT NULL
);

CREATE TABLE Canais (
    Nome VARCHAR(MAX) NULL,
    Id BIGINT NULL,
    Canal VARCHAR(MAX) NULL
);

CREATE TABLE CanaisCategorias (
    Canal VARCHAR(MAX) NULL,
    Id VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    CategoriaInterna VARCHAR(MAX) NULL
);

CREATE TABLE CanaisCPGs (
    Canal VARCHAR(MAX) NULL,
    Id VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    CPGInterna VARCHAR(MAX) NULL
);

CREATE TABLE CanaisMarcas (
    Canal VARCHAR(MAX) NULL,
    Id VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    MarcaInterna VARCHAR(MAX) NULL
);

CREATE TABLE CanaisProdutos (
    Canal VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    IdNoCanal VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Categoria VARCHAR(MAX) NULL,
    Marca VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    SaldoInicial DECIMAL(18,4) NULL,
    SaldoDisponivel DECIMAL(18,4) NULL,
    SaldoMinimoAlerta DECIMAL(18,4) NULL,
    Precificacao VARCHAR(MAX) NULL,
    PrecoReferencia DECIMAL(18,4) NULL,
    PrecoDireto DECIMAL(18,4) NULL,
    PrecoPromocao DECIMAL(18,4) NULL,
    InicioPromocao DATETIME NULL,
    FimPromocao DATETIME NULL,
    PesoLiquido DECIMAL(18,4) NULL,
    PesoBruto DECIMAL(18,4) NULL,
    Volume DECIMAL(18,4) NULL,
    FlagImplantado VARCHAR(MAX) NULL
);

CREATE TABLE CanaisTransportadoras (
    Canal VARCHAR(MAX) NULL,
    Id BIGINT NULL,
    Nome VARCHAR(MAX) NULL,
    TransportadoraInterna VARCHAR(MAX) NULL
);

CREATE TABLE Cargas (
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Transportadora VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Rota VARCHAR(MAX) NULL,
    Peso DECIMAL(18,4) NULL,
    Volume DECIMAL(18,4) NULL,
    Status VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL
);

CREATE TABLE CargasNotas (
    Nota INT NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    OrdemEntrega INT NULL,
    Carga INT NULL
);

CREATE TABLE CargasPedidos (
    Nota INT NULL,
    PedidoItem INT NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Pedido INT NULL,
    OrdemEntrega INT NULL,
    Quantidade DECIMAL(18,4) NULL,
    Carga INT NULL
);

CREATE TABLE Carteiras (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    NomeReduzido VARCHAR(MAX) NULL,
    CNPJ VARCHAR(MAX) NULL,
    InscEst VARCHAR(MAX) NULL,
    TipoDoc VARCHAR(MAX) NULL,
    Doc VARCHAR(MAX) NULL,
    Endereco VARCHAR(MAX) NULL,
    Bairro VARCHAR(MAX) NULL,
    Cidade VARCHAR(MAX) NULL,
    CEP VARCHAR(MAX) NULL,
    Estado VARCHAR(MAX) NULL,
    Pais VARCHAR(MAX) NULL,
    Pessoa VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    Telefone VARCHAR(MAX) NULL,
    Celular VARCHAR(MAX) NULL,
    Fax VARCHAR(MAX) NULL,
    EMail VARCHAR(MAX) NULL,
    ModeloDefault VARCHAR(MAX) NULL,
    CodigoMunicipio VARCHAR(MAX) NULL
);

CREATE TABLE CatCredito (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Limite DECIMAL(18,4) NULL,
    AtrasoMaximo INT NULL,
    AtrasoPendente INT NULL,
    PrazoMaximo INT NULL,
    PrazoMinimo INT NULL,
    PercDescMax DECIMAL(18,4) NULL,
    PercDescMin DECIMAL(18,4) NULL,
    VrDescMax DECIMAL(18,4) NULL,
    Status VARCHAR(MAX) NULL,
    Classe VARCHAR(MAX) NULL,
    LimiteMensal DECIMAL(18,4) NULL,
    DiasSemCompras INT NULL
);

CREATE TABLE CCT (
    Id VARCHAR(MAX) NULL,
    CSTRT VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Emenda VARCHAR(MAX) NULL,
    LCRedacao VARCHAR(MAX) NULL,
    LCTexto VARCHAR(MAX) NULL,
    VigenciaInicio DATETIME NULL,
    VigenciaFim DATETIME NULL
);

CREATE TABLE CCustos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    NomeReduzido VARCHAR(MAX) NULL,
    Endereco VARCHAR(MAX) NULL,
    Bairro VARCHAR(MAX) NULL,
    Cidade VARCHAR(MAX) NULL,
    CEP VARCHAR(MAX) NULL,
    Estado VARCHAR(MAX) NULL,
    Pais VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    Armazenador VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    Responsavel VARCHAR(MAX) NULL,
    Contato VARCHAR(MAX) NULL,
    Telefone VARCHAR(MAX) NULL,
    Limite DECIMAL(18,4) NULL,
    EnderecoWMS VARCHAR(MAX) NULL
);

CREATE TABLE CEP (
    CEP VARCHAR(MAX) NULL,
    Logradouro VARCHAR(MAX) NULL,
    Cidade VARCHAR(MAX) NULL,
    Bairro VARCHAR(MAX) NULL,
    UF VARCHAR(MAX) NULL,
    Pais VARCHAR(MAX) NULL,
    CoDMunicipio VARCHAR(MAX) NULL
);

CREATE TABLE Certificados (
    Conteudo VARBINARY(MAX) NULL,
    Senha VARCHAR(MAX) NULL,
    DataValidade DATETIME NULL,
    Caminho VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL
);

CREATE TABLE Cest (
    Codigo VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Validade DATETIME NULL
);

CREATE TABLE CestNCM (
    NCM VARCHAR(MAX) NULL,
    Cest VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Validade DATETIME NULL
);

CREATE TABLE CFOP (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    NomeExtenso VARCHAR(MAX) NULL,
    EntSai VARCHAR(MAX) NULL,
    Dentro VARCHAR(MAX) NULL,
    Destinacao VARCHAR(MAX) NULL,
    Estoque VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Aplicacao VARCHAR(MAX) NULL,
    DataVigenciaInicial DATETIME NULL,
    DataVigenciaFinal DATETIME NULL,
    Bonificacao VARCHAR(MAX) NULL,
    Consignacao VARCHAR(MAX) NULL,
    MatTerceiros VARCHAR(MAX) NULL,
    Tributavel VARCHAR(MAX) NULL,
    CSTMandatoria VARCHAR(MAX) NULL,
    ContraPartida VARCHAR(MAX) NULL,
    Pesquisa VARCHAR(MAX) NULL
);

CREATE TABLE ChatNegociacoes (
    Origem VARCHAR(MAX) NULL
);

CREATE TABLE Cheques (
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    Banco VARCHAR(MAX) NULL,
    Agencia VARCHAR(MAX) NULL,
    NumConta VARCHAR(MAX) NULL,
    Numeracao VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL,
    Emitente VARCHAR(MAX) NULL,
    CNPJ VARCHAR(MAX) NULL,
    Documento VARCHAR(MAX) NULL,
    Telefone VARCHAR(MAX) NULL,
    BomPara DATETIME NULL,
    Status VARCHAR(MAX) NULL,
    Propriedade VARCHAR(MAX) NULL,
    Caixa VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL,
    NumFinanceiro INT NULL,
    SeqNota INT NULL
);

CREATE TABLE ChequesOcorrencias (
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    NumCaixaLancamento INT NULL,
    NumCheque INT NULL
);

CREATE TABLE CliforAnotacoes (
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    Data DATETIME NULL,
    Clifor VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE CliforContatos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Setor VARCHAR(MAX) NULL,
    Cargo VARCHAR(MAX) NULL,
    Telefone VARCHAR(MAX) NULL,
    Celular VARCHAR(MAX) NULL,
    Fax VARCHAR(MAX) NULL,
    EMail VARCHAR(MAX) NULL,
    Texto VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Clifor VARCHAR(MAX) NULL
);

CREATE TABLE CliforContatosTipos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    FlagPrincipal VARCHAR(MAX) NULL
);

CREATE TABLE CliforEstados (
    Clifor VARCHAR(MAX) NULL
);

CREATE TABLE CliforImagens (
    Clifor VARCHAR(MAX) NULL,
    Imagem INT NULL
);

CREATE TABLE CliforPerfis (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE CNABContratos (
    Carteira VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Layout VARCHAR(MAX) NULL,
    Banco VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL,
    Agencia VARCHAR(MAX) NULL,
    AgenciaDV VARCHAR(MAX) NULL,
    Conta VARCHAR(MAX) NULL,
    ContaDV VARCHAR(MAX) NULL,
    CarteiraPadrao VARCHAR(MAX) NULL,
    VariacaoCarteiraPadrao VARCHAR(MAX) NULL,
    TipoCarteiraPadrao DECIMAL(18,4) NULL,
    FormaCadastramento DECIMAL(18,4) NULL,
    TipoImpressao DECIMAL(18,4) NULL,
    CodCliente VARCHAR(MAX) NULL,
    CodClienteDV VARCHAR(MAX) NULL,
    CodTransmissao VARCHAR(MAX) NULL,
    PercMulta DECIMAL(18,4) NULL,
    PercMora DECIMAL(18,4) NULL,
    Instrucao01 VARCHAR(MAX) NULL,
    Instrucao02 VARCHAR(MAX) NULL,
    Instrucao03 VARCHAR(MAX) NULL,
    DiasProtesto DECIMAL(18,4) NULL,
    NumeroExterno INT NULL,
    NumeroRemessa INT NULL,
    DiasParaBaixar INT NULL
);

CREATE TABLE Comissoes (
    Vendedor VARCHAR(MAX) NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Data DATETIME NULL,
    IdMVItem INT NULL,
    IdConta INT NULL,
    IdPedido INT NULL,
    VrBase DECIMAL(18,4) NULL,
    Percentual DECIMAL(18,4) NULL,
    VrComissao DECIMAL(18,4) NULL,
    Regra VARCHAR(MAX) NULL
);

CREATE TABLE ComissoesApuracoes (
    DataInicial DATETIME NULL,
    DataFinal DATETIME NULL,
    Origem VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL
);

CREATE TABLE ComissoesFaixas (
    Inferior DECIMAL(18,4) NULL,
    Superior DECIMAL(18,4) NULL,
    Percentual DECIMAL(18,4) NULL
);

CREATE TABLE ComissoesMetas (
    Vendedor VARCHAR(MAX) NULL,
    Categoria VARCHAR(MAX) NULL,
    Percentual DECIMAL(18,4) NULL,
    Meta DECIMAL(18,4) NULL,
    PercentualMeta DECIMAL(18,4) NULL,
    MetaDesafio DECIMAL(18,4) NULL,
    PercentualDesafio DECIMAL(18,4) NULL,
    PercentualFrete DECIMAL(18,4) NULL,
    PercentualBonus DECIMAL(18,4) NULL,
    DiasUteisMeta INT NULL
);

CREATE TABLE ComprasColetas (
    Comprador VARCHAR(MAX) NULL,
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    DataColeta DATETIME NULL,
    DataEncerramento DATETIME NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE ComprasColetasFornecedores (
    Fornecedor VARCHAR(MAX) NULL,
    Coleta INT NULL,
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    CNPJ VARCHAR(MAX) NULL,
    InscEstadual VARCHAR(MAX) NULL,
    Contato VARCHAR(MAX) NULL,
    Telefone VARCHAR(MAX) NULL,
    EMail VARCHAR(MAX) NULL,
    Endereco VARCHAR(MAX) NULL,
    EnderecoNumero INT NULL,
    Bairro VARCHAR(MAX) NULL,
    Cidade VARCHAR(MAX) NULL,
    Estado VARCHAR(MAX) NULL,
    CEP VARCHAR(MAX) NULL,
    Pais VARCHAR(MAX) NULL,
    Clifor VARCHAR(MAX) NULL
);

CREATE TABLE ComprasColetasProdutos (
    Coleta INT NULL,
    Produto VARCHAR(MAX) NULL,
    ProdutoNome VARCHAR(MAX) NULL,
    Marca VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    Multiplicador DECIMAL(18,4) NULL,
    QuantidadeReal DECIMAL(18,4) NULL,
    Unidade VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE ComprasColetasPropostas (
    Fornecedor VARCHAR(MAX) NULL,
    Unidade VARCHAR(MAX) NULL,
    CondicaoPag VARCHAR(MAX) NULL,
    Coleta INT NULL,
    Produto VARCHAR(MAX) NULL,
    DataProposta DATETIME NULL,
    PrecoUnit DECIMAL(18,4) NULL,
    PrecoUnitFinal DECIMAL(18,4) NULL,
    Quantidade DECIMAL(18,4) NULL,
    PrazoEntrega INT NULL,
    Impostos DECIMAL(18,4) NULL,
    Acrescimos DECIMAL(18,4) NULL,
    Frete DECIMAL(18,4) NULL,
    DifAliquota DECIMAL(18,4) NULL,
    DataValidade DATETIME NULL,
    Observacao VARCHAR(MAX) NULL,
    Designado VARCHAR(MAX) NULL,
    PedidoItem INT NULL,
    ProdutoNome VARCHAR(MAX) NULL,
    Marca VARCHAR(MAX) NULL,
    ProdutoCodigoFornecedor VARCHAR(MAX) NULL
);

CREATE TABLE ComprasSolicitacoes (
    CCusto VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    Produto VARCHAR(MAX) NULL,
    PedidoItem INT NULL,
    Unidade VARCHAR(MAX) NULL,
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    ProdutoNome VARCHAR(MAX) NULL,
    DataSolicitacao DATETIME NULL,
    DataNecessidade DATETIME NULL,
    Coleta INT NULL,
    Liberacao VARCHAR(MAX) NULL,
    UsuarioSolicitante VARCHAR(MAX) NULL,
    UsuarioLiberacao VARCHAR(MAX) NULL,
    SeqNotaItem INT NULL,
    Observacao VARCHAR(MAX) NULL,
    Destinacao VARCHAR(MAX) NULL,
    Marca VARCHAR(MAX) NULL,
    Origem VARCHAR(MAX) NULL,
    IdOrigem VARCHAR(MAX) NULL,
    PedidoItemOrigem INT NULL
);

CREATE TABLE ConfiguracoesEmpresas (
    EmpresaCNPJ VARCHAR(MAX) NULL,
    CliforCarteira VARCHAR(MAX) NULL,
    CliforCategoriaCredito VARCHAR(MAX) NULL,
    CliforGrupoPreco VARCHAR(MAX) NULL,
    CliforGrupoImposto VARCHAR(MAX) NULL,
    PedidoOPeracao VARCHAR(MAX) NULL,
    PedidoFato VARCHAR(MAX) NULL,
    PedidoNatureza VARCHAR(MAX) NULL,
    PedidoCentroCusto VARCHAR(MAX) NULL,
    PedidoTipo VARCHAR(MAX) NULL,
    InativaProdutoSemPreco VARCHAR(MAX) NULL,
    TabelaPrecoPadrao VARCHAR(MAX) NULL,
    ProdutosPrecosTabelaPrecos VARCHAR(MAX) NULL,
    ExportaParaMobile VARCHAR(MAX) NULL,
    ExportaParaEcommerce VARCHAR(MAX) NULL,
    ExportaParaNFCE VARCHAR(MAX) NULL
);

CREATE TABLE ConfiguracoesEmpresasUsuarios (
    ItensListaClientes INT NULL,
    ItensListaPedidos INT NULL,
    ItensListaProdutos INT NULL,
    Tema VARCHAR(MAX) NULL,
    EmpresaCNPJ VARCHAR(MAX) NULL,
    BloqueiaAlteracoesConfiguracoes VARCHAR(MAX) NULL,
    BloqueiaClientes VARCHAR(MAX) NULL,
    VendeSemEstoque VARCHAR(MAX) NULL,
    OcultaPrecosCadastroProdutos VARCHAR(MAX) NULL,
    ExibePrecosSomentePedido VARCHAR(MAX) NULL,
    OcultaEstoque VARCHAR(MAX) NULL,
    ProdutoPelaTabelaCliente VARCHAR(MAX) NULL,
    PermiteDefinirVendedorNoPedido VARCHAR(MAX) NULL
);

CREATE TABLE ConfiguracoesUsuarios (
    Usuario VARCHAR(MAX) NULL,
    AtualizacaoCliente INT NULL,
    AtualizacaoConfiguracoes INT NULL,
    AtualizacaoEstoque INT NULL,
    AtualizacaoFinanceiro INT NULL,
    AtualizacaoPedido INT NULL,
    AtualizacaoPrecos INT NULL,
    AtualizacaoProduto INT NULL,
    ItensListaClientes INT NULL,
    ItensListaPedidos INT NULL,
    ItensListaProdutos INT NULL,
    Tema VARCHAR(MAX) NULL
);

CREATE TABLE Contagens (
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    Data DATETIME NULL,
    Observacao VARCHAR(MAX) NULL,
    SeqNota INT NULL
);

CREATE TABLE ContagensItens (
    NumContagem VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    Contagem DECIMAL(18,4) NULL,
    Recontagem DECIMAL(18,4) NULL
);

CREATE TABLE Contas (
    CCusto VARCHAR(MAX) NULL,
    Carteira VARCHAR(MAX) NULL,
    Essencia VARCHAR(MAX) NULL,
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    Situacao VARCHAR(MAX) NULL,
    Motivo VARCHAR(MAX) NULL,
    Posicao VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL,
    DataVencimento DATETIME NULL,
    DataPagamento DATETIME NULL,
    Natureza VARCHAR(MAX) NULL,
    Texto VARCHAR(MAX) NULL,
    SeqNota INT NULL,
    Clifor VARCHAR(MAX) NULL,
    Vendedor VARCHAR(MAX) NULL,
    Especie VARCHAR(MAX) NULL,
    CatCredito VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    Parcela INT NULL,
    Usuario VARCHAR(MAX) NULL,
    DataEmissao DATETIME NULL,
    VRPago DECIMAL(18,4) NULL,
    VrAcrescimo DECIMAL(18,4) NULL,
    VrDesconto DECIMAL(18,4) NULL,
    DataVencimentoOriginal DATETIME NULL,
    Prazo INT NULL,
    DataCompensacao DATETIME NULL,
    ValorOriginal DECIMAL(18,4) NULL,
    VrCancelado DECIMAL(18,4) NULL,
    VrVariacao DECIMAL(18,4) NULL,
    Comissao DECIMAL(18,4) NULL,
    NumInterno VARCHAR(MAX) NULL,
    NumExterno VARCHAR(MAX) NULL,
    Documento VARCHAR(MAX) NULL,
    DescIncondicional DECIMAL(18,4) NULL,
    TaxaPermanencia DECIMAL(18,4) NULL,
    DiasPermanencia INT NULL,
    TaxaAdminist DECIMAL(18,4) NULL,
    FlagEmitido VARCHAR(MAX) NULL,
    Tic VARCHAR(MAX) NULL,
    Bordero VARCHAR(MAX) NULL,
    Liberacao VARCHAR(MAX) NULL,
    LiberacaoUsuario VARCHAR(MAX) NULL,
    DataCompetencia DATETIME NULL,
    DataEmissaoBoleto DATETIME NULL,
    FormaReajuste VARCHAR(MAX) NULL,
    Indice VARCHAR(MAX) NULL,
    VrIndexado DECIMAL(18,4) NULL,
    VrDespesas DECIMAL(18,4) NULL,
    PercMulta DECIMAL(18,4) NULL,
    CodigoBarra VARCHAR(MAX) NULL,
    Remessa INT NULL,
    PixQRCode VARCHAR(MAX) NULL,
    Conta INT NULL,
    Fantasma VARCHAR(MAX) NULL
);

CREATE TABLE ContasApontamentos (
    Clifor VARCHAR(MAX) NULL,
    NumeroConta INT NULL,
    Data DATETIME NULL,
    Responsavel VARCHAR(MAX) NULL,
    Evento VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL,
    SituacaoAnterior VARCHAR(MAX) NULL,
    SituacaoAtual VARCHAR(MAX) NULL,
    MotivoAnterior VARCHAR(MAX) NULL,
    MotivoAtual VARCHAR(MAX) NULL,
    DataVencimentoAnterior DATETIME NULL,
    DataVencimentoAtual DATETIME NULL,
    ValorAnterior DECIMAL(18,4) NULL,
    ValorAtual DECIMAL(18,4) NULL,
    Numero INT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE ContasCorrentesCaixas (
    Clifor VARCHAR(MAX) NULL,
    LancamentoCaixa INT NULL
);

CREATE TABLE ContasCorrentesContas (
    Clifor VARCHAR(MAX) NULL,
    Conta INT NULL
);

CREATE TABLE ContContas (
    Plano VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Essencia VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    ContaSuperior VARCHAR(MAX) NULL,
    Grau INT NULL,
    Natureza VARCHAR(MAX) NULL,
    DataImplantacao DATETIME NULL
);

CREATE TABLE ContContasVinculadas (
    Agente VARCHAR(MAX) NULL,
    Especie VARCHAR(MAX) NULL,
    Plano VARCHAR(MAX) NULL,
    Conta VARCHAR(MAX) NULL,
    ContaSintetica VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL
);

CREATE TABLE ContLancamentos (
    Origem VARCHAR(MAX) NULL,
    SeqOrigem INT NULL,
    Plano VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    ContaDebito VARCHAR(MAX) NULL,
    ContaCredito VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL,
    Historico VARCHAR(MAX) NULL,
    TipoValor VARCHAR(MAX) NULL,
    Regra VARCHAR(MAX) NULL,
    Tic VARCHAR(MAX) NULL,
    Usuario VARCHAR(MAX) NULL,
    Edicao DATETIME NULL
);

CREATE TABLE ContPlanos (
    Codigo VARCHAR(MAX) NULL
);

CREATE TABLE ContRateiosCCustos (
    CCusto VARCHAR(MAX) NULL
);

CREATE TABLE Contratos (
    Clifor VARCHAR(MAX) NULL,
    Natureza VARCHAR(MAX) NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Filial VARCHAR(MAX) NULL,
    CCusto VARCHAR(MAX) NULL,
    UltimoFaturamento DATETIME NULL,
    CPG VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    Texto VARCHAR(MAX) NULL,
    Numero VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    DataVigenciaInicial DATETIME NULL,
    DataVigenciaFinal DATETIME NULL,
    ValorImplantacao DECIMAL(18,4) NULL,
    Parcelas INT NULL,
    ValorParcela DECIMAL(18,4) NULL,
    DataCancelamento DATETIME NULL,
    Objeto VARCHAR(MAX) NULL,
    DiaFaturamento INT NULL,
    Valor DECIMAL(18,4) NULL
);

CREATE TABLE ContratosAditivos (
    Id BIGINT NULL,
    Data DATETIME NULL,
    DataVigenciaInicial DATETIME NULL,
    DataVigenciaFinal DATETIME NULL,
    Valor DECIMAL(18,4) NULL,
    Parcelas INT NULL,
    VrMensal DECIMAL(18,4) NULL,
    Status VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL,
    Contrato INT NULL
);

CREATE TABLE ContratosAnexos (
    Id BIGINT NULL,
    Data DATETIME NULL,
    Arquivo VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL,
    Contrato INT NULL
);

CREATE TABLE ContratosItens (
    Vendedor VARCHAR(MAX) NULL,
    Contrato INT NULL,
    CCusto VARCHAR(MAX) NULL,
    Item INT NULL,
    Produto VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Texto VARCHAR(MAX) NULL,
    TextoNota VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    VrUnitario DECIMAL(18,4) NULL,
    DiaFaturamento INT NULL,
    CPG VARCHAR(MAX) NULL,
    DataUltimoFaturamento DATETIME NULL,
    DataUltimoReajuste DATETIME NULL,
    DataInicioFaturamento DATETIME NULL,
    Orcamento INT NULL,
    ProdutoLocado VARCHAR(MAX) NULL,
    Prestacoes INT NULL,
    PeriodoReajuste INT NULL,
    CFOP VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    CodMunicipio VARCHAR(MAX) NULL
);

CREATE TABLE ContratosMV (
    Contrato INT NULL,
    Item INT NULL,
    SeqNotaItem INT NULL
);

CREATE TABLE ContratosNotasTerceiros (
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Contrato INT NULL,
    Item INT NULL,
    Serie VARCHAR(MAX) NULL,
    Numero INT NULL,
    DataEmissao DATETIME NULL,
    Fornecedor VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE ContratosNotasTerceirosItens (
    nota INT NULL,
    NotaTerceiro INT NULL,
    Item INT NULL,
    Produto VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    Unidade VARCHAR(MAX) NULL,
    Preco DECIMAL(18,4) NULL,
    Valor DECIMAL(18,4) NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE ContratosNotasTerceirosParcelas (
    NotaTerceiro INT NULL,
    Parcela INT NULL,
    Valor DECIMAL(18,4) NULL,
    DataVencimento DATETIME NULL,
    ContaReceber INT NULL,
    ContaPagar INT NULL
);

CREATE TABLE ContratosProdutosLocados (
    Contrato INT NULL
);

CREATE TABLE ContratosSeries (
    Contrato INT NULL,
    Serie VARCHAR(MAX) NULL,
    Item INT NULL
);

CREATE TABLE ContratosTipos (
    Denominacao VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL
);

CREATE TABLE ContratosVerbas (
    Item INT NULL,
    Parcela INT NULL,
    DataVencimento DATETIME NULL,
    Valor DECIMAL(18,4) NULL,
    Essencia VARCHAR(MAX) NULL,
    Contrato INT NULL
);

CREATE TABLE ContVinculosExternos (
    Especie VARCHAR(MAX) NULL,
    Agente VARCHAR(MAX) NULL,
    ContaExterna VARCHAR(MAX) NULL
);

CREATE TABLE Cpg (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    PercNegociacao DECIMAL(18,4) NULL,
    PercEntrada DECIMAL(18,4) NULL,
    NumPrestacoes INT NULL,
    DiaVencimento INT NULL,
    TaxaCredito DECIMAL(18,4) NULL,
    XComissao DECIMAL(18,4) NULL,
    Status VARCHAR(MAX) NULL,
    ValorMinimo DECIMAL(18,4) NULL
);

CREATE TABLE CPGParcelas (
    Codigo VARCHAR(MAX) NULL,
    Parcela VARCHAR(MAX) NULL,
    FormaContagem VARCHAR(MAX) NULL,
    Dias INT NULL,
    Taxa DECIMAL(18,4) NULL,
    Variacao DECIMAL(18,4) NULL,
    DataFixa DATETIME NULL,
    FlagPaga VARCHAR(MAX) NULL,
    Carteira VARCHAR(MAX) NULL,
    Especie VARCHAR(MAX) NULL,
    XComissao DECIMAL(18,4) NULL,
    DescIncondicional DECIMAL(18,4) NULL,
    DiasPermanencia INT NULL,
    TaxaPermanencia DECIMAL(18,4) NULL,
    TaxaAdminist DECIMAL(18,4) NULL,
    FormaReajuste VARCHAR(MAX) NULL,
    Indice VARCHAR(MAX) NULL,
    PercMulta DECIMAL(18,4) NULL,
    Bandeira VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    TipoNome VARCHAR(MAX) NULL,
    PercNegociacao DECIMAL(18,4) NULL,
    PercEntrada DECIMAL(18,4) NULL,
    NumPrestacoes INT NULL,
    DiaVencimento INT NULL,
    TaxaCredito DECIMAL(18,4) NULL,
    Status VARCHAR(MAX) NULL,
    ValorMinimo DECIMAL(18,4) NULL
);

CREATE TABLE CRMAgendas (
    Clifor VARCHAR(MAX) NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Data DATETIME NULL,
    DuracaoPrevista INT NULL,
    Prospect INT NULL,
    Consultor VARCHAR(MAX) NULL,
    Detalhamento VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    Motivo VARCHAR(MAX) NULL,
    Origem VARCHAR(MAX) NULL,
    ConvidadosLista VARCHAR(MAX) NULL
);

CREATE TABLE CRMAssuntos (
    Id VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Categoria VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Assunto VARCHAR(MAX) NULL
);

CREATE TABLE CRMAtendimentos (
    Clifor VARCHAR(MAX) NULL,
    Assunto VARCHAR(MAX) NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Data DATETIME NULL,
    Secundario VARCHAR(MAX) NULL,
    Contatados VARCHAR(MAX) NULL,
    Consultor VARCHAR(MAX) NULL,
    Duracao INT NULL,
    Agenda INT NULL,
    Motivo VARCHAR(MAX) NULL,
    Acao VARCHAR(MAX) NULL,
    Categoria VARCHAR(MAX) NULL,
    Avaliacao INT NULL
);

CREATE TABLE CRMAtividades (
    Id VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Categoria VARCHAR(MAX) NULL
);

CREATE TABLE CRMCategorias (
    Id VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Categoria VARCHAR(MAX) NULL
);

CREATE TABLE CRMFollowUps (
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Data DATETIME NULL,
    Consultor VARCHAR(MAX) NULL,
    Detalhamento VARCHAR(MAX) NULL,
    Negociacao VARCHAR(MAX) NULL
);

CREATE TABLE CRMNegociacoes (
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Prospect INT NULL,
    Data DATETIME NULL,
    Consultor VARCHAR(MAX) NULL,
    Situacao VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    Detalhamento VARCHAR(MAX) NULL
);

CREATE TABLE CRMOS (
    Clifor VARCHAR(MAX) NULL,
    Assunto VARCHAR(MAX) NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Tipo VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    Situacao VARCHAR(MAX) NULL,
    Secundario VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    DataPrevTermino DATETIME NULL,
    Consultor VARCHAR(MAX) NULL,
    Executor VARCHAR(MAX) NULL,
    Detalhamento VARCHAR(MAX) NULL,
    Prioridade VARCHAR(MAX) NULL
);

CREATE TABLE CRMOSApontamentos (
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    OS INT NULL,
    Status VARCHAR(MAX) NULL,
    Situacao VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Executor VARCHAR(MAX) NULL,
    Detalhamento VARCHAR(MAX) NULL
);

CREATE TABLE CRMProspects (
    Clifor VARCHAR(MAX) NULL,
    Territorio VARCHAR(MAX) NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Nome VARCHAR(MAX) NULL,
    Telefone VARCHAR(MAX) NULL,
    Origem VARCHAR(MAX) NULL,
    ConsultoresLista VARCHAR(MAX) NULL,
    Contato VARCHAR(MAX) NULL,
    EMail VARCHAR(MAX) NULL,
    Ficha VARCHAR(MAX) NULL,
    Qualificacao VARCHAR(MAX) NULL,
    Potencial INT NULL,
    Atividade VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    Consultor VARCHAR(MAX) NULL
);

CREATE TABLE CST (
    Imposto VARCHAR(MAX) NULL,
    EntSai VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    ContraPartida VARCHAR(MAX) NULL,
    Tributado VARCHAR(MAX) NULL,
    Validade DATETIME NULL,
    RegraFiscal VARCHAR(MAX) NULL
);

CREATE TABLE CSTRT (
    Id VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Finalidade VARCHAR(MAX) NULL
);

CREATE TABLE Despesas (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    TipoRateio VARCHAR(MAX) NULL
);

CREATE TABLE DfesEventosManifestacao (
    Chave VARCHAR(MAX) NULL,
    TipoEvento VARCHAR(MAX) NULL,
    Emissao DATETIME NULL,
    NumEvento BIGINT NULL,
    CodRetorno INT NULL,
    MsgRetorno VARCHAR(MAX) NULL
);

CREATE TABLE EmpresasMetas (
    Empresa VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Valor DECIMAL(18,4) NULL
);

CREATE TABLE Equipes (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    XComissao DECIMAL(18,4) NULL,
    XPreco DECIMAL(18,4) NULL
);

CREATE TABLE EquipesMetas (
    Equipe VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Valor DECIMAL(18,4) NULL
);

CREATE TABLE Especies (
    Codigo VARCHAR(MAX) NULL,
    MeioPagamento VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    EndTEF VARCHAR(MAX) NULL,
    PermitePrazo VARCHAR(MAX) NULL,
    FlagCaixa VARCHAR(MAX) NULL,
    FlagPDV VARCHAR(MAX) NULL,
    MeioDestino VARCHAR(MAX) NULL,
    FlagPagamento VARCHAR(MAX) NULL,
    FlagRecebimento VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL
);

CREATE TABLE Estados (
    Sigla VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    AliquotaInterestadual DECIMAL(18,4) NULL
);

CREATE TABLE FiliaisMetas (
    Filial VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Valor DECIMAL(18,4) NULL
);

CREATE TABLE FiliaisRateios (
    Filial VARCHAR(MAX) NULL,
    Natureza VARCHAR(MAX) NULL,
    Percentual DECIMAL(18,4) NULL
);

CREATE TABLE FormasEntregas (
    Nome VARCHAR(MAX) NULL,
    Id VARCHAR(MAX) NULL,
    CifFob VARCHAR(MAX) NULL
);

CREATE TABLE Formatos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Origem VARCHAR(MAX) NULL
);

CREATE TABLE FormatosColunas (
    Ordem INT NULL,
    Coluna VARCHAR(MAX) NULL,
    Formato VARCHAR(MAX) NULL
);

CREATE TABLE FormatosPermissoes (
    RegraSeguranca VARCHAR(MAX) NULL,
    Formato VARCHAR(MAX) NULL
);

CREATE TABLE FormatosSubFuncoes (
    Ordem INT NULL,
    SubFuncao VARCHAR(MAX) NULL,
    Formato VARCHAR(MAX) NULL
);

CREATE TABLE Grades (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Cor VARCHAR(MAX) NULL,
    Tamanho VARCHAR(MAX) NULL,
    Genero VARCHAR(MAX) NULL,
    Colecao VARCHAR(MAX) NULL,
    Outra VARCHAR(MAX) NULL,
    OutraNome VARCHAR(MAX) NULL
);

CREATE TABLE Imagens (
    Nome VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Conteudo VARBINARY(MAX) NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Origem VARCHAR(MAX) NULL
);

CREATE TABLE Impostos (
    Codigo VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    TipoImposto VARCHAR(MAX) NULL,
    Aliquota DECIMAL(18,4) NULL,
    FlagAliquotas VARCHAR(MAX) NULL,
    PercRedBase DECIMAL(18,4) NULL,
    PercAgregado DECIMAL(18,4) NULL,
    CST VARCHAR(MAX) NULL,
    DestacaNF VARCHAR(MAX) NULL,
    FlagSomaNota VARCHAR(MAX) NULL,
    FlagCredDeb VARCHAR(MAX) NULL,
    FlagSomaICMS VARCHAR(MAX) NULL,
    FlagSomaICMR VARCHAR(MAX) NULL,
    FlagSomaIPI VARCHAR(MAX) NULL,
    FlagSomaISS VARCHAR(MAX) NULL,
    FlagSomaRed VARCHAR(MAX) NULL,
    RegraFiscal VARCHAR(MAX) NULL,
    PercAproveitamento DECIMAL(18,4) NULL,
    ModalidadeBC VARCHAR(MAX) NULL,
    FlagDifal VARCHAR(MAX) NULL,
    FlagFCP VARCHAR(MAX) NULL,
    CodEnquadramentoIPI VARCHAR(MAX) NULL,
    MotivoDesoneraICMS VARCHAR(MAX) NULL,
    FlagSomaDescBaseST VARCHAR(MAX) NULL
);

CREATE TABLE ImpostosGrupos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE Indices (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE IndicesDatas (
    Codigo VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Valor DECIMAL(18,4) NULL
);

CREATE TABLE Intermediadores (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Login VARCHAR(MAX) NULL,
    CNPJ VARCHAR(MAX) NULL
);

CREATE TABLE InventarioProdutos (
    Produto VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Saldo DECIMAL(18,4) NULL,
    Custo DECIMAL(18,4) NULL,
    CustoMedio DECIMAL(18,4) NULL
);

CREATE TABLE InventarioProdutosTerceiros (
    Clifor VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Saldo DECIMAL(18,4) NULL,
    Custo DECIMAL(18,4) NULL,
    CustoMedio DECIMAL(18,4) NULL
);

CREATE TABLE LFAjustesApuracao (
    Filial VARCHAR(MAX) NULL,
    TipoImposto VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    UF VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Descricao VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL
);

CREATE TABLE LFApuraImpostos (
    Filial VARCHAR(MAX) NULL,
    TipoImposto VARCHAR(MAX) NULL,
    UF VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    SaldoCredorAnt DECIMAL(18,4) NULL,
    DebitosExtraPur DECIMAL(18,4) NULL
);

CREATE TABLE LFCodAjDocFiscal (
    Codigo VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL
);

CREATE TABLE LFCodAjustesApuracao (
    TipoImposto VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL
);

CREATE TABLE LFCodObrigacoes (
    Codigo VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL
);

CREATE TABLE LFGuiasDAE (
    NumDAE VARCHAR(MAX) NULL,
    NumProcesso VARCHAR(MAX) NULL,
    IndProcesso VARCHAR(MAX) NULL,
    DescProcesso VARCHAR(MAX) NULL,
    CodObservacao VARCHAR(MAX) NULL,
    TipoImposto VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Filial VARCHAR(MAX) NULL
);

CREATE TABLE LFGuiasImpostos (
    Filial VARCHAR(MAX) NULL,
    TipoImposto VARCHAR(MAX) NULL,
    CodObrigacoes VARCHAR(MAX) NULL,
    UF VARCHAR(MAX) NULL,
    MesRef DATETIME NULL,
    DataVencto DATETIME NULL,
    CodReceita VARCHAR(MAX) NULL,
    NumProcesso VARCHAR(MAX) NULL,
    IndProcesso VARCHAR(MAX) NULL,
    ValorObrig DECIMAL(18,4) NULL,
    DescProcesso VARCHAR(MAX) NULL,
    TxtComplementar VARCHAR(MAX) NULL
);

CREATE TABLE LFObservacoes (
    Descricao VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL
);

CREATE TABLE LFTextos (
    Codigo VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL
);

CREATE TABLE LFValoresDeclaratorios (
    Codigo VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Descricao VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL,
    Filial VARCHAR(MAX) NULL
);

CREATE TABLE LoginsUsuarios (
    DataVerificacao DATETIME NULL,
    Usuario INT NULL,
    SenhaHash VARBINARY(MAX) NULL,
    SenhaSalt VARBINARY(MAX) NULL,
    Login VARCHAR(MAX) NULL,
    TokenVerificacao VARCHAR(MAX) NULL,
    TokenAlteracaoSenha VARCHAR(MAX) NULL,
    DataExpiracaoTokenAlteracaoSenha DATETIME NULL,
    RefreshToken VARCHAR(MAX) NULL,
    DataExpiracaoRefreshToken VARCHAR(MAX) NULL
);

CREATE TABLE MarcasFornecedores (
    Fornecedor VARCHAR(MAX) NULL
);

CREATE TABLE MarmoProdutos (
    Id VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Preco DECIMAL(18,4) NULL,
    Tipo VARCHAR(MAX) NULL,
    FlagExpedivel VARCHAR(MAX) NULL,
    TipoMedida VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL
);

CREATE TABLE MarmoResponsaveis (
    Id BIGINT NULL,
    Nome VARCHAR(MAX) NULL,
    Usuario VARCHAR(MAX) NULL,
    Vendedor VARCHAR(MAX) NULL,
    FlagFinanceiro VARCHAR(MAX) NULL,
    FlagComercial VARCHAR(MAX) NULL,
    FlagFaturamento VARCHAR(MAX) NULL,
    FlagMedicao VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    EMail VARCHAR(MAX) NULL
);

CREATE TABLE Mdfe (
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    Filial VARCHAR(MAX) NULL,
    Serie VARCHAR(MAX) NULL,
    Numero INT NULL,
    Status VARCHAR(MAX) NULL,
    PesoBruto DECIMAL(18,4) NULL,
    Modalidade VARCHAR(MAX) NULL,
    DataEmissao DATETIME NULL,
    PaisCarga VARCHAR(MAX) NULL,
    UFCarga VARCHAR(MAX) NULL,
    PaisDescarga VARCHAR(MAX) NULL,
    UFDescarga VARCHAR(MAX) NULL,
    DataHoraInicio DATETIME NULL,
    DataHoraAutorizacao DATETIME NULL,
    ValorCarga DECIMAL(18,4) NULL,
    UnidMedida VARCHAR(MAX) NULL,
    FormaEmissao VARCHAR(MAX) NULL,
    TipoTransp VARCHAR(MAX) NULL,
    Chave VARCHAR(MAX) NULL,
    Protocolo VARCHAR(MAX) NULL,
    CSTAT VARCHAR(MAX) NULL,
    Justificativa VARCHAR(MAX) NULL,
    InfAdicional VARCHAR(MAX) NULL,
    InfAdFisco VARCHAR(MAX) NULL,
    DataHoraEncerra VARCHAR(MAX) NULL,
    MunicipioEncerra VARCHAR(MAX) NULL,
    PaisEncerra VARCHAR(MAX) NULL,
    UFEncerra VARCHAR(MAX) NULL,
    UsuarioEncerra VARCHAR(MAX) NULL,
    CNPJAUTORIZADO1 VARCHAR(MAX) NULL,
    CNPJAUTORIZADO2 VARCHAR(MAX) NULL,
    CNPJAUTORIZADO3 VARCHAR(MAX) NULL,
    RNTRC INT NULL,
    CIOT VARCHAR(MAX) NULL,
    CIOTCNPJ VARCHAR(MAX) NULL,
    CODAGPORTO VARCHAR(MAX) NULL,
    CPFCONDUTOR1 VARCHAR(MAX) NULL,
    NOMECONDUTOR1 VARCHAR(MAX) NULL,
    CPFCONDUTOR2 VARCHAR(MAX) NULL,
    NOMECONDUTOR2 VARCHAR(MAX) NULL,
    CPFCONDUTOR3 VARCHAR(MAX) NULL,
    NOMECONDUTOR3 VARCHAR(MAX) NULL,
    DataSaida DATETIME NULL
);

CREATE TABLE MDFELacre (
    SeqMdfe INT NULL,
    Lacre VARCHAR(MAX) NULL
);

CREATE TABLE MDFEMunicipiosCarga (
    SeqMdfe INT NULL,
    CodMunicipio VARCHAR(MAX) NULL
);

CREATE TABLE MDFENotaDescarga (
    SeqNota INT NULL,
    SeqMDFe INT NULL,
    CodMunicipio VARCHAR(MAX) NULL,
    ChaveAvulsa VARCHAR(MAX) NULL,
    Reentrega VARCHAR(MAX) NULL
);

CREATE TABLE MDFEUFPercurso (
    SeqMdfe INT NULL,
    Pais VARCHAR(MAX) NULL,
    Estado VARCHAR(MAX) NULL,
    Ordem INT NULL
);

CREATE TABLE MDFEValePedagio (
    SeqMdfe INT NULL,
    CNPJFornec VARCHAR(MAX) NULL,
    CNPJPagto VARCHAR(MAX) NULL,
    NroCompra VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL
);

CREATE TABLE MDFEVeiculo (
    Tipo VARCHAR(MAX) NULL,
    SeqMdfe INT NULL,
    Transportadora VARCHAR(MAX) NULL,
    Placa VARCHAR(MAX) NULL,
    Tara DECIMAL(18,4) NULL,
    CapacidadeKg DECIMAL(18,4) NULL,
    CapacidadeM3 DECIMAL(18,4) NULL,
    TipoRodado VARCHAR(MAX) NULL,
    Carroceria VARCHAR(MAX) NULL,
    Pais VARCHAR(MAX) NULL,
    UF VARCHAR(MAX) NULL,
    Renavam VARCHAR(MAX) NULL,
    CnpjProp VARCHAR(MAX) NULL,
    RntrcProp DECIMAL(18,4) NULL,
    NomeProp VARCHAR(MAX) NULL,
    IeProp VARCHAR(MAX) NULL,
    UFProp VARCHAR(MAX) NULL,
    TipoProp VARCHAR(MAX) NULL,
    CarroceriaProp VARCHAR(MAX) NULL
);

CREATE TABLE MemoriaAPI (
    Tabela VARCHAR(MAX) NULL,
    Campo VARCHAR(MAX) NULL,
    Categoria VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Conteudo VARBINARY(MAX) NULL
);

CREATE TABLE Memorias (
    Id VARCHAR(MAX) NULL,
    Usuario VARCHAR(MAX) NULL,
    Valor VARCHAR(MAX) NULL
);

CREATE TABLE MenusFavoritos (
    Usuario VARCHAR(MAX) NULL,
    Programa VARCHAR(MAX) NULL,
    Texto VARCHAR(MAX) NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE Modelos (
    LogoMarca INT NULL,
    Origem VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Layout VARCHAR(MAX) NULL,
    Titulo VARCHAR(MAX) NULL,
    PrimeiroTexto VARCHAR(MAX) NULL,
    SegundoTexto VARCHAR(MAX) NULL,
    TerceiroTexto VARCHAR(MAX) NULL
);

CREATE TABLE MODELOSBOLETOSLASER (
    Modelo VARCHAR(MAX) NULL,
    Banco VARCHAR(MAX) NULL,
    AGENCIACEDENTE VARCHAR(MAX) NULL,
    DIGITOAGENCIA VARCHAR(MAX) NULL,
    CONTACOBRANCA VARCHAR(MAX) NULL,
    DIGITOCONTA VARCHAR(MAX) NULL,
    CODIGOCEDENTE VARCHAR(MAX) NULL,
    DIGITOCODIGO VARCHAR(MAX) NULL,
    CARTEIRA6 VARCHAR(MAX) NULL,
    CIP VARCHAR(MAX) NULL
);

CREATE TABLE ModelosColunas (
    Ordem INT NULL,
    Coluna VARCHAR(MAX) NULL,
    Cabecalho VARCHAR(MAX) NULL,
    Formatacao VARCHAR(MAX) NULL,
    Alinhamento VARCHAR(MAX) NULL,
    Largura DECIMAL(18,4) NULL,
    TipoDado VARCHAR(MAX) NULL,
    Visivel VARCHAR(MAX) NULL,
    Modelo VARCHAR(MAX) NULL
);

CREATE TABLE ModelosLayoutes (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Origem VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Conteudo VARBINARY(MAX) NULL
);

CREATE TABLE ModelosPermissoes (
    RegraSeguranca VARCHAR(MAX) NULL,
    Modelo VARCHAR(MAX) NULL,
    Totalizador VARCHAR(MAX) NULL
);

CREATE TABLE ModelosTotalizadores (
    Modelo VARCHAR(MAX) NULL,
    Totalizador VARCHAR(MAX) NULL,
    Ordem INT NULL
);

CREATE TABLE Municipios (
    Nome VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Estado VARCHAR(MAX) NULL,
    Pais VARCHAR(MAX) NULL
);

CREATE TABLE Mv (
    CCusto VARCHAR(MAX) NULL,
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    Filial VARCHAR(MAX) NULL,
    Fato VARCHAR(MAX) NULL,
    Operacao VARCHAR(MAX) NULL,
    DataEmissao DATETIME NULL,
    DataEntSai DATETIME NULL,
    Serie VARCHAR(MAX) NULL,
    Numero INT NULL,
    Status VARCHAR(MAX) NULL,
    FlagEmissao VARCHAR(MAX) NULL,
    ChaveNFE VARCHAR(MAX) NULL,
    TipoNota VARCHAR(MAX) NULL,
    NFEFinalidade VARCHAR(MAX) NULL,
    Razao DECIMAL(18,4) NULL,
    VrMercadoria DECIMAL(18,4) NULL,
    CPG VARCHAR(MAX) NULL,
    ComissaoPerc DECIMAL(18,4) NULL,
    Valor DECIMAL(18,4) NULL,
    VrServico DECIMAL(18,4) NULL,
    Destinacao VARCHAR(MAX) NULL,
    Tic VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL,
    Natureza VARCHAR(MAX) NULL,
    Deducoes DECIMAL(18,4) NULL,
    DespesaDentro DECIMAL(18,4) NULL,
    DespesaFora DECIMAL(18,4) NULL,
    Desconto DECIMAL(18,4) NULL,
    Subserie VARCHAR(MAX) NULL,
    DataCompetencia DATETIME NULL,
    DataDigitacao DATETIME NULL,
    CiFob VARCHAR(MAX) NULL,
    ComissaoVr DECIMAL(18,4) NULL,
    EspecieNota VARCHAR(MAX) NULL,
    CodMunicPrestServ VARCHAR(MAX) NULL,
    SubstitutoTributario VARCHAR(MAX) NULL,
    ProtocoloNFE VARCHAR(MAX) NULL,
    FlagIntegracao VARCHAR(MAX) NULL,
    NFEFormaEmissao VARCHAR(MAX) NULL,
    NFEResultado VARCHAR(MAX) NULL,
    NFEMotivo VARCHAR(MAX) NULL,
    ContigenciaDataHora VARCHAR(MAX) NULL,
    ContigenciaJustificativa VARCHAR(MAX) NULL,
    DespesaComercial DECIMAL(18,4) NULL,
    ImpostoPresumido DECIMAL(18,4) NULL,
    StatusMotivo VARCHAR(MAX) NULL,
    Motivo VARCHAR(MAX) NULL,
    Presencial VARCHAR(MAX) NULL,
    NumeroDE VARCHAR(MAX) NULL,
    Qualidade DECIMAL(18,4) NULL,
    ComissaoBase DECIMAL(18,4) NULL,
    HoraEmissao DATETIME NULL,
    CodTextoLivroFiscal VARCHAR(MAX) NULL,
    TextoLivroFiscal VARCHAR(MAX) NULL,
    CodTextoInfFisco VARCHAR(MAX) NULL,
    TextoFiscal VARCHAR(MAX) NULL,
    CodNaturezaOperacao VARCHAR(MAX) NULL,
    NomeNaturezaOperacao VARCHAR(MAX) NULL,
    Usuario VARCHAR(MAX) NULL,
    Pedido INT NULL,
    DataSaida DATETIME NULL,
    Estatus VARCHAR(MAX) NULL,
    Clifor VARCHAR(MAX) NULL,
    Produtos VARCHAR(MAX) NULL,
    TextoInfFisco VARCHAR(MAX) NULL
);

CREATE TABLE MVCce (
    SeqNota INT NULL,
    Sequencia INT NULL,
    Correcao VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Protocolo VARCHAR(MAX) NULL
);

CREATE TABLE MVCliFor (
    Vendedor VARCHAR(MAX) NULL,
    SeqNota INT NULL,
    Clifor VARCHAR(MAX) NULL,
    Equipe VARCHAR(MAX) NULL,
    Variante VARCHAR(MAX) NULL,
    Promotor VARCHAR(MAX) NULL,
    Intermediador VARCHAR(MAX) NULL,
    Logradouro VARCHAR(MAX) NULL,
    Numero INT NULL,
    Complemento VARCHAR(MAX) NULL,
    Bairro VARCHAR(MAX) NULL,
    Cidade VARCHAR(MAX) NULL,
    CEP VARCHAR(MAX) NULL,
    Estado VARCHAR(MAX) NULL,
    Pais VARCHAR(MAX) NULL,
    PontoReferencia VARCHAR(MAX) NULL,
    Distrito VARCHAR(MAX) NULL,
    CodigoMunicipio VARCHAR(MAX) NULL,
    HorarioEntrega VARCHAR(MAX) NULL,
    Contato VARCHAR(MAX) NULL,
    Telefone VARCHAR(MAX) NULL,
    TaxaEntrega DECIMAL(18,4) NULL,
    Rota VARCHAR(MAX) NULL
);

CREATE TABLE MVDeducoes (
    SeqNota INT NULL,
    Tipo VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL,
    Operacao VARCHAR(MAX) NULL,
    Base DECIMAL(18,4) NULL,
    Aliquota DECIMAL(18,4) NULL,
    TipoReceita VARCHAR(MAX) NULL
);

CREATE TABLE MVDespesas (
    Fornecedor VARCHAR(MAX) NULL,
    SeqNota INT NULL,
    Codigo VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL,
    FlagDentroFora VARCHAR(MAX) NULL,
    Texto VARCHAR(MAX) NULL,
    FlagComercial VARCHAR(MAX) NULL
);

CREATE TABLE MVDI (
    SeqNota INT NULL,
    NumeroDI BIGINT NULL,
    TipoDI VARCHAR(MAX) NULL,
    DataDI DATETIME NULL,
    LocalDesembaraco VARCHAR(MAX) NULL,
    UFDesembaraco VARCHAR(MAX) NULL,
    DataDesembaracao DATETIME NULL,
    CodigoExportador VARCHAR(MAX) NULL,
    ValorServico DECIMAL(18,4) NULL,
    ValorBasePIS DECIMAL(18,4) NULL,
    ValorPIS DECIMAL(18,4) NULL,
    DataPagPIS DATETIME NULL,
    ValorBaseCOFINS DECIMAL(18,4) NULL,
    ValorCOFINS DECIMAL(18,4) NULL,
    DataPagCOFINS DATETIME NULL,
    LocalExecucaoServico VARCHAR(MAX) NULL,
    Drawback VARCHAR(MAX) NULL,
    Carimbo VARCHAR(MAX) NULL,
    RegimeEspecial VARCHAR(MAX) NULL,
    ViaTransp VARCHAR(MAX) NULL,
    ValorAFRMM DECIMAL(18,4) NULL,
    FormaIntermediacao VARCHAR(MAX) NULL,
    CNPJAdquirente VARCHAR(MAX) NULL,
    UFAdquirente VARCHAR(MAX) NULL
);

CREATE TABLE MVDIAdicao (
    SeqNota INT NULL,
    NumeroDI BIGINT NULL,
    NumeroAdicao INT NULL,
    Item INT NULL,
    CodigoFabricante VARCHAR(MAX) NULL,
    ValorDesconto DECIMAL(18,4) NULL
);

CREATE TABLE MVDinamica (
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    SeqNota INT NULL,
    Edicao DATETIME NULL,
    Status VARCHAR(MAX) NULL,
    Motivo VARCHAR(MAX) NULL,
    Mensagem VARCHAR(MAX) NULL
);

CREATE TABLE MVFormContingencia (
    Serie VARCHAR(MAX) NULL,
    NumInicFormSeg VARCHAR(MAX) NULL,
    NumFinFormSeg VARCHAR(MAX) NULL,
    Autorizacao VARCHAR(MAX) NULL,
    Dispositivo VARCHAR(MAX) NULL,
    Inutilizado VARCHAR(MAX) NULL,
    DataConting VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL
);

CREATE TABLE MVImagens (
    SeqNota INT NULL,
    Imagem INT NULL
);

CREATE TABLE MVImpostos (
    Imposto VARCHAR(MAX) NULL,
    SeqItem INT NULL,
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    VrBase DECIMAL(18,4) NULL,
    Valor DECIMAL(18,4) NULL,
    Aliquota DECIMAL(18,4) NULL,
    FlagCredDeb VARCHAR(MAX) NULL,
    FlagSomaNota VARCHAR(MAX) NULL,
    PercRedBase DECIMAL(18,4) NULL,
    PercAgregado DECIMAL(18,4) NULL,
    DestacaNF VARCHAR(MAX) NULL,
    FlagSomaRed VARCHAR(MAX) NULL,
    VrRedBase DECIMAL(18,4) NULL,
    VrAgregado DECIMAL(18,4) NULL,
    VrRedImposto DECIMAL(18,4) NULL,
    VrDesoneracao DECIMAL(18,4) NULL,
    RegraFiscal VARCHAR(MAX) NULL,
    PercAproveitamento DECIMAL(18,4) NULL,
    Regra VARCHAR(MAX) NULL,
    ModalidadeBC VARCHAR(MAX) NULL,
    OrigemFiscal VARCHAR(MAX) NULL,
    CST VARCHAR(MAX) NULL,
    STFlagDevido VARCHAR(MAX) NULL,
    FlagDifal VARCHAR(MAX) NULL,
    FlagFCP VARCHAR(MAX) NULL,
    CodEnquadramentoIPI VARCHAR(MAX) NULL,
    MotivoDesoneraICMS VARCHAR(MAX) NULL,
    VrSTRetidoEntrada DECIMAL(18,4) NULL
);

CREATE TABLE MVImpostosAjustes (
    CodAjFiscal VARCHAR(MAX) NULL,
    Base DECIMAL(18,4) NULL,
    Aliquota DECIMAL(18,4) NULL,
    Valor DECIMAL(18,4) NULL,
    Outros DECIMAL(18,4) NULL,
    DescricaoCompl VARCHAR(MAX) NULL,
    CodObs VARCHAR(MAX) NULL,
    SeqMVImposto INT NULL,
    Data DATETIME NULL,
    BaseRet DECIMAL(18,4) NULL,
    AliquotaRet DECIMAL(18,4) NULL,
    ValorRet DECIMAL(18,4) NULL
);

CREATE TABLE MVInformacoesAdicionais (
    SeqNota INT NULL,
    CodTextoFisco VARCHAR(MAX) NULL,
    TextoInfFisco VARCHAR(MAX) NULL
);

CREATE TABLE MVInternos (
    CCusto VARCHAR(MAX) NULL,
    SeqNota INT NULL,
    SeqMVCompra INT NULL,
    SeqFase INT NULL,
    SeqMVProducao INT NULL,
    TipoProducao VARCHAR(MAX) NULL
);

CREATE TABLE MVInutilizacoes (
    Data DATETIME NULL,
    Numero INT NULL,
    Filial VARCHAR(MAX) NULL,
    Serie VARCHAR(MAX) NULL,
    Modelo VARCHAR(MAX) NULL,
    Justificativa VARCHAR(MAX) NULL,
    Operacao VARCHAR(MAX) NULL,
    Protocolo VARCHAR(MAX) NULL
);

CREATE TABLE MVItens (
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    Item INT NULL,
    Produto VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    PrecoUnit DECIMAL(18,4) NULL,
    Valor DECIMAL(18,4) NULL,
    PedidoItem INT NULL,
    SeqNota INT NULL,
    Proporcao DECIMAL(18,4) NULL,
    QuantidadeReal DECIMAL(18,4) NULL,
    CFOP VARCHAR(MAX) NULL,
    CustoMedioAtual DECIMAL(18,4) NULL,
    CustoMedioAnterior DECIMAL(18,4) NULL,
    Custo DECIMAL(18,4) NULL,
    Unidade VARCHAR(MAX) NULL,
    Desconto DECIMAL(18,4) NULL,
    Destinacao VARCHAR(MAX) NULL,
    Propriedade VARCHAR(MAX) NULL,
    Vendedor VARCHAR(MAX) NULL,
    CodAlternativo VARCHAR(MAX) NULL,
    Bonificacao VARCHAR(MAX) NULL,
    Peso DECIMAL(18,4) NULL,
    Volume DECIMAL(18,4) NULL,
    CCT VARCHAR(MAX) NULL,
    DescontoPartePerc DECIMAL(18,4) NULL,
    DescontoParteValor DECIMAL(18,4) NULL,
    SaldoAnterior DECIMAL(18,4) NULL,
    CustoVenda DECIMAL(18,4) NULL,
    PrecoUnitTabela DECIMAL(18,4) NULL,
    NomeExtra VARCHAR(MAX) NULL,
    Texto VARCHAR(MAX) NULL,
    CustoMedioImportado DECIMAL(18,4) NULL,
    CustoUnitImp DECIMAL(18,4) NULL,
    ImpostoPresumido DECIMAL(18,4) NULL,
    Cest VARCHAR(MAX) NULL,
    Qualidade DECIMAL(18,4) NULL
);

CREATE TABLE MVItensLog (
    Produto VARCHAR(MAX) NULL,
    Unidade VARCHAR(MAX) NULL
);

CREATE TABLE MVItensReferenciados (
    Item INT NULL,
    ItemReferenciado VARCHAR(MAX) NULL
);

CREATE TABLE MVLotes (
    Lote VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    SeqItem INT NULL,
    VaiParaNFe VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL
);

CREATE TABLE MVPecas (
    SeqItem INT NULL,
    Medida1 DECIMAL(18,4) NULL,
    Medida2 DECIMAL(18,4) NULL,
    Medida3 DECIMAL(18,4) NULL,
    Quantidade DECIMAL(18,4) NULL
);

CREATE TABLE MVReferenciadas (
    SeqNota INT NULL,
    SeqNotaReferenciada INT NULL
);

CREATE TABLE MVSeries (
    SeqItem INT NULL,
    Produto VARCHAR(MAX) NULL,
    Serie VARCHAR(MAX) NULL
);

CREATE TABLE MVServicos (
    NumeroRPS INT NULL,
    IdNota INT NULL,
    Serie VARCHAR(MAX) NULL,
    MunicipioPrestacaoServico VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    CodServicoMunicipal VARCHAR(MAX) NULL,
    CodServicoNacional VARCHAR(MAX) NULL,
    RegimeTributario VARCHAR(MAX) NULL,
    NaturezaOperacao VARCHAR(MAX) NULL,
    IncentivadorCultural VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    CNAE VARCHAR(MAX) NULL
);

CREATE TABLE MVTransferencias (
    Filial VARCHAR(MAX) NULL,
    SeqNota INT NULL,
    Rota VARCHAR(MAX) NULL
);

CREATE TABLE MVTransportadoras (
    Nome VARCHAR(MAX) NULL,
    DataPrevEntrega DATETIME NULL,
    SeqNota INT NULL,
    Codigo VARCHAR(MAX) NULL,
    Placa VARCHAR(MAX) NULL,
    Endereco VARCHAR(MAX) NULL,
    Municipio VARCHAR(MAX) NULL,
    Estado VARCHAR(MAX) NULL,
    Pais VARCHAR(MAX) NULL,
    Via VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    PesoLiquido DECIMAL(18,4) NULL,
    PesoBruto DECIMAL(18,4) NULL,
    Cubagem DECIMAL(18,4) NULL,
    Conhecimento VARCHAR(MAX) NULL,
    CNPJ VARCHAR(MAX) NULL,
    Inscricao VARCHAR(MAX) NULL,
    Volumes INT NULL,
    MarcaVolume VARCHAR(MAX) NULL,
    EspecieVolume VARCHAR(MAX) NULL,
    NumeracaoVolume VARCHAR(MAX) NULL
);

CREATE TABLE MVTrocas (
    Fornecedor VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL
);

CREATE TABLE MVXML (
    Evolucao VARCHAR(MAX) NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    IdNota INT NULL,
    ChaveNFE VARCHAR(MAX) NULL,
    Evento VARCHAR(MAX) NULL,
    Emissao VARCHAR(MAX) NULL,
    AceiteDestinatario VARCHAR(MAX) NULL,
    DataAceite DATETIME NULL,
    StatusSEFAZ VARCHAR(MAX) NULL,
    CodigoSEFAZ VARCHAR(MAX) NULL,
    MensagemSEFAZ VARCHAR(MAX) NULL,
    DataEmissao DATETIME NULL,
    DataGravacao DATETIME NULL,
    CNPJEmitente VARCHAR(MAX) NULL,
    TextoXML VARBINARY(MAX) NULL,
    Filial VARCHAR(MAX) NULL
);

CREATE TABLE MVXMLConsultas (
    CNPJ VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    StatusUltConsulta VARCHAR(MAX) NULL,
    NSU BIGINT NULL
);

CREATE TABLE MVXMLManifestacoes (
    Emissor VARCHAR(MAX) NULL,
    Chave VARCHAR(MAX) NULL,
    Tipo INT NULL,
    FilialCNPJ VARCHAR(MAX) NULL,
    EmissorCNPJ VARCHAR(MAX) NULL,
    EmissorIE VARCHAR(MAX) NULL,
    Emissao DATETIME NULL,
    Valor DECIMAL(18,4) NULL,
    IdXML INT NULL,
    Evento VARCHAR(MAX) NULL,
    DataConsulta DATETIME NULL,
    NSU BIGINT NULL
);

CREATE TABLE Naturezas (
    Nome VARCHAR(MAX) NULL,
    Id VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    Grupo VARCHAR(MAX) NULL
);

CREATE TABLE NaturezasGrupos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE NCM (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Natureza VARCHAR(MAX) NULL,
    CCT VARCHAR(MAX) NULL,
    AliquotaImpostoNac DECIMAL(18,4) NULL,
    AliquotaImpostoImp DECIMAL(18,4) NULL,
    AliquotaImpostoFederal DECIMAL(18,4) NULL,
    AliquotaImpostoEstadual DECIMAL(18,4) NULL,
    AliquotaImpostoMunicipal DECIMAL(18,4) NULL,
    AliquotaImpostoData DATETIME NULL,
    AliquotaImpostoOrigem VARCHAR(MAX) NULL,
    Validade DATETIME NULL
);

CREATE TABLE NCMEstados (
    NCM VARCHAR(MAX) NULL,
    EstadoOrigem VARCHAR(MAX) NULL,
    EstadoDestino VARCHAR(MAX) NULL,
    Convenio VARCHAR(MAX) NULL,
    AliquotaInterna DECIMAL(18,4) NULL,
    MVA DECIMAL(18,4) NULL,
    PercReducao DECIMAL(18,4) NULL
);

CREATE TABLE NcmXPisCof (
    Cst_PisCof INT NULL,
    Ncm VARCHAR(MAX) NULL
);

CREATE TABLE NeogridConfiguracoes (
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Centralizadora VARCHAR(MAX) NULL,
    CondicaoPagamento VARCHAR(MAX) NULL,
    Transportadora VARCHAR(MAX) NULL,
    Vendedor VARCHAR(MAX) NULL,
    BloqueiaPedido VARCHAR(MAX) NULL,
    AceitaCondicaoPagamentoCliente VARCHAR(MAX) NULL
);

CREATE TABLE Numeracoes (
    Codigo VARCHAR(MAX) NULL,
    Numero INT NULL,
    Finalidade VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    SerieEspecie VARCHAR(MAX) NULL,
    Empresa VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    Alteravel VARCHAR(MAX) NULL,
    NumeroInf VARCHAR(MAX) NULL,
    NumeroSup VARCHAR(MAX) NULL,
    CodigoInf VARCHAR(MAX) NULL,
    CodigoSup VARCHAR(MAX) NULL,
    Fiscal VARCHAR(MAX) NULL,
    Edicao DATETIME NULL,
    Operador VARCHAR(MAX) NULL
);

CREATE TABLE Operacoes (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Fato VARCHAR(MAX) NULL,
    Transacao VARCHAR(MAX) NULL,
    XComissao DECIMAL(18,4) NULL,
    NaturezaOperacao VARCHAR(MAX) NULL,
    NaturezaFinanceira VARCHAR(MAX) NULL
);

CREATE TABLE Origens (
    Nome VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL
);

CREATE TABLE P1Contribuintes (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    RazaoFiscal VARCHAR(MAX) NULL,
    CNPJ VARCHAR(MAX) NULL,
    InscEstadual VARCHAR(MAX) NULL,
    Endereco VARCHAR(MAX) NULL,
    EnderecoNumero INT NULL,
    EnderecoComplemento VARCHAR(MAX) NULL,
    Bairro VARCHAR(MAX) NULL,
    Cidade VARCHAR(MAX) NULL,
    CEP VARCHAR(MAX) NULL,
    Estado VARCHAR(MAX) NULL,
    Pais VARCHAR(MAX) NULL,
    Contato VARCHAR(MAX) NULL,
    Telefone VARCHAR(MAX) NULL,
    Fax VARCHAR(MAX) NULL,
    EMail VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    PlanoOficial VARCHAR(MAX) NULL,
    CNAE VARCHAR(MAX) NULL,
    InscMunicipal VARCHAR(MAX) NULL,
    CodigoMunicipio VARCHAR(MAX) NULL,
    NomeResponsavel VARCHAR(MAX) NULL,
    CodigoResponsavel VARCHAR(MAX) NULL,
    CPFResponsavel VARCHAR(MAX) NULL,
    NIRE VARCHAR(MAX) NULL,
    XCustoVenda DECIMAL(18,4) NULL,
    XComissao DECIMAL(18,4) NULL,
    PercSimples DECIMAL(18,4) NULL,
    DataValidadePercSimples DATETIME NULL,
    DataConstituicao DATETIME NULL,
    RegimeTributario VARCHAR(MAX) NULL,
    ContribuinteIPI VARCHAR(MAX) NULL,
    ContribuinteST VARCHAR(MAX) NULL,
    CPFContador VARCHAR(MAX) NULL,
    NomeContador VARCHAR(MAX) NULL,
    EMailFiscal VARCHAR(MAX) NULL
);

CREATE TABLE P1Inventarios (
    Contribuinte VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    Data DATETIME NULL,
    QuantidadeCalculada VARCHAR(MAX) NULL
);

CREATE TABLE P1Notas (
    Contribuinte VARCHAR(MAX) NULL,
    Agente VARCHAR(MAX) NULL,
    Serie VARCHAR(MAX) NULL,
    Numero INT NULL,
    IdMV VARCHAR(MAX) NULL,
    IdSped VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Fato VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL,
    Quantidade DECIMAL(18,4) NULL,
    Itens INT NULL,
    CFOP VARCHAR(MAX) NULL,
    ValorICMS DECIMAL(18,4) NULL,
    ValorST DECIMAL(18,4) NULL,
    ValorSimples DECIMAL(18,4) NULL,
    ValorICMSRecalc DECIMAL(18,4) NULL,
    ValorSTRecalc DECIMAL(18,4) NULL,
    ValorSimplesRecalc DECIMAL(18,4) NULL,
    Tipo VARCHAR(MAX) NULL,
    SaldoAnterior DECIMAL(18,4) NULL,
    Entrada DECIMAL(18,4) NULL,
    Saida DECIMAL(18,4) NULL,
    SaldoAtual DECIMAL(18,4) NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE P1NotasItens (
    Contribuinte VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Serie VARCHAR(MAX) NULL,
    Numero INT NULL,
    IdSpedItem VARCHAR(MAX) NULL,
    NumItem VARCHAR(MAX) NULL,
    Id BIGINT NULL,
    Agente VARCHAR(MAX) NULL,
    Fato VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL,
    Quantidade DECIMAL(18,4) NULL,
    CFOP VARCHAR(MAX) NULL,
    ValorICMS DECIMAL(18,4) NULL,
    ValorST DECIMAL(18,4) NULL,
    ValorSimples DECIMAL(18,4) NULL,
    ValorICMSRecalc DECIMAL(18,4) NULL,
    ValorSTRecalc DECIMAL(18,4) NULL,
    ValorSimplesRecalc DECIMAL(18,4) NULL,
    Tipo VARCHAR(MAX) NULL,
    SaldoAnterior DECIMAL(18,4) NULL,
    Entrada DECIMAL(18,4) NULL,
    Saida DECIMAL(18,4) NULL,
    SaldoAtual DECIMAL(18,4) NULL,
    Produto VARCHAR(MAX) NULL,
    IdMVItem INT NULL
);

CREATE TABLE P1Produtos (
    Contribuinte VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL
);

CREATE TABLE P1Visoes (
    Contribuinte VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    Valor DECIMAL(18,4) NULL,
    ValorICMS DECIMAL(18,4) NULL,
    ValorST DECIMAL(18,4) NULL,
    Contador VARCHAR(MAX) NULL,
    Omissoes VARCHAR(MAX) NULL,
    SemLastro VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Tipo VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL
);

CREATE TABLE P3MV (
    Fato VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    Serie VARCHAR(MAX) NULL,
    Numero INT NULL,
    DataEmissao DATETIME NULL,
    EspecieNota VARCHAR(MAX) NULL,
    Subserie VARCHAR(MAX) NULL,
    Operacao VARCHAR(MAX) NULL,
    DataEntSai DATETIME NULL,
    DataDigitacao DATETIME NULL,
    Status VARCHAR(MAX) NULL,
    CPG VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL,
    VrMercadoria DECIMAL(18,4) NULL,
    VrServico DECIMAL(18,4) NULL,
    Destinacao VARCHAR(MAX) NULL,
    TipoNota VARCHAR(MAX) NULL,
    CiFob VARCHAR(MAX) NULL,
    ComissaoVr DECIMAL(18,4) NULL,
    ComissaoPerc DECIMAL(18,4) NULL,
    FlagEmissao VARCHAR(MAX) NULL,
    Desconto DECIMAL(18,4) NULL,
    Deducoes DECIMAL(18,4) NULL,
    DespesaDentro DECIMAL(18,4) NULL,
    DespesaFora DECIMAL(18,4) NULL,
    Razao DECIMAL(18,4) NULL,
    Tic VARCHAR(MAX) NULL,
    Natureza VARCHAR(MAX) NULL,
    CodMunicPrestServ VARCHAR(MAX) NULL,
    SubstitutoTributario VARCHAR(MAX) NULL,
    ProtocoloNFE VARCHAR(MAX) NULL,
    ChaveNFE VARCHAR(MAX) NULL,
    FlagIntegracao VARCHAR(MAX) NULL,
    NFEFinalidade VARCHAR(MAX) NULL,
    NFEFormaEmissao VARCHAR(MAX) NULL,
    NFEResultado VARCHAR(MAX) NULL,
    NFEMotivo VARCHAR(MAX) NULL,
    ContigenciaDataHora VARCHAR(MAX) NULL,
    ContigenciaJustificativa VARCHAR(MAX) NULL,
    DespesaComercial DECIMAL(18,4) NULL,
    ImpostoPresumido DECIMAL(18,4) NULL,
    StatusMotivo VARCHAR(MAX) NULL,
    CCusto VARCHAR(MAX) NULL,
    Motivo VARCHAR(MAX) NULL,
    Presencial VARCHAR(MAX) NULL,
    NumeroDE VARCHAR(MAX) NULL,
    Qualidade DECIMAL(18,4) NULL,
    ComissaoBase DECIMAL(18,4) NULL,
    HoraEmissao DATETIME NULL,
    CodTextoLivroFiscal VARCHAR(MAX) NULL,
    TextoLivroFiscal VARCHAR(MAX) NULL,
    CodTextoInfFisco VARCHAR(MAX) NULL,
    TextoFiscal VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL,
    CodNaturezaOperacao VARCHAR(MAX) NULL,
    NomeNaturezaOperacao VARCHAR(MAX) NULL,
    DestNome VARCHAR(MAX) NULL,
    DestCNPJ VARCHAR(MAX) NULL,
    DestIE VARCHAR(MAX) NULL,
    DestLogradouro VARCHAR(MAX) NULL,
    DestNumero VARCHAR(MAX) NULL,
    DestCpl VARCHAR(MAX) NULL,
    DestBairro VARCHAR(MAX) NULL,
    DestCodMunicipio VARCHAR(MAX) NULL,
    DestMunicipio VARCHAR(MAX) NULL,
    DestUF VARCHAR(MAX) NULL,
    DestCEP VARCHAR(MAX) NULL,
    DestFone VARCHAR(MAX) NULL,
    DestTipoContribuinte VARCHAR(MAX) NULL,
    DestEmail VARCHAR(MAX) NULL
);

CREATE TABLE P3MvImpostos (
    Fato VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    Serie VARCHAR(MAX) NULL,
    Numero INT NULL,
    DataEmissao DATETIME NULL,
    EspecieNota VARCHAR(MAX) NULL,
    Item INT NULL,
    Imposto VARCHAR(MAX) NULL,
    VrBase DECIMAL(18,4) NULL,
    Valor DECIMAL(18,4) NULL,
    Aliquota DECIMAL(18,4) NULL,
    PercRedBase DECIMAL(18,4) NULL,
    PercAgregado DECIMAL(18,4) NULL,
    DestacaNF VARCHAR(MAX) NULL,
    FlagSomaNota VARCHAR(MAX) NULL,
    FlagCredDeb VARCHAR(MAX) NULL,
    FlagSomaRed VARCHAR(MAX) NULL,
    VrRedBase DECIMAL(18,4) NULL,
    VrAgregado DECIMAL(18,4) NULL,
    VrRedImposto DECIMAL(18,4) NULL,
    VrDesoneracao DECIMAL(18,4) NULL,
    RegraFiscal VARCHAR(MAX) NULL,
    PercAproveitamento DECIMAL(18,4) NULL,
    Regra VARCHAR(MAX) NULL,
    Modalidadebc VARCHAR(MAX) NULL,
    OrigemFiscal VARCHAR(MAX) NULL,
    CST VARCHAR(MAX) NULL,
    StFlagDevido VARCHAR(MAX) NULL,
    FlagDifal VARCHAR(MAX) NULL,
    FlagFCP VARCHAR(MAX) NULL,
    Codenquadramentoipi VARCHAR(MAX) NULL,
    Motivodesoneraicms VARCHAR(MAX) NULL,
    VrSTRetidoEntrada DECIMAL(18,4) NULL
);

CREATE TABLE P3MVItens (
    Fato VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    Serie VARCHAR(MAX) NULL,
    Numero INT NULL,
    DataEmissao DATETIME NULL,
    EspecieNota VARCHAR(MAX) NULL,
    Item INT NULL,
    Produto VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Unidade VARCHAR(MAX) NULL,
    Proporcao DECIMAL(18,4) NULL,
    Quantidade DECIMAL(18,4) NULL,
    QuantidadeReal DECIMAL(18,4) NULL,
    PrecoUnit DECIMAL(18,4) NULL,
    Valor DECIMAL(18,4) NULL,
    Bonificacao VARCHAR(MAX) NULL,
    PedidoItem INT NULL,
    Peso DECIMAL(18,4) NULL,
    Volume DECIMAL(18,4) NULL,
    CFOP VARCHAR(MAX) NULL,
    Destinacao VARCHAR(MAX) NULL,
    Propriedade VARCHAR(MAX) NULL,
    Desconto DECIMAL(18,4) NULL,
    DescontoPartePerc DECIMAL(18,4) NULL,
    DescontoParteValor DECIMAL(18,4) NULL,
    CustoMedioAnterior DECIMAL(18,4) NULL,
    CustoMedioAtual DECIMAL(18,4) NULL,
    Custo DECIMAL(18,4) NULL,
    CustoVenda DECIMAL(18,4) NULL,
    Vendedor VARCHAR(MAX) NULL,
    PrecoUnitTabela DECIMAL(18,4) NULL,
    NomeExtra VARCHAR(MAX) NULL,
    Texto VARCHAR(MAX) NULL,
    CustoMedioImportado DECIMAL(18,4) NULL,
    CustoUnitImp DECIMAL(18,4) NULL,
    ImpostoPresumido DECIMAL(18,4) NULL,
    Cest VARCHAR(MAX) NULL,
    Qualidade DECIMAL(18,4) NULL
);

CREATE TABLE Paises (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    CodBACEN VARCHAR(MAX) NULL
);

CREATE TABLE PatBens (
    CCusto VARCHAR(MAX) NULL,
    Fornecedor VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Caracteristica VARCHAR(MAX) NULL,
    DataBaixa DATETIME NULL,
    VrVenda DECIMAL(18,4) NULL,
    Agregador VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    Localizacao VARCHAR(MAX) NULL,
    Grupo VARCHAR(MAX) NULL,
    NumPatrimonio VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL,
    Seguradora VARCHAR(MAX) NULL,
    VrSegurado DECIMAL(18,4) NULL,
    VrPremio DECIMAL(18,4) NULL,
    DataVencimentoSeguro DATETIME NULL,
    Responsavel VARCHAR(MAX) NULL,
    DataResponsavel DATETIME NULL,
    MotivoBaixa VARCHAR(MAX) NULL,
    VrCompra DECIMAL(18,4) NULL,
    Grafico VARCHAR(MAX) NULL
);

CREATE TABLE PatBensAvaliacoes (
    MesesVida INT NULL,
    Bem VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL
);

CREATE TABLE PatBensCIAP (
    NfeUnidItem VARCHAR(MAX) NULL,
    CodigoSped VARCHAR(MAX) NULL,
    QteParcelas VARCHAR(MAX) NULL,
    VrICMS VARCHAR(MAX) NULL,
    VrICMSST VARCHAR(MAX) NULL,
    VrICMSFrete VARCHAR(MAX) NULL,
    VrICMSDif VARCHAR(MAX) NULL,
    TipoMov VARCHAR(MAX) NULL,
    NFESerie VARCHAR(MAX) NULL,
    NFENumero VARCHAR(MAX) NULL,
    NFEChave VARCHAR(MAX) NULL,
    NFEData VARCHAR(MAX) NULL,
    NFEItem VARCHAR(MAX) NULL,
    Bem VARCHAR(MAX) NULL
);

CREATE TABLE PatBensCIAPCalc (
    Natureza VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Seq INT NULL,
    Filial VARCHAR(MAX) NULL
);

CREATE TABLE PatBensCIAPMov (
    Tipo VARCHAR(MAX) NULL,
    Parcela INT NULL,
    VrParcela VARCHAR(MAX) NULL,
    Bem VARCHAR(MAX) NULL,
    SeqCiapCalc VARCHAR(MAX) NULL
);

CREATE TABLE PatBensDepreciacoes (
    Natureza VARCHAR(MAX) NULL
);

CREATE TABLE PatBensHistDepreciacoes (
    CCusto VARCHAR(MAX) NULL
);

CREATE TABLE PatGrupos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    MesesVida INT NULL,
    TaxaDepreciacaoAnual DECIMAL(18,4) NULL,
    TaxaDepreciacaoAcelerada DECIMAL(18,4) NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE PatLocalizacoes (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE PatMotivosBaixas (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE PatResponsaveis (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE PcpAjustes (
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    Codigo VARCHAR(MAX) NULL,
    QuantidadeInf DECIMAL(18,4) NULL,
    QuantidadeSup DECIMAL(18,4) NULL,
    FatorAjuste DECIMAL(18,4) NULL
);

CREATE TABLE PcpCQExames (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Metodologia VARCHAR(MAX) NULL,
    Especificacao VARCHAR(MAX) NULL
);

CREATE TABLE PcpCQExamesProdutos (
    Produto VARCHAR(MAX) NULL,
    Exame VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Especificacao VARCHAR(MAX) NULL,
    LimiteInferior DECIMAL(18,4) NULL,
    LimiteSuperior DECIMAL(18,4) NULL,
    NaturezaResultado VARCHAR(MAX) NULL
);

CREATE TABLE PcpCQFormularios (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Elaborado VARCHAR(MAX) NULL,
    Revisado VARCHAR(MAX) NULL,
    Aprovado VARCHAR(MAX) NULL,
    Versao VARCHAR(MAX) NULL
);

CREATE TABLE PcpCQLaudos (
    Produto VARCHAR(MAX) NULL,
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    Numeracao VARCHAR(MAX) NULL,
    Lote VARCHAR(MAX) NULL,
    Responsavel VARCHAR(MAX) NULL,
    Analista VARCHAR(MAX) NULL,
    Revisor VARCHAR(MAX) NULL,
    Resultado VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    DataLiberacao DATETIME NULL,
    DataAnalise DATETIME NULL,
    Descricao VARCHAR(MAX) NULL,
    Modelo VARCHAR(MAX) NULL,
    Produtos VARCHAR(MAX) NULL
);

CREATE TABLE PcpCQLaudosExames (
    Exame VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Resultado VARCHAR(MAX) NULL,
    Especificacao VARCHAR(MAX) NULL,
    ResultadoNumerico DECIMAL(18,4) NULL,
    ResultadoDescritivo VARCHAR(MAX) NULL,
    Laudo INT NULL
);

CREATE TABLE PcpEngenharias (
    Produto VARCHAR(MAX) NULL,
    Batelada DECIMAL(18,4) NULL,
    Quantitativo DECIMAL(18,4) NULL,
    Modelo VARCHAR(MAX) NULL,
    Produtos VARCHAR(MAX) NULL
);

CREATE TABLE PcpEngenhariasFases (
    CCusto VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    ProdutoGerado VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    Destino VARCHAR(MAX) NULL,
    FatorAjuste DECIMAL(18,4) NULL,
    Modelo VARCHAR(MAX) NULL,
    Unidade VARCHAR(MAX) NULL,
    Quantitativo DECIMAL(18,4) NULL,
    Batelada DECIMAL(18,4) NULL,
    Proporcao DECIMAL(18,4) NULL,
    CustoMedio DECIMAL(18,4) NULL,
    Produtos VARCHAR(MAX) NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE PcpEngenhariasInsumos (
    CCusto VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    Fase VARCHAR(MAX) NULL,
    ProdutoUsado VARCHAR(MAX) NULL,
    Ordem VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    FlagQVariavel VARCHAR(MAX) NULL,
    Origem VARCHAR(MAX) NULL,
    IndicePerda DECIMAL(18,4) NULL
);

CREATE TABLE PcpEngenhariasModelos (
    Modelo VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    CodFase VARCHAR(MAX) NULL
);

CREATE TABLE PcpEngenhariasOperacoes (
    Codigo VARCHAR(MAX) NULL,
    Minutos INT NULL,
    Descricao VARCHAR(MAX) NULL,
    FlagTempoVariavel VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    Fase VARCHAR(MAX) NULL
);

CREATE TABLE PcpEquipamentos (
    CCusto VARCHAR(MAX) NULL
);

CREATE TABLE PcpMotivos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Texto VARCHAR(MAX) NULL
);

CREATE TABLE PcpMVOperadores (
    Operador VARCHAR(MAX) NULL,
    Nota INT NULL
);

CREATE TABLE PcpOperadores (
    Id VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Funcao VARCHAR(MAX) NULL,
    PercComissao DECIMAL(18,4) NULL
);

CREATE TABLE PcpOrcamentos (
    Cliente VARCHAR(MAX) NULL,
    Corretor VARCHAR(MAX) NULL,
    Vendedor VARCHAR(MAX) NULL,
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    Filial VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    NomeProduto VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    VrUnitario DECIMAL(18,4) NULL,
    CCusto VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    OS INT NULL,
    SeqNota INT NULL,
    Pedido INT NULL,
    Descricao VARCHAR(MAX) NULL,
    TextoMotivo VARCHAR(MAX) NULL,
    TextoDiagnostico VARCHAR(MAX) NULL,
    TextoAcao VARCHAR(MAX) NULL,
    Series VARCHAR(MAX) NULL,
    DataOrcamento DATETIME NULL,
    DataValidade DATETIME NULL,
    Acrescimo DECIMAL(18,4) NULL,
    AcrescimoPerc DECIMAL(18,4) NULL,
    Desconto DECIMAL(18,4) NULL,
    DescontoPerc DECIMAL(18,4) NULL,
    Valor DECIMAL(18,4) NULL,
    Condicao VARCHAR(MAX) NULL,
    Modelo VARCHAR(MAX) NULL
);

CREATE TABLE PcpOrcamentosApontamentos (
    Orcamento INT NULL,
    Data DATETIME NULL,
    Responsavel VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE PcpOrcamentosInsumos (
    Produto VARCHAR(MAX) NULL,
    NomeProduto VARCHAR(MAX) NULL,
    Ordem VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    QuantidadeTerc DECIMAL(18,4) NULL,
    QuantidadeOriginal DECIMAL(18,4) NULL,
    VrUnitario DECIMAL(18,4) NULL,
    Orcamento INT NULL
);

CREATE TABLE PcpOS (
    Produto VARCHAR(MAX) NULL,
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    DataInicio DATETIME NULL,
    DataTermino DATETIME NULL,
    Nome VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    DataPrevInicio DATETIME NULL,
    DataPrevTermino DATETIME NULL,
    Quantidade DECIMAL(18,4) NULL,
    Status VARCHAR(MAX) NULL,
    Ordem VARCHAR(MAX) NULL,
    Modelo VARCHAR(MAX) NULL,
    Lote VARCHAR(MAX) NULL,
    Posicao VARCHAR(MAX) NULL
);

CREATE TABLE PcpOSApontamentos (
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    SeqFase INT NULL,
    Data DATETIME NULL,
    Responsavel VARCHAR(MAX) NULL,
    QProduzida DECIMAL(18,4) NULL,
    QNConformidade DECIMAL(18,4) NULL,
    Produto VARCHAR(MAX) NULL,
    Lote VARCHAR(MAX) NULL,
    Motivo VARCHAR(MAX) NULL,
    Texto VARCHAR(MAX) NULL,
    StatusAtual VARCHAR(MAX) NULL,
    StatusAnterior VARCHAR(MAX) NULL
);

CREATE TABLE PcpOSFases (
    CCusto VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    OS INT NULL,
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    QProduzida DECIMAL(18,4) NULL,
    QNConformidade DECIMAL(18,4) NULL,
    MotivoNC VARCHAR(MAX) NULL,
    Ordem VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    DataInicio DATETIME NULL,
    DataTermino DATETIME NULL,
    DataPrevInicio DATETIME NULL,
    DataPrevTermino DATETIME NULL,
    Destino VARCHAR(MAX) NULL,
    Posicao VARCHAR(MAX) NULL
);

CREATE TABLE PcpOSInsumos (
    CCusto VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    SeqFase INT NULL,
    Ordem VARCHAR(MAX) NULL,
    QPrevista DECIMAL(18,4) NULL,
    CustoPrevisto DECIMAL(18,4) NULL,
    QFixada DECIMAL(18,4) NULL,
    IndicePerda DECIMAL(18,4) NULL,
    Origem VARCHAR(MAX) NULL,
    QReal DECIMAL(18,4) NULL,
    CustoReal DECIMAL(18,4) NULL
);

CREATE TABLE PcpOSModelos (
    Modelo VARCHAR(MAX) NULL,
    Titulo VARCHAR(MAX) NULL,
    PrimeiroTexto VARCHAR(MAX) NULL,
    SegundoTexto VARCHAR(MAX) NULL,
    TerceiroTexto VARCHAR(MAX) NULL,
    SeqFase INT NULL
);

CREATE TABLE PcpOSOperacoes (
    Codigo VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    Minutos INT NULL,
    SeqFase INT NULL
);

CREATE TABLE PcpPlanos (
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    Descricao VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    CCusto VARCHAR(MAX) NULL
);

CREATE TABLE PcpPlanosItens (
    Produto VARCHAR(MAX) NULL,
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    Plano VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    Ordem INT NULL,
    Data DATETIME NULL
);

CREATE TABLE PcpPosicoes (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE PDVs (
    Id VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    Numero INT NULL,
    Descricao VARCHAR(MAX) NULL,
    Endereco VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    Serie VARCHAR(MAX) NULL
);

CREATE TABLE Pedidos (
    CCusto VARCHAR(MAX) NULL,
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    Tipo VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    Fato VARCHAR(MAX) NULL,
    Liberacao VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Natureza VARCHAR(MAX) NULL,
    Operacao VARCHAR(MAX) NULL,
    LiberacaoMotivo VARCHAR(MAX) NULL,
    LiberacaoUsuario VARCHAR(MAX) NULL,
    LiberacaoData DATETIME NULL,
    Pedido INT NULL,
    Tic VARCHAR(MAX) NULL,
    FlagEnviadoPDV VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    NumeroInterno VARCHAR(MAX) NULL,
    NumeroExterno VARCHAR(MAX) NULL,
    CPG VARCHAR(MAX) NULL,
    DataPrevEntrega DATETIME NULL,
    Valor DECIMAL(18,4) NULL,
    Destinacao VARCHAR(MAX) NULL,
    Desconto DECIMAL(18,4) NULL,
    Deducoes DECIMAL(18,4) NULL,
    DespesaDentro DECIMAL(18,4) NULL,
    Observacao VARCHAR(MAX) NULL,
    Origem VARCHAR(MAX) NULL,
    Posicao VARCHAR(MAX) NULL,
    Qualidade DECIMAL(18,4) NULL,
    PedidoNumero INT NULL,
    Transportadora VARCHAR(MAX) NULL,
    TextoFiscal VARCHAR(MAX) NULL,
    DespesaFora DECIMAL(18,4) NULL,
    Razao DECIMAL(18,4) NULL,
    HorarioEntrega VARCHAR(MAX) NULL,
    CodMunicPrestServ VARCHAR(MAX) NULL,
    SubstitutoTributario VARCHAR(MAX) NULL,
    DespesaComercial DECIMAL(18,4) NULL,
    CiFob VARCHAR(MAX) NULL,
    clifor VARCHAR(MAX) NULL,
    produtos VARCHAR(MAX) NULL
);

CREATE TABLE PedidosApontamentos (
    Data DATETIME NULL,
    Posicao VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL,
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    Pedido INT NULL,
    Tipo VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    Evento VARCHAR(MAX) NULL,
    Gasto DECIMAL(18,4) NULL,
    Responsavel VARCHAR(MAX) NULL
);

CREATE TABLE PedidosClifor (
    Vendedor VARCHAR(MAX) NULL,
    TaxaEntrega DECIMAL(18,4) NULL,
    Pedido INT NULL,
    Clifor VARCHAR(MAX) NULL,
    Rota VARCHAR(MAX) NULL,
    Variante VARCHAR(MAX) NULL,
    Intermediador VARCHAR(MAX) NULL,
    Logradouro VARCHAR(MAX) NULL,
    Numero INT NULL,
    Complemento VARCHAR(MAX) NULL,
    Bairro VARCHAR(MAX) NULL,
    Cidade VARCHAR(MAX) NULL,
    CEP VARCHAR(MAX) NULL,
    Estado VARCHAR(MAX) NULL,
    Pais VARCHAR(MAX) NULL,
    PontoReferencia VARCHAR(MAX) NULL,
    Distrito VARCHAR(MAX) NULL,
    CodigoMunicipio VARCHAR(MAX) NULL,
    HorarioEntrega VARCHAR(MAX) NULL,
    Contato VARCHAR(MAX) NULL,
    Telefone VARCHAR(MAX) NULL
);

CREATE TABLE PedidosComposicoes (
    Produto VARCHAR(MAX) NULL
);

CREATE TABLE PedidosDeducoes (
    Pedido INT NULL,
    Tipo VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL,
    Operacao VARCHAR(MAX) NULL,
    Base DECIMAL(18,4) NULL,
    Aliquota DECIMAL(18,4) NULL,
    TipoReceita VARCHAR(MAX) NULL
);

CREATE TABLE PedidosDespesas (
    Pedido INT NULL,
    Codigo VARCHAR(MAX) NULL,
    Valor DECIMAL(18,4) NULL,
    FlagDentroFora VARCHAR(MAX) NULL,
    Texto VARCHAR(MAX) NULL,
    Fornecedor VARCHAR(MAX) NULL,
    FlagComercial VARCHAR(MAX) NULL
);

CREATE TABLE PedidosImagens (
    Imagem INT NULL,
    Pedido INT NULL
);

CREATE TABLE PedidosImpostos (
    Item INT NULL,
    Imposto VARCHAR(MAX) NULL,
    FlagSomaNota VARCHAR(MAX) NULL,
    VrBase DECIMAL(18,4) NULL,
    Valor DECIMAL(18,4) NULL,
    Aliquota DECIMAL(18,4) NULL,
    PercRedBase DECIMAL(18,4) NULL,
    PercAgregado DECIMAL(18,4) NULL,
    DestacaNF VARCHAR(MAX) NULL,
    FlagCredDeb VARCHAR(MAX) NULL,
    FlagSomaRed VARCHAR(MAX) NULL,
    VrRedBase DECIMAL(18,4) NULL,
    VrAgregado DECIMAL(18,4) NULL,
    VrRedImposto DECIMAL(18,4) NULL,
    PercAproveitamento DECIMAL(18,4) NULL,
    OrigemFiscal VARCHAR(MAX) NULL,
    CST VARCHAR(MAX) NULL,
    FlagDifal VARCHAR(MAX) NULL,
    FlagFCP VARCHAR(MAX) NULL,
    CodEnquadramentoIPI VARCHAR(MAX) NULL,
    MotivoDesoneraICMS VARCHAR(MAX) NULL,
    VrSTRetidoEntrada DECIMAL(18,4) NULL,
    Regra VARCHAR(MAX) NULL
);

CREATE TABLE PedidosInternos (
    CCusto VARCHAR(MAX) NULL,
    Pedido INT NULL,
    PedidoSC VARCHAR(MAX) NULL,
    SeqFase INT NULL,
    TipoProducao VARCHAR(MAX) NULL
);

CREATE TABLE PedidosItens (
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    Pedido INT NULL,
    Item INT NULL,
    Produto VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    QPedida DECIMAL(18,4) NULL,
    PrecoUnit DECIMAL(18,4) NULL,
    Valor DECIMAL(18,4) NULL,
    Tipo VARCHAR(MAX) NULL,
    QCancelada DECIMAL(18,4) NULL,
    QFaturada DECIMAL(18,4) NULL,
    Liberacao VARCHAR(MAX) NULL,
    LiberacaoUsuario VARCHAR(MAX) NULL,
    LiberacaoData DATETIME NULL,
    Vendedor VARCHAR(MAX) NULL,
    NomeExtra VARCHAR(MAX) NULL,
    QExpedida DECIMAL(18,4) NULL,
    Unidade VARCHAR(MAX) NULL,
    Proporcao DECIMAL(18,4) NULL,
    Status VARCHAR(MAX) NULL,
    Texto VARCHAR(MAX) NULL,
    FormaEntrega VARCHAR(MAX) NULL,
    PrecoUnitTab DECIMAL(18,4) NULL,
    Custo DECIMAL(18,4) NULL,
    CustoMedio DECIMAL(18,4) NULL,
    Destinacao VARCHAR(MAX) NULL,
    Qualidade DECIMAL(18,4) NULL,
    CFOP VARCHAR(MAX) NULL,
    NumeroExterno VARCHAR(MAX) NULL,
    Ordem INT NULL,
    QReal DECIMAL(18,4) NULL,
    DataPrevEntrega DATETIME NULL,
    Propriedade VARCHAR(MAX) NULL,
    Desconto DECIMAL(18,4) NULL,
    DescontoPartePerc DECIMAL(18,4) NULL,
    CodAlternativo VARCHAR(MAX) NULL,
    MotivoCancelamento VARCHAR(MAX) NULL,
    PrecoUnitTabMin DECIMAL(18,4) NULL,
    PrecoUnitTabMax DECIMAL(18,4) NULL,
    VrNeutralizado DECIMAL(18,4) NULL,
    Bonificacao VARCHAR(MAX) NULL,
    CCT VARCHAR(MAX) NULL,
    DescontoParteValor DECIMAL(18,4) NULL,
    DescontoCred DECIMAL(18,4) NULL,
    CustoVenda DECIMAL(18,4) NULL,
    CodigoExternoProduto VARCHAR(MAX) NULL,
    Cest VARCHAR(MAX) NULL
);

CREATE TABLE PedidosMotivos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE PedidosParcelas (
    Carteira VARCHAR(MAX) NULL,
    Especie VARCHAR(MAX) NULL,
    Natureza VARCHAR(MAX) NULL,
    Parcela INT NULL,
    DataVenc DATETIME NULL,
    Valor DECIMAL(18,4) NULL,
    DescIncond DECIMAL(18,4) NULL,
    Situacao VARCHAR(MAX) NULL,
    XComissao DECIMAL(18,4) NULL,
    TaxaPermanencia DECIMAL(18,4) NULL,
    DiasPermanencia INT NULL,
    TaxaAdminist DECIMAL(18,4) NULL,
    VrVariacao DECIMAL(18,4) NULL,
    FormaReajuste VARCHAR(MAX) NULL,
    Indice VARCHAR(MAX) NULL,
    VrIndexado DECIMAL(18,4) NULL,
    VrDespesas DECIMAL(18,4) NULL,
    PercMulta DECIMAL(18,4) NULL,
    Pedido INT NULL
);

CREATE TABLE PedidosPecas (
    Item INT NULL
);

CREATE TABLE PedidosPosicoes (
    Nome VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Bloqueio VARCHAR(MAX) NULL
);

CREATE TABLE PedidosTransferencias (
    Filial VARCHAR(MAX) NULL,
    Pedido INT NULL,
    Rota VARCHAR(MAX) NULL
);

CREATE TABLE Permissoes (
    Regra VARCHAR(MAX) NULL,
    Funcionalidade VARCHAR(MAX) NULL,
    Incluir VARCHAR(MAX) NULL,
    Alterar VARCHAR(MAX) NULL,
    Excluir VARCHAR(MAX) NULL,
    Acessar VARCHAR(MAX) NULL,
    Grupo VARCHAR(MAX) NULL
);

CREATE TABLE Pontos (
    Id BIGINT NULL,
    Nome VARCHAR(MAX) NULL,
    Bloqueio VARCHAR(MAX) NULL,
    Impressao VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL
);

CREATE TABLE PrecosGrupos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE ProdutosAliquotas (
    IdTexto VARCHAR(MAX) NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    CodImposto VARCHAR(MAX) NULL,
    NCMsLista VARCHAR(MAX) NULL,
    ProdutosLista VARCHAR(MAX) NULL,
    CestsLista VARCHAR(MAX) NULL,
    MunicipiosOrigemLista VARCHAR(MAX) NULL,
    MunicipiosDestinoLista VARCHAR(MAX) NULL,
    EstadosOrigemLista VARCHAR(MAX) NULL,
    EstadosDestinoLista VARCHAR(MAX) NULL,
    Aliquota DECIMAL(18,4) NULL,
    MVA DECIMAL(18,4) NULL,
    PercReducaoBase DECIMAL(18,4) NULL,
    AliquotaDestino DECIMAL(18,4) NULL,
    PercReducaoDestino DECIMAL(18,4) NULL,
    FormaCalculo VARCHAR(MAX) NULL,
    ImpostoBase VARCHAR(MAX) NULL,
    ModalidadeBC VARCHAR(MAX) NULL,
    CST VARCHAR(MAX) NULL,
    CSTEntrada VARCHAR(MAX) NULL,
    CSTSaida VARCHAR(MAX) NULL,
    DataVigenciaInicial DATETIME NULL,
    DataVigenciaFinal DATETIME NULL,
    Pauta DECIMAL(18,4) NULL,
    VrMinimo DECIMAL(18,4) NULL,
    VrMaximo DECIMAL(18,4) NULL
);

CREATE TABLE ProdutosCategorias (
    Nome VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    categoria VARCHAR(MAX) NULL,
    CategoriaPrincipalProduto VARCHAR(MAX) NULL
);

CREATE TABLE ProdutosCCustos (
    CCusto VARCHAR(MAX) NULL,
    Saldo DECIMAL(18,4) NULL,
    Produto VARCHAR(MAX) NULL,
    Produtos VARCHAR(MAX) NULL
);

CREATE TABLE ProdutosCodigos (
    Codigo VARCHAR(MAX) NULL,
    CodigoPrincipal VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Unidade VARCHAR(MAX) NULL,
    Grade VARCHAR(MAX) NULL,
    TipoProporcao VARCHAR(MAX) NULL,
    Proporcao DECIMAL(18,4) NULL,
    PrecoBase VARCHAR(MAX) NULL,
    ProporcaoPrecoBase DECIMAL(18,4) NULL,
    GTIN VARCHAR(MAX) NULL,
    VaiParaCupom VARCHAR(MAX) NULL,
    VaiParaMobile VARCHAR(MAX) NULL,
    VaiParaECommerce VARCHAR(MAX) NULL,
    Altura DECIMAL(18,4) NULL,
    Largura DECIMAL(18,4) NULL,
    Profundidade DECIMAL(18,4) NULL,
    Produtos VARCHAR(MAX) NULL
);

CREATE TABLE ProdutosComposicoes (
    Produto VARCHAR(MAX) NULL,
    Componente VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL,
    Batelada DECIMAL(18,4) NULL,
    IndicePerda DECIMAL(18,4) NULL
);

CREATE TABLE ProdutosCustoCont (
    Produto VARCHAR(MAX) NULL
);

CREATE TABLE ProdutosGeminados (
    Produto VARCHAR(MAX) NULL
);

CREATE TABLE ProdutosGrades (
    Produto VARCHAR(MAX) NULL,
    ProdutoPrincipal VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    Grade VARCHAR(MAX) NULL,
    Saldo DECIMAL(18,4) NULL
);

CREATE TABLE ProdutosImagens (
    Produto VARCHAR(MAX) NULL,
    FlagPrincipal VARCHAR(MAX) NULL,
    Imagem INT NULL,
    FlagECommerce VARCHAR(MAX) NULL,
    Ordem INT NULL
);

CREATE TABLE ProdutosLotes (
    Produto VARCHAR(MAX) NULL,
    Lote VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    OrdemUso VARCHAR(MAX) NULL,
    VaiParaNFe VARCHAR(MAX) NULL,
    LoteFabricante VARCHAR(MAX) NULL,
    Fornecedor VARCHAR(MAX) NULL,
    SerieNota VARCHAR(MAX) NULL,
    NumeroNota INT NULL,
    DataFabricacao DATETIME NULL,
    DataValidade DATETIME NULL,
    FatorCorrecao DECIMAL(18,4) NULL,
    Entradas DECIMAL(18,4) NULL,
    Saidas DECIMAL(18,4) NULL,
    QLiberada DECIMAL(18,4) NULL,
    QQuarentena DECIMAL(18,4) NULL,
    QBloqueada DECIMAL(18,4) NULL,
    QL VARCHAR(MAX) NULL,
    QB VARCHAR(MAX) NULL,
    LQ VARCHAR(MAX) NULL,
    LB VARCHAR(MAX) NULL,
    BL VARCHAR(MAX) NULL,
    BQ VARCHAR(MAX) NULL,
    Saldo AS (Entradas - Saidas),
    Disponivel AS (IIF(QLiberada > Saidas, QLiberada - Saidas, 0)),
    Produtos VARCHAR(MAX) NULL
);

CREATE TABLE ProdutosLotesApontamentos (
    Produto VARCHAR(MAX) NULL,
    Lote VARCHAR(MAX) NULL,
    Evento VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Quantidade DECIMAL(18,4) NULL,
    Descricao VARCHAR(MAX) NULL,
    MotivoNConformidade VARCHAR(MAX) NULL,
    Seq INT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE ProdutosLotesFiliais (
    Produto VARCHAR(MAX) NULL,
    Lote VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    Entradas DECIMAL(18,4) NULL,
    Saidas DECIMAL(18,4) NULL,
    QLiberada DECIMAL(18,4) NULL,
    QQuarentena DECIMAL(18,4) NULL,
    QBloqueada DECIMAL(18,4) NULL
);

CREATE TABLE ProdutosMarcas (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE ProdutosPecas (
    Produto VARCHAR(MAX) NULL
);

CREATE TABLE ProdutosReservas (
    Clifor VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    Id BIGINT IDENTITY(1,1) PRIMARY KEY,
    Filial VARCHAR(MAX) NULL,
    CCusto VARCHAR(MAX) NULL,
    DataReserva DATETIME NULL,
    DataExpiracao DATETIME NULL,
    Quantidade DECIMAL(18,4) NULL,
    Observacao VARCHAR(MAX) NULL,
    Usuario VARCHAR(MAX) NULL,
    Motivo VARCHAR(MAX) NULL
);

CREATE TABLE ProdutosSeries (
    Clifor VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    Serie VARCHAR(MAX) NULL,
    Descricao VARCHAR(MAX) NULL,
    FlagEmEstoque VARCHAR(MAX) NULL,
    Fabricante VARCHAR(MAX) NULL,
    NFSerieFabricante VARCHAR(MAX) NULL,
    NFNumeroFabricante VARCHAR(MAX) NULL,
    NFDataFabricante DATETIME NULL,
    DataGarantia DATETIME NULL,
    DataGarantiaExtendida DATETIME NULL,
    Posicao VARCHAR(MAX) NULL
);

CREATE TABLE ProdutosSeriesAnexos (
    Produto VARCHAR(MAX) NULL
);

CREATE TABLE ProdutosSeriesApontamentos (
    Produto VARCHAR(MAX) NULL
);

CREATE TABLE ProdutosSimilares (
    ProdutoSimilar VARCHAR(MAX) NULL,
    Proporcao DECIMAL(18,4) NULL,
    Tipo VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    Produtos VARCHAR(MAX) NULL
);

CREATE TABLE ProdutoSTerceiros (
    CodTerceiro VARCHAR(MAX) NULL,
    CodProduto VARCHAR(MAX) NULL,
    CodProdutoTerceiro VARCHAR(MAX) NULL,
    Saldo DECIMAL(18,4) NULL,
    SaldoConsignado DECIMAL(18,4) NULL,
    QMinima DECIMAL(18,4) NULL,
    IPIPadrao DECIMAL(18,4) NULL,
    Unidade VARCHAR(MAX) NULL,
    Proporcao DECIMAL(18,4) NULL,
    Nome VARCHAR(MAX) NULL,
    SaldoProprio DECIMAL(18,4) NULL,
    SaldoTerceiro DECIMAL(18,4) NULL,
    Clifor VARCHAR(MAX) NULL
);

CREATE TABLE PromotoresClientes (
    Cliente VARCHAR(MAX) NULL,
    Promotor VARCHAR(MAX) NULL,
    DataInicial DATETIME NULL,
    DataFinal DATETIME NULL,
    Clifor VARCHAR(MAX) NULL
);

CREATE TABLE Queries (
    Seq INT IDENTITY(1,1) PRIMARY KEY,
    Nome VARCHAR(MAX) NULL,
    Corpo VARCHAR(MAX) NULL,
    FuncionalidadeVirtual VARCHAR(MAX) NULL,
    Titulo VARCHAR(MAX) NULL
);

CREATE TABLE ReceitasTipos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE Recentes (
    Codigo VARCHAR(MAX) NULL,
    Valor VARCHAR(MAX) NULL,
    Usuario VARCHAR(MAX) NULL,
    Funcionalidade VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE RegrasAjustesFiscais (
    Codigo VARCHAR(MAX) NULL,
    Ordem INT NULL,
    Nome VARCHAR(MAX) NULL,
    CodAjusteFiscal VARCHAR(MAX) NULL,
    AliquotaAplicada DECIMAL(18,4) NULL,
    Descricao VARCHAR(MAX) NULL,
    CodObs VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    TipoImposto VARCHAR(MAX) NULL,
    FatoLista VARCHAR(MAX) NULL,
    AgenteLista VARCHAR(MAX) NULL,
    GrImpAgenteLista VARCHAR(MAX) NULL,
    CodTributacaoLista VARCHAR(MAX) NULL,
    NCMLista VARCHAR(MAX) NULL,
    OrigemFiscalLista VARCHAR(MAX) NULL,
    CFOPLista VARCHAR(MAX) NULL,
    DestinacaoLista VARCHAR(MAX) NULL,
    FilialLista VARCHAR(MAX) NULL,
    EstadoOrigemLista VARCHAR(MAX) NULL,
    EstadoDestinoLista VARCHAR(MAX) NULL,
    OperacaoLista VARCHAR(MAX) NULL,
    CategoriaLista VARCHAR(MAX) NULL,
    ProdutoLista VARCHAR(MAX) NULL,
    PerfilAgenteLista VARCHAR(MAX) NULL,
    CestLista VARCHAR(MAX) NULL,
    TipoContribuinteLista VARCHAR(MAX) NULL,
    CSTLista VARCHAR(MAX) NULL,
    AliquotaInf DECIMAL(18,4) NULL,
    AliquotaSup DECIMAL(18,4) NULL,
    Fato VARCHAR(MAX) NULL,
    Imposto VARCHAR(MAX) NULL
);

CREATE TABLE RegrasCFOP (
    Codigo VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    CFOPContraPartida VARCHAR(MAX) NULL,
    Ordem INT NULL,
    FatoLista VARCHAR(MAX) NULL,
    AgenteLista VARCHAR(MAX) NULL,
    TipoNotaLista VARCHAR(MAX) NULL,
    GrupoImpostoLista VARCHAR(MAX) NULL,
    CodTributacaoLista VARCHAR(MAX) NULL,
    NCMLista VARCHAR(MAX) NULL,
    FilialLista VARCHAR(MAX) NULL,
    EstadoOrigemLista VARCHAR(MAX) NULL,
    EstadoDestinoLista VARCHAR(MAX) NULL,
    OperacaoLista VARCHAR(MAX) NULL,
    TipoProdutoLista VARCHAR(MAX) NULL,
    ProdutoLista VARCHAR(MAX) NULL,
    NaturezaLista VARCHAR(MAX) NULL,
    CestLista VARCHAR(MAX) NULL,
    PerfilAgenteLista VARCHAR(MAX) NULL,
    TipoContribuinteLista VARCHAR(MAX) NULL
);

CREATE TABLE RegrasComissoes (
    Codigo VARCHAR(MAX) NULL,
    Ordem INT NULL,
    Nome VARCHAR(MAX) NULL,
    Percentual DECIMAL(18,4) NULL,
    FlagXPercentual VARCHAR(MAX) NULL,
    CodValorBase VARCHAR(MAX) NULL,
    VigenciaInicial DATETIME NULL,
    VigenciaFinal DATETIME NULL,
    FatoLista VARCHAR(MAX) NULL,
    AgenteLista VARCHAR(MAX) NULL,
    GrPrecoAgenteLista VARCHAR(MAX) NULL,
    FilialLista VARCHAR(MAX) NULL,
    OperacaoLista VARCHAR(MAX) NULL,
    CategoriaLista VARCHAR(MAX) NULL,
    ProdutoLista VARCHAR(MAX) NULL,
    ProdutoTipoLista VARCHAR(MAX) NULL,
    FornecedorProdutoLista VARCHAR(MAX) NULL,
    NaturezaLista VARCHAR(MAX) NULL,
    VendedorLista VARCHAR(MAX) NULL,
    VendedorTipoLista VARCHAR(MAX) NULL,
    TerritorioLista VARCHAR(MAX) NULL,
    GrupoPrecoLista VARCHAR(MAX) NULL,
    MarcaLista VARCHAR(MAX) NULL,
    RazaoPrecoTabelaInf DECIMAL(18,4) NULL,
    RazaoPrecoTabelaSup DECIMAL(18,4) NULL,
    QualidadeInf DECIMAL(18,4) NULL,
    QualidadeSup DECIMAL(18,4) NULL,
    PrazoMedioInf INT NULL,
    PrazoMedioSup INT NULL
);

CREATE TABLE RegrasCredito (
    AtrasoBloqueio INT NULL,
    Codigo VARCHAR(MAX) NULL,
    Ordem INT NULL,
    Nome VARCHAR(MAX) NULL,
    Validade DATETIME NULL,
    FatoLista VARCHAR(MAX) NULL,
    AgenteLista VARCHAR(MAX) NULL,
    TipoNotaLista VARCHAR(MAX) NULL,
    CatCreditoLista VARCHAR(MAX) NULL,
    UsuarioLista VARCHAR(MAX) NULL,
    DestinacaoLista VARCHAR(MAX) NULL,
    FilialLista VARCHAR(MAX) NULL,
    EstadoOrigemLista VARCHAR(MAX) NULL,
    EstadoDestinoLista VARCHAR(MAX) NULL,
    TerritorioLista VARCHAR(MAX) NULL,
    OperacaoLista VARCHAR(MAX) NULL,
    NaturezaLista VARCHAR(MAX) NULL,
    ValorI DECIMAL(18,4) NULL,
    ValorS DECIMAL(18,4) NULL,
    PerfilAgenteLista VARCHAR(MAX) NULL,
    CatCredito VARCHAR(MAX) NULL,
    CliFor VARCHAR(MAX) NULL
);

CREATE TABLE RegrasCreditoCPG (
    Cpg VARCHAR(MAX) NULL,
    Regra VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Ordem INT NULL,
    Nome VARCHAR(MAX) NULL,
    Validade DATETIME NULL,
    FatoLista VARCHAR(MAX) NULL,
    AgenteLista VARCHAR(MAX) NULL,
    TipoNotaLista VARCHAR(MAX) NULL,
    CatCreditoLista VARCHAR(MAX) NULL,
    UsuarioLista VARCHAR(MAX) NULL,
    DestinacaoLista VARCHAR(MAX) NULL,
    FilialLista VARCHAR(MAX) NULL,
    EstadoOrigemLista VARCHAR(MAX) NULL,
    EstadoDestinoLista VARCHAR(MAX) NULL,
    TerritorioLista VARCHAR(MAX) NULL,
    OperacaoLista VARCHAR(MAX) NULL,
    NaturezaLista VARCHAR(MAX) NULL,
    ValorI DECIMAL(18,4) NULL,
    ValorS DECIMAL(18,4) NULL,
    PerfilAgenteLista VARCHAR(MAX) NULL,
    AtrasoBloqueio INT NULL
);

CREATE TABLE RegrasCST (
    Codigo VARCHAR(MAX) NULL,
    Fato VARCHAR(MAX) NULL,
    Imposto VARCHAR(MAX) NULL,
    CST VARCHAR(MAX) NULL,
    Ordem VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    AgenteI VARCHAR(MAX) NULL,
    AgenteS VARCHAR(MAX) NULL,
    TipoNotaI VARCHAR(MAX) NULL,
    TipoNotaS VARCHAR(MAX) NULL,
    GrImpAgenteI VARCHAR(MAX) NULL,
    GrImpAgenteS VARCHAR(MAX) NULL,
    GrImpProdI VARCHAR(MAX) NULL,
    GrImpProdS VARCHAR(MAX) NULL,
    NCMI VARCHAR(MAX) NULL,
    NCMS VARCHAR(MAX) NULL,
    CFOPI VARCHAR(MAX) NULL,
    CFOPS VARCHAR(MAX) NULL,
    OperadorI VARCHAR(MAX) NULL,
    OperadorS VARCHAR(MAX) NULL,
    DestinacaoI VARCHAR(MAX) NULL,
    DestinacaoS VARCHAR(MAX) NULL,
    FilialI VARCHAR(MAX) NULL,
    FilialS VARCHAR(MAX) NULL,
    EstadoOrigemI VARCHAR(MAX) NULL,
    EstadoOrigemS VARCHAR(MAX) NULL,
    EstadoDestinoI VARCHAR(MAX) NULL,
    EstadoDestinoS VARCHAR(MAX) NULL,
    OperacaoI VARCHAR(MAX) NULL,
    OperacaoS VARCHAR(MAX) NULL,
    CategoriaI VARCHAR(MAX) NULL,
    CategoriaS VARCHAR(MAX) NULL,
    ProdutoI VARCHAR(MAX) NULL,
    ProdutoS VARCHAR(MAX) NULL,
    NaturezaI VARCHAR(MAX) NULL,
    NaturezaS VARCHAR(MAX) NULL,
    CestI VARCHAR(MAX) NULL,
    CestS VARCHAR(MAX) NULL,
    TipoContribuinteI VARCHAR(MAX) NULL,
    TipoContribuinteS VARCHAR(MAX) NULL,
    ST DECIMAL(18,4) NULL
);

CREATE TABLE RegrasFiscais (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE RegrasFiscaisItens (
    RegraFiscal VARCHAR(MAX) NULL,
    Imposto VARCHAR(MAX) NULL,
    Coluna VARCHAR(MAX) NULL,
    TipoValor VARCHAR(MAX) NULL,
    FlagSoma VARCHAR(MAX) NULL
);

CREATE TABLE RegrasImpostos (
    CodTexto VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Imposto VARCHAR(MAX) NULL,
    Ordem INT NULL,
    Nome VARCHAR(MAX) NULL,
    DataVigenciaInicial DATETIME NULL,
    DataVigenciaFinal DATETIME NULL,
    SubstituidaPor VARCHAR(MAX) NULL,
    FatoLista VARCHAR(MAX) NULL,
    AgenteLista VARCHAR(MAX) NULL,
    TipoNotaLista VARCHAR(MAX) NULL,
    GrImpAgenteLista VARCHAR(MAX) NULL,
    CodTributacaoLista VARCHAR(MAX) NULL,
    NCMLista VARCHAR(MAX) NULL,
    OrigemFiscalLista VARCHAR(MAX) NULL,
    CFOPLista VARCHAR(MAX) NULL,
    CCTLista VARCHAR(MAX) NULL,
    DestinacaoLista VARCHAR(MAX) NULL,
    FilialLista VARCHAR(MAX) NULL,
    EstadoOrigemLista VARCHAR(MAX) NULL,
    EstadoDestinoLista VARCHAR(MAX) NULL,
    OperacaoLista VARCHAR(MAX) NULL,
    CategoriaLista VARCHAR(MAX) NULL,
    ProdutoLista VARCHAR(MAX) NULL,
    NaturezaLista VARCHAR(MAX) NULL,
    PerfilAgenteLista VARCHAR(MAX) NULL,
    CestLista VARCHAR(MAX) NULL,
    TipoContribuinteLista VARCHAR(MAX) NULL,
    CSTPISCOFINSLista VARCHAR(MAX) NULL,
    FlagDentroForaLista VARCHAR(MAX) NULL,
    Fato VARCHAR(MAX) NULL,
    Impostos DECIMAL(18,4) NULL
);

CREATE TABLE RegrasNegocios (
    Denominacao VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Valor VARCHAR(MAX) NULL
);

CREATE TABLE RegrasNegociosGrupos (
    Valor VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Grupo VARCHAR(MAX) NULL
);

CREATE TABLE RegrasPrecos (
    XMinimoBloqueio DECIMAL(18,4) NULL,
    Codigo VARCHAR(MAX) NULL,
    Ordem INT NULL,
    Nome VARCHAR(MAX) NULL,
    PrecoBase VARCHAR(MAX) NULL,
    XCorrecao DECIMAL(18,4) NULL,
    XMinimo DECIMAL(18,4) NULL,
    XMaximo DECIMAL(18,4) NULL,
    Decimais INT NULL,
    TabPrecos VARCHAR(MAX) NULL,
    Validade DATETIME NULL,
    Markup DECIMAL(18,4) NULL,
    CabComissao VARCHAR(MAX) NULL,
    Comissao DECIMAL(18,4) NULL,
    CabCustoFixo VARCHAR(MAX) NULL,
    CustoFixo DECIMAL(18,4) NULL,
    CabIPI VARCHAR(MAX) NULL,
    IPI DECIMAL(18,4) NULL,
    CabICMS VARCHAR(MAX) NULL,
    ICMS DECIMAL(18,4) NULL,
    CabST VARCHAR(MAX) NULL,
    ST DECIMAL(18,4) NULL,
    CabMVA VARCHAR(MAX) NULL,
    MVA DECIMAL(18,4) NULL,
    CabPIS VARCHAR(MAX) NULL,
    PIS DECIMAL(18,4) NULL,
    CabCOFINS VARCHAR(MAX) NULL,
    COFINS DECIMAL(18,4) NULL,
    CabOutros VARCHAR(MAX) NULL,
    Outros DECIMAL(18,4) NULL,
    Margem DECIMAL(18,4) NULL,
    FatoLista VARCHAR(MAX) NULL,
    AgenteLista VARCHAR(MAX) NULL,
    TipoNotaLista VARCHAR(MAX) NULL,
    GrPrecoAgenteLista VARCHAR(MAX) NULL,
    NCMLista VARCHAR(MAX) NULL,
    UsuarioLista VARCHAR(MAX) NULL,
    DestinacaoLista VARCHAR(MAX) NULL,
    FilialLista VARCHAR(MAX) NULL,
    EstadoOrigemLista VARCHAR(MAX) NULL,
    EstadoDestinoLista VARCHAR(MAX) NULL,
    OperacaoLista VARCHAR(MAX) NULL,
    CategoriaLista VARCHAR(MAX) NULL,
    ProdutoLista VARCHAR(MAX) NULL,
    NaturezaLista VARCHAR(MAX) NULL,
    VendedorLista VARCHAR(MAX) NULL,
    TerritorioLista VARCHAR(MAX) NULL,
    GrupoPrecoLista VARCHAR(MAX) NULL,
    TipoProdutoLista VARCHAR(MAX) NULL,
    FornecedorProdutoLista VARCHAR(MAX) NULL,
    CodTributacaoLista VARCHAR(MAX) NULL,
    GrupoImpostosAgenteLista VARCHAR(MAX) NULL
);

CREATE TABLE RegrasQualidade (
    Base VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Ordem INT NULL,
    Nome VARCHAR(MAX) NULL,
    Markup DECIMAL(18,4) NULL,
    Margem DECIMAL(18,4) NULL,
    Comissao DECIMAL(18,4) NULL,
    CustoFixo DECIMAL(18,4) NULL,
    IPI DECIMAL(18,4) NULL,
    ICMS DECIMAL(18,4) NULL,
    ST DECIMAL(18,4) NULL,
    MVA DECIMAL(18,4) NULL,
    PIS DECIMAL(18,4) NULL,
    COFINS DECIMAL(18,4) NULL,
    Outros DECIMAL(18,4) NULL,
    CabComissao VARCHAR(MAX) NULL,
    CabCustoFixo VARCHAR(MAX) NULL,
    CabIPI VARCHAR(MAX) NULL,
    CabICMS VARCHAR(MAX) NULL,
    CabST VARCHAR(MAX) NULL,
    CabMVA VARCHAR(MAX) NULL,
    CabPIS VARCHAR(MAX) NULL,
    CabCOFINS VARCHAR(MAX) NULL,
    CabOutros VARCHAR(MAX) NULL,
    FilialLista VARCHAR(MAX) NULL,
    NCMLista VARCHAR(MAX) NULL,
    CategoriaLista VARCHAR(MAX) NULL,
    ProdutoLista VARCHAR(MAX) NULL,
    FornecedorLista VARCHAR(MAX) NULL,
    EstadoOrigemLista VARCHAR(MAX) NULL,
    EstadoDestinoLista VARCHAR(MAX) NULL,
    GrupoPrecoLista VARCHAR(MAX) NULL,
    CodTributacaoLista VARCHAR(MAX) NULL
);

CREATE TABLE RegrasTributacoes (
    Id BIGINT NULL,
    Descricao VARCHAR(MAX) NULL,
    FilialLista VARCHAR(MAX) NULL,
    CFOPLista VARCHAR(MAX) NULL,
    NCMLista VARCHAR(MAX) NULL,
    CestLista VARCHAR(MAX) NULL,
    GrupoImpostoLista VARCHAR(MAX) NULL,
    DestinacaoLista VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL
);

CREATE TABLE RegrasTributacoesFormulas (
    TipoImposto VARCHAR(MAX) NULL,
    Aliquota DECIMAL(18,4) NULL,
    PercRedBase DECIMAL(18,4) NULL,
    PercAgregado DECIMAL(18,4) NULL,
    CST VARCHAR(MAX) NULL,
    DestacaNF VARCHAR(MAX) NULL,
    FlagSomaNota VARCHAR(MAX) NULL,
    FlagCredDeb VARCHAR(MAX) NULL,
    FlagSomaICMS VARCHAR(MAX) NULL,
    FlagSomaICMR VARCHAR(MAX) NULL,
    FlagSomaIPI VARCHAR(MAX) NULL,
    FlagSomaISS VARCHAR(MAX) NULL,
    FlagSomaRed VARCHAR(MAX) NULL,
    RegraFiscal VARCHAR(MAX) NULL,
    PercAproveitamento DECIMAL(18,4) NULL,
    ModalidadeBC VARCHAR(MAX) NULL,
    FlagDifal VARCHAR(MAX) NULL,
    FlagFCP VARCHAR(MAX) NULL,
    CodEnquadramentoIPI VARCHAR(MAX) NULL,
    MotivoDesoneraICMS VARCHAR(MAX) NULL,
    FlagSomaDescBaseST VARCHAR(MAX) NULL,
    Regra INT NULL,
    Descricao VARCHAR(MAX) NULL,
    CodTexto VARCHAR(MAX) NULL
);

CREATE TABLE RegrasTributacoesImpostos (
    CodImposto VARCHAR(MAX) NULL,
    CodTributacao VARCHAR(MAX) NULL
);

CREATE TABLE RegrasTributacoesPDV (
    AliquotaICMS DECIMAL(18,4) NULL,
    ReducaoICMS DECIMAL(18,4) NULL,
    CstIcms VARCHAR(MAX) NULL,
    AliquotaPIS DECIMAL(18,4) NULL,
    CstPis VARCHAR(MAX) NULL,
    AliquotaCOFINS DECIMAL(18,4) NULL,
    CstCofins VARCHAR(MAX) NULL,
    CodTributacaoLista VARCHAR(MAX) NULL,
    Id VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    FiliaisLista VARCHAR(MAX) NULL,
    TributadoICMS VARCHAR(MAX) NULL,
    TributadoPIS VARCHAR(MAX) NULL,
    TributadoCOFINS VARCHAR(MAX) NULL
);

CREATE TABLE Responsaveis (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE Rotas (
    Nome VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    CEPInicial VARCHAR(MAX) NULL,
    CEPFinal VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL,
    VRFrete DECIMAL(18,4) NULL
);

CREATE TABLE RotasCEPs (
    Rota VARCHAR(MAX) NULL,
    Inicio VARCHAR(MAX) NULL,
    Fim VARCHAR(MAX) NULL
);

CREATE TABLE RotasCliFor (
    Rota VARCHAR(MAX) NULL,
    CliFor VARCHAR(MAX) NULL,
    Deslocamento INT NULL
);

CREATE TABLE RotasTransportadoras (
    Transportadora VARCHAR(MAX) NULL,
    Rota VARCHAR(MAX) NULL
);

CREATE TABLE RotasVendedores (
    Vendedor VARCHAR(MAX) NULL,
    Rota VARCHAR(MAX) NULL
);

CREATE TABLE RPA (
    Fornecedor VARCHAR(MAX) NULL,
    Numero INT NULL,
    NumLancamentoCaixa INT NULL,
    Situacao VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    VrServico DECIMAL(18,4) NULL,
    VrIR DECIMAL(18,4) NULL,
    VrINSS DECIMAL(18,4) NULL,
    VrSEST DECIMAL(18,4) NULL,
    Valor DECIMAL(18,4) NULL,
    Dependentes DECIMAL(18,4) NULL,
    VrDedDep DECIMAL(18,4) NULL,
    PercBaseINSS DECIMAL(18,4) NULL,
    AliqINSS DECIMAL(18,4) NULL,
    PercBaseIR DECIMAL(18,4) NULL,
    PercBaseSEST DECIMAL(18,4) NULL,
    AliqSEST DECIMAL(18,4) NULL,
    VrAP DECIMAL(18,4) NULL,
    Adiantamento DECIMAL(18,4) NULL,
    Autorizacao VARCHAR(MAX) NULL,
    VrISS DECIMAL(18,4) NULL,
    PercBaseISS DECIMAL(18,4) NULL,
    AliqISS DECIMAL(18,4) NULL,
    DataCompetencia DATETIME NULL,
    DataPrevista DATETIME NULL,
    BaseIR DECIMAL(18,4) NULL,
    BaseAP DECIMAL(18,4) NULL,
    Clifor VARCHAR(MAX) NULL
);

CREATE TABLE Seguradoras (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE Series (
    Codigo VARCHAR(MAX) NULL,
    Especie VARCHAR(MAX) NULL,
    Federal VARCHAR(MAX) NULL,
    Estadual VARCHAR(MAX) NULL,
    Municipal VARCHAR(MAX) NULL,
    Propria VARCHAR(MAX) NULL,
    Terceiro VARCHAR(MAX) NULL,
    FiliaisRestritasLista VARCHAR(MAX) NULL
);

CREATE TABLE SpfReg0000 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_VER VARCHAR(MAX) NULL,
    COD_FIN VARCHAR(MAX) NULL,
    DT_INI DATE NULL,
    DT_FIN DATE NULL,
    NOME VARCHAR(MAX) NULL,
    CNPJ VARCHAR(MAX) NULL,
    CPF VARCHAR(MAX) NULL,
    UF VARCHAR(MAX) NULL,
    IE VARCHAR(MAX) NULL,
    COD_MUN VARCHAR(MAX) NULL,
    IM VARCHAR(MAX) NULL,
    SUFRAMA VARCHAR(MAX) NULL,
    IND_PERFIL VARCHAR(MAX) NULL,
    IND_ATIV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0001 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_MOV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0002 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CLAS_ESTAB_IND VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0005 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    FANTASIA VARCHAR(MAX) NULL,
    CEP VARCHAR(MAX) NULL,
    ENDERECO VARCHAR(MAX) NULL,
    NUM VARCHAR(MAX) NULL,
    COMPL VARCHAR(MAX) NULL,
    BAIRRO VARCHAR(MAX) NULL,
    FONE VARCHAR(MAX) NULL,
    FAX VARCHAR(MAX) NULL,
    EMAIL VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0015 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    UF_ST VARCHAR(MAX) NULL,
    IE_ST VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0100 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NOME VARCHAR(MAX) NULL,
    CPF VARCHAR(MAX) NULL,
    CRC VARCHAR(MAX) NULL,
    CNPJ VARCHAR(MAX) NULL,
    CEP VARCHAR(MAX) NULL,
    ENDERECO VARCHAR(MAX) NULL,
    NUM VARCHAR(MAX) NULL,
    COMPL VARCHAR(MAX) NULL,
    BAIRRO VARCHAR(MAX) NULL,
    FONE VARCHAR(MAX) NULL,
    FAX VARCHAR(MAX) NULL,
    EMAIL VARCHAR(MAX) NULL,
    COD_MUN VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0150 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    NOME VARCHAR(MAX) NULL,
    COD_PAIS VARCHAR(MAX) NULL,
    CNPJ VARCHAR(MAX) NULL,
    CPF VARCHAR(MAX) NULL,
    IE VARCHAR(MAX) NULL,
    COD_MUN VARCHAR(MAX) NULL,
    SUFRAMA VARCHAR(MAX) NULL,
    ENDERECO VARCHAR(MAX) NULL,
    NUM VARCHAR(MAX) NULL,
    COMPL VARCHAR(MAX) NULL,
    BAIRRO VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0175 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_ALT DATETIME NULL,
    NR_CAMPO VARCHAR(MAX) NULL,
    CONT_ANT VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0190 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    UNID VARCHAR(MAX) NULL,
    DESCR VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0200 (
    COD_ITEM VARCHAR(MAX) NULL,
    DESCR_ITEM VARCHAR(MAX) NULL,
    COD_BARRA VARCHAR(MAX) NULL,
    COD_ANT_ITEM VARCHAR(MAX) NULL,
    UNID_INV VARCHAR(MAX) NULL,
    TIPO_ITEM VARCHAR(MAX) NULL,
    COD_NCM VARCHAR(MAX) NULL,
    EX_IPI VARCHAR(MAX) NULL,
    COD_GEN VARCHAR(MAX) NULL,
    COD_LST VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    CEST VARCHAR(MAX) NULL,
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0205 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DESCR_ANT_ITEM VARCHAR(MAX) NULL,
    DT_INI DATE NULL,
    DT_FIM DATE NULL,
    COD_ANT_ITEM VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0206 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_COMB VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0210 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM_COMP VARCHAR(MAX) NULL,
    QTD_COMP DECIMAL(18,4) NULL,
    PERDA DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0220 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    UNID_CONV VARCHAR(MAX) NULL,
    FAT_CONV DECIMAL(18,4) NULL,
    COD_BARRA VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0300 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_IND_BEM VARCHAR(MAX) NULL,
    IDENT_MERC VARCHAR(MAX) NULL,
    DESCR_ITEM VARCHAR(MAX) NULL,
    COD_PRNC VARCHAR(MAX) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    NR_PARC VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0305 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_CCUS VARCHAR(MAX) NULL,
    FUNC VARCHAR(MAX) NULL,
    VIDA_UTIL VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0400 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_NAT VARCHAR(MAX) NULL,
    DESCR_NAT VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0450 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_INF VARCHAR(MAX) NULL,
    TXT VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0460 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    TXT VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0500 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_ALT DATETIME NULL,
    COD_NAT_CC VARCHAR(MAX) NULL,
    IND_CTA VARCHAR(MAX) NULL,
    NIVEL VARCHAR(MAX) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    NOME_CTA VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0600 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_ALT DATETIME NULL,
    COD_CCUS VARCHAR(MAX) NULL,
    CCUS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg0990 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    QTD_LIN_0 VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1001 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_MOV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1010 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_EXP VARCHAR(MAX) NULL,
    IND_CCRF VARCHAR(MAX) NULL,
    IND_COMB VARCHAR(MAX) NULL,
    IND_USINA VARCHAR(MAX) NULL,
    IND_VA VARCHAR(MAX) NULL,
    IND_EE VARCHAR(MAX) NULL,
    IND_CART VARCHAR(MAX) NULL,
    IND_FORM VARCHAR(MAX) NULL,
    IND_AER VARCHAR(MAX) NULL,
    IND_GIAF1 VARCHAR(MAX) NULL,
    IND_GIAF3 VARCHAR(MAX) NULL,
    IND_GIAF4 VARCHAR(MAX) NULL,
    IND_REST_RESSARC_COMPL_ICMS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1100 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_DOC VARCHAR(MAX) NULL,
    NRO_DE VARCHAR(MAX) NULL,
    DT_DE DATE NULL,
    NAT_EXP VARCHAR(MAX) NULL,
    NRO_RE VARCHAR(MAX) NULL,
    DT_RE DATE NULL,
    CHC_EMB VARCHAR(MAX) NULL,
    DT_CHC DATE NULL,
    DT_AVB DATE NULL,
    TP_CHC VARCHAR(MAX) NULL,
    PAIS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1105 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    CHV_NFE VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1110 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    CHV_NFE VARCHAR(MAX) NULL,
    NR_MEMO VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1200 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_AJ_APUR VARCHAR(MAX) NULL,
    SLD_CRED DECIMAL(18,4) NULL,
    CRED_APR DECIMAL(18,4) NULL,
    CRED_RECEB DECIMAL(18,4) NULL,
    CRED_UTIL DECIMAL(18,4) NULL,
    SLD_CRED_FIM DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1210 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    TIPO_UTIL VARCHAR(MAX) NULL,
    NR_DOC VARCHAR(MAX) NULL,
    VL_CRED_UTIL DECIMAL(18,4) NULL,
    CHV_DOCE VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1250 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_CREDITO_ICMS_OP DECIMAL(18,4) NULL,
    VL_ICMS_ST_REST DECIMAL(18,4) NULL,
    VL_FCP_ST_REST DECIMAL(18,4) NULL,
    VL_ICMS_ST_COMPL DECIMAL(18,4) NULL,
    VL_FCP_ST_COMPL DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1255 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOT_REST_COMPL VARCHAR(MAX) NULL,
    VL_CREDITO_ICMS_OP_MOT DECIMAL(18,4) NULL,
    VL_ICMS_ST_REST_MOT DECIMAL(18,4) NULL,
    VL_FCP_ST_REST_MOT DECIMAL(18,4) NULL,
    VL_ICMS_ST_COMPL_MOT DECIMAL(18,4) NULL,
    VL_FCP_ST_COMPL_MOT DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1300 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    DT_FECH DATE NULL,
    ESTQ_ABERT DECIMAL(18,4) NULL,
    VOL_ENTR DECIMAL(18,4) NULL,
    VOL_DISP DECIMAL(18,4) NULL,
    VOL_SAIDAS DECIMAL(18,4) NULL,
    ESTQ_ESCR DECIMAL(18,4) NULL,
    VAL_AJ_PERDA DECIMAL(18,4) NULL,
    VAL_AJ_GANHO DECIMAL(18,4) NULL,
    FECH_FISICO DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1310 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_TANQUE VARCHAR(MAX) NULL,
    ESTQ_ABERT DECIMAL(18,4) NULL,
    VOL_ENTR DECIMAL(18,4) NULL,
    VOL_DISP DECIMAL(18,4) NULL,
    VOL_SAIDAS DECIMAL(18,4) NULL,
    ESTQ_ESCR DECIMAL(18,4) NULL,
    VAL_AJ_PERDA DECIMAL(18,4) NULL,
    VAL_AJ_GANHO DECIMAL(18,4) NULL,
    FECH_FISICO DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1320 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_BICO VARCHAR(MAX) NULL,
    NR_INTERV VARCHAR(MAX) NULL,
    MOT_INTERV VARCHAR(MAX) NULL,
    NOM_INTERV VARCHAR(MAX) NULL,
    CNPJ_INTERV VARCHAR(MAX) NULL,
    CPF_INTERV VARCHAR(MAX) NULL,
    VAL_FECHA DECIMAL(18,4) NULL,
    VAL_ABERT DECIMAL(18,4) NULL,
    VOL_AFERI DECIMAL(18,4) NULL,
    VOL_VENDAS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1350 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    SERIE VARCHAR(MAX) NULL,
    FABRICANTE VARCHAR(MAX) NULL,
    MODELO VARCHAR(MAX) NULL,
    TIPO_MEDICAO VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1360 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_LACRE VARCHAR(MAX) NULL,
    DAT_APLICACAO DATE NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1370 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_BICO VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    NUM_TANQUE VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1390 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PROD VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1391 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_REGISTRO DATE NULL,
    QTD DECIMAL(18,4) NULL,
    ESTQ_INI DECIMAL(18,4) NULL,
    QTD_PRODUZ DECIMAL(18,4) NULL,
    ENT_ANID_HID DECIMAL(18,4) NULL,
    OUTR_ENTR DECIMAL(18,4) NULL,
    PERDA DECIMAL(18,4) NULL,
    CONS DECIMAL(18,4) NULL,
    SAI_ANI_HID DECIMAL(18,4) NULL,
    SAIDAS DECIMAL(18,4) NULL,
    ESTQ_FIN DECIMAL(18,4) NULL,
    ESTQ_INI_MEL DECIMAL(18,4) NULL,
    PROD_DIA_MEL DECIMAL(18,4) NULL,
    UTIL_MEL DECIMAL(18,4) NULL,
    PROD_ALC_MEL DECIMAL(18,4) NULL,
    OBS VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    TP_RESIDUO VARCHAR(MAX) NULL,
    QTD_RESIDUO DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1400 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM_IPM VARCHAR(MAX) NULL,
    MUN VARCHAR(MAX) NULL,
    VALOR DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1500 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_OPER VARCHAR(MAX) NULL,
    IND_EMIT VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    COD_SIT VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    COD_CONS VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    DT_E_S DATETIME NULL,
    VL_DOC DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    VL_FORN DECIMAL(18,4) NULL,
    VL_SERV_NT DECIMAL(18,4) NULL,
    VL_TERC DECIMAL(18,4) NULL,
    VL_DA DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    COD_INF VARCHAR(MAX) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFIS DECIMAL(18,4) NULL,
    TP_LIGACAO VARCHAR(MAX) NULL,
    COD_GRUPO_TENSAO VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1510 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_ITEM VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    COD_CLASS VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_ITEM DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    ALIQ_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    IND_REC VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFIS DECIMAL(18,4) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1601 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART_IP VARCHAR(MAX) NULL,
    COD_PART_IT VARCHAR(MAX) NULL,
    TOT_VS DECIMAL(18,4) NULL,
    TOT_ISS DECIMAL(18,4) NULL,
    TOT_OUTROS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1700 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_DISP VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC_INI VARCHAR(MAX) NULL,
    NUM_DOC_FIN VARCHAR(MAX) NULL,
    NUM_AUT VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1710 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_DOC_INI VARCHAR(MAX) NULL,
    NUM_DOC_FIN VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1800 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_CARGA DECIMAL(18,4) NULL,
    VL_PASS DECIMAL(18,4) NULL,
    VL_FAT DECIMAL(18,4) NULL,
    IND_RAT DECIMAL(18,4) NULL,
    VL_ICMS_ANT DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS_APUR DECIMAL(18,4) NULL,
    VL_BC_ICMS_APUR DECIMAL(18,4) NULL,
    VL_DIF DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1900 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_APUR_ICMS VARCHAR(MAX) NULL,
    DESCR_COMPL_OUT_APUR VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1910 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_INI DATE NULL,
    DT_FIN DATE NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1920 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_TOT_TRANSF_DEBITOS_OA DECIMAL(18,4) NULL,
    VL_TOT_AJ_DEBITOS_OA DECIMAL(18,4) NULL,
    VL_ESTORNOS_CRED_OA DECIMAL(18,4) NULL,
    VL_TOT_TRANSF_CREDITOS_OA DECIMAL(18,4) NULL,
    VL_TOT_AJ_CREDITOS_OA DECIMAL(18,4) NULL,
    VL_ESTORNOS_DEB_OA DECIMAL(18,4) NULL,
    VL_SLD_CREDOR_ANT_OA DECIMAL(18,4) NULL,
    VL_SLD_APURADO_OA DECIMAL(18,4) NULL,
    VL_TOT_DED DECIMAL(18,4) NULL,
    VL_ICMS_RECOLHER_OA DECIMAL(18,4) NULL,
    VL_SLD_CREDOR_TRANSP_OA DECIMAL(18,4) NULL,
    DEB_ESP_OA DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1921 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_AJ_APUR VARCHAR(MAX) NULL,
    DESCR_COMPL_AJ VARCHAR(MAX) NULL,
    VL_AJ_APUR DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1922 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_DA VARCHAR(MAX) NULL,
    NUM_PROC VARCHAR(MAX) NULL,
    IND_PROC VARCHAR(MAX) NULL,
    PROCESSO VARCHAR(MAX) NULL,
    TXT_COMPL VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1923 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    VL_AJ_ITEM DECIMAL(18,4) NULL,
    CHV_DOCE VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1925 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_INF_ADIC VARCHAR(MAX) NULL,
    VL_INF_ADIC DECIMAL(18,4) NULL,
    DESC_COMPL_AJ VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1926 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_OR VARCHAR(MAX) NULL,
    VL_OR MONEY NULL,
    DT_VCTO DATETIME NULL,
    COD_REC VARCHAR(MAX) NULL,
    NUM_PROC VARCHAR(MAX) NULL,
    IND_PROC VARCHAR(MAX) NULL,
    PROCESSO VARCHAR(MAX) NULL,
    TXT_COMPL VARCHAR(MAX) NULL,
    MES_REF VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1960 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_AP VARCHAR(MAX) NULL,
    G1_01 DECIMAL(18,4) NULL,
    G1_02 DECIMAL(18,4) NULL,
    G1_03 DECIMAL(18,4) NULL,
    G1_04 DECIMAL(18,4) NULL,
    G1_05 DECIMAL(18,4) NULL,
    G1_06 DECIMAL(18,4) NULL,
    G1_07 DECIMAL(18,4) NULL,
    G1_08 DECIMAL(18,4) NULL,
    G1_09 DECIMAL(18,4) NULL,
    G1_10 DECIMAL(18,4) NULL,
    G1_11 DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1970 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_AP VARCHAR(MAX) NULL,
    G3_01 DECIMAL(18,4) NULL,
    G3_02 DECIMAL(18,4) NULL,
    G3_03 DECIMAL(18,4) NULL,
    G3_04 DECIMAL(18,4) NULL,
    G3_05 DECIMAL(18,4) NULL,
    G3_06 DECIMAL(18,4) NULL,
    G3_07 DECIMAL(18,4) NULL,
    G3_T DECIMAL(18,4) NULL,
    G3_08 DECIMAL(18,4) NULL,
    G3_09 DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1975 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    ALIQ_IMP_BASE DECIMAL(18,4) NULL,
    G3_10 DECIMAL(18,4) NULL,
    G3_11 DECIMAL(18,4) NULL,
    G3_12 DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1980 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_AP VARCHAR(MAX) NULL,
    G4_01 DECIMAL(18,4) NULL,
    G4_02 DECIMAL(18,4) NULL,
    G4_03 DECIMAL(18,4) NULL,
    G4_04 DECIMAL(18,4) NULL,
    G4_05 DECIMAL(18,4) NULL,
    G4_06 DECIMAL(18,4) NULL,
    G4_07 DECIMAL(18,4) NULL,
    G4_08 DECIMAL(18,4) NULL,
    G4_09 DECIMAL(18,4) NULL,
    G4_10 DECIMAL(18,4) NULL,
    G4_11 DECIMAL(18,4) NULL,
    G4_12 DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg1990 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    QTD_LIN_1 VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg9001 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_MOV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg9900 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    SpfRegBLC VARCHAR(MAX) NULL,
    QTD_SpfRegBLC VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg9990 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    QTD_LIN_9 VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfReg9999 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    QTD_LIN VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegB001 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_MOV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegB020 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_OPER VARCHAR(MAX) NULL,
    IND_EMIT VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    COD_SIT VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    CHV_NFE VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    COD_MUN_SERV VARCHAR(MAX) NULL,
    VL_CONT DECIMAL(18,4) NULL,
    VL_MAT_TERC DECIMAL(18,4) NULL,
    VL_SUB DECIMAL(18,4) NULL,
    VL_ISNT_ISS DECIMAL(18,4) NULL,
    VL_DED_BC DECIMAL(18,4) NULL,
    VL_BC_ISS DECIMAL(18,4) NULL,
    VL_BC_ISS_RT DECIMAL(18,4) NULL,
    VL_ISS_RT DECIMAL(18,4) NULL,
    VL_ISS DECIMAL(18,4) NULL,
    COD_INF_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegB025 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_CONT_P DECIMAL(18,4) NULL,
    VL_BC_ISS_P DECIMAL(18,4) NULL,
    ALIQ_ISS DECIMAL(18,4) NULL,
    VL_ISS_P DECIMAL(18,4) NULL,
    VL_ISNT_ISS_P DECIMAL(18,4) NULL,
    COD_SERV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegB030 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    NUM_DOC_INI VARCHAR(MAX) NULL,
    NUM_DOC_FIN VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    QTD_CANC VARCHAR(MAX) NULL,
    VL_CONT DECIMAL(18,4) NULL,
    VL_ISNT_ISS DECIMAL(18,4) NULL,
    VL_BC_ISS DECIMAL(18,4) NULL,
    VL_ISS DECIMAL(18,4) NULL,
    COD_INF_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegB035 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_CONT_P DECIMAL(18,4) NULL,
    VL_BC_ISS_P DECIMAL(18,4) NULL,
    ALIQ_ISS DECIMAL(18,4) NULL,
    VL_ISS_P DECIMAL(18,4) NULL,
    VL_ISNT_ISS_P DECIMAL(18,4) NULL,
    COD_SERV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegB350 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_CTD VARCHAR(MAX) NULL,
    CTA_ISS VARCHAR(MAX) NULL,
    CTA_COSIF VARCHAR(MAX) NULL,
    QTD_OCOR VARCHAR(MAX) NULL,
    COD_SERV VARCHAR(MAX) NULL,
    VL_CONT DECIMAL(18,4) NULL,
    VL_BC_ISS DECIMAL(18,4) NULL,
    ALIQ_ISS DECIMAL(18,4) NULL,
    VL_ISS DECIMAL(18,4) NULL,
    COD_INF_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegB440 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_OPER VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    VL_CONT_RT DECIMAL(18,4) NULL,
    VL_BC_ISS_RT DECIMAL(18,4) NULL,
    VL_ISS_RT DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegB460 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_DED VARCHAR(MAX) NULL,
    VL_DED DECIMAL(18,4) NULL,
    NUM_PROC VARCHAR(MAX) NULL,
    IND_PROC VARCHAR(MAX) NULL,
    PROCESSO VARCHAR(MAX) NULL,
    COD_INF_OBS VARCHAR(MAX) NULL,
    IND_OBR VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegB470 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_CONT DECIMAL(18,4) NULL,
    VL_MAT_TERC DECIMAL(18,4) NULL,
    VL_MAT_PROP DECIMAL(18,4) NULL,
    VL_SUB DECIMAL(18,4) NULL,
    VL_ISNT DECIMAL(18,4) NULL,
    VL_DED_BC DECIMAL(18,4) NULL,
    VL_BC_ISS DECIMAL(18,4) NULL,
    VL_BC_ISS_RT DECIMAL(18,4) NULL,
    VL_ISS DECIMAL(18,4) NULL,
    VL_ISS_RT DECIMAL(18,4) NULL,
    VL_DED DECIMAL(18,4) NULL,
    VL_ISS_REC DECIMAL(18,4) NULL,
    VL_ISS_ST DECIMAL(18,4) NULL,
    VL_ISS_REC_UNI DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegB500 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_REC DECIMAL(18,4) NULL,
    QTD_PROF VARCHAR(MAX) NULL,
    VL_OR MONEY NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegB510 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_PROF VARCHAR(MAX) NULL,
    IND_ESC VARCHAR(MAX) NULL,
    IND_SOC VARCHAR(MAX) NULL,
    CPF VARCHAR(MAX) NULL,
    NOME VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegB990 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    QTD_LIN_B VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC001 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_MOV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC100 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_OPER VARCHAR(MAX) NULL,
    IND_EMIT VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    COD_SIT VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    CHV_NFE VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    DT_E_S DATETIME NULL,
    VL_DOC DECIMAL(18,4) NULL,
    IND_PGTO VARCHAR(MAX) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    VL_ABAT_NT DECIMAL(18,4) NULL,
    VL_MERC DECIMAL(18,4) NULL,
    IND_FRT VARCHAR(MAX) NULL,
    VL_FRT DECIMAL(18,4) NULL,
    VL_SEG DECIMAL(18,4) NULL,
    VL_OUT_DA DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    VL_IPI DECIMAL(18,4) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    VL_PIS_ST DECIMAL(18,4) NULL,
    VL_COFINS_ST DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC101 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_FCP_UF_DEST DECIMAL(18,4) NULL,
    VL_ICMS_UF_DEST DECIMAL(18,4) NULL,
    VL_ICMS_UF_REM DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC105 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    OPER VARCHAR(MAX) NULL,
    COD_UF VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC110 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_INF VARCHAR(MAX) NULL,
    TXT_COMPL VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC111 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_PROC VARCHAR(MAX) NULL,
    IND_PROC VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC112 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_DA VARCHAR(MAX) NULL,
    UF VARCHAR(MAX) NULL,
    NUM_DA VARCHAR(MAX) NULL,
    COD_AUT VARCHAR(MAX) NULL,
    VL_DA DECIMAL(18,4) NULL,
    DT_VCTO DATETIME NULL,
    DT_PGTO DATE NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC113 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_OPER VARCHAR(MAX) NULL,
    IND_EMIT VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    CHV_DOCE VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC114 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    ECF_FAB VARCHAR(MAX) NULL,
    ECF_CX VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC115 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_CARGA VARCHAR(MAX) NULL,
    CNPJ_COL VARCHAR(MAX) NULL,
    IE_COL VARCHAR(MAX) NULL,
    CPF_COL VARCHAR(MAX) NULL,
    COD_MUN_COL VARCHAR(MAX) NULL,
    CNPJ_ENTG VARCHAR(MAX) NULL,
    IE_ENTG VARCHAR(MAX) NULL,
    CPF_ENTG VARCHAR(MAX) NULL,
    COD_MUN_ENTG VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC116 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    NR_SAT VARCHAR(MAX) NULL,
    CHV_CFE VARCHAR(MAX) NULL,
    NUM_CFE VARCHAR(MAX) NULL,
    DT_DOC VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC120 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_DOC_IMP VARCHAR(MAX) NULL,
    NUM_DOC_IMP VARCHAR(MAX) NULL,
    PIS_IMP DECIMAL(18,4) NULL,
    COFINS_IMP DECIMAL(18,4) NULL,
    NUM_ACDRAW VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC130 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_SERV_NT DECIMAL(18,4) NULL,
    VL_BC_ISSQN DECIMAL(18,4) NULL,
    VL_ISSQN DECIMAL(18,4) NULL,
    VL_BC_IRRF DECIMAL(18,4) NULL,
    VL_IRRF DECIMAL(18,4) NULL,
    VL_BC_PREV DECIMAL(18,4) NULL,
    VL_PREV DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC140 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_EMIT VARCHAR(MAX) NULL,
    IND_TIT VARCHAR(MAX) NULL,
    DESC_TIT VARCHAR(MAX) NULL,
    NUM_TIT VARCHAR(MAX) NULL,
    QTD_PARC VARCHAR(MAX) NULL,
    VL_TIT DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC141 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_PARC VARCHAR(MAX) NULL,
    DT_VCTO DATETIME NULL,
    VL_PARC DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC160 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    VEIC_ID VARCHAR(MAX) NULL,
    QTD_VOL VARCHAR(MAX) NULL,
    PESO_BRT DECIMAL(18,4) NULL,
    PESO_LIQ DECIMAL(18,4) NULL,
    UF_ID VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC165 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    VEIC_ID VARCHAR(MAX) NULL,
    COD_AUT VARCHAR(MAX) NULL,
    NR_PASSE VARCHAR(MAX) NULL,
    HORA VARCHAR(MAX) NULL,
    TEMPER DECIMAL(18,4) NULL,
    QTD_VOL VARCHAR(MAX) NULL,
    PESO_BRT DECIMAL(18,4) NULL,
    PESO_LIQ DECIMAL(18,4) NULL,
    NOM_MOT VARCHAR(MAX) NULL,
    CPF VARCHAR(MAX) NULL,
    UF_ID VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC170 (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    NUM_ITEM VARCHAR(MAX) NULL,
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    DESCR_COMPL VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_ITEM DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    IND_MOV VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    COD_NAT VARCHAR(MAX) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    ALIQ_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    IND_APUR VARCHAR(MAX) NULL,
    CST_IPI VARCHAR(MAX) NULL,
    COD_ENQ VARCHAR(MAX) NULL,
    VL_BC_IPI DECIMAL(18,4) NULL,
    ALIQ_IPI DECIMAL(18,4) NULL,
    VL_IPI DECIMAL(18,4) NULL,
    CST_PIS VARCHAR(MAX) NULL,
    VL_BC_PIS DECIMAL(18,4) NULL,
    ALIQ_PIS_PERC DECIMAL(18,4) NULL,
    QUANT_BC_PIS DECIMAL(18,4) NULL,
    ALIQ_PIS_REAIS DECIMAL(18,4) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    CST_COFINS VARCHAR(MAX) NULL,
    VL_BC_COFINS DECIMAL(18,4) NULL,
    ALIQ_COFINS_PERC DECIMAL(18,4) NULL,
    QUANT_BC_COFINS DECIMAL(18,4) NULL,
    ALIQ_COFINS_REAIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    VL_ABAT_NT DECIMAL(18,4) NULL
);

CREATE TABLE SpfRegC171 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_TANQUE VARCHAR(MAX) NULL,
    QTDE MONEY NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC172 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_BC_ISSQN DECIMAL(18,4) NULL,
    ALIQ_ISSQN MONEY NULL,
    VL_ISSQN DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC173 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    LOTE_MED VARCHAR(MAX) NULL,
    QTD_ITEM DECIMAL(18,4) NULL,
    DT_FAB DATETIME NULL,
    DT_VAL DATETIME NULL,
    IND_MED VARCHAR(MAX) NULL,
    TP_PROD VARCHAR(MAX) NULL,
    VL_TAB_MAX DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC174 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_ARM VARCHAR(MAX) NULL,
    NUM_ARM VARCHAR(MAX) NULL,
    DESCR_COMPL VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC175 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_VEIC_OPER VARCHAR(MAX) NULL,
    CNPJ VARCHAR(MAX) NULL,
    UF VARCHAR(MAX) NULL,
    CHASSI_VEIC VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC176 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD_ULT_E VARCHAR(MAX) NULL,
    NUM_DOC_ULT_E VARCHAR(MAX) NULL,
    SER_ULT_E VARCHAR(MAX) NULL,
    DT_ULT_E DATE NULL,
    COD_PART_ULT_E VARCHAR(MAX) NULL,
    QUANT_ULT_E DECIMAL(18,4) NULL,
    VL_UNIT_ULT_E DECIMAL(18,4) NULL,
    VL_UNIT_BC_ST DECIMAL(18,4) NULL,
    CHAVE_NFE_ULT_E VARCHAR(MAX) NULL,
    NUM_ITEM_ULT_E VARCHAR(MAX) NULL,
    VL_UNIT_BC_ICMS_ULT_E DECIMAL(18,4) NULL,
    ALIQ_ICMS_ULT_E DECIMAL(18,4) NULL,
    VL_UNIT_LIMITE_BC_ICMS_ULT_E DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ULT_E DECIMAL(18,4) NULL,
    ALIQ_ST_ULT_E DECIMAL(18,4) NULL,
    VL_UNIT_RES DECIMAL(18,4) NULL,
    COD_RESP_RET VARCHAR(MAX) NULL,
    COD_MOT_RES VARCHAR(MAX) NULL,
    CHAVE_NFE_RET VARCHAR(MAX) NULL,
    COD_PART_NFE_RET VARCHAR(MAX) NULL,
    SER_NFE_RET VARCHAR(MAX) NULL,
    NUM_NFE_RET VARCHAR(MAX) NULL,
    ITEM_NFE_RET VARCHAR(MAX) NULL,
    COD_DA VARCHAR(MAX) NULL,
    NUM_DA VARCHAR(MAX) NULL,
    VL_UNIT_RES_FCP_ST DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC177 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_INF_ITEM VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC178 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CL_ENQ VARCHAR(MAX) NULL,
    VL_UNID DECIMAL(18,4) NULL,
    QUANT_PAD DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC179 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    BC_ST_ORIG_DEST DECIMAL(18,4) NULL,
    ICMS_ST_REP DECIMAL(18,4) NULL,
    ICMS_ST_COMPL DECIMAL(18,4) NULL,
    BC_RET DECIMAL(18,4) NULL,
    ICMS_RET DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC180 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_RESP_RET VARCHAR(MAX) NULL,
    QUANT_CONV DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_UNIT_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_OP_CONV DECIMAL(18,4) NULL,
    VL_UNIT_BC_ICMS_ST_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV DECIMAL(18,4) NULL,
    COD_DA VARCHAR(MAX) NULL,
    NUM_DA VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC181 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOT_REST_COMPL VARCHAR(MAX) NULL,
    QUANT_CONV DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    COD_MOD_SAIDA VARCHAR(MAX) NULL,
    SERIE_SAIDA VARCHAR(MAX) NULL,
    ECF_FAB_SAIDA VARCHAR(MAX) NULL,
    NUM_DOC_SAIDA VARCHAR(MAX) NULL,
    CHV_DFE_SAIDA VARCHAR(MAX) NULL,
    DT_DOC_SAIDA DATE NULL,
    NUM_ITEM_SAIDA VARCHAR(MAX) NULL,
    VL_UNIT_CONV_SAIDA DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_OP_CONV_SAIDA DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_COMPL DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_COMPL DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC185 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_ITEM VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    COD_MOT_REST_COMPL VARCHAR(MAX) NULL,
    QUANT_CONV DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_UNIT_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_NA_OPERACAO_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_OP_CONV DECIMAL(18,4) NULL,
    VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_COMPL DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_COMPL DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC186 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_ITEM VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    COD_MOT_REST_COMPL VARCHAR(MAX) NULL,
    QUANT_CONV DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    COD_MOD_ENTRADA VARCHAR(MAX) NULL,
    SERIE_ENTRADA VARCHAR(MAX) NULL,
    NUM_DOC_ENTRADA VARCHAR(MAX) NULL,
    CHV_DFE_ENTRADA VARCHAR(MAX) NULL,
    DT_DOC_ENTRADA DATE NULL,
    NUM_ITEM_ENTRADA VARCHAR(MAX) NULL,
    VL_UNIT_CONV_ENTRADA DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_OP_CONV_ENTRADA DECIMAL(18,4) NULL,
    VL_UNIT_BC_ICMS_ST_CONV_ENTRADA DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_ENTRADA DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_ENTRADA DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC190 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    VL_RED_BC DECIMAL(18,4) NULL,
    VL_IPI DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC191 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_FCP_OP DECIMAL(18,4) NULL,
    VL_FCP_ST DECIMAL(18,4) NULL,
    VL_FCP_RET DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC195 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    TXT_COMPL VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC197 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_AJ VARCHAR(MAX) NULL,
    DESCR_COMPL_AJ VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_OUTROS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC300 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC_INI VARCHAR(MAX) NULL,
    NUM_DOC_FIN VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    VL_DOC DECIMAL(18,4) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC310 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_DOC_CANC VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC320 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_RED_BC DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC321 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_ITEM DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC330 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOT_REST_COMPL VARCHAR(MAX) NULL,
    QUANT_CONV DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_UNIT_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_NA_OPERACAO_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_OP_CONV DECIMAL(18,4) NULL,
    VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_COMPL DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_COMPL DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC350 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB_SER VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    CNPJ_CPF VARCHAR(MAX) NULL,
    VL_MERC DECIMAL(18,4) NULL,
    VL_DOC DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFIS DECIMAL(18,4) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC370 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_ITEM VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_ITEM DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC380 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOT_REST_COMPL VARCHAR(MAX) NULL,
    QUANT_CONV DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_UNIT_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_NA_OPERACAO_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_OP_CONV DECIMAL(18,4) NULL,
    VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_COMPL DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_COMPL DECIMAL(18,4) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC390 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_RED_BC DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC400 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    ECF_MOD VARCHAR(MAX) NULL,
    ECF_FAB VARCHAR(MAX) NULL,
    ECF_CX VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC405 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    CRO VARCHAR(MAX) NULL,
    CRZ VARCHAR(MAX) NULL,
    NUM_COO_FIN VARCHAR(MAX) NULL,
    GT_FIN DECIMAL(18,4) NULL,
    VL_BRT DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC410 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC420 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_TOT_PAR VARCHAR(MAX) NULL,
    VLR_ACUM_TOT DECIMAL(18,4) NULL,
    NR_TOT VARCHAR(MAX) NULL,
    DESCR_NR_TOT VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC425 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_ITEM DECIMAL(18,4) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC430 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOT_REST_COMPL VARCHAR(MAX) NULL,
    QUANT_CONV DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_UNIT_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_NA_OPERACAO_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_OP_CONV DECIMAL(18,4) NULL,
    VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_COMPL DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_COMPL DECIMAL(18,4) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC460 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    COD_SIT VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    VL_DOC DECIMAL(18,4) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    CPF_CNPJ VARCHAR(MAX) NULL,
    NOME_ADQ VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC465 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CHV_CFE VARCHAR(MAX) NULL,
    NUM_CCF VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC470 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    QTD_CANC DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_ITEM DECIMAL(18,4) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC480 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOT_REST_COMPL VARCHAR(MAX) NULL,
    QUANT_CONV DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_UNIT_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_NA_OPERACAO_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_OP_CONV DECIMAL(18,4) NULL,
    VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_COMPL DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_COMPL DECIMAL(18,4) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC490 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC500 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_OPER VARCHAR(MAX) NULL,
    IND_EMIT VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    COD_SIT VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    COD_CONS VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    DT_E_S DATETIME NULL,
    VL_DOC DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    VL_FORN DECIMAL(18,4) NULL,
    VL_SERV_NT DECIMAL(18,4) NULL,
    VL_TERC DECIMAL(18,4) NULL,
    VL_DA DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    COD_INF VARCHAR(MAX) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    TP_LIGACAO VARCHAR(MAX) NULL,
    COD_GRUPO_TENSAO VARCHAR(MAX) NULL,
    CHV_DOCE VARCHAR(MAX) NULL,
    FIN_DOCE VARCHAR(MAX) NULL,
    CHV_DOCE_REF VARCHAR(MAX) NULL,
    IND_DEST VARCHAR(MAX) NULL,
    COD_MUN_DEST VARCHAR(MAX) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    COD_MOD_DOC_REF VARCHAR(MAX) NULL,
    HASH_DOC_REF VARCHAR(MAX) NULL,
    SER_DOC_REF VARCHAR(MAX) NULL,
    NUM_DOC_REF VARCHAR(MAX) NULL,
    MES_DOC_REF VARCHAR(MAX) NULL,
    ENER_INJET DECIMAL(18,4) NULL,
    OUTRAS_DED DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC510 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_ITEM VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    COD_CLASS VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_ITEM DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    ALIQ_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    IND_REC VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC590 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    VL_RED_BC DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC591 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_FCP_OP DECIMAL(18,4) NULL,
    VL_FCP_ST DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC595 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    TXT_COMPL VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC597 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_AJ VARCHAR(MAX) NULL,
    DESCR_COMPL_AJ VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_OUTROS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC600 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    COD_MUN VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    COD_CONS VARCHAR(MAX) NULL,
    QTD_CONS VARCHAR(MAX) NULL,
    QTD_CANC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    VL_DOC DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    CONS VARCHAR(MAX) NULL,
    VL_FORN DECIMAL(18,4) NULL,
    VL_SERV_NT DECIMAL(18,4) NULL,
    VL_TERC DECIMAL(18,4) NULL,
    VL_DA DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC601 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_DOC_CANC VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC610 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_CLASS VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_ITEM DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC690 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_RED_BC DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC700 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    NRO_ORD_INI VARCHAR(MAX) NULL,
    NRO_ORD_FIN VARCHAR(MAX) NULL,
    DT_DOC_INI DATE NULL,
    DT_DOC_FIN DATE NULL,
    NOM_MEST VARCHAR(MAX) NULL,
    CHV_COD_DIG VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC790 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    VL_RED_BC DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC791 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    UF VARCHAR(MAX) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC800 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    COD_SIT VARCHAR(MAX) NULL,
    NUM_CFE VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    VL_CFE DECIMAL(18,4) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    CNPJ_CPF VARCHAR(MAX) NULL,
    NR_SAT VARCHAR(MAX) NULL,
    CHV_CFE VARCHAR(MAX) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    VL_MERC DECIMAL(18,4) NULL,
    VL_OUT_DA DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_PIS_ST DECIMAL(18,4) NULL,
    VL_COFINS_ST DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC810 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_ITEM VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_ITEM DECIMAL(18,4) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC815 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOT_REST_COMPL VARCHAR(MAX) NULL,
    QUANT_CONV DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_UNIT_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_NA_OPERACAO_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_OP_CONV DECIMAL(18,4) NULL,
    VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_COMPL DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_COMPL DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC850 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC860 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    NR_SAT VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    DOC_INI VARCHAR(MAX) NULL,
    DOC_FIM VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC870 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC880 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOT_REST_COMPL VARCHAR(MAX) NULL,
    QUANT_CONV DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_UNIT_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_NA_OPERACAO_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_OP_CONV DECIMAL(18,4) NULL,
    VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_REST DECIMAL(18,4) NULL,
    VL_UNIT_ICMS_ST_CONV_COMPL DECIMAL(18,4) NULL,
    VL_UNIT_FCP_ST_CONV_COMPL DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC890 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegC990 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    QTD_LIN_C VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD001 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_MOV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD100 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_OPER VARCHAR(MAX) NULL,
    IND_EMIT VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    COD_SIT VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    CHV_CTE VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    DT_A_P DATE NULL,
    TP_CT_E VARCHAR(MAX) NULL,
    CHV_CTE_REF VARCHAR(MAX) NULL,
    VL_DOC DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    IND_FRT VARCHAR(MAX) NULL,
    VL_SERV DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_NT DECIMAL(18,4) NULL,
    COD_INF VARCHAR(MAX) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    COD_MUN_ORIG VARCHAR(MAX) NULL,
    COD_MUN_DEST VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD101 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_FCP_UF_DEST DECIMAL(18,4) NULL,
    VL_ICMS_UF_DEST DECIMAL(18,4) NULL,
    VL_ICMS_UF_REM DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD110 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_ITEM VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    VL_SERV DECIMAL(18,4) NULL,
    VL_OUT DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD120 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MUN_ORIG VARCHAR(MAX) NULL,
    COD_MUN_DEST VARCHAR(MAX) NULL,
    VEIC_ID VARCHAR(MAX) NULL,
    UF_ID VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD130 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART_CONSG VARCHAR(MAX) NULL,
    COD_PART_RED VARCHAR(MAX) NULL,
    IND_FRT_RED VARCHAR(MAX) NULL,
    COD_MUN_ORIG VARCHAR(MAX) NULL,
    COD_MUN_DEST VARCHAR(MAX) NULL,
    VEIC_ID VARCHAR(MAX) NULL,
    VL_LIQ_FRT DECIMAL(18,4) NULL,
    VL_SEC_CAT DECIMAL(18,4) NULL,
    VL_DESP DECIMAL(18,4) NULL,
    VL_PEDG DECIMAL(18,4) NULL,
    VL_OUT DECIMAL(18,4) NULL,
    VL_FRT DECIMAL(18,4) NULL,
    UF_ID VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD140 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART_CONSG VARCHAR(MAX) NULL,
    COD_MUN_ORIG VARCHAR(MAX) NULL,
    COD_MUN_DEST VARCHAR(MAX) NULL,
    IND_VEIC VARCHAR(MAX) NULL,
    VEIC_ID VARCHAR(MAX) NULL,
    IND_NAV VARCHAR(MAX) NULL,
    VIAGEM VARCHAR(MAX) NULL,
    VL_FRT_LIQ DECIMAL(18,4) NULL,
    VL_DESP_PORT DECIMAL(18,4) NULL,
    VL_DESP_CAR_DESC DECIMAL(18,4) NULL,
    VL_OUT DECIMAL(18,4) NULL,
    VL_FRT_BRT DECIMAL(18,4) NULL,
    VL_FRT_MM DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD150 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MUN_ORIG VARCHAR(MAX) NULL,
    COD_MUN_DEST VARCHAR(MAX) NULL,
    VEIC_ID VARCHAR(MAX) NULL,
    VIAGEM VARCHAR(MAX) NULL,
    IND_TFA VARCHAR(MAX) NULL,
    VL_PESO_TX DECIMAL(18,4) NULL,
    VL_TX_TERR DECIMAL(18,4) NULL,
    VL_TX_RED DECIMAL(18,4) NULL,
    VL_OUT DECIMAL(18,4) NULL,
    VL_TX_ADV DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD160 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DESPACHO VARCHAR(MAX) NULL,
    CNPJ_CPF_REM VARCHAR(MAX) NULL,
    IE_REM VARCHAR(MAX) NULL,
    COD_MUN_ORI VARCHAR(MAX) NULL,
    CNPJ_CPF_DEST VARCHAR(MAX) NULL,
    IE_DEST VARCHAR(MAX) NULL,
    COD_MUN_DEST VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD161 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_CARGA VARCHAR(MAX) NULL,
    CNPJ_CPF_COL VARCHAR(MAX) NULL,
    IE_COL VARCHAR(MAX) NULL,
    COD_MUN_COL VARCHAR(MAX) NULL,
    CNPJ_CPF_ENTG VARCHAR(MAX) NULL,
    IE_ENTG VARCHAR(MAX) NULL,
    COD_MUN_ENTG VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD162 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    VL_DOC DECIMAL(18,4) NULL,
    VL_MERC DECIMAL(18,4) NULL,
    QTD_VOL VARCHAR(MAX) NULL,
    PESO_BRT DECIMAL(18,4) NULL,
    PESO_LIQ DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD170 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART_CONSG VARCHAR(MAX) NULL,
    COD_PART_RED VARCHAR(MAX) NULL,
    COD_MUN_ORIG VARCHAR(MAX) NULL,
    COD_MUN_DEST VARCHAR(MAX) NULL,
    OTM VARCHAR(MAX) NULL,
    IND_NAT_FRT VARCHAR(MAX) NULL,
    VL_LIQ_FRT DECIMAL(18,4) NULL,
    VL_GRIS DECIMAL(18,4) NULL,
    VL_PDG DECIMAL(18,4) NULL,
    VL_OUT DECIMAL(18,4) NULL,
    VL_FRT DECIMAL(18,4) NULL,
    VEIC_ID VARCHAR(MAX) NULL,
    UF_ID VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD180 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_SEQ VARCHAR(MAX) NULL,
    IND_EMIT VARCHAR(MAX) NULL,
    CNPJ_CPF_EMIT VARCHAR(MAX) NULL,
    UF_EMIT VARCHAR(MAX) NULL,
    IE_EMIT VARCHAR(MAX) NULL,
    COD_MUN_ORIG VARCHAR(MAX) NULL,
    CNPJ_CPF_TOM VARCHAR(MAX) NULL,
    UF_TOM VARCHAR(MAX) NULL,
    IE_TOM VARCHAR(MAX) NULL,
    COD_MUN_DEST VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    VL_DOC DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD190 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_RED_BC DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD195 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    TXT_COMPL VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD197 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_AJ VARCHAR(MAX) NULL,
    DESCR_COMPL_AJ VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_OUTROS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD300 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC_INI VARCHAR(MAX) NULL,
    NUM_DOC_FIN VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    DT_DOC DATETIME NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    VL_SERV DECIMAL(18,4) NULL,
    VL_SEG DECIMAL(18,4) NULL,
    VL_OUT_DESP DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_RED_BC DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD301 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_DOC_CANC VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD310 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MUN_ORIG VARCHAR(MAX) NULL,
    VL_SERV DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD350 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    ECF_MOD VARCHAR(MAX) NULL,
    ECF_FAB VARCHAR(MAX) NULL,
    ECF_CX VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD355 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    CRO VARCHAR(MAX) NULL,
    CRZ VARCHAR(MAX) NULL,
    NUM_COO_FIN VARCHAR(MAX) NULL,
    GT_FIN DECIMAL(18,4) NULL,
    VL_BRT DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD360 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD365 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_TOT_PAR VARCHAR(MAX) NULL,
    VLR_ACUM_TOT DECIMAL(18,4) NULL,
    NR_TOT VARCHAR(MAX) NULL,
    DESCR_NR_TOT VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD370 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MUN_ORIG VARCHAR(MAX) NULL,
    VL_SERV DECIMAL(18,4) NULL,
    QTD_BILH VARCHAR(MAX) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD390 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ISSQN DECIMAL(18,4) NULL,
    ALIQ_ISSQN MONEY NULL,
    VL_ISSQN DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD400 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    COD_SIT VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    VL_DOC DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    VL_SERV DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD410 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC_INI VARCHAR(MAX) NULL,
    NUM_DOC_FIN VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    VL_SERV DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD411 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_DOC_CANC VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD420 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MUN_ORIG VARCHAR(MAX) NULL,
    VL_SERV DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD500 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_OPER VARCHAR(MAX) NULL,
    IND_EMIT VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    COD_SIT VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    DT_A_P DATE NULL,
    VL_DOC DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    VL_SERV DECIMAL(18,4) NULL,
    VL_SERV_NT DECIMAL(18,4) NULL,
    VL_TERC DECIMAL(18,4) NULL,
    VL_DA DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    COD_INF VARCHAR(MAX) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    TP_ASSINANTE VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD510 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_ITEM VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    COD_CLASS VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_ITEM DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    IND_REC VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD530 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_SERV VARCHAR(MAX) NULL,
    DT_INI_SERV DATE NULL,
    DT_FIN_SERV DATE NULL,
    PER_FISCAL VARCHAR(MAX) NULL,
    COD_AREA VARCHAR(MAX) NULL,
    TERMINAL VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD590 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    VL_RED_BC DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD600 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    COD_MUN VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    COD_CONS VARCHAR(MAX) NULL,
    QTD_CONS VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    VL_DOC DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    VL_SERV DECIMAL(18,4) NULL,
    VL_SERV_NT DECIMAL(18,4) NULL,
    VL_TERC DECIMAL(18,4) NULL,
    VL_DA DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD610 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_CLASS VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    VL_ITEM DECIMAL(18,4) NULL,
    VL_DESC DECIMAL(18,4) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    VL_RED_BC DECIMAL(18,4) NULL,
    VL_PIS DECIMAL(18,4) NULL,
    VL_COFINS DECIMAL(18,4) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD690 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    VL_RED_BC DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD695 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    NRO_ORD_INI VARCHAR(MAX) NULL,
    NRO_ORD_FIN VARCHAR(MAX) NULL,
    DT_DOC_INI DATE NULL,
    DT_DOC_FIN DATE NULL,
    NOM_MEST VARCHAR(MAX) NULL,
    CHV_COD_DIG VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD696 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    ALIQ_ICMS MONEY NULL,
    VL_OPR DECIMAL(18,4) NULL,
    VL_BC_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    VL_RED_BC DECIMAL(18,4) NULL,
    COD_OBS VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD697 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    UF VARCHAR(MAX) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegD990 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    QTD_LIN_D VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE001 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_MOV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE100 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_INI DATE NULL,
    DT_FIN DATE NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE110 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_TOT_DEBITOS DECIMAL(18,4) NULL,
    VL_AJ_DEBITOS DECIMAL(18,4) NULL,
    VL_TOT_AJ_DEBITOS DECIMAL(18,4) NULL,
    VL_ESTORNOS_CRED DECIMAL(18,4) NULL,
    VL_TOT_CREDITOS DECIMAL(18,4) NULL,
    VL_AJ_CREDITOS DECIMAL(18,4) NULL,
    VL_TOT_AJ_CREDITOS DECIMAL(18,4) NULL,
    VL_ESTORNOS_DEB DECIMAL(18,4) NULL,
    VL_SLD_CREDOR_ANT DECIMAL(18,4) NULL,
    VL_SLD_APURADO DECIMAL(18,4) NULL,
    VL_TOT_DED DECIMAL(18,4) NULL,
    VL_ICMS_RECOLHER DECIMAL(18,4) NULL,
    VL_SLD_CREDOR_TRANSPORTAR DECIMAL(18,4) NULL,
    DEB_ESP DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE111 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_AJ_APUR VARCHAR(MAX) NULL,
    DESCR_COMPL_AJ VARCHAR(MAX) NULL,
    VL_AJ_APUR DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE112 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_DA VARCHAR(MAX) NULL,
    NUM_PROC VARCHAR(MAX) NULL,
    IND_PROC VARCHAR(MAX) NULL,
    PROCESSO VARCHAR(MAX) NULL,
    TXT_COMPL VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE113 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    VL_AJ_ITEM DECIMAL(18,4) NULL,
    CHV_DOCE VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE115 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_INF_ADIC VARCHAR(MAX) NULL,
    VL_INF_ADIC DECIMAL(18,4) NULL,
    DESCR_COMPL_AJ VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE116 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_OR VARCHAR(MAX) NULL,
    VL_OR MONEY NULL,
    DT_VCTO DATETIME NULL,
    COD_REC VARCHAR(MAX) NULL,
    NUM_PROC VARCHAR(MAX) NULL,
    IND_PROC VARCHAR(MAX) NULL,
    PROCESSO VARCHAR(MAX) NULL,
    TXT_COMPL VARCHAR(MAX) NULL,
    MES_REF VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE200 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    UF VARCHAR(MAX) NULL,
    DT_INI DATE NULL,
    DT_FIN DATE NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE210 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_MOV_ST VARCHAR(MAX) NULL,
    VL_SLD_CRED_ANT_ST DECIMAL(18,4) NULL,
    VL_DEVOL_ST DECIMAL(18,4) NULL,
    VL_RESSARC_ST DECIMAL(18,4) NULL,
    VL_OUT_CRED_ST DECIMAL(18,4) NULL,
    VL_AJ_CREDITOS_ST DECIMAL(18,4) NULL,
    VL_RETENCAO_ST DECIMAL(18,4) NULL,
    VL_OUT_DEB_ST DECIMAL(18,4) NULL,
    VL_AJ_DEBITOS_ST DECIMAL(18,4) NULL,
    VL_SLD_DEV_ANT_ST DECIMAL(18,4) NULL,
    VL_DEDUCOES_ST DECIMAL(18,4) NULL,
    VL_ICMS_RECOL_ST DECIMAL(18,4) NULL,
    VL_SLD_CRED_ST_TRANSPORTAR DECIMAL(18,4) NULL,
    DEB_ESP_ST DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE220 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_AJ_APUR VARCHAR(MAX) NULL,
    DESCR_COMPL_AJ VARCHAR(MAX) NULL,
    VL_AJ_APUR DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE230 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_DA VARCHAR(MAX) NULL,
    NUM_PROC VARCHAR(MAX) NULL,
    IND_PROC VARCHAR(MAX) NULL,
    PROCESSO VARCHAR(MAX) NULL,
    TXT_COMPL VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE240 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    VL_AJ_ITEM DECIMAL(18,4) NULL,
    CHV_DOCE VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE250 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_OR VARCHAR(MAX) NULL,
    VL_OR MONEY NULL,
    DT_VCTO DATETIME NULL,
    COD_REC VARCHAR(MAX) NULL,
    NUM_PROC VARCHAR(MAX) NULL,
    IND_PROC VARCHAR(MAX) NULL,
    PROCESSO VARCHAR(MAX) NULL,
    TXT_COMPL VARCHAR(MAX) NULL,
    MES_REF VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE300 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    UF VARCHAR(MAX) NULL,
    DT_INI DATE NULL,
    DT_FIN DATE NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE310 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_MOV_DIFAL VARCHAR(MAX) NULL,
    VL_SLD_CRED_ANT_DIFAL DECIMAL(18,4) NULL,
    VL_TOT_DEBITOS_DIFAL DECIMAL(18,4) NULL,
    VL_OUT_DEB_DIFAL DECIMAL(18,4) NULL,
    VL_TOT_CREDITOS_DIFAL DECIMAL(18,4) NULL,
    VL_OUT_CRED_DIFAL DECIMAL(18,4) NULL,
    VL_SLD_DEV_ANT_DIFAL DECIMAL(18,4) NULL,
    VL_DEDUCOES_DIFAL DECIMAL(18,4) NULL,
    VL_RECOL DECIMAL(18,4) NULL,
    VL_SLD_CRED_TRANSPORTAR DECIMAL(18,4) NULL,
    DEB_ESP_DIFAL DECIMAL(18,4) NULL,
    VL_SLD_CRED_ANT_FCP DECIMAL(18,4) NULL,
    VL_TOT_DEB_FCP DECIMAL(18,4) NULL,
    VL_OUT_DEB_FCP DECIMAL(18,4) NULL,
    VL_TOT_CRED_FCP DECIMAL(18,4) NULL,
    VL_OUT_CRED_FCP DECIMAL(18,4) NULL,
    VL_SLD_DEV_ANT_FCP DECIMAL(18,4) NULL,
    VL_DEDUCOES_FCP DECIMAL(18,4) NULL,
    VL_RECOL_FCP DECIMAL(18,4) NULL,
    VL_SLD_CRED_TRANSPORTAR_FCP DECIMAL(18,4) NULL,
    DEB_ESP_FCP DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE311 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_AJ_APUR VARCHAR(MAX) NULL,
    DESCR_COMPL_AJ VARCHAR(MAX) NULL,
    VL_AJ_APUR DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE312 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_DA VARCHAR(MAX) NULL,
    NUM_PROC VARCHAR(MAX) NULL,
    IND_PROC VARCHAR(MAX) NULL,
    PROCESSO VARCHAR(MAX) NULL,
    TXT_COMPL VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE313 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    CHV_DOCE VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    VL_AJ_ITEM DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE316 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_OR VARCHAR(MAX) NULL,
    VL_OR MONEY NULL,
    DT_VCTO DATETIME NULL,
    COD_REC VARCHAR(MAX) NULL,
    NUM_PROC VARCHAR(MAX) NULL,
    IND_PROC VARCHAR(MAX) NULL,
    PROCESSO VARCHAR(MAX) NULL,
    TXT_COMPL VARCHAR(MAX) NULL,
    MES_REF VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE500 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_APUR VARCHAR(MAX) NULL,
    DT_INI DATE NULL,
    DT_FIN DATE NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE510 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CFOP VARCHAR(MAX) NULL,
    CST_IPI VARCHAR(MAX) NULL,
    VL_CONT_IPI DECIMAL(18,4) NULL,
    VL_BC_IPI DECIMAL(18,4) NULL,
    VL_IPI DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE520 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_SD_ANT_IPI DECIMAL(18,4) NULL,
    VL_DEB_IPI DECIMAL(18,4) NULL,
    VL_CRED_IPI DECIMAL(18,4) NULL,
    VL_OD_IPI DECIMAL(18,4) NULL,
    VL_OC_IPI DECIMAL(18,4) NULL,
    VL_SC_IPI DECIMAL(18,4) NULL,
    VL_SD_IPI DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE530 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_AJ VARCHAR(MAX) NULL,
    VL_AJ DECIMAL(18,4) NULL,
    COD_AJ VARCHAR(MAX) NULL,
    IND_DOC VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DESCR_AJ VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE531 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SER VARCHAR(MAX) NULL,
    SUB VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    VL_AJ_ITEM DECIMAL(18,4) NULL,
    CHV_NFE VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegE990 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    QTD_LIN_E VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegG001 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_MOV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegG110 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_INI DATE NULL,
    DT_FIN DATE NULL,
    SALDO_IN_ICMS DECIMAL(18,4) NULL,
    SOM_PARC DECIMAL(18,4) NULL,
    VL_TRIB_EXP DECIMAL(18,4) NULL,
    VL_TOTAL DECIMAL(18,4) NULL,
    IND_PER_SAI DECIMAL(18,4) NULL,
    ICMS_APROP DECIMAL(18,4) NULL,
    SOM_ICMS_OC DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegG125 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_IND_BEM VARCHAR(MAX) NULL,
    DT_MOV DATE NULL,
    TIPO_MOV VARCHAR(MAX) NULL,
    VL_IMOB_ICMS_OP DECIMAL(18,4) NULL,
    VL_IMOB_ICMS_ST DECIMAL(18,4) NULL,
    VL_IMOB_ICMS_FRT DECIMAL(18,4) NULL,
    VL_IMOB_ICMS_DIF DECIMAL(18,4) NULL,
    NUM_PARC VARCHAR(MAX) NULL,
    VL_PARC_PASS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegG130 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_EMIT VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    COD_MOD VARCHAR(MAX) NULL,
    SERIE VARCHAR(MAX) NULL,
    NUM_DOC VARCHAR(MAX) NULL,
    CHV_NFE_CTE VARCHAR(MAX) NULL,
    DT_DOC DATETIME NULL,
    NUM_DA VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegG140 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    NUM_ITEM VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTDE MONEY NULL,
    UNID VARCHAR(MAX) NULL,
    VL_ICMS_OP_APLICADO DECIMAL(18,4) NULL,
    VL_ICMS_ST_APLICADO DECIMAL(18,4) NULL,
    VL_ICMS_FRT_APLICADO DECIMAL(18,4) NULL,
    VL_ICMS_DIF_APLICADO DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegG990 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    QTD_LIN_G VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegH001 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_MOV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegH005 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_INV DATE NULL,
    VL_INV DECIMAL(18,4) NULL,
    MOT_INV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegH010 (
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    UNID VARCHAR(MAX) NULL,
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_UNIT DECIMAL(18,4) NULL,
    VL_ITEM DECIMAL(18,4) NULL,
    IND_PROP VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    TXT_COMPL VARCHAR(MAX) NULL,
    COD_CTA VARCHAR(MAX) NULL,
    VL_ITEM_IR DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegH020 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    CST_ICMS VARCHAR(MAX) NULL,
    BL_ICMS DECIMAL(18,4) NULL,
    VL_ICMS DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegH030 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    VL_ICMS_OP DECIMAL(18,4) NULL,
    VL_BC_ICMS_ST DECIMAL(18,4) NULL,
    VL_ICMS_ST DECIMAL(18,4) NULL,
    VL_FCP DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegH990 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    QTD_LIN_H VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK001 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    IND_MOV VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK100 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_INI DATE NULL,
    DT_FIN DATE NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK200 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_EST DATE NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    IND_EST VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK210 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_INI_OS DATETIME NULL,
    DT_FIN_OS DATETIME NULL,
    COD_DOC_OS VARCHAR(MAX) NULL,
    COD_ITEM_ORI VARCHAR(MAX) NULL,
    QTD_ORI DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK215 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM_DEST VARCHAR(MAX) NULL,
    QTD_DES DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK220 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_MOV DATE NULL,
    COD_ITEM_ORI VARCHAR(MAX) NULL,
    COD_ITEM_DEST VARCHAR(MAX) NULL,
    QTD_ORI DECIMAL(18,4) NULL,
    QTD_DEST DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK230 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_INI_OP DATE NULL,
    DT_FIN_OP DATE NULL,
    COD_DOC_OP VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD_ENC DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK235 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_SAIDA DATE NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    COD_INS_SUBST VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK250 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_PROD DATE NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK255 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_CONS DATE NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    COD_INS_SUBST VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK260 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_OP_OS VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    DT_SAIDA DATE NULL,
    QTD_SAIDA DECIMAL(18,4) NULL,
    DT_RET DATE NULL,
    QTD_RET DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK265 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD_CONS DECIMAL(18,4) NULL,
    QTD_RET DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK270 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_INI_AP DATE NULL,
    DT_FIN_AP DATE NULL,
    COD_OP_OS VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD_COR_POS DECIMAL(18,4) NULL,
    QTD_COR_NEG DECIMAL(18,4) NULL,
    ORIGEM VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK275 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD_COR_POS DECIMAL(18,4) NULL,
    QTD_COR_NEG DECIMAL(18,4) NULL,
    COD_INS_SUBST VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK280 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_EST DATE NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD_COR_POS DECIMAL(18,4) NULL,
    QTD_COR_NEG DECIMAL(18,4) NULL,
    IND_EST VARCHAR(MAX) NULL,
    COD_PART VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK290 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_INI_OP DATE NULL,
    DT_FIN_OP DATE NULL,
    COD_DOC_OP VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK291 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK292 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK300 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    DT_PROD DATE NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK301 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK302 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    COD_ITEM VARCHAR(MAX) NULL,
    QTD DECIMAL(18,4) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE SpfRegK990 (
    ID_PAI BIGINT NULL,
    LINHA BIGINT NULL,
    HASH BIGINT NULL,
    REG VARCHAR(MAX) NULL,
    QTD_LIN_K VARCHAR(MAX) NULL,
    ID BIGINT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE TabPrecos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    ValidadeInicio DATETIME NULL,
    ValidadeFim DATETIME NULL
);

CREATE TABLE TabPrecosClifor (
    Clifor VARCHAR(MAX) NULL,
    TabPreco VARCHAR(MAX) NULL,
    TabPrecos VARCHAR(MAX) NULL,
    dataValidade DATETIME NULL
);

CREATE TABLE TabPrecosProdutos (
    Produto VARCHAR(MAX) NULL,
    TabPreco VARCHAR(MAX) NULL,
    ValidadeInicio DATETIME NULL,
    Preco DECIMAL(18,4) NULL,
    PrecoMinimo DECIMAL(18,4) NULL,
    Usuario VARCHAR(MAX) NULL,
    Edicao VARCHAR(MAX) NULL,
    Produtos VARCHAR(MAX) NULL,
    ProdutoCodigo VARCHAR(MAX) NULL,
    ValidadeFim DATETIME NULL,
    Codigo VARCHAR(MAX) NULL,
    PrecoBase VARCHAR(MAX) NULL,
    XCorrecao DECIMAL(18,4) NULL,
    XMinimo DECIMAL(18,4) NULL,
    XMinimoBloqueio DECIMAL(18,4) NULL,
    XMaximo DECIMAL(18,4) NULL,
    Decimais INT NULL,
    TabPrecos VARCHAR(MAX) NULL,
    Margem DECIMAL(18,4) NULL,
    CST VARCHAR(MAX) NULL
);

CREATE TABLE TabPrecosProdutosExternos (
    Fornecedor VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL
);

CREATE TABLE tblGrupo (
    IdGrupo INT NULL,
    Nome VARCHAR(MAX) NULL,
    Observacao VARCHAR(MAX) NULL
);

CREATE TABLE Territorios (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE Textos (
    Texto VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL
);

CREATE TABLE Transportadoras (
    Fornecedor VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Placa VARCHAR(MAX) NULL,
    Estado VARCHAR(MAX) NULL,
    Via VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    EspecieVeiculo VARCHAR(MAX) NULL,
    TipoVeiculo VARCHAR(MAX) NULL,
    MarcaVeiculo VARCHAR(MAX) NULL,
    ModeloVeiculo VARCHAR(MAX) NULL,
    CorVeiculo VARCHAR(MAX) NULL,
    AnoVeiculo VARCHAR(MAX) NULL,
    ANTT VARCHAR(MAX) NULL,
    Peso DECIMAL(18,4) NULL,
    Cubagem DECIMAL(18,4) NULL,
    Cifob VARCHAR(MAX) NULL,
    Clifor VARCHAR(MAX) NULL,
    Endereco VARCHAR(MAX) NULL,
    Municipio VARCHAR(MAX) NULL,
    Pais VARCHAR(MAX) NULL
);

CREATE TABLE Tributacoes (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE TributacoesPDV (
    Id VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE Unidades (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE UnidadesConversiveis (
    UnidadeDe VARCHAR(MAX) NULL,
    UnidadePara VARCHAR(MAX) NULL
);

CREATE TABLE UsuariosCaixas (
    Usuario VARCHAR(MAX) NULL,
    Caixa VARCHAR(MAX) NULL,
    FlagSaque VARCHAR(MAX) NULL,
    FlagDeposito VARCHAR(MAX) NULL
);

CREATE TABLE UsuariosVendedores (
    Usuario VARCHAR(MAX) NULL,
    Vendedor VARCHAR(MAX) NULL
);

CREATE TABLE Variantes (
    Tipo VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Classe VARCHAR(MAX) NULL,
    Endereco VARCHAR(MAX) NULL,
    EnderecoNumero INT NULL,
    EnderecoComplemento VARCHAR(MAX) NULL,
    Bairro VARCHAR(MAX) NULL,
    Cidade VARCHAR(MAX) NULL,
    CEP VARCHAR(MAX) NULL,
    Estado VARCHAR(MAX) NULL,
    Pais VARCHAR(MAX) NULL,
    Distrito VARCHAR(MAX) NULL,
    PontoReferencia VARCHAR(MAX) NULL,
    HorarioEntrega VARCHAR(MAX) NULL,
    Contato VARCHAR(MAX) NULL,
    Celular VARCHAR(MAX) NULL,
    Telefone VARCHAR(MAX) NULL,
    EMail VARCHAR(MAX) NULL,
    CNPJ VARCHAR(MAX) NULL,
    CodigoMunicipio VARCHAR(MAX) NULL,
    Ficha VARCHAR(MAX) NULL,
    Clifor VARCHAR(MAX) NULL,
    Personalidade VARCHAR(MAX) NULL
);

CREATE TABLE VariantesTipos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE Vendedores (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Celular VARCHAR(MAX) NULL,
    EMail VARCHAR(MAX) NULL,
    Filial VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    Equipe VARCHAR(MAX) NULL,
    Tipo VARCHAR(MAX) NULL,
    Territorio VARCHAR(MAX) NULL,
    NomeReduzido VARCHAR(MAX) NULL,
    CNPJ VARCHAR(MAX) NULL,
    InscEstadual VARCHAR(MAX) NULL,
    TipoDoc VARCHAR(MAX) NULL,
    Doc VARCHAR(MAX) NULL,
    Endereco VARCHAR(MAX) NULL,
    Bairro VARCHAR(MAX) NULL,
    Cidade VARCHAR(MAX) NULL,
    CEP VARCHAR(MAX) NULL,
    Estado VARCHAR(MAX) NULL,
    Pais VARCHAR(MAX) NULL,
    Pessoa VARCHAR(MAX) NULL,
    Telefone VARCHAR(MAX) NULL,
    XComissao DECIMAL(18,4) NULL
);

CREATE TABLE VendedoresMetas (
    Vendedor VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Valor DECIMAL(18,4) NULL
);

CREATE TABLE WMSCaracteristicas (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE WmsCCDocas (
    CCusto VARCHAR(MAX) NULL
);

CREATE TABLE WMSDocas (
    Filial VARCHAR(MAX) NULL,
    EnderecoEntrada VARCHAR(MAX) NULL,
    EnderecoSaida VARCHAR(MAX) NULL
);

CREATE TABLE WMSEnderecos (
    CCusto VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL,
    Armazenador VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    EnderecoSuperior VARCHAR(MAX) NULL,
    Altura DECIMAL(18,4) NULL,
    Largura DECIMAL(18,4) NULL,
    Comprimento DECIMAL(18,4) NULL,
    PesoMaximo DECIMAL(18,4) NULL,
    Caracteristica VARCHAR(MAX) NULL,
    TipoEstrutura VARCHAR(MAX) NULL
);

CREATE TABLE WMSEnderecosLotes (
    Endereco VARCHAR(MAX) NULL,
    Lote VARCHAR(MAX) NULL,
    Saldo DECIMAL(18,4) NULL,
    Produto VARCHAR(MAX) NULL
);

CREATE TABLE WMSEnderecosProdutos (
    Endereco VARCHAR(MAX) NULL,
    Saldo DECIMAL(18,4) NULL,
    Produto VARCHAR(MAX) NULL
);

CREATE TABLE WMSMapas (
    Numero INT IDENTITY(1,1) PRIMARY KEY,
    Fato VARCHAR(MAX) NULL,
    Status VARCHAR(MAX) NULL,
    Fluxo VARCHAR(MAX) NULL,
    Data DATETIME NULL,
    Endereco VARCHAR(MAX) NULL,
    Pedido INT NULL,
    CCusto VARCHAR(MAX) NULL
);

CREATE TABLE WMSMapasItens (
    Quantidade DECIMAL(18,4) NULL,
    Mapa INT NULL,
    Produto VARCHAR(MAX) NULL,
    Lote VARCHAR(MAX) NULL,
    Endereco VARCHAR(MAX) NULL,
    Numero INT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE WMSMV (
    Data DATETIME NULL,
    EnderecoSaida VARCHAR(MAX) NULL,
    EnderecoEntrada VARCHAR(MAX) NULL,
    Produto VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL
);

CREATE TABLE WMSMVLotes (
    Numero INT NULL,
    Produto VARCHAR(MAX) NULL,
    Lote VARCHAR(MAX) NULL,
    Quantidade DECIMAL(18,4) NULL
);

CREATE TABLE WMSTiposEnderecos (
    Codigo VARCHAR(MAX) NULL,
    Nome VARCHAR(MAX) NULL
);

CREATE TABLE WMSTiposEstruturas (
    Nome VARCHAR(MAX) NULL,
    Codigo VARCHAR(MAX) NULL
);

