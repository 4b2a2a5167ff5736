using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
namespace LanleTor
{
/// <summary>
/// The part of a Bookmark that the user sees and clicks: a coloured sheet with an icon. A hidden
/// sheet is drawn retracted and takes no click. A press and a release on a shown sheet raise the
/// bubbling BookmarkClick.
/// </summary>
public sealed class BookmarkSheet : FrameworkElement
{
private bool pressed;
public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(DrawingBrush), typeof(BookmarkSheet), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
public static readonly DependencyProperty IsHiddenProperty = DependencyProperty.Register("IsHidden", typeof(bool), typeof(BookmarkSheet), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
public static readonly DependencyProperty SheetColorProperty = DependencyProperty.Register("SheetColor", typeof(SolidColorBrush), typeof(BookmarkSheet), new FrameworkPropertyMetadata(Brushes.SteelBlue, FrameworkPropertyMetadataOptions.AffectsRender));
public static readonly RoutedEvent BookmarkClickEvent = EventManager.RegisterRoutedEvent("BookmarkClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BookmarkSheet));
public DrawingBrush Icon
{
get
{
return (DrawingBrush)this.GetValue(BookmarkSheet.IconProperty);
}
set
{
this.SetValue(BookmarkSheet.IconProperty, value);
}
}
public bool IsHidden
{
get
{
return (bool)this.GetValue(BookmarkSheet.IsHiddenProperty);
}
set
{
this.SetValue(BookmarkSheet.IsHiddenProperty, value);
}
}
public SolidColorBrush SheetColor
{
get
{
return (SolidColorBrush)this.GetValue(BookmarkSheet.SheetColorProperty);
}
set
{
this.SetValue(BookmarkSheet.SheetColorProperty, value);
}
}
public event RoutedEventHandler BookmarkClick
{
add
{
this.AddHandler(BookmarkSheet.BookmarkClickEvent, value);
}
remove
{
this.RemoveHandler(BookmarkSheet.BookmarkClickEvent, value);
}
}
protected override Size MeasureOverride(Size availableSize)
{
return new Size(64.0, 56.0);
}
protected override void OnRender(DrawingContext drawingContext)
{
// A hidden sheet is retracted to a narrow strip at the right edge.
double left = this.IsHidden ? this.ActualWidth - 8.0 : 0.0;
drawingContext.DrawRectangle(this.SheetColor, null, new Rect(left, 0.0, this.ActualWidth - left, this.ActualHeight));
if (!this.IsHidden && this.Icon != null)
{
drawingContext.DrawRectangle(this.Icon, null, new Rect(8.0, 4.0, this.ActualWidth - 16.0, this.ActualHeight - 8.0));
}
}
protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
{
base.OnMouseLeftButtonDown(e);
this.pressed = !this.IsHidden;
}
protected override void OnMouseLeave(MouseEventArgs e)
{
base.OnMouseLeave(e);
this.pressed = false;
}
protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
{
base.OnMouseLeftButtonUp(e);
if (this.pressed && !this.IsHidden)
{
this.pressed = false;
this.RaiseEvent(new RoutedEventArgs(BookmarkSheet.BookmarkClickEvent));
}
}
}
}
