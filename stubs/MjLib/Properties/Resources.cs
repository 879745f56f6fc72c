// Stand-ins for the resource classes of the vendor's MjLib, MjLib.DB and MjLib.Email libraries
// (see README). App.ChangeResourceCulture sets their Culture; this stand-in has no strings of its own.
using System.Globalization;

namespace MjLib.Properties
{
    public class Resources
    {
        public static CultureInfo Culture { get; set; }
    }
}

namespace MjLib.DB.Properties
{
    public class Resources
    {
        public static CultureInfo Culture { get; set; }
    }
}

namespace MjLib.Email.Properties
{
    public class Resources
    {
        public static CultureInfo Culture { get; set; }
    }
}
