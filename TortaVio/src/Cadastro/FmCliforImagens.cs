/*
 * Keeps an in-memory list of one clifor's images, which the list box mirrors by position. Loading
 * replaces the list, adding reads an image by id and appends it, and removing drops the selected
 * index. Nothing is written until Gravar hands the whole list to CliforImagemDAL.Editar with the
 * clifor code that is in the box at save time. Mostragem redraws the list box after every change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using Persistencia.Cofiguracao;

namespace TortaVio.Cadastro
{
    /// <summary>
    /// The images (from the Imagens register) linked to one customer/supplier: read, add by id,
    /// remove, and store the whole set with CliforImagemDAL.Editar.
    /// </summary>
    public partial class FmCliforImagens : Form
    {
        /// <summary>
        /// Entry i of this list is line i of LsImagens, which removal and preview rely on. It
        /// starts empty, so images can be added before any load.
        /// </summary>
        private List<CliforImagem> imagens = new List<CliforImagem>();

        public FmCliforImagens()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilding the list box drops the selection, so the preview is cleared to match.
        /// </summary>
        private void Mostragem()
        {
            LsImagens.Items.Clear();
            foreach (CliforImagem imagem in imagens)
                LsImagens.Items.Add(imagem.Imagem.Id + " - " + imagem.Imagem.Nome);
            ImImagem.Image = null;
        }

        private void BtCarregar_Click(object sender, EventArgs e)
        {
            try
            {
                // Any unsaved additions or removals are replaced by what is stored for the typed
                // code.
                imagens = CliforImagemDAL.GetImagens(TbClifor.Text.Trim());
                Mostragem();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na leitura das imagens.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtAdicionar_Click(object sender, EventArgs e)
        {
            try
            {
                // The image is read by id before anything is added, so an exception from the read
                // leaves the list unchanged. The same id can be added twice; no check is made
                // here.
                CliforImagem imagem = new CliforImagem { IdClifor = TbClifor.Text.Trim(), Imagem = ImagemDAL.Ler(TbIdImagem.Text.Trim()) };
                imagens.Add(imagem);
                Mostragem();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Imagem inválida.\n" + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtRemover_Click(object sender, EventArgs e)
        {
            // With nothing selected there is nothing to remove.
            if (LsImagens.SelectedIndex < 0) return;
            imagens.RemoveAt(LsImagens.SelectedIndex);
            Mostragem();
        }

        private void LsImagens_SelectedIndexChanged(object sender, EventArgs e)
        {
            ImImagem.Image = null;
            if (LsImagens.SelectedIndex < 0) return;
            try
            {
                // The preview reads the image again by id and decodes its Base64 content.
                Modelo.Configuracao.Imagem imagem = ImagemDAL.Ler(imagens[LsImagens.SelectedIndex].Imagem.Id);
                ImImagem.Image = ImagemDAL.ConverteBase64ParaImagem(imagem.Conteudo);
            }
            catch
            {
                // An image without content is listed without a preview.
            }
        }

        private void BtGravar_Click(object sender, EventArgs e)
        {
            try
            {
                // The clifor code is read from the box at save time, not at load time. On success
                // no message is shown and the form stays open.
                string erro = CliforImagemDAL.Editar(TbClifor.Text.Trim(), imagens);
                if (!string.IsNullOrEmpty(erro))
                    MessageBox.Show(Name + " - Erro detectado na gravação.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na gravação das imagens.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
