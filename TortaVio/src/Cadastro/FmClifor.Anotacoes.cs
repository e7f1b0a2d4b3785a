/*
 * Event handlers for the client/supplier form's contact and annotation tabs, plus deletion of the
 * whole record. Contacts and annotations are edited in the in-memory lists `this.clifor.Contatos`
 * and `this.clifor.Anotacoes`, keyed by contact code and annotation number. Each field is checked
 * by a `CliforDAL.Consistir*` method, which returns an empty string when valid and an error text
 * otherwise. After each change the list view is redrawn with `MostragemContatos` or
 * `MostragemAnotacoes`. Record deletion goes through `CliforDAL.Ler` and then `CliforDAL.Excluir`,
 * each of which also signals success with an empty string.
 */
using System.Drawing.Printing;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Cadastro;

public partial class FmClifor : Form
{
    private void CmContatoCarga_Leave(object sender, EventArgs e)
    {
        // Clears the previous error marker first, so a corrected value loses its red mark on
        // leaving the field; it is set again only when the check returns a non-empty message.
        this.CmErro.SetError(this.TbContatoCargo, "");
        if (Persistencia.Cadastro.CliforDAL.ConsistirContatoCargo(this.TbContatoCargo.Text) != "")
        {
            this.CmErro.SetError(this.TbContatoCargo, "Cargo do contato inválido");
        }
    }

    private void CmContatoTelefone_Leave(object sender, EventArgs e)
    {
        this.CmErro.SetError(this.CmContatoTelefone, "");
        if (Persistencia.Cadastro.CliforDAL.ConsistirContatoTelefone(this.CmContatoTelefone.Text) != "")
        {
            this.CmErro.SetError(this.CmContatoTelefone, "Telefone do contato inválido");
        }
    }

    private void CmContatoEMail_Leave(object sender, EventArgs e)
    {
        this.CmErro.SetError(this.CmContatoEMail, "");
        if (Persistencia.Cadastro.CliforDAL.ConsistirContatoEMail(this.CmContatoEMail.Text) != "")
        {
            this.CmErro.SetError(this.CmContatoEMail, "EMail do contato inválido");
        }
    }

    private void CmContatoTexto_Leave(object sender, EventArgs e)
    {
        this.CmErro.SetError(this.CmContatoTexto, "");
        if (Persistencia.Cadastro.CliforDAL.ConsistirContatoTexto(this.CmContatoTexto.Text) != "")
        {
            this.CmErro.SetError(this.CmContatoTexto, "Texto do contato inválido");
        }
    }

    /// <summary>
    /// Adds a contact or updates an existing one, matched by trimmed code. All seven field checks
    /// are concatenated, so one message box lists every error at once; any error aborts before the
    /// contact is touched.
    /// </summary>
    private void CmEditarContato_Click(object sender, EventArgs e)
    {
        int ind = 0;
        bool existe = false;
        Modelo.Cadastro.CliForContato entidade = new();

        entidade.Codigo = this.CmContatoId.Text.Trim();
        // Finds the existing contact and its index so it is replaced in place rather than added a
        // second time.
        for (int i = 0; i < this.clifor.Contatos.Count; i++)
        {
            if (entidade.Codigo.Trim() == this.clifor.Contatos[i].Codigo.Trim())
            {
                entidade = this.clifor.Contatos[i];
                existe = true;
                ind = i;
                break;
            }
        }

        string erros = "";
        erros += Persistencia.Cadastro.CliforDAL.ConsistirContatoCodigo(this.CmContatoId.Text);
        erros += Persistencia.Cadastro.CliforDAL.ConsistirContatoNome(this.CmContatoNome.Text);
        erros += Persistencia.Cadastro.CliforDAL.ConsistirContatoTelefone(this.CmContatoTelefone.Text);
        // `SelectedValue` is null when nothing is chosen in the combo; it is turned into an empty
        // string so the type check still runs.
        erros += Persistencia.Cadastro.CliforDAL.ConsistirContatoTipo(this.CmContatoTipo.SelectedValue?.ToString() ?? "");
        erros += Persistencia.Cadastro.CliforDAL.ConsistirContatoEMail(this.CmContatoEMail.Text);
        erros += Persistencia.Cadastro.CliforDAL.ConsistirContatoCargo(this.TbContatoCargo.Text);
        erros += Persistencia.Cadastro.CliforDAL.ConsistirContatoTexto(this.CmContatoTexto.Text);
        if (erros != "")
        {
            MessageBox.Show($"{this.Name} - Erros detectados." + "\n" + erros, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.CmContatoId.Focus();
            return;
        }

        entidade.Codigo = this.CmContatoId.Text.Trim();
        entidade.Nome = this.CmContatoNome.Text.Trim();
        entidade.Telefone = this.CmContatoTelefone.Text.Trim();
        entidade.Tipo = this.CmContatoTipo.SelectedValue?.ToString() ?? "";
        entidade.EMail = this.CmContatoEMail.Text.Trim();
        entidade.Cargo = this.TbContatoCargo.Text.Trim();
        entidade.Texto = this.CmContatoTexto.Text.Trim();

        // `ind` is meaningful only when `existe` is true; otherwise the contact is appended at the
        // end.
        if (existe)
            this.clifor.Contatos[ind] = entidade;
        if (!existe)
            this.clifor.Contatos.Add(entidade);
        MostragemContatos(clifor);

        // Clearing the code leaves the panel ready for the next contact.
        this.CmContatoId.Text = "";
        this.CmContatoId.Focus();
    }

    /// <summary>
    /// Removes the first contact whose code equals the typed code after trimming; if none matches,
    /// the list is only redrawn.
    /// </summary>
    private void CmExcluirContato_Click(object sender, EventArgs e)
    {
        Modelo.Cadastro.CliForContato entidade = new();

        entidade.Codigo = this.CmContatoId.Text.Trim();
        for (int i = 0; i < this.clifor.Contatos.Count; i++)
        {
            if (entidade.Codigo.Trim() == this.clifor.Contatos[i].Codigo)
            {
                this.clifor.Contatos.RemoveAt(i);
                break;
            }
        }

        MostragemContatos(clifor);
    }

    /// <summary>
    /// Copies the first column of the selected row into the id box and focuses it, so leaving that
    /// box loads the annotation through `CmAnotacoesId_Leave`.
    /// </summary>
    private void CmAnotacoesLista_Click(object sender, EventArgs e)
    {
        this.CmIdAnotacao.Text = this.CmAnotacoes.SelectedItems[0].Text.Trim();
        this.CmIdAnotacao.Focus();
    }

    /// <summary>
    /// Loads the annotation whose number is typed in the id box into the text and date fields, and
    /// sets the buttons for inclusion or alteration.
    /// </summary>
    private void CmAnotacoesId_Leave(object sender, EventArgs e)
    {
        try
        {
            // An empty id returns at once, leaving any earlier error marker in place.
            if (this.CmIdAnotacao.Text.Trim() == "")
                return;
            if (Persistencia.Cadastro.CliforDAL.ConsistirAnotacaoNumero(this.CmIdAnotacao.Text) != "")
            {
                this.CmErro.SetError(this.CmIdAnotacao, "Id da anotação inválido");
                this.BtSair.Focus();
                return;
            }

            this.CmErro.SetError(this.CmIdAnotacao, "");
            bool existe = false;
            Modelo.Cadastro.CliForAnotacao entidade = new();

            // `int.Parse` runs only after the number check passed; any exception it or the later
            // steps raise is shown by the catch below.
            entidade.Numero = int.Parse(this.CmIdAnotacao.Text);
            // The loop has no break, so if two annotations share a number the last one is shown.
            for (int i = 0; i < this.clifor.Anotacoes.Count; i++)
            {
                if (entidade.Numero == this.clifor.Anotacoes[i].Numero)
                {
                    entidade = this.clifor.Anotacoes[i];
                    existe = true;
                }
            }

            // Delete is disabled for a number not in the list; the fields then show the values of
            // a freshly constructed annotation.
            this.CmExcluirAnotacao.Enabled = false;
            this.CmEditarAnotacao.Text = "Incluir Anotação";
            if (existe)
            {
                this.CmExcluirAnotacao.Enabled = true;
                this.CmEditarAnotacao.Text = "Alterar Anotação";
            }

            this.CmTextoAnotacao.Text = entidade.Observacao.Trim();
            this.CmDataAnotacao.Value = entidade.Data;
        }
        catch (Exception ex)
        {
            MessageBox.Show($"{this.Name} - Falha na captura de anotação.\n{ex.Message}", "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.BtSair.Focus();
        }
    }

    private void CmAnotacoesTexto_Leave(object sender, EventArgs e)
    {
        this.CmErro.SetError(this.CmTextoAnotacao, "");
        if (Persistencia.Cadastro.CliforDAL.ConsistirAnotacaoObservacao(this.CmTextoAnotacao.Text) != "")
        {
            this.CmErro.SetError(this.CmTextoAnotacao, "Texto da anotação inválido");
        }
    }

    /// <summary>
    /// Includes or alters an annotation. The number is checked up front, before parsing, and
    /// checked again with date and text so all errors appear together.
    /// </summary>
    private void CmEditarAnotacao_Click(object sender, EventArgs e)
    {
        try
        {
            if (Persistencia.Cadastro.CliforDAL.ConsistirAnotacaoNumero(this.CmIdAnotacao.Text) != "")
            {
                this.CmErro.SetError(this.CmIdAnotacao, "Id da anotação inválido");
                this.BtSair.Focus();
                return;
            }

            int ind = 0;
            bool existe = false;
            Modelo.Cadastro.CliForAnotacao entidade = new();

            entidade.Numero = int.Parse(this.CmIdAnotacao.Text);
            for (int i = 0; i < this.clifor.Anotacoes.Count; i++)
            {
                if (entidade.Numero == this.clifor.Anotacoes[i].Numero)
                {
                    entidade = this.clifor.Anotacoes[i];
                    existe = true;
                    ind = i;
                    break;
                }
            }

            string erros = "";
            erros += Persistencia.Cadastro.CliforDAL.ConsistirAnotacaoNumero(this.CmIdAnotacao.Text);
            // The date goes to the check as text, in the current culture's `DateTime.ToString()`
            // format.
            erros += Persistencia.Cadastro.CliforDAL.ConsistirAnotacaoData(this.CmDataAnotacao.Value.ToString());
            erros += Persistencia.Cadastro.CliforDAL.ConsistirAnotacaoObservacao(this.CmTextoAnotacao.Text);
            if (erros != "")
            {
                MessageBox.Show($"{this.Name} - Erros detectados." + "\n" + erros, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.CmIdAnotacao.Focus();
                return;
            }

            entidade.Numero = int.Parse(this.CmIdAnotacao.Text);
            entidade.Data = this.CmDataAnotacao.Value;
            entidade.Observacao = this.CmTextoAnotacao.Text.Trim();

            // An existing annotation keeps the typed number and is replaced at its index.
            if (existe)
                this.clifor.Anotacoes[ind] = entidade;
            // A new annotation ignores the typed number and gets one above the current highest.
            // Example: numbers 1, 3 and 7 give 8; an empty list gives 1.
            if (!existe)
            {
                int num = 0;
                for (int i = 0; i < this.clifor.Anotacoes.Count; i++)
                    if (this.clifor.Anotacoes[i].Numero > num)
                        num = this.clifor.Anotacoes[i].Numero;
                entidade.Numero = num + 1;
                this.clifor.Anotacoes.Add(entidade);
            }
            MostragemAnotacoes(clifor);

            // Clearing the id returns the panel to a blank state for the next entry.
            this.CmIdAnotacao.Text = "";
            this.CmIdAnotacao.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show($"{this.Name} - Falha na edição de anotação.\n{ex.Message}", "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.BtSair.Focus();
        }
    }

    /// <summary>
    /// Deletes the first annotation with the typed number; an unknown number only redraws the list.
    /// </summary>
    private void CmExcluirAnotacao_Click(object sender, EventArgs e)
    {
        try
        {
            // Checks the number before `int.Parse`, so invalid text shows the field error instead
            // of reaching the catch.
            if (Persistencia.Cadastro.CliforDAL.ConsistirAnotacaoNumero(this.CmIdAnotacao.Text) != "")
            {
                this.CmErro.SetError(this.CmIdAnotacao, "Id da anotação inválido");
                this.BtSair.Focus();
                return;
            }

            Modelo.Cadastro.CliForAnotacao entidade = new();

            entidade.Numero = int.Parse(this.CmIdAnotacao.Text);
            for (int i = 0; i < this.clifor.Anotacoes.Count; i++)
            {
                if (entidade.Numero == this.clifor.Anotacoes[i].Numero)
                {
                    this.clifor.Anotacoes.RemoveAt(i);
                    break;
                }
            }

            MostragemAnotacoes(clifor);
            this.CmIdAnotacao.Text = "";
            this.CmIdAnotacao.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show($"{this.Name} - Falha na exclusão de anotação.\n{ex.Message}", "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.BtSair.Focus();
        }
    }

    /// <summary>
    /// Deletes the whole record identified by `TbId`. It requires the user's `Excluir` permission
    /// to be "S", then requires that `Ler` finds the record, then asks for confirmation.
    /// </summary>
    private void BtExcluir_Click(object sender, EventArgs e)
    {
        if (this.permissao.Excluir != "S")
        {
            MessageBox.Show("Exclusão não permitida.", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.BtSair.Focus();
            return;
        }
        try
        {
            string? retorno;
            Modelo.Cadastro.CliFor entidade = new();

            entidade.Codigo = this.TbId.Text;
            // A non-empty return from `Ler` is taken to mean the record was not found, and
            // deletion stops there.
            retorno = Persistencia.Cadastro.CliforDAL.Ler(entidade);
            if (retorno != "")
            {
                MessageBox.Show("Não existe.", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.BtSair.Focus();
                return;
            }
            var resposta = MessageBox.Show("Foi solicitada uma exclusão. Confirma?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Any answer other than Yes leaves the record untouched without further messages.
            if (resposta == DialogResult.Yes)
            {
                retorno = Persistencia.Cadastro.CliforDAL.Excluir(entidade);
                // `Excluir` returns an empty string on success; any other text is shown to the
                // user as the error detail.
                if (retorno == "")
                    MessageBox.Show("Excluído", "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show($"{this.Name} - Erro na exclusão.{"\n"}{retorno}", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show($"{this.Name} - Falha na exclusão.\n{ex.Message}", "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.BtSair.Focus();
        }
    }
}
