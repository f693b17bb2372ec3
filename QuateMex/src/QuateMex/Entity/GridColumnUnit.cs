/*
 * Describes one grid column by its number and field name, plus a decimal Proportion that is 1
 * until set.
 */
namespace QuateMex.Entity
{
   public class GridColumnUnit
   {
       string _columnNO;
       string _fieldName;
       private decimal proportion =1;

       public decimal Proportion
       {
           get { return proportion; }
           set { proportion = value; }
       }

       public string ColumnNO
       {
           get { return _columnNO; }
           set { _columnNO = value; }
       }

       public string FieldName
       {
           get { return _fieldName; }
           set { _fieldName = value; }
       }
   }
}
