/*
 * Wraps a WPF Border, fixed at construction and exposed read-only through BorderObj.
 */
using System.Windows.Controls;

namespace Garbenix.BaseClasses
{
	public class CanvasObjectBorder
	{
		private Border _BorderObj;

		public CanvasObjectBorder(Border BorderObj) => _BorderObj = BorderObj;

		public Border BorderObj => _BorderObj;
	}
}
