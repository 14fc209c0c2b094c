/*
 * Lets the user rename an item in place by laying a TextBox over a TextBlock in the adorner layer,
 * with the box's Text bound to the block's Text. At construction it records selectedTopCatId and
 * selectedSubCatId, which go along with every rename, so a rename uses the values that were
 * current when editing began. Enter, disabling or focus loss ends the edit: an emptied box gets
 * its old text back, and changed text is passed with oldText and the tab item to
 * UpdateSelectedItemName on allControls.dsfssdf34r23423. Ending an edit clears the static
 * RightTabItem.IsEditingText flag, removes the adorner through the tab item and clears the main
 * window's rightEditableTextBoxAdorner.
 */
using SyleVia.BookData;
using SyleVia.Tab.Right;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace SyleVia.Controls
{
    public class RightEditableTextBoxAdorner : Adorner
    {
        private readonly VisualCollection _collection;
        private readonly TextBox _textBox;
        /// <summary>
        /// Text before editing, taken on Loaded; it decides whether a rename is reported and
        /// refills an emptied box.
        /// </summary>
        private string oldText = null;
        private readonly TextBlock _textBlock;
        private RightTabItem rightTabItem = null;
        private TextBlock _adornedElement;
        /// <summary>
        /// selectedSubCatId stays null when the search below finds no match.
        /// </summary>
        private string selectedTopCatId;
        private string selectedSubCatId;

        public RightEditableTextBoxAdorner(TextBlock adornedElement, RightTabItem trightTabItem, AdornerLayer layer)
                        : base(adornedElement)
        {
            _collection = new VisualCollection(this);
            _textBox = new TextBox();

            _textBox.Name = "AdornedTextBox";


            _textBlock = adornedElement;
            this.Width = adornedElement.ActualWidth;
            this.Height = adornedElement.ActualHeight;

            _adornedElement = adornedElement;

            this.Loaded += EditableTextBlockAdorner_Loaded;
            _textBox.Style = Application.Current.FindResource("MyTextBoxStyle") as System.Windows.Style;

            #region Get Current Category And SubCategory

            // selectedTopCatId is y4543dsfs3432dfd of d.dsfoo32ro32o90s3. After kjfgh34fgdhhgf
            // runs when sdfsdfsd is false, the loop takes adf4ygfgh54fg from the first sdf34e23fds
            // entry whose adfs234dfsdfd equals that id.
            mainWindow mw = ((mainWindow)Application.Current.MainWindow);
            adsdsae21q323 d = mw.allLibs;
            selectedTopCatId = d.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            if (d.dsfoo32ro32o90s3 != null && d.dsfoo32ro32o90s3.sdfsdfsd == false)
            {
                d.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            }

            for (int j = 0; j < d.dsfoo32ro32o90s3.sdf34e23fds.Count; j++)
            {
                if (d.dsfoo32ro32o90s3.sdf34e23fds[j].adfs234dfsdfd == selectedTopCatId)
                {
                    selectedSubCatId = d.dsfoo32ro32o90s3.sdf34e23fds[j].adf4ygfgh54fg;
                    break;
                }
            }
            
            #endregion

            // TextBox.Text binds two-way by default but pushes to the block only on focus loss, so
            // SaveText calls UpdateSource itself.
            Binding binding = new Binding("Text") { Source = adornedElement };
            _textBox.SetBinding(TextBox.TextProperty, binding);

            // AcceptsReturn lets Enter put a line break in the box before KeyUp fires; SaveText
            // strips it again.
            _textBox.AcceptsReturn = true;
            _textBox.MaxLength = 1000;
            _textBox.SelectionBrush = Brushes.LightGray;
            _textBox.SelectionOpacity = 0.3;
            _textBox.KeyUp += _textBox_KeyUp;
            _textBox.Loaded += _textBox_Loaded;
            _collection.Add(_textBox);

            _textBox.LostFocus += new RoutedEventHandler(_textBox_LostFocus);

            rightTabItem = trightTabItem;
            this.LostFocus += EditableTextBlockAdorner_LostFocus;

            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(RightEditableTextBoxAdorner_IsEnabledChanged);
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(RightEditableTextBoxAdorner_IsVisibleChanged);
        }

        /// <summary>
        /// Hiding the adorner clears the editing flag without saving.
        /// </summary>
        void RightEditableTextBoxAdorner_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible == false)
            {
                RightTabItem.IsEditingText = false;
            }
        }

        /// <summary>
        /// The flag is cleared first, then the adorner is removed and SaveText commits the text or
        /// restores it.
        /// </summary>
        void RightEditableTextBoxAdorner_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsEnabled == false)
            {
                RightTabItem.IsEditingText = false;

                rightTabItem.RemoveAdorner();
                SaveText();
                ((mainWindow)Application.Current.MainWindow).rightEditableTextBoxAdorner = null;
            }
        }



        /// <summary>
        /// Runs before EditableTextBlockAdorner_LostFocus because LostFocus bubbles from the box up
        /// to this adorner. It only puts oldText, or a single space when there is none, into an
        /// emptied block and leaves the rename to that handler.
        /// </summary>
        void _textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(_textBox.Text))
            {
                if (!String.IsNullOrEmpty(oldText) && _adornedElement != null)
                {
                    _adornedElement.Text = oldText;
                }
                else if (_adornedElement != null)
                {
                    _adornedElement.Text = " ";
                }
            }

            RightTabItem.IsEditingText = false;
            ((mainWindow)Application.Current.MainWindow).rightEditableTextBoxAdorner = null;
        }

        void _textBox_Loaded(object sender, RoutedEventArgs e)
        {
            // With all text selected, the first keystroke replaces the old name.
            _textBox.SelectAll();
            _textBox.Focus();
        }

        void EditableTextBlockAdorner_Loaded(object sender, RoutedEventArgs e)
        {
            oldText = _textBox.Text;
        }
        /// <summary>
        /// Reports a rename with the recorded ids for non-empty changed text, then closes the
        /// editor. Unlike SaveText, it neither strips line breaks nor calls UpdateSource.
        /// </summary>
        void EditableTextBlockAdorner_LostFocus(object sender, RoutedEventArgs e)
        {
            if (rightTabItem != null)
            {
                if (!String.IsNullOrEmpty(_textBox.Text) && oldText != _textBox.Text)
                {
                    fdserwezdsfe d = ((mainWindow)Application.Current.MainWindow).allControls;
                    if (d != null)
                    {
                        if (d.dsfssdf34r23423 != null)
                        {
                            d.dsfssdf34r23423.UpdateSelectedItemName(oldText, rightTabItem, selectedTopCatId, selectedSubCatId);
                        }
                    }
                }

                RightTabItem.IsEditingText = false;
                rightTabItem.RemoveAdorner();
                ((mainWindow)Application.Current.MainWindow).rightEditableTextBoxAdorner = null;
            }

        }

        private void _textBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Checked on key up, after AcceptsReturn has already inserted the line break.
            if (e.Key == Key.Return)
            {
                SaveText();
                ((mainWindow)Application.Current.MainWindow).rightEditableTextBoxAdorner = null;
            }
        }
        /// <summary>
        /// Commits in order: strips CR LF pairs, pushes the text to the block, restores an emptied
        /// block, reports a changed name, then stores the new text as oldText so a repeat call
        /// reports nothing. The main window's reference is cleared here even when there is no tab
        /// item.
        /// </summary>
        public void SaveText()
        {
            _textBox.Text = _textBox.Text.Replace("\r\n", string.Empty);

            BindingExpression be = _textBox.GetBindingExpression(TextBox.TextProperty);
            if (be != null)
                be.UpdateSource();

            if (String.IsNullOrEmpty(_textBox.Text))
            {
                if (!String.IsNullOrEmpty(oldText) && _adornedElement != null)
                {
                    _adornedElement.Text = oldText;
                }
                else if (_adornedElement != null)
                {
                    // The single space keeps the block from being left empty when there is no old
                    // text either.
                    _adornedElement.Text = " ";
                }
            }


            if (!String.IsNullOrEmpty(_textBox.Text) && oldText != _textBox.Text)
            {
                fdserwezdsfe d = ((mainWindow)Application.Current.MainWindow).allControls;
                if (d != null)
                {
                    if (d.dsfssdf34r23423 != null)
                    {
                        d.dsfssdf34r23423.UpdateSelectedItemName(oldText, rightTabItem, selectedTopCatId, selectedSubCatId);
                    }
                }
            }
            oldText = _textBox.Text;
            if (rightTabItem != null)
            {
                RightTabItem.IsEditingText = false;
                rightTabItem.RemoveAdorner();
            }

            ((mainWindow)Application.Current.MainWindow).rightEditableTextBoxAdorner = null;
        }
        protected override Visual GetVisualChild(int index)
        {
            return _collection[index];
        }

        protected override int VisualChildrenCount
        {
            get { return _collection.Count; }
        }

        /// <summary>
        /// The width comes from the owning tab item, minus 8 and at least 60: 200 gives 192 and 40
        /// gives 60. The height is 1.45 times the block's, so a 20-high block gives 29. Focus is
        /// requested again on every arrange.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double Gench = 0d;
            if (rightTabItem != null)
            {
                Gench = rightTabItem.ActualWidth - 8;
            }
            if (Gench < 60)
            {
                Gench = 60d;
            }
            _textBox.Arrange(new Rect(-2, -3, Gench, _textBlock.ActualHeight * 1.45));
            _textBox.Focus();
            return finalSize;
        }

        #region event handling

        /// <summary>
        /// These events let outside code subscribe directly to the inner box's LostFocus and KeyUp.
        /// </summary>
        public event RoutedEventHandler TextBoxLostFocus
        {
            add { _textBox.LostFocus += value; }
            remove { _textBox.LostFocus -= value; }
        }

        public event KeyEventHandler TextBoxKeyUp
        {
            add { _textBox.KeyUp += value; }
            remove { _textBox.KeyUp -= value; }
        }

        #endregion
    }
}
