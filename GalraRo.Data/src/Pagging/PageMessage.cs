/*
 * Non-generic paging state: position, size and total row count, page figures derived from them,
 * and a dictionary of named extra values that is not a data member.
 */
using GalraRo.Core.Reflection;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalraRo.Data.Pagging
{
    [DataContract]
    public class PageMessage
    {
        private bool _isLastPage;
        private int _pageCount;

        [DataMember]
        public int ActualPage { get; set; }

        public Dictionary<string, object> Data { get; set; }

        [NoMap]
        [DataMember]
        public bool IsLastPage
        {
            get
            {
                // Recomputed on every read from ActualPage and PageCount, so the setter's value is
                // not returned. With 5 pages, page 5 is last. With zero rows, ActualPage 0 counts
                // as last.
                _isLastPage = ActualPage == PageCount;
                return _isLastPage;
            }
            set
            {
                _isLastPage = value;
            }
        }

        [NoMap]
        [DataMember]
        public int PageCount
        {
            get
            {
                // Ceiling division, for example 45 rows at size 10 gives 5 pages. A size of zero
                // or less gives 0. Like IsLastPage, a value that was set is replaced on the next
                // read.
                _pageCount = PageSize > 0 ? (int)Math.Ceiling((decimal)RowsCount / PageSize) : 0;
                return _pageCount;
            }
            set
            {
                _pageCount = value;
            }
        }

        [DataMember]
        public int PageSize { get; set; }

        [DataMember]
        public int RowsCount { get; set; }

        [DataMember]
        public int StartIndex { get; set; }

        public void AddData<T>(string name, T value)
        {
            this.AddDataObject(name, value);
        }

        public void AddDataObject(string name, object value)
        {
            // The dictionary is created on first write, and a repeated name overwrites the earlier
            // value.
            this.Data = this.Data ?? new Dictionary<string, object>();
            this.Data[name] = value;
        }

        public T GetData<T>(string name)
        {
            var value = this.GetDataObject(name);
            // A missing value becomes default(T), while a stored value of another type fails the
            // cast.
            return value == null ? default(T) : (T)value;
        }

        public object GetDataObject(string name)
        {
            // Returns null only while no data has been added. After that, an unknown name makes
            // the dictionary indexer throw KeyNotFoundException.
            return this.Data != null ? this.Data[name] : null;
        }
    }
}
