/*
 * Hosts one K-line analysis container, built with argument 2, with X and Y coordinates and a title
 * shown and the last data point not hidden. The container is parented to this control and
 * registered in ControlBases. Every size change then copies the client rectangle onto it.
 */
using System;
using System.ComponentModel;

using LorreNor;
using SolveZa.Base;
using SolveZa.KlineTinyComponent;


namespace BribeLio.Controls
{
    public class QuoteKLineControl : CtrlCommon
    {
        #region Fields

        private TinyKlineContainerConstructor _kLineContainer = null;

        private System.ComponentModel.IContainer components;

        #endregion
        /// <summary>
        /// 初始化KLine控件
        /// </summary>
        public QuoteKLineControl()
        {
            InitializeComponent();

            // The control stays hidden while the container is configured and registered, then is
            // shown again at the end.
            this.Visible = false;
            _kLineContainer = new TinyKlineContainerConstructor(2);
            _kLineContainer.HasCoordinateX = true;
            _kLineContainer.HasTitle = true;
            _kLineContainer.HasCoordinateY = true;
            _kLineContainer.HideLastData = false;
            _kLineContainer.ParentControl = this;
            ControlBases.Add(_kLineContainer); //初始的分析窗口添加到集合中

            this.Visible = true;

        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Guards against a size change raised before the constructor assigns the container.
            if (_kLineContainer != null)
            {
                _kLineContainer.ClientRectangle = this.ClientRectangle;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Components Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

    }
}
