/*
 * Splits a card key string into the contents of its bracketed groups, returned in the order they
 * appear.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
 

namespace CommonFunction
{
    public static class clCardKey
    {
        /// <summary>
        /// 分解钥匙数值
        /// </summary>
        /// <param name="scardkeys"></param>
        /// <returns></returns>
        public static List<string> doExplot(string scardkeys)
        {
            List<string> l_cardkey = new List<string>();
            // The lazy .+? stops at the first closing bracket, so "[12][34]" gives two matches;
            // "[]" does not match, and a null input throws.
            MatchCollection mc = Regex.Matches(scardkeys, @"\[.+?\]", RegexOptions.IgnoreCase); //匹配所有[数字][数字]-[数字][数字]格式
            l_cardkey.Clear();

            foreach (Match m in mc)
            {
                // Strips the surrounding brackets, so "[12]" becomes "12".
                l_cardkey.Add(m.Value.Substring(1, m.Value.Length - 2));//找到符合格式的一对数字加入列表中
            }
            return l_cardkey;
        }
    }
    
}
