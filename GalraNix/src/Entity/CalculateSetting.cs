/*
 * Serializable holder of three calculation settings: an auto-refresh flag, an auto-refresh hour
 * count and RTDInterval, each a plain field behind a pass-through property with no range checks.
 */
using System;

namespace GalraNix.Entity
{
    [Serializable]
    public class CalculateSetting
    {
        private bool autoRefresh;

        public bool AutoRefresh
        {
            get { return autoRefresh; }
            set { autoRefresh = value; }
        }
        private int autoRefreshHours;

        public int AutoRefreshHours
        {
            get { return autoRefreshHours; }
            set { autoRefreshHours = value; }
        }
        private int rTDInterval;

		public int RTDInterval
        {
            get { return rTDInterval; }
            set { rTDInterval = value; }
        }
    }
}
