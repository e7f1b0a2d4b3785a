using System;
using System.Collections.Generic;
using System.IO;
using DfeClient.BoletoClient;
using Modelo.Cadastro;
using Modelo.Financeiro;
using Persistencia.Cadastro;
using Persistencia.Financeiro;

namespace TortaVio.Ferramentas
{
    /// <summary>
    /// Makes the bank slips of the accounts given, on the wallet given and its collection
    /// contract, through the slips API, while showing that it is working. An account without a
    /// nosso número gets the contract's next one, and each slip's number and bar code are kept on
    /// its account. The slip file it gets back is saved in the temporary folder and opened.
    /// </summary>
    public partial class FmCarregandoBoleto : Form
    {
        private readonly List<int> numerosContas;
        private readonly string codCarteira;

        public FmCarregandoBoleto(List<int> numerosContas, string codCarteira)
        {
            InitializeComponent();
            this.numerosContas = numerosContas;
            this.codCarteira = codCarteira;
        }

        private async void fm_Shown(object sender, EventArgs e)
        {
            string mensagem;
            try
            {
                Carteira carteira = new Carteira { Codigo = codCarteira };
                string erro = CarteiraDAL.Ler(carteira);
                CNABContrato contrato = new CNABContrato { Codigo = "", CodCarteira = codCarteira };
                if (erro == "" && !CNABContratoDAL.LerV8(contrato))
                    erro = "Não há contrato de cobrança para a carteira " + codCarteira + ".";
                List<Conta> contas = new List<Conta>();
                foreach (int numero in numerosContas)
                {
                    if (erro != "") break;
                    Conta conta = new Conta { Numero = numero };
                    erro = ContaDAL.Ler(conta);
                    contas.Add(conta);
                }
                if (erro != "") throw new Exception(erro);
                foreach (Conta conta in contas.Where(c => c.NumExterno.Trim() == ""))
                    conta.NumExterno = CNABContratoDAL.GetNumeroExterno(contrato);

                ACBRBoleto boleto = new ACBRBoleto(contrato, carteira, contas);
                if (boleto.TemErros) throw new Exception(boleto.ExibeErros);
                RetornoBoleto retorno = await new BoletoClient("").GeraBoletoAsync(boleto);
                if (retorno.Resultado != Result.Ok || retorno.Base64 == "") throw new Exception(retorno.Erro);
                foreach (RetornosPorContaDTO titulo in retorno.ListaRetornosPorConta)
                    ContaDAL.AlterarNumeroExternoLinhaDigitavelPixFlagEmitido(int.Parse(titulo.ContaNumero), titulo.NossoNumeroBanco, titulo.CodigoBarras);

                string arquivo = Path.Combine(Path.GetTempPath(), retorno.NomeArquivoGerado != "" ? Path.GetFileName(retorno.NomeArquivoGerado) : "boletos.pdf");
                File.WriteAllBytes(arquivo, Convert.FromBase64String(retorno.Base64));
                mensagem = "Boletos gerados em " + arquivo;
                try { System.Diagnostics.Process.Start(arquivo); } catch (Exception) { }
            }
            catch (Exception ex)
            {
                mensagem = "Falha na geração de boletos.\n" + ex.Message;
            }
            MessageBox.Show(Name + " - " + mensagem, "Boletos", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }
    }
}
