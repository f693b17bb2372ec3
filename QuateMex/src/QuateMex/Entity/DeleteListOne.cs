/*
 * Delegate type taking a single IndexListRecord and returning nothing.
 */
namespace QuateMex.Entity
{
    public delegate void DeleteListOne(IndexListRecord glr);

}
