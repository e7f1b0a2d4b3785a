/*
 * Loads, lists, validates and writes contracts and their child rows (items, amendments,
 * attachments and fund instalments) in SQL Server through static methods, each opening its own
 * connection from RegraNegocio.Conexao. Incluir and Alterar share one write path: run Consistir,
 * check existence with Existe, recompute the header value from the items, read the stored state
 * with Ler, then write the header and call Editar on the same command and transaction before the
 * commit and the log entry. Excluir clears dependent tables before the header inside one
 * transaction. CalculoLocacao computes a rental quantity from stock movements, and GravaContratoMV
 * records a billing link and moves the last-billing dates forward. Caught exceptions are rethrown
 * as a new Exception with a method prefix and only the inner message, so the original type and
 * stack are not carried along.
 */
using System;
using System.Collections.Generic;
using Modelo.Comercial;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;

namespace Persistencia.Comercial
{
   /// <summary>
   /// Holds no instance state; every member is static and every database call creates and disposes
   /// its own connection, except Editar, which writes through a command and transaction handed in
   /// by its caller.
   /// </summary>
   public class ContratoDAL
   {
      /// <summary>
      /// Fills the given contract, found by contrato.Id, with its header, items, amendments,
      /// attachments and fund instalments, each with its own query on one connection. It returns an
      /// error text if no header row exists; in that case the child lists still end up empty.
      /// </summary>
      public static string Ler(Contrato contrato)
      {
         // Stays empty unless the header query returns no row, so a caller tests the returned text
         // against the empty string to know the contract was found.
         string erro = "";

         // All five queries below share this connection and the one command created next. Each
         // step replaces CommandText and clears Parameters before adding its own, so a parameter
         // from the previous query is never sent with the next one.
         using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
         {
            cn.Open();

            // CreateCommand already binds the command to cn; the following assignment sets the
            // same connection again.
            SqlCommand cm = cn.CreateCommand();
            cm.Connection = cn;

            // Only the queries are inside the try; a failure while opening the connection above
            // propagates as thrown, without the ContratoDAL prefix.
            try
            {
               // The comma join with the Codigo condition acts as an inner join, so a contract
               // whose Tipo has no ContratosTipos row returns no row here and is reported as not
               // existing. TipoNome is selected but not read below.
               string comando = @" select 
   Contratos.Id, 
   Contratos.Filial, 
   Contratos.Clifor, 
   Contratos.CCusto, 
   Contratos.DiaFaturamento, 
   Contratos.UltimoFaturamento, 
   Contratos.CPG, 
   Contratos.Status as Status, 
   Contratos.Tipo, 
   ContratosTipos.Denominacao as TipoNome, 
   Contratos.Natureza, 
   Contratos.Texto,
   Contratos.Numero,
   Contratos.Data,
   Contratos.DataVigenciaInicial,
   Contratos.DataVigenciaFinal,
   Contratos.Valor,
   Contratos.ValorImplantacao,
   Contratos.Parcelas,
   Contratos.ValorParcela,
   coalesce(Contratos.DataCancelamento, '1900-01-01') as DataCancelamento,
   Contratos.Objeto
from ContratosTipos, Contratos 
where Contratos.Id = @Id 
  and ContratosTipos.Codigo = Contratos.Tipo ";

               cm.CommandText = comando;
               cm.Parameters.Clear();
               // The Id comes from the object itself, so the caller must set contrato.Id before
               // calling; the same value is bound again for every child query.
               cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));

               // Set by the read loop; it decides whether the not-found text is returned once the
               // reader is closed.
               bool leu = false;

               using (SqlDataReader dr = cm.ExecuteReader())
               {
                  contrato.Itens.Clear();

                  // The filter is on a single Id, so one row is expected. Should the join yield
                  // more, each row overwrites the same fields and the last one remains.
                  while (dr.Read())
                  {
                     leu = true;
                     
                     // Every column is read through ToString and parsed. A NULL column becomes an
                     // empty string and int.Parse then throws FormatException, which the catch
                     // below wraps with the read-failure prefix.
                     contrato.Id = int.Parse(dr["Id"].ToString());
                     contrato.Filial.Codigo = dr["Filial"].ToString().Trim();
                     contrato.Cliente.Codigo = dr["Clifor"].ToString().Trim();
                     contrato.CCusto.Codigo = dr["CCusto"].ToString().Trim();
                     contrato.DiaFaturamento = int.Parse(dr["DiaFaturamento"].ToString().Trim());
                     // DateTime.Parse reads the text that the reader's value produced under the
                     // current culture, so the round trip stays within one culture setting of the
                     // process.
                     contrato.UltimoFaturamento = DateTime.Parse(dr["UltimoFaturamento"].ToString().Trim());
                     contrato.CodCPG = dr["CPG"].ToString().Trim();
                     contrato.Status = dr["Status"].ToString().Trim();
                     contrato.Tipo = dr["Tipo"].ToString().Trim();
                     contrato.CodNatureza = dr["Natureza"].ToString().Trim();
                     contrato.Texto = dr["Texto"].ToString().Trim();
                     contrato.Numero = dr["Numero"].ToString().Trim();
                     contrato.Data = DateTime.Parse(dr["Data"].ToString());
                     contrato.DataVigenciaInicial = DateTime.Parse(dr["DataVigenciaInicial"].ToString());
                     contrato.DataVigenciaFinal = DateTime.Parse(dr["DataVigenciaFinal"].ToString());
                     // decimal.Parse likewise reads the culture-formatted text of the stored
                     // decimal, so the separator used for parsing matches the one ToString
                     // produced.
                     contrato.Valor = decimal.Parse(dr["Valor"].ToString());
                     contrato.ValorImplantacao = decimal.Parse(dr["ValorImplantacao"].ToString());
                     contrato.Parcelas = int.Parse(dr["Parcelas"].ToString());
                     // A NULL cancellation date comes back from SQL as 1900-01-01, so
                     // DateTime.Parse never sees an empty value.
                     contrato.ValorParcela = decimal.Parse(dr["ValorParcela"].ToString());
                     contrato.DataCancelamento = DateTime.Parse(dr["DataCancelamento"].ToString());
                     contrato.Objeto = dr["Objeto"].ToString().Trim();
                  }

                  // The branch, client and cost centre are loaded even when no row was read. In
                  // that case they are loaded with whatever codes the object already held.
                  Persistencia.Cadastro.FilialDAL.Ler(contrato.Filial);
                  Persistencia.Cadastro.CliforDAL.Ler(contrato.Cliente);
                  // The contract's cost centre is filled before the reader closes, so its details
                  // are available together with the header fields.
                  Persistencia.Cadastro.CCustoDAL.Ler(contrato.CCusto);
               }

               if (!leu)
               {
                  // The method does not stop here: the item, amendment, attachment and fund
                  // queries below still run for this Id, and only then is the text returned.
                  erro = "Não existe o contrato. " + contrato.Id.ToString();
               }

               // ParcelasFaturadas counts the ContratosMV links of each item, which is the number
               // of times the item has been billed.
               comando = @" select 
   ContratosItens.Contrato, 
   ContratosItens.CCusto,
   ContratosItens.Item, 
   ContratosItens.Produto, 
   ContratosItens.Descricao, 
   ContratosItens.Texto,  
   ContratosItens.TextoNota,
   ContratosItens.Quantidade,  
   ContratosItens.VrUnitario,  
   Produtolocado as CodProdutolocado, 
   ContratosItens.DiaFaturamento,
   DataInicioFaturamento,  
   ContratosItens.CPG,
   Prestacoes, 
   coalesce(ContratosItens.DataUltimoFaturamento, '1900-01-01') as DataUltimoFaturamento, 
   coalesce(ContratosItens.DataUltimoReajuste, ContratosItens.DataInicioFaturamento) as DataUltimoReajuste, 
   PeriodoReajuste, 
   CFOP, 
   Status as StatusItem, 
   case
      when Status = 'A' then 'Ativo'
      when Status = 'I' then 'Inativo'
      when Status = 'C' then 'Cancelado'
      else Status
   end as StatusNome,
   Vendedor as Vendedor, 
   CodMunicipio,
   (select COUNT(*) 
      from ContratosMV 
     where Contrato = @Id
       and Item = ContratosItens.Item
   ) as ParcelasFaturadas,
   coalesce(ContratosItens.Orcamento, 0) as Orcamento
 from ContratosItens 
where ContratosItens.Contrato = @Id ";

               // The same command is reused once the header reader is disposed by its using block.
               // A connection allows one open reader at a time unless multiple active result sets
               // are enabled, so each reader must close before the next ExecuteReader.
               cm.CommandText = comando;
               cm.Parameters.Clear();
               cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));

               using (SqlDataReader dr = cm.ExecuteReader())
               {
                  // The list is emptied before loading, so calling Ler twice on the same object
                  // does not duplicate items.
                  contrato.Itens.Clear();

                  while (dr.Read())
                  {
                     // A new object per row keeps list entries from sharing their nested product,
                     // cost-centre or rented-product objects.
                     Modelo.Comercial.ContratoItem item = new ContratoItem();

                     // Item numbers are trimmed and parsed; they are the key that Editar and both
                     // Existe overloads use together with the contract Id.
                     item.Item = int.Parse(dr["Item"].ToString().Trim());
                     item.CCusto.Codigo = dr["CCusto"].ToString().Trim();
                     item.Produto.Codigo = dr["Produto"].ToString().Trim();
                     item.Descricao = dr["Descricao"].ToString().Trim();
                     item.Texto = dr["Texto"].ToString().Trim();
                     item.TextoNota = dr["TextoNota"].ToString().Trim();
                     item.Quantidade = decimal.Parse(dr["Quantidade"].ToString());
                     item.Preco = decimal.Parse(dr["VrUnitario"].ToString());
                     // The query aliases this column as CodProdutolocado. The reader's name lookup
                     // falls back to a case-insensitive match, so this spelling still finds it.
                     item.ProdutoLocado.Codigo = dr["CodProdutoLocado"].ToString().Trim();
                     item.DiaFaturamento = int.Parse(dr["DiaFaturamento"].ToString().Trim());
                     item.DataInicioFaturamento = DateTime.Parse(dr["DataInicioFaturamento"].ToString().Trim());
                     item.CodCPG = dr["CPG"].ToString().Trim();
                     item.Prestacoes = int.Parse(dr["Prestacoes"].ToString());
                     // The query turns a NULL into 1900-01-01, so an item never billed reads as
                     // that date. Incluir and Alterar only raise the header's date from item
                     // dates, so this placeholder never lowers it.
                     item.DataUltimoFaturamento = DateTime.Parse(dr["DataUltimoFaturamento"].ToString().Trim());
                     // When no readjustment is stored, the query substitutes the billing start
                     // date, so this field always holds a real date for an item that has a start
                     // date.
                     item.DataUltimoReajuste = DateTime.Parse(dr["DataUltimoReajuste"].ToString().Trim());
                     item.PeriodoReajuste = int.Parse(dr["PeriodoReajuste"].ToString());
                     item.CodCFOP = dr["CFOP"].ToString().Trim();
                     item.Status = dr["StatusItem"].ToString().Trim();
                     item.StatusNome = dr["StatusNome"].ToString().Trim();
                     item.CodVendedor = dr["Vendedor"].ToString().Trim();
                     item.CodMunicipio = dr["CodMunicipio"].ToString().Trim();
                     // The query turns a NULL budget into 0, the value ConsistirOrcamento accepts
                     // as no budget without a lookup.
                     item.IdOrcamento = int.Parse(dr["Orcamento"].ToString());
                     // This is the same count that GetParcelasFaturadas returns, computed here by
                     // the subquery for every item in one round trip.
                     item.ParcelasFaturadas = int.Parse(dr["ParcelasFaturadas"].ToString());

                     // The product, rented-product and cost-centre lookups run while this item
                     // reader is still open.
                     Persistencia.Cadastro.ProdutoDAL.Ler(item.Produto);
                     // The rented product is optional. It is looked up only when a code is
                     // present.
                     if (item.ProdutoLocado.Codigo != "")
                        Persistencia.Cadastro.ProdutoDAL.Ler(item.ProdutoLocado);
                     Persistencia.Cadastro.CCustoDAL.Ler(item.CCusto);

                     // Items are added in the order the database returns them, as the query has no
                     // order by.
                     contrato.Itens.Add(item);
                  }
               }

               // Amendments are read with the same Id binding; each row becomes one
               // ContratoAditivo.
               comando = @" select 
   Id, 
   Data, 
   DataVigenciaInicial,
   DataVigenciaFinal,
   Valor,
   Parcelas,
   VrMensal,
   Status,
   Observacao
from ContratosAditivos 
where Contrato = @Id ";

               cm.CommandText = comando;
               cm.Parameters.Clear();
               cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));

               using (SqlDataReader dr = cm.ExecuteReader())
               {
                  // Cleared even when the header was not found, so a stale list from an earlier
                  // read is not kept.
                  contrato.Aditivos.Clear();

                  while (dr.Read())
                  {
                     Modelo.Comercial.ContratoAditivo aditivo = new ContratoAditivo();

                     // The amendment Id is text and is trimmed on read. Editar's deletion loop
                     // compares ids trimmed because of this.
                     aditivo.Id = dr["Id"].ToString().Trim();
                     aditivo.Data = DateTime.Parse(dr["Data"].ToString());
                     aditivo.DataVigenciaInicial = DateTime.Parse(dr["DataVigenciaInicial"].ToString());
                     aditivo.DataVigenciaFinal = DateTime.Parse(dr["DataVigenciaFinal"].ToString());
                     aditivo.Valor = decimal.Parse(dr["Valor"].ToString());
                     aditivo.Parcelas = int.Parse(dr["Parcelas"].ToString());
                     aditivo.VrMensal = decimal.Parse(dr["VrMensal"].ToString());
                     // Status is kept exactly as stored, without Trim, so any padding in the
                     // column remains in the value.
                     aditivo.Status = dr["Status"].ToString();
                     aditivo.Observacao = dr["Observacao"].ToString().Trim();

                     contrato.Aditivos.Add(aditivo);
                  }
               }

               comando = @" select 
   Id, 
   Data, 
   Arquivo,
   Observacao
from ContratosAnexos 
where Contrato = @Id ";

               cm.CommandText = comando;
               cm.Parameters.Clear();
               cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));

               using (SqlDataReader dr = cm.ExecuteReader())
               {
                  // The attachment list is rebuilt from scratch on every read.
                  contrato.Anexos.Clear();

                  while (dr.Read())
                  {
                     Modelo.Comercial.ContratoAnexo anexo = new ContratoAnexo();

                     // Attachment ids are text and are trimmed on read, just like amendment ids.
                     anexo.Id = dr["Id"].ToString().Trim();
                     anexo.Data = DateTime.Parse(dr["Data"].ToString());
                     // Arquivo is kept as stored, without Trim, and Editar writes it back the same
                     // way.
                     anexo.Arquivo = dr["Arquivo"].ToString();
                     anexo.Observacao = dr["Observacao"].ToString().Trim();

                     contrato.Anexos.Add(anexo);
                  }
               }


               // Fund instalments are bound through a parameter named @Contrato rather than @Id;
               // the value is still contrato.Id.
               comando = @" select 
   Item,
   Parcela, 
   DataVencimento, 
   Valor,
   Essencia
from ContratosVerbas
where Contrato = @Contrato";

               cm.CommandText = comando;
               cm.Parameters.Clear();
               cm.Parameters.Add(new SqlParameter("@Contrato", contrato.Id));

               using (SqlDataReader dr = cm.ExecuteReader())
               {
                  // Emptied before loading, so Editar's comparison against a backup read here sees
                  // only rows now in the table.
                  contrato.Verbas.Clear();

                  while (dr.Read())
                  {
                     Modelo.Comercial.ContratoVerbas itemVerba = new ContratoVerbas();

                     // Item together with Parcela forms the key that Editar uses to match, update
                     // and delete fund instalments.
                     itemVerba.Item = int.Parse(dr["Item"].ToString());
                     itemVerba.Parcela = int.Parse(dr["Parcela"].ToString());
                     // The column DataVencimento is stored in the property Data; Editar writes
                     // Data back into DataVencimento.
                     itemVerba.Data = DateTime.Parse(dr["DataVencimento"].ToString());
                     itemVerba.Valor = decimal.Parse(dr["Valor"].ToString());
                     itemVerba.Essencia = dr["Essencia"].ToString().Trim();

                     contrato.Verbas.Add(itemVerba);
                  }
               }

            }
            catch (Exception ex)
            {
               // Any failure in the five queries or in the lookups ends up here; the original
               // exception's message is kept, while its type is not.
               throw new Exception("ContratoDAL - Falha na leitura de contrato.\n" + ex.Message);
            }

            // Returned from inside the using block, so the connection is disposed after the value
            // is produced.
            return erro;
         }
      }

      /// <summary>
      /// Returns false only when no contract row has this Id.
      /// </summary>
      public static bool Existe(int id)
      {
         // Starts true, and only a count of zero turns it false.
         bool existe = true;

         using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
         {
            cn.Open();

            SqlCommand cm = cn.CreateCommand();
            cm.Connection = cn;

            try
            {
               // count(*) comes back as an SQL int, which arrives boxed as Int32, so the direct
               // cast below succeeds.
               cm.CommandText = "select count(*) from Contratos where Id = @Id ";
               cm.Parameters.Clear();
               cm.Parameters.Add(new SqlParameter("@Id", id));

               // A count greater than one is treated the same as one; only zero means absent.
               int resultado = (int)cm.ExecuteScalar();
               if (resultado == 0)
               {
                  existe = false;
               }
            }
            catch (Exception ex)
            {
               // The wrapped message names the existence check, so a caller can tell it apart from
               // a read failure.
               throw new Exception("ContratoDAL - Falha em ver se existe de contrato. \n" + ex.Message);
            }

            return existe;
         }
      }

      /// <summary>
      /// Checks whether a contract has an item with this number.
      /// </summary>
      public static bool Existe(int contrato, int item)
      {
         // Same pattern as the single-Id overload: true unless the count is zero.
         bool existe = true;

         using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
         {
            cn.Open();

            SqlCommand cm = cn.CreateCommand();
            cm.Connection = cn;

            try
            {
               // The pair of contract Id and item number is what Editar uses to match items, so
               // this check uses the same key.
               cm.CommandText = "select count(*) from ContratosItens where contrato = @Contrato and item = @Item ";
               cm.Parameters.Clear();
               cm.Parameters.Add(new SqlParameter("@Contrato", contrato));
               cm.Parameters.Add(new SqlParameter("@Item", item));

               int resultado = (int)cm.ExecuteScalar();
               if (resultado == 0)
               {
                  existe = false;
               }
            }
            catch (Exception ex)
            {
               throw new Exception("ContratoDAL - Falha em ver se existe de item de contrato. \n" + ex.Message);
            }

            return existe;
         }
      }



      /// <summary>
      /// Lists contracts whose status is one of the three panel flags, optionally limited to a
      /// client list, and ordered by number. The Valor shown is recomputed from the items, not
      /// taken from the stored header.
      /// </summary>
      public static List<Contrato> Listar(ContratoPainel painel)
      {
         // Stays empty when no contract matches, so callers get an empty list, never null.
         List<Contrato> lista = new List<Contrato>();

         // DiaFaturamento is taken from one item via top 1 without an order by, so which item
         // supplies it is not fixed; '01' is used when the contract has no items. The inner joins
         // drop contracts whose client, cost centre or type row is missing.
         string comando = @" select 
   Contratos.Id, 
   Contratos.Filial, 
   Contratos.Clifor, 
   Contratos.CCusto, 
   coalesce((select top 1 DiaFaturamento from ContratosItens where ContratosItens.Contrato = Contratos.Id), '01') as DiaFaturamento, 
   Contratos.UltimoFaturamento, 
   Contratos.CPG, 
   coalesce((select top 1 (rtrim(Nome) + ' ' + rtrim(Codigo)) from CPG where CPG.Codigo = Contratos.CPG), '') as CPGCompleta, 
   Contratos.Status as Status, 
   Contratos.Tipo, 
   ContratosTipos.Denominacao as TipoNome, 
   Contratos.Natureza, 
   Contratos.Texto,
   Contratos.Numero,
   Contratos.Data,
   Contratos.DataVigenciaInicial,
   Contratos.DataVigenciaFinal,
   Coalesce((select sum(ci.quantidade * ci.vrunitario) from ContratosItens ci where ci.contrato = contratos.id),0) as Valor, 
   Contratos.ValorImplantacao,
   Contratos.Parcelas,
   Contratos.ValorParcela,
   coalesce(Contratos.DataCancelamento, '1900-01-01') as DataCancelamento,
   Contratos.Objeto,
   Clifor.Nome as NomeCliFor,
   CCustos.Nome as NomeCCusto,
   ContratosTipos.Denominacao as NomeTipo
from Contratos inner join ContratosTipos on ContratosTipos.Codigo = Contratos.Tipo 
               inner join Clifor on Clifor.Codigo = Contratos.Clifor 
               inner join CCustos on CCustos.Codigo = Contratos.CCusto
                                                            ";

         // Each panel flag is passed as a status code. A flag that does not match any status
         // simply excludes that status.
         comando += " where Contratos.Status in (@Ativos, @Inativos, @Cancelados) ";
         // An empty client list is treated as "*", meaning all clients. In that case no client
         // filter is added.
         if (painel.CliforLista.Trim() == "") painel.CliforLista = "*";
         // GetWhere returns SQL text that is appended after the status condition and before the
         // ordering. The empty-to-star change on the line above is made on the caller's painel
         // object, so the caller sees "*" afterwards.
         if (painel.CliforLista.Trim() != "*") comando += Persistencia._Util.UtilPersistencia.GetWhere("Contratos.Clifor", painel.CliforLista);
         // Ordering by Numero sorts the contract number as stored, so a text column sorts
         // character by character.
         comando += " order by Contratos.Numero ";

         try
         {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
               cn.Open();

               SqlCommand cm = cn.CreateCommand();
               cm.Connection = cn;

               cm.CommandText = comando;
               // Each panel flag is concatenated with an empty string, turning it into its string
               // form before binding as a status code.
               cm.Parameters.Add(new SqlParameter("@Ativos", painel.Ativos + ""));
               cm.Parameters.Add(new SqlParameter("@Inativos", painel.Inativos + ""));
               cm.Parameters.Add(new SqlParameter("@Cancelados", painel.Cancelados + ""));

               using (SqlDataReader dr = cm.ExecuteReader())
               {
                  while (dr.Read())
                  {
                     Contrato c = new Contrato();

                     // Fields are filled straight from the row; unlike Ler, this makes no
                     // per-contract lookups, only the names brought by the joins.
                     c.Id = int.Parse(dr["Id"].ToString());
                     c.Filial.Codigo = dr["Filial"].ToString().Trim();
                     c.Cliente.Codigo = dr["Clifor"].ToString().Trim();
                     c.CCusto.Codigo = dr["CCusto"].ToString().Trim();
                     // The subquery can return '01' as text, which is trimmed and parsed to 1.
                     c.DiaFaturamento = int.Parse(dr["DiaFaturamento"].ToString().Trim());
                     c.UltimoFaturamento = DateTime.Parse(dr["UltimoFaturamento"].ToString().Trim());
                     c.CodCPG = dr["CPG"].ToString().Trim();
                     // Built in SQL as the trimmed name, a space and the trimmed code, or empty
                     // when no CPG row matches.
                     c.CPGCompleta = dr["CPGCompleta"].ToString().Trim();
                     c.Status = dr["Status"].ToString().Trim();
                     c.Tipo = dr["Tipo"].ToString().Trim();
                     c.CodNatureza = dr["Natureza"].ToString().Trim();
                     c.Texto = dr["Texto"].ToString().Trim();
                     c.Numero = dr["Numero"].ToString().Trim();
                     c.Data = DateTime.Parse(dr["Data"].ToString());
                     c.DataVigenciaInicial = DateTime.Parse(dr["DataVigenciaInicial"].ToString());
                     c.DataVigenciaFinal = DateTime.Parse(dr["DataVigenciaFinal"].ToString());
                     // This Valor is the sum of quantity times unit price over the items, or 0
                     // with no items, not the stored header value.
                     c.Valor = decimal.Parse(dr["Valor"].ToString());
                     c.ValorImplantacao = decimal.Parse(dr["ValorImplantacao"].ToString());
                     c.Parcelas = int.Parse(dr["Parcelas"].ToString());
                     c.ValorParcela = decimal.Parse(dr["ValorParcela"].ToString());
                     c.DataCancelamento = DateTime.Parse(dr["DataCancelamento"].ToString());
                     c.Objeto = dr["Objeto"].ToString().Trim();
                     c.Cliente.Nome = dr["NomeClifor"].ToString().Trim();
                     c.CCusto.Nome = dr["NomeCCusto"].ToString().Trim();
                     // Joins code and name with a dash, so a type with code "L" and name "Locacao"
                     // shows as "L - Locacao".
                     c.TipoCompleto = c.Tipo + " - " + dr["NomeTipo"].ToString().Trim();

                     lista.Add(c);
                  }
               }
            }
         }
         catch (Exception ex)
         {
            throw new Exception("ContratoDAL - Falha ao listar contratos.\n" + ex.Message);
         }

         return lista;
      }

      /// <summary>
      /// Inserts a new contract and all its child rows in one transaction and returns an empty
      /// string on success. Validation errors and an already existing Id are thrown, not returned.
      /// </summary>
      public static string Incluir(Contrato contrato)
      {
         // Validation runs before any database write; every message found is gathered into one
         // exception.
         String erro = Consistir(contrato);
         if (erro != "")
            throw new Exception("ContratoDAL - Erros detectados.\n" + erro);

         // Existe is called with the Id currently held in memory, so a new contract normally
         // carries an Id that no row uses yet, such as 0.
         if (Existe(contrato.Id))
         {
            throw new Exception("ContratoDAL - Já existe o contrato.");
         }

         // The header Valor is always recomputed as the sum of price × quantity over the items,
         // whatever the caller set. Example: items of 2 × 50.00 and 1 × 30.00 give 130.00.
         contrato.Valor = 0;

         // The loop both totals the items and raises the header's last billing date, in a single
         // pass.
         foreach (ContratoItem i in contrato.Itens)
         {
            // The header's last billing date is raised to the latest last-billing date among the
            // items. It is never lowered here.
            if(contrato.UltimoFaturamento < i.DataUltimoFaturamento)
            {
               contrato.UltimoFaturamento = i.DataUltimoFaturamento;
            }
            // Price times quantity is added in decimal, so amounts with four decimal places do not
            // pick up binary rounding.
            contrato.Valor += (i.Preco * i.Quantidade);
         }

         // The current database state is read before the transaction opens. Editar compares
         // against it to decide which child rows to update, insert or delete.
         Contrato contrato_backup = new Contrato();
         // The backup is read by the in-memory Id. The text Ler returns is not checked here; for a
         // contract that is not stored, it only means the backup has no header.
         contrato_backup.Id = contrato.Id;
         // When no child rows exist for this Id, Editar sees empty backup lists and inserts every
         // item, amendment, attachment and fund instalment.
         ContratoDAL.Ler(contrato_backup);

         using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
         {
            conn.Open();
            // The transaction spans the header insert and every child write, so a failure in any
            // of them leaves nothing behind.
            using (SqlTransaction transaction = conn.BeginTransaction())
            {
               using (SqlCommand cm = conn.CreateCommand())
               {

                  // CreateCommand does not enlist the command in the transaction on its own, so
                  // this assignment is needed before any statement on this connection.
                  cm.Transaction = transaction;

                  try
                  {
                     // Id is not in the column list; the database assigns it, and the trailing
                     // select returns it in the same batch.
                     String comando = @" insert into Contratos ( 
   Filial,
   Clifor, 
   CCusto,
   DiaFaturamento, 
   UltimoFaturamento, 
   CPG, 
   Status, 
   Tipo, 
   Natureza, 
   Texto,
   Numero,
   Data,
   DataVigenciaInicial,
   DataVigenciaFinal,
   Valor,
   ValorImplantacao,
   Parcelas,
   ValorParcela,
   DataCancelamento,
   Objeto
 ) values (
   @Filial,
   @Clifor,
   @CCusto,
   @DiaFaturamento, 
   @UltimoFaturamento, 
   @CPG, 
   @Status, 
   @Tipo, 
   @Natureza, 
   @Texto,
   @Numero,
   @Data,
   @DataVigenciaInicial,
   @DataVigenciaFinal,
   @Valor,
   @ValorImplantacao,
   @Parcelas,
   @ValorParcela,
   @DataCancelamento,
   @Objeto                                                         ); select Scope_Identity(); ";

                     cm.CommandText = comando;
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Filial", contrato.Filial.Codigo));
                     cm.Parameters.Add(new SqlParameter("@Clifor", contrato.Cliente.Codigo));
                     cm.Parameters.Add(new SqlParameter("@CCusto", contrato.CCusto.Codigo));
                     cm.Parameters.Add(new SqlParameter("@DiaFaturamento", contrato.DiaFaturamento));
                     cm.Parameters.Add(new SqlParameter("@UltimoFaturamento", contrato.UltimoFaturamento));
                     cm.Parameters.Add(new SqlParameter("@CPG", contrato.CodCPG));
                     cm.Parameters.Add(new SqlParameter("@Status", contrato.Status));
                     cm.Parameters.Add(new SqlParameter("@Tipo", contrato.Tipo));
                     cm.Parameters.Add(new SqlParameter("@Natureza", contrato.CodNatureza));
                     cm.Parameters.Add(new SqlParameter("@Texto", contrato.Texto));
                     cm.Parameters.Add(new SqlParameter("@Numero", contrato.Numero));
                     cm.Parameters.Add(new SqlParameter("@Data", contrato.Data));
                     cm.Parameters.Add(new SqlParameter("@DataVigenciaInicial", contrato.DataVigenciaInicial));
                     cm.Parameters.Add(new SqlParameter("@DataVigenciaFinal", contrato.DataVigenciaFinal));
                     // Valor here is the total recomputed from the items above, not what the
                     // caller put in.
                     cm.Parameters.Add(new SqlParameter("@Valor", contrato.Valor));
                     cm.Parameters.Add(new SqlParameter("@ValorImplantacao", contrato.ValorImplantacao));
                     cm.Parameters.Add(new SqlParameter("@Parcelas", contrato.Parcelas));
                     cm.Parameters.Add(new SqlParameter("@ValorParcela", contrato.ValorParcela));
                     cm.Parameters.Add(new SqlParameter("@Objeto", contrato.Objeto));
                     // Cancellation date goes through GetDBNull, the same conversion Editar uses
                     // for optional item dates.
                     cm.Parameters.Add(new SqlParameter("@DataCancelamento", Modelo._Util.Util.GetDBNull<DateTime>(contrato.DataCancelamento)));

                     // The insert returns its own identity (Scope_Identity). The new Id is taken
                     // from it so the child rows written by Editar point to this contract.
                     contrato.Id = Convert.ToInt32(cm.ExecuteScalar());

                     // Editar runs on the same command, and so inside this transaction, before the
                     // commit.
                     ContratoDAL.Editar(contrato, contrato_backup, cm);

                     // Reached only when Editar has returned; if it throws, the commit is skipped
                     // and disposing the transaction rolls back the header insert as well.
                     transaction.Commit();

                     // The log entry is written only after the commit succeeds.
                     Persistencia.Cadastro.LoggDAL.Incluir("Contrato", contrato.Id.ToString(), "INCL", "");

                  }
                  catch (Exception ex)
                  {
                     // An exception from the log call after the commit also lands here, so this
                     // message can appear even though the contract was stored.
                     throw new Exception("ContratoDAL - Falha na inclusão de contrato. \n" + ex.Message);
                  }

                  // Success is signalled by the empty string; every failure is thrown.
                  return "";
               }
            }
         }
      }

      /// <summary>
      /// Updates the contract header and then synchronises its child rows in one transaction. The
      /// contract must already exist, and it must pass Consistir.
      /// </summary>
      public static string Alterar(Contrato contrato)
      {

         // Validation comes before the existence check, so a contract that is both invalid and
         // missing reports its validation errors.
         String erro = Consistir(contrato);
         if (erro != "")
            throw new Exception("ContratoDAL - Erros detectados.\n" + erro);

         // Alterar only updates; a contract not in the table must go through Incluir instead.
         if (!Existe(contrato.Id))
         {
            throw new Exception("ContratoDAL - Não existe o contrato.");
         }

         // This uses the same recalculation of Valor and UltimoFaturamento as Incluir.
         contrato.Valor = 0;

         // Same loop as in Incluir: the header date is only raised, and Valor becomes the item
         // total.
         foreach (ContratoItem i in contrato.Itens)
         {
            if (contrato.UltimoFaturamento < i.DataUltimoFaturamento)
            {
               contrato.UltimoFaturamento = i.DataUltimoFaturamento;
            }
            contrato.Valor += (i.Preco * i.Quantidade);
         }

         // The stored state is read on its own connection before the transaction begins; Editar
         // diffs the in-memory lists against it.
         Contrato contrato_backup = new Contrato();
         contrato_backup.Id = contrato.Id;
         ContratoDAL.Ler(contrato_backup);

         using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
         {
            conn.Open();
            using (SqlTransaction transaction = conn.BeginTransaction())
            {
               using (SqlCommand cm = conn.CreateCommand())
               {
                  // Enlists the command so the header update and all of Editar's statements commit
                  // or roll back together.
                  cm.Transaction = transaction;

                  try
                  {
                     // Every header column is overwritten with the in-memory values, so fields the
                     // caller left at defaults are stored as those defaults.
                     String comando = @"update Contratos  set 
   Filial = @Filial,
   Clifor = @Clifor, 
   CCusto = @CCusto, 
   DiaFaturamento = @DiaFaturamento, 
   UltimoFaturamento = @UltimoFaturamento, 
   CPG = @CPG, 
   Status = @Status, 
   Tipo = @Tipo, 
   Natureza = @Natureza, 
   Texto = @Texto,
   Numero = @Numero,
   Data = @Data,
   DataVigenciaInicial = @DataVigenciaInicial,
   DataVigenciaFinal = @DataVigenciaFinal,
   Valor = @Valor,
   ValorImplantacao = @ValorImplantacao,
   Parcelas = @Parcelas,
   ValorParcela = @ValorParcela,
   DataCancelamento = @DataCancelamento,
   Objeto = @Objeto
where Id = @Id";

                     cm.CommandText = comando;
                     cm.Parameters.Clear();
                     // Parameters are matched by name, so the order in which they are added does
                     // not need to follow the SQL text.
                     cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));
                     cm.Parameters.Add(new SqlParameter("@Filial", contrato.Filial.Codigo));
                     cm.Parameters.Add(new SqlParameter("@Clifor", contrato.Cliente.Codigo));
                     cm.Parameters.Add(new SqlParameter("@CCusto", contrato.CCusto.Codigo));
                     cm.Parameters.Add(new SqlParameter("@DiaFaturamento", contrato.DiaFaturamento));
                     cm.Parameters.Add(new SqlParameter("@UltimoFaturamento", contrato.UltimoFaturamento));
                     cm.Parameters.Add(new SqlParameter("@DataCancelamento", Modelo._Util.Util.GetDBNull<DateTime>(contrato.DataCancelamento)));
                     cm.Parameters.Add(new SqlParameter("@CPG", contrato.CodCPG));
                     cm.Parameters.Add(new SqlParameter("@Status", contrato.Status));
                     cm.Parameters.Add(new SqlParameter("@Tipo", contrato.Tipo));
                     cm.Parameters.Add(new SqlParameter("@Natureza", contrato.CodNatureza));
                     cm.Parameters.Add(new SqlParameter("@Texto", contrato.Texto));
                     cm.Parameters.Add(new SqlParameter("@Numero", contrato.Numero));
                     cm.Parameters.Add(new SqlParameter("@Data", contrato.Data));
                     cm.Parameters.Add(new SqlParameter("@DataVigenciaInicial", contrato.DataVigenciaInicial));
                     cm.Parameters.Add(new SqlParameter("@DataVigenciaFinal", contrato.DataVigenciaFinal));
                     cm.Parameters.Add(new SqlParameter("@Valor", contrato.Valor));
                     cm.Parameters.Add(new SqlParameter("@ValorImplantacao", contrato.ValorImplantacao));
                     cm.Parameters.Add(new SqlParameter("@Parcelas", contrato.Parcelas));
                     cm.Parameters.Add(new SqlParameter("@ValorParcela", contrato.ValorParcela));
                     cm.Parameters.Add(new SqlParameter("@Objeto", contrato.Objeto));

                     // The header is written first; Editar's child writes follow on the same
                     // command.
                     cm.ExecuteNonQuery();
                     // Editar also clears the parameters before each statement, so nothing from
                     // the header update is carried over.
                     cm.Parameters.Clear();

                     ContratoDAL.Editar(contrato, contrato_backup, cm);

                     // The commit runs only after all child writes succeed.
                     transaction.Commit();

                     Persistencia.Cadastro.LoggDAL.Incluir("Contrato", contrato.Id.ToString(), "ALTE", "");

                  }
                  catch (Exception ex)
                  {
                     throw new Exception("ContratoDAL - Falha na alteração de contrato. \n" + ex.Message);
                  }
                  // erro was checked to be empty above, so this always returns the empty string.
                  return erro;
               }
            }
         }
      }

      /// <summary>
      /// Deletes a contract and every dependent row in one transaction. Child tables are cleared
      /// before the Contratos row, so nothing is left pointing at a missing contract.
      /// </summary>
      public static string Excluir(Contrato contrato)
      {
         // Never assigned again, so success always returns the empty string; failures are thrown.
         string erro = "";

         // The check runs on its own connection before the transaction opens.
         if (!Existe(contrato.Id))
         {
            throw new Exception("ContratoDAL - Não existe a contrato.");
         }

         using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
         {
            conn.Open();
            using (SqlTransaction transaction = conn.BeginTransaction())
            {
               using (SqlCommand cm = conn.CreateCommand())
               {
                  cm.Transaction = transaction;

                  try
                  {
                     // Billing links are removed first; this is the table GetParcelasFaturadas and
                     // the ParcelasFaturadas subquery count.
                     cm.CommandText = " delete from ContratosMV where Contrato  = @Id ";
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));
                     cm.ExecuteNonQuery();

                     // Serial numbers tied to the contract's items are removed before the items.
                     cm.CommandText = " delete from ContratosSeries where Contrato = @Id ";
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));
                     cm.ExecuteNonQuery();

                     // Items are removed after their links and series rows.
                     cm.CommandText = " delete from ContratosItens where Contrato = @Id ";
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));
                     cm.ExecuteNonQuery();

                     // Attachments, amendments and fund instalments depend only on the contract
                     // Id, so their order among themselves does not matter.
                     cm.CommandText = " delete from ContratosAnexos where Contrato = @Id ";
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));
                     cm.ExecuteNonQuery();

                     cm.CommandText = " delete from ContratosAditivos where Contrato = @Id ";
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));
                     cm.ExecuteNonQuery();

                     cm.CommandText = " delete from ContratosVerbas where Contrato = @Id ";
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));
                     cm.ExecuteNonQuery();

                     // The instalments and items of the third-party notes are removed before
                     // ContratosNotasTerceiros itself. Those rows are found through the notes of
                     // this contract.
                     cm.CommandText = " delete from ContratosNotasTerceirosParcelas ";
                     // The subquery finds the third-party notes of this contract; their
                     // instalments must go before the notes are deleted below.
                     cm.CommandText += "  where NotaTerceiro in ";
                     cm.CommandText += "  (select cnt.Id ";
                     cm.CommandText += "    from ContratosNotasTerceiros cnt ";
                     cm.CommandText += "   where cnt.Contrato = @Id) ";
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));
                     cm.ExecuteNonQuery();                     

                     // Note items are found through the same subquery; it still finds the notes
                     // because they are deleted only afterwards.
                     cm.CommandText = " delete from ContratosNotasTerceirosItens ";
                     cm.CommandText += "  where NotaTerceiro in ";
                     cm.CommandText += "  (select cnt.Id ";
                     cm.CommandText += "    from ContratosNotasTerceiros cnt ";
                     cm.CommandText += "   where cnt.Contrato = @Id) ";
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));
                     cm.ExecuteNonQuery();

                     // The notes themselves go once nothing refers to them.
                     cm.CommandText = " delete from ContratosNotasTerceiros where Contrato = @Id ";
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));
                     cm.ExecuteNonQuery();                     

                     // Rented-product rows tied to the contract are removed before the contract
                     // row.
                     cm.CommandText = " delete from ContratosProdutosLocados where Contrato = @Id ";
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));
                     cm.ExecuteNonQuery();

                     // The header row is deleted last, after every table above that refers to the
                     // contract.
                     cm.CommandText = " delete from Contratos where Id = @Id ";
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Id", contrato.Id));
                     cm.ExecuteNonQuery();

                     // All eleven deletes commit together; a failure in any of them rolls back
                     // every delete in this block.
                     transaction.Commit();

                     // The log entry is written after the commit, with the same code pattern as
                     // INCL and ALTE.
                     Persistencia.Cadastro.LoggDAL.Incluir("Contrato", contrato.Id.ToString(), "EXCL", "");
                  }
                  catch (Exception ex)
                  {
                     throw new Exception("ContratoDAL - Falha na exclusão de contrato. \n" + ex.Message);
                  }

                  // Returns the empty string; failures arrive as exceptions.
                  return erro;
               }
            }
         }
      }

      /// <summary>
      /// Brings the stored items, amendments, attachments and fund instalments of a contract in
      /// line with the in-memory contract. contrato holds the wanted state and contrato2 holds the
      /// state read from the database. Rows found in both are updated, rows only in contrato are
      /// inserted, and rows only in contrato2 are deleted. The caller's command and transaction are
      /// reused, so the header write and these child writes commit or fail together.
      /// </summary>
      public static string Editar(Contrato contrato, Contrato contrato2, SqlCommand command)
      {
         // Every statement runs on the caller's command, so there is no connection or transaction
         // handling here; committing is left to the caller.
         try
         {
            // Reused for every statement below; each branch resets it before building its text.
            string comando = "";

            // Items are matched by their Item number only. Two items in the list with the same
            // number would both be written to the same row.
            foreach (ContratoItem i in contrato.Itens)
            {
               // Reset for every item, so a match found for one item does not carry over to the
               // next.
               bool encontrado = false;

               foreach (ContratoItem i2 in contrato2.Itens)
               {
                  // The inner scan is linear, so the work grows with the item count in memory
                  // times the count stored.
                  if (i.Item == i2.Item)
                  {
                     encontrado = true;
                     break;
                  }
               }

               comando = "";
               // With a match the row is updated; without one it is inserted. The else branch
               // appends to the empty string, which amounts to an assignment.
               if (encontrado)
               {
                  // The update leaves DataUltimoFaturamento and DataUltimoReajuste untouched.
                  // Dates advanced by GravaContratoMV therefore survive an edit, and only a new
                  // item gets them from memory.
                  comando = @" update ContratosItens set 
       Produto = @CodProduto, 
       CCusto = @CCusto,
       Descricao = @Descricao, 
       Texto = @Texto, 
       TextoNota = @TextoNota, 
       Quantidade = @Quantidade, 
       VrUnitario = @VrUnitario, 
       ProdutoLocado = @CodProdutoLocado, 
       DataInicioFaturamento = @DataInicioFaturamento, 
       DiaFaturamento = @DiaFaturamento,
       CPG = @CPG,
       Prestacoes = @Prestacoes, 
       PeriodoReajuste = @PeriodoReajuste, 
       CFOP = @CFOP, 
       Status = @Status, 
       Vendedor = @Vendedor,
       CodMunicipio = @CodMunicipio,
       Orcamento = @Orcamento
 where Contrato  = @Contrato 
   and Item      = @Item ";
               }
               else
               {
                  // The insert writes every column, including both dates, which the update above
                  // leaves alone.
                  comando += @" insert into ContratosItens ( 
   Contrato, 
   CCusto,
   Item, 
   Produto, 
   Descricao, 
   Texto, 
   TextoNota,
   Quantidade, 
   VrUnitario, 
   ProdutoLocado, 
   DataInicioFaturamento, 
   DiaFaturamento,
   CPG,
   Prestacoes, 
   DataUltimoFaturamento, 
   DataUltimoReajuste, 
   PeriodoReajuste, 
   CFOP, 
   Status, 
   Vendedor,
   CodMunicipio,
   Orcamento
 ) values ( 
   @Contrato, 
   @CCusto,
   @Item, 
   @CodProduto, 
   @Descricao, 
   @Texto,
   @TextoNota,
   @Quantidade, 
   @VrUnitario, 
   @CodProdutoLocado, 
   @DataInicioFaturamento, 
   @DiaFaturamento,
   @CPG,
   @Prestacoes, 
   @DataUltimoFaturamento, 
   @DataUltimoReajuste, 
   @PeriodoReajuste, 
   @CFOP, 
   @Status, 
   @Vendedor,
   @CodMunicipio,
   @Orcamento
 ) ";
               }

               command.CommandText = comando;
               command.Parameters.Clear();
               // One set of parameters serves both statements; the update does not use
               // @DataUltimoFaturamento and @DataUltimoReajuste, and those extra parameters go
               // unused there.
               command.Parameters.Add(new SqlParameter("@Contrato", contrato.Id));
               command.Parameters.Add(new SqlParameter("@CCusto", i.CCusto.Codigo));
               command.Parameters.Add(new SqlParameter("@Item", i.Item));
               command.Parameters.Add(new SqlParameter("@CodProduto", i.Produto.Codigo));
               // An empty code, or a default date or number, is turned into a database NULL by
               // GetDBNull. Because of this, an optional rented product or budget stays NULL in
               // the table instead of holding an empty value.
               command.Parameters.Add(new SqlParameter("@CodProdutoLocado", Modelo._Util.Util.GetDBNull<string>(i.ProdutoLocado.Codigo)));
               command.Parameters.Add(new SqlParameter("@Descricao", i.Descricao));
               command.Parameters.Add(new SqlParameter("@Texto", i.Texto));
               command.Parameters.Add(new SqlParameter("@TextoNota", i.TextoNota));
               command.Parameters.Add(new SqlParameter("@Quantidade", i.Quantidade));
               command.Parameters.Add(new SqlParameter("@VrUnitario", i.Preco));
               command.Parameters.Add(new SqlParameter("@DataInicioFaturamento", i.DataInicioFaturamento));
               command.Parameters.Add(new SqlParameter("@DiaFaturamento", i.DiaFaturamento));
               command.Parameters.Add(new SqlParameter("@CPG", i.CodCPG));
               // Both optional dates go through GetDBNull, so an item carrying a default date is
               // stored with NULL in that column.
               command.Parameters.Add(new SqlParameter("@DataUltimoReajuste", Modelo._Util.Util.GetDBNull<DateTime>(i.DataUltimoReajuste)));
               command.Parameters.Add(new SqlParameter("@DataUltimoFaturamento", Modelo._Util.Util.GetDBNull<DateTime>(i.DataUltimoFaturamento)));
               command.Parameters.Add(new SqlParameter("@Prestacoes", i.Prestacoes));
               command.Parameters.Add(new SqlParameter("@PeriodoReajuste", i.PeriodoReajuste));
               command.Parameters.Add(new SqlParameter("@CFOP", i.CodCFOP));
               command.Parameters.Add(new SqlParameter("@Status", i.Status));
               command.Parameters.Add(new SqlParameter("@Vendedor", i.CodVendedor));
               command.Parameters.Add(new SqlParameter("@CodMunicipio", i.CodMunicipio));
               // A budget Id of 0 goes through GetDBNull, so no budget is stored as NULL; Ler
               // turns that NULL back into 0.
               command.Parameters.Add(new SqlParameter("@Orcamento", Modelo._Util.Util.GetDBNull<int>(i.IdOrcamento)));

               // Runs once per in-memory item; an update that matches no row does not raise an
               // error.
               command.ExecuteNonQuery();
            }

            // Deletions run after the inserts and updates. Each contrato2 item whose number no
            // longer appears in contrato is removed.
            foreach (ContratoItem i2 in contrato2.Itens)
            {
               // This second pass looks the other way: each stored item is searched for among the
               // items in memory.
               bool encontrado = false;

               foreach (ContratoItem i in contrato.Itens)
               {
                  if (i.Item == i2.Item)
                  {
                     encontrado = true;
                     break;
                  }
               }

               comando = "";
               if (!encontrado)
               {
                  // Only stored items missing from memory are deleted. An item kept in memory but
                  // changed is handled by the update above.
                  comando += " delete from ContratosItens ";
                  comando += " where Contrato  = @Numero ";
                  comando += "   and Item      = @Item ";

                  command.CommandText = comando;
                  command.Parameters.Clear();
                  // The parameter is named @Numero but holds the contract Id, the same key used by
                  // the update and insert.
                  command.Parameters.Add(new SqlParameter("@Numero", contrato.Id));
                  command.Parameters.Add(new SqlParameter("@Item", i2.Item));

                  command.ExecuteNonQuery();
               }
            }

            // Amendments are matched by their text Id compared as is, and then updated or inserted
            // in the same way as items.
            foreach (ContratoAditivo a in contrato.Aditivos)
            {
               bool encontrado = false;

               foreach (ContratoAditivo a2 in contrato2.Aditivos)
               {
                  if (a.Id == a2.Id)
                  {
                     encontrado = true;
                     break;
                  }
               }

               comando = "";
               if (encontrado)
               {
                  // The update key is the contract Id with the amendment Id.
                  comando = @" update ContratosAditivos set 
   Data = @Data, 
   DataVigenciaInicial = @DataVigenciaInicial, 
   DataVigenciaFinal = @DataVigenciaFinal, 
   Valor = @Valor, 
   Parcelas = @Parcelas, 
   VrMensal = @VrMensal, 
   Status = @Status, 
   Observacao = @Observacao
 where Contrato  = @Contrato 
   and Id      = @Id ";
               }
               else
               {
                  // A new amendment keeps the Id it has in memory; the database does not generate
                  // it.
                  comando += @" insert into ContratosAditivos ( 
   Contrato,
   Id,
   Data, 
   DataVigenciaInicial, 
   DataVigenciaFinal, 
   Valor, 
   Parcelas, 
   VrMensal, 
   Status,
   Observacao
 ) values ( 
   @Contrato,
   @Id,
   @Data, 
   @DataVigenciaInicial, 
   @DataVigenciaFinal, 
   @Valor, 
   @Parcelas, 
   @VrMensal, 
   @Status, 
   @Observacao
) ";
               }

               command.CommandText = comando;
               command.Parameters.Clear();
               // One parameter set serves both the update and the insert.
               command.Parameters.Add(new SqlParameter("@Contrato", contrato.Id));
               command.Parameters.Add(new SqlParameter("@Id", a.Id));
               command.Parameters.Add(new SqlParameter("@Data", a.Data));
               command.Parameters.Add(new SqlParameter("@DataVigenciaInicial", a.DataVigenciaInicial));
               command.Parameters.Add(new SqlParameter("@DataVigenciaFinal", a.DataVigenciaFinal));
               command.Parameters.Add(new SqlParameter("@Valor", a.Valor));
               command.Parameters.Add(new SqlParameter("@Parcelas", a.Parcelas));
               command.Parameters.Add(new SqlParameter("@VrMensal", a.VrMensal));
               command.Parameters.Add(new SqlParameter("@Status", a.Status));
               // Observacao is trimmed before writing, so trailing spaces are not stored; a null
               // Observacao makes Trim throw, and the outer catch wraps it.
               command.Parameters.Add(new SqlParameter("@Observacao", a.Observacao.Trim()));

               command.ExecuteNonQuery();
            }

            // Stored amendments missing from memory are deleted, using the trimmed comparison
            // described below.
            foreach (ContratoAditivo a2 in contrato2.Aditivos)
            {
               bool encontrado = false;

               foreach (ContratoAditivo a in contrato.Aditivos)
               {
                  // Amendment and attachment ids are compared trimmed when deciding what to
                  // delete. This matters because ids read back from the database are trimmed while
                  // ids in memory may not be.
                  if (a.Id.Trim() == a2.Id.Trim())
                  {
                     encontrado = true;
                     break;
                  }
               }

               comando = "";
               if (!encontrado)
               {
                  // The delete key is the same contract Id and amendment Id pair used by the
                  // update.
                  comando += " delete from ContratosAditivos ";
                  comando += " where Contrato  = @Contrato ";
                  comando += "   and Id        = @Id ";

                  command.CommandText = comando;
                  command.Parameters.Clear();
                  command.Parameters.Add(new SqlParameter("@Contrato", contrato.Id));
                  command.Parameters.Add(new SqlParameter("@ID", a2.Id));

                  command.ExecuteNonQuery();
               }
            }

            // Attachments follow the same match, update, insert and delete steps as amendments,
            // keyed by contract Id and attachment Id.
            foreach (ContratoAnexo a in contrato.Anexos)
            {
               bool encontrado = false;

               foreach (ContratoAnexo a2 in contrato2.Anexos)
               {
                  if (a.Id == a2.Id)
                  {
                     encontrado = true;
                     break;
                  }
               }

               comando = "";
               if (encontrado)
               {
                  // Only date, file and observation change on update; the key stays as it is.
                  comando = @" update ContratosAnexos set 
   Data = @Data, 
   Arquivo = @Arquivo, 
   Observacao = @Observacao
 where Contrato  = @Contrato 
   and Id      = @Id ";
               }
               else
               {
                  comando += @" insert into ContratosAnexos ( 
   Contrato,
   Id,
   Data, 
   Arquivo, 
   Observacao
 ) values ( 
   @Contrato,
   @Id,
   @Data, 
   @Arquivo, 
   @Observacao
) ";
               }

               command.CommandText = comando;
               command.Parameters.Clear();
               command.Parameters.Add(new SqlParameter("@Contrato", contrato.Id));
               command.Parameters.Add(new SqlParameter("@Id", a.Id));
               command.Parameters.Add(new SqlParameter("@Data", a.Data));
               // Arquivo is written as given, without Trim, and Ler reads it back the same way.
               command.Parameters.Add(new SqlParameter("@Arquivo", a.Arquivo));
               // As with amendments, a null Observacao throws at Trim and is wrapped by the outer
               // catch.
               command.Parameters.Add(new SqlParameter("@Observacao", a.Observacao.Trim()));

               command.ExecuteNonQuery();
            }

            // Stored attachments whose Id is not found in memory, trimmed on both sides, are
            // deleted.
            foreach (ContratoAnexo a2 in contrato2.Anexos)
            {
               bool encontrado = false;

               foreach (ContratoAnexo a in contrato.Anexos)
               {
                  if (a.Id.Trim() == a2.Id.Trim())
                  {
                     encontrado = true;
                     break;
                  }
               }

               comando = "";
               if (!encontrado)
               {
                  comando += " delete from ContratosAnexos ";
                  comando += " where Contrato  = @Contrato ";
                  comando += "   and Id        = @Id ";

                  command.CommandText = comando;
                  command.Parameters.Clear();
                  command.Parameters.Add(new SqlParameter("@Contrato", contrato.Id));
                  command.Parameters.Add(new SqlParameter("@ID", a2.Id));

                  command.ExecuteNonQuery();
               }
            }

            //-----------------VERBAS
            foreach (ContratoVerbas v in contrato.Verbas)
            {
               // Fund instalments use the two-part key. For example, item 1 instalment 3 and item
               // 2 instalment 3 are separate rows, and each is matched on its own.
               bool encontrado = false;

               foreach (Modelo.Comercial.ContratoVerbas v2 in contrato2.Verbas)
               {
                  // A fund instalment is identified by the pair (Item, Parcela). The same
                  // instalment number can exist under different items.
                  if (v.Parcela == v2.Parcela && v.Item == v2.Item)
                  {
                     encontrado = true;
                     break;
                  }
               }

               comando = "";
               if (encontrado)
               {
                  // Fund instalments are written from contrato.Verbas as given, without the
                  // Consistir* checks that items, amendments and attachments go through.
                  comando = @" update ContratosVerbas set 
   DataVencimento = @DataVencimento, 
   Valor = @Valor, 
   Essencia = @Essencia
 where Contrato  = @Contrato 
   and Item      = @Item
   and Parcela   = @Parcela";
               }
               else
               {
                  // Inserts carry both key parts, so a new instalment under an existing item
                  // number is added beside the others.
                  comando += @" insert into ContratosVerbas ( 
   Contrato,
   Item,
   Parcela,
   DataVencimento, 
   Valor, 
   Essencia
 ) values ( 
   @Contrato,
   @Item,
   @Parcela,
   @DataVencimento, 
   @Valor, 
   @Essencia
) ";
               }

               command.CommandText = comando;
               command.Parameters.Clear();
               command.Parameters.Add(new SqlParameter("@Contrato", contrato.Id));
               // Both key parts are bound from the in-memory instalment for the update and the
               // insert.
               command.Parameters.Add(new SqlParameter("@Item", v.Item));
               command.Parameters.Add(new SqlParameter("@Parcela", v.Parcela));
               // The in-memory Data becomes the DataVencimento column, matching how Ler reads it.
               command.Parameters.Add(new SqlParameter("@DataVencimento", v.Data));
               command.Parameters.Add(new SqlParameter("@Valor", v.Valor));
               command.Parameters.Add(new SqlParameter("@Essencia", v.Essencia));

               command.ExecuteNonQuery();
            }

            // Stored instalments missing from memory, compared by item and instalment number, are
            // deleted.
            foreach (ContratoVerbas v2 in contrato2.Verbas)
            {
               bool encontrado = false;

               foreach (ContratoVerbas v in contrato.Verbas)
               {
                  if (v.Item == v2.Item && v.Parcela == v2.Parcela)
                  {
                     encontrado = true;
                     break;
                  }
               }

               comando = "";
               if (!encontrado)
               {
                  // The delete uses all three key columns, so other instalments of the same item
                  // stay in place.
                  comando += " delete from ContratosVerbas ";
                  comando += " where Contrato  = @Contrato ";
                  comando += "   and Item      = @Item ";
                  comando += "   and Parcela   = @Parcela ";

                  command.CommandText = comando;
                  command.Parameters.Clear();
                  command.Parameters.Add(new SqlParameter("@Contrato", contrato.Id));
                  command.Parameters.Add(new SqlParameter("@Item", v2.Item));
                  command.Parameters.Add(new SqlParameter("@Parcela", v2.Parcela));

                  command.ExecuteNonQuery();
               }
            }



         }
         catch (Exception ex)
         {
            // Any failure in the statements above is wrapped here; the caller's catch wraps it
            // again, so the final message carries both prefixes.
            throw new Exception("ContratoDAL - Falha na edição de item de contrato. \n" + ex.Message);
         }

         // The empty string signals success; problems are thrown.
         return "";

      }

      /// <summary>
      /// Runs every field check on the header, on each item, on each amendment and on each
      /// attachment. It returns all messages joined, one per line, or an empty string when
      /// everything passes. A contract with no items always fails.
      /// </summary>
      public static string Consistir(Contrato contrato)
      {

         // Each check returns an empty string or one message ending in a line break, so
         // concatenation gives one message per line.
         String erro = "";

         try
         {
            // Assigned rather than appended, which starts the accumulated text with the Id check.
            erro = ConsistirId(contrato.Id.ToString());


            // The header's client, cost centre, CPG, type and nature are each checked for
            // existence through their own DAL, with one query per check.
            erro += ConsistirCliente(contrato.Cliente.Codigo);
            erro += ConsistirCCusto(contrato.CCusto.Codigo);
            erro += ConsistirDiaFaturamento(contrato.DiaFaturamento.ToString());
            erro += ConsistirCPG(contrato.CodCPG);
            erro += ConsistirStatus(contrato.Status);
            erro += ConsistirTipo(contrato.Tipo);
            erro += ConsistirNatureza(contrato.CodNatureza);
            // Contract text goes through ConsistirAlfaBranco with a limit of 6000.
            erro += ConsistirTexto(contrato.Texto);

            // The message has no line break, so it joins onto the next message in the same line.
            if (contrato.Itens.Count < 1)
            {
               erro += "Contrato sem itens";
            }

            // Every item runs the full set of checks, so two items with the same bad value produce
            // the message twice.
            foreach (ContratoItem item in contrato.Itens)
            {
               erro += ConsistirCCustoItem(item.CCusto.Codigo);
               erro += ConsistirItem(item.Item.ToString());                  
               erro += ConsistirCodProduto(item.Produto.Codigo);
               erro += ConsistirDescricao(item.Descricao);
               erro += ConsistirTextoItem(item.Texto);
               erro += ConsistirTextoNotaItem(item.TextoNota);
               erro += ConsistirQuantidade(item.Quantidade.ToString());
               erro += ConsistirVrUnitario(item.Preco.ToString());
               erro += ConsistirProdutoLocado(item.ProdutoLocado.Codigo);
               // Dates are turned into text in the current culture and handed to ConsistirData,
               // which receives that text for its own check.
               erro += ConsistirData(item.DataInicioFaturamento.ToString());
               // The item's billing day uses the same check as the header's, so its message is the
               // same wording.
               erro += ConsistirDiaFaturamento(item.DiaFaturamento.ToString());
               erro += ConsistirCPG(item.CodCPG);
               erro += ConsistirPrestacoes(item.Prestacoes.ToString());
               erro += ConsistirData(item.DataUltimoFaturamento.ToString());
               erro += ConsistirData(item.DataUltimoReajuste.ToString());
               erro += ConsistirPeriodoReajuste(item.PeriodoReajuste.ToString());
               erro += ConsistirCFOP(item.CodCFOP);
               erro += ConsistirStatusItem(item.Status);
               erro += ConsistirVendedor(item.CodVendedor);
               // Only the budget's existence is checked here; a budget reused across contracts is
               // checked by ConsistirOrcamentoDuplicidade, which this method does not call.
               erro += ConsistirOrcamento(item.IdOrcamento.ToString());
            }

            // Amendment checks cover the Id, three dates, amounts, instalment count, status and
            // observation.
            foreach(ContratoAditivo a in contrato.Aditivos)
            {
               erro += ConsistirIdAditivo(a.Id);
               erro += ConsistirDataAditivo(a.Data.ToString());
               erro += ConsistirDataInicialAditivo(a.DataVigenciaInicial.ToString());
               erro += ConsistirDataFinalAditivo(a.DataVigenciaFinal.ToString());
               erro += ConsistirValorAditivo(a.Valor.ToString());
               erro += ConsistirParcelasAditivo(a.Parcelas.ToString());
               erro += ConsistirVrMensalAditivo(a.VrMensal.ToString());
               erro += ConsistirStatusAditivo(a.Status);
               erro += ConsistirObservacaoAditivo(a.Observacao);
            }

            // Attachments are checked for Id, date, file name and observation; fund instalments
            // have their own checks, which this method does not call.
            foreach (ContratoAnexo a in contrato.Anexos)
            {
               erro += ConsistirIdAnexo(a.Id);
               erro += ConsistirDataAnexo(a.Data.ToString());
               erro += ConsistirArquivoAnexo(a.Arquivo);
               erro += ConsistirObservacaoAnexo(a.Observacao);
            }

         }
         catch (Exception ex)
         {
            // Lookup failures inside the checks surface here as a consistency failure, not as a
            // list of messages.
            throw new Exception("ContratoDAL - Falha na consistência de contrato. \n" + ex.Message);
         }

         return erro;
      }

      /// <summary>
      /// The Id must be a whole number from 0 to 9999999. Zero is allowed, so a contract that has
      /// not been inserted yet passes.
      /// </summary>
      public static string ConsistirId(string codigo)
      {
         // ConsistirNum returns an empty string when the value passes, and anything else counts as
         // a failure.
         string erro = "";

         if (!Modelo._Util.Util.ConsistirNum(codigo, 0, 0, 9999999).Equals(""))
         {
            erro = "Id inválido. " + codigo + System.Environment.NewLine;
         }

         return erro;
      }

      public static string ConsistirCliente(string x)
      {
         String erro = "";

         // Existence is checked through CliforDAL with the code as given, untrimmed.
         if (!Persistencia.Cadastro.CliforDAL.Existe(x))
            erro = "Cliente inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirCCusto(string x)
      {
         String erro = "";

         // The header's cost centre only has to exist; that it belongs to the branch is checked by
         // the overload below.
         if (!Persistencia.Cadastro.CCustoDAL.Existe(x))
            erro = "C de Custo do contrato inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      /// <summary>
      /// Accepts the cost centre only when its stored branch equals the given branch, with both
      /// trimmed.
      /// </summary>
      public static string ConsistirCCusto(string filial, string ccusto)
      {
         String erro = "";

         // A fresh object carrying only the code is filled by CCustoDAL.Ler, so its CodFilial
         // reflects what was stored for that code.
         Modelo.Cadastro.CCusto ccObj = new Modelo.Cadastro.CCusto();
         ccObj.Codigo = ccusto;

         Persistencia.Cadastro.CCustoDAL.Ler(ccObj);

         // Both sides are trimmed, so "01 " and "01" count as the same branch.
         if (ccObj.CodFilial.Trim() != filial.Trim())
            erro = "C de Custo não é da filial. " + ccusto + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirFilial(string x)
      {
         String erro = "";

         // The second assignment repeats the initial value; the lookup below decides the result.
         erro = "";
         if (!Persistencia.Cadastro.FilialDAL.Existe(x))
            erro = "Filial inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      /// <summary>
      /// The billing day must lie between 1 and 31. The same check is used for both the contract
      /// and its items, so the message names the item in both cases.
      /// </summary>
      public static string ConsistirDiaFaturamento(string x)
      {
         // The day range is 1 to 31 whatever the month, so 31 passes even for contracts billed in
         // shorter months.
         String erro = Modelo._Util.Util.ConsistirNum(x, 0, 1, 31);

         if (!erro.Equals(""))
            erro = "Dia de faturamento do item inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirCPG(string x)
      {
         String erro = "";

         erro = "";
         // The CPG code must exist in the CPG registry; an empty code passes only if such a row
         // exists.
         if (!Persistencia.Cadastro.CPGDAL.Existe(x))
            erro = "Condição de pagamento inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirStatus(string x)
      {
         // ConsistirFaixa accepts the value only if it is in the list Contrato.Statuss; any
         // non-empty result means a failure.
         string erro = Modelo._Util.Util.ConsistirFaixa(x, Contrato.Statuss);

         if (erro != "")
            erro = "Status inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirTipo(string x)
      {
         String erro = "";

         // The type must exist in ContratosTipos, the same table Ler and Listar join against.
         if (!ContratoTipoDAL.Existe(x))
            erro = "Tipo de contrato inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirNatureza(string x)
      {
         String erro = "";

         if (!Persistencia.Cadastro.NaturezaDAL.Existe(x))
            erro = "Natureza inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirTexto(string x)
      {
         // Texto accepts up to 6000 characters under ConsistirAlfaBranco.
         string erro = Modelo._Util.Util.ConsistirAlfaBranco(x, 6000);

         if (!erro.Equals(""))
            erro = "Texto inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirCCustoItem(string x)
      {
         String erro = "";

         // Same existence check as the header's cost centre, with a message naming the item.
         if (!Persistencia.Cadastro.CCustoDAL.Existe(x))
            erro = "C de Custo do item inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      /// <summary>
      /// The item's cost centre must begin with the contract's cost-centre code, as a prefix of the
      /// same family. Example: a contract centre "01.02" accepts "01.02.003" but not "01.03.001".
      /// </summary>
      public static string ConsistirCCustoItem(string ccContrato, string ccItem)
      {
         // Stays empty when the item's centre passes both checks; failures return at once.
         String erro = "";

            // A shorter item code is rejected first, because Substring would otherwise fail on it.
            if(ccContrato.Trim().Length > ccItem.Trim().Length)
            {
               return "C de Custo do item menor que o C de Custo do contrato. " + ccItem + System.Environment.NewLine;
            }
            else
            {
               // The prefix is cut from the untrimmed item code at the trimmed contract length.
               // For "01.02" against "01.02.003", the length is 5 and the prefix "01.02" matches.
               // A contract "01.02" against item "01" returns early at the length check, since 5 >
               // 2.
               string ccComp = ccItem.Substring(0, ccContrato.Trim().Length);

               if (ccComp.Trim() != ccContrato.Trim())
                  return "C de Custo do item não pertence à família do c de custo do contrato. " + ccItem + System.Environment.NewLine;
            }
         


         return erro;
      }

      public static string ConsistirItem(string x)
      {
         // Item numbers must lie between 1 and 9999, so an item that passes never uses 0, the
         // number GetArray gives to contracts without items.
         string erro = Modelo._Util.Util.ConsistirNum(x, 0, 1, 9999);

         if (!erro.Equals(""))
            erro = "Número do item inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirDescricao(string x)
      {
         // Descricao goes through ConsistirAlfa with a limit of 120, while the free item texts use
         // ConsistirAlfaBranco.
         string erro = Modelo._Util.Util.ConsistirAlfa(x, 120);

         if (erro != "")
            erro = "Descrição do produto inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirTextoItem(string x)
      {
         // Item text is limited to 980 characters.
         string erro = Modelo._Util.Util.ConsistirAlfaBranco(x, 980);

         if (erro != "")
            erro = "Texto do item inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirTextoNotaItem(string x)
      {
         // The invoice text of an item may hold up to 9000 characters.
         string erro = Modelo._Util.Util.ConsistirAlfaBranco(x, 9000);

         if (erro != "")
            erro = "Texto para nota do item inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      /// <summary>
      /// The quantity must be at least 0.0001, and the checker is called with 4 as its second
      /// argument.
      /// </summary>
      public static string ConsistirQuantidade(string x)
      {
         // Accepted values run from 0.0001 to 999999999, so a zero quantity fails.
         string erro = Modelo._Util.Util.ConsistirNum(x, 4, 0.0001M, 999999999);

         if (!erro.Equals(""))
            erro = "Quantidade inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirVrUnitario(string x)
      {
         // The unit price uses the same range as quantity, so a free item priced at zero fails.
         string erro = Modelo._Util.Util.ConsistirNum(x, 4, 0.0001M, 999999999);

         if (!erro.Equals(""))
            erro = "Valor unitário inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      /// <summary>
      /// The rented product is optional. An empty code passes, and any other code must exist.
      /// </summary>
      public static string ConsistirProdutoLocado(string x)
      {
         String erro = "";

         // The comparison is with the empty string untrimmed, so a code made only of spaces is
         // looked up and fails if no product has it.
         if (!x.Equals(""))
         {
            erro = "";
            if (!Persistencia.Cadastro.ProdutoDAL.Existe(x))
               erro = "Código de produto locado inválido. " + x + System.Environment.NewLine;
         }

         return erro;
      }

      public static string ConsistirCodProduto(string x)
      {
         String erro = "";

         erro = "";
         // Unlike the rented product, the main product is required and always looked up.
         if (!Persistencia.Cadastro.ProdutoDAL.Existe(x))
            erro = "Código de produto inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirData(string x)
      {
         // Used for the item's three dates; Util.ConsistirData is called with the text alone here.
         string erro = Modelo._Util.Util.ConsistirData(x);
         if (!erro.Equals(""))
            erro = "Data inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirPrestacoes(string x)
      {
         // Instalment count must be between 1 and 9999.
         string erro = Modelo._Util.Util.ConsistirNum(x, 0, 1, 9999);
         if (!erro.Equals(""))
            erro = "Número de parcelas inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirPeriodoReajuste(string x)
      {
         // The readjustment period shares the 1 to 9999 range.
         string erro = Modelo._Util.Util.ConsistirNum(x, 0, 1, 9999);
         if (!erro.Equals(""))
            erro = "Número de meses para reajuste inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirCFOP(string x)
      {
         String erro = "";

         // The CFOP code must exist in the CFOP registry.
         if (!Persistencia.Cadastro.CFOPDAL.Existe(x))
            erro = "CFOP inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirStatusItem(string x)
      {
         // The item status must be in ContratoItem.Statuss, a list separate from the header's.
         string erro = Modelo._Util.Util.ConsistirFaixa(x, ContratoItem.Statuss);

         if (erro != "")
            erro = "Status do item inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirVendedor(string x)
      {
         String erro = "";

         // Each item's seller must exist; there is no empty-code exception.
         if (!Persistencia.Cadastro.VendedorDAL.Existe(x))
            erro = "Vendedor inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirCodMunicipio(string x)
      {
         String erro = "";

         erro = "";
         // Consistir does not call this check.
         if (!Persistencia.Cadastro.MunicipioDAL.Existe(x))
            erro = "Código de município inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      /// <summary>
      /// The budget id must be numeric. 0 means no budget and is accepted without a lookup.
      /// </summary>
      public static string ConsistirOrcamento(string x)
      {
         String erro = "";

         // The two-argument ConsistirNum call checks only that the text is numeric; a non-numeric
         // id returns before any parse.
         if (Modelo._Util.Util.ConsistirNum(x, 0) != "")
         {
            return "Id orçamento inválido. " + x + System.Environment.NewLine;
         }
         else
         {
            // Parsed only after the numeric check passed.
            int id_orcamento = int.Parse(x);

            if(id_orcamento != 0)
            {
               // Only a non-zero id is looked up in PcpOrcamentoDAL.
               if(!Persistencia.Producao.PcpOrcamentoDAL.Existe(id_orcamento))
               {
                  return "Orçamento não existe. " + x + System.Environment.NewLine;
               }
            }
         }

         return erro;
      }

      /// <summary>
      /// Counts items of other contracts that use the same budget. The contract being checked is
      /// excluded, so it can keep its own budget.
      /// </summary>
      public static string ConsistirOrcamentoDuplicidade(Modelo.Comercial.Contrato contrato, string x)
      {
         String erro = "";

         if (Modelo._Util.Util.ConsistirNum(x, 0) != "")
         {
            return "Id orçamento inválido. " + x + System.Environment.NewLine;
         }
         else
         {
            // The same numeric guard as ConsistirOrcamento comes first, so int.Parse runs only on
            // checked text.
            int id_orcamento = int.Parse(x);

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
               cn.Open();

               SqlCommand cm = cn.CreateCommand();
               cm.Connection = cn;

               try
               {
                  String comando = "";

                  comando += "select count(*) ";
                  comando += "  from ContratosItens ";
                  comando += " where Orcamento = @orcamento ";
                  // For a contract not yet inserted, its Id (such as 0) matches no stored
                  // contract, so every item using the budget is counted.
                  comando += "   and ContratosItens.Contrato <> @contrato ";

                  cm.CommandText = comando;
                  cm.Parameters.Clear();
                  cm.Parameters.Add(new SqlParameter("@orcamento", id_orcamento));
                  cm.Parameters.Add(new SqlParameter("@contrato", contrato.Id));

                  // Any count above zero means another contract already uses this budget.
                  int resultado = (int)cm.ExecuteScalar();
                  if (resultado == 0)
                  {
                     erro = "";
                  }
                  else
                  {
                     erro = "Orçamento já utilizado em outro contrato. " + x + System.Environment.NewLine;
                  }
               }
               catch (Exception ex)
               {
                  throw new Exception("ContratoDAL - Falha em ver duplicidade de orçamento. \n" + ex.Message);
               }
            }            
         }

         return erro;
      }

      public static string ConsistirIdAditivo(string x)
      {
         // Amendment ids are text of up to 40 characters.
         string erro = Modelo._Util.Util.ConsistirAlfa(x, 40);

         if (!erro.Equals(""))
            erro = "Id do aditivo inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirDataAditivo(string x)
      {
         // The amendment date is checked without the extra arguments that the attachment date
         // receives.
         string erro = Modelo._Util.Util.ConsistirData(x);
         if (!erro.Equals(""))
            erro = "Data do aditivo inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirDataInicialAditivo(string x)
      {
         string erro = Modelo._Util.Util.ConsistirData(x);
         if (!erro.Equals(""))
            erro = "Data de vigência inicial do aditivo inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirDataFinalAditivo(string x)
      {
         string erro = Modelo._Util.Util.ConsistirData(x);
         if (!erro.Equals(""))
            erro = "Data de vigência final do aditivo inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      /// <summary>
      /// The amount may be zero, and the checker is called with 2 as its second argument.
      /// </summary>
      public static string ConsistirValorAditivo(string x)
      {
         // Zero is accepted and the upper limit is 1000000000.
         string erro = Modelo._Util.Util.ConsistirNum(x, 2, 0.00M, 1000000000);

         if (!erro.Equals(""))
            erro = "Valor do aditivo inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirParcelasAditivo(string x)
      {
         // Instalment count runs from 1 to 99999, a wider range than for items.
         string erro = Modelo._Util.Util.ConsistirNum(x, 0, 1, 99999);

         if (!erro.Equals(""))
            erro = "Número de parcelas do aditivo inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirVrMensalAditivo(string x)
      {
         // Monthly amount uses the same 0 to 1000000000 range as the amendment value.
         string erro = Modelo._Util.Util.ConsistirNum(x, 2, 0.00M, 1000000000);

         if (!erro.Equals(""))
            erro = "Valor mensal do aditivo inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirStatusAditivo(string x)
      {
         // The amendment status must be in ContratoAditivo.Statuss.
         string erro = Modelo._Util.Util.ConsistirFaixa(x, ContratoAditivo.Statuss);

         if (erro != "")
            erro = "Status do aditivo inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirObservacaoAditivo(string x)
      {
         // The observation goes through ConsistirAlfa with a 6000 limit, while Editar trims it
         // before writing.
         string erro = Modelo._Util.Util.ConsistirAlfa(x, 6000);

         if (!erro.Equals(""))
            erro = "Observação do aditivo inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirIdAnexo(string x)
      {
         // Attachment ids share the 40-character limit with amendment ids.
         string erro = Modelo._Util.Util.ConsistirAlfa(x, 40);

         if (erro != "")
            erro = "Id do anexo inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      /// <summary>
      /// An attachment date is passed the extra arguments 720, 720, unlike the other date checks.
      /// </summary>
      public static string ConsistirDataAnexo(string x)
      {
         string erro = Modelo._Util.Util.ConsistirData(x, 720, 720);
         if (erro != "")
            erro = "Data do anexo inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirArquivoAnexo(string x)
      {
         // The file name is limited to 180 characters.
         string erro = Modelo._Util.Util.ConsistirAlfa(x, 180);
         if (erro != "")
            erro = "Arquivo do anexo inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirObservacaoAnexo(string x)
      {
         // Attachment observations share the 6000 limit with amendment observations.
         string erro = Modelo._Util.Util.ConsistirAlfa(x, 6000);
         if (erro != "")
            erro = "Observação do anexo inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirParcelaVerba(string x)
      {
         // Fund instalment numbers run from 1 to 999999; Consistir does not call this or the other
         // fund checks.
         string erro = Modelo._Util.Util.ConsistirNum(x, 0, 1, 999999);
         if (erro != "")
            erro = "Parcela de verba inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirDataVencimentoVerba(string x)
      {
         // The due date is checked with the same 720, 720 arguments as attachment dates.
         string erro = Modelo._Util.Util.ConsistirData(x, 720, 720);
         if (erro != "")
            erro = "Data de vencimento de verba inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirValorVerba(string x)
      {
         // Fund amounts accept zero, up to 999999999.
         string erro = Modelo._Util.Util.ConsistirNum(x, 2, 0.00M, 999999999);
         if (erro != "")
            erro = "Valor da verba inválido. " + x + System.Environment.NewLine;

         return erro;
      }

      public static string ConsistirEssenciaVerba(string x)
      {
         // Essencia must be one of ContratoVerbas.EssenciasValidas.
         string erro = Modelo._Util.Util.ConsistirFaixa(x, ContratoVerbas.EssenciasValidas);

         if (erro != "")
            erro = "Essência da verba inválida. " + x + System.Environment.NewLine;

         return erro;
      }

      /// <summary>
      /// Returns a rental quantity for one contract item up to the billing document's issue date.
      /// It is built as a unit count multiplied by the days passed in, and then adjusted by every
      /// outgoing and incoming movement since the item was last billed. Example: 3 units held with
      /// dias = 10 gives 30. One later outgoing movement of 2 units adds 20, for 50.
      /// </summary>
      public static decimal CalculoLocacao(Modelo.Comercial.Contrato contrato, Modelo.Comercial.ContratoItem item, Modelo.Cadastro.MV mv, int dias)
      {
         // Stays 0 if the first query returns no row, and then only the movement loop changes it.
         decimal quantidade = 0;

         using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
         {
            cn.Open();

            // One command serves both queries; the first reader is closed explicitly before the
            // second runs.
            SqlCommand cm = cn.CreateCommand();
            cm.Connection = cn;

            try
            {
               String comando = "";
               comando += " select ";
               // The first subquery counts incoming ('ENT') movements dated before the item's last
               // billing. The second subquery, after the minus, counts outgoing ('SAI') movements
               // dated on that exact day. Both are limited to the contract's rented product, its
               // client, and the series registered for this contract item.
               comando += " (select count(*) ";
               // The four tables are joined through conditions in the where clause, linking the
               // movement, its items, its client and its series.
               comando += "    from MV, MVItens, MVClifor, MVSeries ";
               comando += "   where MV.Status = 'N' ";
               comando += "     and MV.TipoNota = 'R' ";
               comando += "     and MV.Fato = 'ENT' ";
               comando += "     and MVSeries.SeqItem = MVItens.Seq ";
               // The date is written into the SQL text as yyyyMMdd. SQL Server reads that form the
               // same way under any language or date-format setting.
               comando += "     and MV.DataSaida < '" + item.DataUltimoFaturamento.ToString("yyyyMMdd") + "' ";
               comando += "     and MVItens.SeqNota = MV.Seq ";
               // @CodProduto is bound to the item's rented product, not to the billed product.
               comando += "     and MVItens.Produto = @CodProduto ";
               comando += "     and MVClifor.SeqNota = MV.Seq ";
               comando += "     and MVClifor.Clifor = @Clifor ";
               comando += "     and MVSeries.Serie in (select ContratosSeries.Serie ";
               comando += "                             from ContratosSeries ";
               comando += "                            where ContratosSeries.Contrato = @Numero ";
               comando += "                              and ContratosSeries.Item = @Item ";
               comando += "                          ) ";

               // The two counts are subtracted in SQL, so the result can be negative when there
               // are more outgoing rows than incoming ones.
               comando += " ) -  ";

               comando += " (select count(*) ";
               comando += "    from MV, MVItens, MVClifor, MVSeries ";
               comando += "   where MV.Status = 'N' ";
               comando += "     and MV.TipoNota = 'R' ";
               comando += "     and MV.Fato = 'SAI' ";
               comando += "     and MVSeries.SeqItem = MVItens.Seq ";
               // Here the date must equal the last billing day exactly, while the incoming count
               // above takes dates strictly before it.
               comando += "     and MV.DataSaida = '" + item.DataUltimoFaturamento.ToString("yyyyMMdd") + "' ";
               comando += "     and MVItens.SeqNota = MV.Seq ";
               comando += "     and MVItens.Produto = @CodProduto ";
               comando += "     and MVClifor.SeqNota = MV.Seq ";
               comando += "     and MVClifor.Clifor = @Clifor ";
               comando += "     and MVSeries.Serie in (select ContratosSeries.Serie ";
               comando += "                             from ContratosSeries ";
               comando += "                            where ContratosSeries.Contrato = @Numero ";
               comando += "                              and ContratosSeries.Item = @Item ";
               comando += "                          ) ";
               comando += " ) as quantidade ";

               cm.CommandText = comando;
               cm.Parameters.Clear();
               // @Numero holds the contract Id and selects the series registered for this contract
               // item.
               cm.Parameters.Add(new SqlParameter("@Numero", contrato.Id));
               cm.Parameters.Add(new SqlParameter("@DataEmissao", mv.DataEmissao));
               cm.Parameters.Add(new SqlParameter("@CodProduto", item.ProdutoLocado.Codigo));
               cm.Parameters.Add(new SqlParameter("@Clifor", contrato.Cliente.Codigo));
               cm.Parameters.Add(new SqlParameter("@Item", item.Item));

               using (SqlDataReader dr = cm.ExecuteReader())
               {
                  // Calling this clears the contract's in-memory item list. A caller that needs
                  // the items afterwards must read the contract again.
                  contrato.Itens.Clear();
                  while (dr.Read())
                  {
                     // One row is expected; the value is the difference of the two counts.
                     quantidade = decimal.Parse(dr["quantidade"].ToString());
                  }
                  // Closing here frees the connection for the second ExecuteReader on the same
                  // command.
                  dr.Close();

                  // The starting count is scaled by days before the per-movement loop. This keeps
                  // both parts of the result in the same unit-days measure.
                  quantidade *= dias;

                  // distinct collapses movements that share the same Fato, date and quantity. Two
                  // outgoing movements of 2 units on the same day therefore add dias × 2 only
                  // once.
                  comando = @"  select distinct 
    MV.Fato, 
    MV.DataEmissao, 
    MVItens.Quantidade 
  from MV, MVItens, MVClifor, MVSeries 
 where MV.Status = 'N' 
   and MV.TipoNota = 'R' 
   and MV.Fato in ('SAI', 'ENT') ";
                  // The window includes both ends, from the item's last billing date through the
                  // billing document's issue date. A movement dated on either boundary day is
                  // counted.
                  comando += "  and MV.DataEmissao between '" + item.DataUltimoFaturamento.ToString("yyyyMMdd") + "' and '" + mv.DataEmissao.ToString("yyyyMMdd") + "' ";
                  // Only this query filters by the contract's branch; the counting query above
                  // does not.
                  comando += @"    and MV.Filial = @Filial 
    and MVItens.SeqNota = MV.Seq 
    and MVItens.Produto = @CodProduto 
    and MVClifor.SeqNota = MV.Seq 
    and MVClifor.Clifor = @Clifor 
    and MVSeries.SeqItem = MVItens.Seq 
    and MVSeries.Serie in (select ContratosSeries.Serie 
                             from ContratosSeries 
                            where ContratosSeries.Contrato = @Contrato 
                              and ContratosSeries.Item = @Item 
                          ) 
 order by MV.DataEmissao desc ";

                  cm.CommandText = comando;
                  cm.Parameters.Clear();
                  // This query names the contract parameter @Contrato where the first used
                  // @Numero; both hold contract.Id.
                  cm.Parameters.Add(new SqlParameter("@Contrato", contrato.Id));
                  cm.Parameters.Add(new SqlParameter("@Filial", contrato.Filial.Codigo));
                  cm.Parameters.Add(new SqlParameter("@DataEmissao", mv.DataEmissao));
                  cm.Parameters.Add(new SqlParameter("@CodProduto", item.ProdutoLocado.Codigo));
                  cm.Parameters.Add(new SqlParameter("@Clifor", contrato.Cliente.Codigo));
                  cm.Parameters.Add(new SqlParameter("@Item", item.Item));

                  using (SqlDataReader dr2 = cm.ExecuteReader())
                  {
                     // The item list is cleared again before the movement rows are read.
                     contrato.Itens.Clear();
                     while (dr2.Read())
                     {
                        // Quantities are read as decimals, so fractional quantities keep their
                        // precision.
                        decimal quantidadeItem = decimal.Parse(dr2["Quantidade"].ToString().Trim());
                        // Fato is compared trimmed, so padding in a fixed-width column does not
                        // stop the match.
                        if (dr2["Fato"].ToString().Trim().Equals("SAI"))
                        {
                           // Outgoing movements add to the quantity and incoming ones subtract.
                           // Each movement is weighted by the same day count, whatever its own
                           // date within the window.
                           quantidade += (dias * quantidadeItem);
                        }

                        if (dr2["Fato"].ToString().Trim().Equals("ENT"))
                        {
                           // Example: start 3 with dias 10 gives 30, an outgoing 4 adds 40 for 70,
                           // and an incoming 1 subtracts 10, leaving 60.
                           quantidade -= (dias * quantidadeItem);
                        }
                     }
                  }
               }
            }
            catch (Exception ex)
            {
               // Failures from either query or from parsing are wrapped with the
               // rental-calculation prefix.
               throw new Exception("ContratoDAL - Falha no cálculo de dias de locação.\n" + ex.Message);
            }
         }

         // The value is returned in unit-days and may be negative or zero.
         return quantidade;
      }

      /// <summary>
      /// Links a billing-document item to a contract item. It then stamps the billing date on that
      /// item and on the contract header. All three writes run in one transaction, so the billing
      /// count and the last-billing dates cannot get out of step.
      /// </summary>
      public static string GravaContratoMV(Modelo.Comercial.Contrato contrato, Modelo.Comercial.ContratoMV contratoMV)
      {
         // The three statements below share one connection and one transaction.
         using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
         {
            conn.Open();
            using (SqlTransaction transaction = conn.BeginTransaction())
            {
               using (SqlCommand cm = conn.CreateCommand())
               {
                  cm.Transaction = transaction;
                  try
                  {
                     // One ContratosMV row per billing; GetParcelasFaturadas and Ler's
                     // ParcelasFaturadas count these rows.
                     String comando = @" insert into ContratosMV ( 
   Contrato, 
   Item, 
   SeqNotaItem 
) Values ( 
   @Contrato,
   @Item, 
   @SeqNotaItem 
) ";
                     cm.CommandText = comando;
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Contrato", contrato.Id));
                     cm.Parameters.Add(new SqlParameter("@Item", contratoMV.Item));
                     // SeqNotaItem ties the contract item to one billing-document item through
                     // contratoMV.SeqMVItem.
                     cm.Parameters.Add(new SqlParameter("@SeqNotaItem", contratoMV.SeqMVItem));
                     cm.ExecuteNonQuery();


                     // This date is what CalculoLocacao uses as the start of the next rental
                     // window. It must therefore move forward together with the ContratosMV row.
                     comando = @" update ContratosItens set 
   DataUltimoFaturamento = @Data 
 where Contrato = @Contrato 
   and Item = @Item ";
                     cm.CommandText = comando;
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Contrato", contrato.Id));
                     cm.Parameters.Add(new SqlParameter("@Item", contratoMV.Item));
                     // The item's date becomes contratoMV.Data, replacing any earlier value, even
                     // a later one.
                     cm.Parameters.Add(new SqlParameter("@Data", contratoMV.Data));
                     cm.ExecuteNonQuery();


                     // The header's UltimoFaturamento is overwritten with this billing date, even
                     // when another item of the contract was billed later.
                     comando = @" update Contratos set 
   UltimoFaturamento = @Data 
 where Id = @Contrato ";
                     cm.CommandText = comando;
                     cm.Parameters.Clear();
                     cm.Parameters.Add(new SqlParameter("@Contrato", contrato.Id));
                     cm.Parameters.Add(new SqlParameter("@Data", contratoMV.Data));
                     cm.ExecuteNonQuery();

                  }
                  catch (Exception ex)
                  {
                     // The catch leaves before the commit, so a failed statement leaves the
                     // transaction uncommitted and it is rolled back on dispose.
                     throw new Exception("ContratoDAL - Falha na inclusão de relacionamento contrato com mv. \n" + ex.Message);
                  }

                  // The commit comes only after all three statements succeed. If any of them
                  // throws, the transaction is disposed without a commit, so nothing is kept.
                  transaction.Commit();
                  // The empty string signals success.
                  return "";
               }
            }
         }
      }

      /// <summary>
      /// This is the number of times the item has been billed, one per ContratosMV link.
      /// </summary>
      public static int GetParcelasFaturadas(int contrato, int item)
      {
         // Stays 0 when the query finds no links for the pair.
         int parcelasFaturadas = 0;

         using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
         {
            cn.Open();

            SqlCommand cm = cn.CreateCommand();
            cm.Connection = cn;

            try
            {
               // The trailing semicolon ends the single statement and does not change the result.
               String comando = @"select COUNT(*) 
  from ContratosMV
where Contrato = @Contrato
  and Item = @Item;";

               cm.CommandText = comando;
               cm.Parameters.Clear();

               cm.Parameters.Add(new SqlParameter("@Contrato", contrato));
               cm.Parameters.Add(new SqlParameter("@Item", item));

               // count(*) arrives as Int32, so the direct cast holds.
               parcelasFaturadas = (int)cm.ExecuteScalar();
            }
            catch (Exception ex)
            {
               throw new Exception("ContratoDAL - Falha em contar número de faturamentos de um item de contrato. \n" + ex.Message);
            }

            return parcelasFaturadas;
         }
      }

      /// <summary>
      /// Builds the panel grid with one row per contract item. A contract with no items still
      /// appears once, through the left join, with Item 0.
      /// </summary>
      public static ContratoPainelItem[] GetArray(ContratoPainel painel)
      {
         // This one-element placeholder is replaced after a successful query; on failure the
         // method throws, so the placeholder is never returned.
         ContratoPainelItem[] array = new ContratoPainelItem[1];

         List<ContratoPainelItem> lista = new List<ContratoPainelItem>();

         String comando = "";
         comando += " select ";
         comando += " Contratos.Id as 'Id', ";
         // Trimmed name, a space and the trimmed code; a client "Loja Centro" with code "0042"
         // shows as "Loja Centro 0042".
         comando += " (RTRIM(Clifor.Nome) + ' ' + RTRIM(Clifor.Codigo)) as ClienteCompleto, ";
         // A contract without items has a NULL Item, which is turned into 0 here.
         comando += " coalesce(ContratosItens.Item, '0') as Item,  ";
         comando += " P1.Codigo as Servico, ";
         comando += " ContratosItens.Descricao as 'Descricao', ";
         comando += " ContratosItens.Quantidade as Quantidade, ";
         comando += " ContratosItens.VrUnitario as VrUnitario, ";
         comando += " ContratosItens.DiaFaturamento as Dia, ";
         // Only the CPG name is shown here, while Listar shows the name followed by the code.
         comando += " (select top 1 CPG.Nome from CPG where CPG.Codigo = ContratosItens.CPG) as CPGCompleta, ";
         comando += " case ";
         comando += "  when ContratosItens.Status = 'A' then 'Ativo' ";
         comando += "  when ContratosItens.Status = 'I' then 'Inativo' ";
         comando += "  when ContratosItens.Status = 'C' then 'Cancelado' ";
         comando += " else ContratosItens.Status ";
         comando += " end as StatusNome, ";

         // An item never billed shows the current date as its last billing date.
         comando += " coalesce(ContratosItens.DataUltimoFaturamento, getdate()) as UltFaturamento, ";
         // A missing or empty rented product shows as an empty string, as do its name columns.
         comando += " coalesce(P2.Codigo, '') as 'ProdutoLocado', ";
         comando += " coalesce(P2.Nome, '') as ProdutoLocadoNome, ";
         comando += " case ";
         comando += "  when Contratos.Status = 'A' then 'Ativo' ";
         comando += "  when Contratos.Status = 'I' then 'Inativo' ";
         comando += "  when Contratos.Status = 'C' then 'Cancelado' ";
         comando += " else Contratos.Status ";
         comando += " end as Status, ";
         comando += " Contratos.DataVigenciaFinal as FimVigencia, ";
         // The type shows as its trimmed name, a space and its code, or empty when no type row
         // matches.
         comando += " coalesce((select top 1 (RTRIM(Denominacao) + ' ' + Codigo) from ContratosTipos where ContratosTipos.Codigo = Contratos.Tipo), '') as Tipo, ";
         comando += " RTRIM(Contratos.Texto) as 'Texto' ";
         // Clifor is joined through a where condition added further down, while the items and both
         // product aliases use left joins, so contracts keep their row even without items.
         comando += "   from Clifor, Contratos ";
         comando += "    left join ContratosItens ";
         comando += "           on ContratosItens.Contrato = Contratos.Id ";
         comando += "    left join Produtos P1";
         comando += "           on P1.Codigo = ContratosItens.Produto ";
         comando += "    left join Produtos P2";
         comando += "           on P2.Codigo = ContratosItens.ProdutoLocado ";
         // The status filter uses the same three panel flags as Listar.
         comando += " where Contratos.Status in (@Ativos, @Inativos, @Cancelados) ";

         // As in Listar, an empty client list is turned into "*" on the caller's painel object.
         if (painel.CliforLista.Trim() == "") painel.CliforLista = "*";
         if (painel.CliforLista.Trim() != "*") comando += Persistencia._Util.UtilPersistencia.GetWhere("Contratos.Clifor", painel.CliforLista);

         // The client link comes after the optional GetWhere text, so both conditions apply
         // together.
         comando += "   and Clifor.Codigo = Contratos.Clifor ";
         comando += " order by Contratos.Numero ";

         try
         {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
               cn.Open();

               SqlCommand cm = cn.CreateCommand();
               cm.Connection = cn;

               cm.CommandText = comando;
               // Flags are bound in their string form, the same way as in Listar.
               cm.Parameters.Add(new SqlParameter("@Ativos", painel.Ativos + ""));
               cm.Parameters.Add(new SqlParameter("@Inativos", painel.Inativos + ""));
               cm.Parameters.Add(new SqlParameter("@Cancelados", painel.Cancelados + ""));

               using (SqlDataReader dr = cm.ExecuteReader())
               {
                  while (dr.Read())
                  {
                     ContratoPainelItem c = new ContratoPainelItem();

                     c.Id = int.Parse(dr["Id"].ToString());
                     c.ClienteCompleto = dr["ClienteCompleto"].ToString();
                     // The coalesce returns '0' for a missing item, and it parses to 0 here.
                     c.Item = int.Parse(dr["Item"].ToString());
                     // Item 0 marks a contract without items. Its item columns are NULL, so they
                     // are not parsed, and the row keeps only Id and the client.
                     if (c.Item != 0)
                     {
                        c.Servico = dr["Servico"].ToString();
                        c.Descricao = dr["Descricao"].ToString();
                        c.Quantidade = decimal.Parse(dr["Quantidade"].ToString());
                        c.VrUnitario = decimal.Parse(dr["VrUnitario"].ToString());
                        c.Dia = int.Parse(dr["Dia"].ToString());
                        c.CPGCompleta = dr["CPGCompleta"].ToString();
                        c.StatusNome = dr["StatusNome"].ToString();
                        // A never-billed item carries the current date from getdate(), not the
                        // 1900-01-01 placeholder used by Ler.
                        c.UltFaturamento = DateTime.Parse(dr["UltFaturamento"].ToString());
                        c.ProdutoLocado = dr["ProdutoLocado"].ToString();
                        c.ProdutoLocadoNome = dr["ProdutoLocadoNome"].ToString();
                        // The contract's end date is read only for rows with an item, so a
                        // contract without items leaves FimVigencia at its default.
                        c.FimVigencia = DateTime.Parse(dr["FimVigencia"].ToString());
                        c.Tipo = dr["Tipo"].ToString();
                        c.Texto = dr["Texto"].ToString();
                     }
                     lista.Add(c);
                  }
               }

               // The array takes its size from the rows read, so zero matches give an empty array.
               array = new ContratoPainelItem[lista.Count];

               for (int i = 0; i < lista.Count; i++)
               {
                  array[i] = lista[i];
               }
            }
         }
         catch (Exception ex)
         {
            throw new Exception("ContratoDAL - Falha na busca de painel de contratos.\n" + ex.Message);
         }

         // Rows keep the order of Contratos.Numero, with a contract's items next to each other in
         // the order the database returns them.
         return array;
      }
   }
}
