/*
 * Base for interpreters that evaluate one located function or sub-expression. Interpret keeps the
 * parser so subclasses can reach its function manager, then replaces the parser context's
 * ExpressionText with whatever Excute returns.
 */
using QuateMex.ExpressionParser.Entity;
namespace QuateMex.ExpressionParser.Expression
{ /// 表达式树抽象类

    public abstract partial class AbstractExpression
    {
        protected ExpressionParse _expressionParse;

        public virtual void Interpret(ExpressionParse expressionParse, FunctionProperty functionProperty)
        {
            this._expressionParse = expressionParse;
            ExpressionContext expressionContext = _expressionParse.ExpressionContext;
            expressionContext.ExpressionText = this.Excute(functionProperty);
        }

        public abstract string Excute(FunctionProperty functionProperty);
        protected abstract void ExcuteFunction(FunctionProperty functionProperty);
    }
}
