using System;
using System.IO;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.UserDefinedInfo
{
    /// <summary>
    /// Тип содержимого записи.<br/>
    /// Внимание! Значения типов НЕ изменяйте!<br/>
    /// В дальнейшем они сохраняются в поточные архивы.<br/>
    /// Кроме того, по этим типам происходит десериализация записей.
    /// </summary>
    public enum CustomItemType : byte 
    { 
        /// <summary>Нет определённого типа.</summary>
        Other = 0, 

        /// <summary>Текст.</summary>
        Text = 1, 

        /// <summary>Картинка.</summary>
        Image = 2, 

        /// <summary>Недопустимый тип.</summary>
        Invalid = byte.MaxValue
    };

    /// <summary>
    /// Базовый класс записей, содержащих пользовательскую информацию.
    /// </summary>
    public class UserInfoRecord
    {
        /// <summary>
        /// Версия записи.
        /// </summary>
        public const int RecordVersion = 1; 

        /// <summary>
        /// Тип содержимого записи.
        /// </summary>
        protected CustomItemType itemType = CustomItemType.Invalid;

        /// <summary>
        /// Название записи.
        /// </summary>
        protected string itemTitle = String.Empty;

        /// <summary>
        /// Имя файла, из которого запись была загружена.
        /// </summary>
        protected string fileName = String.Empty;

        /// <summary>
        /// Бинарное содержимое записи.
        /// </summary>
        protected byte[] content = null;
                
        /// <summary>
        /// Версия записи.
        /// </summary>
        protected int version = RecordVersion;

        /// <summary>
        /// По умолчанию.
        /// </summary>
        public UserInfoRecord() {}
        
        /// <summary>
        /// Конструктор для записей.
        /// </summary>
        /// <param name="itemType">Тип содержимого записи.</param>
        protected UserInfoRecord( CustomItemType itemType )
        {
            this.itemType = itemType;
        }

        /// <summary>
        /// Преобразующий конструктор копирования.
        /// </summary>
        /// <param name="src">Исходный объект.</param>
        public UserInfoRecord( UserInfoRecord src )
        {
            this.itemType = src.itemType;
            this.itemTitle = src.itemTitle;
            this.fileName = src.fileName;
            // The content array is shared, not copied, so changing its bytes through one record
            // shows through the other.
            this.content = src.content; 
            this.version = src.version;
        }

        /// <summary>
        /// Обнуление полей записи.
        /// </summary>
        public void Clear()
        {
            // Clear sets Other, not Invalid, so a cleared record reads back as a generic entry.
            this.itemType = CustomItemType.Other;
            this.itemTitle = this.fileName = String.Empty;
            this.content = null;
        }

        #region Свойства объекта
        /// <summary>
        /// Тип содержимого записи.
        /// </summary>
        public CustomItemType ItemType
        {
            get { return itemType; }
        }

        /// <summary>
        /// Имя типа содержимого записи, отображаемое пользователю.
        /// </summary>
        public string ItemTypeName
        {
            get 
            {
                string it = String.Empty;
                try
                {
                    // Пытаемся получить ключ ресурса вида "CustomItemType.Зачение" и, если
                    // это удаётся, получаем локализованное имя типа.
                    it = Loc.GetString( String.Format( "CustomItemType.{0}", this.ItemType ) );
                }
                catch ( Exception )
                {
                }
                // When the resource lookup fails or gives an empty string, the enum name is shown
                // instead, e.g. "Image".
                if ( String.IsNullOrEmpty( it ) )
                    it = ((CustomItemType)this.ItemType).ToString();
                return it; 
            }
        }

        /// <summary>
        /// Имя записи.
        /// </summary>
        public string ItemTitle
        {
            get { return itemTitle; }
            set { itemTitle = value; }
        }

        /// <summary>
        /// Имя файла, из которого была загружена запись.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// Версия записи.
        /// </summary>
        public int Version
        {
            get { return version; }
        }
        #endregion Свойства объекта

        /// <summary>
        /// Чтение записи из потока.
        /// </summary>
        /// <param name="stream">Поток.</param>
        public bool ReadFromStream( Stream stream )
        {
            // Clear resets the type to Other but leaves the version; the version is overwritten
            // once the first four bytes are read.
            Clear();
            // Layout: 4-byte version, 1-byte type, then title, file name and content, each as a
            // 4-byte length followed by that many bytes. The smallest record (empty title, name
            // and content) is 4+1+4+4+4 = 17 bytes.
            bool fSuccess = (stream.Position + 4) < stream.Length;
            if ( fSuccess )
            {
                byte[] item = new byte[ 4 ];
             
                // Читаем версию записи.
                fSuccess = (stream.Read( item, 0, item.Length ) == item.Length );
                if ( fSuccess )
                {
                    version = (int)MiscFunc.MakeUInt( item, 0 );
                    // A version above int.MaxValue turns negative after the cast, so it fails here
                    // just as zero does.
                    fSuccess = (version > 0);
                }
            }

            // Читаем тип содержимого записи.
            if ( fSuccess )
                fSuccess = (stream.Position + 1) < stream.Length;
            // The type byte is taken as is, so values outside the enum pass through and are later
            // treated as generic entries.
            if ( fSuccess )
                itemType = (CustomItemType)stream.ReadByte();

            byte[] uintItem = new byte[4];

            // Читаем название записи.
            if ( fSuccess )
                fSuccess = (stream.Position + 4) < stream.Length;
            if ( fSuccess )
            {
                fSuccess = (stream.Read( uintItem, 0, uintItem.Length ) == uintItem.Length );
                if ( fSuccess )
                {
                    uint cchNeeded = MiscFunc.MakeUInt( uintItem, 0 );
                    // The strict "<" asks for at least one byte after the title, since the file
                    // name length must still follow.
                    fSuccess = (stream.Position + cchNeeded) < stream.Length;
                    if ( fSuccess )
                    {
                        byte[] title = new byte[ cchNeeded ];
                        fSuccess = (stream.Read( title, 0, title.Length ) == title.Length );
                        if ( fSuccess )
                            itemTitle = System.Text.Encoding.UTF8.GetString( title );
                    }
                }
            }

            // Читаем имя файла записи.
            if ( fSuccess )
            {
                fSuccess = (stream.Read( uintItem, 0, uintItem.Length ) == uintItem.Length );
                if ( fSuccess )
                {
                    uint cchNeeded = MiscFunc.MakeUInt( uintItem, 0 );
                    fSuccess = (stream.Position + cchNeeded) < stream.Length;
                    if ( fSuccess )
                    {
                        byte[] fileName = new byte[ cchNeeded ];
                        fSuccess = (stream.Read( fileName, 0, fileName.Length ) == fileName.Length );
                        if ( fSuccess )
                            this.fileName = System.Text.Encoding.UTF8.GetString( fileName );
                    }

                }
            }

            // Читаем бинарные данные записи.
            if ( fSuccess )
            {
                fSuccess = (stream.Read( uintItem, 0, uintItem.Length ) == uintItem.Length );
                if ( fSuccess )
                {
                    uint cchNeeded = MiscFunc.MakeUInt( uintItem, 0 );
                    // The content is the last field, so "<=" lets it end exactly at the end of the
                    // stream.
                    fSuccess = (stream.Position + cchNeeded) <= stream.Length;
                    if ( fSuccess )
                    {
                        content = new byte[ cchNeeded ];
                        fSuccess = (stream.Read( content, 0, content.Length ) == content.Length );
                    }
                }
            }
            // Если в ходе чтения записи возникла ошибка, то обнуляем запись.
            if ( !fSuccess )
                Clear();
            return fSuccess;
        }

        /// <summary>
        /// Чтение записи из файла.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        public bool ReadFromFile( string fileName )
        {
            Clear();
            bool fSuccess = File.Exists( fileName );
            if ( fSuccess )
            {
                // FileShare.Write lets other writers keep the file open while it is read.
                FileStream f = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Write );
                try
                {
                    fSuccess = ReadFromStream( f );
                    // The stored file name is replaced by the path only on success; on failure the
                    // record stays cleared.
                    if (fSuccess)
                        this.fileName = fileName;
                }
                finally
                {
                    f.Close();
                }
            }
            return fSuccess; 
        }

        /// <summary>
        /// Запись в поток.
        /// </summary>
        /// <param name="stream">Поток.</param>
        public void WriteToStream( Stream stream )
        {
            byte[] uintBuffer = new byte[4];

            // Версия записи.
            MiscFunc.UIntToBytes( (uint)RecordVersion, uintBuffer, 0 );
            // RecordVersion is always written, not the version read from the source, so a saved
            // record is stamped with the current version.
            stream.Write( uintBuffer, 0, uintBuffer.Length );

            // Тип содержимого записи.
            stream.WriteByte( (byte)itemType );

            // Название записи.
            byte[] itemTitle = System.Text.Encoding.UTF8.GetBytes( this.itemTitle );
            MiscFunc.UIntToBytes( (uint)itemTitle.Length, uintBuffer, 0 );
            stream.Write( uintBuffer, 0, uintBuffer.Length );
            // A zero length is still written, so readers always find the length field even when
            // the text is empty.
            if ( itemTitle.Length > 0 )
                stream.Write( itemTitle, 0, itemTitle.Length );

            // Имя файла записи.
            byte[] fileName = System.Text.Encoding.UTF8.GetBytes( this.fileName );
            MiscFunc.UIntToBytes( (uint)fileName.Length, uintBuffer, 0 );
            stream.Write( uintBuffer, 0, uintBuffer.Length );
            if ( fileName.Length > 0 )
                stream.Write( fileName, 0, fileName.Length );

            // Бинарные данные записи.
            MiscFunc.UIntToBytes( (uint)(this.content == null ? 0 : this.content.Length), uintBuffer, 0 );
            stream.Write( uintBuffer, 0, uintBuffer.Length );
            if ( this.content != null )
                stream.Write( content, 0, content.Length );
        }

        /// <summary>
        /// Запись в файл.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        public void WriteToFile( string fileName )
        {
            // CreateNew throws if the file already exists, so existing files are never
            // overwritten.
            FileStream f = new FileStream( fileName, FileMode.CreateNew, FileAccess.Write, FileShare.ReadWrite );
            try
            {
                WriteToStream(f);
            }
            finally
            {
                f.Close();
            }
        }
    }
}
