// Stand-in for Syncfusion's TextBoxExt (Syncfusion WinForms is not served here): a Windows
// Forms TextBox with the extra settings the screens' designers give it.
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Syncfusion.Windows.Forms.Tools
{
    public class TextBoxExt : TextBox, ISupportInitialize
    {
        public Size BeforeTouchSize { get; set; }
        public int CornerRadius { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
