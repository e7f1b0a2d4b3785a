using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Tests.Database;
using Xunit;

// Mono's type loader can crash when test collections start loading the program's assemblies
// on several threads at once, so the collections run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Telas
{
    /// <summary>
    /// Opens a screen as the program does, logged in against the test database, and runs a step
    /// on it. A dialog the screen raises (or an exception its events let through) fails the test
    /// with its text instead of waiting for a click, unless it is one of the notices the step
    /// expects, in their order.
    /// </summary>
    internal static class Tela
    {
        internal static void Prepara()
        {
            new CadastrosBancoTests();
            new Modelo.Cadastro.Generico();
        }

        internal static void Abre(Form fm, Action passo = null, params string[] avisos)
        {
            var erros = new List<string>();
            ThreadExceptionEventHandler excecao = (s, e) => erros.Add(e.Exception.ToString());
            var relogio = new System.Windows.Forms.Timer { Interval = 200 };
            relogio.Tick += (s, e) =>
            {
                foreach (Form aberta in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    erros.Add(aberta.Text + ": " + string.Join(" ", aberta.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Where(c => c.FieldType == typeof(string)).Select(c => c.GetValue(aberta))));
                    aberta.Close();
                }
            };
            Application.ThreadException += excecao;
            relogio.Start();
            try
            {
                fm.Show();
                Application.DoEvents();
                passo?.Invoke();
                Application.DoEvents();
            }
            finally
            {
                relogio.Stop();
                Application.ThreadException -= excecao;
            }
            Assert.True(erros.Count == avisos.Length, string.Join("\n", erros));
            for (int i = 0; i < avisos.Length; i++)
                Assert.Contains(avisos[i], erros[i]);
            Assert.False(fm.IsDisposed);
        }

        /// <summary>A product of the test's own, saved as the product screen does.</summary>
        internal static Modelo.Cadastro.Produto Produto(string codigo, string nome)
        {
            RemoveProduto(codigo);
            var produto = new Modelo.Cadastro.Produto { Codigo = codigo, Nome = nome, PrecoVenda1 = 2m, CodFornecedor = "1", CodMarca = "1" };
            produto.Categoria.Id = "1";
            produto.GrupoPreco.Id = "01";
            produto.NCM.Codigo = "22021000";
            produto.Secundario.CodigoSecundario = codigo;
            produto.Secundario.Nome = nome;
            var servico = new global::Servico.Cadastro.ProdutoServico();
            Assert.True(servico.Incluir(produto) != null, servico.Notificacoes.ExibeErros);
            return produto;
        }

        /// <summary>A product of the test's own that controls lots, with lots L1 and L2 (as FmProdutosLotes saves them).</summary>
        internal static Modelo.Cadastro.Produto ProdutoComLotes(string codigo, string nome)
        {
            RemoveLotes(codigo);
            var produto = Produto(codigo, nome);
            CadastrosBancoTests.Executa("update Produtos set Lote = 'S' where Codigo = @Codigo", codigo);
            Lote(codigo, "L1");
            Lote(codigo, "L2");
            return produto;
        }

        internal static void Lote(string produto, string lote) =>
            global::Persistencia.Cadastro.ProdutoLoteDAL.Incluir(new Modelo.Cadastro.ProdutoLote
                { CodProduto = produto, CodLote = lote, Descricao = "Lote de teste", OrdemUso = "299912012359", DataValidade = DateTime.Now.Date.AddYears(1) });

        /// <summary>The product's lots and what the notes moved in them.</summary>
        internal static void RemoveLotes(string codigo) =>
            CadastrosBancoTests.Executa("delete from ProdutosLotes where Produto = @Codigo; delete from ProdutosLotesApontamentos where Produto = @Codigo; " +
                "delete from MVLotes where Produto = @Codigo", codigo);

        internal static void RemoveProduto(string codigo) =>
            CadastrosBancoTests.Executa("delete from Produtos where Codigo = @Codigo; delete from ProdutosFiliais where Produto = @Codigo; " +
                "delete from ProdutosCodigos where Codigo = @Codigo; delete from ProdutosTerceiros where CodProduto = @Codigo; " +
                "delete from ProdutosCCustos where Produto = @Codigo", codigo);

        /// <summary>The stock notes that moved the product, and its cost-centre balances.</summary>
        internal static void RemoveMovimentos(string codigo) =>
            CadastrosBancoTests.Executa("delete from MVInternos where SeqNota in (select SeqNota from MVItens where Produto = @Codigo); " +
                "delete from MVTransportadoras where SeqNota in (select SeqNota from MVItens where Produto = @Codigo); " +
                "delete from MV where Seq in (select SeqNota from MVItens where Produto = @Codigo); delete from MVItens where Produto = @Codigo; " +
                "delete from ProdutosCCustos where Produto = @Codigo", codigo);

        /// <summary>A work order of the test's own making the product in one phase from one input (the product itself).</summary>
        internal static Modelo.Producao.PcpOS OS(Modelo.Cadastro.Produto produto)
        {
            var os = new Modelo.Producao.PcpOS { Nome = "OS de teste", Descricao = "", CodFilial = "01", Quantidade = 3, Status = "IN" };
            os.Produto.Codigo = produto.Codigo;
            var fase = new Modelo.Producao.PcpOSFase { CodFase = "01", Nome = "Montagem", Descricao = "Fase", Quantidade = 3, CodCCusto = "01", Destino = "E", Status = "IN" };
            fase.Produto.Codigo = produto.Codigo;
            var insumo = new Modelo.Producao.PcpOSInsumo { CodCCusto = "01", Texto = "Insumo do teste" };
            insumo.Produto.Codigo = produto.Codigo;
            insumo.QuantidadeConsumidaPrevista = 6;
            fase.Insumos.Add(insumo);
            os.Fases.Add(fase);
            global::Persistencia.Producao.PcpOSDAL.Incluir(os);
            return os;
        }

        /// <summary>Runs one of the screen's event handlers, as its control would.</summary>
        internal static void Evento(Form fm, string metodo) =>
            fm.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .Invoke(fm, new object[] { null, EventArgs.Empty });

        internal static T Controle<T>(Form fm, string nome) where T : Control => (T)fm.Controls.Find(nome, true).First();

        /// <summary>
        /// Runs a step in the program's culture (Program.Main sets pt-br): the screens read back the
        /// dates and values they write.
        /// </summary>
        internal static void NaCultura(Action passo)
        {
            var cultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-br");
            try
            {
                passo();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }

        /// <summary>
        /// Runs a step of a screen that opens its dialogs one after another (ShowDialog), in the
        /// program's culture: each dialog whose type is named in respostas is answered once, as the
        /// user would fill and close it, the dialogs an answer opens included.
        /// </summary>
        internal static void Dialogos(Action passo, Dictionary<string, Action<Form>> respostas)
        {
            var respondidos = new HashSet<Form>();
            var relogio = new System.Windows.Forms.Timer { Interval = 200 };
            relogio.Tick += (s, e) =>
            {
                foreach (Form dialogo in Application.OpenForms.Cast<Form>()
                    .Where(f => f.Visible && respostas.ContainsKey(f.GetType().Name) && !respondidos.Contains(f)).ToList())
                {
                    respondidos.Add(dialogo);
                    // posted to the dialog, not run in the tick: a dialog the answer itself opens
                    // (a lot dialog of an item typed) is answered by a later tick
                    var resposta = respostas[dialogo.GetType().Name];
                    dialogo.BeginInvoke(new Action(() => resposta(dialogo)));
                }
            };
            relogio.Start();
            try
            {
                NaCultura(passo);
            }
            finally
            {
                relogio.Stop();
            }
        }
    }
}
