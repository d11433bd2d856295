using System;
using System.Xml.Serialization;

namespace CommonComponents.Templates.Query
{
    /// <summary>
    /// Хранит часть данных необходимых для получения результата выполнения запроса.
    /// </summary>
    [Serializable]
    public class ResultSettings
    {
        private String selectName;

        private Object resultSlot;
        private Boolean filled;

        public ResultSettings( String selectName )
        {
            // An empty select name is rejected like null.
            if ( String.IsNullOrEmpty( selectName ) )
                throw new ArgumentNullException( "selectName" );

            this.selectName = selectName;
        }

        /// <summary>
        /// Имя запроса.
        /// </summary>
        public String SelectName
        {
            get { return selectName; }
        }

        /// <summary>
        /// Признак того, что слот заполнен результатами запроса.
        /// </summary>
        public Boolean Filled
        {
            get { return filled; }
        }

        /// <summary>
        /// Any assignment, including null, marks the slot as filled. That lets Filled tell a null
        /// result apart from a slot that was never set.
        /// </summary>
        public Object ResultSlot
        {
            get { return resultSlot; }
            set
            {
                resultSlot = value;
                filled = true;
            }
        }
    }
}
