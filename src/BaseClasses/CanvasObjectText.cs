/*
 * Wraps a WPF TextBlock, fixed at construction and exposed read-only through textObj.
 */
using System.Windows.Controls;

namespace Garbenix.BaseClasses
{
	public class CanvasObjectText
	{
		private TextBlock _textObj;

		public CanvasObjectText(TextBlock textObj) => _textObj = textObj;

		public TextBlock textObj => _textObj;
	}
}
