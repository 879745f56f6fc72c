/*
 * Wraps a WPF Image, fixed at construction and exposed read-only through ImageObj.
 */
using System.Windows.Controls;

namespace Garbenix.BaseClasses
{
	public class CanvasObjectImage
	{
		private Image _ImageObj;

		public CanvasObjectImage(Image ImageObj) => _ImageObj = ImageObj;

		public Image ImageObj => _ImageObj;
	}
}
