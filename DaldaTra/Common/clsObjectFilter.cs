using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DaldaTra.Common
{
    /// <summary>
    /// Matches object names against a list of terms separated by commas, semicolons or blanks.
    /// A term with * or ? is a wildcard over the whole name, any other term is found anywhere in
    /// it; a term behind "-" excludes. Case is ignored.
    /// </summary>
    public class clsObjectFilter
    {
        private List<Regex> _includes = new List<Regex>();
        private List<Regex> _excludes = new List<Regex>();

        public clsObjectFilter(string pattern)
        {
            foreach (string term in pattern.Split(new char[] { ',', ';', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                bool isExclude = term.StartsWith("-");
                string text = isExclude ? term.Substring(1) : term;
                if (text.Length == 0) { continue; }

                string regex = Regex.Escape(text).Replace(@"\*", ".*").Replace(@"\?", ".");
                if (text.IndexOfAny(new char[] { '*', '?' }) >= 0)
                {
                    regex = "^" + regex + "$";
                }
                (isExclude ? _excludes : _includes).Add(new Regex(regex, RegexOptions.IgnoreCase));
            }
        }

        public bool Match(string name)
        {
            foreach (Regex regex in _excludes)
            {
                if (regex.IsMatch(name)) { return false; }
            }
            if (_includes.Count == 0) { return true; }
            foreach (Regex regex in _includes)
            {
                if (regex.IsMatch(name)) { return true; }
            }
            return false;
        }
    }
}
