/*
 * Applies the schema and data upgrades for database versions 70 through 75, and also runs one-off
 * corrections. Each VersaoNN method holds a script that is split on ';'. Its pieces run one at a
 * time through the caller's SqlCommand, so the connection and any transaction belong to the
 * caller. The last statement of each script stamps Empresas.Versao with the method's number. Any
 * failure is rethrown with that number in the message and the original text appended. Correcao
 * instead opens its own connection and transaction for a single query.
 */
using System;
using Microsoft.Data.SqlClient;

namespace Persistencia.Configuracao
{

    public partial class DBMigrationDAL
    {

        /// <summary>
        /// Sets Armazenador to 'S' on every CCustos row and copies Promotor into Vendedor on
        /// MVClifor. Adds the PrecoPdv business rule only when the existence check finds none. Adds
        /// Batelada to ProdutosComposicoes, with 1 as the value for existing rows.
        /// </summary>
        public static string Versao75(SqlCommand command)
        {
            string retorno = "";
            try
            {
                // The if/begin/end block holds no semicolon, so the split keeps it as one piece; a
                // ';' inside any literal in these scripts would cut a statement in two. Batelada
                // follows the add-null, fill, alter-to-not-null order, because adding it as not
                // null at once would fail on rows that already exist.
                string sql =
@"
update CCustos set Armazenador = 'S';
update MVClifor set Vendedor = Promotor;
if not exists (select * from RegrasNegocios where Codigo = 'PrecoPDV') 
   begin 
       insert into RegrasNegocios values 
              ('PrecoPdv', 'A', 'PV1', 
               'Qual preço será enviado ao PDV. Informar PV1, PV2, PV3, PV4, REGRA ou informar o código da tabela de preço')
   end;
alter table ProdutosComposicoes add Batelada numeric(16,8) null;
update ProdutosComposicoes set Batelada = 1;
alter table ProdutosComposicoes alter column Batelada numeric(16,8) not null;
                                                
update Empresas set Versao = 75; ";
                // Each piece is sent as its own batch, which SQL Server requires here: a column
                // added by alter table can be referenced only from a later batch. Pieces run in
                // script order, so the version stamp is written only after every earlier statement
                // has succeeded.
                string[] script = sql.Split(';');
                foreach (string query in script)
                {
                    command.CommandText = query;
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception er)
            {
                // Only er.Message is kept, so the inner exception and its stack trace are not
                // carried into the new exception.
                throw new Exception("DBMigration - Atualização do Banco - Falha na sincronização 075 \n" + er.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Adds IdTexto to ProdutosAliquotas, filling existing rows with the Codigo of whichever
        /// Textos row select top 1 returns, since no order is given. If Textos is empty, the
        /// subquery yields null and the following alter to not null fails, which aborts this
        /// version. Also rewords the ProdutoSaldoPedido rule to list its S, N and B options.
        /// </summary>
        public static string Versao74(SqlCommand command)
        {
            string retorno = "";
            try
            {
                string sql =
@"
alter table ProdutosAliquotas add IdTexto char(06) null;
update ProdutosAliquotas set IdTexto = (select top 1 Codigo from Textos);
alter table ProdutosAliquotas alter column IdTexto char(06) not null;

update RegrasNegocios 
   set Denominacao = 'Se aceita pedido mesmo não havendo saldo no produto. S para Sim, N para Não ou B para BackOrder' 
   where Codigo = 'ProdutoSaldoPedido';
                                
update Empresas set Versao = 74; ";
                string[] script = sql.Split(';');
                foreach (string query in script)
                {
                    command.CommandText = query;
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception er)
            {
                throw new Exception("DBMigration - Atualização do Banco - Falha na sincronização 074 \n" + er.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Gives every TabPrecos row a validity window from 33 years before the run date to 33
        /// years after it; for a run date D that is D minus 33 years to D plus 33 years. Gives
        /// TabPrecosProdutos a window of 30 years each side. Then rebuilds PKTabPrecosProdutos on
        /// (TabPreco, Produto, ValidadeInicio, ValidadeFim), so a product may appear in a price
        /// table once per window; the old key must be dropped before a constraint with the same
        /// name can be added. Creates Entregas, linked to Clifor and Pedidos, and EntregasNotas,
        /// which ties each Entregas row to MV rows by Seq.
        /// </summary>
        public static string Versao73(SqlCommand command)
        {
            string retorno = "";
            try
            {
                string sql =
@"
update TabPrecos set ValidadeInicio = dateadd(year, -33, getdate());
update TabPrecos set ValidadeFim = dateadd(year, 33, getdate());
alter table TabPrecosProdutos add ValidadeInicio date null;
update TabPrecosProdutos set ValidadeInicio = dateadd(year, -30,GETDATE());
alter table TabPrecosProdutos alter column ValidadeInicio date not null;
alter table TabPrecosProdutos add ValidadeFim date null;
update TabPrecosProdutos set ValidadeFim = dateadd(year, 30, getDate());
alter table TabPrecosProdutos alter column ValidadeFim date not null;

alter table TabPrecosProdutos drop constraint PKTabPrecosProdutos;
alter table TabPrecosProdutos
    add constraint PKTabPrecosProdutos
	primary key (TabPreco, Produto, ValidadeInicio, ValidadeFim);

create table Entregas (
	Id bigint identity(1,1) not null,
	DataInf date not null,
	DataSup date not null,
	Clifor varchar(16) not null,
	Pedido bigint not null
	);
alter table Entregas
    add constraint PKEntregas
	primary key (Id);
alter table Entregas
    add constraint FKEntregasClifor
	foreign key (Clifor)
    references Clifor(Codigo)
	on update cascade;
alter table Entregas
    add constraint FKEntregasNota
	foreign key (Pedido)
    references Pedidos(Numero);

create table EntregasNotas (
	Id bigint identity(1,1) not null,
	Entrega bigint not null,
	Nota bigint not null,
	);
alter table EntregasNotas
    add constraint PKEntregasNotas
	primary key (Id);
alter table EntregasNotas
    add constraint FKEntregasNotasEntrega
	foreign key (Entrega)
    references Entregas(Id);
alter table EntregasNotas
    add constraint FKEntregasNotasNota
	foreign key (Nota)
    references MV(Seq);
                                
update Empresas set Versao = 73; ";
                string[] script = sql.Split(';');
                foreach (string query in script)
                {
                    command.CommandText = query;
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception er)
            {
                throw new Exception("DBMigration - Atualização do Banco - Falha na sincronização 073 \n" + er.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Drops LocaisFatCFG and renames TabPrecos.Validade to ValidadeFim through sp_rename. Adds
        /// ValidadeInicio, set to 720 days after each row's ValidadeFim; rows with a null
        /// ValidadeFim get null, and Versao73 later overwrites both dates. Also drops PrecoMinimo,
        /// PrecoMaximo and TabPrecosClifor.DataValidade.
        /// </summary>
        public static string Versao72(SqlCommand command)
        {
            string retorno = "";
            try
            {
                string sql =
@"
drop table LocaisFatCFG;
exec sp_rename 'TabPrecos.Validade', 'ValidadeFim', 'COLUMN';
alter table TabPrecos add ValidadeInicio Date null;
update TabPrecos set ValidadeInicio = DATEADD(day, 720, ValidadeFim);
alter table TabPrecosProdutos drop column PrecoMinimo;
alter table TabPrecosProdutos drop column PrecoMaximo;
alter table TabPrecosClifor drop column DataValidade;
                
update Empresas set Versao = 72; ";
                string[] script = sql.Split(';');
                foreach (string query in script)
                {
                    command.CommandText = query;
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception er)
            {
                throw new Exception("DBMigration - Atualização do Banco - Falha na sincronização 072 \n" + er.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Adds a required NaturezaFinanceira to Operacoes, seeded from whichever Naturezas row top
        /// 1 returns, with a foreign key to Naturezas(Id). Re-inserts the InicialPosPedido and
        /// VrLimiteDeducao rules that Versao70 deleted; the values are positional, so
        /// RegrasNegocios must have exactly these four columns in this order. Recreates Cargas,
        /// whose check limits Status to 'A' or 'F', with null also accepted. Then creates
        /// CargasNotas and CargasPedidos, whose foreign keys need Cargas to exist first.
        /// </summary>
        public static string Versao71(SqlCommand command)
        {
            string retorno = "";
            try
            {
                string sql =
@"
alter table Operacoes add NaturezaFinanceira varchar(16) null;
update Operacoes set NaturezaFinanceira = (select top 1 Id from Naturezas);
alter table Operacoes alter column NaturezaFinanceira varchar(16) not null;
alter table Operacoes
    add constraint FKOperacoesNaturezaFinanceira
	foreign key (NaturezaFinanceira)
    references Naturezas(Id);


insert into RegrasNegocios values ('InicialPosPedido', 'A', 'ND', 'Iniciante da posição do pedido ou para eventos gerados automatimante');
insert into RegrasNegocios values ('VrLimiteDeducao', 'A', '232,15', 'Valor limite inferior de serviço para transformar impostos PIS/COFINS em deduções');

delete from RegrasNegocios where Codigo = 'PedLiberacaoPreco';
delete from RegrasNegocios where Codigo = 'PedLiberacaoCondicao';
update RegrasNegocios set Denominacao = 'Se o pedido nasce (S) Liberado, (P) Pendente de Liberado ou (C) é liberado de acordo com o preço ou o atraso' where Codigo = 'PedidoVendaLiberacao';

drop table CargasItens;
drop table Cargas;
create table Cargas (
	Id bigint identity(1,1) not null,
	Data date not null,
	Rota varchar(16) not null,
	Transportadora varchar(16) not null,
	Peso numeric(15,4) not null,
	Volume numeric(15,4) not null,
	Status char(01)
	);
alter table Cargas
    add constraint PKCargas
	primary key (Id);
alter table Cargas
    add constraint FKCargasRota
	foreign key (Rota)
    references Rotas(Codigo)
	on update cascade;
alter table Cargas
    add constraint FKCargasTransportadora
	foreign key (Transportadora)
    references Transportadoras(Codigo)
	on update cascade;
alter table Cargas
    add constraint CKCargasStatus
    check (Status in('A', 'F' )); 

create table CargasNotas (
	Id bigint identity(1,1) not null,
	Carga bigint not null,
	Nota bigint not null,
	);
alter table CargasNotas
    add constraint PKCargasNotas
	primary key (Id);
alter table CargasNotas
    add constraint FKCargasNotasCarga
	foreign key (Carga)
    references Cargas(Id);
alter table CargasNotas
    add constraint FKCargasNotasNota
	foreign key (Nota)
    references MV(Seq);

create table CargasPedidos (
	Id bigint identity(1,1) not null,
	Carga bigint not null,
	PedidoItem bigint not null,
	);
alter table CargasPedidos
    add constraint PKCargasPedidos
	primary key (Id);
alter table CargasPedidos
    add constraint FKCargasPedidosCarga
	foreign key (Carga)
    references Cargas(Id);
alter table CargasPedidos
    add constraint FKCargasPedidosPedidoItem
	foreign key (PedidoItem)
    references PedidosItens(Seq);

update Empresas set Versao = 71; ";
                string[] script = sql.Split(';');
                foreach (string query in script)
                {
                    command.CommandText = query;
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception er)
            {
                throw new Exception("DBMigration - Atualização do Banco - Falha na sincronização 071 \n" + er.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Adds AtrasoBloqueio to RegrasCredito, set to 999999 on existing rows, and adds
        /// XMinimoBloqueio to RegrasPrecos, copied from XMinimo. Both columns are made not null
        /// only after being filled. Deletes the InicialPosPedido and VrLimiteDeducao rules, which
        /// Versao71 inserts again.
        /// </summary>
        public static string Versao70(SqlCommand command)
        {
            string retorno = "";
            try
            {
                string sql =
@"
alter table RegrasCredito add AtrasoBloqueio int;
update RegrasCredito set AtrasoBloqueio = 999999;
alter table RegrasCredito alter column AtrasoBloqueio int not null;
alter table RegrasPrecos add XMinimoBloqueio numeric(15,8);
update RegrasPrecos set XMinimoBloqueio = XMinimo;
alter table RegrasPrecos alter column XMinimoBloqueio numeric(15,8) not null;

delete from RegrasNegocios where Codigo = 'InicialPosPedido';
delete from RegrasNegocios where Codigo = 'VrLimiteDeducao';
                                                                                                
update Empresas set Versao = 70; ";
                string[] script = sql.Split(';');
                foreach (string query in script)
                {
                    command.CommandText = query;
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception er)
            {
                throw new Exception("DBMigration - Atualização do Banco - Falha na sincronização 070 \n" + er.Message);
            }
            return retorno;
        }


        /// <summary>
        /// Runs the given text as one batch on a fresh connection. Commit is reached only after
        /// ExecuteNonQuery returns; if it throws, disposing the uncommitted transaction rolls the
        /// work back. Returns an empty string on success.
        /// </summary>
        public static string Correcao(string query)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    connection.Open();
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            command.CommandText = query;
                            command.ExecuteNonQuery();
                            transaction.Commit();
                            return "";
                        }
                    }
                }
            }
            catch (Exception er)
            {
                throw new Exception("AtualizadorDAL - Falha na correção de banco.  \n" + er.Message);
            }
        }

    }
}
