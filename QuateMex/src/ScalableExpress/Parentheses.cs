/*
 * Marks a left or right round bracket by tagging it as LRP.
 */
namespace ScalableExpress
{
    /// <summary>
    /// 圆括号，左括号或右括号
    /// </summary>
    
    public class Parentheses : Mark
    {
        public Parentheses()
        {
            this.type = MarkType.LRP;
        }
    }
}
