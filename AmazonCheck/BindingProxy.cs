/*
 * Exposes one entry of a string dictionary, chosen by key, as a single Value property that raises
 * change notifications. Reads return null when the key is absent, and writes add or replace the
 * entry, notifying only when the stored string really changes. The proxy also relays notifications
 * from another INotifyPropertyChanged source: when that source reports a property whose name
 * equals the key, the proxy raises its own "Value" change. It subscribes to that source only while
 * it has listeners of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace AmazonCheck
{
    public class BindingProxy:INotifyPropertyChanged
    {
        private string index;
        private Dictionary<string, string> list;
        private INotifyPropertyChanged iNotify;

        public String Value
        {
            get
            {
                // An absent key reads as null rather than throwing, so a binding sees no value
                // until something is written.
                if (!list.ContainsKey(index))
                    return null;
                return list[index];
            }
            set
            {
                if (!list.ContainsKey(index))
                {
                    // A first write always notifies, even when the value written is null.
                    list.Add(index, value);
                    CallPropertyChangedEvent("Value");
                }
                else
                {
                    // String != compares content, so writing the same text again raises nothing.
                    if (list[index] != value)
                    {
                        list[index] = value;
                        CallPropertyChangedEvent("Value");
                    }
                }
            }
        }
        #region プロパティ変更通知
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // The source is attached only when the first handler arrives, so the source holds
                // no reference to this proxy while nobody listens.
                if (_propertyChanged == null || _propertyChanged.GetInvocationList().Length == 0)
                {
                    iNotify.PropertyChanged += iNotify_PropertyChanged;
                }
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
                // Removing the last handler leaves the delegate null, which is what triggers
                // detaching from the source.
                if (_propertyChanged == null || _propertyChanged.GetInvocationList().Length == 0)
                {
                    iNotify.PropertyChanged -= iNotify_PropertyChanged;
                }
            }
        }
        private PropertyChangedEventHandler _propertyChanged;
        private void iNotify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Source property names are matched against the key, e.g. a change named "Title" on
            // the source refreshes a proxy built with key "Title".
            if (e.PropertyName == index)
            {
                CallPropertyChangedEvent("Value");
            }
        }
        #endregion

        #region ローカルメソッド

        /// <summary>
        /// The dictionary is held by reference, so writes through Value land in the caller's
        /// dictionary.
        /// </summary>
        public BindingProxy(Dictionary<string,string> dictionary,string key,INotifyPropertyChanged notifier)
        {
            list = dictionary;
            index = key;
            iNotify = notifier;
        }

        /// <summary>
        /// プロパティの変更を通知する
        /// </summary>
        private void CallPropertyChangedEvent(string name)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
