/*
 * Decodes an interbank bond quote body and writes every value to the per-code field store through
 * DllImportHelper.SetFieldData. The body holds, in order: the code, a suspension flag, the time,
 * the net price and previous close, then accrued interest, yield figures, duration and convexity.
 * Next come volume and amount, the net and yield open, high, average and low, and then the best
 * sell and best buy quotes. Strings arrive as a one-byte length followed by that many bytes,
 * decoded with Encoding.Default. A block of bond details follows only when the quote is not
 * suspended.
 */
using System;
using System.IO;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// This class keeps only Code; the decoded values are written to the field store rather than
    /// held in fields.
    /// </summary>
    public class ResInterBankDetailDataPacket : OrgDataPacket
    {
        /// <summary>
        /// 指数代码
        /// </summary>
        private int _code;
        /// <summary>
        /// 指数代码
        /// </summary>
        public int Code
        {
            get { return _code; }
            private set { _code = value; }
        }

        /// <summary>
        /// Returns true after a complete read. A body shorter than the layout makes BinaryReader
        /// throw partway, and the fields before that point are already stored.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {            
            // 指数代码
            Code = (int)br.ReadInt64() ;
            // 是否停牌
            bool isSuspend = br.ReadBoolean() ;
            // 时间
            int time = br.ReadInt32() ;
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.Time, time);
            // 现价
            float now = br.ReadSingle() ;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, now);
            // 昨日收盘价
            float preClose = br.ReadSingle() ;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreClose, preClose);
            // 涨跌幅

            if (now != 0.0f && preClose != 0.0f )
            {
                // Both prices must be non-zero. Example: now 99.80 and preClose 100.00 give
                // DifferRange -0.002 and Difference -0.20.
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange,
                    (now - preClose) / preClose);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, (now - preClose));
            }
            // 应计利息
            float bondAI = br.ReadSingle() ;
            // The net price is now itself, and the full price adds the accrued interest: now 99.80
            // with bondAI 1.25 gives a BondFullNow of 101.05.
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondAI, bondAI);
            // 净价现价
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondNetNow, now);
            // 全价现价

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondFullNow, now + bondAI);

            // 到期收益率现价
            float bondNowYTM = br.ReadSingle()  ;
            // 到期收益率涨跌
            float bondDiffRangYTM = br.ReadSingle() ;

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondNowYTM, bondNowYTM);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondDiffRangeYTM, bondDiffRangYTM);
            // The display string shows the yield to four decimals and its change to two, followed
            // by BP. A zero yield puts a dash in both places. Example: yield 2.35 and change -1.5
            // give 2.3500(-1.50BP).
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondNowYTMPAndDiffRangeYTM, string.Format("{0}({1}BP)",
                bondNowYTM == 0.0f ? "─" : bondNowYTM.ToString("F4"),
                bondNowYTM == 0.0f ? "─" : bondDiffRangYTM.ToString("F2")));

            // 久期
            // 凸性

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondDuration, br.ReadSingle());
            // Duration and convexity are stored as read and are not used again in this method.
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondConvexity, br.ReadSingle());

            // 成交量
            long volume = br.ReadInt64();

            // Volume and amount are each stored under both the plain and the Index field names.
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.Volume, volume);
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.IndexVolume, volume);

            // 成交额
            double amount = br.ReadDouble() ;

            DllImportHelper.SetFieldData<double>(Code, FieldIndex.Amount, amount);
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.IndexAmount, amount);


            // （净价）开盘价
            float bandNetOpen = br.ReadSingle() ;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondNetOpen, bandNetOpen);
            // The net open, high and low also fill the generic Open, High and Low fields.
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, bandNetOpen);

            // 开盘价（到期收益率）
            float bondYTMOpen = br.ReadSingle() ;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMOpen, bondYTMOpen);

            // （净价）最高价
            float bondNetHigh = br.ReadSingle() ;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondNetHigh, bondNetHigh);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, bondNetHigh);

            // 最高价（到期收益率）
            float bondYTMHigh = br.ReadSingle() ;

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMHigh, bondYTMHigh);

            // （净价）均价
            float bondAveragePrie = br.ReadSingle() ;

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.AveragePrice, bondAveragePrie);

            // Amount is overwritten with volume times the net average price, so the amount read
            // from the body remains only in IndexAmount. The product is computed in float before
            // it widens to double. Example: volume 2000 and average 99.5 give 199000.
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.Amount, Convert.ToDouble(volume * bondAveragePrie));

            // 均价（到期收益率）
            float bondYTMAvg = br.ReadSingle()  ;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMAvg, bondYTMAvg);

            // （净价）最低
            float bondNetLow = br.ReadSingle() ;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondNetLow, bondNetLow);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, bondNetLow);

            // 最低价（到期收益率）
            float bondYTMLow = br.ReadSingle() ;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMLow, bondYTMLow);

            // 净价开盘价/到期收益率开盘价描述
            // 净价最高价/到期收益率最高价描述
            // 净价均价/到期收益率均价描述
            // 净价最低价/到期收益率最低价描述

            DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondNetYTMOpen,
                bandNetOpen.ToString() + '/' + bondYTMOpen.ToString());

            // Each of these strings joins the net value and the yield value with a slash, using
            // default float formatting under the current culture, for example 100.2/2.31.
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondNetYTMHigh,
                bondNetHigh.ToString() + '/' + bondYTMHigh.ToString());

            DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondDecAvgNetDecAvgYTM,
               bondAveragePrie.ToString() + '/' + bondYTMAvg.ToString());

            DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondNetYTMLow,
                bondNetLow.ToString() + '/' + bondYTMLow.ToString());

            // 最优卖价.净价
            // 最优卖价.到期收益率
            // 最佳卖价.券面总额

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondBestSellNet, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondBestSellYtm, br.ReadSingle());
            // The total face value arrives as an Int64 and is stored as a double.
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.BondBestSellTotalFaceValue, Convert.ToDouble(br.ReadInt64()));

            // 最佳卖价.做市商机构
            byte sellInitiatorLength = br.ReadByte()   ;

            // The initiator name has a one-byte length prefix, so it holds at most 255 bytes. A
            // zero length yields an empty string.
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondBestSellInitiator,
                Encoding.Default.GetString(br.ReadBytes(sellInitiatorLength)));

            // 最优买价.净价
            // 最优买价.到期收益率
            // 最佳买价.券面总额

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondBestBuyNet, br.ReadSingle());

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondBestBuyYtm, br.ReadSingle());

            DllImportHelper.SetFieldData<double>(Code, FieldIndex.BondBestBuyTotalFaceValue, Convert.ToDouble(br.ReadInt64()));

            // 最佳买价.做市商机构
            byte buyInitiatorLength = br.ReadByte()   ;

            // The buy side mirrors the sell side: net price, yield, face value, then a
            // length-prefixed initiator.
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondBestBuyInitiator,
                Encoding.Default.GetString(br.ReadBytes(buyInitiatorLength)));


            // The bond detail block below is present only for an unsuspended quote. For a
            // suspended one, the body ends after the buy initiator and none of these fields are
            // written.
            if (!isSuspend)
            {
                // 债券评级
                byte gradingLength = br.ReadByte() ;
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondStrZqpj,
                    Encoding.Default.GetString(br.ReadBytes(gradingLength)));

                // 期限

                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondBondperiod, br.ReadSingle());

                // 票面利率
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondNewrate, br.ReadSingle());

                // 债券余额
                DllImportHelper.SetFieldData<double>(Code, FieldIndex.ZQYE, Convert.ToDouble(br.ReadSingle()));

                // 条款说明
                byte clauseLength = br.ReadByte() ;

                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondStrTstk,
                    Encoding.Default.GetString(br.ReadBytes(clauseLength)));

                // 抵押品代码
                byte collateralCodeLength = br.ReadByte() ;

                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondIsVouch,
                  Encoding.Default.GetString(br.ReadBytes(collateralCodeLength)));

                // 发行人
                byte issuesLength = br.ReadByte() ;
                // The issuer name is kept in a local because the combined detail string at the end
                // needs it.
                string issues = Encoding.Default.GetString(br.ReadBytes(issuesLength)) ;
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondInstname, issues);

                // 主体评级
                byte bodyGradingLength = br.ReadByte() ;

                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondStrZtpj,
                    Encoding.Default.GetString(br.ReadBytes(bodyGradingLength)));


                // 剩余期限
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondTomrtyyear, br.ReadSingle());

                // 利率类型
                byte interestRateTypeLength = br.ReadByte();
                string interestRateName = Encoding.Default.GetString(br.ReadBytes(interestRateTypeLength));

                DllImportHelper.SetFieldData<string>(Code, FieldIndex.RateType, interestRateName);

                // 行权日
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BondExerciseDay, br.ReadInt32());

                // 交易市场
                byte tradeMarketLen = br.ReadByte() ;
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondTradeMarket,
                    Encoding.Default.GetString(br.ReadBytes(tradeMarketLen)));

                // 买断式回购净价赎回
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondCBNet, br.ReadSingle());

                // 买断式回购到期收益率赎回
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondCBYtm, br.ReadSingle());

                // 买断式回购交易截止日
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BondCBDate, br.ReadInt32());

                // 质押式回购净价
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondCSNet, br.ReadSingle());

                // 质押式回购到期收益率
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondCSYtm, br.ReadSingle());

                // 质押回购结算标准日
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BondCSDate, br.ReadInt32());

                // 质押式报价回购净价
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondSNNet, br.ReadSingle());

                // 质押式报价回购到期收益率
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondSNYtm, br.ReadSingle());

                // 质押式报价回购最新行使日
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BondSNDate, br.ReadInt32());

                // 债券类型
                byte bdTypeLength = br.ReadByte() ;
                string bdType = Encoding.Default.GetString(br.ReadBytes(bdTypeLength));

                // Bond type and industry are also kept for the combined detail string, and an
                // empty value becomes a dash. Example: issuer A with an empty type and industry X
                // gives A(─,X).
                if (string.IsNullOrEmpty(bdType))
                {
                    bdType = "─";
                }

                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondInstType, bdType);

                // 行业
                byte industryLength = br.ReadByte()   ;
                string industry = Encoding.Default.GetString(br.ReadBytes(industryLength));

                if (string.IsNullOrEmpty(industry))
                {
                    industry = "─";
                }

                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondInstIndustry, industry);

                // 发行人（债券类型，行业）

                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondInstDetail,
                string.Format("{0}({1},{2})", issues, bdType, industry));
            }

           
            // Returns true for both suspended and unsuspended quotes.
            return true;
        }

    }
}
