/*
 * Builds a horizontal row of two buttons and turns each button's click into one of two bubbling
 * routed events, so that an element higher in the tree can open licence activation or the full
 * licence settings by handling them on this control.
 */
using System.Windows;
using System.Windows.Controls;
namespace LanleTor
{
/// <summary>
/// Offers the two licence actions as buttons: the first raises ShowLicenseActivation, the second
/// ShowFullLicenseSettings.
/// </summary>
public sealed class LicenseStatus : UserControl
{
public static readonly RoutedEvent ShowLicenseActivationEvent = EventManager.RegisterRoutedEvent("ShowLicenseActivation", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LicenseStatus));
public static readonly RoutedEvent ShowFullLicenseSettingsEvent = EventManager.RegisterRoutedEvent("ShowFullLicenseSettings", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LicenseStatus));
public LicenseStatus()
{
StackPanel panel = new StackPanel();
panel.Orientation = Orientation.Horizontal;
panel.Children.Add(this.CreateButton("Activate", LicenseStatus.ShowLicenseActivationEvent));
panel.Children.Add(this.CreateButton("Licence", LicenseStatus.ShowFullLicenseSettingsEvent));
this.Content = panel;
}
public event RoutedEventHandler ShowLicenseActivation
{
add
{
this.AddHandler(LicenseStatus.ShowLicenseActivationEvent, value);
}
remove
{
this.RemoveHandler(LicenseStatus.ShowLicenseActivationEvent, value);
}
}
public event RoutedEventHandler ShowFullLicenseSettings
{
add
{
this.AddHandler(LicenseStatus.ShowFullLicenseSettingsEvent, value);
}
remove
{
this.RemoveHandler(LicenseStatus.ShowFullLicenseSettingsEvent, value);
}
}
private Button CreateButton(string title, RoutedEvent routedEvent)
{
Button button = new Button();
button.Content = title;
button.Margin = new Thickness(4.0);
// The handler captures routedEvent, so each button raises the event it was made with, from this
// control rather than from the button.
button.Click += delegate { this.RaiseEvent(new RoutedEventArgs(routedEvent)); };
return button;
}
}
}
