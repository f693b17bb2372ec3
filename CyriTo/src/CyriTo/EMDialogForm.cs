namespace CyriTo
{
    /// <summary>
    /// 模块的工具对话框(参数设置、导入等)的基类：框架对话框的外观，窗口样式由派生类定
    /// </summary>
    public class EMDialogForm : EMBaseForm
    {
    }
}
