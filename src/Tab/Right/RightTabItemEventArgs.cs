using SyleVia.BookData;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace SyleVia.Tab.Right
{
    /// <summary>
    /// Pairs a book with the two paths of a file move, so the book's record can be matched to the
    /// move once the file operation is done.
    /// </summary>
    public class MoveFilePair
    {
        public BookData.dfsdfderew TobeMovedBook = null;
        /// <summary>
        /// Always two slots, allocated up front so callers can assign both indexes without creating
        /// the array.
        /// </summary>
        public String[] fpair = new String[2];
    }


    /// <summary>
    ///     EventArgs for events that relate to RightTab items.
    /// </summary>
    public class RightTabItemEventArgs : EventArgs
    {
        private RightTabItem _item;
        /// <summary>
        ///     Item that the event refers to.
        /// </summary>
        public RightTabItem TabItem { get { return _item; } }
        /// <summary>
        /// The item is fixed at construction and exposed read-only, so handlers cannot swap the
        /// target of the event.
        /// </summary>
        public RightTabItemEventArgs(RightTabItem item)
        {
            _item = item;
        }
    }
    /// <summary>
    ///     Cancelable EventArgs that relate to RightTab items.
    /// </summary>
    public class RightTabItemCancelEventArgs : CancelEventArgs
    {
        private RightTabItem _item;
        /// <summary>
        ///     Item that the event refers to.
        /// </summary>
        public RightTabItem TabItem { get { return _item; } }
        /// <summary>
        /// Carries the same item as the plain args, plus the Cancel flag handlers set to veto the
        /// action.
        /// </summary>
        public RightTabItemCancelEventArgs(RightTabItem item)
        {
            _item = item;
        }
    }
}
