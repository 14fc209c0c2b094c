namespace SyleVia.Controls
{
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using SyleVia.Interface.Tab;

/// <summary>
/// Adorner that lays an editable TextBox over a tab header TextBlock so the name can be changed in
/// place; Return or losing focus commits the edit and removes the adorner.
/// </summary>
public class CustomEditableTextBoxAdorner : Adorner
{
    /// <summary>
    /// Holds the TextBox as this adorner's only visual child; VisualChildrenCount and
    /// GetVisualChild read from it.
    /// </summary>
    private readonly VisualCollection _collection;
    private readonly TextBox _textBox;

    /// <summary>
    /// Text captured when the adorner loads, used to restore an emptied name and passed to
    /// UpdateSelectedItemName so the renamed item can be matched.
    /// </summary>
    private string oldText;

    /// <summary>
    /// ref to linked text block
    /// </summary>
    private readonly TextBlock _textBlock;

    // required track of obj e.g. parent exam-tpl
    private CustomTabItem customTabItem;

    private TextBlock _adornedElement;

    // Be sure to call the base class constructor.
    public CustomEditableTextBoxAdorner(TextBlock adornedElement, CustomTabItem tcustomTabItem, AdornerLayer layer)
        : base(adornedElement)
    {

        // Creating the collection with this adorner as parent makes the TextBox a real visual
        // child, so it is measured, arranged and rendered.
        _collection = new VisualCollection(this);

        // Initialize the TextBox control.
        _textBox = new TextBox();
        _textBox.Name = "AdornedTextBox";

        // save ref to linked textblock
        _textBlock = adornedElement;

        // constrain width/height
        Width = adornedElement.ActualWidth;
        // Size is taken once from the TextBlock, so a later resize of the block is not followed
        // here.
        Height = adornedElement.ActualHeight;
        _adornedElement = adornedElement;


        // Detect Loaded event, used to initialize text
        Loaded += EditableTextBlockAdorner_Loaded;

        _textBox.Style = Application.Current.FindResource("MyTextBoxStyle") as Style;

        // Bind the TextBox to the TextBlock.Text
        Binding currentBinding = new Binding("Text");
        // Binding source is the TextBlock itself, so pushing the binding writes the edited name
        // back into the header text.
        currentBinding.Source = adornedElement;
        _textBox.SetBinding(TextBox.TextProperty, currentBinding);

        // Return is accepted so KeyUp can see it; SaveText then strips the "\r\n" pairs it leaves
        // behind.
        _textBox.AcceptsReturn = true;
        _textBox.MaxLength = 1000;

        _textBox.SelectionBrush = Brushes.LightGray;
        _textBox.SelectionOpacity = 0.3;

        _textBox.KeyUp += _textBox_KeyUp;
        _textBox.Loaded += _textBox_Loaded;
        // The TextBox must be in the visual collection before layout runs, or its Loaded handler
        // never fires.
        _collection.Add(_textBox);

        _textBox.LostFocus += _textBox_LostFocus;

        // keep track of our adorned object

        customTabItem = tcustomTabItem;

        // The adorner's own LostFocus commits the rename; the TextBox LostFocus above only
        // restores an empty name.
        LostFocus += EditableTextBlockAdorner_LostFocus;
        IsEnabledChanged += TopEditableTextBoxAdorner_IsEnabledChanged;
        IsVisibleChanged += CustomEditableTextBoxAdorner_IsVisibleChanged;
    }

    private void CustomEditableTextBoxAdorner_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (!IsVisible)
        {
            // Hiding the adorner ends the edit mode flag even when no save happened.
            CustomTabItem.IsEditingText = false;
        }
    }

    private void TopEditableTextBoxAdorner_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (!IsEnabled)
        {
            // Disabling the adorner cancels the edit: the flag is cleared and the adorner is taken
            // off without saving.
            CustomTabItem.IsEditingText = false;

            (Application.Current.MainWindow as mainWindow).topEditableTextBoxAdorner = null;
            customTabItem.RemoveAdorner();
        }
    }

    private void _textBox_LostFocus(object sender, RoutedEventArgs e)
    {
        // An empty name is never kept; the loaded text comes back, or a single space if there was
        // none, so the header keeps some height.
        if (string.IsNullOrEmpty(_textBox.Text))
        {
            // revert back to old nmae...
            if (!string.IsNullOrEmpty(oldText) && _adornedElement != null)
            {
                _adornedElement.Text = oldText;
            }
            else if (_adornedElement != null)
            {
                _adornedElement.Text = " ";
            }
        }

        (Application.Current.MainWindow as mainWindow).topEditableTextBoxAdorner = null;

        CustomTabItem.IsEditingText = false;
    }

    private void _textBox_Loaded(object sender, RoutedEventArgs e)
    {
        // Selecting all lets typing replace the current name straight away.
        _textBox.SelectAll();
        _textBox.Focus();
    }

    private void EditableTextBlockAdorner_Loaded(object sender, RoutedEventArgs e)
    {
        // Runs after the binding has copied the TextBlock text in, so this is the name before any
        // edit.
        oldText = _textBox.Text;
    }

    private void EditableTextBlockAdorner_LostFocus(object sender, RoutedEventArgs e)
    {
        if (customTabItem != null)
        {
            // save changes made..
            if (!string.IsNullOrEmpty(_textBox.Text)
                && oldText != _textBox.Text)
            {
                // process changes

                // collapse/update item..?
                fdserwezdsfe allctrls = (Application.Current.MainWindow as mainWindow).allControls;

                if (allctrls != null
                    && allctrls.saddasdweqwewqeqwe != null)
                {
                    // just pass old dname.. from here and have it changed..
                    // update name here..
                    allctrls.saddasdweqwewqeqwe.UpdateSelectedItemName(oldText, customTabItem);
                }
            }

            CustomTabItem.IsEditingText = false;

            (Application.Current.MainWindow as mainWindow).topEditableTextBoxAdorner = null;
            customTabItem.RemoveAdorner();
        }
    }

    private void _textBox_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {
            SaveText();

            (Application.Current.MainWindow as mainWindow).topEditableTextBoxAdorner = null;
        }
    }

    /// <summary>
    /// Handle the text saving.
    /// </summary>
    public void SaveText()
    {
        // clear newline chars if none..
        _textBox.Text = _textBox.Text.Replace("\r\n", string.Empty);

        BindingExpression expression = _textBox.GetBindingExpression(TextBox.TextProperty);
        if (expression != null)
        {
            // Pushes the cleaned text into the TextBlock before the empty check and the rename,
            // which both read the text.
            expression.UpdateSource();
        }

        // restore old/original name if none provided
        if (string.IsNullOrEmpty(_textBox.Text))
        {
            if (!string.IsNullOrEmpty(oldText) && _adornedElement != null)
            {
                _adornedElement.Text = oldText;
            }
            else if (_adornedElement != null)
            {
                _adornedElement.Text = " ";
            }
        }

        // do this here as its been redone..
        if (!string.IsNullOrEmpty(_textBox.Text) && oldText != _textBox.Text)
        {
            fdserwezdsfe allctrls = (Application.Current.MainWindow as mainWindow).allControls;

            if (allctrls != null
                && allctrls.saddasdweqwewqeqwe != null)
            {
                allctrls.saddasdweqwewqeqwe.UpdateSelectedItemName(oldText, customTabItem);
            }
        }

        // Later focus loss compares against this, so the same rename is not sent twice.
        oldText = _textBox.Text;

        // remove adorner
        if (customTabItem != null)
        {
            CustomTabItem.IsEditingText = false;
            customTabItem.RemoveAdorner();
        }
    }

    #region Resizing
    // see
    // https://social.msdn.microsoft.com/Forums/vstudio/en-US/358964c0-289d-4b92-a87d-8439a3200043/adorner-txt-changed-event?forum=wpf

    /// <summary>
    /// Get the number of children.
    /// </summary>
    protected override int VisualChildrenCount
    {
        get { return _collection.Count; }
    }

    /// <summary>
    /// Get the child at the specified index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns>The child.</returns>
    protected override Visual GetVisualChild(int index)
    {
        return _collection[index];
    }

    /// <summary>
    /// Position the child.
    /// </summary>
    /// <param name="finalSize">The final size.</param>
    protected override Size ArrangeOverride(Size finalSize)
    {
        double fullWidth = 0;

        if (customTabItem != null)
        {
            // 8 is margin 2 x 4m
            fullWidth = customTabItem.ActualWidth - 8;
        }

        // Keeps a usable edit box on narrow tabs, e.g. a 50-wide tab gives 42, raised to 60.
        if (fullWidth < 60)
        {
            fullWidth = 60;
        }

        // Offset of -2, -3 and 1.45 times the text height lets the box cover the header text with
        // its border showing.
        _textBox.Arrange(new Rect(-2, -3, fullWidth, _textBlock.ActualHeight * 1.45));
        _textBox.Focus();

        return finalSize;
    }
    #endregion Resizing

    #region Public Events

    /// <summary>
    /// Occurs when the TextBox is lost focus.
    /// </summary>
    public event RoutedEventHandler TextBoxLostFocus
    {
        add
        {
            _textBox.LostFocus += value;
        }
        remove
        {
            _textBox.LostFocus -= value;
        }
    }

    /// <summary>
    /// Occurs when a key is released in the TextBox.
    /// </summary>
    public event KeyEventHandler TextBoxKeyUp
    {
        add
        {
            _textBox.KeyUp += value;
        }
        remove
        {
            _textBox.KeyUp -= value;
        }
    }
    #endregion Public Events
}
}
