/*
 * Reads and writes three tables: MVXMLConsultas keeps the last query status per NSU,
 * MVXMLManifestacoes keeps the document rows to be manifested, and DfesEventosManifestacao keeps
 * the manifestation events per document key. Each method opens its own SqlConnection from
 * RegraNegocio.Conexao, so no connection or transaction is shared between calls. Writes run inside
 * a transaction that is committed only after every statement has succeeded. Listing builds its
 * base SQL in ListarMVXMLManifestacoes, then FiltraQueryDfeSManifestar appends filters, ordering
 * and paging before the command runs. The Consiste methods check a DfesConsulta and return
 * accumulated error text instead of throwing.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using Modelo.Fiscal;
using Modelo.Pesquisa;
using Modelo._Util;
using Persistencia._Util;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Persistencia.Fiscal
{
    /// <summary>
    /// Static data-access class with no fields, so calls share no state other than the database
    /// they write to.
    /// </summary>
    public class MVXMLManifestacoesDAL
    {
        public static bool IncluirUltimaConsulta(DfesConsulta ultimaConsulta)
        {
            string query = $@"UPDATE MVXMLConsultas SET
    CNPJ = @CNPJ,
    Data = @Data,
    StatusUltConsulta = @StatusUltConsulta
WHERE NSU = @NSU
IF @@rowcount = 0
BEGIN
	INSERT INTO MVXMLConsultas (
		NSU,
		CNPJ,
		Data,
		StatusUltConsulta
	)
	VALUES(
		@NSU,
		@CNPJ,
		@Data,
		@StatusUltConsulta
	)
END";
            try
            {
                using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
                {
                    cnn.Open();
                    // Disposing an uncommitted SqlTransaction rolls it back, so an exception from
                    // ExecuteNonQuery leaves the table unchanged.
                    using (SqlTransaction trans = cnn.BeginTransaction())
                    {
                        using (SqlCommand cmd = cnn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandText = query;
                            cmd.Parameters.Add(new SqlParameter("@NSU", ultimaConsulta.NSU));
                            cmd.Parameters.Add(new SqlParameter("@CNPJ", ultimaConsulta.CNPJ));
                            cmd.Parameters.Add(new SqlParameter("@Data", ultimaConsulta.Data));
                            cmd.Parameters.Add(new SqlParameter("@StatusUltConsulta", ultimaConsulta.StatusUltConsulta));
                            cmd.ExecuteNonQuery();
                            trans.Commit();
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método IncluirUltimaConsulta." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Returns the newest row for the CNPJ by Data. When no row matches, it still returns a new
        /// DfesConsulta with none of its setters called, so CNPJ is not filled in, and callers
        /// cannot test for null to detect "no previous query".
        /// </summary>
        public static DfesConsulta LerUltimaConsulta(string cnpj)
        {
            string query = $@"SELECT Top 1 
    NSU,
    Data,
    StatusUltConsulta
FROM MVXMLConsultas
WHERE 
    CNPJ = @CNPJ
ORDER BY Data DESC";
            DfesConsulta consulta = new();
            try
            {
                using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    cmd.Connection = cnn;
                    cmd.CommandText = query;
                    cmd.Parameters.Add(new SqlParameter("@CNPJ", cnpj));
                    cnn.Open();
                    // CloseConnection closes the connection when the reader closes, in addition to
                    // the using blocks that dispose it.
                    using (SqlDataReader dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
                    {
                        if (dr == null)
                            return null;

                        // TOP 1 limits this loop to at most one pass. The CNPJ comes from the
                        // argument, because the SELECT list does not include the column.
                        while (dr.Read())
                        {
                            consulta.InsereCNPJ(cnpj);
                            consulta.InsereData(dr["Data"]);
                            consulta.InsereNSU(dr["NSU"]);
                            consulta.InsereStatusUltimaConsulta(dr["StatusUltConsulta"]);
                        }
                    }
                }
                return consulta;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método LerUltimaConsulta." + Environment.NewLine + ex.Message);
            }
        }
        /// <summary>
        /// Upserts every item of the list by NSU inside one transaction, reusing a single command.
        /// An empty list commits nothing and returns true. If any item fails, Commit is never
        /// reached, so the rows written earlier in the same call are rolled back together with it.
        /// </summary>
        public static bool IncluirMVXMLManifestacoes(List<DfeManifestar> listaDfes)
        {
            string query = $@"UPDATE MVXMLManifestacoes SET
        Chave = @Chave,
        Tipo = @Tipo,
        FilialCNPJ = @FilialCNPJ,
        Emissor = @Emissor,
        EmissorCNPJ = @EmissorCNPJ,
        EmissorIE = @EmissorIE,
        Emissao = @Emissao,
        Valor = @Valor,
        IDXML = @IDXML,
        Evento = @Evento,
        DataConsulta = @DataConsulta
    WHERE
        NSU = @NSU

IF @@rowcount = 0
BEGIN
    INSERT INTO MVXMLManifestacoes (
        NSU,
        Chave,
        Tipo,
        FilialCNPJ,
        Emissor,
        EmissorCNPJ,
        EmissorIE,
        Emissao,
        Valor,
        IDXML,
        Evento,
        DataConsulta
    )
    VALUES (
        @NSU,
        @Chave,
        @Tipo,
        @FilialCNPJ,
        @Emissor,
        @EmissorCNPJ,
        @EmissorIE,
        @Emissao,
        @Valor,
        @IDXML,
        @Evento,
        @DataConsulta
    )
END";
            try
            {
                using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
                {
                    cnn.Open();
                    using (SqlTransaction trans = cnn.BeginTransaction())
                    {
                        using (SqlCommand cmd = cnn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            for (int i = 0; i < listaDfes.Count; i++)
                            {
                                DfeManifestar dfe = listaDfes[i];
                                cmd.CommandText = query;
                                // The same SqlCommand is reused on every pass, so the previous
                                // item's parameters must be removed. Without this, a second @NSU
                                // and the other names would be added alongside the first ones.
                                cmd.Parameters.Clear();
                                cmd.Parameters.Add(new SqlParameter("@NSU", dfe.NSU));
                                // Text fields are trimmed before saving, and null is sent as
                                // DBNull.Value.
                                cmd.Parameters.Add(new SqlParameter("@Chave", (object)dfe.Chave?.Trim() ?? DBNull.Value));
                                // Tipo, Emissao, Valor, IdXml and DataConsulta are passed as they
                                // are, without trimming or the DBNull conversion used for the text
                                // fields.
                                cmd.Parameters.Add(new SqlParameter("@Tipo", dfe.Tipo));
                                cmd.Parameters.Add(new SqlParameter("@FilialCNPJ", (object)dfe.FilialCNPJ?.Trim() ?? DBNull.Value));
                                cmd.Parameters.Add(new SqlParameter("@Emissor", (object)dfe.Emissor?.Trim() ?? DBNull.Value));
                                cmd.Parameters.Add(new SqlParameter("@EmissorCNPJ", (object)dfe.EmissorCNPJ?.Trim() ?? DBNull.Value));
                                cmd.Parameters.Add(new SqlParameter("@EmissorIE", (object)dfe.EmissorIE?.Trim() ?? DBNull.Value));
                                cmd.Parameters.Add(new SqlParameter("@Emissao", dfe.Emissao));
                                cmd.Parameters.Add(new SqlParameter("@Valor", dfe.Valor));
                                cmd.Parameters.Add(new SqlParameter("@IDXML", dfe.IdXml));
                                cmd.Parameters.Add(new SqlParameter("@Evento", (object)dfe.Evento?.Trim() ?? DBNull.Value));
                                cmd.Parameters.Add(new SqlParameter("@DataConsulta", dfe.DataConsulta));
                                cmd.ExecuteNonQuery();
                            }
                            trans.Commit();
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método IncluirMVXMLManifestacoes." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Builds one row per manifestation record with five extra columns. Each column is the
        /// Evento of the first MVXML row for the same Chave and the selected branch (Filial), or
        /// NULL when there is none. The setters receive these values directly, so an event that was
        /// never recorded reaches the model as DBNull. With no filters, every record is returned
        /// and the branch parameter is an empty string.
        /// </summary>
        public static List<DfeManifestar> ListarMVXMLManifestacoes(ParametrosPesquisaMVXMLManifestacoes filtros = null)
        {
            // Only the first value of FilialCodigo is used. It scopes the MVXML subqueries, not
            // the MVXMLManifestacoes rows themselves.
            string filial = filtros?.FilialCodigo?.Valores[0] ?? "";
            string query = $@"SELECT DISTINCT 
    MVXMLManifestacoes.NSU,
    MVXMLManifestacoes.Chave,
    (SELECT TOP 1 MVXML.Evento
		FROM MVXML
		WHERE (MVXML.Evento = 'XML' 
                OR MVXML.Evento = 'Cte')
			AND MVXML.ChaveNFe = MVXMLManifestacoes.Chave
            AND MVXML.Filial = @FilialMVXML) as XmlBaixado,
    (SELECT TOP 1 MVXML.Evento
		FROM MVXML
		WHERE MVXML.Evento = '210200' -- confirmacao (recebimento)
			AND MVXML.ChaveNFe = MVXMLManifestacoes.Chave
            AND MVXML.Filial = @FilialMVXML) AS ManifestadoConfirmacao,
    (SELECT TOP 1 MVXML.Evento
		FROM MVXML
		WHERE MVXML.Evento = '210210' -- ciencia
			AND MVXML.ChaveNFe = MVXMLManifestacoes.Chave
            AND MVXML.Filial = @FilialMVXML) AS ManifestadoCiencia,
    (SELECT TOP 1 MVXML.Evento
		FROM MVXML
		WHERE MVXML.Evento = '210220' -- desconhecimento
			AND MVXML.ChaveNFe = MVXMLManifestacoes.Chave
            AND MVXML.Filial = @FilialMVXML) AS ManifestadoDesconhecimento,
    (SELECT TOP 1 MVXML.Evento
		FROM MVXML
		WHERE MVXML.Evento = '210240' -- nao realizada
			AND MVXML.ChaveNFe = MVXMLManifestacoes.Chave
            AND MVXML.Filial = @FilialMVXML) AS ManifestadoNaoRealizada,
    MVXMLManifestacoes.Tipo,
    MVXMLManifestacoes.FilialCNPJ,
    MVXMLManifestacoes.Emissor,
    MVXMLManifestacoes.EmissorCNPJ,
    MVXMLManifestacoes.EmissorIE,
    MVXMLManifestacoes.Emissao,
    MVXMLManifestacoes.Valor,
    MVXMLManifestacoes.Evento,
    MVXMLManifestacoes.IdXML,
    MVXMLManifestacoes.DataConsulta
FROM MVXMLManifestacoes
--LEFT JOIN MVXML on MVXML.ChaveNFe = MVXMLManifestacoes.Chave
WHERE 1=1";
            // The base query ends with WHERE 1=1, so the filters that FiltraQueryDfeSManifestar
            // appends with the "and" connector always follow an existing condition.
            List<DfeManifestar> dados = new List<DfeManifestar>();
            try
            {
                using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = query;
                    cmd.Parameters.Add(new SqlParameter("@FilialMVXML", filial));
                    // The filters, ORDER BY and paging are added to CommandText here, before the
                    // connection opens. An ArgumentException raised for a bad ordering is caught
                    // below and rethrown as a plain Exception.
                    FiltraQueryDfeSManifestar(cmd, filtros);
                    cnn.Open();
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr == null)
                            return new List<DfeManifestar>();

                        while (dr.Read())
                        {
                            DfeManifestar dfe = new DfeManifestar();
                            dfe.InsereNSU(dr["NSU"]);
                            dfe.InsereChave(dr["Chave"]);
                            dfe.InsereTipo(dr["Tipo"]);
                            dfe.InsereFilialCNPJ(dr["FilialCNPJ"]);
                            dfe.InsereEmissor(dr["Emissor"]);
                            dfe.InsereEmissorCNPJ(dr["EmissorCNPJ"]);
                            dfe.InsereEmissorIE(dr["EmissorIE"]);
                            dfe.InsereEmissao(dr["Emissao"]);
                            dfe.InsereValor(dr["Valor"]);
                            dfe.InsereDataConsulta(dr["DataConsulta"]);
                            dfe.InsereManifestadoRecebimento(dr["ManifestadoConfirmacao"]);
                            dfe.InsereManifestadoCiencia(dr["ManifestadoCiencia"]);
                            dfe.InsereManifestadoDesconhecimento(dr["ManifestadoDesconhecimento"]);
                            dfe.InsereManifestadoNaoRealizada(dr["ManifestadoNaoRealizada"]);
                            dfe.InsereXmlBaixado(dr["XmlBaixado"]);
                            dfe.InsereEvento(dr["Evento"]);
                            dfe.InsereIdXml(dr["IdXML"]);
                            dados.Add(dfe);
                        }
                    }
                }
                return dados;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método ListarMVXMLManifestacoes." + Environment.NewLine + ex.Message);
            }
        }
        /// <summary>
        /// Appends conditions, ordering and paging to the command's SQL in that order, and returns
        /// the same command it was given. The order matters: ORDER BY has to come after every WHERE
        /// condition, and paging is applied last to the finished text. A null parameter object
        /// leaves the command untouched.
        /// </summary>
        public static SqlCommand FiltraQueryDfeSManifestar(SqlCommand command, ParametrosPesquisaMVXMLManifestacoes parametros)
        {
            if (parametros is null)
                return command;

            UtilPersistencia.FiltraQuery("MVXMLManifestacoes.Chave", parametros.Chave, command, "and");
            UtilPersistencia.FiltraQuery("MVXMLManifestacoes.FilialCNPJ", parametros.FilialCNPJ, command, "and");
            UtilPersistencia.FiltraQuery("MVXMLManifestacoes.Emissao", parametros.DataEmissao, command, "and");
            UtilPersistencia.FiltraQuery("MVXMLManifestacoes.DataConsulta", parametros.DataConsulta, command, "and");
            UtilPersistencia.FiltraQuery("MVXMLManifestacoes.Emissor", parametros.EmissorRazaoSocial, command, "and");
            // This condition is joined with "and", like the others, so an emitter-CNPJ value
            // narrows the result together with the filters added before it.
            UtilPersistencia.FiltraQuery("MVXMLManifestacoes.EmissorCNPJ", parametros.EmissorCNPJ, command, "and");
            // Ordenacao is concatenated straight into the SQL, so it is accepted only when
            // OrdenacaoValida approves every term. Blank means no ordering.
            if (!Util.StringVaziaNulaEmBranco(parametros.Ordenacao) && !OrdenacaoValida(parametros.Ordenacao))
                throw new ArgumentException("Ordenação inválida.");
            command.CommandText += Util.StringVaziaNulaEmBranco(parametros.Ordenacao) ? "" : " order by " + parametros.Ordenacao + " ";

            // When paging is on and no ordering was given, MVXMLManifestacoes.Emissao ASC is
            // appended so that the paging helper always receives a query with a defined row order.
            if (parametros.AtivaPaginacao)
            {
                if (Util.StringVaziaNulaEmBranco(parametros.Ordenacao))
                    command.CommandText += " order by MVXMLManifestacoes.Emissao ASC ";
                command.CommandText = UtilPersistencia.InserePaginacaoQuery(command.CommandText, parametros.PaginaAtual, parametros.ItensPorPagina);
            }
            return command;
        }

        /// <summary>
        /// Accepts a comma-separated list of terms, each holding a column and an optional
        /// direction. For example, "MVXMLManifestacoes.Emissao desc, 2" passes because the
        /// direction check ignores case and a bare number is allowed.
        /// </summary>
        private static bool OrdenacaoValida(string ordenacao)
        {
            foreach (string termo in ordenacao.Split(','))
            {
                // Splitting on whitespace yields the column and the optional direction. A trailing
                // comma, as in "Emissao,", leaves an empty term with zero parts, which is
                // rejected. "Emissao DESC X" has three parts and is rejected too.
                string[] partes = termo.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (partes.Length == 0 || partes.Length > 2)
                    return false;
                // The first part must be either digits only, or identifiers made of letters,
                // digits and underscores that do not start with a digit. These may be
                // dot-separated, and each one may be wrapped in square brackets, as in
                // "[MVXMLManifestacoes].[Valor]".
                if (!Regex.IsMatch(partes[0], @"^(\d+|\[?[A-Za-z_][A-Za-z0-9_]*\]?(\.\[?[A-Za-z_][A-Za-z0-9_]*\]?)*)$"))
                    return false;
                if (partes.Length == 2
                    && !partes[1].Equals("ASC", StringComparison.OrdinalIgnoreCase)
                    && !partes[1].Equals("DESC", StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts one event row and does not check whether the row already exists, so repeated
        /// calls with the same Chave and TipoEvento each attempt a new row. It returns true after
        /// the commit. Failures are rethrown as a plain Exception whose message begins with
        /// "IncluirManifestacaoDfe".
        /// </summary>
        public static bool IncluirEventoManifestacaoDfe(DfeEventoManifestacao eventoManifestacao)
        {
            string query = $@"INSERT INTO DfesEventosManifestacao (
        Chave,
        TipoEvento,
        Emissao,
        NumEvento,
        CodRetorno,
        MsgRetorno
    )
    VALUES(
        @Chave,
        @TipoEvento,
        @Emissao,
        @NumEvento,
        @CodRetorno,
        @MsgRetorno
    )";
            try
            {
                using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
                {
                    cnn.Open();
                    using (SqlTransaction trans = cnn.BeginTransaction())
                    {
                        using (SqlCommand cmd = cnn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandText = query;
                            cmd.Parameters.Add(new SqlParameter("@Chave", eventoManifestacao.Chave));
                            cmd.Parameters.Add(new SqlParameter("@TipoEvento", eventoManifestacao.TipoEvento));
                            cmd.Parameters.Add(new SqlParameter("@Emissao", eventoManifestacao.Emissao));
                            cmd.Parameters.Add(new SqlParameter("@NumEvento", eventoManifestacao.NumEvento));
                            cmd.Parameters.Add(new SqlParameter("@CodRetorno", eventoManifestacao.CodRetorno));
                            cmd.Parameters.Add(new SqlParameter("@MsgRetorno", eventoManifestacao.MsgRetorno));
                            cmd.ExecuteNonQuery();

                            trans.Commit();
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método IncluirManifestacaoDfe." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Returns every event recorded for the given document key, oldest Emissao first. It
        /// returns an empty list when the key has no events.
        /// </summary>
        public static List<DfeEventoManifestacao> ListarManifestacoesDfe(string chaveDfe)
        {
            string query = $@"SELECT
    Chave,
    TipoEvento,
    Emissao,
    NumEvento,
    CodRetorno,
    MsgRetorno
FROM DfesEventosManifestacao
WHERE 
    Chave = @Chave
ORDER BY Emissao ASC";
            List<DfeEventoManifestacao> dados = new List<DfeEventoManifestacao>();
            try
            {
                using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    cmd.Connection = cnn;
                    cmd.CommandText = query;
                    cmd.Parameters.Add(new SqlParameter("@Chave", chaveDfe));
                    cnn.Open();
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr == null)
                            return null;

                        while (dr.Read())
                        {
                            DfeEventoManifestacao evento = new DfeEventoManifestacao();
                            evento.InsereChave(dr["Chave"]);
                            evento.InsereTipoEvento(dr["TipoEvento"]);
                            evento.InsereEmissao(dr["Emissao"]);
                            evento.InsereNumEvento(dr["NumEvento"]);
                            evento.InsereCodRetorno(dr["CodRetorno"]);
                            evento.InsereMsgRetorno(dr["MsgRetorno"]);
                            dados.Add(evento);
                        }
                    }
                }
                return dados;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método LerUltimaConsulta." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Runs every check and concatenates their messages. Each message ends with a newline, so
        /// an empty result means the consulta is valid. For example, NSU -1 together with status
        /// "X" produces two lines. A null argument returns its single message, which has no
        /// trailing newline.
        /// </summary>
        public static string Consistir(DfesConsulta consulta)
        {
            string result = "";

            if (consulta == null)
                return "Dados da ultima consulta como nulo.";

            result += ConsisteNSU(consulta.NSU);
            result += ConsisteCNPJ(consulta.CNPJ);
            result += ConsisteData(consulta.Data);
            result += ConsisteStatusUltimaConsulta(consulta.StatusUltConsulta);

            return result;
        }
        /// <summary>
        /// Zero is accepted; only negative NSU values produce a message.
        /// </summary>
        public static string ConsisteNSU(long nsu)
        {
            if (nsu < 0)
                return "NSU não pode ser menor do que zero." + Environment.NewLine;

            return "";
        }

        public static string ConsisteCNPJ(string cnpj)
        {
            if (Util.StringVaziaNulaEmBranco(cnpj))
                return "CNPJ não pode ser nulo ou em branco." + Environment.NewLine;

            return "";
        }

        /// <summary>
        /// DateTime.MinValue is the default of an unset DateTime, so a DfesConsulta whose Data was
        /// never filled in is rejected here.
        /// </summary>
        public static string ConsisteData(DateTime data)
        {
            if (data == DateTime.MinValue)
                return "Data inválida (valor minimo)." + Environment.NewLine;

            return "";
        }

        /// <summary>
        /// Blank is checked first, so null, "" and whitespace get the "nulo ou em branco" message.
        /// Any other value except exactly "S" or "N" gets the second message, including the
        /// lowercase "s".
        /// </summary>
        public static string ConsisteStatusUltimaConsulta(string status)
        {
            if (Util.StringVaziaNulaEmBranco(status))
                return "Status não pode ser nulo ou em branco." + Environment.NewLine;
            else if (status != "S" && status != "N")
                return "O valor de status deve ser S ou N" + Environment.NewLine;

            return "";
        }
    }
}
