/*
 * Presents a non-generic IList as a typed IList<TYPE> over the same list. Every read passes the
 * stored object through the cast delegate, and every write, lookup or removal first converts the
 * typed item back with the de-cast delegate. The two delegates must invert each other for IndexOf,
 * Contains and Remove to find items. Count, IsReadOnly, Clear and RemoveAt forward directly, and
 * enumeration casts one element at a time.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace AmazonCheck
{
    public class ListCastProxy<TYPE> : IList<TYPE>
    {
        public delegate TYPE CastDelegate(Object inObject);
        private IList mList;
        private CastDelegate mCastDelegate;
        public delegate Object DeCastDelegate(TYPE inObject);
        private DeCastDelegate mDeCastDelegate;

        public ListCastProxy(IList inList, CastDelegate inCastDelegate, DeCastDelegate inDeCastDelegate)
        {
            mList = inList;
            mCastDelegate = inCastDelegate;
            mDeCastDelegate = inDeCastDelegate;
        }
	

        #region IList<TYPE> メンバ

        public int IndexOf(TYPE item)
        {
            // Matching uses the underlying list's equality on the de-cast object, so a de-cast
            // that builds a new object finds a match only if that object's Equals says so.
            return mList.IndexOf(mDeCastDelegate(item));
        }

        public void Insert(int index, TYPE item)
        {
            mList.Insert(index, mDeCastDelegate(item));
        }

        public void RemoveAt(int index)
        {
            mList.RemoveAt(index);
        }

        public TYPE this[int index]
        {
            get
            {
                return mCastDelegate(mList[index]);
            }
            set
            {
                mList[index] = mDeCastDelegate(value);
            }
        }

        #endregion

        #region ICollection<TYPE> メンバ

        public void Add(TYPE item)
        {
            mList.Add(mDeCastDelegate(item));
       }

        public void Clear()
        {
            mList.Clear();
        }

        public bool Contains(TYPE item)
        {
            return mList.Contains(mDeCastDelegate(item));
        }

        public void CopyTo(TYPE[] array, int arrayIndex)
        {
            // Copies all Count items from arrayIndex on, e.g. 3 items at arrayIndex 2 fill
            // array[2] through array[4].
            for (int i = 0; i != mList.Count;i++ )
            {
                array[arrayIndex + i]=mCastDelegate(mList[i]);
            }
        }

        public int Count
        {
            get { return mList.Count; }
        }

        public bool IsReadOnly
        {
            get { return mList.IsReadOnly; }
        }

        public bool Remove(TYPE item)
        {
            // An absent item returns false at once, and an exception from the underlying removal
            // also yields false.
            if (!Contains(item)) return false;
            try
            {
                mList.Remove(mDeCastDelegate(item));
            }
            catch
            {
                return false;
            }
            return true;
        }

        #endregion

        #region IEnumerable<TYPE> メンバ

        public IEnumerator<TYPE> GetEnumerator()
        {
            foreach (Object tmpObject in mList)
            {
                // Each element is cast only when the enumerator reaches it, so the casts run again
                // on every enumeration.
                yield return mCastDelegate(tmpObject);
            }
        }

        #endregion

        #region IEnumerable メンバ

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
