using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace AmazonCheck
{
    /// <summary>
    /// DataGridView.Sortで列ごとに並べ替えられるBindingList(RemoveSortで追加された順に戻す)
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private List<T> _original;
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;

        protected override bool SupportsSortingCore { get { return true; } }

        protected override bool IsSortedCore { get { return _original != null; } }

        protected override PropertyDescriptor SortPropertyCore { get { return _sortProperty; } }

        protected override ListSortDirection SortDirectionCore { get { return _sortDirection; } }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            if (_original == null)
            {
                _original = new List<T>(Items);
            }
            _sortProperty = prop;
            _sortDirection = direction;
            IEnumerable<T> sorted = direction == ListSortDirection.Ascending
                ? Items.OrderBy(item => prop.GetValue(item), ValueComparer.Instance)
                : Items.OrderByDescending(item => prop.GetValue(item), ValueComparer.Instance);
            ResetTo(sorted.ToList());
        }

        protected override void RemoveSortCore()
        {
            if (_original == null)
            {
                return;
            }
            List<T> original = _original;
            _original = null;
            _sortProperty = null;
            ResetTo(original);
        }

        public void RemoveSort()
        {
            RemoveSortCore();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (_original != null) { _original.Add(item); }
        }

        protected override void RemoveItem(int index)
        {
            if (_original != null) { _original.Remove(this[index]); }
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            if (_original != null) { _original.Clear(); }
            base.ClearItems();
        }

        private void ResetTo(List<T> items)
        {
            Items.Clear();
            foreach (T item in items)
            {
                Items.Add(item);
            }
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        private class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                if (x == null || y == null || x is IComparable)
                {
                    return Comparer.Default.Compare(x, y);
                }
                return string.Compare(x.ToString(), y.ToString());
            }
        }
    }
}
