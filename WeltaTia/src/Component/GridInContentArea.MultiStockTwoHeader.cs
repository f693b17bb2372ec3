using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;
using WeltaTia.Entity;


namespace WeltaTia.Component
{
    /// <summary>
    /// 财务数据显示面板，显示表格头部
    /// </summary>
    public partial class GridInContentArea : UserControl //此类负责：表格头部
    {
        #region 创建报表表头
        /// <summary>
        /// 创建报表表头
        /// </summary>
        /// <param name="custConf"></param>
        private void CreateHeaderDemoM2(CustomerConfig custConf)
        {
            GridBand topBand = new GridBand();
            topBand.Caption = Const.blank;
            topBand.Name = Const.blank;
            topBand.Fixed = FixedStyle.Left;
            viewM2.Bands.Add(topBand);
            topBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            GridBand subBand = null;
            BandedGridColumn col;
            //股票名称
            col = new BandedGridColumn();
            col.Caption = "股票名称";
            col.Name = "股票名称";
            col.FieldName = "股票名称";
            col.Visible = true;
            col.Fixed = FixedStyle.Left;
            topBand.Columns.Add(col);
            viewM2.Columns.Add(col);
            col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            int i;
            if (custConf.IndicatorAdapter.Count == 0)
            {
                topBand = new GridBand();
                topBand.Caption = Const.blank;
                topBand.Name = "指标1";
                viewM2.Bands.Add(topBand);
                topBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                #region
                i = 0;
                if (custConf.periodAddapter.Periods.Count == 0)
                {
                    i++;
                    string periodandindicatorid = "时间1" + GridInContentArea.SPLITWORD + "指标1";
                    subBand = new GridBand();
                    subBand.Caption = Const.blank;
                    subBand.Name = periodandindicatorid;
                    topBand.Children.Add(subBand);
                    subBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                    //本期数据
                    string indicatorIDandPeriod = GridInContentArea.SPLITWORD + periodandindicatorid;
                    string colid = "本期数据" + indicatorIDandPeriod;
                    col = new BandedGridColumn();
                    col.Caption = "本期数据";
                    col.Name = colid;
                    col.FieldName = colid;
                    col.Visible = true;
                    viewM2.Columns.Add(col);
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    col.OwnerBand = subBand;
                    viewM2.SetColumnPosition(col, 0, i);

                    #region
                    if (custConf.AspectRatioConfig.YearIncrease)
                    {
                        ++i;
                        colid = "同比增长" + indicatorIDandPeriod;
                        col = new BandedGridColumn();
                        col.Caption = "同比增长";
                        col.Name = colid;
                        col.FieldName = colid;
                        col.Visible = true;
                        viewM2.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        col.OwnerBand = subBand;
                        viewM2.SetColumnPosition(col, 0, i);
                    }
                    if (custConf.AspectRatioConfig.YearIncreaseRatio)
                    {
                        ++i;
                        colid = "同比增长率" + indicatorIDandPeriod;
                        col = new BandedGridColumn();
                        col.Caption = "同比增长率";
                        col.Name = colid;
                        col.FieldName = colid;
                        col.Visible = true;
                        viewM2.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        col.OwnerBand = subBand;
                        viewM2.SetColumnPosition(col, 0, i);

                    }
                    if (custConf.AspectRatioConfig.ChainIncrease)
                    {
                        ++i;
                        colid = "环比增长" + indicatorIDandPeriod;
                        col = new BandedGridColumn();
                        col.Caption = "环比增长";
                        col.Name = colid;
                        col.FieldName = colid;
                        col.Visible = true;
                        viewM2.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        col.OwnerBand = subBand;
                        viewM2.SetColumnPosition(col, 0, i);
                    }
                    if (custConf.AspectRatioConfig.ChainIncreaseRatio)
                    {
                        ++i;
                        colid = "环比增长率" + indicatorIDandPeriod;
                        col = new BandedGridColumn();
                        col.Caption = "环比增长率";
                        col.Name = colid;
                        col.FieldName = colid;
                        col.Visible = true;
                        viewM2.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        col.OwnerBand = subBand;
                        viewM2.SetColumnPosition(col, 0, i);
                    }
                    if (custConf.AspectRatioConfig.FixedBaseIncrease)
                    {
                        ++i;
                        colid = "定基比增长" + indicatorIDandPeriod;
                        col = new BandedGridColumn();
                        col.Caption = "定基比增长";
                        col.Name = colid;
                        col.FieldName = colid;
                        col.Visible = true;
                        viewM2.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        col.OwnerBand = subBand;
                        viewM2.SetColumnPosition(col, 0, i);
                    }

                    if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)
                    {
                        ++i;
                        colid = "定基比增长率" + indicatorIDandPeriod;
                        col = new BandedGridColumn();
                        col.Caption = "定基比增长率";
                        col.Name = colid;
                        col.FieldName = colid;
                        col.Visible = true;
                        viewM2.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        col.OwnerBand = subBand;
                        viewM2.SetColumnPosition(col, 0, i);
                    }
                    if (custConf.AspectRatioConfig.Average)
                    {
                        ++i;
                        string periodandindicatoridAverage = "平均值" + GridInContentArea.SPLITWORD + topBand.Name;
                        subBand = new GridBand();
                        subBand.Caption = Const.blank;
                        subBand.Name = periodandindicatoridAverage;
                        topBand.Children.Add(subBand);
                        subBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                        indicatorIDandPeriod = GridInContentArea.SPLITWORD + periodandindicatoridAverage;
                        colid = "平均值" + indicatorIDandPeriod;
                        col = new BandedGridColumn();
                        col.Caption = "平均值";
                        col.Name = colid;
                        col.FieldName = colid;
                        col.Visible = true;
                        viewM2.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        col.OwnerBand = subBand;
                        viewM2.SetColumnPosition(col, 0, i);
                    }
                    if (custConf.AspectRatioConfig.Sum)
                    {
                        ++i;
                        string periodandindicatoridSum = "求和" + GridInContentArea.SPLITWORD + topBand.Name;
                        subBand = new GridBand();
                        subBand.Caption = Const.blank;
                        subBand.Name = periodandindicatoridSum;
                        topBand.Children.Add(subBand);
                        subBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                        indicatorIDandPeriod = GridInContentArea.SPLITWORD + periodandindicatoridSum;
                        colid = "求和" + indicatorIDandPeriod;
                        col = new BandedGridColumn();
                        col.Caption = "求和";
                        col.Name = colid;
                        col.FieldName = colid;
                        col.Visible = true;
                        viewM2.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        col.OwnerBand = subBand;
                        viewM2.SetColumnPosition(col, 0, i);
                    }
                    #endregion
                }
                else
                {
                    foreach (DateTime period in custConf.periodAddapter.CheckedDatePeriod)
                    {
                        ++i;
                        string datestr = period.ToString(Const.date);
                        string periodandindicatorid = datestr + GridInContentArea.SPLITWORD + "指标1";
                        subBand = new GridBand();
                        subBand.Caption = datestr;
                        subBand.Name = periodandindicatorid;
                        topBand.Children.Add(subBand);
                        subBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                        //本期数据
                        string indicatorIDandPeriod = GridInContentArea.SPLITWORD + periodandindicatorid;
                        string colid = "本期数据" + indicatorIDandPeriod;
                        col = new BandedGridColumn();
                        col.Caption = "本期数据";
                        col.Name = colid;
                        col.FieldName = colid;
                        col.Visible = true;
                        viewM2.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        col.OwnerBand = subBand;
                        viewM2.SetColumnPosition(col, 0, i);

                        #region
                        if (custConf.AspectRatioConfig.YearIncrease)
                        {
                            ++i;
                            colid = "同比增长" + indicatorIDandPeriod;
                            col = new BandedGridColumn();
                            col.Caption = "同比增长";
                            col.Name = colid;
                            col.FieldName = colid;
                            col.Visible = true;
                            viewM2.Columns.Add(col);
                            col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            col.OwnerBand = subBand;
                            viewM2.SetColumnPosition(col, 0, i);
                        }
                        if (custConf.AspectRatioConfig.YearIncreaseRatio)
                        {
                            ++i;
                            colid = "同比增长率" + indicatorIDandPeriod;
                            col = new BandedGridColumn();
                            col.Caption = "同比增长率";
                            col.Name = colid;
                            col.FieldName = colid;
                            col.Visible = true;
                            viewM2.Columns.Add(col);
                            col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            col.OwnerBand = subBand;
                            viewM2.SetColumnPosition(col, 0, i);

                        }
                        if (custConf.AspectRatioConfig.ChainIncrease)
                        {
                            ++i;
                            colid = "环比增长" + indicatorIDandPeriod;
                            col = new BandedGridColumn();
                            col.Caption = "环比增长";
                            col.Name = colid;
                            col.FieldName = colid;
                            col.Visible = true;
                            viewM2.Columns.Add(col);
                            col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            col.OwnerBand = subBand;
                            viewM2.SetColumnPosition(col, 0, i);
                        }
                        if (custConf.AspectRatioConfig.ChainIncreaseRatio)
                        {
                            ++i;
                            colid = "环比增长率" + indicatorIDandPeriod;
                            col = new BandedGridColumn();
                            col.Caption = "环比增长率";
                            col.Name = colid;
                            col.FieldName = colid;
                            col.Visible = true;
                            viewM2.Columns.Add(col);
                            col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            col.OwnerBand = subBand;
                            viewM2.SetColumnPosition(col, 0, i);
                        }
                        if (custConf.AspectRatioConfig.FixedBaseIncrease)
                        {
                            ++i;
                            colid = "定基比增长" + indicatorIDandPeriod;
                            col = new BandedGridColumn();
                            col.Caption = "定基比增长";
                            col.Name = colid;
                            col.FieldName = colid;
                            col.Visible = true;
                            viewM2.Columns.Add(col);
                            col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            col.OwnerBand = subBand;
                            viewM2.SetColumnPosition(col, 0, i);
                        }
                        if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)
                        {
                            ++i;
                            colid = "定基比增长率" + indicatorIDandPeriod;
                            col = new BandedGridColumn();
                            col.Caption = "定基比增长率";
                            col.Name = colid;
                            col.FieldName = colid;
                            col.Visible = true;
                            viewM2.Columns.Add(col);
                            col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            col.OwnerBand = subBand;
                            viewM2.SetColumnPosition(col, 0, i);
                        }
                        #endregion
                    }
                }
                if (custConf.AspectRatioConfig.Average && custConf.periodAddapter.Periods.Count != 0)
                {
                    ++i;
                    string periodandindicatoridAverage = "平均值" + GridInContentArea.SPLITWORD + topBand.Name;
                    subBand = new GridBand();
                    subBand.Caption = Const.blank;
                    subBand.Name = periodandindicatoridAverage;
                    topBand.Children.Add(subBand);
                    subBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                    string indicatorIDandPeriod = GridInContentArea.SPLITWORD + periodandindicatoridAverage;
                    string colid = "平均值" + indicatorIDandPeriod;
                    col = new BandedGridColumn();
                    col.Caption = "平均值";
                    col.Name = colid;
                    col.FieldName = colid;
                    col.Visible = true;
                    viewM2.Columns.Add(col);
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    col.OwnerBand = subBand;
                    viewM2.SetColumnPosition(col, 0, i);
                }
                if (custConf.AspectRatioConfig.Sum && custConf.periodAddapter.Periods.Count != 0)
                {
                    ++i;
                    string periodandindicatoridSum = "求和" + GridInContentArea.SPLITWORD + topBand.Name;
                    subBand = new GridBand();
                    subBand.Caption = Const.blank;
                    subBand.Name = periodandindicatoridSum;
                    topBand.Children.Add(subBand);
                    subBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                    string indicatorIDandPeriod = GridInContentArea.SPLITWORD + periodandindicatoridSum;
                    string colid = "求和" + indicatorIDandPeriod;
                    col = new BandedGridColumn();
                    col.Caption = "求和";
                    col.Name = colid;
                    col.FieldName = colid;
                    col.Visible = true;
                    viewM2.Columns.Add(col);
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    col.OwnerBand = subBand;
                    viewM2.SetColumnPosition(col, 0, i);
                }
                #endregion
            }
            else
            {
                int count = 0;
                #region
                foreach (Indicator indicator in custConf.IndicatorAdapter.Indicators)
                {
                    topBand = new GridBand();
                    topBand.Caption = indicator.CNName;
                    topBand.Name = indicator.ID;
                    viewM2.Bands.Add(topBand);
                    topBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                    #region
                    foreach (DateTime period in custConf.periodAddapter.CheckedDatePeriod)
                    {
                        ++count;
                        string datestr = period.ToString(Const.date);
                        string periodandindicatorid = datestr + GridInContentArea.SPLITWORD + topBand.Name;
                        subBand = new GridBand();
                        subBand.Caption = datestr;
                        subBand.Name = periodandindicatorid;
                        topBand.Children.Add(subBand);
                        subBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                        //本期数据
                        string indicatorIDandPeriod = GridInContentArea.SPLITWORD + periodandindicatorid;
                        string colid = "本期数据" + indicatorIDandPeriod;
                        col = new BandedGridColumn();
                        col.Caption = "本期数据";
                        col.Name = colid;
                        col.FieldName = colid;
                        col.Visible = true;
                        viewM2.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        col.OwnerBand = subBand;
                        viewM2.SetColumnPosition(col, 0, count);

                        #region
                        if (custConf.AspectRatioConfig.YearIncrease)
                        {
                            ++count;
                            colid = "同比增长" + indicatorIDandPeriod;
                            col = new BandedGridColumn();
                            col.Caption = "同比增长";
                            col.Name = colid;
                            col.FieldName = colid;
                            col.Visible = true;
                            viewM2.Columns.Add(col);
                            col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            col.OwnerBand = subBand;
                            viewM2.SetColumnPosition(col, 0, count);
                        }
                        if (custConf.AspectRatioConfig.YearIncreaseRatio)
                        {
                            ++count;
                            colid = "同比增长率" + indicatorIDandPeriod;
                            col = new BandedGridColumn();
                            col.Caption = "同比增长率";
                            col.Name = colid;
                            col.FieldName = colid;
                            col.Visible = true;
                            viewM2.Columns.Add(col);
                            col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            col.OwnerBand = subBand;
                            viewM2.SetColumnPosition(col, 0, count);

                        }
                        if (custConf.AspectRatioConfig.ChainIncrease)
                        {
                            ++count;
                            colid = "环比增长" + indicatorIDandPeriod;
                            col = new BandedGridColumn();
                            col.Caption = "环比增长";
                            col.Name = colid;
                            col.FieldName = colid;
                            col.Visible = true;
                            viewM2.Columns.Add(col);
                            col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            col.OwnerBand = subBand;
                            viewM2.SetColumnPosition(col, 0, count);
                        }
                        if (custConf.AspectRatioConfig.ChainIncreaseRatio)
                        {
                            ++count;
                            colid = "环比增长率" + indicatorIDandPeriod;
                            col = new BandedGridColumn();
                            col.Caption = "环比增长率";
                            col.Name = colid;
                            col.FieldName = colid;
                            col.Visible = true;
                            viewM2.Columns.Add(col);
                            col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            col.OwnerBand = subBand;
                            viewM2.SetColumnPosition(col, 0, count);
                        }
                        if (custConf.AspectRatioConfig.FixedBaseIncrease)
                        {
                            ++count;
                            colid = "定基比增长" + indicatorIDandPeriod;
                            col = new BandedGridColumn();
                            col.Caption = "定基比增长";
                            col.Name = colid;
                            col.FieldName = colid;
                            col.Visible = true;
                            viewM2.Columns.Add(col);
                            col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            col.OwnerBand = subBand;
                            viewM2.SetColumnPosition(col, 0, count);
                        }
                        if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)
                        {
                            ++count;
                            colid = "定基比增长率" + indicatorIDandPeriod;
                            col = new BandedGridColumn();
                            col.Caption = "定基比增长率";
                            col.Name = colid;
                            col.FieldName = colid;
                            col.Visible = true;
                            viewM2.Columns.Add(col);
                            col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            col.OwnerBand = subBand;
                            viewM2.SetColumnPosition(col, 0, count);
                        }
                        #endregion
                    }
                    if (custConf.AspectRatioConfig.Average)
                    {
                        ++count;
                        string periodandindicatoridAverage = "平均值" + GridInContentArea.SPLITWORD + topBand.Name;
                        subBand = new GridBand();
                        subBand.Caption = Const.blank;
                        subBand.Name = periodandindicatoridAverage;
                        topBand.Children.Add(subBand);
                        subBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                        string indicatorIDandPeriod = GridInContentArea.SPLITWORD + periodandindicatoridAverage;
                        string colid = "平均值" + indicatorIDandPeriod;
                        col = new BandedGridColumn();
                        col.Caption = "平均值";
                        col.Name = colid;
                        col.FieldName = colid;
                        col.Visible = true;
                        viewM2.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        col.OwnerBand = subBand;
                        viewM2.SetColumnPosition(col, 0, count);
                    }
                    if (custConf.AspectRatioConfig.Sum)
                    {
                        ++count;
                        string periodandindicatoridSum = "求和" + GridInContentArea.SPLITWORD + topBand.Name;
                        subBand = new GridBand();
                        subBand.Caption = Const.blank;
                        subBand.Name = periodandindicatoridSum;
                        topBand.Children.Add(subBand);
                        subBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                        string indicatorIDandPeriod = GridInContentArea.SPLITWORD + periodandindicatoridSum;
                        string colid = "求和" + indicatorIDandPeriod;
                        col = new BandedGridColumn();
                        col.Caption = "求和";
                        col.Name = colid;
                        col.FieldName = colid;
                        col.Visible = true;
                        viewM2.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        col.OwnerBand = subBand;
                        viewM2.SetColumnPosition(col, 0, count);
                    }
                    #endregion
                }
                #endregion
            }
        }
        #endregion

    }
}
