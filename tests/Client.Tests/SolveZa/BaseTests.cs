using System.Collections.Generic;
using SolveZa.Base;
using Xunit;

namespace Client.Tests.SolveZa
{
    /// <summary>The paint queue and the chart list that every quote screen (CtrlCommon) draws through.</summary>
    public class BaseTests
    {
        static BaseTests()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
        }

        private static PaintObject Paint(PaintType type, QuoteChartBase chart)
        {
            return new PaintObject { ChartPaintType = type, Chart = chart };
        }

        [Fact]
        public void PaintQueueMergesRequestsForTheSameChart()
        {
            VSplitControlBase a = new VSplitControlBase();
            HSplitControlBase b = new HSplitControlBase();
            PaintManager mgr = new PaintManager();
            Assert.Null(mgr.GetAllPaintObject());

            mgr.AddPaintObject(Paint(PaintType.SingleChartForeground, a));
            mgr.AddPaintObject(Paint(PaintType.SingleChartForeground, a));
            mgr.AddPaintObject(Paint(PaintType.SingleChart, b));
            mgr.AddPaintObject(Paint(PaintType.SingleChart, a));
            List<PaintObject> queued = mgr.GetAllPaintObject();
            // a's foreground request became a full single-chart redraw, moved behind b's.
            Assert.Equal(2, queued.Count);
            Assert.Same(b, queued[0].Chart);
            Assert.Same(a, queued[1].Chart);
            Assert.Equal(PaintType.SingleChart, queued[1].ChartPaintType);
            Assert.Null(mgr.GetAllPaintObject());
        }

        [Fact]
        public void FullRedrawReplacesAndAbsorbsSingleRequests()
        {
            VSplitControlBase a = new VSplitControlBase();
            PaintManager mgr = new PaintManager();
            mgr.AddPaintObject(Paint(PaintType.SingleChart, a));
            mgr.AddPaintObject(Paint(PaintType.All, null));
            mgr.AddPaintObject(Paint(PaintType.SingleChartForeground, a));
            List<PaintObject> queued = mgr.GetAllPaintObject();
            Assert.Single(queued);
            Assert.Equal(PaintType.All, queued[0].ChartPaintType);
        }

        [Fact]
        public void ChartListKeepsActiveFlagsInStepWithMembership()
        {
            ChartList<QuoteControlBase> list = new ChartList<QuoteControlBase>(0);
            VSplitControlBase shown = new VSplitControlBase();
            HSplitControlBase hidden = new HSplitControlBase();
            list.Add(shown);
            list.Add(hidden, false);
            Assert.True(shown.Active);
            Assert.False(hidden.Active);

            list.RemoveAt(0);
            Assert.False(shown.Active);
            // Removing an item that is not in the list still clears its flag.
            hidden.Active = true;
            list.Remove(new HSplitControlBase());
            list.Remove(hidden);
            Assert.False(hidden.Active);
            Assert.Empty(list);
        }
    }
}
