/*
 * Pads an enumeration entry list so each code 0 to 255 has an entry, appending placeholders only
 * for missing codes and keeping existing entries.
 */
using MmSoftware.DtmManager.Parameter.Types;
using System.Collections.Generic;
using System.Linq;

namespace CyraRel.HartUniversal.Dtm
{
    public static class InitEnumerationEntry
    {
        public static void FillEmptyEntries(List<EnumerationEntry> enumerationEntries)
        {
            for (int i = 0; i < 256; i++)
            {
                var caption = ExtensionBase.T("Not_used");
                if (enumerationEntries == UnitsEnumeration.Entries)
                {
                    caption = ExtensionBase.C(i+"_???");
                }
                if (i >= 128)
                {
                    // Codes 128 to 255 are stored as their signed byte value, so 200 is looked up
                    // and added as -56 while its units caption still reads 200_???.
                    if (enumerationEntries.FirstOrDefault(item => item.Value == (sbyte)i) == null)
                    {
                        enumerationEntries.Add(new EnumerationEntry((int)((sbyte)i), caption));
                    }
                }
                else if (enumerationEntries.FirstOrDefault(item => item.Value == i) == null)
                {
                    enumerationEntries.Add(new EnumerationEntry(i, caption));
                }

            }
        }

    }
}
