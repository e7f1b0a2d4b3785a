/*
 * Chooses a CFOP for an invoice item or an order item. Chave gathers the document's fact, note
 * type, agent, branch, operation, nature and product attributes into a RegraCFOP key, adding the
 * in-state flag and the NCM/state agreement flag. Regrar then runs one query that returns the
 * first RegrasCFOP row whose lists all accept those values. The Integrar overloads copy the
 * matched CFOP onto the item only when a rule is found; with no match the item's CFOP is left as
 * it was. Every lookup opens its own connection.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;

namespace Persistencia.Configuracao
{
    /// <summary>
    /// CFOP rules (table RegrasCFOP): the first rule, in Ordem then Codigo order, whose lists all
    /// accept the document's and item's values gives the item its CFOP. Each *Lista column holds
    /// comma-separated values, or '*' to accept anything.
    /// </summary>
    public class RegraCFOPDAL
    {
        /// <summary>
        /// nota.Agente, Filial, Operacao and Natureza, the item's Produto and its NCM are all
        /// dereferenced, so each must be non-null. item.CFOP must already exist, since only its
        /// Codigo is set.
        /// </summary>
        public static void Integrar(MV nota, MVItem item)
        {
            RegraCFOP regra = Chave(nota.Fato, nota.TipoNota, nota.Agente, nota.Filial, nota.Operacao.Id, nota.Natureza.Id, item.Produto);
            if (Regrar(regra))
                item.CFOP.Codigo = regra.CFOP.Codigo;
        }

        public static void Integrar(Pedido pedido, PedidoItem item)
        {
            // Orders are always of note type "N".
            RegraCFOP regra = Chave(pedido.Fato, "N", pedido.Agente, pedido.Filial, pedido.Operacao.Id, pedido.Natureza.Id, item.Produto);
            if (Regrar(regra))
            {
                // An order item may arrive without a CFOP object, so one is created before its
                // code is set.
                if (item.CFOP == null)
                    item.CFOP = new CFOP();
                item.CFOP.Codigo = regra.CFOP.Codigo;
            }
        }

        /// <summary>
        /// Runs the match on a key the caller built. Every string field except Convenio is trimmed
        /// without a null check, and regra.CFOP and regra.CFOPContraPartida must be non-null.
        /// Returns whether a rule matched.
        /// </summary>
        public static bool Integrar(RegraCFOP regra) => Regrar(regra);

        /// <summary>
        /// Null strings become "" so that Regrar can trim every field.
        /// </summary>
        private static RegraCFOP Chave(string fato, string tipoNota, Agente agente, Filial filial, string operacao, string natureza, Produto produto)
        {
            RegraCFOP regra = new RegraCFOP();
            regra.Fato = fato ?? "";
            regra.TipoNota = tipoNota ?? "";
            regra.Agente = agente.Codigo ?? "";
            regra.CodGrupoImposto = agente.CodGrupoImposto ?? "";
            regra.PerfilAgente = agente.CodPerfil ?? "";
            regra.TipoContribuinte = agente.TipoContribuinte ?? "";
            regra.Filial = filial.Codigo ?? "";
            // Origin state comes from the branch and destination state from the agent.
            regra.EstadoOrigem = filial.Estado ?? "";
            regra.EstadoDestino = agente.Estado ?? "";
            // Compared after trimming: branch state "SP" and agent state "SP " give "S", while
            // "SP" and "RJ" give "N". Two empty states also give "S".
            regra.FlagDentro = regra.EstadoOrigem.Trim() == regra.EstadoDestino.Trim() ? "S" : "N";
            regra.Operacao = operacao ?? "";
            regra.Natureza = natureza ?? "";
            regra.Produto = produto.Codigo ?? "";
            regra.TipoProduto = produto.Tipo ?? "";
            regra.CodTributacao = produto.CodTributacao ?? "";
            regra.NCM = produto.NCM.Codigo ?? "";
            regra.Cest = produto.CodCest ?? "";

            NCMEstado ncmEstado = new NCMEstado();
            ncmEstado.CodNCM = regra.NCM;
            ncmEstado.CodEstadoOrigem = regra.EstadoOrigem;
            ncmEstado.CodEstadoDestino = regra.EstadoDestino;
            // When NCMEstadoDAL.Ler returns an empty message, the Convenio it filled into
            // ncmEstado is used; any other message sets "N".
            regra.Convenio = NCMEstadoDAL.Ler(ncmEstado) == "" ? ncmEstado.Convenio : "N";
            return regra;
        }

        /// <summary>
        /// Fills regra.Codigo, regra.CFOP.Codigo and regra.CFOPContraPartida.Codigo from the first
        /// matching rule; false when none matches.
        /// </summary>
        private static bool Regrar(RegraCFOP regra)
        {
            // Each condition accepts the value when it is one of the comma-split entries or when
            // the list is '*'. string_split entries are compared as written, so in a list written
            // "01, 02" the entry " 02" does not equal the trimmed parameter "02". ConvenioLista
            // also accepts a blank list. Example: take a rule with Ordem 1 and FilialLista
            // "01,02", and a rule with Ordem 2 whose lists are all '*'. An item from branch "03"
            // skips the first rule and gets the second's CFOP. Ties in Ordem fall back to Codigo.
            string query = @"select top 1
   RegrasCFOP.Codigo,
   RegrasCFOP.CFOP,
   RegrasCFOP.CFOPContraPartida
 from RegrasCFOP
where (@Fato in (select value from string_split(FatoLista, ','))                         or (RTRIM(FatoLista) = '*'))
  and (@Agente in (select value from string_split(AgenteLista, ','))                     or (RTRIM(AgenteLista) = '*'))
  and (@TipoNota in (select value from string_split(TipoNotaLista, ','))                 or (RTRIM(TipoNotaLista) = '*'))
  and (@GrupoImposto in (select value from string_split(GrupoImpostoLista, ','))         or (RTRIM(GrupoImpostoLista) = '*'))
  and (@CodTributacao in (select value from string_split(CodTributacaoLista, ','))       or (RTRIM(CodTributacaoLista) = '*'))
  and (@NCM in (select value from string_split(NCMLista, ','))                           or (RTRIM(NCMLista) = '*'))
  and (@Filial in (select value from string_split(FilialLista, ','))                     or (RTRIM(FilialLista) = '*'))
  and (@EstadoOrigem in (select value from string_split(EstadoOrigemLista, ','))         or (RTRIM(EstadoOrigemLista) = '*'))
  and (@EstadoDestino in (select value from string_split(EstadoDestinoLista, ','))       or (RTRIM(EstadoDestinoLista) = '*'))
  and (@Operacao in (select value from string_split(OperacaoLista, ','))                 or (RTRIM(OperacaoLista) = '*'))
  and (@TipoProduto in (select value from string_split(TipoProdutoLista, ','))           or (RTRIM(TipoProdutoLista) = '*'))
  and (@Produto in (select value from string_split(ProdutoLista, ','))                   or (RTRIM(ProdutoLista) = '*'))
  and (@Natureza in (select value from string_split(NaturezaLista, ','))                 or (RTRIM(NaturezaLista) = '*'))
  and (@Cest in (select value from string_split(CestLista, ','))                         or (RTRIM(CestLista) = '*'))
  and (@PerfilAgente in (select value from string_split(PerfilAgenteLista, ','))         or (RTRIM(PerfilAgenteLista) = '*'))
  and (@TipoContribuinte in (select value from string_split(TipoContribuinteLista, ',')) or (RTRIM(TipoContribuinteLista) = '*'))
  and (@Convenio in (select value from string_split(ConvenioLista, ','))                 or (RTRIM(ConvenioLista) in ('*', '')))
  and (@FlagDentro in (select value from string_split(FlagDentroLista, ','))             or (RTRIM(FlagDentroLista) = '*'))
order by RegrasCFOP.Ordem, RegrasCFOP.Codigo ";

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                try
                {
                    command.CommandText = query;
                    command.Parameters.Add(new SqlParameter("@Fato", regra.Fato.Trim()));
                    command.Parameters.Add(new SqlParameter("@Agente", regra.Agente.Trim()));
                    command.Parameters.Add(new SqlParameter("@TipoNota", regra.TipoNota.Trim()));
                    command.Parameters.Add(new SqlParameter("@GrupoImposto", regra.CodGrupoImposto.Trim()));
                    command.Parameters.Add(new SqlParameter("@CodTributacao", regra.CodTributacao.Trim()));
                    command.Parameters.Add(new SqlParameter("@NCM", regra.NCM.Trim()));
                    command.Parameters.Add(new SqlParameter("@Filial", regra.Filial.Trim()));
                    command.Parameters.Add(new SqlParameter("@EstadoOrigem", regra.EstadoOrigem.Trim()));
                    command.Parameters.Add(new SqlParameter("@EstadoDestino", regra.EstadoDestino.Trim()));
                    command.Parameters.Add(new SqlParameter("@Operacao", regra.Operacao.Trim()));
                    command.Parameters.Add(new SqlParameter("@TipoProduto", regra.TipoProduto.Trim()));
                    command.Parameters.Add(new SqlParameter("@Produto", regra.Produto.Trim()));
                    command.Parameters.Add(new SqlParameter("@Natureza", regra.Natureza.Trim()));
                    command.Parameters.Add(new SqlParameter("@Cest", regra.Cest.Trim()));
                    command.Parameters.Add(new SqlParameter("@PerfilAgente", regra.PerfilAgente.Trim()));
                    command.Parameters.Add(new SqlParameter("@TipoContribuinte", regra.TipoContribuinte.Trim()));
                    // Convenio is the only field coalesced here, since a caller-built key may
                    // leave it null.
                    command.Parameters.Add(new SqlParameter("@Convenio", (regra.Convenio ?? "").Trim()));
                    command.Parameters.Add(new SqlParameter("@FlagDentro", regra.FlagDentro.Trim()));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // top 1 yields at most one row. The first Read either fills the key and
                        // returns true, or the loop ends and the method falls through to false.
                        while (reader.Read())
                        {
                            regra.Codigo = reader["Codigo"].ToString().Trim();
                            regra.CFOP.Codigo = reader["CFOP"].ToString().Trim();
                            regra.CFOPContraPartida.Codigo = reader["CFOPContraPartida"].ToString().Trim();
                            return true;
                        }
                    }
                }
                catch (Exception erro)
                {
                    // Wraps any failure, including a NullReferenceException from trimming a null
                    // field, and keeps only the inner message.
                    throw new Exception("RegraCFOPDAL - Falha na integração de regra de CFOP. \n" + erro.Message);
                }
            }
            return false;
        }
    }
}
