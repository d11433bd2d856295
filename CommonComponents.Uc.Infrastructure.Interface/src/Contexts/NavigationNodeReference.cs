using System;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Ссылка на навигационный узел
    /// </summary>
    [Serializable]
    public class NavigationNodeReference
    {
        /// <summary>
        /// Создаст новый экземпляр <see cref="NavigationNodeReference"/>
        /// </summary>
        /// <param name="node">Имя резервируемого навигационного узла</param>
        /// <param name="publicName">Публичное имя резервируемого навигационного узла</param>
        /// <param name="required"><value>True</value> если требуется наличие навигационного узла, иначе - <value>False</value></param>
        public NavigationNodeReference(string node, string publicName, bool required)
        {
            // An empty node name is rejected just like null.
            if (string.IsNullOrEmpty(node))
            {
                throw new ArgumentNullException("node");
            }

            this.Node = node;
            // A null public name falls back to the node name; an empty string is kept as given.
            this.PublicName = publicName ?? node;
            this.Required = required;
        }

        /// <summary>
        /// Имя резервируемого навигационного узла
        /// </summary>
        public string Node { get; private set; }

        /// <summary>
        /// Публичное имя резервируемого навигационного узла
        /// </summary>
        public string PublicName { get; private set;}

        /// <summary>
        /// Требуется ли наличие навигационного узла
        /// </summary>
        /// <value>True - навигационный узел обязателен, False - навигационный узел не обязателен.</value>
        public bool Required { get; private set; }
    }
}
