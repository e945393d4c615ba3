/*
 * Generates circular shifts: each sentence's words are loaded into a queue, and the front word is
 * moved to the back over and over, with the rejoined words recorded after every move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace KWIC
{
    public class CircularShift
    {
        public List<string> getCS(List<string> trimmedSentences)
        {
            List<string> CS = new List<string>();
            Queue<string> q = new Queue<string>();
            startCSProcess(trimmedSentences, CS, q);
            return CS;
        }


        private static void startCSProcess(List<string> trimmedSentences, List<string> CS, Queue<string> q)
        {
            //start circular shift
            for (int sentenceIndex = 0; sentenceIndex < trimmedSentences.Count(); sentenceIndex++)
            {

                // Null separators split on any whitespace without dropping empty entries, so a
                // double space yields an empty word that is shifted like the others.
                foreach (string word in trimmedSentences[sentenceIndex].Split((char[])null))
                {
                    q.Enqueue(word);
                }
                // Runs one fewer time than the word count, so the original order is never emitted:
                // 'a b c' gives 'b c a' and then 'c a b', and a single word gives nothing.
                for (int qIndex = 0; qIndex < (q.Count() - 1); qIndex++)
                {
                    shiftOnce(CS, q);
                }
                // Emptying the shared queue keeps one sentence's words out of the next.
                q.Clear();
            }
            //end circular shift
        }

        private static void shiftOnce(List<string> CS, Queue<string> q)
        {
            //start circular shift
            string first = q.First();
            q.Dequeue();
            q.Enqueue(first);
            CS.Add(string.Join(" ", q.ToArray()));
            //end circular shift

        }
    }
}
