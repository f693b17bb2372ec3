using System;

namespace SolveZa.FormulaUI
{
    /// <summary>
    /// 公式参数的可序列化形式（与 LorreNor.FormulaPara 对应，按周期各存一个用户值）
    /// </summary>
    [Serializable]
    public struct SerializeFormulaPara
    {
        public string name;
        public double minvalue;
        public double maxvalue;
        public double defvalue;
        public double step;
        public double[] uservalue;
    }

    /// <summary>
    /// 公式的可序列化形式（与 LorreNor.Formula 对应，串以托管字符串保存）
    /// </summary>
    [Serializable]
    public class SerializeFormula
    {
        public int fid;
        public string name;
        public string des;
        public int type;
        public int subtype;
        public int drawtype;
        public string src;
        public string flag;
        public string password;
        public string paramtip;
        public string help;
        public SerializeFormulaPara[] para;
        public int paracount;
        public int ynum;
        public double[] y;
        public int y2num;
        public double[] y2;
    }
}
