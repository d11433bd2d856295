using System;
using System.IO;

namespace GARVANEX.Common.Utils
{
    /// <summary>
    /// Предоставляет методы по работе с временными файлами.
    /// </summary>
    public class TemporaryFile : IDisposable
    {
        /// <summary>
        /// Defaults to true in the constructor; clearing it keeps the file on disk after Dispose.
        /// </summary>
        bool _autoDeleteFile;
        string _tempFileName;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="TemporaryFile"/>.
        /// </summary>
        public TemporaryFile()
        {
            _autoDeleteFile = true;
            // Path.GetTempFileName creates an empty file at once, so the file exists even if the
            // object is never used.
            _tempFileName = Path.GetTempFileName();
        }

        /// <summary>
        /// Gets or sets whether file should be automatically deleted on TempFile instance disposing.
        /// </summary>
        public bool AutoDeleteFile
        {
            get
            {
                return _autoDeleteFile;
            }
            set
            {
                _autoDeleteFile = value;
            }
        }

        /// <summary>
        /// Возвращает имя временного файла.
        /// </summary>
        public string FileName
        {
            get
            {
                return _tempFileName;
            }
        }

        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        /// <param name="disposing">Значение <c>true</c> указывает на то, что метод вызван явно, <c>false</c> - в процессе сборки мусора.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Deletion happens only on an explicit Dispose, and the existence check allows the
            // file to be deleted beforehand without an error.
            if (disposing && _autoDeleteFile && File.Exists(_tempFileName))
                File.Delete(_tempFileName);
        }

        /// <summary>
        /// Освобождает все ресурсы, занятые экземпляром класса <see cref="TemporaryFile"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
