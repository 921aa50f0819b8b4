// Host stand-in: plain replacement of the absent host program's torneTec.Common.Utilities types, only what the plug-in calls.
using System;
using System.Globalization;

namespace torneTec.Common.Utilities;

public static class StringToNumberConverter
{
    // An int if the text is one, else a double; FormatException otherwise.
    public static object Convert(string text)
    {
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out int i))
            return i;
        if (double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out double d))
            return d;
        throw new FormatException("Not a number: " + text);
    }
}
