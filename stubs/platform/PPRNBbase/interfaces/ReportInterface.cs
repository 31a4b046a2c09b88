// Stand-in for the platform's report hook: com.quavanex.PPRNBbase.interfaces.ReportInterface (a widget that hands its data to a report).
namespace com.quavanex.PPRNBbase.interfaces
{
    public interface ReportInterface
    {
        // The form of the data, e.g. "array".
        string GetReportDataType();
        string GetReportXMLData();
    }
}
