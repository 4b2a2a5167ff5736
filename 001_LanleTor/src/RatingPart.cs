/*
 * Paints one ellipse twice: first whole in the empty brushes, then, clipped to the left Value
 * share of the width, in the full brushes, so that the full part covers the empty part.
 */
using System.Windows;
using System.Windows.Media;
namespace LanleTor
{
/// <summary>
/// One part of a Ratings control: the share Value (0–1) from the left is drawn full, the rest empty.
/// </summary>
internal sealed class RatingPart : FrameworkElement
{
public static readonly DependencyProperty FullPartFillProperty = DependencyProperty.Register("FullPartFill", typeof(Brush), typeof(RatingPart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
public static readonly DependencyProperty FullPartStrokeProperty = DependencyProperty.Register("FullPartStroke", typeof(Brush), typeof(RatingPart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
public static readonly DependencyProperty EmptyPartFillProperty = DependencyProperty.Register("EmptyPartFill", typeof(Brush), typeof(RatingPart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
public static readonly DependencyProperty EmptyPartStrokeProperty = DependencyProperty.Register("EmptyPartStroke", typeof(Brush), typeof(RatingPart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
/// <summary>
/// Value is a plain field, not a dependency property, so it cannot be the target of a binding, and
/// its setter must call InvalidateVisual itself to get a redraw.
/// </summary>
private double value;
public double Value
{
get
{
return this.value;
}
set
{
this.value = value;
this.InvalidateVisual();
}
}
protected override Size MeasureOverride(Size availableSize)
{
// The part always asks for 16 by 16, whatever space is offered.
return new Size(16.0, 16.0);
}
protected override void OnRender(DrawingContext drawingContext)
{
Rect whole = new Rect(0.0, 0.0, this.ActualWidth, this.ActualHeight);
drawingContext.DrawEllipse((Brush)this.GetValue(RatingPart.EmptyPartFillProperty), new Pen((Brush)this.GetValue(RatingPart.EmptyPartStrokeProperty), 1.0), new Point(whole.Width / 2.0, whole.Height / 2.0), whole.Width / 2.0, whole.Height / 2.0);
// The clip is Width times Value wide and is not clamped: with a width of 16 and a Value of 0.25 it
// is 4 wide, so only the left quarter of the second ellipse shows.
drawingContext.PushClip(new RectangleGeometry(new Rect(0.0, 0.0, whole.Width * this.value, whole.Height)));
drawingContext.DrawEllipse((Brush)this.GetValue(RatingPart.FullPartFillProperty), new Pen((Brush)this.GetValue(RatingPart.FullPartStrokeProperty), 1.0), new Point(whole.Width / 2.0, whole.Height / 2.0), whole.Width / 2.0, whole.Height / 2.0);
// Pop ends the clip that PushClip began.
drawingContext.Pop();
}
}
}
