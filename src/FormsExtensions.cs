/*
 * Computes where a view sits relative to its outermost VisualElement ancestor. It recursively adds
 * each element's X, Y and translation to its parent's result. Scroll offsets of any ScrollView
 * along the way are subtracted.
 */
using Xamarin.Forms;

namespace DalsaRio
{
    public static class FormsExtensions
    {
        public static (double x, double y) AbsolutePosition(this VisualElement view)
        {
            // Recursion stops at a null view or at a parent that is not a VisualElement, which
            // yields (0, 0), so the root's own position is never counted.
            if (view == null || !(view.Parent is VisualElement)) return (0, 0);
            var parent = view.Parent as VisualElement;
            var parentPos = parent.AbsolutePosition();
            var x = view.X + view.TranslationX + parentPos.x;
            var y = view.Y + view.TranslationY + parentPos.y;
            // Subtracts the parent ScrollView's scroll offset from the child's position.
            if (parent is ScrollView)
            {
                var scrollView = parent as ScrollView;
                x -= scrollView.ScrollX;
                y -= scrollView.ScrollY;
            }
            return (x, y);
        }
    }
}
