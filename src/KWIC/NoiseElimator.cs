/*
 * Partitions shifted lines by their first word. Lines that do not start with a listed form of
 * 'of', 'the' or 'a' go to the first list and the others to the second, each list keeping input
 * order, and both lists are returned together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace KWIC
{
    public class NoiseElimator
    {
        public List<List<string>> getNECS(List<string> TCSS)
        {
            List<string> netcss = new List<string>();
            List<string> eliminatedShifts = new List<string>();
            List<List<string>> masterSentenceHolder = new List<List<string>>();

            for (int s = 0; s < TCSS.Count(); s++)
            {
                string[] generatedSentence = TCSS[s].Split((char[])null);
                // Only the whole first word is compared, so 'theory of' is kept. 'of' and 'the'
                // are rejected in every upper/lower-case mix, but 'a' only as 'a' or 'A'. A line
                // that begins with whitespace has an empty first word and is kept.
                if (!generatedSentence[0].Equals("of") &&
                    !generatedSentence[0].Equals("the") &&
                    !generatedSentence[0].Equals("a") &&
                    !generatedSentence[0].Equals("A") &&
                    !generatedSentence[0].Equals("Of") &&
                    !generatedSentence[0].Equals("oF") &&
                    !generatedSentence[0].Equals("OF") &&
                    !generatedSentence[0].Equals("The") &&
                    !generatedSentence[0].Equals("tHe") &&
                    !generatedSentence[0].Equals("thE") &&
                    !generatedSentence[0].Equals("THe") &&
                    !generatedSentence[0].Equals("tHE") &&
                    !generatedSentence[0].Equals("ThE") &&
                    !generatedSentence[0].Equals("THE")
                    )
                {
                    netcss.Add(TCSS[s]);
                }
            }
            for (int s = 0; s < TCSS.Count(); s++)
            {
                string[] generatedSentence = TCSS[s].Split((char[])null);
                // This test is the exact negation of the first loop's test, so every input line
                // lands in exactly one list: ['the web', 'web the'] gives ['web the'] and ['the
                // web'].
                if (generatedSentence[0].Equals("of") ||
                    generatedSentence[0].Equals("the") ||
                    generatedSentence[0].Equals("a") ||
                    generatedSentence[0].Equals("A") ||
                    generatedSentence[0].Equals("Of") ||
                    generatedSentence[0].Equals("oF") ||
                    generatedSentence[0].Equals("OF") ||
                    generatedSentence[0].Equals("The") ||
                    generatedSentence[0].Equals("tHe") ||
                    generatedSentence[0].Equals("thE") ||
                    generatedSentence[0].Equals("THe") ||
                    generatedSentence[0].Equals("tHE") ||
                    generatedSentence[0].Equals("ThE") ||
                    generatedSentence[0].Equals("THE")
                    )
                {
                    eliminatedShifts.Add(TCSS[s]);
                }
            }
            //end removing "of" , "the" , "a" ,
            masterSentenceHolder.Add(netcss);
            // Index 0 holds the kept lines and index 1 the removed ones; callers read them by
            // these positions.
            masterSentenceHolder.Add(eliminatedShifts);
            return masterSentenceHolder;
        }
    }
}
