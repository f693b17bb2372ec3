using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BribeLio.Controls;
using CyriTo;
using DalsaVexDataCore;
using LanraVel;
using LorreNor;
using Xunit;

namespace Client.Tests.BribeLio
{
    /// <summary>The intraday-alert filter (盘口异动信息筛选): one box per alert type, saved to the data center and the user's file.</summary>
    [Collection("WinForms")]
    public class TransactionSettingTests
    {
        [Fact]
        public void BoxesStartFromTheUsersTypes_InvertThenOkSavesTheRest()
        {
            IPathHelper before = ServiceHelper.GetService<IPathHelper>();
            DataCenterCore dc = DataCenterCore.CreateInstance();
            IList<ShortLineType> kept = dc.UserShortLineTypes;
            ServiceHelper.Register<IPathHelper>(new PathHelper { AppDir = TestFiles.NewDir() + Path.DirectorySeparatorChar });
            try
            {
                dc.UserShortLineTypes = new List<ShortLineType> { ShortLineType.SurgedLimit };
                using (frmTransactionSetting form = new frmTransactionSetting())
                {
                    List<CheckBox> boxes = (List<CheckBox>)typeof(frmTransactionSetting).GetField("_boxs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    // Every type but None has a box; only the user's type starts checked.
                    Assert.Equal(System.Enum.GetValues(typeof(ShortLineType)).Length - 1, boxes.Count);
                    Assert.Equal(new[] { "封涨停板" }, boxes.Where(b => b.Checked).Select(b => b.Text));

                    // 反选, then 确定.
                    foreach (string click in new[] { "lblBackChoose_Click", "btnOk_Click" })
                        typeof(frmTransactionSetting).GetMethod(click, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });

                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    Assert.Equal(boxes.Count - 1, dc.UserShortLineTypes.Count);
                    Assert.DoesNotContain(ShortLineType.SurgedLimit, dc.UserShortLineTypes);
                    Assert.Equal(dc.UserShortLineTypes.Select(t => t.ToString()), File.ReadAllLines(InfoPanelCfgFileIo.ShortLineTypesFile));
                }
            }
            finally
            {
                dc.UserShortLineTypes = kept;
                ServiceHelper.Register<IPathHelper>(before);
                ServiceHelper._pathHelper = before;
            }
        }
    }
}
