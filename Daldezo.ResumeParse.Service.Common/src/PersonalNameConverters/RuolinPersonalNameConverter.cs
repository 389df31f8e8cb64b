using System;

namespace Daldezo.ResumeParse.Service.Common.PersonalNameConverters
{
    class RuolinPersonalNameConverter : PersonalNameConverter
    {
        public RuolinPersonalNameConverter(string name)
        {
            OriginalName = name;
        }

        protected override string Convert()
        {
            // IndexOf with a string is culture-sensitive here; if the marker is absent index is
            // -1, the loop is skipped, and the name is returned unchanged.
            int index = OriginalName.IndexOf(@"若");
            while (index > -1)
            {
                // The first space found scanning backward from the marker ends the kept part, e.g.
                // "张伟 若邻" gives "张伟".
                if (OriginalName[index] == ' ')
                {
                    return OriginalName.Substring(0, index).Trim();
                }
                index--;
                continue;
            }
            return OriginalName;
        }
    }
}
