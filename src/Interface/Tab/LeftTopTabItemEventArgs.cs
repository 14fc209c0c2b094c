/*
 * Wraps a LeftTopTabItem in event data, in the same pair as the CustomTabItem versions:
 * LeftTopTabItemEventArgs for notifications, and LeftTopTabItemCancelEventArgs, which adds the
 * inherited Cancel flag a handler can set to veto.
 */
using System;

namespace SyleVia.Interface.Tab
{
    using System.ComponentModel;
    using SyleVia.Interface.LeftTopTab;

    public class LeftTopTabItemEventArgs : EventArgs
    {
        private LeftTopTabItem _item;
        public LeftTopTabItem TabItem
        {
            get { return this._item; }
        }

        public LeftTopTabItemEventArgs(LeftTopTabItem item)
        {
            this._item = item;
        }
    }

    public class LeftTopTabItemCancelEventArgs : CancelEventArgs
    {
        private LeftTopTabItem _item;
        public LeftTopTabItem TabItem
        {
            get { return this._item; }
        }

        /// <summary>
        /// As in the plain variant, the item is kept as passed, null included, and is read-only
        /// afterwards.
        /// </summary>
        public LeftTopTabItemCancelEventArgs(LeftTopTabItem item)
        {
            this._item = item;
        }
    }
}
