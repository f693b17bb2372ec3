/*
 * Pairs one variety with its latest dynamic trade info and current weight.
 */
namespace QualaFen.Models
{
    public class VarietyLatestInfo
    {
        // Properties
        public Variety Variety { get; set; }
        public VarietyDynamicInfo VarietyUpdatedTradeInfo { get; set; }
        public double LatestWeight { get; set; }
    }
}
