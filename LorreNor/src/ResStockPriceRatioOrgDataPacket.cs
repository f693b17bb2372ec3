/*
 * Decodes a price-comparison quote packet through the base report decoder, then derives
 * cross-listing figures from the native field store and writes them onto the A-share code. For
 * every code in CodeList, CalculateData branches on market type. A shares get their own change and
 * change ratio. H and B shares that ABHRelationCache links to an A share have their price,
 * converted price, change, amount, premium and price ratios written onto that A share.
 * BuildChangedFieldIndex does the matching bookkeeping: it renames H and B field indexes and files
 * them under the linked A code in ChangedFields, so the A-share entry records which derived fields
 * changed.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 返回股价比价行情数据包
    /// </summary>
    public class ResStockPriceRatioOrgDataPacket : ResBlockReportDataPacket
    {
        protected override bool DecodingBody(BinaryReader br)
        {
            // The base decoder runs first, and CalculateData then reads CodeList and the current
            // field values. The base return value is ignored, and this override returns true.
            base.DecodingBody(br);

            CalculateData();

            return true;
        }

        /// <summary>
        /// Computes per-code derived fields. A null or empty CodeList returns at once, and any
        /// exception stops the pass for the remaining codes without leaving the method.
        /// </summary>
        private void CalculateData()
        {
            if (CodeList == null || CodeList.Count == 0)
            {
                return;
            }

            // Each code's partner lookup goes through this relation cache; in the H and B
            // branches, codes without a partner are skipped.
            ABHRelationCache relationCache = ABHRelationCache.CreateInstance();

            try
            {
                // 股价比价
                for (int i = 0; i < CodeList.Count; ++i)
                {
                    int currentCode = CodeList[i];

                    int AcurrentCode = 0;

                    MarketType type = DllImportHelper.GetMarketType(currentCode);

                    string HCode = string.Empty;
                    string BCode = string.Empty;

                    // All values are declared inside the loop, so each code starts from 0, and any
                    // guard that fails leaves 0 as the value written back.
                    float Hfield = 0;
                    float Bfield = 0;

                    float Mfield1 = 0;
                    float Mfield2 = 0;
                    float Mfield3 = 0;
                    float Mfield3New = 0;
                    float Mfield4 = 0;
                    float Mfield5 = 0;
                    float Mfield6 = 0;

                    float Mfield7 = 0;
                    float Mfield8 = 0;
                    float Mfield9 = 0;
                    float Mfield10 = 0;

                    float Mfield11 = 0;


                   
                    double Mfield12 = 0;

                    switch (type)
                    {
                        case MarketType.SHALev1:
                        case MarketType.SHALev2:
                        case MarketType.SZALev1:
                        case MarketType.SZALev2:
                            // Example for an A share: Now 10.5 and PreClose 10 give Difference 0.5
                            // and DifferRange 0.05, a fraction rather than a percent. With Now 0,
                            // both are written as 0.
                            Mfield2 = DllImportHelper.GetFieldDataSingle(currentCode, FieldIndex.Now);
                            Mfield5 = DllImportHelper.GetFieldDataSingle(currentCode, FieldIndex.PreClose);

                            if (Mfield2 != 0)
                            {
                                Mfield6 = Mfield2 - Mfield5;
                                if (Mfield5 != 0)
                                {
                                    Mfield7 = Mfield6 / Mfield5;
                                }
                            }

                            // The results go back onto the same A code, overwriting its Difference
                            // and DifferRange fields.
                            DllImportHelper.SetFieldData<float>(currentCode, FieldIndex.Difference, Mfield6);
                            DllImportHelper.SetFieldData<float>(currentCode, FieldIndex.DifferRange, Mfield7);

                            break;

                        case MarketType.HK:

                            if(relationCache.TryGetAStockIDByHStock(currentCode, out AcurrentCode))
                            {

                                // Hfield is read from the H stock's HKDToRMB field and multiplies
                                // the H price before it is compared with the A price.
                                Hfield = DllImportHelper.GetFieldDataSingle(currentCode, FieldIndex.HKDToRMB);
                                HCode = DllImportHelper.GetFieldDataString(currentCode, FieldIndex.Code);

                                // Mfield1 is the linked A share's Now; Mfield2, Mfield5 and
                                // Mfield12 are the H stock's Now, PreClose and Amount.
                                Mfield1 = DllImportHelper.GetFieldDataSingle(AcurrentCode, FieldIndex.Now);
                                Mfield2 = DllImportHelper.GetFieldDataSingle(currentCode, FieldIndex.Now);
                                Mfield5 = DllImportHelper.GetFieldDataSingle(currentCode, FieldIndex.PreClose);

                                Mfield12 = DllImportHelper.GetFieldDataDouble(currentCode, FieldIndex.Amount);

                                // Mfield4 is the converted H price and is written as H_NowRMB even
                                // when Hfield is 0.
                                Mfield4 = Mfield2 * Hfield;

                                if (Mfield2 != 0)
                                {
                                    Mfield6 = Mfield2 - Mfield5;
                                    if (Mfield5 != 0)
                                    {
                                        Mfield7 = Mfield6 / Mfield5;
                                    }
                                }

                                // Example: A price 10, H price 8 and Hfield 0.8 give a converted H
                                // price of 6.4, an AH_PremiumRate of (10 - 6.4) / 10 = 0.36, an
                                // HA_StockPriceRatio of 6.4 / 10 = 0.64 and an AH_StockPriceRatio
                                // of 10 / 6.4 = 1.5625.
                                if (Mfield1 != 0)//A股价格不为0
                                {
                                    if (Mfield2 != 0 )//H股价格不为0
                                    {
                                        Mfield8 = (Mfield1 - Mfield2 * Hfield) / Mfield1;
                                    }
                                    Mfield10 = Mfield2 * Hfield / Mfield1;
                                }

                                // This guard avoids dividing by zero; when the A price is 0, the
                                // ratio comes out as 0.
                                if (Mfield2 != 0 && Hfield != 0)//两股价格不为0
                                {
                                    Mfield9 = Mfield1 / (Mfield2 * Hfield);
                                }

                                // Every derived and copied H value is written under the linked A
                                // code, not under the H code itself.
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.AH_PremiumRate, Mfield8);
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.AH_StockPriceRatio, Mfield9);

                                
                                DllImportHelper.SetFieldData<string>(AcurrentCode, FieldIndex.H_Code, HCode);
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.H_Now, Mfield2);
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.H_PreClose, Mfield5);
                                
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.H_NowRMB, Mfield4);
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.H_Difference, Mfield6);
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.H_DifferRange, Mfield7);

                                
                                DllImportHelper.SetFieldData<double>(AcurrentCode, FieldIndex.H_Amount, Mfield12);

                                
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.HA_StockPriceRatio, Mfield10);
                            }

                            break;
                        case MarketType.SHBLev1:
                        case MarketType.SHBLev2:
                        case MarketType.SZBLev1:
                        case MarketType.SZBLev2:

                            // B shares follow the H branch but use the B_* and AB_* fields; Hfield
                            // is again read from the HKDToRMB field, here of the B stock.
                            if(relationCache.TryGetAStockIDByBStock(currentCode, out AcurrentCode))
                            {
                                Hfield = DllImportHelper.GetFieldDataSingle(currentCode, FieldIndex.HKDToRMB);
                                BCode = DllImportHelper.GetFieldDataString(currentCode, FieldIndex.Code);

                                Mfield1 = DllImportHelper.GetFieldDataSingle(AcurrentCode, FieldIndex.Now);
                                Mfield3 = DllImportHelper.GetFieldDataSingle(currentCode, FieldIndex.Now);
                                Mfield5 = DllImportHelper.GetFieldDataSingle(currentCode, FieldIndex.PreClose);

                                // Mfield12 stays a double from GetFieldDataDouble and is written
                                // to B_Amount unchanged.
                                Mfield12 = DllImportHelper.GetFieldDataDouble(currentCode, FieldIndex.Amount);

                                Mfield4 = Mfield3 * Hfield;

                                if (Mfield3 != 0)
                                {
                                    Mfield6 = Mfield3 - Mfield5;
                                    if (Mfield5 != 0)
                                    {
                                        Mfield7 = Mfield6 / Mfield5;
                                    }
                                }

                                // The premium uses Mfield3New, the converted B price. For example,
                                // A 10, B 1.5 and Hfield 0.8 give an AB_PremiumRate of (10 - 1.2)
                                // / 10 = 0.88 and a BA_StockPriceRatio of 1.2 / 10 = 0.12.
                                if (Mfield1 != 0)//A股价格不为0
                                {
                                    if (Mfield3 != 0)//B股价格不为0
                                    {
                                        Mfield3New = Mfield3 * Hfield;
                                        Mfield11 = (Mfield1 - Mfield3New) / Mfield1;
                                    }
                                    Mfield10 = Mfield3 * Hfield / Mfield1;
                                }

                                if (Mfield3 != 0 && Hfield != 0)//两股价格不为0
                                {
                                    Mfield9 = Mfield1 / (Mfield3 * Hfield);
                                }

                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.AB_PremiumRate, Mfield11);
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.AB_StockPriceRatio, Mfield9);

                                DllImportHelper.SetFieldData<string>(AcurrentCode, FieldIndex.B_Code, BCode);
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.B_Now, Mfield3);
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.B_PreClose, Mfield5);

                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.B_NowRMB, Mfield4);
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.B_Difference, Mfield6);
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.B_DifferRange, Mfield7);

                                DllImportHelper.SetFieldData<double>(AcurrentCode, FieldIndex.B_Amount, Mfield12);
                                DllImportHelper.SetFieldData<float>(AcurrentCode, FieldIndex.BA_StockPriceRatio, Mfield10);
                            }
                            break;
                        // Other market types derive nothing.
                        default:
                            break;
                    }

                }
            }
            catch (System.Exception ex)
            {
                ex.ToString();

            }

        }


        /// <summary>
        /// 可得到但未在OnePacket中解到的字段外围数据包自己处理
        /// </summary>
        /// <param name="unicode"></param>
        /// <param name="fieldIndex"></param>
        protected override void BuildChangedFieldIndex(int unicode, List<FieldIndex> fieldIndex)
        {
            // Files a code's changed field list in ChangedFields. A shares go under their own
            // code, and H and B shares go under the linked A code after renaming; other market
            // types record nothing.
            MarketType type = DllImportHelper.GetMarketType(unicode);
            int acurrentCode = 0;
       
            switch (type)
            {
                case MarketType.SHALev1:
                case MarketType.SHALev2:
                case MarketType.SZALev1:
                case MarketType.SZALev2:
                    // Plain assignment replaces any list already stored for this code, including
                    // fields merged earlier from a linked H or B share.
                    ChangedFields[unicode] = fieldIndex;
                    break;

                
                case MarketType.HK:

                    // The passed list is renamed in place, and only Now and Amount change, to
                    // H_Now and H_Amount. These match the fields CalculateData writes onto the A
                    // code, and every other index passes through unchanged.
                    for (int i = 0; i < fieldIndex.Count; i++)
                    {
                        FieldIndex field = fieldIndex[i];
                        switch (field)
                        {
                            case FieldIndex.Now:
                                fieldIndex[i] = FieldIndex.H_Now;
                                break;
                            case FieldIndex.Amount:
                                fieldIndex[i] = FieldIndex.H_Amount;
                                break;
                            default:
                                break;
                        }
                    }

                    // If the H share has no linked A share, its renamed fields are not recorded
                    // anywhere.
                    if (ABHRelationCache.CreateInstance().TryGetAStockIDByHStock(unicode, out acurrentCode))
                    {
                        // When the A code already has a list, the H fields are appended to it.
                        // Otherwise the caller's list itself is stored, so a later append for that
                        // A code grows this same list object.
                        if (ChangedFields.ContainsKey(acurrentCode))
                        {
                            ChangedFields[acurrentCode].AddRange(fieldIndex);
                        }
                        else
                        {
                            ChangedFields[acurrentCode] = fieldIndex;
                        }
                    }

                    break;

                case MarketType.SHBLev1:
                case MarketType.SHBLev2:
                case MarketType.SZBLev1:
                case MarketType.SZBLev2:

                    // B shares get the same treatment, renamed to B_Now and B_Amount.
                    for (int i = 0; i < fieldIndex.Count; i++)
                    {
                        FieldIndex field = fieldIndex[i];
                        switch (field)
                        {
                            case FieldIndex.Now:
                                fieldIndex[i] = FieldIndex.B_Now;
                                break;
                            case FieldIndex.Amount:
                                fieldIndex[i] = FieldIndex.B_Amount;
                                break;
                            default:
                                break;
                        }
                    }

                    // Without a linked A share the renamed B fields are not recorded, as in the H
                    // branch.
                    if (ABHRelationCache.CreateInstance().TryGetAStockIDByBStock(unicode, out acurrentCode))
                    {
                        if (ChangedFields.ContainsKey(acurrentCode))
                        {
                            ChangedFields[acurrentCode].AddRange(fieldIndex);
                        }
                        else
                        {
                            ChangedFields[acurrentCode] = fieldIndex;
                        }
                    }

                    break;

                default:
                    break;
            }

        }
    }
}
