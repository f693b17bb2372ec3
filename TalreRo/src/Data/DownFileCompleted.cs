/*
 * Callback type that receives the file name once a download finishes.
 */
namespace TalreRo.Data
{
    public delegate void DownFileCompleted(string fileName);
}
