/*
 * Shows a modal message box in one of three places: near the middle of the primary screen when no
 * owner or sender is given, centred on the owner when IsWindowCenter is true, or above the sender
 * otherwise. Show stores the window in a per-thread static that the Loaded handler uses to pull it
 * back inside the main window's bottom-right corner, then blocks in ShowDialog until a button sets
 * Result and closes it.
 */
namespace SyleVia.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public partial class MySimpleMessageBoxWindow : Window
    {
        /// <summary>
        /// Keeps its value between shows: the buttons set Yes or No, a failed show sets None, and
        /// Show itself does not reset it.
        /// </summary>
        public static MessageBoxResult Result { get; set; }

        /// <summary>
        /// Each thread keeps its own last-created window here, and the Loaded handler moves that
        /// instance.
        /// </summary>
        [System.ThreadStatic]
        static MySimpleMessageBoxWindow _messageBoxWindow;

        public MySimpleMessageBoxWindow()
        {
            InitializeComponent();

            Loaded += MySimpleMessageBoxWindow_Loaded;
        }

        void MySimpleMessageBoxWindow_Loaded(object sender, RoutedEventArgs e)
        {
            double w1 = Application.Current.MainWindow.ActualWidth;
            double w2 = Application.Current.MainWindow.ActualHeight;

            // Overshoot past the main window's bottom-right corner, in screen coordinates, plus 3
            // is subtracted from Left or Top, e.g. bottoms at 900 against 850 move Top up by 53.
            Point pntBotRightBorder = _messageBoxWindow.PointToScreen(new Point(_messageBoxWindow.ActualWidth, _messageBoxWindow.ActualHeight));
            Point pntmainWindow = Application.Current.MainWindow.PointToScreen(new Point(w1, w2));
            if (pntBotRightBorder.X > pntmainWindow.X)
            {
                _messageBoxWindow.Left = _messageBoxWindow.Left - ((pntBotRightBorder.X - pntmainWindow.X) + 3);
            }

            if (pntBotRightBorder.Y > pntmainWindow.Y)
            {
                _messageBoxWindow.Top = _messageBoxWindow.Top - ((pntBotRightBorder.Y - pntmainWindow.Y) + 3);
            }
        }

        /// <summary>
        /// Show above sender (or at centre of owner if IsWindowCenter true)
        /// </summary>
        /// <param name="Owner"></param>
        /// <param name="sender"></param>
        /// <param name="messageBoxText"></param>
        /// <param name="IsWindowCenter"></param>
        /// <returns></returns>
        public static MessageBoxResult Show(Window Owner, FrameworkElement sender, string messageBoxText, bool IsWindowCenter)
        {
            try
            {
                _messageBoxWindow = new MySimpleMessageBoxWindow();

                TextBlock textBlock = _messageBoxWindow.FindName("MyTextBlock") as TextBlock;
                if (textBlock != null)
                {
                    textBlock.Text = messageBoxText;
                }

                Point senderPoint = new Point(0, 0);
                Point relativePoint = new Point(0, 0);

                // just use default window placing if no sender or Owner provided
                if (Owner == null || sender == null)
                {
                    // middle
                    double h1 = SystemParameters.FullPrimaryScreenHeight - 50;
                    // Subtracting 50 and 100 then halving gives a point near the screen's middle,
                    // floored at 200: a 1920 by 1030 screen gives Left 910 and Top 490, while a
                    // 300-high one gives Top 200.
                    double w1 = SystemParameters.FullPrimaryScreenWidth - 100;
                    _messageBoxWindow.Top = Math.Max(200, h1 / 2);
                    _messageBoxWindow.Left = Math.Max(200, w1 / 2);

                    // Owner may be null on this path, and then the box is shown without an owner.
                    _messageBoxWindow.Owner = Owner;

                    _messageBoxWindow.ShowDialog();
                    return Result;
                }

                // gets center of windows
                if (IsWindowCenter)
                {
                    // Owner's centre in MainWindow coordinates; moving 100 left and 50 up, each
                    // floored at 10, turns e.g. (400, 300) into (300, 250).
                    senderPoint = Owner.TranslatePoint(new System.Windows.Point(Owner.ActualWidth / 2, Owner.ActualHeight / 2), Application.Current.MainWindow);

                    // fix clipped text...
                    // make sure we arent off the edge of the screen
                    double tstXPos = senderPoint.X - 100;
                    double tstYPos = senderPoint.Y - 50;

                    if (tstXPos > 0)
                    {
                        senderPoint.X = tstXPos;
                    }
                    else
                    {
                        // too small, just use x top
                        senderPoint.X = 10;
                    }

                    if (tstYPos > 0)
                    {
                        senderPoint.Y = tstYPos;
                    }
                    else
                    {
                        // too small use just x top
                        senderPoint.Y = 10;
                    }

                    // This point becomes Top and Left directly, with no device-pixel conversion,
                    // unlike the sender branch below.
                    relativePoint = senderPoint;
                }
                else
                {
                    // gets from top of button
                    // push down..
                    senderPoint = sender.PointToScreen(new Point(sender.ActualWidth / 2, 0));

                    // make sure we arent off the edge of the screen
                    double tstXPos = senderPoint.X - 95;
                    // The sender's top centre in screen pixels moves 95 left and 135 up, each
                    // floored at 10, e.g. (300, 400) becomes (205, 265) and (80, 100) becomes (10,
                    // 10).
                    double tstYPos = senderPoint.Y - 135;

                    if (tstXPos > 0)
                    {
                        senderPoint.X = tstXPos;
                    }
                    else
                    {
                        // too small, just use x top
                        senderPoint.X = 10;
                    }

                    if (tstYPos > 0)
                    {
                        senderPoint.Y = tstYPos;
                    }
                    else
                    {
                        // too small use just x top
                        senderPoint.Y = 10;
                    }

                    // Converts device pixels to the device-independent units Top and Left use; at
                    // 150% scaling (205, 265) becomes about (136.7, 176.7).
                    relativePoint = PresentationSource.FromVisual(sender).CompositionTarget.TransformFromDevice.Transform(senderPoint);
                }

                _messageBoxWindow.Top = relativePoint.Y;
                _messageBoxWindow.Left = relativePoint.X;

                if (_messageBoxWindow != null && Owner != null)
                {
                    _messageBoxWindow.Owner = Owner;
                }

                if (_messageBoxWindow != null)
                {
                    // Blocks until a button handler sets Result and closes the window.
                    _messageBoxWindow.ShowDialog();
                }
            }
            catch
            {
                // Any exception while building, placing or showing the window is swallowed and
                // reported as None instead of propagating.
                Result = MessageBoxResult.None;
                return Result;
            }

            return Result;
        }

        private void ButtonYes_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Setting Result before Close means Show reads Yes once ShowDialog returns.
            Result = MessageBoxResult.Yes;
            Close();
        }

        private void ButtonNo_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Result = MessageBoxResult.No;
            Close();
        }
    }
}
