/*
 * Holds the path of a patch archive together with the Zip object used with it; each instance
 * starts with its own Zip.
 */
using RalraTo;
public class OffLineUpdate
{
    /// <summary>
    /// 补丁压缩包地址
    /// </summary>
    private string zipPath;

    public string ZipPath
    {
        get { return zipPath; }
        set { zipPath = value; }
    }
    /// <summary>
    /// 压缩方式
    /// </summary>
    public RalraTo.Zip Zip
    {
        get { return zip; }
        set { zip = value; }
    }
    private RalraTo.Zip zip = new Zip();
}
