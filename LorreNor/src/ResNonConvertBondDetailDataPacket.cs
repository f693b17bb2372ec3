/*
 * Decodes the detail body for a non-convertible bond and stores each value per code through
 * DllImportHelper. A 64-bit code is mapped to an integer key through DetailData.EmCodeToUnicode,
 * then a flag selects a short update (seven yield floats) or a full record. The full record adds
 * length-prefixed texts, CB and CS net/yield/date groups, and a combined issuer description.
 * Afterwards, values already in the store are combined: fields 444 and 448 give a basis-point
 * spread, and fields 461 and 441 are summed into BondFullNow. The IsEqualZero overloads are the
 * zero tests for these derivations.
 */
using System;
using System.Text;
using ZenraBex;

/***************************************************************************
 * 非可转债的详细请求数据
***************************************************************************/

namespace LorreNor
{
    public class ResNonConvertBondDetailDataPacket : OrgDataPacket
    {
        /// <summary>
        /// Store key for this bond. TryGetValue sets it, and sets it to 0 when the code is unknown.
        /// </summary>
        public int Code = 0;

        protected override bool DecodingBody(System.IO.BinaryReader br)
        {
            // All seven floats are read into locals before any store write, but the reads
            // themselves must keep the wire order.
            long b = br.ReadInt64();
            string strCode = ConvertCodeOrg.ConvertLongToCode(b);
            // An unknown code returns false before any field is stored.
            if (false == DetailData.EmCodeToUnicode.TryGetValue(strCode, out Code))
                return false;

            bool isOnlyNow = br.ReadBoolean();

            float now = br.ReadSingle();
            float duration = br.ReadSingle();
            float convexity = br.ReadSingle();
            float open = br.ReadSingle();
            float avg = br.ReadSingle();
            float high = br.ReadSingle();
            float low = br.ReadSingle();

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondNowYTM, now);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondDuration, duration);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondConvexity, convexity);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMOpen, open);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMAvg, avg);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMHigh, high);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondYTMLow, low);

            if (false == isOnlyNow)
            {
                byte byLen = 0;
                string strZqpj = "";
                float tomrtyDays;
                float tomrtyDays2;
                // Each text field has a one-byte length prefix, so it spans at most 255 bytes. The
                // bytes are decoded with Encoding.Default.
                byLen = br.ReadByte();
                strZqpj = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                tomrtyDays = br.ReadSingle();

                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondStrZqpj, strZqpj);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondBondperiod, tomrtyDays);

                byLen = br.ReadByte();
                string strZtpj = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                // The tomrtyDays local is reused here. Its first value was already stored to
                // BondBondperiod, so the second read goes to BondTomrtyyear, and the next float,
                // tomrtyDays2, goes to BondNewrate.
                tomrtyDays = br.ReadSingle();
                tomrtyDays2 = br.ReadSingle();

                double AmtPub;
                // The issue amount arrives as a float and is widened to double before being
                // written to ZQYE.
                AmtPub = Convert.ToDouble(br.ReadSingle());


                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondStrZtpj, strZtpj);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondTomrtyyear, tomrtyDays);

                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondNewrate, tomrtyDays2);
                DllImportHelper.SetFieldData<double>(Code, FieldIndex.ZQYE, AmtPub);

                byLen = br.ReadByte();
                string rateType = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));

                float tempAI = br.ReadSingle();
                // Here the decoded rate-type text is written to the RateType field.
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.RateType, rateType);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondAI, tempAI);

                byLen = br.ReadByte();
                string guarantor = "";
                guarantor = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondStrTstk, guarantor);

                byLen = br.ReadByte();
                string guarantorType = "";
                guarantorType = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondIsVouch, guarantorType);

                int nCountingDays = br.ReadInt32();
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BondExerciseDay, nCountingDays);

                byLen = br.ReadByte();
                string strOpenWhere = "";
                strOpenWhere = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondTradeMarket, strOpenWhere);

                float preCYTM = 0;
                preCYTM = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondDecLcytm, preCYTM);

                // The CB and CS groups each occupy a float net value, a float yield and an Int32
                // date, read in that order.
                float cbNet;
                cbNet = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondCBNet, cbNet);

                float cbYTM;
                cbYTM = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondCBYtm, cbYTM);

                int cbDate = 0;
                cbDate = br.ReadInt32();
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BondCBDate, cbDate);

                float csNet;
                csNet = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondCSNet, csNet);

                float csYTM;
                csYTM = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondCSYtm, csYTM);

                int csDate = 0;
                csDate = br.ReadInt32();
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BondCSDate, csDate);

                byLen = br.ReadByte();
                string strInstname = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                // An empty name becomes the "─" placeholder, so the stored name and the composite
                // below never show a blank part.
                if (string.IsNullOrEmpty(strInstname) == true)
                    strInstname = "─";
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondInstname, strInstname);


                byLen = br.ReadByte();
                string strSubject = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                if (string.IsNullOrEmpty(strSubject) == true)
                    strSubject = "─";

                byLen = br.ReadByte();
                string strResource = System.Text.Encoding.Default.GetString(br.ReadBytes(byLen));
                if (string.IsNullOrEmpty(strResource) == true)
                    strResource = "─";

                // Subject and resource are stored only inside this composite. For example, name
                // "A", an empty subject and resource "B" give "A(─,B)".
                string strInstDetail = strInstname + "(" + strSubject + "," + strResource + ")";
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.BondInstDetail, strInstDetail);
            }

            float ZGJG = 0;
            float ZGBL = 0;

            // Fields 444 and 448 come from the store, not this packet. A zero value leaves the
            // local at 0, which skips the spread update below.
            float tempZGJG = DllImportHelper.GetFieldDataSingle(Code, (FieldIndex)444);
            if (false == IsEqualZero(tempZGJG))
                ZGJG = tempZGJG;

            float tempZGBL = DllImportHelper.GetFieldDataSingle(Code, (FieldIndex)448);
            if (false == IsEqualZero(tempZGBL))
                ZGBL = tempZGBL;

            if (false == IsEqualZero(ZGJG) && false == IsEqualZero(ZGBL))
            {
                // For example, ZGBL 3.25 and ZGJG 3.10 give about 15 basis points. Here ZGBL is
                // formatted with four decimals, giving "3.2500(15.00BP)".
                float tempRange = (ZGBL - ZGJG) * 100;

                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondDiffRangeYTM, tempRange);
                string strYTMAndBP = string.Format("{0}({1}BP)", ZGBL == 0 ? "─" : ZGBL.ToString("F4"), ZGBL == 0 ? "─" : tempRange.ToString("F2"));
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.YTMAndBP, strYTMAndBP);
            }

            // Fields 461 and 441 are read from the store. Only when both are nonzero is their sum
            // written, e.g. 100.2 + 1.5 = 101.7; otherwise BondFullNow keeps its previous value.
            float tradingShares = DllImportHelper.GetFieldDataSingle(Code, (FieldIndex)461);
            float remainingPrincipal = DllImportHelper.GetFieldDataSingle(Code, (FieldIndex)441);

            if (false == IsEqualZero(tradingShares) && false == IsEqualZero(remainingPrincipal))
            {
                float temp = tradingShares + remainingPrincipal;
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BondFullNow, temp);
            }




            return true;
        }

        /// <summary>
        /// Single.Epsilon is the smallest positive float, so only +0 and -0 pass this test. Every
        /// other value, including NaN and tiny subnormals, returns false.
        /// </summary>
        public static bool IsEqualZero(float f)
        {
            if (f > -Single.Epsilon &&
                f < Single.Epsilon) return true;
            return false;
        }
        /// <summary>
        /// Same test for doubles using Double.Epsilon: only +0 and -0 return true.
        /// </summary>
        public static bool IsEqualZero(double d)
        {
            if ((d > -Double.Epsilon) &&
                (d < Double.Epsilon)) return true;
            return false;
        }
    }
}
