/*
 * Sorts the given list in place with the default string comparer and returns that same list
 * object.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace KWIC
{
    public class Alphabetizer
    {
        public List<string> alphabetize(List<string> AlphaNETCSSRS)
        {
            AlphaNETCSSRS.Sort();
            return AlphaNETCSSRS;
        }
    }
}
