/*
 * Fills its whole client area with a single SplitRecContainer, registered in ControlBases with
 * this control as its parent. It resizes the container on every size change and forwards
 * activation and deactivation to it.
 */
namespace SolveZa.SplitRec
{
    using System;

    using SolveZa.Base;

    class SplitRecControl : CtrlCommon
    {
        SplitRecContainer _container;
        public SplitRecControl()
            : base()
        {
            _container = new SplitRecContainer();
            _container.ParentControl = this;
            ControlBases.Add(_container);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (_container != null)
            {
                _container.ClientRectangle = ClientRectangle;
            }
        }

        protected override void OnActive()
        {
            base.OnActive();

            _container.SetContainerActive();
        }

        protected override void OnDeactive()
        {
            // The container is deactivated before the base, the reverse of the order used in
            // OnActive.
            _container.SetContainerDeactive();
            base.OnDeactive();
        }
    }
}
