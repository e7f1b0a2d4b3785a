// Stand-in for Spire.Barcode (not served here): the settings and generator the program calls,
// drawing the barcode with ZXing.Net.
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace Spire.Barcode
{
    public enum BarCodeType { EAN13, EAN8 }

    /// <summary>ZXing.Net always writes the EAN check digit.</summary>
    public enum CheckSumMode { Yes }

    public class BarcodeSettings
    {
        public BarCodeType Type { get; set; }
        public string Data { get; set; }
        public CheckSumMode UseChecksum { get; set; }
        public bool ShowTextOnBottom { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public float ImageWidth { get; set; }
        public float ImageHeight { get; set; }
    }

    public class BarCodeGenerator
    {
        readonly BarcodeSettings settings;

        public BarCodeGenerator(BarcodeSettings settings) { this.settings = settings; }

        /// <summary>Draws the barcode of the settings' data at the settings' size (in pixels).</summary>
        public Image GenerateImage()
        {
            var writer = new BarcodeWriter
            {
                Format = FormatOf(settings.Type),
                Options = new EncodingOptions
                {
                    Width = Math.Max(1, (int)settings.ImageWidth),
                    Height = Math.Max(1, (int)settings.ImageHeight),
                    PureBarcode = !settings.ShowTextOnBottom,
                    Margin = 2,
                },
            };
            return writer.Write(settings.Data);
        }

        static BarcodeFormat FormatOf(BarCodeType type)
        {
            return type == BarCodeType.EAN13 ? BarcodeFormat.EAN_13 : BarcodeFormat.EAN_8;
        }
    }
}
