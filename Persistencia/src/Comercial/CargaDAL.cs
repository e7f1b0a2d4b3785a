/*
 * Reads, lists, validates and writes carga records kept in the Cargas table and its two link
 * tables: CargasPedidos, which holds pedido items, and CargasNotas, which holds notas. Ler builds
 * a full Carga graph in several steps. It reads the header row, its Rota and Transportadora, each
 * linked nota with ProdutoFilial data for the nota items, each linked pedido item, and the
 * distinct Pedidos loaded through PedidoDAL. Last, it recomputes the Peso, Volume and Valor
 * totals. Incluir and Alterar run Consistir first, write the header inside a transaction and then
 * pass the same transacted command to Editar, which replaces every link row of the carga. The
 * Manipular overloads and AnexarNota change the link rows for one pedido or nota. The
 * VerSeCarregado overloads and GetPedido look up which carga already holds a pedido, item or nota,
 * and the two Listar methods return search results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;

using Persistencia._Util;
using Persistencia.Cadastro;
using Persistencia.Financeiro;
using Modelo.Comercial;
using Modelo._Util;
using Modelo.Cadastro;
using System.Runtime.CompilerServices;


namespace Persistencia.Comercial
{
  /// <summary>
  /// Has no fields and only static members. Methods that query without a command argument create
  /// their own SqlConnection from RegraNegocio.Conexao. Editar and FiltraQuery only change the
  /// SqlCommand passed in, so their work runs on the caller's connection and transaction.
  /// </summary>
  public class CargaDAL
  {

    /// <summary>
    /// Fills the given Carga in place, starting from carga.Id, and returns an error text. A missing
    /// carga is not an exception: Existe stays false, nothing else is loaded, and the result is
    /// "Não existe. " followed by the Id. When the carga exists, the result is whatever the last
    /// linked nota's MVDAL.Ler returned, or empty when there are no notas. A database or parse
    /// failure is rethrown as a plain Exception whose message nests the inner wrappers' texts.
    /// </summary>
    public static string Ler(Carga carga)
    {
      string erro = "";
      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {

        conn.Open();
        // This single command is reused for every query in Ler, including the calls that receive
        // it (RotaDAL, TransportadoraDAL, PedidoDAL, ProdutoDAL, ContaCorrenteDAL). Each reader is
        // disposed before the next command runs, because a connection allows only one open reader
        // by default.
        SqlCommand command = conn.CreateCommand();
        command.Connection = conn;

        try
        {
          string strsql;
          // The ReadUncommitted hint makes these reads ignore locks, so they can see rows other
          // sessions have not committed. TipoNome is computed in SQL: 'P' gives 'Pedidos', 'N'
          // gives 'Notas', and any other stored Tipo passes through unchanged.
          strsql = "select \r\n" +
          "      Id, \r\n" +
          "      Data, \r\n" +
          "      Rota, \r\n" +
          "      Transportadora, \r\n" +
          "      Peso, \r\n" +
          "      Volume, \r\n" +
          "      Status,\r\n" +
          "      Tipo,\r\n" +
          "      case\r\n" +
          "          when Tipo = 'P' then 'Pedidos'\r\n" +
          "          when Tipo = 'N' then 'Notas'\r\n" +
          "          else Tipo\r\n" +
          "      end as TipoNome\r\n" +
          " from Cargas (ReadUncommitted)\r\n" +
          "where Cargas.Id = @Id " +
          "";

          command.CommandText = strsql;
          command.Parameters.Clear();

          command.Parameters.Add(new SqlParameter("@Id", carga.Id));
          // Existe is reset before the query, so a Carga object reused from an earlier read cannot
          // keep a stale true when its Id no longer matches a row.
          carga.Existe = false;

          using (SqlDataReader dataReader = command.ExecuteReader())
          {

            // The list is cleared before any row is read, so a missing carga comes back with an
            // empty CargaPedidos instead of items left from a previous read.
            carga.CargaPedidos.Clear();

            while (dataReader.Read())
            {
              // Every row read overwrites the same fields. Existe turns true as soon as one row
              // returns.
              carga.Existe = true;
              carga.Id                        = Util.ConverteParaInteiro(dataReader["Id"]);
              carga.Data                      = Util.ConverteParaData(dataReader["Data"]);
              carga.Rota.Id                = Util.ConverteParaString(dataReader["Rota"]);
              carga.Transportadora.Codigo        = Util.ConverteParaString(dataReader["Transportadora"]);
              // The stored Peso and Volume hold only until the pedido section below. That section
              // resets and recomputes both from the pedido or nota items whenever the carga
              // exists.
              carga.Peso                      = Util.Truncar(Util.ConverteParaDecimal(dataReader["Peso"]),4);
              carga.Volume                    = Util.Truncar(Util.ConverteParaDecimal(dataReader["Volume"]), 4);
              carga.Status                    = Util.ConverteParaString(dataReader["Status"]);
              carga.Tipo                      = Util.ConverteParaString(dataReader["Tipo"]);
              carga.TipoNome                  = Util.ConverteParaString(dataReader["TipoNome"]);
            }
          }

          if (carga.Existe)
          {
            // The loop above set only the key values (Rota.Id and Transportadora.Codigo). These
            // calls fill the rest, using the same command after the reader is closed.
            RotaDAL.Ler(carga.Rota, command);
            TransportadoraDAL.Ler(carga.Transportadora, command);
          }

          if (!carga.Existe)
          {
            erro += "Não existe. " + carga.Id.ToString();
          }


          if (carga.Existe)
          {
            #region Le itens de notas
            try
            {

              // Lists the notas linked to this carga. There is no ORDER BY, so CargaNotas follows
              // whatever order the server returns.
              strsql = "select \r\n" +
              "      Id, \r\n" +
              "      Nota,\r\n" +
              "      OrdemEntrega\r\n" +
              " from CargasNotas (ReadUncommitted)\r\n" +
              "where Carga = @Id " +
              "";

              command.CommandText = strsql;
              command.Parameters.Clear();

              command.Parameters.Add(new SqlParameter("@Id", carga.Id));


              using (SqlDataReader dataReader = command.ExecuteReader())
              {

                carga.CargaNotas.Clear();


                while (dataReader.Read())
                {
                  CargaNota cnota = new CargaNota();
                  
                  // Rows loaded from the database are marked Entra = "S". The candidate items
                  // built by Listar(CargaFiltros) carry "N".
                  cnota.Entra = "S";

                  // A DBNull column turns into an empty string through ToString, so int.Parse
                  // throws a FormatException here. That failure ends in the nota wrapper below.
                  cnota.Id = int.Parse(dataReader["Id"].ToString());
                  cnota.Nota.Seq = int.Parse(dataReader["Nota"].ToString());
                  cnota.OrdemEntrega = int.Parse(dataReader["OrdemEntrega"].ToString());

                  // This point is reached only when the carga exists, so erro was empty before the
                  // loop. Each nota's result overwrites it, so the method returns the last nota's
                  // result. A nota whose read returns text is not added to CargaNotas.
                  erro = MVDAL.Ler(cnota.Nota);

                  if (erro == "")
                  {
                    carga.CargaNotas.Add(cnota);

                    foreach (var item in cnota.Nota.Itens)
                    {
                      // For each nota item, a ProdutoFilial is keyed by the item's product code
                      // and the nota's Filial. It is added to the product whatever
                      // LerProdutoFilial returns in erro2.
                      ProdutoFilial pf = new ProdutoFilial();

                      pf.CodProduto = item.Produto.Codigo;
                      pf.CodFilial = cnota.Nota.Filial.Codigo;

                      string erro2 = ProdutoDAL.LerProdutoFilial(pf);
                      item.Produto.ProdutosFiliais.Add(pf);
                    }
                  }

                  #endregion
                }
              }
            }
            catch (System.Exception e)
            {
              // This message becomes the inner part of the outer wrapper's text, for example
              // "CargaDAL - Falha na leitura de carga.\nCargaDAL - Falha na leitura de notas da
              // carga.\n" followed by the original message.
              throw new System.Exception("CargaDAL - Falha na leitura de notas da carga.\n" + e.Message);
            }
          }

          if (carga.Existe)
          {
            #region Le itens de pedidos
            try
            {

              // The query joins each link row to its PedidosItens row by Seq, so a link whose item
              // no longer exists is dropped. Rows come ordered by OrdemEntrega, so CargaPedidos
              // follows delivery order. A null Nota comes back as 0.
              strsql = "select \r\n" +
              "      CargasPedidos.Id, \r\n" +
              "      CargasPedidos.Pedido,\r\n" +
              "      CargasPedidos.PedidoItem,\r\n" +
              "      CargasPedidos.OrdemEntrega,\r\n" +
              "      CargasPedidos.Quantidade,\r\n" +
              "      coalesce(CargasPedidos.Nota, 0) as Nota,\r\n" +
              "      PedidosItens.Produto,\r\n" +
              "      PedidosItens.Nome,\r\n" +
              "      PedidosItens.NomeExtra,\r\n" +
              "      PedidosItens.CodAlternativo,\r\n" +
              "      PedidosItens.Unidade,\r\n" +
              "      PedidosItens.Proporcao\r\n" +
              " from CargasPedidos (ReadUncommitted), PedidosItens (ReadUncommitted)\r\n" +
              "where Carga = @Id \r\n" +
              "  and PedidosItens.Seq = CargasPedidos.PedidoItem\r\n" +
              "order by CargasPedidos.OrdemEntrega";

              command.CommandText = strsql;
              command.Parameters.Clear();

              command.Parameters.Add(new SqlParameter("@Id", carga.Id));

              using (SqlDataReader dataReader = command.ExecuteReader())
              {

                // This is a second clear of the same list. It makes sure only rows from this query
                // populate CargaPedidos.
                carga.CargaPedidos.Clear();

                while (dataReader.Read())
                {

                  CargaPedido citem = new CargaPedido();

                  citem.Entra = "S";

                  citem.Id                        = int.Parse(dataReader["Id"].ToString());
                  citem.Pedido.Id                 = int.Parse(dataReader["Pedido"].ToString());
                  citem.PedidoItem.Seq            = int.Parse(dataReader["PedidoItem"].ToString());
                  citem.OrdemEntrega              = int.Parse(dataReader["OrdemEntrega"].ToString());
                  // The Pedido object that stays in carga.Pedidos is the one created for the first
                  // row of that pedido. Its OrdemEntrega therefore comes from that row, because
                  // later rows of the same pedido are matched to it by Id.
                  citem.Pedido.OrdemEntrega       = int.Parse(dataReader["OrdemEntrega"].ToString());
                  // ToString and decimal.Parse both use the current culture, so the database
                  // decimal converts back without change.
                  citem.Quantidade                = decimal.Parse(dataReader["Quantidade"].ToString());
                  citem.Nota.Seq                  = int.Parse(dataReader["Nota"].ToString());

                  // A Nota of 0 means the column was null and the coalesce turned it into 0. In
                  // that case no nota is read for this link row.
                  if (citem.Nota.Seq != 0)
                  {
                    MVDAL.Ler(citem.Nota);
                  }

                  citem.PedidoItem.Produto.Codigo = dataReader["Produto"].ToString();
                  citem.PedidoItem.CodAlternativo = dataReader["CodAlternativo"].ToString();
                  citem.PedidoItem.Nome           = dataReader["Nome"].ToString();
                  citem.PedidoItem.NomeExtra      = dataReader["NomeExtra"].ToString();
                  citem.PedidoItem.Unidade        = dataReader["Unidade"].ToString();

                  carga.CargaPedidos.Add(citem);

                  // A linear search removes duplicate pedidos by Id. For example, link rows for
                  // pedidos 5, 5 and 7 give carga.Pedidos = [5, 7], each being the Pedido object
                  // of the first row for that pedido.
                  bool achou = false;

                  foreach (var item in carga.Pedidos)
                  {
                    if (item.Id == citem.Pedido.Id)
                    {
                      achou = true;
                      break;
                    }
                  }

                  if (!achou)
                  {
                    carga.Pedidos.Add(citem.Pedido);
                  }

                }
              }


              // This runs only after the reader above is disposed. Each distinct pedido is then
              // loaded fully with PedidoDAL.Ler on the shared command, which fills the Itens,
              // Filial, Agente and Valor used below.
              foreach (var pedido in carga.Pedidos)
              {
                PedidoDAL.Ler(pedido, command);


                #region Le itens de pedido de venda ja consolida os dos itens de pedido tic


                foreach (var item in pedido.Itens)
                {

                  // Only the first link row whose PedidoItem.Seq matches takes the loaded item
                  // object. An item of the pedido that is not on this carga matches nothing and
                  // changes nothing.
                  CargaPedido cargaPedido = carga.CargaPedidos.FirstOrDefault(x => x.PedidoItem.Seq == item.Seq);
                  if (cargaPedido != null) cargaPedido.PedidoItem = item;

                  // The ProdutoFilial here is keyed by the pedido's Filial, whereas nota items use
                  // the nota's Filial.
                  ProdutoFilial pf = new ProdutoFilial();

                  pf.CodProduto = item.Produto.Codigo;
                  pf.CodFilial = pedido.Filial.Codigo;

                  ProdutoDAL.LerProdutoFilial(pf, command);
                  item.Produto.ProdutosFiliais.Add(pf);

                  // Every link row of this pedido is pointed at the single loaded Pedido object.
                  // The row for the current item also gets its value, weight, quantity and type
                  // fields copied in, along with the pedido's Tic.
                  foreach (CargaPedido citem in carga.CargaPedidos)
                  {
                    if (citem.Pedido.Id == pedido.Id)
                    {

                      citem.Pedido                        = pedido;

                      if (citem.PedidoItem.Seq == item.Seq)
                      {
                        citem.PedidoItem.Valor            = item.Valor;
                        citem.PedidoItem.Volume           = item.Volume;
                        citem.PedidoItem.PesoBruto        = item.PesoBruto;
                        citem.PedidoItem.Produto.Codigo   = item.Produto.Codigo;
                        citem.PedidoItem.QReal            = item.QReal;
                        citem.PedidoItem.Unidade          = item.Unidade;

                        citem.PedidoItem.Tipo             = item.Tipo;
                        citem.PedidoItem.TipoNome         = item.TipoNome;
                        citem.Pedido.Tic                  = pedido.Tic;
                      }
                    }
                  }
                }

                #region Adiantamentos do agente
                // The agent's balance from ContaCorrenteDAL.GetSaldo is stored per pedido, using
                // the same command. Two pedidos with the same agent each run the lookup.
                pedido.Adiantamentos = ContaCorrenteDAL.GetSaldo(pedido.Agente.Codigo, command);
                #endregion;


                #endregion
              }
              #endregion


              // The totals start from zero, so the stored header values read earlier never carry
              // over.
              carga.Peso = 0.0m;
              carga.Volume = 0.0m;
              carga.Valor = 0.0m;

              foreach (var item in carga.Pedidos)
              {
                carga.Valor += item.Valor;

                foreach (var citem in item.Itens)
                {
                  // Only the quantity not cancelled counts. For example, an item with PesoBruto
                  // 2.5, QPedida 10 and QCancelada 2 adds 2.5 × 8 = 20 to Peso.
                  carga.Peso +=citem.Produto.PesoBruto * (citem.QPedida - citem.QCancelada);
                  carga.Volume += citem.Produto.Volume * (citem.QPedida - citem.QCancelada);
                }
              }

              // The totals fall back to the notas only when the pedidos give zero for all three.
              // That happens when the carga has no pedidos or its pedidos add up to nothing.
              // Otherwise nota weights are ignored in the total.
              if (carga.Peso == 0.0m && carga.Volume == 0.0m && carga.Valor == 0.0m)
              {
                #region Carga apenas com notas

                foreach (var item in carga.CargaNotas)
                {
                  carga.Valor += item.Nota.Valor;

                  foreach (var citem in item.Nota.Itens)
                  {
                    // Nota items count their full Quantidade, with no cancelled part taken off.
                    // For example, PesoBruto 1.5 with Quantidade 4 adds 6.
                    carga.Peso += citem.Produto.PesoBruto * citem.Quantidade;
                    carga.Volume += citem.Produto.Volume * citem.Quantidade;
                  }
                }

                #endregion
              }

              // All three totals go through Util.Truncar with 4 places before being returned to
              // the caller.
              carga.Peso = Util.Truncar(carga.Peso, 4);
              carga.Volume = Util.Truncar(carga.Volume, 4);
              carga.Valor = Util.Truncar(carga.Valor, 4);

            }
            catch (System.Exception e)
            {
              throw new System.Exception("CargaDAL - Falha na leitura de itens de pedido da carga.\n" + e.Message);
            }
          }
        }

        catch (System.Exception e)
        {
          throw new System.Exception("CargaDAL - Falha na leitura de carga.\n" + e.Message);
        }

        return erro;
      }
    }



    /// <summary>
    /// The base query ends in "where 1 = 1", so FiltraQuery can append each filter starting with
    /// "and". For every Id returned, Ler runs with its own new connection, which leaves this open
    /// reader undisturbed. The cost is one full Ler graph load per result row.
    /// </summary>
    public static List<Carga> Listar(Modelo.Pesquisa.ParametrosPesquisaCarga parametros)
    {
      List<Carga> carga = new List<Carga>();

      var strsql = "select \r\n" +
      "      Cargas.Id\r\n" +
      " from Cargas  (ReadUncommitted)\r\n" +
      "where 1 = 1 ";

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {
        using (SqlCommand command = conn.CreateCommand())
        {
          command.Connection = conn;

          command.CommandText = strsql;
          command.Parameters.Clear();

          FiltraQuery(command, parametros);

          conn.Open();

          using (SqlDataReader dataReader = command.ExecuteReader())
          {
            if (dataReader == null) return new List<Carga>();

            while (dataReader.Read())
            {
              // The Carga is built from the Id alone. Ler then fills everything else, and its
              // error text is discarded here.
              Carga new_carga = new Carga(Util.ConverteParaInteiro(dataReader["Id"]));
              Ler(new_carga);
              carga.Add(new_carga);
            }
          }
        }
      }

      return carga;
    }


    /// <summary>
    /// Returns true when at least one Cargas row has this Id. The flag starts true and becomes
    /// false only when the count is 0.
    /// </summary>
    public static bool Existe(int id)
    {
      bool existe = true;

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {

        conn.Open();
        SqlCommand command = conn.CreateCommand();
        command.Connection = conn;

        try
        {

          var strsql =
          "select count(*) from Cargas (ReadUncommitted) where Id = @Id ";

          command.CommandText = strsql;
          command.Parameters.Clear();

          command.Parameters.Add(new SqlParameter("@Id", id));

          // count(*) returns an SQL int, so the unboxing cast to int matches the scalar's type.
          int contador = (int)command.ExecuteScalar();

          if (contador == 0)
          {
            existe = false;
          }
        }

        catch (System.Exception e)
        {
          throw new System.Exception("CargaDAL - Falha em ver se existe de carga. \n" + e.Message);
        }

        return existe;
      }
    }




    /// <summary>
    /// Returns the Id of a carga holding this pedido item in CargasPedidos, or 0 when none does.
    /// Because of "top 1" with no ORDER BY, an item linked to several cargas returns any one of
    /// them.
    /// </summary>
    public static int VerSeCarregado(Modelo.Cadastro.PedidoItem item)
    {
      int carregado = 0;

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {

        conn.Open();
        SqlCommand command = conn.CreateCommand();
        command.Connection = conn;

        try
        {

          var strsql =
            "select top 1\r\n" +
            "      coalesce(CargasPedidos.Carga, 0) as Carga\r\n" +
            " from CargasPedidos (ReadUncommitted)\r\n" +
            "where CargasPedidos.PedidoItem = @Id ";
          ;

          command.CommandText = strsql;
          command.Parameters.Clear();

          command.Parameters.Add(new SqlParameter("@Id", item.Seq));

          using (SqlDataReader dataReader = command.ExecuteReader())
          {

            while (dataReader.Read())
            {
              // With top 1 the loop runs at most once. When no row is found, carregado keeps its
              // starting 0.
              carregado = int.Parse(dataReader["Carga"].ToString());
            }
          }
        }

        catch (System.Exception e)
        {
          throw new System.Exception("CargaDAL - Falha em ver se o item de pedido participa de outra carga. \n" + e.Message);
        }

        return carregado;
      }
    }


    /// <summary>
    /// Same lookup as the item overload, but for any item of the pedido. The join finds every
    /// PedidosItens row of the pedido and returns a carga from the first matching link row. It
    /// returns 0 when no item of the pedido is on a carga.
    /// </summary>
    public static int VerSeCarregado(Modelo.Cadastro.Pedido pedido)
    {
      int carregado = 0;

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {

        conn.Open();
        SqlCommand command = conn.CreateCommand();
        command.Connection = conn;

        try
        {

          var strsql =
            "select top 1\r\n" +
            "      coalesce(CargasPedidos.Carga, 0) as Carga\r\n" +
            " from CargasPedidos (ReadUncommitted), PedidosItens (ReadUncommitted)\r\n" +
            "where PedidosItens.Pedido = @Id\r\n" +
            "  and CargasPedidos.PedidoItem = PedidosItens.Seq ";
          ;

          command.CommandText = strsql;
          command.Parameters.Clear();

          command.Parameters.Add(new SqlParameter("@Id", pedido.Id));

          using (SqlDataReader dataReader = command.ExecuteReader())
          {

            while (dataReader.Read())
            {
              carregado = int.Parse(dataReader["Carga"].ToString());
            }
          }
        }

        catch (System.Exception e)
        {
          throw new System.Exception("CargaDAL - Falha em ver se o item de pedido participa de outra carga. \n" + e.Message);
        }

        return carregado;
      }
    }



    /// <summary>
    /// Returns the Id of a carga that lists this nota in CargasNotas, or 0 when none does. With
    /// several matches, any one is returned.
    /// </summary>
    public static int VerSeCarregado(Modelo.Cadastro.MV nota)
    {
      int carregado = 0;

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {

        conn.Open();
        SqlCommand command = conn.CreateCommand();
        command.Connection = conn;

        try
        {

          var strsql =
            "select top 1\r\n" +
            "      coalesce(CargasNotas.Carga, 0) as Carga\r\n" +
            " from CargasNotas  (ReadUncommitted)\r\n" +
            "where CargasNotas.Nota = @Id ";
          ;

          command.CommandText = strsql;
          command.Parameters.Clear();

          command.Parameters.Add(new SqlParameter("@Id", nota.Seq));

          using (SqlDataReader dataReader = command.ExecuteReader())
          {

            while (dataReader.Read())
            {
              carregado = int.Parse(dataReader["Carga"].ToString());
            }
          }
        }

        catch (System.Exception e)
        {
          throw new System.Exception("CargaDAL - Falha em ver se a nota participa de outra carga. \n" + e.Message);
        }

        return carregado;
      }
    }




    /// <summary>
    /// The order is validate, check existence, add the nota weights, then inside one transaction
    /// insert the header, take the new identity, and call Editar to write every link row. It then
    /// commits and logs. The nota weights are added to whatever Peso and Volume the carga already
    /// holds, and pedido items are not summed here. For example, a starting Peso of 0 and one nota
    /// item with PesoBruto 3 and Quantidade 2 gives Peso 6.
    /// </summary>
    public static string Incluir(Carga carga)
    {
      string erro = Consistir(carga);
      if (erro != "") throw new System.Exception("CargaDAL - Erros detectados.\n" + erro + "");

      if (Existe(carga.Id))
      {
        throw new System.Exception("CargaDAL - Já existe a carga.");
      }

      foreach (var cnota in carga.CargaNotas)
      {
        foreach (var item in cnota.Nota.Itens)
        {
          carga.Peso += item.Produto.PesoBruto * item.Quantidade;
          carga.Volume += item.Produto.Volume * item.Quantidade;
        }
      }

      carga.Peso = Util.Truncar(carga.Peso, 4);
      carga.Volume = Util.Truncar(carga.Volume, 4);

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {

        conn.Open();
        // If anything throws before Commit, disposing the transaction rolls it back. The header
        // and all link rows are therefore stored together or not at all.
        using (SqlTransaction transacao = conn.BeginTransaction())
        {
          using (SqlCommand command = conn.CreateCommand())
          {

            try
            {
              command.Transaction = transacao;
              var strsql =
              "insert into Cargas ( \r\n" +
              "    Data, \r\n" +
              "    Rota, \r\n" +
              "    Transportadora, \r\n" +
              "    Peso, \r\n" +
              "    Volume,\r\n" +
              "    Status,\r\n" +
              "    Tipo\r\n" +
              ") values ( \r\n" +
              "    @Data, \r\n" +
              "    @Rota, \r\n" +
              "    @Transportadora, \r\n" +
              "    @Peso, \r\n" +
              "    @Volume,\r\n" +
              "    @Status,\r\n" +
              "    @Tipo\r\n" +
              "); select Scope_Identity(); ";

              command.CommandText = strsql;
              command.Parameters.Clear();

              command.Parameters.Add(new SqlParameter("@Data",                carga.Data));
              command.Parameters.Add(new SqlParameter("@Rota",                carga.Rota.Id));
              command.Parameters.Add(new SqlParameter("@Transportadora",      carga.Transportadora.Codigo));
              command.Parameters.Add(new SqlParameter("@Peso",                carga.Peso));
              command.Parameters.Add(new SqlParameter("@Volume",              carga.Volume));
              command.Parameters.Add(new SqlParameter("@Status",              carga.Status));
              command.Parameters.Add(new SqlParameter("@Tipo",                carga.Tipo));


              // The insert returns its own identity (Scope_Identity), not another session's.
              carga.Id = Convert.ToInt32(command.ExecuteScalar());

              // Editar gets the same command, which already carries the transaction. It uses the
              // carga.Id just set from the identity, so the link rows point at the new header.
              Editar(carga, command);

              transacao.Commit();

              // The log call runs after Commit. If it throws, the catch below reports an inclusion
              // failure even though the carga is already stored.
              LoggDAL.Incluir("Carga", carga.Id.ToString(), "INCL");
            }

            catch (System.Exception e)
            {
              throw new System.Exception("CargaDAL - Falha na inclusão de carga. \n" + e.Message);
            }
          }

          // Success always returns an empty string. Validation and database failures are thrown,
          // never returned.
          return "";
        }
      }
    }



    /// <summary>
    /// Recomputes Peso and Volume from scratch before writing. Each CargaPedido adds its item's
    /// product PesoBruto and Volume times QPedida, and each nota item adds its product values times
    /// Quantidade. For example, one link with PesoBruto 1.2 and QPedida 5 plus one nota item with
    /// PesoBruto 2 and Quantidade 3 gives Peso 6 + 6 = 12.
    /// </summary>
    public static string Alterar(Carga carga)
    {
      string erro = Consistir(carga);
      if (erro != "") throw new System.Exception("CargaDAL - Erros detectados.\n" + erro + "");

      if (!Existe(carga.Id))
      {
        throw new System.Exception("CargaDAL - Não existe a carga.");
      }


      carga.Peso = 0.0m;
      carga.Volume = 0.0m;

      foreach (CargaPedido citem in carga.CargaPedidos)
      {
        carga.Peso += citem.PedidoItem.Produto.PesoBruto * citem.PedidoItem.QPedida;
        carga.Volume += citem.PedidoItem.Produto.Volume * citem.PedidoItem.QPedida;
      }

      foreach (var cnota in carga.CargaNotas)
      {
        foreach (var item in cnota.Nota.Itens)
        {
          carga.Peso += item.Produto.PesoBruto * item.Quantidade;
          carga.Volume += item.Produto.Volume * item.Quantidade;
        }
      }


      carga.Peso = Util.Truncar(carga.Peso, 4);
      carga.Volume = Util.Truncar(carga.Volume, 4);


      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {

        conn.Open();
        using (SqlTransaction transacao = conn.BeginTransaction())
        {
          using (SqlCommand command = conn.CreateCommand())
          {
            command.Transaction = transacao;
            try
            {

              // Tipo is not in this update, so a carga keeps the Tipo it was inserted with.
              var strsql =
              "update Cargas set \r\n" +
              "    Data = @Data, \r\n" +
              "    Rota = @Rota, \r\n" +
              "    Transportadora = @Transportadora, \r\n" +
              "    Peso = @Peso, \r\n" +
              "    Volume = @Volume,\r\n" +
              "    Status = @Status\r\n" +
              "where Id = @Id " +
              "";

              command.CommandText = strsql;
              command.Parameters.Clear();

              command.Parameters.Add(new SqlParameter("@Id",            carga.Id));
              command.Parameters.Add(new SqlParameter("@Data",          carga.Data));
              command.Parameters.Add(new SqlParameter("@Rota",          carga.Rota.Id));
              command.Parameters.Add(new SqlParameter("@Transportadora", carga.Transportadora.Codigo));
              command.Parameters.Add(new SqlParameter("@Peso",          carga.Peso));
              command.Parameters.Add(new SqlParameter("@Volume",        carga.Volume));
              command.Parameters.Add(new SqlParameter("@Status",        carga.Status));


              command.ExecuteNonQuery();
              command.Parameters.Clear();

              // Editar deletes and reinserts every CargasPedidos and CargasNotas row of this carga
              // from the in-memory lists. Rows missing from the lists are removed.
              Editar(carga, command);
              transacao.Commit();

              LoggDAL.Incluir("Carga", carga.Id.ToString(), "ALTE");
            }

            catch (System.Exception e)
            {
              throw new System.Exception("CargaDAL - Falha na alteração de carga. \n" + e.Message);
            }
          }
          // erro is always empty here, because a non-empty Consistir result has already thrown.
          return erro;
        }
      }
    }




    /// <summary>
    /// Deletes the carga without running Consistir. Existence is the only precondition.
    /// </summary>
    public static string Excluir(Carga carga)
    {
      string erro = "";

      if (!Existe(carga.Id))
      {
        throw new System.Exception("CargaDAL - Não existe a carga.");
      }

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {

        conn.Open();
        using (SqlTransaction transacao = conn.BeginTransaction())
        {
          using (SqlCommand command = conn.CreateCommand())
          {
            command.Transaction = transacao;
            try
            {

              var strsql = "";
              // The link rows are deleted before the header, all in one transaction. No
              // CargasPedidos or CargasNotas row is left pointing at a removed Cargas Id.
              strsql += " delete from CargasPedidos ";
              strsql += " where Carga = @Id ";

              command.CommandText = strsql;
              command.Parameters.Clear();

              command.Parameters.Add(new SqlParameter("@Id", carga.Id));


              command.ExecuteNonQuery();


              strsql = "";
              strsql += " delete from CargasNotas ";
              strsql += " where Carga = @Id ";

              command.CommandText = strsql;
              command.Parameters.Clear();

              command.Parameters.Add(new SqlParameter("@Id", carga.Id));

              command.ExecuteNonQuery();


              strsql = "";
              strsql += " delete from Cargas ";
              strsql += " where Id = @Id ";

              command.CommandText = strsql;
              command.Parameters.Clear();

              command.Parameters.Add(new SqlParameter("@Id", carga.Id));


              command.ExecuteNonQuery();

              transacao.Commit();

              // The log call runs only after a successful commit.
              LoggDAL.Incluir("Carga", carga.Id.ToString(), "EXCL");
            }

            catch (System.Exception e)
            {
              throw new System.Exception("CargaDAL - Falha na exclusão de carga. \n" + e.Message);
            }
          }
          return erro;
        }
      }
    }



    /// <summary>
    /// Replaces this pedido's link rows on the carga. It first deletes every CargasPedidos row of
    /// the carga for any item of the pedido. Unless operacao is "EXCL", it then inserts one row per
    /// item in pedido.Itens. The preconditions are a valid carga, an existing carga and pedido,
    /// Fato "SAI" and Status "A".
    /// </summary>
    public static string Manipular(Carga carga, Modelo.Cadastro.Pedido pedido, string operacao)
    {
      string erro = Consistir(carga);
      if (erro != "") throw new System.Exception("CargaDAL - Erros detectados.\n" + erro + "");

      if (!Existe(carga.Id))
      {
        throw new System.Exception("CargaDAL - Não existe a carga.");
      }

      if (!PedidoDAL.Existe(pedido.Id))
      {
        throw new System.Exception("CargaDAL - Não existe o pedido.");
      }

      if (pedido.Fato != "SAI")
      {
        throw new System.Exception("CargaDAL - Pedido não é do fato SAI.");
      }

      if (pedido.Status != "A")
      {
        throw new System.Exception("CargaDAL - Pedido não está Aberto (A).");
      }

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {

        conn.Open();
        using (SqlTransaction transacao = conn.BeginTransaction())
        {
          using (SqlCommand command = conn.CreateCommand())
          {
            command.Transaction = transacao;
            try
            {

              // The subquery collects the Seq of every item whose pedido Numero equals pedido.Id.
              // Only those items' links on this carga are removed, so other pedidos on the carga
              // are untouched.
              var strsql =
              "delete from CargasPedidos \r\n" +
              "where CargasPedidos.Carga = @Id\r\n" +
              "  and CargasPedidos.PedidoItem in \r\n" +
              "      (select PedidosItens.Seq\r\n" +
              "         from Pedidos, PedidosItens\r\n" +
              "        where Pedidos.Numero = @IdPedido\r\n" +
              "          and PedidosItens.Pedido = Pedidos.Numero\r\n" +
              "       )";


              command.CommandText = strsql;
              command.Parameters.Clear();

              command.Parameters.Add(new SqlParameter("@Id", carga.Id));
              command.Parameters.Add(new SqlParameter("@IdPedido", pedido.Id));


              command.ExecuteNonQuery();

              // "EXCL" only removes. Any other value, including null, writes the pedido's current
              // items back.
              if (operacao != "EXCL")
              {

                foreach (Modelo.Cadastro.PedidoItem item in pedido.Itens)
                {

                  strsql = " insert into CargasPedidos ( \r\n" +
                  "    Carga, \r\n" +
                  "    Pedido, \r\n" +
                  "    PedidoItem,\r\n" +
                  "    OrdemEntrega,\r\n" +
                  "    Quantidade,\r\n" +
                  "    Nota\r\n" +
                  "  ) values ( \r\n" +
                  "    @Carga,\r\n" +
                  "    @Pedido,\r\n" +
                  "    @PedidoItem,\r\n" +
                  "    @OrdemEntrega,\r\n" +
                  "    @Quantidade,\r\n" +
                  "    null\r\n" +
                  "  )";

                  command.CommandText = strsql;
                  command.Parameters.Clear();

                  command.Parameters.Add(new SqlParameter("@Carga", carga.Id));
                  command.Parameters.Add(new SqlParameter("@Pedido", pedido.Id));
                  command.Parameters.Add(new SqlParameter("@PedidoItem", item.Seq));
                  command.Parameters.Add(new SqlParameter("@OrdemEntrega", pedido.OrdemEntrega));
                  // The quantity loaded is the part not cancelled: QPedida 10 with QCancelada 3
                  // stores 7. Every row of the pedido gets the pedido's OrdemEntrega and a null
                  // Nota.
                  command.Parameters.Add(new SqlParameter("@Quantidade", item.QPedida - item.QCancelada));

                  command.ExecuteNonQuery();
                }
              }


              transacao.Commit();
            }

            catch (System.Exception e)
            {
              throw new System.Exception("CargaDAL - Falha na gravação da manipulação de carga. \n" + e.Message);
            }
          }
          return erro;
        }
      }
    }



    /// <summary>
    /// cargaNota.Id is used as the carga Id here, both for the existence check and for the Carga
    /// column. The nota is identified by cargaNota.Nota.Seq. The operation deletes the pair, then
    /// reinserts it with the given OrdemEntrega unless operacao is "EXCL".
    /// </summary>
    public static string Manipular(CargaNota cargaNota, string operacao)
    {
      string erro = "";
      if (erro != "") throw new System.Exception("CargaDAL - Erros detectados.\n" + erro + "");

      if (!Existe(cargaNota.Id))
      {
        throw new System.Exception("CargaDAL - Não existe a carga.");
      }

      if (!MVDAL.Existe(cargaNota.Nota.Seq))
      {
        throw new System.Exception("CargaDAL - Não existe a nota.");
      }

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {

        conn.Open();
        using (SqlTransaction transacao = conn.BeginTransaction())
        {
          using (SqlCommand command = conn.CreateCommand())
          {
            command.Transaction = transacao;
            try
            {

              var strsql = "delete from CargasNotas\r\n" +
              " where Carga = @Id\r\n" +
              "   and Nota = @Nota";

              command.CommandText = strsql;
              command.Parameters.Clear();

              command.Parameters.Add(new SqlParameter("@Id", cargaNota.Id));
              command.Parameters.Add(new SqlParameter("@Nota", cargaNota.Nota.Seq));


              command.ExecuteNonQuery();

              if (operacao != "EXCL")
              {
                strsql = " insert into CargasNotas ( \r\n" +
                "    Carga, \r\n" +
                "    Nota, \r\n" +
                "    OrdemEntrega \r\n" +
                "  ) values ( \r\n" +
                "    @Carga,\r\n" +
                "    @Nota,\r\n" +
                "    @OrdemEntrega\r\n" +
                "  )";

                command.CommandText = strsql;
                command.Parameters.Clear();

                command.Parameters.Add(new SqlParameter("@Carga", cargaNota.Id));
                command.Parameters.Add(new SqlParameter("@Nota", cargaNota.Nota.Seq));
                command.Parameters.Add(new SqlParameter("@OrdemEntrega", cargaNota.OrdemEntrega));

                command.ExecuteNonQuery();
              }


              transacao.Commit();
            }

            catch (System.Exception e)
            {
              throw new System.Exception("CargaDAL - Falha na gravação da manipulação de carga. \n" + e.Message);
            }
          }
          return erro;
        }
      }
    }





    /// <summary>
    /// Inserts one CargasNotas row linking the nota number to the carga at the given delivery
    /// order. Only the carga's existence is checked first, and the nota value goes in as passed.
    /// </summary>
    public static string AnexarNota(Carga carga, int nota, int ordem)
    {
      string erro = "";

      if (!Existe(carga.Id))
      {
        throw new System.Exception("CargaDAL - Não existe a carga.");
      }

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {

        conn.Open();
        using (SqlTransaction transacao = conn.BeginTransaction())
        {
          using (SqlCommand command = conn.CreateCommand())
          {
            command.Transaction = transacao;
            try
            {

              var strsql = "";
              strsql = "insert into CargasNotas ( \r\n" +
                "    Carga, \r\n" +
                "    Nota,\r\n" +
                "    OrdemEntrega\r\n" +
                ") values ( \r\n" +
                "    @Carga, \r\n" +
                "    @Nota,\r\n" +
                "    @OrdemEntrega\r\n" +
                ") ";

              command.CommandText = strsql;
              command.Parameters.Clear();

              command.Parameters.Add(new SqlParameter("@Carga", carga.Id));
              command.Parameters.Add(new SqlParameter("@Nota", nota));
              command.Parameters.Add(new SqlParameter("@OrdemEntrega", ordem));


              command.ExecuteNonQuery();

              transacao.Commit();
            }

            catch (System.Exception e)
            {
              throw new System.Exception("CargaDAL - Falha na anexação de nota de carga. \n" + e.Message);
            }
          }
          return erro;
        }
      }
    }


    /// <summary>
    /// Rebuilds all link rows of the carga on the caller's command, so the work joins whatever
    /// transaction that command carries. Both link tables are emptied for carga.Id and then
    /// refilled from CargaPedidos and CargaNotas. An empty list therefore leaves that table with no
    /// rows for the carga.
    /// </summary>
    public static string Editar(Modelo.Comercial.Carga carga,  SqlCommand command)
    {

      try
      {
        var strsql = "";

        strsql += " delete from CargasPedidos where Carga = @Id ";

        command.CommandText = strsql;
        command.Parameters.Clear();

        command.Parameters.Add(new SqlParameter("@Id", carga.Id));


        command.ExecuteNonQuery();

        foreach (CargaPedido citem in carga.CargaPedidos)
        {
          // Each CargaPedido is written with its own OrdemEntrega and Quantidade. This differs
          // from Manipular, which takes both from the pedido.
          strsql = " insert into CargasPedidos ( \r\n" +
            "    Carga, \r\n" +
            "    Pedido,\r\n" +
            "    PedidoItem,\r\n" +
            "    OrdemEntrega,\r\n" +
            "    Quantidade,\r\n" +
            "    Nota\r\n" +
            ") values ( \r\n" +
            "    @Carga,\r\n" +
            "    @Pedido,\r\n" +
            "    @PedidoItem,\r\n" +
            "    @OrdemEntrega,\r\n" +
            "    @Quantidade,\r\n" +
            "    @Nota\r\n" +
            ") ";

          command.CommandText = strsql;
          command.Parameters.Clear();

          command.Parameters.Add(new SqlParameter("@Carga", carga.Id));
          command.Parameters.Add(new SqlParameter("@Pedido", citem.Pedido.Id));
          command.Parameters.Add(new SqlParameter("@PedidoItem", citem.PedidoItem.Seq));
          command.Parameters.Add(new SqlParameter("@OrdemEntrega", citem.OrdemEntrega));
          command.Parameters.Add(new SqlParameter("@Quantidade", citem.Quantidade));
          // The Nota value is passed through Util.GetDBNull. Ler reads a null Nota back as 0
          // through its coalesce.
          command.Parameters.Add(new SqlParameter("@Nota", Util.GetDBNull(citem.Nota.Seq)));

          command.ExecuteNonQuery();


          // Each link row also sets Posicao on its pedido to carga.Posicao. A pedido with three
          // items on the carga gets the same value written three times.
          strsql = " update Pedidos set\r\n" +
            "        Posicao = @Posicao\r\n" +
            "  where Pedidos.Numero = @Pedido";

          command.CommandText = strsql;
          command.Parameters.Clear();

          command.Parameters.Add(new SqlParameter("@Posicao", carga.Posicao));
          command.Parameters.Add(new SqlParameter("@Pedido", citem.Pedido.Id));

          command.ExecuteNonQuery();


        }




        strsql = "";

        strsql += " delete from CargasNotas where Carga = @Id ";

        command.CommandText = strsql;
        command.Parameters.Clear();

        command.Parameters.Add(new SqlParameter("@Id", carga.Id));


        command.ExecuteNonQuery();

        foreach (CargaNota cnota in carga.CargaNotas)
        {
          strsql = " insert into CargasNotas ( \r\n" +
            "    Carga, \r\n" +
            "    Nota,\r\n" +
            "    OrdemEntrega\r\n" +
            ") values ( \r\n" +
            "    @Carga, \r\n" +
            "    @Nota,\r\n" +
            "    @OrdemEntrega\r\n" +
            ") ";

          command.CommandText = strsql;
          command.Parameters.Clear();

          command.Parameters.Add(new SqlParameter("@Carga", carga.Id));
          command.Parameters.Add(new SqlParameter("@Nota", cnota.Nota.Seq));
          command.Parameters.Add(new SqlParameter("@OrdemEntrega", cnota.OrdemEntrega));

          command.ExecuteNonQuery();


        }


      }

      catch (System.Exception e)
      {
        // Unlike the other wrappers, this message also appends the inner stack trace.
        throw new System.Exception("CargaDAL - Falha na edição de itens de carga. \n" + e.Message + "\n" + e.StackTrace);
      }
      return "";
    }





    /// <summary>
    /// Runs every field check and joins their messages. Each check returns "" when valid, or one
    /// message ending in a newline, so an empty result means the whole carga passed. For example,
    /// an unknown Rota "X" and a bad Status give two lines: "Rota inválida. X" then "Status
    /// inválido. ..." in that order.
    /// </summary>
    public static string Consistir(Carga carga)
    {

      string erro = "";

      try
      {
        // Data is turned into text with the current culture before Util.ConsistirData checks it.
        erro += ConsistirData(carga.Data.ToString());

        erro += ConsistirRota(carga.Rota.Id);

        erro += ConsistirTransportadora(carga.Transportadora.Codigo);

        erro += ConsistirPosicao(carga.Posicao);

        erro += ConsistirPeso(carga.Peso.ToString());

        erro += ConsistirVolume(carga.Volume.ToString());

        erro += ConsistirStatus(carga.Status);

        erro += ConsistirTipo(carga.Tipo);

        // Every pedido link and every nota link is checked on its own, so one bad Seq adds one
        // line per occurrence.
        foreach (CargaPedido citem in carga.CargaPedidos)
        {
          erro += ConsistirSeqPedidoItem(citem.PedidoItem.Seq.ToString());
        }

        foreach (CargaNota cnota in carga.CargaNotas)
        {
          erro += ConsistirNota(cnota.Nota.Seq.ToString());
        }

      }

      catch (System.Exception e)
      {
        throw new System.Exception("CargaDAL - Falha na consistência de carga. \n" + e.Message);
      }

      return erro;

    }



    /// <summary>
    /// Returns a message with the code when FilialDAL.Existe rejects it, and "" otherwise.
    /// </summary>
    public static string ConsistirFilial(string x)
    {
      string msgerro = "";

      msgerro = "";
      if (!FilialDAL.Existe(x))
        msgerro = "Filial inválida. " + x + System.Environment.NewLine;

      return msgerro;
    }

    public static string ConsistirId(string id)
    {
      string msgerro = "";

      // Any non-empty result from Util.ConsistirNum is replaced by a fixed message that includes
      // the original text.
      if (Util.ConsistirNum(id) != "")
        msgerro = "Id inválido. " + id + System.Environment.NewLine;

      return msgerro;
    }

    public static string ConsistirData(string x)
    {
      string msgerro = Util.ConsistirData(x);
      if (msgerro != "")
        msgerro = "Data inválida. " + x + System.Environment.NewLine;

      return msgerro;
    }


    public static string ConsistirRota(string x)
    {
      string msgerro = "";
      if (!RotaDAL.Existe(x))
        msgerro = "Rota inválida. " + x + System.Environment.NewLine;

      return msgerro;
    }


    public static string ConsistirTransportadora(string x)
    {
      string msgerro = "";

      msgerro = "";
      if (!TransportadoraDAL.Existe(x))
        msgerro = "Transportadora inválida. " + x + System.Environment.NewLine;

      return msgerro;
    }

    /// <summary>
    /// A Posicao is valid only when PedidoPosicaoDAL.Existe accepts it. Editar writes this value
    /// onto every pedido of the carga.
    /// </summary>
    public static string ConsistirPosicao(string x)
    {
      string msgerro = "";


      msgerro = "";
      if (!PedidoPosicaoDAL.Existe(x))
        msgerro = "Posição inválida. " + x + System.Environment.NewLine;

      return msgerro;
    }


    public static string ConsistirPeso(string x)
    {
      string msgerro = Util.ConsistirNum(x, 4);
      if (msgerro != "")
        msgerro = "Peso inválido. " + x + System.Environment.NewLine;

      return msgerro;
    }

    public static string ConsistirVolume(string x)
    {
      string msgerro = Util.ConsistirNum(x, 4);
      if (msgerro != "")
        msgerro = "Volume inválido. " + x + System.Environment.NewLine;

      return msgerro;
    }


    /// <summary>
    /// Non-numeric text fails first, for example "abc" gives the non-numeric message. Otherwise "0"
    /// passes without a lookup, and any other number must exist according to PedidoDAL.ExisteItem.
    /// </summary>
    public static string ConsistirSeqPedidoItem(string x)
    {
      string msgerro = "";

      msgerro = Util.ConsistirNum(x, 0);
      if (msgerro != "")
        msgerro = "Id de pedido item não numérico. " + x + System.Environment.NewLine;
      else
      {
        int seq = int.Parse(x);

        if (seq != 0)
        {
          if (!PedidoDAL.ExisteItem(seq))
            msgerro = "Seq de pedido item inválido. " + x + System.Environment.NewLine;
        }
      }

      return msgerro;
    }

    /// <summary>
    /// A nota Seq of 0 passes without a lookup. Any other value that passes the numeric check must
    /// exist according to MVDAL.Existe. Both failure branches return at once.
    /// </summary>
    public static string ConsistirNota(string x)
    {
      string msgerro = "";

      if (Util.ConsistirNum(x, 0, 0.0m, 9999999m) != "")
        return "Id de nota inválido. " + x + System.Environment.NewLine;
      else
      {
        int seq = int.Parse(x);

        if (seq != 0)
        {
          if (!MVDAL.Existe(int.Parse(x)))
            return "Nota não existe. " + x + System.Environment.NewLine;
        }


        return msgerro;
      }

    }


    /// <summary>
    /// Status must be one of the values in Carga.Statuss, as checked by Util.ConsistirFaixa. Tipo
    /// below uses Carga.Tipos the same way.
    /// </summary>
    public static string ConsistirStatus(string x)
    {
      string msgerro = Util.ConsistirFaixa(x, Carga.Statuss);
      if (msgerro != "")
        msgerro = "Status inválido. " + x + System.Environment.NewLine;

      return msgerro;
    }

    public static string ConsistirTipo(string x)
    {
      string msgerro = Util.ConsistirFaixa(x, Carga.Tipos);
      if (msgerro != "")
        msgerro = "Tipo inválido. " + x + System.Environment.NewLine;

      return msgerro;
    }




    /// <summary>
    /// Returns the carga holding a pedido item, or 0 when the reader finds no row. The coalesce
    /// prefers a direct CargasPedidos link. Only when there is none does it use a carga reached
    /// through a nota item (MVItens.PedidoItem) linked in CargasNotas. If the joins give several
    /// rows, the last one read wins.
    /// </summary>
    public static int GetPedido(int itemPedido)
    {

      int idCarga = 0;

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {

        conn.Open();
        using (SqlCommand command = conn.CreateCommand())
        {

          try
          {

            var strsql =
              "select Coalesce(CargasPedidos.Carga, CargasNotas.Carga) as Carga\r\n" +
              "from PedidosItens (ReadUncommitted)\r\n" +
              "left join CargasPedidos (ReadUncommitted) on CargasPedidos.PedidoItem = PedidosItens.Seq\r\n" +
              "left join (MVItens inner join CargasNotas (ReadUncommitted) on MVItens.SeqNota = CargasNotas.Nota) on PedidosItens.Seq = MVItens.PedidoItem\r\n" +
              "where PedidosItens.Seq = @Id";


            command.CommandText = strsql;
            command.Parameters.Clear();

            command.Parameters.Add(new SqlParameter("@Id", itemPedido));


            command.ExecuteNonQuery();

            using (SqlDataReader dataReader = command.ExecuteReader())
            {

              while (dataReader.Read())
              {
                idCarga = Util.ConverteParaInteiro(dataReader["Carga"]);
              }
            }
          }
          catch (System.Exception e)
          {
            throw new System.Exception("CargaDAL - Falha na busca de carga do pedido. \n" + e.Message);
          }
          return idCarga;
        }
      }
    }



    /// <summary>
    /// Adds filters, ordering and paging to a command whose text already ends in a WHERE clause,
    /// then returns the same command. When parametros is null the command is returned unchanged.
    /// Each filter is appended with "and" through UtilPersistencia.FiltraQuery: Data between the
    /// two bounds, Transportadora in the list, and Id in the list.
    /// </summary>
    public static SqlCommand FiltraQuery(SqlCommand command, Modelo.Pesquisa.ParametrosPesquisaCarga parametros)
    {
      if (parametros == null) return command;

      string nomeColunaSQL;

      nomeColunaSQL = "Data";                         UtilPersistencia.FiltraQuery(nomeColunaSQL, new Modelo.Pesquisa.ValorClausulaSQL(new List<DateOnly> { parametros.DataInferior, parametros.DataSuperior }, Modelo._Util.Enums.EnumSQLClausulaOperador.Between), command, "and");
      nomeColunaSQL = "Transportadora";               UtilPersistencia.FiltraQuery(nomeColunaSQL, new Modelo.Pesquisa.ValorClausulaSQL(parametros.Transportadoras   , Modelo._Util.Enums.EnumSQLClausulaOperador.In), command, "and");
      nomeColunaSQL = "Id";                           UtilPersistencia.FiltraQuery(nomeColunaSQL, new Modelo.Pesquisa.ValorClausulaSQL(parametros.Cargas            , Modelo._Util.Enums.EnumSQLClausulaOperador.In), command, "and");


      string ordenacao = parametros.Ordenacao;
      // The ordering text is kept only if it contains nothing but word characters, dots, square
      // brackets, whitespace and commas. For example, "Data desc, Cargas.Id" is kept, while "Id;x"
      // fails on the semicolon and is dropped, leaving the query unordered.
      if (!Util.StringVaziaNulaEmBranco(ordenacao) && !Regex.IsMatch(ordenacao, @"^[\w\.\[\]\s,]+$")) ordenacao = "";

      command.CommandText += Util.StringVaziaNulaEmBranco(ordenacao) ? "" : " order by " + ordenacao + " ";
      if (parametros.AtivaPaginacao)
      {
        // Paging needs a defined order, so Cargas.Id is used when no valid ordering was given.
        // UtilPersistencia.InserePaginacaoQuery then rewrites the finished text with the current
        // page and page size.
        if (Util.StringVaziaNulaEmBranco(ordenacao)) command.CommandText += " order by Cargas.Id ";
        command.CommandText = UtilPersistencia.InserePaginacaoQuery(command.CommandText, parametros.PaginaAtual, parametros.ItensPorPagina);
      }




      return command;
    }


    /// <summary>
    /// Lists pedido items that can still be loaded onto a carga, one CargaPedido per item. Each
    /// comes with its full Pedido, Entra = "N" and Id 0. A null filtros is replaced by a new
    /// CargaFiltros, so its default date bounds apply.
    /// </summary>
    public static List<CargaPedido> Listar(CargaFiltros filtros = null)
    {
      if (filtros == null) filtros = new CargaFiltros();

      try
      {

        string strSql = "";
        strSql += " select ";
        strSql += " PedidosItens.Seq as Numero ";
        strSql += "   from Pedidos (ReadUncommitted), PedidosClifor (ReadUncommitted), PedidosItens (ReadUncommitted) ";
        // The dates are written into the SQL text in yyyyMMdd form, which SQL Server reads the
        // same way under any language setting. Both bounds are inclusive.
        strSql += "  where Pedidos.Data between '" + filtros.DataEmissaoInf.ToString("yyyyMMdd") + "' and '" + filtros.DataEmissaoSup.ToString("yyyyMMdd") + "' ";

        // Each list filter is added only when its text is not empty or blank.
        // UtilPersistencia.GetWhere builds the clause for the given column.
        if (!Util.StringVaziaNulaEmBranco(filtros.IdLista))
        {
          strSql += UtilPersistencia.GetWhere("Pedidos.Numero", filtros.IdLista);
        }


        if (!Util.StringVaziaNulaEmBranco(filtros.ClienteLista))
        {
          strSql += UtilPersistencia.GetWhere("PedidosClifor.Clifor", filtros.ClienteLista);
        }



        if (!Util.StringVaziaNulaEmBranco(filtros.RotaLista))
        {
          strSql += UtilPersistencia.GetWhere("PedidosClifor.Rota", filtros.RotaLista);
        }



        if (!Util.StringVaziaNulaEmBranco(filtros.FilialLista))
        {
          strSql += UtilPersistencia.GetWhere("Pedidos.Filial", filtros.FilialLista);
        }


        if (!Util.StringVaziaNulaEmBranco(filtros.TransportadoraLista))
        {
          strSql += UtilPersistencia.GetWhere("Pedidos.Transportadora", filtros.TransportadoraLista);
        }



        strSql += "    and Pedidos.DataPrevEntrega between '" + filtros.DataEntregaInf.ToString("yyyyMMdd") + "' and '" + filtros.DataEntregaSup.ToString("yyyyMMdd") + "' ";
        strSql += "    and (Pedidos.Fato = 'SAI' or Pedidos.Fato = 'STF' )" ;
        strSql += "    and Pedidos.Status = 'A' ";
        strSql += "    and PedidosClifor.Pedido = Pedidos.Numero ";
        strSql += "    and PedidosItens.Pedido = Pedidos.Numero ";
        // Items already linked to any carga are excluded, so an item can appear here only while it
        // sits on no carga.
        strSql += "    and PedidosItens.Seq not in (select PedidoItem from CargasPedidos (ReadUncommitted)) ";
        strSql += " order by PedidosItens.Seq ";

        List<int> idLista = PedidoDAL.GetColecao(strSql).ToList();
        List<CargaPedido> retorno = new List<CargaPedido>();

        for (int i = 0; i < idLista.Count; i++)
        {
          CargaPedido cargaPedido = new CargaPedido();
          // The whole pedido is loaded once per item Seq. A pedido with several open items is
          // therefore loaded several times, each time as a separate object.
          Pedido pedido = PedidoDAL.GetPedidoItem(idLista[i]);


          cargaPedido.Entra = "N";
          cargaPedido.Id = 0;
          cargaPedido.Pedido = pedido;
          
          foreach (var item in pedido.Itens)
          {
            // The loop picks the item whose Seq matches the listed one. If none matches,
            // PedidoItem keeps the value the CargaPedido constructor gave it.
            if (item.Seq == idLista[i])
            {
              cargaPedido.PedidoItem = item;
              break;
            }
          }

          retorno.Add(cargaPedido);
        }

        return retorno;
      }
      catch (System.Exception e)
      {
        throw new System.Exception(" CargaDAL - Falha na listagem de carga." + e.Message + "\n" + e.StackTrace);
      }
    }

  }
}
