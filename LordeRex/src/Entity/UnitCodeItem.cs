namespace LordeRex.Entity
{
    /// <summary>
    /// 指标的单位设置：原值单位、显示单位及单位系数
    /// </summary>
    public class UnitCodeItem
    {
        private string originalUnitCode;
        private string showUnitCode;
        private int unitCoefficient;
        private string unitName;
        private string unitRelationDesc;
        private string unitRelationName;
        private string unitType;

        /// <summary>
        /// 原值单位代码
        /// </summary>
        public string OriginalUnitCode
        {
            get { return originalUnitCode; }
            set { originalUnitCode = value; }
        }

        /// <summary>
        /// 显示单位代码
        /// </summary>
        public string ShowUnitCode
        {
            get { return showUnitCode; }
            set { showUnitCode = value; }
        }

        /// <summary>
        /// 单位系数（10的幂）
        /// </summary>
        public int UnitCoefficient
        {
            get { return unitCoefficient; }
            set { unitCoefficient = value; }
        }

        public string UnitName
        {
            get { return unitName; }
            set { unitName = value; }
        }

        public string UnitRelationDesc
        {
            get { return unitRelationDesc; }
            set { unitRelationDesc = value; }
        }

        public string UnitRelationName
        {
            get { return unitRelationName; }
            set { unitRelationName = value; }
        }

        /// <summary>
        /// 单位类型
        /// </summary>
        public string UnitType
        {
            get { return unitType; }
            set { unitType = value; }
        }
    }

    /// <summary>
    /// 单位下拉框选项
    /// </summary>
    public class UnitDropDownItem
    {
        private UnitCodeItem unitCodeItemProperty;

        public UnitCodeItem UnitCodeItemProperty
        {
            get { return unitCodeItemProperty; }
            set { unitCodeItemProperty = value; }
        }

        /// <summary>
        /// 下拉框显示单位名称
        /// </summary>
        public override string ToString()
        {
            return unitCodeItemProperty == null || unitCodeItemProperty.UnitName == null ? string.Empty : unitCodeItemProperty.UnitName;
        }
    }
}
