/*
 * Declares an empty class with no members.
 */
namespace LanraVel
{
    class MessageUtil
    {
    }
}
