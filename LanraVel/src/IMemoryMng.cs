namespace LanraVel
{
    /// <summary>
    /// 内存回收服务 (MemoryMng implements it).
    /// </summary>
    public interface IMemoryMng
    {
        int AutoReleaseInterval { get; set; }
        int MinWorkingSet { get; set; }
        void StartAutoCollect();
        void CollectToMin();
        void CollectTo(long value);
    }
}
