namespace LanraVel
{
    class MessageUtil
    {
    }
}
