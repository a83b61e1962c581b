/*
 * Returns the named column of the first row matching a Select filter, as text, or an empty string
 * when nothing matches.
 */
using System.Data;

namespace MeldeLio
{
   public static class cSearchKeyValue
   {
       public static string find(string sfindkey, string sReturnColumn, DataTable dtSource)
       {
           string strReturnVal = string.Empty;
           DataRow[] dr = dtSource.Select(sfindkey);
           // The non-short-circuit & evaluates both sides, so a null sReturnColumn throws even
           // when no row matched.
           if (dr.Length>0 & sReturnColumn.Length>0)
               strReturnVal = dr[0][sReturnColumn].ToString();
           return strReturnVal;
       }
   }
}
