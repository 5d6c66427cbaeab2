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
                if (!list.ContainsKey(index))
                    return null;
                return list[index];
            }
            set
            {
                if (!list.ContainsKey(index))
                {
                    list.Add(index, value);
                    CallPropertyChangedEvent(index);
                }
                else
                {
                    string tmpValue = list[index];
                    if (tmpValue != value)
                    {
                        list[index] = value;
                        CallPropertyChangedEvent(index);
                    }
                }
            }
        }
        #region プロパティ変更通知
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                if (_propertyChanged == null || _propertyChanged.GetInvocationList().Length == 0)
                {
                    iNotify.PropertyChanged += PropertyChangedEventHandler;
                }
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
                if (_propertyChanged == null || _propertyChanged.GetInvocationList().Length == 0)
                {
                    iNotify.PropertyChanged -= PropertyChangedEventHandler;
                }
            }
        }
        private PropertyChangedEventHandler _propertyChanged;
        private void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == index)
            {
                CallPropertyChangedEvent("Value");
            }
        }
        #endregion

        #region ローカルメソッド

        public BindingProxy(Dictionary<string,string> l,string i,INotifyPropertyChanged n)
        {
            list = l;
            index = i;
            iNotify = n;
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
