using System.Collections.Generic;
using System.Text;
using IxreBex.Utils;
using QuateMex.Entity;
using Xunit;

namespace Client.Tests.IxreBex
{
    /// <summary>The condition expression ("1 AND 2 ...", conditions replaced by their comparisons) as ExpTree checks it.</summary>
    public class ExpTreeTests
    {
        static bool Check(string expression, out string message)
        {
            ExpTree tree = new ExpTree();
            StringBuilder sb = new StringBuilder();
            List<Mark> marks = tree.GetMarksNotTolerant(expression, sb);
            bool ok = tree.Validate(marks, sb, new Dictionary<string, IndexListRecord>());
            message = sb.ToString();
            return ok;
        }

        [Fact]
        public void Conditions_joined_by_AND_OR_and_brackets_evaluate()
        {
            string message;
            Assert.True(Check("1 > 0 AND 2 < 3", out message));
            Assert.StartsWith("True", message);
            Assert.True(Check("(1 > 2) OR (3 = 3)", out message));
            Assert.StartsWith("True", message);
        }

        [Fact]
        public void A_bad_expression_is_refused_with_its_reason()
        {
            string message;
            Assert.False(Check("1 > 0 AND", out message));
            Assert.Contains("AND 之后没有有效表达式", message);
            Assert.False(Check("(1 > 0", out message));
            Assert.Contains("左括号和右括号数量不同", message);
        }
    }
}
