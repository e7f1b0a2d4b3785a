/*
 * Schema migrations for SQL Server. Each static method takes a SqlCommand from the caller, runs a
 * fixed script through it one statement at a time, and ends by writing its number to
 * Empresas.Versao. Versao81 adds lookup indexes on invoice, account, order and register tables.
 * Versao82 adds more indexes, widens contract item precision, adds a required cost center to
 * contracts and their items, and creates tables for third-party notes with their installments and
 * items. Both use the same split-and-execute loop and the same error wrapping.
 */
using System;
using Microsoft.Data.SqlClient;

namespace Persistencia.Configuracao;
public partial class DBMigrationDAL {

        /*
			Contratos de Serviço - Recebimento de Notas de Terceiros
		*/
		public static string Versao82( SqlCommand command ) {
		// r stays empty and is returned unchanged; the method reports failure only by throwing.
		string r="";
		try {
		// The order of steps matters here. CCusto is added as nullable, filled from one row of
		// CCustos, and only then made not null and given a foreign key. Because top 1 has no order
		// by, which row is used is not defined. If CCustos has no rows, the subquery yields null,
		// so the not null alter fails on a non-empty Contratos or ContratosItens. Installment rows
		// can point to a receivable, a payable or neither, since both account columns are
		// nullable.
		string q = @"
			create index IDXCRMAtendimentosData on CRMAtendimentos (Data);
			create index IDXCRMAtendimentosClifor on CRMAtendimentos (Clifor);
			create index IDXCRMAtendimentosConsultor on CRMAtendimentos (Consultor);

			create index IDXContLancamentosCCredito on ContLancamentos (Plano, ContaCredito);
			create index IDXContLancamentosCDebito on ContLancamentos (Plano, ContaDebito);
			create index IDXContLancamentosData on ContLancamentos (Data);

			alter table ContratosItens alter column VrUnitario numeric(18,8) not null;
			alter table ContratosItens alter column Quantidade numeric(16,8) not null;

			alter table Contratos add CCusto varchar(16) null;
			update Contratos set CCusto = (select top 1 Codigo from CCustos);
			alter table Contratos alter column CCusto varchar(16) not null;
			alter table Contratos
				add constraint FKContratosCCusto
				foreign key (CCusto)
				references CCustos(Codigo)
				on delete no action;

			alter table ContratosItens add CCusto varchar(16) null;
			update ContratosItens set CCusto = (select top 1 Codigo from CCustos);
			alter table ContratosItens alter column CCusto varchar(16) not null;
			alter table ContratosItens
				add constraint FKContratosItensCCusto
				foreign key (CCusto)
				references CCustos(Codigo)
				on delete no action;

			create table ContratosNotasTerceiros (
				Id bigint identity(1,1) not null,
				Contrato bigint not null,
				Item int not null,
				Serie char(06) not null,
				Numero int not null,
				DataEmissao date not null,
				Fornecedor varchar(16) not null,
				Valor numeric(13,2) not null,
				Observacao varchar(max) not null
				);
			alter table ContratosNotasTerceiros
				add constraint PKContratosNotasTerceiros
				primary key (Id);
			alter table ContratosNotasTerceiros
				add constraint FKContratosNotasTerceirosContrato
				foreign key (Contrato, Item)
				references ContratosItens(Contrato, Item);
			alter table ContratosNotasTerceiros
				add constraint FKContratosNotasTerceirosFornecedor
				foreign key (Fornecedor)
				references Clifor(Codigo);

			create table ContratosNotasTerceirosParcelas (
				NotaTerceiro bigint not null,
				Parcela int not null,
				DataVencimento date not null,
				Valor numeric (13,2) not null,
				ContaReceber bigint null,
				ContaPagar bigint null
				);
			alter table ContratosNotasTerceirosParcelas
				add constraint PKContratosNotasTerceirosParcelas
				primary key (NotaTerceiro, Parcela);
			alter table ContratosNotasTerceirosParcelas
				add constraint FKContratosNotasTerceirosParcelasNota
				foreign key (NotaTerceiro)
				references ContratosNotasTerceiros(Id);
			alter table ContratosNotasTerceirosParcelas
				add constraint FKContratosNotasTerceirosParcelasReceber
				foreign key (ContaReceber)
				references Contas(Numero);
			alter table ContratosNotasTerceirosParcelas
				add constraint FKContratosNotasTerceirosParcelasPagar
				foreign key (ContaPagar)
				references Contas(Numero);

			create table ContratosNotasTerceirosItens (
				NotaTerceiro bigint not null,
				Item int not null,
				Produto varchar(25) not null,
				Quantidade numeric(16,8) not null,
				Unidade char(06) not null,
				Preco numeric(16,8) not null,
				Valor numeric(13,2) not null,
				Observacao varchar(max) not null
				);
			alter table ContratosNotasTerceirosItens
				add constraint PKContratosNotasTerceirosItens
				primary key (NotaTerceiro, Item);
			alter table ContratosNotasTerceirosItens
				add constraint FKContratosNotasTerceirosItensNota
				foreign key (NotaTerceiro)
				references ContratosNotasTerceiros(Id);
			alter table ContratosNotasTerceirosItens
				add constraint FKContratosNotasTerceirosItensProduto
				foreign key (Produto)
				references Produtos(Codigo);
                                                                                
			update Empresas set Versao = 82; ";
        // The script is cut at every semicolon, so no statement may contain a semicolon of its
        // own. The piece after the final semicolon holds only whitespace.
        string[] commandText = q.Split(";");
            foreach (string queryCommand in commandText)
            {
                // The same command object is reused for every statement, so the connection and
                // transaction the caller set on it stay in place.
                command.CommandText=queryCommand;
                // Statements run in order and an exception leaves the loop at once. So the closing
                // version update runs only after every earlier statement has succeeded.
                command.ExecuteNonQuery();
            }
        } catch( Exception e ) {
            // Only the message of the original exception is kept, prefixed with the migration
            // number so the failing step can be identified.
            throw new Exception( "DBMigration - Atualização do Banco - Falha na sincronização 082 \n"+e.Message );
        }
        return r;
    }

    //	Criando índices em tabelas relacionadas as Notas Fiscais dos Seres Produtos e Serviços
    public static string Versao81( SqlCommand command ) {
    // Like Versao82, this returns an empty string and reports failure by throwing.
    string r="";
        try {
        // Only indexes are created here, so the script changes no data except the version number.
        // Creating an index whose name already exists on that table makes SQL Server raise an
        // error.
        string q = @"
            create index IDXMVData on MV (DataEmissao);
            create index IDXMVItensMV  on MVItens (SeqNota);
            create index IDXMVItensProduto on MVItens (Produto);
            create index IDXMVCliforMV  on MVClifor (SeqNota); 
            create index IDXMVCliforVendedor  on MVClifor (Vendedor); 
            create index IDXMVInternosMV  on MVInternos (SeqNota); 
            create index IDXMVInternosCCusto  on MVInternos (CCusto);
            create index IDXMVImpostosMVItem on MvImpostos (SeqItem);
            create index IDXMVXMLMV on MVXML (IdNota);
            create index IDXMVLotesProduto on MVLotes (Produto);
            create index IDXMVTransferenciasMV  on MVTransferencias (SeqNota); 
            create index IDXMVTransportadorasMV  on MVTransportadoras (SeqNota);

            create index IDXContasClifor on Contas (Clifor);
            create index IDXContasMV on Contas (SeqNota);
            create index IDXCaixaLancamentosData on CaixaLancamentos (Data);
            create index IDXCaixaLancamentosCaixa on CaixaLancamentos (Caixa);

            create index IDXPedidosData on Pedidos (Data);
            create index IDXPedidosItensPedido on PedidosItens (Pedido);
            create index IDXPedidosItensProduto on PedidosItens (Produto);
            create index IDXPedidosItensItem on PedidosItens (Item);
            create index IDXPedidosImpostosPedidoItem on PedidosImpostos (Item);
            create index IDXPedidosApontamentosPedido on PedidosApontamentos (Pedido);

            create index IDXProdutosNome on Produtos (Nome);
            create index IDXCliforNome on Clifor (Nome);
            
            update Empresas set Versao = 81; ";
        // The same split rule as in Versao82 applies: a semicolon inside a statement would cut it
        // in two.
        string[] commandText = q.Split(";");
            foreach (string queryCommand in commandText)
            {
                command.CommandText=queryCommand;
                // A failure here stops the loop before Empresas.Versao is set to 81.
                command.ExecuteNonQuery();
            }
        } catch ( Exception e ) {
            // The number 081 in the message tells this failure apart from the one raised by
            // Versao82.
            throw new Exception( "DBMigration - Atualização do Banco - Falha na sincronização 081 \n"+e.Message );
        }
        return r;
    }
}
