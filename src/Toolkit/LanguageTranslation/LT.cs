/*
 * Translates keys into text read from English.txt beside the executable, returning the key itself
 * when it is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Torrimex.Toolkit.LanguageTranslation
{
    public static class LT
    {
        /// <summary>
        /// Each line is split at its first '=', so "a=b=c" maps a to "b=c". A line without '=' or a
        /// repeated key makes the first use of LT throw.
        /// </summary>
        private static readonly Dictionary<string, string> _Texts = File
            .ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "English.txt"))
            .Select(line => line.Split(new[] { '=' }, 2))
            .ToDictionary(pair => pair[0], pair => pair[1]);

        public static string Get(string key)
        {
            string text;
            return _Texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
