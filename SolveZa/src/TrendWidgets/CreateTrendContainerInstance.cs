/*
 * Factory methods for trend chart containers. Each builds the container from its panel count,
 * tab-strip flag and market type, then sets the display and subscription flags through an object
 * initializer. The short overload supplies a fixed set of defaults for a plain trend view.
 */
using LorreNor;

namespace SolveZa.TrendWidgets
{
    public class CreateTrendContainerInstance
    {
        public static TrendContainer CreateTrendInstance(MarketType marketType,int hPanelCount, bool hasStockName, bool hasTitle, 
            bool hasXAxes, bool hasNewsFlag, bool hasTopReRec, bool hasAction, bool flagSubscribe, bool flagHTab)
        {
            return new TrendContainer(hPanelCount, flagHTab,marketType)
            {
                HasStockName = hasStockName,
                HasTitle = hasTitle,
                HasXAxes = hasXAxes,
                HasNewsFlag = hasNewsFlag,
                HasTopReRec = hasTopReRec,
                HasAction = hasAction,
                FlagSubscribeData = flagSubscribe
            };
        }

        public static TrendContainer CreateTrendInstance(MarketType marketType)
        {
            // Defaults: 2 panels, with no stock name, title, X axis, news flags, top rectangle or
            // actions, and no tab strip. Data subscription is on.
            return CreateTrendInstance(marketType,2,false,false,false,false,false,false,true,false);
        }

        /// <summary>
        /// Same parameter order and flag handling as CreateTrendInstance, but it builds a
        /// HistoryTrendFormContainer.
        /// </summary>
        public static HistoryTrendFormContainer CreateHistoryTrendInstance(MarketType marketType, int hPanelCount, bool hasStockName, bool hasTitle,
            bool hasXAxes, bool hasNewsFlag, bool hasTopReRec, bool hasAction, bool flagSubscribe, bool flagHTab)
        {
            return new HistoryTrendFormContainer(hPanelCount, flagHTab, marketType)
            {
                HasStockName = hasStockName,
                HasTitle = hasTitle,
                HasXAxes = hasXAxes,
                HasNewsFlag = hasNewsFlag,
                HasTopReRec = hasTopReRec,
                HasAction = hasAction,
                FlagSubscribeData = flagSubscribe
            };
        }
    }
}
