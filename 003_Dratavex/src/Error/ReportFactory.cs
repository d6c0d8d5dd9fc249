/*
 * Builds the error report view as a new MessageViewForm behind the IReport interface.
 */
namespace Dratavex.Error
{
    public static class ReportFactory
    {
        public static IReport CreateReportForm() => new MessageViewForm();
    }
}
