// Stand-in for the Syncfusion.Data enums the screens set (Syncfusion WinForms is not served here).
namespace Syncfusion.Data
{
    public enum SummaryType { DoubleAggregate, CountAggregate }
    public enum NewItemPlaceholderPosition { None, AtBeginning }
    public enum CalculationMode { Default, OnDemandCaptionSummary }
}
