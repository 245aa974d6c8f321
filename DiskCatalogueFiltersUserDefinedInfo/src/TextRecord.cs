using System;

namespace DiskCatalogue.Filters.UserDefinedInfo
{
	/// <summary>
	/// Запись с текстом.
	/// </summary>
	public class TextRecord : UserInfoRecord
	{
        /// <summary>
        /// По умолчанию.
        /// </summary>
        public TextRecord(): base( CustomItemType.Text ) {}

        /// <summary>
        /// Преобразующий конструктор.
        /// </summary>
        /// <param name="src">Исходный объект</param>
        public TextRecord( UserInfoRecord src ): base(src) {}

        /// <summary>
        /// Текстовое содержимое записи.
        /// </summary>
        public string Content 
		{
			// Missing content reads as an empty string, but setting null stores null, so "" and
			// null round-trip differently.
			get { return content == null ? String.Empty : System.Text.Encoding.UTF8.GetString( content ); }
			// The text is stored as UTF-8 bytes; for example "ab" becomes 2 bytes.
			set { content = value == null ? null : System.Text.Encoding.UTF8.GetBytes( value ); }
		}
	}
}
