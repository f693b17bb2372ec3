/*
 * Wraps the Win32 INI profile calls against the single path given to the constructor, and also
 * loads that same path as XML to build a flat list of tree nodes. The INI methods read one key,
 * write one key, or read a whole section into a dictionary. GetTempleteObj takes the first Root
 * element and walks it recursively through GetBindingType, numbering nodes with the _pop counter,
 * which lives on the instance. Referenced files that do not exist produce no node and set
 * TemplateRetriver.IsEdbFileChanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using LanraVel;
using System.IO;
using System.Xml;
public class INIClass
{
    /*设置指标树的ini文件*/

    //声明INI文件的写操作函数 WritePrivateProfilesString()
    [DllImport("kernel32")]
    private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
    //声明INI文件的读操作函数 GetPrivateProfileString()
    [DllImport("kernel32")]
    private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);
    //声明INI文件的读操作函数 GetPrivateProfileSection()
    [DllImport("Kernel32.dll")]
    private static extern int GetPrivateProfileSection(string lpAppName, Byte[] lpReturnedString, int nSize, string lpFileName);
    //下面是类的构造函数,类的名字与类名类似.
    public INIClass(string INIPath)
    {
        this.inipath = INIPath;
    }

    /// <summary>
    /// Every method uses this path, both as an INI file and, in GetTempleteObj, as an XML document.
    /// </summary>
    public string inipath;

    public void IniWriteValue(string Section, string Key, string Value)
    {
        //此键是配置文件路径
        WritePrivateProfileString(Section, Key, Value, this.inipath);
    }

    public string IniReadValue(string Section, string Key)
    {
        System.Text.StringBuilder temp = new System.Text.StringBuilder(500);
        // A missing key gives the empty default, and the 500-character buffer cuts longer values
        // to what fits with the terminator.
        int i = GetPrivateProfileString(Section, Key, "", temp, 500, this.inipath);
        return temp.ToString();
    }

    public bool ExistINIFile()
    {
        return File.Exists(inipath);
    }

    public Dictionary<string, string> GetIniSectionDic(string section)
    {
        Byte[] arrB = new Byte[5120];

        // The API fills the buffer with "key=value" strings, each ended by a zero byte, and iLen
        // counts the bytes copied.
        int iLen = GetPrivateProfileSection(section, arrB, arrB.GetUpperBound(0), this.inipath);
        int intStart;
        int intEnd;
        Dictionary<string, string> keyValueDic = new Dictionary<string, string>();
        string[] splitArr = new string[] { "=" };
        if (iLen > 0)
        {
            intStart = 0;
            intEnd = 0;
            // Each zero byte closes the segment that starts at intEnd, so "a=1\0b=2\0" yields
            // "a=1" and then "b=2", with intEnd moving past each zero.
            for (intStart = 0; intStart < iLen; intStart++)
            {
                if (arrB[intStart] == 0)
                {
                    string line = System.Text.Encoding.Default.GetString(arrB, intEnd, intStart - intEnd).Trim();
                    intEnd = intStart + 1;
                    if (line != "")
                    {
                        // A limit of 2 keeps later "=" signs in the value, so "k=a=b" gives key
                        // "k" and value "a=b".
                        string[] objItemArr = line.Split(splitArr, 2, StringSplitOptions.None);
                        // A line with no "=" gives a one-element array and throws; a
                        // repeated key keeps the last value.
                        keyValueDic[objItemArr[0]] = objItemArr[1];
                    }
                }
            }
        }
        return keyValueDic;
    }

    #region 从xml文档中获取节点对象并把相对路径转化为绝对路径，忽略不存在的文件
    /// <summary>
    /// Ids start at "1" and the count is never reset, so a second GetTempleteObj call on the same
    /// instance continues the numbering.
    /// </summary>
    private  int _pop = 1;//用来获取当前结点的编号
    //获取ini节点树对象
    public List<BindingType> GetTempleteObj(string path)
    {
        List<BindingType> TempleteObjLst = null;
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;
        // Loads inipath, not the path argument, which only resolves the relative file paths.
        xmldoc.Load(inipath);
        if (xmldoc.DocumentElement != null)
        {
            // Top-level children of the first Root element get the parent id "0".
            XmlNode node = xmldoc.GetElementsByTagName("Root")[0];
            TempleteObjLst = GetBindingType(path, node, "0");
        }
        return TempleteObjLst;
    }

    /// <summary>
    /// 递归生成节点树(ini文件)
    /// </summary>
    private List<BindingType> GetBindingType(string path,XmlNode n, string pid)
    {
        // Nodes come out in pre-order, with each group followed by all of its descendants, so Root
        // > group A > file f gives [A id 1 pid 0, f id 2 pid 1].
        List<BindingType> TempBindTypeLst = new List<BindingType>();

        XmlDocument doc_False = new XmlDocument();
        doc_False.LoadXml(n.OuterXml);

        foreach (XmlNode nodeTpl in n.ChildNodes)
        {
            //树节点操作
            if (nodeTpl.Name == "Templates")//添加分组
            {
                // Text and comment nodes have null Attributes and are skipped, but an element
                // without a name attribute throws.
                if (nodeTpl.Attributes != null)
                {
                    string tempStrName = nodeTpl.Attributes["name"].Value;//获取名称
                    string id = _pop.ToString();
                    // Groups pass "0" and a null path, while file entries pass "1" and the
                    // absolute path.
                    BindingType TempBindItem = new BindingType(id, tempStrName, pid, "0", null, "1");
                    _pop++;
                    TempBindTypeLst.Add(TempBindItem);
                    // _pop has already moved past the group's id, so its children are numbered
                    // after it and take it as their parent.
                    TempBindTypeLst.AddRange(GetBindingType(path,nodeTpl, id));
                }
            }
            else
            {
                if (nodeTpl.Attributes != null)
                {
                    string name = nodeTpl.Attributes["name"].Value;
                    string edbPath = nodeTpl.Attributes["path"].Value;
                    // When edbPath is already rooted, Path.Combine returns it unchanged.
                    string AbsPath = Path.Combine(path, edbPath);//分隔绝对路径
                    // An id is used only when the file exists, so skipped files leave no gaps in
                    // the numbering.
                    if (File.Exists(AbsPath))//忽略不存在的edb文件
                    {
                        BindingType TempBlindItem = new BindingType(_pop.ToString(), name, pid, "1", AbsPath, "1");
                        _pop++;
                        TempBindTypeLst.Add(TempBlindItem);
                    }
                    else
                        ZalroVo.DAL.TemplateRetriver.IsEdbFileChanged = true;
                }
            }
        }
        return TempBindTypeLst;
    }
    #endregion
}
