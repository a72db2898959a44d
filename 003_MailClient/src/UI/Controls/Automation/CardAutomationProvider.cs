/*
 * Exposes one item of a ControlItemCards<T> list as a UI Automation fragment. It answers bounds,
 * property, sibling-navigation and focus or selection requests by reading and writing the owning
 * control, reached through root.Owner. Instances are created and cached by
 * ControlItemCardsAutomationProvider<T>.getProviderForItem, which passes in the root, the item and
 * a fresh id. Sibling navigation goes back through that same method, so an item keeps one provider
 * while it stays cached. The item's position in AllItems is looked up on each call rather than
 * stored, so a reordered list is reflected without rebuilding providers.
 */
using MailClient.Common.UI.Automation;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using WinApi;

namespace MailClient.UI.Controls.Automation
{
    public class CardAutomationProvider<T> : IRawElementProviderFragment, IRawElementProviderSimple, IScrollItemProvider, ISelectionItemProvider where T : class
    {
        /// <summary>
        /// The item this provider stands for; every query finds it again in the owner's collections
        /// instead of keeping its index.
        /// </summary>
        private readonly T item;

        private readonly ControlItemCardsAutomationProvider<T> root;

        /// <summary>
        /// Second element of the runtime id from GetRuntimeId, assigned by the root from its
        /// counter.
        /// </summary>
        private readonly int id;

        public UiaRect BoundingRectangle
        {
            get
            {
                // Bounds are only computed while the owner has a window handle and is not
                // disposed; otherwise an empty rectangle is reported.
                if (root.Owner.IsHandleCreated && !root.Owner.IsDisposed)
                {
                    var itemBounds = root.Owner.getItemBounds(item);

                    // getItemBounds gives client coordinates, so the location is mapped to the
                    // screen and the size is kept: an item at (10,40) in a control whose client
                    // origin sits at screen (200,300) is reported at (210,340).
                    var boundRect = new Rectangle(root.Owner.PointToScreen(itemBounds.Location), itemBounds.Size);
                    return boundRect.ToUiaRect();
                }
                return Rectangle.Empty.ToUiaRect();
            }
        }

        public IRawElementProviderFragmentRoot FragmentRoot => root;

        public ProviderOptions ProviderOptions => ProviderOptions.ServerSideProvider | ProviderOptions.UseComThreading;

        public IRawElementProviderSimple HostRawElementProvider => null;

        public IRawElementProviderSimple[] GetEmbeddedFragmentRoots()
        {
            return null;
        }

        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual object GetPatternProvider(int patternId)
        {
            if ((patternId == 10017 || patternId == 10010) || patternId == 10000)
            {
                return this;
            }

            return null;
        }

        public virtual object GetPropertyValue(int propertyId)
        {
            if (propertyId == 30003)
            {
                return 50007;
            }

            if (propertyId == 30009)
            {
                return true;
            }

            if (propertyId == 30008)
            {
                // True only when the control itself has focus and this item is its focused item,
                // so the focused item of an unfocused control reports false.
                return root.Owner.Focused && item.Equals(root.Owner.FocusedItem);
            }
            if (propertyId == 30010)
            {
                return true;
            }

            if (propertyId == 30022)
            {
                // Reports offscreen when either the whole control is hidden or the item lies
                // outside its visible area.
                return !root.Owner.Visible || !root.Owner.isItemVisible(item);
            }


            if (propertyId == 30152)
            {
                // One-based position: IndexOf gives 0 for the first item, which is reported as 1,
                // and an item no longer in the list gives -1 + 1 = 0.
                return root.Owner.AllItems.IndexOf(item) + 1;
            }

            if (propertyId == 30153)
            {
                return root.Owner.ItemsCount;
            }
            
            return null;
        }
        
        public int[] GetRuntimeId()
        {
            // Pairs the constant 3 with this provider's id, so runtime ids differ among the cards
            // created by the same root.
            return new int[]
            {
                3,
                id
            };
        }

        public IRawElementProviderFragment Navigate(NavigateDirection direction)
        {
            switch (direction)
            {
                case NavigateDirection.PreviousSibling:
                    var itemPos = root.Owner.AllItems.IndexOf(item);
                    // The first item (index 0) and an item missing from the list (-1) both have no
                    // previous sibling.
                    if (itemPos >= 1)
                    {
                        return root.getProviderForItem(root.Owner.AllItems[itemPos - 1]);
                    }
                    break;
                case NavigateDirection.NextSibling:
                    var itemPos2 = root.Owner.AllItems.IndexOf(item);
                    // With 5 items, index 4 is the last one and fails 4 < 4, so only indexes 0 to
                    // 3 have a next sibling; -1 (item gone) is rejected as well.
                    if (itemPos2 >= 0 && itemPos2 < root.Owner.ItemsCount - 1)
                    {
                        return root.getProviderForItem(root.Owner.AllItems[itemPos2 + 1]);
                    }
                    break;
                case NavigateDirection.Parent:
                    return root;
            }
            return null;
        }

        public void SetFocus()
        {
            root.Owner.FocusedItem = item;
        }

        public void ScrollIntoView()
        {
            root.Owner.ScrollToItem(item);
        }

        /// <summary>
        /// Read from the owner's SelectedItems, whereas the selection methods below act on
        /// FocusedItem.
        /// </summary>
        public bool IsSelected => root.Owner.SelectedItems.Contains(item);

        public IRawElementProviderSimple SelectionContainer => root;

        public void AddToSelection()
        {
            root.Owner.FocusedItem = item;
        }

        public void RemoveFromSelection()
        {
            // Clears the owner's focused item whether or not this item was the focused one.
            root.Owner.FocusedItem = null;
        }

        public void Select()
        {
            root.Owner.FocusedItem = item;
        }


        /// <summary>
        /// root must be the provider that caches this instance, since FragmentRoot, Parent
        /// navigation and sibling lookups all go through it.
        /// </summary>
        public CardAutomationProvider(ControlItemCardsAutomationProvider<T> root, T contact, int id)
        {
            item = contact;
            this.root = root;
            this.id = id;
        }

    }
}
