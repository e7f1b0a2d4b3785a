/*
 * Loads, validates, saves and deletes production orders in SQL Server, together with their phases,
 * materials, operations, print templates and progress entries, and applies progress entries that
 * change a phase's status. Ler builds the object tree in a fixed order: header, then phases, then
 * materials, operations and templates for each phase. CargaApontamentos then adds the progress
 * entries and needs os.Fases already filled. The public save methods validate with Consistir, open
 * a connection and a transaction, and pass one shared SqlCommand down through the overloads; each
 * overload replaces the command's text and parameters before it runs. Alterar works out the
 * changes by comparing the new object with a fresh Ler of the stored order. Execucao checks a
 * batch of entries, may raise a material request or post a stock entry for each one, works out the
 * order status from its phases and saves through Alterar; the many Consistir methods return
 * messages in which an empty string means valid.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using FiscalBr.EFDFiscal;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Fiscal;
using Modelo.Producao;
using Modelo.Configuracao;
using Persistencia.Cadastro;


namespace Persistencia.Producao {
  /// <summary>
  /// Data access for production orders (OS) and their children: phases, materials, operations,
  /// print templates and progress entries. Methods taking a SqlCommand run on the caller's
  /// connection and transaction. The others open their own connection.
  /// </summary>
  public class PcpOSDAL {


    //
    // Métodos de Leitura
    //
    public static string Ler( PcpOS os ) {
      // An empty return means the order was read. A non-empty one means no order has this number.
      // Callers such as Alterar check for this instead of catching an exception.
      string msgRetorno = "";
      // Holds the SQL text. The header query is built up with +=, and each later section assigns a
      // whole new text with =, so nothing from an earlier query is carried over.
      string command    = "";
      // One connection and one command serve the header, phase, material, operation and template
      // queries, in that order. Each reader sits in its own using and is closed before the next
      // ExecuteReader runs on the same command.
      using( var conn = new SqlConnection( RegraNegocio.Conexao ) ) {
        conn.Open();
        SqlCommand comm   = conn.CreateCommand();   
        comm.Connection   = conn;    
        // Set only inside the header loop. If it is still false after that loop, the order number
        // matched no row and the method returns early.
        bool acheiRegistros = false;

        // The outer try wraps every section's message once more, so a failure reads "Falha na
        // leitura de OS" followed by the section's own text.
        try {
        // Ler Cabeçalho
        try {
          // "top 1" lets the header loop run at most once, so the fields below are filled from a
          // single row even if the number were repeated.
          command += " select top 1 "; 
          command += "   PcpOS.Numero, "; 
          command += "   PcpOS.Nome, "; 
          command += "   PcpOS.Descricao, "; 
          command += "   PcpOS.Filial, "; 
          // Null start and end dates come back as 1900-01-01 so DateTime.Parse never gets an empty
          // value. The save methods turn that date back into NULL, so the pair must stay in step.
          command += "   coalesce(PcpOS.DataInicio, '1900-01-01') as DataInicio, "; 
          command += "   coalesce(PcpOS.DataTermino, '1900-01-01') as DataTermino, "; 
          // The planned dates have no coalesce fallback, so each must hold a value. A NULL would
          // become an empty string, DateTime.Parse would throw, and the read would fail with the
          // header message.
          command += "   PcpOS.DataPrevInicio, "; 
          command += "   PcpOS.DataPrevTermino, "; 
          command += "   PcpOS.Produto,  "; 
          command += "   PcpOS.Quantidade, "; 
          command += "   PcpOS.Status, "; 
          // Status codes IN, AT, EX, CN, CC and PZ get display names here. Any other code is shown
          // as it is.
          command += "   case "; 
          command += "     when PcpOS.Status = 'IN' then 'Inicial' "; 
          command += "     when PcpOS.Status = 'AT' then 'Ativada' "; 
          command += "     when PcpOS.Status = 'EX' then 'Execução' "; 
          command += "     when PcpOS.Status = 'CN' then 'Concluída' "; 
          command += "     when PcpOS.Status = 'CC' then 'Cancelada' "; 
          command += "     when PcpOS.Status = 'PZ' then 'Paralizada' "; 
          command += "   else PcpOS.Status "; 
          command += "   end as StatusNome, "; 
          command += "   PcpOS.Ordem, "; 
          // Modelo and Lote come back as "" instead of NULL, so Trim is always called on a string.
          // Incluir and Alterar turn an empty Lote back into NULL, but Modelo is written back as
          // "".
          command += "   coalesce(PcpOS.Modelo, '') as Modelo, "; 
          command += "   coalesce(PcpOS.Lote, '') as Lote, "; 
          // Posicao has no coalesce. A NULL still reads as "", because DBNull turns into an empty
          // string when converted to text.
          command += "   PcpOS.Posicao "; 
          command += " from PcpOS "; 
          command += " where PcpOS.Numero = @Numero ";
          comm.CommandText                          = command; 
          // The order number is the key. On return os.Id is overwritten with the stored value.
          comm.Parameters.Add( new SqlParameter( "@Numero", os.Id ) );  
          // The reader is disposed at the end of this using, before the phase query reuses the
          // command.
          using( SqlDataReader reader = comm.ExecuteReader() ) {

          while( reader.Read() ) {
            acheiRegistros                       = true;  
            // The number is parsed from its text form, so a stored value outside the int range
            // would throw here.
            os.Id                                = int.Parse( reader[ "Numero" ].ToString() );
            os.Nome                              = reader[ "Nome" ].ToString().Trim();
            os.Descricao                         = reader[ "Descricao" ].ToString().Trim();
            os.CodFilial                         = reader[ "Filial" ].ToString().Trim();
            // The reader's DateTime is turned into text and parsed back under the same culture.
            // Whole seconds are kept and fractions of a second are dropped.
            os.DataInicio                        = DateTime.Parse( reader[ "DataInicio" ].ToString().Trim() );
            os.DataTermino                       = DateTime.Parse( reader[ "DataTermino" ].ToString().Trim() );
            os.DataPrevistaInicio                = DateTime.Parse( reader[ "DataPrevInicio" ].ToString().Trim() );
            os.DataPrevistaTermino               = DateTime.Parse( reader[ "DataPrevTermino" ].ToString().Trim() );
            // The decimal goes to text and back under the same culture, so the value is unchanged.
            // A NULL quantity would make decimal.Parse throw.
            os.Quantidade                        = decimal.Parse( reader[ "Quantidade" ].ToString() );       
            os.Status                            = reader[ "Status" ].ToString().Trim();
            os.StatusNome                        = reader[ "StatusNome" ].ToString().Trim();
            os.Ordem                             = reader[ "Ordem" ].ToString().Trim();
            os.Modelo                            = reader[ "Modelo" ].ToString().Trim();
            os.CodLote                           = reader[ "Lote" ].ToString().Trim(); 
            os.Posicao                           = reader[ "Posicao" ].ToString().Trim();

            // Only the product code comes from this row. The other product fields are left to
            // ProdutoDAL.Ler, which is given the product object to fill.
            os.Produto.Codigo                    = reader[ "Produto" ].ToString().Trim();
            // The product is filled from its own table, on a separate connection, for each row
            // read.
            ProdutoDAL.Ler( os.Produto );
          }
          }

          // No matching row ends the read here. Phases and materials are not touched, so the
          // object keeps whatever it held before.
          if( !acheiRegistros ) {
            // os.Id still holds the number that was asked for, because it is overwritten only
            // inside the loop, and that loop did not run.
            msgRetorno = "Não existe OS " + os.Id.ToString();

            // Returning from inside the using blocks disposes the command's connection. The
            // message goes back as a value, not as an exception.
            return msgRetorno;
          }

        } catch( Exception e ) {
          // Only the section text is added here. The outer catch then adds "Falha na leitura de
          // OS" in front, so the final message has both.
          throw new Exception( "PcpOSDAL - Falha na leitura cabeçalho de OS. \n" + e.Message );            
        }

        // Ler Fases
        try {
          // Phases are ordered by Codigo, and later steps match phases by this code. Their Seq is
          // what links materials, operations, templates and progress entries.
          command = 
           " select "
          +"   PcpOSFases.Seq, "
          +"   PcpOSFases.OS, "
          +"   PcpOSFases.Codigo, "
          +"   PcpOSFases.Nome, "
          +"   PcpOSFases.Descricao, "
          +"   PcpOSFases.Produto, "
          +"   PcpOSFases.Quantidade, "
          +"   PcpOSFases.QProduzida, "
          +"   PcpOSFases.QNConformidade, "
          +"   coalesce(PcpOSFases.MotivoNC, '') as MotivoNC, "
          +"   PcpOSFases.Ordem, "
          +"   PcpOSFases.Status, "          
          +"   case "
          +"     when PcpOSFases.Status = 'IN' then 'Inicial' " 
          +"     when PcpOSFases.Status = 'AT' then 'Ativada' " 
          +"     when PcpOSFases.Status = 'EX' then 'Execução' " 
          +"     when PcpOSFases.Status = 'CN' then 'Concluída' " 
          +"     when PcpOSFases.Status = 'CC' then 'Cancelada' " 
          +"     when PcpOSFases.Status = 'PZ' then 'Paralizada' " 
          +"   else PcpOSFases.Status "
          +"   end as StatusNome, "          
          +"   PcpOSFases.CCusto, "
          +"   coalesce(PcpOSFases.DataInicio, '1900-01-01') as DataInicio, "
          +"   coalesce(PcpOSFases.DataTermino, '1900-01-01') as DataTermino, "
          +"   PcpOSFases.DataPrevInicio, "
          +"   PcpOSFases.DataPrevTermino, "
          +"   PcpOSFases.Destino, "
          +"   case "
          +"     when PcpOSFases.Destino = 'E' then 'Estoque' " 
          +"     when PcpOSFases.Destino = 'P' then 'Própria OS' "
          +"   else PcpOSFases.Destino "
          +"   end as DestinoNome, "
          +"   coalesce(PcpOSFases.Posicao, ' ') as Posicao " 
          +" from PcpOSFases "
          +" where PcpOSFases.OS = @Numero "
          +" order by PcpOSFases.Codigo ";

          comm.CommandText                          = command; 
          // The same command is reused for every query. Parameters are cleared each time so no
          // earlier @Numero or @Fase is left behind.
          comm.Parameters.Clear();
          comm.Parameters.Add( new SqlParameter( "@Numero", os.Id ) );  
          // Each phase row gives one PcpOSFase. Rows arrive sorted by phase code, so os.Fases
          // follows the same order.
          using( SqlDataReader reader = comm.ExecuteReader() ) {
          
          // Cleared before refilling, so reading the same object twice does not duplicate phases.
          os.Fases.Clear();

          while( reader.Read() ) {
            // A new object is made for each row, so each phase in the list is a separate instance
            // with its own Insumos, Operacoes and ListaFaseModelos.
            PcpOSFase fase                               = new PcpOSFase();

            // Seq is the database key of the phase. The material, operation and template queries
            // below use it as @Fase.
            fase.Seq                                     = int.Parse( reader[ "Seq" ].ToString() );
            fase.CodFase                                 = reader[ "Codigo" ].ToString().Trim();
            fase.Nome                                    = reader[ "Nome" ].ToString().Trim();
            fase.Descricao                               = reader[ "Descricao" ].ToString().Trim();
            fase.Produto.Codigo                          = reader[ "Produto" ].ToString().Trim();
            fase.Quantidade                              = decimal.Parse( reader[ "Quantidade" ].ToString() ); 
            fase.QuantidadeProduzida                     = decimal.Parse( reader[ "QProduzida" ].ToString() );      
            fase.QuantidadeNaoConformidade               = decimal.Parse( reader[ "QNConformidade" ].ToString() );      
            fase.MotivoNaoConformidade                   = reader[ "MotivoNC" ].ToString().Trim();     
            fase.Ordem                                   = reader[ "Ordem" ].ToString().Trim();
            fase.Status                                  = reader[ "Status" ].ToString().Trim();
            fase.StatusNome                              = reader[ "StatusNome" ].ToString().Trim();
            fase.CodCCusto                               = reader[ "CCusto" ].ToString().Trim();
            fase.DataInicio                              = DateTime.Parse( reader[ "DataInicio" ].ToString().Trim() );
            fase.DataTermino                             = DateTime.Parse( reader[ "DataTermino" ].ToString().Trim() );
            fase.DataPrevistaInicio                      = DateTime.Parse( reader[ "DataPrevInicio" ].ToString().Trim() );
            fase.DataPrevistaTermino                     = DateTime.Parse( reader[ "DataPrevTermino" ].ToString().Trim() );
            fase.Destino                                 = reader[ "Destino" ].ToString().Trim();
            fase.DestinoNome                             = reader[ "DestinoNome" ].ToString().Trim();
            // Posicao is not trimmed. Its null is replaced with a single space, unlike the other
            // text columns.
            fase.Posicao                                 = reader[ "Posicao" ].ToString();

            // The phase's product is filled with a separate call for each phase row, just as the
            // header's product was.
            ProdutoDAL.Ler( fase.Produto );


            // A phase is added only after all its columns parse. A bad row throws before reaching
            // the list, and the phase section's message is raised.
            os.Fases.Add( fase );
          }
          }

        } catch( Exception e ) {
          // Any failure in the phase section, including a failed product read, ends the whole read
          // here. No materials are read.
          throw new Exception( "PcpOSDAL - Falha na leitura de fase de OS. \n" + e.Message );            
        }

        
        // Materials, operations and templates are read with one query per phase, so the number of
        // round trips grows with the number of phases.
        foreach( PcpOSFase fase in os.Fases ) {

          // Ler Insumos
          try {
            // Each of the four correlated subqueries adds up stock movements linked to this phase
            // through MVInternos, for the same product, split by Fato: SIN for issues and EIN for
            // returns. coalesce turns an empty sum into 0. Quantities are multiplied by each
            // item's Proporcao, and costs are sums of CustoMedioAnterior.
            command = 
             " select "
            +"   PcpOSInsumos.SeqFase, "
            +"   PcpOSFases.Codigo as CodFase, "
            +"   PcpOSInsumos.Produto, "
            +"   PcpOSInsumos.Ordem, "
            +"   PcpOSInsumos.QPrevista, "
            +"   PcpOSInsumos.CustoPrevisto, "
            +"   coalesce((select sum((MVItens.Quantidade * MVitens.Proporcao)) "
            +"               from MVInternos, MV, MVItens "
            +"              where MVInternos.SeqFase   = PcpOSInsumos.SeqFase "
            +"                and MV.Seq               = MVInternos.SeqNota "
            +"                and MVItens.SeqNota      = MVInternos.SeqNota "
            +"                and MVItens.Produto      = PcpOSInsumos.Produto "
            +"                and MV.Fato              = 'SIN' "
            +"            ), 0) as QRealSIN, "
            +"   coalesce((select sum((MVItens.Quantidade * MVitens.Proporcao)) "
            +"               from MVInternos, MV, MVItens "
            +"              where MVInternos.SeqFase   = PcpOSInsumos.SeqFase "
            +"                and MV.Seq               = MVInternos.SeqNota "
            +"                and MVItens.SeqNota      = MVInternos.SeqNota "
            +"                and MVItens.Produto      = PcpOSInsumos.Produto "
            +"                and MV.Fato              = 'EIN' "
            +"            ), 0) as QRealEIN, "
            +"   coalesce((select sum(MVItens.CustoMedioAnterior) "
            +"               from MVInternos, MV, MVItens "
            +"              where MVInternos.SeqFase   = PcpOSInsumos.SeqFase "
            +"                and MV.Seq               = MVInternos.SeqNota "
            +"                and MVItens.SeqNota      = MVInternos.SeqNota "
            +"                and MVItens.Produto      = PcpOSInsumos.Produto "
            +"                and MV.Fato              = 'SIN' "
            +"            ), 0) as CustoRealSIN, "                              
            +"   coalesce((select sum(MVItens.CustoMedioAnterior) "
            +"               from MVInternos, MV, MVItens "
            +"              where MVInternos.SeqFase   = PcpOSInsumos.SeqFase "
            +"                and MV.Seq               = MVInternos.SeqNota "
            +"                and MVItens.SeqNota      = MVInternos.SeqNota "
            +"                and MVItens.Produto      = PcpOSInsumos.Produto "
            +"                and MV.Fato              = 'EIN' "
            +"            ), 0) as CustoRealEIN, "
            +"   PcpOSInsumos.QFixada, "
            +"   PcpOSInsumos.CCusto, "
            +"   PcpOSInsumos.IndicePerda, "
            +"   PcpOSInsumos.Origem, "
            +"   case "
            +"     when PcpOSInsumos.Origem = 'E' then 'Estoque' " 
            +"     when PcpOSInsumos.Origem = 'P' then 'Própria OS' "
            +"   else PcpOSInsumos.Origem "
            +"   end as OrigemNome "
            +" from PcpOSInsumos, PcpOSFases "
            +" where PcpOSInsumos.SeqFase = @Fase "
            +"   and PcpOSFases.Seq = PcpOSInsumos.SeqFase "
            +"   order by PcpOSInsumos.Ordem, PcpOSInsumos.Produto ";
            comm.CommandText                          = command;   
            comm.Parameters.Clear();
            // The phase's Seq ties the materials to this phase. The join to PcpOSFases only brings
            // in the phase code as CodFase.
            comm.Parameters.Add( new SqlParameter( "@Fase", fase.Seq ) );  
            using( SqlDataReader reader = comm.ExecuteReader() ) {          
            
            // Cleared first so a second read does not duplicate materials.
            fase.Insumos.Clear();

            while( reader.Read() ) {
              PcpOSInsumo insumo                           = new PcpOSInsumo();

              // SeqFase and CodFase are copied from the joined row, so each material carries both
              // keys of its phase.
              insumo.SeqFase                               = int.Parse( reader[ "SeqFase" ].ToString() );
              insumo.CodFase                               = reader[ "CodFase" ].ToString().Trim();
              insumo.Produto.Codigo                        = reader[ "Produto" ].ToString().Trim();
              insumo.QuantidadeConsumidaPrevista           = decimal.Parse( reader[ "QPrevista" ].ToString() );
              // Net use is what was issued minus what came back. For example, 12 issued and 2
              // returned gives 10.
              insumo.QuantidadeConsumidaReal               = Util.ConverteParaDecimal( reader[ "QRealSIN" ] ) - Util.ConverteParaDecimal( reader[ "QRealEIN" ] );
              insumo.CustoPrevisto                         = decimal.Parse( reader[ "CustoPrevisto" ].ToString() );
              // Real cost follows the same rule as real quantity. For example, 30.00 of issued
              // cost and 5.00 of returned cost give 25.00.
              insumo.CustoReal                             = Util.ConverteParaDecimal( reader[ "CustoRealSIN" ] ) - Util.ConverteParaDecimal( reader[ "CustoRealEIN" ] );
              insumo.QuantidadeFixada                      = decimal.Parse( reader[ "QFixada" ].ToString() );
              insumo.CodCCusto                             = reader[ "CCusto" ].ToString().Trim();
              insumo.Origem                                = reader[ "Origem" ].ToString().Trim();
              insumo.Ordem                                 = reader[ "Ordem" ].ToString().Trim();
              insumo.OrigemNome                            = reader[ "OrigemNome" ].ToString().Trim();
              insumo.PercPerda                             = decimal.Parse( reader[ "IndicePerda" ].ToString() );

              ProdutoDAL.Ler( insumo.Produto );
              
              // The adjustment factor depends on the phase code and the order quantity.
              decimal fatorAjuste = PcpAjusteDAL.LerFatorAjuste( fase.CodFase, os.Quantidade );
              // Factors below 1 are raised to 1, so QuantidadeOriginal is never larger than the
              // planned quantity. For example, 0.8 becomes 1, and 1.25 with 50 planned gives 50 /
              // 1.25 = 40.
              fatorAjuste = fatorAjuste > 1 ? fatorAjuste : fatorAjuste < 1 ? 1 : fatorAjuste;
              // After the line above the factor is at least 1, so this division never divides by
              // zero. A factor of exactly 1 leaves the planned quantity as it is.
              insumo.QuantidadeOriginal = insumo.QuantidadeConsumidaPrevista / fatorAjuste;

              // The material is added after its product has been filled and the original quantity
              // worked out, so each listed material is complete.
              fase.Insumos.Add( insumo );
            }
            }

          } catch( Exception e ) {
            // A failure in any phase's materials stops the whole loop. Operations and templates of
            // later phases are then not read.
            throw new Exception( "PcpOSDAL - Falha na leitura insumo de OS. \n" + e.Message );            
          }
        
          // Ler Operações
          try {
            // The join with PcpOSFases only supplies the phase code. Operations are selected by
            // the phase Seq passed as @Fase.
            command = 
             " select "
            +"   PcpOSFases.Codigo as CodFase, "
            +"   PcpOSOperacoes.Codigo, "
            +"   PcpOSOperacoes.Descricao, "
            +"   PcpOSOperacoes.Minutos "
            +" from PcpOSOperacoes, PcpOSFases "
            +" where PcpOSOperacoes.SeqFase = @Fase "
            +"   and PcpOSFases.Seq = PcpOSOperacoes.SeqFase ";
            comm.CommandText                          = command;   
            comm.Parameters.Clear();
            comm.Parameters.Add( new SqlParameter( "@Fase", fase.Seq ) );  
            using( SqlDataReader reader = comm.ExecuteReader() ) {      
            
            // Operations are added without clearing the list first. Reading into an object that
            // already holds operations will add them a second time.
            while( reader.Read() ) {
              PcpOSOperacao operacao                           = new PcpOSOperacao();

              operacao.CodFase                             = reader[ "CodFase" ].ToString().Trim();
              operacao.Codigo                              = reader[ "Codigo" ].ToString().Trim();
              // Minutos is parsed as an int, so a NULL or non-integer value makes this throw and
              // the operations message is raised.
              operacao.Minutos                             = int.Parse( reader[ "Minutos" ].ToString() );
              operacao.Descricao                           = reader[ "Descricao" ].ToString().Trim();

              // Operations are added in the order the query returns them. The query has no ORDER
              // BY, so that order is not fixed.
              fase.Operacoes.Add( operacao );
            }
            }
          } catch( Exception e ) {
            throw new Exception( "PcpOSDAL - Falha na leitura de operações de OS. \n" + e.Message );            
          }

          // Ler Modelos 
          try {
           // Templates are joined to Modelos, so a template code with no row in Modelos is not
           // loaded.
           command = "";
           command += " select ";
           command += " PcpOSModelos.Modelo, ";
           command += " PcpOSModelos.Titulo, ";
           command += " PcpOSModelos.PrimeiroTexto, ";
           command += " PcpOSModelos.SegundoTexto, ";
           command += " PcpOSModelos.TerceiroTexto, ";
           command += " Modelos.Nome ";
           command += " from PcpOSModelos, Modelos ";
           command += " where PcpOSModelos.SeqFase = @Fase ";
           command += "   and PcpOSModelos.Modelo = Modelos.Codigo ";
           comm.CommandText                          = command;   
           comm.Parameters.Clear();
           comm.Parameters.Add( new SqlParameter( "@Fase", fase.Seq ) );  
           // The template reader is the last query for this phase. The loop then moves on to the
           // next phase's materials.
           using( SqlDataReader reader = comm.ExecuteReader() ) { 
            
           while( reader.Read() ) {
            // As with operations, ListaFaseModelos is not cleared before templates are added.
            PcpOSFaseModelo modelo = new PcpOSFaseModelo(); 
            // The phase fields come from the phase in memory, not from the query. SeqFase is kept
            // as text.
            modelo.CodigoFase = fase.CodFase;
            modelo.SeqFase = fase.Seq.ToString();
            modelo.NomeFase = fase.Nome;
            modelo.Modelo = Util.ConverteParaString( reader[ "Modelo" ] );
            modelo.Titulo = Util.ConverteParaString( reader[ "Titulo" ] );
            modelo.PrimeiroTexto = Util.ConverteParaString( reader[ "PrimeiroTexto" ] );
            modelo.SegundoTexto = Util.ConverteParaString( reader[ "SegundoTexto" ] );
            modelo.TerceiroTexto = Util.ConverteParaString( reader[ "TerceiroTexto" ] );
            // Modelos.Nome is selected but not copied onto the template object, so ModeloNome
            // stays as the object left it.
            fase.ListaFaseModelos.Add( modelo );
           }
           }
          } catch( Exception e ) {
            // The template message is the innermost text. The outer catch adds the general read
            // message in front of it.
            throw new Exception( "PcpOSDAL - Falha na leitura de modelos de OS. \n" + e.Message );            
          }

        }

        } catch( Exception e ) {
          // A nested failure reads from the outside in. For example, a material failure gives
          // "Falha na leitura de OS", then "Falha na leitura insumo de OS", then the driver's
          // message.
          throw new Exception( "PcpOSDAL - Falha na leitura de OS. \n" + e.Message );            
        }

        // Reached only after every section ran, so an empty string here means the order and all
        // its children were loaded.
        return msgRetorno;     
      }
    }




    //
    // Métodos Auxiliares
    //

    // Carga de apontamentos 
    public static string CargaApontamentos(  PcpOS os ) { 
      // Stays empty. The overload's message is not read, and any failure arrives as an exception
      // from that overload.
      string msgRetorno = "";

      using( var conn = new SqlConnection( RegraNegocio.Conexao ) ){
        conn.Open();
        SqlCommand comm = conn.CreateCommand();   
        comm.Connection = conn;                  
  
        // Runs on a command tied to this method's own connection with no transaction, so it sees
        // only committed rows.
        CargaApontamentos( os, comm );
        
        return msgRetorno;     
      }
    }


    /// <summary>
    /// This overload runs on the caller's command, so it can share a transaction. It replaces that
    /// command's text and parameters.
    /// </summary>
    public static string CargaApontamentos(  PcpOS os, SqlCommand command ) {
      // The overload never sets a message. Callers learn about failures only through the exception
      // thrown below.
      string msgRetorno = "";
      // Here comm holds the SQL text and command is the SqlCommand, the reverse of the naming used
      // in Ler.
      string comm       = "";


      // Any failure while running the query or parsing a row, such as a non-numeric quantity or an
      // unreadable date, is rethrown with the entry-loading message in front.
      try { 
        // The first part holds the phase progress entries. The UNION adds the audit rows from Logg
        // for this order, with SeqFase 0, zero quantities and CodFase 'Logg'. Consistir and
        // IncluirApontamento skip rows with that marker.
        comm                               = "select\r\n" +
                  "      PcpOSApontamentos.Seq,\r\n" +
                  "      PcpOSApontamentos.SeqFase,\r\n" +
                  "      PcpOSApontamentos.Data,\r\n" +
                  "      PcpOSApontamentos.Responsavel,\r\n" +
                  "      PcpOSApontamentos.QProduzida,\r\n" +
                  "      PcpOSApontamentos.QNConformidade,\r\n" +
                  "      PcpOSApontamentos.Produto,\r\n" +
                  "      coalesce(PcpOSApontamentos.Lote, '') as Lote,\r\n" +
                  "      coalesce(PcpOSApontamentos.Motivo, '') as Motivo,\r\n" +
                  "      PcpOSApontamentos.Texto,\r\n" +
                  "      PcpOSApontamentos.StatusAtual,\r\n" +
                  "      case\r\n" +
                  "        when PcpOSApontamentos.StatusAtual = 'IN' then 'Inicial' " +
                  "        when PcpOSApontamentos.StatusAtual = 'AT' then 'Ativada' " +
                  "        when PcpOSApontamentos.StatusAtual = 'EX' then 'Execução' " +
                  "        when PcpOSApontamentos.StatusAtual = 'CN' then 'Concluída' " +
                  "        when PcpOSApontamentos.StatusAtual = 'CC' then 'Cancelada' " +
                  "        when PcpOSApontamentos.StatusAtual = 'PZ' then 'Paralizada' " +
                  "      else PcpOSApontamentos.StatusAtual\r\n" +
                  "      end as StatusAtualNome,\r\n" +
                  "      PcpOSApontamentos.StatusAnterior,\r\n" +
                  "      case\r\n" +
                  "        when PcpOSApontamentos.StatusAnterior = 'IN' then 'Inicial' " +
                  "        when PcpOSApontamentos.StatusAnterior = 'AT' then 'Ativada' " +
                  "        when PcpOSApontamentos.StatusAnterior = 'EX' then 'Execução' " +
                  "        when PcpOSApontamentos.StatusAnterior = 'CN' then 'Concluída' " +
                  "        when PcpOSApontamentos.StatusAnterior = 'CC' then 'Cancelada' " +
                  "        when PcpOSApontamentos.StatusAnterior = 'PZ' then 'Paralizada' " +
                  "      else PcpOSApontamentos.StatusAnterior\r\n" +
                  "      end as StatusAnteriorNome,\r\n" +
                  "      coalesce(PcpOSFases.Codigo, '') as CodFase\r\n" +
                  " from PcpOSApontamentos, PcpOSFases\r\n" +
                  "where PcpOSApontamentos.SeqFase in (select Seq from PcpOSFases where OS = @Numero)\r\n" +  
                  "  and PcpOSFases.Seq         = PcpOSApontamentos.SeqFase\r\n" +
                  "\r\n" +
                  "union\r\n" +
                  "\r\n" +
                  "select\r\n" +
                  "      Logg.Numero,\n" +
                  "      '0' as SeqFase,\r\n" +
                  "      Logg.Edicao as Data,\r\n" +
                  "      Logg.Usuario as Responsavel,\r\n" +
                  "      '0' as QProduzida,\r\n" +
                  "      '0' as QNConformidade,\r\n" +
                  "      '' as Produto,\r\n" +
                  "      '' as Lote,\r\n" +
                  "      Logg.Operacao as Motivo,\r\n" +
                  "      Logg.Complemento as Texto,\r\n" +
                  "      '' as StatusAtual,\r\n" +
                  "      '' as StatusAtualNome,\r\n" +
                  "      '' as StatusAnterior,\r\n" +
                  "      '' as StatusAnteriorNome,\r\n" +
                  "      'Logg' as CodFase\r\n" +
                  " from Logg\r\n" +
                  "where Logg.Tabela = 'PcpOS'\r\n" +
                  "and Logg.Codigo = @Numeral\r\n" +  
                  "\r\n" +
                  "order by 3, 1, 4 \r\n";                             
        // "order by 3, 1, 4" sorts by Data, then Seq, then Responsavel across both parts.
        command.CommandText                = comm;  
        // The caller's command may still hold parameters from an earlier step in the same
        // transaction, so they are cleared first.
        command.Parameters.Clear();
        // @Numero selects the phases of this order through PcpOSFases.OS. The phase join also
        // drops entries whose phase row no longer exists.
        command.Parameters.Add( new SqlParameter( "@Numero",  os.Id ) );
        // Logg.Codigo is compared as text, so the order number is passed a second time as a
        // string.
        command.Parameters.Add( new SqlParameter( "@Numeral", os.Id.ToString() ) );
        using( SqlDataReader reader        = command.ExecuteReader() ) {       

        // Entries are rebuilt from scratch on each load.
        os.Apontamentos.Clear();  

        // Rows from both parts of the UNION come through here alike. Only CodFase "Logg" tells the
        // audit rows apart.
        while( reader.Read() ) {
          PcpOSApontamento apontamento         = new PcpOSApontamento();
          
          // For phase entries Seq is the PcpOSApontamentos key. For audit rows it is Logg.Numero,
          // so Seq values from the two parts can repeat.
          apontamento.Seq                      = int.Parse( reader[ "Seq" ].ToString().Trim() );
          apontamento.CodFase                  = reader[ "CodFase" ].ToString().Trim();
          apontamento.Responsavel              = reader[ "Responsavel" ].ToString().Trim();
          // The date is parsed from text under the current culture. For audit rows it is
          // Logg.Edicao, renamed to Data in the query.
          apontamento.Data                     = DateTime.Parse( reader[ "Data" ].ToString() );
          // Audit rows supply the literal '0', which parses to 0. This keeps the UNION columns
          // numeric for both parts.
          apontamento.QuantidadeProduzida      = decimal.Parse( reader[ "QProduzida" ].ToString().Trim() );
          apontamento.QuantidadeNConformidade  = decimal.Parse( reader[ "QNConformidade" ].ToString().Trim() );
          apontamento.Lote                     = reader[ "Lote" ].ToString().Trim();
          apontamento.Motivo                   = reader[ "Motivo" ].ToString().Trim();
          apontamento.Texto                    = reader[ "Texto" ].ToString().Trim();
          apontamento.StatusAtual              = reader[ "StatusAtual" ].ToString().Trim();
          apontamento.StatusAtualNome          = reader[ "StatusAtualNome" ].ToString().Trim();
          apontamento.StatusAnterior           = reader[ "StatusAnterior" ].ToString().Trim();
          apontamento.StatusAnteriorNome       = reader[ "StatusAnteriorNome" ].ToString().Trim();
          // The product is taken from the phase with the same code. Logg rows and phases that are
          // not loaded match nothing, so their product is left as it was. This loop needs os.Fases
          // to be filled first.
          foreach( PcpOSFase faseX in os.Fases ) {
            // The codes are compared exactly after trimming the entry's code. There is no break,
            // so if two loaded phases shared a code, the later one's product would be the one
            // kept.
            if( faseX.CodFase.Equals( apontamento.CodFase ) ) {
              apontamento.Produto              = faseX.Produto;
            }
          }

          // Entries are added in the order given by "order by 3, 1, 4", so audit rows and phase
          // entries are interleaved by date.
          os.Apontamentos.Add( apontamento );
        }
        }

      } catch( Exception e ) {
        // The message covers both the query and the row parsing. The caller's transaction is not
        // rolled back here; that is left to the caller.
        throw new Exception( "PcpOSDAL - Falha na leitura de apontamento de OS. \n" + e.Message );            
      }
      
      return msgRetorno;
    }



    /// <summary>
    /// Opens its own connection. count(*) comes back as an int, so the cast holds.
    /// </summary>
    public static bool Existe( int numero ) {
      // Starts true, so only a count of exactly zero reports that the order is missing.
      bool retorno = true;
  
      using( var conn = new SqlConnection( RegraNegocio.Conexao ) ){
        conn.Open();
        SqlCommand comm       = conn.CreateCommand();
        comm.Connection       = conn;

        try {
          comm.CommandText      = "select count(*) from PcpOS where PcpOS.Numero = @Numero ";  
          comm.Parameters.Clear();
          comm.Parameters.Add( new SqlParameter( "@Numero", numero ) );
          // ExecuteScalar returns the single count value, which SQL Server gives as an int.
          int achei             = (int)comm.ExecuteScalar();
          if( achei == 0 ) {
            retorno = false;
          }
        } catch( Exception e ) {
          // A connection or query failure throws instead of returning false, so false always means
          // the query ran and found no row.
          throw new Exception( "PcpOSDAL - Falha em ver se existe de OS de produção. \n" + e.Message );
        }  

        return retorno;
      }

    }
    

    /// <summary>
    /// Same check on the caller's command, so it sees rows not yet committed in that transaction.
    /// </summary>
    public static bool Existe( int numero, SqlCommand command ) {
      // Same rule as the overload above: true unless the count is zero.
      bool retorno = true;

      try {
        command.CommandText = "select count(*) from PcpOS where PcpOS.Numero = @Numero ";  
        command.Parameters.Clear();
        command.Parameters.Add( new SqlParameter( "@Numero", numero ) );
        // Runs inside the caller's transaction, so an order inserted earlier on the same command
        // but not yet committed is counted.
        int achei             = (int)command.ExecuteScalar();
        if( achei == 0 ) {
          retorno = false;
        }
      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha em ver se existe de OS de produção com transação. \n" + e.Message );
      }  

      return retorno;
    }

    
    /// <summary>
    /// Checks for a phase by its code within one order.
    /// </summary>
    public static bool Existe( int os, string fase ) {
      // Starts true. Only a zero count for this order and phase code gives false.
      bool retorno = true;
  
      using( var conn = new SqlConnection( RegraNegocio.Conexao ) ){
        conn.Open();
        SqlCommand comm       = conn.CreateCommand();
        comm.Connection       = conn;

        try {
          // The phase code is compared exactly as passed, with no trimming on either side.
          comm.CommandText      = "select count(*) from PcpOSFases where Codigo = @Fase and OS = @OS ";  
          comm.Parameters.Clear();
          comm.Parameters.Add( new SqlParameter( "@OS", os ) );
          comm.Parameters.Add( new SqlParameter( "@Fase", fase ) );
          int achei             = (int)comm.ExecuteScalar();
          if( achei == 0 ) {
            retorno = false;
          }
        } catch( Exception e ) {
          throw new Exception( "PcpOSDAL - Falha em ver se existe de fase de OS de produção. \n" + e.Message );
        }  

        return retorno;
      }

    }
    

    /// <summary>
    /// Checks for a phase by its code within one order, on the caller's command, so phases inserted
    /// earlier in the same transaction are seen.
    /// </summary>
    public static bool Existe( int os, string fase, SqlCommand command ) {
      // Starts true. Only a zero count gives false.
      bool retorno = true;

      try {
        command.CommandText = "select count(*) from PcpOSFases where Codigo = @Fase and OS = @OS ";  
        command.Parameters.Clear();
        command.Parameters.Add( new SqlParameter( "@OS", os ) );
        command.Parameters.Add( new SqlParameter( "@Fase", fase ) );
        int achei             = (int)command.ExecuteScalar();
        if( achei == 0 ) {
          retorno = false;
        }
      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha em ver se existe de fase de OS de produção com transação. \n" + e.Message );
      }  

      return retorno;
    }



    //
    // Métodos de Inclusão
    //

    public static string Incluir( PcpOS os ) {
      // Validation runs first. All messages are joined into one exception, so nothing is written
      // if any check fails.
      string msgRetorno = Consistir( os );

      // Any text at all from Consistir counts as an error, even one containing only a heading.
      if( msgRetorno != "" ) { 
        throw new Exception( "PcpOSDAL - Erros detectados.\n" + msgRetorno );  
      }

      // The existence check uses a separate connection, outside the transaction that follows.
      if( Existe( os.Id  ) ){
        // The check uses the os.Id the caller set. The stored key will come from the identity
        // column, not from this value.
        throw new Exception( "PcpOSDAL - Já existe a OS." );
      }
  
      // The connection, transaction and command are all scoped by using, so leaving by an
      // exception disposes the transaction before Commit, and the inserts are rolled back.
      using( var conn = new SqlConnection( RegraNegocio.Conexao ) ){
        conn.Open();
        using( var transacao = conn.BeginTransaction() ) {  
          using( var command = conn.CreateCommand() ) {  
            command.Transaction = transacao;   

            // Sets os.Id and every fase.Seq to the new keys before returning.
            msgRetorno = Incluir( os, command );
            // The log entry is written after the commit, on its own connection. A failure while
            // logging does not undo the insert.
            transacao.Commit();
            
            // Logged under the new os.Id, since the insert has already replaced the caller's
            // number.
            LoggDAL.Incluir( "PcpOS", os.Id.ToString(), "INCL", "" );            

          }
          // Returns the overload's message, which is empty unless an exception was thrown.
          return msgRetorno;     
        }
      }

    }


    /// <summary>
    /// Writes the order header and then every phase with its children, on the caller's command.
    /// os.Id and each fase.Seq are overwritten with the new keys.
    /// </summary>
    public static string Incluir( PcpOS os, SqlCommand command ) {
      // Never set to anything else. Success returns "", and failures throw.
      string msgRetorno = "";
      string comm       = "";
          
      try { 
          comm           = "";
          comm          += " insert into PcpOS ( ";
          comm          += " PcpOS.Nome, ";
          comm          += " PcpOS.Descricao, ";
          comm          += " PcpOS.Filial, ";
          comm          += " PcpOS.DataInicio, ";
          comm          += " PcpOS.DataTermino, ";
          comm          += " PcpOS.DataPrevInicio, ";
          comm          += " PcpOS.DataPrevTermino, ";
          comm          += " PcpOS.Produto, ";
          comm          += " PcpOS.Quantidade, ";
          comm          += " PcpOS.Status, ";
          comm          += " PcpOS.Ordem, ";
          comm          += " PcpOS.Modelo,  ";
          comm          += " PcpOS.Lote, ";
          comm          += " PcpOS.Posicao ";
          comm          += " ) values ( ";
          comm          += " @Nome, ";
          comm          += " @Descricao, ";
          comm          += " @Filial, ";
          comm          += " @DataInicio, ";
          comm          += " @DataTermino, ";
          comm          += " @DataPrevInicio, ";
          comm          += " @DataPrevTermino, ";
          comm          += " @Produto, ";
          comm          += " @Quantidade, ";
          comm          += " @Status, ";
          comm          += " @Ordem, ";
          comm          += " @Modelo, ";
          comm          += " @Lote, ";
          comm          += " @Posicao ";
          // Scope_Identity returns the identity made by this insert in the same scope, so rows
          // inserted by triggers in other tables do not change it.
          comm          += " ); select Scope_Identity(); ";                    
          command.CommandText                       = comm;                            
          // Cleared so that nothing from an earlier use of the shared command reaches this insert.
          command.Parameters.Clear();
    
          // @Numero is not in the insert text. The key comes from the table's identity.
          command.Parameters.Add( new SqlParameter( "@Numero", os.Id ) );
          command.Parameters.Add( new SqlParameter( "@Nome", os.Nome ) );
          command.Parameters.Add( new SqlParameter( "@Descricao", os.Descricao ) );
          command.Parameters.Add( new SqlParameter( "@Filial", os.CodFilial ) );
          command.Parameters.Add( new SqlParameter( "@DataPrevInicio", os.DataPrevistaInicio ) );
          command.Parameters.Add( new SqlParameter( "@DataPrevTermino", os.DataPrevistaTermino ) );
          command.Parameters.Add( new SqlParameter( "@Produto", os.Produto.Codigo ) );
          command.Parameters.Add( new SqlParameter( "@Quantidade", os.Quantidade ) );
          command.Parameters.Add( new SqlParameter( "@Status", os.Status ) );
          command.Parameters.Add( new SqlParameter( "@Ordem", os.Ordem ) );
          command.Parameters.Add( new SqlParameter( "@Posicao", os.Posicao ) );
          // Modelo is stored as given, so an empty template code is saved as "" and not as NULL.
          command.Parameters.Add( new SqlParameter( "@Modelo", os.Modelo ) );          

          // The 1900-01-01 date that Ler uses for "no date" is stored as NULL.
          if( os.DataInicio.Equals( Convert.ToDateTime( "01/01/1900" ) ) ) { 
            command.Parameters.Add( new SqlParameter( "@DataInicio", DBNull.Value ) );
          } else { 
            command.Parameters.Add( new SqlParameter( "@DataInicio", os.DataInicio ) );
          }
          // The literal gives January 1 under both day-first and month-first cultures, because day
          // and month are both 01.
          if( os.DataTermino.Equals( Convert.ToDateTime( "01/01/1900" ) ) ) { 
            command.Parameters.Add( new SqlParameter( "@DataTermino", DBNull.Value ) );
          } else { 
            command.Parameters.Add( new SqlParameter( "@DataTermino", os.DataTermino ) );
          }

          // An empty lot is stored as NULL, which Ler turns back into "".
          if( os.CodLote.Equals( "" ) ) {
            // Checks for exactly "". A lot made only of spaces is stored as it is.
            command.Parameters.Add( new SqlParameter( "@Lote", DBNull.Value ) );
          } else {
            command.Parameters.Add( new SqlParameter( "@Lote", os.CodLote ) );
          }

          // Obter identidade 
          // os.Id must be set before the phase loop, because every phase row takes it as its OS.
          os.Id = Convert.ToInt32( command.ExecuteScalar() );
          // Cleared after the identity read, because the phase insert below builds its own
          // parameter set.
          command.Parameters.Clear();

          // Fases 
          foreach( PcpOSFase fase in os.Fases) {
            // Each phase is inserted with its materials, operations and templates before the next
            // one. A failure in any of them ends the whole insert.
            Incluir( os, fase, command );
          }

      } catch( Exception e ) {
        // Wraps failures from the header and from every nested phase, so a material failure reads
        // "Falha na inclusão de OS", then "Falha na inclusão de fase", then the material text.
        throw new Exception( "PcpOSDAL - Falha na inclusão de OS.\n " + e.Message );            
      }


      // Returns "" after a full insert.
      return msgRetorno;     
    }




    //
    // Métodos de Alteração
    //

    public static string Alterar( PcpOS os ) {
      // Validation, existence check and a fresh read of the stored order all happen before the
      // transaction, each on its own connection.
      string msgRetorno = Consistir( os );
  
      // Any message from Consistir rejects the change before anything is read or written.
      if( msgRetorno != "" ) { 
        throw new Exception( "PcpOSDAL - Erros detectados.\n" + msgRetorno );  
      }

      // Checked on its own connection, outside the transaction used below.
      if( !Existe( os.Id  ) ){
        throw new Exception( "PcpOSDAL - Não existe a OS." );
      }
      
      // The stored version is the baseline for the difference below. Phases, materials and
      // operations are added, changed or removed by comparing against it.
      PcpOS osVelho = new PcpOS();
      // Only the number is set. Ler fills the rest of osVelho, including phases and their
      // children.
      osVelho.Id = os.Id;
      // Ler returns a non-empty message only when no row has this number.
      msgRetorno    = Ler( osVelho );
      if( msgRetorno != "" )
        throw new Exception( "PcpOSDAL - Erro na leitura de OS com situação anterior.\n" + msgRetorno ); 
      
      using( var conn = new SqlConnection( RegraNegocio.Conexao ) ){
        conn.Open();
        using( var transacao = conn.BeginTransaction() ) {  
          using( var command = conn.CreateCommand() ) {  
            command.Transaction = transacao;   
        
            // Runs the header update and the whole phase difference on one transaction.
            Alterar( os, osVelho, command );

            // Committed only after every phase, material, operation and template change has run.
            // An exception before this leaves all of them rolled back.
            transacao.Commit();            
            
            // The log entry is written after the commit and separately from it.
            LoggDAL.Incluir( "PcpOS", os.Id.ToString(), "ALTE", "" );                        
          }
        }
      }

      // Returns "" even when the inner Alterar produced a message. Failures arrive as exceptions.
      return "";  
    }


    /// <summary>
    /// Updates the header and brings the stored phases in line with os.Fases. Phases are matched by
    /// CodFase.
    /// </summary>
    public static string Alterar( PcpOS os, PcpOS osVelha, SqlCommand command ) {
      // Set only by the phase updates in the loop below.
      string msgRetorno = "";
      
      try { 
        string comm       = "";
        // Produto is not among the columns set, so an order keeps the product it was inserted
        // with.
        comm          += " update PcpOS set \r\n";
        comm          += "   Filial = @Filial, \r\n";
        comm          += "   Nome = @Nome, \r\n";
        comm          += "   Descricao = @Descricao, \r\n";
        comm          += "   DataPrevInicio = @DataPrevInicio, \r\n";
        comm          += "   DataPrevTermino = @DataPrevTermino, \r\n";
        comm          += "   Quantidade = @Quantidade, \r\n";
        comm          += "   Ordem = @Ordem, \r\n";
        // Status is written as the caller set it. Execucao works it out from the phases before
        // calling here.
        comm          += "   Status = @Status, \r\n";
        comm          += "   Modelo = @Modelo, \r\n";
        comm          += "   Lote = @Lote, \r\n";
        comm          += "   Posicao = @Posicao \r\n";
        comm          += " where Numero = @Numero ";
               
        command.CommandText                       = comm; 
        command.Parameters.Clear();
        // The order number is only the key for the WHERE clause and is not changed.
        command.Parameters.Add( new SqlParameter( "@Numero", os.Id ) );
        command.Parameters.Add( new SqlParameter( "@Filial", os.CodFilial ) );
        command.Parameters.Add( new SqlParameter( "@Nome", os.Nome ) );
        command.Parameters.Add( new SqlParameter( "@Descricao", os.Descricao ) );
        command.Parameters.Add( new SqlParameter( "@DataPrevInicio", os.DataPrevistaInicio ) );
        command.Parameters.Add( new SqlParameter( "@DataPrevTermino", os.DataPrevistaTermino ) );
        command.Parameters.Add( new SqlParameter( "@Quantidade", os.Quantidade ) );
        command.Parameters.Add( new SqlParameter( "@Ordem", os.Ordem ) );
        command.Parameters.Add( new SqlParameter( "@Posicao", os.Posicao ) );
        command.Parameters.Add( new SqlParameter( "@Status", os.Status ) );
        
        if( os.CodLote.Equals( "" ) ) {
          command.Parameters.Add( new SqlParameter( "@Lote", DBNull.Value ) );
        } else {
          command.Parameters.Add( new SqlParameter( "@Lote", os.CodLote ) );
        }    

        command.Parameters.Add( new SqlParameter( "@Modelo", os.Modelo ) );

        if( os.DataInicio.Equals( Convert.ToDateTime( "01/01/1900" ) ) ) { 
          command.Parameters.Add( new SqlParameter( "@DataInicio", DBNull.Value ) );
        } else { 
          command.Parameters.Add( new SqlParameter( "@DataInicio", os.DataInicio ) );
        }
        if( os.DataTermino.Equals( Convert.ToDateTime( "01/01/1900" ) ) ) { 
          command.Parameters.Add( new SqlParameter( "@DataTermino", DBNull.Value ) );
        } else { 
          command.Parameters.Add( new SqlParameter( "@DataTermino", os.DataTermino ) );
        }


        // The header is written first. The phase loops below use the same command and transaction.
        command.ExecuteNonQuery();          

        // Fases 
        foreach( PcpOSFase faseVelha in osVelha.Fases) {
          bool fmtAchou = false;
          foreach( PcpOSFase fase in os.Fases) {
            if( fase.CodFase.Equals( faseVelha.CodFase ) ) {
              fmtAchou = true;
              // The new phase is updated by its own Seq, so it must carry the stored key, as
              // phases loaded by Ler do.
              msgRetorno = Alterar( os, fase, faseVelha, command );
              if( msgRetorno != "" )
                  throw new Exception( "PcpOSDAL - Erros detectados.\n" + msgRetorno ); 
              
            }
          }
          if( !fmtAchou ) {
            if( faseVelha.Status.Equals( "IN" ) ) {                
              // Removes the phase row by the stored phase's Seq.
              Excluir( os, faseVelha, command );
            }
          }
        }

        // Phases in the new list with no stored match are inserted with a new Seq.
        foreach( PcpOSFase fase in os.Fases) {
          // A phase counts as new when no stored phase has the same code.
          bool fmtAchou = false;
          foreach( PcpOSFase faseVelha in osVelha.Fases)  {
            if( fase.CodFase.Equals( faseVelha.CodFase ) ) {
              fmtAchou = true;
            }
          }
          if( !fmtAchou ) {
            // Inserting sets fase.Seq on the new object, so later steps on this object see the new
            // key.
            Incluir( os, fase, command );
          }
        }


        // Apontamentos
        foreach( PcpOSApontamento apontamento in os.Apontamentos ) {    
          if( apontamento.Seq.Equals( "" ) )
            IncluirApontamento( os, apontamento, command );
        }


      } catch( Exception e ) {
        // Wraps any failure from the header, phase, material, operation or template writes, and
        // the caller's transaction is then disposed without a commit.
        throw new Exception( "PcpOSDAL - Falha na alteração de OS. \n" + e.Message );            
      }

      // The message from the last matched phase update, which is "" unless that update threw.
      return msgRetorno;     
    }



    /// <summary>
    /// Inserts one phase and its materials, operations and templates. fase.Seq is set from the
    /// identity before the children, because they all refer to it.
    /// </summary>
    public static string Incluir( PcpOS os, PcpOSFase fase, SqlCommand command ) {
      // Never set to anything else. Success returns "".
      string msgRetorno = "";
          
      try { 
        string comm       = "";
  
        comm         = "";
        comm        += " insert into PcpOSFases ( ";
        comm        += " PcpOSFases.OS, ";
        comm        += " PcpOSFases.Codigo, ";
        comm        += " PcpOSFases.Nome, ";
        comm        += " PcpOSFases.Descricao, ";
        comm        += " PcpOSFases.Produto, ";
        comm        += " PcpOSFases.Quantidade, ";
        comm        += " PcpOSFases.QProduzida, ";
        comm        += " PcpOSFases.QNConformidade, ";
        comm        += " PcpOSFases.MotivoNC, ";
        comm        += " PcpOSFases.Ordem, ";
        comm        += " PcpOSFases.Status, ";
        comm        += " PcpOSFases.CCusto, ";
        comm        += " PcpOSFases.DataInicio, ";
        comm        += " PcpOSFases.DataTermino, ";
        comm        += " PcpOSFases.DataPrevInicio, ";
        comm        += " PcpOSFases.DataPrevTermino, ";
        comm        += " PcpOSFases.Destino, ";
        comm        += " PcpOSFases.Posicao ";
        comm        += ") ";
        comm        += " values ( ";
        comm        += " @NumOS, ";
        comm        += " @Codigo, ";
        comm        += " @Nome, ";
        comm        += " @Descricao, ";
        comm        += " @Produto, ";
        comm        += " @Quantidade, ";
        comm        += " @QProduzida, ";
        comm        += " @QNConformidade, ";
        comm        += " @MotivoNC, ";
        comm        += " @Ordem, ";
        comm        += " @Status, ";
        comm        += " @CCusto, ";
        comm        += " @DataInicio, ";
        comm        += " @DataTermino, ";
        comm        += " @DataPrevInicio, ";
        comm        += " @DataPrevTermino, ";
        comm        += " @Destino, ";
        comm        += " @Posicao ";
        comm        += " ); select Scope_Identity(); ";  
        // Parameters are cleared before the text is set. Both happen before ExecuteScalar, so the
        // order does not matter.
        command.Parameters.Clear();        
        command.CommandText                       = comm;   
        
        // os.Id must already be the stored order number, as Incluir(os, command) makes sure by
        // reading the identity first.
        command.Parameters.Add( new SqlParameter( "@NumOS", os.Id ) );
        command.Parameters.Add( new SqlParameter( "@Codigo", fase.CodFase ) );
        command.Parameters.Add( new SqlParameter( "@Nome", fase.Nome ) );
        command.Parameters.Add( new SqlParameter( "@Descricao", fase.Descricao  ) );
        command.Parameters.Add( new SqlParameter( "@Produto", fase.Produto.Codigo ) );
        command.Parameters.Add( new SqlParameter( "@Quantidade", fase.Quantidade ) );
        command.Parameters.Add( new SqlParameter( "@QProduzida", fase.QuantidadeProduzida ) );
        command.Parameters.Add( new SqlParameter( "@QNConformidade", fase.QuantidadeNaoConformidade ) );
        command.Parameters.Add( new SqlParameter( "@MotivoNC", fase.MotivoNaoConformidade ) );
        command.Parameters.Add( new SqlParameter( "@Ordem", fase.Ordem ) );
        command.Parameters.Add( new SqlParameter( "@Status", fase.Status ) );
        command.Parameters.Add( new SqlParameter( "@CCusto", fase.CodCCusto ) );
        command.Parameters.Add( new SqlParameter( "@DataPrevInicio", fase.DataPrevistaInicio ) );
        command.Parameters.Add( new SqlParameter( "@DataPrevTermino", fase.DataPrevistaTermino ) );
        command.Parameters.Add( new SqlParameter( "@Destino", fase.Destino ) );
        command.Parameters.Add( new SqlParameter( "@Posicao", fase.Posicao ) );
        
        // The same 1900-01-01 to NULL mapping as the header applies to the phase's start and end
        // dates.
        if( fase.DataInicio.Equals( Convert.ToDateTime( "01/01/1900" ) ) ) { 
          command.Parameters.Add( new SqlParameter( "@DataInicio", DBNull.Value ) );
        } else { 
          command.Parameters.Add( new SqlParameter( "@DataInicio", fase.DataInicio ) );
        }
        if( fase.DataTermino.Equals( Convert.ToDateTime( "01/01/1900" ) ) ) { 
          command.Parameters.Add( new SqlParameter( "@DataTermino", DBNull.Value ) );
        } else { 
          command.Parameters.Add( new SqlParameter( "@DataTermino", fase.DataTermino ) );
        }            
        
        // Obter identidade 
        fase.Seq  = Convert.ToInt32( command.ExecuteScalar() );

        // Insumos
        foreach( PcpOSInsumo insumo in fase.Insumos) {
          // Each material insert reads fase.Seq, which was set from the identity just above.
          Incluir( os, fase, insumo, command );
        }

        // Operações
        foreach( PcpOSOperacao operacao in fase.Operacoes ) {
          Incluir( os, fase, operacao, command );
        }

        // Modelos
        foreach( PcpOSFaseModelo modelo in fase.ListaFaseModelos) {
          // Templates are written with the overload that stores title and texts, under the new
          // fase.Seq.
          Incluir( os, fase, modelo, command );
        }        

      } catch( Exception e ) {
        // Wraps failures from the phase row and from each child insert with the phase message.
        throw new Exception( "PcpOSDAL - Falha na inclusão de fase. \n" + e.Message );            
      }      

      return msgRetorno;   
    }




    /// <summary>
    /// Updates one phase row and brings its materials and operations in line with the stored
    /// version. Templates are replaced completely.
    /// </summary>
    public static string Alterar( PcpOS os, PcpOSFase fase, PcpOSFase faseVelha,  SqlCommand command ) {
      // Never set to anything else. Success returns "".
      string msgRetorno = "";
      
      try { 
        string      comm       = "";

        // Fase
        comm        = "";
        comm       += " update PcpOSFases set ";
        comm       += " PcpOSFases.Nome = @Nome, ";
        comm       += " PcpOSFases.Descricao = @Descricao, ";
        // Product and quantity can be changed only while the phase is IN. Both parameters are
        // still added, and unused parameters are ignored by SQL Server.
        if( fase.Status.Equals( "IN" ) ) {
        comm       += " PcpOSFases.Produto = @Produto, ";
        comm       += " PcpOSFases.Quantidade = @Quantidade, ";
        }
        // Output quantities, status and dates are written for every status, so progress fields can
        // change while product and quantity cannot.
        comm       += " PcpOSFases.Destino = @Destino, ";
        comm       += " PcpOSFases.QProduzida = @QProduzida, ";
        comm       += " PcpOSFases.QNConformidade = @QNConformidade, ";
        comm       += " PcpOSFases.MotivoNC = @MotivoNC, ";
        comm       += " PcpOSFases.Status = @Status, ";
        comm       += " PcpOSFases.Ordem = @Ordem, ";
        comm       += " PcpOSFases.CCusto = @CCusto, ";
        comm       += " PcpOSFases.DataInicio = @DataInicio, ";
        comm       += " PcpOSFases.DataTermino = @DataTermino, ";
        comm       += " PcpOSFases.DataPrevInicio = @DataPrevInicio, ";
        comm       += " PcpOSFases.DataPrevTermino = @DataPrevTermino , ";
        comm       += " PcpOSFases.Posicao = @Posicao ";
        // The row is found by the Seq the caller set on the new phase, not by faseVelha.Seq.
        comm       += " where PcpOSFases.Seq = @SeqFase ";  
        command.CommandText                       = comm;  

        command.Parameters.Clear();

        // @Codigo is added but not used in the text, so the phase code is not changed here.
        command.Parameters.Add( new SqlParameter( "@SeqFase", fase.Seq ) );
        command.Parameters.Add( new SqlParameter( "@Codigo", fase.CodFase ) );
        command.Parameters.Add( new SqlParameter( "@Nome", fase.Nome ) );
        command.Parameters.Add( new SqlParameter( "@Descricao", fase.Descricao  ) );
        command.Parameters.Add( new SqlParameter( "@Produto", fase.Produto.Codigo ) );
        command.Parameters.Add( new SqlParameter( "@Quantidade", fase.Quantidade ) );
        command.Parameters.Add( new SqlParameter( "@QProduzida", fase.QuantidadeProduzida ) );
        command.Parameters.Add( new SqlParameter( "@QNConformidade", fase.QuantidadeNaoConformidade ) );
        command.Parameters.Add( new SqlParameter( "@MotivoNC", fase.MotivoNaoConformidade ) );
        command.Parameters.Add( new SqlParameter( "@Ordem", fase.Ordem ) );
        command.Parameters.Add( new SqlParameter( "@Status", fase.Status ) );
        command.Parameters.Add( new SqlParameter( "@CCusto", fase.CodCCusto ) );
        command.Parameters.Add( new SqlParameter( "@DataPrevInicio", fase.DataPrevistaInicio ) );
        command.Parameters.Add( new SqlParameter( "@DataPrevTermino", fase.DataPrevistaTermino ) );
        command.Parameters.Add( new SqlParameter( "@Destino", fase.Destino ) );  
        command.Parameters.Add( new SqlParameter( "@Posicao", fase.Posicao ) );      
        if( fase.DataInicio.Equals( Convert.ToDateTime( "01/01/1900" ) ) ) { 
          command.Parameters.Add( new SqlParameter( "@DataInicio", DBNull.Value ) );
        } else { 
          command.Parameters.Add( new SqlParameter( "@DataInicio", fase.DataInicio ) );
        }
        if( fase.DataTermino.Equals( Convert.ToDateTime( "01/01/1900" ) ) ) { 
          command.Parameters.Add( new SqlParameter( "@DataTermino", DBNull.Value ) );
        } else { 
          command.Parameters.Add( new SqlParameter( "@DataTermino", fase.DataTermino ) );
        }            
        
        // The row count is not checked. If no phase has this Seq, nothing is updated and no error
        // is raised.
        command.ExecuteNonQuery();

        // Insumos
        foreach( PcpOSInsumo insumoVelho in faseVelha.Insumos) {
          bool fmtAchou = false;
          foreach( PcpOSInsumo insumo in fase.Insumos) {
            if( insumoVelho.Produto.Codigo.Equals( insumo.Produto.Codigo ) &&
                insumoVelho.Ordem.Equals( insumo.Ordem ) ) {
              fmtAchou = true;
              // Updated under the new phase's Seq, with the WHERE clause using the same product
              // and Ordem.
              Alterar( os, fase, insumo, command );
            }
          }
          if( !fmtAchou ) {
             // Deleted using the stored phase's Seq, which is the key the stored material row
             // carries.
             Excluir( os, faseVelha, insumoVelho, command );
          }
        }

        // Second pass: a new material whose product and Ordem match no stored one is inserted.
        foreach( PcpOSInsumo insumo in fase.Insumos) {
          bool fmtAchou = false;
          foreach( PcpOSInsumo insumoVelho in faseVelha.Insumos) {
            if( insumoVelho.Produto.Codigo.Equals( insumo.Produto.Codigo )  && 
                insumoVelho.Ordem.Equals( insumo.Ordem ) ) {
              fmtAchou = true;
            }
          }
          if( !fmtAchou ) {
            Incluir( os, fase, insumo, command );
          }
        }       

        
        // Operações
        foreach( PcpOSOperacao operacaoVelha in faseVelha.Operacoes ) {
          bool fmtAchou = false;
          foreach( PcpOSOperacao operacao in fase.Operacoes ) {
            if( operacaoVelha.Codigo.Equals( operacao.Codigo ) ) {
              fmtAchou = true;
              // Updates description and minutes only. The key is the phase Seq and the operation
              // code.
              Alterar( os, fase, operacao, command );
            }
          }
          if( !fmtAchou ) {
            // Deleted using the stored phase's Seq.
            Excluir( os, faseVelha, operacaoVelha, command );
          }          
        }
        // Second pass: a new operation whose code matches no stored one is inserted.
        foreach( PcpOSOperacao operacao in fase.Operacoes ) {
          bool fmtAchou = false;
          foreach( PcpOSOperacao operacaoVelha in faseVelha.Operacoes ) {
            if( operacaoVelha.Codigo.Trim().Equals( operacao.Codigo.Trim() ) ) {
              fmtAchou = true;
            }
          }
          if( !fmtAchou ) {
            Incluir( os, fase, operacao, command ); 
          }          
        }       

        // Modelos
        ExcluirModelosFase( os, faseVelha, command );  
        foreach( PcpOSFaseModelo modelo in fase.ListaFaseModelos ) {
          Incluir( os, fase, modelo, command );
        }

      } catch( Exception e ) {
        // Wraps failures from the phase row and from every child step.
        throw new Exception( "PcpOSDAL - Falha na alteração de fase. \n" + e.Message );            
      }      

      return msgRetorno;   
    }




    /// <summary>
    /// Deletes one phase after deleting its materials and operations. The materials and operations
    /// are then inserted again under the same fase.Seq.
    /// </summary>
    public static string Excluir( PcpOS os, PcpOSFase fase, SqlCommand command ) {
      // Never set to anything else. Success returns "".
      string msgRetorno = "";
      
      try { 
        // Each material is deleted by phase Seq, product and Ordem, using the phase passed in.
        foreach( PcpOSInsumo insumo in fase.Insumos) {
          Excluir( os, fase, insumo, command );
        }

        // Each operation is deleted by phase Seq and code.
        foreach( PcpOSOperacao operacao in fase.Operacoes ) {
          Excluir( os, fase, operacao, command );
        }

        string comm       = "";

        comm         = "";
        comm        += " delete from PcpOSFases ";
        comm        += " where PcpOSFases.Seq = @SeqGF ";          
        command.Parameters.Clear();
        command.CommandText                       = comm;   
        command.Parameters.Add( new SqlParameter( "@SeqGF", fase.Seq ) );
        // Removes the phase row itself. Its templates are not deleted in this method.
        command.ExecuteNonQuery();     

        foreach( PcpOSInsumo insumo in fase.Insumos) {
          Incluir( os, fase, insumo, command );
        }

        foreach( PcpOSOperacao operacao in fase.Operacoes ) {
          Incluir( os, fase, operacao, command );
        }

      } catch( Exception e ) {
        // Wraps failures from the deletes and from the inserts that follow them.
        throw new Exception( "PcpOSDAL - Falha na exclusão de fase. \n" + e.Message );            
      }      

      return msgRetorno;   
    }



    /// <summary>
    /// QReal and CustoReal are stored as they are on the object. Ler works out the real values from
    /// stock movements instead of reading these columns.
    /// </summary>
    public static string Incluir( PcpOS os, PcpOSFase fase, PcpOSInsumo insumo,  SqlCommand command ) {
      // Never set to anything else. Success returns "".
      string      msgRetorno = "";
          
      try { 
        string      comm       = "";
  
        comm         = "";
        comm        += " insert into PcpOSInsumos ( ";
        comm        += " PcpOSInsumos.SeqFase, ";
        comm        += " PcpOSInsumos.Produto, ";
        comm        += " PcpOSInsumos.Ordem, ";
        comm        += " PcpOSInsumos.QPrevista, ";
        comm        += " PcpOSInsumos.QReal, ";
        comm        += " PcpOSInsumos.CustoPrevisto, ";
        comm        += " PcpOSInsumos.CustoReal, ";
        comm        += " PcpOSInsumos.QFixada, ";
        comm        += " PcpOSInsumos.CCusto, ";
        comm        += " PcpOSInsumos.IndicePerda, ";
        comm        += " PcpOSInsumos.Origem ";
        comm        += ") values ( ";
        comm        += " @SeqFase, ";
        comm        += " @Produto, ";
        comm        += " @Ordem, ";
        comm        += " @QPrevista, ";
        comm        += " @QReal, ";
        comm        += " @CustoPrevisto, ";
        comm        += " @CustoReal, ";
        comm        += " @QFixada, ";
        comm        += " @CCusto, ";
        comm        += " @IndicePerda, ";
        comm        += " @Origem ";
        comm        += " ) ";  
        command.Parameters.Clear();
        command.CommandText                       = comm;  
        
        // The phase's Seq is the only link from the material row to its phase and order.
        command.Parameters.Add( new SqlParameter( "@SeqFase", fase.Seq ) );
        command.Parameters.Add( new SqlParameter( "@Produto", insumo.Produto.Codigo) );
        command.Parameters.Add( new SqlParameter( "@Ordem", insumo.Ordem) );
        command.Parameters.Add( new SqlParameter( "@QPrevista", insumo.QuantidadeConsumidaPrevista ) );
        command.Parameters.Add( new SqlParameter( "@QReal", insumo.QuantidadeConsumidaReal ) );
        command.Parameters.Add( new SqlParameter( "@CustoPrevisto", insumo.CustoPrevisto ) );
        command.Parameters.Add( new SqlParameter( "@CustoReal", insumo.CustoReal ) );
        command.Parameters.Add( new SqlParameter( "@QFixada", insumo.QuantidadeFixada ) );
        command.Parameters.Add( new SqlParameter( "@CCusto", insumo.CodCCusto ) );
        command.Parameters.Add( new SqlParameter( "@Origem", insumo.Origem ) );
        command.Parameters.Add( new SqlParameter( "@IndicePerda", insumo.PercPerda) );
    
        // Adds one material row. A failure throws the detailed message below.
        command.ExecuteNonQuery();     
      } catch( Exception e ) {
        // The message names the phase Seq and code, the material's Ordem and the product code, so
        // the failing row can be found.
        throw new Exception( "PcpOSDAL - Falha na inclusão de insumo. \nFase.Seq " + fase.Seq.ToString() + "\nFase.Codigo " + fase.CodFase + "\nInsumo.Ordem " + insumo.Ordem + "\nProduto " + insumo.Produto.Codigo + "\n" + e.Message );            
      }

      return msgRetorno;   
    }



    /// <summary>
    /// The WHERE uses the same product and Ordem values that are being set, so only the quantity
    /// and cost columns really change.
    /// </summary>
    public static string Alterar( PcpOS os, PcpOSFase fase, PcpOSInsumo insumo,  SqlCommand command ) {
      // Never set to anything else. Success returns "".
      string msgRetorno = "";
      
      try { 
        string      comm       = "";

        comm         = "";
        comm        += " update PcpOSInsumos set ";
        comm        += " PcpOSInsumos.Produto = @CodProduto, ";
        comm        += " PcpOSInsumos.QPrevista = @QPrevista, ";
        comm        += " PcpOSInsumos.QReal = @QReal, ";
        comm        += " PcpOSInsumos.CustoPrevisto = @CustoPrevisto, ";
        comm        += " PcpOSInsumos.CustoReal = @CustoReal, ";
        comm        += " PcpOSInsumos.QFixada = @QFixada, ";
        comm        += " PcpOSInsumos.CCusto = @CCusto, ";
        comm        += " PcpOSInsumos.Origem = @Origem, ";
        comm        += " PcpOSInsumos.Ordem = @Ordem, ";
        comm        += " PcpOSInsumos.IndicePerda = @IndicePerda ";
        // If no row matches phase Seq, product and Ordem, nothing is updated and no error is
        // raised.
        comm        += " where PcpOSInsumos.SeqFase = @SeqFase ";
        comm        += "   and PcpOSInsumos.Produto = @CodProduto ";
        comm        += "   and PcpOSInsumos.Ordem = @Ordem ";
        command.Parameters.Clear();
        command.CommandText                       = comm; 

        command.Parameters.Add( new SqlParameter( "@SeqFase", fase.Seq ) );
        command.Parameters.Add( new SqlParameter( "@CodProduto", insumo.Produto.Codigo) );
        command.Parameters.Add( new SqlParameter( "@QPrevista", insumo.QuantidadeConsumidaPrevista ) );
        command.Parameters.Add( new SqlParameter( "@QReal", insumo.QuantidadeConsumidaReal ) );
        command.Parameters.Add( new SqlParameter( "@CustoPrevisto", insumo.CustoPrevisto ) );
        command.Parameters.Add( new SqlParameter( "@CustoReal", insumo.CustoReal ) );
        command.Parameters.Add( new SqlParameter( "@QFixada", insumo.QuantidadeFixada ) );
        command.Parameters.Add( new SqlParameter( "@CCusto", insumo.CodCCusto ) );
        command.Parameters.Add( new SqlParameter( "@Origem", insumo.Origem ) );
        command.Parameters.Add( new SqlParameter( "@Ordem", insumo.Ordem ) ); 
        command.Parameters.Add( new SqlParameter( "@IndicePerda", insumo.PercPerda) );         
        
        command.ExecuteNonQuery();     
      } catch( Exception e ) {
        // Same identifying details as the insert message: phase Seq and code, Ordem and product.
        throw new Exception( "PcpOSDAL - Falha na alteração de insumo. \nFase.Seq " + fase.Seq.ToString() + "\nFase.Codigo " + fase.CodFase + "\nInsumo.Ordem " + insumo.Ordem + "\nProduto " + insumo.Produto.Codigo + "\n" + e.Message );            
      }

      return msgRetorno;   
    }


   
    /// <summary>
    /// Deletes one material row, found by phase Seq, product code and Ordem. If no row matches,
    /// nothing happens and no error is raised.
    /// </summary>
    public static string Excluir( PcpOS os, PcpOSFase fase, PcpOSInsumo insumo,  SqlCommand command ) {
      string msgRetorno = "";
      
      try { 
        string      comm       = "";

        comm         = "";
        comm        += " delete from PcpOSInsumos  ";
        comm        += " where PcpOSInsumos.SeqFase = @SeqFase ";
        comm        += "   and PcpOSInsumos.Produto = @CodProduto ";
        comm        += "   and PcpOSInsumos.Ordem = @Ordem ";
        command.Parameters.Clear();
        command.CommandText                       = comm; 
        // Uses the Seq of the phase passed in, so callers pass the stored phase when removing
        // stored materials.
        command.Parameters.Add( new SqlParameter( "@SeqFase", fase.Seq ) );
        command.Parameters.Add( new SqlParameter( "@CodProduto", insumo.Produto.Codigo) ); 
        command.Parameters.Add( new SqlParameter( "@Ordem", insumo.Ordem ) );       
        command.ExecuteNonQuery();
      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na exclusão de insumo. \n" + e.Message );            
      }

      return msgRetorno;   
    }



    /// <summary>
    /// Inserts one operation under fase.Seq. The order argument is not read.
    /// </summary>
    public static string Incluir( PcpOS global, PcpOSFase fase, PcpOSOperacao operacao,  SqlCommand command ) {
      string      msgRetorno = "";
      
        try { 
        string      comm       = "";

          comm         = "";
          comm        += " insert into PcpOSOperacoes ( ";
          comm        += " PcpOSOperacoes.SeqFase, ";
          comm        += " PcpOSOperacoes.Codigo, ";
          comm        += " PcpOSOperacoes.Descricao, ";
          comm        += " PcpOSOperacoes.Minutos ";
          comm        += ") ";
          comm        += " values ( ";
          comm        += " @SeqFase, ";
          comm        += " @Codigo, ";
          comm        += " @Descricao, ";
          comm        += " @Minutos ";
          comm        += " ) ";
          command.Parameters.Clear();        
          command.CommandText                       = comm;  

          // fase.Seq must already be the stored key, either from Ler or from the phase insert that
          // ran just before.
          command.Parameters.Add( new SqlParameter( "@SeqFase", fase.Seq ) );
          command.Parameters.Add( new SqlParameter( "@Codigo", operacao.Codigo ) );
          command.Parameters.Add( new SqlParameter( "@Descricao", operacao.Descricao ) );
          command.Parameters.Add( new SqlParameter( "@Minutos", operacao.Minutos ) );

        command.ExecuteNonQuery();     
      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na inclusão de operação. \n" + e.Message );            
      }

      return msgRetorno;   
    }



    /// <summary>
    /// Updates an operation's description and minutes, found by phase Seq and code. If no row
    /// matches, nothing is changed and no error is raised.
    /// </summary>
    public static string Alterar( PcpOS global, PcpOSFase fase, PcpOSOperacao operacao,  SqlCommand command ) {
      string      msgRetorno = "";
      
      try { 
        string      comm       = "";

        comm         = "";
        comm        += " update PcpOSOperacoes set ";
        comm        += " PcpOSOperacoes.Descricao = @Descricao, ";
        comm        += " PcpOSOperacoes.Minutos = @Minutos ";
        comm        += " where SeqFase = @SeqFase ";
        comm        += "   and Codigo = @Codigo ";
        command.Parameters.Clear();
        command.CommandText                       = comm; 

        command.Parameters.Add( new SqlParameter( "@SeqFase", fase.Seq ) );
        command.Parameters.Add( new SqlParameter( "@Codigo", operacao.Codigo ) );
        command.Parameters.Add( new SqlParameter( "@Descricao", operacao.Descricao ) );
        command.Parameters.Add( new SqlParameter( "@Minutos", operacao.Minutos ) ); 
        
        command.ExecuteNonQuery();     
      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na alteração de operação. \n" + e.Message );            
      }

      return msgRetorno;   
    }


   
    /// <summary>
    /// Deletes one operation, found by phase Seq and code. The order argument is not read.
    /// </summary>
    public static string Excluir( PcpOS global, PcpOSFase fase, PcpOSOperacao operacao,  SqlCommand command ) {
      string      msgRetorno = "";
      
      try { 
        string      comm       = "";

        comm         = "";
        comm        += " delete from PcpOSOperacoes  ";
        comm        += " where SeqFase = @SeqFase ";
        comm        += "   and Codigo = @Codigo ";
        command.Parameters.Clear();
        command.CommandText                       = comm; 
        command.Parameters.Add( new SqlParameter( "@SeqFase", fase.Seq ) );
        command.Parameters.Add( new SqlParameter( "@Codigo", operacao.Codigo) );        
        command.ExecuteNonQuery();
      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na exclusão de operação. \n" + e.Message );            
      }

      return msgRetorno;   
    }

    /// <summary>
    /// Stores only the template code. The overload that takes PcpOSFaseModelo also stores the title
    /// and the texts.
    /// </summary>
    public static string Incluir( PcpOS global, PcpOSFase fase, string modelo,  SqlCommand command ) {
      string      msgRetorno = "";
          
      try { 
        string      comm       = "";
  
        comm         = "";
        comm        += " insert into PcpOSModelos ( ";
        comm        += " SeqFase, ";
        comm        += " Modelo ";
        comm        += ") ";
        comm        += " values ( ";
        comm        += " @SeqFase, ";
        comm        += " @Modelo ";        
        comm        += " ) ";      
        
        command.CommandText                       = comm;  

        command.Parameters.Clear();
        command.Parameters.Add( new SqlParameter( "@SeqFase", fase.Seq ) );
        command.Parameters.Add( new SqlParameter( "@Modelo", modelo ) );        
  
        // Adds one template row for fase.Seq. The title and texts are left to the table's
        // defaults.
        command.ExecuteNonQuery();     
      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na inclusão de modelo. \n" + e.Message );            
      }

      return msgRetorno;   
    }

    /// <summary>
    /// Inserts one template with its title and three texts under the Seq of the phase passed in.
    /// modelo.SeqFase is not used here.
    /// </summary>
    public static string Incluir( PcpOS global, PcpOSFase fase, PcpOSFaseModelo modelo,  SqlCommand command ) {
      string      msgRetorno = "";
          
      try { 
        string      comm       = "";
  
        comm         = "insert into PcpOSModelos (\r\n"+
                        "    SeqFase,\r\n"+
                        "    Modelo,\r\n" +
                        "    Titulo,\r\n" +
                        "    PrimeiroTexto,\r\n" +
                        "    SegundoTexto,\r\n" +
                        "    TerceiroTexto\r\n" +
                        ")\r\n" + 
                        "values (\r\n" +
                        "    @SeqFase,\r\n" +
                        "    @Modelo,\r\n" +
                        "    @Titulo,\r\n" +
                        "    @PrimeiroTexto,\r\n" +
                        "    @SegundoTexto,\r\n" +
                        "    @TerceiroTexto\r\n" +
                        ")";
        
        command.CommandText                       = comm;  

        command.Parameters.Clear();
        // The phase object's Seq decides which phase the template belongs to, whatever the
        // template object holds.
        command.Parameters.Add( new SqlParameter( "@SeqFase", fase.Seq ) );
        command.Parameters.Add( new SqlParameter( "@Modelo", modelo.Modelo ) );        
        command.Parameters.Add( new SqlParameter( "@Titulo", modelo.Titulo ) );
        command.Parameters.Add( new SqlParameter( "@PrimeiroTexto", modelo.PrimeiroTexto ) );
        command.Parameters.Add( new SqlParameter( "@SegundoTexto", modelo.SegundoTexto ) );
        command.Parameters.Add( new SqlParameter( "@TerceiroTexto", modelo.TerceiroTexto ) );


        command.ExecuteNonQuery();     
      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na inclusão de modelo. \n" + e.Message );            
      } 

 
      return msgRetorno;   
    }


    /// <summary>
    /// Matches on modelo.SeqFase, which is text, and on the template code.
    /// </summary>
    public static string Alterar( PcpOS global, PcpOSFaseModelo modelo,  SqlCommand command ) {
      string      msgRetorno = "";
          
      try { 
        string      comm       = "";
  
        comm         =  "update PcpOSModelos\r\n" +
                        "set \r\n" +
                        "    Titulo = @Titulo,\r\n" +                       
                        "    PrimeiroTexto= @PrimeiroTexto,\r\n" +
                        "    SegundoTexto= @SegundoTexto,\r\n" +
                        "    TerceiroTexto= @TerceiroTexto\r\n" +
                        "where\r\n" +
                        "    SeqFase = @SeqFase\r\n" +
                        "    and Modelo = @Modelo";
                        
        command.CommandText                       = comm;  

        command.Parameters.Clear();
        // modelo.SeqFase is text. SQL Server converts it when comparing with the SeqFase column,
        // so it must hold a valid number.
        command.Parameters.Add( new SqlParameter( "@SeqFase", modelo.SeqFase ) );
        command.Parameters.Add( new SqlParameter( "@Modelo", modelo.Modelo ) );        
        command.Parameters.Add( new SqlParameter( "@Titulo", modelo.Titulo ) );
        command.Parameters.Add( new SqlParameter( "@PrimeiroTexto", modelo.PrimeiroTexto ) );
        command.Parameters.Add( new SqlParameter( "@SegundoTexto", modelo.SegundoTexto ) );
        command.Parameters.Add( new SqlParameter( "@TerceiroTexto", modelo.TerceiroTexto ) );


        // If no template matches the phase and code, nothing changes and no error is raised.
        command.ExecuteNonQuery();     
      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na inclusão de modelo. \n" + e.Message );            
      } 

 
      return msgRetorno;   
    }



    /// <summary>
    /// Deletes every template row of the phase's Seq. Alterar for a phase calls it before inserting
    /// the whole new template list.
    /// </summary>
    public static string ExcluirModelosFase( PcpOS global, PcpOSFase fase,  SqlCommand command ) {
      string      msgRetorno = "";
      
      try { 
        string      comm       = "";

        comm         = "";
        comm        += " delete from PcpOSModelos  ";
        comm        += " where SeqFase = @SeqFase ";
        command.CommandText                       = comm; 
        command.Parameters.Clear();
        command.Parameters.Add( new SqlParameter( "@SeqFase", fase.Seq ) );
        // Removes all templates of the phase in one statement, whether there are none or many.
        command.ExecuteNonQuery();
      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na exclusão de modelo. \n" + e.Message );            
      }

      return msgRetorno;   
    }


    //
    // Métodos de Exclusão
    //
    public static string Excluir( PcpOS os ) {
      // Phases are taken from the object in memory, so the order must be loaded with Ler first.
      // Phases not in os.Fases are not deleted.
      string msgRetorno = "";      

      // Checked on its own connection before the transaction starts.
      if( !Existe( os.Id  ) ){
        throw new Exception( "PcpOSDAL - Não existe a OS" );
      } 
  
      using( var conn = new SqlConnection( RegraNegocio.Conexao ) ){
        conn.Open();
        using( var transacao  = conn.BeginTransaction() )   {  
          using( var command  = conn.CreateCommand() ) {  
            command.Transaction  = transacao;          
            // The try is inside the transaction's using, so an exception leaves the using without
            // Commit and the transaction is rolled back when it is disposed.
            try {
              // The same sequence of six statements runs for each phase in memory, each with its
              // own cleared parameter set.
              foreach( PcpOSFase fase in os.Fases ) {
                command.Parameters.Clear();
                // Child rows go first, then the links from internal requests and stock movements
                // are set to NULL. This keeps those documents while no longer pointing at the
                // phase being deleted.
                command.CommandText                       = " delete from PcpOSInsumos where SeqFase = @Seq "; 
                // The phase's Seq is the key for each child table and for the two link updates.
                command.Parameters.Add( new SqlParameter( "@Seq", fase.Seq ) ); 
                command.ExecuteNonQuery();

                command.Parameters.Clear();
                command.CommandText                       = " delete from PcpOSOperacoes where SeqFase = @Seq "; 
                command.Parameters.Add( new SqlParameter( "@Seq", fase.Seq ) ); 
                command.ExecuteNonQuery();

                command.Parameters.Clear();
                command.CommandText                       = " delete from PcpOSModelos where SeqFase = @Seq "; 
                command.Parameters.Add( new SqlParameter( "@Seq", fase.Seq ) ); 
                command.ExecuteNonQuery();

                command.Parameters.Clear();
                command.CommandText                       = " update PedidosInternos set SeqFase = null where SeqFase = @Seq "; 
                command.Parameters.Add( new SqlParameter( "@Seq", fase.Seq ) ); 
                command.ExecuteNonQuery();

                command.Parameters.Clear();
                command.CommandText                       = " update MVInternos set SeqFase = null where SeqFase = @Seq "; 
                command.Parameters.Add( new SqlParameter( "@Seq", fase.Seq ) ); 
                command.ExecuteNonQuery(); 

                command.Parameters.Clear();
                // The phase row is deleted after its children and after the links to it have been
                // set to NULL.
                command.CommandText                       = " delete from PcpOSFases where Seq = @Seq "; 
                command.Parameters.Add( new SqlParameter( "@Seq", fase.Seq ) );   
                command.ExecuteNonQuery();                                            
              }
              
              // The header is deleted last, after all of its phases.
              command.CommandText                       = " delete from PcpOS where Numero = @Numero "; 
              // After the last phase, @Seq is still in the parameter collection. The header delete
              // does not reference it.
              command.Parameters.Add( new SqlParameter( "@Numero", os.Id ) );   
              command.ExecuteNonQuery();
              
              // Committed only after every phase and the header are gone, so either all rows go or
              // none do.
              transacao.Commit();
              // Logged after the commit, under the deleted order's number.
              LoggDAL.Incluir( "PcpOS", os.Id.ToString(), "EXCL", "" );                                        
            } catch( Exception e ) {
              // Wraps any step's failure. The rollback happens when the transaction is disposed as
              // the exception leaves the using.
              throw new Exception( "PcpOSDAL - Falha na exclusão de OS. \n" + e.Message );            
            }  

            return msgRetorno;
          }
        }
      }

    }




    //
    // Métodos de Consistência
    //
    public static string Consistir( PcpOS os ) {
      // Collects every message, one per line, instead of stopping at the first problem. An empty
      // string means the order is valid.
      string msgRetorno = "";
      
      // Each check adds its own message, or nothing, to the running text.
      try { 
        msgRetorno += ConsistirFilial( os.CodFilial );
        // The number is checked as text. A new order whose Id is 0 lies within the range passed.
        msgRetorno += ConsistirNumero( os.Id.ToString() );
        msgRetorno += ConsistirNome( os.Nome );
        msgRetorno += ConsistirDescricao( os.Descricao );
        // Dates are passed as text in the current culture's default format, including the
        // 1900-01-01 "no date" value.
        msgRetorno += ConsistirDataInicio( os.DataInicio.ToString() );
        msgRetorno += ConsistirDataTermino( os.DataTermino.ToString() );
        msgRetorno += ConsistirDataPrevistaInicio( os.DataPrevistaInicio.ToString() );
        msgRetorno += ConsistirDataPrevistaTermino( os.DataPrevistaTermino.ToString() );
        msgRetorno += ConsistirQuantidade( os.Quantidade.ToString() );
        msgRetorno += ConsistirProduto( os.Produto.Codigo );
        msgRetorno += ConsistirStatus( os.Status );
        msgRetorno += ConsistirOrdem( os.Ordem );
        msgRetorno += ConsistirModeloOS( os.Modelo );
        // The lot is checked against the order's own product.
        msgRetorno += ConsistirLote( os.Produto.Codigo, os.CodLote ); 
        msgRetorno += ConsistirPosicao( os.Posicao ); 

        // Each phase is checked on its own, including its materials, operations and template
        // codes.
        foreach( PcpOSFase fase in os.Fases ) {
          msgRetorno += Consistir( fase );
        }

        foreach( PcpOSApontamento apontamento in os.Apontamentos ) {
          // Audit rows merged in from Logg are not progress entries, so they are not checked.
          if( apontamento.CodFase == "Logg" ) { continue; }
          msgRetorno += Consistir( os, apontamento );
        }

        // The balance check runs across all phases once each phase has been checked on its own.
        msgRetorno += ConsistirBalanceamento( os );

        // Empty only when every check, including the balance check, added nothing.
        return msgRetorno;
      } catch( Exception e ) {
        // Only exceptions thrown by the checks, such as lookup failures, reach here. Invalid data
        // comes back as messages, not exceptions.
        throw new Exception( "PcpOSDAL - Falha na consistência de OS. \n" + e.Message );            
      }

    }



    /// <summary>
    /// Phase quantities may be zero. Materials need a planned quantity above zero, as
    /// ConsistirQuantidade requires.
    /// </summary>
    public static string Consistir( PcpOSFase fase ) {
      // Collects messages for the phase and its children. An empty result means the phase is
      // valid.
      string msgRetorno = ""; 

      try { 
        // The phase code must pass ConsistirAlfa with a limit of 20.
        msgRetorno += ConsistirCodigoFase( fase.CodFase );
        msgRetorno += ConsistirFaseNome( fase.Nome );
        msgRetorno += ConsistirFaseDescricao( fase.Descricao );
        msgRetorno += ConsistirProduto( fase.Produto.Codigo );
        // The phase's planned, produced and non-conforming quantities all use the check that
        // allows zero.
        msgRetorno += ConsistirQuantidadeZero( fase.Quantidade.ToString() );
        msgRetorno += ConsistirQuantidadeZero( fase.QuantidadeProduzida.ToString() );
        msgRetorno += ConsistirQuantidadeZero( fase.QuantidadeNaoConformidade.ToString() );
        msgRetorno += ConsistirMotivoNaoConformidade( fase.MotivoNaoConformidade );
        msgRetorno += ConsistirFaseOrdem( fase.Ordem );
        msgRetorno += ConsistirStatus( fase.Status );
        msgRetorno += ConsistirCCusto( fase.CodCCusto );
        msgRetorno += ConsistirDataInicio( fase.DataInicio.ToString() );
        msgRetorno += ConsistirDataTermino( fase.DataTermino.ToString() );
        msgRetorno += ConsistirDataPrevistaInicio( fase.DataPrevistaInicio.ToString() );
        msgRetorno += ConsistirDataPrevistaTermino( fase.DataPrevistaTermino.ToString() );
        msgRetorno += ConsistirDestino( fase.Destino );
        // Position is checked for every phase, so a phase needs a code PcpPosicaoDAL.VerSeExiste
        // accepts.
        msgRetorno += ConsistirPosicao( fase.Posicao );

        // Each material's product, quantities, costs, cost centre, origin, order and loss are
        // checked.
        foreach( PcpOSInsumo insumo in fase.Insumos ) {
          msgRetorno += Consistir( insumo );
        }

        foreach( PcpOSOperacao operacao in fase.Operacoes ) {
          msgRetorno += Consistir( operacao );
        }

        // Checks the code list fase.Modelos, not ListaFaseModelos, which is the list that gets
        // saved.
        foreach(string modelo in fase.Modelos ) {
          msgRetorno += ConsistirModelo( modelo );
        }
        
      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na consistência de fase de OS. " + e.Message );            
      }

      return msgRetorno;
    }



    /// <summary>
    /// Collects messages for one material. Only the planned quantity must be above zero; real,
    /// fixed and cost values may be zero.
    /// </summary>
    public static string Consistir( PcpOSInsumo insumo ) {
      string msgRetorno = ""; 

      try { 
        msgRetorno += ConsistirProduto( insumo.Produto.Codigo );
        // Planned quantity must be at least 0.0001, so a material with nothing planned is
        // rejected.
        msgRetorno += ConsistirQuantidade( insumo.QuantidadeConsumidaPrevista.ToString() );
        msgRetorno += ConsistirQuantidadeZero( insumo.QuantidadeConsumidaReal.ToString() );
        msgRetorno += ConsistirCusto( insumo.CustoPrevisto.ToString() );
        msgRetorno += ConsistirCusto( insumo.CustoReal.ToString() );
        msgRetorno += ConsistirInsumoOrdem( insumo.Ordem ); 
        msgRetorno += ConsistirQuantidadeZero( insumo.QuantidadeFixada.ToString() );
        msgRetorno += ConsistirCCusto( insumo.CodCCusto );
        msgRetorno += ConsistirOrigem( insumo.Origem );
        msgRetorno += ConsistirInsumoOrdem( insumo.Ordem );
        msgRetorno += ConsistirPercPerda( insumo.PercPerda.ToString() );
      
      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na consistência de insumo de OS. " + e.Message );            
      }

      return msgRetorno;
    }



    /// <summary>
    /// Checks an operation's code, whole minutes and description.
    /// </summary>
    public static string Consistir( PcpOSOperacao operacao ) {
      string msgRetorno = "";
          
      try { 
        msgRetorno += ConsistirCodigoOperacao( operacao.Codigo );
        // Minutes come in as the text of an int and must be whole, from 0 to 99999.
        msgRetorno += ConsistirMinutos( operacao.Minutos.ToString() );
        msgRetorno += ConsistirDescricaoOperacao( operacao.Descricao );

      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na consistência de operação de OS. " + e.Message );            
      }

      return msgRetorno;
    }

    /// <summary>
    /// Checks one phase template code by passing it to ConsistirModeloFase.
    /// </summary>
    public static string ConsistirModelo( string modelo ) {
      string msgRetorno = "";
          
      try { 
        msgRetorno += ConsistirModeloFase( modelo );

      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na consistência de modelo de OS. " + e.Message );            
      }

      return msgRetorno;
    }

    /// <summary>
    /// Checks the lot together with StatusAtual, because a lot is required only when concluding a
    /// lot-controlled product.
    /// </summary>
    public static string Consistir( PcpOS os, PcpOSApontamento apontamento ) {
      // Collects messages for one progress entry. The order argument is not read.
      string msgRetorno = "";
          
      try { 
        msgRetorno += ConsistirApontamentoData( apontamento.Data.ToString() );
        msgRetorno += ConsistirApontamentoResponsavel( apontamento.Responsavel );
        msgRetorno += ConsistirApontamentoQuantidade( apontamento.QuantidadeProduzida.ToString() );
        msgRetorno += ConsistirApontamentoQuantidadeNConformidade( apontamento.QuantidadeNConformidade.ToString() );
        // The entry's product code must exist.
        msgRetorno += ConsistirApontamentoProduto( apontamento.Produto.Codigo );
        // The product object is passed so its Lote flag can be checked together with StatusAtual.
        msgRetorno += ConsistirApontamentoLote( apontamento.Produto, apontamento.Lote, apontamento.StatusAtual );
        msgRetorno += ConsistirApontamentoMotivo( apontamento.Motivo );
        msgRetorno += ConsistirApontamentoTexto( apontamento.Texto );
        msgRetorno += ConsistirApontamentoStatus(  apontamento.StatusAtual );
        msgRetorno += ConsistirApontamentoStatus(  apontamento.StatusAnterior );
        // Checks that the step from the previous status to the new one is allowed.
        msgRetorno += ConsistirApontamentoEvolucao(  apontamento.StatusAnterior , apontamento.StatusAtual );
        // The entry's position and both nature codes must exist.
        msgRetorno += ConsistirPosicao( apontamento.CodPosicao );
        msgRetorno += ConsistirApontamentoNatureza(  apontamento.CodNaturezaConsumo );
        msgRetorno += ConsistirApontamentoNatureza(  apontamento.CodNaturezaProducao );

      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na consistência de apontamento de OS. " + e.Message );            
      }

      return msgRetorno;
    }

    

    /// <summary>
    /// Returns a message ending in a line break when the branch code is unknown.
    /// </summary>
    public static string ConsistirFilial( string filial ) {
      string msgRetorno = "";

      if( !Persistencia.Cadastro.FilialDAL.Existe( filial ) )
        msgRetorno = "Filial inválida.  " + filial + Environment.NewLine;

      return msgRetorno;
    }



    /// <summary>
    /// Returns a message when the order number is not a whole number in the allowed range.
    /// </summary>
    public static string ConsistirNumero( string numero ) {
      string msgRetorno = "";

      // The number is checked as text with no decimals and a top value of 999999.
      if( Util.ConsistirNum( numero, 0, 0, 999999 ) != "" ) { 
        msgRetorno = "Número inválido. " + numero + Environment.NewLine;
      }
      
      return msgRetorno;
    }

    

    /// <summary>
    /// Limit of 40 characters. Each message ends with a line break, so the messages join into one
    /// list.
    /// </summary>
    public static string ConsistirNome( string nome ) {
      string msgRetorno = "";
      
      if( Util.ConsistirAlfa( nome, 40 ) != "" )
        msgRetorno = "Nome da OS inválido. " + nome.Trim() + Environment.NewLine;

      return msgRetorno;
    }



    /// <summary>
    /// Description up to 2000 characters, checked with ConsistirAlfaBranco.
    /// </summary>
    public static string ConsistirDescricao( string descricao ) {
      string msgRetorno = "";
          
      if( Util.ConsistirAlfaBranco( descricao, 2000 ) != "" )
        msgRetorno = "Descrição da OS inválida. " + descricao.Trim() + Environment.NewLine;

      return msgRetorno;
    }

    
    
    /// <summary>
    /// Two steps: a plain date check, then the check with the two numbers passed. Either failure
    /// gives the same message, which carries neither the value nor a line break, so the next
    /// message continues on the same line.
    /// </summary>
    public static string ConsistirDataInicio( string dataInicio ) {
      string msgRetorno = "";
      
      if( Util.ConsistirData( dataInicio ).Equals( "" ) ) {
        if( Util.ConsistirData( dataInicio, 20*3600, 2*3600 ) != "" )
          msgRetorno = "Data de início inválida. ";
      } else { 
        msgRetorno = "Data de início inválida. ";
      }
      
      return msgRetorno;
    }



    /// <summary>
    /// Same two-step check and same message form as the start date.
    /// </summary>
    public static string ConsistirDataTermino( string dataTermino ) {
      string msgRetorno = "";
      
      if( Util.ConsistirData( dataTermino ).Equals( "" ) ) {
        if( Util.ConsistirData( dataTermino, 20*3600, 2*3600 ) != "" )
          msgRetorno = "Data de término inválida. ";
      } else { 
        msgRetorno = "Data de término inválida. ";
      }
      
      return msgRetorno;
    }

    
    
    /// <summary>
    /// Only the check with the two numbers is run for planned dates. The message has no value and
    /// no line break.
    /// </summary>
    public static string ConsistirDataPrevistaInicio( string dataPrevInicio ) {
      string msgRetorno = "";
      
      if( Util.ConsistirData( dataPrevInicio, 2*3600, 2*3600 ) != "" )
        msgRetorno = "Data prevista de início inválida. ";          
      
      return msgRetorno;
    }



    /// <summary>
    /// Same single check as the planned start date.
    /// </summary>
    public static string ConsistirDataPrevistaTermino( string dataPrevTermino ) {
      string msgRetorno = "";
          
      if( Util.ConsistirData( dataPrevTermino, 2*3600, 2*3600 ) != "" )
        msgRetorno = "Data prevista de término inválida. ";          
      
      return msgRetorno;
    }



    /// <summary>
    /// Any text returned by ProdutoDAL.ConsistirCodigoAlternativo counts as invalid.
    /// </summary>
    public static string ConsistirProduto( string codProduto ) {
      string msgRetorno = "";      

      if( Persistencia.Cadastro.ProdutoDAL.ConsistirCodigoAlternativo( codProduto ) != "" ) 
        msgRetorno = "Código de Produto inválido.  " + codProduto + Environment.NewLine;

      return msgRetorno;
    }



    public static string ConsistirQuantidade( string quantidade ) {
      // Quantity with up to 8 decimals and a minimum of 0.0001, so zero is rejected.
      string msgRetorno = Util.ConsistirNum( quantidade, 8, 0.0001m, 9999999 );
      // The detail from Util.ConsistirNum is replaced by a shorter message that includes the
      // value.
      if( msgRetorno != "" ) {
        msgRetorno = "Quantidade inválida " + quantidade + Environment.NewLine;
      }

      return msgRetorno;
    }



    public static string ConsistirQuantidadeZero( string quantidade ) {
      // Same as ConsistirQuantidade but allows zero.
      string msgRetorno = Util.ConsistirNum( quantidade, 8, 0.0000m, 9999999 );
      if( msgRetorno != "" ) {
        msgRetorno = "Quantidade inválida " + quantidade + Environment.NewLine;
      }

      return msgRetorno;
    }



    /// <summary>
    /// The code must be a key of PcpOS.Statuss. The same check is used for both orders and phases.
    /// </summary>
    public static string ConsistirStatus( string status ) {
      string msgRetorno = "";
      if( !PcpOS.Statuss.ContainsKey( status ) ) {
        msgRetorno = "Status inválido.  " + status + Environment.NewLine;
      }

      return msgRetorno;
    }



    /// <summary>
    /// Up to 6 characters, checked with ConsistirAlfaBranco.
    /// </summary>
    public static string ConsistirOrdem( string ordem ) {
      string msgRetorno = "";
      
      if( Util.ConsistirAlfaBranco( ordem, 6 ) != "" )
        msgRetorno = "Ordem inválida. " + ordem.Trim() + Environment.NewLine;

      return msgRetorno;
    }


    /// <summary>
    /// Checks an optional lot against the given product.
    /// </summary>
    public static string ConsistirLote( string codProduto, string lote ) {
      string msgRetorno = "";      

      // An empty lot is accepted. Otherwise the lot must exist for that product.
      if( lote != "" ) {
        if( !ProdutoLoteDAL.Existe( codProduto, lote ) )  
          msgRetorno = "Código de lote da OS inválido. " + lote.Trim() + Environment.NewLine;
      }

      return msgRetorno;
    }

    /// <summary>
    /// Position must be found by PcpPosicaoDAL.VerSeExiste. The message trims the code.
    /// </summary>
    public static string ConsistirPosicao( string posicao ) {
      string msgRetorno = "";      

      if( !PcpPosicaoDAL.VerSeExiste(posicao) )
        msgRetorno = "Código de posição inválido. " + posicao.Trim() + Environment.NewLine; 

      return msgRetorno;
    }


    public static string ConsistirModeloOS( string modelo ) {
      // An empty or blank template means no template and is accepted. Any other code must exist
      // with origin ORDEM.
      if( string.IsNullOrWhiteSpace( modelo ) ) { return ""; }
      
      string msgRetorno = "";      

      // Only templates with origin ORDEM are accepted for an order. Phase templates use FASE.
      if( !  Persistencia.Cofiguracao.ModelumDAL.Existe( modelo, "ORDEM" ) )
        msgRetorno = "Modelo de formulário para emissão de os inválido. " + modelo.Trim() + Environment.NewLine; 

      return msgRetorno;
    }



    /// <summary>
    /// Returns a message when PcpEngenhariaDAL.Existe does not find an engineering for the product
    /// code.
    /// </summary>
    public static string ConsistirEngenharia( string codEngenharia ) {
      string msgRetorno = "";

      if( !PcpEngenhariaDAL.Existe( codEngenharia ) )
        msgRetorno = "Produto sem engenharia.  " + codEngenharia + Environment.NewLine;

      return msgRetorno;
    }



    /// <summary>
    /// Phase code up to 20 characters, checked with ConsistirAlfa.
    /// </summary>
    public static string ConsistirCodigoFase( string codFase ) {
      string msgRetorno = "";

      if( Util.ConsistirAlfa( codFase, 20 ) != "" )  {
        msgRetorno = "Código da fase inválido. " + codFase + Environment.NewLine;
      }

      return msgRetorno;
    }



    /// <summary>
    /// Phase name up to 60 characters.
    /// </summary>
    public static string ConsistirFaseNome( string nome ) {
      string msgRetorno = "";
      
      if( Util.ConsistirAlfa( nome, 60 ) != "" )
        msgRetorno = "Nome da fase inválido. " + nome.Trim() + Environment.NewLine;

      return msgRetorno;
    }

    
    
    /// <summary>
    /// Phase description up to 250 characters, checked with ConsistirAlfa, where the order's
    /// description uses ConsistirAlfaBranco.
    /// </summary>
    public static string ConsistirFaseDescricao( string descricao ) {
      string msgRetorno = "";
          
      if( Util.ConsistirAlfa( descricao, 250 ) != "" )
        msgRetorno = "Descrição inválida. " + descricao.Trim() + Environment.NewLine;

      return msgRetorno;
    }



    /// <summary>
    /// An empty reason is accepted. Otherwise the reason must exist.
    /// </summary>
    public static string ConsistirMotivoNaoConformidade( string motivo ) {
      string msgRetorno = "";

      if( motivo != "" ) {
        if( !PcpMotivoDAL.Existe( motivo ) )
          msgRetorno = "Motivo de não conformidade inválido. " + motivo.Trim() + Environment.NewLine;
      }

      return msgRetorno;
    }



    /// <summary>
    /// Phase Ordem up to 6 characters.
    /// </summary>
    public static string ConsistirFaseOrdem( string ordem ) {
      string msgRetorno = "";
      
      if( Util.ConsistirAlfaBranco( ordem, 6 ) != "" )
        msgRetorno = "Ordem da fase inválida. " + ordem.Trim() + Environment.NewLine;

      return msgRetorno;
    }



    /// <summary>
    /// The cost centre must exist. The same check is used for phases and materials.
    /// </summary>
    public static string ConsistirCCusto( string codCCusto ) {
      string msgRetorno = "";

      if( !CCustoDAL.Existe( codCCusto ) )
        msgRetorno = "Centro de Custo inválido.  " + codCCusto + Environment.NewLine;

      return msgRetorno;
    }

    
    
    /// <summary>
    /// The origin must be in the PcpOSInsumo.Origens range.
    /// </summary>
    public static string ConsistirOrigem( string origem ) {
      string msgRetorno = "";
      
      if( Util.ConsistirFaixa( origem, PcpOSInsumo.Origens ) != "" )
        msgRetorno = "Origem inválida.  " + origem + Environment.NewLine;

      return msgRetorno;
    }
 


    /// <summary>
    /// The destination must be in PcpOSFase.DestinosValidos.
    /// </summary>
    public static string ConsistirDestino( string destino ) {
      string msgRetorno = "";
      
      if( Util.ConsistirFaixa( destino, PcpOSFase.DestinosValidos ) != "" )
        msgRetorno = "Destino inválido.  " + destino + Environment.NewLine;

      return msgRetorno;
    }
 
    /// <summary>
    /// A phase template must exist with origin FASE.
    /// </summary>
    public static string ConsistirModeloFase( string modelo ) {
      string msgRetorno = "";      

      if( !  Persistencia.Cofiguracao.ModelumDAL.Existe( modelo, "FASE" ) )
        msgRetorno = "Modelo de formulário para emissão de fase inválido. " + modelo.Trim() + Environment.NewLine; 

      return msgRetorno;
    }



    /// <summary>
    /// Cost may be zero and uses the same decimal limits as quantities.
    /// </summary>
    public static string ConsistirCusto( string custo ) {
      string msgRetorno = Util.ConsistirNum( custo, 8, 0.0000m, 9999999 );
      
      if( msgRetorno != "" )
        msgRetorno = "Custo Inválido " + custo + Environment.NewLine;

      return msgRetorno;
    }



    public static string ConsistirCodigoOperacao( string codigo ) {
      string msgRetorno = "";

      // After trimming, the code must be 1 to 16 uppercase letters or digits. Lowercase and spaces
      // inside the code are rejected.
      if( !System.Text.RegularExpressions.Regex.IsMatch( codigo.Trim(), "(^[0-9A-Z]{1,16}$)" ) ) {
        msgRetorno = "Código da operação inválido. " + codigo + Environment.NewLine;
      }

      return msgRetorno;
    }

   

    /// <summary>
    /// Whole minutes only, since 0 decimals are allowed.
    /// </summary>
    public static string ConsistirMinutos( string minutos ) {
      string msgRetorno = Util.ConsistirNum( minutos, 0, 0m, 99999 );
          
      if( msgRetorno != "" )
        msgRetorno = "Minutos Inválidos " + minutos + Environment.NewLine;

      return msgRetorno;
    }

   

    /// <summary>
    /// Operation description up to 1800 characters. The message starts with a space.
    /// </summary>
    public static string ConsistirDescricaoOperacao( string descricao ) {
      string msgRetorno = "";
      
      if( Util.ConsistirAlfaBranco( descricao, 1800 ) != "" )
        msgRetorno = " Descrição da Operação inválida. " + descricao.Trim() + Environment.NewLine;

      return msgRetorno;
    }


    /// <summary>
    /// Looks for the code among the phases in memory. The first exact match ends the search.
    /// </summary>
    public static string ConsistirFase( PcpOS os, string codFase ) {
      string msgRetorno = "";
      
      bool fmtAchou = false;
      foreach( PcpOSFase fase in os.Fases ) {
        if( fase.CodFase.Equals( codFase ) ) {
          fmtAchou = true;
          break;
        }
      }

      if( !fmtAchou )
        msgRetorno = " Fase inválida. " + codFase.Trim() + Environment.NewLine;

      return msgRetorno;
    }



    /// <summary>
    /// Material Ordem up to 6 characters.
    /// </summary>
    public static string ConsistirInsumoOrdem( string ordem ) {
      string msgRetorno = "";
      
      if( Util.ConsistirAlfaBranco( ordem, 6 ) != "" )
        msgRetorno = "Ordem em Insumos inválida. " + ordem.Trim() + Environment.NewLine;

      return msgRetorno;
    }


    /// <summary>
    /// Reports the phase if two materials share the same Ordem or the same product code. Each is
    /// checked on its own, not as a pair.
    /// </summary>
    public static string ConsistirInsumoDuplo( PcpOSFase fase ) {
      // Each material is compared with every material, itself included, so each count is at least
      // 1. A count above 1 means a repeat. For example, two materials with Ordem "1" give acho1 =
      // 2 and the phase is reported once.
      string msgRetorno = "";
      
      bool fmtAchou = false;
      foreach( PcpOSInsumo insumo in fase.Insumos ) {
        int acho1 = 0;
        int acho2 = 0;
        foreach( PcpOSInsumo insumo1 in fase.Insumos ) {
          if( insumo1.Ordem.Equals( insumo.Ordem ) ) {
            acho1 ++;
            if( acho1 > 1 )
              fmtAchou = true;
          }
          if( insumo1.Produto.Codigo.Equals( insumo.Produto.Codigo ) ) {
            acho2 ++;
            if( acho2 > 1 )
              fmtAchou = true;
          }
        }
      }

      if( fmtAchou )
        msgRetorno = " Duplicidade de insumos numa fase. " + fase.CodFase.Trim() + Environment.NewLine;

      return msgRetorno;
    }



    /// <summary>
    /// Collects a message when the loss percentage is outside 0 to 100.
    /// </summary>
    public static string ConsistirPercPerda( string percPerda ) {
      // Loss percentage from 0 to 100.
      string msgRetorno = Util.ConsistirNum( percPerda, 8, 0.0000m, 100 );
          
      if( msgRetorno != "" )
        msgRetorno = " Percentual de Perda Inválido " + percPerda + Environment.NewLine;

      return msgRetorno;
    }



    /// <summary>
    /// For each product a phase makes for the order itself (Destino P), total phase output must
    /// equal total planned use of that product as a material with Origem P. The second pass checks
    /// the same thing from the material side. For example, 10 produced and 8 consumed gives "produz
    /// 10 e a fórmula consome 8".
    /// </summary>
    public static string ConsistirBalanceamento( PcpOS os ) {
      // Messages from both passes are collected here before the heading is added.
      string msgRetorno = "";
      
      foreach( PcpOSFase fase in os.Fases ) {
        // Only phases whose output stays in the order are checked. Phases sending to stock are
        // skipped.
        if( fase.Destino.Equals( "P" ) ) {
          decimal qProduzida = 0;
          decimal qConsumida =0;
          foreach( PcpOSFase faseProd in os.Fases ) {
            // The sum covers every P phase making the same product, so two such phases count
            // together.
            if( faseProd.Produto.Codigo.Equals( fase.Produto.Codigo ) ) {       
              if( faseProd.Destino.Equals( "P" ) ) {
                qProduzida += faseProd.Quantidade;
              }
            }
          }          
          foreach( PcpOSFase faseCons in os.Fases ) {
            foreach( PcpOSInsumo insumo in faseCons.Insumos ) {
              if( insumo.Produto.Codigo.Equals( fase.Produto.Codigo ) ) {       
                if( insumo.Origem == "P" ) {
                  qConsumida += insumo.QuantidadeConsumidaPrevista;
                }
              }
            }
          }      

          // Decimal comparison is exact, so any leftover difference from truncation counts as
          // unbalanced.
          if( qProduzida != qConsumida ) {
            // The message is added once for each P phase of the product. For example, two phases
            // making the same unbalanced product give the same line twice.
            msgRetorno += "Produto " + fase.Produto.Codigo.Trim() + " produz " + qProduzida + " e a fórmula consome " + qConsumida + Environment.NewLine;
          }
        }
      }

      // Second pass, from the material side: each material taken from the order itself is checked
      // against the output of the phases that make its product.
      foreach( PcpOSFase fase in os.Fases ) {
        foreach( PcpOSInsumo insumo in fase.Insumos ) {          
          if( insumo.Origem.Equals( "P" ) ) {        
            decimal qProduzida = 0;
            decimal qConsumida =0;
            foreach( PcpOSFase faseCons in os.Fases ) {
              foreach( PcpOSInsumo insumoX in faseCons.Insumos ) {
                if( insumoX.Produto.Codigo.Equals( insumo.Produto.Codigo ) ) {       
                  if( insumoX.Origem.Equals( "P" ) ) {
                    qConsumida += insumoX.QuantidadeConsumidaPrevista;
                  }
                }
              }
            }

            foreach( PcpOSFase faseProd in os.Fases ) {
              if( faseProd.Produto.Codigo.Equals( insumo.Produto.Codigo ) ) {       
                if( faseProd.Destino.Equals( "P" ) ) {
                  qProduzida += faseProd.Quantidade;
                }
              }
            }          
            
            if( qProduzida != qConsumida ) {
              // Repeats once for each P material of the same product, just as the first pass
              // repeats for each phase.
              msgRetorno += "Produto " + insumo.Produto.Codigo.Trim() + " consome " + qConsumida + " e a fórmula produz " + qProduzida + Environment.NewLine;
            }
          }
        }
      }

      // The heading is added only when something is out of balance, so an empty result still means
      // valid.
      if( msgRetorno != "" )

        msgRetorno = "Fórmula Desbalanceada. " + Environment.NewLine + msgRetorno + Environment.NewLine; 

      return msgRetorno;
    }



    //
    // Processamentos
    //

    public static string Execucao( PcpOS os, List<PcpOSApontamento> lista ) {
      // All entries are checked before anything is written. One bad entry rejects the whole batch.
      string msgRetorno = "";      
      // Each entry is checked with the order-level Consistir. The messages of all entries are
      // joined.
      foreach( PcpOSApontamento apontamento in lista ) {
        msgRetorno += Consistir( os, apontamento );
      }
      // Nothing is written if any entry has a message.
      if( msgRetorno != "" ) {
        throw new Exception( "PcpOSDAL - Execução de OS\n" + msgRetorno );
      }
      
      using( var conn = new SqlConnection( RegraNegocio.Conexao ) ){
        conn.Open();
        using( var transacao = conn.BeginTransaction() ) {  
          using( var command = conn.CreateCommand() ) {  
            command.Transaction = transacao;   
        
            foreach( PcpOSApontamento apontamento in lista ) {
            
              // The per-entry message is not read. A failing entry throws, and the transaction is
              // disposed without a commit.
              Execucao( os, apontamento, command );
            }

            // Only the writes on this command are committed here. Nested calls such as
            // Alterar(os), PedidoDAL.Editar and MVDAL.Incluir open their own connections and
            // transactions.
            transacao.Commit();
            
            // Empty here, since any failure has already thrown.
            return msgRetorno;
          }
        }
      }

    }



    /// <summary>
    /// Applies one progress entry: it may raise a material request, post a stock entry, move the
    /// phase status, work out the order status, then save the entry and the order.
    /// </summary>
    public static string Execucao( PcpOS os, PcpOSApontamento apontamento, SqlCommand command  ) {
      // Set by AbrirFase or ConcluirFase. A non-empty value stops the entry and order from being
      // saved below.
      string msgRetorno = "";     

      try {
        // If no phase has the entry's code, an empty phase is used and the status changes below
        // touch no stored phase.
        PcpOSFase fase = new PcpOSFase();
        // Stops at the first phase whose code matches the entry's code exactly.
        foreach( PcpOSFase faseX in os.Fases ) {
          if( faseX.CodFase.Equals( apontamento.CodFase ) ) {
            fase = faseX;
            break;
          }
        }
       
        // Inclusão de apontamento apenas se o status não se altera
        if( apontamento.StatusAnterior.Equals( apontamento.StatusAtual ) ) {
          // The entry joins os.Apontamentos in memory before the order is saved.
          os.Apontamentos.Add( apontamento );
          // Alterar(os) validates, reads the stored order and saves on its own connection and
          // transaction.
          msgRetorno = Alterar( os );
          // Returns a fixed text, so this path always gives a non-empty message.
          return "Pós alterar OS somente com apontamento na OS\n" + msgRetorno;
        }

        // Atividades necessárias a serem tomadas nas mudanças de status
        switch( apontamento.StatusAtual ) {       
          // TT means "activate" and is stored as AT. AbrirFase runs once for each phase still in
          // IN.
          case "TT": 
            apontamento.StatusAtual = "AT";
            foreach( PcpOSFase fase1 in os.Fases ) {
              if( fase1.Status.Equals( "IN" )  ) {
                msgRetorno = AbrirFase( os, apontamento, fase );
              }
            }
            break;

          case "AT":
            // The phase is set to AT before the material request is raised for its materials.
            fase.Status = "AT"; 
            msgRetorno = AbrirFase( os, apontamento, fase ); 
            if( msgRetorno != "" )
              msgRetorno = "Pós abertura de fase de apontamento \n" + msgRetorno;
            break;  
          
          // The execution start date is taken from the entry.
          case "EX": fase.DataInicio = apontamento.Data;
            fase.Status = "EX"; 
            break; 

          // Only the status changes. Dates and quantities stay as they were.
          case "PZ":fase.Status = "PZ"; 
            break; 

          // The stock entry is posted before the phase fields are updated. An exception from it
          // means no phase or order change is saved.
          case "CN": 
            msgRetorno = ConcluirFase( os, apontamento );
            // The produced and non-conforming quantities replace the phase's values; they are not
            // added to them.
            fase.QuantidadeProduzida = apontamento.QuantidadeProduzida;
            fase.QuantidadeNaoConformidade = apontamento.QuantidadeNConformidade; 
            fase.MotivoNaoConformidade = apontamento.Motivo;
            fase.DataTermino = apontamento.Data; 
            fase.Status = "CN"; 
            break; 

          // Cancelling records the end date and the CC status.
          case "CC": fase.DataTermino = apontamento.Data; fase.Status = "CC"; break; 
        }

        // Determina o status da OS
        int statusCN = 0, statusAT =0, statusIN = 0, statusCC = 0, statusEX =0, statusPZ = 0; 
        // Counts the phases in each status after the change above.
        foreach( PcpOSFase fase1 in os.Fases ) {
          if( fase1.Status.Equals( "IN" ) ) statusIN++;
          if( fase1.Status.Equals( "AT" ) ) statusAT++;
          if( fase1.Status.Equals( "EX" ) ) statusEX++;
          if( fase1.Status.Equals( "PZ" ) ) statusPZ++;
          if( fase1.Status.Equals( "CC" ) ) statusCC++;
          if( fase1.Status.Equals( "CN" ) ) statusCN++;
        }
        // Each later test overrides the earlier ones, so the priority is CN, then AT, EX, PZ, CC,
        // IN. For example, one phase CN and one EX give CN, and one PZ and one CC give PZ.
        os.Status = "IN";
        if( statusCC != 0 ) os.Status = "CC"; 
        if( statusPZ != 0 ) os.Status = "PZ"; 
        if( statusEX != 0 ) os.Status = "EX"; 
        if( statusAT != 0 ) os.Status = "AT"; 
        if( statusCN != 0 ) os.Status = "CN";

        // Armazena apontamento na OS
        if( msgRetorno.Equals( "" ) ) {
          // Written on this method's command, inside the batch transaction.
          IncluirApontamento( os, apontamento, command );
        }

        // Altera OS
        if( msgRetorno.Equals( "" ) ) {
          // Saves the order on a separate connection and transaction. It commits on its own, apart
          // from the entry written just above.
          Alterar( os );
        }
        return msgRetorno;

      } catch( Exception e ) {
        // Adds any message already collected after the failure text.
        throw new Exception( "PcpOSDAL - Falha no processamento de apontamento \n" + e.Message + "\n" + msgRetorno );            
      }

    }

    /// <summary>
    /// Raises an internal material request (Fato SIN) for the phase's materials, priced at each
    /// product's average cost, with the phase's cost centre as the agent.
    /// </summary>
    private static string AbrirFase( PcpOS os, PcpOSApontamento apontamento, PcpOSFase fase ) {

      try {
        // The request is built in memory and saved by PedidoDAL.Editar at the end.
        Pedido            pedidoInterno = new Pedido();
        pedidoInterno.Fato              = "SIN";
        pedidoInterno.Filial.Codigo     = os.CodFilial;
        // The reference text "OS n Fase seq" and SeqFase tie the request to the phase.
        // GetRequisicoes and VerificarAtendimento find it through SeqFase.
        pedidoInterno.NumeroExterno     = "OS " + os.Id.ToString() + " Fase " + fase.Seq.ToString();
        // The operation and nature come from the entry's consumption codes.
        pedidoInterno.Operacao.Id       = apontamento.CodOperacaoConsumo;
        pedidoInterno.Tic               = "IN";
        pedidoInterno.Agente.Codigo     = fase.CodCCusto;
        pedidoInterno.CodCCusto         = fase.CodCCusto;
        pedidoInterno.SeqFase           = fase.Seq;
        pedidoInterno.TipoProducao      = "OS";
        pedidoInterno.Natureza.Id       = apontamento.CodNaturezaConsumo;
        pedidoInterno.Observacao        = "Abertura da fase " + apontamento.CodFase.Trim() +" da OS " + os.Id.ToString();
        // Both the request date and the expected delivery date are set to the current time.
        pedidoInterno.DataPedido        = DateTime.Now;
        pedidoInterno.DataPrevEntrega   = DateTime.Now;

        decimal custoTotal = 0;
        decimal valorTotal = 0;

        // Items are numbered from 1 in the order of the phase's materials.
        int seqItem = 0;
        foreach( PcpOSInsumo insumo in fase.Insumos ) {
          PedidoItem item                 = new PedidoItem();
          seqItem ++;
          item.Item                       = seqItem;
          // The running total is not truncated, unlike each item's Valor. For example, two items
          // of 1.005 give a total of 2.01, while their item values add up to 2.00.
          custoTotal                      += insumo.QuantidadeConsumidaPrevista * insumo.Produto.CustoMedio;
          item.CodAlternativo             = insumo.Produto.Codigo;
          item.Produto                    = insumo.Produto;
          item.Nome                       = item.Produto.Nome;
          // The ordered quantity is the material's planned use.
          item.QPedida                    = insumo.QuantidadeConsumidaPrevista;
          // QReal comes from the entry's produced quantity times the secondary proportion, not
          // from the material.
          item.QReal                      = apontamento.QuantidadeProduzida * apontamento.Produto.Secundario.Proporcao;
          item.VrUnit                     = insumo.Produto.CustoMedio;
          item.PrecoUnitTabela            = insumo.Produto.CustoMedio;
          item.PrecoUnitTabelaMin         = insumo.Produto.CustoMedio;
          item.PrecoUnitTabelaMax         = insumo.Produto.CustoMedio;
          // Truncated, not rounded, to 2 decimals. For example, 3.456 × 2 = 6.912 becomes 6.91.
          item.Valor                      = Math.Truncate( item.VrUnit * item.QPedida * 100 ) / 100 ;
          item.DataPrevEntrega            = DateTime.Now;
          pedidoInterno.Itens.Add( item ); 
          item.CFOP.Codigo                = Generico.CfopSaiDentro;

          // valorTotal follows the running cost total, so after the loop it holds the sum over all
          // materials, or 0 if there are none.
          valorTotal                      = custoTotal;
        }

        pedidoInterno.Valor                = valorTotal; 

        // The total is truncated to 2 decimals. For example, 12.349 becomes 12.34.
        pedidoInterno.Valor = Math.Truncate( pedidoInterno.Valor * 100 ) / 100 ;

        pedidoInterno.Crud              = "INCL";
        string msgRetorno = Persistencia.Cadastro.PedidoDAL.Editar( pedidoInterno );              
        // Stores the phase Seq from the request, not a request number.
        apontamento.PedidoGravado = pedidoInterno.SeqFase.ToString();    
        // A message from PedidoDAL.Editar is passed back to Execucao, which then skips saving the
        // entry and the order.
        if( msgRetorno != "" )
          msgRetorno = "Pós edição de pedido na abertura de fase de apontamento \n" + msgRetorno;

        return msgRetorno;

      } catch( Exception e ) {
        // Wraps failures from building or saving the request.
        throw new Exception( "PcpOSDAL Falha na abertura de fase \n" + e.Message );            
      }
    }


    /// <summary>
    /// Posts a stock entry (Fato EIN) for the phase's output, valued at the real material
    /// consumption times each material's average cost.
    /// </summary>
    private static string ConcluirFase( PcpOS os, PcpOSApontamento apontamento ) {
      // The real cost here is the sum of each material's real use times its average cost. For
      // example, 10 × 2.50 + 4 × 1.00 = 29.00.
      try {

        // Stays an empty phase if no phase matches the entry's code, and that empty phase is what
        // the request check and the stock entry below use.
        PcpOSFase fase = new PcpOSFase();
        MV mv = new MV();
        mv.Agente = new Agente();
        
        // Adds up over the materials of every phase whose code matches the entry.
        decimal custoMedio = 0;        
        foreach( PcpOSFase faseX in os.Fases ) {
          if( faseX.CodFase.Equals( apontamento.CodFase ) ) {
            fase = faseX;
            foreach( PcpOSInsumo insumo in faseX.Insumos ) {
              custoMedio += insumo.QuantidadeConsumidaReal * insumo.Produto.CustoMedio;              
            }
          }
        } 

        // Conclusion is refused while any request for the phase still has items not delivered or
        // cancelled.
        if( VerificarAtendimento( fase ) ) {
            // Thrown before anything is written, so the phase keeps its status and no stock entry
            // is made.
            throw new Exception( "PcpOSDAL - Há pedido de insumos ainda não entregue." );
        }

        mv.Fato                               = "EIN";
        mv.Filial.Codigo                      = os.CodFilial;
        // Each lookup below fills the object from the code set just before it.
        FilialDAL.Ler( mv.Filial );
        mv.Serie.Codigo                       = apontamento.CodSerie;
        SerieNotaDAL.Ler( mv.Serie );
        mv.Numero                             = 0;
        // The operation comes from the entry's production code, not its consumption code.
        mv.Operacao.Id                        = apontamento.CodOperacaoProducao;
        OperacaoDAL.Ler( mv.Operacao );
        mv.Valor                              = custoMedio;
        mv.Tic                                = "";

        mv.CodCCusto                          = fase.CodCCusto;
        CCusto cCusto                         = new CCusto();
        cCusto.Codigo                         = fase.CodCCusto;
        CCustoDAL.Ler( cCusto );
        mv.Agente                             = new Agente( cCusto );
        
        // SeqFase and TipoProducao tie the stock entry to this phase, as the material subqueries
        // in Ler expect.
        mv.SeqFase                            = fase.Seq;
        mv.TipoProducao                       = "OS";
        mv.Natureza.Id                        = apontamento.CodNaturezaProducao;
        NaturezaDAL.Ler( mv.Natureza );
        mv.Observacao                         = "Conclusão Fase " + fase.CodFase.Trim() +" OS " + os.Id.ToString();

        // Apontado
        MVItem item1 = new MVItem();
        // The entry's product, which CargaApontamentos takes from the phase with the same code.
        item1.Produto = apontamento.Produto;
        item1.CodSecundario = apontamento.Produto.Codigo;
        item1.Nome          = apontamento.Produto.Nome;                    
        item1.Unidade       = apontamento.Produto.Unidade;
        item1.Proporcao     = apontamento.Produto.Secundario.Proporcao;                   
        item1.Quantidade    = apontamento.QuantidadeProduzida;
        // The real quantity is the produced quantity times the secondary proportion.
        item1.QuantidadeReal = apontamento.QuantidadeProduzida * apontamento.Produto.Secundario.Proporcao;
        // Unit value is total cost over produced quantity, truncated to 4 decimals. For example,
        // 100 / 3 gives 33.3333, and the value is then trunc(33.3333 × 3 × 100) / 100 = 99.99. A
        // produced quantity of zero throws a DivideByZeroException.
        item1.VrUnit        = custoMedio / apontamento.QuantidadeProduzida;
        item1.VrUnit        = Math.Truncate( item1.VrUnit * 10000 ) / 10000 ;
        item1.Valor         = Math.Truncate( item1.VrUnit * item1.Quantidade * 100 ) / 100;
        // The header value is replaced with the truncated item value, so it may be slightly below
        // custoMedio.
        mv.Valor            = item1.Valor;
        mv.VrMercadoria     = item1.Valor;
        // Weights and volume scale with the real quantity.
        item1.PesoLiquido   = item1.QuantidadeReal * apontamento.Produto.Peso;
        item1.PesoBruto     = item1.QuantidadeReal * apontamento.Produto.PesoBruto;
        item1.Volume        = item1.QuantidadeReal * apontamento.Produto.Volume;

        // Uses the entry CFOP, where AbrirFase uses the exit one.
        item1.CFOP.Codigo =     Generico.CfopEntDentro;
        CFOPDAL.Ler( item1.CFOP ); 
        item1.CustoVenda    = apontamento.Produto.CustoVenda;                     
        item1.Custo         = apontamento.Produto.Custo; 
        
        item1.PrecoUnitTabela     = item1.VrUnit;
        item1.PrecoUnitTabelaMin  = item1.VrUnit;
        item1.PrecoUnitTabelaMax  = item1.VrUnit;

        // Only lot-controlled products ("S") carry a lot line, with the whole produced quantity in
        // that lot.
        if( apontamento.Produto.Lote.Equals( "S" ) ) {
          // The lot line carries the full produced quantity in the entry's lot.
          MVLote lote = new MVLote();
          lote.CodLote = apontamento.Lote;
          lote.Quantidade = apontamento.QuantidadeProduzida;
          item1.Lotes.Add( lote );
        }

        mv.Itens.Add( item1 );

        // MVDAL.Incluir's message becomes ConcluirFase's result. A non-empty one stops Execucao
        // from saving the entry and the order.
        string msgRetorno = MVDAL.Incluir( mv );

        return msgRetorno;

      } catch( Exception e ) {
        // Wraps failures from the request check, lookups or the stock entry.
        throw new Exception( "PcpOSDAL - Falha na conclusão de fase \n" + e.Message );            
      }
    }


    /// <summary>
    /// Marks every phase and the order as CN and saves. No stock entry or request check is done
    /// here.
    /// </summary>
    public static string ConcluirGeral( PcpOS os ) {
      // Sets every phase and the order to CN and saves through Alterar(os).
      string msgRetorno = ""; 

      try {
        // Fases
        foreach( PcpOSFase fase in os.Fases ) {
          // Only the status changes. Quantities and dates are not touched.
          fase.Status = "CN";
        }

        // Execução 
        os.Status = "CN";
        // Alterar(os) validates, reads the stored order and saves on its own transaction.
        Alterar( os );

        return msgRetorno;

      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na conclusão geral da OS. \n" + e.Message );            
      }
    }




    // Métodos de Consstência de Apontamento 
    public static string ConsistirApontamentoData( string data ) {
      // Two steps: a plain date check, then the check with the numbers passed. The messages
      // include the value and a line break.
      string msgRetorno = "";
      
      if( Util.ConsistirData( data ).Equals( "" ) ) {
        if( Util.ConsistirData( data, 20*3600, 2*360 ) != "" )
          msgRetorno = "Data de apontamento inválida. " + data + Environment.NewLine;
      } else { 
        msgRetorno = "Data de liberação inválida. " + data + Environment.NewLine;
      }
      
      return msgRetorno;    
    }

    public static string ConsistirApontamentoQuantidade( string quantidade ) {
      // Zero is allowed for produced quantities.
      string msgRetorno = Util.ConsistirNum( quantidade, 8, 0, 99999999 );
      if( msgRetorno != "" )             
        msgRetorno = "Quantidade de apontamento inválida. " + quantidade + Environment.NewLine;

      return msgRetorno;
    }

    /// <summary>
    /// Zero non-conforming quantity is accepted.
    /// </summary>
    public static string ConsistirApontamentoQuantidadeNConformidade( string quantidade ) {
      string msgRetorno = Util.ConsistirNum( quantidade, 8, 0, 99999999 );
      if( msgRetorno != "" )             
        msgRetorno = "Quantidade de não conformidade de apontamento inválida. " + quantidade + Environment.NewLine;

      return msgRetorno;
    }


    /// <summary>
    /// Checks the entry's lot against its product and status.
    /// </summary>
    public static string ConsistirApontamentoLote( Produto produto, string lote, string status ) {
      string msgRetorno = "";      

      if( lote != "" ) {
        if( !ProdutoLoteDAL.Existe( produto.Codigo, lote ) )  
          msgRetorno = "Lote de apontamento inválida. " + lote + Environment.NewLine;
      }

      // A lot-controlled product must name a lot when the entry concludes the phase. For other
      // statuses the lot may be empty.
      if( lote.Equals( "" ) && status.Equals( "CN" ) ) {
        if( produto.Lote.Equals( "S" ) )  
          msgRetorno = "Lote de apontamento inválido - precisa ser informado. " + lote + Environment.NewLine;
      }

      return msgRetorno;
    }
 

    /// <summary>
    /// The product code must exist in ProdutoDAL.
    /// </summary>
    public static string ConsistirApontamentoProduto(  string codAlternativo ) {
      string msgRetorno = "";      

      if( !ProdutoDAL.Existe( codAlternativo ) ) 
        msgRetorno = "Produto da apontamento inválido. " + codAlternativo + Environment.NewLine;

      return msgRetorno;
    }

    /// <summary>
    /// The responsible user must exist in UsuarioDAL.
    /// </summary>
    public static string ConsistirApontamentoResponsavel(  string responsavel ) {
      string msgRetorno = "";      

      if( !UsuarioDAL.Existe( responsavel ) ) 
        msgRetorno = "Responsável de apontamento inválido. " + responsavel + Environment.NewLine;

      return msgRetorno;
    }

    /// <summary>
    /// An empty reason is accepted. Otherwise it must be a known reason.
    /// </summary>
    public static string ConsistirApontamentoMotivo( string motivo ) {
      string msgRetorno = "";      

      if( motivo != "" ) {
        if( !PcpMotivoDAL.Existe( motivo ) )
          msgRetorno = "Motivo de não conformidade de apontamento inválido. " + motivo + Environment.NewLine;
      }

      return msgRetorno;
    }

    /// <summary>
    /// Text up to 180 characters.
    /// </summary>
    public static string ConsistirApontamentoTexto( string texto ) {
      string msgRetorno = "";

      if( Util.ConsistirAlfaBranco( texto, 180 ) != "" )
        msgRetorno = "Texto de apontamento inválido. " + texto.Trim() + Environment.NewLine;

      return msgRetorno;
    }

    /// <summary>
    /// The status must be in PcpOSApontamento.StatussValidos.
    /// </summary>
    public static string ConsistirApontamentoStatus( string codStatus ) {
      string msgRetorno = "";      

      if( Util.ConsistirFaixa( codStatus, PcpOSApontamento.StatussValidos ) != "" ) 
        msgRetorno = "Status de apontamento inválido.  " + codStatus + Environment.NewLine;

      return msgRetorno;
    }

    /// <summary>
    /// Allowed steps: no step back to IN. AT or TT only from IN. EX from AT or PZ. PZ only from EX.
    /// CN from AT or EX. CC only from IN. An unchanged status always passes.
    /// </summary>
    public static string ConsistirApontamentoEvolucao( string antes, string depois ) {
      // A target status not named in the switch gets no message.
      string msgRetorno = "";
      if( antes.Equals( depois ) )
        return msgRetorno;
      
      switch( depois ) {
        case "IN":
          msgRetorno = "Uma fase não pode retornar ao status inicial.  " + depois  + Environment.NewLine;
        break;        
        case "AT":
        case "TT":
          // For example, IN to AT passes and EX to AT gives the activation message.
          if( ! antes.Equals( "IN" ) ) {
            msgRetorno = "Uma fase só pode ser ativada se estiver no status inicial.  " + depois  + Environment.NewLine;            
          }
        break;        
        case "EX":
          if( ! antes.Equals( "AT" ) && ! antes.Equals( "PZ" ) ) {
            msgRetorno = "Uma fase só pode ser executada se estiver como ativada ou como paralizada.  " + depois  + Environment.NewLine;            
          }
        break;        
        case "PZ":
          // For example, EX to PZ passes and AT to PZ is rejected.
          if( ! antes.Equals( "EX" ) ) {
            msgRetorno = "Uma fase só pode ser paralizada se estiver no status de execução.  " + depois  + Environment.NewLine;            
          }
        break;        
        case "CN":
          if( ! antes.Equals( "EX" ) && ! antes.Equals( "AT" )) {
            msgRetorno = "Uma fase só pode ser concluída se estiver como ativada ou em execução.  " + depois  + Environment.NewLine;            
          }
        break;        
        case "CC":
          if( ! antes.Equals( "IN" ) ) {
            msgRetorno = "Uma fase só pode ser cancelada se estiver no status inicial.  " + depois  + Environment.NewLine;            
          }
        break;        
      }

      return msgRetorno;
    }

    
    /// <summary>
    /// The nature code must exist in NaturezaDAL.
    /// </summary>
    public static string ConsistirApontamentoNatureza( string codNatureza ) {
      string msgRetorno = "";      

      if( !NaturezaDAL.Existe( codNatureza ) ) 
        msgRetorno = "Natureza de apontamento inválida. " + codNatureza + Environment.NewLine;

      return msgRetorno;
    }

    /// <summary>
    /// Returns a message when CCustoDAL.Existe does not find the cost centre code.
    /// </summary>
    public static string ConsistirApontamentoCCusto( string codCCusto ) {
      string msgRetorno = "";      

      if( !CCustoDAL.Existe( codCCusto ) ) 
        msgRetorno = "C de Custo de apontamento inválida. " + codCCusto + Environment.NewLine;

      return msgRetorno;
    }

    /// <summary>
    /// Returns a message when OperacaoDAL.Existe does not find the operation code.
    /// </summary>
    public static string ConsistirApontamentoOperacao( string codOperacao ) {
      string msgRetorno = "";      

      if( !OperacaoDAL.Existe( codOperacao ) ) 
        msgRetorno = "Operação de apontamento inválida. " + codOperacao + Environment.NewLine;

      return msgRetorno;
    }

  


    //
    // Métodos de Manutenção de Apontamentos
    //

    public static string IncluirApontamento( PcpOS os, PcpOSApontamento apontamento ) {
      
      // The existence check runs on its own connection before the transaction. The log entry is
      // written after the commit.
      if( !Existe( os.Id  ) ){
        throw new Exception( "PcpOSDAL - Não existe a OS." );
      }
  
      // Stays empty unless the overload returns a message.
      string msgRetorno = "";
      using( var conn = new SqlConnection( RegraNegocio.Conexao ) ){
        conn.Open();
        using( var transacao = conn.BeginTransaction() ) {  
          using( var command = conn.CreateCommand() ) {  
            command.Transaction = transacao;   
            // Writes one entry on the transaction opened above.
            msgRetorno          = IncluirApontamento( os, apontamento, command );
            // Committed before logging. An entry that was skipped still gets a log line.
            transacao.Commit();
            
            LoggDAL.Incluir( "PcpOS", os.Id.ToString(), "ALTE", "" );                        
          }
          return msgRetorno;     
        }
      }

    }




    /// <summary>
    /// Inserts one progress entry row on the caller's command.
    /// </summary>
    public static string IncluirApontamento( PcpOS os, PcpOSApontamento apontamento, SqlCommand command ) {
      string msgRetorno = "";
      
      // Audit rows loaded from Logg are never written back as progress entries.
      if( apontamento.CodFase == "Logg" ) {
        return "";
      }

      try {
        // Holds the SQL text of the insert.
        string comm;
        // Only the date is kept, so two entries on the same day are ordered by Seq and Responsavel
        // when loaded.
        apontamento.Data = System.DateTime.Parse( apontamento.Data.ToShortDateString()  );
            
           comm         = "";
           comm        += " insert into PcpOSApontamentos ( ";
           comm        += " PcpOSApontamentos.SeqFase, ";
           comm        += " PcpOSApontamentos.Data, ";
           comm        += " PcpOSApontamentos.Responsavel, ";
           comm        += " PcpOSApontamentos.QProduzida, ";
           comm        += " PcpOSApontamentos.QNConformidade, ";
           comm        += " PcpOSApontamentos.Produto, ";
           comm        += " PcpOSApontamentos.Lote, ";
           comm        += " PcpOSApontamentos.Motivo, ";
           comm        += " PcpOSApontamentos.Texto, ";
           comm        += " PcpOSApontamentos.StatusAtual, ";
           comm        += " PcpOSApontamentos.StatusAnterior ";
           comm        += " ) values ( ";
           comm        += " @SeqFase, ";
           comm        += " @Data, ";
           comm        += " @Responsavel, ";
           comm        += " @QProduzida, ";
           comm        += " @QNConformidade, ";
           comm        += " @Produto, ";
           comm        += " @Lote, ";
           comm        += " @Motivo, ";
           comm        += " @Texto, ";
           comm        += " @StatusAtual, ";
           comm        += " @StatusAnterior ";
           comm        += " ) ";                    
          command.Parameters.Clear();
          command.CommandText                       = comm;                            
          
          // SeqFase is taken from the entry as it is. Nothing here looks it up from CodFase.
          command.Parameters.Add( new SqlParameter( "@SeqFase", apontamento.SeqFase ) );
          command.Parameters.Add( new SqlParameter( "@Data", apontamento.Data ) );
          command.Parameters.Add( new SqlParameter( "@Responsavel", apontamento.Responsavel ) );
          command.Parameters.Add( new SqlParameter( "@QProduzida", apontamento.QuantidadeProduzida ) ); 
          command.Parameters.Add( new SqlParameter( "@QNConformidade", apontamento.QuantidadeNConformidade ) ); 
          // The product code and text are trimmed before storing. Status codes are stored as
          // given.
          command.Parameters.Add( new SqlParameter( "@Produto", apontamento.Produto.Codigo.Trim() ) );
          command.Parameters.Add( new SqlParameter( "@Texto", apontamento.Texto.Trim() ) );
          command.Parameters.Add( new SqlParameter( "@StatusAtual", apontamento.StatusAtual  ) );
          command.Parameters.Add( new SqlParameter( "@StatusAnterior",  apontamento.StatusAnterior ) );

          // An empty lot or reason is stored as NULL, which CargaApontamentos turns back into "".
          if( apontamento.Lote.Equals( "" ) ) {
            command.Parameters.Add( new SqlParameter( "@Lote", DBNull.Value ) );
          } else {
            command.Parameters.Add( new SqlParameter( "@Lote", apontamento.Lote.Trim() ) );
          }

          if( apontamento.Motivo.Equals( "" ) ) {
            command.Parameters.Add( new SqlParameter( "@Motivo", DBNull.Value ) );
          } else {
            command.Parameters.Add( new SqlParameter( "@Motivo", apontamento.Motivo.Trim() ) );
          }

          // One row per call. Nothing is returned to mark the new Seq.
          command.ExecuteNonQuery();      

      } catch( Exception e ) {
        throw new Exception( "PcpOSDAL - Falha na gravação de apontamento \n" + e.Message );            
      }

      return msgRetorno;
    }


    //
    //  Métodos para form
    //


    public static List<object> GetListaModelos() {
      // Runs the template search with its "Nenhum Modelo" row.
      DataSet ds = GetComboModelosOS();
      // Returns null, not an empty list, when the search gives back no table.
      if( ds == null || ds.Tables.Count == 0 ) 
        return null;
      
      List<object> retorno      = new List<object>();  
      DataTable dt              = ds.Tables[0];
      foreach( DataRow row in dt.Rows ) {
        // A DataRow gives DBNull for a NULL value, which turns into "", so the values here are
        // strings and never null.
        string nome = row["nome"]?.ToString().Trim();
        string cod  = row["codigo"]?.ToString().Trim();    
        // Each item is an anonymous object with Nome and Codigo.
        retorno.Add( new { Nome=nome, Codigo=cod } );
      }

      return retorno;
    }

    /// <summary>
    /// The UNION adds a row with an empty code and "Nenhum Modelo". Ordering by the code puts it
    /// first, and ConsistirModeloOS accepts that empty code.
    /// </summary>
    public static DataSet GetComboModelosOS( ){
      DataSet ds   = new DataSet();
      PesquisaDAL.Pesquisar( 
      "select Codigo as codigo, Nome as nome from Modelos where Origem = 'ORDEM' " +
      " union select '', 'Nenhum Modelo' order by 1 ", ds );   
    
      return ds;
    }

    /// <summary>
    /// Lists phase templates only, with no empty option.
    /// </summary>
    public static DataSet GetComboModelosFase( ){
      DataSet ds   = new DataSet();
      PesquisaDAL.Pesquisar( 
      "select Codigo as codigo, Nome as nome from Modelos where Origem = 'FASE' " +
      "", ds );   
    
      return ds;
    }


    /// <summary>
    /// Lists orders in IN, AT, EX or PZ. The name shown is the number followed by the order's name.
    /// </summary>
    public static DataSet GetCombo(){
      DataSet ds   = new DataSet();
      PesquisaDAL.Pesquisar(  
      " select " + 
      "  PcpOS.Numero as Codigo, " + 
      "  (RTrim(STR(PcpOS.Numero)) + ' ' + RTrim(PcpOS.Nome)) as Nome " +
      "  from PcpOS " + 
      "  where Status in ('IN', 'AT', 'EX', 'PZ') " + 
      "  order by PcpOS.Numero ", ds );   
        
      return ds;
    }
    
    /// <summary>
    /// The inner join with ProdutosCodigos leaves out orders whose product has no row there.
    /// </summary>
    public static DataSet GetView(){
      DataSet ds   = new DataSet();
      PesquisaDAL.Pesquisar(  
      " select " + 
      "  PcpOS.Numero as Id, " +
      "  PcpOS.Nome as 'Nome', " + 
      "  case " + 
      "    when PcpOS.Status = 'IN' then 'Inicial' " + 
      "    when PcpOS.Status = 'AT' then 'Ativada' " + 
      "    when PcpOS.Status = 'EX' then 'Execução' " + 
      "    when PcpOS.Status = 'CN' then 'Concluída' " + 
      "    when PcpOS.Status = 'CC' then 'Cancelada' " + 
      "    when PcpOS.Status = 'PZ' then 'Paralizada' " + 
      "  else PcpOS.Status " + 
      "  end as Status, " + 
      "  ProdutosCodigos.Codigo as Produto, " +
      "  ProdutosCodigos.Nome as 'Nome do Produto', " +
      "  PcpOS.Posicao as 'Posição', " + 
      "  RTRIM(PcpOS.Descricao) as 'Descrição' " +
      "  from PcpOS, ProdutosCodigos " + 
      "  where PcpOS.Status in ('IN', 'AT', 'EX', 'PZ') " +  
      "    and ProdutosCodigos.Codigo = PcpOS.Produto " +  
      "  order by PcpOS.Numero ", ds );   
        
      return ds ;
    }

      
    /// <summary>
    /// Lists request items for the order's phases, only while the order is in IN, AT, EX or PZ.
    /// Status F shows as "Entregue", and any other status as blank.
    /// </summary>
    public static DataSet GetRequisicoes( PcpOS os ){
      DataSet ds   = new DataSet();
      PesquisaDAL.Pesquisar(  
      " select " + 
      "  PcpOS.Numero as Numero, " +
      "  rtrim(PcpOSFases.Codigo) as Fase, " + 
      "  Pedidos.Numero as Pedido, " + 
      "  PedidosItens.Item as Item, " + 
      "  case " + 
      "    when PedidosItens.Status = 'F' then 'Entregue' " + 
      "    else '' " + 
      "  end as Status, " + 
      "  rtrim(ProdutosCodigos.Codigo) as Produto, " + 
      "  RTRIM(ProdutosCodigos.Nome) as 'Nome do Produto', " +
      "  (PedidosItens.QPedida - PedidosItens.QCancelada) as Quantidade, " + 
      "  PedidosItens.QExpedida as 'Entregue' " +
      "  from PcpOS, PcpOSFases, PedidosInternos, Pedidos, PedidosItens, ProdutosCodigos " + 
      "  where PcpOS.Numero = " + os.Id.ToString() + " " + 
      "    and PcpOS.Status in ('IN', 'AT', 'EX', 'PZ') " +   
      "    and PCPOSFases.OS = PcpOS.Numero " +  
      "    and PedidosInternos.SeqFase = PcpOSFases.Seq " +  
      "    and Pedidos.Numero = PedidosInternos.Pedido " + 
      "    and PedidosItens.Pedido = PedidosInternos.Pedido " + 
      "    and ProdutosCodigos.Codigo = PedidosItens.Produto " +  
      "  order by PcpOSFases.Codigo, PedidosItens.Item ", ds );     
      return ds ;
    }

    /// <summary>
    /// True means the phase has at least one SIN request item where the quantity ordered is greater
    /// than the quantity delivered plus the quantity cancelled.
    /// </summary>
    public static bool VerificarAtendimento( PcpOSFase fase ) {
      // Holds the SQL text here, not a message.
      string msgRetorno = "";
      
      bool retorno = false;
      using( var conn = new SqlConnection( RegraNegocio.Conexao ) ){
        conn.Open();
        SqlCommand command       = conn.CreateCommand();
        command.Connection       = conn;
        try {
          // Select para pegar itens em aberto de pedidos ainda não confirmados
          msgRetorno           = "";
          msgRetorno          += " select count(*) ";
          msgRetorno          += "  from Pedidos, PedidosInternos, PedidosItens ";
          msgRetorno          += " where Pedidos.Fato = 'SIN' ";
          msgRetorno          += "   and PedidosInternos.Pedido    = Pedidos.Numero ";
          msgRetorno          += "   and PedidosInternos.SeqFase   = @SeqFase ";
          msgRetorno          += "   and PedidosItens.Pedido       = Pedidos.Numero ";         
          msgRetorno          += "   and PedidosItens.QPedida      > (PedidosItens.QExpedida + PedidosItens.QCancelada) ";          
          command.CommandText  = msgRetorno;
          command.Parameters.Clear();
          command.Parameters.Add( new SqlParameter( "@SeqFase", fase.Seq ) );
          // For example, 10 ordered, 6 delivered and 2 cancelled give 10 > 8, so the item counts
          // as open and true is returned.
          if( ( int )command.ExecuteScalar() > 0 ) {
            retorno = true;
          }

          // Returned inside the try. A query failure throws the message below instead.
          return retorno;
        } catch(Exception ex) {
          throw new Exception( "PcpOSDAL - Falha na verificação de pedidos a entregar da fase a ser concluída\n" + ex.Message );
        }
      }
    }

    /// <summary>
    /// Retorna lista de requisições da OS informada
    /// </summary>
    /// <param name="OSId">Id da OS</param>
    /// <returns>List[PcpOsRequisicoesGrid]</returns>
    public static List<PcpOsRequisicoesGrid> ListaRequisicoesOS( string OSId ) {
      // One row per stock movement item linked to the order's phases. The left joins keep items
      // with no request line or no lot, and an item with several lots gives one row for each lot.
      List<PcpOsRequisicoesGrid> lssRequisicoes = new List<PcpOsRequisicoesGrid>();
      string comm = "select \r\n" +
                    "	PcpOSFases.OS as OSId,\r\n" +
                    "	PcpOSFases.Codigo as FaseId, \r\n" +
                    "	PcpOSFases.Nome as FaseNome,\r\n" +
                    "	mv.seq as MVId,\r\n" +
                    "	MV.Serie as MVSerie, \r\n" +
                    "	MV.Numero as MVNumero, \r\n" +
                    "	MV.DataEmissao as MVDataEmissao, \r\n" +
                    "	MV.Filial as MVFilial, \r\n" +
                    "	MV.Fato as MVFato, \r\n" +
                    "	MV.CCusto as MVCentroCusto, \r\n" +
                    "	MVItens.Item as ProdutoOrdem,\r\n" +
                    "	MVItens.CodAlternativo as ProdutoCodigo, \r\n" +
                    "	MVItens.Nome as ProdutoNome, \r\n" +
                    "	MVItens.Quantidade as ProdutoQuantidade, \r\n" +
                    "	MVItens.Valor as ProdutoValor, \r\n" +
                    "	MVItens.PrecoUnit as ProdutoPrecoUnitario, \r\n" +
                    "	PedidosItens.Pedido as PedidoId, \r\n" +
                    "	MVLotes.Lote as Lote\r\n" +
                    "from MVInternos\r\n" +
                    "    inner join MV on MV.Seq = MVInternos.SeqNota\r\n" +
                    "    inner join MVItens on MVItens.SeqNota = mv.Seq\r\n" +
                    "    left join PedidosItens on PedidosItens.Seq = MVItens.PedidoItem\r\n" +
                    "    left join MVLotes on MVLotes.SeqItem = MVItens.Seq\r\n" +
                    "    inner join PcpOSFases on PcpOSFases.Seq = MVInternos.SeqFase \r\n" +
                    "    inner join PcpOS on PcpOS.Numero = PcpOSFases.OS and PcpOS.Numero = @PcpOSId\r\n" +
                    "    order by PcpOSFases.Codigo, MVItens.Item                ";
      using( SqlConnection conn = new SqlConnection( RegraNegocio.Conexao ) )
      {
        using( SqlCommand command = conn.CreateCommand() )
        {
          command.Connection = conn;
          command.CommandText = comm;
          // The id is passed as text and SQL Server converts it for the comparison with Numero.
          command.Parameters.Add( new SqlParameter( "@PcpOSId", OSId ) );
          // The connection opens after the text and parameter are set, just before the reader
          // runs.
          conn.Open();
          using( SqlDataReader reader = command.ExecuteReader() )
          {
            while ( reader.Read() )
            {
              PcpOsRequisicoesGrid requisicao = new PcpOsRequisicoesGrid();
              requisicao.FaseId = Util.ConverteParaString( reader[ "FaseId" ] );
              requisicao.FaseNome = Util.ConverteParaString( reader[ "FaseNome" ] );
              requisicao.MVId = Util.ConverteParaString( reader[ "MVId" ] );
              requisicao.MVSerie = Util.ConverteParaString( reader[ "MVSerie" ] );
              requisicao.MVNumero = Util.ConverteParaString( reader[ "MVNumero" ] );
              requisicao.MVDataEmissao = Util.ConverteParaDateOnly( reader[ "MVDataEmissao" ] );
              requisicao.MVFilial = Util.ConverteParaString( reader[ "MVFilial" ] );
              requisicao.MVFato = Util.ConverteParaString( reader[ "MVFato" ] );
              requisicao.MVCentroCusto= Util.ConverteParaString( reader[ "MVCentroCusto" ] );
              // The item number becomes ProdutoOrdem and keeps the query's sort within each phase.
              requisicao.ProdutoOrdem = Util.ConverteParaInteiro( reader[ "ProdutoOrdem" ] );
              requisicao.ProdutoCodigo = Util.ConverteParaString( reader[ "ProdutoCodigo" ] );
              requisicao.ProdutoNome = Util.ConverteParaString( reader[ "ProdutoNome" ] );
              requisicao.ProdutoQuantidade = Util.ConverteParaDecimal( reader[ "ProdutoQuantidade" ] );
              requisicao.ProdutoValor = Util.ConverteParaDecimal( reader[ "ProdutoValor" ] );
              requisicao.ProdutoPrecoUnitario = Util.ConverteParaDecimal( reader[ "ProdutoPrecoUnitario" ] );
              requisicao.PedidoId = Util.ConverteParaString( reader[ "PedidoId" ] );
              requisicao.Lote = Util.ConverteParaString( reader[ "Lote" ] );
              lssRequisicoes.Add( requisicao );
            }
          }
        }
      }
      return lssRequisicoes;
    }

    /// <summary>
    /// Fills os.Fases from the product's engineering, scaled to the order quantity. If the
    /// engineering cannot be read, the method returns "" and adds no phases.
    /// </summary>
    public static string BuscaEngenharia( PcpOS os ) {
      // Set only by the engineering read. The method returns "" in every path shown.
      string msgRetorno = "";

      PcpEngenharia engenharia = new PcpEngenharia();
      engenharia.CodProduto = os.Produto.Codigo;

      // The engineering is read by the order's product code.
      msgRetorno = PcpEngenhariaDAL.Ler( engenharia, false );
      if( msgRetorno != "" ) { return ""; }

      // Quantitativo
      if( engenharia.Quantitativo <= 0 )
        engenharia.Quantitativo = 1;

      // A quantity of zero or less falls back to the engineering batch size, which gives a scale
      // factor of 1.
      if( os.Quantidade <= 0 )
        os.Quantidade = engenharia.Quantitativo;

      // Scale of the order to the engineering batch. For example, a batch of 5 and an order of 20
      // give 4.
      decimal fatorOS = os.Quantidade / engenharia.Quantitativo;
      
      // Fases 
      foreach( PcpEngenhariaFase eFase in engenharia.Fases ) {
        // Each phase is built inside its own try. A failure stops the loop, but phases already
        // added stay in os.Fases.
        try { 
          PcpOSFase fase = new PcpOSFase();
          fase.CodFase = eFase.Codigo;
          fase.Nome = eFase.Nome;
          fase.Descricao = eFase.Descricao;
          fase.MotivoNaoConformidade = "";
          fase.CodCCusto = eFase.CodCCusto;
          // 1900-01-01 is the "no date" value that Incluir stores as NULL.
          fase.DataInicio = Convert.ToDateTime( "01/01/1900" );
          fase.DataTermino = Convert.ToDateTime( "01/01/1900" );
          // Planned dates are copied from the order to every phase.
          fase.DataPrevistaInicio = os.DataPrevistaInicio;
          fase.DataPrevistaTermino = os.DataPrevistaTermino;
          fase.Destino = eFase.Destino;
          fase.DestinoNome = eFase.DestinoNome;

          // A new product object for each phase, filled from the generated product code.
          fase.Produto = new Produto();  
          fase.Produto.Codigo = eFase.CodProdutoGerado;
          ProdutoDAL.Ler( fase.Produto );
          
          fase.Quantidade = eFase.Quantidade * fatorOS;
          // Truncated to 4 decimals. For example, 3.33335 becomes 3.3333.
          fase.Quantidade = Math.Truncate( fase.Quantidade * 10000 ) / 10000;

          // The factor is looked up with the order quantity after the fallback above.
          decimal fmtAjuste = PcpAjusteDAL.LerFatorAjuste( eFase.Codigo, os.Quantidade );
          // A looked-up factor above 1 wins. Otherwise the engineering factor is kept, raised to 1
          // if it is below 1.
          eFase.FatorAjuste = fmtAjuste > 1 ? fmtAjuste : eFase.FatorAjuste < 1 ? 1 : eFase.FatorAjuste; 

          // Insumos
          foreach( PcpEngenhariaInsumo eInsumo in eFase.Insumos ) { 
            // The adjustment factor is not applied to materials taken from the order itself
            // (Origem P), to fixed-quantity materials (F), or when the factor is below 1.
            decimal fAjuste = ( eFase.FatorAjuste < 1 || eInsumo.Origem == "P" || eInsumo.FlagQVariavel == "F" ) ? 1 : eFase.FatorAjuste;             

            // One order material for each engineering material, keeping its Ordem, cost centre,
            // origin and loss percentage.
            PcpOSInsumo insumo = new PcpOSInsumo();
            insumo.Ordem = eInsumo.Ordem;
            insumo.CodCCusto = eInsumo.CodCCusto;                              
            insumo.OrigemNome = eInsumo.OrigemNome;
            insumo.Origem = eInsumo.Origem;
            insumo.PercPerda = eInsumo.IndicePerda;
             
            insumo.Produto = new Produto();
            insumo.Produto.Codigo = eInsumo.CodProdutoUsado;
            ProdutoDAL.Ler( insumo.Produto );

            // Planned use is engineering quantity × secondary proportion × scale × adjustment. For
            // example, 2 × 1 × 4 × 1.1 = 8.8.
            insumo.QuantidadeConsumidaPrevista = eInsumo.Quantidade * insumo.Produto.Secundario.Proporcao * fatorOS * fAjuste;
            insumo.QuantidadeConsumidaPrevista = Math.Truncate( insumo.QuantidadeConsumidaPrevista * 10000 ) / 10000;
            // Planned cost is planned use times average cost, then truncated to 4 decimals. For
            // example, 8.8 × 1.2345 = 10.8636.
            insumo.CustoPrevisto = insumo.QuantidadeConsumidaPrevista * insumo.Produto.CustoMedio;
            insumo.CustoPrevisto = Math.Truncate( insumo.CustoPrevisto * 10000 ) / 10000;
            fase.Insumos.Add( insumo );            
          }

          // Operações
          foreach( PcpEngenhariaOperacao eOperacao in eFase.Operacoes ) {
            PcpOSOperacao operacao = new PcpOSOperacao();
            operacao.Codigo = eOperacao.Codigo;
            operacao.Descricao = eOperacao.Descricao;
            // The cast drops the fraction. For example, 7.5 minutes become 7.
            operacao.Minutos = (int)( eOperacao.Minutos * fatorOS );
            fase.Operacoes.Add( operacao );
          }          

          // Modelos
          foreach( PcpEngenhariaModelo eModelo in eFase.Modelos ) {
            PcpOSFaseModelo modelo = new PcpOSFaseModelo();
            // Only the template's name, code and phase code are copied. Title and texts are left
            // empty.
            modelo.ModeloNome = eModelo.ModeloNome;
            modelo.Modelo = eModelo.Modelo;  
            modelo.CodigoFase = eModelo.CodFase;         
            fase.ListaFaseModelos.Add( modelo );
          }       

          // Added after its materials, operations and templates are built, so a phase that fails
          // part way is not added.
          os.Fases.Add( fase );
        } catch( Exception e ) {
          throw new Exception( "PcpOSDAL - Falha na na geração de OS. " + e.Message ); 
        }

      }
      // Returns "" once every engineering phase has been added.
      return msgRetorno;
    }

  }
}
