namespace DiskCatalogue.Filters.UserDefinedInfo
{
    /// <summary>
    /// Запись, содержащая разнообразную информацию вперемешку.
    /// </summary>
    public class CustomRecord : UserInfoRecord
    {
        /// <summary>
        /// По умолчанию.
        /// </summary>
        public CustomRecord(): base( CustomItemType.Other ) {}

        /// <summary>
        /// Преобразующий конструктор.</summary>
        /// <param name="src">Исходный объект</param>
        public CustomRecord( UserInfoRecord src ): base(src) {}

        /// <summary>
        /// Содержимое записи.
        /// </summary>
        public byte[] Content
        {
            // The array is returned and stored by reference, with no copy.
            get { return content; }
            set { content = value; }
        }    
    }
}
