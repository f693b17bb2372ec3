namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 平面画线工具的类型的枚举
    /// </summary>
    public enum ToolType : int
    {
        /// <summary>
        /// 指针
        /// </summary>
        Pointer = 0,
        /// <summary>
        /// 直线
        /// </summary>
        Line = 1,
        /// <summary>
        /// 趋势线
        /// </summary>
        TrendLine = 2,
        /// <summary>
        /// 水平线
        /// </summary>
        HorizontalLine = 3,
        /// <summary>
        /// 平行线段
        /// </summary>
        ParallelSegment = 4,
        /// <summary>
        /// 平行线
        /// </summary>
        ParallelLine = 5,
        /// <summary>
        /// 三点线
        /// </summary>
        ThreePointLine = 6,
        /// <summary>
        /// 五点线
        /// </summary>
        FivePointLine = 7,
        /// <summary>
        /// 八点线
        /// </summary>
        EightPointLine = 8,
        /// <summary>
        /// 山峰线
        /// </summary>
        MountainLine = 9,
        /// <summary>
        /// W形线
        /// </summary>
        WLine = 10,
        /// <summary>
        /// 斐波纳契周期线
        /// </summary>
        FibonacciPeriod = 11,
        /// <summary>
        /// 周期线
        /// </summary>
        PeriodLine = 12,
        /// <summary>
        /// 对称线
        /// </summary>
        SymmetricalLine = 13,
        /// <summary>
        /// 对称角度
        /// </summary>
        SymmetricalAngleLine = 14,
        /// <summary>
        /// 时间尺
        /// </summary>
        TimeRuler = 15,
        /// <summary>
        /// 自由卡尔曼线
        /// </summary>
        FreeKarlFischerLine = 16,
        /// <summary>
        /// 黄金分割
        /// </summary>
        GoldenSection = 17,
        /// <summary>
        /// 百分比线
        /// </summary>
        PercentageLine = 18,
        /// <summary>
        /// 水平空间线
        /// </summary>
        HorizonSpaceLine = 19,
        /// <summary>
        /// 幅度尺
        /// </summary>
        RangeRuler = 20,
        /// <summary>
        /// 波浪尺
        /// </summary>
        WaveRuler = 21,
        /// <summary>
        /// 波旋尺
        /// </summary>
		TwistRuler = 22,
        /// <summary>
        /// 阻力速度曲线
        /// </summary>
		ResistanceSpeedCurve = 23,
        /// <summary>
        /// 江恩角度线
        /// </summary>
		GannAngleLine = 24,
        /// <summary>
        /// 线性回归线
        /// </summary>
		LinearHuiGuiXian = 25,
        /// <summary>
        /// 线性回归带
        /// </summary>
        LinearHuiGuiDai = 26,
        /// <summary>
        /// 矩形
        /// </summary>
        Rectangle = 27,
        /// <summary>
        /// 盒子线
        /// </summary>
        BoxLine = 28,
        /// <summary>
        /// 平行四边形
        /// </summary>
        Rhomboid = 29,
        /// <summary>
        /// 三角形
        /// </summary>
        Triangle = 30,
        /// <summary>
        /// 圆形
        /// </summary>
        Arc = 31,
        /// <summary>
        /// 回归通道
        /// </summary>
        RegressionChannel = 32,
        /// <summary>
        /// 向上箭头
        /// </summary>
        ArrowUp = 33,
        /// <summary>
        /// 向下箭头
        /// </summary>
        ArrowDown = 34,
        /// <summary>
        /// 文本
        /// </summary>
        Text = 35,
        /// <summary>
        /// 测量距离
        /// </summary>
        MeasuringDistance = 36,
        /// <summary>
        /// 单个删除
        /// </summary>
        DeleteSingle = 37,
        /// <summary>
        /// 全部删除
        /// </summary>
        DeleteAll = 38,
        /// <summary>
        /// 设置
        /// </summary>
        Set = 39,
        /// <summary>
        /// 周期线
        /// </summary>
        CycleLine = 40,
        /// <summary>
        /// 速阻线
        /// </summary>
        SpeedResistance = 41
    }

}
