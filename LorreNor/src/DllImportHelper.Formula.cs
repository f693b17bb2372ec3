using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace LorreNor
{
    /// <summary>指标线类型</summary>
    public enum FORMULA_LINETYPE
    {
        LINETYPE_LINE = 0,
        LINETYPE_DOTLINE = 1,
        LINETYPE_STICK = 2,
        LINETYPE_MACD = 3,
        LINETYPE_3D = 4,
    }

    /// <summary>公式参数（按周期各存一个用户值）</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct FormulaPara
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string name;
        public double minvalue;
        public double maxvalue;
        public double defvalue;
        public double step;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public double[] uservalue;
    }

    /// <summary>公式（src/flag/password/paramtip/help 为 ANSI 串指针，para 指向 FormulaPara 数组）</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct Formula
    {
        public int fid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string des;
        public int type;
        public int subtype;
        public int drawtype;
        public IntPtr src;
        public IntPtr flag;
        public IntPtr password;
        public IntPtr paramtip;
        public IntPtr help;
        public IntPtr para;
        public int paracount;
        public int ynum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public double[] y;
        public int y2num;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public double[] y2;
    }

    /// <summary>输出线描述</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FM_OUTPUT_DESC
    {
        public FORMULA_LINETYPE linetype;
        public uint clr;
    }

    /// <summary>一条输出线：name 为 Unicode 串指针，normaloutput 指向 nLen 个 double</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FM_FORMULA_OUTPUT
    {
        public IntPtr name;
        public IntPtr normaloutput;
        public FM_OUTPUT_DESC dec;
    }

    /// <summary>公式计算结果：fmOutput 指向 nOutputCount 个 FM_FORMULA_OUTPUT，每条 nLen 个值</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FmFormulaOutput
    {
        public IntPtr fmOutput;
        public int nOutputCount;
        public int nLen;
    }

    /// <summary>
    /// 公式库与公式计算。系统公式内置（[S]），用户公式（[U]）和系统公式改过的参数存 UserPath/Formula/UserFormula.xml。
    /// 计算取内核中已存的 K 线，无值的点为 NaN。
    /// </summary>
    public static partial class DllImportHelper
    {
        /// <summary>技术指标公式类型</summary>
        public const int FormulaTypeTechnique = 1;

        private class FormulaRecord
        {
            public int Fid;
            public string Name;
            public string Des;
            public int Type;
            public int SubType;
            public int DrawType;
            public string Src;
            public string Flag;
            public string Password = string.Empty;
            public string ParamTip = string.Empty;
            public string Help = string.Empty;
            public List<FormulaPara> Paras = new List<FormulaPara>();
            public double[] Y = new double[10];
            public int YNum;
            public double[] Y2 = new double[4];
            public int Y2Num;
        }

        private static readonly object _formulaSync = new object();
        private static List<FormulaRecord> _formulas;
        private static readonly Dictionary<int, FormulaRecord> _readingRoom = new Dictionary<int, FormulaRecord>();
        private static readonly Dictionary<IntPtr, List<IntPtr>> _outputBlocks = new Dictionary<IntPtr, List<IntPtr>>();
        private static readonly Dictionary<int, List<IntPtr>> _formulaBlocks = new Dictionary<int, List<IntPtr>>();

        /// <summary>用户公式文件</summary>
        public static string UserFormulaFile
        {
            get { return Path.Combine(PathUtilities.UserPath + "Formula", "UserFormula.xml"); }
        }

        private static FormulaPara Para(string name, double min, double max, double def)
        {
            FormulaPara p = new FormulaPara();
            p.name = name;
            p.minvalue = min;
            p.maxvalue = max;
            p.defvalue = def;
            p.step = 1;
            p.uservalue = new double[16];
            for (int i = 0; i < p.uservalue.Length; i++)
            {
                p.uservalue[i] = def;
            }
            return p;
        }

        private static FormulaRecord SystemFormula(int fid, string name, string des, string src, params FormulaPara[] paras)
        {
            FormulaRecord r = new FormulaRecord();
            r.Fid = fid;
            r.Name = name;
            r.Des = des;
            r.Type = FormulaTypeTechnique;
            r.Src = src;
            r.Flag = "[S]";
            r.Paras.AddRange(paras);
            // 参数提示：每个参数一行 "#序号名称"（KLineBase.GetParaDataBy 按此格式取名称，FormSetPara 显示）
            for (int i = 0; i < paras.Length; i++)
            {
                r.ParamTip += "#" + (i + 1) + paras[i].name + "\r\n";
            }
            return r;
        }

        private static List<FormulaRecord> Formulas
        {
            get
            {
                if (_formulas == null)
                {
                    _formulas = new List<FormulaRecord>();
                    _formulas.Add(SystemFormula(1, "MA", "均线", "MA1:MA(CLOSE,P1);MA2:MA(CLOSE,P2);MA3:MA(CLOSE,P3);MA4:MA(CLOSE,P4);",
                        Para("P1", 1, 250, 5), Para("P2", 1, 250, 10), Para("P3", 1, 250, 20), Para("P4", 1, 250, 60)));
                    _formulas[0].DrawType = 1; // MA 画在主图上（主图叠加）
                    _formulas.Add(SystemFormula(2, "VOL", "成交量", "VOLUME:VOL,VOLSTICK;MAVOL1:MA(VOLUME,M1);MAVOL2:MA(VOLUME,M2);",
                        Para("M1", 1, 250, 5), Para("M2", 1, 250, 10)));
                    _formulas.Add(SystemFormula(3, "MACD", "平滑异同平均", "DIF:EMA(CLOSE,SHORT)-EMA(CLOSE,LONG);DEA:EMA(DIF,MID);MACD:(DIF-DEA)*2,COLORSTICK;",
                        Para("SHORT", 2, 200, 12), Para("LONG", 2, 200, 26), Para("MID", 2, 200, 9)));
                    _formulas.Add(SystemFormula(4, "KDJ", "随机指标", "RSV:=(CLOSE-LLV(LOW,N))/(HHV(HIGH,N)-LLV(LOW,N))*100;K:SMA(RSV,M1,1);D:SMA(K,M2,1);J:3*K-2*D;",
                        Para("N", 1, 100, 9), Para("M1", 2, 100, 3), Para("M2", 2, 100, 3)));
                    foreach (FormulaRecord r in LoadUserFormulas())
                    {
                        // 文件中的系统公式只取其参数（源码仍用内置的），不另加
                        FormulaRecord s = _formulas.Find(x => x.Fid == r.Fid && x.Flag == "[S]");
                        if (s != null) s.Paras = r.Paras; else _formulas.Add(r);
                    }
                }
                return _formulas;
            }
        }

        #region 用户公式文件
        private static List<FormulaRecord> LoadUserFormulas()
        {
            List<FormulaRecord> list = new List<FormulaRecord>();
            if (!File.Exists(UserFormulaFile))
            {
                return list;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(UserFormulaFile);
                foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("Formula"))
                {
                    list.Add(ReadRecord(e));
                }
            }
            catch (XmlException ex)
            {
                LogUtilities.LogMessage("用户公式文件错误: " + ex.Message);
            }
            return list;
        }

        private static FormulaRecord ReadRecord(XmlElement e)
        {
            FormulaRecord r = new FormulaRecord();
            r.Fid = int.Parse(e.GetAttribute("fid"), CultureInfo.InvariantCulture);
            r.Name = e.GetAttribute("name");
            r.Des = e.GetAttribute("des");
            r.Type = int.Parse(e.GetAttribute("type"), CultureInfo.InvariantCulture);
            int.TryParse(e.GetAttribute("subtype"), out r.SubType);
            int.TryParse(e.GetAttribute("drawtype"), out r.DrawType);
            r.Flag = "[U]";
            r.Password = e.GetAttribute("password");
            r.ParamTip = e.GetAttribute("paramtip");
            r.Help = e.GetAttribute("help");
            XmlElement src = e["Src"];
            r.Src = src == null ? string.Empty : src.InnerText;
            foreach (XmlElement p in e.GetElementsByTagName("Para"))
            {
                FormulaPara para = Para(p.GetAttribute("name"),
                    double.Parse(p.GetAttribute("min"), CultureInfo.InvariantCulture),
                    double.Parse(p.GetAttribute("max"), CultureInfo.InvariantCulture),
                    double.Parse(p.GetAttribute("def"), CultureInfo.InvariantCulture));
                // 各周期的用户值（旧文件没有时取默认值）
                if (p.HasAttribute("user"))
                {
                    para.uservalue = Array.ConvertAll(p.GetAttribute("user").Split(','), v => double.Parse(v, CultureInfo.InvariantCulture));
                }
                r.Paras.Add(para);
            }
            return r;
        }

        private static XmlElement WriteRecord(XmlDocument doc, FormulaRecord r)
        {
            XmlElement e = doc.CreateElement("Formula");
            e.SetAttribute("fid", r.Fid.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("name", r.Name);
            e.SetAttribute("des", r.Des ?? string.Empty);
            e.SetAttribute("type", r.Type.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("subtype", r.SubType.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("drawtype", r.DrawType.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("password", r.Password ?? string.Empty);
            e.SetAttribute("paramtip", r.ParamTip ?? string.Empty);
            e.SetAttribute("help", r.Help ?? string.Empty);
            XmlElement src = doc.CreateElement("Src");
            src.InnerText = r.Src ?? string.Empty;
            e.AppendChild(src);
            foreach (FormulaPara p in r.Paras)
            {
                XmlElement pe = doc.CreateElement("Para");
                pe.SetAttribute("name", p.name);
                pe.SetAttribute("min", p.minvalue.ToString(CultureInfo.InvariantCulture));
                pe.SetAttribute("max", p.maxvalue.ToString(CultureInfo.InvariantCulture));
                pe.SetAttribute("def", p.defvalue.ToString(CultureInfo.InvariantCulture));
                pe.SetAttribute("user", string.Join(",", Array.ConvertAll(p.uservalue, v => v.ToString(CultureInfo.InvariantCulture))));
                e.AppendChild(pe);
            }
            return e;
        }

        private static void SaveUserFormulas(string file, IEnumerable<FormulaRecord> records)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("Formulas");
            doc.AppendChild(root);
            // 用户公式文件也存系统公式（只为其参数的用户值）
            foreach (FormulaRecord r in records)
            {
                root.AppendChild(WriteRecord(doc, r));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            doc.Save(file);
        }
        #endregion

        #region 公式库
        private static void FillStruct(FormulaRecord r, ref Formula f)
        {
            List<IntPtr> blocks;
            if (_formulaBlocks.TryGetValue(r.Fid, out blocks))
            {
                foreach (IntPtr p in blocks)
                {
                    Marshal.FreeHGlobal(p);
                }
            }
            blocks = new List<IntPtr>();
            _formulaBlocks[r.Fid] = blocks;
            f.fid = r.Fid;
            f.name = r.Name;
            f.des = r.Des;
            f.type = r.Type;
            f.subtype = r.SubType;
            f.drawtype = r.DrawType;
            f.src = Ansi(r.Src, blocks);
            f.flag = Ansi(r.Flag, blocks);
            f.password = Ansi(r.Password, blocks);
            f.paramtip = Ansi(r.ParamTip, blocks);
            f.help = Ansi(r.Help, blocks);
            int size = Marshal.SizeOf(typeof(FormulaPara));
            f.para = Marshal.AllocHGlobal(Math.Max(1, size * r.Paras.Count));
            blocks.Add(f.para);
            for (int i = 0; i < r.Paras.Count; i++)
            {
                Marshal.StructureToPtr(r.Paras[i], new IntPtr(f.para.ToInt64() + i * size), false);
            }
            f.paracount = r.Paras.Count;
            f.y = (double[])r.Y.Clone();
            f.ynum = r.YNum;
            f.y2 = (double[])r.Y2.Clone();
            f.y2num = r.Y2Num;
        }

        private static IntPtr Ansi(string s, List<IntPtr> blocks)
        {
            IntPtr p = Marshal.StringToHGlobalAnsi(s ?? string.Empty);
            blocks.Add(p);
            return p;
        }

        private static FormulaRecord FromStruct(ref Formula f)
        {
            FormulaRecord r = new FormulaRecord();
            r.Fid = f.fid;
            r.Name = f.name;
            r.Des = f.des;
            r.Type = f.type;
            r.SubType = f.subtype;
            r.DrawType = f.drawtype;
            r.Src = f.src == IntPtr.Zero ? string.Empty : Marshal.PtrToStringAnsi(f.src);
            r.Flag = f.flag == IntPtr.Zero ? "[U]" : Marshal.PtrToStringAnsi(f.flag);
            r.Password = f.password == IntPtr.Zero ? string.Empty : Marshal.PtrToStringAnsi(f.password);
            r.ParamTip = f.paramtip == IntPtr.Zero ? string.Empty : Marshal.PtrToStringAnsi(f.paramtip);
            r.Help = f.help == IntPtr.Zero ? string.Empty : Marshal.PtrToStringAnsi(f.help);
            r.Paras.AddRange(ConvertToArray<FormulaPara>(f.para, f.paracount));
            if (f.y != null) Array.Copy(f.y, r.Y, Math.Min(f.y.Length, r.Y.Length));
            r.YNum = f.ynum;
            if (f.y2 != null) Array.Copy(f.y2, r.Y2, Math.Min(f.y2.Length, r.Y2.Length));
            r.Y2Num = f.y2num;
            return r;
        }

        private static FormulaRecord FindFormula(int type, string name)
        {
            FormulaRecord any = null;
            foreach (FormulaRecord r in Formulas)
            {
                if (string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    if (r.Type == type)
                    {
                        return r;
                    }
                    any = any ?? r;
                }
            }
            return any;
        }

        /// <summary>公式个数</summary>
        public static int GetDbFormulaCount()
        {
            lock (_formulaSync)
            {
                return Formulas.Count;
            }
        }

        /// <summary>第 index 个公式</summary>
        public static bool GetDbFormula(int index, ref Formula f)
        {
            lock (_formulaSync)
            {
                if (index < 0 || index >= Formulas.Count)
                {
                    return false;
                }
                FillStruct(Formulas[index], ref f);
                return true;
            }
        }

        /// <summary>按类型和名称取公式（类型不符时取同名的其他类型）；阅览室里改过参数的优先</summary>
        public static bool GetDbFormulaByName(int type, string name, ref Formula f)
        {
            lock (_formulaSync)
            {
                FormulaRecord r = FindFormula(type, name);
                if (r == null)
                {
                    return false;
                }
                FormulaRecord reading;
                FillStruct(_readingRoom.TryGetValue(r.Fid, out reading) ? reading : r, ref f);
                return true;
            }
        }

        /// <summary>存入阅览室（只影响本次运行的计算参数）</summary>
        public static void SaveFormula(ref Formula f)
        {
            lock (_formulaSync)
            {
                _readingRoom[f.fid] = FromStruct(ref f);
            }
        }

        /// <summary>
        /// 存入公式库：fid 为 -1 时新增（同名同类型的用户公式覆盖），否则按 fid 替换；
        /// 源码不能通过检查、名称为空或改写系统公式源码时返回 false。写回文件（系统公式只存参数）。
        /// </summary>
        public static bool SaveFormulaToDB(ref Formula f)
        {
            lock (_formulaSync)
            {
                FormulaRecord r = FromStruct(ref f);
                if (string.IsNullOrEmpty(r.Name))
                {
                    return false;
                }
                // 加密公式的源码已由编辑器在加密前检查过，这里只检查明文源码
                TestFormulaResult test = string.IsNullOrEmpty(r.Password) ? Test(r.Src, r.Paras) : new TestFormulaResult { result = true };
                if (!test.result)
                {
                    LogUtilities.LogMessage("公式检查未通过: " + test.message);
                    return false;
                }
                int index = -1;
                for (int i = 0; i < Formulas.Count; i++)
                {
                    if ((r.Fid >= 0 && Formulas[i].Fid == r.Fid) ||
                        (r.Fid < 0 && Formulas[i].Type == r.Type && string.Equals(Formulas[i].Name, r.Name, StringComparison.OrdinalIgnoreCase)))
                    {
                        index = i;
                        break;
                    }
                }
                if (index >= 0)
                {
                    FormulaRecord old = Formulas[index];
                    if (old.Flag == "[S]")
                    {
                        if (old.Src != r.Src)
                        {
                            return false;
                        }
                        old.Paras = r.Paras;
                        _readingRoom.Remove(old.Fid);
                        f.fid = old.Fid;
                        SaveUserFormulas(UserFormulaFile, Formulas);
                        return true;
                    }
                    r.Fid = old.Fid;
                    r.Flag = "[U]";
                    Formulas[index] = r;
                }
                else
                {
                    int max = 0;
                    foreach (FormulaRecord x in Formulas)
                    {
                        max = Math.Max(max, x.Fid);
                    }
                    r.Fid = Math.Max(max + 1, 1000);
                    r.Flag = "[U]";
                    Formulas.Add(r);
                }
                _readingRoom.Remove(r.Fid);
                f.fid = r.Fid;
                SaveUserFormulas(UserFormulaFile, Formulas);
                return true;
            }
        }

        /// <summary>删除用户公式（系统公式不能删）</summary>
        public static bool DeleteFormulaFromDB(int fid)
        {
            lock (_formulaSync)
            {
                int removed = Formulas.RemoveAll(r => r.Fid == fid && r.Flag == "[U]");
                if (removed > 0)
                {
                    _readingRoom.Remove(fid);
                    SaveUserFormulas(UserFormulaFile, Formulas);
                }
                return removed > 0;
            }
        }

        /// <summary>导出一个公式到文件</summary>
        public static bool ExportFormula(ref Formula f, string fileName, string password)
        {
            FormulaRecord r = FromStruct(ref f);
            if (!string.IsNullOrEmpty(password))
            {
                r.Password = password;
            }
            r.Flag = "[U]";
            SaveUserFormulas(fileName, new[] { r });
            return true;
        }

        /// <summary>从文件导入公式（作为用户公式，通不过检查的不导入并说明原因）</summary>
        public static bool ImportFormula(string fileName, ref string errInfo)
        {
            List<FormulaRecord> imported = new List<FormulaRecord>();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("Formula"))
                {
                    imported.Add(ReadRecord(e));
                }
            }
            catch (Exception ex)
            {
                errInfo = "公式文件不能读取: " + ex.Message;
                return false;
            }
            if (imported.Count == 0)
            {
                errInfo = "文件中没有公式";
                return false;
            }
            foreach (FormulaRecord r in imported)
            {
                Formula f = new Formula();
                lock (_formulaSync)
                {
                    FillStruct(r, ref f);
                }
                f.fid = -1;
                if (!SaveFormulaToDB(ref f))
                {
                    errInfo = "公式 " + r.Name + " 不能导入";
                    return false;
                }
            }
            return true;
        }

        /// <summary>检查公式源码（参数只用名称）</summary>
        public static void TestFormula(int type, string src, int srcLen, string[] paraNames, int paraCount, ref TestFormulaResult result)
        {
            List<FormulaPara> paras = new List<FormulaPara>();
            for (int i = 0; i < paraCount && paraNames != null && i < paraNames.Length; i++)
            {
                paras.Add(Para(paraNames[i], 0, 0, 1));
            }
            string code = src == null ? string.Empty : src.Substring(0, Math.Min(src.Length, Math.Max(0, srcLen)));
            result = Test(code, paras);
        }

        private static TestFormulaResult Test(string src, List<FormulaPara> paras)
        {
            TestFormulaResult result = new TestFormulaResult();
            Dictionary<string, double> values = new Dictionary<string, double>();
            foreach (FormulaPara p in paras)
            {
                values[p.name] = p.defvalue;
            }
            try
            {
                List<FormulaEngine.OutputLine> lines = new FormulaEngine(new OneKLineDataRec[0], values).Run(src);
                result.result = lines.Count > 0;
                result.message = lines.Count > 0 ? string.Empty : "公式没有输出";
            }
            catch (FormatException ex)
            {
                result.result = false;
                result.message = ex.Message;
            }
            return result;
        }
        #endregion

        #region 计算
        /// <summary>参数的用户值按 KLINEPERIOD 存放（K 线的改参数按 KLineContainer.IndexCycle 写入），K 线周期按名称对应</summary>
        private static int CycleIndex(KLineCycle cycle)
        {
            switch (cycle)
            {
                case KLineCycle.CycleMint1: return (int)KLINEPERIOD.PERIOD_1MIN;
                case KLineCycle.CycleMint5: return (int)KLINEPERIOD.PERIOD_5MIN;
                case KLineCycle.CycleMint15: return (int)KLINEPERIOD.PERIOD_15MIN;
                case KLineCycle.CycleMint30: return (int)KLINEPERIOD.PERIOD_30MIN;
                case KLineCycle.CycleMint60: return (int)KLINEPERIOD.PERIOD_60MIN;
                case KLineCycle.CycleMint120: return (int)KLINEPERIOD.PERIOD_120MIN;
                case KLineCycle.CycleWeek: return (int)KLINEPERIOD.PERIOD_WEEK;
                case KLineCycle.CycleMonth: return (int)KLINEPERIOD.PERIOD_MONTH;
                case KLineCycle.CycleSeason: return (int)KLINEPERIOD.PERIOD_SEASON;
                case KLineCycle.CycleYear: return (int)KLINEPERIOD.PERIOD_YEAR;
                default: return (int)KLINEPERIOD.PERIOD_DAY;
            }
        }

        /// <summary>
        /// 用已存的 K 线计算公式（参数取本周期的用户值）；没有公式或 K 线时输出为空。
        /// 结果在非托管内存中，用完调用 FreeFormulaOutput。
        /// </summary>
        public static void ExecuteFormula(int type, string name, int code, KLineCycle cycle, IsDivideRightType divide, ref FmFormulaOutput output)
        {
            output = new FmFormulaOutput();
            FormulaRecord r;
            lock (_formulaSync)
            {
                r = FindFormula(type, name);
                FormulaRecord reading;
                if (r != null && _readingRoom.TryGetValue(r.Fid, out reading))
                {
                    r = reading;
                }
            }
            if (r == null)
            {
                LogUtilities.LogMessage("没有公式: " + name);
                return;
            }
            OneKLineDataRec[] bars = GetKLineData(code, cycle, divide);
            if (bars.Length == 0 && divide != IsDivideRightType.Non)
            {
                bars = GetKLineData(code, cycle, IsDivideRightType.Non);
            }
            Dictionary<string, double> values = new Dictionary<string, double>();
            foreach (FormulaPara p in r.Paras)
            {
                values[p.name] = p.uservalue != null ? p.uservalue[CycleIndex(cycle)] : p.defvalue;
            }
            List<FormulaEngine.OutputLine> lines;
            try
            {
                // 加密公式的源码按编辑器的方式（GalraNix AESHelper）解开后计算，不外露
                lines = new FormulaEngine(bars, values).Run(string.IsNullOrEmpty(r.Password) ? r.Src : GalraNix.Helper.AESHelper.Decrypt(r.Src));
            }
            catch (FormatException ex)
            {
                LogUtilities.LogMessage("公式 " + name + " 计算错误: " + ex.Message);
                return;
            }
            lines.RemoveAll(l => l.NoDraw);
            output = ToOutput(lines, bars.Length);
        }

        /// <summary>带市场附加常数的计算（附加常数只影响资金类公式，这里按普通公式计算）</summary>
        public static void ExecuteFormulaWithExtraConst(int type, string name, int code, KLineCycle cycle, int market, IsDivideRightType divide, ref FmFormulaOutput output)
        {
            ExecuteFormula(type, name, code, cycle, divide, ref output);
        }

        /// <summary>某日在日 K 线中的序号（附加常数按它取值），没有该日为 -1</summary>
        public static int GetFormulaCalcDataExtraConstIndex(int code, int date)
        {
            OneKLineDataRec[] bars = GetKLineData(code, KLineCycle.CycleDay, IsDivideRightType.Non);
            for (int i = 0; i < bars.Length; i++)
            {
                if (bars[i].Date == date)
                {
                    return i;
                }
            }
            return -1;
        }

        private static FmFormulaOutput ToOutput(List<FormulaEngine.OutputLine> lines, int len)
        {
            FmFormulaOutput output = new FmFormulaOutput();
            List<IntPtr> blocks = new List<IntPtr>();
            int size = Marshal.SizeOf(typeof(FM_FORMULA_OUTPUT));
            output.fmOutput = Marshal.AllocHGlobal(Math.Max(1, size * lines.Count));
            output.nOutputCount = lines.Count;
            output.nLen = len;
            for (int i = 0; i < lines.Count; i++)
            {
                FM_FORMULA_OUTPUT o = new FM_FORMULA_OUTPUT();
                o.name = Marshal.StringToHGlobalUni(lines[i].Name);
                blocks.Add(o.name);
                o.normaloutput = Marshal.AllocHGlobal(Math.Max(1, 8 * len));
                blocks.Add(o.normaloutput);
                Marshal.Copy(lines[i].Values, 0, o.normaloutput, len);
                o.dec.linetype = lines[i].LineType;
                o.dec.clr = 0xFFFFFF;
                Marshal.StructureToPtr(o, new IntPtr(output.fmOutput.ToInt64() + i * size), false);
            }
            lock (_outputBlocks)
            {
                _outputBlocks[output.fmOutput] = blocks;
            }
            return output;
        }

        /// <summary>释放计算结果</summary>
        public static void FreeFormulaOutput(ref FmFormulaOutput output)
        {
            if (output.fmOutput == IntPtr.Zero)
            {
                return;
            }
            lock (_outputBlocks)
            {
                List<IntPtr> blocks;
                if (_outputBlocks.TryGetValue(output.fmOutput, out blocks))
                {
                    foreach (IntPtr p in blocks)
                    {
                        Marshal.FreeHGlobal(p);
                    }
                    _outputBlocks.Remove(output.fmOutput);
                    Marshal.FreeHGlobal(output.fmOutput);
                }
            }
            output = new FmFormulaOutput();
        }
        #endregion

        #region 非托管内存转换
        /// <summary>读 count 个连续的结构</summary>
        public static T[] ConvertToArray<T>(IntPtr ptr, int count)
        {
            List<T> list = new List<T>(ConvertToEnumerable<T>(ptr, count));
            return list.ToArray();
        }

        public static IEnumerable<T> ConvertToEnumerable<T>(IntPtr ptr, int count)
        {
            if (ptr == IntPtr.Zero)
            {
                yield break;
            }
            int size = Marshal.SizeOf(typeof(T));
            for (int i = 0; i < count; i++)
            {
                yield return ConvertToStruct<T>(new IntPtr(ptr.ToInt64() + i * size));
            }
        }

        /// <summary>读一个结构或数值</summary>
        public static T ConvertToStruct<T>(IntPtr ptr)
        {
            if (typeof(T) == typeof(double))
            {
                return (T)(object)BitConverter.Int64BitsToDouble(Marshal.ReadInt64(ptr));
            }
            if (typeof(T) == typeof(int))
            {
                return (T)(object)Marshal.ReadInt32(ptr);
            }
            return (T)Marshal.PtrToStructure(ptr, typeof(T));
        }

        /// <summary>读输出线名称（Unicode）</summary>
        public static string ConvertToString(IntPtr ptr)
        {
            return ptr == IntPtr.Zero ? string.Empty : Marshal.PtrToStringUni(ptr);
        }
        #endregion
    }
}
