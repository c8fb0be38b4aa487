/*
 * Declares DragEdge, naming a dragged side or corner, and an asynchronous region-selection
 * contract.
 */
using System.Threading.Tasks;

namespace WPFRecorder.Screen
{
    public enum DragEdge
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no named edge.
        /// </summary>
        Left = 1,
        Right,
        Top,
        TopLeft,
        TopRight,
        Bottom,
        BottomLeft,
        BottomRight
    }

    public interface IRegionCustomSelector
    {
        Task<RegionCustomSelectionResult> GetSelectionAsync();
    }
}
