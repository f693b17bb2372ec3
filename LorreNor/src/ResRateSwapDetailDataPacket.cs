/*
 * Decodes the detail body for one interest rate swap and writes its values per code through
 * DllImportHelper. The 64-bit code is cast directly to the integer store key, with no map lookup,
 * so decoding always returns true. Every packet carries the current price, average, previous
 * close, date, time and open/high/low. A full packet also carries seven prior-period values and a
 * description. From the current price and the prior-period values, received or previously stored,
 * it computes six moving averages and writes them on every packet.
 */
using System;
using System.Text;
using ZenraBex;

/***************************************************************************
 * 利率互换的详细请求数据
***************************************************************************/

namespace LorreNor
{
    public class ResRateSwapDetailDataPacket : OrgDataPacket
    {
        /// <summary>
        /// Backing field for Code. It is written only by DecodingBody through the private setter.
        /// </summary>
        private int _code = 0;

        public int Code
        {
            get { return _code; }
            private set { _code = value; }
        }

        /// <summary>
        /// Single.Epsilon is the smallest positive float, so only +0 and -0 count as zero here. NaN
        /// and every nonzero value return false.
        /// </summary>
        public static bool IsEqualZero(float f)
        {
            if (f > -Single.Epsilon &&
                f < Single.Epsilon) return true;
            return false;
        }
        /// <summary>
        /// Double counterpart: only +0 and -0 return true.
        /// </summary>
        public static bool IsEqualZero(double d)
        {
            if ((d > -Double.Epsilon) &&
                (d < Double.Epsilon)) return true;
            return false;
        }
        protected override bool DecodingBody(System.IO.BinaryReader br)
        {

            // The 64-bit wire value is cast to int and used as the store key as is.
            Code = (int)br.ReadInt64();

            bool isOnlyNow = br.ReadBoolean();

            float now = br.ReadSingle();
            float decAvgPrice = br.ReadSingle();
            float perClose = br.ReadSingle();

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, now);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateDecAvgPrice, decAvgPrice);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreClose, perClose);

            // Both values must be nonzero; otherwise Difference and DifferRange keep their
            // previous contents. For example, now 2.6 and previous close 2.5 give 0.1 and 0.04, a
            // fraction rather than a percentage.
            if (false == IsEqualZero(now) && false == IsEqualZero(perClose))
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, now - perClose);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, (now - perClose) / perClose);
            }

            // Date, time, open, high and low are present in every packet, ahead of the optional
            // block.
            int tempDate = br.ReadInt32();
            int tempTime = br.ReadInt32();
            float tempOpen = br.ReadSingle();
            float tempHigh = br.ReadSingle();
            float tempLow = br.ReadSingle();

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.Date, tempDate);
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.Time, tempTime);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, tempOpen);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, tempHigh);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, tempLow);

            float RatePreDecPrice = 0;
            float RateAvgPricePre4D = 0;
            float RateAvgPricePre9D = 0;
            float RateAvgPricePre19D = 0;
            float RateAvgPricePre59D = 0;
            float RateAvgPricePre119D = 0;
            float RateAvgPricePre249D = 0;

            // The full block holds seven floats followed by a description.
            if (false == isOnlyNow)
            {
                RatePreDecPrice = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.RatePreDecPrice, RatePreDecPrice);

                // Each average below adds Now and divides by N, so the received Pre(N-1)D value
                // serves as the sum of the previous N-1 prices.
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
                // The description's length prefix is an Int16 rather than a byte.
                Len = br.ReadInt16();
                strDes = System.Text.Encoding.Default.GetString(br.ReadBytes(Len));
                DllImportHelper.SetFieldData<string>(Code, FieldIndex.Ratedes, strDes);
            }
            else
            {
                // A short update reuses the sums stored by an earlier full packet. A zero stored
                // value leaves the local at 0.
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

            // Example: Now 2.5 with RateAvgPricePre4D 10.0 gives (2.5+10.0)/5 = 2.5. If the stored
            // sum is zero on a short update, the result is Now/5, i.e. 0.5.
            float RateAvgPrice5D = (now + RateAvgPricePre4D) / 5;
            float RateAvgPrice10D = (now + RateAvgPricePre9D) / 10;
            float RateAvgPrice20D = (now + RateAvgPricePre19D) / 20;
            float RateAvgPrice60D = (now + RateAvgPricePre59D) / 60;
            float RateAvgPrice120D = (now + RateAvgPricePre119D) / 120;
            float RateAvgPrice250D = (now + RateAvgPricePre249D) / 250;

            // All six averages are rewritten on every packet, whether full or short.
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPrice5D, RateAvgPrice5D);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPrice10D, RateAvgPrice10D);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPrice20D, RateAvgPrice20D);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPrice60D, RateAvgPrice60D);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPrice120D, RateAvgPrice120D);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.RateAvgPrice250D, RateAvgPrice250D);

            return true;
        }
    }
}
