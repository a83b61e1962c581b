/*
 * Methods a data object offers to insert, update, delete and load itself and to check whether its
 * state is valid.
 */
using System.Data;

namespace CommLibrary
{
    public interface IBusinessObject
    {
        int DoInsert();
        int DoUpdate();
        int DoDelete();
        int DoSelectOne();
        int DoUpdateSchema();
        int DoSelect(ref DataSet ds);
        DataSet DoSelect();
        bool IsValid(out string invalidReason);
        bool IsValid();
    }
}
