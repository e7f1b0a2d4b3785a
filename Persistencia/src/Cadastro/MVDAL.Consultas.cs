/*
 * Runs read-only SQL Server queries against the MV table and the tables around it. The queries
 * collect note ids for a selection, list a panel of notes (with unused numbers when asked), find
 * the next number for a filial and serie, read a note's ChaveNfe, build fiscal text with
 * placeholders filled, count settled accounts, and total quantities on referenced or referencing
 * notes. Each public method opens its own SqlConnection from RegraNegocio.Conexao, except the
 * GetProximoNumero overload that takes a SqlCommand and runs on the caller's command. Errors
 * inside the try blocks are rethrown as a new Exception that carries only the inner message.
 * GetTextoFiscal calls SubstituiInsercoes once its query has returned text.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Contabil;
using Persistencia._Util;
using System;
using System.Collections.Generic;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        /// <summary>
        /// Adds to seqs, without clearing it, the Seq of each MV row whose DataEmissao and
        /// DataEntSai fall in the two ranges on selecao. Only optional list filters on Seq, Filial,
        /// Fato and Operacao are added. The four dates go in as SqlParameters. The list filters are
        /// appended as text built by UtilPersistencia.GetWhere. The method writes back to selecao:
        /// any blank list is replaced by "*" on the caller's object.
        /// </summary>
        public static void GetContabil(IList<int> seqs, ContSelecao selecao)
        {
            // O select sempre deve retornar o "Id" na primeira coluna.
            string SQL = "select \r\n    MV.Seq as Id\r\nfrom MV\r\nwhere DataEmissao between @DataInferior and @DataSuperior\r\n" +
                "  and DataEntSai between @DataChegadaInferior and @DataChegadaSuperior";

            // A blank or whitespace-only list is stored back as "*", so the caller's selecao reads
            // "*" after the call, and "*" means no filter on that column.
            if (selecao.IdsLista.ToString().Trim() == "")
                selecao.IdsLista = "*";

            // Only a list other than "*" adds a condition, so a list of "  " becomes "*" above and
            // leaves the query unfiltered on MV.Seq.
            if (selecao.IdsLista.ToString().Trim() != "*")
                SQL += UtilPersistencia.GetWhere("MV.Seq", selecao.IdsLista);

            if (selecao.FiliaisLista.ToString().Trim() == "")
                selecao.FiliaisLista = "*";

            // Same blank-to-"*" rule as the id list, here for the filial column.
            if (selecao.FiliaisLista.ToString().Trim() != "*")
                SQL += UtilPersistencia.GetWhere("MV.Filial", selecao.FiliaisLista);

            if (selecao.FatosLista.ToString().Trim() == "")
                selecao.FatosLista = "*";

            // Same rule for the Fato column.
            if (selecao.FatosLista.ToString().Trim() != "*")
                SQL += UtilPersistencia.GetWhere("MV.Fato", selecao.FatosLista);

            if (selecao.OperacoesLista.ToString().Trim() == "")
                selecao.OperacoesLista = "*";

            // Same rule for the Operacao column, the last of the list filters.
            if (selecao.OperacoesLista.ToString().Trim() != "*")
                SQL += UtilPersistencia.GetWhere("MV.Operacao", selecao.OperacoesLista);

            try
            {
                using (var Conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    Conn.Open();

                    SqlCommand Comando = Conn.CreateCommand();
                    Comando.Connection = Conn;
                    Comando.CommandText = SQL;
                    Comando.Parameters.Clear();
                    // Both ends are bound as given, and SQL between includes both bounds, so any
                    // time part on the upper date decides whether that day's later rows match.
                    Comando.Parameters.Add(new SqlParameter("@DataInferior", selecao.DataInferior));
                    Comando.Parameters.Add(new SqlParameter("@DataSuperior", selecao.DataSuperior));
                    Comando.Parameters.Add(new SqlParameter("@DataChegadaInferior", selecao.DataChegadaInferior));
                    Comando.Parameters.Add(new SqlParameter("@DataChegadaSuperior", selecao.DataChegadaSuperior));

                    using (SqlDataReader DR = Comando.ExecuteReader())
                    {
                        while (DR.Read())
                        {
                            // Id is read through its text form, so a NULL Seq would give "" and
                            // int.Parse would throw, which the catch below turns into the MVDAL
                            // message.
                            seqs.Add(int.Parse(DR["Id"].ToString()));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only e.Message is copied into the new exception; the original exception is not
                // attached as the inner exception.
                throw new Exception("MVDAL - Falha leitura de coleção para contabilização.\n" + e.Message + "\n");
            }
        }

        /// <summary>
        /// Fills lista with one NotaPainelNota per row of a query that can union real notes with
        /// unused-number records, and returns "" when it finishes. Failures throw instead of
        /// returning a message. Blank or "*" lists add no filter, and painel is never modified,
        /// unlike selecao in GetContabil. The emission range goes into the SQL as literal text, not
        /// as parameters.
        /// </summary>
        public static string GetPainel(NotaPainel painel, List<NotaPainelNota> lista)
        {
            string SQL = "";

            try
            {
                // Clifor is resolved by Fato: SAI and ENT read the Clifor table through MVClifor,
                // SIN and EIN read CCustos, STF and ETF read Filiais through MVTransferencias, and
                // any other Fato gives '-'. Vendedor is filled only for SAI and ENT. Status N and
                // C become Normal and Cancel, and other codes pass through. Evolucao comes from
                // the MVXML row with the highest Id for the note. Pedido and the two carga columns
                // fall back to 0 when nothing is linked. The ReadUncommitted hints read without
                // waiting on locks. "where Seq > 0" lets each later filter be appended.
                SQL += " select \r\n  MV.Seq as 'Id', \r\n  MV.Filial, \r\n  MV.Serie, \r\n  MV.Numero, \r\n  Fato,\r\n  (select (rtrim(Nome) + ' ' + rtrim(Codigo)) from Operacoes where Codigo = MV.Operacao) as Operacao,\r\n  case \r\n      when Fato = 'SAI' then (select (rtrim(Nome) + ' ' + rtrim(Codigo)) from Clifor where Codigo = MVClifor.Clifor)\r\n      when Fato = 'ENT' then (select (rtrim(Nome) + ' ' + rtrim(Codigo)) from Clifor where Codigo = MVClifor.Clifor)\r\n      when Fato = 'SIN' then (select (rtrim(Nome) + ' ' + rtrim(Codigo)) from CCustos where Codigo = MV.CCusto)\r\n      when Fato = 'EIN' then (select (rtrim(Nome) + ' ' + rtrim(Codigo)) from CCustos where Codigo = MV.CCusto)\r\n      when Fato = 'STF' then (select (rtrim(Nome) + ' ' + rtrim(Codigo)) from Filiais where Codigo = MVTransferencias.Filial)\r\n      when Fato = 'ETF' then (select (rtrim(Nome) + ' ' + rtrim(Codigo)) from Filiais where Codigo = MVTransferencias.Filial)\r\n      else '-'\r\n      end as Clifor,\r\n  case \r\n      when Fato = 'SAI' then (select (rtrim(Nome) + ' ' + rtrim(Codigo)) from Vendedores where Codigo = MVClifor.Vendedor)\r\n      when Fato = 'ENT' then (select (rtrim(Nome) + ' ' + rtrim(Codigo)) from Vendedores where Codigo = MVClifor.Vendedor)\r\n      else '-'\r\n      end as Vendedor,\r\n  EspecieNota, \r\n  DataEmissao as Emissao, \r\n  case\r\n    when MV.Status = 'N' then 'Normal'\r\n    when MV.Status = 'C' then 'Cancel'\r\n  else MV.Status \r\n  end as Status, \r\n  coalesce(ChaveNfe, '') as Chave,\r\n  coalesce(ProtocoloNfe, '') as Protocolo, \r\n  Valor , \r\n  NFeFormaEmissao, \r\n  StatusMotivo,\r\n  coalesce((select MVXML.Evolucao\r\n              from MVXML(ReadUncommitted)\r\n             where MVXML.Id = (select max(MVXML.Id)\r\n                                 from MVXML(ReadUncommitted)\r\n                                where MVXML.IdNota = MV.Seq)\r\n  ), '') as Evolucao,\r\n  Tic,\r\n  coalesce((select top 1 PedidosItens.Pedido \r\n              from PedidosItens(ReadUncommitted), MVItens(ReadUncommitted)\r\n             where MVItens.SeqNota = MV.Seq\r\n               and PedidosItens.Seq = MVItens.PedidoItem), 0) as Pedido,\r\n  coalesce((select top 1 Cargas.Id \r\n              from Cargas(ReadUncommitted), CargasNotas(ReadUncommitted)\r\n             where CargasNotas.Carga = Cargas.Id\r\n               and CargasNotas.Nota = MV.Seq), 0) as CargaNota,\r\n  coalesce((select top 1 Cargas.Id \r\n              from Cargas(ReadUncommitted), CargasPedidos(ReadUncommitted)\r\n             where CargasPedidos.Carga = Cargas.Id\r\n               and CargasPedidos.Nota = MV.Seq), 0) as CargaPedido\r\n  from MV (ReadUncommitted)\r\n       left join MVClifor(ReadUncommitted) \r\n             on MVClifor.SeqNota = MV.Seq \r\n       left join MVTransferencias(ReadUncommitted) \r\n             on MVTransferencias.SeqNota = MV.Seq \r\n  where Seq > 0";

                // The lower bound is the bare day (midnight), and the upper bound adds 23:59:59,
                // so every note emitted during the last day of the range is included.
                SQL += " and MV.DataEmissao between '" + painel.EmissaoInf.ToString("yyyyMMdd") + "' and '" + painel.EmissaoSup.ToString("yyyyMMdd 23:59:59") + "' ";

                // Here blank and "*" both skip the filter, and the list is left unchanged on
                // painel.
                if (painel.IdsLista.ToString().Trim() != ""
                    && painel.IdsLista.ToString().Trim() != "*")
                    SQL += UtilPersistencia.GetWhere("MV.Seq", painel.IdsLista);

                if (painel.NumerosLista.ToString().Trim() != ""
                    && painel.NumerosLista.ToString().Trim() != "*")
                    SQL += UtilPersistencia.GetWhere("MV.Numero", painel.NumerosLista);

                if (painel.FiliaisLista.ToString().Trim() != ""
                    && painel.FiliaisLista.ToString().Trim() != "*")
                    SQL += UtilPersistencia.GetWhere("MV.Filial", painel.FiliaisLista.ToString());

                if (painel.SeriesLista.ToString().Trim() != ""
                    && painel.SeriesLista.ToString().Trim() != "*")
                    SQL += UtilPersistencia.GetWhere("MV.Serie", painel.SeriesLista.ToString());

                // This filter targets the left-joined MVClifor column rather than a column of MV
                // itself.
                if (painel.CliforsLista.ToString().Trim() != ""
                    && painel.CliforsLista.ToString().Trim() != "*")
                    SQL += UtilPersistencia.GetWhere("MVClifor.Clifor", painel.CliforsLista.ToString());

                if (painel.FatosLista.ToString().Trim() != ""
                    && painel.FatosLista.ToString().Trim() != "*")
                    SQL += UtilPersistencia.GetWhere("MV.Fato", painel.FatosLista.ToString());

                if (painel.OperacoesLista.ToString().Trim() != ""
                    && painel.OperacoesLista.ToString().Trim() != "*")
                    SQL += UtilPersistencia.GetWhere("MV.Operacao", painel.OperacoesLista.ToString());

                if (painel.StatusLista.ToString().Trim() != ""
                    && painel.StatusLista.ToString().Trim() != "*")
                    SQL += UtilPersistencia.GetWhere("MV.Status", painel.StatusLista.ToString());

                if (painel.CCustosLista.ToString().Trim() != ""
                    && painel.CCustosLista.ToString().Trim() != "*")
                    SQL += UtilPersistencia.GetWhere("MV.CCusto", painel.CCustosLista.ToString());

                // Inclusão das inutilizações:
                if (painel.Inutilizadas == true)
                {
                    // Appends the MVInutilizacoes rows with union all, which matches columns by
                    // position. The 21 columns here line up with the 21 of the first select, and
                    // the names come from the first select. The trailing literals 'I', 'Inut',
                    // '0', '0', '0' fill Evolucao, Tic, Pedido, CargaNota and CargaPedido. So each
                    // unused-number row gets Id 0 and Status 'Inut', and the reader below maps
                    // Evolucao 'I' to "Inutilizada".
                    SQL += "union all\r\n\r\nselect \r\n     0 as 'Id',\r\n     Filial, \r\n     Serie, \r\n     Numero, \r\n     Operacao as Fato, \r\n     'Inutlização' as Operacao,\r\n     Justificativa as CliFor,\r\n     '' as Vendedor,\r\n     Modelo as EspecieNota, \r\n     Data as Emissao,\r\n     'Inut' as Status,\r\n     '' as Chave,\r\n     Protocolo as Protocolo,\r\n     0 as Valor, \r\n     'N' as NFeFormaEmissao, \r\n    'I' as StatusMotivo,\r\n    'I',\r\n    'Inut',\r\n    '0',\r\n    '0',\r\n    '0'\r\nfrom MVInutilizacoes(ReadUncommitted)";

                    // This where clause applies only to the second select. The filters above stay
                    // attached to the first select.
                    SQL += " where MVInutilizacoes.Data between '" + painel.EmissaoInf.ToString("yyyyMMdd") + "' and '" + painel.EmissaoSup.ToString("yyyyMMdd  23:59:59") + "' ";

                    // Only the number, filial and serie lists restrict unused numbers. Ids,
                    // clifors, fatos, operations, status and cost-centre lists do not reach this
                    // part of the union.
                    if (painel.NumerosLista.ToString().Trim() != ""
                        && painel.NumerosLista.ToString().Trim() != "*")
                        SQL += UtilPersistencia.GetWhere("MVInutilizacoes.Numero", painel.NumerosLista);

                    if (painel.FiliaisLista.ToString().Trim() != ""
                        && painel.FiliaisLista.ToString().Trim() != "*")
                        SQL += UtilPersistencia.GetWhere("MVInutilizacoes.Filial", painel.FiliaisLista.ToString());

                    if (painel.SeriesLista.ToString().Trim() != ""
                        && painel.SeriesLista.ToString().Trim() != "*")
                        SQL += UtilPersistencia.GetWhere("MVInutilizacoes.Serie", painel.SeriesLista.ToString());
                }

                // Positional ordering over the whole union result: Filial, Serie, Numero, then Id.
                // An unused number (Id 0) therefore sorts ahead of a note with the same filial,
                // serie and number.
                SQL += " order by 2, 3, 4, 1 ";

                using (var Conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    Conn.Open();

                    SqlCommand Comando = Conn.CreateCommand();
                    Comando.Connection = Conn;

                    Comando.CommandText = SQL;

                    using (SqlDataReader DR = Comando.ExecuteReader())
                    {
                        while (DR.Read())
                        {
                            NotaPainelNota notaPainelNota = new NotaPainelNota();

                            // Unused-number rows arrive with Id 0 from the union.
                            notaPainelNota.Id = int.Parse(DR["Id"].ToString());
                            notaPainelNota.IdFilial = DR["Filial"].ToString().Trim();
                            notaPainelNota.IdSerie = DR["Serie"].ToString().Trim();
                            notaPainelNota.Numero = int.Parse(DR["Numero"].ToString());
                            notaPainelNota.Fato = DR["Fato"].ToString().Trim();
                            // The query returns only the combined "Nome Codigo" text, so
                            // IdOperacao and NomeOperacao both receive that same string. The same
                            // happens for IdClifor and NomeClifor below.
                            notaPainelNota.IdOperacao = DR["Operacao"].ToString().Trim();
                            notaPainelNota.NomeOperacao = DR["Operacao"].ToString().Trim();
                            notaPainelNota.Status = DR["Status"].ToString().Trim();
                            notaPainelNota.IdClifor = DR["Clifor"].ToString().Trim();
                            notaPainelNota.NomeClifor = DR["Clifor"].ToString().Trim();
                            notaPainelNota.IdEspecie = DR["EspecieNota"].ToString().Trim();
                            // Date and value are parsed from their text form, so the round trip
                            // depends on the current culture's formats.
                            notaPainelNota.Emissao = DateTime.Parse(DR["Emissao"].ToString());
                            notaPainelNota.Valor = decimal.Parse(DR["Valor"].ToString());
                            notaPainelNota.Chave = DR["Chave"].ToString();
                            notaPainelNota.NomeVendedor = DR["Vendedor"].ToString();
                            notaPainelNota.Evolucao = DR["Evolucao"].ToString();
                            notaPainelNota.EvolucaoNome = "";
                            if (notaPainelNota.Evolucao == "A")
                                notaPainelNota.EvolucaoNome = "A Processar";
                            if (notaPainelNota.Evolucao == "P")
                                notaPainelNota.EvolucaoNome = "Processado";
                            if (notaPainelNota.Evolucao == "F")
                                notaPainelNota.EvolucaoNome = "Falha";
                            if (notaPainelNota.Evolucao == "I")
                                notaPainelNota.EvolucaoNome = "Inutilizada";
                            notaPainelNota.Tic = DR["Tic"].ToString();
                            // Pedido is 0 when no PedidosItens link exists, through coalesce. For
                            // unused numbers it comes from the literal '0'.
                            notaPainelNota.IdPedido = int.Parse(DR["Pedido"].ToString());
                            notaPainelNota.IdCarga = int.Parse(DR["CargaNota"].ToString());
                            // The carga linked to the note wins; the pedido-linked carga is used
                            // only when that one is 0. For example, CargaNota 0 and CargaPedido 12
                            // give IdCarga 12.
                            if (int.Parse(DR["CargaNota"].ToString()) == 0)
                                notaPainelNota.IdCarga = int.Parse(DR["CargaPedido"].ToString());

                            lista.Add(notaPainelNota);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The inner message is appended directly after the period, with no separator.
                throw new Exception("MVDAL - Falha na coleta de painel." + e.Message);
            }

            // Reaching this line means success. Errors never come back as text, because they leave
            // through the exception above.
            return "";
        }

        /// <summary>
        /// Obtem o proximo numero considerando a filial e a serie.
        /// </summary>
        public static void GetProximoNumero(MV mv)
        {
            // Opens its own connection, lets the two-argument overload fill mv.Numero, and
            // disposes the command and connection afterwards.
            using (SqlConnection TCD = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand Comando = TCD.CreateCommand())
                {
                    try
                    {
                        TCD.Open();
                        GetProximoNumero(mv, Comando);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("MVDAL Falha na procura de próximo número de nota (sem command) \n" + e.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Sets mv.Numero to one more than the highest number already emitted (FlagEmissao 'P') for
        /// mv's filial and serie. For example, a highest number of 41 gives 42, and none at all
        /// gives 0 + 1 = 1. The command's connection must already be open. Its CommandText and
        /// Parameters are overwritten, so the caller must not rely on what they held before.
        /// </summary>
        public static void GetProximoNumero(MV mv, SqlCommand command)
        {
            try
            {
                string SQL;

                // ToUpper lets "nfse" or "Nfse" take the service branch. That branch counts
                // NumeroRps from MVServicos, filtered on MVServicos.Serie instead of MV.Serie.
                if (mv.Serie.Especie.ToUpper() == "NFSE")
                {
                    SQL = "select coalesce((max(MVServicos.NumeroRps)), 0) as Numero \r\n" +
                           "from MVServicos inner join MV on MV.Seq = MVServicos.IdNota                            \r\n" +
                           "where MV.Filial = @Filial \r\n" +
                           "and MV.FlagEmissao = 'P' \r\n" +
                           "and MVServicos.Serie = @Serie ";
                }
                else
                {
                    SQL = "select coalesce((max(MV.Numero)), 0) as Numero\r\nfrom MV\r\nwhere MV.Filial = @Filial\r\nand MV.Serie = @Serie\r\nand MV.FlagEmissao = 'P'";
                }

                command.CommandText = SQL;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Filial", mv.Filial.Codigo));
                command.Parameters.Add(new SqlParameter("@Serie", mv.Serie.Codigo));

                // An aggregate without group by returns exactly one row, so the loop body runs
                // once.
                using (SqlDataReader DR = command.ExecuteReader())
                {
                    while (DR.Read())
                    {
                        mv.Numero = int.Parse(DR["Numero"].ToString());
                        mv.Numero += 1;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("MVDAL Falha na procura de próximo número de nota (com command).\n"
                    + e.Message);
            }
        }
        /// <summary>
        /// Same rule as the non-NFSE branch of GetProximoNumero(MV, SqlCommand), but it takes the
        /// filial and serie codes directly and returns the number instead of setting it. Service
        /// series are not treated differently here.
        /// </summary>
        public static int GetProximoNumero(string filial, string serie)
        {
            using (SqlConnection TCD = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand Comando = TCD.CreateCommand())
                {
                    int numero = 0;

                    try
                    {
                        TCD.Open();
                        string SQL = "select coalesce((max(MV.Numero)), 0) as Numero\r\nfrom MV\r\nwhere MV.Filial = @Filial\r\nand MV.Serie = @Serie\r\nand MV.FlagEmissao = 'P'";

                        Comando.CommandText = SQL;
                        Comando.Parameters.Clear();
                        Comando.Parameters.Add(new SqlParameter("@Filial", filial));
                        Comando.Parameters.Add(new SqlParameter("@Serie", serie));

                        using (SqlDataReader DR = Comando.ExecuteReader())
                        {
                            while (DR.Read())
                            {
                                numero = int.Parse(DR["Numero"].ToString());
                                numero++;
                            }
                        }

                        // With coalesce, an empty filial/serie still yields one row with 0, so the
                        // result is at least 1.
                        return numero;
                    }
                    catch (Exception e)
                    {
                        throw new Exception("MVDAL Falha na procura de próxima numeração de nota (com command).\n"
                            + e.Message);
                    }
                }
            }

        }
        /// <summary>
        /// Returns the ChaveNfe of the note with this Seq. The result is "" when no row exists, and
        /// also when the column is NULL, because DBNull converts to an empty string.
        /// </summary>
        public static string GetChaveNFe(int seq)
        {
            string chaveNfe = "";

            using (SqlConnection TCD = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand Comando = TCD.CreateCommand())
                {
                    try
                    {
                        TCD.Open();
                        string SQL = "";
                        SQL += "Select MV.ChaveNfe from MV where MV.Seq = @Seq";

                        Comando.CommandText = SQL;

                        Comando.Parameters.Clear();
                        Comando.Parameters.Add(new SqlParameter("@Seq", seq));

                        using (SqlDataReader DR = Comando.ExecuteReader())
                        {
                            while (DR.Read())
                            {
                                chaveNfe = DR["ChaveNfe"].ToString();
                            }
                        }

                    }
                    catch (Exception e)
                    {
                        throw new Exception("MVDAL Falha ao obter a chave nfe da nota \n" + e.Message);
                    }
                }
            }

            return chaveNfe;
        }

        /// <summary>
        /// Builds the fiscal text for a note from the tax rules on its items. It gathers the
        /// distinct non-empty CodRegra values and loads the distinct Textos linked through
        /// RegrasImpostos.CodTexto. It joins them with "; " and then fills the placeholders through
        /// SubstituiInsercoes. With no rule codes, no connection is opened and "" is returned.
        /// </summary>
        public static string GetTextoFiscal(MV nota)
        {
            string textoFiscal = "";

            HashSet<string> listaTextosFiscais = new HashSet<string>();

            // Prepara todos os impostos para ir no sql.
            foreach (var item in nota.Itens)
            {
                foreach (var imposto in item.Impostos)
                {
                    // The HashSet drops duplicates, so rules R1, R2, R1 on different taxes produce
                    // two entries. A null CodRegra passes this test and is kept.
                    if (imposto.CodRegra != "")
                        listaTextosFiscais.Add(imposto.CodRegra);
                }
            }

            // Prepara para requisição no SQL
            List<string> codigosRegras = new List<string>();
            string listaTextosFiscaisStr = "";
            foreach (var item in listaTextosFiscais)
            {
                // Each code gets its own numbered parameter, so the IN list holds parameter names
                // rather than code text. Two codes give "@Regra0,@Regra1,".
                listaTextosFiscaisStr += "@Regra" + codigosRegras.Count + ",";
                codigosRegras.Add(item);
            }
            // Removes the trailing comma and wraps the list, turning "@Regra0,@Regra1," into
            // "(@Regra0,@Regra1)".
            if (listaTextosFiscaisStr != "")
                listaTextosFiscaisStr = "(" + listaTextosFiscaisStr.Substring(0, listaTextosFiscaisStr.Length - 1) + ")";

            if (listaTextosFiscaisStr != "")
            {
                using (SqlConnection TCD = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand Comando = TCD.CreateCommand())
                    {
                        try
                        {
                            TCD.Open();
                            string SQL = "Select Distinct Textos.Texto from RegrasImpostos inner join Textos on Textos.Codigo = RegrasImpostos.CodTexto where RegrasImpostos.Codigo in " + listaTextosFiscaisStr;

                            Comando.CommandText = SQL;

                            Comando.Parameters.Clear();
                            for (int i = 0; i < codigosRegras.Count; i++)
                                Comando.Parameters.Add(new SqlParameter("@Regra" + i, (object)codigosRegras[i] ?? DBNull.Value));

                            using (SqlDataReader DR = Comando.ExecuteReader())
                            {
                                while (DR.Read())
                                {
                                    // Each text is trimmed and followed by "; ", so a non-empty
                                    // result always ends with "; ". The query has no order by, so
                                    // the order of the texts is not fixed.
                                    textoFiscal = textoFiscal + DR["Texto"].ToString().Trim() + "; ";
                                }
                            }

                        }
                        catch (Exception e)
                        {
                            throw new Exception("MVDAL Falha ao obter texto fiscal da nota \n" + e.Message);
                        }
                    }
                }

                // Runs outside the try above, so an exception from the substitution, such as a
                // missing Agente or Vendedor, propagates without the MVDAL wrapper.
                textoFiscal = SubstituiInsercoes(textoFiscal, nota);
            }


            return textoFiscal;
        }

        /// <summary>
        /// Totals base and value per tax code over every item, then replaces fixed "#nn" markers in
        /// the text with note fields and those totals. Replace is literal, so "#01" and "#10" are
        /// distinct markers. Numbers are written with decimal.ToString in the current culture.
        /// </summary>
        private static string SubstituiInsercoes(string textoFiscal, MV nota)
        {
            if (textoFiscal == "")
                return textoFiscal;

            decimal ipiBase = 0;
            decimal ipi = 0;
            decimal icmsBase = 0;
            decimal icms = 0;
            decimal icmsAliquota = 0;
            decimal icmrBase = 0;
            decimal icmr = 0;
            decimal pisBase = 0;
            decimal pis = 0;
            decimal cofinsBase = 0;
            decimal cofins = 0;
            decimal simplesBase = 0;
            decimal simples = 0;
            decimal simplesAliquota = 0;

            foreach (var item in nota.Itens)
            {
                foreach (var imposto in item.Impostos)
                {
                    if (imposto.CodImposto == "SIMPLES")
                    {
                        // SIMPLES counts only CST 101 or 201, after trimming. The rate kept is the
                        // one from the last such tax seen, not an average.
                        if (imposto.CodCST.Trim() == "101" || imposto.CodCST.Trim() == "201")
                        {
                            simplesBase += imposto.VrBase;
                            simples += imposto.Valor;
                            simplesAliquota = imposto.Aliquota;
                        }
                    }
                    else if (imposto.CodImposto == "ICMS")
                    {
                        icmsBase += imposto.VrBase;
                        icms += imposto.Valor;
                        // Totals add across items, but the rate keeps the last positive one. For
                        // example, ICMS of base 100/value 18/rate 18 and base 50/value 9/rate 0
                        // gives base 150, value 27 and rate 18.
                        if (imposto.Aliquota > 0)
                            icmsAliquota = imposto.Aliquota;
                    }
                    else if (imposto.CodImposto == "ICMR")
                    {
                        icmrBase += imposto.VrBase;
                        icmr += imposto.Valor;
                    }
                    else if (imposto.CodImposto == "IPI")
                    {
                        ipiBase += imposto.VrBase;
                        ipi += imposto.Valor;
                    }
                    else if (imposto.CodImposto == "PIS")
                    {
                        pisBase += imposto.VrBase;
                        pis += imposto.Valor;
                    }
                    else if (imposto.CodImposto == "COFINS")
                    {
                        cofinsBase += imposto.VrBase;
                        cofins += imposto.Valor;
                    }
                }
            }

            // Substitui a string das inserções:
            textoFiscal = textoFiscal.Replace("#01", nota.Numero.ToString());
            textoFiscal = textoFiscal.Replace("#02", nota.DataEmissao.ToString("dd/MM/yyyy"));
            // #03 always becomes the fixed word "Portador", and #05 to #07 are erased.
            textoFiscal = textoFiscal.Replace("#03", "Portador");
            textoFiscal = textoFiscal.Replace("#04", nota.Agente.Nome);
            textoFiscal = textoFiscal.Replace("#05", "");
            textoFiscal = textoFiscal.Replace("#06", "");
            textoFiscal = textoFiscal.Replace("#07", "");
            textoFiscal = textoFiscal.Replace("#08", ipiBase.ToString());
            textoFiscal = textoFiscal.Replace("#09", ipi.ToString());
            textoFiscal = textoFiscal.Replace("#10", cofins.ToString());
            textoFiscal = textoFiscal.Replace("#19", nota.Vendedor.Nome);
            textoFiscal = textoFiscal.Replace("#20", nota.Agente.Nome);
            textoFiscal = textoFiscal.Replace("#22", nota.Natureza.ToString());
            textoFiscal = textoFiscal.Replace("#23", nota.CodCCusto);
            textoFiscal = textoFiscal.Replace("#26", icmsBase.ToString());
            textoFiscal = textoFiscal.Replace("#27", icms.ToString());
            textoFiscal = textoFiscal.Replace("#28", icmsAliquota.ToString());
            textoFiscal = textoFiscal.Replace("#37", simplesBase.ToString());
            textoFiscal = textoFiscal.Replace("#38", simples.ToString());
            textoFiscal = textoFiscal.Replace("#39", simplesAliquota.ToString());

            return textoFiscal;
        }

        /// <summary>
        /// Counts the Contas rows of the note whose Situacao is not 'A'. Rows with a NULL Situacao
        /// are not counted, because &lt;&gt; with NULL is never true. The connection is opened
        /// before the try, so a failure to open is not wrapped in the MVDAL message.
        /// </summary>
        public static int GetQteTitulosLiquidados(int seq)
        {
            int qteTitulos = 0;

            using (var TCD = new SqlConnection(RegraNegocio.Conexao))
            {
                TCD.Open();

                SqlCommand Comando = TCD.CreateCommand();
                Comando.Connection = TCD;

                try
                {
                    string SQL = "";
                    SQL += "select count(*) ";
                    SQL += "from Contas ";
                    SQL += "where Contas.Situacao <> 'A' and Contas.SeqNota = @SeqNota ";

                    Comando.CommandText = SQL;
                    Comando.Parameters.Clear();
                    Comando.Parameters.Add(new SqlParameter("@SeqNota", seq));
                    // count(*) returns an SQL int, which comes back as a boxed Int32, so the cast
                    // matches.
                    qteTitulos = (int)Comando.ExecuteScalar();
                }
                catch (Exception e)
                {
                    throw new Exception("MVDAL - Falha na verificação de títulos liquidados de nota via seq.\n" +
                        e.Message);
                }

                return qteTitulos;
            }
        }

        /// <summary>
        /// Totals Quantidade times Proporcao for one product over the items of every note that note
        /// idNota references through MVReferenciadas. Coalesce turns "no such items" into 0, so the
        /// result never comes back NULL. For example, one referenced item with quantity 2 and
        /// Proporcao 12 gives 24.
        /// </summary>
        public static decimal GetQteItensNotaReferenciada(int idNota, string codProduto)
        {
            decimal qteNotaReferenciada = 0;

            using (var TCD = new SqlConnection(RegraNegocio.Conexao))
            {
                TCD.Open();

                SqlCommand Comando = TCD.CreateCommand();
                Comando.Connection = TCD;

                try
                {
                    string SQL = "";
                    SQL += "Select Coalesce(Sum(MVItens.Quantidade * MVItens.Proporcao),0) as Qte ";
                    SQL += "from MV inner join MVReferenciadas on MV.Seq = MVReferenciadas.SeqNota ";
                    // Items are taken from the referenced notes (SeqNotaReferenciada), not from
                    // idNota itself.
                    SQL += "inner join MVItens on MVItens.SeqNota = MVReferenciadas.SeqNotaReferenciada ";
                    SQL += "where MV.Seq = @idNota ";
                    SQL += "and MVItens.Produto = @codProduto ";

                    Comando.CommandText = SQL;

                    Comando.Parameters.Clear();
                    Comando.Parameters.Add(new SqlParameter("@idNota", idNota));
                    Comando.Parameters.Add(new SqlParameter("@codProduto", codProduto));
                    qteNotaReferenciada = (decimal)Comando.ExecuteScalar();

                }
                catch (Exception e)
                {
                    throw new Exception("MVDAL - Falha na obtenção de qte de itens de nota referenciada  .\n" +
                        e.Message);
                }

                return qteNotaReferenciada;
            }
        }

        /// <summary>
        /// Returns null, not an empty dictionary, for an empty list, and callers must handle both.
        /// Otherwise it maps each product, trimmed, to the summed quantidadereal across every note
        /// that references any of the given notes. Only normal-status notes whose TipoNota is not
        /// 'S' and whose NFeFinalidade is neither '2' nor '3' count.
        /// </summary>
        public static Dictionary<string, decimal> GetItensJaDevolvidos(List<int> notasRefenciadas)
        {
            if (notasRefenciadas.Count == 0)
                return null;

            string strNotasReferenciadas = "";
            foreach (var notaReferenciada in notasRefenciadas)
                strNotasReferenciadas += notaReferenciada.ToString() + ",";
            // The ids are ints, so the text holds only digits and commas. For the list 10, 11 it
            // becomes "(10,11)".
            strNotasReferenciadas = "(" + strNotasReferenciadas.Substring(0, strNotasReferenciadas.Length - 1) + ")";

            Dictionary<string, decimal> itensDevoluidos = new Dictionary<string, decimal>();

            using (var TCD = new SqlConnection(RegraNegocio.Conexao))
            {
                TCD.Open();

                SqlCommand Comando = TCD.CreateCommand();
                Comando.Connection = TCD;

                try
                {
                    // Here the items come from the referencing notes, because MVItens.SeqNota
                    // joins MVReferenciadas.SeqNota. That is the reverse of
                    // GetQteItensNotaReferenciada. A NULL NFeFinalidade fails the not in test and
                    // is excluded.
                    string SQL = "Select mvitens.produto, sum(mvitens.quantidadereal) as Qte " +
                        " from mv inner join mvitens on mv.Seq = MVItens.SeqNota " +
                        " inner join MVReferenciadas on MVItens.SeqNota = MVReferenciadas.SeqNota " +
                        " where SeqNotaReferenciada in " + strNotasReferenciadas +
                        " and mv.Status = 'N' " +
                        " and mv.TipoNota <> 'S' " +
                        " and mv.NFeFinalidade not in ('2', '3') " +
                        " group by mvitens.produto ";

                    Comando.CommandText = SQL;

                    Comando.Parameters.Clear();

                    using (SqlDataReader DR = Comando.ExecuteReader())
                    {
                        while (DR.Read())
                        {
                            string produto = DR["produto"].ToString().Trim();
                            decimal qte = decimal.Parse(DR["Qte"].ToString().Trim());
                            // Group by produto gives one row per product, so each key is added
                            // once.
                            itensDevoluidos.Add(produto, qte);
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("MVDAL - Falha na obtenção de qte de itens já devolvidos .\n" +
                        e.Message);
                }

                return itensDevoluidos;
            }
        }
    }
}
