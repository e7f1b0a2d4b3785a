/*
 * Reads and writes client/supplier (Clifor) data in SQL Server. It gets the last editor and edit
 * time from the Logg table, loads a Clifor's Variantes rows as address entities or as a combo
 * DataSet, and binds a CliFor's fields as command parameters. It also moves a Clifor code to a new
 * one across many tables. The three-argument Renomear is the main write path: it checks both codes
 * through Ler, inserts the new record through Incluir when asked, and then calls the four-argument
 * Renomear once per dependent table. All of these share one command bound to one transaction, so
 * every update, the delete of the old row and the commit succeed or fail together. GetEdicao,
 * GetTableEnderecos and the three-argument Renomear open their own connection from
 * RegraNegocio.Conexao, while Parametrizar and the four-argument Renomear only work on a command
 * the caller owns.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Data;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Base;
using Microsoft.Data.SqlClient;

namespace Persistencia.Cadastro
{
    public partial class CliforDAL : PersistenciaBase<CliFor>
    {
        /// <summary>
        /// Fills CodUsuarioEdicao and DataEdicao from the Logg row with the highest Numero for
        /// table 'Clifor' and this code. When no log row exists, max() yields NULL, the outer "in"
        /// matches nothing, the loop never runs, and both fields keep their previous values.
        /// Failures come back as a plain Exception carrying only the inner message behind a prefix.
        /// </summary>
        public static void GetEdicao(CliFor clifor)
        {
            try
            {
                string sql = "";
                using (var cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    cn.Open();

                    SqlCommand cm = cn.CreateCommand();
                    cm.Connection = cn;
                    // The coalesce calls cover a matching row whose Usuario or Edicao is NULL:
                    // they become an empty string and the current server time. The ReadUncommitted
                    // hint applies only to the outer Logg reference, not to the subquery.
                    sql = " select coalesce(Logg.Usuario, '') as Usuario,\r\n" +
                          "        coalesce(Logg.Edicao, getdate()) as Edicao\r\n" +
                          "   from Logg  (ReadUncommitted)\r\n" +
                          "  where Logg.Numero in \r\n" +
                          "    (select max(Logg.Numero) \r\n" +
                          "       from Logg \r\n" +
                          "      where Logg.Tabela = 'Clifor'\r\n" +
                          "        and Logg.Codigo = @Codigo\r\n" +
                          "     ) ";
                    cm.CommandText = sql;
                    cm.Parameters.Clear();
                    cm.Parameters.Add(new SqlParameter("@Codigo", clifor.Codigo));

                    using (SqlDataReader reader = cm.ExecuteReader())
                    {
                        // Normally at most one row. If several Logg rows shared the maximum
                        // Numero, each would overwrite the fields and the last one read would win.
                        while (reader.Read())
                        {
                            clifor.CodUsuarioEdicao = reader["Usuario"].ToString();
                            // The value goes through text in the current culture and back. The
                            // default DateTime text has no fractional seconds, so milliseconds
                            // from the column are dropped.
                            clifor.DataEdicao = DateTime.Parse(reader["Edicao"].ToString());
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                throw new Exception("CliforDAL - Falha na captura de edição. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Clears the command and adds one parameter per CliFor field, so the same command can be
        /// reused. The names must match the @ placeholders in whatever text the command carries.
        /// Endereco, Vendedor and Secundario are dereferenced, so if any of them is null a
        /// NullReferenceException is thrown before anything runs.
        /// </summary>
        private static void Parametrizar(SqlCommand command, CliFor clifor)
        {
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Codigo", clifor.Codigo));
            command.Parameters.Add(new SqlParameter("@Nome", clifor.Nome));
            command.Parameters.Add(new SqlParameter("@NomeReduzido", clifor.NomeReduzido));
            command.Parameters.Add(new SqlParameter("@CNPJ", clifor.CNPJ));
            command.Parameters.Add(new SqlParameter("@InscEstadual", clifor.InscricaoEstadual));
            command.Parameters.Add(new SqlParameter("@TipoDoc", clifor.TipoDocumento));
            command.Parameters.Add(new SqlParameter("@Doc", clifor.Documento));
            command.Parameters.Add(new SqlParameter("@Endereco", clifor.Endereco.Logradouro));
            command.Parameters.Add(new SqlParameter("@EnderecoNumero", clifor.Endereco.Numero));
            command.Parameters.Add(new SqlParameter("@EnderecoComplemento", clifor.Endereco.Complemento));
            command.Parameters.Add(new SqlParameter("@Bairro", clifor.Endereco.Bairro));
            command.Parameters.Add(new SqlParameter("@Cidade", clifor.Endereco.Cidade));
            command.Parameters.Add(new SqlParameter("@CEP", clifor.Endereco.CEP));
            command.Parameters.Add(new SqlParameter("@Estado", clifor.Endereco.Estado));
            command.Parameters.Add(new SqlParameter("@Pais", clifor.Endereco.Pais));
            command.Parameters.Add(new SqlParameter("@CodTerritorio", clifor.CodTerritorio));
            command.Parameters.Add(new SqlParameter("@CodGrupoPrecos", clifor.CodGrupoPreco));
            command.Parameters.Add(new SqlParameter("@GrupoImpostos", clifor.CodGrupoImposto));
            command.Parameters.Add(new SqlParameter("@CodCatCredito", clifor.CodCatCredito));
            // The seller is taken from the nested Vendedor object's Codigo, not from a code field
            // on CliFor itself.
            command.Parameters.Add(new SqlParameter("@CodVendedor", clifor.Vendedor.Codigo));
            command.Parameters.Add(new SqlParameter("@VendedorLista", clifor.VendedorLista));
            command.Parameters.Add(new SqlParameter("@CodCarteira", clifor.CodCarteira));
            command.Parameters.Add(new SqlParameter("@CodCentralizadora", clifor.CodCentralizadora));
            command.Parameters.Add(new SqlParameter("@Renda", clifor.Renda));
            command.Parameters.Add(new SqlParameter("@Compras", clifor.Compras));
            command.Parameters.Add(new SqlParameter("@DiasAtraso", clifor.DiasAtraso));
            command.Parameters.Add(new SqlParameter("@UltimaCompra", clifor.UltimaCompra));
            command.Parameters.Add(new SqlParameter("@MorAtraso", clifor.MorAtraso));
            command.Parameters.Add(new SqlParameter("@Pessoa", clifor.Pessoa));
            command.Parameters.Add(new SqlParameter("@Status", clifor.Status));
            command.Parameters.Add(new SqlParameter("@Perfil", clifor.CodPerfil));
            command.Parameters.Add(new SqlParameter("@Sexo", clifor.Sexo));
            command.Parameters.Add(new SqlParameter("@Contato", clifor.Secundario.Contato));
            command.Parameters.Add(new SqlParameter("@Telefone", clifor.Secundario.TelefonePrincipal));
            // Parameter names follow the column names, not the property names: @Celular takes
            // TelefoneOutros and @Fax takes TelefoneWhatsApp.
            command.Parameters.Add(new SqlParameter("@Celular", clifor.Secundario.TelefoneOutros));
            command.Parameters.Add(new SqlParameter("@Fax", clifor.Secundario.TelefoneWhatsApp));
            command.Parameters.Add(new SqlParameter("@EMail", clifor.Secundario.EMail));
            command.Parameters.Add(new SqlParameter("@Data", clifor.Data));
            command.Parameters.Add(new SqlParameter("@DataNascimento", clifor.DataNascimento));
            command.Parameters.Add(new SqlParameter("@XComissao", clifor.XComissao));
            command.Parameters.Add(new SqlParameter("@Texto", clifor.Texto));
            command.Parameters.Add(new SqlParameter("@Arquivo", clifor.Arquivo));
            command.Parameters.Add(new SqlParameter("@Filiacao", clifor.Filiacao));
            command.Parameters.Add(new SqlParameter("@Ficha", clifor.Ficha));
            command.Parameters.Add(new SqlParameter("@XCusto", clifor.XCusto));
            command.Parameters.Add(new SqlParameter("@PontoReferencia", clifor.Endereco.PontoReferencia));
            command.Parameters.Add(new SqlParameter("@Distrito", clifor.Endereco.Distrito));
            command.Parameters.Add(new SqlParameter("@HorarioEntrega", clifor.Endereco.HorarioEntrega));
            command.Parameters.Add(new SqlParameter("@CodigoMunicipio", clifor.Endereco.CodigoMunicipio));
            command.Parameters.Add(new SqlParameter("@InscMunicipal", clifor.InscMunicipal));
            command.Parameters.Add(new SqlParameter("@HabilitacaoSituacao", clifor.HabilitacaoSituacao));
            command.Parameters.Add(new SqlParameter("@HabilitacaoData", clifor.HabilitacaoData));
            command.Parameters.Add(new SqlParameter("@HabilitacaoCodigo", clifor.HabilitacaoCodigo));
            command.Parameters.Add(new SqlParameter("@EMailNFe", clifor.EMailNFe));
            command.Parameters.Add(new SqlParameter("@EMailFinanceiro", clifor.EMailFinanceiro));
            command.Parameters.Add(new SqlParameter("@TipoContribuinte", clifor.TipoContribuinte));
            command.Parameters.Add(new SqlParameter("@Qualidade", clifor.Qualidade));
            command.Parameters.Add(new SqlParameter("@Essencia", clifor.Essencia));
            command.Parameters.Add(new SqlParameter("@DescIncondicional", clifor.DescIncondicional));
            command.Parameters.Add(new SqlParameter("@PercRedBaseISS", clifor.PercRedBaseISS));
            command.Parameters.Add(new SqlParameter("@PercRedBasePIS", clifor.PercRedBasePIS));
            command.Parameters.Add(new SqlParameter("@PercRedBaseCOFINS", clifor.PercRedBaseCOFINS));
            command.Parameters.Add(new SqlParameter("@PercRedBaseCSLL", clifor.PercRedBaseCSLL));
            command.Parameters.Add(new SqlParameter("@PercRedBasePCC", clifor.PercRedBasePCC));
            command.Parameters.Add(new SqlParameter("@CodContabil", clifor.CodContabil));
            command.Parameters.Add(new SqlParameter("@FlagDeducaoPISCOFINS", clifor.FlagDeducaoPISCOFINS));
            command.Parameters.Add(new SqlParameter("@FlagDeducaoISS", clifor.FlagDeducaoISS));
        }

        /// <summary>
        /// Returns one CliforEndereco per Variantes row whose Clifor equals the given code, ordered
        /// by Codigo, with the Codigo column stored as Id. If no rows match, the result is an empty
        /// list. NULL columns become empty strings, because DBNull.ToString returns "".
        /// </summary>
        public static IList<CliforEndereco> GetTableEnderecos(string codigo)
        {
            IList<CliforEndereco> result = new List<CliforEndereco>();
            using (var cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cm = cn.CreateCommand();
                cm.Connection = cn;
                // The try starts after cn.Open, so a failure to open the connection reaches the
                // caller unwrapped, without this method's message prefix.
                try
                {
                    string sql = " select  \r\n" +
                                 "   Codigo,  \r\n" +
                                 "   Nome,  \r\n" +
                                 "   Tipo,  \r\n" +
                                 "   Classe,  \r\n" +
                                 "   Endereco,  \r\n" +
                                 "   EnderecoNumero,  \r\n" +
                                 "   EnderecoComplemento,  \r\n" +
                                 "   Bairro,  \r\n" +
                                 "   Cidade,  \r\n" +
                                 "   CEP,  \r\n" +
                                 "   Estado,  \r\n" +
                                 "   Contato,  \r\n" +
                                 "   Telefone,  \r\n" +
                                 "   Celular,  \r\n" +
                                 "   EMail  \r\n" +
                                 " from Variantes \r\n" +
                                 "  where Clifor = @Clifor \r\n" +
                                 "  order by Codigo ";
                    cm.CommandText = sql;
                    cm.Parameters.Clear();
                    // The code is passed as given, untrimmed, unlike GetComboSecundario, which
                    // trims it.
                    cm.Parameters.Add(new SqlParameter("@Clifor", codigo));

                    using (SqlDataReader reader = cm.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CliforEndereco entidade = new CliforEndereco();
                            entidade.Id = reader["Codigo"].ToString();
                            entidade.Nome = reader["Nome"].ToString();
                            entidade.Tipo = reader["Tipo"].ToString();
                            entidade.Classe = reader["Classe"].ToString();
                            entidade.Logradouro = reader["Endereco"].ToString();
                            entidade.Complemento = reader["EnderecoComplemento"].ToString();
                            // When EnderecoNumero is empty, null or not numeric, Numero is set
                            // to 0 and the rest of the list still loads.
                            entidade.Numero = Int32.TryParse(reader["EnderecoNumero"].ToString(), out int numero) ? numero : 0;
                            entidade.Bairro = reader["Bairro"].ToString();
                            entidade.Cidade = reader["Cidade"].ToString();
                            entidade.CEP = reader["CEP"].ToString();
                            entidade.Estado = reader["Estado"].ToString();
                            entidade.Contato = reader["Contato"].ToString();
                            entidade.TelefonePrincipal = reader["Telefone"].ToString();
                            // Celular is read into TelefoneOutros, the same pairing Parametrizar
                            // uses when writing.
                            entidade.TelefoneOutros = reader["Celular"].ToString();
                            entidade.EMail = reader["EMail"].ToString();
                            result.Add(entidade);
                        }
                    }


                }
                catch (Exception ex)
                {
                    throw new Exception("CliforDAL - Falha na coleta de Endereços. \n" + ex.Message);
                }

                // Returning inside the using still disposes the connection after the list is
                // handed back.
                return result;
            }
        }

        /// <summary>
        /// Builds a two-column Nome/Codigo list of the Clifor's Variantes rows with Classe 'E',
        /// plus one constant row, 'Endereço Principal', whose Codigo is empty. The second select
        /// has no FROM, so it always contributes exactly one row, even when the Clifor has no
        /// variants. A null clifor throws at Trim before any query runs.
        /// </summary>
        public static DataSet GetComboSecundario(string clifor)
        {
            DataSet result = new DataSet();

            string sql = "";

            sql += " select ";
            sql += "   Nome as Nome, ";
            sql += "   Codigo as Codigo ";
            sql += " from Variantes ";
            // The value is embedded in the SQL text rather than sent as a parameter. Doubling
            // single quotes keeps it a single literal: a code AB'C becomes 'AB''C'.
            sql += " where Clifor = '" + clifor.Trim().Replace("'", "''") + "' ";
            sql += "   and Classe = 'E' ";
            sql += " union all ";
            sql += " select ";
            sql += "   'Endereço Principal' as Nome, ";
            sql += "   '' as Codigo ";
            // "order by 1" sorts the whole union by Nome, so the fixed row lands alphabetically
            // rather than first. Variants "Armazém" and "Filial" come out as Armazém, Endereço
            // Principal, Filial.
            sql += " order by 1 ";

            // The empty DataSet and the SQL text are handed to PesquisaDAL.Pesquisar, and the same
            // DataSet is returned as it stands afterward.
            PesquisaDAL.Pesquisar(sql, result, null);

            return result;
        }

        /// <summary>
        /// Moves every reference from idOriginal to idNovo and deletes the original row. With
        /// operacao "R", idNovo must not exist yet, and a copy of the original is inserted under
        /// it. With "E", idNovo must already exist and nothing is inserted. Any other value skips
        /// both the existence check on idNovo and the insert. It returns "" on success; every
        /// failure is thrown.
        /// </summary>
        public static string Renomear(string operacao, string idOriginal, string idNovo)
        {
            using (var cn = new Microsoft.Data.SqlClient.SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                using (var tn = cn.BeginTransaction())
                {
                    using (var command = cn.CreateCommand())
                    {
                        // SqlClient rejects commands on a connection with a pending local
                        // transaction unless Transaction is set. Without this line the first
                        // ExecuteNonQuery would throw InvalidOperationException.
                        command.Transaction = tn;
                        try
                        {
                            CliFor entidade = new CliFor();

                            entidade.Codigo = idNovo;
                            string retorno = CliforDAL.Ler(entidade);
                            // Ler's empty return is treated as the record being found, and any
                            // other text as not found. Both checks below depend on that
                            // convention.
                            if (retorno == "") // Se tem registro!
                            {
                                if (operacao == "R")
                                {
                                    throw new Exception("CliforDAL - Falha na alteração global de Clifor - Já existe clifor novo.");
                                }
                            }

                            if (retorno != "") // Se não tem registro!
                            {
                                if (operacao == "E")
                                {
                                    throw new Exception("CliforDAL - Falha na alteração global de Clifor - Não existe clifor novo.");
                                }
                            }

                            // The same entity is reused for the original code. The fields read
                            // below, CodCentralizadora and CodContabil, are whatever entidade
                            // holds after this call.
                            entidade.Codigo = idOriginal;
                            retorno = CliforDAL.Ler(entidade);
                            if (retorno != "")
                            {
                                throw new Exception("CliforDAL - Falha na alteração global de Clifor - Não existe clifor original.");
                            }

                            // Self-references are carried over to the new code. For example,
                            // original "C001" with CodCentralizadora "C001 " compares equal after
                            // trimming, so the copy points at "C002" instead of the code about to
                            // be deleted. A null CodCentralizadora or CodContabil would throw
                            // here.
                            if (entidade.Codigo.Trim() == entidade.CodCentralizadora.Trim())
                            {
                                entidade.CodCentralizadora = idNovo.Trim();
                            }
                            if (entidade.Codigo.Trim() == entidade.CodContabil.Trim())
                            {
                                entidade.CodContabil = idNovo.Trim();
                            }
                            // Incluir gets idNovo trimmed but in its given case, while the updates
                            // below store it upper-cased. For idNovo "c002", the inserted row
                            // holds "c002" and the references hold "C002".
                            entidade.Codigo = idNovo.Trim();
                            if (operacao == "R")
                            {
                                // Incluir gets the transaction-bound command, so the insert is
                                // part of the same unit as the updates and the delete.
                                CliforDAL.Incluir(entidade, command);
                            }

                            // Each call replaces the shared command's text and parameters, then
                            // runs the statement. These updates run after the new code's row is in
                            // place (inserted above for "R", required to exist for "E") and before
                            // the old row is deleted below. Tables with no matching rows just
                            // affect zero rows.
                            Renomear(idOriginal, idNovo, command, "update ContasCorrentesCaixas set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update ContasCorrentesContas set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update Avaliacoes set Fornecedor = @Nova where Fornecedor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update ComprasColetasFornecedores set Fornecedor = @Nova where Fornecedor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update ComprasColetasPropostas set Fornecedor = @Nova where Fornecedor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update Contratos set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update ContasApontamentos set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update InventarioProdutosTerceiros set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update MarcasFornecedores set Fornecedor = @Nova where Fornecedor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update MVDespesas set Fornecedor = @Nova where Fornecedor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update MVClifor set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update MVTrocas set Fornecedor = @Nova where Fornecedor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update PatBens set Fornecedor = @Nova where Fornecedor = @Antiga "); 
                            // PcpOrcamentos is updated twice, once per column. A row holding the
                            // original code in both Cliente and Corretor gets both changed.
                            Renomear(idOriginal, idNovo, command, "update PcpOrcamentos set Cliente = @Nova where Cliente = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update PcpOrcamentos set Corretor = @Nova where Corretor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update CliforAnotacoes set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update CliforContatos set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update CliforEstados set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update Variantes set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update Produtos set Fornecedor = @Nova where Fornecedor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update ProdutosReservas set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update ProdutosSeries set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update ProdutosTerceiros set CodTerceiro = @Nova where CodTerceiro = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update PromotoresClientes set Cliente = @Nova where Cliente = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update PedidosClifor set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update RotasClifor set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update RPA set Fornecedor = @Nova where Fornecedor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update TabPrecosClifor set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update TabPrecosProdutosExternos set Fornecedor = @Nova where Fornecedor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update Contas set Clifor = @Nova where Clifor = @Antiga "); 
                            Renomear(idOriginal, idNovo, command, "update Transportadoras set Fornecedor = @Nova where Fornecedor = @Antiga "); 
							Renomear(idOriginal, idNovo, command, "update CRMAtendimentos set Clifor = @Nova where Clifor = @Antiga "); 
							Renomear(idOriginal, idNovo, command, "update CRMOS set Clifor = @Nova where Clifor = @Antiga "); 
							Renomear(idOriginal, idNovo, command, "update CRMAgendas set Clifor = @Nova where Clifor = @Antiga "); 
							Renomear(idOriginal, idNovo, command, "update CRMProspects set Clifor = @Nova where Clifor = @Antiga "); 

                            // The original row is removed last, after no updated table still
                            // points at it. Only @Antiga appears in this statement.
                            command.CommandText = "delete from Clifor where Codigo = @Antiga ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Nova", idNovo.ToUpper().Trim()));
                            command.Parameters.Add(new SqlParameter("@Antiga", idOriginal.Trim()));
                            command.ExecuteNonQuery();

                            // Reached only when every step above has succeeded. If anything
                            // throws, the transaction is disposed without a commit, which rolls
                            // back the insert, all updates and the delete.
                            tn.Commit();
                        }

                        catch (Exception ex)
                        {
                            // An error from the four-argument overload arrives already wrapped, so
                            // its message carries both prefixes, this one first.
                            throw new Exception("CliforDAL - Falha na renomeação de Clifor. \n" + ex.Message);
                        }
                    }

                    // Logged after the commit and outside the try, with a key such as "C001>C002".
                    // A failure here is not wrapped with the rename message and cannot undo the
                    // committed rename.
                    LoggDAL.Incluir("Clifor", idOriginal.Trim() + ">" + idNovo.Trim(), "ALTE", "");

                    return "";
                }
            }
        }

        public static string Renomear(string antiga, string nova,
                                      Microsoft.Data.SqlClient.SqlCommand command, string query)
        {
            try
            {
                command.CommandText = query;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                command.ExecuteNonQuery();
            }

            catch (Exception ex)
            {
                // Rethrowing lets the caller's catch run, so the caller's transaction is never
                // committed after a failed statement.
                throw new Exception("CliforDAL - Falha na renomeação singular de Clifor. \n" + ex.Message);
            }

            return "";
        }
    }
}
