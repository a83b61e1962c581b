/*
 * Joins the header texts of a grid's visible columns into one string, each text followed by "||".
 */
using System.Windows.Forms;

namespace CommonFunction
{
  public static class clDGVColumnHeadName
    {
      public static string doGet(DataGridView dgvSource)
      {
          string strReturn = "";

          foreach (DataGridViewColumn dgvCol in dgvSource.Columns)
          {
              // Columns are taken in collection order, not display order.
              if(dgvCol.Visible) strReturn = strReturn + dgvCol.HeaderText + "||";
          }
          
          
          return strReturn;
      }
           
        
        
    }
}
