/*
 * Declares SourceType with the two values Ordinary and Statistics.
 */
namespace ZentaTix.Utility {
    public enum SourceType {
        Ordinary,
        Statistics,
    }
}
