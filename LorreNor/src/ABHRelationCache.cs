/*
 * Keeps one shared ABHRelationCache, created on first request, that wraps an ABHRelationship and
 * answers lookups between A, B and H stock IDs. Every Try method first checks Cache.IsEmpty():
 * when it is empty the method returns false with a null list or a zero ID. Otherwise it passes the
 * request to the matching ABHRelationship method and returns true.
 */
namespace LorreNor
{
    public class ABHRelationCache
    {
        public ABHRelationship Cache;
        /// <summary>
        /// Set by the first caller that enters the lock and not cleared here, so later callers also
        /// reach the wait loop, which exits at once when _staticCache already exists.
        /// </summary>
        private static bool _isCreating = false;
        private static ABHRelationCache _staticCache;
        private static readonly object _createLock = new object();
        public static ABHRelationCache CreateInstance()
        {
            // When another caller has already begun creation, poll every 10 ms until the instance
            // is assigned, then take the lock.
            if (_isCreating)
            {
                while (_staticCache == null)
                {
                    System.Threading.Thread.Sleep(10);
                }
            }
            lock (_createLock)
            {
                _isCreating = true;
                // Checked again inside the lock so that at most one instance is constructed,
                // whichever caller gets the lock first.
                if (_staticCache == null)
                {
                    _staticCache = new ABHRelationCache();
                }
            }
            return _staticCache;
        }
        /// <summary>
        /// Private so instances come only from CreateInstance; the relationship starts as a new
        /// ABHRelationship.
        /// </summary>
        private ABHRelationCache()
        {
            Cache = new ABHRelationship();
        }
        public bool TryGetAStockIDListByHStock(out System.Collections.Generic.List<int> AStockIDList)
        {
            AStockIDList = null;
            // An empty relationship reports failure without calling ABHRelationship and leaves the
            // out list null; the ID lookups below follow the same pattern with 0.
            if (Cache.IsEmpty())
            {
                return false;
            }
            AStockIDList = Cache.GetASecurityIdListOwneHStock();
            return true;
        }
        public bool TryGetAStockIDListByBStock(out System.Collections.Generic.List<int> AStockIDList)
        {
            AStockIDList = null;
            if (Cache.IsEmpty())
            {
                return false;
            }
            AStockIDList = Cache.GetASecurityIdListOwneBStock();
            return true;
        }

        public bool TryGetHStockIDByAStock(int aStockIDList,out int hStockID)
        {
            hStockID = 0;
            if (Cache.IsEmpty())
            {
                return false;
            }
            hStockID = Cache.GetHSecurityIdByAStock(aStockIDList);
            return true;
        }
        public bool TryGetAStockIDByHStock(int hStockIDList,out int aStockID)
        {
            aStockID = 0;
            if (Cache.IsEmpty())
            {
                return false;
            }
            aStockID = Cache.GetASecurityIdByHStock(hStockIDList);
            return true;
        }
        public bool TryGetBStockIDByAStock(int aStockIDList,out int bStockID)
        {
            bStockID = 0;
            if (Cache.IsEmpty())
            {
                return false;
            }
            bStockID = Cache.GetBSecurityIdByAStock(aStockIDList);
            return true;
        }
        public bool TryGetAStockIDByBStock(int bStockIDList,out int aStockID)
        {
            aStockID = 0;
            if (Cache.IsEmpty())
            {
                return false;
            }
            aStockID = Cache.GetASecurityIdByBStock(bStockIDList);
            return true;
        }
    }
}
