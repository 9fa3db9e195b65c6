/*
 * Typed page of entities that adds the page's rows to the paging figures and can expand them into
 * a full-length list for data binding.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace GalraRo.Data.Pagging
{
    [DataContract]
    public class PageMessage<EntityType> : PageMessage
    {
        public PageMessage() { }

        public PageMessage(int startIndex, int pageSize, int rowsCount, System.Collections.Generic.IEnumerable<EntityType> entities, int actualPage)
        {
            this.StartIndex = startIndex;
            this.PageSize = pageSize;
            this.RowsCount = rowsCount;
            this.Entities = entities;
            this.ActualPage = actualPage;
        }

        [DataMember]
        public System.Collections.Generic.IEnumerable<EntityType> Entities
        {
            get;
            set;
        }

        public bool HasEntities
        {
            // Null-safe; Any enumerates the sequence once to check for a first item.
            get { return this.Entities != null && this.Entities.Any(); }
        }

        /// <summary>
        /// Pads the page with default-constructed placeholders so each entity sits at its absolute
        /// index. With StartIndex 40, PageSize 10, RowsCount 45 and 5 entities, it adds 40
        /// placeholders and the 5 entities. The trailing count is 45 − 50 = −5, so no padding is
        /// added and the list has 45 items. EntityType needs a public parameterless constructor.
        /// </summary>
        public System.Collections.Generic.List<EntityType> GetDataSource()
        {
            var list = new System.Collections.Generic.List<EntityType>();

            for (int i = 0; i < this.StartIndex; i++)
                list.Add(System.Activator.CreateInstance<EntityType>());

            list.AddRange(this.Entities);

            for (int i = 0; i < this.RowsCount - (this.StartIndex + this.PageSize); i++)
                list.Add(System.Activator.CreateInstance<EntityType>());

            return list;
        }
    }
}
