using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Text;

namespace CommonComponents.Templates
{
    /// <summary>
    /// Исключение вызванное работой сервиса обработки шаблонов.
    /// </summary>
    [Serializable]
    public class TemplateEngineException : InvalidOperationException
    {
        /// <exclude/>
        public TemplateEngineException()
        {}

        /// <summary>
        /// Создает объект исключения типа <see cref="TemplateEngineException"/>.
        /// </summary>
        /// <param name="address">Адрес на котором произошло возникло исключение.</param>
        /// <param name="message">Сообщение исключения.</param>
        /// <param name="innerException">Оберегаемое исключение.</param>
        public TemplateEngineException( Uri address, String message, Exception innerException )
            : base( MakeMessage( address, message ), innerException ) { }

        /// <summary>
        /// Создает объект исключения типа <see cref="TemplateEngineException"/>.
        /// </summary>
        /// <param name="info">Данные объекта ислючения.</param>
        /// <param name="context">Контекст исключения.</param>
        [SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
        protected TemplateEngineException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        { }

        /// <summary>
        /// Static because the message is built before the base constructor runs. The result is the
        /// fixed prefix, the address in quotes, a line break, and then the message. A null address
        /// puts a placeholder text between the quotes.
        /// </summary>
        private static String MakeMessage( Uri address, String message )
        {
            StringBuilder messageStorage = new StringBuilder();
            messageStorage.Append( "Исключение при обработке шаблона с адресом: \"" );

            if ( address != null )
                messageStorage.Append( address.ToString() );
            else
                messageStorage.Append( "{(состояние шаблоне не передано)}" );

            messageStorage.Append( "\"" );
            messageStorage.AppendLine();
            messageStorage.Append( message );

            return messageStorage.ToString();
        }
    }
}
