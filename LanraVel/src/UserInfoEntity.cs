/*
 * Gathers twelve per-module user settings objects into one serializable record that can be saved
 * and restored as a unit; each is held in a private field and exposed through a plain get/set
 * property.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// With [Serializable], formatter-based serialization stores the private fields by name, so
    /// renaming or removing a field breaks reading records saved earlier, and every referenced
    /// settings type must itself be serializable or serialization throws.
    /// </summary>
    [Serializable]
    public class UserInfoEntity
    {
        /// <summary>
        /// Each field starts null and stays null until its property is set; an unset module is
        /// serialized as null, not as an empty settings object.
        /// </summary>
        private AnalysisModuleUserInfo analysisModuleUserInfo;
        private BlockDetailsUserInfo blockDetailsUserInfo;
        private BondUserInfo bondUserInfo;
        private CustomIndexUserInfo customIndexUserInfo;
        private EDBUserInfo eDBUserInfo;
        private FinancialCompareUserInfo financialCompareUserInfo;
        private IndexAnalysisUserInfo indexAnalysisUserInfo;
        private RSSUserInfo rSSUserInfo;
        private SpecialUserInfo specialUserInfo;
        private TermStructureUserInfo termStructureUserInfo;
        private WebCollectUserInfo webCollectUserInfo;
        private WebSubscribeUserInfo webSubscribeUserInfo;
        /// <summary>
        /// Getters and setters pass only the reference, so a caller that changes a returned
        /// settings object changes the one held here.
        /// </summary>
        public AnalysisModuleUserInfo AnalysisModuleUserInfo
        {
            get { return analysisModuleUserInfo; }
            set { analysisModuleUserInfo = value; }
        }
        public BlockDetailsUserInfo BlockDetailsUserInfo
        {
            get { return blockDetailsUserInfo; }
            set { blockDetailsUserInfo = value; }
        }
        public BondUserInfo BondUserInfo
        {
            get { return bondUserInfo; }
            set { bondUserInfo = value; }
        }
        public CustomIndexUserInfo CustomIndexUserInfo
        {
            get { return customIndexUserInfo; }
            set { customIndexUserInfo = value; }
        }
        public EDBUserInfo EDBUserInfo
        {
            get { return eDBUserInfo; }
            set { eDBUserInfo = value; }
        }
        public FinancialCompareUserInfo FinancialCompareUserInfo
        {
            get { return financialCompareUserInfo; }
            set { financialCompareUserInfo = value; }
        }
        public IndexAnalysisUserInfo IndexAnalysisUserInfo
        {
            get { return indexAnalysisUserInfo; }
            set { indexAnalysisUserInfo = value; }
        }
        public RSSUserInfo RSSUserInfo
        {
            get { return rSSUserInfo; }
            set { rSSUserInfo = value; }
        }
        public SpecialUserInfo SpecialUserInfo
        {
            get { return specialUserInfo; }
            set { specialUserInfo = value; }
        }
        public TermStructureUserInfo TermStructureUserInfo
        {
            get { return termStructureUserInfo; }
            set { termStructureUserInfo = value; }
        }
        public WebCollectUserInfo WebCollectUserInfo
        {
            get { return webCollectUserInfo; }
            set { webCollectUserInfo = value; }
        }
        public WebSubscribeUserInfo WebSubscribeUserInfo
        {
            get { return webSubscribeUserInfo; }
            set { webSubscribeUserInfo = value; }
        }
    }
}
