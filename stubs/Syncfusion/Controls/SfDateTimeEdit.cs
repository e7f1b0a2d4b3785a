// Stand-in for Syncfusion's SfDateTimeEdit (Syncfusion WinForms is not served here): a
// Windows Forms DateTimePicker whose Value may be empty and whose Format is a pattern text.
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Syncfusion.WinForms.Input.Enums;

namespace Syncfusion.WinForms.Input
{
    public class SfDateTimeEdit : DateTimePicker, ISupportInitialize
    {
        string pattern = "dd/MM/yyyy";
        bool empty;

        public SfDateTimeEdit()
        {
            base.Format = DateTimePickerFormat.Custom;
            CustomFormat = pattern;
        }

        public new DateTime? Value
        {
            get => empty ? (DateTime?)null : base.Value;
            set
            {
                empty = value == null;
                if (value != null) base.Value = Clamp(value.Value);
                CustomFormat = empty ? " " : pattern;
            }
        }

        public new string Format
        {
            get => pattern;
            set { pattern = string.IsNullOrEmpty(value) ? "dd/MM/yyyy" : value; CustomFormat = empty ? " " : pattern; }
        }

        /// <summary>The value as the control shows it, empty when it has none.</summary>
        public string DateTimeText => empty ? "" : base.Value.ToString(pattern);

        /// <summary>
        /// DateTimeEditingMode, DateTimePattern, DateTimeIcon, ShowDropDown and ToolTipText are
        /// only stored; Format alone decides the shown text, whereas in the library DateTimePattern
        /// also picks the pattern and ShowDropDown hides the drop-down button.
        /// </summary>
        public DateTimeEditingMode DateTimeEditingMode { get; set; }
        public DateTimePattern DateTimePattern { get; set; }
        public Image DateTimeIcon { get; set; }
        public bool ShowDropDown { get; set; } = true;
        public string ToolTipText { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        static DateTime Clamp(DateTime value)
        {
            if (value < DateTimePicker.MinimumDateTime) return DateTimePicker.MinimumDateTime;
            if (value > DateTimePicker.MaximumDateTime) return DateTimePicker.MaximumDateTime;
            return value;
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            empty = false;
            CustomFormat = pattern;
            base.OnValueChanged(eventargs);
        }
    }
}

namespace Syncfusion.WinForms.Input.Enums
{
    public enum DateTimeEditingMode { Default, Mask }
    public enum DateTimePattern { ShortDate, Custom }
}
