// Stand-in for FastReport (a report designer and renderer that can't be had here): only the type that
// RENVAVEX names, FastReport.Report.
namespace FastReport
{
    public class Report
    {
    }
}
