/*
 * Decodes the detail body for one convertible bond and writes each value into a per-code field
 * store through DllImportHelper. The body opens with a 64-bit code, which
 * DetailData.EmCodeToUnicode maps to the integer key used for every write. A flag follows: a short
 * update carries only seven yield floats, while a full record adds ratings, text attributes,
 * prices and CZJZ. After the wire fields are stored, fields 444 and 448 are read back from the
 * store to derive a basis-point spread. CalculateDetailCZYJL then derives CZYJL from the stored
 * Now price and CZJZ.
 */
using System;
using System.Text;
using ZenraBex;

/***************************************************************************
 * 可转债的详细请求数据
***************************************************************************/

namespace LorreNor
{
    public class ResConvertBondDetailDataPacket : OrgDataPacket
    {
        /// <summary>
        /// Store key for this bond. TryGetValue in DecodingBody sets it, and sets it to 0 when the
        /// code is not in the map.
        /// </summary>
        public int Code = 0;

        /// <summary>
        /// Reads follow the exact wire order, so changing the order or size of any read shifts
        /// every later field. Returns false only for an unknown code.
        /// </summary>
        protected override bool DecodingBody(System.IO.BinaryReader br)
        {
            long b = br.ReadInt64();
            string strCode = ConvertCodeOrg.ConvertLongToCode(b);
            // An unknown code stops decoding before anything is stored, so the rest of the body is
            // not read here.
            if(false == DetailData.EmCodeToUnicode.TryGetValue(strCode,out Code))
                return false;

            // When true, the body ends after the seven floats below. CZJZ then comes from the
            // store instead of the wire.
            bool isOnlyNow = br.ReadBoolean(); 
            
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondNowYTM, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondDuration, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondConvexity, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMOpen, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMAvg, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMHigh, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMLow, br.ReadSingle());

            float CZJZ = 0;
            if (false == isOnlyNow)
            {
                byte byLen = 0;
                string strZqpj = "";
                // Each text field has a one-byte length prefix, so it spans at most 255 bytes. The
                // bytes are decoded with Encoding.Default.
                byLen = br.ReadByte();
                strZqpj = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondStrZqpj, strZqpj);

                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondBondperiod, br.ReadSingle());

                byLen = br.ReadByte();
                string strZtpj = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondStrZtpj, strZtpj);

                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondTomrtyyear, br.ReadSingle());

                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondNewrate, br.ReadSingle());

                // ZQYE arrives as a float and is widened to double, because the store is written
                // with the double overload for this field.
                DllImportHelper.SetFieldData<double>(Code, FieldIndex.ZQYE, Convert.ToDouble( br.ReadSingle()));

                byLen = br.ReadByte();
                string rateType = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondType, rateType);

                float tempAI = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondAI, tempAI);

                byLen = br.ReadByte();
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondStrTstk, System.Text.Encoding.Default.GetString(br.ReadBytes(byLen)));

                byLen = br.ReadByte();
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondIsVouch, System.Text.Encoding.Default.GetString(br.ReadBytes(byLen)));

                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BondExerciseDay, br.ReadInt32());

                byLen = br.ReadByte();
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondTradeMarket, System.Text.Encoding.Default.GetString(br.ReadBytes(byLen)));


                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondDecLcytm, br.ReadSingle());

                float tempBondConversionRate = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondConversionRate, tempBondConversionRate);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondSwapPrice, br.ReadSingle());

                CZJZ = br.ReadSingle();
                
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.CZJZ, CZJZ);
            }
            else
            {
                // A short update reuses the CZJZ stored by an earlier full record, so CZYJL can
                // still be recomputed against the current Now.
                CZJZ = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.CZJZ); //CZJZ
            }
            float ZGJG = 0;
            float ZGBL = 0;

            // Fields 444 and 448 come from the store, not from this packet, so they hold whatever
            // was last written for this code.
            ZGJG = DllImportHelper.GetFieldDataSingle(Code, (FieldIndex)444);
            ZGBL = DllImportHelper.GetFieldDataSingle(Code, (FieldIndex)448);

            // Exact float comparison. If either value is zero, BondDiffRangeYTM and YTMAndBP keep
            // their previous contents.
            if (ZGJG != 0 && ZGBL != 0)
            {
                // The difference is scaled by 100. For example, ZGBL 3.25 and ZGJG 3.10 give about
                // 15, which formats as "3.25(15.00BP)".
                float tempRange = (ZGBL - ZGJG) * 100;
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondDiffRangeYTM, tempRange);

                DllImportHelper.SetFieldData<string>(Code, FieldIndex.YTMAndBP, string.Format("{0}({1}BP)", ZGBL == 0 ? "─" : ZGBL.ToString("F2"), ZGBL == 0 ? "─" : tempRange.ToString("F2")));
            }


            //CZYJL                         折溢价率  -计算
            CalculateDetailCZYJL(Code, CZJZ);


            return true;
        }

        //CZYJL                         折溢价率  -计算
        private void CalculateDetailCZYJL(int Code, float CZJZ)
        {
            float tempCZYJL = 0;

            // Now is not carried in this packet. It is read from the store, so it reflects the
            // last price written for this code.
            float tempNow = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.Now);

            // Example: Now 110 with CZJZ 100 gives (110-100)/100 = 0.1. When EqualZero reports
            // CZJZ as zero, nothing is written and the previous CZYJL remains.
            if (!DllImportHelper.EqualZero(CZJZ))
            {
                tempCZYJL = (tempNow - CZJZ) / CZJZ;
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.CZYJL, tempCZYJL);
            }
        }


    }
}
