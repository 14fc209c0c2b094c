/*
 * Shows a modal password dialog near a clicked element and, on submit, tries to remove password
 * protection from the PDF held by the main window's book control. Show creates the window, stores
 * it in the thread-static _messageBoxWindow, resets the shared Result to No, places the window
 * above the sender and blocks in ShowDialog. The Loaded, key and submit handlers reach the dialog
 * through _messageBoxWindow rather than this, so the window has to be opened through Show.
 * SubmitPassword checks the typed text, opens, decrypts and saves the file with the PDF library,
 * updates the document object and the document list, then closes the dialog. On several failures
 * it shows a message and leaves the dialog open for another try.
 */
using SyleVia.BookData;
using SyleVia.Resources.Languages;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SyleVia.Controls
{
    /// <summary>
    /// Interaction logic for DecryptWindow.xaml
    /// </summary>
    public partial class DecryptWindow : Window
    {
        /// <summary>
        /// Each thread has its own copy of this field, so it holds the dialog most recently created
        /// by Show on that thread; a call from another thread sees null.
        /// </summary>
        [ThreadStatic]
        private static DecryptWindow _messageBoxWindow;

        /// <summary>
        /// Shared by every instance. Show resets it to No, and a submit by the Yes button or by
        /// Enter sets it to Yes, so Show returns this dialog's own outcome.
        /// </summary>
        public static MessageBoxResult Result
        {
            get;
            set;
        }

        public DecryptWindow()
        {
            InitializeComponent();
            // Loaded runs after layout, when ActualWidth, ActualHeight and screen positions have
            // real values.
            Loaded += MyMessageBoxWindow_Loaded;
            this.IsVisibleChanged += DecryptWindow_IsVisibleChanged;

        }


        /// <summary>
        /// Keeps the main window's static flag sdfioeroweosdofe true while this dialog is visible
        /// and false once it is hidden or closed.
        /// </summary>
        private void DecryptWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                mainWindow.sdfioeroweosdofe = true;
            }
            else
            {
                mainWindow.sdfioeroweosdofe = false;
            }
        }

        /// <summary>
        /// Compares the dialog's bottom-right corner with the main window's, both in screen pixels,
        /// and pulls the dialog back left or up by the overhang plus 3. Example: if the dialog's
        /// right edge is at X 1210 and the main window's at 1200, Left drops by 13.
        /// </summary>
        void MyMessageBoxWindow_Loaded(object sender, RoutedEventArgs e)
        {
            double MainWindowWidth = Application.Current.MainWindow.ActualWidth;
            double MainWindowHeight = Application.Current.MainWindow.ActualHeight;
            Point Pt2 = _messageBoxWindow.PointToScreen(new Point(_messageBoxWindow.ActualWidth, _messageBoxWindow.ActualHeight));
            Point Pt3 = Application.Current.MainWindow.PointToScreen(new Point(MainWindowWidth, MainWindowHeight));
            if (Pt2.X > Pt3.X)
            {
                _messageBoxWindow.Left = _messageBoxWindow.Left - (Pt2.X - Pt3.X + 3);
            }
            if (Pt2.Y > Pt3.Y)
            {
                _messageBoxWindow.Top = _messageBoxWindow.Top - (Pt2.Y - Pt3.Y + 3);
            }

            // Focus is set again here because the window is now loaded and shown; the same call in
            // Show runs before the window is displayed.
            PasswordBox DecPasswordBox_ = _messageBoxWindow.FindName("pwdBox") as PasswordBox;
            if (DecPasswordBox_ != null)
            {
                DecPasswordBox_.Focusable = true;
                DecPasswordBox_.Focus();
                Keyboard.Focus(DecPasswordBox_);
            }

            // Enter is only handled from this point on, so a key press before the window has
            // loaded does not submit.
            this.PreviewKeyUp += DecryptWindow_PreviewKeyUp;
            // Sets the minimum width to the width after first layout plus 1, so the dialog can't
            // be made narrower; a zero width leaves MinWidth unchanged.
            if (this.ActualWidth > 0)
            {
                this.MinWidth = this.ActualWidth + 1;
            }
        }

        /// <summary>
        /// Opens the dialog above the horizontal centre of sender, owned by Owner, and returns Yes
        /// or No once it closes. The sender must be shown in a window, since PointToScreen and
        /// PresentationSource.FromVisual need it to be part of a presentation source.
        /// </summary>
        public static MessageBoxResult Show(Window Owner, FrameworkElement sender)
        {
            // Replaces any earlier dialog reference on this thread; the handlers below always act
            // on this new instance.
            _messageBoxWindow = new DecryptWindow();
            // Reset here because Result is static and would otherwise still hold the outcome of
            // the previous dialog.
            Result = MessageBoxResult.No;
            PasswordBox DecPasswordBox_ = _messageBoxWindow.FindName("pwdBox") as PasswordBox;
            if (DecPasswordBox_ != null)
            {
                DecPasswordBox_.Focusable = true;
                DecPasswordBox_.Focus();
                Keyboard.Focus(DecPasswordBox_);
            }
            // Top-centre point of the sender in screen pixels.
            Point point = sender.PointToScreen(new Point(sender.ActualWidth / 2, 0));
            // Offsets the dialog 95 pixels left and 135 up from that point. Example: a centre at
            // (500, 400) gives (405, 265); a centre at (50, 100) gives (-45, -35), and both values
            // are replaced by 10 below.
            double NewLeft = point.X - 95;
            double NewTop = point.Y - 135;
            if (NewLeft > 0)
            {
                point.X = NewLeft;
            }
            else
            {
                point.X = 10;
            }
            if (NewTop > 0)
            {
                point.Y = NewTop;
            }
            else
            {
                point.Y = 10;
            }
            // Converts the screen-pixel point to device-independent units, which is what Top and
            // Left expect.
            Point point2 = PresentationSource.FromVisual(sender).CompositionTarget.TransformFromDevice.Transform(point);
            _messageBoxWindow.Top = point2.Y;
            _messageBoxWindow.Left = point2.X;
            _messageBoxWindow.Owner = Owner;
            // Blocks until the dialog closes; Result is read only afterwards, so it holds what the
            // handlers set.
            _messageBoxWindow.ShowDialog();
            return Result;
        }

        /// <summary>
        /// Acts on key release of Enter. Result turns Yes before the password is checked, so after
        /// a failed attempt it stays Yes unless No is pressed later.
        /// </summary>
        private void DecryptWindow_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Result = MessageBoxResult.Yes;
                SubmitPassword();
            }
        }

        /// <summary>
        /// Uses the preview mouse-down event, so the submit happens on press, not on release.
        /// </summary>
        private void ButtonYes_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Result = MessageBoxResult.Yes;
            SubmitPassword();
        }

        /// <summary>
        /// Validates the typed password and tries to decrypt the current document. It closes the
        /// dialog on success and when there is nothing to decrypt, and returns with a message on a
        /// blank or wrong password or a library failure.
        /// </summary>
        void SubmitPassword()
        {
            PasswordBox DecPasswordBox_ = _messageBoxWindow.FindName("pwdBox") as PasswordBox;
            if (DecPasswordBox_ != null)
            {
                // Leading and trailing whitespace is removed, and the trimmed text is used both
                // for the comparison and for opening the file.
                string Password_ = DecPasswordBox_.Password.Trim();
                // Empty or whitespace-only input never reaches the library; it shows the
                // invalid-password message and keeps the dialog open.
                if (string.IsNullOrEmpty(Password_) || string.IsNullOrWhiteSpace(Password_))
                {
                    TextBlock DecTextBlock = _messageBoxWindow.FindName("MyTextBlock") as TextBlock;
                    if (DecTextBlock != null)
                    {
                        DecTextBlock.Text = Strings.InvalidPassword;
                    }
                    DecPasswordBox_.Focusable = true;
                    DecPasswordBox_.Focus();
                    Keyboard.Focus(DecPasswordBox_);
                    return;
                }
                else
                {
                    // Application.Current.MainWindow must be a mainWindow. If allControls, its
                    // dsfwsdrfr3432 book control or that control's ew4r324dsfsd document is null,
                    // nothing is decrypted and the dialog just closes.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                    {
                        dfsdfderew PDFContent = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                        // Decryption is tried only when gfhgf5645654fghgf is set,
                        // fdgfds4536437564gfdfg433 is false and fdg43gjhgf5 is true; otherwise the
                        // dialog closes with Result as already set.
                        if (PDFContent.gfhgf5645654fghgf != null && !PDFContent.fdgfds4536437564gfdfg433 && PDFContent.fdg43gjhgf5)
                        {
                            if (Password_ != null && !String.IsNullOrEmpty(Password_) && !String.IsNullOrWhiteSpace(Password_))
                            {
                                // The typed password is compared here when the document already
                                // holds a non-blank password. Otherwise the load below checks the
                                // typed password, as it opens the file with it.
                                if (!String.IsNullOrEmpty(PDFContent.dfg345dfgdf) && !String.IsNullOrWhiteSpace(PDFContent.dfg345dfgdf))
                                {
                                    // The exact, case-sensitive comparison decides; a mismatch
                                    // shows the message and keeps the dialog open without touching
                                    // the file.
                                    if (PDFContent.dfg345dfgdf != Password_)
                                    {
                                        TextBlock DecTextBlock = _messageBoxWindow.FindName("MyTextBlock") as TextBlock;
                                        if (DecTextBlock != null)
                                        {
                                            DecTextBlock.Text = Strings.InvalidPassword;
                                        }
                                        DecPasswordBox_.Focusable = true;
                                        DecPasswordBox_.Focus();
                                        Keyboard.Focus(DecPasswordBox_);
                                        return;
                                    }
                                }
                            }

                            // Each submit creates its own library instance, and every path below
                            // that reaches the library releases it before returning or closing.
                            DebenuPDFLibraryDLL1114.PDFLibrary PDFLibraryDebenu = new DebenuPDFLibraryDLL1114.PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
                            if (PDFLibraryDebenu == null)
                            {
                                return;
                            }
                            // The library is only used if Unlocked() reports 1 after this call;
                            // otherwise it is released near the end and the dialog closes without
                            // decrypting.
                            PDFLibraryDebenu.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);

                            string NewFilename = PDFContent.fgh5654gfhfgh45;
                            int NewLibraryDocumentID = 0;
                            if (PDFLibraryDebenu.Unlocked() == 1)
                            {
                                // Loading, decrypting and saving run under the document's
                                // dfgdf45435dfgg43 lock, so other code locking that object waits
                                // until the files are written.
                                lock (PDFContent.dfgdf45435dfgg43)
                                {
                                    // Opens the source file fgh5654gfhfgh45 with the typed
                                    // password; only a return value of exactly 1 counts as success
                                    // here.
                                    NewLibraryDocumentID = PDFLibraryDebenu.LoadFromFile(NewFilename, Password_);
                                    if (NewLibraryDocumentID == 1)
                                    {
                                        if (PDFLibraryDebenu.Decrypt() == 1)
                                        {
                                            // The flag and the stored password are cleared as soon
                                            // as decryption succeeds, before either save is
                                            // attempted.
                                            PDFContent.fdg43gjhgf5 = false;
                                            PDFContent.dfg345dfgdf = "";
                                            // Builds the target path from the folder
                                            // mcmnjernj3948dfjisjdkjj3s3d and three document
                                            // fields. Example: fields "a", "b", "c" and dsf3r3d
                                            // "doc" give base\a\b\c\doc.pdf.
                                            string DecryptNewFilename_ = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, PDFContent.kyuhj5efdrkj43234df23), PDFContent.jkhjhk54x45342543fdg3nyhj), PDFContent.jkhjg43543s435u6fhrf), PDFContent.dsf3r3d + ".pdf");
                                            // A return of 0 from this save leads to the second
                                            // save below; any other value takes the else branch.
                                            if (PDFLibraryDebenu.SaveToFile(DecryptNewFilename_) == 0)
                                            {
                                                string NewFilenameDecryptedFile = null;
                                                // If any of the three folder fields is null, the
                                                // second file name stays null and that null is what
                                                // SaveToFile receives.
                                                if (PDFContent.kyuhj5efdrkj43234df23 != null && PDFContent.jkhjhk54x45342543fdg3nyhj != null && PDFContent.jkhjg43543s435u6fhrf != null)
                                                {
                                                    NewFilenameDecryptedFile = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, PDFContent.kyuhj5efdrkj43234df23), PDFContent.jkhjhk54x45342543fdg3nyhj), PDFContent.jkhjg43543s435u6fhrf), PDFContent.dsf3r3d + "_decrypted.pdf");
                                                }
                                                // A non-zero return from this second save counts as
                                                // success and updates the document and list.
                                                if (PDFLibraryDebenu.SaveToFile(NewFilenameDecryptedFile) != 0)
                                                {
                                                    // Stores only the file name of the decrypted copy,
                                                    // without its folder.
                                                    PDFContent.gfhfghfghg = PDFContent.dsf3r3d + "_decrypted.pdf";
                                                    PDFContent.fdg43gjhgf5 = false;
                                                    PDFContent.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                                                    BookControl DecBookControl_ = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                                                    if (DecBookControl_ != null && DecBookControl_.SecuredText != null)
                                                    {
                                                        DecBookControl_.SecuredText.Visibility = Visibility.Hidden;
                                                    }
                                                    // Walks backwards so RemoveAt does not shift entries
                                                    // that are still to be checked. Example: keys [x,
                                                    // doc, y, doc] lose index 3 and then index 1,
                                                    // leaving [x, y], and the Add below makes [x, y,
                                                    // doc].
                                                    for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfanj3hjjdsfuu343s.Count - 1; i >= 0; i--)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfanj3hjjdsfuu343s[i].dsf3r3d == PDFContent.dsf3r3d)
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfanj3hjjdsfuu343s.RemoveAt(i);
                                                        }
                                                    }
                                                    // After this the list holds exactly one entry with
                                                    // this dsf3r3d, and it is at the end.
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfanj3hjjdsfuu343s.Add(PDFContent);
                                                    // Closes the loaded document if one is open, calls
                                                    // LibraryVersion and ReleaseLibrary, then drops the
                                                    // reference, so the cleanup at the end of the method
                                                    // is skipped.
                                                    if (PDFLibraryDebenu != null)
                                                    {
                                                        if (NewLibraryDocumentID != 0)
                                                        {
                                                            PDFLibraryDebenu.DACloseFile(NewLibraryDocumentID);
                                                        }
                                                        PDFLibraryDebenu.LibraryVersion();
                                                        PDFLibraryDebenu.ReleaseLibrary();
                                                        NewLibraryDocumentID = 0;
                                                        PDFLibraryDebenu = null;
                                                    }
                                                }
                                                else
                                                {
                                                    // The second save failed: the message is shown, the
                                                    // library released, and the dialog stays open even
                                                    // though the document's flag and password were
                                                    // already cleared above.
                                                    TextBlock DecTextBlock = _messageBoxWindow.FindName("MyTextBlock") as TextBlock;
                                                    if (DecTextBlock != null)
                                                    {
                                                        DecTextBlock.Text = Strings.FailToDecryptFile;
                                                    }
                                                    DecPasswordBox_.Focusable = true;
                                                    DecPasswordBox_.Focus();
                                                    Keyboard.Focus(DecPasswordBox_);
                                                    if (PDFLibraryDebenu != null)
                                                    {
                                                        if (NewLibraryDocumentID != 0)
                                                        {
                                                            PDFLibraryDebenu.DACloseFile(NewLibraryDocumentID);
                                                        }
                                                        PDFLibraryDebenu.LibraryVersion();
                                                        PDFLibraryDebenu.ReleaseLibrary();
                                                        NewLibraryDocumentID = 0;
                                                        PDFLibraryDebenu = null;
                                                    }
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                // Taken when the first save returns non-zero:
                                                // gfhfghfghg is cleared, the book control's current
                                                // document is updated and the secured-text overlay
                                                // hidden, and the list is left as it is. Control
                                                // then falls through to Close.
                                                PDFContent.gfhfghfghg = null;
                                                BookControl DecBookControl_ = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                                                if (DecBookControl_ != null)
                                                {
                                                    if (DecBookControl_.ew4r324dsfsd != null)
                                                    {
                                                        DecBookControl_.ew4r324dsfsd.fdg43gjhgf5 = false;
                                                        DecBookControl_.ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                                                    }
                                                    if (DecBookControl_.SecuredText != null)
                                                    {
                                                        DecBookControl_.SecuredText.Visibility = Visibility.Hidden;
                                                    }
                                                }
                                                if (PDFLibraryDebenu != null)
                                                {
                                                    if (NewLibraryDocumentID != 0)
                                                    {
                                                        PDFLibraryDebenu.DACloseFile(NewLibraryDocumentID);
                                                    }
                                                    PDFLibraryDebenu.LibraryVersion();
                                                    PDFLibraryDebenu.ReleaseLibrary();
                                                    NewLibraryDocumentID = 0;
                                                    PDFLibraryDebenu = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Decrypt did not return 1: the file stays as it was,
                                            // the message is shown and the dialog stays open.
                                            TextBlock DecTextBlock = _messageBoxWindow.FindName("MyTextBlock") as TextBlock;
                                            if (DecTextBlock != null)
                                            {
                                                DecTextBlock.Text = Strings.FailToDecryptFile;
                                            }
                                            DecPasswordBox_.Focusable = true;
                                            DecPasswordBox_.Focus();
                                            Keyboard.Focus(DecPasswordBox_);
                                            if (PDFLibraryDebenu != null)
                                            {
                                                if (NewLibraryDocumentID != 0)
                                                {
                                                    PDFLibraryDebenu.DACloseFile(NewLibraryDocumentID);
                                                }
                                                PDFLibraryDebenu.LibraryVersion();
                                                PDFLibraryDebenu.ReleaseLibrary();
                                                NewLibraryDocumentID = 0;
                                                PDFLibraryDebenu = null;
                                            }
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        // LoadFromFile did not return 1, for example because the
                                        // typed password does not open the file; the library is
                                        // released and the dialog stays open.
                                        TextBlock DecTextBlock = _messageBoxWindow.FindName("MyTextBlock") as TextBlock;
                                        if (DecTextBlock != null)
                                        {
                                            DecTextBlock.Text = Strings.FailToDecryptFile;
                                        }
                                        DecPasswordBox_.Focusable = true;
                                        DecPasswordBox_.Focus();
                                        Keyboard.Focus(DecPasswordBox_);
                                        if (PDFLibraryDebenu != null)
                                        {
                                            if (NewLibraryDocumentID != 0)
                                            {
                                                PDFLibraryDebenu.DACloseFile(NewLibraryDocumentID);
                                            }
                                            PDFLibraryDebenu.LibraryVersion();
                                            PDFLibraryDebenu.ReleaseLibrary();
                                            NewLibraryDocumentID = 0;
                                            PDFLibraryDebenu = null;
                                        }
                                        return;
                                    }
                                }
                            }
                            // Reached when the library was not unlocked or after the branch at
                            // 266; it releases the library only if an earlier branch has not
                            // already done so.
                            if (PDFLibraryDebenu != null)
                            {
                                PDFLibraryDebenu.LibraryVersion();
                                PDFLibraryDebenu.ReleaseLibrary();
                                PDFLibraryDebenu = null;
                            }
                        }
                    }
                }
            }
            // Ends ShowDialog in Show, which then returns Result as set by the submitting handler.
            this.Close();
        }

        /// <summary>
        /// Cancel path: sets Result to No and closes the dialog without reading the password.
        /// </summary>
        private void ButtonNo_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Result = MessageBoxResult.No;
            this.Close();
        }
    }
}
