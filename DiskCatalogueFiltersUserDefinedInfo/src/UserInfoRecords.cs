using System.Collections;
using System.IO;

namespace DiskCatalogue.Filters.UserDefinedInfo
{
    /// <summary>
    /// Набор записей с пользовательской информацией.
    /// </summary>
    public class UserInfoRecords
    {
        /// <summary>
        /// Набор записей.
        /// </summary>
        ArrayList records = new ArrayList();

        /// <summary>
        /// По умолчанию.
        /// </summary>
        public UserInfoRecords()
        {
        }

        /// <summary>
        /// Количество записей, хранящихся в наборе.
        /// </summary>
        public int RecordCount
        {
            get { return records.Count; }
        }

        /// <summary>
        /// Доступ к записи по индексу.
        /// </summary>
        public UserInfoRecord this[ int index ]
        {
            get
            {
                // An index out of range gives null instead of throwing.
                return ( index >= 0 && index < this.RecordCount ) ? ( (UserInfoRecord)records[index] ) : ( null );
            }
        }

        /// <summary>
        /// Добавление записи.
        /// </summary>
        /// <param name="record">Добавляемая запись.</param>
        public int Add( UserInfoRecord record )
        {
            return records.Add( record );
        }

        /// <summary>
        /// Удаление записи.
        /// </summary>
        /// <param name="index">Индекс записи.</param>
        public void Remove( int index )
        {
            // An index out of range is ignored.
            if ( index >= 0 && index < this.RecordCount )
                records.RemoveAt( index );
        }

        /// <summary>
        /// Очистка набора записей.
        /// </summary>
        public void Clear()
        {
            this.records.Clear();
        }

        /// <summary>
        /// Загрузка набора записей из потока.
        /// </summary>
        /// <param name="stream">Поток.</param>
        public bool ReadFromStream( Stream stream )
        {
            // Reading appends to the records already held; it does not clear them first.
            UserInfoRecord record = new UserInfoRecord();
            
            // Загружаем записи из потока, пока возможно.
            while ( record.ReadFromStream( stream ) )
            {
                UserInfoRecord descedant = record; 

                // Перемещаем информацию записи в объект с требуемым типом.
                switch( record.ItemType )
                {
                    case CustomItemType.Text:
                        descedant = new TextRecord( record );
                        break;

                    case CustomItemType.Image:
                        descedant = new ImageRecord( record );
                        break;
                    
                    default:
                        descedant = new CustomRecord( record );
                        break;
                }
                records.Add( descedant );
                // A new object is needed on each pass because the wrapper shares the fields and
                // content array of the record just read.
                record = new UserInfoRecord();
            }

            // Считаем, что успешно прочитали наборы записей, если нам удалось загрузить 
            // хотя бы одну запись.
            return ( this.RecordCount > 0 );
        }

        /// <summary>
        /// Запись хранимых записей в поток.
        /// </summary>
        /// <param name="stream">Поток.</param>
        public void WriteToStream( Stream stream )
        {
            // Records are written back to back with no count or separator; reading stops at the
            // first record that fails to parse.
            foreach( UserInfoRecord record in records )
                record.WriteToStream( stream );
        }

        /// <summary>
        /// Загрузка набора записей из байтового массива.
        /// </summary>
        /// <param name="bytes">Массив байт.</param>
        public bool FromByteArray( byte[] bytes )
        {
            // A null or empty array fails without touching the set.
            bool fSuccess = ( bytes != null && bytes.Length > 0 );
            if ( fSuccess )
            {
                MemoryStream stream = new MemoryStream( bytes, 0, bytes.Length, false );
                try
                {
                    fSuccess = ReadFromStream( stream );
                }
                finally
                {
                    stream.Close();
                }
            }
            return fSuccess;
        }

        /// <summary>
        /// Сохранение набора записей в байтовый массив.
        /// </summary>
        public byte[] ToByteArray()
        {
            MemoryStream stream = new MemoryStream();
            try
            {
                WriteToStream( stream );
                // GetBuffer returns the whole internal buffer, which may be longer than the
                // written data; any trailing zero bytes read back as version 0, which ends the
                // read loop.
                return stream.GetBuffer();
            }
            finally
            {
                stream.Close();
            }
        }
    }
}
