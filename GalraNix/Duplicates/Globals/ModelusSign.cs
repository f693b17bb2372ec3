/*
 * Three sign values, explicitly numbered: None 0, Generally 1, HistoryQuote 2.
 */
namespace GalraNix.Globals
{
    public enum ModelusSign
    {
        None = 0,
        Generally = 1,
        HistoryQuote = 2
    }
    
}
