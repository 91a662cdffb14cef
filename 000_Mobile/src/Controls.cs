using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace Mobile.Controls
{
    /// <summary>
    /// A text-entry popup: Buttons[0] is the positive button and Buttons[1] the negative one.
    /// </summary>
    public class EntryPopup
    {
        public event EventHandler<EntryPopupClosedEventArgs> PopupClosed;

        public string Title { get; set; }

        public string Text { get; set; }

        public List<string> Buttons { get; set; } = new List<string>();

        public void OnPopupClosed(EntryPopupClosedEventArgs e)
        {
            PopupClosed?.Invoke(this, e);
        }
    }

    public class EntryPopupClosedEventArgs : EventArgs
    {
        public string Button { get; set; }

        public string Text { get; set; }
    }

    public class FacebookButton : Button
    {
        public string[] Permissions { get; set; }

        /// <summary>
        /// Executed with a FacebookLoginModel when the login ends.
        /// </summary>
        public ICommand LoginCommand { get; set; }
    }

    public class HorizontalImageSelect : ScrollView
    {
        public HorizontalImageSelect()
        {
            Orientation = ScrollOrientation.Horizontal;
        }
    }
}
