// Stand-in for the DevExpress WPF suite: the XAML namespace URIs the program's markup uses
// (xmlns:dxg grid, xmlns:dxdo docking) map onto this assembly's namespaces.
using System.Runtime.CompilerServices;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/docking", "DevExpress.Xpf.Docking")]

// MjDataGrid (MjWpfControls stand-in) reads the shown columns' widths and order for its layout.
[assembly: InternalsVisibleTo("MjWpfControls")]
