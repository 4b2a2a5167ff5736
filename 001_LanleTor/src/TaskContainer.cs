using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace LanleTor
{
/// <summary>
/// Hosts one task. It draws the task's number, a frame while the task is active and, once the task
/// is completed, a mark in the colour of its outcome. Only the active task takes input.
/// </summary>
public sealed class TaskContainer : ContentControl
{
public enum TaskOutcome
{
Perfect,
Good,
Poor
}
public static readonly DependencyProperty TaskNumberProperty = DependencyProperty.Register("TaskNumber", typeof(int), typeof(TaskContainer), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsRender));
public static readonly DependencyProperty IsTaskActiveProperty = DependencyProperty.Register("IsTaskActive", typeof(bool), typeof(TaskContainer), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, OnIsTaskActiveChanged));
public static readonly DependencyProperty IsTaskCompletedProperty = DependencyProperty.Register("IsTaskCompleted", typeof(bool), typeof(TaskContainer), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
private TaskOutcome outcome;
public TaskContainer()
{
this.IsHitTestVisible = false;
}
protected override void OnContentChanged(object oldContent, object newContent)
{
base.OnContentChanged(oldContent, newContent);
// The task keeps clear of the number and the mark drawn at the left.
((FrameworkElement)newContent).Margin = new Thickness(32.0, 4.0, 4.0, 4.0);
}
private static void OnIsTaskActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
{
((TaskContainer)d).IsHitTestVisible = (bool)e.NewValue;
}
public int TaskNumber
{
get
{
return (int)this.GetValue(TaskContainer.TaskNumberProperty);
}
set
{
this.SetValue(TaskContainer.TaskNumberProperty, value);
}
}
public bool IsTaskActive
{
get
{
return (bool)this.GetValue(TaskContainer.IsTaskActiveProperty);
}
set
{
this.SetValue(TaskContainer.IsTaskActiveProperty, value);
}
}
public bool IsTaskCompleted
{
get
{
return (bool)this.GetValue(TaskContainer.IsTaskCompletedProperty);
}
set
{
this.SetValue(TaskContainer.IsTaskCompletedProperty, value);
}
}
/// <summary>
/// Marks the task completed and shows its outcome.
/// </summary>
public void SetResult(TaskOutcome result)
{
this.outcome = result;
this.IsTaskCompleted = true;
this.InvalidateVisual();
}
protected override void OnRender(DrawingContext drawingContext)
{
Rect whole = new Rect(0.0, 0.0, this.ActualWidth, this.ActualHeight);
drawingContext.DrawRectangle(Brushes.Transparent, this.IsTaskActive ? new Pen(Brushes.Orange, 3.0) : null, whole);
FormattedText number = new FormattedText(this.TaskNumber.ToString(), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), 20.0, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
drawingContext.DrawText(number, new Point(6.0, 4.0));
if (this.IsTaskCompleted)
{
Brush mark = this.outcome == TaskOutcome.Perfect ? Brushes.Green : (this.outcome == TaskOutcome.Good ? Brushes.Gold : Brushes.Red);
drawingContext.DrawEllipse(mark, null, new Point(14.0, 40.0), 8.0, 8.0);
}
}
}
}
