using System;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Contains information about a pre-based and a post-based associated methods.
    /// </summary>
    public class DelegatePair
    {
        /// <summary>
        /// Initializes a new instance of the DelegatePair class.
        /// </summary>
        /// <param name="preMethodInfo">Methods assigned by the MethodInfo PreMethodInfo.</param>
        public DelegatePair(MethodInfo preMethodInfo)
            : this(preMethodInfo, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DelegatePair class.
        /// </summary>
        /// <param name="preMethodInfo">Methods assigned by the MethodInfo PreMethodInfo.</param>
        /// <param name="postMethodInfo">Methods assigned by the MethodInfo PostMethodInfo.</param>
        public DelegatePair(MethodInfo preMethodInfo, MethodInfo postMethodInfo)
        {
            // At least one of the two methods is required.
            if (preMethodInfo == null && postMethodInfo == null)
            {
                throw new ArgumentNullException("preMethodInfo&postMethodInfo");
            }

            // When preMethodInfo is null, the setter is skipped because it would throw while
            // postMethodInfo is still unset. PostMethodInfo is then assigned and passes its check.
            if (!object.ReferenceEquals(preMethodInfo, null))
            {
                this.PreMethodInfo = preMethodInfo;
            }

            this.PostMethodInfo = postMethodInfo;
        }

        #region Properties

        /// <summary>
        /// Gets or sets pre-based method of the MethodInfo delegate.
        /// </summary>
        public MethodInfo PreMethodInfo
        {
            get
            {
                return this.preMethodInfo;
            }
            set
            {
                if (value == null && this.postMethodInfo == null)
                {
                    throw new ArgumentNullException("value");
                }

                // When both methods are set, they must share a DeclaringType, so the DeclaringType
                // property is the same whichever one it reads.
                if (value != null && postMethodInfo != null 
                    && value.DeclaringType != postMethodInfo.DeclaringType)
                {
                    throw new ArgumentException("value");
                }

                this.preMethodInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets post-based method of the MethodInfo delegate.
        /// </summary>
        public MethodInfo PostMethodInfo
        {
            get
            {
                return this.postMethodInfo;
            }
            set
            {
                // Clearing one method is allowed only while the other is set, so the pair never
                // becomes empty.
                if (value == null && preMethodInfo == null)
                {
                    throw new ArgumentNullException("value");
                }

                if (value != null && preMethodInfo != null 
                    && value.DeclaringType != preMethodInfo.DeclaringType)
                {
                    throw new ArgumentException("value");
                }

                this.postMethodInfo = value;
            }
        }

        /// <summary>
        /// Gets the class that declares this member.
        /// </summary>
        public Type DeclaringType
        {
            get
            {
                // Never null-dereferences, because the setters keep at least one method set.
                return (this.preMethodInfo ?? this.postMethodInfo).DeclaringType;
            }
        }

        #endregion

        #region Private Fields

        MethodInfo preMethodInfo;

        MethodInfo postMethodInfo;

        #endregion
    }
}
