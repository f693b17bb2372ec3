/*
 * Decodes an interbank repurchase detail reply from a binary stream and writes each value into the
 * per-security field store under the reply's own code, with no lookup. DecodingBody first stores
 * the quote block that every reply carries, then on a full reply reads six previous-day sums and a
 * description, and on a now-only reply reloads the sums from the store instead. It derives change
 * and change ratio when price and previous close are both non-zero, and six moving averages that
 * are written on every reply. The IsEqualZero overloads supply the zero test for these steps.
 */
using System;
using System.Text;
using ZenraBex;

/***************************************************************************
 * 银行间回购的详细请求数据
***************************************************************************/

namespace LorreNor
{
    /// <summary>
    /// Decodes interbank repurchase detail data; the layout differs from the swap reply by having a
    /// volume field and no date field.
    /// </summary>
    public class ResInterBankRepurchaseDetailDataPacket : OrgDataPacket
    {
        /// <summary>
        /// Backing field for Code; only this class can change it, through the private setter.
        /// </summary>
        private int _code = 0;

        public int Code
        {
            get { return _code; }
            private set { _code = value; }
        }

        /// <summary>
        /// Returns true on every path that finishes; with no code lookup no reply is rejected, and
        /// a stream that ends before a fixed-size read makes BinaryReader throw.
        /// </summary>
        protected override bool DecodingBody(System.IO.BinaryReader br)
        {

            // The code is truncated to int and used directly as the store key.
            Code = (int)br.ReadInt64();

            // The flag sits between the code and the quote block and decides only whether the tail
            // block after the low price is on the wire.
            bool isOnlyNow = br.ReadBoolean();

            // Kept in a local after storing because both the change figures and all six averages
            // use it.
            float now = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, now);

            float decAvgPrice = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateDecAvgPrice, decAvgPrice);
            // The same average is written to two fields so either one can be read.
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.AveragePrice, decAvgPrice);

            float perClose = br.ReadSingle();
            // The previous close is the base of the change ratio, so it must be non-zero for those
            // fields to be written.
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreClose, perClose);

            // Volume is a 64-bit int and is written to both volume fields.
            long volume = br.ReadInt64();
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.Volume, volume);
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.IndexVolume, volume);

            // Time is a 4-byte int with no date before it, so the open price follows it directly
            // on the wire.
            int tempTime = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.Time, tempTime);

            // Open, high and low follow the time in every reply, now-only or not.
            float tempOpen = br.ReadSingle();
            float tempHigh = br.ReadSingle();
            float tempLow = br.ReadSingle();

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, tempOpen);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, tempHigh);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, tempLow);


            // Change and change ratio are written only when both prices are non-zero, which avoids
            // division by zero.
            if (false == IsEqualZero(now) && false == IsEqualZero(perClose))
            {
                // E.g. now 2.10 and previous close 2.00 give a ratio of 0.05 and a change of 0.10.
                float differRange = (now - perClose) / perClose;
                float difference = now - perClose;

                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, differRange);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, difference);
            }


            // RatePreDecPrice is only read and stored; the six sums start at 0 and are filled by
            // one of the two branches before the averages use them.
            float RatePreDecPrice = 0;
            float RateAvgPricePre4D = 0;
            float RateAvgPricePre9D = 0;
            float RateAvgPricePre19D = 0;
            float RateAvgPricePre59D = 0;
            float RateAvgPricePre119D = 0;
            float RateAvgPricePre249D = 0;
            if (false == isOnlyNow)
            {
                // Full reply only: seven 4-byte singles follow the low price in this fixed order,
                // then the description.
                RatePreDecPrice = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.RatePreDecPrice, RatePreDecPrice);

                RateAvgPricePre4D = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPricePre4D, RateAvgPricePre4D);

                RateAvgPricePre9D = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPricePre9D, RateAvgPricePre9D);

                RateAvgPricePre19D = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPricePre19D, RateAvgPricePre19D);

                RateAvgPricePre59D = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPricePre59D, RateAvgPricePre59D);

                RateAvgPricePre119D = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPricePre119D, RateAvgPricePre119D);

                RateAvgPricePre249D = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPricePre249D, RateAvgPricePre249D);

                short Len = 0;
                string strDes = "";
                // The description length is a two-byte Int16.
                Len = br.ReadInt16();
                // If fewer than Len bytes remain, ReadBytes returns what is left without throwing,
                // and the shorter text is stored.
                strDes = System.Text.Encoding.Default.GetString(br.ReadBytes(Len));
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.Ratedes, strDes);
            }
            else
            {
                // Store fields 326 to 331 hold the earlier sums, from 4 days to 249 days; a value
                // of zero keeps 0.
                float tempFloat1 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.RateAvgPricePre4D);
                if (false == IsEqualZero(tempFloat1))
                    RateAvgPricePre4D = tempFloat1;

                float tempFloat2 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.RateAvgPricePre9D);
                if (false == IsEqualZero(tempFloat2))
                    RateAvgPricePre9D = tempFloat2;

                float tempFloat3 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.RateAvgPricePre19D);
                if (false == IsEqualZero(tempFloat3))
                    RateAvgPricePre19D = tempFloat3;

                float tempFloat4 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.RateAvgPricePre59D);
                if (false == IsEqualZero(tempFloat4))
                    RateAvgPricePre59D = tempFloat4;

                float tempFloat5 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.RateAvgPricePre119D);
                if (false == IsEqualZero(tempFloat5))
                    RateAvgPricePre119D = tempFloat5;

                float tempFloat6 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.RateAvgPricePre249D);
                if (false == IsEqualZero(tempFloat6))
                    RateAvgPricePre249D = tempFloat6;
            }

            // Average = (today + sum of the previous n−1 days) / n, e.g. (3.0 + 27.0) / 10 = 3.0.
            float RateAvgPrice5D = (now + RateAvgPricePre4D) / 5;
            // Each divisor is one more than the number of days in its sum, e.g. the 9-day sum plus
            // today over 10.
            float RateAvgPrice10D = (now + RateAvgPricePre9D) / 10;
            float RateAvgPrice20D = (now + RateAvgPricePre19D) / 20;
            float RateAvgPrice60D = (now + RateAvgPricePre59D) / 60;
            float RateAvgPrice120D = (now + RateAvgPricePre119D) / 120;
            float RateAvgPrice250D = (now + RateAvgPricePre249D) / 250;

            // The averages are written on both reply kinds, so a now-only reply refreshes all six
            // with the new price.
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPrice5D, RateAvgPrice5D);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPrice10D, RateAvgPrice10D);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPrice20D, RateAvgPrice20D);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPrice60D, RateAvgPrice60D);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPrice120D, RateAvgPrice120D);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPrice250D, RateAvgPrice250D);


            return true;
        }

        /// <summary>
        /// True only for values strictly inside ±Epsilon, in effect exactly zero.
        /// </summary>
        public static bool IsEqualZero(float f)
        {
            if (f > -Single.Epsilon &&
                f < Single.Epsilon) return true;
            return false;
        }
        /// <summary>
        /// Double counterpart; Double.Epsilon is the smallest positive double, so 0 and −0 are the
        /// only values that pass.
        /// </summary>
        public static bool IsEqualZero(double d)
        {
            if ((d > -Double.Epsilon) &&
                (d < Double.Epsilon)) return true;
            return false;
        }
    }
}
