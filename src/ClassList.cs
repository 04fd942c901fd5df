/*
 * Extends BindingList with sorting by a property, so bound controls can sort it when a column
 * header is clicked. ApplySortCore records the property and direction, sorts the wrapped list in
 * place with Compare, and raises a Reset so every bound view refreshes.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Comp
{
    public class ClassList<T> : BindingList<T>
    {
        #region Variables
        private bool _isSorted;
        private ListSortDirection _sortDirection;
        private PropertyDescriptor _sortProperty;
        #endregion

        #region Methods
        public ClassList()
        { }

        /// <summary>
        /// BindingList wraps the given list rather than copying it, so sorting also reorders the
        /// caller's list.
        /// </summary>
        public ClassList(List<T> elements)
            : base(elements)
        { }
        #endregion

        #region Sorting functions
        protected override bool SupportsSortingCore
        {
            get
            {
                return true;
            }
        }

        protected override bool IsSortedCore
        {
            get
            {
                return _isSorted;
            }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return _sortDirection;
            }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return _sortProperty;
            }
        }

        protected override void RemoveSortCore()
        {
            _sortDirection = ListSortDirection.Ascending;
            _sortProperty = null;
            _isSorted = false;
        }

        /// <summary>
        /// The property and direction are stored before the early returns, so they change even when
        /// no sort takes place.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            _sortProperty = prop;
            _sortDirection = direction;

            if (_sortProperty == null) return;

            // Sorting happens only when the wrapped list is a List<T>; any other IList stays
            // unsorted.
            List<T> items = this.Items as List<T>;
            if (items == null) return;

            items.Sort(Compare);

            _isSorted = true;

            // A Reset with index -1 tells bound controls to reload everything, because any
            // position may have changed.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// In ascending order, null items or null values sort first. IComparable values compare
        /// directly; other values that are not equal compare by their ToString text. Descending
        /// order negates the result.
        /// </summary>
        int Compare(T lhs, T rhs)
        {
            object lhsValue = lhs == null ? null : _sortProperty.GetValue(lhs);
            object rhsValue = rhs == null ? null : _sortProperty.GetValue(rhs);

            int result = 0;
            if (lhsValue == null && rhsValue == null)
            {
                result = 0;
            }
            else if (lhsValue == null)
            {
                result = -1;
            }
            else if (rhsValue == null)
            {
                result = 1;
            }
            else if (lhsValue is System.IComparable)
            {
                result = ((System.IComparable)lhsValue).CompareTo(rhsValue);
            }
            else if (!lhsValue.Equals(rhsValue))
            {
                result = lhsValue.ToString().CompareTo(rhsValue.ToString());
            }

            if (_sortDirection == ListSortDirection.Descending) result = -result;

            return result;
        }
        #endregion
    }
}
