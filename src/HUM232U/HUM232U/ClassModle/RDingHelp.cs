/*
 * Accepts an email address if it contains an @ anywhere.
 */
namespace HUM232U.ClassModle
{
    public class RDingHelp
    {
        /// <summary>
        /// 邮箱地址是否含有@
        /// </summary>
        public bool validAtSym(string text)
        {
            return text.Contains("@");
        }
    }
}
