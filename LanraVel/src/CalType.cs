namespace LanraVel
{
    /// <summary>
    /// 计算方式。Normal and Simple name the plain computation, Lnarith and LOG the logarithmic one.
    /// </summary>
    public enum CalType
    {
        Normal = 0,
        Simple = 0,
        Lnarith = 1,
        LOG = 1,
        ELIMINATION_BONUS = 2,
        eliminatePreOne = 3,
        P2PAsoc = 4,
        Monthly = 5,
        劣质A_ROIC = 6,
    }
}
