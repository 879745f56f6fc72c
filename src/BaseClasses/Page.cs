/*
 * Collects the drawable items of one page in four lists (lines, text blocks, borders and images),
 * wrapping each added element in its CanvasObject type. The properties hand out the lists
 * themselves, so callers can change them directly.
 */
using Garbenix.UserControls;
using System.Collections.Generic;
using System.Printing;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Garbenix.BaseClasses
{
    public class Page
    {
        private List<CanvasObjectLine> CanvasLineList = new List<CanvasObjectLine>();
        private List<CanvasObjectText> CanvasTextList = new List<CanvasObjectText>();
        private List<CanvasObjectBorder> CanvasBorderList = new List<CanvasObjectBorder>();
        private List<CanvasObjectImage> CanvasImageList = new List<CanvasObjectImage>();

        public List<CanvasObjectLine> _CanvasLineList { get { return CanvasLineList; } }
        /// <summary>
        /// Each Add call creates a new wrapper and appends it, so list order follows call order and
        /// the same element can be added twice.
        /// </summary>
        public void AddLine(Line _Line)
        {
            CanvasObjectLine newLine = new CanvasObjectLine(_Line);
            _CanvasLineList.Add(newLine);
        }

        public List<CanvasObjectText> _CanvasTextList { get { return CanvasTextList; } }
        public void AddText(TextBlock _Text)
        {
            CanvasObjectText newText = new CanvasObjectText(_Text);
            _CanvasTextList.Add(newText);
        }

        public List<CanvasObjectBorder> _CanvasBorderList { get { return CanvasBorderList; } }
        public void AddBorder(Border _Border)
        {
            CanvasObjectBorder newBorder = new CanvasObjectBorder(_Border);
            _CanvasBorderList.Add(newBorder);
        }

        public List<CanvasObjectImage> _CanvasImageList { get { return CanvasImageList; } }
        public void AddImage(Image _Image)
        {
            CanvasObjectImage newImage = new CanvasObjectImage(_Image);
            _CanvasImageList.Add(newImage);
        }
    }
}
