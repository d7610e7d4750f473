// Stand-in for the UniversalWPF RelativePanel control: a panel that places each child below / right of
// another child (named by its x:Name) or left-aligned with one; a child without these properties goes
// to the top-left corner.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace UniversalWPF
{
    public class RelativePanel : Panel
    {
        /// <summary>
        /// Only these three attached properties exist in this stub, while UniversalWPF's panel also
        /// has Above, LeftOf, the other AlignXWith properties and the AlignXWithPanel ones.
        /// </summary>
        public static readonly DependencyProperty BelowProperty = Attached("Below");
        public static readonly DependencyProperty RightOfProperty = Attached("RightOf");
        public static readonly DependencyProperty AlignLeftWithProperty = Attached("AlignLeftWith");

        static DependencyProperty Attached(string name) =>
            DependencyProperty.RegisterAttached(name, typeof(object), typeof(RelativePanel),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static object GetBelow(UIElement e) => e.GetValue(BelowProperty);
        public static void SetBelow(UIElement e, object value) => e.SetValue(BelowProperty, value);
        public static object GetRightOf(UIElement e) => e.GetValue(RightOfProperty);
        public static void SetRightOf(UIElement e, object value) => e.SetValue(RightOfProperty, value);
        public static object GetAlignLeftWith(UIElement e) => e.GetValue(AlignLeftWithProperty);
        public static void SetAlignLeftWith(UIElement e, object value) => e.SetValue(AlignLeftWithProperty, value);

        protected override Size MeasureOverride(Size availableSize)
        {
            // availableSize is ignored, and children are measured unbounded, so the panel reports
            // its children's extent rather than fitting the space offered, unlike UniversalWPF.
            var rects = Layout(new Size(double.PositiveInfinity, double.PositiveInfinity), true);
            return rects.Count == 0 ? new Size() : new Size(rects.Values.Max(r => r.Right), rects.Values.Max(r => r.Bottom));
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (var pair in Layout(finalSize, false)) pair.Key.Arrange(pair.Value);
            return finalSize;
        }

        // Each child's place follows from the places of the children it names, worked out first.
        Dictionary<UIElement, Rect> Layout(Size available, bool measure)
        {
            var rects = new Dictionary<UIElement, Rect>();
            var children = InternalChildren.Cast<UIElement>().ToList();
            foreach (var child in children)
            {
                if (measure) child.Measure(available);
            }
            Rect Place(UIElement child, int depth)
            {
                if (rects.TryGetValue(child, out var known)) return known;
                Rect? Of(DependencyProperty property)
                {
                    var target = Find(children, child.GetValue(property));
                    if (target == null || target == child || depth > children.Count) return null;
                    return Place(target, depth + 1);
                }
                var below = Of(BelowProperty);
                var rightOf = Of(RightOfProperty);
                var alignLeft = Of(AlignLeftWithProperty);
                double x = rightOf?.Right ?? alignLeft?.Left ?? 0;
                double y = below?.Bottom ?? 0;
                var rect = new Rect(new Point(x, y), child.DesiredSize);
                rects[child] = rect;
                return rect;
            }
            foreach (var child in children) Place(child, 0);
            return rects;
        }

        static UIElement Find(List<UIElement> children, object reference)
        {
            if (reference is UIElement element) return element;
            var name = reference as string;
            if (string.IsNullOrEmpty(name)) return null;
            return children.FirstOrDefault(c => (c as FrameworkElement)?.Name == name);
        }
    }
}
