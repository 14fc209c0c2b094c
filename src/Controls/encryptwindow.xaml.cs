/*
 * Runs a modal password dialog that encrypts the PDF described by the main window's
 * allControls.dsfwsdrfr3432.ew4r324dsfsd record with the Debenu PDF library. Show creates the
 * window, stores it in the thread-static _messageBoxWindow, places it above the clicked element
 * and blocks in ShowDialog until the window closes. The Loaded handler then pulls the window back
 * inside the main window and wires both password boxes so that typing resets the message line.
 * Return or the Yes button sets Result to Yes and runs SubmitPassword. SubmitPassword validates
 * the two entries, then loads, decrypts if needed, encrypts and saves the file, and updates the
 * record. Errors are written to MyTextBlock2 and keep the dialog open.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SyleVia.Controls
{
    public partial class EncryptWindow : Window
    {
        #region Static Functions

        /// <summary>
        /// Holds one dialog per thread. The instance handlers read this field rather than this, so
        /// it must point at the shown window, which Show sets before calling ShowDialog.
        /// </summary>
        [ThreadStatic]
        private static EncryptWindow _messageBoxWindow;

        #region Result
        /// <summary>
        /// The result of the user pressing a messagebox button
        /// </summary>
        public static MessageBoxResult Result { get; set; }

        #endregion

        public EncryptWindow()
        {
            InitializeComponent();
            // Loaded fires only once the window has a screen position, which the clamping in
            // MyMessageBoxWindow_Loaded needs.
            Loaded += MyMessageBoxWindow_Loaded;
            IsVisibleChanged += EncryptWindow_IsVisibleChanged;
        }

        /// <summary>
        /// Copies the dialog's visibility into the static mainWindow.sdfioeroweosdofe flag: true
        /// while the dialog is shown and false once it is hidden or closed.
        /// </summary>
        private void EncryptWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                mainWindow.sdfioeroweosdofe = true;
            }
            else
            {
                mainWindow.sdfioeroweosdofe = false;
            }
        }

        #region Event Handling

        /// <summary>
        /// Uses _messageBoxWindow, so it depends on Show having assigned it before ShowDialog
        /// raised Loaded.
        /// </summary>
        void MyMessageBoxWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var mainW = Application.Current.MainWindow;
            double wActWidth = mainW.ActualWidth;
            double wActHeight = mainW.ActualHeight;

            // Compares the bottom-right screen corners of the dialog and the main window. If the
            // dialog sticks out, it is moved back by the overflow plus 3. For example, dialog
            // corner X 1210 and main corner X 1200 lower Left by 13. Top is handled the same way.
            Point pt = _messageBoxWindow.PointToScreen(new Point(_messageBoxWindow.ActualWidth, _messageBoxWindow.ActualHeight));
            Point pt2 = mainW.PointToScreen(new Point(wActWidth, wActHeight));

            if (pt.X > pt2.X)
            {
                _messageBoxWindow.Left = _messageBoxWindow.Left - (pt.X - pt2.X + 3);
            }
            if (pt.Y > pt2.Y)
            {
                _messageBoxWindow.Top = _messageBoxWindow.Top - (pt.Y - pt2.Y + 3);
            }

            // Puts keyboard focus in the first box so the user can type at once. Both boxes route
            // TextInput and PasswordChanged to the handlers that reset the message.
            var Password1 = _messageBoxWindow.FindName("Password1") as PasswordBox;
            if (Password1 != null)
            {
                Password1.Focusable = true;
                Password1.Focus();
                System.Windows.Input.Keyboard.Focus(Password1);
                Password1.TextInput += (sender1, e1) =>
                {
                    Tbk_TextInput(sender1, e1);
                };

                Password1.PasswordChanged += (sender2, e1) =>
                {
                    Tbk_PasswordChanged(sender2, e1);
                };
            }

            var Password2 = _messageBoxWindow.FindName("Password2") as PasswordBox;
            if (Password2 != null)
            {
                Password2.TextInput += (sender1, e1) =>
                {
                    Tbk_TextInput(sender1, e1);
                };

                Password2.PasswordChanged += (sender2, e1) =>
                {
                    Tbk_PasswordChanged(sender2, e1);
                };
            }

            // PreviewKeyUp tunnels from the window down to the focused PasswordBox, so Return
            // submits even while the caret is in a password field.
            PreviewKeyUp += (sender3_1, e3_1) => { EncryptWindow_PreviewKeyUp(sender3_1, e3_1); };
        }
        #endregion

        #region Show Funtions

        /// <summary>
        /// Places the dialog above the middle of the clicked element, opens it modally and returns
        /// the static Result, which starts at No and becomes Yes when the user submits.
        /// </summary>
        public static MessageBoxResult Show(Window Owner, FrameworkElement sender)
        {
            // Replaces the thread's dialog reference and resets Result to No. Closing without
            // submitting therefore reports No, unless Yes was already set by an earlier submit
            // attempt.
            _messageBoxWindow = new EncryptWindow();
            Result = MessageBoxResult.No;

            var Password1 = _messageBoxWindow.FindName("Password1") as PasswordBox;
            if (Password1 != null)
            {
                Password1.Focusable = true;
                Password1.Focus();
                System.Windows.Input.Keyboard.Focus(Password1);
            }

            // calculate where the control is on the screen
            Point point = sender.PointToScreen(new Point(sender.ActualWidth / 2, 0d));
            // Aims the dialog's top-left 95 left and 135 above the top centre of sender, using 10
            // when a coordinate would not be positive. For example, a centre of (300, 100) gives X
            // 205 and Y -35, which becomes (205, 10).
            double pw = point.X - 95;
            double ph = point.Y - 135;
            if (pw > 0)
            {
                point.X = pw;
            }
            else
            {
                point.X = 10;
            }
            if (ph > 0)
            {
                point.Y = ph;
            }
            else
            {
                point.Y = 10;
            }

            // PointToScreen gives device pixels, while Top and Left are device-independent units,
            // so the point is converted through the sender's presentation source. sender must
            // therefore be connected to a displayed window.
            Point newLocation = PresentationSource.FromVisual(sender).CompositionTarget.TransformFromDevice.Transform(point);
            _messageBoxWindow.Top = newLocation.Y;
            _messageBoxWindow.Left = newLocation.X;

            _messageBoxWindow.Owner = Owner;
            // Blocks until Close runs. Result is then whatever the Yes or No handlers last set.
            _messageBoxWindow.ShowDialog();
            return Result;
        }
        #endregion

        #endregion

        /// <summary>
        /// Any edit in either box replaces the earlier error text with the re-enter prompt.
        /// </summary>
        private void Tbk_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var MyTextBlock2 = _messageBoxWindow.FindName("MyTextBlock2") as TextBlock;
            if (MyTextBlock2 != null)
            {
                MyTextBlock2.Text = SyleVia.Resources.Languages.Strings.ReenterPassword;
            }
        }

        private void Tbk_TextInput(object sender, TextCompositionEventArgs e)
        {
            var MyTextBlock2 = _messageBoxWindow.FindName("MyTextBlock2") as TextBlock;
            if (MyTextBlock2 != null)
            {
                MyTextBlock2.Text = SyleVia.Resources.Languages.Strings.ReenterPassword;
            }
        }

        /// <summary>
        /// Sets Result to Yes before validation runs. If validation fails, Result stays Yes while
        /// the dialog remains open.
        /// </summary>
        private void EncryptWindow_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Result = MessageBoxResult.Yes;
                SubmitPassword();
            }
        }

        /// <summary>
        /// Uses the preview mouse-down event, so submitting happens on press rather than on click
        /// release.
        /// </summary>
        private void ButtonYes_PreviewMouseLeftButtonDown(
            object sender, MouseButtonEventArgs e)
        {
            Result = MessageBoxResult.Yes;
            SubmitPassword();
        }

        /// <summary>
        /// Validates the passwords and encrypts the record's PDF. Failure paths show a message and
        /// return, which leaves the dialog open for another try. Every other path reaches Close at
        /// the end, including the cases where the record or library checks are not met.
        /// </summary>
        private void SubmitPassword()
        {
            var Password1 = _messageBoxWindow.FindName("Password1") as PasswordBox;
            var Password2 = _messageBoxWindow.FindName("Password2") as PasswordBox;

            if (Password1 != null)
            {
                // Surrounding spaces are dropped, so " abc " and "abc" count as the same password.
                String num1 = Password1.Password.Trim();
                String num2 = Password2.Password.Trim();

                // Blank or whitespace-only entries in either box show InvalidPassword and stop
                // here.
                if (String.IsNullOrEmpty(num1) || String.IsNullOrWhiteSpace(num1) || String.IsNullOrEmpty(num2) || String.IsNullOrWhiteSpace(num2))
                {
                    var MyTextBlock2 = _messageBoxWindow.FindName("MyTextBlock2") as TextBlock;
                    if (MyTextBlock2 != null)
                    {
                        MyTextBlock2.Text = SyleVia.Resources.Languages.Strings.InvalidPassword;
                    }
                    return;
                }
                else
                {
                    // Compares the trimmed entries with an ordinal string comparison. Any
                    // difference shows PasswordNotMatch.
                    if (num1 != num2)
                    {
                        var MyTextBlock2 = _messageBoxWindow.FindName("MyTextBlock2") as TextBlock;
                        if (MyTextBlock2 != null)
                        {
                            MyTextBlock2.Text = SyleVia.Resources.Languages.Strings.PasswordNotMatch;
                        }
                        return;
                    }


                    // Every link of the chain is null-checked. If any link is missing, nothing is
                    // encrypted and the dialog simply closes.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null
                        && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null
                        && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                        && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null
                        )
                    {
                        var bookData = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;

                        // Encrypts only when gfhgf5645654fghgf is set and both
                        // fdgfds4536437564gfdfg433 and dgf43543fdgfdf are false.
                        if (bookData.gfhgf5645654fghgf != null && !bookData.fdgfds4536437564gfdfg433 && !bookData.dgf43543fdgfdf)
                        {
                            // The library instance is created per submit. Each exit path below
                            // closes the loaded document and releases the instance.
                            DebenuPDFLibraryDLL1114.PDFLibrary library = new DebenuPDFLibraryDLL1114.PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
                            if (library == null)
                            {
                                return;
                            }
                            library.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
                            String filepath = bookData.fgh5654gfhfgh45;

                            // If the library does not report unlocked, the whole lock block is
                            // skipped. The instance is then released below and the dialog closes.
                            if (library.Unlocked() == 1)
                            {
                                // Serializes access to this record's file with any other code that
                                // locks the same dfgdf45435dfgg43 object.
                                lock (bookData.dfgdf45435dfgg43)
                                {
                                    // Loads the file at fgh5654gfhfgh45 together with dfg345dfgdf.
                                    // Only a return of 1 counts as loaded, and f keeps that value
                                    // for DACloseFile.
                                    var f = library.LoadFromFile(filepath, bookData.dfg345dfgdf);
                                    if (f == 1)
                                    {
                                        // An already encrypted document is decrypted first so it
                                        // can be re-encrypted with the new password. If decryption
                                        // fails, the dialog reports failure and keeps the file
                                        // untouched.
                                        if (library.EncryptionStatus() != 0)
                                        {
                                            if (library.Decrypt() == 0)
                                            {
                                                var MyTextBlock2 = _messageBoxWindow.FindName("MyTextBlock2") as TextBlock;
                                                if (MyTextBlock2 != null)
                                                {
                                                    MyTextBlock2.Text = SyleVia.Resources.Languages.Strings.FailToEncryptFile;
                                                }
                                                Password1.Focusable = true;
                                                Password1.Focus();
                                                System.Windows.Input.Keyboard.Focus(Password1);

                                                // Cleanup order: close the loaded document, call
                                                // LibraryVersion, release the library, then clear
                                                // the locals so the final release block skips it.
                                                if (library != null && f != 0)
                                                {
                                                    library.DACloseFile(f);
                                                    library.LibraryVersion();
                                                    library.ReleaseLibrary();
                                                    f = 0;
                                                    library = null;
                                                }

                                                return;
                                            }
                                        }

                                        // All eight permission flags are passed as 1. The entered
                                        // password is used for both password arguments of Encrypt.
                                        var permission = library.EncodePermissions(1, 1, 1, 1, 1, 1, 1, 1);
                                        var encresult = library.Encrypt(num1, num1, 2, permission);
                                        if (encresult == 1)
                                        {
                                            // After a successful encrypt, the record is marked
                                            // with fdg43gjhgf5, dgf43543fdgfdf is cleared and the
                                            // stored dfg345dfgdf is emptied. The record's
                                            // asfdsajiu32488dsfjij3i4j238udsfu32423df method then
                                            // runs.
                                            bookData.fdg43gjhgf5 = true;

                                            bookData.dgf43543fdgfdf = false;
                                            bookData.dfg345dfgdf = "";
                                            bookData.asfdsajiu32488dsfjij3i4j238udsfu32423df();

                                            // Builds the target as the base folder from
                                            // jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks followed
                                            // by the record's three folder values and dsf3r3d +
                                            // ".pdf".
                                            String fpa = Path.Combine(
                                                Path.Combine(
                                                Path.Combine(
                                                Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, bookData.kyuhj5efdrkj43234df23), bookData.jkhjhk54x45342543fdg3nyhj), bookData.jkhjg43543s435u6fhrf), bookData.dsf3r3d + ".pdf");
                                            var re8 = library.SaveToFile(fpa);
                                            // A result of 0 from the first save leads to a second
                                            // attempt under dsf3r3d + "_encrypted.pdf" in the same
                                            // folder.
                                            if (re8 == 0)
                                            {
                                                String fpa3 = null;
                                                // The fallback path is built only when all three
                                                // folder values are non-null. Otherwise fpa3 stays
                                                // null.
                                                if (bookData.kyuhj5efdrkj43234df23 != null && bookData.jkhjhk54x45342543fdg3nyhj != null && bookData.jkhjg43543s435u6fhrf != null)
                                                {
                                                    fpa3 = Path.Combine(
                                                    Path.Combine(
                                                    Path.Combine(
                                                    Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, bookData.kyuhj5efdrkj43234df23), bookData.jkhjhk54x45342543fdg3nyhj), bookData.jkhjg43543s435u6fhrf), bookData.dsf3r3d + "_encrypted.pdf");
                                                }

                                                var re7 = library.SaveToFile(fpa3);
                                                if (re7 != 0)
                                                {
                                                    // On fallback success, the record remembers the
                                                    // "_encrypted.pdf" name in gfhfghfghg and the list
                                                    // entry is refreshed.
                                                    bookData.gfhfghfghg = bookData.dsf3r3d + "_encrypted.pdf";

                                                    bookData.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                                                    var ba = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                                                    if (ba != null)
                                                    {
                                                        ba.upsdkoeorweosdjmsieg(bookData.dfg43dfg4534dfg, false, true);
                                                    }

                                                    // Walks the list from the end so that RemoveAt does
                                                    // not shift indices still to be visited. With three
                                                    // items, it checks 2, then 1, then 0, and removes
                                                    // each one whose dsf3r3d matches.
                                                    for (int i3 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfanj3hjjdsfuu343s.Count - 1; i3 >= 0; i3--)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfanj3hjjdsfuu343s[i3].dsf3r3d == bookData.dsf3r3d)
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfanj3hjjdsfuu343s.RemoveAt(i3);
                                                        }
                                                    }

                                                    // After the removals, the list holds exactly one
                                                    // entry for this dsf3r3d: the current record.
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfanj3hjjdsfuu343s.Add(bookData);

                                                    if (library != null && f != 0)
                                                    {
                                                        library.DACloseFile(f);
                                                        library.LibraryVersion();
                                                        library.ReleaseLibrary();
                                                        f = 0;
                                                        library = null;
                                                    }
                                                }
                                                else
                                                {
                                                    var MyTextBlock2 = _messageBoxWindow.FindName("MyTextBlock2") as TextBlock;
                                                    if (MyTextBlock2 != null)
                                                    {
                                                        MyTextBlock2.Text = SyleVia.Resources.Languages.Strings.FailToEncryptFile;
                                                    }
                                                    Password1.Focusable = true;
                                                    Password1.Focus();
                                                    System.Windows.Input.Keyboard.Focus(Password1);

                                                    if (library != null && f != 0)
                                                    {
                                                        library.DACloseFile(f);
                                                        library.LibraryVersion();
                                                        library.ReleaseLibrary();
                                                        f = 0;
                                                        library = null;
                                                    }
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                // A non-zero result from the first save is taken as
                                                // success under the plain name, so any alternate
                                                // name in gfhfghfghg is cleared. The view is then
                                                // refreshed through upsdkoeorweosdjmsieg.
                                                bookData.gfhfghfghg = null;
                                                var ba = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                                                if (ba != null)
                                                {
                                                    ba.upsdkoeorweosdjmsieg(bookData.dfg43dfg4534dfg, false, true);
                                                    if (ba.ew4r324dsfsd != null)
                                                    {
                                                        ba.ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                                                    }
                                                }

                                                if (library != null && f != 0)
                                                {
                                                    library.DACloseFile(f);
                                                    library.LibraryVersion();
                                                    library.ReleaseLibrary();
                                                    f = 0;
                                                    library = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Reached when Encrypt does not return 1. The dialog
                                            // reports failure, refocuses the first box and keeps
                                            // the window open.
                                            var MyTextBlock2 = _messageBoxWindow.FindName("MyTextBlock2") as TextBlock;
                                            if (MyTextBlock2 != null)
                                            {
                                                MyTextBlock2.Text = SyleVia.Resources.Languages.Strings.FailToEncryptFile;
                                            }
                                            Password1.Focusable = true;
                                            Password1.Focus();
                                            System.Windows.Input.Keyboard.Focus(Password1);

                                            if (library != null && f != 0)
                                            {
                                                library.DACloseFile(f);
                                                library.LibraryVersion();
                                                library.ReleaseLibrary();
                                                f = 0;
                                                library = null;
                                            }
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        // Reached when LoadFromFile does not return 1. This uses
                                        // the same report, refocus and cleanup as the other
                                        // failures.
                                        var MyTextBlock2 = _messageBoxWindow.FindName("MyTextBlock2") as TextBlock;
                                        if (MyTextBlock2 != null)
                                        {
                                            MyTextBlock2.Text = SyleVia.Resources.Languages.Strings.FailToEncryptFile;
                                        }
                                        Password1.Focusable = true;
                                        Password1.Focus();
                                        System.Windows.Input.Keyboard.Focus(Password1);
                                            
                                        if (library != null && f != 0)
                                        {
                                            library.DACloseFile(f);
                                            library.LibraryVersion();
                                            library.ReleaseLibrary();
                                            f = 0;
                                            library = null;
                                        }
                                        return;
                                    }
                                }
                            }

                            // Releases the library on paths that did not already release it, such
                            // as when the unlock check failed.
                            if (library != null)
                            {
                                library.LibraryVersion();
                                library.ReleaseLibrary();
                                library = null;
                            }
                        }
                    }
                }
            }
            // Ends ShowDialog, so Show returns the current Result.
            Close();
        }

        /// <summary>
        /// Sets No before closing, so Show returns No for this button.
        /// </summary>
        private void ButtonNo_PreviewMouseLeftButtonDown(
            object sender, MouseButtonEventArgs e)
        {
            Result = MessageBoxResult.No;
            Close();
        }

    }
}
