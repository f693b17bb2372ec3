/*
 * Three enums; in ETempleteType, Default is 0, User 1 and System 2, and GetTemplateData maps only
 * User and System to paths.
 */
namespace ZalroVo.Utility
{
    public enum CustomOperateType
    {
        New,
        NewSon,
        Delete,
        Rename
    }

    public enum ETempleteType
    {
        Default,
        System = 2,
        User = 1
    }

    public enum FolderOperateType
    {
        New,
        Delete,
        Rename,
        ExpandAll,
        CollapseAll,
        Refresh
    }
}
