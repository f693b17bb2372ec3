/*
 * Keeps per-security financial records in a dictionary keyed by int code, loads them from a local
 * file when built, and copies each record's figures into the kernel's field storage through
 * DllImportHelper.SetFieldData. CreateInstance hands out one shared instance. Its constructor
 * picks the file and log tag, loads saved data, then pushes it out. Server packets reach
 * TryUpdateMemeory, which adds, replaces or removes entries, advances LocalVersion and pushes the
 * whole cache again. Serialize and DeSerialize leave the per-record binary format to FinanceInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
/// <summary>
/// 财务数据静态缓存
/// </summary>
public class FinanceStaticCache : StaticCacheBase<FinanceInfo, FinanceInfo, ResIncrementFinanceOrgDataPacket>
{
    /// <summary>
    /// Set by the first caller. A later caller then waits on the lock below until the instance
    /// exists, instead of building a second one.
    /// </summary>
    private static bool _isCreating = false;

    /// <summary>
    /// Guards instance creation, and the constructor runs while this lock is held.
    /// </summary>
    private static readonly object _createLock = new object();

    private static FinanceStaticCache _staticCache = null;
    /// <summary>
    /// Returns the one shared cache. The constructor finishes inside the lock, so a caller entering
    /// later finds _staticCache already set and gets the same object.
    /// </summary>
    public static FinanceStaticCache CreateInstance()
    {
        lock (_createLock)
        {
            if (_isCreating)
            {
                while (_staticCache == null)
                {
                    System.Threading.Thread.Sleep(10);
                }
            }
            _isCreating = true;

            if (_staticCache == null)
            {
                _staticCache = new FinanceStaticCache();
            }
            return _staticCache;
        }

    }

    /// <summary>
    /// Private, so CreateInstance is the way to obtain the cache. DirectUpdateStorge runs after the
    /// load so that records restored from StockFinance.dat reach the kernel before any server
    /// packet arrives.
    /// </summary>
    private FinanceStaticCache()
    {
        FilePath = Path.Combine(DirectionPath, "StockFinance.dat");
        Flag = "[FINANCE]";

        TryDeSerializeFromFile();
        DirectUpdateStorge();
    }

    /// <summary>
    /// 将服务器返回的报价包更新到内存静态数据缓存中
    /// 处理全量更新和增量更新。
    /// </summary>
    /// <param name="packet"></param>
    /// <returns></returns>
    protected internal override bool TryUpdateMemeory(ResIncrementFinanceOrgDataPacket packet)
    {
        // Returns true only if every item was applied and the kernel push finished. A null packet
        // returns false without the timing log, and any exception is logged and gives false.
        bool result = false;

        int oldVersion = 0;
        int newVersion = 0;

        System.Diagnostics.Stopwatch tSw = new System.Diagnostics.Stopwatch();
        tSw.Start();

        try
        {
            if(packet == null)
            {
                return false;
            }

            // A cache that was never loaded from file starts empty here, so the first packet fills
            // it from nothing.
            if(this.Cache == null)
            {
                this.Cache = new Dictionary<int, FinanceInfo>();
            }

            newVersion = packet.Version;
            oldVersion = this.LocalVersion;
            // LocalVersion takes the packet's version before any item is applied, so it has
            // already moved on even when a later step throws.
            this.LocalVersion = packet.Version;

            FinanceInfo netFinance;

            foreach(KeyValuePair<int, FinanceInfo> p in packet.DictUpdateItems)
            {
                int code = p.Key;

                // Only codes already cached are tested for deletion. A code not yet present is
                // stored as sent, whatever its reportDate holds.
                if(!this.Cache.TryGetValue(code, out netFinance))
                {
                    //不存在该Key，增加
                    netFinance = p.Value;
                    this.Cache[code] = netFinance;
                }
                else
                {
                    //存在该Key，判断是否是删除
                    FinanceInfo serverFinance = p.Value;

                    // A reportDate of -1 from the server marks an existing entry for removal.
                    if(serverFinance.reportDate == -1)
                    {
                        this.Cache.Remove(code);

                        string temp = string.Format("{0} 删除财务数据！( Code:{1})", Flag, code);
                        LogUtilities.LogMessage(temp);
                    }
                    else
                    {
                        this.Cache[code] = serverFinance;
                    }
                }
            }

            // Pushes every cached record to the kernel again, not only the ones this packet
            // changed.
            DirectUpdateStorge();

            result = true;

        }
        catch(Exception ex)
        {
            result = false;
            LogUtilities.LogMessage(ex.Message);
        }

        tSw.Stop();

        // Elapsed time is shown in seconds, so 1250 ms prints as 1.25. IsAll only chooses the
        // label, because full and incremental packets take the same path above.
        string infor = string.Format("{0}-{1}包更新, 耗时:{2}s, OldVersion:{3}-> NewVersion:{4}", Flag, packet.IsAll ? "全量" : "增量", (tSw.ElapsedMilliseconds / 1000.0).ToString(), oldVersion, newVersion);
        LogUtilities.LogMessage(infor);
        return result;
    }


    /// <summary>
    /// The record layout belongs to FinanceInfo, which writes and reads its own fields.
    /// </summary>
    protected internal override void Serialize(BinaryWriter bw, FinanceInfo dictValue)
    {
        dictValue.Serialize(bw);
    }

    protected internal override FinanceInfo DeSerialize(BinaryReader br)
    {
        return FinanceInfo.DeSerialize(br);
    }

    /// <summary>
    /// 立即将StaticCache中的数据传入到Kernel的指标缓存块里
    /// 目前我们只缓存了部分状态。
    /// </summary>
    public override void DirectUpdateStorge()
    {
        // A null or empty cache pushes nothing.
        if(this.Cache != null && this.Cache.Count > 0)
        {
            foreach(KeyValuePair<int,FinanceInfo> p in this.Cache)
            {
                int code = p.Key;
                FinanceInfo info = p.Value;

                long L;
                float F;
                int I;

                //[1]总股本
                L = info.ZGB;
                DllImportHelper.SetFieldData(code, FieldIndex.ZGB, L);

                //[2]流通股本
                L = info.LTGB;

                //[3]流通A股
                L = info.LTAB; 
                DllImportHelper.SetFieldData(code, FieldIndex.NetAShare, L);

                //[4]流通B股
                L = info.LTBG;
                DllImportHelper.SetFieldData(code, FieldIndex.NetBShare, L);

                //[5]每股收益（全面摊薄）
                F = info.EPSQMTB;
                DllImportHelper.SetFieldData(code, FieldIndex.EpsQMTB, F);

                //[6]每股净资产
                F = info.BPS;
                DllImportHelper.SetFieldData(code, FieldIndex.MGJZC, F);

                //[7]净资产收益率（加权）
                F = info.ROEPJ;
                DllImportHelper.SetFieldData(code, FieldIndex.JZC, F);

                //[8]主营业务收入
                F = info.TOTALOPERATEREVE;
                DllImportHelper.SetFieldData(code, FieldIndex.ZYYWSR, F);

                //[9]主营业务利润
                F = info.PARENTNETPROFIT;
                DllImportHelper.SetFieldData(code, FieldIndex.ZYYWLR, F);

                //[10]总资产
                F = info.SUMASSET;
                DllImportHelper.SetFieldData(code, FieldIndex.ZZC, F);

                //[11]总负债
                F = info.SUMLIAB;
                DllImportHelper.SetFieldData(code, FieldIndex.TotalLiab, F);

                //[12]归属于母公司股东权益
                F = info.SUMPARENTEQUITY;
                DllImportHelper.SetFieldData(code, FieldIndex.OWnerEqu, F);

                //[13]资本公积金
                F = info.CAPITALRESERVE;
                DllImportHelper.SetFieldData(code, FieldIndex.CapRes, F);

                //[15]归属于母公司股东的净利润同比增长
                F = info.PARENTNETPROFITYLFR;

                //[16]每股收益（全面摊薄）
                F = info.EPSQMTBY;
                DllImportHelper.SetFieldData(code, FieldIndex.EpsQMTBY, F);

                //[17]每股收益（TTM)
                F = info.EPSTTM;
                DllImportHelper.SetFieldData(code, FieldIndex.EpsTTM, F);

                //[18]报告期日期
                I = info.reportDate;
                DllImportHelper.SetFieldData(code, FieldIndex.BGQDate, I);

            }
        }   
    }
}
}
