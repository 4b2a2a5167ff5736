/*
 * Provides a clickable control with a title, hover visual states and optional sound effects, and
 * raises its own bubbling Click routed event. A left press sets the pressed flag, and the matching
 * release raises Click. Leaving the control clears the flag. Entering and leaving both refresh the
 * visual state. EnabledSfxMask decides whether the hover and click sounds play.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
namespace LanleTor
{
public sealed class StaticButton : UserControl, System.Windows.Markup.IComponentConnector
{
/// <summary>
/// Bit that allows the hover sound; SfxClick allows the click sound, and the default mask of 3
/// enables both.
/// </summary>
public const uint SfxMouseEnter = 1u;
public const uint SfxClick = 2u;
/// <summary>
/// Set by a left press and cleared by release or by leaving, so Click fires only when the press and
/// the release both happen over the control.
/// </summary>
private bool pressed;
internal System.Windows.Media.Animation.BeginStoryboard beginStoryboard;
internal System.Windows.Controls.Canvas layoutRoot;
internal VisualStateGroup commonStates;
internal VisualState normalState;
internal VisualState mouseOverState;
internal System.Windows.Shapes.Path topPart;
internal System.Windows.Shapes.Path bottomPart;
private bool _contentLoaded;
public StaticButton()
{
this.InitializeComponent();
// Title is registered under its table name, so the view's text is bound to it here.
((TextBlock)this.FindName("TitleText")).SetBinding(TextBlock.TextProperty, new Binding { Path = new PropertyPath(StaticButton.TitleProperty), Source = this });
}
public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(Strings.GetString(315), typeof(string), typeof(StaticButton));
/// <summary>
/// Bubble routing lets a container handle Click from any StaticButton inside it through AddHandler.
/// </summary>
public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(Strings.GetString(343), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StaticButton));
public static readonly DependencyProperty EnabledSfxMaskProperty = MenuItem.EnabledSfxMaskProperty.AddOwner(typeof(StaticButton), new PropertyMetadata(3u));
public string Title
{
get
{
return (string)this.GetValue(StaticButton.TitleProperty);
}
set
{
this.SetValue(StaticButton.TitleProperty, value);
}
}
public event RoutedEventHandler Click
{
add
{
this.AddHandler(StaticButton.ClickEvent, value);
}
remove
{
this.RemoveHandler(StaticButton.ClickEvent, value);
}
}
protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
{
base.OnMouseLeftButtonDown(e);
this.pressed = true;
}
protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
{
base.OnMouseLeftButtonUp(e);
if (this.pressed)
{
this.pressed = false;
// The sound is started before Click is raised and its handlers run.
if ((this.EnabledSfxMask & SfxClick) != 0u)
{
SoundEffects.Play(5);
}
this.RaiseEvent(new RoutedEventArgs(StaticButton.ClickEvent));
}
}
public uint EnabledSfxMask
{
get
{
return (uint)this.GetValue(StaticButton.EnabledSfxMaskProperty);
}
set
{
this.SetValue(StaticButton.EnabledSfxMaskProperty, value);
}
}
protected override void OnMouseEnter(MouseEventArgs e)
{
base.OnMouseEnter(e);
this.SetVisualState(true);
if ((this.EnabledSfxMask & SfxMouseEnter) != 0u)
{
SoundEffects.Play(4);
}
}
protected override void OnMouseLeave(MouseEventArgs e)
{
base.OnMouseLeave(e);
// Clearing the flag here means a press dragged off the control raises no Click, even if the mouse
// comes back before release.
this.pressed = false;
this.SetVisualState(true);
}
/// <summary>
/// The state follows IsMouseOver alone; no state here reflects the pressed flag.
/// </summary>
private void SetVisualState(bool useTransitions)
{
string stateName;
if (!base.IsMouseOver)
{
stateName = "NormalState";
}
else
{
stateName = "MouseOverState";
}
VisualStateManager.GoToState(this, stateName, useTransitions);
}
[System.Diagnostics.DebuggerNonUserCode]
public void InitializeComponent()
{
if (this._contentLoaded)
{
return;
}
this._contentLoaded = true;
Uri resourceLocator = new Uri("/LanleTor;component/staticbutton.xaml", UriKind.Relative);
System.Windows.Application.LoadComponent(this, resourceLocator);
}
[System.Diagnostics.DebuggerNonUserCode, System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
{
// Ids follow the named elements in the markup; any other id marks the content as loaded.
switch (connectionId)
{
case 1:
this.beginStoryboard = (System.Windows.Media.Animation.BeginStoryboard)target;
return;
case 2:
this.layoutRoot = (System.Windows.Controls.Canvas)target;
return;
case 3:
this.commonStates = (VisualStateGroup)target;
return;
case 4:
this.normalState = (VisualState)target;
return;
case 5:
this.mouseOverState = (VisualState)target;
return;
case 6:
this.topPart = (System.Windows.Shapes.Path)target;
return;
case 7:
this.bottomPart = (System.Windows.Shapes.Path)target;
return;
default:
this._contentLoaded = true;
return;
}
}
}
}
