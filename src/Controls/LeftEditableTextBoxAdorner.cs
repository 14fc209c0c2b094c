/*
 * Lets the user rename an item in place by laying a TextBox over a TextBlock in the adorner layer,
 * with the box's Text bound to the block's Text. The text before editing is kept when the adorner
 * loads. Enter, disabling or focus loss ends the edit: the old text comes back if the box was
 * emptied, and when the text changed, oldText and the tab item go to UpdateSelectedItemName on
 * allControls.dfd967856dfg. Ending an edit clears the static LeftTabItem.IsEditingText flag,
 * removes the adorner through the tab item and clears the main window's leftEditableTextAdorner.
 */
using SyleVia.BookData;
using SyleVia.Tab.Left;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;

namespace SyleVia.Controls
{
    public class LeftEditableTextBoxAdorner : Adorner
    {
        private readonly VisualCollection _collection;
        private readonly TextBox _textBox;
        /// <summary>
        /// Text before editing, taken on Loaded. It is compared with the box text to decide whether
        /// a rename is reported, and refills an emptied box.
        /// </summary>
        private string oldText = null;
        private readonly TextBlock _textBlock;
        private LeftTabItem leftTabItem = null;

        public LeftEditableTextBoxAdorner(TextBlock adornedElement, LeftTabItem tleftTabItem, AdornerLayer layer)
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

            leftTabItem = tleftTabItem;
            this.LostFocus += EditableTextBlockAdorner_LostFocus;

            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(EditableTextBoxAdorner_IsEnabledChanged);
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(LeftEditableTextBoxAdorner_IsVisibleChanged);
        }

        /// <summary>
        /// Hiding the adorner clears the editing flag without saving.
        /// </summary>
        void LeftEditableTextBoxAdorner_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible == false)
            {
                LeftTabItem.IsEditingText = false;
            }
        }

        /// <summary>
        /// Disabling finishes the edit: the adorner is removed, then SaveText commits the text or
        /// restores it.
        /// </summary>
        void EditableTextBoxAdorner_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsEnabled == false)
            {
                leftTabItem.RemoveAdorner();
                LeftTabItem.IsEditingText = false;

                SaveText();
                ((mainWindow)Application.Current.MainWindow).leftEditableTextAdorner = null;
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
            LeftTabItem.IsEditingText = false;

            ((mainWindow)Application.Current.MainWindow).leftEditableTextAdorner = null;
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
        /// Reports a rename for non-empty changed text, then closes the editor. Unlike SaveText, it
        /// neither strips line breaks nor calls UpdateSource.
        /// </summary>
        void EditableTextBlockAdorner_LostFocus(object sender, RoutedEventArgs e)
        {
            if (leftTabItem != null)
            {
                if (!String.IsNullOrEmpty(_textBox.Text) && oldText != _textBox.Text)
                {
                    fdserwezdsfe d = ((mainWindow)Application.Current.MainWindow).allControls;
                    if (d != null)
                    {
                        if (d.dfd967856dfg != null)
                        {
                            d.dfd967856dfg.UpdateSelectedItemName(oldText, leftTabItem);
                        }
                    }
                }

                leftTabItem.RemoveAdorner();
                LeftTabItem.IsEditingText = false;
                ((mainWindow)Application.Current.MainWindow).leftEditableTextAdorner = null;
            }
        }

        private void _textBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Checked on key up, after AcceptsReturn has already inserted the line break.
            if (e.Key == Key.Return)
            {
                SaveText();
                ((mainWindow)Application.Current.MainWindow).leftEditableTextAdorner = null;
            }
        }
        /// <summary>
        /// Commits in order: strips CR LF pairs, pushes the text to the block, restores an emptied
        /// block, reports a changed name, then stores the new text as oldText so a repeat call
        /// reports nothing. For example, "Notes\r\n" over oldText "Note" sends "Notes" to the block
        /// and passes "Note" to UpdateSelectedItemName.
        /// </summary>
        public void SaveText()
        {
            _textBox.Text = _textBox.Text.Replace("\r\n", string.Empty);

            BindingExpression be = _textBox.GetBindingExpression(TextBox.TextProperty);
            if (be != null)
                be.UpdateSource();

            // The single space keeps the block from being left empty when there is no old text
            // either.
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


            if (!String.IsNullOrEmpty(_textBox.Text) && oldText != _textBox.Text)
            {
                fdserwezdsfe d = ((mainWindow)Application.Current.MainWindow).allControls;
                if (d != null)
                {
                    if (d.dfd967856dfg != null)
                    {
                        d.dfd967856dfg.UpdateSelectedItemName(oldText, leftTabItem);
                    }
                }
            }
            oldText = _textBox.Text;
            if (leftTabItem != null)
            {
                LeftTabItem.IsEditingText = false;
                leftTabItem.RemoveAdorner();
            }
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
        /// The box is 8 narrower than dfd967856dfg, at least 60 wide, and 1.45 times the block
        /// height, shifted 2 left and 3 up. A width of 50 gives 60, and a 20-high block gives 29.
        /// Focus is requested again on every arrange.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            fdserwezdsfe d = ((mainWindow)Application.Current.MainWindow).allControls;
            double Gench = 0d;
            if (d != null)
            {
                if (d.dfd967856dfg != null)
                {
                    Gench = d.dfd967856dfg.ActualWidth - 8;
                }
            }
            if (Gench < 60)
            {
                Gench = 60d;
            }
            _textBox.Arrange(new Rect(-2, -3, Gench, _textBlock.ActualHeight * 1.45));
            _textBox.Focus();
            return finalSize;
        }

        private double _top = 0.0;
        /// <summary>
        /// Setting Top or Left makes the held adorner layer, if any, update the adorned element.
        /// </summary>
        public double Top
        {
            get { return _top; }
            set { _top = value; UpdatePosition(); }
        }

        private double _left = 0.0;
        public double Left
        {
            get { return _left; }
            set { _left = value; UpdatePosition(); }
        }

        private AdornerLayer _adornerLayer;
        private TextBlock _adornedElement;

        #region methods

        private void UpdatePosition()
        {
            if (_adornerLayer != null)
            {
                _adornerLayer.Update(_adornedElement);
            }
        }
        #endregion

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
