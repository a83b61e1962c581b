using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Reflection;

namespace CommLibrary
{
    /// <summary>
    /// 取得現在方法的名稱(class, method)
    /// </summary>
    public static class clGetMethodName
    {
        /// <summary>
        /// 取得現在method的名稱_ 無Class名稱
        /// </summary>
        /// <returns>MethodName</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        //[MSDN] Inlining Threshold: 表示你可以做 Inline的method大小，如果需要Inline的code 的 IL 超過 32 個bytes時，就無法 Inlining。
        public static string GetCurrentMethod()
        {

            // Frame 1 is the caller; NoInlining keeps this method from being merged into it, which
            // would shift the frame.
            StackTrace st = new StackTrace();
            StackFrame sf = st.GetFrame(1);

            return sf.GetMethod().Name;
        }
        /// <summary>
        /// 此class名稱，只取得 class,不含namespace
        /// </summary>
        /// <returns>取得此class名稱</returns>
        public static string GetCurrentType() //於MSDN介紹這段code可取得class名稱是當初編寫的class
        {
            // This always returns clGetMethodName, the declaring type of this method, not the
            // caller's type.
            Type t = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;
            return t.Name;
        } 

        /// <summary>
        /// 取得此method名稱所屬的class Type
        /// </summary>
        /// <returns>Type.Name</returns>
        public static Type GetType()
        {
            StackTrace st = new StackTrace();
            // With fewer than two frames there is no caller.
            if (st.FrameCount < 2)
                return null;

            return st.GetFrame(1).GetMethod().DeclaringType;
        }
    }
}
