/*
 * Manages the product's pictures. An image id, typed or picked with F1, is read from the database,
 * must have origin PRODUTO, and is previewed. The Incluir/Editar and Excluir buttons then change
 * its entry and main flag in the imagens list, warning when that list has no main picture or more
 * than one. LerGaleriaProduto and GravarGaleriaProduto move produto.Imagens to and from storage,
 * and ExibirGaleriaProduto builds listaImagensProduto with one PictureBox per entry, whose Name
 * holds the image id that the drag handlers map back to a list index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TortaVio._Util;
using Modelo._Util;
using Modelo.Configuracao;
using Persistencia.Cofiguracao;

namespace TortaVio.Cadastro
{
  /// <summary>
  /// Classe para formulário de cadastro de produtos
  /// </summary>
  public partial class FmProdutos : Form
  {
    /// <summary>
    /// Handling DataError at all stops the DataGridView from showing its default error dialog; the
    /// empty body discards the error.
    /// </summary>
    private void CmTabela_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
    }

    /// <summary>
    /// Runs when the id box loses focus. It only previews the image and sets up the buttons;
    /// imagens is not changed.
    /// </summary>
    private void CmIdImagem_Leave(object sender, EventArgs e)
    {
      CmErro.SetError(CmIdImagem, "");

      try
      {
        if (Util.ConsistirNum(CmIdImagem.Text, 0, 0, 999999) != "")
        {
          MessageBox.Show(Name + " - Id da imagem inválido.", "Erro",
                  MessageBoxButtons.OK, MessageBoxIcon.Error);
          CmSair.Focus();
          return;
        }

        //Buscar imagem no banco de dados
        Imagem imagem = new Imagem();
        imagem.Id = int.Parse(CmIdImagem.Text.Trim());
        // Ler fills the passed Imagem and returns an empty string on success. Any other text is
        // treated as not found.
        string resposta = ImagemDAL.Ler(imagem);
        if (resposta != "")
        {
          CmErro.SetError(CmIdImagem, "Não existe imagem com este id.");
          CmSair.Focus();
          return;
        }
        else if (imagem.Origem.ToUpper().Trim() != "PRODUTO")
        {
          CmErro.SetError(CmIdImagem, "A imagem não é de produto.");
          CmSair.Focus();
          return;
        }

        // The preview is a 200 x 150 thumbnail, the same size the gallery boxes use.
        UtilTortaVio.CarregaImagemPictureBox(CmImagem, imagem.RenderizaMiniatura(200, 150), null, PictureBoxSizeMode.StretchImage);

        Modelo.Cadastro.ProdutoImagem novaImagemProduto = new Modelo.Cadastro.ProdutoImagem();
        bool existe = false;
        // An id already in imagens switches the button to Editar and enables Excluir. Otherwise
        // the button stays Incluir and the name comes from the database.
        foreach (Modelo.Cadastro.ProdutoImagem pi in imagens)
        {
          if (pi.Imagem.Id == imagem.Id)
          {
            novaImagemProduto = pi;
            existe = true;
            break;
          }
        }
        CmEditarImagem.Text = "Incluir";
        CmExcluirImagem.Enabled = false;
        if (existe)
        {
          CmEditarImagem.Text = "Editar";
          CmExcluirImagem.Enabled = true;
          CmNomeImagem.Text = novaImagemProduto.Imagem.Nome.Trim();
          // The type selector uses S for the main picture and N for any other.
          CmTipoImagem.SelectedValue = "N";
          if (novaImagemProduto.FlagPrincipal) { CmTipoImagem.SelectedValue = "S"; }
        }
        if (!existe)
        {
          CmNomeImagem.Text = imagem.Nome.Trim();
          CmTipoImagem.SelectedValue = "N";
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(Name + " - Falha na leitura de imagem.\n" + ex.Message, "Falha",
             MessageBoxButtons.OK, MessageBoxIcon.Error);
        CmSair.Focus();
      }
    }

    private void CmIdImagem_KeyDown(object sender, KeyEventArgs e)
    {
      string teclaF = e.KeyCode.ToString().Trim();
      if (teclaF == "F1") //Pesquisar
      {
        Modelo.Cadastro.Comum.PesquisaColuna1 = "";
        Configuracao.FmImagensPesq telaPesq = new Configuracao.FmImagensPesq();
        telaPesq.ShowDialog();
        if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
        {
          CmIdImagem.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
        }
      }
    }


    private void CmEditarImagem_Click(object sender, EventArgs e)
    {
      CmErro.SetError(CmIdImagem, "");

      try
      {
        if (Util.ConsistirNum(CmIdImagem.Text, 0, 0, 999999) != "")
        {
          MessageBox.Show(Name + " - Id da imagem inválido.", "Erro",
                  MessageBoxButtons.OK, MessageBoxIcon.Error);
          CmSair.Focus();
          return;
        }

        //Buscar imagem no banco de dados
        Imagem imagem = new Imagem();
        imagem.Id = int.Parse(CmIdImagem.Text.Trim());
        string resposta = ImagemDAL.Ler(imagem);
        if (resposta != "")
        {
          CmErro.SetError(CmIdImagem, "Não existe imagem com este id.");
          CmSair.Focus();
          return;
        }
        else if (imagem.Origem.ToUpper().Trim() != "PRODUTO")
        {
          CmErro.SetError(CmIdImagem, "A imagem não é de produto.");
          CmSair.Focus();
          return;
        }

        Modelo.Cadastro.ProdutoImagem novaImagemProduto = new Modelo.Cadastro.ProdutoImagem();
        bool existe = false;
        // An existing entry only gets its main flag updated from the selector; its image and name
        // stay as they were.
        foreach (Modelo.Cadastro.ProdutoImagem pi in imagens)
        {
          if (pi.Imagem.Id == imagem.Id)
          {
            string tipoImagem = CmTipoImagem.SelectedValue?.ToString() ?? "";
            pi.FlagPrincipal = false;
            if (tipoImagem == "S") { pi.FlagPrincipal = true; }
            existe = true;
            break;
          }
        }

        // A new entry takes the freshly read image, and an empty selector counts as not main.
        if (!existe)
        {
          novaImagemProduto.Imagem = imagem;
          string tipoImagem = CmTipoImagem.SelectedValue?.ToString() ?? "";
          novaImagemProduto.FlagPrincipal = false;
          if (tipoImagem.Equals("S")) { novaImagemProduto.FlagPrincipal = true; }
          imagens.Add(novaImagemProduto);
        }
        MostraImagens();

        // The result is read as the number of main pictures. Zero, or more than one, produces a
        // warning, but the change is kept.
        int resp = Persistencia.Cadastro.ProdutoDAL.VerificaPrincipal(imagens);
        if (resp == 0) { MessageBox.Show(Name + " - Não há imagem definida como principal.", "*", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        if (resp > 1) { MessageBox.Show(Name + " - Há mais de uma imagem definida como principal.", "*", MessageBoxButtons.OK, MessageBoxIcon.Warning); }

        CmIdImagem.Focus();
        editouImagem = true;
      }
      catch (Exception ex)
      {
        MessageBox.Show(Name + " - Falha na edição de imagem.\n" + ex.Message, "Falha",
             MessageBoxButtons.OK, MessageBoxIcon.Error);
        CmSair.Focus();
      }
    }

    /// <summary>
    /// Removes by id without reading the database. An id not found in imagens leaves the list as it
    /// was.
    /// </summary>
    private void CmExcluirImagem_Click(object sender, EventArgs e)
    {
      CmErro.SetError(CmIdImagem, "");

      try
      {
        if (Util.ConsistirNum(CmIdImagem.Text, 0, 0, 999999) != "")
        {
          MessageBox.Show(Name + " - Id da imagem inválido.", "Erro",
                  MessageBoxButtons.OK, MessageBoxIcon.Error);
          CmSair.Focus();
          return;
        }

        int id = int.Parse(CmIdImagem.Text.Trim());
        foreach (Modelo.Cadastro.ProdutoImagem pi in imagens)
        {
          if (pi.Imagem.Id == id)
          {
            // The break is required, because removing from a List inside foreach makes the next
            // iteration throw InvalidOperationException. Only the first matching entry is removed.
            imagens.Remove(pi);
            break;
          }
        }
        MostraImagens();

        // The main-picture check runs on the imagens list, the same list the removal above touched.
        int resp = Persistencia.Cadastro.ProdutoDAL.VerificaPrincipal(imagens);
        if (resp == 0) { MessageBox.Show(Name + " - Não há imagem definida como principal.", "*", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        if (resp > 1) { MessageBox.Show(Name + " - Há mais de uma imagem definida como principal.", "*", MessageBoxButtons.OK, MessageBoxIcon.Warning); }

        CmIdImagem.Focus();
        editouImagem = true;
      }
      catch (Exception ex)
      {
        MessageBox.Show(Name + " - Falha na exclusão de imagem.\n" + ex.Message, "Falha",
             MessageBoxButtons.OK, MessageBoxIcon.Error);
        CmSair.Focus();
      }
    }
    private void GravarGaleriaProduto(Modelo.Cadastro.Produto produto)
    {
      try
      {
        // Writes produto.Imagens under the product code. A failure is only reported in a message
        // box and is not rethrown.
        Persistencia.Cadastro.ProdutoImagemDAL.Gravar(produto.Codigo, produto.Imagens);
      }
      catch (Exception ex)
      {
        MessageBox.Show(Name + " Falha na carga de imagens.\n" + ex.Message, "Falha",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    private void LerGaleriaProduto(Modelo.Cadastro.Produto produto)
    {
      try
      {
        // Replaces produto.Imagens with what storage holds. Passing duplicaListaImagem makes
        // listaImagensProduto come from Util.DuplicaObjeto rather than being assigned the same
        // reference.
        produto.Imagens = Persistencia.Cadastro.ProdutoImagemDAL.LerImagensProduto(produto.Codigo);
        ExibirGaleriaProduto(produto.Imagens, duplicaListaImagem: true);
      }
      catch (Exception ex)
      {
        MessageBox.Show(Name + " Falha na carga da galeria de imagens do produto.\n" + ex.Message, "Falha",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    private void ExibirGaleriaProduto(List<Modelo.Cadastro.ProdutoImagem> listaCarregar, bool duplicaListaImagem = false)
    {
      // Emptiness is judged from the field produto's Imagens, not from listaCarregar. In that case
      // the gallery list becomes a new empty list, and a non-null produto gets a new empty
      // Imagens.
      if (produto == null || produto.Imagens == null || produto.Imagens.Count == 0)
      {
        listaImagensProduto = new List<Modelo.Cadastro.ProdutoImagem>();
        if (produto != null) produto.Imagens = new List<Modelo.Cadastro.ProdutoImagem>();
      }
      else
      {
        if (duplicaListaImagem) listaImagensProduto = Util.DuplicaObjeto<List<Modelo.Cadastro.ProdutoImagem>>(listaCarregar);
        else listaImagensProduto = listaCarregar;

        for (int i = 0; i < listaImagensProduto.Count; i++)
        {
          Modelo.Cadastro.ProdutoImagem produtoImagem = listaImagensProduto[i];
          InserePictureBoxPainel(produtoImagem.Imagem, i);
        }
      }
    }

    private void InserePictureBoxPainel(Imagem imagem, int posicaoI)
    {
      PictureBox pb = new PictureBox();
      // Every box both starts drags and accepts drops, so any box can be a source or a target.
      pb.MouseDown += CmListaImagens_MouseDown;
      pb.DragOver += CmListaImagens_DragOver;
      pb.DragDrop += CmListaImagens_DragDrop;
      pb.DragEnter += CmListaImagens_DragEnter;
      pb.AllowDrop = true;
      // Tag holds the list position and Name the image id as text. RetornaIndiceListaImagens turns
      // Name back into an index.
      pb.Tag = posicaoI;
      pb.Name = imagem.Id.ToString();

      UtilTortaVio.CarregaImagemPictureBox(pb, imagem.RenderizaMiniatura(200, 150), null, PictureBoxSizeMode.StretchImage);
    }

    private void LimpaSelecaoGaleria()
    {
      // -1 matches FindIndex's not-found result and marks that nothing is selected.
      produtoImagemEditando = null;
      indiceProdutoImagemEditando = -1;

      UtilTortaVio.CarregaImagemPictureBox(CmImagem, null, null, PictureBoxSizeMode.StretchImage);
    }

    private void AtualizaOrdemGaleria()
    {
    }

    private int RetornaIndiceListaImagens(string idImagem)
    {
      int id = Util.ConverteParaInteiro(idImagem);
      // FindIndex returns the first entry with that id, or -1.
      return listaImagensProduto.FindIndex(x => x.Imagem.Id == id);
    }
    #region Eventos Drag and Drop

    private void CmListaImagens_MouseDown(object sender, MouseEventArgs e)
    {
      base.OnMouseDown(e);

      LimpaSelecaoGaleria();

      PictureBox pb = (PictureBox)sender;
      pb.BorderStyle = BorderStyle.FixedSingle;

      // The index is found by id rather than taken from Tag, so it follows the list rather than
      // the box order.
      indiceProdutoImagemEditando = RetornaIndiceListaImagens(pb.Name);
      if (indiceProdutoImagemEditando == -1)
      {
        UtilTortaVio.ExibeErro("Não foi possível carregar a imagem com indice -1", "Erro!");
        return;
      }

      produtoImagemEditando = listaImagensProduto[indiceProdutoImagemEditando];

      // Once an entry is found, DoDragDrop starts a move that carries the PictureBox itself and
      // returns only when the drag ends.
      if (produtoImagemEditando == null)
        UtilTortaVio.ExibeErro("Não foi possível localizar os dados da imagem selecionada.", "Erro!");
      else
        DoDragDrop(sender, DragDropEffects.Move);
    }

    void CmListaImagens_DragOver(object sender, DragEventArgs e)
    {
      base.OnDragOver(e);

      // Only drags carrying a PictureBox reorder. The dragged box moves to the hovered box's index
      // in the FlowLayoutPanel, so the order changes live during the drag while
      // listaImagensProduto stays untouched.
      if (e.Data?.GetData(typeof(PictureBox)) != null)
      {
        FlowLayoutPanel flowLayoutPanel = (FlowLayoutPanel)(sender as PictureBox).Parent;
        int newIndex = flowLayoutPanel.Controls.GetChildIndex((sender as PictureBox));
        PictureBox pb = (PictureBox)e.Data.GetData(typeof(PictureBox));
        flowLayoutPanel.Controls.SetChildIndex(pb, newIndex);
      }
    }

    void CmListaImagens_DragDrop(object sender, DragEventArgs e)
    {
      base.OnDragDrop(e);

      // The panel order was already set during DragOver; the drop only calls AtualizaOrdemGaleria.
      PictureBox pb = (PictureBox)sender;
      if (pb != null)
      {
        AtualizaOrdemGaleria();
      }
    }

    void CmListaImagens_DragEnter(object sender, DragEventArgs e)
    {
      base.OnDragEnter(e);

      Control control = (Control)sender;
      if (control != null)
      {
        // Setting Move allows the drop. With the default None, the cursor shows no-drop and
        // DragDrop is not raised.
        e.Effect = DragDropEffects.Move;
      }
    }
    #endregion
  }
}
