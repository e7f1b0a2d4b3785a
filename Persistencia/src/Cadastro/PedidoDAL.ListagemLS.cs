/*
 * Reads order data from SQL Server for three consumers: a client's orders with their current
 * position, the position history of one order, and two grid and report listings. Every method
 * builds its own SQL text and binds filters through parameters or `UtilPersistencia.FiltraQuery`.
 * `ListarPedidosPosicoesPorClifor`, `ListarApontamentosPedido` and `GridImpressao` each open a
 * connection from `RegraNegocio.Conexao` and map each reader row into an API or grid object. The
 * item-level report is split in two: `QueryLS` returns the base SELECT, and `MontaCommandLS` loads
 * it into a caller-supplied command and appends the filters, leaving execution to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;
using Persistencia.Base;
using Persistencia._Util;
using Modelo.Cadastro;
using Modelo._Util;
using Modelo._Util.Enums;

using PedidoPosicaoAPI = Modelo.API.V1.Cadastro.PedidoPosicaoAPI;
using PedidoApontamentoAPI = Modelo.API.V1.PedidoApontamentoAPI;
using System.Security.Cryptography;
using Modelo.Pesquisa;
using Persistencia.Producao;
using Modelo.Configuracao;

namespace Persistencia.Cadastro
{
    public partial class PedidoDAL : PersistenciaBase<Pedido>
    {
        /// <summary>
        /// Returns one entry per order linked to the client whose Clifor.CNPJ equals `cnpjCpf`,
        /// newest emission date first. The value is compared exactly as passed, so a document
        /// formatted differently from the stored one matches nothing. Inner joins mean an order is
        /// listed only if its Posicao code exists in PedidosPosicoes and it has a PedidosClifor
        /// link. A client with no orders gives an empty list, not an exception.
        /// </summary>
        public static List<PedidoPosicaoAPI> ListarPedidosPosicoesPorClifor(string cnpjCpf, int numeroResultados = 0)
        {
            List<PedidoPosicaoAPI> retorno = new List<PedidoPosicaoAPI>();

            // Validation runs before any connection is created, so a rejected document never
            // reaches the database.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(cnpjCpf))
                throw new Exception("PedidoDAL - CNPJ/CPF inválido para listagem de pedidos por posição.");

            // The connection and the command are scoped to this call and disposed when the method
            // returns from inside the using blocks.
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    // A `numeroResultados` of 0 (the default) adds nothing and returns every row.
                    // Any other value is put into the text as a TOP clause: 5 gives "select  TOP 5
                    // ". Because of the DESC ordering, TOP keeps the most recent orders.
                    string numeroResultadosIdentificacao = numeroResultados == 0 ? "" : $" TOP {numeroResultados} ";
                    // Only the row limit is interpolated into the text. The client document goes
                    // in through the @CnpjCpf parameter added below.
                    string query = $@"select {numeroResultadosIdentificacao}
    Pedidos.Numero, 
    Pedidos.Posicao, 
    PedidosPosicoes.Nome as PosicaoNome, 
    Pedidos.Data,
    Pedidos.DataPrevEntrega
from Pedidos
inner join PedidosPosicoes on PedidosPosicoes.Codigo = Pedidos.Posicao
inner join PedidosClifor on PedidosClifor.Pedido = Pedidos.Numero 
inner join Clifor on Clifor.Codigo = PedidosClifor.Clifor and Clifor.CNPJ = @CnpjCpf
 order by Pedidos.Data DESC";

                    command.CommandText = query;
                    command.Parameters.Clear();
                    // Parameters are cleared first, so the command carries only this one value
                    // when it runs.
                    command.Parameters.Add(new SqlParameter("@CnpjCpf", cnpjCpf));

                    // The connection opens only after the command text and parameter are ready,
                    // which keeps it open for the shortest time.
                    conn.Open();

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader != null)
                        {
                            // Each row becomes one `PedidoPosicaoAPI`. The list keeps the database
                            // order (Data DESC), so callers receive the newest order first.
                            while (reader.Read())
                            {
                                PedidoPosicaoAPI posicao = new PedidoPosicaoAPI();
                                posicao.PedidoNumero = Modelo._Util.Util.ConverteParaString(reader["Numero"]);
                                posicao.PosicaoCodigo = Modelo._Util.Util.ConverteParaString(reader["Posicao"]);
                                posicao.PosicaoNome = Modelo._Util.Util.ConverteParaString(reader["PosicaoNome"]);
                                posicao.DataEmissao = Modelo._Util.Util.ConverteParaData(reader["Data"]);
                                posicao.DataPrevistaEntrega = Modelo._Util.Util.ConverteParaData(reader["DataPrevEntrega"]);

                                retorno.Add(posicao);
                            }
                        }
                    }

                    // The list is returned from inside the using blocks, so the reader, command
                    // and connection are all closed before the caller gets it.
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Returns the position-history entries of a single order, highest Seq first. An entry
        /// whose Posicao has no row in PedidosPosicoes is dropped by the inner join. An order with
        /// no entries yields an empty list.
        /// </summary>
        public static List<PedidoApontamentoAPI> ListarApontamentosPedido(string pedidoNumero)
        {
            List<PedidoApontamentoAPI> retorno = new List<PedidoApontamentoAPI>();

            // The order number is checked before any connection is opened, so a blank number fails
            // fast with this message.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoNumero))
                throw new Exception("PedidoDAL - Número do pedido inválido para listagem de apontamentos.");

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    // The `where Pedido` column is unqualified. It resolves to PedidosApontamentos
                    // only as long as PedidosPosicoes has no column of that name.
                    string query = @"select 
    PedidosApontamentos.Data,
    PedidosApontamentos.Posicao,    
    PedidosPosicoes.Nome as PosicaoNome,
    PedidosApontamentos.Observacao
from PedidosApontamentos
inner join PedidosPosicoes on PedidosPosicoes.Codigo = PedidosApontamentos.Posicao
where Pedido = @PedidoNumero
order by PedidosApontamentos.Seq DESC";

                    command.CommandText = query;
                    command.Parameters.Clear();
                    // The order number is bound as a parameter, never concatenated into the SQL
                    // text.
                    command.Parameters.Add(new SqlParameter("@PedidoNumero", pedidoNumero));

                    conn.Open();

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader != null)
                        {
                            // Each entry is copied field by field. The Observacao column feeds the
                            // `Observacoes` property.
                            while (reader.Read())
                            {
                                PedidoApontamentoAPI apontamento = new PedidoApontamentoAPI();
                                apontamento.Data = Modelo._Util.Util.ConverteParaData(reader["Data"]);
                                apontamento.PosicaoCodigo = Modelo._Util.Util.ConverteParaString(reader["Posicao"]);
                                apontamento.PosicaoNome = Modelo._Util.Util.ConverteParaString(reader["PosicaoNome"]);
                                apontamento.Observacoes = Modelo._Util.Util.ConverteParaString(reader["Observacao"]);
                                retorno.Add(apontamento);
                            }
                        }
                    }

                    // The list is returned while still inside the using blocks, so the connection
                    // is disposed on the way out.
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Builds the order-level grid used for printing, giving one row per order join
        /// combination, with no ORDER BY. The base query ends in `WHERE 1 = 1` so each filter from
        /// `parametros` can be appended as "and ...". This method assigns the `Clausula` operator
        /// of each filter object it uses, so those objects come back changed on the caller's side.
        /// </summary>
        public static List<PedidoGridImpressao> GridImpressao(ParametrosPesquisaPedidoGrid parametros)
        {

            List<PedidoGridImpressao> pedidos = new List<PedidoGridImpressao>();
            try
            {

                // `SET DATEFORMAT ymd` runs in the same batch so that date literals produced by
                // the filters are read as year-month-day. The (ReadUncommitted) table hints let
                // the grid read rows other transactions have not yet committed. The CASE blocks
                // pick the counterpart by fact: SAI/ENT take the client and its seller, SIN/EIN
                // take the cost center and the releasing user, STF/ETF take the transfer branch
                // and the releasing user. Any other fact yields NULL in those four columns.
                string query = @"SET DATEFORMAT ymd; 
SELECT  
	pedidos.numero Numero, 
	pedidos.fato Fato, 
	pedidos.operacao Operacao, 
	pedidos.filial Filial, 
	pedidos.tipo Tipo, 
	pedidos.TIC TIC, 
	pedidos.Data DataEmissao, 
	pedidos.cpg CPG, 
	ccustos.codigo CentroCusto, 
	pedidos.status Status, 
	pedidos.valor Valor, 
	pedidos.desconto Desconto, 
	CASE 
	  WHEN pedidos.fato IN ( 'SAI', 'ENT' ) THEN pedidosClifor.clifor 
	  WHEN pedidos.fato IN ( 'SIN', 'EIN' ) THEN pedidos.ccusto 
	  WHEN pedidos.fato IN ( 'STF', 'ETF' ) THEN pedidosTransferencias.filial 
	END
		AS DestinatarioCodigo, 
	CASE 
	  WHEN pedidos.fato IN ( 'SAI', 'ENT' ) THEN cliFor.nome 
	  WHEN pedidos.fato IN ( 'SIN', 'EIN' ) THEN ccustos.nome 
	  WHEN pedidos.fato IN ( 'STF', 'ETF' ) THEN Cast(FiliaisTR.nome AS CHAR(40)) 
	END
		AS DestinatarioNome, 
	CASE 
	  WHEN pedidos.fato IN ( 'SAI', 'ENT' ) THEN pedidosClifor.vendedor 
	  WHEN pedidos.fato IN ( 'SIN', 'EIN' ) THEN usuarios.codigo 
	  WHEN pedidos.fato IN ( 'STF', 'ETF' ) THEN usuarios.codigo 
	END
		AS VendedorCompradorCodigo,
	CASE 
	  WHEN pedidos.fato IN ( 'SAI', 'ENT' ) THEN vendedores.Nome
	  WHEN pedidos.fato IN ( 'SIN', 'EIN', 'STF', 'ETF' ) THEN usuarios.Nome 
	END
		AS VendedorCompradorNome,
    pedidos.Origem
FROM 
	Pedidos (ReadUncommitted)as pedidos
	LEFT JOIN pedidosClifor  (ReadUncommitted) ON pedidosClifor.pedido = pedidos.numero  
	LEFT JOIN cliFor (ReadUncommitted) ON cliFor.codigo = pedidosClifor.cliFor  
	LEFT JOIN ccustos (ReadUncommitted) Ccustospr ON Ccustospr.codigo = pedidos.ccusto  
	LEFT JOIN pedidosTransferencias (ReadUncommitted) ON pedidosTransferencias.pedido = pedidos.numero  
	LEFT JOIN filiais (ReadUncommitted) ON filiais.codigo = pedidos.filial  
	LEFT JOIN filiais (ReadUncommitted) FiliaisTR ON FiliaisTr.codigo = pedidosTransferencias.filial  
	LEFT JOIN pedidosinternos (ReadUncommitted) ON pedidosinternos.pedido = pedidos.numero  
	LEFT JOIN ccustos (ReadUncommitted) ON ccustos.codigo = pedidos.ccusto  
	LEFT JOIN usuarios (ReadUncommitted) ON usuarios.codigo = pedidos.liberacaoUsuario  
	LEFT JOIN vendedores (ReadUncommitted) on vendedores.codigo = PedidosClifor.Vendedor
WHERE
	1 = 1 ";

                // The command text must be set before the filters run, because the `FiltraQuery`
                // calls below extend this same command.
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.CommandText = query;

                        // `NumeroMaior` is forced to LessThan, so it keeps only orders whose
                        // number is below the given value. The other five filters are forced to
                        // Equals.
                        parametros.NumeroMaior.Clausula = EnumSQLClausulaOperador.LessThan;
                        UtilPersistencia.FiltraQuery("pedidos.Numero", parametros.NumeroMaior, command, "and");

                        // The filters are applied in a fixed order, each joined to the previous
                        // text with "and". Every one of them must run before `ExecuteReader`, or
                        // it has no effect on the result.
                        parametros.Tipos.Clausula = EnumSQLClausulaOperador.Equals;
                        UtilPersistencia.FiltraQuery("pedidos.Tipo", parametros.Tipos, command, "and");

                        parametros.Fatos.Clausula = EnumSQLClausulaOperador.Equals;
                        UtilPersistencia.FiltraQuery("pedidos.Fato", parametros.Fatos, command, "and");

                        parametros.Liberacao.Clausula = EnumSQLClausulaOperador.Equals;
                        UtilPersistencia.FiltraQuery("pedidos.Liberacao", parametros.Liberacao, command, "and");

                        parametros.Status.Clausula = EnumSQLClausulaOperador.Equals;
                        UtilPersistencia.FiltraQuery("pedidos.Status", parametros.Status, command, "and");

                        parametros.Origem.Clausula = EnumSQLClausulaOperador.Equals;
                        UtilPersistencia.FiltraQuery("pedidos.Origem", parametros.Origem, command, "and");

                        // The connection opens only after all filters have been added to the
                        // command text and parameters.
                        conn.Open();

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                // The aliases read here must match the column aliases in the query
                                // above. For example, VendedorCompradorCodigo fills
                                // `VendedorCodigo`, so renaming an alias in the SQL breaks the
                                // matching read.
                                while (reader.Read())
                                {
                                    PedidoGridImpressao ped = new PedidoGridImpressao();
                                    ped.Numero = Util.ConverteParaString(reader["Numero"]);
                                    ped.Fato = Util.ConverteParaString(reader["Fato"]);
                                    ped.Operacao = Util.ConverteParaString(reader["Operacao"]);
                                    ped.Filial = Util.ConverteParaString(reader["Filial"]);
                                    ped.Tipo = Util.ConverteParaString(reader["Tipo"]);
                                    ped.TIC = Util.ConverteParaString(reader["TIC"]);
                                    ped.DataEmissao = Util.ConverteParaData(reader["DataEmissao"]);
                                    ped.CPG = Util.ConverteParaString(reader["CPG"]);
                                    ped.CentroCusto = Util.ConverteParaString(reader["CentroCusto"]);
                                    ped.Status = Util.ConverteParaString(reader["Status"]);
                                    ped.Valor = Util.ConverteParaDecimal(reader["Valor"]);
                                    ped.Desconto = Util.ConverteParaDecimal(reader["Desconto"]);
                                    ped.DestinatarioCodigo = Util.ConverteParaString(reader["DestinatarioCodigo"]);
                                    ped.DestinatarioNome = Util.ConverteParaString(reader["DestinatarioNome"]);
                                    ped.VendedorCodigo = Util.ConverteParaString(reader["VendedorCompradorCodigo"]);
                                    ped.VendedorNome = Util.ConverteParaString(reader["VendedorCompradorNome"]);
                                    ped.Origem = Util.ConverteParaString(reader["Origem"]);

                                    pedidos.Add(ped);
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception responseException)
            {
                // Every failure, including connection and SQL errors, surfaces with this prefix.
                // The new exception carries only the original message text, not the original
                // exception object.
                throw new Exception("PedidoDAL - Erro ao executar LS." + System.Environment.NewLine + responseException.Message);
            }

            // The list is returned after the connection is disposed. If no rows match, it is
            // empty.
            return pedidos;
        }

        /// <summary>
        /// Returns the item-level base SELECT for the LS listing, without running it.
        /// `MontaCommandLS` loads this text into a command and appends the filters.
        /// </summary>
        public static string QueryLS()
        {
            // This query gives one row per order item, because of the inner join on pedidosItens.
            // Items whose product code has no produtosCodigos row, or whose codigoPrincipal has no
            // produtos row, are excluded. Order-level values such as Valor and Despesas repeat on
            // every item row of the same order. Despesas sums only the expenses flagged 'D'. Each
            // tax subquery picks the one pedidosimpostos row for the item's seq and that tax name,
            // and SQL Server raises an error if more than one row matches. VALOR_IMP sums the
            // taxes flagged '+'.
            string query = @"SET DATEFORMAT ymd; 
 SELECT 

         pedidos.numero Numero, 

        pedidos.fato Fato, 

        pedidos.operacao Operacao, 

        pedidos.filial Filial, 

        pedidos.tipo Tipo, 

        pedidos.TIC TIC, 

        pedidos.Data DataEmissao, 

        pedidos.cpg CPG, 

	   ccustos.codigo CentroCusto, 

	   pedidos.status Status, 

        pedidos.valor Valor, 

        pedidos.desconto Desconto, 

        pedidosClifor.taxaEntrega TaxaEntrega, 

        CASE 

          WHEN pedidos.fato IN ( 'SAI', 'ENT' ) THEN pedidosClifor.clifor 

          WHEN pedidos.fato IN ( 'SIN', 'EIN' ) THEN pedidos.ccusto 

          WHEN pedidos.fato IN ( 'STF', 'ETF' ) THEN pedidosTransferencias.filial 

        END 

                                            AS DestinatarioCodigo, 

        CASE  

		 WHEN pedidos.fato IN ( 'SAI', 'ENT' ) THEN cliFor.nome 

          WHEN pedidos.fato IN ( 'SIN', 'EIN' ) THEN ccustos.nome 

          WHEN pedidos.fato IN ( 'STF', 'ETF' ) THEN Cast(FiliaisTR.nome AS CHAR(40)) 

        END 

                                            AS DestinatarioNome, 

        CASE  

	     WHEN pedidos.fato IN ( 'SAI', 'ENT' ) THEN pedidosClifor.vendedor 

          WHEN pedidos.fato IN ( 'SIN', 'EIN' ) THEN usuarios.codigo 

          WHEN pedidos.fato IN ( 'STF', 'ETF' ) THEN usuarios.codigo 

        END 

                                            AS VendedorComprador, 

        CASE  

	     WHEN pedidos.fato IN ( 'SAI', 'ENT' ) THEN vendedores.nome 

          WHEN pedidos.fato IN ( 'SIN', 'EIN' ) THEN usuarios.nome 

          WHEN pedidos.fato IN ( 'STF', 'ETF' ) THEN usuarios.nome 

        END 

                                            AS VendedorCompradorNome, 

        produtos.codigo ItemProdutoCodigo, 

        produtos.natureza ItemProdutoNatureza, 

        pedidositens.seq as ItemSeq, 

        pedidositens.item as ItemOrdem, 

        pedidositens.nome ItemProdutoNome, 

        pedidositens.unidade ItemUnidade, 

        pedidositens.proporcao as ItemProporcao, 

        pedidositens.cfop ItemCFOP, 

        pedidositens.destinacao ItemDestinacao, 

        pedidositens.propriedade ItemPropriedade, 

        pedidositens.vendedor ItemVendedor, 

        pedidositens.qpedida ItemQuantidadePedida, 

        pedidositens.qexpedida ItemQuantidadeExpedida, 

        pedidositens.qfaturada ItemQuantidadeFaturada, 

        pedidositens.qcancelada ItemQuantidadeCancelada, 

        pedidositens.precounit ItemPrecoUnitario, 

        pedidositens.valor ItemValor, 

        pedidositens.desconto ItemDesconto, 

        pedidositens.DataPrevEntrega ItemDataPrev, 

       (SELECT SUM(valor) 

         FROM   pedidosDespesas (ReadUncommitted) 

         WHERE  pedidosDespesas.Pedido = pedidos.Numero 

                AND FlagDentroFora = 'D')			AS Despesas, 

        (SELECT valor 

         FROM   pedidosimpostos (ReadUncommitted) 

         WHERE  pedidosimpostos.item = pedidositens.seq 

                AND pedidosimpostos.imposto = 'COFINS')			AS COFINS, 

        (SELECT valor 

         FROM   pedidosimpostos (ReadUncommitted) 

         WHERE  pedidosimpostos.item = pedidositens.seq 

                AND pedidosimpostos.imposto = 'ICMS')			AS ICMS, 

	   (SELECT valor 

         FROM   pedidosimpostos (ReadUncommitted) 

         WHERE  pedidosimpostos.item = pedidositens.seq 

                AND pedidosimpostos.imposto = 'II')			AS II, 

        (SELECT valor 

         FROM   pedidosimpostos (ReadUncommitted) 

         WHERE  pedidosimpostos.item = pedidositens.seq 

                AND pedidosimpostos.imposto = 'IPI')			AS IPI, 

	   (SELECT valor 

         FROM   pedidosimpostos (ReadUncommitted) 

         WHERE  pedidosimpostos.item = pedidositens.seq 

                AND pedidosimpostos.imposto = 'PIS')			AS PIS, 

        (SELECT Sum(valor) 

         FROM   pedidosimpostos (ReadUncommitted) 

         WHERE  pedidosimpostos.item = pedidositens.seq 

                AND pedidosimpostos.flagsomanota = '+')			AS VALOR_IMP, 

        CASE 

          WHEN pedidos.fato = 'SAI' THEN COALESCE((SELECT ped.numero 

                                                   FROM   pedidos ped  (ReadUncommitted)

                                                    INNER JOIN pedidosinternos pin  (ReadUncommitted)

                                                            ON pin.pedido = 

                                                               ped.numero 

                                                   WHERE  pin.pedidoSC = 

                                                          pedidositens.seq), ' ') 

          WHEN pedidos.fato = 'SIN' THEN COALESCE((SELECT ped.numero 

                                                   FROM   pedidos ped  (ReadUncommitted)

                                                          INNER JOIN pedidositens 

                                                                     pit

                                                                  ON pit.pedido = 

                                                                     ped.numero 

                                                   WHERE  pit.seq =   

																   pedidosinternos.pedidoSC), ' ') 

          ELSE ' ' 

        END 

                                            AS PedidoAssociado 

 FROM   (pedidos (ReadUncommitted)

                INNER JOIN pedidosItens (ReadUncommitted)

                        ON pedidosItens.pedido = pedidos.numero)

                INNER JOIN produtosCodigos (ReadUncommitted)

                        ON  produtosCodigos.codigo = pedidosItens.produto

                INNER JOIN produtos (ReadUncommitted)

                        ON produtos.codigo = produtosCodigos.codigoPrincipal

                LEFT JOIN pedidosClifor (ReadUncommitted)

                        ON pedidosClifor.pedido = pedidos.numero

                LEFT JOIN cliFor (ReadUncommitted)

                        ON cliFor.codigo = pedidosClifor.cliFor

                LEFT JOIN ccustos (ReadUncommitted) Ccustospr

                        ON Ccustospr.codigo = pedidos.ccusto

                LEFT JOIN pedidosTransferencias (ReadUncommitted)

                        ON pedidosTransferencias.pedido = pedidos.numero

                LEFT JOIN filiais (ReadUncommitted)

                        ON filiais.codigo = pedidos.filial

                LEFT JOIN filiais (ReadUncommitted) FiliaisTR

                        ON FiliaisTr.codigo = pedidosTransferencias.filial

                LEFT JOIN pedidosinternos  (ReadUncommitted)

                        ON pedidosinternos.pedido = pedidos.numero

                LEFT JOIN ccustos (ReadUncommitted)

                        ON ccustos.codigo = pedidos.ccusto

                LEFT JOIN usuarios (ReadUncommitted)

                        ON usuarios.codigo = pedidos.liberacaoUsuario

                LEFT JOIN vendedores (ReadUncommitted)

                        ON vendedores.codigo = pedidosClifor.vendedor

 WHERE 

         1 = 1 ";

            // The text ends with `WHERE 1 = 1 `, so every filter added later can start with "and".
            return query;

        }

        /// <summary>
        /// Replaces the CommandText of the given command with `QueryLS` and appends every LS filter
        /// from `parametros`. It returns the same command instance, so the caller still owns the
        /// connection and runs the command. Parameters already on the command are not removed here.
        /// </summary>
        public static SqlCommand MontaCommandLS(ParametrosPesquisaPedidoLS parametros, SqlCommand command)
        {

            try
            {
                // Each checkbox-style flag adds its code only when it has a value and that value
                // is true, so null and false behave the same. For example, only
                // `DestinacaoIndustrializacao = true` and `DestinacaoRevenda = true` give ["I",
                // "R"].
                List<string> listaDestinacao = new List<string>();
                if (parametros.DestinacaoIndustrializacao.HasValue && parametros.DestinacaoIndustrializacao.Value) listaDestinacao.Add("I");
                if (parametros.DestinacaoConsumo.HasValue && parametros.DestinacaoConsumo.Value) listaDestinacao.Add("C");
                if (parametros.DestinacaoRevenda.HasValue && parametros.DestinacaoRevenda.Value) listaDestinacao.Add("R");


                // The order status codes and the item status codes are kept in separate lists. The
                // order list filters pedidos.status and the item list filters pedidosItens.status.
                List<string> listaStatusPedido = new List<string>();
                if (parametros.StatusAberto.HasValue && parametros.StatusAberto.Value) listaStatusPedido.Add("A");
                if (parametros.StatusFechado.HasValue && parametros.StatusFechado.Value) listaStatusPedido.Add("F");


                List<string> listaStatusItemPedido = new List<string>();
                if (parametros.StatusItemAberto.HasValue && parametros.StatusItemAberto.Value) listaStatusItemPedido.Add("A");
                if (parametros.StatusItemFechado.HasValue && parametros.StatusItemFechado.Value) listaStatusItemPedido.Add("F");


                List<string> listaTipoPedido = new List<string>();
                if (parametros.TipoBackOrder.HasValue && parametros.TipoBackOrder.Value) listaTipoPedido.Add("B");
                if (parametros.TipoColeta.HasValue && parametros.TipoColeta.Value) listaTipoPedido.Add("C");
                if (parametros.TipoNormal.HasValue && parametros.TipoNormal.Value) listaTipoPedido.Add("N");


                // The fact codes collected here are the same six that the CASE expressions in
                // `QueryLS` branch on. For example, `FatoSAI` and `FatoENT` set to true give
                // ["SAI", "ENT"].
                List<string> listaFato = new List<string>();
                if (parametros.FatoSAI.HasValue && parametros.FatoSAI.Value) listaFato.Add("SAI");
                if (parametros.FatoSIN.HasValue && parametros.FatoSIN.Value) listaFato.Add("SIN");
                if (parametros.FatoSTF.HasValue && parametros.FatoSTF.Value) listaFato.Add("STF");
                if (parametros.FatoENT.HasValue && parametros.FatoENT.Value) listaFato.Add("ENT");
                if (parametros.FatoEIN.HasValue && parametros.FatoEIN.Value) listaFato.Add("EIN");
                if (parametros.FatoETF.HasValue && parametros.FatoETF.Value) listaFato.Add("ETF");

                // Loading the base query first resets any earlier text on the command. Every
                // filter below is then appended to this text in order.
                command.CommandText = QueryLS();

                // Date ranges use the Between operator; the text filters below use Inicia__,
                // which matches by prefix.
                UtilPersistencia.FiltraQuery("pedidos.data", new ValorClausulaSQL(parametros.DataEmissao, EnumSQLClausulaOperador.Between), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.dataPrevEntrega", new ValorClausulaSQL(parametros.DataEntrega, EnumSQLClausulaOperador.Between), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.liberacaoData", new ValorClausulaSQL(parametros.DataLiberacao, EnumSQLClausulaOperador.Between), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.cCusto", new ValorClausulaSQL(parametros.CentroCusto, EnumSQLClausulaOperador.Inicia__), command, "and");
                UtilPersistencia.FiltraQuery("pedidosClifor.cliFor", new ValorClausulaSQL(parametros.CliFor, EnumSQLClausulaOperador.Inicia__), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.cpg", new ValorClausulaSQL(parametros.CPG, EnumSQLClausulaOperador.Inicia__), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.filial", new ValorClausulaSQL(parametros.Filial, EnumSQLClausulaOperador.Inicia__), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.natureza", new ValorClausulaSQL(parametros.Natureza, EnumSQLClausulaOperador.Inicia__), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.liberacaoUsuario", new ValorClausulaSQL(parametros.Operador, EnumSQLClausulaOperador.Inicia__), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.numero", new ValorClausulaSQL(parametros.Pedido, EnumSQLClausulaOperador.Inicia__), command, "and");
                UtilPersistencia.FiltraQuery("pedidosItens.produto", new ValorClausulaSQL(parametros.Produto, EnumSQLClausulaOperador.Inicia__), command, "and");
                UtilPersistencia.FiltraQuery("clifor.territorio", new ValorClausulaSQL(parametros.Territorio, EnumSQLClausulaOperador.Like), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.tic", new ValorClausulaSQL(parametros.Tic, EnumSQLClausulaOperador.Like), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.Origem", new ValorClausulaSQL(parametros.Origem, EnumSQLClausulaOperador.Like), command, "and");
                UtilPersistencia.FiltraQuery("pedidosClifor.vendedor", new ValorClausulaSQL(parametros.VendedorComprador, EnumSQLClausulaOperador.Like), command, "and");

                // These five list filters are applied with Equals, each against its own column.
                UtilPersistencia.FiltraQuery("pedidos.destinacao", new ValorClausulaSQL(listaDestinacao, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.status", new ValorClausulaSQL(listaStatusPedido, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery("pedidosItens.status", new ValorClausulaSQL(listaStatusItemPedido, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.tipo", new ValorClausulaSQL(listaTipoPedido, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.fato", new ValorClausulaSQL(listaFato, EnumSQLClausulaOperador.Equals), command, "and");

                // Items whose whole quantity was cancelled are hidden unless `StatusItemCancelado`
                // is true. With QPedida 10 and QCancelada 10 the difference is 0 and the row is
                // dropped. With 10 and 4 the difference is 6 and the row is kept.
                if (!(parametros.StatusItemCancelado.HasValue && parametros.StatusItemCancelado.Value))
                {
                    // This condition is plain text with no parameters, and it is added after the
                    // other filters, at the end of the WHERE clause.
                    command.CommandText += " and pedidosItens.QPedida - pedidosItens.QCancelada > 0 ";

                }

                // The command is returned unexecuted, with its text and filter parameters in
                // place.
                return command;
            }
            catch (Exception exceto)
            {
                // Any failure while building the filters is thrown, so a partly filtered command
                // is never executed.
                throw new Exception("PedidoDAL - Erro ao montar LS." + System.Environment.NewLine + exceto.Message);
            }

        }
    }
}
