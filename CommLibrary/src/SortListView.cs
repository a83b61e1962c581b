/*
 * A ListView subclass that adds no members or behaviour of its own.
 */
using System.Windows.Forms;

namespace CommLibrary
{
  class SortListView :ListView
    {
      public SortListView()
        {

        }
    }
}
