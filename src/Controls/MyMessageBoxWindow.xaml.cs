/*
 * Shows a modal yes/no box just above and left of the element that raised it, then nudges it so it
 * does not pass the main window's bottom-right corner. Show creates the window, stores it in a
 * per-thread static that the Loaded handler reads, and blocks in ShowDialog until a button sets
 * the static Result and closes it.
 */
namespace SyleVia.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public partial class MyMessageBoxWindow : Window
    {
        /// <summary>
        /// Static so the result outlives the closed window; each show starts it at No, so a
        /// failed show or a window closed without Yes or No answers No.
        /// </summary>
        public static MessageBoxResult Result { get; set; }

        /// <summary>
        /// Each thread keeps its own last-created window here, and the Loaded handler moves that
        /// instance.
        /// </summary>
        [System.ThreadStatic]
        static MyMessageBoxWindow _messageBoxWindow;

        public MyMessageBoxWindow()
        {
            InitializeComponent();

            Loaded += MyMessageBoxWindow_Loaded;
        }

        void MyMessageBoxWindow_Loaded(object sender, RoutedEventArgs e)
        {
            double w1 = Application.Current.MainWindow.ActualWidth;
            double w2 = Application.Current.MainWindow.ActualHeight;

            // Both points are bottom-right corners in screen coordinates; any overshoot plus 3 is
            // taken off Left or Top, e.g. right edges 1250 against 1200 move Left by 53.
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

        public static MessageBoxResult Show(Window Owner, FrameworkElement sender, string messageBoxText)
        {
            Result = MessageBoxResult.No;
            try
            {
                _messageBoxWindow = new MyMessageBoxWindow();

                TextBlock textBlock = _messageBoxWindow.FindName("MyTextBlock") as TextBlock;
                if (textBlock != null)
                {
                    textBlock.Text = messageBoxText;
                }

                // Screen point, in device pixels, of the sender's top centre. Moving 95 left and
                // 135 up puts the box above it, e.g. (300, 400) becomes (205, 265); an offset at
                // or below zero falls back to 10, so (80, 100) becomes (10, 10).
                Point senderPoint = sender.PointToScreen(new Point(sender.ActualWidth / 2, 0));

                // make sure we arent off the edge of the screen
                double tstXPos = senderPoint.X - 95;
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

                // Converts device pixels to the device-independent units Top and Left use; at 150%
                // scaling (205, 265) becomes about (136.7, 176.7).
                Point relativePoint = PresentationSource.FromVisual(sender).CompositionTarget.TransformFromDevice.Transform(senderPoint);

                _messageBoxWindow.Top = relativePoint.Y;
                _messageBoxWindow.Left = relativePoint.X;

                _messageBoxWindow.Owner = Owner;

                // Blocks until a button handler closes the window; an exception before a button is
                // pressed is swallowed and the No set at the start is returned.
                _messageBoxWindow.ShowDialog();
            }
            catch
            {
            }

            return Result;
        }

        private void ButtonYes_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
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
