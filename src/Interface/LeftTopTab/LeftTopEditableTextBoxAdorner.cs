/*
 * Shows an editable text box over a tab's TextBlock so the tab can be renamed in place. The box is
 * two-way bound to the TextBlock's Text. The starting value is stored as oldText when the adorner
 * loads, and the box selects all its text and takes focus when it loads. Pressing Return runs
 * SaveText, which strips line breaks, pushes the text to the TextBlock, restores the old value if
 * the result is empty, asks the tab control to rename the selected item if the text changed, and
 * removes the adorner. Losing focus, being disabled or being hidden each clear the shared editing
 * flag on LeftTopTabItem, and some of these paths also drop the main window's reference to this
 * adorner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SyleVia.Interface.LeftTopTab
{
    /// <summary>
    /// An adorner that shows a text box for editing a tab's name
    /// </summary>
    public class LeftTopEditableTextBoxAdorner : Adorner
    {
        /// <summary>
        /// store adorner content 
        /// </summary>
        private readonly VisualCollection _collection;
        /// <summary>
        /// TextBox for user input
        /// </summary>
        private readonly TextBox _textBox;
        /// <summary>
        /// Holds the text as it stood when the adorner loaded, and after each SaveText the saved
        /// text. It is used to restore an emptied name and is passed as the previous name to
        /// UpdateSelectedItemName.
        /// </summary>
        private string oldText;
        private readonly TextBlock _textBlock;
        /// <summary>
        /// The tab whose name is edited. The adorner's LostFocus handler does nothing when it is
        /// null, and SaveText only removes the adorner when it is set.
        /// </summary>
        private LeftTopTabItem leftTopTabItem;

        /// <summary>
        /// Looked up by name in the main window and null if no LeftTopTabControl is found under
        /// that name. It receives the rename calls.
        /// </summary>
        private LeftTopTabControl leftTopTabControl;
        TextBlock _adornedElement;
        /// <summary>
        /// Initializes EditableTextBlockAdorner
        /// </summary>
        /// <param name="adornedElement">UIElement to be decorated</param>
        public LeftTopEditableTextBoxAdorner(TextBlock adornedElement, LeftTopTabItem tcustomTabItem, AdornerLayer layer)
            : base(adornedElement)
        {//调用基类构造方法初始化对象

            _collection = new VisualCollection(this);//初始化对象集合 
            _textBox = new TextBox();//初始化文本框
            _textBox.Name = "AdornedTextBox";//设置文本框的名字

            _textBlock = adornedElement;//设置文本块对象

            // Sized from the TextBlock's current ActualWidth and ActualHeight, so both are zero
            // unless the TextBlock has already been laid out.
            Width = adornedElement.ActualWidth;//初始化装饰器大小为添加装饰器对象的大小
            Height = adornedElement.ActualHeight;

            _adornedElement = adornedElement;
            Loaded += new RoutedEventHandler(EditableTextBlockAdorner_Loaded);//在装饰器加载完毕后把其中文本框的文本值传递给oldtext 

            // FindResource throws if MyTextBoxStyle is not among the application's resources, so
            // that style must exist before an adorner is created.
            _textBox.Style = System.Windows.Application.Current.FindResource("MyTextBoxStyle") as Style;
            leftTopTabControl = System.Windows.Application.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;

            //设置数据绑定 
            Binding x = new Binding("Text");

            // With the TextBlock as source, the box starts with the tab's current name.
            // TextBox.Text binds two-way by default, so edits reach the TextBlock when the box
            // loses focus or when SaveText calls UpdateSource.
            x.Source = adornedElement;
            _textBox.SetBinding(TextBox.TextProperty, x);
            //设置文本框对象的一系列属性 
            _textBox.AcceptsReturn = true;//设置能否接受回车换行
            _textBox.MaxLength = 1000;//设置文本框允许的最大长度 
            _textBox.SelectionBrush = Brushes.LightGray;//设置文本框选择文字时的背景色为浅灰色        
            _textBox.SelectionOpacity = 0.3;//设置选择文字时的背景透明度            

            // Return is handled on KeyUp, after AcceptsReturn has already let the key insert a
            // line break, which is why SaveText strips the CR LF pair.
            _textBox.KeyUp += _textBox_KeyUp;
            //在文本框加载完毕后选中其中的全部文本并设置焦点在该文本框上 
            _textBox.Loaded += new RoutedEventHandler(_textBox_Loaded);


            // The collection is the only child list this adorner reports, so the text box is
            // rendered and hit-tested only because it is added here.
            _collection.Add(_textBox);//添加文本框到容器 

            _textBox.LostFocus += new RoutedEventHandler(_textBox_LostFocus);//在文本框失去焦点后执行相应的函数 

            leftTopTabItem = tcustomTabItem;
            LostFocus += EditableTextBlockAdorner_LostFocus;

            // Disabling the adorner closes the edit: the flag is cleared, the main window
            // reference is dropped and the adorner is removed from the tab.
            IsEnabledChanged += LeftTopEditableTextBoxAdorner_IsEnabledChanged;
            IsVisibleChanged += LeftTopEditableTextBoxAdorner_IsVisibleChanged;
        }

        private void LeftTopEditableTextBoxAdorner_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Hiding only clears the editing flag; the adorner stays attached and its references
            // are kept.
            if (!this.IsVisible)
            {
                LeftTopTabItem.IsEditingText = false;//编辑框未显示
            }
        }

        private void LeftTopEditableTextBoxAdorner_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!IsEnabled)
            {
                LeftTopTabItem.IsEditingText = false;
                ((mainWindow)Application.Current.MainWindow).lftTopEditabbleTextBoxAdorner = null;
                leftTopTabItem.RemoveAdorner();
            }


        }

        /// <summary>
        /// 文本框编辑完成后渲染显示文本块 
        /// </summary>
        void _textBox_LostFocus(object sender, RoutedEventArgs e)
        {

            // An emptied box on focus loss falls back to the old name, or to a single space when
            // there was none, so the header is not left empty. No rename is reported to the tab
            // control on this path.
            if (string.IsNullOrEmpty(_textBox.Text)) //if textbox is empty
            {
                if (!string.IsNullOrEmpty(oldText) && _adornedElement != null) //if before the same tab with textbox had some text
                {
                    _adornedElement.Text = oldText;

                }
                else
                {
                    if (_adornedElement != null)
                    {
                        _adornedElement.Text = " ";
                    }

                }
                ((mainWindow)Application.Current.MainWindow).lftTopEditabbleTextBoxAdorner = null;
            }

            LeftTopTabItem.IsEditingText = false;//编辑框未显示
        }

        private void _textBox_Loaded(object sender, RoutedEventArgs e)
        {
            _textBox.SelectAll();
            _textBox.Focus();
        }

        /// <summary>
        /// 加载完成后存储装饰器修改前文本值 
        /// </summary>
        void EditableTextBlockAdorner_Loaded(object sender, RoutedEventArgs e)
        {
            // The binding has already filled the box from the TextBlock, so oldText receives the
            // name from before editing.
            oldText = _textBox.Text;
        }
        /// <summary>
        /// 如果装饰器失去焦点自动移除它 
        /// </summary>
        void EditableTextBlockAdorner_LostFocus(object sender, RoutedEventArgs e)
        {
            if (leftTopTabItem != null)
            {
                // Only a non-empty, changed name is reported, with oldText identifying the
                // previous name.
                if (!string.IsNullOrEmpty(_textBox.Text) && oldText != _textBox.Text)
                {

                    leftTopTabControl.UpdateSelectedItemName(oldText, leftTopTabItem);

                }
                LeftTopTabItem.IsEditingText = false;//编辑框未显示
                leftTopTabItem.RemoveAdorner();
                ((mainWindow)Application.Current.MainWindow).lftTopEditabbleTextBoxAdorner = null;

            }

        }

        private void _textBox_KeyUp(object sender, KeyEventArgs e)
        {

            // The main window's reference is dropped before SaveText runs, whether or not SaveText
            // then removes the adorner.
            if (e.Key == Key.Return)
            {


                ((mainWindow)Application.Current.MainWindow).lftTopEditabbleTextBoxAdorner = null;
                SaveText();
            }
        }



        public void SaveText()
        {

            // For example, typing Docs and pressing Return leaves Docs followed by CR LF in the
            // box, and this turns it back into Docs.
            _textBox.Text = _textBox.Text.Replace("\r\n", string.Empty);


            var bindingExpression = _textBox.GetBindingExpression(TextBox.TextProperty);
            // Pushes the cleaned text into the TextBlock now, rather than on focus loss, so the
            // header shows it before the adorner is removed.
            if (bindingExpression != null) bindingExpression.UpdateSource();

            // Same fallback as on focus loss: restore oldText, or use a single space when there
            // was no earlier name.
            if (string.IsNullOrEmpty(_textBox.Text))
            {
                if (!string.IsNullOrEmpty(oldText) && _adornedElement != null)
                {

                    _adornedElement.Text = oldText;

                }
                else
                {
                    if (_adornedElement != null)

                        _adornedElement.Text = " ";
                }


            }

            // oldText is compared and passed before it is overwritten on the next line, so the tab
            // control receives the previous name.
            if (!string.IsNullOrEmpty(_textBox.Text) && oldText != _textBox.Text)
                leftTopTabControl.UpdateSelectedItemName(oldText, leftTopTabItem);

            oldText = _textBox.Text;


            if (leftTopTabItem != null)
            {
                LeftTopTabItem.IsEditingText = false;
                leftTopTabItem.RemoveAdorner();
            }


        }


        /// <summary>
        /// Reutrns child at specified index from a collection of child elements
        /// </summary>
        /// <param name="index">the zero based index in the collection </param>
        /// <returns>the child element at the index</returns>
        protected override Visual GetVisualChild(int index)
        {
            return _collection[index];//返回集合中指定下标的对象

        }
        /// <summary>
        /// Number of visual children
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return _collection.Count;
            }
        }

        /// <summary>
        /// Layout Adorner child content
        /// </summary>
        /// <param name="finalSize"></param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // The width is the tab's width less 8, with a floor of 60. For example, a 50-wide tab
            // gives 42, which is raised to 60, while a 120-wide tab gives 112.
            double width = 0;

            if (leftTopTabItem != null)
            {
                width = leftTopTabItem.ActualWidth - 8;

            }
            if (width < 60)
                width = 60;

            // The box is shifted 2 left and 3 up and made 1.45 times the TextBlock's height, so a
            // 20-high TextBlock gives a 29-high box.
            _textBox.Arrange(new Rect(-2, -3, width, _textBlock.ActualHeight * 1.45));

            // Focus is requested on every arrange pass, so the box takes keyboard focus again
            // whenever layout runs while the adorner is attached.
            _textBox.Focus();

            return finalSize;
        }

        /// <summary>
        /// 定义文本框失去焦点的路由事件 
        /// </summary>
        public event RoutedEventHandler TextBoxLostFocus
        {
            // Handlers are attached directly to the inner text box, so subscribers see its
            // LostFocus with the text box as sender.
            add { _textBox.LostFocus += value; }
            remove { _textBox.LostFocus -= value; }
        }

        /// <summary>
        /// 定义文本框KeyUP的路由事件 
        /// </summary>
        public event KeyEventHandler TextBoxKeyUp
        {
            add { _textBox.KeyUp += value; }
            remove { _textBox.KeyUp -= value; }
        }

    }

}
