/*
 * A user control that stacks a borderless tree above an add button and exposes both through
 * read-only properties so hosting code can reach them. Clicking the button only forwards to the
 * tree's OnAddIndicator, so the adding logic lives in the tree control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanraVel;
using WeltaTia.Entity;
using QuateMex;
using EmSocketClient;
using DevExpress.XtraEditors;
namespace WeltaTia.Component
{
	public class IndicatorsTree : UserControl
	{
		private IContainer components;

		private ContainsTreeBase containsTreeBase_IndicatorsTree;

		private SimpleButton emSimpleButton_AddIndicator;

		/// <summary>
		/// Returns the field directly, so it yields null once Dispose has run.
		/// </summary>
		public ContainsTreeBase containsTreeBase
		{
			get
			{
				return containsTreeBase_IndicatorsTree;
			}
		}

		public SimpleButton btn_AddIndicator
		{
			get
			{
				return emSimpleButton_AddIndicator;
			}
		}

		public IndicatorsTree()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The child controls are disposed and nulled first, with errors only logged, so a failure
		/// there still lets base disposal run.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (containsTreeBase_IndicatorsTree != null)
				{
					containsTreeBase_IndicatorsTree.Dispose();
					containsTreeBase_IndicatorsTree = null;
				}
				if (emSimpleButton_AddIndicator != null)
				{
					emSimpleButton_AddIndicator.Dispose();
					emSimpleButton_AddIndicator = null;
				}
			}
			catch (Exception ex)
			{
				LogWriter.Write("数据浏览器：财务纵比dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// In the 304-pixel-high control, the tree spans y 0 to 274 and the 20-pixel button sits at
		/// y 279. The anchors let the tree stretch with the control while the button keeps its
		/// bottom-left offset.
		/// </summary>
		private void InitializeComponent()
		{
			this.emSimpleButton_AddIndicator = new DevExpress.XtraEditors.SimpleButton();
			this.containsTreeBase_IndicatorsTree = new WeltaTia.Component.ContainsTreeBase();
			base.SuspendLayout();
			this.emSimpleButton_AddIndicator.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.emSimpleButton_AddIndicator.Location = new System.Drawing.Point(0, 279);
			this.emSimpleButton_AddIndicator.Margin = new System.Windows.Forms.Padding(0);
			this.emSimpleButton_AddIndicator.Size = new System.Drawing.Size(78, 20);
			this.emSimpleButton_AddIndicator.Text = "添加指标>>";
			this.emSimpleButton_AddIndicator.Click += new System.EventHandler(emSimpleButton_AddIndicator_Click);
			this.containsTreeBase_IndicatorsTree.treeListBase.EmIsShowFilterBar = false;
			this.containsTreeBase_IndicatorsTree.Location = new System.Drawing.Point(0, 0);
			this.containsTreeBase_IndicatorsTree.Margin = new System.Windows.Forms.Padding(0);
			this.containsTreeBase_IndicatorsTree.Padding = new System.Windows.Forms.Padding(0);
			this.containsTreeBase_IndicatorsTree.Size = new System.Drawing.Size(208, 274);
			this.containsTreeBase_IndicatorsTree.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.containsTreeBase_IndicatorsTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			base.Controls.Add(this.emSimpleButton_AddIndicator);
			base.Controls.Add(this.containsTreeBase_IndicatorsTree);
			base.Size = new System.Drawing.Size(208, 304);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Hands the add action to the tree control, which owns the selection state.
		/// </summary>
		private void emSimpleButton_AddIndicator_Click(object sender, EventArgs e)
		{
			containsTreeBase.OnAddIndicator();
		}
	}
}
