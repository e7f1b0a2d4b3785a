/*
 * Implements the order (Pedido) service layer on top of PedidoDAL and a set of rule and lookup
 * DALs, and plugs into the ServicoCRUDBase CRUD flow through the Persistencia* overrides. Most
 * public methods follow one pattern: check the arguments, call a DAL inside try/catch, and report
 * problems by adding messages to this instance's Notificacoes instead of throwing. On failure they
 * return null, false, 0 or the unchanged input, so callers must inspect Notificacoes after each
 * call, because getting an object back does not prove success. New items are built by
 * IniciaItemPedido, which runs product loading and then the price, CFOP, availability, quality and
 * tax steps on one PedidoItem, in that order. Order-level methods such as CalculoParcial,
 * CarregaRegraImposto and CarregaRegraCreditoEParcelas change the Pedido in place and return that
 * same instance.
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;
using Persistencia.Configuracao;
using Modelo;

using Modelo.Configuracao;
using Modelo._Util;
using Persistencia.Cadastro;
using Newtonsoft.Json;
using Modelo.Pesquisa;
using Modelo.Comercial;
using Modelo.API.V1.Cadastro;
using Persistencia.Comercial;
using Modelo.API.V1;

namespace Servico.Cadastro
{
    /// <summary>
    /// Classe que implementa o serviço do Pedido
    /// </summary>
    public class PedidoServico : Base.ServicoCRUDBase<Pedido>, IPedidoServico
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public PedidoServico(string tela = "FmPedidos")

            : base(tela, new PedidoDAL(), true, false, false)
        {
        }

        #region Métodos de Override do ServicoCRUDBase

        /// <summary>
        /// Método de alteração da persistencia
        /// </summary>
        internal override string PersistenciaAlterar(Pedido entidade)
        {
            // Returns the DAL's message text unchanged and checks nothing here, so the caller of
            // this override decides what an empty or non-empty result means.
            return PedidoDAL.Alterar(entidade);
        }

        /// <summary>
        /// Método de exclusão da persistencia
        /// </summary>
        internal override string PersistenciaExcluir(Pedido entidade)
        {
            // As with Alterar, the DAL's text is handed back as is, with no notification added
            // here.
            return PedidoDAL.Excluir(entidade);
        }

        /// <summary>
        /// Método de existencia na persistencia
        /// </summary>
        internal override bool PersistenciaExiste(Pedido entidade)
        {
            // Existence depends only on the Id; every other field of the entity is ignored.
            return PedidoDAL.Existe(entidade.Id);
        }

        /// <summary>
        /// Método de obter lista na persistencia
        /// </summary>
        internal override List<CodigoNomeModelo> PersistenciaGetList()
        {
            throw new NotImplementedException("METODO NAO IMPLEMENTADO - PersistenciaGetList");
        }

        /// <summary>
        /// Método de inclusão na persistencia
        /// </summary>
        internal override string PersistenciaIncluir(Pedido entidade)
        {
            // The DAL's text result is passed straight through, the same contract as Alterar and
            // Excluir.
            return PedidoDAL.Incluir(entidade);
        }

        /// <summary>
        /// Método de leitura na persistencia
        /// </summary>
        internal override Pedido PersistenciaLer(object idCodigoEntidade)
        {
            // The key arrives as object and is converted through its text form, so an int, a long
            // or a numeric string all reach the same id; for example the string "42" gives id 42.
            int id = Util.ConverteParaInteiro(idCodigoEntidade.ToString());

            // Any key that converts to zero or a negative number is rejected before the database
            // is touched, and the caller gets null plus an error notification.
            if (!(id > 0))
            {
                Notificacoes.AdicionaErro("Parametro idCodigoEntidade não pode ser nulo ou em branco.");
                return null;
            }

            // PedidoDAL.Ler fills this instance in place, so only Id has to be set before the
            // call.
            Pedido pedido = new Pedido();
            pedido.Id = id;

            var erros = PedidoDAL.Ler(pedido);

            // Ler reports failure through a non-empty message rather than an exception; the partly
            // filled pedido is then dropped and null is returned.
            if (!Util.StringVaziaNulaEmBranco(erros))
            {
                Notificacoes.AdicionaErro(erros);
                return null;
            }

            return pedido;
        }

        /// <summary>
        /// Método de consistencia das informaçoes da entidade
        /// </summary>
        public override bool Valida(Pedido entidade)
        {
            // Label stored with any exception so the notification names this method.
            string mensagemErro = "Valida";

            try
            {
                // Consistir returns an empty string when the entity passes the DAL-side rules; any
                // other text is the message recorded for the user.
                string resp = PedidoDAL.Consistir(entidade);

                if (!resp.Equals(""))
                {
                    Notificacoes.AdicionaErro(resp);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception exc)
            {
                // An exception during the consistency check counts as a failed validation and
                // never reaches the caller.
                Notificacoes.AdicionaErro(exc, mensagemErro);
                return false;
            }
        }

        /// <summary>
        /// Método para retornar o código da entidade
        /// </summary>
        internal override string RetornaCodigoIDEntidade(Pedido entidade)
        {
            // The numeric Id is the code handed to the base class for this entity; for example Id
            // 1050 becomes "1050".
            return entidade.Id.ToString();
        }

        /// <summary>
        /// Método para retornar a descrição da entidade
        /// </summary>
        internal override string RetornaNomeDescricaoEntidade(Pedido entidade)
        {
            return entidade.ToString();
        }
        #endregion

        /// <summary>
        /// Carrega os parametros default para o cadastro de um novo pedido.
        /// </summary>
        public List<RegraNegocio> CarregaDefaultsCadastro()
        {
            string mensagemErro = "CarregaDefaultsCadastro";

            try
            {
                // Names of the business rules whose values seed a new order; ListaRegras receives
                // exactly these seven names.
                var camposParaRetornar = new List<string>();

                camposParaRetornar.Add("InicialOperacaoSaida");
                camposParaRetornar.Add("InicialNaturezaSaida");
                camposParaRetornar.Add("InicialCCusto");
                camposParaRetornar.Add("InicialCPG");
                camposParaRetornar.Add("InicialTransportadora");
                camposParaRetornar.Add("InicialVendedor");
                camposParaRetornar.Add("PedidoVendaLiberacao");


                // Returns whatever rule list the DAL builds; on an exception the caller gets null
                // and an error notification, not an empty list.
                return RegraNegocioDAL.ListaRegras(camposParaRetornar);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, mensagemErro);
                return null;
            }
        }


        /// <summary>
        /// Método de obter lista de dados da entidade
        /// </summary>        
        public List<Pedido> Listar(DateTime dataInf, DateTime dataSup, string filial = null, string status = null, string codCliente = null, string codVendedor = null, string origemPedido = null)
        {
            // This overload and the paged one share the "Listar" label, so their exception
            // notifications look the same.
            string msgErro = "Listar";

            // PodeAcessar is checked before any query; when it fails this method returns null and
            // adds no notification of its own.
            if (!PodeAcessar())
                return null;

            try
            {
                // Filters the caller leaves out reach the DAL as null; how a null filter affects
                // the query is decided inside PedidoDAL.Listar.
                return PedidoDAL.Listar(dataInf, dataSup, filial, status, codCliente, codVendedor, origemPedido);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, msgErro);
                return null;
            }
        }

        /// <summary>
        /// Paged listing; with the defaults it asks PedidoDAL for page 1 with 10 orders, behind the
        /// same access check and exception handling as the filtered overload.
        /// </summary>
        public List<Pedido> Listar(int pagina = 1, int itensPorPagina = 10)
        {
            string msgErro = "Listar";

            if (!PodeAcessar())
                return null;

            try
            {
                return PedidoDAL.Listar(pagina, itensPorPagina);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, msgErro);
                return null;
            }
        }


        /// <summary>
        /// Returns grid rows for the search parameters, behind the same access check, and reports
        /// exceptions under the "Listar" label as well.
        /// </summary>
        public List<PedidoListagemGrid> ListarGrid(ParametrosPesquisaPedidoLS parametros)
        {
            string msgErro = "Listar";

            if (!PodeAcessar())
                return null;

            try
            {
                return PedidoDAL.ListagemGrid(parametros);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, msgErro);
                return null;
            }
        }


        /// <summary>
        /// Método para vericar se existe o pedido para o cliente/vendedor com o numero externo indicado
        /// </summary>
        public long ExistePedidoExterno(Pedido entidade)
        {
            string msgErro = "ExistePedidoExterno";
            // Clears every notification already stored on this service before checking, so errors
            // collected by earlier calls on the same instance are gone after this call.
            Notificacoes.LimpaErros();

            if (!PodeAcessar())
                return 0;

            // A blank external number returns 0 with no notification, so callers cannot tell this
            // case apart from a 0 that comes back from the DAL.
            if (Util.StringVaziaNulaEmBranco(entidade.NumeroExterno))
                return 0;

            if (Util.StringVaziaNulaEmBranco(entidade.NumeroExterno)) Notificacoes.AdicionaErro("Número externo em branco ou nulo.");
            // Vendedor and Agente are read directly, so both objects must be non-null; only the
            // seller code and the client CNPJ texts are checked for blanks.
            if (Util.StringVaziaNulaEmBranco(entidade.Vendedor.Codigo)) Notificacoes.AdicionaErro("Codigo do vendedor em branco ou nulo.");
            if (Util.StringVaziaNulaEmBranco(entidade.Agente.CNPJ)) Notificacoes.AdicionaErro("CNPJ do cliente em branco ou nulo.");

            // All missing-field messages are collected before returning, so one call reports every
            // blank field at once.
            if (Notificacoes.TemErros())
            {
                return 0;
            }

            try
            {
                // The DAL receives the external number, the client CNPJ and the seller code, in
                // that order.
                return PedidoDAL.ExistePedidoExterno(entidade.NumeroExterno, entidade.Agente.CNPJ, entidade.Vendedor.Codigo);
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return 0;
            }
        }



        /// <summary>
        /// Método para vericar se existe o pedido para o cliente/vendedor com o numero externo indicado
        /// </summary>
        public long ExistePedidoExterno(string numeroExterno, string cnpjCliente, string codigoVendedor = null)
        {
            string msgErro = "ExistePedidoExterno";
            // As in the Pedido overload, notifications left by earlier calls are wiped first.
            Notificacoes.LimpaErros();

            if (!PodeAcessar())
                return 0;

            if (Util.StringVaziaNulaEmBranco(numeroExterno)) Notificacoes.AdicionaErro("Número externo em branco ou nulo..");
            // Only the number and the CNPJ are required here; codigoVendedor may stay null and is
            // passed to the DAL as is, unlike the Pedido overload, which requires a seller code.
            if (Util.StringVaziaNulaEmBranco(cnpjCliente)) Notificacoes.AdicionaErro("CNPJ do cliente em branco ou nulo.");

            if (Notificacoes.TemErros())
            {
                return 0;
            }

            try
            {
                return PedidoDAL.ExistePedidoExterno(numeroExterno, cnpjCliente, codigoVendedor);
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return 0;
            }
        }

        #region Integrações
        /// <summary>
        /// Retorna um item de pedido padrão a partir dos dados do parametro, um codigoProduto e a quantidade desejada.
        /// </summary>        
        public PedidoItem IniciaItemPedido(ParametrosRegrasPreco parametros, string codigoProduto, decimal quantidade = 1)
        {
            string msgErro = "IniciaItemPedidoParametrosRegrasItensPedido";
            try
            {                
                // The explicit cast turns the price-rule parameters into a Pedido; any exception
                // from this conversion is caught below and yields null.
                Pedido pedido = (Pedido)parametros;
                // Delegates to the Pedido overload so both entry points build items the same way.
                return IniciaItemPedido(pedido, codigoProduto, quantidade);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, msgErro);
                return null;
            }
        }


        /// <summary>
        /// Retorna um item de pedido padrão a partir dos dados do pedido carregado, um codigoProduto e a quantidade desejada.
        /// Integraçoes:
        ///  Produto, Regra de Preco, CFOP, Disponibilidade
        /// </summary>        
        public PedidoItem IniciaItemPedido(Pedido pedido, string codigoProduto, decimal quantidade = 1)
        {
            string msgErro = "IniciaItemPedidoPedido";
            PedidoItem pedidoItem;

            // Both argument checks run before returning, so a blank code and a non-positive
            // quantity are reported together.
            if (Util.StringVaziaNulaEmBranco(codigoProduto))
            {
                Notificacoes.AdicionaErro("Parametro codigoProduto não pode ser nulo ou em branco.", msgErro);
            }

            if (quantidade <= 0)
            {
                Notificacoes.AdicionaErro("Parametro quantidade não pode ser igual ou menor do que zero.");
            }

            // Returns null without touching the product catalog when the checks above recorded
            // errors under this method's label.
            if (Notificacoes.TemErros(msgErro))
                return null;

            try
            {
                ProdutoServico produtoServico = new ProdutoServico(ProgramaExecucao);

                pedidoItem = new PedidoItem();
                // The code is trimmed before lookup, so " ABC123 " and "ABC123" load the same
                // product.
                pedidoItem.CodAlternativo = codigoProduto.Trim();

                // Forces a fresh product load; this also sets Proporcao, which the quantity
                // conversion below needs.
                pedidoItem = CarregaDadosProdutoPedidoItem(pedidoItem, true);

                if (pedidoItem == null)
                    return null;

                // QReal converts the ordered quantity by the product's secondary proportion: 3
                // units with Proporcao 12 give QReal 36, while QAEntregar starts at the ordered 3.
                pedidoItem.QPedida = quantidade;
                pedidoItem.QReal = pedidoItem.QPedida * pedidoItem.Proporcao;
                pedidoItem.QAEntregar = quantidade;

                // The rule steps run in this order on the same item: price, CFOP, availability,
                // quality, tax. Each step catches and records its own exceptions and hands the
                // item back, so an item is returned here even when a step failed; callers must
                // check Notificacoes.
                CarregaRegraPrecoItem(pedidoItem, pedido);
                CarregaCFOPItem(pedidoItem, pedido);
                ConsisteDisponibilidadeItem(quantidade, pedidoItem, pedido);
                CarregaRegraQualidadeItem(pedidoItem, pedido);
                CarregaRegraImpostoItem(pedidoItem, pedido);


                return pedidoItem;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return null;
            }
        }
        #endregion





        /// <summary>
        /// Recalcula todos os itens e totais do pedido integrando com o ERP        
        /// </summary>
        public Pedido Calculo(Pedido pedido)
        {
            string msgErro = "CalculoParcial";

            try
            {
                // PedidoDAL.Calculo works on the given instance and the same object is returned.
                // Unlike CalculoParcial, the totals are not truncated afterwards, and after an
                // exception the order is returned as it stood when the exception was raised.
                PedidoDAL.Calculo(pedido);

                return pedido;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return pedido;
            }
        }



        /// <summary>
        /// Recalcula os itens sem alterar e gravar regras de preco, impostos e qualidades. E recalcula totais
        /// </summary>        
        public Pedido CalculoParcial(Pedido pedido)
        {
            string msgErro = "CalculoParcial";

            try
            {
                // After the partial recalculation, TruncaTotaisPedido cuts weights, volume, taxes
                // and money totals to fixed decimal places before the order is returned.
                PedidoDAL.CalculoParcial(pedido);
                TruncaTotaisPedido(pedido);
                return pedido;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return pedido;
            }
        }




        /// <summary>
        /// Método que carrega a regra de impostos e calcula de acordo com os impostos dos itens. A validade da regra é para os itens que já possuem o imposto previamente calculado
        /// </summary>        
        public Pedido CarregaRegraImposto(Pedido pedido)
        {
            string msgErro = "CarregaRegraImposto";

            try
            {
                // Tax integration over the whole order is followed by the same truncation of
                // totals as in CalculoParcial.
                RegraImpostoDAL.Integrar(pedido);
                TruncaTotaisPedido(pedido);
                return pedido;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return pedido;
            }
        }


        /// <summary>
        /// Método que carrega a regra de creditos do pedido e calcula as germinacoes de parcelas de acordo com o CPG
        /// </summary>        
        public Pedido CarregaRegraCreditoEParcelas(Modelo.Cadastro.Pedido pedido, string codigoCPG, decimal valorCobranca, DateTime database, decimal adiantamentos = 0, decimal despesas = 0, decimal custoBoleto = 0)
        {
            string msgErro = "CarregaRegraCreditoEParcelas";

            // Both checks run before returning, so a blank code and a non-positive amount are
            // reported together; adiantamentos, despesas and custoBoleto are not range-checked.
            if (Util.StringVaziaNulaEmBranco(codigoCPG))
            {
                Notificacoes.AdicionaErro("Parametro codigoCPG nulo ou em branco.", msgErro);
            }

            if (valorCobranca <= 0)
            {
                Notificacoes.AdicionaErro("Parametro valorCobranca deve ser maior do que zero", msgErro);
            }

            // On a failed check the order comes back untouched; its CPG has not been changed yet.
            if (Notificacoes.TemErros(msgErro))
                return pedido;

            try
            {
                // The order's CPG is overwritten with the arguments before integration, so the
                // credit rule and the installment step both see these values; pedido.CPG must
                // already exist because only its fields are set.
                pedido.CPG.ValorDebito = valorCobranca;
                pedido.CPG.Adiantamentos = adiantamentos;
                pedido.CPG.ValorDespesaFinanceira = despesas;
                pedido.CPG.DataBase = database;
                pedido.CPG.CustoBoleto = custoBoleto;
                pedido.CPG.Codigo = codigoCPG;

                // Integrar runs first with the whole order; Calcular then works on pedido.CPG and
                // pedido.Parcelas, so the installments are changed in place rather than replaced
                // by a new order.
                RegraCreditoDAL.Integrar(pedido);

                RegraCreditoDAL.Calcular(pedido.CPG, pedido.Parcelas);
                return pedido;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return pedido;
            }
        }




        /// <summary>
        /// Método para ler pelo cep a rota
        /// </summary>
        public Pedido CarregaRotaPorCepEntrega(Pedido pedido)
        {
            string msgErro = "CarregaRotaPorCepEntrega";

            try
            {
                // EnderecoEntrega must be set, because its CEP is read directly.
                string resp = RotaDAL.GetRotaCEP(pedido.EnderecoEntrega.CEP);

                Rota rota = new Rota();
                // When the DAL finds no route for the CEP, the code "Z" is used, so a successful
                // call always leaves a route on the delivery address; an empty answer gives
                // Rota.Id "Z".
                rota.Id = Util.StringVaziaNulaEmBranco(resp) ? "Z" : resp;
                pedido.EnderecoEntrega.Rota = rota;

                return pedido;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return pedido;
            }
        }



        /// <summary>
        /// Método para carregar filial pelo cnpj
        /// </summary>        
        public Filial CarregaFilialPorCNPJ(string cnpj)
        {
            string msgErro = "CarregaFilialPorCNPJ";
            // The CNPJ format is checked before any database access, and an invalid value is
            // repeated in the message.
            if (!Util.IsCnpj(cnpj))
            {
                Notificacoes.AdicionaErro("CNPJ inválido: " + cnpj);
                return null;
            }

            try
            {
                Filial filial = new Filial();

                // FilialDAL fills the new Filial in place and reports failure as text; the filled
                // object is returned only when that text is blank.
                string resp = FilialDAL.LerPorCNPJ(filial, cnpj);

                if (!Util.StringVaziaNulaEmBranco(resp))
                {
                    Notificacoes.AdicionaErro(resp, msgErro);
                    return null;
                }

                return filial;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return null;
            }
        }

        /// <summary>
        /// Método para ler a natureza de acordo com o codigo indicado
        /// </summary>        
        public Natureza CarregaNatureza(string codigoNatureza)
        {
            string msgErro = "CarregaNatureza";

            // ConsistirNatureza returns an empty string for a valid code, and any other result
            // ends the call with null. That text is not added to Notificacoes here, so the reason
            // is visible only when ConsistirNatureza recorded it itself, as it does on exceptions.
            if (!Util.StringVaziaNulaEmBranco(ConsistirNatureza(codigoNatureza)))
                return null;

            try
            {
                Natureza natureza = new Natureza();
                natureza.Id = codigoNatureza;

                // Unlike the other readers in this class, NaturezaDAL.Ler reports success as a
                // boolean, so the not-found message is built here.
                if (!NaturezaDAL.Ler(natureza))
                {
                    Notificacoes.AdicionaErro("Natureza código " + codigoNatureza + " não localizada.", msgErro);
                    return null;
                }

                return natureza;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return null;
            }
        }


        /// <summary>
        /// Método que consiste a operação para o fato indicado e a carrega do respectivo cadastro.
        /// </summary>        
        public Operacao CarregaOperacao(string codigoOperacao, string codigoFato)
        {
            string msgErro = "CarregaOperacao";

            // Same check-then-read gate as CarregaNatureza: a non-empty consistency result returns
            // null without adding that text as a notification.
            if (!Util.StringVaziaNulaEmBranco(ConsistirOperacao(codigoOperacao, codigoFato)))
                return null;

            try
            {
                Operacao operacao = new Operacao();
                operacao.Id = codigoOperacao;

                // OperacaoDAL.Ler fills the instance in place; a non-empty return text is the
                // reason for failure.
                string resp = OperacaoDAL.Ler(operacao);

                if (!Util.StringVaziaNulaEmBranco(resp))
                {
                    Notificacoes.AdicionaErro(resp ?? "", msgErro);
                    return null;
                }

                return operacao;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return null;
            }
        }


        /// <summary>
        /// Método para ler a transportadora de acordo com o codigo indicado.
        /// </summary>
        public Transportadora CarregaTransportadora(string codigoTransportadora)
        {
            string msgErro = "CarregaTransportadora";

            // The transportadora code must pass ConsistirTransportadora first; a non-empty answer
            // returns null.
            if (!Util.StringVaziaNulaEmBranco(ConsistirTransportadora(codigoTransportadora)))
                return null;

            try
            {
                Transportadora transportadora = new Transportadora();
                transportadora.Codigo = codigoTransportadora;

                // TransportadoraDAL.Ler fills the object whose Codigo was just set and returns
                // text only on failure.
                string resp = TransportadoraDAL.Ler(transportadora);

                if (!Util.StringVaziaNulaEmBranco(resp))
                {
                    Notificacoes.AdicionaErro(resp ?? "", msgErro);
                    return null;
                }

                return transportadora;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return null;
            }
        }


        /// <summary>
        /// Método para ler o codigo da transportadora de acordo com o cnpj indicado.
        /// </summary>        
        public string LerCodigoTransportadoraPorCNPJ(string cnpjTransportadora)
        {
            string msgErro = "LerCodigoTransportadoraPorCNPJ";

            // A blank CNPJ is reported through the base AdicionaErro and returns null before any
            // query.
            if (Util.StringVaziaNulaEmBranco(cnpjTransportadora))
            {
                AdicionaErro("Parametro cnpj não pode ser em branco ou nulo.", msgErro);
                return null;
            }

            try
            {
                // The code is resolved through CliforDAL, while the transporter lookups further
                // down use TransportadoraDAL.
                string codigoTransportadora = CliforDAL.LerCodigoPorCNPJ(cnpjTransportadora);

                // An empty code from the DAL is treated as not found and reported together with
                // the CNPJ that was searched.
                if (Util.StringVaziaNulaEmBranco(codigoTransportadora))
                {
                    Notificacoes.AdicionaErro("Transportadora não localizada com cnpj " + cnpjTransportadora, msgErro);
                    return null;
                }

                return codigoTransportadora;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return null;
            }
        }

        /// <summary>
        /// Faz a consistencia do código da transportadora buscando no banco se o mesmo existe.
        /// </summary>        
        public bool ExisteTransportadora(string codigoTransportadora)
        {
            string msgErro = "ExisteTransportadora";

            // A blank code answers false with no notification; only exceptions add one.
            if (Util.StringVaziaNulaEmBranco(codigoTransportadora))
                return false;

            try
            {
                // Existence is checked through CliforDAL, the same source
                // LerCodigoTransportadoraPorCNPJ uses.
                return CliforDAL.Existe(codigoTransportadora);

            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return false;
            }
        }


        /// <summary>
        /// Método que faz a consistencia do codigo do transportador de acordo com CNPJTransportador + Placa.
        /// </summary>        
        public bool ExisteTransportador(string cnpjTransportadora, string placa)
        {
            string msgErro = "ExisteTransportador";

            // cnpj and placa go through the two-argument blank check; a failure here is reported,
            // unlike the single-code overload below, which fails silently.
            if (Util.StringVaziaNulaEmBranco(cnpjTransportadora, placa))
            {
                AdicionaErro("Parametros cnpj/placa não podem ser em branco ou nulo.", msgErro);
                return false;
            }

            try
            {
                // Existence is inferred from whether a transporter code comes back for this CNPJ
                // and plate pair; the code itself is discarded.
                string cod = TransportadoraDAL.LerCodigoPorCNPJEPlaca(cnpjTransportadora, placa);
                return !Util.StringVaziaNulaEmBranco(cod);
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return false;
            }
        }


        /// <summary>
        /// Método que faz a consistencia do codigo do transportador. Obs: Não é o código da Transportadora.
        /// </summary>        
        public bool ExisteTransportador(string codigoTransportador)
        {
            string msgErro = "ExisteTransportador";

            // A blank code returns false without a notification.
            if (Util.StringVaziaNulaEmBranco(codigoTransportador))
                return false;

            try
            {
                // Checks through TransportadoraDAL, not the CliforDAL source used by
                // ExisteTransportadora.
                return TransportadoraDAL.Existe(codigoTransportador);

            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return false;
            }
        }


        /// <summary>
        /// Método para trazer o código do transportador de acordo com o cnpj da transportadora e a placa do veículo.
        /// </summary>        
        public string LerCodigoTransportadorPorCNPJEPLaca(string cnpjTransportadora, string placa)
        {
            string msgErro = "LerCodigoTransportadorPorCNPJEPLaca";

            if (Util.StringVaziaNulaEmBranco(cnpjTransportadora, placa))
            {
                AdicionaErro("Parametros cnpj/placa não podem ser em branco ou nulo.", msgErro);
                return null;
            }

            try
            {
                // A pair with no match is returned as the DAL gives it, without a notification, so
                // callers must test the result for blank themselves.
                string codigo = TransportadoraDAL.LerCodigoPorCNPJEPlaca(cnpjTransportadora, placa);
                return codigo;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return null;
            }
        }





        /// <summary>
        /// Método para ler a CPG de acordo com o codigo indicado
        /// </summary>        
        public CondicaoPagamento CarregaCPG(string codigoCPG)
        {
            string msgErro = "CarregaCPG";

            // Same check-then-read gate as the other loaders: a non-empty ConsistirCPG result
            // returns null.
            if (!Util.StringVaziaNulaEmBranco(ConsistirCPG(codigoCPG)))
                return null;

            try
            {
                CondicaoPagamento cpg = new CondicaoPagamento();
                cpg.Codigo = codigoCPG;

                // CPGDAL.Ler fills the CondicaoPagamento in place and returns text only on
                // failure.
                string resp = CPGDAL.Ler(cpg);

                if (!Util.StringVaziaNulaEmBranco(resp))
                {
                    Notificacoes.AdicionaErro(resp ?? "", msgErro);
                    return null;
                }

                return cpg;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return null;
            }
        }



        /// <summary>
        /// Método para ler o vendedor de acordo com o codigo
        /// </summary>        
        public Vendedor CarregaVendedor(string codigoVendedor)
        {
            string msgErro = "CarregaVendedor";

            // Seller codes pass through ConsistirVendedor first; any non-empty answer aborts with
            // null.
            if (!Util.StringVaziaNulaEmBranco(ConsistirVendedor(codigoVendedor)))
                return null;

            try
            {
                Vendedor vendedor = new Vendedor();
                vendedor.Codigo = codigoVendedor;

                // VendedorDAL.Ler fills the Vendedor in place; a non-empty text means it could not
                // be read.
                string resp = VendedorDAL.Ler(vendedor);

                if (!Util.StringVaziaNulaEmBranco(resp))
                {
                    Notificacoes.AdicionaErro(resp ?? "", msgErro);
                    return null;
                }

                return vendedor;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return null;
            }
        }

        /// <summary>
        /// Método para carregra os dados da PedidoItem.Produto caso o objeto não esteja populado.
        /// Demonstra os preços em PedidoIten.PrecoUnitTabela e a proporção em PedidoItemPedidoItem.Proporcao
        /// </summary>        
        public PedidoItem CarregaDadosProdutoPedidoItem(PedidoItem item, bool carregaDadosProduto, bool pesquisaPorGtin = false)
        {
            string msgErro = "CarregaDadosProdutoPedidoItem";

            // In GTIN mode the item and its Produto must exist and carry a GTIN; in code mode the
            // item needs CodAlternativo. Only one of these two checks applies per call, chosen by
            // pesquisaPorGtin.
            if (pesquisaPorGtin && (item == null || item.Produto == null || Util.StringVaziaNulaEmBranco(item.Produto.GTIN)))
            {
                Notificacoes.AdicionaErro("Código GTIN não especificado no ítem.");
                return null;
            }

            if (!pesquisaPorGtin && (item == null || Util.StringVaziaNulaEmBranco(item.CodAlternativo)))
            {
                Notificacoes.AdicionaErro("Item nulo ou sem o código do produto", msgErro);
                return null;
            }
            try
            {
                // The product is reloaded when the item has none or the caller forces it;
                // otherwise the item comes back untouched, keeping its existing Produto, costs and
                // Proporcao.
                if (item.Produto == null || carregaDadosProduto)
                {
                    ProdutoServico produtoServico = new ProdutoServico(ProgramaExecucao);
                    Produto produto = null;

                    // GTIN mode searches by the barcode already on the item's Produto; code mode
                    // uses CodAlternativo.
                    if (pesquisaPorGtin)
                        produto = produtoServico.LerPorGtin(item.Produto.GTIN);
                    else
                        produto = produtoServico.Ler(item.CodAlternativo);

                    // Failure is detected either by a null product or by errors on the product
                    // service's own notifications; those errors are copied into this service's
                    // notifications as text.
                    if (produto == null || produtoServico.Notificacoes.TemErros())
                    {
                        Notificacoes.AdicionaErro(produtoServico.Notificacoes.ExibeErros, msgErro);
                        return null;
                    }

                    item.Produto = produto;
                    // The product's average cost seeds all three average-cost fields, so a freshly
                    // loaded item starts with previous and current average cost equal.
                    item.CustoMedio = produto.CustoMedio;
                    item.CustoMedioAnterior = produto.CustoMedio;
                    item.CustoMedioAtual = produto.CustoMedio;
                    item.Custo = produto.Custo;
                    item.Cest = produto.CodCest;
                    item.NomeExtra = produto.NomeExtra;
                    item.Nome = produto.Nome;
                    item.NomeExtra = produto.NomeExtra;
                    item.Unidade = produto.Unidade;
                    // Proporcao comes from the product's secondary unit, so Produto.Secundario
                    // must be loaded; the later quantity and price conversions multiply by this
                    // value.
                    item.Proporcao = item.Produto.Secundario.Proporcao;
                }

                return item;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return null;
            }
        }


        /// <summary>
        /// Método para ler o estoque e verificar se já foi alocadas quantidades em pedidos de acordo com a filial do pedido. Obs: Nao ler da MVRESERVA e nem registra a reserva do item. Método bruto e facil de usar,
        /// pode ser necessario usar tabelas COM e MV para considerar o processo completamente e realmente verificando a reserva, visto que esse método somente faz concessão considerando a TEMPESTADE e o ITEM do PEDIDO. Não consideramos a TEMPESTADE SE HÁ RESERVA. 
        /// Logo, mesmo se o estoque estiver zerado e houver este item no pedido, ele conta como disponível no estoque, porque não fazemos a analise da RESERVA.
        /// </summary>        
        public PedidoItem ConsisteDisponibilidadeItem(decimal quantidadeEntregar, PedidoItem item, Pedido pedido)
        {
            string msgErro = "ConsisteDisponibilidadeItem";

            // A failed access check returns null, unlike the other failure paths in this method,
            // which return the item.
            if (!PodeAcessar()) return null;

            // Only an exact zero skips the stock query and leaves the item unchanged, QAEntregar
            // included; negative quantities go on to the checks.
            if (quantidadeEntregar == 0)
                return item;

            item.QAEntregar = quantidadeEntregar;

            try
            {
                ProdutoServico produtoServico = new ProdutoServico(ProgramaExecucao);
                // The balance is asked of ProdutoServico for the item's code and the order's
                // filial, so pedido.Filial must be set.
                decimal saldoProduto = produtoServico.RetornaSaldoProdutoVerificandoPedidos(item.CodAlternativo, pedido.Filial.Codigo);

                // QDisponivel is filled only while it is still zero: an item already at 5 keeps 5
                // even if the new balance is 8, while an item at 0 gets 8.
                item.QDisponivel = 0 == item.QDisponivel ? saldoProduto : item.QDisponivel;


                // The shortage check applies only when the order's Fato is one of the three codes
                // listed, the SaldoNegativo rule is not "S" and the item Tipo is "N"; every other
                // combination accepts any quantity.
                if (pedido.Fato.Equals("SAI") || pedido.Fato.Equals("SIN") || pedido.Fato.Equals("STF"))
                {
                    if (!RegraNegocio.SaldoNegativo.Equals("S"))
                    {
                        if (item.Tipo.Equals("N"))
                        {
                            // Example: a balance of 4 against a QAEntregar of 6 records an error
                            // tied to this item, yet the item is still returned, so callers must
                            // inspect the notifications.
                            if (saldoProduto < item.QAEntregar)
                            {
                                Notificacoes.AdicionaErro($"Quantidade a entregar '{item.QAEntregar}' maior que a disponilidade '{saldoProduto}'.", msgErro, item);
                            }
                        }
                    }
                }


                return item;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return item;
            }
        }

        /// <summary>
        /// Método que carrega a regra de preco para o item indicado. A regra é para os itens. Se existir pedidos com o item e regras diferentes para as regras, cada item será tratato na sua regra.
        /// </summary>        
        public PedidoItem CarregaRegraPrecoItem(PedidoItem item, Pedido pedido)
        {            
            string msgErro = "CarregaRegraPrecoItem";

            try
            {
                // RegraPrecoDAL.Integrar sets the table prices for this order on the item, and
                // they are then scaled by the secondary proportion: a table price of 10 with
                // Proporcao 12 becomes 120, and the minimum and maximum are scaled the same way.
                RegraPrecoDAL.Integrar(pedido, item);                

                item.PrecoUnitTabela *= item.Produto.Secundario.Proporcao;
                item.PrecoUnitTabelaMin *= item.Produto.Secundario.Proporcao;
                item.PrecoUnitTabelaMax *= item.Produto.Secundario.Proporcao;
                // A Valor already on the item is kept; only a zero Valor is replaced by the scaled
                // table price.
                item.Valor = 0 == item.Valor ? item.PrecoUnitTabela : item.Valor;
             
                
                // The tolerance band reaches 5% beyond the table limits: with min 100 and max 120,
                // unit values from 95 to 126 pass. Here the unit value is Valor divided by
                // QPedida, and a value outside the band adds only an information message, not an
                // error. A zero QPedida skips the check and so avoids dividing by zero.
                if (item.QPedida != 0)
                {
                    decimal valor = item.Valor / item.QPedida;
                    if (valor > item.PrecoUnitTabelaMax * 1.05m || valor < item.PrecoUnitTabelaMin * 0.95m)
                    {
                        Notificacoes.AdicionaInformacao($"Valor unitário {valor} fora do intervalo de tolerância. ({item.PrecoUnitTabelaMin} a {item.PrecoUnitTabelaMax}).");
                    }
                }
                
                return item;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);                
                return item;
            }
        }

        /// <summary>
        /// Applies the order's tax rule to one item; it is the last step of IniciaItemPedido, and
        /// failures are recorded while the same item is returned.
        /// </summary>
        public PedidoItem CarregaRegraImpostoItem(PedidoItem item, Pedido pedido)
        {
            string msgErro = "CarregaRegraImposto";

            try
            {
                RegraImpostoDAL.Integrar(pedido, item);

                return item;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);

                return item;
            }
        }

        /// <summary>
        /// Método que carrega a regra de qualidade para o item indicado. A regra é para os itens. Se existir pedidos com o item e regras diferentes para as regras, cada item será tratato na sua regra de qualidade.
        /// </summary>        
        public PedidoItem CarregaRegraQualidadeItem(PedidoItem item, Pedido pedido)
        {
            string msgErro = "CarregaRegraQualidadeItem";

            try
            {
                // Applies the order's quality rule to this item in place; an exception is recorded
                // and the item is still returned.
                RegraQualidadeDAL.Integrar(pedido, item);

                return item;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);

                return item;
            }
        }


        /// <summary>
        /// Método que carrega a regra de CFOP do item
        /// </summary>        
        public PedidoItem CarregaCFOPItem(PedidoItem item, Pedido pedido)
        {
            string msgErro = "CarregaCFOPItem";
            try
            {
                string resp = "";

                // RegraCFOPDAL.Integrar runs first so that item.CFOP is set from the order's rule
                // before CFOPDAL.Ler loads the CFOP record that object refers to.
                RegraCFOPDAL.Integrar(pedido, item);

                resp = CFOPDAL.Ler(item.CFOP);

                // After a read error the item is returned without Destinacao or Propriedade being
                // set.
                if (!Util.StringVaziaNulaEmBranco(resp))
                {
                    Notificacoes.AdicionaErro(resp, msgErro);
                    return item;
                }

                item.Destinacao = item.CFOP.Destinacao;
                // Propriedade defaults to "P"; MatTerceiros "S" changes it to "T" and Consignacao
                // "S" to "C". Because the consignment test runs last, a CFOP with both flags "S"
                // ends up as "C".
                item.Propriedade = "P";
                if (item.CFOP.MatTerceiros.Equals("S")) item.Propriedade = "T";
                if (item.CFOP.Consignacao.Equals("S")) item.Propriedade = "C";

                return item;
            }
            catch (Exception exc)
            {
                // Unlike most handlers here, the exception notification also carries the item, so
                // it can be tied to that line.
                Notificacoes.AdicionaErro(exc, msgErro, item);
                return item;
            }
        }



        /// <summary>
        /// Método que bloqueia ou libera o item do pedido
        /// </summary>        
        public PedidoItem DefineLiberacaoItemPedido(PedidoItem item, bool bloqueia)
        {
            string msgErro = "DefineLiberacaoItemPedido";

            try
            {
                // Blocking writes Liberacao "N" with reason "C", and releasing writes "S" with
                // reason "L"; the date is the local clock and the user is taken from
                // Comum.CodUsuario.
                item.Liberacao = (bloqueia ? "N" : "S");
                item.LiberacaoMotivo = (bloqueia ? "C" : "L");
                item.LiberacaoData = DateTime.Now;
                item.LiberacaoUsuario = Comum.CodUsuario;
                return item;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return item;
            }
        }


        /// <summary>
        /// Médoto que ajusta na faixa permitida as aliquotas e valores do pedido antes de registrar no banco de dados.
        /// </summary>        
        public Pedido TruncaTotaisPedido(Pedido pedido)
        {
            string msgErro = "TruncaTotaisPedido";

            try
            {
                //Pedido                
                pedido.PesoLiquido = Decimal.Truncate(pedido.PesoLiquido * 10000) / 10000;
                // Weights and volume keep four decimal places, like PesoLiquido above.
                // Decimal.Truncate drops the rest toward zero instead of rounding, so 12.34567
                // becomes 12.3456 and -1.23456 becomes -1.2345.
                pedido.PesoBruto = Decimal.Truncate(pedido.PesoBruto * 10000) / 10000;
                pedido.Volume = Decimal.Truncate(pedido.Volume * 10000) / 10000;
                // From here on the values keep two decimals: an ICMS of 18.999 becomes 18.99, not
                // 19.00, and -1.239 becomes -1.23.
                pedido.IPI = Decimal.Truncate(pedido.IPI * 100) / 100;
                pedido.ICMS = Decimal.Truncate(pedido.ICMS * 100) / 100;
                pedido.ICMR = Decimal.Truncate(pedido.ICMR * 100) / 100;
                pedido.ISS = Decimal.Truncate(pedido.ISS * 100) / 100;
                pedido.VrMercadoria = Decimal.Truncate(pedido.VrMercadoria * 100) / 100;
                pedido.VrServico = Decimal.Truncate(pedido.VrServico * 100) / 100;
                pedido.VrDespesaDentro = Decimal.Truncate(pedido.VrDespesaDentro * 100) / 100;
                pedido.Desconto = Decimal.Truncate(pedido.Desconto * 100) / 100;
                pedido.Valor = Decimal.Truncate(pedido.Valor * 100) / 100;

                return pedido;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return pedido;
            }
        }

        /// <summary>
        /// Método que define se o pedido está liberado para a venda
        /// </summary>        
        public bool LiberaPedido(Pedido pedido)
        {
            string msgErro = "LiberaPedido";

            try
            {
                // DefineLiberacaoBloqueioPedido marks the order and each of its items as released
                // and returns the same instance, so pedidoTemp and pedido are one object.
                Pedido pedidoTemp = DefineLiberacaoBloqueioPedido(pedido, false);
                // PedidoDAL.Liberar stores the release flags; BloqueiaPedido calls it too, so the
                // direction comes only from the values just written.
                var resp = PedidoDAL.Liberar(pedidoTemp);

                if (!Util.StringVaziaNulaEmBranco(resp))
                {
                    Notificacoes.AdicionaErro(resp, msgErro);
                    return false;
                }

                return true;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return false;
            }
        }


        /// <summary>
        /// Método que define se o pedido está bloqueado para a venda
        /// </summary>        
        public bool BloqueiaPedido(Pedido pedido)
        {
            string msgErro = "BloqueiaPedido";

            try
            {
                Pedido pedidoTemp = DefineLiberacaoBloqueioPedido(pedido, true);
                // Same storing call as LiberaPedido; the block comes from the flags written with
                // bloqueia set to true.
                var resp = PedidoDAL.Liberar(pedidoTemp);

                if (!Util.StringVaziaNulaEmBranco(resp))
                {
                    Notificacoes.AdicionaErro(resp, msgErro);
                    return false;
                }
                return true;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return false;
            }
        }


        /// <summary>
        /// Método que define a var de bloqueio e e libração do itens do pedido
        /// </summary>       
        public Pedido DefineLiberacaoBloqueioPedido(Pedido pedido, bool bloqueia)
        {
            string msgErro = "DefineLiberacaoBloqueioPedido";

            try
            {
                // Order-level flags use the same codes as DefineLiberacaoItemPedido, and the same
                // timestamp source and user.
                pedido.Liberacao = (bloqueia ? "N" : "S");
                pedido.LiberacaoMotivo = (bloqueia ? "C" : "L");
                pedido.LiberacaoData = DateTime.Now;
                pedido.LiberacaoUsuario = Comum.CodUsuario;

                // Each item is updated through DefineLiberacaoItemPedido, so pedido.Itens must be
                // non-null; an exception part-way leaves the earlier items already changed.
                foreach (PedidoItem item in pedido.Itens)
                {
                    DefineLiberacaoItemPedido(item, bloqueia);
                }

                return pedido;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return pedido;
            }
        }


        /// <summary>
        /// Método que cancela o pedido
        /// </summary>        
        public bool CancelaPedido(Pedido pedido, string  mensagemCancelamento = null)
        {
            string msgErro = "BloqueiaPedido";

            try
            {
                // The cancellation message is put in front on its own line: the message "Sem
                // estoque" with existing text "Urgente" gives "Sem estoque", a newline, then
                // "Urgente". A blank message leaves Observacao untouched.
                if(!Util.StringVaziaNulaEmBranco(mensagemCancelamento))
                    pedido.Observacao = mensagemCancelamento + Environment.NewLine + pedido.Observacao;

                // Cancelar is called first and its return is not inspected; Alterar then stores
                // the order with the new Observacao, and only Alterar's message decides the
                // result.
                PedidoDAL.Cancelar(pedido);
                var resp = PedidoDAL.Alterar(pedido);

                if (!Util.StringVaziaNulaEmBranco(resp))
                {
                    // The DAL message is prefixed and recorded through the base AdicionaErro.
                    AdicionaErro("Erro ao cancelar pedido - " + resp, msgErro);
                    return false;
                }

                return true;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return false;
            }
        }

        /// <summary>
        /// Método para consistir a faixa de preco do item do pedido.
        /// </summary>        
        public bool ConsisteFaixaPrecoItem(PedidoItem item)
        {
            string msgErro = "ConsisteFaixaPrecoItem";
            try
            {
                // This check uses the same 5% band as CarregaRegraPrecoItem but divides by QReal
                // and records an error, returning false. With min 100 and max 120 it accepts 95 to
                // 126; Valor 1300 over QReal 10 gives 130 and fails. A zero QReal passes
                // unchecked.
                if (item.QReal != 0)
                {
                    decimal valor = item.Valor / item.QReal;
                    if (valor > item.PrecoUnitTabelaMax * 1.05m || valor < item.PrecoUnitTabelaMin * 0.95m)
                    {
                        Notificacoes.AdicionaErro("Valor unitário " + valor.ToString() + " fora do intervalo de tolerância. (" + item.PrecoUnitTabelaMin.ToString() + " a " + item.PrecoUnitTabelaMax.ToString() + ")");
                        return false;
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return false;
            }
        }


        /// <summary>
        /// Método para consistir os descontos e deduções do pedido
        /// </summary>        
        public bool ConsisteDescontosDeducoes(Pedido pedido)
        {
            string msgErro = "ConsisteDescontosDeducoes";

            try
            {
                // Every check runs even after a failure, so all invalid values are reported in one
                // call.
                bool tudoBem = true;



                // Values are turned into text with decimal.ToString, which follows the current
                // culture, before ConsistirNum checks them; an empty answer means valid. The
                // percentage check passes 4 and 100 where the value check passes 2 and 999999999.
                if (!Util.ConsistirNum(pedido.DescontoGeralValor.ToString(), 2, 0, 999999999).Equals(""))
                {
                    Notificacoes.AdicionaErro($"Valor de desconto geral inválido: {pedido.DescontoGeralValor}");
                    tudoBem = false;
                }
                if (!Util.ConsistirNum(pedido.DescontoGeralPerc.ToString(), 4, 0, 100).Equals(""))
                {
                    Notificacoes.AdicionaErro($"Percentual de desconto geral inválido: {pedido.DescontoGeralPerc}");
                    tudoBem = false;
                }
                // Each expense value goes through PedidoDAL.ConsistirDescontoValor, where an empty
                // string means accepted.
                for (int conta = 0; conta < pedido.Despesas.Count; conta++)
                {
                    decimal valor = pedido.Despesas[conta].Valor;
                    if (!PedidoDAL.ConsistirDescontoValor(valor.ToString()).Equals(""))
                    {
                        Notificacoes.AdicionaErro($"Valor da despesa inválido: {valor}");
                        tudoBem = false;
                    }
                }
                // For each deduction the base, the rate and the resulting value are checked
                // separately, so one deduction can add up to three messages.
                for (int conta = 0; conta < pedido.Deducoes.Count; conta++)
                {
                    decimal valor = pedido.Deducoes[conta].VrBase;
                    decimal aliquota = pedido.Deducoes[conta].Aliquota;
                    decimal resultado = pedido.Deducoes[conta].Valor;
                    if (!PedidoDAL.ConsistirDescontoValor(valor.ToString()).Equals(""))
                    {
                        Notificacoes.AdicionaErro($"Valor da despesa inválido: {valor}");
                        tudoBem = false;
                    }
                    if (!PedidoDAL.ConsistirDescontoValor(aliquota.ToString()).Equals(""))
                    {
                        Notificacoes.AdicionaErro($"Valor da despesa inválido: {aliquota}");
                        tudoBem = false;
                    }
                    if (!PedidoDAL.ConsistirDescontoValor(resultado.ToString()).Equals(""))
                    {
                        Notificacoes.AdicionaErro($"Valor da despesa inválido: {resultado}");
                        tudoBem = false;
                    }
                }

                return tudoBem;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, msgErro);
                return false;
            }
        }

        /// <summary>
        /// Método para consistir a filial do pedido
        /// </summary>        
        public string ConsistirFilial(string codigoFilial)
        {
            string msgErro = "ConsistirFilial";
            try
            {
                // Forwarded to MVDAL rather than PedidoDAL; an empty string means the code is
                // accepted.
                return MVDAL.ConsistirFilial(codigoFilial);
            }
            catch (Exception e)
            {
                // On an exception the error is both recorded and returned as RetornaErroExcecao's
                // text, so callers that read only the returned string get that text instead of a
                // validation message.
                Notificacoes.AdicionaErro(e, msgErro);
                return RetornaErroExcecao(e, msgErro);
            }
        }

        /// <summary>
        /// Método para consistir o vendedor do pedido
        /// </summary>        
        public string ConsistirVendedor(string codigoVendedor)
        {
            string msgErro = "ConsistirVendedor";
            try
            {
                // CarregaVendedor uses this result as its gate and treats anything but an empty
                // string as a rejection.
                return PedidoDAL.ConsistirVendedor(codigoVendedor);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, msgErro);
                return RetornaErroExcecao(e, msgErro);
            }
        }

        /// <summary>
        /// Método para consistir a operação do pedido
        /// </summary>        
        public string ConsistirOperacao(string codigoOperacao, string codigoFato)
        {
            string msgErro = "ConsistirOperacao";
            try
            {
                // The DAL takes the fact first and the operation second, the reverse of this
                // method's parameters.
                return PedidoDAL.ConsistirOperacao(codigoFato, codigoOperacao);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, msgErro);
                return RetornaErroExcecao(e, msgErro);
            }
        }

        /// <summary>
        /// Método para consistir a natureza do pedido
        /// </summary>        
        public string ConsistirNatureza(string codigoNatureza)
        {
            string msgErro = "ConsistirNatureza";
            try
            {
                // CarregaNatureza uses this as its gate before reading the record.
                return PedidoDAL.ConsistirNatureza(codigoNatureza);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, msgErro);
                return RetornaErroExcecao(e, msgErro);
            }
        }

        /// <summary>
        /// Método para consistir o centro de custo do pedido
        /// </summary>        
        public string ConsistirCCusto(string codigoCCusto)
        {
            string msgErro = "ConsistirCCusto";
            try
            {
                // Same contract as the other Consistir methods: empty text means accepted,
                // anything else is the rejection message.
                return PedidoDAL.ConsistirCCusto(codigoCCusto);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, msgErro);
                return RetornaErroExcecao(e, msgErro);
            }
        }

        /// <summary>
        /// Método para consistir o tipo de pedido do pedido.
        /// </summary>        
        public string ConsistirTiposPedido(string codigoTipoPedido)
        {
            string msgErro = "ConsistirTiposPedido";
            try
            {
                // The order type code is checked only by the DAL; nothing is trimmed or normalised
                // here.
                return PedidoDAL.ConsistirTiposPedido(codigoTipoPedido);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, msgErro);
                return RetornaErroExcecao(e, msgErro);
            }
        }

        /// <summary>
        /// Método para consistir a tranportadora do pedido
        /// </summary>        
        public string ConsistirTransportadora(string codigoTransportadora)
        {
            string msgErro = "ConsistirTransportadora";
            try
            {
                // CarregaTransportadora uses this as its gate before reading.
                return PedidoDAL.ConsistirTransportadora(codigoTransportadora);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, msgErro);
                return RetornaErroExcecao(e, msgErro);
            }
        }

        /// <summary>
        /// Método para consistir o texto do pedido
        /// </summary>        
        public string ConsistirTexto(string texto)
        {
            string msgErro = "ConsistirTexto";
            try
            {
                // Free text is checked by the DAL, which returns the rejection message or an empty
                // string.
                return PedidoDAL.ConsistirTexto(texto);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, msgErro);
                return RetornaErroExcecao(e, msgErro);
            }
        }

        /// <summary>
        /// Método para consistir a observacao do pedido
        /// </summary>        
        public string ConsistirObservacao(string observacao)
        {
            string msgErro = "ConsistirObservacao";
            try
            {
                // Same empty-means-valid contract, applied to the observation text.
                return PedidoDAL.ConsistirObservacao(observacao);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, msgErro);
                return RetornaErroExcecao(e, msgErro);
            }
        }

        /// <summary>
        /// Método para consistir a CPG do pedido
        /// </summary>        
        public string ConsistirCPG(string codigoCPG)
        {
            string msgErro = "ConsistirCPG";
            try
            {
                // CarregaCPG uses this as its gate before reading the payment condition.
                return PedidoDAL.ConsistirCPG(codigoCPG);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, msgErro);
                return RetornaErroExcecao(e, msgErro);
            }
        }

        #region CRM
        /// <summary>
        /// Método usado pelo CRM para realizar a atualização do Atendimento na tabela IT
        /// </summary>
        public bool AtualizarAtendimento(long idPedido, string nota)
        {
            string mensagemErro = "AtualizarAtendimento";

            try
            {
                // Only an exactly empty answer counts as success; any other value, null included,
                // is passed to the notifications and false is returned.
                string resp = PedidoDAL.AtualizarAtendimento(idPedido, nota);

                if (resp == "") return true;

                Notificacoes.AdicionaErro(resp, mensagemErro);
                return false;
            }
            catch (Exception exc)
            {
                Notificacoes.AdicionaErro(exc, mensagemErro);
                return false;
            }
        }
        #endregion CRM

        #region MÉTODOS API V1
        /// <summary>
        /// Obtenção dos pedidos em aberto por cliente
        /// </summary>
        /// <param name="cnpjCpf">Parâmetro que identifica o clifor a ser pesquisado</param>
        /// <param name="numeroResultados">Número máximo de ocorrências retornadas</param>
        public List<PedidoPosicaoAPI> ListarPedidosPosicoesPorClifor(string cnpjCpf, int numeroResultados = 0)
        {
            string mensagemErro = "ListarPedidosPosicoesPorClifor";

            try
            {
                // numeroResultados is passed through unchanged, so what its default 0 means is
                // decided by the DAL.
                return PedidoDAL.ListarPedidosPosicoesPorClifor(cnpjCpf, numeroResultados);
            }
            catch (Exception exc)
            {
                // Errors here go through the base AdicionaErro rather than
                // Notificacoes.AdicionaErro, and the caller gets null.
                AdicionaErro(exc, mensagemErro);
                return null;
            }
        }


        /// <summary>
        /// Obtenção dos apontamentos do pedido
        /// </summary>
        /// <param name="pedidoNumero">Número do pedido a ser pesquisado</param>
        public List<PedidoApontamentoAPI> ListarApontamentosPedido(string pedidoNumero)
        {
            string mensagemErro = "ListarApontamentosPedido";

            try
            {
                // The order number is passed as text, and it is not checked before the query.
                return PedidoDAL.ListarApontamentosPedido(pedidoNumero);
            }

            catch (Exception exc)
            {
                AdicionaErro(exc, mensagemErro);
                return null;
            }
        }

        #endregion

    }

}
