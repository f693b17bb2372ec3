/*
 * Hosts a CtrlCustHoldStockMonitor2 that fills the view and keeps a module name in step with the
 * loader's parameters. On load in, the "module" parameter, if present, replaces the stored module,
 * which is then passed to SetMonitorTemplate. When the control raises OnModelViewChanged, the
 * sender's Name becomes the module and is written back through ViewLoader.UpdateParameters as a
 * new stack entry. Load out deactivates the control, and instance creation flags it on the control
 * before the base runs.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using LorreNor;
using DalsaVexDataCore;
using SolveZa;
using SolveZa.Controls;
using DraviNix;
using SolveZa.CommonControls;

namespace AlnoRa
{
	public class QuoteCustHoldStockMonitorView2 : QuoteBaseView
	{
		#region Control Members

		private System.ComponentModel.IContainer components;
		private CtrlCustHoldStockMonitor2 _holdStockMonitor;
		#endregion
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "QuoteCustHoldStockMonitorView";
		}

		#region Private Members
		/// <summary>
		/// Module name sent to the control as its template; it starts empty and keeps its last
		/// value when a load in has no "module" key.
		/// </summary>
		private string _Module = string.Empty;
		#endregion

		public QuoteCustHoldStockMonitorView2()
		{
			InitializeComponent();

			_holdStockMonitor = new CtrlCustHoldStockMonitor2();
			_holdStockMonitor.Dock = DockStyle.Fill;
			
			_holdStockMonitor.OnModelViewChanged += new EventHandler(_holdStockMonitor_OnModelViewChanged);
			this.Controls.Add(_holdStockMonitor);
		}

		void _holdStockMonitor_OnModelViewChanged(object sender, EventArgs e)
		{
			// The cast requires the sender to be an HButtonItemTabContainer; any other sender
			// throws InvalidCastException before the module changes.
			HButtonItemTabContainer button = (HButtonItemTabContainer)sender;
			_Module = button.Name;
	
			UpdateParameters(true);
		}

		protected override void SetPageTitle()
		{
			string title = "自选股监控";
			if (AppControlBase != null)
			{
				AppControlBase.SetPageTitle(GetControlBaseHandle(), title);
			}
		}

		public override void OnViewLoadIn(Hashtable parameters)
		{
			if (parameters.ContainsKey("module"))
			{
				_Module = (string)parameters["module"];
			}
			
			// Without a "module" key this re-applies the previous module, or the empty string on
			// the first load.
			_holdStockMonitor.SetMonitorTemplate(_Module);
			
			
			base.OnViewLoadIn(parameters);
		}

		public override void OnViewLoadOut()
		{
			_holdStockMonitor.Active = false;
			base.OnViewLoadOut();
		}

		public override void OnInstanceCreated()
		{
			_holdStockMonitor.IsInstanceCreated = true;
			base.OnInstanceCreated();
		}

		/// <summary>
		/// Sends only the "module" key; with pushStack true the loader pushes its merged parameters
		/// unless they match the stack top.
		/// </summary>
		private void UpdateParameters(bool pushStack)
		{
			Hashtable hash = new Hashtable();
			hash.Add("module", _Module);

			ViewLoader.UpdateParameters(hash, pushStack);

		}
	}
}
