/*
 * Connects ICommand objects to WinForms menu items and tool strip buttons, and builds context
 * menus from them. The item-level overloads funnel into one private AddCommand. It attaches an
 * execute hook, recomputes the item's visibility from CanExecute on each CanExecuteChanged, and
 * sets it once at the start. An optional selector turns the event sender into the command
 * parameter. Separator helpers add and tidy separators, and two grid helpers tell whether a screen
 * point lies on a row indicator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Forms.Components;

namespace VELVORA.Core.Forms.Extensions
{
    public static class ContextMenuExtention
    {
        /// <summary>
        /// Global switch ANDed into each visibility update made through the ToolStripButton and
        /// MenuItem overloads. When it is false, those items are hidden whatever CanExecute
        /// returns, starting from their next update.
        /// </summary>
        public static bool ItemsVisible = true;

        public static void AddCommand(this ToolStripButton item, ICommand command, Func<object, object> getSenderParameter = null, Action<Action<object>> addToEvent = null)
        {
            // By default the command runs on Click with the clicked item as sender; the draw-time
            // path passes its own hook instead.
            if (addToEvent == null)
                addToEvent = action => { item.Click += (sender, _) => action(sender); };

            AddCommand(setVisible => { item.Visible = setVisible && ItemsVisible; }, command, addToEvent, getSenderParameter);
        }

        public static void AddCommand(this System.Windows.Forms.MenuItem item, ICommand command, Func<object, object> getSenderParameter = null, Action<Action<object>> addToEvent = null)
        {
            if (addToEvent == null)
                addToEvent = action => { item.Click += (sender, _) => action(sender); };

            AddCommand(setVisible => { item.Visible = setVisible && ItemsVisible; }, command, addToEvent, getSenderParameter);
        }

        /// <summary>
        /// The execute action rechecks CanExecute before Execute, so a click on an item whose
        /// command has become unavailable does nothing.
        /// </summary>
        private static void AddCommand(Action<bool> setVisible, ICommand command, Action<Action<object>> addToEvent, Func<object, object> getSenderParameter = null)
        {
            Action<object> action = sender =>
            {
                var parameter = GetParameterForCommand(getSenderParameter, sender);

                if (command.CanExecute(parameter))
                    command.Execute(parameter);
            };

            addToEvent(action);

            command.CanExecuteChanged += (sender, _) =>
            {
                // While an IDefaultCommand reports IsExecuting, visibility updates are skipped and
                // the item keeps its current state.
                if (command is IDefaultCommand { IsExecuting: true } defaultCommand)
                    return;

                // The parameter here is derived from the sender of CanExecuteChanged, not from the
                // menu item.
                var parameter = GetParameterForCommand(getSenderParameter, sender);
                setVisible(command.CanExecute(parameter));
            };

            // The initial visibility passes the command itself as sender, so getSenderParameter
            // must accept it; with no selector, the command object becomes the CanExecute
            // parameter.
            setVisible(command.CanExecute(GetParameterForCommand(getSenderParameter, command)));
        }

        private static object GetParameterForCommand(Func<object, object> getSenderParameter, object sender)
        {
            return getSenderParameter != null ? getSenderParameter(sender) : sender;
        }

        public static ContextMenuItem AddSeparator(this ContextMenu menu, string text = "")
        {
            var sep = CreateSeparator(menu.MenuItems, text);
            menu.MenuItems.Add(sep);

            return sep;
        }

        public static ContextMenuItem AddSeparator(this Menu.MenuItemCollection items, string text = "")
        {
            var sep = CreateSeparator(items, text);
            items.Add(sep);

            return sep;
        }

        public static ContextMenuItem AddSeparator(this IList<ContextMenuItem> items, string text = "")
        {
            return AddSeparatorIntern(new ListWrapper<ContextMenuItem>(items), text);
        }

        private static ContextMenuItem AddSeparatorIntern(IList items, string text = "")
        {
            var sep = CreateSeparator(items, text);
            items.Add(sep);

            return sep;
        }

        /// <summary>
        /// Hides redundant separators by visibility. Of consecutive separators only the last stays
        /// visible, an untitled separator before the first visible item is hidden, and a trailing
        /// separator is hidden. Example: [sep1, A, sep2, sep3, hidden B] ends with sep1 hidden
        /// (untitled, nothing visible before it), sep2 hidden by sep3, and sep3 hidden as trailing
        /// because B is invisible. Every entry must be a ContextMenuItem, or the cast throws.
        /// </summary>
        public static void RemoveMultiSeparator(this Menu.MenuItemCollection items)
        {
            ContextMenuItem lastSep = null;
            bool itemsFound = false;

            for (int i = 0; i < items.Count; i++)
            {
                var item = (ContextMenuItem)items[i];

                if (item.IsSeparator())
                {
                    if (lastSep != null)
                    {
                        lastSep.Visible = false;
                    }

                    // Each separator is first made visible again, so a later call recomputes from
                    // scratch after item visibility changes.
                    item.Visible = true;
                    lastSep = item;
                    continue;
                }

                if (item.Visible)
                {
                    if (!itemsFound && lastSep != null && string.IsNullOrEmpty(lastSep.SeparatorText))
                    {
                        lastSep.Visible = false;
                    }
                    lastSep = null;
                    itemsFound = true;
                }
            }

            if (lastSep != null)
            {
                lastSep.Visible = false;
            }
        }

        private static ContextMenuItem CreateSeparator(this IList items, string text = "")
        {
            return ContextMenuItem.CreateSeparator(text);
        }

        public static ContextMenuItem AddCommand(this ContextMenu menu, string caption, System.Drawing.Bitmap image = null, ICommand cmd = null, Func<object, object> parameter = null, bool subMenu = false)
        {
            return menu.MenuItems.AddCommand(caption, image, cmd, parameter, subMenu);
        }

        public static ContextMenuItem AddCommand(this Menu.MenuItemCollection items, string caption, System.Drawing.Bitmap image = null, ICommand cmd = null, Func<object, object> parameter = null, bool subMenu = false)
        {
            var item = new ContextMenuItem(caption) { Icon = image };
            return AddCommandToItem(items, cmd, parameter, item, subMenu);
        }

        public static ContextMenuItem AddCommandToItem(this ContextMenu menu, ICommand command, Func<object, object> getSenderParameter, ContextMenuItem item, bool rebuildOnDraw = false)
        {
            return AddCommandToItem(menu.MenuItems, command, getSenderParameter, item, rebuildOnDraw);
        }

        /// <summary>
        /// With rebuildOnDraw, the command hook is attached to the item's MeasureItem event instead
        /// of Click, with the item as sender. The caption-based overloads pass their subMenu flag
        /// here.
        /// </summary>
        private static ContextMenuItem AddCommandToItem(this IList items, ICommand command, Func<object, object> getSenderParameter, ContextMenuItem item, bool rebuildOnDraw = false)
        {
            var addToDrawEventForCommandExecute = rebuildOnDraw ? AddToDrawEventForCommandExecute(item) : null;

            item.AddCommand(command, getSenderParameter, addToDrawEventForCommandExecute);
            items.Add(item);

            return item;
        }

        private static Action<Action<object>> AddToDrawEventForCommandExecute(ContextMenuItem item)
        {
            return executeCommandAction =>
            {
                item.MeasureItem -= OnMeasureItem_CreateItemsOnSubItem(executeCommandAction);
                item.MeasureItem += OnMeasureItem_CreateItemsOnSubItem(executeCommandAction);
            };
        }

        private static MeasureItemEventHandler OnMeasureItem_CreateItemsOnSubItem(Action<object> commandExecuteAction)
        {
            return (menuSubItem, _) => commandExecuteAction(menuSubItem);
        }

        public static bool IsOnRowHeader(this GridView gridView, System.Drawing.Point position)
        {
            return IsRowHeader(GetHitInfoFromPosition(gridView, position));
        }

        public static bool IsCursorOnRowHeader(this GridView gridView)
        {
            return IsOnRowHeader(gridView, System.Windows.Forms.Cursor.Position);
        }

        /// <summary>
        /// Converts a screen point to grid-client coordinates before hit-testing;
        /// IsCursorOnRowHeader supplies the current mouse position.
        /// </summary>
        private static GridHitInfo GetHitInfoFromPosition(GridView gridView, System.Drawing.Point position)
        {
            var clientPosition = gridView.GridControl.PointToClient(position);
            return gridView.CalcHitInfo(clientPosition);
        }

        private static bool IsRowHeader(GridHitInfo hitInfo)
        {
            return hitInfo.HitTest == GridHitTest.RowIndicator;
        }
    }
}
