// Stand-in for the Lucene contrib spell checker (SpellChecker.Net.Search.Spell, Lucene.Net 3.0.3
// contrib), which has no served package for Lucene.Net 4.8. It keeps only the members SyleVia
// calls: the word list is read from a field of the search index and stored in the spell index
// directory (one document a word); suggestions are the stored words ranked by edit distance.
using System;
using System.Collections.Generic;
using System.Linq;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Util;
using Directory = Lucene.Net.Store.Directory;

namespace SpellChecker.Net.Search.Spell
{
    public class SpellChecker
    {
        private const string WordField = "word";
        private readonly Directory spellIndex;
        private LevenshteinDistance sd = new LevenshteinDistance();
        private float minScore = 0.5f;

        public SpellChecker(Directory spellIndex)
        {
            this.spellIndex = spellIndex;
        }

        public void setStringDistance(LevenshteinDistance sd)
        {
            this.sd = sd;
        }

        /// <summary>
        /// Replaces the stored word list by the words of the dictionary.
        /// </summary>
        public void IndexDictionary(LuceneDictionary dict)
        {
            IndexWriterConfig config = new IndexWriterConfig(LuceneVersion.LUCENE_48, new KeywordAnalyzer()) { OpenMode = OpenMode.CREATE };
            using (IndexWriter writer = new IndexWriter(spellIndex, config))
            {
                foreach (string word in dict.GetWordsIterator())
                {
                    Document doc = new Document();
                    doc.Add(new StringField(WordField, word, Field.Store.YES));
                    writer.AddDocument(doc);
                }
                writer.Commit();
            }
        }

        /// <summary>
        /// Up to numSug stored words whose similarity to word is at least 0.5, most similar
        /// first; the word itself is left out.
        /// </summary>
        public string[] SuggestSimilar(string word, int numSug)
        {
            List<KeyValuePair<string, float>> found = new List<KeyValuePair<string, float>>();
            if (!DirectoryReader.IndexExists(spellIndex))
            {
                return new string[0];
            }
            using (DirectoryReader reader = DirectoryReader.Open(spellIndex))
            {
                for (int i = 0; i < reader.MaxDoc; i++)
                {
                    string candidate = reader.Document(i).Get(WordField);
                    if (candidate == null || candidate == word)
                    {
                        continue;
                    }
                    float score = sd.GetDistance(word, candidate);
                    if (score >= minScore)
                    {
                        found.Add(new KeyValuePair<string, float>(candidate, score));
                    }
                }
            }
            return found.OrderByDescending(f => f.Value).ThenBy(f => f.Key, StringComparer.Ordinal).Take(numSug).Select(f => f.Key).ToArray();
        }
    }

    /// <summary>
    /// The distinct terms of one field of an index.
    /// </summary>
    public class LuceneDictionary
    {
        private readonly IndexReader reader;
        private readonly string field;

        public LuceneDictionary(IndexReader reader, string field)
        {
            this.reader = reader;
            this.field = field;
        }

        public IEnumerable<string> GetWordsIterator()
        {
            Terms terms = MultiFields.GetTerms(reader, field);
            if (terms == null)
            {
                yield break;
            }
            TermsEnum termsEnum = terms.GetEnumerator();
            while (termsEnum.MoveNext())
            {
                yield return termsEnum.Term.Utf8ToString();
            }
        }
    }

    /// <summary>
    /// Similarity from the Levenshtein edit distance: 1 - distance / length of the longer word.
    /// </summary>
    public class LevenshteinDistance
    {
        public float GetDistance(string target, string other)
        {
            int n = target.Length;
            int m = other.Length;
            if (n == 0 || m == 0)
            {
                return n == m ? 1 : 0;
            }
            int[] p = new int[n + 1];
            int[] d = new int[n + 1];
            for (int i = 0; i <= n; i++)
            {
                p[i] = i;
            }
            for (int j = 1; j <= m; j++)
            {
                d[0] = j;
                for (int i = 1; i <= n; i++)
                {
                    int cost = target[i - 1] == other[j - 1] ? 0 : 1;
                    d[i] = Math.Min(Math.Min(d[i - 1] + 1, p[i] + 1), p[i - 1] + cost);
                }
                int[] swap = p;
                p = d;
                d = swap;
            }
            return 1.0f - ((float)p[n] / Math.Max(n, m));
        }
    }
}
