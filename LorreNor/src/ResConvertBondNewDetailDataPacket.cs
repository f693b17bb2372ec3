/*
 * Reads a convertible bond detail reply from a binary stream and writes each decoded value into
 * the per-security field store, keyed by the int that the code lookup table gives. DecodingBody
 * reads the yield block and the stock price on every reply, and the descriptive block only on a
 * full reply; on a now-only reply it reloads the conversion value and conversion rate that an
 * earlier full reply stored. It then derives a yield spread and three rates from stored and
 * just-read values. The current price used by those rates is read from the store, since this reply
 * does not carry it.
 */
using System;
using System.Text;
using ZenraBex;

/***************************************************************************
 * 可转债的详细请求数据
***************************************************************************/

namespace LorreNor
{
    /// <summary>
    /// Same layout as the older convertible bond reply, plus a stock price after the yield figures,
    /// which feeds two more derived rates.
    /// </summary>
    public class ResConvertBondNewDetailDataPacket : OrgDataPacket
    {
        /// <summary>
        /// Store key of the security decoded last; DecodingBody writes it through the lookup and
        /// passes it to every field read and write.
        /// </summary>
        public int Code = 0;

        /// <summary>
        /// Reads fields strictly in wire order, so moving or dropping one read shifts every later
        /// value; a stream that ends before a fixed-size read makes BinaryReader throw instead of
        /// returning false.
        /// </summary>
        protected override bool DecodingBody(System.IO.BinaryReader br)
        {
            long b = br.ReadInt64();
            string strCode = ConvertCodeOrg.ConvertLongToCode(b);
            if(false == DetailData.EmCodeToUnicode.TryGetValue(strCode,out Code))
                return false;

            // The flag comes before the yield figures on the wire and decides only whether the
            // descriptive block after the stock price is present.
            bool isOnlyNow = br.ReadBoolean(); 
            
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondNowYTM, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondDuration, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondConvexity, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMOpen, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMAvg, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMHigh, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMLow, br.ReadSingle());
            // This read comes before the now-only branch, so it is present in every reply of this
            // type.
            float tempStockPrice = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondStockPrice, tempStockPrice);

            float CZJZ = 0;
            // Kept outside the branch so the derived rates also work on a now-only reply, which
            // takes the value from the store.
            float convertRate = 0;
            if (false == isOnlyNow)
            {
                byte byLen = 0;
                string strZqpj = "";
                // If fewer than byLen bytes remain, ReadBytes returns what is left without
                // throwing, and the shorter text is stored.
                byLen = br.ReadByte();
                strZqpj = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondStrZqpj, strZqpj);

                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondBondperiod, br.ReadSingle());

                byLen = br.ReadByte();
                string strZtpj = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondStrZtpj, strZtpj);

                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondTomrtyyear, br.ReadSingle());

                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondNewrate, br.ReadSingle());

                // The balance is written through the double overload, so readers of ZQYE get a
                // double even though the wire value is a 4-byte single.
                DllImportHelper.SetFieldData<double>(Code, FieldIndex.ZQYE, Convert.ToDouble( br.ReadSingle()));

                byLen = br.ReadByte();
                string rateType = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                // The rate type is stored under RateType here, not BondType as in the older
                // packet.
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.RateType, rateType);

                float tempAI = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondAI, tempAI);

                byLen = br.ReadByte();
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondStrTstk, System.Text.Encoding.Default.GetString(br.ReadBytes(byLen)));

                byLen = br.ReadByte();
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondIsVouch, System.Text.Encoding.Default.GetString(br.ReadBytes(byLen)));

                // The exercise day is the one 4-byte int in this block; reading it as a single
                // would give a wrong value for this field.
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BondExerciseDay, br.ReadInt32());

                byLen = br.ReadByte();
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondTradeMarket, System.Text.Encoding.Default.GetString(br.ReadBytes(byLen)));


                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondDecLcytm, br.ReadSingle());

                // Kept in a local as well as stored, because the stock-based rates at the end use
                // it.
                convertRate = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondConversionRate, convertRate);

                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondSwapPrice, br.ReadSingle());
                CZJZ = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.CZJZ, CZJZ);

            }
            else
            {
                CZJZ = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.CZJZ); //CZJZ
                // On a now-only reply the conversion rate comes from the store, filled by an
                // earlier full reply.
                convertRate = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.BondConversionRate);
            }

            float ZGJG = 0;
            float ZGBL = 0;

            // Both figures are read back from the store by raw field number, so the spread uses
            // whatever those slots hold at this moment.
            ZGJG = DllImportHelper.GetFieldDataSingle(Code, (FieldIndex)444);
            ZGBL = DllImportHelper.GetFieldDataSingle(Code, (FieldIndex)448);

            if (ZGJG != 0 && ZGBL != 0)
            {
                // E.g. ZGBL 3.25 and ZGJG 3.10 give (3.25 − 3.10) × 100 = 15, stored as the spread
                // and shown as "3.2500(15.00BP)"; a lower ZGBL gives a negative spread.
                float tempRange = (ZGBL - ZGJG) * 100;
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondDiffRangeYTM, tempRange);

                // The yield uses four decimals here, against two in the older convertible bond
                // packet.
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.YTMAndBP, string.Format("{0}({1}BP)", ZGBL == 0 ? "─" : ZGBL.ToString("F4"), ZGBL == 0 ? "─" : tempRange.ToString("F2")));
            }


            //CZYJL                         折溢价率  -计算
            CalculateDetailCZYJL(Code, CZJZ);


            //ZGJZ      正股净值  -计算
            CalculateDetailZGJZ(Code, tempStockPrice, convertRate);


            //ZGYJL                         正股溢价率  -计算
            CalculateDetailZGYJL(Code, tempStockPrice, convertRate);


            // Returns true whenever the code was found, whether or not any derived field could be
            // computed.
            return true;
        }

        //CZYJL                         折溢价率  -计算
        private void CalculateDetailCZYJL(int Code, float CZJZ)
        {
            float tempCZYJL = 0;

            // The current price comes from the store, not from this reply.
            float tempNow = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.Now);

            // Skipped when the conversion value is zero by the store's zero test; e.g. price 120
            // and value 100 give (120 − 100) / 100 = 0.2.
            if (!DllImportHelper.EqualZero(CZJZ))
            {
                tempCZYJL = (tempNow - CZJZ) / CZJZ;
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.CZYJL, tempCZYJL);
            }
        }

        //ZGJZ      正股净值  -计算
        private void CalculateDetailZGJZ(int Code, float zgjg, float zgbl)
        {
            // DecodingBody passes the stock price and the conversion rate here, e.g. 10.5 × 9.5 =
            // 99.75; the product is stored even when it is 0.
            float ZGJZ = zgjg * zgbl;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.ZGJZ, ZGJZ);
        }

        //ZGYJL                         正股溢价率  -计算
        private void CalculateDetailZGYJL(int Code, float zgjg, float zgbl)
        {
            // Recomputes the same product as CalculateDetailZGJZ instead of reading it back from
            // the store.
            float ZGJZ = zgjg * zgbl;

            // A zero product, from a zero stock price or conversion rate, leaves the ZGYJL field
            // unchanged.
            if (DllImportHelper.EqualZero(ZGJZ))
                return;

            float tempNow = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.Now);
            // E.g. current price 110 and product 100 give (110 − 100) / 100 = 0.1.
            float ZGYJL = (tempNow - ZGJZ) / ZGJZ;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.ZGYJL, ZGYJL);

        }

    }
}
