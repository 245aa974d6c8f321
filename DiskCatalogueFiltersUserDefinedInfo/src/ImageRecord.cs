using System.Drawing;
using System.IO;


namespace DiskCatalogue.Filters.UserDefinedInfo
{
    /// <summary>
    /// Запись с графическим изображением.
    /// </summary>
    public class ImageRecord : UserInfoRecord
    {
        /// <summary>
        /// По умолчанию.
        /// </summary>
        public ImageRecord(): base( CustomItemType.Image ) {}

        /// <summary>
        /// Преобразующий конструктор.
        /// </summary>
        /// <param name="src">Исходный объект</param>
        public ImageRecord( UserInfoRecord src ): base(src) {}

        /// <summary>
        /// Графическое содержимое записи.
        /// </summary>
        public Image Content
        {
            get 
            {
                // Each get decodes a new Image from the bytes, and the caller owns the result;
                // with no content it returns null.
                Image it = null;
                if ( content != null )
                {
                    // The Image needs its stream for its whole lifetime, so the stream is not disposed here.
                    MemoryStream ms = new MemoryStream( content, 0, content.Length, false );
                    it = Image.FromStream( ms );
                }
                return it;
            }
        }

        /// <summary>
        /// Сырое содержимое записи.
        /// </summary>
        public byte[] RawContent
        {
            get 
            {
                // The getter hands out a copy so callers cannot change the stored bytes, while the
                // setter keeps the given array itself.
                return content == null ? null : (byte[] )content.Clone(); 
            }
            set 
            {
                content = value; 
            }
        }
    }
}
