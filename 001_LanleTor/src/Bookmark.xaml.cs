/*
 * Shows a bookmark tab around a BookmarkSheet named sheet, and plays sound effects on hover and
 * click. Its icon, colour and hidden flag are dependency properties borrowed from BookmarkSheet.
 * Mouse-enter handling from the sheet and every change of IsHidden both end in SetVisualState.
 * SetVisualState picks the visual state from the sheet's mouse-over status and IsHidden. The
 * EnabledSfxMask bits decide which sounds may play.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
namespace LanleTor
{
public sealed class Bookmark : UserControl, System.Windows.Markup.IComponentConnector
{
/// <summary>
/// Bit in EnabledSfxMask that allows the hover sound; SfxClick is the bit for the click sound, and
/// the default mask of 3 sets both.
/// </summary>
public const uint SfxMouseEnter = 1u;
public const uint SfxClick = 2u;
internal VisualStateGroup commonStates;
internal VisualState normalState;
internal VisualState mouseOverState;
internal BookmarkSheet sheet;
private bool _contentLoaded;
public Bookmark()
{
this.InitializeComponent();
}
public static readonly DependencyProperty IconProperty = BookmarkSheet.IconProperty.AddOwner(typeof(Bookmark));
/// <summary>
/// The callback added here refreshes the visual state whenever the flag flips, so a bookmark that
/// becomes hidden drops its highlight even while the mouse stays on it.
/// </summary>
public static readonly DependencyProperty IsHiddenProperty = BookmarkSheet.IsHiddenProperty.AddOwner(typeof(Bookmark), new PropertyMetadata(OnIsHiddenChanged));
public static readonly DependencyProperty SheetColorProperty = BookmarkSheet.SheetColorProperty.AddOwner(typeof(Bookmark));
public static readonly DependencyProperty EnabledSfxMaskProperty = MenuItem.EnabledSfxMaskProperty.AddOwner(typeof(Bookmark), new PropertyMetadata(3u));
public DrawingBrush Icon
{
get
{
return (DrawingBrush)this.GetValue(Bookmark.IconProperty);
}
set
{
this.SetValue(Bookmark.IconProperty, value);
}
}
public bool IsHidden
{
get
{
return (bool)this.GetValue(Bookmark.IsHiddenProperty);
}
set
{
this.SetValue(Bookmark.IsHiddenProperty, value);
}
}
private static void OnIsHiddenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
{
Bookmark bookmark = (Bookmark)d;
bookmark.SetVisualState(true);
}
public SolidColorBrush SheetColor
{
get
{
return (SolidColorBrush)this.GetValue(Bookmark.SheetColorProperty);
}
set
{
this.SetValue(Bookmark.SheetColorProperty, value);
}
}
public uint EnabledSfxMask
{
get
{
return (uint)this.GetValue(Bookmark.EnabledSfxMaskProperty);
}
set
{
this.SetValue(Bookmark.EnabledSfxMaskProperty, value);
}
}
/// <summary>
/// The RoutedEvent check means the sound plays only on a genuine enter of a visible bookmark, while
/// the visual state is refreshed whichever event reaches this handler.
/// </summary>
private void Sheet_MouseEnter(object sender, MouseEventArgs e)
{
if (!this.IsHidden)
{
if (e.RoutedEvent == Mouse.MouseEnterEvent && (this.EnabledSfxMask & SfxMouseEnter) != 0u)
{
SoundEffects.Play(2);
}
}
this.SetVisualState(true);
}
private void Sheet_Click(object sender, RoutedEventArgs e)
{
if (!this.IsHidden && (this.EnabledSfxMask & SfxClick) != 0u)
{
SoundEffects.Play(3);
}
}
/// <summary>
/// MouseOverState is chosen only when the sheet reports the mouse over it and the bookmark is not
/// hidden, so a hidden bookmark under the cursor stays in NormalState. It reads the sheet field,
/// which Connect must have set first.
/// </summary>
private void SetVisualState(bool useTransitions)
{
string stateName;
if (this.sheet.IsMouseOver)
{
stateName = (this.IsHidden ? "NormalState" : "MouseOverState");
}
else
{
stateName = "NormalState";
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
Uri resourceLocator = new Uri("/LanleTor;component/bookmark.xaml", UriKind.Relative);
Application.LoadComponent(this, resourceLocator);
}
[System.Diagnostics.DebuggerNonUserCode]
internal System.Delegate _CreateDelegate(System.Type delegateType, string handler)
{
return System.Delegate.CreateDelegate(delegateType, this, handler);
}
[System.Diagnostics.DebuggerNonUserCode, System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
{
// Ids follow the named elements in the markup; any unknown id marks the content as loaded.
switch (connectionId)
{
case 1:
this.commonStates = (VisualStateGroup)target;
return;
case 2:
this.normalState = (VisualState)target;
return;
case 3:
this.mouseOverState = (VisualState)target;
return;
case 4:
this.sheet = (BookmarkSheet)target;
return;
default:
this._contentLoaded = true;
return;
}
}
}
}
