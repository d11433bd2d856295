using System;
using System.Diagnostics;

namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{
    /// <summary>
    /// Набор приоритетов для определения необходимого визуального состояния
    /// Каждый экзепляр сет обладает хэш-кодом составленный из всех приоритетов 
    /// </summary>
    [DebuggerDisplay("{this.priorities[0]}, {this.priorities[1]}, {this.priorities[2]}")]
    public sealed class VisualStateContextPrioritySet : ICloneable
    {
        /// <summary>
        /// The three types must be different from each other, so each set is an ordering of three
        /// distinct values.
        /// </summary>
        public VisualStateContextPrioritySet(VisualStateContextType primary, VisualStateContextType secondary, VisualStateContextType tertiary)
        {
            if ((primary == secondary) || (primary == tertiary) || (secondary == tertiary))
            {
                throw new ArgumentException("All three arguments must be uniq.");
            }
            // Always exactly three elements; Equals, GetHashCode and the debugger display index 0
            // to 2 directly.
            this.priorities = new[]{primary, secondary, tertiary};
        }

        private VisualStateContextType[] priorities;
    
        /// <summary>
        /// Приоритет визуальных состояний. Чем выше приоритет, тем выше он ближе к началу списка.
        /// </summary>
        public VisualStateContextType[] Priorities
        {
            get
            {
                // Returns a new array each time, so callers cannot reorder the stored priorities.
                return new[]{priorities[0], priorities[1], priorities[2]};
            }
        }

        public override bool Equals(object obj)
        {
            var equalSentToCompare = obj as VisualStateContextPrioritySet;
            if (object.ReferenceEquals(equalSentToCompare, null))
            {
                return false;
            }
            // Order matters: (A, B, C) and (B, A, C) are not equal.
            if ((equalSentToCompare.priorities[0] == this.priorities[0])
                && (equalSentToCompare.priorities[1] == this.priorities[1])
                && (equalSentToCompare.priorities[2] == this.priorities[2]))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Операция равенства будет работать не рефренсу, a по каждому приоритету
        /// </summary>
        /// <param name="p1">Первый экзепляр для сравнения</param>
        /// <param name="p2">Второй экзепляр для сравнения</param>
        /// <returns>Результат сравнения</returns>
        public static bool operator ==(VisualStateContextPrioritySet p1, VisualStateContextPrioritySet p2)
        {
            if (object.ReferenceEquals(p1, p2))
            {
                return true;
            }
            if (object.ReferenceEquals(p1, null) || object.ReferenceEquals(p2, null))
            {
                return false;
            }

            return p1.Equals(p2);
        }

        /// <summary>
        /// Операция неравенства будет работать не рефренсу, a по каждому приоритету
        /// </summary>
        /// <param name="p1">Первый экзепляр для сравнения</param>
        /// <param name="p2">Второй экзепляр для сравнения</param>
        /// <returns>Результат сравнения</returns>
        public static bool operator !=(VisualStateContextPrioritySet p1, VisualStateContextPrioritySet p2)
        {
            if (object.ReferenceEquals(p1, p2))
            {
                return false;
            }
            if (object.ReferenceEquals(p1, null) || object.ReferenceEquals(p2, null))
            {
                return true;
            }

            return !p1.Equals(p2);
        }

        public override int GetHashCode()
        {
            // The hash weights the three positions by 1, 10 and 100; with values 1, 2, 3 it is 1 +
            // 20 + 300 = 321. If the enum values are 10 or more, different orders can collide,
            // which only costs hashing speed.
            return (int)(this.priorities[0]) + ((int)this.priorities[1] * 10) + ((int)this.priorities[2] * 100);
        }

        /// <summary>
        /// Создает копию объекта.
        /// </summary>
        /// <returns>копия этого экземпляра</returns>
        public VisualStateContextPrioritySet Clone()
        {
            return new VisualStateContextPrioritySet(this.priorities[0], this.priorities[1], this.priorities[2]);
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Устанавливаемый по умолчанию набор приоритетов.
        /// </summary>
        public static VisualStateContextPrioritySet Default = new VisualStateContextPrioritySet(VisualStateContextType.Window, VisualStateContextType.Subsystem, VisualStateContextType.UnifiedClient);
    }
}
