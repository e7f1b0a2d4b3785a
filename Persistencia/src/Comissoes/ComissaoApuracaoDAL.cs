/*
 * Reads, validates, writes and closes commission calculation periods (apurações) in the
 * ComissoesApuracoes table, each identified by its start date and origin code. The Ler overloads
 * load a period's header and then call AgregarComissoes, which fills apuracao.Comissoes with every
 * commission dated inside the period. Incluir and Alterar first run Consistir, which checks the
 * dates, origin, status and overlap with other periods, and also run ComissaoDAL.Consistir on each
 * commission; then they write the header and the commissions on one transaction through a shared
 * SqlCommand. Fechar uses that loaded list to post one payable or receivable account per vendor
 * and to mark the period closed, all inside a single transaction.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Comissoes;
using Modelo.Financeiro;
using Persistencia.Cadastro;
using Persistencia.Financeiro;
using System;
using System.Collections.Generic;

namespace Persistencia.Comissoes;

/// <summary>
/// Stateless data-access class. Each public method opens its own SqlConnection from
/// Modelo.Configuracao.RegraNegocio.Conexao, except the overloads that take a SqlCommand. Those run
/// on the caller's connection and transaction, and the caller must commit.
/// </summary>
public class ComissaoApuracaoDAL
{
    #region leitura
    /// <summary>
    /// Lê na tabela ComissoesApuracoes e agrega os valores das comissões calculadas
    /// </summary>       
    public static string Ler(ComissaoApuracao apuracao)
    {
        // Stays empty when a row is found. Otherwise it carries a "not found" message instead of
        // an exception being thrown, so callers have to check the returned string.
        string erro = "";

        //usa a chave primária como where
        //DataInicial
        //Origem

        using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            connection.Open();

            // Create a SqlCommand object.  
            var command = connection.CreateCommand();
            command.Connection = connection;
            try
            {
                // Looks the period up by its key, start date plus origin, which the caller has to
                // set on apuracao beforehand. "top 1" means the loop below runs at most once.
                var query = @"select top 1 
      DataInicial, 
      DataFinal,  
      Origem, 
      Status 
 from ComissoesApuracoes 
where DataInicial = @DataInicial 
  and Origem = @Origem";
                command.CommandText = query;

                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@DataInicial", apuracao.DataInicial));
                command.Parameters.Add(new SqlParameter("@Origem", apuracao.Origem));

                bool existe = false;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // Overwrites the key fields with the stored values and fills DataFinal and
                    // Status. The object passed in is the output.
                    while (reader.Read())
                    {
                        existe = true;
                        apuracao.DataInicial = DateTime.Parse(reader["DataInicial"].ToString());
                        apuracao.DataFinal = DateTime.Parse(reader["DataFinal"].ToString());
                        apuracao.Origem = reader["Origem"].ToString()!.Trim();
                        apuracao.Status = reader["Status"].ToString()!.Trim();
                    }
                    // When no row matched, apuracao keeps whatever dates the caller gave it, and
                    // the message shows the start date that was searched for.
                    if (!existe)
                    {
                        erro = "Não existe o intervalo de apuração. " + apuracao.DataInicial.ToString();
                    }
                }
            }
            catch (Exception excecao)
            {
                // Any SQL or parse failure is rethrown as a plain Exception that carries only the
                // original message text, so the original exception type is lost to callers.
                throw new Exception("ComissaoApuracaoDAL - Falha na leitura de período de apuração de comissão. " + excecao.Message);
            }

            // Runs even when the period was not found, so the commissions are loaded for whatever
            // DataInicial and DataFinal apuracao held on entry. It opens a second connection of
            // its own.
            AgregarComissoes(apuracao);
            return erro;
        }
    }

    /// <summary>
    /// Lê na tabela ComissoesApuracoes o período de apuração que tem a data. 
    /// E agrega os valores das comissões calculadas
    /// </summary>       
    public static string Ler(ComissaoApuracao apuracao, DateTime data)
    {
        // Same contract as the key-based overload, but it finds the period that contains a given
        // date instead of matching on the key.
        string erro = "";
        string textoSql = "";

        using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            connection.Open();

            // Create a SqlCommand object.  
            var command = connection.CreateCommand();
            command.Connection = connection;
            try
            {
                textoSql += " select top 1 ";
                textoSql += " DataInicial, ";
                textoSql += " DataFinal,  ";
                textoSql += " Origem, ";
                textoSql += " Status ";
                textoSql += " from ComissoesApuracoes ";
                // The inclusive BETWEEN matches a period whose start or end equals data. "top 1"
                // without an order by takes whichever matching row the server returns first if
                // periods overlap.
                textoSql += " where @Data between DataInicial and DataFinal ";
                command.CommandText = textoSql;

                // Only @Data is added, and the command is new here, so no Clear is needed before
                // it.
                command.Parameters.Add(new SqlParameter("@Data", data));

                bool existe = false;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        existe = true;
                        apuracao.DataInicial = DateTime.Parse(reader["DataInicial"].ToString());
                        apuracao.DataFinal = DateTime.Parse(reader["DataFinal"].ToString());
                        apuracao.Origem = reader["Origem"].ToString()!.Trim();
                        apuracao.Status = reader["Status"].ToString()!.Trim();
                    }
                    if (!existe)
                    {
                        // The message shows apuracao.DataInicial as it was on entry, not the
                        // searched date.
                        erro = "Não existe o intervalo de apuração. " + apuracao.DataInicial.ToString();
                    }
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("ComissaoApuracaoDAL - Falha na leitura de período de apuração de comissão. " + excecao.Message);
            }

            // Loads the commissions of the period just found. When none was found, it uses the
            // dates the caller supplied.
            AgregarComissoes(apuracao);
            
            return erro;
        }
    }
    #endregion leitura

    /// <summary>
    /// Verifica se existe o registro informado
    /// </summary>       
    public static bool Existe(DateTime dataInicial, string origem)
    {
        // Starts as true and becomes false only when the count is exactly zero, so a count of one
        // or more means the key exists.
        bool retorno = true;

        using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            connection.Open();

            // Create a SqlCommand object.  
            var command = connection.CreateCommand();
            command.Connection = connection;
            try
            {
                //a primary key é o where
                //DataInicial e Origem

                command.CommandText = " select count(*) from ComissoesApuracoes ";
                command.CommandText += " where DataInicial = @DataInicial";
                command.CommandText += "   and Origem = @Origem";

                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@DataInicial", dataInicial));
                command.Parameters.Add(new SqlParameter("@Origem", origem));

                // count(*) comes back as a SQL int, so the direct cast to int matches the scalar's
                // type.
                int existe = (int)command.ExecuteScalar();

                if (existe == 0)
                {
                    retorno = false;
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("ComissaoApuracaoDAL - Falha em ver se existe de apuração de comissão. \n" + excecao.Message);
            }

            return retorno;
        }

    }

    /// <summary>
    /// Lê a lista das últimas apurações de comissão
    /// </summary>       
    public static List<ComissaoApuracao> GetLista()
    {
        // Collection expression; the result is empty rather than null when the table has no rows.
        List<ComissaoApuracao> lista = [];

        using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            connection.Open();

            // Create a SqlCommand object.  
            var command = connection.CreateCommand();
            command.Connection = connection;
            try
            {
                // Returns at most the 50 most recent periods by start date. OrigemNome turns the
                // origin codes V, R and M into readable names and falls back to the raw code for
                // any other value.
                var query = @"select top 50 
      DataInicial, 
      DataFinal,  
      Origem, 
      case 
          when Origem = 'V' then 'Venda'
          when Origem = 'R' then 'Recebimento'
          when Origem = 'M' then 'Meta'
          else origem
          end as OrigemNome,
      Status 
 from ComissoesApuracoes 
order by DataInicial desc ";
                command.CommandText = query;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each row becomes a new ComissaoApuracao with its Comissoes left
                        // unloaded. Callers who need the commissions must call AgregarComissoes or
                        // Ler afterwards.
                        ComissaoApuracao apuracao = new()
                        {
                            DataInicial = DateTime.Parse(reader["DataInicial"].ToString()!),
                            DataFinal = DateTime.Parse(reader["DataFinal"].ToString()!),
                            Origem = reader["Origem"].ToString()!.Trim(),
                            OrigemNome = reader["OrigemNome"].ToString()!.Trim(),
                            Status = reader["Status"].ToString()!.Trim()
                        };

                        lista.Add(apuracao);
                    }
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("ComissaoApuracaoDAL - Falha na leitura de lista de períodos de apuração de comissão. " + excecao.Message);
            }
        }
        return lista;
    }

    /// <summary>
    /// Agrega (carrega) a lista de comissões calculadas no período da apuração
    /// </summary>       
    public static string AgregarComissoes(ComissaoApuracao apuracao)
    {
        // Always returns an empty string. Failures come out as exceptions, and results are added
        // to apuracao.Comissoes.
        var erro = "";

        using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            connection.Open();

            // Create a SqlCommand object.  
            var command = connection.CreateCommand();
            command.Connection = connection;
            try
            {
                // Cliente, the product columns, Filial and FilialNome each choose their source
                // from whichever link id is set. The order of precedence is the invoice item
                // (IdMVItem), then the account (IdConta), then the order item (IdPedido). Cliente
                // has the form "Nome (Codigo) ". The LEFT JOINs keep commissions that have no
                // invoice, order or account. Only the INNER JOIN on Vendedores drops rows whose
                // vendor code has no vendor record.
                var textoSql = @"            SELECT Comissoes.Id,
                    Comissoes.Vendedor,
                    Vendedores.Nome AS NomeVendedor,
                    Comissoes.Data AS DATA,
                    CASE
                        WHEN Comissoes.IdMVItem IS NOT NULL THEN
		                        (SELECT Clifor.Nome + ' (' + Clifor.Codigo + ') '
		                        FROM Clifor,
			                        MVClifor,
			                        MVItens
		                        WHERE MVItens.Seq = Comissoes.IdMVItem
			                        AND MVClifor.SeqNota = MVItens.SeqNota
			                        AND Clifor.Codigo = MVClifor.Clifor )
                        WHEN Comissoes.IdConta IS NOT NULL THEN
		                        (SELECT Clifor.Nome + ' (' + Clifor.Codigo + ') '
		                        FROM Clifor,
			                        Contas
		                        WHERE Contas.Numero = Comissoes.IdConta
			                        AND Clifor.Codigo = Contas.Clifor )
                        WHEN Comissoes.IdPedido IS NOT NULL THEN
		                        (SELECT Clifor.Nome + ' (' + Clifor.Codigo + ') '
		                        FROM Clifor,
			                        PedidosClifor,
			                        Pedidos
		                        WHERE Pedidos.Numero = Comissoes.IdPedido
			                        AND PedidosClifor.Pedido = Pedidos.Numero
			                        AND Clifor.Codigo = PedidosClifor.Clifor )
                        ELSE ''
                    END AS Cliente,
                    CASE
                        WHEN Comissoes.IdMVItem IS NOT NULL THEN MVItens.Produto
                        WHEN Comissoes.IdConta IS NOT NULL THEN ''
                        WHEN Comissoes.IdPedido IS NOT NULL THEN PedidosItens.Produto
                        ELSE ''
                    END AS Produto,
                    CASE
                        WHEN Comissoes.IdMVItem IS NOT NULL THEN MVItens.Nome
                        WHEN Comissoes.IdConta IS NOT NULL THEN ''
                        WHEN Comissoes.IdPedido IS NOT NULL THEN PedidosItens.Nome
                        ELSE ''
                    END AS ProdutoNome,
                    CASE
                        WHEN Comissoes.IdMVItem IS NOT NULL THEN MVItens.PrecoUnitTabela
                        WHEN Comissoes.IdConta IS NOT NULL THEN ''
                        WHEN Comissoes.IdPedido IS NOT NULL THEN PedidosItens.PrecoUnitTab
                        ELSE '0'
                    END AS ProdutoPrecoUnitarioTabela,
                    CASE
                        WHEN Comissoes.IdMVItem IS NOT NULL THEN MVItens.PrecoUnit
                        WHEN Comissoes.IdConta IS NOT NULL THEN ''
                        WHEN Comissoes.IdPedido IS NOT NULL THEN PedidosItens.PrecoUnit
                        ELSE '0'
                    END AS ProdutoPrecoUnitario,
                    CASE
                        WHEN Comissoes.IdMVItem IS NOT NULL THEN MVItens.Desconto
                        WHEN Comissoes.IdConta IS NOT NULL THEN ''
                        WHEN Comissoes.IdPedido IS NOT NULL THEN PedidosItens.Desconto
                        ELSE '0'
                    END AS ProdutoDesconto,
                    CASE
                        WHEN Comissoes.IdMVItem IS NOT NULL THEN MVItens.QuantidadeReal
                        WHEN Comissoes.IdConta IS NOT NULL THEN ''
                        WHEN Comissoes.IdPedido IS NOT NULL THEN PedidosItens.QReal
                        ELSE '0'
                    END AS ProdutoQuantidade,
                    CASE
                        WHEN Comissoes.IdMVItem IS NOT NULL THEN MV.Filial
                        WHEN Comissoes.IdConta IS NOT NULL THEN Contas.Filial
                        WHEN Comissoes.IdPedido IS NOT NULL THEN Pedidos.Filial
                        ELSE '0'
                    END AS Filial,
                    CASE
                        WHEN Comissoes.IdMVItem IS NOT NULL THEN (select Filiais.Nome from Filiais where Filiais.Codigo = MV.Filial)
                        WHEN Comissoes.IdConta IS NOT NULL THEN (select Filiais.Nome from Filiais where Filiais.Codigo = Contas.Filial)
                        WHEN Comissoes.IdPedido IS NOT NULL THEN (select Filiais.Nome from Filiais where Filiais.Codigo = Pedidos.Filial) 
                        ELSE ''
                    END AS FilialNome,
                    coalesce(Comissoes.IdMVItem, 0) AS 'IdMVItem',
                    coalesce((ltrim(rtrim(MV.Serie)) + ' ' + ltrim(rtrim(str(MV.Numero)))), '') AS Nota,
                    coalesce(Comissoes.IdConta, 0) AS 'IdConta',
                    coalesce(Contas.Parcela, 0) as 'ParcelaConta',
                    coalesce(Comissoes.IdPedido, 0) AS 'IdPedido',
                    Comissoes.VrBase AS 'VrBase',
                    Comissoes.Percentual,
                    Comissoes.VrComissao AS 'VrComissao',
                    Comissoes.Regra,
                    CPG.Nome as 'CondicaoPagamento',
                    CASE
                        WHEN Comissoes.IdMVItem IS NOT NULL THEN  (select Produtos.Tipo from Produtos where Produtos.Codigo = MVItens.Produto)
                        ELSE '' 
                    END AS 'TipoProduto'
            FROM Comissoes
            INNER JOIN Vendedores ON Vendedores.Codigo = Comissoes.Vendedor
            LEFT JOIN MVItens ON MVItens.Seq = Comissoes.IdMVItem
            LEFT JOIN MV ON MV.Seq = MVItens.SeqNota
            LEFT JOIN CPG ON CPG.CODIGO = MV.CPG
            LEFT JOIN PedidosItens ON PedidosItens.Seq = Comissoes.IdPedido
            LEFT JOIN Pedidos ON Pedidos.Numero = PedidosItens.Pedido
            LEFT JOIN Contas ON Contas.Numero = Comissoes.IdConta";

                // Filters by the commission date, not by the period key, so any commission dated
                // inside the range is included regardless of origin.
                textoSql += " where Comissoes.Data between @DataInicial and @DataFinal ";
                textoSql += " order by Vendedor, Data, IdMVItem ";

                command.CommandText = textoSql;

                command.Parameters.Clear();
                // The time of day is removed from both bounds, so the inclusive range runs from
                // midnight of the start day to midnight of the end day.
                command.Parameters.Add(new SqlParameter("@DataInicial", apuracao.DataInicial.Date));
                command.Parameters.Add(new SqlParameter("@DataFinal", apuracao.DataFinal.Date));

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // Rows are appended. The list is not cleared here, so calling this on an
                    // apuração that already holds commissions adds to them.
                    while (reader.Read())
                    {
                        var quantidade = Modelo._Util.Util.ConverteParaDecimal(reader["ProdutoQuantidade"]);
                        var custoUnitario = Modelo._Util.Util.ConverteParaDecimal(reader["ProdutoPrecoUnitario"]);
                        var precoTabela = Modelo._Util.Util.ConverteParaDecimal(reader["ProdutoPrecoUnitarioTabela"]);
                        var descontoValor = Modelo._Util.Util.ConverteParaDecimal(reader["ProdutoDesconto"]);
                        // The discount percentage is 0 unless one of the two cases below applies.
                        // Rows linked to an account, and rows with no link, read '' or '0' from
                        // the CASE columns and are converted by ConverteParaDecimal.
                        var descontoPercentual = 0M;

                        //calcula o % de desconto
                        //ou do preço unitário
                        if (precoTabela > custoUnitario && descontoValor == 0)
                        {                            
                            // Case of an implicit discount: the sale price is below the table
                            // price and no explicit discount value is stored. Example: table 100,
                            // unit 80 gives a difference of 20, and 20 / 100 * 100 = 20%.
                            var valor = precoTabela - custoUnitario;
                            descontoPercentual = (valor / precoTabela) * 100;
                        }
                        //ou do valor do desconto
                        else if ((custoUnitario == precoTabela || precoTabela == 0) && descontoValor > 0)
                        {                            
                            // Case of an explicit discount on an item sold at table price, or with
                            // no table price. Example: quantity 2 at 50 with discount 10 gives a
                            // total of 100, and 10 / 100 * 100 = 10%. A quantity or unit price of
                            // zero makes the total zero, so the decimal division throws
                            // DivideByZeroException, which the catch below rewraps.
                            var total = quantidade * custoUnitario;
                            descontoPercentual = (descontoValor / total) * 100;
                        }

                        // Several target fields are filled from the same column: Percentual and
                        // PercentualLiquido, VrComissao and TotalComissao, and both client names
                        // from Cliente. VrUnitario receives the actual unit sale price, not the
                        // table price. The nested initializer Vendedor = { Codigo = ... } sets
                        // Codigo on the Vendedor instance the Comissao already holds rather than
                        // creating a new one.
                        var comissao = new Comissao
                        {
                            CodFilial = Modelo._Util.Util.ConverteParaString(reader["Filial"]),
                            NomeFilial = Modelo._Util.Util.ConverteParaString(reader["FilialNome"]),
                            Id = Modelo._Util.Util.ConverteParaInteiro64(reader["Id"]),
                            Vendedor = { Codigo = Modelo._Util.Util.ConverteParaString(reader["Vendedor"]) },
                            CodVendedor = Modelo._Util.Util.ConverteParaString(reader["Vendedor"]),
                            NomeVendedor = Modelo._Util.Util.ConverteParaString(reader["NomeVendedor"]),
                            Data = Modelo._Util.Util.ConverteParaData(reader["Data"]),
                            IdMVItem = Modelo._Util.Util.ConverteParaInteiro64(reader["IdMVItem"]),
                            Nota = Modelo._Util.Util.ConverteParaString(reader["Nota"]),
                            IdConta = Modelo._Util.Util.ConverteParaInteiro64(reader["IdConta"]),
                            ParcelaConta = Modelo._Util.Util.ConverteParaInteiro(reader["ParcelaConta"]),
                            IdPedido = Modelo._Util.Util.ConverteParaInteiro64(reader["IdPedido"]),
                            VrBase = Modelo._Util.Util.ConverteParaDecimal(reader["VrBase"]),
                            Percentual = Modelo._Util.Util.ConverteParaDecimal(reader["Percentual"]),
                            PercentualLiquido = Modelo._Util.Util.ConverteParaDecimal(reader["Percentual"]),
                            VrComissao = Modelo._Util.Util.ConverteParaDecimal(reader["VrComissao"]),
                            TotalComissao = Modelo._Util.Util.ConverteParaDecimal(reader["VrComissao"]),
                            CodRegra = Modelo._Util.Util.ConverteParaString(reader["Regra"]),
                            RazaoSocialCliente = Modelo._Util.Util.ConverteParaString(reader["Cliente"]),
                            NomeFantasiaCliente = Modelo._Util.Util.ConverteParaString(reader["Cliente"]),
                            CodProduto = Modelo._Util.Util.ConverteParaString(reader["Produto"]),
                            NomeProduto = Modelo._Util.Util.ConverteParaString(reader["ProdutoNome"]),
                            CondicaoPagamento = Modelo._Util.Util.ConverteParaString(reader["CondicaoPagamento"]),
                            TipoProduto = Modelo._Util.Util.ConverteParaString(reader["TipoProduto"]),
                            Desconto = descontoPercentual,
                            Quantidade = quantidade,
                            VrUnitario = custoUnitario
                        };

                        // Fills in the vendor's full record, which means one extra database read
                        // for each commission row while this reader is still open.
                        VendedorDAL.Ler(comissao.Vendedor);

                        apuracao.Comissoes.Add(comissao);
                    }
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("ComissaoApuracaoDAL - Falha na agregação de comissões do período.\n" + excecao.Message);
            }

            return erro;
        }
    }


    /// <summary>
    /// Inclui na tabela ComissoesApuracoes 
    /// </summary>
    public static string Incluir(ComissaoApuracao apuracao)
    {
        // Validation runs before any connection is opened. The first non-empty result aborts with
        // an exception, so nothing is written for invalid data.
        string erro = Consistir(apuracao);

        if (!erro.Equals(""))
        {
            throw new Exception("ComissaoApuracaoDAL - Erros detectados \n" + erro);
        }
        
        // Each commission is validated too, and the first invalid one stops the whole insert
        // before anything reaches the database.
        foreach (Comissao comissao in apuracao.Comissoes)
        {
            erro = ComissaoDAL.Consistir(comissao);
            if (!erro.Equals(""))
            {
                throw new Exception("ComissaoApuracaoDAL - Erros detectados na lista de comissões. \n" + erro);
            }
        }

        using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            connection.Open();

            // The header insert and the commission inserts share this transaction. If Commit is
            // not reached, disposing the transaction rolls both back.
            using (var sqlTransaction = connection.BeginTransaction())
            {
                // Create a SqlCommand object.  
                using (var command = connection.CreateCommand())
                {
                    // Setting Transaction is required because SqlClient rejects commands run on a
                    // connection with a pending transaction unless the command is enlisted in it.
                    command.Transaction = sqlTransaction;

                    try
                    {
                        var query = "";
                        query += " insert into ComissoesApuracoes ( ";
                        query += " DataInicial, ";
                        query += " DataFinal,  ";
                        query += " Origem, ";
                        query += " Status  ";
                        query += " ) values ( ";
                        query += " @DataInicial, ";
                        query += " @DataFinal,  ";
                        query += " @Origem, ";
                        query += " @Status  ";
                        query += " ) ";

                        command.CommandText = query;

                        Parametrizar(command, apuracao);

                        // Inserting a start date and origin that already exist makes the server
                        // reject the statement, which becomes the wrapped exception below.
                        command.ExecuteNonQuery();

                        // Receives the same command and therefore the same transaction, so the
                        // commissions become visible together with their header or not at all.
                        ComissaoDAL.Insercao(apuracao, command);

                        // Commit is called before the log entry is written, so a failure while
                        // logging is reported as an inclusion failure even though the data is
                        // already committed.
                        sqlTransaction.Commit();

                        // The log key is the start date's default string form, and "INCL" marks
                        // the action.
                        LoggDAL.Incluir("ComissaoApuracao", apuracao.DataInicial.ToString(), "INCL", "");
                    }
                    catch (Exception excecao)
                    {
                        // Because the exception leaves the using blocks, the uncommitted
                        // transaction is rolled back when it is disposed.
                        throw new Exception("ComissaoApuracaoDAL - Falha na inclusão de apuração de comissão. " + excecao.Message);
                    }

                    return erro;
                }
            }
        }
    }

    /// <summary>
    /// Altera na tabela ComissoesApuracoes 
    /// </summary>
    public static string Alterar(ComissaoApuracao apuracao)
    {
        // Same validation order as Incluir, plus a check below that the period already exists.
        string erro = Consistir(apuracao);

        if (erro != "")
        {
            throw new Exception("ComissaoApuracaoDAL - Erros detectados \n" + erro);
        }

        foreach (Comissao comissao in apuracao.Comissoes)
        {
            erro = ComissaoDAL.Consistir(comissao);
            if (erro != "")
            {
                throw new Exception("ComissaoApuracaoDAL - Erros detectados na lista de comissões. \n" + erro);
            }
        }

        // Existe uses its own connection, outside the transaction opened below, so another session
        // could remove the row between the check and the update.
        if (!Existe(apuracao.DataInicial, apuracao.Origem))
        {
            throw new Exception("ComissaoApuracaoDAL - Não existe a apuração.");
        }

        using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            connection.Open();

            using (var sqlTransaction = connection.BeginTransaction())
            {
                // Create a SqlCommand object.  
                using (var command = connection.CreateCommand())
                {
                    command.Transaction = sqlTransaction;

                    try
                    {
                        // The command-based overload does the real work here, so Fechar can reuse
                        // the same update inside its own transaction.
                        Alterar(apuracao, command);

                        sqlTransaction.Commit();
                    }
                    catch (Exception excecao)
                    {
                        throw new Exception("ComissaoApuracaoDAL - Falha na alteração (1) de apuração de comissão. " + excecao.Message);
                    }

                    // Logged only after a successful commit with "ALTE". A failure in the update
                    // never reaches this line because the catch rethrows.
                    LoggDAL.Incluir("ComissaoApuracao", apuracao.DataInicial.ToString(), "ALTE", "");

                    return erro;
                }
            }
        }
    }

    /// <summary>
    /// Altera na tabela ComissoesApuracoes 
    /// </summary>
    public static string Alterar(ComissaoApuracao apuracao, SqlCommand command)
    {
        // Always returns an empty string. The caller owns the connection and transaction behind
        // command and must commit.
        string erro = "";
        try
        {
            // Origem appears in the SET and the WHERE with the same parameter, so the row keeps
            // its origin and only DataFinal and Status actually change. The start date cannot be
            // changed by this statement.
            var query = "";
            query += " update ComissoesApuracoes set ";
            query += "    DataFinal = @DataFinal, ";
            query += "    Origem = @Origem, ";
            query += "    Status = @Status  ";
            query += " where DataInicial = @DataInicial ";
            query += "   and Origem = @Origem ";

            command.CommandText = query;

            // Parametrizar clears any parameters left on the shared command by earlier statements
            // before adding the four used here.
            Parametrizar(command, apuracao);

            command.ExecuteNonQuery();

            // Runs ComissaoDAL.Insercao with the apuração's current commission list on the
            // caller's command, after the header update and within the same transaction.
            ComissaoDAL.Insercao(apuracao, command);
        }
        catch (Exception excecao)
        {
            throw new Exception("ComissaoApuracaoDAL - Falha na alteração de apuração de comissão. " + excecao.Message);
        }

        return erro;
    }


    /// <summary>
    /// Exclui na tabela ComissoesApuracoes 
    /// </summary>       
    public static string Excluir(ComissaoApuracao apuracao)
    {
        // Deletes only the header row in ComissoesApuracoes. Commission rows are not touched by
        // this method, and no transaction is used.
        string erro = "";

        //consiste
        if (!Existe(apuracao.DataInicial, apuracao.Origem))
        {
            throw new Exception("ComissaoApuracaoDAL - Não existe a apuração.");
        }

        using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            // Create a SqlCommand object.  
            using (var command = connection.CreateCommand())
            {
                connection.Open();

                try
                {
                    //a primary key é o where
                    //DataInicial e Origem
                    command.CommandText = " delete from ComissoesApuracoes where DataInicial = @DataInicial and Origem = @Origem";

                    // The delete sets up its own parameters here because Parametrizar is not used
                    // for it.
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@DataInicial", apuracao.DataInicial));
                    command.Parameters.Add(new SqlParameter("@Origem", apuracao.Origem));

                    // The row count is not checked. Existence was verified above on another
                    // connection.
                    command.ExecuteNonQuery();

                    LoggDAL.Incluir("ComissaoApuracao", apuracao.DataInicial.ToString(), "EXCL", "");
                }
                catch (Exception excecao)
                {
                    throw new Exception("ComissaoApuracaoDAL - Falha na exclusão de apuração de comissão. " + excecao.Message);
                }
                return erro;
            }

        }
    }

    /// <summary>
    /// Consiste os dados do Objeto na Classe de Modelo.Comissoes.ComissaoApuracao.
    /// Parâmetros são tamanho e tipo de campos, valores válidos em domínios.
    /// Sempre retorna uma string de erro.
    /// </summary>       
    public static string Consistir(ComissaoApuracao apuracao)
    {
        // Concatenates each field's message, so an empty result means everything passed and a
        // non-empty one can list several problems, one per line.
        string retorno = "";

        try
        {
            // The dates are passed as their default strings and re-parsed by the validators, so
            // they must survive a round trip through the current culture's format.
            retorno += ConsistirDataInicialApuracao(apuracao.DataInicial.ToString());
            retorno += ConsistirDataFinalApuracao(apuracao.DataFinal.ToString());
            retorno += ConsistirCruzamento(apuracao.DataInicial.ToString(), apuracao.DataFinal.ToString(), apuracao.Origem);
            retorno += ConsistirOrigemApuracao(apuracao.Origem);
            retorno += ConsistirStatusApuracao(apuracao.Status);
        }
        catch (Exception excecao)
        {
            throw new Exception("ComissaoApuracaoDAL - Falha na consistência de apuração. " + excecao.Message);
        }

        return retorno;
    }

    /// <summary>
    /// Consiste um campo do Objeto na Classe de Modelo.Comissoes.ComissaoApuracao.
    /// Parâmetros são tamanho e tipo de campos, valores válidos em domínios.
    /// Sempre retorna uma string de erro.
    /// </summary>             
    public static string ConsistirDataInicialApuracao(string x)
    {
        var erro = "";

        // ConsistirData returns an empty string for a valid date, so any text at all means the
        // date is rejected.
        if (Modelo._Util.Util.ConsistirData(x) != "")
        {
            erro = "Data inicial inválida. " + x + Environment.NewLine;
        }

        return erro;
    }

    /// <summary>
    /// Consiste um campo do Objeto na Classe de Modelo.Comissoes.ComissaoApuracao.
    /// Parâmetros são tamanho e tipo de campos, valores válidos em domínios.
    /// Sempre retorna uma string de erro.
    /// </summary>             
    public static string ConsistirDataFinalApuracao(string x)
    {
        var erro = "";

        if (Modelo._Util.Util.ConsistirData(x) != "")
        {
            erro = "Data final inválida. " + x + Environment.NewLine;
        }

        return erro;
    }

    /// <summary>
    /// Consiste um campo do Objeto na Classe de Modelo.Comissoes.ComissaoApuracao.
    /// Parâmetros são tamanho e tipo de campos, valores válidos em domínios.
    /// Sempre retorna uma string de erro.
    /// </summary>             
    public static string ConsistirStatusApuracao(string x)
    {
        var erro = "";

        // The status must be one of the values in ComissaoApuracao.Statuss, as checked by
        // ConsistirFaixa.
        if ((Modelo._Util.Util.ConsistirFaixa(x, ComissaoApuracao.Statuss)) != "")
        {
            erro = "Status inválido. " + x + Environment.NewLine;
        }

        return erro;
    }

    /// <summary>
    /// Consiste um campo do Objeto na Classe de Modelo.Comissoes.ComissaoApuracao.
    /// Parâmetros são tamanho e tipo de campos, valores válidos em domínios.
    /// Sempre retorna uma string de erro.
    /// </summary>             
    public static string ConsistirOrigemApuracao(string x)
    {
        var erro = "";

        // The origin must be one of the values in ComissaoApuracao.Origens.
        if ((Modelo._Util.Util.ConsistirFaixa(x, ComissaoApuracao.Origens)) != "")
        {
            erro = "Origem inválida. " + x + Environment.NewLine;
        }

        return erro;
    }

    /// <summary>
    /// Consiste o cruzamento de datas.
    /// Verifica se existe registro contido em qualquer uma das datas
    /// </summary>      
    public static string ConsistirCruzamento(string inicio, string fim, string origem)
    {
        string erro = "";

        // The dates are checked again here because this method can also be called on its own. The
        // first invalid date returns right away, without a database read.
        if (Modelo._Util.Util.ConsistirData(inicio) != "")
        {
            return "Data inicial inválida. " + inicio + Environment.NewLine;
        }
        else if (Modelo._Util.Util.ConsistirData(fim) != "")
        {
            return "Data final inválida. " + fim + Environment.NewLine;
        }

        // The time of day is dropped from both dates, so the overlap check works on whole days.
        var dtInicio = DateTime.Parse(inicio).Date;
        var dtFim = DateTime.Parse(fim).Date;

        //se estiver alterando já passou pela verificação então deixa passar
        if (Existe(dtInicio, origem))
        {
            // Returns empty as soon as a row with the same start date and origin exists, so a
            // record being altered is not reported as overlapping itself and the range query below
            // is skipped.
            return "";
        }

        using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            connection.Open();

            // Create a SqlCommand object.  
            var command = connection.CreateCommand();
            command.Connection = connection;
            try
            {
                // Counts periods of any origin that overlap the inclusive range. Example: existing
                // 10 to 20 against new 15 to 25 matches on DataFinal between; existing 1 to 30
                // against new 10 to 20 matches on the last condition.
                var query = @"select count(*) 
  from ComissoesApuracoes  
 where DataInicial between @DataInicial and @DataFinal 
    or DataFinal between @DataInicial and @DataFinal 
    or @DataInicial between DataInicial and DataFinal ";
                command.CommandText = query;

                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@DataInicial", dtInicio));
                command.Parameters.Add(new SqlParameter("@DataFinal", dtFim));

                // Convert.ToInt32 accepts the boxed scalar whatever integer type it arrives as.
                var existe = Convert.ToInt32(command.ExecuteScalar());

                if (existe > 0)
                {
                    return "ComissãoApuracaoDAL - Período cruzado. Início: " + dtInicio.ToString() + " - Fim: " + dtFim.ToString();
                }

            }
            catch (Exception excecao)
            {
                throw new Exception("ComissaoApuracaoDAL - Falha em ver cruzamento de datas. \n" + excecao.Message);
            }
        }

        return erro;
    }

    /// <summary>
    /// Consiste o cruzamento de datas.
    /// Verifica se existe registro cadastrado contido em qualquer uma das datas
    /// </summary>      
    public static string ConsistirCruzamentoApuracaoComRetornoDasDatasCruzadas(DateTime inicio, DateTime fim)
    {
        using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            // Unlike the other readers, this one builds the command before opening the connection.
            // The connection is opened at the point of execution.
            var command = connection.CreateCommand();
            command.Connection = connection;

            try
            {
                // Only the date part is compared. A stored period counts as overlapping when its
                // start or its end falls inside the inclusive range, or the range starts inside it.
                // Each match is listed as "start a end" in short date format.
                var dtInicio = inicio.Date;
                var dtFim = fim.Date;

                command.CommandText = @"select 
    DataInicial, 
    DataFinal
from 
    ComissoesApuracoes  
where
    DataInicial between @DataInicial and @DataFinal 
    or DataFinal between @DataInicial and @DataFinal 
    or @DataInicial between DataInicial and DataFinal ";

                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@DataInicial", dtInicio));
                command.Parameters.Add(new SqlParameter("@DataFinal", dtFim));

                // Opened here, after the parameters are set. Failures from this point are
                // rewrapped by the catch.
                connection.Open();
                using var reader = command.ExecuteReader();
                // Returns an empty string instead of throwing if no reader is obtained.
                if (reader == null) return "";

                List<string> listaPeriodos = [];

                while (reader.Read())
                {
                    var _dtInicio = Modelo._Util.Util.ConverteParaString(Modelo._Util.Util.ConverteParaData(reader["DataInicial"]).ToShortDateString());
                    var _dtFim = Modelo._Util.Util.ConverteParaString(Modelo._Util.Util.ConverteParaData(reader["DataFinal"]).ToShortDateString());

                    listaPeriodos.Add($" - {_dtInicio} a {_dtFim}.");
                }

                // Empty means no overlap. Otherwise the result is a header line followed by one "
                // - start a end." line per overlapping period, in the order the server returns
                // them.
                if (listaPeriodos.Count > 0) return "O período selecionado tem apurações gravadas." + Environment.NewLine + String.Join(Environment.NewLine, listaPeriodos);

                return "";
            }
            catch (Exception err)
            {
                throw new Exception("ComissaoApuracaoDAL - Falha em ver cruzamento de datas. \n" + err.Message);
            }
        }
    }

    /// <summary>
    /// Parametriza par ao uso de SQL 
    /// </summary> 
    public static void Parametrizar(SqlCommand command, ComissaoApuracao apuracao)
    {
        // Clearing first lets the same command be reused for consecutive statements without
        // duplicate parameter names. All four parameters are added even when a statement uses only
        // some of them.
        command.Parameters.Clear();
        command.Parameters.Add(new SqlParameter("@DataInicial", apuracao.DataInicial));
        command.Parameters.Add(new SqlParameter("@DataFinal", apuracao.DataFinal));
        command.Parameters.Add(new SqlParameter("@Origem", apuracao.Origem));
        command.Parameters.Add(new SqlParameter("@Status", apuracao.Status));
    }

    /// <summary>
    /// Fecha e calcula o valor de pagamentos das comissões do vendedor, gravando em contas a pagar.
    /// </summary>  
    public static string Fechar(ComissaoApuracao apuracao, Conta conta)
    {
        // Holds every vendor code in the Vendedores table, read before the transaction so that
        // reading does not happen while the write transaction is open.
        List<string> listaVendedores = [];

        using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            connection.Open();

            // Create a SqlCommand object.  
            var command = connection.CreateCommand();
            command.Connection = connection;

            var query = "";

            try
            {
                // All vendors are read, not only those with commissions. Vendors without
                // commissions in the list total zero and are skipped below.
                query += " select Codigo ";
                query += " from Vendedores ";

                command.CommandText = query;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        listaVendedores.Add(reader["Codigo"].ToString()!.Trim());
                    }
                }
            }
            catch (Exception excecao)
            {
                throw new Exception("ComissaoApuracaoDAL - Falha no fechamento na busca de vendedores. " + excecao.Message);
            }
        }

        // Every account insert and period update below share one transaction, so a failure for any
        // vendor leaves no account posted and the status unchanged.
        using (var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            connection.Open();
            using (var sqlTransaction = connection.BeginTransaction())
            {
                // Create a SqlCommand object.  
                using (var command = connection.CreateCommand())
                {
                    command.Transaction = sqlTransaction;

                    try
                    {
                        // The vendors are processed in the order the server returned them, and
                        // each one with a non-zero total produces one account.
                        foreach (var vendedor in listaVendedores)
                        {
                            decimal totalComissao = 0;
                            // Sums VrComissao for the vendor, comparing trimmed codes. Example:
                            // commissions of 150 and -30 give 120.
                            foreach (var comissao in apuracao.Comissoes)
                            {
                                if (comissao.CodVendedor.Trim().Equals(vendedor.Trim()))
                                {
                                    totalComissao += comissao.VrComissao;
                                }
                            }

                            // A vendor whose commissions cancel out to exactly zero gets no
                            // account.
                            if (totalComissao == 0)
                            {
                                continue;
                            }

                            // A positive total becomes a payable ("P"). A negative one becomes a
                            // receivable ("R"), and the negative amount is kept as the value.
                            conta.Essencia = "P";
                            if (totalComissao < 0)
                            {
                                conta.Essencia = "R";
                            }

                            // Loads the vendor record to get its branch for the account.
                            Vendedor _vendedor = new()
                            {
                                Codigo = vendedor
                            };
                            VendedorDAL.Ler(_vendedor);

                            // The same conta object is mutated and inserted for each vendor, so
                            // fields the caller set and that are not overwritten here are carried
                            // into every account.
                            conta.Valor = totalComissao;
                            conta.CodVendedor = vendedor;
                            // Assumes conta.Filial is already an instance, since only its Codigo
                            // is assigned here.
                            conta.Filial.Codigo = _vendedor.CodFilial;
                            conta.Texto = "Comissão apurada de " +
                                apuracao.DataInicial.ToString("dd/MM/yyyy") +
                                " a " +
                                apuracao.DataFinal.ToString("dd/MM/yyyy");
                            
                            // Inserted on the shared command, so it belongs to the transaction,
                            // and the command's text and parameters are replaced by ContaDAL.
                            ContaDAL.Incluir(conta, command);
                            
                            //altera a apuração para fechado
                            apuracao.Status = "F";
                            // Marks the period closed ("F"). This runs once per vendor with a
                            // non-zero total and re-runs ComissaoDAL.Insercao each time. If no
                            // vendor has a non-zero total, the status is left as it was.
                            Alterar(apuracao, command);
                        }

                        // The single commit covers all accounts and status updates. If an
                        // exception skips it, disposing the transaction rolls everything back.
                        sqlTransaction.Commit();
                    }
                    catch (Exception excecao)
                    {
                        throw new Exception("ComissaoApuracaoDAL - Falha no fechamento na gravação de contas a pagar. " + excecao.Message);
                    }                    
                }
            }
        }

        // Always returns an empty string. Failures surface only as exceptions.
        return  "";
    }
}
