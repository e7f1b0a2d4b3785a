/*
 * Loads one order, identified by pedido.Id, into the Pedido object the caller passes in, and runs
 * every query it issues itself on the single SqlCommand it is given. Ler first reads the header
 * row and then resolves the header's related records through the other DAL classes. Next it
 * branches on Fato to fill the agent: a client/supplier for 'SAI' and 'ENT', a branch for 'STF',
 * and a cost centre for 'SIN'. It then reads installments, deductions, expenses, items, item taxes
 * and item pieces, and calls Totalizacao last. Each stage clears the parameters, rebinds @Numero
 * and closes its reader before the next stage or a nested DAL call reuses the command. It returns
 * an empty string on success or a message when no header row exists, and it rethrows any failure
 * as a new Exception whose message names the stage that failed.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Financeiro;
using Persistencia.Base;
using Persistencia.Comercial;
namespace Persistencia.Cadastro
{
    public partial class PedidoDAL : PersistenciaBase<Modelo.Cadastro.Pedido> 
    {

        /// <summary>
        /// Fills pedido in place and signals a missing order by its return value, not by throwing:
        /// the result is empty on success, or a 'Não existe pedido' message when the header query
        /// finds no row. ExecuteReader needs the command's connection to be open already; this
        /// method only replaces CommandText and Parameters. Callers must check the returned string,
        /// because on the missing-order path nothing past the header is loaded.
        /// </summary>
        public static string Ler(Modelo.Cadastro.Pedido pedido, SqlCommand command)
        {

            // m is never reassigned, so the successful path always returns an empty string; q
            // holds the SQL text of whichever stage is about to run.
            string m = "";
            string q = "";

            // The outer try catches the exceptions each stage throws and wraps them once more. A
            // caller therefore sees 'Falha na leitura de pedido.' followed by the stage's own
            // message, for example 'Falha na leitura de item de pedido.', and then the original
            // text. Only the message text travels; the caught exception object is not attached as
            // an inner exception.
            try
            {
                // Header stage: a failure in the query, in any Parse call or in any of the nested
                // DAL reads is reported as 'cabeçalho'.
                try
                {
                    // top 1 combined with an equality on Numero returns at most one row. The CASE
                    // columns turn single-letter codes into the listed display labels, and unknown
                    // codes fall through as the raw value. ReadUncommitted is a SQL Server table
                    // hint that reads without waiting for locks, so rows written by another open
                    // transaction can be seen. LiberacaoData is coalesced to 1900-01-01 so
                    // DateTime.Parse always receives a date, and CodMunicPrestServ is coalesced to
                    // an empty string.
                    q = " select top 1   " +
                    "\r" +
                    "\n      Pedidos.Numero,   " +
                    "\r" +
                    "\n      Pedidos.NumeroInterno,   " +
                    "\r" +
                    "\n      Pedidos.NumeroExterno,   " +
                    "\r" +
                    "\n      Pedidos.Fato,   " +
                    "\r" +
                    "\n      case   " +
                    "\r" +
                    "\n        when Pedidos.Fato = 'SAI' then 'Saída'   " +
                    "\r" +
                    "\n        when Pedidos.Fato = 'SIN' then 'Interno'   " +
                    "\r" +
                    "\n        when Pedidos.Fato = 'STF' then 'Transferência'   " +
                    "\r" +
                    "\n        when Pedidos.Fato = 'ENT' then 'Entrada'   " +
                    "\r" +
                    "\n        else Pedidos.Fato   " +
                    "\r" +
                    "\n      end as FatoNome,   " +
                    "\r" +
                    "\n      Pedidos.Filial,   " +
                    "\r" +
                    "\n      Pedidos.Tipo,   " +
                    "\r" +
                    "\n      case   " +
                    "\r" +
                    "\n        when Pedidos.Tipo = 'N' then 'Normal'   " +
                    "\r" +
                    "\n        when Pedidos.Tipo = 'C' then 'Orçamento'   " +
                    "\r" +
                    "\n        when Pedidos.Tipo = 'B' then 'BackOrder'   " +
                    "\r" +
                    "\n        else Pedidos.Tipo   " +
                    "\r" +
                    "\n      end as TipoNome,   " +
                    "\r" +
                    "\n      Pedidos.Operacao, " +
                    "\r" +
                    "\n      Pedidos.Data,   " +
                    "\r" +
                    "\n      Pedidos.DataPrevEntrega,   " +
                    "\r" +
                    "\n      Pedidos.Status,   " +
                    "\r" +
                    "\n      case   " +
                    "\r" +
                    "\n        when Pedidos.Status = 'A' then 'Aberto'   " +
                    "\r" +
                    "\n        when Pedidos.Status = 'F' then 'Fechado'   " +
                    "\r" +
                    "\n        else Pedidos.Status   " +
                    "\r" +
                    "\n      end as StatusNome,   " +
                    "\r" +
                    "\n      Pedidos.CPG, " +
                    "\r" +
                    "\n      Pedidos.Transportadora, " +
                    "\r" +
                    "\n      Pedidos.TextoFiscal,   " +
                    "\r" +
                    "\n      Pedidos.Valor,   " +
                    "\r" +
                    "\n      Pedidos.Liberacao,   " +
                    "\r" +
                    "\n      case   " +
                    "\r" +
                    "\n        when Pedidos.Liberacao = 'L' then 'Liberado'   " +
                    "\r" +
                    "\n        when Pedidos.Liberacao = 'P' then 'Pendente'   " +
                    "\r" +
                    "\n        when Pedidos.Liberacao = 'N' then 'Não Liberado'   " +
                    "\r" +
                    "\n        else Pedidos.Liberacao " +
                    "\r" +
                    "\n      end as LiberacaoNome,   " +
                    "\r" +
                    "\n      Pedidos.LiberacaoMotivo,   " +
                    "\r" +
                    "\n      case   " +
                    "\r" +
                    "\n        when Pedidos.LiberacaoMotivo = 'L' then 'Liberado'   " +
                    "\r" +
                    "\n        when Pedidos.LiberacaoMotivo = 'P' then 'Preço'   " +
                    "\r" +
                    "\n        when Pedidos.LiberacaoMotivo = 'C' then 'Credito'   " +
                    "\r" +
                    "\n        when Pedidos.LiberacaoMotivo = 'M' then 'Mínimo'   " +
                    "\r" +
                    "\n        when Pedidos.LiberacaoMotivo = 'D' then 'Disponibilidade'   " +
                    "\r" +
                    "\n        when Pedidos.LiberacaoMotivo = '+' then 'Vários'   " +
                    "\r" +
                    "\n        when Pedidos.LiberacaoMotivo = 'N' then 'Não Liberado'   " +
                    "\r" +
                    "\n      else Pedidos.LiberacaoMotivo   " +
                    "\r" +
                    "\n      end as LiberacaoMotivoNome,   " +
                    "\r" +
                    "\n      Pedidos.LiberacaoUsuario,   " +
                    "\r" +
                    "\n      coalesce(Pedidos.LiberacaoData, '1900-01-01') as LiberacaoData,   " +
                    "\r" +
                    "\n      Pedidos.Destinacao,   " +
                    "\r" +
                    "\n      case   " +
                    "\r" +
                    "\n        when Pedidos.Destinacao = 'C' then 'Consumo'   " +
                    "\r" +
                    "\n        when Pedidos.Destinacao = 'R' then 'Revenda'   " +
                    "\r" +
                    "\n        when Pedidos.Destinacao = 'I' then 'Industrialização'   " +
                    "\r" +
                    "\n        when Pedidos.Destinacao = 'A' then 'Ativo'   " +
                    "\r" +
                    "\n        else Pedidos.Destinacao   " +
                    "\r" +
                    "\n      end as DestinacaoNome,   " +
                    "\r" +
                    "\n      Pedidos.Natureza,   " +
                    "\r" +
                    "\n      Pedidos.Desconto,   " +
                    "\r" +
                    "\n      Pedidos.Deducoes,   " +
                    "\r" +
                    "\n      Pedidos.DespesaDentro,   " +
                    "\r" +
                    "\n      Pedidos.DespesaFora,   " +
                    "\r" +
                    "\n      Pedidos.Razao,   " +
                    "\r" +
                    "\n      Pedidos.Tic,   " +
                    "\r" +
                    "\n      Pedidos.HorarioEntrega,   " +
                    "\r" +
                    "\n      coalesce(Pedidos.CodMunicPrestServ, '') as CodMunicPrestServ,   " +
                    "\r" +
                    "\n      Pedidos.SubstitutoTributario,   " +
                    "\r" +
                    "\n      Pedidos.Observacao,   " +
                    "\r" +
                    "\n      Pedidos.Posicao,   " +
                    "\r" +
                    "\n      Pedidos.Qualidade,   " +
                    "\r" +
                    "\n      Pedidos.DespesaComercial,   " +
                    "\r" +
                    "\n      Pedidos.CCusto,   " +
                    "\r" +
                    "\n      Pedidos.Origem,   " +
                    "\r" +
                    "\n      Pedidos.CiFob  " +
                    "\r" +
                    "\n from Pedidos   (ReadUncommitted)" + "\r\n" +
                    "where Pedidos.Numero = @Numero  ";

                    // The same command object carries every query in this method and is handed to
                    // the nested DAL calls, so parameters are cleared first and only this query's
                    // @Numero is attached when it executes.
                    command.CommandText = q;
                    command.Parameters.Clear();
                    // pedido.Id is the only input used to locate the order; Fato and every other
                    // header field are overwritten from the row.
                    command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                    // The using block disposes the reader before FilialDAL.Ler and the other
                    // nested reads run on the same command. A connection allows only one open
                    // reader unless multiple active result sets are enabled.
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        // s records whether the single possible row was found, because the while
                        // loop gives no other signal once it ends.
                        bool s = false;
                        while (dr.Read())
                        {
                            s = true;
                            // Every column is read through ToString, so a database NULL becomes an
                            // empty string. Text fields then hold '', while the int, decimal and
                            // DateTime fields throw inside Parse and send control to the
                            // 'cabeçalho' catch. Trim strips the padding of fixed-width char
                            // columns.
                            pedido.Id = int.Parse(dr["Numero"].ToString().Trim());
                            pedido.NumeroInterno = dr["NumeroInterno"].ToString().Trim();
                            pedido.NumeroExterno = dr["NumeroExterno"].ToString().Trim();
                            pedido.Fato = dr["Fato"].ToString().Trim();
                            pedido.FatoNome = dr["FatoNome"].ToString().Trim();
                            // Only the codes or ids of the related records (Filial, Operacao, CPG,
                            // Transportadora, Natureza, Posicao, CCusto) are set here. Their
                            // remaining fields are filled by the DAL calls that run after the
                            // reader closes.
                            pedido.Filial.Codigo = dr["Filial"].ToString().Trim();
                            pedido.TipoPedido = dr["Tipo"].ToString().Trim();
                            pedido.Operacao.Id = dr["Operacao"].ToString().Trim();
                            // DateTime.Parse and decimal.Parse turn the provider value's ToString
                            // text back into a value; both the ToString and the Parse use the
                            // current culture.
                            pedido.DataPedido = DateTime.Parse(dr["Data"].ToString());
                            pedido.DataPrevEntrega = DateTime.Parse(dr["DataPrevEntrega"].ToString());
                            pedido.Status = dr["Status"].ToString().Trim();
                            pedido.StatusNome = dr["StatusNome"].ToString().Trim();
                            pedido.CPG.Codigo = dr["CPG"].ToString().Trim();
                            pedido.Transportadora.Codigo = dr["Transportadora"].ToString().Trim();
                            pedido.TextoFiscal = dr["TextoFiscal"].ToString().Trim();
                            pedido.Valor = decimal.Parse(dr["Valor"].ToString());
                            pedido.Liberacao = dr["Liberacao"].ToString().Trim();
                            pedido.LiberacaoNome = dr["LiberacaoNome"].ToString().Trim();
                            pedido.LiberacaoMotivo = dr["LiberacaoMotivo"].ToString().Trim();
                            pedido.LiberacaoMotivoNome = dr["LiberacaoMotivoNome"].ToString().Trim();
                            pedido.LiberacaoUsuario = dr["LiberacaoUsuario"].ToString().Trim();
                            pedido.LiberacaoData = DateTime.Parse(dr["LiberacaoData"].ToString());
                            pedido.Destinacao = dr["Destinacao"].ToString().Trim();
                            pedido.DestinacaoNome = dr["DestinacaoNome"].ToString().Trim();
                            pedido.Natureza.Id = dr["Natureza"].ToString().Trim();
                            pedido.Desconto = decimal.Parse(dr["Desconto"].ToString());
                            pedido.VrDeducoes = decimal.Parse(dr["Deducoes"].ToString());
                            pedido.VrDespesaDentro = decimal.Parse(dr["DespesaDentro"].ToString());
                            pedido.VrDespesaFora = decimal.Parse(dr["DespesaFora"].ToString());
                            pedido.Razao = decimal.Parse(dr["Razao"].ToString());
                            pedido.Tic = dr["Tic"].ToString().Trim();
                            pedido.HorarioEntrega = dr["HorarioEntrega"].ToString().Trim();
                            pedido.CodMunicipioPrestServ = dr["CodMunicPrestServ"].ToString().Trim();
                            pedido.SubstitutoTributario = dr["SubstitutoTributario"].ToString().Trim();
                            pedido.Observacao = dr["Observacao"].ToString().Trim();
                            pedido.Posicao.Id = dr["Posicao"].ToString().Trim();
                            pedido.Qualidade = decimal.Parse(dr["Qualidade"].ToString());
                            pedido.DespesaComercial = decimal.Parse(dr["DespesaComercial"].ToString());
                            // The cost-centre code is stored twice: as the plain CodCCusto string
                            // and on the CCusto object, which CCustoDAL.Ler fills later in this
                            // stage.
                            pedido.CodCCusto = dr["CCusto"].ToString().Trim();
                            pedido.CCusto.Codigo = pedido.CodCCusto;
                            pedido.Origem = dr["Origem"].ToString().Trim();
                            // The SELECT names this column CiFob, but the lookup by 'Cifob' still
                            // resolves because SqlDataReader falls back to a case-insensitive name
                            // match.
                            pedido.CifFob = dr["Cifob"].ToString().Trim();

                            // The header status is reduced to the two known codes: any value other
                            // than 'A' or 'F', including the empty string a NULL produces, is
                            // stored as 'F'.
                            if (pedido.Status != "A" && pedido.Status != "F")
                            {
                                pedido.Status = "F";
                            }
                        }

                        // With no header row the method returns before any nested read or detail
                        // stage runs, so pedido keeps only the values it arrived with. The message
                        // is built from pedido.Id and pedido.Fato as the caller set them.
                        if (!s)
                        {
                            return "Não existe pedido " + pedido.Id.ToString() + " " + pedido.Id.ToString() + pedido.Fato;
                        }
                    }

                    // These lookups run only after the header reader is closed. Each one receives
                    // the same command object, so every later stage sets CommandText and the
                    // parameters again instead of relying on what the command held. CPG.Tipo,
                    // loaded here, later decides how the payment-term name is built.
                    FilialDAL.Ler(pedido.Filial, command);
                    OperacaoDAL.Ler(pedido.Operacao, command);
                    CPGDAL.Ler(pedido.CPG, command);
                    NaturezaDAL.Ler(pedido.Natureza, command);
                    TransportadoraDAL.Ler(pedido.Transportadora, command);
                    PedidoPosicaoDAL.Ler(pedido.Posicao, command);
                    CCustoDAL.Ler(pedido.CCusto, command);
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na leitura de cabeçalho de pedido. \n" + ex.Message);
                }

                // Agent stage for Fato 'SAI' and 'ENT' (labelled Saída and Entrada by the header
                // query). Exceptions here, including those from the inner secondary-address try,
                // are reported as 'clifor'.
                try
                {
                    if (pedido.Fato == "SAI" || pedido.Fato == "ENT")
                    {
                        // cliFor starts blank and receives only its code from PedidosClifor;
                        // CliforDAL.Ler fills the rest before cliFor is wrapped in an Agente.
                        Modelo.Cadastro.CliFor cliFor = new Modelo.Cadastro.CliFor();

                        // This query has no top 1. If several PedidosClifor rows share the order
                        // number, the loop overwrites the fields with each row in turn, and the
                        // last row read wins. Variante is coalesced to an empty string, which the
                        // blank check further down treats as having no secondary address.
                        q = "select " +
                        "\r" +
                        "\n      Clifor, " +
                        "\r" +
                        "\n      coalesce (Variante, '') as Variante," + "\r\n" +
                        "      Vendedor, " +
                        "\r" +
                        "\n      Intermediador," + "\r\n" +
                        "      Logradouro," + "\r\n" +
                        "      Numero," + "\r\n" +
                        "      Complemento," + "\r\n" +
                        "      Bairro," + "\r\n" +
                        "      Cidade," + "\r\n" +
                        "      CEP," + "\r\n" +
                        "      Estado," + "\r\n" +
                        "      Pais," + "\r\n" +
                        "      PontoReferencia," + "\r\n" +
                        "      Distrito," + "\r\n" +
                        "      CodigoMunicipio," + "\r\n" +
                        "      HorarioEntrega," + "\r\n" +
                        "      Contato," + "\r\n" +
                        "      Telefone," + "\r\n" +
                        "      TaxaEntrega," + "\r\n" +
                        "      Rota" + "\r\n" +
                        " from PedidosClifor  (ReadUncommitted)" + "\r\n" +
                        "where Pedido = @Numero ";

                        command.CommandText = q;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                        // When no row exists the loop body never runs. cliFor.Codigo, the vendor
                        // and the delivery address then keep the values their constructors gave
                        // them, and the lookups after the loop still run with those values.
                        using (SqlDataReader dr = command.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                cliFor.Codigo = dr["Clifor"].ToString().Trim();
                                pedido.Vendedor.Codigo = dr["Vendedor"].ToString().Trim();
                                pedido.CodIntermediador = dr["Intermediador"].ToString().Trim();
                                pedido.Variante = dr["Variante"].ToString().Trim();
                                pedido.EnderecoEntrega.Logradouro = dr["Logradouro"].ToString().Trim();
                                // Numero is parsed as an int with no NULL default, so a NULL or
                                // non-numeric street number throws and fails the whole 'clifor'
                                // stage.
                                pedido.EnderecoEntrega.Numero = int.Parse(dr["Numero"].ToString());
                                pedido.EnderecoEntrega.Complemento = dr["Complemento"].ToString().Trim();
                                pedido.EnderecoEntrega.Bairro = dr["Bairro"].ToString().Trim();
                                pedido.EnderecoEntrega.Cidade = dr["Cidade"].ToString().Trim();
                                pedido.EnderecoEntrega.CEP = dr["CEP"].ToString().Trim();
                                pedido.EnderecoEntrega.Estado = dr["Estado"].ToString().Trim();
                                pedido.EnderecoEntrega.Pais = dr["Pais"].ToString().Trim();
                                pedido.EnderecoEntrega.PontoReferencia = dr["PontoReferencia"].ToString().Trim();
                                pedido.EnderecoEntrega.Distrito = dr["Distrito"].ToString().Trim();
                                pedido.EnderecoEntrega.CodigoMunicipio = dr["CodigoMunicipio"].ToString().Trim();
                                pedido.EnderecoEntrega.HorarioEntrega = dr["HorarioEntrega"].ToString().Trim();
                                pedido.EnderecoEntrega.Contato = dr["Contato"].ToString().Trim();
                                pedido.EnderecoEntrega.Telefone = dr["Telefone"].ToString().Trim();
                                pedido.EnderecoEntrega.TaxaEntrega = decimal.Parse(dr["TaxaEntrega"].ToString());
                                // RotaDAL.Ler, after the loop, resolves the route from this id.
                                pedido.EnderecoEntrega.Rota.Id = dr["Rota"].ToString();
                            }
                        }

                        // CliforDAL.Ler runs after the reader is disposed because it is given the
                        // same command. VendedorDAL.Ler and RotaDAL.Ler are called without the
                        // command.
                        CliforDAL.Ler(cliFor, command);

                        // Every item later copies the vendor loaded here into its CodVendedor,
                        // NomeVendedor and TipoVendedor, so this stage has to run before the item
                        // stage.
                        VendedorDAL.Ler(pedido.Vendedor);

                        RotaDAL.Ler(pedido.EnderecoEntrega.Rota);
                        // Agente wraps the filled cliFor, and its Codigo is copied into
                        // CodAgenteOriginal at the end of the method.
                        pedido.Agente = new Agente(cliFor);

                        // A non-blank Variante selects a secondary address for the client. A
                        // blank, null or whitespace-only Variante leaves Secundario null.
                        if (!Modelo._Util.Util.StringVaziaNulaEmBranco(pedido.Variante))
                        {
                            try
                            {
                                // The address object is built from the variant code and passed to
                                // LerSecundario together with the client code. A non-blank return
                                // string is copied into both Logradouro and Complemento, and Tipo
                                // and Classe are set to 'X'. A blank return keeps the object
                                // exactly as LerSecundario left it.
                                Modelo.Cadastro.CliforEndereco secundario = new CliforEndereco(pedido.Variante);
                                string sx = CliforDAL.LerSecundario(cliFor.Codigo, secundario);
                                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(sx))
                                {
                                    pedido.Secundario = secundario;
                                    pedido.Secundario.Logradouro = sx;
                                    pedido.Secundario.Complemento = sx;
                                    pedido.Secundario.Tipo = "X";
                                    pedido.Secundario.Classe = "X";
                                }
                                else pedido.Secundario = secundario;
                            }
                            catch (Exception ex)
                            {
                                // This message is wrapped again by the 'clifor' catch and then by
                                // the outer catch, so three prefixes end up in front of the
                                // original text.
                                throw new Exception("PedidoDAL - Falha na leitura do endereço de entrega do pedido. \n" + ex.Message);
                            }
                        }
                        else pedido.Secundario = null;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na leitura de clifor de pedido. \n" + ex.Message);
                }


                try
                {
                    // Agent stage for Fato 'STF' (labelled Transferência): the agent is the branch
                    // recorded in PedidosTransferencias, and the delivery address becomes that
                    // branch's address.
                    if (pedido.Fato == "STF")
                    {
                        Modelo.Cadastro.Filial f = new Filial();

                        // Without top 1, several PedidosTransferencias rows leave f holding the
                        // values of the last row read, as in the client stage.
                        q = "";
                        q += "  select ";
                        q += "       PedidosTransferencias.Filial,   ";
                        q += "       PedidosTransferencias.Rota   ";
                        q += "  from PedidosTransferencias  (ReadUncommitted) ";
                        q += " where PedidosTransferencias.Pedido = @Numero ";

                        command.CommandText = q;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                        using (SqlDataReader dr = command.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                f.Codigo = dr["Filial"].ToString().Trim();
                                f.Endereco.Rota.Id = dr["Rota"].ToString().Trim();
                            }
                        }

                        // FilialDAL.Ler needs the reader closed first because it uses the same
                        // command.
                        FilialDAL.Ler(f, command);

                        // The delivery address is taken from the branch object after FilialDAL.Ler
                        // has run, and RotaDAL.Ler then resolves the route on that address.
                        pedido.EnderecoEntrega = f.Endereco;
                        RotaDAL.Ler(pedido.EnderecoEntrega.Rota);
                        pedido.Agente = new Agente(f);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na leitura de transferência de pedido. \n" + ex.Message);
                }


                try
                {
                    // Agent stage for Fato 'SIN' (labelled Interno): the agent is a cost centre,
                    // and the production-phase fields come from PedidosInternos.
                    if (pedido.Fato == "SIN")
                    {
                        Modelo.Cadastro.CCusto ccusto = new CCusto();

                        // SeqFase is coalesced to 0, and when it is NULL, CodFase becomes '' and
                        // IdOS becomes '0', so int.Parse sees a number. When SeqFase is set, both
                        // values come from a matching PcpOSFases row. If no such row exists, the
                        // subquery yields NULL, IdOS reads as an empty string, and int.Parse
                        // throws, failing the 'interno' stage. TipoProducao defaults to 'NEN'.
                        q = "select " +
                        "\r" +
                        "\n      PedidosInternos.CCusto, " +
                        "\r" +
                        "\n      coalesce(PedidosInternos.SeqFase, 0) as SeqFase, " +
                        "\r" +
                        "\n      case " +
                        "\r" +
                        "\n          when PedidosInternos.SeqFase is null then ''" +
                        "\r" +
                        "\n          else (select top 1 Codigo from PcpOSFases where Seq = PedidosInternos.SeqFase)" +
                        "\r" +
                        "\n      end as CodFase, " +
                        "\r" +
                        "\n      case " +
                        "\r" +
                        "\n          when PedidosInternos.SeqFase is null then '0'" +
                        "\r" +
                        "\n          else (select top 1 OS from PcpOSFases where Seq = PedidosInternos.SeqFase)" +
                        "\r" +
                        "\n      end as IdOS, " +
                        "\r" +
                        "\n      coalesce(PedidosInternos.PedidoSC, '') as PedidoSC, " +
                        "\r" +
                        "\n      coalesce(PedidosInternos.TipoProducao, 'NEN') as TipoProducao " +
                        "\r" +
                        "\n from PedidosInternos  (ReadUncommitted)" + "\r\n" +
                        "where PedidosInternos.Pedido = @Numero ";

                        command.CommandText = q;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                        using (SqlDataReader dr = command.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                ccusto.Codigo = dr["CCusto"].ToString().Trim();
                                pedido.Agente = new Agente(ccusto);
                                // CodCCusto is overwritten with the internal order's cost centre,
                                // while pedido.CCusto still holds the header's cost centre loaded
                                // earlier.
                                pedido.CodCCusto = dr["CCusto"].ToString().Trim();
                                pedido.SeqFase = int.Parse(dr["SeqFase"].ToString().Trim());
                                pedido.CodFase = dr["CodFase"].ToString().Trim();
                                pedido.IdOS = int.Parse(dr["IdOS"].ToString().Trim());
                                pedido.TipoProducao = dr["TipoProducao"].ToString().Trim();
                            }
                        }

                        // CCustoDAL.Ler fills ccusto after the reader closes, and the Agente built
                        // next wraps the loaded cost centre.
                        CCustoDAL.Ler(ccusto, command);

                        pedido.Agente = new Agente(ccusto);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na leitura de interno de pedido. \n" + ex.Message);
                }

                // Installments are cleared before the try, so a failed or empty query never leaves
                // rows from an earlier load of the same object in the list.
                pedido.Parcelas.Clear();
                try
                {
                    // The inner joins on Naturezas, Especies and Carteiras drop any installment
                    // whose Natureza, Especie or Carteira code has no matching row. Such an
                    // installment is therefore left out of valorTotal and the percentage split as
                    // well. Optional columns are coalesced to '' or 0 so the Parse calls never see
                    // NULL.
                    q = "";
                    q += " select ";
                    q += "  Parc.Parcela, ";
                    q += "  Parc.DataVenc, ";
                    q += "  Parc.Valor, ";
                    q += "  Parc.Natureza ,";
                    q += "  Nat.Nome NomeNat,";
                    q += "  Parc.Carteira , ";
                    q += "  Cart.Nome NomeCart, ";
                    q += "  Parc.Especie , ";
                    q += "  Esp.Nome NomeEsp, ";
                    q += "  Parc.DescIncond, ";
                    q += "  Parc.Situacao, ";
                    q += "  case ";
                    q += "    when Parc.Situacao = 'A' then 'Aberta' ";
                    q += "    when Parc.Situacao = 'L' then 'Liquidada' ";
                    q += "    else Parc.Situacao ";
                    q += "  end as SituacaoNome, ";
                    q += "  Parc.XComissao, ";
                    q += "  Parc.TaxaPermanencia, ";
                    q += "  Parc.DiasPermanencia, ";
                    q += "  Parc.TaxaAdminist, ";
                    q += "  Parc.VrVariacao, ";
                    q += "  Parc.FormaReajuste, ";
                    q += "  coalesce(Parc.Indice, '') as Indice, ";
                    q += "  coalesce(Parc.VrIndexado, 0) as VrIndexado, ";
                    q += "  coalesce(Parc.VrDespesas, 0) as VrDespesas, ";
                    q += "  coalesce(Parc.PercMulta, 0) as PercMulta ";
                    q += "  from PedidosParcelas Parc ";
                    q += "       inner join Naturezas Nat on Nat.Id = Parc.Natureza";
                    q += "       inner join Especies Esp on Esp.Codigo = Parc.Especie";
                    q += "       inner join Carteiras Cart on Cart.Codigo = Parc.Carteira";
                    q += "  where Parc.Pedido = @Numero ";

                    command.CommandText = q;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        // valorTotal sums the Valor of every installment returned, and it is the
                        // denominator for each installment's Taxa.
                        decimal valorTotal;
                        valorTotal = 0;
                        while (dr.Read())
                        {
                            Conta parcela = new Conta();
                            parcela.Parcela = int.Parse(dr["Parcela"].ToString());
                            parcela.Valor = decimal.Parse(dr["Valor"].ToString());
                            parcela.DataVencimento = DateTime.Parse(dr["DataVenc"].ToString());
                            parcela.Natureza.Id = dr["Natureza"].ToString().Trim();
                            parcela.Natureza.Nome = dr["NomeNat"].ToString().Trim();
                            parcela.CodCarteira = dr["Carteira"].ToString().Trim();
                            parcela.CarteiraNome = dr["NomeCart"].ToString().Trim();
                            parcela.Especie.Codigo = dr["Especie"].ToString().Trim();
                            parcela.Especie.Nome = dr["NomeEsp"].ToString().Trim();
                            parcela.DescIncondicional = decimal.Parse(dr["DescIncond"].ToString());
                            parcela.Situacao = dr["Situacao"].ToString().Trim();
                            parcela.SituacaoNome = dr["SituacaoNome"].ToString().Trim();
                            parcela.XComissao = decimal.Parse(dr["XComissao"].ToString());
                            parcela.PercJuros = decimal.Parse(dr["TaxaPermanencia"].ToString());
                            parcela.DiasPermanencia = decimal.Parse(dr["DiasPermanencia"].ToString());
                            parcela.TaxaAdminist = decimal.Parse(dr["TaxaAdminist"].ToString());
                            parcela.VrVariacao = decimal.Parse(dr["VrVariacao"].ToString());
                            parcela.FormaReajuste = dr["FormaReajuste"].ToString().Trim();
                            parcela.Indice = dr["Indice"].ToString().Trim();
                            parcela.VrIndexado = decimal.Parse(dr["VrIndexado"].ToString());
                            parcela.VrDespesas = decimal.Parse(dr["VrDespesas"].ToString());
                            parcela.PercMulta = decimal.Parse(dr["PercMulta"].ToString());
                            // ValorBruto adds the variation to the stored value: Valor 100 with
                            // VrVariacao 5 gives 105. Only Valor, never ValorBruto, goes into
                            // valorTotal.
                            parcela.ValorBruto = parcela.Valor + parcela.VrVariacao;
                            pedido.Parcelas.Add(parcela);
                            valorTotal = valorTotal + parcela.Valor;
                        }

                        // The split is skipped when the total is zero or negative, which includes
                        // an order with no installments. So whenever it runs, Parcelas[0] exists
                        // and the division has a non-zero denominator.
                        if (valorTotal > 0)
                        {
                            decimal totalTaxa;
                            totalTaxa = 0;
                            foreach (Conta parcela in pedido.Parcelas)
                            {
                                // Each share is a percentage of valorTotal, truncated (not
                                // rounded) to four decimal places by scaling by 10000, truncating
                                // and scaling back. With three installments of 100, 100/300*100 is
                                // 33.3333…, which becomes 33.3333.
                                parcela.Taxa = decimal.Truncate(parcela.Valor / valorTotal * 100 * 10000) / 10000;
                                totalTaxa = totalTaxa + parcela.Taxa;
                            }
                            // Truncation can leave the shares short of 100, and the difference is
                            // moved onto the first installment. In the example the shares sum to
                            // 99.9999, so the first becomes 33.3334 and the total is exactly 100.
                            // A sum above 100 is corrected on the first installment the same way.
                            if (totalTaxa > 100) pedido.Parcelas[0].Taxa = pedido.Parcelas[0].Taxa - (totalTaxa - 100);
                            if (totalTaxa < 100) pedido.Parcelas[0].Taxa = pedido.Parcelas[0].Taxa + (100 - totalTaxa);
                        }
                    }

                    // For a payment term whose Tipo is 'E', the term's display name is rebuilt
                    // from the installments. Each due date minus DataPedido, in whole days (the
                    // int cast drops fractions toward zero), is joined with '/'. Due dates 30 and
                    // 60 days after the order give '30/60 dias'; with no installments the name is
                    // just ' dias'.
                    if (pedido.CPG.Tipo == "E")
                    {
                        pedido.CPG.Nome = "";

                        for (int i = 0; i < pedido.Parcelas.Count; i++)
                        {
                            TimeSpan ts = pedido.Parcelas[i].DataVencimento.Subtract(pedido.DataPedido);
                            int dias = (int)ts.TotalDays;

                            if (i == 0)
                            {
                                pedido.CPG.Nome += dias.ToString();
                            }

                            if (i > 0)
                            {
                                pedido.CPG.Nome += "/" + dias.ToString();

                            }
                        }
                        pedido.CPG.Nome += " dias";
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na leitura de parcelas de pedido. \n" + ex.Message);
                }

                try
                {
                    // The list is cleared inside the try, and rows are added one at a time, so a
                    // failure mid-read leaves it holding the deductions read so far.
                    pedido.Deducoes.Clear();
                    q = "";
                    q += "  select ";
                    q += "  Tipo, ";
                    q += "  Valor, ";
                    q += "  Operacao, ";
                    q += "  Base, ";
                    q += "  Aliquota, ";
                    q += "  TipoReceita ";
                    // Each PedidosDeducoes row becomes one MVDeducao; a NULL in any numeric column
                    // fails its Parse and the whole 'dedução' stage.
                    q += "  from PedidosDeducoes  (ReadUncommitted)";
                    q += "  where PedidosDeducoes.Pedido = @Numero ";

                    command.CommandText = q;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Modelo.Cadastro.MVDeducao deducao = new Modelo.Cadastro.MVDeducao();
                            deducao.Tipo = dr["Tipo"].ToString().Trim();
                            deducao.Operacao = dr["Operacao"].ToString().Trim();
                            deducao.Valor = decimal.Parse(dr["Valor"].ToString());
                            deducao.VrBase = decimal.Parse(dr["Base"].ToString());
                            deducao.Aliquota = decimal.Parse(dr["Aliquota"].ToString());
                            deducao.TipoReceita = dr["TipoReceita"].ToString().Trim();
                            pedido.Deducoes.Add(deducao);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na leitura de dedução de pedido. \n" + ex.Message);
                }

                try
                {
                    pedido.Despesas.Clear();
                    // The inner join on Despesas keeps only expense lines whose code exists there
                    // and supplies Despesas.Tipo as TipoDespesa; Fornecedor is coalesced to an
                    // empty string. This stage converts values with the Util helpers instead of
                    // Parse.
                    q = @"SELECT PedidosDespesas.Codigo,
       PedidosDespesas.Valor,
       PedidosDespesas.FlagDentroFora,
       PedidosDespesas.Texto,
       coalesce(PedidosDespesas.Fornecedor, '') AS Fornecedor,
       PedidosDespesas.FlagComercial,
	   Despesas.Tipo
FROM PedidosDespesas
INNER JOIN Despesas on Despesas.Codigo = PedidosDespesas.Codigo
WHERE PedidosDespesas.Pedido = @Numero";

                    command.CommandText = q;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Modelo.Cadastro.MVDespesa despesa = new Modelo.Cadastro.MVDespesa();
                            despesa.Codigo = Modelo._Util.Util.ConverteParaString(dr["Codigo"]);
                            despesa.Valor = Modelo._Util.Util.ConverteParaDecimal(dr["Valor"]);
                            despesa.FlagDentroFora = Modelo._Util.Util.ConverteParaString(dr["FlagDentroFora"]);
                            despesa.Texto = Modelo._Util.Util.ConverteParaString(dr["Texto"]);
                            despesa.CodFornecedor = Modelo._Util.Util.ConverteParaString(dr["Fornecedor"]);
                            despesa.FlagComercial = Modelo._Util.Util.ConverteParaString(dr["FlagComercial"]);
                            despesa.TipoDespesa = Modelo._Util.Util.ConverteParaString(dr["Tipo"]);
                            pedido.Despesas.Add(despesa);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na leitura de despesa de pedido. \n" + ex.Message);
                }


                try
                {
                    // Items must be in place before the tax and piece stages, because those attach
                    // their rows to items by matching Seq.
                    pedido.Itens.Clear();
                    // The left join on Vendedores keeps items that have no matching vendor. Nota
                    // is the Seq of an MV invoice linked through MVItens.PedidoItem, or 0 when
                    // there is none. NotaCompleta formats the same kind of link as Seq, then
                    // series and number in brackets: Seq 123, Serie 1 and Numero 456 give '123 [1
                    // 456]', or '' when there is no link. LiberacaoData is coalesced to 1900-01-01
                    // as in the header.
                    q = " select " +
                    "\r" +
                    "\n       PedidosItens.Seq,  " +
                    "\r" +
                    "\n       PedidosItens.Pedido,  " +
                    "\r" +
                    "\n       PedidosItens.Item,  " +
                    "\r" +
                    "\n       PedidosItens.Produto,  " +
                    "\r" +
                    "\n       PedidosItens.CodAlternativo,  " +
                    "\r" +
                    "\n       PedidosItens.Nome,  " +
                    "\r" +
                    "\n       PedidosItens.Unidade,  " +
                    "\r" +
                    "\n       PedidosItens.Proporcao,  " +
                    "\r" +
                    "\n       PedidosItens.DataPrevEntrega,  " +
                    "\r" +
                    "\n       PedidosItens.Status,  " +
                    "\r" +
                    "\n       case  " +
                    "\r" +
                    "\n         when PedidosItens.Status = 'F' then 'Fechado'  " +
                    "\r" +
                    "\n         when PedidosItens.Status = 'A' then 'Aberto'  " +
                    "\r" +
                    "\n         else PedidosItens.Status  " +
                    "\r" +
                    "\n       end as StatusNome, " +
                    "\r" +
                    "\n       PedidosItens.QPedida, " +
                    "\r" +
                    "\n       PedidosItens.QExpedida, " +
                    "\r" +
                    "\n       PedidosItens.QFaturada, " +
                    "\r" +
                    "\n       PedidosItens.QCancelada, " +
                    "\r" +
                    "\n       PedidosItens.QReal, " +
                    "\r" +
                    "\n       PedidosItens.MotivoCancelamento, " +
                    "\r" +
                    "\n       PedidosItens.PrecoUnit,  " +
                    "\r" +
                    "\n       PedidosItens.PrecoUnitTab,  " +
                    "\r" +
                    "\n       PedidosItens.PrecoUnitTabMin,  " +
                    "\r" +
                    "\n       PedidosItens.PrecoUnitTabMax,  " +
                    "\r" +
                    "\n       PedidosItens.VrNeutralizado,\r\n" +
                    "\n       PedidosItens.Bonificacao,  " +
                    "\r" +
                    "\n       PedidosItens.Valor,  " +
                    "\r" +
                    "\n       PedidosItens.Liberacao,  " +
                    "\r" +
                    "\n       PedidosItens.LiberacaoUsuario,  " +
                    "\r" +
                    "\n       coalesce(PedidosItens.LiberacaoData, '1900-01-01') as LiberacaoData, " +
                    "\r" +
                    "\n       PedidosItens.CFOP,  " +
                    "\r" +
                    "\n       PedidosItens.CCT,\r\n" +
                    "       PedidosItens.Destinacao,  " +
                    "\r" +
                    "\n       PedidosItens.Propriedade,  " +
                    "\r" +
                    "\n       PedidosItens.Desconto,  " +
                    "\r" +
                    "\n       PedidosItens.DescontoPartePerc,  " +
                    "\r" +
                    "\n       PedidosItens.DescontoParteValor,  " +
                    "\r" +
                    "\n       PedidosItens.DescontoCred,  " +
                    "\r" +
                    "\n       PedidosItens.Ordem,  " +
                    "\r" +
                    "\n       PedidosItens.Vendedor,  " +
                    "\r" +
                    "\n       coalesce(Vendedores.Nome, '') as VendedorNome, " +
                    "\r" +
                    "\n       coalesce(Vendedores.Tipo, '') as VendedorTipo, " +
                    "\r" +
                    "\n       PedidosItens.NomeExtra,  " +
                    "\r" +
                    "\n       PedidosItens.Custo,  " +
                    "\r" +
                    "\n       PedidosItens.CustoVenda,  " +
                    "\r" +
                    "\n       PedidosItens.CustoMedio,  " +
                    "\r" +
                    "\n       PedidosItens.Qualidade,  " +
                    "\r" +
                    "\n       PedidosItens.Texto,  " +
                    "\r" +
                    "\n       PedidosItens.Tipo,  " +
                    "\r" +
                    "\n       case   " +
                    "\r" +
                    "\n         when PedidosItens.Tipo = 'N' then 'Normal'   " +
                    "\r" +
                    "\n         when PedidosItens.Tipo = 'C' then 'Orçamento'   " +
                    "\r" +
                    "\n         when PedidosItens.Tipo = 'B' then 'BackOrder'   " +
                    "\r" +
                    "\n         else PedidosItens.Tipo   " +
                    "\r" +
                    "\n       end as TipoNome,   " +
                    "\r" +
                    "\n       PedidosItens.CodigoExternoProduto,  " +
                    "\r" +
                    "\n       PedidosItens.Cest,  " +
                    "\r" +
                    "\n       coalesce((select top 1 MV.Seq " +
                    "\r" +
                    "\n                   from MV (ReadUncommitted), MVItens (ReadUncommitted) " +
                    "\r" +
                    "\n                  where MVItens.PedidoItem = PedidosItens.Seq " +
                    "\r" +
                    "\n                    and MV.Seq = MVItens.SeqNota), 0) as Nota, " +
                    "\r" +
                    "\n       coalesce((select top 1 (trim(convert(char(8), MV.Seq)) + ' [' + trim(MV.Serie) + ' ' + trim(convert(char(6), MV.Numero)) + ']') " +
                    "\r" +
                    "\n                   from MV (ReadUncommitted), MVItens (ReadUncommitted) " +
                    "\r" +
                    "\n                  where MVItens.PedidoItem = PedidosItens.Seq " +
                    "\r" +
                    "\n                    and MV.Seq = MVItens.SeqNota), '') as NotaCompleta, " +
                    "\r" +
                    "\n       PedidosItens.NumeroExterno,\r\n" +
                    "       PedidosItens.FormaEntrega" +
                    "\n  from PedidosItens (ReadUncommitted)" +
                    "\r" +
                    "\n       left join Vendedores (ReadUncommitted)" +
                    "\r" +
                    "\n        on PedidosItens.Vendedor = Vendedores.Codigo " +
                    "\r" +
                    "\n where Pedido = @Numero";

                    command.CommandText = q;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Modelo.Cadastro.PedidoItem item = new Modelo.Cadastro.PedidoItem();
                            // As in the header, a NULL read through ToString and Parse fails the
                            // 'item' stage; Texto, Tipo and TipoNome are stored without Trim.
                            item.Seq = int.Parse(dr["Seq"].ToString().Trim());
                            item.Item = int.Parse(dr["Item"].ToString());
                            item.CodAlternativo = dr["CodAlternativo"].ToString().Trim();
                            item.Produto.Codigo = dr["Produto"].ToString().Trim();
                            item.Nome = dr["Nome"].ToString().Trim();
                            item.Unidade = dr["Unidade"].ToString().Trim();
                            item.Proporcao = decimal.Parse(dr["Proporcao"].ToString());
                            item.DataPrevEntrega = DateTime.Parse(dr["DataPrevEntrega"].ToString());
                            item.Status = dr["Status"].ToString().Trim();
                            item.StatusNome = dr["StatusNome"].ToString().Trim();
                            item.QPedida = decimal.Parse(dr["QPedida"].ToString());
                            item.QExpedida = decimal.Parse(dr["QExpedida"].ToString());
                            item.QFaturada = decimal.Parse(dr["QFaturada"].ToString());
                            item.QCancelada = decimal.Parse(dr["QCancelada"].ToString());
                            item.QReal = decimal.Parse(dr["QReal"].ToString());
                            item.CodMotivoCancelamento = dr["MotivoCancelamento"].ToString().Trim();
                            item.VrUnit = decimal.Parse(dr["PrecoUnit"].ToString());
                            item.PrecoUnitTabela = decimal.Parse(dr["PrecoUnitTab"].ToString());
                            item.PrecoUnitTabelaMin = decimal.Parse(dr["PrecoUnitTabMin"].ToString());
                            item.PrecoUnitTabelaMax = decimal.Parse(dr["PrecoUnitTabMax"].ToString());
                            item.VrNeutralizado = decimal.Parse(dr["VrNeutralizado"].ToString());
                            item.Bonificacao = dr["Bonificacao"].ToString().Trim();
                            item.Valor = decimal.Parse(dr["Valor"].ToString());
                            item.Liberacao = dr["Liberacao"].ToString().Trim();
                            item.LiberacaoUsuario = dr["LiberacaoUsuario"].ToString().Trim();
                            item.LiberacaoData = DateTime.Parse(dr["LiberacaoData"].ToString());
                            item.CFOP.Codigo = dr["CFOP"].ToString().Trim();
                            item.CCT.Id = dr["CCT"].ToString().Trim();
                            item.Destinacao = dr["Destinacao"].ToString().Trim();
                            item.Propriedade = dr["Propriedade"].ToString().Trim();
                            item.Desconto = decimal.Parse(dr["Desconto"].ToString());
                            item.DescontoParteValor = decimal.Parse(dr["DescontoParteValor"].ToString());
                            item.DescontoPartePerc = decimal.Parse(dr["DescontoPartePerc"].ToString());
                            item.DescontoCred = decimal.Parse(dr["DescontoCred"].ToString());
                            item.Ordem = decimal.Parse(dr["Ordem"].ToString());
                            // The vendor fields come from the order-level Vendedor, which only the
                            // 'SAI'/'ENT' stage loads. For other Fato values they hold whatever
                            // the Pedido already had.
                            item.CodVendedor = pedido.Vendedor.Codigo;
                            item.NomeVendedor = pedido.Vendedor.Nome;
                            item.TipoVendedor = pedido.Vendedor.Tipo;
                            item.NomeExtra = dr["NomeExtra"].ToString().Trim();
                            item.Custo = decimal.Parse(dr["Custo"].ToString());
                            item.CustoVenda = decimal.Parse(dr["CustoVenda"].ToString());
                            item.CustoMedio = decimal.Parse(dr["CustoMedio"].ToString());
                            item.Qualidade = decimal.Parse(dr["Qualidade"].ToString());
                            item.Texto = dr["Texto"].ToString();
                            item.Tipo = dr["Tipo"].ToString();
                            item.TipoNome = dr["TipoNome"].ToString();
                            item.CodExternoProduto = dr["CodigoExternoProduto"].ToString().Trim();
                            item.Cest = dr["Cest"].ToString().Trim();
                            item.NumeroExterno = dr["NumeroExterno"].ToString().Trim();
                            item.FormaEntrega = dr["FormaEntrega"].ToString().Trim();
                            // FormaEntrega and NotaCompleta are written to the order on every
                            // item, so the order ends up with the last item's values. With no
                            // items, both keep the values pedido already had.
                            pedido.FormaEntrega = dr["FormaEntrega"].ToString().Trim();

                            item.Nota = int.Parse(dr["Nota"].ToString());
                            item.NotaCompleta = dr["NotaCompleta"].ToString();
                            pedido.NotaCompleta = dr["NotaCompleta"].ToString();

                            // The quantity still to deliver is the ordered quantity minus what was
                            // shipped and cancelled, scaled by Proporcao and floored at 0; the
                            // quantity to invoice uses QFaturada the same way. For QPedida 10,
                            // QExpedida 4, QCancelada 1 and Proporcao 2, QAEntregar is (10-4-1)*2
                            // = 10. If 12 had been shipped, the result would be -6 and would
                            // become 0.
                            item.QAEntregar = (item.QPedida - item.QExpedida - item.QCancelada) * item.Proporcao;
                            if (item.QAEntregar < 0)
                            {
                                item.QAEntregar = 0;
                            }

                            item.QAFaturar = (item.QPedida - item.QFaturada - item.QCancelada) * item.Proporcao;
                            if (item.QAFaturar < 0)
                            {
                                item.QAFaturar = 0;
                            }

                            // The table maximum price is capped, so any value above 99999999 is
                            // stored as 99999999.
                            if (item.PrecoUnitTabelaMax > 99999999)
                            {
                                item.PrecoUnitTabelaMax = 99999999;
                            }

                            // Item status gets the same reduction as the header: any value other
                            // than 'A' or 'F' becomes 'F'.
                            if (item.Status != "A" && item.Status != "F")
                            {
                                item.Status = "F";
                            }

                            // When a neutralised amount exists, it is added to the item value and
                            // divided by the ordered quantity. Valor 100 with VrNeutralizado 20
                            // and QPedida 4 gives 120 and a unit figure of 30. A QPedida of 0
                            // makes the decimal division throw and fails the stage. When
                            // VrNeutralizado is 0, both fields keep their defaults.
                            if (item.VrNeutralizado != 0)
                            {
                                item.VrNeutralizadoValor = item.Valor + item.VrNeutralizado;
                                item.VrNeutralizadoPreco = item.VrNeutralizadoValor / item.QPedida;
                            }

                            pedido.Itens.Add(item);
                        }
                    }

                    // Order totals are reset before summing, so loading again into the same object
                    // does not accumulate on top of earlier sums.
                    pedido.PesoBruto = 0;
                    pedido.PesoLiquido = 0;
                    pedido.Volume = 0;

                    // Product and CFOP lookups run in a second loop, after the item reader is
                    // disposed, because ProdutoDAL.Ler uses the same command. Each item's weights
                    // and volume are QReal times the product's per-unit value, passed to
                    // Util.Truncar with 4. The order totals are the sums of those item figures.
                    foreach (Modelo.Cadastro.PedidoItem itemPedido in pedido.Itens)
                    {
                        ProdutoDAL.Ler(itemPedido.Produto, command);
                        CFOPDAL.Ler(itemPedido.CFOP);
                        itemPedido.PesoBruto = Modelo._Util.Util.Truncar(itemPedido.QReal * itemPedido.Produto.PesoBruto, 4);
                        itemPedido.PesoLiquido = Modelo._Util.Util.Truncar(itemPedido.QReal * itemPedido.Produto.Peso, 4);
                        itemPedido.Volume = Modelo._Util.Util.Truncar(itemPedido.QReal * itemPedido.Produto.Volume, 4);
                        pedido.PesoBruto += itemPedido.PesoBruto;
                        pedido.PesoLiquido += itemPedido.PesoLiquido;
                        pedido.Volume += itemPedido.Volume;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na leitura de item de pedido. \n" + ex.Message);
                }

                try
                {
                    // Taxes for every item come back in one query, selected through the order's
                    // item Seqs rather than by an order column.
                    q = "";
                    q += "  select  ";
                    q += "  Seq,    ";
                    q += "  Item, ";
                    q += "  Imposto,    ";
                    q += "  VrBase,    ";
                    q += "  Valor,    ";
                    q += "  Aliquota,    ";
                    q += "  PercRedBase,    ";
                    q += "  PercAgregado,    ";
                    q += "  DestacaNF,    ";
                    q += "  case    ";
                    q += "    when DestacaNF = 'N' then 'Não'    ";
                    q += "    when DestacaNF = 'S' then 'Sim'    ";
                    q += "  else DestacaNF    ";
                    q += "  end as DestacaNFNome,  ";
                    q += "  FlagSomaNota,    ";
                    q += "  case    ";
                    q += "    when FlagSomaNota = 'N' then 'Não'    ";
                    q += "    when FlagSomaNota = '+' then 'Soma'    ";
                    q += "  else FlagSomaNota    ";
                    q += "  end as FlagSomaNotaNome,  ";
                    q += "  FlagCredDeb,    ";
                    q += "  case    ";
                    q += "    when FlagCredDeb = 'D' then 'Débito'    ";
                    q += "    when FlagCredDeb = 'C' then 'Crédito'    ";
                    q += "    when FlagCredDeb = 'N' then 'Neutro'    ";
                    q += "  else FlagCredDeb   ";
                    q += "  end as FlagCredDebNome,  ";
                    q += "  FlagSomaRed,    ";
                    q += "  VrRedBase,    ";
                    q += "  VrAgregado,    ";
                    q += "  VrRedImposto,    ";
                    q += "  PercAproveitamento,    ";
                    q += "  OrigemFiscal,    ";
                    q += "  CST,    ";
                    q += "  FlagDifal,    ";
                    q += "  FlagFCP,    ";
                    q += "  CodEnquadramentoIPI,    ";
                    q += "  MotivoDesoneraICMS,    ";
                    q += "  VrSTRetidoEntrada,    ";
                    q += "  Regra   ";
                    q += "  from PedidosImpostos ";
                    q += "  where PedidosImpostos.Item in (select Seq from PedidosItens where Pedido = @Numero) ";

                    command.CommandText = q;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            MVImposto impostoPedido = new MVImposto();
                            impostoPedido.Seq = int.Parse(dr["Seq"].ToString().Trim());
                            impostoPedido.SeqItem = int.Parse(dr["Item"].ToString());
                            impostoPedido.CodImposto = dr["Imposto"].ToString().Trim();
                            impostoPedido.VrBase = decimal.Parse(dr["VrBase"].ToString());
                            impostoPedido.Valor = decimal.Parse(dr["Valor"].ToString());
                            impostoPedido.Aliquota = decimal.Parse(dr["Aliquota"].ToString());
                            impostoPedido.PercReducao = decimal.Parse(dr["PercRedbase"].ToString());
                            impostoPedido.MVA = decimal.Parse(dr["PercAgregado"].ToString());
                            impostoPedido.DestacaNF = dr["DestacaNF"].ToString();
                            impostoPedido.DestacaNFNome = dr["DestacaNFNome"].ToString();
                            impostoPedido.FlagSomaNota = dr["FlagSomaNota"].ToString().Trim();
                            impostoPedido.FlagSomaNotaNome = dr["FlagSomaNotaNome"].ToString().Trim();
                            impostoPedido.FlagCredDeb = dr["FlagCredDeb"].ToString().Trim();
                            impostoPedido.FlagCredDebNome = dr["FlagCredDebNome"].ToString().Trim();
                            impostoPedido.FlagSomaRed = dr["FlagSomaRed"].ToString().Trim();
                            impostoPedido.VrRedBase = decimal.Parse(dr["VrRedBase"].ToString());
                            impostoPedido.VrAgregado = decimal.Parse(dr["VrAgregado"].ToString());
                            impostoPedido.VrRedImposto = decimal.Parse(dr["VrRedImposto"].ToString());
                            // CodRegraFiscal is set to an empty string, while the Regra column is
                            // stored in CodRegra.
                            impostoPedido.CodRegraFiscal = "";
                            impostoPedido.PercAproveitamento = decimal.Parse(dr["PercAproveitamento"].ToString());
                            impostoPedido.OrigemFiscal = dr["OrigemFiscal"].ToString().Trim();
                            impostoPedido.CodCST = dr["CST"].ToString().Trim();
                            impostoPedido.FlagDifal = dr["FlagDifal"].ToString().Trim();
                            impostoPedido.FlagFCP = dr["FlagFCP"].ToString().Trim();
                            impostoPedido.CodEnquadramentoIPI = dr["CodEnquadramentoIPI"].ToString().Trim();
                            impostoPedido.MotivoDesoneracao = dr["MotivoDesoneraICMS"].ToString().Trim();
                            impostoPedido.VrSTRetidoEntrada = decimal.Parse(dr["VrSTRetidoEntrada"].ToString());
                            impostoPedido.CodRegra = dr["Regra"].ToString();

                            // Each tax row is attached to the item whose Seq equals the row's Item
                            // column, and that item's Item number and CFOP code are copied onto
                            // the tax. A row that matches no loaded item is dropped. If two items
                            // shared a Seq, the same MVImposto instance would be added to both.
                            for (int i = 0; i < pedido.Itens.Count; i++)
                            {
                                if (pedido.Itens[i].Seq == impostoPedido.SeqItem)
                                {
                                    impostoPedido.Item = pedido.Itens[i].Item;
                                    impostoPedido.CodCFOP = pedido.Itens[i].CFOP.Codigo;
                                    pedido.Itens[i].Impostos.Add(impostoPedido);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na leitura de imposto de pedido. \n" + ex.Message);
                }

                try
                {
                    // Pieces use the same item subquery. peca.SeqItem is a string, so matching
                    // compares the item's Seq rendered by ToString with the trimmed column text.
                    q = "";
                    q += "  select ";
                    q += "  Item, ";
                    q += "  Medida1, ";
                    q += "  Medida2, ";
                    q += "  Medida3, ";
                    q += "  Quantidade ";
                    q += "  from PedidosPecas ";
                    q += "  where PedidosPecas.Item in (select Seq from PedidosItens where Pedido = @Numero) ";

                    command.CommandText = q;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Modelo.Cadastro.MVPeca peca = new Modelo.Cadastro.MVPeca();
                            peca.SeqItem = dr["Item"].ToString().Trim();
                            peca.Medida1 = decimal.Parse(dr["Medida1"].ToString());
                            peca.Medida2 = decimal.Parse(dr["Medida2"].ToString());
                            peca.Medida3 = decimal.Parse(dr["Medida3"].ToString());
                            peca.Quantidade = decimal.Parse(dr["Quantidade"].ToString());

                            for (int i = 0; i < pedido.Itens.Count; i++)
                            {
                                // A piece whose item matches no loaded Seq is discarded, just as
                                // unmatched taxes are.
                                if (pedido.Itens[i].Seq.ToString().Equals(peca.SeqItem)) pedido.Itens[i].Pecas.Add(peca);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na leitura de peça de pedido. \n" + ex.Message);
                }

                // The operation, branch and agent codes are recorded as loaded. pedido.Agente is
                // assigned in this method only for Fato 'SAI', 'ENT', 'STF' and 'SIN'. Otherwise
                // it is whatever the Pedido arrived with, and if that is null this access throws
                // and the outer catch reports a load failure.
                pedido.CodOperacaoOriginal = pedido.Operacao.Id;
                pedido.CodFilialOriginal = pedido.Filial.Codigo;
                pedido.CodAgenteOriginal = pedido.Agente.Codigo;

                // Totalizacao runs last, once the items with their taxes and pieces, the
                // installments, the deductions and the expenses are all loaded.
                Totalizacao(pedido);
            }

            catch (Exception ex)
            {
                // Outermost wrap: every stage failure reaches the caller as a plain Exception
                // carrying this prefix.
                throw new Exception("PedidoDAL - Falha na leitura de pedido. \n" + ex.Message);
            }
            // Reached only on success, it returns m, which is still the empty string.
            return m;
        }
    }
}
