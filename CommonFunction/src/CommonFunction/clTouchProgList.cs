/*
 * Holds shared program code lists as comma-separated strings in three layers, where each deeper
 * code extends a code of the layer above with "_NN".
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CommLibrary;

namespace CommonFunction
{
    public static class clTouchProgList
    {
        public static string sProgLayer0 = "SYS00,SYS01,SYS02,SYS03,SYS04,SYS05,SYS06";
        public static string sProgLayer1 = "SYS01_01,SYS01_02,SYS01_03,SYS01_04,"
            + "SYS02_01,SYS02_02,SYS02_03,SYS02_04,"
            + "SYS03_01,SYS03_02,SYS03_03,SYS03_04,"
            + "SYS04_01,SYS04_02,"
            + "SYS05_01,SYS05_02,SYS05_03,SYS05_04,SYS05_05,"
            + "SYS06_01,SYS06_02,SYS06_03,SYS06_04";


        public static string sPorgLayer2 = "SYS03_01_01,SYS03_01_02,SYS03_01_03,SYS03_01_04,SYS03_01_05,SYS03_01_06";

        /// <summary>
        /// Starts empty and is shared by every caller; nothing in this class fills it.
        /// </summary>
        public static Dictionary<string, clProgInfo> dicProgs = new Dictionary<string, clProgInfo>();
    }
    
}
