/*
 * Returns 0 when text is an optional minus and digits with an optional fraction, such as -8.5, and
 * 1 otherwise, so "1." fails.
 */
using System.Text.RegularExpressions;

namespace HUM232U.ClassModle
{
    public class EvleNoHelp
    {
        /// <summary>
        /// 判断是否为数字: 0 是数字, 1 不是
        /// </summary>
        public int jugeNumber(string text)
        {
            return Regex.IsMatch(text, @"^-?\d+(\.\d+)?$") ? 0 : 1;
        }
    }
}
