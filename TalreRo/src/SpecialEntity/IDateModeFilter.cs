/*
 * Contract for components that expose and accept an array of filter modes.
 */
using System.Windows.Forms;

using TalreRo.SpecialEntity.Entity;
using DevExpress.XtraEditors;

namespace TalreRo.SpecialEntity
{
    public interface IDateModeFilter
    {
        FilterMode[] FilterModes{get;set;}
    }
}
