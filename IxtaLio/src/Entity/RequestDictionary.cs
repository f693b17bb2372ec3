/*
 * Caches requests by topic id and refreshes their values on a background delegate, working through
 * requests queued while a refresh runs before it settles. Add and ReQuery put requests into a
 * pending queue and start a run only when the state moves out of Standby. Each finished run's
 * callback checks whether more requests arrived, then either starts another run with the queue's
 * contents or returns to Standby and clears the queue. A refresh builds a key from each request's
 * parameters, maps topic ids to those keys, fetches values per key and writes them back to every
 * topic sharing that key.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Text;

using GalraNix.Helper;

namespace IxtaLio.Entity
{
    sealed class RequestDictionary : Dictionary<int, Request>
    {
        /// <summary>
        /// Raised after each successful run with that run's keys and true; ReQuery with formula
        /// keys raises it first with false.
        /// </summary>
        public event EventHandler<QueryCompletedArgs> RequestCompletedHander;

        /// <summary>
        /// Requests waiting for the next run; the completion callback takes them through PopupRest.
        /// </summary>
        private AsyncList<Request> _formularCollection;
        /// <summary>
        /// Stored in place of a null value from the cache lookup.
        /// </summary>
        private string settingNullValue;
        /// <summary>
        /// Holds a RequestState value as an int so Interlocked can swap it atomically.
        /// </summary>
        private int _state;
        /// <summary>
        /// Links each topic id to its formula key; RetrieveSameKeys gives back every topic id
        /// sharing a key.
        /// </summary>
        private GalraNix.Entity.DuplaxingMap<int, string> _map;
        private readonly object _syncRoot = new object();

        public int State
        {
            get { return _state; }
        }

        public RequestDictionary()
        {
            // Starting in Standby lets the first Add launch a run.
            this._state = (int)RequestState.Standby;
            _formularCollection =new AsyncList<Request>();
            _map = new GalraNix.Entity.DuplaxingMap<int, string>();
        }

        public new void Add(int key, Request value)
        {
            lock (_syncRoot)
            {
                // Indexer assignment replaces an existing entry, where Dictionary.Add would throw
                // on a duplicate key.
                base[key] = value;
                // Exchange returns the earlier state, so only a change from Standby launches a
                // run; in every other state the request just waits in the queue.
                if (System.Threading.Interlocked.Exchange(ref _state, (int)RequestState.Waiting)== (int)RequestState.Standby)
                {
                    // Requests marked AlreadyUpdated are still stored but never queued for
                    // refresh.
                    if (value.State != ValueState.AlreadyUpdated)
                    {
                        _formularCollection.Add(value);
                    }
                    //只有在每晌便宜处理状态下，第一次进入，将资格添加进去，则上次添加完成，可以开始执行，此时将状态从Waiting转化为Executing
                    OnRequestAdded(null);
                }
                else
                {
                    //让本次修改有效,将状态置为wating
                    System.Threading.Interlocked.Exchange(ref _state, (int)RequestState.Waiting);
                    if (value.State != ValueState.AlreadyUpdated)
                    {
                        _formularCollection.Add(value);
                    }
                }
            }
        }

        public new Request this[int key]
        {
            get
            {
                lock (_syncRoot)
                {
                    return base[key];
                }
            }
            set
            {
                // Setting by index goes through Add, so an assignment can also queue and start a
                // refresh.
                Add(key, value);
            }
        }

        public new void Clear()
        {
            // Only the entries and the key map are cleared; the state and pending queue keep their
            // contents.
            base.Clear();
            _map.Clear();
        }

        public void RemoveByTopicId(int topicId)
        {
            // The getter throws for an unknown id; the request stays in the dictionary as Expired,
            // so ReQuery skips it.
            this[topicId].State = ValueState.Expired;
            _map.Remove(topicId);
        }

        private void OnRequestAdded(Request[] formulas)
        {
            // The delegate runs fakeMethod on a thread-pool thread and then calls
            // RequestProcessCompletedCallback with the delegate as state.
            RequestProcessor fx = new RequestProcessor(fakeMethod);
            string[] refreshedIds;
            fx.BeginInvoke(formulas, out refreshedIds, new AsyncCallback(RequestProcessCompletedCallback), fx);
        }

        private void RequestProcessCompletedCallback(IAsyncResult asyncResult)
        {
            RequestProcessor fuck = (RequestProcessor)asyncResult.AsyncState;
            string[] refreshedIds = null;

            // EndInvoke supplies the run's bool result and its out array of refreshed keys.
            bool result = fuck.EndInvoke(out refreshedIds, asyncResult);
            if (result)
            {
                lock (_syncRoot)
                {
                    // If the state was Waiting, more requests came in during the run, so another
                    // run starts with the queued requests. Otherwise the state stays Standby.
                    if (System.Threading.Interlocked.Exchange(ref _state, (int)RequestState.Standby) == (int)RequestState.Waiting)
                    {
                        System.Threading.Interlocked.Exchange(ref _state, (int)RequestState.Executing);
                        OnRequestAdded(_formularCollection.PopupRest());
                    }
                    else
                    {
                        _formularCollection.Clear();
                    }
                }

                // Raised outside the lock; a kickoff run with a null batch reports null keys.
                OnRequestCompleted(new QueryCompletedArgs(refreshedIds, true));
            }
            else
            {
                //计算出错的话，就是说此次不能接收任何的Update请求
                System.Threading.Interlocked.Exchange(ref _state, (int)RequestState.Standby);
            }
        }

        private bool fakeMethod(Request[] request, out string[] refeshedIds)
        {
            if (request == null)
            {
                // A null batch only waits briefly and reports success, so the callback then takes
                // the requests Add queued.
                System.Threading.Thread.Sleep(10);
                refeshedIds = null;
                return true;

            }
            try
            {
                refeshedIds = new string[request.Length];
                for (int i = 0; i < request.Length; i++)
                {
                    string refeshedKey = ProduceFormulaKey(request[i].Parameters);
                    refeshedIds[i] = refeshedKey;
                    // Keys are recorded before the login check, so the map holds them even when
                    // the run returns false.
                    _map.Add(request[i].TopicID, refeshedKey);
                }

                if (GalraNix.Manager.UserManager.IsLogined)
                {
                    Dictionary<string, object> list = GetAllValueInOneTime.GetCacheValue(new List<string>(refeshedIds));
                    settingNullValue = GalraNix.XmlConfigData.ExcelSettingsOperator.FixValue("string", string.Empty).ToString();

                    foreach (KeyValuePair<string, object> result in list)
                    {
                        // Several topic ids can share one key, so each fetched value goes to all
                        // of them.
                        var interests = _map.RetrieveSameKeys(result.Key);
                        if (interests != null)
                        {
                            foreach (var topicId in _map.RetrieveSameKeys(result.Key))
                            {
                                Request rq = this[topicId];
                                rq.Value = result.Value ?? settingNullValue;
                                rq.State = ValueState.JustCalculated;
                            }
                        }
                    }
                    return true;
                }
                else
                {
                    // A false result makes the callback return to Standby without raising the
                    // event.
                    return false;
                }
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                refeshedIds = null;
                return false;
            }
        }

        private void OnRequestCompleted(QueryCompletedArgs args)
        {
            if (RequestCompletedHander != null)
            {
                RequestCompletedHander(this, args);
            }
        }

        public void ReQuery(params string[] requeryFormulas)
        {
            try
            {
                List<Request> reQuery = new List<Request>();
                string[] QueryRest;
                int index = 0;

                // With no keys, every non-expired request is refreshed and the throttle is asked
                // to run at once.
                if (requeryFormulas == null || requeryFormulas.Length == 0)
                {

                    QueryRest = new string[Count];
                    foreach (Request rq in Values)
                    {
                        if (rq.State != ValueState.Expired)
                        {
                            reQuery.Add(rq);
                            QueryRest[index++] = rq.Formula;
                            rq.State = ValueState.Refreshing;
                        }
                    }
                    FormulaRefresher.Throttle.ExecuteImmediate();
                }
                else
                {
                    List<string> refreshed = new List<string>();
                    foreach (String f in requeryFormulas)
                    {
                        var interests = _map.RetrieveSameKeys(f);
                        if (interests != null)
                        {
                            foreach (int topicId in interests)
                            {
                                Request rq = this[topicId];
                                if (rq.State != ValueState.Expired)
                                {
                                    reQuery.Add(rq);
                                    // The key is added once per matching topic, so a shared key
                                    // can appear more than once.
                                    refreshed.Add(f);
                                    rq.State = ValueState.Refreshing;
                                }
                            }
                        }
                    }
                    QueryRest = refreshed.ToArray();
                    OnRequestCompleted(new QueryCompletedArgs(QueryRest, false));
                }
                lock (_syncRoot)
                {
                    // Only from Standby does the batch run directly; otherwise the state becomes
                    // Waiting and the requests queue for the running callback.
                    if (System.Threading.Interlocked.CompareExchange(ref _state, (int)RequestState.Executing, (int)RequestState.Standby) == (int)RequestState.Standby)
                    {
                        OnRequestAdded(reQuery.ToArray());
                    }
                    else
                    {
                        System.Threading.Interlocked.Exchange(ref _state, (int)RequestState.Waiting);
                        foreach (Request pending in reQuery)
                        {
                            _formularCollection.Add(pending);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                //ignored
            }
        }

        /// <summary>
        /// Parameters are name, count, code, then extra values. For example, EM_S_X, 3, 600000,
        /// 1/2, close gives "EM_S_X(600000.SH,1-2,close)". A count that is not a number throws,
        /// which fakeMethod catches.
        /// </summary>
        private String ProduceFormulaKey(System.Array formulas)
        {
            string name = formulas.GetValue(0).ToString();
            short paraCount = short.Parse(formulas.GetValue(1).ToString());
            StringBuilder sb = new StringBuilder(50);
            sb.AppendFormat("{0}(", name);
            sb.AppendFormat("{0},", GetSecuCode(formulas.GetValue(2).ToString(), name));
            // The count includes the code, so a count of 3 reads indices 3 and 4.
            for (int i = 3; i < paraCount + 2; i++)
            {
                sb.AppendFormat("{0},", GeneralizeValue(formulas.GetValue(i)));
            }
            //去掉末尾的 ","
            return sb.Remove(sb.Length - 1, 1).Append(")").ToString();
        }

        /// <summary>
        /// A code with a dot is kept as it is. For EM_S_ methods, a six-character code starting 00
        /// or 30 gets .SZ and one starting 60 or 9 gets .SH. A five-character code gets .HK, so
        /// "00700" becomes "00700.HK". Any other code becomes empty. The result is upper-cased.
        /// </summary>
        private string GetSecuCode(string sourceCode, string methodName)
        {
            string secuCode = string.Empty;
            int dotIndex = sourceCode.IndexOf('.');
            if (dotIndex > -1)
            {
                secuCode = sourceCode;
            }
            else if (methodName.StartsWith("EM_S_"))
            {
                if (sourceCode.Length == 6)
                {
                    if (sourceCode.StartsWith("00") || sourceCode.StartsWith("30"))
                    {
                        secuCode = sourceCode + ".SZ";
                    }
                    else if (sourceCode.StartsWith("60") || sourceCode.StartsWith("9"))
                    {
                        secuCode = sourceCode + ".SH";
                    }
                }
                else if (sourceCode.Length == 5)
                {
                    secuCode = sourceCode + ".HK";
                }
            }
            else
            {
                secuCode = sourceCode;
            }


            return secuCode.ToUpper();
        }

        private static string GeneralizeValue(Object value)
        {
            string result = value.ToString();
            // Slashes become dashes, so "1/2" turns into "1-2" inside the key.
            return result.Replace('/', '-');
        }

    }
}
