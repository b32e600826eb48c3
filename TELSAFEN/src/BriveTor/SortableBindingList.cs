/*
 * Keeps a list of items that data-bound controls can sort by one property, in either direction.
 * Sorting puts null items and null property values before every other value in ascending order and
 * after them in descending order. IsSortedCore rechecks the order with that same rule each time it
 * is read. The last property and direction are remembered until RemoveSortCore clears them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace BriveTor
{
    public class SortableBindingList<T> : BindingList<T>
    {
        /// <summary>
        /// The chosen direction and property are stored by ApplySortCore and reset by
        /// RemoveSortCore.
        /// </summary>
        ListSortDirection sortDirection;
        PropertyDescriptor sortProperty;
        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        /// <summary>
        /// Scans neighbouring pairs and stops at the first one out of order. For example, ascending
        /// values 1, 3, 2 fail at the pair 3, 2. An empty list, a single item, or no sort property
        /// all give true.
        /// </summary>
        protected override bool IsSortedCore
        {
            get
            {
                //look for out of order item
                for (int i = 0; i < this.Items.Count - 1; i++)
                {
                    T lhs = this.Items[i];
                    T rhs = this.Items[i + 1];
                    PropertyDescriptor prop = this.SortPropertyCore;
                    if (prop == null)
                    {
                        continue;
                    }
                    object lhsValue = lhs == null ? null : prop.GetValue(lhs);
                    object rhsValue = rhs == null ? null : prop.GetValue(rhs);
                    int result;
                    // Null values rank before everything in ascending order and after everything
                    // in descending order, matching ApplySortCore; two nulls are equal.
                    if (lhsValue == null)
                    {
                        result = rhsValue == null ? 0 : -1;
                    }
                    else if (rhsValue == null)
                    {
                        result = 1;
                    }
                    else
                    {
                        // Comparer.Default needs comparable values, so a property whose values are
                        // not comparable makes this throw.
                        result = System.Collections.Comparer.Default.Compare(lhsValue, rhsValue);
                    }
                    if (this.SortDirectionCore == ListSortDirection.Descending)
                    {
                        result = -result;
                    }

                    if (0 < result)
                    {
                        return false;
                    }
                }
                //return true if we don't have any out of order items

                return true;
            }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return this.sortDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return this.sortProperty; }
        }

        /// <summary>
        /// The class declares no constructor, so the base parameterless one runs and keeps its
        /// items in a List&lt;T&gt;, which makes the cast below valid.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            this.sortProperty = prop;
            this.sortDirection = direction;
            List<T> itemsList = (List<T>)this.Items;
            // List.Sort is not stable, so items with equal values may change their relative order.
            itemsList.Sort(
                    delegate(T lhs, T rhs)
                    {
                        if (sortProperty != null)
                        {
                            object lhsValue = lhs == null ? null : sortProperty.GetValue(lhs);
                            object rhsValue = rhs == null ? null : sortProperty.GetValue(rhs);
                            int result;
                            if (lhsValue == null)
                            {
                                result = rhsValue == null ? 0 : -1;
                            }
                            else if (rhsValue == null)
                            {
                                result = 1;
                            }
                            else
                            {
                                result = System.Collections.Comparer.Default.Compare(lhsValue, rhsValue);
                            }
                            if (this.sortDirection == ListSortDirection.Descending)
                            {
                                result = -result;
                            }
                            return result;
                        }
                        else return 0;
                    }

                );
            // Bound controls redraw the rows in their new order.
            this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Only the stored state is cleared: the items keep their current order and no change event
        /// is raised.
        /// </summary>
        protected override void RemoveSortCore()
        {
            sortDirection = ListSortDirection.Ascending;
            sortProperty = null;
        }
    }
}
