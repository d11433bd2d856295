using System;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.ObjectBuilder;
using CommonComponents.Configuration;
using System.Diagnostics;
using CommonComponents.GenericHost;
using Microsoft.Practices.EnterpriseLibrary.Common;


namespace GARVANEX.Instrumentation.Service.Configuration
{
  #region TextFormatterData
  /// <summary>
  /// Текстовый форматтер для записи в Trace Listener
  /// </summary>
  [Assembler(typeof(TextFormatterAssembler))]
  class TextFormatterData : FormatterData
  {
    /// <summary>
    /// This key is used both as the configuration attribute name and as the indexer key, so the two
    /// stay in step.
    /// </summary>
    const string templateProperty = "template";
    #region Constructors

    ///<summary>
    ///Initializes a new instance of the <see cref="TextFormatterData"/> class.
    ///</summary>
    public TextFormatterData()
    { }

    ///<summary>
    ///Initializes a new instance of the <see cref="TextFormatterData"/> class with the given
    ///instance name and template using custom configuration options.
    ///</summary>
    ///<param name="templateData">Template of the formater</param>
    public TextFormatterData(string templateData)
      :
        this("unnamed", templateData)
    { }

    ///<summary>
    ///Initializes a new instance of the <see cref="TextFormatterData"/> class with the given
    ///instance name and template using compact text format.
    ///</summary>
    ///<param name="name">Name of the formatter instance.</param>
    ///<param name="templateData">Template of the formater</param>
    public TextFormatterData(string name, string templateData)
      :
        this(name, typeof(GARVANEX.Instrumentation.Service.Formatters.TextFormatter), templateData)
    {
    }

    ///<summary>
    ///Initializes a new instance of the <see cref="TextFormatterData"/> class with the given
    ///instance name and template for a type TType using custom configuration options.
    ///</summary>
    ///<param name="name">Name of the formatter instance.</param>
    ///<param name="formatterType">Type of the associated formatter.</param>
    ///<param name="templateData">Template of the formater</param>
    public TextFormatterData(string name, Type formatterType, string templateData)
      : base(name, formatterType)
    {
      // The Template setter stores the value in the configuration property bag rather than in a
      // field.
      this.Template = templateData;
    }
    #endregion

    ///<summary>
    ///Shows custom text template from Configuration file.
    ///</summary>
    [ConfigurationProperty(templateProperty, IsRequired = true)]
    public string Template
    {
      get { return (string) this[templateProperty]; }
      set { this[templateProperty] = value; }
    }

  }

  /// <summary>
  /// Сборщик текстового форматтера по данным конфигурации.
  /// </summary>
  public class TextFormatterAssembler : IAssembler<ILogFormatter, FormatterData>
  {
    public ILogFormatter Assemble(IBuilderContext context, FormatterData objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
    {
      // The cast assumes this assembler is reached only through the Assembler attribute on
      // TextFormatterData; any other data type throws InvalidCastException.
      TextFormatterData textFormatterConfiguration = (TextFormatterData) objectConfiguration;
      ILogFormatter formatter = new Formatters.TextFormatter(textFormatterConfiguration.Template);
      return formatter;
    }
  }
  #endregion
}
