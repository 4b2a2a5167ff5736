/*
 * A user control for one menu entry that shows a number, a title and a subtitle, and raises a
 * bubbling Click routed event when the left button is pressed and then released over it. The mouse
 * handlers share a pressed flag and play sounds gated by the EnabledSfxMask bitmask. They also
 * switch between two visual states based on whether the pointer is over the control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace LanleTor
{

    public sealed partial class MenuItem : UserControl
    {

        /// <summary>
        /// Bit flags combined in EnabledSfxMask, one bit per sound. The default mask 1|2 = 3 plays
        /// both the hover and click sounds, while a mask of 2 silences only the hover sound.
        /// </summary>
        public const uint SFX_MOVE = 1;
        public const uint SFX_CLICK = 2;

        /// <summary>
        /// Set on left-button down and cleared on release or on leave, so Click fires only when
        /// press and release both happen without the pointer leaving in between.
        /// </summary>
        bool _bIsPressed;

        public MenuItem()
        {
            InitializeComponent();
            // The properties are registered under their table names, so the view is bound to them here.
            NumberText.SetBinding(TextBlock.TextProperty, new Binding { Path = new PropertyPath(NumberProperty), Source = this });
            TitleText.SetBinding(TextBlock.TextProperty, new Binding { Path = new PropertyPath(TitleProperty), Source = this });
            SubTitlePresenter.SetBinding(ContentPresenter.ContentProperty, new Binding { Path = new PropertyPath(SubTitleProperty), Source = this });
        }

        /// <summary>Identifies the Number dependency property.</summary>
        public static readonly DependencyProperty NumberProperty = DependencyProperty.Register(
            Strings.GetString(302), typeof(int), typeof(MenuItem)
        );

        /// <summary>Identifies the Title dependency property.</summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            Strings.GetString(315), typeof(string), typeof(MenuItem)
        );

        /// <summary>Identifies the SubTitle dependency property.</summary>
        public static readonly DependencyProperty SubTitleProperty = DependencyProperty.Register(
            Strings.GetString(326), typeof(object), typeof(MenuItem)
        );

        /// <summary>Occurs when the control is clicked.</summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            Strings.GetString(343), RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(MenuItem)
        );

        /// <summary>Identifies the EnabledSfxMask dependency property.</summary>
        public static readonly DependencyProperty EnabledSfxMaskProperty = DependencyProperty.Register(
            Strings.GetString(354), typeof(uint), typeof(MenuItem),
            new PropertyMetadata(SFX_MOVE | SFX_CLICK)
        );

        /// <summary>
        /// The CLR wrappers only forward to GetValue and SetValue, because WPF bindings and styles
        /// set the dependency property directly and bypass these accessors.
        /// </summary>
        public int Number
        {
            get { return (int)GetValue(NumberProperty); }
            set { SetValue(NumberProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public object SubTitle
        {
            get { return GetValue(SubTitleProperty); }
            set { SetValue(SubTitleProperty, value); }
        }

        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            _bIsPressed = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // A release without a press on this control, such as a drag that began elsewhere,
            // raises nothing.
            if (_bIsPressed)
            {
                _bIsPressed = false;
                // The sound plays before Click is raised, so it is heard whatever the handlers
                // then do.
                if ((EnabledSfxMask & SFX_CLICK) != 0)
                    SoundEffects.Play(1);
                RaiseEvent(new RoutedEventArgs(ClickEvent));
            }
        }

        public uint EnabledSfxMask
        {
            // The unboxing cast requires a stored uint; when nothing has been set, the metadata
            // default of 3 is returned.
            get { return ((uint)GetValue(EnabledSfxMaskProperty)); }
            set { SetValue(EnabledSfxMaskProperty, value); }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            SetVisualState(true);
            if ((EnabledSfxMask & SFX_MOVE) != 0)
                SoundEffects.Play(0);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving cancels a pending press, so releasing after coming back in does not count as
            // a click.
            _bIsPressed = false;
            SetVisualState(true);
        }

        /// <summary>
        /// The state is chosen only from IsMouseOver, so both enter and leave can call this and the
        /// state follows the pointer; the argument only decides whether transitions animate.
        /// </summary>
        void SetVisualState(bool useTransitions)
        {
            if (IsMouseOver)
                VisualStateManager.GoToState(this, Strings.GetString(199), useTransitions);
            else
                VisualStateManager.GoToState(this, Strings.GetString(218), useTransitions);
        }
    }

}
