
/*
 * Creates the response object for a header's DataFormat: Report, Reports and Function each get
 * their own response type.
 */
namespace ZenraBex
{
    public static class ResponseFactory
    {
        public static IResponse GetResponse(DataFormat format)
        {
            IResponse res = null;
            switch (format)
            {
                case DataFormat.Report:
                    res = new ReportResponse();
                    break;
                case DataFormat.Reports:
                    res = new ReportsResponse();
                    break;
                case DataFormat.Function:
                    res = new IndicatorResponse();
                    break;
                // Any other format, Text included, gets DefaultResponse.
                default:
                    res = new DefaultResponse();
                    break;
            }
            return res;
        }
    }
}
