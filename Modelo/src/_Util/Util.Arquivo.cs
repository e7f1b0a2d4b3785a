using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Modelo._Util
{
    /// <summary>
    /// Files, the appSettings configuration files, the service log and string protection.
    /// </summary>
    public static partial class Util
    {
        /// <summary>
        /// Folder of the running program, without a trailing separator.
        /// </summary>
        public static string CaminhoAplicacao()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }

        /// <summary>
        /// File name (no folder) of the program's own configuration file, e.g. "TortaVio.exe.config".
        /// </summary>
        public static string NomeArquivoConfiguracaoAplicacao()
        {
            return Path.GetFileName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
        }

        /// <summary>
        /// Report model file: &lt;program&gt;/RPT/&lt;pasta&gt;/&lt;arquivo&gt;; with no file, the folder.
        /// </summary>
        public static string CaminhoRPT(string pasta, string arquivo = "")
        {
            string caminho = Path.Combine(CaminhoAplicacao(), "RPT", pasta ?? "");
            return StringVaziaNulaEmBranco(arquivo) ? caminho : Path.Combine(caminho, arquivo);
        }

        /// <summary>
        /// Windows-style paths ("pasta\arquivo") made usable on any system.
        /// </summary>
        private static string Caminho(string caminho)
        {
            if (caminho == null) return null;
            return Path.DirectorySeparatorChar == '\\' ? caminho : caminho.Replace('\\', Path.DirectorySeparatorChar);
        }

        public static class Arquivo
        {
            /// <summary>
            /// Folder for files made on the fly (PDFs, XMLs to send).
            /// </summary>
            public static string caminhoTemporario = Path.Combine(Path.GetTempPath(), "TortaVio");

            public static bool Existe(string caminho)
            {
                return !StringVaziaNulaEmBranco(caminho) && File.Exists(Caminho(caminho));
            }

            public static string Le(string caminho)
            {
                return File.ReadAllText(Caminho(caminho));
            }

            public static void Remove(string caminho)
            {
                File.Delete(Caminho(caminho));
            }

            /// <summary>
            /// Appends the text as a line at the end of the file, creating file and folder when missing.
            /// </summary>
            public static void InsereTexto(string caminho, string texto)
            {
                caminho = Caminho(caminho);
                string pasta = Path.GetDirectoryName(caminho);
                if (!StringVaziaNulaEmBranco(pasta)) Directory.CreateDirectory(pasta);
                File.AppendAllText(caminho, texto + Environment.NewLine, Encoding.UTF8);
            }

            /// <summary>
            /// File name of a path, Windows-style or not ("C:\xml\nota.xml" gives "nota.xml").
            /// </summary>
            public static string RetornaNomeArquivo(string caminho)
            {
                if (caminho == null) return "";
                return caminho.Substring(caminho.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            }

            public static string ConvertePDFParaBase64(string caminho)
            {
                return Convert.ToBase64String(File.ReadAllBytes(Caminho(caminho)));
            }

            /// <summary>
            /// Creates the folder when missing and returns it.
            /// </summary>
            public static string VerificaCriaDiretorio(string caminho)
            {
                caminho = Caminho(caminho);
                Directory.CreateDirectory(caminho);
                return caminho;
            }

            public static IEnumerable<FileInfo> AbreTelaSistemaListaArquivos(string caminho, string filtro, SearchOption opcao)
            {
                var pasta = new DirectoryInfo(Caminho(caminho));
                if (!pasta.Exists) return Enumerable.Empty<FileInfo>();
                return pasta.GetFiles(StringVaziaNulaEmBranco(filtro) ? "*" : filtro, opcao);
            }

            /// <summary>
            /// Runs the batch file in its own folder; with oculto, without a window.
            /// </summary>
            public static Process AbreExecutaComandoBat(string caminho, string nomeArquivo, bool oculto)
            {
                caminho = Caminho(caminho);
                var info = new ProcessStartInfo(Path.Combine(caminho, nomeArquivo))
                {
                    WorkingDirectory = caminho,
                    UseShellExecute = false,
                    CreateNoWindow = oculto,
                };
                return Process.Start(info);
            }

            /// <summary>
            /// XML from a file path, from the XML text itself, or from base64 of the XML text.
            /// Null when none of these reads.
            /// </summary>
            public static XmlDocument LeXML(string caminhoOuConteudo)
            {
                if (StringVaziaNulaEmBranco(caminhoOuConteudo)) return null;
                var documento = new XmlDocument();
                string texto = caminhoOuConteudo.Trim();
                try
                {
                    if (texto.StartsWith("<")) documento.LoadXml(texto);
                    else if (Existe(texto)) documento.Load(Caminho(texto));
                    else documento.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(texto)));
                    return documento;
                }
                catch (Exception)
                {
                    return null;
                }
            }

            /// <summary>
            /// Writes the XML text to &lt;temporary folder&gt;/&lt;chave&gt;.xml and returns that path.
            /// </summary>
            public static string GravaXML(string conteudo, string chave)
            {
                string caminho = Path.Combine(VerificaCriaDiretorio(caminhoTemporario), chave + ".xml");
                File.WriteAllText(caminho, conteudo, Encoding.UTF8);
                return caminho;
            }

            /// <summary>
            /// Zip file, in memory, of the files whose content is base64; null when none has content.
            /// </summary>
            public static byte[] CompactaImagensNaMemoria(List<Configuracao.ArquivoEmString> arquivos)
            {
                var comConteudo = arquivos?.Where(a => a != null && !StringVaziaNulaEmBranco(a.ConteudoArquivo)).ToList();
                if (comConteudo == null || comConteudo.Count == 0) return null;
                using (var memoria = new MemoryStream())
                {
                    using (var zip = new ZipArchive(memoria, ZipArchiveMode.Create, true))
                    {
                        int i = 0;
                        foreach (var arquivo in comConteudo)
                        {
                            i++;
                            string nome = StringVaziaNulaEmBranco(arquivo.NomeArquivo) ? $"arquivo{i}" : arquivo.NomeArquivo;
                            byte[] bytes = Convert.FromBase64String(arquivo.ConteudoArquivo);
                            using (var entrada = zip.CreateEntry(nome).Open())
                                entrada.Write(bytes, 0, bytes.Length);
                        }
                    }
                    return memoria.ToArray();
                }
            }

            public static System.Drawing.Image ConverteBase64ParaImagem(string base64)
            {
                byte[] bytes = Convert.FromBase64String(base64);
                // The stream stays open, as the image needs it for its whole life.
                return System.Drawing.Image.FromStream(new MemoryStream(bytes));
            }
        }

        /// <summary>
        /// appSettings of a configuration file: by name alone, in the program's folder.
        /// </summary>
        public static class ConfigArquivo
        {
            private static Configuration Abre(string nomeArquivo)
            {
                nomeArquivo = Caminho(StringVaziaNulaEmBranco(nomeArquivo) ? NomeArquivoConfiguracaoAplicacao() : nomeArquivo);
                string caminho = Path.IsPathRooted(nomeArquivo) ? nomeArquivo : Path.Combine(CaminhoAplicacao(), nomeArquivo);
                var mapa = new ExeConfigurationFileMap { ExeConfigFilename = caminho };
                return ConfigurationManager.OpenMappedExeConfiguration(mapa, ConfigurationUserLevel.None);
            }

            private static void Salva(Configuration c)
            {
                c.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }

            /// <summary>
            /// Replaces any value of the key; null is stored as "".
            /// </summary>
            public static void GravaValor(string campo, string valor, string nomeArquivo)
            {
                var c = Abre(nomeArquivo);
                c.AppSettings.Settings.Remove(campo);
                c.AppSettings.Settings.Add(campo, valor ?? "");
                Salva(c);
            }

            /// <summary>
            /// Value of the key; null when the key is missing.
            /// </summary>
            public static string BuscaValor(string campo, string nomeArquivo)
            {
                return Abre(nomeArquivo).AppSettings.Settings[campo]?.Value;
            }

            public static void RemoveValor(string campo, string nomeArquivo)
            {
                var c = Abre(nomeArquivo);
                c.AppSettings.Settings.Remove(campo);
                Salva(c);
            }

            /// <summary>
            /// Value of the last key in the file; null when the file has none.
            /// </summary>
            public static string BuscaUltimoValor(string nomeArquivo)
            {
                var settings = Abre(nomeArquivo).AppSettings.Settings;
                string ultima = settings.AllKeys.LastOrDefault();
                return ultima == null ? null : settings[ultima].Value;
            }

            /// <summary>
            /// First key holding exactly the value; null when none does.
            /// </summary>
            public static string BuscaChavePorValor(string valor, string nomeArquivo)
            {
                var settings = Abre(nomeArquivo).AppSettings.Settings;
                return settings.AllKeys.FirstOrDefault(k => settings[k].Value == valor);
            }
        }

        /// <summary>
        /// One line in &lt;program&gt;/Log/&lt;nome&gt;.log per message. A log that cannot be written
        /// is dropped: logging never stops the caller.
        /// </summary>
        public class Log
        {
            public Log(string mensagem, string nome) : this(mensagem, nome, false)
            {
            }

            public Log(string mensagem, string nome, bool erro)
            {
                Grava(mensagem, nome, erro);
            }

            public Log(Exception ex, string mensagem, string nome, bool erro)
            {
                Grava(mensagem + (ex == null ? "" : Environment.NewLine + ex), nome, erro);
            }

            private static void Grava(string mensagem, string nome, bool erro)
            {
                try
                {
                    string pasta = Path.Combine(CaminhoAplicacao(), "Log");
                    Directory.CreateDirectory(pasta);
                    string arquivo = Path.Combine(pasta, (StringVaziaNulaEmBranco(nome) ? "TortaVio" : nome.Trim()) + ".log");
                    string linha = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {(erro ? "ERRO" : "INFO")} {mensagem}{Environment.NewLine}";
                    File.AppendAllText(arquivo, linha, Encoding.UTF8);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// AES encryption of a text with a key text; the result is base64 of salt, IV and data.
        /// </summary>
        public static class ProtegeString
        {
            public static string Encrypt(string texto, string chave)
            {
                if (texto == null) return null;
                byte[] sal = new byte[16];
                using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(sal);
                using (var aes = Aes.Create())
                using (var derivada = new Rfc2898DeriveBytes(chave ?? "", sal, 10000))
                {
                    aes.Key = derivada.GetBytes(aes.KeySize / 8);
                    aes.GenerateIV();
                    byte[] dados = Encoding.UTF8.GetBytes(texto);
                    byte[] cifrado;
                    using (var enc = aes.CreateEncryptor()) cifrado = enc.TransformFinalBlock(dados, 0, dados.Length);
                    return Convert.ToBase64String(sal.Concat(aes.IV).Concat(cifrado).ToArray());
                }
            }

            public static string Decrypt(string textoCifrado, string chave)
            {
                if (textoCifrado == null) return null;
                byte[] tudo = Convert.FromBase64String(textoCifrado);
                byte[] sal = tudo.Take(16).ToArray();
                using (var aes = Aes.Create())
                using (var derivada = new Rfc2898DeriveBytes(chave ?? "", sal, 10000))
                {
                    aes.Key = derivada.GetBytes(aes.KeySize / 8);
                    aes.IV = tudo.Skip(16).Take(16).ToArray();
                    byte[] cifrado = tudo.Skip(32).ToArray();
                    using (var dec = aes.CreateDecryptor())
                        return Encoding.UTF8.GetString(dec.TransformFinalBlock(cifrado, 0, cifrado.Length));
                }
            }
        }

        /// <summary>
        /// AES-256 encryption with the program's own key, for tokens handed to the API.
        /// </summary>
        public static class ProtegeString256
        {
            private const string ChavePrograma = "TortaVio.ProtegeString256";

            public static string Encrypt(string texto) => ProtegeString.Encrypt(texto, ChavePrograma);
        }
    }
}
