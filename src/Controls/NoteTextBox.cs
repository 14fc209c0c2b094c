using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SyleVia.BookData;

namespace SyleVia.Controls
{
    /// <summary>
    /// Text box of a note. It shows spell-check suggestions in an adorner under the misspelled
    /// word (double click), like SearchTextBox, and shades search hits with a
    /// SearchResultsHighlightAdorner.
    /// </summary>
    public class NoteTextBox : TextBox
    {
        /// <summary>
        /// True while a note text box has keyboard focus; the viewer then leaves the mouse wheel
        /// to the note.
        /// </summary>
        public static bool IsNoteTextBoxWorking = false;
        public dfgdf45dgdd mnote;
        public string NoteID;
        public SearchResultsHighlightAdorner HighlightAdorner;
        /// <summary>
        /// Set once the text is edited after a highlight: the hit offsets no longer fit the text.
        /// </summary>
        public bool ShouldSuppressSelectionHighlightAdorner = false;

        bool areSuggestionsVisible;
        readonly NoteTextBoxSuggestionAdorner adorner;
        readonly ListBox suggestionList;

        public NoteTextBox()
        {
            SpellCheck.SetIsEnabled(this, true);
            suggestionList = new ListBox();
            adorner = new NoteTextBoxSuggestionAdorner(this, suggestionList);
            suggestionList.MouseLeftButtonUp += new MouseButtonEventHandler(suggestionList_MouseLeftButtonUp);
            suggestionList.IsKeyboardFocusWithinChanged += new DependencyPropertyChangedEventHandler(suggestionList_IsKeyboardFocusWithinChanged);
            MouseDoubleClick += new MouseButtonEventHandler(NoteTextBox_MouseDoubleClick);
            GotKeyboardFocus += delegate { IsNoteTextBoxWorking = true; };
            LostKeyboardFocus += delegate { IsNoteTextBoxWorking = false; };
        }

        /// <summary>
        /// Shades the hits of mhl over the text.
        /// </summary>
        public void HighlightSearchResults(MyHighlight mhl)
        {
            AdornerLayer aLayer = AdornerLayer.GetAdornerLayer(this);
            if (aLayer == null)
                return;
            if (HighlightAdorner == null)
                aLayer.Add(new SearchResultsHighlightAdorner(this, aLayer));
            ShouldSuppressSelectionHighlightAdorner = false;
            HighlightAdorner.mhl = mhl;
            HighlightAdorner.Visibility = Visibility.Visible;
            HighlightAdorner.IsHitTestVisible = true;
            HighlightAdorner.InvalidateVisual();
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            ShouldSuppressSelectionHighlightAdorner = true;
            // Typed text goes into the note; the viewer saves it to the page and the notes list, and
            // the note search indexes it. Setting the loaded text (equal to the note's) does nothing.
            if (mnote != null && mnote.Text != Text)
            {
                mnote.Text = Text;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.svsfmlerloewxcrne();
                mnote.IndexNote();
            }
            if (areSuggestionsVisible)
                HideSuggestions();
        }

        void NoteTextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SpellingError error = GetSpellingError(FindClosestCharacterInCurrentWord());
            if (areSuggestionsVisible || error == null)
                return;
            suggestionList.ItemsSource = error.Suggestions;
            if (suggestionList.Items.Count == 0)
                return;

            AdornerLayer aLayer = AdornerLayer.GetAdornerLayer(this);
            if (aLayer == null)
                return;
            // The list is placed 2 px below the bottom of the word's first character.
            Rect rect = GetRectFromCharacterIndex(FindBeginningOfCurrentWord());
            adorner.SetOffsets(rect.Left, rect.Bottom + 2);
            aLayer.Add(adorner);
            suggestionList.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            suggestionList.Arrange(new Rect(suggestionList.DesiredSize));
            suggestionList.SelectedIndex = 0;
            areSuggestionsVisible = true;
        }

        void suggestionList_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SpellingError error = GetSpellingError(FindClosestCharacterInCurrentWord());
            if (error != null && suggestionList.SelectedItem is string)
            {
                error.Correct(suggestionList.SelectedItem as string);
            }
            HideSuggestions();
            e.Handled = true;
        }

        private void suggestionList_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == false)
                HideSuggestions();
        }

        public void HideSuggestions()
        {
            if (areSuggestionsVisible == false)
                return;

            suggestionList.ItemsSource = null;
            AdornerLayer aLayer = AdornerLayer.GetAdornerLayer(this);
            if (aLayer != null)
                aLayer.Remove(adorner);
            areSuggestionsVisible = false;
        }

        private int FindBeginningOfCurrentWord()
        {
            int index = CaretIndex;
            for (; index > 0; index--)
            {
                char ch = Text[index - 1];
                if (char.IsWhiteSpace(ch) || char.IsPunctuation(ch))
                    break;
            }
            return index;
        }

        private int FindClosestCharacterInCurrentWord()
        {
            int index = CaretIndex;
            if (index > 0 && !char.IsWhiteSpace(Text[index - 1]))
                index--;
            return index;
        }
    }
}
