/*
 * Wraps a WPF Line shape, fixed at construction and exposed read-only through lineObj.
 */
using System.Windows.Shapes;
using System.Windows.Controls;

namespace Garbenix.BaseClasses
{
	public class CanvasObjectLine
	{
		private Line _lineObj;
		public CanvasObjectLine(Line lineObj) => _lineObj = lineObj;
		public Line lineObj => _lineObj;
	}
}
