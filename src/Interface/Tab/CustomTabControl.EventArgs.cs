/*
 * Wraps a CustomTabItem in event data: TabItemEventArgs for plain notifications, and
 * TabItemCancelEventArgs, which adds the inherited Cancel flag so a handler can veto the action.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

namespace SyleVia.Interface.Tab
{
    public class TabItemEventArgs : EventArgs
    {
        private CustomTabItem _item;
        public CustomTabItem TabItem
        {
            get { return this._item; }
        }

        /// <summary>
        /// The item is stored as given, including null, and cannot change later because TabItem has
        /// no setter.
        /// </summary>
        public TabItemEventArgs(CustomTabItem item)
        {
            this._item = item;
        }
    }

    public class TabItemCancelEventArgs : CancelEventArgs
    {
        private CustomTabItem _item;
        public CustomTabItem TabItem
        {
            get { return this._item; }
        }

        public TabItemCancelEventArgs(CustomTabItem item)
        {
            this._item = item;
        }
    }
}
