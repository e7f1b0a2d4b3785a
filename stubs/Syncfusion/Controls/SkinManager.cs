// Stand-in for Syncfusion's SkinManager (Syncfusion WinForms is not served here): themes are
// not drawn; the chosen theme name is kept.
namespace Syncfusion.Windows.Forms
{
    public static class SkinManager
    {
        public static string ApplicationVisualTheme { get; set; }
    }
}
