/*
 * Keeps a shared map from shop id to window handle and saves it as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TianMaoTaoBao_WholePage.common
{
    public class AppInfo
    {
        public Dictionary<string, IntPtr> dic_jubing = new Dictionary<string, IntPtr>();

        public void Save()
        {
            // The path is relative, so the file lands in the current working directory, one
            // Key=Value line per entry, replacing any earlier file.
            File.WriteAllLines("dic_jubing.txt", dic_jubing.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}
