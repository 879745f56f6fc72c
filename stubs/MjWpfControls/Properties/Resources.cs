// Stand-in for MjWpfControls.Properties.Resources (MjWpfControls library): the resource culture that
// App.ChangeResourceCulture sets. This stand-in keeps no strings of its own.
using System.Globalization;

namespace MjWpfControls.Properties
{
    public class Resources
    {
        public static CultureInfo Culture { get; set; }
    }
}
