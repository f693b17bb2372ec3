/*
 * Keeps a lock-guarded FIFO list of pending chart paint requests that producer threads fill
 * through AddPaintObject and a consumer drains with GetAllPaintObject or GetOnePaintObject. Every
 * access to the list takes the same _objLock, so adding and taking never interleave. On insertion,
 * requests are merged: a PaintType.All request replaces everything queued, and a per-chart request
 * is dropped or swapped when an equal or broader request for the same chart is already waiting.
 * Exceptions inside each method are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EmQTCP;
using LorreNor;

namespace SolveZa.Base
{
    /// <summary>
    /// 异步图表绘制管理器
    /// </summary>
    public class PaintManager
    {
        /// <summary>
        /// 缓存绘制意向的队列
        /// </summary>
        private List<PaintObject> _queuePaintObject;
        /// <summary>
        /// 锁
        /// </summary>
        private object _objLock;

        public PaintManager()
        {
            _objLock = new object();
            _queuePaintObject = new List<PaintObject>(0);
        }

        /// <summary>
        /// 取出所有待处理的意向
        /// </summary>
        public List<PaintObject> GetAllPaintObject()
        {
            // Stays null when the queue is empty, so callers get null rather than an empty list.
            List<PaintObject> lstObjs = null;
            lock (_objLock)
            {
                try
                {
                    if (_queuePaintObject.Count > 0)
                    {
                        lstObjs = new List<PaintObject>(_queuePaintObject.Count);
                        lstObjs.AddRange(_queuePaintObject);
                        // Clearing inside the same lock that took the snapshot means no request
                        // can be handed out twice or lost between copy and clear.
                        _queuePaintObject.Clear();
                    }
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage(ex.Message);
                }
                return lstObjs;
            }
        }

        /// <summary>
        /// 取出一个待处理的意向
        /// </summary>
        public PaintObject GetOnePaintObject()
        {
            lock (_objLock)
            {
                PaintObject objRet = null;
                try
                {
                    if (_queuePaintObject.Count > 0)
                    {
                        // Index 0 is the oldest request, so items come out in insertion order;
                        // null is returned when nothing is queued.
                        objRet = _queuePaintObject[0];
                        _queuePaintObject.RemoveAt(0);
                    }
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage(ex.Message);
                }
                return objRet;
            }
        }

        /// <summary>
        /// 添加意向
        /// </summary>
        public void AddPaintObject(PaintObject paintObject)
        {
            //使用同步锁来限制多个线程同时写意向的情况
            lock (_objLock)
            {
                try
                {
                    // An All request covers every chart, so anything queued is redundant and the
                    // queue is left holding only this request.
                    if (paintObject.ChartPaintType == PaintType.All)
                    {
                        _queuePaintObject.Clear();
                        _queuePaintObject.Add(paintObject);
                    }
                    else
                    {
                        // Scans existing requests and stops at the first rule that applies.
                        // Example: the queue is [SingleChart A, SingleChartForeground B] and
                        // SingleChart B is added. At i=0 the ID does not match, so the scan
                        // continues. At i=1 it finds Foreground B, removes it and appends the new
                        // request, giving [SingleChart A, SingleChart B].
                        for (int i = 0; i < _queuePaintObject.Count; i++)
                        {
                            if (paintObject.ChartPaintType == PaintType.SingleChart)
                            {
                                if (_queuePaintObject[i].ChartPaintType == PaintType.All)
                                {
                                    return;
                                }
                                else if (_queuePaintObject[i].ChartPaintType == PaintType.SingleChart && _queuePaintObject[i].Chart.ChartID == paintObject.Chart.ChartID)
                                {
                                    return;
                                }
                                else if (_queuePaintObject[i].ChartPaintType == PaintType.SingleChartForeground && _queuePaintObject[i].Chart.ChartID == paintObject.Chart.ChartID)
                                {
                                    // A full single-chart repaint includes the foreground one, so
                                    // the queued foreground request for this chart is replaced.
                                    // The replacement goes to the end of the queue rather than
                                    // taking the removed item's place.
                                    _queuePaintObject.RemoveAt(i);
                                    _queuePaintObject.Add(paintObject);
                                    return;
                                }
                                continue;
                            }
                            // A foreground request is dropped when an All request or any request
                            // for the same chart is already queued, since those already cover it.
                            if (paintObject.ChartPaintType == PaintType.SingleChartForeground)
                            {
                                if (_queuePaintObject[i].ChartPaintType == PaintType.All)
                                {
                                    return;
                                }
                                else if ((_queuePaintObject[i].ChartPaintType == PaintType.SingleChart || _queuePaintObject[i].ChartPaintType == PaintType.SingleChartForeground)
                                    && _queuePaintObject[i].Chart.ChartID == paintObject.Chart.ChartID)
                                {
                                    return;
                                }
                            }
                        }
                        // Reached only when no queued item made the request redundant; types other
                        // than All, SingleChart and SingleChartForeground skip both checks and
                        // always end up here.
                        _queuePaintObject.Add(paintObject);
                    }
                }
                catch (Exception ex)
                {
                    // A null paintObject, or a null Chart on a request whose type is being
                    // matched, throws inside the lock. Such an exception is logged here, and the
                    // request is not queued.
                    LogUtilities.LogMessage(ex.Message);
                }
            }
        }
    }

    /// <summary>
    /// 异步图表绘制对象
    /// </summary>
    public class PaintObject
    {
        /// <summary>
        /// 绘制对象类型
        /// </summary>
        public PaintType ChartPaintType;
        /// <summary>
        /// 绘制的图表
        /// </summary>
        public QuoteChartBase Chart;
    }

}
