/*
 * Hooks click handlers onto a context menu's items by position, each wrapped to close the menu
 * after running, and removes them all when the menu closes. A null handler leaves its item
 * unwired.
 */
using System;
using System.Windows.Forms;

namespace TalraTec
{
    public static class MenuHelper
    {
        public static ContextMenuStrip RegisterMenuClicks(ContextMenuStrip menu,
            EventHandler[] handlers)
        {
            var delegates = new EventHandler[handlers.Length];
            for (int i = 0; i < handlers.Length; i++)
            {
                // Per-iteration copy: the lambda would otherwise read the shared loop variable i,
                // which equals handlers.Length by click time.
                var thisHandler = handlers[i];
                if (handlers[i] != null)
                {
                    delegates[i] = (sender, e) =>
                    {
                        thisHandler(sender, e);
                        menu.Close();
                    };
                    menu.Items[i].Click += delegates[i];
                }
                else
                {
                    delegates[i] = null;
                }
            }
            ToolStripDropDownClosingEventHandler on_closing = null;
            on_closing = (sender, e) =>
            {
                if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
                {
                    // Item-click closes are cancelled; the wrapper's own menu.Close() closes with
                    // another reason, reaching the cleanup branch that unhooks every wrapper once.
                    e.Cancel = true;
                }
                else
                {
                    menu.Closing -= on_closing;
                    int i = 0;
                    foreach (var handler in handlers)
                    {
                        if (delegates[i] != null)
                        {
                            menu.Items[i].Click -= delegates[i];
                        }
                        i++;
                    }
                }
            };
            menu.Closing += on_closing;
            return menu;
        }
    }
}
