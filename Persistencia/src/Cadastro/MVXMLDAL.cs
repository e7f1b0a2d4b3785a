/*
 * Stores, reads and lists MVXML rows whose XML text is kept compressed, and turns MV notes and
 * MDF-e objects into INI text and 44-digit access keys for electronic fiscal documents. Each
 * method that runs SQL itself opens its own connection from RegraNegocio.Conexao, except
 * Excluir(MVXML, SqlCommand), which works on the caller's command. Writes go through Consistir and
 * the Existe overloads before the insert or update. Limpar gathers Ids first and then deletes them
 * through that command-based Excluir inside one transaction. Listar builds a base query that
 * FiltraQuery extends clause by clause. The INI builders fill an IniFile section by section, share
 * EstadoParaCodUF and GeracNF with the key builders, and pass their text through RemoverAcentos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modelo._Util;
using Modelo._Util.Enums;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using System.Xml;
using Modelo.Configuracao;
using Persistencia.Base;
using DfeClient.NfeClient;
using Modelo;
using Modelo.Pesquisa;
using Persistencia._Util;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Data access for the MVXML table, where XML text is stored GZip-compressed (COMPRESS) and
    /// read back with DECOMPRESS. It also builds the INI inputs and access keys for issuing.
    /// </summary>
    public class MVXMLDAL : PersistenciaBase<MVXML>
    {
        /// <summary>
        /// Fills xml from the row with its Id. Returns an empty string when found, otherwise a
        /// message; database errors are rethrown with a prefix.
        /// </summary>
        public static string Ler(MVXML xml)
        {
            // Stays empty when the row is found; callers treat an empty return as success and any
            // other text as the not-found message.
            string erro = "";

            // A new connection per call, disposed when the using block ends, which also happens
            // when the catch below rethrows.
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    // IdNota is coalesced to 0 so the int.Parse below never receives an empty
                    // string for a row without a note link. TextoXML is written with compress() by
                    // Incluir and Alterar, so it has to go through decompress() and a cast to
                    // nvarchar(max) to come back as text rather than bytes.
                    string cmd = @"select top 1  
     Id,
     ChaveNFe, 
     Evento, 
     coalesce(IdNota, 0) as IdNota, 
     Emissao,
     AceiteDestinatario,
     DataAceite,
     StatusSEFAZ, 
     CodigoSEFAZ,
     MensagemSEFAZ,
     DataEmissao,
     DataGravacao,
     CNPJEmitente, 
     cast(decompress(TextoXML) as nvarchar(max)) as TextoXML,
     Evolucao,
     Filial
 from MVXML 
where Id = @Id";
                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", xml.Id));

                    bool encontrouRegistro = false;

                    // With top 1 the loop body runs at most once. encontrouRegistro is the only
                    // signal that it ran, because otherwise xml keeps the caller's values
                    // untouched.
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            encontrouRegistro = true;
                            // Id and IdNota are read through their text form with int.Parse;
                            // IdNota cannot arrive empty thanks to the coalesce in the query.
                            xml.Id = int.Parse(reader["Id"].ToString());
                            xml.ChaveNFe = reader["ChaveNFe"].ToString().Trim();
                            xml.Evento = reader["Evento"].ToString().Trim();
                            xml.IdNota = int.Parse(reader["IdNota"].ToString());
                            // Emissao and AceiteDestinatario are copied without Trim, unlike the
                            // other text columns, so any padding stored in them stays in the
                            // object.
                            xml.Emissao = reader["Emissao"].ToString();
                            xml.AceiteDestinatario = reader["AceiteDestinatario"].ToString();
                            // DateTime.Parse on the string form: a NULL column becomes an empty
                            // string and throws.
                            xml.DataAceite = DateTime.Parse(reader["DataAceite"].ToString());
                            xml.StatusSEFAZ = reader["StatusSEFAZ"].ToString().Trim();
                            xml.CodigoSEFAZ = reader["CodigoSEFAZ"].ToString().Trim();
                            xml.MensagemSEFAZ = reader["MensagemSEFAZ"].ToString().Trim();
                            // The dates round-trip through ToString and DateTime.Parse in the same
                            // current culture, so the string produced here is in the format that
                            // Parse expects back.
                            xml.DataEmissao = DateTime.Parse(reader["DataEmissao"].ToString());
                            xml.DataGravacao = DateTime.Parse(reader["DataGravacao"].ToString());
                            xml.CNPJEmitente = reader["CNPJEmitente"].ToString().Trim();
                            // Trim removes whitespace only at both ends of the decompressed XML;
                            // the content inside is unchanged.
                            xml.TextoXML = reader["TextoXML"].ToString().Trim();
                            xml.Evolucao = reader["Evolucao"].ToString().Trim();
                            xml.CodFilial = reader["Filial"].ToString().Trim();
                        }
                    }
                    if (!encontrouRegistro)
                    {
                        // The message shows IdNota, which is still the caller's value because no
                        // row was read.
                        erro = "Não existe o XML " + xml.IdNota;
                    }
                }

                catch (Exception erroLeitura)
                {
                    // Any failure inside the try, from SQL or from parsing a column, is wrapped in
                    // a plain Exception that carries only the original message after this prefix.
                    throw new Exception("MVXMLDAL - Falha na leitura de xml. \n" + erroLeitura.Message);
                }

                return erro;
            }
        }
        /// <summary>
        /// Requires both key and event; a validation failure returns a message without touching the
        /// database.
        /// </summary>
        public static string LerPorChave(MVXML xml)
        {
            // Both checks run before any connection is opened, so a missing key or event costs no
            // round trip and returns text instead of throwing.
            if (Util.StringVaziaNulaEmBranco(xml.ChaveNFe) || Util.StringVaziaNulaEmBranco(xml.Evento))
                return "As propriedades ChaveNFe e Evento devem ser informadas.";

            string erro = "";

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    // top 1 has no order by. When several rows share the key and event, such as
                    // repeated 110110 rows that the Existe overloads never block, the query does
                    // not fix which of them is returned.
                    string cmd = @"select top 1  
     Id,
     ChaveNFe, 
     Evento, 
     coalesce(IdNota, 0) as IdNota, 
     Emissao,
     AceiteDestinatario,
     DataAceite,
     StatusSEFAZ, 
     CodigoSEFAZ,
     MensagemSEFAZ,
     DataEmissao,
     DataGravacao,
     CNPJEmitente, 
     cast(decompress(TextoXML) as nvarchar(max)) as TextoXML,
     Evolucao,
     Filial
 from MVXML 
where ChaveNFe = @ChaveNFe
    and Evento = @Evento";
                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@ChaveNFe", xml.ChaveNFe));
                    command.Parameters.Add(new SqlParameter("@Evento", xml.Evento));

                    bool encontrouRegistro = false;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // When a row is found every field of xml is overwritten, including
                            // ChaveNFe and Evento, with the trimmed values from the database.
                            encontrouRegistro = true;
                            xml.Id = int.Parse(reader["Id"].ToString());
                            xml.ChaveNFe = reader["ChaveNFe"].ToString().Trim();
                            xml.Evento = reader["Evento"].ToString().Trim();
                            xml.IdNota = int.Parse(reader["IdNota"].ToString());
                            xml.Emissao = reader["Emissao"].ToString();
                            xml.AceiteDestinatario = reader["AceiteDestinatario"].ToString();
                            xml.DataAceite = DateTime.Parse(reader["DataAceite"].ToString());
                            xml.StatusSEFAZ = reader["StatusSEFAZ"].ToString().Trim();
                            xml.CodigoSEFAZ = reader["CodigoSEFAZ"].ToString().Trim();
                            xml.MensagemSEFAZ = reader["MensagemSEFAZ"].ToString().Trim();
                            xml.DataEmissao = DateTime.Parse(reader["DataEmissao"].ToString());
                            xml.DataGravacao = DateTime.Parse(reader["DataGravacao"].ToString());
                            xml.CNPJEmitente = reader["CNPJEmitente"].ToString().Trim();
                            xml.TextoXML = reader["TextoXML"].ToString().Trim();
                            xml.Evolucao = reader["Evolucao"].ToString().Trim();
                            xml.CodFilial = reader["Filial"].ToString().Trim();
                        }
                    }
                    if (!encontrouRegistro)
                    {
                        // The not-found message names xml.IdNota rather than the key and event
                        // that were searched, so it shows whatever IdNota the caller left in the
                        // object.
                        erro = "Não existe o XML " + xml.IdNota;
                    }
                }

                catch (Exception erroLeitura)
                {
                    throw new Exception("MVXMLDAL - Falha na leitura de xml. \n" + erroLeitura.Message);
                }

                return erro;
            }
        }
        /// <summary>
        /// Only rows whose XML is non-empty match, so placeholder rows without content are skipped.
        /// </summary>
        public static string LerPorIdMV(MVXML xml)
        {
            // IdNota 0 counts as not informed, which matches the 0 that the readers produce
            // through the coalesce for a row with no note.
            if (xml.IdNota == 0 || Util.StringVaziaNulaEmBranco(xml.Evento))
                return "As propriedades IdNota e Evento devem ser informadas.";

            string erro = "";

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    // Besides note and event, the row must hold XML bytes: rows whose stored
                    // TextoXML is NULL or zero bytes long are excluded, so a placeholder row never
                    // hides one with content.
                    string cmd = @"select top 1  
     Id,
     ChaveNFe, 
     Evento, 
     coalesce(IdNota, 0) as IdNota, 
     Emissao,
     AceiteDestinatario,
     DataAceite,
     StatusSEFAZ, 
     CodigoSEFAZ,
     MensagemSEFAZ,
     DataEmissao,
     DataGravacao,
     CNPJEmitente, 
     cast(decompress(TextoXML) as nvarchar(max)) as TextoXML,
     Evolucao,
     Filial
 from MVXML 
where 
    IdNota = @IdNota
    and (TextoXML is not null and datalength(TextoXML) > 0) 
    and Evento = @Evento
    ";
                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    // Parameters are named, so binding @Evento before @IdNota does not affect how
                    // they match the placeholders in the text.
                    command.Parameters.Add(new SqlParameter("@Evento", xml.Evento));
                    command.Parameters.Add(new SqlParameter("@IdNota", xml.IdNota));

                    bool encontrouRegistro = false;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            encontrouRegistro = true;
                            xml.Id = int.Parse(reader["Id"].ToString());
                            xml.ChaveNFe = reader["ChaveNFe"].ToString().Trim();
                            xml.Evento = reader["Evento"].ToString().Trim();
                            xml.IdNota = int.Parse(reader["IdNota"].ToString());
                            xml.Emissao = reader["Emissao"].ToString();
                            xml.AceiteDestinatario = reader["AceiteDestinatario"].ToString();
                            xml.DataAceite = DateTime.Parse(reader["DataAceite"].ToString());
                            xml.StatusSEFAZ = reader["StatusSEFAZ"].ToString().Trim();
                            xml.CodigoSEFAZ = reader["CodigoSEFAZ"].ToString().Trim();
                            xml.MensagemSEFAZ = reader["MensagemSEFAZ"].ToString().Trim();
                            xml.DataEmissao = DateTime.Parse(reader["DataEmissao"].ToString());
                            xml.DataGravacao = DateTime.Parse(reader["DataGravacao"].ToString());
                            xml.CNPJEmitente = reader["CNPJEmitente"].ToString().Trim();
                            xml.TextoXML = reader["TextoXML"].ToString().Trim();
                            xml.Evolucao = reader["Evolucao"].ToString().Trim();
                            xml.CodFilial = reader["Filial"].ToString().Trim();
                        }
                    }

                    if (!encontrouRegistro)
                    {
                        erro = "Não existe o XML " + xml.IdNota;
                    }
                }

                catch (Exception erroLeitura)
                {
                    // The label in the message names LerPorChaveEIdMV, which is the text a log
                    // reader will see for failures of this method.
                    throw new Exception("MVXMLDAL - Falha na leitura de xml. LerPorChaveEIdMV\n" + erroLeitura.Message);
                }

                return erro;
            }
        }
        /// <summary>
        /// Returns the decompressed XML, or null when nothing matches. The "erro" variable carries
        /// the XML, not an error, except for the blank-key message.
        /// </summary>
        public static string LerXMLPorChave(string chave, params string[] eventosFiltrar)
        {
            if (Util.StringVaziaNulaEmBranco(chave))
                return "A propriedade chave deve ser informada.";

            // null is the not-found result: it only changes when the reader returns a row.
            string erro = null;

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    string cmd = @"select top 1  
     cast(decompress(TextoXML) as nvarchar(max)) as TextoXML 
from MVXML 
where ChaveNFe = @ChaveNFe";

                    // lAnd collects extra conditions that are joined with and after the key
                    // condition; here it only ever receives the event filter.
                    List<string> lAnd = new();

                    // Each event gets its own numbered parameter (@Evento0, @Evento1, ...) inside
                    // a single IN clause.
                    if (eventosFiltrar != null && eventosFiltrar.Length > 0)
                    {
                        List<string> lEventosFiltrar = new();
                        foreach (string evento in eventosFiltrar)
                        {
                            string nomeParametro = "@Evento" + lEventosFiltrar.Count;
                            lEventosFiltrar.Add(nomeParametro);
                            command.Parameters.Add(new SqlParameter(nomeParametro, evento));
                        }

                        // For eventosFiltrar { "XML", "110111" } the loop binds @Evento0 and
                        // @Evento1 and this clause becomes " Evento in (@Evento0, @Evento1) ".
                        // With null or no events there is no event filter and a row of any event
                        // for the key can come back.
                        lAnd.Add(" Evento in (" + string.Join(", ", lEventosFiltrar) + ") ");

                        // lAnd holds exactly the event clause at this point, so the conditional
                        // always takes the and branch.
                        cmd += lAnd.Count > 0 ? " and " + string.Join(" and ", lAnd) + " " : "";
                    }
                    
                    command.CommandText = cmd;
                    // @ChaveNFe is added after the event parameters; since all of them are named
                    // in CommandText, the order in which they are added does not matter.
                    command.Parameters.Add(new SqlParameter("@ChaveNFe", chave));

                    using SqlDataReader reader = command.ExecuteReader();
                    // top 1 allows a single row; the XML read from it replaces the null.
                    while (reader.Read())
                    {
                        erro = Util.ConverteParaString(reader["TextoXML"]);
                    }
                }
                catch (Exception erroLeitura)
                {
                    throw new Exception("MVXMLDAL - Falha na leitura de xml. \n" + erroLeitura.Message);
                }

                return erro;
            }
        }

        /// <summary>
        /// The base query ends with "where 1=1" so FiltraQuery can append "and ..." clauses. With
        /// naoCarregaXML it returns an empty text instead of decompressing.
        /// </summary>
        public static List<MVXML> Listar(ParametrosPesquisaMVXML filtros, bool naoCarregaXML = false)
        {
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    // Only two spots are interpolated and both choose between fixed SQL fragments:
                    // an empty literal instead of decompressing TextoXML, and the two cargo joins.
                    // All joins are left joins, so MVXML rows with no note still come back, with
                    // coalesced defaults such as IdNota 0 and empty number and series. distinct
                    // folds the repeated rows that the extra joins can produce when they match
                    // more than one row.
                    string cmd = $@"select distinct
        MVXML.Id,
        MVXML.ChaveNFe, 
        MVXML.Evento, 
        coalesce(MV.Seq, 0) as IdNota, 
        coalesce(MV.Numero, '') as NumeroNota,
        coalesce(MV.Serie, '') as SerieNota,
        coalesce(MV.Status, '') as StatusNota,
        coalesce(MV.Operacao, '') as OperacaoNota,
        MVXML.Emissao,
        MVXML.AceiteDestinatario,
        MVXML.DataAceite,
        MVXML.StatusSEFAZ, 
        MVXML.CodigoSEFAZ,
        MVXML.MensagemSEFAZ,
        MVXML.DataEmissao,
        MVXML.CNPJEmitente, 
        MVXML.Evolucao, 
        MVXML.DataGravacao, 
        MVXML.Filial, 
		coalesce(Clifor.Nome, 
			case
                when 'T' = MVXML.Emissao 
                    then MVXMLManifestacoes.Emissor
                else 
                    (select top 1 Filiais.Nome from Filiais where Filiais.CNPJ = MVXML.CNPJEmitente)
            end
			) as NomeEmitente,
        {(naoCarregaXML ? "''" : "cast(decompress(TextoXML) as nvarchar(max))")} as TextoXML
from MVXML  
left join MV on MV.Seq = MVXML.IdNota -- or MV.ChaveNFe = MVXML.ChaveNFe
left join MVClifor on MVClifor.SeqNota = MV.Seq
left join Clifor on Clifor.Codigo = MVClifor.Clifor
left join MVXMLManifestacoes on MVXMLManifestacoes.Chave = MVXML.ChaveNFe
{(filtros.CargaId.Valores.Count > 0 ? 
" left join CargasNotas on CargasNotas.Nota = MV.Seq  left join CargasPedidos on CargasPedidos.Nota = mv.Seq " : "")}
where 1=1 ";

                    // NomeEmitente prefers the client name. Without one, third-party rows (Emissao
                    // T) take the emitter stored for the key in MVXMLManifestacoes, and other rows
                    // take the first branch whose CNPJ equals CNPJEmitente. CommandText must be
                    // set before FiltraQuery because that method appends to it.
                    command.CommandText = cmd;

                    SqlParameterCollection parameters = command.Parameters;

                    // FiltraQuery appends and-clauses, adds parameters and may add order by and
                    // paging. It also changes flags and event lists inside filtros, so a caller
                    // that reuses the same filtros object sees those adjustments.
                    FiltraQuery(command, filtros);

                    List<MVXML> retorno = new();

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Rows are mapped with the Util converters rather than Parse calls,
                            // one new MVXML per row.
                            MVXML xml = new();
                            xml.Id = Util.ConverteParaInteiro(reader["Id"]);
                            xml.ChaveNFe = Util.ConverteParaString(reader["ChaveNFe"]);
                            xml.Evento = Util.ConverteParaString(reader["Evento"]);
                            xml.IdNota = Util.ConverteParaInteiro(reader["IdNota"]);
                            xml.Emissao = Util.ConverteParaString(reader["Emissao"]);
                            xml.AceiteDestinatario = Util.ConverteParaString(reader["AceiteDestinatario"]);
                            xml.DataAceite = Util.ConverteParaData(reader["DataAceite"]);
                            xml.StatusSEFAZ = Util.ConverteParaString(reader["StatusSEFAZ"]);
                            xml.CodigoSEFAZ = Util.ConverteParaString(reader["CodigoSEFAZ"]);
                            xml.MensagemSEFAZ = Util.ConverteParaString(reader["MensagemSEFAZ"]);
                            xml.DataEmissao = Util.ConverteParaData(reader["DataEmissao"]);
                            xml.CNPJEmitente = Util.ConverteParaString(reader["CNPJEmitente"]);
                            xml.Evolucao = Util.ConverteParaString(reader["Evolucao"]);
                            xml.DataGravacao = Util.ConverteParaData(reader["DataGravacao"]);
                            xml.CodFilial = Util.ConverteParaString(reader["Filial"]);
                            // Holds the empty literal when naoCarregaXML is true, so a caller
                            // listing many rows does not pay for decompressing every document.
                            xml.TextoXML = Util.ConverteParaString(reader["TextoXML"]);
                            // OperacaoNota and StatusNota are filled only by this listing.
                            // GetLista fills number, series and emitter name, and the single-row
                            // readers leave all of these unset.
                            xml.OperacaoNota = Util.ConverteParaString(reader["OperacaoNota"]);
                            xml.NumeroNota = Util.ConverteParaString(reader["NumeroNota"]);
                            xml.SerieNota = Util.ConverteParaString(reader["SerieNota"]);
                            xml.StatusNota = Util.ConverteParaString(reader["StatusNota"]);
                            xml.NomeEmitente = Util.ConverteParaString(reader["NomeEmitente"]);

                            retorno.Add(xml);
                        }
                    }

                    return retorno;
                }

                catch (Exception erroLeitura)
                {
                    throw new Exception("MVXMLDAL - Falha na leitura de xml. \n" + erroLeitura.Message);
                }
            }
        }

        /// <summary>
        /// When both flags of a pair are false, both are turned on, so the search never filters
        /// everything out. Only rows with status OK come back.
        /// </summary>
        public static List<MVXML> ListarPorChaveOuIdMV(List<MVXMLIdChave> listaPesquisar, bool buscarProprios = true, bool buscarTerceiros = true, bool buscarNotas = true, bool buscarEventos = true)
        {
            string erro = "";

            if (buscarProprios == false && buscarTerceiros == false)
            {
                buscarProprios = true;
                buscarTerceiros = true;
            }

            if (buscarNotas == false && buscarEventos == false)
            {
                buscarNotas = true;
                buscarEventos = true;
            }

            // P and T are the Emissao codes this query filters on. After the defaulting above at
            // least one of them is always added, so the Emissao in-list is never empty.
            List<string> lTiposPesquisa = new();
            if (buscarProprios)
                lTiposPesquisa.Add("P");
            if (buscarTerceiros)
                lTiposPesquisa.Add("T");

            // With buscarNotas the list gets XML and CTe. With buscarEventos it gets the
            // generation events, either instead of those two or as well.
            List<string> eventos = new();
            if (buscarNotas)
            {
                eventos.Add("XML");
                eventos.Add("CTe");
            }

            if (buscarEventos)
            {
                // Events are all generation events except the note types XML and CTe, which are
                // added separately.
                List<string> lTemp = MVXML.EventosGeracaoArquivos.ToList();
                // List.Remove drops only the first match and does nothing when the value is
                // absent.
                lTemp.Remove("XML");
                lTemp.Remove("CTe");

                eventos.AddRange(lTemp);
            }

            using (SqlConnection conexao = new(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                // Keys are passed as parameters; the integer Ids are inlined, which is safe only
                // because they are ints. An empty list yields "IN ()", which is invalid SQL.
                List<string> lChavesNfe = listaPesquisar.Select((x, i) => "@ChaveNFe" + i).ToList();
                // Each entry contributes both its key parameter and its IdMV, so a row matches
                // when either its key or its note id is listed. Entries (key A, 12) and (key B,
                // 40) give "ChaveNFe in (@ChaveNFe0, @ChaveNFe1) or IdNota in (12, 40)".
                List<int> lIdsMv = listaPesquisar.Select(x => x.IdMV).ToList();

                try
                {
                    // The event and Emissao lists are inlined as quoted literals; their values
                    // come from the fixed strings above and MVXML.EventosGeracaoArquivos, not from
                    // listaPesquisar. There is no top or order by, so every matching authorized
                    // row comes back in no fixed order, and one entry can yield several rows, one
                    // per event.
                    string cmd = $@"select 
     Id,
     ChaveNFe, 
     Evento, 
     coalesce(IdNota, 0) as IdNota, 
     Emissao,
     AceiteDestinatario,
     DataAceite,
     StatusSEFAZ, 
     CodigoSEFAZ,
     MensagemSEFAZ,
     DataEmissao,
     DataGravacao,
     CNPJEmitente, 
     cast(decompress(TextoXML) as nvarchar(max)) as TextoXML,
     Evolucao,
     Filial
 from MVXML 
where (ChaveNFe in ({string.Join(", ", lChavesNfe)}) or IdNota in ({string.Join(", ", lIdsMv)}))
    and Evento in ({string.Join(",", eventos.Select(x => "'"+x+"'").ToList())})
    and Emissao in ({string.Join(",", lTiposPesquisa.Select(x => "'"+x+"'").ToList())})
    and StatusSEFAZ = 'OK'";
                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    // The index i must match the name built for the same position in lChavesNfe,
                    // so both loops walk listaPesquisar in the same order. A null ChaveNFe is
                    // bound as an empty string rather than as a null parameter.
                    for (int i = 0; i < listaPesquisar.Count; i++)
                        command.Parameters.Add(new SqlParameter("@ChaveNFe" + i, (object)listaPesquisar[i].ChaveNFe ?? ""));

                    List<MVXML> lRetorno = new();

                    using SqlDataReader reader = command.ExecuteReader();
                    
                    while (reader.Read())
                    {
                        MVXML xml = new();
                        // Parsing follows the same string-based pattern as Ler, one new MVXML per
                        // row added to lRetorno.
                        xml.Id = int.Parse(reader["Id"].ToString());
                        xml.ChaveNFe = reader["ChaveNFe"].ToString().Trim();
                        xml.Evento = reader["Evento"].ToString().Trim();
                        xml.IdNota = int.Parse(reader["IdNota"].ToString());
                        xml.Emissao = reader["Emissao"].ToString();
                        xml.AceiteDestinatario = reader["AceiteDestinatario"].ToString();
                        xml.DataAceite = DateTime.Parse(reader["DataAceite"].ToString());
                        xml.StatusSEFAZ = reader["StatusSEFAZ"].ToString().Trim();
                        xml.CodigoSEFAZ = reader["CodigoSEFAZ"].ToString().Trim();
                        xml.MensagemSEFAZ = reader["MensagemSEFAZ"].ToString().Trim();
                        xml.DataEmissao = DateTime.Parse(reader["DataEmissao"].ToString());
                        xml.DataGravacao = DateTime.Parse(reader["DataGravacao"].ToString());
                        xml.CNPJEmitente = reader["CNPJEmitente"].ToString().Trim();
                        xml.TextoXML = reader["TextoXML"].ToString().Trim();
                        xml.Evolucao = reader["Evolucao"].ToString().Trim();
                        xml.CodFilial = reader["Filial"].ToString().Trim();

                        lRetorno.Add(xml);
                    }

                    return lRetorno;
                }

                catch (Exception erroLeitura)
                {
                    throw new Exception("MVXMLDAL - Falha na leitura de lista xml. \n" + erroLeitura.Message);
                }
            }
        }

        /// <summary>
        /// Returns the MVXML rows linked to one note, ordered by Id, for display. Event codes and
        /// Evolucao letters come back as descriptive text, and TextoXML is not selected, so it
        /// keeps the MVXML default.
        /// </summary>
        public static List<MVXML> GetLista(int seqNota)
        {
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    // Known event codes are replaced by their names and any other code is returned
                    // unchanged; Evolucao P, A and F become labels in the same way. NomeEmitente
                    // follows the same fallback order as in Listar.
                    string cmd = @"select distinct
        MVXML.Id,
        MVXML.ChaveNFe, 
        case
            when MVXML.Evento = '110110' then  'Carta de Correção'
            when MVXML.Evento = '110111' then  'Cancelamento'
            when MVXML.Evento = '110130' then  'Comprovante de Entrega da NF-e'
            when MVXML.Evento = '110131' then  'Cancelamento Comprovante de Entrega da NF-e'
            when MVXML.Evento = '110150' then  'Ator Interessado na NF-e'
            when MVXML.Evento = '111500' then  'Primeiro Pedido de Prorrogação'
            when MVXML.Evento = '111501' then  'Segundo Pedido de Prorrogação'
            when MVXML.Evento = '111502' then  'Primeiro Cancelamento de Pedido de Prorrogação'
            when MVXML.Evento = '111503' then  'Segundo Cancelamento de Pedido de Prorrogação' 
            when MVXML.Evento = '210200' then  'Confirmação da Operação' 
            when MVXML.Evento = '210210' then  'Ciência da Operação' 
            when MVXML.Evento = '210220' then  'Desconhecimento da Operação' 
            when MVXML.Evento = '210240' then  'Operação Não Realizada' 
            when MVXML.Evento = '110110' then  'Carta de Correção'
            when MVXML.Evento = '110111' then  'Cancelamento'
            when MVXML.Evento = '110130' then  'Comprovante de Entrega da NF-e'
            when MVXML.Evento = '110131' then  'Cancelamento Comprovante de Entrega da NF-e'
            when MVXML.Evento = '110150' then  'Ator Interessado na NF-e'
            when MVXML.Evento = '111500' then  'Primeiro Pedido de Prorrogação'
            when MVXML.Evento = '111501' then  'Segundo Pedido de Prorrogação'
            when MVXML.Evento = '111502' then  'Primeiro Cancelamento de Pedido de Prorrogação'
            when MVXML.Evento = '111503' then  'Segundo Cancelamento de Pedido de Prorrogação' 
            when MVXML.Evento = '210200' then  'Confirmação da Operação' 
            when MVXML.Evento = '210210' then  'Ciência da Operação' 
            when MVXML.Evento = '210220' then  'Desconhecimento da Operação' 
            when MVXML.Evento = '210240' then  'Operação Não Realizada' 
           else MVXML.Evento
           end as Evento,
        coalesce(MV.Seq, 0) as IdNota, 
        coalesce(MV.Numero, '') as NumeroNota,
        coalesce(MV.Serie, '') as SerieNota,
        MVXML.Emissao,
        MVXML.AceiteDestinatario,
        MVXML.DataAceite,
        MVXML.StatusSEFAZ, 
        MVXML.CodigoSEFAZ,
        MVXML.MensagemSEFAZ,
        MVXML.DataEmissao,
        MVXML.CNPJEmitente, 
        case 
           when MVXML.Evolucao = 'P' then 'Processado'
           when MVXML.Evolucao = 'A' then 'A Processar'
           when MVXML.Evolucao = 'F' then 'Falha no Processamento'
           else MVXML.Evolucao
           end as Evolucao,
        MVXML.DataGravacao, 
        MVXML.Filial, 
		coalesce(Clifor.Nome, 
			case
                when 'T' = MVXML.Emissao 
                    then MVXMLManifestacoes.Emissor
                else 
                    (select top 1 Filiais.Nome from Filiais where Filiais.CNPJ = MVXML.CNPJEmitente)
            end
			) as NomeEmitente
from MVXML
     left join MV
       on MV.Seq = MVXML.IdNota
     left join MVClifor 
       on MVClifor.SeqNota = MV.Seq
     left join Clifor 
       on Clifor.Codigo = MVClifor.Clifor
     left join MVXMLManifestacoes 
       on MVXMLManifestacoes.Chave = MVXML.ChaveNFe";

                    // seqNota is an int, so concatenating it cannot inject text.
                    cmd += " where MVXML.IdNota = " + seqNota.ToString() + " ";

                    // Appended after the where, so rows come back in Id order.
                    cmd += " order by MVXML.Id ";

                    command.CommandText = cmd;

                    List<MVXML> retorno = new();

                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        while (reader.Read())
                        {
                            MVXML xml = new();
                            xml.Id = Util.ConverteParaInteiro(reader["Id"]);
                            xml.ChaveNFe = Util.ConverteParaString(reader["ChaveNFe"]);
                            // For known codes, Evento and Evolucao hold display labels. These
                            // objects therefore do not carry the codes that Existe, Alterar and
                            // the validators compare against.
                            xml.Evento = Util.ConverteParaString(reader["Evento"]);
                            xml.IdNota = Util.ConverteParaInteiro(reader["IdNota"]);
                            xml.Emissao = Util.ConverteParaString(reader["Emissao"]);
                            xml.AceiteDestinatario = Util.ConverteParaString(reader["AceiteDestinatario"]);
                            xml.DataAceite = Util.ConverteParaData(reader["DataAceite"]);
                            xml.StatusSEFAZ = Util.ConverteParaString(reader["StatusSEFAZ"]);
                            xml.CodigoSEFAZ = Util.ConverteParaString(reader["CodigoSEFAZ"]);
                            xml.MensagemSEFAZ = Util.ConverteParaString(reader["MensagemSEFAZ"]);
                            xml.DataEmissao = Util.ConverteParaData(reader["DataEmissao"]);
                            xml.CNPJEmitente = Util.ConverteParaString(reader["CNPJEmitente"]);
                            xml.Evolucao = Util.ConverteParaString(reader["Evolucao"]);
                            xml.DataGravacao = Util.ConverteParaData(reader["DataGravacao"]);
                            xml.CodFilial = Util.ConverteParaString(reader["Filial"]);
                            xml.NumeroNota = Util.ConverteParaString(reader["NumeroNota"]);
                            xml.SerieNota = Util.ConverteParaString(reader["SerieNota"]);

                            xml.NomeEmitente = Util.ConverteParaString(reader["NomeEmitente"]);

                            retorno.Add(xml);
                        }
                    }

                    return retorno;
                }

                catch (Exception erroLeitura)
                {
                    throw new Exception("MVXMLDAL - Falha na leitura de coleção de xml de uma nota. \n" + erroLeitura.Message);
                }
            }
        }

        /// <summary>
        /// Mutates parametros: both pairs of false flags become true, and
        /// ExibeNota/ExibeTodosEventos adjust the event list. Clauses are appended in order, so
        /// ORDER BY and pagination must stay last.
        /// </summary>
        public static SqlCommand FiltraQuery(SqlCommand command, ParametrosPesquisaMVXML parametros)
        {
            // A null filter leaves the command as the caller built it: no extra clauses, no order
            // and no paging.
            if (parametros is null) return command;

            if (parametros.ExibirNotas == false && parametros.ExibirTodosEventos == false)
            {
                parametros.ExibirNotas = true;
                parametros.ExibirTodosEventos = true;
            }

            if (parametros.TipoEmissaoPropria == false && parametros.TipoEmissaoTerceiro == false)
            {
                parametros.TipoEmissaoPropria = true;
                parametros.TipoEmissaoTerceiro = true;
            }

            // ExibeNota and ExibeTodosEventos run only after the defaulting above. At least one of
            // them therefore always runs and prepares EventosExibir before it is used in the
            // Evento filter.
            if (parametros.ExibirNotas == true)
                parametros.ExibeNota();

            if (parametros.ExibirTodosEventos == true)
                parametros.ExibeTodosEventos();

            // After the defaulting, at least one of the two types is true, so the Emissao filter
            // always receives T, P or both; with both, either emission type passes.
            List<string> l = new List<string>();
            if (parametros.TipoEmissaoTerceiro)
                l.Add("T");
            if (parametros.TipoEmissaoPropria)
                l.Add("P");
            UtilPersistencia.FiltraQuery("MVXML.Emissao", l, EnumSQLClausulaOperador.Equals, command, "and");

            // All these filters are joined with and, so a row must pass every filter that is
            // given. The columns prefixed MV. rely on the left join to MV that Listar builds.
            UtilPersistencia.FiltraQuery("MVXML.Filial", parametros.FilialCodigo, command, "and");
            UtilPersistencia.FiltraQuery("MVXML.ChaveNFe", parametros.Chave, command, "and");
            UtilPersistencia.FiltraQuery("MVXML.DataEmissao", parametros.DataEmissao, command, "and");
            UtilPersistencia.FiltraQuery("MVXML.DataGravacao", parametros.DataGravacao, command, "and");
            UtilPersistencia.FiltraQuery("MVXML.Evento", parametros.EventosExibir, command, "and");
            UtilPersistencia.FiltraQuery("MV.Serie", parametros.SerieNota, command, "and");
            UtilPersistencia.FiltraQuery("MV.Numero", parametros.NumeroNota, command, "and");
            
            // Cargo ids match either the note-cargo or the order-cargo link, grouped in
            // parentheses.
            if (parametros.CargaId.Valores.Count > 0)
            {
                // This block references CargasNotas and CargasPedidos, which Listar joins only
                // under the same CargaId count test, so the two conditions have to change
                // together.
                string queryCampoCargaNota = parametros.CargaId.GeraQueryCampo("CargasNotas.Carga", "", "", "or");
                string queryCampoCargaPedido = parametros.CargaId.GeraQueryCampo("CargasPedidos.Carga", "", "", "");

                command.CommandText += $" and ({queryCampoCargaNota} or {queryCampoCargaPedido})";
            }

            // The emitter filter is ORed across name, CNPJ and manifestation fields, grouped in
            // parentheses so the "or" parts stay apart from the preceding WHERE.
            command.CommandText += " and (1=1 ";
            // The 1=1 opened above keeps the parenthesised group valid SQL, and true, when none of
            // the four calls contributes a condition. The same EmissorCNPJ value is compared
            // against names and CNPJs alike.
            UtilPersistencia.FiltraQuery("Clifor.Nome", parametros.EmissorCNPJ, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.CNPJ", parametros.EmissorCNPJ, command, "or");
            UtilPersistencia.FiltraQuery("MVXMLManifestacoes.Emissor", parametros.EmissorCNPJ, command, "or");
            UtilPersistencia.FiltraQuery("MVXMLManifestacoes.EmissorCNPJ", parametros.EmissorCNPJ, command, "or");
            // Closes the group before any order by is appended, so ordering and paging stay
            // outside it.
            command.CommandText += ") ";

            // The direction text goes through DirecaoOrdenacao before concatenation: " Desc "
            // becomes DESC, while "random" throws ArgumentException.
            if (!Util.StringVaziaNulaEmBranco(parametros.Ordenacao))
                command.CommandText += " order by MVXML.DataEmissao " + DirecaoOrdenacao(parametros.Ordenacao) + " ";

            SqlParameterCollection p = command.Parameters;

            // Pagination requires an ORDER BY, so DataEmissao is used when no ordering was given.
            if (parametros.AtivaPaginacao)
            {
                // When Ordenacao is set, the order by was already added above. This branch adds
                // one only for paging without a direction, so the two branches never both append.
                if (Util.StringVaziaNulaEmBranco(parametros.Ordenacao))
                    command.CommandText += " order by MVXML.DataEmissao ";

                // InserePaginacaoQuery rewrites the finished CommandText with PaginaAtual and
                // ItensPorPagina. It runs last so that every where clause and the order by are
                // already in place.
                command.CommandText = UtilPersistencia.InserePaginacaoQuery(command.CommandText, parametros.PaginaAtual, parametros.ItensPorPagina);
            }

            return command;
        }

        /// <summary>
        /// Allows only asc or desc, ignoring case, before the value is concatenated into SQL;
        /// anything else throws.
        /// </summary>
        private static string DirecaoOrdenacao(string ordenacao)
        {
            // Leading and trailing spaces are removed first, so " asc " is accepted and returned
            // as ASC.
            string direcao = ordenacao.Trim();
            if (direcao.Equals("asc", StringComparison.OrdinalIgnoreCase) || direcao.Equals("desc", StringComparison.OrdinalIgnoreCase))
                return direcao.ToUpperInvariant();

            throw new ArgumentException("Ordenação inválida: " + ordenacao);
        }

        /// <summary>
        /// Lists MV notes whose MVXML row of event XML has no content. NFS-e is excluded, and keys
        /// shorter than 44 characters are skipped.
        /// </summary>
        public static List<MVChaveNumeroSerieModelo> ListarChavesMVdeMVXMLInexistentes(DateTime dataInicio, DateTime dataFim, string codigoFilial)
        {
            // IsNullOrEmpty lets a whitespace-only branch code through to the query.
            if (string.IsNullOrEmpty(codigoFilial))
                throw new Exception("Código filial não pode ser em branco.");

            // Equal dates are allowed and cover one whole day, because the end of the range is set
            // to 23:59:59.
            if (dataInicio > dataFim) throw new Exception("Data inicial não pode ser maior do que a data final.");

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    // The inner join keeps only notes that already have an MVXML row with the same
                    // key, so notes with no MVXML row at all are not listed. Empty note keys are
                    // excluded by the datalength test on mv.ChaveNFe.
                    string cmd = @"select 
    mv.ChaveNFe,
    mv.Serie,
    mv.Numero,
    mv.Seq,
    mv.NfeResultado,
    mv.ProtocoloNFe,
    mv.DataEmissao
from mv
inner join mvxml on mvxml.ChaveNFe = mv.ChaveNFe
where 
	datalength(mv.ChaveNFe) > 0
	and (mvxml.TextoXML is null or datalength(mvxml.TextoXML) = 0)
    and especieNota <> 'NFSE'
    and mvxml.Evento = 'XML'
    and mv.DataEmissao between @dataInicio and @dataFim
    and mv.Filial = @filial";
                    command.CommandText = cmd;
                    
                    // Dates are bound as yyyyMMdd text rather than DateTime values, so the range
                    // starts at midnight of dataInicio and any time part of either argument is
                    // ignored.
                    command.Parameters.AddWithValue("@dataInicio", dataInicio.ToString("yyyyMMdd"));
                    // The end date carries 23:59:59 so the whole final day is inside BETWEEN.
                    command.Parameters.AddWithValue("@dataFim", dataFim.ToString("yyyyMMdd 23:59:59"));
                    command.Parameters.AddWithValue("@filial", codigoFilial);

                    List<MVChaveNumeroSerieModelo> colRetorno = new List<MVChaveNumeroSerieModelo>();

                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        if (reader is null) return null;

                        while (reader.Read())
                        {
                            string chaveNfe = Util.ConverteParaString(reader["ChaveNfe"]);

                            if (chaveNfe.Length < 44)
                                continue;

                            // The model receives the raw reader values, so any conversion of types
                            // or DBNull happens in its constructor.
                            MVChaveNumeroSerieModelo retorno = new(
                                reader["ChaveNfe"],
                                reader["Serie"],
                                reader["Numero"],
                                reader["Seq"],
                                reader["NfeResultado"],
                                reader["ProtocoloNFe"],
                                reader["DataEmissao"]);

                            colRetorno.Add(retorno);
                        }
                    }

                    return colRetorno;
                }
                catch (Exception erroLeitura)
                {
                    throw new Exception("MVXMLDAL - Falha na leitura da lista de chaves nfe existentes na tabela MV e inexistente na tabela MVXML. \n" + erroLeitura.Message);
                }
            }
        }

        /// <summary>
        /// Counts rows with the given Id and reports true for any count above zero.
        /// </summary>
        public static bool Existe(int id)
        {
            // Starts true and flips only on a zero count; a query failure throws instead of
            // returning false.
            bool retorno = true;

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    command.CommandText = "select count(*) from MVXML where Id = @Id ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", id));

                    // count(*) comes back as an int, so the direct cast matches the scalar type.
                    int nRows = (int)command.ExecuteScalar();

                    if (nRows == 0)
                    {
                        retorno = false;
                    }
                }

                catch (Exception erroLeitura)
                {
                    throw new Exception("MVXMLDAL - Falha na leitura  ver se existe de xml. \n" + erroLeitura.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Correction letters (110110) may repeat per key, so they are never reported as existing.
        /// The same rule applies to the overloads below.
        /// </summary>
        public static bool Existe(string chaveNFe, string evento)
        {
            if (evento == "110110")
                return false;

            bool retorno = true;

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    // Matches key and event exactly, with any IdNota.
                    command.CommandText = "select count(*) from MVXML where ChaveNFe = @ChaveNFe and Evento = @Evento ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@ChaveNFe", chaveNFe));
                    command.Parameters.Add(new SqlParameter("@Evento", evento));

                    int nRows = (int)command.ExecuteScalar();

                    if (nRows == 0)
                    {
                        retorno = false;
                    }
                }

                catch (Exception erroLeitura)
                {
                    throw new Exception("MVXMLDAL - Falha na leitura  ver se existe chave de xml. \n" + erroLeitura.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Same test as Existe(chave, evento), narrowed to the rows of one note: a key and event
        /// present only under another IdNota gives false.
        /// </summary>
        public static bool Existe(string chaveNFe, string evento, int idNota)
        {
            if (evento == "110110")
                return false;

            bool retorno = true;

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    command.CommandText = "select count(*) from MVXML where ChaveNFe = @ChaveNFe and Evento = @Evento and IdNota = @IdNota";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@ChaveNFe", chaveNFe));
                    command.Parameters.Add(new SqlParameter("@Evento", evento));
                    command.Parameters.Add(new SqlParameter("@IdNota", idNota));

                    int nRows = (int)command.ExecuteScalar();

                    if (nRows == 0)
                    {
                        retorno = false;
                    }
                }

                catch (Exception erroLeitura)
                {
                    throw new Exception("MVXMLDAL - Falha na leitura  ver se existe chave de xml. \n" + erroLeitura.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Also copies the Id of the matching row into mvxml, and the last one read wins when there
        /// are duplicates.
        /// </summary>
        public static bool Existe(MVXML mvxml)
        {
            if (mvxml.Evento == "110110")
                return false;

            bool retorno = true;

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    command.CommandText = "select id from MVXML where ChaveNFe = @ChaveNFe and Evento = @Evento";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@ChaveNFe", mvxml.ChaveNFe));
                    command.Parameters.Add(new SqlParameter("@Evento", mvxml.Evento));

                    bool encontrouRegistro = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            encontrouRegistro = true;
                            mvxml.Id = Util.ConverteParaInteiro(reader["Id"]);
                        }
                    }

                    if (!encontrouRegistro)
                    {
                        retorno = false;
                    }
                }

                catch (Exception erroLeitura)
                {
                    throw new Exception("MVXMLDAL - Falha na leitura  ver se existe chave de xml. \n" + erroLeitura.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Validation and duplicate errors are collected but do not stop the insert; the caller
        /// must check the returned text. The new Id comes from OUTPUT Inserted.Id.
        /// </summary>
        public static string Incluir(MVXML xml)
        {
            // Consistir returns concatenated messages; the prefix is added once, and only when
            // there is at least one message.
            string erros = MVXMLDAL.Consistir(xml);
            if (!erros.Equals(""))
            {
                erros = "MVXMLDAL - Erros detectados. \n" + erros;
            }

            // Checks the object's current Id, which for a new object is whatever the caller left
            // in xml.Id, before the database assigns a new one.
            if (MVXMLDAL.Existe(xml.Id))
            {
                erros += "MVXMLDAL - Já existe o xml com este id.";
            }
            // Because Existe returns false for event 110110, repeated correction letters for one
            // key are never reported here.
            if (MVXMLDAL.Existe(xml.ChaveNFe, xml.Evento))
            {
                erros += "MVXMLDAL - Já existe o xml com mesma chave com mesmo evento.";
            }
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    try
                    {
                        // Open sits inside the try, so even a connection failure is appended to
                        // the returned text instead of escaping as an exception.
                        conexao.Open();
                        // Id is left out of the column list: the database assigns it, and OUTPUT
                        // Inserted.Id returns it as the single scalar read below. TextoXML goes
                        // through compress(), which is why every reader in this class uses
                        // decompress() to get it back.
                        command.CommandText = @"insert into MVXML ( 
     ChaveNFe, 
     Evento, 
     IdNota, 
     Emissao,
     AceiteDestinatario,
     DataAceite,
     CodigoSEFAZ,
     StatusSEFAZ,
     MensagemSEFAZ,
     DataEmissao,
     DataGravacao,
     CNPJEmitente, 
     TextoXML,
     Evolucao,
     Filial
) 
OUTPUT Inserted.Id                       
values ( 
     @ChaveNFe, 
     @Evento, 
     @IdNota, 
     @Emissao,
     @AceiteDestinatario,
     @DataAceite,
     @CodigoSEFAZ,
     @StatusSEFAZ,
     @MensagemSEFAZ,
     @DataEmissao,
     @DataGravacao,
     @CNPJEmitente, 
     compress(@TextoXML),
     @Evolucao,
     @Filial
) ";
                        command.Parameters.Clear();
                        // Trim on ChaveNFe, CodigoSEFAZ and StatusSEFAZ throws on null, and the
                        // catch then turns that into returned text.
                        command.Parameters.Add(new SqlParameter("@ChaveNFe", xml.ChaveNFe.Trim()));
                        command.Parameters.Add(new SqlParameter("@Evento", xml.Evento));
                        // IdNota passes through Util.GetDBNull here and in Alterar, while
                        // AlterarIDNota binds the raw value.
                        command.Parameters.Add(new SqlParameter("@IdNota", Util.GetDBNull(xml.IdNota)));
                        command.Parameters.Add(new SqlParameter("@Emissao", xml.Emissao));
                        command.Parameters.Add(new SqlParameter("@AceiteDestinatario", xml.AceiteDestinatario));
                        command.Parameters.Add(new SqlParameter("@DataAceite", xml.DataAceite));
                        command.Parameters.Add(new SqlParameter("@CodigoSEFAZ", xml.CodigoSEFAZ.Trim()));
                        command.Parameters.Add(new SqlParameter("@StatusSEFAZ", xml.StatusSEFAZ.Trim()));
                        command.Parameters.Add(new SqlParameter("@MensagemSEFAZ", xml.MensagemSEFAZ));
                        command.Parameters.Add(new SqlParameter("@DataEmissao", xml.DataEmissao));
                        command.Parameters.Add(new SqlParameter("@DataGravacao", xml.DataGravacao));
                        command.Parameters.Add(new SqlParameter("@CNPJEmitente", xml.CNPJEmitente));
                        command.Parameters.Add(new SqlParameter("@TextoXML", xml.TextoXML));
                        command.Parameters.Add(new SqlParameter("@Evolucao", xml.Evolucao));
                        command.Parameters.Add(new SqlParameter("@Filial", xml.CodFilial));

                        // A failure is appended to the returned text rather than thrown, unlike
                        // Alterar.
                        xml.Id = Util.ConverteParaInteiro(command.ExecuteScalar());

                        // Logging runs only after ExecuteScalar has returned, so a failed insert
                        // is not logged as INCL.
                        LoggDAL.Incluir("XML", xml.ChaveNFe, "INCL", "");
                    }

                    catch (Exception erroGravar)
                    {
                        erros += "MVXMLDAL - Falha na inclusão de xml. \n" + erroGravar.Message;
                    }

                    // An empty string means no validation, duplicate or database message. A
                    // non-empty text can come back even though the row was inserted.
                    return erros;
                }
            }
        }

        /// <summary>
        /// Existence is checked by key and event, but the update targets Id, so xml.Id must already
        /// be set, for example by Existe(MVXML).
        /// </summary>
        public static string Alterar(MVXML xml)
        {
            // Unlike Incluir, any validation message aborts the call before the database is
            // touched.
            string erros = MVXMLDAL.Consistir(xml);
            if (!erros.Equals(""))
            {
                throw new Exception("MVXMLDAL - Erros detectados. \n" + erros);
            }

            // Existence is checked with the key and event now held in xml, so changing either to a
            // pair with no row throws here, even though the update itself targets Id.
            if (!MVXMLDAL.Existe(xml.ChaveNFe, xml.Evento))
            {
                throw new Exception("MVXMLDAL - Não existe o xml.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    try
                    {
                        conexao.Open();

                        // Every column except Id is rewritten, key and event included, and
                        // TextoXML is compressed again from the text held in xml.
                        string cmd = @"update MVXML set 
     ChaveNFE = @ChaveNFe, 
     Evento = @Evento, 
     IdNota = @IdNota, 
     Emissao = @Emissao,
     AceiteDestinatario = @AceiteDestinatario,
     DataAceite = @DataAceite,
     CodigoSEFAZ = @CodigoSEFAZ,
     StatusSEFAZ = @StatusSEFAZ,
     MensagemSEFAZ = @MensagemSEFAZ,
     DataEmissao = @DataEmissao,
     DataGravacao = @DataGravacao,
     CNPJEmitente = @CNPJEmitente, 
     TextoXML = compress(@TextoXML),
     Evolucao = @Evolucao,
     Filial = @Filial
where Id = @Id";
                        command.CommandText = cmd;
                        command.Connection = conexao;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Id", xml.Id));
                        command.Parameters.Add(new SqlParameter("@ChaveNFe", xml.ChaveNFe.Trim()));
                        command.Parameters.Add(new SqlParameter("@Evento", xml.Evento));
                        command.Parameters.Add(new SqlParameter("@IdNota", Util.GetDBNull(xml.IdNota)));
                        command.Parameters.Add(new SqlParameter("@Emissao", xml.Emissao));
                        command.Parameters.Add(new SqlParameter("@AceiteDestinatario", xml.AceiteDestinatario));
                        command.Parameters.Add(new SqlParameter("@DataAceite", xml.DataAceite));
                        command.Parameters.Add(new SqlParameter("@CodigoSEFAZ", xml.CodigoSEFAZ.Trim()));
                        command.Parameters.Add(new SqlParameter("@StatusSEFAZ", xml.StatusSEFAZ.Trim()));
                        command.Parameters.Add(new SqlParameter("@MensagemSEFAZ", xml.MensagemSEFAZ));
                        command.Parameters.Add(new SqlParameter("@DataEmissao", xml.DataEmissao));
                        command.Parameters.Add(new SqlParameter("@DataGravacao", xml.DataGravacao));
                        command.Parameters.Add(new SqlParameter("@CNPJEmitente", xml.CNPJEmitente));
                        command.Parameters.Add(new SqlParameter("@TextoXML", xml.TextoXML));
                        command.Parameters.Add(new SqlParameter("@Evolucao", xml.Evolucao));
                        command.Parameters.Add(new SqlParameter("@Filial", xml.CodFilial));

                        command.ExecuteNonQuery();

                        // Logged as ALTE only after the update ran without an exception.
                        LoggDAL.Incluir("XML", xml.ChaveNFe, "ALTE", "");
                    }

                    catch (Exception erroAlterar)
                    {
                        throw new Exception("MVXMLDAL - Falha na alteração de xml. \n" + erroAlterar.Message);
                    }

                    // erros is always empty here, since any message threw above.
                    return erros;
                }
            }
        }

        /// <summary>
        /// Runs the full Consistir and the key/event check even though only IdNota is written, so
        /// every other field of xml must still be valid. The update targets Id, so xml.Id has to be
        /// set.
        /// </summary>
        public static string AlterarIDNota(MVXML xml)
        {
            string erros = MVXMLDAL.Consistir(xml);
            if (!erros.Equals(""))
            {
                throw new Exception("MVXMLDAL - Erros detectados. \n" + erros);
            }

            if (!MVXMLDAL.Existe(xml.ChaveNFe, xml.Evento))
            {
                throw new Exception("MVXMLDAL - Não existe o xml.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    try
                    {
                        conexao.Open();

                        string cmd = @"update MVXML set 
     IdNota = @IdNota
where Id = @Id";
                        command.CommandText = cmd;
                        command.Connection = conexao;
                        command.Parameters.Clear();

                        command.Parameters.Add(new SqlParameter("@Id", xml.Id));
                        // The raw IdNota is bound, so 0 is stored as 0 here, while Incluir and
                        // Alterar pass it through Util.GetDBNull.
                        command.Parameters.Add(new SqlParameter("@IdNota", xml.IdNota));

                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("XML", xml.ChaveNFe, "ALTE", "");
                    }

                    catch (Exception erroAlterar)
                    {
                        throw new Exception("MVXMLDAL - Falha na alteração de xml para inserir id nota. \n" + erroAlterar.Message);
                    }

                    return erros;
                }
            }
        }

        /// <summary>
        /// Existence is checked by key and event but the delete targets xml.Id, so the Id must
        /// belong to that pair. Existe never finds a 110110 event, so such a row always throws
        /// here.
        /// </summary>
        public static string Excluir(MVXML xml)
        {
            string erros = "";

            if (!MVXMLDAL.Existe(xml.ChaveNFe, xml.Evento))
            {
                throw new Exception("MVXMLDAL - Não existe o xml.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    try
                    {
                        conexao.Open();
                        // Delegates the delete to the command-based overload on this connection,
                        // with no transaction.
                        MVXMLDAL.Excluir(xml, command);

                        LoggDAL.Incluir("XML", xml.ChaveNFe, "EXCL", "");
                    }

                    catch (Exception erroExcluir)
                    {
                        throw new Exception("MVXMLDAL - Falha na exclusão de xml. \n" + erroExcluir.Message);
                    }

                    return erros;
                }
            }
        }

        /// <summary>
        /// Runs on the caller's command and transaction and does not open or commit anything. Note
        /// that Excluir(MVXML) logs the deletion twice.
        /// </summary>
        public static string Excluir(MVXML xml, SqlCommand command)
        {
            string erros = "";

            try
            {
                // Parameters are cleared first because Limpar passes the same command for every
                // Id, so each call binds only its own @Id.
                command.CommandText = " delete from MVXML where Id = @Id ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Id", xml.Id));
                command.ExecuteNonQuery();

                // Each deleted row is logged on its own under its key.
                LoggDAL.Incluir("XML", xml.ChaveNFe, "EXCL", "");
            }

            catch (Exception erroExcluir)
            {
                throw new Exception("MVXMLDAL - Falha na exclusão de xml. \n" + erroExcluir.Message);
            }

            return erros;
        }

        /// <summary>
        /// Collects the message of every field check into one string, each message ending in a
        /// newline; an empty result means all checks passed. ConsistirIdNota and ConsistirFilial
        /// query the database, so validating one object costs extra round trips.
        /// </summary>
        public static string Consistir(MVXML xml)
        {
            string erros = "";
            erros += MVXMLDAL.ConsistirId(xml.Id.ToString());

            // Only event XML requires a key; other rows with no linked note carry none.
            if (xml.Evento.ToString() == "XML") //para xml fiscal qualquer outro registro de xml sem nota associada não conterá chave
                erros += MVXMLDAL.ConsistirChave(xml.ChaveNFe);

            erros += MVXMLDAL.ConsistirEvento(xml.Evento.ToString());
            erros += MVXMLDAL.ConsistirIdNota(xml.IdNota.ToString());
            erros += MVXMLDAL.ConsistirEmissao(xml.Emissao);
            erros += MVXMLDAL.ConsistirAceiteDestinatario(xml.AceiteDestinatario);
            erros += MVXMLDAL.ConsistirDataAceite(xml.DataAceite.ToString());
            erros += MVXMLDAL.ConsistirStatusSEFAZ(xml.StatusSEFAZ);
            erros += MVXMLDAL.ConsistirCodigoSEFAZ(xml.CodigoSEFAZ);
            erros += MVXMLDAL.ConsistirMensagemSEFAZ(xml.MensagemSEFAZ);
            erros += MVXMLDAL.ConsistirDataEmissao(xml.DataEmissao.ToString());
            erros += MVXMLDAL.ConsistirDataGravacao(xml.DataGravacao.ToString());
            erros += MVXMLDAL.ConsistirCNPJEmitente(xml.CNPJEmitente);
            erros += MVXMLDAL.ConsistirTextoXML(xml.TextoXML);
            erros += MVXMLDAL.ConsistirEvolucao(xml.Evolucao);
            erros += MVXMLDAL.ConsistirFilial(xml.CodFilial);
            return erros;
        }
        public static string ConsistirId(string x)
        {
            string erros = "";
            // Id must be numeric between 0 and 99999999.
            if (!Util.ConsistirNum(x, 0, 0, 99999999).Equals(""))
            {
                erros = "Id NFe inválido. " + x + Environment.NewLine;
            }
            return erros;
        }
        public static string ConsistirChave(string x)
        {
            string erros = "";
            // Accepts digits only, one to fifty of them, after trimming: a 44-digit key passes,
            // while an empty key, letters or inner spaces fail. A null key throws on Trim.
            if (!System.Text.RegularExpressions.Regex.IsMatch(x.Trim(), @"(^[0-9]{1,50}$)"))
            {
                erros = "Chave NFe inválida. " + x + Environment.NewLine;
            }
            return erros;
        }
        public static string ConsistirIdNota(string id)
        {
            string erros = "";
            // A non-numeric value returns at once, so the int.Parse below only runs on text that
            // ConsistirNum accepted.
            if (!Util.ConsistirNum(id, 0, 0, 9999999).Equals(""))
            {
                return "Id da nota não numérico " + id + Environment.NewLine;
            }
            else
            {
                // IdNota 0 means "no note" and skips the existence check.
                int nId = int.Parse(id);
                if (nId != 0)
                {
                    // Each non-zero IdNota is looked up through MVDAL.Existe, so the note must
                    // already exist before its XML row is written.
                    if (!MVDAL.Existe(nId))
                    {
                        erros = "Não existe nota com este id " + id + Environment.NewLine;
                    }
                }
            }
            return erros;
        }
        public static string ConsistirEvento(string x)
        {
            string erros = "";
            // The event must belong to MVXML.EventosValidos, as judged by Util.ConsistirFaixa.
            if (!Util.ConsistirFaixa(x, Modelo.Cadastro.MVXML.EventosValidos).Equals(""))
            {
                erros = "Evento da nota inválido " + x + Environment.NewLine;
            }
            return erros;
        }
        public static string ConsistirEmissao(string x)
        {
            string erros = "";
            if (!Util.ConsistirFaixa(x, Modelo.Cadastro.MVXML.EmissoesValidas).Equals(""))
            {
                erros = "Emissão inválida " + x + Environment.NewLine;
            }
            return erros;
        }
        public static string ConsistirStatus(string x)
        {
            string erros = "";
            // Checks against EvolucoesValidas, the same list that ConsistirEvolucao uses.
            if (!Util.ConsistirFaixa(x, Modelo.Cadastro.MVXML.EvolucoesValidas).Equals(""))
            {
                erros = "Status inválido " + x + Environment.NewLine;
            }
            return erros;
        }
        public static string ConsistirAceiteDestinatario(string x)
        {
            string erros = "";
            if (!Util.ConsistirFaixa(x, Modelo.Cadastro.MVXML.AceitesValidos).Equals(""))
            {
                erros = "Aceite do destinatário inválido " + x + Environment.NewLine;
            }
            return erros;
        }
        public static string ConsistirDataAceite(string x)
        {
            string erros = "";
            if (!Util.ConsistirData(x, 1000, 1000).Equals(""))
            {
                erros = "Data do aceite inválida " + x + Environment.NewLine;
            }
            return erros;
        }
        public static string ConsistirStatusSEFAZ(string x)
        {
            string erros = "";
            if (!Util.ConsistirAlfaBranco(x, 2).Equals(""))
            {
                erros = "Status SEFAZ inválido " + x + Environment.NewLine;
            }
            return erros;
        }
        public static string ConsistirCodigoSEFAZ(string x)
        {
            string erros = "";
            if (!Util.ConsistirAlfaBranco(x, 4).Equals(""))
            {
                erros = "Código SEFAZ inválido " + x + Environment.NewLine;
            }
            return erros;
        }
        public static string ConsistirMensagemSEFAZ(string x)
        {
            string erros = "";
            if (!Util.ConsistirAlfaBranco(x, 8000).Equals(""))
            {
                erros = "Mensagem SEFAZ inválida " + x + Environment.NewLine;
            }
            return erros;
        }
        public static string ConsistirDataEmissao(string x)
        {
            string erros = "";
            if (!Util.ConsistirData(x).Equals(""))
            {
                erros = "Data de emissão inválida " + x + Environment.NewLine;
            }
            return erros;
        }
        public static string ConsistirDataGravacao(string x)
        {
            string erros = "";
            if (!Util.ConsistirData(x).Equals(""))
            {
                erros = "Data de gravação inválida " + x + Environment.NewLine;
            }
            return erros;
        }
        public static string ConsistirCNPJEmitente(string x)
        {
            string erros = "";
            // The cleaned CNPJ is only checked and shown in the message; xml.CNPJEmitente itself
            // is not changed, so it is stored as given.
            x = Util.LimparCaracteres(x);
            if (!Util.ConsistirAlfa(x, 14).Equals(""))
                erros = "CNPJ do Emissor inválido. " + x + Environment.NewLine;

            return erros;
        }
        public static string ConsistirTextoXML(string x)
        {
            string erros = "";
            x = Util.LimparCaracteres(x);
            return erros;
        }
        public static string ConsistirEvolucao(string x)
        {
            string erros = "";
            if (!Util.ConsistirFaixa(x, Modelo.Cadastro.MVXML.EvolucoesValidas).Equals(""))
            {
                erros = "Evolução inválida " + x + Environment.NewLine;
            }
            return erros;
        }
        /// <summary>
        /// Runs a database query per validation.
        /// </summary>
        public static string ConsistirFilial(string x)
        {
            string erros = "";
            // FilialDAL.Existe decides validity, and the message repeats the code as given.
            if (!FilialDAL.Existe(x))
            {
                erros = "Filial inválida " + x + Environment.NewLine;
            }
            return erros;
        }

        /// <summary>
        /// Streams the XML, keeping the element name per depth; text is matched by its parent tags
        /// at depths 3 and 4. More than 16 nesting levels throws.
        /// </summary>
        public static void Importacao(MV nota, string caminho)
        {
            try
            {
                // DtdProcessing.Ignore skips any DOCTYPE instead of failing on it.
                XmlTextReader reader = new XmlTextReader(caminho);
                reader.DtdProcessing = DtdProcessing.Ignore;
                // In a file wrapped in nfeProc, nfeProc sits at depth 0, NFe at 1, infNFe at 2,
                // ide or emit at 3 and a field such as cUF at 4, with its text node at depth 5.
                // tagName keeps the last element name seen at each depth, so a text node is
                // matched by the names of its ancestors at depths 3 and 4.
                string[] tagName = new string[16];
                int nodeDepth = 0;

                while (reader.Read())
                {
                    nodeDepth = reader.Depth;
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Only element names are stored. Deeper slots keep names from earlier
                            // siblings until overwritten, which has no effect because only slots 3
                            // and 4 are read.
                            tagName[nodeDepth] = reader.Name.Trim();
                            break;
                        case XmlNodeType.Text:
                            if (tagName[3].Equals("ide"))
                            {
                                if (tagName[4].Equals("cUF"))
                                {
                                    // MG is the default when no state code matches. The table is
                                    // read as code/abbreviation pairs, so the abbreviation follows
                                    // its code.
                                    nota.Agente.Estado = "MG";
                                    for (int i = 0; i < 51; i++)
                                    {
                                        if (Modelo.Cadastro.Estado.SiglasIBGE[i].Equals(reader.Value.Trim()))
                                        {
                                            nota.Agente.Estado = Modelo.Cadastro.Estado.SiglasIBGE[i + 1];
                                        }
                                    }
                                }
                                if (tagName[4].Equals("serie"))
                                {
                                    // serie is stored as read, without Trim, while nNF is parsed
                                    // to int and throws on non-numeric text.
                                    nota.Serie.Codigo = reader.Value;
                                }
                                if (tagName[4].Equals("nNF"))
                                {
                                    nota.Numero = int.Parse(reader.Value);
                                }
                            }
                            else if (tagName[3].Equals("emit"))
                            {
                                if (tagName[4].Equals("CNPJ"))
                                {
                                    // The emitter fields land on nota.Agente, the same object that
                                    // receives the state from cUF.
                                    nota.Agente.CNPJ = reader.Value.Trim();
                                }
                                if (tagName[4].Equals("xNome"))
                                {
                                    nota.Agente.Nome = reader.Value.Trim();
                                }
                                if (tagName[4].Equals("xFat"))
                                {
                                    nota.Agente.NomeReduzido = reader.Value.Trim();
                                }
                            }
                            break;
                        case XmlNodeType.EndElement:
                            break;
                    }
                }
            }
            catch (Exception erroImportarXml)
            {
                // Any failure, including a missing file or a parse error, is rethrown with the
                // XMLDAL prefix.
                throw new Exception("XMLDAL - Falha na importação de XML. \n" + erroImportarXml.Message);
            }
        }

        /// <summary>
        /// Collects the Ids first, then deletes them all in a single transaction on a second
        /// connection, so a failure rolls back the whole purge.
        /// </summary>
        public static void Limpar(DateTime data)
        {
            // Ids are gathered in full before any delete, so the reading connection is closed
            // before the transaction starts.
            List<int> lIds = new List<int>();
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {

                    string cmd = @"select Id
 from MVXML 
where DataEmissao < @Data
order by Id";
                    command.CommandText = cmd;
                    command.Parameters.Clear();
                    // data.Date drops the time part, so rows emitted on the given day itself are
                    // kept and only earlier days are removed.
                    command.Parameters.Add(new SqlParameter("@Data", data.Date));
                    conexao.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader != null)
                        {
                            while (reader.Read())
                            {
                                // A NULL Id would not be null here (it is DBNull), so int.Parse
                                // would throw instead of using 0.
                                int id = int.Parse((reader["Id"] == null ? "0" : reader["Id"]).ToString());
                                lIds.Add(id);
                            }
                        }
                    }
                }
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlTransaction transacao = conexao.BeginTransaction())
                {
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        try
                        {
                            // SqlClient requires a command on a connection with an open
                            // transaction to carry that transaction, so this assignment must stay
                            // ahead of the first delete.
                            command.Transaction = transacao;
                            foreach (int id in lIds)
                            {
                                MVXML xml = new MVXML();
                                xml.Id = id;
                                // The same command is reused for every Id; Excluir clears and
                                // rebinds @Id on each call.
                                MVXMLDAL.Excluir(xml, command);
                            }
                            // Commit happens only after every delete has succeeded; an empty Id
                            // list still commits and logs.
                            transacao.Commit();

                            LoggDAL.Incluir("MVXML", "Coleção", "LIMPEZA", "Limpeza de anteriores a " + data.ToString("dd/MM/yyyy"));
                        }

                        catch (Exception erroLimpar)
                        {
                            // The failure is logged before the exception is rethrown with the
                            // class prefix.
                            LoggDAL.Incluir("MVXML", "Coleção", "FALHA", "Falha na limpeza de XML anteriores a " + data.ToString("dd/MM/yyyy") + " " + erroLimpar.Message.Trim());
                            throw new Exception("MVXMLDAL - Falha na limpeza de xmls. \n" + erroLimpar.Message);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same criterion as Limpar (DataEmissao before the date); the date is inlined as yyyyMMdd, a
        /// fixed format.
        /// </summary>
        public static int Contar(DateTime data)
        {
            int r = 0;

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    try
                    {
                        conexao.Open();
                        // The date goes in as a yyyyMMdd literal compared at midnight, the same
                        // cut-off Limpar uses with data.Date, so Contar(d) counts the rows
                        // Limpar(d) would delete at that moment.
                        command.CommandText = " select count(*) from MVXML " +
                               " where DataEmissao < '" + data.ToString("yyyyMMdd") + "' ";
                        r = (int)command.ExecuteScalar();
                    }

                    catch (Exception erroContar)
                    {
                        throw new Exception("MVXMLDAL - Falha na contagem de xml. \n" + erroContar.Message);
                    }

                    return r;
                }
            }
        }
        /// <summary>
        /// Builds the NF-e or NFC-e INI from a loaded MV note: identification, emitter and
        /// recipient, delivery, items with their tax groups, totals, transport, payment and
        /// additional data. Several values are read from the database during the build: the client,
        /// the country, expense types, lots, order numbers, retained ST and referenced quantities.
        /// Decimals are written with ToString() in the current culture. mostraParelas only controls
        /// whether Duplicata sections are written.
        /// </summary>
        public static string GeraIniNfe(MV nota, bool mostraParelas = true)
        {
            // IniFile collects sections and keys in memory; nothing is rendered until GetContents
            // at the end.
            IniFile ini = new IniFile();
            ini["infNFe"]["versao"] = "4.00";

            // GeracNF depends only on the number, so this cNF is the same value MontaChave embeds
            // in the access key for the same note.
            ini["Identificacao"]["cNF"] = GeracNF(nota.Numero);
            // Cut to 60 characters, so a 75-character operation name keeps its first 60. The cut
            // is taken from the untrimmed text, so leading spaces count toward the 60.
            ini["Identificacao"]["natOp"] = nota.NomeNaturezaOperacao.Trim().Length <= 60 ? nota.NomeNaturezaOperacao.Trim() : nota.NomeNaturezaOperacao.Substring(0, 60);
            // NFC-e uses model 65 with print type 4; every other species is written as model 55
            // with print type 1.
            if (nota.EspecieNota == "NFCE")
            {
                ini["Identificacao"]["mod"] = "65";
                ini["Identificacao"]["tpImp"] = "4";
            }
            else
            {
                ini["Identificacao"]["mod"] = "55";
                ini["Identificacao"]["tpImp"] = "1";
            }
            int serie = 0;
            try
            {
                // Converting with ToInt16 only validates that the series is numeric; the INI
                // receives the original text, not the parsed value.
                serie = Convert.ToInt16(nota.Serie.Codigo);
            }
            catch (Exception)
            {
                throw new ArgumentException("Série não é numérica");
            }

            // The series text is written as given; only its numeric form was checked above.
            ini["Identificacao"]["serie"] = nota.Serie.Codigo;
            ini["Identificacao"]["numero"] = nota.Numero;
            ini["Identificacao"]["dhEmi"] = nota.DataEmissao.ToString("dd/MM/yyyy") + " " + nota.HoraEmissao.ToString("HH:mm:ss");
            // A year of 1900 is treated as "no entry/exit date" and omits dhSaiEnt. The time part
            // reuses the emission time, since no separate exit time is read.
            if (!nota.DataEntSai.Equals(null) && nota.DataEntSai.ToString("yyyy") != "1900")
            {
                ini["Identificacao"]["dhSaiEnt"] = nota.DataEntSai.ToString("dd/MM/yyyy") + " " + nota.HoraEmissao.ToString("HH:mm:ss");
            }

            // tpNF is 1 (outgoing) only when Fato starts with S; an empty Fato throws on
            // Substring.
            if (nota.Fato.Substring(0, 1) == "S")
                ini["Identificacao"]["tpNF"] = "1";
            else
                ini["Identificacao"]["tpNF"] = "0";

            string idDest;
            // Destination scope comes from the first item's CFOP only. A CFOP starting with 3 or 7
            // means foreign, 2 or 6 means interstate, anything else means internal. An empty Itens
            // list throws here.
            if (nota.Itens[0].CFOP.Codigo.Substring(0, 1) == "7" || nota.Itens[0].CFOP.Codigo.Substring(0, 1) == "3")
                idDest = "3";
            else if (nota.Itens[0].CFOP.Codigo.Substring(0, 1) == "2" || nota.Itens[0].CFOP.Codigo.Substring(0, 1) == "6")
                idDest = "2";
            else
                idDest = "1";

            ini["Identificacao"]["idDest"] = idDest;

            // finNFe is the note's finality code as stored; later branches test it for 2, 3 and 4.
            ini["Identificacao"]["finNFe"] = nota.NFeFinalidade;
            // Final consumer when the recipient is a non-taxpayer (type 9), the destination is C,
            // or the document is an NFC-e. The value also gates the ST-retained lookup further
            // down.
            string indFinal = "0";
            if (nota.Agente.TipoContribuinte == "9" || nota.Destinacao == "C" || nota.EspecieNota == "NFCE")
                indFinal = "1";
            ini["Identificacao"]["indFinal"] = indFinal;
            // Presence, emission form and the contingency date and justification are passed
            // through unchanged from the note.
            ini["Identificacao"]["indPres"] = nota.Presencial;
            ini["Identificacao"]["procEmi"] = 0;
            ini["Identificacao"]["verProc"] = "MelroVo_Dfe 1.0";
            ini["Identificacao"]["TpEmis"] = nota.NFeFormaEmissao;
            ini["Identificacao"]["dhCont"] = nota.ContigenciaDataHora;
            ini["Identificacao"]["xJust"] = nota.ContingenciaJustificativa;

            string sNFRef = "";
            if (nota.NotasReferenciadas.Count == 0)
            {
                // With no structured references, a key can be embedded in the fiscal text as
                // NFE_REF[<44 digits>]. Offset 8 skips the marker, and the closing bracket must
                // sit exactly 44 characters later, or nothing is referenced.
                int nPosRef = nota.TextoFiscal.ToUpper().IndexOf("NFE_REF[");
                // With the marker at position 10, the key runs from 18 to 61 and the bracket must
                // sit at 62, which also has to lie inside the right-trimmed text.
                if (nPosRef >= 0 && nPosRef + 44 + 8 < nota.TextoFiscal.TrimEnd().Length &&
                    nota.TextoFiscal.Substring(nPosRef + 44 + 8, 1) == "]")
                {
                    sNFRef = nota.TextoFiscal.Substring(nPosRef + 8, 44);
                    int i = 1;
                    // Only one key can come from the text, so it always goes to section NFRef001.
                    ini["NFRef" + i.ToString("D3")]["refNFe"] = sNFRef;
                }
            }
            else
            {
                // Structured references take priority: each one becomes NFRef001, NFRef002 and so
                // on, with its key fetched through MVDAL.GetChaveNFe.
                for (int i = 0; i < nota.NotasReferenciadas.Count; i++)
                {
                    int nIni = i + 1;
                    ini["NFRef" + nIni.ToString("D3")]["refNFe"] = MVDAL.GetChaveNFe(nota.NotasReferenciadas[i]);
                }
            }

            // The client record is read so that a foreign recipient (state EX) can send its
            // document as idEstrangeiro.
            CliFor aux = new CliFor();

            aux.Codigo = nota.Agente.Codigo;
            CliforDAL.Ler(aux);

            // The emitter block comes from the branch and its Variante address; cUF is derived
            // from the same state text through EstadoParaCodUF.
            ini["Emitente"]["CRT"] = nota.Filial.RegimeTributario;
            ini["Emitente"]["CNPJCPF"] = nota.Filial.CNPJ;
            ini["Emitente"]["xNome"] = nota.Filial.RazaoFiscal;
            ini["Emitente"]["xFant"] = nota.Filial.Nome;
            ini["Emitente"]["IE"] = nota.Filial.InscricaoEstadual;
            ini["Emitente"]["IM"] = nota.Filial.InscMunicipal;
            ini["Emitente"]["CNAE"] = nota.Filial.CNAE;
            ini["Emitente"]["xLgr"] = nota.Filial.Variante.Logradouro;
            ini["Emitente"]["nro"] = nota.Filial.Variante.Numero;
            ini["Emitente"]["xCpl"] = nota.Filial.Variante.Complemento;
            ini["Emitente"]["xBairro"] = nota.Filial.Variante.Bairro;
            ini["Emitente"]["cMun"] = nota.Filial.CodigoMunicipio;
            ini["Emitente"]["xMun"] = nota.Filial.Variante.Cidade;
            ini["Emitente"]["UF"] = nota.Filial.Variante.Estado;
            ini["Emitente"]["cUF"] = EstadoParaCodUF(nota.Filial.Variante.Estado);
            ini["Emitente"]["CEP"] = nota.Filial.Variante.CEP;
            ini["Emitente"]["Pais"] = "BRASIL";
            ini["Emitente"]["cPais"] = 1058;
            // First phone of the list, digits only.
            ini["Emitente"]["Fone"] = Modelo._Util.Util.ExtrairNumeros(Modelo._Util.Util.ObtemPrimeiroElemento(nota.Filial.Variante.TelefonePrincipal));

            // The recipient block is skipped only for an NFC-e issued to the generic consumer
            // code.
            if (nota.EspecieNota != "NFCE" || (nota.EspecieNota == "NFCE" && nota.Agente.Codigo != Generico.Cliente))
            {
                // State EX marks a foreign recipient: the client document goes to idEstrangeiro
                // and no CNPJCPF is written.
                if (nota.Agente.Estado.Trim() == "EX")
                    ini["Destinatario"]["idEstrangeiro"] = aux.Documento;
                else
                    ini["Destinatario"]["CNPJCPF"] = nota.Agente.CNPJ;

                // Appends the client code to the name only when the option is on and the combined
                // text fits the 60-character limit; otherwise the plain name is used.
                if (RegraNegocio.CodNomeCliNFe == "S" && (nota.Agente.Nome.Trim() + " - " + nota.Agente.Codigo.Trim()).Length <= 60)
                    ini["Destinatario"]["xNome"] = nota.Agente.Nome.Trim() + " - " + nota.Agente.Codigo.Trim();
                else
                    ini["Destinatario"]["xNome"] = nota.Agente.Nome;

                // indIEDest is the contributor type as stored; types 1 and 9 drive the IE rule
                // below.
                ini["Destinatario"]["indIEDest"] = nota.Agente.TipoContribuinte;
                // IE is sent for taxpayers (type 1), or for type 9 when a real registration is
                // present, that is, not ISENTO and not empty.
                if (nota.Agente.TipoContribuinte == "1" || (nota.Agente.TipoContribuinte == "9" && nota.Agente.InscricaoEstadual != "ISENTO" && nota.Agente.InscricaoEstadual != ""))
                {
                    ini["Destinatario"]["IE"] = nota.Agente.InscricaoEstadual;
                }
                // Only the first e-mail in the recipient's list is sent.
                ini["Destinatario"]["Email"] = Modelo._Util.Util.ObtemPrimeiroElemento(nota.Agente.Variante.EMail);
                ini["Destinatario"]["xLgr"] = nota.Agente.Variante.Logradouro;
                ini["Destinatario"]["nro"] = nota.Agente.Variante.Numero;
                ini["Destinatario"]["xCpl"] = nota.Agente.Variante.Complemento;
                ini["Destinatario"]["xBairro"] = nota.Agente.Variante.Bairro;
                ini["Destinatario"]["cMun"] = nota.Agente.Variante.CodigoMunicipio;
                ini["Destinatario"]["xMun"] = nota.Agente.Variante.Cidade;
                ini["Destinatario"]["UF"] = nota.Agente.Variante.Estado;
                ini["Destinatario"]["CEP"] = nota.Agente.Variante.CEP;
                ini["Destinatario"]["Fone"] = Modelo._Util.Util.ExtrairNumeros(Modelo._Util.Util.ObtemPrimeiroElemento(nota.Agente.Variante.TelefonePrincipal));

                // The country record is fetched by the Variante.Pais text, the same value that the
                // overrides below compare.
                Pais aux2 = new Pais();
                aux2.Id = nota.Agente.Variante.Pais;
                PaisDAL.Ler(aux2);

                // Hard-coded BACEN codes override the table lookup for these three country names;
                // other countries keep the value read by PaisDAL.
                if (nota.Agente.Variante.Pais.Trim() == "BRASIL")
                    aux2.IdBACEN = "1058";
                if (nota.Agente.Variante.Pais.Trim() == "EUA")
                    aux2.IdBACEN = "2496";
                if (nota.Agente.Variante.Pais.Trim() == "CHINA")
                    aux2.IdBACEN = "1600";

                ini["Destinatario"]["cPais"] = aux2.IdBACEN;
                ini["Destinatario"]["Pais"] = aux2.Nome;
            }

            //Entrega
            if (nota.EnderecoEntrega.Logradouro.Trim() != "" &&
                nota.EnderecoEntrega.Bairro.Trim() != "" &&
                nota.EnderecoEntrega.Cidade.Trim() != "" &&
                nota.EnderecoEntrega.Logradouro.Trim() != nota.Agente.EnderecoEntrega.Logradouro.Trim() &&
                nota.EnderecoEntrega.Numero.ToString() != nota.Agente.EnderecoEntrega.Numero.ToString())
            {
                // Reached only when the note's delivery address has street, district and city
                // filled and differs from the client's registered delivery address in both street
                // and number. The recipient's CNPJ and name are reused for the delivery block.
                ini["Entrega"]["CNPJCPF"] = nota.Agente.CNPJ;
                ini["Entrega"]["xNome"] = nota.Agente.Nome;
                ini["Entrega"]["xLgr"] = nota.EnderecoEntrega.Logradouro;
                ini["Entrega"]["nro"] = nota.EnderecoEntrega.Numero.ToString();
                ini["Entrega"]["xCpl"] = nota.EnderecoEntrega.Complemento;
                ini["Entrega"]["xBairro"] = nota.EnderecoEntrega.Bairro;
                ini["Entrega"]["cMun"] = nota.EnderecoEntrega.CodigoMunicipio;
                ini["Entrega"]["xMun"] = nota.EnderecoEntrega.Cidade;
                ini["Entrega"]["UF"] = nota.EnderecoEntrega.Estado;
                ini["Entrega"]["CEP"] = nota.EnderecoEntrega.CEP;
                // Phone and e-mail of the delivery block are sent empty.
                ini["Entrega"]["Fone"] = "";
                ini["Entrega"]["Email"] = "";
            }

            //Autorizados a acessar o XML
            ini["autXML01"]["CNPJCPF"] = nota.CpfCnpjContador;

            // Totals per expense bucket; they feed both the per-item prorations and the Total
            // section.
            decimal totalFrete = 0;
            decimal totalSeguro = 0;
            decimal totalOutras = 0;
            decimal totalAduana = 0;
            for (int cont = 0; cont < nota.Despesas.Count; cont++)
            {
                // Only expenses flagged D (inside the invoice) are spread over items. Each
                // expense's type is read from the database to pick the bucket, and any unknown
                // type goes to "outras".
                if (nota.Despesas[cont].FlagDentroFora == "D")
                {
                    Despesa s = new Despesa();
                    s.Codigo = nota.Despesas[cont].Codigo;
                    DespesaDAL.Ler(s);
                    if (s.Tipo.Trim() == "ADUANA")
                        totalAduana += nota.Despesas[cont].Valor;
                    else if (s.Tipo.Trim() == "SEGURO")
                        totalSeguro += nota.Despesas[cont].Valor;
                    else if (s.Tipo.Trim() == "FRETE")
                        totalFrete += nota.Despesas[cont].Valor;
                    else
                        totalOutras += nota.Despesas[cont].Valor;
                }
            }

            // Gross item value, quantity times unit price without rounding; it is the denominator
            // of every proration factor.
            decimal totalItens = 0;
            for (int i = 0; i < nota.Itens.Count; i++)
            {
                totalItens += nota.Itens[i].Quantidade * nota.Itens[i].VrUnit;
            }
            // All four factors divide by the gross item total. A note whose items sum to zero
            // throws DivideByZeroException here.
            decimal fatorFrete = totalFrete / totalItens;
            decimal fatorSeguro = totalSeguro / totalItens;
            decimal fatorOutras = totalOutras / totalItens;
            decimal fatorAduana = totalAduana / totalItens;

            decimal somaFrete = 0;
            decimal somaSeguro = 0;
            decimal somaOutras = 0;
            decimal somaAduana = 0;

            decimal totalDesconto = 0;
            decimal totalProdutos = 0;

            decimal totalIPIDevol = 0;

            decimal totalBaseIcms = 0;
            decimal totalIcms = 0;
            decimal totalBaseIcmsSt = 0;
            decimal totalIcmsSt = 0;
            decimal totalIpi = 0;
            decimal totalII = 0;
            decimal totalPis = 0;
            decimal totalCofins = 0;
            decimal totalIcmsUfDest = 0;
            decimal totalFcpUfDest = 0;

            decimal totalBaseIbsCbs = 0;
            decimal totalIbs = 0;
            decimal totalIbsUf = 0;
            decimal totalIbsMun = 0;
            decimal totalCbs = 0;

            #region Itens da NFE
            for (int cont = 0; cont < nota.Itens.Count; cont++)
            {
                // With the CodProdutoNFe setting at S, the item's secondary code is sent as cProd;
                // otherwise the product code is used.
                if (RegraNegocio.CodProdutoNFe.Trim().ToUpper() == "S")
                    ini["Produto" + (cont + 1).ToString("D3")]["cProd"] = nota.Itens[cont].CodSecundario;
                else
                    ini["Produto" + (cont + 1).ToString("D3")]["cProd"] = nota.Itens[cont].Produto.Codigo;

                // The same GTIN fills both the commercial and the taxable EAN.
                ini["Produto" + (cont + 1).ToString("D3")]["cEAN"] = nota.Itens[cont].Produto.GTIN;
                ini["Produto" + (cont + 1).ToString("D3")]["cEANTrib"] = nota.Itens[cont].Produto.GTIN;
                ini["Produto" + (cont + 1).ToString("D3")]["xProd"] = nota.Itens[cont].Nome;
                ini["Produto" + (cont + 1).ToString("D3")]["NCM"] = nota.Itens[cont].Produto.NCM.Codigo;
                // A CEST made of seven zeros is treated as absent and sent blank.
                if (nota.Itens[cont].Produto.CodCest.Trim() == "0000000")
                {
                    ini["Produto" + (cont + 1).ToString("D3")]["CEST"] = "";
                }
                else
                {
                    ini["Produto" + (cont + 1).ToString("D3")]["CEST"] = nota.Itens[cont].Produto.CodCest;
                }
                ini["Produto" + (cont + 1).ToString("D3")]["EXTIPI"] = nota.Itens[cont].Produto.ExtIPI;
                ini["Produto" + (cont + 1).ToString("D3")]["CFOP"] = nota.Itens[cont].CFOP.Codigo;
                ini["Produto" + (cont + 1).ToString("D3")]["uCom"] = nota.Itens[cont].Unidade;
                // Finality 2 sends zero quantities while keeping the unit and total values.
                if (nota.NFeFinalidade == "2")
                {
                    ini["Produto" + (cont + 1).ToString("D3")]["qCom"] = "0";
                }
                else
                {
                    ini["Produto" + (cont + 1).ToString("D3")]["qCom"] = nota.Itens[cont].Quantidade.ToString("0.########");
                }
                // Unit and rounded values are written with decimal.ToString(), so the decimal
                // separator follows the current culture.
                ini["Produto" + (cont + 1).ToString("D3")]["vUnCom"] = (nota.Itens[cont].VrUnit).ToString();
                // vProd is rounded to cents per item, and totalProdutos adds the same rounded
                // values, so the vProd total matches the sum of the items.
                ini["Produto" + (cont + 1).ToString("D3")]["vProd"] = Math.Round(nota.Itens[cont].VrUnit * nota.Itens[cont].Quantidade, 2).ToString();
                ini["Produto" + (cont + 1).ToString("D3")]["uTrib"] = nota.Itens[cont].Unidade;
                if (nota.NFeFinalidade == "2")
                {
                    ini["Produto" + (cont + 1).ToString("D3")]["qTrib"] = "0";
                }
                else
                {
                    ini["Produto" + (cont + 1).ToString("D3")]["qTrib"] = nota.Itens[cont].Quantidade.ToString("0.########");
                }
                ini["Produto" + (cont + 1).ToString("D3")]["vUnTrib"] = (nota.Itens[cont].VrUnit).ToString();

                // Item discounts are summed as given for the vDesc total.
                totalDesconto += nota.Itens[cont].Desconto;

                totalProdutos += Math.Round(nota.Itens[cont].VrUnit * nota.Itens[cont].Quantidade, 2);

                // Freight is prorated by item value and rounded to cents. The last item absorbs
                // the rounding residue so the item values add up exactly to totalFrete. For
                // example, 10.00 split over three equal items gives 3.33, 3.33 and 3.34.
                decimal vFrete = Math.Round(nota.Itens[cont].Quantidade * nota.Itens[cont].VrUnit * fatorFrete, 2);
                // somaFrete carries the running sum of the rounded shares so that the last item
                // can be compared with totalFrete. Rounding can also overshoot: 2.00 over three
                // equal items gives 0.67 each, 2.01 in all, so the last item is lowered to 0.66.
                somaFrete += vFrete;
                // The residue check runs only on the final item, so the item order decides which
                // line receives the rounding difference.
                if (cont == nota.Itens.Count - 1)
                    if (somaFrete != totalFrete)
                    {
                        decimal a = totalFrete - somaFrete;
                        vFrete += a;
                        somaFrete += a;
                    }

                ini["Produto" + (cont + 1).ToString("D3")]["vFrete"] = vFrete.ToString();

                // Same last-item residue adjustment as freight, but somaSeguro is not updated with
                // the correction; it is only read again on the last item.
                decimal vSeguro = Math.Round(nota.Itens[cont].Quantidade * nota.Itens[cont].VrUnit * fatorSeguro, 2);
                somaSeguro += vSeguro;
                if (cont == nota.Itens.Count - 1)
                    if (somaSeguro != totalSeguro)
                    {
                        vSeguro += totalSeguro - somaSeguro;
                    }
                ini["Produto" + (cont + 1).ToString("D3")]["vSeg"] = vSeguro.ToString();

                // Other expenses follow the freight pattern, with fatorOutras and the same
                // last-item correction.
                decimal vOutro = Math.Round(nota.Itens[cont].Quantidade * nota.Itens[cont].VrUnit * fatorOutras, 2);
                somaOutras += vOutro;
                if (cont == nota.Itens.Count - 1)
                    if (somaOutras != totalOutras)
                        vOutro += totalOutras - somaOutras;
                ini["Produto" + (cont + 1).ToString("D3")]["vOutro"] = vOutro.ToString();

                // Customs expense uses fatorAduana and is not rounded, unlike the other
                // prorations. The last-item correction then forces the sum to equal totalAduana.
                decimal vDespAdu = nota.Itens[cont].Quantidade * nota.Itens[cont].VrUnit * fatorAduana;
                // vDespAdu is written only in the II group below, and only when the item has a
                // highlighted II line.
                somaAduana += vDespAdu;
                if (cont == nota.Itens.Count - 1)
                    if (somaAduana != totalAduana)
                        vDespAdu -= somaAduana - totalAduana;

                // This is the item's own discount, not a prorated share.
                ini["Produto" + (cont + 1).ToString("D3")]["vDesc"] = nota.Itens[cont].Desconto.ToString();

                // indTot 1 counts the item in the invoice total; bonus items (Bonificacao other
                // than N) use 2.
                if (nota.Itens[cont].Bonificacao == "N")
                {
                    ini["Produto" + (cont + 1).ToString("D3")]["indTot"] = 1;
                }
                else
                {
                    ini["Produto" + (cont + 1).ToString("D3")]["indTot"] = 2;
                }

                // Items linked to an order line get the external order number and item number from
                // PedidoDAL.GetNumeroExterno.
                if (nota.Itens[cont].SeqPedidoItem > 0)
                {
                    (string, int) rPed = PedidoDAL.GetNumeroExterno(nota.Itens[cont].SeqPedidoItem);
                    string numExtPed = rPed.Item1;
                    int numItemExt = rPed.Item2;
                    ini["Produto" + (cont + 1).ToString("D3")]["xPed"] = numExtPed;
                    ini["Produto" + (cont + 1).ToString("D3")]["nItemPed"] = numItemExt.ToString();
                }
                // vTotTrib is the item's presumed tax as stored.
                ini["Produto" + (cont + 1).ToString("D3")]["vTotTrib"] = nota.Itens[cont].ImpostoPresumido.ToString();

                // For lots L1 (5 units) and L2 (3 units) the text becomes "Lote:L1 Qte:5 Val:... ;
                // Lote:L2 Qte:3 Val:... ; ", with each validity date taken from the lot record.
                string RastroLote = "";
                if (nota.Itens[cont].Lotes.Count > 0)
                {
                    for (int i = 0; i < nota.Itens[cont].Lotes.Count; i++)
                    {
                        // Lots coded AUTOMATICO are left out of both the rastro sections and the
                        // appended lot text.
                        if (nota.Itens[cont].Lotes[i].CodLote.ToUpper().Trim() != "AUTOMATICO")
                        {
                            // Manufacturing and validity dates come from the lot record, read by
                            // product and lot code.
                            ProdutoLote aux2 = new ProdutoLote();
                            aux2.CodProduto = nota.Itens[cont].Produto.Codigo;
                            aux2.CodLote = nota.Itens[cont].Lotes[i].CodLote;
                            ProdutoLoteDAL.Ler(aux2);

                            // Sections are named rastro followed by item and lot, three digits
                            // each: item 2, lot 1 gives rastro002001. i counts every lot,
                            // including the skipped AUTOMATICO ones, so the numbers can have gaps.
                            ini["rastro" + (cont + 1).ToString("D3") + (i + 1).ToString("D3")]["nLote"] = nota.Itens[cont].Lotes[i].CodLote;
                            ini["rastro" + (cont + 1).ToString("D3") + (i + 1).ToString("D3")]["qLote"] = nota.Itens[cont].Lotes[i].Quantidade.ToString();
                            ini["rastro" + (cont + 1).ToString("D3") + (i + 1).ToString("D3")]["dFab"] = aux2.DataFabricacao.ToString("dd/MM/yyyy");
                            ini["rastro" + (cont + 1).ToString("D3") + (i + 1).ToString("D3")]["dVal"] = aux2.DataValidade.ToString("dd/MM/yyyy");

                            RastroLote = RastroLote + "Lote:" + nota.Itens[cont].Lotes[i].CodLote.Trim() + " Qte:" + nota.Itens[cont].Lotes[i].Quantidade.ToString("0.####") + " Val:" + aux2.DataValidade.ToString("dd/MM/yyyy") + "; ";
                        }
                    }
                }

                if (RastroLote != "")
                {
                    // Item text and lot text are joined with ";" only when the item text is not
                    // empty.
                    ini["Produto" + (cont + 1).ToString("D3")]["infAdProd"] = nota.Itens[cont].Texto + (nota.Itens[cont].Texto == "" ? "" : ";") + RastroLote;
                }
                else
                {
                    ini["Produto" + (cont + 1).ToString("D3")]["infAdProd"] = nota.Itens[cont].Texto;
                }

                //Temos que gravar somente a DI referente ao que foi importado... 
                if (nota.Itens[0].CFOP.Codigo.StartsWith("3"))
                {
                    // The test reads the first item's CFOP, so when it starts with 3 every item
                    // gets a DI section (item 1 gives DI001001) filled with the same note-level DI
                    // data.
                    ini["DI" + (cont + 1).ToString("D3")+"001"]["nDi"] = nota.DI.NumeroDI.ToString();
                    ini["DI" + (cont + 1).ToString("D3") + "001"]["dDi"] = nota.DI.DataDI.ToString("dd/MM/yyyy");
                    ini["DI" + (cont + 1).ToString("D3") + "001"]["xLocDesemb"] = nota.DI.LocalDesembaraco;
                    ini["DI" + (cont + 1).ToString("D3") + "001"]["UFDesemb"] = nota.DI.UfDesembaraco;
                    ini["DI" + (cont + 1).ToString("D3") + "001"]["dDesemb"] = nota.DI.DataDesembaraco.ToString("dd/MM/yyyy");
                    ini["DI" + (cont + 1).ToString("D3") + "001"]["tpViaTransp"] = nota.DI.ViaTransp;
                    ini["DI" + (cont + 1).ToString("D3") + "001"]["vAFRMM"] = nota.DI.ValorAFRMM.ToString();
                    ini["DI" + (cont + 1).ToString("D3") + "001"]["tpIntermedio"] = nota.DI.FormaIntermediacao;
                    ini["DI" + (cont + 1).ToString("D3") + "001"]["CNPJ"] = nota.DI.CnpjAdquirente;
                    ini["DI" + (cont + 1).ToString("D3") + "001"]["UFTerceiro"] = nota.DI.UfAdquirente;
                    ini["DI" + (cont + 1).ToString("D3") + "001"]["cExportador"] = nota.DI.CodigoExportador;

                    // Additions are numbered after the item and the DI: item 1, addition 2 gives
                    // LADI001001002. DrawBack is the same for every addition.
                    for (int j = 0; j < nota.DI.Adicoes.Count; j++)
                    {
                        // Each addition writes its own LADI section, numbered by its position.
                        ini["LADI" + (cont + 1).ToString("D3") + "001" + (j + 1).ToString("D3")]["nAdicao"] = nota.DI.Adicoes[j].NumeroAdicao.ToString();
                        ini["LADI" + (cont + 1).ToString("D3") + "001" + (j + 1).ToString("D3")]["nSeqAdi"] = nota.DI.Adicoes[j].Item;
                        ini["LADI" + (cont + 1).ToString("D3") + "001" + (j + 1).ToString("D3")]["cFabricante"] = nota.DI.Adicoes[j].CodFabricante;
                        ini["LADI" + (cont + 1).ToString("D3") + "001" + (j + 1).ToString("D3")]["vDescDI"] = nota.DI.Adicoes[j].ValorDesconto.ToString();
                        ini["LADI" + (cont + 1).ToString("D3") + "001" + (j + 1).ToString("D3")]["nDraw"] = nota.DI.DrawBack;
                    }
                }

                // Items whose CFOP starts with 165, 265, 565 or 665 get the fuel group with the
                // ANP product code.
                if (nota.Itens[cont].CFOP.Codigo.StartsWith("165") ||
                    nota.Itens[cont].CFOP.Codigo.StartsWith("265") ||
                    nota.Itens[cont].CFOP.Codigo.StartsWith("565") ||
                    nota.Itens[cont].CFOP.Codigo.StartsWith("665"))
                {
                    // cProdANP is the product's OrgaoFiscalizador code, its description comes from
                    // ProdutoDAL.ObtemNomeAnp, and UFCons is the recipient's state.
                    ini["Combustivel" + (cont + 1).ToString("D3")]["cProdANP"] = nota.Itens[cont].Produto.OrgaoFiscalizador;
                    ini["Combustivel" + (cont + 1).ToString("D3")]["descANP"] = ProdutoDAL.ObtemNomeAnp(nota.Itens[cont].Produto.OrgaoFiscalizador);
                    ini["Combustivel" + (cont + 1).ToString("D3")]["UFCons"] = nota.Agente.Estado;
                }

                // Every tax line of the item writes into shared per-item sections such as ICMS001.
                // ICMS, ICMR and SIMPLES lines for one item therefore merge into one group, and a
                // later line can overwrite a key that an earlier one set.
                for (int z = 0; z < nota.Itens[cont].Impostos.Count; z++)
                {
                    if (nota.Itens[cont].Impostos[z].CodImposto == "SIMPLES")
                    {
                        // Under regime 1, SIMPLES tax lines fill CSOSN and the SN credit, except
                        // CSOSN 900. That code falls into the CST branch below, which writes the
                        // full ICMS fields.
                        if (nota.Filial.RegimeTributario == "1")
                        {
                            ini["ICMS" + (cont + 1).ToString("D3")]["CSOSN"] = nota.Itens[cont].Impostos[z].CodCST;
                            ini["ICMS" + (cont + 1).ToString("D3")]["orig"] = nota.Itens[cont].Impostos[z].OrigemFiscal;

                            if (nota.Itens[cont].Impostos[z].CodCST != "900")
                            {
                                ini["ICMS" + (cont + 1).ToString("D3")]["pCredSN"] = nota.Itens[cont].Impostos[z].Aliquota.ToString();
                                // SN credit = base × rate / 100, for example 1000 × 2.5 / 100 =
                                // 25.
                                ini["ICMS" + (cont + 1).ToString("D3")]["vCredICMSSN"] = (nota.Itens[cont].Impostos[z].VrBase * nota.Itens[cont].Impostos[z].Aliquota / 100).ToString();
                            }
                        }
                    }
                    if (nota.Itens[cont].Impostos[z].CodImposto.Trim() == "ICMS" || nota.Itens[cont].Impostos[z].CodImposto.Trim() == "SIMPLES")
                    {

                        // Non-Simples branches, and CSOSN 900 under Simples, write the CST-style
                        // group for both ICMS and SIMPLES lines.
                        if (nota.Filial.RegimeTributario != "1" || nota.Itens[cont].Impostos[z].CodCST == "900")
                        {
                            ini["ICMS" + (cont + 1).ToString("D3")]["CST"] = nota.Itens[cont].Impostos[z].CodCST;
                            ini["ICMS" + (cont + 1).ToString("D3")]["orig"] = nota.Itens[cont].Impostos[z].OrigemFiscal;
                            ini["ICMS" + (cont + 1).ToString("D3")]["modBC"] = nota.Itens[cont].Impostos[z].ModalidadeBC;
                            // Values count toward the ICMS totals only when DestacaNF is S;
                            // otherwise only the CST and mode are emitted.
                            if (nota.Itens[cont].Impostos[z].DestacaNF == "S")
                            {
                                ini["ICMS" + (cont + 1).ToString("D3")]["pRedBC"] = nota.Itens[cont].Impostos[z].PercReducao.ToString();
                                ini["ICMS" + (cont + 1).ToString("D3")]["vBC"] = nota.Itens[cont].Impostos[z].VrBase.ToString();
                                ini["ICMS" + (cont + 1).ToString("D3")]["pICMS"] = nota.Itens[cont].Impostos[z].Aliquota.ToString();
                                ini["ICMS" + (cont + 1).ToString("D3")]["vICMS"] = nota.Itens[cont].Impostos[z].Valor.ToString();
                                totalBaseIcms += nota.Itens[cont].Impostos[z].VrBase;
                                totalIcms += nota.Itens[cont].Impostos[z].Valor;
                            }
                            // motDesICMS is written whether or not the values are highlighted.
                            ini["ICMS" + (cont + 1).ToString("D3")]["motDesICMS"] = nota.Itens[cont].Impostos[z].MotivoDesoneracao;
                        }

                        // For CST 60/500 the retained ST values come from the last entry of the
                        // product and are scaled by the real quantity. For final consumers they
                        // stay at zero.
                        if (nota.Itens[cont].Impostos[z].CodCST == "500" || nota.Itens[cont].Impostos[z].CodCST == "60")
                        {
                            decimal stBCRetido;
                            decimal aliqStRetido;
                            decimal icmsStRetido;
                            decimal icmsSubstituto;
                            stBCRetido = 0;
                            aliqStRetido = 0;
                            icmsStRetido = 0;
                            icmsSubstituto = 0;

                            if (indFinal == "0")
                            {
                                // The last-entry values are per unit: base, ST value and
                                // substitute ICMS are multiplied by QuantidadeReal, while the rate
                                // stays as read. A unit ST of 1.50 over 10 units gives vICMSSTRet
                                // 15.00.
                                MVDAL.GetIcmsStUltimaEntrada(nota.Itens[cont].Produto.Codigo, out stBCRetido, out icmsStRetido, out aliqStRetido, out icmsSubstituto);
                                stBCRetido *= nota.Itens[cont].QuantidadeReal;
                                icmsStRetido *= nota.Itens[cont].QuantidadeReal;
                                icmsSubstituto *= nota.Itens[cont].QuantidadeReal;
                            }
                            ini["ICMS" + (cont + 1).ToString("D3")]["vBCSTRet"] = stBCRetido.ToString();
                            ini["ICMS" + (cont + 1).ToString("D3")]["vICMSSTRet"] = icmsStRetido.ToString();
                            ini["ICMS" + (cont + 1).ToString("D3")]["vICMSSubstituto"] = icmsSubstituto.ToString();
                            ini["ICMS" + (cont + 1).ToString("D3")]["pST"] = aliqStRetido.ToString();
                        }
                    }
                    // ICMR lines add the ST fields to the item's ICMS section; values and ST
                    // totals are written only with DestacaNF S.
                    if (nota.Itens[cont].Impostos[z].CodImposto.Trim() == "ICMR")
                    {
                        ini["ICMS" + (cont + 1).ToString("D3")]["modBCST"] = nota.Itens[cont].Impostos[z].ModalidadeBC;
                        ini["ICMS" + (cont + 1).ToString("D3")]["pMVAST"] = nota.Itens[cont].Impostos[z].MVA.ToString();
                        ini["ICMS" + (cont + 1).ToString("D3")]["pRedBCST"] = nota.Itens[cont].Impostos[z].PercReducao.ToString();
                        if (nota.Itens[cont].Impostos[z].DestacaNF == "S")
                        {
                            ini["ICMS" + (cont + 1).ToString("D3")]["vBCST"] = nota.Itens[cont].Impostos[z].VrBase.ToString();
                            ini["ICMS" + (cont + 1).ToString("D3")]["pICMSST"] = nota.Itens[cont].Impostos[z].Aliquota.ToString();
                            ini["ICMS" + (cont + 1).ToString("D3")]["vICMSST"] = nota.Itens[cont].Impostos[z].Valor.ToString();
                            totalBaseIcmsSt += nota.Itens[cont].Impostos[z].VrBase;
                            totalIcmsSt += nota.Itens[cont].Impostos[z].Valor;
                        }
                    }
                    if (nota.Itens[cont].Impostos[z].CodImposto == "IPI")
                    {
                        // Contributor branches write the IPI group. Non-contributors write IPI
                        // only as returned IPI for finality 4 and otherwise leave it out.
                        if (nota.Filial.ContribuinteIPI == "S")
                        {
                            ini["IPI" + (cont + 1).ToString("D3")]["CST"] = nota.Itens[cont].Impostos[z].CodCST;
                            ini["IPI" + (cont + 1).ToString("D3")]["cEnq"] = nota.Itens[cont].Impostos[z].CodEnquadramentoIPI;
                            if (nota.Itens[cont].Impostos[z].DestacaNF == "S")
                            {
                                ini["IPI" + (cont + 1).ToString("D3")]["vBC"] = nota.Itens[cont].Impostos[z].VrBase.ToString();
                                ini["IPI" + (cont + 1).ToString("D3")]["pIPI"] = nota.Itens[cont].Impostos[z].Aliquota.ToString();
                                ini["IPI" + (cont + 1).ToString("D3")]["vIPI"] = nota.Itens[cont].Impostos[z].Valor.ToString();
                                totalIpi += nota.Itens[cont].Impostos[z].Valor;
                            }
                        }
                        else
                        {
                            // For non-IPI-contributor returns (finality 4), the IPI goes to
                            // vIPIDevol, and pDevol is the returned share of the origin quantity,
                            // capped at 100%. For example, 5 of 20 gives 25.
                            if (nota.NFeFinalidade == "4")
                            {
                                decimal qteNfOrigem = MVDAL.GetQteItensNotaReferenciada(nota.Seq, nota.Itens[cont].Produto.Codigo);
                                decimal pNodol = 0;
                                // When no origin quantity is found, pDevol stays 0 while vIPIDevol
                                // is still written.
                                if (qteNfOrigem > 0)
                                {
                                    pNodol = nota.Itens[cont].QuantidadeReal * 100 / qteNfOrigem;
                                    if (pNodol > 100)
                                        pNodol = 100;

                                }
                                ini["Produto" + (cont + 1).ToString("D3")]["pDevol"] = pNodol.ToString();
                                ini["Produto" + (cont + 1).ToString("D3")]["vIPIDevol"] = nota.Itens[cont].Impostos[z].Valor.ToString();
                                totalIPIDevol += nota.Itens[cont].Impostos[z].Valor;
                            }
                        }
                    }
                    // The II group is written only for highlighted lines, and vIOF is always 0.
                    if (nota.Itens[cont].Impostos[z].CodImposto.Trim() == "II")
                    {
                        if (nota.Itens[cont].Impostos[z].DestacaNF == "S")
                        {
                            ini["II" + (cont + 1).ToString("D3")]["vBC"] = nota.Itens[cont].Impostos[z].VrBase.ToString();
                            ini["II" + (cont + 1).ToString("D3")]["vII"] = nota.Itens[cont].Impostos[z].Valor.ToString();
                            ini["II" + (cont + 1).ToString("D3")]["vDespAdu"] = vDespAdu.ToString();
                            ini["II" + (cont + 1).ToString("D3")]["vIOF"] = 0;
                            totalII += nota.Itens[cont].Impostos[z].Valor;
                        }
                    }
                    // CST is always written; base, rate and value only when highlighted, which is
                    // also the only case counted in the PIS total.
                    if (nota.Itens[cont].Impostos[z].CodImposto.Trim() == "PIS")
                    {
                        ini["PIS" + (cont + 1).ToString("D3")]["CST"] = nota.Itens[cont].Impostos[z].CodCST;
                        if (nota.Itens[cont].Impostos[z].DestacaNF == "S")
                        {
                            ini["PIS" + (cont + 1).ToString("D3")]["vBC"] = nota.Itens[cont].Impostos[z].VrBase.ToString();
                            ini["PIS" + (cont + 1).ToString("D3")]["pPIS"] = nota.Itens[cont].Impostos[z].Aliquota.ToString();
                            ini["PIS" + (cont + 1).ToString("D3")]["vPIS"] = nota.Itens[cont].Impostos[z].Valor.ToString();
                            totalPis += nota.Itens[cont].Impostos[z].Valor;

                        }
                    }
                    // COFINS follows the same rule as PIS: CST always, values and total only when
                    // highlighted.
                    if (nota.Itens[cont].Impostos[z].CodImposto.Trim() == "COFINS")
                    {
                        ini["COFINS" + (cont + 1).ToString("D3")]["CST"] = nota.Itens[cont].Impostos[z].CodCST;
                        if (nota.Itens[cont].Impostos[z].DestacaNF == "S")
                        {
                            ini["COFINS" + (cont + 1).ToString("D3")]["vBC"] = nota.Itens[cont].Impostos[z].VrBase.ToString();
                            ini["COFINS" + (cont + 1).ToString("D3")]["pCOFINS"] = nota.Itens[cont].Impostos[z].Aliquota.ToString();
                            ini["COFINS" + (cont + 1).ToString("D3")]["vCOFINS"] = nota.Itens[cont].Impostos[z].Valor.ToString();
                            totalCofins += nota.Itens[cont].Impostos[z].Valor;

                        }
                    }

                    if (nota.Itens[cont].Impostos[z].CodImposto.Trim() == "DIFAL")
                    {
                        ini["ICMSUFDEST" + (cont + 1).ToString("D3")]["vBCUFDest"] = nota.Itens[cont].Impostos[z].VrBase.ToString();
                        ini["ICMSUFDEST" + (cont + 1).ToString("D3")]["pICMSUFDest"] = nota.Itens[cont].Impostos[z].Aliquota.ToString();

                        decimal rpICMSInter;
                        rpICMSInter = 0;
                        // Interstate rate of 12% for these southern and southeastern recipient
                        // states, 7% otherwise. Imported-origin codes 1, 2, 3 and 8 override it
                        // with 4%.
                        if (nota.Agente.Estado.Trim() == "MG" || nota.Agente.Estado.Trim() == "SP" ||
                            nota.Agente.Estado.Trim() == "RJ" || nota.Agente.Estado.Trim() == "PR" ||
                            nota.Agente.Estado.Trim() == "RS" || nota.Agente.Estado.Trim() == "SC")
                            rpICMSInter = 12;
                        else
                            rpICMSInter = 7;
                        // A recipient in SP gets 12, one in BA gets 7, and an imported-origin
                        // product gets 4 in either case.
                        if (nota.Itens[cont].Produto.OrigemFiscal == "1" || nota.Itens[cont].Produto.OrigemFiscal == "2" || nota.Itens[cont].Produto.OrigemFiscal == "3" || nota.Itens[cont].Produto.OrigemFiscal == "8")
                            rpICMSInter = 4;
                        ini["ICMSUFDEST" + (cont + 1).ToString("D3")]["pICMSInter"] = rpICMSInter.ToString();
                        // pICMSInterPart 100 and vICMSUFRemet 0 assign the whole difference to the
                        // destination state.
                        ini["ICMSUFDEST" + (cont + 1).ToString("D3")]["pICMSInterPart"] = 100.ToString();
                        ini["ICMSUFDEST" + (cont + 1).ToString("D3")]["vICMSUFDest"] = nota.Itens[cont].Impostos[z].Valor.ToString();
                        ini["ICMSUFDEST" + (cont + 1).ToString("D3")]["vICMSUFRemet"] = 0.ToString();

                        // Every DIFAL line counts toward vICMSUFDest, with no DestacaNF check.
                        totalIcmsUfDest = totalIcmsUfDest + nota.Itens[cont].Impostos[z].Valor;

                    }

                    if (nota.Itens[cont].Impostos[z].CodImposto.Trim() == "FCP")
                    {
                        // FCP goes in the destination-state group only when the same item also
                        // carries a DIFAL line; otherwise it is not written at all.
                        Modelo.Cadastro.MVImposto itemImposto = nota.Itens[cont].Impostos.FirstOrDefault(x => x.CodImposto.Trim() == "DIFAL");
                        //Caso exista DIFAL em um dos itens, é necessário registrar o valor de FCP através da tag abaixo
                        if (itemImposto != null)
                        {
                            ini["ICMSUFDEST" + (cont + 1).ToString("D3")]["vBCFCPUFDest"] = nota.Itens[cont].Impostos[z].VrBase.ToString();
                            ini["ICMSUFDEST" + (cont + 1).ToString("D3")]["pFCPUFDest"] = nota.Itens[cont].Impostos[z].Aliquota.ToString();
                            ini["ICMSUFDEST" + (cont + 1).ToString("D3")]["vFCPUFDest"] = nota.Itens[cont].Impostos[z].Valor.ToString();
                            totalFcpUfDest = totalFcpUfDest + nota.Itens[cont].Impostos[z].Valor;

                        }
                    }

                    // IBS/CBS groups are emitted only when the Reforma setting is ZERO. The
                    // municipal part is always zero, so totalIbsMun stays 0.
                    if (RegraNegocio.Reforma.ToUpper().Trim() == "ZERO")
                    {
                        if (nota.Itens[cont].Impostos[z].CodImposto.Trim() == "IBS")
                        {
                            // cClassTrib comes from the item's CCT id.
                            ini["IBSCBS" + (cont + 1).ToString("D3")]["CST"] = nota.Itens[cont].Impostos[z].CodCST;
                            ini["IBSCBS" + (cont + 1).ToString("D3")]["cClassTrib"] = nota.Itens[cont].CCT.Id;
                            ini["gIBSCBS" + (cont + 1).ToString("D3")]["vBC"] = nota.Itens[cont].Impostos[z].VrBase.ToString();
                            ini["gIBSCBS" + (cont + 1).ToString("D3")]["vIBS"] = nota.Itens[cont].Impostos[z].Valor.ToString();
                            // pIBSUF adds the reduction back to the stored rate, which is the
                            // effective one; the effective rate itself goes to pAliqEfet.
                            ini["gIBSUF" + (cont + 1).ToString("D3")]["pIBSUF"] = (nota.Itens[cont].Impostos[z].Aliquota + nota.Itens[cont].Impostos[z].PercReducao).ToString();
                            ini["gIBSUF" + (cont + 1).ToString("D3")]["vIBSUF"] = nota.Itens[cont].Impostos[z].Valor.ToString();
                            ini["gIBSUF" + (cont + 1).ToString("D3")]["pDif"] = 0;
                            ini["gIBSUF" + (cont + 1).ToString("D3")]["vDif"] = 0;
                            ini["gIBSUF" + (cont + 1).ToString("D3")]["vDevTrib"] = 0;
                            // A stored rate of 0.06 with a reduction of 0.04 writes pIBSUF 0.10,
                            // pRedAliq 0.04 and pAliqEfet 0.06.
                            if (nota.Itens[cont].Impostos[z].PercReducao > 0)
                            {
                                ini["gIBSUF" + (cont + 1).ToString("D3")]["pRedAliq"] = nota.Itens[cont].Impostos[z].PercReducao.ToString();
                                ini["gIBSUF" + (cont + 1).ToString("D3")]["pAliqEfet"] = nota.Itens[cont].Impostos[z].Aliquota.ToString();
                            }
                            ini["gIBSMun" + (cont + 1).ToString("D3")]["pIBSMun"] = 0;
                            ini["gIBSMun" + (cont + 1).ToString("D3")]["vIBSMun"] = 0;
                            ini["gIBSMun" + (cont + 1).ToString("D3")]["pDif"] = 0;
                            ini["gIBSMun" + (cont + 1).ToString("D3")]["vDif"] = 0;
                            ini["gIBSMun" + (cont + 1).ToString("D3")]["vDevTrib"] = 0;
                            if (nota.Itens[cont].Impostos[z].PercReducao > 0)
                            {
                                ini["gIBSMun" + (cont + 1).ToString("D3")]["pRedAliq"] = 0;
                                ini["gIBSMun" + (cont + 1).ToString("D3")]["pAliqEfet"] = 0;
                            }
                            totalBaseIbsCbs += nota.Itens[cont].Impostos[z].VrBase;
                            totalIbs += nota.Itens[cont].Impostos[z].Valor;
                            // With the municipal part fixed at zero, the UF total equals the IBS
                            // total.
                            totalIbsUf += nota.Itens[cont].Impostos[z].Valor;
                        }
                        if (nota.Itens[cont].Impostos[z].CodImposto.Trim() == "CBS")
                        {
                            // Unlike pIBSUF, pCBS is the stored rate as is; the reduction only
                            // appears in pRedAliq.
                            ini["gCBS" + (cont + 1).ToString("D3")]["pCBS"] = nota.Itens[cont].Impostos[z].Aliquota.ToString();
                            ini["gCBS" + (cont + 1).ToString("D3")]["vCBS"] = nota.Itens[cont].Impostos[z].Valor.ToString();
                            ini["gCBS" + (cont + 1).ToString("D3")]["pDif"] = 0;
                            ini["gCBS" + (cont + 1).ToString("D3")]["vDif"] = 0;
                            ini["gCBS" + (cont + 1).ToString("D3")]["vDevTrib"] = 0;
                            if (nota.Itens[cont].Impostos[z].PercReducao > 0)
                            {
                                ini["gCBS" + (cont + 1).ToString("D3")]["pRedAliq"] = nota.Itens[cont].Impostos[z].PercReducao.ToString();
                                ini["gCBS" + (cont + 1).ToString("D3")]["pAliqEfet"] = nota.Itens[cont].Impostos[z].Aliquota.ToString();
                            }
                            totalCbs += nota.Itens[cont].Impostos[z].Valor;
                        }
                    }
                }
            }
            #endregion

            #region Total
            // ICMS and ST totals include only highlighted lines, matching the item groups above.
            ini["Total"]["vBC"] = totalBaseIcms.ToString();
            ini["Total"]["vICMS"] = totalIcms.ToString();
            // vICMSDeson is always 0, even when items carry motDesICMS.
            ini["Total"]["vICMSDeson"] = "0";
            ini["Total"]["vICMSUFDest"] = totalIcmsUfDest.ToString();
            ini["Total"]["vFCPUFDest"] = totalFcpUfDest.ToString();
            ini["Total"]["vBCST"] = totalBaseIcmsSt.ToString();
            ini["Total"]["vST"] = totalIcmsSt.ToString();
            // This is the sum of the rounded item values, so it equals the sum of the vProd
            // entries.
            ini["Total"]["vProd"] = totalProdutos.ToString();
            // Expense totals are the bucket sums; the per-item shares add up to them through the
            // last-item correction.
            ini["Total"]["vFrete"] = totalFrete.ToString();
            ini["Total"]["vSeg"] = totalSeguro.ToString();
            ini["Total"]["vOutro"] = totalOutras.ToString();
            ini["Total"]["vDesc"] = totalDesconto.ToString();
            ini["Total"]["vII"] = totalII.ToString();
            ini["Total"]["vIPI"] = totalIpi.ToString();
            ini["Total"]["vPIS"] = totalPis.ToString();
            ini["Total"]["vCOFINS"] = totalCofins.ToString();
            // vNF comes straight from the note value, not from the totals computed above, so any
            // mismatch surfaces only at validation.
            ini["Total"]["vNF"] = nota.Valor.ToString();
            ini["Total"]["vTotTrib"] = nota.ImpostoPresumido.ToString();
            // vFCP and vFCPST are always 0; FCP only appears in the destination-state total above.
            ini["Total"]["vFCP"] = "0";
            ini["Total"]["vFCPST"] = "0";
            ini["Total"]["vIPIDevol"] = totalIPIDevol.ToString();

            // Uses the same Reforma switch as the item groups, so totals are written exactly when
            // item groups can be.
            if (RegraNegocio.Reforma.ToUpper().Trim() == "ZERO")
            {
                ini["IBSCBSTot"]["vBCIBSCBS"] = totalBaseIbsCbs.ToString();
                ini["gIBS"]["vIBS"] = totalIbs.ToString();
                ini["gIBS"]["vCredPres"] = "0";
                ini["gIBS"]["vCredPresCondSus"] = "0";
                ini["gIBSUFTot"]["vDif"] = "0";
                ini["gIBSUFTot"]["vDevTrib"] = "0";
                ini["gIBSUFTot"]["vIBSUF"] = totalIbsUf.ToString();
                ini["gIBSMunTot"]["vDif"] = "0";
                ini["gIBSMunTot"]["vDevTrib"] = "0";
                ini["gIBSMunTot"]["vIBSMun"] = totalIbsMun.ToString();
                ini["gCBSTot"]["vDif"] = "0";
                ini["gCBSTot"]["vDevTrib"] = "0";
                ini["gCBSTot"]["vCBS"] = totalCbs.ToString();
                ini["gCBSTot"]["vCredPres"] = "0";
                ini["gCBSTot"]["vCredPresCondSus"] = "0";
            }
            #endregion
            #region Transportador
            // modFrete is CifFob as stored; the value 9 skips the transporter details and the
            // volume section.
            ini["Transportador"]["modFrete"] = nota.CifFob;    ;
            if (nota.CifFob != "9")
            {
                ini["Transportador"]["CNPJCPF"] = nota.Transportadora.CNPJ;
                ini["Transportador"]["xNome"] = nota.Transportadora.Nome;
                ini["Transportador"]["IE"] = nota.Transportadora.InscEst;
                ini["Transportador"]["xEnder"] = nota.Transportadora.Variante.Logradouro;
                ini["Transportador"]["xMun"] = nota.Transportadora.Variante.Cidade;
                ini["Transportador"]["UF"] = nota.Transportadora.Variante.Estado;
                // The plate is sent only when a plate is set, for an internal operation (idDest 1)
                // inside the branch's municipality; its UF comes from
                // Transportadora.Fornecedor.Secundario.
                if (nota.Transportadora.Placa != "" && idDest == "1" && nota.Agente.Variante.CodigoMunicipio == nota.Filial.CodigoMunicipio)
                {
                    ini["Transportador"]["Placa"] = nota.Transportadora.Placa;
                    ini["Transportador"]["UFPlaca"] = nota.Transportadora.Fornecedor.Secundario.Estado;
                }
                // One volume section carries the carrier's totals.
                ini["Volume001"]["qVol"] = nota.Transportadora.Volumes.ToString();
                ini["Volume001"]["esp"] = nota.Transportadora.EspecieVolume;
                ini["Volume001"]["Marca"] = nota.Transportadora.MarcaVolume;
                ini["Volume001"]["nVol"] = nota.Transportadora.NumeracaoVolume;
                ini["Volume001"]["pesoL"] = nota.Transportadora.PesoLiquido.ToString();
                ini["Volume001"]["pesoB"] = nota.Transportadora.PesoBruto.ToString();
            }
            #endregion


            // Adjustment or return finality, or no installments, means "no payment" (90) and no
            // invoice or duplicates.
            if (nota.NFeFinalidade == "4" || nota.NFeFinalidade == "3" || nota.Parcelas.Count == 0)
            {
                // Only pag001 with tpag 90 is written; there is no Fatura, Duplicata or further
                // pag section.
                ini["pag001"]["tpag"] = "90";
            }
            else
            {
                // The invoice block is written only for NFE; other species such as NFCE go
                // straight to the pag sections.
                if (nota.EspecieNota == "NFE")
                {
                    decimal totalFatura = 0;
                    decimal totalDesconto2 = 0;
                    decimal totalVariacao = 0;
                    for (int i = 0; i < nota.Parcelas.Count; i++)
                    {
                        // Installments with Motivo R are left out of the invoice totals and
                        // duplicates, but they are still listed in the pag groups below.
                        if (nota.Parcelas[i].Motivo != "R")
                        {
                            totalFatura += nota.Parcelas[i].Valor;
                            if (nota.Parcelas[i].VrVariacao < 0)
                                totalDesconto2 += nota.Parcelas[i].VrVariacao;
                            else
                                totalVariacao += nota.Parcelas[i].VrVariacao;
                        }
                    }
                    // Negative variations are discounts. Subtracting them (they are negative) adds
                    // them back, so vOrig is the gross amount. For example, 100 with -10 gives
                    // totalFatura 110 and vDesc 10.
                    totalFatura -= totalDesconto2;
                    // nFat is the note number.
                    ini["Fatura"]["nFat"] = nota.Numero;
                    // Installments of 100 with a variation of -10 and 50 with +5 give totalFatura
                    // 160 after the line above, then vOrig 155, vDesc 10 and vLiq 145.
                    ini["Fatura"]["vOrig"] = (totalFatura - totalVariacao).ToString();
                    ini["Fatura"]["vDesc"] = (totalDesconto2 * -1).ToString();
                    ini["Fatura"]["vLiq"] = (totalFatura + totalDesconto2 - totalVariacao).ToString();

                    // A single installment due on the emission date is treated as a cash sale, and
                    // no duplicates are listed.
                    if (mostraParelas && !(nota.Parcelas.Count == 1 && nota.Parcelas[0].DataVencimento.Date == nota.DataEmissao.Date))
                        for (int i = 0; i < nota.Parcelas.Count; i++)
                        {
                            if (nota.Parcelas[i].Motivo != "R")
                            {
                                // nDup and the section name use the installment's position, so
                                // skipped R installments leave gaps in the numbering.
                                ini["Duplicata" + (i + 1).ToString("D3")]["nDup"] = (i + 1).ToString("D3");
                                ini["Duplicata" + (i + 1).ToString("D3")]["dVenc"] = nota.Parcelas[i].DataVencimento.ToString("dd/MM/yyyy");
                                if (nota.Parcelas[i].VrVariacao > 0)
                                {
                                    // A positive variation is removed from the duplicate value;
                                    // negative variations stay included.
                                    ini["Duplicata" + (i + 1).ToString("D3")]["vDup"] = (nota.Parcelas[i].Valor - nota.Parcelas[i].VrVariacao).ToString();
                                }
                                else
                                {
                                    ini["Duplicata" + (i + 1).ToString("D3")]["vDup"] = nota.Parcelas[i].Valor.ToString();
                                }
                            }
                        }
                }
                // One Especie object is reused; EspecieDAL.Ler refills it for each installment's
                // species code.
                Especie especie = new Especie();



                for (int i = 0; i < nota.Parcelas.Count; i++)
                {
                    especie.Codigo = nota.Parcelas[i].Especie.Codigo;
                    EspecieDAL.Ler(especie);

                    ini["pag" + (i + 1).ToString("D3")]["indPag"] = (nota.Parcelas[i].Situacao == "A" ? 1 : 0).ToString(); //0 A vista; 1=A prazo; 2= Outros
                    ini["pag" + (i + 1).ToString("D3")]["tpag"] = especie.MeioPagamento; //01-Dinheiro;02-Cheque;03-Cartão Crédito;04-Cartão Débito;90-Sem Pagamento                    
                    // Payment method 99 needs a description, which is taken from the species name.
                    if (especie.MeioPagamento == "99")
                        ini["pag" + (i + 1).ToString("D3")]["xpag"] = especie.Nome;
                    // Payment value excludes any variation; card methods 03, 04 and 17 are flagged
                    // as not integrated (tpIntegra 2).
                    ini["pag" + (i + 1).ToString("D3")]["vPag"] = (nota.Parcelas[i].Valor - nota.Parcelas[i].VrVariacao).ToString();
                    if (especie.MeioPagamento == "03" || especie.MeioPagamento == "04" || especie.MeioPagamento == "17")
                    {
                        ini["pag" + (i + 1).ToString("D3")]["tpIntegra"] = 2;
                    }
                }
            }

            // The fiscal text is sent whole, including any NFE_REF[...] marker read above.
            ini["DadosAdicionais"]["infAdFisco"] = nota.TextoFiscal;
            // The note's Seq is appended to the complementary text as "(Id=Seq)".
            ini["DadosAdicionais"]["infCpl"] = nota.Observacao + " (Id=" + nota.Seq + ")";
            // Accents are stripped from the whole INI, including names and free text.
            return RemoverAcentos(ini.GetContents());
        }
        /// <summary>
        /// Replaces characters one by one by position; s1 and s2 must keep the same length and
        /// order.
        /// </summary>
        private static string RemoverAcentos(string texto)
        {
            // Each character of s1 maps to the character at the same index in s2, so "Ação"
            // becomes "Acao". Characters that are not listed pass through unchanged.
            string s1 = "ÄÅÁÂÀÃäáâàãÉÊËÈéêëèÍÎÏÌíîïìÖÓÔÒÕöóôòõÜÚÛüúûùÇç";
            string s2 = "AAAAAAaaaaaEEEEeeeeIIIIiiiiOOOOOoooooUUUuuuuCc";
            // One Replace pass over the whole text per mapped character, 46 passes in all.
            for (int i = 0; i < s1.Length; i++)
            {
                texto = texto.Replace(s1[i].ToString(), s2[i].ToString());
            }
            return texto;
        }
        /// <summary>
        /// Builds the NFS-e INI from a loaded service note: RPS identification, provider from the
        /// branch, taker from the client, service, values, municipal and federal taxes, approximate
        /// tax rates and, when present, the IBS/CBS group. Withholdings come from the note's
        /// deductions, and owed PIS and COFINS from the item tax lines. The first item must exist,
        /// since its NCM feeds CodigoNBS and the rate lookup.
        /// </summary>
        public static string GeraIniNfse(MV nota)
        {
            IniFile ini = new IniFile();
            ini["IdentificacaoRps"]["Numero"] = nota.Numero;
            ini["IdentificacaoRps"]["Serie"] = nota.Serie.Codigo;
            ini["IdentificacaoRps"]["Tipo"] = "1";
            // Emission and competence dates are both the note's emission date.
            ini["IdentificacaoRps"]["DataEmissao"] = nota.DataEmissao.ToString("dd/MM/yyyy");
            ini["IdentificacaoRps"]["Competencia"] = nota.DataEmissao.ToString("dd/MM/yyyy");
            ini["IdentificacaoRps"]["NaturezaOperacao"] = "1";
            ini["IdentificacaoRps"]["verAplic"] = "API_DFe 2.0";

            // Regime 3 is treated as not Simples; any other regime is reported as an SN optant.
            ini["Prestador"]["OptanteSN"] = nota.Filial.RegimeTributario == "3" ? "2" : "1"; //1-Sim / 2-Não
            ini["Prestador"]["opSimpNac"] = nota.Filial.RegimeTributario == "3" ? "1" : "3"; //1-Não/2-MEI/3-Simples
            ini["Prestador"]["IncentivadorCultural"] = "2"; //1-Sim / 2-Não
            ini["Prestador"]["CNPJ"] = nota.Filial.CNPJ;
            ini["Prestador"]["InscricaoMunicipal"] = nota.Filial.InscMunicipal;
            // The provider address comes from Filial.Endereco, while the NF-e emitter block uses
            // Filial.Variante.
            ini["Prestador"]["Logradouro"] = nota.Filial.Endereco.Logradouro;
            ini["Prestador"]["Numero"] = nota.Filial.Endereco.Numero;
            ini["Prestador"]["Complemento"] = nota.Filial.Endereco.Complemento;
            ini["Prestador"]["Bairro"] = nota.Filial.Endereco.Bairro;
            ini["Prestador"]["CodigoMunicipio"] = nota.Filial.Endereco.CodigoMunicipio;
            ini["Prestador"]["XMunicipio"] = nota.Filial.Endereco.Cidade;
            ini["Prestador"]["UF"] = nota.Filial.Endereco.Estado;
            ini["Prestador"]["CEP"] = nota.Filial.Endereco.CEP;
            // The provider phone goes as stored, while the taker phone below is reduced to digits.
            ini["Prestador"]["Telefone"] = nota.Filial.Endereco.Telefone;
            ini["Prestador"]["Email"] = nota.Filial.EMailFiscal;

            ini["Tomador"]["CNPJCPF"] = nota.Agente.CNPJ;
            ini["Tomador"]["InscricaoEstadual"] = nota.Agente.InscricaoEstadual;
            ini["Tomador"]["RazaoSocial"] = nota.Agente.Nome;
            ini["Tomador"]["Logradouro"] = nota.Agente.Variante.Logradouro;
            ini["Tomador"]["Numero"] = nota.Agente.Variante.Numero;
            ini["Tomador"]["Complemento"] = nota.Agente.Variante.Complemento;
            ini["Tomador"]["Bairro"] = nota.Agente.Variante.Bairro;
            ini["Tomador"]["CodigoMunicipio"] = nota.Agente.Variante.CodigoMunicipio;
            ini["Tomador"]["UF"] = nota.Agente.Variante.Estado;
            // Country code 1058, the same code GeraIniNfe uses for BRASIL, is fixed for both the
            // taker and the service.
            ini["Tomador"]["CodigoPais"] = "1058";
            ini["Tomador"]["CEP"] = nota.Agente.Variante.CEP;
            ini["Tomador"]["Telefone"] = Modelo._Util.Util.ExtrairNumeros(Modelo._Util.Util.ObtemPrimeiroElemento(nota.Agente.Variante.TelefonePrincipal));
            ini["Tomador"]["Email"] = Modelo._Util.Util.ObtemPrimeiroElemento(nota.Agente.Variante.EMail);

            ini["Servico"]["ItemListaServico"] = nota.Servico.CodServicoNacional;
            ini["Servico"]["CodigoCnae"] = nota.Servico.CNAE;
            ini["Servico"]["CodigoTributacaoMunicipio"] = nota.Servico.CodServicoMunicipal;
            // Line breaks in the description become ";" so the value stays on one INI line.
            ini["Servico"]["Discriminacao"] = nota.Servico.Descricao.Replace("\r\n", ";");
            ini["Servico"]["CodigoMunicipio"] = nota.Servico.MunicipioPrestacaoServico;
            ini["Servico"]["CodigoPais"] = "1058";
            // CodigoNBS takes the first item's NCM code.
            ini["Servico"]["CodigoNBS"] = nota.Itens[0].Produto.NCM.Codigo;
            ini["Servico"]["ExigibilidadeISS"] = "1";



            // Service codes starting with 07 also get a ConstrucaoCivil block filled with the
            // taker's address.
            if (nota.Servico.CodServicoNacional.StartsWith("07"))
            {
                ini["ConstrucaoCivil"]["CEP"] = nota.Agente.Variante.CEP;
                ini["ConstrucaoCivil"]["Logradouro"] = nota.Agente.Variante.Logradouro;
                ini["ConstrucaoCivil"]["Numero"] = nota.Agente.Variante.Numero;
                ini["ConstrucaoCivil"]["Complemento"] = nota.Agente.Variante.Complemento;
                ini["ConstrucaoCivil"]["Bairro"] = nota.Agente.Variante.Bairro;
            }

            // Service value is reported gross: the net service value plus the unconditional
            // discount.
            ini["Valores"]["ValorServicos"] = (nota.VrServico + nota.Desconto).ToString();  //CabeÇalho
            ini["Valores"]["ValorDeducoes"] = "0"; //CabeÇalho
            ini["Valores"]["DescontoIncondicionado"] = nota.Desconto.ToString();  //CabeÇalho
            ini["Valores"]["DescontoCondicionado"] = "0"; //CabeÇalho

            decimal vrPis = 0;
            decimal aliqPis = 0;
            decimal vrBsPis = 0;
            decimal vrCofins = 0;
            decimal aliqCofins = 0;
            decimal vrIss = 0;
            decimal aliqIss = 0;
            decimal vrInss = 0;
            decimal vrIrr = 0;
            decimal vrRetCsll = 0;
            // Only deductions with the "-" operation count as withholdings. If a type repeats, the
            // later one overwrites the earlier.
            foreach (MVDeducao aux in nota.Deducoes)
            {
                if (aux.Operacao == "-")
                {
                    if (aux.Tipo == "PIS")
                    {
                        // Only PIS keeps its base; COFINS keeps value and rate, and the others
                        // only their values.
                        vrBsPis = aux.VrBase;
                        vrPis = aux.Valor;
                        aliqPis = aux.Aliquota;
                    }
                    if (aux.Tipo == "COFINS")
                    {
                        vrCofins = aux.Valor;
                        aliqCofins = aux.Aliquota;
                    }
                    if (aux.Tipo == "PREV")
                    {
                        vrInss = aux.Valor;
                    }
                    if (aux.Tipo == "IR")
                    {
                        vrIrr = aux.Valor;
                    }
                    if (aux.Tipo == "CSLL")
                    {
                        vrRetCsll = aux.Valor;
                    }
                    if (aux.Tipo == "ISS")
                    {
                        vrIss = aux.Valor;
                        aliqIss = aux.Aliquota;
                    }
                }
            }

            decimal valorPisDevido = 0;
            decimal valorCofDevida = 0;

            decimal pisAliq = 0;
            decimal cofAliq = 0;

            decimal vrBaseDevPis = 0;
            decimal vrBaseDevCof = 0;

            string cstPis = "";
            string cstCof = "";
            string cstIbs = "";
            string cIndOpIbs = "";
            // Devido PIS and COFINS bases and values are summed over items. The rate and CST keep
            // the last item's value.
            foreach (MVItem aux in nota.Itens)
            {
                foreach (MVImposto aux2 in aux.Impostos)
                {
                    if (aux2.CodImposto == "PIS")
                    {
                        vrBaseDevPis += aux2.VrBase;
                        valorPisDevido += aux2.Valor;
                        pisAliq = aux2.Aliquota;
                        cstPis = aux2.CodCST;

                    }
                    if (aux2.CodImposto == "COFINS")
                    {
                        vrBaseDevCof += aux2.VrBase;
                        valorCofDevida += aux2.Valor;
                        cofAliq = aux2.Aliquota;
                        cstCof = aux2.CodCST;
                    }
                    if (aux2.CodImposto == "IBS")
                    {
                        cstIbs = aux2.CodCST;
                        cIndOpIbs = aux.CCT.Id;
                    }
                }
            }

            // tribISSQN  - 1 exigivel ; 2 fixo; 3 gratis; 4 isento; 5 imune; 6 ISS SUSPENSO
            ini["tribMun"]["tribISSQN"] = "1";
            // Any ISS withheld marks ISSQN as retained by the taker; the rate is sent only for
            // regime 1.
            if( vrIss > 0)
            {
                // An ISS deduction of 30 at rate 5 writes tpRetISSQN 2, plus pAliq 5 when the
                // branch regime is 1.
                ini["tribMun"]["tpRetISSQN"] = "2"; // 1=Nao Retido(Padrao);2=Retido pelo Tomador;3=Retido pelo Intermediario
                if( nota.Filial.RegimeTributario == "1")
                    ini["tribMun"]["pAliq"] = aliqIss.ToString();
            }
            else
            {
                ini["tribMun"]["tpRetISSQN"] = "1"; // 1=Nao Retido(Padrao);2=Retido pelo Tomador;3=Retido pelo Intermediario
            }


            
            // Withheld PIS forces CST 01. Otherwise, only regime 3 sends its own CST, and bases
            // are sent unless the CST is 04 or 06.
            if( vrPis > 0)
            {
                ini["tribFederal"]["CST"] = "01"; //cst pis retido
            }
            else
            {
                if( nota.Filial.RegimeTributario == "3")
                {
                    // cstPis comes from the last item's PIS line. vBCPisCofins carries the PIS
                    // base as the base for both taxes.
                    ini["tribFederal"]["CST"] = cstPis.ToString();
                    if( cstPis != "04" && cstPis != "06")
                    {
                        ini["tribFederal"]["vBCPisCofins"] = vrBaseDevPis.ToString();
                        ini["tribFederal"]["vPis"] = valorPisDevido.ToString();
                        ini["tribFederal"]["pAliqPis"] = pisAliq.ToString();
                        ini["tribFederal"]["vCofins"] = valorCofDevida.ToString();
                        ini["tribFederal"]["pAliqCofins"] = cofAliq.ToString();
                    }

                }
                
            }
            // The code summarises which of CSLL, PIS and COFINS were withheld. With CSLL 10, PIS
            // 6.50 and COFINS 30, it is 3 and the combined vRetCSLL below is 46.50.
            ini["tribFederal"]["tpRetPisCofins"] = DescobretpRetPisCofins(vrRetCsll,vrPis, vrCofins);
            // Withheld INSS and IR go in as their deduction values, 0 when there is none.
            ini["tribFederal"]["vRetCP"] = vrInss.ToString();
            ini["tribFederal"]["vRetIRRF"] = vrIrr.ToString();
            // vRetCSLL carries CSLL plus withheld PIS and COFINS combined, paired with the
            // tpRetPisCofins code.
            ini["tribFederal"]["vRetCSLL"] = (vrRetCsll+vrPis+vrCofins).ToString();


            ini["totTrib"]["indTotTrib"] = "1"; //0=Nao lista na NFSe...
            // Service regime 6 reports the branch's Simples percentage; otherwise the approximate
            // tax rates come from the first item's NCM.
            if (nota.Servico.RegimeTributario == "6")
            {
                ini["totTrib"]["pTotTribSN"] = nota.Filial.PercSimples.ToString();
            }
            else
            {
                // Approximate federal, state and municipal rates come from the NCM table for the
                // first item's NCM.
                NCM aux = new NCM();
                aux.Codigo = nota.Itens[0].Produto.NCM.Codigo;
                NCMDAL.Ler(aux);

                ini["totTrib"]["pTotTribFed"] = (aux.AliquotaImpostoFederal).ToString();
                ini["totTrib"]["pTotTribEst"] = (aux.AliquotaImpostoEstadual).ToString();
                ini["totTrib"]["pTotTribMun"] = (aux.AliquotaImpostoMunicipal).ToString();
            }

            // The IBS/CBS group is written only when some item has an IBS line; the class code
            // comes from the last such item.
            if (cstIbs != "")
            {
                // These four values are fixed; only CST and class code vary, and both come from
                // the last item with an IBS line.
                ini["IBSCBSDPS"]["finNFSe"] = "0";
                ini["IBSCBSDPS"]["indFinal"] = "1";
                ini["IBSCBSDPS"]["cIndOp"] = "050101";
                ini["IBSCBSDPS"]["indDest"] = "0";
                ini["gIBSCBS"]["CST"] = cstIbs;
                ini["gIBSCBS"]["cClassTrib"] = cIndOpIbs;
            }

            return RemoverAcentos(ini.GetContents());
        }
        /// <summary>
        /// Maps which of PIS, COFINS and CSLL were withheld to a code: all three 3, PIS+COFINS 4,
        /// PIS+CSLL 9, COFINS+CSLL 7, PIS 5, COFINS 6, CSLL 8, none 2.
        /// </summary>
        private static IniValue DescobretpRetPisCofins(decimal vrCsllRetido, decimal vrPisRetido, decimal vrCofinsRetido)
        {
            // Each flag is true only for a positive value, so zero or negative amounts count as
            // not withheld. PIS 6.50 and COFINS 30 without CSLL give 4.
            string s;
            bool blnPisRet = vrPisRetido > 0;
            bool blnCofinsRet = vrCofinsRetido > 0;
            bool blnCsllRet = vrCsllRetido > 0;

            if (blnPisRet == true && blnCofinsRet == true && blnCsllRet == true)
            {
                s = "3";
            }
            else if (blnPisRet == true && blnCofinsRet == true && blnCsllRet == false)
            {
                s = "4";
            }
            else if (blnPisRet == true && blnCofinsRet == false && blnCsllRet == true)
            {
                s = "9";
            }
            else if (blnPisRet == false && blnCofinsRet == true && blnCsllRet == true)
            {
                s = "7";
            }
            else if (blnPisRet == true && blnCofinsRet == false && blnCsllRet == false)
            {
                s = "5";
            }
            else if (blnPisRet == false && blnCofinsRet == true && blnCsllRet == false)
            {
                s = "6";
            }
            else if (blnPisRet == false && blnCofinsRet == false && blnCsllRet == true)
            {
                s = "8";
            }
            else
            {
                s = "2";
            }

            return s;
        }
        /// <summary>
        /// Builds the road MDF-e INI: identification, route states, loading municipalities,
        /// emitter, ANTT data, CIOT, toll vouchers, the first vehicle as traction, up to three
        /// drivers, unloading groups with their NF-e keys, totals and additional data. Municipality
        /// names are read through MunicipioDAL, and the vehicle list must hold at least one entry.
        /// </summary>
        public static string GeraIniMdfe(Mdfe mdfe)
            {
                IniFile ini = new IniFile();
                // cUF and the emitter address come from Filial.Variante, while MontaChaveMdfe
                // takes the state from Filial.Estado.
                ini["Ide"]["cUF"] = EstadoParaCodUF(mdfe.Filial.Variante.Estado);
                ini["Ide"]["tpEmit"] = "2"; // 1 - Prestador de Serviço de Transporte 2 - Transportador de Carga Própria
                ini["Ide"]["mod"] = "58";
                ini["Ide"]["serie"] = mdfe.Serie.Codigo;
                ini["Ide"]["nMDF"] = mdfe.Numero;
                // cMDF uses GeracNF on the MDF-e number, the same value MontaChaveMdfe puts in the
                // key.
                ini["Ide"]["cMDF"] = GeracNF(mdfe.Numero);
                ini["Ide"]["modal"] = "1"; //01-Rodoviario
                ini["Ide"]["dhemi"] = mdfe.DataEmissao.ToString("dd/MM/yyyy HH:mm:ss");
                ini["Ide"]["TpEmis"] = "1";
                ini["Ide"]["procEmi"] = 0;
                ini["Ide"]["verProc"] = "1";
                ini["Ide"]["UFIni"] = mdfe.UFCarga;
                ini["Ide"]["UFFim"] = mdfe.UFDescarga;
                ini["Ide"]["tpTransp"] = 0; // 0-ANTT informa 1-Com voucher
                // One Perc section per route state, numbered in list order.
                for (int i = 0; i < mdfe.MdfeUFPercursos.Count; i++)
                {
                    ini["Perc" + (i + 1).ToString("D3")]["UFPer"] = mdfe.MdfeUFPercursos[i].Estado;
                }
                for (int i = 0; i < mdfe.MdfeMunicipiosCargas.Count; i++)
                {
                    ini["CARR" + (i + 1).ToString("D3")]["cMunCarrega"] = mdfe.MdfeMunicipiosCargas[i].CodMunicipio;
                    Municipio m = new Municipio();
                    m.Codigo = mdfe.MdfeMunicipiosCargas[i].CodMunicipio;
                    // The municipality name is written only when the lookup returns no error.
                    if (MunicipioDAL.Ler(m) == "")
                    {
                        ini["CARR" + (i + 1).ToString("D3")]["xMunCarrega"] = m.Nome;
                    }
                    // Every loading municipality repeats the same trip start date and time.
                    ini["CARR" + (i + 1).ToString("D3")]["dhIniViagem"] = mdfe.DataHoraInicio.ToString("dd/MM/yyyy HH:mm:ss");
                }
                ini["Emit"]["CNPJCPF"] = mdfe.Filial.CNPJ;
                ini["Emit"]["IE"] = mdfe.Filial.InscricaoEstadual;
                ini["Emit"]["xNome"] = mdfe.Filial.RazaoFiscal;
                ini["Emit"]["xFant"] = mdfe.Filial.Nome;
                ini["Emit"]["xLgr"] = mdfe.Filial.Variante.Logradouro;
                ini["Emit"]["nro"] = mdfe.Filial.Variante.Numero;
                ini["Emit"]["xCpl"] = mdfe.Filial.Variante.Complemento;
                ini["Emit"]["xBairro"] = mdfe.Filial.Variante.Bairro;
                ini["Emit"]["cMun"] = mdfe.Filial.CodigoMunicipio;
                ini["Emit"]["xMun"] = mdfe.Filial.Variante.Cidade;
                ini["Emit"]["CEP"] = mdfe.Filial.Variante.CEP;
                ini["Emit"]["UF"] = mdfe.Filial.Variante.Estado;
                ini["Emit"]["fone"] = Modelo._Util.Util.ObtemPrimeiroElemento(mdfe.Filial.Variante.TelefonePrincipal);
                ini["Emit"]["email"] = Modelo._Util.Util.ObtemPrimeiroElemento(mdfe.Filial.EMailFiscal);
                ini["Rodo"]["codAgPorto"] = mdfe.CODAGPORTO; //Agencia Portuaria ANTAQ
                if (mdfe.RNTRC > 0)
                    ini["infANTT"]["RNTRC"] = mdfe.RNTRC; // RNTRC na Busca em Transportador
                if (mdfe.CIOT != "")
                {
                    ini["infCIOT001"]["CIOT"] = mdfe.CIOT;
                    ini["infCIOT001"]["CNPJCPF"] = mdfe.CIOTCNPJ;
                }
                // Toll vouchers add valePed and one disp section each, numbered in list order.
                if (mdfe.MdfeValePedagios.Count > 0)
                {
                    ini["valePed"]["CategCombVeic"] = "06";
                    for (int i = 0; i < mdfe.MdfeValePedagios.Count; i++)
                    {
                        ini["disp" + (i + 1).ToString("D3")]["CNPJForn"] = mdfe.MdfeValePedagios[i].CNPJFornec;
                        ini["disp" + (i + 1).ToString("D3")]["CNPJPg"] = mdfe.MdfeValePedagios[i].CNPJPagto;
                        ini["disp" + (i + 1).ToString("D3")]["nCompra"] = mdfe.MdfeValePedagios[i].NroCompra;
                        ini["disp" + (i + 1).ToString("D3")]["vValePed"] = mdfe.MdfeValePedagios[i].Valor.ToString();
                    }
                }
                // Only the first vehicle is used as the traction vehicle. An empty vehicle list
                // throws.
                ini["veicTracao"]["cInt"] = mdfe.MdfeVeiculos[0].Transportadora;
                ini["veicTracao"]["placa"] = mdfe.MdfeVeiculos[0].Placa;
                ini["veicTracao"]["UF"] = mdfe.MdfeVeiculos[0].UF;
                ini["veicTracao"]["RENAVAM"] = mdfe.MdfeVeiculos[0].Renavam;
                ini["veicTracao"]["tara"] = mdfe.MdfeVeiculos[0].Tara.ToString();
                ini["veicTracao"]["capKG"] = mdfe.MdfeVeiculos[0].CapacidadeKG.ToString();
                ini["veicTracao"]["capM3"] = mdfe.MdfeVeiculos[0].CapacidadeM3.ToString();
                ini["veicTracao"]["tpRod"] = mdfe.MdfeVeiculos[0].TipoRodado;
                ini["veicTracao"]["tpCar"] = mdfe.MdfeVeiculos[0].Carroceria;
                // An owner CNPJ marks a third-party vehicle and adds the owner block; the owner
                // RNTRC is added only when positive.
                if (mdfe.MdfeVeiculos[0].CNPJProp != "")
                {
                    ini["veicTracao"]["CNPJCPF"] = mdfe.MdfeVeiculos[0].CNPJProp;
                    if (mdfe.MdfeVeiculos[0].RNTRCProp > 0)
                        ini["veicTracao"]["RNTRC"] = mdfe.MdfeVeiculos[0].RNTRCProp.ToString();
                    ini["veicTracao"]["xNome"] = mdfe.MdfeVeiculos[0].NomeProp;
                    ini["veicTracao"]["IE"] = mdfe.MdfeVeiculos[0].IEProp;
                    ini["veicTracao"]["UFProp"] = mdfe.MdfeVeiculos[0].UFProp;
                    ini["veicTracao"]["tpProp"] = mdfe.MdfeVeiculos[0].TipoProp;
                }
                // Each driver slot is written only when its CPF is set, each into its own fixed
                // moto section.
                if (mdfe.CPFCONDUTOR1 != "")
                {
                    ini["moto001"]["xNome"] = mdfe.NOMECONDUTOR1;
                    ini["moto001"]["CPF"] = mdfe.CPFCONDUTOR1;
                }
                if (mdfe.CPFCONDUTOR2 != "")
                {
                    ini["moto002"]["xNome"] = mdfe.NOMECONDUTOR2;
                    ini["moto002"]["CPF"] = mdfe.CPFCONDUTOR2;
                }
                if (mdfe.CPFCONDUTOR3 != "")
                {
                    ini["moto003"]["xNome"] = mdfe.NOMECONDUTOR3;
                    ini["moto003"]["CPF"] = mdfe.CPFCONDUTOR3;
                }
                string cidadePonto = "";
                int contCidade = 0;
                int contNotas = 0;
                // Unloadings are grouped into DESC sections whenever the municipality changes from
                // the previous row. Input must be sorted by municipality, or the same city gets
                // several sections.
                for (int i = 0; i < mdfe.MdfeNotaDescargas.Count; i++)
                {
                    // Municipalities A, A, B give DESC001 with infNFe001001 and infNFe001002, then
                    // DESC002 with infNFe002001; the order A, B, A would give a third DESC section
                    // for the second A.
                    if (mdfe.MdfeNotaDescargas[i].CodMunicipio != cidadePonto)
                    {
                        contCidade++;
                        Municipio m = new Municipio();
                        m.Codigo = mdfe.MdfeNotaDescargas[i].CodMunicipio;
                        MunicipioDAL.Ler(m);
                        ini["DESC" + contCidade.ToString("D3")]["cMunDescarga"] = mdfe.MdfeNotaDescargas[i].CodMunicipio;
                        ini["DESC" + contCidade.ToString("D3")]["xMunDescarga"] = m.Nome;
                        contNotas = 0;
                    }
                    // contNotas restarts with each new group, so keys are numbered within their
                    // municipality.
                    contNotas++;
                    ini["infNFe" + contCidade.ToString("D3") + contNotas.ToString("D3")]["chNFe"] = mdfe.MdfeNotaDescargas[i].ChaveNfe;
                    if (mdfe.MdfeNotaDescargas[i].Reentrega == "S")
                        ini["infNFe" + contCidade.ToString("D3") + contNotas.ToString("D3")]["Reentrega"] = "S";
                    cidadePonto = mdfe.MdfeNotaDescargas[i].CodMunicipio;
                }
                // qNFe counts every unloading row across all groups.
                ini["tot"]["qNFe"] = mdfe.MdfeNotaDescargas.Count;
                ini["tot"]["vCarga"] = mdfe.ValorCarga.ToString();
                ini["tot"]["cUnid"] = mdfe.UnidMedida;
                ini["tot"]["qCarga"] = mdfe.PesoBruto.ToString();
                ini["infAdic"]["infCpl"] = mdfe.InfAdicional;
                ini["infAdic"]["infAdFisco"] = mdfe.InfAdFisco;
                return RemoverAcentos(ini.GetContents());
            }
        /// <summary>
        /// Returns a list of messages; an empty list means no pre-validation issue. Third-party
        /// emissions are flagged but still checked item by item.
        /// </summary>
        public static List<string> PreValidaNfe(MV nota)
        {
            List<string> Retorno = new List<string>();

            if (nota.FlagEmissao == "T")
                Retorno.Add("Pré-Validação: Nota Fiscal com tipo de emissão de terceiros não pode ser transmitida.");

            for (int y = 0; y < nota.Itens.Count; y++)
            {
                // Counters restart for each item, so every item must carry its own tax lines.
                int contIcms = 0;
                int contPis = 0;
                int contCof = 0;
                int contIpi = 0;
                int contSimples = 0;
                int contISS = 0;

                for (int i = 0; i < nota.Itens[y].Impostos.Count; i++)
                {
                    // For service notes, the search stops at the first ISS line, so the other
                    // counters are not used.
                    if (nota.EspecieNota.ToUpper().StartsWith("NFS"))
                    {
                        if (nota.Itens[y].Impostos[i].CodImposto.Trim() == "ISS")
                        {
                            contISS++;
                            break;
                        }
                    }
                    else
                    {
                        // The CEST test runs per tax line, so an item with two CST 60/500 lines
                        // and no CEST gets two messages.
                        if (nota.Itens[y].Impostos[i].CodCST.Trim() == "500" || nota.Itens[y].Impostos[i].CodCST.Trim() == "60")
                        {
                            if (nota.Itens[y].Produto.CodCest.Trim() == "")
                            {
                                Retorno.Add("Pré-Validação:Item " + nota.Itens[y].Item.ToString() + ": " + nota.Itens[y].Produto.Codigo + " " + nota.Itens[y].Nome + " =>Lançamento com CST 60/500 mas o CEST não foi preenchido");
                            }
                        }
                        if (nota.Itens[y].Impostos[i].CodImposto.Trim() == "ICMS") contIcms++;
                        if (nota.Itens[y].Impostos[i].CodImposto.Trim() == "PIS") contPis++;
                        if (nota.Itens[y].Impostos[i].CodImposto.Trim() == "COFINS") contCof++;
                        if (nota.Itens[y].Impostos[i].CodImposto.Trim() == "IPI") contIpi++;
                        if (nota.Itens[y].Impostos[i].CodImposto.Trim() == "SIMPLES") contSimples++;
                    }
                }
                if (nota.EspecieNota.ToUpper().StartsWith("NFS"))
                {
                    if (contISS == 0)
                        Retorno.Add("Pré-Validação:Item " + nota.Itens[y].Item.ToString() + ": " + nota.Itens[y].Produto.Codigo + " " + nota.Itens[y].Nome + " =>Sem Lançamento de ISS");
                }
                else
                {
                    // Non-Simples branches need ICMS, PIS and COFINS per item, plus IPI when the
                    // branch is an IPI contributor. Regime 1 needs a SIMPLES line.
                    if (nota.Filial.RegimeTributario != "1")
                    {
                        if (contIcms == 0)
                            Retorno.Add("Pré-Validação:Item " + nota.Itens[y].Item.ToString() + ": " + nota.Itens[y].Produto.Codigo + " " + nota.Itens[y].Nome + " =>Sem Lançamento de ICMS");
                        if (contPis == 0)
                        {
                            Retorno.Add("Pré-Validação:Item " + nota.Itens[y].Item.ToString() + ": " + nota.Itens[y].Produto.Codigo + " " + nota.Itens[y].Nome + " =>Sem Lançamento de PIS");
                        }
                        if (contCof == 0)
                            Retorno.Add("Pré-Validação:Item " + nota.Itens[y].Item.ToString() + ": " + nota.Itens[y].Produto.Codigo + " " + nota.Itens[y].Nome + " =>Sem Lançamento de COFINS");
                        
                        if (nota.Filial.ContribuinteIPI == "S")
                        {
                            if (contIpi == 0)
                                Retorno.Add("Pré-Validação:Item " + nota.Itens[y].Item.ToString() + ": " + nota.Itens[y].Produto.Codigo + " " + nota.Itens[y].Nome + " =>Contribuinte do IPI e sem Lançamento de IPI");
                        }
                    }
                    else
                    {
                        // Simples branches (regime 1) only need a SIMPLES line; ICMS, PIS and
                        // COFINS are not checked for them.
                        if (contSimples == 0)
                            Retorno.Add("Item " + nota.Itens[y].Item.ToString() + ": " + nota.Itens[y].Produto.Codigo + " " + nota.Itens[y].Nome + " =>Sem Lançamento de ICMS Simples Nacional");
                    }
                }
            }
            return Retorno;
        }
            /// <summary>
            /// Pseudo-random numeric code derived only from the document number: the fractional
            /// part of numero/787, taken to 4 decimals and scaled, plus 1313. The result is always
            /// between 1313 and 11313. For example, 1000/787 = 1.27064..., the fraction rounds to
            /// 0.2706, giving 2706 + 1313 = 4019.
            /// </summary>
            private static int GeracNF(int numero)
            {
                decimal divisao = (decimal)numero / 787;
                decimal x = divisao - (int)divisao;
                // AwayFromZero rounding can give a fraction of 1.0000 for values just under 1,
                // which yields 10000 + 1313.
                int retorno = (int)(decimal.Round(x, 4, MidpointRounding.AwayFromZero) * 10000);

                return retorno + 1313;
            }
            /// <summary>
            /// Builds the 44-digit NF-e or NFC-e access key, or returns an error text for an
            /// invalid emission form or a wrong layout length. Failures inside, such as a non-digit
            /// in the key, are rethrown with the XMLDAL prefix.
            /// </summary>
            public static string MontaChave(MV nota)
        {
            try
            {
                // The UF code uses Filial.Estado, whereas the INI emitter block uses
                // Filial.Variante.Estado.
                string codUfOrigem = EstadoParaCodUF(nota.Filial.Estado);
                // Year and month of the emission date, two digits each.
                string dataEmissao = nota.DataEmissao.ToString("yyMM");
                string cpfCnpjOrigem = nota.Filial.CNPJ;
                // An 11-digit CPF is left-padded to 14 so it fills the same slot as a CNPJ.
                // PadLeft below would give the same result.
                if (cpfCnpjOrigem.Length == 11)
                    cpfCnpjOrigem = "000" + cpfCnpjOrigem;
                // The model follows the species name only: NFCE gives 65 and anything else 55.
                string mod = nota.EspecieNota.ToUpper() == "NFCE" ? "65" : "55";
                string serie = nota.Serie.Codigo;
                string numNota = nota.Numero.ToString();

                // NFC-e (model 65) accepts only emission forms 1 and 9 here; anything else returns
                // an error text instead of a key.
                if (mod == "65" && (nota.NFeFormaEmissao != "1" && nota.NFeFormaEmissao != "9"))
                    return "TpEmis inválido para NFCe";
                // For these states, contingency form 6 is rewritten to 7 on the note itself. This
                // mutates the caller's object, and later INI generation will see TpEmis 7.
                if (mod == "55" && nota.NFeFormaEmissao == "6")
                    if (nota.Filial.Estado == "AM" || nota.Filial.Estado == "BA" || nota.Filial.Estado == "GO" || nota.Filial.Estado == "MA" || nota.Filial.Estado == "MS" || nota.Filial.Estado == "MT" || nota.Filial.Estado == "PE" || nota.Filial.Estado == "PR")
                        nota.NFeFormaEmissao = "7";
                // Read after the possible rewrite, so the key carries 7 for the rewritten states.
                string tpEmis = nota.NFeFormaEmissao;
                // GeracNF returns at most five digits, which are padded to eight.
                string numCont = GeracNF(nota.Numero).ToString();

                // Fixed-width layout: UF (2) + yyMM (4) + CNPJ (14) + model (2) + series (3) +
                // number (9) + tpEmis (1) + cNF (8) = 43 digits. A series longer than 3
                // characters, a number over 9 digits or a tpEmis other than one character breaks
                // the length check that follows.
                string re = (codUfOrigem + dataEmissao + cpfCnpjOrigem.PadLeft(14, '0') + mod + serie.PadLeft(3, '0') + numNota.PadLeft(9, '0') + tpEmis + numCont.PadLeft(8, '0'));

                // Returns a message instead of throwing, so callers must tell a 44-digit key apart
                // from this text.
                if (re.Length != 43)
                    return "Chave com Estrutura inválida";

                // Module-11 check digit over the 43-digit base key. Weights cycle 2..9 from the
                // rightmost digit, which gives this left-to-right string starting at 4. A
                // remainder of 0 or 1 yields digit 0; otherwise the digit is 11 minus the
                // remainder. For example, a weighted sum of 250 leaves remainder 8, so the digit
                // is 3.
                string pesos = "4329876543298765432987654329876543298765432";
                int soma = 0;
                // int.Parse on each character throws for a non-digit, such as a letter in the
                // series, and the catch rethrows it with the prefix.
                for (int i = 0; i < re.Length; i++)
                    soma = soma + (int.Parse(re.Substring(i, 1)) * int.Parse(pesos.Substring(i, 1)));

                int resto = soma % 11;
                int dv = 0;
                if (resto > 1)
                    dv = 11 - resto;
                // The check digit brings the key to 44 characters.
                return re + dv.ToString();
            }

            catch (Exception erroMontarChave)
            {
                throw new Exception("XMLDAL - Falha na montagem da chave. \n" + erroMontarChave.Message);
            }
        }

            /// <summary>
            /// Same key layout as MontaChave but with model 58 and fields trimmed before padding.
            /// On a wrong length it returns an empty string rather than an error message.
            /// </summary>
            public static string MontaChaveMdfe(Mdfe mdfe)
        {
            // The state comes from Filial.Estado, as in MontaChave.
            string codUfOrigem = EstadoParaCodUF(mdfe.Filial.Estado);
            string dataEmissao = mdfe.DataEmissao.ToString("yyMM");
            string cpfCnpjOrigem = mdfe.Filial.CNPJ;
            if (cpfCnpjOrigem.Length == 11)
                cpfCnpjOrigem = "000" + cpfCnpjOrigem;
            string mod = "58";
            string serie = mdfe.Serie.Codigo;
            string numNota = mdfe.Numero.ToString();
            // FormaEmissao is used as stored; nothing is rewritten here, unlike in MontaChave.
            string tpEmis = mdfe.FormaEmissao;
            string numCont = GeracNF(mdfe.Numero).ToString();

            string re = (codUfOrigem + dataEmissao + cpfCnpjOrigem.Trim().PadLeft(14, '0') + mod + serie.Trim().PadLeft(3, '0') + numNota.Trim().PadLeft(9, '0') + tpEmis + numCont.Trim().PadLeft(8, '0'));

            // Empty string signals a malformed key to the caller; no exception is raised.
            if (re.Length != 43)
                return "";

            string pesos = "4329876543298765432987654329876543298765432";
            int soma = 0;
            // There is no try here, so a non-digit in the base key throws the FormatException from
            // int.Parse directly.
            for (int i = 0; i < re.Length; i++)
                soma = soma + (int.Parse(re.Substring(i, 1)) * int.Parse(pesos.Substring(i, 1)));

            int resto = soma % 11;
            int dv = 0;
            if (resto > 1)
                dv = 11 - resto;
            return re + dv.ToString();
        }
            /// <summary>
            /// Maps the state abbreviation to its two-digit IBGE code. Any unknown value, including
            /// null or empty, falls back to 31 (the code listed for MG), so typos silently produce
            /// an MG key.
            /// </summary>
            private static string EstadoParaCodUF(string estado)
        {
            // The comparison is exact and case-sensitive with no trimming, so "mg" or "SP " also
            // fall through to the default.
            if (estado == "RO") return "11";
            else if (estado == "AC") return "12";
            else if (estado == "AM") return "13";
            else if (estado == "RR") return "14";
            else if (estado == "PA") return "15";
            else if (estado == "AP") return "16";
            else if (estado == "TO") return "17";
            else if (estado == "MA") return "21";
            else if (estado == "PI") return "22";
            else if (estado == "CE") return "23";
            else if (estado == "RN") return "24";
            else if (estado == "PB") return "25";
            else if (estado == "PE") return "26";
            else if (estado == "AL") return "27";
            else if (estado == "SE") return "28";
            else if (estado == "BA") return "29";
            else if (estado == "MG") return "31";
            else if (estado == "ES") return "32";
            else if (estado == "RJ") return "33";
            else if (estado == "SP") return "35";
            else if (estado == "PR") return "41";
            else if (estado == "SC") return "42";
            else if (estado == "RS") return "43";
            else if (estado == "MS") return "50";
            else if (estado == "MT") return "51";
            else if (estado == "GO") return "52";
            else if (estado == "DF") return "53";
            else return "31";
        }
            /// <summary>
            /// Builds the INI for a correction-letter event (110110) on one NF-e key.
            /// </summary>
            public static string GeraIniCCe(string cnpj, string chaveNfe, int seq, string correcao)
        {
            // Any empty argument returns an empty string instead of an INI.
            if (cnpj == "" || chaveNfe == "" || correcao == "")
                return "";
            IniFile ini = new IniFile();

            // One lot holding a single event, always EVENTO001.
            ini["EVENTO"]["idLote"] = "1";
            // cOrgao is the first two digits of the access key, the issuer's UF code.
            ini["EVENTO001"]["cOrgao"] = chaveNfe.Substring(0, 2);
            ini["EVENTO001"]["CNPJ"] = cnpj;
            ini["EVENTO001"]["chNFe"] = chaveNfe;
            // Current local time, formatted with the invariant culture so that the separators do
            // not depend on the machine.
            ini["EVENTO001"]["dhEvento"] = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            ini["EVENTO001"]["tpEvento"] = "110110";
            // nSeqEvento is the caller's sequence; this builder does not look up earlier
            // corrections for the key.
            ini["EVENTO001"]["nSeqEvento"] = seq.ToString();
            ini["EVENTO001"]["versaoEvento"] = "1.00";
            ini["EVENTO001"]["xCorrecao"] = correcao;

            return RemoverAcentos(ini.GetContents());
        }
            /// <summary>
            /// Builds the NFS-e cancellation event INI for the note's key, with a fixed reason code
            /// and reason text.
            /// </summary>
            public static string GeraIniNfseCanc(MV nota)
        {
            IniFile ini = new IniFile();
            // tpAmb is fixed at 1, and so is the request number below.
            ini["Evento"]["tpAmb"] = "1";
            ini["Evento"]["verAplic"] = "API_DFe 2.0";
            // Only the date of the event is sent, formatted dd/MM/yyyy.
            ini["Evento"]["dhEvento"] = DateTime.Now.Date.ToString("dd/MM/yyyy");
            ini["Evento"]["chNFSe"] = nota.ChaveNFE;
            ini["Evento"]["nPedRegEvento"] = "1";
            ini["Evento"]["tpEvento"] = "e101101";
            ini["Evento"]["cMotivo"] = "1";
            ini["Evento"]["xMotivo"] = "Cancelamento da NFSE";

            // Unlike the other generators, the text is returned without accent removal.
            return ini.GetContents();
        }
           /// <summary>
           /// Builds the RPS request directly as an object instead of an INI; CodigoCnae is always
           /// empty.
           /// </summary>
           public static DfeClient.NfseClient.ReqRps GeraRps(MV nota)
        {
            DfeClient.NfseClient.ReqRps retorno = new DfeClient.NfseClient.ReqRps();
            retorno.NumeroRps = nota.Numero;
            retorno.SerieRps = nota.Serie.Codigo;
            retorno.TipoRps = "1";
            retorno.DataEmissaoRps = nota.DataEmissao;
            // Convert.ToInt32 throws when the service's operation nature is not numeric text.
            retorno.NaturezaOperacao = Convert.ToInt32(nota.Servico.NaturezaOperacao);
            retorno.RegimeEspecialTributacao = nota.Servico.RegimeTributario;
            // S maps to 1 and anything else to 2.
            retorno.IncentivadorCultural = nota.Servico.IncentivadorCultural == "S" ? "1" : "2";
            // Here only regime 1 counts as a Simples optant, while GeraIniNfse treats every regime
            // except 3 as one.
            retorno.OptanteSimplesNacional = nota.Filial.RegimeTributario == "1" ? "1" : "2";
            retorno.ItemListaServico = nota.Servico.CodServicoNacional;
            retorno.CodigoTributacaoMunicipio = nota.Servico.CodServicoMunicipal;
            retorno.CodigoCnae = "";
            retorno.Discriminacao = nota.Servico.Descricao;
            retorno.CodigoMunicipio = nota.Servico.MunicipioPrestacaoServico;
            // Starts as not withheld with zero ISS; the loops below fill in or replace these
            // values.
            retorno.IssRetido = "2";
            retorno.ValorIss = 0;
            retorno.BaseCalculo = 0;
            retorno.Aliquota = 0;
            decimal valorServicos = 0;
            // Service value is gross quantity times unit price; ISS values and bases add up across
            // items, while the rate keeps the last one.
            foreach (MVItem item in nota.Itens)
            {
                // The service value is gross; Desconto is reported separately as an unconditional
                // discount, and ValorLiquidoNfse takes nota.Valor as it is.
                valorServicos += item.VrUnit * item.Quantidade;
                foreach (MVImposto impItem in item.Impostos)
                {
                    if (impItem.CodImposto == "ISS")
                    {
                        retorno.ValorIss += impItem.Valor;
                        retorno.BaseCalculo += impItem.VrBase;
                        retorno.Aliquota = impItem.Aliquota;
                    }
                }
            }
            retorno.ValorServicos = valorServicos;
            retorno.ValorLiquidoNfse = nota.Valor;
            retorno.DescontoCondicionado = 0;
            retorno.DescontoIncondicionado = nota.Desconto;

            // An ISS deduction switches to withheld mode: it zeroes ValorIss and overrides the
            // rate. Unknown deduction types overwrite ValorOutrasRetencoes rather than add to it.
            foreach (MVDeducao mvd in nota.Deducoes)
            {
                if (mvd.Tipo == "ISS")
                {
                    retorno.ValorIssRetido = mvd.Valor;
                    retorno.Aliquota = mvd.Aliquota;
                    retorno.IssRetido = "1";
                    retorno.ValorIss = 0;
                }
                else if (mvd.Tipo == "PIS")
                    retorno.ValorPis = mvd.Valor;
                else if (mvd.Tipo == "COFINS")
                    retorno.ValorCofins = mvd.Valor;
                else if (mvd.Tipo == "IR")
                    retorno.ValorIr = mvd.Valor;
                else if (mvd.Tipo == "PREV")
                    retorno.ValorInss = mvd.Valor;
                else if (mvd.Tipo == "CSLL")
                    retorno.ValorCsll = mvd.Valor;
                else retorno.ValorOutrasRetencoes = mvd.Valor;
            }

            // The client record supplies the taker's municipal registration; the other taker
            // fields come from the note's agent.
            CliFor forn = new CliFor();
            forn.Codigo = nota.Agente.Codigo;
            CliforDAL.Ler(forn);

            retorno.TomadorCpfCnpj = nota.Agente.CNPJ;
            retorno.TomadorInscricaoMunicipal = forn.InscMunicipal;
            retorno.TomadorRazaoSocial = nota.Agente.Nome;
            retorno.TomadorLogradouro = nota.Agente.Variante.Logradouro;
            retorno.TomadorEndNumero = nota.Agente.Variante.Numero;
            retorno.TomadorComplemento = nota.Agente.Variante.Complemento;
            retorno.TomadorBairro  = nota.Agente.Variante.Bairro;
            retorno.TomadorCodigoMunicipio = nota.Agente.Variante.CodigoMunicipio;
            // The taker municipality name is left empty; only its code is sent.
            retorno.TomadorNomeMunicipio = "";
            retorno.TomadorUF = nota.Agente.Variante.Estado;
            retorno.TomadorCep = nota.Agente.Variante.CEP;

            retorno.TomadorTelefone = Modelo._Util.Util.ExtrairNumeros(Modelo._Util.Util.ObtemPrimeiroElemento(nota.Agente.Variante.TelefonePrincipal));
            retorno.TomadorEmail = Modelo._Util.Util.ObtemPrimeiroElemento(nota.Agente.Variante.EMail);

            return retorno;
        }
    }
}
