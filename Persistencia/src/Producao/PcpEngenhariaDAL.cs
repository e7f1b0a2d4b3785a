/*
 * Reads, validates and saves a product's production engineering. That engineering is a header row
 * with batch and reference quantity, its phases, and each phase's inputs, operations and models.
 * Ler fills a PcpEngenharia object in place through a chain of queries on one connection, where
 * later queries loop over the phases the earlier one loaded. Incluir and Alterar first collect
 * validation messages from Consistir and check existence. They then write the header and call
 * Atualizar on the same command and transaction; Atualizar deletes every child row for the product
 * and re-inserts them from the object. Excluir runs Atualizar in "EXCL" mode, which only deletes,
 * before removing the header. GetInsumos scales a recipe's stock inputs to a requested quantity,
 * and the GetDS helpers return lookup DataSets.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Modelo.Producao;

namespace Persistencia.Producao
{ 
 /// <summary>
 /// Every member is static and no field holds state between calls. Each public database operation
 /// opens its own connection from RegraNegocio.Conexao, except Atualizar, which runs on a command
 /// it is given.
 /// </summary>
 public class PcpEngenhariaDAL
 {
   // Le produto e a engenharia do mesmo

  public static string Ler( PcpEngenharia engenharia, bool usarUltimoCusto = false )     
  {
     // Ler fills the passed object in place, and its return value is the only sign of whether a
     // header was found. It appends to engenharia.Fases and never clears it, so the object should
     // start empty, for example after Inicializar. Otherwise the phases read here are added to the
     // ones already there.
     string m = "";

     // q holds the SQL text of whichever query is current; the same variable is reassigned for
     // each block.
     string q = "";

     // One connection serves every query of the read. The using block closes it on return and also
     // when the wrapped exception below is thrown.
     using( SqlConnection conexao = new SqlConnection( RegraNegocio.Conexao ) ) 
     {
      conexao.Open();

      // A single command object is reused for all the queries. CreateCommand already ties it to
      // the connection, so the next assignment sets the same connection again.
      SqlCommand command = conexao.CreateCommand();
      command.Connection  = conexao;

      // A NULL in any numeric column reads as an empty string through ToString, and decimal.Parse
      // rejects it. That failure, like any database error, is rethrown below with the generic read
      // message.
      try  
      {
          // Engenharia
  
        q =  "select top 1 "                 +
             "  PcpEngenharias.Produto, "        +   
             "  PcpEngenharias.Batelada, "  +
             "  PcpEngenharias.Quantitativo, " +
             "  PcpEngenharias.Modelo, "       + 
             "  ProdutosCodigos.Nome, "        +  
             "  ProdutosCodigos.Unidade, "     +
             "  ProdutosCodigos.Proporcao, "   +
             "  Produtos.CustoMedio "          +
             "from PcpEngenharias, Produtos, ProdutosCodigos "  +
             "where PcpEngenharias.Produto  = @Codigo " +
             "  and ProdutosCodigos.Codigo = PcpEngenharias.Produto " +
             "  and Produtos.Codigo        = ProdutosCodigos.CodigoPrincipal ";

        // The header query uses implicit inner joins to ProdutosCodigos and Produtos. An
        // engineering whose product code or main product row is missing therefore returns no row
        // and is reported as not found, even though PcpEngenharias holds it.
        command.CommandText = q;

        // Paramêtros do produto

        command.Parameters.Add( new SqlParameter("@Codigo",     engenharia.CodProduto ));

        // achou is set only inside the header loop, and it gates every later block, so no child
        // query runs for a missing header.
        bool achou = false;

        using( SqlDataReader reader = command.ExecuteReader() )
        {
           // top 1 gives at most one row, so this loop sets the header fields only once.
           while( reader.Read() ) 
           {  
              achou = true;

              // CodProduto is replaced by the stored value, trimmed, and every later query in this
              // method binds that trimmed value as its parameter.
              engenharia.CodProduto  = reader["Produto"].ToString().Trim();    
              engenharia.Modelo      = reader["Modelo"].ToString().Trim();    
              engenharia.Unidade     = reader["Unidade"].ToString().Trim();    
              engenharia.Quantitativo= decimal.Parse( reader["Quantitativo"].ToString() );
              engenharia.Batelada    = decimal.Parse( reader["Batelada"].ToString() );           
              engenharia.Proporcao   = decimal.Parse( reader["Proporcao"].ToString() ); 
              engenharia.NomeProduto = reader["Nome"].ToString().Trim(); 
              // CustoMedio comes from the main product row reached through CodigoPrincipal, not
              // from the ProdutosCodigos row.
              engenharia.CustoMedio  = decimal.Parse( reader["CustoMedio"].ToString()  );                                                             
           }
           
        }
        
        
         // Child tables are read only when the header row exists; each block after this reuses the
         // same command and re-adds its parameters after Clear.
         if( achou )
         {
            // Fases
         
            q =   " select " +
                  "   PcpEngenhariasFases.Codigo, " +
                  "   PcpEngenhariasFases.Nome, " +
                  "   PcpEngenhariasFases.Descricao, " +
                  "   PcpEngenhariasFases.ProdutoGerado, " +
                  "   ProdutosCodigos.Nome as NomeProdutoGerado, " +
                  "   ProdutosCodigos.Unidade as UnidadeProdutoGerado, " +
                  "   ProdutosCodigos.Proporcao, " +
                  "   Produtos.CustoMedio, " +
                  "   PcpEngenhariasFases.Quantidade, " +
                  "   PcpEngenhariasFases.CCusto, " +
                  "   PcpEngenhariasFases.Destino, " +
                  "   case " +
                  "     when PcpEngenhariasFases.Destino = 'E' then 'Estoque' " +
                  "     when PcpEngenhariasFases.Destino = 'P' then 'Própria OS' " +
                  "   else PcpEngenhariasFases.Destino " +
                  "   end as DestinoNome, " +
                  "   PcpEngenhariasFases.FatorAjuste,\n" +
                  "   CCustos.Nome as CCustoNome\n" +
                  " from PcpEngenhariasFases, ProdutosCodigos, Produtos, CCustos " +
                  " where PcpEngenhariasFases.Produto     = @Codigo " +
                  "   and ProdutosCodigos.Codigo  = PcpEngenhariasFases.ProdutoGerado " +
                  "   and Produtos.Codigo         = ProdutosCodigos.CodigoPrincipal\n" +
                  "   and CCustos.Codigo          = PcpEngenhariasFases.CCusto\n"+
                  " order by PcpEngenhariasFases.Codigo ";


            // The phase query inner-joins the generated product, its main product and the cost
            // centre. A phase whose ProdutoGerado or CCusto has no matching row is left out of the
            // result rather than raising an error. Destino codes 'E' and 'P' get display names;
            // any other code is shown as it is stored.
            command.CommandText = q;

            // Parameters are cleared before each reuse of the command; adding @Codigo again
            // without this would fail with a duplicate parameter name.
            command.Parameters.Clear();
            
            command.Parameters.Add( new SqlParameter("@Codigo",     engenharia.CodProduto ));

            using( SqlDataReader reader = command.ExecuteReader() )
            {
               while( reader.Read() ) 
               {  
                  // One phase object is built per row. Its Insumos, Operacoes and Modelos lists
                  // stay empty here and are filled by the later blocks, which walk
                  // engenharia.Fases.
                  PcpEngenhariaFase fase = new PcpEngenhariaFase();

                  fase.Codigo              = reader["Codigo"].ToString().Trim();  
                  fase.Nome                = reader["Nome"].ToString().Trim();
                  fase.Descricao           = reader["Descricao"].ToString().Trim();
                  fase.CodCCusto           = reader["CCusto"].ToString().Trim();   
                  // NomeCCusto comes from the CCustos join, so it is present for every phase that
                  // survives the join.
                  fase.NomeCCusto           = reader["CCustoNome"].ToString().Trim();    
                  fase.Destino             = reader["Destino"].ToString().Trim();
                  fase.DestinoNome         = reader["DestinoNome"].ToString().Trim();                              
                  fase.Quantidade          = decimal.Parse( reader["Quantidade"].ToString() );
                  fase.FatorAjuste         = decimal.Parse( reader["FatorAjuste"].ToString() );

                  fase.CodProdutoGerado    = reader["ProdutoGerado"].ToString().Trim();    
                  fase.NomeProdutoGerado   = reader["NomeProdutoGerado"].ToString().Trim();                
                  fase.UnidadeProdutoGerado= reader["UnidadeProdutoGerado"].ToString().Trim();                               
                  // Proporcao and CustoMedio here belong to the generated product: Proporcao is
                  // from its product code row and CustoMedio is from its main product row.
                  fase.Proporcao           = decimal.Parse( reader["Proporcao"].ToString().Trim() );               
                  fase.CustoMedio          = decimal.Parse( reader["CustoMedio"].ToString() );   
               
                  // Rows come back ordered by phase code, so Fases keeps that order. The later
                  // blocks and a later save through Atualizar follow the same order.
                  engenharia.Fases.Add( fase );                                                             
               }
            }
            
         }
          
           
         // Inputs are fetched with one query per phase, so the number of round trips grows with
         // the phase count.
         if( achou )
         {
            // Insumos
         
            foreach( PcpEngenhariaFase fase in engenharia.Fases )
            {
               // When the input's own CCusto is NULL, coalesce substitutes a cost centre code
               // taken from CCustos. FlagQVariavel and Origem codes are mapped to display names,
               // and unknown codes pass through unchanged. Rows are ordered by Ordem and then by
               // product used.
               q =   " select " +
                     "   PcpEngenhariasInsumos.Produto, " +
                     "   PcpEngenhariasInsumos.Fase as CodFase, " +
                     "   PcpEngenhariasInsumos.ProdutoUsado,  " +
                     "   ProdutosCodigos.Nome as NomeProdutoUsado, " +
                     "   ProdutosCodigos.Unidade as Unidade, " +
                     "   ProdutosCodigos.Proporcao as Proporcao, " +
                     "   Produtos.CustoMedio, " +
                     "   Produtos.UltPrecoEntrada," +
                     "   PcpEngenhariasInsumos.Ordem, " +
                     "   PcpEngenhariasInsumos.Quantidade, " +
                     "   coalesce(PcpEngenhariasInsumos.CCusto, (select top 1 Codigo from CCustos)) as CCusto,  " +
                     "   PcpEngenhariasInsumos.FlagQVariavel, " +
                     "   case " +
                     "     when PcpEngenhariasInsumos.FlagQVariavel = 'P' then 'Proporcional' " +
                     "     when PcpEngenhariasInsumos.FlagQVariavel = 'F' then 'Fixa' " +
                     "     when PcpEngenhariasInsumos.FlagQVariavel = 'B' then 'Batelada' " +
                     "   else PcpEngenhariasInsumos.FlagQVariavel " +
                     "   end as FlagQVariavelNome, " +
                     "   PcpEngenhariasInsumos.Origem, " +
                     "   case " +
                     "     when PcpEngenhariasInsumos.Origem = 'E' then 'Estoque' " +
                     "     when PcpEngenhariasInsumos.Origem = 'P' then 'Própria OS' " +
                     "   else PcpEngenhariasInsumos.Origem " +
                     "   end as OrigemNome, " +
                     "   PcpEngenhariasInsumos.IndicePerda " +
                     " from PcpEngenhariasInsumos, ProdutosCodigos, Produtos " +
                     " where PcpEngenhariasInsumos.Produto   = @Produto " +
                     "   and PcpEngenhariasInsumos.Fase      = @Fase " +
                     "   and ProdutosCodigos.Codigo  = PcpEngenhariasInsumos.ProdutoUsado " +
                     "   and Produtos.Codigo         = ProdutosCodigos.CodigoPrincipal " +
                     "   order by PcpEngenhariasInsumos.Ordem, PcpEngenhariasInsumos.ProdutoUsado ";

               // The parameters of the phase query are still attached at this point, so the Clear
               // that follows is needed before @Produto and @Fase can be added.
               command.CommandText = q;

               command.Parameters.Clear();
               command.Parameters.Add( new SqlParameter("@Produto", engenharia.CodProduto ));               
               command.Parameters.Add( new SqlParameter("@Fase", fase.Codigo ));
               
               using( SqlDataReader reader = command.ExecuteReader() )
               {
                  while( reader.Read() ) 
                  {  
                     // Each row becomes an input of the phase in the outer loop, and CodFase also
                     // records the phase code read from the row.
                     PcpEngenhariaInsumo insumo = new PcpEngenhariaInsumo();

                     insumo.CodFase                = reader["CodFase"].ToString().Trim();  
                     insumo.CodProdutoUsado        = reader["ProdutoUsado"].ToString().Trim();
                     insumo.NomeProdutoUsado       = reader["NomeProdutoUsado"].ToString().Trim(); 
                     insumo.UnidadeProdutoUsado    = reader["Unidade"].ToString().Trim();   
                     // Proporcao is the used product's value from ProdutosCodigos, read before the
                     // cost so both describe the same product.
                     insumo.Proporcao              = decimal.Parse( reader["Proporcao"].ToString() );    
                     // With usarUltimoCusto the last entry price replaces average cost, read via
                     // ConverteParaDecimal rather than decimal.Parse.
                     insumo.CustoMedio             = usarUltimoCusto 
                                                   ? Modelo._Util.Util.ConverteParaDecimal( reader["UltPrecoEntrada"] )
                                                   : decimal.Parse( reader["CustoMedio"].ToString()  );
                     // Ordem is kept as text. On save, ConsistirOrdem requires it to be a whole
                     // number from 1 to 9999, and ConsistirInsumoDuplo requires it to be unique
                     // within the phase.
                     insumo.Ordem                  = reader["Ordem"].ToString().Trim();
                     insumo.Quantidade             = decimal.Parse( reader["Quantidade"].ToString() );                
                     insumo.CodCCusto              = reader["CCusto"].ToString().Trim();  
                     insumo.FlagQVariavel          = reader["FlagQVariavel"].ToString().Trim(); 
                     insumo.FlagQVariavelNome      = reader["FlagQVariavelNome"].ToString().Trim(); 
                     insumo.Origem                 = reader["Origem"].ToString().Trim(); 
                     insumo.OrigemNome             = reader["OrigemNome"].ToString().Trim();
                     // IndicePerda is loaded here and saved back by Atualizar, but none of the
                     // quantity calculations in this file apply it.
                     insumo.IndicePerda            = decimal.Parse( reader["IndicePerda"].ToString() );
                                       
                     fase.Insumos.Add( insumo );                                                             
                  }
               }

            }
         }
                    
   
         if( achou )
         {
            // Operacoes
         
            foreach( PcpEngenhariaFase fase in engenharia.Fases )
            {
               // cod restarts at zero for each phase, so the first operation of every phase
               // becomes 0010.
               int cod = 0;

               // The operations query has no order by, so the renumbered codes follow whatever
               // order the rows come back in.
               q =   "      select " +
                     "      PcpEngenhariasOperacoes.Codigo, " +
                     "      PcpEngenhariasOperacoes.Minutos, " +
                     "      PcpEngenhariasOperacoes.Descricao, " +
                     "      PcpEngenhariasOperacoes.FlagTempoVariavel, " +
                     "      case " +
                     "        when PcpEngenhariasOperacoes.FlagTempoVariavel = 'P' then 'Proporcional' " +
                     "        when PcpEngenhariasOperacoes.FlagTempoVariavel = 'F' then 'Fixa' " +
                     "        when PcpEngenhariasOperacoes.FlagTempoVariavel = 'B' then 'Batelada' " +
                     "      else PcpEngenhariasOperacoes.FlagTempoVariavel " +
                     "      end as FlagTempoVariavelNome " +
                     "      from PcpEngenhariasOperacoes " +
                     "      where PcpEngenhariasOperacoes.Produto = @Produto " +
                     "        and PcpEngenhariasOperacoes.Fase    = @Fase ";

               command.CommandText = q;

               command.Parameters.Clear();
               command.Parameters.Add( new SqlParameter("@Produto", engenharia.CodProduto ));               
               command.Parameters.Add( new SqlParameter("@Fase", fase.Codigo ));
               
               using( SqlDataReader reader = command.ExecuteReader() )
               {
                  while( reader.Read() ) 
                  {  
                     // Operation codes are not read from the table; they are renumbered 0010,
                     // 0020, ... in read order for each phase, matching the numbering Atualizar
                     // writes on save.
                     cod = cod + 10;

                     PcpEngenhariaOperacao operacao = new PcpEngenhariaOperacao();

                     operacao.CodFase               = fase.Codigo;  
                     operacao.Codigo                = cod.ToString( "0000" );  
                     // Minutos must parse as an int; a NULL value throws and aborts the whole
                     // read.
                     operacao.Minutos               = int.Parse( reader["Minutos"].ToString()  );  
                     operacao.Descricao             = reader["Descricao"].ToString().Trim();  
                     // Unlike the other text fields, the time flag and its display name are kept
                     // without Trim.
                     operacao.FlagTempoVariavel     = reader["FlagTempoVariavel"].ToString();
                     operacao.FlagTempoVariavelNome = reader["FlagTempoVariavelNome"].ToString(); 

                     fase.Operacoes.Add( operacao );
                  }
               }
            }

         }

        if( achou )
         {
            // Modelos
         
            foreach( PcpEngenhariaFase fase in engenharia.Fases )
            {
               // In the models table the phase column is CodFase, while the input and operation
               // tables use Fase.
               q =    " select " +
                      "   PcpEngenhariasModelos.Modelo " +
                      " from PcpEngenhariasModelos " +
                      " where PcpEngenhariasModelos.Produto = @Produto " +
                      "   and PcpEngenhariasModelos.CodFase  = @Fase ";

               command.CommandText = q;

               command.Parameters.Clear();
               command.Parameters.Add( new SqlParameter("@Produto", engenharia.CodProduto ));               
               command.Parameters.Add( new SqlParameter("@Fase", fase.Codigo ));
               
               using( SqlDataReader reader = command.ExecuteReader() )
               {
                  while( reader.Read() ) 
                  {  
                     PcpEngenhariaModelo modelo = new PcpEngenhariaModelo();

                     modelo.CodFase               = fase.Codigo;  
                     // The generated product is copied from the phase object, because the models
                     // table stores only the model code.
                     modelo.CodProdutoGerado      = fase.CodProdutoGerado;  
                     modelo.Modelo                = reader["Modelo"].ToString().Trim();  
                     // The model name is filled with the model code itself; no name lookup is
                     // done.
                     modelo.ModeloNome            = reader["Modelo"].ToString().Trim(); 

                     fase.Modelos.Add( modelo );
                  }
               }
            }

         }
         
         // A missing engineering is returned as a message, not thrown; callers test for an empty
         // string.
         if( !achou )
         {
            // When the header is missing, the object keeps whatever values it held before the
            // call, because no field was assigned.
            m = "Não existe engenharia para este produto. ";
            
         }


      }
      catch( Exception f )
      {
         // Only the inner exception's Message is kept in the new exception; the inner exception
         // itself is not attached.
         throw new Exception( "PcpEngenhariaDAL - Falha na leitura de engenharia de produção. \n" + f.Message );
      }

      // m is empty when the header was found and holds the not-found message otherwise.
      return m;
     }
   }

   // Verficar se ja existe
 
  public static  bool Existe( string x )     
  {
     // achou starts true and is cleared only when the count is exactly zero, so any count of one
     // or more means the engineering exists.
     bool achou = true;

     using( SqlConnection conexao = new SqlConnection( RegraNegocio.Conexao ) ) 
     {
      conexao.Open();

      SqlCommand command = conexao.CreateCommand();
      command.Connection  = conexao;

      try  
      {
        // The count looks only at the header table, so child rows alone do not make an engineering
        // exist.
        command.CommandText = "select count(*) from PcpEngenharias where Produto = @Codigo ";

        command.Parameters.Clear();

        // The product code is passed as a parameter, not concatenated into the SQL text.
        command.Parameters.Add( new SqlParameter("@Codigo", x ));  
              
        // count(*) returns an int, so the direct cast is valid.
        int q = (int) command.ExecuteScalar();       
        
        if( q == 0 )
        {
           achou = false;
        }

      }
      catch( Exception f )
      {
         // A connection or query failure is rethrown with this message rather than returned as
         // false.
         throw new Exception( "PcpEngenhariaDAL - Falha em ver se existe de engenharia de produção. \n" + f.Message );
      }

      return achou;
     }
   }
    
    // Incluir

  public static string Incluir( PcpEngenharia engenharia ) 
  {
    // Validation runs before any connection is opened. All of Consistir's messages are joined into
    // one exception, so nothing is written while any field is invalid.
    string m = Consistir( engenharia );

    if( ! m.Equals( "" ) )
    {
       throw new Exception( "ProdEngenhariaDAL - Erros detectados.\n" + m ) ;
    }

    // Existe uses its own connection, separate from the transaction opened below.
    if( Existe( engenharia.CodProduto ) )
    {
       throw new Exception( "ProdEngenhariaDAL - Já existe a engenharia." );
    }
		
	 // Monta sql de insercao

	 using( SqlConnection conexao = new SqlConnection( RegraNegocio.Conexao ) ) 
    {
      conexao.Open();

      // Everything from here to Commit runs inside this transaction. If an exception escapes
      // before Commit, disposing the transaction rolls back the header insert as well.
      using( SqlTransaction transaction = conexao.BeginTransaction() )
      {
         using( SqlCommand command = conexao.CreateCommand() )
         {
            // SqlClient refuses to run a command on a connection with a pending local transaction
            // unless the command's Transaction is set, so this line must come before the first
            // Execute call.
            command.Transaction = transaction;
            try  
            {
               string q = 

               " insert into PcpEngenharias ( \r\n" +
               "   Produto, \r\n" +
               "   Batelada,  \r\n" +           
               "   Quantitativo, \r\n" +
               "   Modelo \r\n" +
               " ) values ( \r\n"  +
               "   @Produto, \r\n" +
               "   @Batelada, \r\n" +
               "   @Quantitativo, \r\n" +
               "   @Modelo \r\n" +
               " ) ";

               command.CommandText = q;
         
               // Parameter types are inferred from the property types: strings for the product and
               // model, and decimals for Batelada and Quantitativo.
               command.Parameters.Add( new SqlParameter("@Produto",       engenharia.CodProduto ));           
               command.Parameters.Add( new SqlParameter("@Batelada",      engenharia.Batelada ));
               command.Parameters.Add( new SqlParameter("@Quantitativo",  engenharia.Quantitativo ));
               command.Parameters.Add(new SqlParameter("@Modelo",         engenharia.Modelo));
               command.ExecuteNonQuery();
               // Atualizar clears parameters before each of its statements anyway. This Clear
               // leaves the command empty between the two steps.
               command.Parameters.Clear();

               // The header insert and every child row share one transaction; a failure anywhere
               // leaves nothing written, because the transaction is disposed without Commit.
               Atualizar( engenharia, "INCL", command );

               // Commit runs only after Atualizar has inserted every child row, so a partly saved
               // engineering is never committed.
               transaction.Commit();
               
               // The log is written only after Commit, so a failed save leaves no log entry.
               LoggDAL.Incluir( "PcpEngenharia", engenharia.CodProduto, "INCL", "" );

            }
            catch( Exception f )
            {
               throw new Exception( "PcpEngenhariaDAL - Falha na inclusão de engenharia de produção. \n" + f.Message );
            }

            // Incluir discards Atualizar's return value and reports success with an empty string;
            // Alterar appends that value instead.
            return "";
         }
      }
    }
 
  }

    // Alterar

  public static string Alterar( PcpEngenharia engenharia )
  {
    // The checks match Incluir: validation messages become one exception before any database work
    // starts.
    string m = Consistir( engenharia );

    if( ! m.Equals( "" ) )
    {
       throw new Exception( "ProdEngenhariaDAL - Erros detectados.\n" + m ) ;
    }

    // Alterar requires an existing header; creating a new engineering goes through Incluir.
    if( ! Existe( engenharia.CodProduto ) )
    {
       throw new Exception( "ProdEngenhariaDAL - Não existe a engenharia." );
    }
		
	 // Monta sql de alteração

	 using( SqlConnection conexao = new SqlConnection( RegraNegocio.Conexao ) ) 
    {
      conexao.Open();

      using( SqlTransaction transaction = conexao.BeginTransaction() )
      {
         using( SqlCommand command = conexao.CreateCommand() )
         {
            command.Transaction = transaction;

            try  
            {
               string q = "";
               // The product code is used only in the where clause, so this method cannot change
               // the key of an engineering.
               q += " update PcpEngenharias set ";
               q += " PcpEngenharias.Batelada = @Batelada,  ";             
               q += " PcpEngenharias.Quantitativo = @Quantitativo, ";
               q += " PcpEngenharias.Modelo = @Modelo ";
               q += " where Produto = @Produto ";

               command.CommandText = q;
               // CreateCommand already set this connection, so the assignment has no effect; the
               // command stays enlisted in the transaction from the line above.
               command.Connection = conexao;

               command.Parameters.Clear();

               command.Parameters.Add( new SqlParameter("@Produto",           engenharia.CodProduto ));
               command.Parameters.Add( new SqlParameter("@Batelada",          engenharia.Batelada ));             
               command.Parameters.Add( new SqlParameter("@Quantitativo",      engenharia.Quantitativo ));
               command.Parameters.Add( new SqlParameter("@Modelo",            engenharia.Modelo ));
       
               command.ExecuteNonQuery();

               // Atualizar replaces every child row for the product. Phases, inputs, operations or
               // models absent from the object are deleted, not kept.
               m += Atualizar( engenharia, "ALTE", command );

               transaction.Commit();

               // As in Incluir, the log entry is written only after the commit has succeeded.
               LoggDAL.Incluir( "PcpEngenharia", engenharia.CodProduto, "ALTE", "" );

            }
            catch( Exception f )
            {
               // An exception from Atualizar arrives here already wrapped, so the final message
               // nests both error prefixes.
               throw new Exception( "PcpEngenhariaDAL - Falha na alteração de engenharia de produção. \n" + f.Message );
            }

            return m;
         }
      }
    }


  }


    // Atualizar

  public static string Atualizar( PcpEngenharia engenharia, string crud, SqlCommand command ) 
  {
      // Atualizar opens no connection or transaction of its own. It runs every statement on the
      // caller's command, so all of them join the caller's transaction, and a throw here reaches
      // the caller's catch before Commit. m is never changed in this method, so the return value
      // is always an empty string.
      string m = "";

      try  
      {
       // Deleta filhos e netos

       // Insumos

       command.Parameters.Clear();
       // Only "EXCL" changes the flow. Any other crud value, including "INCL" and "ALTE", deletes
       // and then re-inserts; on a new product the deletes simply find no rows.
       command.CommandText = " delete from PcpEngenhariasInsumos where Produto = @Cod ";
       command.Parameters.Add( new SqlParameter("@Cod", engenharia.CodProduto));
       command.ExecuteNonQuery();

       // Operacoes
       command.Parameters.Clear();
       command.CommandText = " delete from PcpEngenhariasOperacoes where Produto = @Cod ";
       command.Parameters.Add( new SqlParameter("@Cod", engenharia.CodProduto));       
       command.ExecuteNonQuery();

        // Modelos
       command.Parameters.Clear();
       command.CommandText = " delete from PcpEngenhariasModelos where Produto = @Cod ";
       command.Parameters.Add( new SqlParameter("@Cod", engenharia.CodProduto));       
       command.ExecuteNonQuery();

       // Fases

       command.Parameters.Clear();
       // Phases are deleted last because the input, operation and model rows refer to a phase by
       // its code.
       command.CommandText = " delete from PcpEngenhariasFases where Produto = @Cod ";
       command.Parameters.Add( new SqlParameter("@Cod", engenharia.CodProduto));
       command.ExecuteNonQuery();

       // Deletion removes children in the order inputs, operations, models, phases, before the
       // phases they hang off. For "EXCL" it stops here, so Excluir only has to remove the header
       // row.
       if( crud.Equals( "EXCL" ) ) return m;
          
       // Faz Insert

       string q = "";

       // Each phase is inserted before its own inputs, operations and models, so the phase row
       // exists when its children are written.
       foreach( PcpEngenhariaFase fase in engenharia.Fases )
       {  
          q = "insert into PcpEngenhariasFases ( \r\n" +
          "      PcpEngenhariasFases.Produto, \r\n" +  
          "      PcpEngenhariasFases.Codigo, \r\n" +
          "      PcpEngenhariasFases.Nome, \r\n" +
          "      PcpEngenhariasFases.Descricao, \r\n" +
          "      PcpEngenhariasFases.ProdutoGerado, \r\n" +
          "      PcpEngenhariasFases.Quantidade, \r\n" +
          "      PcpEngenhariasFases.CCusto, \r\n" +
          "      PcpEngenhariasFases.Destino, \r\n" +
          "      PcpEngenhariasFases.FatorAjuste \r\n" +
          ") values ( \r\n" +
          "      @Produto, \r\n" +
          "      @Codigo, \r\n" +
          "      @Nome, \r\n" +
          "      @Descricao, \r\n" +
          "      @ProdutoGerado, \r\n" +
          "      @Quantidade, \r\n" +
          "      @CCusto, \r\n" +
          "      @Destino, \r\n" +
          "      @FatorAjuste \r\n" +
          ") ";

          command.Parameters.Clear();

          command.CommandText = q;

          // Every child row takes its product code from the header object, so the rows stay keyed
          // to the engineering being saved.
          command.Parameters.Add( new SqlParameter("@Produto",   engenharia.CodProduto ));

          command.Parameters.Add( new SqlParameter("@Codigo",    fase.Codigo ));

          command.Parameters.Add( new SqlParameter("@Nome",      fase.Nome ));

          command.Parameters.Add( new SqlParameter("@Descricao", fase.Descricao ));

          command.Parameters.Add( new SqlParameter("@ProdutoGerado", fase.CodProdutoGerado ));

          // SqlClient binds these parameters by name, so the order of the Add calls need not match
          // the column order of the insert.
          command.Parameters.Add( new SqlParameter("@CCusto",      fase.CodCCusto ));
   
          command.Parameters.Add( new SqlParameter("@Destino",     fase.Destino ));

          command.Parameters.Add( new SqlParameter("@Quantidade",  fase.Quantidade ));

          command.Parameters.Add( new SqlParameter("@FatorAjuste",  fase.FatorAjuste ));

          // The phase code is saved as it stands in the object. ConsistirCodigoFase trims it only
          // to test it, so surrounding spaces are stored.
          command.ExecuteNonQuery();

          // Insert insumo
          foreach( PcpEngenhariaInsumo insumo in fase.Insumos ) 
          {
            // The input insert saves its own fields only; names, units, costs and display names
            // are not stored and are rebuilt from joins when Ler runs again.
            q = "";
            q += " insert into PcpEngenhariasInsumos ( ";
            q += " PcpEngenhariasInsumos.Produto, ";
            q += " PcpEngenhariasInsumos.Fase, ";
            q += " PcpEngenhariasInsumos.ProdutoUsado, ";             
            q += " PcpEngenhariasInsumos.Ordem, ";  
            q += " PcpEngenhariasInsumos.Quantidade, ";          
            q += " PcpEngenhariasInsumos.CCusto, ";       
            q += " PcpEngenhariasInsumos.FlagQVariavel, ";   
            q += " PcpEngenhariasInsumos.Origem, ";   
            q += " PcpEngenhariasInsumos.IndicePerda ";      
            q += " ) values ( ";
            q += " @Produto, ";
            q += " @Fase, ";
            q += " @ProdutoUsado, ";            
            q += " @Ordem, ";
            q += " @Quantidade, ";
            q += " @CCusto, ";
            q += " @FlagQVariavel, ";
            q += " @Origem, ";
            q += " @IndicePerda ";
            q += " ) ";

            command.Parameters.Clear();
            command.CommandText = q;

            command.Parameters.Add( new SqlParameter("@Produto",      engenharia.CodProduto ));

            command.Parameters.Add( new SqlParameter("@Fase",         fase.Codigo ));

            command.Parameters.Add( new SqlParameter("@ProdutoUsado", insumo.CodProdutoUsado ));

            // Ordem goes in as the text held in the object, the same form ConsistirOrdem checks.
            command.Parameters.Add( new SqlParameter("@Ordem",        insumo.Ordem ));
            
            command.Parameters.Add( new SqlParameter("@Quantidade",   insumo.Quantidade ));

            // The cost centre is saved as given; the coalesce fallback in Ler only affects reads
            // of rows stored with no cost centre.
            command.Parameters.Add( new SqlParameter("@CCusto",       insumo.CodCCusto ));

            command.Parameters.Add( new SqlParameter("@FlagQVariavel",insumo.FlagQVariavel ));    

            command.Parameters.Add( new SqlParameter("@Origem",       insumo.Origem ));    
            
            command.Parameters.Add( new SqlParameter("@IndicePerda",  insumo.IndicePerda ));

            command.ExecuteNonQuery();

          } 

          // Insert operação 

           int cod = 0;

           foreach( PcpEngenhariaOperacao operacao in fase.Operacoes )
          {
             // Stored operation codes are regenerated as 0010, 0020, ... in list order, so any
             // Codigo set on the operation object is ignored on save.
             cod = cod + 10;

             q = "insert into PcpEngenhariasOperacoes ( \r\n" +
             "      PcpEngenhariasOperacoes.Produto, \r\n" +             
             "      PcpEngenhariasInsumos.Fase, \r\n" +
             "      PcpEngenhariasOperacoes.Codigo, \r\n" +
             "      PcpEngenhariasOperacoes.Minutos, \r\n" +
             "      PcpEngenhariasOperacoes.Descricao, \r\n" +
             "      PcpEngenhariasOperacoes.FlagTempoVariavel \r\n" +
             ") values ( \r\n" +
             "      @Produto, \r\n" +
             "      @Fase, \r\n" +             
             "      @Codigo, \r\n" +             
             "      @Minutos, \r\n" +
             "      @Descricao,\r\n" +
             "      @FlagTempoVariavel \r\n" +
             ") ";

             command.Parameters.Clear();

             command.CommandText = q;

             command.Parameters.Add( new SqlParameter("@Produto",   engenharia.CodProduto ));

             command.Parameters.Add( new SqlParameter("@Fase",      fase.Codigo ));

             // The format "0000" pads the counter to four digits, so 10 becomes 0010 and 120
             // becomes 0120. From the thousandth operation on, the counter reaches 10000 and
             // becomes five digits, which still fits ConsistirCodigoOperacao's limit of 12.
             command.Parameters.Add( new SqlParameter("@Codigo",    cod.ToString("0000") ));  

             // Minutos, Descricao and the time flag come from the object, and only its Codigo is
             // replaced by the generated counter.
             command.Parameters.Add( new SqlParameter("@Minutos",    operacao.Minutos ));

             command.Parameters.Add( new SqlParameter("@Descricao",  operacao.Descricao ));

             command.Parameters.Add( new SqlParameter("@FlagTempoVariavel",  operacao.FlagTempoVariavel ));

             command.ExecuteNonQuery();

          }   

          // Insert modelo

          foreach( PcpEngenhariaModelo modelo in fase.Modelos )
          {
            // Only the model code is stored. ModeloNome and CodProdutoGerado on the model object
            // are filled again by Ler from the model code and the phase.
            q = "";
            q += " insert into PcpEngenhariasModelos ( ";
            q += " PcpEngenhariasModelos.Produto, ";
            q += " PcpEngenhariasModelos.CodFase, ";            
            q += " PcpEngenhariasModelos.Modelo ";
            q += " ) values ( ";
            q += " @Produto, ";
            q += " @Fase, ";
            q += " @Modelo ";
            q += " ) ";

            command.Parameters.Clear();
            command.CommandText = q;

            command.Parameters.Add( new SqlParameter("@Produto",      engenharia.CodProduto ));

            command.Parameters.Add( new SqlParameter("@Fase",         fase.Codigo ));

            command.Parameters.Add( new SqlParameter("@Modelo",       modelo.Modelo ));

            command.ExecuteNonQuery();

          }    
        
       }

      }
      catch( Exception f )
      {
         // m is always empty here, so the message is the fixed prefix followed by the inner
         // exception's text.
         throw new Exception( "PcpEngenhariaDAL - Falha na atualização de fase de engenharia. " + m + "\n" + f.Message );
      }

      return m;
    }

   // Excluir

  public static string Excluir( PcpEngenharia engenharia )
  {

    //Consistir exclusao

    string m = "";
    
    // Ler returns a non-empty message only when no header row exists; it also loads the phases
    // into the object, although Atualizar's deletes key on the product code alone.
    if( ! Ler( engenharia ).Equals( "" ) )
    {
       // The existence check goes through Ler, which opens its own connection before the
       // transaction below begins.
       throw new Exception( "ProdEngenhariaDAL - Não existe a engenharia." );
    }
		
	 // Monta sql de exclusão

	 using( SqlConnection conexao = new SqlConnection( RegraNegocio.Conexao ) ) 
    {
      conexao.Open();

      using( SqlTransaction transaction = conexao.BeginTransaction() )
      {
         using( SqlCommand command = conexao.CreateCommand() )
         {
            command.Transaction = transaction;

            try  
            {

               // In "EXCL" mode Atualizar deletes the inputs, operations, models and phases and
               // returns before any insert. The header delete comes after it, so the child rows
               // are gone first.
               Atualizar( engenharia, "EXCL", command );

               // elimina cabeca

               command.CommandText = " delete from PcpEngenharias where Produto = @Codigo ";

               command.Parameters.Clear();

               command.Parameters.Add( new SqlParameter("@Codigo", engenharia.CodProduto ) );

               // The header delete and the child deletes commit together or are rolled back
               // together.
               command.ExecuteNonQuery();

               transaction.Commit();
               
               LoggDAL.Incluir( "PcpEngenharia", engenharia.CodProduto, "EXCL", "" );

            }
            catch( Exception f )
            {
               throw new Exception( "PcpEngenhariaDAL - Falha na exclusão de engenharia de produção. \n" + f.Message );
            }

            // m is never changed, so success is reported as an empty string.
            return m;
         }
      }
    }

  }


   // Consistir 

  public static string Consistir( PcpEngenharia engenharia )
  {
    // Each check returns an empty string or a message ending in a new line, and the messages are
    // concatenated in field order. An empty result means valid. An exception inside a check, such
    // as a null field reaching Trim or a failing lookup in ProdutoDAL or CCustoDAL, is rethrown
    // with the consistency prefix.
    string m = "";

    try
    {
       // Consiste campos da engenharia

       m += ConsistirProduto( engenharia.CodProduto );
       // Numeric fields are converted to strings so they go through the shared string-based range
       // checks.
       m += ConsistirBatelada( engenharia.Batelada.ToString() );
       // Following the existing comment's reading of a 0.0001 minimum, the header Quantitativo
       // cannot be zero. GetInsumos divides by it, though it also guards against zero itself.
       m += ConsistirQuantidade( engenharia.Quantitativo.ToString() );
       m += ConsistirModeloOS( engenharia.Modelo );
         
       // Consistir fases

       foreach( PcpEngenhariaFase fase in engenharia.Fases )
       {
          // The same phase, input and operation checks are repeated in the single-phase and
          // single-item overloads below, so any rule change has to be made in each copy.
          m += ConsistirCodigoFase( fase.Codigo );

          m += ConsistirFaseNome( fase.Nome );

          m += ConsistirFaseDescricao( fase.Descricao );

          m += ConsistirCCusto( fase.CodCCusto );

          m += ConsistirDestino( fase.Destino );

          m += ConsistirProduto( fase.CodProdutoGerado );

          m += ConsistirFaseQuantidade( fase.Quantidade.ToString() );

          m += ConsistirFatorAjuste( fase.FatorAjuste.ToString() );

          // This overload never calls ConsistirInsumoDuplo, so repeated Ordem or product values
          // within a phase are not reported when a whole engineering is checked.
          foreach( PcpEngenhariaInsumo insumo in fase.Insumos )
          {
             m += ConsistirProduto( insumo.CodProdutoUsado );

             m += ConsistirInsumoQuantidade( insumo.Quantidade.ToString() );

             m += ConsistirCCusto( insumo.CodCCusto );

             m += ConsistirFlagQVariavel( insumo.FlagQVariavel );

             m += ConsistirOrigem( insumo.Origem );

             m += ConsistirOrdem( insumo.Ordem );

             m += ConsistirIndicePerda( insumo.IndicePerda.ToString() );
          }

          foreach( PcpEngenhariaOperacao operacao in fase.Operacoes )
          {
             // The code is trimmed here, and ConsistirCodigoOperacao trims again before its regex.
             // Codes set by Ler, such as 0010, pass either way.
             m += ConsistirCodigoOperacao( operacao.Codigo.Trim() );

             m += ConsistirMinutos( operacao.Minutos.ToString() );

             m += ConsistirDescricaoOperacao( operacao.Descricao );
          }

          foreach( PcpEngenhariaModelo modelo in fase.Modelos )
          {
             m += ConsistirModeloFase( modelo.Modelo );
          }

       }

       // Consiste balanceamento

       m += ConsistirBalanceamento( engenharia );

      // The balance messages come after all field messages, because ConsistirBalanceamento is
      // appended last.
      return m;
    }
    catch( Exception f )
    {
       throw new Exception( "PcpEngenhariaDAL - Falha na consistência de engenharia de produção. \n" + f.Message );
    }

  }
 
   // Consistir Fase

  public static string Consistir( PcpEngenhariaFase fase )
  {
    // This overload checks one phase and its children against the same rules and adds the
    // duplicate-input check. It needs no PcpEngenharia, so the balance between phases is not
    // checked here.
    string m = "";

    try
    {

       m += ConsistirCodigoFase( fase.Codigo );

       m += ConsistirFaseNome( fase.Nome );

       m += ConsistirFaseDescricao( fase.Descricao );

       m += ConsistirCCusto( fase.CodCCusto );

       m += ConsistirDestino( fase.Destino );

       m += ConsistirProduto( fase.CodProdutoGerado );

       m += ConsistirFaseQuantidade( fase.Quantidade.ToString() );

       m += ConsistirFatorAjuste( fase.FatorAjuste.ToString() );

       // Unlike the full-engineering check, this one also runs the duplicate-input check.
       m += ConsistirProduto( fase.CodProdutoGerado );

       // Consiste insumo duplicado dentro da fase

       m += ConsistirInsumoDuplo( fase );

       // Each input check hits the database twice, once through ProdutoDAL and once through
       // CCustoDAL, so a phase with many inputs causes many lookups.
       foreach( PcpEngenhariaInsumo insumo in fase.Insumos )
       {
          m += ConsistirProduto( insumo.CodProdutoUsado );

          m += ConsistirInsumoQuantidade( insumo.Quantidade.ToString() );

          m += ConsistirCCusto( insumo.CodCCusto );

          m += ConsistirFlagQVariavel( insumo.FlagQVariavel );

          m += ConsistirOrigem( insumo.Origem );

          m += ConsistirOrdem( insumo.Ordem );

          m += ConsistirIndicePerda( insumo.IndicePerda.ToString() );
      }

       foreach( PcpEngenhariaOperacao operacao in fase.Operacoes )
       {
          m += ConsistirCodigoOperacao( operacao.Codigo );

          m += ConsistirMinutos( operacao.Minutos.ToString() );

          m += ConsistirDescricaoOperacao( operacao.Descricao );
       }

       foreach( PcpEngenhariaModelo modelo in fase.Modelos )
       {
          m += ConsistirModeloFase( modelo.Modelo );
       }

      return m;
    }
    catch( Exception f )
    {
       // As in the full check, exceptions from the helpers are wrapped and never returned as
       // messages.
       throw new Exception( "PcpEngenhariaDAL - Falha na consistência de fase de engenharia de produção. \n" + f.Message );
    }

  }
 
   // Consistir Insumo

  public static string Consistir( PcpEngenharia proto, PcpEngenhariaInsumo insumo )
  {
    // proto is not read; the input is checked on its own fields only. The product code check runs
    // twice, so an invalid product is reported twice.
    string m = "";

    m += ConsistirProduto( insumo.CodProdutoUsado );

    m += ConsistirInsumoQuantidade( insumo.Quantidade.ToString() );

    m += ConsistirCCusto( insumo.CodCCusto );

    m += ConsistirFlagQVariavel( insumo.FlagQVariavel );

    m += ConsistirOrigem( insumo.Origem );

    m += ConsistirOrdem( insumo.Ordem );

    m += ConsistirIndicePerda( insumo.IndicePerda.ToString() );
    
    m += ConsistirProduto( insumo.CodProdutoUsado );

    return m;
  }


   // Consistir Operacao

  public static string Consistir( PcpEngenharia proto, PcpEngenhariaOperacao operacao )
  {
    // proto is not read. The code is passed untrimmed, but ConsistirCodigoOperacao trims before
    // matching.
    string m = "";

     m += ConsistirCodigoOperacao( operacao.Codigo );

     m += ConsistirMinutos( operacao.Minutos.ToString() );

     m += ConsistirDescricaoOperacao( operacao.Descricao );

    return m;
  }


  /// <summary>
  /// Each call performs one ProdutoDAL.Existe lookup; the message carries the code that failed.
  /// </summary>
  public static string ConsistirProduto( string x )
  {
    string m = "";

    if( ! ProdutoDAL.Existe( x ) ) m = "Código de Produto inválido.  " + x + Environment.NewLine;

    return m;
 	}


  /// <summary>
  /// With a 0 minimum, a Batelada of zero is accepted; any message from ConsistirNum is replaced by
  /// this shorter one.
  /// </summary>
  public static string ConsistirBatelada( string x )
  {
    string m = Modelo._Util.Util.ConsistirNum( x, 0, 0, 9999999 );

    if( ! m.Equals( "" ) ) m = "Batelada " + x + Environment.NewLine;

    return m;
 	}


  public static string ConsistirQuantidade( string x )
  {
    // The message from ConsistirNum is discarded and replaced by a fixed text plus the value that
    // was rejected.
    string m = Modelo._Util.Util.ConsistirNum( x, 4, 0.0001m, 9999999 );
    
    if( ! m.Equals( "" ) )
    {
       m = "Quantidade inválida " + x + Environment.NewLine; 
    } 

    return m;
 	}

  public static string ConsistirCodigoFase( string x )
  {
    string m = "";

    // Phase codes are 1 to 20 characters from digits, uppercase letters and '/'; lowercase is
    // rejected.
    if( ! System.Text.RegularExpressions.Regex.IsMatch( x.Trim(), @"(^[0-9A-Z/]{1,20}$)" ) )
    {
       // For example, "F01/A" passes, while "f01" and a 21-character code fail. A null x throws on
       // Trim instead of producing a message.
       m = "Código da fase inválido. " + x + Environment.NewLine;
    } 
            
    return m;
 	}


  public static string ConsistirFaseNome( string x )
  {
    string m = "";

    // 60 is the length limit passed to ConsistirAlfa; the message shows the name trimmed.
    if( ! Modelo._Util.Util.ConsistirAlfa( x, 60 ).Equals("")) m = "Nome inválido. " + x.Trim() + Environment.NewLine;

    return m;
 	}


  public static string ConsistirFaseDescricao( string x )
  {
    string m = "";

    // Descriptions get a larger limit of 240 through the same ConsistirAlfa check.
    if( ! Modelo._Util.Util.ConsistirAlfa( x, 240 ).Equals("")) m = "Descrição inválida. " + x.Trim() + Environment.NewLine;

    return m;
 	}

  public static string ConsistirFaseQuantidade( string x )
  {
    // Unlike the header quantity, a phase quantity of zero passes, because the minimum given is 0.
    string m = Modelo._Util.Util.ConsistirNum( x, 4, 0, 9999999 );
    
    if( ! m.Equals( "" ) )
    {
       m = "Quantidade inválida " + x + Environment.NewLine; 
    } 

    return m;
 	}

  public static string ConsistirCCusto( string x )
  {
    string m = "";

    // The cost centre must exist in CCustoDAL, so a code valid in form but absent from the table
    // is rejected.
    if( ! CCustoDAL.Existe( x ) ) m = "Centro de Custo inválido.  " + x + Environment.NewLine;

    return m;
 	}

  public static string ConsistirOrigem( string x )
  {
    string m = "";

    // The accepted origins come from PcpEngenhariaInsumo.OrigensValidas; Ler and the balance check
    // give 'E' and 'P' their meaning.
    if( ! Modelo._Util.Util.ConsistirFaixa( x, PcpEngenhariaInsumo.OrigensValidas ).Equals( "" ) ) m = "Origem inválida.  " + x + Environment.NewLine;

    return m;
 	}

  public static string ConsistirDestino( string x )
  {
    string m = "";

    // Phase destinations are checked against PcpOSFase.DestinosValidos, the list on the order
    // phase type, and the message names both origin and destination.
    if( ! Modelo._Util.Util.ConsistirFaixa( x, PcpOSFase.DestinosValidos ).Equals( "" ) ) m = "Origem ou Destino inválido.  " + x + Environment.NewLine;

    return m;
 	}

  public static string ConsistirModeloOS( string x )
  {
    string m = "";

    // This check accepts any value and always returns an empty string.
    return m;
  }

  public static string ConsistirModeloFase( string x )
  {
    string m = "";

    // Like ConsistirModeloOS, this accepts any model code and always returns an empty string.
    return m;
  }

  public static string ConsistirFatorAjuste( string x )
  {
    // The factor may be zero; the 8 passed alongside the limits is the same value used for input
    // quantities and the loss index.
    string m = Modelo._Util.Util.ConsistirNum( x, 8, 0, 9999999 );
    
    if( ! m.Equals( "" ) ) m = "Fator de Ajuste Inválido " + x + Environment.NewLine; 
    
    return m;
 	}

  public static string ConsistirFlagQVariavel( string x )
  {
    string m = "";

    // The valid codes come from PcpEngenhariaInsumo.QVariaveisValidas. GetInsumos scales only 'P'
    // and 'B' and leaves the others as fixed quantities.
    if( ! Modelo._Util.Util.ConsistirFaixa( x, PcpEngenhariaInsumo.QVariaveisValidas ).Equals( "" ) ) m = "Indicador de quantidade fixa ou variável inválido.  " + x + Environment.NewLine;

    return m;
 	}

  public static string ConsistirIndicePerda( string x )
  {
    // The loss index is accepted from 0 up to 999. ConsistirPercPerda, with its ceiling of 100, is
    // not called by any Consistir overload.
    string m = Modelo._Util.Util.ConsistirNum( x, 8, 0, 999 );
    
    if( !m.Equals( "" ) ) m = " Índice de Perda Inválido " + x + Environment.NewLine; 

    return m;
 	}

  public static string ConsistirCodigoOperacao( string x )
  {
    string m = "";

    // Operation codes allow 1 to 12 digits or uppercase letters, so the generated "0010" form
    // passes.
    if( ! System.Text.RegularExpressions.Regex.IsMatch( x.Trim(), @"(^[0-9A-Z]{1,12}$)" ) )
    {
       m = "Código da operação inválido. " + x + Environment.NewLine;
    }     

    return m;
 	}

  public static string ConsistirMinutos( string x )
  {
    // Minutes are checked as a whole number from 0 to 99999, matching the int.Parse used when
    // reading them.
    string m = Modelo._Util.Util.ConsistirNum( x, 0, 0, 99999 );
    
    if( !m.Equals( "" ) ) m = " Minutos Inválidos " + x + Environment.NewLine; 

    return m;
 	}

  public static string ConsistirDescricaoOperacao( string x )
  {
    string m = "";

    // Operation descriptions get the largest text limit here, 1800.
    if( ! Modelo._Util.Util.ConsistirAlfa( x, 1800 ).Equals("")) m = "Descrição da Operação inválida. " + x.Trim() + Environment.NewLine;

    return m;
 	}


   // Consiste fase
  public static string ConsistirFase( PcpEngenharia local, string x )
  {
    // ConsistirFase is not called anywhere in this file. The match is case-sensitive and compares
    // the stored phase code without trimming, so a code with trailing spaces does not match; only
    // the message uses the trimmed value.
    string m = "";

    bool achou = false;

    foreach( PcpEngenhariaFase fase in local.Fases )
    {
       if( fase.Codigo.Equals( x ) )
       {
          achou = true;
          break;
       }
    }

    // If the engineering has no phases, every code is reported as invalid.
    if( ! achou ) m = "Fase inválida. " + x.Trim() + Environment.NewLine;

    return m;
 	}

  public static string ConsistirOrdem( string x )
  {
    string m = "";

    // Ordem must be a whole number from 1 to 9999.
    if( ! Modelo._Util.Util.ConsistirNum( x, 0, 1, 9999 ).Equals("")) m = "Ordem inválida. " + x.Trim() + Environment.NewLine;

    return m;
 	}

   // Consistir Insumo Duplo

  public static string ConsistirInsumoDuplo( PcpEngenhariaFase fase )
  {
    // Returns at most one message per phase, however many duplicates there are, and names only the
    // phase code, not the offending inputs.
    string m = "";

     bool achou = false;

     foreach( PcpEngenhariaInsumo item in fase.Insumos )
     {
        
        int ic1 = 0;

        int ic2 = 0;

        // Both keys are compared as exact strings. For example, inputs (Ordem "1", product A) and
        // (Ordem "1", product B) give ic1 = 2 on the first item, which is flagged. Ordem "1" and
        // "01" count as different.
        foreach( PcpEngenhariaInsumo item2 in fase.Insumos )
        {
           // Each item is compared with itself too, so a count of 1 is the normal case; a second
           // match on Ordem or on CodProdutoUsado marks a duplicate. This is O(n²) over the
           // phase's inputs.
           if( item2.Ordem.Equals( item.Ordem ) )
           {
              ic1 ++;
              if( ic1 > 1 ) achou = true;
           }

           if( item2.CodProdutoUsado.Equals( item.CodProdutoUsado ) )
           {
              ic2 ++;
              if( ic2 > 1 ) achou = true;
           }
        }
     }
 
     // Once achou is set it is never reset, so a single clash anywhere in the phase produces the
     // message.
     if( achou ) m = "Duplicidade de insumos numa fase. " + fase.Codigo.Trim() + Environment.NewLine;

     return m;

  }

  public static string ConsistirInsumoQuantidade( string x )
  {
    // ConsistirNum runs first, and decimal.Parse below is reached only for a string it accepted,
    // so the parse cannot fail on malformed text.
    string m = Modelo._Util.Util.ConsistirNum( x, 8, 0.0001m, 9999999 );
    
    if( ! m.Equals( "" ) )
    {
       m = "Quantidade de Insumo inválida " + x + Environment.NewLine; 
    }
    else
    {
       // Reached only after ConsistirNum accepted the value with a 0.0001 minimum; this repeats
       // the zero/negative rejection with a clearer message.
       if( decimal.Parse( x ) <= 0 )
       {
          m = "Quantidade de Insumo inválida: Não pode ser zero. " + x + Environment.NewLine; 
       }    
    }

    return m;
 	}
 
  public static string ConsistirPercPerda( string x )
  {
    // Same form as ConsistirIndicePerda but capped at 100. No method in this file calls it.
    string m = Modelo._Util.Util.ConsistirNum( x, 8, 0, 100 );
    
    if( ! m.Equals( "" ) ) m = "Índice de Perda Inválido " + x + Environment.NewLine; 

    return m;
 	}
 
   // Consistir balanceamento da formulação
  
  public static string ConsistirBalanceamento( PcpEngenharia engenharia )
  {
    // Messages from both passes accumulate in m; the header line is added at the end only if m is
    // not empty.
    string m = "";

    // Produção versus uso de produção própria gerada na formula 

    foreach( PcpEngenhariaFase fase in engenharia.Fases )
    { 
      // Despreza fases que vao para estoque
      if( fase.Destino.Equals("E")) continue;

      // Any Destino other than "E" is checked here. Only phases with Destino "P" add to producao,
      // so a phase with another destination that makes a product with no 'P' production shows
      // producao 0.
      decimal producao = 0;

      decimal consumo  = 0;
        
       // Soma produção própria
      foreach( PcpEngenhariaFase aux in engenharia.Fases )
      { 
         // For example, phase F1 makes X with Destino P and Quantidade 10, and F2 uses X with
         // Origem P and Quantidade 8. The check then gives producao 10 and consumo 8, and reports
         // "Produto X produz 10 e a fórmula consome 8".
         if( aux.CodProdutoGerado.Equals( fase.CodProdutoGerado) )
         {
            if( aux.Destino.Equals("P") )
            {
                producao += aux.Quantidade;
            }
         }
      }

       // Soma uso de produção propria
       
      foreach( PcpEngenhariaFase fase2 in engenharia.Fases )
      {      
         foreach( PcpEngenhariaInsumo item in fase2.Insumos )
         {
            // Inputs of every phase are counted, including those of the phase that itself makes
            // the product.
            if( item.CodProdutoUsado.Equals( fase.CodProdutoGerado ) )
            {
                if( item.Origem.Equals( "P" ) )
                {
                   consumo += item.Quantidade;
                }
            }
         }
      }

      // For each in-house product, the total made by 'P' phases must equal the total consumed by
      // 'P' inputs across all phases. A product made in two phases is checked once per phase, so
      // an imbalance is reported once for each.
      if( producao != consumo )
      {
         // Both totals are printed with decimal.ToString, so they appear in the current culture's
         // number format.
         m = m + "Produto " + fase.CodProdutoGerado.Trim() + " produz " + producao.ToString() + " e a fórmula consome " + consumo.ToString() + Environment.NewLine;  
      }
    }

   // Uso de produção própria x produção

    foreach( PcpEngenhariaFase fase in engenharia.Fases )
    {

      // Reverse check: every input drawn from the order's own output must be produced by some 'P'
      // phase in the same quantity. This catches inputs marked 'P' for which no phase generates
      // the product (production 0).
      foreach( PcpEngenhariaInsumo item in fase.Insumos ) 
      {
          // Inputs with Origem "E" come from stock and are skipped. Any other origin enters the
          // comparison, but consumo counts only inputs marked "P".
          if( item.Origem.Equals("E")) continue;

          decimal producao = 0;
    
          decimal consumo  = 0;

          // Soma uso de produção propria
          
          foreach( PcpEngenhariaFase fase2 in engenharia.Fases )
          {      
             foreach( PcpEngenhariaInsumo item2 in fase2.Insumos )
             {
                if( item2.CodProdutoUsado.Equals( item.CodProdutoUsado ) )
                {
                    if( item2.Origem.Equals( "P" ) )
                    {
                       // The same product used by several 'P' inputs is summed across all phases,
                       // so every one of those inputs reports the same totals.
                       consumo += item2.Quantidade;
                    }
                }
             }
          }

          // Soma produção de produto
       
          foreach( PcpEngenhariaFase fase3 in engenharia.Fases )
          {      
             if( fase3.CodProdutoGerado.Equals( item.CodProdutoUsado) )
             {
                if( fase3.Destino.Equals("P"))
                {
                     producao += fase3.Quantidade;
                }
             }
          }
        
         if( producao != consumo )
         {
            // An input with Origem "P" whose product no 'P' phase makes gives producao 0 and is
            // reported here, even though the first pass, which starts from phases, never sees it.
            m = m + "Produto " + item.CodProdutoUsado.Trim() + " consome " + consumo.ToString() + " e a fórmula produz " + producao.ToString() + Environment.NewLine;  
         }

      }
    }
     
    // The header is added only when at least one imbalance was found, so an empty result still
    // means valid.
    if( ! m.Equals("")) m = "Fórmula Desbalanceada. " + Environment.NewLine + m + Environment.NewLine;
    
    // An empty string means balanced. Otherwise the result begins with the "Fórmula
    // Desbalanceada." line followed by each imbalance.
    return m;
 	}

  /// <summary>
  /// Inicializar resets the object before it is reused, for example before Ler, which appends
  /// phases rather than replacing them. Proporcao is reset to 1 rather than zero, and Unidade takes
  /// the default from Generico.Unidade.
  /// </summary>
  public static void Inicializar( PcpEngenharia local ) 
  {
      local.CodProduto                  = "";
      local.NomeProduto                 = "";
      local.Unidade                     = Generico.Unidade;
      local.Batelada                     = 0;
      local.Quantitativo                 = 0;      
      local.CustoMedio                  = 0;
      local.Proporcao                   = 1;
      local.Modelo                      = "";
      // Clearing Fases drops all phases together with their inputs, operations and models from the
      // object. Nothing in the database changes.
      local.Fases.Clear();
 	}


   /// <summary>
   /// Returns one entry per stock input row across all phases. The same product used in two phases
   /// appears twice and is not merged. An unknown product or one without engineering yields an
   /// empty list rather than an error.
   /// </summary>
   public static IList<PcpEngenhariaInsumo> GetInsumos( string codProduto, decimal quantidade )
   {

      // A zero or negative requested quantity is treated as one unit, so scaling never yields zero
      // or negative inputs.
      if( quantidade <= 0 ) quantidade = 1;

      IList<PcpEngenhariaInsumo> list = new List<PcpEngenhariaInsumo>();

      string q = "";

      using( SqlConnection conexao = new SqlConnection( RegraNegocio.Conexao ) ) 
      {
      conexao.Open();

      // As in Ler, the command is created on the open connection and is used for a single query.
      SqlCommand command = conexao.CreateCommand();
      command.Connection  = conexao;

      try  
      {

        // Only inputs drawn from stock (Origem 'E') are returned; inputs fed by the order's own
        // phases are produced in-house and not requisitioned. A null FlagQVariavel reads as 'V',
        // which matches neither 'P' nor 'B', so those inputs keep their fixed quantity.
        q = "select \r\n" +
            "      PcpEngenhariasInsumos.Produto,  \r\n" +
            "      PcpEngenharias.Quantitativo, \r\n" +
            "      PcpEngenhariasInsumos.ProdutoUsado, \r\n" +
            "      Produtos.Nome as NomeProduto, \r\n" +
            "      coalesce(PcpEngenhariasInsumos.Quantidade, 0) as Quantidade, \r\n" +
            "      Produtos.Fracao as Fracao, \r\n" +
            "      coalesce(PcpEngenhariasInsumos.FlagQVariavel, 'V') as FlagQVariavel  \r\n" +
            " from PcpEngenharias, Produtos, ProdutosCodigos,  PcpEngenhariasFases, PcpEngenhariasInsumos \r\n" +
            "where PcpEngenharias.Produto      = @Codigo \r\n" +
            "   and PcpEngenhariasFases.Produto         = PcpEngenharias.Produto \r\n" +
            "   and PcpEngenhariasInsumos.Produto      = @Codigo \r\n" +
            "   and PcpEngenhariasInsumos.Fase         = PcpEngenhariasFases.Codigo \r\n" +
            "   and PcpEngenhariasInsumos.Origem       = 'E' \r\n" +
            "   and ProdutosCodigos.Codigo     = PcpEngenhariasInsumos.ProdutoUsado \r\n" +
            "   and Produtos.Codigo            = ProdutosCodigos.CodigoPrincipal ";
               
        // The join to PcpEngenhariasFases ties each input to a phase of the same product, and
        // every row also carries the header's Quantitativo for scaling. A NULL input Quantidade
        // becomes 0.
        command.CommandText = q;

        command.Parameters.Add( new SqlParameter("@Codigo",  codProduto ));
            
        using( SqlDataReader reader = command.ExecuteReader() )
        {
            while( reader.Read() ) 
            {  
               // x is the header's reference quantity; it is the same on every row because all
               // rows belong to one engineering.
               decimal x = decimal.Parse( reader["Quantitativo"].ToString() );

               PcpEngenhariaInsumo item   = new PcpEngenhariaInsumo();

               item.CodProdutoUsado  = reader["ProdutoUsado"].ToString().Trim();  
               item.NomeProdutoUsado = reader["NomeProduto"].ToString().Trim();   
               item.Quantidade       = decimal.Parse( reader["Quantidade"].ToString()  );   
               item.FlagQVariavel    = reader["FlagQVariavel"].ToString().Trim();  
               // Fracao comes from the used product's main row. A NULL Fracao throws and aborts
               // the whole list.
               item.Fracao           = decimal.Parse(reader["Fracao"].ToString());

               // The flags are compared exactly after Trim. Any value other than "P" or "B",
               // including the 'V' substituted for NULL, leaves the recipe quantity as it is.
               if( item.FlagQVariavel == "P")  
               { 
                  // Proportional inputs scale by requested quantity over the recipe's
                  // Quantitativo: 2 kg for a recipe of 100, asked for 250, becomes 2 * 250 / 100 =
                  // 5. A zero Quantitativo leaves the recipe quantity unscaled.
                  if( x != 0 ) item.Quantidade = (item.Quantidade * quantidade)/ x;  
               }

               if( item.FlagQVariavel == "B")   
               { 
                  if( x != 0 )
                  {
                     // Batch count is the number of whole batches, rounded up on a remainder:
                     // quantidade 200 with Quantitativo 100 gives 2 batches, so an input of 5
                     // becomes 10; quantidade 250 gives 3 batches.
                     int bat = (int) Math.Ceiling( quantidade/ x );
                     // The per-batch quantity is multiplied by the whole number of batches, not by
                     // the fractional ratio used for "P".
                     item.Quantidade = item.Quantidade * bat ;  
                  }
               }

               // Keeps the pre-truncation value so the rounding-up check below can tell whether
               // Truncar dropped a fraction.
               decimal bruto = item.Quantidade;

                  
               // Truncar receives the product's Fracao. The original value was kept in bruto
               // beforehand, so the adjustment below can detect a change.
               item.Quantidade = Modelo._Util.Util.Truncar(item.Quantidade, item.Fracao);

               // With Fracao zero the unit is indivisible, so any truncated remainder rounds up by
               // one whole unit: 5.3 truncates to 5 and then becomes 6, while an exact 5 stays 5.
               if(item.Fracao==0)
               {
                    // The increment adds one whole unit, so it only makes sense together with the
                    // Fracao zero test above.
                    if (item.Quantidade!=bruto ) item.Quantidade++;
               }

               

               // Items keep only the product, name, quantity, flag and fraction. Cost, phase and
               // origin fields stay at their defaults.
               list.Add( item );
            }
         }
               
      }
      catch( Exception f )
      {
         // A failure inside the loop loses every item already built, because the list is returned
         // only after the reader finishes.
         throw new Exception( "PcpEngenhariaDAL - Falha na busca de insumos de engenharia de produção. \n" + f.Message );
      }

      return list;
     }
 	}


     public static System.Data.DataSet GetDSFases()
     {
         // Phase codes are shared across products, so distinct drops identical code/name pairs;
         // the same code with different names still appears once per name.
         string s = "Select distinct\r\n"+
         "    Codigo,\r\n"+
         "    trim(Codigo) + ' ' + trim(Nome) as Nome\r\n"+
         "from PcpEngenhariasFases\r\n"+
         "order by Codigo";


         // PesquisaDAL.Pesquisar runs the SQL text and fills the DataSet; a null is passed as its
         // third argument.
         System.Data.DataSet local = new System.Data.DataSet();

         PesquisaDAL.Pesquisar(s, local,null);

         return local;
     }

     public static System.Data.DataSet GetDSProdutos()
     {
         // Only products with at least one phase row appear. distinct drops the repeats that come
         // from a product having several phases.
         string s = "select \r\n"+
         "    distinct Produto as Codigo,\r\n"+
         "    Produtos.Nome\r\n"+
         "from PcpEngenhariasFases\r\n"+
         "inner join Produtos on Produtos.Codigo = PcpEngenhariasFases.Produto\r\n"+
         "order by Produtos.Nome";

         System.Data.DataSet local = new System.Data.DataSet();

         // The DataSet comes back with columns Codigo and Nome, sorted by product name.
         PesquisaDAL.Pesquisar(s, local,null);

         return local;
     }

     public static System.Data.DataSet GetDSFasesProduto(string codigoProduto)
     {
         // The product code is embedded in the SQL text with single quotes doubled. A null code
         // becomes an empty string instead of throwing. Each row returns the phase Id, its code,
         // and code and name joined with " - ".
         string s = "select \r\n"+
         "    Id,\r\n"+
         "    Codigo,\r\n"+
         "    Codigo + ' - ' + Nome as Nome\r\n"+
         "from PcpEngenhariasFases\r\n"+
         "where Produto = '"+(codigoProduto ?? "").Replace("'", "''")+"'\r\n"+
         "order by Codigo";

         System.Data.DataSet local = new System.Data.DataSet();

         // Uses the same PesquisaDAL.Pesquisar call as the other lookup helpers and returns the
         // filled DataSet.
         PesquisaDAL.Pesquisar(s, local,null);

         return local;
     }
  }
}
