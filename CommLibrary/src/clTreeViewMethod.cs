/*
 * Three independent helpers. clTreeViewCheck sets the Checked state of every node in a tree,
 * recursing into children; clTextConsole is a TextWriter that hands each character written to it
 * to the onAppLog event; clExportSpeicalChar converts between punctuation and placeholder codes
 * listed in the sSpeicalChar table. doReplaceToTarget turns the codes written by doReplaceToSource
 * back into their characters. Each method of that class reparses the public, writable table on
 * every call, so a change to it affects all of them at once.
 */
using System;
using System.Windows.Forms;

namespace CommLibrary
{
    /// <summary>
    /// Checks or unchecks every node of a TreeView, children included.
    /// </summary>
    public static class clTreeViewCheck
    {
        public static void doCheckAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = true;
                CheckChildren(node, true);
            }
        }

        public static void doUncheckAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = false;
                CheckChildren(node, false);
            }
        }

        private static void CheckChildren(TreeNode rootNode, bool isChecked)
        {
            foreach (TreeNode node in rootNode.Nodes)
            {
                // Descendants are set before the node itself, while doCheckAllNodes sets each
                // top-level node before its subtree.
                CheckChildren(node, isChecked);
                node.Checked = isChecked;
            }
        }
    }

    /// <summary>
    ///後台輸出流程:Form → Console → TextWriter → _output.Text
    /// </summary>
    public class clTextConsole : System.IO.TextWriter
    {
        /// <summary>
        /// 委派+事件
        /// </summary>
        /// <param name="loginfo"></param>
        public delegate void AppLogCallback(string loginfo);
        public event AppLogCallback onAppLog;

        private TextBox _output = null;
        private bool bLog = false;
        public bool BLog { get { return this.bLog; } set { this.bLog = value; } }

        public clTextConsole()
        {

        }

        /// <summary>
        /// The base TextWriter routes its other Write and WriteLine overloads down to this method,
        /// so subscribers receive one-character strings, line breaks included. An exception from a
        /// subscriber is swallowed so it cannot break the writer.
        /// </summary>
        public override void Write(char value)
        {
            base.Write(value);

            try
            {
                if (onAppLog != null)
                {
                    onAppLog(value.ToString());
                }
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// Only reported to callers; this writer produces no bytes itself.
        /// </summary>
        public override System.Text.Encoding Encoding
        {
            get { return System.Text.Encoding.UTF8; }
        }

        private void UpdateUI()
        {
            _output.Text = _output.Text;
        }
    }

    /// <summary>
    /// 字串置換
    /// </summary>
    public static class clExportSpeicalChar
    {
        /// <summary>
        /// Entries take the form {code,character,name}; and are cut apart on commas, so the comma
        /// itself is listed as [!!], and braces, which would break the entry pattern, have no
        /// entry: SChrxx19 and SChrxx20 are handled in code.
        /// </summary>
        public static string sSpeicalChar = "{SChrxx01, ,空白};{SChrxx02,\",雙引號};{SChrxx03,\',單引號};{SChrxx04,`,強調符號};{SChrxx05,#,數字符號};{SChrxx06,%,百分比符號};{SChrxx07,>,大於};{SChrxx08,<,小於};"
                                        + "{SChrxx09,!,驚嘆號};{SChrxx10,.,句號};{SChrxx11,[,角括號1};{SChrxx12,],角括號2};{SChrxx13,*,星號};{SChrxx14,$,貨幣符號};{SChrxx15,;,分號};{SChrxx16,:,冒號};"
                                        + "{SChrxx17,?,問號};{SChrxx18,^,插入號};{SChrxx21,+,加號};{SChrxx22,\\,反斜線};{SChrxx23,\t,Tab};{SChrxx24,[!!],逗號};";

        /// <summary>
        /// SChrxx19、20是{}
        /// </summary>
        /// <param name="sOrg"></param>
        /// <returns></returns>
        public static string doReplaceToTarget(string sOrg)
        {
            string strN1 = sOrg;
            // Text without any code comes back unchanged; a null sOrg throws here.
            if (sOrg.IndexOf("SChrxx") >= 0)
            {
                // SChrxx24 is a comma; the table holds [!!] in its place.
                strN1 = strN1.Replace("SChrxx24", ",");
                // The lazy pattern takes one {...} entry at a time; stripping the braces and
                // splitting on commas gives code, character and name.
                System.Text.RegularExpressions.MatchCollection reMatches = System.Text.RegularExpressions.Regex.Matches(sSpeicalChar, @"{.+?}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                string[] sfield;
                foreach (System.Text.RegularExpressions.Match item in reMatches)
                {
                    sfield = item.ToString().Substring(1, item.Length - 2).Split(',');
                    // All codes have two digits, so no code is a prefix of another and replacing
                    // them in table order cannot collide.
                    strN1 = strN1.Replace(sfield[0], sfield[1]);
                }

                // Example: aSChrxx24bSChrxx19SChrxx20 decodes to a,b{}.
                strN1 = strN1.Replace("SChrxx19", "{");
                strN1 = strN1.Replace("SChrxx20", "}");
            }
            return strN1;
        }
        /// <summary>
        /// SChrxx19、20是{}
        /// </summary>
        /// <param name="sData"></param>
        /// <returns></returns>
        public static string doReplaceToSource(string sData)
        {
            string sReplaceData = sData;
            // Unlike doReplaceToTarget, this runs on every input, since any text may hold
            // characters to encode.
            System.Text.RegularExpressions.MatchCollection reMatches = System.Text.RegularExpressions.Regex.Matches(sSpeicalChar, @"{.+?}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string[] sfield;
            foreach (System.Text.RegularExpressions.Match item in reMatches)
            {
                sfield = item.ToString().Substring(1, item.Length - 2).Split(',');
                // Example: "a b#" becomes "aSChrxx01bSChrxx05". By the time the [!!] entry is
                // reached, '[', '!' and ']' have already been encoded, so that entry never
                // matches; commas are encoded below.
                sReplaceData = sReplaceData.Replace(sfield[1], sfield[0]);
            }

            // Codes contain no braces or commas, so encoding these last cannot corrupt them.
            sReplaceData = sReplaceData.Replace("{", "SChrxx19");
            sReplaceData = sReplaceData.Replace("}", "SChrxx20");
            // Example: x{y},z becomes xSChrxx19ySChrxx20SChrxx24z.
            sReplaceData = sReplaceData.Replace(",", "SChrxx24");
            return sReplaceData;
        }

        /// <summary>
        /// SChrxx19、20是{}
        /// </summary>
        /// <param name="sOrgChar"></param>
        /// <returns></returns>
        public static string doGetReplaceCode(string sOrgChar)
        {
            // Looks up the code for one character: "," and "[!!]" both give SChrxx24, and a
            // character with no entry comes back unchanged.
            string sChar = sOrgChar;

            if (sOrgChar == "{")
            {
                sChar = "SChrxx19";
                return sChar;
            }
            if (sOrgChar == "}")
            {
                sChar = "SChrxx20";
                return sChar;
            }
            if (sOrgChar == ",")
            {
                sChar = "SChrxx24";
            }
            else
            {
                System.Text.RegularExpressions.MatchCollection reMatches = System.Text.RegularExpressions.Regex.Matches(sSpeicalChar, @"{.+?}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                string[] sfield;
                foreach (System.Text.RegularExpressions.Match item in reMatches)
                {
                    sfield = item.ToString().Substring(1, item.Length - 2).Split(',');
                    if (sOrgChar == sfield[1])
                        sChar = sfield[0];
                }
            }
            return sChar;
        }


        public static string doRemoveSpecialChar(string sSource, string sReplaceString)

        {
            // Every table character is replaced by sReplaceString, so ("a b#c", "_") gives a_b_c,
            // and an empty replacement deletes those characters.
            string sReplaceData = sSource;
            System.Text.RegularExpressions.MatchCollection reMatches = System.Text.RegularExpressions.Regex.Matches(sSpeicalChar, @"{.+?}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string[] sfield;
            foreach (System.Text.RegularExpressions.Match item in reMatches)
            {
                sfield = item.ToString().Substring(1, item.Length - 2).Split(',');

                // Only characters in the table's character column are replaced, so braces and
                // commas remain.
                sReplaceData = sReplaceData.Replace(sfield[1], sReplaceString);
            }

            return sReplaceData;

        }


    }
}
