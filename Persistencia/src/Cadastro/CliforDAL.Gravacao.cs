/*
 * Builds the search filter for customer/supplier (Clifor) queries and writes Clifor rows (insert,
 * update, delete) to SQL Server. FiltraQuery appends conditions, ordering and paging to a command
 * the caller already started. Each public write method validates the data and opens its own
 * connection and transaction. It then either runs the overload that takes a SqlCommand or sends
 * its own delete statements, commits, and writes a log entry through LoggDAL. The command
 * overloads write the main row first and then the secondary, note and contact rows on the same
 * command. This keeps everything in one transaction, so it is committed or rolled back together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modelo.Cadastro;
using Persistencia.Base;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;
using Persistencia._Util;
using Modelo._Util;
using Modelo.Pesquisa;
using Modelo._Util.Enums;
using System.Text.RegularExpressions;

namespace Persistencia.Cadastro
{
    public partial class CliforDAL : PersistenciaBase<CliFor>
    {

        /// <summary>
        /// Appends filter text to command.CommandText in this fixed order and returns the same
        /// command instance. Every piece begins with the connector passed, mostly "and", so the
        /// caller's text must already end in a condition that an "and" can follow.
        /// </summary>
        public static SqlCommand FiltraQuery(SqlCommand command, ParametrosPesquisaClifor parametros)
        {
            // With no parameters the command is returned untouched: no filters, no ordering and no
            // paging are added.
            if (parametros == null)
                return command;

            // The two flags become a status list: both set gives ["A", "I"], only MostrarInativos
            // gives ["I"], and neither gives an empty list.
            List<string> status = new List<string>();
            if (parametros.MostrarAtivos)
                status.Add("A");
            if (parametros.MostrarInativos)
                status.Add("I");
            UtilPersistencia.FiltraQuery("Clifor.Status", status, EnumSQLClausulaOperador.Equals, command, "and");

            // Same mapping for the person type: MostrarPessoaFisica adds "F" and
            // MostrarPessoaJuridica adds "J".
            List<string> pessoa = new List<string>();
            if (parametros.MostrarPessoaFisica)
                pessoa.Add("F");
            if (parametros.MostrarPessoaJuridica)
                pessoa.Add("J");
            UtilPersistencia.FiltraQuery("Clifor.Pessoa", pessoa, EnumSQLClausulaOperador.Equals, command, "and");

            

            // Codigo and Territorio match by In; the free-text columns below match by Like.
            UtilPersistencia.FiltraQuery("Clifor.Codigo", parametros.Codigo.Valores, EnumSQLClausulaOperador.In, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.Nome", parametros.Nome.Valores, EnumSQLClausulaOperador.Like, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.NomeReduzido", parametros.NomeReduzido.Valores, EnumSQLClausulaOperador.Like, command, "and");
            // The Telefone values are checked against three columns as one group. This call opens
            // it with "and (", Celular and Fax join with " or ", and Fax passes " )" to close it.
            // The three calls must stay adjacent and in this order, or the parenthesis is left
            // unbalanced.
            UtilPersistencia.FiltraQuery("Clifor.Telefone", parametros.Telefone.Valores, EnumSQLClausulaOperador.Like, command, "and (");
            UtilPersistencia.FiltraQuery("Clifor.Celular", parametros.Telefone.Valores, EnumSQLClausulaOperador.Like, command, " or ");
            UtilPersistencia.FiltraQuery("Clifor.Fax", parametros.Telefone.Valores, EnumSQLClausulaOperador.Like, command, " or ",  " )");
            UtilPersistencia.FiltraQuery("Clifor.CNPJ", parametros.CNPJ.Valores, EnumSQLClausulaOperador.Like, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.InscEstadual", parametros.InscEstadual.Valores, EnumSQLClausulaOperador.Like, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.Endereco", parametros.Endereco.Valores, EnumSQLClausulaOperador.Like, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.Bairro", parametros.Bairro.Valores, EnumSQLClausulaOperador.Like, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.Cidade", parametros.Cidade.Valores, EnumSQLClausulaOperador.Like, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.Estado", parametros.Estado.Valores, EnumSQLClausulaOperador.Like, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.Territorio", parametros.Territorio.Valores, EnumSQLClausulaOperador.In, command, "and");
            // These overloads receive the parameter objects themselves rather than a value list
            // and an operator.
            UtilPersistencia.FiltraQuery("Clifor.GrupoImpostos", parametros.GrupoImpostos, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.GrupoPrecos", parametros.GrupoPrecos, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.CategoriaCredito", parametros.CategoriaCredito, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.Carteira", parametros.Carteira, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.Centralizadora", parametros.Centralizadora, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.DataInclusao", parametros.DataInclusao, command, "and");
            UtilPersistencia.FiltraQuery("Clifor.Perfil", parametros.Perfil, command, "and");


            // Each seller code matches either the Vendedor column or any entry of the
            // comma-separated VendedorLista. The parameters are named @codigo0, @codigo1 and so
            // on. With codes 5 and 9 the text becomes "and ( Clifor.Vendedor = @codigo0 or
            // @codigo0 in (...)or Clifor.Vendedor = @codigo1 or @codigo1 in (...))".
            if (parametros.Vendedor.Valores.Count > 0)
            {
                for (int i = 0; i < parametros.Vendedor.Valores.Count; i++)
                {
                    Object valor = parametros.Vendedor.Valores[i];
                    String paramName = $"@codigo{i}";
                    // Only the first seller term starts with "and (", which the loop closes; the
                    // following ones are chained with "or" inside it.
                    var andOr = i == 0 ? "and (" : "or";
                    // string_split turns VendedorLista into rows with a value column, one per
                    // comma-separated item, so a code listed anywhere in it matches.
                    command.CommandText += $"{andOr} Clifor.Vendedor = {paramName} \r\nor {paramName} in \r\n    (select value from string_split(Clifor.VendedorLista, ','))";

                    command.Parameters.AddWithValue(paramName, valor);
                }
                // Closes the parenthesis opened when i == 0, so the or-chain stays bound as a
                // single condition to the preceding and-filters.
                command.CommandText += ")";
            }
            // A non-blank Ordenacao is checked by ValidaOrdenacaoClifor before being appended.
            // Anything that fails the check raises ArgumentException instead of reaching the SQL.
            command.CommandText += Util.StringVaziaNulaEmBranco(parametros.Ordenacao) ? "" : " order by " + ValidaOrdenacaoClifor(parametros.Ordenacao) + " ";
            // The paging rewrite needs an ordered query, so Clifor.Nome is used when no ordering
            // was given. InserePaginacaoQuery then rewrites the whole text using PaginaAtual and
            // ItensPorPagina.
            if (parametros.AtivaPaginacao)
            {
                if(Util.StringVaziaNulaEmBranco(parametros.Ordenacao))
                    command.CommandText += " order by Clifor.Nome ";
                command.CommandText = UtilPersistencia.InserePaginacaoQuery(command.CommandText, parametros.PaginaAtual, parametros.ItensPorPagina);
            }


            return command;

        }

        /// <summary>
        /// Accepts the ordering only if every comma-separated term is a column reference with an
        /// optional asc or desc, and returns the string unchanged. "Clifor.Nome desc, Codigo"
        /// passes. "Nome desc desc" and "1" fail. A trailing comma, as in "Nome,", also fails,
        /// because the empty last term has no identifier.
        /// </summary>
        private static string ValidaOrdenacaoClifor(string ordenacao)
        {
            // An identifier is either a bracketed name containing no "]" or a letter or underscore
            // followed by letters, digits, _, @, $ or #.
            const string identificador = @"(\[[^\]]+\]|[A-Za-z_][A-Za-z0-9_@$#]*)";
            // Anchored at both ends, so the whole term must match. Whitespace may surround the
            // dots, and one direction word may follow; matching ignores case, so "ASC" also
            // passes.
            string termoValido = @"^\s*" + identificador + @"(\s*\.\s*" + identificador + @")*(\s+(asc|desc))?\s*$";
            foreach (string termo in ordenacao.Split(','))
            {
                if (!Regex.IsMatch(termo, termoValido, RegexOptions.IgnoreCase))
                    throw new ArgumentException("CliforDAL - Ordenação inválida: " + ordenacao);
            }
            return ordenacao;
        }











        /// <summary>
        /// Inserts one Clifor in its own transaction and returns "" on success. Consistir returns a
        /// non-empty message when the data is invalid. Every exception, including those thrown
        /// here, is rethrown as a new Exception that carries only the message text.
        /// </summary>
        public static String Incluir(CliFor clifor)
        {

            try
            {
                String retorno = Consistir(clifor);
                if (!retorno.Equals(""))
                {
                    throw new Exception("CliforDAL - Erro nos dados de entrada de clifor.\n" + retorno);
                }

                // A fresh probe object holding only Codigo is passed to Ler, so the lookup never
                // overwrites the caller's data. Ler returns "" when the code is found, which here
                // means a duplicate.
                CliFor c = new CliFor();
                c.Codigo = clifor.Codigo;
                retorno = Ler(c);
                if (retorno.Equals(""))
                {
                    throw new Exception("CliforDAL - Já existe clifor com este código." + clifor.Codigo);
                }

                using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
                {
                    con.Open();

                    // If the inner insert throws, Commit is never reached and disposing the
                    // transaction rolls everything back. The log entry is written only after the
                    // commit; if logging fails, the row stays committed although the method
                    // reports a failure.
                    using (SqlTransaction tran = con.BeginTransaction())
                    {
                        using (SqlCommand command = con.CreateCommand())
                        {
                            command.Transaction = tran;

                            retorno = Incluir(clifor, command);
                            tran.Commit();

                            LoggDAL.Incluir("Clifor", clifor.Codigo, "INCL", "");
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                throw new Exception("CliforDAL - Falha no disparo da inclusão de clifor. \n" + ex.Message);
            }
            // The inner overload's result is discarded; success is always reported as "".
            return "";



        }


        /// <summary>
        /// Runs in two phases. First every item is validated and checked against the database
        /// before a connection is opened, so one bad item aborts the call before anything is
        /// written. Then all items are inserted in a single transaction. Duplicate codes within the
        /// list itself pass the first phase, because it only queries stored rows. An empty list
        /// commits an empty transaction and returns "".
        /// </summary>
        public static String Incluir(List<CliFor> clifors)
        {
            try
            {
                foreach (CliFor clifor in clifors)
                {
                    String retorno = Consistir(clifor);
                    if (!retorno.Equals(""))
                    {
                        throw new Exception("CliforDAL - Erro nos dados de entrada de clifor.\n" + retorno);
                    }

                    CliFor c = new CliFor();
                    c.Codigo = clifor.Codigo;
                    retorno = Ler(c);
                    if (retorno.Equals(""))
                    {
                        throw new Exception("CliforDAL - Já existe clifor com este código." + clifor.Codigo);
                    }

                }

            }
            catch (Exception ex)
            {
                throw new Exception("CliforDAL - Falha na consistência de inclusão de coleção de clifor. \n" + ex.Message);
            }

            try
            {

                using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
                {
                    con.Open();

                    using (SqlTransaction tran = con.BeginTransaction())
                    {
                        using (SqlCommand command = con.CreateCommand())
                        {
                            command.Transaction = tran;
                            // Log entries are written per item before the single commit, unlike
                            // the one-item overload, which logs after committing. One failing item
                            // rolls back the whole list.
                            foreach (CliFor clifor in clifors)
                            {
                                Incluir(clifor, command);

                                LoggDAL.Incluir("Clifor", clifor.Codigo, "INCL", "");
                            }

                            tran.Commit();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception("CliforDAL - Falha na inclusão de coleção de clifor. \n" + ex.Message);
            }
            return "";



        }


        /// <summary>
        /// Inserts using the caller's command, connection and transaction, and does not commit. It
        /// sets Pessoa on the caller's object from the trimmed CNPJ length: "12345678901" (11
        /// characters) gives "F" and a 14-character value gives "J". A null CNPJ throws before the
        /// try block, so that error is not wrapped.
        /// </summary>
        public static String Incluir(CliFor clifor, SqlCommand command)
        {

            clifor.Pessoa = "F";
            if (clifor.CNPJ.Trim().Length > 11)
            {
                clifor.Pessoa = "J";
            }



            try
            {


                // The column list and the Values list must keep the same order and count. Some
                // columns take differently named parameters, such as Territorio from
                // @CodTerritorio and Vendedor from @CodVendedor. DataInclusao comes from the
                // server's getDate(), not from the object.
                String cmdSql = " insert into Clifor ( \r\n" +
"   Codigo, \r\n" +
"   Nome, \r\n" +
"   NomeReduzido, \r\n" +
"   CNPJ, \r\n" +
"   InscEstadual, \r\n" +
"   InscMunicipal, \r\n" +
"   TipoDoc, \r\n" +
"   Doc, \r\n" +
"   Endereco, \r\n" +
"   Bairro, \r\n" +
"   Cidade, \r\n" +
"   CEP, \r\n" +
"   Estado, \r\n" +
"   Pais, \r\n" +
"   PontoReferencia, \r\n" +
"   Distrito, \r\n" +
"   HorarioEntrega, \r\n" +
"   CodigoMunicipio, \r\n" +
"   EnderecoNumero, \r\n" +
"   EnderecoComplemento, \r\n" +
"   Territorio, \r\n" +
"   GrupoImpostos, \r\n" +
"   GrupoPrecos, \r\n" +
"   CatCredito, \r\n" +
"   Vendedor, \r\n" +
"   VendedorLista, \r\n" +
"   Carteira, \r\n" +
"   Centralizadora, \r\n" +
"   Renda, \r\n" +
"   Compras, \r\n" +
"   DiasAtraso, \r\n" +
"   UltimaCompra, \r\n" +
"   MorAtraso, \r\n" +
"   Pessoa, \r\n" +
"   Status, \r\n" +
"   Perfil, \r\n" +
"   Sexo, \r\n" +
"   Contato, \r\n" +
"   Telefone, \r\n" +
"   Celular, \r\n" +
"   Fax, \r\n" +
"   EMail, \r\n" +
"   EMailNFe, \r\n" +
"   EMailFinanceiro, \r\n" +
"   Data, \r\n" +
"   DataInclusao, \r\n" +
"   DataNascimento, \r\n" +
"   XComissao, \r\n" +
"   Texto, \r\n" +
"   Arquivo, \r\n" +
"   Ficha, \r\n" +
"   Filiacao, \r\n" +
"   XCusto, \r\n" +
"   HabilitacaoSituacao, \r\n" +
"   HabilitacaoData, \r\n" +
"   HabilitacaoCodigo, \r\n" +
"   TipoContribuinte, \r\n" +
"   Qualidade, \r\n" +
"   Essencia, \r\n" +
"   DescIncondicional, \r\n" +
"   PercRedBaseISS, \r\n" +
"   PercRedBasePIS, \r\n" +
"   PercRedBaseCOFINS, \r\n" +
"   PercRedBaseCSLL, \r\n" +
"   PercRedBasePCC, \r\n" +
"   CodContabil,\r\n" +
"   FlagDeducaoPISCOFINS,\r\n" +
"   FlagDeducaoISS\r\n" +
") Values ( \r\n" +
"   @Codigo, \r\n" +
"   @Nome, \r\n" +
"   @NomeReduzido, \r\n" +
"   @CNPJ, \r\n" +
"   @InscEstadual, \r\n" +
"   @InscMunicipal, \r\n" +
"   @TipoDoc, \r\n" +
"   @Doc, \r\n" +
"   @Endereco, \r\n" +
"   @Bairro, \r\n" +
"   @Cidade, \r\n" +
"   @CEP, \r\n" +
"   @Estado, \r\n" +
"   @Pais, \r\n" +
"   @PontoReferencia, \r\n" +
"   @Distrito, \r\n" +
"   @HorarioEntrega, \r\n" +
"   @CodigoMunicipio, \r\n" +
"   @EnderecoNumero, \r\n" +
"   @EnderecoComplemento, \r\n" +
"   @CodTerritorio, \r\n" +
"   @GrupoImpostos, \r\n" +
"   @CodGrupoPrecos, \r\n" +
"   @CodCatCredito, \r\n" +
"   @CodVendedor, \r\n" +
"   @VendedorLista, \r\n" +
"   @CodCarteira, \r\n" +
"   @CodCentralizadora, \r\n" +
"   @Renda, \r\n" +
"   @Compras, \r\n" +
"   @DiasAtraso, \r\n" +
"   @UltimaCompra, \r\n" +
"   @MorAtraso, \r\n" +
"   @Pessoa, \r\n" +
"   @Status, \r\n" +
"   @Perfil, \r\n" +
"   @Sexo, \r\n" +
"   @Contato, \r\n" +
"   @Telefone, \r\n" +
"   @Celular, \r\n" +
"   @Fax, \r\n" +
"   @EMail, \r\n" +
"   @EMailNFe, \r\n" +
"   @EMailFinanceiro, \r\n" +
"   @Data, \r\n" +
"   getDate(), \r\n" +
"   @DataNascimento, \r\n" +
"   @XComissao, \r\n" +
"   @Texto, \r\n" +
"   @Arquivo, \r\n" +
"   @Ficha, \r\n" +
"   @Filiacao, \r\n" +
"   @XCusto, \r\n" +
"   @HabilitacaoSituacao, \r\n" +
"   @HabilitacaoData, \r\n" +
"   @HabilitacaoCodigo, \r\n" +
"   @TipoContribuinte, \r\n" +
"   @Qualidade, \r\n" +
"   @Essencia, \r\n" +
"   @DescIncondicional, \r\n" +
"   @PercRedBaseISS, \r\n" +
"   @PercRedBasePIS, \r\n" +
"   @PercRedBaseCOFINS, \r\n" +
"   @PercRedBaseCSLL, \r\n" +
"   @PercRedBasePCC, \r\n" +
"   @CodContabil,\r\n" +
"   @FlagDeducaoPISCOFINS,\r\n" +
"   @FlagDeducaoISS\r\n" +
") ";

                command.CommandText = cmdSql;
                // Parametrizar fills every parameter for this clifor and is shared with the
                // update, so both statements must use the same parameter names.
                Parametrizar(command, clifor);
                command.ExecuteNonQuery();

                // The child tables are written only after the main row exists. They reuse this
                // command, replacing its text, so they commit or roll back together with the
                // insert.
                EditarSecundarios(clifor, command);
                EditarAnotacoes(clifor, command);
                EditarContatos(clifor, command);





            }
            catch (Exception ex)
            {
                throw new Exception("CliforDAL - Falha na inclusão de clifor. \n" + ex.Message);
            }
            return "";
        }


        /// <summary>
        /// Updates one existing Clifor in its own transaction. Unlike Incluir, Pessoa is derived
        /// before Consistir runs, so validation sees the derived value. Exceptions raised here are
        /// not wrapped; failures inside the command overload arrive already wrapped.
        /// </summary>
        public static String Alterar(CliFor clifor)
        {


            clifor.Pessoa = "F";
            if (clifor.CNPJ.Trim().Length > 11)
            {
                clifor.Pessoa = "J";
            }


            String retorno = Consistir(clifor);
            if (!retorno.Equals(""))
            {
                throw new Exception("CliforDAL - Erro nos dados de entrada de clifor.\n" + retorno);
            }

            CliFor c = new CliFor();
            c.Codigo = clifor.Codigo;
            retorno = Ler(c);
            // For this lookup a non-empty result means the code was not found.
            if (!retorno.Equals(""))
            {
                throw new Exception("CliforDAL - Não existe o clifor " + clifor.Codigo);
            }

            // The stored addresses are loaded into the probe and handed to clifor as
            // EnderecosVelhos, for use by the secondary-row update that follows.
            LerSecundario(c);
            clifor.EnderecosVelhos = c.Enderecos;

            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();

                using (SqlTransaction tran = con.BeginTransaction())
                {
                    using (SqlCommand command = con.CreateCommand())
                    {
                        command.Transaction = tran;

                        retorno = Alterar(clifor, command);
                        tran.Commit();

                        LoggDAL.Incluir("Clifor", clifor.Codigo, "ALTE", "");
                    }
                }
            }


            return retorno;
        }


        /// <summary>
        /// Codigo appears only in the where clause, so the key is never changed. DataInclusao is
        /// absent from the set list, so the inclusion date is kept. This overload does not derive
        /// Pessoa; a caller that uses it directly must set Pessoa first, as the public Alterar
        /// does.
        /// </summary>
        public static String Alterar(CliFor clifor, SqlCommand command)
        {

            String retorno = "";
            try
            {
                String cmdSql = "";
                cmdSql += " update Clifor set ";
                cmdSql += " Nome = @Nome, ";
                cmdSql += " NomeReduzido = @NomeReduzido, ";
                cmdSql += " CNPJ = @CNPJ, ";
                cmdSql += " InscEstadual = @InscEstadual, ";
                cmdSql += " InscMunicipal = @InscMunicipal, ";
                cmdSql += " TipoDoc = @TipoDoc, ";
                cmdSql += " Doc = @Doc, ";
                cmdSql += " Endereco = @Endereco, ";
                cmdSql += " EnderecoNumero = @EnderecoNumero, ";
                cmdSql += " EnderecoComplemento = @EnderecoComplemento, ";
                cmdSql += " Bairro = @Bairro, ";
                cmdSql += " Cidade = @Cidade, ";
                cmdSql += " CEP = @CEP, ";
                cmdSql += " Estado = @Estado, ";
                cmdSql += " Pais = @Pais, ";
                cmdSql += " PontoReferencia = @PontoReferencia, ";
                cmdSql += " Distrito = @Distrito, ";
                cmdSql += " HorarioEntrega = @HorarioEntrega, ";
                cmdSql += " CodigoMunicipio = @CodigoMunicipio, ";
                cmdSql += " Territorio = @CodTerritorio, ";
                cmdSql += " GrupoImpostos = @GrupoImpostos, ";
                cmdSql += " GrupoPrecos = @CodGrupoPrecos, ";
                cmdSql += " CatCredito = @CodCatCredito, ";
                cmdSql += " Vendedor = @CodVendedor, ";
                cmdSql += " VendedorLista = @VendedorLista, ";
                cmdSql += " Carteira = @CodCarteira, ";
                cmdSql += " Centralizadora = @CodCentralizadora, ";
                cmdSql += " Renda = @Renda, ";
                cmdSql += " Compras = @Compras, ";
                cmdSql += " DiasAtraso = @DiasAtraso, ";
                cmdSql += " UltimaCompra = @UltimaCompra, ";
                cmdSql += " MorAtraso = @MorAtraso, ";
                cmdSql += " Pessoa = @Pessoa, ";
                cmdSql += " Status = @Status, ";
                cmdSql += " Perfil = @Perfil, ";
                cmdSql += " Sexo = @Sexo, ";
                cmdSql += " Contato = @Contato, ";
                cmdSql += " Telefone = @Telefone, ";
                cmdSql += " Celular = @Celular, ";
                cmdSql += " Fax = @Fax, ";
                cmdSql += " EMail = @EMail, ";
                cmdSql += " EMailNFe = @EMailNFe, ";
                cmdSql += " EMailFinanceiro = @EMailFinanceiro, ";
                cmdSql += " Data = @Data, ";
                cmdSql += " DataNascimento = @DataNascimento, ";
                cmdSql += " XComissao = @XComissao, ";
                cmdSql += " Texto = @Texto, ";
                cmdSql += " Arquivo = @Arquivo, ";
                cmdSql += " Filiacao = @Filiacao, ";
                cmdSql += " Ficha = @Ficha, ";
                cmdSql += " XCusto = @XCusto, ";
                cmdSql += " HabilitacaoSituacao = @HabilitacaoSituacao, ";
                cmdSql += " HabilitacaoData = @HabilitacaoData, ";
                cmdSql += " HabilitacaoCodigo = @HabilitacaoCodigo, ";
                cmdSql += " TipoContribuinte = @TipoContribuinte, ";
                cmdSql += " Qualidade = @Qualidade, ";
                cmdSql += " Essencia = @Essencia, ";
                cmdSql += " DescIncondicional = @DescIncondicional, ";
                cmdSql += " PercRedBaseISS = @PercRedBaseISS, ";
                cmdSql += " PercRedBasePIS = @PercRedBasePIS, ";
                cmdSql += " PercRedBaseCOFINS = @PercRedBaseCOFINS, ";
                cmdSql += " PercRedBaseCSLL = @PercRedBaseCSLL, ";
                cmdSql += " PercRedBasePCC = @PercRedBasePCC, ";
                cmdSql += " CodContabil = @CodContabil, ";
                cmdSql += " FlagDeducaoPISCOFINS = @FlagDeducaoPISCOFINS, ";
                cmdSql += " FlagDeducaoISS = @FlagDeducaoISS ";
                cmdSql += " where Codigo = @Codigo ";

                command.CommandText = cmdSql;
                Parametrizar(command, clifor);
                // The affected row count is not checked: if no row has this Codigo, the statement
                // changes nothing and no error is raised here, although the secondary edits still
                // run.
                command.ExecuteNonQuery();

                EditarSecundarios(clifor, command);
                EditarAnotacoes(clifor, command);
                EditarContatos(clifor, command);



            }
            catch (Exception ex)
            {
                throw new Exception("CliforDAL - Falha na alteração de clifor. \n" + ex.Message);
            }
            return retorno;
        }


        /// <summary>
        /// Deletes one Clifor and its dependent rows in one transaction after Existe confirms the
        /// code. Any failure before Commit leaves the transaction uncommitted, so disposal rolls it
        /// back. Unlike the error paths in Incluir and Alterar, a missing code throws without the
        /// wrapping.
        /// </summary>
        public static String Excluir(CliFor clifor)
        {
            String retorno = "";
            if (!Existe(clifor.Codigo))
            {
                throw new Exception("CliforDAL - Não existe o clifor.");
            }

            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();

                using (SqlTransaction tran = con.BeginTransaction())
                {
                    using (SqlCommand command = con.CreateCommand())
                    {
                        command.Transaction = tran;

                        try
                        {
                            // Dependent rows in CliforAnotacoes, CliforContatos, Variantes and
                            // CliforImagens are removed first, and the Clifor row last. The shared
                            // command's parameters are cleared before each statement so @Codigo is
                            // defined exactly once.
                            command.CommandText = " delete from CliforAnotacoes where Clifor = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", clifor.Codigo));
                            command.ExecuteNonQuery();


                            command.CommandText = " delete from CliforContatos where Clifor = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", clifor.Codigo));
                            command.ExecuteNonQuery();

                            command.CommandText = " delete from Variantes where Clifor = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", clifor.Codigo));
                            command.ExecuteNonQuery();

                            command.CommandText = " delete from CliforImagens where Clifor = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", clifor.Codigo));
                            command.ExecuteNonQuery();


                            // The main row goes last, once no dependent rows keyed by this code
                            // remain in the tables above.
                            command.CommandText = " delete from Clifor where Codigo = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", clifor.Codigo));
                            command.ExecuteNonQuery();


                            tran.Commit();

                            // The log detail uses CNPJ and Nome from the passed object, not from
                            // the deleted row. A null Nome throws here after the delete is already
                            // committed, and that error surfaces as a deletion failure.
                            LoggDAL.Incluir("Clifor", clifor.Codigo, "EXCL", clifor.CNPJ+" "+clifor.Nome.Trim());

                        }
                        catch (Exception ex)
                        {
                            throw new Exception("CliforDAL - Falha na exclusão de clifor. \n" + ex.Message);
                        }

                        return retorno;
                    }
                }
            }

        }

    }
}
