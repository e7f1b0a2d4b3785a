/*
 * Reads and writes appSettings entries in .config files kept in the application folder. Every
 * method builds the path the same way: Util.CaminhoAplicacao() plus the given name with
 * backslashes removed. It then opens the file with OpenMappedExeConfiguration and works on its
 * AppSettings collection. Writers save modified sections and refresh appSettings so later
 * ConfigurationManager reads reload it. Readers swallow exceptions and return a fixed fallback,
 * while RemoveValor and GravaValor rethrow with the path in the message.
 */
using System;
using System.Configuration;
using System.Linq;
using Modelo._Util;

namespace Servico.Ferramenta.AppConfig
{
    public static class AppConfigServico
    {
        public static void RemoveValor(string arquivoConfig, string campo)
        {
            try
            {
                // Backslashes are stripped, so the name is joined as a single segment:
                // sub\app.config becomes subapp.config under the application folder.
                arquivoConfig = $"{Util.CaminhoAplicacao()}\\{arquivoConfig.Replace("\\", "")}";

                //Abre o arquivo config
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap { ExeConfigFilename = arquivoConfig };
                System.Configuration.Configuration c = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

                //Grava no arquivo
                try { c.AppSettings.Settings.Remove(campo); } catch { } //Nao tem erro se nao achar
                // Save runs even when the key was absent and writes only modified sections.
                c.Save(ConfigurationSaveMode.Modified);

                //Recarrega as configurações 
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception e)
            {
                throw new Exception($"Erro ao remover item no arquivo de configuração {arquivoConfig}.{Environment.NewLine}{e.Message}");
            }
        }

        public static void GravaValor(string campo, string valor, string nomeArquivoConfiguracao = null)
        {
            try
            {
                nomeArquivoConfiguracao = nomeArquivoConfiguracao ?? Util.NomeArquivoConfiguracaoAplicacao();
                // A null value is stored as an empty string and any other value is trimmed, so " 5
                // " is saved as "5".
                valor = valor == null ? "" : valor.Trim();
                nomeArquivoConfiguracao = $"{Util.CaminhoAplicacao()}\\{nomeArquivoConfiguracao.Replace("\\", "")}";

                //Abre o arquivo config
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap { ExeConfigFilename = nomeArquivoConfiguracao };
                System.Configuration.Configuration c = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

                //Grava no arquivo
                try { c.AppSettings.Settings.Remove(campo); } catch { } //Nao tem erro se nao achar
                // The Remove just before Add means the key ends up holding only this value, not
                // the previous one.
                c.AppSettings.Settings.Add(campo, valor);
                c.Save(ConfigurationSaveMode.Modified);

                //Recarrega as configurações 
                ConfigurationManager.RefreshSection("appSettings");


            }
            catch (Exception e)
            {
                // Failures are rethrown as a plain Exception carrying the full path and the inner
                // message text only.
                throw new Exception($"Erro ao gravar no arquivo de configuração {nomeArquivoConfiguracao}.{Environment.NewLine}{e.Message}");
            }
        }

        public static string BuscaValor(string campo, string nomeArquivoConfiguracao = null)
        {
            try
            {
                nomeArquivoConfiguracao = nomeArquivoConfiguracao ?? Util.NomeArquivoConfiguracaoAplicacao();
                nomeArquivoConfiguracao = $"{Util.CaminhoAplicacao()}\\{nomeArquivoConfiguracao.Replace("\\", "")}";

                //Abre o arquivo config
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap { ExeConfigFilename = nomeArquivoConfiguracao };
                System.Configuration.Configuration c = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

                //Busca o valor
                string valor = c.AppSettings.Settings[campo]?.Value;
                // A value containing commas yields only its last segment, so "a,b,c" returns "c".
                // A missing key returns null, while any exception returns "".
                if (valor != null && valor.Contains(","))
                {
                    string[] valores = valor.Split(',');
                    valor = valores[valores.Length - 1];
                    return valor;
                }
                else
                    return valor;
            }
            catch (Exception) { return ""; }

        }

        public static string BuscaValorGravaPadrao(string campo, string valorPadrao, string nomeArquivoConfiguracao = null)
        {
            try
            {
                nomeArquivoConfiguracao = nomeArquivoConfiguracao ?? Util.NomeArquivoConfiguracaoAplicacao();
                string nomeArquivoInformado = nomeArquivoConfiguracao;
                nomeArquivoConfiguracao = $"{Util.CaminhoAplicacao()}\\{nomeArquivoConfiguracao.Replace("\\", "")}";

                //Abre o arquivo config
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap { ExeConfigFilename = nomeArquivoConfiguracao };
                System.Configuration.Configuration c = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

                //Busca o valor
                string valor = c.AppSettings.Settings[campo]?.Value;
                // When the key is absent, the default is written through GravaValor using the name
                // as passed in, since GravaValor builds the path itself. The untrimmed valorPadrao
                // is returned even though GravaValor stores it trimmed. A write failure lands in
                // the catch and returns "".
                if (valor == null)
                {
                    GravaValor(campo, valorPadrao, nomeArquivoInformado);
                    return valorPadrao;
                }
                if (valor != null && valor.Contains(","))
                {
                    string[] valores = valor.Split(',');
                    valor = valores[valores.Length - 1];
                    return valor;
                }
                else
                    return valor;
            }
            catch (Exception e) { return ""; }
        }

        public static string BuscaUltimoValor(string nomeArquivoConfiguracao)
        {
            try
            {
                nomeArquivoConfiguracao = $"{Util.CaminhoAplicacao()}\\{nomeArquivoConfiguracao.Replace("\\", "")}";

                //Abre o arquivo config
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap { ExeConfigFilename = nomeArquivoConfiguracao };
                System.Configuration.Configuration c = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);


                //Busca o valor
                string chave = c.AppSettings.Settings.AllKeys.Last();
                return c.AppSettings.Settings[chave].Value;
            }
            catch (Exception) { return $"1"; }

        }

        //Retorna a chave buscando pelo valor
        public static string BuscaChavePorValor(string arquivoConfig, string valor)
        {
            try
            {
                arquivoConfig = $"{Util.CaminhoAplicacao()}\\{arquivoConfig.Replace("\\", "")}";

                //Abre o arquivo config
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap { ExeConfigFilename = arquivoConfig };
                System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

                //Busca o valor
                var itemEncontrado = config.AppSettings.Settings.AllKeys.Select(t => new { Key = t, Value = config.AppSettings.Settings[t].Value })
                                              .Where(i => i.Value == valor)
                                              .SingleOrDefault();

                return itemEncontrado?.Key;
            }
            catch (Exception e) { return "0"; }
        }

        public static bool GravaValorapplicationSettings(string nomeProjeto, string nomeCampo, string valorCampo)
        {
            try
            {                
                // nomeProjeto is used as the config file name, and any exception from GravaValor
                // becomes false.
                GravaValor(nomeCampo, valorCampo, nomeProjeto);
                return true;
            }
            catch (Exception) { return false; }
        }
        public static string BuscarValorApplicationSettings(string nomeProjeto, string nomeCampo)
        {
            try
            {                
                // Returns whatever BuscaValor yields, including null for a missing key and "" on
                // its own read errors.
                return BuscaValor(nomeCampo, nomeProjeto);
            }
            catch (Exception) { return null; }
        }
    }
}
