using System.Text;

namespace TortaVio._Util
{
    public class PixGenerator
    {
        public static string GerarPayloadPix(string chave, string nome, string cidade, string valor, string descricao)
        {
            var gui = "br.gov.bcb.pix";
            // O comprimento conta os BYTES em UTF-8, com dois dígitos (D2) para a estrutura TLV.
            var merchant = "00" + Tam(gui) + gui +    // Merchant info
                           "01" + Tam(chave) + chave;

            var merchantData = "26" + Tam(merchant) + merchant;
            var description = "05" + Tam(descricao) + descricao;
            var additional = "62" + Tam(description) + description;

            // Fixed fields carry their own tag and length, e.g. "5303986" is tag 53, length 03,
            // value 986.
            var payload = "000201" +        // Payload Format Indicator
                          merchantData +
                          "52040000" +      // MCC
                          "5303986" +       // Moeda
                          "54" + Tam(valor) + valor + // Valor
                          "5802BR" +        // País
                          "59" + Tam(nome) + nome + // Nome
                          "60" + Tam(cidade) + cidade + // Cidade
                          additional +
                          "6304";           // CRC ID

            // The CRC covers everything up to and including "6304", so the checksum must be
            // appended last and nothing may follow it.
            var crc = CalcularCRC(payload);
            return payload + crc;
        }

        public static string Tam(string s)
        {
            // D2 only pads, so a field over 99 bytes gives three digits and shifts every later
            // tag; an empty value gives "00".
            return Encoding.UTF8.GetByteCount(s).ToString("D2");
        }

        public static string CalcularCRC(string payload)
        {
            ushort polynomial = 0x1021;
            ushort result = 0xFFFF;

            // Usa os BYTES (UTF-8) para o cálculo,
            // pois esta é a representação que será transmitida.
            byte[] bytes = Encoding.UTF8.GetBytes(payload);
            foreach (byte b in bytes)
            {
                // CRC-16 with polynomial 0x1021, start 0xFFFF, most significant bit first and no
                // final XOR.
                result ^= (ushort)(b << 8);
                for (int i = 0; i < 8; i++)
                {
                    if ((result & 0x8000) != 0)
                        result = (ushort)((result << 1) ^ polynomial);
                    else
                        result <<= 1;
                }
            }

            // Always four uppercase hex digits, e.g. 0x0A3F becomes "0A3F", matching the four-byte
            // length declared in "6304".
            return result.ToString("X4");
        }
        
        public static void GerarQrCode(string payload, string outputPath)
        {
            QRCoder.QRCodeGenerator qrGenerator = new();
            QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(payload, QRCoder.QRCodeGenerator.ECCLevel.M);
            QRCoder.QRCode qrCode = new(qrCodeData);
            // Ten pixels per module; the bitmap is disposed after saving.
            using var bitmap = qrCode.GetGraphic(10);
            bitmap.Save(outputPath);
        }

        /// <summary>
        /// Gera a imagem do QR Code do PIX e retorna o objeto Image.
        /// </summary>
        public static System.Drawing.Image GerarQrCodeImage(string payload)
        {
            QRCoder.QRCodeGenerator qrGenerator = new();
            // O nível de correção de erro (ECC) M é comum para uso prático.
            QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(payload, QRCoder.QRCodeGenerator.ECCLevel.M);

            QRCoder.QRCode qrCode = new(qrCodeData);

            // O retorno do GetGraphic() é um Bitmap. Para garantir que o objeto
            // retornado como Image seja persistente e não dependa do Bitmap temporário, 
            // fazemos o 'clone' antes de retornar (melhor prática).
            System.Drawing.Bitmap originalBitmap = qrCode.GetGraphic(10);

            // Cria um Bitmap de cópia. Esta cópia será o objeto Image de retorno.
            return new System.Drawing.Bitmap(originalBitmap);
        }
    }
}
