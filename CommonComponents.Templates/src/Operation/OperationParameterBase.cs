/*
 * Adapts a template parameter for use in operations. During validation it reads the operation's
 * optional in and out names and flags the parameter as input or output when each is set. It
 * exposes those names through the base class's virtual properties, falling back to the parameter's
 * own name.
 */
using System;
using CommonComponents.Shared;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates.Operation
{
    public class OperationParameterBase
                : TemplateParameterBase
    {
        #region Инициирующие
        private String outName;
        private String inName;
        private Boolean isOut;
        private Boolean isIn;
        public OperationParameterBase(OperationParameterType templateParameter)
            : base(templateParameter)
        {
        }
        private OperationParameterType OperationParameter { get { return (OperationParameterType)this.TemplateParameter; } }
        #endregion /Инициирующие

        #region Проверки при создании
        public override String InName { get { return this.inName; } }
        public override String OutName { get { return this.outName; } }
        public override Boolean IsOut { get { return this.isOut; } }
        public override Boolean IsIn { get { return this.isIn; } }

        protected override Boolean ValidateAndDetectFrom(TemplateValidationTransaction transaction, ITemplateDepot templateState)
        {
            // Only a null name falls back to Name; an empty string is kept as the name while the
            // matching flag stays false. For example, outName "" gives IsOut false and OutName "".
            // This step always succeeds.
            this.isOut = !string.IsNullOrEmpty(this.OperationParameter.outName);
            this.isIn = !string.IsNullOrEmpty(this.OperationParameter.inName);
            this.outName = this.OperationParameter.outName ?? this.Name;
            this.inName = this.OperationParameter.inName ?? this.Name;
            return true;
        }
        #endregion /Проверки при создании
    }
}
