/*
 * Turns the string attributes of a QuerySqlParameterType template element into typed ADO.NET
 * parameter settings. ValidateAndParse runs the base parsing first, then sets Direction, SqlDbType
 * and the optional Precision, Scale and Size. ValidateAndDetectFrom decides whether the parameter
 * takes an input name and which one, and InName and IsIn report that decision.
 */
namespace CommonComponents.Templates.Query {
    using System;
    using System.Data;
    using CommonComponents.Shared;    
    using CommonComponents.Templates;
	using CommonComponents.Templates.Types;

    

    /// <summary>
    /// Описывает параметр sql-запроса.
    /// </summary>
    public class SqlParameterBase : TemplateParameterBase {

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="templateParameter">An objects containing data from xml</param>
        public SqlParameterBase(QuerySqlParameterType templateParameter)
            : base(templateParameter) {
        }

        /// <summary>
        /// Relies on TemplateParameter holding the QuerySqlParameterType given to the constructor;
        /// any other type makes this cast throw.
        /// </summary>
        private QuerySqlParameterType QuerySqlParameter {
            get {
                return (QuerySqlParameterType)this.TemplateParameter;
            }
        }

        /// <summary>
        /// Validates and detects
        /// </summary>
        protected override bool ValidateAndDetectFrom(TemplateValidationTransaction transaction, ITemplateDepot templateState) {
            // IsIn is true only for a non-empty inName. InName falls back to Name only when inName
            // is null, so inName="" gives IsIn false and InName "". Always reports success.
            this.isIn = !String.IsNullOrEmpty(this.QuerySqlParameter.inName);
            this.inName = this.QuerySqlParameter.inName ?? this.Name;
            return true;
        }

        /// <summary>
        /// Parses parameter from xml (template).
        /// </summary>
        /// <param name="policyContainer">Container with policies</param>
        /// <param name="transaction">Transaction for validation messages.</param>
        /// <param name="templateState">template</param>
        public override void ValidateAndParse(PolicyContainer policyContainer, TemplateValidationTransaction transaction, ITemplateDepot templateState) {
            base.ValidateAndParse(policyContainer, transaction, templateState);

            // Parsed case-insensitively, so "output" gives Output. Text that names no
            // ParameterDirection throws rather than adding a validation message. When the
            // attribute is absent, the direction is Input.
            if (!String.IsNullOrEmpty(this.QuerySqlParameter.direction)) {
                this.Direction = (ParameterDirection)Enum.Parse(typeof(ParameterDirection), this.QuerySqlParameter.direction, true);
            } else {
                this.Direction = ParameterDirection.Input;
            }


            // A missing sqlDbType is reported through the transaction and stops parsing. Direction
            // is already set at this point, while SqlDbType stays at its default (BigInt) and the
            // Specified flags stay false.
            if (String.IsNullOrEmpty(this.QuerySqlParameter.sqlDbType)) {
                transaction.AddErrorMessage("Обязательный атрибут: [sqlDbType] в теге <SqlParameter не определен.");
                return;
            }

            this.SqlDbType = (SqlDbType)Enum.Parse(typeof(SqlDbType), this.QuerySqlParameter.sqlDbType, true);
            // Each Specified flag tells whether the attribute was present in the template. The
            // paired value is copied only when its flag is set and otherwise stays 0.
            this.PrecisionSpecified = this.QuerySqlParameter.precisionSpecified;
            if (this.PrecisionSpecified) {
                this.Precision = this.QuerySqlParameter.precision;
            }

            this.ScaleSpecified = this.QuerySqlParameter.scaleSpecified;
            if (this.ScaleSpecified) {
                this.Scale = this.QuerySqlParameter.scale;
            }

            this.SizeSpecified = this.QuerySqlParameter.sizeSpecified;
            if (this.SizeSpecified) {
                this.Size = this.QuerySqlParameter.size;
            }
        }

        /// <summary>
        /// This is direction of parameter.
        /// </summary>
        public ParameterDirection Direction { get; internal set; }

        public SqlDbType SqlDbType { get; internal set; }

		public bool PrecisionSpecified { get; internal set; }
		
        public byte Precision { get; internal set; }

		public bool ScaleSpecified { get; internal set; }
        
        public byte Scale { get; internal set; }

		public bool SizeSpecified { get; internal set; }

        public int Size { get; internal set; }

        /// <summary>
        /// Returns name of input parameter to reference processor.
        /// </summary>
        public override string InName {
            // Null until ValidateAndDetectFrom has run; IsIn is false until then.
            get { return this.inName; }
        }

        /// <summary>
        /// Is input parameter.
        /// </summary>
        public override bool IsIn {
            get {
                return this.isIn;
            }
        }

        string inName;
        bool isIn;
    }
}
