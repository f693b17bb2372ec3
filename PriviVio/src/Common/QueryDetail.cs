/*
 * Opens a new DetailForm and has it query details for the given pair.
 */
namespace PriviVio.Common
{
    public static class QueryDetail
    {
        public static void ShowDetailForm(string baogaoqi,string indexcode)
        {
            var view = new DetailForm();
            view.QueryDetailInfo(baogaoqi, indexcode);
        }
    }
}
