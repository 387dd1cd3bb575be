/*
 * Holds a path under the Data folder beside the executable, built from the given name at
 * construction.
 */
using System;
using System.IO;

namespace Torrimex.Navsuite.Common
{
    public class MarkerFile
    {
        public MarkerFile(string name)
        {
            _path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        private readonly string _path;
    }
}
