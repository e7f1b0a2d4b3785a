/*
 * Runs the numbered schema upgrades 115 to 119 and an initial version stamp on a SQL Server
 * database, all through a SqlCommand that the caller supplies and whose connection each method
 * uses as it is. Each numbered step builds one SQL script that ends by setting Empresas.Versao to
 * its own number, appends the text from Modelos(), cuts the result at every semicolon and runs the
 * pieces in order on that command. The steps depend on one another's schema: 117 drops the Cargos
 * and MVOperadores tables that 116 creates, and 117 and 115 check that CanaisProdutos exists
 * before altering it, so they run whether or not that table is present. Any failure is rethrown as
 * a new Exception whose message names the step, and each step otherwise returns an empty string.
 */
using System;
using Microsoft.Data.SqlClient;
using Microsoft.Data.SqlClient;

namespace Persistencia.Configuracao
{
    public partial class DBMigrationDAL
    {        
        /// <summary>
        /// Brings a database with no prior step to a starting schema version. It stamps the given
        /// version on every Empresas row, then runs the standard templates. It always returns an
        /// empty string; failures surface only as exceptions.
        /// </summary>
        public static string VersaoInicial(string versao, SqlCommand command) {
            string res = "";
            // Both executions share this try. If the update throws, RemoveAt is skipped and the
            // @versao parameter stays on the caller's command. The catch then replaces the
            // exception, so the templates never run after a failed stamp.
            try
            {
                // There is no where clause, so every company row gets the same version. The
                // version is stored per database, not per company.
                string q = " update Empresas set Versao = @versao ";
                // Setting CommandText replaces only the text. Any parameters already on the
                // caller's command stay attached and are sent with this update too.
                command.CommandText = q;
                // AddWithValue infers the parameter's SQL type from the .NET string, so the value
                // reaches the server as text. SQL Server converts it if the Versao column has
                // another type, and a value it cannot convert makes the update fail.
                command.Parameters.AddWithValue("@versao", versao);
                // The count of affected rows is discarded. With no Empresas rows the update
                // changes nothing and raises no error, so no version is stamped and no exception
                // is thrown.
                command.ExecuteNonQuery();
                // The caller passes in a shared command, so the parameter is removed here.
                // Otherwise the template script below, or the next step using this command, would
                // carry a stray @versao parameter.
                command.Parameters.RemoveAt("@versao");

                // The templates run as a single text here, unlike the numbered steps, which split
                // their script on semicolons.
                q = Modelos();
                // Modelos() yields only a line break, so this sets CommandText to whitespace that
                // holds no statement.
                command.CommandText = q;
                // This second execution runs without @versao attached, because it was removed
                // above. Its row count is ignored, as with the first.
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Only the inner message text is kept, prefixed so the log shows that the initial
                // step failed.
                throw new Exception("AtualizadorDAL - Atualização do Banco - Falha na atualização inicial. \n" + e.Message);
            }
            // Reached only when both executions succeed, so an empty string here means the stamp
            // and the template run both completed.
            return res;
        }

        /// <summary>
        /// Step 119 recreates the sales-channel (Canais) schema from scratch. Any existing channel
        /// tables and their rows are dropped, not migrated.
        /// </summary>
        public static string Versao119(SqlCommand command)
        {
            // Canais links each channel to existing master data through seven foreign keys, to
            // Vendedores, RegrasPrecos, RegrasCredito, Naturezas, Operacoes, CCustos and Origens,
            // so those tables must exist before this step runs. Tipo is char(16), so a value such
            // as 'PDV' is stored padded with spaces. The check constraint still accepts it because
            // SQL Server ignores trailing spaces when it compares strings.
            string res = "";
            // CanaisPedidos has the key (Canal, Pedido) and a unique (Canal, PedidoCanal), so
            // within one channel an external order id maps to only one internal order. For
            // example, inserting 'A1' twice for the same channel fails even with different Pedido
            // values. CanaisProdutos references CanaisCategorias on (Canal, Categoria), so a
            // product's category must belong to the same channel. CanaisProdutosImagens references
            // ProdutosImagens on (Produto, Imagem), so an image is accepted only if it is
            // registered for that product.
            try
            {
                // The drops run children first, and Canais comes last, because the other channel
                // tables hold foreign keys to it. The creates then run in the reverse order:
                // Canais first, then CanaisCategorias, which must exist before CanaisProdutos
                // references it, then CanaisProdutos, which must exist before the colour, size and
                // image tables reference it. Each drop is guarded by an existence check, so the
                // step also runs on a database that never had these tables. The version update
                // comes last in the script, so it is only reached if every earlier statement
                // succeeded.
                string q = """

                           if exists (select * FROM dbo.SYSOBJECTS  where XTYPE = 'U' and NAME = 'CanaisCPGs')  begin drop table CanaisCPGs end;
                           if exists (select * FROM dbo.SYSOBJECTS  where XTYPE = 'U' and NAME = 'CanaisTransportadoras')  begin drop table CanaisTransportadoras end;
                           if exists (select * FROM dbo.SYSOBJECTS  where XTYPE = 'U' and NAME = 'CanaisSincronizacoes')  begin drop table CanaisSincronizacoes end;
                           if exists (select * FROM dbo.SYSOBJECTS  where XTYPE = 'U' and NAME = 'CanaisProdutosImagens')  begin drop table CanaisProdutosImagens end;
                           if exists (select * FROM dbo.SYSOBJECTS  where XTYPE = 'U' and NAME = 'CanaisProdutosTamanhos')  begin drop table CanaisProdutosTamanhos end;
                           if exists (select * FROM dbo.SYSOBJECTS  where XTYPE = 'U' and NAME = 'CanaisProdutosCores')  begin drop table CanaisProdutosCores end;
                           if exists (select * FROM dbo.SYSOBJECTS  where XTYPE = 'U' and NAME = 'CanaisProdutos')  begin drop table CanaisProdutos end;
                           if exists (select * FROM dbo.SYSOBJECTS  where XTYPE = 'U' and NAME = 'CanaisMarcas')  begin drop table CanaisMarcas end;
                           if exists (select * FROM dbo.SYSOBJECTS  where XTYPE = 'U' and NAME = 'CanaisCategorias')  begin drop table CanaisCategorias end;
                           if exists (select * FROM dbo.SYSOBJECTS  where XTYPE = 'U' and NAME = 'CanaisPedidos')  begin drop table CanaisPedidos end;
                           if exists (select * FROM dbo.SYSOBJECTS  where XTYPE = 'U' and NAME = 'Canais')  begin drop table Canais end;

                           create table Canais (
                           	Id varchar(16) not null,  
                               Nome varchar(60) not null, 
                               Status char(01) not null,
                           	Tipo char(16) not null, 
                           	Filial varchar(16) not null,
                           	RegraPreco varchar(16) not null,
                           	RegraCredito varchar(16) not null,
                           	Vendedor varchar(16) not null,
                           	Natureza varchar(16) not null,
                           	Operacao varchar(25) not null,
                           	CCusto varchar(16) not null,
                           	Origem varchar(18) not null,
                           	PercentualEstoque numeric(5,2) not null, -- novo
                           	FormatoRespostaAPi varchar(12) not null, -- novo
                           	UrlApi varchar(250) not null, -- novo
                           	UsaConexaoSegura char(1) not null, -- novo
                           	TokenChave varchar(5500) not null, -- novo
                           	UsuarioKey varchar(500) not null, -- novo
                           	SenhaSecret varchar(500) not null, -- novo
                           	CodigoLoja varchar(50) not null, -- novo
                           	DiasParaEntrega int not null, -- novo
                           	RefreshToken varchar(250) not null, -- novo
                           	CodigoAutorizacao varchar(250) not null, -- novo
                           	RequisicoesPorMinuto integer not null, -- novo
                           	ExportaParaMobile char(1) not null, -- novo
                           	ExportaParaEcommerce char(1) not null, -- novo
                           	ExportaParaNfce char(1) not null, -- novo
                           	CliforCarteira varchar(16) not null, -- novo
                           	CliforCategoriaCredito varchar(16) not null, -- novo
                           	CliforGrupoPreco varchar(16) not null,  -- novo
                           	CliforGrupoImposto varchar(16) not null, -- novo
                           	CliforTerritorio varchar(16) not null, -- novo
                           	CliforFormatoTerritorio varchar(25) not null	 -- novo
                           );
                           alter table Canais
                               add constraint PKCanais
                           	primary key (Id);
                           alter table Canais
                               add constraint CKCanaisTipo
                           	check (Tipo in ('MOBILE', 'PDV', 'LOJAVIRTUAL', 'SHOPEE', 
                           	                'MERCADOLIVRE', 'AMAZON', 'WAVE', 'NEOGRID'));  
                           alter table Canais
                               add constraint CKCanaisStatus
                               check (Status in ('A', 'I')); -- Ativo ou Inativo
                           alter table Canais
                               add constraint FKCanaisVendedor
                           	foreign key (Vendedor)
                           	references Vendedores(Codigo);
                           alter table Canais
                               add constraint FKCanaisRegraPreco
                           	foreign key (RegraPreco)
                           	references RegrasPrecos(Codigo);
                           alter table Canais
                               add constraint FKCanaisRegraCredito
                           	foreign key (RegraCredito)
                           	references RegrasCredito(Codigo);
                           alter table Canais
                               add constraint FKCanaisNatureza
                           	foreign key (Natureza)
                           	references Naturezas(Id);
                           alter table Canais
                               add constraint FKCanaisOperacao
                           	foreign key (Operacao)
                           	references Operacoes(Codigo);
                           alter table Canais
                               add constraint FKCanaisfacesCCusto
                           	foreign key (CCusto)
                           	references CCustos(Codigo);
                           alter table Canais
                               add constraint FKCanaisOrigem
                           	foreign key (Origem)
                           	references Origens(Codigo);
                                   
                           ----------------------------------------------- Pedidos
                           create table CanaisPedidos ( 
                           	Canal varchar(16) not null,  
                               Pedido bigint not null,
                           	PedidoCanal varchar(60) not null
                           );
                           alter table CanaisPedidos
                               add constraint PKCanaisPedidos
                           	primary key (Canal, Pedido);
                           alter table CanaisPedidos
                               add constraint UKCanaisPedidosPedidoCanal
                           	unique (Canal, PedidoCanal);
                           alter table CanaisPedidos
                               add constraint FKCanaisPedidosCanal
                           	foreign key (Canal)
                           	references Canais(Id);
                           alter table CanaisPedidos
                               add constraint FKCanaisPedidosPedido
                           	foreign key (Pedido)
                           	references Pedidos(Numero);

                           -------------------------------------------------- Categorias
                           create table CanaisCategorias ( 
                           	Canal varchar(16) not null,  
                               Id varchar(16) not null,
                           	Nome varchar(60) not null,
                           	CategoriaInterna varchar(16) not null
                           );
                           alter table CanaisCategorias
                               add constraint PKCanaisCategorias
                           	primary key (Canal, Id);
                           alter table CanaisCategorias
                               add constraint FKCanaisCategoriasCanal
                           	foreign key (Canal)
                           	references Canais(Id);

                           -------------------------------------------------- Marcas
                           create table CanaisMarcas ( 
                           	Canal varchar(16) not null,  
                               Id varchar(16) not null,
                           	Nome varchar(60) not null,
                           	MarcaInterna varchar(16) not null
                           );
                           alter table CanaisMarcas
                               add constraint PKCanaisMarcas
                           	primary key (Canal, Id);
                           alter table CanaisMarcas
                               add constraint FKCanaisMarcasCanal
                           	foreign key (Canal)
                           	references Canais(Id);

                           ------------------------------------------------- Produtos
                           create table CanaisProdutos ( 
                           	Canal varchar(16) not null, 
                               Produto varchar(25) not null, 
                           	IdNoCanal varchar(60) not null,
                               Nome varchar(120) not null, 
                           	Descricao varchar(max) not null,
                           	Categoria varchar(16) not null,
                           	Marca varchar(16) not null,
                               Status char(01) not null,
                           	SaldoInicial numeric(16,8) not null, 
                           	SaldoDisponivel numeric(16,8) not null, 
                           	SaldoMinimoAlerta numeric(16,8) not null, 
                           	Precificacao char(01) not null, 
                           	PrecoReferencia numeric(10,2) not null,  
                           	PrecoDireto numeric(10,2) not null,
                           	PrecoPromocao numeric(10,2) not null,
                           	InicioPromocao date not null,
                           	FimPromocao date not null,
                           	PesoLiquido numeric(09,4) not null,
                           	PesoBruto numeric(09,4) not null,
                           	Volume numeric(09,4) not null,
                           	FlagImplantado varchar(01) not null
                           );
                           alter table CanaisProdutos
                               add constraint PKCanaisProdutos
                           	primary key (Canal, Produto);
                           alter table CanaisProdutos
                               add constraint CKCanaisProdutosStatus
                           	check (Status in ('A', 'I'));
                           alter table CanaisProdutos
                               add constraint CKCanaisProdutosPrecificacao
                           	check (Precificacao in ('R', 'P', 'D'));  -- Promoção, Direto ou Regra
                           alter table CanaisProdutos
                               add constraint CKCanaisProdutosImplantacao
                           	check (FlagImplantado in ('S', 'N'));
                           alter table CanaisProdutos
                               add constraint FKCanaisProdutosProduto
                           	foreign key (Produto)
                               references ProdutosCodigos(Codigo);
                           alter table CanaisProdutos
                               add constraint FKCanaisProdutosCanal
                           	foreign key (Canal)
                               references Canais(Id);
                           alter table CanaisProdutos
                               add constraint FKCanaisProdutosCategoria
                           	foreign key (Canal, Categoria)
                               references CanaisCategorias(Canal, Id);

                           --------------------------------------------------------- Cores
                           create table CanaisProdutosCores ( 
                           	Canal varchar(16) not null, 
                               Produto varchar(25) not null, 
                           	Cor varchar(25) not null,
                               Nome varchar(60) not null, 
                               Status char(01) not null,
                           	QuantDisponibilizada numeric(16,8) not null,
                           	SaldoDisponivel numeric(16,8) not null,
                           );
                           alter table CanaisProdutosCores
                               add constraint PKCanaisProdutosCores
                           	primary key (Canal, Produto, Cor);
                           alter table CanaisProdutosCores
                               add constraint FKCanaisProdutosCoresProduto
                           	foreign key (Canal, Produto)
                               references CanaisProdutos(Canal, Produto);

                           --------------------------------------------------------- Tamenhos
                           create table CanaisProdutosTamanhos ( 
                           	Canal varchar(16) not null, 
                               Produto varchar(25) not null, 
                           	Tamanho varchar(25) not null,
                               Nome varchar(60) not null, 
                               Status char(01) not null,
                           	QuantDisponibilizada numeric(16,8) not null,
                           	SaldoDisponivel numeric(16,8) not null,
                           );
                           alter table CanaisProdutosTamanhos
                               add constraint PKCanaisProdutosTamanhos
                           	primary key (Canal, Produto, Tamanho);
                           alter table CanaisProdutosTamanhos
                               add constraint FKCanaisProdutosTamanhosProduto
                           	foreign key (Canal, Produto)
                               references CanaisProdutos(Canal, Produto);

                           --------------------------------------------------------- Imagens
                           create table CanaisProdutosImagens ( 
                           	Canal varchar(16) not null, 
                               Produto varchar(25) not null, 
                               Imagem bigint not null, 
                           );
                           alter table CanaisProdutosImagens
                               add constraint PKCanaisProdutosImagens
                           	primary key (Canal, Produto, Imagem);
                           alter table CanaisProdutosImagens
                               add constraint FKCanaisProdutosProdutos
                           	foreign key (Canal, Produto)
                               references CanaisProdutos(Canal, Produto);
                           alter table CanaisProdutosImagens
                               add constraint FKCanaisProdutosImagemImagem
                           	foreign key (Produto, Imagem)
                               references ProdutosImagens(Produto, Imagem);


                           create table CanaisSincronizacoes ( 
                           	Canal varchar(16) not null, 
                               UltLogPedido bigint not null, 
                               UltLogProduto bigint not null, 
                           	UltLogProdutoFilial bigint not null,
                           	UltLogPedidoPosicao bigint not null,
                           );
                           alter table CanaisSincronizacoes
                               add constraint PKCanaisSincronizacoes
                           	primary key (Canal);


                           -------------------------------------------------- Transportadoras
                           create table CanaisTransportadoras ( 
                           	Canal varchar(16) not null,  
                               Id varchar(16) not null,
                           	Nome varchar(60) not null,
                           	TransportadoraInterna varchar(16) not null
                           );
                           alter table CanaisTransportadoras
                               add constraint PKCanaisTransportadoras
                           	primary key (Canal, Id);
                           alter table CanaisTransportadoras
                               add constraint FKCanaisTransportadorasCanal
                           	foreign key (Canal)
                           	references Canais(Id);


                           -------------------------------------------------- CPGS
                           create table CanaisCPGs ( 
                           	Canal varchar(16) not null,  
                               Id varchar(16) not null,
                           	Nome varchar(60) not null,
                           	CPGInterna varchar(16) not null
                           );
                           alter table CanaisCPGs
                               add constraint PKCanaisCPGs
                           	primary key (Canal, Id);
                           alter table CanaisCPGs
                               add constraint FKCanaisCPGsCanal
                           	foreign key (Canal)
                           	references Canais(Id);

                                               
                           update Empresas set Versao = 119; 

                           """;

                // The templates are appended after the version update, so they run on every step
                // after that step's own schema changes.
                q = q + Modelos();
                // The script is cut at every semicolon and each piece runs as its own batch. Every
                // statement must therefore end in a semicolon, and no statement may contain one
                // inside a literal or a view body. Running separate batches also lets each create
                // view start its own batch, as SQL Server requires.
                string[] comandos = q.Split(';');
                // A script with N semicolons yields N+1 pieces. The last piece holds the line
                // break after the version update plus the template text, so it contains no
                // statement.
                foreach (string cmd in comandos)
                {
                    // Each piece runs on the same command and its connection, so a statement can
                    // rely on objects created by earlier pieces. If a piece fails, the loop stops;
                    // the pieces already run stay applied unless the caller's transaction rolls
                    // them back.
                    command.CommandText = cmd;
                    // Each piece runs through ExecuteNonQuery, including the whitespace-only ones,
                    // and its row count is ignored. Any timeout set on the caller's command
                    // applies to each piece separately, not to the whole script.
                    command.ExecuteNonQuery();
                }
                
            }
            catch (Exception s)
            {
                // The step number in the message identifies which migration failed. Only the inner
                // message text is passed on.
                throw new Exception("DBMigration - Atualização do Banco - Falha na sincronização 119 \n" + s.Message);
            }
            // Returned only after every piece has executed; a failure leaves through the catch
            // instead.
            return res;
        }

        
        /// <summary>
        /// Step 118 cleans phone data and adds a cost centre to PcpOrcamentos. It rebuilds
        /// BrindesPontosExtras, adds freight to Rotas, sets the CBS and IBS rates, and creates the
        /// three stock-availability views.
        /// </summary>
        public static string Versao118(SqlCommand command)
        {
            // The phone cleanup runs in a fixed order. Celular first receives Telefone as it
            // stood, then Telefone is cut down to its first number with its separators stripped,
            // and Fax then copies that shortened value. In any other order, Celular would get the
            // cleaned text or Fax the raw text.
            string res = "";
            // PcpOrcamentos.CCusto is filled with the first code that the subquery returns from
            // CCustos, and with no order by, which code that is isn't fixed. If CCustos has no
            // rows, the subquery yields null. The not-null alter then fails whenever PcpOrcamentos
            // has rows, and the step stops there.
            try
            {
                // COALESCE takes the first separator, in list order, that CHARINDEX finds, not the
                // one that comes earliest in the text. If none is found it uses LEN plus 1 and
                // keeps the whole value. For example, '(11) 5555-1234' has none of the listed
                // separators, so its length of 14 plus 1 gives 15 and SUBSTRING keeps 14
                // characters. Removing the brackets, spaces and dashes leaves '1155551234', and
                // LEFT(…, 14) keeps it whole. No literal semicolon appears inside this update, so
                // the split keeps it as one piece.
                string q = """

                           update Clifor set Celular = Telefone;
                           update Clifor set Telefone = 
                           LEFT(
                           REPLACE(
                                   REPLACE(
                                       REPLACE(
                                           REPLACE(
                                               REPLACE(
                                                   -- 3. Isola a string do primeiro telefone.
                                                   SUBSTRING(
                                                       telefone,
                                                       1,
                                                       COALESCE(
                                                           NULLIF(CHARINDEX(char(59), telefone), 0),
                                                           NULLIF(CHARINDEX(',', telefone), 0),
                                                           NULLIF(CHARINDEX('/', telefone), 0),
                                                           LEN(telefone) + 1
                                                       ) - 1
                                                   ),
                                               '(', ''),
                                           ')', ''),
                                       ' ', ''),
                                   '-', ''),
                               '.', ''), 
                           14);
                           update Clifor set Fax = Telefone;



                           alter table PcpOrcamentos add CCusto varchar(16) null;
                           update PcpOrcamentos set CCusto = (select top 1 Codigo from CCustos);
                           alter table PcpOrcamentos alter column CCusto varchar(16) not null;
                           alter table PcpOrcamentos
                               add constraint FKPcpOrcamentosCCusto
                           	foreign key (CCusto)
                           	references CCustos (Codigo);

                           drop table BrindesPontosExtras
                           create table BrindesPontosExtras (
                               Id bigint identity(1,1) not null,
                           	Clifor varchar(16) not null,
                           	Data date not null,
                           	Pontos int not null,
                           	Observacao varchar(120) not null,
                           );
                           alter table BrindesPontosExtras
                               add constraint PKBrindesPontosExtras
                           	primary key (Id);
                           alter table BrindesPontosExtras
                               add constraint FKBrindesPontosExtrasClifor
                           	foreign key (Clifor)
                           	references Clifor(Codigo);

                           alter table Rotas add VrFrete numeric(12,2) null;
                           update Rotas set VrFrete = 0;
                           alter table Rotas alter column VrFrete numeric (12,2) not null;

                           update Impostos set Aliquota = 0.9 where Codigo = 'CBS';
                           update Impostos set Aliquota = 0.1 where Codigo = 'IBS';

                           create view ProdutosDisponiveis as
                           select
                           Codigo as Produto,
                           (Produtos.Saldo  - 
                               (select 
                                coalesce(sum((pit.QPedida - pit.QExpedida - pit.QCancelada)), 0) 
                                  from PedidosItens pit (ReadUncommitted), Pedidos ped(ReadUncommitted) 
                                 where pit.Produto = Produtos.Codigo 
                                   and ped.Numero = pit.Pedido 
                                   and (pit.QPedida - pit.QExpedida - pit.QCancelada) > 0 
                                   and pit.Status = 'A' 
                                   and pit.Tipo = 'N'
                                   and ped.Fato in ('SAI', 'STF', 'SIN')
                                ) - 

                                 (select coalesce(sum(Quantidade), 0) as Quantidade 
                                    from ProdutosReservas (ReadUncommitted)
                                   where Produto = Produtos.Codigo
                                     and DataExpiracao >= getDate() 
                                  )
                              )  as Disponivel

                           from Produtos
                           where Produtos.Natureza = 'M';

                           create view ProdutosDisponiveisFiliais as
                           select
                           ProdutosFiliais.Produto,
                           ProdutosFiliais.Filial as Filial,
                           (ProdutosFiliais.Saldo  - 
                               (select 
                                coalesce(sum((pit.QPedida - pit.QExpedida - pit.QCancelada)), 0) 
                                  from PedidosItens pit (ReadUncommitted), Pedidos ped(ReadUncommitted) 
                                 where pit.Produto = Produtos.Codigo 
                                   and ped.Numero = pit.Pedido 
                                   and (pit.QPedida - pit.QExpedida - pit.QCancelada) > 0 
                                   and pit.Status = 'A' 
                                   and pit.Tipo = 'N'
                                   and ped.Fato in ('SAI', 'STF', 'SIN')
                                   and ped.Filial = ProdutosFiliais.Filial
                                ) - 

                                 (select coalesce(sum(Quantidade), 0) as Quantidade 
                                    from ProdutosReservas (ReadUncommitted)
                                   where Produto = Produtos.Codigo
                                     and DataExpiracao >= getDate() 
                                  )
                              )  as Disponivel

                           from Produtos, ProdutosFiliais
                           where Produtos.Natureza = 'M'
                             and ProdutosFiliais.Produto = Produtos.Codigo;

                           create view ProdutosDisponiveisCCustos as
                           select
                           ProdutosCCustos.Produto,
                           ProdutosCCustos.CCusto as CCusto,
                           (ProdutosCCustos.Saldo  - 
                               (select 
                                coalesce(sum((pit.QPedida - pit.QExpedida - pit.QCancelada)), 0) 
                                  from PedidosItens pit (ReadUncommitted), Pedidos ped(ReadUncommitted) 
                                 where pit.Produto = Produtos.Codigo 
                                   and ped.Numero = pit.Pedido 
                                   and (pit.QPedida - pit.QExpedida - pit.QCancelada) > 0 
                                   and pit.Status = 'A' 
                                   and pit.Tipo = 'N'
                                   and ped.Fato in ('SAI', 'STF', 'SIN')
                                   and ped.CCusto = ProdutosCCustos.CCusto
                                ) - 

                                 (select coalesce(sum(Quantidade), 0) as Quantidade 
                                    from ProdutosReservas (ReadUncommitted)
                                   where Produto = Produtos.Codigo
                                     and DataExpiracao >= getDate() 
                                  )
                              )  as Disponivel
                           from Produtos, ProdutosCCustos
                           where Produtos.Natureza = 'M'
                             and ProdutosCCustos.Produto = Produtos.Codigo;

                           
                           update Empresas set Versao = 118; 

                           """;

                // The templates are reapplied after this step's changes, the same as in the other
                // steps.
                q = q + Modelos();
                // The view bodies hold no semicolons, so each create view stays whole as one
                // piece.
                string[] comandos = q.Split(';');
                // BrindesPontosExtras is dropped without an existence check, and its rows go with
                // it, so the table must exist. That drop has no semicolon, so it runs in the same
                // piece as the create that rebuilds the table, and the identity Id starts again at
                // 1. Rotas.VrFrete is added nullable, set to 0 and then made not null, the same
                // pattern as the other added columns.
                foreach (string cmd in comandos)
                {
                    // Each view computes Disponivel as the stock balance minus the open quantity
                    // on active 'N' lines of orders whose Fato is 'SAI', 'STF' or 'SIN', minus
                    // unexpired reservations. Lines with no positive open quantity are left out.
                    // For example, Saldo 100 and one line with QPedida 30, QExpedida 10 and
                    // QCancelada 5 leave 15 open, and reservations of 20 then give 100 - 15 - 20 =
                    // 65. The branch and cost-centre views filter orders by Filial or CCusto, but
                    // they subtract the product's reservations across all of them.
                    command.CommandText = cmd;
                    // The ReadUncommitted hints let the views read without waiting on locks, and
                    // they may count rows from transactions that have not committed. Only products
                    // with Natureza 'M' appear in the views. None of the three views may exist
                    // already, because create view fails on a name that is taken.
                    command.ExecuteNonQuery();
                }
                
            }
            catch (Exception s)
            {
                // Same wrapping as the other steps. The message names 118, so a log line shows the
                // step but not the piece that failed.
                throw new Exception("DBMigration - Atualização do Banco - Falha na sincronização 118 \n" + s.Message);
            }
            // Returned only after every piece, including the version update to 118, has executed.
            return res;
        }

        /// <summary>
        /// Step 117 widens service codes, resets the evaluation criteria and rebuilds PcpAjustes.
        /// It replaces the operator tables from step 116 with PcpOperadores and PcpMVOperadores.
        /// </summary>
        public static string Versao117(SqlCommand command)
        {
            // Step 117's script holds 24 semicolons, so it runs as 25 pieces, and the last is
            // whitespace plus the template text. PcpAjustes is dropped without a check, so its
            // rows are lost and the identity Seq starts again at 1. The seven criteria all get 10
            // as their third value, and their codes go from '60' straight to '80'.
            string res = "";
            try
            {
                // Avaliacoes is cleared before AvaliacoesQualificacoes, and the criteria are then
                // reinserted with fixed codes. Any earlier evaluations are lost. The
                // CanaisProdutos widening is guarded because that table may not exist yet at this
                // step. MVOperadores is dropped before Cargos because its Cargo column references
                // Cargos, as created in step 116. PcpOperadores must exist before PcpMVOperadores
                // adds its foreign key. PcpMVOperadores allows several operators per note, since
                // its key is (Nota, Operador).
                string q = """
                alter table ProdutosFiliais alter column CodServicoNacional char(6) not null;
                alter table MvServicos alter column CodServicoNacional char(6) not null;

                delete from Avaliacoes;
                delete from AvaliacoesQualificacoes;
                insert into AvaliacoesQualificacoes values ('10', 'Pontualidade', 10);
                insert into AvaliacoesQualificacoes values ('20', 'Qualidade Produto', 10);
                insert into AvaliacoesQualificacoes values ('30', 'Rapidez', 10);
                insert into AvaliacoesQualificacoes values ('40', 'Atendimento', 10);
                insert into AvaliacoesQualificacoes values ('50', 'Localização', 10);
                insert into AvaliacoesQualificacoes values ('60', 'Preço', 10);
                insert into AvaliacoesQualificacoes values ('80', 'Mix Completo', 10);

                if exists (select * FROM dbo.SYSOBJECTS 
                            where XTYPE = 'U' and NAME = 'CanaisProdutos')
                   begin 
                   alter table CanaisProdutos alter column Nome varchar(120) not null
                   end;

                drop table PcpAjustes;
                create table PcpAjustes (
                    Seq bigint identity(1,1) not null,
                    Codigo varchar(16) not null,
                	QuantidadeInf numeric(16,8) not null,
                	QuantidadeSup numeric(16,8) not null,
                	FatorAjuste numeric(16,8) not null
                	);
                alter table PcpAjustes
                    add constraint PKPcpAjustes
                	primary key (Seq);

                drop table MVOperadores;
                drop table Cargos;
                create table PcpOperadores (
                	Id varchar(16) not null,
                	Nome varchar(40) not null,
                	Funcao varchar(40) not null,
                	PercComissao numeric(07,4) not null,
                );
                alter table PcpOperadores
                    add constraint PKPcpOperadores
                	primary key (Id);

                create table PcpMVOperadores (
                	Nota bigint not null,
                	Operador varchar(16) not null
                );
                alter table PcpMVOperadores
                    add constraint PKPcpMVOperadores
                	primary key (Nota, Operador);
                alter table PcpMVOperadores
                    add constraint FKPcpMVOperadoresOperador
                	foreign key (Operador)
                	references PcpOperadores(Id);
                alter table PcpMVOperadores
                    add constraint FKPcpMVOperadoresNota
                	foreign key (Nota)
                	references MV(Seq);

                update Empresas set Versao = 117; 

                """;

                // The templates are appended after the version update, as in the other steps.
                q = q + Modelos();
                // The split yields one piece per statement here. The alter inside begin ... end
                // has no semicolon of its own, and the one after end closes that whole block.
                string[] comandos = q.Split(';');
                // PcpMVOperadores.Nota references MV(Seq) and no cascade is declared. Deleting an
                // MV row that still has operators therefore fails until its PcpMVOperadores rows
                // are removed first.
                foreach (string cmd in comandos)
                {
                    // The command keeps whatever connection and transaction the caller attached,
                    // and this method neither opens nor closes them.
                    command.CommandText = cmd;
                    // A failing piece throws here and ends the loop, so later pieces, such as the
                    // version update to 117, do not run. For example, the drop of MVOperadores
                    // fails when that table is absent.
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception s)
            {
                // The wrapped message names step 117, and the server's message text follows after
                // a line break.
                throw new Exception("DBMigration - Atualização do Banco - Falha na sincronização 117 \n" + s.Message);
            }
            // A normal return means every piece, including the version update, has executed.
            return res;
        }

        /// <summary>
        /// Step 116 adds Cargos and MVOperadores and widens several product-name and description
        /// columns to 120 characters.
        /// </summary>
        public static string Versao116(SqlCommand command)
        {
            // Step 116's script has 11 semicolons, so with the template text it splits into 12
            // pieces: 11 statements and one whitespace piece. The constraint named
            // CKMVOperadoresCargo is a foreign key to Cargos, not a check. MVOperadores.Operador,
            // varchar(08), must match an existing Usuarios code.
            string res = "";
            try
            {
                // Cargos is created before MVOperadores because MVOperadores references it. The
                // key on MVOperadores is Nota alone, so a note holds one operator. Widening a
                // varchar never truncates data, so unlike step 115 no trim is needed first.
                string q = """
                create table Cargos (
                	Id varchar(16) not null,
                	Nome varchar(40) not null,
                	PercComissao numeric(07,4) not null,
                );
                alter table Cargos
                    add constraint PKCargos
                	primary key (Id);

                create table MVOperadores (
                	Nota int not null,
                	Operador varchar(08) not null,
                	Cargo varchar(16) not null,
                );
                alter table MVOperadores
                    add constraint PKMVOperadores
                	primary key (Nota);
                alter table MVOperadores
                    add constraint FKMVOperadoresOperador
                	foreign key (Operador)
                	references Usuarios(Codigo);
                alter table MVOperadores
                    add constraint CKMVOperadoresCargo
                	foreign key (Cargo)
                	references Cargos(Id);

                alter table PcpOrcamentos alter column NomeProduto varchar(120) not null;
                alter table PcpOrcamentosInsumos alter column NomeProduto varchar(120) not null;
                alter table ContratosItens alter column Descricao varchar(120) not null;
                alter table ComprasSolicitacoes alter column ProdutoNome varchar(120) not null;

                update Empresas set Versao = 116; 

                """;

                // The whole script, plus the templates, goes through the same semicolon split.
                q = q + Modelos();
                // Each widened column, such as PcpOrcamentos.NomeProduto, is restated as not null.
                // Each alter therefore succeeds only if no row already holds null in that column.
                string[] comandos = q.Split(';');
                // The statements run one after another with no existence guard. On a database that
                // already has Cargos, the first create fails and nothing else in this step runs.
                foreach (string cmd in comandos)
                {
                    // CommandText is overwritten for each piece, so after the loop the command
                    // still holds the last piece, which is whitespace only.
                    command.CommandText = cmd;
                    // Cargos.PercComissao is numeric(07,4), which holds values up to 999.9999, so
                    // a larger commission rate is rejected on insert.
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception s)
            {
                // The step number in this message is the only thing that ties a logged failure to
                // this method.
                throw new Exception("DBMigration - Atualização do Banco - Falha na sincronização 116 \n" + s.Message);
            }
            // Reached only when the loop finishes without an exception.
            return res;
        }

        /// <summary>
        /// Step 115 drops the WMS tables and widens several text columns. It adds CBS and IBS to
        /// the tax-code check constraints.
        /// </summary>
        public static string Versao115(SqlCommand command)
        {
            // Each check constraint re-added here checks the existing rows, so every current
            // Imposto or TipoImposto value must appear in the new list or the add fails. The drops
            // have no existence checks, so each WMS table and PedidosLotes must be present, and
            // their rows are lost.
            string res = "";
            try
            {
                // The WMS drops list referencing tables before the tables they reference. Texto is
                // cut to 500 characters before each column is narrowed to varchar(500), because
                // the alter would fail if any longer row remained. Each check constraint is
                // dropped and then recreated under the same name with CBS and IBS added, since a
                // check constraint's list cannot be changed in place. The two statements that end
                // without a semicolon share a piece with the statement that follows them.
                string q = """
                 drop table WMSEnderecosProdutos;
                 drop table WMSEnderecosLotes;
                 drop table WMSDocas;
                 drop table WMSCCDocas;
                 drop table WMSMVLotes;
                 drop table WMSMapasItens;
                 drop table WMSMapas;
                 drop table WMSMV;
                 drop table WMSEnderecos;
                 drop table WMSCaracteristicas;
                 drop table WMSTiposEstruturas;
                 drop table WMSTiposEnderecos;
                 drop table PedidosLotes;

                 alter table ProdutosTerceiros alter column CodProdutoTerceiro varchar(60) not null;
                 alter table Recentes alter column Valor varchar(1024) not null
                 if exists (select * from dbo.SYSOBJECTS 
                             where XTYPE = 'U' and NAME = 'CanaisProdutos')
                    begin 
                        alter table CanaisProdutos alter column IdNoCanal varchar(60) not null
                    end;
                 update MVItens set Texto = substring(Texto, 1, 500) where len(Texto) > 500;
                 alter table MVItens alter column Texto varchar(500) not null;
                 update PedidosItens set Texto = substring(Texto, 1, 500) where len(Texto) > 500;
                 alter table PedidosItens alter column Texto varchar(500) not null;
                 alter table Contas alter column Texto varchar(1024) not null;

                 alter table MVImpostos drop constraint CKMVImpostosImposto;
                 alter table MVImpostos
                     add constraint CKMVImpostosImposto
                     check (Imposto in ('IPI', 'ICMS', 'ICMR', 'ISS', 
                     	                'PIS', 'COFINS', 'II', 'FCP', 
                     	                'DIFAL', 'SIMPLES',
                     	                'CBS', 'IBS'));
                 ALTER TABLE LFGuiasImpostos drop CONSTRAINT CKLFGuiasImpostosTipo; 
                 ALTER TABLE LFGuiasImpostos 
                     ADD CONSTRAINT CKLFGuiasImpostosTipo 
                     CHECK  (TipoImposto in ('SIMPLES', 'DIFAL', 'FCP',
                                     		'II', 'COFINS', 'PIS', 'ISS', 'ICMR', 'ICMS', 
                     						'RET', 'IPI',
                     						'CBS', 'IBS'));
                 alter table RegrasAjustesFiscais  drop constraint CKRegrasAjTpImposto; 
                 alter table RegrasAjustesFiscais  
                     ADD  CONSTRAINT CKRegrasAjTpImposto 
                 	CHECK (TipoImposto in ('SIMPLES', 'DIFAL', 'FCP', 'II', 
                 	                      'COFINS', 'PIS', 'ISS', 'ICMR', 
                 						  'ICMS', 'IPI',
                 						  'CBS', 'IBS'));
                 

                                                                 
                 update Empresas set Versao = 115; 

                 """;

                // The templates run after the version is set to 115.
                q = q + Modelos();
                // Example of the trimming: a Texto of 620 characters is cut to its first 500. Rows
                // of 500 characters or fewer are left untouched because of the where clause.
                string[] comandos = q.Split(';');
                // The Recentes alter has no semicolon, so it runs in the same piece as the if
                // exists block after it. A failure in either one stops the rest of the script.
                foreach (string cmd in comandos)
                {
                    // Each constraint drop and its re-add are separate pieces. If a re-add fails,
                    // the loop stops with the matching drop already applied.
                    command.CommandText = cmd;
                    // Contas.Texto is only widened to 1024, so unlike the MVItens and PedidosItens
                    // columns it needs no trim first.
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception s)
            {
                // Any failure from the pieces above is wrapped with step 115 in the message.
                throw new Exception("DBMigration - Atualização do Banco - Falha na sincronização 115 \n" + s.Message);
            }
            // Returned after the last piece, the trailing whitespace, has run.
            return res;
        }

        /// <summary>
        /// The standard print-template script that every step appends to its own. No standard
        /// templates ship with this build, so the script holds no statement: a line break, which
        /// the callers send as an empty batch.
        /// </summary>
        public static string Modelos()
        {
            // Environment.NewLine is the running platform's line break, such as "\r\n" on Windows.
            // It holds no semicolon, so in the numbered steps it joins the final piece after the
            // version update rather than adding a piece. In VersaoInicial it is the whole command
            // text.
            return Environment.NewLine;
        }

    }
}
