// Stand-in for FastReport's layout objects (a report renderer, not served here and not rebuilt):
// plain holders for the settings the code reads and writes on a layout's objects.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Data;

namespace FastReport
{
    public abstract class Base
    {
        static int uniqueCounter;

        protected Base() { ChildObjects = new ObjectCollection(); }

        public string Name { get; set; }
        public Base Parent { get; private set; }
        public ObjectCollection ChildObjects { get; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public bool Visible { get; set; } = true;
        public int ZOrder { get; set; }

        public void AddChild(Base child)
        {
            if (child == null) return;
            child.Parent?.ChildObjects.Remove(child);
            child.Parent = this;
            ChildObjects.Add(child);
        }

        /// <summary>Takes the object out of its parent.</summary>
        public void Delete()
        {
            Parent?.ChildObjects.Remove(this);
            Parent = null;
        }

        public void CreateUniqueName()
        {
            // Names are the class name plus one static counter shared by every object in the
            // process, so after TextObject3 the next DataBand gets DataBand4; FastReport instead
            // numbers an object's short base name within its own report.
            Name = GetType().Name + (++uniqueCounter);
        }
    }

    public class ObjectCollection : Collection<Base>
    {
    }

    /// <summary>An object of a layout that the stand-in has no class for.</summary>
    public class LayoutObject : Base
    {
        internal LayoutObject(string typeName) { TypeName = typeName; }
        internal string TypeName { get; }
    }

    public class ReportComponentBase : Base
    {
        public string Style { get; set; }
        public Border Border { get; set; } = new Border();
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool GrowToBottom { get; set; }
    }

    public class ReportPage : Base
    {
        public bool PrintOnPreviousPage { get; set; }
        public Watermark Watermark { get; } = new Watermark();
        public float PaperWidth { get; set; } = 210;
    }

    public class Watermark
    {
        public bool Enabled { get; set; }
        public string Text { get; set; }
        public Font Font { get; set; }
    }

    /// <summary>
    /// Border holds no lines, colour or width here, unlike FastReport's Border, which carries them.
    /// </summary>
    public class Border
    {
    }

    public class TextObject : ReportComponentBase
    {
        public string Text { get; set; }
        public Padding Padding { get; set; }
        public bool AutoWidth { get; set; }
        public HorzAlign HorzAlign { get; set; }
        public VertAlign VertAlign { get; set; }
        public string NullValue { get; set; }
        public TextRenderType TextRenderType { get; set; }
        public StringTrimming Trimming { get; set; }
        public bool WordWrap { get; set; } = true;
        public Format.FormatBase Format { get; set; }
        public Collection<Format.FormatBase> Formats { get; } = new Collection<Format.FormatBase>();
    }

    public class PictureObject : ReportComponentBase
    {
        public Image Image { get; set; }
        public string DataColumn { get; set; }
        public Padding Padding { get; set; }
        public ImageAlign ImageAlign { get; set; }
    }

    public class ContainerObject : ReportComponentBase
    {
    }

    public class BandBase : ReportComponentBase
    {
    }

    public class DataBand : BandBase
    {
        public DataSourceBase DataSource { get; set; }
        public Collection<Sort> Sort { get; } = new Collection<Sort>();
    }

    public class DataHeaderBand : BandBase
    {
    }

    public class GroupHeaderBand : BandBase
    {
        public string Condition { get; set; }
    }

    public class ChildBand : BandBase
    {
    }

    public class Sort
    {
        public Sort(string expression) { Expression = expression; }
        public string Expression { get; }
    }

    public enum HorzAlign { Left, Center, Right }
    public enum VertAlign { Top, Center }
    public enum TextRenderType { Default, HtmlTags }
    public enum ImageAlign { None, Center_Center }
}

namespace FastReport.Table
{
    public class TableObject : ReportComponentBase
    {
    }

    public class TableColumn : Base
    {
    }

    public class TableRow : Base
    {
        public bool AutoSize { get; set; }
    }

    public class TableCell : TextObject
    {
    }
}

namespace FastReport.Format
{
    public abstract class FormatBase
    {
    }

    public class NumberFormat : FormatBase
    {
        public bool UseLocale { get; set; } = true;
        public int DecimalDigits { get; set; } = 2;
        public string DecimalSeparator { get; set; }
        public string GroupSeparator { get; set; }
    }

    public class DateFormat : FormatBase
    {
        public string FormatValue(object value) => value is DateTime d ? d.ToString("d") : value?.ToString() ?? "";
    }
}
