/*
 * Acts as the UI Automation root for a ControlItemCards<T>, turning the control's items into
 * CardAutomationProvider<T> children. Hit testing, focus, first and last child navigation,
 * selection and focus events all obtain child providers through getProviderForItem. That method
 * keeps one provider per item in a weak dictionary and numbers new ones from idCounter. The
 * constructor subscribes to the owner's focus and item-count events and raises automation events
 * from them. Scroll values are read from the owner's HScrollInfo and VScrollInfo.
 */
using MailClient.Collections;
using MailClient.Common.UI.Automation;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using WinApi;

namespace MailClient.UI.Controls.Automation
{
    public class ControlItemCardsAutomationProvider<T> : UiaRootControlBase<ControlItemCards<T>> where T : class
    {
        /// <summary>
        /// Last id handed out; it is incremented before each new provider and never decreases, so
        /// ids are not repeated within this root.
        /// </summary>
        private int idCounter;

        /// <summary>
        /// Maps each item to its provider so that repeated requests return the same object; a new
        /// provider with a new id is created only when the item has no entry.
        /// </summary>
        private readonly WeakDictionary<T, CardAutomationProvider<T>> cachedProviders = new WeakDictionary<T, CardAutomationProvider<T>>();

        [return: MarshalAs(UnmanagedType.IUnknown)]
        public override object GetPatternProvider(int patternId)
        {
            if ((patternId == 10004 || patternId == 10001))
            {
                return this;
            }
            return base.GetPatternProvider(patternId);
        }

        public override IRawElementProviderFragment ElementProviderFromPoint(double x, double y)
        {
            // Screen coordinates are truncated to ints and converted to client coordinates before
            // hit testing; a point on no card returns null.
            var cardContainer = Owner.GetItemByPosition(Owner.PointToClient(new Point((int)x, (int)y)));
            if (cardContainer != null)
            {
                return getProviderForItem(cardContainer);
            }
            return null;
        }

        public override IRawElementProviderFragment GetFocus()
        {
            var card = Owner.FocusedItem;
            // getProviderForItem returns null when nothing is focused.
            return getProviderForItem(card);
        }

        public override IRawElementProviderFragment Navigate(NavigateDirection direction)
        {
            switch (direction)
            {
                case NavigateDirection.FirstChild:
                    // An empty control has no first or last child; only these two directions are
                    // answered here and all others return null.
                    if (Owner.ItemsCount > 0)
                    {
                        var result = Owner.GetItem(0);
                        return getProviderForItem(result);
                    }
                    break;
                case NavigateDirection.LastChild:
                    if (Owner.ItemsCount > 0)
                    {
                        var result = Owner.GetItem(Owner.ItemsCount - 1);
                        return getProviderForItem(result);
                    }
                    break;
            }

            return null;
        }

        public double HorizontalScrollPercent
        {
            get
            {
                if (HorizontallyScrollable)
                {
                    var width = Owner.ClientSize.Width;

                    if (width > 0)
                    {
                        // Divides the scroll position by the client width, e.g. Value 150 with
                        // width 600 gives 0.25. A zero width gives 0 instead of a non-finite
                        // result, and -1 means not scrollable.
                        return Owner.HScrollInfo.Value / (double)width;
                    }
                    else
                    {
                        return 0;
                    }
                }

                return -1;
            }
        }

        public double VerticalScrollPercent
        {
            get
            {
                if (VerticallyScrollable)
                {
                    var height = Owner.ClientSize.Height;

                    if (height > 0)
                    {
                        return Owner.VScrollInfo.Value / (double)height;
                    }
                    else
                    {
                        return 0;
                    }
                }

                return -1;
            }
        }

        public double HorizontalViewSize
        {
            get
            {
                if (HorizontallyScrollable)
                {
                    // LargeChange over MaxValue as a percentage, e.g. 200 / 800 * 100 = 25; 100 is
                    // reported when the bar is not scrollable.
                    return Owner.HScrollInfo.LargeChange / (double)Owner.HScrollInfo.MaxValue * 100.0;
                }

                return 100;
            }
        }
        public double VerticalViewSize
        {
            get
            {
                if (VerticallyScrollable)
                {
                    return Owner.VScrollInfo.LargeChange / (double)Owner.VScrollInfo.MaxValue * 100.0;
                }

                return 100;
            }
        }

        public bool HorizontallyScrollable
        {
            get
            {
                // Scrollable only when the bar is both visible and enabled.
                if (Owner.HScrollInfo.Visible)
                {
                    return Owner.HScrollInfo.Enabled;
                }

                return false;
            }
        }

        public bool VerticallyScrollable
        {
            get
            {
                if (Owner.VScrollInfo.Visible)
                {
                    return Owner.VScrollInfo.Enabled;
                }

                return false;
            }
        }

        public void Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount)
        {
        }

        public void SetScrollPercent(double horizontalPercent, double verticalPercent)
        {
        }

        public bool CanSelectMultiple => false;

        public bool IsSelectionRequired => false;

        public IRawElementProviderSimple[] GetSelection()
        {
            // Returns null rather than an empty array when nothing is selected.
            if (Owner.SelectedItems.Count > 0)
            {
                var selection = new System.Collections.Generic.List<IRawElementProviderSimple>();
                foreach (var card in Owner.SelectedItems)
                {
                    var provider = getProviderForItem(card);
                    selection.Add(provider);
                }

                return selection.ToArray();
            }

            return null;
        }

        /// <summary>
        /// raiseFocusChange checks IsDisposed because these owner events can still arrive after
        /// this provider is disposed.
        /// </summary>
        public ControlItemCardsAutomationProvider(ControlItemCards<T> owner) : base(owner, 50008)
        {
            owner.FocusedItemChanged += Owner_FocusedItemChanged;
            owner.ItemsCountChanged += Owner_ItemsCountChanged;
            owner.GotFocus += Owner_GotFocus;
        }

        /// <summary>
        /// Raises the same event on the root for every change in item count.
        /// </summary>
        private void Owner_ItemsCountChanged(object sender, ItemsCountChangedEventArgs e)
        {
            Win32.UiaRaiseAutomationEvent(this, 20002);
        }

        /// <summary>
        /// Gaining focus and changing the focused item both announce the focused card, so clients
        /// hear the card when focus enters the control.
        /// </summary>
        private void Owner_GotFocus(object sender, System.EventArgs e)
        {
            raiseFocusChange();
        }

        private void Owner_FocusedItemChanged(object sender, System.EventArgs e)
        {
            raiseFocusChange();
        }

        private void raiseFocusChange()
        {
            if (!IsDisposed)
            {
                var provider = getProviderForItem(Owner.FocusedItem);
                // Nothing is raised when no item is focused or when no client is listening.
                if (provider != null && MailClient.Common.UI.Automation.AutomationInteropProvider.ClientsAreListening)
                {
                    Win32.UiaRaiseAutomationEvent(provider, 20005);
                }
            }
        }

        protected internal CardAutomationProvider<T> getProviderForItem(T item)
        {
            // A null item, such as when nothing is focused, yields null rather than a provider.
            if (item == null)
            {
                return null;
            }

            if (cachedProviders.TryGetValue(item, out var automationProvider))
            {
                return automationProvider;
            }
            // Incremented before use, so the first card gets id 1, the second 2, and so on.
            idCounter++;
            automationProvider = CreateCardAutomationProvider(item, idCounter);
            cachedProviders[item] = automationProvider;
            return automationProvider;
        }

        /// <summary>
        /// Override point for subclasses that supply a derived card provider; the id passed in was
        /// already reserved by getProviderForItem.
        /// </summary>
        protected virtual CardAutomationProvider<T> CreateCardAutomationProvider(T item, int idCounter)
        {
            return new CardAutomationProvider<T>(this, item, idCounter);
        }
    }
}
