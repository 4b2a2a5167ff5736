/*
 * Draws a row of RatingPart shapes that together show a score from 0 to 100, each part filled to
 * its own share of the score. InitialiseParts rebuilds the children of the ratings StackPanel
 * whenever PartsCount changes. It binds each part's fill and stroke brushes one-way to this
 * control and spaces the parts by PartGab. ResetParts then spreads Value over the parts. A change
 * of Value only reruns ResetParts, and a change of PartGab only adjusts margins, so the panel's
 * children must stay the RatingParts built here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
namespace LanleTor
{
public sealed class Ratings : UserControl, System.Windows.Markup.IComponentConnector
{
internal StackPanel ratings;
private bool _contentLoaded;
public Ratings()
{
this.InitializeComponent();
// Parts are built only after InitializeComponent has connected the ratings panel, because building
// them fills that panel.
this.InitialiseParts();
}
/// <summary>
/// Property names come from the string table at the given indexes; the defaults are five parts, a
/// value of 0 and a gap of 4.
/// </summary>
public static readonly DependencyProperty PartsCountProperty = DependencyProperty.Register(Strings.GetString(1692), typeof(int), typeof(Ratings), new PropertyMetadata(5, OnPartsCountChanged, PartsCountCoerceValue));
public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(Strings.GetString(188), typeof(int), typeof(Ratings), new PropertyMetadata(0, OnValueChanged, ValueCoerceValue));
public static readonly DependencyProperty EmptyPartFillProperty = DependencyProperty.Register(Strings.GetString(76), typeof(Brush), typeof(Ratings), new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 255, 172, 131))));
public static readonly DependencyProperty EmptyPartStrokeProperty = DependencyProperty.Register(Strings.GetString(103), typeof(Brush), typeof(Ratings), new FrameworkPropertyMetadata(Brushes.Transparent));
public static readonly DependencyProperty FullPartFillProperty = DependencyProperty.Register(Strings.GetString(134), typeof(Brush), typeof(Ratings), new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 255, 240, 0))));
public static readonly DependencyProperty FullPartStrokeProperty = DependencyProperty.Register(Strings.GetString(159), typeof(Brush), typeof(Ratings), new FrameworkPropertyMetadata(Brushes.Transparent));
public static readonly DependencyProperty PartGabProperty = DependencyProperty.Register(Strings.GetString(1713), typeof(double), typeof(Ratings), new PropertyMetadata(4.0, OnPartGabChanged, PartGabCoerceValue));
public int PartsCount
{
get
{
return (int)this.GetValue(Ratings.PartsCountProperty);
}
set
{
this.SetValue(Ratings.PartsCountProperty, value);
}
}
private static void OnPartsCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
{
((Ratings)d).InitialiseParts();
}
private static object PartsCountCoerceValue(DependencyObject d, object value)
{
int num = (int)value;
// A negative count becomes 0, which leaves the panel empty.
if (num < 0)
{
num = 0;
}
return num;
}
public int Value
{
get
{
return (int)this.GetValue(Ratings.ValueProperty);
}
set
{
this.SetValue(Ratings.ValueProperty, value);
}
}
private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
{
((Ratings)d).ResetParts();
}
/// <summary>
/// Clamps to the 0-100 range that ResetParts divides among the parts, so 150 becomes 100 and -5
/// becomes 0.
/// </summary>
private static object ValueCoerceValue(DependencyObject d, object value)
{
int num = (int)value;
if (num < 0)
{
num = 0;
}
else
{
if (num > 100)
{
num = 100;
}
}
return num;
}
public Brush EmptyPartFill
{
get
{
return (Brush)this.GetValue(Ratings.EmptyPartFillProperty);
}
set
{
this.SetValue(Ratings.EmptyPartFillProperty, value);
}
}
public Brush EmptyPartStroke
{
get
{
return (Brush)this.GetValue(Ratings.EmptyPartStrokeProperty);
}
set
{
this.SetValue(Ratings.EmptyPartStrokeProperty, value);
}
}
public Brush FullPartFill
{
get
{
return (Brush)this.GetValue(Ratings.FullPartFillProperty);
}
set
{
this.SetValue(Ratings.FullPartFillProperty, value);
}
}
public Brush FullPartStroke
{
get
{
return (Brush)this.GetValue(Ratings.FullPartStrokeProperty);
}
set
{
this.SetValue(Ratings.FullPartStrokeProperty, value);
}
}
public double PartGab
{
get
{
return (double)this.GetValue(Ratings.PartGabProperty);
}
set
{
this.SetValue(Ratings.PartGabProperty, value);
}
}
private static void OnPartGabChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
{
// The gap is a left margin, so the first part at index 0 keeps no margin and the loop starts at 1.
Thickness thickness = new Thickness((double)e.NewValue, 0.0, 0.0, 0.0);
Ratings control = (Ratings)d;
for (int i = 1; i < control.PartsCount; i++)
{
((RatingPart)control.ratings.Children[i]).Margin = thickness;
}
}
private static object PartGabCoerceValue(DependencyObject d, object value)
{
double num = (double)value;
if (num < 0.0)
{
return 0.0;
}
return num;
}
private void InitialiseParts()
{
// Each binding reads one of this control's brush properties, so changing a brush later restyles
// every part without rebuilding them.
Binding fullFillBinding = new Binding();
fullFillBinding.Path = new PropertyPath(Ratings.FullPartFillProperty);
fullFillBinding.Source = this;
fullFillBinding.Mode = BindingMode.OneWay;
Binding fullStrokeBinding = new Binding();
fullStrokeBinding.Path = new PropertyPath(Ratings.FullPartStrokeProperty);
fullStrokeBinding.Source = this;
fullStrokeBinding.Mode = BindingMode.OneWay;
Binding emptyFillBinding = new Binding();
emptyFillBinding.Path = new PropertyPath(Ratings.EmptyPartFillProperty);
emptyFillBinding.Source = this;
emptyFillBinding.Mode = BindingMode.OneWay;
Binding emptyStrokeBinding = new Binding();
emptyStrokeBinding.Path = new PropertyPath(Ratings.EmptyPartStrokeProperty);
emptyStrokeBinding.Source = this;
emptyStrokeBinding.Mode = BindingMode.OneWay;
// Old parts are dropped first so the panel holds exactly PartsCount children, which ResetParts and
// OnPartGabChanged index into by position.
this.ratings.Children.Clear();
for (int i = 0; i < this.PartsCount; i++)
{
RatingPart ratingPart = new RatingPart();
ratingPart.SetBinding(RatingPart.FullPartFillProperty, fullFillBinding);
ratingPart.SetBinding(RatingPart.FullPartStrokeProperty, fullStrokeBinding);
ratingPart.SetBinding(RatingPart.EmptyPartFillProperty, emptyFillBinding);
ratingPart.SetBinding(RatingPart.EmptyPartStrokeProperty, emptyStrokeBinding);
if (i > 0)
{
ratingPart.Margin = new Thickness(this.PartGab, 0.0, 0.0, 0.0);
}
this.ratings.Children.Insert(i, ratingPart);
}
this.ResetParts();
}
private void ResetParts()
{
double remaining = this.Value;
// Each part covers an equal share of 100; with zero parts the share is infinite, but then the loop
// never runs.
double partShare = 100.0 / this.PartsCount;
for (int i = 0; i < this.PartsCount; i++)
{
RatingPart ratingPart = (RatingPart)this.ratings.Children[i];
// Example: Value 70 with 5 parts gives a share of 20. Remaining runs 70, 50, 30, so the first
// three parts are full. At 10 the fourth part gets 0.5, and at -10 the fifth stays empty.
if (remaining >= partShare)
{
ratingPart.Value = 1.0;
}
else
{
if (remaining > 0.0)
{
ratingPart.Value = remaining / partShare;
}
else
{
ratingPart.Value = 0.0;
}
}
remaining -= partShare;
}
}
[System.Diagnostics.DebuggerNonUserCode]
public void InitializeComponent()
{
if (this._contentLoaded)
{
return;
}
this._contentLoaded = true;
Uri resourceLocator = new Uri("/LanleTor;component/ratings.xaml", UriKind.Relative);
System.Windows.Application.LoadComponent(this, resourceLocator);
}
[System.Diagnostics.DebuggerNonUserCode, System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
{
// Only the ratings panel is named in the markup; any other id marks the content as loaded.
if (connectionId == 1)
{
this.ratings = (StackPanel)target;
return;
}
this._contentLoaded = true;
}
}
}
