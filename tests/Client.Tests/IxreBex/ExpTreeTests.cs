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

        /// <summary>Condition rows #1, #2 ... of the given data types, as the condition grid keys them.</summary>
        static Dictionary<string, IndexListRecord> Rows(params string[] dataTypes)
        {
            Dictionary<string, IndexListRecord> rows = new Dictionary<string, IndexListRecord>();
            for (int i = 0; i < dataTypes.Length; i++)
            {
                IndexListRecord record = new IndexListRecord { Indicator = new Indicator { IndDataType = dataTypes[i] } };
                record.No = "#" + (i + 1);
                rows.Add(record.No, record);
            }
            return rows;
        }

        /// <summary>Whether a result row with these values of #1, #2 ... meets the validated expression.</summary>
        static bool Matches(ExpTree tree, Dictionary<string, IndexListRecord> rows, params string[] values)
        {
            System.Data.DataTable table = new System.Data.DataTable();
            foreach (string no in rows.Keys) table.Columns.Add(no);
            table.Rows.Add(values);
            return (bool)Client.Tests.CyriTo.CyriToApp.Call(tree, "Matching", table.Rows[0], rows);
        }

        [Fact]
        public void Rows_are_matched_on_a_day_count_and_on_a_negative_value_used_twice()
        {
            // two date conditions (e.g. 上市日期) whose difference in days is compared with a number
            ExpTree tree = new ExpTree();
            Dictionary<string, IndexListRecord> dates = Rows("DATETIME", "DATETIME");
            StringBuilder sb = new StringBuilder();
            Assert.True(tree.Validate(tree.GetMarksNotTolerant("#1 - #2 > 30", sb), sb, dates), sb.ToString());
            Assert.True(Matches(tree, dates, "2024-03-01", "2024-01-01"));
            Assert.False(Matches(tree, dates, "2024-01-15", "2024-01-01"));

            // condition #1 > -5 used twice in the expression: each use is replaced by the same comparison
            tree = new ExpTree();
            Dictionary<string, IndexListRecord> numbers = Rows("DECIMAL");
            sb = new StringBuilder();
            List<Mark> marks = tree.GetMarksNotTolerant("#1 AND #1", sb);
            Assert.True(tree.RepalceAlgebra(ref marks, "#1", "#1>-5"));
            Assert.True(tree.Validate(marks, sb, numbers), sb.ToString());
            Assert.True(Matches(tree, numbers, "0"));
            Assert.False(Matches(tree, numbers, "-6"));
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
