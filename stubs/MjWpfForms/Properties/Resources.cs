// Stand-in for MjWpfForms.Properties.Resources (MjWpfForms library): the resource culture that
// App.ChangeResourceCulture sets. This stand-in keeps no strings of its own.
using System.Globalization;

namespace MjWpfForms.Properties
{
    public class Resources
    {
        public static CultureInfo Culture { get; set; }
    }
}
