/*
 * Decodes a rate quote for one code and derives the change and moving averages into the field
 * store. A leading flag selects the layout. When it is false the packet carries prior-period
 * values and a description; when it is true those are omitted and the values stored by an earlier
 * decode are used.
 */
using System.IO;
using System.Text;

namespace LorreNor
{
	public class ResShiborDetailDataPacket : OrgDataPacket
	{
		private int _code;
		public int Code
		{
			get
			{
				return this._code;
			}
			private set
			{
				this._code = value;
			}
		}
		protected override bool DecodingBody(BinaryReader br)
		{
			// The Int64 code is cast straight to int, with no table lookup.
			this.Code = (int)br.ReadInt64();
			bool flag = br.ReadBoolean();
			float fieldValue = br.ReadSingle();
			float fieldValue2 = br.ReadSingle();
			// Now and PreClose are stored before the zero test, so zeros are still written.
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.Now, fieldValue);
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.PreClose, fieldValue2);
			// Change and change ratio are written only when both rates are nonzero. For example,
			// now 2.1 and previous close 2.0 give Difference 0.1 and DifferRange 0.05.
			if (!ResShiborDetailDataPacket.IsEqualZero(fieldValue) && !ResShiborDetailDataPacket.IsEqualZero(fieldValue2))
			{
				float fieldValue3 = (fieldValue - fieldValue2) / fieldValue2;
				float fieldValue4 = fieldValue - fieldValue2;
				DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.DifferRange, fieldValue3);
				DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.Difference, fieldValue4);
			}
			int fieldValue5 = br.ReadInt32();
			int fieldValue6 = br.ReadInt32();
			float fieldValue7 = br.ReadSingle();
			float fieldValue8 = br.ReadSingle();
			float fieldValue9 = br.ReadSingle();
			// BondDate and Time are stored exactly as the Int32 values received.
			DllImportHelper.SetFieldData<int>(this.Code, FieldIndex.BondDate, fieldValue5);
			DllImportHelper.SetFieldData<int>(this.Code, FieldIndex.Time, fieldValue6);
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.Open, fieldValue7);
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.High, fieldValue8);
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.Low, fieldValue9);
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			float num5 = 0f;
			float num6 = 0f;
			// Fields must be read in this order. The six prior values and the Int16-prefixed
			// description exist only when the flag is false, and the description is decoded with
			// Encoding.Default rather than GBK.
			if (!flag)
			{
				num = br.ReadSingle();
				DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.RateAvgPricePre4D, num);
				num2 = br.ReadSingle();
				DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.RateAvgPricePre9D, num2);
				num3 = br.ReadSingle();
				DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.RateAvgPricePre19D, num3);
				num4 = br.ReadSingle();
				DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.RateAvgPricePre59D, num4);
				num5 = br.ReadSingle();
				DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.RateAvgPricePre119D, num5);
				num6 = br.ReadSingle();
				DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.RateAvgPricePre249D, num6);
				short count = br.ReadInt16();
				string fieldValue10 = Encoding.Default.GetString(br.ReadBytes(count));
				DllImportHelper.SetFieldData<string>(this.Code, FieldIndex.Ratedes, fieldValue10);
			}
			else
			{
				// Each stored value replaces the local zero only when it is nonzero, so a missing
				// value leaves 0 either way.
				float fieldDataSingle = DllImportHelper.GetFieldDataSingle(this.Code, FieldIndex.RateAvgPricePre4D);
				if (!ResShiborDetailDataPacket.IsEqualZero(fieldDataSingle))
				{
					num = fieldDataSingle;
				}
				float fieldDataSingle2 = DllImportHelper.GetFieldDataSingle(this.Code, FieldIndex.RateAvgPricePre9D);
				if (!ResShiborDetailDataPacket.IsEqualZero(fieldDataSingle2))
				{
					num2 = fieldDataSingle2;
				}
				float fieldDataSingle3 = DllImportHelper.GetFieldDataSingle(this.Code, FieldIndex.RateAvgPricePre19D);
				if (!ResShiborDetailDataPacket.IsEqualZero(fieldDataSingle3))
				{
					num3 = fieldDataSingle3;
				}
				float fieldDataSingle4 = DllImportHelper.GetFieldDataSingle(this.Code, FieldIndex.RateAvgPricePre59D);
				if (!ResShiborDetailDataPacket.IsEqualZero(fieldDataSingle4))
				{
					num4 = fieldDataSingle4;
				}
				float fieldDataSingle5 = DllImportHelper.GetFieldDataSingle(this.Code, FieldIndex.RateAvgPricePre119D);
				if (!ResShiborDetailDataPacket.IsEqualZero(fieldDataSingle5))
				{
					num5 = fieldDataSingle5;
				}
				float fieldDataSingle6 = DllImportHelper.GetFieldDataSingle(this.Code, FieldIndex.RateAvgPricePre249D);
				if (!ResShiborDetailDataPacket.IsEqualZero(fieldDataSingle6))
				{
					num6 = fieldDataSingle6;
				}
			}
			// Each average is (Now + stored prior value) / N. Now 2.0 with RateAvgPricePre4D 8.0
			// gives a 5-day value of 2.0; with a prior value of 0 the result is Now / N.
			float fieldValue11 = (fieldValue + num) / 5f;
			float fieldValue12 = (fieldValue + num2) / 10f;
			float fieldValue13 = (fieldValue + num3) / 20f;
			float fieldValue14 = (fieldValue + num4) / 60f;
			float fieldValue15 = (fieldValue + num5) / 120f;
			float fieldValue16 = (fieldValue + num6) / 250f;
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.RateAvgPrice5D, fieldValue11);
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.RateAvgPrice10D, fieldValue12);
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.RateAvgPrice20D, fieldValue13);
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.RateAvgPrice60D, fieldValue14);
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.RateAvgPrice120D, fieldValue15);
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.RateAvgPrice250D, fieldValue16);
			return true;
		}
		/// <summary>
		/// This is the same exact-zero test as in the depth-analysis packet: true only for 0 and
		/// -0, and false for NaN.
		/// </summary>
		public static bool IsEqualZero(float f)
		{
			return f > -1E-45f && f < 1.40129846E-45f;
		}
		public static bool IsEqualZero(double d)
		{
			return d > -5E-324 && d < 4.9E-324;
		}
	}
}
