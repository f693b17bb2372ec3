/*
 * Keeps an ordered list of Indicator objects matched by CNName and edits that list in place: it
 * looks up, tests for, deletes, and moves entries one step up or down. Each search stops at the
 * first entry whose CNName equals the argument, so with duplicate names only the earliest one is
 * found or changed. delete, upMove and downMove return a list index, or -1 when nothing changed,
 * which a caller can use to select a row.
 */
using System;
using System.Collections.Generic;

namespace WeltaTia.Entity
{
    [Serializable]
    public class IndicatorAdatper
    {
        /// <summary>
        /// Starts false; no method here sets it, so callers must update it themselves.
        /// </summary>
        private bool _IsIndicatorCountChange;
        public bool IsIndicatorCountChange
        {
            get { return _IsIndicatorCountChange; }
            set { _IsIndicatorCountChange = value; }
        }
        /// <summary>
        /// Reads Indicators.Count directly, so it throws if Indicators has been set to null.
        /// </summary>
        public int Count
        {
            get { return Indicators.Count; }
        }

        public bool Changed = true;

        private int _PreviousCount;
        /// <summary>
        /// 指标栏发生变化前的个数，只在指标栏改变时有效
        /// </summary>
        public int PreviousCount
        {
            get { return _PreviousCount; }
            set { _PreviousCount = value; }
        }


        private List<Indicator> _Indicators;

        public List<Indicator> Indicators
        {
            get { return _Indicators; }
            set { _Indicators = value; }
        }

        public IndicatorAdatper()
        {
            // 50 is only the starting capacity of the list, not a limit on how many indicators it
            // can hold.
            Indicators = new List<Indicator>(50);
            IsIndicatorCountChange = false;
        }
        /// <summary>
        /// Returns the index to select after the removal: the removed position, moved back to the
        /// last entry if it falls past the end, 0 if the list is now empty, or -1 when the list is
        /// null or empty or the name is not found.
        /// </summary>
        public int delete(string p)
        {
            int index = -1;
            if (Indicators != null && Indicators.Count > 0)
            {
                for (int i = 0; i < Indicators.Count; i++)
                {
                    Indicator Indi = Indicators[i];
                    if (Indi.CNName == p)
                    {
                        Indicators.RemoveAt(i);
                        index = i;
                        break;
                    }
                }
                // For A,B,C, deleting C sets index 2; Count becomes 2, so index becomes 1 and
                // points at B.
                if (index >= Indicators.Count && Indicators.Count > 0)
                {
                    index = Indicators.Count - 1;
                }
                else if (Indicators.Count == 0)
                {
                    index = 0;
                }
            }
            return index;
        }

        /// <summary>
        /// Returns the first entry with a matching CNName, or null when none matches or the list is
        /// null or empty.
        /// </summary>
        internal Indicator getIndicator(string p)
        {
            if (Indicators != null && Indicators.Count > 0)
            {
                for (int i = 0; i < Indicators.Count; i++)
                {
                    Indicator Indi = Indicators[i];
                    if (Indi.CNName == p)
                    {
                        return Indi;
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Moves the named entry one place down and returns its new index. It returns -1 when the
        /// list has fewer than two entries, the name is missing, or the entry is already last.
        /// </summary>
        internal int downMove(string p)
        {
            if (Indicators !=null&& Indicators.Count>1)
	        {
	          int index = 0;
                Indicator found = null;
               
                for (int i = 0; i < Indicators.Count; i++)
                {
                    Indicator Indi = Indicators[i];
                    if (Indi.CNName == p)
                    {
                        index = i;
                        found = Indi;
                        break;
                    }
                }
                if (found == null)
                {
                    return -1;
                }
                if (index == Indicators.Count-1)
                {
                    return -1;
                }
                // After the removal the next entry moves into index, so inserting at index + 1
                // puts found after it: A,B,C moving A gives B,C, then B,A,C, and returns 1.
                Indicators.RemoveAt(index);
                Indicators.Insert(index + 1, found);
                return index + 1;
	        }
            return -1;
        }

        /// <summary>
        /// Does the same as downMove in the other direction, returning -1 when the entry is already
        /// first.
        /// </summary>
        internal int upMove(string p)
        {
            if (Indicators != null && Indicators.Count > 1)
            {
                int index = 0;
                Indicator found = null;

                for (int i = 0; i < Indicators.Count; i++)
                {
                    Indicator Indi = Indicators[i];
                    if (Indi.CNName == p)
                    {
                        index = i;
                        found = Indi;
                        break;
                    }
                }
                if (found == null)
                {
                    return -1;
                }
                if (index == 0)
                {
                    return -1;
                }
                // For A,B,C moving C: removing it gives A,B, inserting at 1 gives A,C,B, and the
                // method returns 1.
                Indicators.RemoveAt(index);
                Indicators.Insert(index - 1, found);
                return index - 1;
            }
            return -1;
        }

        /// <summary>
        /// Loops over Indicators without a null check, so Indicators must not be null here; an
        /// empty list returns false.
        /// </summary>
        internal bool contans(string p)
        {
            foreach (Indicator Indi in Indicators)
            {
                if (Indi.CNName == p)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
